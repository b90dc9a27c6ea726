using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using LanguageName = Miberia.SnowFlake.Sql.Ast.LanguageName;

namespace Miberia.Snow.OraToSnow
{
    public static class OraProceduralTransformationUtils
    {

        private const string EmptyBodyDueToException = "Empty body due to an exception";

        private const string Asterisk = "*";

        /// <summary>
        /// Resolve the target name of an INTO argument.
        /// If the argument is a simple name it is 
        /// returned as is, otherwise a pretty printed
        /// version is given to ensure that any constructed
        /// element has a name.
        /// </summary>
        /// <param name="argument"> The argument to resolve. </param>
        /// <param name="ctx"> The context to use during PrettyPrint. </param>
        /// <returns> The string representation of the alias of this argument. </returns>
        private static string IntoTargetAlias(SqlArgumentBase argument, OraToSnowContext ctx)
        {
            // A simple target name is preferred because it becomes the column alias referenced by
            // the outer levels; the pretty printed text is the fallback so every column still gets
            // an alias.
            SqlArgument sqlArgument = argument as SqlArgument;
            if (sqlArgument is not null)
            {
                SqlExpr target = sqlArgument.Expr;
                if (target is not null)
                {
                    string name = NameManipulationUtils.GetExpressionName(target);
                    if (!string.IsNullOrEmpty(name))
                    {
                        return name;
                    }
                }
            }
            return CommonUtils.PrettyPrint(argument, ctx.CurrentFileLocator)
                .Trim();
        }

        /// <summary>
        /// Obtain the SqlProcedureParameterList based on the original parameters.
        /// </summary>
        /// <param name="originalParameters"> The parameter list of the original procedure. </param>
        /// <returns> The parameter list of the new procedure. </returns>
        public static SqlParameterList GetProcedureParameterList(SqlParameterList originalParameters)
        {
            // A null parameter list is replaced by an emitted empty list so the procedure
            // definition always has a parameter list.
            if (originalParameters is null)
            {
                SqlEmit emit = SqlEmit.Instance;
                return emit.ParameterList(true, null, true);
            }
            else
            {
                return originalParameters;
            }
        }

