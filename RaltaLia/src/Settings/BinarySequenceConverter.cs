/*
 * Two string converters for binary values edited as text, exposed through IComparator, IValidator
 * and IStepConverter. Both remove every character other than 0 and 1 before working, and can
 * regroup digits into blocks of four separated by spaces. BinaryStringConverter hands mouse-wheel
 * stepping to StepHelper and compares by 64-bit numeric value. BinarySequenceConverter clamps or
 * loops steps itself against the modifier's Up and Bottom, compares by digit count before value,
 * and keeps at most 32 digits. In both classes, Validate pads short results on the left with the
 * start of modifier.Format.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace RaltaLia.Settings
{
    #region Class BinaryStringConverter
    /// <summary>
    /// Class converter for binary sequences.
    /// </summary>
    class BinaryStringConverter : StringConverter, IComparator, IValidator, IStepConverter
    {
        #region Fields

        /// <summary>
        /// When true, Step and Validate insert a space before each group of four digits counted
        /// from the right.
        /// </summary>
        protected bool allowSpaces = true;

        #endregion
        
        #region Public Methods

        #region MouseWheel
        /// <summary>
        /// Mouse wheel operation.
        /// </summary>
        /// <param name="delta">Mouse wheel delta.</param>
        /// <param name="x">x value of the mouse pointer.</param>
        /// <param name="y">y value of the mouse pointer.</param>
        /// <param name="ctrl">True if CTRL key is pressed.</param>
        /// <param name="modifier">Modifier to apply.</param>
        public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
        {
            // This converter's Step, Compare and Validate are passed to StepHelper as delegates; x
            // and y are not forwarded.
            StepHelper.MouseWheel(delta, ctrl, modifier, new StepOperation( this.Step ),
                new CompareOperation( this.Compare ), new ValidateOperation( this.Validate ) );
        }
        #endregion
        
        #region Compare
        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="a">First value.</param>
        /// <param name="b">Seconde value.</param>
        /// <returns>Comparison result.</returns>
        public int Compare(object a, object b)
        {
            int difff = 0;
            if (a is string && b is string)
            {
                string newa = (string)a;
                string newb = (string)b;
                // Emptiness is checked before stripping: an empty string sorts below any non-empty
                // one, and two empties are equal. A string of only spaces is not empty here.
                if (newa == string.Empty && newb == string.Empty)
                {
                    return 0;
                }
                else if (newb == string.Empty)
                {
                    return Int32.MaxValue;
                }
                else if (newa == string.Empty)
                {
                    return Int32.MinValue;
                }
                if (newa != string.Empty)
                {
                    // Characters are removed from right to left, so each Remove leaves the
                    // positions still to be visited unchanged.
                    for (int i = newa.Length - 1; i >= 0; i--)
                    {
                        if (newa[i] != '0' && newa[i] != '1')
                        {
                            newa = newa.Remove(i, 1);
                        }
                    }
                }
                if (newb != string.Empty)
                {
                    for (int i = newb.Length - 1; i >= 0; i--)
                    {
                        if (newb[i] != '0' && newb[i] != '1')
                        {
                            newb = newb.Remove(i, 1);
                        }
                    }
                }
                // Parsed as base-2 64-bit values. A 64-digit string starting with 1 reads as
                // negative, and more than 64 digits throws.
                long binA = Convert.ToInt64(newa, 2);
                long binB = Convert.ToInt64(newb, 2);
                // The difference is clamped into the int range. For example, "1010" against "0011"
                // gives 10 - 3 = 7.
                if ((binA - binB) < (long)Int32.MinValue)
                {
                    difff = Int32.MinValue;
                }
                else if ((binA - binB) > (long)Int32.MaxValue)
                {
                    difff = Int32.MaxValue;
                }
                else
                {
                    difff = (int)(binA - binB);
                }
                // When values are equal but the raw texts differ, the longer raw text is greater:
                // "0011" against "11" gives 1. Equal-length different texts, such as "1 0" and "10
                // ", give -1.
                if (difff == 0 && ((string)a) != ((string)b))
                {
                    if (((string)a).Length > ((string)b).Length)
                    {
                        difff = 1;
                    }
                    else
                    {
                        difff = -1;
                    }
                }
                return difff;
            }
            else
            {
                // Any non-string argument throws instead of comparing.
                throw new Exception("Mauvais Type");
            }
        }
        #endregion
        
        #region Step
        /// <summary>
        /// Step operation.
        /// </summary>
        /// <param name="val">Value to step.</param>
        /// <param name="step">Step value.</param>
        /// <param name="nbSteps">Number of steps.</param>
        /// <returns>Stepped value.</returns>
        public object Step(object val, object step, int nbSteps)
        {
            // The step must be a boxed int. Leading zeros are lost: "0011" stepped by +1 gives
            // "100". A negative sum prints as 64-digit two's complement, so "0" stepped by -1
            // gives 64 ones, which Compare reads as negative. More than 64 digits overflow
            // Convert.ToInt64.
            if (val is string && step is int)
            {
                string newval = (string)val;
                if (newval != string.Empty)
                {
                    for (int i = newval.Length - 1; i >= 0; i--)
                    {
                        if (newval[i] != '0' && newval[i] != '1')
                        {
                            newval = newval.Remove(i, 1);
                        }
                    }
                }
                if (newval != string.Empty)
                {
                    // step times nbSteps is computed as an int before being added to the 64-bit
                    // value.
                    newval = Convert.ToString(Convert.ToInt64(newval, 2) + ((int)step * nbSteps), 2);
                }
                if (newval != string.Empty && allowSpaces)
                {
                    // The counter skips the character where a space is inserted. For example,
                    // "101101" becomes "10 1101". With a multiple of four digits, the last insert
                    // lands at index 0: "11110000" becomes " 1111 0000", and this Step keeps that
                    // leading space.
                    int blankCount = 0;
                    for (int i = newval.Length - 1; i >= 0; i--)
                    {
                        if (blankCount == 3)
                        {
                            blankCount = 0;
                            newval = newval.Insert(i, " ");
                        }
                        else
                        {
                            blankCount++;
                        }
                    }
                }
                return newval;
            }
            else
            {
                throw new Exception("Mauvais Type");
            }
        }
        #endregion
        
        #region Validate
        /// <summary>
        /// Validates a value.
        /// </summary>
        /// <param name="obj">Object to validate.</param>
        /// <param name="modifier">Modifier to apply.</param>
        /// <returns>Validated object.</returns>
        public object Validate(object obj, SettingModifier modifier)
        {
            // Null and any non-string value both produce an empty string.
            string str = "";
            if (obj == null)
            {
                return str;
            }

            if (obj is string)
            {
                string format;
                string newobj = (string)obj;
                if (newobj != string.Empty)
                {
                    for (int i = newobj.Length - 1; i >= 0; i--)
                    {
                        if (newobj[i] != '0' && newobj[i] != '1')
                        {
                            newobj = newobj.Remove(i, 1);
                        }
                    }
                }
                if (newobj != string.Empty && allowSpaces)
                {
                    int blankCount = 0;
                    for (int i = newobj.Length - 1; i >= 0; i--)
                    {
                        if (blankCount == 3)
                        {
                            blankCount = 0;
                            newobj = newobj.Insert(i, " ");
                        }
                        else
                        {
                            blankCount++;
                        }
                    }
                }
                // Trim removes the leading space that grouping leaves when the digit count is a
                // multiple of four.
                newobj = newobj.Trim();
                format = modifier.Format;
                // The missing left part is copied from the front of Format. For example, Format
                // "0000 0000" and value "101" take the first 6 characters, giving "0000 0101".
                if (format.Length > newobj.Length)
                {
                    newobj = newobj.Insert(0, format.Substring(0, format.Length - newobj.Length));
                }

                str = newobj;
            }
            return str;
        }
        #endregion
        
        #endregion
    }
    #endregion

    #region Class BinarySequenceConverter
    /// <summary>
    /// Class converter for binary sequences.
    /// </summary>
    class BinarySequenceConverter : StringConverter, IComparator, IValidator, IStepConverter
    {
        #region Fields

        protected bool allowSpaces = true;

        #endregion

        #region Public Methods

        #region MouseWheel
        /// <summary>
        /// Mouse wheel operation.
        /// </summary>
        /// <param name="delta">Mouse wheel delta.</param>
        /// <param name="x">x value of the mouse pointer.</param>
        /// <param name="y">y value of the mouse pointer.</param>
        /// <param name="ctrl">True if CTRL key is pressed.</param>
        /// <param name="modifier">Modifier to apply.</param>
        public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
        {
            // Stepping happens only when both bounds and both step sizes are set; otherwise the
            // value is left as it is.
            if (modifier.Up != null && modifier.Bottom != null && modifier.FineStep != null
                && modifier.CoarseStep != null)
            {
                object val;
                // Ctrl selects FineStep, otherwise CoarseStep. delta is passed as the number of
                // steps, so its sign sets the direction.
                if (ctrl)
                {
                    val = Step(modifier.Value, modifier.FineStep, delta);
                }
                else
                {
                    val = Step(modifier.Value, modifier.CoarseStep, delta);
                }
                // Looping is checked against Up before Bottom. A value that wraps to Bottom then
                // passes the Bottom test unchanged, and an empty result from a negative step
                // compares below Bottom and wraps to Up.
                if (modifier.LoopStep)
                {
                    if (Compare(val, modifier.Up) > 0)
                    {
                        val = modifier.Bottom;
                    }
                    if (Compare(val, modifier.Bottom) < 0)
                    {
                        val = modifier.Up;
                    }
                }
                else
                {
                    // Without looping, the value is clamped to the closer bound.
                    if (Compare(val, modifier.Up) > 0)
                    {
                        val = modifier.Up;
                    }
                    if (Compare(val, modifier.Bottom) < 0)
                    {
                        val = modifier.Bottom;
                    }
                }
                // The value is normalised before comparing. Value is assigned only when it
                // actually changes, so a step stopped at a bound leaves Value untouched.
                val = Validate(val, modifier);
                if (Compare(val, modifier.Value) != 0)
                {
                    modifier.Value = val;
                }
            }
        }
        #endregion

        #region Compare
        /// <summary>
        /// Compares two values.
        /// </summary>
        /// <param name="a">First value.</param>
        /// <param name="b">Seconde value.</param>
        /// <returns>Comparison result.</returns>
        public int Compare(object a, object b)
        {
            int retval = 0;

            if (a is string && b is string)
            {
                string newa = (string)a;
                string newb = (string)b;
                // Same empty-string ordering as BinaryStringConverter: it is decided before
                // stripping.
                if (newa == string.Empty && newb == string.Empty)
                {
                    return 0;
                }
                else if (newb == string.Empty)
                {
                    return int.MaxValue;
                }
                else if (newa == string.Empty)
                {
                    return int.MinValue;
                }

                else if (newa != string.Empty)
                {
                    for (int i = newa.Length - 1; i >= 0; i--)
                    {
                        if (newa[i] != '0' && newa[i] != '1')
                        {
                            newa = newa.Remove(i, 1);
                        }
                    }
                }
                if (newb != string.Empty)
                {
                    for (int i = newb.Length - 1; i >= 0; i--)
                    {
                        if (newb[i] != '0' && newb[i] != '1')
                        {
                            newb = newb.Remove(i, 1);
                        }
                    }
                }
                // A string left with no digits after stripping counts as "0".
                if (newa == string.Empty) 
                {
                    newa = "0";
                }
                if (newb == string.Empty)
                {
                    newb = "0";
                }
                // Only the leftmost 32 digits are kept, so both values fit Convert.ToUInt32.
                if (newa.Length > 32)
                {
                    newa = newa.Remove(32, newa.Length - 32);
                }
                if (newb.Length > 32)
                {
                    newb = newb.Remove(32, newb.Length - 32);
                }
                UInt32 binA = Convert.ToUInt32(newa, 2);
                UInt32 binB = Convert.ToUInt32(newb, 2);
                // More digits means greater, whatever the value. "0100" against "111" gives 1
                // although 4 < 7, and 5 against 3 digits returns 2, not 1.
                retval = newa.Length - newb.Length;
                if (retval == 0)
                {
                    // The difference is taken in double because subtracting two UInt32 values
                    // would wrap instead of going negative.
                    double d = (double)binA - (double)binB;
                    if (d < 0)
                    {
                        retval = -1;
                    }
                    else if (d > 0)
                    {
                        retval = 1;
                    }
                    else
                    {
                        retval = 0;
                    }
                }
                // Same raw-text tie-break as in BinaryStringConverter: the longer raw text is
                // greater, and equal length gives -1.
                if (retval == 0 && ((string)a) != ((string)b))
                {
                    if (((string)a).Length > ((string)b).Length)
                    {
                        retval = 1;
                    }
                    else
                    {
                        retval = -1;
                    }
                }
                return retval;
            }
            else
            {
                throw new Exception("Mauvais Type");
            }
        }
        #endregion

        #region Step
        /// <summary>
        /// Step operation.
        /// </summary>
        /// <param name="val">Value to step.</param>
        /// <param name="step">Step value.</param>
        /// <param name="nbSteps">Number of steps.</param>
        /// <returns>Stepped value.</returns>
        public object Step(object val, object step, int nbSteps)
        {
            // Keeps the original digit width: "0111" + 1 gives "1000". A sum outside the width is
            // not wrapped into it, so that MouseWheel clamps or loops it: "1111" + 1 keeps its
            // carry as "10000", and "0000" - 1 gives an empty value, which compares below any
            // bound.
            if (val is string && step is Int32)
            {
                int lengthOfBin;
                string newval = (string)val;
                if (newval != string.Empty)
                {
                    for (int i = newval.Length - 1; i >= 0; i--)
                    {
                        if (newval[i] != '0' && newval[i] != '1')
                        {
                            newval = newval.Remove(i, 1);
                        }
                    }
                }
                if (newval != string.Empty)
                {
                    lengthOfBin = newval.Length;
                    // The sum is a long, so a result below zero can be detected before it is
                    // formatted.
                    long sum = Convert.ToInt64(newval, 2) + ((int)step * nbSteps);
                    newval = sum < 0 ? string.Empty : Convert.ToString(sum, 2);
                    // Zeros are added on the left up to the original digit count, as in "0000
                    // 0111" + 1, which gives "00001000".
                    if (newval != string.Empty && newval.Length < lengthOfBin)
                    {
                        string tmp = "";

                        for (int i = 0; i < (lengthOfBin - newval.Length); i++)
                        {
                            tmp = tmp + "0";
                        }
                        newval = tmp + newval;
                    }
                }
                if (newval != string.Empty && allowSpaces)
                {
                    int blankCount = 0;
                    for (int i = newval.Length - 1; i >= 0; i--)
                    {
                        if (blankCount == 3)
                        {
                            blankCount = 0;
                            newval = newval.Insert(i, " ");
                        }
                        else
                        {
                            blankCount++;
                        }
                    }
                }
                // Removes the space that grouping leaves at the front. Continuing the example, "
                // 0000 1000" becomes "0000 1000".
                if (newval != string.Empty && newval.Substring(0, 1) == " ")
                {
                    newval = newval.Remove(0, 1);
                }
                return newval;
            }
            else
            {
                throw new Exception("Mauvais Type");
            }
        }
        #endregion

        #region Validate
        /// <summary>
        /// Validates a value.
        /// </summary>
        /// <param name="obj">Object to validate.</param>
        /// <param name="modifier">Modifier to apply.</param>
        /// <returns>Validated object.</returns>
        public object Validate(object obj, SettingModifier modifier)
        {
            string str = "";
            if (obj == null)
            {
                return str;
            }

            if (obj is string)
            {
                string format;
                string newobj = (string)obj;
                if (newobj != string.Empty)
                {
                    for (int i = newobj.Length - 1; i >= 0; i--)
                    {
                        if (newobj[i] != '0' && newobj[i] != '1')
                        {
                            newobj = newobj.Remove(i, 1);
                        }
                    }
                }
                // Extra digits on the right are dropped, keeping the leftmost 32, the same limit
                // Compare uses.
                if (newobj.Length > 32)
                {
                    newobj = newobj.Remove(32, newobj.Length - 32);
                }
                if (newobj != string.Empty && allowSpaces)
                {
                    int blankCount = 0;
                    for (int i = newobj.Length - 1; i >= 0; i--)
                    {
                        if (blankCount == 3)
                        {
                            blankCount = 0;
                            newobj = newobj.Insert(i, " ");
                        }
                        else
                        {
                            blankCount++;
                        }
                    }
                }
                // A value with no digits becomes "0" before Format padding, so Validate never
                // returns an empty string for a string input.
                if (newobj == string.Empty)
                {
                    newobj = "0";
                }
                newobj = newobj.Trim();
                // Padding works as in BinaryStringConverter. For example, Format "0000 0000" with
                // "0" prefixes the first 8 characters, giving "0000 0000".
                format = modifier.Format;
                if (format.Length > newobj.Length)
                {
                    newobj = newobj.Insert(0, format.Substring(0, format.Length - newobj.Length));
                }

                str = newobj;
            }
            return str;
        }
        #endregion

        #endregion
    }
    #endregion
}
