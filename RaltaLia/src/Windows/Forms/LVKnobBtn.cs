#region References

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace RaltaLia.Windows.Forms
{
    /// <summary>
    /// LVKnobBtn is a round shaped value controller.
    /// It provides fast interactive linear or cyclic data input.
    /// </summary>
    public class LVKnobBtn : UserControl, IScadaItem
    {
        #region Constants

        /// <summary>
        /// Constant that defines the mouse WheelMessage value.
        /// </summary>
        protected const int WM_MOUSEWHEEL = 0x20A;

        /// <summary>
        /// Constant, defines the ratio for the big circle length from the total radius.
        /// </summary>
        protected const float SURROUND_LENGTH_RATIO = 0.1f;

        /// <summary>
        /// Constant, defines the ratio for the red indicator width from the total radius.
        /// </summary>
        protected const float INDICATOR_WIDTH_RATIO = 0.06f;

        /// <summary>
        /// Constant, defines the ratio for the graduation length from the total radius.
        /// </summary>
        protected const float GRADUATION_LENGTH_RATIO = 0.12f;

        /// <summary>
        /// Constant, defines the ratio for the distance between the circle and the graduations.
        /// </summary>
        protected const float GRADUATION_DISTANCE_RATIO = 0.1f;

        /// <summary>
        /// Constant, defines the ratio for the buttons width from the total radius.
        /// </summary>
        protected const float BUTTON_WIDTH_RATIO = 0.4f;

        /// <summary>
        /// Constant, defines the ratio for the buttons height from the total radius.
        /// </summary>
        protected const float BUTTON_HEIGHT_RATIO = 0.3f;

        /// <summary>
        /// Constant, defines the default item dimensions.
        /// </summary>
        protected const float DEFAULT_ITEM_SIZE = 100;

        /// <summary>
        /// Constant, defines the default knob radius.
        /// </summary>
        protected const float DEFAULT_KNOB_RADIUS = 50;

        /// <summary>
        /// Constant, defines the default font size.
        /// </summary>
        protected const float DEFAULT_FONT_SIZE = 12;

        #endregion

        #region Member Variables

        /// <summary>
        /// Variable that holds the components container.
        /// </summary>
        private Container components;

        /// <summary>
        /// Variable that holds the left arrow button.
        /// </summary>
        protected Button leftButton;

        /// <summary>
        /// Variable that holds the right arrow button.
        /// </summary>
        protected Button rightButton;

        /// <summary>
        /// Variable that holds the drag type.
        /// </summary>
        protected DragType dragType;
        
        /// <summary>
        /// Variable that holds the minValue.
        /// </summary>
        protected float minValue;

        /// <summary>
        /// Variable that holds the minAngle.
        /// </summary>
        protected float minAngle = 30.0f;

        /// <summary>
        /// Variable that holds the maxAngle.
        /// </summary>
        protected float maxAngle = 330.0f;

        /// <summary>
        /// Variable that holds the maxValue.
        /// </summary>
        protected float maxValue = 100.0f;

        /// <summary>
        /// Variable that says if the thick marks are visibe.
        /// </summary>
        protected bool thickMarkVisible = true;

        /// <summary>
        /// Variable that holds the thick mark degre.
        /// </summary>
        protected float thickMarkDegre = 15.0f;
        
        /// <summary>
        /// Variable that holds the radius.
        /// </summary>
        protected float radius = 50;

        /// <summary>
        /// Variable that says if the knob value is inverted.
        /// </summary>
        protected bool invert;

        /// <summary>
        /// Variable that holds the fine step.
        /// </summary>
        protected float fineStep = 5.0f;

        /// <summary>
        /// Variable that holds the minimum value text.
        /// </summary>
        protected string minText = "Min";

        /// <summary>
        /// Variable that holds the maximum value text.
        /// </summary>
        protected string maxText = "Max";

        /// <summary>
        /// Variable that holds the text font.
        /// </summary>
        protected Font textFont = new Font("Arial", 12);

        #region brushes

        /// <summary>
        /// Variable that holds the black pen.
        /// </summary>
        protected Pen blackPen;

        /// <summary>
        /// Variable that holds the surround brush.
        /// </summary>
        protected SolidBrush surroundBrush;

        /// <summary>
        /// Variable that holds the middle brush.
        /// </summary>
        protected SolidBrush middleBrush;

        /// <summary>
        /// Variable that holds the indicator pen.
        /// </summary>
        protected Pen indicatorPen;

        #endregion

        /// <summary>
        /// Variable that holds the knob middle.
        /// </summary>
        protected Point knobMiddle;

        /// <summary>
        /// Variable that holds the lastMousePos.
        /// </summary>
        protected Point lastMousePos = new Point(0, 0);

        /// <summary>
        /// Variable that gives us information about what mode we are currently using, none, radial or linear.
        /// </summary>
        protected DragMode dragging;

        /// <summary>
        /// Variable that holds the last mouse angle.
        /// </summary>
        protected float lastMouseAngle;

        /// <summary>
        /// Variable that holds the current position.
        /// </summary>
        protected float currentPos;

        /// <summary>
        /// Variable that keeps track of the number of mouse move for the buttons DragType.
        /// </summary>
        protected float stepMoved;

        /// <summary>
        /// Variable that says if the arrow buttons should be shown.
        /// </summary>
        protected bool showArrows = true;

        /// <summary>
        /// Variable that holds the text button distance.
        /// </summary>
        private float textButtonDistance = 4.0f;

        /// <summary>
        /// Variable, defines the ratio for the big circle length from the total radius.
        /// </summary>
        private float surroundBigLenght;

        /// <summary>
        /// Variable, defines the ratio for the small circle length from the total radius.
        /// </summary>
        private float surroundSmallLenght;

        /// <summary>
        /// Variable, defines the ratio for the big circle radius from the total radius.
        /// </summary>
        private float surroundBigRadius;

        /// <summary>
        /// Variable, defines the ratio for the small circle radius from the total radius.
        /// </summary>
        private float surroundSmallRadius;

        /// <summary>
        /// Variable, defines the ratio for the middle radius from the total radius.
        /// </summary>
        private float middleRadius;

        /// <summary>
        /// Variable, defines the ratio for the indicator length from the total radius.
        /// </summary>
        private float indicatorLength;

        /// <summary>
        /// Variable, defines the ratio for the graduation length from the total radius.
        /// </summary>
        private float graduationLenght;


        /// <summary>
        /// Variable, defines the ratio for the distance between the circle and the graduations.
        /// </summary>
        private float graduationDistance;

        /// <summary>
        /// Variable that holds the number of notches.
        /// </summary>
        private int notchCount;

        /// <summary>
        /// Variable that holds the notch offset.
        /// </summary>
        private float notchOffset;

        /// <summary>
        /// Variable that holds the array of points outlining the polygon fill and border of the circle.
        /// </summary>
        private Point[] surroundPoints;

        /// <summary>
        /// Variable that holds the array of points outlining the thick marks.
        /// </summary>
        private Point[] thickPoints;

        /// <summary>
        /// Variable that holds the size of the scadaitem.
        /// </summary>
        private Size initSize;

        /// <summary>
        /// Variable that holds the initial location of the scadaitem.
        /// </summary>
        private Point initLocation;

        /// <summary>
        /// Variable that holds the itemSize.
        /// </summary>
        private float itemSize = 100;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public LVKnobBtn()
        {
            var topOffset = 0.0f;
            var minHeight = 0.0f;
            var maxHeight = 0.0f;

            InitializeComponent();

            //Avoid flickering at resizing the form
            SetStyle(ControlStyles.ResizeRedraw, false);
            // UserPaint, double buffering and painting only in WM_PAINT stop the background erase
            // from flashing between frames. ResizeRedraw is turned off because OnResize recomputes
            // the layout itself.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            blackPen = new Pen(Color.Black, 1);
            surroundBrush = new SolidBrush(Color.FromArgb(80, 65, 65));
            middleBrush = new SolidBrush(Color.FromArgb(100, 85, 85));
            indicatorPen = new Pen(Color.FromArgb(245, 245, 245), 3);

            textButtonDistance = 4;
            // notchOffset is in degrees. It tapers each notch by moving its small-radius corners 5
            // degrees outward from the sector edges.
            notchOffset = 5; //notchOffset degrees
            graduationLenght = 6;
            graduationDistance = 5;
            surroundBigLenght = 5;
            surroundSmallLenght = 5;
            notchCount = 9;
            // The surround point count is fixed here at four per notch. UpdateKnob fills exactly
            // this many points, so notchCount must not change without reallocating the array.
            surroundPoints = new Point[notchCount * 4];

            // With the initial values (radius 50, graduation length 6, distance 5), this gives big
            // radius 39, small radius 34, middle radius 29 and an indicator length of 14.5. The
            // radii must stay in this order or the surround folds inward.
            surroundBigRadius = radius - graduationLenght - graduationDistance;
            surroundSmallRadius = surroundBigRadius - surroundBigLenght;
            middleRadius = surroundSmallRadius - surroundSmallLenght;
            indicatorLength = middleRadius / 2;

            if (showArrows)
            {
                topOffset += 15;
                // Graphics.FromHwnd needs the window handle, so reading Handle here forces the
                // handle to be created inside the constructor.
                var graphics = Graphics.FromHwnd(Handle);
                minHeight = graphics.MeasureString(minText, textFont).Height;
                maxHeight = graphics.MeasureString(maxText, textFont).Height;
                graphics.Dispose();

                if (minHeight > maxHeight)
                {
                    topOffset += minHeight;
                }
                else
                {
                    topOffset += maxHeight;
                }

                topOffset += textButtonDistance;
            }

            topOffset += surroundBigRadius;
            // This centres the block of knob, buttons and labels vertically. The knob centre is
            // placed so that the space left after subtracting the stacked heights is split evenly
            // above and below.
            topOffset = (ClientSize.Height - topOffset) / 2 + surroundBigRadius / 2;
            knobMiddle = new Point(ClientSize.Width / 2, (int)topOffset);
            // The knob starts at the minimum angle, so Value starts at minValue.
            currentPos = minAngle;
            // The buttons must exist before UpdateKnob runs, because FindMiddle reads their sizes
            // and positions.
            CreateButtons();
            UpdateKnob();
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~LVKnobBtn()
        {
            // The pens and brushes hold GDI handles. This finaliser releases them when the control
            // is collected; Dispose does not touch them.
            blackPen.Dispose();
            surroundBrush.Dispose();
            middleBrush.Dispose();
            indicatorPen.Dispose();
        }

        #endregion

        #region Events

        public event KnobButtonChanged ValueChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Property that defines the surround color.
        /// </summary>
        public Color SurroundColor
        {
            set
            {
                lock (surroundBrush)
                {
                    surroundBrush.Color = value;
                }
                // Colour changes do not alter any geometry, so a repaint is enough and UpdateKnob
                // is not needed.
                Refresh();
            }
        }

        /// <summary>
        /// Property that defines the middle color.
        /// </summary>
        public Color MiddleColor
        {
            set
            {
                lock (surroundBrush)
                {
                    middleBrush.Color = value;
                }
                Refresh();
            }
        }

        /// <summary>
        /// Property that defines the indicator color.
        /// </summary>
        public Color indicatorColor
        {
            set
            {
                lock (indicatorPen)
                {
                    indicatorPen.Color = value;
                }
                Refresh();
            }
        }

        /// <summary>
        /// Property that defines the dragType.
        /// </summary>
        public DragType DragType
        {
            get { return dragType; }
            set
            {
                dragType = value;
                // Any partially accumulated step movement is discarded so that a new drag type
                // starts from zero.
                stepMoved = 0.0f;
            }
        }

        /// <summary>
        /// Property, defines the minimum angle.
        /// </summary>
        public float MinAngle
        {
            get { return minAngle; }
            set
            {
                minAngle = value;
                // Only the current position is clamped here. Value is not re-validated against
                // maxAngle.
                if (currentPos < minAngle)
                    currentPos = minAngle;
                UpdateKnob();
            }
        }

        /// <summary>
        /// Property, defines the maximum angle.
        /// </summary>
        public float MaxAngle
        {
            get { return maxAngle; }
            set
            {
                maxAngle = value;
                if (currentPos > maxAngle)
                    currentPos = maxAngle;
                UpdateKnob();
            }
        }

        /// <summary>
        /// Gets or sets the minimum value for the range property.
        /// </summary>
        /// <value>A value representing the minimum value for this property.</value>
        public float MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        /// <summary>
        /// Gets or sets the maximum value for the range property.
        /// </summary>
        /// <value>A value representing the maximum value for this property.</value>
        public float MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// Property that represents current knob value in floating point between minimum and maximum allowed values.
        /// </summary>
        public float Value
        {
            get
            {
                // Linear map from angle to value. With the defaults (30..330 degrees, 0..100), a
                // position of 180 gives (180 - 30) * 100 / 300 + 0 = 50.
                return (currentPos - minAngle) * (maxValue - minValue) / (maxAngle - minAngle) + minValue;
            }
            set
            {
                // Values at or beyond either limit are pinned to the matching angle before the
                // linear map is applied.
                if (value <= minValue)
                {
                    CurrentPos = minAngle;
                    UpdateKnob();
                    return;
                }
                if (value >= maxValue)
                {
                    CurrentPos = maxAngle;
                    UpdateKnob();
                    return;
                }
                // Inverse of the getter. Example: a value of 25 with the defaults gives 25 * 300 /
                // 100 + 30 = 105 degrees. The position is assigned through CurrentPos, so Step
                // mode snaps it and ValueChanged is raised.
                CurrentPos = (value - minValue) * (maxAngle - minAngle) / (maxValue - minValue) + minAngle;
                UpdateKnob();
            }
        }

        /// <summary>
        /// Gets the value in the format of the control.
        /// </summary>
        /// <value>The value in the format of the control.</value>
        /// <remarks>
        /// The format is dependant on the range of the control.
        /// Results: 
        ///     |min| >= 1000 or |max| >= 1000 ("###0") 
        ///     |min| >= 100 or |max| >= 100   ("N1")
        ///     |min| >= 10 or |max| >= 10     ("N2")
        ///     otherwise                      ("N3")
        /// </remarks>
        public string FormattedValue
        {
            get
            {
                string format;
                if (Math.Abs(MinValue) >= 1000 || Math.Abs(MaxValue) >= 1000)
                {
                    format = "###0";
                }
                else
                {
                    // DEFAULT_ITEM_SIZE is 100, so this is the 100 threshold listed in the
                    // remarks. Example: a range of 0..250 uses "N1", giving "125.0".
                    if ((Math.Abs(MinValue) >= DEFAULT_ITEM_SIZE || Math.Abs(MaxValue) >= DEFAULT_ITEM_SIZE))
                    {
                        format = "N1";
                    }
                    else
                    {
                        if (Math.Abs(MinValue) >= 10 || Math.Abs(MaxValue) >= 10)
                        {
                            format = "N2";
                        }
                        else
                        {
                            format = "N3";
                        }
                    }
                }
                return Value.ToString(format);
            }
        }

        /// <summary>
        /// Method use for the ModelController
        /// </summary>
        /// <param name="newValue"></param>
        public void SetValueNoEvent(float newValue)
        {
            // This writes the field directly instead of going through CurrentPos. As a result, no
            // ValueChanged is raised and no step snapping is applied, even when DragType is Step.
            if (newValue <= minValue)
            {
                currentPos = minAngle;
                UpdateKnob();
                return;
            }

            if (newValue >= maxValue)
            {
                currentPos = maxAngle;
                UpdateKnob();
                return;
            }
            currentPos = (newValue - minValue) * (maxAngle - minAngle) / (maxValue - minValue) + minAngle;
            UpdateKnob();
        }

        /// <summary>
        /// Property that shows or hides the thick marks under the knob.
        /// </summary>
        public bool ThickMarkVisible
        {
            get
            {
                return thickMarkVisible;
            }
            set
            {
                thickMarkVisible = value;
                UpdateKnob();
            }
        }

        /// <summary>
        /// Property, defines the size of the angle between two thick marks.
        /// </summary>
        public float ThickMarkDegre
        {
            get
            {
                return thickMarkDegre;
            }
            set
            {
                thickMarkDegre = value;
                UpdateKnob();
            }
        }

        /// <summary>
        /// Property, defines the radius of the knob.
        /// </summary>
        public float Radius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = value;
                // Changing the radius rebuilds every derived length, the button size and textFont,
                // and then repositions the buttons.
                UpdateVariables();
            }
        }

        /// <summary>
        /// Property that inverts the values of the knob.
        /// </summary>
        public bool Invert
        {
            get
            {
                return invert;
            }
            set
            {
                invert = value;
                UpdateKnob();
            }
        }

        /// <summary>
        /// Property, defines the step used in floating incrementing/decrementing.
        /// </summary>
        public float FineStep
        {
            get
            {
                return fineStep;
            }
            set
            {
                fineStep = value;
            }
        }

        /// <summary>
        /// Property, shows or hides the arrow buttons under the knob.
        /// </summary>
        public bool ShowArrows
        {
            get { return showArrows; }
            set
            {
                showArrows = value;
                leftButton.Visible = value;
                rightButton.Visible = value;
                // Showing or hiding the buttons changes the stacked height below the knob, so the
                // centre has to be recomputed.
                CalculMiddle();
            }
        }

        /// <summary>
        /// Property, defines the font of the text bellow the knob.
        /// </summary>
        public Font TextFont
        {
            get { return textFont; }
            set
            {
                textFont = value;
                CalculMiddle();
            }
        }

        /// <summary>
        /// Property, defines the text bellow the knob on the left hand side.
        /// </summary>
        public string MinText
        {
            get { return minText; }
            set
            {
                minText = value;
                Refresh();
            }
        }

        /// <summary>
        /// Property, defines the text bellow the knob on the right hand side.
        /// </summary>
        public string MaxText
        {
            get { return maxText; }
            set
            {
                maxText = value;
                Refresh();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Save initial size and location of the ScadaItem
        /// </summary>
        public void InitializeSizeAndLocation()
        {
            initSize = Size;
            initLocation = Location;
        }

        /// <summary>
        /// Default method for the ItemScaler.
        /// </summary>
        /// <param name="value">the itemSize.</param>
        public void SetItemSize(float value)
        {
            itemSize = value;
            // Scaling is always relative to the size and location saved by
            // InitializeSizeAndLocation. If that has not been called, initSize is empty and the
            // control collapses to 0 x 0. Example: itemSize 150 turns 112 x 152 into 168 x 228.
            Height = (int)(initSize.Height * itemSize / DEFAULT_ITEM_SIZE);
            Width = (int)(initSize.Width * itemSize / DEFAULT_ITEM_SIZE);

            Left = (int)(initLocation.X * itemSize / DEFAULT_ITEM_SIZE);
            Top = (int)(initLocation.Y * itemSize / DEFAULT_ITEM_SIZE);

            // 8.25 is the default Windows Forms font size, so itemSize 150 gives 12.375. The
            // Radius assignment on the next line triggers the full geometry update.
            Font = new Font(Font.FontFamily, 8.25f * itemSize / (float)DEFAULT_ITEM_SIZE);
            Radius = DEFAULT_KNOB_RADIUS * itemSize / DEFAULT_ITEM_SIZE;
        }

        /// <summary>
        /// Method that renew the values of all variables.
        /// </summary>
        protected void UpdateVariables()
        {
            surroundBigLenght = radius * SURROUND_LENGTH_RATIO;
            surroundSmallLenght = radius * SURROUND_LENGTH_RATIO;
            graduationLenght = radius * GRADUATION_LENGTH_RATIO;

            graduationDistance = radius * GRADUATION_DISTANCE_RATIO;
            indicatorPen.Width = radius * INDICATOR_WIDTH_RATIO;
            // Adding 0.5 before the cast rounds to the nearest pixel. Radius 50 gives buttons of
            // 20 x 15, the same size CreateButtons uses.
            leftButton.Size = new Size((int)(radius * BUTTON_WIDTH_RATIO + 0.5f), (int)(radius * BUTTON_HEIGHT_RATIO + 0.5f));
            rightButton.Size = new Size((int)(radius * BUTTON_WIDTH_RATIO + 0.5f), (int)(radius * BUTTON_HEIGHT_RATIO + 0.5f));
            // The label font is recreated from itemSize on every geometry update, replacing any
            // font set through TextFont. An itemSize of 100 gives 12 + 0.5 = 12.5 points.
            textFont = new Font("Arial", (DEFAULT_FONT_SIZE * itemSize / (float)DEFAULT_ITEM_SIZE + 0.5f));
            // This is the same chain as in the constructor, but with ratio-based lengths. Radius
            // 50 gives 5, 5, 6 and 5, which yields 39, 34 and 29, and an indicator length of 14.5.
            surroundBigRadius = radius - graduationLenght - graduationDistance;
            surroundSmallRadius = surroundBigRadius - surroundBigLenght;
            middleRadius = surroundSmallRadius - surroundSmallLenght;
            indicatorLength = middleRadius / 2;

            PositionButtons();
            UpdateKnob();
        }

        /// <summary>
        /// Method that create the buttons.
        /// </summary>
        protected void CreateButtons()
        {
            leftButton = new Button();
            leftButton.BackColor = Color.FromArgb(80, 65, 65);
            leftButton.ForeColor = Color.FromArgb(245, 245, 245);
            leftButton.Name = "leftButton";
            leftButton.Size = new Size(20, 15);
            leftButton.FlatStyle = FlatStyle.Flat;
            leftButton.TabIndex = 0;
            leftButton.Paint += LeftButtonPaint;
            leftButton.Click += LeftButtonClick;
            rightButton = new Button();
            rightButton.BackColor = Color.FromArgb(80, 65, 65);
            rightButton.ForeColor = Color.FromArgb(245, 245, 245);
            rightButton.Name = "rightButton";
            rightButton.Size = new Size(20, 15);
            rightButton.FlatStyle = FlatStyle.Flat;
            rightButton.TabIndex = 1;
            rightButton.Paint += RightButtonPaint;
            rightButton.Click += RightButtonClick;

            PositionButtons();

            Controls.Add(leftButton);
            Controls.Add(rightButton);
        }

        /// <summary>
        /// method that position the buttons.
        /// </summary>
        protected void PositionButtons()
        {
            // The buttons are centred at half the outer graduation radius to the left and right of
            // the knob centre, and their tops sit at that radius below the centre. With an outer
            // radius of 50, the button centres are 25 pixels either side of the centre.
            leftButton.Location = new Point((int)(knobMiddle.X - (surroundBigRadius + graduationLenght + graduationDistance) / 2 - leftButton.Width / 2f),
                (int)(knobMiddle.Y + (surroundBigRadius + graduationLenght + graduationDistance)));
            rightButton.Location = new Point((int)(knobMiddle.X + (surroundBigRadius + graduationLenght + graduationDistance) / 2 - rightButton.Width / 2f),
                (int)(knobMiddle.Y + (surroundBigRadius + graduationLenght + graduationDistance)));
        }

        /// <summary>
        /// Method handling the mouse wheel events.
        /// </summary>
        /// <param name="msg">the windows.message.</param>
        protected override void WndProc(ref Message msg)
        {
            var eWheel = 0;
            // The base handler runs first so normal processing of every message is kept. Only the
            // wheel message is additionally interpreted below.
            base.WndProc(ref msg);
            //We are overiding the mouseWheelEvent because the OnMouseWheelEvent was not working properly
            if (!IsDisposed)
            {
                // Messages routed to a child button have a different HWnd and are ignored. Only
                // wheel input on the knob surface itself changes the value.
                if (msg.HWnd != Handle)
                    return;

                if (msg.Msg == WM_MOUSEWHEEL)
                {
                    // The wheel delta sits in the high word of WParam as a signed multiple of 120
                    // per notch. One notch up gives WParam 0x00780000 = 7864320; 7864320 / 65536 =
                    // 120, and 120 / 120 = 1. One notch down gives 0xFF880000, which is -7864320
                    // as an int and yields -1. Deltas smaller than 120 truncate to 0 and do
                    // nothing.
                    eWheel = unchecked((int)msg.WParam.ToInt64()) / 65536 / 120;
                    if (invert)
                    {
                        // Going through Value clamps the result to [minValue, maxValue] and raises
                        // ValueChanged via CurrentPos.
                        Value -= eWheel * fineStep;
                    }
                    else
                    {
                        Value += eWheel * fineStep;
                    }
                }
            }
        }

        /// <summary>
        /// Method updating the knob.
        /// </summary>
        protected void UpdateKnob()
        {
            FindMiddle();
            // The surround has notchCount * 2 equal sectors, so with 9 notches each sector is 360
            // / 18 = 20 degrees. Each notch uses one raised sector and one recessed sector.
            var notchDegre = (float)(360 / (notchCount * 2.0));
            var thickCount = 0;
            // Graduations never exceed one full turn. With the defaults, (330 - 30) / 15 = 20 gaps
            // give 21 marks. The cast truncates, so a span that is not a multiple of
            // thickMarkDegre loses its last partial gap.
            if (maxAngle - minAngle > 360)
            {
                thickCount = (int)(360 / thickMarkDegre);
            }
            else
            {
                thickCount = (int)((maxAngle - minAngle) / thickMarkDegre);
            }
            // Two points per mark: the outer end at surroundBigRadius + graduationLenght +
            // graduationDistance, and the inner end at surroundBigRadius + graduationDistance.
            thickPoints = new Point[(thickCount + 1) * 2];

            if (invert)
            {
                // Each notch contributes four points in this order: small radius at the sector
                // start minus notchOffset, big radius at the sector start, big radius at the
                // sector end, and small radius at the sector end plus notchOffset. The surround
                // rotates with currentPos, so the notches turn with the knob. Tension 0 in OnPaint
                // draws these as straight segments.
                for (var i = 0; i < surroundPoints.Length; i += 4)
                {
                    surroundPoints[i] = new Point((int)(0.5f + knobMiddle.X + surroundSmallRadius *
                    Math.Sin((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos - notchOffset))),
                        (int)(0.5f + knobMiddle.Y + surroundSmallRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos - notchOffset))));
                    surroundPoints[i + 1] = new Point((int)(0.5f + knobMiddle.X + surroundBigRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos))),
                        (int)(0.5f + knobMiddle.Y + surroundBigRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos))));
                    surroundPoints[i + 2] = new Point((int)(0.5f + knobMiddle.X + surroundBigRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos))),
                        (int)(0.5f + knobMiddle.Y + surroundBigRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos))));
                    surroundPoints[i + 3] = new Point((int)(0.5f + knobMiddle.X + surroundSmallRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos + notchOffset))),
                        (int)(0.5f + knobMiddle.Y + surroundSmallRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos + notchOffset))));
                }

                for (var i = 0; i < thickCount + 1; i++)
                {
                    thickPoints[i * 2] = new Point((int)(knobMiddle.X + (surroundBigRadius + graduationLenght + graduationDistance) *
                        Math.Sin((Math.PI / 180.0) * (thickMarkDegre * i + minAngle))),
                        (int)(knobMiddle.Y + (surroundBigRadius + graduationLenght + graduationDistance) *
                        Math.Cos((Math.PI / 180.0) * (thickMarkDegre * i + minAngle))));
                    thickPoints[i * 2 + 1] = new Point((int)(knobMiddle.X + (surroundBigRadius + graduationDistance) *
                        Math.Sin((Math.PI / 180.0) * (thickMarkDegre * i + minAngle))),
                        (int)(knobMiddle.Y + (surroundBigRadius + graduationDistance) *
                        Math.Cos((Math.PI / 180.0) * (thickMarkDegre * i + minAngle))));
                }
            }
            else
            {
                // This branch uses the same four-point layout as the inverted branch, expressed
                // with Cos/Sin of angle + 90 degrees so that angles run the other way round the
                // dial.
                for (var i = 0; i < surroundPoints.Length; i += 4)
                {
                    surroundPoints[i] = new Point((int)(0.5f + knobMiddle.X + surroundSmallRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos - notchOffset) + Math.PI / 2)),
                        (int)(0.5f + knobMiddle.Y + surroundSmallRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos - notchOffset) + Math.PI / 2)));
                    surroundPoints[i + 1] = new Point((int)(0.5f + knobMiddle.X + surroundBigRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos) + Math.PI / 2)),
                        (int)(0.5f + knobMiddle.Y + surroundBigRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * i / 2 + currentPos) + Math.PI / 2)));
                    surroundPoints[i + 2] = new Point((int)(0.5f + knobMiddle.X + surroundBigRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos) + Math.PI / 2)),
                        (int)(0.5f + knobMiddle.Y + surroundBigRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos) + Math.PI / 2)));
                    surroundPoints[i + 3] = new Point((int)(0.5f + knobMiddle.X + surroundSmallRadius *
                        Math.Cos((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos + notchOffset) + Math.PI / 2)),
                        (int)(0.5f + knobMiddle.Y + surroundSmallRadius *
                        Math.Sin((Math.PI / 180.0) * (notchDegre * (i / 2 + 1) + currentPos + notchOffset) + Math.PI / 2)));
                }

                for (var i = 0; i < thickCount + 1; i++)
                {
                    thickPoints[i * 2] = new Point((int)(0.5f + knobMiddle.X + (surroundBigRadius + graduationLenght + graduationDistance) *
                        Math.Cos((Math.PI / 180.0) * (thickMarkDegre * i + minAngle) + Math.PI / 2)),
                        (int)(0.5f + knobMiddle.Y + (surroundBigRadius + graduationLenght + graduationDistance) *
                        Math.Sin((Math.PI / 180.0) * (thickMarkDegre * i + minAngle) + Math.PI / 2)));
                    thickPoints[i * 2 + 1] = new Point((int)(0.5f + knobMiddle.X + (surroundBigRadius + graduationDistance) *
                        Math.Cos((Math.PI / 180.0) * (thickMarkDegre * i + minAngle) + Math.PI / 2)),
                        (int)(0.5f + knobMiddle.Y + (surroundBigRadius + graduationDistance) *
                        Math.Sin((Math.PI / 180.0) * (thickMarkDegre * i + minAngle) + Math.PI / 2)));
                }
            }
            LVThreadSafe.Refresh(this);
        }

        /// <summary>
        /// Property that defines the currentPos.
        /// </summary>
        protected float CurrentPos
        {
            get { return currentPos; }
            set
            {
                // The setter clamps to [minAngle, maxAngle], snaps in Step mode, and then raises
                // ValueChanged carrying the final Value. The event is skipped only when the
                // incoming value equals the stored position before clamping.
                if (currentPos != value)
                {
                    currentPos = value;
                    if (currentPos > maxAngle)
                    {
                        currentPos = maxAngle;
                    }
                    if (currentPos < minAngle)
                    {
                        currentPos = minAngle;
                    }
                    if (dragType == DragType.Step)
                    {
                        // The snap grid is counted from 0 degrees, not from minAngle. With the
                        // defaults (step 15, minAngle 30), 30 lies on the grid: Math.Round(30 /
                        // 15) = 2 gives 30. A position of 38 gives Math.Round(2.53) = 3, which
                        // becomes 45.
                        var roundStep = (int)Math.Round(currentPos / FineStepAngle);
                        currentPos = Math.Max(minAngle, Math.Min(maxAngle, roundStep * FineStepAngle));
                    }
                    if (ValueChanged != null)
                    {
                        ValueChanged(new KnobButtonEventArgs(Value));
                    }
                }
            }
        }

        /// <summary>
        /// Property that give us the fine step angle that we will need.
        /// </summary>
        protected float FineStepAngle
        {
            get
            {
                // This converts a value step into degrees of rotation. With fineStep 5, an angle
                // span of 330 - 30 = 300 and a value span of 100, it gives 5 * 300 / 100 = 15
                // degrees.
                return ((float)fineStep * (maxAngle - minAngle) / (maxValue - minValue));
            }
        }

        /// <summary>
        /// Method that releases the resources of the knob component.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// method that calculate the middle.
        /// </summary>
        protected void CalculMiddle()
        {
            FindMiddle();
            UpdateKnob();
        }

        /// <summary>
        /// Method that find the middle of a knob.
        /// </summary>
        protected void FindMiddle()
        {
            var topOffset = 0.0f;
            var minHeight = 0.0f;
            var maxHeight = 0.0f;

            if (showArrows)
            {
                // The taller of the two buttons sets the vertical space reserved for the row.
                if (leftButton.Height < rightButton.Height)
                    topOffset += rightButton.Height;
                else
                    topOffset += leftButton.Height;

                // Label heights are measured with the current textFont, so a font change moves the
                // knob centre.
                var graphics = Graphics.FromHwnd(Handle);
                minHeight = graphics.MeasureString(minText, textFont).Height;
                maxHeight = graphics.MeasureString(maxText, textFont).Height;
                graphics.Dispose();

                if (minHeight > maxHeight)
                {
                    topOffset += minHeight;
                }
                else
                {
                    topOffset += maxHeight;
                }

                topOffset += textButtonDistance;
            }

            topOffset += surroundBigRadius;
            topOffset = (ClientSize.Height - topOffset) / 2 + surroundBigRadius / 2;
            knobMiddle = new Point(ClientSize.Width / 2, (int)topOffset);

            // The buttons follow the recomputed centre. They are repositioned every time the
            // middle is found, including on each paint.
            PositionButtons();
        }

        /// <summary>
        /// Method that initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "LVKnobBtn";
            this.Size = new System.Drawing.Size(112, 152);
            this.Resize += new System.EventHandler(this.OnResize);
            this.MouseUp += new MouseEventHandler(OnMouseUp);
            this.Paint += new PaintEventHandler(OnPaint);
            this.MouseMove += new MouseEventHandler(OnMouseMove);
            this.MouseDown += new MouseEventHandler(OnMouseDown);
        }

        /// <summary>
        /// Method that handles the resizing event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the eventargs.</param>
        private void OnResize(object sender, EventArgs e)
        {
            // A resize only re-centres the knob and rebuilds its points. Radius does not change
            // with the control size.
            CalculMiddle();
        }

        /// <summary>
        /// Method handling the paint event and drawing the knobs.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the PaintEvenArgs.</param>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Nothing is drawn in the designer.
            if (DesignMode)
                return;

            // The centre is recomputed before drawing, but the surround and graduation points are
            // built only by UpdateKnob.
            FindMiddle();
            if (invert)
            {
                lock (surroundBrush)
                {
                    // FillMode.Alternate with tension 0 fills the straight-edged notched outline
                    // built in UpdateKnob.
                    e.Graphics.FillClosedCurve(surroundBrush, surroundPoints, FillMode.Alternate, 0.0f);
                }
                lock (blackPen)
                {
                    e.Graphics.DrawClosedCurve(blackPen, surroundPoints, 0.0f, FillMode.Alternate);
                }
                lock (middleBrush)
                {
                    // Adding 0.5 rounds the middle radius to the nearest pixel for both the
                    // position and the size of the centre disc.
                    e.Graphics.FillEllipse(middleBrush,
                        (knobMiddle.X - (int)(middleRadius + 0.5)),
                        (knobMiddle.Y - (int)(middleRadius + 0.5)),
                        (middleRadius + 0.5f) * 2,
                        (middleRadius + 0.5f) * 2);
                }
                lock (blackPen)
                {
                    e.Graphics.DrawEllipse(blackPen,
                        (knobMiddle.X - (int)(middleRadius + 0.5)),
                        (knobMiddle.Y - (int)(middleRadius + 0.5)),
                        (middleRadius + 0.5f) * 2,
                        (middleRadius + 0.5f) * 2);

                }
                lock (indicatorPen)
                {
                    // The indicator runs from the rim of the middle disc inward by
                    // indicatorLength, at the current angle. The Sin/Cos order here matches the
                    // inverted point layout.
                    e.Graphics.DrawLine(indicatorPen,
                        new Point(knobMiddle.X + (int)(middleRadius * Math.Sin((Math.PI / 180.0) * currentPos)),
                        knobMiddle.Y + (int)(middleRadius * Math.Cos((Math.PI / 180.0) * currentPos))),
                        new Point(knobMiddle.X + (int)((middleRadius - indicatorLength) * Math.Sin((Math.PI / 180.0) * currentPos)),
                        knobMiddle.Y + (int)((middleRadius - indicatorLength) * Math.Cos((Math.PI / 180.0) * currentPos))));
                }
                if (thickMarkVisible)
                {
                    for (var i = 0; i < thickPoints.Length; i += 2)
                    {
                        lock (blackPen)
                        {
                            e.Graphics.DrawLine(blackPen, thickPoints[i], thickPoints[i + 1]);
                        }
                    }
                }
                if (showArrows)
                {
                    // With invert, the minimum label goes under the right button and the maximum
                    // label under the left. This keeps each label on the side whose button moves
                    // toward it.
                    var size = e.Graphics.MeasureString(minText, textFont);
                    var pos = new Point((int)(rightButton.Location.X + rightButton.Width / 2f),
                        (int)(rightButton.Location.Y + rightButton.Height + textButtonDistance));
                    lock (blackPen)
                    {
                        e.Graphics.DrawString(minText, textFont, blackPen.Brush, pos.X - size.Width / 2, pos.Y);
                    }
                    size = e.Graphics.MeasureString(maxText, textFont);
                    pos = new Point((int)(leftButton.Location.X + leftButton.Width / 2f),
                        (int)(leftButton.Location.Y + leftButton.Height + textButtonDistance));
                    lock (blackPen)
                    {
                        e.Graphics.DrawString(maxText, textFont, blackPen.Brush, pos.X - size.Width / 2, pos.Y);
                    }
                }
            }
            else
            {
                lock (surroundBrush)
                {
                    e.Graphics.FillClosedCurve(surroundBrush, surroundPoints, FillMode.Alternate, 0.0f);
                }
                lock (blackPen)
                {
                    e.Graphics.DrawClosedCurve(blackPen, surroundPoints, 0.0f, FillMode.Alternate);
                }
                lock (middleBrush)
                {
                    e.Graphics.FillEllipse(middleBrush,
                        (knobMiddle.X - (int)(middleRadius + 0.5)),
                        (knobMiddle.Y - (int)(middleRadius + 0.5)),
                        (middleRadius + 0.5f) * 2,
                        (middleRadius + 0.5f) * 2);
                }
                lock (blackPen)
                {
                    e.Graphics.DrawEllipse(blackPen,
                        (knobMiddle.X - (int)(middleRadius + 0.5)),
                        (knobMiddle.Y - (int)(middleRadius + 0.5)),
                        (middleRadius + 0.5f) * 2,
                        (middleRadius + 0.5f) * 2);
                }
                lock (indicatorPen)
                {
                    // Same indicator as above, in the non-inverted angle convention of Cos/Sin of
                    // angle + 90 degrees.
                    e.Graphics.DrawLine(indicatorPen,
                        new Point(knobMiddle.X + (int)(middleRadius * Math.Cos((Math.PI / 180.0) * currentPos + Math.PI / 2.0)),
                            knobMiddle.Y +
                        (int)(middleRadius * Math.Sin((Math.PI / 180.0) * currentPos + Math.PI / 2.0))),
                        new Point(knobMiddle.X +
                            (int)((middleRadius - indicatorLength) *
                            Math.Cos((Math.PI / 180.0) * currentPos + Math.PI / 2.0)),
                            knobMiddle.Y +
                            (int)((middleRadius - indicatorLength) *
                                Math.Sin((Math.PI / 180.0) * currentPos + Math.PI / 2.0))));
                }
                if (thickMarkVisible)
                {
                    for (var i = 0; i < thickPoints.Length; i += 2)
                    {
                        lock (blackPen)
                        {
                            e.Graphics.DrawLine(blackPen, thickPoints[i], thickPoints[i + 1]);
                        }
                    }
                }
                if (showArrows)
                {
                    // Without invert, the maximum label is under the right button, which increases
                    // the value.
                    var size = e.Graphics.MeasureString(maxText, textFont);
                    var pos = new Point((int)(rightButton.Location.X + rightButton.Width / 2f),
                        (int)(rightButton.Location.Y + rightButton.Height + textButtonDistance));
                    lock (blackPen)
                    {
                        e.Graphics.DrawString(maxText, textFont, blackPen.Brush, pos.X - size.Width / 2, pos.Y);
                    }
                    size = e.Graphics.MeasureString(minText, textFont);
                    pos = new Point((int)(leftButton.Location.X + leftButton.Width / 2f),
                        (int)(leftButton.Location.Y + leftButton.Height + textButtonDistance));
                    lock (blackPen)
                    {
                        e.Graphics.DrawString(minText, textFont, blackPen.Brush, pos.X - size.Width / 2, pos.Y);
                    }
                }
            }
        }

        /// <summary>
        /// Method handling the mouse down event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the mouse event args.</param>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (dragType == DragType.Direct)
            {
                if (e.Button == MouseButtons.Left)
                {
                    var mouseAngle = 0.0f;

                    if (invert)
                    {
                        // Both formulas give 0 degrees when the pointer is straight below the
                        // centre. With invert, angles grow from there toward the right
                        // (counter-clockwise on screen), matching the Sin/Cos drawing in the
                        // inverted branch of UpdateKnob. Without invert they grow toward the left,
                        // matching the Cos(a + 90°)/Sin(a + 90°) drawing. With the default 30..330
                        // range, the dead zone is the 60 degrees centred on the bottom.
                        mouseAngle = (float)(Math.Atan2((e.X - knobMiddle.X), (e.Y - knobMiddle.Y)) * 180 / Math.PI);
                    }
                    else
                    {
                        mouseAngle = (float)(Math.Atan2((e.Y - knobMiddle.Y), (e.X - knobMiddle.X)) * 180 / Math.PI - 90);
                    }

                    // Atan2 returns -180..180, so negative results are folded into [0, 360) to
                    // compare with minAngle/maxAngle.
                    while (mouseAngle < 0)
                    {
                        mouseAngle += 360;
                    }

                    // Direct mode jumps to the clicked angle. Angles in the dead zone are clamped
                    // to the nearer limit by CurrentPos, and in Step mode they are snapped.
                    CurrentPos = mouseAngle;
                    UpdateKnob();
                }
            }
            else
            {
                if (e.Button == MouseButtons.Left)
                {
                    // A left-button radial drag starts only when the press lands inside the big
                    // surround circle. A middle-button linear drag starts anywhere on the control.
                    if ((knobMiddle.X - e.X) * (knobMiddle.X - e.X) +
                        (knobMiddle.Y - e.Y) * (knobMiddle.Y - e.Y) <
                        surroundBigRadius * surroundBigRadius)
                    {
                        dragging = DragMode.Radial;
                    }
                }
                else if (e.Button == MouseButtons.Middle)
                {
                    dragging = DragMode.Linear;
                }
            }
        }

        /// <summary>
        /// Method handling the mouse up event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the mouse event args.</param>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (dragging == DragMode.Radial)
                {
                    dragging = DragMode.None;
                }
            }

            if (e.Button == MouseButtons.Middle)
            {
                if (dragging == DragMode.Linear)
                {
                    dragging = DragMode.None;
                }
            }
        }

        /// <summary>
        /// Method handling the mouse move event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the mouse event args.</param>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The angle is measured the same way in both orientations and without the 90-degree
            // offset used in OnMouseDown. That is fine here because only the difference between
            // two successive angles is used, never the absolute value. The result is normalised to
            // [0, 360) below.
            var latestAngle = (float)(Math.Atan2((e.Y - knobMiddle.Y), (e.X - knobMiddle.X)) * 180 / Math.PI);

            while (latestAngle < 0)
            {
                latestAngle += 360;
            }
            var currentMousePos = new Point(e.X, e.Y);

            if (dragType != DragType.Direct)
            {
                if (dragging == DragMode.Radial)
                {
                    if (dragType == DragType.Normal)
                    {
                        // Three candidate deltas are compared so the smallest turn wins when the
                        // pointer crosses the 0/360 seam. Example: last angle 350, latest angle 5.
                        // The direct delta is -345, latest + 360 - last is +15, and latest - (last
                        // + 360) is -705, so +15 is applied.
                        if (Math.Abs(latestAngle - lastMouseAngle) <= Math.Abs(latestAngle + 360 - lastMouseAngle) &&
                        Math.Abs(latestAngle - lastMouseAngle) <= Math.Abs(latestAngle - (lastMouseAngle + 360)))
                        {
                            if (invert)
                            {
                                // With invert the screen rotation runs the other way round the
                                // dial, so a clockwise pointer movement decreases the position.
                                CurrentPos -= latestAngle - lastMouseAngle;
                            }
                            else
                            {
                                CurrentPos += latestAngle - lastMouseAngle;
                            }
                        }
                        else if (Math.Abs(latestAngle + 360 - lastMouseAngle) <= Math.Abs(latestAngle - lastMouseAngle) &&
                            Math.Abs(latestAngle + 360 - lastMouseAngle) <= Math.Abs(latestAngle - (lastMouseAngle + 360)))
                        {
                            if (invert)
                            {
                                CurrentPos -= latestAngle + 360 - lastMouseAngle;
                            }
                            else
                            {
                                CurrentPos += latestAngle + 360 - lastMouseAngle;
                            }
                        }
                        else
                        {
                            if (invert)
                            {
                                CurrentPos -= latestAngle - (lastMouseAngle + 360);
                            }
                            else
                            {
                                CurrentPos += latestAngle - (lastMouseAngle + 360);
                            }
                        }
                    }
                    else if (dragType == DragType.Step)
                    {
                        // This uses the same shortest-turn choice as Normal mode, but the delta is
                        // accumulated in stepMoved instead of moving the knob directly.
                        if (Math.Abs(latestAngle - lastMouseAngle) <= Math.Abs(latestAngle + 360 - lastMouseAngle) &&
                        Math.Abs(latestAngle - lastMouseAngle) <= Math.Abs(latestAngle - (lastMouseAngle + 360)))
                        {
                            if (invert)
                            {
                                stepMoved -= latestAngle - lastMouseAngle;
                            }
                            else
                            {
                                stepMoved += latestAngle - lastMouseAngle;
                            }
                        }
                        else if (Math.Abs(latestAngle + 360 - lastMouseAngle) <= Math.Abs(latestAngle - lastMouseAngle) &&
                            Math.Abs(latestAngle + 360 - lastMouseAngle) <= Math.Abs(latestAngle - (lastMouseAngle + 360)))
                        {
                            if (invert)
                            {
                                stepMoved -= latestAngle + 360 - lastMouseAngle;
                            }
                            else
                            {
                                stepMoved += latestAngle + 360 - lastMouseAngle;
                            }
                        }
                        else
                        {
                            if (invert)
                            {
                                stepMoved -= latestAngle - (lastMouseAngle + 360);
                            }
                            else
                            {
                                stepMoved += latestAngle - (lastMouseAngle + 360);
                            }
                        }
                        var roundStep = 0;
                        // A step is taken only once the accumulated turn exceeds half a step.
                        // Example: with FineStepAngle 15, an accumulated 8 degrees gives
                        // Math.Round(8 / 15) = 1, so the knob moves by 15 degrees and the
                        // accumulator restarts at zero. Any remainder beyond the rounded steps is
                        // discarded.
                        if (stepMoved > FineStepAngle / 2.0 || stepMoved < -FineStepAngle / 2.0)
                        {
                            roundStep = (int)Math.Round(stepMoved / FineStepAngle);
                            CurrentPos += FineStepAngle * roundStep;
                            stepMoved = 0;
                        }

                    }

                    UpdateKnob();
                }
                else if (dragging == DragMode.Linear)
                {
                    if (dragType == DragType.Normal)
                    {
                        // Linear drag maps two pixels of vertical movement to one degree. Moving
                        // the pointer up (negative Y delta) increases the position. This holds
                        // regardless of invert.
                        CurrentPos -= (currentMousePos.Y - lastMousePos.Y) / 2.0f;
                        UpdateKnob();
                    }
                    else if (dragType == DragType.Step)
                    {
                        // Same mapping as the Normal linear drag, accumulated and released in
                        // whole steps as in the radial case.
                        stepMoved -= (currentMousePos.Y - lastMousePos.Y) / 2.0f;
                        var roundStep = 0;
                        if (stepMoved > FineStepAngle / 2.0 || stepMoved < -FineStepAngle / 2.0)
                        {
                            roundStep = (int)Math.Round(stepMoved / FineStepAngle);
                            CurrentPos += FineStepAngle * roundStep;
                            stepMoved = 0;
                        }
                        UpdateKnob();
                    }
                }
            }
            
            // The last position and angle are recorded on every move, even when not dragging. This
            // way the first delta of a new drag is measured from where the pointer actually was.
            lastMousePos = currentMousePos;
            lastMouseAngle = latestAngle;
        }

        /// <summary>
        /// Method that paint the left button.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the paint event args.</param>
        private void LeftButtonPaint(object sender, PaintEventArgs e)
        {
            // The arrow direction swaps with invert so that it matches what LeftButtonClick
            // actually does.
            if (invert)
            {
                DrawButton(Direction.UP, ((Control)sender).ClientSize, e);
            }
            else
            {
                DrawButton(Direction.DOWN, ((Control)sender).ClientSize, e);
            }
        }

        /// <summary>
        /// Method that paint the right button.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the paint event args.</param>
        private void RightButtonPaint(object sender, PaintEventArgs e)
        {
            if (invert)
            {
                DrawButton(Direction.DOWN, ((Control)sender).ClientSize, e);
            }
            else
            {
                DrawButton(Direction.UP, ((Control)sender).ClientSize, e);
            }
        }

        /// <summary>
        /// Method that draw the buttons.
        /// </summary>
        /// <param name="direction">the direction.</param>
        /// <param name="area">the size of the button, which the arrow is laid out in.</param>
        /// <param name="e">the PaintEventArgs.</param>
        private void DrawButton(Direction direction, Size area, PaintEventArgs e)
        {
            var trianglePoints = new Point[3];
            if (direction == Direction.UP)
            {
                // The triangle is laid out in fractions of the button area. For a 20 x 15 button,
                // UP gives the points (10,5), (5,10) and (15,10).
                trianglePoints[0] = new Point(area.Width / 2, (int)(area.Height * (1.0f / 3.0f) + 0.5f));
                trianglePoints[1] = new Point((int)(area.Width * 0.25f + 0.5f), area.Height - (int)(area.Height * (1.0f / 3.0f) + 0.5f));
                trianglePoints[2] = new Point(area.Width - (int)(area.Width * 0.25f + 0.5f), area.Height - (int)(area.Height * (1.0f / 3.0f) + 0.5f));
            }
            else
            {
                trianglePoints[0] = new Point(area.Width / 2, area.Height - (int)(area.Height * (1.0f / 3.0f) + 0.5f));
                // BUTTON_HEIGHT_RATIO (0.3) and BUTTON_WIDTH_RATIO (0.4) are reused here as
                // fractions of the button area. For a 20 x 15 button, DOWN gives (10,10), (6,6)
                // and (14,6).
                trianglePoints[1] = new Point((int)(area.Width * BUTTON_HEIGHT_RATIO + 0.5f), (int)(area.Height * BUTTON_WIDTH_RATIO + 0.5f));
                trianglePoints[2] = new Point(area.Width - (int)(area.Width * BUTTON_HEIGHT_RATIO + 0.5f), (int)(area.Height * BUTTON_WIDTH_RATIO + 0.5f));
            }
            // The arrow is filled with the indicator pen's brush, so it follows the indicatorColor
            // setting.
            e.Graphics.FillPolygon(indicatorPen.Brush, trianglePoints, FillMode.Winding);
        }

        /// <summary>
        /// Method that handles the left button click event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the EventArgs.</param>
        private void LeftButtonClick(object sender, EventArgs e)
        {
            // Going through Value keeps the result within [minValue, maxValue] and raises
            // ValueChanged. Invert swaps which button increases the value.
            if (invert)
                Value += fineStep;
            else
                Value -= fineStep;
        }

        /// <summary>
        /// Method that handles the right button click event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the EventArgs.</param>
        private void RightButtonClick(object sender, EventArgs e)
        {
            // This mirrors LeftButtonClick. The arrow painted on this button swaps the same way.
            if (invert)
                Value -= fineStep;
            else
                Value += fineStep;
        }
        #endregion
    }
}
