/*
 * Tests whether an AST compound is a TSqlFileFilegroupOption whose FileFilegroup atom and
 * Expression compound both satisfy their own sub-matchers, and writes that test out as pattern
 * text. Match runs one check per property in a fixed order, FileFilegroup then Expression, and
 * stops at the first failure. MultiMatchCompound yields every combination of bindings: each
 * FileFilegroup result is fed as the starting state into the Expression matcher.
 * GenerateMatchinePattern writes the same two property checks, joined by "&", inside a type-tagged
 * group.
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
		/// The two sub-matchers are set once in the constructor and only read afterwards, so one
		/// instance can be reused for many nodes.
		/// </summary>
		public class TSqlFileFilegroupOptionMatcher : BaseTypeMatcher {
				private IMatcher FileFilegroupPropMatcher;
				private IMatcher ExpressionPropMatcher;

			public TSqlFileFilegroupOptionMatcher(
					IMatcher FileFilegroupPropMatcher,
					IMatcher ExpressionPropMatcher) {
				this.FileFilegroupPropMatcher = FileFilegroupPropMatcher;
				this.ExpressionPropMatcher = ExpressionPropMatcher;
			}

			/// <summary>
			/// Starts from a successful empty result and combines in each property's result. A
			/// failing property's own result is returned as is, not MatchResult.Fail, so the caller
			/// sees what the sub-matcher reported. Any other node type fails at once.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlFileFilegroupOption) {
					TSqlFileFilegroupOption _ = (TSqlFileFilegroupOption)compound;
					var res = new MatchResult(true);
					// FileFilegroup goes through the atom entry point and Expression through the
					// compound entry point; swapping them would send a value to the wrong kind of
					// matcher.
					var propres = FileFilegroupPropMatcher.MatchAtom(_.FileFilegroup);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					propres = ExpressionPropMatcher.MatchCompound(_.Expression);
					if (!propres.Success)
						return propres;
					res = res.Combine(propres);
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Backtracking search: each yielded result is a full binding state that carries both
			/// property matches. If either sub-matcher yields nothing, or the node is another type,
			/// the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult crBs = currBs;
				if(compound is TSqlFileFilegroupOption) {
					var _ = (TSqlFileFilegroupOption)compound;
					foreach (var FileFilegroupRes in FileFilegroupPropMatcher.MultiMatchAtom(_.FileFilegroup, crBs, ctxt)){
						crBs = FileFilegroupRes;
						// The inner matcher starts from the binding the current FileFilegroup
						// result produced, so bindings from the first property are visible to the
						// second.
						foreach (var ExpressionRes in ExpressionPropMatcher.MultiMatchCompound(_.Expression, crBs, ctxt)){
							crBs = ExpressionRes;
							yield return crBs;
						}
					}
				}
			}

            /// <summary>
            /// For example, with sub-patterns A and B this writes "(TSqlFileFilegroupOption _:
            /// ((@`_.FileFilegroup` :A)&amp;(@`_.Expression` :B)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlFileFilegroupOption _");

                    // Values match
                    builder.Append(": (");

                        // &'(FileFilegroup' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.FileFilegroup` :");
                            FileFilegroupPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                        builder.Append("&");

                        // &'(Expression' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.Expression` :");
                            ExpressionPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    builder.Append(")");

                // Root pattern
                builder.Append(")");
            }
        }
	}
}
