/*
 * Maps each Operator value to the SQL token text it is rendered as. It also declares the
 * Concatenation node class, whose members are supplied by its other partial declaration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Script.Ast
{
    internal static class EnumValues
    {
        /// <summary>
        /// Returns the token text for op through a plain switch. Star and Multiply both give "*".
        /// Any value without a case falls to the default and gives an empty string rather than
        /// throwing, so callers must treat an empty result as unmapped.
        /// </summary>
        public static string GetText(Operator op)
        {
            switch (op)
            {
                case Operator.Deference:     return "!=";
                case Operator.Concatenation: return "||";
                case Operator.Equals:        return "=";
                case Operator.NonEquals:     return "<>";
                case Operator.LessThan:      return "<";
                case Operator.LtEquals:      return "<=";
                case Operator.GreaterThan:   return ">";
                case Operator.GtEquals:      return ">=";
                case Operator.Star:          return "*";
                case Operator.Point:         return ".";
                case Operator.Or:            return "OR";
                case Operator.And:           return "AND";
                case Operator.Not:           return "NOT";
                case Operator.Plus:          return "+";
                case Operator.Minus:         return "-";
                case Operator.Multiply:      return "*";
                case Operator.Divide:        return "/";
                case Operator.In:            return "IN";
                default:                     return string.Empty;
            }
        }
    }
    public partial class TdsConcatenation : TdsCompound
    {
        
    }
}
