/*
 * Login control: on load it makes sure the code database exists and lists its accounts, on login
 * it checks the chosen account's password, and each outcome goes to the host through its events.
 */
namespace Beldevo.General;

public partial class Login : UserControl
{
    public event Action<object, ModelAccountInfo> OnLoginHandler;
    public event Action<object> OnCodeImportHandler;
    public event Action<object> OnDBTypeChangeHandler;
    public event Action OnDBConnectFailded;

    public Login()
    {
        InitializeComponent();
        // On Loaded: the handlers are attached after construction.
        Loaded += Login_Loaded;
    }

    private void Login_Loaded(object sender, RoutedEventArgs e)
    {
        // Any failure, creating the database or reading accounts, is reported only through
        // OnDBConnectFailded; with no subscriber it goes unseen.
        try
        {
            SqlHelper.CreateCodeDataBase();
            accounts.ItemsSource = DALResolver.Instance.Resolve<IAccountDAL>().Select();
        }
        catch (Exception)
        {
            OnDBConnectFailded?.Invoke();
        }
    }

    public void HideSomeView() => inputs.Visibility = Visibility.Collapsed;

    /// <summary>
    /// An account whose Password is null passes with an empty entry, since CheckPassword treats
    /// null as empty.
    /// </summary>
    private void Login_Click(object sender, RoutedEventArgs e)
    {
        var account = accounts.SelectedItem as ModelAccountInfo;
        if (account == null)
        {
            MessageBox.Show("请选择账号");
        }
        else if (!DALResolver.Instance.Resolve<IAccountDAL>().CheckPassword(account.AccountID, password.Password))
        {
            MessageBox.Show("密码错误");
        }
        else
        {
            OnLoginHandler?.Invoke(this, account);
        }
    }

    private void CodeImport_Click(object sender, RoutedEventArgs e) => OnCodeImportHandler?.Invoke(this);

    private void DBType_Click(object sender, RoutedEventArgs e) => OnDBTypeChangeHandler?.Invoke(this);
}
