/*
 * Implements structural pattern matchers for several DTSX syntax-tree node types. Each matcher
 * holds one sub-matcher per node property and tests a node first by its type, then property by
 * property in a fixed order. Match gives a single result: it returns the first failing sub-result
 * at once, and otherwise folds every success into one result through Combine. MultiMatchCompound
 * instead threads a running result through nested loops over each sub-matcher's alternatives, and
 * yields one result per complete combination. GenerateMatchinePattern writes a textual form of the
 * same pattern, visiting properties in the order the match methods check them, so the three views
 * stay aligned.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region DtsxForEachFileEnumeratorPropertiesMatcher

        /// <summary>
        /// Pattern Matcher for DtsxForEachFileEnumeratorProperties
        /// </summary>
        public partial class DtsxForEachFileEnumeratorPropertiesMatcher : BaseTypeMatcher
        {
            #region Public methoods
            /// <inheritdoc />
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // The running result starts as the caller's currBs. If compound is not a
                // DtsxForEachFileEnumeratorProperties, nothing is yielded, so a wrong node type
                // gives an empty sequence rather than a failure result.
                Zenletia.Common.Tools.Matching.IMatchResult dt = currBs;
                if (compound is DtsxForEachFileEnumeratorProperties)
                {
                    DtsxForEachFileEnumeratorProperties pt;
                    pt = ((DtsxForEachFileEnumeratorProperties)(compound));
                    // Each alternative the Properties sequence matcher produces from the incoming
                    // state is yielded in turn. The count of results equals the count it produces,
                    // so zero alternatives means zero results.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult esv in this.PropertiesPropMatcher.MultiMatch(0, pt.Properties, dt, ctxt))
                    {
                        // dt is overwritten with each alternative before it is yielded, and
                        // nothing reads the previous value, so results do not pile up across
                        // iterations.
                        dt = esv;
                        yield return dt;
                    }
                }
            }
            #endregion

            #region Pattern Print Machine
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // For a Properties sub-pattern P this writes (DtsxForEachFileEnumeratorProperties
                // _: ((@`_.Properties` :P))). The three parentheses opened before P are closed by
                // the three appended after it.
                builder.Append("(");
                builder.Append("DtsxForEachFileEnumeratorProperties _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                // The sequence matcher writes its own pattern straight into the same builder, so
                // its text lands between the property label and the closing parentheses.
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
            #endregion
        }

        #endregion

        #region DtsxRestrictionMatcher

        /// <summary>
        /// Pattern Matcher for DtsxRestriction
        /// </summary>
        public class DtsxRestrictionMatcher : BaseTypeMatcher
        {
            #region Constructors
            /// <summary>
            /// Creates a new instance of DtsxRestrictionMatcher
            /// </summary>
            /// <param name="IndexPropMatcher"></param>
            /// <param name="ValuePropMatcher"></param>
            public DtsxRestrictionMatcher(Zenletia.Common.Tools.Matching.IMatcher IndexPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher)
            {
                // Both matchers are stored as given with no null check. A null one only fails
                // later, with a NullReferenceException, when a match or pattern method
                // dereferences it.
                this.IndexPropMatcher = IndexPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            #endregion
            #region Members
            /// <summary>
            /// Sub-matchers for the node's Index and Value. Both are plain IMatcher, so, unlike the
            /// optional properties of DtsxComponentMatcher, they are always applied with no
            /// presence check.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher IndexPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher ValuePropMatcher;
            #endregion

            #region Public methoods
            /// <inheritdoc />
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult dt;
                // A node of any other type gets MatchResult.Fail directly, without consulting
                // either sub-matcher.
                if (compound is DtsxRestriction)
                {
                    DtsxRestriction pt;
                    pt = ((DtsxRestriction)(compound));
                    // Accumulation starts from a fresh successful result, so a node whose two
                    // sub-matches both succeed returns this seed combined with both of them.
                    dt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult ct;
                    ct = this.IndexPropMatcher.MatchCompound(pt.Index);
                    // A failure returns the sub-matcher's own result, not the accumulated dt, so
                    // the caller sees why Index failed, and Value is never tried.
                    if (!ct.Success)
                    {
                        return ct;
                    }
                    dt = dt.Combine(ct);
                    // Value is matched only after Index has succeeded and been combined; when both
                    // would fail, the caller sees only the Index failure.
                    ct = this.ValuePropMatcher.MatchCompound(pt.Value);
                    if (!ct.Success)
                    {
                        return ct;
                    }
                    dt = dt.Combine(ct);
                }
                else
                {
                    dt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // Holds either Fail for a wrong node type or the seed combined with both
                // successful sub-results; failing sub-matches left through the early returns
                // above.
                return dt;
            }
            /// <inheritdoc />
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // et carries the match state into and out of the nested loops. It begins as currBs
                // and becomes each Index alternative before Value is matched against it.
                Zenletia.Common.Tools.Matching.IMatchResult et = currBs;
                if (compound is DtsxRestriction)
                {
                    DtsxRestriction tt;
                    tt = ((DtsxRestriction)(compound));
                    // Every Index alternative is paired with every Value alternative built on it,
                    // so 2 Index results each followed by 3 Value results yield 6 results. A type
                    // mismatch or any empty sub-sequence yields none.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult esw in this.IndexPropMatcher.MultiMatchCompound(tt.Index, et, ctxt))
                    {
                        // Reassigning et at the top of each outer iteration resets the state the
                        // Value matcher builds on, so a Value result from the previous Index
                        // alternative never carries into the next one.
                        et = esw;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult esu in this.ValuePropMatcher.MultiMatchCompound(tt.Value, et, ctxt))
                        {
                            et = esu;
                            // Yields happen only inside the Value loop, so an Index alternative
                            // with no Value alternatives contributes nothing to the output.
                            yield return et;
                        }
                    }
                }
            }
            #endregion

            #region Pattern Print Machine
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("DtsxRestriction _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Index` :");
                this.IndexPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The & separates the two property clauses. A matcher with a single property, like
                // DtsxForEachFileEnumeratorPropertiesMatcher, writes no &.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }
            #endregion
        }

        #endregion

        #region DtsxComponentMatcher

        /// <summary>
        /// Pattern Matcher for DtsxComponent
        /// </summary>
        public class DtsxComponentMatcher : BaseTypeMatcher
        {
            #region Constructors
            /// <summary>
            /// Creates a new instance of DtsxComponentMatcher
            /// </summary>
            /// <param name="DescriptionPropMatcher"></param>
            /// <param name="DTSIDPropMatcher"></param>
            /// <param name="CreationNamePropMatcher"></param>
            /// <param name="ObjectNamePropMatcher"></param>
            /// <param name="RefIdPropMatcher"></param>
            /// <param name="NamePropMatcher"></param>
            /// <param name="ComponentClassIDPropMatcher"></param>
            /// <param name="LocaleIdPropMatcher"></param>
            /// <param name="UsesDispositionsPropMatcher"></param>
            /// <param name="ValidateExternalMetadataPropMatcher"></param>
            /// <param name="VersionPropMatcher"></param>
            /// <param name="PipelineVersionPropMatcher"></param>
            /// <param name="ContactInfoPropMatcher"></param>
            /// <param name="PropertiesPropMatcher"></param>
            /// <param name="ConnectionsPropMatcher"></param>
            /// <param name="InputsPropMatcher"></param>
            /// <param name="OutputsPropMatcher"></param>
            public DtsxComponentMatcher(Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher, Zenletia.Common.Tools.Matching.IMatcher DTSIDPropMatcher, Zenletia.Common.Tools.Matching.IMatcher CreationNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ObjectNamePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher RefIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher, Zenletia.Common.Tools.Matching.IMatcher ComponentClassIDPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher LocaleIdPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher UsesDispositionsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ValidateExternalMetadataPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher VersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher PipelineVersionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ContactInfoPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxProperty> PropertiesPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxComponentConnection> ConnectionsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxInput> InputsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxOutput> OutputsPropMatcher)
            {
                // Stores all seventeen matchers as given: three plain IMatcher for DTSID,
                // CreationName and ComponentClassID; ten OptionMatcher for the properties that may
                // be absent; and four ISeqMatcher for the Properties, Connections, Inputs and
                // Outputs collections. Nothing is validated here, so a null argument surfaces
                // later as a NullReferenceException.
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DTSIDPropMatcher = DTSIDPropMatcher;
                this.CreationNamePropMatcher = CreationNamePropMatcher;
                this.ObjectNamePropMatcher = ObjectNamePropMatcher;
                this.RefIdPropMatcher = RefIdPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ComponentClassIDPropMatcher = ComponentClassIDPropMatcher;
                this.LocaleIdPropMatcher = LocaleIdPropMatcher;
                this.UsesDispositionsPropMatcher = UsesDispositionsPropMatcher;
                this.ValidateExternalMetadataPropMatcher = ValidateExternalMetadataPropMatcher;
                this.VersionPropMatcher = VersionPropMatcher;
                this.PipelineVersionPropMatcher = PipelineVersionPropMatcher;
                this.ContactInfoPropMatcher = ContactInfoPropMatcher;
                this.PropertiesPropMatcher = PropertiesPropMatcher;
                this.ConnectionsPropMatcher = ConnectionsPropMatcher;
                this.InputsPropMatcher = InputsPropMatcher;
                this.OutputsPropMatcher = OutputsPropMatcher;
            }
            #endregion

            #region Members
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with an inner Matcher. The match methods
            /// apply the inner Matcher only when the flag is set and the node property HasValue,
            /// and they treat a disagreement between the two as failure.
            /// </summary>
            Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher DTSIDPropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher CreationNamePropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher ObjectNamePropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher RefIdPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;
            Zenletia.Common.Tools.Matching.IMatcher ComponentClassIDPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher LocaleIdPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher UsesDispositionsPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher ValidateExternalMetadataPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher VersionPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher PipelineVersionPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher ContactInfoPropMatcher;
            /// <summary>
            /// Sequence matchers receive the node's whole collection rather than one element: Match
            /// calls them as Match(0, collection), and MultiMatchCompound calls them as
            /// MultiMatch(0, collection, dt, ctxt).
            /// </summary>
            Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxProperty> PropertiesPropMatcher;
            Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxComponentConnection> ConnectionsPropMatcher;
            Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxInput> InputsPropMatcher;
            Zenletia.Common.Tools.Matching.ISeqMatcher<DtsxOutput> OutputsPropMatcher;
            #endregion

            #region Public methoods
            /// <inheritdoc />
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult dt;
                // A compound of any other type skips every property check and gets
                // MatchResult.Fail.
                if (compound is DtsxComponent)
                {
                    DtsxComponent pt;
                    pt = ((DtsxComponent)(compound));
                    // Starts from a fresh success and folds in each property's result with
                    // Combine. The order matches the pattern printer: Description, DTSID,
                    // CreationName, ObjectName, RefId, Name, ComponentClassID, LocaleId,
                    // UsesDispositions, ValidateExternalMetadata, Version, PipelineVersion,
                    // ContactInfo, then the four collections.
                    dt = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult et;
                    // The optional-property rule, repeated for all ten optional properties: a
                    // present value with a specified matcher runs the inner matcher; an absent
                    // value with an unspecified matcher counts as success; either one without the
                    // other fails. For example, a component with no Description, tested against a
                    // pattern that specifies one, returns MatchResult.Fail here.
                    if (pt.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    {
                        et = this.DescriptionPropMatcher.Matcher.MatchCompound(pt.Description.Value);
                    }
                    else if (!pt.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // The first failing property ends the match and returns its own result rather
                    // than dt, so later properties are never examined. A Description failure means
                    // DTSID is not even matched.
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // DTSID is required, so its matcher runs on every DtsxComponent with no
                    // presence check.
                    et = this.DTSIDPropMatcher.MatchCompound(pt.DTSID);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // CreationName likewise has no presence check and is always matched once DTSID
                    // has succeeded.
                    et = this.CreationNamePropMatcher.MatchCompound(pt.CreationName);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // ObjectName follows the same three-way rule as Description: both present
                    // matches the value, both absent succeeds, and a one-sided case fails.
                    if (pt.ObjectName.HasValue && this.ObjectNamePropMatcher.Specified)
                    {
                        et = this.ObjectNamePropMatcher.Matcher.MatchCompound(pt.ObjectName.Value);
                    }
                    else if (!pt.ObjectName.HasValue && !this.ObjectNamePropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // RefId is an OptionMatcher on components, whereas
                    // DtsxComponentConnectionMatcher holds its RefId matcher as a plain IMatcher.
                    // Here an absent RefId succeeds against an unspecified pattern.
                    if (pt.RefId.HasValue && this.RefIdPropMatcher.Specified)
                    {
                        et = this.RefIdPropMatcher.Matcher.MatchCompound(pt.RefId.Value);
                    }
                    else if (!pt.RefId.HasValue && !this.RefIdPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    if (pt.Name.HasValue && this.NamePropMatcher.Specified)
                    {
                        et = this.NamePropMatcher.Matcher.MatchCompound(pt.Name.Value);
                    }
                    else if (!pt.Name.HasValue && !this.NamePropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // ComponentClassID is the third required property, matched unconditionally
                    // between the optional Name and LocaleId checks.
                    et = this.ComponentClassIDPropMatcher.MatchCompound(pt.ComponentClassID);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // LocaleId through ContactInfo are six optional properties, checked one after
                    // another under the same presence rule. Each one-sided case stops the match at
                    // that property.
                    if (pt.LocaleId.HasValue && this.LocaleIdPropMatcher.Specified)
                    {
                        et = this.LocaleIdPropMatcher.Matcher.MatchCompound(pt.LocaleId.Value);
                    }
                    else if (!pt.LocaleId.HasValue && !this.LocaleIdPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    if (pt.UsesDispositions.HasValue && this.UsesDispositionsPropMatcher.Specified)
                    {
                        et = this.UsesDispositionsPropMatcher.Matcher.MatchCompound(pt.UsesDispositions.Value);
                    }
                    else if (!pt.UsesDispositions.HasValue && !this.UsesDispositionsPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    if (pt.ValidateExternalMetadata.HasValue && this.ValidateExternalMetadataPropMatcher.Specified)
                    {
                        et = this.ValidateExternalMetadataPropMatcher.Matcher.MatchCompound(pt.ValidateExternalMetadata.Value);
                    }
                    else if (!pt.ValidateExternalMetadata.HasValue && !this.ValidateExternalMetadataPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    if (pt.Version.HasValue && this.VersionPropMatcher.Specified)
                    {
                        et = this.VersionPropMatcher.Matcher.MatchCompound(pt.Version.Value);
                    }
                    else if (!pt.Version.HasValue && !this.VersionPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    if (pt.PipelineVersion.HasValue && this.PipelineVersionPropMatcher.Specified)
                    {
                        et = this.PipelineVersionPropMatcher.Matcher.MatchCompound(pt.PipelineVersion.Value);
                    }
                    else if (!pt.PipelineVersion.HasValue && !this.PipelineVersionPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // ContactInfo is the last optional property; after it only the collection
                    // matchers remain.
                    if (pt.ContactInfo.HasValue && this.ContactInfoPropMatcher.Specified)
                    {
                        et = this.ContactInfoPropMatcher.Matcher.MatchCompound(pt.ContactInfo.Value);
                    }
                    else if (!pt.ContactInfo.HasValue && !this.ContactInfoPropMatcher.Specified)
                    {
                        et = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        et = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // The four collection matchers run last, each given 0 and the whole
                    // collection. If one fails, its result is returned at once, so a failing
                    // Properties match hides whatever Connections, Inputs and Outputs would have
                    // produced.
                    et = this.PropertiesPropMatcher.Match(0, pt.Properties);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    et = this.ConnectionsPropMatcher.Match(0, pt.Connections);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    et = this.InputsPropMatcher.Match(0, pt.Inputs);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                    // Outputs is the final check; reaching the Combine after it means all
                    // seventeen sub-matches succeeded.
                    et = this.OutputsPropMatcher.Match(0, pt.Outputs);
                    if (!et.Success)
                    {
                        return et;
                    }
                    dt = dt.Combine(et);
                }
                else
                {
                    dt = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // Holds either the Fail from a type mismatch or the fully combined success; early
                // failures returned before reaching here.
                return dt;
            }
            /// <inheritdoc />
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // dt is the single running match state for the whole nested search. It starts as
                // currBs, and each loop level overwrites it with its current alternative before
                // the next level reads it.
                Zenletia.Common.Tools.Matching.IMatchResult dt = currBs;
                // Unlike Match, a non-DtsxComponent yields an empty sequence instead of a failure
                // result.
                if (compound is DtsxComponent)
                {
                    DtsxComponent pt;
                    pt = ((DtsxComponent)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> et;
                    // Description uses a differently shaped branch than the later optional
                    // properties but applies the same rule. Both present gives the inner matcher's
                    // alternatives, both absent gives just dt, and a one-sided case ends the whole
                    // enumeration.
                    if (pt.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    {
                        et = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(pt.Description.Value, dt, ctxt);
                    }
                    else
                    {
                        // yield break ends the iterator entirely, so a one-sided optional property
                        // produces zero results rather than a failure value.
                        if (pt.Description.HasValue || this.DescriptionPropMatcher.Specified)
                        {
                            yield break;
                        }
                        // Wrapping dt as a one-element sequence lets the loop below run once with
                        // the state unchanged. An absent, unspecified property therefore neither
                        // multiplies nor removes results.
                        et = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult esv in et)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> esu;
                        // Each level begins by loading its own alternative into dt. This resets
                        // the state when an outer loop advances after its inner loops finish.
                        dt = esv;
                        // DTSID and CreationName are required, so their alternatives are iterated
                        // directly with no presence check.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult ess in this.DTSIDPropMatcher.MultiMatchCompound(pt.DTSID, dt, ctxt))
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> esr;
                            dt = ess;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult esq in this.CreationNamePropMatcher.MultiMatchCompound(pt.CreationName, dt, ctxt))
                            {
                                System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> esp;
                                dt = esq;
                                // The sequence variables are not named after their properties: esu
                                // holds the ObjectName alternatives, esr RefId, esp Name, eso
                                // LocaleId, esk UsesDispositions, en ValidateExternalMetadata, esm
                                // Version, el PipelineVersion and esi ContactInfo.
                                if (pt.ObjectName.HasValue && this.ObjectNamePropMatcher.Specified)
                                {
                                    esu = this.ObjectNamePropMatcher.Matcher.MultiMatchCompound(pt.ObjectName.Value, dt, ctxt);
                                }
                                else if (!pt.ObjectName.HasValue && !this.ObjectNamePropMatcher.Specified)
                                {
                                    esu = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                }
                                else
                                {
                                    // The presence check depends only on the node and the pattern,
                                    // not on dt, so a one-sided ObjectName fails the same way on
                                    // every path. yield break also leaves all the outer loops, and
                                    // nothing further is yielded.
                                    yield break;
                                }
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult esp_ in esu)
                                {
                                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> eso, esk;
                                    dt = esp_;
                                    if (pt.RefId.HasValue && this.RefIdPropMatcher.Specified)
                                    {
                                        esr = this.RefIdPropMatcher.Matcher.MultiMatchCompound(pt.RefId.Value, dt, ctxt);
                                    }
                                    else if (!pt.RefId.HasValue && !this.RefIdPropMatcher.Specified)
                                    {
                                        esr = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult eso_ in esr)
                                    {
                                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> en, esm;
                                        dt = eso_;
                                        if (pt.Name.HasValue && this.NamePropMatcher.Specified)
                                        {
                                            esp = this.NamePropMatcher.Matcher.MultiMatchCompound(pt.Name.Value, dt, ctxt);
                                        }
                                        else if (!pt.Name.HasValue && !this.NamePropMatcher.Specified)
                                        {
                                            esp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult esp_2 in esp)
                                        {
                                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> el, esi;
                                            dt = esp_2;
                                            // ComponentClassID, the last required scalar property,
                                            // is iterated directly like DTSID; it runs once per
                                            // Name alternative.
                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult esn in this.ComponentClassIDPropMatcher.MultiMatchCompound(pt.ComponentClassID, dt, ctxt))
                                            {
                                                dt = esn;
                                                // Each of the six optional properties from LocaleId
                                                // to ContactInfo nests one more loop under the same
                                                // three-way presence rule.
                                                if (pt.LocaleId.HasValue && this.LocaleIdPropMatcher.Specified)
                                                {
                                                    eso = this.LocaleIdPropMatcher.Matcher.MultiMatchCompound(pt.LocaleId.Value, dt, ctxt);
                                                }
                                                else if (!pt.LocaleId.HasValue && !this.LocaleIdPropMatcher.Specified)
                                                {
                                                    eso = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (Zenletia.Common.Tools.Matching.IMatchResult esn_ in eso)
                                                {
                                                    dt = esn_;
                                                    if (pt.UsesDispositions.HasValue && this.UsesDispositionsPropMatcher.Specified)
                                                    {
                                                        esk = this.UsesDispositionsPropMatcher.Matcher.MultiMatchCompound(pt.UsesDispositions.Value, dt, ctxt);
                                                    }
                                                    else if (!pt.UsesDispositions.HasValue && !this.UsesDispositionsPropMatcher.Specified)
                                                    {
                                                        esk = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult emz in esk)
                                                    {
                                                        dt = emz;
                                                        if (pt.ValidateExternalMetadata.HasValue && this.ValidateExternalMetadataPropMatcher.Specified)
                                                        {
                                                            en = this.ValidateExternalMetadataPropMatcher.Matcher.MultiMatchCompound(pt.ValidateExternalMetadata.Value, dt, ctxt);
                                                        }
                                                        else if (!pt.ValidateExternalMetadata.HasValue && !this.ValidateExternalMetadataPropMatcher.Specified)
                                                        {
                                                            en = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult emy in en)
                                                        {
                                                            dt = emy;
                                                            if (pt.Version.HasValue && this.VersionPropMatcher.Specified)
                                                            {
                                                                esm = this.VersionPropMatcher.Matcher.MultiMatchCompound(pt.Version.Value, dt, ctxt);
                                                            }
                                                            else if (!pt.Version.HasValue && !this.VersionPropMatcher.Specified)
                                                            {
                                                                esm = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                                            }
                                                            else
                                                            {
                                                                yield break;
                                                            }
                                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult emw in esm)
                                                            {
                                                                dt = emw;
                                                                if (pt.PipelineVersion.HasValue && this.PipelineVersionPropMatcher.Specified)
                                                                {
                                                                    el = this.PipelineVersionPropMatcher.Matcher.MultiMatchCompound(pt.PipelineVersion.Value, dt, ctxt);
                                                                }
                                                                else if (!pt.PipelineVersion.HasValue && !this.PipelineVersionPropMatcher.Specified)
                                                                {
                                                                    el = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                                                }
                                                                else
                                                                {
                                                                    yield break;
                                                                }
                                                                foreach (Zenletia.Common.Tools.Matching.IMatchResult ekq in el)
                                                                {
                                                                    dt = ekq;
                                                                    if (pt.ContactInfo.HasValue && this.ContactInfoPropMatcher.Specified)
                                                                    {
                                                                        esi = this.ContactInfoPropMatcher.Matcher.MultiMatchCompound(pt.ContactInfo.Value, dt, ctxt);
                                                                    }
                                                                    else if (!pt.ContactInfo.HasValue && !this.ContactInfoPropMatcher.Specified)
                                                                    {
                                                                        esi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(dt);
                                                                    }
                                                                    else
                                                                    {
                                                                        yield break;
                                                                    }
                                                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult emx in esi)
                                                                    {
                                                                        dt = emx;
                                                                        // The four collection matchers nest innermost in the
                                                                        // order Properties, Connections, Inputs, Outputs,
                                                                        // and each one is fed the state left by the one
                                                                        // before.
                                                                        foreach (Zenletia.Common.Tools.Matching.IMatchResult attru in this.PropertiesPropMatcher.MultiMatch(0, pt.Properties, dt, ctxt))
                                                                        {
                                                                            dt = attru;
                                                                            foreach (Zenletia.Common.Tools.Matching.IMatchResult attrr in this.ConnectionsPropMatcher.MultiMatch(0, pt.Connections, dt, ctxt))
                                                                            {
                                                                                dt = attrr;
                                                                                foreach (Zenletia.Common.Tools.Matching.IMatchResult attrq in this.InputsPropMatcher.MultiMatch(0, pt.Inputs, dt, ctxt))
                                                                                {
                                                                                    dt = attrq;
                                                                                    foreach (Zenletia.Common.Tools.Matching.IMatchResult attrp in this.OutputsPropMatcher.MultiMatch(0, pt.Outputs, dt, ctxt))
                                                                                    {
                                                                                        dt = attrp;
                                                                                        // Only the innermost loop yields, once per complete
                                                                                        // combination. If DTSID gives 2 alternatives and
                                                                                        // Properties gives 3 for each, while every other
                                                                                        // matcher gives 1, six results come out. Results are
                                                                                        // produced lazily, so a caller that stops early
                                                                                        // leaves later combinations unexplored.
                                                                                        yield return dt;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region Pattern Print Machine
            /// <inheritdoc />
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (DtsxComponent _: ( followed by seventeen clauses of the form (@`_.Prop`
                // :P), joined by & in the same property order the match methods use. Closing
                // parentheses then end both open groups, giving (DtsxComponent _:
                // ((@`_.Description` :D)&(@`_.DTSID` :T)&…&(@`_.Outputs` :O))).
                builder.Append("(");
                builder.Append("DtsxComponent _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // Optional properties are printed through the OptionMatcher itself rather than its
                // inner Matcher, so OptionMatcher decides how an unspecified option appears.
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DTSID` :");
                this.DTSIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CreationName` :");
                this.CreationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectName` :");
                this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefId` :");
                this.RefIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ComponentClassID` :");
                this.ComponentClassIDPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LocaleId` :");
                this.LocaleIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsesDispositions` :");
                this.UsesDispositionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ValidateExternalMetadata` :");
                this.ValidateExternalMetadataPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Version` :");
                this.VersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PipelineVersion` :");
                this.PipelineVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ContactInfo` :");
                this.ContactInfoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Properties` :");
                // Collection clauses use the sequence matchers' own pattern output, placed between
                // the same label and parentheses as scalar properties.
                this.PropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Connections` :");
                this.ConnectionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Inputs` :");
                this.InputsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Outputs` :");
                this.OutputsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the group opened by ": (" and the one opened first.
                // A new property clause goes before them with a leading &, and placing its check
                // at the same position in Match and MultiMatchCompound keeps the three orders
                // aligned.
                builder.Append(")");
                builder.Append(")");

            }
            #endregion
        }

        #endregion

        #region DtsxComponentConnectionMatcher

        /// <summary>
        /// Pattern Matcher for DtsxComponentConnection
        /// </summary>
        public partial class DtsxComponentConnectionMatcher : BaseTypeMatcher
        {
            #region Members
            /// <summary>
            /// RefId is held as a plain IMatcher, while Name, Description and ConnectionManagerID
            /// are OptionMatcher. OptionMatcher is the type whose Specified flag and inner Matcher
            /// drive the optional-property rule in DtsxComponentMatcher.
            /// </summary>
            Zenletia.Common.Tools.Matching.IMatcher RefIdPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher NamePropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;
            Zenletia.Common.Tools.Matching.OptionMatcher ConnectionManagerIDPropMatcher;
            #endregion
        }

        #endregion
    }
}
