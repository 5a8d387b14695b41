/*
 * Holds the app's fixed configuration as static read-only properties: the API, site and
 * push-sender base addresses, Solr query templates for news, nodes, galleries and print editions,
 * account endpoints, paging sizes and an email pattern. The three base addresses come from
 * environment variables with hard-coded fallbacks. Most endpoint properties concatenate one of
 * those bases with a path on every read. Templates carry string.Format placeholders that callers
 * fill, and the templates with no base prefix are bare paths that callers must join to a host
 * themselves.
 */
namespace Ray.Common
{
    public class AppSettings
    {
        /// <summary>
        /// Evaluated on every access rather than cached, so every property built from ApiUrl picks
        /// up a change to RAY_API_URL made while the process runs; when the variable is unset the
        /// default address is used.
        /// </summary>
        public static string ApiUrl
        {
            get
            {
                return System.Environment.GetEnvironmentVariable("RAY_API_URL") ?? "https://apimobile.newschannel.example/";
            }
        }
        public static string SiteUrl
        {
            get
            {
                return System.Environment.GetEnvironmentVariable("RAY_SITE_URL") ?? "https://newschannel.example";
            }
        }
        /// <summary>
        /// {0} takes an image path relative to the static host, e.g. string.Format(ImageUrl,
        /// "a/b.jpg") yields the full image address; unlike the three bases above, this host has no
        /// environment override.
        /// </summary>
        public static string ImageUrl
        {
            get
            {
                return "https://static3.newschannel.example/{0}";
            }
        }
        public static string ApiSend
        {
            get
            {
                return System.Environment.GetEnvironmentVariable("RAY_API_SEND") ?? "https://apisend.pushsender.example/api";
            }
        }
        /// <summary>
        /// {0} takes a Facebook user id; type=large asks the Graph API for the large profile
        /// picture size.
        /// </summary>
        public static string FacebookImageUrl
        {
            get
            {
                return "https://graph.facebook.com/{0}/picture?type=large";
            }
        }

        /// <summary>
        /// Relative path with no host; {0} is a node id. This and the next three templates are only
        /// paths, so the caller must prefix them with a base address.
        /// </summary>
        public static string GetAssetsIdByCategory
        {
            get
            {
                return "/api/LayoutInstance/GetSolrByNodeId?nodeid={0}&IsDeleted:false&PublicationDate:[* TO NOW]";
            }
        }
        /// <summary>
        /// {0} takes a space-separated id list, such as the output of BuildIdsForSolrQuery, placed
        /// inside Id:( ) so any listed id matches; at most 30 rows come back. The [json] suffix on
        /// MediaSizesPaths asks Solr to return that stored value as raw JSON.
        /// </summary>
        public static string GetNewsForListingHome
        {
            get
            {
                return "/api/News/GetAllSolr?q=Id:({0}) AND IsPrivate:false&rows=30&fl=Id,Nodes_en,Nodes_slug,Title_en,Description_en,PublicationDate,AuthorName,MediaDiscriminator,MediaUrl,MediaSizesPaths:[json]";
            }
        }
        /// <summary>
        /// {0} is a node slug matched as a prefix through the trailing *, so a parent slug also
        /// matches longer slugs that start with it; {1} is the zero-based start offset and {2} the
        /// row count. The filters keep only published, undeleted items whose publication date is
        /// not in the future, newest first.
        /// </summary>
        public static string GetNewsForListing
        {
            get
            {
                return "/api/News/GetAllSolr?q=Nodes_slug:{0}*&fq=IsDeleted:false&fq=PublicationDate:[* TO NOW]&fq=Status:PUBLISHED&sort=PublicationDate desc&start={1}&rows={2}&fl=Id,Nodes_en,AuthorName,Nodes_slug,Nodes_Id,Title_en,Description_en,PublicationDate,Keywords_en,MediaDiscriminator,MediaUrl,MediaSizesPaths:[json]";
            }
        }

