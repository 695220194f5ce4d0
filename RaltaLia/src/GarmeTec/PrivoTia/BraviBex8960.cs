/*
 * Gathers, in one internal class, the fixed values used to set up an 8960 module. These are
 * default settings for each power-supply, charger, discharger, solar, load and emulator mode,
 * hardware and display limits, and two lookup tables. The enums give each user choice a resource
 * key through their Translation attributes. The only static members that are not constants are the
 * two lookup arrays and three name strings, all assigned when the type is initialized.
 * PowerSupplyType and LoadType use the same numbers as the codes in PowerSupplyTypeFiremware and
 * LoadTypeFiremware, so a matching entry converts by an int cast. ParseString8960, the only
 * method, fills name placeholders in text from the static name fields.
 */
using System;
using RaltaLia.Settings;
using RaltaLia.Instruments;
using System.Management;

namespace RaltaLia.GarmeTec.PrivoTia
{
	/// <summary>
	/// Declared without an access modifier, so the class is internal, and its public members and
	/// nested enums can be reached only from inside its assembly. Every const here is copied into
	/// the code that reads it at compile time, so after changing one, all code using it must be
	/// rebuilt to see the new value.
	/// </summary>
	class BraviBex8960
	{
        #region CONSTANTS

		#region DC BUS MODE PARAMETERS
		/// <summary>
		/// These defaults use KnobControl and SliderControl, which are declared further down the
		/// class; C# allows that forward reference inside one type. Knob and Slider are both value
		/// 0, the first entry of their enum.
		/// </summary>
		public const KnobControl DEFAULT_VOLTAGE_CTRL = KnobControl.Knob;
		public const KnobControl DEFAULT_CURRENT_CTRL = KnobControl.Knob;
		public const SliderControl DEFAULT_SOLAR_IRRADIANCE_CTRL = SliderControl.Slider;
        /// <summary>
        /// Every voltage, current, offset and frequency default in this DC and AC group is zero;
        /// offset and frequency are int, the rest float.
        /// </summary>
        public const float DEFAULT_VOLTAGE = 0;
        public const float DEFAULT_VOLTAGE_PLUS = 0;
        public const float DEFAULT_VOLTAGE_NEG = 0;
        public const float DEFAULT_CURRENT = 0;
        public const float DEFAULT_CURRENT_PLUS = 0;
        public const float DEFAULT_CURRENT_NEG = 0;
        public const float DEFAULT_AC_SOURCE_VOLTAGE = 0;
        public const int DEFAULT_AC_SOURCE_OFFSET = 0;
        public const int DEFAULT_AC_SOURCE_FREQUENCY = 0;
        /// <summary>
        /// Both the 50 Hz and 60 Hz defaults are defined from DEFAULT_AC_SOURCE_VOLTAGE rather than
        /// from their own literal, so changing that one constant moves all three together.
        /// </summary>
        public const float DEFAULT_AC_SOURCE_50HZ_VOLTAGE = DEFAULT_AC_SOURCE_VOLTAGE;
        public const float DEFAULT_AC_SOURCE_60HZ_VOLTAGE = DEFAULT_AC_SOURCE_VOLTAGE;
        #endregion

        #region LEAD ACID BATTERY CHARGER PARAMETERS

        #region FLOAT LEAD ACID CHARGE METHOD
        /// <summary>
        /// The 12 V float-charge current default, 0.23, is the same number as
        /// DEFAULT_FLA_C_CURRENT_12V, but as a separate literal, so one can change without the
        /// other.
        /// </summary>
        public const float DEFAULT_FLO_MAX_CHARGE_CURRENT_12V = 0.23f;
        public const float DEFAULT_FLO_MAX_CHARGE_CURRENT_48V = 0.75f;
        public const float DEFAULT_FLO_FLOAT_VOLTAGE_12V = 13.8f;
        /// <summary>
        /// Written as 13.8 × 4, so the 48 V float voltage stays four times the 12 V literal: 13.8 ×
        /// 4 = 55.2, the same value DEFAULT_FLA_FLOAT_VOLTAGE_48V holds as a plain literal.
        /// </summary>
        public const float DEFAULT_FLO_FLOAT_VOLTAGE_48V = 13.8f * 4f;
        #endregion

        #region FAST LEAD ACID CHARGE METHOD
        /// <summary>
        /// For both battery sizes the fast-charge max current is three times the C current: 0.23 ×
        /// 3 = 0.69 for 12 V and 0.9 × 3 = 2.7 for 48 V. The max values are separate literals, so
        /// changing a C current does not move its max current.
        /// </summary>
        public const float DEFAULT_FLA_C_CURRENT_12V = 0.23f;
        public const float DEFAULT_FLA_MAX_CURRENT_12V = 0.69f;
		public const float DEFAULT_FLA_GASSING_VOLTAGE_12V = 14.4f;
        /// <summary>
        /// The 12 V gassing range is 13 to 60, and the default of 14.4 falls near its bottom; the
        /// float range below is 13 to 57.6, holding the 13.8 default.
        /// </summary>
        public const float DEFAULT_FLA_GASSING_VOLTAGE_12V_MIN = 13;
        public const float DEFAULT_FLA_GASSING_VOLTAGE_12V_MAX = 60;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_12V = 13.8f;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_12V_MIN = 13;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_12V_MAX = 57.6f;
        public const float DEFAULT_FLA_C_CURRENT_48V = 0.9f;
        public const float DEFAULT_FLA_MAX_CURRENT_48V = 2.7f;
		public const float DEFAULT_FLA_GASSING_VOLTAGE_48V = 58.2f;
        /// <summary>
        /// The 48 V ranges are the same numbers as the 12 V ones: gassing 13 to 60 with default
        /// 58.2, and float 13 to 57.6 with default 55.2, both inside their range.
        /// </summary>
        public const float DEFAULT_FLA_GASSING_VOLTAGE_48V_MIN = 13;
        public const float DEFAULT_FLA_GASSING_VOLTAGE_48V_MAX = 60;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_48V = 55.2f;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_48V_MIN = 13;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_48V_MAX = 57.6f;
        /// <summary>
        /// The custom set has only MIN and MAX constants and no default value, and its ranges are
        /// again 13 to 60 for gassing and 13 to 57.6 for float.
        /// </summary>
        public const float DEFAULT_FLA_GASSING_VOLTAGE_CUSTOM_MIN = 13;
        public const float DEFAULT_FLA_GASSING_VOLTAGE_CUSTOM_MAX = 60;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_CUSTOM_MIN = 13;
        public const float DEFAULT_FLA_FLOAT_VOLTAGE_CUSTOM_MAX = 57.6f;
        #endregion
        #endregion