        /// <summary>
        /// Obtain the body of the procedure including the original using the JS Pipeline.
        /// </summary>
        /// <param name="node"> The CompoundNode that belongs to the body of the procedure. </param>
        /// <param name="procedureName"> The name of the new procedure. </param>
        /// <param name="originalProcedureName"> The name of the original procedure. </param>
        /// <param name="ctx"> The context of the process. </param>
        /// <param name="ewiMessages"> The EWI messages obtained from the tranformation. </param>
        /// <returns> The SqlProcedureBodyString that represents the body of the new procedure. </returns>
        public static SqlRoutineBody GetProceduralBody(
            ICompound node,
            string procedureName,
            string originalProcedureName,
            OraToSnowContext ctx,
            out List<string> ewiMessages,
            bool shouldEmitExecRelatedHelpers = true)
        {
            try
            {
                Zenletia.Common.Tools.Transform.Transformer<OraToJsContext> transformer = ctx.TransformationVisitors
                .GetBottomUpTransformer<OraToJsContext>("Ora->Js", Zenletia.Common.Visitor.Traversal.PreOrder |
                Zenletia.Common.Visitor.Traversal.PostOrder);

                // The procedure body gets its own context, copied from the outer one, so EWI
                // messages and results of this body are gathered apart; package constants start
                // from an empty dictionary.
                OraToJsContext procBodyCtx = new OraToJsContext(ctx.EwiManager, ctx.ParsingErrorMessageCustomizer, ctx.LocationService, ctx.ExceptionHandler)
                {
                    AssessmentState = ctx.AssessmentState,
                    CustomDatabaseName = ctx.CustomDatabaseName,
                    CustomSchemaName = ctx.CustomSchemaName,
                    ItemInstance = ctx.ItemInstance,
                    ParentFileName = ctx.ParentFileName,
                    ProcedureName = procedureName,
                    SymbolResolver = ctx.SymbolResolver,
                    TransformationVisitors = ctx.TransformationVisitors,
                    UdfManager = ctx.UdfManager,
                    CodeModelWriter = ctx.CodeModelWriter,
                    Logger = ctx.Logger,
                    PartitionKey = ctx.PartitionKey,
                    InputPath = ctx.InputPath,
                    CurrentFileName = ctx.CurrentFileName,
                    CurrentFileType = ctx.CurrentFileType,
                    CurrentFileLocator = ctx.CurrentFileLocator,
                    PackagesAsSchemas = ctx.PackagesAsSchemas,
                    UserDefinedFunctionTargetTransformation = ctx.UserDefinedFunctionTargetTransformation,
                    PackageConstantDictionary = new Dictionary<string, OraPlConstantDeclaration>(),
                    ShouldEmitExecRelatedHelpers = shouldEmitExecRelatedHelpers,
                    CurrentPackageName = ctx.CurrentPackageName,
                    OriginalProcedureOrFunctionName = originalProcedureName,
                    CurrentImplicitSchema = ctx.CurrentImplicitSchema,
                    ShouldTransformSynonyms = ctx.ShouldTransformSynonyms,
                    EmbeddedCodeStartLine = ctx.EmbeddedCodeStartLine,
                    ProceduralContext = ctx.ProceduralContext,
                    CodeUnitInformationHierarchy = ctx.CodeUnitInformationHierarchy,
                    TopLevelsInformation = ctx.TopLevelsInformation,
                    AssessmentSetup = ctx.AssessmentSetup,
                };

                // Set before the transformer runs so removed nodes are treated accordingly during
                // the traversal.
                Decorations.SetShouldIgnoreRemovedNodes(node, ctx.ItemInstance);
                transformer.Execute(node, procBodyCtx, ctx);
                ewiMessages = procBodyCtx.EwiMessages;
                return GetJsProgram(procBodyCtx, ctx, procedureName);
            }
            catch
            {
                ewiMessages = new List<string>();
                return EmitEmptyErrorProcedure(procedureName, EmptyBodyDueToException, ctx);
            }
        }

        /// <summary>
        /// Obtain the program using the pipeline given.
        /// </summary>
        /// <param name="jsContext"> The context of the transformation. </param>
        /// <param name="snowContext"> The context of the snowtransformation.</param>
        /// <param name="procedureName"> The name of the procedure being built. </param>
        /// <returns> The Sql Procedure Output using Js. </returns>
        public static SqlRoutineBody GetJsProgram(OraToJsContext jsContext, OraToSnowContext snowContext, string procedureName)
        {
            // Only a JSProgram as the first result is usable as a body; anything else falls back
            // to the empty error body.
            if (jsContext.Result[0] is Zenletia.JavaScript.AST.JSProgram jsProgram)
            {
                return SfEmit.Instance.ProcedureJsBody(jsProgram);
            }
            return EmitEmptyErrorProcedure(procedureName, EmptyBodyDueToException, snowContext);
        }

