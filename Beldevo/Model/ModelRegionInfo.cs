/*
 * One regioninfo row, filled by column name.
 */
namespace Beldevo.Model;

public class ModelRegionInfo
{
    public string DQDM { get; set; }
    public string DQMC { get; set; }
}
