/*
 * Rewrites T-SQL procedure constructs as Snowflake Scripting. For cursors, it stages a SELECT into
 * a temporary table with collision-free column names and, when needed, an extra ROW_NUMBER column.
 * It then declares and opens a cursor that reads the table back in that order without the extra
 * column. For a called procedure's results, it assigns SC_RET_VALUE to the return variable and
 * pairs each output parameter, by position, with the caller's declared local variables. Nodes are
 * built through the inherited sql and sf factories, and variable names pass through the injected
 * transformation provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Exported under the "TSql-&gt;Snow" contract for both helper interfaces, so an import of
    /// either one resolves to this class.
    /// </summary>
    [Export("TSql->Snow", typeof(IOutParameterHelper))]
    [Export("TSql->Snow", typeof(ITSqlOutParameterHelper))]
    public class TSqlOutParameterHelper : OutParameterHelper, ITSqlOutParameterHelper
    {
        /// <summary>
        /// Base name of the hidden row-number column; GetCursorOrderColumnName appends _1, _2 and
        /// so on while an output column already uses the name.
        /// </summary>
        private const string CursorOrderColumn = "SSC_CURSOR_ORDER";

        /// <summary>
        /// Supplies the naming rule for procedure variables; GetTransformedVariableName defers to
        /// it, which also covers the return variable in HandleOutParameters.
        /// </summary>
        private readonly IProcedureVariableTransformationProvider procedureVariableTransformationProvider;

        [ImportingConstructor]
        public TSqlOutParameterHelper(IProcedureVariableTransformationProvider procedureVariableTransformationProvider) : base()
        {
            this.procedureVariableTransformationProvider = procedureVariableTransformationProvider;
        }

        public SqlReturnStatement BuildReturnStatementWithExistingReturn(SqlReturnStatement node, IEnumerable<IParameterSymbol> procedureParameters, IDecorable decorable, string ewi = "")
        {
            // The constructed object carries SC_RET_VALUE, the RETURN value or 0, and the output
            // parameters, so the caller reads all of them from one result.
            var newReturnValueExpression = this.GenerateObjectConstructWithExistingReturn(node, procedureParameters);

            var returnStatement = this.sql.ReturnStatement(newReturnValueExpression);

            // A null or empty ewi leaves the statement bare; otherwise the message is attached as
            // a comment above it through decorable.
            returnStatement = string.IsNullOrEmpty(ewi)
                ? returnStatement
                : returnStatement.AddCommentInPosition(CommentPos.Above, ewi, this.sql, decorable);

            return returnStatement;
        }

        public override string GetTransformedVariableName(string defaultName)
        {
            return this.procedureVariableTransformationProvider.TransformName(defaultName);
        }

        public SqlStat BuildTempTableForCursor(ISqlName name, SqlQuery query, bool preserveUnspecifiedOrder)
        {
            // Any query other than a SqlSelect goes to the base builder unchanged: no renaming, no
            // order column, and preserveUnspecifiedOrder is not used.
            if (query is not SqlSelect selectQuery)
            {
                return base.BuildTempTableForCursor(name, query);
            }

            var selectBody = selectQuery.SelectBody;
            // Output names are made unique before staging, since one table cannot hold two columns
            // of the same name; SELECT a, a stages its second column as a_1.
            var physicalOutputNames = AllocatePhysicalOutputNames(
                selectBody.Columns.Select(GetOutputName).ToList());
            // Only columns whose physical name differs from their output name are re-aliased; the
            // rest stay as written.
            var projectedColumns = RenameOutputColumns(selectBody.Columns, physicalOutputNames);

            if (preserveUnspecifiedOrder || TSqlOutputCursorShape.RequiresPrivateOrderColumn(selectQuery))
            {
                // Passing the already unique physical names keeps the row-number column from
                // clashing with a renamed column as well as an original one.
                var orderColumnName = GetCursorOrderColumnName(physicalOutputNames);
                // Ordinals are resolved against projectedColumns before the order column is
                // appended, so ORDER BY 2 still means the second column of the query.
                var orderedColumns = ResolveOrderBy(selectBody.OrderByClause, projectedColumns);
                // ROW_NUMBER needs an ordering in its window even when the query has none; ORDER
                // BY NULL supplies one that sorts by no column.
                orderedColumns ??= this.sql.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(
                    this.sql.OrderDirection(this.sql.SingleNameExpr(SqlEmit.Instance.Ident("NULL")))));
                var windowSpecification = this.sql.WindowSpecification(null, null, orderedColumns, null);
                var rowNumberCall = this.sql.CompositeFunction(
                    this.sql.SingleNameExpr(SqlEmit.Instance.Ident("ROW_NUMBER")),
                    this.sql.ArgumentList(),
                    Sequence.Create<ISqlPostFunction>(this.sql.OverExpression(
                        this.sql.WindowNameOrSpecification((Choice<SqlName, SqlWindowSpecification>)windowSpecification))));
                // The numbering becomes an extra aliased column, for example ROW_NUMBER() OVER
                // (ORDER BY x) AS SSC_CURSOR_ORDER. CreateOutputCursorStatements later sorts by
                // this column and excludes it.
                var orderColumn = this.sql.ExprAlias(
                    rowNumberCall,
                    this.sql.AsClause(this.sql.SimpleName(SqlEmit.Instance.Ident(orderColumnName)), true));

                projectedColumns.Add(orderColumn);

                var cursorOutputBody = selectBody.Copy(
                    startOptions: null,
                    columns: Sequence.Create<SqlExpr, SqlComma>(projectedColumns),
                    selectBodyClauses: null);

                return base.BuildTempTableForCursor(
                    name,
                    selectQuery.Copy(selectBody: cursorOutputBody));
            }

            // Same rewrite without the order column: only the renamed projection changes.
            var unorderedBody = selectBody.Copy(
                startOptions: null,
                columns: Sequence.Create<SqlExpr, SqlComma>(projectedColumns),
                selectBodyClauses: null);

            return base.BuildTempTableForCursor(
                name,
                selectQuery.Copy(selectBody: unorderedBody));
        }

        public override IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName, string orderColumnName)
        {
            // SELECT * EXCLUDE (orderColumn) returns the staged columns while hiding the helper
            // column from the cursor's rows.
            var selectAllFromTemporaryTable = this.sf.SelectAsterisk(
                this.sql.SingleNameExpr(SqlEmit.Instance.Ident("*")),
                this.sql.FunctionExpr(
                    this.sql.SingleNameExpr(SqlEmit.Instance.Ident("EXCLUDE")),
                    this.sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(this.sql.Argument(this.sql.SingleNameExpr(SqlEmit.Instance.Ident(orderColumnName)))))));
            // The table is named through IDENTIFIER('...') text, so tempTableName is embedded
            // between single quotes exactly as given.
            var temporaryTableSource = this.sql.TableOrQueryFactor(
                this.sql.SimpleName(SqlEmit.Instance.Ident($"IDENTIFIER('{tempTableName}')")));
            var fromClause = this.sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(temporaryTableSource));
            // Sorting by the hidden column restores the row order numbered when the table was
            // filled.
            var orderClause = this.sql.OrderBy(
                Sequence.Create<SqlOrderByValue, SqlComma>(
                    this.sql.OrderDirection(this.sql.SingleNameExpr(SqlEmit.Instance.Ident(orderColumnName)))));
            var cursorOutputSelect = this.sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(selectAllFromTemporaryTable),
                Sequence.Create<SqlSelectBodyClause>(fromClause, orderClause));
            var select = this.sql.Select(cursorOutputSelect);
            var cursorSimpleName = this.sql.SimpleName(SqlEmit.Instance.Ident(cursorName));
            var cursorDeclaration = this.sf.CursorDeclaration(
                cursorSimpleName,
                this.sql.CursorSetQueryOrName(select));
            // The declaration is yielded before OPEN because the cursor must exist before it is
            // opened; lazy consumers receive the two statements in that order.
            yield return this.sf.Stat(this.sf.InlineDeclaration(cursorDeclaration), true);

            yield return this.sf.Stat(this.sql.OpenStatement(cursorSimpleName), true);
        }

        public static string GetCursorOrderColumnName(IEnumerable<string> outputNames)
        {
            // Names first go through the same allocation as the staged columns, so generated names
            // such as x_1 are reserved too. Empty names of unnamed expressions are ignored, and
            // matching ignores case.
            var reservedNames = AllocatePhysicalOutputNames(outputNames)
                .Where(name => !string.IsNullOrEmpty(name))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            var name = CursorOrderColumn;
            var suffix = 1;

            // Example: outputs [ID, SSC_CURSOR_ORDER, ssc_cursor_order_1] reject the base name and
            // then SSC_CURSOR_ORDER_1, so the result is SSC_CURSOR_ORDER_2.
            while (reservedNames.Contains(name))
            {
                name = $"{CursorOrderColumn}_{suffix}";
                suffix++;
            }

            return name;
        }

        /// <summary>
        /// Returns one name per input, by index. The first occurrence of a name keeps it, and later
        /// ones become name_N with the lowest N that clashes with neither any input name nor an
        /// earlier result.
        /// </summary>
        private static List<string> AllocatePhysicalOutputNames(IEnumerable<string> outputNames)
        {
            var logicalNames = outputNames.ToList();
            // Every input name is reserved up front, so a generated name can never take a name
            // that a later column already carries.
            var reservedPhysicalNames = logicalNames
                .Where(name => !string.IsNullOrEmpty(name))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);
            var physicalNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var duplicateLogicalNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var physicalOutputNames = new List<string>();

            foreach (var logicalName in logicalNames)
            {
                if (string.IsNullOrEmpty(logicalName))
                {
                    // Unnamed expressions keep an empty name, so several of them never collide or
                    // get suffixes.
                    physicalOutputNames.Add(logicalName);
                    continue;
                }

                var physicalName = logicalName;
                var suffix = 1;
                // Example: [A, A, A_1] gives [A, A_2, A_1]. The second A skips A_1 because the
                // third column owns it. Matching ignores case, so [a, A] gives [a, A_1].
                if (!duplicateLogicalNames.Add(logicalName) || physicalNames.Contains(logicalName))
                {
                    while (reservedPhysicalNames.Contains(physicalName)
                        || physicalNames.Contains(physicalName))
                    {
                        physicalName = $"{logicalName}_{suffix}";
                        suffix++;
                    }
                }

                physicalNames.Add(physicalName);
                physicalOutputNames.Add(physicalName);
            }

            return physicalOutputNames;
        }

        /// <summary>
        /// physicalNames must line up index by index with columns, as AllocatePhysicalOutputNames
        /// returns them.
        /// </summary>
        private static List<SqlExpr> RenameOutputColumns(Sequence<SqlExpr, SqlComma> columns, IReadOnlyList<string> physicalNames)
        {
            var projectedColumns = new List<SqlExpr>();

            for (var i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                var logicalName = GetOutputName(column);
                var physicalName = physicalNames[i];

                // Unchanged names, including the empty names of unnamed expressions, keep the
                // column exactly as written.
                if (string.Equals(physicalName, logicalName, StringComparison.OrdinalIgnoreCase))
                {
                    projectedColumns.Add(column);
                    continue;
                }

                // An existing alias is replaced rather than wrapped, so a second "x AS a" becomes
                // "x AS a_1".
                var expression = column is SqlExprAlias alias
                    ? alias.Expr
                    : column;
                projectedColumns.Add(SqlEmit.Instance.ExprAlias(
                    expression,
                    SqlEmit.Instance.AsClause(SqlEmit.Instance.SimpleName(SqlEmit.Instance.Ident(physicalName)), true)));
            }

            return projectedColumns;
        }

        /// <summary>
        /// An alias takes priority, and a bare name is taken in its fully qualified form. Any other
        /// expression yields an empty string, which exempts it from renaming and reservation.
        /// </summary>
        private static string GetOutputName(SqlExpr column)
        {
            if (column is SqlExprAlias alias)
            {
                return alias.GetAliasName();
            }

            if (column is ISqlSingleNameExpr singleNameExpr)
            {
                return singleNameExpr.GetName(NameFormat.FullyQualified);
            }

            return string.Empty;
        }

        /// <summary>
        /// Only positional references are rewritten, since the window's ORDER BY takes expressions;
        /// other sort items are copied unchanged.
        /// </summary>
        private static SqlOrderBy? ResolveOrderBy(SqlOrderBy? orderBy, IReadOnlyList<SqlExpr> columns)
        {
            // With no ORDER BY this returns null, and BuildTempTableForCursor falls back to ORDER
            // BY NULL.
            if (orderBy == null)
            {
                return null;
            }

            var resolvedValues = new List<SqlOrderByValue>();
            foreach (var orderValue in orderBy.Columns)
            {
                // Only an integer literal from 1 to the column count is a position; ORDER BY 0, or
                // ORDER BY 5 over three columns, is kept as written.
                if (orderValue is SqlOrderDirection orderDirection
                    && orderDirection.Expr is SqlSignedNumericLiteral numericLiteral
                    && int.TryParse(numericLiteral.Literal.Text, out var position)
                    && position > 0
                    && position <= columns.Count)
                {
                    // Example: columns [a, b AS x] with ORDER BY 2 DESC becomes ORDER BY b DESC;
                    // the alias is unwrapped to its expression.
                    var resolvedExpression = columns[position - 1] is SqlExprAlias alias
                        ? alias.Expr
                        : columns[position - 1];

                    resolvedValues.Add(orderDirection.Copy(resolvedExpression));
                    continue;
                }

                resolvedValues.Add(orderValue);
            }

            return SqlEmit.Instance.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(resolvedValues));
        }

        public List<SqlStat> HandleOutParameters(IReplacerEwiProcessorContext ctx, List<IParameterSymbol> calledProcedureParameters, string returnName)
        {
            // When the called procedure has no output parameters, the list comes back empty even
            // if returnName is set.
            var outParameters = calledProcedureParameters.Count(param => this.IsOutParameter(param));
            var statementList = new List<SqlStat>();

            if (outParameters == 0)
            {
                return statementList;
            }

            var hasReturn = !string.IsNullOrEmpty(returnName);
            SqlStat outParameterAssingnment;

            // ctx must be a TSqlToSnowContext, or the cast throws. Declared names are gathered in
            // declaration order, which the pairing below depends on.
            var declareVariables = this.GetDeclareVariables(((TSqlToSnowContext)ctx).SnowScriptProcedureDeclarations);

            if (hasReturn)
            {
                // The return status is read as GET(:call_results, 'SC_RET_VALUE') into the
                // transformed return variable.
                outParameterAssingnment = this.BuildOutParameterAssignment("SC_RET_VALUE", this.GetTransformedVariableName(returnName));
                statementList.Add(outParameterAssingnment);

                // Dropping the return variable keeps the remaining declared names aligned by
                // position with the output parameters.
                this.RemoveReturnValueFromVariables(declareVariables, returnName);
            }

            var outParametersOrdered = this.GetOutParameters(calledProcedureParameters);

            // Pairing is positional. With declarations @ret, @a, @b, returnName @ret and outputs
            // p1, p2, a receives p1 and b receives p2. Fewer variables than output parameters
            // makes the index throw ArgumentOutOfRangeException.
            for (var i = 0; i < outParametersOrdered.Count; i++)
            {
                // outParametersOrdered[i] is an IParameterSymbol, so the virtual overload runs,
                // reading a host parameter rather than calling GET.
                outParameterAssingnment = this.BuildOutParameterAssignment(outParametersOrdered[i], declareVariables[i]);
                statementList.Add(outParameterAssingnment);
            }

            return statementList;
        }

        protected virtual SqlStat BuildOutParameterAssignment(IParameterSymbol calledProcedureParameter, string callArgument)
        {
            // Leading and trailing @ are trimmed, so @Total reads from the host name
            // call_results:Total.
            var parameterName = calledProcedureParameter.Name.Trim('@');
            var hostName = "call_results:" + parameterName;
            return this.BuildAssignment(callArgument, this.sql.HostParameterName(this.sql.SingleNameExpr(SqlEmit.Instance.Ident(hostName))));
        }

        /// <summary>
        /// Reads the keyed entry with GET(:call_results, key) and assigns it to execArg;
        /// HandleOutParameters uses this for SC_RET_VALUE.
        /// </summary>
        protected SqlStat BuildOutParameterAssignment(string calledProcedureParameter, string execArg)
        {
            var getCallResultsFunction = this.BuildGetFunction(calledProcedureParameter);

            return this.BuildAssignment(execArg, getCallResultsFunction);
        }

        /// <summary>
        /// Builds the object result with the SC_RET_VALUE key first. The returned value follows it,
        /// or 0 when the RETURN statement has none, and the output-parameter pairs come after.
        /// </summary>
        protected SqlExpr GenerateObjectConstructWithExistingReturn(SqlReturnStatement node, IEnumerable<IParameterSymbol> outParameters)
        {
            // The key literal comes first, so the return value added next becomes its value.
            var procedureArguments = new List<SqlArgumentBase>
            {
                this.sql.Argument(this.sql.LiteralExpr(SqlEmit.Instance.Literal("SC_RET_VALUE"))),
            };

            if (node.ReturnValue.HasValue)
            {
                procedureArguments.Add(this.sql.Argument(node.ReturnValue.Value as SqlExpr));
            }
            else
            {
                // A bare RETURN gives the caller the status 0.
                procedureArguments.Add(this.sql.Argument(this.sql.SignedNumericLiteral(0)));
            }

            this.GetConstructArguments(outParameters, procedureArguments);


            return this.GetObjectConstruct(procedureArguments);
        }

        /// <summary>
        /// Emits variableName := valueExpression, with the name used as one identifier.
        /// </summary>
        private SfStat BuildAssignment(string variableName, SqlExpr valueExpression)
        {
            return this.sf.Stat(
                this.sf.AssignStat(
                    this.sql.SimpleName(SqlEmit.Instance.Ident(variableName)),
                    valueExpression),
                true);
        }

        /// <summary>
        /// The key is passed as a string literal, so the lookup is by exact key text.
        /// </summary>
        private SqlFunctionExpr BuildGetFunction(string calledProcedureParameter)
        {
            var argList = new List<SqlArgumentBase>()
            {
                this.sql.Argument(this.sql.HostParameterName(this.sql.SingleNameExpr(SqlEmit.Instance.Ident("call_results")))),
                this.sql.Argument(this.sql.LiteralExpr(SqlEmit.Instance.Literal(calledProcedureParameter))),
            };

            return this.sql.FunctionExpr(
                this.sql.SingleNameExpr(SqlEmit.Instance.Ident("GET")),
                this.sql.ArgumentList(argList));
        }

        /// <summary>
        /// Only local variable declarations are read, and only the first name of each; other
        /// declaration items are skipped.
        /// </summary>
        private List<string> GetDeclareVariables(List<SqlDeclarationItemWithSemiColon> declarationItemWithSemiColons)
        {
            var variableNames = new List<string>();

            foreach (var declaration in declarationItemWithSemiColons)
            {
                if (declaration.Item is SqlLocalVariableDeclare localVariableDeclare &&
                    localVariableDeclare.VariablesNames.Names.First is SqlSimpleName simpleName)
                {
                    variableNames.Add(simpleName.Name.Text);
                }
            }

            return variableNames;
        }

        /// <summary>
        /// Keeps the parameters in call order, which HandleOutParameters relies on for pairing.
        /// </summary>
        private List<IParameterSymbol> GetOutParameters(List<IParameterSymbol> parameterSymbols)
        {
            var outParameters = new List<IParameterSymbol>();
            foreach (var param in parameterSymbols.Where(x => this.IsOutParameter(x)))
            {
                outParameters.Add(param);
            }

            return outParameters;
        }

        private void RemoveReturnValueFromVariables(List<string> variablesDeclared, string returnName)
        {
            // The @ is trimmed only from returnName, the match ignores case, and only the first
            // match is removed.
            var variableToRemove = variablesDeclared.Find(x =>
                returnName.Trim('@').Equals(x, StringComparison.OrdinalIgnoreCase));
            if (variableToRemove != null)
            {
                variablesDeclared.Remove(variableToRemove);
            }
        }
    }
}
