namespace Miberia.Snow.T12ToSnow.Expressions;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Linq;

/// <summary>Renames Teradata table references for Snowflake using the configured schema and database, and marks unqualified names that only resolve in another database.</summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]

public class TdTableOrQueryFactorReplacer : TdSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, T12ToSnowReplacerContext>
{
    /// <summary>Skips CTE references and tables of system databases.</summary>
    protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context)
    {
        // The name is taken with its database qualifier, so the first dotted part is checked
        // against the system databases. For example, "db1.t" is checked as "db1".
        var tableOrQueryName = node.TableOrQuery.GetName(NameFormat.SimpleQualified);
        var nameParts = tableOrQueryName.Split('.');
        var isSystemTable = !context.SystemDatabases.Contains(nameParts[0]);

        // A name that matches a CTE is never renamed.
        return !context.CtesNames.Contains(tableOrQueryName) && isSystemTable;
    }

    /// <summary>Rebuilds the node with the new table name and copies its decorations; adds an issue when an unqualified name resolves only in another database.</summary>
    protected override SqlTableOrQueryFactor NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        var nodeReplacement = new SqlTableOrQueryFactor.Builder(node);

        TdNameProvider nameProvide = new TdNameProvider(
            ctx.CustomSchemaName,
            ctx.CustomDatabaseName,
            ctx.CustomSchemaNameFromTag,
            ctx.UseExistingNameQualification,
            ctx.DisplaceDatabaseAsSchema);

        nodeReplacement.TableOrQuery = nameProvide.GetNewName(node.TableOrQuery, ctx.IsScript);
        // Decorations are copied onto the new name so that later passes still see them.
        ctx.CurrentItem.SourceBuilder.CopyDecorations(nodeReplacement.TableOrQuery, node.TableOrQuery, true);

        var result = nodeReplacement.Build();
        if (IsResolvedFromOtherDatabases(node, ctx))
            EwiProcessor.AddEwiDecoration(result, ctx, Issues.IssueName.UnqalificatedTableAnotherDbInst, default, node.TableOrQuery.GetName(NameFormat.SimpleQualified));
        return result;
    }

    private static bool IsResolvedFromOtherDatabases(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        // Only single-part names are checked. Without a symbol resolver, the table is never
        // reported.
        if (node.TableOrQuery.Names.Count() != 1 || ctx.SymbolResolver == null)
        {
            return false;
        }

        // If the name resolves in the current database, no cross-database issue is added.
        bool isResolvedInOwnDatabase = ctx.SymbolResolver
            .GetSymbol<IDdlSymbol>(node.TableOrQuery, false) != null;
        if (isResolvedInOwnDatabase)
        {
            return false;
        }

        return ctx.SymbolResolver
            .ResolveUnboundTableAcrossDatabases(node.TableOrQuery.GetName(NameFormat.SimpleQualified)) != null;
    }
}
