using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction.TableFunctionLowering;

/// <summary>
/// The statically recognized shape of a multi-statement table-valued function: its table variable, the types of its
/// parameters and the statements of its body.
/// </summary>
public sealed class TSqlTableFunctionPlan
{
    /// <summary>
    /// The table variable the function builds up and returns.
    /// </summary>
    public required TableVariable ReturnTable { get; init; }

    /// <summary>
    /// The declared type of every parameter, keyed by its source name.
    /// </summary>
    public required IReadOnlyDictionary<string, SqlDataType> ParameterTypes { get; init; }

    /// <summary>
    /// The statements of the body, in order.
    /// </summary>
    public required IReadOnlyList<Step> Steps { get; init; }

    /// <summary>
    /// The table variable each column reference in the plan names, keyed by the reference itself.
    /// </summary>
    public required IReadOnlyDictionary<IAst, string> ColumnQualifiers { get; init; }

    /// <summary>
    /// The tally expressions of the plan, keyed by the node each one belongs to.
    /// </summary>
    public required IReadOnlyDictionary<IAst, SqlExpr> Tallies { get; init; }

    /// <summary>
    /// A table variable as it is declared.
    /// </summary>
    /// <param name="Name">The name the plan refers to the variable by.</param>
    /// <param name="Alias">The alias queries use to refer to it.</param>
    /// <param name="Columns">The columns, in the order the declaration lists them.</param>
    public sealed record TableVariable(string Name, string Alias, IReadOnlyList<TableColumn> Columns)
    {
        /// <summary>
        /// The first column carrying an <c>IDENTITY</c> constraint, or <c>null</c> when none does.
        /// </summary>
        public TableColumn? IdentityColumn
        {
            // This is recomputed on every read by scanning Columns, with nothing cached. Callers
            // that read it inside a loop over rows or steps pay a linear scan each time, so store
            // it in a local if that matters.
            get
            {
                // The walk follows the order the declaration lists the columns. Reordering Columns
                // can change which column is treated as the identity column.
                foreach (var column in Columns)
                {
                    // Only the presence of a constraint matters here. Its seed and increment are
                    // not looked at, so a column declared as IDENTITY(0, 0) still counts as the
                    // identity column.
                    if (column.Identity is not null)
                    {
                        // The first match in declaration order wins, and any later column that
                        // also carries IDENTITY is never reported. For columns (Id IDENTITY(100,
                        // 5), Name), this returns Id, and that column's rows take 100, 105, 110
                        // and so on.
                        return column;
                    }
                }

                // This is reached when Columns is empty or no column has a constraint. Callers
                // must treat null as "no identity values to generate" rather than as an error.
                return null;
            }
        }
    }

    /// <summary>
    /// One column of a table variable. A column may carry the <c>IDENTITY</c> constraint.
    /// </summary>
    /// <param name="Name">The name the plan refers to the column by.</param>
    /// <param name="Type">The declared type.</param>
    /// <param name="Identity">The <c>IDENTITY</c> constraint, when the column has one.</param>
    public sealed record TableColumn(SqlName Name, SqlDataType Type, IdentitySpecification? Identity);

    /// <summary>
    /// The <c>IDENTITY(seed, increment)</c> constraint as it is written.
    /// </summary>
    /// <param name="Seed">The value the first inserted row takes.</param>
    /// <param name="Increment">The amount added to the previous row's value for the rest of them.</param>
    public sealed record IdentitySpecification(decimal Seed, decimal Increment);

    /// <summary>
    /// One statement of the body.
    /// </summary>
    public abstract record Step;

    /// <summary>
    /// Declares a scalar variable and gives it its initial value.
    /// </summary>
    /// <param name="Variable">The variable's name, without its <c>@</c>.</param>
    /// <param name="Type">Its declared type.</param>
    /// <param name="Value">Its initial value, already translated.</param>
    public sealed record DeclareStep(string Variable, SqlDataType Type, ScalarValue Value) : Step;

    /// <summary>
    /// Declares a table variable, with its columns and their identity constraints, as it is given in the function.
    /// </summary>
    public sealed record DeclareTableStep(TableVariable Table) : Step;

    /// <summary>
    /// Assigns a scalar variable, through a <c>SET</c> or a <c>SELECT</c>.
    /// </summary>
    public sealed record AssignStep(string Variable, ScalarValue Value) : Step;

