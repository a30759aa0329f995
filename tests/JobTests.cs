/*
 * xUnit tests running import, login, account-database and settings code against real SQLite files
 * or a PostgreSQL server. UseCodeDataBase prepares a code database with imported codes; Create
 * builds a 2015 account database and switches to it.
 */
namespace Beldevo.Tests;

public class JobTests
{
    static IAccountDAL UseCodeDataBase(DataBaseOptions option, string codes = "")
    {
        // A random folder gives each Normal-mode test a new, empty SQLite code database.
        UserContext.Instance.AppSetting.DataFolder = Path.GetRandomFileName();
        DALResolver.Instance.DataBaseOption = option;
        if (option == DataBaseOptions.Advanced)
        {
            // Advanced mode uses a shared server, so the two account databases these tests create
            // are dropped first.
            SqlHelper.Execute("postgres", "drop database if exists jyjf_d1_d1_2015 with (force)");
            SqlHelper.Execute("postgres", "drop database if exists jyjf_s3_d2_2015 with (force)");
        }
        SqlHelper.CreateCodeDataBase();
        Import(codes);
        return DALResolver.Instance.Resolve<IAccountDAL>();
    }

    static int Import(string codes)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, codes);
        return CodeImport.Import(file);
    }

    static List<string> Create(ModelAccountInfo account)
    {
        var steps = new List<string>();
        var creator = new CreateAccountDatabase();
        creator.ProgressChanged += (s, e) => steps.Add(e.ProgressPercentage + "/" + creator.TotalStep + " " + e.UserState);
        // Set before Begin so RunWorkerAsync captures it; Post runs each ProgressChanged at once
        // on the worker thread, so steps is complete when IsBusy turns false.
        SynchronizationContext.SetSynchronizationContext(new InlineContext());
        string name = CreateAccountDatabase.GetUserDatabaseName(account.AccountID, account.DQDM, 2015);
        creator.Begin((int)account.Type, name, account.DQDM, account.DWDM, 2015, DALResolver.Instance.DataBaseOption, true);
        SpinWait.SpinUntil(() => !creator.IsBusy);
        ConnectionManager.Instance.ChangeDataBase(name);
        return steps;
    }

    class InlineContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback callback, object state) => callback(state);
    }

    [Fact]
    public void SavedSettingsAreReadBack()
    {
        new AppSetting() { DataBaseOption = DataBaseOptions.Advanced, ServerConnection = "Host=db" }.Save();
        var setting = new AppSetting();
        setting.Refresh();
        Assert.Equal("Advanced Host=db", setting.DataBaseOption + " " + setting.ServerConnection);
    }

    [Fact]
    public void ImportedAccountsLogInWithTheirPasswords()
    {
        Assert.Contains("第3行", Assert.Throws<FormatException>(() => UseCodeDataBase(DataBaseOptions.Normal, "D1,R1\n\nD1,S1,N1,x")).Message);
        var dal = DALResolver.Instance.Resolve<IAccountDAL>();
        Assert.Empty(dal.Select());
        Assert.Equal(3, Import("D1,R1\nD1,S1,N1\nD1,S2,N2"));
        // Ordered by AccountID; the region account has an empty DWDM, hence the trailing space.
        Assert.Equal(new[] { "D1 R1 Region D1 ", "S1 N1 School D1 S1", "S2 N2 School D1 S2" }, dal.Select().Select(a => string.Join(" ", a.AccountID, a.AccountName, a.Type, a.DQDM, a.DWDM)));
        dal.SetPassword("S1", "secret");
        // Re-import updates only AccountName, so the password survives.
        Import("D1,S1,N1");
        Assert.True(dal.CheckPassword("S1", "secret"));
        Assert.False(dal.CheckPassword("S1", ""));
        Assert.Equal("secret", dal.Select()[1].Password);
    }

    [Theory]
    [InlineData(DataBaseOptions.Normal)]
    [InlineData(DataBaseOptions.Advanced)]
    public void AccountDatabaseHoldsItsUnits(DataBaseOptions option)
    {
        // Sorted by AccountID the accounts are D1, D2, S1, S2, S3: index 0 is region D1, index 4
        // is school S3 of region D2.
        var accounts = UseCodeDataBase(option, "D1,R1\nD1,S1,N1\nD1,S2,N2\nD2,R2\nD2,S3,N3").Select();
        string Units() => string.Join(" ", new[] { "D1", "D2" }.Select(code => DALResolver.Instance.Resolve<IDALRegion>().Select(code, false, "regioninfo", "")?.DQMC))
            + " | " + string.Join(" ", new[] { "S1", "S2", "S3" }.Select(code => DALResolver.Instance.Resolve<IDALSchool>().SelectDetail(code, false)?.DWMC));

        Assert.Equal(new[] { "1/4 创建数据库", "2/4 创建数据表", "3/4 复制地区信息", "4/4 复制学校信息" }, Create(accounts[0]));
        // A second run must succeed and add no duplicates.
        Create(accounts[0]);
        Assert.True(option == DataBaseOptions.Advanced || File.Exists(Path.Combine(AppContext.BaseDirectory, UserContext.Instance.AppSetting.DataFolder, "jyjf_d1_d1_2015.db")));
        // Region D1's database has R1 but not D2, and schools S1 and S2 but not S3; nulls join as
        // empty, so "R1" and null give "R1 ".
        Assert.Equal("R1  | N1 N2 ", Units());
        Create(accounts[4]);
        // School S3's database holds region D2 and only its own school.
        Assert.Equal(" R2 |   N3", Units());
    }

    [Fact]
    public void SelectedRecordClearsTheOthers()
    {
        UseCodeDataBase(DataBaseOptions.Normal);
        var dal = DALResolver.Instance.Resolve<IAccountdbsDAL>();
        foreach (int year in new[] { 2015, 2016 })
        {
            dal.InsertOrUpdate(new ModelAccountInfodbs() { AccountID = "S1", DBName = "db" + year, Year = year, Selected = 1 });
        }
        // Sorted by Year: the 2016 save cleared 2015.
        Assert.Equal(new[] { 0, 1 }, dal.Select("S1").Select(r => r.Selected));
    }
}
