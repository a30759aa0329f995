/*
 * Process-wide session state reached through Instance: the logged-in account, settings and current
 * year. Region and school lookups and account switching go to event subscribers; with none
 * attached they return null or do nothing.
 */
using System.Reflection;

namespace Beldevo.Unity;

public class UserContext
{
    public static UserContext Instance { get; } = new();

    public event Func<ModelAccountInfo, ModelRegionInfo> OnAccountGetRegionInfoHandler;
    public event Func<ModelAccountInfo, ModelSchoolInfo> OnAccountGetSchoolInfoHandler;
    public event Action<ModelAccountInfo> OnAccountInfoSwitchHandler;
    public event Action OnLogin;

    public ModelAccountInfo Account { get; set; }
    public AppSetting AppSetting { get; } = new();
    public int CurrentYear { get; private set; }
    /// <summary>
    /// Mirrors DALResolver, not AppSetting; the two differ until ApplyDefaultDataBase copies the
    /// setting across.
    /// </summary>
    public DataBaseOptions DataBaseOption => DALResolver.Instance.DataBaseOption;
    public string ProtectName => Assembly.GetEntryAssembly().GetCustomAttribute<AssemblyProductAttribute>()?.Product;
    public string Version => Assembly.GetEntryAssembly().GetName().Version.ToString();
    /// <summary>
    /// Creates the folder on each read if missing.
    /// </summary>
    public string TemporaryFolder => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "JYJF")).FullName;

    public void SetCurrentYear(int year) => CurrentYear = year;

    public ModelRegionInfo GetRegionInfo() => OnAccountGetRegionInfoHandler?.Invoke(Account);

    public ModelSchoolInfo GetSchoolInfo() => OnAccountGetSchoolInfoHandler?.Invoke(Account);

    public void AccountInfoSwitch(ModelAccountInfo account) => OnAccountInfoSwitchHandler?.Invoke(account);

    public void Login()
    {
        // Cleared before subscribers run, so they see no account logged in.
        Account = null;
        OnLogin?.Invoke();
    }
}
