using System;
using DS5000Main;

namespace DS5000.Tests
{
    /// <summary>
    /// Starts what the unit's DS5000MainController starts for the PC link: the model, the command
    /// path (with the controller, which answers the update result from UpdateResult.ini in the
    /// working directory) and the two servers. Prints "ready" once listening; a line on stdin (or
    /// its end) stops it.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            MainModel model = new MainModel();
            CommandManager.GetInstance().SetMainModel(model);
            CommandManager.GetInstance().SetController(new DS5000MainController(model, null));    // update result (109)
            TCPServerAsync tcpServer = new TCPServerAsync(model);
            CheckIPAddressServer checkIPAddressServer = new CheckIPAddressServer(model);
            Console.WriteLine("ready");
            Console.ReadLine();
            tcpServer.Dispose();
            checkIPAddressServer.Dispose();
            CommandManager.GetInstance().Dispose();
        }
    }
}
