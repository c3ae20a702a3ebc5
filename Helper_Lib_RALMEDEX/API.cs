/*
 * Sends GET, POST, PUT and DELETE requests through one HttpClient held by each instance and
 * returns the response body as a string. POST and PUT serialize the given object to a UTF-8 JSON
 * body with Newtonsoft.Json first. Every request passes its response to HandleResponse, so all
 * four methods share the same success and failure handling. A non-success status and any thrown
 * exception both end as a logged error and a null result, so callers only see null and must check
 * the log for the cause.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using log4net;

namespace Helper_Lib_RALMEDEX
{
    public class API
    {
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Static, so the log4net setup in the Logger constructor runs once for this type rather
        /// than once per API instance.
        /// </summary>
        static private readonly Logger loggerHelper = new Logger();
        readonly ILog logger = loggerHelper.GetLogger();

        public API()
        {
            _httpClient = new HttpClient();
        }

        /// <summary>
        /// Returns the body on a success status, or null on a failure status or exception.
        /// </summary>
        public async Task<string> GetRequest(string apiUrl)
        {
            try
            {
                HttpResponseMessage response = await _httpClient.GetAsync(apiUrl);
                return await HandleResponse(response);
            }
            catch (Exception ex)
            {
                logger.Error("GET Request Error: " + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// The data object is serialized to JSON as it stands, so a null object is sent as the JSON
        /// text null.
        /// </summary>
        public async Task<string> PostRequest(string apiUrl, object data)
        {
            try
            {
                var jsonData = JsonConvert.SerializeObject(data);
                var content = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.PostAsync(apiUrl, content);
                return await HandleResponse(response);
            }
            catch (Exception ex)
            {
                logger.Error("POST Request Error: " + ex.Message);
                return null;
            }
        }

        public async Task<string> PutRequest(string apiUrl, object data)
        {
            try
            {
                var jsonData = JsonConvert.SerializeObject(data);
                var content = new StringContent(jsonData, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _httpClient.PutAsync(apiUrl, content);
                return await HandleResponse(response);
            }
            catch (Exception ex)
            {
                logger.Error("PUT Request Error: " + ex.Message);
                return null;
            }
        }

        public async Task<string> DeleteRequest(string apiUrl)
        {
            try
            {
                HttpResponseMessage response = await _httpClient.DeleteAsync(apiUrl);
                return await HandleResponse(response);
            }
            catch (Exception ex)
            {
                logger.Error("DELETE Request Error: " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// For a 2xx status, reads the body, logs it at Info level and returns it. For any other
        /// status, logs only the status code and returns null without reading the body.
        /// </summary>
        private async Task<string> HandleResponse(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                string content = await response.Content.ReadAsStringAsync();
                logger.Info("Request Result: " + content);
                return content;
            }
            else
            {
                logger.Error($"Request Failed: {response.StatusCode}");
                return null;
            }
        }
    }
}
