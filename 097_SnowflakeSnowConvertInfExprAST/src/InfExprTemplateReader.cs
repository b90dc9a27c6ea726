/*
 * Supplies the template reader for this expression AST by overriding Setup with a fixed table that
 * maps node type names to arrays of InfExprConstants kind values. Each key names a general node
 * type, and its array lists the concrete kinds grouped under it: the sixteen binary operator
 * kinds, the fourteen other expression kinds, the seven atom kinds, and Prog. The lists are
 * written out in full instead of being built from one another, so they must be kept in step by
 * hand.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.PrettyPrinter;


namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Only Setup is overridden; everything else about reading templates comes from TemplateReader.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class InfExprTemplateReader : TemplateReader
    {

        /// <summary>
        /// Each call builds a new dictionary through a collection initializer, which uses
        /// Dictionary.Add, so a repeated key would throw ArgumentException. "BinaryOperation`1" is
        /// the CLR name of a generic type with one type parameter, and it maps to the same sixteen
        /// operator kinds as the non-generic "BinaryOperation" key. "Expression" holds those
        /// sixteen plus fourteen other expression kinds, 30 in all, and "Compound" holds the same
        /// 30 plus Prog, giving 31. For example, a new binary operator constant has to be added to
        /// four arrays: both BinaryOperation keys, Expression and Compound. A new expression kind
        /// that is not a binary operator goes into Expression and Compound only.
        /// </summary>
        protected override Dictionary<string, int[]> Setup() =>
            new()
            {
                {"Punctuator", [InfExprConstants.Comma]},
                {"BinaryOperation`1", [
                    InfExprConstants.Plus,
                    InfExprConstants.Minus,
                    InfExprConstants.Multiply,
                    InfExprConstants.Div,
                    InfExprConstants.Modulus,
                    InfExprConstants.ConcatPipe,

                    InfExprConstants.Or,
                    InfExprConstants.And,

                    InfExprConstants.GreaterThan,
                    InfExprConstants.LessThan,
                    InfExprConstants.GreaterEqualThan,
                    InfExprConstants.LessEqualThan,
                    InfExprConstants.EqualsThan,
                    InfExprConstants.NotEqualToThan,
                    InfExprConstants.CaretNotEqualToThan,
                    InfExprConstants.Different,
                ]},
                {"BinaryOperation", [
                    InfExprConstants.Plus,
                    InfExprConstants.Minus,
                    InfExprConstants.Multiply,
                    InfExprConstants.Div,
                    InfExprConstants.Modulus,
                    InfExprConstants.ConcatPipe,

                    InfExprConstants.Or,
                    InfExprConstants.And,

                    InfExprConstants.GreaterThan,
                    InfExprConstants.LessThan,
                    InfExprConstants.GreaterEqualThan,
                    InfExprConstants.LessEqualThan,
                    InfExprConstants.EqualsThan,
                    InfExprConstants.NotEqualToThan,
                    InfExprConstants.CaretNotEqualToThan,
                    InfExprConstants.Different,
                ]},
                {"Expression", [
                    // BinaryOperation<Expression>
                    InfExprConstants.Plus,
                    InfExprConstants.Minus,
                    InfExprConstants.Multiply,
                    InfExprConstants.Div,
                    InfExprConstants.Modulus,
                    InfExprConstants.ConcatPipe,

                    InfExprConstants.Or,
                    InfExprConstants.And,

                    InfExprConstants.GreaterThan,
                    InfExprConstants.LessThan,
                    InfExprConstants.GreaterEqualThan,
                    InfExprConstants.LessEqualThan,
                    InfExprConstants.EqualsThan,
                    InfExprConstants.NotEqualToThan,
                    InfExprConstants.CaretNotEqualToThan,
                    InfExprConstants.Different,

                    // Other kinds of Expression:
                    InfExprConstants.Call,
                    InfExprConstants.IdAccess,
                    InfExprConstants.InstanceTableNameAccess,
                    InfExprConstants.LiteralExpr,
                    InfExprConstants.LookupCall,
                    InfExprConstants.Negative,
                    InfExprConstants.NestedExpr,
                    InfExprConstants.Not,
                    InfExprConstants.Positive,
                    InfExprConstants.SpCall,
                    InfExprConstants.Star,
                    InfExprConstants.TaskPropertyAccess,
                    InfExprConstants.UdfCall,
                    InfExprConstants.VarRefAccess,
                ]},
                {"Atom", [
                    InfExprConstants.Punctuator,
                    InfExprConstants.Comma,
                    InfExprConstants.Ident,
                    InfExprConstants.Keyword,
                    InfExprConstants.LiteralValue,
                    InfExprConstants.Operator,
                    InfExprConstants.VariableRef,
                ]},
                {"Compound", [
                    // Expression
                    InfExprConstants.Plus,
                    InfExprConstants.Minus,
                    InfExprConstants.Multiply,
                    InfExprConstants.Div,
                    InfExprConstants.Modulus,
                    InfExprConstants.ConcatPipe,

                    InfExprConstants.Or,
                    InfExprConstants.And,

                    InfExprConstants.GreaterThan,
                    InfExprConstants.LessThan,
                    InfExprConstants.GreaterEqualThan,
                    InfExprConstants.LessEqualThan,
                    InfExprConstants.EqualsThan,
                    InfExprConstants.NotEqualToThan,
                    InfExprConstants.CaretNotEqualToThan,
                    InfExprConstants.Different,

                    InfExprConstants.Call,
                    InfExprConstants.IdAccess,
                    InfExprConstants.InstanceTableNameAccess,
                    InfExprConstants.LiteralExpr,
                    InfExprConstants.LookupCall,
                    InfExprConstants.Negative,
                    InfExprConstants.NestedExpr,
                    InfExprConstants.Not,
                    InfExprConstants.Positive,
                    InfExprConstants.SpCall,
                    InfExprConstants.Star,
                    InfExprConstants.TaskPropertyAccess,
                    InfExprConstants.UdfCall,
                    InfExprConstants.VarRefAccess,
                    
                    // Prog
                    InfExprConstants.Prog,
                ]},
            };
    }
}
