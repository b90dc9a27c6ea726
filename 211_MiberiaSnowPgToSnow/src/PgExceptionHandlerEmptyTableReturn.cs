/*
 * Rewrites a procedure body whose compound blocks have exception handlers so that the normal path
 * and every handler each finish by returning an empty table. `AppliesTo` decides whether this
 * happens: the context must request it and the procedure must have no OUT or INOUT parameter. The
 * procedure overload also requires an exception handler, while the context-only overload requires
 * an enclosing procedure instead. `Rewrite` gives one resultset variable, named so that it avoids
 * local variable names, to the top-level DECLARE statements, or inserts a new DECLARE for it. It
 * then appends an assign-and-return pair to each compound block's main body and to each of its
 * handlers. `CreateReturnsTableClause` builds the matching single-column RETURNS TABLE clause.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using System.Linq;

namespace Miberia.Snow.PgToSnow;

public static class PgExceptionHandlerEmptyTableReturn
{
    /// <summary>
    /// Name of the only column in the RETURNS TABLE clause built below.
    /// </summary>
    private const string EmptyResultColumn = "SSC_EMPTY_RESULT";

    public static bool AppliesTo(SqlCreateProcedure node, PgToSnowContext ctx)
    {
        return ctx.RequiresExceptionHandlerEmptyTableReturn(node)
            && !HasOutOrInOutParameter(ctx)
            && HasExceptionHandler(node);
    }

    /// <summary>
    /// Finds the nearest enclosing procedure through the parent chain. Unlike the other overload,
    /// it does not check for an exception handler.
    /// </summary>
    public static bool AppliesTo(PgToSnowContext ctx)
    {
        var procedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
        return procedure is not null
            && ctx.IsInsideProcedure
            && ctx.RequiresExceptionHandlerEmptyTableReturn(procedure)
            && !HasOutOrInOutParameter(ctx);
    }

    /// <summary>
    /// The column type comes from a fixed type-alias value. The returned clause describes a table
    /// with exactly one column.
    /// </summary>
    public static SqlReturnsClause CreateReturnsTableClause()
    {
        var column = Sql.ColumnDefinition(
            Sql.SimpleName(EmptyResultColumn),
            Sql.SimpleDataType(Sql.TypeAliasKeyword((SqlTypeAlias)617), null),
            null);
        var columns = Sql.TableElementList(
            Sequence.Create<ISqlTableElement, SqlComma>(column));

        return Sql.ReturnsClause(Sql.ReturnsDataType(Sql.TableType(Sql.TableTypeColumnDefinition(columns)), null));
    }

    public static SqlRoutineBodyDollarQuote Rewrite(SqlRoutineBodyDollarQuote body, PgToSnowContext ctx)
    {
        return body.Copy(RewriteStatements(body.Statements, ctx), ctx);
    }

    /// <summary>
    /// `includeSelf: false` stops the node itself from counting, so only a nested exception section
    /// makes this true.
    /// </summary>
    public static bool HasExceptionHandler(ICompound body)
    {
        return body.Descendants(includeSelf: false).Any(descendant => descendant is SqlExceptionHandlerSection);
    }

    private static bool HasOutOrInOutParameter(PgToSnowContext ctx)
    {
        return ctx.ArgumentSymbols.Any(symbol =>
            symbol.Mode is ParameterModeKind.Out or ParameterModeKind.InOut);
    }

    private static System.Collections.Generic.List<ISqlStatement> RewriteStatements(
        Sequence<ISqlStatement> statements,
        PgToSnowContext ctx)
    {
        // The name is chosen once, so every declaration and every return in the body uses the same
        // variable.
        var resultName = GetAvailableResultName(statements);
        var rewritten = new System.Collections.Generic.List<ISqlStatement>();
        var hasDeclare = false;

        foreach (var statement in statements)
        {
            var inner = SqlStatementUtils.GetStatement(statement);
            // Each top-level DECLARE gets the resultset item appended. Compound blocks are
            // rewritten separately, and all other statements pass through unchanged.
            if (inner is SqlDeclareStatement declare)
            {
                rewritten.Add(ReplaceInner(statement, WithResultsetDeclaration(declare, resultName, ctx), ctx));
                hasDeclare = true;
                continue;
            }

            if (inner is SqlCompoundStat compound)
            {
                rewritten.Add(ReplaceInner(statement, WithEmptyTableReturns(compound, resultName, ctx), ctx));
                continue;
            }

            rewritten.Add(statement);
        }

        // Inserting at index 0 places the new declaration before any block that assigns or returns
        // the variable.
        if (!hasDeclare)
        {
            rewritten.Insert(0, Sql.DeclareStatement(
                true,
                Sql.DeclarationItemList(new[] { ResultsetItem(resultName) })));
        }

        return rewritten;
    }

    /// <summary>
    /// Collects the names of local variable declarations anywhere in the body, ignoring case.
    /// Suffixes are tried in order until a name is free. For example, if ProcedureResultSet and
    /// ProcedureResultSet1 are both declared, the result is ProcedureResultSet2.
    /// </summary>
    private static string GetAvailableResultName(Sequence<ISqlStatement> statements)
    {
        var existingNames = statements
            .SelectMany(statement => statement.Descendants(includeSelf: false).OfType<PgLocalVariableDeclare>())
            .SelectMany(declaration => declaration.VariablesNames.Names)
            .Select(name => name.GetName(NameFormat.SimpleQualified))
            .ToHashSet(System.StringComparer.OrdinalIgnoreCase);

        const string AfterLocals = "ProcedureResultSet";
        var candidate = AfterLocals;
        var suffix = 1;

        while (existingNames.Contains(candidate))
        {
            candidate = $"{AfterLocals}{suffix}";
            suffix++;
        }

        return candidate;
    }

    /// <summary>
    /// A statement wrapped in `PgStat` keeps its wrapper with the new inner statement. Any other
    /// statement is replaced outright.
    /// </summary>
    private static ISqlStatement ReplaceInner(ISqlStatement original, ISqlStatement replacement, PgToSnowContext ctx)
    {
        return original is PgStat outer
            ? outer.Copy(replacement, null, ctx)
            : replacement;
    }

    private static SqlDeclareStatement WithResultsetDeclaration(
        SqlDeclareStatement declare,
        string resultName,
        PgToSnowContext ctx)
    {
        // If the DECLARE value is not an item list, the copy gets a new list that holds only the
        // resultset item.
        var declarationList = declare.Value.Value as SqlDeclarationItemList;
        if (declarationList is null)
        {
            return declare.Copy(null, Sql.DeclarationItemList(new[] { ResultsetItem(resultName) }), ctx);
        }

        var declarationItems = declarationList.List.ToList();
        declarationItems.Add(ResultsetItem(resultName));
        return declare.Copy(null, Sql.DeclarationItemList(declarationItems), ctx);
    }

    private static SqlDeclarationItemWithSemiColon ResultsetItem(string resultName)
    {
        return Sql.DeclarationItemWithSemiColon(
            Sf.ResultsetDeclaration(
                Sql.SimpleName(resultName),
                null,
                null));
    }

    /// <summary>
    /// Handler sections found among the statements and in the `Exception` property are both
    /// rewritten and moved to the end. The resulting order is: ordinary statements, then the
    /// empty-table return, then the handlers. `Exception` is cleared because the handlers now sit
    /// in the body.
    /// </summary>
    private static SqlCompoundStat WithEmptyTableReturns(
        SqlCompoundStat compound,
        string resultName,
        PgToSnowContext ctx)
    {
        var body = new System.Collections.Generic.List<ISqlStatement>();
        var rewrittenExceptionHandlers = new System.Collections.Generic.List<ISqlStatement>();

        foreach (var statement in compound.Statements)
        {
            if (SqlStatementUtils.GetStatement(statement) is SqlExceptionHandlerSection exception)
            {
                rewrittenExceptionHandlers.Add(WithHandlerReturns(exception, resultName, ctx));
                continue;
            }

            body.Add(statement);
        }

        if (compound.Exception.HasValue)
        {
            rewrittenExceptionHandlers.Add(WithHandlerReturns(compound.Exception.Value!, resultName, ctx));
        }

        body.AddRange(EmptyReturnStatements(resultName));
        body.AddRange(rewrittenExceptionHandlers);

        return compound.Copy(
            body,
            (Option<SqlExceptionHandlerSection>)Option.Empty,
            null,
            ctx);
    }

    private static SqlExceptionHandlerSection WithHandlerReturns(
        SqlExceptionHandlerSection section,
        string resultName,
        PgToSnowContext ctx)
    {
        var handlers = section.ExceptionHandlers
            .Select(handler =>
            {
                // Every handler gets its own assign-and-return pair after its existing statements.
                var statements = handler.Statements.Concat(EmptyReturnStatements(resultName)).ToList();
                return handler.Copy(
                    null,
                    null,
                    null,
                    statements,
                    ctx);
            })
            .ToList();

        return section.Copy(
            null,
            null,
            null,
            handlers,
            ctx);
    }

    /// <summary>
    /// SELECT NULL WHERE FALSE yields zero rows. That empty result is assigned to the resultset
    /// variable and then returned through TABLE(name). Each call builds new nodes, so no node is
    /// shared between locations.
    /// </summary>
    private static System.Collections.Generic.List<ISqlStatement> EmptyReturnStatements(string resultName)
    {
        var whereClause = Sql.WhereClause(Sql.LiteralExpr(Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.False)));
        var selectBody = Sql.SelectBody(
            null,
            new System.Collections.Generic.List<SqlExpr> { Sql.LiteralExpr(Sql.Literal(Miberia.AnsiSql.AST.LiteralValue.Null)) },
            Sql.SelectBodySequence(new SqlSelectBodyClause[] { whereClause }));
        var select = Sql.Select(selectBody);
        var assignment = Sf.Stat(Sf.AssignStat(Sql.SimpleName(resultName), Sql.SelectExpr(select)), true);
        var tableFunction = Sql.FunctionExpr(
            Sql.SingleNameExpr("TABLE"),
            Sql.ArgumentList(new System.Collections.Generic.List<SqlArgumentBase> { Sql.Argument(Sql.SingleNameExpr(resultName)) }));
        var tableReturn = Sf.Stat(Sql.ReturnStatement(tableFunction), true);

        return
        [
            assignment,
            tableReturn
        ];
    }

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
}