        /// <summary>
        /// Emit a SfCreateProcedure based on a set of given elements.
        /// </summary>
        /// <param name="procedureName"> The name of the procedure. </param>
        /// <param name="parameterList"> The list of parameters of the procedure. </param>
        /// <param name="returnsType"> The basic return type of the procedure. </param>
        /// <param name="procedureBody"> The transformed JS program used as body of the procedure. </param>
        /// <param name="ctx"> The transformation context. </param>
        /// <param name="language"> The language of the generated code. </param>
        /// <returns> The SfCreateProcedure using given elements. </returns>
        public static SfCreateProcedure EmitSfProcedure(
            SqlName procedureName,
            SqlParameterList parameterList,
            SqlReturnsType returnsType,
            SqlRoutineBody procedureBody,
            OraToSnowContext ctx,
            SfCommentClause commentClause = null,
            LanguageName language = LanguageName.Javascript)
        {
            SfEmit sf = SfEmit.Instance;
            SqlEmit sql = SqlEmit.Instance;
            SqlLanguageClause lang = sql.LanguageClause(sf.SpecificLanguague(sf.LanguagueNameKeyword(language)));
            SfExecuteAsClause clause = sf.ExecuteAsClause(sf.Caller());
            // The characteristics are emitted in this order: language, the optional comment, then
            // EXECUTE AS CALLER.
            List<ISqlRoutineCharacteristic> characteristics = [lang];
            if (commentClause is not null)
            {
                characteristics.Add(commentClause);
            }
            characteristics.Add(clause);

            return sf.CreateProcedure(sql.CreateProcedureStart(new[] { sql.OrReplace() }), procedureName,
            sql.ReturnsClause(returnsType), procedureBody, GetProcedureParameterList(parameterList), characteristics);
        }

        /// <summary>
        /// Passing no arguments keeps the original columns unaliased and leaves HAVING as it is.
        /// </summary>
        public static SqlSelect CreateSelectWithoutInto(SqlSelect original)
        {
            return CreateSelectWithoutInto(original, null, null, false);
        }

        /// <summary>
        /// Removes the INTO clause of a SELECT ... INTO, aliasing each column to its INTO target,
        /// and selects the value of the given return statement over it as a derived table.
        /// </summary>
        /// <param name="select"> The SqlSelectIntoVariable to be transformed. </param>
        /// <param name="ctx"> The transformation context. </param>
        /// <param name="returnStat"> The return statement of the Function returning this select .</param>
        /// <returns> The transformed SqlSelectintoVariable. </returns>
        public static SqlSelect CreateSelectWithSubquery(SqlSelect select, OraToSnowContext ctx, SqlReturnStatement returnStat)
        {
            return CreateSelectWithSubquery(select, ctx, ProcessColumns(returnStat));
        }

        /// <summary>
        /// Builds a wrapped query from a SELECT ... INTO: its columns are aliased to their INTO targets, then
        /// every step wraps the query as a derived table, exposing the step value under its column together
        /// with the columns still available. The given value is finally projected over the result.
        /// </summary>
        /// <param name="select"> The SELECT ... INTO statement. </param>
        /// <param name="ctx"> The transformation context. </param>
        /// <param name="projection"> The value to project, referencing the INTO targets as names. </param>
        /// <param name="steps"> The steps applied over the query, in execution order. </param>
        /// <param name="aggregateQueriedColumns"> Whether every queried column is aggregated. </param>
        /// <returns> The wrapped query. </returns>
        public static SqlSelect CreateSelectWithSubquery(SqlSelect select, OraToSnowContext ctx, SqlExpr projection,
            IReadOnlyList<OraLiftedBodyStep> steps, bool aggregateQueriedColumns = false)
        {
            SqlEmit sql = SqlEmit.Instance;
            var arguments = select.SelectBody.IntoClause.Arguments;
            SqlSelect root = CreateSelectWithoutInto(select, ctx, arguments, aggregateQueriedColumns);

            // Only the target of the first INTO argument is carried up through the wrapping
            // levels; any other INTO targets are visible only to the first wrap.
            string rootAlias = IntoTargetAlias(arguments[0], ctx);
            List<string> live = [rootAlias];
            foreach (OraLiftedBodyStep step in steps)
            {
                // A step without a condition column is exposed under its variable name but is not
                // added to live, so later levels do not carry it; only condition columns survive
                // to upper levels.
                string conditionColumn = step.ConditionColumn ?? step.Variable;
                List<SqlExpr> stepColumns = [sql.ExprAlias(step.Value, sql.AsClause(sql.SimpleName(conditionColumn), aas: true))];
                foreach (string name in live)
                {
                    // The column being written is skipped so the new value replaces it rather than
                    // appearing twice.
                    if (!name.Equals(conditionColumn, StringComparison.OrdinalIgnoreCase))
                    {
                        stepColumns.Add(sql.SingleNameExpr(name));
                    }
                }
                if (step.ConditionColumn is not null)
                {
                    live.Add(step.ConditionColumn);
                }
                root = SelectOverDerivedTable(stepColumns, root);
            }

            return SelectOverDerivedTable(new List<SqlExpr> { projection }, root);
        }

