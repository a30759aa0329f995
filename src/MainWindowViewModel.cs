/*
 * Bindable state for a loading indicator and its tip text.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Beldevo.JYJF;

public class MainWindowViewModel : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    public bool LoadingVisible
    {
        // field is the property's own backing store (C# field keyword).
        get { return field; }
        set { field = value; Changed(); }
    }

    public string LoadingTip
    {
        get { return field; }
        set { field = value; Changed(); }
    }

    /// <summary>
    /// CallerMemberName supplies the setter's property name, e.g. LoadingTip; raised even when the
    /// value is unchanged.
    /// </summary>
    void Changed([CallerMemberName] string name = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
}
