/*
 * Two actions a conversion can apply to an item: remove it or comment it.
 */
namespace Miberia.Snow.Common;

public enum ConversionAction
{
    Remove,
    Comment
}
