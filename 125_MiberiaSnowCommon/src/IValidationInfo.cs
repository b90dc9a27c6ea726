/*
 * A single settable pass or fail flag for one validation.
 */
namespace Miberia.Snow.Common;

public interface IValidationInfo
{
    bool Passed { get; set; }
}
