/*
 * One schoolinfo row; property order sets the insert column order when copied.
 */
namespace Beldevo.Model._2015;

public class ModelSchoolInfo
{
    public string DWDM { get; set; }
    public string DWMC { get; set; }
    public string DQDM { get; set; }
}
