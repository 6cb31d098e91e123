/*
 * These tests run a real copy of the client through Install, which seeds its files, starts it,
 * finds windows by caption, clicks and types into them and counts exam launches. The ping test
 * calls the form's non-public GetPing directly through reflection. The auto-fill test stubs
 * GallaroReceive.exe and then sends UDP datagrams until udpip.ini is written. The start-button
 * test serves the exam program from Teacher so that the countdown gets as far as its enabled
 * button.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Xunit;

namespace DalneTo.Tests {
    public class PanelTests {
        [Fact]
        public void PingShowsTheReplyDetails() {
            using (FrmStart form = new FrmStart()) {
                // GetMethod returns null if the method is renamed or made public, and the Invoke
                // below then throws, failing the test.
                MethodInfo getPing = typeof(FrmStart).GetMethod("GetPing", BindingFlags.NonPublic | BindingFlags.Instance);
                string reply = (string)getPing.Invoke(form, new object[] { "127.0.0.1" });
                Assert.Contains("Address: 127.0.0.1", reply);
                Assert.Contains("可以ping通", reply);
                // An unresolvable name yields failure text in the returned string rather than an
                // exception.
                Assert.Contains("请求失败", (string)getPing.Invoke(form, new object[] { "nosuchhost" })); // a name that does not resolve
            }
        }

        [Fact]
        public void AutoFillTakesTheAddressThatGallaroReceiveHears() {
            using (Install app = new Install()) {
                app["connect.ini"] = "192.0.2.10"; // another subnet: the panel opens without a message
                app["port.ini"] = "5167";
                app.Stub("GallaroReceive.exe");
                app.Start();
                Install.Click(Install.WaitWindow("自动填写"));
                using (UdpClient teacher = new UdpClient()) {
                    // A datagram goes to port 5188 on every poll until udpip.ini exists or 20
                    // seconds pass. Repeating the send covers a listener that is not yet bound
                    // when the first one goes.
                    Assert.True(Install.Until(() => teacher.Send(new byte[] { 1 }, 1, "127.0.0.1", 5188) > 0 && app["udpip.ini"] != null, 20));
                }
                // No message box with an OK caption may appear during auto-fill.
                Assert.DoesNotContain("OK", Install.Windows().Values);
                Thread.Sleep(2000); // the field is filled a second after GallaroReceive.exe exits
                Install.Click(Install.WaitWindow("教师机IP："), 150, 6); // into the address field beside the label
                Install.Keys("Tab space"); // 确定
                // Confirming the panel rewrites connect.ini with the address that was heard.
                Assert.True(Install.Until(() => app["connect.ini"] == "127.0.0.1", 10));
            }
        }

        [Fact]
        public void StartButtonLaunchesTheExamAtOnce() {
            Teacher.Reset();
            Teacher.File("sysdll", "zxrdexam.exe", Install.Exam);
            using (Install app = new Install()) {
                app["connect.ini"] = "127.0.0.1";
                app.Start();
                // Waits up to 40 seconds for the countdown to reach 2.
                Install.WaitWindow("正在启动(data_2)...", 40); // the button is enabled below 3
                Install.Click(Install.Windows(true).First(w => w.Value == "确定").Key);
                HashSet<string> shown = new HashSet<string>();
                // Captions are gathered on every poll until the process exits with code 0. This
                // lets the next assertion check every countdown caption seen along the way.
                Assert.True(Install.Until(() => { shown.UnionWith(Install.Windows().Values); return app.Exits(0); }, 10));
                // The countdown alone would show 0 and -1 before it closes the window.
                Assert.DoesNotContain("正在启动(data_0)...", shown);
                Assert.True(Install.Until(() => app.Launches == 1, 5));
                // After one more second the count must still be 1, so the countdown finishing must
                // not start a second launch.
                Thread.Sleep(1000);
                Assert.Equal(1, app.Launches);
            }
        }
    }
}
