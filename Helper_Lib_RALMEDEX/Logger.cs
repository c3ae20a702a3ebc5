using log4net;
using log4net.Config;
using System.IO;

namespace Helper_Lib_RALMEDEX {
    public class Logger
    {
        private readonly ILog logger;

        /// <summary>
        /// Each new Logger configures log4net from loggerRALMEDEX.config in the application base
        /// directory and watches that file, so edits apply without a restart.
        /// </summary>
        public Logger()
        {
            var baseDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
            var configFilePath = Path.Combine(baseDirectory, "loggerRALMEDEX.config");

            var configFile = new FileInfo(configFilePath);
            XmlConfigurator.ConfigureAndWatch(configFile);
            logger = LogManager.GetLogger("OneFileLogger");
        }
        public ILog GetLogger() { return logger; }
    }
}
