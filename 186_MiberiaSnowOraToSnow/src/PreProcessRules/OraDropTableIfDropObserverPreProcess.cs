/*
 * While inside a dynamic SQL block, feeds the innermost open DROP TABLE IF scope. The first
 * single-table drop captures its name as the bind. A second drop, a multi-table drop or an empty
 * name rejects the scope.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDropTableIfDropObserverPreProcess : BaseSearchAstDelegate<SqlDropTableStatement, OraPreprocessContext>
{
    protected override void Visit(SqlDropTableStatement node, OraPreprocessContext ctx)
    {
        if (!ctx.DynamicSqlBlock.IsInside || !ctx.DropTableIfScopes.TryPeek(out var scope) || scope.IsRejected)
        {
            return;
        }

        ++scope.DropTableCount;
        if (scope.DropTableCount != 1 || node.TableNames.Count != 1)
        {
            scope.IsRejected = true;
            return;
        }

        // Leading colons are stripped, so :TBL is captured as TBL.
        var name = node.TableNames.First.GetName(NameFormat.SingleLine).TrimStart(':');
        if (string.IsNullOrEmpty(name))
        {
            scope.IsRejected = true;
            return;
        }

        scope.CapturedBind = name;
    }
}