        /// <summary>
        /// Builds the query for a lifted body: the primary query built from the queried SELECT ... INTO
        /// statements (when there are any), wrapped once per step so that each step value is exposed under its
        /// column together with the columns still available, and finally the given value projected over it.
        /// Without queried statements the first step is selected without a FROM clause.
        /// </summary>
        /// <param name="ctx"> The transformation context. </param>
        /// <param name="rootQueries"> The queried SELECT ... INTO statements, in execution order. </param>
        /// <param name="rootAggregate"> Whether every source column is aggregated. </param>
        /// <param name="rootInits"> The single-row steps folded into the primary query. </param>
        /// <param name="steps"> The steps applied over the primary query, in execution order. </param>
        /// <param name="projection"> The value to project. </param>
        /// <returns> The lifted query. </returns>
        public static SqlSelect EmitLiftedSelect(OraToSnowContext ctx, IReadOnlyList<SqlSelect> rootQueries, bool rootAggregate,
            IReadOnlyList<OraLiftedBodyStep> rootInits, IReadOnlyList<OraLiftedBodyStep> steps, SqlExpr projection)
        {
            SqlEmit sql = SqlEmit.Instance;
            List<string> live = new List<string>();
            SqlSelect current = rootQueries.Count > 0 ? BuildQueryRoot(ctx, rootQueries, rootAggregate, rootInits, live) : null;
            foreach (OraLiftedBodyStep step in steps)
            {
                string column = step.ConditionColumn ?? step.Variable;
                List<SqlExpr> stepColumns = [sql.ExprAlias(step.Value, sql.AsClause(sql.SimpleName(column), aas: true))];
                // A step that reassigns a column already exposed replaces it: the new value takes
                // the alias and the old one is not carried up, so each column name appears once
                // per level.
                bool alreadyLive = false;
                foreach (string name in live)
                {
                    if (name.Equals(column, StringComparison.OrdinalIgnoreCase))
                    {
                        alreadyLive = true;
                    }
                    else
                    {
                        stepColumns.Add(sql.SingleNameExpr(name));
                    }
                }
                // Only new names are tracked, so live stays free of duplicates under
                // case-insensitive comparison.
                if (!alreadyLive)
                {
                    live.Add(column);
                }
                // Without a primary query the first step becomes a FROM-less SELECT of one row;
                // every later step wraps the previous level as a derived table.
                current = current is null
                    ? sql.Select(sql.SelectBody(columns: stepColumns))
                    : SelectOverDerivedTable(stepColumns, current);
            }

            if (current is not null)
            {
                return SelectOverDerivedTable(new List<SqlExpr> { projection }, current);
            }
            // Reached only when there are neither queried statements nor steps, so the value is
            // selected with no FROM clause.
            return sql.Select(sql.SelectBody(columns: new List<SqlExpr> { projection }));
        }

