using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;

namespace Zenletia.JavaScript.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        public MatcherProcessor():base()
        {
            // The table is indexed by node-kind value, so every JSConstants value registered below
            // must be less than 112. A kind that is not registered leaves a null slot in the
            // table.
            functions = new System.Func<Zenletia.Common.AST.ICompound, IPrepareContext, IMatcher>[112];
            functions[(int)JSConstants.ArgList] = PrepareArgListMatcher;
            functions[(int)JSConstants.ArrayLiteral] = PrepareArrayLiteralMatcher;
            functions[(int)JSConstants.ArrowFunction] = PrepareArrowFunctionMatcher;
            functions[(int)JSConstants.Assign] = PrepareAssignMatcher;
            functions[(int)JSConstants.CommaExpr] = PrepareCommaExprMatcher;
            functions[(int)JSConstants.Mult] = PrepareMultMatcher;
            functions[(int)JSConstants.Div] = PrepareDivMatcher;
            functions[(int)JSConstants.Mod] = PrepareModMatcher;
            functions[(int)JSConstants.Plus] = PreparePlusMatcher;
            functions[(int)JSConstants.Minus] = PrepareMinusMatcher;
            functions[(int)JSConstants.LeftShift] = PrepareLeftShiftMatcher;
            functions[(int)JSConstants.RightShift] = PrepareRightShiftMatcher;
            functions[(int)JSConstants.UnsignedRightShift] = PrepareUnsignedRightShiftMatcher;
            functions[(int)JSConstants.Gt] = PrepareGtMatcher;
            functions[(int)JSConstants.GtEq] = PrepareGtEqMatcher;
            functions[(int)JSConstants.Lt] = PrepareLtMatcher;
            functions[(int)JSConstants.LtEq] = PrepareLtEqMatcher;
            functions[(int)JSConstants.Eql] = PrepareEqlMatcher;
            functions[(int)JSConstants.NotEql] = PrepareNotEqlMatcher;
            functions[(int)JSConstants.ExactEql] = PrepareExactEqlMatcher;
            functions[(int)JSConstants.NotExactEql] = PrepareNotExactEqlMatcher;
            functions[(int)JSConstants.InstanceOf] = PrepareInstanceOfMatcher;
            functions[(int)JSConstants.In] = PrepareInMatcher;
            functions[(int)JSConstants.BitOr] = PrepareBitOrMatcher;
            functions[(int)JSConstants.BitAnd] = PrepareBitAndMatcher;
            functions[(int)JSConstants.BitXor] = PrepareBitXorMatcher;
            functions[(int)JSConstants.And] = PrepareAndMatcher;
            functions[(int)JSConstants.Or] = PrepareOrMatcher;
            functions[(int)JSConstants.Block] = PrepareBlockMatcher;
            functions[(int)JSConstants.Break] = PrepareBreakMatcher;
            functions[(int)JSConstants.Call] = PrepareCallMatcher;
            functions[(int)JSConstants.Class] = PrepareClassMatcher;
            functions[(int)JSConstants.ClassBody] = PrepareClassBodyMatcher;
            functions[(int)JSConstants.ClassExpr] = PrepareClassExprMatcher;
            functions[(int)JSConstants.ClassGetterOrSetter] = PrepareClassGetterOrSetterMatcher;
            functions[(int)JSConstants.Cond] = PrepareCondMatcher;
            functions[(int)JSConstants.Continue] = PrepareContinueMatcher;
            functions[(int)JSConstants.DebuggerStat] = PrepareDebuggerStatMatcher;
            functions[(int)JSConstants.DeleteExpr] = PrepareDeleteExprMatcher;
            functions[(int)JSConstants.Do] = PrepareDoMatcher;
            functions[(int)JSConstants.EmptyStat] = PrepareEmptyStatMatcher;
            functions[(int)JSConstants.ExprElementAccess] = PrepareExprElementAccessMatcher;
            functions[(int)JSConstants.ExpressionStat] = PrepareExpressionStatMatcher;
            functions[(int)JSConstants.ExprMemberAccess] = PrepareExprMemberAccessMatcher;
            functions[(int)JSConstants.Extends] = PrepareExtendsMatcher;
            functions[(int)JSConstants.Field] = PrepareFieldMatcher;
            functions[(int)JSConstants.For] = PrepareForMatcher;
            functions[(int)JSConstants.ForIn] = PrepareForInMatcher;
            functions[(int)JSConstants.ForVarIn] = PrepareForVarInMatcher;
            functions[(int)JSConstants.ForOf] = PrepareForOfMatcher;
            functions[(int)JSConstants.ForVarOf] = PrepareForVarOfMatcher;
            functions[(int)JSConstants.ForVar] = PrepareForVarMatcher;
            functions[(int)JSConstants.Function] = PrepareFunctionMatcher;
            functions[(int)JSConstants.FunctionExpr] = PrepareFunctionExprMatcher;
            functions[(int)JSConstants.GetterPropertyAssignment] = PrepareGetterPropertyAssignmentMatcher;
            functions[(int)JSConstants.If] = PrepareIfMatcher;
            functions[(int)JSConstants.Else] = PrepareElseMatcher;
            functions[(int)JSConstants.LabeledStat] = PrepareLabeledStatMatcher;
            functions[(int)JSConstants.Method] = PrepareMethodMatcher;
            functions[(int)JSConstants.NameValuePropertyAssignment] = PrepareNameValuePropertyAssignmentMatcher;
            functions[(int)JSConstants.Nested] = PrepareNestedMatcher;
            functions[(int)JSConstants.NewObject] = PrepareNewObjectMatcher;
            functions[(int)JSConstants.ObjectLiteral] = PrepareObjectLiteralMatcher;
            functions[(int)JSConstants.Param] = PrepareParamMatcher;
            functions[(int)JSConstants.ParamList] = PrepareParamListMatcher;
            functions[(int)JSConstants.Program] = PrepareProgramMatcher;
            functions[(int)JSConstants.Return] = PrepareReturnMatcher;
            functions[(int)JSConstants.SetterPropertyAssignment] = PrepareSetterPropertyAssignmentMatcher;
            functions[(int)JSConstants.SimpleLiteralExpr] = PrepareSimpleLiteralExprMatcher;
            functions[(int)JSConstants.SingleAccess] = PrepareSingleAccessMatcher;
            functions[(int)JSConstants.Super] = PrepareSuperMatcher;
            functions[(int)JSConstants.Switch] = PrepareSwitchMatcher;
            functions[(int)JSConstants.SwitchSection] = PrepareSwitchSectionMatcher;
            functions[(int)JSConstants.Case] = PrepareCaseMatcher;
            functions[(int)JSConstants.DefaultCase] = PrepareDefaultCaseMatcher;
            functions[(int)JSConstants.TemplateLiteral] = PrepareTemplateLiteralMatcher;
            functions[(int)JSConstants.InterpolatedText] = PrepareInterpolatedTextMatcher;
            functions[(int)JSConstants.InterpolatedExpression] = PrepareInterpolatedExpressionMatcher;
            functions[(int)JSConstants.This] = PrepareThisMatcher;
            functions[(int)JSConstants.Throw] = PrepareThrowMatcher;
            functions[(int)JSConstants.Try] = PrepareTryMatcher;
            functions[(int)JSConstants.Catch] = PrepareCatchMatcher;
            functions[(int)JSConstants.Finally] = PrepareFinallyMatcher;
            functions[(int)JSConstants.TypeOf] = PrepareTypeOfMatcher;
            functions[(int)JSConstants.Inc] = PrepareIncMatcher;
            functions[(int)JSConstants.Dec] = PrepareDecMatcher;
            functions[(int)JSConstants.PreDec] = PreparePreDecMatcher;
            functions[(int)JSConstants.PreInc] = PreparePreIncMatcher;
            functions[(int)JSConstants.Negate] = PrepareNegateMatcher;
            functions[(int)JSConstants.Positive] = PreparePositiveMatcher;
            functions[(int)JSConstants.Not] = PrepareNotMatcher;
            functions[(int)JSConstants.BitNot] = PrepareBitNotMatcher;
            functions[(int)JSConstants.Spread] = PrepareSpreadMatcher;
            functions[(int)JSConstants.VarDeclarator] = PrepareVarDeclaratorMatcher;
            functions[(int)JSConstants.VarInit] = PrepareVarInitMatcher;
            functions[(int)JSConstants.VarStat] = PrepareVarStatMatcher;
            functions[(int)JSConstants.VoidExpr] = PrepareVoidExprMatcher;
            functions[(int)JSConstants.While] = PrepareWhileMatcher;
            functions[(int)JSConstants.With] = PrepareWithMatcher;
            functions[(int)JSConstants.YieldStat] = PrepareYieldStatMatcher;
        }

		#region Matchers

		public class JSArgListMatcher: BaseTypeMatcher
		{
			ISeqMatcher<JSExpr> ArgumentsPropMatcher;
			
			public JSArgListMatcher(ISeqMatcher<JSExpr> ArgumentsPropMatcher):base()
			{
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				// A node of any other type fails at once with MatchResult.Fail, and the Arguments
				// sequence matcher is not run.
				if (compound is JSArgList)
				{
					var c = (JSArgList)compound;
					
					var res = new MatchResult(true);
						// Sequence matching starts at index 0, so the pattern must account for the
						// argument list from its first element.
						var ArgumentsMatchResult = ArgumentsPropMatcher.Match(0, c.Arguments);
					// A failed sequence result is returned as it stands rather than
					// MatchResult.Fail, so the caller receives whatever the sequence matcher
					// produced.
					if (!ArgumentsMatchResult.Success) return ArgumentsMatchResult;
					// Combining with the initial successful result merges the bindings from the
					// Arguments match into the result for this node.
					res = res.Combine(ArgumentsMatchResult);

					return res;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// This yields one result for each way the Arguments sequence can match, each extending
			/// currBs. Nothing is yielded when the type differs or the sequence has no match, and
			/// callers must treat that empty sequence as failure.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSArgList)
				{
					var c = (JSArgList)compound;
					
					foreach (var ArgumentsMatchResult in ArgumentsPropMatcher.MultiMatch(0, c.Arguments, currentResult, ctxt))
					{
						// Each alternative is taken straight from the sequence matcher, which
						// already built on currBs. It does not chain on the previous alternative,
						// because the sequence matcher captured currentResult before the loop
						// started.
						currentResult = ArgumentsMatchResult;
						yield return currentResult;
					}
				}
				else
					yield break;
			}
			/// <summary>
			/// The pattern text has the form "(JSArgList _: ((@`_.Arguments`
			/// :&lt;sub-pattern&gt;)))". The three closing parentheses pair with the three opened
			/// above, so adding a property means keeping that nesting balanced.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSArgList _");
				builder.Append(": (");
				builder.Append("(");
				// The "_" bound in the type clause is the node itself, so `_.Arguments` names its
				// Arguments property in the pattern text.
				builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public class JSArrayLiteralMatcher: BaseTypeMatcher
		{
			ISeqMatcher<JSExpr> ExprsPropMatcher;
			
			public JSArrayLiteralMatcher(ISeqMatcher<JSExpr> ExprsPropMatcher):base()
			{
				this.ExprsPropMatcher = ExprsPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				// As with the argument list, any non-JSArrayLiteral node fails without running the
				// Exprs matcher.
				if (compound is JSArrayLiteral)
				{
					var c = (JSArrayLiteral)compound;
					
					var res = new MatchResult(true);
						// Exprs is matched as a sequence from index 0, so every element must be
						// covered by the sequence pattern.
						var ExprsMatchResult = ExprsPropMatcher.Match(0, c.Exprs);
					// The failed sequence result is passed through unchanged.
					if (!ExprsMatchResult.Success) return ExprsMatchResult;
					res = res.Combine(ExprsMatchResult);

					return res;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// This yields each way Exprs can match on top of currBs. The result is empty when the
			/// type differs or when no alternative exists.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSArrayLiteral)
				{
					var c = (JSArrayLiteral)compound;
					
					foreach (var ExprsMatchResult in ExprsPropMatcher.MultiMatch(0, c.Exprs, currentResult, ctxt))
					{
						currentResult = ExprsMatchResult;
						yield return currentResult;
					}
				}
				else
					yield break;
			}
			/// <summary>
			/// The output is "(JSArrayLiteral _: ((@`_.Exprs` :&lt;sub-pattern&gt;)))", with the
			/// same balanced nesting as the argument-list pattern.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSArrayLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Exprs` :");
				ExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class JSArrowFunctionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Async uses an option matcher, Arguments a general matcher and Body a choice matcher,
			/// so each of these properties is matched in a different way.
			/// </summary>
			OptionMatcher AsyncPropMatcher;
			IMatcher ArgumentsPropMatcher;
			ChoiceMatcher BodyPropMatcher;
			
			public JSArrowFunctionMatcher(OptionMatcher AsyncPropMatcher,IMatcher ArgumentsPropMatcher,ChoiceMatcher BodyPropMatcher):base()
			{
				this.AsyncPropMatcher = AsyncPropMatcher;
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
        }
        #endregion
    }
}
