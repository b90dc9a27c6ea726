using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rewrites <c>OPEN &lt;ref_cursor&gt; FOR &lt;query&gt;;</c> -- where the cursor
/// is an OUT parameter of the enclosing procedure/function -- into the
/// temporary-table statement built by <see cref="IOutParameterHelper"/>
/// for that cursor and query, replacing the statement.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPlOpenForOutCursorReplacer
    : OraSingleReplaceAstDelegate<OraPlOpenForStatement, SqlStat,
        OraToSnowContext>
{
    /// <summary>
    /// Imported with AllowDefault, so this may be null when no helper is exported. NewNode uses it
    /// without a check.
    /// </summary>
    private readonly IOutParameterHelper OutParameterHelper;

    [ImportingConstructor]
    public OraPlOpenForOutCursorReplacer(
        [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper)
    {
        OutParameterHelper = outParameterHelper;
    }

    /// <summary>
    /// Handles only the query form of FOR (Value1). The dynamic-expression form is handled by
    /// OraPlOpenForOutCursorUsingExprReplacer.
    /// </summary>
    protected override bool IsApplicable(OraPlOpenForStatement node,
        OraToSnowContext context) =>
        node.ForValue.HasValue1 &&
        node.CursorVariable.Value is ISqlName cursorName &&
        cursorName.IsOutParameter(context.SymbolResolver);

    protected override SqlStat NewNode(OraPlOpenForStatement node,
        OraToSnowContext ctx) =>
        OutParameterHelper.BuildTempTableForCursor(
            (ISqlName)node.CursorVariable.Value, node.ForValue.Value1);
}
