using System.Windows;
using ValneRa.Services;

namespace ValneRa
{
    /// <summary>
    /// Logs in or registers against the ValneRa backend through AuthService. A successful login
    /// stores AccessToken, UserId (the token's "sub" claim) and Username in
    /// Application.Current.Properties and closes with DialogResult true.
    /// </summary>
    public partial class LoginWindow : Window
    {
        private readonly AuthService _authService = new AuthService();

        public LoginWindow()
        {
            InitializeComponent();
        }

        private async void Login_Click(object sender, RoutedEventArgs e)
        {
            await RunAsync(async () =>
            {
                var (success, token, error) = await _authService.LoginAsync(UsernameBox.Text, PasswordBox.Password);
                if (!success)
                {
                    MessageText.Text = error;
                    return;
                }

                Application.Current.Properties["AccessToken"] = token;
                Application.Current.Properties["UserId"] = _authService.GetUserIdFromToken(token!);
                Application.Current.Properties["Username"] = UsernameBox.Text;
                DialogResult = true;
            });
        }

        private async void Register_Click(object sender, RoutedEventArgs e)
        {
            await RunAsync(async () =>
            {
                var (success, error) = await _authService.RegisterAsync(UsernameBox.Text, PasswordBox.Password);
                MessageText.Text = success ? "Registered. You can log in now." : error;
            });
        }

        private async Task RunAsync(Func<Task> action)
        {
            LoginButton.IsEnabled = RegisterButton.IsEnabled = false;
            MessageText.Text = string.Empty;
            try
            {
                await action();
            }
            catch (Exception ex)
            {
                MessageText.Text = ex.Message;
            }
            finally
            {
                LoginButton.IsEnabled = RegisterButton.IsEnabled = true;
            }
        }
    }
}
