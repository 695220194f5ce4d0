/*
 * Edits a hexadecimal value held as a string, kept upper-case and split by spaces into groups of
 * four digits. Every operation first upper-cases the text and then drops each character that isn't
 * 0-9 or A-F, so spaces and other separators are ignored. Step and Compare parse the cleaned
 * digits as a 32-bit unsigned number. Validate regroups the digits and pads them on the left from
 * the setting's Format. MouseWheel passes all three methods to StepHelper.MouseWheel together with
 * the modifier.
 */
using System;
using System.ComponentModel;

namespace RaltaLia.Settings
{
    /// <summary>
    /// Convertisseur pour les chaines de caractères hexadécimals
    /// </summary>
    internal class HexStringConverter : StringConverter, IComparator, IValidator, IStepConverter
    {
        /// <summary>
        /// When false, Step and Validate return the digits without spaces between the groups of
        /// four.
        /// </summary>
        protected bool allowSpaces = true;

        public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
        {
            // The pointer position x and y isn't passed on.
            StepHelper.MouseWheel(delta, ctrl, modifier, Step, Compare, Validate);
        }

        /// <summary>
        /// Comparer des valeurs 
        /// Retourne la différence à 32 bits entre les deux valeurs.
        /// </summary>
        /// <param name="a">valeur hexa sous forme de chaine</param>
        /// <param name="b">valeur hexa sous forme de chaine</param>
        /// <returns>L'écart signé entre les 2 valeurs, borné aux limites d'un entier 32 bits</returns>
        public int Compare(object a, object b)
        {
            if (a is string && b is string)
            {
                string aAsString = ((string)a).ToUpper();
                string bAsString = ((string)b).ToUpper();

                //retirer tous les caractères non hexa
                if (aAsString != "")
                {
                    // Walks backwards so that Remove doesn't shift characters that haven't been
                    // checked yet. Example: "0x1f" upper-cases to "0X1F" and becomes "01F".
                    for (int i = aAsString.Length - 1; i >= 0; i--)
                    {
                        if (aAsString[i] != '0' && aAsString[i] != '1' && aAsString[i] != '2' && aAsString[i] != '3' && aAsString[i] != '4' && aAsString[i] != '5' && aAsString[i] != '6' && aAsString[i] != '7' && aAsString[i] != '8' && aAsString[i] != '9'
                            && aAsString[i] != 'A' && aAsString[i] != 'B' && aAsString[i] != 'C' && aAsString[i] != 'D' && aAsString[i] != 'E' && aAsString[i] != 'F')
                        {
                            aAsString = aAsString.Remove(i, 1);
                        }
                    }
                }

                if (bAsString != "")
                {
                    for (int i = bAsString.Length - 1; i >= 0; i--)
                    {
                        if (bAsString[i] != '0' && bAsString[i] != '1' && bAsString[i] != '2' && bAsString[i] != '3' && bAsString[i] != '4' && bAsString[i] != '5' && bAsString[i] != '6' && bAsString[i] != '7' && bAsString[i] != '8' && bAsString[i] != '9'
                            && bAsString[i] != 'A' && bAsString[i] != 'B' && bAsString[i] != 'C' && bAsString[i] != 'D' && bAsString[i] != 'E' && bAsString[i] != 'F')
                        {
                            bAsString = bAsString.Remove(i, 1);
                        }
                    }
                }

                //conversion
                uint aAsUInt = Convert.ToUInt32(aAsString, 16);
                // Convert.ToUInt32 with base 16 throws OverflowException for a value above
                // FFFFFFFF.
                uint bAsUInt = Convert.ToUInt32(bAsString, 16);

                //déterminer le signe
                if (bAsUInt > aAsUInt)
                {
                    // Subtracting the smaller value from the larger keeps the unsigned difference
                    // from wrapping before the sign is applied. Example: a "10" and b "0F" give
                    // +1, while a "0" and b "80000000" give a difference of 0x80000000, which is
                    // clamped to int.MinValue.
                    uint valRet = bAsUInt - aAsUInt;
                    //limiter à 32 bits
                    if (valRet > 0x7FFFFFFF) return int.MinValue;

                    return -1 * (int)valRet;
                }
                else
                {
                    uint valRet = aAsUInt - bAsUInt;
                    //limiter à 32 bits
                    if (valRet > 0x7FFFFFFF) return int.MaxValue;

                    return (int)valRet;
                }
            }
            // Any non-string argument, including null, ends here.
            throw new Exception("Mauvais Type");
        }

