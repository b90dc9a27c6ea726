    /*
     * Matches a PgAsSubqueryTableContent node against matchers for five properties, checked in
     * this order: ColumnNameList, TableOptions, Aas, TableSubquery and WithOrWithoutData. Match
     * gives a single result. It tests the node's type, then each property, stops at the first
     * property that fails, and folds each success into a running result with Combine.
     * MultiMatchCompound gives every way the node can match. It nests one loop per property and
     * passes each partial result on as the current bindings for the next property, so later
     * properties see the bindings made by earlier ones. GenerateMatchinePattern writes the same
     * five property checks as text, joined with "&".
     */
    namespace Miberia.Pg.Sql.Ast.AMG;

    /// <summary>Provides AST match capabilities to match instances of PgAsSubqueryTableContent.</summary>
    public abstract partial class MatcherProcessor : global::Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class PgAsSubqueryTableContentMatcher : global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// An OptionMatcher is read through Specified and Matcher. An unspecified one matches
            /// only when ColumnNameList is absent. A specified one matches only when ColumnNameList
            /// is present and its inner Matcher accepts the value.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher;
            /// <summary>
            /// Gets the whole TableOptions sequence with 0 as the first argument, in both Match and
            /// MultiMatchCompound. Unlike the optional properties, it has no presence check.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> TableOptionsPropMatcher;
            /// <summary>
            /// Follows the same presence rule as ColumnNameList, but its inner matcher is called
            /// through MatchAtom or MultiMatchAtom, because Aas holds an atom rather than a
            /// compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher;
            /// <summary>
            /// TableSubquery is not optional here, so this matcher is always called on the property
            /// value.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher;
            /// <summary>
            /// Follows the same presence rule as ColumnNameList and matches the present value as a
            /// compound.
            /// </summary>
            private global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutDataPropMatcher;
            /// <summary>
            /// Stores the five matchers as given, with no null checks, so a null matcher only shows
            /// up when a matching or pattern method dereferences it.
            /// </summary>
            public PgAsSubqueryTableContentMatcher(global::Zenletia.Common.Tools.Matching.OptionMatcher ColumnNameListPropMatcher, global::Zenletia.Common.Tools.Matching.ISeqMatcher<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> TableOptionsPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, global::Zenletia.Common.Tools.Matching.IMatcher TableSubqueryPropMatcher, global::Zenletia.Common.Tools.Matching.OptionMatcher WithOrWithoutDataPropMatcher)
            {
                this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
                this.TableOptionsPropMatcher = TableOptionsPropMatcher;
                this.AasPropMatcher = AasPropMatcher;
                this.TableSubqueryPropMatcher = TableSubqueryPropMatcher;
                this.WithOrWithoutDataPropMatcher = WithOrWithoutDataPropMatcher;
            }
            /// <summary>
            /// Returns Fail for any other node type. For a PgAsSubqueryTableContent, it returns the
            /// first failing property result unchanged, or the success seed combined with all five
            /// property results.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult res;
                if (compound is PgAsSubqueryTableContent)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propRes;
                    // Reached only after the type test, so the object is a
                    // PgAsSubqueryTableContent.
                    PgAsSubqueryTableContent matchTarget = (PgAsSubqueryTableContent)((global::Zenletia.Common.AST.Compound)(compound));
                    // Seed result: each property that passes is folded into it with Combine, so
                    // the returned value gathers whatever every property result carries.
                    res = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Option rule, case one: the value is present and the matcher is specified, so
                    // the inner matcher decides.
                    if ((matchTarget.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified))
                    {
                        propRes = this.ColumnNameListPropMatcher.Matcher.MatchCompound(matchTarget.ColumnNameList.Value);
                    }
                    else
                    {
                        // Case two: both sides absent counts as a match. Example: a node with no
                        // column list, checked against an unspecified ColumnNameList matcher,
                        // passes this step.
                        if ((!(matchTarget.ColumnNameList.HasValue) && !(this.ColumnNameListPropMatcher.Specified)))
                        {
                            propRes = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            // Case three: exactly one side is present, so the step fails. Example:
                            // a node that has a column list, checked against an unspecified
                            // matcher, fails.
                            propRes = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    // Returning here skips the remaining properties, so the caller gets the
                    // failing property result rather than the accumulated one.
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // The table options sequence is matched with no presence check.
                    propRes = this.TableOptionsPropMatcher.Match(0, matchTarget.TableOptions);
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    if ((matchTarget.Aas.HasValue && this.AasPropMatcher.Specified))
                    {
                        propRes = this.AasPropMatcher.Matcher.MatchAtom(matchTarget.Aas.Value);
                    }
                    else
                    {
                        if ((!(matchTarget.Aas.HasValue) && !(this.AasPropMatcher.Specified)))
                        {
                            propRes = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            propRes = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // TableSubquery has no absent case, so its matcher is applied directly.
                    propRes = this.TableSubqueryPropMatcher.MatchCompound(matchTarget.TableSubquery);
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // The same three-way presence rule as ColumnNameList, applied to
                    // WithOrWithoutData as the last property.
                    if ((matchTarget.WithOrWithoutData.HasValue && this.WithOrWithoutDataPropMatcher.Specified))
                    {
                        propRes = this.WithOrWithoutDataPropMatcher.Matcher.MatchCompound(matchTarget.WithOrWithoutData.Value);
                    }
                    else
                    {
                        if ((!(matchTarget.WithOrWithoutData.HasValue) && !(this.WithOrWithoutDataPropMatcher.Specified)))
                        {
                            propRes = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            propRes = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    if (!(propRes.Success))
                    {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                }
                else
                {
                    // A node of any other type fails without calling any property matcher.
                    res = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return res;
            }
            /// <summary>
            /// Lazily yields one result for each way the whole node matches, starting from the
            /// incoming bindings currBs. It yields nothing for other node types or when any
            /// property has no alternatives.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // ccBs1 carries bindings from one property to the next. Each loop assigns its
                // current alternative to ccBs1 before the deeper properties run, so it holds the
                // state of the branch being explored.
                global::Zenletia.Common.Tools.Matching.IMatchResult ccBs1 = currBs;
                if (compound is PgAsSubqueryTableContent)
                {
                    PgAsSubqueryTableContent matchTarget = (PgAsSubqueryTableContent)(compound);
                    System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> resPrBs;
                    // Uses the same presence rule as Match, except that a mismatch ends the
                    // enumeration instead of producing a Fail result.
                    if ((matchTarget.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified))
                    {
                        resPrBs = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(matchTarget.ColumnNameList.Value, ccBs1, ctxt);
                    }
                    else
                    {
                        if ((matchTarget.ColumnNameList.HasValue || this.ColumnNameListPropMatcher.Specified))
                        {
                            // Nothing has been yielded at this point, so the whole sequence comes
                            // out empty.
                            yield break;
                        }
                        // When both sides are absent, the incoming bindings pass through unchanged
                        // as the only alternative.
                        resPrBs = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ccBs1);
                    }
                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prBs in resPrBs)
                    {
                        System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> sqPrBs;
                        ccBs1 = prBs;
                        // Each column list alternative is tried against the table options.
                        // Example: if the column list gives 2 alternatives and the options give 3
                        // for each, up to 6 branches reach the Aas step.
                        foreach (global::Zenletia.Common.Tools.Matching.IMatchResult nxBs in this.TableOptionsPropMatcher.MultiMatch(0, matchTarget.TableOptions, ccBs1, ctxt))
                        {
                            ccBs1 = nxBs;
                            {
                                if ((matchTarget.Aas.HasValue && this.AasPropMatcher.Specified))
                                {
                                    sqPrBs = this.AasPropMatcher.Matcher.MultiMatchAtom(matchTarget.Aas.Value, ccBs1, ctxt);
                                }
                                else
                                {
                                    if ((matchTarget.Aas.HasValue || this.AasPropMatcher.Specified))
                                    {
                                        // This test depends only on the node and the matcher, not
                                        // on the loop. It therefore fires on the first pass, and
                                        // no result is ever yielded for this node.
                                        yield break;
                                    }
                                    sqPrBs = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ccBs1);
                                }
                            }
                            foreach (global::Zenletia.Common.Tools.Matching.IMatchResult ssPrBs in sqPrBs)
                            {
                                System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> skPrBs;
                                ccBs1 = ssPrBs;
                                // TableSubquery alternatives are enumerated for each Aas
                                // alternative, which continues the nested backtracking.
                                foreach (global::Zenletia.Common.Tools.Matching.IMatchResult ipPrBs in this.TableSubqueryPropMatcher.MultiMatchCompound(matchTarget.TableSubquery, ccBs1, ctxt))
                                {
                                    ccBs1 = ipPrBs;
                                    {
                                        if ((matchTarget.WithOrWithoutData.HasValue && this.WithOrWithoutDataPropMatcher.Specified))
                                        {
                                            skPrBs = this.WithOrWithoutDataPropMatcher.Matcher.MultiMatchCompound(matchTarget.WithOrWithoutData.Value, ccBs1, ctxt);
                                        }
                                        else
                                        {
                                            if ((matchTarget.WithOrWithoutData.HasValue || this.WithOrWithoutDataPropMatcher.Specified))
                                            {
                                                // As with Aas, this presence mismatch does not
                                                // change for the node, so the enumeration ends
                                                // before any yield.
                                                yield break;
                                            }
                                            skPrBs = global::Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ccBs1);
                                        }
                                    }
                                    foreach (global::Zenletia.Common.Tools.Matching.IMatchResult prqPrBs in skPrBs)
                                    {
                                        ccBs1 = prqPrBs;
                                        // Only complete branches are yielded, where all five
                                        // properties have matched, and each one carries the
                                        // bindings built along that branch.
                                        yield return ccBs1;
                                    }
                                }
                            }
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
                // Writes the node type, a "_" placeholder and one "(@`_.Name` :" clause per
                // property, each followed by that matcher's own pattern and ")". The result has
                // the form (PgAsSubqueryTableContent _: ((@`_.ColumnNameList`
                // :A)&(@`_.TableOptions` :B)&...)).
                builder.Append(value: "(");
                {
                    builder.Append(value: "PgAsSubqueryTableContent");
                    builder.Append(value: " ");
                    builder.Append(value: "_");
                    builder.Append(value: ": (");
                    {
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "ColumnNameList");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                        // The clauses are joined by "&" in the same property order that Match
                        // checks them.
                        builder.Append(value: "&");
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "TableOptions");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.TableOptionsPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                        builder.Append(value: "&");
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "Aas");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.AasPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                        builder.Append(value: "&");
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "TableSubquery");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.TableSubqueryPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                        builder.Append(value: "&");
                        builder.Append(value: "(");
                        builder.Append(value: "@`");
                        builder.Append(value: "_");
                        builder.Append(value: ".");
                        builder.Append(value: "WithOrWithoutData");
                        builder.Append(value: "`");
                        builder.Append(value: " ");
                        builder.Append(value: ":");
                        this.WithOrWithoutDataPropMatcher.GenerateMatchinePattern(builder);
                        builder.Append(value: ")");
                    }
                    builder.Append(value: ")");
                }
                builder.Append(value: ")");
            }
        }
    }
