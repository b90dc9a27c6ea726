/*
 * Matchers that test session-related AST nodes against patterns built from one sub-matcher per
 * node property. Each matcher first checks the node's runtime type and then runs its property
 * sub-matchers in a fixed order. Match is a single pass that stops at the first failing property
 * and otherwise folds every property result into one success. MultiMatchCompound enumerates every
 * combination of property alternatives through nested loops, passing the bindings found so far
 * from each property to the next. Optional properties go through OptionMatcher, which requires the
 * property's presence to agree with whether the option was specified, and GenerateMatchinePattern
 * renders the same property list, in the same order, as pattern text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
    #region Compound Matchers

        public partial class InfPcSessionComponentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Enumerates every way the session component can match, as a depth-first backtracking
            /// search. Each property matcher is asked for its alternatives given the bindings
            /// produced so far, and each alternative seeds the search on the next property. A
            /// result is yielded only when Type, RefObjectName, Reusable, IsNone, Task, ValuePairs
            /// and Attributes all succeed in turn. Results are produced lazily, and a node of
            /// another type yields an empty sequence rather than a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // wholeMatch starts as the caller's bindings and is overwritten by each level's
                // current alternative. Each inner call's arguments are evaluated when its foreach
                // starts, so that call receives exactly the bindings of the enclosing level's
                // current alternative. Moving on to the next outer alternative resets wholeMatch
                // before any deeper search begins again.
                IMatchResult wholeMatch = currBs;
                // Any other node type skips the whole block, so the method yields nothing.
                if (compound is InfPcSessionComponent)
                {
                    var c = (InfPcSessionComponent)compound;
                    // Type, RefObjectName and Reusable are required properties: they are handed to
                    // their matchers directly, with no presence check.
                    foreach (IMatchResult mTYPEctw in TypePropMatcher.MultiMatchCompound(c.Type, wholeMatch, ctxt))
                    {
                        wholeMatch = mTYPEctw;
                        foreach (IMatchResult mREFOBJECTNAMEbat in RefObjectNamePropMatcher.MultiMatchCompound(c.RefObjectName, wholeMatch, ctxt))
                        {
                            wholeMatch = mREFOBJECTNAMEbat;
                            foreach (IMatchResult mREUSABLEhag in ReusablePropMatcher.MultiMatchCompound(c.Reusable, wholeMatch, ctxt))
                            {
                                wholeMatch = mREUSABLEhag;
                                IEnumerable<IMatchResult> mISNONEdbn;
                                // IsNone is optional. A present value is matched only when the
                                // option was specified, and an absent value is accepted only when
                                // it was not. For example, IsNone null with the option specified
                                // reaches yield break, which ends the whole sequence. This test
                                // depends only on the node and the matcher, never on the bindings,
                                // so every other branch would have stopped at the same point.
                                if (c.IsNone != null && IsNonePropMatcher.Specified)
                                    mISNONEdbn = IsNonePropMatcher.Matcher.MultiMatchCompound(c.IsNone, wholeMatch, ctxt);
                                else if (c.IsNone == null && !IsNonePropMatcher.Specified)
                                    mISNONEdbn = MatchResult.SingleElementSequence(wholeMatch);
                                else yield break;
                                // In the absent-and-unspecified case the sequence holds just the
                                // current bindings, so this loop runs once and the search
                                // continues unchanged.
                                foreach (IMatchResult mISNONEdbn_elt in mISNONEdbn)
                                {
                                    wholeMatch = mISNONEdbn_elt;
                                    IEnumerable<IMatchResult> mTASKifl;
                                    // Task follows the same presence rule as IsNone, including
                                    // ending the whole enumeration on a mismatch.
                                    if (c.Task != null && TaskPropMatcher.Specified)
                                        mTASKifl = TaskPropMatcher.Matcher.MultiMatchCompound(c.Task, wholeMatch, ctxt);
                                    else if (c.Task == null && !TaskPropMatcher.Specified)
                                        mTASKifl = MatchResult.SingleElementSequence(wholeMatch);
                                    else yield break;
                                    foreach (IMatchResult mTASKifl_elt in mTASKifl)
                                    {
                                        wholeMatch = mTASKifl_elt;
                                        // ValuePairs and Attributes are lists, matched by sequence
                                        // matchers that start at index 0. Each alternative they
                                        // produce becomes the starting bindings for the next step.
                                        foreach (IMatchResult mVALUEPAIRSciz in ValuePairsPropMatcher.MultiMatch(0, c.ValuePairs, wholeMatch, ctxt))
                                        {
                                            wholeMatch = mVALUEPAIRSciz;
                                            foreach (IMatchResult mATTRIBUTESgfd in AttributesPropMatcher.MultiMatch(0, c.Attributes, wholeMatch, ctxt))
                                            {
                                                wholeMatch = mATTRIBUTESgfd;
                                                // Reached only when all seven properties matched on
                                                // this path. The yielded value carries the bindings
                                                // accumulated along the path, and enumeration then
                                                // resumes at the innermost loop that still has
                                                // alternatives.
                                                yield return wholeMatch;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } // end of MultiMatchCompound

            /// <summary>
            /// Appends a textual form of this matcher to builder. The text names the node type with
            /// the node bound as _, then writes one clause per property, labelled with @`_.` and
            /// the property name and filled in by that property's own matcher. The clauses are
            /// joined with &amp; and follow the same property order as MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The _ after the type name is the name that every @`_.` property label below
                // refers to.
                builder.Append("InfPcSessionComponent _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Type` :");
                    TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                // & joins the clauses, expressing that every property pattern must hold at once.
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.RefObjectName` :");
                    RefObjectNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.Reusable` :");
                    ReusablePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.IsNone` :");
                    IsNonePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.Task` :");
                    TaskPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.ValuePairs` :");
                    ValuePairsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.Attributes` :");
                    AttributesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                // The last two appends end the text written for this node.
                builder.Append(")");
                builder.Append(")");
            } // end of GenerateMatchinePattern

        } // end of InfPcSessionComponentMatcher

        /// <summary>
        /// Matches InfPcSessionExtension nodes with one sub-matcher per property: five required,
        /// three optional and two list properties. All ten are supplied by the constructor and are
        /// not reassigned afterwards.
        /// </summary>
        public class InfPcSessionExtensionMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required-property matchers, invoked on the property value without any presence
            /// check.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher TypePropMatcher;
            private IMatcher SubTypePropMatcher;
            private IMatcher SInstanceNamePropMatcher;
            private IMatcher TransformationTypePropMatcher;
            /// <summary>
            /// Optional-property matchers. Specified says whether the pattern expects the property,
            /// and Matcher is used only when the property is non-null and the option is specified.
            /// </summary>
            private OptionMatcher DsqInstNamePropMatcher;
            private OptionMatcher DsqInstTypePropMatcher;
            private OptionMatcher ComponentVersionPropMatcher;
            /// <summary>
            /// Sequence matchers, each run against the whole list starting at index 0.
            /// </summary>
            private ISeqMatcher<InfPcConnectionReference> ConnectionReferencesPropMatcher;
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            /// <summary>
            /// Stores the ten property matchers exactly as given, without validating them.
            /// </summary>
            public InfPcSessionExtensionMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher, IMatcher SubTypePropMatcher, IMatcher SInstanceNamePropMatcher, IMatcher TransformationTypePropMatcher, OptionMatcher DsqInstNamePropMatcher, OptionMatcher DsqInstTypePropMatcher, OptionMatcher ComponentVersionPropMatcher, ISeqMatcher<InfPcConnectionReference> ConnectionReferencesPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.SubTypePropMatcher = SubTypePropMatcher;
                this.SInstanceNamePropMatcher = SInstanceNamePropMatcher;
                this.TransformationTypePropMatcher = TransformationTypePropMatcher;
                this.DsqInstNamePropMatcher = DsqInstNamePropMatcher;
                this.DsqInstTypePropMatcher = DsqInstTypePropMatcher;
                this.ComponentVersionPropMatcher = ComponentVersionPropMatcher;
                this.ConnectionReferencesPropMatcher = ConnectionReferencesPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
            /// <summary>
            /// Single-result match. It checks the node type, then each property in declaration
            /// order, and returns the first failing property's own result at once, so later
            /// properties are never examined. When every property passes, the result is a success
            /// combined with each property result in that order. A node of another type gives
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult wholeMatch;
                if (compound is InfPcSessionExtension)
                {
                    IMatchResult mtmp;
                    var p = (InfPcSessionExtension)compound;
                    // Starts from a successful result so that each property result can be combined
                    // into it in turn.
                    wholeMatch = new MatchResult(true);
                    mtmp = NamePropMatcher.MatchCompound(p.Name);
                    // A failing property returns its own result rather than MatchResult.Fail, so
                    // the caller sees whatever that sub-matcher reported.
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = TypePropMatcher.MatchCompound(p.Type);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = SubTypePropMatcher.MatchCompound(p.SubType);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = SInstanceNamePropMatcher.MatchCompound(p.SInstanceName);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = TransformationTypePropMatcher.MatchCompound(p.TransformationType);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    // Option rule: present and specified runs the option's matcher, and absent and
                    // unspecified is a plain success. Any mismatch returns MatchResult.Fail. For
                    // example, a DsqInstName that has a value while the pattern left it
                    // unspecified fails at once, without running any matcher.
                    if (p.DsqInstName != null && DsqInstNamePropMatcher.Specified)
                        mtmp = DsqInstNamePropMatcher.Matcher.MatchCompound(p.DsqInstName);
                    else if (p.DsqInstName == null && !DsqInstNamePropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    // This check also catches a failure from the option's own matcher in the
                    // present-and-specified case.
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    // DsqInstType and ComponentVersion below follow the same presence rule as
                    // DsqInstName.
                    if (p.DsqInstType != null && DsqInstTypePropMatcher.Specified)
                        mtmp = DsqInstTypePropMatcher.Matcher.MatchCompound(p.DsqInstType);
                    else if (p.DsqInstType == null && !DsqInstTypePropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    if (p.ComponentVersion != null && ComponentVersionPropMatcher.Specified)
                        mtmp = ComponentVersionPropMatcher.Matcher.MatchCompound(p.ComponentVersion);
                    else if (p.ComponentVersion == null && !ComponentVersionPropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    // Lists are matched from index 0, and a failure stops the match like any other
                    // property failure.
                    mtmp = ConnectionReferencesPropMatcher.Match(0, p.ConnectionReferences);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    // Attributes is the last property checked, so its failure is reported only
                    // after all nine earlier properties have passed.
                    mtmp = AttributesPropMatcher.Match(0, p.Attributes);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                }
                else
                    wholeMatch = MatchResult.Fail;
                // Either the combined success of all ten properties, or Fail for a node of the
                // wrong type.
                return wholeMatch;
            } // end of Match

            /// <summary>
            /// Backtracking counterpart of Match. The ten property searches are nested in the same
            /// order, each seeded with the bindings of the current alternative above it, and a
            /// result is yielded for every path on which all ten succeed. Unlike Match, a wrong
            /// node type gives an empty sequence, and a failing property simply contributes no
            /// alternatives, so the search falls back to the next outer alternative.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult wholeMatch = currBs;
                if (compound is InfPcSessionExtension)
                {
                    var c = (InfPcSessionExtension)compound;
                    // Name, Type, SubType, SInstanceName and TransformationType are matched
                    // without presence checks.
                    foreach (IMatchResult mNAMEmff in NamePropMatcher.MultiMatchCompound(c.Name, wholeMatch, ctxt))
                    {
                        wholeMatch = mNAMEmff;
                        foreach (IMatchResult mTYPEmfk in TypePropMatcher.MultiMatchCompound(c.Type, wholeMatch, ctxt))
                        {
                            wholeMatch = mTYPEmfk;
                            foreach (IMatchResult mSUBTYPEmfr in SubTypePropMatcher.MultiMatchCompound(c.SubType, wholeMatch, ctxt))
                            {
                                wholeMatch = mSUBTYPEmfr;
                                foreach (IMatchResult mSINSTANCENAMErky in SInstanceNamePropMatcher.MultiMatchCompound(c.SInstanceName, wholeMatch, ctxt))
                                {
                                    wholeMatch = mSINSTANCENAMErky;
                                    foreach (IMatchResult mTRANSFORMATIONTYPEryy in TransformationTypePropMatcher.MultiMatchCompound(c.TransformationType, wholeMatch, ctxt))
                                    {
                                        wholeMatch = mTRANSFORMATIONTYPEryy;
                                        IEnumerable<IMatchResult> mDSQINSTNAMErzt;
                                        // Same presence rule as in Match, but a mismatch ends the
                                        // whole enumeration with yield break. The test ignores the
                                        // bindings, so no other branch could have passed it.
                                        if (c.DsqInstName != null && DsqInstNamePropMatcher.Specified)
                                            mDSQINSTNAMErzt = DsqInstNamePropMatcher.Matcher.MultiMatchCompound(c.DsqInstName, wholeMatch, ctxt);
                                        else if (c.DsqInstName == null && !DsqInstNamePropMatcher.Specified)
                                            mDSQINSTNAMErzt = MatchResult.SingleElementSequence(wholeMatch);
                                        else yield break;
                                        // When the property is absent and unspecified there is
                                        // exactly one alternative, and the search goes on with the
                                        // bindings unchanged.
                                        foreach (IMatchResult mDSQINSTNAMErzt_elt in mDSQINSTNAMErzt)
                                        {
                                            wholeMatch = mDSQINSTNAMErzt_elt;
                                            IEnumerable<IMatchResult> mDSQINSTTYPEsab;
                                            // DsqInstType, and ComponentVersion below it, use the
                                            // same presence rule and also end the enumeration on a
                                            // mismatch.
                                            if (c.DsqInstType != null && DsqInstTypePropMatcher.Specified)
                                                mDSQINSTTYPEsab = DsqInstTypePropMatcher.Matcher.MultiMatchCompound(c.DsqInstType, wholeMatch, ctxt);
                                            else if (c.DsqInstType == null && !DsqInstTypePropMatcher.Specified)
                                                mDSQINSTTYPEsab = MatchResult.SingleElementSequence(wholeMatch);
                                            else yield break;
                                            foreach (IMatchResult mDSQINSTTYPEsab_elt in mDSQINSTTYPEsab)
                                            {
                                                wholeMatch = mDSQINSTTYPEsab_elt;
                                                IEnumerable<IMatchResult> mCOMPONENTVERSIONsac;
                                                if (c.ComponentVersion != null && ComponentVersionPropMatcher.Specified)
                                                    mCOMPONENTVERSIONsac = ComponentVersionPropMatcher.Matcher.MultiMatchCompound(c.ComponentVersion, wholeMatch, ctxt);
                                                else if (c.ComponentVersion == null && !ComponentVersionPropMatcher.Specified)
                                                    mCOMPONENTVERSIONsac = MatchResult.SingleElementSequence(wholeMatch);
                                                else yield break;
                                                foreach (IMatchResult mCOMPONENTVERSIONsac_elt in mCOMPONENTVERSIONsac)
                                                {
                                                    wholeMatch = mCOMPONENTVERSIONsac_elt;
                                                    // ConnectionReferences and then Attributes are
                                                    // matched as lists from index 0, each receiving the
                                                    // bindings produced by the step before.
                                                    foreach (IMatchResult mCONNECTIONREFERENCESmsm in ConnectionReferencesPropMatcher.MultiMatch(0, c.ConnectionReferences, wholeMatch, ctxt))
                                                    {
                                                        wholeMatch = mCONNECTIONREFERENCESmsm;
                                                        foreach (IMatchResult mATTRIBUTESsay in AttributesPropMatcher.MultiMatch(0, c.Attributes, wholeMatch, ctxt))
                                                        {
                                                            wholeMatch = mATTRIBUTESsay;
                                                            // Each yielded value is one complete set of bindings
                                                            // for this node. Because enumeration is lazy, a
                                                            // consumer that stops early never runs the remaining
                                                            // alternatives.
                                                            yield return wholeMatch;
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
            } // end of MultiMatchCompound

            /// <summary>
            /// Renders the ten property clauses, each labelled with @`_.` and its property name and
            /// filled in by its matcher, joined with &amp; in the same order used by Match and
            /// MultiMatchCompound.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSessionExtension _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.Type` :");
                    TypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.SubType` :");
                    SubTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.SInstanceName` :");
                    SInstanceNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.TransformationType` :");
                    TransformationTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.DsqInstName` :");
                    // The option matcher writes its own text for the optional property.
                    DsqInstNamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.DsqInstType` :");
                    DsqInstTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.ComponentVersion` :");
                    ComponentVersionPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.ConnectionReferences` :");
                    // Sequence matchers likewise write their own pattern for the list.
                    ConnectionReferencesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.Attributes` :");
                    AttributesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                // The last two appends end the text written for this node.
                builder.Append(")");
                builder.Append(")");
            } // end of GenerateMatchinePattern

        } // end of InfPcSessionExtensionMatcher

        /// <summary>
        /// Matches InfPcSessTransformationGroup nodes on one required property, Group, and one
        /// optional property, PartitionType.
        /// </summary>
        public class InfPcSessTransformationGroupMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Group has no presence check, while PartitionType must agree with the option's
            /// Specified flag.
            /// </summary>
            private IMatcher GroupPropMatcher;
            private OptionMatcher PartitionTypePropMatcher;
            /// <summary>
            /// Stores both matchers exactly as given.
            /// </summary>
            public InfPcSessTransformationGroupMatcher(IMatcher GroupPropMatcher, OptionMatcher PartitionTypePropMatcher)
            {
                this.GroupPropMatcher = GroupPropMatcher;
                this.PartitionTypePropMatcher = PartitionTypePropMatcher;
            }
            /// <summary>
            /// Matches Group first and returns its result unchanged if it fails. PartitionType then
            /// follows the option rule: for example, a null PartitionType against a specified
            /// option returns MatchResult.Fail without calling any matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult wholeMatch;
                if (compound is InfPcSessTransformationGroup)
                {
                    IMatchResult mtmp;
                    var p = (InfPcSessTransformationGroup)compound;
                    // Starts from a successful result so the two property results can be combined
                    // into it.
                    wholeMatch = new MatchResult(true);
                    mtmp = GroupPropMatcher.MatchCompound(p.Group);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    if (p.PartitionType != null && PartitionTypePropMatcher.Specified)
                        mtmp = PartitionTypePropMatcher.Matcher.MatchCompound(p.PartitionType);
                    else if (p.PartitionType == null && !PartitionTypePropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                }
                else
                    wholeMatch = MatchResult.Fail;
                // Either the combination of both property results, or Fail for a node of another
                // type.
                return wholeMatch;
            } // end of Match

            /// <summary>
            /// Yields one result for each alternative of Group paired with each alternative of
            /// PartitionType found under that Group alternative's bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult wholeMatch = currBs;
                if (compound is InfPcSessTransformationGroup)
                {
                    var c = (InfPcSessTransformationGroup)compound;
                    foreach (IMatchResult mGROUPago in GroupPropMatcher.MultiMatchCompound(c.Group, wholeMatch, ctxt))
                    {
                        wholeMatch = mGROUPago;
                        IEnumerable<IMatchResult> mPARTITIONTYPEagp;
                        // On a presence mismatch this method uses break rather than yield break.
                        // That leaves the Group loop, and because nothing follows the loop the
                        // sequence ends, so the effect matches the other matchers.
                        if (c.PartitionType != null && PartitionTypePropMatcher.Specified)
                            mPARTITIONTYPEagp = PartitionTypePropMatcher.Matcher.MultiMatchCompound(c.PartitionType, wholeMatch, ctxt);
                        else if (c.PartitionType == null && !PartitionTypePropMatcher.Specified)
                            mPARTITIONTYPEagp = MatchResult.SingleElementSequence(wholeMatch);
                        else break;
                        // One pass when PartitionType is absent and unspecified, so the Group
                        // bindings are yielded as they are.
                        foreach (IMatchResult mPARTITIONTYPEagp_elt in mPARTITIONTYPEagp)
                        {
                            wholeMatch = mPARTITIONTYPEagp_elt;
                            yield return wholeMatch;
                        }
                    }
                }
            } // end of MultiMatchCompound

            /// <summary>
            /// Writes the Group clause and the PartitionType clause joined with &amp;, in the same
            /// order as matching.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSessTransformationGroup _");
                builder.Append(": (");
                {
                    builder.Append("(");
                    builder.Append("@`_.Group` :");
                    GroupPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append("&"); builder.Append("(");
                {
                    builder.Append("(");
                    builder.Append("@`_.PartitionType` :");
                    PartitionTypePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                }
                builder.Append(")");
                builder.Append(")");
            } // end of GenerateMatchinePattern

        } // end of InfPcSessTransformationGroupMatcher

        public partial class InfPcSessTransformationInstMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Required-property matchers for SInstanceName, TransformationName and
            /// TransformationType, used without presence checks.
            /// </summary>
            private IMatcher SInstanceNamePropMatcher;
            private IMatcher TransformationNamePropMatcher;
            private IMatcher TransformationTypePropMatcher;
            /// <summary>
            /// Four optional-property matchers, each subject to the rule that presence must agree
            /// with Specified.
            /// </summary>
            private OptionMatcher PartitionTypePropMatcher;
            private OptionMatcher IsRepartitionPointPropMatcher;
            private OptionMatcher StagePropMatcher;
            private OptionMatcher PipelinePropMatcher;
            /// <summary>
            /// Five sequence matchers, each run over its whole list from index 0.
            /// </summary>
            private ISeqMatcher<InfPcSessTransformationGroup> SessTransformationGroupsPropMatcher;
            private ISeqMatcher<InfPcPartition> PartitionsPropMatcher;
            private ISeqMatcher<InfPcHashKey> HashKeysPropMatcher;
            private ISeqMatcher<InfPcFlatFile> FlatFilesPropMatcher;
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            /// <summary>
            /// Stores the twelve property matchers exactly as given, without validating them.
            /// </summary>
            public InfPcSessTransformationInstMatcher(IMatcher SInstanceNamePropMatcher, IMatcher TransformationNamePropMatcher, IMatcher TransformationTypePropMatcher, OptionMatcher PartitionTypePropMatcher, OptionMatcher IsRepartitionPointPropMatcher, OptionMatcher StagePropMatcher, OptionMatcher PipelinePropMatcher, ISeqMatcher<InfPcSessTransformationGroup> SessTransformationGroupsPropMatcher, ISeqMatcher<InfPcPartition> PartitionsPropMatcher, ISeqMatcher<InfPcHashKey> HashKeysPropMatcher, ISeqMatcher<InfPcFlatFile> FlatFilesPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
            {
                this.SInstanceNamePropMatcher = SInstanceNamePropMatcher;
                this.TransformationNamePropMatcher = TransformationNamePropMatcher;
                this.TransformationTypePropMatcher = TransformationTypePropMatcher;
                this.PartitionTypePropMatcher = PartitionTypePropMatcher;
                this.IsRepartitionPointPropMatcher = IsRepartitionPointPropMatcher;
                this.StagePropMatcher = StagePropMatcher;
                this.PipelinePropMatcher = PipelinePropMatcher;
                this.SessTransformationGroupsPropMatcher = SessTransformationGroupsPropMatcher;
                this.PartitionsPropMatcher = PartitionsPropMatcher;
                this.HashKeysPropMatcher = HashKeysPropMatcher;
                this.FlatFilesPropMatcher = FlatFilesPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
            /// <summary>
            /// Checks the three required properties, then the four optional ones under the option
            /// rule, then the five lists from index 0, returning at the first failure. The order
            /// decides only which failure is reported and how many sub-matchers run before it. A
            /// node of another type gives MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult wholeMatch;
                if (compound is InfPcSessTransformationInst)
                {
                    IMatchResult mtmp;
                    var p = (InfPcSessTransformationInst)compound;
                    // Starts from a successful result so that each property result can be combined
                    // into it in order.
                    wholeMatch = new MatchResult(true);
                    mtmp = SInstanceNamePropMatcher.MatchCompound(p.SInstanceName);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = TransformationNamePropMatcher.MatchCompound(p.TransformationName);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = TransformationTypePropMatcher.MatchCompound(p.TransformationType);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    // Option rule: present and specified runs the option's matcher, absent and
                    // unspecified is a plain success, and any mismatch is Fail.
                    // IsRepartitionPoint, Stage and Pipeline below follow the same rule.
                    if (p.PartitionType != null && PartitionTypePropMatcher.Specified)
                        mtmp = PartitionTypePropMatcher.Matcher.MatchCompound(p.PartitionType);
                    else if (p.PartitionType == null && !PartitionTypePropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    if (p.IsRepartitionPoint != null && IsRepartitionPointPropMatcher.Specified)
                        mtmp = IsRepartitionPointPropMatcher.Matcher.MatchCompound(p.IsRepartitionPoint);
                    else if (p.IsRepartitionPoint == null && !IsRepartitionPointPropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    if (p.Stage != null && StagePropMatcher.Specified)
                        mtmp = StagePropMatcher.Matcher.MatchCompound(p.Stage);
                    else if (p.Stage == null && !StagePropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    if (p.Pipeline != null && PipelinePropMatcher.Specified)
                        mtmp = PipelinePropMatcher.Matcher.MatchCompound(p.Pipeline);
                    else if (p.Pipeline == null && !PipelinePropMatcher.Specified)
                        mtmp = new MatchResult(true);
                    else return MatchResult.Fail;
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    // The list properties come last, so they are examined only after all seven
                    // scalar properties have passed.
                    mtmp = SessTransformationGroupsPropMatcher.Match(0, p.SessTransformationGroups);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = PartitionsPropMatcher.Match(0, p.Partitions);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = HashKeysPropMatcher.Match(0, p.HashKeys);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = FlatFilesPropMatcher.Match(0, p.FlatFiles);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                    mtmp = AttributesPropMatcher.Match(0, p.Attributes);
                    if (!mtmp.Success) return mtmp;
                    wholeMatch = wholeMatch.Combine(mtmp);
                }
                else
                    wholeMatch = MatchResult.Fail;
                // The combined success of all twelve properties, or Fail for a node of the wrong
                // type.
                return wholeMatch;
            } // end of Match
        } // end of InfPcSessTransformationInstMatcher

    #endregion Compound Matchers
    } // end of class MatcherProcessor
} // end of namespace Snowflake.SnowConvert.InfPc.AST.AMG
