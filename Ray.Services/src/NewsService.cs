/*
 * Builds news listings and searches from Solr by chaining several fetches. For the home id it
 * resolves the main node, then that node's layout asset ids, then fetches those news items and
 * reorders them to match the asset order. For other categories a node flagged as diagrammable
 * lists news by its own asset ids, with from and take passed to the id builder; any other node
 * lists news by category name. Failed fetches mostly propagate as null or empty results.
 */
using Ray.Common;
using Ray.Common.Helpers;
using Ray.Models.Models.Layoutinstance;
using Ray.Models.Models.News;
using Ray.Models.Models.Node;
using Ray.Models.Models.Solr;
using Ray.Services.Api;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ray.Services
{
    public class NewsService : ApiService<NewsModel>
    {
        /// <summary>
        /// Reorders news to follow a comma-separated id list: for ids "7,3,9" and items with ids 3
        /// and 7 the result is [7, 3]; ids with no match are skipped and a repeated id adds its
        /// item twice. Any exception, such as a non-numeric id or a null argument, returns the
        /// input list unchanged.
        /// </summary>
        private List<NewsModel> OrderNewsByLayoutInstanceIdsResult(List<NewsModel> news, string assetsIds)
        {
            try
            {
                var orderedNews = new List<NewsModel>();
                assetsIds.Split(',').ToList().ForEach(id => {
                    if (news.Any(x => x.Id == Convert.ToInt32(id)))
                    {
                        orderedNews.Add(news.First(x => x.Id == Convert.ToInt32(id)));
                    }
                });

                return orderedNews;
            }
            catch (Exception ex)
            {
                return news;
            }
            
        }

        public List<NewsModel> GetByCategory(int id, int from, int take, string categoryName = null)
        {
            
            var assetsService = new AssetsService();
            List<NewsModel> news = new List<NewsModel>();
            // On the home path from and take are not used; the id helper gets 0 and 0 instead.
            if (id == AppSettings.HomeId)
            {
                // The main node URL and the node detail URL are used as configured, while the
                // asset and news URLs are prefixed with ApiUrl.
                SolrResponse<NodeModel> nodeResult = new NodeService().GetAllSolr(new ParamService()
                {
                    Url = AppSettings.GetMainNode
                });
                SolrResponse<LayoutInstanceModel> assets = assetsService.GetAllSolr(new ParamService()
                {
                    Url = AppSettings.ApiUrl + String.Format(AppSettings.GetAssetsIdByCategory, nodeResult?.response?.docs.FirstOrDefault()?.Id)
                });

                SolrResponse<NewsModel> newsModel = GetAllSolr(new ParamService()
                {
                    Url = AppSettings.ApiUrl + String.Format(AppSettings.GetNewsForListingHome, SolrHelper.BuildIdsForSolrQuery(assets?.response?.docs.FirstOrDefault()?.AssetIds, 0, 0))
                });
                var newsModelList = newsModel?.response.docs?.ToList();
                news = OrderNewsByLayoutInstanceIdsResult(newsModelList, assets?.response?.docs.FirstOrDefault()?.AssetIds);
            }
            else
            {
                SolrResponse<NodeModel> nodeResult = new NodeService().GetAllSolr(new ParamService()
                {
                    Url = String.Format(AppSettings.GetNodeDetail, id)
                });
                var node = nodeResult?.response?.docs?.FirstOrDefault();
                if (node?.IsDiagrammable == true)
                {
                    SolrResponse<LayoutInstanceModel> assets = assetsService.GetAllSolr(new ParamService()
                    {
                        Url = AppSettings.ApiUrl + String.Format(AppSettings.GetAssetsIdByCategory, id)
                    });
                    var ids = SolrHelper.BuildIdsForSolrQuery(assets?.response?.docs.FirstOrDefault()?.AssetIds, from, take);
                    // An empty id string skips the news query, leaving an empty list.
                    if (!string.IsNullOrEmpty(ids))
                    {
                        SolrResponse<NewsModel> newsModel = GetAllSolr(new ParamService()
                        {
                            Url = AppSettings.ApiUrl + String.Format(AppSettings.GetNewsForListingHome, ids)
                        });
                        news = newsModel?.response.docs?.ToList();
                    }
                }
                else
                {
                    // An explicit categoryName overrides the node's English title; the name is
                    // lower-cased before it goes into the URL.
                    news = GetAllSolr(new ParamService()
                    {
                        Url = AppSettings.ApiUrl + String.Format(AppSettings.GetNewsForListing, (categoryName ?? node?.Title_en)?.ToLower(), from, take)
                    })?.response.docs?.ToList();
                }
            }
            return news;
        }

        public List<NewsModel> SearchNews(string searchText)
        {
            List<NewsModel> news = new List<NewsModel>();
            ParamService parameters = new ParamService();

            // Builds a Solr query that matches the escaped text as a phrase in Title_en with boost
            // 10 or in Description_en with boost 1, and appends a sort by newest PublicationDate;
            // for "rain today" the text becomes rain%20today.
            parameters.Url = String.Format(AppSettings.GetSearch, "Title_en:\"" + Uri.EscapeDataString(searchText) + "\"^10 OR Description_en:(\"" + Uri.EscapeDataString(searchText) + "\")^1&sort=PublicationDate desc");
            return GetAllSolr(parameters)?.response?.docs?.ToList();
        }
    }
}