    /// <summary>
    /// Assigns variables through a <c>SELECT</c>.
    /// </summary>
    /// <param name="Items">The variables being assigned, paired with the expression each takes.</param>
    /// <param name="Body">The body the expressions are over.</param>
    /// <param name="IsAggregate">Whether <paramref name="Body"/> aggregates all of its own rows together.</param>
    public sealed record QueryAssignStep(
        IReadOnlyList<(string Variable, SqlExpr Value)> Items,
        SqlSelectBody Body,
        bool IsAggregate) : Step;

    /// <summary>
    /// Folds a query's selected value into a variable one row at a time — <c>SELECT @v = @v + value[ +
    /// separator]</c>.
    /// </summary>
    /// <param name="Variable">The variable being accumulated.</param>
    /// <param name="Item">The selected value, already translated.</param>
    /// <param name="Separator">The separator, when there is one.</param>
    /// <param name="Body">What produces those rows.</param>
    public sealed record AccumulateStep(string Variable, SqlExpr Item, SqlExpr? Separator, SqlSelectBody Body) : Step;

    /// <summary>
    /// Branches on a condition.
    /// </summary>
    /// <param name="Then">What runs when the condition holds.</param>
    /// <param name="Else">What runs when it does not.</param>
    public sealed record IfStep(SqlExpr Condition, IReadOnlyList<Step> Then, IReadOnlyList<Step> Else) : Step;

    /// <summary>
    /// Inserts the value lists of a <c>VALUES</c> row constructor.
    /// </summary>
    /// <param name="Table">The table variable inserted into.</param>
    /// <param name="Columns">The column each of the row's expressions goes into, when the insert named them; a row then
    /// carries one expression per entry rather than one per column.</param>
    /// <param name="Rows">The value expressions of each row.</param>
    public sealed record InsertValuesStep(
        string Table,
        IReadOnlyList<int>? Columns,
        IReadOnlyList<IReadOnlyList<SqlExpr>> Rows) : Step;

    /// <summary>
    /// Inserts the rows a query selects.
    /// </summary>
    /// <param name="Table">The table variable inserted into.</param>
    /// <param name="Columns">The column each of the query's selected expressions goes into, when the insert named
    /// them.</param>
    /// <param name="Query">The query, kept as its parsed syntax.</param>
    /// <param name="Series">The series the query selects from, when it is a tally insert.</param>
    /// <param name="PicksGroupExtreme">Whether what the query selects is chosen per group of its grouping variables
    /// rather than being the same for every row of it.</param>
    public sealed record InsertQueryStep(
        string Table,
        IReadOnlyList<int>? Columns,
        SqlSelect Query,
        Series? Series,
        bool PicksGroupExtreme) : Step;

    /// <summary>
    /// Deletes the rows of a table that satisfy a condition.
    /// </summary>
    public sealed record DeleteStep(string Table, SqlExpr? Condition) : Step;

    /// <summary>
    /// Updates rows of a table in place.
    /// </summary>
    /// <param name="Sets">The columns assigned and the expressions they take.</param>
    public sealed record UpdateStep(
        string Table,
        IReadOnlyList<(int Column, SqlExpr Value)> Sets,
        SqlExpr? Condition) : Step;

    /// <summary>
    /// Stops the body and hands the table back.
    /// </summary>
    public sealed record ReturnStep : Step;

    /// <summary>
    /// What an expression over the variables compiles to.
    /// </summary>
    public abstract record ScalarValue;

    /// <summary>
    /// An expression over the variables and nothing else — needs no query against the plan's tables.
    /// </summary>
    /// <param name="Expression">The expression, already translated.</param>
    public sealed record ExpressionValue(SqlExpr Expression) : ScalarValue;

    /// <summary>
    /// The value of a scalar subquery over the plan's tables.
    /// </summary>
    /// <param name="Projection">The projected expression.</param>
    /// <param name="Body">The query.</param>
    /// <param name="IsAggregate">Whether <paramref name="Body"/> aggregates all of its own rows together.</param>
    public sealed record SubqueryValue(SqlExpr Projection, SqlSelectBody Body, bool IsAggregate) : ScalarValue;

    /// <summary>
    /// A series of values running from a start towards a bound.
    /// </summary>
    /// <param name="Name">The series' name.</param>
    /// <param name="Column">The column of the series the plan selects a value out of.</param>
    /// <param name="Start">Where the series starts.</param>
    /// <param name="Bound">Where it stops, when it has a bound.</param>
    /// <param name="IncludesBound">Whether the bound itself is part of the series.</param>
    /// <param name="IsDateSeries">Whether the series is a series of dates.</param>
    public sealed record Series(
        string Name,
        SqlName Column,
        SqlExpr Start,
        SqlExpr? Bound,
        bool IncludesBound,
        bool IsDateSeries);
}
