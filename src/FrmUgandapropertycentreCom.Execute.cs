/*
 * Runs one pass of the list stage. Unless scrolling was stopped, it waits a random list interval,
 * checks for a result marker and a detail block, and scrolls the block into view. It then collects
 * the list. With items, it either hands over to the detail stage (target limit reached or no
 * next-page link) or clicks the next page between random waits. An empty list or any exception
 * stops scraping, and a pass that leaves IsStopScroll false ends by calling ScrollAndNextPage.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Sunny.UI;
using WebView2.DevTools.Dom;
using static Module1;

namespace Obsalin
{
    public partial class FrmUgandapropertycentreCom : FrmWithCallBack
    {
        #region CallBack Methods

        protected override async Task Execute()
        {
            int step = 0;
            try
            {
                step = 1;
                Session.LastProcess = $"";
                step = 2;

                if (Session.IsStopScroll == false) // 루프도중 중지버튼 입력됬을때 스크롤하지 않음
                {
                    step = 3;
                    var waitTime = new RandomGenerator().RandomNumber(Session.Cfg.IntervalListMin, Session.Cfg.IntervalListMax);
                    ShowWaiting(waitTime);
                    // The interval is in seconds, hence the factor of 1000.
                    await Task.Delay(waitTime * 1000);

                    step = 6;
                    var responseList = await WebView2Helper.FindElementSafe(Driver, SERT("ḺḺṥṎṶṺṻṡṴṼṻṦḽṡṰṭṡḽḼḹḲṢṰḵṶṺṠṹṱḵṻṺṡḲḼṈ", 264576533), true);

                    // 상품리스트 데이터가 없으면 중지
                    if (responseList != null)
                    {
                        step = 7;
                        StopScrape();
                        AddLog(BaseConfig<CT>.Current.NoResultStop, SERT("Õòúó", 410386588), true);
                        ShowWarningDialog(BaseConfig<CT>.Current.NoResultStop, true);
                        return;
                    }

                    step = 11;
                    // 상품상세 찾기
                    var responseDetail = await WebView2Helper.FindElementSafe(Driver, "//div[contains(@id,'submissionApprovalDetails')]", true);

                    // Without a detail block the list counts as ended: scrolling stops, the list
                    // is collected once more and the detail stage begins.
                    if (responseDetail == null)
                    {
                        step = 12;
                        Session.IsStopScroll = true;
                        AddLog(BaseConfig<CT>.Current.ReachedLimitList, SERT("砻砜研砝", 652048498), true);
                        await GetList();
                        GetDetail();
                        return;
                    }

                    step = 13;
                    // More than 1000 scroll rounds ends the list stage the same way; ScrollKe goes
                    // back to 1 each time the page advances below.
                    if (Session.ScrollKe > 1000)
                    {
                        step = 11;
                        Session.IsStopScroll = true;
                        AddLog($"{BaseConfig<CT>.Current.ReachedLimitScroll} [{Session.ScrollKe}]", SERT("鎘鎿鎷鎾", 1262785489), true);
                        await GetList();
                        GetDetail();
                        return;
                    }

                    //set Scroll Action
                    if (Session.IsProcessing == false)
                        return;

                    step = 12;
                    if (responseDetail != null)
                    {
                        await responseDetail.ScrollIntoViewIfNeededAsync();
                    }
                    responseDetail = null;
                }

                step = 13;
                // The count from this first GetList picks the branch below; GetList is called
                // again at step 15 before the limit checks.
                var ret = await GetList();
                var listCount = ret.Count;

                if (Session.IsDebug) AddLog($"{Session.Page} Page , Count: {listCount}, Targets: {Session.Targets.Count}", SERT("媲媕媝媔", 683629307), true);

                step = 14;

                // item이 1개이상
                if (listCount > 0)
                {
                    step = 15;
                    await GetList();

                    if (Session.IsProcessing == false)
                        return;

                    //포커스를 맞추기위해서 강제로 앞아이템 한개의 위치로
                    step = 16;

                    if (ret.LastOrDefault() != null)
                    {
                        await ret.LastOrDefault().ScrollIntoViewIfNeededAsync();
                    }

                    step = 17;
                    //스크롤을 중지하고 상품상세 확인
                    if (Session.Targets.Count >= Session.TargetLimit)
                    {
                        // Once Targets reaches TargetLimit, for example 10 of 10, the list stage
                        // ends and the detail stage starts with those targets.
                        Session.IsStopScroll = true;
                        AddLog(string.Format(SERT("⩸⨳⩾⨣⩸⨲⩾⨣⩸⨱⩾", 1446062595), BaseConfig<CT>.Current.ReachedLimitTarget, Session.TargetLimit, BaseConfig<CT>.Current.Data), "0902", true);
                        GetDetail();
                        return;
                    }

                    //다음페이지가 있는지
                    step = 18;
                    var responseNextPage = await WebView2Helper.FindElementSafe(Driver, "//li[@class='next']/a/span[contains(text(),'Next Page')]", true);
                    // Without a next-page link the list stage ends and the detail stage starts
                    // with what was collected.
                    if (responseNextPage == null)
                    {
                        Session.IsStopScroll = true;
                        GetDetail();
                        return;
                    }

                    step = 20;
                    // The page advances only when at least 3 items came back; with 1 or 2 the pass
                    // skips the click, and ScrollAndNextPage runs on the same Page.
                    if (listCount >= 3)
                    {
                        Session.Page = Session.Page + 1;
                        Session.ScrollKe = 1;
                        step = 21;
                        if (responseNextPage != null)
                        {
                            step = 22;
                            var waitTime = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                            ShowWaiting(waitTime);
                            await Task.Delay(waitTime * 1000);

                            if (Session.IsProcessing == false)
                                return;

                            step = 23;
                            AddLog($"[{BaseConfig<CT>.Current.GoToPage}] {Session.Page}", SERT("瓋瓬瓤瓭", 894923906), true);

                            await responseNextPage.ScrollIntoViewIfNeededAsync();

                            // The click runs in the page by script and is followed by a fixed 3
                            // second pause, then a second random next-page wait.
                            await responseNextPage.EvaluateFunctionAsync("e => e.click()");

                            await Task.Delay(3000);

                            step = 24;

                            // 스크롤하고 작업이 완료됫고, 다음 요청까지 지정된 시간만큼 대기상태
                            var waitTimeAfterClick = new RandomGenerator().RandomNumber(Session.Cfg.IntervalNextPageMin, Session.Cfg.IntervalNextPageMax);
                            ShowWaiting(waitTimeAfterClick);
                            await Task.Delay(waitTimeAfterClick * 1000);
                        }
                        else
                        {
                            AddLog(BaseConfig<CT>.Current.LinkNextPageNotFound, SERT("싱싖싞싗", 1777058488), true);
                        }
                    }
                }
                else //item이 0개인경우
                {
                    // Zero items stops both scrolling and scraping, so the step 25 check does not
                    // continue the list.
                    Session.IsStopScroll = true;
                    AddLog(BaseConfig<CT>.Current.NoResultStop, SERT("ⱕⱲⱺⱳ", 2092641308), true);
                    StopScrape();
                }

                // 중지항목이 없는경우 다음페이지로 이동
                step = 25;
                if (Session.IsStopScroll == false)
                    ScrollAndNextPage();
            }
            catch (Exception ex)
            {
                // The log carries step and the exception message; scraping is then stopped.
                AddLog(string.Format(SERT("ḵḅḔḉḊḊḧḈḂḨḃḞḒḶḇḁḃṆḕḒḃḖṆḝṖḛṆṜṆḝṗḛ", 417406566), step, ex.Message), SERT("\uE1F8\uE1CF\uE1CF\uE1D2\uE1CF", 1875763645), true);
                StopScrape();
            }
        }
        #endregion
    }
}
