/*
 * Holds an ordered list of units for one meter mode, each with a numeric scale string, a name and
 * a device type, and tracks one current unit and a base unit for analog and for digital use. The
 * current unit is stored as a position in the full list, but CurrentUnitIndex reads and writes it
 * as a position among the current type's units only. Changing CurrentType moves the current unit
 * on until it fits the new type. AddUnit builds the list, and subclasses supply Convert, which
 * works on unit indexes.
 */
namespace RaltaLia.Windows.Forms
{
    using System;
    using System.Collections;
    using System.Globalization;

    /// <summary>
    /// Summary description for MeterUnits.
    /// </summary>
    public abstract class MeterUnits
    {
        #region Member Variables

        /// <summary>
        /// All stay -1 until AddUnit or a setter sets them, and currentUnitIndex counts over every
        /// unit whatever its type.
        /// </summary>
        protected int currentUnitIndex=-1,baseUnitDigitalIndex=-1,baseUnitAnalogIndex=-1;

        internal class Unit
        {
            string scale;
            string name;
            DeviceType type;

            internal Unit(string s, string n, DeviceType t)
            {
                scale = s;
                name = n;
                type = t;
            }

            internal string Name
            {
                get { return name; }
                set { name = value; }
            }

            internal string Scale
            {
                get { return scale; }
                set { scale = value; }
            }

            /// <summary>
            /// Joins scale and name with a space when both are present, so scale "1000" and name
            /// "Hz" give "1000 Hz". With no scale it is the name alone, and with no name it is the
            /// scale, which may itself be empty.
            /// </summary>
            internal string FullName
            {
                get 
                {
                    if (scale != "" && name != "") return scale + " " + name;
                    if (scale == "" && name != "") return name;
                    return scale;
                }
            }

            internal DeviceType DeviceType
            {
                get { return type; }
                set { type = value; }
            }
            
        }

        ArrayList units = new ArrayList();
        DeviceType currentType = DeviceType.Digital;

        #endregion

        #region Properties

        /// <summary>
        /// Returns all modes.
        /// </summary>
        public string[] Units
        {
            get
            {
                string[] newUnits = new string[units.Count] ;

                for (int i=0; i<newUnits.Length; i++)
                    newUnits[i] = ((Unit)units[i]).FullName;

                return newUnits;
            }
        }

        public string BaseUnit
        {
            get
            {
                int ubaseUnitIndex;
                if (currentType==DeviceType.Analog) ubaseUnitIndex=baseUnitAnalogIndex;
                else ubaseUnitIndex=baseUnitDigitalIndex;
                if (ubaseUnitIndex < 0 || ubaseUnitIndex >= units.Count) return "";
                else return ((Unit)units[ubaseUnitIndex]).FullName;
            }
        }
        
        public int BaseUnitIndex
        {
            get
            {
                int ubaseUnitIndex;

                if (currentType==DeviceType.Analog) ubaseUnitIndex=baseUnitAnalogIndex;
                else ubaseUnitIndex=baseUnitDigitalIndex;

                return ubaseUnitIndex;
            }
            
            // Clamps like MeterMode.BaseModeIndex and stores the result for the current type,
            // taking the value as a position in the full list, unlike CurrentUnitIndex.
            set
            {
                int newIndex;

                if (value >= units.Count) newIndex = units.Count-1;
                else if (value < 0) newIndex = 0;
                else newIndex = value;

                if (currentType==DeviceType.Analog) baseUnitAnalogIndex = newIndex;
                else baseUnitDigitalIndex = newIndex;
            }
        }

