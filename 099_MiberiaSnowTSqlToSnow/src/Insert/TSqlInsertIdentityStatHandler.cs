/*
 * Rewrites a T-SQL INSERT, or a statement with a resolved dynamic insert target, inside a script
 * scope that uses SCOPE_IDENTITY(), into the migrated statement followed by statements that
 * capture the identity. IsApplicable decides whether the handler runs, and ReplaceNode builds the
 * output. ReplaceNode finds the statement's position in its containing scope, checks whether that
 * position is inside an open transaction, and chooses between a looked-up value capture, a live
 * value capture and a LAST_QUERY_ID() capture. Flags stored on the containing scope record which
 * capture variables are already declared, so the first capture in a scope declares a variable and
 * later ones only assign it.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.TSqlToSnow.Utils;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Insert;

/// <summary>
/// Adds a capture statement after an INSERT whose identity value is read later in the same scope
/// through SCOPE_IDENTITY(). Inside an open transaction the identity value is looked up directly;
/// otherwise the query id of the INSERT is captured with LAST_QUERY_ID().
/// </summary>
[Export(typeof(ITSqlStatHandler))]
public class TSqlInsertIdentityStatHandler : TSqlStatHandler
{
    /// <summary>
    /// All inserts in one scope share these variable names, and the per-scope declared flags keep
    /// each name to a single declaration.
    /// </summary>
    private const string ScopeIdentityQueryIdVariable = "_scope_identity_query_id";
    private const string ScopeIdentityValueVariable = "_scope_identity_value";
    private const string ScopeIdentityColumnVariable = "_scope_identity_column";

    private readonly ITSqlIdentityInsertResolver identityInsertResolver;
    private readonly ITSqlIdentityReadQueryBuilder identityReadQueryBuilder;

    [ImportingConstructor]
    public TSqlInsertIdentityStatHandler(
        ITSqlIdentityInsertResolver identityInsertResolver,
        ITSqlIdentityReadQueryBuilder identityReadQueryBuilder)
    {
        this.identityInsertResolver = identityInsertResolver;
        this.identityReadQueryBuilder = identityReadQueryBuilder;
    }

    public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
    {
        // Both conditions must hold: the item is being migrated to a Snowflake script, and the
        // node lies inside a script node.
        if (!context.ShouldMigrateToSnowScript || !context.IsInsideScriptNode())
        {
            return false;
        }

        // The pattern both rejects a null scope and binds it, and the scope must carry the
        // SCOPE_IDENTITY usage decoration.
        if (TSqlIdentityColumnHelper.FindContainingScope(context, node) is not { } scope
            || !TSqlDecorations.GetHasScopeIdentityUsage(scope, context.ItemInstance))
        {
            return false;
        }

        switch (node.Stat)
        {
            case SqlInsertStatement insertStatement:
                return IsInsertToIdentityTable(insertStatement, context) ||
                    CapturesUndefinedIdentity(node, context);
            default:
                // Any other statement qualifies only when a dynamic insert target name was
                // resolved, is not empty, and names a table with an identity column.
                return TSqlDecorations.GetResolvedDynamicInsertTableName(node, context.ItemInstance) is { } dynamicTableName and not ""
                    && identityInsertResolver.FindInsertTargetIdentityColumn(dynamicTableName, context).IdentityColumn != null;
        }
    }

    public override bool ReplaceNode(TSqlStat node, TSqlToSnowContext ctx, out SqlStat[] result)
    {
        var original = ctx.GetOriginalNode();
        var migrated = TSql.Stat(node.Stat, true);
        // A null list means the statement could not be placed in a scope; inTransaction is then
        // false and index is -1.
        var scopeStatements = LocateInScope(original, node, ctx, out var containingScope, out var index);
        var inTransaction = scopeStatements is not null
            && TSqlIdentityRetrievalHelper.RunsInsideOpenTransaction(scopeStatements, index);

        // An INSERT into a table without identity column whose identity is read later in the scope.
        if (scopeStatements is not null
            && scopeStatements[index] is TSqlStat { Stat: SqlInsertStatement guardedInsert }
            && !IsInsertToIdentityTable(guardedInsert, ctx)
            && identityInsertResolver.CapturesUndefinedIdentityInsert(scopeStatements, index, ctx))
        {
            // If the target name cannot be extracted, the INSERT is emitted on its own with no
            // capture.
            result = new[] { migrated };

            // With a known target table the identity value is looked up at run time.
            if (node.Stat is SqlInsertStatement sourceInsert
                && TSqlIdentityColumnHelper.TryExtractTargetName(sourceInsert) is { } sourceTarget
                && sourceTarget.Names.Any())
            {
                var result2 = new List<SqlStat> { migrated };
                result2.AddRange(BuildLookedUpValueCapture(containingScope, sourceTarget, inTransaction, ctx));
                result = result2.ToArray();
                // Marks the scope statement itself, not the migrated copy, so later processing can
                // see that its identity is looked up at run time.
                TSqlDecorations.SetIdentityCapturedAtRunTime(scopeStatements[index], ctx.ItemInstance);
            }

            return true;
        }

        TSqlIdentityRetrievalHelper.IdentityInsertFailureReason failure;
        SqlStat captureStatement;

        // The live value capture is used only when the statement is inside a transaction and the
        // resolver succeeds. When the resolver fails, or outside a transaction, the query id
        // capture is used.
        if (inTransaction && identityInsertResolver.TryResolveIdentityInsert(
                node, ctx, generatedInsideTransaction: true, out var info, out failure))
        {
            captureStatement = BuildValueCapture(containingScope, info, ctx);
        }
        else
        {
            captureStatement = BuildQueryIdCapture(containingScope, ctx);
        }

        result = new[] { migrated, captureStatement };
        return true;
    }

    /// <summary>
    /// Finds the scope that contains the original statement, returns its statement list and the
    /// index of the statement in it; the node itself is searched when the original is not found.
    /// </summary>
    private static IList<ISqlStatement>? LocateInScope(
        Zenletia.Common.AST.IAst original, TSqlStat node, TSqlToSnowContext ctx, out ISqlCompound? containingScope, out int index)
    {
        containingScope = TSqlIdentityColumnHelper.FindContainingScope(ctx, original);
        var statements = TSqlIdentityRetrievalHelper.StatementsOf(containingScope);
        index = -1;
        if (statements is null)
        {
            return null;
        }

        // The original node is searched first; the rewritten node is a fallback for when the
        // original is not in the list.
        index = TSqlIdentityRetrievalHelper.IndexOfStatement(statements, original);
        if (index < 0)
        {
            index = TSqlIdentityRetrievalHelper.IndexOfStatement(statements, node);
        }

        // An index below zero yields null, so callers never index the list with -1.
        return index < 0 ? null : statements;
    }

    /// <summary>
    /// Declares the local variable on its first assignment and assigns it afterwards.
    /// </summary>
    private static SqlStat DeclareOrAssign(string variable, SqlTypeAlias type, SqlExpr value, bool alreadyDeclared)
    {
        // For example, the first insert in a scope emits DECLARE _scope_identity_query_id VARCHAR
        // := LAST_QUERY_ID(), and a second insert emits only the assignment.
        if (alreadyDeclared)
        {
            return TSql.Stat(Sf.AssignStat(Sql.SimpleName(variable), value), true);
        }

        var declare = Sql.LocalVariableDeclare(
            Sql.NameList(new SqlName[] { Sql.SimpleName(variable) }),
            Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(type))),
            Sql.LocalVariableAssignExpression(Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)), value));
        return TSql.Stat(Sf.InlineDeclaration(declare), true);
    }

    /// <summary>
    /// True when the resolver reports that this INSERT captures an identity that is read later in
    /// its scope.
    /// </summary>
    private bool CapturesUndefinedIdentity(TSqlStat node, TSqlToSnowContext ctx)
    {
        // The node serves as both the original and the fallback because no original node is taken
        // from the context here.
        var scopeStatements = LocateInScope(node, node, ctx, out var _, out var index);
        return scopeStatements is not null
            && identityInsertResolver.CapturesUndefinedIdentityInsert(scopeStatements, index, ctx);
    }

    private List<SqlStat> BuildLookedUpValueCapture(
        ISqlCompound? containingScope, SqlName convertedTarget, bool insideTransaction, TSqlToSnowContext ctx)
    {
        var captures = new List<SqlStat>();

        // Outside a transaction the query id of the INSERT is captured as well.
        if (!insideTransaction)
        {
            captures.Add(BuildQueryIdCapture(containingScope, ctx));
        }

        // When containingScope is null there is nowhere to record the flag, so each capture
        // declares the variable again.
        var columnDeclared = containingScope is not null && TSqlDecorations.GetScopeIdentityColumnDeclared(containingScope, ctx.ItemInstance);
        captures.Add(DeclareOrAssign(ScopeIdentityColumnVariable, SqlTypeAlias.Varchar, identityReadQueryBuilder.BuildIdentityColumnLookup(convertedTarget), columnDeclared));
        if (containingScope is not null)
        {
            TSqlDecorations.SetScopeIdentityColumnDeclared(containingScope, ctx.ItemInstance);
        }

        var valueDeclared = containingScope is not null && TSqlDecorations.GetScopeIdentityValueDeclared(containingScope, ctx.ItemInstance);
        // The value is reset to NULL before the guarded lookup, so a failed column lookup leaves
        // NULL rather than a value left over from an earlier insert.
        captures.Add(DeclareOrAssign(ScopeIdentityValueVariable, SqlTypeAlias.Number, Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null)), valueDeclared));
        if (containingScope is not null)
        {
            TSqlDecorations.SetScopeIdentityValueDeclared(containingScope, ctx.ItemInstance);
        }

        // The lookup runs only when an identity column name was found for the target.
        var guard = Sql.NullPredicate(Sql.SingleNameExpr(ScopeIdentityColumnVariable), Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
        var assignLookup = TSql.Stat(Sf.AssignStat(
            Sql.SimpleName(ScopeIdentityValueVariable),
            identityReadQueryBuilder.BuildLookedUpIdentityMaxQuery(convertedTarget, timeTravel: !insideTransaction, ctx)), true);
        captures.Add(TSql.Stat(Sf.IfStatement(guard, Sequence.Create<ISqlStatement>(assignLookup)), true));

        return captures;
    }

    private SqlStat BuildValueCapture(ISqlCompound? containingScope, TSqlIdentityRetrievalHelper.IdentityInsertInfo info, TSqlToSnowContext ctx)
    {
        // The flag is read before it is set, so the first capture in the scope declares the
        // variable.
        var expr = identityReadQueryBuilder.BuildLiveIdentityMaxQuery(info, ctx);
        var alreadyDeclared = containingScope is not null && TSqlDecorations.GetScopeIdentityValueDeclared(containingScope, ctx.ItemInstance);
        if (containingScope is not null)
        {
            TSqlDecorations.SetScopeIdentityValueDeclared(containingScope, ctx.ItemInstance);
        }

        return DeclareOrAssign(ScopeIdentityValueVariable, SqlTypeAlias.Number, expr, alreadyDeclared);
    }

    private SqlStat BuildQueryIdCapture(ISqlCompound? containingScope, TSqlToSnowContext ctx)
    {
        // The flag must be read before SetScopeIdentityQueryIdDeclared. Reversing these steps
        // would make the first capture assign a variable that was never declared.
        var alreadyDeclared = containingScope is not null && TSqlDecorations.GetScopeIdentityQueryIdDeclared(containingScope, ctx.ItemInstance);
        var lastQueryId = Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), Sql.ArgumentList(new List<SqlArgumentBase>()));
        if (containingScope is not null)
        {
            TSqlDecorations.SetScopeIdentityQueryIdDeclared(containingScope, ctx.ItemInstance);
        }

        return DeclareOrAssign(ScopeIdentityQueryIdVariable, SqlTypeAlias.Varchar, lastQueryId, alreadyDeclared);
    }

    private bool IsInsertToIdentityTable(SqlInsertStatement insert, TSqlToSnowContext ctx)
    {
        // An INSERT whose table name cannot be extracted never counts as targeting an identity
        // table.
        var tableName = TSqlIdentityColumnHelper.TryExtractTableName(insert);
        if (tableName == null)
        {
            return false;
        }

        var result = identityInsertResolver.FindInsertTargetIdentityColumn(tableName, ctx);
        return result.IdentityColumn != null;
    }
}
