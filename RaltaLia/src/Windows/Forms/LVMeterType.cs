using System.Collections;

namespace RaltaLia.Windows.Forms
{
	/// <summary>
	/// Summary description for LVMeterType.
	/// </summary>
	public class LVMeterType
	{
		private string name;
		private int typeID;
		private LVMeterFunction functions;


		#region Properties

		public LVMeterType(string n, int i, LVMeterFunction f)
		{
			name = n;
			typeID = i;
			functions = f;
		}

		public string Name
		{
			get 
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public int MeterTypeID
		{
			get
			{
				return typeID;
			}

			set
			{
				typeID = value;
			}
		}

		public LVMeterFunction Functions
		{
			get 
			{
				return functions;
			}

			set
			{
				functions = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Converts the object to a string.
		/// </summary>
		/// <returns>Converts the object to a string.</returns>
		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Gets number of required inputs for the current type.
		/// </summary>
		/// <returns>The number of inputs.</returns>
		public ArrayList GetRequiredInputs()
		{
			// Throws NullReferenceException if functions is null.
			return functions.GetRequiredInputs();
		}

		/// <summary>
		/// Returns the current function.
		/// </summary>
		/// <returns>The function.</returns>
		public LVFunction GetCurrentFunction()
		{
			return functions.GetCurrentFunction();
		}

		#endregion

	}
}
