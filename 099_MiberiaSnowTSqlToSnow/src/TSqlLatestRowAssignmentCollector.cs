/*
 * Records variables that a select list assigns from a MAX over one column, as latest-row
 * assignments on the current object's mining record. When a select assigns variables, each
 * assigned value is checked directly. When it assigns none, the select is tried as the inner side
 * of a joined-back pattern. In that pattern it projects MAX(col) from one table and is the body of
 * a named derived table whose enclosing join has a condition. The outer select then assigns a
 * variable from base.col, and the join equates derived.output with base.col over the same table.
 * Every name comparison goes through SameName, and recording happens only when Record's
 * counted-set resolution succeeds.
 */
namespace Miberia.Snow.TSqlToSnow;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// Mines the latest-row assignment idiom: a select-list variable assignment
/// whose value is a <c>MAX(column)</c> aggregate, either assigned directly or
/// reached back through a derived table joined on the maxed column.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlLatestRowAssignmentCollector : TestbedMiningCollectorBase<SqlSelectBody>
{
    /// <summary>
    /// Source tag handed to CardinalityFilterBuilder.ResolveCountedSet for every record this
    /// collector makes.
    /// </summary>
    private const string Source = "latest_row";

    /// <summary>
    /// Turns SQL expressions into ValueNode operands whose Kind and Fn decide whether a value is a
    /// MAX call or a plain column.
    /// </summary>
    private readonly IValueExpressionClassifier classifier;

    [ImportingConstructor]
    public TSqlLatestRowAssignmentCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService, IValueExpressionClassifier classifier)
        : base(store, migrationDataService)
    {
        this.classifier = classifier;
    }

    /// <summary>
    /// The two paths are exclusive: a select with any variable assignment never reaches the
    /// joined-back search, even if none of its assignments is a MAX.
    /// </summary>
    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Outside a mineable object scope nothing is inspected or recorded.
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        IReadOnlyList<(string Variable, SqlExpr Value)> assignments = Assignments(node);
        if (assignments.Count > 0)
        {
            // Each assignment is checked on its own, so a select assigning two MAX values yields
            // two records, in select-list order.
            foreach ((string variable, SqlExpr value) in assignments)
            {
                (string Column, string Table)? latest = Maxed(value, ctx);
                // Null when the value is not MAX of exactly one column, or its column name cannot
                // be read.
                if (latest != null)
                {
                    Record(variable, latest.Value, node, ctx);
                }
            }

            // Returning here skips the joined-back search for selects that do assign variables.
            return;
        }

        // Without an assignment in this select, the max value may come back
        // through a derived table joined on the maxed column.
        RecordJoinedBackLatestRow(node, ctx);
    }

    /// <summary>
    /// Gathers (raw variable name, assigned expression) pairs in select-list order, from
    /// projections that are local-variable assignments with the Assignment operator, a name as
    /// target and a non-null expression.
    /// </summary>
    private static IReadOnlyList<(string Variable, SqlExpr Value)> Assignments(SqlSelectBody node)
    {
        List<(string, SqlExpr)> result = new List<(string, SqlExpr)>();
        foreach (SqlExpr projection in node.Columns)
        {
            // A select-list assignment, bare `@v = e` or wrapped.
            TSqlLocalVariableAssignExpression? assignment = AssignmentOf(projection);
            // Other operator kinds and assignments lacking an expression are not collected.
            if (assignment is { Operator.Kind: Miberia.Transact.Sql.Ast.Operator.Assignment,
                                Variable: ISqlName } &&
                assignment.Expression is { } &&
                assignment.Variable is ISqlName variable)
            {
                string name = variable.GetName(NameFormat.RawName);
                // Variables whose raw name is null or empty are dropped rather than recorded.
                if (name != null && name.Length > 0)
                {
                    result.Add((name, assignment.Expression));
                }
            }
        }

        return result;
    }

    /// <summary>The assignment a projection is: wrapped (<c>(c = @v = e)</c>) or bare (<c>@v = e</c>).</summary>
    private static TSqlLocalVariableAssignExpression? AssignmentOf(SqlExpr projection)
    {
        // The bare form is matched first; otherwise GetExpr unwraps the projection, and a null
        // projection gives null.
        if (projection is TSqlLocalVariableAssignExpression bare)
        {
            return bare;
        }

        return projection?.GetExpr() as TSqlLocalVariableAssignExpression;
    }

    private void RecordJoinedBackLatestRow(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // The select must project a MAX(column) aggregate.
        (SqlExpr column, (string Column, string Table)? latest) = node.Columns
            .Select(column => (column, latest: Maxed(Unaliased(column), ctx)))
            .FirstOrDefault(pair => pair.latest != null);
        // FirstOrDefault yields a default tuple when no projection is maxed, so a null latest
        // means there is nothing to match.
        if (latest == null)
        {
            return;
        }

        // The select must be the body of a derived table whose enclosing join
        // carries a condition.
        (string Derived, SqlExpr Condition, SqlJoinedTable Join, SqlSelectBody Body)? pair = DerivedTableJoin(node, ctx);
        // Null when the select is not directly under a named derived table inside a conditioned
        // join.
        if (pair == null)
        {
            return;
        }

        (_, SqlExpr condition, SqlJoinedTable join, SqlSelectBody previous) = pair.Value;

        // The maxed select must read from a single table.
        if (node.FromClause?.Tables is not { Count: 1 } source ||
            source[0] is not SqlTableOrQueryFactor {
                TableOrQuery: not null
            } maxSource)
        {
            // A FROM with several tables, or a factor without a table name, ends the search.
            return;
        }

        // Later compared with the table the outer qualifier binds to; both must resolve to the
        // maxed column's declaring table.
        SqlName maxTable = maxSource.TableOrQuery;

        // The derived output column: the projection's alias, else the maxed
        // column's own name.
        string output = (column as SqlExprAliasBase)?.GetAliasName()
            ?? latest.Value.Column;
        // In the pattern above, output is m, the maxed column d and derived x, so the condition
        // x.m = o.d gives ["o"].
        List<string> joinedRows = JoinedBackRows(condition, pair.Value.Derived, output, latest.Value.Column, ctx);
        // Assignments are read from the outer select body, not the maxed one.
        foreach ((string variable, SqlExpr value) in Assignments(previous))
        {
            // The assigned value must classify as a plain column once mapped conversions are
            // unwrapped; other shapes are skipped.
            if (RunDateRecognizer.Unconverted(
                    ctx.Mappings,
                    classifier.BuildOperands(new List<SqlExpr> { value }, ctx)[0]).Kind != "column")
            {
                continue;
            }

            // The assigned column must carry the same name as the maxed column under the
            // resolver's key comparison.
            string fn = ColumnName(Unconverted(value, ctx), ctx);
            if (fn == null ||
                !SameName(fn, latest.Value.Column, ctx))
            {
                continue;
            }

            // The qualifier, such as o in o.d, must be one that the join condition equates with
            // the derived output.
            string row = QualifierOfConvertedColumn(value, ctx);
            if (row == null || !joinedRows.Any(joined => SameName(joined, row, ctx)))
            {
                continue;
            }

            // The qualifier must bind within the join tree to a table that SameTable accepts; an
            // unresolved declaring table makes SameTable fail.
            SqlName table = TableOf(join, row, ctx);
            if (table == null || !SameTable(table, maxTable, latest.Value.Table, ctx))
            {
                continue;
            }

            // The maxed inner select, not the outer one, is passed as the set to resolve.
            Record(variable, latest.Value, node, ctx);
        }
    }

    /// <summary>The operand with an output-column alias stripped.</summary>
    private static SqlExpr Unaliased(SqlExpr projection) =>
        projection is SqlExprAliasBase aliased ? aliased.GetExpression() : projection?.GetExpr();

    /// <summary>
    /// The derived table the select belongs to, the condition of its enclosing
    /// join, that join, and the select body above it.
    /// </summary>
    private static (string Derived, SqlExpr Condition, SqlJoinedTable Join, SqlSelectBody Body)? DerivedTableJoin(
        SqlSelectBody node,
        PreConversionAssessmentContext ctx)
    {
        // The first derived-table factor met sets the name and the first joined table met after it
        // sets the join. The first other select body ends the walk, giving the tuple only if both
        // were found and the join has a condition. A select body met earlier, or an unnamed
        // derived table, gives null.
        string derived = null;
        SqlJoinedTable join = null;
        foreach (Compound parent in ctx.GetParents())
        {
            // The node itself may be among its parents; skipping it keeps the walk from ending at
            // its own body.
            if (parent == node)
            {
                continue;
            }

            if (parent is SqlDerivedTableFactor derivedFactor && derived == null)
            {
                derived = derivedFactor.GetName()?.GetName(NameFormat.RawName);
                if (string.IsNullOrEmpty(derived))
                {
                    return null;
                }

                continue;
            }

            if (parent is SqlJoinedTable joinedTable && derived != null && join == null)
            {
                join = joinedTable;
                continue;
            }

            if (parent is SqlSelectBody body)
            {
                if (derived != null && join?.GetJoinCondition() is { } condition)
                {
                    return (derived, condition, join, body);
                }

                return null;
            }
        }

        return null;
    }

    /// <summary>
    /// The qualifiers of the base-table columns the join condition equates
    /// with the derived output column.
    /// </summary>
    private static List<string> JoinedBackRows(SqlExpr condition, string derived, string output, string column, PreConversionAssessmentContext ctx)
    {
        // Only equality conjuncts of the condition's AND chain count; a condition made of OR or
        // other shapes yields an empty list. Within one conjunct at most one operand order can
        // match, since the two sides must have different qualifiers.
        List<string> joined = new List<string>();
        List<SqlExpr> conjuncts = new List<SqlExpr>();
        AppendConjuncts(condition, conjuncts);
        foreach (SqlExpr conjunct in conjuncts)
        {
            if (conjunct is not SqlEql equality)
            {
                continue;
            }

            (string Qualifier, string Name)? left = QualifiedColumn(equality.Left);
            (string Qualifier, string Name)? right = QualifiedColumn(equality.Right);
            if (left == null || right == null)
            {
                continue;
            }

            // <derived.output> = <base.column>, in either operand order.
            foreach (((string Qualifier, string Name) derivedSide, (string Qualifier, string Name) otherSide) in new[]
            {
                (left.Value, right.Value), (right.Value, left.Value),
            })
            {
                if (SameName(derivedSide.Qualifier, derived, ctx) &&
                    SameName(derivedSide.Name, output, ctx) &&
                    !SameName(otherSide.Qualifier, derived, ctx) &&
                    SameName(otherSide.Name, column, ctx))
                {
                    joined.Add(otherSide.Qualifier);
                }
            }
        }

        return joined;
    }

    /// <summary>
    /// Flattens an AND tree left to right through parentheses: (a = b AND (c = d)) AND e = f gives
    /// [a = b, c = d, e = f]. The self-reference check stops endless recursion on a parenthesized
    /// node whose GetExpr returns itself.
    /// </summary>
    private static void AppendConjuncts(SqlExpr expression, List<SqlExpr> conjuncts)
    {
        if (expression is SqlAnd conjunction)
        {
            AppendConjuncts(conjunction.Left, conjuncts);
            AppendConjuncts(conjunction.Right, conjuncts);
        }
        else if (expression is SqlParenthesizedExpr parenthesized &&
                 parenthesized.GetExpr() != parenthesized)
        {
            AppendConjuncts(parenthesized.GetExpr(), conjuncts);
        }
        else if (expression != null)
        {
            conjuncts.Add(expression);
        }
    }

    /// <summary>A <c>qualifier.column</c> operand, through syntax only.</summary>
    private static (string Qualifier, string Name)? QualifiedColumn(SqlExpr operand)
    {
        // Read from syntax only: both parts need non-empty raw names and no symbol is resolved, so
        // a bare unqualified name does not match.
        if (operand?.GetExpr() is ISqlQualifiedName qualified &&
            qualified.GetLeftPart()?.GetName(NameFormat.RawName) is { Length: > 0 } qualifier &&
            qualified.GetRightPart()?.GetName(NameFormat.RawName) is { Length: > 0 } name)
        {
            return (qualifier, name);
        }

        return null;
    }

    /// <summary>
    /// The table qualifier of an assignment's column, with casts, parentheses
    /// and mapped value functions peeled.
    /// </summary>
    private static string QualifierOfConvertedColumn(SqlExpr value, PreConversionAssessmentContext ctx) =>
        QualifiedColumn(Unconverted(value, ctx))?.Qualifier;

    /// <summary>The operand under casts, parentheses and mapped value functions.</summary>
    private static SqlExpr Unconverted(SqlExpr value, PreConversionAssessmentContext ctx)
    {
        // Casts with a typed operand recurse into that operand, while explicit casts and
        // parentheses are peeled in place. A mapped value function with a type argument keeps its
        // one non-literal argument outside that index. A mapped f(date, o.d, 112) whose type
        // argument is index 0 keeps o.d, since 112 is a literal.
        while (true)
        {
            switch (value)
            {
                case SqlCastSpecification {
                } casted when casted.CastOperand?.Operand is { HasValue1: true } typedCast:
                    return Unconverted(typedCast.Value1, ctx);
                case SqlExplicitCast explicitCast:
                    value = explicitCast.Expr;
                    break;
                case SqlParenthesizedExpr parenthesized when parenthesized.GetExpr() != parenthesized:
                    value = parenthesized.GetExpr();
                    break;
                case SqlFunctionExpr { } function
                    when function.GetName()?.GetName(NameFormat.RawName) is { Length: > 0 } functionName &&
                         ctx.Mappings.ValueFunctions.TryGetValue(functionName, out Miberia.AnsiSql.SymbolTable.Interfaces.ValueFunction valueFunction) &&
                         valueFunction.TypeArgument is { } typeArgument:
                    {
                        // With zero or several arguments left, the function itself is returned as
                        // the operand.
                        List<SqlExpr> arguments = function.GetArguments().Where((argument, index) => index != typeArgument && argument is not SqlLiteralExpr).ToList();
                        return arguments.Count == 1
                            ? Unconverted(arguments[0], ctx)
                            : value;
                    }

                default:
                    return value;
            }
        }
    }

    /// <summary>
    /// The table a table reference or join tree binds to the given alias (or,
    /// unaliased, to the table's own name).
    /// </summary>
    private static SqlName TableOf(SqlTableReference reference, string row, PreConversionAssessmentContext ctx)
    {
        // Binds an unaliased factor by the table's own raw name; a factor whose alias does not
        // match the row gives null.
        if (reference is SqlTableOrQueryFactor {
                TableOrQuery: { } name
            } factor)
        {
            string alias = factor.GetTableAlias()?.GetName(NameFormat.RawName) ?? name.GetName(NameFormat.RawName);
            return alias != null && SameName(alias, row, ctx) ? name : null;
        }

        if (reference is not SqlJoinedTable join)
        {
            return null;
        }

        // The left side of a join is searched before its right, and the first match wins.
        if (TableOf(join.TableReference, row, ctx) is { } left)
        {
            return left;
        }

        // The right side is optional; a join without one yields nothing from that side.
        return join.Join?.TableReference2 is { HasValue: true } right
            ? TableOf(right.Value, row, ctx)
            : null;
    }

    /// <summary>
    /// Both tables must resolve to the maxed column's declaring table and
    /// carry the same name parts.
    /// </summary>
    private static bool SameTable(SqlName row, SqlName max, string latest, PreConversionAssessmentContext ctx)
    {
        // Names are split on dots so that t and dbo.t differ by part count and fail the
        // comparison.
        string[] rowParts = row.GetName(NameFormat.DotSeparatedIdentifiers)?.Split('.') ?? System.Array.Empty<string>();
        string[] maxParts = max.GetName(NameFormat.DotSeparatedIdentifiers)?.Split('.') ?? System.Array.Empty<string>();
        // A null declared table, which arises when the maxed column's symbol did not resolve,
        // rejects the pair outright.
        if (latest is not { } declared ||
            !string.Equals(ResolvedTable(row, ctx), declared, System.StringComparison.Ordinal) ||
            !string.Equals(ResolvedTable(max, ctx), declared, System.StringComparison.Ordinal) ||
            rowParts.Length != maxParts.Length)
        {
            return false;
        }
        // Parts are compared pairwise through the resolver's key factory rather than as raw text.
        return System.Linq.Enumerable.All(
            System.Linq.Enumerable.Zip(rowParts, maxParts),
            parts => SameName(parts.Item1, parts.Item2, ctx));
    }

    /// <summary>
    /// The column a <c>MAX(column)</c> aggregate reads and, when the column's
    /// symbol resolves, its declaring table.
    /// </summary>
    private (string Column, string Table)? Maxed(SqlExpr value, PreConversionAssessmentContext ctx)
    {
        if (value == null)
        {
            return null;
        }
        // Classification decides MAX-ness: Fn must be MAX in any case, with exactly one argument
        // whose Kind is column.
        ValueNode operand = classifier.BuildOperands(new List<SqlExpr> { value }, ctx)[0];

        IEnumerable<ValueNode>? operandArgs = operand.Args;
        List<ValueNode>? arguments = operandArgs == null
            ? null
            : System.Linq.Enumerable.ToList(operandArgs);
        if (operand.Kind != "fn" ||
            !string.Equals(operand.Fn, "MAX", System.StringComparison.OrdinalIgnoreCase) ||
            arguments == null ||
            arguments.Count != 1 ||
            arguments[0].Kind != "column")
        {
            return null;
        }

        // The aggregate's operand: SqlGeneralSetFunctionAnsi keeps it in
        // ValueExpression, the other functions in their arguments.
        SqlExpr operandExpr = value is SqlGeneralSetFunctionAnsi ansi
            ? ansi.ValueExpression
            : value is ISqlNodeWithExpressionArguments nary
                ? nary.GetArguments().FirstOrDefault()
                : null;
        // Reads the name from the syntax operand; a classified column whose syntax gives no name
        // still yields null.
        string column = ColumnName(operandExpr, ctx);
        if (column == null)
        {
            return null;
        }

        // The declaring table is filled only when the column symbol resolves; otherwise it is null
        // and Record falls back to the counted set's table.
        if (operandExpr?.GetExpr() is ISqlName maxedName &&
            ctx.SymbolResolver.GetSymbol<IColumnSymbol>(maxedName, false) is { } columnSymbol)
        {
            return (column, DeclaringTable(columnSymbol));
        }

        return (column, null);
    }

    private static string ColumnName(SqlExpr operand, PreConversionAssessmentContext ctx)
    {
        if (operand?.GetExpr() is not ISqlName name)
        {
            return null;
        }

        // A resolved symbol's name is preferred over the text as written.
        if (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(name, false) is { } symbol)
        {
            return symbol.Name;
        }

        string raw = name.GetName(NameFormat.RawName);
        return raw is { Length: > 0 } ? raw : null;
    }

    private void Record(string variable, (string Column, string Table) latest, SqlSelectBody set, PreConversionAssessmentContext ctx)
    {
        // Records are queued on the current object's record, in the order assignments are found.
        MiningObjectRecord record = GetObjectRecord(ctx);

        // Only a select that resolves as a counted set is recorded; the maxed
        // column's declaring table wins over the resolved one.
        if (CardinalityFilterBuilder.ResolveCountedSet(set, record, ctx, null, Source, out string table, out PredicateNode predicate, out IReadOnlyList<ResolvedColumnRef> columns))
        {
            // A declaring table from symbol resolution overrides the table the counted set
            // resolved to.
            record.LatestRowAssignments.Enqueue(new LatestRowAssignmentRecord(variable, latest.Table ?? table, latest.Column, predicate));
        }
    }

    /// <summary>Name equality through the symbol resolver's key factory.</summary>
    private static bool SameName(string read, string latest, PreConversionAssessmentContext ctx)
    {
        // A null key on either side compares unequal, so names the key factory cannot key never
        // match.
        string key = ctx.SymbolResolver.KeyFactory.CreateKey(read)?.Key;
        return key != null && string.Equals(key, ctx.SymbolResolver.KeyFactory.CreateKey(latest)?.Key, System.StringComparison.Ordinal);
    }
}
