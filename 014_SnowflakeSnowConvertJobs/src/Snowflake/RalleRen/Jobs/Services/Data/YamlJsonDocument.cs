/*
 * Parses YAML text with YamlDotNet and turns the first document into a Newtonsoft JToken tree by
 * recursive descent from Read through ToJson: mappings become JObject, sequences JArray and
 * scalars JValue. A scalar with an explicit tag is converted strictly by ReadTaggedBool,
 * ReadTaggedInteger or ReadTaggedFloat, which throw YamlException when the text does not fit the
 * tag. Untagged quoted or block scalars stay strings. Plain ones are tried in order as null, true,
 * false, integer and float before falling back to a string. Integers that fit in 64 bits become
 * long values and larger ones BigInteger values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Numerics;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using YamlDotNet.Core;
using YamlDotNet.RepresentationModel;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Reads YAML as a Newtonsoft.Json.Linq.JToken tree for use with JSONPath.
///
/// Scalars resolve with the YAML 1.1 core schema; dates are strings.
/// </summary>
internal static partial class YamlJsonDocument
{
    /// <summary>
    /// ToTaggedValue compares the full tag URI against these five and rejects any other tag with a
    /// YamlException.
    /// </summary>
    private const string StrTag = "tag:yaml.org,2002:str";
    private const string NullTag = "tag:yaml.org,2002:null";
    private const string BoolTag = "tag:yaml.org,2002:bool";
    private const string IntTag = "tag:yaml.org,2002:int";
    private const string FloatTag = "tag:yaml.org,2002:float";

    /// <summary>Read a YAML document; an empty document (or comment-only file) yields null.</summary>
    internal static JToken? Read(string content)
    {
        var stream = new YamlStream();
        using (var reader = new StringReader(content))
        {
            // Load parses the whole stream up front, so a syntax error anywhere, even in a later
            // document, surfaces here as a YamlException.
            stream.Load(reader);
        }

        // Only the first document is converted and later documents are dropped; empty or
        // comment-only input has no documents and yields null.
        return stream.Documents.Count == 0 ? null : ToJson(stream.Documents[0].RootNode);
    }

    private static JToken ToJson(YamlNode node) =>
        node switch
        {
            YamlMappingNode mapping => ToObject(mapping),
            YamlSequenceNode sequence => new JArray(sequence.Children.Select(ToJson)),
            YamlScalarNode scalar => ToValue(scalar),
            _ => throw new YamlException(node.Start, node.End, $"Unsupported YAML node '{node.NodeType}'."),
        };

    private static JObject ToObject(YamlMappingNode mapping)
    {
        var result = new JObject();
        foreach (var (keyNode, valueNode) in mapping.Children)
        {
            // A null or non-scalar key, such as a sequence used as a key, cannot become a JSON
            // property name, so it is rejected with its position.
            if (keyNode is not YamlScalarNode key || key.Value is null)
            {
                throw new YamlException(keyNode.Start, keyNode.End, "Mapping keys must be scalars.");
            }

            // Assigning through the indexer replaces an existing property, so with a duplicated
            // key the later value wins.
            result[key.Value] = ToJson(valueNode);
        }

        return result;
    }

    /// <summary>Convert a scalar following the YAML 1.1 core schema. Dates remain strings.</summary>
    private static JValue ToValue(YamlScalarNode scalar)
    {
        // A missing value becomes empty text, which the plain path maps to null, so "key:" with
        // nothing after it reads as null.
        var text = scalar.Value ?? string.Empty;

        // An explicit tag decides the type outright.
        if (!scalar.Tag.IsEmpty)
        {
            // The tag check comes first, so !!str true stays the string "true" and !!int "12"
            // becomes 12 even though it is quoted.
            return ToTaggedValue(scalar, text);
        }

        // Quoted, literal and folded scalars are never resolved, so "true", '42' and block text
        // stay strings.
        if (scalar.Style != ScalarStyle.Plain)
        {
            return new JValue(text);
        }

        // These sets use the default case-sensitive comparer, so only the listed spellings match;
        // tRUE or nULL end up as strings.
        if (NullValues.Contains(text))
        {
            return JValue.CreateNull();
        }

        if (TrueValues.Contains(text))
        {
            return new JValue(true);
        }

        if (FalseValues.Contains(text))
        {
            return new JValue(false);
        }

        // The integer regex admits no dot and the float regex requires one; text such as 09, 1e5
        // or 1:30 matches neither and stays a string.
        return TryReadInteger(text, out JValue? integer) ? integer
            : TryReadFloat(text, out var number) ? number
            : new JValue(text);
    }

    /// <summary>
    /// Unlike the plain path, tagged text that cannot be read as its type is an error rather than a
    /// string; !!null yields null whatever the text.
    /// </summary>
    private static JValue ToTaggedValue(YamlScalarNode scalar, string text) =>
        scalar.Tag.Value switch
        {
            StrTag => new JValue(text),
            NullTag => JValue.CreateNull(),
            BoolTag => ReadTaggedBool(text) ?? throw new YamlException(
                scalar.Start,
                scalar.End,
                $"'{text}' is not a valid value for tag '{scalar.Tag.Value}'."),
            IntTag => ReadTaggedInteger(text) ?? throw new YamlException(
                scalar.Start,
                scalar.End,
                $"'{text}' is not a valid value for tag '{scalar.Tag.Value}'."),
            FloatTag => ReadTaggedFloat(text) ?? throw new YamlException(
                scalar.Start,
                scalar.End,
                $"'{text}' is not a valid value for tag '{scalar.Tag.Value}'."),
            _ => throw new YamlException(
                scalar.Start,
                scalar.End,
                $"Unsupported YAML tag '{scalar.Tag.Value}'."),
        };

    private static JValue? ReadTaggedBool(string text)
    {
        // Lowercasing first lets tagged booleans use any casing, so !!bool YeS is true, while
        // plain scalars accept only the forms CaseForms builds.
        var normalized = text.ToLowerInvariant();
        if (TrueAliases.Contains(normalized))
        {
            return new JValue(true);
        }

        return FalseAliases.Contains(normalized) ? new JValue(false) : null;
    }

    /// <summary>
    /// Every case form explicitly resolved as bool by YAML 1.1 related parsers.
    /// </summary>
    private static HashSet<string> CaseForms(IEnumerable<string> aliases) =>
        aliases.SelectMany(alias => new[]
        {
            alias, char.ToUpperInvariant(alias[0]) + alias[1..], alias.ToUpperInvariant(),
        }).ToHashSet();

    /// <summary>
    /// Read a plain YAML 1.1 integer, keeping it exact beyond 64 bits.
    /// </summary>
    private static bool TryReadInteger(string text, [NotNullWhen(true)] out JValue? value)
    {
        value = null;
        if (!TryReadInteger(text, out BigInteger integer))
        {
            return false;
        }

        // 9223372036854775807 fits and becomes a long, while 9223372036854775808 exceeds
        // long.MaxValue and is kept as an exact BigInteger.
        value = integer >= long.MinValue && integer <= long.MaxValue ? new JValue((long)integer) : new JValue(integer);
        return true;
    }

    private static JValue? ReadTaggedInteger(string text)
    {
        // Underscores are dropped first, so 1_000 reads as 1000; text made only of underscores
        // ends up empty and is rejected.
        var core = text.Replace("_", string.Empty);
        if (core.Length == 0)
        {
            return null;
        }

        // Only a leading minus flips the sign; the sign character is removed so the prefix checks
        // see the digits, e.g. -0x10 gives 16, then -16.
        var sign = core[0] == '-' ? -1 : 1;
        if (core[0] is '+' or '-')
        {
            core = core[1..];
        }

        // Prefixes are matched ordinally in lowercase: 0b binary, 0x hex, then any other leading 0
        // is octal over the whole text, so 017 and 0o17 both give 15 because ParsePythonInt strips
        // 0o. A colon selects base 60, anything else decimal.
        BigInteger? magnitude =
            core == "0" ? BigInteger.Zero :
            core.StartsWith("0b", StringComparison.Ordinal) ? ParsePythonInt(core[2..], 2) :
            core.StartsWith("0x", StringComparison.Ordinal) ? ParsePythonInt(core[2..], 16) :
            core.StartsWith('0') ? ParsePythonInt(core, 8) :
            core.Contains(':') ? ParseSexagesimal(core) :
            ParsePythonInt(core, 10);

        if (magnitude is not { } digits)
        {
            return null;
        }

        digits *= sign;
        return digits >= long.MinValue && digits <= long.MaxValue ? new JValue((long)digits) : new JValue(digits);
    }

    /// <summary>
    /// Read a base-60 integer, for example 1:30 == 90
    /// </summary>
    private static BigInteger? ParseSexagesimal(string digits)
    {
        var value = BigInteger.Zero;
        foreach (var place in digits.Split(':'))
        {
            if (ParsePythonInt(place, 10) is not { } digit)
            {
                return null;
            }

            // Each colon-separated place is read as decimal and shifted in by 60, so 1:2:3 gives
            // ((1*60)+2)*60+3 = 3723; an empty place, as in 1::2, fails the whole value.
            value = (value * 60) + digit;
        }

        return value;
    }

    private static BigInteger? ParsePythonInt(string text, int radix)
    {
        // Surrounding whitespace is ignored and an optional sign is honored, then a prefix
        // matching the base (0b, 0o, 0x, any case) is skipped; a bare sign or prefix leaves
        // nothing and returns null.
        var value = text.Trim();
        var isNegative = value.StartsWith('-');
        if (value.StartsWith('+') || isNegative)
        {
            value = value[1..];
        }

        string? prefix = radix switch { 2 => "0b", 8 => "0o", 16 => "0x", _ => null };
        if (prefix is not null && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            value = value[2..];
        }

        if (value.Length == 0)
        {
            return null;
        }

        var parsed = BigInteger.Zero;
        foreach (var ch in value)
        {
            // ASCII hex letters map to 10–15 and other characters to their Unicode decimal digit
            // value or -1, so the radix check rejects a in base 10 or 8 in base 8, while non-ASCII
            // decimal digits count as 0–9; ff in base 16 gives 255.
            var digit = char.IsAsciiHexDigit(ch) ? Convert.ToInt32(ch.ToString(), 16) : CharUnicodeInfo.GetDecimalDigitValue(ch);
            if (digit < 0 || digit >= radix)
            {
                return null;
            }

            parsed = (parsed * radix) + digit;
        }

        return isNegative ? -parsed : parsed;
    }

    private static JValue? ReadTaggedFloat(string text)
    {
        // Underscores are stripped and the text trimmed, then read with the invariant culture so
        // the dot is always the decimal separator.
        var core = text.Replace("_", string.Empty).Trim();
        // Infinite results are rejected, so 1e400, which overflows to infinity, and infinity or
        // NaN values never pass for !!float.
        return double.TryParse(
                       core,
                       NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                       CultureInfo.InvariantCulture,
                       out var number) &&
                   double.IsFinite(number)
            ? new JValue(number)
            : null;
    }

    /// <summary>
    /// Read a plain YAML 1.1 float, either:
    /// A float, a number: [-+]?[0-9][0-9_]*\.[0-9_]*([eE][-+][0-9]+)?
    /// The leading zeros can be omitted when the float starts with a dot: \.[0-9_]+([eE][-+][0-9]+)?
    /// </summary>
    private static bool TryReadFloat(string text, [NotNullWhen(true)] out JValue? value)
    {
        value = null;
        // FloatPattern requires a decimal point and an explicitly signed exponent: 1.5e+3 gives
        // 1500 and .5 gives 0.5, while 1e5 or 1.5e3 stay strings.
        if (!FloatPattern().IsMatch(text) ||
            !double.TryParse(
                text.Replace("_", string.Empty),
                NumberStyles.Float,
                CultureInfo.InvariantCulture,
                out var number))
        {
            return false;
        }

        value = new JValue(number);
        return true;
    }

    /// <summary>Read a plain scalar as a YAML 1.1 integer.</summary>
    private static bool TryReadInteger(string text, out BigInteger value)
    {
        value = BigInteger.Zero;
        // The hex, bin and oct groups capture nothing; they only mark which alternative matched,
        // and each alternative fills the shared digits group.
        var match = IntegerPattern().Match(text);
        if (!match.Success)
        {
            return false;
        }

        var digits = match.Groups["digits"].Value.Replace("_", string.Empty);
        // With no marker the decimal alternative matched; a lone 0 lands there because the octal
        // branch needs a digit after the 0.
        var radix = match.Groups["hex"].Success ? 16 :
            match.Groups["bin"].Success ? 2 :
            match.Groups["oct"].Success ? 8 :
            10;

        foreach (var digit in digits)
        {
            // Reading each digit as hex works for every radix because the regex already limited
            // digits to the base, so 0x1F gives 31 and 017 gives 1*8+7 = 15.
            value = (value * radix) + Convert.ToInt32(digit.ToString(), 16);
        }

        if (match.Groups["sign"].Value == "-")
        {
            value = -value;
        }

        return true;
    }

    /// <summary>
    /// Base 60 is not part of this pattern, so only a !!int tag reads 1:30 as 90.
    /// </summary>
    [GeneratedRegex(@"^(?<sign>[-+]?)(?:0b(?<bin>)(?<digits>[01_]+)|0x(?<hex>)(?<digits>[0-9a-fA-F_]+)|0(?<oct>)(?<digits>[0-7_]+)|(?<digits>0|[1-9][0-9_]*))$")]
    private static partial Regex IntegerPattern();

    [GeneratedRegex(@"^(?:[-+]?[0-9][0-9_]*\.[0-9_]*(?:[eE][-+][0-9]+)?|\.[0-9_]+(?:[eE][-+][0-9]+)?)$")]
    private static partial Regex FloatPattern();

    /// <summary>
    /// YAML 1.1 true/false aliases.
    /// </summary>
    private static readonly HashSet<string> TrueAliases = new() { "yes", "true", "on" };
    /// <summary>
    /// Static initializers run in declaration order, so both alias sets must stay above TrueValues
    /// and FalseValues, which are built from them.
    /// </summary>
    private static readonly HashSet<string> FalseAliases = new() { "no", "false", "off" };
    /// <summary>
    /// CaseForms adds the given, capitalized and upper-case spelling of each alias, so yes yields
    /// yes, Yes and YES; each alias must be non-empty because its first character is indexed.
    /// </summary>
    private static readonly HashSet<string> TrueValues = CaseForms(TrueAliases);
    private static readonly HashSet<string> FalseValues = CaseForms(FalseAliases);

    /// <summary>Every case form YAML 1.1 resolves as null; "" is how we spell a bare, empty node.</summary>
    private static readonly HashSet<string> NullValues = new() { string.Empty, "~", "null", "Null", "NULL" };
}
