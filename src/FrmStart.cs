/*
 * Runs the student client's startup screen. A 500 ms timer counts the shared timeCount down, and
 * on its first tick FindSerIP reads the teacher machine address from connect.ini. It tests a data
 * link and then a web link, and hands the working one to a background thread that pulls
 * configuration files. With no usable address the exam program starts at once; with an unreachable
 * one the timer stops and the IP panel lets the user type, ping or auto-fill an address and retry.
 * Once the count falls below 1, zxrdexam.exe is launched once, the form hides, and it closes two
 * ticks later.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;

namespace DalneTo {
    public partial class FrmStart : Form {
        /// <summary>
        /// Static because the UI timer and the download threads share it, and each tick subtracts
        /// one. 100 makes the first tick run FindSerIP, 40 gives a link about 20 s, finished
        /// downloads set 10, below 3 enables the button, below 1 launches the exam, and below -1
        /// closes the form.
        /// </summary>
        private static int timeCount = 100;
        /// <summary>
        /// isAppOpen turns "1" after the first startExam call. LinkType becomes "data" or "web"
        /// once a link succeeds and is shown in the status label.
        /// </summary>
        private string isAppOpen = "0", LinkType="";
        public FrmStart() {
            // Any failure while reading the setup files or the icon is swallowed, leaving the
            // designer defaults in place.
            try {
            InitializeComponent();
            SetPosition();
            timeCount = 100;
            timer1.Enabled = true;
            string sIcon = Application.StartupPath+ "\\itmul.ico";
            if (File.Exists(sIcon)) {
                this.Icon = new Icon(sIcon);
            }
            } catch {
            }
        }
        /// <summary>
        /// school.txt is read only here, so a copy written by downLoadFile appears on the next
        /// start. A blank startbrand.txt falls back to the default brand.
        /// </summary>
        private void SetPosition() {
            string schoolFile = Application.StartupPath + "\\school.txt";
            lblSchool.Text = GallaroSNormal.ReadSingleFile(schoolFile);
            string brand = GallaroSNormal.ReadSingleFile(Application.StartupPath + "\\startbrand.txt").Trim();
            if (brand == "") brand = "示例";
            label1.Text = brand + "考试练习系统学生端";
            this.Text = brand + "考试系统";
        }
        /// <summary>
        /// A connect.ini value shorter than 8 characters, or one containing PREJIAO, starts the
        /// exam and sets -11, so the rest of the calling tick hides and closes the form.
        /// </summary>
        private void FindSerIP() {
            timeCount = 50;
            string ipFile = Application.StartupPath + "\\connect.ini";
            string serIP = GallaroSNormal.ReadSingleFile(ipFile);
            if (serIP==null || serIP.Length < 8) {
                string sysPath = Application.StartupPath + "\\sysdll\\";
                string appPath=Application.StartupPath + "\\";
                GallaroSNormal.FileCopy(sysPath + "zxrdexam.exe", appPath + "zxrdexam.exe",true);
                GallaroSNormal.FileCopy(sysPath + "softvers.ini", appPath + "softvers.ini", true);
                startExam();
                timeCount = -11;
            } else if (serIP.IndexOf("PREJIAO") > -1) {
                startExam();
                timeCount = -11;
            } else {
                timer1.Enabled = false;
                GallaroSNormal zp=new GallaroSNormal();
                string ip=zp.GetPcIP();
                int m = serIP.IndexOf(":");
                lblIP.Text = "本机IP：" + ip;
                lblPCIP.Text = lblIP.Text;
                if (m > 5) serIP = serIP.Substring(0, m);
                if (serIP.Substring(0, 3) == ip.Substring(0, 3)) {
                    timeCount = 40;
                    string cStr = zp.GetConSuccess(serIP, getPort());
                    if (cStr.IndexOf("success") > -1) {
                        LinkType = "data";
                        panIP.Visible = false;
                        timer1.Enabled = !panIP.Visible;
                        // The timer was re-enabled just above and keeps counting, so it reaches 0
                        // after about 20 s whether or not this thread has finished.
                        Thread myTh = new Thread(downLoadFile);
                        myTh.Start(serIP);
                    } else {
                        cStr = zp.GetWebSuccess(serIP);
                        if (cStr.IndexOf("success") > -1) {
                            LinkType = "web";
                            panIP.Visible = false;
                            timer1.Enabled = !panIP.Visible;
                            Thread myTh = new Thread(downLoadWebFile);
                            myTh.Start(serIP);
                        } else {
                            // A visible panel means a stopped timer, so the form waits for the
                            // user, with the last address prefilled.
                            panIP.Visible = true;
                            timer1.Enabled = !panIP.Visible;
                            timeCount = 40;
                            txtSerIP.Text = serIP;
                            MessageBox.Show("没有找到教师机，请输入正确的教师机IP地址！");
                        }
                    }
                } else {
                    panIP.Visible = true;
                    timer1.Enabled = !panIP.Visible;
                }
            }
        }
        //=======================================================
        static void downLoadFile(object serIP0) {
            timeCount = 40;
            string serIP = GallaroSNormal.ObjectToString(serIP0);
            string kPort = getPort();
            if (kPort == null || kPort.Length < 3) kPort = "5166";
            new GallaroSNormal().Data2SysFile(serIP, kPort, "sysdll");
            string kmCode = GallaroSNormal.GetSysValueFromData(serIP, kPort, "km");
            // A subject code counts only at exactly 4 characters. For example, "ab12" writes
            // "[AB12]-<考试>-(中学)" to kmdm.txt and is then passed to Data2SysFile.
            if (kmCode.Length == 4) {
                string strFile = Application.StartupPath + "\\kmdm.txt";
                string kmMc = "[" + kmCode.ToUpper() + "]-<考试>-(中学)";
                GallaroSNormal.WriteFile(strFile, kmMc); // 科目名称 存储到 kmdm.txt
                new GallaroSNormal().Data2SysFile(serIP, kPort, kmCode); // 数据结构文件
            }
            kmCode = GallaroSNormal.GetSysValueFromData(serIP, kPort, "fm");
            if (kmCode.Length == 2) {
                new GallaroSNormal().Data2SysFile(serIP, kPort, kmCode); // 卷面组织文件
            }
            kmCode = GallaroSNormal.GetSysValueFromData(serIP, kPort, "school");
            if (kmCode.Length > 0) {
                string schoolFile = Application.StartupPath + "\\school.txt";
                GallaroSNormal.WriteFile(schoolFile, kmCode);
            }
            // Ten 500 ms ticks from 10 reach 0, so the exam launches about 5 s after the download
            // ends.
            timeCount = 10;
        }
        /// <summary>
        /// Web counterpart of downLoadFile, with the same 40 and 10 countdown marks.
        /// </summary>
        static void downLoadWebFile(object serIP0) {
            timeCount = 40;
            string serIP = GallaroSNormal.ObjectToString(serIP0);
            new GallaroSNormal().Web2SysFile(serIP); 

            timeCount = 10;
        }

        //======================================================
        private void button1_Click(object sender, EventArgs e) {
            startExam();
            // The next tick turns -1 into -2, which hides and closes the form.
            timeCount = -1;
        }
        private void timer1_Tick(object sender, System.EventArgs e) {
            // Atomic, so a value that a download thread sets at the same moment is not lost.
            Interlocked.Decrement(ref timeCount);
            // True only on the first tick after a reset to 100. Dropping to 50 keeps later ticks
            // from calling FindSerIP again.
            if (timeCount >= 90) {
                timeCount = 50;
                FindSerIP(); 
            }
            lblTime.Text = "正在启动("+LinkType+"_" + timeCount + ")...";
            if (timeCount < 3) button1.Enabled = true;

            // startExam is guarded, so repeating it on the following ticks does nothing.
            if (timeCount < 1) {
                startExam();
                this.Visible = false;
            }
            if (timeCount < -1) {
                timer1.Enabled = false;
                Close();
            }
        }
        /// <summary>
        /// Appends a timestamped line to sysfiled1.rar in the current working directory and ignores
        /// any error.
        /// </summary>
        static void WriteLog(string log){
            try{
            FileStream xFs = new FileStream("sysfiled1.rar", FileMode.Append);
            StreamWriter xSw = new StreamWriter(xFs);
            xSw.WriteLine(DateTime.Now.ToString() + " " + log);
            xSw.Close();xFs.Close();
            }catch{} }
        private void startExam() {
            // The flag is set even when zxrdexam.exe is missing, so later calls do not retry.
            if (isAppOpen == "1") return;
            string examStart = Application.StartupPath + "\\zxrdexam.exe";
            if (File.Exists(examStart)) {
                System.Diagnostics.Process.Start(examStart);
            }
            isAppOpen = "1";
        }

        /// <summary>
        /// Saves the typed address and reruns the whole check, which rereads connect.ini. An entry
        /// shorter than 8 characters therefore starts the exam directly.
        /// </summary>
        private void btnIPOK_Click(object sender, EventArgs e) {
            string ipFile = Application.StartupPath + "\\connect.ini";
            string serIP = txtSerIP.Text.Trim();
            GallaroSNormal.WriteFile(ipFile, serIP);
            panIP.Visible = false;
            timer1.Enabled = !panIP.Visible;
            FindSerIP();
        }

        /// <summary>
        /// A port.ini value under 3 characters after trimming falls back to 5166, e.g. "80" becomes
        /// "5166".
        /// </summary>
        static string getPort() {
            string kPort = GallaroSNormal.ReadSingleFile(Application.StartupPath + "\\port.ini").Trim();
            if (kPort == null || kPort.Length < 3)  kPort = "5166";
            return kPort;
        }

        private void btnSetPing_Click(object sender, EventArgs e) {
            string serIP = txtSerIP.Text.Trim();
            MessageBox.Show(GetPing(serIP));
        }
        /// <summary>
        /// Builds the ping button's message from one echo request, with this PC's IP label heading
        /// every result.
        /// </summary>
        private string GetPing(string host) {
            Ping ping = new Ping();
            // Send blocks the UI thread until a reply arrives or the timeout passes.
            // An empty or unresolvable address throws, and is shown as a failed request.
            PingReply reply = null;
            try { reply = ping.Send(host); } catch (Exception) { } finally { ping.Dispose(); }
            StringBuilder br = new StringBuilder();
            if (reply != null && reply.Status == IPStatus.Success) {
                br.AppendLine(lblIP.Text);
                br.AppendLine("");
                br.AppendLine(string.Format("Address: {0} ", reply.Address.ToString()));
                br.AppendLine(string.Format("RoundTrip time: {0} ", reply.RoundtripTime));
                br.AppendLine(string.Format("Time to live: {0} ", reply.Options.Ttl));
                br.AppendLine(string.Format("Don't fragment: {0} ", reply.Options.DontFragment));
                br.AppendLine(string.Format("Buffer size: {0} ", reply.Buffer.Length));
                br.AppendLine(""); 
                br.AppendLine("可以ping通，上面是详情。");
                br.AppendLine("若不能连接到教师机，请检查教师机防火墙是否关闭。");
            } else if (reply != null && reply.Status == IPStatus.TimedOut) {
                br.AppendLine(lblIP.Text);
                br.AppendLine("ping "+host); 
                br.AppendLine("请求超时！\r\n请检查：\r\n防火墙是否关闭、网线是否松动、教师机IP是否正确。");
            } else {
                br.AppendLine(lblIP.Text);
                br.AppendLine("ping " + host);
                br.AppendLine("请求失败！\r\n请检查：\r\n防火墙是否关闭、网线是否松动、教师机IP是否正确。");
            }
            return br.ToString();
        }

        /// <summary>
        /// Runs GallaroReceive.exe and blocks the form until it exits, waits one more second, then
        /// copies udpip.ini into the address box. Nothing happens if the program is absent.
        /// </summary>
        private void btnAutoIP_Click(object sender, EventArgs e) {
            string fileName = Application.StartupPath + "\\GallaroReceive.exe";
            if (!File.Exists(fileName)) return;
            System.Diagnostics.Process.Start(fileName).WaitForExit();
            Thread.Sleep(1000);
            fileName = Application.StartupPath + "\\udpip.ini";
            txtSerIP.Text = GallaroSNormal.ReadSingleFile(fileName);
        }
	}
}
