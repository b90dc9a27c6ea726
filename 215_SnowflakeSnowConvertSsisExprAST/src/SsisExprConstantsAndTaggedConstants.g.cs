using System;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.SsisExpr.AST;
/// <summary>
/// Numeric type ids for every node kind. Compounds take 0 through LastCompoundValue (29), leaves 30
/// through _LastLeafValue (36), and abstract kinds 37 through _LastValue (43); range checks depend
/// on this ordering.
/// </summary>
[ExcludeFromCodeCoverage]
public class SsisExprConstants
{
    internal const Int32 _Assignment = 0;
    internal const Int32 _Plus = 1;
    internal const Int32 _Minus = 2;
    internal const Int32 _Multiply = 3;
    internal const Int32 _Div = 4;
    internal const Int32 _Or = 5;
    internal const Int32 _And = 6;
    internal const Int32 _GreaterThan = 7;
    internal const Int32 _LessThan = 8;
    internal const Int32 _GreaterEqualThan = 9;
    internal const Int32 _LessEqualThan = 10;
    internal const Int32 _EqualsThan = 11;
    internal const Int32 _NotEqualToThan = 12;
    internal const Int32 _Modulus = 13;
    internal const Int32 _Call = 14;
    internal const Int32 _Cast = 15;
    internal const Int32 _ConditionalExpr = 16;
    internal const Int32 _DottedAccess = 17;
    internal const Int32 _IdAccess = 18;
    internal const Int32 _LiteralExpr = 19;
    internal const Int32 _Negative = 20;
    internal const Int32 _NestedExpr = 21;
    internal const Int32 _Not = 22;
    internal const Int32 _Positive = 23;
    internal const Int32 _QualifiedAccess = 24;
    internal const Int32 _SingleTypeCastSection = 25;
    internal const Int32 _TypeCastLengthCodePrecSection = 26;
    internal const Int32 _TypeCastLengthSection = 27;
    internal const Int32 _VariableAccess = 28;
    internal const Int32 _Prog = 29;
    /// <summary>
    /// Inclusive upper bound of compound ids; a new compound kind must be placed at or below it,
    /// and the leaf ids after it shifted.
    /// </summary>
    internal const Int32 LastCompoundValue = 29;
    internal const Int32 _Comma = 30;
    internal const Int32 _Ident = 31;
    internal const Int32 _IdentMultipleLines = 32;
    internal const Int32 _Keyword = 33;
    internal const Int32 _LiteralValue = 34;
    internal const Int32 _Operator = 35;
    internal const Int32 _Punctuator = 36;
    /// <summary>
    /// Inclusive upper bound of leaf ids; leaves follow the compounds with no gap.
    /// </summary>
    internal const Int32 _LastLeafValue = 36;
    internal const Int32 _BaseTypeCastTypeSection = 37;
    internal const Int32 _BinaryOperation1 = 38;
    internal const Int32 _BinaryOperation = 39;
    internal const Int32 _Expression = 40;
    internal const Int32 _IdentifierAccess = 41;
    internal const Int32 _Atom = 42;
    internal const Int32 _Compound = 43;
    /// <summary>
    /// Highest id in use; sizes any table indexed by type id, which needs 44 entries.
    /// </summary>
    internal const Int32 _LastValue = 43;
    /// <summary>
    /// Public readonly copies of the internal constants; their values are read at run time, so they
    /// cannot be used where a compile-time constant is required.
    /// </summary>
    public static readonly Int32 Assignment                   = SsisExprConstants._Assignment;
    public static readonly Int32 Plus                         = SsisExprConstants._Plus;
    public static readonly Int32 Minus                        = SsisExprConstants._Minus;
    public static readonly Int32 Multiply                     = SsisExprConstants._Multiply;
    public static readonly Int32 Div                          = SsisExprConstants._Div;
    public static readonly Int32 Or                           = SsisExprConstants._Or;
    public static readonly Int32 And                          = SsisExprConstants._And;
    public static readonly Int32 GreaterThan                  = SsisExprConstants._GreaterThan;
    public static readonly Int32 LessThan                     = SsisExprConstants._LessThan;
    public static readonly Int32 GreaterEqualThan             = SsisExprConstants._GreaterEqualThan;
    public static readonly Int32 LessEqualThan                = SsisExprConstants._LessEqualThan;
    public static readonly Int32 EqualsThan                   = SsisExprConstants._EqualsThan;
    public static readonly Int32 NotEqualToThan               = SsisExprConstants._NotEqualToThan;
    public static readonly Int32 Modulus                      = SsisExprConstants._Modulus;
    public static readonly Int32 Call                         = SsisExprConstants._Call;
    public static readonly Int32 Cast                         = SsisExprConstants._Cast;
    public static readonly Int32 ConditionalExpr              = SsisExprConstants._ConditionalExpr;
    public static readonly Int32 DottedAccess                 = SsisExprConstants._DottedAccess;
    public static readonly Int32 IdAccess                     = SsisExprConstants._IdAccess;
    public static readonly Int32 LiteralExpr                  = SsisExprConstants._LiteralExpr;
    public static readonly Int32 Negative                     = SsisExprConstants._Negative;
    public static readonly Int32 NestedExpr                   = SsisExprConstants._NestedExpr;
    public static readonly Int32 Not                          = SsisExprConstants._Not;
    public static readonly Int32 Positive                     = SsisExprConstants._Positive;
    public static readonly Int32 QualifiedAccess              = SsisExprConstants._QualifiedAccess;
    public static readonly Int32 SingleTypeCastSection        = SsisExprConstants._SingleTypeCastSection;
    public static readonly Int32 TypeCastLengthCodePrecSection = SsisExprConstants._TypeCastLengthCodePrecSection;
    public static readonly Int32 TypeCastLengthSection        = SsisExprConstants._TypeCastLengthSection;
    public static readonly Int32 VariableAccess               = SsisExprConstants._VariableAccess;
    /// <summary>
    /// Same value that SsisExprProg.AstType and its Builder.TypeId return.
    /// </summary>
    public static readonly Int32 Prog                         = SsisExprConstants._Prog;
    public static readonly Int32 Comma                        = SsisExprConstants._Comma;
    public static readonly Int32 Ident                        = SsisExprConstants._Ident;
    public static readonly Int32 IdentMultipleLines           = SsisExprConstants._IdentMultipleLines;
    public static readonly Int32 Keyword                      = SsisExprConstants._Keyword;
    public static readonly Int32 LiteralValue                 = SsisExprConstants._LiteralValue;
    public static readonly Int32 Operator                     = SsisExprConstants._Operator;
    public static readonly Int32 Punctuator                   = SsisExprConstants._Punctuator;
    public static readonly Int32 BaseTypeCastTypeSection      = SsisExprConstants._BaseTypeCastTypeSection;
    public static readonly Int32 BinaryOperation1             = SsisExprConstants._BinaryOperation1;
    public static readonly Int32 BinaryOperation              = SsisExprConstants._BinaryOperation;
    public static readonly Int32 Expression                   = SsisExprConstants._Expression;
    public static readonly Int32 IdentifierAccess             = SsisExprConstants._IdentifierAccess;
    public static readonly Int32 Atom                         = SsisExprConstants._Atom;
    public static readonly Int32 Compound                     = SsisExprConstants._Compound;
}
/// <summary>
/// Type ids combined with an extent tag through a bitwise OR.
/// </summary>
[ExcludeFromCodeCoverage]
public class SsisExprTaggedConstants
{
    /// <summary>
    /// The mask is 0, so every tagged id is equal to its plain id (for example, Prog is 0 | 29 =
    /// 29).
    /// </summary>
    private const Int32 ExtentMask = 0;
    public static readonly Int32 Assignment                   = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Assignment;
    public static readonly Int32 Plus                         = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Plus;
    public static readonly Int32 Minus                        = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Minus;
    public static readonly Int32 Multiply                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Multiply;
    public static readonly Int32 Div                          = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Div;
    public static readonly Int32 Or                           = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Or;
    public static readonly Int32 And                          = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.And;
    public static readonly Int32 GreaterThan                  = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.GreaterThan;
    public static readonly Int32 LessThan                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.LessThan;
    public static readonly Int32 GreaterEqualThan             = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.GreaterEqualThan;
    public static readonly Int32 LessEqualThan                = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.LessEqualThan;
    public static readonly Int32 EqualsThan                   = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.EqualsThan;
    public static readonly Int32 NotEqualToThan               = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.NotEqualToThan;
    public static readonly Int32 Modulus                      = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Modulus;
    public static readonly Int32 Call                         = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Call;
    public static readonly Int32 Cast                         = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Cast;
    public static readonly Int32 ConditionalExpr              = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.ConditionalExpr;
    public static readonly Int32 DottedAccess                 = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.DottedAccess;
    public static readonly Int32 IdAccess                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.IdAccess;
    public static readonly Int32 LiteralExpr                  = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.LiteralExpr;
    public static readonly Int32 Negative                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Negative;
    public static readonly Int32 NestedExpr                   = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.NestedExpr;
    public static readonly Int32 Not                          = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Not;
    public static readonly Int32 Positive                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Positive;
    public static readonly Int32 QualifiedAccess              = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.QualifiedAccess;
    public static readonly Int32 SingleTypeCastSection        = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.SingleTypeCastSection;
    public static readonly Int32 TypeCastLengthCodePrecSection = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.TypeCastLengthCodePrecSection;
    public static readonly Int32 TypeCastLengthSection        = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.TypeCastLengthSection;
    public static readonly Int32 VariableAccess               = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.VariableAccess;
    public static readonly Int32 Prog                         = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Prog;
    public static readonly Int32 Comma                        = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Comma;
    public static readonly Int32 Ident                        = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Ident;
    public static readonly Int32 IdentMultipleLines           = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.IdentMultipleLines;
    public static readonly Int32 Keyword                      = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Keyword;
    public static readonly Int32 LiteralValue                 = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.LiteralValue;
    public static readonly Int32 Operator                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Operator;
    public static readonly Int32 Punctuator                   = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Punctuator;
    public static readonly Int32 BaseTypeCastTypeSection      = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.BaseTypeCastTypeSection;
    public static readonly Int32 BinaryOperation1             = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.BinaryOperation1;
    public static readonly Int32 BinaryOperation              = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.BinaryOperation;
    public static readonly Int32 Expression                   = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Expression;
    public static readonly Int32 IdentifierAccess             = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.IdentifierAccess;
    public static readonly Int32 Atom                         = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Atom;
    public static readonly Int32 Compound                     = SsisExprTaggedConstants.ExtentMask | SsisExprConstants.Compound;
}
