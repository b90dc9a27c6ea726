using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;
using SqlSymbolType = Miberia.AnsiSql.SymbolTable.SqlSymbolType;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Decorates a traced value with its neutral type. The types are the language-neutral
/// names of the profile's own column types, and an operation's yield comes from the
/// operator's declared domain, so conclusions compare like with like while every written
/// operator keeps its own meaning: <b>the production rule must not be exercisable except by
/// the tests it was mined from</b>, and folding bare operators together would make the
/// value node grammar strictly more general than the written SQL. The profile's sign keeps
/// its own token, the word written inside its own parentheses wins, and an unknown word
/// keeps its own spelling. Expected targets are derived by the production rule: lowering
/// the SQL would have to predict precisely the ambiguities the mining identifies.
/// </summary>
public sealed class ValueNodeNamer(ILanguageMappings mappings)
{
    /// <summary>
    /// Text and fixed_text are the only neutral types that IsText accepts and that the Text and
    /// Concatenable domains admit.
    /// </summary>
    private static readonly HashSet<string> TextTypes = ["text", "fixed_text"];
    private static readonly HashSet<string> NumberTypes = ["integer", "decimal", "float"];
    private static readonly HashSet<string> DateTypes = ["date", "datetime"];
    private static readonly HashSet<string> ComparableTypes = [.. NumberTypes, .. DateTypes, "boolean"];

    /// <summary>Written forms of one meaning: one node covers all of them after lowering.</summary>
    private static readonly HashSet<string> AssociativeMeanings = ["add", "multiply", "concat_strict"];

    /// <summary>
    /// The three number types share one meaning, and a mix yields the value engine's wider
    /// type: an integer goes decimal beside a decimal, and either goes float beside a float.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, int> NumberWidths = new Dictionary<string, int>
    {
        ["integer"] = 0,
        ["decimal"] = 1,
        ["float"] = 2,
    };

    /// <summary>
    /// Every lists the types that all operands must have, and Some lists the types at least one
    /// operand must have. For Concatenable this means text mixed with numbers is allowed, but an
    /// all-text operation is rejected.
    /// </summary>
    private static readonly IReadOnlyDictionary<OperandDomain, (HashSet<string> Every, HashSet<string> Some)> OperandDomains =
        new Dictionary<OperandDomain, (HashSet<string> Every, HashSet<string> Some)>
        {
            [OperandDomain.Text] = (TextTypes, TextTypes),
            [OperandDomain.Integer] = (["integer"], ["integer"]),
            [OperandDomain.Exact] = (["integer", "decimal"], ["decimal"]),
            [OperandDomain.Numeric] = (NumberTypes, NumberTypes),
            [OperandDomain.NumericConvertingText] = ([.. NumberTypes, .. TextTypes], NumberTypes),
            [OperandDomain.Comparable] = (ComparableTypes, ComparableTypes),
        };

    /// <summary>An operation's own yield, overriding its widest operand.</summary>
    private static readonly IReadOnlyDictionary<OperandDomain, string> DomainYieldTypes = new Dictionary<OperandDomain, string>
    {
        [OperandDomain.Comparable] = "boolean",
    };

    /// <summary>
    /// What a function yields when its rule takes the type from an argument rather than the
    /// corpus: a date_add yields its date operand, and floor yields the width of its number.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, int> ArgumentResultTypes = new Dictionary<string, int>
    {
        ["date_add"] = 2,
        ["floor"] = 0,
        ["ceiling"] = 0,
        ["abs"] = 0,
        ["round"] = 0,
    };

    /// <summary>
    /// The cache is keyed by reference, so two nodes that compare equal as values can still carry
    /// different types. A node with no entry here has no known type.
    /// </summary>
    private readonly Dictionary<ValueNode, string> types = new(ReferenceEqualityComparer.Instance);

    public ValueNode Literal(ValueNode node, IValueExpressionShape source) => Typed(node, LiteralType(source, node.Literal));

