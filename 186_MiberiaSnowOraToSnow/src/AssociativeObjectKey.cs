/*
 * Holds the index side of an associative-array access as an immutable value. It is built only
 * through the Literal and Expression factories. A literal key carries its text and a null
 * KeyExpression. An expression key carries the expression and an empty LiteralText. Both kinds
 * also record how the array is integer-indexed.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Normalized index-side argument of an associative-array access: either a literal key text
    /// or a key expression, together with the kind of integer indexing it uses.
    /// </summary>
    public readonly struct AssociativeObjectKey
    {
        private AssociativeObjectKey(bool isLiteral, string literalText, SqlExpr keyExpression, AssociativeIntegerIndexKind integerIndexKind)
        {
            this.IsLiteral = isLiteral;
            this.LiteralText = literalText;
            this.KeyExpression = keyExpression;
            this.IntegerIndexKind = integerIndexKind;
        }

        public bool IsLiteral { get; }
        public string LiteralText { get; }
        public SqlExpr KeyExpression { get; }
        public AssociativeIntegerIndexKind IntegerIndexKind { get; }
        /// <summary>
        /// Any kind other than None counts as integer-indexed; both factories default to None, so a
        /// key built without a kind is never integer-indexed.
        /// </summary>
        public bool IsIntegerIndexed => this.IntegerIndexKind != AssociativeIntegerIndexKind.None;

        public static AssociativeObjectKey Literal(string text, AssociativeIntegerIndexKind integerIndexKind = AssociativeIntegerIndexKind.None)
        {
            return new AssociativeObjectKey(true, text, null, integerIndexKind);
        }

        public static AssociativeObjectKey Expression(SqlExpr keyExpression, AssociativeIntegerIndexKind integerIndexKind = AssociativeIntegerIndexKind.None)
        {
            // LiteralText is set to the empty string here rather than null, so callers should
            // branch on IsLiteral instead of testing the text.
            return new AssociativeObjectKey(false, string.Empty, keyExpression, integerIndexKind);
        }
    }
}
