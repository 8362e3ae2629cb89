/*
 * Holds a set of options as get/set properties, each backed by a private field, and the
 * constructor gives every one a starting value. Username and Password start empty,
 * IsSaveOnlyHasPhone starts false, and each of the three interval pairs starts at 1 for Min and 5
 * for Max. The phone format, phone-initial filter and URL filter defaults come from Module1.SERT
 * calls.
 */
using Newtonsoft.Json.Linq;

namespace Obsalin
{
    public class AppSettings
    {
        private string _phoneFormat;
        private string _filterPhoneInitial;
        private string _username;
        private string _password;
        private bool _isSaveOnlyHasPhone;
        /// <summary>
        /// The interval options come as Min and Max pairs for the list, next-page and detail steps.
        /// The setters store any int as given, so nothing in this class keeps a Min at or below its
        /// Max.
        /// </summary>
        private int _intervalListMin;
        private int _intervalListMax;
        private int _intervalNextPageMin;
        private int _intervalNextPageMax;
        private int _intervalDetailMin;
        private int _intervalDetailMax;
        private string _filterUrls;

        public string PhoneFormat { get => _phoneFormat; set => _phoneFormat = value; }
        public string FilterPhoneInitial { get => _filterPhoneInitial; set => _filterPhoneInitial = value; }
        public string Username { get => _username; set => _username = value; }
        public string Password { get => _password; set => _password = value; }
        public bool IsSaveOnlyHasPhone { get => _isSaveOnlyHasPhone; set => _isSaveOnlyHasPhone = value; }

        public int IntervalListMin { get => _intervalListMin; set => _intervalListMin = value; }
        public int IntervalListMax { get => _intervalListMax; set => _intervalListMax = value; }
        public int IntervalNextPageMin { get => _intervalNextPageMin; set => _intervalNextPageMin = value; }
        public int IntervalNextPageMax { get => _intervalNextPageMax; set => _intervalNextPageMax = value; }

        public int IntervalDetailMin { get => _intervalDetailMin; set => _intervalDetailMin = value; }
        public int IntervalDetailMax { get => _intervalDetailMax; set => _intervalDetailMax = value; }

        public string FilterUrls { get => _filterUrls; set => _filterUrls = value; }

        public AppSettings()
        {
            this.Username = "";
            this.Password = "";
            // These three text defaults are whatever Module1.SERT returns for an empty string and
            // the given number; they are not literals set here.
            this.PhoneFormat = global::Module1.SERT("", 1751887217);
            this.FilterPhoneInitial = global::Module1.SERT("", 330364774);
            this.IsSaveOnlyHasPhone = false;
            this.IntervalListMin = 1;
            this.IntervalListMax = 5;
            this.IntervalNextPageMin = 1;
            this.IntervalNextPageMax = 5;
            this.IntervalDetailMin = 1;
            this.IntervalDetailMax = 5;

            this.FilterUrls = global::Module1.SERT("", 1358560099);
        }
    }
}
