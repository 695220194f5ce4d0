// Stand-in for the Windows calls (kernel32/user32) that the program makes: Mono has no
// toolhelp snapshot, no list-view messages and no foreground-window call, so they are done
// here with managed means that run on both. Compiled into RaltaLia.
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
	}
}
