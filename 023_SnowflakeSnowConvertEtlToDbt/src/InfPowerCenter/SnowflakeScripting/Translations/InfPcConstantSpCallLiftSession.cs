/*
 * Translates Informatica stored-procedure calls found in port expressions into Snowflake Scripting
 * statements that run before the model query. When every input argument is constant, TryLift
 * declares a LET variable, adds a CALL that fills it to the shared pre-hook list, and swaps the
 * call for a reference to that variable (or NULL when there is no value to keep). When an argument
 * varies per row, the port holds nothing but the call, and row lifting is enabled, the call
 * instead becomes a RowLift; LiftConnectedCall adds RowLifts for connected procedures. The caller
 * runs BeginPort, then expression translation that calls TryLift, then EndPort for each port. It
 * then builds the body query from BuildRowArgumentColumns and calls BuildPreHooks. BuildPreHooks
 * creates a rows table with a row id and typed NULL result columns, loops over the body's result
 * set, calls each procedure per row, and UPDATEs the matching row by its id.
 */
namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Context;
using DbtGeneration.ExpressionProcessing;
using InfExpr.AST;
using InfExpr.Parser;
using Models.Columns;
using Models.InformaticaSpecific;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using SqlHelpers = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers;
using InfPcTranslationHelpers = Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations.InfPcTranslationHelpers;

/// <summary>
/// Snowflake-Scripting translation of unconnected-Normal-stored-procedure calls.
/// Produces host-parameter <c>sp_lift_*</c> bindings, LET declarations,
/// a cursor-input table, and a FOR loop driving the per-row calls.
/// </summary>
public sealed class InfPcConstantSpCallLiftSession
{
    /// <summary>
    /// BuildRowsTable fills this column with SEQ8(); each loop iteration reads it back, and the
    /// UPDATE's WHERE clause uses it so only the current row receives results.
    /// </summary>
    private const string RowIdColumnName = "sp_lift_row_id";
    /// <summary>
    /// ReadRowField qualifies every field read with this loop-record name, so it must match the FOR
    /// loop variable declared in BuildPreHooks.
    /// </summary>
    private const string RowVariableName = "sp_lift_row";
    /// <summary>
    /// A call argument with this name is not passed to the procedure; its presence only marks the
    /// call as producing a value.
    /// </summary>
    private const string ProcResultName = "PROC_RESULT";

    /// <summary>
    /// IsWholeSpCall uses this as a cheap case-insensitive check before it runs the parser.
    /// </summary>
    internal const string SpCallPrefix = ":SP.";

    private readonly IInfPcEtlIrToSnowflakeContext context;
    /// <summary>
    /// Keyed by the identifier written after the prefix in the expression; lookups use whatever
    /// comparer the caller built the dictionary with.
    /// </summary>
    private readonly IReadOnlyDictionary<string, InfPcUnconnectedNormalSpInfo> catalog;
    /// <summary>
    /// When false, BeginPort never flags a port, so TryLift only handles all-constant calls and
    /// every other call falls back.
    /// </summary>
    private readonly bool allowRowLift;
    /// <summary>
    /// Names of ports whose values only exist after per-row lifting; TryLiftPerRow refuses calls
    /// whose arguments reference any of them.
    /// </summary>
    private readonly HashSet<string> rowLiftDependentPorts;

