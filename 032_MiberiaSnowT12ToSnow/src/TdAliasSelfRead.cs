/*
 * Four states; Unknown is zero, so default yields Unknown, not None.
 */
namespace Miberia.Snow.T12ToSnow;

public enum TdAliasSelfRead
{
    Unknown = 0,
    None = 1,
    InOwnQuery = 2,
    InNestedQueryOnly = 3,
}
