using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Jaldenia.Tests
{
    /// <summary>
    /// The site as a person uses it: a copy of web/ in a temp folder, served by fastcgi-mono-server4
    /// behind nginx (web-host/nginx.conf.template) on free loopback ports. Get/Post follow redirects
    /// and keep cookies, like a browser. Dispose stops both servers and deletes the copy.
    /// </summary>
    public sealed class WebSite : IDisposable
    {
        private readonly string temp;
        private readonly string run;
        private readonly Process fastcgi;
        private readonly Process nginx;

        /// <summary>The copy of web/ the site runs from.</summary>
        public string Root { get; private set; }

        /// <summary>http://127.0.0.1:port/</summary>
        public string BaseUrl { get; private set; }

        public CookieContainer Cookies { get; set; }

        /// <summary>The mail server the site sends to (set the office's SMTP host to 127.0.0.1).</summary>
        public SmtpSink Mail { get; private set; }

        public WebSite()
        {
            string repo = RepoRoot();
            temp = Path.Combine(Path.GetTempPath(), "jaldenia-site-" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(temp, "web");
            run = Path.Combine(temp, "run");
            CopyFolder(Path.Combine(repo, "web"), Root);
            // mail the site sends goes to this test's own mail server (port from mailSettings)
            Mail = new SmtpSink();
            string config = Path.Combine(Root, "web.config");
            File.WriteAllText(config, File.ReadAllText(config).Replace("</configuration>",
                "  <system.net><mailSettings><smtp><network port=\"" + Mail.Port + "\" /></smtp></mailSettings></system.net>\n</configuration>"));
            Directory.CreateDirectory(run);
            Cookies = new CookieContainer();

            int port = FreePort();
            int fastcgiPort = FreePort();
            BaseUrl = "http://127.0.0.1:" + port + "/";
            string conf = File.ReadAllText(Path.Combine(repo, "web-host", "nginx.conf.template"))
                .Replace("@RUN@", run).Replace("@LISTEN@", "127.0.0.1:" + port)
                .Replace("@ROOT@", Root).Replace("@FASTCGI@", "127.0.0.1:" + fastcgiPort);
            File.WriteAllText(Path.Combine(run, "nginx.conf"), conf);

            ProcessStartInfo mono = Start("fastcgi-mono-server4", "--applications=/:" + Root + " --socket=tcp:127.0.0.1:" + fastcgiPort);
            mono.EnvironmentVariables["MONO_IOMAP"] = "all";
            fastcgi = Launch(mono, "fastcgi.log");
            nginx = Launch(Start("nginx", "-p " + run + " -c " + Path.Combine(run, "nginx.conf")), "nginx.log");
            WaitUntilServing();
        }

        /// <summary>GET a site-relative address, following redirects.</summary>
        public Response Get(string path)
        {
            return Send("GET", path, null, null);
        }

        /// <summary>
        /// POST a form (application/x-www-form-urlencoded) as a browser does; fields are name, value,
        /// name, value, … (a name may repeat, as for check boxes).
        /// </summary>
        public Response Post(string path, params string[] fields)
        {
            StringBuilder form = new StringBuilder();
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                form.Append(form.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(fields[i])).Append('=').Append(Uri.EscapeDataString(fields[i + 1] ?? ""));
            }
            return Send("POST", path, Encoding.UTF8.GetBytes(form.ToString()), "application/x-www-form-urlencoded");
        }

        /// <summary>
        /// POST a multipart form with one file (field fileField, named fileName) and the text fields
        /// name, value, … as a browser's file upload does.
        /// </summary>
        public Response Upload(string path, string fileField, string fileName, byte[] content, params string[] fields)
        {
            string boundary = "----upload" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            Action<string> text = delegate(string s) { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                text("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i] + "\"\r\n\r\n" + (fields[i + 1] ?? "") + "\r\n");
            }
            text("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(content, 0, content.Length);
            text("\r\n--" + boundary + "--\r\n");
            return Send("POST", path, body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        /// <summary>
        /// POST a multipart form with several file inputs: files are field, file name, content, … (a null content
        /// sends the input empty, as a browser does for one left blank); fields are name, value, ….
        /// </summary>
        public Response Upload(string path, object[] files, params string[] fields)
        {
            string boundary = "----upload" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            Action<string> text = delegate(string s) { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); };
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                text("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i] + "\"\r\n\r\n" + (fields[i + 1] ?? "") + "\r\n");
            }
            for (int i = 0; i + 2 < files.Length; i += 3)
            {
                byte[] content = (byte[])files[i + 2] ?? new byte[0];
                text("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + files[i] + "\"; filename=\"" + (files[i + 2] == null ? "" : files[i + 1]) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                body.Write(content, 0, content.Length);
                text("\r\n");
            }
            text("--" + boundary + "--\r\n");
            return Send("POST", path, body.ToArray(), "multipart/form-data; boundary=" + boundary);
        }

        /// <summary>Full path of a file of the running copy (site-relative, '/' separated).</summary>
        public string PathOf(string relative)
        {
            return Path.Combine(Root, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>The server logs, for test failure messages.</summary>
        public string Logs()
        {
            StringBuilder logs = new StringBuilder();
            foreach (string file in Directory.GetFiles(run, "*.log"))
            {
                logs.AppendLine("== " + Path.GetFileName(file)).AppendLine(File.ReadAllText(file));
            }
            return logs.ToString();
        }

        public void Dispose()
        {
            Stop(nginx);
            Stop(fastcgi);
            Mail.Dispose();
            try
            {
                Directory.Delete(temp, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// One request, then its redirects (as GET, like a browser; after a 307 or 308 the same
        /// request again). Mono's Response.Redirect sends non-ASCII characters of Location as raw
        /// UTF-8, which HttpWebRequest would read as Latin-1, so redirects are followed here and
        /// Location is read as UTF-8.
        /// </summary>
        private Response Send(string method, string path, byte[] body, string contentType)
        {
            Uri url = new Uri(new Uri(BaseUrl), path);
            int retries = 0;
            for (int redirects = 0; ; redirects++)
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                request.CookieContainer = Cookies;
                request.AllowAutoRedirect = false;
                request.Timeout = 120000;
                if (body != null)
                {
                    request.ContentType = contentType;
                    request.ContentLength = body.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(body, 0, body.Length);
                    }
                }
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)request.GetResponse();
                }
                catch (WebException e)
                {
                    response = e.Response as HttpWebResponse;
                    if (response == null)
                    {
                        throw;
                    }
                }
                using (response)
                {
                    int status = (int)response.StatusCode;
                    string location = response.Headers["Location"];
                    // 502-504 come from nginx: the application was restarting (after the installer
                    // changed dbtype, see stubs/ConfigChange) and did not take the request; send it again
                    if (status >= 502 && status <= 504 && retries++ < 30)
                    {
                        Thread.Sleep(1000);
                        redirects--;
                        continue;
                    }
                    if (status >= 300 && status < 400 && location != null && redirects < 10)
                    {
                        location = Encoding.UTF8.GetString(Encoding.GetEncoding("ISO-8859-1").GetBytes(location));
                        url = new Uri(url, location);
                        if (status != 307 && status != 308)
                        {
                            method = "GET";
                            body = null;
                        }
                        continue;
                    }
                    using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                    {
                        return new Response(status, url, response.ContentType, reader.ReadToEnd());
                    }
                }
            }
        }

        /// <summary>The first request compiles the site, so wait for it.</summary>
        private void WaitUntilServing()
        {
            DateTime end = DateTime.Now.AddSeconds(120);
            while (true)
            {
                try
                {
                    if (Get("step/step-err.aspx?err=start").Status == 200)
                    {
                        return;
                    }
                }
                catch (WebException)
                {
                }
                if (DateTime.Now > end || fastcgi.HasExited || nginx.HasExited)
                {
                    string logs = Logs();
                    Dispose();
                    throw new InvalidOperationException("The site did not start.\n" + logs);
                }
                Thread.Sleep(500);
            }
        }

        private static ProcessStartInfo Start(string file, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            return info;
        }

        private Process Launch(ProcessStartInfo info, string log)
        {
            StreamWriter writer = new StreamWriter(Path.Combine(run, log), true);
            writer.AutoFlush = true;
            Process process = new Process();
            process.StartInfo = info;
            process.OutputDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null) lock (writer) writer.WriteLine(e.Data); };
            process.ErrorDataReceived += delegate(object s, DataReceivedEventArgs e) { if (e.Data != null) lock (writer) writer.WriteLine(e.Data); };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        /// <summary>SIGTERM (nginx then stops its workers too), then kill after 10 s.</summary>
        private static void Stop(Process process)
        {
            if (process == null || process.HasExited)
            {
                return;
            }
            using (Process kill = Process.Start("kill", "-TERM " + process.Id))
            {
                kill.WaitForExit();
            }
            if (!process.WaitForExit(10000))
            {
                process.Kill();
            }
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string RepoRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "web", "Jaldenia.csproj")))
            {
                dir = dir.Parent;
            }
            if (dir == null)
            {
                throw new InvalidOperationException("web/Jaldenia.csproj not found above " + AppDomain.CurrentDomain.BaseDirectory);
            }
            return dir.FullName;
        }

        /// <summary>Copies the site, leaving out the build's obj folder.</summary>
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                if (Path.GetFileName(dir) != "obj")
                {
                    CopyFolder(dir, Path.Combine(to, Path.GetFileName(dir)));
                }
            }
        }
    }

    /// <summary>One answer of the site: status, the address it ended at after redirects, and the body.</summary>
    public sealed class Response
    {
        public Response(int status, Uri url, string contentType, string body)
        {
            Status = status;
            Url = url;
            ContentType = contentType;
            Body = body;
        }

        public int Status { get; private set; }
        public Uri Url { get; private set; }
        public string ContentType { get; private set; }
        public string Body { get; private set; }

        /// <summary>The file name the request ended at, e.g. "step-err.aspx".</summary>
        public string Page
        {
            get { return Url.Segments[Url.Segments.Length - 1]; }
        }

        /// <summary>A query value of the final address, decoded.</summary>
        public string Query(string name)
        {
            foreach (string pair in Url.Query.TrimStart('?').Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && Uri.UnescapeDataString(pair.Substring(0, eq)) == name)
                {
                    return Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                }
            }
            return null;
        }
    }
}
