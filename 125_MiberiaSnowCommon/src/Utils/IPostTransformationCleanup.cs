/*
 * One parameterless void Clear method, meant to run after transformation.
 */
namespace Miberia.Snow.Common.Utils;

public interface IPostTransformationCleanup
{
    void Clear();
}
