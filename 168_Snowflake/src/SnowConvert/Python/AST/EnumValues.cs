// Added: 168 uses EnumValues (the text of each Keyword, Operator, Punctuator and literal kind) but does not
// hold it; taken from the twin Python AST (076, Miberia.Python.AST.EnumValues), with the kinds that only
// 168's enums have (match/case, ~, <>, #, |, triple quote, _), the literal kinds and the reverse lookup
// GetOperator that 168's callers use.
using System;
using System.Linq;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Maps the Python token enums and literal kinds to their source text, and the ToText
    /// extensions wrap the GetText switches. KeywordTexts is built from the Keyword switch and
    /// GetOperator inverts the Operator switch by scanning it, so each member of those two enums
    /// needs a case there.
    /// </summary>
    internal static class EnumValues
    {
        /// <summary>
        /// An Operator member without a case throws InvalidOperationException with an empty
        /// message; GetOperator calls this for every member in enum order, so such a gap also
        /// breaks any reverse lookup that reaches it.
        /// </summary>
        internal static string GetText(Operator kind)
        {
            switch (kind)
            {
                case Operator.And:
                    return "and";
                case Operator.Arrow:
                    return "->";
                case Operator.Assign:
                    return "=";
                case Operator.At:
                    return "@";
                case Operator.AtAssign:
                    return "@=";
                case Operator.BtwsAnd:
                    return "&";
                case Operator.BtwsAndAssign:
                    return "&=";
                case Operator.BtwsOr:
                    return "|";
                case Operator.BtwsOrAssign:
                    return "|=";
                case Operator.BtwsXor:
                    return "^";
                case Operator.BtwsXorAssign:
                    return "^=";
                case Operator.DoubleStar:
                    return "**";
                case Operator.DoubleStarAssign:
                    return "**=";
                // Distinct is the "!=" spelling, kept apart from Distinct_LG below:
                // GetOperator("!=") yields Distinct and GetOperator("<>") yields Distinct_LG.
                case Operator.Distinct:
                    return "!=";
                case Operator.Div:
                    return "/";
                case Operator.DivAssign:
                    return "/=";
                case Operator.Eql:
                    return "==";
                case Operator.FDiv:
                    return "//";
                case Operator.FDivAssign:
                    return "//=";
                case Operator.GreaterOrEqual:
                    return ">=";
                case Operator.GreaterThan:
                    return ">";
                // In, Is, Not, And and Or also exist as Keyword members with the same text; the
                // enums are separate, so GetOperator("in") still returns Operator.In.
                case Operator.In:
                    return "in";
                case Operator.Is:
                    return "is";
                // The two-word operators hold exactly one space, and GetOperator matches by
                // ordinal string equality, so "is  not" with two spaces or "IS NOT" finds nothing
                // and throws.
                case Operator.IsNot:
                    return "is not";
                case Operator.LessOrEqual:
                    return "<=";
                case Operator.LessThan:
                    return "<";
                case Operator.Minus:
                    return "-";
                case Operator.MinusAssign:
                    return "-=";
                case Operator.Modulo:
                    return "%";
                case Operator.ModuloAssign:
                    return "%=";
                case Operator.Not:
                    return "not";
                case Operator.NotIn:
                    return "not in";
                case Operator.Or:
                    return "or";
                case Operator.Plus:
                    return "+";
                case Operator.PlusAssign:
                    return "+=";
                case Operator.ShiftLeft:
                    return "<<";
                case Operator.ShiftLeftAssign:
                    return "<<=";
                case Operator.ShiftRight:
                    return ">>";
                case Operator.ShiftRightAssign:
                    return ">>=";
                case Operator.Star:
                    return "*";
                case Operator.StarAssign:
                    return "*=";
                case Operator.Walrus:
                    return ":=";
                // Invert is the unary bitwise complement; Distinct_LG the older spelling of
                // inequality, "<>".
                case Operator.Invert:
                    return "~";
                case Operator.Distinct_LG:
                    return "<>";
                default:
                    throw new InvalidOperationException(string.Empty);
            }
        }
        internal static string GetText(Keyword kind)
        {
            switch (kind)
            {
                case Keyword.And:
                    return "and";
                case Keyword.As:
                    return "as";
                case Keyword.Assert:
                    return "assert";
                case Keyword.Async:
                    return "async";
                case Keyword.Await:
                    return "await";
                case Keyword.Break:
                    return "break";
                case Keyword.Class:
                    return "class";
                case Keyword.Continue:
                    return "continue";
                case Keyword.Def:
                    return "def";
                case Keyword.Del:
                    return "del";
                case Keyword.Elif:
                    return "elif";
                case Keyword.Else:
                    return "else";
                // Empty, Migrationnote and Unsupported all give a single space, so their text
                // cannot tell them apart and KeywordTexts holds " " only once.
                case Keyword.Empty:
                    return " ";
                case Keyword.Except:
                    return "except";
                // False, None and True are capitalized as Python spells them; every other keyword
                // text here is lower case.
                case Keyword.False:
                    return "False";
                case Keyword.Finally:
                    return "finally";
                case Keyword.For:
                    return "for";
                case Keyword.From:
                    return "from";
                case Keyword.Global:
                    return "global";
                case Keyword.If:
                    return "if";
                case Keyword.Import:
                    return "import";
                case Keyword.In:
                    return "in";
                case Keyword.Is:
                    return "is";
                case Keyword.Lambda:
                    return "lambda";
                case Keyword.Migrationnote:
                    return " ";
                case Keyword.Nonlocal:
                    return "nonlocal";
                case Keyword.None:
                    return "None";
                case Keyword.Not:
                    return "not";
                case Keyword.Or:
                    return "or";
                case Keyword.Pass:
                    return "pass";
                // PegParse is the only keyword whose text is a dunder name, and it enters
                // KeywordTexts like the others.
                case Keyword.PegParse:
                    return "__peg_parser__";
                case Keyword.Raise:
                    return "raise";
                case Keyword.Return:
                    return "return";
                case Keyword.True:
                    return "True";
                case Keyword.Try:
                    return "try";
                case Keyword.Unsupported:
                    return " ";
                case Keyword.While:
                    return "while";
                case Keyword.With:
                    return "with";
                case Keyword.Yield:
                    return "yield";
                // case and match are the soft keywords of the match statement.
                case Keyword.Case:
                    return "case";
                case Keyword.Match:
                    return "match";
                default:
                    throw new InvalidOperationException(string.Empty);
            }
        }
        internal static string GetText(Punctuator kind)
        {
            switch (kind)
            {
                // This is one backslash character; the C# literal doubles it only for escaping.
                case Punctuator.BackSlash:
                    return "\\";
                case Punctuator.Colon:
                    return ":";
                case Punctuator.SemiColon:
                    return ";";
                case Punctuator.Comma:
                    return ",";
                case Punctuator.Dot:
                    return ".";
                case Punctuator.Ellipsis:
                    return "...";
                case Punctuator.Lbrace:
                    return "{";
                case Punctuator.Lbracket:
                    return "[";
                case Punctuator.Lpar:
                    return "(";
                // LQuote and TripleDoubleQuote below give the same three-quote text, so the text
                // alone does not show which kind produced it.
                case Punctuator.LQuote:
                    return "\"\"\"";
                case Punctuator.NewLine:
                    // NewLine follows the host platform, "\r\n" on Windows and "\n" elsewhere, so
                    // emitted text differs with the machine that runs it.
                    return Environment.NewLine;
                case Punctuator.Rbrace:
                    return "}";
                case Punctuator.Rbracket:
                    return "]";
                case Punctuator.Rpar:
                    return ")";
                // TripleDoubleQuote is the three-character block string quote, Underscore the
                // wildcard pattern "_".
                case Punctuator.Hash:
                    return "#";
                case Punctuator.Pipe:
                    return "|";
                case Punctuator.TripleDoubleQuote:
                    return "\"\"\"";
                case Punctuator.Underscore:
                    return "_";
                default:
                    // Unlike the other switches, this throws with the default exception message
                    // rather than an empty one.
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// These are extension forms of GetText, so callers can write kind.ToText(); they throw
        /// just as GetText does.
        /// </summary>
        public static string ToText(this Operator op)
        {
            return EnumValues.GetText(op);
        }

        public static string ToText(this Keyword kw)
        {
            return EnumValues.GetText(kw);
        }

        public static string ToText(this Punctuator pt)
        {
            return EnumValues.GetText(pt);
        }

        /// <summary>
        /// Literal kinds: only None fixes its text; the text of the other kinds (which boolean,
        /// which number) is kept on the token, so asking the kind for it throws.
        /// </summary>
        internal static string GetText(LiteralLit kind)
        {
            switch (kind)
            {
                case LiteralLit.None:
                    return "None";
                default:
                    throw new InvalidOperationException(string.Empty);
            }
        }

        /// <summary>
        /// LiteralPattern follows the same rule as LiteralLit: None gives "None", the same text as
        /// Keyword.None, and any other kind throws.
        /// </summary>
        internal static string GetText(LiteralPattern kind)
        {
            switch (kind)
            {
                case LiteralPattern.None:
                    return "None";
                default:
                    throw new InvalidOperationException(string.Empty);
            }
        }

        public static string ToText(this LiteralLit kind)
        {
            return EnumValues.GetText(kind);
        }

        public static string ToText(this LiteralPattern kind)
        {
            return EnumValues.GetText(kind);
        }

        /// <summary>
        /// The texts of the hard keywords. The soft keywords match and case are left out: the parser
        /// (001) takes a word missing from this set as a name, so they can still be identifiers.
        /// </summary>
        internal static readonly System.Collections.Generic.HashSet<string> KeywordTexts = BuildKeywordTexts();

        private static System.Collections.Generic.HashSet<string> BuildKeywordTexts()
        {
            // Walks every Keyword member in enum order; HashSet.Add ignores repeated texts such as
            // the single space, so the set has fewer entries than the enum has members.
            var texts = new System.Collections.Generic.HashSet<string>();
            foreach (Keyword kind in Enum.GetValues(typeof(Keyword)))
            {
                if (kind == Keyword.Match || kind == Keyword.Case) continue;
                // A Keyword member added without a case makes GetText throw here during static
                // initialization, which surfaces as a TypeInitializationException when
                // KeywordTexts is first used.
                texts.Add(GetText(kind));
            }
            return texts;
        }

        /// <summary>
        /// The operator whose text is <paramref name="text"/> (the reverse of GetText); throws
        /// InvalidOperationException when no operator has that text.
        /// </summary>
        internal static Operator GetOperator(string text)
        {
            // This is a linear scan in enum value order that returns the first member whose text
            // equals the argument. No two texts in the Operator switch are equal, so the order
            // never changes which member is found. For example, "//=" matches FDivAssign.
            foreach (Operator kind in Enum.GetValues(typeof(Operator)))
            {
                if (GetText(kind) == text) return kind;
            }
            // Text that matches no operator, such as "=>", ends the loop and becomes the exception
            // message.
            throw new InvalidOperationException(text);
        }
    }
}
