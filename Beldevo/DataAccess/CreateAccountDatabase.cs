/*
 * Builds an account database on a BackgroundWorker: creates it, adds the regioninfo and schoolinfo
 * tables, and optionally copies matching rows from the code database, reporting steps 1 to 4 as
 * ProgressPercentage. Reruns add nothing twice, given if not exists and on conflict do nothing.
 */
using System.ComponentModel;

namespace Beldevo.DataAccess;

public class CreateAccountDatabase : BackgroundWorker
{
    public int TotalStep => 4;

    /// <summary>
    /// Lowercased: ("D1", "D1", 2015) gives jyjf_d1_d1_2015.
    /// </summary>
    public static string GetUserDatabaseName(string accountID, string dqdm, int year) => $"jyjf_{accountID}_{dqdm}_{year}".ToLower();

    public void Begin(int accountType, string name, string dqdm, string dwdm, int year, DataBaseOptions option, bool createData)
    {
        // ReportProgress throws unless this is set.
        WorkerReportsProgress = true;
        DoWork += (s, e) =>
        {
            ReportProgress(1, "创建数据库");
            ConnectionManager.Instance.CreateDataBase(name, option);
            using var connection = ConnectionManager.Instance.Open(name, option);
            ReportProgress(2, "创建数据表");
            SqlHelper.Command(connection, SqlHelper.UnitTables).ExecuteNonQuery();
            if (createData)
            {
                ReportProgress(3, "复制地区信息");
                Copy<ModelRegionInfo>(connection, "regioninfo", "DQDM", dqdm);
                ReportProgress(4, "复制学校信息");
                // Region accounts take every school of their DQDM; school accounts take only their
                // own DWDM row.
                bool region = accountType == (int)AccountTypeOptions.Region;
                Copy<ModelSchoolInfo>(connection, "schoolinfo", region ? "DQDM" : "DWDM", region ? dqdm : dwdm);
            }
        };
        RunWorkerAsync();
    }

    static void Copy<T>(DbConnection target, string table, string key, string value) where T : new()
    {
        var properties = typeof(T).GetProperties();
        string columns = string.Join(", ", properties.Select(p => p.Name));
        string values = string.Join(", ", properties.Select((p, i) => "@p" + i));
        foreach (T row in SqlHelper.Query<T>(SqlHelper.DBCodeName, "select * from " + table + " where " + key + " = @p0", value))
        {
            SqlHelper.Command(target, $"insert into {table}({columns}) values({values}) on conflict do nothing", properties.Select(p => p.GetValue(row)).ToArray()).ExecuteNonQuery();
        }
    }
}
