/*
 * Imports a comma-separated code file into the code database in two passes: every line is checked
 * first, so a bad line writes nothing, then each line is upserted with an account.
 */
namespace Beldevo.Module.dmdr2;

public static class CodeImport
{
    public static int Import(string fileName)
    {
        var units = new List<string[]>();
        var lines = File.ReadAllLines(fileName);
        for (int i = 0; i < lines.Length; i++)
        {
            var fields = lines[i].Split(',').Select(f => f.Trim()).ToArray();
            if (fields.Length is < 2 or > 3 || fields.Contains(""))
            {
                if (lines[i].Trim().Length > 0)
                {
                    throw new FormatException($"第{i + 1}行格式错误：{lines[i]}");
                }
                continue;
            }
            units.Add(fields);
        }
        foreach (var f in units)
        {
            // "D1,R1" gives region D1 named R1 and account D1 with empty DWDM; "D1,S1,N1" gives
            // school S1 named N1 in D1 and account S1. Upserts change only names, so passwords are
            // kept.
            bool region = f.Length == 2;
            SqlHelper.Execute(SqlHelper.DBCodeName, region ? "insert into regioninfo values(@p0, @p1) on conflict(DQDM) do update set DQMC = excluded.DQMC"
                : "insert into schoolinfo values(@p1, @p2, @p0) on conflict(DWDM) do update set DWMC = excluded.DWMC", f);
            SqlHelper.Execute(SqlHelper.DBCodeName, "insert into account values(@p0, @p1, @p2, @p3, @p4, null) on conflict(AccountID) do update set AccountName = excluded.AccountName",
                f[^2], f[^1], (int)(region ? AccountTypeOptions.Region : AccountTypeOptions.School), f[0], region ? "" : f[1]);
        }
        return units.Count;
    }
}
