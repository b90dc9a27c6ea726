/*
 * Produces a generated name on each call, from no input.
 */
namespace Miberia.Snow.Common;

public interface IUniqueNameGenerator
{
    string GenerateName();
}
