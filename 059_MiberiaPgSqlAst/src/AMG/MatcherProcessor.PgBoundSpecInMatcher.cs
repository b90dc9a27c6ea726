    /*
     * Matches a PgBoundSpecIn node by handing its Exprs property to one matcher as a compound.
     * Match gives a single result or Fail. MultiMatchCompound streams every binding that matcher
     * produces from the incoming ones. GenerateMatchinePattern prints a one-clause pattern.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgBoundSpecIn.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgBoundSpecInMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Exprs is matched as a single compound through MatchCompound and MultiMatchCompound,
            /// not through a sequence matcher.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher ExprsPropMatcher;
            public PgBoundSpecInMatcher(global::Zenletia.Common.Tools.Matching.IMatcher ExprsPropMatcher)
            {
                this.ExprsPropMatcher = ExprsPropMatcher;
            }
            /// <summary>
            /// Fails for other node types. Otherwise the Exprs result is returned directly on
            /// failure, or combined into the success seed on success.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgBoundSpecIn)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgBoundSpecIn matchTarget = (PgBoundSpecIn)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    propRes = this.ExprsPropMatcher.MatchCompound(matchTarget.Exprs);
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
            /// Yields nothing for other node types or when the Exprs matcher yields nothing.
            /// Otherwise each binding it gives, starting from currBs, is yielded in turn.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgBoundSpecIn)
                {
                    PgBoundSpecIn matchTarget = (PgBoundSpecIn)(compound);
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in this.ExprsPropMatcher.MultiMatchCompound(matchTarget.Exprs, ccBs1, ctxt))
                    {
                        // Exprs is the only property, so each binding is final as soon as it is
                        // assigned.
                        ccBs1 = prBs;
                        yield return ccBs1;
                    }
                }
                else
                {
                }
            }
            /// <summary>AMG: Override to append the matchine pattern.</summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                // Produces (PgBoundSpecIn _: ((@`_.Exprs` :X))), where X comes from the Exprs
                // matcher.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgBoundSpecIn");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "Exprs");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.ExprsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
