/*
 * Uses named Windows mutexes to tell whether this program or other programs are already running.
 * isAlreadyRunning creates this program's mutex with P/Invoke and keeps the handle in the static
 * thisProjectMutex, which ReleaseNxTetherMutex later releases; CreateNxTetherMutex stores a handle
 * the same way but checks nothing. isBellerioApplicationRunning only opens an existing mutex by
 * name through the managed Mutex class, so checking never creates one. The constants are the names
 * checked, and m_MutexList pairs some of them with a label to show.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace NXTether.ViewModel
{
   class NkMutex
   {
      /// <summary>
      /// SetLastError = true keeps the error code CreateMutex sets, so Marshal.GetLastWin32Error in
      /// isAlreadyRunning can see that the name already existed.
      /// </summary>
      [DllImport("kernel32.dll", SetLastError = true)]
      public static extern IntPtr CreateMutex(
              IntPtr lpMutexAttributes,
              bool bInitialOwner,
              string lpName);
      [DllImport("kernel32.dll")]
      public static extern bool ReleaseMutex(IntPtr hMutex);

      // all other mutex name
      public struct typMutexInfo
      {
         /// <summary>
         /// pMutex takes the mutex name and pName the label paired with it, as in m_MutexList.
         /// </summary>
         public typMutexInfo(string s1, string s2) { pMutex = s1; pName = s2; }
         public string pMutex;
         public string pName;
      };

      /// <summary>
      /// Each entry pairs one of the private name constants below with its label.
      /// </summary>
      public typMutexInfo[] m_MutexList = new typMutexInfo[]
          {
              new typMutexInfo(NKV6ACQUIREMUTEXNAME, "Bellerio View(Transfer Mode)"),
              new typMutexInfo(NKVMELODYMUTEXNAME, "Camera Control"),
              new typMutexInfo(NKV7TRANSFERMUTEXNAME, "Thumbnail Selector"),
          };

      // All other Bellerio viewer mutex name list
      #region Mutex_Def
      private const string ARIA_MUTEX_NAME = "ARIA-MUTEX-94196603-A25D-4d01-A35C-1AEC976C37F4";
      private const string ARIA_REGWM_NAME = "ARIA-REGWM-94196603-A25D-4d01-A35C-1AEC976C37F4";
      private const string ARIALE_MUTEX_NAME = "ARIALE-MUTEX-B0EBF2B5-4084-41fc-9F68-C5BCD927C6F6";
      private const string ARIALE_REGWM_NAME = "ARIALE_REGWM-165961DC-33B2-4104-9B0C-3C24C1B43B34";
      private const string FRESCO_MUTEX_NAME = "FRESCO-MUTEX-0899FC37-3CB1-43ea-9715-910906042244";
      private const string FRESCO_REGWM_NAME = "FRESCO-REGWM-ED928239-26BC-4afd-9E00-0E353AB1DACA";
      private const string NKV_ACQUIRE_NAME = "BellerioView5_AcquireMutex-9193F7A5-A451-440A-893A-DF254352E843";
      private const string NKV_BROWSER_NAME = "BellerioView5_BrowserMutex-6C16DFD0-E183-4686-89AD-8EFA60C235DB";
      private const string NKV_VIEWER_NAME = "BellerioView5_ViewerMutex-3EACC95C-54D1-452F-BD26-2BEA553792C7";
      private const string MELODY_MUTEX_NAME = "MELODY-MUTEX-A486CE8A-39E7-4f15-91A2-4BABEF3320FA";
      private const string MELODY_REGWM_NAME = "MELODY-REGWM-A486CE8A-39E7-4f15-91A2-4BABEF3320FA";

      // V6
      private const string NKV6BROWSERMUTEXNAME = "BellerioView5_BrowserMutex-6C16DFD0-E183-4686-89AD-8EFA60C235DB";
      private const string NKV6VIEWERMUTEXNAME = "BellerioView5_ViewerMutex-3EACC95C-54D1-452F-BD26-2BEA553792C7";
      /// <summary>
      /// Holds the same string as NKV_ACQUIRE_NAME, so both constants name the same kernel mutex.
      /// </summary>
      private const string NKV6ACQUIREMUTEXNAME = "BellerioView5_AcquireMutex-9193F7A5-A451-440A-893A-DF254352E843";
      private const string NKV6MONITORMUTEXNAME = "E5C9A548-7E64-4A45-BE62-7F6D9C4F61D8";
      // V7
      private const string NKV7TRANSFERMUTEXNAME = "TRANSFER-MUTEX-E5C9A548-7E64-4A45-BE62-7F6D9C4F61D8";
      private const string NKV7MONITORMUTEXNAME = "MONITOR-MUTEX-E5C9A548-7E64-4A45-BE62-7F6D9C4F61D8";
      private const string NKVMELODYMUTEXNAME = "MELODY-MUTEX-A486CE8A-39E7-4f15-91A2-4BABEF3320FA";
      private const string NKVWALTZMUTEXNAME = "WALTZ-MUTEX-63F6D1A4-6F06-48f7-AE38-629EC3B77B2C";
      // V8
      private const string NKV8PROCESSMUTEXNAME = "Nkv8_Mutex_MainProcess_A05CB918-8B0B-4df3-A784-3F40E757A849";
      private const string NKV8TRANSFERPROCESSMUTEXNAME = "Nkv8_MutexransferProcess_A05CB918-8B0B-4df3-A784-3F40E757A849";
      private const string NKV8MONITORPROCESSMUTEXNAME = "Nkv8_Mutex_MonitorProcess_A05CB918-8B0B-4df3-A784-3F40E757A849";

      // VPRO
      private const string NKVPROMAINMUTEXNAME = "BellerioViewPro-MainMutex-CA5DA5D9-05CF-4e34-9377-204B8724ACC8";
      private const string NKVPROTRANSFERMUTEXNAME = "BellerioViewPro-TransferMutex-CA5DA5D9-05CF-4e34-9377-204B8724ACC8";

      // VIEWNX
      private const string VIEWNXMUTEXNAME = "ViewNX-MainMutex-6758D9C3-CC7E-48fa-A11A-D7EE56791AFB";
      private const string VIEWNX2MUTEXNAME = "ViewNX2-MainMutex-18F3E518-C519-496b-93E3-31BA037BAA2C";

      // NXTETHER
      private const string NXTETHERMUTEXNAME = "NXTETHER-MUTEX-59149B67-7924-453A-81C9-4C2EA8D1DD1B";
      #endregion
      /// <summary>
      /// When the name already exists, CreateMutex still returns a handle to that existing mutex,
      /// so a nonzero handle here does not show that this process created it.
      /// </summary>
      public void CreateNxTetherMutex()
      {
         thisProjectMutex = CreateMutex(new System.IntPtr(0), true, NXTETHERMUTEXNAME);
      }

      public void ReleaseNxTetherMutex()
      {
         // Zero means nothing was stored, either because no create call ran yet or because
         // CreateMutex failed, so there is no handle to release.
         if (thisProjectMutex != System.IntPtr.Zero)
         {
            ReleaseMutex(thisProjectMutex);
         }
      }

      /// <summary>
      /// Returns false only when CreateMutex made a new mutex; that handle stays in
      /// thisProjectMutex for ReleaseNxTetherMutex.
      /// </summary>
      public bool isAlreadyRunning()
      {
         thisProjectMutex = CreateMutex(new System.IntPtr(0), true, NXTETHERMUTEXNAME);
         if (System.IntPtr.Zero != thisProjectMutex)
         {
            // The last Win32 error must be read straight after CreateMutex, before another call
            // through SetLastError replaces it; 183 means the name was already in use.
            if (ERROR_ALREADY_EXISTS == Marshal.GetLastWin32Error())
            {
               ReleaseMutex(thisProjectMutex);
               return true;
            }
         }
         else
         {
            // A zero handle means CreateMutex failed, and that failure is also reported as already
            // running.
            return true;
         }
         return false;
      }

      public bool isBellerioApplicationRunning(string mutexName)
      {
         Mutex mtx = null;
         bool canOpenNewMutex = false;
         bool isUnathorized = false;
         try
         {
            // OpenExisting throws WaitHandleCannotBeOpenedException when no mutex has this name,
            // which is reported as not running.
            mtx = Mutex.OpenExisting(mutexName);
         }
         catch (WaitHandleCannotBeOpenedException)
         {
            canOpenNewMutex = true;
         }
         catch (UnauthorizedAccessException)
         {
            // Access denied means a mutex with this name exists but cannot be opened here, so it
            // still counts as running.
            isUnathorized = true;
         }
         catch (Exception)
         {
            // Any other failure, such as a null or empty name, is reported as not running.
            canOpenNewMutex = true;
         }

         if (canOpenNewMutex)
         {
            return false;
         }
         else if (isUnathorized)
         {
            return true;
         }
         // Disposing closes only this process's handle; the other process's mutex keeps existing.
         mtx.Dispose();
         return true;
      }

      /// <summary>
      /// Static, so every NkMutex instance shares one handle; each create call overwrites it.
      /// </summary>
      public static IntPtr thisProjectMutex = new System.IntPtr(0);
      public const int ERROR_ALREADY_EXISTS = 183;
   }
}
