/*
 * Records one package called from another, and how it is called.
 */
namespace Miberia.Snow.SSISInventory.Models;

public class PackageReference
{
    public string CalledPackageName { get; set; }
    public string ExecutionType { get; set; }
    public string Summary { get; set; }
}
