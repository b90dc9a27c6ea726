/*
 * Pairs one size label with its manual effort as an integer.
 */
namespace Miberia.Snow.TopLevelObjects;

public struct ObjectSizeInfo
{
    public string Size { get; set; }
    public int ManualEffort { get; set; }
}
