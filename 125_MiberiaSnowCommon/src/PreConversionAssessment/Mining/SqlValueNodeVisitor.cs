/*
 * Turns a parsed value expression into a ValueNode tree by double dispatch: Descend unwraps each
 * shape and calls its Accept, which calls back into the visitor's Binary, Call, Name, Literal and
 * other methods, and each of those builds its node through a ValueNodeNamer. Along the way the
 * visitor gathers evidence into its own fields: column and parameter dependencies, the value
 * classes of mapped functions, unknown functions and opaque fragments. Fold, Dependencies and
 * IsEvaluable read that evidence after Build. Nothing ever resets it, so it accumulates across
 * every Build on the same instance. The forEvaluation flag changes only how string literals and
 * qualified column names are rendered.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Walks a value expression into a <see cref="ValueNode"/> tree, delegating the four open leaf
/// kinds (columns, parameters, run-dates, literals) and the binary/unary/call shapes to the
/// reader's own resolution and declaration-order naming. Everything resolution and printing
/// related reaches the reader's facts through the injected
/// <see cref="PreConversionAssessmentContext"/>—the visitor holds no symbol or context references
/// of its own.
/// </summary>
public sealed class SqlValueNodeVisitor : IValueExpressionVisitor
{
    /// <summary>The reader's spelling of the explicit conversion operator, matching its type-name symbols.</summary>
    private const string CastFunctionName = "CAST";

    /// <summary>
    /// Calls whose mappings state no value class stay actionable, the engine's own backstop on
    /// top of the mappings flags: an unknown fragment behaves as the engine does.
    /// </summary>
    private const int UnknownFunctionPrecedence = 150;

    /// <summary>
    /// Opaque expressions add nothing to classification, matching the engine's neutral default
    /// element rule.
    /// </summary>
    private const int OpaqueExpressionPrecedence = 120;

    /// <summary>
    /// Maps each function value class to the rule Fold asks for a precedence and a kind; a class
    /// with no entry counts as an unknown function.
    /// </summary>
    private readonly IReadOnlyDictionary<ValueFunctionClass, IValueKindRule> rulesByClass;
    private readonly PreConversionAssessmentContext ctx;
    private readonly ValueNodeNamer namer;
    /// <summary>
    /// When true, string literals without splices become typed VARCHAR text, and qualified columns
    /// keep the name as written.
    /// </summary>
    private readonly bool forEvaluation;
    private readonly SplicedVariableReader splices = new();
    private readonly List<string> dependencies = [];
    /// <summary>
    /// Case-insensitive, so "a.X" and "A.x" are recorded once, under whichever spelling came first.
    /// </summary>
    private readonly HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Value classes of every mapped function seen, read by both Fold and IsEvaluable.
    /// </summary>
    private readonly HashSet<ValueFunctionClass> classes = [];
    private bool hasColumn;
    private bool hasParameter;
    private bool hasUnknownFunction;
    private bool hasOpaque;

    /// <summary>
    /// Whether the tree resolved entirely to columns, parameters and run-dates.
    /// Opaque leaves and fold-sensitive kinds (nondeterministic and context-dependent functions) forbid
    /// folding.
    /// </summary>
    public bool IsEvaluable => !hasOpaque
        && !classes.Contains(ValueFunctionClass.Nondeterministic);

    /// <summary>
    /// Analysis mode: the same as passing forEvaluation false.
    /// </summary>
    public SqlValueNodeVisitor(
        IReadOnlyDictionary<ValueFunctionClass, IValueKindRule> rulesByClass,
        PreConversionAssessmentContext ctx) : this(rulesByClass, ctx, forEvaluation: false)
    {
    }

    public SqlValueNodeVisitor(
        IReadOnlyDictionary<ValueFunctionClass, IValueKindRule> rulesByClass,
        PreConversionAssessmentContext ctx,
        bool forEvaluation)
    {
        this.rulesByClass = rulesByClass;
        this.ctx = ctx;
        // The namer reads the dialect mappings, so ctx must be non-null here.
        namer = new ValueNodeNamer(ctx.Mappings);
        this.forEvaluation = forEvaluation;
    }

    /// <summary>Folds a parsed value expression into its tree.</summary>
    public ValueNode Build(SqlExpr operand) => Descend(operand);

    public ValueNode Binary(string token, IValueExpressionShape left, IValueExpressionShape right) =>
        namer.Operation(token?.Trim(), [Descend(left), Descend(right)]);

    public ValueNode Unary(string token, IValueExpressionShape operand)
    {
        var normalized = token?.Trim();
        var descended = Descend(operand);
        // Only a bare literal with a plus or minus sign is folded into a signed literal; any other
        // unary operator becomes an operation node.
        if (descended.Kind == "literal" && normalized is "-" or "+")
        {
            // A leading "+" is dropped, so "+5" yields literal "5" and "-5" yields "-5", with the
            // original node passed along.
            var sign = normalized == "-" ? "-" : string.Empty;
            return namer.Signed(ValueNode.LiteralValue(sign + descended.Literal), descended);
        }

        return namer.Operation(normalized, [descended]);
    }

    public ValueNode Call(string name, IEnumerable<IValueExpressionShape> arguments)
    {
        // Unmapped names give null, so the index checks below never match and every argument is
        // descended normally.
        var function = ObserveFunction(name);
        var args = arguments?.ToList() ?? [];
        var children = new List<ValueNode>(args.Count);
        for (var index = 0; index < args.Count; index++)
        {
            // The mapping's type argument is kept as rendered source text and is not walked, so
            // type names never become columns or parameters.
            if (index == function?.TypeArgument)
            {
                children.Add(namer.TypeOperand(Render(args[index] as ICompound)));
                continue;
            }

            // A date-part slot becomes a keyword only when its argument is a plain unqualified
            // name; anything else falls through and is walked.
            if (index == function?.DatePartArgument && DatePartKeyword(args[index]) is { } keyword)
            {
                children.Add(namer.DatePart(keyword));
                continue;
            }

            // A composite argument can expand to several children, for example both the operand
            // and the FROM source of a post-argument.
            foreach (var argument in Expand(args[index]))
            {
                children.Add(Descend(argument));
            }
        }

        return namer.Call(name, function, children);
    }

    public ValueNode Cast(IValueExpressionShape value, string typeName)
    {
        var operand = Descend(value);
        // Goes through the mapping lookup under "CAST", so an explicit cast adds its value class
        // to the evidence.
        var function = ObserveFunction(CastFunctionName);
        return namer.Call(
            CastFunctionName,
            function,
            [operand, namer.TypeOperand(typeName ?? string.Empty)]);
    }

    public ValueNode Conditional(
        IValueExpressionShape condition,
        IValueExpressionShape whenTrue,
        IValueExpressionShape whenFalse) =>
        namer.Conditional([Descend(condition), Descend(whenTrue), Descend(whenFalse)]);

    public ValueNode Case(
        IValueExpressionShape subject,
        IReadOnlyList<Snowflake.SnowConvert.Testbed.Contracts.CaseBranch> branches,
        IValueExpressionShape otherwise)
    {
        // Built innermost first: a missing ELSE becomes a NULL literal, and each branch from last
        // to first wraps the result so far.
        var result = CaseOtherwise(otherwise);
        ValueNode compared = null;
        if (subject != null)
        {
            compared = Descend(subject);
        }

        // WHEN 1 THEN a WHEN 2 THEN b ELSE c becomes Conditional(x = 1, a, Conditional(x = 2, b,
        // c)), so the first branch is tested first.
        for (var index = branches.Count - 1; index >= 0; index--)
        {
            var condition = CaseCondition(compared, branches[index].When);
            result = namer.Conditional([condition, Descend(branches[index].Then), result]);
        }

        return result;
    }

    public ValueNode Grouping(IValueExpressionShape inner) => Descend(inner);

    public ValueNode Literal(string token, bool isStringLiteral)
    {
        // Raw literals that carry a spliced marker leave literal handling here: a single variable
        // becomes a parameter, and anything else is opaque.
        if (splices.Read(token) is { } spliced)
        {
            if (spliced.Kind == "parameter")
            {
                // Routed through Parameter so the spliced variable is counted as a dependency.
                return Parameter(spliced.Parameter);
            }

            hasOpaque = true;
            return spliced;
        }

        return ValueNode.LiteralValue(token ?? string.Empty);
    }

    public ValueNode Column(string name, string text)
    {
        // An unnamed column cannot be a dependency, so it is kept as opaque text.
        if (string.IsNullOrEmpty(name))
        {
            hasOpaque = true;
            return ValueNode.Opaque(text ?? string.Empty);
        }

        MarkColumn(name);
        return ValueNode.ColumnRef(name);
    }

    public ValueNode Parameter(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            hasOpaque = true;
            return ValueNode.Opaque(string.Empty);
        }

        MarkParameter(name);
        return ValueNode.ParameterRef(name);
    }

    public ValueNode Name(IValueExpressionShape node)
    {
        if (node is not ISqlName name)
        {
            return Opaque(node);
        }

        // The order of resolution matters: a resolved column symbol comes first, then any
        // qualified name is treated as a column, and only then is the full name treated as a
        // parameter.
        var column = MiningResolution.ResolveColumn(name, ctx.SymbolResolver);
        if (column != null)
        {
            var table = MiningResolution.GetQualifiedDeclaringTableName(column);
            var columnName = MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver);
            if (!string.IsNullOrEmpty(table))
            {
                // The dependency is qualified by its declaring table, so table "ORDERS" and column
                // "ID" record "ORDERS.ID".
                columnName = table + "." + columnName;
            }

            MarkColumn(columnName);
            // The leaf may differ from the recorded dependency in evaluation mode; see ColumnLeaf.
            return namer.Declared(ValueNode.ColumnRef(ColumnLeaf(name, columnName)), column.Type);
        }

        // A qualified name that did not resolve is still taken as a column by its simple-qualified
        // text, with no declared type.
        if (name is ISqlQualifiedName)
        {
            var qualifiedColumn = name.GetName(NameFormat.SimpleQualified);
            if (!string.IsNullOrEmpty(qualifiedColumn))
            {
                MarkColumn(qualifiedColumn);
                return ValueNode.ColumnRef(ColumnLeaf(name, qualifiedColumn));
            }
        }

        var parameter = name.GetName(NameFormat.Fullname);
        if (string.IsNullOrEmpty(parameter))
        {
            return Opaque(node);
        }

        MarkParameter(parameter);
        // The variable's declared type, as the resolver reports it, is attached to the parameter
        // node.
        return namer.Declared(
            ValueNode.ParameterRef(parameter),
            MiningResolution.DeclaredVariableType(name, ctx.SymbolResolver));
    }

    public ValueNode Opaque(IValueExpressionShape node)
    {
        hasOpaque = true;
        return ValueNode.Opaque(Render(node as ICompound));
    }

    /// <summary>
    /// Lets callers outside the walk add the deterministic-scalar class to the evidence Fold
    /// weighs.
    /// </summary>
    public void ObserveDeterministicScalar() => classes.Add(ValueFunctionClass.DeterministicScalar);

    /// <summary>
    /// The worst precedence over every evidence the walk gathered, columns included.
    /// </summary>
    public string Fold()
    {
        // Rules classify from whether any column or any parameter was seen; which ones were seen
        // does not matter here.
        var evidence = new ValueComposition(hasColumn, hasParameter);
        var precedence = int.MinValue;
        var kind = "unknown_function";
        void Consider(int candidatePrecedence, string candidateKind)
        {
            // A higher precedence wins, and a tie goes to the ordinally smaller kind name, so the
            // result does not depend on the order of the HashSet.
            if (candidatePrecedence > precedence
                || (candidatePrecedence == precedence && string.CompareOrdinal(candidateKind, kind) < 0))
            {
                precedence = candidatePrecedence;
                kind = candidateKind;
            }
        }

        foreach (var cls in classes)
        {
            if (rulesByClass.TryGetValue(cls, out var rule))
            {
                Consider(rule.Precedence, rule.Classify(evidence));
                continue;
            }

            // A class with no rule is weighed as an unknown function at precedence 150.
            Consider(UnknownFunctionPrecedence, "unknown_function");
        }

        if (hasUnknownFunction)
        {
            Consider(UnknownFunctionPrecedence, "unknown_function");
        }

        if (hasOpaque)
        {
            // At 120, opaque evidence loses to an unknown function (150) and to any rule with a
            // higher precedence.
            Consider(OpaqueExpressionPrecedence, "opaque_expression");
        }

        return kind;
    }

    /// <summary>Sorted, deduplicated names of every column and parameter the walk met.</summary>
    public IReadOnlyList<string> Dependencies()
    {
        // Order of first sight is dropped in favour of an ordinal sort, so the output is stable.
        return dependencies
            .OrderBy(dependency => dependency, StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>Renders a fragment's own source text, canonical regardless of reader dialect.</summary>
    public string Render(ICompound node)
    {
        return node == null ? string.Empty : MiningResolution.Print(node, ctx);
    }

    /// <summary>
    /// A literal's value in the requested rendering, including the parser's unary-sign lifting:
    /// factor-level signs become <see cref="SqlPositive"/>/<see cref="SqlNegate"/> wrapping the
    /// literal, not a sign inside its text.
    /// </summary>
    internal static bool TryLiteral(SqlExpr expr, LiteralFormat format, out string value)
    {
        // A plain literal is read directly; a minus or plus wrapping a literal is read through the
        // sign, so a negation around 5 gives "-5" and a plus around 5 gives "5".
        if (expr is ISqlLiteral literal)
        {
            value = literal.GetLiteral(format);
            return true;
        }

        if (expr is SqlUnaryExpr { } unary
            && unary is SqlNegate or SqlPositive
            && unary.Expr.GetExpr() is ISqlLiteral inner)
        {
            var sign = unary is SqlNegate ? "-" : string.Empty;
            value = sign + inner.GetLiteral(format);
            return true;
        }

        // On failure the value is the empty string, never null.
        value = string.Empty;
        return false;
    }

    /// <summary>
    /// An argument's expression, when present, followed by the expression of every recognized
    /// post-argument. Unrecognized post-arguments make the enclosing node opaque so no surviving
    /// surface remains unrepresented.
    /// </summary>
    private IEnumerable<IValueExpressionShape> Expand(IValueExpressionShape argument)
    {
        if (argument is not SqlCompositeArgument composite)
        {
            yield return argument;
            yield break;
        }

        // The argument part of a composite is optional; when it is absent only the post-arguments
        // yield.
        if (composite.Argument.HasValue)
        {
            yield return composite.Argument.Value;
        }

        foreach (var post in composite.PostArguments)
        {
            if (post is SqlFromExprPostArgument fromArgument)
            {
                yield return fromArgument.Expr;
            }
            else if (post is SqlForExprPostArgument forArgument)
            {
                yield return forArgument.Expr;
            }
            else if (post is SqlAsNamePostArgument)
            {
                continue;
            }
            else
            {
                // The flag is set during enumeration, so it takes effect only once the caller
                // iterates this far; Call always iterates fully.
                hasOpaque = true;
            }
        }
    }

    private ValueNode Descend(IValueExpressionShape operand)
    {
        var expr = operand;
        // SqlExpr wrappers are unwrapped so the inner node dispatches to the right visitor method.
        if (operand is SqlExpr wrapper)
        {
            expr = wrapper.GetExpr();
        }

        if (expr == null)
        {
            hasOpaque = true;
            return ValueNode.Opaque(Render(operand as ICompound));
        }

        // Only in evaluation mode, and only when the string holds no splice marker; spliced
        // strings still reach Literal through Accept.
        if (forEvaluation && MiningResolution.StringLiteralText(expr) is { } text
            && splices.Read(text) == null)
        {
            return namer.Text(ValueNode.TypedLiteral(text, "VARCHAR"));
        }

        var visited = expr.Accept(this);
        // Only values visited from a real literal node are passed to the namer together with the
        // source expression; signed literals from Unary keep their own node.
        if (visited.Kind == "literal" && expr is ISqlLiteral)
        {
            return namer.Literal(visited, expr);
        }

        return visited;
    }

    private string ColumnLeaf(ISqlName name, string column)
    {
        // In evaluation mode a qualified name keeps its simple-qualified text as written;
        // otherwise the resolved dependency name is used.
        if (forEvaluation && name is ISqlQualifiedName)
        {
            var leaf = name.GetName(NameFormat.SimpleQualified);
            if (leaf is { Length: > 0 })
            {
                return leaf;
            }
        }

        return column;
    }

    private ValueNode CaseOtherwise(IValueExpressionShape otherwise) =>
        otherwise == null ? ValueNode.LiteralValue("NULL", "NULL") : Descend(otherwise);

    private ValueNode CaseCondition(ValueNode compared, IValueExpressionShape when)
    {
        var condition = Descend(when);
        // A searched CASE, which has no subject, uses each WHEN as a condition; a simple CASE
        // compares the same subject node with each WHEN.
        return compared == null ? condition : namer.Operation("=", [compared, condition]);
    }

    private static string DatePartKeyword(IValueExpressionShape argument)
    {
        var expr = argument;
        if (argument is SqlExpr wrapper)
        {
            expr = wrapper.GetExpr();
        }

        // Qualified names are refused, so only a bare keyword can fill a date-part slot.
        if (expr is ISqlName { } name && name is not ISqlQualifiedName)
        {
            var keyword = name.GetName(NameFormat.Fullname);
            if (keyword is { Length: > 0 })
            {
                return keyword;
            }
        }

        return null;
    }

    private ValueFunction ObserveFunction(string name)
    {
        // An empty name or a name with no mapping counts as an unknown function and adds no class.
        if (!string.IsNullOrEmpty(name) && ctx.Mappings.ValueFunctions.TryGetValue(name, out var function))
        {
            classes.Add(function.Class);
            return function;
        }

        hasUnknownFunction = true;
        return null;
    }

    private void MarkColumn(string dependency)
    {
        hasColumn = true;
        AddDependency(dependency);
    }

    private void MarkParameter(string dependency)
    {
        hasParameter = true;
        AddDependency(dependency);
    }

    private void AddDependency(string name)
    {
        // Dependencies stay unique without regard to case while the original spelling is kept.
        if (seen.Add(name))
        {
            dependencies.Add(name);
        }
    }
}
