/*
 * Rewrites a T-SQL INSERT whose rows come from an EXECUTE (a procedure call or dynamic SQL) into
 * Snowflake statements. IsApplicable accepts inserts with an INSERT ... EXECUTE body that are
 * either decorated as procedural or use sp_executesql with more than two parameters. NewNodes
 * pulls out the insert, into and execute nodes, and TransformStatements tries a fixed series of
 * lowerings, returning the first that succeeds. The fallback emits the transformed call or
 * EXECUTE, then an INSERT that selects from a table function call built by BuildResultScanSelect.
 * For procedure calls, RenderBitResultColumns may then rewrite bit results that land in character
 * target columns.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.DynamicSql;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using SqlDecorations = Miberia.Snow.Common.Decorations;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.SymbolTable;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Insert
{

    /// <summary>
    /// Exported under two contracts, so the same replacer runs for both the TSql-&gt;Snow and
    /// Sy-&gt;Snow pipelines.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertIntoExecuteStatReplacer : TSqlMultiReplaceAstDelegate<TSqlStat, ISqlStatement, TSqlToSnowContext>
    {
        /// <summary>
        /// Imported with AllowDefault, so it may be null; HandleUnsupportedCase calls it only
        /// through the null-conditional operator.
        /// </summary>
        private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;
        /// <summary>
        /// May be null; AddDynamicSqlIssueIfApplicable treats a null service the same as disabled
        /// dynamic SQL analysis.
        /// </summary>
        private readonly IMigrationDataService MigrationDataService;
        /// <summary>
        /// Handed to GetTransformedCallOrExec so a single-argument sp_executesql script variable
        /// can be bound to its Snowflake form.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider;

        public override PriorityLevel SCPriority => PriorityLevel.TSqlInsertIntoExecuteStatement;

        [ImportingConstructor]
        public TSqlInsertIntoExecuteStatReplacer(
            [Import(AllowDefault = true)] ITSqlDynamicSqlUsagesHelper tSqlDynamicSqlUsagesHelper,
            [Import(typeof(IMigrationDataService), AllowDefault = true)] IMigrationDataService migrationDataService,
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
            MigrationDataService = migrationDataService;
            this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }
        protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            if (node.Stat is not SqlInsertStatement insert || !TryExtractInsertExecute(insert, out _, out _, out var insertExecute))
            {
                return false;
            }

            if (!TSqlDecorations.IsProceduralInsertIntoExecute(insert, context.ItemInstance))
            {
                return insertExecute.Execute.ExecuteBody is TSqlExecuteSpExecSqlBody executeSpExecSqlBody &&
                    executeSpExecSqlBody.Parameters?.Count > 2;
            }
            return true;
        }

        protected override ISqlStatement[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            var insert = (SqlInsertStatement)node.Stat;
            // If the insert no longer has the INSERT ... EXECUTE shape, the original insert is
            // kept with a warning and an EWI instead of failing.
            if (!TryExtractInsertExecute(insert, out var insertBody, out var insertIntoBody, out var insertExecute))
            {
                return HandleUnsupportedCase(insert, ctx);
            }

            return TransformStatements(insert, insertBody, insertIntoBody, insertExecute, ctx);
        }

        /// <summary>
        /// Walks Body, then IntoBody, then InsertBody.Value using safe casts, so a mismatch at any
        /// level returns false. On false, insertBody or insertIntoBody can still be non-null; only
        /// a true result guarantees all three.
        /// </summary>
        internal static bool TryExtractInsertExecute(
            SqlInsertStatement insert,
            [NotNullWhen(true)] out TSqlInsertBodyStatement? insertBody,
            [NotNullWhen(true)] out TSqlInsertIntoBodyStatement? insertIntoBody,
            [NotNullWhen(true)] out TSqlInsertIntoExecute? insertExecute)
        {
            insertBody = insert.Body as TSqlInsertBodyStatement;
            insertIntoBody = insertBody?.IntoBody as TSqlInsertIntoBodyStatement;
            insertExecute = (insertIntoBody?.InsertBody.Value) as TSqlInsertIntoExecute;
            return insertExecute != null;
        }

        /// <summary>
        /// Picks the statement that runs the source EXECUTE. It tries, in order: native binding of
        /// sp_executesql, then EXECUTE IMMEDIATE over a bound single-argument script variable, then
        /// a call recorded in decorations, and finally the execute node unchanged.
        /// </summary>
        internal static SqlQuery GetTransformedCallOrExec(
            TSqlInsertIntoExecute insertExecute,
            TSqlToSnowContext ctx,
            ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider)
        {
            if (insertExecute.Execute.ExecuteBody is TSqlExecuteSpExecSqlBody nativeExecutor &&
                TSqlDynamicSqlExecuteReplacer.TryCreateNativeBindingExecute(
                    insertExecute.Execute,
                    nativeExecutor,
                    ctx,
                    out var nativeExecute))
            {
                return nativeExecute;
            }

            // The parameter count and script argument come from the origin counterpart, because
            // the binder works on the untransformed source argument.
            var originalSource = OriginNodeLocator.FindOriginCounterpart(insertExecute.Execute, ctx) as SqlExecute;
            if (originalSource?.ExecuteBody is TSqlExecuteSpExecSqlBody originalExecutor &&
                originalExecutor.Parameters?.Count == 1 &&
                originalExecutor.Parameters[0] is TSqlExecuteProcedureArg script &&
                TSqlScriptingVariableBinder.TryBind(
                    script.Value,
                    ctx,
                    procedureVariableTransformationProvider,
                    out var transformedScript))
            {
                // When the binder's name matches the source name after leading '@' or ':' are
                // trimmed (ignoring case), the script is re-emitted as a host parameter reference
                // of that trimmed name.
                if (script.Value is ISqlName sourceName &&
                    transformedScript is ISqlName transformedName)
                {
                    var sourceRuntimeName = sourceName
                        .GetName(NameFormat.EverythingInBrackets)
                        .TrimStart('@', ':');
                    var transformedRuntimeName = transformedName.GetName(NameFormat.EverythingInBrackets);
                    if (string.Equals(sourceRuntimeName, transformedRuntimeName, StringComparison.OrdinalIgnoreCase))
                    {
                        transformedScript = Sql.HostParameterName(Sql.SingleNameExpr(sourceRuntimeName));
                    }
                }

                // Copy keeps the node's tracking but swaps in EXECUTE IMMEDIATE with the bound
                // script as its body. Copying decorations afterwards lets later passes see the
                // same markers the source execute carried.
                var boundCallExecute = insertExecute.Execute.Copy(
                    Sql.ExecuteImmediate(),
                    Sql.ExecuteBodyExpr(transformedScript.ToBodyExpr()),
                    ctx);
                ctx.CurrentItem.SourceBuilder.CopyDecorations(
                    boundCallExecute,
                    insertExecute.Execute);
                return boundCallExecute;
            }

            return (SqlQuery)TSqlDecorations.GetTransformedCallForInsertExec(insertExecute.Execute, ctx.ItemInstance)
                ?? insertExecute.Execute;
        }

        /// <summary>
        /// Builds SELECT &lt;columns&gt; FROM &lt;table function call&gt;, defaulting to SELECT *
        /// when no column list is given.
        /// </summary>
        private static SqlSelect BuildResultScanSelect(List<SqlExpr>? columns = null)
        {
            var tableFunctionCall = TSqlSelectIntoTransformer.Instance.EmitTableFunctionCall();

            var fromClause = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(tableFunctionCall));
            var selectColumns = columns ?? new List<SqlExpr> { Sql.SingleNameExpr("*") };
            var selectBody = Sql.SelectBody(null,
                (Sequence<SqlExpr, SqlComma>)selectColumns,
                Sequence.Create<SqlSelectBodyClause>(fromClause));

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Rebuilds the insert from the inside out, replacing only the EXECUTE source with a
        /// subquery over the result-scan select. The target and the other parts are kept through
        /// Copy, and each copy uses ctx as its tracker token source.
        /// </summary>
        internal static SqlInsertStatement BuildInsertWithResultScan(
            SqlInsertStatement insert,
            TSqlInsertBodyStatement insertBody,
            TSqlInsertIntoBodyStatement insertIntoBody,
            TSqlToSnowContext ctx,
            List<SqlExpr>? resultScanColumns = null)
        {
            var selectStatement = BuildResultScanSelect(resultScanColumns);

            var newInsertIntoBody = insertIntoBody
                .Copy(
                    insertBody: Sql.InsertValuesSubQuery(selectStatement),
                    trackerTokenSource: ctx);

            var newInsertBody = insertBody.Copy(intoBody: newInsertIntoBody, trackerTokenSource: ctx);
            return insert.Copy(body: newInsertBody, trackerTokenSource: ctx);
        }

        private ISqlStatement[] HandleUnsupportedCase(
            SqlInsertStatement insert,
            TSqlToSnowContext ctx)
        {
            TSqlDynamicSqlUsagesHelper?.AddWarning(insert, ctx);
            EwiProcessor.AddEwiDecoration(insert, ctx, IssueName.UnableToTranslateDynamicSQLex);
            return new[] { Sql.StatementWithTermination(insert, true) };
        }

        /// <summary>
        /// Runs the lowering strategies in a fixed order and returns as soon as one succeeds.
        /// Reordering them changes which output wins when several could apply.
        /// </summary>
        private ISqlStatement[] TransformStatements(
            SqlInsertStatement insert,
            TSqlInsertBodyStatement insertBody,
            TSqlInsertIntoBodyStatement insertIntoBody,
            TSqlInsertIntoExecute insertExecute,
            TSqlToSnowContext ctx)
        {
            // Built up front because both the decoration-supplied native dynamic SQL path and the
            // final fallback emit it.
            var insertStatement = BuildInsertWithResultScan(insert, insertBody, insertIntoBody, ctx);
            // The printed insert, without trailing whitespace or semicolon, supplies the text
            // before the execute keyword. Several lowerings reuse this text as the INSERT INTO
            // head.
            var insertText = CommonUtils.PrettyPrint(insert, ctx.CurrentFileLocator).TrimEnd().TrimEnd(';');
            // Markers are tried in order: EXECUTE sp_executesql, EXEC sp_executesql, EXECUTE (,
            // and EXEC(. For the text INSERT INTO t EXEC('SELECT 1'), the index would be 14,
            // giving the prefix "INSERT INTO t ".
            var sourceExecuteIndex = insertText.IndexOf("EXECUTE sp_executesql", StringComparison.OrdinalIgnoreCase);
            if (sourceExecuteIndex < 0)
            {
                sourceExecuteIndex = insertText.IndexOf("EXEC sp_executesql", StringComparison.OrdinalIgnoreCase);
            }

            if (sourceExecuteIndex < 0)
            {
                sourceExecuteIndex = insertText.IndexOf("EXECUTE (", StringComparison.OrdinalIgnoreCase);
            }

            if (sourceExecuteIndex < 0)
            {
                sourceExecuteIndex = insertText.IndexOf("EXEC(", StringComparison.OrdinalIgnoreCase);
            }

            // The check is > 0 rather than >= 0, so a marker at position 0 (an empty prefix) skips
            // every prefix-based lowering.
            if (sourceExecuteIndex > 0 &&
                TSqlRuntimeDynamicSqlNativeLowering.TryLower(
                    insertExecute.Execute,
                    ctx,
                    out var executableInsert,
                    insertText[..sourceExecuteIndex]))
            {
                return [executableInsert!];
            }

            // Handles sp_executesql with input bindings. The reported payload disclosure then
            // decides whether to keep, restore or annotate the result.
            if (sourceExecuteIndex > 0 &&
                insertExecute.Execute.ExecuteBody is TSqlExecuteSpExecSqlBody sourceExecutor &&
                sourceExecutor.Parameters[0] is TSqlExecuteProcedureArg sourcePayloadArgument &&
                TSqlSpExecuteSqlNativeLowering.TryLowerInputBindings(
                    insertExecute.Execute,
                    sourceExecutor,
                    sourcePayloadArgument.Value,
                    ctx,
                    out var boundInsertExecutable,
                    out var payloadDisclosure,
                    insertText[..sourceExecuteIndex]) &&
                boundInsertExecutable is ISqlStatement boundInsertStatement)
            {
                // Runtime disclosure means the payload cannot be lowered statically. The source
                // insert argument is restored if possible; otherwise the current insert is kept.
                // Either way it is flagged with SpExecuteSqlFunctionalityRemoved.
                if (payloadDisclosure == TSqlNvarcharSplitDisclosure.Runtime)
                {
                    if (TSqlSpExecuteSqlSourceRestorer.TryRestoreInsertStatementArgument(
                        insert,
                        ctx,
                        out var sourceInsert,
                        out var sourceExecute))
                    {
                        EwiProcessor.AddEwiDecoration(sourceExecute, ctx, IssueName.SpExecuteSqlFunctionalityRemoved);
                        return [Sql.StatementWithTermination(sourceInsert, true)];
                    }

                    EwiProcessor.AddEwiDecoration(
                        insertExecute.Execute,
                        ctx,
                        IssueName.SpExecuteSqlFunctionalityRemoved);
                    return [Sql.StatementWithTermination(insert, true)];
                }

                // A static literal payload keeps the lowered statement but attaches a disclosure
                // comment to it.
                if (payloadDisclosure == TSqlNvarcharSplitDisclosure.StaticLiteral)
                {
                    boundInsertStatement = TSqlUnrepresentableSplitComment.Disclose(boundInsertStatement, ctx);
                }

                return [boundInsertStatement];
            }

            // A native dynamic SQL statement recorded in decorations is placed before the
            // result-scan insert so that it runs first.
            if (TSqlDecorations.GetNativeDynamicSqlForInsertExec(insertExecute.Execute, ctx.ItemInstance) is ISqlStatement nativeDynamicSql)
            {
                return [nativeDynamicSql, Sql.StatementWithTermination(insertStatement, true)];
            }

            // Recovered static payloads receive only the prefix, whereas the rendered-payload
            // attempt below receives the full text plus the marker index.
            if (sourceExecuteIndex > 0 &&
                TSqlDynamicSqlInsertExecuteHandler.TryLowerRecoveredStaticPayload(
                    insertExecute.Execute,
                    insertText[..sourceExecuteIndex],
                    ctx,
                    out var recoveredStaticInsert))
            {
                return [recoveredStaticInsert];
            }

            if (sourceExecuteIndex > 0 &&
                TSqlDynamicSqlInsertExecuteHandler.TryLowerRenderedStaticPayload(
                    insertExecute.Execute,
                    insertText,
                    sourceExecuteIndex,
                    ctx,
                    out var inlineStaticInsert))
            {
                return [inlineStaticInsert];
            }

            // Fallback used when no lowering succeeded: emit the call or EXECUTE, then the
            // result-scan insert.
            var callOrExecStatement = GetTransformedCallOrExec(
                insertExecute,
                ctx,
                procedureVariableTransformationProvider);

            AddDynamicSqlIssueIfApplicable(callOrExecStatement, insertExecute, insertStatement, ctx);

            // Bit rendering is attempted only for procedure calls, not for EXECUTE statements.
            if (callOrExecStatement is SqlCall)
            {
                insertStatement = RenderBitResultColumns(
                    insert,
                    insertBody,
                    insertIntoBody,
                    insertStatement,
                    ctx);
            }

            return [Sql.StatementWithTermination(callOrExecStatement, true), Sql.StatementWithTermination(insertStatement, true)];
        }

        /// <summary>
        /// Reads the original node and requires a module name that is not an @-name. Procedure
        /// result types are looked up by that name and compared with the insert target types.
        /// </summary>
        private SqlInsertStatement RenderBitResultColumns(
            SqlInsertStatement insert,
            TSqlInsertBodyStatement insertBody,
            TSqlInsertIntoBodyStatement insertIntoBody,
            SqlInsertStatement insertStatement,
            TSqlToSnowContext ctx)
        {
            if (ctx.OriginalNode is not TSqlStat { Stat: SqlInsertStatement { } sourceInsert } ||
                !TryExtractInsertExecute(sourceInsert, out _, out var sourceInsertIntoBody, out var sourceInsertExecute) ||
                sourceInsertExecute.Execute.ExecuteBody is not TSqlExecuteBody executeBody ||
                executeBody.ModuleName is not { Name: not TSqlAtName } moduleName)
            {
                return insertStatement;
            }

            // The Try return values are ignored; the null checks on the out lists below decide
            // what happens.
            TSqlBitCharacterRendering.TryResolveInsertTargetTypes(
                sourceInsertIntoBody,
                ctx,
                out var insertTypes);
            TSqlBitCharacterRendering.TryResolveProcedureResultTypes(
                moduleName.Name.GetName(NameFormat.DollarAsFirstChar),
                ctx,
                out var procedureOutputTypes);

            // With equal counts, column i becomes $i+1, wrapped by AsDigit when it maps a bit onto
            // a character target. For example, results (INT, BIT) into targets (INT, VARCHAR) give
            // $1 and AsDigit($2). The insert is rebuilt only if some column changed.
            if (insertTypes != null &&
                procedureOutputTypes != null &&
                insertTypes.Count == procedureOutputTypes.Count)
            {
                var resultScanColumns = new List<SqlExpr>();
                var transformed = false;
                for (var index = 0; index < procedureOutputTypes.Count; index++)
                {
                    SqlExpr column = Sql.SingleNameExpr($"${index + 1}");
                    if (TSqlBitCharacterRendering.IsBit(procedureOutputTypes[index]) &&
                        TSqlBitCharacterRendering.IsCharacter(insertTypes[index]))
                    {
                        column = TSqlBitCharacterRendering.AsDigit(column);
                        transformed = true;
                    }

                    resultScanColumns.Add(column);
                }

                return transformed
                    ? BuildInsertWithResultScan(
                        insert,
                        insertBody,
                        insertIntoBody,
                        ctx,
                        resultScanColumns)
                    : insertStatement;
            }

            // Reached when the lists are unresolved or differ in length. The != false test makes
            // unresolved procedure types count as possibly bit, so a known character target alone
            // is enough to add CharToBitConversionRequired.
            if (procedureOutputTypes?.Exists(TSqlBitCharacterRendering.IsBit) != false &&
                insertTypes?.Exists(TSqlBitCharacterRendering.IsCharacter) == true)
            {
                EwiProcessor.AddEwiDecoration(
                    insertStatement,
                    ctx,
                    IssueName.CharToBitConversionRequired);
            }

            return insertStatement;
        }

        /// <summary>
        /// Adds SpExecuteSqlFunctionalityRemoved only when all three hold: the statement is an
        /// EXECUTE rather than a call, the insert is marked as a dynamic SQL usage, and dynamic SQL
        /// analysis is not enabled.
        /// </summary>
        private void AddDynamicSqlIssueIfApplicable(SqlQuery callOrExecStatement, TSqlInsertIntoExecute insertExecute, SqlInsertStatement insertStatement, TSqlToSnowContext ctx)
        {
            var isDynamicSqlContext = Decorations.IsDynamicSqlUsage(insertStatement, ctx.ItemInstance);
            if (callOrExecStatement is SqlExecute && isDynamicSqlContext)
            {
                if (MigrationDataService?.EnableDynamicSqlAnalysis != true)
                {
                    EwiProcessor.AddEwiDecoration(callOrExecStatement, ctx, IssueName.SpExecuteSqlFunctionalityRemoved);
                }
            }
        }
    }



}
