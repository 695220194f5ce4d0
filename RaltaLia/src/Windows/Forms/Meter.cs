/*
 * Shows one numeric reading in a resizable tile, either as a large digital label or as an analog
 * needle panel with a smaller numeric label, with mode, units and scale taken from the Modes of
 * the assigned LVMeterType's current function. Readings arrive through Value or AnalogValue, which
 * re-enter themselves on the UI thread. They are clamped against the panel scale or the digital
 * limits and set DisplayState, which picks the label colours. Clicks on the tag, mode, units,
 * display and description change local state first and then raise MeterSettingChanged. Right
 * clicks are passed on through MeterRightClick, and each resize rescales the child controls from a
 * 115 by 115 design layout.
 */
using RaltaLia.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RaltaLia.Windows.Forms
{
    public class Meter : UserControl
    {
        /// <summary>
        /// Starts digital; InitializeComponent matches this by leaving digitalDisplayLabel visible
        /// and hiding analogDisplayLabel and analogMeterPanel.
        /// </summary>
        private DeviceType displayType = DeviceType.Digital;
        /// <summary>
        /// Last reading shown on the numeric labels; in digital mode it may hold a clamped limit
        /// rather than the value passed in.
        /// </summary>
        private double val = 0;
        /// <summary>
        /// Kept apart from val and drives only the needle, never the numeric labels.
        /// </summary>
        private double analogVal = 0;
        /// <summary>
        /// Matches the designer Min of -100 on analogMeterPanel.
        /// </summary>
        private Range analogRange = Range.Minus100_100;
        /// <summary>
        /// The ...Init fields hold each child's left, top, width and height in the 115 by 115
        /// design layout, and ResizeMeter multiplies them by the current size over wInit or hInit.
        /// Fields without an initializer start at 0, so those controls stay at the left or top edge
        /// at any size. IsMeteringEms rewrites some of them.
        /// </summary>
        private int tagCheckBoxInitLeft;
        private int tagCheckBoxInitTop;
        private int tagCheckBoxInitWidth = 43;
        private int tagCheckBoxInitHeight = 22;
        private int fctButtonInitLeft = 35;
        private int fctButtonInitTop;
        private int fctButtonInitWidth = 80;
        private int fctButtonInitHeight = 22;
        private int descTextBoxInitLeft = 41;
        private int descTextBoxInitTop = 1;
        private int descTextBoxInitWidth = 70;
        private int descTextBoxInitHeight = 20;
        private int analogMeterPanelInitLeft;
        private int analogMeterPanelInitTop = 24;
        private int analogMeterPanelInitWidth = 115;
        private int analogMeterPanelInitHeight = 54;
        private int digitalDisplayLabelInitLeft;
        private int digitalDisplayLabelInitTop = 35;
        private int digitalDisplayLabelInitWidth = 115;
        private int digitalDisplayLabelInitHeight = 40;
        private int analogDisplayLabelInitLeft = 27;
        private int analogDisplayLabelInitTop = 67;
        private int analogDisplayLabelInitWidth = 60;
        private int analogDisplayLabelInitHeight = 19;
        private int modeButtonInitLeft;
        private int modeButtonInitTop = 89;
        private int modeButtonInitWidth = 45;
        private int modeButtonInitHeight = 22;
        private int unitsButtonInitLeft = 45;
        private int unitsButtonInitTop = 89;
        private int unitsButtonInitWidth = 70;
        private int unitsButtonInitHeight = 22;
        /// <summary>
        /// While false, Value and AnalogValue drop new readings and UpdateDisplayColors paints both
        /// labels black on black.
        /// </summary>
        private bool active = true;
        private DisplayState displayState;
        private bool kilo = false;
        /// <summary>
        /// Format string used for every numeric label; for example 3.14159 gives "3.142" and 0.5
        /// gives "0.500".
        /// </summary>
        private string precision = "#0.000";
        /// <summary>
        /// Same as the Size set in InitializeComponent, so a 115 by 115 meter keeps the Init
        /// coordinates unchanged.
        /// </summary>
        private const float wInit = 115;
        private const float hInit = 115;
        /// <summary>
        /// In digital mode this takes precedence over the limit checks, so a clipping reading is
        /// neither clamped nor marked Exceeded.
        /// </summary>
        private bool clipping = false;
        /// <summary>
        /// Digital readings at or beyond these limits are replaced by the limit itself; for example
        /// 12000 is shown as "9999.000".
        /// </summary>
        private double digitalValMax = 9999;
        private double digitalValMin = -9999;
        /// <summary>
        /// While false the description box stays read-only, and focus leaving it raises no event.
        /// </summary>
        private bool isEditable = true;
        /// <summary>
        /// Rectangle.Empty until the first mouse-down on a child, which keeps OnControlMouseMove
        /// from forwarding anything before then.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Selects between two header layouts and decides whether descTextBox is hidden while the
        /// analog display is shown.
        /// </summary>
        private bool isMeteringEms = false;

        private System.ComponentModel.IContainer components = null;
        private LVButton modeButton;
        private LVButton unitsButton;
        private LVCheckBox tagCheckBox;
        private AnalogMeterPanel analogMeterPanel;
        private LVLabel analogDisplayLabel;
        private LVLabel digitalDisplayLabel;
        private LVButton fctButton;
        private LVTextBox descTextBox;

        //定义事件代表
        //定义三个参数：target-目标，index-索引，value-传入的值
        delegate void SetValueThreadSafe(object obj, object value, object[] index);
        /// <summary>
        /// Both delegates match PropertyInfo.SetValue(object, object, object[]), so a property's
        /// setter can be bound through reflection and handed to Control.Invoke with the arguments
        /// target, value and a null index.
        /// </summary>
        delegate void SetAnalogValueThreadSafe(object obj, object value, object[] index);
        public delegate void MeterSettingChangedHandler(object sender, MeterEventArgs e);

        /// <summary>
        /// Raised after a user action has already changed this meter; ButtonType separates tag,
        /// function, mode and analog range clicks, while display, unit and description changes send
        /// arguments with no ButtonType set.
        /// </summary>
        public event MeterSettingChangedHandler MeterSettingChanged;

        // meter settings that need to be sent to remote meters

        public double AnalogValue
        {
            // Moves only the needle; neither numeric label changes, and in digital mode the value
            // is stored but the panel is not touched.
            set { 
                if (this.InvokeRequired == true)
                {
                    // Off the UI thread this binds the property's own setter and runs it through
                    // Invoke, which re-enters this setter on the UI thread and blocks until it
                    // finishes; the early return keeps the work from running twice.
                    SetAnalogValueThreadSafe d = new SetAnalogValueThreadSafe(this.GetType().GetProperty("AnalogValue").SetValue);
                    Invoke(d, new object[] { this, value, null });
                    return;
                }
                // Readings are dropped while inactive, so analogVal keeps its previous value.
                if (!Active) return;             
                analogVal = value;
                // if display is analog
                if (DisplayType == DeviceType.Analog)
                {
                    // The needle is pinned to the scale ends; for example with ScaleMax 250 a
                    // reading of 300 sets the needle at 250 while analogVal keeps 300.
                    if (analogVal > analogMeterPanel.ScaleMax)
                        analogMeterPanel.Value = analogMeterPanel.ScaleMax;
                    else if (analogVal < analogMeterPanel.ScaleMin)
                        analogMeterPanel.Value = analogMeterPanel.ScaleMin;
                    else
                        // set the panel value, which takes care of refreshing the needle & digits
                        analogMeterPanel.Value = analogVal;
                }
                LVThreadSafe.Refresh(this);
            }
            get { return analogVal; }
        }


        /// <summary>
        /// Main reading: stores it, classifies it into DisplayState, writes both numeric labels and
        /// moves the needle panel.
        /// </summary>
        public double Value
        {
            get { return val; }
            set
            {
                // Same re-entry through Invoke as AnalogValue, except that any exception from the
                // marshalled call is caught and the reading is dropped.
                if (InvokeRequired == true)
                {
                    try
                    {
                        SetValueThreadSafe d = new SetValueThreadSafe(this.GetType().GetProperty("Value").SetValue);
                        Invoke(d, new object[] { this, value, null });
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    return;
                }
                // Inactive meters keep their last reading; OnUnitClick and OnDigitalDisplayClick
                // replay Value only when Active for the same reason.
                if (!Active) return;

                // In analog mode val keeps the raw reading even when out of scale, so the digital
                // label written at the end shows the unclamped number while the analog label shows
                // the scale end.
                val = value;


                // if display is analog
                if (DisplayType == DeviceType.Analog)
                {
                    // if greater than max scale limit
                    if (val > analogMeterPanel.ScaleMax)
                    {
                        // set displayState
                        DisplayState = DisplayState.Exceeded;
                        // set analog display to end of scale sign
                        LVThreadSafe.SetText(analogDisplayLabel, (analogMeterPanel.ScaleMax).ToString(precision));
                        // set the panel value, which takes care of refreshing the needle & digits
                        analogMeterPanel.Value = analogMeterPanel.ScaleMax;
                    }
                    // if less than min scale limit
                    else if (val < analogMeterPanel.ScaleMin)
                    {
                        // Below the scale, for example -300 with ScaleMin -250, the analog label
                        // reads "-250.000" and the needle sits at the left end.
                        DisplayState = DisplayState.Exceeded;
                        LVThreadSafe.SetText(analogDisplayLabel, (analogMeterPanel.ScaleMin).ToString(precision));
                        // set the panel value, which takes care of refreshing the needle & digits
                        analogMeterPanel.Value = analogMeterPanel.ScaleMin;
                    }
                    // within scale limits
                    else
                    {
                        // if display is clipping, necessarily within limits
                        // as out of limits values are handled above as 'Exceeded' even though clipping
                        if (clipping == true)
                            DisplayState = DisplayState.Clipping;
                        else
                            DisplayState = DisplayState.Normal;
                        // update analog display
                        LVThreadSafe.SetText(analogDisplayLabel, val.ToString(precision));
                        // set the panel value, which takes care of refreshing the needle & digits
                        analogMeterPanel.Value = val;
                    }
                }
                else        // if display is digital
                {
                    // Clipping wins over the limit checks here; otherwise a reading equal to
                    // digitalValMax or digitalValMin already counts as Exceeded, because both
                    // comparisons include equality.
                    if (clipping == true)
                        DisplayState = DisplayState.Clipping;
                    else if (val >= digitalValMax)
                    {
                        // Clamps val itself, so the Value getter afterwards returns the limit
                        // rather than the reading passed in.
                        val = digitalValMax;
                        DisplayState = DisplayState.Exceeded;
                    }
                    else if (val <= digitalValMin)
                    {
                        val = digitalValMin;
                        DisplayState = DisplayState.Exceeded;
                    }
                    else
                        DisplayState = DisplayState.Normal;

                    // The analog label and needle are kept in step while hidden, so switching to
                    // analog shows current numbers before the next reading arrives.
                    LVThreadSafe.SetText(analogDisplayLabel, val.ToString(precision));
                    // set the panel value, which takes care of refreshing the needle & digits
                    analogMeterPanel.Value = val;
                }
                // Runs for both modes, after the digital branch may have clamped val.
                LVThreadSafe.SetText(digitalDisplayLabel, val.ToString(precision));

                LVThreadSafe.Refresh(this);

                return;
            }
        }

        public DisplayState DisplayState
        {
            get { return displayState; }
            set
            {
                // Setting any state, even the current one, recolours both labels and refreshes the
                // control.
                displayState = value;
                UpdateDisplayColors();
                LVThreadSafe.Refresh(this);
            }
        }

        public bool Kilo
        {
            get { return kilo; }
            set
            {
                kilo = value;
                // The "k" prefix is applied only when Modes exists; without a meter type the units
                // button keeps its old text. UpdateMode, OnUnitClick and the display click
                // handlers write the unit without this prefix.
                if (Modes != null)
                    if (kilo == true)
                        LVThreadSafe.SetText(unitsButton, "k" + Modes.CurrentUnits.CurrentUnit);
                    else
                        LVThreadSafe.SetText(unitsButton, Modes.CurrentUnits.CurrentUnit);
            }
        }

        /// <summary>
        /// MeterName, MeterFunction and Description read and write the text of the tag check box,
        /// the function button and the description box through LVThreadSafe.
        /// </summary>
        public string MeterName
        {
            get { return LVThreadSafe.GetText(tagCheckBox); }
            set { LVThreadSafe.SetText(tagCheckBox, value); }
        }

        public string MeterFunction
        {
            get { return LVThreadSafe.GetText(fctButton); }
            set { LVThreadSafe.SetText(fctButton, value); }
        }

        public string Description
        {
            get { return LVThreadSafe.GetText(descTextBox); }
            set { LVThreadSafe.SetText(descTextBox, value); }
        }

        public MeterMode Modes
        {
            get
            {
                // Derived on every read from meterType's current function, so it is null until
                // MeterType is set and whenever that type has no current function.
                if (meterType != null && meterType.GetCurrentFunction() != null)
                    return meterType.GetCurrentFunction().Modes;
                else
                    return null;
            }
        }

        public bool Active
        {
            get { return active; }
            set
            {
                // Hides or shows the needle and matches the tag check box to the new state;
                // readings are not rewritten, only recoloured.
                active = value;
                if (active)
                {
                    analogMeterPanel.ShowNeedle = true;
                    tagCheckBox.Checked = true;

                }
                else
                {
                    analogMeterPanel.ShowNeedle = false;
                    tagCheckBox.Checked = false;
                }

                UpdateDisplayColors();

            }
        }

        public DeviceType DisplayType
        {
            get { return displayType; }
            set
            {
                displayType = value;
                // Swaps visibility and enabled state between the analog label plus panel and the
                // digital label. Modes and the scale are not updated here; the click handlers do
                // that after calling this setter.
                if (displayType == DeviceType.Analog)
                {
                    LVThreadSafe.SetVisible(analogDisplayLabel, true);
                    LVThreadSafe.SetEnable(analogDisplayLabel, true);
                    LVThreadSafe.SetVisible(analogMeterPanel, true);
                    LVThreadSafe.SetEnable(analogMeterPanel, true);
                    LVThreadSafe.SetVisible(digitalDisplayLabel, false);
                    LVThreadSafe.SetEnable(digitalDisplayLabel, false);
                    // In the IsMeteringEms layout the description box is shown only with the
                    // digital display.
                    if (isMeteringEms)
                    {
                        LVThreadSafe.SetVisible(descTextBox, false);
                    }
                }
                else
                {
                    LVThreadSafe.SetVisible(analogDisplayLabel, false);
                    LVThreadSafe.SetEnable(analogDisplayLabel, false);
                    LVThreadSafe.SetVisible(analogMeterPanel, false);
                    LVThreadSafe.SetEnable(analogMeterPanel, false);
                    LVThreadSafe.SetVisible(digitalDisplayLabel, true);
                    LVThreadSafe.SetEnable(digitalDisplayLabel, true);
                    if (isMeteringEms)
                    {
                        LVThreadSafe.SetVisible(descTextBox, true);
                    }
                }
            }
        }

        public Range AnalogRange
        {
            get { return analogRange; }
            set { 
                analogRange = value;
                // Zero_100 puts both Min and ScaleMin at 0 and hides the centre tag; Minus100_100
                // sets Min to -100 and mirrors the scale, so a CurrentScale of 250 gives ScaleMin
                // -250 and ScaleMax 250. Without Modes only Min, the tag and, for Zero_100,
                // ScaleMin change.
                if (analogRange == Range.Zero_100)
                {
                    analogMeterPanel.ShowCeterTag = false;
                    analogMeterPanel.Min = 0;
                    analogMeterPanel.ScaleMin = 0;
                }
                else
                {
                    analogMeterPanel.ShowCeterTag = true;
                    analogMeterPanel.Min = -100;
                    if (Modes != null)
                        analogMeterPanel.ScaleMin = -Modes.CurrentUnits.CurrentScale;
                }
                if (Modes != null)
                    analogMeterPanel.ScaleMax = Modes.CurrentUnits.CurrentScale;
            }
        }

        /// <summary>
        /// Precision, Clipping and the digital limits take effect on the next Value set; the labels
        /// are not rewritten when they change.
        /// </summary>
        public string Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        public bool Clipping
        {
            get { return clipping; }
            set { clipping = value; }
        }

        public double DigitalValMax
        {
            get { return digitalValMax; }
            set { digitalValMax = value; }
        }

        public double DigitalValMin
        {
            get { return digitalValMin; }
            set { digitalValMin = value; }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set { isEditable = value; }
        }
        public bool IsMeteringEms
        {
            get { return isMeteringEms; }
            set { 
                isMeteringEms = value; 
                // The IsMeteringEms layout narrows the tag, shows the function button, moves the
                // description box to a full-width second row (left 0, top 23, width 115) and
                // lowers the digital label to top 47 to make room.
                if (isMeteringEms)
                {
                    tagCheckBoxInitWidth = 35;
                    fctButton.Visible = true;
                    descTextBoxInitLeft = 0;
                    descTextBoxInitTop = 23;
                    descTextBoxInitWidth = 115;
                    digitalDisplayLabelInitTop = 47;
                }
                else
                {
                    tagCheckBoxInitWidth = 43;
                    fctButton.Visible = false;
                    descTextBoxInitLeft = 41;
                    descTextBoxInitTop = 1;
                    descTextBoxInitWidth = 70;
                    digitalDisplayLabelInitTop = 35;
                }
                // The Init fields are only read in ResizeMeter, so the new layout is applied at
                // once at the current size.
                ResizeMeter(this.Width, this.Height);
            }
            
        }
        private LVMeterType meterType;
        public LVMeterType MeterType
        {
            set
            {
                // meterType must be stored before Modes is read, because Modes is derived from it.
                meterType = value;
                if (Modes != null)
                {
                    // Modes is told the display type before the mode, unit and scale are read back
                    // from it; ScaleMin is mirrored only in Minus100_100 and otherwise stays at
                    // its current value.
                    Modes.CurrentType = DisplayType;
                    LVThreadSafe.SetText(modeButton, Modes.CurrentMode);
                    if (kilo == true)
                        LVThreadSafe.SetText(unitsButton, "k" + Modes.CurrentUnits.CurrentUnit);
                    else
                        LVThreadSafe.SetText(unitsButton, Modes.CurrentUnits.CurrentUnit);
                    analogMeterPanel.ScaleMax = Modes.CurrentUnits.CurrentScale;
                    if (analogRange == Range.Minus100_100)
                        analogMeterPanel.ScaleMin = -Modes.CurrentUnits.CurrentScale;
                }
            }
            get
            {
                return meterType;
            }
        }

        /// <summary>
        /// Disabling also deactivates the meter, but enabling leaves Active unchanged, so readings
        /// stay hidden until Active is set to true. The function button is not affected.
        /// </summary>
        public void EnableMeter(bool enable)
        {
            LVThreadSafe.SetEnable(tagCheckBox, enable);
            LVThreadSafe.SetEnable(modeButton, enable);
            LVThreadSafe.SetEnable(unitsButton, enable);
            LVThreadSafe.SetEnable(descTextBox, enable);
            if (enable == false)
                Active = false;
        }

        public void EnableMode(bool enable)
        {
            LVThreadSafe.SetEnable(modeButton, enable);
        }

        /// <summary>
        /// Requires Modes to be non-null, since it is dereferenced without a check, and writes Text
        /// directly, so it must run on the UI thread. The stored reading is not replayed against
        /// the new scale.
        /// </summary>
        public void UpdateMode()
        {
            modeButton.Text = Modes.CurrentMode;
            unitsButton.Text = Modes.CurrentUnits.CurrentUnit;
            // update scale
            analogMeterPanel.ScaleMax = Modes.CurrentUnits.CurrentScale;
            if (analogRange == Range.Minus100_100)
                analogMeterPanel.ScaleMin = -Modes.CurrentUnits.CurrentScale;
        }

        public void ShowSymbols(bool show)
        {
            analogMeterPanel.ShowSymbols = show;
        }


        #region event handlers

        /// <summary>
        /// A mouse click delivers MouseEventArgs through the Click event, which the cast relies on.
        /// Any non-right button toggles the range through AnalogRange, so the scale is updated
        /// before MeterSettingChanged is raised.
        /// </summary>
        private void OnAnalogMeterClick(object sender, System.EventArgs e)
        {
            // if right click
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                // send the mouse event to (the meter panel control)
                if (MeterRightClick != null)
                    MeterRightClick(sender, (MouseEventArgs)e);
            }
            else
            {
                // toggle range
                if (AnalogRange == Range.Minus100_100)
                    AnalogRange = Range.Zero_100;
                else
                    AnalogRange = Range.Minus100_100;

                // send mode changed event to DMMeter
                if (MeterSettingChanged != null)
                {
                    MeterEventArgs me = new MeterEventArgs();
                    me.ButtonType = ButtonTypeEnum.AnalogDisplay;
                    MeterSettingChanged(this, me);
                }
            }
        }

        /// <summary>
        /// Toggles the display type like OnDigitalDisplayClick, but does not rescale the panel or
        /// replay the stored reading.
        /// </summary>
        private void OnAnalogDisplayClick(object sender, System.EventArgs e)
        {
            // if right click
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                // send the mouse event to (the meter panel control)
                if (MeterRightClick != null)
                    MeterRightClick(sender, (MouseEventArgs)e);
            }
            else
            {
                // toggle display type
                if (DisplayType == DeviceType.Analog)
                    DisplayType = DeviceType.Digital;
                else
                    DisplayType = DeviceType.Analog;

                // change display type
                if (Modes != null)
                {
                    // Modes receives the new display type before the mode and unit texts are read
                    // back from it.
                    Modes.CurrentType = DisplayType;
                    LVThreadSafe.SetText(modeButton, Modes.CurrentMode);
                    LVThreadSafe.SetText(unitsButton, Modes.CurrentUnits.CurrentUnit);
                }

                // send display changed event to DMMeter
                if (MeterSettingChanged != null)
                    MeterSettingChanged(this, new MeterEventArgs());
            }
        }

        /// <summary>
        /// Toggles the display type, then refreshes mode, units and scale for it.
        /// </summary>
        private void OnDigitalDisplayClick(object sender, System.EventArgs e)
        {
            // if right click
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                // send the mouse event to (the meter panel control)
                if (MeterRightClick != null)
                    MeterRightClick(sender, (MouseEventArgs)e);
            }
            else
            {
                // toggle display type
                if (DisplayType == DeviceType.Analog)
                    DisplayType = DeviceType.Digital;
                else
                    DisplayType = DeviceType.Analog;

                // change display type
                if (Modes != null)
                {
                    Modes.CurrentType = DisplayType;
                    LVThreadSafe.SetText(modeButton, Modes.CurrentMode);
                    LVThreadSafe.SetText(unitsButton, Modes.CurrentUnits.CurrentUnit);
                    // update scale
                    analogMeterPanel.ScaleMax = Modes.CurrentUnits.CurrentScale;
                    if (analogRange == Range.Minus100_100)
                        analogMeterPanel.ScaleMin = -Modes.CurrentUnits.CurrentScale;
                    // Replaying the stored reading reclassifies and redraws it for the new display
                    // and scale; for example, after switching to analog with ScaleMax 250, a
                    // stored 300 becomes Exceeded and the analog label shows "250.000".
                    if (Active)
                        Value = Value;                 
                }

                // send display changed event to DMMeter
                if (MeterSettingChanged != null)
                    MeterSettingChanged(this, new MeterEventArgs());
            }
        }

        private void OnTagClick(object sender, EventArgs e)
        {
            // Active's setter sets tagCheckBox.Checked to match, so the check state follows Active
            // after the click.
            Active = !Active;

            // send active changed event to DMMeter 
            if (MeterSettingChanged != null)
            {
                MeterEventArgs me = new MeterEventArgs();
                me.ButtonType = ButtonTypeEnum.OnOff;
                MeterSettingChanged(this, me);
            }
        }

        /// <summary>
        /// Changes nothing locally; it only reports the click.
        /// </summary>
        private void OnFunctionClick(object sender, EventArgs e)
        {
            //send function click event to DMMeter
            if (MeterSettingChanged != null)
            {
                MeterEventArgs me = new MeterEventArgs();
                me.ButtonType = ButtonTypeEnum.Function;
                MeterSettingChanged(this, me);
            }
        }

        private void OnModeClick(object sender, System.EventArgs e)
        {
            if (Modes != null)
            {
                // While DoubleModeSwitch is not -1 the click advances it; otherwise
                // CurrentModeIndex advances. Neither index is wrapped here.
                if (Modes.DoubleModeSwitch != -1)
                    Modes.DoubleModeSwitch++;
                else
                    Modes.CurrentModeIndex++;
                UpdateMode();

                // send mode changed event to DMMeter
                if (MeterSettingChanged != null)
                {
                    MeterEventArgs me = new MeterEventArgs();
                    me.ButtonType = ButtonTypeEnum.Mode;
                    MeterSettingChanged(this, me);
                }

            }
        }

        private void OnUnitClick(object sender, System.EventArgs e)
        {
            if (Modes != null && Modes.CurrentUnits != null)
            {
                // Advances the unit, then rescales the panel and replays the reading so that
                // DisplayState and the labels match the new scale.
                Modes.CurrentUnits.CurrentUnitIndex++;
                LVThreadSafe.SetText(unitsButton, Modes.CurrentUnits.CurrentUnit);
                // update scale
                analogMeterPanel.ScaleMax = Modes.CurrentUnits.CurrentScale;
                if (analogRange == Range.Minus100_100)
                    analogMeterPanel.ScaleMin = -Modes.CurrentUnits.CurrentScale;
                if (Active)
                    Value = Value;

                // send unit changed event to DMMeter
                if (MeterSettingChanged != null)
                    MeterSettingChanged(this, new MeterEventArgs());
            }
        }

        /// <summary>
        /// The box is read-only by default and unlocks only on mouse-down when editing is allowed.
        /// </summary>
        private void OnDescMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //textbox will not allow text input until this event is fired
            if(isEditable)
                descTextBox.ReadOnly = false;
        }

        private void OnDescFocusLeave(object sender, System.EventArgs e)
        {
            if (!isEditable)
                return;

            // Locks the box again and moves focus to the tag, then writes the edited text back
            // through Description before reporting it.
            descTextBox.ReadOnly = true;
            tagCheckBox.Focus();

            Description = descTextBox.Text;

            // send description changed event to DMMeter
            if (MeterSettingChanged != null)
                MeterSettingChanged(this, new MeterEventArgs());

        }

        private void OnDescKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return locks the box and moves focus away; losing focus raises Leave, which runs
            // OnDescFocusLeave and reports the change.
            if (e.KeyCode == Keys.Return)
            {
                descTextBox.ReadOnly = true;
                tagCheckBox.Focus();
            }
        }

        #endregion event handlers
        #region controls event handlers

        /// <summary>
        /// Drag events on any child are re-raised as the meter's own, so a drop target on the meter
        /// works over the whole tile.
        /// </summary>
        private void OnControlDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            OnDragDrop(e);
        }

        private void OnControlDragLeave(object sender, System.EventArgs e)
        {
            OnDragLeave(e);
        }

        private void OnControlDragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            OnDragOver(e);
        }

        /// <summary>
        /// Only right button releases are forwarded; other buttons are ignored.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // if right click
            if (e.Button == MouseButtons.Right)
            {
                // send the mouse event to (the meter panel control)
                if (MeterRightClick != null)
                    MeterRightClick(sender, (MouseEventArgs)e);
            }
            else
            {
                return;
            }
        }
        private void OnModeMouseUp(object sender, MouseEventArgs e)
        {
            // if right click
            if (e.Button == MouseButtons.Right)
            {
                // send the mouse event to (the meter panel control)
                if (MeterRightClick != null)
                    MeterRightClick(sender, (MouseEventArgs)e);
            }
            else
            {
                return;
            }
        }
        /// <summary>
        /// The sender passed to MeterRightClick is the child control that got the event, or the
        /// meter itself when it comes from OnClick.
        /// </summary>
        public delegate void MeterRightClickHandler(object sender, MouseEventArgs e);
        public event MeterRightClickHandler MeterRightClick;

        private void OnClick(object sender, System.EventArgs e)
        {
            // if right click
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                // send the mouse event to (the meter panel control)
                if (MeterRightClick != null)
                    MeterRightClick(sender, (MouseEventArgs)e);
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Centres a DragSize box on the down point in the child's own coordinates; for example a 4
        /// by 4 drag size at (50, 30) gives a box from (48, 28) to (52, 32).
        /// </summary>
        private void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            // Remember the location of the initial mouse down, so we can determine if a drag should start (2 pixels either side of the inital down point)
            Size dragSize = SystemInformation.DragSize;
            dragBoxFromMouseDown = new Rectangle(
                                    new Point(
                                        e.X - (dragSize.Width / 2),
                                        e.Y - (dragSize.Height / 2)),
                                    dragSize);
        }

        private void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            // A left-button move outside the box re-raises MouseDown on the meter itself, so a
            // MouseDown handler on the meter can start a drag. The box is not cleared, so each
            // further move outside it raises MouseDown again.
            if ((e.Button == MouseButtons.Left) &&
                (dragBoxFromMouseDown != Rectangle.Empty) &&
                (!dragBoxFromMouseDown.Contains(e.X, e.Y)))
            {
                OnMouseDown(e);
            }
        }

        #endregion controls event handlers

        /// <summary>
        /// Resize is subscribed after InitializeComponent sets the size, so ResizeMeter does not
        /// run here; the designer positions hold until the first resize or IsMeteringEms change.
        /// </summary>
        public Meter()
        {
            InitializeComponent();
        }
        private void OnResize(object sender, System.EventArgs e)
        {
            float w = this.Width;
            float h = this.Height;
            ResizeMeter(w, h);
        }

        /// <summary>
        /// Each coordinate is its Init value times the current size over 115, truncated to int; at
        /// width 230 descTextBox.Left becomes 41 * 2 = 82 and unitsButton.Width becomes 70 * 2 - 2
        /// = 138. The small offsets are added after scaling, so they stay constant in pixels.
        /// </summary>
        private void ResizeMeter(float w, float h)
        {
            // resize pts for all parts of form to match design sizes
            tagCheckBox.Left = (int)(tagCheckBoxInitLeft * w / wInit);
            fctButton.Left = (int)(fctButtonInitLeft * w / wInit);
            descTextBox.Left = (int)(descTextBoxInitLeft * w / wInit);
            analogMeterPanel.Left = (int)(analogMeterPanelInitLeft * w / wInit);
            digitalDisplayLabel.Left = (int)(digitalDisplayLabelInitLeft * w / wInit + 1);
            analogDisplayLabel.Left = (int)(analogDisplayLabelInitLeft * w / wInit);
            modeButton.Left = (int)(modeButtonInitLeft * w / wInit);
            unitsButton.Left = (int)(unitsButtonInitLeft * w / wInit);

            tagCheckBox.Top = (int)(tagCheckBoxInitTop * h / hInit);
            fctButton.Top = (int)(fctButtonInitTop * h / wInit);
            descTextBox.Top = (int)(descTextBoxInitTop * h / hInit);
            analogMeterPanel.Top = (int)(analogMeterPanelInitTop * h / hInit);
            digitalDisplayLabel.Top = (int)(digitalDisplayLabelInitTop * h / hInit);
            analogDisplayLabel.Top = (int)(analogDisplayLabelInitTop * h / hInit);
            modeButton.Top = (int)(modeButtonInitTop * h / hInit);
            unitsButton.Top = (int)(unitsButtonInitTop * h / hInit);

            tagCheckBox.Width = (int)(tagCheckBoxInitWidth * w / wInit);
            fctButton.Width = (int)(fctButtonInitWidth * w / wInit - 2);
            descTextBox.Width = (int)(descTextBoxInitWidth * w / wInit);
            analogMeterPanel.Width = (int)(analogMeterPanelInitWidth * w / wInit - 2);
            digitalDisplayLabel.Width = (int)(digitalDisplayLabelInitWidth * w / wInit - 4);
            analogDisplayLabel.Width = (int)(analogDisplayLabelInitWidth * w / wInit);
            modeButton.Width = (int)(modeButtonInitWidth * w / wInit);
            unitsButton.Width = (int)(unitsButtonInitWidth * w / wInit - 2);

            tagCheckBox.Height = (int)(tagCheckBoxInitHeight * h / hInit);
            fctButton.Height = (int)(fctButtonInitHeight * h / hInit);
            descTextBox.Height = (int)(descTextBoxInitHeight * h / hInit);
            analogMeterPanel.Height = (int)(analogMeterPanelInitHeight * h / hInit);
            digitalDisplayLabel.Height = (int)(digitalDisplayLabelInitHeight * h / hInit);
            analogDisplayLabel.Height = (int)(analogDisplayLabelInitHeight * h / hInit);
            modeButton.Height = (int)(modeButtonInitHeight * h / hInit);
            unitsButton.Height = (int)(unitsButtonInitHeight * h / hInit);
            // resize font sizes for all parts of form to match design sizes, when enlarging font size
            // note: font sizes for 16" full size meters look good just below designed font sizes
            // and so if the window is reset to half size then fonts will not be resized smaller
            if (h >= hInit)
            {
                // Fonts only grow: at height 230 the digital label becomes 20.25 * 2 = 40.5 pt.
                // Below 115 the fonts keep their last size, so a meter shrunk after enlarging
                // keeps the large fonts.
                tagCheckBox.Font = new Font(tagCheckBox.Font.FontFamily, 8.25f * h / hInit);
                fctButton.Font = new Font(fctButton.Font.FontFamily, 8.25f * h / hInit);
                descTextBox.Font = new Font(descTextBox.Font.FontFamily, 8.25f * h / hInit);
                analogMeterPanel.Font = new Font(analogMeterPanel.Font.FontFamily, 7.0f * h / hInit);
                digitalDisplayLabel.Font = new Font(digitalDisplayLabel.Font.FontFamily, 20.25f * h / hInit);
                analogDisplayLabel.Font = new Font(analogDisplayLabel.Font.FontFamily, 12.0f * h / hInit);
                modeButton.Font = new Font(modeButton.Font.FontFamily, 8.25f * h / hInit);
                unitsButton.Font = new Font(unitsButton.Font.FontFamily, 8.25f * h / hInit);
            }



        }

        /// <summary>
        /// Normal draws lime, Clipping yellow and any other state red, all on green. An inactive
        /// meter gets black text on black, which hides the number. Reads the fields directly, so it
        /// reflects active and displayState at call time.
        /// </summary>
        private void UpdateDisplayColors()
        {
            if (active)
            {
                if (displayState == DisplayState.Normal)
                {
                    LVThreadSafe.SetForeColor(analogDisplayLabel, Color.Lime);
                    LVThreadSafe.SetForeColor(digitalDisplayLabel, Color.Lime);
                }
                else if (displayState == DisplayState.Clipping)
                {
                    LVThreadSafe.SetForeColor(analogDisplayLabel, Color.Yellow);
                    LVThreadSafe.SetForeColor(digitalDisplayLabel, Color.Yellow);
                }
                else
                {
                    LVThreadSafe.SetForeColor(analogDisplayLabel, Color.Red);
                    LVThreadSafe.SetForeColor(digitalDisplayLabel, Color.Red);
                }
                LVThreadSafe.SetBackColor(analogDisplayLabel, Color.Green);
                LVThreadSafe.SetBackColor(digitalDisplayLabel, Color.Green);
            }
            else
            {
                LVThreadSafe.SetForeColor(analogDisplayLabel, Color.Black);
                LVThreadSafe.SetBackColor(analogDisplayLabel, Color.Black);
                LVThreadSafe.SetForeColor(digitalDisplayLabel, Color.Black);
                LVThreadSafe.SetBackColor(digitalDisplayLabel, Color.Black);
            }
        }

        /// <summary>
        /// Zero_100 gives a one-sided scale starting at 0; Minus100_100 gives a scale symmetric
        /// about the centre tag.
        /// </summary>
        public enum Range
        {
            Zero_100,
            Minus100_100
        }

        #region Dispose & Initialize

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent; the child controls are released
            // by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.fctButton = new RaltaLia.Windows.Forms.LVButton();
            this.analogDisplayLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.digitalDisplayLabel = new RaltaLia.Windows.Forms.LVLabel();
            this.modeButton = new RaltaLia.Windows.Forms.LVButton();
            this.tagCheckBox = new RaltaLia.Windows.Forms.LVCheckBox();
            this.unitsButton = new RaltaLia.Windows.Forms.LVButton();
            this.analogMeterPanel = new RaltaLia.Windows.Forms.AnalogMeterPanel();
            this.descTextBox = new RaltaLia.Windows.Forms.LVTextBox();
            this.SuspendLayout();
            // 
            // fctButton
            // 
            this.fctButton.AutoEllipsis = true;
            this.fctButton.Location = new System.Drawing.Point(27, 9);
            this.fctButton.Name = "fctButton";
            this.fctButton.Size = new System.Drawing.Size(75, 23);
            this.fctButton.TabIndex = 9;
            this.fctButton.Text = "lvButton1";
            this.fctButton.UseVisualStyleBackColor = true;
            this.fctButton.Visible = false;
            this.fctButton.Click += new System.EventHandler(this.OnFunctionClick);
            // 
            // analogDisplayLabel
            // 
            this.analogDisplayLabel.AllowDrop = true;
            this.analogDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.analogDisplayLabel.BackColor = System.Drawing.Color.Green;
            this.analogDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.analogDisplayLabel.Enabled = false;
            this.analogDisplayLabel.Font = new System.Drawing.Font("LcdD", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.analogDisplayLabel.ForeColor = System.Drawing.Color.Lime;
            this.analogDisplayLabel.Location = new System.Drawing.Point(27, 67);
            this.analogDisplayLabel.Name = "analogDisplayLabel";
            this.analogDisplayLabel.Size = new System.Drawing.Size(60, 19);
            this.analogDisplayLabel.TabIndex = 7;
            this.analogDisplayLabel.Text = "-220.0";
            this.analogDisplayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.analogDisplayLabel.Visible = false;
            this.analogDisplayLabel.Click += new System.EventHandler(this.OnAnalogDisplayClick);
            this.analogDisplayLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.analogDisplayLabel.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.analogDisplayLabel.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.analogDisplayLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.analogDisplayLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            // 
            // digitalDisplayLabel
            // 
            this.digitalDisplayLabel.AllowDrop = true;
            this.digitalDisplayLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.digitalDisplayLabel.BackColor = System.Drawing.Color.Green;
            this.digitalDisplayLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.digitalDisplayLabel.Font = new System.Drawing.Font("LcdD", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.digitalDisplayLabel.ForeColor = System.Drawing.Color.Lime;
            this.digitalDisplayLabel.Location = new System.Drawing.Point(6, 35);
            this.digitalDisplayLabel.Name = "digitalDisplayLabel";
            this.digitalDisplayLabel.Size = new System.Drawing.Size(99, 40);
            this.digitalDisplayLabel.TabIndex = 8;
            this.digitalDisplayLabel.Text = "-220.0";
            this.digitalDisplayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.digitalDisplayLabel.Click += new System.EventHandler(this.OnDigitalDisplayClick);
            this.digitalDisplayLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.digitalDisplayLabel.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.digitalDisplayLabel.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.digitalDisplayLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.digitalDisplayLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            // 
            // modeButton
            // 
            this.modeButton.AllowDrop = true;
            this.modeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.modeButton.Location = new System.Drawing.Point(-1, 89);
            this.modeButton.Name = "modeButton";
            this.modeButton.Size = new System.Drawing.Size(47, 22);
            this.modeButton.TabIndex = 1;
            this.modeButton.Tag = "Meter.Mode";
            this.modeButton.Text = "THD 1";
            this.modeButton.UseVisualStyleBackColor = true;
            this.modeButton.Click += new System.EventHandler(this.OnModeClick);
            this.modeButton.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.modeButton.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.modeButton.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.modeButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.modeButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.modeButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnModeMouseUp);
            // 
            // tagCheckBox
            // 
            this.tagCheckBox.AllowDrop = true;
            this.tagCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.tagCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tagCheckBox.Location = new System.Drawing.Point(-1, 0);
            this.tagCheckBox.Name = "tagCheckBox";
            this.tagCheckBox.Size = new System.Drawing.Size(43, 22);
            this.tagCheckBox.TabIndex = 3;
            this.tagCheckBox.Text = "PQS2";
            this.tagCheckBox.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tagCheckBox.UseVisualStyleBackColor = true;
            this.tagCheckBox.Click += new System.EventHandler(this.OnTagClick);
            this.tagCheckBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.tagCheckBox.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.tagCheckBox.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.tagCheckBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.tagCheckBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.tagCheckBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // unitsButton
            // 
            this.unitsButton.AllowDrop = true;
            this.unitsButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.unitsButton.Location = new System.Drawing.Point(45, 89);
            this.unitsButton.Name = "unitsButton";
            this.unitsButton.Size = new System.Drawing.Size(67, 22);
            this.unitsButton.TabIndex = 2;
            this.unitsButton.Text = "5000 r/min";
            this.unitsButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.unitsButton.UseVisualStyleBackColor = true;
            this.unitsButton.Click += new System.EventHandler(this.OnUnitClick);
            this.unitsButton.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.unitsButton.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.unitsButton.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.unitsButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.unitsButton.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.unitsButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            // 
            // analogMeterPanel
            // 
            this.analogMeterPanel.AllowDrop = true;
            this.analogMeterPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.analogMeterPanel.BackColor = System.Drawing.Color.White;
            this.analogMeterPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.analogMeterPanel.Enabled = false;
            this.analogMeterPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.analogMeterPanel.ForeColor = System.Drawing.Color.Gray;
            this.analogMeterPanel.Location = new System.Drawing.Point(6, 24);
            this.analogMeterPanel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.analogMeterPanel.Max = 100;
            this.analogMeterPanel.Min = -100;
            this.analogMeterPanel.Name = "analogMeterPanel";
            this.analogMeterPanel.NeedleColor = System.Drawing.Color.Black;
            this.analogMeterPanel.ScaleMax = 100;
            this.analogMeterPanel.ScaleMin = 0;
            this.analogMeterPanel.ShowCeterTag = true;
            this.analogMeterPanel.ShowMaxTag = true;
            this.analogMeterPanel.ShowMinTag = true;
            this.analogMeterPanel.ShowNeedle = true;
            this.analogMeterPanel.ShowSymbols = false;
            this.analogMeterPanel.Size = new System.Drawing.Size(99, 54);
            this.analogMeterPanel.TabIndex = 6;
            this.analogMeterPanel.UnitsTag = "%";
            this.analogMeterPanel.Value = 0D;
            this.analogMeterPanel.Visible = false;
            this.analogMeterPanel.Click += new System.EventHandler(this.OnAnalogMeterClick);
            this.analogMeterPanel.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.analogMeterPanel.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.analogMeterPanel.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.analogMeterPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.analogMeterPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            // 
            // descTextBox
            // 
            this.descTextBox.AllowDrop = true;
            this.descTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.descTextBox.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descTextBox.Location = new System.Drawing.Point(41, 1);
            this.descTextBox.Name = "descTextBox";
            this.descTextBox.ReadOnly = true;
            this.descTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.descTextBox.Size = new System.Drawing.Size(70, 20);
            this.descTextBox.TabIndex = 5;
            this.descTextBox.Text = "PQS1 (E1,I1)";
            this.descTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.descTextBox.WordWrap = false;
            this.descTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnControlDragDrop);
            this.descTextBox.DragOver += new System.Windows.Forms.DragEventHandler(this.OnControlDragOver);
            this.descTextBox.DragLeave += new System.EventHandler(this.OnControlDragLeave);
            this.descTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDescKeyDown);
            this.descTextBox.Leave += new System.EventHandler(this.OnDescFocusLeave);
            this.descTextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnDescMouseDown);
            // 
            // Meter
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.fctButton);
            this.Controls.Add(this.analogDisplayLabel);
            this.Controls.Add(this.digitalDisplayLabel);
            this.Controls.Add(this.modeButton);
            this.Controls.Add(this.descTextBox);
            this.Controls.Add(this.tagCheckBox);
            this.Controls.Add(this.unitsButton);
            this.Controls.Add(this.analogMeterPanel);
            this.Name = "Meter";
            this.Size = new System.Drawing.Size(115, 115);
            this.Click += new System.EventHandler(this.OnClick);
            this.Resize += new System.EventHandler(this.OnResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Dispose & Initialize


    }
}
