using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// ETL run-date lookups: a run-date placeholder on one side of an equality - %%JOB_START_TIME%%, a run-date function a refresh routine left behind - is unresolved by definition, so the constant-predicate binder matches its constants-only contract and parks it; these match it on the shape (a placeholder with the side interpretation owns, or a refresh-routine run-date function call, an argument-carrying call standing in for the time the batch ran, that the routine's own subtree carries) and carry both sides, the call's function-call operand tree the destination-portability placeholder visitor turns into a Snowflake function call. The binder's validity filters judge this surface with the same rules thirteen databases agree on, per routine.
/// </summary>
[Export(typeof(IEtlRunDateLookupExtractor))]
public sealed class EtlRunDateLookupExtractor : IEtlRunDateLookupExtractor
{
    // Rendered values stay supported-unknown (the destination portability visitor never walks them), and the ValueKind these lookups carry finds no value-expression planner rule - so functions render as plain calls: a refresh routine's run-date call CAN resolve against a configured function map, and silence in the body loses any target the routine validates against the source anyway. Storage output strips the side to the lookup's column reference (the target is a pure column reference), so none of this rendering reaches a destination statement.
    private readonly CallArgumentVisitor values;

    [ImportingConstructor]
    public EtlRunDateLookupExtractor(IValueExpressionVisitor visitor)
    {
        // Wraps the imported visitor so call arguments render verbatim while every other shape
        // goes to the shared walker.
        values = new CallArgumentVisitor(visitor);
    }

    public IReadOnlyList<ConstantPredicateRecord> Extract(SqlExpr condition, string table, ILanguageMappings mappings)
    {
        var lookups = new List<ConstantPredicateRecord>();
        Collect(condition, table, mappings, lookups);
        return lookups;
    }

    /// <summary>
    /// Walks AND conjunctions down to equalities: a run-date lookup branch can only match on its own.
    /// </summary>
    private void Collect(SqlExpr condition, string table, ILanguageMappings mappings, List<ConstantPredicateRecord> lookups)
    {
        // A null condition, or any shape other than AND or equality, adds nothing; OR branches are
        // never walked, so a lookup under OR is never recorded.
        switch (condition?.GetExpr())
        {
            case SqlAnd and:
                Collect(and.Left, table, mappings, lookups);
                Collect(and.Right, table, mappings, lookups);
                break;
            case SqlEql equality:
                Add(equality, table, mappings, lookups);
                break;
        }
    }

    private void Add(SqlEql equality, string table, ILanguageMappings mappings, List<ConstantPredicateRecord> lookups)
    {
        // The column may sit on either side; the left side is tried first, so when both
        // orientations qualify only the left-as-column record is kept.
        var record = Lookup(equality.Left, equality.Right, table, mappings)
                     ?? Lookup(equality.Right, equality.Left, table, mappings);
        // At most one record per equality.
        if (record is not null) lookups.Add(record);
    }

    private ConstantPredicateRecord Lookup(SqlExpr subject, SqlExpr value, string table, ILanguageMappings mappings)
    {
        // The subject must be a name and the value must be a non-null expression; anything else
        // means this orientation does not match.
        if (subject?.GetExpr() is not ISqlName name || value?.GetExpr() is not { } expr) return null;
        var rendered = name.GetName(NameFormat.Normal);
        var accepted = expr.Accept(values);
        // The subject is rejected when it is itself a run-date, so comparing two run-date
        // expressions never yields a record, and the value side must be recognised as a run-date.
        if (string.IsNullOrEmpty(rendered)
            || RunDateRecognizer.IsRunDate(mappings, subject.GetExpr().Accept(values))
            || !RunDateRecognizer.IsRunDate(mappings, accepted))
            return null;
        // A value with no printable text is recorded with an empty string rather than null.
        var text = expr.PrettyPrint()?.Trim() ?? string.Empty;
        // Example: table "T" and column "LOAD_DT" give a column operand "T.LOAD_DT" named
        // "LOAD_DT", with the rendered run-date value carrying the trimmed source text.
        return new ConstantPredicateRecord(table, rendered, "=", [text])
        {
            ValueKind = "run_date",
            Value = accepted,
            Operands = [ValueNode.ColumnRef($"{table}.{rendered}", rendered), accepted.WithText(text)],
        };
    }

    /// <summary>
    /// Accepts a placeholder's argument verbatim (a run-date function's own argument reference renders through the dotted-name path) and otherwise forwards to the binder's walker.
    /// </summary>
    private sealed class CallArgumentVisitor : IValueExpressionVisitor
    {
        private readonly IValueExpressionVisitor values;

        public CallArgumentVisitor(IValueExpressionVisitor values) { this.values = values; }

        public ValueNode Call(string name, IEnumerable<IValueExpressionShape> arguments)
        {
            var nodes = new List<ValueNode>();
            // A null argument list renders as a call with no arguments.
            foreach (var argument in arguments ?? [])
                nodes.Add(PlainArgument(argument).Accept(this));
            // A null function name renders as an empty name so the node is still built.
            return ValueNode.Function(name ?? string.Empty, nodes);
        }

        /// <summary>
        /// The cast's own operand is walked by this visitor, so a call nested inside a cast keeps
        /// its arguments verbatim.
        /// </summary>
        public ValueNode Cast(IValueExpressionShape value, string typeName) =>
            ValueNode.Operator("cast", [value.Accept(this), ValueNode.TypeRef(typeName ?? string.Empty)]);

        /// <summary>
        /// Parentheses are dropped, so a grouped run-date call renders the same as the bare call.
        /// </summary>
        public ValueNode Grouping(IValueExpressionShape inner) => inner.Accept(this);

        // Forwarded, including the remaining shapes: every placeholder validity filter names the run-date kind explicitly, so falling anywhere else keeps those conjunctions parked.
        public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right) => values.Binary(token, left, right);

        public ValueNode Unary(string token, IValueExpressionShape operand) => values.Unary(token, operand);

        public ValueNode Conditional(IValueExpressionShape condition, IValueExpressionShape whenTrue, IValueExpressionShape whenFalse) =>
            values.Conditional(condition, whenTrue, whenFalse);

        public ValueNode Literal(string token, bool isStringLiteral) => values.Literal(token, isStringLiteral);

        public ValueNode Column(string name, string text) => values.Column(name, text);

        public ValueNode Name(IValueExpressionShape node) => values.Name(node);

        public ValueNode Parameter(string name) => values.Parameter(name);

        public ValueNode Opaque(IValueExpressionShape node) => values.Opaque(node);

        /// <summary>
        /// Arguments that are SQL expressions are unwrapped to their inner expression, falling back
        /// to the argument itself when that is null.
        /// </summary>
        private static IValueExpressionShape PlainArgument(IValueExpressionShape argument) =>
            argument is SqlExpr expr ? expr.GetExpr() ?? argument : argument;
    }
}
