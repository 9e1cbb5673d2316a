/*
 * Replaces the config files with downloaded ones as a console program. The steps are: initialise,
 * read the reference, back up the current files, put the new ones in place, read the latest
 * version, and record the update count. Each step runs only while every earlier step returned
 * Normal.
 */
using System;

namespace ConfigUpdateTool
{
    class UpdateConfig
    {
        static void Main(string[] args)
        {
            // setup commonfunction class
            CommonFunction common = new CommonFunction();

            int errorExitCode = (int)CommonFunction.ExistCode.Normal;
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.Init();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetReference();

            // back up the current config files, then put the downloaded ones in place
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.BackupConfig();
            // This is skipped whenever BackupConfig did not return Normal, so the replacement step
            // never runs after a failed backup.
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.UpdateConfig();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetLatestVersion();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) common.UpdateXml("UpdateCount", common.xmlUpdateConfigCount.ToString());

            common.WriteLog(string.Format("UpdateConfig ExitCode [{0}] LatestVersion [{1}] ", errorExitCode, common.latestVersion));
            // The first non-Normal code, or Normal if every step passed, becomes the process exit
            // code once the log line is written.
            Environment.Exit(errorExitCode);
        }
    }
}
