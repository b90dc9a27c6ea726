/*
 * Builds Snowflake Scripting syntax-tree fragments that carry output and in-out procedure
 * parameters across a call and back. On the callee side, BuildReturnStatement returns NULL, the
 * single output variable, or an OBJECT_CONSTRUCT of name/value pairs, depending on how many
 * parameters are Out or InOut. On the caller side, BuildCall stores the call's result in
 * call_results, and HandleOutParameters emits one assignment per output argument that names a
 * variable, reading either call_results itself or one of its keys. Because those assignments read
 * call_results, they belong after the BuildCall statement. Other methods create temporary tables
 * from a query or from the last query's result set, and declare and open cursors over such tables.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// Exported through MEF under IOutParameterHelper. Most builders are virtual, so a derived
    /// helper can change naming or the shape of the output.
    /// </summary>
    [Export(typeof(IOutParameterHelper))]
    public class OutParameterHelper : IOutParameterHelper
    {
        /// <summary>
        /// Shared variable name: BuildCall assigns it and BuildOutParameterAssignment reads from
        /// it, so both sides must use this same constant.
        /// </summary>
        protected const string CALLRESULTS = "call_results";
        protected readonly SfEmit sf = SfEmit.Instance;
        protected readonly SqlEmit sql = SqlEmit.Instance;
        protected const string PROCEDURERETURNSTRING = "SC_RET_VALUE";

        [ImportingConstructor]
        public OutParameterHelper() { }

        /// <summary>
        /// Chooses the returned value by the number of Out/InOut parameters. With zero it returns
        /// RETURN NULL. With one (a) it returns the variable a. With two (a, b) it returns
        /// OBJECT_CONSTRUCT('a', :a, 'b', :b).
        /// </summary>
        public virtual SqlReturnStatement BuildReturnStatement(IEnumerable<IParameterSymbol> procedureParameters)
        {
            // The filtered sequence is lazy, so Count and First each enumerate procedureParameters
            // again.
            var outputParams = procedureParameters.Where(param => IsOutParameter(param));
            int count = outputParams.Count();
            var valueExpr = count > 1
                ? GenerateObjectConstruct(procedureParameters)
                : count == 1
                    ? sql.SingleNameExpr((SqlIdent)GetTransformedVariableName(outputParams.First().Name))
                    : sql.LiteralExpr(sql.Literal(LiteralValue.Null, comments: default));
            return sql.ReturnStatement(valueExpr);
        }

        public virtual SqlStat BuildReturnStat(IEnumerable<IParameterSymbol> procedureParameters)
        {
            return sf.Stat(BuildReturnStatement(procedureParameters), semicolon: true);
        }

        /// <summary>
        /// Identity hook. Return values and OBJECT_CONSTRUCT keys both pass their names through it,
        /// so an override renames them consistently.
        /// </summary>
        public virtual string GetTransformedVariableName(string defaultName)
        {
            return defaultName;
        }

        /// <summary>
        /// Parameters and arguments are paired by index, so argument i is taken to be the one bound
        /// to parameter i. A countOutParameter of 1 means the call returned a bare value; any other
        /// value, including the default 0, reads keyed members of call_results.
        /// </summary>
        public List<SqlStat> HandleOutParameters(IReplacerEwiProcessorContext ctx, List<IParameterSymbol> calledProcedureParameters,
                                                    SqlArgumentList callArguments, int countOutParameter = 0)
        {
            var statements = new List<SqlStat>();
            // No output parameters means no assignments, and the caller gets an empty list.
            if (calledProcedureParameters.Count(param => IsOutParameter(param)) == 0)
            {
                return statements;
            }

            for (int i = 0; i < calledProcedureParameters.Count; i++)
            {
                // Arguments that are literals or have no resolvable name get no assignment. For
                // CALL p(5, x) with both parameters OUT, only x is assigned.
                if (IsOutParameter(calledProcedureParameters[i]) && IsValidOutputVariableName(callArguments.Arguments[i]))
                {
                    SqlStat assignment = BuildOutParameterAssignment(calledProcedureParameters[i], callArguments.Arguments[i], countOutParameter);
                    statements.Add(assignment);
                }
            }

            return statements;
        }

        /// <summary>
        /// Produces call_results := (CALL name(args)); so the procedure's return value, a scalar or
        /// an object, can be read back by HandleOutParameters.
        /// </summary>
        public SfStat BuildCall(SqlName name, SqlArgumentList argumentList)
        {
            var call = sql.Call(sql.RoutineInvocation(name, argumentList));
            return sf.Stat(sf.AssignStat(sql.SimpleName(CALLRESULTS), sql.SubQuery(call,
                                                                             lpar: true,
                                                                             rpar: true)), semicolon: true);
        }


        public bool IsOutParameter(IParameterSymbol parameter)
        {
            var mode = parameter?.Mode;
            // A null parameter or a parameter with no Mode counts as not an output parameter. Only
            // Out and InOut qualify.
            return mode.HasValue && (mode.Value == ParameterModeKind.Out || mode.Value == ParameterModeKind.InOut);
        }

        /// <summary>
        /// Determines if an argument is a valid variable name for an output parameter (not a literal)
        /// </summary>
        /// <param name="argumentBase">The argument to check</param>
        /// <returns>True if the argument is a valid variable name (not a literal), false otherwise</returns>
        public bool IsValidOutputVariableName(SqlArgumentBase argumentBase)
        {
            // A regular argument may wrap another SqlArgument; that wrapper is peeled once before
            // the name is read.
            var argument = FunctionArgumentUtils.ToRegularArgument(argumentBase);
            var innerArgument = argument?.GetExpression() as SqlArgument;
            var expression = innerArgument != null
                ? FunctionArgumentUtils.GetExpression(innerArgument)
                : argument?.GetExpression();
            //If the argument is an expression, get the full name
            var argumentName = NamingUtils.GetNonTopLevelObjectName(expression);
            // Both conditions are needed: a literal is rejected even if it yields a name, and a
            // non-literal is rejected when no name comes out of it.
            return expression is not SqlLiteralExpr && !string.IsNullOrEmpty(argumentName);
        }

        /// <summary>
        /// Gets the arguments for OBJECT_CONSTRUCT (key, variable names for each output parameter)
        /// </summary>
        public void GetConstructArguments(IEnumerable<IParameterSymbol> outParameters, List<SqlArgumentBase> arguments)
        {
            // Appends to the caller's list, two entries per output parameter, in parameter order.
            // For (a OUT, b IN, c INOUT) it appends 'a', :a, 'c', :c, and b is skipped.
            foreach (var parameter in outParameters)
            {
                if (IsOutParameter(parameter))
                {
                    // Add the parameter name as key
                    arguments.Add(sql.Argument(sql.LiteralExpr(GetTransformedVariableName(parameter.Name))));
                    // Add the variable as value (using the declared name since it will be declared in our generated code)
                    arguments.Add(
                        sql.Argument(
                            sql.HostParameterName(
                                sql.SingleNameExpr(GetTransformedVariableName(parameter.Name))
                            )
                        )
                    );
                }
            }
        }


        /// <summary>
        /// Produces CREATE OR REPLACE TEMPORARY TABLE IDENTIFIER(:name) AS (query). The colon binds
        /// a variable, so the table name is that variable's run-time value.
        /// </summary>
        public virtual SqlStat BuildTempTableForCursor(ISqlName name, SqlQuery query)
        {
            var scope = sql.TemporaryScope(TempOrTemporaryKeyword.Temporary);
            var createTableStart = sql.CreateTableStart(sql.OrReplace(), scope);
            var tableName = sql.SimpleName("IDENTIFIER(:"+name.GetName(NameFormat.Fullname)+")");
            var contentSource = sql.AsSubqueryClause(sql.SubQuery(query));
            return sql.CreateTable(createTableStart, tableName, tableContentsSource: contentSource);
        }

        public SqlStat BuildTempTableForLastQuery(ISqlName name)
        {
            var scope = sql.TemporaryScope(TempOrTemporaryKeyword.Temporary);
            var createTableStart = sql.CreateTableStart(sql.OrReplace(), scope);
            var tableName = sql.SimpleName("IDENTIFIER(:" + name.GetName(NameFormat.Fullname) + ")");
            
            var tableKeword = sql.SimpleName("TABLE");
            // Builds SELECT * FROM TABLE(RESULT_SCAN(LAST_QUERY_ID())), which materializes the
            // result of the most recent query. The statement must therefore be emitted directly
            // after the query whose rows it should capture.
            var lastQueryIdRef = sql.SingleNameExpr("LAST_QUERY_ID");
            var resultScanFunc = sql.SingleNameExpr("RESULT_SCAN");
            var lastQueryIdCall = sql.FunctionExpr(lastQueryIdRef);
            var resultScanCall = sql.FunctionExpr(resultScanFunc, sql.ArgumentList(new List<SqlArgumentBase> { sql.Argument(lastQueryIdCall) }));
            var resultScanTable = sql.TableValuedFunctionCall(tableKeword, sql.ArgumentList(new List<SqlArgumentBase> { sql.Argument(resultScanCall) }));

            var columns = Sequence.Create<SqlExpr, SqlComma>(sql.SingleNameExpr("*"));
            var fromClause = sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(resultScanTable));
            var selectBody = sql.SelectBody(null, columns, Sequence.Create<SqlSelectBodyClause>(fromClause));
            var select = sql.Select(selectBody, null);
            var contentSource = sql.AsSubqueryClause(sql.SubQuery(select));
            return sql.CreateTable(createTableStart, tableName, tableContentsSource: contentSource);
        }

        public virtual IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName)
        {
            return CreateOutputCursorStatementsCore(cursorName, tempTableName, null);
        }

        /// <summary>
        /// Creates statements for output cursors from temp tables with optional ORDER BY.
        /// </summary>
        /// <param name="cursorName">Name of the cursor variable</param>
        /// <param name="tempTableName">Name of the temporary table containing the result set</param>
        /// <param name="orderBy">Optional ORDER BY clause to apply to the cursor</param>
        /// <returns>Collection of statements to create and open the cursor from the temp table</returns>
        public virtual IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName, SqlOrderBy orderBy)
        {
            return CreateOutputCursorStatementsCore(cursorName, tempTableName, orderBy);
        }

        /// <summary>
        /// Iterator method: nothing is built until it is enumerated, and each enumeration builds
        /// new nodes. It yields exactly two statements: LET cursor CURSOR FOR SELECT * FROM
        /// IDENTIFIER('temp') [ORDER BY ...]; followed by OPEN cursor;.
        /// </summary>
        private IEnumerable<SqlStat> CreateOutputCursorStatementsCore(string cursorName, string tempTableName, SqlOrderBy orderBy)
        {
            // Here the table name goes inside a single-quoted literal. The temp-table builders
            // instead bind a variable with a colon.
            var tableIdentifier = sql.TableOrQueryFactor(sql.SimpleName("IDENTIFIER('" + tempTableName + "')"));
            var fromClause = sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(tableIdentifier)
            );
            // Create ordered body when we have ORDER BY, otherwise simple body
            var selectBodyElements = new List<SqlSelectBodyClause>();
            selectBodyElements.Add(fromClause);
            // ORDER BY is added after FROM, which matches the clause order in the generated
            // SELECT.
            if (orderBy != null)
            {
                selectBodyElements.Add(orderBy);
            }
            var selectBody = sql.SelectBody(null, Sequence.Create<SqlExpr, SqlComma>(sql.SingleNameExpr("*")),
                                          Sequence.Create<SqlSelectBodyClause>(selectBodyElements));
            var setValues = sql.Select(selectBody, null);
            var cursorNameRef = sql.SimpleName(cursorName);
            var query = sql.CursorSetQueryOrName(setValues);
            var cursorDeclaration = sf.CursorDeclaration(cursorNameRef, query, null);
            yield return sf.Stat(sf.InlineDeclaration(cursorDeclaration), semicolon: true);
            //Add the open statement for the cursor
            yield return sf.Stat(sql.OpenStatement(cursorNameRef), semicolon: true);
        }

        /// <summary>
        /// In this class the result is the same unordered cursor as the two-argument overload;
        /// orderColumnName has no effect on the output.
        /// </summary>
        public virtual IEnumerable<SqlStat> CreateOutputCursorStatements(string cursorName, string tempTableName, string orderColumnName)
        {
            return CreateOutputCursorStatements(cursorName, tempTableName);
        }

        protected SfStat BuildAssignment(SqlArgumentBase argument, SqlExpr valueExpression)
        {
            // The assignment target is the argument's own variable name, taken from its
            // regular-argument expression.
            var argumentName = NamingUtils.GetNonTopLevelObjectName(FunctionArgumentUtils.ToRegularArgument(argument)?.GetExpression());
            return sf.Stat(sf.AssignStat(sql.SimpleName(argumentName), valueExpression), semicolon: true);
        }

        protected virtual SqlStat BuildOutParameterAssignment(IParameterSymbol calledProcedureParameter, SqlArgumentBase callArgument,
                                                                int countOutParameter)
        {
            string varName = calledProcedureParameter.Name;
            // With exactly one output parameter, call_results holds the value itself. Otherwise it
            // holds an object. For parameter p2 with a count of 2, the value read is the
            // host-parameter reference call_results:p2.
            string assignTarget = countOutParameter == 1
                                        ? CALLRESULTS
                                        : $"call_results:{varName}";
            var postFilterArgument = sql.HostParameterName(sql.SingleNameExpr(assignTarget));
            var argumentExp = FunctionArgumentUtils.ToRegularArgument(callArgument)?.GetExpression();
            // An argument such as obj:key is a member of an object variable, so it is updated
            // through OBJECT_INSERT rather than assigned directly.
            if (argumentExp is SfSemiStructuredAccessExpression objectMember)
            {
                return BuildAssignmentForObject(objectMember, postFilterArgument);
            }
            else
            {
                return BuildAssignment(callArgument, postFilterArgument);
            }   
        }

        /// <summary>
        /// Produces obj := OBJECT_INSERT(obj, 'key', value, TRUE);. The TRUE flag lets
        /// OBJECT_INSERT overwrite a key that already exists in obj.
        /// </summary>
        protected virtual SfStat BuildAssignmentForObject(SfSemiStructuredAccessExpression objectMember, SqlExpr assignmentValue)
        {
            var hostParamName = (objectMember.Expression as SqlHostParameterName)?.Identifier;
            string objectKey = objectMember.MemberName.GetName(NameFormat.Fullname);
            var objectInsertArgs = sql.ArgumentList(new List<SqlArgumentBase> {
                        sql.Argument(hostParamName),
                        sql.Argument(sql.LiteralExpr(sql.Literal(objectKey))),
                        sql.Argument(assignmentValue),
                        sql.Argument(sql.LiteralExpr(sql.Literal(true)))
                    });
            var objectInsert = sql.SingleNameExpr("OBJECT_INSERT");
            var updateObject = sql.FunctionExpr(objectInsert, objectInsertArgs);
            var assignment = sf.AssignStat(sql.SimpleName(NamingUtils.GetNonTopLevelObjectName(hostParamName)), updateObject);
            return sf.Stat(assignment, semicolon: true);
        }

        /// <summary>
        /// All parameters can be passed in; GetConstructArguments keeps only the Out and InOut
        /// ones.
        /// </summary>
        protected virtual SqlExpr GenerateObjectConstruct(IEnumerable<IParameterSymbol> outParameters)
        {
            var arguments = new List<SqlArgumentBase>();
            GetConstructArguments(outParameters, arguments);
            return GetObjectConstruct(arguments);
        }

        protected SqlFunctionExpr GetObjectConstruct(List<SqlArgumentBase> arguments)
        {
            return sql.FunctionExpr(
                        sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                        sql.ArgumentList(arguments)
                    );
        }
    }
}
