/*
 * Builds pattern matchers for SsisExpr syntax nodes, with one factory method per node kind that
 * returns that kind's matcher class as an IMatcher. Callers pass one matcher for each property of
 * the node, such as the left and right operands, a function name and its argument sequence, or a
 * condition with two branches. The factory forwards them to the constructor unchanged and in the
 * same order. Arguments are not checked here, so anything passed, including null, goes straight to
 * the constructor. No state is kept between calls, so the methods can be called in any order and
 * each call returns a new matcher. Child matchers must exist before their parent's matcher can be
 * created, so a nested pattern is built from the inside out.
 */
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using static Snowflake.SnowConvert.SsisExpr.AST.AMG.MatcherProcessor;

namespace Snowflake.SnowConvert.SsisExpr.AST.AMG
{
    /// <summary>
    /// Excluded from coverage measurement. Every method is virtual, so a subclass can substitute
    /// its own matcher for any node kind while callers still go through this factory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
        /// <summary>
        /// The left and right sub-matchers are passed in that order. The same two-argument shape
        /// repeats for all fourteen binary node kinds, from Assignment through Modulus, so a new
        /// binary kind would follow this pattern.
        /// </summary>
        public virtual IMatcher CreateSsisExprAssignmentMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprAssignmentMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprPlusMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprMinusMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprMultiplyMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprMultiplyMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprDivMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprOrMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprAndMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprGreaterThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprGreaterThanMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprLessThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprLessThanMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprGreaterEqualThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprGreaterEqualThanMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprLessEqualThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprLessEqualThanMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprEqualsThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprEqualsThanMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprNotEqualToThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprNotEqualToThanMatcher(LeftPropMatcher, RightPropMatcher);
        }

        public virtual IMatcher CreateSsisExprModulusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            return new SsisExprModulusMatcher(LeftPropMatcher, RightPropMatcher);
        }

        /// <summary>
        /// The second argument is a sequence matcher over SsisExprExpression rather than a single
        /// IMatcher, so the argument list is matched as a sequence of expressions. Only
        /// CreateSsisExprProgMatcher takes the same kind of argument.
        /// </summary>
        public virtual IMatcher CreateSsisExprCallMatcher(IMatcher FunctionNamePropMatcher, ISeqMatcher<SsisExprExpression> ArgsPropMatcher)
        {
            return new SsisExprCallMatcher(FunctionNamePropMatcher, ArgsPropMatcher);
        }

        /// <summary>
        /// TypeSectionPropMatcher matches the cast's type part and ExprPropMatcher matches the
        /// value being cast. Because both are plain IMatcher, a matcher from any of the three
        /// type-cast section methods below can be passed as the first argument.
        /// </summary>
        public virtual IMatcher CreateSsisExprCastMatcher(IMatcher TypeSectionPropMatcher, IMatcher ExprPropMatcher)
        {
            return new SsisExprCastMatcher(TypeSectionPropMatcher, ExprPropMatcher);
        }

        /// <summary>
        /// Takes three sub-matchers in the order condition, then-branch, else-branch. Swapping the
        /// last two would match a conditional whose branches are the other way round.
        /// </summary>
        public virtual IMatcher CreateSsisExprConditionalExprMatcher(IMatcher ConditionPropMatcher, IMatcher ThenExprPropMatcher, IMatcher ElseExprPropMatcher)
        {
            return new SsisExprConditionalExprMatcher(ConditionPropMatcher, ThenExprPropMatcher, ElseExprPropMatcher);
        }

        /// <summary>
        /// Source matches the part before the member access and Member matches the accessed member.
        /// Each is an independent matcher, so either can be a nested pattern of its own.
        /// </summary>
        public virtual IMatcher CreateSsisExprDottedAccessMatcher(IMatcher SourcePropMatcher, IMatcher MemberPropMatcher)
        {
            return new SsisExprDottedAccessMatcher(SourcePropMatcher, MemberPropMatcher);
        }

        /// <summary>
        /// IdAccess, QualifiedAccess and VariableAccess each take a single IdPropMatcher. At this
        /// level they differ only in which node kind the returned matcher is built for.
        /// </summary>
        public virtual IMatcher CreateSsisExprIdAccessMatcher(IMatcher IdPropMatcher)
        {
            return new SsisExprIdAccessMatcher(IdPropMatcher);
        }

        public virtual IMatcher CreateSsisExprLiteralExprMatcher(IMatcher ValuePropMatcher)
        {
            return new SsisExprLiteralExprMatcher(ValuePropMatcher);
        }

        /// <summary>
        /// Negative, NestedExpr, Not and Positive are the unary kinds. Each wraps one
        /// ExprPropMatcher for its operand.
        /// </summary>
        public virtual IMatcher CreateSsisExprNegativeMatcher(IMatcher ExprPropMatcher)
        {
            return new SsisExprNegativeMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSsisExprNestedExprMatcher(IMatcher ExprPropMatcher)
        {
            return new SsisExprNestedExprMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSsisExprNotMatcher(IMatcher ExprPropMatcher)
        {
            return new SsisExprNotMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSsisExprPositiveMatcher(IMatcher ExprPropMatcher)
        {
            return new SsisExprPositiveMatcher(ExprPropMatcher);
        }

        public virtual IMatcher CreateSsisExprQualifiedAccessMatcher(IMatcher IdPropMatcher)
        {
            return new SsisExprQualifiedAccessMatcher(IdPropMatcher);
        }

        public virtual IMatcher CreateSsisExprSingleTypeCastSectionMatcher(IMatcher TypeNamePropMatcher)
        {
            return new SsisExprSingleTypeCastSectionMatcher(TypeNamePropMatcher);
        }

        /// <summary>
        /// Takes the type name, length and precision in that order. The length-only section below
        /// drops the precision, and the single-type section keeps only the type name.
        /// </summary>
        public virtual IMatcher CreateSsisExprTypeCastLengthCodePrecSectionMatcher(IMatcher TypeNamePropMatcher, IMatcher LengthPropMatcher, IMatcher PrecisionPropMatcher)
        {
            return new SsisExprTypeCastLengthCodePrecSectionMatcher(TypeNamePropMatcher, LengthPropMatcher, PrecisionPropMatcher);
        }

        public virtual IMatcher CreateSsisExprTypeCastLengthSectionMatcher(IMatcher TypeNamePropMatcher, IMatcher LengthPropMatcher)
        {
            return new SsisExprTypeCastLengthSectionMatcher(TypeNamePropMatcher, LengthPropMatcher);
        }

        public virtual IMatcher CreateSsisExprVariableAccessMatcher(IMatcher IdPropMatcher)
        {
            return new SsisExprVariableAccessMatcher(IdPropMatcher);
        }

        /// <summary>
        /// Takes the whole list of expressions as one sequence matcher, so a Prog pattern
        /// constrains every contained expression together.
        /// </summary>
        public virtual IMatcher CreateSsisExprProgMatcher(ISeqMatcher<SsisExprExpression> ExprsPropMatcher)
        {
            return new SsisExprProgMatcher(ExprsPropMatcher);
        }
    }
}
