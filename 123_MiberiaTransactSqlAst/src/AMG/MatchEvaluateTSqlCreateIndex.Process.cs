/*
 * Tests T-SQL syntax-tree nodes against patterns built from nested sub-matchers, with one matcher
 * class per node type and one sub-matcher for each property of that node. Match gives a single
 * yes-or-no result: it checks the node type, then each property in a fixed order, folds successful
 * property results together with Combine, and returns the first failing one at once.
 * MultiMatchCompound instead enumerates lazily every way the properties can match, threading a
 * running result through the sub-matchers so that each later property starts from what earlier
 * ones produced. GenerateMatchinePattern writes the same structure out as pattern text, with one
 * "@`_.Prop` :" group per property. Optional properties sit in OptionMatcher objects, whose
 * Specified flag must agree with whether the node actually has the property.
 */
namespace Miberia.Transact.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;
    public abstract partial class MatcherProcessor
    {
        public partial class TSqlTableOptionRejectTypeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result for each way the Value sub-matcher matches the node's Value, each
            /// starting from currBs; a node of another type gives an empty sequence rather than a
            /// failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                // The type test comes before the cast so the cast cannot throw; any other node
                // skips the block and the iterator ends with no results.
                if (compound is TSqlTableOptionRejectType)
                {
                    TSqlTableOptionRejectType tcomp = (TSqlTableOptionRejectType)compound;
                    // Results are passed on as the sub-matcher produces them, so a caller that
                    // stops after the first match triggers no further matching work.
                    foreach (IMatchResult itemRs in this.ValuePropMatcher.MultiMatchCompound(tcomp.Value, bs, ctxt))
                    {
                        bs = itemRs;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Writes "(TSqlTableOptionRejectType _: ((@`_.Value` :" followed by the Value
            /// sub-pattern; the three opening brackets written before the sub-pattern are closed by
            /// the three appended after it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionRejectType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TSqlTableOptionRejectValue nodes whose Value property satisfies the single
        /// sub-matcher given to the constructor.
        /// </summary>
        public class TSqlTableOptionRejectValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matcher applied to the node's Value; it is set once in the constructor and read
            /// by all three matching methods.
            /// </summary>
            private IMatcher ValuePropMatcher;
            public TSqlTableOptionRejectValueMatcher(IMatcher ValuePropMatcher)
            {
                this.ValuePropMatcher = ValuePropMatcher;
            }
            /// <summary>
            /// Returns MatchResult.Fail for a node of another type; otherwise the result of
            /// matching Value, combined onto an initial success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TSqlTableOptionRejectValue)
                {
                    TSqlTableOptionRejectValue tcomp = (TSqlTableOptionRejectValue)compound;
                    // Starts from a plain success so that Combine below has something to merge the
                    // property result into.
                    result = new MatchResult(true);
                    IMatchResult tempRs;
                    tempRs = this.ValuePropMatcher.MatchCompound(tcomp.Value);
                    // On failure the sub-matcher's own result is returned unchanged rather than
                    // MatchResult.Fail, so whatever it carries reaches the caller.
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Same lazy enumeration as the reject-type matcher: each way Value matches yields one
            /// result built on currBs, and a node of another type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlTableOptionRejectValue)
                {
                    TSqlTableOptionRejectValue tcomp = (TSqlTableOptionRejectValue)compound;
                    foreach (IMatchResult itemRs in this.ValuePropMatcher.MultiMatchCompound(tcomp.Value, bs, ctxt))
                    {
                        bs = itemRs;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlTableOptionRejectValue _: ((@`_.Value` :" + sub-pattern + ")))", with
            /// the brackets balanced three against three.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlTableOptionRejectValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a TSqlCreateFulltextCatalog node by its Name and five optional parts: filegroup,
        /// path, accent sensitivity, as-default and authorization.
        /// </summary>
        public class TSqlCreateFulltextCatalogMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name is read from the node with no presence check, so it uses a plain IMatcher; the
            /// other five properties are tested with HasValue and use OptionMatcher.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// For each OptionMatcher, Specified says whether the pattern expects the property at
            /// all, and Matcher is the sub-matcher consulted only when the property is both
            /// expected and present.
            /// </summary>
            private OptionMatcher FilegroupPropMatcher;
            private OptionMatcher PathPropMatcher;
            private OptionMatcher AccentSensitivityPropMatcher;
            private OptionMatcher AsDefaultPropMatcher;
            private OptionMatcher AuthorizationPropMatcher;
            public TSqlCreateFulltextCatalogMatcher(IMatcher NamePropMatcher, OptionMatcher FilegroupPropMatcher, OptionMatcher PathPropMatcher, OptionMatcher AccentSensitivityPropMatcher, OptionMatcher AsDefaultPropMatcher, OptionMatcher AuthorizationPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.FilegroupPropMatcher = FilegroupPropMatcher;
                this.PathPropMatcher = PathPropMatcher;
                this.AccentSensitivityPropMatcher = AccentSensitivityPropMatcher;
                this.AsDefaultPropMatcher = AsDefaultPropMatcher;
                this.AuthorizationPropMatcher = AuthorizationPropMatcher;
            }
            /// <summary>
            /// Checks Name, then the optional properties in declaration order, stopping at the
            /// first failure; once one property fails, later properties are never examined.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TSqlCreateFulltextCatalog)
                {
                    TSqlCreateFulltextCatalog tcomp = (TSqlCreateFulltextCatalog)compound;
                    result = new MatchResult(true);
                    IMatchResult tempRs;
                    // Name is matched directly, with no HasValue test.
                    tempRs = this.NamePropMatcher.MatchCompound(tcomp.Name);
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                    // Optional properties follow a three-way rule: present and specified means the
                    // sub-matcher decides; absent and not specified is a success; a mismatch in
                    // either direction fails. For example, a catalog with a Path fails against a
                    // pattern whose PathPropMatcher is not specified, however well every other
                    // property matches.
                    if (tcomp.Filegroup.HasValue && this.FilegroupPropMatcher.Specified == true)
                    {
                        tempRs = this.FilegroupPropMatcher.Matcher.MatchCompound(tcomp.Filegroup.Value);
                    }
                    else if (tcomp.Filegroup.HasValue == false && this.FilegroupPropMatcher.Specified == false)
                    {
                        // Nothing to compare, so a fresh success is combined and leaves the
                        // accumulated result as it was.
                        tempRs = new MatchResult(true);
                    }
                    else
                    {
                        // Reached when the property is present without being asked for, or asked
                        // for without being present.
                        tempRs = MatchResult.Fail;
                    }
                    // One check serves all three branches above, so a presence mismatch leaves the
                    // method here just as a failed sub-match does.
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                    // Path follows the same present/specified rule as Filegroup.
                    if (tcomp.Path.HasValue && this.PathPropMatcher.Specified == true)
                    {
                        tempRs = this.PathPropMatcher.Matcher.MatchCompound(tcomp.Path.Value);
                    }
                    else if (tcomp.Path.HasValue == false && this.PathPropMatcher.Specified == false)
                    {
                        tempRs = new MatchResult(true);
                    }
                    else
                    {
                        tempRs = MatchResult.Fail;
                    }
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                    // AccentSensitivity, AsDefault and Authorization repeat the same rule in turn,
                    // each one reached only if every earlier property succeeded.
                    if (tcomp.AccentSensitivity.HasValue && this.AccentSensitivityPropMatcher.Specified == true)
                    {
                        tempRs = this.AccentSensitivityPropMatcher.Matcher.MatchCompound(tcomp.AccentSensitivity.Value);
                    }
                    else if (tcomp.AccentSensitivity.HasValue == false && this.AccentSensitivityPropMatcher.Specified == false)
                    {
                        tempRs = new MatchResult(true);
                    }
                    else
                    {
                        tempRs = MatchResult.Fail;
                    }
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                    if (tcomp.AsDefault.HasValue && this.AsDefaultPropMatcher.Specified == true)
                    {
                        tempRs = this.AsDefaultPropMatcher.Matcher.MatchCompound(tcomp.AsDefault.Value);
                    }
                    else if (tcomp.AsDefault.HasValue == false && this.AsDefaultPropMatcher.Specified == false)
                    {
                        tempRs = new MatchResult(true);
                    }
                    else
                    {
                        tempRs = MatchResult.Fail;
                    }
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                    // Authorization is checked last; once it passes, result holds the combination
                    // of all six property results.
                    if (tcomp.Authorization.HasValue && this.AuthorizationPropMatcher.Specified == true)
                    {
                        tempRs = this.AuthorizationPropMatcher.Matcher.MatchCompound(tcomp.Authorization.Value);
                    }
                    else if (tcomp.Authorization.HasValue == false && this.AuthorizationPropMatcher.Specified == false)
                    {
                        tempRs = new MatchResult(true);
                    }
                    else
                    {
                        tempRs = MatchResult.Fail;
                    }
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                }
                else
                {
                    // Any other node type fails before a single property is looked at.
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Enumerates every combination of property matches as nested loops, one level per
            /// property in the order Name, Filegroup, Path, AccentSensitivity, AsDefault,
            /// Authorization. Each level starts from the result produced by the level above, so one
            /// result reaches the final yield for each path through all six sub-matchers. For
            /// example, if Name matches two ways, Filegroup three ways for each, and the rest once
            /// each, six results are yielded.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // subBs is reassigned at every level just before being passed down, so each inner
                // call receives the result of the iteration that encloses it.
                IMatchResult subBs = currBs;
                if (compound is TSqlCreateFulltextCatalog)
                {
                    TSqlCreateFulltextCatalog tcomp = (TSqlCreateFulltextCatalog)compound;
                    foreach (IMatchResult tempRs2_0 in this.NamePropMatcher.MultiMatchCompound(tcomp.Name, subBs, ctxt))
                    {
                        IEnumerable<IMatchResult> tempRs3;
                        subBs = tempRs2_0;
                        // The present/specified test depends only on the node and the pattern, not
                        // on subBs, so it gives the same outcome for every Name result. On a
                        // mismatch, break leaves the loop over Name results and the method then
                        // ends with nothing yielded; the deeper levels reach the same outcome with
                        // yield break.
                        if (tcomp.Filegroup.HasValue && this.FilegroupPropMatcher.Specified == true)
                        {
                            tempRs3 = this.FilegroupPropMatcher.Matcher.MultiMatchCompound(tcomp.Filegroup.Value, subBs, ctxt);
                        }
                        else if (tcomp.Filegroup.HasValue == false && this.FilegroupPropMatcher.Specified == false)
                        {
                            // A property that is absent and not expected contributes nothing, so
                            // the current result passes through as a one-element sequence and the
                            // nesting continues with it unchanged.
                            tempRs3 = MatchResult.SingleElementSequence(subBs);
                        }
                        else
                        {
                            // If we cannot check this property, we should not count this structure as a match but we should not stop the matching process.
                            break;
                        }
                        // Each Filegroup result becomes the starting point for matching Path.
                        foreach (IMatchResult tempRs4_0 in tempRs3)
                        {
                            IEnumerable<IMatchResult> tempRs5;
                            subBs = tempRs4_0;
                            // A mismatch here ends the whole sequence with yield break, including
                            // any Name or Filegroup alternatives not yet reached.
                            if (tcomp.Path.HasValue && this.PathPropMatcher.Specified == true)
                            {
                                tempRs5 = this.PathPropMatcher.Matcher.MultiMatchCompound(tcomp.Path.Value, subBs, ctxt);
                            }
                            else if (tcomp.Path.HasValue == false && this.PathPropMatcher.Specified == false)
                            {
                                tempRs5 = MatchResult.SingleElementSequence(subBs);
                            }
                            else
                            {
                                // If we cannot check this property, we should not count this structure as a match but we should not stop the matching process.
                                yield break;
                            }
                            foreach (IMatchResult tempRs6_0 in tempRs5)
                            {
                                IEnumerable<IMatchResult> tempRs7;
                                subBs = tempRs6_0;
                                // AccentSensitivity is tested against the result that came out of
                                // Path for this iteration.
                                if (tcomp.AccentSensitivity.HasValue && this.AccentSensitivityPropMatcher.Specified == true)
                                {
                                    tempRs7 = this.AccentSensitivityPropMatcher.Matcher.MultiMatchCompound(tcomp.AccentSensitivity.Value, subBs, ctxt);
                                }
                                else if (tcomp.AccentSensitivity.HasValue == false && this.AccentSensitivityPropMatcher.Specified == false)
                                {
                                    tempRs7 = MatchResult.SingleElementSequence(subBs);
                                }
                                else
                                {
                                    // If we cannot check this property, we should not count this structure as a match but we should not stop the matching process.
                                    yield break;
                                }
                                foreach (IMatchResult tempRs8_0 in tempRs7)
                                {
                                    subBs = tempRs8_0;
                                    IEnumerable<IMatchResult> tempRs9;
                                    // AsDefault follows the same rule; when present, its
                                    // sub-matcher receives the result produced by
                                    // AccentSensitivity.
                                    if (tcomp.AsDefault.HasValue && this.AsDefaultPropMatcher.Specified == true)
                                    {
                                        tempRs9 = this.AsDefaultPropMatcher.Matcher.MultiMatchCompound(tcomp.AsDefault.Value, subBs, ctxt);
                                    }
                                    else if (tcomp.AsDefault.HasValue == false && this.AsDefaultPropMatcher.Specified == false)
                                    {
                                        tempRs9 = MatchResult.SingleElementSequence(subBs);
                                    }
                                    else
                                    {
                                        // If we cannot check this property, we should not count this structure as a match but we should not stop the matching process.
                                        yield break;
                                    }
                                    foreach (IMatchResult tempRs10_0 in tempRs9)
                                    {
                                        subBs = tempRs10_0;
                                        IEnumerable<IMatchResult> tempRs11;
                                        // Authorization is the innermost level, started from the
                                        // result of AsDefault.
                                        if (tcomp.Authorization.HasValue && this.AuthorizationPropMatcher.Specified == true)
                                        {
                                            tempRs11 = this.AuthorizationPropMatcher.Matcher.MultiMatchCompound(tcomp.Authorization.Value, subBs, ctxt);
                                        }
                                        else if (tcomp.Authorization.HasValue == false && this.AuthorizationPropMatcher.Specified == false)
                                        {
                                            tempRs11 = MatchResult.SingleElementSequence(subBs);
                                        }
                                        else
                                        {
                                            // If we cannot check this property, we should not count this structure as a match but we should not stop the matching process.
                                            yield break;
                                        }
                                        // Only here, after all six properties have matched along
                                        // this path, is a result handed to the caller.
                                        foreach (IMatchResult tempRs12_0 in tempRs11)
                                        {
                                            subBs = tempRs12_0;
                                            yield return subBs;
                                        }
                                    }
                                }
                            }

                        }


                    }
                }
            }
            /// <summary>
            /// Writes "(TSqlCreateFulltextCatalog _: (", then six groups of the form "(@`_.Prop` :"
            /// + sub-pattern + ")" joined by "&amp;", then "))". Optional properties are written
            /// through OptionMatcher.GenerateMatchinePattern, so each group contains whatever that
            /// call writes for the option.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlCreateFulltextCatalog _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property groups, matching the rule in Match and MultiMatchCompound
                // that every property must succeed.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Filegroup` :");
                this.FilegroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Path` :");
                this.PathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AccentSensitivity` :");
                this.AccentSensitivityPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsDefault` :");
                this.AsDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Authorization` :");
                this.AuthorizationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches accent-sensitivity nodes by their OnOff value.
        /// </summary>
        public class TSqlFulltextCatalogAccentSensitivityMatcher : BaseTypeMatcher
        {
            private IMatcher OnOffPropMatcher;
            public TSqlFulltextCatalogAccentSensitivityMatcher(IMatcher OnOffPropMatcher)
            {
                this.OnOffPropMatcher = OnOffPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TSqlFulltextCatalogAccentSensitivity)
                {
                    TSqlFulltextCatalogAccentSensitivity tcomp = (TSqlFulltextCatalogAccentSensitivity)compound;
                    result = new MatchResult(true);
                    IMatchResult tempRs;
                    // OnOff is matched as an atom, so MatchAtom is used here instead of
                    // MatchCompound.
                    tempRs = this.OnOffPropMatcher.MatchAtom(tcomp.OnOff);
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                // Either Fail for a node of another type or the OnOff result combined onto an
                // initial success.
                return result;
            }
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlFulltextCatalogAccentSensitivity)
                {
                    TSqlFulltextCatalogAccentSensitivity tcomp = (TSqlFulltextCatalogAccentSensitivity)compound;
                    // Atom counterpart of the enumeration the other matchers use for compound
                    // properties; each way OnOff matches yields one result.
                    foreach (IMatchResult itemRs in this.OnOffPropMatcher.MultiMatchAtom(tcomp.OnOff, bs, ctxt))
                    {
                        bs = itemRs;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlFulltextCatalogAccentSensitivity _: ((@`_.OnOff` :" + sub-pattern +
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFulltextCatalogAccentSensitivity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OnOff` :");
                this.OnOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// AsDefault nodes have no properties to check, so only the node type is tested.
        /// </summary>
        public class TSqlFulltextCatalogAsDefaultMatcher : BaseTypeMatcher
        {
            public TSqlFulltextCatalogAsDefaultMatcher()
            {
            }
            /// <summary>
            /// Success for any TSqlFulltextCatalogAsDefault node, Fail for anything else.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TSqlFulltextCatalogAsDefault)
                {
                    TSqlFulltextCatalogAsDefault tcomp = (TSqlFulltextCatalogAsDefault)compound;
                    result = new MatchResult(true);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Yields currBs unchanged exactly once for a matching node, since there is nothing to
            /// bind; any other node yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlFulltextCatalogAsDefault)
                {
                    TSqlFulltextCatalogAsDefault tcomp = (TSqlFulltextCatalogAsDefault)compound;
                    yield return bs;
                }
                else
                {
                    yield break;
                }
            }
            /// <summary>
            /// With no properties the pattern is only "(TSqlFulltextCatalogAsDefault _)", without
            /// the ": (...)" part the other matchers write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFulltextCatalogAsDefault _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches filegroup clauses of a fulltext catalog by their FilegroupName.
        /// </summary>
        public class TSqlFulltextCatalogFilegroupMatcher : BaseTypeMatcher
        {
            private IMatcher FilegroupNamePropMatcher;
            public TSqlFulltextCatalogFilegroupMatcher(IMatcher FilegroupNamePropMatcher)
            {
                this.FilegroupNamePropMatcher = FilegroupNamePropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                // Fail for another node type; otherwise the FilegroupName result, returned as-is
                // if it failed or combined onto a success.
                IMatchResult result;
                if (compound is TSqlFulltextCatalogFilegroup)
                {
                    TSqlFulltextCatalogFilegroup tcomp = (TSqlFulltextCatalogFilegroup)compound;
                    result = new MatchResult(true);
                    IMatchResult tempRs;
                    tempRs = this.FilegroupNamePropMatcher.MatchCompound(tcomp.FilegroupName);
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Each way FilegroupName matches yields one result built on currBs; a node of another
            /// type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlFulltextCatalogFilegroup)
                {
                    TSqlFulltextCatalogFilegroup tcomp = (TSqlFulltextCatalogFilegroup)compound;
                    foreach (IMatchResult itemRs in this.FilegroupNamePropMatcher.MultiMatchCompound(tcomp.FilegroupName, bs, ctxt))
                    {
                        bs = itemRs;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlFulltextCatalogFilegroup _: ((@`_.FilegroupName` :" + sub-pattern +
            /// ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFulltextCatalogFilegroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FilegroupName` :");
                this.FilegroupNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches path clauses of a fulltext catalog by their RootPath.
        /// </summary>
        public class TSqlFulltextCatalogPathMatcher : BaseTypeMatcher
        {
            private IMatcher RootPathPropMatcher;
            public TSqlFulltextCatalogPathMatcher(IMatcher RootPathPropMatcher)
            {
                this.RootPathPropMatcher = RootPathPropMatcher;
            }
            /// <summary>
            /// Fail for another node type; otherwise the RootPath result, returned directly on
            /// failure and combined onto a success otherwise.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TSqlFulltextCatalogPath)
                {
                    TSqlFulltextCatalogPath tcomp = (TSqlFulltextCatalogPath)compound;
                    result = new MatchResult(true);
                    IMatchResult tempRs;
                    tempRs = this.RootPathPropMatcher.MatchCompound(tcomp.RootPath);
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Lazily yields one result per way RootPath matches, starting from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlFulltextCatalogPath)
                {
                    TSqlFulltextCatalogPath tcomp = (TSqlFulltextCatalogPath)compound;
                    foreach (IMatchResult itemRs in this.RootPathPropMatcher.MultiMatchCompound(tcomp.RootPath, bs, ctxt))
                    {
                        bs = itemRs;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlFulltextCatalogPath _: ((@`_.RootPath` :" + sub-pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlFulltextCatalogPath _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RootPath` :");
                this.RootPathPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches TSqlInlineOption nodes by their Keyword.
        /// </summary>
        public class TSqlInlineOptionMatcher : BaseTypeMatcher
        {
            private IMatcher KeywordPropMatcher;
            public TSqlInlineOptionMatcher(IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult result;
                if (compound is TSqlInlineOption)
                {
                    TSqlInlineOption tcomp = (TSqlInlineOption)compound;
                    result = new MatchResult(true);
                    IMatchResult tempRs;
                    // Keyword is matched as an atom, like OnOff in the accent-sensitivity matcher.
                    tempRs = this.KeywordPropMatcher.MatchAtom(tcomp.Keyword);
                    if (tempRs.Success == false)
                    {
                        return tempRs;
                    }
                    else
                    {
                        result = result.Combine(tempRs);
                    }
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            /// <summary>
            /// Atom enumeration over Keyword; each way it matches yields one result, and another
            /// node type yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is TSqlInlineOption)
                {
                    TSqlInlineOption tcomp = (TSqlInlineOption)compound;
                    foreach (IMatchResult itemRs in this.KeywordPropMatcher.MultiMatchAtom(tcomp.Keyword, bs, ctxt))
                    {
                        bs = itemRs;
                        yield return bs;
                    }
                }
            }
            /// <summary>
            /// Produces "(TSqlInlineOption _: ((@`_.Keyword` :" + sub-pattern + ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TSqlInlineOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Keyword` :");
                this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class TSqlCreateIndexMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The first four fields are OptionMatchers, so each pairs a Specified flag with a
            /// sub-matcher for an optional part of a create-index node.
            /// </summary>
            private OptionMatcher PropertiesPropMatcher;
            private OptionMatcher ClusteredNonClusteredPropMatcher;
            private OptionMatcher ColumnstorePropMatcher;
            private OptionMatcher IndexNamePropMatcher;
            /// <summary>
            /// The index definition is held by a plain IMatcher, like Name in the fulltext catalog
            /// matcher.
            /// </summary>
            private IMatcher IndexDefinitionPropMatcher;
            /// <summary>
            /// Index options are a sequence of ISqlCreateIndexOption items, so they are held by an
            /// ISeqMatcher rather than a single-node matcher.
            /// </summary>
            private ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher;
            /// <summary>
            /// Stores all six sub-matchers as given, with no null checks.
            /// </summary>
            public TSqlCreateIndexMatcher(OptionMatcher PropertiesPropMatcher, OptionMatcher ClusteredNonClusteredPropMatcher, OptionMatcher ColumnstorePropMatcher, OptionMatcher IndexNamePropMatcher, IMatcher IndexDefinitionPropMatcher, ISeqMatcher<ISqlCreateIndexOption> IndexOptionPropMatcher)
            {
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.ClusteredNonClusteredPropMatcher = ClusteredNonClusteredPropMatcher;
                this.ColumnstorePropMatcher = ColumnstorePropMatcher;
                this.IndexNamePropMatcher = IndexNamePropMatcher;
                this.IndexDefinitionPropMatcher = IndexDefinitionPropMatcher;
                this.IndexOptionPropMatcher = IndexOptionPropMatcher;
            }
        }
    }
}
