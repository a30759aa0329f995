/*
 * One shared instance holding a settable Year for the process.
 */
namespace Beldevo.JTableLib.Common;

public class JTableContext
{
    public static JTableContext Instance { get; } = new();

    public int Year { get; set; }
}
