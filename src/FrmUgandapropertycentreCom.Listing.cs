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
			int count = 0;
			
			List<HtmlElement> l = new List<HtmlElement>();

            try
            {
                count = 1;

				Session.LastProcess = "";
				LstStr.Clear();
                count = 2;				

				await Driver.WaitElementsSafe("[class*='Search_searchResult'] > div > div[class*='Search_propertyArea']", true, 30000);
				var x = await Driver.WaitElementsSafe("[href*='/for-sale/detail/']", true, 30000);

				HtmlElement[] lst = x;
				for (int i = 0; i < lst.Length; i++)
				{
					var item = lst[i];
					await lst[i].ScrollIntoViewIfNeededAsync();
					var itemHtml = await item.GetOuterHtmlAsync();
					if (!string.IsNullOrEmpty(itemHtml))
					{
						LstStr.Add(itemHtml);
						l.Add(item);
					}
				}

				count = 3;
				if(l.Count == 0)
				{
                    AddLog(BaseConfig<CT>.Current.NoResultStop, "由于没有搜索到结果，本次搜索已终止！", true);
                    return l;
				}


				#region check id

				
				count = 4;
				int index = 0;
				foreach (var itemX in l)
				{
                    count = 5;
                    if (Session.Targets.Count >= Session.TargetLimit)
                    { break; }
                    count = 6;
                    string detailHref = "";
					string html = LstStr[index];
					var r = Parser.ParseDocument(html);
					index = index + 1;

					count = 7;
					var all = r.GetElementsByTagName("a");
					if (all.Length > 0)
					{
						count = 8;
						string detailUrl = $"{UrlUtama}{all[0].GetAttribute("href")}";
						count = 9;
						var aTime = await itemX.QuerySelectorAsync("time");
						if (aTime != null)
						{
							detailHref = await aTime.GetTextContentAsync();
						}
						count = 10;
						if (!string.IsNullOrEmpty(detailHref))
						{
	                        var ti = new TempId() { ExtId = detailUrl.SplitLast("-", false).GetBefore("/") };
	                        if(Session.Targets.Where(ti.IsExist).Count() == 0)
							{
	                            Session.Targets.Add(new LeadTarget(ti.ExtId, detailHref, detailUrl, ToolCode, Session.SearchKeyword));
	                        }
	                        
						}
					}
				
				}


				#endregion

				Session.LastUpdate = DateTime.UtcNow;

			}
			catch (Exception ex)
			{
                AddLog(String.Format("{0}::{1}", count, ex.Message), "LeadsByElements", true);
			}

			return l;
		}
	

      

	
	}


}
