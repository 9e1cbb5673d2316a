/*
 * Holds the bindable state behind the tethering window's settings and camera-control panels. Most
 * properties store a backing field and call raisePropertyChange so that WPF bindings re-read them.
 * The image-naming properties also call FileNameCreation after every change, so the sample file
 * name is recomputed from the current scheme, separators, formats and digit counts. Several
 * setters first copy the old value into a companion "Current" property, which therefore keeps the
 * value from before the latest assignment. The PC camera mode setter sends the change to the
 * camera before committing it, and the exposure-mode text setter refreshes a chain of dependent
 * displays and controls.
 */
using System;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Timers;
using System.Drawing.Imaging;
using System.Media;
using NXTether.Model;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using Point = System.Drawing.Point;
using Size = System.Windows.Size;
using System.Drawing;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region vars

    /// <summary>
    /// Backing field for the autofocus-during-interval check box. It starts unchecked.
    /// </summary>
    bool _Ischecked_Interval_autofocus = false;
    public bool Ischecked_Interval_autofocus
    {
        get
        {
            return _Ischecked_Interval_autofocus;
        }
        set
        {
            // The setter copies the old value into IsChecked_Interval_AutoFocusCurrent before it
            // stores the new one. For example, going from false to true leaves Current at false,
            // and a second assignment of true then moves Current to true. There is no equality
            // guard, so setting the same value again still shifts it.
            IsChecked_Interval_AutoFocusCurrent = _Ischecked_Interval_autofocus;

            _Ischecked_Interval_autofocus = value;
            raisePropertyChange("Ischecked_Interval_autofocus");

        }
    }

    bool _IsChecked_Interval_AutoFocusCurrent = false;
    /// <summary>
    /// Companion that keeps the autofocus value from before the last assignment. Its setter raises
    /// no change notification, so nothing bound to it refreshes when it changes.
    /// </summary>
    public bool IsChecked_Interval_AutoFocusCurrent
    {
        get
        {
            return _IsChecked_Interval_AutoFocusCurrent;

        }
        set
        {

            _IsChecked_Interval_AutoFocusCurrent = value;

        }
    }

    private string _TxtBlk_SaveMedia;
    /// <summary>
    /// Text naming where captured media is saved. Changing it affects several derived display
    /// properties, and the setter notifies all of them.
    /// </summary>
    public string TxtBlk_SaveMedia
    {
        get
        {
            return _TxtBlk_SaveMedia;
        }
        set
        {
            // Stores the old destination in TxtBlk_SaveMediaCurrent before overwriting it, in the
            // same previous-value pattern as the autofocus flag. There is no equality guard here
            // either.
            TxtBlk_SaveMediaCurrent = _TxtBlk_SaveMedia;

            _TxtBlk_SaveMedia = value;
            raisePropertyChange("TxtBlk_SaveMedia");
            // Raises notifications for properties that are not stored in this setter, so any
            // binding on those names re-queries them after the save media changes.
            raisePropertyChange("SaveMediaDestination");
            raisePropertyChange("RawPcTransferCurrentState");
            raisePropertyChange("RawPcTransferCurrentState");
            raisePropertyChange("IsCard");
            raisePropertyChange("HideIndicator");
            raisePropertyChange("ShowLongStatus");
        }
    }

    private string _TxtBlk_SaveMediaCurrent;
    /// <summary>
    /// Holds the save-media text from before the most recent assignment. It raises no notification
    /// of its own.
    /// </summary>
    public string TxtBlk_SaveMediaCurrent
    {
        get
        {
            return _TxtBlk_SaveMediaCurrent;

        }
        set
        {

            _TxtBlk_SaveMediaCurrent = value;

        }
    }

        /// <summary>
        /// Starts at the first entry of SelectItemsSource._notification_Sound. That list must
        /// already hold at least one item when this object is constructed.
        /// </summary>
        private string _DrpDown_NotificationSound = SelectItemsSource._notification_Sound[0];
    public string DrpDown_NotificationSound
    {
        get
        {
            return _DrpDown_NotificationSound;
        }
        set
        {
            _DrpDown_NotificationSound = value;
            raisePropertyChange("DrpDown_NotificationSound");
        }
    }

    int _Notification_SelectionIndex = 0;
    /// <summary>
    /// Selected index of the notification sound. This setter does not update
    /// DrpDown_NotificationSound, so the two are kept in step elsewhere, if at all.
    /// </summary>
    public int Notification_SelectionIndex
    {
        get
        {
            return _Notification_SelectionIndex;
        }
        set
        {
            _Notification_SelectionIndex = value;

            raisePropertyChange("Notification_SelectionIndex");
        }
    }

    int _cmb_ImageSerialNoIndex;
    /// <summary>
    /// Selects the image-naming scheme and switches which option grids are shown before the sample
    /// name is rebuilt. Index 0 shows the number grid, 1 the date grid and 2 the date-time grid.
    /// Index 3 collapses prefix and suffix and hides all three grids. Any other index, such as 4 or
    /// -1, shows prefix and suffix and collapses all three grids.
    /// </summary>
    public int cmb_ImageSerialNoIndex
    {
        get
        {
            return _cmb_ImageSerialNoIndex;
        }
        set
        {
            _cmb_ImageSerialNoIndex = value;
            raisePropertyChange("cmb_ImageSerialNoIndex");

            // Reads back through the getter, which returns the value just stored, so the branches
            // act on the new index.
            if (cmb_ImageSerialNoIndex == 0)
            {
                IsPrefixVisible = Visibility.Visible;
                IsSuffixVisible = Visibility.Visible;
                Isvisible_Grd_NameSettings_Number = Visibility.Visible;
                Isvisible_Grd_NameSettings_Date = Visibility.Collapsed;
                Isvisible_Grd_NameSettings_DateTime = Visibility.Collapsed;
            }
            else if (cmb_ImageSerialNoIndex == 1)
            {

                IsPrefixVisible = Visibility.Visible;
                IsSuffixVisible = Visibility.Visible;
                Isvisible_Grd_NameSettings_Number = Visibility.Collapsed;
                Isvisible_Grd_NameSettings_Date = Visibility.Visible;
                Isvisible_Grd_NameSettings_DateTime = Visibility.Collapsed;
            }
            else if (cmb_ImageSerialNoIndex == 2)
            {

                IsPrefixVisible = Visibility.Visible;
                IsSuffixVisible = Visibility.Visible;
                Isvisible_Grd_NameSettings_Number = Visibility.Collapsed;
                Isvisible_Grd_NameSettings_Date = Visibility.Collapsed;
                Isvisible_Grd_NameSettings_DateTime = Visibility.Visible;

            }
            else if (cmb_ImageSerialNoIndex == 3)
            {
                IsPrefixVisible = Visibility.Collapsed;
                IsSuffixVisible = Visibility.Collapsed;
                // Hidden, unlike Collapsed in the other branches, keeps the grids' layout space
                // reserved while making them invisible.
                Isvisible_Grd_NameSettings_Number = Visibility.Hidden;
                Isvisible_Grd_NameSettings_Date = Visibility.Hidden;
                Isvisible_Grd_NameSettings_DateTime = Visibility.Hidden;
            }
            else
            {
                IsPrefixVisible = Visibility.Visible;
                IsSuffixVisible = Visibility.Visible;
                Isvisible_Grd_NameSettings_Number = Visibility.Collapsed;
                Isvisible_Grd_NameSettings_Date = Visibility.Collapsed;
                Isvisible_Grd_NameSettings_DateTime = Visibility.Collapsed;
            }




            // Runs after the visibility updates, so the recomputed sample name follows the newly
            // chosen scheme.
            FileNameCreation();
        }
    }

    int _cmb_NumberSetting_SepTypeIndex;
    public int cmb_NumberSetting_SepTypeIndex
    {
        get
        {
            return _cmb_NumberSetting_SepTypeIndex;
        }
        set
        {
            // Each of the naming-option index setters below follows the same order: store the
            // value, notify, then call FileNameCreation so the preview name matches the new
            // selection.
            _cmb_NumberSetting_SepTypeIndex = value;
            raisePropertyChange("cmb_NumberSetting_SepTypeIndex");
            FileNameCreation();

        }

    }

    int _cmb_dateFormatIndex;
    public int cmb_dateFormatIndex
    {
        get
        {
            return _cmb_dateFormatIndex;
        }
        set
        {
            // Date format index, which feeds the date naming scheme.
            _cmb_dateFormatIndex = value;
            raisePropertyChange("cmb_dateFormatIndex");
            FileNameCreation();

        }
    }

    int _cmb_Separation_dateIndex;
    public int cmb_Separation_dateIndex
    {
        get
        {
            return _cmb_Separation_dateIndex;
        }
        set
        {
            // Separator index for the date scheme.
            _cmb_Separation_dateIndex = value;
            raisePropertyChange("cmb_Separation_dateIndex");
            FileNameCreation();

        }
    }

    int _cmb_dateTimeFormatIndex;
    public int cmb_dateTimeFormatIndex
    {
        get
        {
            return _cmb_dateTimeFormatIndex;
        }
        set
        {
            // Format index for the date-time scheme.
            _cmb_dateTimeFormatIndex = value;
            raisePropertyChange("cmb_dateTimeFormatIndex");
            FileNameCreation();

        }
    }

    int _cmb_Separation_dateTimeIndex;

    public int cmb_Separation_dateTimeIndex
    {
        get
        {
            return _cmb_Separation_dateTimeIndex;
        }
        set
        {
            // Separator index for the date-time scheme.
            _cmb_Separation_dateTimeIndex = value;
            raisePropertyChange("cmb_Separation_dateTimeIndex");
            FileNameCreation();

        }
    }

    int _cmb_timeFormatIndex;
    public int cmb_timeFormatIndex
    {
        get
        {
            return _cmb_timeFormatIndex;
        }
        set
        {
            // Time format index, which is also passed into the name rebuild.
            _cmb_timeFormatIndex = value;
            raisePropertyChange("cmb_timeFormatIndex");
            FileNameCreation();

        }
    }

    int _SelectedIndex_iconsize;
    /// <summary>
    /// Icon size index. It is independent of DrpDown_iconsize, and this setter only notifies.
    /// </summary>
    public int SelectedIndex_iconsize
    {
        get
        {
            return _SelectedIndex_iconsize;
        }
        set
        {
            _SelectedIndex_iconsize = value;
            raisePropertyChange("SelectedIndex_iconsize");
        }
    }

    /// <summary>
    /// Defaults to the first entry of SelectItemsSource._iconsize_Items.
    /// </summary>
    string _DrpDown_iconsize = SelectItemsSource._iconsize_Items[0];
    public string DrpDown_iconsize
    {
        get
        {
            return _DrpDown_iconsize;
        }
        set
        {
            _DrpDown_iconsize = value;
            raisePropertyChange("DrpDown_iconsize");
        }
    }

    int _SelectedIndex_Theme;
    /// <summary>
    /// Theme index. It only raises a notification; no theme switch happens in this setter.
    /// </summary>
    public int SelectedIndex_Theme
    {
        get
        {
            return _SelectedIndex_Theme;
        }
        set
        {
            _SelectedIndex_Theme = value;
            raisePropertyChange("SelectedIndex_Theme");
        }
    }

    /// <summary>
    /// Defaults to the first image display option in SelectItemsSource._imageDisplay_Items.
    /// </summary>
    string _DrpDown_ImageDisplay = SelectItemsSource._imageDisplay_Items[0];
    public string DrpDown_ImageDisplay
    {
        get
        {
            return _DrpDown_ImageDisplay;
        }
        set
        {
            _DrpDown_ImageDisplay = value;
            raisePropertyChange("DrpDown_ImageDisplay");
        }
    }

    /// <summary>
    /// Defaults to the first sample image name in SelectItemsSource._imageName_Items. Changing it
    /// does not call FileNameCreation.
    /// </summary>
    string _DrpDown_ImageNameSample = SelectItemsSource._imageName_Items[0];
    public string DrpDown_ImageNameSample
    {
        get
        {
            return _DrpDown_ImageNameSample;
        }
        set
        {
            _DrpDown_ImageNameSample = value;
            raisePropertyChange("DrpDown_ImageNameSample");
        }
    }

    string _DrpDown_ImageNamePre;
    /// <summary>
    /// File name prefix. When it is cleared under certain schemes, the setter puts a default prefix
    /// back.
    /// </summary>
    public string DrpDown_ImageNamePre
    {
        get
        {
            return _DrpDown_ImageNamePre;
        }
        set
        {
            _DrpDown_ImageNamePre = value;
            raisePropertyChange("DrpDown_ImageNamePre");

            // The fallback applies only when the new prefix is null or empty.
            if (string.IsNullOrEmpty(DrpDown_ImageNamePre))
            {

                // Because && binds tighter than ||, this reads as scheme 4, or scheme 3 with
                // TxtBlk_SaveMedia equal to TxtBlk_Pc. For example, scheme 3 with the PC
                // destination passes, while scheme 3 with another destination does not.
                if (cmb_ImageSerialNoIndex == 4 || (cmb_ImageSerialNoIndex == 3) && (this.TxtBlk_SaveMedia == TxtBlk_Pc))
                {
                    if (DrpDown_txt_ImageNameSuf != null)
                    {
                        // The suffix must be exactly empty. A null suffix skips the fallback, so
                        // the prefix stays empty.
                        if (DrpDown_txt_ImageNameSuf == "")
                        {
                            // Assigning the property re-enters this setter. "Img" is not empty, so
                            // the nested call stops after its own FileNameCreation, and the outer
                            // call then runs FileNameCreation again.
                            DrpDown_ImageNamePre = "Img";
                        }
                    }

                }
            }
            FileNameCreation();
        }

    }

    string _DrpDown_txt_ImageNameSuf;
    /// <summary>
    /// File name suffix. Clearing it does not trigger the "Img" fallback; only clearing the prefix
    /// does.
    /// </summary>
    public string DrpDown_txt_ImageNameSuf
    {
        get
        {
            return _DrpDown_txt_ImageNameSuf;
        }
        set
        {
            // Stores the suffix, then rebuilds the name.
            _DrpDown_txt_ImageNameSuf = value;
            raisePropertyChange("DrpDown_txt_ImageNameSuf");
            FileNameCreation();
        }
    }

    string _DrpDown_ImageSerialNo;
    /// <summary>
    /// Serial number text used in the generated file name.
    /// </summary>
    public string DrpDown_ImageSerialNo
    {
        get
        {
            return _DrpDown_ImageSerialNo;
        }
        set
        {
            _DrpDown_ImageSerialNo = value;
            raisePropertyChange("DrpDown_ImageSerialNo");
            FileNameCreation();
        }

    }

    string _DrpDown_NumberSetting_SepType;
    /// <summary>
    /// Separator text for the number scheme. It is held alongside cmb_NumberSetting_SepTypeIndex,
    /// and this setter does not sync the two.
    /// </summary>
    public string DrpDown_NumberSetting_SepType
    {
        get
        {
            return _DrpDown_NumberSetting_SepType;
        }
        set
        {
            _DrpDown_NumberSetting_SepType = value;
            raisePropertyChange("DrpDown_NumberSetting_SepType");
            FileNameCreation();
        }
    }


    string _txt_StartNum;
    /// <summary>
    /// Starting serial number, kept as text. Its length can widen the digit count.
    /// </summary>
    public string txt_StartNum
    {
        get
        {
            return _txt_StartNum;
        }
        set
        {
            _txt_StartNum = value;
            raisePropertyChange("txt_StartNum");

            // txt_StartNum must be non-null here, since its Length is read. Convert.ToInt32
            // returns 0 for a null digit count, so in that case any non-empty start number widens
            // it.
            if (txt_StartNum.Length > Convert.ToInt32(DrpDown_NumberofDigits))
            {
                // Widens the digit count to fit the number. For example, with digits "3" and start
                // "12345", digits becomes "5". The nested DrpDown_NumberofDigits setter then finds
                // length 5 not greater than 5 and trims nothing.
                DrpDown_NumberofDigits = Convert.ToString(txt_StartNum.Length);
                // Persists the widened digit count under "Serial_NoOfDigits". Only this path saves
                // it; the digit-count setter itself does not call UpdateSetting.
                UpdateSetting("Serial_NoOfDigits", DrpDown_NumberofDigits);
            }
            FileNameCreation();
        }
    }

    string _DrpDown_NumberofDigits;
    /// <summary>
    /// Number of digits for the serial number, as text. Lowering it trims the start number.
    /// </summary>
    public string DrpDown_NumberofDigits
    {
        get
        {
            return _DrpDown_NumberofDigits;
        }
        set
        {
            _DrpDown_NumberofDigits = value;
            raisePropertyChange("DrpDown_NumberofDigits");

            // A null or empty digit count skips trimming entirely, so the start number is left as
            // it is.
            if (!string.IsNullOrEmpty(DrpDown_NumberofDigits))
            {
                if (txt_StartNum.Length > Convert.ToInt32(DrpDown_NumberofDigits))
                {
                    // cindex counts how many leading characters to drop. For example, start
                    // "12345" with digits "3" gives cindex 2, and Substring(2, 3) keeps "345", the
                    // rightmost digits.
                    int cindex = txt_StartNum.Length - Convert.ToInt32(DrpDown_NumberofDigits);
                    // Re-enters the txt_StartNum setter. The new length equals the digit count, so
                    // it does not widen the count again, but it does run FileNameCreation once
                    // before the call below.
                    txt_StartNum = txt_StartNum.Substring(cindex, (txt_StartNum.Length - cindex));
                }
            }

            FileNameCreation();
        }

    }

    string _DrpDown_NumberofDigits_date;
    /// <summary>
    /// Digit count used by the date scheme. It only notifies and rebuilds the name.
    /// </summary>
    public string DrpDown_NumberofDigits_date
    {
        get
        {
            return _DrpDown_NumberofDigits_date;
        }
        set
        {
            _DrpDown_NumberofDigits_date = value;
            raisePropertyChange("DrpDown_NumberofDigits_date");
            FileNameCreation();
        }

    }

    string _DateOption_Format;
    /// <summary>
    /// Date format string for the naming scheme. It is held apart from cmb_dateFormatIndex.
    /// </summary>
    public string DateOption_Format
    {
        get
        {
            return _DateOption_Format;
        }
        set
        {
            _DateOption_Format = value;
            raisePropertyChange("DateOption_Format");
            FileNameCreation();

        }
    }

    string _DateOption_Seperation;
    /// <summary>
    /// Date separator text.
    /// </summary>
    public string DateOption_Seperation
    {
        get
        {
            return _DateOption_Seperation;
        }
        set
        {
            _DateOption_Seperation = value;
            raisePropertyChange("DateOption_Seperation");
            FileNameCreation();

        }
    }
    string _Drp_DateTimeOption_Format;
    /// <summary>
    /// Date-time format text for the date-time scheme.
    /// </summary>
    public string Drp_DateTimeOption_Format
    {
        get
        {
            return _Drp_DateTimeOption_Format;
        }
        set
        {
            _Drp_DateTimeOption_Format = value;
            raisePropertyChange("Drp_DateTimeOption_Format");
            FileNameCreation();

        }
    }
    private ImageSource _LiveImage;
    /// <summary>
    /// Current live-view frame for display. Only a notification is raised; the file name is not
    /// touched.
    /// </summary>
    public ImageSource LiveImage
    {
        get
        {
            return _LiveImage;
        }
        set
        {
            _LiveImage = value;
            raisePropertyChange("LiveImage");
        }
    }

    string _Drp_DateTimeOption_Seperator;
    /// <summary>
    /// Separator text used between date and time parts.
    /// </summary>
    public string Drp_DateTimeOption_Seperator
    {
        get
        {
            return _Drp_DateTimeOption_Seperator;
        }
        set
        {
            _Drp_DateTimeOption_Seperator = value;
            raisePropertyChange("Drp_DateTimeOption_Seperator");
            FileNameCreation();

        }
    }
    string _Drp_TimeOption;
    /// <summary>
    /// Time format text. Changing it rebuilds the sample name.
    /// </summary>
    public string Drp_TimeOption
    {
        get
        {
            return _Drp_TimeOption;
        }
        set
        {
            _Drp_TimeOption = value;
            raisePropertyChange("Drp_TimeOption");
            FileNameCreation();

        }
    }

    string _Display_NumberofDigits = "1";
    /// <summary>
    /// Display-only digit count, starting at "1". Nothing in these setters links it to
    /// DrpDown_NumberofDigits.
    /// </summary>
    public string Display_NumberofDigits
    {
        get
        {
            return _Display_NumberofDigits;
        }
        set
        {
            _Display_NumberofDigits = value;
            raisePropertyChange("Display_NumberofDigits");
        }
    }

    bool _Ischecked_TglBtn_Apeture;
    /// <summary>
    /// Check state of the aperture toggle button. The toggle setters in this group only store the
    /// value and notify.
    /// </summary>
    public bool Ischecked_TglBtn_Apeture
    {
        get
        {
            return _Ischecked_TglBtn_Apeture;
        }
        set
        {
            _Ischecked_TglBtn_Apeture = value;
            raisePropertyChange("Ischecked_TglBtn_Apeture");
        }
    }

    bool _Ischecked_TglBtn_ISO;
    /// <summary>
    /// Check state of the ISO toggle.
    /// </summary>
    public bool Ischecked_TglBtn_ISO
    {
        get
        {
            return _Ischecked_TglBtn_ISO;
        }
        set
        {
            _Ischecked_TglBtn_ISO = value;
            raisePropertyChange("Ischecked_TglBtn_ISO");
        }
    }

    bool _Ischecked_TglBtn_ExposureAdj;
    /// <summary>
    /// Check state of the exposure adjustment toggle.
    /// </summary>
    public bool Ischecked_TglBtn_ExposureAdj
    {
        get
        {
            return _Ischecked_TglBtn_ExposureAdj;
        }
        set
        {
            _Ischecked_TglBtn_ExposureAdj = value;
            raisePropertyChange("Ischecked_TglBtn_ExposureAdj");
        }
    }

    bool _Ischecked_bln_PcCameraMode;
    /// <summary>
    /// PC camera mode. When a camera is connected, the setter pushes the change to the camera and
    /// commits it only if the camera accepts.
    /// </summary>
    public bool Ischecked_bln_PcCameraMode
    {
        get
        {
            return _Ischecked_bln_PcCameraMode;
        }
        set
        {
            // Returns early when there is no change, so an unchanged value never reaches the
            // camera.
            if (Ischecked_bln_PcCameraMode == value)  { return; }

            // With no camera connected, the value is stored locally without any camera call.
            if (cameraConnected)
            {
                // Writes the PCHostMode capability, choosing the value by the direction of the
                // change: going from checked to unchecked sends 1, and every other change, meaning
                // unchecked to checked after the guard, sends 0.
                if (Ischecked_bln_PcCameraMode && (!value))
                {
                    if ((int)bellerioManager.SetCapability("PCHostMode", 1u, 0d) != 0)
                    {
                        // A non-zero result leaves the field and its notification untouched, so
                        // the property keeps its old value.
                        return;
                    }
                }
                else
                {
                    if ((int)bellerioManager.SetCapability("PCHostMode", 0u, 0d) != 0)
                    {
                        return;
                    }

                }
            }
            _Ischecked_bln_PcCameraMode = value;
            raisePropertyChange("Ischecked_bln_PcCameraMode");
            // CheckEnablecamerabody always ends up equal to the newly committed mode.
            if (Ischecked_bln_PcCameraMode)
            {
                CheckEnablecamerabody = true;
            }
            else
            {
                CheckEnablecamerabody = false;
            }
        }
    }

    bool _Ischecked_TglBtn_WB;
    /// <summary>
    /// Check state of the white balance toggle.
    /// </summary>
    public bool Ischecked_TglBtn_WB
    {
        get
        {
            return _Ischecked_TglBtn_WB;
        }
        set
        {
            _Ischecked_TglBtn_WB = value;
            raisePropertyChange("Ischecked_TglBtn_WB");
        }
    }

    bool _Ischecked_TglBtn_LightAdj;
    /// <summary>
    /// Check state of the light adjustment toggle.
    /// </summary>
    public bool Ischecked_TglBtn_LightAdj
    {
        get
        {
            return _Ischecked_TglBtn_LightAdj;
        }
        set
        {
            _Ischecked_TglBtn_LightAdj = value;
            raisePropertyChange("Ischecked_TglBtn_LightAdj");
        }
    }

    bool _Ischecked_TglBtn_ReleaseMode;
    /// <summary>
    /// Check state of the release mode toggle.
    /// </summary>
    public bool Ischecked_TglBtn_ReleaseMode
    {
        get
        {
            return _Ischecked_TglBtn_ReleaseMode;
        }
        set
        {
            _Ischecked_TglBtn_ReleaseMode = value;
            raisePropertyChange("Ischecked_TglBtn_ReleaseMode");
        }
    }

    bool _Ischecked_TglBtn_Interval;
    /// <summary>
    /// Check state of the interval shooting toggle.
    /// </summary>
    public bool Ischecked_TglBtn_Interval
    {
        get
        {
            return _Ischecked_TglBtn_Interval;
        }
        set
        {
            _Ischecked_TglBtn_Interval = value;
            raisePropertyChange("Ischecked_TglBtn_Interval");
        }
    }

    bool _Ischecked_TglBtn_AEL;
    /// <summary>
    /// Check state of the AE lock toggle.
    /// </summary>
    public bool Ischecked_TglBtn_AEL
    {
        get
        {
            return _Ischecked_TglBtn_AEL;
        }
        set
        {
            _Ischecked_TglBtn_AEL = value;
            raisePropertyChange("Ischecked_TglBtn_AEL");
        }
    }

    bool _Ischecked_RdiBtn_Interval_ON;
    /// <summary>
    /// Interval "on" radio button state. No code here keeps it exclusive with other radio states.
    /// </summary>
    public bool Ischecked_RdiBtn_Interval_ON
    {
        get
        {
            return _Ischecked_RdiBtn_Interval_ON;
        }
        set
        {
            _Ischecked_RdiBtn_Interval_ON = value;
            raisePropertyChange("Ischecked_RdiBtn_Interval_ON");
        }
    }

    bool _Ischecked_RdiBtn_Timelapme_OFF;
    /// <summary>
    /// Time-lapse "off" radio button state. It is stored independently of the interval radio.
    /// </summary>
    public bool Ischecked_RdiBtn_Timelapme_OFF
    {
        get
        {
            return _Ischecked_RdiBtn_Timelapme_OFF;
        }
        set
        {
            _Ischecked_RdiBtn_Timelapme_OFF = value;
            raisePropertyChange("Ischecked_RdiBtn_Timelapme_OFF");
        }
    }

    bool _IsEnabled_BulbMinuteValue;
    /// <summary>
    /// Enables the bulb minutes input.
    /// </summary>
    public bool IsEnabled_BulbMinuteValue
    {
        get
        {
            return _IsEnabled_BulbMinuteValue;
        }
        set
        {
            _IsEnabled_BulbMinuteValue = value;
            raisePropertyChange("IsEnabled_BulbMinuteValue");
        }
    }

    bool _IsEnabled_BulbSecondValue;
    /// <summary>
    /// Enables the bulb seconds input.
    /// </summary>
    public bool IsEnabled_BulbSecondValue
    {
        get
        {
            return _IsEnabled_BulbSecondValue;
        }
        set
        {
            _IsEnabled_BulbSecondValue = value;
            raisePropertyChange("IsEnabled_BulbSecondValue");
        }
    }

    bool _Focusable_TglBtn_ShutterSpeed;
    /// <summary>
    /// Whether the shutter speed toggle can take keyboard focus.
    /// </summary>
    public bool Focusable_TglBtn_ShutterSpeed
    {
        get
        {
            return _Focusable_TglBtn_ShutterSpeed;
        }
        set
        {
            _Focusable_TglBtn_ShutterSpeed = value;
            raisePropertyChange("Focusable_TglBtn_ShutterSpeed");
        }
    }
    bool _Focusable_TglBtn_Apeture;
    /// <summary>
    /// Whether the aperture toggle can take keyboard focus.
    /// </summary>
    public bool Focusable_TglBtn_Apeture
    {
        get
        {
            return _Focusable_TglBtn_Apeture;
        }
        set
        {
            _Focusable_TglBtn_Apeture = value;
            raisePropertyChange("Focusable_TglBtn_Apeture");
        }
    }
    bool _Isenabled_shutterbutton;
    /// <summary>
    /// Enables the shutter release button.
    /// </summary>
    public bool Isenabled_shutterbutton
    {
        get
        {
            return _Isenabled_shutterbutton;
        }
        set
        {
            _Isenabled_shutterbutton = value;
            raisePropertyChange("Isenabled_shutterbutton");
        }
    }
    bool _Isenabled_Bulbsetting;
    /// <summary>
    /// Enables the bulb settings area.
    /// </summary>
    public bool Isenabled_Bulbsetting
    {
        get
        {
            return _Isenabled_Bulbsetting;
        }
        set
        {
            _Isenabled_Bulbsetting = value;
            raisePropertyChange("Isenabled_Bulbsetting");
        }
    }
    bool _Isenabled_Intervalsetting = true;
    /// <summary>
    /// Interval settings start enabled.
    /// </summary>
    public bool Isenabled_Intervalsetting
    {
        get
        {
            return _Isenabled_Intervalsetting;
        }
        set
        {
            _Isenabled_Intervalsetting = value;
            raisePropertyChange("Isenabled_Intervalsetting");
        }
    }
    bool _Isenabled_Shootuntilcancelled;
    /// <summary>
    /// Enable state for the shoot-until-cancelled option. It starts false, unlike its check-box
    /// counterpart below.
    /// </summary>
    public bool Isenabled_Shootuntilcancelled
    {
        get
        {
            return _Isenabled_Shootuntilcancelled;
        }
        set
        {
            _Isenabled_Shootuntilcancelled = value;
            raisePropertyChange("Isenabled_Shootuntilcancelled");
        }
    }
    bool _Isenabled_ChkShootuntilcancelled = true;
    /// <summary>
    /// The shoot-until-cancelled check box starts enabled.
    /// </summary>
    public bool Isenabled_ChkShootuntilcancelled
    {
        get
        {
            return _Isenabled_ChkShootuntilcancelled;
        }
        set
        {
            _Isenabled_ChkShootuntilcancelled = value;
            raisePropertyChange("Isenabled_ChkShootuntilcancelled");
        }
    }
    bool _IsEnabled_BtnAperture1;
    /// <summary>
    /// First of four independent enable flags for the aperture step buttons. No setter in this
    /// group affects the others.
    /// </summary>
    public bool IsEnabled_BtnAperture1
    {
        get
        {
            return _IsEnabled_BtnAperture1;
        }
        set
        {
            _IsEnabled_BtnAperture1 = value;
            raisePropertyChange("IsEnabled_BtnAperture1");
        }
    }
    bool _IsEnabled_BtnAperture2;
    public bool IsEnabled_BtnAperture2
    {
        get
        {
            return _IsEnabled_BtnAperture2;
        }
        set
        {
            _IsEnabled_BtnAperture2 = value;
            raisePropertyChange("IsEnabled_BtnAperture2");
        }
    }
    bool _IsEnabled_BtnAperture3;
    public bool IsEnabled_BtnAperture3
    {
        get
        {
            return _IsEnabled_BtnAperture3;
        }
        set
        {
            _IsEnabled_BtnAperture3 = value;
            raisePropertyChange("IsEnabled_BtnAperture3");
        }
    }
    bool _IsEnabled_BtnAperture4;
    public bool IsEnabled_BtnAperture4
    {
        get
        {
            return _IsEnabled_BtnAperture4;
        }
        set
        {
            _IsEnabled_BtnAperture4 = value;
            raisePropertyChange("IsEnabled_BtnAperture4");
        }
    }
    bool _IsEnabled_BtnISO1;
    /// <summary>
    /// First of four enable flags for the ISO step buttons.
    /// </summary>
    public bool IsEnabled_BtnISO1
    {
        get
        {
            return _IsEnabled_BtnISO1;
        }
        set
        {
            _IsEnabled_BtnISO1 = value;
            raisePropertyChange("IsEnabled_BtnISO1");
        }
    }
    bool _IsEnabled_BtnISO2;
    public bool IsEnabled_BtnISO2
    {
        get
        {
            return _IsEnabled_BtnISO2;
        }
        set
        {
            _IsEnabled_BtnISO2 = value;
            raisePropertyChange("IsEnabled_BtnISO2");
        }
    }
    bool _IsEnabled_BtnISO3;
    public bool IsEnabled_BtnISO3
    {
        get
        {
            return _IsEnabled_BtnISO3;
        }
        set
        {
            _IsEnabled_BtnISO3 = value;
            raisePropertyChange("IsEnabled_BtnISO3");
        }
    }
    bool _IsEnabled_BtnISO4;
    public bool IsEnabled_BtnISO4
    {
        get
        {
            return _IsEnabled_BtnISO4;
        }
        set
        {
            _IsEnabled_BtnISO4 = value;
            raisePropertyChange("IsEnabled_BtnISO4");
        }
    }
    bool _IsEnabled_BtnShutterSpeed1;
    /// <summary>
    /// First of four enable flags for the shutter speed step buttons.
    /// </summary>
    public bool IsEnabled_BtnShutterSpeed1
    {
        get
        {
            return _IsEnabled_BtnShutterSpeed1;
        }
        set
        {
            _IsEnabled_BtnShutterSpeed1 = value;
            raisePropertyChange("IsEnabled_BtnShutterSpeed1");
        }
    }
    bool _IsEnabled_BtnShutterSpeed2;
    public bool IsEnabled_BtnShutterSpeed2
    {
        get
        {
            return _IsEnabled_BtnShutterSpeed2;
        }
        set
        {
            _IsEnabled_BtnShutterSpeed2 = value;
            raisePropertyChange("IsEnabled_BtnShutterSpeed2");
        }
    }
    bool _IsEnabled_BtnShutterSpeed3;
    public bool IsEnabled_BtnShutterSpeed3
    {
        get
        {
            return _IsEnabled_BtnShutterSpeed3;
        }
        set
        {
            _IsEnabled_BtnShutterSpeed3 = value;
            raisePropertyChange("IsEnabled_BtnShutterSpeed3");
        }
    }
    bool _IsEnabled_BtnShutterSpeed4;
    public bool IsEnabled_BtnShutterSpeed4
    {
        get
        {
            return _IsEnabled_BtnShutterSpeed4;
        }
        set
        {
            _IsEnabled_BtnShutterSpeed4 = value;
            raisePropertyChange("IsEnabled_BtnShutterSpeed4");
        }
    }
    bool _IsEnabled_BtnExpoComp1;
    /// <summary>
    /// First of four enable flags for the exposure compensation buttons.
    /// </summary>
    public bool IsEnabled_BtnExpoComp1
    {
        get
        {
            return _IsEnabled_BtnExpoComp1;
        }
        set
        {
            _IsEnabled_BtnExpoComp1 = value;
            raisePropertyChange("IsEnabled_BtnExpoComp1");
        }
    }
    bool _IsEnabled_BtnExpoComp2;
    public bool IsEnabled_BtnExpoComp2
    {
        get
        {
            return _IsEnabled_BtnExpoComp2;
        }
        set
        {
            _IsEnabled_BtnExpoComp2 = value;
            raisePropertyChange("IsEnabled_BtnExpoComp2");
        }
    }
    bool _IsEnabled_BtnExpoComp3;
    public bool IsEnabled_BtnExpoComp3
    {
        get
        {
            return _IsEnabled_BtnExpoComp3;
        }
        set
        {
            _IsEnabled_BtnExpoComp3 = value;
            raisePropertyChange("IsEnabled_BtnExpoComp3");
        }
    }
    bool _IsEnabled_BtnExpoComp4;
    public bool IsEnabled_BtnExpoComp4
    {
        get
        {
            return _IsEnabled_BtnExpoComp4;
        }
        set
        {
            _IsEnabled_BtnExpoComp4 = value;
            raisePropertyChange("IsEnabled_BtnExpoComp4");
        }
    }
    bool _IsEnabled_BtnFlashComp1;
    /// <summary>
    /// First of four enable flags for the flash compensation buttons.
    /// </summary>
    public bool IsEnabled_BtnFlashComp1
    {
        get
        {
            return _IsEnabled_BtnFlashComp1;
        }
        set
        {
            _IsEnabled_BtnFlashComp1 = value;
            raisePropertyChange("IsEnabled_BtnFlashComp1");
        }
    }
    bool _IsEnabled_BtnFlashComp2;
    public bool IsEnabled_BtnFlashComp2
    {
        get
        {
            return _IsEnabled_BtnFlashComp2;
        }
        set
        {
            _IsEnabled_BtnFlashComp2 = value;
            raisePropertyChange("IsEnabled_BtnFlashComp2");
        }
    }
    bool _IsEnabled_BtnFlashComp3;
    public bool IsEnabled_BtnFlashComp3
    {
        get
        {
            return _IsEnabled_BtnFlashComp3;
        }
        set
        {
            _IsEnabled_BtnFlashComp3 = value;
            raisePropertyChange("IsEnabled_BtnFlashComp3");
        }
    }
    bool _IsEnabled_BtnFlashComp4;
    public bool IsEnabled_BtnFlashComp4
    {
        get
        {
            return _IsEnabled_BtnFlashComp4;
        }
        set
        {
            _IsEnabled_BtnFlashComp4 = value;
            raisePropertyChange("IsEnabled_BtnFlashComp4");
        }
    }
    bool _IsEnabled_BtnWBColor1;
    /// <summary>
    /// First of four enable flags for the white balance color buttons.
    /// </summary>
    public bool IsEnabled_BtnWBColor1
    {
        get
        {
            return _IsEnabled_BtnWBColor1;
        }
        set
        {
            _IsEnabled_BtnWBColor1 = value;
            raisePropertyChange("IsEnabled_BtnWBColor1");
        }
    }
    bool _IsEnabled_BtnWBColor2;
    public bool IsEnabled_BtnWBColor2
    {
        get
        {
            return _IsEnabled_BtnWBColor2;
        }
        set
        {
            _IsEnabled_BtnWBColor2 = value;
            raisePropertyChange("IsEnabled_BtnWBColor2");
        }
    }
    bool _IsEnabled_BtnWBColor3;
    public bool IsEnabled_BtnWBColor3
    {
        get
        {
            return _IsEnabled_BtnWBColor3;
        }
        set
        {
            _IsEnabled_BtnWBColor3 = value;
            raisePropertyChange("IsEnabled_BtnWBColor3");
        }
    }
    bool _IsEnabled_BtnWBColor4;
    public bool IsEnabled_BtnWBColor4
    {
        get
        {
            return _IsEnabled_BtnWBColor4;
        }
        set
        {
            _IsEnabled_BtnWBColor4 = value;
            raisePropertyChange("IsEnabled_BtnWBColor4");
        }
    }
    bool _IsEnabled_BtnWBGMColor1;
    /// <summary>
    /// First of four enable flags for the white balance green-magenta buttons.
    /// </summary>
    public bool IsEnabled_BtnWBGMColor1
    {
        get
        {
            return _IsEnabled_BtnWBGMColor1;
        }
        set
        {
            _IsEnabled_BtnWBGMColor1 = value;
            raisePropertyChange("IsEnabled_BtnWBGMColor1");
        }
    }
    bool _IsEnabled_BtnWBGMColor2;
    public bool IsEnabled_BtnWBGMColor2
    {
        get
        {
            return _IsEnabled_BtnWBGMColor2;
        }
        set
        {
            _IsEnabled_BtnWBGMColor2 = value;
            raisePropertyChange("IsEnabled_BtnWBGMColor2");
        }
    }
    bool _IsEnabled_BtnWBGMColor3;
    public bool IsEnabled_BtnWBGMColor3
    {
        get
        {
            return _IsEnabled_BtnWBGMColor3;
        }
        set
        {
            _IsEnabled_BtnWBGMColor3 = value;
            raisePropertyChange("IsEnabled_BtnWBGMColor3");
        }
    }
    bool _IsEnabled_BtnWBGMColor4;
    public bool IsEnabled_BtnWBGMColor4
    {
        get
        {
            return _IsEnabled_BtnWBGMColor4;
        }
        set
        {
            _IsEnabled_BtnWBGMColor4 = value;
            raisePropertyChange("IsEnabled_BtnWBGMColor4");
        }
    }
    string _text_InfoMessage;
    /// <summary>
    /// Informational message text shown to the user.
    /// </summary>
    public string text_InfoMessage
    {
        get
        {
            return _text_InfoMessage;
        }
        set
        {
            _text_InfoMessage = value;
            raisePropertyChange("text_InfoMessage");
        }
    }

    string _TxtBlk_TextModeNon;
    /// <summary>
    /// Text of the current exposure mode. Setting it refreshes the dependent UI state and re-checks
    /// camera abilities in a fixed order.
    /// </summary>
    public string TxtBlk_TextModeNon
    {
        get
        {
            return _TxtBlk_TextModeNon;
        }
        set
        {
            _TxtBlk_TextModeNon = value;
            raisePropertyChange("TxtBlk_TextModeNon");
            // These two computed properties read the mode, directly or through GetExposure, so
            // bindings must be told to re-evaluate them.
            raisePropertyChange("IsAutoExposureMode");
            raisePropertyChange("IsManualExposureMode");

            // Refreshes the movie ISO settings, shutter speed text, info bar and status message
            // first, then ValidateMode, all before the capability check below.
            MovieISOSettings.RefreshState();

            UpdateShutterSpeedTxtBlk();
            this.LvViewModel.Infobar.RefreshValues();

            UpdatestatusMessage();
            ValidateMode();

            // In movie mode the movie exposure program capability is checked for Set; otherwise
            // the program shift ability is checked.
            var capability = IsMovieMode ? eNkMAIDCapability.kNkMAIDCapability_MovExposureProgram : eNkMAIDCapability.kNkMAIDCapability_ProgramShiftAbility;
            var capVal = bellerioManager.CheckCapability(capability, eNkMAIDCapOperation.kNkMAIDCapOperation_Set);

            // A non-zero result disables and unchecks the shutter speed toggle.
            if (capVal != 0)
            {
                IsEnabled_TglBtn_ShutterSpeed = false;
                Ischecked_TglBtn_ShutterSpeed = false;

                // Dispatcher.Invoke runs the dialog change synchronously on the UI thread, because
                // sModeDlg is a UI element and this setter may run off that thread.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (sModeDlg != null)
                    {
                        // The mode dialog is hidden only when it is showing its shutter speed
                        // panel. Other panels stay open.
                        if (sModeDlg.ShutterSpeedPanel.Visibility == Visibility.Visible)
                        {
                            sModeDlg.Visibility = Visibility.Hidden;
                        }
                    }
                }));
            }

            // EnableDisableBulbSetting(null) is evaluated first and so runs even when no camera is
            // connected. Bulb is cleared only if that call returns false while a camera is
            // connected.
            if (!EnableDisableBulbSetting(null) && cameraConnected)
            {
                if (Ischecked_chk_Bulb)
                {
                    Ischecked_chk_Bulb = false;
                }
            }

            // Runs last, so the cached non-PASM flag reflects the new mode after all the refreshes
            // above.
            IsExModeNonPASMProp = IsExModeNonPASM();
        }
    }

    Icon _WindowIcon;
    /// <summary>
    /// Window icon, held as a System.Drawing.Icon.
    /// </summary>
    public Icon WindowIcon
    {
        get
        {
            return _WindowIcon;
        }
        set
        {
            _WindowIcon = value;
            raisePropertyChange("WindowIcon");
        }

    }

    /// <summary>
    /// Case-insensitive match on "auto". For example, "Auto" gives true and "P" gives false, and a
    /// null mode gives false through ?. and ??.
    /// </summary>
    public bool IsAutoExposureMode => TxtBlk_TextModeNon?.ToLower()?.Equals("auto")??false;
    /// <summary>
    /// Calls GetExposure on every read and is true only for "m" in either case. A null result gives
    /// false.
    /// </summary>
    public bool IsManualExposureMode => GetExposure()?.ToLower()?.Equals("m") ?? false;

    Visibility _Isvisible_Txt_ReleaseModeNon;
    /// <summary>
    /// Visibility of the release mode text.
    /// </summary>
    public Visibility Isvisible_Txt_ReleaseModeNon
    {
        get
        {
            return _Isvisible_Txt_ReleaseModeNon;
        }
        set
        {
            _Isvisible_Txt_ReleaseModeNon = value;
            raisePropertyChange("Isvisible_Txt_ReleaseModeNon");
        }
    }

    string _TxtBlk_AELValue;
    public string TxtBlk_AELValue
    {
        get
        {
            return _TxtBlk_AELValue;
        }
        set
        {
            // Unlike the save-media setter, this returns on an equal value, so Current changes
            // only on a real change. For example, going from "A" to "B" leaves Current at "A", and
            // setting "B" again keeps it at "A".
            if (_TxtBlk_AELValue == value) { return; }
            TxtBlk_AELValueCurrent = _TxtBlk_AELValue;
            _TxtBlk_AELValue = value;
            raisePropertyChange("TxtBlk_AELValue");
        }
    }

    string _TxtBlk_AELValueCurrent;
    /// <summary>
    /// Previous AE lock value. It raises no notification.
    /// </summary>
    public string TxtBlk_AELValueCurrent
    {
        get
        {
            return _TxtBlk_AELValueCurrent;
        }
        set
        {
            _TxtBlk_AELValueCurrent = value;
        }
    }

    string _TxtBlk_WBValue;
    /// <summary>
    /// White balance value text.
    /// </summary>
    public string TxtBlk_WBValue
    {
        get
        {
            return _TxtBlk_WBValue;
        }
        set
        {
            _TxtBlk_WBValue = value;
            raisePropertyChange("TxtBlk_WBValue");
        }
    }

    string _TxtBlk_AELLabel;
    /// <summary>
    /// Label shown for the AE lock value.
    /// </summary>
    public string TxtBlk_AELLabel
    {
        get
        {
            return _TxtBlk_AELLabel;
        }
        set
        {
            _TxtBlk_AELLabel = value;
            raisePropertyChange("TxtBlk_AELLabel");
        }
    }

    string _TxtBlk_AEL_ON;
    /// <summary>
    /// Text shown for the AE lock "on" state.
    /// </summary>
    public string TxtBlk_AEL_ON
    {
        get
        {
            return _TxtBlk_AEL_ON;
        }
        set
        {
            _TxtBlk_AEL_ON = value;
            raisePropertyChange("TxtBlk_AEL_ON");
        }
    }

    string _TxtBlk_AEL_OFF;
    /// <summary>
    /// Text shown for the AE lock "off" state.
    /// </summary>
    public string TxtBlk_AEL_OFF
    {
        get
        {
            return _TxtBlk_AEL_OFF;
        }
        set
        {
            _TxtBlk_AEL_OFF = value;
            raisePropertyChange("TxtBlk_AEL_OFF");
        }
    }

    /// <summary>
    /// Plain pass-through with no change notification, unlike most properties here, so bindings on
    /// it do not refresh when it is set.
    /// </summary>
    public string ExposureModeCurrent
    {
        get
        {
            return _ExposureModeCurrent;
        }
        set
        {
            _ExposureModeCurrent = value;

        }
    }

    /// <summary>
    /// Pass-through for the release mode value, also without notification.
    /// </summary>
    public string ReleaseModeCurrent
    {
        get
        {
            return _ReleaseModeCurrent;
        }
        set
        {
            _ReleaseModeCurrent = value;

        }
    }



        /// <summary>
        /// Pass-through for the fluorescent white balance value, without notification.
        /// </summary>
        public string WBFluoroCurrent
    {
        get
        {
            return _WBFluoroCurrent;
        }
        set
        {
            _WBFluoroCurrent = value;

        }
    }

    #endregion
    }
}
