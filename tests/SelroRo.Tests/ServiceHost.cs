using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;

namespace SelroRo.Tests
{
    /// <summary>SelroRo as the tests run it: one pass of Work(), or the whole service under mono-service.</summary>
    internal sealed class ServiceHost : IDisposable
    {
        readonly Process process;

        /// <summary>
        /// One pass. A pass that adopts a new interval starts the service's timer; it is stopped
        /// afterwards so that no tick of it runs into the next test.
        /// </summary>
        public static void Work(global::SelroRo.SelroRo service = null)
        {
            service = service ?? new global::SelroRo.SelroRo();
            service.Work();
            var timer = (System.Timers.Timer)typeof(global::SelroRo.SelroRo).GetField("myTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            timer.Stop();
        }

        /// <summary>Starts SelroRo.exe with mono-service in the foreground, as ./selroro.sh start does.</summary>
        public ServiceHost()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(Path.GetTempPath(), "selroro-test.lock") + " -d:" + dir + " SelroRo.exe")
            {
                WorkingDirectory = dir,
                UseShellExecute = false
            };
            process = Process.Start(start);
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            for (int i = 0; i < seconds * 2; i++)
            {
                if (condition())
                    return true;
                Thread.Sleep(500);
            }
            return condition();
        }

        /// <summary>Stops it as kill does (SIGTERM): OnStop runs, then the process ends.</summary>
        public void Dispose()
        {
            if (!process.HasExited)
            {
                Process.Start("kill", process.Id.ToString()).WaitForExit();
                process.WaitForExit(30000);
            }
        }
    }
}
