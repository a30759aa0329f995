/*
 * Fetches the first row for a DQDM from the named table, in the code or current database, adding
 * condition with "and" when non-empty; null if none matches.
 */
namespace Beldevo.DataAccess.Region;

public interface IDALRegion
{
    ModelRegionInfo Select(string dqdm, bool fromCodeDataBase, string tableName, string condition);
}

public class DALRegion : IDALRegion
{
    public ModelRegionInfo Select(string dqdm, bool fromCodeDataBase, string tableName, string condition) =>
        SqlHelper.Query<ModelRegionInfo>(fromCodeDataBase ? SqlHelper.DBCodeName : ConnectionManager.Instance.CurrentDataBase,
            "select * from " + tableName + " where DQDM = @p0" + (string.IsNullOrEmpty(condition) ? "" : " and " + condition), dqdm).FirstOrDefault();
}
