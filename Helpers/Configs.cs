/*
 * Works out, when the type is first used, the paths, environment, server endpoint and installed
 * version that the rest of the program reads. Paths come from the running executable's location,
 * the environment from whether a marker file exists, and the server address from that environment.
 * The version comes from the current user's registry. Static fields are initialized in textual
 * order, so a field may only depend on fields declared above it, and GetVersion relies on fields
 * that are set before CURRENT_VERSION calls it.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;

namespace Helpers
{
    public static class Configs
    {
        public static string GetVersion()
        {
            string registrySubKeyPath = "SOFTWARE\\" + NEXTAEDU_GEN_4_NAME;
            string registryValueName = "Version";
            string strVersion = "";

            try
            {
                using (RegistryKey versionKey = Registry.CurrentUser.OpenSubKey(registrySubKeyPath))
                {
                    // If the subkey or the value is missing, OpenSubKey or GetValue yields null
                    // and the dereference throws, which the catch turns into default_version.
                    strVersion = versionKey.GetValue(registryValueName).ToString();
                }
            }
            catch (Exception)
            {
                strVersion = default_version;
            }
            return strVersion;
        }

        public static readonly string UPDATER_DIRECTORY = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        /// <summary>
        /// This is the parent of the updater's folder: an updater in C:\X\Updater gives root C:\X
        /// and an app directory of C:\X\TorbevikEdu_Gen_4.
        /// </summary>
        public static readonly string NEXTAEDU_GEN_4_ROOT_DIRECTORY = Path.GetDirectoryName(UPDATER_DIRECTORY);
        public static readonly string UPDATER_EXE_PATH = Path.Combine(UPDATER_DIRECTORY, "IxdaVio.exe");

        public static readonly string UPDATER_EXE_NAME = "IxdaVio.exe";
        public static readonly string UPDATER_NAME = "IxdaVio";

        public static readonly string NEXTAEDU_GEN_4_DIRECTORY = Path.Combine(NEXTAEDU_GEN_4_ROOT_DIRECTORY, "TorbevikEdu_Gen_4");
        public static readonly string NEXTAEDU_GEN_4_EXE_PATH = Path.Combine(NEXTAEDU_GEN_4_DIRECTORY, "TorbevikEdu_Gen_4.exe");
        public static readonly string NEXTAEDU_GEN_4_EXE_NAME = "TorbevikEdu_Gen_4.exe";
        public static readonly string NEXTAEDU_GEN_4_NAME = "TorbevikEdu_Gen_4";

        public static readonly string STAGING_NAME = "staging";
        public static readonly string PRODUCTION_NAME = "production";
        public static readonly string STAGING_FILE_PATH = Path.Combine(NEXTAEDU_GEN_4_DIRECTORY, $"{STAGING_NAME}.txt");
        public static readonly string TEST_URL_PATH = Path.Combine(UPDATER_DIRECTORY, "test_url.txt");
        /// <summary>
        /// Staging is chosen only when staging.txt exists in the app directory; otherwise
        /// production is used.
        /// </summary>
        public static readonly string ENV = File.Exists(STAGING_FILE_PATH) ? STAGING_NAME : PRODUCTION_NAME;

        public static string URL_SERVER = ENV == PRODUCTION_NAME ? "https://api.updates.example" : "https://beta.api.updates.example";
        public static string URL_OF_API_CHECK_UPDATE = $"{URL_SERVER}/apis/school/apps/torbevik_edu_gen_4_windows/check_update/";

        public static int S_LOOP_CHECK_UPDATE = 36000;
        public static int S_UPDATE_SOFTWARE = 1200;

        public static int S_IS_FORCE_UPDATE = 1;
        public static int S_IS_NOT_FORCE_UPDATE = 36000;

        public static bool is_update = false;
        public static bool is_force_update = false;
        public static string link_download = "";
        public static string default_version = "1.0.0";
        /// <summary>
        /// The version is read once, at type initialization, so later registry changes are not
        /// seen.
        /// </summary>
        public static string CURRENT_VERSION = GetVersion();
    }
}
