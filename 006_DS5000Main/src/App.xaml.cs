using System;
using System.CodeDom.Compiler;
using System.Windows;

namespace DS5000Main
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public class App : Application
    {
        protected override void OnStartup(StartupEventArgs e) {
            new DS5000MainController();
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThread]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "5.0.15.0")]
        public static void Main()
        {
            SplashScreen splashScreen = new SplashScreen("resources/splash.bmp");
            splashScreen.Show(true);

            App app = new App();
            app.Run();

        }
    }
}
