/*
 * Matches a TSqlScopeResolution node by running LeftPropMatcher on its Left compound and
 * RightPropMatcher on its Right compound, and writes that test as pattern text. MultiMatchCompound
 * yields every combination of bindings, with each Right search starting from the state produced by
 * a Left result. GenerateMatchinePattern wraps both property checks, joined by "&", in a group
 * tagged with the type name.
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
		public partial class TSqlScopeResolutionMatcher : BaseTypeMatcher {

			/// <summary>
			/// Yields nothing for other node types or when either side has no match. Each yielded
			/// state carries the bindings of both sides.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crBs = currBs;
				if(compound is TSqlScopeResolution) {
					var _ = (TSqlScopeResolution)compound;
					foreach (var leftRes in LeftPropMatcher.MultiMatchCompound(_.Left, crBs, ctxt)){
						crBs = leftRes;
						// Right is searched from the Left binding currently in crBs, so a name
						// bound while matching Left is already fixed when Right is matched.
						foreach (var rightRes in RightPropMatcher.MultiMatchCompound(_.Right, crBs, ctxt)){
							crBs = rightRes;
							yield return crBs;
						}
					}
				}
			}

            /// <summary>
            /// Writes "(TSqlScopeResolution _: ((@`_.Left` :L)&amp;(@`_.Right` :R)))" for
            /// sub-patterns L and R.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlScopeResolution _");

                    // Values match
                    builder.Append(": (");

                        // &'(Left' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Left` :");
                            LeftPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(Right' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Right` :");
                            RightPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    builder.Append(")");

                // Root pattern
                builder.Append(")");
            }
        }
	}
}