    /// <summary>
    /// Holds LET and CALL statements in the order TryLift produced them; BuildPreHooks places them
    /// after the rows table is created.
    /// </summary>
    private readonly List<ISqlStatement> preHookStatements = [];
    /// <summary>
    /// Each entry becomes result columns in the rows table and a block of statements inside the FOR
    /// loop body.
    /// </summary>
    private readonly List<RowLift> rowLifts = [];
    /// <summary>
    /// Last suffix issued per port name, compared case-insensitively, so a port's second call gets
    /// _2 instead of reusing its first name.
    /// </summary>
    private readonly Dictionary<string, int> bindSuffixByPort = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Every bind name issued in this session, across all ports, so two ports that sanitize to the
    /// same text still get distinct names.
    /// </summary>
    private readonly HashSet<string> issuedBindNames = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Per-port state set by BeginPort and cleared by EndPort; TryLift returns false while the port
    /// name or element id is unset.
    /// </summary>
    private string? currentPortName;
    private Column? currentPort;
    private string? currentExpressionElementId;
    /// <summary>
    /// One-shot flag: the first TryLift during a port reads it and clears it, so at most one call
    /// per port can ask for a row lift.
    /// </summary>
    private bool currentPortIsSpCall;

    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    public InfPcConstantSpCallLiftSession(
        IInfPcEtlIrToSnowflakeContext context,
        IReadOnlyDictionary<string, InfPcUnconnectedNormalSpInfo> catalog,
        bool allowRowLift = false,
        IEnumerable<Column>? ports = null)
    {
        this.context = context;
        this.catalog = catalog;
        this.allowRowLift = allowRowLift;
        // The dependency scan parses every expression port, so it runs only when row lifting is
        // enabled and ports were supplied.
        this.rowLiftDependentPorts = allowRowLift && ports is not null
            ? FindRowLiftDependentPorts(ports)
            : new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>Pre-hook statements accumulated so far.</summary>
    public IReadOnlyList<ISqlStatement> PreHookStatements => preHookStatements;

    public bool HasRowLifts => rowLifts.Count > 0;

    /// <summary>
    /// The row id first, then each lift's return column and output columns, in the same order
    /// BuildRowsTable adds them.
    /// </summary>
    public IEnumerable<string> RowSourceColumnNames =>
        new[] { RowIdColumnName }
            .Concat(rowLifts.SelectMany(ResultColumns).Select(result => result.ColumnName));

    /// <summary>
    /// Only arguments with a translated Value count, which means TryLiftPerRow arguments;
    /// connected-call arguments read existing port fields instead. The filter matches
    /// BuildRowArgumentColumns, so names and expressions line up by position.
    /// </summary>
    public IReadOnlyCollection<string> RowArgumentColumnNames =>
        new[] { RowIdColumnName }
            .Concat(rowLifts
                .SelectMany(lift => lift.Arguments)
                .Where(argument => argument.Value is not null)
                .Select(argument => argument.RowField)
                .OfType<string>())
            .ToList();

    public void BeginPort(string portName, Column port, string? expressionElementId, string expression)
    {
        currentPortName = portName;
        currentPort = port;
        currentExpressionElementId = expressionElementId;
        // Because of short-circuiting, the expression is parsed only when row lifting is enabled.
        currentPortIsSpCall = allowRowLift
                              && IsWholeSpCall(expression);
    }

    public void EndPort()
    {
        // Clearing this state makes any TryLift made outside a port return false instead of
        // binding to a previous port.
        currentPortName = null;
        currentPort = null;
        currentExpressionElementId = null;
        currentPortIsSpCall = false;
    }

    /// <summary>
    /// Attempts to lift an unconnected-Normal-stored-procedure call.
    /// Returns <c>false</c> if this is not a liftable SP call — the
    /// caller should fall back to legacy translation.
    /// </summary>
    public bool TryLift(
        InfExprSpCall spCall,
        System.Func<InfExprExpression, SqlExpr> translateArg,
        out SqlExpr? replacement)
    {
        replacement = null;

        if (string.IsNullOrEmpty(currentPortName) || string.IsNullOrEmpty(currentExpressionElementId))
        {
            return false;
        }

        // The flag is cleared before the argument checks, so nested or later calls in the same
        // port can't request a row lift.
        var rowLiftRequested = currentPortIsSpCall;
        currentPortIsSpCall = false;

        var inputArguments = InputArguments(spCall).ToList();
        // Fewer inputs than arguments means a PROC_RESULT sentinel was removed; for example,
        // :SP.GET_RATE(X, PROC_RESULT) gives 1 input out of 2 arguments, so this is true.
        var hasProcResult = inputArguments.Count < spCall.Args.Count;

        // A call with a non-constant argument is handled only by a per-row lift; otherwise false
        // sends the caller to its fallback translation.
        if (!inputArguments.All(IsConstantArgument))
        {
            return rowLiftRequested
                   && TryLiftPerRow(spCall.Name.Text, inputArguments, hasProcResult, translateArg, out replacement);
        }

        var spIdentifier = spCall.Name.Text;

        InfPcUnconnectedNormalSpInfo? catalogInfo = null;
        // An unknown identifier, or a null catalog, leaves catalogInfo null, so the identifier
        // itself is used as the procedure name.
        catalog?.TryGetValue(spIdentifier, out catalogInfo);
        var procedureName = catalogInfo is not null ? catalogInfo.ProcedureName : spIdentifier;
        // The result is dropped only for a procedure known to the catalog, with no return value
        // and no PROC_RESULT; every other case binds a variable.
        var keep = hasProcResult || catalogInfo is null || catalogInfo.HasReturnValue;

        var armArguments = inputArguments
            .Select(arg => Sql.Argument(translateArg(arg)))
            .Cast<SqlArgumentBase>()
            .ToList();

        var invocation = Sql.RoutineInvocation(
            BuildRoutineName(procedureName),
            Sql.ArgumentList(armArguments));

        if (keep)
        {
            // The variable is declared with the port's Informatica type, or "string" when there is
            // no port, and starts as NULL.
            var bind = NextBindName(currentPortName!);
            preHookStatements.Add(BuildLet(bind, currentPort?.DataType ?? "string"));

            // A CALL whose result goes into the host parameter; the issue is attached to the
            // port's expression element.
            var call = Sf.Call(invocation, Sequence.Create<SqlExpr, SqlComma>(HostParameter(bind)));
            var sfStat = Sf.Stat(call, true);
            preHookStatements.Add(context.AddIssueToElementForId(sfStat, currentExpressionElementId!,
                IssueName.StoredProcedureAssignmentOutputParameterReadFromDatabase));

            replacement = HostParameter(bind);
            return true;
        }

        // The call runs only for its side effects, and the expression position receives a NULL
        // literal.
        var callStat = Sf.Stat(Sql.Call(invocation), true);
        preHookStatements.Add(context.AddIssueToElementForId(callStat, currentExpressionElementId!,
            IssueName.StoredProcedureAssignmentOutputParameterReadFromDatabase));
        replacement = Sql.LiteralExpr(SqlEmitExt.Literal(Sql, "NULL", Miberia.AnsiSql.AST.LiteralKind.Null));
        return true;
    }

    // ==========================================
    // Pre-hook assembly
    // ==========================================

    public IReadOnlyList<ISqlStatement> BuildPreHooks(
        string upstreamName,
        string rowsTableName,
        string resultSetName,
        ISqlQuery body)
    {
        // With no row lifts, the accumulated list itself is returned, with no rows table or loop.
        if (!HasRowLifts)
        {
            return preHookStatements;
        }

        // The result set is declared over the body query that the caller supplies.
        var resultSetDeclaration = Sf.ResultsetDeclaration(
            Sql.SimpleName(resultSetName),
            Sf.ColonAssign(),
            Sql.NestedQuery(body));

        // A FOR loop over the result-set cursor, with sp_lift_row as the record variable that
        // ReadRowField reads from.
        var forStatement = Sql.ForStatement(
            AsInKeyword.In,
            Sf.ForCursorBody(
                Sql.SimpleName(resultSetName)),
            Sql.ForDoLoopBody(
                BuildLoopBody(rowsTableName), true),
            Sql.NameList(new List<SqlName> { Sql.SimpleName(RowVariableName) }));

        // The rows table comes first so that later statements can rely on it; the result-set
        // declaration must come before the FOR loop that iterates it.
        return
        [
            BuildRowsTable(upstreamName, rowsTableName),
            ..preHookStatements,
            Sf.Stat(Sf.InlineDeclaration(resultSetDeclaration), false),
            Sf.Stat(forStatement, true),
        ];
    }

    /// <summary>
    /// The row-id column followed by the aliased per-row argument expressions,
    /// aligned with <see cref="RowArgumentColumnNames"/>.
    /// </summary>
    public IEnumerable<SqlExpr> BuildRowArgumentColumns()
    {
        // The row id comes first, then each per-row argument expression aliased to its argument
        // column name, such as sp_lift_amt_arg_1.
        yield return InfPcTranslationHelpers.BuildSelfAliasedColumn(RowIdColumnName);

        foreach (var argument in rowLifts.SelectMany(lift => lift.Arguments))
        {
            if (argument is not null
                && argument.Value is { } value
                && argument.RowField is string rowField)
            {
                yield return InfPcTranslationHelpers.BuildAliasedExpression(value, rowField);
            }
        }
    }

    /// <summary>
    /// Registers a per-row lift for a connected Normal stored procedure and
    /// returns its result columns in port order for the emitter to surface.
    /// </summary>
    public IReadOnlyList<(Column Port, string ColumnName)> LiftConnectedCall(
        InfPcConnectedNormalSpTransformation transformation,
        string procedureName)
    {
        // This name becomes the return-value column and variable for the whole transformation.
        var columnName = NextBindName(transformation.Name);
        var arguments = new List<RowLiftArgument>();

        foreach (var port in transformation.Columns)
        {
            // An unconnected input port gives a null field, so the loop passes NULL for that
            // argument.
            string? rowField = context.IsInputColumnConnected(transformation, port)
                ? port.Name
                : null;

            // IN ports pass the row field; IN-OUT ports also bind a typed variable that is written
            // back; OUT ports start from NULL. Ports in none of these lists add no argument, and
            // arguments follow the order of Columns.
            if (transformation.InputParameterPorts.Contains(port))
            {
                arguments.Add(new RowLiftArgument(null, rowField));
            }
            else if (transformation.InputOutputParameterPorts.Contains(port))
            {
                arguments.Add(new RowLiftArgument(null, rowField,
                    new RowLiftOutput(port, NextBindName(port.Name))));
            }
            else if (transformation.OutputParameterPorts.Contains(port))
            {
                arguments.Add(new RowLiftArgument(null, null,
                    new RowLiftOutput(port, NextBindName(port.Name))));
            }
        }

        var lift = new RowLift(columnName, procedureName, transformation.ReturnValuePort, arguments);
        rowLifts.Add(lift);
        // Results are reordered by port position; for example, an OUT port at index 1 is listed
        // before a return port at index 3.
        return ResultColumns(lift)
            .OrderBy(result => transformation.Columns.IndexOf(result.Item1))
            .ToList();
    }

    private bool TryLiftPerRow(
        string spIdentifier,
        IReadOnlyList<InfExprExpression> inputArguments,
        bool hasProcResult,
        System.Func<InfExprExpression, SqlExpr> translateArg,
        out SqlExpr? replacement)
    {
        replacement = null;

        // Unlike the constant path, a per-row lift needs a catalog entry and a current port, and
        // none of its arguments may reference a row-lift-dependent port.
        if (catalog is null
            || !catalog.TryGetValue(spIdentifier, out var catalogInfo)
            || currentPort is null
            || inputArguments.Any(arg => InformaticaExpressionTranslator.TranslationContext
                .ReferencesAnyPort(arg, rowLiftDependentPorts)))
        {
            return false;
        }

        if (hasProcResult)
        {
            // PROC_RESULT forces a return value even when the catalog says there is none; `with`
            // builds a copy, so the catalog entry itself is unchanged.
            catalogInfo = catalogInfo with { HasReturnValue = true };
        }

        var columnName = NextBindName(currentPortName!);
        // Each argument is translated now and named columnName_arg_{index+1}. RowField carries the
        // same name, so the loop reads back the very column that BuildRowArgumentColumns emits.
        var arguments = inputArguments
            .Select((arg, index) => new RowLiftArgument(
                translateArg(arg),
                ArgumentColumnName(columnName, index)))
            .ToList();

        Column? returnPort = null;
        if (catalogInfo.HasReturnValue)
        {
            // The return column takes the current port's type through SizedType.
            returnPort = currentPort;
        }

        rowLifts.Add(new RowLift(columnName, catalogInfo.ProcedureName, returnPort, arguments));

        if (catalogInfo.HasReturnValue)
        {
            // The port's expression now reads the rows-table column that the loop's UPDATE fills.
            replacement = Sql.SingleNameExpr(columnName);
        }
        else
        {
            replacement = Sql.LiteralExpr(SqlEmitExt.Literal(Sql, "NULL", Miberia.AnsiSql.AST.LiteralKind.Null));
        }
        return true;
    }

    private ISqlStatement BuildRowsTable(string upstreamName, string rowsTableName)
    {
        // Every upstream column is kept, plus the SEQ8 row id that serves as the key the loop
        // updates by.
        var columns = new List<SqlExpr>
        {
            Sql.SingleNameExpr("*"),
            InfPcTranslationHelpers.BuildAliasedExpression(
                Sql.FunctionExpr(Sql.SingleNameExpr("SEQ8")),
                RowIdColumnName),
        };

        foreach (var (port, columnName) in rowLifts.SelectMany(ResultColumns))
        {
            // NULL is cast to the port's sized type so the column has the right type before the
            // UPDATE writes real values.
            var typedNull = Sql.CastSpecification(
                Sql.CastOperand(Sql.LiteralExpr(
                    Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.Null))),
                Sql.CastTargetType(SizedType(port)));

            columns.Add(InfPcTranslationHelpers.BuildAliasedExpression(typedNull, columnName));
        }

        var from = Sql.FromClause(
            true,
            new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(upstreamName)) });

        var select = Sql.Select(Sql.SelectBody(null, columns.ToArray(), new SqlSelectBodyClause[] { from }));

        return SqlHelpers.InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(
            rowsTableName, select);
    }

    private List<ISqlStatement> BuildLoopBody(string rowsTableName)
    {
        // The row id is read into an INT variable first, because the UPDATE's WHERE clause
        // compares against it.
        var body = new List<ISqlStatement>
        {
            BuildLetFromRow(RowIdColumnName, Sql.SimpleDataType(
                Sql.TypeAliasKeyword(SqlTypeAlias.INT))),
        };

        var returnUpdates = new List<SqlUpdateSetElement>();

        foreach (var lift in rowLifts)
        {
            var armArguments = new List<SqlArgumentBase>();

            for (var index = 0; index < lift.Arguments.Count; index++)
            {
                var argument = lift.Arguments[index];

                if (argument.Output is null)
                {
                    // Plain inputs become VARIANT variables. For per-row lifts this name equals
                    // RowField; for connected IN ports the value comes from the port's field, or
                    // NULL when the port is unconnected.
                    var columnName = ArgumentColumnName(lift.ColumnName, index);
                    body.Add(BuildTypedLet(columnName, Sql.VariantType(), ReadRowField(argument.RowField)));
                    armArguments.Add(Sql.Argument(HostParameter(columnName)));
                }
                else
                {
                    // OUT and IN-OUT variables take the port's sized type and start from the row
                    // field, or NULL; they are passed so the procedure can set them, then written
                    // back by the UPDATE.
                    body.Add(BuildTypedLet(argument.Output.ColumnName,
                        SizedType(argument.Output.Port),
                        ReadRowField(argument.RowField)));
                    armArguments.Add(Sql.Argument(HostParameter(argument.Output.ColumnName)));
                    returnUpdates.Add(Sql.UpdateSetExprElement(
                        Sql.Eql(Sql.SingleNameExpr(argument.Output.ColumnName),
                            HostParameter(argument.Output.ColumnName))));
                }
            }

            var invocation = Sql.RoutineInvocation(
                BuildRoutineName(lift.ProcedureName),
                Sql.ArgumentList(armArguments));

            if (lift.ReturnPort is null)
            {
                // Without a return port the procedure is called only for its effects and nothing
                // is written back.
                body.Add(Sf.Stat(Sql.Call(invocation), true));
            }
            else
            {
                // The return variable is declared NULL first, then the CALL assigns into it.
                body.Add(BuildTypedLet(
                    lift.ColumnName,
                    SizedType(lift.ReturnPort),
                    Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))));
                var assignment = Sf.Call(invocation, Sequence.Create<SqlExpr, SqlComma>(
                    HostParameter(lift.ColumnName)));
                body.Add(Sf.Stat(assignment, true));
                returnUpdates.Add(Sql.UpdateSetExprElement(
                    Sql.Eql(Sql.SingleNameExpr(lift.ColumnName),
                        HostParameter(lift.ColumnName))));
            }
        }

        // A single UPDATE writes every lift's results for the current row at once, and it is
        // emitted only when there is something to write.
        if (returnUpdates.Count > 0)
        {
            var update = Sql.UpdateStatement(
                Sql.UpdateKeywordStart(),
                Sequence.Create<ISqlUpdateTarget>(
                    Sql.UpdateTargetName(Sql.SimpleName(rowsTableName))),
                Sql.UpdateSetClause(returnUpdates),
                new List<SqlUpdateOption>
                {
                    Sql.UpdateWhereOption(Sql.WhereClause(
                        Sql.Eql(
                            Sql.SingleNameExpr(RowIdColumnName),
                            HostParameter(RowIdColumnName)))),
                });

            body.Add(Sf.Stat(update, true));
        }

        return body;
    }

    private static ISqlStatement BuildLetFromRow(string name, SqlDataType dataType)
    {
        // The variable takes the same name as the row field it reads.
        return BuildTypedLet(name, dataType, ReadRowField(name));
    }

    /// <summary>
    /// Reads a field of the loop record, or <c>NULL</c> when there is no field.
    /// </summary>
    private static SqlExpr ReadRowField(string? name)
    {
        if (name is null)
        {
            return Sql.LiteralExpr(Sql.Literal(LiteralValue.Null));
        }

        return Sql.QualifiedNameExpr(
            Sql.SingleNameExpr(RowVariableName),
            Sql.SingleNameExpr(name));
    }

    private static IEnumerable<(Column Port, string ColumnName)> ResultColumns(RowLift lift)
    {
        // The return column comes first, then output columns in argument order; BuildRowsTable,
        // RowSourceColumnNames and LiftConnectedCall all depend on this shared order.
        if (lift.ReturnPort is not null)
        {
            yield return (lift.ReturnPort, lift.ColumnName);
        }

        foreach (var output in lift.Arguments.Select(argument => argument.Output))
        {
            if (output is not null)
            {
                yield return (output.Port, output.ColumnName);
            }
        }
    }

    private static ISqlStatement BuildTypedLet(string name, SqlDataType dataType, SqlExpr value)
    {
        var declare = Sql.LocalVariableDeclare(
            Sql.NameList(new List<SqlName> { Sql.SimpleName(name) }),
            Sql.DataTypeAttribute(dataType),
            Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                value));

        return Sf.Stat(Sf.InlineDeclaration(declare), true);
    }

    private static SqlDataType SizedType(Column port)
    {
        // Declared precision and scale win over the plain Precision and Scale values.
        return Transformations.InformaticaToModel.InfPcDataTypeMapping.BuildSizedSnowflakeType(
            port.DataType,
            port.DeclaredPrecision ?? port.Precision,
            port.DeclaredScale ?? port.Scale);
    }

    private static string ArgumentColumnName(string columnName, int index)
    {
        // For example, ("sp_lift_amt", 0) gives "sp_lift_amt_arg_1".
        return $"{columnName}_arg_{index + 1}";
    }

    /// <summary>
    /// Ports whose expressions are SP calls with non-constant arguments, or
    /// that reference such ports, directly or transitively.
    /// </summary>
    private static HashSet<string> FindRowLiftDependentPorts(IEnumerable<Column> ports)
    {
        var expressions = new Dictionary<string, InfExprExpression>(StringComparer.OrdinalIgnoreCase);
        var parser = new InfExprParser();

        // Blank expressions and expressions that fail to parse are skipped, so those ports are
        // never marked as dependent.
        foreach (var column in ports.OfType<ColumnExpression>())
        {
            if (string.IsNullOrWhiteSpace(column.Expression))
            {
                continue;
            }

            try
            {
                if (parser.ParseExpr(column.Expression) is { } expression)
                {
                    expressions[column.Name] = expression;
                }
            }
            catch (Exception)
            {
            }
        }

        // The seed set is every port whose whole expression is an SP call with a non-constant
        // argument.
        var dependent = new HashSet<string>(
            expressions.Where(entry => IsRowArgumentSpCall(entry.Value)).Select(entry => entry.Key),
            StringComparer.OrdinalIgnoreCase);

        bool changed;
        // Fixed-point pass: for example, with A an SP call over a column, B = A + 1 and C = B * 2,
        // B is added, then C (in the same pass or the next). Looping stops once a full pass adds
        // nothing, and the set can only grow, up to the number of parsed ports.
        do
        {
            changed = false;
            foreach (var (name, expression) in expressions)
            {
                if (!dependent.Contains(name)
                    && InformaticaExpressionTranslator.TranslationContext
                        .ReferencesAnyPort(expression, dependent))
                {
                    dependent.Add(name);
                    changed = true;
                }
            }
        }
        while (changed);

        return dependent;
    }

    /// <summary>
    /// An SP call whose arguments are not all constants.
    /// </summary>
    private static bool IsRowArgumentSpCall(InfExprExpression? root)
    {
        root = UnwrapNested(root);
        return root is InfExprSpCall spCall && !InputArguments(spCall).All(IsConstantArgument);
    }

    private static InfExprExpression? UnwrapNested(InfExprExpression? root)
    {
        while (root is InfExprNestedExpr nested)
        {
            root = nested.Expr;
        }

        return root;
    }

    /// <summary>
    /// Whether the whole expression (up to nested parens) is a single SP call.
    /// </summary>
    private static bool IsWholeSpCall(string expression)
    {
        // Skips parsing when the prefix is absent; a parse failure also counts as not a call.
        if (!expression.Contains(SpCallPrefix, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        InfExprExpression? root;
        try
        {
            root = new InfExprParser().ParseExpr(expression);
        }
        catch (Exception)
        {
            return false;
        }

        // "(:SP.X(A))" is true; ":SP.X(A) + 1" is false, because the root is the addition.
        return UnwrapNested(root) is InfExprSpCall;
    }

    /// <summary>
    /// Distinct bind name per SP call site: repeat calls on the same port get
    /// a numeric suffix (<c>sp_lift_x</c>, <c>sp_lift_x_2</c>, ...).
    /// </summary>
    private string NextBindName(string portName)
    {
        // The first call on a port gets no suffix; the second gets _2, skipping any name
        // already issued. Counting is case-insensitive, so "Amt" and "AMT" share a counter.
        var sanitized = SanitizePortForBind(portName);
        var suffix = bindSuffixByPort.GetValueOrDefault(portName);
        string name;
        // Example: ports "a-b" and "a_b" both sanitize to "a_b". The first gets sp_lift_a_b; for
        // the second, suffix 1 is taken, so it gets sp_lift_a_b_2 and its counter is stored as 2.
        do
        {
            suffix++;
            name = suffix == 1 ? $"sp_lift_{sanitized}" : $"sp_lift_{sanitized}_{suffix}";
        }
        while (!issuedBindNames.Add(name));

        bindSuffixByPort[portName] = suffix;
        return name;
    }

    // ==========================================
    // Argument analysis
    // ==========================================

    /// <summary>
    /// Lower-cases and replaces non-identifier characters with underscores so
    /// the port name is safe to embed in a <c>sp_lift_</c> LET name. Empty names
    /// and names with a leading digit are prefixed with <c>port_</c>.
    /// </summary>
    private static string SanitizePortForBind(string portName)
    {
        var builder = new System.Text.StringBuilder(portName.Length);
        foreach (var ch in portName)
        {
            builder.Append(char.IsLetterOrDigit(ch) || ch == '_' ? char.ToLowerInvariant(ch) : '_');
        }

        var sanitized = builder.ToString();
        // For example, "1st Amt" becomes "1st_amt", and its leading digit turns it into
        // "port_1st_amt"; char.IsLetterOrDigit also keeps non-ASCII letters.
        return sanitized.Length == 0 || char.IsDigit(sanitized[0])
            ? $"port_{sanitized}"
            : sanitized;
    }

    /// <summary>
    /// All SP-call arguments, except the optional <c>PROC_RESULT</c> return
    /// sentinel (name match, case-insensitive).
    /// </summary>
    private static IEnumerable<InfExprExpression> InputArguments(InfExprSpCall spCall)
    {
        // The input arguments keep their original order, which ArgumentColumnName indexes depend
        // on.
        return spCall.Args.Where(arg => !IsProcResult(arg));
    }

    private static bool IsProcResult(InfExprExpression arg)
    {
        // Parentheses are unwrapped, so (PROC_RESULT) is also treated as the sentinel.
        return UnwrapNested(arg) is InfExprIdAccess idAccess
               && string.Equals(idAccess.Id.Text, ProcResultName, StringComparison.OrdinalIgnoreCase);
    }

    private static bool IsConstantArgument(InfExprExpression arg)
    {
        // Literals and variable references other than built-in variables count as constants,
        // through parentheses and unary signs; for example, -(5) is constant. Port references,
        // function calls and binary operations are not.
        switch (arg)
        {
            case InfExprLiteralExpr:
                return true;
            case InfExprVarRefAccess varRef:
                return !Utils.InfPcNameUtilities.IsBuiltInVariable(varRef.VarRef.Text);
            case InfExprNestedExpr nested:
                return IsConstantArgument(nested.Expr);
            case InfExprNegative negative:
                return IsConstantArgument(negative.Expr);
            case InfExprPositive positive:
                return IsConstantArgument(positive.Expr);
            default:
                return false;
        }
    }

    // ==========================================
    // Snowflake Scripting construction
    // ==========================================

    private static ISqlStatement BuildLet(string bindName, string informaticaDataType)
    {
        // The Informatica type name is mapped to a Snowflake type and then to a type alias for the
        // declaration, and the variable starts as NULL.
        var snowflakeType = Transformations.InformaticaToModel.InfPcToSnowflakeTypeMapper.Instance
            .MapToSnowflakeType(informaticaDataType);

        var declare = Sql.LocalVariableDeclare(
            Sql.NameList(new List<SqlName> { Sql.SimpleName(bindName) }),
            Sql.DataTypeAttribute(
                Sql.SimpleDataType(
                    Sql.TypeAliasKeyword(
                        DbtGeneration.Translations.InfPcStoredProcedureTranslationPlanning.MapToTypeAlias(snowflakeType)))),
            Sql.LocalVariableAssignExpression(
                Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                Sql.LiteralExpr(Sql.Literal(LiteralValue.Null))));

        return Sf.Stat(Sf.InlineDeclaration(declare), false);
    }

    private static SqlHostParameterName HostParameter(string name)
    {
        return Sql.HostParameterName(Sql.SingleNameExpr(name));
    }

    private static SqlName BuildRoutineName(string spName)
    {
        // Each dot-separated part becomes a name segment; for example, "DB.SCH.PROC" gives
        // DB.SCH.PROC, and the parts are not quoted.
        var parts = spName.Split('.');
        SqlName name = Sql.SimpleName(parts[0]);
        for (var index = 1; index < parts.Length; index++)
        {
            name = Sql.DotName(name, Sql.SimpleName(parts[index]));
        }

        return name;
    }

    /// <summary>
    /// One per-row SP call inside the loop body: its arguments (read from row
    /// fields of the loop record), OUT/IN-OUT re-bindings, and the row's
    /// return-value column.
    /// </summary>
    private sealed record RowLift(
        string ColumnName,
        string ProcedureName,
        Column? ReturnPort,
        IReadOnlyList<RowLiftArgument> Arguments);

    /// <summary>
    /// Value is set only for per-row lift arguments; a null RowField passes NULL, and Output is set
    /// for OUT and IN-OUT ports.
    /// </summary>
    private sealed record RowLiftArgument(SqlExpr? Value, string? RowField, RowLiftOutput? Output = null);

    /// <summary>
    /// An OUT/IN-OUT port: the lifted call binds a variable of the port's real
    /// type and writes it back to the row.
    /// </summary>
    private sealed record RowLiftOutput(Column Port, string ColumnName);
}
