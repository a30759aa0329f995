/*
 * Lets the user choose the SQLite or PostgreSQL backend, saving the choice to the settings file
 * and applying it.
 */
namespace Beldevo.Module;

public partial class DatabaseOptionWindow : UserControl
{
    public event Action<object> OnDatabaseComplatedHandler;

    public DatabaseOptionWindow(bool redirect)
    {
        InitializeComponent();
        // The failure notice shows only when redirect is true.
        failed.Visibility = redirect ? Visibility.Visible : Visibility.Collapsed;
        advanced.IsChecked = UserContext.Instance.AppSetting.DataBaseOption == DataBaseOptions.Advanced;
        server.Text = UserContext.Instance.AppSetting.ServerConnection;
    }

    /// <summary>
    /// Reloads settings from the file, hands the backend choice to DALResolver, which Query reads,
    /// and returns to the code database.
    /// </summary>
    public static void ApplyDefaultDataBase()
    {
        UserContext.Instance.AppSetting.Refresh();
        DALResolver.Instance.DataBaseOption = UserContext.Instance.AppSetting.DataBaseOption;
        ConnectionManager.Instance.ChangeDataBase(SqlHelper.DBCodeName);
    }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        if (advanced.IsChecked == true && string.IsNullOrWhiteSpace(server.Text))
        {
            MessageBox.Show("高级版须填写服务器连接");
            return;
        }
        var setting = UserContext.Instance.AppSetting;
        setting.DataBaseOption = advanced.IsChecked == true ? DataBaseOptions.Advanced : DataBaseOptions.Normal;
        setting.ServerConnection = server.Text;
        setting.Save();
        // Save must come first: ApplyDefaultDataBase re-reads the file, so unsaved values would be
        // overwritten.
        ApplyDefaultDataBase();
        OnDatabaseComplatedHandler?.Invoke(this);
    }
}
