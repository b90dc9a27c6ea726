    /*
     * Matches a PgWithParameter node by handing its With property to one matcher as a compound.
     * Match gives one result or Fail. MultiMatchCompound lazily yields every binding that matcher
     * produces from the incoming bindings. GenerateMatchinePattern prints a one-clause pattern for
     * With.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgWithParameter.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgWithParameterMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Applied to the With property value on every node of the right type, since there is
            /// no presence check.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher WithPropMatcher;
            public PgWithParameterMatcher(global::Zenletia.Common.Tools.Matching.IMatcher WithPropMatcher)
            {
                this.WithPropMatcher = WithPropMatcher;
            }
            /// <summary>
            /// Other node types fail at once. For this type, the With result is returned directly
            /// if it fails, or combined into the success seed if it passes.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgWithParameter)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgWithParameter matchTarget = (PgWithParameter)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    propRes = this.WithPropMatcher.MatchCompound(matchTarget.With);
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
            /// Yields nothing for other node types or when the With matcher has no alternatives.
            /// Otherwise it yields each binding built from currBs.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgWithParameter)
                {
                    PgWithParameter matchTarget = (PgWithParameter)(compound);
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in this.WithPropMatcher.MultiMatchCompound(matchTarget.With, ccBs1, ctxt))
                    {
                        // With is the only property, so each binding is yielded as soon as the
                        // matcher gives it.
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
                // Produces (PgWithParameter _: ((@`_.With` :X))), where X is written by the With
                // matcher.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgWithParameter");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "With");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.WithPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
