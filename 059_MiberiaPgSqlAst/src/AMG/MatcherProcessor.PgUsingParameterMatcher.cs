    /*
     * Matches a PgUsingParameter node by handing its TableSpaceClause property to one matcher as a
     * compound. Match gives one result or Fail. MultiMatchCompound lazily yields every binding
     * that matcher produces from the incoming bindings. GenerateMatchinePattern prints a
     * one-clause pattern for the property.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgUsingParameter.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgUsingParameterMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// TableSpaceClause has no presence check here, so this matcher is applied to the
            /// property value on every node of the right type.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher TableSpaceClausePropMatcher;
            public PgUsingParameterMatcher(global::Zenletia.Common.Tools.Matching.IMatcher TableSpaceClausePropMatcher)
            {
                this.TableSpaceClausePropMatcher = TableSpaceClausePropMatcher;
            }
            /// <summary>
            /// Other node types fail without calling the matcher. For this type, the
            /// TableSpaceClause result is returned directly if it fails, or combined into the
            /// success seed if it passes.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgUsingParameter)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgUsingParameter matchTarget = (PgUsingParameter)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    propRes = this.TableSpaceClausePropMatcher.MatchCompound(matchTarget.TableSpaceClause);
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
            /// Yields nothing for other node types or when the property matcher has no
            /// alternatives. Otherwise it yields each binding built from currBs.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgUsingParameter)
                {
                    PgUsingParameter matchTarget = (PgUsingParameter)(compound);
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in this.TableSpaceClausePropMatcher.MultiMatchCompound(matchTarget.TableSpaceClause, ccBs1, ctxt))
                    {
                        // The only property, so each binding is final once assigned and is yielded
                        // right away.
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
                // Produces (PgUsingParameter _: ((@`_.TableSpaceClause` :X))), where X comes from
                // the property matcher.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgUsingParameter");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "TableSpaceClause");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.TableSpaceClausePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
