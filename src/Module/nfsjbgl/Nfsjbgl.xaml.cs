/*
 * Lists the logged-in account's years and marks the chosen one as selected.
 */
namespace Beldevo.Module.nfsjbgl;

public partial class Nfsjbgl : UserControl
{
    IAccountdbsDAL dal = DALResolver.Instance.Resolve<IAccountdbsDAL>();

    public event Action<object, ModelAccountInfodbs> OnNFChangedHandler;

    public Nfsjbgl()
    {
        InitializeComponent();
        // Needs UserContext.Instance.Account set before construction.
        years.ItemsSource = dal.Select(UserContext.Instance.Account.AccountID);
    }

    private void OK_Click(object sender, RoutedEventArgs e)
    {
        var record = years.SelectedItem as ModelAccountInfodbs;
        if (record == null)
        {
            MessageBox.Show("请选择年份");
            return;
        }
        // InsertOrUpdate then clears the account's other rows in the database; records already in
        // the list keep their old values.
        record.Selected = 1;
        dal.InsertOrUpdate(record);
        OnNFChangedHandler?.Invoke(Window.GetWindow(this), record);
    }
}
