/*
 * Declares two checks on a compound node: whether its routine type is embedded, and whether it is
 * a converted nested routine, using a decorable.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    public interface IOraNestedRoutineHelper
    {
        bool IsEmbeddedRoutineType(ISqlCompound node);
        bool IsConvertedNestedRoutine(ISqlCompound node, IDecorable instance);
    }
}
