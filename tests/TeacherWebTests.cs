/*
 * These tests cover the client when the teacher's database does not answer. In the first, a
 * python3 http.server on loopback port 80 serves urltest.txt and sysdll/zxrdexam.exe, and the
 * client must fetch the program over HTTP. In the second, no server answers, so the address panel
 * opens, and a typed address is searched again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Xunit;

namespace DalneTo.Tests {
    public class TeacherWebTests {
        [Fact]
        public void WebLinkFetchesTheExamProgramWhenTheDatabaseDoesNotAnswer() {
            Teacher.Reset();
            string site = Path.Combine(Path.GetTempPath(), "dalneto-web-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "sysdll"));
            File.WriteAllText(Path.Combine(site, "urltest.txt"), "success");
            File.WriteAllBytes(Path.Combine(site, "sysdll", "zxrdexam.exe"), Install.Exam);
            Process web = Process.Start(new ProcessStartInfo("python3", "-m http.server 80 --bind 127.0.0.1 --directory " + site) { UseShellExecute = false });
            try {
                // The server starts asynchronously, so a TCP connect to port 80 is retried for up
                // to 10 seconds before the client starts.
                Assert.True(Install.Until(() => { try { new TcpClient("127.0.0.1", 80).Close(); return true; } catch (SocketException) { return false; } }, 10));
                using (Install app = new Install()) {
                    app["connect.ini"] = "127.0.0.1";
                    app["port.ini"] = "5167"; // nothing listens there, while the database on 5166 would answer
                    app.Start();
                    Assert.True(app.Exits(40));
                    Assert.Equal(Install.Exam, File.ReadAllBytes(Path.Combine(app.Dir, "zxrdexam.exe")));
                    // The database path writes sysexefiletime.txt, so its absence shows that the
                    // program came over the web path.
                    Assert.Null(app["sysexefiletime.txt"]);
                    Assert.True(Install.Until(() => app.Launches == 1, 5));
                }
            } finally {
                // Runs even when an assertion fails, so the server never outlives the test and the
                // site folder is removed.
                web.Kill();
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void TeacherNotFoundOpensThePanelWhereOkSearchesTheTypedAddress() {
            Teacher.Reset();
            Teacher.File("sysdll", "zxrdexam.exe", Install.Exam);
            using (Install app = new Install()) {
                app["connect.ini"] = "127.0.0.2"; // neither the database nor a web server answers there
                app.Start();
                Install.Click(Install.WaitWindow("OK", 40)); // the message 没有找到教师机...
                // The message must close before the panel takes input.
                Assert.True(Install.Until(() => !Install.Windows().ContainsValue("OK"), 5));
                Install.Click(Install.WaitWindow("教师机IP："), 150, 6); // into the address field beside the label
                // Selects the whole old address and deletes it, so typing replaces it instead of
                // appending to it.
                Install.Keys("End shift+Home BackSpace");
                Install.Type("127.0.0.1");
                Install.Keys("Tab space"); // 确定
                Assert.True(app.Exits(40));
                // The typed address is saved to connect.ini after the search succeeds.
                Assert.Equal("127.0.0.1", app["connect.ini"]);
                Assert.Equal(Install.Exam, File.ReadAllBytes(Path.Combine(app.Dir, "zxrdexam.exe")));
                Assert.True(Install.Until(() => app.Launches == 1, 5));
            }
        }
    }
}
