using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// A WHERE/HAVING predicate's decomposition: an algebraic expression over
/// columns, literals and and/or connectives. A clause that lies in that algebra
/// decomposes into nodes; one that lies outside it decomposes to null.
/// </summary>
public sealed class PredicateNode
{
    /// <summary>A column comparison, range, membership, null or pattern test.</summary>
    public const string KindAtom = "atom";
    /// <summary>A conjunction over the children.</summary>
    public const string KindAnd = "and";
    /// <summary>A disjunction over the children.</summary>
    public const string KindOr = "or";
    /// <summary>A whole-table aggregate compared with a literal.</summary>
    public const string KindCardinality = "cardinality";

    /// <summary>SQL's membership operator; values are the list.</summary>
    public const string OperatorIn = "IN";

    /// <summary>SQL's negated membership operator; values are the list.</summary>
    public const string OperatorNotIn = "NOT IN";

    /// <summary>SQL's pattern operator.</summary>
    public const string OperatorLike = "LIKE";

    /// <summary>SQL's negated pattern operator.</summary>
    public const string OperatorNotLike = "NOT LIKE";

    private PredicateNode(string kind, IEnumerable<string>? columns, string? @operator,
        IEnumerable<string>? values, IEnumerable<PredicateNode>? children, string? parameter,
        string? table, string? aggregate, long? operand, PredicateNode? filter,
        IEnumerable<ValueNode>? operands, LikePattern? like, IEnumerable<string>? groupBy = null)
    {
        Kind = kind;
        Columns = columns;
        Operator = @operator;
        Values = values;
        Children = children;
        Parameter = parameter;
        Table = table;
        Aggregate = aggregate;
        Operand = operand;
        Filter = filter;
        Operands = operands;
        Like = like;
        GroupBy = groupBy;
    }

    /// <summary>
    /// One of the Kind constants: "atom", "and", "or" or "cardinality". The other members are
    /// filled or null according to which factory built the node.
    /// </summary>
    public string Kind { get; }

    /// <summary>
    /// Null on connectives and cardinality nodes; empty, not null, for a parameter-subject atom
    /// only when the factory got an empty sequence, since ParameterSubjectAtom passes null.
    /// </summary>
    public IEnumerable<string>? Columns { get; }

    public string? Operator { get; }

    /// <summary>
    /// Null on parameter atoms and connectives; an empty sequence on null tests and
    /// column-to-column comparisons, so readers must allow for both.
    /// </summary>
    public IEnumerable<string>? Values { get; }

    /// <summary>
    /// Set only on connectives. The decomposition context flattens a child of the same kind into
    /// its parent, so an "and" never holds an "and" child it built itself.
    /// </summary>
    public IEnumerable<PredicateNode>? Children { get; }

    public string? Parameter { get; }

    public string? Table { get; }

    public string? Aggregate { get; }

    /// <summary>
    /// The literal a cardinality node is compared with; a long, so a count literal beyond that
    /// range cannot be held here.
    /// </summary>
    public long? Operand { get; }

    /// <summary>
    /// The inner SELECT's WHERE as its own tree, or null when there was none or it did not
    /// decompose.
    /// </summary>
    public PredicateNode? Filter { get; }

    /// <summary>
    /// Operands in subject-first order: subject, then bounds or list items in written order, even
    /// when the written clause put the literal or parameter first.
    /// </summary>
    public IEnumerable<ValueNode>? Operands { get; }

    public LikePattern? Like { get; }

    /// <summary>
    /// Set only by GroupCardinality; null marks a whole-table count.
    /// </summary>
    public IEnumerable<string>? GroupBy { get; }

    /// <summary>
    /// An atom. The shape depends on its arity:
    ///
    /// - unary ("IS NULL"/"IS NOT NULL"): Columns holds exactly one column and
    ///   Values is empty; Operands holds the single test operand.
    /// - binary comparison (=, &lt;&gt;, &lt;, &lt;=, &gt;, &gt;=). Operands
    ///   holds the two compared operands; Values may be empty
    ///   (column to column) or hold one literal (column to literal).
    /// - ternary BETWEEN ("BETWEEN", "NOT BETWEEN"). Columns holds the subject;
    ///   Values the two bounds in written order; Operands the subject followed
    ///   by its two bounds.
    /// - set membership (IN, NOT IN): Columns holds the subject, Operands the
    ///   subject followed by the list, and Values the literal list.
    /// </summary>
    public static PredicateNode Atom(IEnumerable<string> columns, string @operator,
        IEnumerable<string> values, IEnumerable<ValueNode>? operands = null,
        LikePattern? like = null) =>
        new(KindAtom, columns, @operator, values, null, null, null, null, null, null,
            operands, like);

    /// <summary>
    /// A parameter atom: a comparison of columns with a parameter. Columns hold the
    /// compared columns; Parameter holds the parameter name; Operands the operand
    /// subtrees. parameter &lt;op&gt; column is stored in the equivalent
    /// column &lt;op'&gt; parameter orientation, exactly as literal &lt;op&gt; column is.
    /// </summary>
    public static PredicateNode ParameterAtom(IEnumerable<string> columns,
        string @operator, string parameter, IEnumerable<ValueNode>? operands = null,
        LikePattern? like = null) =>
        new(KindAtom, columns, @operator, null, null, parameter, null, null, null,
            null, operands, like);

    /// <summary>
    /// A parameter atom whose subject is the parameter itself, compared
    /// against literals (WHERE @id = 3). Columns is empty.
    /// </summary>
    public static PredicateNode ParameterSubjectAtom(string parameter,
        string @operator, IEnumerable<string> values, IEnumerable<ValueNode>? operands = null,
        LikePattern? like = null) =>
        new(KindAtom, null, @operator, values, null, parameter, null, null, null,
            null, operands, like);

    /// <summary>The connective itself, over the given children.</summary>
    public static PredicateNode Connective(string kind, IEnumerable<PredicateNode> children) =>
        new(kind, null, null, null, children, null, null, null, null, null, null, null);

    /// <summary>
    /// A whole-table aggregate comparison: (SELECT COUNT(...) FROM
    /// &lt;table&gt;) &lt;op&gt; &lt;n&gt;. Table names the counted base table,
    /// Aggregate the function, Operator the written comparison,
    /// Operand the literal compared with, and Filter the WHERE predicate
    /// the inner SELECT applies before counting.
    /// </summary>
    public static PredicateNode Cardinality(string table, string aggregate,
        string @operator, long operand, PredicateNode? filter,
        IEnumerable<ValueNode>? operands = null) =>
        new(KindCardinality, null, @operator, null, null, null, table, aggregate,
            operand, filter, operands, null);

    /// <summary>
    /// A per-group aggregate comparison: as <see cref="Cardinality"/>, with the
    /// counting grouped by the given columns.
    /// </summary>
    public static PredicateNode GroupCardinality(string table, string aggregate,
        string @operator, long operand, IEnumerable<string> groupBy, PredicateNode? filter) =>
        new(KindCardinality, null, @operator, null, null, null, table, aggregate,
            operand, filter, null, null, groupBy);
}
