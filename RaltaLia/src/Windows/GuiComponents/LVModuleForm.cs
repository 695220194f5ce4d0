using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace RaltaLia.Windows.GuiComponents
{
	/// <summary>
	/// Base class for main application form.
	/// </summary>
	public class LVModuleForm : RaltaLia.Windows.Forms.LVForm
	{
		/// <summary>
		/// Contains all the component of the form.
		/// </summary>
		private System.ComponentModel.Container components;
	
		private System.Windows.Forms.Timer watchDogTimer;
		private bool logoVisible = true;
		private string processToWatch = "";

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public LVModuleForm()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LVModuleForm";
			this.Text = "Some LVModule";

			watchDogTimer = new System.Windows.Forms.Timer();
			// Polls every 2000 ms, but only after StartWatchDog is called.
			watchDogTimer.Interval = 2000;
			watchDogTimer.Tick += new EventHandler(OnWatchDogTimerTick);

			processToWatch = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
			processToWatch = processToWatch.Substring(processToWatch.LastIndexOf("/")+1);
		}

		/// <summary>
		/// Sets whether the logo is displayed on the menu.
		/// </summary>
		public bool LogoVisible
		{
			set
			{
				logoVisible = value;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initialize VL module. To be called after InitializeComponents().
		/// </summary>
		protected virtual void Initialize()
		{
			// Menu must be an LVModuleMenu or the cast throws. Calling this twice subscribes every
			// handler twice.
			if (this.Menu != null)
			{
				RaltaLia.Windows.Forms.LVModuleMenu menu = (RaltaLia.Windows.Forms.LVModuleMenu)this.Menu;
				menu.ItemClick += new EventHandler(OnMenuItemClick);
				menu.ItemDraw += new EventHandler(OnMenuItemDraw);
				menu.ItemMesure += new EventHandler(OnMenuItemMesure);
				menu.ItemPopup += new EventHandler(OnMenuPopUp);
			}
		}


		/// <summary>
		/// This function remove everything after the first unit found. For example the following text : "Test1 (AV)", it will remove the following code "(AV)". 
		/// This function is used mainly with the datatable result window.
		/// </summary>
		/// <param name="text">Text that will be cleaned</param>
		/// <returns>A valid text for exporting</returns>
		protected string GetTextForDataTable(string text)
		{
			// Worked example: in "Test1 (AV)" the '(' is at 6, so 6 characters are kept, giving
			// "Test1 " with its trailing space. With no '(' or a '(' at index 0, the whole text is
			// returned.
			int startIndex = text.IndexOf("(");
			startIndex--;
			if(startIndex < 0 || startIndex > text.Length - 1)
				startIndex = text.Length-1;
			return text.Substring(0, startIndex+1);
		}

		/// <summary>
		/// This function removes everything except text between the ( and ) following the text. For example, with this input "Text1 (AV)", he will return "AV". This function is mainly
		/// use with the datatable result window.
		/// </summary>
		/// <param name="text">Text containing the units.</param>
		/// <returns>The units, or an empty string if none are found.</returns>
		protected string GetUnitsForDataTable(string text)
		{
			// Only the first '(' and the first ')' are used. "Text1 (AV)" gives 7 and 8, so the
			// length is 2 and the result is "AV". "()" and ')' before '(' give "".
			int firstIndex = text.IndexOf("(");
			int secondIndex = text.IndexOf(")");

			firstIndex++;
			secondIndex--;
			int lenght = secondIndex - firstIndex+1;
			if(firstIndex > secondIndex || firstIndex < 0 || lenght < 1)
				return "";
			
			return text.Substring(firstIndex, secondIndex - firstIndex + 1);
		}

		/// <summary>
		/// Start watching process for activity.
		/// </summary>
		protected void StartWatchDog()
		{
			watchDogTimer.Start();
		}

		/// <summary>
		/// Stop watching process for activity.
		/// </summary>
		protected void StopWatchDog()
		{
			watchDogTimer.Stop();
		}

		/// <summary>
		/// Set the process to watch.
		/// </summary>
		/// <param name="name">Process title.</param>
		protected void SetProcessToWatch(string name)
		{
			processToWatch = name;
		}

		/// <summary>
		/// Called when menu item clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMenuItemClick(object sender, System.EventArgs e)
		{
			RaltaLia.Windows.Forms.LVModuleMenuEventArgs menuArgs = (RaltaLia.Windows.Forms.LVModuleMenuEventArgs)e;
			// Every id except the logo item shows a placeholder message, so subclasses override
			// this for their own items.
			if(menuArgs.Id != "LogoZallevia")
			{
				System.Windows.Forms.MessageBox.Show("Menu non géré");
			}
		}

		/// <summary>
		/// Called when menu is drawn.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMenuItemDraw(object sender, System.EventArgs e)
		{
			RaltaLia.Windows.Forms.LVModuleMenuDrawEventArgs menuArgs = (RaltaLia.Windows.Forms.LVModuleMenuDrawEventArgs)e;

			// The clip runs from the item's left edge to the form's right edge, so the logo can be
			// drawn at the far right of the bar, outside the item's own bounds.
			if(menuArgs.Id == "LogoZallevia" && logoVisible == true)
			{				
				// Cleara the region for the image
				menuArgs.Graphics.Clip = new Region(new Rectangle(menuArgs.Bounds.X, menuArgs.Bounds.Y,
					ClientSize.Width - menuArgs.Bounds.X , menuArgs.Bounds.Height));
				menuArgs.Graphics.Clear(SystemColors.MenuBar);

				// Size of the picture
				Image logo = RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo;
				// Scaled to the item height minus 4 (2 px margin top and bottom), keeping the
				// aspect ratio. A 100x50 logo in a 24 px item becomes 40x20. Multiplying before
				// dividing limits integer truncation.
				Size size = new Size(logo.Width * (menuArgs.Bounds.Height - 4)/logo.Height, menuArgs.Bounds.Height - 4);
				Rectangle rect = new Rectangle(ClientSize.Width - size.Width, menuArgs.Bounds.Y + 2, size.Width, size.Height);
	
				// Draw the picture
				menuArgs.Graphics.DrawImage(RaltaLia.Windows.GuiComponents.Properties.Resources.zalleviaLogo, rect);
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			if(Menu == null) return;
			if(logoVisible == true)
			{
				// Toggling Enabled on the first owner-drawn top-level item makes the menu bar
				// redraw, so the right-aligned logo follows the new width.
				foreach(MenuItem item in Menu.MenuItems)
				{
					if(item.OwnerDraw == true)
					{
						item.Enabled = false;
						item.Enabled = true;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Called when menu is measured.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMenuItemMesure(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Called when menu is popuped.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnMenuPopUp(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// True when any process in a fresh snapshot has this executable file name.
		/// </summary>
		private bool IsProcessActive(string procName)
		{
			IntPtr hSnapshot = IntPtr.Zero;
			Win32.PROCESSENTRY32 procEntry;
			procEntry = new Win32.PROCESSENTRY32();
			// dwSize must hold the structure size before Process32First is called.
			procEntry.dwSize = (uint)Marshal.SizeOf(typeof(Win32.PROCESSENTRY32));
		
			ArrayList procList = new ArrayList();
			hSnapshot = Win32.CreateToolhelp32Snapshot(Win32.TH32CS_SNAPPROCESS, 0);

			Win32.Process32First(hSnapshot, ref procEntry);
			if(procEntry.szExeFile == procName) procList.Add(procEntry.th32ProcessID);

			// Process32Next returns nonzero while entries remain. Names here compare
			// case-insensitively.
			while(Win32.Process32Next(hSnapshot, ref procEntry) != 0)
			{
				if(procEntry.szExeFile.ToLower() == procName.ToLower())
				{
					procList.Add(procEntry.th32ProcessID);
				}
			}

			Win32.CloseHandle(hSnapshot);
			return procList.Count > 0;
		}

		private void OnWatchDogTimerTick(object sender, EventArgs e)
		{
			// Runs on the UI thread. The form closes itself once no process with the watched name
			// exists.
			if(!IsProcessActive(processToWatch))
			{
				this.Close();
			}
		}
	}
}
