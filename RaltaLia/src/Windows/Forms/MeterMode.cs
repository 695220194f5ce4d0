/*
 * Keeps an ordered list of named meter modes, each paired with its own MeterUnits, and tracks the
 * current mode plus a base mode for analog and for digital use. Subclasses fill the list in
 * InitMode through AddMode, and Translate empties and rebuilds it the same way while keeping the
 * current position. Setting CurrentType passes the type on to every mode's MeterUnits, so modes
 * and units follow the same device type. Mode indexes wrap when stepped past either end, and
 * DoubleModeSwitch steps through the mode indexes stored in DoubleModeSwitchArray.
 */
namespace RaltaLia.Windows.Forms
{
    using System;
    using System.Collections;

    /// <summary>
    /// Meter modes
    /// </summary>
    public abstract class MeterMode
    {
        #region Class Definitions

        internal class Mode
        {
            internal string name;
            MeterUnits units;
            
            internal Mode(string n, MeterUnits u)
            {
                name = n;
                units = u;
            }
            
            internal string Name
            {
                get { return name; }
                set { name = value; }
            }
            
            internal MeterUnits Units
            {
                get { return units; }
                set { units = value; }
            }
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// While true, adding a base mode through AddMode also makes it current. The indexes start
        /// at -1 until a mode sets them, and base indexes are kept apart for analog and digital so
        /// each device type has its own default mode.
        /// </summary>
        protected bool isBase = true;
        protected int currentModeIndex=-1, baseModeDigitalIndex=-1,baseModeAnalogIndex=-1;
        protected int[] doubleModeSwitchArray = new int[2];
        protected int doubleModeSwitch=-1;

        ArrayList modes = new ArrayList();
        DeviceType currentType = DeviceType.Digital;
        #endregion

        #region Properties

        /// <summary>
        /// Returns all modes.
        /// </summary>
        public string[] Modes
        {
            get
            {
                string[] newModes = new string[modes.Count] ;

                for (int i=0; i<newModes.Length; i++)
                {
                    newModes[i] = ((Mode)modes[i]).Name;
                }
                return newModes;
            }
        }

        /// <summary>
        /// The base mode
        /// </summary>
        public string BaseMode
        {
            // Picks the analog or digital base index by the current type and returns an empty
            // string while that index is unset or beyond the list.
            get
            {
                int ubaseModeIndex;
                if (currentType==DeviceType.Analog) ubaseModeIndex=baseModeAnalogIndex;
                else ubaseModeIndex=baseModeDigitalIndex;
                
                if (ubaseModeIndex < 0 || ubaseModeIndex >= modes.Count) return "";
                else return ((Mode)modes[ubaseModeIndex]).Name;
            }
        }
        
        public int BaseModeIndex
        {
            get
            {
                int ubaseModeIndex;
                
                if (currentType==DeviceType.Analog) ubaseModeIndex=baseModeAnalogIndex;
                else ubaseModeIndex=baseModeDigitalIndex;
                
                return ubaseModeIndex;
            }
            
            // Clamps rather than wraps, so with three modes 7 becomes 2 and -4 becomes 0, and the
            // result is stored only for the current device type. With an empty list any value of 0
            // or more gives -1.
            set
            {
                int newIndex;
                
                if (value >= modes.Count) newIndex = modes.Count-1;
                else if (value < 0) newIndex = 0;
                else newIndex = value;
                
                if (currentType==DeviceType.Analog) baseModeAnalogIndex = newIndex;
                else baseModeDigitalIndex = newIndex;
            }
        }

        /// <summary>
        /// Returns the units of a mode.
        /// </summary>
        public string[] Units(string mode)
        {
            // Returns the full unit list of the first mode whose name matches exactly, or null
            // when none does.
            for(int i=0; i<modes.Count; i++)
            {
                if (((Mode)modes[i]).Name == mode)
                    return ((Mode)modes[i]).Units.Units;
            }
            return null;
        }

        /// <summary>
        /// Gets and sets the current type: either DeviceType.Analog or DeviceType.Digital.
        /// </summary>
        public DeviceType CurrentType
        {
            get
            {
                return currentType;
            }

            // Every mode's MeterUnits gets the new type, and each may then move its own current
            // unit to fit it.
            set
            {
                currentType = value;
                for (int i=0; i<modes.Count; i++) ((Mode)modes[i]).Units.CurrentType = currentType;
            }
        }


