/*
 * Declares one static lookup table shared by every instance of the view model. The table ties a
 * property name to a pair of strings. The first string names a method, most of them starting with
 * "Load" or ending in "OnUndoRedo". The second names a related property, usually carrying a
 * "Current" suffix. The "PowerZoom" entry uses the same action name that powerZoomPlusButton and
 * powerZoomDeleteButton pass to AddAction, and its method item names LoadPowerZoom, which accepts
 * the "id#row#json" string those buttons build. The file holds only data and no logic.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NXTether.Common;
    using NXTether.Model;
   
    using Microsoft.Win32;
    using System.Windows.Threading;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;
    using Application = System.Windows.Application;
    using System.Collections.Generic;

    public partial class VMBellerioManager
    {
        /// <summary>
        /// Keys and tuple items are plain strings, so renaming a property or method is not caught
        /// by the compiler; each string has to be updated by hand. The collection initializer calls
        /// Add, so a duplicate key throws while the static field is initialised, and the type then
        /// fails to load. Two keys may share a method: "SelfSeconds" and "ContinuousSeconds" both
        /// use "LoadSelfSeconds" with different second items. "TxtIntervalTime" and
        /// "TxtBulbIntervalTime" use their own key as the second item. The field is public, static
        /// and writable, so any change to it is seen by all instances.
        /// </summary>
        public static Dictionary<string, Tuple<string, string>> PropertyMapper = new Dictionary<string, Tuple<string, string>>()
            {
                { 
                    "TxtBlk_ShutterSpeedValue2",        new Tuple<string, string>( "LoadShutterSpeed", "TxtBlk_ShutterSpeedValueCurrent")
                },
                {
                    "TxtBlk_ApetureValue2",             new Tuple<string, string>("LoadAperture", "TxtBlk_ApetureValueCurrent")
                },
                {
                    "TxtBlk_ISOValue",                  new Tuple<string, string>("LoadISO", "TxtBlk_ISOValueCurrent")
                },
                {
                    "TxtBlk_AELValue",                  new Tuple<string, string>("LoadAELockOnUndoRedo", "TxtBlk_AELValueCurrent")
                },
                {
                    "TxtBlk_ExposureValue",             new Tuple<string, string>("LoadExposureComp", "TxtBlk_ExposureValueCurrent")
                },
                {
                    "TxtBlk_LightAdjValue",             new Tuple<string, string>("LoadLightAdj", "TxtBlk_LightAdjValueCurrent")
                },
                {
                    "ExposureMode",                     new Tuple<string, string>("LoadSettingMode", "ExposureModeCurrent")
                },
                {
                    "ReleaseMode",                      new Tuple<string, string>("LoadReleaseMode", "ReleaseModeCurrent")
                },
                {
                    "TxtBlk_SaveMedia",                 new Tuple<string, string>("LoadSaveMediaOnUndoRedo", "TxtBlk_SaveMediaCurrent")
                },
                {
                    "TxtBlk_PcSavePath",                new Tuple<string, string>("LoadTransferDestination", "TxtBlk_PcSavePathCurrent")
                },
                {
                    "TxtBlk_IntervalValue",             new Tuple<string, string>("LoadIntervalSetting", "TxtBlk_IntervalValueCurrent")
                },
                {
                    "TxtNumberofshots",                 new Tuple<string, string>("LoadInterval", "TxtShotsCurrent")
                },
                {
                    "TxtIntervalSeconds",               new Tuple<string, string>("LoadIntervalSeconds", "TxtIntervalSecondsCurrent")
                },
                {
                    "WBMode",                           new Tuple<string, string>("WBModeOnUndoRedo", "WBImgPathCurrent")
                },
                {
                    "EnumWBAutoProperty",               new Tuple<string, string>("WBAutoModeOnUndoRedo", "EnumWBAutoPropertyCurrent")
                },
                {
                    "WBFluoro",                         new Tuple<string, string>("WBFlourescentModeOnUndoRedo", "WBFluoroCurrent")
                },
                {
                    "Slider_ColorTemperature_Value",    new Tuple<string, string>("LoadWBKelvinOnUndoRedo", "Slider_ColorTemperature_ValueCurrent")
                },
                {
                    "Slider_ColorTemperatureGM_Value",  new Tuple<string, string>("LoadGMKelvinOnUndoRedo", "Slider_ColorTemperatureGM_ValueCurrent")
                },
                {
                    "Ischecked_Interval_autofocus",     new Tuple<string, string>("LoadIntervalCheckAutoFocus", "IsChecked_Interval_AutoFocusCurrent")
                },                
                {
                    "Ischecked_Shootuntilcancelled",    new Tuple<string, string>("LoadIntervalCheckShootCancelFocus", "IsChecked_ShootUntilCancelledCurrent")
                },
                {
                    "Ischecked_ISOAutoSensitiity",      new Tuple<string, string>("LoadAutomaticIso", "Ischecked_ISOAutoSensitiityCurrent")
                },
                {
                    "SelfSeconds",                      new Tuple<string, string>("LoadSelfSeconds", "SelfRelease_TopValueCurrent")
                },
                {
                    "ContinuousSeconds",                new Tuple<string, string>("LoadSelfSeconds", "ContinuousRelease_TopValueCurrent")
                },
                {
                    "Ischecked_chk_Bulb",               new Tuple<string, string>("LoadBulb", "Ischecked_chk_BulbCurrent")
                },
                {
                    "Txt_BulbMinuteValue",              new Tuple<string, string>("LoadBulbMinutes", "Txt_BulbMinuteValueCurrent")
                },
                {
                    "Txt_BulbSecondValue",              new Tuple<string, string>("LoadBulbSeconds", "Txt_BulbSecondValueCurrent")
                },
                {
                    "TxtIntervalHour",                  new Tuple<string, string>("LoadIntervalHours", "TxtIntervalHourCurrent")
                },
                {
                    "TxtIntervalMinutes",               new Tuple<string, string>("LoadIntervalMinutes", "TxtIntervalMinutesCurrent")
                },
                {
                    "TxtIntervalTime",                  new Tuple<string, string>("LoadIntervalTime", "TxtIntervalTime")
                },
                {
                    "TxtBulbIntervalTime",              new Tuple<string, string>("LoadBulbIntervalTime", "TxtBulbIntervalTime")
                },
                {
                    "PowerZoom",                        new Tuple<string, string>("LoadPowerZoom", "PZUndoRedoCurrent")
                },
            };
    }
}
