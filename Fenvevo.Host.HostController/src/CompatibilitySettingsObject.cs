/*
 * Holds compatibility options: four independent boolean flags, each false until set, and a list of
 * BINITEM entries, all exposed through plain properties.
 */
using System.Collections.Generic;

namespace Fenvevo.Host.HostController
{
    public class CompatibilitySettingsObject
    {
        private bool _DisableFaceUp = false;
        private bool _IgnoreAppCollate = false;
        private bool _CombineSourceMediaList = false;
        private bool _ResetToDefault = false;

        /// <summary>
        /// Created along with the object, so BinList never returns null.
        /// </summary>
        private List<BINITEM> bins = new List<BINITEM>();

        // Public methods
        public CompatibilitySettingsObject()
        {
        }

        /// <summary>
        /// Returns the same list instance on every call and has no setter, so callers add or remove
        /// entries in place and every holder of this object sees the change.
        /// </summary>
        public List<BINITEM> BinList
        {
            get { return this.bins; }
        }

        public bool DisableFaceUp
        {
            set { this._DisableFaceUp = value; }
            get { return _DisableFaceUp; }
        }

        public bool IgnoreAppCollate
        {
            set { this._IgnoreAppCollate = value; }
            get { return _IgnoreAppCollate; }
        }

        public bool CombineSourceMediaList
        {
            set { this._CombineSourceMediaList = value; }
            get { return _CombineSourceMediaList; }
        }

        public bool ResetToDefault
        {
            set { this._ResetToDefault = value; }
            get { return _ResetToDefault; }
        }
    }
}
