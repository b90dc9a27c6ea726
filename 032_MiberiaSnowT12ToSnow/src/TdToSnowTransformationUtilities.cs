/*
 * Helpers that turn T12 SQL syntax trees into Snowflake SQL trees while procedures are translated
 * to JavaScript. Nested statements go through ApplyTransformToSnow, which builds a fresh embedded
 * context from the JavaScript context, runs the replacer registered as "T12->SqlSnow", then prints
 * EWI markers; TransformNodeToSnow and the select helpers pass the result on to
 * TdToJsTransformationUtilities as JavaScript statements. The identifier checks ask the symbol
 * resolver whether a name must be renamed, quoted or treated as a built-in variable. The type
 * converters, builders (window function, GET_DDL select, UDF call, UPPER, concatenation) and
 * CLUSTER BY extraction all emit nodes through one shared SqlEmit instance. The JSON and
 * unicode-escape helpers work on plain strings.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Traversals.PrintEwis;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ProceduralScope = Miberia.Snow.Common.ProceduralScope;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Stateless apart from the shared emitter and function mapper; every member is static and
    /// reads or changes only the nodes and contexts passed in.
    /// </summary>
    public static class TdToSnowTransformationUtilities
    {
        /// <summary>
        /// Prefix and postfix for generated column names; nothing in this class reads them.
        /// </summary>
        public const string NewColumnNamePrefix = "XXX_";
        public const string NewColumnNamePostfix = "_XXX";
        /// <summary>
        /// Kept with its single quotes, so IsSnowFlakeDateStandard matches only a format literal
        /// that still has its quotes: "'YYYY-MM-DD'" matches, but "YYYY-MM-DD" does not.
        /// </summary>
        public const string SnowFlakeDateStandard = "'yyyy-mm-dd'";

        private const string Varchar = "varchar";

        /// <summary>
        /// Shared mapper used by CheckIfHasColumnTarget, which skips renaming a column whose target
        /// name is a valid single-access function.
        /// </summary>
        private static SqlSingleAccessFunctionMapper singleAccessFunctionMapper = new TdSingleAccessFunctionMapper();

        /// <summary>
        /// Single emitter instance used by every builder here to create Snowflake AST nodes.
        /// </summary>
        private static SqlEmit sqlEmit = SqlEmit.Instance;

        /// <summary>
        /// Simple numeric type names that TransformType maps to NUMBER. The default HashSet
        /// comparer is case-sensitive, so the lookup needs GetName to return these exact upper-case
        /// spellings.
        /// </summary>
        private static readonly HashSet<string> supportedTypes = new HashSet<string>()
        {
            "DOUBLE PRECISION",
            "REAL",
            "NUMBER",
            "NUMERIC",
            "DECIMAL",
            "DEC",
            "INTEGER",
            "SMALLINT",
            "BIGINT",
            "TINYINT",
            "BYTEINT",
            "NUMBER",
            "FLOAT",
            "INT"
        };

        /// <summary>
        /// Builds a comma sequence of the plain expressions in a GROUP BY list, for use as a window
        /// PARTITION BY list.
        /// </summary>
        private static Sequence<SqlExpr, SqlComma> TransformGroupingElement(Sequence<SqlGroupingElement, SqlComma> groupingElementList)
        {
            // Only SqlGroupingExpr elements are kept; every other kind of grouping element is
            // dropped, so the sequence can be shorter than the GROUP BY list.
            return Sequence.Create<SqlExpr, SqlComma>(groupingElementList.Where((SqlGroupingElement groupingElement) => groupingElement is SqlGroupingExpr).ToList().Cast<SqlGroupingExpr>().Select((SqlGroupingExpr groupingExpr) => groupingExpr.Expr).ToList(), null, false);
        }

        public static bool ContainsIgnoringCase(this string text, string word)
        {
            // Ordinal case-insensitive search, so "OrderDate".ContainsIgnoringCase("date") is
            // true.
            return text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Maps any date/time type to DATE and the numeric types listed in supportedTypes to
        /// NUMBER; every other type is returned as the same instance.
        /// </summary>
        public static SqlDataType TransformType(SqlDataType type)
        {
            // Applies to every SqlDateTimeType, so TIME and TIMESTAMP also become DATE here,
            // unlike ConvertDataType.
            if (type is SqlDateTimeType)
            {
                return sqlEmit.DateTimeType(sqlEmit.Date(new Comments()));
            }

            if (supportedTypes.Contains(type.GetName(NameFormat.Simple)))
            {
                return sqlEmit.SimpleDataType(sqlEmit.TypeAliasKeyword(SqlTypeAlias.NUMBER, new Comments()), null);
            }

            return type;
        }

        /// <summary>
        /// Returns the converted compound, or null when the conversion threw (embeddedContext is
        /// then null) or produced something that is not a SqlCompound.
        /// </summary>
        public static SqlCompound TransformNodeToSnow(ISqlCompound node, T12ToJsTransformerContext ctx, out T12EmbeddedStatementContext embeddedContext)
        {
            IAst ast = node;
            ApplyTransformToSnow(ref ast, ctx, out embeddedContext);

            if (embeddedContext != null && ast is SqlCompound newNode)
            {
                // The node has been handled as a whole, so the outer visitor is told not to walk
                // into its original children.
                ctx.Visitor.SkipChildren();
                return newNode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts the node and, on success, emits it as a JavaScript statement into target,
        /// passing the embedded context along for parameter bindings; nothing is added when the
        /// conversion returns null.
        /// </summary>
        public static void TransformNodeToSnowAndAddJSStat(ISqlCompound node, IBuilderSlot target, T12ToJsTransformerContext ctx)
        {
            SqlCompound transformedNode = TransformNodeToSnow(node, ctx, out T12EmbeddedStatementContext embeddedContext);
            if (transformedNode != null)
            {
                TdToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(transformedNode, target, embeddedContext);
            }
        }

        public static bool IsSnowFlakeDateStandard(string formatValue)
        {
            // Lower-cases only the argument, which matches because the constant is already lower
            // case.
            return formatValue.ToLower().Equals(SnowFlakeDateStandard);
        }

        /// <summary>
        /// True when the name resolves to a column symbol that carries a target name, that target
        /// differs from the column's own name ignoring case, and that target is not a valid
        /// single-access function. A null context or resolver gives false.
        /// </summary>
        public static bool CheckIfHasColumnTarget(string nodeText, T12ToSnowReplacerContext context)
        {
            if (context == null || context.SymbolResolver == null) return false;
            var columnSymbol = context.SymbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(nodeText)) as ColumnSymbol;
            // Example: a column "Code" with target name "CODE" gives false because the names
            // differ only by case; with target "NEW_CODE" it gives true.
            return columnSymbol != null && !string.IsNullOrEmpty(columnSymbol.ColumnTargetName)
                && !columnSymbol.ColumnTargetName.Equals(columnSymbol.Name, StringComparison.OrdinalIgnoreCase)
                && !singleAccessFunctionMapper.IsValidSingleAccessFunction(columnSymbol.ColumnTargetName);
        }

        /// <summary>
        /// All three conditions must hold: the node sits in a query-with context, that query
        /// context refers to DBC, and the word is a key of the DBC reserved-word map. A null
        /// context always gives false.
        /// </summary>
        public static bool CheckIfReservedWordMustChange(string nodeText, T12ToSnowReplacerContext context = null)
        {
            bool isWithinQueryContext = context?.IsWithinQueryWithContext() == true;
            // GetQueryContext is only consulted after the query-with check succeeds.
            bool hasDbcReference = isWithinQueryContext && context?.GetQueryContext().HasDbcReference == true;
            bool isDbcReservedWord = T12ReservedWordsMapping.DbcWordsDictionary.ContainsKey(nodeText);

            return isWithinQueryContext && hasDbcReference && isDbcReservedWord;
        }

        /// <summary>
        /// True only for a built-in variable name in a procedure whose target is JavaScript and
        /// that is not a trigger, when the name resolves to a parameter, local variable or column,
        /// the access is allowed by IsValidVariableOrParameterAccess, and the direct parent is not
        /// a qualified name. The context must be non-null.
        /// </summary>
        public static bool CheckIfIsBuildInVariable(string variableName, T12ToSnowReplacerContext context)
        {
            return context.ProceduralContext.To(Constants.TargetLanguages.JavaScript) == true
                && context.ProceduralContext.Is(ProceduralScope.ProceduralObjectKind.Trigger) == false
                && SSBuildInVariableNameUtils.IsBuildInVariableName(variableName)
                && IsVariableSymbol(context, variableName)
                && IsValidVariableOrParameterAccess(context)
                && (context.Parent is not SqlQualifiedNameExpr);
        }

        /// <summary>
        /// Walks the parents in the order GetParents yields them. A DML statement ends the walk,
        /// and the result is then true only if a host-parameter node was met before it. With no DML
        /// among the parents the result is true.
        /// </summary>
        public static bool IsValidVariableOrParameterAccess(T12ToSnowReplacerContext ctx)
        {
            ArrayList<Compound>.Array parentsArray = ctx.GetParents();
            bool hasHostParam = false;
            foreach (var parent in parentsArray)
            {
                if (parent is SqlHostParameterName)
                {
                    hasHostParam = true;
                    continue;
                }

                if (parent is ISqlDml)
                {
                    return hasHostParam;
                }
            }
            
            return true;
        }

        public static bool CheckIdentMustChange(string name, T12ToSnowReplacerContext context)
        {
            // Any of the three rename reasons forces a change, even for a name that is already
            // quoted.
            if (CheckIfHasColumnTarget(name.ToLower(), context) || CheckIfReservedWordMustChange(name, context) || CheckIfIsBuildInVariable(name, context))
            {
                return true;
            }

            // A name that already starts with a double quote needs no added quoting.
            if (name.StartsWith("\""))
            {
                return false;
            }

            // Otherwise the shared quoting rule decides, taking into account whether the code is a
            // script.
            return CommonUtils.ShouldAddDoubleQuote(name, context.IsScript);
        }

        /// <summary>
        /// Only the first argument that is a name decides the result. An argument counts as a name
        /// either directly or when its composite wrapper holds a plain argument whose expression is
        /// a name. Example: for (1, ship_date) the literal is skipped and ship_date gives true; for
        /// (x, ship_date) x gives false.
        /// </summary>
        public static bool CheckDateInExpression(SqlArgumentList expr)
        {
            foreach (var argument in expr.Arguments.ToList())
            {
                SqlExprName exprName;

                if (argument is SqlArgument sqlArgument && sqlArgument.Expr is SqlExprName exprNameFromArg)
                {
                    exprName = exprNameFromArg;
                }
                else
                {
                    // Arguments that are neither a plain argument with a name nor a composite
                    // around one are skipped.
                    if (argument is not SqlCompositeArgument sqlCompositeArgument) continue;

                    var compositeArgument = sqlCompositeArgument.Argument.Value;
                    if (compositeArgument is not SqlArgument compositeSqlArgument) continue;

                    SqlExprName exprNameFromComposite = compositeSqlArgument.Expr as SqlExprName;
                    if (exprNameFromComposite == null) continue;
                    else
                        exprName = exprNameFromComposite;
                }

                // Returns on the first name found, so later arguments are never looked at.
                return exprName.GetName().IndexOf("date", StringComparison.OrdinalIgnoreCase) >= 0;
            }

            return false;
        }

        /// <summary>
        /// Runs the Snowflake replacer over ast in place and reports through embeddedContext the
        /// context it built. Returns true if either the replacer or the EWI printer returns true.
        /// Any exception is swallowed: embeddedContext becomes null and the result is false, which
        /// TransformNodeToSnow treats as failure.
        /// </summary>
        public static bool ApplyTransformToSnow(ref IAst ast, T12ToJsTransformerContext jsContext, out T12EmbeddedStatementContext embeddedContext)
        {
            try
            {
                // The replacer is looked up by the contract name "T12->SqlSnow"; the same name is
                // passed to ConvertCompound by ConvertDataType.
                var visitor = jsContext.TransformationVisitors.GetReplacer<T12ToSnowReplacerContext>("T12->SqlSnow");
                var itemInstance = (AstSourceBuilder)jsContext.ItemInstance;

                // Copies resolver, naming, UDF, assessment and error-handling settings from the
                // JavaScript context, but starts a new store, an empty binding list and an empty
                // case-insensitive binding-name map, so each embedded statement collects its own
                // bindings. It is always marked as embedded in a procedural block.
                embeddedContext = new T12EmbeddedStatementContext(jsContext.EwiManager, jsContext.LocationService, jsContext.ExceptionHandler)
                {
                    CustomSchemaName = jsContext.CustomSchemaName,
                    CustomDatabaseName = jsContext.CustomDatabaseName,
                    SymbolResolver = jsContext.SymbolResolver,
                    ParentFileName = jsContext.ParentFileName,
                    TransformationVisitors = jsContext.TransformationVisitors,
                    CastTransformationObject = jsContext.CastTransformationObject,
                    IsEmbeddedInProceduralBlock = true,
                    Store = new DynamicStore(),
                    ItemInstance = itemInstance,
                    Bindings = new List<JSExpr>(),
                    BindingNameToIndexMapping = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase),
                    HasExec = jsContext.HasExec,
                    IsErrorHandler = jsContext.IsErrorHandler,
                    IsScript = jsContext.IsScript,
                    UdfManager = jsContext.UdfManager,
                    CodeModelWriter = jsContext.CodeModelWriter,
                    OverrideInstanceAsFailed = jsContext.OverrideInstanceAsFailed,
                    CodeUnitInformationHierarchy = jsContext.CodeUnitInformationHierarchy,
                    TopLevelsInformation = jsContext.TopLevelsInformation,
                    AssessmentSetup = jsContext.AssessmentSetup
                };

                // The JavaScript context is passed as the second context so the replacer can reach
                // the enclosing procedure's state.
                var ret = visitor.Execute(ref ast, embeddedContext, jsContext);

                var ewiReporterVisitor = new EwisReporterPrinter(jsContext);

                // Printing runs after the replacer so that EWIs added during conversion are
                // written into the tree. It runs whatever the replacer returned, because both
                // results are computed before they are combined.
                bool reporterRet = ewiReporterVisitor.ReportPrintEwis(ref ast);

                return ret || reporterRet;
            }
            catch (Exception)
            {
                embeddedContext = null;
                return false;
            }
        }

        /// <summary>
        /// Collects the expressions of every PARTITION BY entry in the index/partition list into
        /// one CLUSTER BY node. clusterNode is null when nothing was collected or when any step
        /// threw.
        /// </summary>
        public static void ProcessClusterBy(Sequence<TdIndexDefinitionOrPartition> nodes, out SqlClusterBy clusterNode, ITdToSnowContext ctx)
        {
            try
            {
                // Primary indexes and other entries are ignored; only TdPartitionBy entries
                // contribute.
                var clusterNodeEnumerable = nodes.Where(x => x is TdPartitionBy);
                var clusterElement = sqlEmit.Cluster();
                var expressionList = new ArrayList<SqlExpr>();
                foreach (var clusterNodeDefinition in clusterNodeEnumerable)
                {
                    GetExpressionsFromPartition(clusterNodeDefinition as TdPartitionBy, expressionList);
                }

                // Example: PARTITION BY (a, b) and PARTITION BY COLUMN (c) together give CLUSTER
                // BY (a, b, c) in that order.
                clusterNode = expressionList.Any() ? sqlEmit.ClusterBy(clusterElement, true, expressionList, true) : null;
            }
            catch (Exception)
            {
                clusterNode = null;
            }
        }

        /// <summary>
        /// Builds keyword(literal) OVER (PARTITION BY … ORDER BY sort ROWS …). PARTITION BY is
        /// taken from the enclosing GROUP BY and is null when there is none. The frame start is
        /// UNBOUNDED PRECEDING by default, or precidingValue PRECEDING when that is given. The
        /// default keyword is SUM.
        /// </summary>
        public static SqlWindowFunctionExpr GenerateWindowFunction(
            T12ToSnowReplacerContext ctx,
            Sequence<SqlOrderByValue, SqlComma> sort,
            SqlExpr literal,
            SqlExpr precidingValue = null,
            ComputationalOperationKeyword keyword = ComputationalOperationKeyword.Sum
        )
        {
            SqlWindowPartitionClause partitionExpr = GeneratePartitionClause(ctx);
            SqlGeneralSetFunctionAnsi setFunction = sqlEmit.GeneralSetFunctionAnsi(keyword, literal);
            // Example: precidingValue 2 gives ROWS 2 PRECEDING; null gives ROWS UNBOUNDED
            // PRECEDING.
            SqlWindowFrameStart windowStart = precidingValue == null ? sqlEmit.UnboundedPreceding() : sqlEmit.WindowFramePreceding(precidingValue);
            SqlOrderBy orderBy = sqlEmit.OrderBy(sort);
            SqlWindowFrameClause rowUnbounded = sqlEmit.WindowFrameClause(sqlEmit.RowsUnit(), sqlEmit.WindowFrameExtent(windowStart));
            SqlWindowNameOrSpecification windowNameOrSpecification = sqlEmit.WindowNameOrSpecification(sqlEmit.WindowSpecification(null, partitionExpr, orderBy, rowUnbounded));
            SqlWindowFunctionExpr result = sqlEmit.WindowFunctionExpr(setFunction, windowNameOrSpecification);
            return result;
        }

        /// <summary>
        /// Appends partition expressions to expressionList in source order; a null partitionBy adds
        /// nothing.
        /// </summary>
        public static void GetExpressionsFromPartition(TdPartitionBy partitionBy, ArrayList<SqlExpr> expressionList)
        {
            if (partitionBy == null) return;

            foreach (TdPartitioningLevel partitioningLevel in partitionBy.PartitioningLevel)
            {
                if (partitioningLevel is TdPartitionByColumnExpr columnPartitioningLevel)
                {
                    // Column partitioning adds one name expression for each column partition
                    // definition.
                    Option<TdColumnPartition> columnPartition = columnPartitioningLevel.ColumnPartition;
                    foreach (var item in columnPartition.Value.TColumnPartitionDefinitions)
                    {
                        // Only single-column definitions carry a name here; for any other kind,
                        // name is null and that null is what is passed to SingleNameExpr.
                        var name = (item.MultipleColumns as TdSingleColumnPartitioning)?.Name;
                        expressionList.Add(sqlEmit.SingleNameExpr(name?.GetName()));
                    }
                }
                else if (partitioningLevel is TdPartitionByExpr expressionPartitioningLevel)
                {
                    // Expression partitioning is flattened by GetExpressionsFromPartitionByExpr.
                    GetExpressionsFromPartitionByExpr(expressionPartitioningLevel, expressionList);
                }
            }
        }

        /// <summary>
        /// Inserts the statements, in order, in front of the last existing element of a
        /// program-element or statement sequence. Any other slot type throws
        /// NotImplementedException.
        /// </summary>
        public static void PrependJSStat(this IBuilderSlot target, IEnumerable<JSStat> sql_stmts)
        {
            if (target is ISequenceBuilder<IJSProgramElement> seqProgramElementTarget)
            {
                // Example: with three elements the items go in at indexes 2, 3 and so on, so the
                // former last element ends up after all of them.
                int tgt_idx = seqProgramElementTarget.Count - 1;
                foreach (var item in sql_stmts)
                {
                    seqProgramElementTarget.Insert(tgt_idx++, item);
                }
            }
            else if (target is ISequenceBuilder<JSStat> seqStatTarget)
            {
                int tgt_idx = seqStatTarget.Count - 1;
                foreach (var item in sql_stmts)
                {
                    seqStatTarget.Insert(tgt_idx++, item);
                }
            }
            else
            {
                throw new NotImplementedException($"Not implemented statement addition for target of type {target.GetType()}");
            }
        }

        public static void TransformSelectMacro(SqlSelect node, IBuilderSlot target, T12ToJsTransformerContext ctx, T12EmbeddedStatementContext embeddedContext)
        {
            // IsFirstSelect is cleared straight after the result-set variables are added to the
            // helpers slot, so they are emitted once for each context however many selects follow.
            if (ctx.IsFirstSelect)
            {
                TdToJsTransformationUtilities.Instance.AddJsResultSetVariables(ctx.HelpersManager.HelpersBuilderSlot, ctx);
                ctx.IsFirstSelect = false;
            }

            // Every select, including the first, gets an insert-into-temp call.
            InsertTempFunctionGenerator.Instance.AddInsertTempCall(target, node, embeddedContext);
        }

        /// <summary>
        /// Rebuilds the SELECT without its INTO clauses and emits it as a JavaScript statement with
        /// parameter checking.
        /// </summary>
        public static void TransformSelectInto(SqlSelect node, IBuilderSlot target, T12EmbeddedStatementContext ctx, IEwiProcessor ewiProcessor)
        {
            SfSelectBody.Builder rebuiltSelectBody = new SfSelectBody.Builder(node.SelectBody as SfSelectBody);

            var selectBodyClauses = new List<SqlSelectBodyClause>();
            // Clauses keep their original order; only SqlInto clauses are dropped.
            foreach (var clause in node.SelectBody.SelectBodyClauses)
            {
                if (clause is not SqlInto) selectBodyClauses.Add(clause);
            }

            rebuiltSelectBody.SelectBodyClauses = Sequence.Create(selectBodyClauses);
            var rebuiltNode = new SqlSelect.Builder(node)
            {
                SelectBody = rebuiltSelectBody.Build()
            }.Build();

            // Must run on the rebuilt node so that comments or the EWI end up on what is emitted,
            // while the checks use the original source that still has its INTO.
            rebuiltNode = KeepBareActivityCountEwi(node, rebuiltNode, ctx, ewiProcessor);
            TdToJsTransformationUtilities.Instance.AddJsStatementCheckingParameters(rebuiltNode, target, ctx);
        }

        /// <summary>
        /// Applies only to a SELECT whose one column is the bare name ACTIVITY_COUNT, with no FROM
        /// tables and exactly one INTO target; any other select returns rebuilt unchanged.
        /// </summary>
        private static SqlSelect KeepBareActivityCountEwi(SqlSelect source, SqlSelect rebuilt, T12EmbeddedStatementContext ctx, IEwiProcessor ewiProcessor)
        {
            var columns = source.SelectBody.Columns;
            if (columns == null || columns.Count != 1 || columns[0] is not SqlSingleNameExpr nameExpr)
            {
                return rebuilt;
            }

            var fromClause = source.SelectBody.FromClause;
            var intoClause = source.SelectBody.IntoClause;
            if (fromClause?.Tables != null || intoClause?.Arguments == null || intoClause.Arguments.Count != 1 || !nameExpr.GetName().Equals("ACTIVITY_COUNT", StringComparison.OrdinalIgnoreCase))
            {
                return rebuilt;
            }

            // Comments directly before the column are preferred; if there are none, comments
            // anywhere before the whole statement are used.
            var comments = CommentUtils.Natives.GetCommentsAtPosition(nameExpr, CommentPos.Before);
            if (comments == null || comments.Count == 0)
            {
                comments = CommentUtils.Natives.GetCommentsAtPosition(source, CommentPos.AnyBefore);
            }

            if (comments != null && comments.Count > 0)
            {
                foreach (var item in comments)
                {
                    // Existing comments are carried over to the rebuilt select, and in that case
                    // no EWI is added.
                    rebuilt = CommentUtils.Natives.AddCommentInPosition(rebuilt, CommentPos.AnyBefore, item, ctx);
                }

                return rebuilt;
            }

            // With no comments to keep, the rebuilt select is marked as a complex transformation
            // and the EWI is printed into it at once.
            ewiProcessor.AddEwiDecoration(rebuilt, ctx, IssueName.ComplexTransformation, CommentPos.AnyBefore);
            var printer = new EwisReporterPrinter(ctx);
            IAst node = rebuilt;
            printer.ReportPrintEwis(ref node);
            // Falls back to the unprinted rebuild if printing replaced the node with something
            // that is not a select.
            return node as SqlSelect ?? rebuilt;
        }

        /// <summary>
        /// Returns a fixed VARCHAR size chosen by the PERIOD element type. originalNode decides
        /// between the two TIME sizes and the two TIMESTAMP sizes; any other element type gives 0.
        /// </summary>
        public static int CalculateVarcharSize(TdPeriodType node, TdPeriodType originalNode)
        {
            if (node.DateTime.DateTime is SqlDate)
            {
                return 24;
            }
            else if (node.DateTime.DateTime is SqlTime)
            {
                // TIME uses the larger size only when the original type carried a time-zone
                // clause; a null originalNode gives the smaller size.
                if (originalNode?.DateTime.DateTime is SqlTime sqlTime && sqlTime.WithWithoutTimeZone.HasValue == true)
                {
                    return 46;
                }

                return 34;
            }
            else if (node.DateTime.DateTime is SqlTimestamp)
            {
                // For TIMESTAMP, a missing originalNode gives the larger size, unlike the TIME
                // case.
                if (originalNode == null)
                {
                    return 68;
                }
                else
                {
                    return 58;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Gives the first statement of a compilation unit; any other AST gives false and a null
        /// query.
        /// </summary>
        public static bool TryGetQueryFromSqlCompilationUnit(IAst ast, out global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement query)
        {
            if (ast is SqlCompilationUnit sqlCompUnit)
            {
                query = sqlCompUnit.Statements.First;
                return true;
            }

            query = null;
            return false;
        }

        public static string GetIntervalQualifierForDateTime(SqlIntervalQualifier nodeIntervalQualifier)
        {
            // The start keyword is read before anything else, so nodeIntervalQualifier must not be
            // null.
            var qualifier = nodeIntervalQualifier.Start.Keyword.Value.Text.ToUpper();
            if (nodeIntervalQualifier is object
                && nodeIntervalQualifier.To.HasValue == true
            )
            {
                // Example: DAY TO SECOND gives "DAY TO SECOND"; a lone MONTH gives "MONTH".
                var just = nodeIntervalQualifier.End.Value.Keyword.Value.Text.ToUpper();
                return $"{qualifier} TO {just}";
            }

            return qualifier;
        }

        /// <summary>
        /// Folds the expressions left to right into nested concatenations, so [a, b, c] gives (a ||
        /// b) || c. The list needs at least one element, because reading index 0 of an empty list
        /// throws.
        /// </summary>
        public static SqlExpr TransformListToConcatenationExpr(List<SqlExpr> exprList)
        {
            SqlExpr concatExpr = exprList[0];
            foreach (var item in exprList.Skip(1))
            {
                concatExpr = sqlEmit.Concatenation(concatExpr, item);
            }

            return concatExpr;
        }

        /// <summary>
        /// Emits PUBLIC.TIMESTAMP_DIFFERENCE_UDF(minusLeft, minusRight, 'intervalQualifier'), with
        /// the qualifier passed as a string literal.
        /// </summary>
        public static SqlFunctionExpr GetTimestampDiffernceFunctionExpr(SqlExpr minusLeft, SqlExpr minusRight, string intervalQualifier)
        {
            var nameExpr = CommonUtils.EmitSqlExprName("PUBLIC.TIMESTAMP_DIFFERENCE_UDF");
            List<SqlArgumentBase> argList = new List<SqlArgumentBase>()
            {
                sqlEmit.Argument(minusLeft),
                sqlEmit.Argument(minusRight),
                sqlEmit.Argument(sqlEmit.LiteralExpr(intervalQualifier))
            };

            return sqlEmit.FunctionExpr(nameExpr, sqlEmit.ArgumentList(argList));
        }

        public static IColumnSymbol GetColumnSymbol(T12ToSnowReplacerContext context, SqlExpr expression)
        {
            return GetColumnSymbol(context.SymbolResolver, expression);
        }

        /// <summary>
        /// First looks the column up inside the named table; if the table name is empty, the column
        /// name can't be read, or the table has no such column, it falls back to resolving the
        /// expression by name alone.
        /// </summary>
        public static IColumnSymbol GetColumnSymbol(T12ToSnowReplacerContext context, string tableName, SqlExpr columnExpr)
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                string columnName = GetColumnName(columnExpr);
                if (!string.IsNullOrEmpty(columnName))
                {
                    IColumnSymbol columnSymbol = FindColumnInTable(context.SymbolResolver, tableName, columnName);
                    if (columnSymbol != null)
                    {
                        return columnSymbol;
                    }
                }
            }

            return GetColumnSymbol(context, columnExpr);
        }

        /// <summary>
        /// Returns the first column of the table whose name matches ignoring case, or null when the
        /// table is unknown or has no symbols.
        /// </summary>
        public static IColumnSymbol FindColumnInTable(IAnsiSymbolResolver resolver, string tableName, string columnName)
        {
            ITableSymbol tableSymbol = resolver.GetSymbol<ITableSymbol>(tableName);
            if (tableSymbol == null)
            {
                return null;
            }

            var symbols = tableSymbol.Symbols;
            if (symbols == null)
            {
                return null;
            }

            return symbols
                .OfType<IColumnSymbol>()
                .FirstOrDefault(c =>
                    string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase));
        }

        public static string GetColumnName(SqlExpr columnExpr)
        {
            // For t.col only the right-hand part is returned; expressions other than names give
            // null.
            return columnExpr switch
            {
                SqlQualifiedNameExpr qualifiedName => qualifiedName.Right.GetName(),
                SqlExprName exprName => exprName.GetName(),
                _ => null
            };
        }

        /// <summary>
        /// Wraps the expression in a one-argument UPPER call.
        /// </summary>
        public static SqlFunctionExpr WrapInUpper(SqlExpr expr)
        {
            var emit = SqlEmit.Instance;
            var argList = emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(expr) });
            return emit.FunctionExpr(emit.SingleNameExpr("UPPER"), argList);
        }

        /// <summary>
        /// Checks the function name only, case-insensitively, so callers can avoid producing
        /// UPPER(UPPER(x)); the arguments are not inspected.
        /// </summary>
        public static bool IsAlreadyWrappedInUpper(SqlExpr expr)
        {
            return expr is SqlFunctionExpr funcExpr &&
                   string.Equals(funcExpr.GetNodeName(), "UPPER", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Only name expressions are resolved, by their full name text. Other expressions, failed
        /// lookups, non-column symbols and any exception from the resolver all give null.
        /// </summary>
        public static IColumnSymbol GetColumnSymbol(IAnsiSymbolResolver symbolResolver, SqlExpr expression)
        {
            if (expression is not SqlExprName nameExprForColumnMatching)
            {
                return null;
            }

            try
            {
                var key = SqlSymbolKeyFactory.Instance.CreateKey(nameExprForColumnMatching.GetName());
                return symbolResolver.GetSymbol(key) as IColumnSymbol;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// True for a select body or a CASE WHEN or ELSE branch as the parent.
        /// </summary>
        public static bool IsParentAColumnSelect(ICompound parent)
        {
            return parent is TdSelectBody ||
                parent is SqlCaseWhen ||
                parent is SqlCaseElse;
        }

        /// <summary>
        /// Error nodes come back unchanged. Date/time types with a time-zone clause are rewritten
        /// by TransformDateTimeType, and other date/time types are kept. Interval types become
        /// VARCHAR(20) with an EWI. Every other type goes through the full Snowflake replacer.
        /// </summary>
        public static SqlDataType ConvertDataType(SqlDataType node, T12ToSnowReplacerContext context)
        {
            if (!node.IsError)
            {
                node = node switch
                {
                    SqlDateTimeType dateTimeType =>
                        TransformDateTimeType(dateTimeType, context) ?? node,

                    SqlIntervalType _ =>
                        ConvertIntervalType(node, context),

                    _ =>
                        (SqlDataType)ConvertCompound(node, context, "T12->SqlSnow")
                };
            }

            return node;
        }

        /// <summary>
        /// True when the execute body is a name and the statement either has an argument list, uses
        /// the EXEC keyword, or names a symbol that resolves to a macro.
        /// </summary>
        public static bool IsExecuteMacro(SqlExecute node, IAnsiSymbolResolver symbolResolver)
        {
            if (node.ExecuteBody is not SqlExecuteBodyName name)
            {
                return false;
            }

            bool isExecute = !(name.ArgumentList == null) || node.ExecuteStart.Execute.Kind == Miberia.AnsiSql.AST.Keyword.Exec;
            // The symbol is looked up even when isExecute is already true.
            var execSymbol = symbolResolver.GetSymbol(SqlSymbolKeyFactory.Instance.CreateKey(name, null));
            return isExecute || execSymbol is IMacroSymbol;

        }

        /// <summary>
        /// Recovers the executed name from the source through the locator and, only when it
        /// resolves to a macro symbol, returns it as a qualified name. An empty recovered name or
        /// any other symbol kind gives false and a null macroName.
        /// </summary>
        public static bool TryGetGraftedExecuteMacroName(
            SqlExecuteBodyName execBody,
            IAnsiSymbolResolver symbolResolver,
            AstLocatorToken locator,
            out SqlName macroName)
        {
            macroName = null;

            string rawName = SqlAstUtils.RecoverGraftedExecuteName(execBody, locator);
            if (string.IsNullOrEmpty(rawName))
            {
                return false;
            }

            var symbol = SqlAstUtils.ResolveExecuteBodyNameSymbol(rawName, symbolResolver);
            if (symbol is not IMacroSymbol)
            {
                return false;
            }

            macroName = SqlAstUtils.BuildQualifiedName(rawName);
            return true;
        }

        /// <summary>
        /// Deserializes a JSON array of string-to-string objects. Every deserialization error is
        /// marked handled, so bad parts are skipped instead of throwing; what comes back for
        /// malformed input depends on how Newtonsoft.Json recovers.
        /// </summary>
        public static List<Dictionary<string, string>> DeserializeJsonString(string jsonData)
        {
            JsonSerializerSettings serializerSettings = new JsonSerializerSettings();
            serializerSettings.Error += delegate (object? serializer, Newtonsoft.Json.Serialization.ErrorEventArgs err)
            {
                err.ErrorContext.Handled = true;
            };
            return JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(jsonData, serializerSettings);
        }

        public static string SerializeDictionary(Dictionary<string, string> dictionary)
        {
            return JsonConvert.SerializeObject(dictionary);
        }

        /// <summary>
        /// Returns a new list of the non-null expressions in their original order; the input list
        /// is left as it is.
        /// </summary>
        public static List<SqlExpr> RemoveNullValues(List<SqlExpr> exprList)
        {
            List<SqlExpr> result = new List<SqlExpr>();
            foreach (var expr in exprList)
            {
                if (expr != null)
                {
                    result.Add(expr);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs the replacer registered under contract over the node, using a new child context
        /// built from ctx so that changes made during this nested pass stay in that context. The
        /// result is null if the converted node is not an ICompound.
        /// </summary>
        public static ICompound ConvertCompound(ICompound node, T12ToSnowReplacerContext ctx, string contract)
        {
            // Convert SqlNode to SnowFlake
            IAst snowNode = node;
            var visitor = ctx.TransformationVisitors.GetReplacer<T12ToSnowReplacerContext>(contract);
            var newCtx = new T12ToSnowReplacerContext(ctx.EwiManager, ctx.LocationService, ctx.ExceptionHandler, ctx);
            visitor.Execute(ref snowNode, newCtx, ctx);
            return snowNode as ICompound;
        }

        /// <summary>
        /// Builds SELECT get_ddl('&lt;keyword&gt;', '&lt;name&gt;') with both values as string
        /// literals, the keyword taken from its source text.
        /// </summary>
        public static SqlSelect GenerateSelectGetDdlObject(IAtom objectKeyword, SqlName objectName)
        {
            var objectTag = Sequence.Create<SqlArgumentBase, SqlComma>(new List<SqlArgumentBase>
            {
                sqlEmit.Argument(sqlEmit.LiteralExpr(objectKeyword.Text)),
                sqlEmit.Argument(sqlEmit.LiteralExpr(objectName.GetName())),
            }, null, false);

            var selectBody = sqlEmit.SelectBody(
                startOptions: null,
                columns: new ArrayList<SqlExpr>()
                {
                    sqlEmit.FunctionExpr(
                        sqlEmit.SingleNameExpr("get_ddl"),
                        sqlEmit.ArgumentList(objectTag))
                });

            return sqlEmit.Select(selectBody);
        }

        /// <summary>
        /// True when a select body and a CREATE VIEW both appear among the parents, at any depth
        /// and in either order.
        /// </summary>
        public static bool ParentsAreSelectAndView(T12ToSnowReplacerContext context)
        {
            bool hasSelectBody = false;
            bool hasCreateView = false;
            foreach (ICompound parentToken in context.GetParents())
            {
                if (parentToken is TdSelectBody)
                {
                    hasSelectBody = true;
                    continue;
                }
                else if (parentToken is SqlCreateView)
                    hasCreateView = true;
            }
            return hasSelectBody && hasCreateView;
        }

        /// <summary>
        /// True for a string literal, or for a single name whose column symbol has the type name
        /// varchar ignoring case. Every other expression, and any name that does not resolve, gives
        /// false.
        /// </summary>
        public static bool ExprIsString(SqlExpr expr, T12ToSnowReplacerContext ctx)
        {
            var isString = false;
            if (expr is SqlSingleNameExpr colExpr)
            {
                var col = SymbolUtils.GetSymbol<IColumnSymbol>(ctx, colExpr.Name.Text);
                if (col != null && col.Type != null && col.Type.Name.Equals(Varchar, StringComparison.OrdinalIgnoreCase))
                    isString = true;
            }
            else if (expr is SqlLiteralExpr litExpr)
                isString = litExpr.Literal.Kind == Miberia.AnsiSql.AST.LiteralKind.STRING;

            return isString;
        }

        public static string ReplaceUescapeChar(string escapeChar, string unicodeText)
        {
            string backSlash;

            if (escapeChar != @"\")
            {
                unicodeText = unicodeText.Replace(@"\", @"\\");
                backSlash = escapeChar;
            }
            else
            {
                backSlash = @"\\";
            }

            unicodeText = unicodeText.Replace(escapeChar, @"\u");
            return unicodeText.Replace(@"\u\u", backSlash);
        }

        public static bool UnicodeTextHasBMPEscape(string unicodeText)
        {
            // Matches a backslash, u, a plus sign and six hexadecimal digits anywhere in the text.
            Regex bMPRegex = new Regex("\\\\u\\+[A-Fa-f0-9]{6}", RegexOptions.Compiled);
            return bMPRegex.IsMatch(unicodeText);
        }

        /// <summary>
        /// Replaces an interval type with VARCHAR(20) and marks it as an unsupported data type. The
        /// EWI arguments are the original type as printed from the source, the new type name, and
        /// an empty string.
        /// </summary>
        private static SqlDataType ConvertIntervalType(SqlDataType node, T12ToSnowReplacerContext context)
        {
            var timestampTz = sqlEmit.SimpleDataType(sqlEmit.TypeAliasKeyword(SqlTypeAlias.VARCHAR, new Comments()), sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(20)));
            context.EwiProcessor.AddEwiDecoration(timestampTz, node, context, IssueName.DataTypeNotSupported, CommentPos.Before,
            [
                CommonUtils.PrettyPrint(node, context.CurrentFileLocator),
                timestampTz.GetName(NameFormat.Simple),
                string.Empty
            ]);

            return timestampTz;
        }

        /// <summary>
        /// Handles only TIMESTAMP and TIME that carry a time-zone clause; any other date/time type
        /// returns null so the caller keeps the original node.
        /// </summary>
        private static SqlDataType TransformDateTimeType(SqlDateTimeType dateTimeType, T12ToSnowReplacerContext context)
        {

            if (dateTimeType.DateTime is SqlTimestamp sqlTimestamp && sqlTimestamp.WithWithoutTimeZone.HasValue == true)
            {
                // A given precision is carried over as the type size; without one the size is
                // omitted.
                var precision = sqlTimestamp.TimePrecision.HasValue ? GetPrecision(sqlTimestamp.TimePrecision.Value.TypePrecision.GetPrecisionValue()) : null;
                SqlDataTypeSize size = precision != null ? sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precision)) : null;

                // TIMESTAMP with a time-zone clause becomes TIMESTAMP_TZ with no EWI.
                return sqlEmit.DateTimeType(SfEmit.Instance.TimestampTZ(size));
            }

            if (dateTimeType.DateTime is SqlTime sqlTime && sqlTime.WithWithoutTimeZone.HasValue == true)
            {
                var precision = sqlTime.TimePrecision.HasValue ? GetPrecision(sqlTime.TimePrecision.Value.TypePrecision.GetPrecisionValue()) : null;
                SqlDataTypeSize size = precision != null ? sqlEmit.DataTypeSize(sqlEmit.LiteralPrecision(precision)) : null;
                var snowTimeType = sqlEmit.DateTimeType(sqlEmit.Time(size));
                // TIME has no time-zone form here, so it becomes plain TIME with the precision
                // kept and is marked with an EWI.
                context.EwiProcessor.AddEwiDecoration(snowTimeType, context, IssueName.TimeWithTimeZoneNotSupported, CommentPos.Before);
                return snowTimeType;
            }

            return null;
        }

        /// <summary>
        /// A precision that parses as an integer becomes a numeric literal, for example "6" gives
        /// 6; any other text becomes a string literal.
        /// </summary>
        private static SqlLiteral GetPrecision(string precision)
        {
            if (int.TryParse(precision, out int varcharSize))
            {
                return sqlEmit.Literal(varcharSize);
            }

            return sqlEmit.Literal(precision);
        }

        /// <summary>
        /// A parenthesized list is flattened, so PARTITION BY (a, b) adds a and b separately; any
        /// other expression is added as a whole.
        /// </summary>
        private static void GetExpressionsFromPartitionByExpr(TdPartitionByExpr partitionExpr, ArrayList<SqlExpr> expressionList)
        {
            if (partitionExpr.Expr is SqlParenthesizedExpr partitionByExpr)
            {
                foreach (SqlExpr expression in partitionByExpr.Expr)
                {
                    expressionList.Add(expression);
                }
            }
            else
            {
                expressionList.Add(partitionExpr.Expr);
            }
        }

        /// <summary>
        /// Columns count as variables here together with parameters and local variables.
        /// </summary>
        private static bool IsVariableSymbol(T12ToSnowReplacerContext ctx, string nodeText)
        {
            var symbol = ctx.SymbolResolver.GetSymbol(SymbolUtils.GetSymbolKey(nodeText));
            return symbol is IParameterSymbol
                    || symbol is ILocalVariableSymbol
                    || symbol is IColumnSymbol;
        }

        /// <summary>
        /// Gives a PARTITION BY built from the enclosing select's GROUP BY expressions, or null
        /// when the direct parent is not a select body or its GROUP BY holds no plain grouping
        /// expression.
        /// </summary>
        private static SqlWindowPartitionClause GeneratePartitionClause(T12ToSnowReplacerContext ctx)
        {
            SqlWindowPartitionClause partitionExpr = null;

            var parent = ctx.Parent as SqlSelectBody;
            if (parent is not null && parent.GroupByClause is not null && parent.GroupByClause.Columns.Any(groupingExpr => groupingExpr is SqlGroupingExpr))
            {
                Sequence<SqlExpr, SqlComma> groupByList = TransformGroupingElement(parent.GroupByClause.Columns);
                partitionExpr = SqlEmit.Instance.WindowPartitionClause(null, groupByList);
                // Records a true boolean decoration on the GROUP BY clause in the item instance,
                // under a fixed decoration key, once that clause has been used for the partition.
                ctx.ItemInstance.GetDecoration<bool>(637408506456694656L).Save(parent.GroupByClause, true);
            }

            return partitionExpr;
        }
    }
}
