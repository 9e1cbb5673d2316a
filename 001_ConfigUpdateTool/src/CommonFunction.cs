/*
 * Holds the state and steps of a configuration update tool that a caller runs in sequence, each
 * returning an ExistCode value as int, with Normal meaning continue. Init reads the reference XML
 * next to the executable to find the work directory and version file name. GetReference then reads
 * the work-directory copy for versions, counters, target files, process limits and the server
 * address, all kept in static fields that later steps read. The server steps post a JSON request,
 * parse data_exist and update_info, download the zip and check its MD5 and size. BackupConfig,
 * UpdateConfig and RestoreBackup move the listed config files between target directories, a
 * scratch directory and zip archives, while UpdateXml writes values back to the reference XML.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.Net;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Security.Cryptography;

namespace ConfigUpdateTool
{
    class CommonFunction
    {
        /// <summary>
        /// Exit codes shared by all steps. ResponseWithoutUpdate and Normal both equal 0, so
        /// updateFlag can serve directly as a successful exit code.
        /// </summary>
        public enum ExistCode : int
        {
            ResponseWithUpdate = 1,
            ResponseWithoutUpdate = 0,
            Normal = 0,
            WithoutUpdate = 10,
            FailedOpenLogFile = 11,
            ReferenceFileNotFound = 12,
            FailedReadRefereceFile = 13,
            FailedCheckIntervalDay = 14,
            NotNextCheckDate = 15,
            FailedCheckRunProcessCount = 16,
            ExistCheckProcessRunning = 17,
            ServerCommunicationError = 18,
            FailedGetServerVersion = 19,
            FailedDownloadFile = 20,
            FileHashUnmatch = 21,
            FileSizeUnmatch = 22,
            FailedUnzipConfigFile = 23,
            FailedReadConfigVerFile = 24,
            NotFoundUpdateFile = 25,
            FailedCreateDirectory = 26,
            FailedZipBackupFile = 27,
            NotFoundBackupFile = 28,
            FailedCopyFile = 29,
            FailedDeleteFile = 30,
            FailedDeleteDir = 31,
        }
        /// <summary>
        /// Versions stay "0.00" until read from the reference XML, the version file or the server
        /// response.
        /// </summary>
        public string lastVersion = "0.00";
        public string latestVersion = "0.00";
        /// <summary>
        /// yyyyMMdd date of the last recorded check, read by CheckInterval.
        /// </summary>
        public string lastCheckConfigDate = "20230101";
        /// <summary>
        /// Counters are read from the reference XML and already incremented by one, ready to be
        /// written back.
        /// </summary>
        public int xmlCheckConfigCount = 0;
        public int xmlUpdateConfigCount = 0;
        public int xmlRestoreConfigCount = 0;
        /// <summary>
        /// 1 when an update package is ready, otherwise 0; CheckConfig uses it as the exit code.
        /// </summary>
        public int updateFlag = 0;

        /// <summary>
        /// Set by Init with every backslash doubled; it replaces the _HOME prefix in WorkDir and
        /// WinTarget values.
        /// </summary>
        static string homeDir = null;
        static string workDir = null;

        /// <summary>
        /// File and directory names here are joined to workDir by plain concatenation, so the
        /// WorkDir value must end with a path separator.
        /// </summary>
        static string logFile = "ConfigUpdateTool.log";
        static string logPath = null;

        static string xmlRefFile = "ConfigUpdateTool.xml";
        static string xmlRefPath = null;

        static string tmpDir = "ConfigUpdateToolDir";
        static string tmpDirPath = null;
        /// <summary>
        /// Name of the version XML; the version readers look for a Link entry carrying this same
        /// name.
        /// </summary>
        static string xmlVerFile = null;
        static string xmlVerPath = null;
        /// <summary>
        /// Copy of the version file inside the scratch directory, read after unpacking.
        /// </summary>
        static string xmlTmpPath = null;

        static string downloadPath = null;
        static string backupPath = null;

        /// <summary>
        /// Kept as text; GetReference stores only values that parse as int, otherwise "1".
        /// </summary>
        static string intervalDay = "1";

        /// <summary>
        /// Raw server reply; responseJSON is the same text with every square bracket removed.
        /// </summary>
        static string responseString = null;
        static string responseJSON = null;

        static string serverURL = null;
        static string updateURL = null;
        static string updateHash = null;
        static string updateSize = null;

        /// <summary>
        /// Key is a config file name and value the directory holding it; paths are formed as value
        /// + "\\" + key. A repeated name makes Dictionary.Add throw inside GetReference.
        /// </summary>
        static private Dictionary<string, string> configFileList = new Dictionary<string, string>();
        /// <summary>
        /// Key is a process name, value the highest number of running instances allowed, as text.
        /// </summary>
        static private Dictionary<string, string> processCheckList = new Dictionary<string, string>();

        static string testDir = "TestProfile";
        static string testDirPath = null;

        /// <summary>
        /// Writes a timestamped line to the console and, once Init has set workDir, appends it to
        /// the log file. Any failure ends the process with FailedOpenLogFile (11).
        /// </summary>
        public void WriteLog(string content)
        {
            DateTime outputTime = DateTime.Now;
            string outputContent = outputTime.ToString("yyyy-MM-dd HH:mm:ss ") + content + "\n";
            try
            {
                Console.WriteLine(outputContent);
                if (!String.IsNullOrEmpty(workDir))
                {
                    File.AppendAllText(logPath, outputContent);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed write log.({0})", ex.Message);
                Environment.Exit((int)ExistCode.FailedOpenLogFile);
            }
        }
        public string GetToday()
        {
            string dateFormatString = "yyyyMMdd";
            return DateTime.Now.ToString(dateFormatString);
        }

        /// <summary>
        /// A missing file counts as success, so callers can clear a path before recreating it.
        /// </summary>
        public int DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception ex)
                {
                    WriteLog(string.Format("Delete [{0}] error.({1})", filePath, ex.Message));
                    return (int)ExistCode.FailedDeleteFile;
                }
            }
            return (int)ExistCode.Normal;
        }
        /// <summary>
        /// Deletes recursively; a missing directory counts as success.
        /// </summary>
        public int DeleteDir(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                try
                {
                    Directory.Delete(dirPath, true);
                }
                catch (Exception ex)
                {
                    WriteLog(string.Format("Delete [{0}] error.({1})", dirPath, ex.Message));
                    return (int)ExistCode.FailedDeleteDir;
                }
            }
            return (int)ExistCode.Normal;
        }

        /// <summary>
        /// Overwrites an existing target and logs both success and failure.
        /// </summary>
        public int CopyFile(string srcPath, string tgtPath)
        {
            try
            {
                File.Copy(srcPath, tgtPath, true);
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Copy [{0}] to [{1}] error.({2})", srcPath, tgtPath, ex.Message));
                return (int)ExistCode.FailedCopyFile;
            }
            WriteLog(string.Format("Copy [{0}] to [{1}])", srcPath, tgtPath));
            return (int)ExistCode.Normal;
        }

        /// <summary>
        /// ExtractToDirectory fails if a file to extract already exists, which is why every caller
        /// deletes the target directory first.
        /// </summary>
        public int UnzipFile(string filePath, string dirPath)
        {
            try
            {
                ZipFile.ExtractToDirectory(filePath, dirPath);
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Unzip [{0}] error.({1})", filePath, ex.Message));
                return (int)ExistCode.FailedUnzipConfigFile;
            }
            return (int)ExistCode.Normal;
        }


        /// <summary>
        /// Must run first, because later paths depend on the workDir and xmlVerFile values set
        /// here. Values are read from the reference XML beside the executable.
        /// </summary>
        public int Init()
        {
            int errorExitCode = (int)ExistCode.Normal;

            // set homeDir
            homeDir = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).Replace("\\", "\\\\");

            // check reference xml file.
            string tmpRefPath = AppDomain.CurrentDomain.BaseDirectory + xmlRefFile;
            if (!File.Exists(tmpRefPath))
            {
                WriteLog(string.Format("Local reference [{0}] not found.", tmpRefPath));
                return (int)ExistCode.ReferenceFileNotFound;
            }

            // read reference xml file
            try
            {
                string xmlTextRef = File.ReadAllText(tmpRefPath);
                XmlDocument docRef = new XmlDocument();
                docRef.LoadXml(xmlTextRef);

                // Get Work Dir
                XmlNodeList nodesRef = docRef.SelectNodes("sections/section");
                // Each section needs type, name and value children; a missing one throws and is
                // reported as FailedReadRefereceFile.
                foreach (XmlNode xnRef in nodesRef)
                {
                    string workType = xnRef.SelectSingleNode("type").InnerText;
                    string workName = xnRef.SelectSingleNode("name").InnerText;
                    string workValue = xnRef.SelectSingleNode("value").InnerText;
                    if (workType == "WinEnvironment")
                    {
                        if (workName == "WorkDir")
                        {
                            // _HOME is replaced by the user profile directory; values without it
                            // are used as they are.
                            if (workValue.StartsWith("_HOME"))
                            {
                                workDir = workValue.Replace("_HOME", homeDir);
                            }
                            else
                            {
                                workDir = workValue;
                            }
                        }
                    }
                    if (workType == "FileName")
                    {
                        if (workName == "VersionFile")
                        {
                            xmlVerFile = workValue;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Failed read local reference XML.({0})", ex.Message));
                return (int)ExistCode.FailedReadRefereceFile;
            }


            // Concatenation with no separator, e.g. a WorkDir of C:\\Tool\\ gives
            // C:\\Tool\\ConfigUpdateTool.log.
            logPath = workDir + logFile;

            xmlRefPath = workDir + xmlRefFile;
            xmlVerPath = workDir + xmlVerFile;

            tmpDirPath = workDir + tmpDir;
            testDirPath = workDir + testDir;
            // Only this path adds a backslash, giving the version file's location inside the
            // scratch directory.
            xmlTmpPath = tmpDirPath + "\\" + xmlVerFile;

            // copy reference xml file.
            if (!File.Exists(xmlRefPath))
            {
                // The copy is made only when none exists, so an existing work copy keeps its
                // counters and dates; every later read and write uses that copy.
                errorExitCode = CopyFile(tmpRefPath, xmlRefPath);
                if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }
            }

            return errorExitCode;
        }

        /// <summary>
        /// Reads the work-directory reference XML after Init and fills the version, date, counter,
        /// target, process and server fields. Any exception returns FailedReadRefereceFile (13),
        /// including a non-numeric counter or a duplicate WinTarget or WinProcess name.
        /// </summary>
        public int GetReference()
        {
            int errorExitCode = (int)ExistCode.Normal;

            // read reference xml file
            string xmlTextRef = "";
            try
            {
                xmlTextRef = File.ReadAllText(xmlRefPath);
                XmlDocument docRef = new XmlDocument();
                docRef.LoadXml(xmlTextRef);

                XmlNodeList nodesRef = docRef.SelectNodes("sections/section");
                foreach (XmlNode xnRef in nodesRef)
                {
                    string workType = xnRef.SelectSingleNode("type").InnerText;
                    string workName = xnRef.SelectSingleNode("name").InnerText;
                    string workValue = xnRef.SelectSingleNode("value").InnerText;

                    // get CheckConfig
                    if (workType == "CheckConfig")
                    {
                        if (workName == "LastVersion")
                        {
                            lastVersion = workValue;
                        }
                        if (workName == "LatestVersion")
                        {
                            latestVersion = workValue;
                        }
                        if (workName == "IntervalDay")
                        {
                            int intTmp;
                            // A non-numeric IntervalDay falls back to one day instead of failing.
                            if (int.TryParse(workValue, out intTmp))
                            { intervalDay = workValue; }
                            else
                            { intervalDay = "1"; }
                        }
                        if (workName == "CheckDate")
                        {
                            lastCheckConfigDate = workValue;
                        }
                        if (workName == "CheckCount")
                        {
                            // Incremented on read, e.g. a stored 4 becomes 5, which Main writes
                            // back as CheckCount after a successful check.
                            xmlCheckConfigCount = int.Parse(workValue);
                            xmlCheckConfigCount++;
                        }
                    }
                    if (workType == "UpdateConfig")
                    {
                        if (workName == "UpdateCount")
                        {
                            xmlUpdateConfigCount = int.Parse(workValue);
                            xmlUpdateConfigCount++;
                        }
                    }
                    if (workType == "RestoreConfig")
                    {
                        if (workName == "RestoreCount")
                        {
                            xmlRestoreConfigCount = int.Parse(workValue);
                            xmlRestoreConfigCount++;
                        }
                    }

                    // get WinTarget 
                    if (workType == "WinTarget")
                    {
                        if (workValue.StartsWith("_HOME"))
                        {
                            configFileList.Add(workName, workValue.Replace("_HOME", homeDir));
                        }
                        else
                        {
                            configFileList.Add(workName, workValue);
                        }
                    }

                    // get WinProcess
                    if (workType == "WinProcess")
                    {
                        int numberOfRunning;
                        // A non-numeric limit becomes "1", which lets one instance run.
                        if (int.TryParse(workValue, out numberOfRunning))
                        { processCheckList.Add(workName, workValue); }
                        else
                        { processCheckList.Add(workName, "1"); }
                    }

                    // get ServerURL
                    if (workType == "Server")
                    {
                        if (workName == "ServerURL")
                        {
                            serverURL = workValue;
                        }
                    }

                    // get UpdateFile
                    if (workType == "FileName")
                    {
                        if (workName == "UpdateFile")
                        {
                            // Both archive paths are workDir plus the configured name, with no
                            // separator added.
                            downloadPath = workDir + workValue;
                        }
                        if (workName == "BackupFile")
                        {
                            backupPath = workDir + workValue;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Failed read reference Xml.({0})", ex.Message));
                return (int)ExistCode.FailedReadRefereceFile;
            }

            return errorExitCode;
        }
        /// <summary>
        /// Refuses to contact the server before CheckDate plus IntervalDay days. Example: CheckDate
        /// 20230101 and IntervalDay 2 give 20230103; a run on 20230102 returns NotNextCheckDate
        /// (15), and one on 20230103 or later returns Normal. IntervalDay 0 lets every run through.
        /// </summary>
        public int CheckInterval()
        {
            int errorExitCode = (int)ExistCode.Normal;

            int intTmp = int.Parse(intervalDay);
            // Only 0 to 500 days are accepted.
            if (intTmp < 0 || intTmp > 500)
            {
                WriteLog(string.Format("Reference IntervalDay value error.({0})", intTmp));
                return (int)ExistCode.FailedCheckIntervalDay;
            }

            string formatString = "yyyyMMdd";
            string checkToday = DateTime.Now.ToString(formatString);
            DateTime lastday = DateTime.ParseExact(lastCheckConfigDate, formatString, null);
            string nextCheckDay = lastday.AddDays(intTmp).ToString("yyyyMMdd");

            // Fixed-width yyyyMMdd digit strings compare in the same order as the dates.
            if (string.Compare(checkToday, nextCheckDay) < 0)
            {
                WriteLog(string.Format("Next Check Day : {0}", nextCheckDay));
                return (int)ExistCode.NotNextCheckDate;
            }

            return errorExitCode;
        }

        /// <summary>
        /// Returns ExistCheckProcessRunning (17) at the first listed process with more running
        /// instances than its limit, e.g. limit 0 and one instance. A limit outside 0 to 10 stops
        /// with FailedCheckRunProcessCount (16) and writes no log line.
        /// </summary>
        public int CheckProcess()
        {
            int errorExitCode = (int)ExistCode.Normal;
            Process[] processes = null;

            foreach (KeyValuePair<string, string> kvp in processCheckList)
            {
                if (int.Parse(kvp.Value) < 0 || int.Parse(kvp.Value) > 10)
                {
                    return (int)ExistCode.FailedCheckRunProcessCount;
                }
                // GetProcessesByName matches the name without the .exe extension.
                processes = Process.GetProcessesByName(kvp.Key);
                if (processes.Length > int.Parse(kvp.Value))
                {
                    WriteLog(string.Format("Process [{0}] is [{1}] running", kvp.Key, processes.Length));
                    return (int)ExistCode.ExistCheckProcessRunning;
                }
            }

            return errorExitCode;
        }

        /// <summary>
        /// Blocks on the async request. A null or empty reply, which GetWebPageAsync gives for
        /// failed requests, yields ServerCommunicationError (18).
        /// </summary>
        public int GetServerResponse()
        {
            int errorExitCode = (int)ExistCode.Normal;

            Uri serverUri = new Uri(serverURL);
            Stopwatch sw = new Stopwatch();
            sw.Start();
            Task<String> t = GetWebPageAsync(serverUri);
            t.Wait();
            responseString = t.Result;
            if (String.IsNullOrEmpty(responseString))
            {
                return (int)ExistCode.ServerCommunicationError;
            }

            sw.Stop();
            WriteLog(string.Format("Response：{0}", responseString));

            // Removing every [ and ] turns a reply wrapped in a one-element array into a single
            // object for the JSON steps; brackets anywhere else in the text are removed too.
            responseJSON = responseString.Replace("[", "").Replace("]", "");
            return errorExitCode;

        }

        /// <summary>
        /// Posts a fixed JSON request that reports latestVersion as both the application and the
        /// product version, with a 30-second timeout. Returns the body on a success status. Returns
        /// null on a failure status, on HttpRequestException, or on TaskCanceledException, which a
        /// timeout raises; other exceptions pass to the caller.
        /// </summary>
        public async Task<string> GetWebPageAsync(Uri uri)
        {
            using (var httpClient = new HttpClient())
            {
                httpClient.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0 (Windows NT 6.3; Trident/7.0; rv:11.0)");
                httpClient.DefaultRequestHeaders.Add("x-api-key", "YOUR_API_KEY");
                httpClient.Timeout = TimeSpan.FromSeconds(30);
                string jsonData = "{\"interface_info\": {\"protocol_name\": \"OTA\",\"protocol_version\": \"1.1\"}, \"app_info\": {\"app_name\": \"NX Tether\",\"app_version\": \"" + latestVersion +
                                    "\",\"app_language\": \"ja\",\"os_name\": \"os1\",\"os_version\": \"0\",\"os_locale\": \"ja\"}, \"product_info\": {\"cl_identifier\": \"cl01\",\"os_identifier\": \"os3\",\"products\": " +
                                    "[{\"category\": \"Config\",\"product_name\": \"NX Tether\",\"product_version\": \"" + latestVersion +
                                    "\",\"lang\": \"ja\"}]},\"extend_info\": {}}";
                WriteLog(string.Format("Request : {0}", jsonData));
                var content = new StringContent(jsonData, Encoding.UTF8, "application/json");

                try
                {
                    HttpResponseMessage response = await httpClient.PostAsync(uri, content);
                    if (!response.IsSuccessStatusCode)
                    {
                        WriteLog(string.Format("HTTP status error: {0} :", (int)response.StatusCode));
                        return null;
                    }
                    responseString = await response.Content.ReadAsStringAsync();

                    return await response.Content.ReadAsStringAsync();

                }
                catch (HttpRequestException ex)
                {
                    WriteLog(string.Format("HttpRequestException: {0} :", ex.Message));
                }
                catch (TaskCanceledException ex)
                {
                    WriteLog(string.Format("TaskCanceledException: {0} :", ex.Message));
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the top-level data_exist. A JSON true prints as "True", which sets updateFlag to 1
        /// and returns Normal. Any other value, including the string "true", sets updateFlag to 0
        /// and returns WithoutUpdate (10). A reply without the key gives FailedGetServerVersion
        /// (19).
        /// </summary>
        public int JsonResultCheck()
        {
            JObject jsonTmp1 = (JObject)JsonConvert.DeserializeObject(responseJSON);
            foreach (KeyValuePair<string, JToken> baseProperty in jsonTmp1)
            {
                if (baseProperty.Key.Equals("data_exist"))
                {
                    if (baseProperty.Value.ToString().Equals("True"))
                    {
                        updateFlag = (int)ExistCode.ResponseWithUpdate;
                        return (int)ExistCode.Normal;
                    }
                    else
                    {
                        updateFlag = (int)ExistCode.ResponseWithoutUpdate;
                        return (int)ExistCode.WithoutUpdate;
                    }
                }
            }
            WriteLog(string.Format("Failed to connect server."));
            return (int)ExistCode.FailedGetServerVersion;
        }

        /// <summary>
        /// Copies latest_version, update_url, update_hash and update_size from update_info into
        /// fields. Missing keys leave the fields as they were, and the method returns Normal
        /// whenever it does not throw.
        /// </summary>
        public int JsonResultInfo()
        {
            JObject jsonTmp1 = (JObject)JsonConvert.DeserializeObject(responseJSON);
            foreach (KeyValuePair<string, JToken> baseProperty in jsonTmp1)
            {
                if (baseProperty.Key.Equals("update_info"))
                {
                    JObject jsonInfo = (JObject)JsonConvert.DeserializeObject(baseProperty.Value.ToString());
                    foreach (KeyValuePair<string, JToken> infoProperty in jsonInfo)
                    {
                        if (infoProperty.Key.ToString().Equals("latest_version"))
                        {
                            latestVersion = (string)infoProperty.Value;
                        }
                        if (infoProperty.Key.ToString().Equals("update_url"))
                        {
                            updateURL = (string)infoProperty.Value;
                        }
                        if (infoProperty.Key.ToString().Equals("update_hash"))
                        {
                            updateHash = (string)infoProperty.Value;
                        }
                        if (infoProperty.Key.ToString().Equals("update_size"))
                        {
                            updateSize = (string)infoProperty.Value;
                        }
                    }

                }
            }
            return (int)ExistCode.Normal;
        }

        /// <summary>
        /// Deleting the old file first means the existence check afterwards reflects only this
        /// download.
        /// </summary>
        public int DownloadConfig()
        {
            int errorExitCode;

            errorExitCode = DeleteFile(downloadPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            try
            {
                WebClient client = new WebClient();
                client.DownloadFile(updateURL, downloadPath);
                client.Dispose();
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Download file error.({0})", ex.Message));
                return (int)ExistCode.FailedDownloadFile;
            }
            
            if  (!File.Exists(downloadPath))
            {
                WriteLog(string.Format("Download file error."));
                return (int)ExistCode.FailedDownloadFile;
            }

            return errorExitCode;
        }

        /// <summary>
        /// Compares update_hash with the MD5 of the download as lowercase hex, two digits per byte
        /// (0x0a gives "0a"). The comparison is case-sensitive, so an uppercase hash counts as
        /// FileHashUnmatch (21).
        /// </summary>
        public int CheckHash()
        {
            int errorExitCode = (int)ExistCode.Normal;

            FileStream fs = new FileStream(downloadPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(fs);
            md5.Clear();
            fs.Close();
            StringBuilder result = new StringBuilder();
            foreach (byte b in hash)
            {
                result.Append(b.ToString("x2"));
            }

            if (string.Compare(updateHash, result.ToString()) != 0)
            {
                WriteLog(string.Format("File Hash [{0}]/[{1}] Unmatch", updateHash, result));
                return (int)ExistCode.FileHashUnmatch;
            }
            return errorExitCode;
        }

        /// <summary>
        /// Compares update_size as text with the byte length, so "2048" matches a 2048-byte file
        /// while "2,048" gives FileSizeUnmatch (22).
        /// </summary>
        public int CheckSize()
        {
            int errorExitCode = (int)ExistCode.Normal;

            FileInfo fi = new FileInfo(downloadPath);
            long file_size = fi.Length;

            if (string.Compare(updateSize, file_size.ToString()) != 0)
            {
                WriteLog(string.Format("File Size [{0}]/[{1}] Unmatch", updateSize, file_size));
                return (int)ExistCode.FileSizeUnmatch;
            }

            return errorExitCode;
        }

        /// <summary>
        /// Clears the scratch directory, then extracts the download into it, so GetDownloadVersion
        /// reads the new version file.
        /// </summary>
        public int UnzipConfig()
        {
            int errorExitCode = (int)ExistCode.Normal;

            // tmpディレクトリをクリアする
            errorExitCode = DeleteDir(tmpDirPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            // ディレクトリの解凍
            return errorExitCode = UnzipFile(downloadPath, tmpDirPath);

        }
        /// <summary>
        /// Reads the installed version from the version XML in workDir: the value of the Link whose
        /// name equals the version file name, or the last such entry if there are several. A
        /// missing file keeps "0.00" and returns Normal.
        /// </summary>
        public int GetLastVersion()
        {
            int errorExitCode = (int)ExistCode.Normal;

            // read last version file
            string xmlTextVer = "";
            if (!File.Exists(xmlVerPath))
            {
                return (int)ExistCode.Normal;
            }

            try
            {
                xmlTextVer = File.ReadAllText(xmlVerPath);
                XmlDocument docVer = new XmlDocument();
                docVer.LoadXml(xmlTextVer);

                // Check last version
                XmlNodeList nodesVer = docVer.SelectNodes("Links/Link");
                foreach (XmlNode xnVer in nodesVer)
                {
                    string nodeFilename = xnVer.SelectSingleNode("name").InnerText;
                    string nodeFileVersion = xnVer.SelectSingleNode("value").InnerText;

                    if (nodeFilename == xmlVerFile)
                    {
                        lastVersion = nodeFileVersion;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Failed read version XML.({0})", ex.Message));
                return (int)ExistCode.FailedReadConfigVerFile;
            }
            return errorExitCode;
        }
        /// <summary>
        /// Same lookup as GetLastVersion on the same file, but stores the result in latestVersion.
        /// </summary>
        public int GetLatestVersion()
        {
            int errorExitCode = (int)ExistCode.Normal;

            // read last version file
            string xmlTextVer = "";
            if (!File.Exists(xmlVerPath))
            {
                return (int)ExistCode.Normal;
            }

            try
            {
                xmlTextVer = File.ReadAllText(xmlVerPath);
                XmlDocument docVer = new XmlDocument();
                docVer.LoadXml(xmlTextVer);

                // Check last version
                XmlNodeList nodesVer = docVer.SelectNodes("Links/Link");
                foreach (XmlNode xnVer in nodesVer)
                {
                    string nodeFilename = xnVer.SelectSingleNode("name").InnerText;
                    string nodeFileVersion = xnVer.SelectSingleNode("value").InnerText;
                    if (nodeFilename == xmlVerFile)
                    {
                        latestVersion = nodeFileVersion;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Failed read config version.({0})", ex.Message));
                return (int)ExistCode.FailedReadConfigVerFile;
            }
            return errorExitCode;
        }

        /// <summary>
        /// Same lookup on the copy extracted to the scratch directory, and CheckConfig then writes
        /// the result to LatestVersion. With no extracted file, latestVersion keeps the value the
        /// server or reference gave it.
        /// </summary>
        public int GetDownloadVersion()
        {
            int errorExitCode = (int)ExistCode.Normal;

            // read last version file
            string xmlTextVer = "";
            if (!File.Exists(xmlTmpPath))
            {
                return (int)ExistCode.Normal;
            }

            try
            {
                xmlTextVer = File.ReadAllText(xmlTmpPath);
                XmlDocument docVer = new XmlDocument();
                docVer.LoadXml(xmlTextVer);

                // Check last version
                XmlNodeList nodesVer = docVer.SelectNodes("Links/Link");
                foreach (XmlNode xnVer in nodesVer)
                {
                    string nodeFilename = xnVer.SelectSingleNode("name").InnerText;
                    string nodeFileVersion = xnVer.SelectSingleNode("value").InnerText;
                    if (nodeFilename == xmlVerFile)
                    {
                        latestVersion = nodeFileVersion;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Failed read version XML.({0})", ex.Message));
                return (int)ExistCode.FailedReadConfigVerFile;
            }
            return errorExitCode;
        }

        /// <summary>
        /// Copies each listed config file that exists from its target directory into the scratch
        /// directory and zips that directory to backupPath, skipping missing sources. The directory
        /// is not cleared first, so files already in it are packed as well.
        /// </summary>
        public int BackupConfig()
        {
            int errorExitCode = (int)ExistCode.Normal;

            if (!Directory.Exists(tmpDirPath))
            {
                try
                {
                    Directory.CreateDirectory(tmpDirPath);
                }
                catch (Exception ex)
                {
                    WriteLog(string.Format("Create [{0}] error.({1})", tmpDirPath, ex.Message));
                    return (int)ExistCode.FailedCreateDirectory;
                }
            }

            // コンフィグファイルのコピー
            foreach (KeyValuePair<string, string> kvp in configFileList)
            {
                string sourcePath = kvp.Value + "\\" + kvp.Key;
                string targetPath = tmpDirPath + "\\" + kvp.Key;

                if (File.Exists(sourcePath))
                {
                    errorExitCode = CopyFile(sourcePath, targetPath);
                    if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }
                }
            }

            // バックアップファイルのzip化
            errorExitCode = DeleteFile(backupPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            // ディレクトリの圧縮
            try
            {
                // CreateFromDirectory fails if the archive exists, which is why the old backup was
                // deleted just before.
                ZipFile.CreateFromDirectory(tmpDirPath, backupPath, CompressionLevel.Optimal, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Zip [{0}] error.({1})", backupPath, ex.Message));
                return (int)ExistCode.FailedZipBackupFile;
            }

            return errorExitCode;
        }

        /// <summary>
        /// Unpacks the downloaded archive into a cleared scratch directory and copies each listed
        /// file over its target. A file missing from the archive stops with FailedCopyFile (29),
        /// after earlier files were already replaced.
        /// </summary>
        public int UpdateConfig()
        {
            int errorExitCode = (int)ExistCode.Normal;

            if (!File.Exists(downloadPath))
            {
                WriteLog(string.Format("Update file [{0}] not found.", downloadPath));
                return (int)ExistCode.NotFoundUpdateFile;
            }

            // tmpディレクトリをクリアする
            errorExitCode = DeleteDir(tmpDirPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            // ディレクトリの解凍
            errorExitCode = UnzipFile(downloadPath, tmpDirPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            // コンフィグファイルのコピー
            foreach (KeyValuePair<string, string> kvp in configFileList)
            {
                string sourcePath = tmpDirPath + "\\" + kvp.Key;
                string targetPath = kvp.Value + "\\" + kvp.Key;
                errorExitCode = CopyFile(sourcePath, targetPath);
                if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }
            }

            return errorExitCode;
        }

        /// <summary>
        /// Works like UpdateConfig but unpacks the backup archive, putting back the files saved by
        /// BackupConfig; returns NotFoundBackupFile (28) when there is no backup.
        /// </summary>
        public int RestoreBackup()
        {
            int errorExitCode = (int)ExistCode.Normal;

            if (!File.Exists(backupPath))
            {
                WriteLog(string.Format("Backup file [{0}] not found.", backupPath));
                return (int)ExistCode.NotFoundBackupFile;
            }

            // tmpディレクトリをクリアする
            errorExitCode = DeleteDir(tmpDirPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            // ディレクトリの解凍
            errorExitCode = UnzipFile(backupPath, tmpDirPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            // コンフィグファイルのコピー
            foreach (KeyValuePair<string, string> kvp in configFileList)
            {
                string sourcePath = tmpDirPath + "\\" + kvp.Key;
                string targetPath = kvp.Value + "\\" + kvp.Key;
                errorExitCode = CopyFile(sourcePath, targetPath);
                if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }
            }
            return errorExitCode;
        }

        /// <summary>
        /// Sets the value of the section whose name equals itemName in the work reference XML and
        /// saves the file. Matching ignores type, so each name must appear exactly once; zero or
        /// several matches make Single throw, and nothing here catches it.
        /// </summary>
        public void UpdateXml(string itemName, string itemValue)
        {
            XElement xElement = XElement.Load(xmlRefPath);

            XElement target = xElement.Elements("section").Where(item => item.Element("name").Value == itemName).Single();

            target.Element("value").Value = itemValue;

            xElement.Save(xmlRefPath);
        }

        /// <summary>
        /// Returns true with errorNo set only when error.txt exists in the test profile directory
        /// and its first line parses as int. A missing or unreadable file returns false with
        /// errorNo 0.
        /// </summary>
        public bool CheckTestModeErr(ref int errorNo)
        {
            errorNo = (int)ExistCode.Normal;
            string errorFilePath = testDirPath + "\\error.txt";

            if (!File.Exists(errorFilePath))
            {
                return false;
            }
            try
            {
                using (StreamReader sr = new StreamReader(errorFilePath))
                {
                    string firstLine = sr.ReadLine();
                    errorNo = int.Parse(firstLine);
                    sr.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Test mode applies when every listed config file has a copy in the test profile
        /// directory; an empty list also gives true.
        /// </summary>
        public bool CheckTestMode()
        {
            foreach (KeyValuePair<string, string> kvp in configFileList)
            {
                string testProfilePath = testDirPath + "\\" + kvp.Key;
                if (!File.Exists(testProfilePath))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Takes the place of the server steps: copies each listed file from the test profile into
        /// the scratch directory, zips that directory to downloadPath, then sets updateFlag to 1 so
        /// CheckConfig reports an update. The scratch directory is not cleared first, so earlier
        /// contents are packed too. A zip failure returns NotFoundUpdateFile (25).
        /// </summary>
        public int CopyTestModeFile()
        {
            // コンフィグファイルのコピー

            WriteLog(string.Format("Test mode has started."));
            int errorExitCode = (int)ExistCode.Normal;

            if (!Directory.Exists(tmpDirPath))
            {
                try
                {
                    Directory.CreateDirectory(tmpDirPath);
                }
                catch (Exception ex)
                {
                    WriteLog(string.Format("Create [{0}] error.({1})", tmpDirPath, ex.Message));
                    return (int)ExistCode.FailedCreateDirectory;
                }
            }

            // Removed first because CreateFromDirectory fails on an existing archive.
            errorExitCode = DeleteFile(downloadPath);
            if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; }

            foreach (KeyValuePair<string, string> kvp in configFileList)
            {
                string sourcePath = testDirPath + "\\" + kvp.Key;
                string targetPath = tmpDirPath + "\\" + kvp.Key;

                errorExitCode = CopyFile(sourcePath, targetPath);
                if (errorExitCode != (int)ExistCode.Normal) { return errorExitCode; };
            }

            // ディレクトリの圧縮
            try
            {
                ZipFile.CreateFromDirectory(tmpDirPath, downloadPath, CompressionLevel.Optimal, false, Encoding.UTF8);
            }
            catch (Exception ex)
            {
                WriteLog(string.Format("Zip [{0}] error.({1})", downloadPath, ex.Message));
                return (int)ExistCode.NotFoundUpdateFile;
            }
            updateFlag = (int)ExistCode.ResponseWithUpdate;
            return errorExitCode;
        }
    }

}
