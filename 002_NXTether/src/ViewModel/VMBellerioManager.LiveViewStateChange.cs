/*
 * Reads the camera's live-view status, stores it in LVstatus, and dispatches to a photo or movie
 * state hook based on the manager's view mode. Off, camera-side and menu statuses lead to the
 * live-view-off hook. On and remote statuses lead to standby, or in movie mode to recording once
 * Ismovierecordstarted is true. Any other view mode or status invokes no hook.
 */
using Microsoft.Win32;
using NXTether.Common;
using NXTether.Model;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using SD = System.Diagnostics;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region liveview_state
        public void LiveView_Statechange()
        {
            // LVstatus is a field, so the status read here stays available to other members after
            // the dispatch finishes.
            LVstatus = bellerioManager.GetLiveViewStatus();
            if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
            {
                if (LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_OFF || bellerioManager.GetLiveViewStatus() == eNkMAIDLVStatus.eNkMAIDLVStatus_ON_CameraLV || LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_ON_Menu)
                {
                    LiveView_ImageCaptureLVoff();
                }
                else if (LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_ON || LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_ON_RemoteLV)
                {
                    LiveView_ImageCaptureStandBy();
                }
            }
            else if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
            {
                if (LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_OFF || bellerioManager.GetLiveViewStatus() == eNkMAIDLVStatus.eNkMAIDLVStatus_ON_CameraLV || LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_ON_Menu)
                {
                    LiveView_MovieCaptureLVoff();
                }
                else if (LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_ON || LVstatus == eNkMAIDLVStatus.eNkMAIDLVStatus_ON_RemoteLV)
                {
                    // This flag alone decides between the standby hook and the recording hook; the
                    // method reads it but never sets it.
                    if (Ismovierecordstarted == false)
                    {
                        LiveView_MovieCaptureStandBy();
                    }
                    else
                    {
                        LiveView_MovieRecording();
                    }
                }
            }
        }
        #endregion
    }
}
