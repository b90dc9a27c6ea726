/*
 * Settable flag for whether a WITH query's first element is a SELECT.
 */
namespace Miberia.Snow.Common;

public interface IWithQueryElements
{
    bool IsFirstElementSelect { get; set; }
}
