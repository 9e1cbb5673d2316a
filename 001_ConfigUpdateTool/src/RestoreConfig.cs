/*
 * Restores the backed-up config files as a console program. It runs a chain of CommonFunction
 * steps in which each step runs only while every earlier one returned Normal. It then writes a log
 * line and exits with the resulting code.
 */
using System;

namespace ConfigUpdateTool
{
    class RestoreConfig
    {
        static void Main(string[] args)
        {
            // setup commonfunction class
            CommonFunction common = new CommonFunction();

            int errorExitCode = (int)CommonFunction.ExistCode.Normal;
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.Init();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetReference();

            // put the backed up config files back in place
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.RestoreBackup();
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) errorExitCode = common.GetLatestVersion();
            // This runs last and only on success; its result is not assigned, so the exit code
            // stays the one GetLatestVersion returned.
            if (errorExitCode == (int)CommonFunction.ExistCode.Normal) common.UpdateXml("RestoreCount", common.xmlRestoreConfigCount.ToString());

            common.WriteLog(string.Format("RestoreConfig ExitCode [{0}] LatestVersion [{1}] ", errorExitCode, common.latestVersion));
            Environment.Exit(errorExitCode);
        }
    }
}
