/*
 * Maps a UI element or setting name to a live-view selector and the camera capability behind it.
 * The list holds pairs rather than a dictionary because keys can repeat here.
 * TxtBlk_ShutterSpeedValue2 appears twice: once with the Photo selector and the shutter speed
 * capability, and once with the Movie selector and the movie shutter speed capability.
 */
using Microsoft.Win32;
using NXTether.Model;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Application = System.Windows.Application;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        /// <summary>
        /// The list is static, so one instance is shared by every VMBellerioManager and is built
        /// when the type is first initialized. A lookup by name alone for TxtBlk_ShutterSpeedValue2
        /// finds two entries, so the caller must also match the selector to choose between photo
        /// and movie shutter speed. Each of the other five names occurs once, paired with the None
        /// selector. The list holds seven entries under six distinct names.
        /// </summary>
        public static List<KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>> CheckCapabilityPropertyMapper = new List<KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>>()
            {
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "ExposureMode",                 new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None, eNkMAIDCapability.kNkMAIDCapability_ExposureMode)
                ),
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "TxtBlk_ShutterSpeedValue2",    new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo, eNkMAIDCapability.kNkMAIDCapability_ShutterSpeed)
                ),
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "TxtBlk_ShutterSpeedValue2",    new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie, eNkMAIDCapability.kNkMAIDCapability_MovieShutterSpeed)
                ),
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "TxtBlk_ISOValue",              new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None, eNkMAIDCapability.kNkMAIDCapability_Sensitivity)
                ),
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "TxtBlk_ExposureValue",         new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None, eNkMAIDCapability.kNkMAIDCapability_ExposureComp)
                ),
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "TxtBlk_LightAdjValue",         new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None, eNkMAIDCapability.kNkMAIDCapability_InternalFlashComp)
                ),
                new KeyValuePair<string, Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>>(
                    "ReleaseMode",                  new Tuple<eNkMAIDLiveViewSelector, eNkMAIDCapability>(eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None, eNkMAIDCapability.kNkMAIDCapability_ShootingMode)
                ),
            };
    }
}
