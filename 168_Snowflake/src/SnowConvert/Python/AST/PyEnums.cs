/*
 * Enumerations for the Python AST's literal kinds, operators, keywords and punctuators. Operator
 * gives every operator its own bit in a long. The narrower operator enums (assign, binary,
 * compare, factor, shift, sum, term, unary) reuse the Operator value of the same name. A cast
 * between any two of them, or to Operator, therefore keeps the same operator. The literal enums
 * likewise reuse the AllLiteralKind numbers, and DotEllipsis reuses Punctuator numbers.
 */
using System;

namespace Snowflake.SnowConvert.Python.AST;
/// <summary>
/// Union of every literal kind, numbered 0 to 13. LiteralKind, LiteralLit, LiteralPattern and
/// StringLiteralKind each take a subset of these numbers under the same names, so casting to
/// AllLiteralKind keeps the kind.
/// </summary>
public enum AllLiteralKind
    {
        None=0,
        Boolean=1,
        Integer=2,
        Long=3,
        Real=4, 
        ComplexNumber=5, 
        SString=6,
        DString=7,
        MDString=8,
        MSString=9,
        SByte=10,
        DByte=11,
        MDByte=12,
        MSByte=13
    }
/// <summary>
/// Each value equals the Operator flag of the same name. For example, PlusAssign is 17179869184,
/// which is 1 &lt;&lt; 34, the same as Operator.PlusAssign.
/// </summary>
public enum AssignOperator : long
    {
        AtAssign = 16,
        BtwsAndAssign = 64,
        BtwsOrAssign = 256,
        BtwsXorAssign = 1024,
        DoubleStarAssign = 4096,
        DivAssign = 32768,
        FDivAssign = 262144,
        MinusAssign = 134217728,
        ModuloAssign = 536870912,
        PlusAssign = 17179869184,
        ShiftLeftAssign = 68719476736,
        ShiftRightAssign = 274877906944,
        StarAssign = 1099511627776,
    }
    /// <summary>
    /// Covers the logical, comparison, bitwise, shift and arithmetic operators, with values equal
    /// to the Operator flags. For example, Plus is 8589934592, which is 1 &lt;&lt; 33, so
    /// (Operator)BinaryOperator.Plus is Operator.Plus.
    /// </summary>
    public enum BinaryOperator : long
    {
        Or = 4294967296,
        And = 1,
        Eql = 65536,
        Distinct = 8192,
        Distinct_LG=8796093022208,
        GreaterOrEqual = 524288,
        GreaterThan = 1048576,
        In = 2097152,
        Is = 4194304,
        IsNot = 8388608,
        LessOrEqual = 16777216,
        LessThan = 33554432,
        NotIn = 2147483648,
        BtwsOr = 128,
        BtwsXor = 512,
        BtwsAnd = 32,
        ShiftRight = 137438953472,
        ShiftLeft = 34359738368,
        Plus = 8589934592,
        Minus = 67108864,
        Star = 549755813888,
        Div = 16384,
        FDiv = 131072,
        Modulo = 268435456,
        At = 8,
        DoubleStar = 2048
    }
    /// <summary>
    /// The comparison subset of BinaryOperator with identical numbers, so a CompareOperator casts
    /// straight to a BinaryOperator or to an Operator.
    /// </summary>
    public enum CompareOperator : long
    {
        Eql = 65536,
        Distinct = 8192,
        Distinct_LG=8796093022208,
        GreaterOrEqual = 524288,
        GreaterThan = 1048576,
        In = 2097152,
        Is = 4194304,
        IsNot = 8388608,
        LessOrEqual = 16777216,
        LessThan = 33554432,
        NotIn = 2147483648
    }
    /// <summary>
    /// Bound to Punctuator values, so a cast to Punctuator gives Dot (3) or Ellipsis (4).
    /// </summary>
    public enum DotEllipsis
    {
        Dot = Punctuator.Dot, 
        Ellipsis = Punctuator.Ellipsis
}
    /// <summary>
    /// Unary arithmetic signs; Invert is 1 &lt;&lt; 41, matching Operator.Invert.
    /// </summary>
    public enum FactorOperator : long
    {
        Plus = 8589934592,
        Minus = 67108864,
        Invert = 2199023255552,
    }
    /// <summary>
    /// List of keywords based as defined in the PEG file
    ///
    ///#### Token Literals
    ///KEYWORDS
    /// ;
    /// </summary>
    public enum Keyword
    {
        /// <summary>
        /// These members have no explicit values, so C# numbers them from 0 in declaration order.
        /// Inserting or reordering a member shifts the number of every member after it.
        /// </summary>
        And,
        As,
        Assert,
        Async,
        Await,
        Break,
        Case,
        Class,
        Continue,
        Def,
        Del,
        Elif,
        Else,
        Empty,
        Except,
        False,
        Finally,
        For,
        From,
        Global,
        If,
        Import,
        In,
        Is,
        Lambda,
        Match,
        Migrationnote,
        None,
        Nonlocal,
        Not,
        Or,
        Pass,
        PegParse,
        Raise,
        Return,
        True,
        Try,
        Unsupported,
        While,
        With,
        Yield,
    }
    /// <summary>
    /// Numbers match AllLiteralKind, so a cast between the two keeps Boolean, Integer, Long, Real
    /// or None.
    /// </summary>
    public enum LiteralKind
    {
        Boolean = 1,
        Integer = 2, 
        Long = 3,
        None = 0,
        Real = 4
    }
    public enum LiteralLit
    {
        Boolean = 1,
        None = 0,
    }
    /// <summary>
    /// Adds ComplexNumber (5) to the LiteralKind values, still matching AllLiteralKind.
    /// </summary>
    public enum LiteralPattern
    {
        Boolean = 1,
        Integer = 2, 
        Long = 3,
        None = 0, 
        Real = 4,
        ComplexNumber = 5,
    }
    /// <summary>
    /// List of operators based as defined in the PEG file
    ///
    ///#### Token Literals
    ///OPERATORS
    /// ;
    /// </summary>
    [Flags]
    public enum Operator : long
    {
        /// <summary>
        /// Each member is a distinct single bit, from bit 0 for And up to bit 43 for Distinct_LG.
        /// Because of this, values can be combined with | into sets; for example, Plus | Minus is
        /// 8589934592 + 67108864.
        /// </summary>
        And = 0x00000001,
        Arrow = 0x00000002,
        Assign = 0x00000004,
        At = 0x00000008,
        AtAssign = 0x00000010,
        BtwsAnd = 0x0000000020,
        BtwsAndAssign = 0x0000000040,
        BtwsOr = 0x00000000080,
        BtwsOrAssign = 0x000000000100,
        BtwsXor = 0x000000000200,
        BtwsXorAssign = 0x000000000400,
        DoubleStar = 0x000000000800,
        DoubleStarAssign = 0x000000001000,
        Distinct=0x000000002000,
        Div=0x000000004000,
        DivAssign=0x000000008000,
        Eql = 0x000000010000,
        FDiv=0x000000020000,
        FDivAssign=0x000000040000,
        GreaterOrEqual=0x000000080000,
        GreaterThan=0x000000100000,
        In=0x000000200000,
        Is=0x000000400000,
        IsNot=0x000000800000,
        LessOrEqual=0x000001000000,
        LessThan=0x000002000000,
        Minus=0x000004000000,
        MinusAssign=0x000008000000,
        Modulo=0x000010000000,
        ModuloAssign=0x000020000000,
        /// <summary>
        /// Not is bit 30. Of the narrower enums, only UnaryOperator carries it.
        /// </summary>
        Not=0x40000000,
        NotIn=0x80000000,
        Or=0x00000001_00000000,
        Plus=8589934592,
        PlusAssign=0x00000004_00000000,
        ShiftLeft=0x00000008_00000000,
        ShiftLeftAssign=0x00000010_00000000,
        ShiftRight=0x00000020_00000000,
        ShiftRightAssign=0x00000040_00000000,
        Star=0x00000080_00000000,
        StarAssign=0x00000100_00000000,
        Invert=0x00000200_00000000,
        /// <summary>
        /// Walrus, Arrow and Assign appear in none of the narrower operator enums.
        /// </summary>
        Walrus=0x00000400_00000000,
        Distinct_LG=0x00000800_00000000
    }
    /// <summary>
    /// Numbered 0x00 to 0x11 in declaration order. DotEllipsis depends on Dot staying 0x03 and
    /// Ellipsis staying 0x04.
    /// </summary>
    public enum Punctuator
    {
        BackSlash = 0x00,
        Colon = 0x01,
        Comma = 0x02,
        Dot = 0x03,
        Ellipsis = 0x04,
        Hash = 0x05,
        Lbrace = 0x06,
        Lbracket = 0x07,
        Lpar = 0x08,
        LQuote = 0x09,
        NewLine = 0x0A,
        Pipe = 0x0B,
        Rbrace = 0x0C,
        Rbracket = 0x0D,
        Rpar = 0x0E,
        SemiColon = 0x0F,
        TripleDoubleQuote = 0x10,
        Underscore = 0x11,
    }
    /// <summary>
    /// Shift bits 35 and 37, equal to the Operator and BinaryOperator members of the same name.
    /// </summary>
    public enum ShiftOperator : long
    {
        ShiftLeft = 34359738368,
        ShiftRight = 137438953472,
    }
    /// <summary>
    /// String kinds 6 to 9, matching AllLiteralKind; the byte-string kinds 10 to 13 are not
    /// included.
    /// </summary>
    public enum StringLiteralKind
    {
        SString = 6,
        DString = 7,
        MSString = 9, 
        MDString = 8
    }
    /// <summary>
    /// Additive operators with the same bits as Operator.Minus and Operator.Plus.
    /// </summary>
    public enum SumOperator : long
    {
        Minus = 67108864,
        Plus = 8589934592
    }
    /// <summary>
    /// Multiplicative operators. Each value equals the BinaryOperator and Operator member of the
    /// same name.
    /// </summary>
    public enum TermOperator : long
    {
        At = 8,
        Div = 16384,
        FDiv = 131072,
        Modulo = 268435456,
        Star = 549755813888,
    }
    /// <summary>
    /// Besides the factor signs, this includes Not (1 &lt;&lt; 30) and DoubleStar (2048), using the
    /// same bits as in Operator.
    /// </summary>
    public enum UnaryOperator : long
    {
        Minus = 67108864,
        Plus = 8589934592,
        Invert = 2199023255552,
        Not = 1073741824,
        DoubleStar = 2048        
    }
