    /*
     * Matches a PgBoundSpecFromTo node by checking its Body property and then its Body2 property,
     * each with its own matcher. Match stops at the first property that fails and otherwise
     * combines both results into a success seed. MultiMatchCompound nests the Body2 enumeration
     * inside the Body one, feeding each Body binding into the Body2 matcher, so every compatible
     * pair of alternatives is yielded. GenerateMatchinePattern prints both property clauses joined
     * with "&".
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgBoundSpecFromTo.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgBoundSpecFromToMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            private global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher;
            private global::Zenletia.Common.Tools.Matching.IMatcher Body2PropMatcher;
            /// <summary>
            /// Stores both matchers as given; neither property is optional, so both are always
            /// applied to a node of the right type.
            /// </summary>
            public PgBoundSpecFromToMatcher(global::Zenletia.Common.Tools.Matching.IMatcher BodyPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher Body2PropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
                this.Body2PropMatcher = Body2PropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types. If Body fails, its result is returned and Body2
            /// is never checked.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgBoundSpecFromTo)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgBoundSpecFromTo matchTarget = (PgBoundSpecFromTo)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    propRes = this.BodyPropMatcher.MatchCompound(matchTarget.Body);
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // Reached only after Body has succeeded, so Body2 decides the rest of the
                    // match.
                    propRes = this.Body2PropMatcher.MatchCompound(matchTarget.Body2);
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// A lazy backtracking enumeration that yields nothing for other node types or when
            /// either property has no alternatives.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgBoundSpecFromTo)
                {
                    PgBoundSpecFromTo matchTarget = (PgBoundSpecFromTo)(compound);
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in this.BodyPropMatcher.MultiMatchCompound(matchTarget.Body, ccBs1, ctxt))
                    {
                        ccBs1 = prBs;
                        // Body2 is matched against the bindings of the current Body alternative.
                        // Example: 2 Body alternatives, each accepted by 1 Body2 alternative, give
                        // 2 yields; if Body2 rejects both, there are none.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult sqPrBs in this.Body2PropMatcher.MultiMatchCompound(matchTarget.Body2, ccBs1, ctxt))
                        {
                            ccBs1 = sqPrBs;
                            // Each yield carries bindings from both properties of one branch.
                            yield return ccBs1;
                        }
                    }
                }
                else
                {
                }
            }
            /// <summary>AMG: Override to append the matchine pattern.</summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                // Produces (PgBoundSpecFromTo _: ((@`_.Body` :A)&(@`_.Body2` :B))), where A and B
                // are written by the two property matchers.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgBoundSpecFromTo");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "Body");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.BodyPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                        // The "&" separates the two clauses, in the same order that Match checks
                        // them.
                        builder.Append(value: "&");
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "Body2");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.Body2PropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
