/*
 * Runs actions on thread pool threads. CreateThread runs an action once and logs any exception it
 * throws. CreateLoop uses CreateThread to run an action forever, pausing a set number of seconds
 * between runs.
 */
using System;
using System.Threading;

namespace Helper_Lib_RALMEDEX
{
    public class ThreadHelper
    {
        static private readonly Logger loggerHelper = new Logger();
        private static readonly log4net.ILog logger = loggerHelper.GetLogger();

        public static void CreateThread(Action action)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    logger.Error("Exception " + ex.Message);
                }
            });
        }

        /// <summary>
        /// The loop has no exit, so it holds one pool thread for the life of the process. An
        /// exception from the action is written to the console, not the logger, and the loop goes
        /// on.
        /// </summary>
        public static void CreateLoop(Action action, int s_loop_timer = 1)
        {
            CreateThread(() =>
            {
                while (true)
                {
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    // Sleeps after every run, failed or not. The default of 1 gives 1000 ms
                    // between the end of one run and the start of the next.
                    Thread.Sleep(s_loop_timer * 1000);
                }
            });
        }
    }
}