        public static string GetNewsDetail
        {
            get
            {
                return "/api/News/GetAllSolr?q=Id:({0}) AND IsPrivate:false&rows=30&fl=Id,Nodes_en,Nodes_slug,Nodes_Id,Title_en,Description_en,Content_en,PublicationDate,Keywords_en,AuthorName,MediaDiscriminator,MediaUrl,GalleryMediaUrls,Galleries,MediaSizesPaths:[json]";
            }
        }
        /// <summary>
        /// Unlike the listing templates, this one already includes ApiUrl; {0} is a print edition
        /// id and the first 15 matching items are returned newest first.
        /// </summary>
        public static string GetNewsByPrintEdition
        {
            get
            {
                return ApiUrl + "/api/News/GetAllSolr?q=*:*&fq=PrintEditionId:{0}&fq=PublicationDate:[* TO NOW]&fq=Status:PUBLISHED&fq=IsDeleted:false&start=0&rows=15&fl=Id,Url,AuthorName,Title_en,Nodes_en,PublicationDate,Description_en,MediaSizesPaths:[json],PrintEdition:[json]&sort=PublicationDate desc";
            }
        }
        /// <summary>
        /// The negated range -ParentNodeId:[* TO *] matches only nodes with no parent value, i.e.
        /// the top-level nodes; spaces are already encoded as %20.
        /// </summary>
        public static string GetMainNode
        {
            get
            {
                return ApiUrl + "/api/Node/GetAllSolr?q=-ParentNodeId:[*%20TO%20*]%20AND%20IsPublished:true%20AND%20IsDeleted:false";
            }
        }
        public static string GetNodeDetail
        {
            get
            {
                return ApiUrl + "/api/Node/GetAllSolr?q=Id:{0}%20AND%20IsPublished:true%20AND%20IsDeleted:false";
            }
        }
        public static string GetGalleries
        {
            get
            {
                return ApiUrl + "/api/Gallery/GetAllSolr?q=Id:{0}&amp;fl=Id,Name,MediaGalleryId,MediaSizesPaths:[json],MediaUrls&amp;sort=Id desc";
            }
        }
        public static string GetMenu
        {
            get
            {
                return ApiUrl + "/api/Menu/GetByTypeId?typeId={0}";
            }
        }
        public static string GetTheme
        {
            get
            {
                return ApiUrl + "/api/Theme/GetAllSolr";
            }
        }
        public static string GetWeatherByCity
        {
            get
            {
                return ApiUrl + "/api/Weather/GetByCity?city={0}";
            }
        }
        public static string GetAllowedCities
        {
            get
            {
                return ApiUrl + "/api/Weather/GetCities";
            }
        }
        public static string GetToken
        {
            get
            {
                return ApiUrl + "/Token";
            }
        }
        public static string GetUserInfo
        {
            get
            {
                return ApiUrl + "api/Account/UserInfo";
            }
        }
        public static string UpdateUserProfile
        {
            get
            {
                return ApiUrl + "/api/User";
            }
        }
        public static string RegisterUser
        {
            get
            {
                return ApiUrl + "/api/Account/Register";
            }
        }
        public static string ExternalLogin
        {
            get
            {
                return ApiUrl + "/api/Account/ExternalSignIn";
            }
        }
        public static string ForgotPassword
        {
            get
            {
                return ApiUrl + "/api/Account/ForgotPassword";
            }
        }
        public static string GetPrintedEditionByNode
        {
            get
            {
                return ApiUrl + "/api/PrintEdition/GetAllSolr?q=NodeId:{0}&fq=IsPublished:true&sort=Id desc";
            }
        }
        public static string GetPrintEditionNodes
        {
            get
            {
                return ApiUrl + "/api/Node/GetAllSolr?q=IsPrint:true&fq=IsDeleted:false&fl=Description,Id,Title_en";
            }
        }
        /// <summary>
        /// Built on ApiSend, so setting RAY_API_SEND also redirects this endpoint.
        /// </summary>
        public static string PostSegments
        {
            get
            {
                return ApiSend + "/segments";
            }
        }
        /// <summary>
        /// Uses the public site address rather than the API host.
        /// </summary>
        public static string GetHeaderJson
        {
            get
            {
                return SiteUrl + "/api/header/getHeader";
            }
        }
        /// <summary>
        /// {0} is appended last as the raw Solr q value, so whatever the caller passes becomes the
        /// query as is, with no escaping here; each result carries its relevance score, first 20
        /// rows only.
        /// </summary>
        public static string GetSearch
        {
            get
            {
                return ApiUrl + "/api/News/GetAllSolr?fl=Id,Url,Title_en,Nodes_en,PublicationDate,AuthorName,Description_en,score,MediaSizesPaths:[json]&fq=IsDeleted:0&fq=Status:PUBLISHED&indent=on&start=0&rows=20&q={0}";
            }
        }
        /// <summary>
        /// The platform query value is fixed to android in this address.
        /// </summary>
        public static string GetMinimumAppVersion
        {
            get
            {
                return ApiUrl + "/api/App/GetAppVersionRequired?platform=android";
            }
        }
        public static int HomeId
        {
            get
            {
                return 684;
            }
        }
        public static int NewsQuantityPerList
        {
            get
            {
                return 2;
            }
        }
        public static int NewsQuantityPerPrintEdition
        {
            get
            {
                return 2;
            }
        }
        public static int NewsTakeNumber
        {
            get
            {
                return 10;
            }
        }
        public static float ZoomOutFactor
        {
            get
            {
                return 0.4f;
            }
        }
        /// <summary>
        /// Anchored with \A and \Z so the whole string must be a single address; the character
        /// classes list only lowercase letters, so uppercase input matches only when the caller
        /// applies RegexOptions.IgnoreCase.
        /// </summary>
        public static string RegexEmailValidation
        {
            get
            {
                return @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";
            }
        }
        public static string FacebookAppId
        {
            get
            {
                return "YOUR_FACEBOOK_APP_ID";
            }
        }

        public static string OneSignalAppId
        {
            get
            {
                 return "YOUR_ONESIGNAL_APP_ID";
            }
        }
        /// <summary>
        /// Same constant-getter pattern as the others, written as an expression body; it returns
        /// true on every read.
        /// </summary>
        public static bool EnableAnalytics => true;
    }
}