        /// <summary>
        /// Builds the primary query for an in-body wrap. With several queried statements, the first column of
        /// each one is aliased to its INTO target over the FROM and WHERE of the first statement. With a single
        /// one, its columns are aliased to their INTO targets and the single-row statements, when present, are
        /// cross joined as a derived table of constant columns, skipping those reassigned later.
        /// </summary>
        /// <param name="ctx"> The transformation context. </param>
        /// <param name="rootQueries"> The queried SELECT ... INTO statements, in execution order. </param>
        /// <param name="rootAggregate"> Whether every source column is aggregated. </param>
        /// <param name="rootInits"> The single-row SELECT ... INTO statements folded into the primary. </param>
        /// <param name="live"> Receives the INTO target alias of every column still exposed by the result. </param>
        /// <returns> The primary query. </returns>
        private static SqlSelect BuildQueryRoot(OraToSnowContext ctx, IReadOnlyList<SqlSelect> rootQueries, bool rootAggregate,
            IReadOnlyList<OraLiftedBodyStep> rootInits, List<string> live)
        {
            SqlEmit sql = SqlEmit.Instance;
            // With several queried statements only the first column of each is used, and all of
            // them are evaluated over the FROM, WHERE and other clauses of the first statement, so
            // they must share that source.
            if (rootQueries.Count > 1)
            {
                List<SqlExpr> columns = new List<SqlExpr>();
                foreach (SqlSelect statement in rootQueries)
                {
                    string targetAlias = IntoTargetAlias(statement.SelectBody.IntoClause.Arguments[0], ctx);
                    live.Add(targetAlias);
                    SqlExpr value = statement.SelectBody.Columns.First;
                    // An existing alias is dropped so the column can be re-aliased to its INTO
                    // target.
                    if (value is SqlExprAliasBase alias) value = alias.Expr;
                    if (rootAggregate) value = BuildAnyValueCall(value);
                    columns.Add(sql.ExprAlias(value, sql.AsClause(sql.SimpleName(targetAlias), aas: true)));
                }

                SqlSelectBody body = rootQueries[0].SelectBody;
                // With every column wrapped in ANY_VALUE and no GROUP BY, the query always yields
                // one row even over no input rows; HAVING COUNT(*) > 0 keeps the empty case empty,
                // so an INTO with no source row still gives no result.
                SqlHavingClause having = rootAggregate ? BuildNonEmptyRowsClause() : body.HavingClause;
                SqlSelectBodyClause[] clauses = [body.FromClause, body.WhereClause, body.GroupByClause, having, body.WindowsClause,
                    body.OrderByClause, body.HierarchicalClause];
                return sql.Select(body.Copy(null, columns, sql.SelectBodySequence(clauses)));
            }

            SqlSelect query = rootQueries[0];
            live.Add(IntoTargetAlias(query.SelectBody.IntoClause.Arguments[0], ctx));
            // With no single-row steps the query needs no cross join and is simply stripped of
            // INTO.
            if (rootInits.Count == 0) return CreateSelectWithoutInto(query, ctx, query.SelectBody.IntoClause.Arguments, rootAggregate);

            List<SqlExpr> constantColumns = new List<SqlExpr>();
            for (int index = 0; index < rootInits.Count; index++)
            {
                OraLiftedBodyStep init = rootInits[index];
                // When a variable is assigned by several single-row steps, only the last
                // assignment is kept as a constant column, so the cross joined table never exposes
                // two columns with the same alias. For example, inits x, y, x keep only y and the
                // second x.
                if (IsReassignedLater(rootInits, index)) continue;
                constantColumns.Add(sql.ExprAlias(init.Value, sql.AsClause(sql.SimpleName(init.Variable), aas: true)));
            }
            return CreateSelectWithoutIntoOver(query, ctx, rootAggregate,
                sql.Select(sql.SelectBody(columns: constantColumns)));
        }

        private static bool IsReassignedLater(IReadOnlyList<OraLiftedBodyStep> inits, int index)
        {
            for (int next = index + 1; next < inits.Count; next++)
            {
                if (inits[next].Variable.Equals(inits[index].Variable, StringComparison.OrdinalIgnoreCase)) return true;
            }
            return false;
        }