        #region LITHIUM ION BATTERY CHARGER PARAMETERS
        public const float DEFAULT_TCO = 50;
        public const float DEFAULT_CV_CURRENT = 0.1f;
        public const float DEFAULT_CV_CUTOFF_VOLTAGE = 14.5f;
        public const float DEFAULT_TC_CURRENT = 0.2f;
        public const float DEFAULT_TC_TIME_LIMIT = 15;
        public const float DEFAULT_DV_CURRENT = 1;
        public const float DEFAULT_DV_DV = 0.05f;
        public const float DEFAULT_DT_CURRENT = 1;
        /// <summary>
        /// DT_DTDT and TSC_STEP1_DTDT both hold 0.85, and DV_CURRENT, DT_CURRENT and
        /// TSC_STEP1_CURRENT all hold 1; each is its own literal, so keeping them equal means
        /// changing each one.
        /// </summary>
        public const float DEFAULT_DT_DTDT = 0.85f;
        /// <summary>
        /// The three-step defaults lower the current from 1 to 0.2 to 0.06 across steps 1 to 3;
        /// step 1 also has a DTDT value and step 2 a duration, while step 3 has only a current.
        /// </summary>
        public const float DEFAULT_TSC_STEP1_CURRENT = 1;
        public const float DEFAULT_TSC_STEP1_DTDT = 0.85f;
        public const float DEFAULT_TSC_STEP2_CURRENT = 0.2f;
        public const float DEFAULT_TSC_STEP2_DURATION = 30;
        public const float DEFAULT_TSC_STEP3_CURRENT = 0.06f;
        /// <summary>
        /// _13S1P is value 1, not 0, so a LiTypeEnum field left at its default value (0, which is
        /// _13S3P) does not equal this default.
        /// </summary>
        public const LiTypeEnum DEFAULT_LI_TYPE = LiTypeEnum._13S1P;
        public const LiCellTypeEnum DEFAULT_LI_CELL_TYPE = LiCellTypeEnum.Unspecified;
        /// <summary>
        /// These five defaults are strings holding a single dash, not numbers; float.Parse on the
        /// dash throws FormatException.
        /// </summary>
        public const string DEFAULT_LI_CC = "-";
        public const string DEFAULT_LI_CV = "-";
        public const string DEFAULT_LI_CUTOFF_CURRENT = "-";
        public const string DEFAULT_LI_CUTOFF_VOLTAGE = "-";
        public const string DEFAULT_LI_ION_RATED_CAPACITY = "-";

        #endregion

        #region BATTERY DISCHARGER PARAMETERS
        /// <summary>
        /// The discharger defaults are current 1, duration 60 and cutoff voltage 9.8; the cutoff
        /// lies below the 13 minimum allowed for the lead-acid gassing and float voltages.
        /// </summary>
        public const float DEFAULT_DIS_CURRENT = 1;
        public const float DEFAULT_DIS_DURATION = 60;
        public const float DEFAULT_DIS_CUTOFF_VOLTAGE = 9.8f;
        #endregion

        #region SOLAR ARRAY PARAMETERS
        /// <summary>
        /// The default irradiance, 1000, equals IRRADIANCE_MAX, so this default sits at the top of
        /// the 0 to 1000 irradiance range.
        /// </summary>
        public const int DEFAULT_SPE_IRRADIANCE = 1000;
        /// <summary>
        /// In SpeShadingEnum, No is value 1 and Yes is 0, so default(SpeShadingEnum) is Yes rather
        /// than this default; the enum cannot be read as a bool.
        /// </summary>
        public const SpeShadingEnum DEFAULT_SPE_SHADING = SpeShadingEnum.No;
        public const int DEFAULT_SPE_NBR_IN_SERIES = 6;
        /// <summary>
        /// The series-count minimum is 1 without shading and 2 with it (SHADED_MIN); the default of
        /// 6 meets both.
        /// </summary>
        public const int DEFAULT_SPE_NBR_IN_SERIES_MIN = 1;
        public const int DEFAULT_SPE_NBR_IN_SERIES_SHADED_MIN = 2;
        public const int DEFAULT_SPE_NBR_IN_PARALLEL= 30;
        /// <summary>
        /// Automatic is value 1 in PanelCtrlEnum, so an unset PanelCtrlEnum field holds Manual, not
        /// this default.
        /// </summary>
        public const PanelCtrlEnum DEFAULT_SPE_PANEL_CTRL = PanelCtrlEnum.Automatic;
        public const int DEFAULT_SPE_PANEL_TILT = 30;
        /// <summary>
        /// Panel azimuth and sun azimuth both default to 225, as two separate literals.
        /// </summary>
        public const int DEFAULT_SPE_PANEL_AZIMUTH = 225;
        public const int DEFAULT_SPE_SUN_ALTITUDE = 60;
        public const int DEFAULT_SPE_SUN_AZIMUTH = 225;
        #endregion

        /// <summary>
        /// NB_8960_DATA_BYTES is computed from this count, so changing the nine here changes the
        /// byte total too.
        /// </summary>
        public const int NB_8960_DATA = 9;
		/// <summary>
		/// Three bytes for each data item plus one more: 9 × 3 + 1 = 28.
		/// </summary>
		public const int NB_8960_DATA_BYTES = NB_8960_DATA * 3 + 1;

		/// <summary>
		/// 0xFF is 255, every bit of one byte set.
		/// </summary>
		public const int ALL_PACKAGES = 0xFF;

        #region MIN, MAX, CST VALUES
        /// <summary>
        /// The hardware voltage limits are not symmetric: the minimum, −154.70592, is about 0.0755
        /// further from zero than the maximum, 154.63039.
        /// </summary>
        public const float VOLTAGE_8960_MAX = 154.63039f;
        public const float VOLTAGE_8960_MIN =  -154.70592f;
        //We authorize -152 to +152 to emulate 8952 with 8960
        public const double VOLTAGE_8960_MAX_FOR_DISPLAY = 152;
        /// <summary>
        /// The display limits are double while the hardware limits are float; the ±152 display
        /// range lies inside the roughly ±154.6 hardware range.
        /// </summary>
        public const double VOLTAGE_8960_MIN_FOR_DISPLAY = -152;
        /// <summary>
        /// The current limits are also off centre: +8.5979 and −8.6021 give a span of 17.2 whose
        /// middle is −0.0021.
        /// </summary>
        public const float CURRENT_8960_MAX = 8.5979f;
        public const float CURRENT_8960_MIN = -8.6021f;
        /// <summary>
        /// The temperature limits are ±100; the two display minimums below, 19.13 and 66.434, are
        /// doubles and both lie inside that range.
        /// </summary>
        public const float TEMP_8960_MAX = 100;
        public const float TEMP_8960_MIN = -100;

        public const double TEMP_8960_MIN_FOR_DISPLAY = 19.13;//Performances were not so good because we use same temp sensor as 8952 (1.5M) instead of 15M when we are on batteries
        public const double TEMP_8960_MIN_FOR_DISPLAY_IMP = 66.434; //Logic is we dont have to go under that temp to check for battery rates (in battery applications we use an other board temp sensor)

