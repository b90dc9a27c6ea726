    /*
     * Matches a PgBoundSpecFromToBody node by applying a sequence matcher to its Expr list of
     * PgBoundExpr elements. Match gives one result or Fail. MultiMatchCompound streams every
     * binding the sequence matcher finds from the incoming bindings. GenerateMatchinePattern
     * prints a one-clause pattern for Expr.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgBoundSpecFromToBody.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgBoundSpecFromToBodyMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Gets the whole Expr sequence, with 0 passed as the first argument in both Match and
            /// MultiMatchCompound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<PgBoundExpr> ExprPropMatcher;
            public PgBoundSpecFromToBodyMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<PgBoundExpr> ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }
            /// <summary>
            /// Other node types fail. For this type the Expr sequence result decides: it is
            /// returned directly when it fails, and combined into the success seed when it passes.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgBoundSpecFromToBody)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgBoundSpecFromToBody matchTarget = (PgBoundSpecFromToBody)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    propRes = this.ExprPropMatcher.Match(0, matchTarget.Expr);
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    // Reached only when Expr matched, so the returned value is the seed combined
                    // with that one result.
                    res = res.Combine(propRes);
                }
                else
                {
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Yields nothing for other node types. Otherwise it takes each binding the sequence
            /// matcher produces from currBs and yields it unchanged.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgBoundSpecFromToBody)
                {
                    PgBoundSpecFromToBody matchTarget = (PgBoundSpecFromToBody)(compound);
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in this.ExprPropMatcher.MultiMatch(0, matchTarget.Expr, ccBs1, ctxt))
                    {
                        // Expr is the only property, so ccBs1 just holds the latest binding and
                        // nothing further is matched against it.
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
                // Produces (PgBoundSpecFromToBody _: ((@`_.Expr` :X))), where X is written by the
                // sequence matcher.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgBoundSpecFromToBody");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "Expr");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.ExprPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
