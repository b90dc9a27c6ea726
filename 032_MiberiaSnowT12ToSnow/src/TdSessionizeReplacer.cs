using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacer for TD's <c>SESSIONIZE</c> table operator. The operator is
/// rewritten into two nested selects built from Snow window functions:
///
/// <code>
///   SELECT sessionize_with_gap.*,
///          SUM(IFF(sessionize_gap &gt; TIMEOUT, 1, 0))
///              OVER (PARTITION BY ... ORDER BY ...
///                    ROWS UNBOUNDED PRECEDING) AS SessionID
///          [, CASE WHEN sessionize_gap &lt; CLICKLAG
///                   AND sessionize_gap IS NOT NULL
///                  THEN 't ' ELSE 'f ' END AS CLICKLAG]
///   FROM (SELECT sessionize_input.*,
///                DATEDIFF(second,
///                         LAG(TIMECOLUMN) OVER (PARTITION BY ... ORDER BY ...),
///                         TIMECOLUMN) AS sessionize_gap
///         FROM (input) sessionize_input
///         WHERE TIMECOLUMN IS NOT NULL) sessionize_with_gap
/// </code>
///
/// When EMITNULL is 'true' the WHERE filter is omitted and SessionID is
/// wrapped in <c>IFF(TIMECOLUMN IS NULL, NULL, ...)</c>.
///
/// The node is left untouched when the operator lacks the USING
/// `TIMECOLUMN` or `TIMEOUT` clause, when the ON clause does not produce
/// PARTITION BY / ORDER BY expressions, or when its input cannot be
/// wrapped as a derived table.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSessionizeReplacer
    : TdSingleReplaceAstDelegate<TdTableOperator, SqlFromElement, T12ToSnowReplacerContext>
{
    private const string SessionizeName = "SESSIONIZE";
    private const string GapColumnName = "sessionize_gap";
    private const string SessionIdColumnName = "SessionID";
    private const string ClickLagColumnName = "CLICKLAG";
    private const string SessionizeInputAlias = "sessionize_input";
    private const string SessionizeWithGapAlias = "sessionize_with_gap";
    // The USING argument names are matched case-insensitively.
    private const string TimeColumnArg = "TIMECOLUMN";
    private const string TimeOutArg = "TIMEOUT";
    private const string ClickLagArg = "CLICKLAG";
    private const string EmitNullArg = "EMITNULL";
    private const string EmitNullTrueValue = "true";
    private const string ClickLagFlagTrue = "t ";
    private const string ClickLagFlagFalse = "f ";
    // Unit passed to DATEDIFF when measuring the gap between events.
    private const string SecondDateDiffUnit = "second";

    /// <inheritdoc />
    protected override bool IsApplicable(TdTableOperator node, T12ToSnowReplacerContext context)
    {
        // An unqualified SESSIONIZE is matched, and so is one qualified with TD_SYSFNLIB. Any
        // other qualifier leaves the node to other replacers.
        if (node.Name is SqlSimpleName)
        {
            return node.Name.GetName()
                .Equals(SessionizeName, System.StringComparison.OrdinalIgnoreCase);
        }

        if (node.Name is SqlDotName dot)
        {
            return dot.Right.GetName()
                .Equals(SessionizeName, System.StringComparison.OrdinalIgnoreCase)
                && dot.Left.GetName()
                    .Equals("TD_SYSFNLIB", System.StringComparison.OrdinalIgnoreCase);
        }

        return false;
    }

    /// <inheritdoc />
    protected override SqlFromElement NewNode(TdTableOperator node, T12ToSnowReplacerContext ctx)
    {
        // Only the first ON clause supplies the input, partitioning and ordering, and any further
        // ON clauses are not read. With no ON clause the node is returned unchanged.
        var onClause = node.TableOperatorOnClauseSequence.First;
        if (onClause == null)
        {
            return node;
        }

        var partitionBy = ExtractPartitionBy(onClause);
        var orderBy = ExtractOrderBy(onClause);

        var timeColumnSpec = FindUsingSpec(node, TimeColumnArg);
        var timeOutSpec = FindUsingSpec(node, TimeOutArg);
        var clickLagSpec = FindUsingSpec(node, ClickLagArg);
        var emitNullSpec = FindUsingSpec(node, EmitNullArg);

        // All four parts are required. When any one is missing, the original operator is returned
        // as is rather than partly rewritten.
        if (timeColumnSpec == null || timeOutSpec == null
            || !partitionBy.Any() || !orderBy.Any())
        {
            // Without TIMECOLUMN there is no time dimension to compute
            // session gaps against; without TIMEOUT there is no session
            // boundary. Without PARTITION BY/ORDER BY LAG has no window.
            return node;
        }

        // A TIMECOLUMN given with no expression yields null here, and the node is then left
        // unchanged.
        var timeColumnExpr = TimeColumnLiteralToColumnRef(timeColumnSpec);
        if (timeColumnExpr == null)
        {
            return node;
        }

        // The TIMEOUT expression is copied as written into the comparison against the gap, so it
        // must be a value measured in seconds.
        var timeOutExpr = timeOutSpec.ExpressionList.First;
        // A missing EMITNULL, a non-literal value or any text other than 'true' counts as false,
        // so rows with a NULL time are dropped.
        var emitNullTrue = IsEmitNullTrue(emitNullSpec);

        // inner select: SELECT sessionize_input.*, DATEDIFF(...) AS sessionize_gap
        //               FROM (<input>) sessionize_input
        //               [WHERE <time> IS NOT NULL]
        // outer select: SELECT sessionize_with_gap.*, <running session count> AS SessionID
        //               [, <clicklag flag> AS CLICKLAG]
        //               FROM (<inner select>) sessionize_with_gap
        var inputDerivedTable = WrapAsDerivedTable(
            onClause.OnExpression.Expression, SessionizeInputAlias);
        if (inputDerivedTable == null)
        {
            return node;
        }

        // Gap and session id are built in separate nested selects because window functions cannot
        // nest. The SUM needs the LAG-based gap as a plain column, so the inner select computes it
        // and the outer select reads it back by name.
        var innerSelect = BuildInnerSelect(
            inputDerivedTable, timeColumnExpr, partitionBy, orderBy, emitNullTrue);

        var outerSelect = BuildOuterSelect(
            innerSelect, timeColumnExpr, timeOutExpr, partitionBy, orderBy, clickLagSpec, emitNullTrue);

        // Wrap the outer select in a subquery and carry over the
        // node's correlation name.
        var subQuery = Sql.SubQuery(outerSelect, true, true);

        var derivedTableOptions = new List<ISqlTableFactorOption>();
        var asClause = node.AsCorrelationName;
        // The original correlation name is carried over so that references to the operator's alias
        // in the enclosing query still resolve against the rewritten subquery.
        if (asClause?.Name != null)
        {
            derivedTableOptions.Add(Sql.AsCorrelationName((bool)asClause.Aas, asClause.Name));
        }

        return Sql.DerivedTableFactor(subQuery, derivedTableOptions);
    }

    /// <summary>
    /// Collects the <c>PARTITION BY</c> column expressions of the ON
    /// clause. The list is empty when the clause carries no partitioning.
    /// </summary>
    private static List<SqlExpr> ExtractPartitionBy(TdTableOperatorOnClause onClause)
    {
        var result = new List<SqlExpr>();
        var clauseSlot = onClause.HashOrPartitionOrDimension;
        // Partitioning comes from the HASH/PARTITION/DIMENSION slot. An empty result makes NewNode
        // leave the node untouched.
        if (!clauseSlot.HasValue)
        {
            return result;
        }

        var byExpr = clauseSlot.Value.ByExpressionSequence;
        if (!byExpr.HasValue)
        {
            return result;
        }

        foreach (var sqlExpr in byExpr.Value.ExprSeq)
        {
            result.Add(sqlExpr);
        }

        return result;
    }

    private static List<SqlOrderByValue> ExtractOrderBy(TdTableOperatorOnClause onClause)
    {
        var result = new List<SqlOrderByValue>();
        var orderBy = onClause.OrderBy;
        if (!orderBy.HasValue)
        {
            return result;
        }

        // Each ORDER BY entry is rebuilt from its expression, and the same list serves both the
        // LAG window and the SUM window, so both windows order rows alike.
        foreach (SqlOrderDirection dir in orderBy.Value.Columns)
        {
            result.Add(Sql.OrderDirection(dir.Expr));
        }

        return result;
    }

    private static TdUsingSpec FindUsingSpec(TdTableOperator node, string argName)
    {
        var usingObj = node.UsingNameValues;
        if (!usingObj.HasValue)
        {
            return null;
        }

        // The first USING spec whose name matches wins, and later duplicates of the same argument
        // are ignored.
        return usingObj.Value.UsingSpecs
            .FirstOrDefault(u => u.Name.GetName()
                .Equals(argName, System.StringComparison.OrdinalIgnoreCase));
    }

    private static SqlExpr TimeColumnLiteralToColumnRef(TdUsingSpec timeColumnSpec)
    {
        if (timeColumnSpec.ExpressionList.Any() == false)
        {
            return null;
        }

        // A quoted literal such as 'ts' becomes the column reference ts. Any other expression is
        // used as the time column unchanged.
        if (timeColumnSpec.ExpressionList.First is SqlLiteralExpr literalExpr)
        {
            // The time column is given as a string literal; the
            // window-ordering clause wants a column reference, so
            // strip the surrounding quotes and promote the inner text
            // to a SqlIdent here.
            var colText = StripStringQuotes(literalExpr.Literal.Text);
            return Sql.SingleNameExpr(colText);
        }

        return timeColumnSpec.ExpressionList.First;
    }

    private static bool IsEmitNullTrue(TdUsingSpec emitNull)
    {
        if (emitNull == null || emitNull.ExpressionList.Any() == false)
        {
            return false;
        }

        // Only a literal value can enable EMITNULL, and expressions are treated as false.
        if (emitNull.ExpressionList.First is not SqlLiteralExpr literalExpr)
        {
            return false;
        }

        return StripStringQuotes(literalExpr.Literal.Text)
            .Equals(EmitNullTrueValue, System.StringComparison.OrdinalIgnoreCase);
    }

    private static SqlSelect BuildInnerSelect(
        SqlFromElement inputDerivedTable,
        SqlExpr timeColumnRef,
        List<SqlExpr> partitionExprs,
        List<SqlOrderByValue> orderExprs,
        bool emitNullTrue)
    {
        var partitionClause = Sql.WindowPartitionClause(
            null,
            partitionExprs);

        var orderClause = Sql.OrderBy(orderExprs);

        var lagWindow = Sql.WindowSpecification(
            null, partitionClause, orderClause, null);

        var lagFunction = Sql.CompositeFunction(
            Sql.SingleNameExpr("LAG"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(timeColumnRef),
            }),
            new List<ISqlPostFunction>
            {
                Sql.OverExpression(lagWindow),
            });

        // DATEDIFF('second', LAG(ts) OVER (...), ts)
        var dateDiffExpr = Sql.FunctionExpr(
            Sql.SingleNameExpr("DATEDIFF"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(SecondDateDiffUnit)),
                Sql.Argument(lagFunction),
                Sql.Argument(timeColumnRef),
            }));

        var gapColumn = Sql.ExprAlias(
            dateDiffExpr,
            Sql.AsClause(Sql.SimpleName(GapColumnName), true));

        // All columns of the wrapped input plus the sessionize_gap column.
        var selectColumns = new List<SqlExpr>();
        // The qualified asterisk passes every input column through, and the gap column is appended
        // after them.
        selectColumns.Add(QualifiedAsteriskFor(SessionizeInputAlias));
        selectColumns.Add(gapColumn);

        var outerFromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(inputDerivedTable));

        var outerClauses = new List<SqlSelectBodyClause>();
        outerClauses.Add(outerFromClause);

        // WHERE is evaluated before window functions, so filtering here also keeps rows with no
        // time value from becoming the LAG predecessor of the next row.
        if (!emitNullTrue)
        {
            // Unless EMITNULL is 'true', rows without a time value
            // are dropped.
            var timeNotNull = Sql.NullPredicate(
                timeColumnRef,
                Sql.NullPredicateIsNotNull(Sql.NotKeyword()));
            outerClauses.Add(Sql.WhereClause(timeNotNull));
        }

        var innerSelect = Sql.SelectBody(
            null,
            selectColumns,
            outerClauses);

        return Sql.Select(innerSelect);
    }

    private static SqlSelect BuildOuterSelect(
        SqlSelect innerSelect,
        SqlExpr timeColumnRef,
        SqlExpr timeOutValue,
        List<SqlExpr> partitionExprs,
        List<SqlOrderByValue> orderExprs,
        TdUsingSpec clickLag,
        bool emitNullTrue)
    {
        // The session id is a running count of the gaps that exceed
        // the timeout:
        // SUM(IFF(sessionize_gap > TIMEOUT, 1, 0)) OVER (PARTITION BY ...
        // ORDER BY ... ROWS UNBOUNDED PRECEDING)
        var partitionClause = Sql.WindowPartitionClause(
            null,
            partitionExprs);

        var orderClause = Sql.OrderBy(orderExprs);

        // The ROWS frame makes the SUM a per-row running total. Under the default RANGE frame,
        // rows tied on the ORDER BY key would all get the sum of their whole peer group.
        var windowFrame = Sql.WindowFrameClause(
            Sql.RowsUnit(),
            Sql.WindowFrameExtent(
                Sql.UnboundedPreceding()));

        var sumWindow = Sql.WindowSpecification(
            null, partitionClause, orderClause, windowFrame);

        // IFF(sessionize_gap > TIMEOUT, 1, 0)
        var newSessionFlag = Sql.FunctionExpr(
            Sql.SingleNameExpr("IFF"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.Gt(Sql.SingleNameExpr(GapColumnName), timeOutValue)),
                Sql.Argument(Sql.SignedNumericLiteral(1, null)),
                Sql.Argument(Sql.SignedNumericLiteral(0, null)),
            }));

        var sumFunction = Sql.CompositeFunction(
            Sql.SingleNameExpr("SUM"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(newSessionFlag),
            }),
            new List<ISqlPostFunction>
            {
                Sql.OverExpression(sumWindow),
            });

        // The first row of each partition has no predecessor, so LAG yields NULL and its gap is
        // NULL. Since NULL > TIMEOUT is never true, IFF returns 0 and numbering starts at 0, not
        // 1. For example, gaps NULL, 10, 400, 5 with TIMEOUT 300 give flags 0, 0, 1, 0 and
        // SessionIDs 0, 0, 1, 1.
        SqlExpr gapExpr = sumFunction;

        // Rows kept because EMITNULL is 'true' have a NULL gap, since DATEDIFF on a NULL time is
        // NULL. This wrapper stops them from receiving the running count of their neighbours.
        if (emitNullTrue)
        {
            // EMITNULL 'true': rows without a time value get a NULL
            // session id.
            gapExpr = Sql.FunctionExpr(
                Sql.SingleNameExpr("IFF"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.NullPredicate(
                        timeColumnRef,
                        Sql.NullPredicateIsNotNull(null))),
                    Sql.Argument(Sql.LiteralExpr(SqlLiteral.Null)),
                    Sql.Argument(gapExpr),
                }));
        }

        var sessionIdColumn = Sql.ExprAlias(
            gapExpr,
            Sql.AsClause(Sql.SimpleName(SessionIdColumnName), true));

        var selectColumns = new List<SqlExpr>();
        // The outer select keeps all inner columns, sessionize_gap included, and appends SessionID
        // and the optional CLICKLAG column.
        selectColumns.Add(QualifiedAsteriskFor(SessionizeWithGapAlias));
        selectColumns.Add(sessionIdColumn);

        // A CLICKLAG spec with no value adds no column.
        if (clickLag != null && clickLag.ExpressionList.Any())
        {
            var clickLagExpr = clickLag.ExpressionList.First;
            // The USING CLICKLAG value adds a click flag column.
            selectColumns.Add(BuildClickLagFlagColumn(clickLagExpr));
        }

        var outerFromClause = Sql.FromClause(
            true,
            Sequence.Create<SqlFromElement, SqlComma>(
                WrapSelectAsDerivedTable(innerSelect, SessionizeWithGapAlias)));

        var outerSelect = Sql.SelectBody(
            null,
            Sequence.Create<SqlExpr, SqlComma>(selectColumns, null, false),
            new List<SqlSelectBodyClause> { outerFromClause });

        return Sql.Select(outerSelect);
    }

    private static SqlExpr QualifiedAsteriskFor(string tableAlias)
    {
        // This builds alias.* so that the derived table's columns are selected without the select
        // having to know their names.
        var identifier = Sql.AsteriskedIdentifier(Sql.Ident(tableAlias));
        var chain = Sql.AsteriskedIdentifierChain(identifier, null);
        return Sql.QualifiedAsterisk(
            Sql.IdentifierPeriodAsterisk(chain));
    }

    /// <summary>
    /// Builds the clicklag flag column: 't ' when the gap is not null
    /// and below the USING CLICKLAG value, 'f ' otherwise.
    /// </summary>
    private static SqlExpr BuildClickLagFlagColumn(SqlExpr clickLagValue)
    {
        var gap = Sql.SingleNameExpr(GapColumnName);
        // The IS NOT NULL test makes the NULL gap of a partition's first row land in the ELSE
        // branch explicitly, rather than through unknown-comparison rules.
        var leftPredicate = Sql.And(
            Sql.Lt(gap, clickLagValue),
            Sql.NullPredicate(gap, Sql.NullPredicateIsNotNull(Sql.NotKeyword())));

        // The flag literals come from the constants ClickLagFlagTrue and ClickLagFlagFalse,
        // trailing space included, so any change to the output values belongs there.
        var caseExpr = Sql.CaseExpr(null,
            Sequence.Create<SqlCaseOption>(
                Sql.CaseWhen(leftPredicate, Sql.LiteralExpr(ClickLagFlagTrue)),
                Sql.CaseElse(Sql.LiteralExpr(ClickLagFlagFalse))));

        return Sql.ExprAlias(caseExpr, Sql.AsClause(Sql.SimpleName(ClickLagColumnName), true));
    }

    /// <summary>
    /// Wraps the ON-clause input as an aliased derived table. Accepts
    /// an <see cref="SqlSubQuery"/>, an <see cref="SqlSelectExpr"/>, or a
    /// parenthesized expression holding a single select; any other
    /// input yields <c>null</c>.
    /// </summary>
    private static SqlFromElement WrapAsDerivedTable(SqlExpr inputExpr, string alias)
    {
        // The input may be a subquery, a bare select, or a parenthesized expression holding
        // exactly one select. Anything else returns null, and NewNode then keeps the original
        // node.
        if (inputExpr is SqlSubQuery subQuery)
        {
            return Sql.DerivedTableFactor(subQuery, CorrelationNameOption(alias));
        }

        if (inputExpr is SqlSelectExpr sel && sel.Select is SqlSelect innerSelect)
        {
            return Sql.DerivedTableFactor(
                Sql.SubQuery(innerSelect, true, true),
                CorrelationNameOption(alias));
        }

        // Parentheses holding more than one expression are rejected, because only a single select
        // can become the derived table.
        if (inputExpr is SqlParenthesizedExpr paren && paren.Expr.Count == 1)
        {
            if (paren.Expr.First is SqlSelectExpr parenSel
                && parenSel.Select is SqlSelect parenInner)
            {
                return Sql.DerivedTableFactor(
                    Sql.SubQuery(parenInner, true, true),
                    CorrelationNameOption(alias));
            }
        }

        return null;
    }

    private static SqlFromElement WrapSelectAsDerivedTable(SqlSelect select, string alias)
    {
        return Sql.DerivedTableFactor(
            Sql.SubQuery(select, true, true),
            CorrelationNameOption(alias));
    }

    private static List<ISqlTableFactorOption> CorrelationNameOption(string alias)
    {
        return new List<ISqlTableFactorOption>
        {
            Sql.AsCorrelationName(null, Sql.SimpleName(alias)),
        };
    }

    private static string StripStringQuotes(string raw)
    {
        // Quotes are removed only when the first and last characters form a matching pair of
        // single or double quotes. The text 'x stays as is, and a two-character '' becomes empty.
        if (raw.Length >= 2)
        {
            var first = raw[0];
            var last = raw[raw.Length - 1];
            if ((first == '\'' && last == '\'') || (first == '"' && last == '"'))
            {
                return raw.Substring(1, raw.Length - 2);
            }
        }
        return raw;
    }
}
