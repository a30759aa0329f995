/*
 * One shared instance holding a settable CurrentYear.
 */
namespace Beldevo.Module.nfsjbgl;

public class nfqh
{
    public static nfqh Instance { get; } = new();

    public int CurrentYear { get; set; }
}
