/*
 * Turns the links on the current search results page into lead targets. It waits for the results
 * area, then scrolls to each detail link. It stores that link's outer HTML in LstStr and the live
 * element in a second list, so index i names the same listing in both. A second pass parses each
 * stored HTML, builds the detail URL and reads the listing's time text. It then adds a target
 * unless an equal ExtId is already present or Session.TargetLimit is reached.
 */
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using Mapster;
using Sunny.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using WebView2.DevTools.Dom;
using Z.ExtensionMethods;
using HtmlElement = WebView2.DevTools.Dom.HtmlElement;

namespace Obsalin
{
	public partial class FrmUgandapropertycentreCom : FrmWithCallBack
	{

		public async Task<List<HtmlElement>> LeadsByElements()
		{
			// Records the stage reached, so the catch block can log where the failure happened,
			// for example "6::message".
			int step = 0;
			
			List<HtmlElement> l = new List<HtmlElement>();

            try
            {
                step = 1;

				Session.LastProcess = "";
				LstStr.Clear();
                step = 2;				

				await Driver.WaitElementsSafe("[class*='Search_searchResult'] > div > div[class*='Search_propertyArea']", true, 30000);
				HtmlElement[] lst = await Driver.WaitElementsSafe("[href*='/for-sale/detail/']", true, 30000);
				for (int i = 0; i < lst.Length; i++)
				{
					var item = lst[i];
					await lst[i].ScrollIntoViewIfNeededAsync();
					var itemHtml = await item.GetOuterHtmlAsync();
					// Only items with non-empty HTML go into both lists, which keeps LstStr[index]
					// aligned with itemX in the later loop.
					if (!string.IsNullOrEmpty(itemHtml))
					{
						LstStr.Add(itemHtml);
						l.Add(item);
					}
				}

				step = 3;
				if(l.Count == 0)
				{
                    AddLog(BaseConfig<CT>.Current.NoResultStop, "由于没有搜索到结果，本次搜索已终止！", true);
                    return l;
				}


				#region check id

				
				step = 4;
				int index = 0;
				foreach (var itemX in l)
				{
                    step = 5;
                    if (Session.Targets.Count >= Session.TargetLimit)
                    { break; }
                    step = 6;
                    string detailName = "";
					string html = LstStr[index];
					var r = Parser.ParseDocument(html);
					index = index + 1;

					step = 7;
					var all = r.GetElementsByTagName("a");
					if (all.Length > 0)
					{
						step = 8;
						// The href is read from the parsed copy and prefixed with UrlUtama.
						string detailUrl = $"{UrlUtama}{all[0].GetAttribute("href")}";
						step = 9;
						var aTime = await itemX.QuerySelectorAsync("time");
						if (aTime != null)
						{
							detailName = await aTime.GetTextContentAsync();
						}
						step = 10;
						if (!string.IsNullOrEmpty(detailName))
						{
	                        // ExtId is cut from the URL with SplitLast on "-" and then GetBefore
	                        // on "/". It is the key checked against every existing target so that
	                        // duplicates are not added.
	                        var ti = new TempId() { ExtId = detailUrl.SplitLast("-", false).GetBefore("/") };
	                        if(Session.Targets.Where(ti.IsExist).Count() == 0)
							{
	                            Session.Targets.Add(new LeadTarget(ti.ExtId, detailName, detailUrl, ToolCode, Session.SearchKeyword));
	                        }
	                        
						}
					}
				
				}


				#endregion

				Session.LastUpdate = DateTime.UtcNow;

			}
			catch (Exception ex)
			{
                AddLog(String.Format("{0}::{1}", step, ex.Message), "LeadsByElements", true);
			}

			// After an exception, the list still holds whatever was gathered before the failure.
			return l;
		}
	

      

	
	}


}
