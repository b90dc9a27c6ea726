/*
 * Records CREATE TYPE statements that resolve to nested-table types in ctx.Types, for later
 * table-valued function checks.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.SymbolTable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraCreateTypeCollector : OraBaseAssessmentCollector<SqlCreateType>
{
    /// <summary>
    /// An empty key means this collector counts nothing and only fills ctx.Types.
    /// </summary>
    protected override string Key => string.Empty;

    protected override void Visit(SqlCreateType node, OraPreConversionAssessmentContext ctx)
    {
        // Types that do not resolve to a nested-table symbol are ignored.
        if (!ctx.SymbolResolver.IsTypeOf<OraPlNestedTableCustomTypeSymbol>(node.TypeName.GetName(),
                out var _)) return;

        ctx.Types.Add(node);
    }
}
