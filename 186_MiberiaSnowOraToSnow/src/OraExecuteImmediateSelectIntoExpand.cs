/*
 * Rewrites an Oracle EXECUTE IMMEDIATE ... SELECT INTO as a fixed sequence of Snowflake
 * statements: a STRING variable holding the query text, a RESULTSET filled by EXECUTE IMMEDIATE of
 * that variable, an optional row check, a cursor over the resultset, then OPEN, FETCH INTO the
 * original targets and CLOSE. CreateStatements first reserves a numeric suffix on the shared
 * context counter, so the three generated names avoid local variables, routine-qualified symbols
 * and names in the enclosing routine's declare section. It then builds each statement with the
 * emitter singletons. Every call advances the counter at least once, so later expansions in the
 * same context receive higher suffixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

static class OraExecuteImmediateSelectIntoExpand
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    private static readonly SfEmit SnowflakeAst = SfEmit.Instance;

    internal static SqlStat[] CreateStatements(
        SqlExpr queryExpression,
        SqlExecuteBodyUsing? usingClause,
        SqlInto into,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        OraStat? commentSource,
        bool checksRows = false)
    {
        // ReserveNames has to run first: it advances the counter until all three names are free,
        // and CreateNames then reads that value. For example, with the counter at 0 and
        // execute_immediate_result_1 already declared, the counter ends at 2 and every name ends
        // in _2.
        ReserveNames(ctx);
        var names = CreateNames(ctx.ExecuteImmediateSelectIntoCounter);

        var queryDeclaration = CreateQueryDeclaration(names.QueryName, queryExpression);
        if (commentSource is not null)
        {
            // Comments from the source statement move onto the first generated statement, with
            // markers skipped. The declaration is passed by ref because the helper may hand back a
            // different node.
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(commentSource, ref queryDeclaration, ctx, false);
        }

        var fetchStatement = CreateFetchStatement(names.CursorName, into);

        // FETCH reads a single row into the targets, while Oracle SELECT INTO requires exactly one
        // row, so the fetch carries this cardinality issue.
        ewiProcessor.AddEwiDecoration(fetchStatement,
            ctx,
            IssueName.DynamicSelectIntoCardinalityDiffers);

        // The row check is only added on request, and it is placed directly after the RESULTSET
        // declaration, ahead of the cursor.
        var rowCheckStatements = checksRows
            ? new SqlStat[] { OraNoDataFoundEmulationHelper.BuildRowCheck() }
            : Array.Empty<SqlStat>();

        // The order is required: the query variable exists before the resultset reads it, the
        // resultset before the cursor that wraps it, OPEN before FETCH, and CLOSE last.
        SqlStat[] statements =
        [
            queryDeclaration,
            CreateResultsetDeclaration(names.ResultName, names.QueryName, usingClause),
            .. rowCheckStatements,
            CreateCursorDeclaration(names.CursorName, names.ResultName),
            CreateOpenStatement(names.CursorName),
            fetchStatement,
            CreateCloseStatement(names.CursorName)
        ];

        return statements;
    }

    /// <summary>
    /// For example, suffix 3 yields execute_immediate_query_3, execute_immediate_result_3 and
    /// execute_immediate_cursor_3.
    /// </summary>
    private static (string QueryName, string ResultName, string CursorName) CreateNames(int suffix)
    {
        return (
            $"execute_immediate_query_{suffix}",
            $"execute_immediate_result_{suffix}",
            $"execute_immediate_cursor_{suffix}");
    }

    /// <summary>
    /// The collision state is computed once. The counter is pre-incremented, so the first candidate
    /// suffix is the previous value plus one, and it keeps rising while any of the three names is
    /// taken.
    /// </summary>
    private static void ReserveNames(OraToSnowContext ctx)
    {
        var collisionState = GetCollisionState(ctx);
        var names = CreateNames(++ctx.ExecuteImmediateSelectIntoCounter);
        while (IsGeneratedNameInUse(names.QueryName, ctx, collisionState.RoutineFullName, collisionState.DeclaredNames)
            || IsGeneratedNameInUse(names.ResultName, ctx, collisionState.RoutineFullName, collisionState.DeclaredNames)
            || IsGeneratedNameInUse(names.CursorName, ctx, collisionState.RoutineFullName, collisionState.DeclaredNames))
            names = CreateNames(++ctx.ExecuteImmediateSelectIntoCounter);
    }

    /// <summary>
    /// The nearest enclosing procedure or function, either ANSI or Oracle PL, gives a native full
    /// name and a case-insensitive set of declared names. Outside any routine, it returns a null
    /// name and an empty set.
    /// </summary>
    private static (string? RoutineFullName, HashSet<string> DeclaredNames) GetCollisionState(
        OraToSnowContext ctx)
    {
        var declaredNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var routine = ctx.GetParents().FirstOrDefault(
            ctx,
            (_, parent) =>
                parent is SqlCreateProcedure
                    or SqlCreateFunction
                    or OraPlProcedureDefinition
                    or OraPlFunctionDefinition)
            as ISqlNamedElement;
        if (routine is null)
            return (null, declaredNames);

        var routineFullName = routine.GetName().GetName(NameFormat.Native);
        // A function or Oracle routine whose optional body has no value maps to null, and so does
        // any other type, which leaves the declared set empty.
        var body = routine switch
        {
            SqlCreateProcedure procedure => procedure.RoutineBody,
            SqlCreateFunction function when function.Body.HasValue => function.Body.Value,
            OraPlRoutineElement routineElement when routineElement.RoutineBody.HasValue => routineElement.RoutineBody.Value,
            _ => null
        };

        if (body is OraPlRoutineBody oraBody &&
            oraBody.SourceBody is OraPlProcedureDeclareSectionBody sourceBody &&
            sourceBody.DeclareSection.HasValue)
        {
            // Every SqlName found under the declare section counts as taken, not just variable
            // names, and the set compares names ignoring case.
            foreach (var declaredName in sourceBody.DeclareSection.Value.DescendentCompounds(false).OfType<SqlName>())
            {
                declaredNames.Add(declaredName.GetName(NameFormat.ModuleName));
            }
        }

        return (routineFullName, declaredNames);
    }

    /// <summary>
    /// A name counts as taken on any of three hits: a local variable symbol with that bare name,
    /// any symbol named routineFullName.name, or an entry in the declared set.
    /// </summary>
    private static bool IsGeneratedNameInUse(
        string name,
        OraToSnowContext ctx,
        string? routineFullName,
        HashSet<string> declaredNames)
    {
        if (ctx.SymbolResolver.GetSymbol<ILocalVariableSymbol>(name) is not null)
            return true;
        if (routineFullName is not null &&
            ctx.SymbolResolver.GetSymbol<ISqlSymbol>(routineFullName + "." + name) is not null)
        {
            return true;
        }

        return declaredNames.Contains(name);
    }

    /// <summary>
    /// Builds the declaration queryName STRING := queryExpression, so the dynamic query text is
    /// evaluated once into a variable.
    /// </summary>
    private static SfStat CreateQueryDeclaration(string queryName, SqlExpr queryExpression)
    {
        var names = Sql.NameList(new List<SqlName> { Sql.SimpleName(queryName) });
        var type = Sql.DataTypeAttribute(Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.STRING)));
        var assignment = Sql.LocalVariableAssignExpression(
            Sql.AssignEqual(Sql.AssignOperator(AssignOperators.ColonAssign)),
            queryExpression);
        var declaration = Sql.LocalVariableDeclare(names, type, assignment);

        return SnowflakeAst.Stat(SnowflakeAst.InlineDeclaration(declaration));
    }

    private static SfStat CreateResultsetDeclaration(
        string resultName,
        string queryName,
        SqlExecuteBodyUsing? usingClause)
    {
        // The USING clause becomes the only execute option, which carries its bind arguments into
        // the EXECUTE IMMEDIATE. Without it, the options are null.
        SqlExecuteBodyOption[]? options = usingClause is null
            ? null
            : [usingClause];
        // The query variable is referenced as a host parameter, so the statement executes the
        // variable's value rather than a literal name.
        var localSource = Sql.HostParameterName(Sql.SingleNameExpr(queryName));
        var body = Sql.ExecuteBodyExpr(localSource, options);
        var query = Sql.Execute(Sql.ExecuteImmediate(), body);
        var declaration = SnowflakeAst.ResultsetDeclaration(
            Sql.SimpleName(resultName),
            SnowflakeAst.ColonAssign(),
            Sql.NestedQuery(query));

        return SnowflakeAst.Stat(SnowflakeAst.InlineDeclaration(declaration));
    }

    private static SfStat CreateCursorDeclaration(string cursorName, string resultName)
    {
        var query = Sql.CursorSetQueryOrName(Sql.SimpleName(resultName));
        var declaration = SnowflakeAst.CursorDeclaration(Sql.SimpleName(cursorName), query);

        return SnowflakeAst.Stat(SnowflakeAst.InlineDeclaration(declaration));
    }

    private static SfStat CreateFetchStatement(string cursorName, SqlInto into)
    {
        // The INTO targets are copied into a new list for the FETCH, so the original SqlInto node
        // is not reused as the fetch's INTO.
        var action = Sql.FetchStatementInto(Sql.Into(into.Arguments.ToList()));
        var fetch = Sql.FetchStatement(Sql.FetchName(Sql.SimpleName(cursorName)), null, action);

        return SnowflakeAst.Stat(fetch);
    }

    private static SfStat CreateCloseStatement(string cursorName)
    {
        var close = Sql.CloseStatement(Sql.CloseStatementName(Sql.SimpleName(cursorName)));

        return SnowflakeAst.Stat(close);
    }

    private static SfStat CreateOpenStatement(string cursorName)
    {
        var open = Sql.OpenStatement(Sql.SimpleName(cursorName));

        return SnowflakeAst.Stat(open);
    }
}
