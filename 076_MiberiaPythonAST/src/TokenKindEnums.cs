/*
 * Defines token kinds for a Python syntax tree: full sets of operators, punctuators and keywords,
 * literal kinds, and narrower enums that each pick out a subset. Each subset enum reuses the
 * numeric values of the matching members in Operator, Punctuator or AllLiteralKind, so an integer
 * cast between a subset and its full set keeps the member name. Every warning disabled here is
 * restored before any type is declared.
 */
#pragma warning disable CS0108 // Hide inherited member
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS3008 // Identifier is not CLS-compliant
#pragma warning disable CS3009 // Base type is not CLS-compliant
#pragma warning restore CS3009 // Base type is not CLS-compliant
#pragma warning restore CS3008 // Identifier is not CLS-compliant
#pragma warning restore CS0219 // Variable is assigned but its value is never used
#pragma warning restore CS0162 // Unreachable code detected
#pragma warning restore CS0108 // Hide inherited member

using System;
using System.Collections.Immutable;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Values run 0 to 4, and StringLiteralKind starts at 5, so the two together fill
    /// AllLiteralKind without overlap.
    /// </summary>
    public enum LiteralKind
    {
        None = 0,
        Boolean = 1,
        Integer = 2,
        Long = 3,
        Real = 4
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// The values do not follow the declared order: MDString is 7 and MSString is 8, as in
    /// AllLiteralKind, so (AllLiteralKind)StringLiteralKind.MSString gives AllLiteralKind.MSString
    /// (8).
    /// </summary>
    public enum StringLiteralKind
    {
        SString = 5,
        DString = 6,
        MSString = 8,
        MDString = 7
    }
}

namespace Miberia.Python.AST
{
    public enum Punctuator
    {
        BackSlash = 0,
        Colon = 1,
        SemiColon = 2,
        Comma = 3,
        Dot = 4,
        Ellipsis = 5,
        Lbrace = 6,
        Lbracket = 7,
        Lpar = 8,
        LQuote = 9,
        NewLine = 10,
        Rbrace = 11,
        Rbracket = 12,
        Rpar = 13
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// Values run from 0 to 42 with no gaps, and the subset enums below copy these numbers; for
    /// example, (Operator)SumOperator.Plus yields Operator.Plus (33). Renumbering a member here
    /// without changing its copies makes such casts land on a different member.
    /// </summary>
    public enum Operator
    {
        And = 0,
        Arrow = 1,
        Assign = 2,
        At = 3,
        AtAssign = 4,
        BtwsAnd = 5,
        BtwsAndAssign = 6,
        BtwsOr = 7,
        BtwsOrAssign = 8,
        BtwsXor = 9,
        BtwsXorAssign = 10,
        DoubleStar = 11,
        DoubleStarAssign = 12,
        Distinct = 13,
        Div = 14,
        DivAssign = 15,
        Eql = 16,
        FDiv = 17,
        FDivAssign = 18,
        GreaterOrEqual = 19,
        GreaterThan = 20,
        In = 21,
        Is = 22,
        IsNot = 23,
        LessOrEqual = 24,
        LessThan = 25,
        Minus = 26,
        MinusAssign = 27,
        Modulo = 28,
        ModuloAssign = 29,
        Not = 30,
        NotIn = 31,
        Or = 32,
        Plus = 33,
        PlusAssign = 34,
        ShiftLeft = 35,
        ShiftLeftAssign = 36,
        ShiftRight = 37,
        ShiftRightAssign = 38,
        Star = 39,
        StarAssign = 40,
        Tilde = 41,
        Walrus = 42
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// The values skip 36, which Operator gives to ShiftLeftAssign.
    /// </summary>
    public enum ShiftOperator
    {
        ShiftLeft = 35,
        ShiftRight = 37
    }
}

namespace Miberia.Python.AST
{
    public enum SumOperator
    {
        Minus = 26,
        Plus = 33
    }
}

namespace Miberia.Python.AST
{
    public enum TermOperator
    {
        At = 3,
        Div = 14,
        FDiv = 17,
        Modulo = 28,
        Star = 39
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// Holds every Operator member whose name ends in Assign; plain Assign (2) and Walrus (42) are
    /// left out.
    /// </summary>
    public enum AssignOperator
    {
        AtAssign = 4,
        BtwsAndAssign = 6,
        BtwsOrAssign = 8,
        BtwsXorAssign = 10,
        DoubleStarAssign = 12,
        DivAssign = 15,
        FDivAssign = 18,
        MinusAssign = 27,
        ModuloAssign = 29,
        PlusAssign = 34,
        ShiftLeftAssign = 36,
        ShiftRightAssign = 38,
        StarAssign = 40
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// The members are not listed in numeric order: Distinct is 13 although it comes after Eql
    /// (16).
    /// </summary>
    public enum CompareOperator
    {
        Eql = 16,
        Distinct = 13,
        GreaterOrEqual = 19,
        GreaterThan = 20,
        In = 21,
        Is = 22,
        IsNot = 23,
        LessOrEqual = 24,
        LessThan = 25,
        NotIn = 31
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// Minus and Plus share their values with SumOperator, so the same number reads as a unary or a
    /// binary operator depending on the enum it is cast to.
    /// </summary>
    public enum FactorOperator
    {
        Minus = 26,
        Plus = 33,
        Tilde = 41
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// Combines the values of LiteralKind (0 to 4) and StringLiteralKind (5 to 8).
    /// </summary>
    public enum AllLiteralKind
    {
        None = 0,
        Boolean = 1,
        Integer = 2,
        Long = 3,
        Real = 4,
        SString = 5,
        DString = 6,
        MDString = 7,
        MSString = 8
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// Same values as Punctuator.Dot (4) and Punctuator.Ellipsis (5).
    /// </summary>
    public enum DotEllipsis
    {
        Dot = 4,
        Ellipsis = 5
    }
}

namespace Miberia.Python.AST
{
    /// <summary>
    /// Numbered on its own: And is 0 here and in Operator, but In is 22 here and 21 in Operator, so
    /// a cast between Keyword and Operator does not keep names.
    /// </summary>
    public enum Keyword
    {
        And = 0,
        As = 1,
        Assert = 2,
        Async = 3,
        Await = 4,
        Break = 5,
        Class = 6,
        Continue = 7,
        Def = 8,
        Del = 9,
        Elif = 10,
        Else = 11,
        Empty = 12,
        Except = 13,
        F = 14,
        False = 15,
        Finally = 16,
        For = 17,
        From = 18,
        Global = 19,
        If = 20,
        Import = 21,
        In = 22,
        Is = 23,
        Lambda = 24,
        Migrationnote = 25,
        None = 26,
        Nonlocal = 27,
        Not = 28,
        Or = 29,
        Pass = 30,
        PegParse = 31,
        R = 32,
        Raise = 33,
        Return = 34,
        True = 35,
        Try = 36,
        U = 37,
        Unsupported = 38,
        While = 39,
        With = 40,
        Yield = 41
    }
}
