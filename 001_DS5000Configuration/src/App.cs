using System;
using System.Windows;

namespace DS5000Configuration
{
    /// <summary>
    /// The configuration-mode program: the controller shows MainView, as DS5000Main's App does.
    /// </summary>
    public class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            new DS5000ConfigurationController();
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.Run();
        }
    }
}
