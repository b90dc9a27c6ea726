    /*
     * Matches a PgIncludeParameter node by applying a sequence matcher of SqlName elements to its
     * ColumnName property. Match returns one result or Fail. MultiMatchCompound lazily yields
     * every binding the sequence matcher finds from the incoming bindings. GenerateMatchinePattern
     * prints a one-clause pattern.
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgIncludeParameter.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgIncludeParameterMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Gets the whole ColumnName sequence, with 0 passed as the first argument in both
            /// matching methods.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher;
            public PgIncludeParameterMatcher(global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.SqlName> ColumnNamePropMatcher)
            {
                this.ColumnNamePropMatcher = ColumnNamePropMatcher;
            }
            /// <summary>
            /// Other node types fail at once. For this type, the ColumnName result is returned
            /// directly if it fails, or combined into the success seed if it passes.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgIncludeParameter)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    PgIncludeParameter matchTarget = (PgIncludeParameter)((global::Zenletia.Common.AST.Compound)(compound));
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    propRes = this.ColumnNamePropMatcher.Match(0, matchTarget.ColumnName);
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
            /// Yields nothing for other node types or when the sequence matcher has no alternatives
            /// for ColumnName.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgIncludeParameter)
                {
                    PgIncludeParameter matchTarget = (PgIncludeParameter)(compound);
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in this.ColumnNamePropMatcher.MultiMatch(0, matchTarget.ColumnName, ccBs1, ctxt))
                    {
                        // ColumnName is the only property, so each binding is yielded as soon as
                        // it arrives.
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
                // Produces (PgIncludeParameter _: ((@`_.ColumnName` :X))), where X is written by
                // the sequence matcher.
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgIncludeParameter");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "ColumnName");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.ColumnNamePropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
