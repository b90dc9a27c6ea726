/*
 * Builds a matcher for each InfExpr node kind by wrapping the sub-matchers it is given in the
 * MatcherProcessor matcher of the same kind. The methods fall into four shapes: binary operators
 * take a left and a right matcher; unary and access nodes take one matcher; call-like nodes take a
 * name matcher plus a sequence matcher over InfExprExpression arguments; Star takes none. The
 * factory keeps no state, so each call returns a new matcher and calls can come in any order.
 * Every method is virtual, so a subclass can replace the matcher built for any one node kind
 * without touching the others.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfExpr.AST.AMG
{
    /// <summary>
    /// Creates custom matchers to configurate the processor for the
    /// InfExpr ast
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ASTMatcherFactory
    {
       /// <summary>
       /// The binary-operator factories from here to the Different one all share one shape: the
       /// left matcher tests the node's left operand and the right matcher tests its right operand,
       /// passed in that order.
       /// </summary>
       public virtual IMatcher CreateInfExprPlusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprPlusMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprMinusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprMinusMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprMultiplyMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprMultiplyMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprDivMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprDivMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprModulusMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprModulusMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprConcatPipeMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprConcatPipeMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprOrMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprOrMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprAndMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprAndMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprGreaterThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprGreaterThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprLessThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprLessThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprGreaterEqualThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprGreaterEqualThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprLessEqualThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprLessEqualThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprEqualsThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprEqualsThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprNotEqualToThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprNotEqualToThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprCaretNotEqualToThanMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprCaretNotEqualToThanMatcher(LeftPropMatcher,RightPropMatcher);
		}


       public virtual IMatcher CreateInfExprDifferentMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
		{
			return new MatcherProcessor.InfExprDifferentMatcher(LeftPropMatcher,RightPropMatcher);
		}


       /// <summary>
       /// Unlike the binary factories, the arguments are matched as a sequence, so the ISeqMatcher
       /// decides how the argument list as a whole must line up.
       /// </summary>
       public virtual IMatcher CreateInfExprCallMatcher(IMatcher FunctionNamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
		{
			return new MatcherProcessor.InfExprCallMatcher(FunctionNamePropMatcher,ArgsPropMatcher);
		}


       /// <summary>
       /// Single-property factory: the one matcher is applied to the node's Id property.
       /// </summary>
       public virtual IMatcher CreateInfExprIdAccessMatcher(IMatcher IdPropMatcher)
		{
			return new MatcherProcessor.InfExprIdAccessMatcher(IdPropMatcher);
		}


       /// <summary>
       /// The variable-reference matcher comes first and the table-name matcher second, matching
       /// the constructor's parameter order.
       /// </summary>
       public virtual IMatcher CreateInfExprInstanceTableNameAccessMatcher(IMatcher VarRefPropMatcher, IMatcher TableNamePropMatcher)
		{
			return new MatcherProcessor.InfExprInstanceTableNameAccessMatcher(VarRefPropMatcher,TableNamePropMatcher);
		}


       public virtual IMatcher CreateInfExprLiteralExprMatcher(IMatcher ValuePropMatcher)
		{
			return new MatcherProcessor.InfExprLiteralExprMatcher(ValuePropMatcher);
		}


       /// <summary>
       /// Same name-plus-arguments shape as the plain call factory, but it builds the matcher for
       /// lookup call nodes.
       /// </summary>
       public virtual IMatcher CreateInfExprLookupCallMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
		{
			return new MatcherProcessor.InfExprLookupCallMatcher(NamePropMatcher,ArgsPropMatcher);
		}


       /// <summary>
       /// Negative, NestedExpr, Not and Positive each wrap a single inner expression, so each of
       /// their factories takes just that expression's matcher.
       /// </summary>
       public virtual IMatcher CreateInfExprNegativeMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.InfExprNegativeMatcher(ExprPropMatcher);
		}


       public virtual IMatcher CreateInfExprNestedExprMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.InfExprNestedExprMatcher(ExprPropMatcher);
		}


       public virtual IMatcher CreateInfExprNotMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.InfExprNotMatcher(ExprPropMatcher);
		}


       public virtual IMatcher CreateInfExprPositiveMatcher(IMatcher ExprPropMatcher)
		{
			return new MatcherProcessor.InfExprPositiveMatcher(ExprPropMatcher);
		}


       /// <summary>
       /// Stored-procedure calls follow the same name-plus-argument-sequence shape as the other
       /// call factories.
       /// </summary>
       public virtual IMatcher CreateInfExprSpCallMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
		{
			return new MatcherProcessor.InfExprSpCallMatcher(NamePropMatcher,ArgsPropMatcher);
		}


       /// <summary>
       /// Star nodes have no properties to test, so this factory takes no matchers.
       /// </summary>
       public virtual IMatcher CreateInfExprStarMatcher()
		{
			return new MatcherProcessor.InfExprStarMatcher();
		}


       /// <summary>
       /// The task-reference matcher comes first and the property-name matcher second.
       /// </summary>
       public virtual IMatcher CreateInfExprTaskPropertyAccessMatcher(IMatcher TaskRefPropMatcher, IMatcher PropertyNamePropMatcher)
		{
			return new MatcherProcessor.InfExprTaskPropertyAccessMatcher(TaskRefPropMatcher,PropertyNamePropMatcher);
		}


       public virtual IMatcher CreateInfExprUdfCallMatcher(IMatcher NamePropMatcher, ISeqMatcher<InfExprExpression> ArgsPropMatcher)
		{
			return new MatcherProcessor.InfExprUdfCallMatcher(NamePropMatcher,ArgsPropMatcher);
		}


       public virtual IMatcher CreateInfExprVarRefAccessMatcher(IMatcher VarRefPropMatcher)
		{
			return new MatcherProcessor.InfExprVarRefAccessMatcher(VarRefPropMatcher);
		}


       /// <summary>
       /// The program node holds a list of expressions, so its only matcher is a sequence matcher
       /// over them.
       /// </summary>
       public virtual IMatcher CreateInfExprProgMatcher(ISeqMatcher<InfExprExpression> ExprsPropMatcher)
		{
			return new MatcherProcessor.InfExprProgMatcher(ExprsPropMatcher);
		}
    }
}
