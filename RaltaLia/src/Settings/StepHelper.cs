using System;
namespace RaltaLia.Settings
{
	/// <summary>
	/// Provides a step converter mouse wheel behavior.
	/// </summary>
	static internal class StepHelper
	{
		/// <summary>
		/// Increment and decrement a value based on mouse wheel. The 
		/// fine step is used when ctrl is pressed.
		/// </summary>
		/// <param name="delta">integers the amount of increment.</param>
		/// <param name="ctrl">true if ctrl was pressed.</param>
		/// <param name="modifier">Setting modifer.</param>
		/// <param name="step">Step Operation entry point.</param>
		/// <param name="compare"> Compare Opreation entry point</param>
		/// <param name="validate">ValidateOperation entry point.</param>
		static public void MouseWheel(int delta, bool ctrl, SettingModifier modifier,
			StepOperation step, CompareOperation compare, ValidateOperation validate)
		{
			// Stepping does nothing unless the range and both step sizes are set.
			if (modifier.Up != null && modifier.Bottom != null
				&& modifier.FineStep != null && modifier.CoarseStep != null)
			{
				object val;
				if (ctrl)
				{
					// Holding Ctrl selects the fine step, otherwise the coarse step is used; the
					// delta is passed through unchanged as the step count.
					val = step(modifier.Value, modifier.FineStep, delta);
				}
				else
				{
					val = step(modifier.Value, modifier.CoarseStep, delta);
				}
				// Without a compare delegate, the value and both ends must be IComparable of the
				// same type.
				if (compare == null)
				{
					if (modifier.LoopStep)
					{
						if (CompareComparable((IComparable)val, (IComparable)modifier.Up) > 0)
							val = modifier.Bottom;
						if (CompareComparable((IComparable)val, (IComparable)modifier.Bottom) < 0)
							val = modifier.Up;
					}
					else
					{
						if (CompareComparable((IComparable)val, (IComparable)modifier.Up) > 0)
							val = modifier.Up;
						if (CompareComparable((IComparable)val, (IComparable)modifier.Bottom) < 0)
							val = modifier.Bottom;
					}
					if (validate != null)
					{
						val = validate(val, modifier);
					}
					// The value is assigned only on a real change; the Value setter then applies
					// its own range check and validation again.
					if (CompareComparable((IComparable)val, (IComparable)modifier.Value) != 0)
					{
						modifier.Value = val;
					}
				}
				else
				{
					if (modifier.LoopStep)
					{
						if (compare(val, modifier.Up) > 0)
							val = modifier.Bottom;
						if (compare(val, modifier.Bottom) < 0)
							val = modifier.Up;
					}
					else
					{
						if (compare(val, modifier.Up) > 0)
							val = modifier.Up;
						if (compare(val, modifier.Bottom) < 0)
							val = modifier.Bottom;
					}
					if (validate != null)
					{
						val = validate(val, modifier);
					}
					if (compare(val, modifier.Value) != 0)
					{
						modifier.Value = val;
					}
				}
			}
		}
		/// <summary>
		/// Increment and decrement a value based on mouse wheel. The 
		/// fine step is used when ctrl is pressed.
		/// </summary>
		/// <param name="delta">integers the amount of increment.</param>
		/// <param name="ctrl">true if ctrl was pressed.</param>
		/// <param name="modifier">Setting modifer.</param>
		/// <param name="step">Step Operation entry point.</param>
		static public void MouseWheel(int delta, bool ctrl, SettingModifier modifier,
			StepOperation step)
		{
			// Uses IComparable ordering and no validation.
			MouseWheel(delta, ctrl, modifier, step, null, null);
		}
		/// <summary>
		/// Increment and decrement a value based on mouse wheel. The 
		/// fine step is used when ctrl is pressed.
		/// </summary>
		/// <param name="delta">integers the amount of increment.</param>
		/// <param name="ctrl">true if ctrl was pressed.</param>
		/// <param name="modifier">Setting modifer.</param>
		/// <param name="step">Step Operation entry point.</param>
		/// <param name="validate">ValidateOperation entry point.</param>
		static public void MouseWheel(int delta, bool ctrl, SettingModifier modifier,
			StepOperation step, ValidateOperation validate)
		{
			MouseWheel(delta, ctrl, modifier, step, null, validate);
		}
		/// <summary>
		/// Compares two comparable values. Results are the same as those from IComparable.CompareTo().
		/// </summary>
		/// <param name="a">The A value</param>
		/// <param name="b">The B value</param>
		/// <returns>Same result as IComparable.CompareTo()</returns>
		static public int CompareComparable(IComparable a, IComparable b)
		{
			return a.CompareTo(b);
		}
	}
}
