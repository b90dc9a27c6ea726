/*
 * Registers a top-level scope for each CREATE PROCEDURE node during full semantic analysis. Its
 * schema-qualified routine name is the single name given to the base loader, and the context's
 * factory builds the procedure symbol.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlProcedureLoader : TopLevelScopeLoader<SqlCreateProcedure, SqlSymbolLoaderContext>
{
    #region Methods

    /// <inheritdoc />
    public override int Priority => 1;

    /// <inheritdoc />
    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateProcedure node, SqlSymbolLoaderContext ctx)
    {
        // Only the schema-qualified routine name is returned, so the procedure gets exactly one
        // scope.
        return new[] { node.SchemaQualifiedRoutineName };
    }

    /// <inheritdoc />
    protected override IScopeSymbol CreateScope(SqlCreateProcedure node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The factory receives the key computed from that name together with the node and context.
        return ctx.Factory.CreateProcedure(data.Key, node, ctx);
    }
    #endregion
}
