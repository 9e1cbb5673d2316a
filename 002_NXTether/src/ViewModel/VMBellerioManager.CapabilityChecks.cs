/*
 * Keeps the camera toolbar in step with what the connected camera currently allows, and supplies
 * the vector icons and white balance entries the view binds to. Each Check method runs on the WPF
 * dispatcher, asks bellerioManager whether a capability can be set, and then updates the matching
 * IsEnabled_ and Ischecked_ toggle properties. When a capability can no longer be set, it also
 * hands the related settings panel's visibility to ClosesettingWindow. Several checks switch to a
 * movie-specific capability when live view is in movie mode. They read that mode at call time, so
 * a result holds only until the mode changes. WBModeBinding rebuilds WBModeList from a list of
 * mode names and uses GetWBModeText for the text labels.
 */
using Microsoft.Win32;
using NXTether.Model;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using Image = System.Windows.Controls.Image;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Maps a mode name to the vector path for its icon. Matching is exact and case-sensitive,
        /// and any name not listed, including null, goes to the default case. The geometry is built
        /// inside Dispatcher.Invoke, so a caller on a worker thread blocks until the UI thread has
        /// parsed it, then receives the value the Func returns.
        /// </summary>
        public Geometry GetModeIconFromModeName(string modeName)
        {
            // Starts empty, but every switch branch assigns it before the return, so
            // Geometry.Empty is never what the caller gets.
            Geometry iconGeometry = Geometry.Empty;
            return Application.Current.Dispatcher.Invoke(new Func<Geometry>(() =>
            {
                switch (modeName)
                {
                    // Each case parses a fixed path-markup string with Geometry.Parse, so the icon
                    // is built anew on every call rather than cached.
                    case "P":
                        iconGeometry = Geometry.Parse("M18 8.5C18 5 15.771 0 9 0L0 0L0 28L5 28L5 17L10 17C16.104 17 18 12 18 8.5M13 8.5C13 11 12 13 8 13L5 13L5 4L8 4C12 4 13 6 13 8.5");
                        break;
                    case "A":
                        iconGeometry = Geometry.Parse("M0 28L11 0L15.001 0L26 28L20 28L18 22L8 22L6.001 28L0 28ZM17 18L13 7L9 18L17 18Z");
                        break;
                    case "S":
                        iconGeometry = Geometry.Parse("M16.456 1.75C16.456 1.75 12.632 0 8.5 0C4.369 0 0 1.774 0 7C0 10.971 3.288 13.7 6 14.875C8.713 16.05 12.992 18.314 12.992 20C12.992 22.287 12.298 23.5 8 23.5C2.704 23.5 0 22 0 22L0 26.5C0 26.5 4.974 28 8 28C13.484 28 18 25.188 18 21C18 17.345 14.403 14.22 10.394 12.25C7.372 10.766 5 9.698 5 7C5 5.274 6.783 4.5 8.5 4.5C12.482 4.5 15.587 6.018 15.59 6L16.456 1.75Z");
                        break;
                    case "M":
                        iconGeometry = Geometry.Parse("M22.5 0L14 22.999L5.5 0L0 0L0 28L5 28L5 12L11 28L17 28L23 12L23 28L28 28L28 0L22.5 0Z");
                        break;
                    case "Auto":
                        iconGeometry = Geometry.Parse("M8 12L6.222 12L5.556 9L2.445 9L1.778 12L0 12L2.667 0L5.334 0L8 12ZM15.8887 8.308C15.8887 8.308 16.1117 12 12.5557 12C9.0007 12 9.1127 8.308 9.1127 8.308L9.1127 0L10.8897 0L10.8897 8.308C10.8897 8.308 10.7787 9.995 12.5557 9.995C14.3337 9.995 13.9987 8.308 13.9987 8.308L13.9987 0L15.8887 0L15.8887 8.308ZM19 12L21 12L21 2L23 2L23 0L17 0L17 2L19 2L19 12ZM23.8887 5.539C23.8887 5.539 23.8887 0 27.4447 0C30.9997 0 30.9997 6.461 30.9997 6.461C30.9997 6.461 30.9997 12 27.4447 12C23.8887 12 23.8887 5.539 23.8887 5.539ZM2.88867 7L3.99967 2L5.11167 7L2.88867 7ZM27.4446 9.99488C25.6666 9.99488 25.9456 7.38488 25.9456 7.38488L25.9456 4.61488C25.9456 4.61488 25.6666 2.00488 27.4446 2.00488C29.2216 2.00488 28.9986 4.61488 28.9986 4.61488L28.9986 7.38488C28.9986 7.38488 29.2216 9.99488 27.4446 9.99488ZM21.572 18.028L27.143 18.028C27.143 18.028 29 18.028 29 19.923L29 30.105C29 30.105 29 32 27.143 32L4.857 32C4.857 32 3 32 3 30.105L3 19.923C3 19.923 3 18.028 4.857 18.028L10.429 18.028C10.429 18.028 11.357 14 13.215 14L18.786 14C20.643 14 21.572 18.028 21.572 18.028ZM16 29C13.239 29 11 26.762 11 24C11 21.239 13.239 19 16 19C18.762 19 21 21.239 21 24C21 26.762 18.762 29 16 29Z");
                        break;
                    case "Scene":
                        iconGeometry = Geometry.Parse("M8.23828 11.1055Q7.03125 12.1484 4.82813 12.1484Q2.57813 12.1484 1.28906 11.1211Q0 10.0938 0 8.29688L2.29688 8.29688Q2.40625 9.08594 2.72656 9.47656Q3.3125 10.1875 4.73438 10.1875Q5.58594 10.1875 6.11719 10Q7.125 9.64062 7.125 8.66406Q7.125 8.09375 6.625 7.78125C6.29167 7.57813 5.76823 7.39844 5.05469 7.24219L3.83594 6.96875C2.63802 6.69792 1.8099 6.40365 1.35156 6.08594Q0.1875 5.28906 0.1875 3.59375Q0.1875 2.04688 1.3125 1.02344Q2.4375 0 4.61719 0Q6.4375 0 7.72266 0.964844Q9.00781 1.92969 9.07031 3.76563L6.75781 3.76563Q6.69531 2.72656 5.85156 2.28906Q5.28906 2 4.45313 2Q3.52344 2 2.96875 2.375Q2.41406 2.75 2.41406 3.42188Q2.41406 4.03906 2.96094 4.34375Q3.3125 4.54688 4.46094 4.82031L6.44531 5.29688Q7.75 5.60938 8.41406 6.13281Q9.44531 6.94531 9.44531 8.48438Q9.44531 10.0625 8.23828 11.1055ZM16.0547 12.1719Q18.0625 12.1719 19.3477 10.9922C20.2044 10.2057 20.737 9.1849 20.9453 7.92969L18.5625 7.92969Q18.3203 8.82031 17.9531 9.26563C17.5104 9.81771 16.8672 10.0938 16.0234 10.0938Q14.7891 10.0938 13.9883 9.12891Q13.1875 8.16406 13.1875 6.22656Q13.1875 4.28906 13.9453 3.23047Q14.7031 2.17188 16.0156 2.17188Q17.3047 2.17188 17.9609 2.92188C18.2057 3.20313 18.4063 3.61979 18.5625 4.17188L20.9688 4.17188Q20.9141 3.09375 20.1719 2.02344Q18.8281 0.117188 15.9219 0.117188Q13.75 0.117188 12.3438 1.53906Q10.7266 3.17188 10.7266 6.1875Q10.7266 8.97656 12.1484 10.5781Q13.5703 12.1719 16.0547 12.1719ZM31.5781 9.78125L31.5781 11.8516L22.8516 11.8516L22.8516 0.335938L31.2969 0.335938L31.2969 2.375L25.2031 2.375L25.2031 4.82031L30.7969 4.82031L30.7969 6.82031L25.2031 6.82031L25.2031 9.78125L31.5781 9.78125ZM35.6563 11.8516L35.6563 3.67188L40.3594 11.8516L42.7656 11.8516L42.7656 0.335938L40.5234 0.335938L40.5234 8.375L35.9375 0.335938L33.4141 0.335938L33.4141 11.8516L35.6563 11.8516ZM53.8047 9.78125L53.8047 11.8516L45.0781 11.8516L45.0781 0.335938L53.5234 0.335938L53.5234 2.375L47.4297 2.375L47.4297 4.82031L53.0234 4.82031L53.0234 6.82031L47.4297 6.82031L47.4297 9.78125L53.8047 9.78125Z");
                        break;
                    case "U1":
                        iconGeometry = Geometry.Parse("M11 10.217L11 0L15 0L15 11.307C15 16.048 12.396 18 8 18L7 18C2.604 18 0 16.048 0 11.307L0 0L4 0L4 10.217C4 13.233 4.917 15 7.5 15C10.083 15 11 13.233 11 10.217ZM18 4L23 0L27 0L27 18L23 18L23 4.1L19.999 6.5L18 4Z");
                        break;
                    case "U2":
                        iconGeometry = Geometry.Parse("M11 10.217L11 0L15 0L15 11.307C15 16.048 12.396 18 8 18L7 18C2.604 18 0 16.048 0 11.307L0 0L4 0L4 10.217C4 13.233 4.917 15 7.5 15C10.083 15 11 13.233 11 10.217ZM30 15L30 18L18 18L18 15C19.69 13.362 26 8.328 26 5C26 3.336 24.482 3 23 3C21.466 3 20 4 19 5L18.5 2C19.5 1 21.654 0 23.5 0C26.958 0 29.5 1.438 29.5 5C29.5 8.848 25.464 12.088 22.5 15L30 15Z");
                        break;
                    case "U3":
                        iconGeometry = Geometry.Parse("M11 10.217L11 0L15 0L15 11.307C15 16.048 12.396 18 8 18L7 18C2.604 18 0 16.048 0 11.307L0 0L4 0L4 10.217C4 13.233 4.917 15 7.5 15C10.083 15 11 13.233 11 10.217ZM30 13C30 17.139 25.974 18 22.88 18C21.253 18 19.387 17.801 18 17.427L18.213 14.46C19.493 14.934 21.033 15 22.5 15C24.047 15 26 14.271 26 12.5C26 11 24.373 10 22 10L20 10L20 7L22 7C24.507 7 26 6.521 26 5C26 4 24.68 3 23 3C21.533 3 20.107 3.066 18.8 3.665L18.587 0.873C20.08 0.324 21.866 0 23.787 0C26.08 0 30 0.785 30 4.5C30 6.868 28.347 7.953 26.453 8.626L26.453 8.676C28.827 8.975 30 10.881 30 13Z");
                        break;
                    case "U4":
                        // This icon is assembled from two separately parsed pieces instead of one
                        // string, and the pieces are joined below.
                        Geometry geometry1 = Geometry.Parse("M11 0L11 10.217C11 13.233 10.083 15 7.5 15C4.917 15 4 13.233 4 10.217L4 0L0 0L0 11.307C0 16.048 2.604 18 7 18L8 18C12.396 18 15 16.048 15 11.307L15 0L11 0Z");
                        // Clone returns a modifiable copy, so a Transform can be assigned to it
                        // without touching the parsed original.
                        Geometry geometry2 = Geometry.Parse("M8.97559 18L12.6318 18L12.6318 14.6357L15.0186 14.6357L15.0186 11.5635L12.6318 11.5635L12.6318 0L7.24902 0C4.81152 3.75781 2.32324 7.50098 0 11.627L0 14.6357L8.97559 14.6357L8.97559 18ZM3.45313 11.665L3.45313 11.4619C5.10352 8.50391 7.07129 5.63672 8.84863 2.90723L9.05176 2.90723L9.05176 11.665L3.45313 11.665Z").Clone();
                        // Shifts the second piece 17 units along x with no vertical move. Without
                        // the shift, both pieces would start at the same origin and overlap.
                        geometry2.Transform =(Transform) new TranslateTransform(17.0, 0.0);
                        // Union merges the two outlines into one geometry. The null argument adds
                        // no extra transform to the result, while geometry2 keeps its own offset.
                        iconGeometry = Geometry.Combine(geometry1, geometry2, GeometryCombineMode.Union, null);
                        break;
                    case "Effects":
                        iconGeometry = Geometry.Parse("M39.9424 10.5479Q41.6992 10.5479 42.8237 9.51563C43.5734 8.82747 44.0394 7.93425 44.2217 6.83594L42.1367 6.83594Q41.9248 7.61523 41.6035 8.00488C41.2161 8.48796 40.6533 8.72949 39.915 8.72949C39.195 8.72949 38.6014 8.44808 38.1343 7.88525C37.6672 7.32243 37.4336 6.47591 37.4336 5.3457C37.4336 4.21549 37.6546 3.34163 38.0967 2.72412C38.5387 2.10661 39.1426 1.79785 39.9082 1.79785Q41.0361 1.79785 41.6104 2.4541C41.8245 2.7002 42 3.06478 42.1367 3.54785L44.2422 3.54785Q44.1943 2.60449 43.5449 1.66797Q42.3691 0 39.8262 0C38.5592 0 37.5156 0.414714 36.6953 1.24414Q35.2803 2.67285 35.2803 5.31152C35.2803 6.93848 35.695 8.21908 36.5244 9.15332Q37.7686 10.5479 39.9424 10.5479ZM7.63574 10.2676L7.63574 8.45605L2.05762 8.45605L2.05762 5.86523L6.95215 5.86523L6.95215 4.11523L2.05762 4.11523L2.05762 1.97559L7.38965 1.97559L7.38965 0.191406L0 0.191406L0 10.2676L7.63574 10.2676ZM34.0771 8.45605L34.0771 10.2676L26.4414 10.2676L26.4414 0.191406L33.8311 0.191406L33.8311 1.97559L28.499 1.97559L28.499 4.11523L33.3936 4.11523L33.3936 5.86523L28.499 5.86523L28.499 8.45605L34.0771 8.45605ZM50.1348 1.97559L50.1348 10.2676L48.0156 10.2676L48.0156 1.97559L44.9873 1.97559L44.9873 0.191406L53.1494 0.191406L53.1494 1.97559L50.1348 1.97559ZM11.3682 6.04297L11.3682 10.2676L9.27637 10.2676L9.27637 0.205078L16.4199 0.205078L16.4199 1.97559L11.3682 1.97559L11.3682 4.29297L15.791 4.29297L15.791 6.04297L11.3682 6.04297ZM19.9199 10.2676L19.9199 6.04297L24.3428 6.04297L24.3428 4.29297L19.9199 4.29297L19.9199 1.97559L24.9717 1.97559L24.9717 0.205078L17.8281 0.205078L17.8281 10.2676L19.9199 10.2676Z");
                        break;
                    // Fallback for any unrecognised or null name, so callers get a parsed geometry
                    // rather than an empty one.
                    default:
                        iconGeometry = Geometry.Parse("M20 10C20 4.47715 15.5228 0 10 0C4.47715 0 0 4.47715 0 10C0 15.5228 4.47715 20 10 20C15.5228 20 20 15.5228 20 10ZM1 10C1 5.02944 5.02944 1 10 1C14.9706 1 19 5.02944 19 10C19 14.9706 14.9706 19 10 19C5.02944 19 1 14.9706 1 10Z");
                        break;
                }
                // Returned from the Func, which Dispatcher.Invoke passes back as the method's
                // result.
                return iconGeometry;
            })
            );
        }
        #region - Check for capability -
        ///<summary>Enables/disables Exposure mode button based on capability
        public void CheckExposureMode(object obj = null)
        {
            // All reads of bellerioManager and all writes to the bound toggle properties happen
            // inside the dispatcher call. The check can therefore be triggered from any thread,
            // and the UI state is updated on the UI thread before this method returns.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Any result other than NoError for the Set operation, not only one particular
                // failure code, counts as not settable.
                if (bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_ExposureMode, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)      // Not settable
                {
                    IsEnabled_TglBtn_Mode = false;
                    Ischecked_TglBtn_Mode = false;
                    // When the dialog exists, its mode panel's current visibility is passed on.
                    // When it has never been created, Hidden is passed, so no null dereference
                    // occurs.
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.ModePanel.Visibility : Visibility.Hidden);
                }
                else
                {
                    // While recording, a settable capability does not re-enable the button. The
                    // enabled flag is left as it was rather than set to false.
                    if (!IsRecording)
                    {
                        IsEnabled_TglBtn_Mode = true;
                    }
                }
            }));
        }

        ///<summary>Enables/disables White Balance mode button based on capability
        public void CheckWBMode(object obj = null)
        {
            // Declared outside the lambda and captured by it, so the photo capability is the
            // default and is replaced only inside the dispatcher call.
            eNkMAIDCapability type = eNkMAIDCapability.kNkMAIDCapability_WBMode;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {                               
                // In movie live view, MovieWBMode is checked instead of WBMode.
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    type = eNkMAIDCapability.kNkMAIDCapability_MovieWBMode;
                }               
                if (bellerioManager.CheckCapability(type, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    IsEnabled_TglBtn_WB = false;
                    Ischecked_TglBtn_WB = false;
                    // Passes the white balance panel's visibility, or Hidden when the dialog is
                    // null, in the same way as the other checks.
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.WBPanel.Visibility : Visibility.Hidden);
                }
                else
                {                    
                    // Same recording rule as the exposure mode button: during recording, enabling
                    // is skipped, not reversed.
                    if (!IsRecording)
                    {
                        IsEnabled_TglBtn_WB = true;
                    }
                }
            }));
        }

        ///<summary>Enables/disables Aperture mode button based on capability
        public void CheckAperture(object obj = null)
        {
            eNkMAIDCapability type = eNkMAIDCapability.kNkMAIDCapability_Aperture;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {                                
                // In movie live view, MovieAperture replaces Aperture, as in the white balance
                // check.
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    type = eNkMAIDCapability.kNkMAIDCapability_MovieAperture;
                }               
                if (bellerioManager.CheckCapability(type, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    IsEnabled_TglBtn_Apeture = false;
                    Ischecked_TglBtn_Apeture = false;
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.ApeturePanel.Visibility : Visibility.Hidden);
                }
                else
                {                                        
                    // Unlike most checks, enabling here depends on IsEnabled_Menu and
                    // Ismovierecordstarted rather than IsRecording. Both must allow it, or the
                    // button keeps its previous enabled state.
                    if (IsEnabled_Menu && Ismovierecordstarted == false)
                    {
                        IsEnabled_TglBtn_Apeture = true;
                    }
                }                
            }));

        }

        ///<summary>Check the capability for FlickerReductionShutterSpeed
        private bool CheckFlickerShutterSpeed()
        {
            // Defaults to false. It is written inside the dispatcher delegate, and
            // Dispatcher.Invoke runs synchronously, so the value is set before the return below.
            bool bret = false;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Only NoError on the Set operation makes the flicker-reduction shutter speed
                // count as settable.
                if (bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_FlickerReductionShutterSpeed, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    bret = false;
                }
                else// Settable
                {
                    bret = true;                  
                }
            }));

            return bret;
        }
        ///<summary>Enables/disables Shutter speed mode button based on capability
        public void CheckShutterSpeed(object obj = null)
        {
            eNkMAIDCapability type = eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {                               
                // In movie live view, MovieShutterSpeed replaces ShutterSpeed. The
                // flicker-reduction capability is checked in either mode.
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    type = eNkMAIDCapability.kNkMAIDCapability_MovieShutterSpeed;
                }               
                // The button is disabled only when both capabilities fail. If the
                // flicker-reduction shutter speed is settable, the && short-circuits: the normal
                // capability is not queried at all, and the else branch runs. The nested
                // CheckFlickerShutterSpeed call goes through Dispatcher.Invoke again, which on the
                // UI thread runs its delegate directly.
                if (CheckFlickerShutterSpeed() == false && bellerioManager.CheckCapability(type, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {                    
                    Ischecked_TglBtn_ShutterSpeed = false;
                    IsEnabled_TglBtn_ShutterSpeed = false;
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.ShutterSpeedPanel.Visibility : Visibility.Hidden);
                }
                else//Settable
                {                    
                    // Enabling also needs ModeImage to be set and the camera to be connected. If
                    // either is missing, the flag is left unchanged.
                    if (ModeImage != null && cameraConnected)
                    {                        
                        IsEnabled_TglBtn_ShutterSpeed = true;
                    }
                }                
            }));
        }

        ///<summary>Enables/disables AE Lock mode button based on capability
        public void CheckAELock(object obj = null)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // The lock-exposure capability has no movie variant here, so the live view mode is
                // not consulted.
                if (bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_LockExposure, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    IsEnabled_TglBtn_AEL = false;
                    Ischecked_TglBtn_AEL = false;
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.AEL_Panel.Visibility : Visibility.Hidden);
                }
                else//Settable
                {
                    // There is no recording or connection guard here: a settable capability always
                    // enables the AE lock button.
                    IsEnabled_TglBtn_AEL = true;
                }
            }));
        }
        ///<summary>Enables/disables Flash Compensation mode button based on capability
        public void CheckFlashComp(object obj = null)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Checks the internal flash compensation capability, again with no movie variant.
                if (bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_InternalFlashComp, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    IsEnabled_TglBtn_LightAdj = false;
                    Ischecked_TglBtn_LightAdj = false;
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.LightAdj_Panel.Visibility : Visibility.Hidden);
                }
                else//Settable
                {
                    // Enabled whenever the capability is settable, as with AE lock.
                    IsEnabled_TglBtn_LightAdj = true;
                }
            }));
        }

        ///<summary>Enables/disables Exposure level adjustment mode button based on capability
        public void CheckExposureComp(object obj = null)
        {
            eNkMAIDCapability type = eNkMAIDCapability.kNkMAIDCapability_ExposureComp;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Unlike the other checks, movie mode is detected here by querying the
                // LiveViewSelector capability directly instead of reading viewMode. The result is
                // kept in the shared getCapResult field.
                getCapResult = bellerioManager.GetCapability(out int size, out string[] i, "LiveViewSelector");
                // Only a successful query that reports a size of exactly 1 switches to
                // MovieExposureComp. A failed query or any other size keeps the photo capability.
                if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && 1 == size)
                {
                    type = eNkMAIDCapability.kNkMAIDCapability_MovieExposureComp;
                }               
                if (bellerioManager.CheckCapability(type, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    IsEnabled_TglBtn_ExposureAdj = false;
                    Ischecked_TglBtn_ExposureAdj = false;
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.ExposureAdj_Panel.Visibility : Visibility.Hidden);
                }
                else
                {                    
                    if (!IsRecording)
                    {
                        IsEnabled_TglBtn_ExposureAdj = true;
                    }
                    // If the settings dialog is open on the exposure adjustment panel, the toggle
                    // is checked again so it matches the visible panel. This runs even during
                    // recording, when the enable step above is skipped.
                    if (sModeDlg != null && sModeDlg.Visibility == Visibility.Visible && sModeDlg.ExposureAdj_Panel.Visibility == Visibility.Visible)
                    {
                        Ischecked_TglBtn_ExposureAdj = true;
                    }
                }               
            }));
        }

        ///<summary>Enables/disables Shooting mode button based on capability
        public void CheckReleaseMode(object obj = null)
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Shooting mode has no movie variant here.
                if (bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_ShootingMode, eNkMAIDCapOperation.kNkMAIDCapOperation_Set) != eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    // Only the enabled flag is cleared. Unlike the other checks, the toggle's
                    // checked state is left as it is when the capability is lost.
                    IsEnabled_TglBtn_ReleaseMode = false;
                    ClosesettingWindow(sModeDlg != null ? sModeDlg.ReleaseMode_Panel.Visibility : Visibility.Hidden);
                }
                else
                {                   
                    // Re-enabled only while a camera is connected. Otherwise the previous state
                    // stays.
                    if (cameraConnected == true)
                    {
                        IsEnabled_TglBtn_ReleaseMode = true;
                    }
                }
            }));
        }

        ///<summary>Re-checks the capability to determine if ISO button is enabled/disabled</summary>
        public void CheckISO(object obj = null)
        {
            // There is no dispatcher call here. The photo and movie ISO capability objects are
            // re-checked in turn, photo first.
            PhotoISOCapability.CheckForCapability();
            MovieISOCapability.CheckForCapability();
        }

        ///<summary>Re-checks the capability to determine if auto ISO button is enabled/disabled</summary>
        public void CheckAutoISO(object obj = null)
        {
            // Same pattern as CheckISO, applied to the auto ISO capability objects.
            PhotoAutoISOCapability.CheckForCapability();
            MovieAutoISOCapability.CheckForCapability();
        }

        ///<summary>Creates white balance images to be bound to the UI
        public void WBModeBinding(string[] WBMode,string currentselection="")
        {
            // The whole rebuild runs on the UI thread, because the bound WBModeList is cleared and
            // refilled in place.
            Application.Current.Dispatcher.Invoke(new Action(delegate ()
            {
                // Clearing first means the list holds only the names passed in this call. An empty
                // WBMode array leaves it empty.
                WBModeList.Clear();

                string strUri_new = "";
                foreach (var item in WBMode)
                {
                    // Removes every whitespace character, not only the ends. A name such as
                    // "Preset 1" becomes "Preset1" and then matches the preset checks and image
                    // file names below.
                    var itemnew = new string(item.Where(c => !char.IsWhiteSpace(c)).ToArray());
                    string currentDir = System.Environment.CurrentDirectory;
                    // strUri is a template whose ImageName placeholder is replaced by the file
                    // name; for "Preset1" that gives WB_Preset1.png.
                    strUri_new = strUri.Replace("ImageName", "WB_" + itemnew.Trim() + ".png");

                    // An entry is selected when currentselection, with any _Black removed, equals
                    // the stripped name; "Auto_Black" and "Auto" both select Auto. A blank
                    // currentselection selects nothing, and currentselection must not be null
                    // because Trim is called on it.
                    if (!string.IsNullOrEmpty(currentselection.Trim()) && currentselection.Replace("_Black", "") == itemnew.Trim())
                    {
                        // The selected entry's image path goes through ConvertWhitetoBlackImage
                        // with true, and the unselected ones below go through it with false.
                        strUri_new = ConvertWhitetoBlackImage(strUri_new, true);
                        // Auto and Preset1 to Preset6 show a text label instead of an image, so
                        // WBName stays empty and WBModeText carries the label from GetWBModeText.
                        if(itemnew == "Auto" || itemnew == "Preset1" || itemnew == "Preset2" || itemnew == "Preset3" || itemnew == "Preset4" || itemnew == "Preset5" || itemnew == "Preset6")
                        {
                            // Selected entries are checked and get black text. The tooltip is
                            // built from the original item, whitespace included.
                            WBModeList.Add(new WBMode
                            {
                                WBName = string.Empty,
                                Ischecked = true,
                                WBToolTipName = GetWBToolTipText(item),
                                WBModeText = GetWBModeText(itemnew),
                                TxtBlk_WBmodeText_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"))
                            });
                        } 
                        else
                        {
                            // Other modes show their image. GetWBModeText returns an empty string
                            // for them, so no text label appears.
                            WBModeList.Add(new WBMode
                            {
                                WBName = strUri_new,
                                Ischecked = true,
                                WBToolTipName = GetWBToolTipText(item),
                                WBModeText = GetWBModeText(itemnew),
                                TxtBlk_WBmodeText_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"))
                            });                            
                        }
                        
                    }
                    else
                    {
                        // Unselected entries use the same layout, but they are unchecked and their
                        // text uses the lighter #C8C8C8 colour.
                        strUri_new = ConvertWhitetoBlackImage(strUri_new, false);
                        if(itemnew == "Auto" || itemnew == "Preset1" || itemnew == "Preset2" || itemnew == "Preset3" || itemnew == "Preset4" || itemnew == "Preset5" || itemnew == "Preset6")
                        {
                            WBModeList.Add(new WBMode
                            {
                                WBName = string.Empty,
                                Ischecked = false,
                                WBToolTipName = GetWBToolTipText(item),
                                WBModeText = GetWBModeText(itemnew),
                                TxtBlk_WBmodeText_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"))
                            });
                        }
                        else
                        {
                            WBModeList.Add(new WBMode
                            {
                                WBName = strUri_new,
                                Ischecked = false,
                                WBToolTipName = GetWBToolTipText(item),
                                WBModeText = GetWBModeText(itemnew),
                                TxtBlk_WBmodeText_fgcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#C8C8C8"))
                            });
                        }                        
                    }

                }
                // One notification is raised after all entries are added, so bindings refresh
                // WBModeList once per rebuild.
                this.raisePropertyChange("WBModeList");

            }));

        }

        /// <summary>
        /// Maps a white balance name to its short label. Both the long name and the label map to
        /// the label, so "Preset3" and "PRE3" both give "PRE3", and applying the method twice gives
        /// the same result. Matching is case-sensitive: "auto", null or any unlisted name gives an
        /// empty string.
        /// </summary>
        private string GetWBModeText(string text)
        {
            if(text == "Auto" || text == "AUTO")
            {
                text = "AUTO";
            }else if(text == "Preset1" || text == "PRE1")
            {
                text = "PRE1";
            }
            else if (text == "Preset2" || text == "PRE2")
            {
                text = "PRE2";
            }
            else if (text == "Preset3" || text == "PRE3")
            {
                text = "PRE3";
            }
            else if (text == "Preset4" || text == "PRE4")
            {
                text = "PRE4";
            }
            else if (text == "Preset5" || text == "PRE5")
            {
                text = "PRE5";
            }
            else if (text == "Preset6" || text == "PRE6")
            {
                text = "PRE6";
            }
            else
            {
                // Returns empty rather than the input, so modes shown as images get no text label
                // in WBModeList.
                text = string.Empty;
            }

            return text;

        }
        #endregion
    }
}
