/*
 * These tests fill Teacher with files and values, point connect.ini at loopback and check what the
 * client stores before it launches the exam. The first test covers subject and layout files,
 * kmdm.txt, school.txt and a sysdll entry whose name climbs out of the folder. The second test
 * covers the port parsing and the skipping of unchanged files.
 */
using System;
using System.IO;
using Xunit;

namespace DalneTo.Tests {
    public class TeacherDatabaseTests {
        [Fact]
        public void DatabaseLinkFetchesTheFilesAndLaunchesTheExamProgram() {
            Teacher.Reset();
            Teacher.File("sysdll", "zxrdexam.exe", Install.Exam);
            // A random name means any file created from the entry below can only come from this
            // run.
            string outside = "dalneto-" + Guid.NewGuid().ToString("N");
            Teacher.File("sysdll", @"..\" + outside, "a file named above the install folder");
            Teacher.Value("km", "abcd");
            Teacher.File("abcd", "paper1", "subject abcd structure");
            Teacher.Value("fm", "xy");
            Teacher.File("xy", "layout1", "paper xy layout");
            Teacher.Value("school", "第一中学");
            using (Install app = new Install()) {
                app["connect.ini"] = "127.0.0.1";
                app.Start();
                Assert.True(app.Exits(40));
                Assert.Equal(Install.Exam, File.ReadAllBytes(Path.Combine(app.Dir, "zxrdexam.exe")));
                Assert.Equal("subject abcd structure", app["zxrddata/zxrditdata/areadata/abcd/paper1.rar"]);
                Assert.Equal("paper xy layout", app["zxrddata/img/xy/layout1.rar"]);
                // The km value abcd appears upper-cased inside the fixed pattern.
                Assert.Equal("[ABCD]-<考试>-(中学)", app["kmdm.txt"]);
                Assert.Equal("第一中学", app["school.txt"]);
                Assert.NotNull(app["sysexefiletime.txt"]);
                // No file with the climbing name may appear in the temp folder.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), outside)));
                Assert.True(Install.Until(() => app.Launches == 1, 5));
            }
        }

        [Fact]
        public void PortTailIsCutShortPortIniMeans5166AndOnlyChangedFilesAreFetched() {
            Teacher.Reset();
            Teacher.File("sysdll", "zxrdexam.exe", Install.Exam);
            Teacher.File("sysdll", "softvers.ini", "version=2.0.0");
            using (Install app = new Install()) {
                // The :3306 tail must be dropped, leaving the address 127.0.0.1.
                app["connect.ini"] = "127.0.0.1:3306";
                // As the test name states, a port.ini of 51 falls back to 5166, where Teacher
                // answers.
                app["port.ini"] = "51";
                app.Stub("zxrdexam.exe");
                string exam = Path.Combine(app.Dir, "zxrdexam.exe");
                DateTime written = new DateTime(2020, 1, 1);
                File.SetLastWriteTime(exam, written);
                app["softvers.ini"] = "version=1.0.0";
                app.Start();
                Assert.True(app.Exits(40));
                Assert.Equal("version=2.0.0", app["softvers.ini"]);
                Assert.Equal(written, File.GetLastWriteTime(exam));
            }
        }
    }
}
