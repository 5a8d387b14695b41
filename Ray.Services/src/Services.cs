/*
 * Performs the HTTP calls behind every service class, using WebClient for GET and HttpWebRequest
 * for POST and PUT. Each request copies the ParamService headers, then sends either nothing, a
 * form-encoded body or a raw JSON string, and reads the reply as text that Json.NET parses into
 * the caller's type. Failures mostly surface as default values or false, but each method catches a
 * different set: Get and PostJson catch everything, while Post and Put catch only WebException.
 */
using Newtonsoft.Json;
using Ray.Models.Models.Api;
using Ray.Services.Interfaces;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace Ray.Services
{
    public class Services : IServices
    {
        /// <summary>
        /// Each construction sets process-wide ServicePointManager options, enabling Expect:
        /// 100-continue and limiting new connections to TLS 1.1 and 1.2; these affect every later
        /// request in the process, not just this instance.
        /// </summary>
        public Services()
        {
            System.Net.ServicePointManager.Expect100Continue = true;
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        public T Get<T>(ParamService parameters)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = System.Text.Encoding.UTF8;

                    // Any exception here, including one from a null Header, is swallowed by the
                    // catch and yields default(T).
                    foreach (var key in parameters.Header.Keys)
                    {
                        wc.Headers.Add(key, parameters.Header[key]);
                    }
                    // DownloadString decodes the body with the UTF-8 encoding set above.
                    var json = wc.DownloadString(parameters.Url);
                    // An empty body yields default(T), which is null for reference types such as
                    // the models used here.
                    return string.IsNullOrEmpty(json)
                    ? default(T) : JsonConvert.DeserializeObject<T>(json);
                }
            }
            catch (Exception ex)
            {
                return default(T);
            }
            
        }

        public T Post<T>(ParamService param, NameValueCollection data)
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(param.Url);

                String clave_valor = "";

                if(param.Header != null)
                {
                    foreach (var item in param.Header)
                    {
                        httpWebRequest.Headers.Add(item.Key, item.Value);
                    }
                }

                // Builds the form body with each pair prefixed by '&'; for username "a b" the pair
                // is &username=a+b, and a null value encodes to null, leaving an empty value.
                foreach (string key in data.Keys)
                {
                    clave_valor = clave_valor + "&" + WebUtility.UrlEncode(key) + "=" + WebUtility.UrlEncode(data[key]);
                }

                // URL-encoding leaves only ASCII characters, so ASCII bytes hold the body exactly
                // and ContentLength matches what is written.
                var bytes = Encoding.ASCII.GetBytes(clave_valor);

                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = bytes.Length;

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }

                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var json = reader.ReadToEnd();
                    // Parse errors here are not WebExceptions, so they escape this method to the
                    // caller.
                    return string.IsNullOrEmpty(json)
                        ? default(T) : JsonConvert.DeserializeObject<T>(json);
                }
            }
            catch (WebException webEx)
            {
                // Error replies with status 400 or 500 are parsed as T so callers can read the
                // server's error details, as RegisterUser does; other statuses, timeouts and
                // connection failures return default(T).
                if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Response != null)
                {
                    var externalResponse = (System.Net.HttpWebResponse)webEx.Response;
                    System.IO.Stream errorStream = externalResponse.GetResponseStream();

                    if (externalResponse.StatusCode == HttpStatusCode.BadRequest || externalResponse.StatusCode == HttpStatusCode.InternalServerError)
                    {
                        using (var reader = new StreamReader(errorStream, true))
                        {
                            try
                            {
                                // A non-JSON error body falls back to default(T).
                                return    JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                            }
                            catch (Exception ex)
                            {
                                return default(T);
                            }

                        }
                    }
                }
                return default(T);
            }
        }

        /// <summary>
        /// Sends a raw JSON string and reports true only for a 200 reply. Non-success statuses
        /// raise WebException from GetResponse, and every exception ends in false, so no error
        /// detail reaches the caller.
        /// </summary>
        public bool PostJson(ParamService param, string json)
        { 
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(param.Url);

                if (param.Header != null)
                {
                    foreach (var item in param.Header)
                    {
                        httpWebRequest.Headers.Add(item.Key, item.Value);
                    }
                }

                //POST the json string using a stream writer.
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
                // StreamWriter writes the string as UTF-8 and must be disposed before GetResponse
                // so the body is flushed.
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(json);
                }
                using (HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    // A 2xx status other than 200, such as 201, still returns false.
                    if (httpResponse.StatusCode == HttpStatusCode.OK)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a form-encoded body the same way as Post and wraps the outcome in an
        /// ApiResponseModel instead of parsing it.
        /// </summary>
        public ApiResponseModel Put(ParamService param, NameValueCollection data)
        {
            // This initial model is what comes back for WebExceptions other than a 400 protocol
            // error.
            var result = new ApiResponseModel();
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(param.Url);

                String clave_valor = "";

                if (param.Header != null)
                {
                    foreach (var item in param.Header)
                    {
                        httpWebRequest.Headers.Add(item.Key, item.Value);
                    }
                }

                foreach (string key in data.Keys)
                {
                    clave_valor = clave_valor + "&" + WebUtility.UrlEncode(key) + "=" + WebUtility.UrlEncode(data[key]);
                }

                var bytes = Encoding.ASCII.GetBytes(clave_valor);

                httpWebRequest.Method = "Put";
                httpWebRequest.ContentType = "application/x-www-form-urlencoded";
                httpWebRequest.ContentLength = bytes.Length;

                using (var stream = httpWebRequest.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }

                string json;
                using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    json = reader.ReadToEnd();
                }

                // Any completed request counts as success; a non-empty reply is kept as raw text
                // in Result.
                if (!string.IsNullOrEmpty(json))
                {
                    result = new ApiResponseModel
                    {
                        StatusCode = HttpStatusCode.OK,
                        Success = true,
                        Result = json,
                    };
                }
                else
                {
                    result = new ApiResponseModel
                    {
                        StatusCode = HttpStatusCode.OK,
                        Success = true,
                    };
                }
               
            }
            catch (WebException webEx)
            {
                if (webEx.Status == WebExceptionStatus.ProtocolError && webEx.Response != null)
                {
                    var externalResponse = (System.Net.HttpWebResponse)webEx.Response;
                    System.IO.Stream errorStream = externalResponse.GetResponseStream();

                    // Only a 400 reply is captured, with its body text in Result and Success
                    // false.
                    if (externalResponse.StatusCode == HttpStatusCode.BadRequest)
                    {
                        using (var reader = new StreamReader(errorStream, true))
                        {
                            var text = reader.ReadToEnd();
                            result = new ApiResponseModel
                            {
                                StatusCode = HttpStatusCode.BadRequest,
                                Success = false,
                                Result = text,
                            };
                        }
                    }                    
                }
            }
            return result;
        }
    }
}
