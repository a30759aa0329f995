/*
 * Sets a new password for the logged-in account after two matching entries.
 */
namespace Beldevo.Module2015.ztgl;

public partial class ZtglInputPasswordWindowDialog_2015 : Window
{
    public ZtglInputPasswordWindowDialog_2015()
    {
        InitializeComponent();
    }

    public PasswordTypeOptions PasswordType { get; set; }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        if (first.Password.Length == 0 || first.Password != second.Password)
        {
            MessageBox.Show("密码不能为空，两次输入须一致");
            return;
        }
        DALResolver.Instance.Resolve<IAccountDAL>().SetPassword(UserContext.Instance.Account.AccountID, first.Password);
        // Keeps the in-memory account in step with the row just updated.
        UserContext.Instance.Account.Password = first.Password;
        Close();
    }
}
