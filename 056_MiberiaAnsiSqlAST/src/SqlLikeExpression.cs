using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represent an Ansi Like Expression.
    /// </summary>
    [Category("Operator", true, false)]
    public partial class SqlLikeExpression : SqlCalculationOperation, IDynamicGrammarElement, ISqlStringComparison, ISqlLikePredicate
    {
        /// <summary>
        /// Unique identifier for this type of nodes.
        /// </summary>
        public const string NodeName = "LikeExpression";

        /// <summary>Gets the node Like</summary>
        [After(nameof(Not))]
        public SqlOperator Like => this.Operator;

        /// <summary>Gets the node EscapeSpecifier</summary>
        [After(nameof(Right))]
        public readonly Option<SqlEscapeSpecifier> EscapeSpecifier;

        /// <summary>Gets the node Not</summary>
        [After(nameof(Left))]
        public readonly Option<SqlNotKeywordBase> Not;

        /// <inheritdoc />
        protected internal override Precedence Precedence => Precedence.RelationalAndTypeTesting;

        /// <inheritdoc />
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The grammar element changes with the optional NOT so assessment reports "NOT LIKE"
            // and "LIKE" as distinct operators; the Like member itself always holds the plain
            // operator.
            return Not.HasValue ? "NOT LIKE" : "LIKE";
        }

        /// <summary>
        /// This method determine if the operator contains a NOT.
        /// </summary>
        public bool IsNegativeComparison() => Not.HasValue;

        /// <summary>
        /// This method obtain the left part.
        /// </summary>
        public SqlExpr GetLeftPart() => Left;

        /// <summary>
        /// This method obtain the right part.
        /// </summary>
        public SqlExpr GetRightPart() => Right;

        /// <summary>
        /// A single pattern is the default; derived node types can override this to report a
        /// different quantifier, which then flows into GetMatchOptions and the predicate
        /// decomposition.
        /// </summary>
        public virtual LikeQuantifier GetQuantifier() => LikeQuantifier.None;

        /// <summary>
        /// This method returns the escape character.
        /// </summary>
        public string GetEscapeCharacter() => EscapeSpecifier.HasValue ? EscapeSpecifier.Value.GetEscapeCharacter() : null;

        /// <summary>
        /// This method returns the like match options.
        /// </summary>
        public LikeMatchOptions GetMatchOptions() =>
            new LikeMatchOptions(GetEscapeCharacter(),
                                 false,
                                 GetQuantifier());

        /// <summary>
        /// This method is called by the precedence algorithm to properly position this node on a
        /// predicate tree.
        /// </summary>
        protected internal override PredicateNode DecomposePredicateNode(PredicateDecompositionContext context)
            => context.Like(this, GetLeftPart(), GetRightPart(), IsNegativeComparison(), GetMatchOptions());
    }
}
