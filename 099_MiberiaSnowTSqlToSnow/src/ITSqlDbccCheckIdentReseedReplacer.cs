/*
 * Try-style builder: when it returns true, result holds the statements that replace the given
 * statement.
 */
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

public interface ITSqlDbccCheckIdentReseedReplacer
{
    bool TryBuildReplacement(
        TSqlsStat node,
        TSqlToSnowContext ctx,
        out ITSqlsStatement[] result);
}
