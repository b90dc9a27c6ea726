/*
 * Preprocesses each T-SQL batch node during the tree walk. Before the children are visited, it
 * opens a result-set scope, records sp_executesql arguments whose strings can be resolved
 * statically, and tags the first sp_executesql whose text comes from a declared string literal. It
 * also marks a lone dynamic SQL execute and indexes local declarations and variable facts as
 * decorations. It then decides whether the batch must become an anonymous block, setting that on
 * both the node and the shared context. AfterChildren handles GOTO labels, and Visit records
 * result-set counts and outermost row source facts before popping the scope that BeforeChildren
 * pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Preprocesses T-SQL batches: records static dynamic SQL text, indexes
    /// batch declarations and decides whether the batch needs an anonymous block.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlBatchPreprocess : BaseSearchAstDelegate<TSqlsBatch, TSqlPreProcessContext>
    {
        /// <summary>
        /// Catalog mapper injected through the constructor and used only when asking the shared
        /// helper whether a batch needs an anonymous block.
        /// </summary>
        private readonly ISystemCatalogMapper systemCatalogMapper;

        [ImportingConstructor]
        public TSqlBatchPreprocess(ISystemCatalogMapper systemCatalogMapper)
        {
            this.systemCatalogMapper = systemCatalogMapper;
        }

        protected override void BeforeChildren(TSqlsBatch node, TSqlPreProcessContext ctx)
        {
            // Paired with the pop at the end of Visit, so each batch, nested ones included, counts
            // its result sets in its own scope.
            ctx.PushBatchResultSetScope();
            if (IsOutermostBatch(node, ctx))
            {
                // Only outermost batches reset the table variable names.
                ctx.TableVariableNames.Clear();
            }
            // Acts only when the context is tracking GOTO jumps for a routine; otherwise the
            // null-conditional skips it.
            ctx.RoutineGotoJumps?.RecordNestedBatch();
            RecordStaticSpExecuteSqlArguments(node.Statements, ctx);
            // Looks up the batch in the source tree this node came from; when there is none, the
            // transformed statements serve as their own source in the next call.
            TSqlsBatch sourceBatch = OriginNodeLocator.FindOriginCounterpart(node, ctx.CurrentItem.SourceBuilder, ctx.CurrentFileLocator)
                as TSqlsBatch;
            // Literals are gathered from the source statements, but the decorations land on the
            // transformed ones.
            MarkStaticSpExecuteSqlText(node.Statements, sourceBatch?.Statements ?? node.Statements, ctx);
            MarkStandaloneDynamicSqlExecute(node.Statements, ctx);
            IndexBatchDeclarations(node, ctx);

            // Marks nothing unless migrating to Snow Script and the statements call for a block;
            // NeedsAnonymousBlock is not reset to false here.
            if (!ctx.ShouldMigrateToSnowScript || !IsAnonymousBlockNeeded(node.Statements, ctx))
            {
                return;
            }
            Decorations.SetAnonymousBlockNeeded(node, ctx.ItemInstance);
            // Read in Visit to decide whether result-set counts and row source facts are recorded.
            ctx.NeedsAnonymousBlock = true;
        }

        /// <summary>
        /// A batch is outermost when no ancestor other than itself is a batch; the batch is passed
        /// into Any as state for the predicate.
        /// </summary>
        private static bool IsOutermostBatch(TSqlsBatch batch, TSqlPreProcessContext context)
        {
            ArrayList<Compound>.Array ancestors = context.GetParents();
            return !ancestors.Any(batch, (TSqlsBatch current, Compound parent)
                => parent is TSqlsBatch && !ReferenceEquals(parent, current));
        }

        /// <summary>
        /// Walks every descendant once. It feeds the optional collectors and gathers declarations,
        /// sp_executesql executes and WAITFOR statements. It then decorates those executes and
        /// waits with the name-to-declaration map, and decorates the batch with the collectors'
        /// results.
        /// </summary>
        private static void IndexBatchDeclarations(TSqlsBatch batch, TSqlPreProcessContext context)
        {
            // Keys are lower-canonical names without a leading '@' or ':', compared
            // case-insensitively, so @Sql and sql share one entry.
            Dictionary<string, TSqlLocalVariableDeclare> declarations =
                new Dictionary<string, TSqlLocalVariableDeclare>(StringComparer.OrdinalIgnoreCase);
            List<SqlExecute> dynamicSqlExecutes = [];
            List<TSqlWaitFor> waitFors = [];
            TSqlDynamicSqlDropIndexRecognizer.NonExecutionReadCollector? dropIndexReadCollector = null;
            TSqlUntrackedVariableWriteCollector? untrackedWriteCollector = null;
            TSqlStatementVariableParameterCollector? statementVariableCollector = null;
            List<TSqlLocalVariableDeclare>? dynamicSqlDeclarations = null;
            // Outermost batches get the three collectors, and nested batches get only the
            // declaration list, so exactly one of the two groups is non-null.
            if (IsOutermostBatch(batch, context))
            {
                dropIndexReadCollector = new TSqlDynamicSqlDropIndexRecognizer.NonExecutionReadCollector();
                untrackedWriteCollector = new TSqlUntrackedVariableWriteCollector();
                statementVariableCollector = new TSqlStatementVariableParameterCollector();
            }
            else
            {
                // Inner batches keep the list of their own local declarations.
                dynamicSqlDeclarations = [];
            }

            foreach (IAst ast in batch.Descendants(false))
            {
                dropIndexReadCollector?.Observe(ast);
                untrackedWriteCollector?.Observe(ast);
                statementVariableCollector?.Observe(ast);

                if (ast is TSqlsStat statement
                    && statement.Statement is TSqlDropIndex)
                {
                    // DROP INDEX statements record source facts wherever they appear among the
                    // descendants.
                    TSqlDynamicSqlDropIndexRecognizer.RecordSourceFacts(statement, context.ItemInstance);
                }

                if (ast is TSqlLocalVariableDeclare declaration)
                {
                    dynamicSqlDeclarations?.Add(declaration);
                    // Only the first declared name is keyed. TryAdd keeps the earliest declaration
                    // for a repeated name, so with two DECLARE @x the first one wins.
                    string name = declaration.VariablesNames.Names.First
                        .GetName(NameFormat.LowerCanonical)
                        .TrimStart('@', ':');
                    declarations.TryAdd(name, declaration);
                }
                else if (ast is SqlExecute sqlExecute
                    && sqlExecute.ExecuteBody is TSqlExecuteSpExecSqlBody)
                {
                    dynamicSqlExecutes.Add(sqlExecute);
                }
                else if (ast is TSqlWaitFor waitFor)
                {
                    waitFors.Add(waitFor);
                }
            }

            // The map is complete before any execute or wait is decorated, so declarations that
            // appear after a call are included too.
            foreach (SqlExecute execute in dynamicSqlExecutes)
            {
                TSqlDecorations.SetSpExecuteSqlOuterDeclarations(execute, context.ItemInstance, declarations);
            }
            foreach (TSqlWaitFor waitFor in waitFors)
            {
                TSqlDecorations.SetWaitForBatchDeclarations(waitFor, context.ItemInstance, declarations);
            }
            if (dynamicSqlDeclarations != null)
            {
                TSqlDecorations.SetDynamicSqlStringDeclarations(
                    batch, context.ItemInstance, dynamicSqlDeclarations);
            }
            if (dropIndexReadCollector != null)
            {
                // Finish also returns the write exclusions, which are stored as a separate
                // decoration on the batch.
                TSqlDecorations.SetNonExecutionVariableReads(
                    batch, context.ItemInstance, dropIndexReadCollector.Finish(out var dropIndexWriteExclusions));
                TSqlDecorations.SetVariableReadsOutsideOwnAssignments(
                    batch, context.ItemInstance, dropIndexWriteExclusions);
            }
            if (untrackedWriteCollector != null)
            {
                TSqlDecorations.SetUntrackedWriteVariables(
                    batch, context.ItemInstance, untrackedWriteCollector.Finish());
            }
            if (statementVariableCollector != null)
            {
                TSqlDecorations.SetStatementVariableParameterDefinitions(
                    batch, context.ItemInstance, statementVariableCollector.Finish());
            }
            else
            {
                // Inner batches consume the definitions captured by the owning batch.
                TSqlsBatch? owningBatch = TSqlParameterizedSpExecuteSqlScope
                    .OutermostBatch(context.GetParents());
                // With no outer batch among the parents, overwritten values are not marked.
                if (owningBatch != null)
                {
                    TSqlStatementVariableParameterCollector.MarkOverwrittenValues(
                        batch,
                        TSqlDecorations.GetStatementVariableParameterDefinitions(
                            owningBatch, context.ItemInstance),
                        context.ItemInstance);
                }
            }
        }

        /// <summary>
        /// Walks statements in order, keeping a map of string values known along straight-line
        /// code. Each sp_executesql is decorated from what was known before it, and then the
        /// statement is observed so its effects apply to later statements. A statement that is not
        /// a plain T-SQL statement clears the map, so values never flow across it.
        /// </summary>
        private static void RecordStaticSpExecuteSqlArguments(
            Sequence<IScriptStat> statements,
            TSqlPreProcessContext context)
        {
            Dictionary<string, string> knownStrings = TSqlStraightLineStringTracker.Create();
            foreach (IScriptStat statement in statements)
            {
                if (statement is not TSqlsStat tsqlStatement)
                {
                    knownStrings.Clear();
                    continue;
                }
                if (tsqlStatement.Statement is SqlExecute execute
                    && execute.ExecuteBody is TSqlExecuteSpExecSqlBody body)
                {
                    DecorateStaticArguments(execute, body, knownStrings, context);
                }
                // Observing after decorating keeps a statement's own assignments from resolving
                // its own arguments.
                TSqlStraightLineStringTracker.Observe(
                    tsqlStatement.Statement, knownStrings, context.CurrentFileLocator);
            }
        }

        private static void DecorateStaticArguments(
            SqlExecute execute,
            TSqlExecuteSpExecSqlBody body,
            IReadOnlyDictionary<string, string> knownStrings,
            TSqlPreProcessContext context)
        {
            // Argument 0 of sp_executesql is the statement text and argument 1 the parameter
            // definition list. Each is decorated on its own, only when present and resolvable.
            if (body.Parameters.Count > 0
                && body.Parameters[0] is TSqlExecuteProcedureArg sqlArgument
                && TSqlStraightLineStringTracker.TryResolve(
                    sqlArgument.Value, knownStrings, context.CurrentFileLocator, out string sqlText))
            {
                TSqlDecorations.SetStaticSpExecuteSqlText(execute, sqlText, context.ItemInstance);
            }
            if (body.Parameters.Count > 1
                && body.Parameters[1] is TSqlExecuteProcedureArg parametersArgument
                && TSqlStraightLineStringTracker.TryResolve(
                    parametersArgument.Value, knownStrings, context.CurrentFileLocator, out string parameters))
            {
                TSqlDecorations.SetStaticSpExecuteSqlParameters(execute, parameters, context.ItemInstance);
            }
        }

        /// <summary>
        /// Reclassifies the batch when a GOTO label was seen while its children were visited.
        /// </summary>
        protected override void AfterChildren(TSqlsBatch node, TSqlPreProcessContext ctx)
        {
            if (ctx.HasGotoLabel)
            {
                AssessmentDecorations.SetCodeUnitCategory(node, ctx.ItemInstance, "ANONYMOUS BLOCK");
                TSqlDecorations.SetIsInsideBatchWithGotoLabel(node, ctx.ItemInstance);
            }

            // Cleared whether or not it was set, so the next batch starts without the flag.
            ctx.ClearHasGotoLabel();
            base.AfterChildren(node, ctx);
        }

        protected override void Visit(TSqlsBatch node, TSqlPreProcessContext ctx)
        {
            if (ctx.NeedsAnonymousBlock)
            {
                // The count belongs to the scope pushed in BeforeChildren, so this must run before
                // the pop below.
                TSqlDecorations.MarkProcedureResultsetCount(node, ctx.ItemInstance, ctx.BlockResultSetCount);
                if (TSqlDecorations.WasFileAnalyzedForDynamicSql(ctx) && IsOutermostBatch(node, ctx))
                {
                    // Row source facts are computed once, at the outermost batch.
                    TSqlDecorations.SetRoutineRowSourceFacts(
                        node,
                        ctx.ItemInstance,
                        TSqlRoutineRowSourceCensus.ComputeBatchFacts(node, ctx.ItemInstance));
                }
            }
            ctx.PopBatchResultSetScope();
        }

        /// <summary>
        /// Returns true on the first reason found. The shared helper is checked first, then each
        /// direct statement against the dynamic SQL rule and the lowerable INSERT ... EXEC rule.
        /// Statements nested deeper are not inspected here.
        /// </summary>
        private bool IsAnonymousBlockNeeded(Sequence<IScriptStat> statements, TSqlPreProcessContext ctx)
        {
            if (TSqlAnonymousBlockNeedHelper.IsNeeded(statements, ctx.SymbolResolver, systemCatalogMapper))
            {
                return true;
            }
            foreach (IScriptTopLevelElement element in statements
                .OfType<TSqlsStat>()
                .Select(stat => stat.Statement))
            {
                // sp_executesql with more than two arguments, or a dynamic SQL
                // execution in a batch of several statements, needs the block.
                if (TSqlDecorations.WasFileAnalyzedForDynamicSql(ctx)
                    && ((element is SqlExecute execute
                            && execute.ExecuteBody is TSqlExecuteSpExecSqlBody spExecBody
                            && spExecBody.Parameters is { Count: > 2 })
                        || (statements.Count > 1
                            && element is ISqlDynamicSqlExecution dynamicExecution
                            && dynamicExecution.GetDynamicSqlExpression() != null)))
                {
                    return true;
                }

                // INSERT ... EXEC needs the block when it can be lowered at top level.
                if (element is SqlInsertStatement
                    {
                        Body: TSqlInsertBodyStatement
                        {
                            IntoBody: TSqlInsertIntoBodyStatement
                            {
                                InsertBody.HasValue: true,
                                InsertBody.Value: TSqlInsertIntoExecute intoExecute
                            }
                        }
                    }
                    && TSqlDecorations.CanLowerTopLevelInsertExecute(intoExecute, ctx))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Marks the dynamic SQL execute (string or AT form) of a batch whose
        /// only statement it is, when the file was analyzed for dynamic SQL.
        /// </summary>
        private static void MarkStandaloneDynamicSqlExecute(
            Sequence<IScriptStat> statements,
            TSqlPreProcessContext context)
        {
            bool analyzedForDynamicSql = TSqlDecorations.WasFileAnalyzedForDynamicSql(context);

            // A batch of two statements returns here even when one of them is EXEC(@sql).
            if (!analyzedForDynamicSql
                || statements.Count != 1
                || statements[0] is not TSqlsStat { Statement: SqlExecute { ExecuteBody:
                    TSqlExecuteStringBody or TSqlExecuteAtBody } execute })
            {
                return;
            }

            TSqlDecorations.MarkStandaloneDynamicSqlExecute(execute, context.ItemInstance);
        }

        /// <summary>
        /// Declared string literals are gathered from the source statements up to the first
        /// sp_executesql; the first sp_executesql call of the transformed statements is then
        /// tagged when its first argument names such a variable.
        /// </summary>
        private static void MarkStaticSpExecuteSqlText(
            Sequence<IScriptStat> statements,
            Sequence<IScriptStat> sourceStatements,
            TSqlPreProcessContext context)
        {
            // Keyed by normalized name, matching the lookup in the second loop below.
            Dictionary<string, string> knownStrings = new Dictionary<string, string>(
                StringComparer.OrdinalIgnoreCase);
            foreach (IScriptStat sourceStatement in sourceStatements)
            {
                if (sourceStatement is not TSqlsStat { Statement: { } sourceNode })
                {
                    // Statements other than plain T-SQL statements invalidate
                    // the strings known so far.
                    knownStrings.Clear();
                    continue;
                }

                if (sourceNode is SqlDeclareStatement declareStatement)
                {
                    foreach (TSqlLocalVariableDeclare declaration in
                        declareStatement.DescendentCompounds(false).OfType<TSqlLocalVariableDeclare>())
                    {
                        // Only single-variable declarations initialized with a string literal
                        // count. DECLARE @a, @b or DECLARE @s = @t is skipped without clearing the
                        // map.
                        if (declaration.VariablesNames.Names.Count != 1
                            || declaration.AssignExpression is not
                                { HasValue: true, Value.Value: SqlExpr value }
                            || !TSqlStringLiteral.TryGetValue(value, out string? literal))
                        {
                            continue;
                        }

                        string variableName = NormalizeVariableName(declaration.VariablesNames.Names[0]);
                        knownStrings[variableName] = literal;
                        // Also record the underscore-prefixed alias of the variable.
                        knownStrings["_" + variableName] = literal;
                    }
                    continue;
                }

                // Scanning stops at the first sp_executesql, so declarations after it are ignored.
                if (sourceNode is SqlExecute { ExecuteBody: TSqlExecuteSpExecSqlBody })
                {
                    break;
                }

                // Any other statement, such as SELECT 1, discards the known strings, so only an
                // unbroken run of declarations right before the call is used.
                if (sourceNode is not SqlDeclareStatement)
                {
                    knownStrings.Clear();
                }
            }

            // Only the first sp_executesql of the transformed statements is considered; the loop
            // breaks there whether or not its first argument resolves.
            foreach (IScriptStat statement in statements)
            {
                if (statement is not TSqlsStat { Statement: SqlExecute { ExecuteBody: TSqlExecuteSpExecSqlBody
                    { Parameters: { Count: > 0 } parameters } tSqlExecBody } sqlExecute })
                {
                    continue;
                }
                if (parameters[0] is not TSqlExecuteProcedureArg { Value: ISqlName sqlNameNode }
                    || !knownStrings.TryGetValue(NormalizeVariableName(sqlNameNode), out string literal))
                {
                    break;
                }
                // The same text is set on three nodes: the execute, its body and its first
                // argument.
                TSqlDecorations.SetSpExecuteSqlStaticText(sqlExecute, literal, context.ItemInstance);
                TSqlDecorations.SetSpExecuteSqlStaticText(tSqlExecBody, literal, context.ItemInstance);
                TSqlDecorations.SetSpExecuteSqlStaticText(tSqlExecBody.Parameters[0], literal, context.ItemInstance);
                break;
            }
        }

        private static string NormalizeVariableName(ISqlName name)
        {
            return name.GetName(NameFormat.LowerCanonical).TrimStart('@', ':');
        }
    }
}
