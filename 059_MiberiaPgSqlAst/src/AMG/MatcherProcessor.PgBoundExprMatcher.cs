    /*
     * Matches a PgBoundExpr node by its single BoundExpr property, which holds one of two
     * alternatives chosen by Kind. A ChoiceMatcher applies only when its Kind equals the node's
     * Kind. Kind 1 sends Value1 to the matcher as an atom, and Kind 2 sends Value2 as a compound.
     * Match returns one result, MultiMatchCompound enumerates every binding the chosen matcher
     * allows, and GenerateMatchinePattern prints the single property clause.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgBoundExpr.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgBoundExprMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Its Kind selects which BoundExpr alternative it accepts, and its Matcher is then
            /// applied to that alternative's value.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ChoiceMatcher BoundExprPropMatcher;
            public PgBoundExprMatcher(global::Zenletia.Common.Tools.Matching.ChoiceMatcher BoundExprPropMatcher)
            {
                this.BoundExprPropMatcher = BoundExprPropMatcher;
            }
            /// <summary>
            /// Returns Fail for other node types, a Kind mismatch or an unhandled Kind. Otherwise
            /// it returns the choice matcher's result, which is combined into the seed only when it
            /// succeeds.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgBoundExpr)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgBoundExpr matchTarget = (PgBoundExpr)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Kinds are compared as integers. Example: a node with Kind 2, checked against
                    // a matcher with Kind 1, fails here without the matcher being called.
                    if ((((int)(matchTarget.BoundExpr.Kind)) == ((int)(this.BoundExprPropMatcher.Kind))))
                    {
                        // Kind 1 carries its value in Value1, which is matched as an atom.
                        if (((int)(matchTarget.BoundExpr.Kind)) == 1)
                        {
                            propRes = this.BoundExprPropMatcher.Matcher.MatchAtom(matchTarget.BoundExpr.Value1);
                        }
                        else
                        {
                            if (((int)(matchTarget.BoundExpr.Kind)) == 2)
                            {
                                propRes = this.BoundExprPropMatcher.Matcher.MatchCompound(matchTarget.BoundExpr.Value2);
                            }
                            else
                            {
                                // Equal Kinds other than 1 or 2 have no branch, so they fail.
                                propRes = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        propRes = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!(propRes.Success))
                    {
                        // A failing choice result is returned unchanged rather than the seed.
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
            /// Yields nothing for other node types or a Kind mismatch. Otherwise it passes currBs
            /// into the chosen matcher and yields each binding that matcher produces.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgBoundExpr)
                {
                    PgBoundExpr matchTarget = (PgBoundExpr)(compound);
                    if ((((int)(matchTarget.BoundExpr.Kind)) == ((int)(this.BoundExprPropMatcher.Kind))))
                    {
                        System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> resPrBs;
                        if (((int)(matchTarget.BoundExpr.Kind)) == 1)
                        {
                            resPrBs = this.BoundExprPropMatcher.Matcher.MultiMatchAtom(matchTarget.BoundExpr.Value1, ccBs1, ctxt);
                        }
                        else
                        {
                            if (((int)(matchTarget.BoundExpr.Kind)) == 2)
                            {
                                resPrBs = this.BoundExprPropMatcher.Matcher.MultiMatchCompound(matchTarget.BoundExpr.Value2, ccBs1, ctxt);
                            }
                            else
                            {
                                // Matching Kinds other than 1 or 2 end the enumeration empty, the
                                // counterpart of Fail in Match.
                                yield break;
                            }
                        }
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in resPrBs)
                        {
                            ccBs1 = prBs;
                            // Alternatives are yielded in the matcher's own order, each with the
                            // bindings it returned.
                            yield return ccBs1;
                        }
                    }
                    else
                    {
                    }
                }
                else
                {
                }
            }
            /// <summary>AMG: Override to append the matchine pattern.</summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                // Produces (PgBoundExpr _: ((@`_.BoundExpr` :X))), where X is the text the choice
                // matcher appends.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgBoundExpr");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "BoundExpr");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.BoundExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
