/*
 * Opens symbol scopes for database-qualified CREATE FUNCTION statements. On entry it pushes onto a
 * context stack the number of scopes it opened, which is zero, one or two. On exit it pops that
 * count and closes exactly that many scopes on the symbol resolver. Because a function that opened
 * nothing pushes zero, entries and exits stay paired.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules.CreateStatementsPreprocess;

/// <summary>
/// Opens the database and schema scopes of database-qualified CREATE FUNCTION statements when
/// they are entered and closes the opened scopes when they are exited.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlFunctionDatabaseScopePreprocess : BaseSearchAstDelegate<SqlCreateFunction, TSqlPreProcessContext>
{
    /// <summary>
    /// A key of database, schema and name has three parts, and when both scopes open the count
    /// returned is 3 - 1 = 2.
    /// </summary>
    private const int DatabaseSchemaAndNameKeyCount = 3;

    public override PriorityLevel SCPriority => PriorityLevel.Critical;

    protected override void EnterNodeLogic(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        ctx.FunctionDatabaseScopeOpenCounts.Push(OpenDatabaseAndSchemaScopes(node, ctx));
        base.EnterNodeLogic(node, ctx);
    }

    protected override void ExitNode(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        if (ctx.FunctionDatabaseScopeOpenCounts.TryPop(out var openedScopeCount))
        {
            for (var index = 0; index < openedScopeCount; index++)
            {
                ctx.SymbolResolver.CloseScope();
            }
        }

        base.ExitNode(node, ctx);
    }

    private static int OpenDatabaseAndSchemaScopes(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
        // Nothing is opened, and zero is returned, when the context does not request scope
        // opening, the node is an error, there is no resolver, or the scope key is not a
        // three-part qualified key whose pruned form is still qualified.
        if (!ctx.OpensFunctionDatabaseScope
            || node.IsError
            || ctx.SymbolResolver == null
            || node.GetScopeKey(ctx.ItemInstance) is not IQualifiedSymbolKey functionKey
            || functionKey.KeyCount != DatabaseSchemaAndNameKeyCount
            || functionKey.PruneParent() is not IQualifiedSymbolKey databaseQualifiedKey)
        {
            return 0;
        }

        // functionKey.ParentKey is opened first. If that fails nothing is counted; if only it
        // succeeds the count is 1, so the exit closes just that one scope.
        var databaseScopeOpened = ctx.SymbolResolver.OpenScope(functionKey.ParentKey);
        if (!databaseScopeOpened)
        {
            return 0;
        }

        var schemaScopeOpened = ctx.SymbolResolver.OpenScope(databaseQualifiedKey.ParentKey);
        return schemaScopeOpened ? DatabaseSchemaAndNameKeyCount - 1 : 1;
    }
}
