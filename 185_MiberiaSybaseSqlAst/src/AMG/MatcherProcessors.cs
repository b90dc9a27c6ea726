/*
 * Matches Sybase message, comment-on-foreign-key and delete AST nodes against patterns built from
 * one sub-matcher per node property. Each matcher first checks the node's runtime type, then hands
 * each property to its own sub-matcher in declaration order. Match gives one combined result and
 * stops at the first failing property. MultiMatchCompound enumerates every binding state, passing
 * the state yielded by one property's matcher into the next property's matcher, so results are the
 * cross product of property alternatives. GenerateMatchinePattern writes the same structure as
 * text, with property sub-patterns joined by "&".
 */
using Miberia.Assessment.AssessmentMode;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using AST = Zenletia.Common.AST;

// ======================================================================== //
//                             GENERATED CODE                               //
// ======================================================================== //
//                             DO NOT MODIFY                                //
// ======================================================================== //

namespace Miberia.Sybase.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		// :::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyMessageClientType ::::::: //
		// :::::::::::::::::::::::::::::::::::: //

		public partial class SyMessageClientTypeMatcher : BaseTypeMatcher {

			/// <summary>
			/// Only the MessageType property is checked; each binding state its matcher yields is
			/// passed straight through, and a node of any other type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyMessageClientType) {
					var realCompound = (SyMessageClientType)compound;
					foreach (var msR in MessageTypePropMatcher.MultiMatchAtom(realCompound.MessageType, currBsCopy, ctxt)) {
						currBsCopy = msR;
						yield return currBsCopy;
					}
				}
			}
			
			/// <summary>
			/// Produces text of the form "(SyMessageClientType _: ((@`_.MessageType` :P)))", where
			/// P is whatever the property matcher writes for itself.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyMessageClientType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MessageType` :");
				MessageTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

		}

		// :::::::::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyMessageConsoleDestination ::::::: //
		// :::::::::::::::::::::::::::::::::::::::::: //

		public class SyMessageConsoleDestinationMatcher : BaseTypeMatcher {

			/// <summary>
			/// The node type has no properties to check, so the type test alone decides success or
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound) {
				IMatchResult back;
				if (compound is SyMessageConsoleDestination) {
					var realCompound = (SyMessageConsoleDestination)compound;
					back = new MatchResult(true);
				} else {
					back = MatchResult.Fail;
				}
				return back;
			}
			
			/// <summary>
			/// Yields the incoming binding state unchanged exactly once on a type match, adding no
			/// bindings, or nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyMessageConsoleDestination) {
					var realCompound = (SyMessageConsoleDestination)compound;
					yield return currBsCopy;
				} else {
					yield break;
				}
			}
			
			/// <summary>
			/// With no properties the pattern is just "(SyMessageConsoleDestination _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyMessageConsoleDestination _");
				builder.Append(")");
			}

		}

		// :::::::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyMessageDebugOnly ::::::: //
		// :::::::::::::::::::::::::::::::::::::::: //

		public class SyMessageDebugOnlyMatcher : BaseTypeMatcher {

			/// <summary>
			/// Like the console-destination matcher, success depends on the node type alone.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound) {
				IMatchResult back;
				if (compound is SyMessageDebugOnly) {
					var realCompound = (SyMessageDebugOnly)compound;
					back = new MatchResult(true);
				} else {
					back = MatchResult.Fail;
				}
				return back;
			}
			
			/// <summary>
			/// On a type match the caller's binding state passes through once with nothing added;
			/// otherwise the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyMessageDebugOnly) {
					var realCompound = (SyMessageDebugOnly)compound;
					yield return currBsCopy;
				} else {
					yield break;
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyMessageDebugOnly _");
				builder.Append(")");
			}

		}

		// ::::::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyMessageDestination ::::::: //
		// ::::::::::::::::::::::::::::::::::::::: //

		public class SyMessageDestinationMatcher : BaseTypeMatcher {

			/// <summary>
			/// Starts from a success result and merges each property result into it with Combine; a
			/// failing property result is returned as-is rather than replaced by MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound) {
				IMatchResult back;
				if (compound is SyMessageDestination) {
					var realCompound = (SyMessageDestination)compound;
					back = new MatchResult(true);
					IMatchResult propResult;
					propResult = MessageDestinationTypePropMatcher.MatchCompound(realCompound.MessageDestinationType);
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
					// DebugOnly is optional, so its value's presence must agree with whether the
					// OptionMatcher was specified: value present and specified delegates to the
					// inner matcher, neither gives success, and a mismatch such as a value with an
					// unspecified matcher fails.
					if (realCompound.DebugOnly.HasValue && DebugOnlyPropMatcher.Specified) {
						propResult = DebugOnlyPropMatcher.Matcher.MatchCompound(realCompound.DebugOnly.Value);
					} else if (!realCompound.DebugOnly.HasValue && !DebugOnlyPropMatcher.Specified) {
						propResult = new MatchResult(true);
					} else {
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
				} else {
					back = MatchResult.Fail;
				}
				return back;
			}
			
			/// <summary>
			/// Each binding state from MessageDestinationType becomes the input for the DebugOnly
			/// match, so two results from the first property and one from the second give two
			/// yielded states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyMessageDestination) {
					var realCompound = (SyMessageDestination)compound;
					foreach (var msR in MessageDestinationTypePropMatcher.MultiMatchCompound(realCompound.MessageDestinationType, currBsCopy, ctxt)) {
						currBsCopy = msR;
						IEnumerable<IMatchResult> matchRes;
						if (realCompound.DebugOnly.HasValue && DebugOnlyPropMatcher.Specified) {
							matchRes = DebugOnlyPropMatcher.Matcher.MultiMatchCompound(realCompound.DebugOnly.Value, currBsCopy, ctxt);
						} else if (!realCompound.DebugOnly.HasValue && !DebugOnlyPropMatcher.Specified) {
							// With no value and no specified matcher, the current binding state is
							// passed through as a single-element sequence so the inner loop still
							// yields it once.
							matchRes = MatchResult.SingleElementSequence(currBsCopy);
						} else {
							// The presence mismatch does not depend on the binding state, so
							// leaving the outer loop here means the enumeration yields nothing at
							// all.
							break;
						}
						foreach (var innerBs in matchRes) {
							currBsCopy = innerBs;
							yield return currBsCopy;
						}
					}
				}
			}
			
			/// <summary>
			/// Example output: "(SyMessageDestination _: ((@`_.MessageDestinationType`
			/// :A)&amp;(@`_.DebugOnly` :B)))", with A and B written by the two property matchers.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyMessageDestination _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MessageDestinationType` :");
				MessageDestinationTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DebugOnly` :");
				DebugOnlyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			/// <summary>
			/// Takes a plain matcher for the required MessageDestinationType and an OptionMatcher
			/// for the optional DebugOnly value.
			/// </summary>
			public SyMessageDestinationMatcher(IMatcher MessageDestinationTypePropMatcher, OptionMatcher DebugOnlyPropMatcher) {
				this.MessageDestinationTypePropMatcher = MessageDestinationTypePropMatcher;
				this.DebugOnlyPropMatcher = DebugOnlyPropMatcher;
			}

			private IMatcher MessageDestinationTypePropMatcher;

			private OptionMatcher DebugOnlyPropMatcher;

		}

		// ::::::::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyMessageLogDestination ::::::: //
		// ::::::::::::::::::::::::::::::::::::::::: //

		public class SyMessageLogDestinationMatcher : BaseTypeMatcher {

			/// <summary>
			/// The only property, LogType, is optional and matched as an atom rather than a
			/// compound; the same presence-versus-Specified rule as the other optional properties
			/// decides the outcome.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound) {
				IMatchResult back;
				if (compound is SyMessageLogDestination) {
					var realCompound = (SyMessageLogDestination)compound;
					back = new MatchResult(true);
					IMatchResult propResult;
					if (realCompound.LogType.HasValue && LogTypePropMatcher.Specified) {
						propResult = LogTypePropMatcher.Matcher.MatchAtom(realCompound.LogType.Value);
					} else if (!realCompound.LogType.HasValue && !LogTypePropMatcher.Specified) {
						propResult = new MatchResult(true);
					} else {
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
				} else {
					back = MatchResult.Fail;
				}
				return back;
			}
			
			/// <summary>
			/// Picks the sequence of binding states from the LogType presence rule, then yields
			/// each one; a presence mismatch ends the enumeration before anything is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyMessageLogDestination) {
					var realCompound = (SyMessageLogDestination)compound;
					IEnumerable<IMatchResult> matchRes;
					if (realCompound.LogType.HasValue && LogTypePropMatcher.Specified) {
						matchRes = LogTypePropMatcher.Matcher.MultiMatchAtom(realCompound.LogType.Value, currBsCopy, ctxt);
					} else if (!realCompound.LogType.HasValue && !LogTypePropMatcher.Specified) {
						matchRes = MatchResult.SingleElementSequence(currBsCopy);
					} else {
						yield break;
					}
					foreach (var msR in matchRes) {
						currBsCopy = msR;
						yield return currBsCopy;
					}
				}
			}
			
			/// <summary>
			/// Writes "(SyMessageLogDestination _: ((@`_.LogType` :P)))", where P is the option
			/// matcher's own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyMessageLogDestination _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LogType` :");
				LogTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			/// <summary>
			/// The single argument is kept as the LogType option matcher that Match,
			/// MultiMatchCompound and GenerateMatchinePattern all read.
			/// </summary>
			public SyMessageLogDestinationMatcher(OptionMatcher LogTypePropMatcher) {
				this.LogTypePropMatcher = LogTypePropMatcher;
			}

			private OptionMatcher LogTypePropMatcher;

		}

		// ::::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyMessageStatement ::::::: //
		// ::::::::::::::::::::::::::::::::::::: //

		public class SyMessageStatementMatcher : BaseTypeMatcher {

			/// <summary>
			/// Checks Expressions, then MessageType, then Destination, returning the first failing
			/// result; later properties are not examined once one fails.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound) {
				IMatchResult back;
				if (compound is SyMessageStatement) {
					var realCompound = (SyMessageStatement)compound;
					back = new MatchResult(true);
					IMatchResult propResult;
					// The sequence matcher receives 0 along with the whole Expressions list; the
					// method it calls here is Match, whereas MultiMatchCompound calls MultiMatch
					// with the same arguments.
					propResult = ExpressionsPropMatcher.Match(0, realCompound.Expressions);
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
					// MessageType and Destination are optional values, each following the rule
					// that presence must agree with the option matcher's Specified flag.
					if (realCompound.MessageType.HasValue && MessageTypePropMatcher.Specified) {
						propResult = MessageTypePropMatcher.Matcher.MatchCompound(realCompound.MessageType.Value);
					} else if (!realCompound.MessageType.HasValue && !MessageTypePropMatcher.Specified) {
						propResult = new MatchResult(true);
					} else {
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
					if (realCompound.Destination.HasValue && DestinationPropMatcher.Specified) {
						propResult = DestinationPropMatcher.Matcher.MatchCompound(realCompound.Destination.Value);
					} else if (!realCompound.Destination.HasValue && !DestinationPropMatcher.Specified) {
						propResult = new MatchResult(true);
					} else {
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
				} else {
					back = MatchResult.Fail;
				}
				return back;
			}
			
			/// <summary>
			/// Three nested loops thread the binding state through Expressions, MessageType and
			/// Destination in that order; for example two expression bindings, one type binding and
			/// two destination bindings give four yielded states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyMessageStatement) {
					var realCompound = (SyMessageStatement)compound;
					foreach (var msR in ExpressionsPropMatcher.MultiMatch(0, realCompound.Expressions, currBsCopy, ctxt)) {
						currBsCopy = msR;
						IEnumerable<IMatchResult> typeRes;
						if (realCompound.MessageType.HasValue && MessageTypePropMatcher.Specified) {
							typeRes = MessageTypePropMatcher.Matcher.MultiMatchCompound(realCompound.MessageType.Value, currBsCopy, ctxt);
						} else if (!realCompound.MessageType.HasValue && !MessageTypePropMatcher.Specified) {
							typeRes = MatchResult.SingleElementSequence(currBsCopy);
						} else {
							// A MessageType presence mismatch holds for every expression binding,
							// so leaving the loop here yields nothing.
							break;
						}
						foreach (var innerBs in typeRes) {
							currBsCopy = innerBs;
							IEnumerable<IMatchResult> destinationRes;
							if (realCompound.Destination.HasValue && DestinationPropMatcher.Specified) {
								destinationRes = DestinationPropMatcher.Matcher.MultiMatchCompound(realCompound.Destination.Value, currBsCopy, ctxt);
							} else if (!realCompound.Destination.HasValue && !DestinationPropMatcher.Specified) {
								destinationRes = MatchResult.SingleElementSequence(currBsCopy);
							} else {
								// A Destination mismatch is likewise independent of the binding
								// state and is hit on the first inner pass, so the whole
								// enumeration yields nothing.
								yield break;
							}
							foreach (var innerBs2 in destinationRes) {
								currBsCopy = innerBs2;
								yield return currBsCopy;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// The pattern lists the three property patterns joined by "&amp;" in the same order
			/// the matching methods check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyMessageStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expressions` :");
				ExpressionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MessageType` :");
				MessageTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Destination` :");
				DestinationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			/// <summary>
			/// Expressions needs a sequence matcher over SqlExpr elements, while the two optional
			/// properties take OptionMatcher instances.
			/// </summary>
			public SyMessageStatementMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExpressionsPropMatcher, OptionMatcher MessageTypePropMatcher, OptionMatcher DestinationPropMatcher) {
				this.ExpressionsPropMatcher = ExpressionsPropMatcher;
				this.MessageTypePropMatcher = MessageTypePropMatcher;
				this.DestinationPropMatcher = DestinationPropMatcher;
			}

			private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExpressionsPropMatcher;

			private OptionMatcher MessageTypePropMatcher;

			private OptionMatcher DestinationPropMatcher;

		}

		// ::::::::::::::::::::::::::::::::::::::::::: //
		// ::::::: Class SyCommentOnForeignKey ::::::: //
		// ::::::::::::::::::::::::::::::::::::::::::: //

		public class SyCommentOnForeignKeyMatcher : BaseTypeMatcher {

			/// <summary>
			/// The node is checked through its required ObjectName property alone; that property's
			/// failing result is returned unchanged.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound) {
				IMatchResult back;
				if (compound is SyCommentOnForeignKey) {
					var realCompound = (SyCommentOnForeignKey)compound;
					back = new MatchResult(true);
					IMatchResult propResult;
					propResult = ObjectNamePropMatcher.MatchCompound(realCompound.ObjectName);
					if (!propResult.Success) {
						return propResult;
					}
					back = back.Combine(propResult);
				} else {
					back = MatchResult.Fail;
				}
				return back;
			}
			
			/// <summary>
			/// Every binding state the ObjectName matcher yields is passed through in order; a node
			/// of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var currBsCopy = currBs;
				if (compound is SyCommentOnForeignKey) {
					var realCompound = (SyCommentOnForeignKey)compound;
					foreach (var msR in ObjectNamePropMatcher.MultiMatchCompound(realCompound.ObjectName, currBsCopy, ctxt)) {
						currBsCopy = msR;
						yield return currBsCopy;
					}
				}
			}
			
			/// <summary>
			/// Example output: "(SyCommentOnForeignKey _: ((@`_.ObjectName` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SyCommentOnForeignKey _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ObjectName` :");
				ObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
			/// <summary>
			/// Stores the matcher that the three methods above apply to the ObjectName property.
			/// </summary>
			public SyCommentOnForeignKeyMatcher(IMatcher ObjectNamePropMatcher) {
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
			}

			private IMatcher ObjectNamePropMatcher;

		}

		// :::::::::::::::::::::::::::::::: //
		// ::::::: Class SyDelete ::::::: //
		// :::::::::::::::::::::::::::::::: //

		public partial class SyDeleteMatcher : BaseTypeMatcher {
			
			/// <summary>
			/// All ten delete-statement properties are wrapped in OptionMatcher, so each is held as
			/// an optional value whose presence is checked against the matcher's Specified flag.
			/// </summary>
			public SyDeleteMatcher(OptionMatcher TopClausePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher TableNamePropMatcher, OptionMatcher AliasPropMatcher, OptionMatcher WithHintPropMatcher, OptionMatcher OutputClausePropMatcher, OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher OptionClausePropMatcher, OptionMatcher UsingPropMatcher) {
				this.TopClausePropMatcher = TopClausePropMatcher;
				this.FromPropMatcher = FromPropMatcher;
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.AliasPropMatcher = AliasPropMatcher;
				this.WithHintPropMatcher = WithHintPropMatcher;
				this.OutputClausePropMatcher = OutputClausePropMatcher;
				this.FromClausePropMatcher = FromClausePropMatcher;
				this.WherePropMatcher = WherePropMatcher;
				this.OptionClausePropMatcher = OptionClausePropMatcher;
				this.UsingPropMatcher = UsingPropMatcher;
			}
			
			/// <summary>
			/// Each field keeps the option matcher for the property its name shows; the constructor
			/// sets every one of them.
			/// </summary>
			private OptionMatcher TopClausePropMatcher;

			private OptionMatcher FromPropMatcher;

			private OptionMatcher TableNamePropMatcher;

			private OptionMatcher AliasPropMatcher;

			private OptionMatcher WithHintPropMatcher;

			private OptionMatcher OutputClausePropMatcher;

			private OptionMatcher FromClausePropMatcher;

			private OptionMatcher WherePropMatcher;

			private OptionMatcher OptionClausePropMatcher;

			private OptionMatcher UsingPropMatcher;

		}
	}
}
