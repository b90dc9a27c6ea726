/*
 * Builds a lookup table that maps each JavaScript syntax-node kind constant to a method that
 * prepares a matcher for that kind. It also defines typed matchers that check a node's runtime
 * type and then pass its child property to a property matcher. `Match` gives a single yes/no
 * result, with merged bindings. `MultiMatchCompound` lazily yields every alternative result and
 * threads the caller's current bindings through. `GenerateMatchinePattern` writes the same
 * structure out as a textual pattern.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;

namespace Zenletia.JavaScript.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Each processor creates its own factory instance when it is constructed; the field is
        /// public, so callers can read or replace it.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        public MatcherProcessor():base()
        {
            // The table has 112 slots indexed directly by JSConstants values, so every constant
            // used below must be between 0 and 111, or the assignment throws
            // IndexOutOfRangeException. Slots that are never assigned stay null. If two constants
            // share a value, the later line overwrites the earlier one.
            functions = new System.Func<Zenletia.Common.AST.ICompound, IPrepareContext, IMatcher>[112];
            // Each entry binds a node kind to a preparer with the signature (ICompound,
            // IPrepareContext) -> IMatcher, so a lookup by a node's kind picks the method that
            // builds its matcher.
            functions[JSConstants.ArgList] = PrepareArgListMatcher;
            functions[JSConstants.ArrayLiteral] = PrepareArrayLiteralMatcher;
            functions[JSConstants.ArrowFunction] = PrepareArrowFunctionMatcher;
            functions[JSConstants.Assign] = PrepareAssignMatcher;
            functions[JSConstants.CommaExpr] = PrepareCommaExprMatcher;
            functions[JSConstants.Mult] = PrepareMultMatcher;
            functions[JSConstants.Div] = PrepareDivMatcher;
            functions[JSConstants.Mod] = PrepareModMatcher;
            functions[JSConstants.Plus] = PreparePlusMatcher;
            functions[JSConstants.Minus] = PrepareMinusMatcher;
            functions[JSConstants.LeftShift] = PrepareLeftShiftMatcher;
            functions[JSConstants.RightShift] = PrepareRightShiftMatcher;
            functions[JSConstants.UnsignedRightShift] = PrepareUnsignedRightShiftMatcher;
            functions[JSConstants.Gt] = PrepareGtMatcher;
            functions[JSConstants.GtEq] = PrepareGtEqMatcher;
            functions[JSConstants.Lt] = PrepareLtMatcher;
            functions[JSConstants.LtEq] = PrepareLtEqMatcher;
            functions[JSConstants.Eql] = PrepareEqlMatcher;
            functions[JSConstants.NotEql] = PrepareNotEqlMatcher;
            functions[JSConstants.ExactEql] = PrepareExactEqlMatcher;
            functions[JSConstants.NotExactEql] = PrepareNotExactEqlMatcher;
            functions[JSConstants.InstanceOf] = PrepareInstanceOfMatcher;
            functions[JSConstants.In] = PrepareInMatcher;
            functions[JSConstants.BitOr] = PrepareBitOrMatcher;
            functions[JSConstants.BitAnd] = PrepareBitAndMatcher;
            functions[JSConstants.BitXor] = PrepareBitXorMatcher;
            functions[JSConstants.And] = PrepareAndMatcher;
            functions[JSConstants.Or] = PrepareOrMatcher;
            functions[JSConstants.Block] = PrepareBlockMatcher;
            functions[JSConstants.Break] = PrepareBreakMatcher;
            functions[JSConstants.Call] = PrepareCallMatcher;
            functions[JSConstants.Class] = PrepareClassMatcher;
            functions[JSConstants.ClassBody] = PrepareClassBodyMatcher;
            functions[JSConstants.ClassExpr] = PrepareClassExprMatcher;
            functions[JSConstants.ClassGetterOrSetter] = PrepareClassGetterOrSetterMatcher;
            functions[JSConstants.Cond] = PrepareCondMatcher;
            functions[JSConstants.Continue] = PrepareContinueMatcher;
            functions[JSConstants.DebuggerStat] = PrepareDebuggerStatMatcher;
            functions[JSConstants.DeleteExpr] = PrepareDeleteExprMatcher;
            functions[JSConstants.Do] = PrepareDoMatcher;
            functions[JSConstants.EmptyStat] = PrepareEmptyStatMatcher;
            functions[JSConstants.ExprElementAccess] = PrepareExprElementAccessMatcher;
            functions[JSConstants.ExpressionStat] = PrepareExpressionStatMatcher;
            functions[JSConstants.ExprMemberAccess] = PrepareExprMemberAccessMatcher;
            functions[JSConstants.Extends] = PrepareExtendsMatcher;
            functions[JSConstants.Field] = PrepareFieldMatcher;
            functions[JSConstants.For] = PrepareForMatcher;
            functions[JSConstants.ForIn] = PrepareForInMatcher;
            functions[JSConstants.ForVarIn] = PrepareForVarInMatcher;
            functions[JSConstants.ForOf] = PrepareForOfMatcher;
            functions[JSConstants.ForVarOf] = PrepareForVarOfMatcher;
            functions[JSConstants.ForVar] = PrepareForVarMatcher;
            functions[JSConstants.Function] = PrepareFunctionMatcher;
            functions[JSConstants.FunctionExpr] = PrepareFunctionExprMatcher;
            functions[JSConstants.GetterPropertyAssignment] = PrepareGetterPropertyAssignmentMatcher;
            functions[JSConstants.If] = PrepareIfMatcher;
            functions[JSConstants.Else] = PrepareElseMatcher;
            functions[JSConstants.LabeledStat] = PrepareLabeledStatMatcher;
            functions[JSConstants.Method] = PrepareMethodMatcher;
            functions[JSConstants.NameValuePropertyAssignment] = PrepareNameValuePropertyAssignmentMatcher;
            functions[JSConstants.Nested] = PrepareNestedMatcher;
            functions[JSConstants.NewObject] = PrepareNewObjectMatcher;
            functions[JSConstants.ObjectLiteral] = PrepareObjectLiteralMatcher;
            functions[JSConstants.Param] = PrepareParamMatcher;
            functions[JSConstants.ParamList] = PrepareParamListMatcher;
            functions[JSConstants.Program] = PrepareProgramMatcher;
            functions[JSConstants.Return] = PrepareReturnMatcher;
            functions[JSConstants.SetterPropertyAssignment] = PrepareSetterPropertyAssignmentMatcher;
            functions[JSConstants.SimpleLiteralExpr] = PrepareSimpleLiteralExprMatcher;
            functions[JSConstants.SingleAccess] = PrepareSingleAccessMatcher;
            functions[JSConstants.Super] = PrepareSuperMatcher;
            functions[JSConstants.Switch] = PrepareSwitchMatcher;
            functions[JSConstants.SwitchSection] = PrepareSwitchSectionMatcher;
            functions[JSConstants.Case] = PrepareCaseMatcher;
            functions[JSConstants.DefaultCase] = PrepareDefaultCaseMatcher;
            functions[JSConstants.TemplateLiteral] = PrepareTemplateLiteralMatcher;
            functions[JSConstants.InterpolatedText] = PrepareInterpolatedTextMatcher;
            functions[JSConstants.InterpolatedExpression] = PrepareInterpolatedExpressionMatcher;
            functions[JSConstants.This] = PrepareThisMatcher;
            functions[JSConstants.Throw] = PrepareThrowMatcher;
            functions[JSConstants.Try] = PrepareTryMatcher;
            functions[JSConstants.Catch] = PrepareCatchMatcher;
            functions[JSConstants.Finally] = PrepareFinallyMatcher;
            functions[JSConstants.TypeOf] = PrepareTypeOfMatcher;
            functions[JSConstants.Inc] = PrepareIncMatcher;
            functions[JSConstants.Dec] = PrepareDecMatcher;
            functions[JSConstants.PreDec] = PreparePreDecMatcher;
            functions[JSConstants.PreInc] = PreparePreIncMatcher;
            functions[JSConstants.Negate] = PrepareNegateMatcher;
            functions[JSConstants.Positive] = PreparePositiveMatcher;
            functions[JSConstants.Not] = PrepareNotMatcher;
            functions[JSConstants.BitNot] = PrepareBitNotMatcher;
            functions[JSConstants.Spread] = PrepareSpreadMatcher;
            functions[JSConstants.VarDeclarator] = PrepareVarDeclaratorMatcher;
            functions[JSConstants.VarInit] = PrepareVarInitMatcher;
            functions[JSConstants.VarStat] = PrepareVarStatMatcher;
            functions[JSConstants.VoidExpr] = PrepareVoidExprMatcher;
            functions[JSConstants.While] = PrepareWhileMatcher;
            functions[JSConstants.With] = PrepareWithMatcher;
            functions[JSConstants.YieldStat] = PrepareYieldStatMatcher;
        }

		#region Matchers

		/// <summary>
		/// Matches argument-list nodes whose Arguments sequence satisfies one sequence matcher over
		/// JSExpr elements.
		/// </summary>
		public class JSArgListMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Runs against the whole Arguments sequence; its bindings become the bindings of this
			/// matcher.
			/// </summary>
			ISeqMatcher<JSExpr> ArgumentsPropMatcher;
			
			public JSArgListMatcher(ISeqMatcher<JSExpr> ArgumentsPropMatcher):base()
			{
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				// The type test also rejects null, which then falls through to MatchResult.Fail.
				if (compound is JSArgList)
				{
					var c = (JSArgList)compound;
					
					// Starts from an empty successful result so that Combine can merge in the
					// property's bindings.
					var res = new MatchResult(true);
						// Index 0 makes the sequence matcher consider the argument list from its
						// first element.
						var ArgumentsMatchResult = ArgumentsPropMatcher.Match(0, c.Arguments);
					// The property's own failing result is returned as it is, rather than
					// MatchResult.Fail, so any detail it carries reaches the caller.
					if (!ArgumentsMatchResult.Success) return ArgumentsMatchResult;
					res = res.Combine(ArgumentsMatchResult);

					return res;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// A lazy iterator that yields one result for each way the Arguments sequence can
			/// match, starting from the caller's bindings in currBs. A node of the wrong type
			/// yields nothing. Callers must enumerate the sequence to get any result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult = currBs;
				if (compound is JSArgList)
				{
					var c = (JSArgList)compound;
					
					foreach (var ArgumentsMatchResult in ArgumentsPropMatcher.MultiMatch(0, c.Arguments, currentResult, ctxt))
					{
						// With only one property, each yielded value is simply the sequence
						// matcher's result, which already builds on currBs.
						currentResult = ArgumentsMatchResult;
						yield return currentResult;
					}
				}
				else
					yield break;
			}
			/// <summary>
			/// Writes "(JSArgList _: ((@`_.Arguments` :" then the sequence matcher's own pattern,
			/// then ")))". For a sequence pattern P, the full text is "(JSArgList _:
			/// ((@`_.Arguments` :P)))", with three opening and three closing parentheses in
			/// balance.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSArgList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same shape as the argument-list matcher, but it tests array-literal nodes and matches
		/// their Exprs sequence.
		/// </summary>
		public class JSArrayLiteralMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Runs against the literal's whole Exprs sequence, starting at index 0.
			/// </summary>
			ISeqMatcher<JSExpr> ExprsPropMatcher;
			
			public JSArrayLiteralMatcher(ISeqMatcher<JSExpr> ExprsPropMatcher):base()
			{
				this.ExprsPropMatcher = ExprsPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is JSArrayLiteral)
				{
					var c = (JSArrayLiteral)compound;
					
					// The result starts as an empty success, and the Exprs result is merged into
					// it only if that result succeeds.
					var res = new MatchResult(true);
						var ExprsMatchResult = ExprsPropMatcher.Match(0, c.Exprs);
					// An Exprs mismatch ends the match at once and returns that failing result
					// unchanged.
					if (!ExprsMatchResult.Success) return ExprsMatchResult;
					res = res.Combine(ExprsMatchResult);

					return res;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each alternative match of Exprs, built on currBs. Non-array-literal nodes, or
			/// null, yield an empty sequence.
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
			/// For an Exprs pattern P, this emits "(JSArrayLiteral _: ((@`_.Exprs` :P)))".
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
			/// An option matcher for the arrow function's Async property.
			/// </summary>
			OptionMatcher AsyncPropMatcher;
			/// <summary>
			/// Typed as a plain IMatcher, unlike the sequence-typed properties of the other
			/// matchers, so any matcher kind can constrain the arguments.
			/// </summary>
			IMatcher ArgumentsPropMatcher;
			/// <summary>
			/// A choice matcher for the Body property.
			/// </summary>
			ChoiceMatcher BodyPropMatcher;
			
			/// <summary>
			/// Stores the three property matchers exactly as given, with no null checks.
			/// </summary>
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
