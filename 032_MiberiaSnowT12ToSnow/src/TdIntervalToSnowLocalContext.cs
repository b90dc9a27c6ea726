/*
 * Holds the left and right interval qualifier strings as mutable properties.
 */
namespace Miberia.Snow.T12ToSnow;

public struct TdIntervalToSnowLocalContext
{
    public string LeftIntervalQualifier { get; set; }
    public string RightIntervalQualifier { get; set; }
}
