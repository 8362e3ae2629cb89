using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreComSetting
    {
        /// <summary>On OK the interval and blocked-URL fields go into the session's settings (the others write back as they change).</summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (IsOK)
            {
                Session.Cfg.IntervalListMin = IntervalListMin.IntValue;
                Session.Cfg.IntervalListMax = IntervalListMax.IntValue;
                Session.Cfg.IntervalNextPageMin = IntervalNextPageMin.IntValue;
                Session.Cfg.IntervalNextPageMax = IntervalNextPageMax.IntValue;
                Session.Cfg.IntervalDetailMin = IntervalDetailMin.IntValue;
                Session.Cfg.IntervalDetailMax = IntervalDetailMax.IntValue;
                Session.Cfg.FilterUrls = FilterUrls.Text;
            }
            base.OnFormClosed(e);
        }
    }
}
