/*
 * Rows of the account and accountdbs tables; SqlHelper fills each property from the column of the
 * same name, so names must match the tables.
 */
namespace Beldevo.Model.Account;

public class ModelAccountInfo
{
    public string AccountID { get; set; }
    public string AccountName { get; set; }
    public AccountTypeOptions Type { get; set; }
    public string DQDM { get; set; }
    public string DWDM { get; set; }
    public string Password { get; set; }
}

public class ModelAccountInfodbs
{
    public string AccountID { get; set; }
    public string DBName { get; set; }
    public int Year { get; set; }
    public int Selected { get; set; }
}
