/*
 * Matches a TSqlFileOrFilegroups node whose single FileOrFileGroup property is a two-way choice:
 * Kind 1 holds an atom in Value1 and Kind 2 holds a compound in Value2. The ChoiceMatcher carries
 * the Kind it expects plus one inner matcher. Both Match and MultiMatchCompound first require the
 * node's Kind to equal the matcher's Kind, then pass the value for that Kind to the inner matcher.
 * GenerateMatchinePattern writes the property check inside a type-tagged group.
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
		/// One ChoiceMatcher serves both branches. Its Kind picks which branch can succeed, and its
		/// Matcher is used as an atom matcher or a compound matcher depending on that Kind.
		/// </summary>
		public class TSqlFileOrFilegroupsMatcher : BaseTypeMatcher {
				private ChoiceMatcher FileOrFileGroupPropMatcher;

			public TSqlFileOrFilegroupsMatcher(
					ChoiceMatcher FileOrFileGroupPropMatcher) {
				this.FileOrFileGroupPropMatcher = FileOrFileGroupPropMatcher;
			}

			/// <summary>
			/// Example: node Kind 2 with matcher Kind 2 leads to Matcher.MatchCompound(Value2).
			/// Node Kind 1 with matcher Kind 2 fails with no call to the inner matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is TSqlFileOrFilegroups) {
					TSqlFileOrFilegroups _ = (TSqlFileOrFilegroups)compound;
					var res = new MatchResult(true);
					IMatchResult propRes;
					if (_.FileOrFileGroup.Kind == FileOrFileGroupPropMatcher.Kind) {
						// Kinds equal but outside 1 and 2 also fails, so only those two branches
						// can ever match.
						if (_.FileOrFileGroup.Kind == 1)
							propRes = FileOrFileGroupPropMatcher.Matcher.MatchAtom(_.FileOrFileGroup.Value1);
						else if (_.FileOrFileGroup.Kind == 2)
							propRes = FileOrFileGroupPropMatcher.Matcher.MatchCompound(_.FileOrFileGroup.Value2);
						else
							propRes = MatchResult.Fail;
					} else {
						propRes = MatchResult.Fail;
					}
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					return res;
				}
				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields nothing when the type or Kind differs or the Kind is not 1 or 2. Otherwise it
			/// passes on each binding the inner matcher yields for the selected value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult at = currBs;
				if(compound is TSqlFileOrFilegroups) {
					TSqlFileOrFilegroups _ = (TSqlFileOrFilegroups)compound;
					if (_.FileOrFileGroup.Kind == FileOrFileGroupPropMatcher.Kind) {
						if (_.FileOrFileGroup.Kind == 1) {
							foreach (var propRes in FileOrFileGroupPropMatcher.Matcher.MultiMatchAtom(_.FileOrFileGroup.Value1, at, ctxt)) {
								at = propRes;
								yield return at;
							}
						}
						else if (_.FileOrFileGroup.Kind == 2) {
							foreach (var propRes in FileOrFileGroupPropMatcher.Matcher.MultiMatchCompound(_.FileOrFileGroup.Value2, at, ctxt)) {
								at = propRes;
								yield return at;
							}
						}
						else {
                            // Kind agrees but is neither 1 nor 2: ends the sequence with no
                            // results.
                            yield break;
                        }
					}
				}
			}

            /// <summary>
            /// With inner pattern C this writes "(TSqlFileOrFilegroups _: ((@`_.FileOrFileGroup`
            /// :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Root pattern
                builder.Append("(");
                    // Type match
                    builder.Append("TSqlFileOrFilegroups _");

                    // Values match
                    builder.Append(": (");

                        // &'(FileOrFileGroup' PropMatcher ')'
                        builder.Append("(");
                            builder.Append("@`_.FileOrFileGroup` :");
                            FileOrFileGroupPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(")");

                    builder.Append(")");

                // Root pattern
                builder.Append(")");
            }
        }
	}
}