        /// <summary>
        /// The ±3 torque limits equal DEFAULT_TS_FINISH_TORQUE, so the default torque sweep ends
        /// exactly at the maximum torque.
        /// </summary>
        public const float TORQUE_8960_MAX = 3f;
        public const float TORQUE_8960_MIN = -3f;
        /// <summary>
        /// The ±2500 speed limits are narrower than the ASSER limits just below, which reach 3000.
        /// </summary>
        public const float SPEED_8960_MAX = 2500;
        public const float SPEED_8960_MIN = -2500;

        /// <summary>
        /// The upper limit is one value, 3000, for all cases, while the lower limit depends on the
        /// case: 0 for WIND_HYD and BI, −3000 for ML. 3000 is 500 above SPEED_8960_MAX, the same
        /// amount as SPEED_8960_DELTA_BI.
        /// </summary>
        public const float SPEED_8960_ASSER_MAX = 3000;
        public const float SPEED_8960_ASSER_WIND_HYD_MIN = 0;
        public const float SPEED_8960_ASSER_ML_MIN = -3000;
        public const float SPEED_8960_ASSER_BI_MIN = 0;
        public const float SPEED_8960_DELTA_BI = 500; // DELTA_BI = Max_BI_Speed - Max_non_BI_speed

        //We authorize -9999 to +9999 in display
        public const double SPEED_8960_MAX_FOR_DISPLAY = 9999;
        /// <summary>
        /// The ±9999 display range is far wider than the 3000 ASSER speed limit and, like the other
        /// display limits, is stored as a double.
        /// </summary>
        public const double SPEED_8960_MIN_FOR_DISPLAY = -9999;

        /// <summary>
        /// The base wind-speed maximum is 12, with separate maxima for TYPE3 (25) and TYPE4 (24);
        /// the minimum is 0 for all of them. The default wind speed, DEFAULT_WT_WIND_SPEED = 5,
        /// lies under all three maxima.
        /// </summary>
        public const float WIND_SPEED_MAX = 12f;
        public const float WIND_SPEED_TYPE3_MAX = 25f;
        public const float WIND_SPEED_TYPE4_MAX = 24f;
        public const float WIND_SPEED_MIN = 0f;
        /// <summary>
        /// Irradiance runs from 0 to 1000, the same top value as DEFAULT_SPE_IRRADIANCE.
        /// </summary>
        public const float IRRADIANCE_MAX = 1000;
        public const float IRRADIANCE_MIN = 0;
        #endregion

        #region LUT FOR TEMPERATURE CALCULATION (based on Vcom)
        /// <summary>
        /// Public, static and not readonly, so both the array reference and its elements can be
        /// overwritten at run time, and any write is seen by every reader. The values decrease from
        /// first to last, so a search for a reading must treat the table as descending.
        /// </summary>
        public static int[] lutT1 = { 5467, 4240, 3369, 2787, 2426, 2220, 2103,
				2012, 1929, 1856, 1792, 1736, 1687, 1644, 1604,
				1568, 1533, 1501, 1471, 1443, 1416, 1391, 1367,
				1345, 1323, 1303, 1283, 1264, 1246, 1229, 1213,
				1197, 1181, 1167, 1152, 1139, 1125, 1112, 1100,
				1088, 1076, 1064, 1053, 1042, 1032, 1021, 1011,
				1002, 992, 983, 973, 964, 956, 947, 938, 930,
				922, 914, 906, 898, 890, 883, 876, 868, 861,
				854, 847, 841, 834, 828, 821, 815, 809, 803,
				797, 791, 785, 780, 774, 769, 763, 758, 753,
				748, 743, 738, 733, 728, 724, 719, 715, 710,
				706, 701, 697, 693, 689, 685, 681, 677, 673,
				669, 665, 661, 657, 654, 650, 646, 643, 639,
				635, 632, 628, 625, 621, 618, 615, 611, 608,
				604, 601, 598, 594, 591, 588, 585, 582, 578,
				575, 572, 569, 566, 563, 560, 557, 554, 551,
				548, 545, 542, 539, 536, 534, 531, 528, 525,
				522, 520, 517, 514, 512, 509, 506, 504, 501,
				499, 496, 493, 491, 488, 486, 483, 481, 478,
				476, 474, 471, 469, 467, 464, 462, 460, 457,
				455, 453, 451, 448, 446, 444, 442, 440, 437,
				435, 433, 431, 429, 427, 425, 423, 421, 419,
				417, 415, 413, 411, 409, 407, 405, 403, 401,
				399, 397, 395, 393, 391, 389, 388, 386, 384,
				382, 380, 379, 377, 375, 373, 371, 370, 368,
				366, 364, 363, 361, 359, 358, 356, 354, 353,
				351, 349, 348, 346, 344, 343, 341, 339, 338,
				336, 335, 333, 331, 330, 328, 327, 325, 323,
				322, 320, 319, 317, 316, 314, 312, 311, 309,
				308, 306};

		/// <summary>
		/// Same form as lutT1 and also decreasing, but a different curve: it starts lower (3518
		/// against 5467) and ends lower (292 against 306), so the two tables cannot replace each
		/// other.
		/// </summary>
		public static int[] lutT2 = { 3518, 3279, 3065, 2876, 2708, 2560, 2429,
				2315, 2216, 2129, 2052, 1984, 1923, 1868, 1818,
				1772, 1730, 1692, 1656, 1623, 1592, 1562, 1533,
				1506, 1480, 1456, 1432, 1410, 1388, 1368, 1348,
				1330, 1312, 1294, 1277, 1261, 1245, 1230, 1215,
				1201, 1187, 1173, 1160, 1147, 1135, 1122, 1111,
				1099, 1088, 1077, 1066, 1056, 1045, 1035, 1025,
				1016, 1006, 997, 988, 979, 971, 962, 954, 945,
				937, 929, 921, 914, 906, 898, 891, 884, 876,
				869, 862, 856, 849, 842, 836, 829, 823, 817,
				811, 805, 799, 793, 787, 781, 776, 770, 765,
				759, 754, 749, 744, 739, 734, 729, 724, 719,
				714, 710, 705, 701, 696, 692, 687, 683, 679,
				675, 670, 666, 662, 658, 654, 650, 646, 642,
				638, 634, 631, 627, 623, 619, 616, 612, 608,
				605, 601, 597, 594, 590, 587, 583, 580, 576,
				573, 570, 566, 563, 560, 556, 553, 550, 547,
				543, 540, 537, 534, 531, 528, 525, 522, 519,
				516, 513, 510, 507, 504, 501, 498, 496, 493,
				490, 487, 484, 482, 479, 476, 474, 471, 468,
				466, 463, 460, 458, 455, 453, 450, 448, 445,
				443, 440, 438, 436, 433, 431, 428, 426, 424,
				421, 419, 417, 414, 412, 410, 408, 405, 403,
				401, 399, 397, 394, 392, 390, 388, 386, 384,
				382, 380, 378, 375, 373, 371, 369, 367, 365,
				363, 361, 359, 357, 355, 353, 351, 350, 348,
				346, 344, 342, 340, 338, 336, 334, 332, 330,
				329, 327, 325, 323, 321, 319, 317, 316, 314,
				312, 310, 308, 306, 305, 303, 301, 299, 297,
				296, 294, 292 };
        #endregion

