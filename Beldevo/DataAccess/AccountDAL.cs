/*
 * Account access on the code database via SqlHelper; arguments fill @p0, @p1 in the order passed.
 */
using System.Collections.ObjectModel;

namespace Beldevo.DataAccess;

public interface IAccountDAL
{
    List<ModelAccountInfo> Select();
    bool CheckPassword(string accountID, string password);
    void SetPassword(string accountID, string password);
}

public interface IAccountdbsDAL
{
    ObservableCollection<ModelAccountInfodbs> Select(string accountID);
    void InsertOrUpdate(ModelAccountInfodbs record);
}

public class AccountDAL : IAccountDAL
{
    public List<ModelAccountInfo> Select() => SqlHelper.Query<ModelAccountInfo>(SqlHelper.DBCodeName, "select * from account order by AccountID");

    /// <summary>
    /// Null passwords compare as empty, so an account never given one accepts an empty entry; true
    /// if any row matches.
    /// </summary>
    public bool CheckPassword(string accountID, string password) =>
        SqlHelper.Query<ModelAccountInfo>(SqlHelper.DBCodeName, "select * from account where AccountID = @p0 and coalesce(Password, '') = @p1", accountID, password).Any();

    public void SetPassword(string accountID, string password) =>
        SqlHelper.Execute(SqlHelper.DBCodeName, "update account set Password = @p1 where AccountID = @p0", accountID, password);
}

public class AccountdbsDAL : IAccountdbsDAL
{
    public ObservableCollection<ModelAccountInfodbs> Select(string accountID) =>
        new(SqlHelper.Query<ModelAccountInfodbs>(SqlHelper.DBCodeName, "select * from accountdbs where AccountID = @p0 order by Year", accountID));

    public void InsertOrUpdate(ModelAccountInfodbs record)
    {
        // Clears Selected on all the account's rows only when the record has Selected 1, and does
        // it before the upsert so the record itself stays selected: saving 2016 with 1 after 2015
        // leaves 2015 at 0.
        SqlHelper.Execute(SqlHelper.DBCodeName, "update accountdbs set Selected = 0 where AccountID = @p0 and @p1 = 1", record.AccountID, record.Selected);
        // Values follow the accountdbs column order from CreateCodeDataBase: AccountID, Year,
        // DBName, Selected.
        SqlHelper.Execute(SqlHelper.DBCodeName, "insert into accountdbs values(@p0, @p1, @p2, @p3) on conflict(AccountID, Year) do update set DBName = excluded.DBName, Selected = excluded.Selected",
            record.AccountID, record.Year, record.DBName, record.Selected);
    }
}