        /// <summary>
        /// Applique le pas <code>step</code> passé en argument à la chaine hexadécimale
        /// passée en argument.
        /// </summary>
        /// <param name="val">Chaine de caractères à incrémenter</param>
        /// <param name="step">Le pas sous forme d'entier</param>
        /// <param name="nbSteps">Le nombre de fois que l'on veut calculer la 
        /// fonction Step</param>
        /// <returns>La valeur incrémentée sous forme de chaine hexadécimale en majuscules</returns>
        public object Step(object val, object step, int nbSteps)
        {
            if (val is string && step is int)
            {
                string valAsString = ((string)val).ToUpper();
                if (valAsString != "")
                {
                    for (int i = valAsString.Length - 1; i >= 0; i--)
                    {
                        if (valAsString[i] != '0' && valAsString[i] != '1' && valAsString[i] != '2' && valAsString[i] != '3' && valAsString[i] != '4' && valAsString[i] != '5' && valAsString[i] != '6' && valAsString[i] != '7' && valAsString[i] != '8' && valAsString[i] != '9'
                            && valAsString[i] != 'A' && valAsString[i] != 'B' && valAsString[i] != 'C' && valAsString[i] != 'D' && valAsString[i] != 'E' && valAsString[i] != 'F')
                        {
                            valAsString = valAsString.Remove(i, 1);
                        }
                    }
                }
                // Input with no hex digits skips the arithmetic and comes back as an empty string.
                if (valAsString != "")
                {
                    uint valAsUInt = Convert.ToUInt32(valAsString, 16);
                    // The step is multiplied as a long and the sum is cast back to uint, which
                    // wraps modulo 2^32. So "0" with step -1 and one step gives FFFFFFFF, and
                    // "FFFFFFFF" plus 1 gives 0.
                    valAsUInt = (uint)(valAsUInt + ((int)step * (long)nbSteps));
                    // Leading zeros are lost here; for example, "00FF" plus 1 becomes "100".
                    valAsString = Convert.ToString((long)valAsUInt, 16).ToUpper();
                }

                if (valAsString != "" && allowSpaces)
                {
                    // Counts digits from the right and inserts a space before every fourth one, so
                    // "12345" becomes "1 2345". Inserting at i leaves the characters below i in
                    // place, so the backward walk stays correct.
                    int j = 0;
                    for (int i = valAsString.Length - 1; i >= 0; i--)
                    {
                        if (j == 3)
                        {
                            j = 0;
                            valAsString = valAsString.Insert(i, " ");
                        }
                        else
                        {
                            j++;
                        }
                    }
                }

                return valAsString;
            }
            throw new Exception("Mauvais Type");
        }

        /// <summary>
        /// Normalizes text for storage. Null or a non-string gives "", and otherwise the digits are
        /// cleaned and regrouped as in Step, without any arithmetic.
        /// </summary>
        public object Validate(object obj, SettingModifier modifier)
        {
            string ret = "";
            if (obj == null) return ret;

            if (obj is string)
            {
                string val = ((string)obj).ToUpper();
                if (val != "")
                {
                    for (int i = val.Length - 1; i >= 0; i--)
                    {
                        if (val[i] != '0' && val[i] != '1' && val[i] != '2' && val[i] != '3' && val[i] != '4' && val[i] != '5' && val[i] != '6' && val[i] != '7' && val[i] != '8' && val[i] != '9'
                            && val[i] != 'A' && val[i] != 'B' && val[i] != 'C' && val[i] != 'D' && val[i] != 'E' && val[i] != 'F')
                        {
                            val = val.Remove(i, 1);
                        }
                    }
                }

                if (val != "" && allowSpaces)
                {
                    int j = 0;
                    for (int i = val.Length - 1; i >= 0; i--)
                    {
                        if (j == 3)
                        {
                            j = 0;
                            val = val.Insert(i, " ");
                        }
                        else
                        {
                            j++;
                        }
                    }
                }

                // Trim drops the leading space that the grouping adds when the digit count is a
                // multiple of four; for example, "12345678" first becomes " 1234 5678".
                val = val.Trim();

                string Format = modifier.Format;

                // Pads on the left with the start of the Format string. With Format "0000 0000"
                // and "1 2345", the first three characters "000" are added, giving "0001 2345". A
                // value at least as long as Format is left as it is.
                if (Format.Length > val.Length)
                {
                    val = val.Insert(0, Format.Substring(0, Format.Length - val.Length));
                }

                ret = val;
            }

            return ret;
        }
    }
}
