/*
 * Defines two plain data holders with no validation or events. ShootingEventArgs carries a single
 * shooting type value that is fixed at construction and read-only afterwards. BellerioDevice is a
 * device record whose six settable properties each read and write a private backing field that has
 * a default value, so callers assign and read the values directly.
 */
using NXTether.Common;
using NXTether.Properties;
using System;

namespace NXTether.Model
{
    public class ShootingEventArgs : EventArgs
    {
        #region EventArgs
        public ShootingEventArgs(eNkMAIDShootingType shootingType)
        {
            this.ShootingType = shootingType;
        }
        #endregion

        public eNkMAIDShootingType ShootingType { get; }
    }
    /// <summary>
    /// A new instance has both ids at zero, empty strings for Name, OriginalName and Version, and
    /// Availability set to true. Because of this, an id that was never set cannot be told apart
    /// from a real zero id.
    /// </summary>
    public class BellerioDevice
    {
        #region attribute
        private uint _currentItemId = 0;
        private uint _Pid = 0;
        #endregion

        #region constructor
        public BellerioDevice()
        {
        }
        #endregion

        #region property
        public uint ItemID { get { return this._currentItemId; } set { this._currentItemId = value; } }
        public uint P_id { get { return this._Pid; } set { this._Pid = value; } }
        public string Name { get { return this._Name; } set { this._Name = value; } }
        public string OriginalName { get { return this._OriginalName; } set { this._OriginalName = value; } }
        public bool Availability { get { return this._Availability; } set { this._Availability = value; } }
        public string Version { get { return this._Version; } set { this._Version = value; } }
        #endregion

        #region field
        private string _Name = string.Empty;
        private string _OriginalName = string.Empty;
        /// <summary>
        /// This is the only field whose default is not a zero or empty value.
        /// </summary>
        private bool _Availability = true;
        private string _Version = string.Empty;
        #endregion
    }
}
