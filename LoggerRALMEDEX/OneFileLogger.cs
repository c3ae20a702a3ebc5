/*
 * Sends text messages to the log4net logger named OneFileLogger. The constructor loads
 * loggerRALMEDEX.config from the application base directory and keeps watching it, so edits apply
 * while running; each method then passes its text on at one level.
 */
using log4net.Config;
using log4net;
using System;
using System.IO;

namespace LoggerRALMEDEX
{
    public class OneFileLogger 
    {
        private readonly ILog logger;
        public OneFileLogger() 
        {
            var configFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "loggerRALMEDEX.config");            
            Console.WriteLine("LoggerRALMEDEX OneFileLogger configFileDirectory:" + configFilePath);
            // Module1Logger and Module2Logger configure the same repository from this same file.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(configFilePath));            
            logger = LogManager.GetLogger("OneFileLogger");                        
        }

        public void Debug(string value) 
        {
            // The message is dropped unless the file's level for this logger allows Debug.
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
            logger.Fatal(value);
        }
    }
}
