/*
 * Matches Python argument-related AST nodes against patterns built from child matchers, one nested
 * matcher class per node type. Each class with methods first checks the runtime type of the
 * compound, then hands each child property, in a fixed order, to the child matcher it was given at
 * construction. Match returns one result: it starts from a success, returns the first failing
 * child result unchanged, and otherwise folds the child successes together with Combine.
 * MultiMatchCompound threads an incoming result through nested loops over each child's
 * alternatives, lazily yielding one result per combination. GenerateMatchinePattern writes a
 * textual pattern that names the node type and joins each property's child pattern with "&".
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Collections.Immutable; 

namespace Miberia.Python.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches a PySimpleArgument whose Expr is required and whose Expr2 is optional, so the
		/// two properties follow different rules.
		/// </summary>
		public class PySimpleArgumentMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			/// <summary>
			/// The Specified flag says whether the pattern expects Expr2 to be present; Matcher is
			/// called only when Specified is true and the node has a value.
			/// </summary>
			private OptionMatcher Expr2PropMatcher;

			public PySimpleArgumentMatcher( IMatcher ExprPropMatcher,  OptionMatcher Expr2PropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
				this.Expr2PropMatcher = Expr2PropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				// Any other node type fails at once, without any child matcher being called.
				if (compound is PySimpleArgument)
				{
					PySimpleArgument targetNode = compound as PySimpleArgument;
					// Seeded with a success so that Combine folds in each property result, even
					// when a node has only one property.
					IMatchResult totalResult = new MatchResult(true);

					IMatchResult ExprPropMatchResult = this.ExprPropMatcher.MatchCompound(targetNode.Expr);
					// Returning the failing child result unchanged stops the match before Expr2 is
					// looked at.
					if (!ExprPropMatchResult.Success)
					    return ExprPropMatchResult;
					totalResult = totalResult.Combine(ExprPropMatchResult);


					IMatchResult Expr2propMatchResult;
					// Presence must agree with the pattern. Value present and Specified means the
					// child matcher decides. Both absent means success. Any mismatch fails: for
					// example, a node with Expr2 against a pattern without it returns
					// MatchResult.Fail.
					if (targetNode.Expr2.HasValue && this.Expr2PropMatcher.Specified)
					     Expr2propMatchResult = this.Expr2PropMatcher.Matcher.MatchCompound(targetNode.Expr2.Value);
					else if (!targetNode.Expr2.HasValue && !this.Expr2PropMatcher.Specified)
					    Expr2propMatchResult = new MatchResult(true);
					else Expr2propMatchResult = MatchResult.Fail;
					if (!Expr2propMatchResult.Success)
					    return Expr2propMatchResult;
					totalResult = totalResult.Combine(Expr2propMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Unlike Match, a node of the wrong type produces an empty sequence rather than a
			/// failed result, and each yielded result extends currBs with the bindings of every
			/// property.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PySimpleArgument)
				{
					PySimpleArgument targetNode = compound as PySimpleArgument;

					// Each Expr alternative becomes the incoming result for the Expr2 step, so
					// bindings from Expr are visible while Expr2 is matched.
					foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(targetNode.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;

						IEnumerable<IMatchResult> Expr2propMatchResult;
						// The mismatch test depends only on the node and the pattern, never on the
						// Expr alternative. It would fail the same way for every alternative, so
						// yield break ends the whole enumeration on the first one, before anything
						// has been yielded.
						if (targetNode.Expr2.HasValue && this.Expr2PropMatcher.Specified)
						     Expr2propMatchResult = this.Expr2PropMatcher.Matcher.MultiMatchCompound(targetNode.Expr2.Value, currentResult, ctxt);
						else if (!targetNode.Expr2.HasValue && !this.Expr2PropMatcher.Specified)
						    Expr2propMatchResult = MatchResult.SingleElementSequence(currentResult);
						else yield break;
						foreach (IMatchResult Expr2MatchResult in Expr2propMatchResult)
						{
							currentResult = Expr2MatchResult;
							// Results are yielded in depth-first order: all Expr2 alternatives for
							// the first Expr alternative, then those for the next.
							yield return currentResult;

						} // foreach Expr2MatchResult
					} // foreach ExprMatchResult

				} // if (compound is PySimpleArgument)

			}// MultiMatchCompound

			/// <summary>
			/// With child patterns X and Y, this writes "(PySimpleArgument _: ((@`_.Expr`
			/// :X)&amp;(@`_.Expr2` :Y)))". The parentheses must stay balanced, because the two
			/// child patterns are embedded inside them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PySimpleArgument _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( "&" );

				builder.Append( "(" );
				builder.Append( "@`_.Expr2` :");
				// The OptionMatcher writes its own pattern text for Expr2, whether or not it is
				// Specified.
				Expr2PropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyArgNamedExpr through its single required NamedExpr property.
		/// </summary>
		public class PyArgNamedExprMatcher : BaseTypeMatcher
		{
			private IMatcher NamedExprPropMatcher;

			public PyArgNamedExprMatcher( IMatcher NamedExprPropMatcher)
			{
				this.NamedExprPropMatcher = NamedExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyArgNamedExpr)
				{
					PyArgNamedExpr targetNode = compound as PyArgNamedExpr;
					IMatchResult totalResult = new MatchResult(true);

					// With only one property, the result is either this child's failure or its
					// success combined with the seed.
					IMatchResult NamedExprPropMatchResult = this.NamedExprPropMatcher.MatchCompound(targetNode.NamedExpr);
					if (!NamedExprPropMatchResult.Success)
					    return NamedExprPropMatchResult;
					totalResult = totalResult.Combine(NamedExprPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyArgNamedExpr)
				{
					PyArgNamedExpr targetNode = compound as PyArgNamedExpr;

					// Each child alternative is yielded as is, so the number of results equals the
					// number the NamedExpr matcher produces for this node.
					foreach (IMatchResult NamedExprMatchResult in NamedExprPropMatcher.MultiMatchCompound(targetNode.NamedExpr, currentResult, ctxt))
					{
						currentResult = NamedExprMatchResult;
						yield return currentResult;

					} // foreach NamedExprMatchResult

				} // if (compound is PyArgNamedExpr)

			}// MultiMatchCompound

			/// <summary>
			/// Produces "(PyArgNamedExpr _: ((@`_.NamedExpr` :X)))" for a child pattern X. No
			/// "&amp;" is written, because there is only one property.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyArgNamedExpr _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.NamedExpr` :");
				NamedExprPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyArgsExprs node: its ArgExprs list goes through a sequence matcher, and its
		/// optional CommaKwargs follows the same presence rule as the other optional properties
		/// here.
		/// </summary>
		public class PyArgsExprsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher over PyArgExpr elements, used instead of IMatcher because
			/// ArgExprs is a list rather than a single node.
			/// </summary>
			private ISeqMatcher<PyArgExpr> ArgExprsPropMatcher;
			private OptionMatcher CommaKwargsPropMatcher;

			public PyArgsExprsMatcher( ISeqMatcher<PyArgExpr> ArgExprsPropMatcher,  OptionMatcher CommaKwargsPropMatcher)
			{
				this.ArgExprsPropMatcher = ArgExprsPropMatcher;
				this.CommaKwargsPropMatcher = CommaKwargsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyArgsExprs)
				{
					PyArgsExprs targetNode = compound as PyArgsExprs;
					IMatchResult totalResult = new MatchResult(true);

					// The sequence match starts at position 0 of ArgExprs; a failing result is
					// returned before CommaKwargs is examined.
					IMatchResult ArgExprsPropMatchResult = this.ArgExprsPropMatcher.Match(0, targetNode.ArgExprs);
					if (!ArgExprsPropMatchResult.Success)
					    return ArgExprsPropMatchResult;
					totalResult = totalResult.Combine(ArgExprsPropMatchResult);


					IMatchResult CommaKwargspropMatchResult;
					// CommaKwargs must be present exactly when the pattern specifies it; otherwise
					// the match fails regardless of how ArgExprs matched.
					if (targetNode.CommaKwargs.HasValue && this.CommaKwargsPropMatcher.Specified)
					     CommaKwargspropMatchResult = this.CommaKwargsPropMatcher.Matcher.MatchCompound(targetNode.CommaKwargs.Value);
					else if (!targetNode.CommaKwargs.HasValue && !this.CommaKwargsPropMatcher.Specified)
					    CommaKwargspropMatchResult = new MatchResult(true);
					else CommaKwargspropMatchResult = MatchResult.Fail;
					if (!CommaKwargspropMatchResult.Success)
					    return CommaKwargspropMatchResult;
					totalResult = totalResult.Combine(CommaKwargspropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyArgsExprs)
				{
					PyArgsExprs targetNode = compound as PyArgsExprs;

					// Every alternative from the sequence matcher, started at position 0 with the
					// incoming result, is tried in turn as the base for the CommaKwargs step.
					foreach (IMatchResult ArgExprsMatchResult in ArgExprsPropMatcher.MultiMatch(0, targetNode.ArgExprs, currentResult, ctxt))
					{
						currentResult = ArgExprsMatchResult;

						IEnumerable<IMatchResult> CommaKwargspropMatchResult;
						// A presence mismatch ends the enumeration on the first sequence
						// alternative, because the check does not depend on which alternative was
						// produced.
						if (targetNode.CommaKwargs.HasValue && this.CommaKwargsPropMatcher.Specified)
						     CommaKwargspropMatchResult = this.CommaKwargsPropMatcher.Matcher.MultiMatchCompound(targetNode.CommaKwargs.Value, currentResult, ctxt);
						else if (!targetNode.CommaKwargs.HasValue && !this.CommaKwargsPropMatcher.Specified)
						    CommaKwargspropMatchResult = MatchResult.SingleElementSequence(currentResult);
						else yield break;
						foreach (IMatchResult CommaKwargsMatchResult in CommaKwargspropMatchResult)
						{
							currentResult = CommaKwargsMatchResult;
							yield return currentResult;

						} // foreach CommaKwargsMatchResult
					} // foreach ArgExprsMatchResult

				} // if (compound is PyArgsExprs)

			}// MultiMatchCompound

			/// <summary>
			/// Produces "(PyArgsExprs _: ((@`_.ArgExprs` :S)&amp;(@`_.CommaKwargs` :C)))", where S
			/// and C are the texts written by the sequence matcher and the option matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyArgsExprs _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.ArgExprs` :");
				ArgExprsPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( "&" );

				builder.Append( "(" );
				builder.Append( "@`_.CommaKwargs` :");
				CommaKwargsPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyArgsKwargs through its single required Kwargs property.
		/// </summary>
		public class PyArgsKwargsMatcher : BaseTypeMatcher
		{
			private IMatcher KwargsPropMatcher;

			public PyArgsKwargsMatcher( IMatcher KwargsPropMatcher)
			{
				this.KwargsPropMatcher = KwargsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyArgsKwargs)
				{
					PyArgsKwargs targetNode = compound as PyArgsKwargs;
					IMatchResult totalResult = new MatchResult(true);

					IMatchResult KwargsPropMatchResult = this.KwargsPropMatcher.MatchCompound(targetNode.Kwargs);
					if (!KwargsPropMatchResult.Success)
					    return KwargsPropMatchResult;
					totalResult = totalResult.Combine(KwargsPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyArgsKwargs)
				{
					PyArgsKwargs targetNode = compound as PyArgsKwargs;

					// Forwards each Kwargs alternative directly, so the number of results equals
					// the number the Kwargs matcher produces.
					foreach (IMatchResult KwargsMatchResult in KwargsPropMatcher.MultiMatchCompound(targetNode.Kwargs, currentResult, ctxt))
					{
						currentResult = KwargsMatchResult;
						yield return currentResult;

					} // foreach KwargsMatchResult

				} // if (compound is PyArgsKwargs)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyArgsKwargs _: ((@`_.Kwargs` :X)))" for a child pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyArgsKwargs _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.Kwargs` :");
				KwargsPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyArgStarExpr through its single required StarredExpr property.
		/// </summary>
		public class PyArgStarExprMatcher : BaseTypeMatcher
		{
			private IMatcher StarredExprPropMatcher;

			public PyArgStarExprMatcher( IMatcher StarredExprPropMatcher)
			{
				this.StarredExprPropMatcher = StarredExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyArgStarExpr)
				{
					PyArgStarExpr targetNode = compound as PyArgStarExpr;
					IMatchResult totalResult = new MatchResult(true);

					// The node's own type test has already passed, so the outcome depends on the
					// StarredExpr child alone.
					IMatchResult StarredExprPropMatchResult = this.StarredExprPropMatcher.MatchCompound(targetNode.StarredExpr);
					if (!StarredExprPropMatchResult.Success)
					    return StarredExprPropMatchResult;
					totalResult = totalResult.Combine(StarredExprPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyArgStarExpr)
				{
					PyArgStarExpr targetNode = compound as PyArgStarExpr;

					// Each StarredExpr alternative is yielded with the bindings it added on top of
					// currBs.
					foreach (IMatchResult StarredExprMatchResult in StarredExprPropMatcher.MultiMatchCompound(targetNode.StarredExpr, currentResult, ctxt))
					{
						currentResult = StarredExprMatchResult;
						yield return currentResult;

					} // foreach StarredExprMatchResult

				} // if (compound is PyArgStarExpr)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyArgStarExpr _: ((@`_.StarredExpr` :X)))" for a child pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyArgStarExpr _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.StarredExpr` :");
				StarredExprPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyArguments node: Args is a required compound, and Comma is an optional
		/// property matched as an atom rather than a compound.
		/// </summary>
		public class PyArgumentsMatcher : BaseTypeMatcher
		{
			private IMatcher ArgsPropMatcher;
			/// <summary>
			/// Unlike the other optional properties in this class set, the inner Matcher here is
			/// called with MatchAtom and MultiMatchAtom, because Comma holds an atom value.
			/// </summary>
			private OptionMatcher CommaPropMatcher;

			public PyArgumentsMatcher( IMatcher ArgsPropMatcher,  OptionMatcher CommaPropMatcher)
			{
				this.ArgsPropMatcher = ArgsPropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyArguments)
				{
					PyArguments targetNode = compound as PyArguments;
					IMatchResult totalResult = new MatchResult(true);

					// Args is matched first, so a failing Args skips the Comma check entirely.
					IMatchResult ArgsPropMatchResult = this.ArgsPropMatcher.MatchCompound(targetNode.Args);
					if (!ArgsPropMatchResult.Success)
					    return ArgsPropMatchResult;
					totalResult = totalResult.Combine(ArgsPropMatchResult);


					IMatchResult CommapropMatchResult;
					// Comma must be present exactly when the pattern specifies it. For example, a
					// trailing comma in the node against a pattern without one fails, and so does
					// the reverse.
					if (targetNode.Comma.HasValue && this.CommaPropMatcher.Specified)
					     CommapropMatchResult = this.CommaPropMatcher.Matcher.MatchAtom(targetNode.Comma.Value);
					else if (!targetNode.Comma.HasValue && !this.CommaPropMatcher.Specified)
					    CommapropMatchResult = new MatchResult(true);
					else CommapropMatchResult = MatchResult.Fail;
					if (!CommapropMatchResult.Success)
					    return CommapropMatchResult;
					totalResult = totalResult.Combine(CommapropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyArguments)
				{
					PyArguments targetNode = compound as PyArguments;

					foreach (IMatchResult ArgsMatchResult in ArgsPropMatcher.MultiMatchCompound(targetNode.Args, currentResult, ctxt))
					{
						currentResult = ArgsMatchResult;

						IEnumerable<IMatchResult> CommapropMatchResult;
						// Same presence rule as in Match, but here the atom alternatives are
						// enumerated with the result from the current Args alternative.
						if (targetNode.Comma.HasValue && this.CommaPropMatcher.Specified)
						     CommapropMatchResult = this.CommaPropMatcher.Matcher.MultiMatchAtom(targetNode.Comma.Value, currentResult, ctxt);
						else if (!targetNode.Comma.HasValue && !this.CommaPropMatcher.Specified)
						    CommapropMatchResult = MatchResult.SingleElementSequence(currentResult);
						else yield break;
						foreach (IMatchResult CommaMatchResult in CommapropMatchResult)
						{
							currentResult = CommaMatchResult;
							yield return currentResult;

						} // foreach CommaMatchResult
					} // foreach ArgsMatchResult

				} // if (compound is PyArguments)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyArguments _: ((@`_.Args` :X)&amp;(@`_.Comma` :C)))", with C written by
			/// the option matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyArguments _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.Args` :");
				ArgsPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( "&" );

				builder.Append( "(" );
				builder.Append( "@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyCommaKwargs through its single required Kwargs property, in the same way as
		/// the PyArgsKwargs matcher but against a different node type.
		/// </summary>
		public class PyCommaKwargsMatcher : BaseTypeMatcher
		{
			private IMatcher KwargsPropMatcher;

			public PyCommaKwargsMatcher( IMatcher KwargsPropMatcher)
			{
				this.KwargsPropMatcher = KwargsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyCommaKwargs)
				{
					PyCommaKwargs targetNode = compound as PyCommaKwargs;
					IMatchResult totalResult = new MatchResult(true);

					// The type check above keeps PyArgsKwargs nodes out, even though both node
					// types expose a Kwargs property.
					IMatchResult KwargsPropMatchResult = this.KwargsPropMatcher.MatchCompound(targetNode.Kwargs);
					if (!KwargsPropMatchResult.Success)
					    return KwargsPropMatchResult;
					totalResult = totalResult.Combine(KwargsPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyCommaKwargs)
				{
					PyCommaKwargs targetNode = compound as PyCommaKwargs;

					// Each Kwargs alternative is yielded with the bindings it added on top of
					// currBs.
					foreach (IMatchResult KwargsMatchResult in KwargsPropMatcher.MultiMatchCompound(targetNode.Kwargs, currentResult, ctxt))
					{
						currentResult = KwargsMatchResult;
						yield return currentResult;

					} // foreach KwargsMatchResult

				} // if (compound is PyCommaKwargs)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyCommaKwargs _: ((@`_.Kwargs` :X)))" for a child pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyCommaKwargs _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.Kwargs` :");
				KwargsPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyDoubleStarExpr through its single required Expr property.
		/// </summary>
		public class PyDoubleStarExprMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;

			public PyDoubleStarExprMatcher( IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyDoubleStarExpr)
				{
					PyDoubleStarExpr targetNode = compound as PyDoubleStarExpr;
					IMatchResult totalResult = new MatchResult(true);

					// Only the Expr child is consulted once the type check has passed.
					IMatchResult ExprPropMatchResult = this.ExprPropMatcher.MatchCompound(targetNode.Expr);
					if (!ExprPropMatchResult.Success)
					    return ExprPropMatchResult;
					totalResult = totalResult.Combine(ExprPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyDoubleStarExpr)
				{
					PyDoubleStarExpr targetNode = compound as PyDoubleStarExpr;

					// Each alternative from the Expr matcher is yielded with the bindings it added
					// on top of currBs.
					foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(targetNode.Expr, currentResult, ctxt))
					{
						currentResult = ExprMatchResult;
						yield return currentResult;

					} // foreach ExprMatchResult

				} // if (compound is PyDoubleStarExpr)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyDoubleStarExpr _: ((@`_.Expr` :X)))" for a child pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyDoubleStarExpr _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyKwarg by its Name atom and then its Expr compound; both properties are
		/// required, so there is no presence rule.
		/// </summary>
		public class PyKwargMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher ExprPropMatcher;

			public PyKwargMatcher( IMatcher NamePropMatcher,  IMatcher ExprPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyKwarg)
				{
					PyKwarg targetNode = compound as PyKwarg;
					IMatchResult totalResult = new MatchResult(true);

					// Name is checked first as an atom; a name mismatch returns before the usually
					// larger Expr subtree is visited.
					IMatchResult NamePropMatchResult = this.NamePropMatcher.MatchAtom(targetNode.Name);
					if (!NamePropMatchResult.Success)
					    return NamePropMatchResult;
					totalResult = totalResult.Combine(NamePropMatchResult);


					// Reached only after Name has succeeded; the final result combines the seed,
					// the Name result and the Expr result, in that order.
					IMatchResult ExprPropMatchResult = this.ExprPropMatcher.MatchCompound(targetNode.Expr);
					if (!ExprPropMatchResult.Success)
					    return ExprPropMatchResult;
					totalResult = totalResult.Combine(ExprPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyKwarg)
				{
					PyKwarg targetNode = compound as PyKwarg;

					// Each Name alternative is the base for matching Expr, so bindings made on the
					// name are visible while Expr is matched.
					foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(targetNode.Name, currentResult, ctxt))
					{
						currentResult = NameMatchResult;

						// Yields one result per pair of alternatives. For example, one Name
						// alternative and two Expr alternatives give two results.
						foreach (IMatchResult ExprMatchResult in ExprPropMatcher.MultiMatchCompound(targetNode.Expr, currentResult, ctxt))
						{
							currentResult = ExprMatchResult;
							yield return currentResult;

						} // foreach ExprMatchResult
					} // foreach NameMatchResult

				} // if (compound is PyKwarg)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyKwarg _: ((@`_.Name` :N)&amp;(@`_.Expr` :E)))" for child patterns N and
			/// E.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyKwarg _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( "&" );

				builder.Append( "(" );
				builder.Append( "@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		/// <summary>
		/// Matches a PyKwargOrDoubleStarDoubleStar through its single required DoubleStarExpr
		/// property.
		/// </summary>
		public class PyKwargOrDoubleStarDoubleStarMatcher : BaseTypeMatcher
		{
			private IMatcher DoubleStarExprPropMatcher;

			public PyKwargOrDoubleStarDoubleStarMatcher( IMatcher DoubleStarExprPropMatcher)
			{
				this.DoubleStarExprPropMatcher = DoubleStarExprPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is PyKwargOrDoubleStarDoubleStar)
				{
					PyKwargOrDoubleStarDoubleStar targetNode = compound as PyKwargOrDoubleStarDoubleStar;
					IMatchResult totalResult = new MatchResult(true);

					// Any failure from the DoubleStarExpr child is returned as is, so the caller
					// sees the child's own failing result.
					IMatchResult DoubleStarExprPropMatchResult = this.DoubleStarExprPropMatcher.MatchCompound(targetNode.DoubleStarExpr);
					if (!DoubleStarExprPropMatchResult.Success)
					    return DoubleStarExprPropMatchResult;
					totalResult = totalResult.Combine(DoubleStarExprPropMatchResult);

					return totalResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currentResult  = currBs;
				if (compound is PyKwargOrDoubleStarDoubleStar)
				{
					PyKwargOrDoubleStarDoubleStar targetNode = compound as PyKwargOrDoubleStarDoubleStar;

					// Each DoubleStarExpr alternative is yielded unchanged, so the number of
					// results equals the number the child produces.
					foreach (IMatchResult DoubleStarExprMatchResult in DoubleStarExprPropMatcher.MultiMatchCompound(targetNode.DoubleStarExpr, currentResult, ctxt))
					{
						currentResult = DoubleStarExprMatchResult;
						yield return currentResult;

					} // foreach DoubleStarExprMatchResult

				} // if (compound is PyKwargOrDoubleStarDoubleStar)

			}// MultiMatchCompound

			/// <summary>
			/// Writes "(PyKwargOrDoubleStarDoubleStar _: ((@`_.DoubleStarExpr` :X)))" for a child
			/// pattern X.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append( "(");
				builder.Append( "PyKwargOrDoubleStarDoubleStar _" );
				builder.Append( ": (" );

				builder.Append( "(" );
				builder.Append( "@`_.DoubleStarExpr` :");
				DoubleStarExprPropMatcher.GenerateMatchinePattern(builder);

				builder.Append( ")" );
				builder.Append( ")" );

				builder.Append( ")" );
			}

		}

		public partial class PyKwargOrDoubleStarKwargMatcher : BaseTypeMatcher
		{
			private IMatcher KwargPropMatcher;

		}

	} // MatcherProcessor
}