        /// <summary>
        /// Gets the Full name of the current Unit.
        /// </summary>
        public string CurrentUnit
        {
            get
            {
                if (currentUnitIndex < 0 || currentUnitIndex >= units.Count) return "";
                else return ((Unit)(units[currentUnitIndex])).FullName;
            }
        }
        /// <summary>
        /// Gets the scale of the current Unit.
        /// </summary>
        public double CurrentScale
        {
            // An unset index or empty scale gives 0. Parsing with the invariant culture reads
            // "0.001" as one thousandth in any locale, and a scale that is not a number throws
            // FormatException.
            get
            {
                if (currentUnitIndex < 0 || currentUnitIndex >= units.Count ||
                    ((Unit)(units[currentUnitIndex])).Scale == "")
                    return 0;
                else
                    return double.Parse(((Unit)(units[currentUnitIndex])).Scale, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets the single Unit field of the current unit.
        /// Ex: for "MHz", returns "Hz"; for "ohm", returns "ohm".
        /// </summary>
        public string CurrentSingleUnit
        {
            get
            {
                if (currentUnitIndex < 0 || currentUnitIndex >= units.Count) return "";
                else return ((Unit)(units[currentUnitIndex])).Name;
            }
        }

        /// <summary>
        /// Gets all available device units (Digital or Analog).
        /// </summary>
        public string[] DeviceUnits
        {
            // Matches the device type exactly, so the result lines up with the positions
            // CurrentUnitIndex uses.
            get
            {
                ArrayList lvArray = new ArrayList();
                for (int i=0; i<units.Count; i++)
                {
                    if (((Unit)units[i]).DeviceType == CurrentType)
                    {
                        lvArray.Add(((Unit)units[i]).FullName);
                    }
                }
                return (string[])lvArray.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// Gets and sets the current unit index.
        /// </summary>
        public int CurrentUnitIndex
        {
            // Converts the stored full-list index into a position among units of the current type.
            // With units [Digital, Analog, Digital] and the third one current, a digital meter
            // reads 1.
            get
            {
                int deviceTypeIndex=0;

                for (int i =0; i < units.Count; i++)
                {
                    if (((Unit)units[i]).DeviceType == currentType)
                    {
                        // Compares positions, so while currentUnitIndex is still -1 nothing
                        // matches and -1 is returned.
                        if (i == currentUnitIndex) return deviceTypeIndex;
                        deviceTypeIndex++;
                    }
                }

                // Reached when the current unit is unset or not of the current type; the raw
                // full-list index is then returned.
                return currentUnitIndex;
            }

            // Takes a position among the current type's units and stores the matching full-list
            // index, but the first wrap uses the count of all units. Traced on [Digital, Analog,
            // Digital] with type Digital: 1 selects index 2, 2 finds no third digital unit and
            // falls back to the first, index 0, and -1 wraps to 2 and does the same. If no unit
            // has the current type, the index stays as it was and is then forced to 0 if out of
            // range.
            set
            {
                int newindex = value;
                int count = 0;
                bool isset = false;
                
                if (newindex >= units.Count) newindex = 0;
                else if (newindex < 0) newindex = units.Count-1;

                for (int i=0; i<units.Count; i++)
                {
                    if (((Unit)units[i]).DeviceType == currentType)
                    {
                        count++;
                        if (count == newindex+1)
                        {
                            currentUnitIndex = i;
                            isset = true;
                            break;
                        }
                    }
                }

                if (!isset)
                {
                    for (int i=0; i<units.Count; i++)
                    {
                        if (((Unit)units[i]).DeviceType == currentType)
                        {
                            currentUnitIndex = i;
                            break;
                        }
                    }
                }

                if (currentUnitIndex >= units.Count || currentUnitIndex < 0) currentUnitIndex = 0;
            }
        }

        /// <summary>
        /// Gets and sets the current device type: Analog or Digital.
        /// </summary>
        public DeviceType CurrentType
        {
            get
            {
                return currentType;
            }

            // The loop uses a bitwise AND, so a unit fits if its type shares any flag with the new
            // type. It steps CurrentUnitIndex one at a time, each step going through the getter
            // and the setter, and stops once the unit fits or the position comes back to where it
            // started.
            set
            {
                currentType = value;
                if (CurrentUnitIndex >= 0 && CurrentUnitIndex < units.Count)
                {
                    int deviceTypeCheckLoop = CurrentUnitIndex;

                    while ((((Unit)units[currentUnitIndex]).DeviceType & currentType) == 0 )
                    {
                        CurrentUnitIndex++;
                        
                        if (deviceTypeCheckLoop == CurrentUnitIndex) break;
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts a value between two units.
        /// </summary>
        /// <param name="val">The value to convert.</param>
        /// <param name="unitFrom">The unit the value is currently in.</param>
        /// <param name="unitTo">The unit to convert the value to.</param>
        /// <returns>The converted value in terms of unitTo's scales</returns>
        public abstract double Convert(double val, int unitFrom, int unitTo);

        /// <summary>
        /// Only the first unit marked as base for each type becomes that type's base, and later
        /// marks are ignored. If that first base unit has the current type it also becomes current,
        /// stored as its full-list index.
        /// </summary>
        public void AddUnit(string s, string n, DeviceType t, bool b)
        {
            int i;
            bool baseFound = false;
            i = units.Add(new Unit(s,n,t));

            if (b)
            {
                if (t == DeviceType.Analog && baseUnitAnalogIndex == -1)
                {
                    baseUnitAnalogIndex = i;
                    baseFound = true;
                }

                else if (t == DeviceType.Digital && baseUnitDigitalIndex == -1)
                {
                    baseUnitDigitalIndex = i;
                    baseFound = true;
                }

                if (t == currentType)
                {
                    if (baseFound) currentUnitIndex = i;
                }

            }
        }

        #endregion
    }
}
