using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rewrites <c>OPEN &lt;ref_cursor&gt; FOR &lt;expr&gt; [USING ...];</c>
/// -- where the cursor is an OUT parameter of the enclosing procedure/function
/// -- into <c>EXECUTE IMMEDIATE &lt;expr&gt; [USING ...];</c> followed by the
/// statement built by <see cref="IOutParameterHelper"/> that captures the
/// last query's result into a temporary table for the cursor.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraPlOpenForOutCursorUsingExprReplacer
    : OraMultiReplaceAstDelegate<OraStat, SqlStat, OraToSnowContext>
{
    private readonly IOutParameterHelper OutParameterHelper;

    [ImportingConstructor]
    public OraPlOpenForOutCursorUsingExprReplacer(
        [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper)
    {
        OutParameterHelper = outParameterHelper;
    }

    /// <summary>
    /// Matches on the statement wrapper rather than on the OPEN itself, because one statement has
    /// to be replaced by two.
    /// </summary>
    protected override bool IsApplicable(OraStat node,
        OraToSnowContext context) =>
        node.Stat is OraPlOpenForStatement openFor &&
        openFor.ForValue.HasValue2 &&
        openFor.CursorVariable.Value is ISqlName cursorName &&
        cursorName.IsOutParameter(context.SymbolResolver);

    protected override SqlStat[] NewNodes(OraStat node, OraToSnowContext ctx)
    {
        var openFor = (OraPlOpenForStatement)node.Stat;
        var cursorName = (ISqlName)openFor.CursorVariable.Value;
        // Imported with AllowDefault, so the helper may be null here.
        var tempTable = OutParameterHelper.BuildTempTableForLastQuery(cursorName);

        // The order matters. The temporary table captures the last query's result, so EXECUTE
        // IMMEDIATE must run first.
        return [
            GenerateExecute(openFor, ctx),
            Sf.Stat(tempTable, true) ];
    }

    private SqlStat GenerateExecute(OraPlOpenForStatement node,
        OraToSnowContext ctx)
    {
        var start = Sql.ExecuteImmediate();

        var options = new List<SqlExecuteBodyOption>();
        // USING is added only when the source had one. An OPEN without USING gets an empty option
        // list.
        if (node.UsingClause.HasValue)
        {
            options.Add(Sql.ExecuteBodyUsing(node.UsingClause.Value));
        }

        var body = Sql.ExecuteBodyExpr(node.ForValue.Value2, options);

        return Sf.Stat(Sql.Execute(start, body),
            true);
    }
}
