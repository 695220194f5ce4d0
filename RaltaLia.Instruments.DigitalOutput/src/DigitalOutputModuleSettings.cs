/*
 * Holds the settings for 24 digital outputs: one Function choice plus an On/Off state for each of
 * Output1 to Output24, each kept in a private field and exposed as an attributed property. The
 * constructor hooks the 25 setting entries to OnSettingsChanged. That handler first passes the
 * changed name to WriteSetting. It then either redoes output visibility, for Function, or, when
 * the connected flag given at construction is true, drives the matching DIO24 channel. GetOpcData
 * copies the 24 states into a caller-supplied OPC data object as booleans, and the AC network and
 * the 9067 index/controller pair are plain values kept through setters.
 */
#region

using System.ComponentModel;
using RaltaLia.GarmeTec.PrivoTia;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule;
using static RaltaLia.GarmeTec.PrivoTia.BraviBexGlobal;
using RaltaLia.Settings;
using MccDaq_DIO24;
using OpcUtil.LVDacEms;

#endregion

namespace RaltaLia.Instruments.DigitalOutputModule;

// The outputs use the module's enum, as the graphic panel and the helper do, not the
// RaltaLia.OnOffEnum that the enclosing namespace would give.
using OnOffEnum = RaltaLia.GarmeTec.PrivoTia.BraviBexDigitalOutputModule.OnOffEnum;

/// <summary>
/// Setting entries are reached through the string indexer by property name, so "Function" and
/// "Output1" to "Output24" must match the property names below exactly, or the lookups in the
/// constructor, handler, visibility and OPC code would no longer reach these properties.
/// </summary>
public class DigitalOutputModuleSettings : Setting
{
    /// <summary>
    /// Passed as the order argument of the Translation attributes; Function uses 2, and all 24
    /// outputs share 1 together with the "FunctionSettings" key, so the outputs form one group
    /// apart from the function choice.
    /// </summary>
    public const int FunctionSelectionOrder = 2;
    public const int FunctionSettingsOrder = 1;

    /// <summary>
    /// Only stored and returned through SetACNetwork and GetACNetwork; no other member of this
    /// class reads it.
    /// </summary>
    private ACNetwork acNetwork;
    /// <summary>
    /// UpdateInterface tests this field directly rather than this["Function"].Value, so visibility
    /// follows whatever the Function property setter last stored here.
    /// </summary>
    private FunctionType function;
    private UnitsEnum unitType;

    /// <summary>
    /// Every output field starts at Off, the same value given in its DefaultValue attribute, so a
    /// fresh instance reports all 24 outputs as Off until a setter changes them.
    /// </summary>
    private OnOffEnum output1 = OnOffEnum.Off;
    private OnOffEnum output2 = OnOffEnum.Off;
    private OnOffEnum output3 = OnOffEnum.Off;
    private OnOffEnum output4 = OnOffEnum.Off;
    private OnOffEnum output5 = OnOffEnum.Off;
    private OnOffEnum output6 = OnOffEnum.Off;
    private OnOffEnum output7 = OnOffEnum.Off;
    private OnOffEnum output8 = OnOffEnum.Off;
    private OnOffEnum output9 = OnOffEnum.Off;
    private OnOffEnum output10 = OnOffEnum.Off;
    private OnOffEnum output11 = OnOffEnum.Off;
    private OnOffEnum output12 = OnOffEnum.Off;
    private OnOffEnum output13 = OnOffEnum.Off;
    private OnOffEnum output14 = OnOffEnum.Off;
    private OnOffEnum output15 = OnOffEnum.Off;
    private OnOffEnum output16 = OnOffEnum.Off;
    private OnOffEnum output17 = OnOffEnum.Off;
    private OnOffEnum output18 = OnOffEnum.Off;
    private OnOffEnum output19 = OnOffEnum.Off;
    private OnOffEnum output20 = OnOffEnum.Off;
    private OnOffEnum output21 = OnOffEnum.Off;
    private OnOffEnum output22 = OnOffEnum.Off;
    private OnOffEnum output23 = OnOffEnum.Off;
    private OnOffEnum output24 = OnOffEnum.Off;
    /// <summary>
    /// Set together with moduleEms by SetModule9067Index; the two are always replaced as a pair.
    /// </summary>
    private int module9067Index;
    private IEmsDaiController moduleEms;
    /// <summary>
    /// The hardware writer used by OnSettingsChanged; it is called only while connected is true, so
    /// a disconnected instance never touches it after construction.
    /// </summary>
    private DIO24 dio24;
    /// <summary>
    /// Fixed at construction; no member of this class reassigns it, so the same instance either
    /// always or never forwards output changes to dio24.
    /// </summary>
    private bool connected;

