/*
 * Query collector with one operation, Clean, which takes and returns nothing.
 */
namespace Miberia.Snow.Common;

public interface IQueryCollector
{
    void Clean();
}
