using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Parses literal XQuery/XPath expressions in the supported subset: absolute
    /// ({@code /a/b}) or context-relative ({@code d}, {@code .}, {@code ./e/f})
    /// paths, namespace-less element steps with optional numeric index predicates,
    /// optional numeric attribute-value predicates such as {@code [@status=1]},
    /// optionally wrapped in {@code data(...)} or terminated by {@code text()}.
    /// Blank predicates, named/namespace-prefixed predicates, and other unsupported
    /// embedded XPath functions return {@code null}.
    /// </summary>
    public static class TSqlXmlPathParser
    {
        private const string DataFunctionPrefix = "data(";
        private const string TextNodeStep = "text()";
        private const string ContextItemStep = ".";
        private const string ContextPrefix = "./";

        /// <summary>
        /// Whether a string literal looks like a path attempt at all — it is not
        /// blank, has no whitespace unless parenthesized, and starts like a path
        /// expression. Literals that look like paths but do not parse indicate an
        /// intended-but-unsupported path.
        /// </summary>
        public static bool IsPathAttempt(string literalText)
        {
            string text = Unquote(literalText);
            if (text.Length == 0)
            {
                return false;
            }

            foreach (var character in text)
            {
                // Whitespace is allowed only when the whole literal starts with '(', so "a b" is
                // not a path attempt but "(a b)" is.
                if (char.IsWhiteSpace(character) && text[0] != '(')
                {
                    return false;
                }
            }

            // A leading '@' counts as an attempt, so a bare attribute literal is treated as an
            // intended path.
            return text[0] == '(' || text[0] == '.' || text[0] == '/' || text[0] == '@' || IsNameStart(text[0]);
        }

        /// <summary>
        /// Whether a path literal starts at the document root or context item.
        /// </summary>
        public static bool StartsAtRootOrContext(string literalText)
        {
            // Leading parentheses are skipped, so "(/a)[1]" and "(./b)" count as rooted.
            var text = Unquote(literalText).TrimStart('(').TrimStart();
            return text.Length > 0 && (text[0] == '.' || text[0] == '/');
        }

        /// <summary>
        /// Parses a literal path expression, or returns {@code null} when its structure is not
        /// in the supported subset.
        /// </summary>
        public static TSqlXmlPath Parse(string literalText)
        {
            return ParseExpression(Unquote(literalText));
        }

        /// <summary>
        /// Whether a parsed path is just a bare {@code @attribute} with no element steps.
        /// </summary>
        public static bool IsBareAttributeOnlyPath(TSqlXmlPath path)
        {
            return path.AttributeName != null && path.Steps.Count == 0;
        }

        /// <summary>
        /// Whether a literal is an indexed {@code text()} terminator, such as
        /// {@code text()[n]} or {@code (./text())[n]}, reporting its zero-based
        /// text-node index.
        /// </summary>
        public static bool TryParseContextTextNode(string literalText, out int textIndex)
        {
            bool parsed = TryParseContextTextNodePosition(Unquote(literalText), out var oneBasedIndex);
            // Example: text()[3] gives one-based 3 and index 2; on failure the default 1 still
            // gives index 0.
            textIndex = oneBasedIndex - 1;
            return parsed;
        }

        /// <summary>
        /// The one-based index of an indexed {@code text()} terminator, either
        /// written on the step itself or on a parenthesized step.
        /// </summary>
        private static bool TryParseContextTextNodePosition(string expression, out int oneBasedIndex)
        {
            oneBasedIndex = 1;
            if (!expression.StartsWith("(", StringComparison.Ordinal))
            {
                return TryParseTextStepWithPredicate(expression, out oneBasedIndex);
            }

            // The last ')' is taken, so text() inside the parentheses does not end the group
            // early.
            int closingIndex = expression.LastIndexOf(')');
            if (closingIndex < 0)
            {
                return false;
            }

            var step = expression.Substring(1, closingIndex - 1).Trim();
            var predicate = expression.Substring(closingIndex + 1).Trim();
            // With no outer predicate the index must sit on the step itself, as in (text()[2]).
            if (predicate.Length == 0)
            {
                return TryParseTextStepWithPredicate(step, out oneBasedIndex);
            }

            // With an outer predicate the inner step must be a bare text(), so (text()[1])[2] is
            // rejected.
            return TryParsePredicate(predicate, out oneBasedIndex) && IsTextStep(step);
        }

        /// <summary>
        /// A {@code text()} step, optionally after {@code ./}, followed by a
        /// numeric index predicate.
        /// </summary>
        private static bool TryParseTextStepWithPredicate(string step, out int oneBasedIndex)
        {
            oneBasedIndex = 1;
            var text = StripContextPrefix(step);
            // Only an exact lowercase text() prefix matches; comparison is ordinal.
            if (!text.StartsWith(TextNodeStep, StringComparison.Ordinal))
            {
                return false;
            }

            return TryParsePredicate(text.Substring(TextNodeStep.Length).Trim(), out oneBasedIndex);
        }

        private static bool IsTextStep(string step)
        {
            return StripContextPrefix(step).Equals(TextNodeStep, StringComparison.Ordinal);
        }

        private static string StripContextPrefix(string step)
        {
            var text = step.Trim();
            return text.StartsWith(ContextPrefix, StringComparison.Ordinal)
                ? text.Substring(ContextPrefix.Length).TrimStart()
                : text;
        }

        /// <summary>
        /// Whether a string is a plain element name.
        /// </summary>
        public static bool IsElementName(string candidate)
        {
            return IsName(candidate);
        }

        /// <summary>
        /// The raw text of a literal path argument with its quotes stripped.
        /// </summary>
        public static string UnquotePath(string literalText)
        {
            return Unquote(literalText);
        }

        private static TSqlXmlPath ParseExpression(string text)
        {
            var expression = text.Trim();
            // data(...) is unwrapped recursively, so nested data(data(x)) also reduces to x.
            if (expression.StartsWith(DataFunctionPrefix, StringComparison.Ordinal) && expression.EndsWith(")", StringComparison.Ordinal))
            {
                return ParseExpression(expression.Substring(DataFunctionPrefix.Length, expression.Length - DataFunctionPrefix.Length - 1));
            }

            int? outerInstance = null;
            var body = expression;
            if (expression.StartsWith("(", StringComparison.Ordinal))
            {
                // The last ')' closes the group, so inner parentheses such as text() stay in the
                // body.
                int closingIndex = expression.LastIndexOf(')');
                if (closingIndex < 0)
                {
                    return null;
                }

                body = expression.Substring(1, closingIndex - 1).Trim();
                var suffix = expression.Substring(closingIndex + 1).Trim();
                if (suffix.Length > 0)
                {
                    // Any non-empty suffix after the group must be a numeric [n] predicate,
                    // otherwise the path is rejected.
                    if (!TryParsePredicate(suffix, out var index))
                    {
                        return null;
                    }

                    outerInstance = index;
                }
            }

            // Remaining parentheses can only be a /text() terminal; any other embedded function
            // fails in ParseTextNodeTerminatedBody.
            if (body.Contains('(') || body.Contains(')'))
            {
                // With no outer [n], a text() body defaults to instance 1, so TextSequenceIndex
                // becomes 0.
                return ParseTextNodeTerminatedBody(body, outerInstance ?? 1);
            }

            return ApplyOuterInstance(ParseRelative(body, false), outerInstance);
        }

        /// <summary>
        /// Overlays the {@code [n]} of a parenthesized expression onto a parsed
        /// path, or returns {@code null} when it cannot be applied, such as when
        /// the last step already carries a predicate.
        /// </summary>
        private static TSqlXmlPath ApplyOuterInstance(TSqlXmlPath path, int? outerInstance)
        {
            // A null path passes through unchanged so parse failures propagate.
            if (path == null || !outerInstance.HasValue)
            {
                return path;
            }

            if (path.HasTextTerminal)
            {
                // Parenthesized text terminator: the {@code [n]} selects the
                // n-th text row.
                path.TextSequenceIndex = outerInstance.Value - 1;
                return path;
            }

            if (path.AttributeName != null)
            {
                path.AttributeSequenceIndex = outerInstance.Value - 1;
                return path;
            }

            var steps = path.StepsToEmit();
            if (steps.Count == 0)
            {
                if (path.IsAbsolute && path.Steps.Count > 0)
                {
                    // Absolute path whose ONLY step is the root marker: the
                    // explicit instance goes on the root marker's step.
                    path.Steps[0].Instance = outerInstance.Value - 1;
                    path.Steps[0].HasExplicitPredicate = true;
                    return path;
                }

                return null;
            }

            // An outer [n] cannot stack on a last step that already has an index or attribute
            // predicate; an unpredicated step has Instance 0.
            if (steps[steps.Count - 1].Instance != 0 || steps[steps.Count - 1].HasExplicitPredicate || steps[steps.Count - 1].HasAttributeValuePredicate)
            {
                return null;
            }

            if (steps.Count > 1)
            {
                // Multi-step path with an instance selector: the explicit
                // instance selects the LAST step's element sequence index.
                path.ElementSequenceIndex = outerInstance.Value - 1;
                return path;
            }

            // A single emitted step takes the instance directly, as in (/a)[2] giving a step a
            // with Instance 1.
            steps[steps.Count - 1].Instance = outerInstance.Value - 1;
            steps[steps.Count - 1].HasExplicitPredicate = true;
            return path;
        }

        /// <summary>
        /// Parses a parenthesized body ending in {@code /text()}, such as
        /// {@code (/e/text())[n]}, applying the outer instance to its text terminal.
        /// </summary>
        private static TSqlXmlPath ParseTextNodeTerminatedBody(string body, int outerInstance)
        {
            const string suffix = "/text()";
            if (!body.EndsWith(suffix, StringComparison.Ordinal))
            {
                return null;
            }

            // Example: "(/e/text())[2]" gives body "/e/text()", parsed as /e with a text terminal
            // and TextSequenceIndex 1.
            return ApplyOuterInstance(ParseRelative(body.Substring(0, body.Length - suffix.Length), true), outerInstance);
        }

        private static TSqlXmlPath ParseRelative(string body, bool hasTextTerminal)
        {
            if (body.Length == 0)
            {
                return null;
            }

            if (body.Equals(ContextItemStep, StringComparison.Ordinal))
            {
                // A bare '.' before /text() is rejected; alone it is the context item with no
                // steps.
                return hasTextTerminal ? null : new TSqlXmlPath(new List<TSqlXmlPathStep>(), false, null, true);
            }

            if (!hasTextTerminal && body.StartsWith("//", StringComparison.Ordinal))
            {
                var name = body.Substring(2);
                // //name supports only a single plain name step; further slashes, predicates,
                // attributes or calls reject it.
                return name.IndexOfAny(new[] { '/', '[', '@', '(' }) >= 0 || !IsName(name)
                    ? null
                    : new TSqlXmlPath(new List<TSqlXmlPathStep> { new TSqlXmlPathStep(name, 0, false, null, 0) }, true, null, false, false, true);
            }

            bool isAbsolute = body[0] == '/';
            // A leading '/' leaves an empty first segment, skipped via start = 1; any other empty
            // segment, as in a//b or a trailing '/', fails.
            var segments = body.Split('/');
            int start = isAbsolute ? 1 : 0;
            var steps = new List<TSqlXmlPathStep>();
            string attributeName = null;
            for (int index = start; index < segments.Length; index++)
            {
                var segment = segments[index].Trim();
                if (segment.Length == 0)
                {
                    return null;
                }

                bool isLastSegment = index == segments.Length - 1;
                if (segment[0] == '@')
                {
                    // An attribute is accepted only as the final segment, and its stored name
                    // keeps the leading '@'.
                    if (!isLastSegment || !IsName(segment.Substring(1)))
                    {
                        return null;
                    }

                    attributeName = segment;
                }
                else
                {
                    if (!TryParseElementStep(segment, out var step))
                    {
                        return null;
                    }

                    steps.Add(step);
                }
            }

            if (hasTextTerminal)
            {
                // A text() terminal needs at least one element step and no attribute.
                if (attributeName != null || steps.Count == 0)
                {
                    return null;
                }
            }

            // Relative paths get no root-marker step, so Steps[0] is the first element in that
            // case.
            if (steps.Count == 0 && attributeName == null)
            {
                return null;
            }

            return new TSqlXmlPath(steps, isAbsolute, attributeName, false, hasTextTerminal);
        }

        private static bool TryParseElementStep(string segment, out TSqlXmlPathStep step)
        {
            step = new TSqlXmlPathStep(string.Empty, 0, false, null, 0);
            var bracketIndex = segment.IndexOf('[');
            if (bracketIndex < 0)
            {
                if (!IsName(segment))
                {
                    return false;
                }

                step = new TSqlXmlPathStep(segment, 0, false, null, 0);
                return true;
            }

            var element = segment.Substring(0, bracketIndex);
            if (!IsName(element))
            {
                return false;
            }

            var predicate = segment.Substring(bracketIndex);
            if (TryParsePredicate(predicate, out var instance))
            {
                // Index predicates are one-based in XPath and stored zero-based: a[3] becomes
                // Instance 2 with an explicit predicate.
                step = new TSqlXmlPathStep(element, instance - 1, true, null, 0);
                return true;
            }

            if (TryParseAttributeValuePredicate(predicate, out var attributeName, out var attributeValue))
            {
                step = new TSqlXmlPathStep(element, 0, false, attributeName, attributeValue);
                return true;
            }

            return false;
        }

        private static bool TryParseAttributeValuePredicate(string predicate, out string attributeName, out int attributeValue)
        {
            attributeName = null;
            attributeValue = 0;
            if (predicate.Length < 3 || predicate[0] != '[' || predicate[predicate.Length - 1] != ']')
            {
                return false;
            }

            var content = predicate.Substring(1, predicate.Length - 2);
            var equalIndex = content.IndexOf('=');
            if (equalIndex < 0)
            {
                return false;
            }

            var left = content.Substring(0, equalIndex).Trim();
            // The left side must be @ followed by a plain name; prefixed names such as @ns:x are
            // rejected.
            if (left.Length < 2 || left[0] != '@' || !IsName(left.Substring(1)))
            {
                return false;
            }

            var right = content.Substring(equalIndex + 1).Trim();
            if (right.Length == 0)
            {
                return false;
            }

            // Only unsigned ASCII digits are accepted, so signs, decimals and quoted strings fail.
            foreach (var character in right)
            {
                if (!char.IsAsciiDigit(character))
                {
                    return false;
                }
            }

            // Digit strings too large for int fail here instead of overflowing.
            if (!int.TryParse(right, NumberStyles.None, CultureInfo.InvariantCulture, out attributeValue))
            {
                return false;
            }

            attributeName = left;
            return true;
        }

        private static bool TryParsePredicate(string predicate, out int oneBasedInstance)
        {
            oneBasedInstance = 1;
            if (predicate.Length < 3 || predicate[0] != '[' || predicate[predicate.Length - 1] != ']')
            {
                return false;
            }

            var content = predicate.Substring(1, predicate.Length - 2).Trim();
            // An empty [] has no digits to reject, but int.TryParse then fails on the empty
            // content.
            foreach (var character in content)
            {
                if (!char.IsAsciiDigit(character))
                {
                    return false;
                }
            }

            if (!int.TryParse(content, NumberStyles.None, CultureInfo.InvariantCulture, out oneBasedInstance))
            {
                return false;
            }

            // [0] parses as a number but is rejected, since instances are one-based.
            return oneBasedInstance >= 1;
        }

        private static string Unquote(string literalText)
        {
            var text = literalText.Trim();
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
            {
                // Outer single quotes are removed and doubled '' are unescaped to one quote, as in
                // SQL string literals.
                text = text.Substring(1, text.Length - 2).Replace("''", "'");
            }

            return text.Trim();
        }

        private static bool IsName(string candidate)
        {
            if (candidate.Length == 0 || !IsNameStart(candidate[0]))
            {
                return false;
            }

            foreach (var character in candidate)
            {
                // Only ASCII letters, digits, '_', '-' and '.' are allowed, so a ':' namespace
                // prefix makes the name invalid.
                if (!char.IsAsciiLetterOrDigit(character) && character != '_' && character != '-' && character != '.')
                {
                    return false;
                }
            }

            return true;
        }

        private static bool IsNameStart(char character)
        {
            return char.IsAsciiLetter(character) || character == '_';
        }
    }
}
