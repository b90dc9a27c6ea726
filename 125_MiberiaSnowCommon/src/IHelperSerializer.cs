/*
 * Contract for an object whose only operation is a parameterless Serialize call.
 */
namespace Miberia.Snow.Common;

public interface IHelperSerializer
{
    void Serialize();
}
