/*
 * Converts between float values and the text typed into a property grid, and steps values for the
 * mouse wheel. ConvertFrom keeps only number characters via ValidateString, swaps the decimal
 * separator for the current culture's in StringAjusteToFloat, parses the text and clamps it to the
 * ValidationAttribute Bottom..Up range. The base SingleConverter then parses the clamped text.
 * ConvertTo applies the attribute's Format when one is set. MouseWheel passes Step and Validate to
 * StepHelper, and Validate rounds a value through its format when the modifier's
 * FormatAffectInternal is set.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace RaltaLia.Settings
{
    class FloatTypeConverter : SingleConverter, IStepConverter, IValidator
    {
        public void MouseWheel(int delta, int x, int y, bool ctrl, SettingModifier modifier)
        {
            StepHelper.MouseWheel(delta, ctrl, modifier, new StepOperation(Step), new ValidateOperation(Validate));
        }

        public object Step(object val, object step, int nbSteps)
        {
            if (val is float && step is float)
            {
                // Example: val 0.5f, step 0.1f and nbSteps 3 give about 0.8f, with the usual float
                // rounding.
                return (float)val + ((float)step) * nbSteps;
            }
            else
                throw new Exception("Mauvais Type");
        }
        public object Validate(object obj, SettingModifier modifier)
        {
            if (modifier.FormatAffectInternal)
            {
                float val = (float)obj;
                if (obj is float)
                {
                    try
                    {
                        if (modifier.Format != null && modifier.Format != "")
                        {
                            float v = (float)obj;
                            // The value goes through its display format and back: 2.71828f with
                            // Format "0.0" becomes "2.7" and then 2.7f. A parse failure is
                            // swallowed below and obj is returned as it was.
                            return float.Parse(v.ToString(modifier.Format));
                        }
                    }
                    catch { }
                }
            }
            return obj;
        }


        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                float doubleval;
                string s = (string)value;
                s = StringAjusteToFloat(s);
                try
                {
                    try
                    {
                        // Text with no usable number, for example "e-", parses to nothing and is
                        // set to 0 before clamping.
                        doubleval = float.Parse((string)s);
                    }
                    catch { doubleval = 0.0F; }
                    // Any exception from here on, such as a call made without a context, sends the
                    // raw input string to the base converter.
                    ValidationAttribute v_attrib = (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)];
                    if (v_attrib != null)
                    {
                        // Example: Bottom -1 and Up 1 turn typed "-3,5" into -1, which is then
                        // turned back into text for the base parse.
                        if (doubleval < (float)v_attrib.Bottom)
                        {
                            doubleval = (float)v_attrib.Bottom;
                        }
                        if (doubleval > (float)v_attrib.Up)
                        {
                            doubleval = (float)v_attrib.Up;
                        }
                        s = doubleval.ToString();

                        


                    }
                    
                    
                }
                catch
                {
                    return base.ConvertFrom(context, culture, value);
                }
                return base.ConvertFrom(context, culture, s);
            }
			else
				return base.ConvertFrom(context, culture, value);
        }


        private string StringAjusteToFloat(string s)
        {
            string s_out = ValidateString(s);
            CultureInfo provider = CultureInfo.CurrentCulture;
            String decimalseparator = provider.NumberFormat.NumberDecimalSeparator;
            // An input with no kept characters, such as "abc", becomes "0"; in a comma culture
            // "1.5" then becomes "1,5", and in a point culture the reverse happens.
            if (s_out == "")
                s_out = "0";
            if (decimalseparator == ".")
            {
                s_out = s_out.Replace(",", ".");
            }
            else
                if (decimalseparator == ",")
            {
                s_out = s_out.Replace(".", ",");
            }
            return s_out;
        }

        /// <summary>
        /// Valide la chaine designe pour conserver les caracteres servant a contruire des double
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string ValidateString(string s)
        {
            bool ChiffreModeValide = true;
            bool LettreModeValide = true;
            bool signe = true; //autorise les chiffre sychés
            char[] s_tab;
            string retour = "";
            bool pointChiffre = false;
            s_tab = s.ToCharArray();
            for (int i = 0; i < s_tab.Length; i++)
            {
                // A minus sign is kept only at position 0; anywhere else it is dropped unless it
                // directly follows an exponent letter.
                if(ChiffreModeValide &&  s_tab[i] == '-' && i == 0)
                        retour += (s_tab[i].ToString());
                else
                { 
					//ajouter les prefixes si possible
					if (signe && LettreModeValide)
					{
						// Every e or E is kept, together with a sign directly after it; the index
						// skips that sign so it is not read a second time.
						if (s_tab[i] == 'E' || s_tab[i] == 'e')
						{
							retour += (s_tab[i].ToString());
							if (s_tab.Length >i+1 && (s_tab[i+1]=='-'||s_tab[i+1]=='+'))
							{
								i++;
								retour += (s_tab[i].ToString());
							}
							continue;
						}
					}

                    if (!pointChiffre && LettreModeValide)
                    {
                        // Only the first point or comma is kept; any later separator is dropped.
                        if (s_tab[i] == '.' || s_tab[i]==',')
                        {
                            retour += (s_tab[i].ToString());
                            pointChiffre=true;
                            continue;
                        }
                    }

                    //ajouter le chiffre si possible
                    if (
                        s_tab[i] == '0' ||
                        s_tab[i] == '1' ||
                        s_tab[i] == '2' ||
                        s_tab[i] == '3' ||
                        s_tab[i] == '4' ||
                        s_tab[i] == '5' ||
                        s_tab[i] == '6' ||
                        s_tab[i] == '7' ||
                        s_tab[i] == '8' ||
                        s_tab[i] == '9'
                    )
                        retour += (s_tab[i].ToString());
                }
            }

            // Example: "-12a.3,4e-5" keeps "-" and "12", drops "a", keeps ".", keeps "3", drops
            // the second separator ",", then keeps "4", "e-" and "5", giving "-12.34e-5".
            return retour;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
			ValidationAttribute v_attrib = (context != null && context.PropertyDescriptor != null) ? (ValidationAttribute)context.PropertyDescriptor.Attributes[typeof(ValidationAttribute)] : null;
			if (value is float && v_attrib!=null && v_attrib.Format != null && v_attrib.Format != "")
			{
				
					// Leading spaces produced by the format are trimmed from the displayed text.
					return ((float)value).ToString(v_attrib.Format).TrimStart(' ');
			}
			else
				return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
