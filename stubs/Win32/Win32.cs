// Stand-in for the Windows calls (kernel32/user32) that the program makes: Mono has no
// toolhelp snapshot, no list-view messages and no foreground-window, owner or z-order calls,
// so they are done here with managed means that run on both. Compiled into RaltaLia.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RaltaLia
{
	internal static class Win32
	{
		public const uint TH32CS_SNAPPROCESS = 0x00000002;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		public struct PROCESSENTRY32
		{
			public uint dwSize;
			public uint th32ProcessID;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szExeFile;
		}

		private class Snapshot
		{
			public Process[] Processes;
			public int Next;
		}

		/// <summary>
		/// Takes the list of running processes; the handle is read by Process32First/Next.
		/// </summary>
		public static IntPtr CreateToolhelp32Snapshot(uint flags, uint processId)
		{
			Snapshot snapshot = new Snapshot { Processes = Process.GetProcesses() };
			return GCHandle.ToIntPtr(GCHandle.Alloc(snapshot));
		}

		public static int Process32First(IntPtr hSnapshot, ref PROCESSENTRY32 entry)
		{
			((Snapshot)GCHandle.FromIntPtr(hSnapshot).Target).Next = 0;
			return Process32Next(hSnapshot, ref entry);
		}

		public static int Process32Next(IntPtr hSnapshot, ref PROCESSENTRY32 entry)
		{
			Snapshot snapshot = (Snapshot)GCHandle.FromIntPtr(hSnapshot).Target;
			if (snapshot.Next >= snapshot.Processes.Length)
				return 0;
			Process process = snapshot.Processes[snapshot.Next++];
			entry.th32ProcessID = (uint)process.Id;
			try { entry.szExeFile = process.ProcessName + ".exe"; }
			catch (InvalidOperationException) { entry.szExeFile = ""; }
			return 1;
		}

		public static int CloseHandle(IntPtr handle)
		{
			GCHandle.FromIntPtr(handle).Free();
			return 1;
		}

		/// <summary>
		/// Window messages have no managed equivalent; the message is not sent.
		/// </summary>
		public static int SendMessage(uint hWnd, uint msg, int wParam, int lParam)
		{
			return 0;
		}

		public static bool SetForegroundWindow(uint hWnd)
		{
			Form form = Control.FromHandle(new IntPtr(hWnd)) as Form;
			if (form == null)
				return false;
			form.Activate();
			return true;
		}

		/// <summary>
		/// Index of the owner window, for SetWindowLong.
		/// </summary>
		public const int GWW_HWNDPARENT = -8;

		private const int HWND_TOPMOST = -1;
		private const int HWND_NOTOPMOST = -2;
		private const uint SWP_NOSIZE = 0x1;
		private const uint SWP_NOMOVE = 0x2;
		private const uint SWP_SHOWWINDOW = 0x40;

		/// <summary>
		/// Only GWW_HWNDPARENT is done: the form of newLong becomes the owner of the form of hWnd;
		/// a handle of no form (0, or a native window) leaves it without owner. Returns the
		/// handle of the previous owner.
		/// </summary>
		public static IntPtr SetWindowLong(IntPtr hWnd, int index, IntPtr newLong)
		{
			Form form = Control.FromHandle(hWnd) as Form;
			if (form == null || index != GWW_HWNDPARENT)
				return IntPtr.Zero;
			IntPtr previous = form.Owner == null ? IntPtr.Zero : form.Owner.Handle;
			form.Owner = Control.FromHandle(newLong) as Form;
			return previous;
		}

		/// <summary>
		/// Puts the form above all windows (HWND_TOPMOST) or back among the others
		/// (HWND_NOTOPMOST), and moves, sizes and shows it as the flags say.
		/// </summary>
		public static bool SetWindowPos(uint hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
		{
			Form form = Control.FromHandle(new IntPtr(hWnd)) as Form;
			if (form == null)
				return false;
			if (hWndInsertAfter == HWND_TOPMOST || hWndInsertAfter == HWND_NOTOPMOST)
				form.TopMost = hWndInsertAfter == HWND_TOPMOST;
			if ((flags & SWP_NOMOVE) == 0)
				form.Location = new System.Drawing.Point(x, y);
			if ((flags & SWP_NOSIZE) == 0)
				form.Size = new System.Drawing.Size(cx, cy);
			if ((flags & SWP_SHOWWINDOW) != 0)
				form.Show();
			return true;
		}
	}
}