        public const string RESOURCES = "RaltaLia.Instruments.LV8960Ctrl.Resources.Translation.Strings";

        #region MODULE NAMES
        /// <summary>
        /// The three name fields read the generated resource class once, when the type is
        /// initialized. A later change of UI culture does not refresh them unless code assigns them
        /// again. moduleName and motorName read the same ModuleName8960 resource, so they start out
        /// with the same text.
        /// </summary>
        public static string moduleName = Resources.Translation.Strings.ModuleName8960;
        public static string motorName = Resources.Translation.Strings.ModuleName8960;
        public static string moduleShortName = Resources.Translation.Strings.ModuleShortName8960;

        /// <summary>
        /// Replaces each of the three placeholders with the current value of its static name field
        /// and returns the new string; text without placeholders comes back unchanged. Matching is
        /// ordinal and case-sensitive, so "{shortname}" is left as is. For example, "{ShortName}
        /// stopped" becomes the short name followed by " stopped". A null s throws
        /// NullReferenceException on the first Replace.
        /// </summary>
        public static string ParseString8960(string s)
        {
            // The replacements run one after another on the result so far, so if a name field
            // itself held a later placeholder such as {LongName}, that text would be replaced as
            // well. {LongName} and {LongName2} do not overlap, because the closing brace is part
            // of each pattern.
            s = s.Replace("{ShortName}", moduleShortName);
            s = s.Replace("{LongName}", moduleName);
            s = s.Replace("{LongName2}", motorName);
            return s;
        }
        #endregion

        #region CONTROL TYPE
        /// <summary>
        /// Values run 0 to 2; CommandKnob and CommandInput have the same numbers and the same
        /// resource keys as in SliderControl, so both enums show one label for each of them.
        /// </summary>
        public enum KnobControl
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ControlKnob")]
            Knob = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ControlCommandKnob")]
            CommandKnob = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ControlCommandInput")]
            CommandInput = 2
        }

