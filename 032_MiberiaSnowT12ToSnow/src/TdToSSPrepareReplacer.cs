/*
 * Rewrites a PREPARE statement that has a statement variable and sits outside a procedural block
 * into target statements. The form depends on where the statement name appears in sets and maps
 * held by the replacer context. NewNodes tries its cases in a fixed order: a returnable dynamic
 * cursor, a local cursor capture, a cursor-bound prepare with USING items or a returnable cursor,
 * a capturable plain variable, and finally passing the PREPARE through with an issue decoration.
 * Most branches also write state into the shared context: converted names, scoped cursor names,
 * outermost declarations and per-procedure name mappings.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Assessment.AssessmentMode;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.CommonUtils;
using SingleNameExpr = Miberia.AnsiSql.AST.SqlSingleNameExpr;
using SqlSnowExpr = Miberia.AnsiSql.AST.SqlExpr;
using SqlSnowStatement = Miberia.AnsiSql.AST.SqlStat;
using static Miberia.Snow.Common.NamingUtils;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    ///  Replace the Prepare tag producing a sql statement in a block always.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSPrepareReplacer
        : TdMultiReplaceAstDelegate<TdStat, SqlSnowStatement, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Variable that receives the prepared SQL text in the cursor-bound branch, which then
        /// executes it from there; every such prepare reuses this one name.
        /// </summary>
        private const string PrepareQuerySql = "sc_prepareQuery_aux_sql";
        /// <summary>
        /// Appended to the statement name to form the capture variable, so statement S1 yields
        /// S1_prepared_sql.
        /// </summary>
        public const string PreparedSqlSuffix = "_prepared_sql";
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// Returns a value indicating whether this replacer can handle the specified <paramref name="node" />.
        /// </summary>
        /// <param name="node">AST node to replace.</param>
        /// <param name="context">AST replacing context.</param>
        /// <returns>
        ///   <c>true</c> if the replacer handles the specified <paramref name="node" />.</returns>
        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            // Inside a procedural block this replacer never applies. Outside one, the PREPARE must
            // carry a statement variable, because NewNodes reads StatementVariable.Value without
            // checking it again.
            if (!context.IsEmbeddedInProceduralBlock)
            {
                return node.Stat is SqlPrepareStatement sqlPrepareStat &&
                       sqlPrepareStat.StatementVariable.HasValue;
            }
            return false;
        }

        /// <summary>
        /// Transform the <see cref="node" /> applying some rules to create a new group of statements
        /// </summary>
        protected override SqlSnowStatement[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
        {
            // The cast relies on IsApplicable having accepted only PREPARE statements.
            var tdSqlPrepareStatement = (SqlPrepareStatement)node.Stat;
            // This id-formatted name is the key for every context lookup and recorded name below.
            var statName = tdSqlPrepareStatement.StatementName.GetName(NameFormat.Id);
            var valueSpecificationExpr = tdSqlPrepareStatement.StatementVariable.Value.ValueSpecification;
            var sqlStatements = new List<SqlSnowStatement>();

            // First case, a returnable cursor. It yields two statements: the statement name is
            // assigned a subquery that runs EXECUTE IMMEDIATE over the SQL text, followed by the
            // cursor declaration the context supplies for that name.
            if (ctx.CursorsWithReturnInformation.IsReturnableCursorDynamicSqlStatement(statName))
            {
                ctx.ConvertedPreparedStatementNames.Add(statName);
                var value = ValueSpecificationToExpr(valueSpecificationExpr);
                var body = Sql.ExecuteBodyExpr(value);
                var execute = Sql.Execute(Sql.ExecuteImmediate(), body);
                var assign = Sf.AssignStat(tdSqlPrepareStatement.StatementName, Sql.SubQuery(execute));
                sqlStatements.Add(Sf.Stat(assign, semicolon: true));
                sqlStatements.Add(Sf.Stat(ctx.CursorsWithReturnInformation.GetCursorDeclaration(statName), semicolon: true));
                return sqlStatements.ToArray();
            }

            // Checked before the cursor-bound case because a local cursor prepare is also
            // cursor-bound. Here the text is captured into a variable instead of being executed.
            if (IsLocalCursorPreparedStatement(tdSqlPrepareStatement, statName, ctx))
            {
                ctx.LocalPreparedCursorStatements.Add(statName);
                sqlStatements.Add(CapturePreparedStatement(tdSqlPrepareStatement, statName, ctx));
                return sqlStatements.ToArray();
            }

            // Third case. A cursor-bound name that has neither USING items nor a returnable cursor
            // falls through. It then reaches the fallback, because IsCapturablePreparedStatement
            // rejects cursor-bound names.
            if (IsCursorBoundPrepare(ctx, statName) && !ctx.IsPreparePatternInsideAnonymousBlock)
            {
                if (ctx.PreparePatternUsingItems.ContainsKey(statName) ||
                    ctx.ReturnablePreparedCursorStatements.Contains(statName))
                {
                    AddPreparedMappedDynamicSql(ctx, tdSqlPrepareStatement);
                    ctx.ConvertedPreparedStatementNames.Add(statName);
                    var prepareQuerySqlExpr = Sql.SimpleName(PrepareQuerySql);
                    // The SQL text is first stored in the shared auxiliary variable, and the
                    // execute built below runs it from that variable.
                    sqlStatements.Add(Sf.Stat(Sf.AssignStat(prepareQuerySqlExpr, ValueSpecificationToExpr(valueSpecificationExpr)), semicolon: true));

                    SqlExecuteBodyOption[]? usingClauses = null;
                    var hasUsing = ctx.PreparePatternUsingItems.TryGetValue(statName, out var usingItems);
                    var usingApplied = false;
                    // The USING list is kept only when every item is a using item whose argument
                    // is a single name. One other item drops the whole clause. An empty list also
                    // passes All, so it is applied as an empty USING.
                    if (hasUsing && usingItems!.All(item => item is SqlUsingItem usingItem &&
                                                            usingItem.Argument is SqlArgument
                                                            {
                                                                Expr: SingleNameExpr
                                                            }))
                    {
                        usingApplied = true;
                        usingClauses = new SqlExecuteBodyOption[]
                        {
                            Sql.ExecuteBodyUsing(Sql.Using(arguments: usingItems))
                        };
                        ctx.PreparePatternUsingAppliedFor.Add(statName);
                    }

                    var execute = Sql.Execute(Sql.ExecuteImmediate(),
                        Sql.ExecuteBodyExpr(CommonUtils.NameToExprName(prepareQuerySqlExpr), usingClauses));
                    var assign =
                        Sf.AssignStat(tdSqlPrepareStatement.StatementName, Sql.SubQuery(execute));
                    var prepareSnowflakeStat = Sf.Stat(assign, semicolon: true);
                    // Prepares without a USING entry get no decoration. Otherwise the issue says
                    // whether the clause was kept in simplified form or left out.
                    if (hasUsing)
                    {
                        if (usingApplied)
                        {
                            EwiProcessor.AddEwiDecoration(prepareSnowflakeStat, ctx,
                                IssueName.PreparedStatementUsingClauseSimplified);
                        }
                        else
                        {
                            EwiProcessor.AddEwiDecoration(prepareSnowflakeStat, ctx,
                                IssueName.PreparedStatementUsingClauseCommented);
                        }
                    }

                    sqlStatements.Add(prepareSnowflakeStat);

                    // Each prepare gets a fresh cursor name from the context, kept as the current
                    // scoped name. The cursor is then declared inline over the statement name.
                    ctx.CurrentPrepareCursorNameScoped = ctx.GetNextPreparedCursorName(statName);
                    var cursorName = Sql.SimpleName(ctx.CurrentPrepareCursorNameScoped);
                    var cursorDeclaration = Sf.CursorDeclaration(cursorName,
                        Sql.CursorSetQueryOrName(Sql.SimpleName(statName)));
                    sqlStatements.Add(Sf.Stat(Sf.InlineDeclaration(cursorDeclaration), semicolon: true));
                    return sqlStatements.ToArray();
                }
            }

            // A plain variable prepare that is not cursor-bound is captured. Anything else keeps
            // the original PREPARE with an issue naming it, after recording the name mapping when
            // both names are simple.
            if (IsCapturablePreparedStatement(tdSqlPrepareStatement, statName, ctx))
            {
                sqlStatements.Add(CapturePreparedStatement(tdSqlPrepareStatement, statName, ctx));
            }
            else
            {
                AddPreparedMappedDynamicSql(ctx, tdSqlPrepareStatement);
                EwiProcessor.AddEwiDecoration(tdSqlPrepareStatement, ctx, IssueName.PreparedStatement,
                    args: tdSqlPrepareStatement.GetFriendlyName());
                sqlStatements.Add(Sf.Stat(tdSqlPrepareStatement, semicolon: true));
            }

            return sqlStatements.ToArray();
        }

        private bool IsCursorBoundPrepare(T12ToSnowReplacerContext ctx, string statName)
        {
            return ctx.CursorPreparedStatements.Contains(statName);
        }

        private bool IsLocalCursorPreparedStatement(SqlPrepareStatement sqlPrepare, string statName,
            T12ToSnowReplacerContext ctx)
        {
            // Requires a simple statement name that is a bare identifier, SQL text given by a
            // simple variable name, and cursor binding. It also needs no returnable cursor, no
            // USING items and no uncapturable mark. Only names listed among character prepared
            // statements then qualify.
            if (sqlPrepare.StatementName is SqlSimpleName &&
                TdPivotUnpivotHelper.IsBareSnowflakeIdentifier(statName) &&
                sqlPrepare.StatementVariable.Value.ValueSpecification is SqlSimpleValueSpecificationName
                {
                    ParameterReference: SqlSimpleName
                } &&
                IsCursorBoundPrepare(ctx, statName) &&
                !ctx.ReturnablePreparedCursorStatements.Contains(statName) &&
                !ctx.PreparePatternUsingItems.ContainsKey(statName) &&
                !ctx.UncapturablePreparedStatements.Contains(statName))
            {
                return ctx.CharacterPreparedStatements.Contains(statName);
            }

            return false;
        }

        private bool IsCapturablePreparedStatement(SqlPrepareStatement sqlPrepare, string statName,
            T12ToSnowReplacerContext ctx)
        {
            // Uses the same shape checks as the local cursor test but excludes cursor-bound names.
            // Such a prepare qualifies unless the context marks it uncapturable.
            if (sqlPrepare.StatementName is SqlSimpleName && sqlPrepare.StatementVariable.HasValue &&
                sqlPrepare.StatementVariable.Value.ValueSpecification is SqlSimpleValueSpecificationName
                {
                    ParameterReference: SqlSimpleName
                } && !IsCursorBoundPrepare(ctx, statName))
            {
                return !ctx.UncapturablePreparedStatements.Contains(statName);
            }

            return false;
        }

        private SqlStat CapturePreparedStatement(SqlPrepareStatement sqlPrepare, string statName,
            T12ToSnowReplacerContext ctx)
        {
            // Declares a VARCHAR capture variable at the outermost declaration level, maps the
            // statement name to it and marks the name converted. It then returns the assignment of
            // the source text to that variable.
            var preparedStatementName = statName + PreparedSqlSuffix;
            var nameList = new List<SqlName>() { Sql.SimpleName(preparedStatementName) };
            var preparedStatVariable = Sql.LocalVariableDeclare(Sql.NameList(nameList),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Varchar))));
            ctx.AddOutermostDeclarationItem(preparedStatVariable);
            AddPreparedStatementMapping(ctx, statName, preparedStatementName);
            ctx.ConvertedPreparedStatementNames.Add(statName);
            return Sf.Stat(Sf.AssignStat(Sql.SimpleName(preparedStatementName),
                    ValueSpecificationToExpr(sqlPrepare.StatementVariable.Value.ValueSpecification)), semicolon: true);
        }

        private void AddPreparedMappedDynamicSql(T12ToSnowReplacerContext ctx, SqlPrepareStatement sqlPrepare)
        {
            // Records the statement name mapped to the source variable's name only when both are
            // simple names. Host parameters and other forms add nothing.
            if (sqlPrepare.StatementName is SqlSimpleName preparedDynamicSqlNameName &&
                sqlPrepare.StatementVariable.HasValue &&
                sqlPrepare.StatementVariable.Value.ValueSpecification is SqlSimpleValueSpecificationName
                {
                    ParameterReference: SqlSimpleName dynamicSqlNameName
                })
            {
                AddPreparedStatementMapping(ctx, preparedDynamicSqlNameName.Name.Text, dynamicSqlNameName.Name.Text);
            }
        }

        private void AddPreparedStatementMapping(T12ToSnowReplacerContext ctx, string preparedDynamicSql,
            string dynamicSql)
        {
            // Mappings are grouped per enclosing procedure name. A repeated pair is appended
            // again, because the list is not checked for duplicates.
            var procName = NamingUtils.GetProcedureParentName(ctx);
            if (ctx.PreparedStatementMappedVariables.ContainsKey(procName))
            {
                var mappedVariables = ctx.PreparedStatementMappedVariables[procName];
                mappedVariables.Add(new ValueTuple<string, string>(preparedDynamicSql, dynamicSql));
                ctx.PreparedStatementMappedVariables[procName] = mappedVariables;
            }
            else
            {
                var mappedVariables = new List<(string, string)>
                {
                    (preparedDynamicSql, dynamicSql)
                };
                ctx.PreparedStatementMappedVariables.Add(procName, mappedVariables);
            }
        }

        private SqlSnowExpr? ValueSpecificationToExpr(SqlSimpleValueSpecification node)
        {
            // A variable name becomes an expression name and a host parameter yields its host
            // parameter name. Any other form yields null, and that null is passed on into the
            // assignment or execute body built by the caller.
            return node switch
            {
                SqlSimpleValueSpecificationName sqlSimpleValueSpecificationName =>
                    CommonUtils.NameToExprName(sqlSimpleValueSpecificationName.ParameterReference),
                SqlSimpleValueSpecificationHostParameterName
                    sqlSimpleValueSpecificationHostParameterName => sqlSimpleValueSpecificationHostParameterName
                        .HostParameterName,
                _ => null
            };
        }
    }
}
