/*
 * Turns a Python expression node into a PyLiteralInfo that holds a string literal's value, prefix
 * and quote style. Resolution descends by node type through the expression tree down to an atom,
 * and any node kind that isn't handled yields PyLiteralInfo.Null. Pieces found along the way are
 * merged with PyLiteralInfo.Combine and tagged with how they were joined: as juxtaposed strings,
 * through a format call, or through a + expression when the resolver was built to resolve
 * concatenations. The static helpers use a shared resolver built without concatenation support.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

using Python.AST;
using System.Text.RegularExpressions;

/// <summary>
/// Helper class to resolve the strings inside pyscript source code.
/// This class separates a string literal into two parts: The prefix (if any) and the value.
/// </summary>
public class PyLiteralResolver
{
    public static readonly PyLiteralResolver BasicResolver = new(false);

    public static string Resolve(PyExpr node, bool removeQuotes = true)
    {
        var literalInfo = BasicResolver.Resolve(node);
        // With removeQuotes false, the result is PrefixedLiteralValue instead of the bare value.
        return removeQuotes ? literalInfo.LiteralValue : literalInfo.PrefixedLiteralValue;
    }

    public static string Resolve(PyAtomElem node, bool removeQuotes = true)
    {
        var literalInfo = BasicResolver.Resolve(node);
        return removeQuotes ? literalInfo.LiteralValue : literalInfo.PrefixedLiteralValue;
    }

    public PyLiteralResolver(bool resolveConcatenations = false)
    {
        ResolveConcatenations = resolveConcatenations;
    }

    private bool ResolveConcatenations { get; }

    public PyLiteralInfo Resolve(PyExpr node)
    {
        var literalInfo = node switch
        {
            PyFExprIf n => Resolve(n),
            _ => PyLiteralInfo.Null
        };

        // Adds FStringInterpolation to the combination kind when the resolved literal reports
        // f-string interpolation, and keeps any kinds already set.
        if (literalInfo.HasFStringInterpolation)
        {
            literalInfo.CombinationKind |= PyCombinationKind.FStringInterpolation;
        }

        return literalInfo ?? PyLiteralInfo.Null;
    }

    private PyLiteralInfo Resolve(PyFExprIf node)
    {
        return Resolve(node.FExpr);
    }

    private PyLiteralInfo Resolve(PyFExpr node)
    {
        return node switch
        {
            PyPrimary n => Resolve(n),
            PyBinaryExpr n => Resolve(n),
            _ => PyLiteralInfo.Null
        };
    }

    private PyLiteralInfo Resolve(PyPrimary node)
    {
        return node switch
        {
            PyPrimaryAtomElem n => Resolve(n),
            _ => PyLiteralInfo.Null
        };
    }

    private PyLiteralInfo Resolve(PyBinaryExpr node)
    {
        var literalInfo = PyLiteralInfo.Null;

        if (!ResolveConcatenations)
        {
            return literalInfo;
        }

        // Only + is combined; any other operator leaves Null. Both operands are resolved
        // recursively and merged as a Concatenation.
        if (node.Operator.Text == "+")
        {
            var leftInfo = Resolve(node.LeftExpr);
            var rightInfo = Resolve(node.RightExpr);

            literalInfo = PyLiteralInfo.Combine(leftInfo, rightInfo, PyCombinationKind.Concatenation);
        }

        return literalInfo;
    }

    private PyLiteralInfo Resolve(PyPrimaryAtomElem node)
    {
        var literalInfo = Resolve(node.AtomElem);

        // Each tail is folded into the atom's info in order with kind None. Only a format call
        // adds a kind of its own, and every other tail adds Empty.
        foreach (var tail in node.Tail)
        {
            literalInfo = PyLiteralInfo.Combine(literalInfo, Resolve(tail, node), PyCombinationKind.None);
        }

        return literalInfo;
    }

    private PyLiteralInfo Resolve(PyAtomElem node)
    {
        return node switch
        {
            PyAtomLiteral n => Resolve(n),
            PyAtomStrings n => Resolve(n),
            _ => PyLiteralInfo.Null
        };
    }

    private PyLiteralInfo Resolve(PyTail node, PyPrimary parent)
    {
        return node switch {
            PyTailFuncCall n => Resolve(n, parent),
            _ => PyLiteralInfo.Empty
        };
    }

    private PyLiteralInfo Resolve(PyTailFuncCall node, PyPrimary parent)
    {
        if (node.FuncCall.Name.Text == "format")
        {
            // A format call adds an empty value that carries only the FormatInterpolation kind, so
            // '{}'.format(x) is marked as format-interpolated.
            return new() { LiteralValue = string.Empty, Prefix = string.Empty, Quote = "'", CombinationKind = PyCombinationKind.FormatInterpolation};
        }

        return PyLiteralInfo.Empty;
    }

    private PyLiteralInfo Resolve(PyAtomLiteral node)
    {
        return CreateLiteralInfo(node.Literal.Text);
    }

    private PyLiteralInfo Resolve(PyAtomStrings node)
    {
        var literalInfo = PyLiteralInfo.Empty;

        foreach (var literalString in node.LitStringOptBackSlash)
        {
            // For adjacent strings such as 'a' "b", the result starts from the first piece as
            // resolved. Each later piece is then combined with kind Juxtaposition.
            literalInfo = literalInfo.IsEmpty ? Resolve(literalString) : PyLiteralInfo.Combine(literalInfo, Resolve(literalString), PyCombinationKind.Juxtaposition);
        }

        return literalInfo;
    }

    private PyLiteralInfo Resolve(PyLitStringOptBackSlash node)
    {
        return Resolve(node.LitString);
    }

    private PyLiteralInfo Resolve(PyLitString node)
    {
        return node switch
        {
            PyLitStringLiteral n => Resolve(n),
            PyLiteralSql n => Resolve(n),
            _ => PyLiteralInfo.Null
        };
    }

    private PyLiteralInfo Resolve(PyLitStringLiteral node)
    {
        return CreateLiteralInfo(node.String.Text);
    }

    private PyLiteralInfo Resolve(PyLiteralSql node)
    {
        // SQL literal text is kept as it is, and its quote is fixed to triple double quotes, so no
        // quote stripping is attempted.
        return CreateLiteralInfo(node.SqlUnit.Text, "\"\"\"");
    }

    private PyLiteralInfo CreateLiteralInfo(string literalValue, string quote = null)
    {
        var literalString = RemovePythonPrefix(literalValue, out var prefix);

        // When no quote is passed in, the quote is whichever delimiter RemoveQuotesFromLiteral
        // stripped. For b'''abc''' that gives prefix b, quote ''' and value abc.
        return new()
        {
            LiteralValue = quote != null ? literalString : RemoveQuotesFromLiteral(literalString, out quote),
            Prefix = prefix,
            Quote = quote,
        };
    }

    private string RemoveQuotesFromLiteral(string value, out string quote)
    {
        quote = string.Empty;
        if (value == null)
        {
            return null;
        }
        // Triple quotes are tried before single ones; otherwise '''x''' would lose only one quote
        // on each side. The length check needs room for both delimiters, so '' becomes an empty
        // value, while a lone quote is left untouched and the quote stays empty.
        foreach (var literalQuote in new[] { "'''", "\"\"\"", "'", "\"" })
        {
            if (value.Length >= 2 * literalQuote.Length && value.StartsWith(literalQuote) && value.EndsWith(literalQuote))
            {
                value = value.Substring(literalQuote.Length, value.Length - 2 * literalQuote.Length);
                quote = literalQuote;
                break;
            }
        }

        return value;
    }

    private string RemovePythonPrefix(string literalValue, out string prefix)
    {
        prefix = string.Empty;
        if (string.IsNullOrWhiteSpace(literalValue))
        {
            // Null, empty or blank text is returned unchanged with an empty prefix.
            return literalValue;
        }

        // (['\"]{3}|['\"]{1}) Python delimited are either 3 quotes or 1 quote (prefix must occur before)
        var pythonRegexPattern = @"^([bfru]{1,3})?((['""]{3}|['""]{1})[\s\S]*)";
        // Up to three b/f/r/u letters in any case count as the prefix, e.g. rf"x" gives prefix rf
        // and text "x" with its quotes. If no quote follows, the whole text is returned and the
        // prefix stays empty.
        var regexMatch = Regex.Match(literalValue, pythonRegexPattern, RegexOptions.IgnoreCase);
        if (regexMatch.Success)
        {
            prefix = regexMatch.Groups[1].Value;
            return regexMatch.Groups[2].Value;
        }

        return literalValue;
    }
}
