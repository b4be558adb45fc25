/*
 * Passes the command-line arguments to ProcessExecute and returns its result as the exit code.
 */
namespace ProcessExecutor {
	class Program {
		static int Main(string[] args) {
			return ProcessExecutor.ProcessExecute(args);
		}
	}
}
