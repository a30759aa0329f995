/*
 * Picks a file and imports it with CodeImport.Import, showing the unit count or the error text.
 */
using Microsoft.Win32;

namespace Beldevo.Module.dmdr2;

public partial class CodeImportWindow2 : Window
{
    public CodeImportWindow2()
    {
        InitializeComponent();
    }

    private void Import_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog();
        if (dialog.ShowDialog(this) != true)
        {
            return;
        }
        try
        {
            MessageBox.Show("已导入单位数：" + CodeImport.Import(dialog.FileName));
        }
        catch (Exception ex)
        {
            // A format error names the bad line, and nothing was written.
            MessageBox.Show(ex.Message);
        }
    }
}
