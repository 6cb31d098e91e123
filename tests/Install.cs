using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalneTo.Tests {
    /// <summary>
    /// A temp install folder holding a copy of the build output. It starts DalneTo.exe as a user
    /// would (mono, the folder as working directory, the test run's X display) and drives its
    /// windows with xdotool.
    /// </summary>
    sealed class Install : IDisposable {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>The built zxrdexam.exe stand-in, as a teacher computer serves it.</summary>
        public static readonly byte[] Exam = File.ReadAllBytes(Path.Combine(Bin, "zxrdexam.exe"));
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "dalneto-" + Guid.NewGuid().ToString("N"));
        Process program;

        public Install() {
            Directory.CreateDirectory(Dir);
            foreach (string file in Directory.GetFiles(Bin, "*.dll").Concat(Directory.GetFiles(Bin, "DalneTo.exe*")))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
        }

        /// <summary>A file of the folder, trimmed; null when it is missing.</summary>
        public string this[string name] {
            get { string path = Path.Combine(Dir, name); return File.Exists(path) ? File.ReadAllText(path).Trim() : null; }
            set { Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Dir, name))); File.WriteAllText(Path.Combine(Dir, name), value); }
        }

        /// <summary>Copies a built stand-in (zxrdexam.exe, GallaroReceive.exe) into a subfolder.</summary>
        public void Stub(string exe, string folder = "") {
            Directory.CreateDirectory(Path.Combine(Dir, folder));
            File.Copy(Path.Combine(Bin, exe), Path.Combine(Dir, folder, exe));
        }

        /// <summary>How often the zxrdexam.exe stand-in in the folder has been started.</summary>
        public int Launches {
            get { string log = Path.Combine(Dir, "zxrdexam.log"); return File.Exists(log) ? File.ReadAllLines(log).Length : 0; }
        }

        public void Start() {
            program = Process.Start(new ProcessStartInfo("mono", "DalneTo.exe") { WorkingDirectory = Dir, UseShellExecute = false });
        }

        public bool Exits(int seconds) {
            return program.WaitForExit(seconds * 1000);
        }

        /// <summary>Polls until the condition holds, for at most the given seconds.</summary>
        public static bool Until(Func<bool> condition, int seconds) {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (condition()) return true;
            return condition();
        }

        /// <summary>
        /// The named X windows (Mono gives every control one, named after its text), id to name.
        /// xdotool's own name search skips Chinese names, so the names are matched here.
        /// </summary>
        public static Dictionary<string, string> Windows(bool visibleOnly = false) {
            string list = Run("sh", "-c \"for w in $(xdotool search " + (visibleOnly ? "--onlyvisible " : "")
                + "--name .); do echo $w $(xdotool getwindowname $w); done\"");
            return list.Split('\n').Where(l => l.Contains(" ")).ToDictionary(l => l.Split(' ')[0], l => l.Substring(l.IndexOf(' ') + 1));
        }

        public static string WaitWindow(string name, int seconds = 20) {
            string id = null;
            Until(() => (id = Windows(true).FirstOrDefault(w => w.Value == name).Key) != null, seconds);
            Assert.True(id != null, "no window " + name);
            return id;
        }

        /// <summary>Clicks at x, y of the window (the pointer stays there, and keys go there).</summary>
        public static void Click(string id, int x = 5, int y = 5) {
            Run("xdotool", "mousemove --window " + id + " " + x + " " + y + " click 1 sleep 0.3");
        }

        public static void Keys(string keys) {
            Run("xdotool", "key --delay 100 " + keys);
        }

        public static void Type(string text) {
            Run("xdotool", "type --delay 50 " + text);
        }

        public static string Run(string file, string args) {
            Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }

        public void Dispose() {
            if (program != null && !program.HasExited) program.Kill();
            Directory.Delete(Dir, true);
        }
    }
}
