// Stand-in for the program's main view.
using Beldevo.JYJF;

namespace Beldevo.General;

public partial class MainView : UserControl
{
    public MainView()
    {
        InitializeComponent();
        var context = UserContext.Instance;
        info.Text = string.Join("\n", context.Account.AccountName, context.CurrentYear, ConnectionManager.Instance.CurrentDataBase, context.GetRegionInfo()?.DQMC, context.GetSchoolInfo()?.DWMC);
        accounts.ItemsSource = DALResolver.Instance.Resolve<IAccountDAL>().Select();
    }

    private void Login_Click(object sender, RoutedEventArgs e) => UserContext.Instance.Login();

    private void Switch_Click(object sender, RoutedEventArgs e)
    {
        if (accounts.SelectedItem is ModelAccountInfo account)
        {
            UserContext.Instance.AccountInfoSwitch(account);
        }
    }

    private void Year_Click(object sender, RoutedEventArgs e)
    {
        var window = (MainWindow)Window.GetWindow(this);
        window.IsSwitchYear = true;
        window.Close();
    }
}
