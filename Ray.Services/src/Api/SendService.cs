/*
 * Serializes a segment model to JSON with Json.NET and posts it, reporting the outcome as a bool.
 */
using Newtonsoft.Json;
using Ray.Common;
using Ray.Models.Models.News;
using Ray.Models.Models.Notifications;
using System.Collections.Specialized;

namespace Ray.Services.Api
{
    public class SendService
    {
        public bool SetSegments(SegmentModel segment)
        {
            try
            {
                ParamService param = new ParamService();
                param.Url = AppSettings.PostSegments;
                var services = new Services();

                // PostJson returns true only for a 200 reply; the catch also turns serialization
                // errors into false.
                return services.PostJson(param, JsonConvert.SerializeObject(segment));

            }
            catch
            {
                return false;
            }
            
        }

        private NameValueCollection ParseSegmentsToPost(SegmentModel segments)
        {
            NameValueCollection segmentsDictionary = new NameValueCollection();
            return segmentsDictionary;
        }
    }
}
