/*
 * Matches a TSqlMoveTo node by checking its Source and Target compounds with two sub-matchers.
 * Match checks Source first, then Target, and returns the first failing sub-result or the
 * combination of both. MultiMatchCompound yields every pair of bindings, starting each Target
 * search from the binding its Source result produced. GenerateMatchinePattern writes the two
 * checks joined by "&" inside a type-tagged group.
 */
#nullable disable

using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG {
  using AMProcessor = MatcherProcessor;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		/// <summary>
		/// Both properties are compounds, so each sub-matcher is called through its compound entry
		/// points.
		/// </summary>
		public class TSqlMoveToMatcher : BaseTypeMatcher {
				private IMatcher SourcePropMatcher;
				private IMatcher TargetPropMatcher;

			public TSqlMoveToMatcher(
					IMatcher SourcePropMatcher,
					IMatcher TargetPropMatcher) {
				this.SourcePropMatcher = SourcePropMatcher;
				this.TargetPropMatcher = TargetPropMatcher;
			}

			/// <summary>
			/// Starts from a successful empty result; a node of any other type yields
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlMoveTo) {
					TSqlMoveTo _ = (TSqlMoveTo)compound;
					var res = new MatchResult(true);
					var propres = SourcePropMatcher.MatchCompound(_.Source);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					propres = TargetPropMatcher.MatchCompound(_.Target);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// The sequence is empty if the node is not a TSqlMoveTo or if either sub-matcher
			/// yields nothing for it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crBs = currBs;
				if(compound is TSqlMoveTo) {
					TSqlMoveTo _ = (TSqlMoveTo)compound;
					foreach (var SourceRes in SourcePropMatcher.MultiMatchCompound(_.Source, crBs, ctxt)){
						crBs = SourceRes;
						// Target is matched against the state Source just produced, so any
						// bindings Source made carry over into the Target search.
						foreach (var TargetRes in TargetPropMatcher.MultiMatchCompound(_.Target, crBs, ctxt)){
							crBs = TargetRes;
							yield return crBs;
						}
					}
				}
			}

            /// <summary>
            /// Writes "(TSqlMoveTo _: ((@`_.Source` :S)&amp;(@`_.Target` :T)))" for sub-patterns S
            /// and T.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlMoveTo _");

                    // Values match
                    builder.Append(": (");

                        // &'(Source' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Source` :");
                            SourcePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(Target' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Target` :");
                            TargetPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    builder.Append(")");

                // Root pattern
                builder.Append(")");
            }
        }
	}
}
