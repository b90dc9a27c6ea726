using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Constants;
using Miberia.Snow.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.ProceduralScope;


namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// This class handle the creation of SqlSnow CreatePLProcedure from Teradata CreateMacro AST nodes
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSCreateMacroReplacer
        : TdBaseProcedureReplaceAstDelegate<TdCreateMacro, SfCreateProcedure>
    {
        private const int ReturnableStatsCountDefaultValue = 0;
        private readonly ITdConditionalFromWhereHelper TdConditionalFromWhereHelper;

        /// <summary>
        /// The ctor which gets injected with an existing <see cref="IOutParameterHelper"/>
        /// </summary>
        /// <param name="outParameterHelper">IOutParameterHelper mef imported instance</param>
        /// <param name="tdConditionalFromWhereHelper">The conditional from helper</param>
        /// <param name="outParameterTransformer">The out parameter transformer</param>
        [ImportingConstructor]
        public TdToSSCreateMacroReplacer
        (
            [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper,
            [Import(AllowDefault = true)] ITdConditionalFromWhereHelper tdConditionalFromWhereHelper,
            TdOutParameterTransformer outParameterTransformer)
            : base(outParameterHelper, outParameterTransformer)
        {
            TdConditionalFromWhereHelper = tdConditionalFromWhereHelper;
        }

        protected override bool IsApplicable(TdCreateMacro node, T12ToSnowReplacerContext context)
        {
            return context.ShouldMigrateToSnowScript;
        }


        /// <summary>
        /// Manages the context before processing the children
        /// </summary>
        /// <param name="node">The Current Ast node</param>
        /// <param name="ctx">The current Replacer context</param>
        protected override void BeforeChildren(TdCreateMacro node, T12ToSnowReplacerContext ctx)
        {
            // Raised here and lowered in AfterChildren, so the two calls must stay paired for
            // nested conversions.
            ctx.IncreaseEmbeddedLevel();
            // Marks the procedural context as able to return dynamic result sets while the
            // children are converted; ReplaceTopLevel cleans it afterwards.
            ctx.ProceduralContext.Update(ProceduralObjectKind.Macro, ProceduralObjectKind.Procedure, TargetLanguages.SnowScript);
            base.BeforeChildren(node, ctx);
        }

        /// <summary>
        /// Manages the context after processing the children
        /// </summary>
        /// <param name="node">The Current Ast node</param>
        /// <param name="ctx">The current Replacer context</param>
        protected override void AfterChildren(TdCreateMacro node, T12ToSnowReplacerContext ctx)
        {
            ctx.DecreaseEmbeddedLevel();
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Try to convert the target MACRO node into a procedure with output cursor definition
        /// </summary>
        /// <param name="node">The CreateMacro statement that will be converted into CreateProcedure</param>
        /// <param name="ctx">The current Replacer context</param>
        /// <param name="result">The SfCreateProcedure converted from the given CreateMacro statement</param>
        /// <returns><b>True</b> if the convertion was possible. <see cref="SfCreateProcedure"/> otherwise</returns>
        protected override bool ReplaceTopLevel(TdCreateMacro node, T12ToSnowReplacerContext ctx, out SfCreateProcedure result)
        {
            // The body is built before the parameters, and building it records
            // MacroReturnableStatsCount in the context.
            result = EmitProcedure(node.MacroName, BuildRoutineBodyFromGivenStatementList(node.SqlStatement.ToList(), ctx), BuildParamenterListFromGivenColumnList(node.MacroColumns.GetValueOrDefault()), ctx);
            // Reset after emitting so that a later macro does not inherit this macro's returnable
            // count.
            ctx.MacroReturnableStatsCount = ReturnableStatsCountDefaultValue;
            ctx.ProceduralContext.Clean();
            AddQueryLevelCollationWarning(result, ctx);
            return true;
        }

        /// <summary>
        /// Determine the real procedure statements from the macro statements, as there are some handlers that must be added to the end of the procedure
        /// </summary>
        /// <param name="procedureStatements">The result set from the stats that belongs to the macro, in case that at least one is returnable</param>
        /// <param name="returnableStatsCount">The counter used to determine if the given macro has just one, multiple or not returnable statm</param>
        /// <param name="declarationStatementList">The list of variables needed by the macro, depending the kind of return emitted ReturnResult</param>
        /// <param name="ctx">The replacer context</param>
        private void AddAdditionalStats(List<ISqlStatement> procedureStatements, int returnableStatsCount, T12ToSnowReplacerContext ctx, out List<SqlDeclarationItemWithSemiColon> declarationStatementList)
        {
            declarationStatementList = new List<SqlDeclarationItemWithSemiColon>();
            if (returnableStatsCount == 1)
            {
                var returnStat = TdToSSReturnResultsetsEmitter.EmitReturnStatForSingleResultset();
                procedureStatements.Add(returnStat);
            }
            else if (returnableStatsCount > 1)
            {
                SqlReturnResultsetsEmitter.AddMultipleResultsetsDeclarationVariables(declarationStatementList);
                TdToSSReturnResultsetsEmitter.EmitTemporalTableDeclareVariable(declarationStatementList);
                var returnStatsForMultipleResultsets = SqlReturnResultsetsEmitter.EmitReturnStatForMultipleResultsets();
                EwiProcessor.AddEwiDecoration(returnStatsForMultipleResultsets, ctx, IssueName.ReturnResultsetsApproximation);
                procedureStatements.Add(returnStatsForMultipleResultsets);
            }
        }

        /// <summary>
        /// Creates an SqlParameterList from the given macro columns
        /// </summary>
        /// <param name="macroColumns">The container of macro columns</param>
        /// <returns>The built SqlParameterList</returns>
        private SqlParameterList BuildParamenterListFromGivenColumnList(TdMacroColumns macroColumns)
        {
            var parameterDeclarations = new List<SqlParameterDeclaration>();
            if (macroColumns != null)
            {
                foreach (var macroColumn in macroColumns.ColumnSequence)
                {
                    var attributes = macroColumn.ArgumentAttributes;
                    TdDefaultClauseAttribute defaultClause = attributes.
                        Select(arg => arg.Attribute).
                        OfType<TdDefaultClauseAttribute>().FirstOrDefault();
                    // Only the first DEFAULT attribute of each column is used; columns without one
                    // become parameters with no default.
                    parameterDeclarations.Add(Sf.ParameterDeclaration(macroColumn.ColumnType, macroColumn.ColumnName, defaultClause: defaultClause?.DefaultClause));
                }
            }
            return Sql.ParameterList(true, parameterDeclarations.ToArray(), true);
        }

        /// <summary>
        /// Creates an SqlRoutineBody from the given macro statements
        /// </summary>
        /// <param name="macroStatements">The container with all macro statements</param>
        /// <param name="ctx">The replacer context</param>
        /// <returns>The built SqlRoutineBody</returns>
        private SqlRoutineBody BuildRoutineBodyFromGivenStatementList(List<ISqlStatement> macroStatements, T12ToSnowReplacerContext ctx)
        {
            // The threshold matches ShouldWrapInTransaction's: with two or more transactional DML
            // statements the body runs as one transaction, so a DELETE there is kept, not turned
            // into TRUNCATE.
            var isOnlyDmlInMacroBody = macroStatements.Count(IsTransactionalDml) < 2;

            List<ISqlStatement> macroStatsFromList;
            int macroReturnableStatsCount;
            ConvertMacroStatsToProcedureStats(macroStatements, out macroStatsFromList, out macroReturnableStatsCount, ctx, isOnlyDmlInMacroBody);

      
            // Wrap the macro handling into a transaction
            var addTxn = ShouldWrapInTransaction(macroStatsFromList);

            // BEGIN goes first and COMMIT last, before AddAdditionalStats runs, so the RETURN
            // statements for result sets land after the COMMIT and are never inside the
            // transaction.
            if (addTxn)
            {
                macroStatsFromList.Insert(0, Sf.Stat(Sql.BeginTransaction(BeginStartKeywords.Begin, null), true));
                macroStatsFromList.Add(Sf.Stat(Sf.Commit(), true));
            }

            List<SqlDeclarationItemWithSemiColon> declarationStatementList;
            AddAdditionalStats(macroStatsFromList, macroReturnableStatsCount, ctx, out declarationStatementList);
            ctx.MacroReturnableStatsCount = macroReturnableStatsCount;


            // The exception section is added only together with BEGIN and COMMIT; a rollback
            // handler without an open transaction would have nothing to undo.
            var compounrdStatement = Sf.CompoundStat(       declareSection: EmitDeclareSection(declarationStatementList),
                                                       atomic: false,
                                                       statements: macroStatsFromList,
                                                       exception: addTxn ? BuildRollbackRaiseHandler() : null);
            return      Sf.RoutineBody(Sf.DoubleDollarSignBody(new Sequence<ISqlStatement>(Sf.Stat(compounrdStatement))));
        }

        /// <summary>
        /// This method analyzes the macro class statements in order to determine the statements that will be added to the resultant procedure
        /// </summary>
        /// <param name="macroStatements">The macro body statements to be separeted into returnable and not returnable statements </param>
        /// <param name="procedureStatements">The result between the process of statements</param>
        /// <param name="returnableStatsCount">The counter that accounts for the returnable statements in the procedures</param>
        /// <param name="ctx">The replacer context</param>
        /// <param name="shouldConvertDeleteToTruncate">When true, the macro body has fewer than two transactional DML statements,
        /// so a DELETE without WHERE gets converted to a TRUNCATE</param>
        private void ConvertMacroStatsToProcedureStats(List<ISqlStatement> macroStatements, out List<ISqlStatement> procedureStatements, out int returnableStatsCount, T12ToSnowReplacerContext ctx, bool shouldConvertDeleteToTruncate)
        {
            // Counted on the original macro statements before any conversion, so the single versus
            // multiple result set choice below is fixed for the whole loop.
            returnableStatsCount = CountReturnableStats(macroStatements);
            procedureStatements = new List<ISqlStatement>();
            foreach (var stat in macroStatements)
            {
                // Statements that are not TdStat pass through unchanged and are never counted as
                // returnable.
                if (!(stat is TdStat macroStatement))
                {
                    procedureStatements.Add(stat);
                    continue;
                }

                if (macroStatement.Stat is TdAbort || macroStatement.Stat is TdTemporalAbort)
                {
                    var replacedRollbackStatements = ConvertAbortToRollback(macroStatement, ctx);
                    procedureStatements.AddRange(replacedRollbackStatements);
                    continue;
                }
                // Statements that print as an empty string are dropped entirely rather than
                // emitted as empty statements.
                if (macroStatement.Stat is not null && !NodePrinter.PrettyPrint(macroStatement.Stat).Equals(string.Empty))
                {
                    // Only a DELETE with no WHERE whose first FROM table is a plain name
                    // qualifies; the original DELETE text is kept in the warning so the change
                    // stays visible in the output.
                    if (shouldConvertDeleteToTruncate &&
                        macroStatement.Stat is SqlDelete sqlDelete &&
                        sqlDelete.Where.HasValue == false &&
                        sqlDelete.GetFromClause() is var fromClause &&
                        fromClause is not null && fromClause.Tables.Count > 0 &&
                        fromClause.Tables[0] is SqlTableOrQueryFactor sqlTable &&
                        sqlTable.TableOrQuery is SqlName tableOrQuery)
                    {
                        var truncate = Sql.TruncateTableStatement(
                            table: true,
                            names: Sequence.Create<SqlName, SqlComma>(tableOrQuery));
                        var originalDelete = NodePrinter.PrettyPrint(sqlDelete).Trim();
                        EwiProcessor.AddEwiDecoration(truncate, ctx, IssueName.SingleDeleteConvertedToTruncate, default, originalDelete);
                        procedureStatements.Add(Sf.Stat(truncate, true));
                        continue;
                    }
                    if (NeedsReturnStat(macroStatement))
                    {
                        var query = macroStatement.Stat as ISqlQuery;
                        // The CALL itself is kept as a statement, and its result is read back
                        // through a select over the last query result, since only a query can feed
                        // a result set.
                        if (macroStatement.Stat is SqlCall)
                        {
                            // Teradata allow statement as CallStatement, but Snowflake only accept queries.
                            procedureStatements.Add(macroStatement);
                            query = CommonUtils.CreateSelectAllFromTableResultScanLastQueryId("*");
                        }
                        // One returnable statement assigns straight to a single result set; two or
                        // more each go into their own temporary table that is appended to an array
                        // and returned together.
                        if (returnableStatsCount == 1)
                        {
                            procedureStatements.Add(TdToSSReturnResultsetsEmitter.EmitSingleResultsetAsignment(query));
                        }
                        else
                        {
                            procedureStatements.Add(SqlReturnResultsetsEmitter.EmitTemporalTableNameAsignment("tbl_nm"));
                            procedureStatements.Add(SqlReturnResultsetsEmitter.EmitTemporalTableDeclaration(query, ""));
                            procedureStatements.Add(SqlReturnResultsetsEmitter.EmitTemporalTableArrayAppend(""));
                        }
                    }
                    else
                    {
                        // A statement already commented out is emitted as is, so it is not wrapped
                        // in a second comment.
                        var isReplaced = macroStatement.Stat.IsCommented(ctx.ItemInstance) || macroStatement.Stat.IsCommented(ctx.ItemInstance);
                        var canBeCommented = !(macroStatement.Stat is SfEmptyQuery) && !isReplaced;
                        procedureStatements.Add(Sf.Stat(macroStatement.Stat, semicolon: canBeCommented));
                    }
                }
            }
        }

        /// <summary>
        /// Count in the macro body statements the number of statmentes who need `RETURN TABLE` definition
        /// </summary>
        /// <param name="sqlStatements">The list with macro body statements</param>
        /// <returns>The number of statements that, eventually can be added to `RETURN TABLE ` definition</returns>
        private int CountReturnableStats(List<ISqlStatement> sqlStatements)
        {
            // Must use the same NeedsReturnStat test as the conversion loop, otherwise the count
            // and the emitted result set statements would disagree.
            return sqlStatements.Count(stat => stat is TdStat sqlStat && NeedsReturnStat(sqlStat));
        }

        /// <summary>
        /// Determine if the statement must be included in the snowflake script
        /// </summary>
        /// <param name="tdStat">The body statement of procedure</param>
        /// <returns>True for those body statements that must be returned back to caller procedure</returns>
        private bool NeedsReturnStat(TdStat tdStat)
        {
            return
                tdStat.Stat switch
                {
                    SqlSelect _ => true,
                    SqlWithCte sqlWithCte when sqlWithCte.Statement is SqlSelect => true,
                    SqlCall _ => true,
                    _ => false
                };
        }

        /// <summary>
        /// Replacement mechanism for the Teradata required statement
        /// </summary>
        /// <param name="macroStatement">Teradata Abort Statement</param>
        /// <returns>A list of Statements with the representation of the behavior</returns>
        private ISqlStatement[] ConvertAbortToRollback(TdStat macroStatement, T12ToSnowReplacerContext ctx)
        {
            // A temporal abort carries the plain abort inside it, so both forms are handled by one
            // rollback conversion.
            TdAbort abort = macroStatement.Stat is TdTemporalAbort temporalAbort ? temporalAbort.Abort : (TdAbort)macroStatement.Stat;
            var replacementInfo = new ConditionalFromWhereInformation()
            {
                OptionalMessage = (SqlLiteral)abort.Message,
                FromClause = (SqlFromClause)abort.FromOption,
                WhereClause = (SqlWhereClause)abort.Where
            };

            return TdConditionalFromWhereHelper.ReplaceRollback(macroStatement, ctx, replacementInfo);
        }

        /// <summary>
        /// Build the Declare section using the given statements
        /// </summary>
        /// <param name="declarationStatementList">The variable definitions that must be added to the declare section</param>
        /// <returns>A Snowflake declaration sectiokn with all the required variables (Declare section)</returns>
        private SqlDeclareStatement EmitDeclareSection(List<SqlDeclarationItemWithSemiColon> declarationStatementList)
        {
            // Returns null when there are no variables so that no empty DECLARE section is
            // emitted; this is the case for zero or one returnable statement.
            return declarationStatementList.Count != 0
                ? Sql.DeclareStatement(
                    declare: true,
                    value:
                        Sql.DeclarationItemList(
                            list: declarationStatementList.ToArray()))
                : null;
        }

        /// <summary>
        /// Returns true for statements that modify table data and must participate in a transaction.
        /// Wrapping in a transaction with rollback only happens when there are at least two of them.
        /// </summary>
        private static bool IsTransactionalDml(ISqlStatement s)
        {
            var underlying = s is ISqlStatementWithTermination statementWithTermination ? statementWithTermination.GetStatement() : s;
            return underlying is ISqlTransactionalDml;
        }

        /// <summary>
        /// Returns true when the macro body already encloses its work between a top-level
        /// begin transaction (TdBT or SqlBeginTransaction) and a closing transaction
        /// (TdET, SqlEndTransaction or SfCommit). For such macros the user took control
        /// of the transaction and the converter stays out of the way.
        /// </summary>
        private static bool HasTopLevelBtEt(List<ISqlStatement> macroStatements)
        {
            // An empty body has no transaction bounds and is treated as not user-managed.
            if (macroStatements.Count == 0) return false;
            // Terminated statements are unwrapped so that a trailing semicolon does not hide a BT
            // or ET.
            var first = macroStatements[0] is ISqlStatementWithTermination firstTerm ? firstTerm.GetStatement() : macroStatements[0];
            var last = macroStatements[^1] is ISqlStatementWithTermination lastTerm ? lastTerm.GetStatement() : macroStatements[^1];
            var hasBeginTransaction = first is TdBT || first is Miberia.AnsiSql.AST.SqlBeginTransaction;
            var hasClosingTransaction = last is TdET || last is Miberia.AnsiSql.AST.SqlEndTransaction || last is SfCommit;
            // Both ends are required; a body that only begins with BT, or only ends with ET, is
            // still eligible for wrapping.
            return hasBeginTransaction && hasClosingTransaction;
        }

        /// <summary>
        /// Decide whether the converter should wrap the converted macro body in
        /// BEGIN … COMMIT and add a rollback-and-raise WHEN OTHER handler. Triggers
        /// when there are 2+ transactional DMLs and the body doesn't already declare its
        /// own top-level BT/ET. Single-DML bodies and BT/ET-managed bodies pass through untouched.
        /// </summary>
        private static bool ShouldWrapInTransaction(List<ISqlStatement> macroStatements)
        {
            if (HasTopLevelBtEt(macroStatements)) return false;
            // A single DML statement already runs atomically, so only two or more need the
            // wrapping transaction.
            return macroStatements.Count(IsTransactionalDml) >= 2;
        }

        /// <summary>
        /// Build the WHEN OTHER exception handler that rolls back the in-flight transaction and
        /// re-raises so the caller sees the failure.
        /// </summary>
        private static SqlExceptionHandlerSection BuildRollbackRaiseHandler()
        {
            // ROLLBACK comes before RAISE so that the partial changes are undone before the error
            // reaches the caller.
            var whenOther = TdToSSExceptionHandlerEmitter.WhenOther(
                Sf.Stat(Sql.Rollback(), true),
                Sf.Stat(Sql.Raise(), true));
            return whenOther;
        }
    }
}
