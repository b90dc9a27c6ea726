using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.SymbolTable;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Translations;

/// <summary>
/// INFORMATICA-ONLY abort gate of the per-statement dbt pipeline.
///
/// <para>
/// Classifies abort-reachable expressions (<c>ABORT(msg)</c>, or
/// <c>DECODE/IIF(cond, ABORT(msg), &lt;literal&gt;)</c>) into a survivor-marker
/// condition, and builds the statement-level
/// <c>IF (EXISTS (SELECT 1 FROM &lt;relation&gt; WHERE __abort_reached)) THEN
/// RAISE …; END IF;</c> block that raises an exception when the marker is set.
/// </para>
/// </summary>
public static class InfPcAbortGate
{
    /// <summary>
    /// Reserved survivor-marker column name emitted by an INFORMATICA
    /// relation whose predicate reaches ABORT.
    /// </summary>
    public const string ReachedColumnName = "__abort_reached";

    /// <summary>
    /// Code of the exception the gate raises.
    /// </summary>
    private const int AbortExceptionCode = -20001;

    private const string AbortExceptionName = "abort_called";

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    /// <summary>
    /// Build the condition under which any of the given expressions reaches
    /// ABORT, joined with <c>OR</c>. Returns null when no expression calls
    /// ABORT or when an abort-carrying expression cannot be classified.
    /// </summary>
    public static string? BuildReachedCondition(IEnumerable<string?> expressions)
    {
        var conditions = new List<string>();

        foreach (var expr in expressions)
        {
            // Cheap text prefilter: only expressions that mention "abort" in any case are parsed,
            // and a match inside a string literal still falls to the AST check below.
            if (string.IsNullOrWhiteSpace(expr)
                || !expr.Contains("abort", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            // One unparseable candidate discards every condition already gathered, so a partial OR
            // is never returned.
            var parsed = TryParse(expr);
            if (parsed is null)
            {
                // An expression that cannot be parsed cannot be classified
                // either — persist nothing rather than guess.
                return null;
            }

            // The prefilter can match without a real ABORT call; such expressions add nothing.
            if (CallsAbort(parsed))
            {
                var reached = Reach(parsed);
                if (reached is null)
                {
                    return null;
                }

                // Each condition is parenthesised so joining with OR cannot regroup operators
                // inside a branch.
                conditions.Add($"({reached})");
            }
        }

        if (conditions.Count == 0)
        {
            return null;
        }

        // Two reaching expressions give "(TRUE) OR (IIF(x > 0, TRUE, FALSE))".
        return string.Join(" OR ", conditions);
    }

    /// <summary>
    /// Build the survivor-marker RAISE statement over the temp table that
    /// wraps the given CTE.
    /// </summary>
    public static ISqlStatement BuildRaiseWhenReached(string cteName, string transformationName)
    {
        var tempTableName = InfPcInlineNamingConventions.TempTableWrappingCteName(cteName);
        return BuildRaiseWhenReached(tempTableName, transformationName, null);
    }

    /// <summary>
    /// Translate with the abort gate set to <paramref name="gated"/>
    /// (<see cref="IInfPcEtlIrToSnowflakeContext.AbortGateActive"/>).
    /// The flag is force-reset after the translate.
    /// </summary>
    public static T TranslateGated<T>(IInfPcEtlIrToSnowflakeContext context, bool gated, Func<T> translate)
    {
        // Any earlier value of the flag is not restored; it is always left false afterwards, even
        // when translate throws.
        context.AbortGateActive = gated;
        try
        {
            return translate();
        }
        finally
        {
            context.AbortGateActive = false;
        }
    }

    /// <summary>
    /// Build one RAISE-WHEN-REACHED statement for every CTE that references
    /// <c>__abort_reached</c> inside a WITH clause of the preamble CTAS queries
    /// or of <paramref name="bodyQuery"/>. Each RAISE carries the WITH clause
    /// its CTE was found in.
    /// </summary>
    public static IReadOnlyList<ISqlStatement> BuildRaisesWhenReached(IEnumerable<ISqlStatement> preambleStatements, ISqlSetQuery bodyQuery)
    {
        // Script-wrapped statements are unwrapped first; only CREATE TABLE … AS subquery
        // statements supply a query, and all others become null, which OfType then drops.
        var nested = preambleStatements
            .Select(static statement => (statement as SfStat)?.GetStatement() ?? statement)
            .Select(static statement => (statement as SqlCreateTable)?.TableContentsSource.Value is SqlAsSubqueryClause asSubquery
                ? asSubquery.TableSubquery?.QueryExpression
                : null)
            .Append(bodyQuery);

        var statements = new List<ISqlStatement>();
        foreach (var with in nested.OfType<SqlWithCte>())
        {
            foreach (var element in with.CTEs.OfType<SqlCommonTableExpression>())
            {
                // A CTE qualifies if the marker identifier appears anywhere in its tree, matched
                // case-insensitively.
                if (!Contains<SqlIdent>(element, ident =>
                        string.Equals(ident.Text, ReachedColumnName, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                var relationName = element.QueryName.GetName(NameFormat.Simple);
                // The whole WITH list is reattached to the EXISTS query because the marked CTE is
                // only visible inside that list; the CTE name also serves as the name in the
                // message.
                statements.Add(BuildRaiseWhenReached(relationName, relationName, with.CTEs));
            }
        }

        return statements;
    }

    private static ISqlStatement BuildRaiseWhenReached(string relationName, string transformationName, Sequence<SqlWithElement, SqlComma> ctes)
    {
        var query = Sql.Select(
            Sql.SelectBody(
                null,
                new SqlExpr[] { Sql.LiteralExpr(1) },
                new SqlSelectBodyClause[]
                {
                    Sql.FromClause(true, new SqlFromElement[] { Sql.TableOrQueryFactor(Sql.SimpleName(relationName), null) }),
                    Sql.WhereClause(Sql.SingleNameExpr(ReachedColumnName)),
                }));

        ISqlQuery raiseQuery;
        if (ctes is not null)
        {
            // Null means the relation is a real temp table and needs no WITH clause.
            raiseQuery = Sql.WithCte(query, null, ctes);
        }
        else
        {
            raiseQuery = query;
        }

        var exists = Sql.ExistsPredicate(Sql.SubQuery(raiseQuery, true, true));
        var condition = Sql.ParenthesizedExpr(new SqlExpr[] { exists });

        var raise = Sf.Stat(
            Sql.Raise(new ISqlRaiseOption[] { Sql.SingleNameExpr(AbortExceptionName) }),
            true);

        var abortExceptionDeclaration = Sf.ExceptionDeclaration(
            Sql.SimpleName(AbortExceptionName),
            Sf.ExceptionData(
                AbortExceptionCode,
                Sql.Literal($"Informatica ABORT() called in {transformationName.Replace("'", "''")}")));

        var declareStatement = Sql.DeclareStatement(
            true,
            Sql.DeclarationItemList(new SqlDeclarationItemWithSemiColon[]
            {
                Sql.DeclarationItemWithSemiColon(abortExceptionDeclaration)
            }));

        SqlStatementWithTermination raiseSection = Sql.StatementWithTermination(
            Sql.IfStatement(
                condition,
                new ISqlStatement[] { raise },
                null,
                null),
            true);

        // The exception declaration and the IF are wrapped in their own block, so each gate
        // declares its own exception.
        return Sf.Stat(Sf.CompoundStat(declareStatement, new ISqlStatement[] { raiseSection }, null, null), true);
    }

    private static Snowflake.SnowConvert.InfExpr.AST.InfExprExpression? TryParse(string expression)
    {
        try
        {
            return new Snowflake.SnowConvert.InfExpr.Parser.InfExprParser().ParseExpr(expression);
        }
        catch (Exception)
        {
            // Any scanner/parser exception is a parse failure, not evidence
            // that the expression carries abort; the expression is skipped.
            return null;
        }
    }

    private static bool Contains<T>(IAst node, Func<T, bool> predicate)
        where T : class, IAst
    {
        var found = false;
        var searcher = new Zenletia.Common.Tools.Searcher();
        searcher.Spec = Zenletia.Common.Tools.Spec.New<T>(match =>
        {
            // Uses |= so every match is visited and one true result is never overwritten by a
            // later false.
            found |= predicate(match);
        });
        searcher.Execute(node);
        return found;
    }

    private static Snowflake.SnowConvert.InfExpr.AST.InfExprCall? AsCall(
        Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expression,
        string functionName) =>
        expression is Snowflake.SnowConvert.InfExpr.AST.InfExprCall call &&
        string.Equals(call.FunctionName?.Text, functionName, StringComparison.OrdinalIgnoreCase)
            ? call
            : null;

    private static bool CallsAbort(Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expression) =>
        Contains<Snowflake.SnowConvert.InfExpr.AST.InfExprCall>(
            expression,
            call => AsCall(call, "abort") is not null);

    private static bool CallsStoredProcedure(Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expression) =>
        Contains<Snowflake.SnowConvert.InfExpr.AST.InfExprSpCall>(expression, _ => true);

    private static string? Reach(Snowflake.SnowConvert.InfExpr.AST.InfExprExpression expression)
    {
        // Gives "FALSE", the same form as the "TRUE" used for a direct ABORT call.
        var falseLiteral = false.ToString().ToUpperInvariant();

        if (!CallsAbort(expression))
        {
            // A subtree with no ABORT can never reach it, whatever value it yields.
            return falseLiteral;
        }

        if (expression is Snowflake.SnowConvert.InfExpr.AST.InfExprNestedExpr nested)
        {
            return Reach(nested.Expr);
        }

        if (AsCall(expression, "abort") is not null)
        {
            return true.ToString().ToUpperInvariant();
        }

        var iif = AsCall(expression, "iif");
        var call = iif ?? AsCall(expression, "decode");
        // Any other abort-carrying shape, or one with fewer than two arguments, cannot be
        // classified and ends the whole classification.
        if (call is null || call.Args.Count < 2)
        {
            return null;
        }

        var isIif = iif is not null;
        var args = call.Args.ToList();
        // IIF takes at most a condition and two branches; more arguments are rejected rather than
        // guessed.
        if (isIif && args.Count > 3)
        {
            return null;
        }

        var branches = new List<string>();
        for (var i = 0; i < args.Count; i++)
        {
            // For IIF only argument 0 is a condition. For DECODE argument 0 is the subject and odd
            // positions are search values, except a trailing odd one, which is the default.
            var isCondition = i == 0 || (!isIif && i % 2 == 1 && i < args.Count - 1);
            if (isCondition)
            {
                // The condition is copied verbatim into the marker, so it must not itself abort or
                // call a stored procedure.
                if (CallsAbort(args[i]) || CallsStoredProcedure(args[i]))
                {
                    return null;
                }

                branches.Add(args[i].RenderSource());
                continue;
            }

            // Result positions are replaced by TRUE or FALSE, turning each into a reach flag.
            var branch = Reach(args[i]);
            if (branch is null)
            {
                return null;
            }

            branches.Add(branch);
        }

        // Adds a FALSE default where the source has none: IIF(c, ABORT('x')) gives IIF(c, TRUE,
        // FALSE), and DECODE(v, 1, ABORT('x')) gives DECODE(v, 1, TRUE, FALSE).
        var endsWithDefault = (isIif && args.Count == 2) || (!isIif && args.Count % 2 == 1);
        if (endsWithDefault)
        {
            branches.Add(falseLiteral);
        }

        // The function name keeps the source spelling and case.
        return $"{call.FunctionName.Text}({string.Join(", ", branches)})";
    }

}