    /// <summary>T-SQL string literals are text with no neutral name of their own: nvarchar reads.</summary>
    public ValueNode Text(ValueNode node) => Typed(node, "text");

    /// <summary>
    /// Returns null when the literal is neither text, int nor decimal, so the node stays untyped. A
    /// token like "12" that fits in an int is typed integer, "1.5" is typed decimal, and "1e3" gets
    /// no type.
    /// </summary>
    private static string LiteralType(IValueExpressionShape source, string token) =>
        MiningResolution.StringLiteralText(source) != null ? "text" :
        int.TryParse(token, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out _) ? "integer" :
        token.Contains(DecimalPoint) && decimal.TryParse(token, ExactNumberStyle, CultureInfo.InvariantCulture, out _) ? "decimal" :
        null;

    /// <summary>
    /// A signed literal takes the type of its unsigned operand, so "-5" is typed integer just like
    /// "5".
    /// </summary>
    public ValueNode Signed(ValueNode signed, ValueNode unsigned) => Typed(signed, TypeOf(unsigned));

    /// <summary>
    /// The type is declared by the language rather than found among the operands: typed NULL
    /// is the only way to write a value of a type without a value in it.
    /// </summary>
    public ValueNode Declared(ValueNode node, SqlSymbolType declared) =>
        declared is null ? node : Typed(node, NeutralTypeOf(declared.Value));

    /// <summary>
    /// A bare governed name in a type operand is a type name and nothing else: only a
    /// profile of that engine knows the name at all, and knowing it is recognising how the
    /// value was made rather than inventing a neutral word the corpus never used.
    /// </summary>
    public ValueNode TypeOperand(string rendered)
    {
        // When the name has no neutral form, both the canonical and the type stay null, and the
        // node keeps only its rendered spelling.
        var neutral = TestbedTargetType.Neutral(rendered, mappings);
        return Typed(Named(ValueNode.TypeRef(rendered), neutral?.Canonical), neutral?.Name);
    }

    /// <summary>
    /// A date part keeps its own spelling and is named by the profile's neutral word for it.
    /// </summary>
    public ValueNode DatePart(string keyword) =>
        Named(ValueNode.LiteralValue(keyword), mappings.DateParts.GetValueOrDefault(keyword));

    /// <summary>
    /// Operand types are read before the operator node is built. If the operands were flattened
    /// first, a nested operator's type would be looked up on a node that is no longer there.
    /// </summary>
    public ValueNode Operation(string token, IReadOnlyList<ValueNode> operands)
    {
        var operandTypes = operands.Select(TypeOf).ToList();
        var meaning = OperatorMeaning(token, operandTypes);
        var node = Named(ValueNode.Operator(token, Flattened(token, meaning?.Canonical, operands)), meaning?.Canonical);
        // Unchecked meanings still get their canonical name but never get a type. An unknown token
        // gets neither.
        return meaning is null || meaning.Domain == OperandDomain.Any ? node : Typed(node, YieldType(meaning.Domain, operandTypes));
    }

    /// <summary>
    /// Flattening only merges a child that has both the same written token and the same canonical
    /// meaning. Keeping the token check means "a + b || c" never merges two different spellings of
    /// one meaning.
    /// </summary>
    private static IReadOnlyList<ValueNode> Flattened(string token, string canonical, IReadOnlyList<ValueNode> operands)
    {
        if (canonical is null || !AssociativeMeanings.Contains(canonical))
        {
            return operands;
        }
        var flattened = new List<ValueNode>();
        foreach (var operand in operands)
        {
            // The Args pattern matches only an operator with a non-null argument list, so an
            // operator node whose Args is null is kept whole.
            if (operand is { Kind: "operator", Args: { } nested } && string.Equals(operand.Fn, token, StringComparison.Ordinal) && string.Equals(operand.Canonical, canonical, StringComparison.Ordinal))
            {
                flattened.AddRange(nested);
            }
            else
            {
                flattened.Add(operand);
            }
        }
        return flattened;
    }

