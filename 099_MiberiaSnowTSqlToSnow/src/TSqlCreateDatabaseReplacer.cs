/*
 * Rewrites a CREATE DATABASE into the standard create-database form with IF NOT EXISTS always set.
 * ReplaceTopLevel puts the optional object tag comment first, then the source options in their
 * original order. It names the database through BindDatabaseName, which registers the source name
 * with the registry's scope for the current source item and uses that scope's token when one is
 * found. The snapshot subclass reuses BindDatabaseName for both of its names.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.BindableDatabase;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.Common.Replacers;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreateDatabaseReplacer
    : BaseTopLevelReplaceAstDelegate<SqlCreateDatabase, SqlCreateDatabase, TSqlToSnowContext>
{
    /// <summary>
    /// Supplied through the MEF importing constructor; it gives out scopes per source item.
    /// </summary>
    private readonly IBindableDatabaseRegistry bindableDatabaseRegistry;

    [ImportingConstructor]
    public TSqlCreateDatabaseReplacer(IBindableDatabaseRegistry bindableDatabaseRegistry)
    {
        this.bindableDatabaseRegistry = bindableDatabaseRegistry;
    }

    /// <summary>
    /// Uses the default PriorityLevel value, whereas the snapshot subclass overrides it with
    /// TopLevelStatement.
    /// </summary>
    public override PriorityLevel SCPriority => default;

    protected override bool ReplaceTopLevel(SqlCreateDatabase node, TSqlToSnowContext ctx, out SqlCreateDatabase result)
    {
        var taggingClause = ObjectTaggingProvider.GetObjectTagComment(ctx);
        var clauses = new List<ISqlDdlOption>();

        if (taggingClause != null)
        {
            clauses.Add(taggingClause);
        }

        clauses.AddRange(node.Options);

        result = Sf.CreateStandardDatabase(
            BindDatabaseName(node.Name, ctx),
            orReplace: null,
            transient: null,
            ifNotExists: Sql.IfNotExists(true),
            options: clauses
        );
        
        return true;
    }

    /// <summary>
    /// Register runs before TryGetToken, so a name seen for the first time is known to the scope
    /// before the lookup. If there is no scope for the current source, or no token, the original
    /// SqlName is returned unchanged. Otherwise a simple name made from the token replaces it.
    /// </summary>
    protected SqlName BindDatabaseName(SqlName name, TSqlToSnowContext ctx)
    {
        var scoped = bindableDatabaseRegistry.ForSqlConversionOnly(ctx.CurrentItem.Source);
        var sourceName = name.GetName();
        scoped?.Register(sourceName);

        return scoped is not null
            && scoped.TryGetToken(sourceName, out var token)
            ? Sql.SimpleName(token)
            : name;
    }
}
