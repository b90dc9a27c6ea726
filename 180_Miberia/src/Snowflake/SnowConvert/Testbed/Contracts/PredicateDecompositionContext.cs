/*
 * Turns operands handed over by a frontend into PredicateNode trees. Comparisons, BETWEEN, IN,
 * LIKE and null tests become atoms over a column or parameter subject, and and/or connectives are
 * built by asking each side to decompose itself back through this same context. Any shape outside
 * that algebra goes through Drop, which records a PredicateDiagnostic and returns null, so callers
 * see null while the reason accumulates in Diagnostics. Column names are resolved through one of
 * two optional resolver callbacks. Whether any resolver is set also decides whether bare names can
 * be read as parameters and whether LIKE decomposes at all, and an optional splice hook lets a
 * literal stand for a parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// PredicateDecompositionContext builds predicate nodes from a frontend's operands,
/// recording a diagnostic for each operand that does not decompose.
/// </summary>
public sealed class PredicateDecompositionContext
{
    /// <summary>
    /// Single-argument resolver from a simple name; it is consulted only when
    /// resolveColumnQualified is null, and a null result means the name is not a column.
    /// </summary>
    private readonly Func<string, string>? resolveColumn;
    /// <summary>
    /// Resolver taking the simple and the qualified written name; when set it takes precedence over
    /// resolveColumn in ResolveColumnName.
    /// </summary>
    private readonly Func<string, string, string>? resolveColumnQualified;
    /// <summary>
    /// Passed to LikePattern.Compile for every pattern this context compiles.
    /// </summary>
    private readonly LikePatternSyntax likePatternSyntax;
    private readonly Func<string, ValueNode?>? readSplicedLiteral;
    /// <summary>
    /// Nothing here clears it, so diagnostics from every decomposition made through one context
    /// accumulate in call order.
    /// </summary>
    private readonly List<PredicateDiagnostic> diagnostics = new();

    /// <summary>
    /// Passing no resolver leaves HasResolver false, which disables parameter detection, the
    /// unwrapping of wrapped subjects and all LIKE decomposition.
    /// </summary>
    public PredicateDecompositionContext(Func<string, string>? resolveColumn = null,
        LikePatternSyntax likePatternSyntax = LikePatternSyntax.Standard)
    {
        this.resolveColumn = resolveColumn;
        this.likePatternSyntax = likePatternSyntax;
    }

    public PredicateDecompositionContext(Func<string, string, string>? resolveColumnQualified,
        LikePatternSyntax likePatternSyntax = LikePatternSyntax.Standard)
    {
        this.resolveColumnQualified = resolveColumnQualified;
        this.likePatternSyntax = likePatternSyntax;
    }

    /// <summary>
    /// The form with a splice-read hook: the reader receives a literal's unquoted
    /// text and returns its value node, or null when the literal is not spliced.
    /// </summary>
    public PredicateDecompositionContext(Func<string, string, string>? resolveColumnQualified,
        LikePatternSyntax likePatternSyntax,
        Func<string, ValueNode?>? readSplicedLiteral)
        : this(resolveColumnQualified, likePatternSyntax)
    {
        this.readSplicedLiteral = readSplicedLiteral;
    }

    public IReadOnlyList<PredicateDiagnostic> Diagnostics => diagnostics;

    /// <summary>
    /// Each side is decomposed and a dropped side (null) is simply left out, so with one side
    /// dropped the other is returned alone; with both dropped the result is null and no diagnostic
    /// is added here, since the sides recorded their own. A child of the same kind is spliced in,
    /// so a AND (b AND c) becomes one three-child and node.
    /// </summary>
    public PredicateNode? Connective(string kind, IPredicateOperand left, IPredicateOperand right)
    {
        var children = new List<PredicateNode>();
        AddFlattened(left, kind, children);
        AddFlattened(right, kind, children);
        return children.Count switch
        {
            0 => null,
            1 => children[0],
            _ => PredicateNode.Connective(kind, children),
        };
    }

    /// <summary>
    /// Shapes are tried in a fixed order: column-column, column-literal, literal-column,
    /// column-parameter, parameter-column, parameter-literal, literal-parameter; anything else is
    /// dropped. Example: 5 &lt; age becomes Atom([age], "&gt;", ["5"]) with the column operand
    /// listed first.
    /// </summary>
    public PredicateNode? Comparison(IPredicateOperand owner, IPredicateOperand left,
        IOperatorToken? op, IPredicateOperand right, bool quantified)
    {
        // A quantified comparison is dropped before its operator is even read.
        if (quantified)
        {
            return Drop(owner, "quantified_comparison");
        }

        // Null for any operator outside the six comparison forms, including a missing token.
        var operatorText = NormalizeComparison(op);
        if (operatorText == null)
        {
            return Drop(owner, "unsupported_comparison_operator");
        }

        // Both sides are probed up front; a bare name that the resolver rejects fails here, which
        // leaves it free for the parameter branches below.
        var leftIsColumn = TryColumn(left, out var leftColumn, out var leftRaw);
        var rightIsColumn = TryColumn(right, out var rightColumn, out var rightRaw);

        if (leftIsColumn && rightIsColumn)
        {
            // Column to column keeps Values empty and lists both operands in written order.
            return PredicateNode.Atom(new[] { leftColumn, rightColumn }, operatorText,
                Array.Empty<string>(),
                new[] { ColumnOperand(leftColumn, leftRaw), ColumnOperand(rightColumn, rightRaw) });
        }

        if (leftIsColumn && TryLiteral(right, out var rightLiteral, out var rightLiteralRaw))
        {
            return PredicateNode.Atom(new[] { leftColumn }, operatorText, new[] { rightLiteral },
                new[] { ColumnOperand(leftColumn, leftRaw), LiteralOperand(rightLiteral, rightLiteralRaw) });
        }

        if (rightIsColumn && TryLiteral(left, out var leftLiteral, out var leftLiteralRaw))
        {
            // Flip keeps the column on the left, so the literal side moves right and the operator
            // mirrors; the operands are reordered the same way.
            return PredicateNode.Atom(new[] { rightColumn }, Flip(operatorText),
                new[] { leftLiteral },
                new[] { ColumnOperand(rightColumn, rightRaw), LiteralOperand(leftLiteral, leftLiteralRaw) });
        }

        // TryParameter fails whenever no resolver is configured, so without one none of the
        // parameter branches can match.
        if (leftIsColumn && TryParameter(right, out var parameter, out var parameterRaw))
        {
            return PredicateNode.ParameterAtom(new[] { leftColumn }, operatorText, parameter,
                new[] { ColumnOperand(leftColumn, leftRaw), ParameterOperand(parameter, parameterRaw) });
        }
        if (rightIsColumn && TryParameter(left, out var parameterLeft, out var parameterLeftRaw))
        {
            return PredicateNode.ParameterAtom(new[] { rightColumn }, Flip(operatorText),
                parameterLeft, new[] { ColumnOperand(rightColumn, rightRaw), ParameterOperand(parameterLeft, parameterLeftRaw) });
        }
        // The parameter subject (WHERE @id = 3).
        if (TryParameter(left, out var paramSubject, out var paramSubjectRaw)
            && TryLiteral(right, out var value, out var valueRaw))
        {
            return PredicateNode.ParameterSubjectAtom(paramSubject, operatorText,
                new[] { value }, new[] { ParameterOperand(paramSubject, paramSubjectRaw), LiteralOperand(value, valueRaw) });
        }
        if (TryParameter(right, out var paramSubjectRight, out var paramSubjectRightRaw)
            && TryLiteral(left, out var valueLeft, out var valueLeftRaw))
        {
            return PredicateNode.ParameterSubjectAtom(paramSubjectRight,
                Flip(operatorText), new[] { valueLeft },
                new[] { ParameterOperand(paramSubjectRight, paramSubjectRightRaw), LiteralOperand(valueLeft, valueLeftRaw) });
        }

        // Reached for expressions on both sides, literal-to-literal, parameter-to-parameter and
        // any other unmatched pairing.
        return Drop(owner, "non_algebraic_comparison");
    }

    /// <summary>
    /// The subject may be a column or a parameter, and both bounds must be plain or signed
    /// literals. Example: p BETWEEN -9 AND -8 gives Values ["-9", "-8"] and Operands [p, -9, -8].
    /// </summary>
    public PredicateNode? Between(IPredicateOperand owner, IPredicateOperand columnExpr,
        IPredicateOperand low, IPredicateOperand high, bool not)
    {
        // TrySubject tries the column reading first and only then the parameter reading.
        var isColumn = TrySubject(columnExpr, out var column, out var columnIsColumn, out var columnRaw);
        if (!isColumn)
        {
            return Drop(owner, "between_non_column");
        }

        if (!TryLiteral(low, out var lo, out var loRaw) || !TryLiteral(high, out var hi, out var hiRaw))
        {
            return Drop(owner, "between_non_literal_bound");
        }

        var op = not ? "NOT BETWEEN" : "BETWEEN";
        var columnOp = columnIsColumn ? ColumnOperand(column, columnRaw) : ParameterOperand(column, columnRaw);
        var operands = new[] { columnOp, LiteralOperand(lo, loRaw), LiteralOperand(hi, hiRaw) };
        return columnIsColumn
            ? PredicateNode.Atom(new[] { column }, op, new[] { lo, hi }, operands)
            : PredicateNode.ParameterSubjectAtom(column, op, new[] { lo, hi }, operands);
    }

    /// <summary>
    /// The list must be an argument-list operand whose every element is a literal. Example: x IN
    /// (1, 2) gives Values ["1", "2"] and Operands [x, 1, 2].
    /// </summary>
    public PredicateNode? In(IPredicateOperand owner, IPredicateOperand columnExpr,
        IPredicateOperand inValue, bool not)
    {
        var isColumn = TrySubject(columnExpr, out var column, out var columnIsColumn, out var columnRaw);
        if (!isColumn)
        {
            return Drop(owner, "in_non_column");
        }

        if (inValue is not IArgumentListOperand list)
        {
            return Drop(owner, "in_non_literal");
        }

        var literals = new List<string>();
        var operands = new List<ValueNode>();
        foreach (var arg in list.GetListArguments())
        {
            // A single non-literal element drops the whole membership test, not just that element.
            if (!TryLiteral(arg, out var literal, out var literalRaw))
            {
                return Drop(owner, "in_non_literal");
            }

            literals.Add(literal);
            operands.Add(LiteralOperand(literal, literalRaw));
        }

        // An empty list is dropped under its own reason, distinct from a non-literal one.
        if (literals.Count == 0)
        {
            return Drop(owner, "in_no_literals");
        }

        var op = not ? "NOT IN" : "IN";
        var columnOp = columnIsColumn ? ColumnOperand(column, columnRaw) : ParameterOperand(column, columnRaw);
        // Capacity is one more than the list so the subject can go first, ahead of the literals.
        var fullOperands = new List<ValueNode>(operands.Count + 1) { columnOp };
        fullOperands.AddRange(operands);
        return columnIsColumn
            ? PredicateNode.Atom(new[] { column }, op, literals, fullOperands)
            : PredicateNode.ParameterSubjectAtom(column, op, literals, fullOperands);
    }

    /// <summary>
    /// Requires a resolver, then a column or parameter subject. Quantified forms expand into one
    /// atom per pattern, and a literal pattern is compiled into the atom. A parameter pattern is
    /// accepted only when the subject is a column, so parameter LIKE parameter is dropped.
    /// </summary>
    public PredicateNode? Like(IPredicateOperand owner, IPredicateOperand columnExpr,
        IPredicateOperand patternExpr, bool not, LikeMatchOptions? options)
    {
        if (!HasResolver())
        {
            return Drop(owner, "like_no_resolver");
        }

        var isColumn = TrySubject(columnExpr, out var column, out var columnIsColumn, out var columnRaw);
        if (!isColumn)
        {
            return Drop(owner, "like_non_column");
        }

        // Null options are treated as LikeMatchOptions.Default, both for the quantifier check and
        // for compiling.
        var modifiers = options ?? LikeMatchOptions.Default;
        var token = LikeToken(not);
        var subject = SubjectOf(column, columnIsColumn, columnRaw);
        // With a quantifier the pattern side must be a list, handled wholly by QuantifiedLike.
        if (modifiers.Quantifier != LikeQuantifier.None)
        {
            return QuantifiedLike(owner, subject, patternExpr, token, modifiers);
        }

        if (TryLiteral(patternExpr, out var pattern, out var patternRaw))
        {
            return LikeAtom(subject, token, pattern, patternRaw,
                CompilePattern(pattern, modifiers));
        }
        // column LIKE @param is a parameter atom with no compiled pattern.
        if (columnIsColumn && TryParameter(patternExpr, out var patternParam, out var patternParamRaw))
        {
            return PredicateNode.ParameterAtom(new[] { column }, token, patternParam,
                new[] { ColumnOperand(column, columnRaw), ParameterOperand(patternParam, patternParamRaw) });
        }
        return Drop(owner, "like_non_literal_pattern");
    }

    /// <summary>
    /// Each list element must be a literal and becomes its own LIKE atom over the same subject. The
    /// atoms are joined by and for All and by or for any other quantifier. Example: an All
    /// quantifier over ('a%', 'b%') yields an and node over two atoms, while a one-element list
    /// yields that atom alone.
    /// </summary>
    private PredicateNode? QuantifiedLike(IPredicateOperand owner, LikeSubject subject,
        IPredicateOperand patternExpr, string token, LikeMatchOptions modifiers)
    {
        if (patternExpr is not IArgumentListOperand list)
        {
            return Drop(owner, "like_non_literal_pattern");
        }

        var atoms = new List<PredicateNode>();
        foreach (var argument in list.GetListArguments())
        {
            if (!TryLiteral(argument, out var pattern, out var patternRaw))
            {
                return Drop(owner, "like_non_literal_pattern");
            }

            atoms.Add(LikeAtom(subject, token, pattern, patternRaw,
                CompilePattern(pattern, modifiers)));
        }

        if (atoms.Count == 0)
        {
            return Drop(owner, "like_no_patterns");
        }

        return atoms.Count == 1 ? atoms[0] : PredicateNode.Connective(ConnectiveFor(modifiers.Quantifier), atoms);
    }

    private LikePattern CompilePattern(string pattern, LikeMatchOptions modifiers) =>
        LikePattern.Compile(pattern, likePatternSyntax, modifiers);

    /// <summary>
    /// Column subjects produce a column atom and parameter subjects a parameter-subject atom; the
    /// subject's operand always comes first, then the pattern literal.
    /// </summary>
    private static PredicateNode LikeAtom(LikeSubject subject, string token,
        string pattern, string patternRaw, LikePattern like) =>
        subject.IsColumn
            ? PredicateNode.Atom(new[] { subject.Name }, token, new[] { pattern },
                new[] { subject.Operand, LiteralOperand(pattern, patternRaw) }, like)
            : PredicateNode.ParameterSubjectAtom(subject.Name, token, new[] { pattern },
                new[] { subject.Operand, LiteralOperand(pattern, patternRaw) }, like);

    /// <summary>
    /// Builds the subject operand once so every atom of a quantified LIKE reuses the same node.
    /// </summary>
    private static LikeSubject SubjectOf(string name, bool isColumn, string raw) =>
        isColumn
            ? new LikeSubject(name, true, ColumnOperand(name, raw))
            : new LikeSubject(name, false, ParameterOperand(name, raw));

    private static string LikeToken(bool not) => not ? "NOT LIKE" : "LIKE";

    private static string ConnectiveFor(LikeQuantifier quantifier) =>
        quantifier == LikeQuantifier.All ? "and" : "or";

    public PredicateNode? NullTest(IPredicateOperand owner, IPredicateOperand columnExpr, bool isNotNull)
    {
        var isColumn = TrySubject(columnExpr, out var column, out var columnIsColumn, out var columnRaw);
        if (!isColumn)
        {
            return Drop(owner, "null_test_non_column");
        }

        var op = isNotNull ? "IS NOT NULL" : "IS NULL";
        var columnOp = columnIsColumn ? ColumnOperand(column, columnRaw) : ParameterOperand(column, columnRaw);
        var operands = new[] { columnOp };
        return columnIsColumn
            ? PredicateNode.Atom(new[] { column }, op, Array.Empty<string>(), operands)
            : PredicateNode.ParameterSubjectAtom(column, op, Array.Empty<string>(), operands);
    }

    /// <summary>
    /// Public so a frontend can record its own drops; Expression holds the owner's runtime type
    /// name, not its text. The result is always null, so callers can return it directly.
    /// </summary>
    public PredicateNode? Drop(IPredicateOperand owner, string reason)
    {
        diagnostics.Add(new PredicateDiagnostic(reason, owner.GetType().Name));
        return null;
    }

    /// <summary>
    /// Flattening goes one level deep and relies on a same-kind child already being flat, which
    /// Connective ensures for nodes it builds.
    /// </summary>
    private void AddFlattened(IPredicateOperand operand, string kind, List<PredicateNode> children)
    {
        var child = operand.DecomposePredicateNode(this);
        if (child == null)
        {
            return;
        }

        if (child.Kind == kind)
        {
            children.AddRange(child.Children);
        }
        else
        {
            children.Add(child);
        }
    }

    /// <summary>
    /// When a resolver is configured, a wrapped subject unwraps to its column;
    /// without a resolver the expression is kept as written.
    /// </summary>
    private IPredicateOperand NullCoalescedSubjectOf(IPredicateOperand expr) =>
        HasResolver()
            ? FilteredColumnSubject.Unwrap(expr)
            : expr;

    /// <summary>
    /// Resolves the written column reference to its column name: the simple name,
    /// passed through the resolver when one is configured. The raw text is the
    /// qualified name, or the simple name when there is none. False when the
    /// reference carries no usable name or the resolver does not resolve it.
    /// </summary>
    private bool TryColumn(IPredicateOperand expr, out string? name, out string? raw)
    {
        // Both outputs are reset so a false result never leaves stale values behind.
        name = null;
        raw = null;
        // Unwrapping happens only with a resolver, matching NullCoalescedSubjectOf.
        expr = NullCoalescedSubjectOf(expr);
        if (expr.GetInnerOperand() is not INamedOperand named)
        {
            return false;
        }

        name = named.GetSimpleName();
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // The written qualified text becomes the operand's raw text, falling back to the simple
        // name when it is empty.
        raw = named.GetQualifiedName();
        if (string.IsNullOrEmpty(raw))
        {
            raw = name;
        }

        // Without a resolver any named operand with a simple name counts as a column, unresolved.
        if (!HasResolver())
        {
            return true;
        }

        // On success only the name is replaced by the resolver's result; raw keeps the written
        // text, so the operand renders as written.
        var resolved = ResolveColumnName(name!, raw!);
        if (resolved == null)
        {
            return false;
        }

        name = resolved;
        return true;
    }

    /// <summary>
    /// When both readings fail, isColumn is false and the result is false.
    /// </summary>
    private bool TrySubject(IPredicateOperand expr,
        out string? name, out bool isColumn, out string? raw)
    {
        if (TryColumn(expr, out name, out raw))
        {
            isColumn = true;
            return true;
        }

        isColumn = false;
        return TryParameter(expr, out name, out raw);
    }

    /// <summary>
    /// A name becomes a parameter only under the bare-name rule, and a literal only when the splice
    /// hook returns a parameter node; no resolver means no parameters.
    /// </summary>
    private bool TryParameter(IPredicateOperand expr, out string? parameter, out string? raw)
    {
        parameter = null;
        raw = null;
        if (!HasResolver())
        {
            return false;
        }

        var inner = expr.GetInnerOperand();
        if (inner is INamedOperand named)
        {
            return TryBareNameParameter(inner, named, out parameter, out raw);
        }

        // A spliced literal names a parameter only when the hook reads it as one.
        if (inner is ILiteralOperand splicedLiteral
            && ReadSpliced(splicedLiteral) is { Kind: ValueNode.KindParameter } splicedParameter)
        {
            parameter = splicedParameter.Parameter;
            // The parameter name doubles as raw text, since no other source text is kept for a
            // spliced parameter.
            raw = parameter;
            return true;
        }
        return false;
    }

    /// <summary>
    /// A bare name that does not resolve to a column and is not a system global
    /// variable names a parameter. Qualified names are excluded: a qualified name
    /// is a column, and the "@@" spelling is a system global.
    /// </summary>
    private bool TryBareNameParameter(IPredicateOperand inner, INamedOperand nameExpr,
        out string? parameter, out string? raw)
    {
        parameter = null;
        raw = null;
        // Qualified operands are excluded before any resolver call.
        if (inner is IQualifiedNameOperand)
        {
            return false;
        }

        var simple = nameExpr.GetSimpleName();
        // A blank name or a name spelled with two leading at signs is never a parameter.
        if (string.IsNullOrEmpty(simple) || IsSystemGlobal(simple!))
        {
            return false;
        }

        // A name the resolver accepts is a column, not a parameter.
        if (ResolveColumnName(simple!, nameExpr.GetQualifiedName()!) != null)
        {
            return false;
        }

        // The parameter is named by the written qualified-name text, not by the simple name.
        parameter = nameExpr.GetQualifiedName();
        raw = parameter;
        return true;
    }

    private static bool IsSystemGlobal(string simple) =>
        simple.Length > 1 && simple[0] == '@' && simple[1] == '@';

    /// <summary>
    /// Plain literals pass unless the splice hook reads them, which leaves spliced literals for
    /// TryParameter. A signed literal gets "-" only for negation, so -9 gives value and raw "-9",
    /// and a unary plus is dropped, so +9 gives "9".
    /// </summary>
    private bool TryLiteral(IPredicateOperand expr, out string value, out string raw)
    {
        var inner = expr.GetInnerOperand();
        // A spliced literal is not read as a plain literal.
        if (inner is ILiteralOperand literal && ReadSpliced(literal) is null)
        {
            value = literal.GetUnquotedLiteral();
            raw = literal.GetRawLiteral();
            return true;
        }

        // A signed literal (WHERE p BETWEEN -9 AND -8).
        if (inner is ISignedLiteralOperand signed
            && signed.GetSignedOperand()?.GetInnerOperand() is ILiteralOperand signedLiteral)
        {
            var sign = signed.IsNegation ? "-" : string.Empty;
            value = sign + signedLiteral.GetUnquotedLiteral();
            raw = sign + signedLiteral.GetRawLiteral();
            return true;
        }

        // On failure the outputs are null despite their non-null types; callers read them only
        // after a true result.
        value = null!;
        raw = null!;
        return false;
    }

    /// <summary>
    /// The literal's spliced value node, or null when no hook is configured or the
    /// hook does not read the literal's unquoted text as spliced.
    /// </summary>
    private ValueNode? ReadSpliced(ILiteralOperand literal) =>
        readSplicedLiteral?.Invoke(literal.GetUnquotedLiteral());

    private bool HasResolver() => resolveColumn != null || resolveColumnQualified != null;

    /// <summary>
    /// The qualified resolver wins when set. With neither set the fallback would invoke a null
    /// delegate, so every caller checks HasResolver first.
    /// </summary>
    private string? ResolveColumnName(string simple, string qualified) =>
        resolveColumnQualified != null
            ? resolveColumnQualified(simple, qualified)
            : resolveColumn!(simple);

    /// <summary>
    /// A column operand: the column name over the written text.
    /// </summary>
    private static ValueNode ColumnOperand(string column, string raw) =>
        ValueNode.ColumnRef(column, raw);

    private static ValueNode LiteralOperand(string value, string raw) =>
        ValueNode.LiteralValue(value, raw);

    private static ValueNode ParameterOperand(string parameter, string raw) =>
        ValueNode.ParameterRef(parameter, raw);

    /// <summary>
    /// Trims the token and folds the three inequality spellings into "&lt;&gt;". Example: " != "
    /// becomes "&lt;&gt;", while a null token or an operator outside the six yields null.
    /// </summary>
    private static string? NormalizeComparison(IOperatorToken? op)
    {
        var value = op?.Text?.Trim();
        return value switch
        {
            "<>" or "!=" or "^=" => "<>",
            "<=" or ">=" or "<" or ">" or "=" => value,
            _ => null,
        };
    }

    /// <summary>
    /// The operator that keeps the comparison true when its sides are swapped: "&lt;=" becomes
    /// "&gt;=", while "=" and "&lt;&gt;" map to themselves.
    /// </summary>
    private static string Flip(string op) =>
        op switch
        {
            "<" => ">",
            "<=" => ">=",
            ">" => "<",
            ">=" => "<=",
            _ => op,
        };

    /// <summary>
    /// Name, kind and prebuilt operand of a LIKE subject, so the atom builders need not test for a
    /// column or a parameter again.
    /// </summary>
    private readonly struct LikeSubject
    {
        public LikeSubject(string name, bool isColumn, ValueNode operand)
        {
            Name = name;
            IsColumn = isColumn;
            Operand = operand;
        }

        public string Name { get; }

        public bool IsColumn { get; }

        public ValueNode Operand { get; }
    }
}

/// <summary>
/// A drop record: a reason code from Drop, plus the runtime type name of the operand that was
/// dropped.
/// </summary>
public sealed class PredicateDiagnostic
{
    public PredicateDiagnostic(string reason, string expression) =>
        (Reason, Expression) = (reason, expression);

    public string Reason { get; }

    public string Expression { get; }
}