    /// <summary>
    /// A conditional is always named iif and is never typed.
    /// </summary>
    public ValueNode Conditional(IReadOnlyList<ValueNode> args) => Named(ValueNode.Function("iif", args), "iif");

    /// <summary>
    /// One function is one meaning: engine aliases collapse and an alias the profile cannot
    /// render keeps its own spelling, like an unknown operator. A call whose only
    /// interpretation is dropping its trailing arguments keeps tsql-1's spelling: choosing
    /// its truncating reading here would decide what an alternation's back-end file shows.
    /// Arguments never change which word was written.
    /// </summary>
    public ValueNode Call(string name, ValueFunction descriptor, List<ValueNode> args)
    {
        // A function the profile does not describe keeps its written name, with no canonical name
        // and no type.
        if (descriptor is null)
        {
            return ValueNode.Function(name, args);
        }
        var call = NamedFunction(name, descriptor, args);
        return Typed(call, ResultType(name, descriptor, call));
    }

    private ValueNode NamedFunction(string name, ValueFunction descriptor, List<ValueNode> args)
    {
        // A call with the wrong arity keeps its spelling and gets no canonical name. Its type is
        // still looked up by name in ResultType.
        if (descriptor.CanonicalArity is { } arity && arity != args.Count)
        {
            return ValueNode.Function(name, args);
        }
        NameDates(descriptor, args);
        NameFormat(descriptor, args);
        return Named(ValueNode.Function(name, args), CallCanonical(descriptor, args));
    }

    /// <summary>
    /// A literal date epoch turns the integer dates that follow into the dates they are:
    /// only the one SQL Server can be the source (CORPUS: stored-procedures-and-functions/functions/udf_DateAdd.sql).
    /// Another profile's epochs stay integers written as integers.
    /// </summary>
    private void NameDates(ValueFunction descriptor, List<ValueNode> args)
    {
        // Nothing is done unless the profile declares an integer epoch and the function names
        // where its date arguments start.
        if (descriptor.DateArgumentsFrom is not { } from || mappings.ImplicitIntegerDate is not (var epoch, var type))
        {
            return;
        }
        var neutral = NeutralTypeOf(type);
        // The args list is rewritten in place, from index from to the end. Every integer literal
        // in that range becomes a date.
        for (var i = from; i < args.Count; i++)
        {
            if (DateOfInteger(args[i], epoch) is { } date)
            {
                args[i] = Typed(args[i].WithCanonical(date), neutral);
            }
        }
    }

