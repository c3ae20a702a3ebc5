/*
 * Sends text messages to the log4net logger named Module1Logger, set up from the same watched
 * loggerRALMEDEX.config as the other two loggers. Creating an instance applies that file once
 * more; each method then forwards its text at a single level.
 */
using log4net.Config;
using log4net;
using System;
using System.IO;

namespace LoggerRALMEDEX
{
    public class Module1Logger
    {
        private readonly ILog logger;
        public Module1Logger()
        {
            var configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loggerRALMEDEX.config");
            Console.WriteLine("LoggerRALMEDEX Module1Logger configFileDirectory:" + configFilePath);
            XmlConfigurator.ConfigureAndWatch(new FileInfo(configFilePath));
            // Output and level come from the config file's section for this name.
            logger = LogManager.GetLogger("Module1Logger");
        }

        public void Debug(string value)
        {
            logger.Debug(value);
        }

        public void Info(string value)
        {
            logger.Info(value);
        }

        public void Warn(string value)
        {
            logger.Warn(value);
        }

        public void Error(string value)
        {
            // Written only when the configured level for this logger is Error or lower.
            logger.Error(value);
        }

        public void Fatal(string value)
        {
            logger.Fatal(value);
        }
    }
}
