/*
 * Looks up one schoolinfo row by DWDM in the code or current database, giving null when none
 * matches.
 */
namespace Beldevo.DataAccess.School;

public interface IDALSchool
{
    ModelSchoolInfo SelectDetail(string dwdm, bool fromCodeDataBase);
}

public class DALSchool : IDALSchool
{
    public ModelSchoolInfo SelectDetail(string dwdm, bool fromCodeDataBase) =>
        SqlHelper.Query<ModelSchoolInfo>(fromCodeDataBase ? SqlHelper.DBCodeName : ConnectionManager.Instance.CurrentDataBase, "select * from schoolinfo where DWDM = @p0", dwdm).FirstOrDefault();
}
