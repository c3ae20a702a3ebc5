/*
 * Example program: checks once for an update through the three parts and ends. A test_url.txt
 * beside the exe points the check at another server, such as the stand-in in stubs/.
 */
using Helper_Lib_RALMEDEX;
using Helpers;
using LoggerRALMEDEX;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Example
{
    public class Program
    {
        public static async Task<int> Main()
        {
            // All three loggers record the start, so each of their files gets an entry on every
            // run.
            var oneFileLogger = new OneFileLogger();
            new Module1Logger().Info("Example started");
            new Module2Logger().Info("Example started");
            oneFileLogger.Info("Example started");

            Console.WriteLine("CURRENT_VERSION: " + Configs.CURRENT_VERSION);
            Console.WriteLine("ENV: " + Configs.ENV);
            Console.WriteLine("URL_OF_API_CHECK_UPDATE: " + Configs.URL_OF_API_CHECK_UPDATE);

            // Trim drops surrounding whitespace and line breaks that would otherwise become part
            // of the URL.
            string url = File.Exists(Configs.TEST_URL_PATH) ? File.ReadAllText(Configs.TEST_URL_PATH).Trim() : Configs.URL_OF_API_CHECK_UPDATE;
            // The version is sent as {"client_version": ...}; a null result covers both a failed
            // connection and a failing status, as ApiTests shows.
            string body = await new API().PostRequest(url, new { client_version = Configs.CURRENT_VERSION });
            if (body == null)
            {
                Console.WriteLine("Update check failed: " + url);
                return 1;
            }

            Response response = JsonConvert.DeserializeObject<Response>(body);
            // A refusal can come with null data, so data is read only after result.result is true.
            if (!response.result.result)
            {
                Console.WriteLine($"Update check refused: code {response.result.code}, message {response.result.message}");
                return 1;
            }

            // The answer is stored in the static Configs fields, and the printed values are read
            // back from there.
            Configs.is_update = response.data.is_update;
            Configs.is_force_update = response.data.is_force_update;
            Configs.link_download = response.data.link_download;
            Console.WriteLine("server_version: " + response.data.server_version);
            Console.WriteLine("is_update: " + Configs.is_update);
            Console.WriteLine("is_force_update: " + Configs.is_force_update);
            Console.WriteLine("link_download: " + Configs.link_download);
            // Exit code 0 means the check succeeded, whether or not an update is offered.
            return 0;
        }
    }
}
