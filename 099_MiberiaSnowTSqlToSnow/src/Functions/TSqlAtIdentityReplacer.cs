/*
 * Rewrites the T-SQL @@IDENTITY variable into a query built by the injected read-query builder
 * from the last identity insert that the injected resolver finds. IsApplicable decides whether the
 * node is rewritten: the name must match case-insensitively, the context must be migrating to Snow
 * Scripting inside a script node, and some parent must be a routine body. When the resolver
 * returns no insert info, the original node is kept and decorated with an issue chosen from the
 * failure reason.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlAtIdentityReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
{
    /// <summary>
    /// Both dependencies are set by the importing constructor; the null! initialisers only silence
    /// nullable warnings until then.
    /// </summary>
    private readonly ITSqlIdentityReadQueryBuilder identityReadQueryBuilder = null!;
    private readonly ITSqlIdentityInsertResolver identityInsertResolver = null!;

    [ImportingConstructor]
    public TSqlAtIdentityReplacer(
        ITSqlIdentityReadQueryBuilder identityReadQueryBuilder,
        ITSqlIdentityInsertResolver identityInsertResolver)
    {
        this.identityReadQueryBuilder = identityReadQueryBuilder;
        this.identityInsertResolver = identityInsertResolver;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Default;

    protected override bool IsApplicable(TSqlAtNameExpr node, TSqlToSnowContext context)
    {
        if (!node.Name.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
            return false;
        if (!context.ShouldMigrateToSnowScript || !context.IsInsideScriptNode())
            return false;
        // Lexical scope: only fires inside a routine body.
        var routineBody = context.GetParents().FirstOrDefault(
            context,
            (_, item) => item is TSqlRoutineBody);
        return routineBody is not null;
    }

    protected override SqlExpr NewNode(TSqlAtNameExpr node, TSqlToSnowContext ctx)
    {
        var resolution = identityInsertResolver.ResolveLastIdentityInsert(ctx, false);
        // An unresolvable table and a missing identity column get their own issues; any other
        // failure reason falls back to the generic not-found issue.
        if (resolution.Info is not { } insertInfo)
            return EmitWarningAndKeepOriginal(node, ctx, resolution.FailureReason switch
            {
                TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable => IssueName.IdentityColumnLastInsertedUnresolvableTable,
                TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoIdentityColumn => IssueName.IdentityColumnLastInsertedNoIdentityColumn,
                _ => IssueName.IdentityColumnLastInsertedNotFound
            });
        return identityReadQueryBuilder.BuildAtStatementQuery(insertInfo, ctx);
    }

    /// <summary>
    /// Returns the same node instance, so the tree is unchanged apart from the added EWI.
    /// </summary>
    private SqlExpr EmitWarningAndKeepOriginal(TSqlAtNameExpr node, TSqlToSnowContext ctx, IssueName issueName)
    {
        EwiProcessor.AddEwiDecoration(node, ctx, issueName);
        return node;
    }
}
