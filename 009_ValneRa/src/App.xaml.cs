using System.Windows;
using Velopack;

namespace ValneRa
{
    /// <summary>
    /// Start of the program: Velopack handles its install/update hooks before anything else, then
    /// the user logs in and the main window opens.
    /// </summary>
    public partial class App : Application
    {
        [STAThread]
        public static void Main(string[] args)
        {
            VelopackApp.Build().Run();

            var app = new App();
            app.InitializeComponent();
            app.Run();
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The login window leaves AccessToken, UserId and Username in Properties, which the
            // services and view models read.
            var login = new LoginWindow();
            if (login.ShowDialog() != true)
            {
                Shutdown();
                return;
            }

            MainWindow = new ValneRa.MainWindow();
            ShutdownMode = ShutdownMode.OnMainWindowClose;
            MainWindow.Show();
        }
    }
}
