using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     Decorates every WHERE clause that encloses a <c>SCHEMA_ID(...)</c> call, so a later
///     rewrite can find the clauses holding such a call.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSchemaIdCallWherePreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
    {
        // The match is case-insensitive, so schema_id(...) is marked too.
        if (!FunctionArgumentUtils.CompareFunctionName(node, "SCHEMA_ID", StringComparison.OrdinalIgnoreCase)) return;
        var parents = ctx.GetParents();
        var enumerator = parents.GetEnumerator();
        // Every enclosing WHERE clause is marked, not only the nearest, so nested subquery clauses
        // and outer clauses all get the decoration.
        while (enumerator.MoveNext())
        {
            if (enumerator.Current is SqlWhereClause where)
            {
                TSqlDecorations.SetHoldsSchemaIdCall(where, ctx.ItemInstance);
            }
        }
    }
}
