/*
 * Builds structural matchers for four node kinds (InfPcConfig, InfPcConfigReference,
 * InfPcConnectionReference and InfPcConnector) and holds the option matchers for
 * InfPcConWfRunInfo. Each matcher keeps one sub-matcher per property of its node. Match checks the
 * node type, then tests each property in a fixed order, stops at the first failure and otherwise
 * folds the results together with Combine. MultiMatchCompound walks the same properties as nested
 * lazy enumerations, passing the bindings from one property into the next and yielding every
 * complete combination. GenerateMatchinePattern writes a text pattern that lists the same
 * properties in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcConfigMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// When a property fails, this returns the failing sub-result itself rather than
            /// MatchResult.Fail, so the caller sees whatever the sub-matcher reported. On success
            /// the result is the Combine of the five property results, taken in the order Name,
            /// Description, IsDefault, VersionNumber, Attributes.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // Both branches assign Result before the single return, so a node of any other
                // type ends as MatchResult.Fail.
                IMatchResult Result;
                if (compound is InfPcConfig)
                {
                    IMatchResult MR;
                    InfPcConfig Me = ((InfPcConfig)(compound));
                    // Starts from a bare success so the first Combine has something to merge into.
                    Result = new MatchResult(true);
                    // Then Match for property Name
                    MR = this.NamePropMatcher.MatchCompound(Me.Name);
                    // Name is required and has no presence test. The early return keeps the later
                    // property matchers from running once one has failed.
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property Description
                    if (Me.Description.HasValue && this.DescriptionPropMatcher.Specified)
                    {
                        // Rule for an optional property: if the node has a value and the pattern
                        // is Specified, the inner matcher decides. If neither side is present, the
                        // property matches with nothing to bind. If only one side is present, the
                        // match fails. For example, a node without a Description tested against a
                        // pattern that specifies one falls to the Fail branch.
                        MR = this.DescriptionPropMatcher.Matcher.MatchCompound((ICompound)Me.Description.Value);
                    }
                    else if (((Me.Description.HasValue == false) 
                                && (this.DescriptionPropMatcher.Specified == false)))
                    {
                        // Absent on both sides counts as a match and adds an empty success to
                        // Combine.
                        MR = new MatchResult(true);
                    }
                    else
                    {
                        // Reached when the node has a value the pattern did not ask for, or the
                        // pattern asks for a value the node lacks.
                        MR = MatchResult.Fail;
                    }
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property IsDefault
                    if (Me.IsDefault.HasValue && this.IsDefaultPropMatcher.Specified)
                    {
                        // Uses the same presence rule as Description. The explicit ICompound cast
                        // throws at runtime if the stored value is not a compound.
                        MR = this.IsDefaultPropMatcher.Matcher.MatchCompound((ICompound)Me.IsDefault.Value);
                    }
                    else if (((Me.IsDefault.HasValue == false) 
                                && (this.IsDefaultPropMatcher.Specified == false)))
                    {
                        MR = new MatchResult(true);
                    }
                    else
                    {
                        MR = MatchResult.Fail;
                    }
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property VersionNumber
                    if (Me.VersionNumber.HasValue && this.VersionNumberPropMatcher.Specified)
                    {
                        // VersionNumber follows the same three-way presence rule as the two
                        // properties before it.
                        MR = this.VersionNumberPropMatcher.Matcher.MatchCompound((ICompound)Me.VersionNumber.Value);
                    }
                    else if (((Me.VersionNumber.HasValue == false) 
                                && (this.VersionNumberPropMatcher.Specified == false)))
                    {
                        MR = new MatchResult(true);
                    }
                    else
                    {
                        MR = MatchResult.Fail;
                    }
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property Attributes
                    MR = this.AttributesPropMatcher.Match(0, Me.Attributes);
                    // Attributes is a sequence, so the whole list goes to the sequence matcher
                    // starting at index 0 instead of being matched element by element here.
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    // Last Combine; Result now carries the contributions of all five properties.
                    Result = Result.Combine(MR);
                }
                else
                {
                    // A node of another type fails without any property matcher being called.
                    Result = MatchResult.Fail;
                }
                return Result;
            }
            
            /// <summary>
            /// Lazily lists every way the node can match, starting from the bindings in currBs.
            /// Each loop level takes one candidate from a property matcher and passes it on as the
            /// starting bindings for the next property. Only the innermost level yields, so every
            /// yielded result holds bindings for all five properties. A node of another type yields
            /// nothing. A property with no candidates ends the sequence without a yield.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // CurrBs is a single cursor shared by every loop level. Each loop body reassigns
                // it from its own loop variable before calling the next matcher. This keeps
                // bindings left by a deeper, abandoned candidate from leaking into the next try at
                // an outer level.
                IMatchResult CurrBs = currBs;
                if (compound is InfPcConfig)
                {
                    InfPcConfig Me = ((InfPcConfig)(compound));
                    // Then Match for property Name
                    foreach (IMatchResult CurrBs0 in this.NamePropMatcher.MultiMatchCompound(Me.Name, CurrBs, ctxt))
                    {
                        IEnumerable<IMatchResult> DescriptionResults;
                        // Resets the cursor to this Name candidate before anything deeper reads
                        // it.
                        CurrBs = CurrBs0;
                        // for property Description
                        if (Me.Description.HasValue && this.DescriptionPropMatcher.Specified)
                        {
                            DescriptionResults = this.DescriptionPropMatcher.Matcher.MultiMatchCompound((ICompound)Me.Description.Value, CurrBs, ctxt);
                        }
                        else if ((Me.Description.HasValue==false) 
                                    && (this.DescriptionPropMatcher.Specified==false))
                        {
                            // When both sides are absent, the current bindings pass through
                            // unchanged as a one-element sequence, so the nested loop shape stays
                            // the same.
                            DescriptionResults = MatchResult.SingleElementSequence(CurrBs);
                        }
                        else
                        {
                            // This break leaves the Name loop, and since nothing follows that loop
                            // the enumeration ends. The presence test depends only on the node and
                            // this matcher, not on bindings, so it would fail the same way for
                            // every other Name candidate. Skipping them loses no results.
                            break;
                        }
                        foreach (IMatchResult MR in DescriptionResults)
                        {
                            IEnumerable<IMatchResult> IsDefaultResults, VersionNumberResults;
                            // Binds the Description candidate before IsDefault is tried.
                            CurrBs = MR;
                            // for property IsDefault
                            if (Me.IsDefault.HasValue && this.IsDefaultPropMatcher.Specified)
                            {
                                IsDefaultResults = this.IsDefaultPropMatcher.Matcher.MultiMatchCompound((ICompound)Me.IsDefault.Value, CurrBs, ctxt);
                            }
                            else if ((Me.IsDefault.HasValue==false) 
                                        && (this.IsDefaultPropMatcher.Specified==false))
                            {
                                IsDefaultResults = MatchResult.SingleElementSequence(CurrBs);
                            }
                            else
                            {
                                // Ends the whole enumeration. As with Description, a presence
                                // mismatch cannot change from one candidate to the next.
                                yield break;
                            }
                            foreach (IMatchResult MR0 in IsDefaultResults)
                            {
                                // Each IsDefault candidate becomes the starting bindings for
                                // VersionNumber.
                                CurrBs = MR0;
                                // for property VersionNumber
                                if (Me.VersionNumber.HasValue && this.VersionNumberPropMatcher.Specified)
                                {
                                    VersionNumberResults = this.VersionNumberPropMatcher.Matcher.MultiMatchCompound((ICompound)Me.VersionNumber.Value, CurrBs, ctxt);
                                }
                                else if ((Me.VersionNumber.HasValue==false) 
                                            && (this.VersionNumberPropMatcher.Specified==false))
                                {
                                    VersionNumberResults = MatchResult.SingleElementSequence(CurrBs);
                                }
                                else
                                {
                                    // Same early end as for IsDefault, for a VersionNumber
                                    // presence mismatch.
                                    yield break;
                                }
                                foreach (IMatchResult MR1 in VersionNumberResults)
                                {
                                    // The VersionNumber candidate is what the attribute sequence
                                    // matching starts from.
                                    CurrBs = MR1;
                                    // for property Attributes
                                    foreach (IMatchResult CurrBs1 in this.AttributesPropMatcher.MultiMatch(0, Me.Attributes, CurrBs, ctxt))
                                    {
                                        CurrBs = CurrBs1;
                                        // Reached only when every property produced a candidate.
                                        // For example, if Name yields two candidates, the optional
                                        // properties pass through, and Attributes yields three for
                                        // each Name candidate, six results come out in Name-major
                                        // order.
                                        yield return CurrBs;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Appends this matcher's pattern text to builder, nesting each sub-matcher's own text
            /// inside a labelled group. With sub-pattern texts A to E the output is (InfPcConfig _:
            /// ((@`_.Name` :A)&amp;(@`_.Description` :B)&amp;(@`_.IsDefault`
            /// :C)&amp;(@`_.VersionNumber` :D)&amp;(@`_.Attributes` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                // The _ written here is the same name each property label below prefixes with
                // `_.`.
                builder.Append("InfPcConfig _");
                builder.Append(": (");
                builder.Append("(");
                // Each group is opened, labelled, filled by the sub-matcher and closed. Every (
                // appended must have a matching ) so the text stays balanced.
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & goes only between groups, never after the last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsDefault` :");
                this.IsDefaultPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :");
                this.VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                this.AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The first ) closes the property list opened by ": (", and the second closes the
                // outer group opened first.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches InfPcConfigReference nodes on three required properties: RefObjectName, Type and
        /// Attributes. None is optional, so these methods contain no presence tests.
        /// </summary>
        public class InfPcConfigReferenceMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Set once by the constructor and only read after that. The methods, not the field
            /// order, fix the order in which the matchers are tried.
            /// </summary>
            private IMatcher RefObjectNamePropMatcher;
            
            private IMatcher TypePropMatcher;
            
            /// <summary>
            /// Sequence matcher over the node's InfPcAttribute list.
            /// </summary>
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            
            /// <summary>
            /// Stores the three sub-matchers as given, with no null checks. A null argument only
            /// shows up when a method later calls through that field.
            /// </summary>
            public InfPcConfigReferenceMatcher(IMatcher RefObjectNamePropMatcher, IMatcher TypePropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
            {
                this.RefObjectNamePropMatcher = RefObjectNamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
            
            /// <summary>
            /// Same short-circuit chain as the config matcher: RefObjectName, then Type, then
            /// Attributes from index 0, returning the first failing sub-result unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is InfPcConfigReference)
                {
                    IMatchResult MR;
                    InfPcConfigReference Me = ((InfPcConfigReference)(compound));
                    Result = new MatchResult(true);
                    // Then Match for property RefObjectName
                    MR = this.RefObjectNamePropMatcher.MatchCompound(Me.RefObjectName);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    // Result now merges the RefObjectName contribution with the initial success.
                    Result = Result.Combine(MR);
                    // Then Match for property Type
                    MR = this.TypePropMatcher.MatchCompound(Me.Type);
                    // Type is checked only after RefObjectName has succeeded.
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property Attributes
                    MR = this.AttributesPropMatcher.Match(0, Me.Attributes);
                    // The attribute list is matched as a whole, starting at index 0.
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                }
                else
                {
                    // A node of another type fails without any property matcher being called.
                    Result = MatchResult.Fail;
                }
                return Result;
            }
            
            /// <summary>
            /// Three nested enumerations with no presence tests, so every path through the
            /// RefObjectName, Type and Attributes candidates is yielded. When the candidate counts
            /// do not depend on bindings, the number of results is their product; for example 1×2×2
            /// gives four.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;
                if (compound is InfPcConfigReference)
                {
                    InfPcConfigReference Me = ((InfPcConfigReference)(compound));
                    // Then Match for property RefObjectName
                    foreach (IMatchResult CurrBs0 in this.RefObjectNamePropMatcher.MultiMatchCompound(Me.RefObjectName, CurrBs, ctxt))
                    {
                        // Each loop level must set CurrBs from its own candidate first, so the
                        // next matcher starts from the right bindings.
                        CurrBs = CurrBs0;
                        // for property Type
                        foreach (IMatchResult CurrBs1 in this.TypePropMatcher.MultiMatchCompound(Me.Type, CurrBs, ctxt))
                        {
                            CurrBs = CurrBs1;
                            // for property Attributes
                            foreach (IMatchResult CurrBs2 in this.AttributesPropMatcher.MultiMatch(0, Me.Attributes, CurrBs, ctxt))
                            {
                                CurrBs = CurrBs2;
                                // Each yielded result carries the bindings of all three
                                // properties.
                                yield return CurrBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// For sub-pattern texts A, B and C this writes (InfPcConfigReference _:
            /// ((@`_.RefObjectName` :A)&amp;(@`_.Type` :B)&amp;(@`_.Attributes` :C))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcConfigReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RefObjectName` :");
                this.RefObjectNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                this.TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                this.AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list, then the outer group.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches InfPcConnectionReference nodes on nine properties: five required single values,
        /// three optional ones held as OptionMatcher, and the attribute sequence last.
        /// </summary>
        public class InfPcConnectionReferenceMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// The five IMatcher fields match their property values directly, with no presence
            /// test.
            /// </summary>
            private IMatcher CnxRefNamePropMatcher;
            
            private IMatcher ConnectionTypePropMatcher;
            
            private IMatcher ConnectionSubTypePropMatcher;
            
            private IMatcher ConnectionNumberPropMatcher;
            
            private IMatcher ConnectionNamePropMatcher;
            
            /// <summary>
            /// For each OptionMatcher, Specified says whether the pattern expects the property.
            /// Matcher is the inner matcher, used only when Specified is set and the node also has
            /// a value.
            /// </summary>
            private OptionMatcher PartitionNamePropMatcher;
            
            private OptionMatcher VariablePropMatcher;
            
            private OptionMatcher ComponentVersionPropMatcher;
            
            /// <summary>
            /// Sequence matcher for the attribute list, always matched from index 0.
            /// </summary>
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            
            /// <summary>
            /// Arguments are stored by position, so a caller must pass them in the declared order.
            /// Swapping two matchers of the same type would still compile but would test the wrong
            /// properties.
            /// </summary>
            public InfPcConnectionReferenceMatcher(IMatcher CnxRefNamePropMatcher, IMatcher ConnectionTypePropMatcher, IMatcher ConnectionSubTypePropMatcher, IMatcher ConnectionNumberPropMatcher, IMatcher ConnectionNamePropMatcher, OptionMatcher PartitionNamePropMatcher, OptionMatcher VariablePropMatcher, OptionMatcher ComponentVersionPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
            {
                this.CnxRefNamePropMatcher = CnxRefNamePropMatcher;
                this.ConnectionTypePropMatcher = ConnectionTypePropMatcher;
                this.ConnectionSubTypePropMatcher = ConnectionSubTypePropMatcher;
                this.ConnectionNumberPropMatcher = ConnectionNumberPropMatcher;
                this.ConnectionNamePropMatcher = ConnectionNamePropMatcher;
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.VariablePropMatcher = VariablePropMatcher;
                this.ComponentVersionPropMatcher = ComponentVersionPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
            
            /// <summary>
            /// Tests the properties in the order CnxRefName, ConnectionType, ConnectionSubType,
            /// ConnectionNumber, ConnectionName, PartitionName, Variable, ComponentVersion,
            /// Attributes. It returns the first failing sub-result and otherwise the Combine of all
            /// nine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is InfPcConnectionReference)
                {
                    IMatchResult MR;
                    InfPcConnectionReference Me = ((InfPcConnectionReference)(compound));
                    Result = new MatchResult(true);
                    // Then Match for property CnxRefName
                    MR = this.CnxRefNamePropMatcher.MatchCompound(Me.CnxRefName);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ConnectionType
                    MR = this.ConnectionTypePropMatcher.MatchCompound(Me.ConnectionType);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ConnectionSubType
                    MR = this.ConnectionSubTypePropMatcher.MatchCompound(Me.ConnectionSubType);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ConnectionNumber
                    MR = this.ConnectionNumberPropMatcher.MatchCompound(Me.ConnectionNumber);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ConnectionName
                    MR = this.ConnectionNamePropMatcher.MatchCompound(Me.ConnectionName);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property PartitionName
                    if (Me.PartitionName.HasValue && this.PartitionNamePropMatcher.Specified)
                    {
                        // PartitionName is only handed to the inner matcher when the node has a
                        // value and the pattern is Specified.
                        MR = this.PartitionNamePropMatcher.Matcher.MatchCompound((ICompound)Me.PartitionName.Value);
                    }
                    else if (((Me.PartitionName.HasValue == false) 
                                && (this.PartitionNamePropMatcher.Specified == false)))
                    {
                        // An absent PartitionName against an unspecified option matches and adds
                        // no bindings.
                        MR = new MatchResult(true);
                    }
                    else
                    {
                        // One side has a PartitionName and the other does not, so the whole match
                        // fails here.
                        MR = MatchResult.Fail;
                    }
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property Variable
                    if (Me.Variable.HasValue && this.VariablePropMatcher.Specified)
                    {
                        // For example, a node that carries a Variable tested against a pattern
                        // whose VariablePropMatcher is not Specified goes to the Fail branch
                        // below, because the pattern expects no Variable.
                        MR = this.VariablePropMatcher.Matcher.MatchCompound((ICompound)Me.Variable.Value);
                    }
                    else if (((Me.Variable.HasValue == false) 
                                && (this.VariablePropMatcher.Specified == false)))
                    {
                        MR = new MatchResult(true);
                    }
                    else
                    {
                        MR = MatchResult.Fail;
                    }
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ComponentVersion
                    if (Me.ComponentVersion.HasValue && this.ComponentVersionPropMatcher.Specified)
                    {
                        // ComponentVersion is the last optional property and uses the same
                        // presence rule.
                        MR = this.ComponentVersionPropMatcher.Matcher.MatchCompound((ICompound)Me.ComponentVersion.Value);
                    }
                    else if (((Me.ComponentVersion.HasValue == false) 
                                && (this.ComponentVersionPropMatcher.Specified == false)))
                    {
                        MR = new MatchResult(true);
                    }
                    else
                    {
                        MR = MatchResult.Fail;
                    }
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property Attributes
                    MR = this.AttributesPropMatcher.Match(0, Me.Attributes);
                    // The attribute list is matched as a whole, starting at index 0, after
                    // everything else has passed.
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                }
                else
                {
                    // A node of another type fails without any property matcher being called.
                    Result = MatchResult.Fail;
                }
                return Result;
            }
            
            /// <summary>
            /// Nests the five required properties, then the three optional ones, then Attributes.
            /// Each optional level either calls the inner matcher, passes the current bindings
            /// through as one element, or ends the whole enumeration on a presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;
                if (compound is InfPcConnectionReference)
                {
                    InfPcConnectionReference Me = ((InfPcConnectionReference)(compound));
                    // Then Match for property CnxRefName
                    foreach (IMatchResult CurrBs0 in this.CnxRefNamePropMatcher.MultiMatchCompound(Me.CnxRefName, CurrBs, ctxt))
                    {
                        // The result holders for the optional levels are declared at outer levels,
                        // but each is assigned fresh at its own level before every use. A value
                        // left from an earlier iteration is never read.
                        IEnumerable<IMatchResult> PartitionNameResults;
                        CurrBs = CurrBs0;
                        // for property ConnectionType
                        foreach (IMatchResult CurrBs1 in this.ConnectionTypePropMatcher.MultiMatchCompound(Me.ConnectionType, CurrBs, ctxt))
                        {
                            CurrBs = CurrBs1;
                            // for property ConnectionSubType
                            foreach (IMatchResult CurrBs2 in this.ConnectionSubTypePropMatcher.MultiMatchCompound(Me.ConnectionSubType, CurrBs, ctxt))
                            {
                                IEnumerable<IMatchResult> VariableResults;
                                CurrBs = CurrBs2;
                                // for property ConnectionNumber
                                foreach (IMatchResult CurrBs3 in this.ConnectionNumberPropMatcher.MultiMatchCompound(Me.ConnectionNumber, CurrBs, ctxt))
                                {
                                    IEnumerable<IMatchResult> ComponentVersionResults;
                                    CurrBs = CurrBs3;
                                    // for property ConnectionName
                                    foreach (IMatchResult CurrBs4 in this.ConnectionNamePropMatcher.MultiMatchCompound(Me.ConnectionName, CurrBs, ctxt))
                                    {
                                        // From here on, the cursor holds bindings for all five
                                        // required properties.
                                        CurrBs = CurrBs4;
                                        // for property PartitionName
                                        if (Me.PartitionName.HasValue && this.PartitionNamePropMatcher.Specified)
                                        {
                                            PartitionNameResults = this.PartitionNamePropMatcher.Matcher.MultiMatchCompound((ICompound)Me.PartitionName.Value, CurrBs, ctxt);
                                        }
                                        else if ((Me.PartitionName.HasValue==false) 
                                                    && (this.PartitionNamePropMatcher.Specified==false))
                                        {
                                            // Both sides are absent, so the current bindings pass
                                            // through as a single element.
                                            PartitionNameResults = MatchResult.SingleElementSequence(CurrBs);
                                        }
                                        else
                                        {
                                            // Ends everything, including any remaining candidates
                                            // of the five required properties. Presence does not
                                            // depend on bindings, so none of those candidates
                                            // could get past this test either.
                                            yield break;
                                        }
                                        foreach (IMatchResult MR in PartitionNameResults)
                                        {
                                            CurrBs = MR;
                                            // for property Variable
                                            if (Me.Variable.HasValue && this.VariablePropMatcher.Specified)
                                            {
                                                VariableResults = this.VariablePropMatcher.Matcher.MultiMatchCompound((ICompound)Me.Variable.Value, CurrBs, ctxt);
                                            }
                                            else if ((Me.Variable.HasValue==false) 
                                                        && (this.VariablePropMatcher.Specified==false))
                                            {
                                                VariableResults = MatchResult.SingleElementSequence(CurrBs);
                                            }
                                            else
                                            {
                                                // A Variable presence mismatch ends the enumeration
                                                // in the same way.
                                                yield break;
                                            }
                                            foreach (IMatchResult MR0 in VariableResults)
                                            {
                                                CurrBs = MR0;
                                                // for property ComponentVersion
                                                if (Me.ComponentVersion.HasValue && this.ComponentVersionPropMatcher.Specified)
                                                {
                                                    ComponentVersionResults = this.ComponentVersionPropMatcher.Matcher.MultiMatchCompound((ICompound)Me.ComponentVersion.Value, CurrBs, ctxt);
                                                }
                                                else if ((Me.ComponentVersion.HasValue==false) 
                                                            && (this.ComponentVersionPropMatcher.Specified==false))
                                                {
                                                    ComponentVersionResults = MatchResult.SingleElementSequence(CurrBs);
                                                }
                                                else
                                                {
                                                    // A ComponentVersion presence mismatch ends the
                                                    // enumeration in the same way.
                                                    yield break;
                                                }
                                                foreach (IMatchResult MR1 in ComponentVersionResults)
                                                {
                                                    // The attribute sequence matching starts from
                                                    // bindings that already cover all eight earlier
                                                    // properties.
                                                    CurrBs = MR1;
                                                    // for property Attributes
                                                    foreach (IMatchResult CurrBs5 in this.AttributesPropMatcher.MultiMatch(0, Me.Attributes, CurrBs, ctxt))
                                                    {
                                                        CurrBs = CurrBs5;
                                                        // Reached only after all nine levels have each
                                                        // produced a candidate.
                                                        yield return CurrBs;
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
            
            /// <summary>
            /// Writes nine &amp;-joined groups in the same order Match tests them, wrapped as
            /// (InfPcConnectionReference _: (...)).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcConnectionReference _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CnxRefName` :");
                this.CnxRefNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConnectionType` :");
                this.ConnectionTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConnectionSubType` :");
                this.ConnectionSubTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConnectionNumber` :");
                this.ConnectionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConnectionName` :");
                this.ConnectionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                // This method does not check Specified. The option matcher supplies the group text
                // itself, whether or not it is specified.
                this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                this.VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ComponentVersion` :");
                this.ComponentVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                this.AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                // Closes the property list, then the outer group.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches InfPcConnector nodes on six required properties: instance, instance type and
        /// field for the from side, then the same three for the to side.
        /// </summary>
        public class InfPcConnectorMatcher : BaseTypeMatcher
        {
            
            private IMatcher FromInstancePropMatcher;
            
            private IMatcher FromInstanceTypePropMatcher;
            
            private IMatcher FromFieldPropMatcher;
            
            private IMatcher ToInstancePropMatcher;
            
            private IMatcher ToInstanceTypePropMatcher;
            
            private IMatcher ToFieldPropMatcher;
            
            /// <summary>
            /// Stores the six sub-matchers by position, from side first, with no null checks.
            /// </summary>
            public InfPcConnectorMatcher(IMatcher FromInstancePropMatcher, IMatcher FromInstanceTypePropMatcher, IMatcher FromFieldPropMatcher, IMatcher ToInstancePropMatcher, IMatcher ToInstanceTypePropMatcher, IMatcher ToFieldPropMatcher)
            {
                this.FromInstancePropMatcher = FromInstancePropMatcher;
                this.FromInstanceTypePropMatcher = FromInstanceTypePropMatcher;
                this.FromFieldPropMatcher = FromFieldPropMatcher;
                this.ToInstancePropMatcher = ToInstancePropMatcher;
                this.ToInstanceTypePropMatcher = ToInstanceTypePropMatcher;
                this.ToFieldPropMatcher = ToFieldPropMatcher;
            }
            
            /// <summary>
            /// Tests the from-side properties before the to-side ones. It returns the first failing
            /// sub-result unchanged, or the Combine of all six.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Result;
                if (compound is InfPcConnector)
                {
                    IMatchResult MR;
                    InfPcConnector Me = ((InfPcConnector)(compound));
                    Result = new MatchResult(true);
                    // Then Match for property FromInstance
                    MR = this.FromInstancePropMatcher.MatchCompound(Me.FromInstance);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property FromInstanceType
                    MR = this.FromInstanceTypePropMatcher.MatchCompound(Me.FromInstanceType);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property FromField
                    MR = this.FromFieldPropMatcher.MatchCompound(Me.FromField);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ToInstance
                    MR = this.ToInstancePropMatcher.MatchCompound(Me.ToInstance);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ToInstanceType
                    MR = this.ToInstanceTypePropMatcher.MatchCompound(Me.ToInstanceType);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                    // Then Match for property ToField
                    MR = this.ToFieldPropMatcher.MatchCompound(Me.ToField);
                    if (!MR.Success)
                    {
                        return MR;
                    }
                    Result = Result.Combine(MR);
                }
                else
                {
                    // A node of another type fails without any property matcher being called.
                    Result = MatchResult.Fail;
                }
                return Result;
            }
            
            /// <summary>
            /// Six nested enumerations with no presence tests and no early exit. A level with no
            /// candidates simply produces nothing beneath it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult CurrBs = currBs;
                if (compound is InfPcConnector)
                {
                    InfPcConnector Me = ((InfPcConnector)(compound));
                    // Then Match for property FromInstance
                    foreach (IMatchResult CurrBs0 in this.FromInstancePropMatcher.MultiMatchCompound(Me.FromInstance, CurrBs, ctxt))
                    {
                        // Each level resets the shared cursor from its own candidate before going
                        // deeper.
                        CurrBs = CurrBs0;
                        // for property FromInstanceType
                        foreach (IMatchResult CurrBs1 in this.FromInstanceTypePropMatcher.MultiMatchCompound(Me.FromInstanceType, CurrBs, ctxt))
                        {
                            CurrBs = CurrBs1;
                            // for property FromField
                            foreach (IMatchResult CurrBs2 in this.FromFieldPropMatcher.MultiMatchCompound(Me.FromField, CurrBs, ctxt))
                            {
                                CurrBs = CurrBs2;
                                // for property ToInstance
                                foreach (IMatchResult CurrBs3 in this.ToInstancePropMatcher.MultiMatchCompound(Me.ToInstance, CurrBs, ctxt))
                                {
                                    CurrBs = CurrBs3;
                                    // for property ToInstanceType
                                    foreach (IMatchResult CurrBs4 in this.ToInstanceTypePropMatcher.MultiMatchCompound(Me.ToInstanceType, CurrBs, ctxt))
                                    {
                                        CurrBs = CurrBs4;
                                        // for property ToField
                                        foreach (IMatchResult CurrBs5 in this.ToFieldPropMatcher.MultiMatchCompound(Me.ToField, CurrBs, ctxt))
                                        {
                                            CurrBs = CurrBs5;
                                            // Each yielded result carries bindings for both ends
                                            // of the connector.
                                            yield return CurrBs;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// For sub-pattern texts A to F this writes (InfPcConnector _: ((@`_.FromInstance`
            /// :A)&amp;(@`_.FromInstanceType` :B)&amp;(@`_.FromField` :C)&amp;(@`_.ToInstance`
            /// :D)&amp;(@`_.ToInstanceType` :E)&amp;(@`_.ToField` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcConnector _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromInstance` :");
                this.FromInstancePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromInstanceType` :");
                this.FromInstanceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromField` :");
                this.FromFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToInstance` :");
                this.ToInstancePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToInstanceType` :");
                this.ToInstanceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToField` :");
                this.ToFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list, then the outer group.
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class InfPcConWfRunInfoMatcher : BaseTypeMatcher
        {
            
            /// <summary>
            /// Held as OptionMatcher, so each carries a Specified flag alongside its inner matcher,
            /// like the optional properties of the other matchers here.
            /// </summary>
            private OptionMatcher ConWfRunInstNamePropMatcher;
            
            private OptionMatcher ConWfParamFilePropMatcher;
            
            /// <summary>
            /// Stores both option matchers by position, run-instance name first, with no null
            /// checks.
            /// </summary>
            public InfPcConWfRunInfoMatcher(OptionMatcher ConWfRunInstNamePropMatcher, OptionMatcher ConWfParamFilePropMatcher)
            {
                this.ConWfRunInstNamePropMatcher = ConWfRunInstNamePropMatcher;
                this.ConWfParamFilePropMatcher = ConWfParamFilePropMatcher;
            }
        }
    }
}
