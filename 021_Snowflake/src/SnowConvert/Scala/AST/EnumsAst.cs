/*
 * Defines the token and classification enums for a Scala syntax tree. Operator, Punctuator,
 * LiteralKind and Keyword list the base kinds. The narrower enums take their numeric values from
 * those members, so a base value cast to a narrower enum lands on the matching member.
 * SclPrecedence ranks binary-operator levels from Min to Max.
 */
using System;

namespace Snowflake.SnowConvert.Scala.AST
{
    public enum Operator
    {
        Or, Xor, And,
        Equal, NotEqual, TripleEqual, TripleNotEqual, Not,
        LessThan, LtEqual, GreaterThan, GtEqual, Match,
        Add, Subtract, Multiply, Divide, Remainder, Positive, Negative, BitNot,
        Assign, AssignAdd, AssignSubstract, AssignMultiple, AssignDivide, AssignReminder,
        AssignLShift, AssignRShift,
        LeftShift, RightShift,
        RightArrow, UpperType, LowerType, ViewType, LeftArrow,
        Custom
    }

    public enum Punctuator
    {
        Lbrace, Rbrace, Lpar, Rpar, Lbracket, Rbracket, Dot, Colon, Comma,
        Semicolon, NewLineParse, Numsign, At, Vertical, Underscore, TripleDoubleQuote,
        NewLine
    }

    public enum LiteralKind
    {
        Boolean, Char, Double, FLoating, Integer, Long, MultilineString, Null, String, Symbol, InterpolationId
    }

    public enum Keyword
    {
        Abstract, Case, Catch, Class, Def, Do, Else, Extends, False, Final, Finally, For, ForSome,
        If, Implicit, Import, Lazy, Macro, Match, New, Null, Object, Override, Package, Private, Protected,
        Return, Sealed, Super, This, Throw, Trait, Try, True, Type, Val, Var, While, With, Yield
    }

    /// <summary>
    /// Abstract takes Keyword.Abstract, the first Keyword member, so its value is 0 and
    /// default(SclModifierLocalEnum) is Abstract.
    /// </summary>
    public enum SclModifierLocalEnum
    {
        Abstract = Keyword.Abstract,
        Final = Keyword.Final,
        Sealed = Keyword.Sealed,
        Implicit = Keyword.Implicit,
        Lazy = Keyword.Lazy
    }

    public enum SclVanorbeZoum
    {
        Val = Keyword.Val,
        Var = Keyword.Var
    }

    public enum SclImplicitOrLazyEnum
    {
        Implicit = Keyword.Implicit,
        Lazy = Keyword.Lazy
    }

    public enum SclPlusOrMinus
    {
        Plus = Operator.Add,
        Minus = Operator.Subtract
    }

    /// <summary>
    /// Members keep their Punctuator values: Punctuator.Semicolon cast to Semi gives
    /// Semi.Semicolon, while any other Punctuator gives an unnamed Semi value.
    /// </summary>
    public enum Semi
    {
        Semicolon = Punctuator.Semicolon,
        NewLineParse = Punctuator.NewLineParse,
        NewLine = Punctuator.NewLine
    }

    public enum SclPrecedence
    {
        Min,
        Or,
        Xor,
        And,
        Equality,
        /// <summary>
        /// Shift is an alias with the same value as Relational, so the two rank equally, and Match
        /// gets Relational plus one.
        /// </summary>
        Relational, Shift = Relational,
        Match,
        Additive,
        Multiplicative,
        Max,
    }
}
