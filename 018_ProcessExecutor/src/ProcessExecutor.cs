/*
 * Performs one system action chosen by args[0] and returns an integer status. The actions are
 * setting the clock, switching Remote Desktop through the fDenyTSConnections registry value
 * together with its firewall rule, and reading that value back.
 */
using System;
using System.Diagnostics;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.Win32;

namespace ProcessExecutor {
	class ProcessExecutor {
		static Encoding _enc = Encoding.GetEncoding("shift_jis");
		const string StrRemoteDesktopRegKey = @"SYSTEM\CurrentControlSet\Control\Terminal Server";
		const string StrRemoteDesktopRegValue = @"fDenyTSConnections";

		public static int ProcessExecute(string[] args) {
			int result = 0;
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			// With no arguments nothing is done and 0 is returned.
			if (args.Length == 0)
			{
				return result;
			}
			switch (args[0])
			{
				// Takes the date part of args[1] and the time of day of args[2]; a missing or
				// unparseable argument throws.
				case "DateTimeSetting":
					DateTime date = DateTime.Parse(args[1]);
					DateTime time = DateTime.Parse(args[2]);
					DateAndTime.Today = date;
					DateAndTime.TimeOfDay = time;
					break;
				// A missing key makes OpenSubKey return null, which is caught and returns -1
				// before the firewall is changed.
				case "SETRDP":
					int arg = 0;
					arg = int.Parse(args[1]);
					try
					{
						var key = Registry.LocalMachine.OpenSubKey(StrRemoteDesktopRegKey, true);
						key.SetValue(StrRemoteDesktopRegValue, arg);
						key.Close();
						result = 0;
					}
					catch (NullReferenceException)
					{
						result = -1;
						break;
					}
					// setting firewall
					Process process = new Process();
					process.StartInfo.FileName = Environment.GetEnvironmentVariable("ComSpec");
					process.StartInfo.UseShellExecute = false;
					process.StartInfo.RedirectStandardOutput = true;
					process.StartInfo.RedirectStandardInput = false;
					process.StartInfo.CreateNoWindow = true;
					// A value of 0 allows connections, so the inbound rule is enabled; any other
					// value disables it.
					if (arg == 0)
					{
						process.StartInfo.Arguments = "/c netsh advfirewall firewall set rule name=\"Remote Desktop (TCP-In)\" new dir=in action=allow enable=yes profile=any";
					}
					else
					{
						process.StartInfo.Arguments = "/c netsh advfirewall firewall set rule name=\"Remote Desktop (TCP-In)\" new dir=in action=allow enable=no profile=any";
					}
					process.Start();
					process.WaitForExit();
					string s = process.StandardOutput.ReadToEnd();
					break;
				case "GETRDP":
					try
					{
						var key = Registry.LocalMachine.OpenSubKey(StrRemoteDesktopRegKey);
						// Unboxing a missing value throws NullReferenceException, giving -1;
						// otherwise 0 means allowed and 1 denied.
						int value = (int)key.GetValue(StrRemoteDesktopRegValue);
						key.Close();
						result = value;
					}
					catch(NullReferenceException)
					{
						result = -1;
					}
					break;
				// Unknown commands return 0.
				default:
					break;
			}
			return result;
		}

		/// <summary>
		/// Starts fileName with arg, no window and the RunAs verb, then blocks until it exits
		/// without reading its exit code.
		/// </summary>
		private static void ExecuteCommand(string fileName, string arg) {
			Process process = new Process {
				StartInfo = {
					FileName = fileName,
					CreateNoWindow = true,
					Arguments = arg,
					Verb = "RunAs",
				}
			};
			process.Start();
			process.WaitForExit();
		}
	}
}