        /// <summary>
        /// Gets the Name of the current mode.
        /// </summary>
        public string CurrentMode
        {
            get
            {
                if (currentModeIndex < 0 || currentModeIndex >= modes.Count) return "";
                else return ((Mode)(modes[currentModeIndex])).Name;
            }
        }

        /// <summary>
        /// Gets the current units instance.
        /// </summary>
        public MeterUnits CurrentUnits
        {
            get
            {
                if (currentModeIndex < 0 || currentModeIndex >= modes.Count) return null;
                else return ((Mode)(modes[currentModeIndex])).Units;
            }
        }

        /// <summary>
        /// Gets the device units (units for analog OR digital)
        /// </summary>
        public string[] DeviceUnits
        {
            get
            {
                if (modes.Count==0) return new string[0];
                if (currentModeIndex < 0 || currentModeIndex >= modes.Count) return new string[0];
                else return ((Mode)modes[currentModeIndex]).Units.DeviceUnits;
            }
        }

        /// <summary>
        /// Gets and sets the current mode index.
        /// </summary>
        public int CurrentModeIndex
        {
            get
            {
                return currentModeIndex;
            }

            // Wraps instead of clamping so callers can step forward or back through the modes:
            // with three modes, 3 becomes 0 and -1 becomes 2.
            set
            {
                if (value >= modes.Count) currentModeIndex = 0;
                else if (value < 0) currentModeIndex = modes.Count-1;
                else currentModeIndex = value;
            }
        }

        /// <summary>
        /// Number of modes.
        /// </summary>
        public int Count
        {
            get
            {
                return modes.Count;
            }
        }

        public int[] DoubleModeSwitchArray
        {
            get
            {
                return doubleModeSwitchArray;
            }

            set
            {
                doubleModeSwitchArray = value;
            }
        }

        public int DoubleModeSwitch
        {
            get
            {
                return doubleModeSwitch;
            }

            // Wraps the switch position within the array, then makes the stored mode index
            // current, which CurrentModeIndex wraps again. With the array {4, 1}, setting 2 wraps
            // to 0 and selects mode 4, while setting -1 wraps to 1 and selects mode 1.
            set
            {
                doubleModeSwitch = value;
                if (doubleModeSwitch >= doubleModeSwitchArray.Length) doubleModeSwitch = 0;
                else if (doubleModeSwitch < 0) doubleModeSwitch = doubleModeSwitchArray.Length-1;

                CurrentModeIndex = doubleModeSwitchArray[doubleModeSwitch];
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Abstract InitMode for inheriting classes.
        /// </summary>
        protected abstract void InitMode();
        
        /// <summary>
        /// The position comes from ArrayList.Add. A base mode is recorded for the current device
        /// type, and a later base mode of that type replaces an earlier one.
        /// </summary>
        public void AddMode(string n, MeterUnits u, bool b)
        {
        	int i = modes.Add(new Mode(n, u));
            if (b)
            {
            	if (currentType==DeviceType.Analog) baseModeAnalogIndex = i;
            	else baseModeDigitalIndex = i;
            	if (isBase)
            	{
             		currentModeIndex = i;
            	}
            }
        }

        public virtual int GetCurrentModeInt()
        {
            return CurrentModeIndex;
        }

        /// <summary>
        /// Saves both positions, rebuilds the list through InitMode, then restores them.
        /// CurrentModeIndex goes through its setter and so wraps if the rebuilt list is shorter,
        /// while doubleModeSwitch is written to the field so the array is not read again. Clear
        /// only empties the list, so base indexes remain unless InitMode sets them again.
        /// </summary>
        public virtual void Translate()
        {
            int babak = currentModeIndex;
            int babak2 = doubleModeSwitch;
            Clear();
            InitMode();
            CurrentModeIndex = babak;
            doubleModeSwitch = babak2;
        }

        #endregion

        #region Constructors

        public MeterMode(){}

        #endregion

        #region Clone

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the mode list, DoubleModeSwitchArray and
        /// every MeterUnits object with the original, and changes made through one show in the
        /// other.
        /// </summary>
        public MeterMode Clone()
        {
            return (MeterMode)MemberwiseClone();
        }

        #endregion

        protected void Clear()
        {
            modes.Clear();
        }

    }
}
