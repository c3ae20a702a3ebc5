/*
 * Holds the client and server versions, the update and force-update flags, and the download link
 * from one update check.
 */
namespace Helpers
{
    public class Data
    {
        public string client_version { get; set; }
        public string server_version { get; set; }
        public bool is_update { get; set; }
        public bool is_force_update { get; set; }
        public string link_download { get; set; }
    }
}