    private string DateOfInteger(ValueNode node, DateOnly epoch)
    {
        if (node.Kind != "literal" || TypeOf(node) != "integer" || !int.TryParse(node.Literal, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var days))
        {
            return null;
        }
        // Adding in long prevents int overflow. Example: epoch day 693595 plus 40000 gives 733595,
        // which is inside DateOnly's range, so it is formatted as yyyy-MM-dd. An offset that falls
        // out of range gives null.
        var absolute = (long)epoch.DayNumber + days;
        return absolute < DateOnly.MinValue.DayNumber || absolute > DateOnly.MaxValue.DayNumber
            ? null
            : DateOnly.FromDayNumber((int)absolute).ToString(IsoDateFormat, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A writing that spells out its own format keeps its format as a name of its own, and
    /// the source-dialect neutralizer of every other profile writes that one format in that
    /// profile's own spelling (CORPUS: queries/TSql/Select/Conversion/DateFormat/DateFormat.sql).
    /// </summary>
    private void NameFormat(ValueFunction descriptor, List<ValueNode> args)
    {
        if (FormatArgument(descriptor) is { } format && format < args.Count)
        {
            args[format] = Named(args[format], FormatPattern(descriptor, args, format));
        }
    }

    private string FormatPattern(ValueFunction descriptor, IReadOnlyList<ValueNode> args, int format)
    {
        var converted = TypeOf(ConvertedOperand(args));
        var node = args[format];
        // A format is only named when the call writes text from a date-typed literal argument.
        // Every other case leaves the argument unnamed.
        if (!WritesText(args) || converted is null || !DateTypes.Contains(converted) || node.Kind != "literal")
        {
            return null;
        }
        // A style code is a number, like every other format, and a pattern is neither number nor date.
        if (format == descriptor.StyleArgument && TypeOf(node) == "integer")
        {
            return StylePattern(node.Literal, converted);
        }
        // A pattern is only named when the culture is absent or given as a text literal.
        return format == descriptor.PatternArgument && TypeOf(node) == "text" && TryReadCulture(descriptor, args, out var culture)
            ? mappings.FormatPattern(node.Literal, culture)
            : null;
    }

    private bool TryReadCulture(ValueFunction descriptor, IReadOnlyList<ValueNode> args, out string culture)
    {
        culture = null;
        // With no culture argument, or one that lies past the end of the argument list, the result
        // is true with a null culture.
        if (descriptor.CultureArgument is not { } index || index >= args.Count)
        {
            return true;
        }
        var node = args[index];
        culture = node.Literal;
        // culture is assigned before the check, so it may hold a non-null value even when the
        // method returns false.
        return node is { Kind: "literal" } && TypeOf(node) == "text";
    }

    /// <summary>
    /// Only some functions write text: one that writes any other type takes a text argument
    /// but never takes its shape from it, so its format argument is whatever it always was.
    /// An absent or unknown first operand is not a number's type, so nothing is excluded.
    /// </summary>
    private bool WritesText(IReadOnlyList<ValueNode> args)
    {
        var type = args.FirstOrDefault(arg => arg.Kind == "type");
        // With no type argument at all, the call is treated as writing text.
        return type is null || IsText(TypeOf(type));
    }

    /// <summary>
    /// NumberStyles.None rejects signs and whitespace. The Date spelling is used only for a date
    /// operand that has one, otherwise the DateTime spelling is used.
    /// </summary>
    private string StylePattern(string code, string formatted) =>
        int.TryParse(code, NumberStyles.None, CultureInfo.InvariantCulture, out var style) && mappings.ConvertStyles.TryGetValue(style, out var styles)
            ? styles.Format
            : null;

    /// <summary>
    /// The operand a conversion reads: the first argument that is not a type.
    /// </summary>
    private static ValueNode ConvertedOperand(IReadOnlyList<ValueNode> args) => args.FirstOrDefault(arg => arg.Kind != "type");

    /// <summary>
    /// An argument named by the function, or by its meaning's own rule, types the result;
    /// otherwise the profile's declared type for the function does.
    /// </summary>
    private string ResultType(string name, ValueFunction descriptor, ValueNode call)
    {
        var index = descriptor.TypeArgument;
        // The index from ArgumentResultTypes overrides the descriptor's TypeArgument. Example: a
        // call named date_add is typed by its argument at index 2.
        if (call.Canonical is { } canonical && ArgumentResultTypes.TryGetValue(canonical, out var argument))
        {
            index = argument;
        }
        if (index is { } shown)
        {
            // An index past the end of the arguments gives null through ElementAtOrDefault, so the
            // call stays untyped.
            return TypeOf(call.Args.ElementAtOrDefault(shown));
        }
        return mappings.FunctionTypes.TryGetValue(name, out var fact) ? NeutralTypeOf(fact.Value) : null;
    }

    private static ValueNode Named(ValueNode node, string canonical) => canonical is null ? node : node.WithCanonical(canonical);

    /// <summary>
    /// The feed names a cast by what it casts to, not by which family of operations the
    /// function is (CORPUS: stored-procedures-and-functions/functions/udf_Cast.sql): a cast
    /// to nvarchar is a TO_VARCHAR whichever group of functions the alias seems to belong
    /// to, and a cast to a type that writes a value from nothing is not convertible at all.
    /// </summary>
    private string CallCanonical(ValueFunction descriptor, IReadOnlyList<ValueNode> args)
    {
        // A call with a format argument present is named format_date only if NameFormat gave the
        // format a canonical name. Otherwise the call gets no canonical name at all.
        if (FormatArgument(descriptor) is { } format && format < args.Count)
        {
            return FormattedCanonical(args[format]);
        }
        return descriptor.Canonical == "cast" && !WritesAsCast(args) ? null : descriptor.Canonical;
    }

    /// <summary>
    /// A text target carries nothing of its own: the parser has written it as a cast not
    /// because the feed needs a name for it but because ANSI SQL has no syntax without one
    /// (CORPUS: queries/TSql/Select/Conversion/CastToVarChar/CastToVarChar.sql), and the other
    /// tsql spellings of the same thing have no name at all (CORPUS: tsql/Functions/Type
    /// Conversion/cast.sql). What the feed knows of a type is that writing a cast to it
    /// succeeded, and a cast to a date type is not a logged conversion either. A typed NULL
    /// is the one operand whose conversion never reads a value, named or not.
    /// </summary>
    private bool WritesAsCast(IReadOnlyList<ValueNode> args)
    {
        if (!WritesText(args))
        {
            return true;
        }
        var converted = ConvertedOperand(args);
        var type = TypeOf(converted);
        // An untyped operand only counts as a cast when it is a literal NULL.
        return type is null ? IsNull(converted) : mappings.UnstyledTextTypes.Contains(type);
    }

    private static bool IsNull(ValueNode node) => node is { Kind: "literal" } && string.Equals(node.Literal, "NULL", StringComparison.OrdinalIgnoreCase);

    private const string IsoDateFormat = "yyyy-MM-dd";

    private static int? FormatArgument(ValueFunction descriptor) => descriptor.StyleArgument ?? descriptor.PatternArgument;

    private static string FormattedCanonical(ValueNode format) => format.Canonical is null ? null : "format_date";

    private static bool IsText(string type) => type is not null && TextTypes.Contains(type);

    private static char DecimalPoint => '.';

    private static NumberStyles ExactNumberStyle => NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;

    /// <summary>
    /// A corpus word the operator's meaning could never reach is an invention of the parser.
    /// The corpus tells the two apart directly (CC: Mining.ValidationHarnessTests.Operands_cover_the_corpus_and_nothing_else).
    /// </summary>
    private ValueOperator OperatorMeaning(string token, IReadOnlyList<string> operandTypes) =>
        token is not null && mappings.ValueOperators.TryGetValue(token, out var meanings)
            ? meanings.FirstOrDefault(meaning => meaning.Arity == operandTypes.Count && Holds(meaning.Domain, operandTypes))
            : null;

    /// <summary>
    /// A domain missing from OperandDomains always holds. Any operand with a null type fails a
    /// checked domain.
    /// </summary>
    private static bool Holds(OperandDomain operands, IReadOnlyList<string> operandTypes) =>
        !OperandDomains.TryGetValue(operands, out var domain) ||
        (operandTypes.All(type => type is not null && domain.Every.Contains(type))
         && operandTypes.Any(type => type is not null && domain.Some.Contains(type)));

    private static string YieldType(OperandDomain domain, IReadOnlyList<string> operandTypes)
    {
        if (DomainYieldTypes.TryGetValue(domain, out var fixedType))
        {
            return fixedType;
        }
        // The widest number type wins. Example: integer with decimal gives decimal, and decimal
        // with float gives float. With no number operand at all the yield is text.
        var numeric = operandTypes.OfType<string>().Where(type => NumberWidths.ContainsKey(type)).MaxBy(type => NumberWidths[type]);
        return numeric ?? "text";
    }

    private ValueNode Typed(ValueNode node, string type)
    {
        // A null type is never stored, so it cannot overwrite a type already recorded for the
        // node.
        if (type is not null)
        {
            types[node] = type;
        }
        return node;
    }

    private string TypeOf(ValueNode node) => node is null ? null : types.GetValueOrDefault(node);

    private string NeutralTypeOf(SqlType type) => mappings.NeutralTypes.GetValueOrDefault(type)?.Name;
}