    /// <summary>
    /// Both arguments are stored before the handlers are attached, so any SettingsChanged event
    /// raised later already sees the final dio24 and connected values.
    /// </summary>
    public DigitalOutputModuleSettings(DIO24 dio24, bool connected)
    {
        this.dio24 = dio24;
        this.connected = connected;

        // One subscription per entry, 25 in all: Function plus Output1 to Output24. Each
        // subscription routes to the single OnSettingsChanged, which tells them apart by the
        // setting's property name.
        this["Function"].SettingsChanged += OnSettingsChanged;
        this["Output1"].SettingsChanged += OnSettingsChanged;
        this["Output2"].SettingsChanged += OnSettingsChanged;
        this["Output3"].SettingsChanged += OnSettingsChanged;
        this["Output4"].SettingsChanged += OnSettingsChanged;
        this["Output5"].SettingsChanged += OnSettingsChanged;
        this["Output6"].SettingsChanged += OnSettingsChanged;
        this["Output7"].SettingsChanged += OnSettingsChanged;
        this["Output8"].SettingsChanged += OnSettingsChanged;
        this["Output9"].SettingsChanged += OnSettingsChanged;
        this["Output10"].SettingsChanged += OnSettingsChanged;
        this["Output11"].SettingsChanged += OnSettingsChanged;
        this["Output12"].SettingsChanged += OnSettingsChanged;
        this["Output13"].SettingsChanged += OnSettingsChanged;
        this["Output14"].SettingsChanged += OnSettingsChanged;
        this["Output15"].SettingsChanged += OnSettingsChanged;
        this["Output16"].SettingsChanged += OnSettingsChanged;
        this["Output17"].SettingsChanged += OnSettingsChanged;
        this["Output18"].SettingsChanged += OnSettingsChanged;
        this["Output19"].SettingsChanged += OnSettingsChanged;
        this["Output20"].SettingsChanged += OnSettingsChanged;
        this["Output21"].SettingsChanged += OnSettingsChanged;
        this["Output22"].SettingsChanged += OnSettingsChanged;
        this["Output23"].SettingsChanged += OnSettingsChanged;
        this["Output24"].SettingsChanged += OnSettingsChanged;
    }