        private static SqlSelect CreateSelectWithoutIntoOver(SqlSelect original, OraToSnowContext ctx, bool aggregateColumns, SqlSelect crossJoined)
        {
            SqlEmit sql = SqlEmit.Instance;
            SqlSelectBody body = original.SelectBody;
            Sequence<SqlExpr, SqlComma> columns = ProcessColumnsWithAliases(body, ctx, body.IntoClause.Arguments, aggregateColumns);
            List<SqlFromElement> elements = new List<SqlFromElement>();
            if (body.FromClause is not null)
            {
                foreach (var table in body.FromClause.Tables)
                {
                    elements.Add(table);
                }
            }
            // The constants are added as one more FROM element, a comma cross join; since that
            // derived table has no FROM it holds exactly one row, so the row count of the original
            // query is unchanged.
            elements.Add(sql.DerivedTableFactor(sql.SubQuery(crossJoined, true, true)));
            SqlFromClause from = sql.FromClause(true, tables: Zenletia.Common.AST.Sequence.Create<SqlFromElement, SqlComma>(elements.ToArray()));
            // Same rule as the single-query path: aggregated columns always give one row, so
            // COUNT(*) > 0 keeps a source with no rows from yielding a row of nulls.
            SqlHavingClause having = aggregateColumns ? BuildNonEmptyRowsClause() : body.HavingClause;
            SqlSelectBodyClause[] clause = [from, body.WhereClause, body.GroupByClause, having, body.WindowsClause,
                body.OrderByClause, body.HierarchicalClause];
            return sql.Select(body.Copy(null, columns, sql.SelectBodySequence(clause)));
        }

        /// <summary>
        /// Builds the name of the current procedure qualified by the implicit schema and the package when
        /// they are known. A name that is already qualified, or one without a known qualifier, is returned as is.
        /// </summary>
        /// <param name="ctx"> The transformation context. </param>
        /// <returns> The name of the procedure, with its path if it is known. </returns>
        public static string BuildQualifiedProcedureName(OraToSnowContext ctx)
        {
            // Any dot is taken to mean the name is already qualified, so no schema or package is
            // prepended.
            if (ctx.ProcedureOrFunctionName.Contains('.'))
            {
                return ctx.ProcedureOrFunctionName;
            }

            var qualifier = string.IsNullOrEmpty(ctx.CurrentImplicitSchema)
                ? string.Empty
                : ctx.CurrentImplicitSchema;

            // Example: schema S and package P give S.P.name, only P gives P.name, and neither
            // gives name unchanged.
            if (!string.IsNullOrEmpty(qualifier))
            {
                qualifier = string.IsNullOrEmpty(ctx.CurrentPackageName)
                    ? qualifier
                    : string.Join('.', [qualifier, ctx.CurrentPackageName]);
            }
            else if (!string.IsNullOrEmpty(ctx.CurrentPackageName))
            {
                qualifier = ctx.CurrentPackageName;
            }

            return string.IsNullOrEmpty(qualifier)
                ? ctx.ProcedureOrFunctionName
                : string.Join('.', [qualifier, ctx.ProcedureOrFunctionName]);
        }

        private static SqlRoutineBody EmitEmptyErrorProcedure(string procedureName, string reasonEmpty, OraToSnowContext ctx)
        {
            FullLocation nodeLocation = ctx.LocationService.GetLocation(ctx.OriginalNode, ctx);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The reason is written as a JavaScript line comment so the body stays valid
            // JavaScript while being empty.
            sb.Append($"// {reasonEmpty} ");
            SfAsStringBody output = SfEmit.Instance.AsStringBody(sb.ToString());
            ctx.EwiProcessor.AddEwiDecoration(output, ctx, IssueName.EmptyProcedure, CommentPos.Above, [procedureName, nodeLocation.Line.ToString()]);

            return output;
        }

        private static SqlSelect CreateSelectWithoutInto(SqlSelect original, OraToSnowContext ctx, Sequence<SqlArgumentBase, SqlComma> arguments,
            bool aggregateColumns = false)
        {
            SqlEmit sql = SqlEmit.Instance;
            SqlSelectBody body = original.SelectBody;
            Sequence<SqlExpr, SqlComma> columns = arguments is not null ? ProcessColumnsWithAliases(body, ctx, arguments, aggregateColumns) : body.Columns;
            SqlHavingClause having = body.HavingClause;
            // ANY_VALUE turns every column into an aggregate; the replacing HAVING COUNT(*) > 0
            // drops the single row an aggregate over zero rows would still produce, and the
            // original HAVING is discarded.
            if (aggregateColumns)
            {
                having = BuildNonEmptyRowsClause();
            }
            SqlSelectBodyClause[] clause = [body.FromClause, body.WhereClause, body.GroupByClause, having, body.WindowsClause,
                body.OrderByClause, body.HierarchicalClause];
            SqlSelectBody newBody = body.Copy(columns: columns, selectBodyClauses: sql.SelectBodySequence(clause));
            return sql.Select(newBody);
        }