        /// <summary>
        /// Slider takes the place of Knob at value 0, so only that entry's label differs between
        /// the two control enums.
        /// </summary>
        public enum SliderControl
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ControlSlider")]
            Slider = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ControlCommandKnob")]
            CommandKnob = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ControlCommandInput")]
            CommandInput = 2
        }
        #endregion

        #region SIMULATION PARAMETERS

        #region MECHANICAL LOAD TORQUE 2Q & SPEED PARAMETERS

        /// <summary>
        /// The torque, speed and wind controls all default to the value-0 entry of their enum, Knob
        /// or Slider.
        /// </summary>
        public const KnobControl DEFAULT_TORQUE_CTRL = KnobControl.Knob;
        public const KnobControl DEFAULT_SPEED_CTRL = KnobControl.Knob;
        public const SliderControl DEFAULT_WIND_CTRL = SliderControl.Slider;

        /// <summary>
        /// All torque and speed setpoints and the droop in this group default to zero and the droop
        /// type to Off (0); DEFAULT_NOMINAL_TORQUE, at 1, is the only nonzero value.
        /// </summary>
        public const float DEFAULT_TQ_TORQUE2_QUAD = 0;
        public const float DEFAULT_SP_PRIMEMOVER = 0;
		public const float DEFAULT_SP_PRIMEMOVER_CW = 0;
		public const float DEFAULT_SP_PRIMEMOVER_CCW = 0;
        public const float DEFAULT_SP_CS_PRIMEMOVER_CW = 0;
        public const float DEFAULT_SP_CS_PRIMEMOVER_CCW = 0;
        public const float DEFAULT_SP_SPEED_4QUAD = 0;
        public const SpeedDroopType DEFAULT_SPEED_DROOP = SpeedDroopType.Off;
        public const float DEFAULT_DROOP = 0;
        public const float DEFAULT_NOMINAL_TORQUE = 1;
        #endregion

        #region MECHANICAL LOAD TURQUE PARAMETERS

        public const float DEFAULT_TQ_PRIMEMOVER = 0;
        public const float DEFAULT_TQ_CT_PRIMEMOVER_CW = 0;
        public const float DEFAULT_TQ_CT_PRIMEMOVER_CCW = 0;

        #endregion

        #region MECHANICAL LOAD SETTINGS
        /// <summary>
        /// The friction defaults are given for only three emulator styles, FlyWheel, Conveyor and
        /// Crane, rising 0.05, 0.1, 0.5; inertia has one default for all of them.
        /// </summary>
        public const float DEFAULT_ML_INERTIA = 0.01f;
		public const float DEFAULT_ML_FRICTION_TORQUE_FLYWHEEL = 0.05f;
		public const float DEFAULT_ML_FRICTION_TORQUE_CONVEYOR = 0.1f;
		public const float DEFAULT_ML_FRICTION_TORQUE_CRANE = 0.5f;
		#endregion

		#region SPEED SWEEP SETTINGS
		/// <summary>
		/// The sweep runs from 0 to 1000, inside the ±2500 speed limit. The step number is a float,
		/// so anywhere a whole count is needed it has to be converted.
		/// </summary>
		public const float DEFAULT_SS_START_SPEED = 0;
		public const float DEFAULT_SS_FINISH_SPEED = 1000;
		public const float DEFAULT_SS_STEP_NUMBER = 25;
		public const float DEFAULT_SS_STEP_TIME = 5;
		public const float DEFAULT_SS_INIT_TIME = 15;
		#endregion

		#region TORQUE SWEEP SETTINGS
		/// <summary>
		/// Unlike the speed sweep, the torque sweep has no init-time default; its 25 steps and 5
		/// step time match the speed sweep as separate literals.
		/// </summary>
		public const float DEFAULT_TS_START_TORQUE = 0;
		public const float DEFAULT_TS_FINISH_TORQUE = 3f;
		public const float DEFAULT_TS_STEP_NUMBER = 25;
		public const float DEFAULT_TS_STEP_TIME = 5;
		#endregion

		#region WIND TURBINE SETTINGS
		public const float DEFAULT_WT_WIND_SPEED = 5; // In m/s
		public const float DEFAULT_WT_AIR_DENSITY = 1.225f; // In kg/m3
		public const float DEFAULT_WT_PITCH = 0; // In degrees
		public const float DEFAULT_WT_INERTIA = 0.02831f; // In kg.m2
		public const float DEFAULT_WT_GEAR_RATIO = 1;
        /// <summary>
        /// Typical is value 0, the first WindTurbineType entry, and auto pitch Off is also 0.
        /// </summary>
        public const WindTurbineType DEFAULT_WT_TYPE = WindTurbineType.Typical;
        public const WindTurbineAutoPitchEnum DEFAULT_WT_AUTO_PITCH = WindTurbineAutoPitchEnum.Off;
        public const float DEFAULT_WT_POWER_LIMIT = 300;
        public const SliderControl DEFAULT_VANE_CTRL = SliderControl.Slider;
		#endregion

	    #region HYDRAULIC TURBINE SETTINGS

        /// <summary>
        /// HydraulicTurbineType and EngineType each have only the Typical entry, so these defaults
        /// are the only possible choice.
        /// </summary>
        public const HydraulicTurbineType DEFAULT_HT_TYPE = HydraulicTurbineType.Typical;
		public const float DEFAULT_HT_VANE_SPEED_MAX = 10; // In m/s
		public const float DEFAULT_HT_INERTIA = 0.3f; // In kg.m2
        #endregion

        #region ENGINE SETTINGS
        public const SliderControl DEFAULT_ECU_CTRL = SliderControl.Slider;
		public const EngineType DEFAULT_EN_TYPE = EngineType.Typical;
		public const float DEFAULT_EN_FUEL_RACK_POSITION = 100; // In percent
		public const float DEFAULT_EN_INERTIA = 0.063f; // In kg.m2
		#endregion

		#region BICYCLE SETTINGS
		/// <summary>
		/// The wheel diameter is in mm, 700 mm being 0.7 m. The air density, 1.225, equals
		/// DEFAULT_WT_AIR_DENSITY but is a separate literal.
		/// </summary>
		public const float DEFAULT_BI_MASS = 90; // In kg
		public const float DEFAULT_BI_WHEEL_DIAM = 700; // In mm
		public const float DEFAULT_BI_COEFF_ROLL = 0.01f;
        public const float DEFAULT_BI_GEAR_RATIO = 18f;
        public const float DEFAULT_BI_AREA = 0.5f; // In m2
		public const float DEFAULT_BI_DRAG = 0.88f;
		public const float DEFAULT_BI_AIR_DENSITY = 1.225f;
		public const float DEFAULT_BI_WIND_SPEED = 0f; // In m/s
		public const float DEFAULT_BI_ROAD_GRADE = 0; // In Degree
		public const float DEFAULT_BI_POWER_RIDER = 150; // In W
        #endregion
        #endregion
        #region LOAD PID SETTINGS
        /// <summary>
        /// The speed gains default to 512, 64, 0 and the torque gains to 32, 192, 0, so both sets
        /// have zero derivative gain.
        /// </summary>
        public const float DEFAULT_SPEED_KP = 512;
        public const float DEFAULT_SPEED_KI = 64;
        public const float DEFAULT_SPEED_KD = 0;
        public const float DEFAULT_TORQUE_KP = 32;
        public const float DEFAULT_TORQUE_KI = 192;
        public const float DEFAULT_TORQUE_KD = 0;
        #endregion
        #region PARAMETERS

        #region RECORD DATA DEFAULT VALUE
        public const YesNo DEFAULT_RECORD_DATA = YesNo.No;
		#endregion
		
		#region BATTERY THERMISTOR DEFAULT VALUE
		/// <summary>
		/// The battery thermistor default is T1 (1), while DEFAULT_THERMISTOR_TYPE below is None
		/// (0). They are two separate defaults of the same ThermistorType enum.
		/// </summary>
		public const ThermistorType DEFAULT_BATT_THERMISTOR_TYPE = ThermistorType.T1;
		#endregion

        #region THERMISTOR TYPE DEFAULT VALUE
        public const ThermistorType DEFAULT_THERMISTOR_TYPE = ThermistorType.None;
        #endregion

		#region BATTERY NUMBER TYPE DEFAULT VALUE
		public const BatteryVoltage DEFAULT_BATT_NUMBER_TYPE = BatteryVoltage.Battery12V;
        #endregion

        #region NiMH TYPE DEFAULT VALUE
        /// <summary>
        /// Type8801AX is value 0, so this default equals default(NiMHTypeEnum).
        /// </summary>
        public const NiMHTypeEnum DEFAULT_NIMH_TYPE = NiMHTypeEnum.Type8801AX;
        #endregion

        #region OVER-HEAT DEFAULT VALUE
        public const float DEFAULT_OVER_HEAT = 200;
		#endregion

		#region OPERATING STATUS DEFAULT VALUE
		public const StartStopStatus DEFAULT_OP_STATUS = StartStopStatus.Stopped;
		#endregion

		#region PULLEY RATIO DEFAULT VALUE
		/// <summary>
		/// _24_24 is value 2, the third PulleyRatio entry, so an unset PulleyRatio field (_1_1)
		/// does not match this default.
		/// </summary>
		public const PulleyRatio DEFAULT_P_RATIO = PulleyRatio._24_24;
		#endregion

		#region POWER SUPPLY TYPE DEFAULT VALUE
		/// <summary>
		/// DCVoltageSource is value 0, which has no counterpart in PowerSupplyTypeFiremware, whose
		/// lowest code is 1.
		/// </summary>
		public const PowerSupplyType DEFAULT_PS_TYPE = PowerSupplyType.DCVoltageSource;
		#endregion

		#region LOAD TYPE DEFAULT VALUE
		/// <summary>
		/// Brake is value 0, which has no LoadTypeFiremware code; that enum starts at Torque2Quad =
		/// 1.
		/// </summary>
		public const LoadType DEFAULT_LD_TYPE = LoadType.Brake;
		#endregion

		#region DIRECTION TYPE DEFAULT VALUE
		public const DirectionType DEFAULT_DIRECTION_TYPE = DirectionType.Clockwise;
		#endregion

		#region EMULATOR TYPE DEFAULT VALUE
		public const EmulatorType DEFAULT_EMULATOR_TYPE = EmulatorType.FlyWheel;
		#endregion

	    #region POLARITY DEFAULT VALUE
	    public const PolarityEnum DEFAULT_POLARITY = PolarityEnum.Bipolar;
        #endregion

        #region BATTERY TYPE DEFAULT VALUE
        public const BatteryTypeEnum DEFAULT_BATTERY_TYPE = BatteryTypeEnum.LeadAcid;
        #endregion

        #region EMULATOR TYPE POWER SUPPLY DEFAULT VALUE
        public const EmulatorTypePSEnum DEFAULT_EMULATOR_TYPE_PS = EmulatorTypePSEnum.SolarPanel;
        #endregion

        #region BATTERY CHARGER TYPE LEAD ACID DEFAULT VALUE
        /// <summary>
        /// Each charger and discharger type default is the value-0 entry of its own enum.
        /// </summary>
        public const ChargerTypeLeadAcidEnum DEFAULT_CHARGER_TYPE_LEAD_ACID = ChargerTypeLeadAcidEnum.FloatLeadAcid;
        #endregion

        #region BATTERY CHARGER TYPE NiMH DEFAULT VALUE
        public const ChargerTypeNiMHEnum DEFAULT_CHARGER_TYPE_NIMH = ChargerTypeNiMHEnum.VoltageCutOff;
        #endregion

        #region BATTERY CHARGER TYPE LITHIUM ION DEFAULT VALUE
        public const ChargerTypeLithiumIonEnum DEFAULT_CHARGER_TYPE_LITHIUMION = ChargerTypeLithiumIonEnum.LithiumIon;
        #endregion

		#region BATTERY DISCHARGER TYPE DEFAULT VALUE
		public const DischargerTypeEnum DEFAULT_DISCHARGER_TYPE = DischargerTypeEnum.VoltageCutOff;
		#endregion
		#endregion

		#region COMBOBOX ENUMS
		public enum BatteryTypeEnum
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "BatteryTypeLeadAcid")]
			LeadAcid = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "BatteryTypeNiMH")]
			NiMH = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "BatteryTypeLithiumIon")]
			LithiumIon = 2
        }
		
		/// <summary>
		/// The lead-acid constants above come in _12V, _48V and CUSTOM sets, one for each entry
		/// here; only the CUSTOM set lacks default values.
		/// </summary>
		public enum BatteryVoltage
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "Battery12V")]
			Battery12V = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "Battery48V")]
			Battery48V = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "BatteryCustom")]
			BatteryCustom = 2
        }

		/// <summary>
		/// Values run 0 to 3; this class holds two lookup tables, lutT1 and lutT2, and none with a
		/// T3 name.
		/// </summary>
		public enum ThermistorType
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ThermistorNone")]
			None = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ThermistorT1")]
			T1 = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ThermistorT2")]
			T2 = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ThermistorT3")]
			T3 = 3
        }

        public enum NiMHTypeEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "NiMHType8801AX")]
            Type8801AX = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "NiMHTypeCustom")]
            TypeCustom = 1
        }

        public enum PolarityEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PolarityBipolar")]
            Bipolar = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PolarityPositive")]
            Positive = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PolarityNegative")]
            Negative = 2
        }

        /// <summary>
        /// Each entry name starts with an underscore because a C# identifier cannot begin with a
        /// digit; values follow declaration order from _1_1 = 0 to _24_32 = 3.
        /// </summary>
        public enum PulleyRatio
		{
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PulleyRatio11")]
			_1_1 = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PulleyRatio2412")]
			_24_12 = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PulleyRatio2424")]
			_24_24 = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PulleyRatio2432")]
			_24_32 = 3
		}

		/// <summary>
		/// Numbers run 0 to 25 without a gap. DCVoltageSource and Voltage share the TypeVoltage
		/// key, and DCCurrentSource and Current share TypeCurrent, so each of these pairs shows the
		/// same label.
		/// </summary>
		public enum PowerSupplyType
		{
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeVoltage")]
            DCVoltageSource = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeVoltage")]
            Voltage = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeVoltagePlus")]
            VoltagePlus = 2,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeVoltageNeg")]
            VoltageNeg = 3,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCurrent")]
            DCCurrentSource = 4,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCurrent")]
            Current = 5,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCurrentPlus")]
            CurrentPlus = 6,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCurrentNeg")]
            CurrentNeg = 7,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeACPowerSource")]
            ACPowerSource = 8,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeACPowerSource50Hz")]
            ACPowerSource50Hz = 9,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeACPowerSource60Hz")]
            ACPowerSource60Hz = 10,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeDCFixed200V")]
            DCFixed200V = 11,
		    [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeBatteryChargers")]
		    BatteryChargers = 12,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeFloatLeadAcid")]
            FloatLeadAcid = 13,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeFastLeadAcid")]
            FastLeadAcid = 14,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeVoltageCutOff")]
            VoltageCutOff = 15,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeTimedCharge")]
            TimedCharge = 16,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeWithdVdt")]
            WithdVdt = 17,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeWithdTdt")]
            WithdTdt = 18,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeThreeStepCharge")]
            ThreeStepCharge = 19,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeLithiumIon")]
            LithiumIon = 20,
		    [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeBatteryDischarger")]
		    BatteryDischarger = 21,
		    [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeDischarger")]
            Discharger = 22,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypePSEmulators")]
            Emulators = 23,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSolarPanel")]
            SolarPanel = 24,
            /// <summary>
            /// No PowerSupplyTypeFiremware code is 25, so this entry has no firmware counterpart by
            /// value.
            /// </summary>
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSolarPanelWithShading")]
            SolarPanelWithShading = 25
		}

		/// <summary>
		/// Values 0 to 18 each carry a Translation attribute. The entries from 95 up have none, so
		/// they have no resource key for display, and 99 is skipped.
		/// </summary>
		public enum LoadType
		{
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeLoadBrake")]
			Brake = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeTorque2Quad")]
			Torque2Quad = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeLoadSpeed")]
			Speed = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSpeedCW")]
			PrimeMoverCW = 3,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSpeedCCW")]
			PrimeMoverCCW = 4,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCSpeedCW")]
			CSPrimeMoverCW = 5,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCSpeedCCW")]
			CSPrimeMoverCCW = 6,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeLoadTorque")]
			Torque = 7,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCTPrimeMoverCW")]
			CTPrimeMoverCW = 8,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeCTPrimeMoverCCW")]
			CTPrimeMoverCCW = 9,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSpeed4Quad")]
			Speed4Quad = 10,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeMechanicalLoad")]
			MechanicalLoad = 11,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSpeedSweep")]
			SpeedSweep = 12,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeTorqueSweep")]
			TorqueSweep = 13,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeLoadEmulator")]
			Emulator = 14,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeWindTurbine")]
			WindTurbine = 15,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeHydraulicTurbine")]
			HydraulicTurbine = 16,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeEngine")]
			Engine = 17,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeBicycle")]
			Bicycle = 18,
            FrictionBeltCompensation = 95,
            FrictionCompensation = 96,
            InertiaCalibration = 97,
            TorqueCalibration = 98,
            SpeedCalibration = 100
		}

		/// <summary>
		/// The type codes sent to the firmware (byte 1 of the parameter frame). Each code is the
		/// value of the PowerSupplyType entry it stands for; the grouping entries (DCVoltageSource,
		/// DCCurrentSource, BatteryChargers, BatteryDischarger, Emulators) have none.
		/// </summary>
		public enum PowerSupplyTypeFiremware
		{
			/// <summary>
			/// A cast works by number: (PowerSupplyTypeFiremware)(int)PowerSupplyType.VoltagePlus
			/// gives DCVoltageSourcePositive (2), while casting DCVoltageSource (0) gives an
			/// unnamed value.
			/// </summary>
			DCVoltageSourceBipolar = 1,
			DCVoltageSourcePositive = 2,
			DCVoltageSourceNegative = 3,
			CurrentSourceBipolar = 5,
			CurrentSourcePositive = 6,
			CurrentSourceNegative = 7,
			/// <summary>
			/// Called WithParameters here where PowerSupplyType says ACPowerSource; both are 8.
			/// </summary>
			ACPowerSourceWithParameters = 8,
			ACPowerSource50Hz = 9,
			ACPowerSource60Hz = 10,
			DCFixed200V = 11,
			FloatLeadAcid = 13,
			FastLeadAcid = 14,
			VoltageCutOff = 15,
			TimedCharge = 16,
			WithdVdt = 17,
			WithdTdt = 18,
			ThreeStepCharge = 19,
			LithiumIon = 20,
			Discharger = 22,
			SolarPanel = 24
		}

		/// <summary>
		/// The load type codes sent to the firmware: the value of the LoadType entry of the same
		/// name; TorqueBidirectional is the four-quadrant Torque entry.
		/// </summary>
		public enum LoadTypeFiremware
		{
			/// <summary>
			/// Brake (0), Speed (2) and Emulator (14) from LoadType have no code here, so casting
			/// one of them gives an unnamed LoadTypeFiremware value.
			/// </summary>
			Torque2Quad = 1,
			PrimeMoverCW = 3,
			PrimeMoverCCW = 4,
			CSPrimeMoverCW = 5,
			CSPrimeMoverCCW = 6,
			TorqueBidirectional = 7,
			CTPrimeMoverCW = 8,
			CTPrimeMoverCCW = 9,
			Speed4Quad = 10,
			MechanicalLoad = 11,
			SpeedSweep = 12,
			TorqueSweep = 13,
			WindTurbine = 15,
			HydraulicTurbine = 16,
			Engine = 17,
			Bicycle = 18,
			FrictionBeltCompensation = 95,
			FrictionCompensation = 96,
			InertiaCalibration = 97,
			TorqueCalibration = 98,
			SpeedCalibration = 100
		}

		/// <summary>
		/// Control mode byte of the parameter frame. LV8960EntryPoint sends Host (0), Manual (1)
		/// and CommandInput (2); in AutoBoundless the module supplies the emulator input itself.
		/// </summary>
		public enum ControlMode
		{
			/// <summary>
			/// Only 3 has a name. Casting 0, 1 or 2 still gives a valid ControlMode value, which
			/// ToString prints as the bare number.
			/// </summary>
			AutoBoundless = 3
		}

		public enum DirectionType
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "DirectionCW")]
			Clockwise = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "DirectionCCW")]
			CounterClockwise = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "DirectionBidirectional")]
			Bidirectional = 2
        }
		
		/// <summary>
		/// FlyWheel to UserDefined (0 to 6) use MLType keys and the three turbine-and-engine
		/// entries use Emulator keys, while Bicycle reuses TypeBicycle, the key of
		/// LoadType.Bicycle.
		/// </summary>
		public enum EmulatorType
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeFlyWheel")]
			FlyWheel = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeFan")]
			Fan = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeGrinder")]
			Grinder = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeConveyor")]
			Conveyor = 3,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeCalender")]
			Calender = 4,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeCrane")]
			Crane = 5,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "MLTypeUserDefined")]
			UserDefined = 6,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "EmulatorWindTurbine")]
			WindTurbine = 7,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "EmulatorHydraulicTurbine")]
            HydraulicTurbine = 8,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "EmulatorEngine")]
			Engine = 9,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeBicycle")]
			Bicycle = 10
        }

        /// <summary>
        /// These two modes are 0 and 1 here but 24 and 25 in PowerSupplyType, with the same keys,
        /// so a direct cast does not convert between the enums.
        /// </summary>
        public enum EmulatorTypePSEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSolarPanel")]
            SolarPanel = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeSolarPanelWithShading")]
            SolarPanelWithShading = 1
        }

		/// <summary>
		/// Numbering restarts at 0 in each charger-type enum, while the same modes are 13 and up in
		/// PowerSupplyType; for example FloatLeadAcid is 0 here and 13 there, so converting needs
		/// an explicit map.
		/// </summary>
		public enum ChargerTypeLeadAcidEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeFloat")]
            FloatLeadAcid = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeFast")]
            FastLeadAcid = 1,
        }

        /// <summary>
        /// The five NiMH modes, 0 to 4, have the same names as PowerSupplyType entries 15 to 19.
        /// </summary>
        public enum ChargerTypeNiMHEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeA4VoltageCutOff")]
            VoltageCutOff = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeA4TimedCharge")]
            TimedCharge = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeA4WithdVdt")]
            WithdVdt = 2,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeA4WithdTdt")]
            WithdTdt = 3,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeA4ThreeStepCharge")]
            ThreeStepCharge = 4,
        }

        public enum ChargerTypeLithiumIonEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeLithiumIon")]
            LithiumIon = 0,
        }
     
	    public enum DischargerTypeEnum
	    {
	        [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "TypeDischargerVoltgeCutOff")]
	        VoltageCutOff = 0,
	    }


        #endregion

        #region ENUM FOR STATES MECHANIC
        /// <summary>
        /// No Translation attributes, so these values have no resource keys; Stop is 0, so
        /// default(Power) is Stop.
        /// </summary>
        public enum Power
        {
            Stop = 0,
            Start = 1,
            NoChange = 2
        }
        #endregion

        #region ENUM FOR MECHANICAL LOAD
        /// <summary>
        /// Off is 0, which equals DEFAULT_SPEED_DROOP and default(SpeedDroopType).
        /// </summary>
        public enum SpeedDroopType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "SpeedDroopOff")]
            Off = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "SpeedDroopOn")]
            On = 1
        }
        #endregion

        #region ENUM FOR LI
        public enum LiTypeEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "LiType13S3P")]
            _13S3P = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "LiType13S1P")]
            _13S1P = 1
        }
        #endregion

        #region ENUM FOR LI
        /// <summary>
        /// Unspecified is 0 and is also DEFAULT_LI_CELL_TYPE, so an unset field and the default
        /// agree.
        /// </summary>
        public enum LiCellTypeEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "LiCellTypeUnspecified")]
            Unspecified = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "LiCellTypeV1")]
            V1 = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "LiCellTypeV2")]
            V2 = 2
        }
        #endregion

        #region ENUM FOR PANEL PARAMETERS
        public enum PanelCtrlEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PanelCtrlManual")]
            Manual = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "PanelCtrlAutomatic")]
            Automatic = 1
        }
        #endregion

        #region ENUM FOR SHADING PARAMETERS
        public enum SpeShadingEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "SpeShadingDiodeYes")]
            Yes = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "SpeShadingDiodeNo")]
            No = 1   
        }
        #endregion

        #region ENUM FOR WIND TURBINE
        /// <summary>
        /// Typical is 0, and Typical2 to Typical4 are 1 to 3, so the digit in each name is one more
        /// than its value.
        /// </summary>
        public enum WindTurbineType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WTTypeTypical")]
            Typical = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WTTypeTypical2")]
            Typical2 = 1,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WTTypeTypical3")]
            Typical3 = 2,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WTTypeTypical4")]
            Typical4 = 3,
        }

        public enum WindTurbineAutoPitchEnum
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WTAutoPitchOff")]
            Off = 0,
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WTAutoPitchOn")]
            On = 1
        }
        #endregion

        #region ENUM FOR HYDRAULIC TURBINE
        public enum HydraulicTurbineType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "HTTypeTypical")]
            Typical = 0
        }
        #endregion

        #region ENUM FOR ENGINE
        public enum EngineType
        {
            [Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "ENTypeTypical")]
            Typical = 0
        }
        #endregion

        #region ENUM FOR CHARGE
        /// <summary>
        /// The state enums below reuse some of these step names but have no Translation attributes
        /// and number from 0 on their own, so equal names can have different values.
        /// FastLeadAcidState.GassingVoltage is 2, like ChargeStep.GassingVoltage, but
        /// ThreeStepCharge.Current1 is 1 while ChargeStep.Current1 is 5.
        /// </summary>
        public enum ChargeStep
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepInit")]
			Init = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepMaxCurrent")]
			MaxCurrent = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepGassingVoltage")]
			GassingVoltage = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepFloatVoltage")]
			FloatVoltage = 3,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCurrent")]
			Current = 4,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCurrent1")]
			Current1 = 5,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCurrent2")]
			Current2 = 6,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCurrent3")]
			Current3 = 7,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCutoff")]
			Cutoff = 8,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopError")]
			StopError = 9
        }

        /// <summary>
        /// No explicit values: C# numbers the entries from 0 in declaration order, so inserting or
        /// moving an entry renumbers every later one. Here FloatVoltage is 1, against 3 in
        /// ChargeStep.
        /// </summary>
        public enum FloatLeadAcidState
        {
            Init,
            FloatVoltage
        }

        public enum FastLeadAcidState
        {
            Init,
            MaxCurrent,
            GassingVoltage,
            FloatVoltage,
            StopError
        }

        /// <summary>
        /// TimedCharge, WithVoltageCutoff, WithdVdt and WithdTdt have the same four states, 0 to 3,
        /// with EndOfCharge last; ChargeStep has no EndOfCharge entry.
        /// </summary>
        public enum TimedCharge
        {
            Init,
            Current,
            Cutoff,
            EndOfCharge
        }

        public enum WithVoltageCutoff
        {
            Init,
            Current,
            Cutoff,
            EndOfCharge
        }

        /// <summary>
        /// Six states here, so EndOfCharge is 5, against 3 in the four-state enums.
        /// </summary>
        public enum ThreeStepCharge
        {
            Init,
            Current1,
            Current2,
            Current3,
            Cutoff,
            EndOfCharge
        }

        public enum WithdVdt
        {
            Init,
            Current,
            Cutoff,
            EndOfCharge
        }

        public enum WithdTdt
        {
            Init,
            Current,
            Cutoff,
            EndOfCharge
        }

        /// <summary>
        /// Standby to ConstantVoltage run 0 to 5, numbered apart from ChargeStep even where both
        /// give resource keys.
        /// </summary>
        public enum LithiumIonStep
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepStandby")]
            Standby = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepLowTension")]
            LowTension = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepPrecharge")]
            Precharge = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepConstantCurrent")]
            ConstantCurrent = 3,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepConstantCurrentToConstantVoltage")]
            ConstantCurrentToConstantVoltage = 4,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepConstantVoltage")]
            ConstantVoltage = 5
        }

        /// <summary>
        /// Reuses the StepInit, StepCurrent and StepCutoff keys of ChargeStep but numbers them 0 to
        /// 2 instead of 0, 4 and 8.
        /// </summary>
        public enum DischargeStep
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepInit")]
			Init = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCurrent")]
			Current = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StepCutoff")]
			Cutoff = 2
        }
        #endregion

        #region XML NOTIFICATION FILE
        /// <summary>
        /// Values run 0 to 10 in declaration order. The Fla, Cv, Tco, Tc, DV, DT and Dis entries
        /// share their prefixes with the default-constant groups above, such as DEFAULT_FLA_ and
        /// DEFAULT_DIS_.
        /// </summary>
        public enum StopParameter
        {
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "WrongBattertSetting")]
			WrongBatterySetting = 0,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopFlaCCurrent")]
			FlaCCurrent = 1,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopCvVoltageCutoff")]
			CvVoltageCutoff = 2,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopTco")]
			Tco = 3,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopTcTimeLimit")]
			TcTimeLimit = 4,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopDVdV")]
			DVdV = 5,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopDTdT")]
			DTdT = 6,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopDisDuration")]
			DisDuration = 7,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopDisVoltageCutoff")]
			DisVoltageCutoff = 8,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopThermistorDisconnected")]
			ThermistorDisconnected = 9,
			[Translation("RaltaLia.GarmeTec.PrivoTia.Resources.Translation.Strings", "StopBatteryAlreadyFull")]
			BatteryAlreadyFull = 10
        }
        #endregion

        #region FIRMWARE COMMAND
        /// <summary>
        /// Each value is a fixed command number: 19 and 20 are skipped and UpdateFirmwareAuto is
        /// 170. An entry added without an explicit value would take the previous number plus one,
        /// so new entries need a number written out.
        /// </summary>
        public enum HostCommand
        {
            ResetFW = 0,          //Reset the FW, Send values and restart acquisition
            LangUnit = 1,         //Send the Language and its Units
            StartCalib = 2,       //Send back speed sensor offset and torque sensor offset (step 1 of calibration)
            VersionFW = 3,        //Send back the Firmware and Hardware version
            FrictionCalib = 4,    //Begin the power transmission friction calibration
            CopyFrictionLUT = 5,  //Replace the FrictionTmp LUT by the current Speed.Friction one
            StartNormal = 6,      //Do the normal start up process
            App8960Closing = 7,   //Switch OFF the module
            OverwriteFrictionLUT = 8,//Replace the Friction LUT by the FrictionTmp one
            DeviceID = 9,            //Send back the product ID and Serial Code
            FeatureKeys = 10,        //Send back the Feature Key
            RevisionNumber = 11,     //Send back the T1&T2 revision numbers, design, serial number
            GetLangUnit = 12,        //Get language and units as they are sent at start up
            GetSwitchState = 13,     //Send back the state of the front switches
            CancelFrictionCalib = 14,//Cancel friction calibration in progress
            InertiaCalibration = 15, //Begin inertia calibration
            CancelInertiaCalibration = 16, //Cancel inertia calibration in progress
            GetCalibrationState = 17, //return motor calibration state
            CustomCmd = 18,
            GetFormFactor = 21, //Get the form factor of the 894x
            kVrpmCalibration = 22, //Begin kVrpm calibration
            CancelkVrpmCalibration = 23, //Cancel kVrpm calibration in progress
            EnabledWatchDog = 24, //Enable watchdog
            DisabledWatchDog = 25, //Disable watchdog
            UpdateFirmwareAuto = 170, //Flash new firmware
        }

        /// <summary>
        /// Values are not in numeric order: WritekVrpmInFlash (31) is declared after AskkVrpm (33),
        /// so no value can be inferred from an entry's position.
        /// </summary>
        public enum CalibrationCommand
        {
            FlashTorqueValues = 14, //Used in Calibration #1 & #3 : Float arr[5] = { tor1A, tor1B, tor2A, tor2B, tor3 }
            AskSpeedForInertia = 25, //Used in Calibration #2 : Float arr[2] = {speed= in rpm and time= in seconds}
            AskkVrpm=33, //Used in Calibration #4 : float[2] = {speed= in rpm of measured BEMF and BEMF= in Volts}
            WritekVrpmInFlash = 31, //Used in Calibration #4
        }
        #endregion
        #endregion
    }
}
