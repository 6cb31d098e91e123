/*
 * These tests check the start window's school and brand text and two start paths that need no
 * teacher machine. In the first, the exam program is copied from sysdll with its softvers.ini. In
 * the second, a preset connect.ini value runs the program already in place.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace DalneTo.Tests {
    public class StartTests {
        [Theory]
        [InlineData("蓝天", "蓝天")]
        [InlineData(" ", "示例")]
        public void StartWindowShowsTheSchoolAndTheBrand(string brandFile, string brand) {
            using (Install app = new Install()) {
                app["school.txt"] = "测试中学";
                app["startbrand.txt"] = brandFile;
                app["connect.ini"] = "192.0.2.10"; // another subnet: the window stays, with the address panel
                app.Start();
                Install.WaitWindow(brand + "考试系统");
                Assert.Contains("测试中学", Install.Windows().Values);
                Assert.Contains(brand + "考试练习系统学生端", Install.Windows().Values);
                // The countdown caption must appear within 5 seconds even though the window stays
                // open.
                Assert.True(Install.Until(() => Install.Windows().Values.Any(name => name.StartsWith("正在启动(")), 5));
            }
        }

        [Fact]
        public void LocalStartCopiesTheExamProgramFromSysdllAndLaunchesIt() {
            using (Install app = new Install()) {
                // The stub exists only under sysdll, so a zxrdexam.exe in the install folder after
                // exit must have been copied there.
                app.Stub("zxrdexam.exe", "sysdll");
                app["sysdll/softvers.ini"] = "version=1.0.0";
                app.Start();
                Assert.True(app.Exits(15));
                Assert.True(File.Exists(Path.Combine(app.Dir, "zxrdexam.exe")));
                Assert.Equal("version=1.0.0", app["softvers.ini"]);
                Assert.True(Install.Until(() => app.Launches == 1, 5));
            }
        }

        [Fact]
        public void PresetStartLaunchesTheExamProgramAsItIs() {
            using (Install app = new Install()) {
                app["connect.ini"] = "PREJIAO01";
                app.Stub("zxrdexam.exe");
                app["sysdll/softvers.ini"] = "version=1.0.0";
                app.Start();
                Assert.True(app.Exits(15));
                // Null means softvers.ini was never copied up from sysdll on this path.
                Assert.Null(app["softvers.ini"]);
                Assert.True(Install.Until(() => app.Launches == 1, 5));
            }
        }
    }
}
