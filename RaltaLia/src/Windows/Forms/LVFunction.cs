using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// This class represents a LVDynamicMeter's function.
    /// </summary>
    public class LVFunction 
    {
        /// <summary>
        /// Variables.
        /// </summary>
        private string name;
        private string label;
        private int functionID;
        private MeterMode modes;

        public LVFunction(string n, int i, MeterMode m)
        {
            name = n;
            // Label starts equal to the name and can be changed separately from it.
            label = n;
            functionID = i;            
            modes = m;
        }

        /// <summary>
        /// Gets or sets the function's name.
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets the function's label.
        /// </summary>
        public string Label
        {
            get
            {
                return this.label;
            }

            set
            {
                this.label = value;
            }
        }

        /// <summary>
        /// Gets or sets the function's label ID.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return this.functionID;
            }

            set
            {
                this.functionID = value;
            }
        }

        /// <summary>
        /// Gets or sets the function's modes.
        /// </summary>
        public MeterMode Modes
        {
            get
            {
                return this.modes;
            }

            set
            {
                this.modes = value;
            }
        }

        /// <summary>
        /// Gets or sets the function's current mode ID.
        /// </summary>
        public int CurrentModeIndex
        {
            get
            {
                // Goes through Modes, so it throws if Modes is null, while Translate allows null.
                return this.modes.CurrentModeIndex;
            }

            set
            {
                this.modes.CurrentModeIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the current mode's current unit ID.
        /// </summary>
        public int CurrentUnitsIndex
        {
            get
            {
                // Delegates to modes.CurrentUnits, so Modes must be set.
                return this.modes.CurrentUnits.CurrentUnitIndex;
            }

            set
            {
                this.modes.CurrentUnits.CurrentUnitIndex = value;
            }
        }

        /// <summary>
        /// Returns the function's name used for comboBox display.
        /// </summary>
        /// <returns>The function's name.</returns>
        public override string ToString()
        {
            // Combo boxes show Name, not Label.
            return this.name;
        }

        /// <summary>
        /// Translates the modes' strings into the active culture.
        /// </summary>
        public void Translate()
        {
            // With no modes there is nothing to translate.
            if (this.modes != null)
            {
                this.modes.Translate();
            }
        }
    }
}
