/*
 * Checks that CreateThread runs an action on a thread-pool thread and sends any exception it
 * throws to OneFileLogger's file. Also checks that CreateLoop keeps calling its action after each
 * run throws.
 */
using System;
using System.Threading;
using Helper_Lib_RALMEDEX;
using Xunit;

namespace Tests
{
    public class ThreadHelperTests
    {
        [Fact]
        public void CreateThreadRunsOnThePoolAndLogsWhatItThrows()
        {
            var ran = new ManualResetEventSlim();
            bool onPool = false;
            ThreadHelper.CreateThread(() => { onPool = Thread.CurrentThread.IsThreadPoolThread; ran.Set(); });
            // Waits up to ten seconds; a false result means the action never ran.
            Assert.True(ran.Wait(10000));
            Assert.True(onPool);

            var message = "thrown " + Guid.NewGuid();
            ThreadHelper.CreateThread(() => { throw new InvalidOperationException(message); });
            // The log is polled because the exception is logged on the pool thread and may land
            // after CreateThread returns.
            Assert.Contains("Exception " + message, LogFile.WaitFor("OneFileLogger", message));
        }

        [Fact]
        public void CreateLoopCarriesOnAfterARunThatThrows()
        {
            int runs = 0;
            var thirdRun = new ManualResetEventSlim();
            ThreadHelper.CreateLoop(() =>
            {
                // Interlocked keeps the count right if runs overlap on different threads; reaching
                // three shows the loop survived two exceptions.
                if (Interlocked.Increment(ref runs) == 3)
                {
                    thirdRun.Set();
                }
                throw new InvalidOperationException("loop run failed");
            });
            Assert.True(thirdRun.Wait(10000));
        }
    }
}
