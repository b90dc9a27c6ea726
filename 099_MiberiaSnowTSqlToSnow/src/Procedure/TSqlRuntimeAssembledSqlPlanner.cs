/*
 * Plan builds one Census of the procedure body and then runs TryPlan on each execute with an
 * sp_executesql body that the census found outside dynamic SQL blocks. The census holds input
 * parameters, single-variable locals, SET statements per target variable and name occurrence
 * counts. TryPlan checks that the statement variable is assembled only by the SET statements it
 * sees, and turns their flattened operands into text pieces. It then tries a direct plan for a
 * SELECT whose parameter definition it can read. If the execute is not a top-level statement, or
 * its parameters cannot be read that way, TryPlanBatch asks TSqlRuntimeAssembledBatch to locate a
 * query in the assembled text and cuts the pieces down to that query. A successful plan joins the
 * pieces with numbered markers and records the same SQL on every assignment and on the execute
 * through TSqlDecorations.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Procedure;

/// <summary>
/// Plans the template rewrite of dynamic SQL that a procedure assembles in a local string variable through
/// SET accumulations and runs with sp_executesql. Literal operands stay as text, QUOTENAME of a readable variable
/// becomes an identifier filler, and a variable after a trailing ORDER BY becomes a sort-direction filler;
/// the boundaries between pieces are marked. Several unsupported shapes are decorated with the helper fallback.
/// </summary>
public static class TSqlRuntimeAssembledSqlPlanner
{
    /// <summary>
    /// Opens a block comment that Marker closes after the piece index, so each marked boundary
    /// stays a comment inside the SQL.
    /// </summary>
    public const string MarkerPrefix = "/*SSC_RAF_";
    /// <summary>
    /// Text written into the template for each QUOTENAME operand; it has only word characters, so a
    /// join that touches a letter or digit on its other side is rejected by
    /// BoundariesAreBetweenTokens.
    /// </summary>
    public const string IdentifierFiller = "SSC_RAF_ID";
    /// <summary>
    /// Text written for the trailing sort-direction variable, so the template still ends in a valid
    /// ORDER BY clause.
    /// </summary>
    public const string SortDirectionFiller = "ASC";

    /// <summary>
    /// Matched as a substring of each declared parameter type, so both OUT and OUTPUT reject the
    /// definition.
    /// </summary>
    private const string OutputMarker = "OUT";
    private const string NVarcharTypeName = "NVARCHAR";
    private const string VarcharTypeName = "VARCHAR";
    /// <summary>
    /// Matches piece text that ends in ORDER BY, trailing whitespace allowed; only the literal
    /// three operands before a sort direction is tested with it.
    /// </summary>
    private static readonly Regex TrailingOrderBy = new(@"\bORDER\s+BY\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Matches printed dynamic SQL text that begins, after dashes and whitespace, with a BARE
    /// comment naming one variable; group 1 is that name with its @.
    /// </summary>
    private static readonly Regex BareVariablePattern = new(@"^[-\s]*/\*<<BARE:(@[\p{L}_][\p{L}\p{N}_$@]*)[#~*]", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Captures the first run of ASCII letters after leading whitespace, used to check that the
    /// assembled text starts with SELECT.
    /// </summary>
    private static readonly Regex FirstWord = new(@"^\s*([A-Za-z]+)", RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// A whole-word INTO anywhere in the text, including inside string literals or comments, makes
    /// IsRowQuery fail.
    /// </summary>
    private static readonly Regex IntoWord = new(@"\bINTO\b", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    public static string Marker(int index) => $"{MarkerPrefix}{index}*/";

    /// <summary>
    /// The census is built once for the whole body, so its counts cover every statement and not
    /// just the code before a given execute; each execute is then planned on its own.
    /// </summary>
    public static void Plan(TSqlRoutineBody body, SqlCreateProcedure procedure, bool returnsOnlyDynamicRows, TSqlPreProcessContext context)
    {
        if (body.GetStatements() is not { } statements) return;
        var census = new TSqlRuntimeAssembledSqlPlanner.Census(body, procedure, context);
        foreach (var execute in census.Executes)
        {
            TryPlan(execute, statements, census, returnsOnlyDynamicRows, context);
        }
    }

    /// <summary>
    /// Self is a read of the statement variable, Literal a quoted string operand, Identifier a
    /// QUOTENAME of one variable, and SortDirection any other variable operand.
    /// </summary>
    public enum OperandKind { Self, Literal, Identifier, SortDirection }

    /// <summary>
    /// Single walk over the routine body that gathers everything TryPlan checks; its dictionaries
    /// compare names ignoring case and store them without the leading @.
    /// </summary>
    private sealed class Census
    {
        /// <summary>
        /// Occurrences of each variable name outside dynamic SQL blocks, declarations and
        /// references alike; TryPlan compares this with the occurrences it can account for.
        /// </summary>
        private readonly Dictionary<string, int> nameCounts = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Number of sp_executesql calls that run each statement variable; a plan needs exactly
        /// one.
        /// </summary>
        private readonly Dictionary<string, int> executeCounts = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Input parameters only: OUT, INOUT and unnamed parameters are skipped, so lookups here
        /// never find them.
        /// </summary>
        public Dictionary<string, SqlParameterDeclaration> Parameters { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Only declarations of exactly one variable are kept; a later declaration with the same
        /// name replaces the earlier entry.
        /// </summary>
        public Dictionary<string, TSqlLocalVariableDeclare> Locals { get; } = new(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// SET statements per target variable in walk order; TryPlan treats the first entry as the
        /// one that initializes the variable.
        /// </summary>
        public Dictionary<string, List<TSqlSetLocalVariableStatement>> Assignments { get; } = new(StringComparer.OrdinalIgnoreCase);

        public List<SqlExecute> Executes { get; } = [];

        /// <summary>
        /// Statement variable of each execute whose first argument could be read, keyed by
        /// reference; executes missing here get the fallback.
        /// </summary>
        public Dictionary<SqlExecute, string> ExecuteVariables { get; } = new(ReferenceEqualityComparer.Instance);

        /// <summary>
        /// Executes that pass the statement variable as a plain reference; that reference is one
        /// counted occurrence, unlike names inside a dynamic SQL block.
        /// </summary>
        public HashSet<SqlExecute> ReadsStatementByName { get; } = new(ReferenceEqualityComparer.Instance);

        public Census(TSqlRoutineBody body, SqlCreateProcedure procedure, TSqlPreProcessContext context)
        {
            if (procedure.ParameterList.HasValue)
            {
                foreach (var parameter in procedure.ParameterList.Value.ParametersDeclarionList)
                {
                    var mode = parameter.GetParameterMode();
                    if (mode == ParameterModeKind.Out || mode == ParameterModeKind.InOut || !parameter.Name.HasValue) continue;
                    Parameters[NormalizeName(parameter.Name.Value.GetName(NameFormat.Snow))] = parameter;
                }
            }

            // A dynamic SQL block adds all of its descendants here when it is met, so any of them
            // visited afterwards is neither counted nor collected.
            var descendants = new HashSet<IAst>(ReferenceEqualityComparer.Instance);
            foreach (var candidate in body.Descendants())
            {
                if (descendants.Contains(candidate))
                {
                    continue;
                }
                switch (candidate)
                {
                    case SqlDynamicSqlBlockExpr dynamicSqlText:
                        descendants.UnionWith(dynamicSqlText.Descendants());
                        break;
                    // A declared name counts as an occurrence in the same way as a reference does.
                    case TSqlAtName declarationVariable:
                        Count(declarationVariable.GetName(NameFormat.Snow));
                        break;
                    case TSqlAtNameExpr variable:
                        Count(variable.GetName(NameFormat.Snow));
                        break;
                    case TSqlSetLocalVariableStatement assignment:
                        // Only assignments to a plain variable are recorded; a target with a
                        // right-hand name part is ignored.
                        if (assignment.VariableName is TSqlAtName targetVariable && !targetVariable.RightName.HasValue)
                        {
                            var assignedVariable = NormalizeName(targetVariable.GetName(NameFormat.Snow));
                            if (!Assignments.TryGetValue(assignedVariable, out var assignments))
                            {
                                assignments = [];
                                Assignments[assignedVariable] = assignments;
                            }

                            assignments.Add(assignment);
                        }
                        break;
                    case TSqlLocalVariableDeclare declaration:
                        if (declaration.VariablesNames.Names.Count == 1)
                        {
                            Locals[NormalizeName(declaration.VariablesNames.Names.First.GetName(NameFormat.Snow))] = declaration;
                        }
                        break;
                    // Every sp_executesql execute is listed, even when its statement variable
                    // cannot be read, so that TryPlan can give it the fallback.
                    case SqlExecute execute when execute.ExecuteBody is TSqlExecuteSpExecSqlBody spExecSqlBody:
                        Executes.Add(execute);
                        if (TryReadStatementVariable(spExecSqlBody, context, out var statementVariable))
                        {
                            ExecuteVariables[execute] = statementVariable;
                            if (spExecSqlBody.Parameters[0] is TSqlExecuteProcedureArg { Value: TSqlAtNameExpr })
                            {
                                ReadsStatementByName.Add(execute);
                            }

                            // Counts by normalized name, so executes of @sql and @SQL are counted
                            // together.
                            executeCounts[statementVariable] = ExecuteCount(statementVariable) + 1;
                        }
                        break;
                }
            }
        }

        public int NameCount(string name) => nameCounts.GetValueOrDefault(name);

        public int ExecuteCount(string name) => executeCounts.GetValueOrDefault(name);

        /// <summary>
        /// Looks in parameters before locals and normalizes the printed type, so nvarchar (50) and
        /// NVARCHAR(50) compare equal; a name without a known type gives false.
        /// </summary>
        public bool TryGetVariableType(string name, TSqlPreProcessContext context, out string type)
        {
            type = string.Empty;
            if (Parameters.TryGetValue(name, out var parameter) && parameter.GetParameterType() is { } parameterType)
            {
                type = NormalizeType(CommonUtils.PrettyPrint(parameterType, context.CurrentFileLocator));
                return type.Length > 0;
            }

            if (Locals.TryGetValue(name, out var declaration) && declaration.DataType is { HasValue: true } dataType)
            {
                type = NormalizeType(CommonUtils.PrettyPrint(dataType.Value, context.CurrentFileLocator));
                return type.Length > 0;
            }

            return false;
        }

        /// <summary>
        /// Finds the node in the given statement list, either directly or wrapped in a TSqlStat; a
        /// node that is not in the list gives false.
        /// </summary>
        public bool TryGetTopLevelIndex(ICompound node, Sequence<ISqlStatement> statements, out int index)
        {
            for (index = 0; index < statements.Count; index++)
            {
                if (ReferenceEquals(statements[index], node) ||
                    statements[index] is TSqlStat { Stat: var statement } && ReferenceEquals(statement, node))
                {
                    return true;
                }
            }

            return false;
        }

        private void Count(string name)
        {
            var normalizedName = NormalizeName(name);
            nameCounts[normalizedName] = NameCount(normalizedName) + 1;
        }
    }

    public static bool TryReadOperands(TSqlSetLocalVariableStatement assignment, string variable, out List<(OperandKind Kind, SqlExpr Expr)> operands)
    {
        operands = [];
        if (assignment.Expr is not { HasValue: true } right ||
            assignment.Operator is not { HasValue: true } op)
        {
            return false;
        }

        switch (op.Value.Kind)
        {
            case Operator.Assignment:
            case Operator.AddAssignment:
                if (op.Value.Kind == Operator.AddAssignment)
                {
                    operands.Add((OperandKind.Self, assignment.VariableName.ToNameExpr()!));
                }

                var expressionOperands = new List<SqlExpr>();
                Flatten(right.Value, expressionOperands);
                foreach (var operand in expressionOperands)
                {
                    if (!TryClassify(operand, variable, out var kind))
                    {
                        return false;
                    }

                    if (kind == OperandKind.Self && operands.Count > 0)
                    {
                        return false;
                    }

                    operands.Add((kind, operand));
                }

                // An accumulation that only reads the variable contributes no piece and is
                // rejected.
                return operands.Any(operand => operand.Kind != OperandKind.Self);
            default:
                return false;
        }
    }

    /// <summary>
    /// Reads a quoted string literal from its printed form: an optional N prefix is skipped, the
    /// outer quotes are removed and doubled quotes are unescaped, so N'it''s' gives it's. Unquoted
    /// literals such as numbers fail the quote checks.
    /// </summary>
    public static bool TryReadLiteralText(SqlExpr literal, AstLocatorToken locator, out string text)
    {
        text = string.Empty;
        if (literal is not ISqlLiteral)
        {
            return false;
        }

        var source = CommonUtils.PrettyPrint(literal, locator).Trim();
        var prefixLength = 0;
        if (source.Length > 0 && source[0] is 'N' or 'n')
        {
            prefixLength = 1;
        }

        // At least two quote characters must remain after the prefix, so a lone quote or N' is
        // rejected.
        if (source.Length - prefixLength < 2 ||
            source[prefixLength] != '\'' ||
            source[^1] != '\'')
        {
            return false;
        }

        text = source[(prefixLength + 1)..^1].Replace("''", "'", StringComparison.Ordinal);
        return true;
    }

    public static string NormalizeName(string name) => name.Trim().TrimStart('@');

    public static bool TryDeclaredPosition(TSqlExecuteProcedureArg argument, IReadOnlyList<string> declaredNames, ref int nextPositional, out int position)
    {
        position = nextPositional;
        if (argument.Name is { HasValue: true } argumentName)
        {
            var normalizedArgumentName = NormalizeName(argumentName.Value.GetName(NameFormat.Snow));
            position = -1;
            for (var declared = 0; declared < declaredNames.Count; declared++)
            {
                if (string.Equals(declaredNames[declared], normalizedArgumentName, StringComparison.OrdinalIgnoreCase))
                {
                    position = declared;
                    break;
                }
            }
        }
        else
        {
            nextPositional++;
        }

        return position >= 0 && position < declaredNames.Count;
    }

    /// <summary>
    /// Binds the arguments after the statement and the definition to the batch's declared
    /// parameters. Each argument must pass a variable, no position may be bound twice, and every
    /// declared position must end up bound; the array is indexed by declared position.
    /// </summary>
    public static bool TryBindBatchActuals(TSqlExecuteSpExecSqlBody body, TSqlRuntimeAssembledBatch batch, out (TSqlExecuteProcedureArg Procedure, TSqlAtNameExpr Declared)[] actuals)
    {
        actuals = new (TSqlExecuteProcedureArg, TSqlAtNameExpr)[batch.ParameterCount];
        var nextPositional = 0;
        foreach (var actual in body.Parameters.Skip(2))
        {
            if (actual is not TSqlExecuteProcedureArg procedure ||
                procedure.Value is not TSqlAtNameExpr declared ||
                !TryDeclaredPosition(procedure, batch.DeclaredParameterNames, ref nextPositional, out var position) ||
                actuals[position].Declared is not null)
            {
                return false;
            }

            actuals[position] = (procedure, declared);
        }

        return actuals.All(bound => bound.Declared is not null);
    }

    /// <summary>
    /// Most rejections set the helper fallback. A template with no identifier or sort-direction
    /// operand, a name-count mismatch without a sort direction, and any batch-path rejection leave
    /// the execute undecorated.
    /// </summary>
    private static void TryPlan(SqlExecute execute, Sequence<ISqlStatement> statements, Census census, bool returnsOnlyDynamicRows, TSqlPreProcessContext context)
    {
        if (execute.ExecuteBody is not TSqlExecuteSpExecSqlBody body) return;
        if (!census.ExecuteVariables.TryGetValue(execute, out var variable))
        {
            TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
            return;
        }

        // The statement variable must be an uninitialized local string that only this execute runs.
        if (census.ExecuteCount(variable) != 1 ||
            !census.Locals.TryGetValue(variable, out var declaration) ||
            declaration.AssignExpression is { HasValue: true } ||
            !IsStringType(declaration, context) ||
            !census.Assignments.TryGetValue(variable, out var assignments))
        {
            TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
            return;
        }

        // Counts plain assignments that read the variable explicitly; each such read is one more
        // occurrence that the name count must include.
        var toolChainReferenceCount = 0;
        var operands = new List<(OperandKind Kind, SqlExpr Expr)>();
        // Index into operands of each assignment's first piece, later passed to the decoration so
        // each SET knows where its own pieces start.
        var firstOperandIndexes = new List<int>();
        for (var assignmentIndex = 0; assignmentIndex < assignments.Count; assignmentIndex++)
        {
            if (!TryReadOperands(assignments[assignmentIndex], variable, out var accumulationOperands))
            {
                TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
                return;
            }

            // Only the first accumulation initializes the variable; every later one must read it.
            var hasSelfOperand = accumulationOperands[0].Kind == OperandKind.Self;
            // Every later accumulation must start with Self; a Self in the first one, or a missing
            // Self in a later one, means the SET order does not build a single string.
            if (hasSelfOperand == (assignmentIndex == 0))
            {
                TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
                return;
            }

            // Self is not a template piece. A plain assignment that reads the variable adds a name occurrence.
            if (hasSelfOperand)
            {
                // With += the Self operand is synthesized from the target, which is already
                // counted once as the SET target; only an explicit @sql on the right of = adds
                // another occurrence.
                if (assignments[assignmentIndex].Operator is { HasValue: true } op &&
                    op.Value.Kind == Operator.Assignment)
                {
                    toolChainReferenceCount++;
                }
            }

            // Self operands are dropped, so operand indexes and later piece indexes refer only to
            // template pieces.
            firstOperandIndexes.Add(operands.Count);
            operands.AddRange(accumulationOperands.Where(operand => operand.Kind != OperandKind.Self));
        }

        // All-literal text has nothing variable in it and is left as it is.
        if (!operands.Any(operand => operand.Kind is OperandKind.Identifier or OperandKind.SortDirection))
        {
            return;
        }

        // Expects one occurrence for the declaration, one per SET target, one per explicit self
        // read and one for a by-name execute argument. Example: DECLARE @sql; SET @sql = N'SELECT
        // a FROM '; SET @sql = @sql + QUOTENAME(@t); EXEC sp_executesql @sql gives 1 + 2 + 1 + 1 =
        // 5.
        var readableTokenOccurrences = 1 + assignments.Count + toolChainReferenceCount;
        if (census.ReadsStatementByName.Contains(execute))
        {
            readableTokenOccurrences++;
        }

        // Any other count means the variable is also used elsewhere, so the SET statements may not
        // show the full text; only templates with a sort direction get the fallback then.
        if (census.NameCount(variable) != readableTokenOccurrences)
        {
            if (operands.Any(operand => operand.Kind == OperandKind.SortDirection))
            {
                TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
            }

            return;
        }

        if (!TryBuildPieces(operands, census, variable, context, out var pieces))
        {
            TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
            return;
        }

        // The direct path needs the execute at top level and a parameter definition whose
        // parameters are all bound by matching input variables; otherwise the batch path is tried
        // with the same pieces.
        if (census.TryGetTopLevelIndex(execute, statements, out var executeIndex) &&
            TryReadParameters(body, statements, executeIndex, census, context, out var parameterNames))
        {
            var sourceText = string.Concat(pieces);
            // The direct template must keep every join between tokens and outside quotes and
            // comments, must be a SELECT without INTO, and the procedure must return only these
            // dynamic rows.
            if (!BoundariesAreBetweenTokens(pieces) || !IsRowQuery(sourceText) || !returnsOnlyDynamicRows)
            {
                TSqlDecorations.SetRuntimeAssembledSqlHelperFallback(execute, context.ItemInstance);
                return;
            }
            var sql = JoinWithMarkers(pieces);
            // Every assignment gets the same SQL and the same parameter list, and differs only in
            // where its pieces start.
            for (var assignmentIndex = 0; assignmentIndex < assignments.Count; assignmentIndex++)
            {
                TSqlDecorations.SetRuntimeAssembledSql(
                    assignments[assignmentIndex],
                    sql,
                    firstOperandIndexes[assignmentIndex],
                    parameterNames,
                    context.ItemInstance);
            }

            TSqlDecorations.SetRuntimeAssembledSqlExecute(execute, sql, parameterNames, variable, context.ItemInstance);
            return;
        }

        TryPlanBatch(execute, body, variable, assignments, firstOperandIndexes, operands, pieces, census, context);
    }

    private static void TryPlanBatch(
        SqlExecute execute,
        TSqlExecuteSpExecSqlBody body,
        string variable,
        IReadOnlyList<TSqlSetLocalVariableStatement> assignments,
        IReadOnlyList<int> firstOperandIndexes,
        IReadOnlyList<(OperandKind Kind, SqlExpr Expr)> operands,
        IReadOnlyList<string> pieces,
        Census census,
        TSqlPreProcessContext context)
    {
        // The batch path needs an unnamed, non-output string literal as the definition, and at
        // least one actual argument after it.
        if (body.Parameters.Count < 3 ||
            body.Parameters[1] is not TSqlExecuteProcedureArg { Name.HasValue: false, Output.HasValue: false } definitionArgument ||
            !TryReadLiteralText(definitionArgument.Value, context.CurrentFileLocator, out var definitionSql))
        {
            return;
        }

        var outerSql = string.Concat(pieces);
        // TryRead is given the assembled text and the definition and yields the batch and its
        // query; the actuals must then bind every batch parameter with matching types.
        if (!TSqlRuntimeAssembledBatch.TryRead(outerSql, definitionSql, out var batch) ||
            !ActualsMatchBatchParameters(body, batch, census, context))
        {
            return;
        }

        var query = batch.QueryStatement;
        var queryPieces = new List<string>();
        // Running offset of each piece in outerSql, the text that the query offsets refer to.
        var position = 0;
        for (var index = 0; index < pieces.Count; index++)
        {
            var pieceStart = position;
            var pieceEnd = position + pieces[index].Length;
            position = pieceEnd;
            // A non-literal piece must be an identifier between the query's FromStart and End, so
            // an identifier in the projection or outside the query rejects the batch.
            if (operands[index].Kind is not OperandKind.Literal)
            {
                if (operands[index].Kind is not OperandKind.Identifier ||
                    pieceStart < query.FromStart ||
                    pieceEnd > query.End)
                {
                    return;
                }

                queryPieces.Add(pieces[index]);
            }
            else if (Math.Max(pieceStart, query.Start) >= Math.Min(pieceEnd, query.End))
            {
                // A literal piece that does not overlap the query keeps its slot as an empty
                // string, so piece indexes still line up with firstOperandIndexes.
                queryPieces.Add(string.Empty);
            }
            else
            {
                // An overlapping literal is clipped to the query and then rewritten by the batch's
                // TryTypeQueryReferences; if either step fails, the batch is rejected.
                if (!TryCutToQuery(outerSql, pieceStart, pieceEnd, query, out var clippedPiece) ||
                    !batch.TryTypeQueryReferences(clippedPiece, out clippedPiece))
                {
                    return;
                }
                queryPieces.Add(clippedPiece);
            }
        }

        // The check runs on the clipped pieces, because their joins can differ from those in the
        // outer text.
        if (!BoundariesAreBetweenTokens(queryPieces))
        {
            return;
        }

        var sql = JoinWithMarkers(queryPieces);
        // The template's parameter list comes from the query's bind names, not from the definition
        // text.
        var parameterNames = string.Join(',', query.BindNames);
        for (var index = 0; index < assignments.Count; index++)
        {
            TSqlDecorations.SetRuntimeAssembledSql(
                assignments[index],
                sql,
                firstOperandIndexes[index],
                parameterNames,
                context.ItemInstance);
            // The definition and the whole outer text are stored on each assignment, and on the
            // execute, alongside the query template.
            TSqlDecorations.SetRuntimeAssembledBatch(assignments[index], definitionSql, outerSql, context.ItemInstance);
        }

        TSqlDecorations.SetRuntimeAssembledSqlExecute(execute, sql, parameterNames, variable, context.ItemInstance);
        TSqlDecorations.SetRuntimeAssembledBatch(execute, definitionSql, outerSql, context.ItemInstance);
    }

    // Clips a literal piece to the query. A piece that overlaps the projection must span all of it,
    // and the projection is then replaced by the batch's own projection.
    private static bool TryCutToQuery(
        string sourceText,
        int start,
        int end,
        TSqlRuntimeAssembledBatch.Query query,
        out string text)
    {
        // Example with Start 10, ProjectionStart 17, FromStart 25 and End 60: a piece spanning 0
        // to 30 covers the whole projection and becomes text 10..17, then Projection, then text
        // 25..30. A piece spanning 20 to 30 starts inside the projection and is rejected.
        var from = Math.Max(start, query.Start);
        var to = Math.Min(end, query.End);
        text = sourceText[from..to];
        // A piece that lies wholly from FromStart onward, or wholly before the projection, needs
        // only the clip.
        if (start >= query.FromStart || end <= query.ProjectionStart)
        {
            return true;
        }
        // A piece that starts or ends inside the projection is rejected.
        return start <= query.ProjectionStart && end >= query.FromStart &&
            (text = sourceText[from..query.ProjectionStart] + query.Projection + sourceText[query.FromStart..to]) is not null;
    }

    // Every bound variable must have its declared type, and an OUTPUT argument must bind
    // a distinct declared output parameter.
    private static bool ActualsMatchBatchParameters(
        TSqlExecuteSpExecSqlBody body,
        TSqlRuntimeAssembledBatch batch,
        Census census,
        TSqlPreProcessContext context)
    {
        if (!TryBindBatchActuals(body, batch, out var actuals))
        {
            return false;
        }

        var outputPlaceholders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (var index = 0; index < actuals.Length; index++)
        {
            var (argument, declared) = actuals[index];
            // actuals is indexed by declared position, so the same index picks the matching batch
            // variable.
            var declaration = batch.Variables[index];
            var variable = NormalizeName(declared.GetName(NameFormat.Snow));
            var isOutputArgument = argument.Output.HasValue;
            // Types come from the census, so an untyped variable, or one that is an OUT or INOUT
            // procedure parameter, fails here; outputPlaceholders rejects a second OUTPUT binding
            // of the same variable.
            if (census.TryGetVariableType(variable, context, out var variableType) &&
                string.Equals(variableType, NormalizeType(declaration.DeclaredType), StringComparison.OrdinalIgnoreCase) &&
                (!isOutputArgument || declaration.IsOutput && outputPlaceholders.Add(variable)))
            {
                continue;
            }

            return false;
        }

        return true;
    }

    private static bool TryReadParameters(TSqlExecuteSpExecSqlBody body, Sequence<ISqlStatement> statements, int executeIndex, Census census, TSqlPreProcessContext context, out string parameterNames)
    {
        parameterNames = string.Empty;
        if (body.Parameters.Count == 1)
        {
            return true;
        }

        if (body.Parameters[1] is not TSqlExecuteProcedureArg { Name.HasValue: false, Output.HasValue: false } definitionArgument ||
            !TryReadDefinitionText(definitionArgument.Value, statements, executeIndex, census, context, out var definition))
        {
            return false;
        }

        var declarations = new List<(string Name, string Type)>();
        foreach (var rawDeclaration in SplitTopLevel(definition, ','))
        {
            var declaration = rawDeclaration.Trim();
            // The name ends at the first whitespace; no whitespace, or a bare @, gives a nameEnd
            // of at most 1 and rejects the declaration.
            var nameEnd = declaration.IndexOfAny([' ', '\t', '\r', '\n']);
            if (nameEnd <= 1 || declaration[0] != '@')
            {
                return false;
            }

            var type = declaration[(nameEnd + 1)..].Trim();
            if (type.Contains(OutputMarker, StringComparison.OrdinalIgnoreCase) || type.Contains('=')) return false;
            declarations.Add((NormalizeName(declaration[..nameEnd]), NormalizeType(type)));
        }

        var declarationNames = new string[declarations.Count];
        for (var index = 0; index < declarations.Count; index++)
        {
            declarationNames[index] = declarations[index].Name;
        }

        var bound = new bool[declarations.Count];
        var nextPositional = 0;
        foreach (var argument in body.Parameters.Skip(2))
        {
            if (argument is not TSqlExecuteProcedureArg { Output.HasValue: false } procedure ||
                procedure.Value is not TSqlAtNameExpr variableExpr)
            {
                return false;
            }

            var variable = NormalizeName(variableExpr.GetName(NameFormat.Snow));
            if (!TryDeclaredPosition(procedure, declarationNames, ref nextPositional, out var position) ||
                bound[position] ||
                !census.TryGetVariableType(variable, context, out var variableType) ||
                !string.Equals(variableType, declarations[position].Type, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            bound[position] = true;
        }

        if (bound.Any(isBound => !isBound))
        {
            return false;
        }

        parameterNames = string.Join(',', declarations.Select(declaration => declaration.Name));
        return true;
    }

    /// <summary>
    /// Reads the definition from a literal, or from a variable set once by plain = to a literal in
    /// a top-level statement before the execute. The count of 3 is the declaration, the SET target
    /// and the reference in this execute, so any other use of the variable rejects it.
    /// </summary>
    private static bool TryReadDefinitionText(SqlExpr definition, Sequence<ISqlStatement> statements, int executeIndex, Census census, TSqlPreProcessContext context, out string text)
    {
        if (TryReadLiteralText(definition, context.CurrentFileLocator, out text))
        {
            return true;
        }

        if (definition is not TSqlAtNameExpr variableExpr)
        {
            return false;
        }

        var variable = NormalizeName(variableExpr.GetName(NameFormat.Snow));
        if (census.Locals.TryGetValue(variable, out var declaration) &&
            declaration.AssignExpression is not { HasValue: true } &&
            census.Assignments.TryGetValue(variable, out var assignments) &&
            assignments.Count == 1 &&
            census.NameCount(variable) == 3 &&
            assignments[0].Operator is { HasValue: true } op &&
            op.Value.Kind == Operator.Assignment &&
            census.TryGetTopLevelIndex(assignments[0], statements, out var assignmentIndex) &&
            assignmentIndex < executeIndex &&
            assignments[0].Expr is { HasValue: true } assignmentExpr &&
            TryReadLiteralText(assignmentExpr.Value, context.CurrentFileLocator, out text))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns operands into exactly one piece each, so pieces[i] always belongs to operands[i]. A
    /// literal gives its text, a QUOTENAME of a readable variable gives IdentifierFiller, and
    /// anything else fails.
    /// </summary>
    private static bool TryBuildPieces(
        IReadOnlyList<(OperandKind Kind, SqlExpr Expr)> operands,
        Census census,
        string variable,
        TSqlPreProcessContext context,
        out List<string> pieces)
    {
        pieces = [];
        for (var index = 0; index < operands.Count; index++)
        {
            var (kind, operand) = operands[index];
            switch (kind)
            {
                case OperandKind.Literal:
                    if (!TryReadLiteralText(operand, context.CurrentFileLocator, out var text))
                    {
                        return false;
                    }

                    pieces.Add(text);
                    break;

                case OperandKind.Identifier when
                    IsReadableVariable(IdentifierVariable(operand), census, variable):
                    pieces.Add(IdentifierFiller);
                    break;

                // A sort direction is accepted only as the last operand, after a literal ending in
                // ORDER BY, an identifier and a non-empty whitespace-only literal. For example
                // N'SELECT a FROM t ORDER BY ' + QUOTENAME(@col) + N' ' + @dir gives the pieces
                // 'SELECT a FROM t ORDER BY ', SSC_RAF_ID, ' ' and ASC.
                case OperandKind.SortDirection
                    when index == operands.Count - 1 &&
                        index >= 3 &&
                        operands[index - 1].Kind == OperandKind.Literal &&
                        string.IsNullOrWhiteSpace(pieces[index - 1]) &&
                        pieces[index - 1].Length > 0 &&
                        operands[index - 2].Kind == OperandKind.Identifier &&
                        operands[index - 3].Kind == OperandKind.Literal &&
                        TrailingOrderBy.IsMatch(pieces[index - 3]) &&
                        operand is TSqlAtNameExpr trailingDirection &&
                        IsReadableVariable(NormalizeName(trailingDirection.GetName(NameFormat.Snow)), census, variable):
                    pieces.Add(SortDirectionFiller);
                    break;

                default:
                    return false;
            }
        }

        // Text that is only whitespace has nothing to plan.
        return !string.IsNullOrWhiteSpace(string.Concat(pieces));
    }

    private static string JoinWithMarkers(IReadOnlyList<string> pieces)
    {
        var builder = new StringBuilder();
        for (var index = 0; index < pieces.Count; index++)
        {
            if (index > 0)
            {
                builder.Append(Marker(index));
            }

            builder.Append(pieces[index]);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Every join between pieces must lie outside strings, quoted or bracketed names and comments,
    /// and must not split a word: 'FROM t' followed by SSC_RAF_ID fails, because t and S are both
    /// word characters. The whole text must also end outside any quote or comment.
    /// </summary>
    private static bool BoundariesAreBetweenTokens(IReadOnlyList<string> pieces)
    {
        var sqlText = string.Concat(pieces);
        var boundaries = new HashSet<int>();
        var offset = 0;
        // Joins are the end offsets of every piece but the last; an empty last piece puts one at
        // the text length, which the final pass of the loop still checks.
        for (var index = 0; index < pieces.Count - 1; index++)
        {
            offset += pieces[index].Length;
            boundaries.Add(offset);
        }

        // quote holds the open construct: a quote character, [ for a bracketed name, - for a line
        // comment, * for a block comment, or the null character outside all of them.
        var quote = '\0';
        for (var index = 0; index <= sqlText.Length; index++)
        {
            if (boundaries.Contains(index) &&
                (quote != '\0' ||
                    index > 0 && index < sqlText.Length && IsWordCharacter(sqlText[index - 1]) && IsWordCharacter(sqlText[index])))
            {
                return false;
            }

            if (index == sqlText.Length) break;

            var character = sqlText[index];
            var next = index + 1 < sqlText.Length ? sqlText[index + 1] : '\0';
            switch (quote)
            {
                case '\0' when character is '\'' or '"' or '[':
                    quote = character;
                    break;
                // A line comment stays open until the next line break.
                case '\0' when character == '-' && next == '-':
                    quote = '-';
                    break;
                case '\0' when character == '/' && next == '*':
                    quote = '*';
                    index++;
                    break;
                case '\'' or '"' or '[':
                    var closing = quote == '[' ? ']' : quote;
                    if (character == closing)
                    {
                        // A doubled closing character, such as '' or ]], is an escape and keeps
                        // the construct open.
                        if (next == closing)
                        {
                            index++;
                        }
                        else
                        {
                            quote = '\0';
                        }
                    }
                    break;
                case '-' when character is '\n' or '\r':
                    quote = '\0';
                    break;
                case '*' when character == '*' && next == '/':
                    quote = '\0';
                    index++;
                    break;
            }
        }

        // Any construct still open fails the check, including a line comment that runs to the end
        // of the text.
        return quote == '\0';
    }

    /// <summary>
    /// The assembled text must start with the word SELECT and contain no INTO, so SELECT ... INTO
    /// and other statement kinds are not direct row queries.
    /// </summary>
    private static bool IsRowQuery(string sourceText) =>
        FirstWord.Match(sourceText) is { Success: true } firstWord &&
        string.Equals(firstWord.Groups[1].Value, "SELECT", StringComparison.OrdinalIgnoreCase) &&
        !IntoWord.IsMatch(sourceText);

    /// <summary>
    /// Collects the leaves of nested SqlPlus nodes, left operand before right, so A + B + C gives
    /// A, B and C in source order.
    /// </summary>
    private static void Flatten(SqlExpr expression, List<SqlExpr> operands)
    {
        if (expression is SqlPlus plus)
        {
            Flatten(plus.Left, operands);
            Flatten(plus.Right, operands);
            return;
        }

        operands.Add(expression);
    }

    // The statement variable itself is Self; any other variable may only serve as a sort direction.
    private static bool TryClassify(SqlExpr operand, string variable, out OperandKind kind)
    {
        // A reference to the statement variable, compared by normalized name ignoring case, is
        // Self.
        switch (operand)
        {
            case TSqlAtNameExpr name when string.Equals(NormalizeName(name.GetName(NameFormat.Snow)), variable, StringComparison.OrdinalIgnoreCase):
                kind = OperandKind.Self;
                return true;
            // Any other variable is classed as a sort direction here; TryBuildPieces accepts it
            // only in the trailing ORDER BY position.
            case TSqlAtNameExpr:
                kind = OperandKind.SortDirection;
                return true;
            case ISqlLiteral:
                kind = OperandKind.Literal;
                return true;
            case SqlFunctionExpr function when IsQuoteNameOfVariable(function):
                kind = OperandKind.Identifier;
                return true;
            // Any other expression rejects the whole assignment.
            default:
                kind = OperandKind.Literal;
                return false;
        }
    }

    /// <summary>
    /// Requires a plain, unqualified QUOTENAME name and a single variable argument, so a call that
    /// also passes a quote character is rejected.
    /// </summary>
    private static bool IsQuoteNameOfVariable(SqlFunctionExpr function) =>
        function.Name is TSqlSingleNameExpr or SqlSingleNameExpr &&
        string.Equals(function.GetFunctionName(NameFormat.Class), "QUOTENAME", StringComparison.OrdinalIgnoreCase) &&
        TryReadQuoteNameVariable(function, out _);

    // Reads the variable passed as the only argument of a function call.
    public static bool TryReadQuoteNameVariable(
        SqlFunctionExpr function,
        [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out TSqlAtNameExpr? variable)
    {
        if (function.ArgumentList.Arguments.Count == 1 &&
            function.ArgumentList.Arguments[0].ToRegularArgument()?.Expr is TSqlAtNameExpr argumentVariable)
        {
            variable = argumentVariable;
            return true;
        }

        variable = null;
        return false;
    }

    public static string IdentifierVariable(SqlExpr operand) =>
        operand is SqlFunctionExpr function && TryReadQuoteNameVariable(function, out var variable)
            ? NormalizeName(variable.GetName(NameFormat.Snow))
            : string.Empty;

    /// <summary>
    /// A readable variable is a census input parameter or single-variable local with a non-empty
    /// name other than the statement variable.
    /// </summary>
    private static bool IsReadableVariable(string name, Census census, string variable) =>
        name.Length > 0 &&
        !string.Equals(name, variable, StringComparison.OrdinalIgnoreCase) &&
        (census.Parameters.ContainsKey(name) || census.Locals.ContainsKey(name));

    /// <summary>
    /// Only NVARCHAR and VARCHAR of any length qualify; the type is normalized first, so nvarchar (
    /// max ) matches.
    /// </summary>
    private static bool IsStringType(TSqlLocalVariableDeclare declaration, TSqlPreProcessContext context)
    {
        if (declaration.DataType is not { HasValue: true } dataType)
        {
            return false;
        }

        var type = NormalizeType(CommonUtils.PrettyPrint(dataType.Value, context.CurrentFileLocator));
        return type.StartsWith(NVarcharTypeName, StringComparison.OrdinalIgnoreCase) ||
            type.StartsWith(VarcharTypeName, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Removes all whitespace and upper-cases with the invariant culture; for example 'nvarchar
    /// (50)' becomes NVARCHAR(50).
    /// </summary>
    private static string NormalizeType(string type)
    {
        var builder = new StringBuilder(type.Length);
        foreach (var character in type)
        {
            if (!char.IsWhiteSpace(character))
            {
                builder.Append(char.ToUpperInvariant(character));
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Splits at separators outside parentheses; the last segment is always yielded, so text with
    /// no separator gives a single item.
    /// </summary>
    private static IEnumerable<string> SplitTopLevel(string text, char separator)
    {
        var start = 0;
        var depth = 0;
        for (var index = 0; index < text.Length; index++)
        {
            if (text[index] == '(')
            {
                depth++;
            }
            else if (text[index] == ')')
            {
                depth--;
            }
            else if (text[index] == separator && depth == 0)
            {
                yield return text[start..index];
                start = index + 1;
            }
        }

        yield return text[start..];
    }

    /// <summary>
    /// The first argument must be unnamed and either a plain variable reference or a dynamic SQL
    /// block whose printed text matches BareVariablePattern; any other argument gives false.
    /// </summary>
    private static bool TryReadStatementVariable(TSqlExecuteSpExecSqlBody body, TSqlPreProcessContext context, out string variable)
    {
        variable = string.Empty;
        if (body.Parameters.Count == 0 ||
            body.Parameters[0] is not TSqlExecuteProcedureArg { Name.HasValue: false } argument)
        {
            return false;
        }

        if (argument.Value is TSqlAtNameExpr exact)
        {
            variable = NormalizeName(exact.GetName(NameFormat.Snow));
            return true;
        }

        if (argument.Value is not SqlDynamicSqlBlockExpr)
        {
            return false;
        }

        var text = CommonUtils.PrettyPrint(argument.Value, context.CurrentFileLocator);
        var bareVariable = BareVariablePattern.Match(text);
        if (!bareVariable.Success)
        {
            return false;
        }

        variable = NormalizeName(bareVariable.Groups[1].Value);
        return true;
    }

    private static bool IsWordCharacter(char character) =>
        char.IsLetterOrDigit(character) || character is '_' or '@' or '#' or '$';
}
