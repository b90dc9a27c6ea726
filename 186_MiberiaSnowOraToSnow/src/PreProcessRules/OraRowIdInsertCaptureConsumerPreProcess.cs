/*
 * Scans every equality comparison for one side that is a rowid expression. The other side, after
 * unwrapping a single inner expression, must be a name that resolves to a local variable. That
 * variable is flagged in the registry as a consumer of a captured rowid, the counterpart of the
 * capture flags set by the RETURNING rules. Nothing happens when rowid conversion is disabled.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRowIdInsertCaptureConsumerPreProcess : BaseSearchAstDelegate<SqlEql, OraPreprocessContext>
{
    private readonly OraConversionService conversionService;
    private readonly RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

    [ImportingConstructor]
    public OraRowIdInsertCaptureConsumerPreProcess(
        OraConversionService conversionService,
        RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        this.conversionService = conversionService;
        this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
    }

    protected override void Visit(SqlEql node, OraPreprocessContext ctx)
    {
        if (!this.conversionService.EnableRowIdConversion)
        {
            return;
        }

        SqlExpr? otherSide = null;
        // The left side is tested first, so when both sides are rowid expressions the right side
        // is treated as the other side.
        if (OraRowIdTransformationUtils.IsRowIdExpr(node.Left.GetSingleInnerExpr() ?? node.Left))
        {
            otherSide = node.Right;
        }
        else if (OraRowIdTransformationUtils.IsRowIdExpr(node.Right.GetSingleInnerExpr() ?? node.Right))
        {
            otherSide = node.Left;
        }

        if (otherSide is null)
        {
            return;
        }

        // Literals, calls and other non-name expressions are ignored; only a bare name, possibly
        // wrapped in a single inner expression, qualifies.
        var otherExpr = otherSide.GetSingleInnerExpr() ?? otherSide;
        if (!(otherExpr is ISqlName otherSqlName))
        {
            return;
        }

        // Only local variables are flagged; names that resolve otherwise or not at all are
        // skipped.
        var symbol = ctx.SymbolResolver?.GetSymbol<ILocalVariableSymbol>(otherSqlName);
        if (symbol is null)
        {
            return;
        }

        this.rowIdLocatorTablesRegistry.FlagRowIdInsertCaptureConsumer(symbol);
    }
}
