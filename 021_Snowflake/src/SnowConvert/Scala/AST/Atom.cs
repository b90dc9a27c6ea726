/*
 * Defines the Scala syntax-tree atoms for literals, operators, local modifiers and val/var
 * keywords, along with the LiteralValue struct that checks and formats literal source text.
 * Callers usually get atoms through implicit conversions: a C# primitive first becomes a
 * LiteralValue holding Scala source text and a LiteralKind, and SclEmit.Instance then builds the
 * atom node from it. Operator atoms look up their text in the OperatorExt table by enum number, so
 * that table and the Operator enum must stay aligned. Each atom class pairs a protected empty
 * constructor with an exported nested Serializer, keyed by the class's uniqueKey constant.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Literal atom whose Kind says how Text is to be read; its Flags add Unfixed, and equality
    /// compares both kind and text.
    /// </summary>
    public class SclLiteralValue : SclAtom, IUnfixedAtom, IAtomWithKind<LiteralKind>
    {
        /// <summary>
        /// Every constructor stores the LiteralKind in the base atom as its int value; the
        /// LiteralValue overloads take both the text and the kind from the struct.
        /// </summary>
        internal SclLiteralValue(string text, LiteralKind kind, ref EmitMetadata md) : base(text, (int) kind, ref md)
        {
        }

        internal SclLiteralValue(string text, LiteralKind kind, ref AtomMetadata md) : base(text, (int) kind, ref md)
        {
        }

        internal SclLiteralValue(LiteralKind kind, ref EmitMetadata md) : base((int) kind, ref md)
        {
        }

        internal SclLiteralValue(LiteralKind kind, ref AtomMetadata md) : base((int) kind, ref md)
        {

        }

        internal SclLiteralValue(LiteralValue value, ref AtomMetadata md) : base(value.Value, (int) value.Kind, ref md)
        {

        }

        internal SclLiteralValue(LiteralValue value, ref EmitMetadata md) : base(value.Value, (int) value.Kind, ref md)
        {

        }

        protected override string DebuggerDisplay => Text;

        /// <summary>
        /// Each primitive conversion below ends up here: the primitive first becomes a
        /// LiteralValue, and SclEmit.Instance turns that into the node.
        /// </summary>
        public static implicit operator SclLiteralValue(LiteralValue value)
        {
            return SclEmit.Instance.LiteralValue(value);
        }

        public static implicit operator SclLiteralValue(int value)
        {
            return (LiteralValue)value;
        }

        public static implicit operator SclLiteralValue(uint value)
        {
            return (LiteralValue)value;
        }

        public static implicit operator SclLiteralValue(long value)
        {
            return (LiteralValue)value;
        }

        public static implicit operator SclLiteralValue(ulong value)
        {
            return (LiteralValue)value;
        }

        public static implicit operator SclLiteralValue(float value)
        {
            return (LiteralValue)value;
        }

        public static implicit operator SclLiteralValue(double value)
        {
            return (LiteralValue)value;
        }

        /// <summary>
        /// Uses LiteralValue's explicit bool cast, which yields lowercase true or false with kind
        /// Boolean.
        /// </summary>
        public static implicit operator SclLiteralValue(bool value)
        {
            return (LiteralValue)value;
        }

        /// <summary>
        /// A string becomes a double-quoted String literal, so abc is emitted with quotes around
        /// it; LiteralValue's checks apply, so a bare quote or a line break throws
        /// ArgumentException.
        /// </summary>
        public static implicit operator SclLiteralValue(string value)
        {
            return (LiteralValue)value;
        }

        public static implicit operator SclLiteralValue(char value)
        {
            return (LiteralValue)value;
        }

        #region Generated Code
        /// <summary>
        /// Backing store for Kind and IntKind; SetKind narrows the incoming int to ushort.
        /// </summary>
        private ushort kind;
        const long uniqueKey = 637610947930466048L;

        [ExcludeFromCodeCoverage]
        protected SclLiteralValue()
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Flag Flags => base.Flags | Flag.Unfixed;

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind => (LiteralKind) kind;

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.LiteralValue;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        /// <summary>
        /// Computed once per type during static initialization and then returned by NodeIndex.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort) value;
            return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Equal only when both kind and text match: 5 and 5L are both Integer but differ in
            // text.
            return other is SclLiteralValue a && a.kind == kind && a.Text == Text;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; CreateObject returns a blank node
        /// through the protected constructor, and Key ties this delegate to the class's uniqueKey.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SclLiteralValue>
        {
            protected override SclLiteralValue CreateObject(SerializerContext ctx) { return new SclLiteralValue(); }
            public override long Key => uniqueKey;
        }
        #endregion
    }

    /// <summary>
    /// Pairs Scala source text, including any quotes and suffixes, with its LiteralKind; it can
    /// only be made through the factory methods and conversions below, which check or format the
    /// text.
    /// </summary>
    public struct LiteralValue
    {
        public readonly string Value;
        internal readonly LiteralKind Kind;

        LiteralValue(string value, LiteralKind kind)
        {
            Value = value;
            Kind = kind;
        }

        /// <summary>
        /// Matches an optional minus and then either decimal digits or 0x/0X hex digits, each with
        /// an optional L or l suffix; in the decimal form underscores may only sit between digits,
        /// so 1_000L and -0xFF match while 1_ and _1 do not.
        /// </summary>
        const string IntegerPattern =
            // Beginning of string ..
            "^(?:" +
                // DECIMAL INTEGERS
                "(?# DECIMAL INTEGER)" +
                "[-]?\\d(?:[\\d_]*\\d)?[Ll]?" +

                "|" +

                // HEX INTEGERS
                "(?# HEX INTEGER)" +
                "[-]?0[xX][\\daAbBcCdDeEfF_]*[\\daAbBcCdDeEfF][Ll]?" +
            ")$";

        /// <summary>
        /// Matches a real that starts with a dot, like .5e-3, or one that starts with digits
        /// followed by a fraction, an exponent or only an F/D suffix, like 1.5, 1e10 or 2f; plain 1
        /// and 1. fail because one of those parts is required.
        /// </summary>
        const string RealPattern = 
            // Beginning of string ..
            "^(?:" +

                // DOT STARTING REAL
                "(?# DOT STARTING REAL)" + 
                "[-]?\\.\\d(?:[\\d_]*\\d)?" +  
                "(?:[eE][+-]?\\d(?:[\\d_]*\\d)?)?[FfDd]?" +

                // OR

                "|" +

                // DIGIT STARTING REAL
                "(?# DIGIT STARTING REAL)" +
                "[-]?\\d(?:[\\d_]*\\d)?" +
                "(?:" +
                    "\\.\\d(?:[\\d_]*\\d)?(?:[eE][+-]?\\d(?:[\\d_]*\\d)?)?[FfDd]?" +
                    "|" +
                    "[eE][+-]?\\d(?:[\\d_]*\\d)?[FfDd]?" +
                    "|" +
                    "[FfDd]" +
                ")" +
            ")$";
            
        /// <summary>
        /// Each regex is built from its pattern on the first Integer or Real call and reused after
        /// that.
        /// </summary>
        static System.Text.RegularExpressions.Regex integerCheck;
        static System.Text.RegularExpressions.Regex realCheck;

        /// <summary>
        /// Inside the triple quotes, quote characters must come in adjacent pairs: the loop skips
        /// each pair and throws ArgumentException at the first unpaired quote. For example a""b
        /// passes, while a"b fails at index 1, and a trailing lone quote fails because no character
        /// follows it.
        /// </summary>
        internal static LiteralValue MultilineString(string value)
        {
            int pos = 0;
            int i;
            int l = value.Length;
            while ((i = value.IndexOf('\"', pos)) >= 0)
            {
                if (l - i > 1)
                {
                    if(value[i + 1] == '\"')
                    {
                        pos = i + 2;
                        continue;
                    }
                }
                throw new System.ArgumentException("Invalid char in string in position " + i);
            }

            // The extra capacity covers the three opening and three closing quote characters.
            return new LiteralValue(new System.Text.StringBuilder(value.Length + 6)
                .Append("\"\"\"")
                .Append(value)
                .Append("\"\"\"")
                .ToString(),
                LiteralKind.MultilineString);
        }

        /// <summary>
        /// Returns the text unchanged with kind Integer when it matches IntegerPattern; otherwise
        /// it throws ArgumentException naming the value. Real below works the same way with
        /// RealPattern.
        /// </summary>
        public static LiteralValue Integer(string value)
        {
            if ((integerCheck ?? (integerCheck = new System.Text.RegularExpressions.Regex(IntegerPattern))).IsMatch(value))
            {
                return new LiteralValue(value, LiteralKind.Integer);
            }

            throw new ArgumentException(string.Format("'{0}' is not a valid Integer literal", value), nameof(value));
        }

        public static LiteralValue Real(string value)
        {
            if((realCheck ?? (realCheck = new System.Text.RegularExpressions.Regex(RealPattern))).IsMatch(value))
            {
                return new LiteralValue(value, LiteralKind.FLoating);
            }

            throw new ArgumentException(string.Format("'{0}' is not a valid Real literal", value), nameof(value));
        }

        /// <summary>
        /// The text is the bare character with no quotes around it; only the Char kind marks it as
        /// a character literal.
        /// </summary>
        public static implicit operator LiteralValue(char value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture), LiteralKind.Char);
        }

        /// <summary>
        /// Invariant culture keeps a minus sign and digits free of local formatting, so -42 is
        /// emitted as -42.
        /// </summary>
        public static implicit operator LiteralValue(int value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture), LiteralKind.Integer);
        }

        public static implicit operator LiteralValue(uint value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture), LiteralKind.Integer);
        }

        /// <summary>
        /// Long and ulong values get an L suffix, so 5 as a long is emitted as 5L, while int and
        /// uint stay unsuffixed.
        /// </summary>
        public static implicit operator LiteralValue(long value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "L", LiteralKind.Integer);
        }

        public static implicit operator LiteralValue(ulong value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "L", LiteralKind.Integer);
        }

        /// <summary>
        /// Invariant culture keeps the decimal separator a dot before D is appended, so 1.5 is
        /// emitted as 1.5D.
        /// </summary>
        public static implicit operator LiteralValue(double value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "D", LiteralKind.FLoating);
        }

        public static implicit operator LiteralValue(float value)
        {
            return new LiteralValue(value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "D", LiteralKind.FLoating);
        }

        /// <summary>
        /// Rejects newline, carriage return and any quote not directly after a backslash, and
        /// throws ArgumentException with the offending index. For example a\"b is accepted and
        /// wrapped in quotes, a"b fails at index 1, and a quote at index 0 always fails.
        /// </summary>
        public static implicit operator LiteralValue(string value)
        {
            int pos = 0;
            int i;
            char[] specialChars = new[] { '\n', '\r', '"' };
            while ((i = value.IndexOfAny(specialChars, pos)) >= 0)
            {
                if (value[i] == '"' && i > 0 && value[i - 1] == '\\')
                {
                    pos = i + 1;
                    continue;
                }
                throw new System.ArgumentException("Invalid char in string in position " + i);
            }

            return new LiteralValue(new System.Text.StringBuilder(value.Length + 2)
                .Append('\"')
                .Append(value)
                .Append('\"')
                .ToString(),
                LiteralKind.String);
        }

        // Since there is no concept of a string literal for boolean in our grammar
        public static explicit operator LiteralValue(bool v)
        {
            // Scala boolean literals are lowercase: "true" or "false".
            return new LiteralValue(v ? "true" : "false", LiteralKind.Boolean);
        }
    }
    /// <summary>
    /// Keyword atom for a local modifier; the cast to Keyword is numeric, so each
    /// SclModifierLocalEnum value is read as the Keyword with the same number.
    /// </summary>
    public class SclLocalModifierKeyword : SclKeyword, IUnfixedAtom
    {
        internal SclLocalModifierKeyword(SclModifierLocalEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SclLocalModifierKeyword(SclModifierLocalEnum kind, ref AtomMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SclLocalModifierKeyword(string text, SclModifierLocalEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator SclLocalModifierKeyword(SclModifierLocalEnum kind)
        {
            return SclEmit.Instance.LocalModifierKeyword(kind);
        }

        #region Generated Code
        const long uniqueKey = 637660082649443156L;


        [ExcludeFromCodeCoverage]
        protected SclLocalModifierKeyword()
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.LocalModifierKeyword;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        static readonly int nodeIndex = GetNodeIndex();
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SclLocalModifierKeyword>
        {
            protected override SclLocalModifierKeyword CreateObject(SerializerContext ctx) { return new SclLocalModifierKeyword(); }
            public override long Key => uniqueKey;
        }

        #endregion
    }
    /// <summary>
    /// Operator atom whose text comes from OperatorExt.ToText by kind; equality checks the kind
    /// alone, so two atoms with the same kind compare equal even when their stored text differs.
    /// </summary>
    public class SclOperator : SclAtom, IAtomWithKind<Operator>
    {
        #region Generated Code
        private ushort kind;
        const long uniqueKey = 637611783476693333L;

        [ExcludeFromCodeCoverage]
        protected SclOperator()
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.Operator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        static readonly int nodeIndex = GetNodeIndex();

        [ExcludeFromCodeCoverage]
        public Operator Kind => (Operator) kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort) value;
            if (!getText) return null;
            return OperatorExt.ToText((Operator) kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            return other is SclOperator a && a.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SclOperator>
        {
            protected override SclOperator CreateObject(SerializerContext ctx) { return new SclOperator(); }
            public override long Key => uniqueKey;
        }

        #endregion

        internal SclOperator(Operator kind, ref EmitMetadata md) : base((int) kind, ref md)
        {
        }

        internal SclOperator(string text, Operator kind, ref AtomMetadata md) : base(text, (int) kind, ref md)
        {
        }

        public static implicit operator SclOperator(Operator operatorName)
        {
            return SclEmit.Instance.Operator(operatorName);
        }
    }
    /// <summary>
    /// Maps each Operator number to its Scala source text by array index.
    /// </summary>
    public static class OperatorExt
    {
        /// <summary>
        /// Index i must hold the text of the Operator numbered i; two entries share + and two share
        /// -, and the last entry is null, so ToText returns null for that operator.
        /// </summary>
        static readonly string[] Values = Check(new[] {
            "||"    ,// 0      LogicalOr               ,
            "^"     ,// 1      BitwiseXor              ,
            "&&"    ,// 2      LogicalAnd              ,
            "=="    ,// 3      Equal                   ,
            "!="    ,// 4      NotEqual                ,
            "==="   ,// 5      ?                       ,
            "=!="   ,// 6      ?                       ,
            "!"     ,// 7      Not                     ,
            "<"     ,// 8      LessThan                ,
            "<="    ,// 9      LessThanOrEqual         ,
            ">"     ,// 10     GreaterThan             ,
            ">="    ,// 11     GreaterThanOrEqual      ,
            ":"     ,// 12     TwoDots                 ,
            "+"     ,// 13     AdditionOperator        ,
            "-"     ,// 14     MinusOperator           ,
            "*"     ,// 15     MultiplyOperator        ,
            "/"     ,// 16     DivisionOperator        ,
            "%"     ,// 17     RemainderOperator       ,
            "+"     ,// 18     PlusOperator            ,
            "-"     ,// 19     NegOperator             ,
            "~"     ,// 20     ApproxOperator          ,
            "="     ,// 21     Assignment              ,
            "+="    ,// 22     AdditionAssign          ,
            "-="    ,// 23     MinusAssign             ,
            "*="    ,// 24     MultiplyAssign          ,
            "/="    ,// 25     DiffAssign              ,
            "%="    ,// 26     RemainderAssign         ,
            "<<="   ,// 27     NestedContextAssign     ,
            ">>="   ,// 28     UpContextAssign         ,
            "<<"    ,// 29     NestedContextOperator   ,
            ">>"    ,// 30     UpContextOperator       ,
            "=>"    ,// 31     Pair                    ,
            "<:"    ,// 32     TypeBoundLower          ,
            ">:"    ,// 33     TypeBoundHigher         ,
            "<%"    ,// 34     ViewBound               ,
            "<-"    ,// 35     ForIteratorAssignment   ,
            null    ,// 36     XmlOpen                 ,
        });

        /// <summary>
        /// Runs during static initialization and requires the array length to equal the largest
        /// Operator value plus one. Adding an enum member without a table entry therefore makes the
        /// first use of OperatorExt fail, with this InvalidOperationException wrapped in a
        /// TypeInitializationException.
        /// </summary>
        static string[] Check(string[] values)
        {
            if (values.Length != Enum.GetValues(typeof(Operator)).Cast<int>().Max() + 1)
            {
                throw new InvalidOperationException("Operator is not consistent.");
            }

            return values;
        }

        public static string ToText(this Operator p)
        {
            // Has no range check, so a value outside the table throws IndexOutOfRangeException.
            return Values[(int)p];
        }
    }

    /// <summary>
    /// The SclPlusOrMinus value is cast numerically to Operator, so it is read as the Operator with
    /// the same number and takes that operator's text.
    /// </summary>
    public class SclPlusOrMinusOperator : SclOperator, IUnfixedAtom
    {
        internal SclPlusOrMinusOperator(SclPlusOrMinus kind, ref EmitMetadata md) : base((Operator)kind, ref md)
        {
        }

        internal SclPlusOrMinusOperator(string text, SclPlusOrMinus kind, ref AtomMetadata md) : base(text, (Operator)kind, ref md)
        {
        }

        public static implicit operator SclPlusOrMinusOperator(SclPlusOrMinus kind)
        {
            return SclEmit.Instance.PlusOrMinusOperator(kind);
        }

        #region Generated Code
        const long uniqueKey = 637653024610792997L;


        [ExcludeFromCodeCoverage]
        protected SclPlusOrMinusOperator()
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.PlusOrMinusOperator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        static readonly int nodeIndex = GetNodeIndex();
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SclPlusOrMinusOperator>
        {
            protected override SclPlusOrMinusOperator CreateObject(SerializerContext ctx) { return new SclPlusOrMinusOperator(); }
            public override long Key => uniqueKey;
        }

        #endregion
    }
    /// <summary>
    /// Keyword atom for val or var that implements IUnfixedAtom; instances come from
    /// SclEmit.Instance through the implicit conversion.
    /// </summary>
    public class SclValOrVar : SclKeyword, IUnfixedAtom
    {
        /// <summary>
        /// The cast to Keyword relies on SclVanorbeZoum values equalling the matching Keyword
        /// numbers.
        /// </summary>
        internal SclValOrVar(SclVanorbeZoum kind, ref EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SclValOrVar(SclVanorbeZoum kind, ref AtomMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SclValOrVar(string text, SclVanorbeZoum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator SclValOrVar(SclVanorbeZoum kind)
        {
            return SclEmit.Instance.ValOrVar(kind);
        }

        #region Generated Code
        const long uniqueKey = 637654928057434077L;


        [ExcludeFromCodeCoverage]
        protected SclValOrVar()
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.ValOrVar;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        static readonly int nodeIndex = GetNodeIndex();
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SclValOrVar>
        {
            protected override SclValOrVar CreateObject(SerializerContext ctx) { return new SclValOrVar(); }
            public override long Key => uniqueKey;
        }

        #endregion
    }
}
