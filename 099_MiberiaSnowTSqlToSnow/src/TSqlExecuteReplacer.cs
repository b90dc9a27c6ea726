/*
 * Handles top-level EXECUTE statements that are not calls to resolvable procedures and are not
 * inside procedural objects. ReplaceTopLevel first tries to turn a single-name EXEC string body
 * into an EXECUTE IMMEDIATE. Otherwise it keeps the node and decorates it with dynamic-SQL or
 * ObjectNotSupported issues, and it may mark the item as an invalid top-level object. EnterNodeExt
 * and AfterChildren set and clear ctx.IsInsideExec around an EXECUTE under an INSERT INTO body,
 * and ReplaceTopLevel reads that flag as one sign of nesting. Dynamic-SQL detection looks at the
 * statement's shape and asks the symbol resolver for variable types.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.SymbolTable.Extensions;
using System;
using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlExecuteReplacer
        : TopLevelUnitReplaceAstDelegate<SqlExecute, SqlExecute, TSqlToSnowContext>
    {
        private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;
        private readonly IMigrationDataService MigrationDataService;

        [ImportingConstructor]
        public TSqlExecuteReplacer(
            [Import(AllowDefault = true)] ITSqlDynamicSqlUsagesHelper tSqlDynamicSqlUsagesHelper,
            [Import(typeof(IMigrationDataService), AllowDefault = true)] IMigrationDataService migrationDataService)
        {
            TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
            MigrationDataService = migrationDataService;
        }

        protected override bool IsApplicable(SqlExecute node, TSqlToSnowContext context)
        {
            if (TSqlDecorations.IsSpExecuteSqlNestedInInsertExec(node, context.ItemInstance))
            {
                return false;
            }

            // An EXEC whose module name resolves to a known procedure symbol is declined, whatever
            // its nesting.
            if (node.ExecuteBody is TSqlExecuteBody tSqlExecuteBody)
            {
                var symbol = context.SymbolResolver.GetSymbol<IProcedureSymbol>(tSqlExecuteBody.ModuleName.Name);
                if (symbol != null)
                {
                    return false;
                }
            }

            // Every remaining node qualifies only when it sits outside a procedural object.
            return !context.IsInsideProceduralObject;
        }

        protected override bool ReplaceTopLevel(SqlExecute node, TSqlToSnowContext ctx, out SqlExecute result)
        {
            // This shortcut runs before any EWI decoration, so a rewritten EXECUTE IMMEDIATE
            // carries only the decorations copied from the source node.
            if (TryBuildParenthesizedStatementExecution(node, ctx, out result))
            {
                return true;
            }

            result = node;
            // When OriginalNode is not an ICompound, origin is null: the dynamic-usage decoration
            // can be neither read nor set, and alreadyDynamicByShape starts false.
            ICompound origin = ctx.OriginalNode as ICompound;
            var alreadyDynamicByShape = origin != null
                && Miberia.Snow.Common.Decorations.IsDynamicSqlUsage(origin, ctx.ItemInstance);
            // Nesting comes from the flag that EnterNodeExt sets or from a direct INSERT … EXEC
            // parent.
            bool isExecNested = ctx.IsInsideExec
                || ctx.Parent is TSqlInsertIntoExecute
                || ctx.Parent is TSqlInsertIntoBodyStatement;

            if (!isExecNested)
            {
                // The helper import allows a default, so the warning is skipped when the
                // composition does not provide it.
                TSqlDynamicSqlUsagesHelper?.AddWarning(result, ctx);
            }

            // The shape check is skipped when origin already carries the dynamic-usage decoration,
            // so the decoration and its EWI are not added a second time on this path.
            bool dynamicByShape = !alreadyDynamicByShape && IsDynamicSqlUsageByShape(node, ctx.SymbolResolver);
            if (dynamicByShape)
            {
                if (origin != null)
                {
                    Miberia.Snow.Common.Decorations.SetIsDynamicSqlUsage(origin, ctx.ItemInstance);
                }

                // The DynamicSqlUsage EWI goes only on top-level executions, and only when dynamic
                // analysis is not explicitly enabled.
                if (!isExecNested
                    && MigrationDataService?.EnableDynamicSqlAnalysis != true)
                {
                    EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DynamicSqlUsage);
                }

                // Setting this to true makes the else-if below skip ObjectNotSupported for a
                // top-level dynamic EXEC.
                alreadyDynamicByShape = true;
            }

            // Nested executions always get ObjectNotSupported, even when they are dynamic;
            // top-level ones get it only when they are not dynamic. For example, a top-level
            // EXEC(@sql), with @sql a varchar variable, gets DynamicSqlUsage and no
            // ObjectNotSupported, while EXEC other_proc with no string argument gets
            // ObjectNotSupported and the invalid-top-level mark.
            if (isExecNested)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ObjectNotSupported, default, "EXECUTE");
                Miberia.Snow.Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
            }
            else if (!alreadyDynamicByShape)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ObjectNotSupported, default, "EXECUTE");
                Miberia.Snow.Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
            }

            // Runs on every path that does not take the parenthesized shortcut.
            EmitResolvedDynamicSqlDiagnostics(node, result, ctx);

            return true;
        }

        /// <summary>
        /// Accepts only a string body with exactly one argument whose value is a name. A null
        /// Argument list fails the Count check, because null != 1. The name, passed through
        /// RemoveAtCharacterFromName, becomes the single-identifier body of an EXECUTE IMMEDIATE.
        /// </summary>
        private static bool TryBuildParenthesizedStatementExecution(
            SqlExecute node,
            TSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlExecute result)
        {
            // Presetting result keeps the out parameter assigned on the false path, as
            // [NotNullWhen(true)] promises.
            result = node;

            if (node.ExecuteBody is not TSqlExecuteStringBody executeBody
                || executeBody.Argument?.Count != 1
                || executeBody.Argument.First is not TSqlExecuteProcedureArg argument
                || argument.Value is not ISqlName valueName)
            {
                return false;
            }

            var procedureName = NameManipulationUtils.RemoveAtCharacterFromName(valueName);
            result = Sql.Execute(
                Sql.ExecuteImmediate(),
                Sql.ExecuteBodyName(Sql.SingleNameExpr(Sql.Ident(procedureName))));

            // Copies the source node's decorations onto the newly built node, so that annotations
            // attached earlier stay with the statement.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(result, node, true);
            return true;
        }

        private static void EmitResolvedDynamicSqlDiagnostics(
            SqlExecute node,
            SqlExecute result,
            TSqlToSnowContext ctx)
        {
            // Only nodes that implement ISqlDynamicSqlExecution get the fallback EWIs from
            // EmbeddedSqlEwiHarvester.
            if (node is not ISqlDynamicSqlExecution)
            {
                return;
            }

            EmbeddedSqlEwiHarvester.EmitPreservedBranchEwisFallback(node, result, ctx.ItemInstance);
        }

        protected override void EnterNodeExt(SqlExecute node, TSqlToSnowContext ctx)
        {
            // AfterChildren clears IsInsideExec after this node's children whenever the flag is
            // set, including a flag set by an enclosing node.
            if (ctx.Parent is TSqlInsertIntoBodyStatement)
            {
                ctx.IsInsideExec = true;
            }
        }

        protected override void AfterChildren(SqlExecute node, TSqlToSnowContext ctx)
        {
            if (!ctx.IsInsideExec)
            {
                return;
            }

            ctx.IsInsideExec = false;
        }

        /// <summary>
        /// An EXECUTE IMMEDIATE start is always dynamic. A procedure body is dynamic when it names
        /// sp_executesql. Any other body is checked through its first argument or its expression,
        /// and then through every entry of its ArgumentList.
        /// </summary>
        private static bool IsDynamicSqlUsageByShape(SqlExecute node, ISymbolResolver symbolResolver)
        {
            if (node.ExecuteStart is SqlExecuteImmediate)
            {
                return true;
            }

            return node.ExecuteBody switch
            {
                TSqlExecuteBody executeBody => IsExecuteSqlProcedure(executeBody) || IsStringArgument(executeBody, symbolResolver),
                TSqlExecuteStringBody or TSqlExecuteAtBody => IsStringArgument(node.ExecuteBody, symbolResolver),
                SqlExecuteBodyExpr exprBody => IsStringExpression(exprBody.Expr, symbolResolver),
                _ => false
            } || (node.ExecuteBody is { } executeBase
                && executeBase is not TSqlExecuteBody
                && HasStringArgument(executeBase, symbolResolver));
        }

        private static bool IsExecuteSqlProcedure(TSqlExecuteBody executeBody)
        {
            // The comparison uses the MinimalSql form of the name and ignores case, so
            // SP_ExecuteSQL also matches.
            return string.Equals(executeBody.ModuleName.Name.GetName(NameFormat.MinimalSql), "sp_executesql", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsStringArgument(SqlExecuteBody executeBody, ISymbolResolver symbolResolver)
        {
            var argument = GetExecuteArgument(executeBody);
            return argument != null && IsStringExpression(argument.Value, symbolResolver);
        }

        private static TSqlExecuteProcedureArg GetExecuteArgument(SqlExecuteBody executeBody)
        {
            // Only the first argument of a string body or an AT body is examined; every other body
            // type yields null.
            return executeBody switch
            {
                TSqlExecuteStringBody stringBody when stringBody.Argument.First is TSqlExecuteProcedureArg arg => arg,
                TSqlExecuteAtBody atBody when atBody.Argument.First is TSqlExecuteProcedureArg arg => arg,
                _ => null
            };
        }

        private static bool IsStringExpression(SqlExpr expression, ISymbolResolver symbolResolver)
        {
            // Peels off parentheses recursively, so ((@x)) is judged as @x.
            if (expression is SqlParenthesizedExpr { Expr.First: { } nested })
            {
                return IsStringExpression(nested, symbolResolver);
            }

            // Only a name whose resolved symbol has a string type counts. Any SqlLiteralExpr and
            // any SqlPlus count without checking their operands.
            bool isStringVariable = expression is ISqlName variable && IsStringVariable(variable, symbolResolver);
            bool isStringLiteral = expression is SqlLiteralExpr;
            bool isStringConcat = expression is SqlPlus;

            return isStringVariable || isStringLiteral || isStringConcat;
        }

        private static bool IsStringVariable(ISqlName variableName, ISymbolResolver symbolResolver)
        {
            // An unresolved symbol, a symbol that is not an ISqlTypeSymbol, or a missing type all
            // give false.
            var symbolKey = TSqlSymbolKeyFactory.Instance.CreateKey(variableName.GetName(NameFormat.MinimalSql));
            bool isStringVariable = symbolResolver.GetSymbol(symbolKey) is ISqlTypeSymbol { Type.Value: { } symbolType } && symbolType.IsString();
            return isStringVariable;
        }

        private static bool HasStringArgument(SqlExecuteBody executeBody, ISymbolResolver symbolResolver)
        {
            // A missing ArgumentList at either level means no arguments; the first argument that
            // is a SqlArgument with a string expression ends the loop with true.
            var arguments = executeBody.ArgumentList?.ArgumentList?.Arguments;
            if (arguments == null)
            {
                return false;
            }

            foreach (var argumentBase in arguments)
            {
                if (argumentBase is SqlArgument sqlArgument && IsStringExpression(sqlArgument.Expr, symbolResolver))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
