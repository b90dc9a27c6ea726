using System;
using System.Linq;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Describes a Python string literal by prefix, quote and unquoted value. As a record, its equality
/// compares these fields and CombinationKind.
/// </summary>
public record PyLiteralInfo
{
    /// <summary>
    /// No literal.
    /// </summary>
    public static readonly PyLiteralInfo Null = new();

    /// <summary>
    /// Prefix used to indicate the kind of python literal
    /// </summary>
    private readonly string prefix = string.Empty;

    /// <summary>
    /// The literal quotes
    /// </summary>
    private readonly string quote = string.Empty;

    /// <summary>
    /// The value of the literal.
    /// </summary>
    private readonly string? value;

    /// <summary>
    /// Equality is by value. Any instance with all default fields equals Null, and any with an
    /// empty value, no quote, no prefix and no combination kind equals Empty.
    /// </summary>
    public bool IsEmpty => this == Empty;
    private bool IsNull => this == Null;

    /// <summary>
    /// A string literal with the content value quoted. like "\"\"\"value\"\"\"" or "'''value'''" or
    /// '"""value"""' or '"value"' or "'value'", this include the quotes but don't include the
    /// prefixes.
    /// </summary>
    public string? QuotedLiteralValue => LiteralValue is null ? LiteralValue : Quote + LiteralValue + Quote;

    /// <summary>
    /// Gets A string with the content of the literal include the prefixes like "f'{1+1}'" or
    /// "rb'this is the content'". If there is not prefixes no prefix is included.
    /// </summary>
    /// <remarks>
    /// This should be the representation of the python literal
    /// </remarks>
    public string? PrefixedLiteralValue => LiteralValue is null ? LiteralValue : Prefix + Quote + LiteralValue + Quote;

    /// <summary>
    /// Gets the string literal value of the python literal. This is the value without the quotes
    /// and with the interpolation escaped, or null if the literal is invalid
    /// </summary>
    public string? LiteralValue
    {
        get => value;
        // Inside init, value is the incoming argument and this.value is the field.
        init => this.value = value;
    }

    public PyCombinationKind CombinationKind { get; internal set; }

    /// <summary>
    /// Gets whether this literal has a value like "'''value'''" or '"""value"""' or '"value"' or
    /// "'value'" or "rb'value'" or "rb'''value'''" or '"""rvalue"""', this is any literal that can
    /// be translated to a Scala string;
    /// 
    /// Returns false if the literal is invalid.
    /// </summary>
    public bool IsValidLiteral => LiteralValue is not null;

    /// <summary>
    /// Gets a boolean value indicating if the Python literal has the f prefix used in
    /// interpolation. This can be combined with format and concatenation
    /// </summary>
    public bool HasFStringInterpolation => Prefix.ToLowerInvariant().Contains('f');

    /// <summary>
    /// Gets a boolean value indicating if this Python literal is the result of a concatenation.
    /// This can be combined with format and interpolation
    /// </summary>
    public bool HasConcatenation => (CombinationKind & PyCombinationKind.Concatenation) == PyCombinationKind.Concatenation;

    /// <summary>
    /// Gets a boolean value indicating if this Python literal is the result of a format call. This
    /// can be combined with concatenation and interpolation
    /// </summary>
    public bool HasFormatInterpolation => (CombinationKind & PyCombinationKind.FormatInterpolation) == PyCombinationKind.FormatInterpolation;

    /// <summary>
    /// Empty has an empty value but no quote, so Combine with it returns Null.
    /// </summary>
    public static readonly PyLiteralInfo Empty = new()
    {
        LiteralValue = string.Empty,
    };

    public string Prefix
    {
        get => prefix;
        // A null prefix is stored as empty, so Prefix.Contains and Length checks never see null.
        init => prefix = value ?? string.Empty;
    }

    public string Quote
    {
        get => quote;
        init => quote = value ?? string.Empty;
    }

    /// <summary>
    /// Combine two Python Literal Info using the provided combination
    /// </summary>
    public static PyLiteralInfo Combine(PyLiteralInfo left, PyLiteralInfo right, PyCombinationKind combinationKind)
    {
        if (left.IsNull || right.IsNull)
        {
            return Null;
        }
        // A literal without quotes cannot be combined. This also rejects Empty.
        if (left.Quote.Length == 0 || right.Quote.Length == 0)
        {
            return Null;
        }
        // Kinds are ORed, so flags from earlier combinations carry forward into the result.
        return new PyLiteralInfo
        {
            CombinationKind = left.CombinationKind | right.CombinationKind | combinationKind,
            LiteralValue = (left.LiteralValue ?? string.Empty) + (right.LiteralValue ?? string.Empty),
            Quote = CombineQuotes(left, right),
            Prefix = CombinePythonPrefixes(left.Prefix, right.Prefix),
        };
    }

    private static string CombineQuotes(PyLiteralInfo left, PyLiteralInfo right)
    {
        // The longer quote wins, so ''' with " gives '''. Different quotes of the same length,
        // such as ' with ", fall back to """.
        if (left.Quote == right.Quote) return left.Quote;
        if (left.Quote.Length > right.Quote.Length) return left.Quote;
        if (left.Quote.Length < right.Quote.Length) return right.Quote;
        return "\"\"\"";
    }

    private static string CombinePythonPrefixes(
        string prefix1,
        string prefix2)
    {
        if (prefix1.Length == 0 && prefix2.Length == 0)
        {
            return string.Empty;
        }

        // Prefixes are lowercased, reduced to f, r and u, deduplicated and ordered f, r, u. For
        // example "Rb" + "f" gives "fr", and b is dropped.
        char[] prefixes = ['f', 'r', 'u'];

        return new string((prefix1 + prefix2)
            .ToLowerInvariant()
            .Where(c => prefixes.Contains(c))
            .Distinct()
            .OrderBy(c => Array.IndexOf(prefixes, c))
            .ToArray());
    }
}
