// A plain stand-in for zxrdexam.exe, the exam program that FrmStart launches. It is not the exam
// program: started, it appends a line with the time to zxrdexam.log beside itself and exits.
using System;
using System.IO;

namespace DalneTo.Stubs {
    static class Program {
        static void Main() {
            // FrmStart starts it by a path with backslashes, which Mono keeps as they are.
            string exe = typeof(Program).Assembly.Location.Replace('\\', '/');
            string log = Path.Combine(Path.GetDirectoryName(exe), "zxrdexam.log");
            File.AppendAllText(log, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " started" + Environment.NewLine);
        }
    }
}
