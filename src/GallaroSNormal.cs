/*
 * Holds helpers that convert database values and strings, manage files, find this machine's IPv4
 * address, test a server's database and web endpoints, and pull files from a MySQL table or over
 * HTTP into the startup folder. Data2SysFile drives the update path: for each row it hashes any
 * existing target with GetMD5HashFromFile and writes changed blobs through downSysFile, using a
 * tmp folder it creates first. Web downloads go through downFileByWeb, which stages data in a side
 * file and then copies it. GetPcIP tries the default route, then a TCP connection's local
 * endpoint, then a DNS lookup filtered by IsLocalAddr. Most failures are swallowed and come back
 * as sentinel strings, 0 or an exception message, with progress written by WriteLog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics; 
using System.Data;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

using MySql.Data.MySqlClient;  


 

namespace DalneTo
{
class GallaroSNormal
    {
        // 从库里获取值
        public static string ObjectToString(Object txtStr)
        {
            // Null becomes an empty string, so callers can compare the result without a null
            // check; any other value is stringified and trimmed.
            if (txtStr == null) return "";
            return txtStr.ToString().Trim();
        }

        /// <summary>
        /// Null or any text that is not a plain signed integer gives 0. For example "-12" gives
        /// -12, while "3.5" and " 7" both give 0, because the integer check allows no dot and no
        /// spaces.
        /// </summary>
        public static int ObjectToInt(Object txtStr)
        { if (txtStr == null) return 0;
            string intString = txtStr.ToString();
            int intValue = 0;
            if (IsInteger(intString))
            {
                intValue = Convert.ToInt32(intString);
            }
            return intValue;
        }

         
        /// <summary>
        /// A single leading minus is stripped only when more text follows it, so "-" alone stays as
        /// is and fails the digit pattern. The remaining text must be one or more digits.
        /// </summary>
        private static bool IsInteger(string txt0)
        {
            string txt = txt0;
            if (txt0.Length > 1 )
            {
                if (txt0.Substring(0, 1) == "-") txt = txt0.Substring(1);
            }

            Regex regex = new Regex("^[0-9]\\d*$");
            return regex.IsMatch(txt);
        }

        /// <summary>
        /// Returns the text after the first occurrence of split, or the whole text when split is
        /// absent. For example, ("a,b,c", ",") gives "b,c".
        /// </summary>
        public static string GetRightStr(string txt, string split)
        {
            if (txt == null) return "";
            string oRstr;
            int i = txt.IndexOf(split);
            if (i >= 0)
            {
                oRstr = txt.Substring(i + split.Length);
            }
            else
            {
                oRstr = txt ;
            }
            return oRstr;
        }

        /// <summary>
        /// Returns the first len characters, or the whole text when it is shorter than len.
        /// </summary>
        public static string GetLeftStr(string txt, int len)
        {
            if (txt == null) return "";
            if (txt.Length < len) return txt;
            else return txt.Substring(0, len);
        }
      public static string GetMidStr(string txt, string lsplit, string rsplit)
      {
          if (txt == null) return "";
          string oStr;
          int i = txt.IndexOf(lsplit);
          // The right marker is searched from one past the left marker's start. For "x[ab]y" with
          // "[" and "]", i is 1 and j is 4, so the result is Substring(2, 2), which is "ab". When
          // the left marker is absent, i is -1 and the check below yields "".
          int j = txt.IndexOf(rsplit, i + 1);
          if (i >= 0 && j > i)
          {
              oStr = txt.Substring(i + lsplit.Length, j - i - lsplit.Length);
          }
          else
          {
              oStr = "";
          }
          return oStr;
      }

      /// <summary>
      /// Trims every trailing rightChar. For "a,b,," the backward scan meets 'b' at index 2, so the
      /// kept length is 3 and the result is "a,b". An empty string or one made only of rightChar
      /// gives "".
      /// </summary>
      public static string DelRightChar(string oString, char rightChar)
      { if (oString == null) return "";
          int newLength = oString.Length;  //获取字符串长度
          bool onlyHave = true;   //检查当前所有字符是否都是要删除的字符
          //先从后面向后遍历字符，找到从非m字符开始左侧截完后剩下的长度
          for (int index = oString.Length - 1; index >= 0; index--)
          {
              if (oString[index] != rightChar)
              {
                  onlyHave = false;
                  newLength = index + 1;
                  // Forcing the index to -1 ends the loop at the first character to keep.
                  index = -1;
              }
          }
          if (onlyHave) newLength = 0;

          //返回指定长度的字符
          return oString.Substring(0, newLength);
      }
        /// <summary>
        ///将某一字符串根据特定字符分割为List
        /// </summary>
        /// <param name="oStr"></param>
        /// <param name="listCount">输出字符串中的分割行数，0为不限制</param>
        /// <param name="splitChar">指定字符</param>
        /// <returns>
        /// </returns>
        public static  List<string> StrToList(string oStr, int listCount = 0, char splitChar = ',')
        {
            // Null input gives null, not an empty list.
            if (oStr == null) return null;
            List<string> oList = new List<string>();
            string[] iStrings = oStr.Split(splitChar);
            // A count of 0 keeps every piece. A larger count pads with "0", so "a,b" with 4 gives
            // a, b, 0, 0. A smaller count drops the extra pieces.
            if (listCount == 0) listCount = iStrings.Length;
            for (int i = 0; i < listCount; i++)
            {
                if (i < iStrings.Length)
                {
                    oList.Add(iStrings[i]);
                }
                else
                {
                    oList.Add("0");
                }
            }
            return oList;
        }

        /// <summary>
        /// Only the first line is returned, decoded with the system default encoding. A missing or
        /// empty file gives "".
        /// </summary>
        public static string ReadSingleFile(string fileName)
        {
            string oStr = "";
            if (!File.Exists(fileName))
            {
                return oStr;
            }
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, System.Text.Encoding.Default);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            string line = sr.ReadLine();
            if (line != null)
            {
                oStr = line;
            }
            sr.Close();
            fs.Close();

            return oStr;
        }

        public static void WriteFile(string fileName, string fileTxt)
        {
            // Each pass turns a doubled backslash into one, so four backslashes in a row collapse
            // to one after both passes.
            fileName = fileName.Replace(@"\\", @"\");
            fileName = fileName.Replace(@"\\", @"\");
            FileInfo file = new FileInfo(fileName);
            string dirPath = file.DirectoryName;
            try
            {
                // The parent folder is created first because WriteAllText does not create folders.
                // Any failure is silently ignored.
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                File.WriteAllText(fileName, fileTxt, Encoding.Default);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Accepts either a file or a folder; a folder is removed with everything inside it. Errors
        /// are swallowed.
        /// </summary>
        public static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                else if (Directory.Exists(path))
                {

                    Directory.Delete(path, true); 
                }
            }
            catch (Exception )
            {
            }
        }
        
        public long GetFileSize(string path)
        {
            if (!File.Exists(path))
            {
                return 0;   
            }
            FileInfo info = new FileInfo(path);
            return info.Length;
        }

        /// <summary>
        /// A secorday of 0 returns whole seconds since the last write; any other value returns
        /// whole days. A missing file counts as written 365 days ago, which gives about 365 days or
        /// 31,536,000 seconds.
        /// </summary>
        private int getFileModiSpanTime(string file , int secorday=0 )
        {
            DateTime modi = getFileModiTime(file);
            TimeSpan tSpan = DateTime.Now.Subtract(modi);
            if (secorday == 0)
            {
                return (int)tSpan.TotalSeconds;
            }
            else
            {
                return (int)tSpan.TotalDays;
            }
         
        }

        private  DateTime getFileModiTime(string file )
        {
            if (!File.Exists(file))
            {
                return DateTime.Now.AddDays( -365) ;
            }
            else
            {
                FileInfo f1 = new FileInfo(file);
                return f1.LastWriteTime  ;//时分秒的业务时间   
            }

         
        }

 public static  bool IsFileInUse(string fileName)
 {
     // The file counts as in use whenever an exclusive open fails for any reason, including denied
     // access. A missing file counts as not in use.
     bool inUse = true;

     if (File.Exists(fileName))
     {
        FileStream fs = null;
         try
         {
             fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
             inUse = false;
         }
         catch
         {
         }
         finally
         {
             if (fs != null)
             {
                 fs.Close();
             }
         }
         return inUse;//true表示正在使用,false没有使用
     }
     else
     {
         return false;//文件不存在则return为false
     }
 }
             
 private string GetMD5HashFromFile(string fileName0)
 {
     // The sentinel strings returned here for a missing file or an error contain non-hex letters,
     // so they can never equal a real hash.
     if (!File.Exists(fileName0)) return "NONE00MISSINGFILE000000000000000";

   try
   { 
       // The "N" format is already 32 hex characters, so the cut below keeps only the GUID and
       // gives a unique temp name.
       string tmpa= System.Guid.NewGuid().ToString("N") +"e0a953c3ee6040eaa9fae2b667060e09" ;
      
       tmpa = tmpa.Substring(0, 32);
       // The copy is hashed rather than the original. This needs the tmp folder under the startup
       // path to exist already, which Data2SysFile makes sure of.
       string fileNamet =  Application.StartupPath + @"\tmp\" + tmpa + ".tmp";

       File.Copy(fileName0, fileNamet,true);
       FileStream file = new FileStream(fileNamet, FileMode.Open);
       System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
       byte[] retVal = md5.ComputeHash(file);
        file.Close();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < retVal.Length; i++)
        {
            // Each byte becomes two uppercase hex digits, so the result is 32 characters. A stored
            // MD5 must use the same case to compare equal.
            sb.Append(retVal[i].ToString("X2"));
        }
        File.Delete(fileNamet);

        return sb.ToString();
        }
        catch
        {
            return "GALLARO00HASHERROR00000000000000000";
        }
    }
		/// <summary>
		/// Returns 1 after a successful copy, and 0 when the source is missing or the copy throws.
		/// </summary>
		public static int  FileCopy(string sourceFile ,string destFile ,bool overWrite =true)
        {
            int isSuc = 0;
            if (!File.Exists(sourceFile)) return isSuc;
            try
            {
                File.Copy(sourceFile, destFile, overWrite);
                isSuc = 1;
            }
            catch
            { }
            return isSuc;
        }
        public static void CreateFolderIfNotExist(string destPath)
        {
            if (!Directory.Exists(destPath))
            {
                try
                {
                    Directory.CreateDirectory(destPath);
                }
                catch (Exception )
                {
                }
            }
        }

        public string GetPcIP()
        {
            string ipstring = GetLANIP();
            // GetLANIP gives null only when both of its lookups fail; the DNS lookup is tried only
            // then.
            if (ipstring == null) ipstring = GetLocalIPList(Dns.GetHostName());
            return ipstring;
        }

        private string  GetLocalIPList(string hostName)
        {
            string myIPList = "1.1.1.1";
            try
            {
                StringBuilder iplist = new StringBuilder();
                IPHostEntry IpEntry = Dns.GetHostEntry(hostName);
                for (int i = 0; i < IpEntry.AddressList.Length; i++)
                {
                    if (IpEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
                    {
                        // Only IPv4 addresses that IsLocalAddr accepts are kept, joined by commas.
                        // When none pass, the result is an empty string.
                        myIPList = IpEntry.AddressList[i].ToString();
                        if (IsLocalAddr(myIPList))
                        {
                            iplist.Append(myIPList);
                            iplist.Append(",");
                        }
                    }
                }
                myIPList = iplist.ToString();
                if (myIPList!=null && myIPList.Length > 2)
                {
                    myIPList = DelRightChar(myIPList, ',');
                }
            }
            catch (Exception )
            {
                Random rdm = new Random();
                // When the host lookup throws, a random address starting with "0." is returned
                // instead.
                myIPList = "0." + rdm.Next(0, 255) + "." + rdm.Next(0, 255) + "." + rdm.Next(0, 255);
            }
            return myIPList;
        }

 

        private bool IsLocalAddr(string ipStr0)
        {
            string ipStr = ipStr0.Trim();
            string ipTmp = GetRightStr(ipStr, ",");
            // Names containing either of the two listed domain suffixes are accepted before any
            // IPv4 check. The suffix must not start the string, because the match position must be
            // above 0.
            if (ipTmp.ToUpper().IndexOf(".GALLARO.EXAMPLE") > 0 || ipTmp.ToUpper().IndexOf(".TESTCENTER.EXAMPLE") > 0) return true;
            
            if (!IsIPV4(ipStr))
            {
                return false;
            }
            if (ipStr.Trim() == "127.0.0.1")
            {
                return true;
            }
            else if (ipStr == "127.0.0.1")
            {
                return true;
            }
            else if (ipStr.IndexOf("192.") == 0)
            {
                return true;
            }
            else if (ipStr.IndexOf("172.") == 0)
            {
                return true;
            }
            else if (ipStr.IndexOf("169.") == 0)
            {
                return true;
            }
            else if (ipStr.IndexOf("10.") == 0)
            {
                return true;
            }
            else if (ipStr.IndexOf("11.") == 0)
            {
                return true;
            }
            else
            {

                // As a last resort, an address counts as local when its first three characters
                // match those of the first line of connect.ini.
                string connFile = Application.StartupPath + @"\connect.ini";
                string connServer = GallaroSNormal.ReadSingleFile(connFile);
                if (GetLeftStr(connServer, 3) == GetLeftStr(ipStr, 3))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

   private  bool IsIPV4(string ipStr0)
        {
            // The address is split into exactly four parts, with missing parts padded as "0" and
            // text beyond the fourth dot dropped. A part that is not numeric converts to 0 and
            // passes, so "10.1" is accepted.
            List<string> ipList = StrToList(ipStr0, 4, '.');
            foreach (string ipitem in ipList)
            {
                int ipitemint = ObjectToInt(ipitem);
                if (ipitemint > 255 || ipitemint < 0) return false;
            }
            return true;
        }

         private string GetLANIP()
        {
            string str = RunApp("route", "print", true);
            Match ma = Regex.Match(str, @"0.0.0.0\s+0.0.0.0\s+(\d+.\d+.\d+.\d+)\s+(\d+.\d+.\d+.\d+)");
            if (ma.Success)
            {
                return ma.Groups[2].Value;
            }
            else
            {
                try
                {
                    // Fallback: the local endpoint of an outbound TCP connection to a public host
                    // on port 80 shows which interface the machine uses. Any failure returns null.
                    TcpClient c = new TcpClient();
                    c.Connect("www.baidu.com", 80);
                    string result = ((IPEndPoint)c.Client.LocalEndPoint).Address.ToString();
                    c.Close();
                    return result;
                }
                catch (Exception )
                {
                    return null;
                }
            }

        }



        private  string RunApp(string filename, string arguments, bool recordLog)
        {
            try
            {
                if (recordLog)
                {
                    Trace.WriteLine(filename + " " + arguments);
                }
                Process proc = new Process();
                proc.StartInfo.FileName = filename;
                proc.StartInfo.CreateNoWindow = true;
                proc.StartInfo.Arguments = arguments;
                proc.StartInfo.RedirectStandardOutput = true;
                proc.StartInfo.UseShellExecute = false;
                proc.Start();
                using (System.IO.StreamReader sr = new System.IO.StreamReader(proc.StandardOutput.BaseStream, Encoding.Default))
                {
                    // The process gets 200 ms and is killed if still running, then whatever output
                    // it produced is read. On an exception the message text is returned, and a
                    // caller's regex then simply fails to match.
                    Thread.Sleep(200);
                    if (!proc.HasExited)
                    {
                        proc.Kill();
                    }
                    string txt = sr.ReadToEnd();
                    sr.Close();
                    if (recordLog) Trace.WriteLine(txt);
                    return txt;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
                return ex.Message;
            }
        }
   public string GetConSuccess(string serIP,string dataPort)
   {
       string result = "nocon"; 
       // The connect timeout keeps an unreachable server from blocking the caller for long.
       string connectionString = "server=" + serIP + ";port=" + dataPort + ";Database=zxrdtser;User Id=root;password=pass;Connect Timeout=5" ;
        MySqlParameter[] mysqlPara = {
                    new MySqlParameter("@my_con", result)
                  };
        // The stored procedure fills this output parameter. The value is then read from the first
        // row's my_con column, and "nocon" remains when no reader or no row comes back.
        mysqlPara[0].Direction = ParameterDirection.Output;
        MySqlDataReader dataReader = MySqlLight.GetReaderByProcedure(connectionString, "getConStat", mysqlPara);
        if (dataReader == null) return result ;

        if (dataReader.Read())
        {
            result = dataReader["my_con"].ToString();
        }
        dataReader.Close(); 
 
        return result;
   }
   public string GetWebSuccess(string serIP)
        {
            string result = "noweb"; 
            string url = serIP;
            if (serIP.IndexOf("http") < 0) url = "http://" + serIP + "/";
            url += "urltest.txt";
            string filename0 = Application.StartupPath + @"\urltest.txt";
            int isSuc = downFileByWeb(url, filename0 );
            if (isSuc > 0)
            {
                result = GallaroSNormal.ReadSingleFile(filename0);
            }
            // When the download fails or its first line lacks "success", the file is fetched again
            // directly, and that body or error message is returned.
            if (result.IndexOf("success") < 0)
            {
               result = GetTxtFromUri(url,"GB2312");
            }
            return result ;
        }


   public static  string GetSysValueFromData(string serIP, string dataPort, string clpara)
   {
       string result = "";
       MySqlParameter[] mysqlPara = {
                    new MySqlParameter("@my_Value", result),
                    new MySqlParameter("@para_Name", clpara ) 
                  };
        mysqlPara[0].Direction = ParameterDirection.Output;
        string connectionString = "server=" + serIP + ";port=" + dataPort + ";Database=zxrdtser;User Id=root;password=pass" ;
        MySqlDataReader dataReader = MySqlLight.GetReaderByProcedure(connectionString, "getValueByPara", mysqlPara);
        if (dataReader == null) return result;

        if (dataReader.Read())
        {
            result = ObjectToString(dataReader["my_Value"]).Trim();
        }
        dataReader.Close(); 
     
       return result;
   }
   public int Web2SysFile(string serIP)
   {
    
            string url = serIP;
            // Only a bare host gets the sysdll folder added. A value containing "http" is taken as
            // the full folder URL.
            if (serIP.IndexOf("http") < 0) url =  "http://" + serIP +"/sysdll/";
            string urlfile = url + "zxrdexam.exe";

            string destFile = Application.StartupPath + @"\zxrdexam.exe";
            return downFileByWeb(urlfile, destFile);
   }

   public int Data2SysFile(string serIP, string dataPort,string qClass)
        {
            MySqlDataReader dataReader = null;
            try
            {
                string ver0TimeFile = Application.StartupPath + @"\sysexefiletime.txt";
                CreateFolderIfNotExist(Application.StartupPath + @"\tmp");
                // The class name is joined straight into the table name, so it is limited to
                // letters, digits and underscores.
                if (qClass == null || !Regex.IsMatch(qClass, "^[A-Za-z0-9_]+$"))
                {
                    WriteLog("Data2SysFileBadClass");
                    return 0;
                }
     
                string sqlstr = "SELECT DISTINCT fileName,filePath,fileBin,md5 FROM datafile_" + qClass; 
                string connectionString = "server=" + serIP + ";port=" + dataPort + ";Database=zxrdtser;User Id=root;password=pass" ;
                dataReader = MySqlLight.GetReader(connectionString, sqlstr, null);
                if (dataReader == null)
                {
                    WriteLog("Data2SysFileNull");
                    return 0;
                }
                // A row whose path or name leads out of the install folder (its folder, its file or
                // the download's tmp file) is skipped.
                string root = Path.GetFullPath(Application.StartupPath) + Path.DirectorySeparatorChar;
                // Each path is made absolute and must start with the startup folder plus a
                // separator, ignoring case. A filePath such as "..\x" resolves outside that
                // folder, so the row is skipped.
                Func<string, bool> inside = path => Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).StartsWith(root, StringComparison.OrdinalIgnoreCase);
                while (dataReader.Read())
                {
                    string fileName = ObjectToString(dataReader["fileName"]);
                    string filePath = ObjectToString(dataReader["filePath"]);//img zxrditdata/areadata
                    string exttype = ".rar";
                    // Files land with a .rar extension except in the sysdll class, which keeps the
                    // stored name unchanged.
                    if (qClass == "sysdll" ) { exttype = ""; }
                    if (filePath == "")
                    {
                        // An empty path gets a default folder chosen by class length: four
                        // characters go under areadata, two under img. Any other length leaves the
                        // file directly in the startup folder.
                        if (qClass.Length == 4)
                        {
                            filePath = @"zxrddata\zxrditdata\areadata\" + qClass;
                        }
                        else if (qClass.Length == 2)
                        {
                            filePath = @"zxrddata\img\" + qClass;
                        }
                    }
                    string destPath = Application.StartupPath + @"\" + filePath;
                    string destFile = destPath + @"\" + fileName + exttype;
                    if (!inside(destPath + @"\") || !inside(destFile) || !inside(Application.StartupPath + @"\tmp\" + fileName + "_d.zip")) continue;
                    CreateFolderIfNotExist(destPath);
                    int isLoad = 1;
                    WriteLog("Data2SysFile" + fileName + "_read");

                    if (File.Exists(destFile))
                    {
                        string md5a = GetMD5HashFromFile(destFile);
                        string md5b = ObjectToString(dataReader["md5"]);
                        // A file whose hash already matches the stored md5 is not rewritten. The
                        // comparison is exact and case-sensitive.
                        if (md5a == md5b) isLoad = 0;
                        WriteLog("Data2SysFile" + fileName + isLoad );
                    }
                    if (isLoad == 1)
                    {
                        // A NULL fileBin fails this cast, which ends the whole loop through the
                        // catch below and returns 0.
                        downSysFile((byte[])dataReader["fileBin"], destFile,fileName); 
                    }
                }
                dataReader.Close();
    
                // The timestamp file is written only after every row is processed. Rows skipped or
                // failing inside downSysFile still give 1.
                WriteFile(ver0TimeFile, DateTime.Now.ToString());
                return 1;
            }
            catch (Exception ex)
            {
                if (dataReader != null) dataReader.Close();
                WriteLog("Data2SysFile" + ex.Message );
                return 0;
            }
        }

   private void downSysFile(byte[] fileBytes, string destFile, string fileName)
        {
            try
            {
                // A target locked by another process is left untouched for this run.
                if (File.Exists(destFile) && IsFileInUse(destFile)) return;
                string tmpFile = Application.StartupPath + @"\tmp\" + fileName + "_d.zip";
            
                // The old temp file is removed first because OpenOrCreate does not truncate, and a
                // shorter new blob would otherwise keep the old file's trailing bytes.
                DeleteFile(tmpFile);
                 
            
                FileStream fs = new FileStream(tmpFile, FileMode.OpenOrCreate, FileAccess.Write );
                fs.Write(fileBytes, 0, fileBytes.Length);
                fs.Close();
                if (File.Exists(tmpFile))
                {
                    // Staged files of 10 bytes or less are never copied over the target.
                    if (GetFileSize(tmpFile) > 10)
                    {
        
                        File.Copy(tmpFile, destFile, true);
                        WriteLog("DownEnd" + fileName );
                    }
                    if(!IsFileInUse(tmpFile))
                        DeleteFile(tmpFile);
                  
                }
             
            }
            catch (Exception ex)
            {
                WriteLog("downSysFile" + ex.Message);
            }
        }
     
   public  static int  downFileByWeb(string URL, string filename0)
   {
       // The download is staged in a side file ending in _1, so a broken transfer never overwrites
       // the target. The result is 1 only when the final copy succeeds as well.
       string tmpFile = filename0 + "_1";
       DeleteFile(tmpFile);
       HttpWebResponse httpResp = null;
       Stream fs = null;

       try
         {
           HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(URL); 
           httpResp = (HttpWebResponse)httpReq.GetResponse();
           long totalBytes = httpResp.ContentLength;
           Stream ns = httpResp.GetResponseStream();
           fs = new FileStream(tmpFile, FileMode.Create);
           long curBytes = 0;
           int readBytes = 0; 
           byte[] buffer = new byte[1024];
           readBytes = ns.Read(buffer, 0, buffer.Length);
           while (readBytes > 0)
           {
               curBytes = readBytes + curBytes;
               // Pumping the message loop between 1 KB chunks keeps a Windows Forms UI responsive
               // during long downloads.
               Application.DoEvents();
               fs.Write(buffer, 0, readBytes);
               readBytes = ns.Read(buffer, 0, buffer.Length);
           }
           fs.Close();
           ns.Close();
           httpResp.Close();
           WriteLog(URL + tmpFile + "_sucWeb");
           if (FileCopy(tmpFile, filename0,true) == 0) return 0;
         }
       catch (Exception ex)
       {
           if (fs != null) fs.Close();
           if (httpResp != null) httpResp.Close();
           WriteLog(URL +ex.Message);
           return 0;
       }
       return 1;
   }
   public static string GetTxtFromUri(string uri,string enCoding= "GB2312")
   {
       // Callers get the body or an exception message and cannot tell them apart by type; the
       // initial value is replaced on every path.
       string strResult = "NoData";
       try
       {  
           System.Text.Encoding codeType = Encoding.GetEncoding(enCoding);
           HttpWebRequest myReq = (HttpWebRequest)HttpWebRequest.Create(uri);
           Stream receiveStream = myReq.GetResponse().GetResponseStream();
           StreamReader readStream = new StreamReader(receiveStream, codeType);
           strResult = readStream.ReadToEnd();
           readStream.Close();
       }
       catch (Exception ex)
       {
           strResult = ex.Message;
       }
     
       return strResult;//HTML TEXT.

   }
   private static void WriteLog(string log)
        {
            try
            {
                // The relative path puts the log in the current working directory, which may
                // differ from the startup folder. Each line is timestamped and any write error is
                // ignored.
                FileStream fs = new FileStream("sysfiled0.ini", FileMode.Append);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine(DateTime.Now.ToString() + " " + log);
                sw.Close();
                fs.Close();
            }
            catch
            {
            }
        }
    }
}
