/*
 * Sends text messages to the log4net logger named Module2Logger. Construction loads and watches
 * loggerRALMEDEX.config from the application base directory, as the other two loggers do, and
 * every method then forwards its text at one level.
 */
using log4net.Config;
using log4net;
using System;
using System.IO;

namespace LoggerRALMEDEX
{
    public class Module2Logger
    {
        private readonly ILog logger;
        public Module2Logger()
        {
            var configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loggerRALMEDEX.config");
            Console.WriteLine("LoggerRALMEDEX Module2Logger configFileDirectory:" + configFilePath);
            XmlConfigurator.ConfigureAndWatch(new FileInfo(configFilePath));
            // The config file must define this name for its messages to reach their own output.
            logger = LogManager.GetLogger("Module2Logger");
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
            logger.Error(value);
        }

        public void Fatal(string value)
        {
            // Fatal is the highest of the five levels, so only a logger set to Off drops it.
            logger.Fatal(value);
        }
    }
}
