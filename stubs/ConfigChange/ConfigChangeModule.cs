// Stand-in for the way IIS/ASP.NET on Windows handles a change of web.config, which the code makes
// at run time (installer: connection string, dbtype, backpath; office: rewrite rules, database).
// There, running requests finish and the following requests already see the new settings.
// Mono (6.8, System.Web) instead unloads the application at once: the request that wrote the file
// may be cut off, and requests that arrive while the old application unloads are dropped without
// an answer (fastcgi log "Domain is unloading, not processing the request."; nginx 502/504).
// This module turns Mono's immediate restart off, reloads the settings for every request that
// begins after web.config changed, and, when dbtype changed (the managers keep the services of the
// backend chosen when they were first used), unloads the application once it has been idle for a
// few seconds. It only touches Mono's internals; elsewhere (no such members) it does nothing.
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Configuration;

namespace WebHost
{
    public class ConfigChangeModule : IHttpModule
    {
        private const BindingFlags PrivateStatic = BindingFlags.NonPublic | BindingFlags.Static;
        private static readonly object sync = new object();
        private static bool started;
        private static string configFile;
        private static DateTime configTime;
        private static string dbtype;
        private static int active;
        private static DateTime lastActivity = DateTime.UtcNow;
        private static Timer restartTimer;

        public void Init(HttpApplication app)
        {
            lock (sync)
            {
                if (!started)
                {
                    started = true;
                    MethodInfo disable = typeof(HttpRuntime).Assembly.GetType("System.Web.HttpApplicationFactory").GetMethod("DisableWatchers", PrivateStatic);
                    if (disable != null && typeof(WebConfigurationManager).GetField("configurations", PrivateStatic) != null)
                    {
                        disable.Invoke(null, null);
                        // the web.config watcher may be set up after this (on a worker thread): with
                        // the reload suppressed, its change event does not restart the application
                        MethodInfo suppress = typeof(WebConfigurationManager).GetMethod("SuppressAppReload", PrivateStatic);
                        if (suppress != null)
                        {
                            suppress.Invoke(null, new object[] { true });
                        }
                        configFile = Path.Combine(HttpRuntime.AppDomainAppPath, "web.config");
                        configTime = File.GetLastWriteTimeUtc(configFile);
                        dbtype = ConfigurationManager.AppSettings["dbtype"];
                    }
                }
            }
            if (configFile != null)
            {
                app.BeginRequest += new EventHandler(BeginRequest);
                app.EndRequest += new EventHandler(EndRequest);
            }
        }

        public void Dispose()
        {
        }

        private static void BeginRequest(object sender, EventArgs e)
        {
            Interlocked.Increment(ref active);
            lock (sync)
            {
                DateTime time = File.GetLastWriteTimeUtc(configFile);
                if (time != configTime)
                {
                    configTime = time;
                    Reload();
                    if (ConfigurationManager.AppSettings["dbtype"] != dbtype && restartTimer == null)
                    {
                        restartTimer = new Timer(RestartWhenIdle, null, 1000, 1000);
                    }
                }
            }
        }

        private static void EndRequest(object sender, EventArgs e)
        {
            lastActivity = DateTime.UtcNow;
            Interlocked.Decrement(ref active);
        }

        /// <summary>
        /// Empties Mono's caches of configuration files and sections, so they are read again
        /// </summary>
        private static void Reload()
        {
            ((Hashtable)typeof(WebConfigurationManager).GetField("configurations", PrivateStatic).GetValue(null)).Clear();
            object sections = typeof(WebConfigurationManager).GetField("sectionCache", PrivateStatic).GetValue(null);
            sections.GetType().GetMethod("Clear").Invoke(sections, null);
        }

        private static void RestartWhenIdle(object state)
        {
            if (Thread.VolatileRead(ref active) == 0 && DateTime.UtcNow - lastActivity > TimeSpan.FromSeconds(3))
            {
                restartTimer.Dispose();
                HttpRuntime.UnloadAppDomain();
            }
        }
    }
}
