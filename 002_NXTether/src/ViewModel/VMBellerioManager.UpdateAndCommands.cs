/*
 * Runs external helper programs and compares version tags read from config files under local
 * application data. It restores keyboard shortcut choices from app settings, and handles several
 * camera controls: fluorescent white balance, movie start and stop, live view closing, and the
 * timer ticks that apply ISO, exposure and color temperature slider values. The camera handlers
 * share the CurrentIndex and getCapResult fields, which every GetCapability call overwrites, and
 * ActionUndoRedo decides whether a change is recorded for undo. The remaining members are command
 * and flag properties over backing fields, and they raise no change notification.
 */
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Win32;
using NkLoginCLI;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;

using NXTether.Properties;
using Prism.Commands;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;

using static System.Net.Mime.MediaTypeNames;
using System.Runtime.ExceptionServices;
using System.Windows.Media.Media3D;
using static System.Windows.Forms.LinkLabel;
using System.Runtime.Remoting.Metadata.W3cXsd2001;

#endregion Using Directives



namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged,IPopupHost
    {
        /// <summary>
        /// Runs the executable at spath with no window and blocks the caller until it exits. Its
        /// standard output is read and discarded, and its exit code is returned, so the meaning of
        /// the result is up to the child program.
        /// </summary>
        public static int ServerLink_Process(string spath)
        {
            // Copied inside the using block, because the Process is disposed at its end and its
            // exit code can no longer be read after that.
            int ExitCode;

            ProcessStartInfo start = new ProcessStartInfo();
            // With UseShellExecute off, spath must name an executable file rather than a document
            // opened by file association. Process.Start throws if the file cannot be started.
            start.FileName = spath;
            start.RedirectStandardOutput = true;
            // Redirecting standard output requires UseShellExecute to be false, so these two
            // settings must change together.
            start.UseShellExecute = false;
            // Keeps a console child from opening a visible window while it runs.
            start.CreateNoWindow = true;

            using (Process process = new Process())
            {
                // The output is read to its end before WaitForExit. This way a child that writes
                // more than the pipe buffer holds does not stall waiting for a reader and leave
                // WaitForExit hanging.
                process.StartInfo = start;
                
                // Start the process
                process.Start();

                // Read the program's output
                process.StandardOutput.ReadToEnd();

                // Wait for process to finish
                process.WaitForExit();

                // Keep the exit code
                ExitCode = process.ExitCode;
            }

            // An exception from Start escapes before this point, so a returned value always comes
            // from a child that ran to completion.
            return ExitCode;
        }
             


        /// <summary>
        /// Returns true only when the SkipUpdate setting is on and the ProfileVersion on the first
        /// line of the tool folder's DC_PTP_Config.config still equals the saved profVersion
        /// setting. A mismatch turns SkipUpdate off and saves the settings, so a skip holds only
        /// for the profile version it was set against.
        /// </summary>
        private bool IsSkipUpdateSet()
        {
            // The setting is cast straight to bool, so a value stored as another type throws here.
            if ((System.Boolean)NXTether.Properties.Settings.Default["SkipUpdate"])
            {
                // Path.Combine with a single argument returns the folder unchanged, and the rest
                // of the path is joined by plain concatenation. Take(2) reads lazily, so at most
                // the first two lines are read. No handler wraps this, so a missing file throws to
                // the caller, and so does a first line without the tag when Profile_Version[0] is
                // read.
                var lines = File.ReadLines(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\ConfigUpdateToolDir\" + "DC_PTP_Config.config").Take(2);
                // The lookbehind and lookahead keep the tags out of the match, and the lazy group
                // stops at the first closing tag. For example,
                // "<ProfileVersion>2.1.0</ProfileVersion>" yields "2.1.0".
                var Profile_Version = Regex.Matches(lines.First(), @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");

                // Equals(object) is true only when the stored setting is a string with exactly the
                // same characters, so a stored value of another type counts as a mismatch.
                if (!Profile_Version[0].Value.Equals(NXTether.Properties.Settings.Default["profVersion"]))
                {
                    // Clearing the flag before saving means the next call returns false at the
                    // first check without reading the file again.
                    NXTether.Properties.Settings.Default["SkipUpdate"] = false;
                    NXTether.Properties.Settings.Default.Save();
                    return false;
                }
                else
                    return true;

            }
            // SkipUpdate off always gives false, whatever the config files hold.
            return false;

        }

        /// <summary>
        /// This function checks for the profile version
        /// of what tool has updated into the local appdata-XML file , and the tool is trying to update. 
        /// If the profile version mismatch occurs while checking, we will proceed for updating.
        /// </summary>
        private bool IsProfileVersionMatch()
        {
            // Any exception in the reads or comparisons below, such as a missing file, a line
            // without the tag or a version shorter than three characters, makes the method return
            // false.
            try
            {
                // Only the copy in ConfigUpdateToolDir is checked for existence. When it is
                // absent, the method returns true without comparing anything.
                if (File.Exists(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\ConfigUpdateToolDir\" + "DC_PTP_Config.config"))
                {
                    // This reads the copy directly under the NXTether folder, not the tool
                    // folder's copy. If it is missing, ReadLines throws, and the catch below
                    // returns false.
                    var lines = File.ReadLines(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\DC_PTP_Config.config").Take(2);
                    var Profile_Version = Regex.Matches(lines.First(), @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");
                    Console.WriteLine(Profile_Version[0].Value);

                    // The second value comes from the tool folder's copy, so the comparison below
                    // is between the two files.
                    var linesByNXTether = File.ReadLines(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\ConfigUpdateToolDir\" + "DC_PTP_Config.config").Take(2);
                    var Profile_VersionByNXTether = Regex.Matches(linesByNXTether.First(), @"(?<=<ProfileVersion>)(.*?)(?=<\/ProfileVersion>)");
                    Console.WriteLine(Profile_VersionByNXTether[0].Value);

                    // Only the first three characters are compared. For example, "1.2.3" and
                    // "1.2.9" compare "1.2" with "1.2" and count as matching, while "1.3.0"
                    // against "1.2.9" returns false. An empty value on either side skips the
                    // comparison and gives true.
                    if (!string.IsNullOrEmpty(Profile_Version[0].Value)
                        && !string.IsNullOrEmpty(Profile_VersionByNXTether[0].Value)
                        && !Profile_Version[0].Value.Substring(0, 3).Equals(Profile_VersionByNXTether[0].Value.Substring(0, 3)))
                    {
                        // A prefix mismatch is the only path that returns false without an
                        // exception.
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                return false;
            }

            // Reached when the tool folder copy is absent, either value is empty, or the prefixes
            // agree.
            return true;

        }

        /// <summary>
        /// This function checks for the app compatibility version
        /// of what tool has updated into the local appdata-XML file , and the tool is trying to update. 
        /// If the app compatibility version mismatch occurs while checking, we will proceed for updating.
        /// </summary>
        private bool IsApplicationVersionMatch()
        {
            // Follows the same two-file pattern as IsProfileVersionMatch, but reads
            // AppCompatibilityVersion and requires the whole text to be equal. Unlike that method,
            // an exception here falls through to return true.
            try
            {
                if (File.Exists(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\ConfigUpdateToolDir\" + "DC_PTP_Config.config"))
                {
                    var lines = File.ReadLines(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\DC_PTP_Config.config").Take(2);
                    // Last() of at most two lines is the second line, or the first when the file
                    // has only one line, so the tag is expected on line two.
                    var AppCompatibilityVersion = Regex.Matches(lines.Last(), @"(?<=<AppCompatibilityVersion>)(.*?)(?=<\/AppCompatibilityVersion>)");
                    Console.WriteLine(AppCompatibilityVersion[0].Value);

                    var linesByNXTether = File.ReadLines(Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + @"\Bellerio\NXTether\ConfigUpdateToolDir\" + "DC_PTP_Config.config").Take(2);
                    var AppCompatibilityVersionByNXTether = Regex.Matches(linesByNXTether.Last(), @"(?<=<AppCompatibilityVersion>)(.*?)(?=<\/AppCompatibilityVersion>)");
                    Console.WriteLine(AppCompatibilityVersionByNXTether[0].Value);

                    // This is an exact, case-sensitive string comparison. For example, "3.0"
                    // against "3.0.1" returns false.
                    if (!string.IsNullOrEmpty(AppCompatibilityVersion[0].Value)
                        && !string.IsNullOrEmpty(AppCompatibilityVersionByNXTether[0].Value)
                        && !AppCompatibilityVersion[0].Value.Equals(AppCompatibilityVersionByNXTether[0].Value))
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Reached after a match, an empty value, a missing tool folder copy, or any caught
            // exception.
            return true;
        }
        #region battery


        void PredictionIntervalTimer_Tick(object source, EventArgs e)
        {
        }

        /// <summary>
        /// obj carries the text of the chosen fluorescent option. The method reads the camera's
        /// current fluorescent index and option list, records the old index for undo, then applies
        /// the chosen option by its position in that list.
        /// </summary>
        private void RdiBtn_Flourscent_Checked(object obj)
        {
            #region White Balance - Flourescent
            // When no camera is connected the selection is ignored and nothing is sent.
            if (cameraConnected)
            {
                string controlName = string.Empty;
                string[] optionListInfo;
                if (Convert.ToString(obj) != null)
                {
                    controlName = Convert.ToString(obj);
                    // This overwrites the shared CurrentIndex and getCapResult fields, and
                    // WBFluoroCurrent is then set from the value read before the change is
                    // applied.
                    getCapResult = bellerioManager.GetCapability(out CurrentIndex, out optionListInfo, "WhiteBalanceFluorescent");
                    WBFluoroCurrent = CurrentIndex.ToString();
                    // During undo or redo, ActionUndoRedo is true, so the replayed change is not
                    // registered again. A negative index is never registered either. The
                    // registered value is the index before the change, because
                    // WBFlourescent_ValueChanged runs afterwards.
                    if (!ActionUndoRedo)
                    {
                        if(CurrentIndex >=0)
                            RegisterAction(new AddAction("WBFluoro", CurrentIndex.ToString()));
                    }
                    // The index comes from an exact text match in the camera's list, and it is -1
                    // when no option matches. That -1 is passed on unchanged. A null option list
                    // makes Array.FindIndex throw.
                    int IndexvalWB = Array.FindIndex(optionListInfo, m => m == controlName);
                    WBFlourescent_ValueChanged(IndexvalWB);
                }

            }
            #endregion White Balance - Flourescent
        }

        /// <summary>
        /// Rebuilds the three shortcut assignments from app settings. Each value is a '|' separated
        /// list: the first field turns the shortcut on only when it is exactly "Checked", "Alt",
        /// "Ctrl" and "Shift" set modifier flags, and any other field becomes the key. For example,
        /// "Checked|Ctrl|Shift|F5" gives an enabled shortcut with Ctrl and Shift and key "F5". Each
        /// parsed value is also copied into its Temp_ field.
        /// </summary>
        public void RestoreShortcutAssignment()
        {
            // With no configuration loaded, parsing is skipped, but the key and modifier values at
            // the end are still computed from whatever the Temp_ fields hold.
            if (xconfiguration != null)
            {
                // A missing key leaves the photograph values from any earlier call in place.
                if (IsContainsKey("ShortCut_photograph"))
                {
                    // A modifier absent from the list is not set to false here, so a flag that was
                    // already true stays true after a restore.
                    if (!xconfiguration.AppSettings.Settings["ShortCut_photograph"].Value.ToString().Equals(string.Empty))
                    {
                        string[] strShortCutarrphotograph = xconfiguration.AppSettings.Settings["ShortCut_photograph"].Value.ToString().Split('|');
                        if (strShortCutarrphotograph.Length > 0)
                        {
                            for (int intCount = 0; intCount < strShortCutarrphotograph.Length; intCount++)
                            {

                                // Position 0 is always read as the enable flag, even if its text
                                // is "Alt", because the index test comes first.
                                if (intCount == 0)
                                {
                                    // Any text other than exactly "Checked", such as "checked" or
                                    // "Unchecked", gives false.
                                    Ischecked_photograph = strShortCutarrphotograph[0].ToString() == "Checked" ? true : false;
                                    Temp_Ischecked_photograph = Ischecked_photograph;
                                }
                                else if (strShortCutarrphotograph[intCount].Equals("Alt"))
                                {
                                    Ischecked_photograph_Alt = strShortCutarrphotograph[intCount] == "Alt" ? true : false;
                                    Temp_Ischecked_photograph_Alt = Ischecked_photograph_Alt;
                                }
                                else if (strShortCutarrphotograph[intCount].Equals("Ctrl"))
                                {
                                    Ischecked_photograph_Ctrl = strShortCutarrphotograph[intCount] == "Ctrl" ? true : false;
                                    Temp_Ischecked_photograph_Ctrl = Ischecked_photograph_Ctrl;
                                }
                                else if (strShortCutarrphotograph[intCount].Equals("Shift"))
                                {
                                    Ischecked_photograph_Shift = strShortCutarrphotograph[intCount] == "Shift" ? true : false;
                                    Temp_Ischecked_photograph_Shift = Ischecked_photograph_Shift;
                                }
                                else
                                {
                                    // When several unrecognised fields appear, the last one wins,
                                    // since each overwrites SelectedShortcut.
                                    SelectedShortcut = strShortCutarrphotograph[intCount];
                                    Temp_photograph_Number = SelectedShortcut;

                                }


                            }
                        }


                    }
                }


                // Uses the same format and rules as the photograph shortcut, filling the AF
                // photograph flags and key.
                if (IsContainsKey("ShortCut_AF_photograph"))
                {
                    if (!(xconfiguration.AppSettings.Settings["ShortCut_AF_photograph"].Value.ToString()).Equals(string.Empty))
                    {
                        string[] strShortCutar_AF_rphotograph = xconfiguration.AppSettings.Settings["ShortCut_AF_photograph"].Value.ToString().Split('|');
                        if (strShortCutar_AF_rphotograph.Length > 0)
                        {
                            for (int intCount = 0; intCount < strShortCutar_AF_rphotograph.Length; intCount++)
                            {

                                if (intCount == 0)
                                {
                                    Ischecked_AF_photograph = strShortCutar_AF_rphotograph[0].ToString() == "Checked" ? true : false;
                                    Temp_Ischecked_AF_photograph = Ischecked_AF_photograph;
                                }
                                else if (strShortCutar_AF_rphotograph[intCount].Equals("Alt"))
                                {
                                    Ischecked_AF_photograph_Alt = strShortCutar_AF_rphotograph[intCount] == "Alt" ? true : false;
                                    Temp_Ischecked_AF_photograph_Alt = Ischecked_AF_photograph_Alt;
                                }
                                else if (strShortCutar_AF_rphotograph[intCount].Equals("Ctrl"))
                                {
                                    Ischecked_AF_photograph_Ctrl = strShortCutar_AF_rphotograph[intCount] == "Ctrl" ? true : false;
                                    Temp_Ischecked_AF_photograph_Ctrl = Ischecked_AF_photograph_Ctrl;
                                }
                                else if (strShortCutar_AF_rphotograph[intCount].Equals("Shift"))
                                {
                                    Ischecked_AF_photograph_Shift = strShortCutar_AF_rphotograph[intCount] == "Shift" ? true : false;
                                    Temp_Ischecked_AF_photograph_Shift = Ischecked_AF_photograph_Shift;
                                }
                                else
                                {
                                    SelectedShortcut_AF_Photography = strShortCutar_AF_rphotograph[intCount];
                                    Temp_AF_photograph_Number = SelectedShortcut_AF_Photography;

                                }

                            }
                        }


                    }
                }


                // Uses the same format for video recording, except that the Temp_ key field is
                // refreshed after every field past the first, not only after the key field.
                if (IsContainsKey("ShortCut_VideRecording"))
                {
                    if (!(xconfiguration.AppSettings.Settings["ShortCut_VideRecording"].Value.ToString()).Equals(string.Empty))
                    {
                        string[] strShortCutar_VideRecording = xconfiguration.AppSettings.Settings["ShortCut_VideRecording"].Value.ToString().Split('|');
                        if (strShortCutar_VideRecording.Length > 0)
                        {
                            for (int intCount = 0; intCount < strShortCutar_VideRecording.Length; intCount++)
                            {

                                if (intCount == 0)
                                {
                                    Ischecked_VideoRecording = strShortCutar_VideRecording[0].ToString() == "Checked" ? true : false;
                                    Temp_Ischecked_VideoRecording = Ischecked_VideoRecording;
                                }
                                else
                                {
                                    if (strShortCutar_VideRecording[intCount].Equals("Alt"))
                                    {
                                        Ischecked_VideoRecording_Alt = strShortCutar_VideRecording[intCount] == "Alt" ? true : false;
                                        Temp_Ischecked_VideoRecording_Alt = Ischecked_VideoRecording_Alt;
                                    }
                                    else if (strShortCutar_VideRecording[intCount].Equals("Ctrl"))
                                    {
                                        Ischecked_VideoRecording_Ctrl = strShortCutar_VideRecording[intCount] == "Ctrl" ? true : false;
                                        Temp_Ischecked_VideoRecording_Ctrl = Ischecked_VideoRecording_Ctrl;
                                    }
                                    else if (strShortCutar_VideRecording[intCount].Equals("Shift"))
                                    {
                                        Ischecked_VideoRecording_Shift = strShortCutar_VideRecording[intCount] == "Shift" ? true : false;
                                        Temp_Ischecked_VideoRecording_Shift = Ischecked_VideoRecording_Shift;
                                    }
                                    else
                                    {
                                        SelectedShortcut_Videography = strShortCutar_VideRecording[intCount];
                                    }
                                    // Because this runs after modifier fields too,
                                    // Temp_VideoRecording_Number ends equal to
                                    // SelectedShortcut_Videography. With no key field present,
                                    // that is whatever value was there before this call.
                                    Temp_VideoRecording_Number = SelectedShortcut_Videography;
                                }

                            }
                        }


                    }
                }

                // Work to re-asign the shortcut key
            }
            // Keys are derived from the Temp_ number fields, so they reflect the values just
            // parsed. When a setting was missing or empty, they reflect whatever those fields held
            // before.
            KeyValue = GetKey(Temp_photograph_Number, "Photogaphy");
            ModifierValue = GetModifers("Photography");

            AFPhotographyKey = GetKey(Temp_AF_photograph_Number, "AFPhotogaphy");
            AFPhotographyModifiers = GetModifers("AFPhotography");

            // The video key lookup is given an empty tag, where the other two pass a name.
            VideoRecordingKey = GetKey(Temp_VideoRecording_Number, "");
            VideoRecordingModifiers = GetModifers("VideoRecording");
        }

        private void TglBtn_StartMovie_Unchecked(object obj)
        {
            // Unchecking the toggle always asks to stop recording, with no argument.
            StopMovieRecording(null);
        }


        private void TglBtn_StartMovie_Checked(object obj)
        {
            // Recording starts only when the save folder exists. Otherwise the toggle stays
            // checked and nothing is started.
            if (Directory.Exists(TxtBlk_PcSavePath))
            {
                StartMovieRecording(TxtBlk_PcSavePath);
            }
        }

        /// <summary>
        /// Works like ServerLink_Process, but passes "-a" and drops the exit code, so the caller
        /// learns nothing about the outcome. It still blocks until the child exits.
        /// </summary>
        static void StartProcess(string spath)
        {
            ProcessStartInfo start = new ProcessStartInfo();
            start.FileName = spath;
            start.Arguments = "-a";
            start.RedirectStandardOutput = true;
            start.UseShellExecute = false;
            start.CreateNoWindow = true;

            using (Process process = new Process())
            {
                process.StartInfo = start;

                // Start the process
                process.Start();

                // Read the program's output
                process.StandardOutput.ReadToEnd();

                // Wait for process to finish
                process.WaitForExit();

               
            }

        }

        #endregion HTML


        ///////////////////////////////////////////////////- IPTC info & Rotate Image - SRART HERE -/////////////////////////////////////////////
        private void RotateImge_Button2_click(object obj)
        {
             
        }

        private void RotateImge_Button1_click(object obj)
        {
            
        }




        #region Live View and Magnifier
        private void Open_LiveView_Window(object obj)
        {
        }



        private void LiveView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Live view is stopped on the camera first. Only then is the live view control
            // re-enabled and the state change published, so the UI never offers live view while it
            // is still running.
            bellerioManager.StopLiveView();
            IsEnableLiveView = true;
            LiveView_Statechange();

        }


        public System.IntPtr MAIDAllocateMemory(int memory_size)
        {
            // The block is unmanaged and not tracked by the garbage collector, so each pointer
            // returned here must be released once through MAIDDeAllocateMemory. Allocation failure
            // throws OutOfMemoryException.
            return Marshal.AllocHGlobal(memory_size);
        }
        public void MAIDDeAllocateMemory(System.IntPtr memoryPtr)
        {
            // The pointer must come from MAIDAllocateMemory and be freed only once. IntPtr.Zero is
            // ignored.
            Marshal.FreeHGlobal(memoryPtr);
        }

        ///////////////////////////////////////////////////- BATTERY DISPLAy - SIDE PANEL -/////////////////////////////////////////////

        private void BatteryTimer_Elapsed(object sender, ElapsedEventArgs e)
        {

            // A System.Timers.Timer raises Elapsed on a thread-pool thread unless a
            // SynchronizingObject is set, so the battery refresh may run off the UI thread.
            LoadBatteryLevel(null);
        }
        ///////////////////////////////////////////////////- W-WHITEBALNCE - SRART HERE -/////////////////////////////////////////////


        void timer_Tick_ColorTemp(object sender, EventArgs e)
        {
            // Applies the slider value current at the tick, then stops the timer, so each start of
            // the timer applies the value once.
            Slider_ColorTempreature_ValueChanged(Slider_ColorTemperature_Value);
            BrokenSliderColorTempTimer.Stop();
        }


        void timer_Tick_ColorGM(object sender, EventArgs e)
        {
            // The GM slider value is used directly as an index into WBColorArr without the clamp
            // the ISO and exposure ticks use, so it must already lie within the array.
            Slider_ColorTempreatureGM_ValueChanged(WBColorArr[Slider_ColorTemperatureGM_Value]);
            BrokenSliderColorGMTimer.Stop();
        }


        void timer_Tick_ISO(object sender, EventArgs e)
        {

            // The timer is stopped first, so an exception in the steps below does not make it fire
            // again.
            BrokenSliderISOTimer.Stop();
            string[] optionListInfo;
            // The option list is fetched fresh from the camera so the clamp below uses the
            // camera's current range.
            bellerioManager.GetCapability(out CurrentIndex, out optionListInfo, "ISO");
            // The tag is read as "name:number" and the text after the first colon is used. For
            // example, "ISO:7" gives 7. A tag with no colon throws on the index, and non-numeric
            // text makes Convert.ToInt32 throw.
            var toolTipValue = BrokenSliderISOTimer.Tag.ToString().Split(':')[1];
            // Setting the backing field and raising the change by name moves the bound slider to
            // the clamped value without assigning the property. For example, 12 with ten options
            // becomes 9.
            _Slider_ISO_Value = ValidateSilderValue(optionListInfo, Convert.ToInt32(toolTipValue));
            raisePropertyChange("Slider_ISO_Value");
            // The camera receives the clamped value read back through the property, so the slider
            // and the camera agree.
            Slider_ISO_ValueChanged(Slider_ISO_Value);
            UpdatestatusMessage();
        }

        void timer_Tick_Exposure(object sender, EventArgs e)
        {
            // Follows the same order as the ISO tick: stop, read the camera's options, clamp the
            // tag value, notify the slider, apply, then refresh the status text.
            BrokenSliderExposureTimer.Stop();
            string[] optionListInfo;
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out optionListInfo, "ExposureComp");
            var toolTipValue = BrokenSliderExposureTimer.Tag.ToString().Split(':')[1];

            // With a null option list, the tag value is used unclamped.
            _Slider_ExposureAdj = ValidateSilderValue(optionListInfo, Convert.ToInt32(toolTipValue));

            raisePropertyChange("Slider_ExposureAdj");


            Slider_Exposure_ValueChanged(Slider_ExposureAdj);

            UpdatestatusMessage();
        }


        /// <summary>
        /// This and the command properties that follow only store and return a backing field, with
        /// no change notification. A command must therefore be assigned before the view binds to
        /// it, because a later assignment is not seen by existing bindings.
        /// </summary>
        public ICommand cmd_SaveMediaSelectPanel_Checked
        {
            get
            {
                return _cmd_SaveMediaSelectPanel_Checked;
            }

            set
            {
                _cmd_SaveMediaSelectPanel_Checked = value;
            }
        }

        public ICommand cmd_SaveMediaSelectPanel_Unchecked
        {
            get
            {
                return _cmd_SaveMediaSelectPanel_Unchecked;
            }

            set
            {
                _cmd_SaveMediaSelectPanel_Unchecked = value;
            }
        }

        public ICommand Cmd_btn_Close_SaveMediaSelectPanel_Click
        {
            get
            {
                return _Cmd_btn_Close_SaveMediaSelectPanel_Click;
            }

            set
            {
                _Cmd_btn_Close_SaveMediaSelectPanel_Click = value;
            }
        }

        public ICommand cmd_btn_PC_Checked
        {
            get
            {
                return _cmd_btn_PC_Checked;
            }

            set
            {
                _cmd_btn_PC_Checked = value;
            }
        }

        public ICommand cmd_btn_Card_Checked
        {
            get
            {
                return _cmd_btn_Card_Checked;
            }

            set
            {
                _cmd_btn_Card_Checked = value;
            }
        }

        public ICommand cmd_btn_PC_Card_Checked
        {
            get
            {
                return _cmd_btn_PC_Card_Checked;
            }

            set
            {
                _cmd_btn_PC_Card_Checked = value;
            }
        }
        public ICommand cmd_PcCameraMode_Checked
        {
            get
            {
                return _cmd_PcCameraMode_Checked;
            }

            set
            {
                _cmd_PcCameraMode_Checked = value;
            }
        }

        public ICommand cmd_PcCameraMode_Unchecked
        {
            get
            {
                return _cmd_PcCameraMode_Unchecked;
            }

            set
            {
                _cmd_PcCameraMode_Unchecked = value;
            }
        }

        /// <summary>
        /// Like the other command properties, this holds whatever command is assigned elsewhere,
        /// and it is null until then.
        /// </summary>
        public ICommand cmd_CameraModeChange_Shortcutkey
        {
            get
            {
                return _cmd_CameraModeChange_Shortcutkey;
            }

            set
            {
                _cmd_CameraModeChange_Shortcutkey = value;
            }
        }

        public ICommand Cmd_TglBtn_Camera_Checked
        {
            get
            {
                return _Cmd_TglBtn_Camera_Checked;
            }

            set
            {
                _Cmd_TglBtn_Camera_Checked = value;
            }
        }

        public ICommand Cmd_TglBtn_Camera_UnChecked
        {
            get
            {
                return _Cmd_TglBtn_Camera_UnChecked;
            }

            set
            {
                _Cmd_TglBtn_Camera_UnChecked = value;
            }
        }

        public ICommand Cmd_AfMouseEnter
        {
            get
            {
                return _Cmd_AfMouseEnter;
            }

            set
            {
                _Cmd_AfMouseEnter = value;
            }
        }

        public ICommand Cmd_AfMouseLeave
        {
            get
            {
                return _Cmd_AfMouseLeave;
            }

            set
            {
                _Cmd_AfMouseLeave = value;
            }
        }

        public ICommand Cmd_AfMouseDown
        {
            get
            {
                return _Cmd_AfMouseDown;
            }

            set
            {
                _Cmd_AfMouseDown = value;
            }
        }

        public ICommand Cmd_AfMouseUp
        {
            get
            {
                return _Cmd_AfMouseUp;
            }

            set
            {
                _Cmd_AfMouseUp = value;
            }
        }

        public ICommand Cmd_AfKeyDown
        {
            get
            {
                return _Cmd_AfKeyDown;
            }

            set
            {
                _Cmd_AfKeyDown = value;
            }
        }

        public ICommand Cmd_TglBtn_Close_CameraPanel
        {
            get
            {
                return _Cmd_TglBtn_Close_CameraPanel;
            }

            set
            {
                _Cmd_TglBtn_Close_CameraPanel = value;
            }
        }

       

        public ICommand Cmd_TglBtn_Checked
        {
            get
            {
                return _Cmd_TglBtn_Checked;
            }

            set
            {
                _Cmd_TglBtn_Checked = value;
            }
        }
        public ICommand Cmd_TglBtn_Unchecked
        {
            get
            {
                return _Cmd_TglBtn_Unchecked;
            }

            set
            {
                _Cmd_TglBtn_Unchecked = value;
            }
        }
       
        public ICommand Cmd_btn_Close_Click
        {
            get
            {
                return _Cmd_btn_Close_Click;
            }

            set
            {
                _Cmd_btn_Close_Click = value;
            }
        } 
        
        public ICommand Cmd_Window_Closed
        {
            get
            {
                return _Cmd_Window_Closed;
            }

            set
            {
                _Cmd_Window_Closed = value;
            }
        } 
        
        public ICommand Cmd_LiveViewWindow_Closed
        {
            get
            {
                return _Cmd_LiveViewWindow_Closed;
            }

            set
            {
                _Cmd_LiveViewWindow_Closed = value;
            }
        }


        

        public ICommand Cmd_Btn_PathSeleter_Click
        {
            get
            {
                return _Cmd_Btn_PathSeleter_Click;
            }

            set
            {
                _Cmd_Btn_PathSeleter_Click = value;
            }
        }

        

        public ICommand Cmd_RdiBtn_Flourscent_Checked
        {
            get
            {
                return _Cmd_RdiBtn_Flourscent_Checked;
            }

            set
            {
                _Cmd_RdiBtn_Flourscent_Checked = value;
            }
        }

       

        public ICommand Cmd_TglBtn_Mode_Checked
        {
            get
            {
                return _Cmd_TglBtn_Mode_Checked;
            }

            set
            {
                _Cmd_TglBtn_Mode_Checked = value;
            }
        }

        public ICommand Cmd_TglBtn_Mode_Unchecked
        {
            get
            {
                return _Cmd_TglBtn_Mode_Unchecked;
            }

            set
            {
                _Cmd_TglBtn_Mode_Unchecked = value;
            }
        }

        public ICommand Cmd_RdiBtn_Mode_Pressed
        {
            get
            {
                return _Cmd_RdiBtn_Mode_Pressed;
            }

            set
            {
                _Cmd_RdiBtn_Mode_Pressed = value;
            }
        }

        public ICommand Cmd_RdiBtn_Mode_UnChecked
        {
            get
            {
                return _Cmd_RdiBtn_Mode_UnChecked;
            }

            set
            {
                _Cmd_RdiBtn_Mode_UnChecked = value;
            }
        }

        public ICommand Cmd_RdiBtn_Mode_Checked
        {
            get
            {
                return _Cmd_RdiBtn_Mode_Checked;
            }

            set
            {
                _Cmd_RdiBtn_Mode_Checked = value;
            }
        }

        public ICommand Cmd_btn_Close_ModePanel_Click
        {
            get
            {
                return _Cmd_btn_Close_ModePanel_Click;
            }

            set
            {
                _Cmd_btn_Close_ModePanel_Click = value;
            }
        }


        public ICommand Cmd_TglBtn_StartMovie_Checked
        {
            get
            {
                return _Cmd_TglBtn_StartMovie_Checked;
            }

            set
            {
                _Cmd_TglBtn_StartMovie_Checked = value;
            }
        }
        public ICommand Cmd_TglBtn_StartMovie_Unchecked
        {
            get
            {
                return _Cmd_TglBtn_StartMovie_Unchecked;
            }

            set
            {
                _Cmd_TglBtn_StartMovie_Unchecked = value;
            }
        }

       


        public ICommand Cmd_TglBtn_ShutterSpeed_Checked
        {
            get
            {
                return _Cmd_TglBtn_ShutterSpeed_Checked;
            }

            set
            {
                _Cmd_TglBtn_ShutterSpeed_Checked = value;
            }
        }

        public ICommand Cmd_TglBtn_ShutterSpeed_Unchecked
        {
            get
            {
                return _Cmd_TglBtn_ShutterSpeed_Unchecked;
            }

            set
            {
                _Cmd_TglBtn_ShutterSpeed_Unchecked = value;
            }
        }

        public ICommand Cmd_TglBtn_ShutterSpeed_Click
        {
            get
            {
                return _Cmd_TglBtn_ShutterSpeed_Click;
            }

            set
            {
                _Cmd_TglBtn_ShutterSpeed_Click = value;
            }
        }

        public ICommand Cmd_Btn_ShutterSpeed1_Click
        {
            get
            {
                return _Cmd_Btn_ShutterSpeed1_Click;
            }

            set
            {
                _Cmd_Btn_ShutterSpeed1_Click = value;
            }
        }

        public ICommand Cmd_Btn_ShutterSpeed2_Click
        {
            get
            {
                return _Cmd_Btn_ShutterSpeed2_Click;
            }

            set
            {
                _Cmd_Btn_ShutterSpeed2_Click = value;
            }
        }

        public ICommand Cmd_Btn_ShutterSpeed3_Click
        {
            get
            {
                return _Cmd_Btn_ShutterSpeed3_Click;
            }

            set
            {
                _Cmd_Btn_ShutterSpeed3_Click = value;
            }
        }

        public ICommand Cmd_Btn_ShutterSpeed4_Click
        {
            get
            {
                return _Cmd_Btn_ShutterSpeed4_Click;
            }

            set
            {
                _Cmd_Btn_ShutterSpeed4_Click = value;
            }
        }

        

        public ICommand Cmd_btn_Close_ShutterSpeedPanel_Click
        {
            get
            {
                return _Cmd_btn_Close_ShutterSpeedPanel_Click;
            }

            set
            {
                _Cmd_btn_Close_ShutterSpeedPanel_Click = value;
            }
        }

        public ICommand Cmd_Btn_DisconnectButton_Click
        {
            get
            {
                return _Cmd_Btn_DisconnectButton_Click;
            }

            set
            {
                _Cmd_Btn_DisconnectButton_Click = value;
            }
        }

        public ICommand Cmd_Chk_Bulb_Checked
        {
            get
            {
                return _Cmd_Chk_Bulb_Checked;
            }

            set
            {
                _Cmd_Chk_Bulb_Checked = value;
            }
        }

        public ICommand Cmd_Window_Loaded
        {
            get
            {
                return _Cmd_Window_Loaded;
            }

            set
            {
                _Cmd_Window_Loaded = value;
            }
        }

        public ICommand Cmd_TglBtn_Aperture_Checked
        {
            get
            {
                return _Cmd_TglBtn_Aperture_Checked;
            }

            set
            {
                _Cmd_TglBtn_Aperture_Checked = value;
            }
        }

        public ICommand Cmd_TglBtn_Aperture_Unchecked
        {
            get
            {
                return _Cmd_TglBtn_Aperture_Unchecked;
            }

            set
            {
                _Cmd_TglBtn_Aperture_Unchecked = value;
            }
        }

        public ICommand Cmd_TglBtn_ISO_Checked
        {
            get
            {
                return _Cmd_TglBtn_ISO_Checked;
            }

            set
            {
                _Cmd_TglBtn_ISO_Checked = value;
            }
        }

        public ICommand Cmd_TglBtn_ISO_Unchecked
        {
            get
            {
                return _Cmd_TglBtn_ISO_Unchecked;
            }

            set
            {
                _Cmd_TglBtn_ISO_Unchecked = value;
            }
        }

        public ICommand Cmd_ChkBox_ISO_Checked
        {
            get
            {
                return _Cmd_ChkBox_ISO_Checked;
            }

            set
            {
                _Cmd_ChkBox_ISO_Checked = value;
            }
        } 

        public ICommand Cmd_ChkBox_ISO_UnChecked
        {
            get
            {
                return _Cmd_ChkBox_ISO_UnChecked;
            }

            set
            {
                _Cmd_ChkBox_ISO_UnChecked = value;
            }
        }

        public ICommand Cmd_Btn_Apeture1_Click
        {
            get
            {
                return _Cmd_Btn_Apeture1_Click;
            }

            set
            {
                _Cmd_Btn_Apeture1_Click = value;
            }
        }

        public ICommand Cmd_Btn_ISO1_Click
        {
            get
            {
                return _Cmd_Btn_ISO1_Click;
            }

            set
            {
                _Cmd_Btn_ISO1_Click = value;
            }
        }

        public ICommand Cmd_Btn_ISO2_Click
        {
            get
            {
                return _Cmd_Btn_ISO2_Click;
            }

            set
            {
                _Cmd_Btn_ISO2_Click = value;
            }
        } 
        
        public ICommand Cmd_Btn_ISO3_Click
        {
            get
            {
                return _Cmd_Btn_ISO3_Click;
            }

            set
            {
                _Cmd_Btn_ISO3_Click = value;
            }
        }

        public ICommand Cmd_Btn_ISO4_Click
        {
            get
            {
                return _Cmd_Btn_ISO4_Click;
            }

            set
            {
                _Cmd_Btn_ISO4_Click = value;
            }
        }

        public ICommand Cmd_Btn_Apeture2_Click
        {
            get
            {
                return _Cmd_Btn_Apeture2_Click;
            }

            set
            {
                _Cmd_Btn_Apeture2_Click = value;
            }
        }

        public ICommand Cmd_Btn_Apeture3_Click
        {
            get
            {
                return _Cmd_Btn_Apeture3_Click;
            }

            set
            {
                _Cmd_Btn_Apeture3_Click = value;
            }
        }

        public ICommand Cmd_Btn_Apeture4_Click
        {
            get
            {
                return _Cmd_Btn_Apeture4_Click;
            }

            set
            {
                _Cmd_Btn_Apeture4_Click = value;
            }
        }

        public ICommand Cmd_btn_Close_Apeture_Panel_Click
        {
            get
            {
                return _Cmd_btn_Close_Apeture_Panel_Click;
            }

            set
            {
                _Cmd_btn_Close_Apeture_Panel_Click = value;
            }
        }

        public ICommand Cmd_btn_Close_ISO_Panel_Click
        {
            get
            {
                return _Cmd_btn_Close_ISO_Panel_Click;
            }

            set
            {
                _Cmd_btn_Close_ISO_Panel_Click = value;
            }
        }

        public ICommand Cmd_Btn_BlubMinuteUp_Click
        {
            get
            {
                return _Cmd_Btn_BlubMinuteUp_Click;
            }

            set
            {
                _Cmd_Btn_BlubMinuteUp_Click = value;
            }
        }

        public ICommand Cmd_Btn_BlubMinuteDown_Click
        {
            get
            {
                return _Cmd_Btn_BlubMinuteDown_Click;
            }

            set
            {
                _Cmd_Btn_BlubMinuteDown_Click = value;
            }
        }

        public ICommand Cmd_Btn_BlubSecondDown_Click
        {
            get
            {
                return _Cmd_Btn_BlubSecondDown_Click;
            }

            set
            {
                _Cmd_Btn_BlubSecondDown_Click = value;
            }
        }

        public ICommand Cmd_Btn_BlubSecondUp_Click
        {
            get
            {
                return _Cmd_Btn_BlubSecondUp_Click;
            }

            set
            {
                _Cmd_Btn_BlubSecondUp_Click = value;
            }
        }

        public ICommand Cmd_Btn_Release_Click
        {
            get
            {
                return _Cmd_Btn_Release_Click;
            }

            set
            {
                _Cmd_Btn_Release_Click = value;
            }
        } 

        public ICommand Cmd_Btn_Stop_Click
        {
            get
            {
                return _Cmd_Btn_Stop_Click;
            }

            set
            {
                _Cmd_Btn_Stop_Click = value;
            }
        }

        #region MENU - UNDO REDO

        /// <summary>
        /// create a UNDO data object, invoke the undo command function inside the undo data object
        /// </summary>
        public ICommand UndoCommand => new DelegateCommand(Undo);

        /// <summary>
        /// create a REDO data object , invoke the redo command function inside the REDO data object
        /// </summary>
        public ICommand RedoCommand => new DelegateCommand(Redo);

        /// <summary>
        /// Read by the fluorescent handler to skip registering undo actions while a change is being
        /// replayed. It raises no notification, so it is for code, not bindings.
        /// </summary>
        public bool ActionUndoRedo
        {
            get
            {
                return _ActionUndoRedo;
            }

            set
            {
                _ActionUndoRedo = value;
            }
        }

        /// <summary>
        /// A plain flag with no notification, so bound controls do not see changes to it.
        /// </summary>
        public bool AllowRegister
        {
            get
            {
                return _AllowRegister;
            }

            set
            {
                _AllowRegister = value;
            }
        }

        public bool IsDragged
        {
            get
            {
                return _IsDragged;
            }

            set
            {
                _IsDragged = value;
            }
        } 

        public bool SkipRename
        {
            get
            {
                return _SkipRename;
            }

            set
            {
                _SkipRename = value;
            }
        }

        #endregion
        public ICommand Cmd_btn_OpenCloseButton_Click
        {
            get
            {
                return _Cmd_btn_OpenCloseButton_Click;
            }

            set
            {
                _Cmd_btn_OpenCloseButton_Click = value;
            }
        }

        public ICommand Cmd_btn_SoundButton_Click
        {
            get
            {
                return _Cmd_btn_SoundButton_Click;
            }

            set
            {
                _Cmd_btn_SoundButton_Click = value;
            }
        }

        public ICommand Cmd_btn_MuteButton_Click
        {
            get
            {
                return _Cmd_btn_MuteButton_Click;
            }

            set
            {
                _Cmd_btn_MuteButton_Click = value;
            }
        }

        public ICommand Cmd_MenuItem_Checked
        {
            get
            {
                return _Cmd_MenuItem_Checked;
            }

            set
            {
                _Cmd_MenuItem_Checked = value;
            }
        }

        public ICommand Cmd_Env_OKbutton_Click
        {
            get
            {
                return _Cmd_Env_OKbutton_Click;
            }

            set
            {
                _Cmd_Env_OKbutton_Click = value;
            }
        }

        /// <summary>
        /// Holds the command for the settings window's cancel button. UpdateSuppression calls the
        /// handler directly, not through this command, when recording starts.
        /// </summary>
        public ICommand Cmd_Env_CancelButton_Click
        {
            get
            {
                return _Cmd_Env_CancelButton_Click;
            }

            set
            {
                _Cmd_Env_CancelButton_Click = value;
            }
        }

        #endregion OR-NKMAIDCapability_ExposureComp
    }
}
