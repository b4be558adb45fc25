/*
 * Defines shared string constants: a registry key path and value name, two process names, a
 * request file name, and the command names and argument strings for the write-filter manager and
 * the shutdown utility.
 */
namespace ProcessExecutor
{
	public class CommonDefine
	{
		public const string RegistryKey = @"SOFTWARE\Zensatro\Zensatro DS5000";
		public const string RegistryValue_Version = "Version";

		public const string Ds5000MainProcessName = "DS5000Main";
		public const string Ds5000ConfigrationProcessName = "DS5000Configuration";
		public const string EndRequest = "EndRequest.ds";

		//Unified write filter utility
		public const string UwfCommandName = "uwfmgr";
		public const string UwfOffCommand = "filter disable";
		public const string UwfONCommand = "filter enable";

		//Hardware over-relay mode utility
		public const string HormOffCommand = "filter disable-horm";
		public const string HormONCommand = "filter enable-horm";

		//shutdown utility
		public const string ShutdownCommand = "shutdown";
		/// <summary>
		/// For the shutdown command, /r restarts, /f forces running applications to close and /t 0
		/// sets a zero-second delay.
		/// </summary>
		public const string RestartCommand = "/r /f /t 0";
		public const string HibernationCommand = "/h";
	}
}
