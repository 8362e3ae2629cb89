/*
 * Walks the collected target links one at a time, opens each page in the embedded browser and
 * reads the lead fields from it: an id, a photo, an address, a website, a name and up to two
 * phones. The phones are then cleaned, formatted to the configured phone format and checked
 * against existing results. New leads are added to the result grid, removed from Session.Targets
 * and saved to the session after each page, so an interrupted run keeps only the unvisited links.
 * Session.IsProcessing is checked around each navigation, and step records how far an iteration
 * got so an error log shows where it failed.
 */
using Mapster;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Z.ExtensionMethods;
namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom : FrmWithCallBack
    {
        private async Task VisitTargets()
        {
            var step = 0;

            // With LastProcess cleared, the load handler's resume branch, which needs "Detail", no
            // longer matches once the session is saved.
            Session.LastProcess = "";

            var url = "";

            try
            {
                step = 1;

                var index = 0;

                // Total is fixed at the start; targets removed later change neither
                // Progres.Maximum nor the [index/Total] log text.
                var Total = Session.Targets.Count;

                // Invoke runs the change on the control's UI thread, as the later increment also
                // does.
                Invoke(new Action(() =>
                {
                    Progres.Maximum = Total;
                    Progres.Value = 0;
                }));

                step = 2;

                // The loop enumerates a snapshot because it removes entries from Session.Targets
                // by URL; removing from the list being enumerated would throw.
                var targets = Session.Targets.ToList();

                foreach (var link in targets)
                {
                    // Returning here leaves the unvisited targets in Session.Targets and skips
                    // every completion step below.
                    if (!Session.IsProcessing) return;

                    step = 3;

                    // Mapster maps the stored target to a Lead, which the rest of the iteration
                    // fills in.
                    var Dt = link.Adapt<Lead>();

                    index = index + 1;

                    url = Dt.Url;

                    // The format puts Dt.Name directly after the GetDetail text and before the
                    // counter, so the 3rd of 10 targets logs the label, the name, then [3/10].
                    AddLog(string.Format("{0}{3} [{1}/{2}]", BaseConfig<CT>.Current.GetDetail, index, Total, Dt.Name), global::Module1.SERT("蜅蜢蜪蜣", 794134348), true);

                    // Waits up to 30000 ms for the page to load, then another half second before
                    // the page is read.
                    await Browser.NavigateAndWaitAsync(Dt.Url, 30000);

                    await Task.Delay(500);

                    if (!Session.IsProcessing) return;

                    step = 4;

                    var PageElement = await Driver.FindElementSafe(global::Module1.SERT("ݵݵܾܳܬ܁ܹܴܵܮܻܴܳܩݲܚܹܻܶܩܩݶݽܪܨܵܪܿܨܮܣݷܾܿܮܻܳܶܩݽݳ܇", 1216284506), true);

                    // A missing page element drops the target without a lead and without advancing
                    // Progres, so the bar can end below Maximum.
                    if (PageElement == null)
                    {
                        AddLog(String.Format("{0}://:{1} >> {2}", step, Dt.Url, BaseConfig<CT>.Current.DetailDataNotFound), "", true);

                        Session.Targets.RemoveAll(x => x.Url == Dt.Url);
                    }
                    else
                    {
                        step = 5;

                        var DetailUrl = "";

                        var Detail = await Driver.FindElementSafe("body > section.container-wrap > div > main > article > div.js-agent-section > div.c-agent-detail.u-clearfix > div > div > div.c-listing__contact > div.c-listing__contact-agent.u-clearfix", true);

                        // DetailUrl stays empty unless the contact section exists; when it does,
                        // ExtId is the part after the last separator in that text.
                        if (Detail != null)
                        {
                            await Detail.ScrollIntoViewIfNeededAsync();

                            DetailUrl = await Detail.EvaluateFunctionAsync<string>("def (sender){ return sender.querySelector('span.country').textContent; } ", Detail);

                            Dt.ExtId = DetailUrl.SplitLast(global::Module1.SERT("\uEC98", 1617620151), false);
                        }

                        step = 6;

                        // When the contact section gave nothing, ExtId is cut from the page URL
                        // instead.
                        if (string.IsNullOrEmpty(DetailUrl))
                        {
                            Dt.ExtId = Dt.Url.SplitLast(global::Module1.SERT("╄", 1059202411), false).GetBefore(global::Module1.SERT("貓", 535137470));
                        }

                        step = 8;

                        var PhotoElement = await Driver.FindElementSafe("body > div.b24-widget-button-wrapper.b24-widget-button-bottom.b24-widget-button-side-right.b24-widget-button-usetheme.b24-widget-button-wrapper > div > div > p > a", true);

                        if (PhotoElement != null)
                        {
                            Dt.Photo = await PhotoElement.EvaluateFunctionAsync<string>(global::Module1.SERT("ゆッマポッゆネゐゑむ", 90058979), PhotoElement);
                        }

                        step = 11;

                        var AddressElement = await Driver.FindElementSafe("", true);

                        if (AddressElement != null)
                        {
                            Dt.Address = await AddressElement.EvaluateFunctionAsync<string>("", AddressElement);

                            Dt.Address = Dt.Address.ReplaceByEmpty("").TrimStart().TrimEnd().ReplaceLast(global::Module1.SERT("ꌴ", 1127392024), "");
                        }

                        step = 14;

                        var WebsiteElement = await Driver.FindElementSafe("", true);

                        if (WebsiteElement != null)
                        {
                            Dt.Website = await WebsiteElement.EvaluateFunctionAsync<string>("", WebsiteElement);
                        }

                        step = 12;

                        var NameElement = await Driver.FindElementSafe("", true);

                        if (NameElement != null)
                        {
                            Dt.Name = await NameElement.EvaluateFunctionAsync<string>("", NameElement);

                            if (Dt.Name.Contains("Contact"))
                            {
                                Dt.Name = "";
                            }
                        }

                        // With no name element, Name is forced to empty rather than kept from the
                        // mapped target, and that empty value then takes part in the duplicate
                        // check.
                        if (NameElement == null)
                        {
                            Dt.Name = "";
                        }

                        step = 9;

                        var PhoneButton = await Driver.FindElementSafe("body > section.container-wrap > div > main > article > div.js-agent-section > div.c-agent-detail.u-clearfix > div > div > div.c-listing__contact > div.c-listing__contact-actions.u-mt30 > button.js-agent-detail-reveal-contact-number.u-fill-width.c-btn.c-btn-action.c-agent-detail__contactbtn", true);

                        // The reveal button is clicked by script. The code then waits 3 seconds,
                        // and up to 30 more for the same selector, before it reads the text of the
                        // phone icon.
                        if (PhoneButton != null)
                        {
                            await PhoneButton.ScrollIntoViewIfNeededAsync();

                            await PhoneButton.EvaluateFunctionAsync("def (sender){ return sender.click(); } ");

                            await Task.Delay(3000);

                            var PhoneElement = await Driver.WaitElementSafe("body > section.container-wrap > div > main > article > div.js-agent-section > div.c-agent-detail.u-clearfix > div > div > div.c-listing__contact > div.c-listing__contact-actions.u-mt30 > button.js-agent-detail-reveal-contact-number.u-fill-width.c-btn.c-btn-action.c-agent-detail__contactbtn", true, 30000);

                            if (PhoneElement != null)
                            {
                                Dt.Phone = await PhoneElement.EvaluateFunctionAsync<string>("def (sender){ return sender.querySelector('i[class=\"fa fa-phone\"]').textContent; } ", PhoneElement);

                                // When the text holds the separator, the part after it becomes
                                // Phone2 and the part before it stays in Phone.
                                if (Dt.Phone.Contains(global::Module1.SERT("\uF714", 303167288)))
                                {
                                    Dt.Phone2 = Dt.Phone.GetAfter(global::Module1.SERT("圇", 379082539));
                                    Dt.Phone = Dt.Phone.GetBefore(global::Module1.SERT("ﺁ", 2086731437));
                                }
                            }
                        }

                        // The browser navigates only when DetailUrl parses as an absolute URI;
                        // otherwise the next lookup runs on the current page after the 3 second
                        // pause.
                        if (Uri.IsWellFormedUriString(DetailUrl, UriKind.Absolute))
                            await Browser.NavigateAndWaitAsync(DetailUrl, 30000);

                        await Task.Delay(3000);

                        step = 10;

                        var PhoneElementDetail = await Driver.FindElementSafe("body > section.container-wrap > div > main > article > div.c-agent-detail.u-clearfix > div > div > div.c-listing__contact > div.c-listing__contact-actions.u-mt30 > a.js-toggle.u-fill-width.c-btn.c-btn-ghost.c-btn-red", true);

                        if (PhoneElementDetail != null)
                        {
                            // A Phone2 read from this link replaces any second number taken from
                            // the reveal button, and is then passed through ExtractNumber.
                            Dt.Phone2 = await PhoneElementDetail.EvaluateFunctionAsync<string>("def (sender){ return sender.href; } ", PhoneElementDetail);

                            Dt.Phone2 = Dt.Phone2.ExtractNumber();
                        }

                        step = 15;

                        // Country is always "UG"; the search keyword and the category come from
                        // the session, not from the page.
                        Dt.Country = "UG";

                        Dt.Search = Session.SearchKeyword;

                        Dt.Category = Session.Category;

                        // Cleaning has three stages: the listed characters are removed, a regex
                        // built from the part of Session.Cfg.PhoneFormat between two markers is
                        // replaced, and FormatPhone runs afterwards.
                        if (!string.IsNullOrEmpty(Dt.Phone))
                        {
                            Dt.Phone = Dt.Phone.ReplaceByEmpty(global::Module1.SERT("ᑢ", 1700861007),
                                global::Module1.SERT("쩧", 1046071884),
                                global::Module1.SERT("沭", 644639885),
                                global::Module1.SERT("丈", 1232490016),
                                global::Module1.SERT("踥", 615353868),
                                global::Module1.SERT("麻", 428842645));

                            var PhoneFormat = StringHelper.GetBetween(Session.Cfg.PhoneFormat, global::Module1.SERT("߿", 1164052436), global::Module1.SERT("轒", 1803652987));
                            var PhoneFormatReplace = global::Module1.SERT("彖", 246243080) + PhoneFormat;

                            Dt.Phone = System.Text.RegularExpressions.Regex.Replace(Dt.Phone, PhoneFormatReplace, global::Module1.SERT("걠", 156609616));
                        }

                        // Phone2 goes through the same three stages as Phone.
                        if (!string.IsNullOrEmpty(Dt.Phone2))
                        {
                            Dt.Phone2 = Dt.Phone2.ReplaceByEmpty(global::Module1.SERT("\uD849", 1441847396),
                                global::Module1.SERT("\uF453", 1839527032),
                                global::Module1.SERT("\u2D79", 1122970969),
                                global::Module1.SERT("☐", 1371022904),
                                global::Module1.SERT("튙", 922276528),
                                global::Module1.SERT("煻", 568750421));

                            var PhoneFormat = StringHelper.GetBetween(Session.Cfg.PhoneFormat, global::Module1.SERT("幤", 202464847), global::Module1.SERT("쵒", 1423166843));
                            var PhoneFormatReplace = global::Module1.SERT("䔏", 1109804369) + PhoneFormat;

                            Dt.Phone2 = System.Text.RegularExpressions.Regex.Replace(Dt.Phone2, PhoneFormatReplace, global::Module1.SERT("眜", 746682156));
                        }

                        step = 16;

                        // FormatPhone gets the configured format and the phone-initial filter, and
                        // runs only on numbers that are not empty.
                        if (!string.IsNullOrEmpty(Dt.Phone))
                        {
                            Dt.Phone = StringHelper.FormatPhone(Dt.Phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                        }

                        if (!string.IsNullOrEmpty(Dt.Phone2))
                        {
                            Dt.Phone2 = StringHelper.FormatPhone(Dt.Phone2, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
                        }

                        // A second phone equal to the first is dropped, and an empty first phone
                        // takes the second. For example, Phone empty and Phone2 "123" ends as
                        // Phone "123" and Phone2 null, while two empty strings end as two nulls.
                        if(Dt.Phone == Dt.Phone2)
                        {
                            Dt.Phone2 = null;
                        }

                        if (string.IsNullOrEmpty(Dt.Phone))
                        {
                            Dt.Phone = Dt.Phone2;

                            Dt.Phone2 = null;
                        }

                        step = 7;

                        // A lead is a duplicate only when its name, both phones and its email all
                        // equal those of an existing row; the email is not read from the page in
                        // this method.
                        var duplicate = Result.Datas.Where(x => (
                            x.Name == Dt.Name &&
                            x.Phone == Dt.Phone &&
                            x.Phone2 == Dt.Phone2 &&
                            x.Email == Dt.Email)).FirstOrDefault();

                        if (duplicate != null)
                        {
                            AddLog(String.Format("{0}://:{1} >> {2}", step, Dt.Url, BaseConfig<CT>.Current.DuplicateData), global::Module1.SERT("臾臙臑臘", 628523447), true);

                            // Duplicates are also removed from the targets, so a resumed session
                            // does not visit them again.
                            Session.Targets.RemoveAll(x => x.Url == Dt.Url);
                        }
                        else
                        {
                            step = 19;

                            // The target is removed, the row added and the session saved together,
                            // so the saved session counts this lead as done.
                            Session.Targets.RemoveAll(x => x.Url == Dt.Url);

                            Result.AddData(Dt);

                            Session.LastUpdate = DateTime.UtcNow;
                            SaveSession(false);

                            ((dynamic)FrmMenu).CallMethod(Account, Result.Datas.Count.ToString());

                            step = 20;

                            Invoke(new Action(() =>
                            {
                                // Only leads that are new advance the bar; dropped and duplicate
                                // targets do not.
                                Progres.Value = Progres.Value + 1;
                            }));

                            step = 21;

                            if (Session.IsDebug)
                            {
                                AddLog(JsonConvert.SerializeObject(Dt), global::Module1.SERT("灿灘灐灙", 63270966), true);
                            }

                            if (!Session.IsProcessing) return;
                        }
                    }

                    step = 22;

                    // RandomNumber picks the pause in seconds from the detail interval settings,
                    // and the delay multiplies by 1000, so 4 gives 4000 ms. The pause runs after
                    // every target, including dropped ones.
                    var WaitTime = new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin, Session.Cfg.IntervalDetailMax);
                    ShowWaiting(WaitTime);
                    await Task.Delay(WaitTime * 1000);
                }

                step = 23;

                // Runs after the last target: scraping stops, the settings timer stops,
                // LastProcess is cleared and the session is saved before pending rows are awaited.
                StopScrape();
                timerSaveSetting.Enabled = false;
                Session.LastProcess = "";
                Session.LastUpdate = DateTime.UtcNow;
                SaveSession(false);

                step = 24;

                // Polls every 100 ms for at most 100 rounds (MaxWait / 100), about 10 seconds,
                // until no row has Progres below Finish; either way the method then goes on.
                var MaxWait = 10000;
                var Progress = 0;

                while (Progress < MaxWait / 100)
                {
                    var count = Result.Datas.Where(x => x.Progres < ProcessProgress.Finish).Count();

                    if (count == 0) break;

                    await Task.Delay(100);

                    Progress = Progress + 1;
                }

                step = 25;

                // Returns the browser to the last target URL visited.
                Browser.WebView.CoreWebView2.Navigate(url);

                // STOP_TOOLS_NAME in the completion text is replaced with ToolName before it is
                // logged and shown.
                var Completed = BaseConfig<CT>.Current.Completed.Replace("STOP_TOOLS_NAME", ToolName);

                AddLog(Completed, global::Module1.SERT("큄큣큫큢", 515166221), true);

                ShowSuccessDialog(Completed, true);
            }
            catch (Exception ex)
            {
                // The log begins with step, so a failure at the address lookup logs 11. The step
                // values are not in order (14 comes before 12), so they mark a spot in the code,
                // not how far the run got.
                AddLog(String.Format("{0}://:{1}", step, ex.Message), global::Module1.SERT("ᄭᄚᄚᄇᄚ", 1396117864), true);
                StopScrape();
            }
        }
    }
}
