/*
 * Runs one update check as a console program and reports the outcome through the process exit
 * code. A single CommonFunction instance carries all state between steps. Each step runs only
 * while the code so far equals Normal, so the first failure skips every later step and becomes the
 * exit code. Outside test mode the chain checks running processes and the check interval, asks the
 * server, then downloads, verifies and unpacks the package; in test mode it packs local test files
 * instead. After success the exit code is replaced by updateFlag: 1 when a package was prepared, 0
 * when the server reported none.
 */
using System;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ConfigUpdateTool
{
    class CheckConfig
    {
        static void Main(string[] args)
        {
            // setup commonfunction class
            CommonFunction common = new CommonFunction();

            int errorExitCode = (int)CommonFunction.ExistCode.Normal;
            // Init must come before GetReference because it sets workDir and the reference path
            // that GetReference reads.
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.Init();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetReference();

            bool testModeFlag = false;

            // test Config
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal)
            {

                int errNo = 0;
                // A readable error.txt in the test profile directory forces an immediate exit with
                // the number on its first line, skipping every other step.
                if (common.CheckTestModeErr(ref errNo))
                {
                    common.WriteLog(string.Format("CheckConfig ExitCode [{0}] LastVersion [{1}] LatestVersion [{2}] ", errNo, common.lastVersion, common.latestVersion));
                    Environment.Exit(errNo);
                }
            }


            // Test mode depends on configFileList, so it can only be decided after GetReference
            // has filled it.
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) testModeFlag = common.CheckTestMode();

            if (testModeFlag == false)
            {
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.CheckProcess();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetLastVersion();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.CheckInterval();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetServerResponse();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.JsonResultCheck();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.JsonResultInfo();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.DownloadConfig();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.CheckHash();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.CheckSize();
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.UnzipConfig();
            }
            else
            {
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.CopyTestModeFile();
            }

            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetDownloadVersion();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) common.UpdateXml("LatestVersion", common.latestVersion);

            // WithoutUpdate (10) is a successful "nothing new" answer. It leaves CheckDate and
            // CheckCount unchanged, so the interval is still counted from the last check that
            // found an update. It ends as exit code 0 through updateFlag.
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal || errorExitCode == (int)CommonFunction.ExistCode.WithoutUpdate)
            {
                if (errorExitCode == (int)CommonFunction.ExistCode.Normal)
                {
                    common.UpdateXml("CheckDate", common.GetToday());
                    common.UpdateXml("CheckCount", common.xmlCheckConfigCount.ToString());
                }
                // updateFlag is 1 only when JsonResultCheck saw data_exist true or
                // CopyTestModeFile built a package; otherwise it stays 0.
                errorExitCode = common.updateFlag;
            }

            common.WriteLog(string.Format("CheckConfig ExitCode [{0}] LastVersion [{1}] LatestVersion [{2}] ", errorExitCode, common.lastVersion, common.latestVersion));
            Environment.Exit(errorExitCode);
        }
    }
}
