/*
 * Maps the JavaScript AST enums Operator, Keyword, Punctuator and AccessorKind to the source text
 * they print as. Each ToText extension method wraps the matching GetText overload, so callers can
 * write kind.ToText() or call EnumValues.ToText directly, as JSAccessorKind.SetKind does. Every
 * GetText is a stateless switch. Any value without a case, including an integer cast to the enum,
 * throws InvalidOperationException instead of returning null.
 */
namespace Zenletia.JavaScript.AST
{
    internal static class EnumValues
    {
        /// <summary>
        /// Extension forms let callers write kind.ToText(). The C# overload is picked from the
        /// enum's static type, so every call goes to the GetText for that enum.
        /// </summary>
        public static string ToText(this AccessorKind ak) => GetText(ak);
        public static string ToText(this Keyword kw) => GetText(kw);
        public static string ToText(this Operator op) => GetText(op);
        public static string ToText(this Punctuator pt) => GetText(pt);

        /// <summary>
        /// The text is not one-to-one: Minus and Negative both give "-", and Plus and Positive both
        /// give "+". The returned string alone cannot tell which Operator produced it.
        /// </summary>
        internal static string GetText(Operator kind)
        {
            switch (kind)
            {
                case Operator.PlusAssign    : return "+=";
                case Operator.MinusAssign   : return "-=";
                case Operator.MultAssign    : return "*=";
                case Operator.DivAssign     : return "/=";
                case Operator.ModAssign     : return "%=";
                case Operator.BAndAssign    : return "&=";
                case Operator.BOrAssign     : return "|=";
                case Operator.BXorAssign    : return "^=";
                case Operator.LShiftAssign  : return "<<=";
                case Operator.RShiftAssign  : return ">>=";
                // RUShiftAssign here and Rightushift below are the unsigned right-shift forms
                // ">>>=" and ">>>", separate from the signed ">>=" and ">>".
                case Operator.RUShiftAssign : return ">>>=";
                case Operator.Assign        : return "=";
                // Conditional gives only the "?". The ":" that completes a conditional expression
                // is the separate Colon value.
                case Operator.Conditional   : return "?";
                case Operator.Colon         : return ":";
                case Operator.BitOr         : return "|";
                case Operator.BitAnd        : return "&";
                case Operator.BitXor        : return "^";
                case Operator.And           : return "&&";
                case Operator.Or            : return "||";
                // In and InstanceOf spell the same words as Keyword.In and Keyword.InstanceOf. The
                // two enums are mapped independently.
                case Operator.In            : return "in";
                case Operator.InstanceOf    : return "instanceof";
                case Operator.GreatherThan  : return ">";
                case Operator.GtEquals      : return ">=";
                case Operator.LessThan      : return "<";
                case Operator.LtEquals      : return "<=";
                case Operator.EqualsOp      : return "==";
                case Operator.NotEquals     : return "!=";
                case Operator.ExactEquals   : return "===";
                case Operator.NotExactEquals: return "!==";
                case Operator.Multiply      : return "*";
                case Operator.Divide        : return "/";
                case Operator.Modulus       : return "%";
                case Operator.Inc           : return "++";
                case Operator.Dec           : return "--";
                case Operator.Not           : return "!";
                case Operator.Dot           : return ".";
                case Operator.Comma         : return ",";
                case Operator.Minus         : return "-";
                case Operator.Plus          : return "+";
                case Operator.BitNot        : return "~";
                case Operator.Leftshift     : return "<<";
                case Operator.Rightshift    : return ">>";
                case Operator.Rightushift   : return ">>>";
                // Lindex and Rindex return the same brackets as Punctuator.Lbracket and
                // Punctuator.Rbracket.
                case Operator.Lindex        : return "[";
                case Operator.Rindex        : return "]";
                case Operator.Negative      : return "-";
                case Operator.Positive      : return "+";
                // Arrow is the "=>" of arrow functions, and Spread is the "..." used for spread
                // and rest syntax.
                case Operator.Arrow         : return "=>";
                case Operator.Spread        : return "...";
                default                     : throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// Only Get and Set have text; any other AccessorKind value throws.
        /// </summary>
        internal static string GetText(AccessorKind kind)
        {
            switch (kind)
            {
                case AccessorKind.Get             : return "get";
                case AccessorKind.Set             : return "set";
                default                           : throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// Keywords come back in their lowercase JavaScript spelling. The list includes words
        /// reserved only in some contexts, such as async, let, of, static and yield.
        /// </summary>
        internal static string GetText(Keyword kind)
        {
            switch (kind)
            {
                case Keyword.Async               : return "async";
                case Keyword.Break               : return "break";
                case Keyword.Case                : return "case";
                case Keyword.Catch               : return "catch";
                case Keyword.Class               : return "class";
                case Keyword.Continue            : return "continue";
                case Keyword.Const               : return "const";
                case Keyword.Debugger            : return "debugger";
                case Keyword.Default             : return "default";
                case Keyword.Delete              : return "delete";
                case Keyword.Do                  : return "do";
                case Keyword.Else                : return "else";
                case Keyword.Extends             : return "extends";
                case Keyword.Finally             : return "finally";
                case Keyword.For                 : return "for";
                case Keyword.Function            : return "function";
                case Keyword.If                  : return "if";
                case Keyword.In                  : return "in";
                case Keyword.InstanceOf          : return "instanceof";
                case Keyword.Let                 : return "let";
                case Keyword.New                 : return "new";
                case Keyword.Of                  : return "of";
                case Keyword.Return              : return "return";
                case Keyword.Static              : return "static";
                case Keyword.Super               : return "super";
                case Keyword.Switch              : return "switch";
                case Keyword.This                : return "this";
                case Keyword.Throw               : return "throw";
                case Keyword.Try                 : return "try";
                case Keyword.Typeof              : return "typeof";
                case Keyword.Var                 : return "var";
                case Keyword.Void                : return "void";
                case Keyword.While               : return "while";
                case Keyword.With                : return "with";
                case Keyword.Yield               : return "yield";
                default                          : throw new System.InvalidOperationException();
            }
        }

        /// <summary>
        /// Quote characters and "${" are included here alongside the brackets and separators.
        /// </summary>
        internal static string GetText(Punctuator kind)
        {
            switch (kind)
            {
                case Punctuator.Lbrace           : return "{";
                case Punctuator.Rbrace           : return "}";
                case Punctuator.Lbracket         : return "[";
                case Punctuator.Rbracket         : return "]";
                case Punctuator.Lpar             : return "(";
                case Punctuator.Rpar             : return ")";
                case Punctuator.Semicolon        : return ";";
                case Punctuator.Comma            : return ",";
                case Punctuator.Colon            : return ":";
                case Punctuator.SingleQuote      : return "'";
                // The result is a one-character string holding a double quote; the backslash is
                // only C# escaping.
                case Punctuator.DoubleQuote      : return "\"";
                case Punctuator.BackTick         : return "`";
                // "${" is the two-character sequence that opens a substitution inside a template
                // literal delimited by BackTick.
                case Punctuator.IpValueStart     : return "${";
                case Punctuator.Asterisk         : return "*";
                default                          : throw new System.InvalidOperationException();
            }
        }
    }
}