        private static SqlSelect CreateSelectWithSubquery(SqlSelect select, OraToSnowContext ctx, Sequence<SqlExpr, SqlComma> columns)
        {
            SqlSelect original = CreateSelectWithoutInto(select, ctx, select.SelectBody.IntoClause.Arguments);
            return SelectOverDerivedTable(columns, original);
        }

        /// <summary>
        /// Each call adds one nesting level: SELECT columns FROM (inner).
        /// </summary>
        private static SqlSelect SelectOverDerivedTable(Sequence<SqlExpr, SqlComma> columns, SqlSelect inner)
        {
            SqlEmit emit = SqlEmit.Instance;
            SqlDerivedTableFactor derivedTable = emit
                .DerivedTableFactor(emit.SubQuery(inner, true, true));
            SqlFromClause fromDerivedTable = emit.FromClause(true, tables: Sequence.Create<SqlFromElement, SqlComma>(derivedTable));
            SqlSelectBody newBody = emit.SelectBody(columns: columns,
                selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(fromDerivedTable));
            return emit.Select(newBody);
        }

        private static Sequence<SqlExpr, SqlComma> ProcessColumns(SqlReturnStatement node)
        {
            // A return value that is not a SqlExpr becomes a null column entry.
            var expr = node.ReturnValue.Value as SqlExpr;
            return new List<SqlExpr> { expr };
        }

        private static Sequence<SqlExpr, SqlComma> ProcessColumnsWithAliases(SqlSelectBody node, OraToSnowContext ctx, Sequence<SqlArgumentBase, SqlComma> arguments,
            bool aggregateColumns = false)
        {
            Sequence<SqlExpr, SqlComma> columns = node.Columns;
            List<SqlExpr> newElements = new List<SqlExpr>();
            // Columns and INTO arguments are matched by position; arguments must hold at least as
            // many entries as there are columns, or the indexer fails.
            for (int i = 0; i < columns.Count; ++i)
            {
                string alias = IntoTargetAlias(arguments[i], ctx);
                SqlExpr value = columns[i];
                if (aggregateColumns)
                {
                    value = BuildAnyValueCall(value);
                }
                SqlExprAlias expr = SqlEmit.Instance.ExprAlias(value,
                    SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName(alias), aas: true));
                newElements.Add(expr);
            }
            return newElements;
        }

        private static SqlExpr BuildAnyValueCall(SqlExpr expr)
        {
            return BuildFunctionCall("ANY_VALUE", expr);
        }

        private static SqlHavingClause BuildNonEmptyRowsClause()
        {
            SqlEmit emit = SqlEmit.Instance;
            SqlExpr countAll = BuildFunctionCall("COUNT", emit.SingleNameExpr(Asterisk));
            SqlExpr condition = emit.Gt(countAll, emit.LiteralExpr(0));
            return emit.HavingClause(Sequence.Create<SqlExpr, SqlComma>(new List<SqlExpr> { condition }, null, false));
        }

        private static SqlExpr BuildFunctionCall(string name, SqlExpr argument)
        {
            SqlEmit emit = SqlEmit.Instance;
            SqlSingleNameExpr function = emit.SingleNameExpr(name);
            SqlArgument sqlArgument = emit.Argument(argument);
            SqlArgumentList argumentList = emit.ArgumentList(new List<SqlArgumentBase> { sqlArgument });
            return emit.FunctionExpr(function, argumentList);
        }
    }
}
