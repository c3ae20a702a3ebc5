/*
 * Checks that each logger class writes to a file named after itself and to no other. It also
 * checks that the helper library's Logger writes into OneFileLogger's file.
 */
using System;
using Helper_Lib_RALMEDEX;
using LoggerRALMEDEX;
using Xunit;

namespace Tests
{
    public class LoggerTests
    {
        [Fact]
        public void EachLoggerWritesOnlyItsOwnFile()
        {
            var names = new[] { "Module1Logger", "Module2Logger", "OneFileLogger" };
            // GUIDs make each message unique, so text left by earlier runs cannot match.
            var messages = new[] { "one " + Guid.NewGuid(), "two " + Guid.NewGuid(), "three " + Guid.NewGuid() };
            new Module1Logger().Debug(messages[0]);
            new Module2Logger().Info(messages[1]);
            new OneFileLogger().Error(messages[2]);
            for (int i = 0; i < names.Length; i++)
            {
                for (int j = 0; j < messages.Length; j++)
                {
                    // Passes only when a message appears in its own logger's file (i equals j) and
                    // in none of the others.
                    Assert.Equal(i == j, LogFile.Read(names[i]).Contains(messages[j]));
                }
            }
        }

        [Fact]
        public void HelperLoggerWritesOneFileLoggersFile()
        {
            var message = "helper " + Guid.NewGuid();
            new Logger().GetLogger().Warn(message);
            Assert.Contains(message, LogFile.Read("OneFileLogger"));
        }
    }
}
