/*
 * When a CREATE PROCEDURE is a duplicate scope for the current item instance, finds the procedure
 * symbol already registered for that name. If that symbol claims it sends no result set, the claim
 * is cleared and the revision persisted. ResolveRegisteredProcedure first tries the full name,
 * built by the configuration from the current top-level database and schema. If that lookup is
 * empty or finds nothing, it falls back to the name as written in simple-qualified form.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;

namespace Miberia.Transact.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TSqlDuplicateProcedureLoader : SearchAstDelegate<SqlCreateProcedure, TSqlSymbolLoaderContext>
{
    private readonly Miberia.AnsiSql.SymbolTable.IObjectNameConfiguration configuration;

    [ImportingConstructor]
    public TSqlDuplicateProcedureLoader(Miberia.AnsiSql.SymbolTable.IObjectNameConfiguration configuration)
    {
        this.configuration = configuration;
    }

    public override int Priority => 0;

    protected override void Visit(SqlCreateProcedure node, TSqlSymbolLoaderContext ctx)
    {
        if (!node.IsDuplicateScope(ctx.ItemInstance))
            return;

        var procedure = ResolveRegisteredProcedure(node.SchemaQualifiedRoutineName, ctx);
        // Acts only when a procedure was found and its flag is still true, so an unresolved
        // procedure or one already cleared is left alone.
        if (procedure is not { IsKnownToSendNoResultSet: true })
            return;

        procedure.IsKnownToSendNoResultSet = false;
        ctx.SymbolTableLoader.PersistRevision(procedure);
    }

    private TSqlProcedureSymbol? ResolveRegisteredProcedure(ISqlName procedureName, TSqlSymbolLoaderContext ctx)
    {
        var names = configuration.GetObjectNames(
            procedureName,
            ctx.CurrentTopLevelDatabase,
            ctx.CurrentTopLevelSchema,
            true);
        // Count - 1 takes the last, most complete name, which requires GetObjectNames to return at
        // least one entry.
        var fullName = names[names.Count - 1];

        // A null or empty full name skips this lookup and goes straight to the fallback.
        if (!string.IsNullOrEmpty(fullName) &&
            ctx.SymbolResolver.GetAnyOverload<TSqlProcedureSymbol>(fullName) is { } symbol)
            return symbol;

        // The fallback can also return null, which Visit treats as nothing to update.
        return ctx.SymbolResolver.GetAnyOverload<TSqlProcedureSymbol>(procedureName.GetName(NameFormat.SimpleQualified));
    }
}
