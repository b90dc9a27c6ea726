using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.SsisExpr.AST;

/// <summary>
/// Class to configure TemplateReader.
/// </summary>
[ExcludeFromCodeCoverage]
public class SsisExprTemplateReader : TemplateReader
{
    /// <inheritdoc/>
    protected override Dictionary<string, int[]> Setup() => new()
    {
        { "Ident", [
            SsisExprConstants.IdentMultipleLines,
        ]},
        {"Punctuator", [
            SsisExprConstants.Comma
        ]},
        {
            "BaseTypeCastTypeSection", [
                SsisExprConstants.SingleTypeCastSection,
                SsisExprConstants.TypeCastLengthCodePrecSection,
                SsisExprConstants.TypeCastLengthSection,
            ]
        },
        {"BinaryOperation`1", [
            SsisExprConstants.Assignment,
            SsisExprConstants.Plus,
            SsisExprConstants.Minus,
            SsisExprConstants.Multiply,
            SsisExprConstants.Div,
            SsisExprConstants.Or,
            SsisExprConstants.And,
            SsisExprConstants.GreaterThan,
            SsisExprConstants.LessThan,
            SsisExprConstants.GreaterEqualThan,
            SsisExprConstants.LessEqualThan,
            SsisExprConstants.EqualsThan,
            SsisExprConstants.NotEqualToThan,
            SsisExprConstants.Modulus
        ]},
        {"BinaryOperation", [
            SsisExprConstants.Assignment,
            SsisExprConstants.Plus,
            SsisExprConstants.Minus,
            SsisExprConstants.Multiply,
            SsisExprConstants.Div,
            SsisExprConstants.Or,
            SsisExprConstants.And,
            SsisExprConstants.GreaterThan,
            SsisExprConstants.LessThan,
            SsisExprConstants.GreaterEqualThan,
            SsisExprConstants.LessEqualThan,
            SsisExprConstants.EqualsThan,
            SsisExprConstants.NotEqualToThan,
            SsisExprConstants.Modulus
        ]},
        {"Expression", [
            SsisExprConstants.Assignment,
            SsisExprConstants.Plus,
            SsisExprConstants.Minus,
            SsisExprConstants.Multiply,
            SsisExprConstants.Div,
            SsisExprConstants.Or,
            SsisExprConstants.And,
            SsisExprConstants.GreaterThan,
            SsisExprConstants.LessThan,
            SsisExprConstants.GreaterEqualThan,
            SsisExprConstants.LessEqualThan,
            SsisExprConstants.EqualsThan,
            SsisExprConstants.NotEqualToThan,
            SsisExprConstants.Modulus,
            SsisExprConstants.Call,
            SsisExprConstants.Cast,
            SsisExprConstants.ConditionalExpr,
            SsisExprConstants.DottedAccess,
            SsisExprConstants.IdAccess,
            SsisExprConstants.LiteralExpr,
            SsisExprConstants.Negative,
            SsisExprConstants.NestedExpr,
            SsisExprConstants.Not,
            SsisExprConstants.Positive,
            SsisExprConstants.QualifiedAccess,
            SsisExprConstants.SingleTypeCastSection,
            SsisExprConstants.TypeCastLengthCodePrecSection,
            SsisExprConstants.TypeCastLengthSection,
            SsisExprConstants.VariableAccess

        ]},
        {
            "IdentifierAccess", [
                SsisExprConstants.IdAccess,
                SsisExprConstants.QualifiedAccess
            ]
        },
        {
            "Atom",[
                SsisExprConstants.Punctuator,
            SsisExprConstants.Comma,
            SsisExprConstants.Ident,
            SsisExprConstants.IdentMultipleLines,
            SsisExprConstants.Keyword,
            SsisExprConstants.LiteralValue,
            SsisExprConstants.Operator
            ]
        },
        {
            "Compound",[
                SsisExprConstants.Assignment,
                SsisExprConstants.Plus,
                SsisExprConstants.Minus,
                SsisExprConstants.Multiply,
                SsisExprConstants.Div,
                SsisExprConstants.Or,
                SsisExprConstants.And,
                SsisExprConstants.GreaterThan,
                SsisExprConstants.LessThan,
                SsisExprConstants.GreaterEqualThan,
                SsisExprConstants.LessEqualThan,
                SsisExprConstants.EqualsThan,
                SsisExprConstants.NotEqualToThan,
                SsisExprConstants.Modulus,
                SsisExprConstants.Call,
                SsisExprConstants.Cast,
                SsisExprConstants.ConditionalExpr,
                SsisExprConstants.DottedAccess,
                SsisExprConstants.IdAccess,
                SsisExprConstants.LiteralExpr,
                SsisExprConstants.Negative,
                SsisExprConstants.NestedExpr,
                SsisExprConstants.Not,
                SsisExprConstants.Positive,
                SsisExprConstants.QualifiedAccess,
                SsisExprConstants.SingleTypeCastSection,
                SsisExprConstants.TypeCastLengthCodePrecSection,
                SsisExprConstants.TypeCastLengthSection,
                SsisExprConstants.VariableAccess,
                SsisExprConstants.Prog
            ]
        }
        
    };
}
