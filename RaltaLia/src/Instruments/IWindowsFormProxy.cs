using System.Windows.Forms;

namespace RaltaLia.Instruments
{	
	/// <summary>
	/// WindowsProxyInstrument
	/// </summary>
	internal interface IWindowsFormProxy
	{
		///<summary>
		/// The owner of the proxy and the real instrument
		///</summary>
		Form Owner { set;}
		
		/// <summary>
		/// Return the real object to call 
		/// </summary>
		object GetRealObject();
		
		/// <summary>
		/// Show the instrument
		/// </summary>
		void Show();
		
		///<summary>
		///Active the windows instrument (stay on top)
		///</summary>
		void Activate();
		
		///<summary>
		///Close the instrument
		///</summary>
		void Close();
		
		///<summary>
		///Reset the setings of the instrument
		///</summary>
		void ResetSettings();

		/// <summary>
		/// Set the language for the instrument
		/// </summary>
		void SetLanguage(string language);
	}
}