    /// <summary>
    /// The Translation arguments name the resource base, the order constant, the group key
    /// "FunctionSelection" and the label key "Function"; Browsable(true) and ReadOnly(false) let a
    /// property grid show and edit the choice.
    /// </summary>
    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings",
                 FunctionSelectionOrder, @"FunctionSelection", @"Function",
        "")]
    [DefaultValue(FunctionType.Passthrough)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public FunctionType Function
    {
        // A plain field accessor with no notification of its own; reaction to changes comes only
        // through the entry's SettingsChanged event wired in the constructor.
        get => function;
        set => function = value;
    }

    /// <summary>
    /// Output1 and the 23 properties after it follow one pattern: group key "FunctionSettings",
    /// label key "OutputNLogicState", default Off, and a field of the same number.
    /// </summary>
    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output1LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output1
    {
        // Reads and writes only output1; hardware is driven from OnSettingsChanged, not from this
        // setter.
        get => output1;
        set => output1 = value;
    }

    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output2LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output2
    {
        get => output2;
        set => output2 = value;
    }

    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output3LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output3
    {
        get => output3;
        set => output3 = value;
    }


    /// <summary>
    /// Same pattern as Output1; its field is output4 and its hardware channel in OnSettingsChanged
    /// is 4.
    /// </summary>
    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output4LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output4
    {
        get => output4;
        set => output4 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output5LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output5
    {
        get => output5;
        set => output5 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output6LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output6
    {
        get => output6;
        set => output6 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output7LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output7
    {
        get => output7;
        set => output7 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output8LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output8
    {
        get => output8;
        set => output8 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output9LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output9
    {
        get => output9;
        set => output9 = value;
    }


    /// <summary>
    /// Same pattern; label key "Output10LogicState", field output10, DIO24 channel 10.
    /// </summary>
    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output10LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output10
    {
        get => output10;
        set => output10 = value;
    }

    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output11LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output11
    {
        get => output11;
        set => output11 = value;
    }

    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output12LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output12
    {
        get => output12;
        set => output12 = value;
    }

    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output13LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output13
    {
        get => output13;
        set => output13 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output14LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output14
    {
        get => output14;
        set => output14 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output15LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output15
    {
        get => output15;
        set => output15 = value;
    }


    /// <summary>
    /// Same pattern; field output16, channel 16 and OPC switch Output16StartSwitch.
    /// </summary>
    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output16LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output16
    {
        get => output16;
        set => output16 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output17LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output17
    {
        get => output17;
        set => output17 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output18LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output18
    {
        get => output18;
        set => output18 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output19LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output19
    {
        get => output19;
        set => output19 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output20LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output20
    {
        get => output20;
        set => output20 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output21LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output21
    {
        get => output21;
        set => output21 = value;
    }


    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output22LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output22
    {
        get => output22;
        set => output22 = value;
    }

    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output23LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output23
    {
        get => output23;
        set => output23 = value;
    }

    /// <summary>
    /// Last of the 24 outputs; field output24, DIO24 channel 24.
    /// </summary>
    [Translation(@"RaltaLia.Instruments.DigitalOutputModule.Resources.Translation.Strings", FunctionSettingsOrder,
                  @"FunctionSettings", @"Output24LogicState",
        "")]
    [DefaultValue(OnOffEnum.Off)]
    [Localizable(true)]
    [Browsable(true)]
    [ReadOnly(false)]
    [TypeConverter(typeof(EnumerationConverter))]
    public OnOffEnum Output24
    {
        get => output24;
        set => output24 = value;
    }

    #region Generated : OPC accessors

    /// <summary>
    /// Fills the caller's object in place and returns that same instance. It reads each state
    /// through the setting entry's Value rather than through the private field.
    /// </summary>
    public DataInstDigitalOutputModule GetOpcData(DataInstDigitalOutputModule data)
    {
        // On maps to true and any other value to false; for example Output1 On and Output2 Off
        // give Output1StartSwitch true and Output2StartSwitch false.
        data.Output1StartSwitch.Value = (OnOffEnum) this["Output1"].Value == OnOffEnum.On;
        data.Output2StartSwitch.Value = (OnOffEnum) this["Output2"].Value == OnOffEnum.On;
        data.Output3StartSwitch.Value = (OnOffEnum) this["Output3"].Value == OnOffEnum.On;
        data.Output4StartSwitch.Value = (OnOffEnum) this["Output4"].Value == OnOffEnum.On;
        data.Output5StartSwitch.Value = (OnOffEnum) this["Output5"].Value == OnOffEnum.On;
        data.Output6StartSwitch.Value = (OnOffEnum) this["Output6"].Value == OnOffEnum.On;
        data.Output7StartSwitch.Value = (OnOffEnum) this["Output7"].Value == OnOffEnum.On;
        data.Output8StartSwitch.Value = (OnOffEnum) this["Output8"].Value == OnOffEnum.On;
        data.Output9StartSwitch.Value = (OnOffEnum) this["Output9"].Value == OnOffEnum.On;
        data.Output10StartSwitch.Value = (OnOffEnum) this["Output10"].Value == OnOffEnum.On;
        data.Output11StartSwitch.Value = (OnOffEnum) this["Output11"].Value == OnOffEnum.On;
        data.Output12StartSwitch.Value = (OnOffEnum) this["Output12"].Value == OnOffEnum.On;
        data.Output13StartSwitch.Value = (OnOffEnum) this["Output13"].Value == OnOffEnum.On;
        data.Output14StartSwitch.Value = (OnOffEnum) this["Output14"].Value == OnOffEnum.On;
        data.Output15StartSwitch.Value = (OnOffEnum) this["Output15"].Value == OnOffEnum.On;
        data.Output16StartSwitch.Value = (OnOffEnum) this["Output16"].Value == OnOffEnum.On;
        data.Output17StartSwitch.Value = (OnOffEnum) this["Output17"].Value == OnOffEnum.On;
        data.Output18StartSwitch.Value = (OnOffEnum) this["Output18"].Value == OnOffEnum.On;
        data.Output19StartSwitch.Value = (OnOffEnum) this["Output19"].Value == OnOffEnum.On;
        data.Output20StartSwitch.Value = (OnOffEnum) this["Output20"].Value == OnOffEnum.On;
        data.Output21StartSwitch.Value = (OnOffEnum) this["Output21"].Value == OnOffEnum.On;
        data.Output22StartSwitch.Value = (OnOffEnum) this["Output22"].Value == OnOffEnum.On;
        data.Output23StartSwitch.Value = (OnOffEnum) this["Output23"].Value == OnOffEnum.On;
        data.Output24StartSwitch.Value = (OnOffEnum) this["Output24"].Value == OnOffEnum.On;

        // Returned so a caller can chain the call; the argument has already been changed by this
        // point.
        return data;
    }

    #endregion


    #region Generated : Settings saving

    public override void WriteSetting(string name)
    {
        // When DigitalOutputModule.GetApp() returns null, nothing below runs, whatever name is
        // passed.
        if (DigitalOutputModule.GetApp() == null) return;

        if (name == "Function")
        {
        }
        else if (name == "Output1")
        {
        }
        else
        {
            if (name == "Output2")
            {
            }
        }
    }

    /// <summary>
    /// Calls WriteSetting once per entry, 25 calls, using the same names the constructor
    /// subscribes.
    /// </summary>
    public override void WriteAllSettings()
    {
        // Function comes first and the outputs follow in ascending order 1 to 24.
        WriteSetting("Function");
        WriteSetting("Output1");
        WriteSetting("Output2");
        WriteSetting("Output3");
        WriteSetting("Output4");
        WriteSetting("Output5");
        WriteSetting("Output6");
        WriteSetting("Output7");
        WriteSetting("Output8");
        WriteSetting("Output9");
        WriteSetting("Output10");
        WriteSetting("Output11");
        WriteSetting("Output12");
        WriteSetting("Output13");
        WriteSetting("Output14");
        WriteSetting("Output15");
        WriteSetting("Output16");
        WriteSetting("Output17");
        WriteSetting("Output18");
        WriteSetting("Output19");
        WriteSetting("Output20");
        WriteSetting("Output21");
        WriteSetting("Output22");
        WriteSetting("Output23");
        WriteSetting("Output24");
    }

    #endregion

    #region IPowerModuleController Members

    /// <summary>
    /// Returns whatever SetACNetwork last stored, or null if it was never called.
    /// </summary>
    public ACNetwork GetACNetwork()
    {
        return acNetwork;
    }

    /// <summary>
    /// Replaces the stored network outright; a later call overwrites an earlier one.
    /// </summary>
    public void SetACNetwork(ACNetwork networkFreq)
    {
        acNetwork = networkFreq;
    }

    public void UnitsChanged(UnitsEnum units)
    {
    }

    #endregion

    /// <summary>
    /// Stores the index and controller together, so they always come from the same call.
    /// </summary>
    public void SetModule9067Index(int index, IEmsDaiController controller)
    {
        module9067Index = index;
        moduleEms = controller;
    }

    /// <summary>
    /// Reads unitType, which no member shown here assigns, so it holds the enum's zero value.
    /// </summary>
    public UnitsEnum Units => unitType;


    /// <summary>
    /// Runs for each of the 25 subscribed entries. The handler switches on the setting's property
    /// name, so a name outside the 25 cases only reaches WriteSetting.
    /// </summary>
    protected void OnSettingsChanged(object sender, SettingEventArgs args)
    {
        // Runs before the switch for every name, including Function, so WriteSetting sees each
        // change before any hardware or visibility update.
        WriteSetting(args.Setting.PropertyName);

        switch (args.Setting.PropertyName)
        {
            // A function change only recomputes which outputs are visible; it writes nothing to
            // the hardware.
            case "Function":
                UpdateInterface();
                break;
            // Each OutputN case has the same shape and passes channel number N, the number in the
            // setting's name, starting at 1.
            case "Output1":
                // When connected is false, the new state stays only in the setting and no channel
                // is written.
                if (connected)
                {
                    // The state is re-read from the entry's Value; On sends true and anything else
                    // sends false, so switching Output1 to On calls SetDIO24output(1, true).
                    dio24.SetDIO24output(1, (OnOffEnum) this["Output1"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output2":
                if (connected)
                {
                    dio24.SetDIO24output(2, (OnOffEnum) this["Output2"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output3":
                if (connected)
                {
                    dio24.SetDIO24output(3, (OnOffEnum) this["Output3"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output4":
                if (connected)
                {
                    dio24.SetDIO24output(4, (OnOffEnum) this["Output4"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output5":
                if (connected)
                {
                    dio24.SetDIO24output(5, (OnOffEnum) this["Output5"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output6":
                if (connected)
                {
                    dio24.SetDIO24output(6, (OnOffEnum) this["Output6"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output7":
                if (connected)
                {
                    dio24.SetDIO24output(7, (OnOffEnum) this["Output7"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output8":
                if (connected)
                {
                    dio24.SetDIO24output(8, (OnOffEnum) this["Output8"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output9":
                if (connected)
                {
                    dio24.SetDIO24output(9, (OnOffEnum) this["Output9"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output10":
                if (connected)
                {
                    // Channel 10 for Output10; the channel argument is always the same number as
                    // in the case label.
                    dio24.SetDIO24output(10, (OnOffEnum) this["Output10"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output11":
                if (connected)
                {
                    dio24.SetDIO24output(11, (OnOffEnum) this["Output11"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output12":
                if (connected)
                {
                    dio24.SetDIO24output(12, (OnOffEnum) this["Output12"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output13":
                if (connected)
                {
                    dio24.SetDIO24output(13, (OnOffEnum) this["Output13"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output14":
                if (connected)
                {
                    dio24.SetDIO24output(14, (OnOffEnum) this["Output14"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output15":
                if (connected)
                {
                    dio24.SetDIO24output(15, (OnOffEnum) this["Output15"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output16":
                if (connected)
                {
                    dio24.SetDIO24output(16, (OnOffEnum) this["Output16"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output17":
                if (connected)
                {
                    dio24.SetDIO24output(17, (OnOffEnum) this["Output17"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output18":
                if (connected)
                {
                    dio24.SetDIO24output(18, (OnOffEnum) this["Output18"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output19":
                if (connected)
                {
                    dio24.SetDIO24output(19, (OnOffEnum) this["Output19"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output20":
                if (connected)
                {
                    dio24.SetDIO24output(20, (OnOffEnum) this["Output20"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output21":
                if (connected)
                {
                    dio24.SetDIO24output(21, (OnOffEnum) this["Output21"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output22":
                if (connected)
                {
                    dio24.SetDIO24output(22, (OnOffEnum) this["Output22"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output23":
                if (connected)
                {
                    dio24.SetDIO24output(23, (OnOffEnum) this["Output23"].Value == OnOffEnum.On ? true : false);
                }

                break;
            case "Output24":
                if (connected)
                {
                    // Channel 24 is the highest; any other property name falls through the switch
                    // with no action.
                    dio24.SetDIO24output(24, (OnOffEnum) this["Output24"].Value == OnOffEnum.On ? true : false);
                }

                break;
        }
    }


    /// <summary>
    /// Only the Function case of OnSettingsChanged calls this, so output visibility is not
    /// recomputed at construction.
    /// </summary>
    private void UpdateInterface()
    {
        // All 24 outputs are hidden first, so any Function value other than Passthrough leaves
        // every output hidden.
        this["Output1"].Visible = false;
        this["Output2"].Visible = false;
        this["Output3"].Visible = false;
        this["Output4"].Visible = false;
        this["Output5"].Visible = false;
        this["Output6"].Visible = false;
        this["Output7"].Visible = false;
        this["Output8"].Visible = false;
        this["Output9"].Visible = false;
        this["Output10"].Visible = false;
        this["Output11"].Visible = false;
        this["Output12"].Visible = false;
        this["Output13"].Visible = false;
        this["Output14"].Visible = false;
        this["Output15"].Visible = false;
        this["Output16"].Visible = false;
        this["Output17"].Visible = false;
        this["Output18"].Visible = false;
        this["Output19"].Visible = false;
        this["Output20"].Visible = false;
        this["Output21"].Visible = false;
        this["Output22"].Visible = false;
        this["Output23"].Visible = false;
        this["Output24"].Visible = false;

        // Compares the field, not the entry's Value; Passthrough is the only value that brings
        // outputs back.
        if (function == FunctionType.Passthrough)
        {
            // Shows all 24 again, after the hide above; reversing the two blocks would leave every
            // output hidden even for Passthrough.
            this["Output1"].Visible = true;
            this["Output2"].Visible = true;
            this["Output3"].Visible = true;
            this["Output4"].Visible = true;
            this["Output5"].Visible = true;
            this["Output6"].Visible = true;
            this["Output7"].Visible = true;
            this["Output8"].Visible = true;
            this["Output9"].Visible = true;
            this["Output10"].Visible = true;
            this["Output11"].Visible = true;
            this["Output12"].Visible = true;
            this["Output13"].Visible = true;
            this["Output14"].Visible = true;
            this["Output15"].Visible = true;
            this["Output16"].Visible = true;
            this["Output17"].Visible = true;
            this["Output18"].Visible = true;
            this["Output19"].Visible = true;
            this["Output20"].Visible = true;
            this["Output21"].Visible = true;
            this["Output22"].Visible = true;
            this["Output23"].Visible = true;
            this["Output24"].Visible = true;
        }
    }
}
