/*
 * Symbol factory for BigQuery that uses the BigQuery key factory and type analyzer. A CREATE
 * FUNCTION that returns a table becomes an inline table-valued function, built from the parameter
 * names and the context's current top-level name and schema. Every other function goes to the base
 * factory.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.BQ.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.BQ.SymbolTable;

public class BqSymbolFactory : SqlSymbolFactory
{
    public override SqlSymbolKeyFactory KeyFactory => BqSymbolKeyFactory.Instance;

    protected override SqlTypeAnalyzer TypeAnalyzer => BQTypeAnalyzer.Instance;

    public override IFunctionSymbol CreateFunction(ISymbolKey key, SqlCreateFunction node, SqlSymbolLoaderContext ctx)
    {
        if (!IsTableFunction(node))
            return base.CreateFunction(key, node, ctx);

        var inputSchema = GetParameterNames(node);

        return new InlineTableValuedFunction(key, ctx.CurrentTopLevelName, ctx.CurrentTopLevelSchema, inputSchema);
    }

    private bool IsTableFunction(SqlCreateFunction node)
    {
        // A function counts as table-valued when its RETURNS clause is a BigQuery table return. It
        // also counts when there is no RETURNS clause at all and the node carries a table-start
        // option.
        return node.ReturnsClause.Value?.ReturnsType is BQReturnsTable ||
            (!node.ReturnsClause.HasValue && HasOption<BQTableStartOption>(node));
    }
}
