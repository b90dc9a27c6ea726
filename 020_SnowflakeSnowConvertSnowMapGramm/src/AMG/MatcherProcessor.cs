/*
 * Turns SMap syntax nodes into matcher objects, and defines those matchers. The constructor fills
 * a dispatch table, indexed by SMapConstants values, with one Prepare method per node kind. Each
 * Prepare method casts the node, builds matchers for its fields with the inherited Prepare
 * helpers, and passes them to Factory to get the node-level matcher. Each nested matcher class
 * checks one node type. Match tests the fields in order and stops at the first failure.
 * MultiMatchCompound lazily lists every combination of field matches, passing bindings from one
 * field to the next. GenerateMatchinePattern writes a text pattern of the same shape, so a tree of
 * matchers mirrors the tree of nodes.
 */
namespace Snowflake.SnowConvert.SnowMapGrammar.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using Tools;

    /// <summary>
    /// Keeps this class out of code coverage measurement and has no effect at run time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// This field is public and not readonly, so it can be replaced after construction. Every
        /// Prepare method reads it at call time, so a replacement affects matchers prepared
        /// afterwards but not ones already built.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        /// <summary>
        /// Each table entry is a delegate bound to a virtual method on this instance, so when a
        /// subclass overrides a Prepare method, the table calls the override.
        /// </summary>
        public MatcherProcessor()
        {
            // The table has 15 slots and nine are assigned below, so the rest stay null. Each
            // SMapConstants value used as an index must be below 15 once cast to int, or its
            // assignment throws IndexOutOfRangeException.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[15];

            // Each assignment writes its own slot, so their order does not matter. The one
            // exception is two constants sharing an int value, where the later assignment would
            // replace the earlier one.
            functions[(int)SMapConstants.FullName] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareFullNameMatcher);

            functions[(int)SMapConstants.FullNameSeq] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareFullNameSeqMatcher);

            functions[(int)SMapConstants.OriginName] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareOriginNameMatcher);

            functions[(int)SMapConstants.Rule] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareRuleMatcher);

            functions[(int)SMapConstants.TargetName] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareTargetNameMatcher);

            functions[(int)SMapConstants.Unit] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareUnitMatcher);

            functions[(int)SMapConstants.DotNameSuffix] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareDotNameSuffixMatcher);

            functions[(int)SMapConstants.GenericSuffix] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareGenericSuffixMatcher);

            functions[(int)SMapConstants.ParamSuffix] =
                new Func<ICompound, IPrepareContext, IMatcher>(PrepareParamSuffixMatcher);
        }




        /// <summary>
        /// Name is prepared as an atom and Suffixes as a sequence of compounds. This matches how
        /// SMapFullNameMatcher reads them: MatchAtom for Name and a sequence Match from index 0 for
        /// Suffixes. The cast throws InvalidCastException if another node type is routed here. A
        /// null node passes the cast but fails on the property read.
        /// </summary>
        public virtual IMatcher PrepareFullNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapFullName)xP;

            return Factory.CreateSMapFullNameMatcher(

                PrepareAtomValueMatcher(x.Name, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Suffixes, ctxt)

                 );
        }

        /// <summary>
        /// FullNames is the only field, and it is prepared as a sequence matcher that
        /// SMapFullNameSeqMatcher walks from index 0.
        /// </summary>
        public virtual IMatcher PrepareFullNameSeqMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapFullNameSeq)xP;

            return Factory.CreateSMapFullNameSeqMatcher(

                PrepareCompoundSequenceTypeMatcher(x.FullNames, ctxt)

                 );
        }

        /// <summary>
        /// Name is prepared with PrepareTypeMatcher rather than as an atom, because
        /// SMapOriginNameMatcher calls MatchCompound on it. The preparation choice and the call
        /// used in the matcher have to agree for the field to be read by the right kind of matcher.
        /// </summary>
        public virtual IMatcher PrepareOriginNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapOriginName)xP;

            return Factory.CreateSMapOriginNameMatcher(

                PrepareTypeMatcher(x.Name, ctxt)

                 );
        }

        /// <summary>
        /// RuleKind is an atom field, while OriginName and TargetName are compound fields. The
        /// three matchers are passed in the same order in which SMapRuleMatcher later tests them.
        /// </summary>
        public virtual IMatcher PrepareRuleMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapRule)xP;

            return Factory.CreateSMapRuleMatcher(

                PrepareAtomValueMatcher(x.RuleKind, ctxt),
                PrepareTypeMatcher(x.OriginName, ctxt),
                PrepareTypeMatcher(x.TargetName, ctxt)

                 );
        }

        /// <summary>
        /// Mirrors the origin-name case: Name is a compound field, and SMapTargetNameMatcher reads
        /// it with MatchCompound.
        /// </summary>
        public virtual IMatcher PrepareTargetNameMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapTargetName)xP;

            return Factory.CreateSMapTargetNameMatcher(

                PrepareTypeMatcher(x.Name, ctxt)

                 );
        }

        /// <summary>
        /// Rules is prepared as a sequence matcher, which SMapUnitMatcher runs over the rule list
        /// starting at index 0.
        /// </summary>
        public virtual IMatcher PrepareUnitMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapUnit)xP;

            return Factory.CreateSMapUnitMatcher(

                PrepareCompoundSequenceTypeMatcher(x.Rules, ctxt)

                 );
        }

        /// <summary>
        /// The suffix's Name is an atom, so it gets an atom-value matcher, and
        /// SMapDotNameSuffixMatcher reads it with MatchAtom.
        /// </summary>
        public virtual IMatcher PrepareDotNameSuffixMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapDotNameSuffix)xP;

            return Factory.CreateSMapDotNameSuffixMatcher(

                PrepareAtomValueMatcher(x.Name, ctxt)

                 );
        }

        /// <summary>
        /// Names is prepared as a single compound matcher, not as a sequence matcher, and
        /// SMapGenericSuffixMatcher reads it with MatchCompound.
        /// </summary>
        public virtual IMatcher PrepareGenericSuffixMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapGenericSuffix)xP;

            return Factory.CreateSMapGenericSuffixMatcher(

                PrepareTypeMatcher(x.Names, ctxt)

                 );
        }

        /// <summary>
        /// Params is prepared as a single compound matcher, which SMapParamSuffixMatcher reads with
        /// MatchCompound.
        /// </summary>
        public virtual IMatcher PrepareParamSuffixMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var x = (SMapParamSuffix)xP;

            return Factory.CreateSMapParamSuffixMatcher(

                PrepareTypeMatcher(x.Params, ctxt)

                 );
        }




        /// <summary>
        /// Matches an SMapFullName by giving its Name atom to one matcher and its Suffixes list to
        /// a sequence matcher. Both fields must match for the node to match.
        /// </summary>
        public class SMapFullNameMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Both field matchers are set once by the constructor and only read afterwards.
            /// </summary>
            IMatcher NamePropMatcher;
            ISeqMatcher<SMapNameSuffix> SuffixesPropMatcher;


            public SMapFullNameMatcher(IMatcher NamePropMatcher, ISeqMatcher<SMapNameSuffix> SuffixesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.SuffixesPropMatcher = SuffixesPropMatcher;
            }


            /// <summary>
            /// Any compound that is not an SMapFullName, including null, gets MatchResult.Fail,
            /// because the is test is false for null. Otherwise the first failing field's own
            /// result is returned unchanged, so the caller sees that field's failure rather than
            /// MatchResult.Fail, and later fields are never checked.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapFullName)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapFullName)compound;

                    // Starting from a success means a node whose fields all match ends with a
                    // success combined from every field result.
                    result = new MatchResult(true);

                    fieldStatus = NamePropMatcher.MatchAtom(co.Name);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);

                    // Sequence matching starts at index 0, so the suffix pattern has to account
                    // for the list from its first element.
                    fieldStatus = SuffixesPropMatcher.Match(0, co.Suffixes);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields one result for each way both fields can match together. For each Name result,
            /// the suffix matcher runs from that result's bindings, and each suffix result is
            /// yielded. Example: two Name results with three suffix results each give six results.
            /// The sequence is empty if either field has no match or the node is not an
            /// SMapFullName.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapFullName)
                {
                    var co = (SMapFullName)compound;



                    foreach (var res0 in NamePropMatcher.MultiMatchAtom(co.Name, cBs, ctxt))
                    {
                        // cBs is reset to the current Name result at the start of each outer pass.
                        // The suffix matcher therefore always starts from that Name result's
                        // bindings, never from a result left by an earlier inner pass.
                        cBs = res0;
                        foreach (var res1 in SuffixesPropMatcher.MultiMatch(0, co.Suffixes, cBs, ctxt))
                        {
                            cBs = res1;
                            yield return cBs;

                        }

                    }



                }



            }

            /// <summary>
            /// Writes the node type with placeholder _, then each field as (@`_.Field` :pattern),
            /// with the fields joined by &amp;. Example: with Name pattern N and Suffixes pattern
            /// S, this appends (SMapFullName _: ((@`_.Name` :N)&amp;(@`_.Suffixes` :S))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapFullName _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Suffixes` :");
                SuffixesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                // Closes the parenthesis opened first; the line above closes the field group.
                // Removing either leaves the written pattern unbalanced.
                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapFullNameSeq by running a sequence matcher over its FullNames list from
        /// index 0.
        /// </summary>
        public class SMapFullNameSeqMatcher : BaseTypeMatcher
        {

            ISeqMatcher<SMapFullName> FullNamesPropMatcher;


            public SMapFullNameSeqMatcher(ISeqMatcher<SMapFullName> FullNamesPropMatcher)
            {
                this.FullNamesPropMatcher = FullNamesPropMatcher;
            }


            /// <summary>
            /// Has the same shape as the full-name matcher but with one field. A wrong node type
            /// gives MatchResult.Fail, a failing list match is returned as is, and otherwise the
            /// success is combined with the list result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapFullNameSeq)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapFullNameSeq)compound;

                    result = new MatchResult(true);

                    fieldStatus = FullNamesPropMatcher.Match(0, co.FullNames);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each result of the list matcher in turn, each starting from the incoming
            /// bindings. A wrong node type or no list match gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapFullNameSeq)
                {
                    var co = (SMapFullNameSeq)compound;



                    foreach (var res0 in FullNamesPropMatcher.MultiMatch(0, co.FullNames, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with list pattern L, this appends (SMapFullNameSeq _: ((@`_.FullNames`
            /// :L))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapFullNameSeq _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FullNames` :");
                FullNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapOriginName by applying a compound matcher to its Name.
        /// </summary>
        public class SMapOriginNameMatcher : BaseTypeMatcher
        {

            IMatcher NamePropMatcher;


            public SMapOriginNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }


            /// <summary>
            /// Name is passed to MatchCompound, so the stored matcher must be one built for
            /// compounds, as PrepareOriginNameMatcher arranges.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapOriginName)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapOriginName)compound;

                    result = new MatchResult(true);

                    fieldStatus = NamePropMatcher.MatchCompound(co.Name);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields every result of the Name matcher, starting from the incoming bindings. If the
            /// node is not an SMapOriginName, nothing is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapOriginName)
                {
                    var co = (SMapOriginName)compound;



                    foreach (var res0 in NamePropMatcher.MultiMatchCompound(co.Name, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with name pattern P, this appends (SMapOriginName _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapOriginName _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapRule by checking RuleKind, OriginName and TargetName in that order.
        /// </summary>
        public class SMapRuleMatcher : BaseTypeMatcher
        {

            IMatcher RuleKindPropMatcher;
            IMatcher OriginNamePropMatcher;
            IMatcher TargetNamePropMatcher;


            public SMapRuleMatcher(IMatcher RuleKindPropMatcher, IMatcher OriginNamePropMatcher, IMatcher TargetNamePropMatcher)
            {
                this.RuleKindPropMatcher = RuleKindPropMatcher;
                this.OriginNamePropMatcher = OriginNamePropMatcher;
                this.TargetNamePropMatcher = TargetNamePropMatcher;
            }


            /// <summary>
            /// If RuleKind fails, its result is returned and neither name matcher runs. Likewise,
            /// if OriginName fails, TargetName is never checked. Only when all three succeed is the
            /// combined result returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapRule)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapRule)compound;

                    result = new MatchResult(true);

                    fieldStatus = RuleKindPropMatcher.MatchAtom(co.RuleKind);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);

                    fieldStatus = OriginNamePropMatcher.MatchCompound(co.OriginName);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);

                    fieldStatus = TargetNamePropMatcher.MatchCompound(co.TargetName);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Three nested loops list every combination of field matches, and each level starts
            /// from the bindings of the level above. Example: one RuleKind result, two OriginName
            /// results and one TargetName result for each gives two results. Because the results
            /// are produced lazily, a caller that stops after the first one never runs the
            /// remaining combinations.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapRule)
                {
                    var co = (SMapRule)compound;



                    foreach (var res0 in RuleKindPropMatcher.MultiMatchAtom(co.RuleKind, cBs, ctxt))
                    {
                        // Resetting cBs to the current RuleKind result makes the OriginName
                        // matcher start from it, not from whatever a deeper loop assigned last.
                        cBs = res0;
                        foreach (var res1 in OriginNamePropMatcher.MultiMatchCompound(co.OriginName, cBs, ctxt))
                        {
                            // The TargetName matcher likewise starts from the bindings of this
                            // OriginName result.
                            cBs = res1;
                            foreach (var res2 in TargetNamePropMatcher.MultiMatchCompound(co.TargetName, cBs, ctxt))
                            {
                                cBs = res2;
                                yield return cBs;

                            }

                        }

                    }



                }



            }

            /// <summary>
            /// Example: with patterns K, O and T, this appends (SMapRule _: ((@`_.RuleKind`
            /// :K)&amp;(@`_.OriginName` :O)&amp;(@`_.TargetName` :T))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapRule _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.RuleKind` :");
                RuleKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OriginName` :");
                OriginNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TargetName` :");
                TargetNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapTargetName by applying a compound matcher to its Name, the same way the
        /// origin-name matcher does.
        /// </summary>
        public class SMapTargetNameMatcher : BaseTypeMatcher
        {

            IMatcher NamePropMatcher;


            public SMapTargetNameMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }


            /// <summary>
            /// A wrong type or null gives MatchResult.Fail, and a failing Name match is returned
            /// unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapTargetName)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapTargetName)compound;

                    result = new MatchResult(true);

                    fieldStatus = NamePropMatcher.MatchCompound(co.Name);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each Name match in turn. Nothing is yielded for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapTargetName)
                {
                    var co = (SMapTargetName)compound;



                    foreach (var res0 in NamePropMatcher.MultiMatchCompound(co.Name, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with name pattern P, this appends (SMapTargetName _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapTargetName _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapUnit by running a sequence matcher over its Rules list.
        /// </summary>
        public class SMapUnitMatcher : BaseTypeMatcher
        {

            ISeqMatcher<SMapRule> RulesPropMatcher;


            public SMapUnitMatcher(ISeqMatcher<SMapRule> RulesPropMatcher)
            {
                this.RulesPropMatcher = RulesPropMatcher;
            }


            /// <summary>
            /// The rule list is matched from index 0. A failing list result is returned as is, and
            /// otherwise it is combined into a success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapUnit)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapUnit)compound;

                    result = new MatchResult(true);

                    fieldStatus = RulesPropMatcher.Match(0, co.Rules);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each way the rule list can match, each starting from the incoming bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapUnit)
                {
                    var co = (SMapUnit)compound;



                    foreach (var res0 in RulesPropMatcher.MultiMatch(0, co.Rules, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with list pattern R, this appends (SMapUnit _: ((@`_.Rules` :R))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapUnit _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Rules` :");
                RulesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapDotNameSuffix by matching its Name as an atom.
        /// </summary>
        public class SMapDotNameSuffixMatcher : BaseTypeMatcher
        {

            IMatcher NamePropMatcher;


            public SMapDotNameSuffixMatcher(IMatcher NamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
            }


            /// <summary>
            /// Name is passed to MatchAtom rather than MatchCompound, which fits the atom-value
            /// matcher built for it in PrepareDotNameSuffixMatcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapDotNameSuffix)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapDotNameSuffix)compound;

                    result = new MatchResult(true);

                    fieldStatus = NamePropMatcher.MatchAtom(co.Name);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Uses MultiMatchAtom for the same reason, yielding each atom match starting from the
            /// incoming bindings.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapDotNameSuffix)
                {
                    var co = (SMapDotNameSuffix)compound;



                    foreach (var res0 in NamePropMatcher.MultiMatchAtom(co.Name, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with name pattern P, this appends (SMapDotNameSuffix _: ((@`_.Name` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapDotNameSuffix _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapGenericSuffix by applying a single compound matcher to its Names field.
        /// </summary>
        public class SMapGenericSuffixMatcher : BaseTypeMatcher
        {

            IMatcher NamesPropMatcher;


            public SMapGenericSuffixMatcher(IMatcher NamesPropMatcher)
            {
                this.NamesPropMatcher = NamesPropMatcher;
            }


            /// <summary>
            /// Names goes to MatchCompound as one compound, not to a sequence matcher. A failing
            /// result is returned unchanged.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapGenericSuffix)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapGenericSuffix)compound;

                    result = new MatchResult(true);

                    fieldStatus = NamesPropMatcher.MatchCompound(co.Names);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each compound match of Names. The sequence is empty for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapGenericSuffix)
                {
                    var co = (SMapGenericSuffix)compound;



                    foreach (var res0 in NamesPropMatcher.MultiMatchCompound(co.Names, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with pattern P, this appends (SMapGenericSuffix _: ((@`_.Names` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapGenericSuffix _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Names` :");
                NamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }

        /// <summary>
        /// Matches an SMapParamSuffix by applying a single compound matcher to its Params field.
        /// </summary>
        public class SMapParamSuffixMatcher : BaseTypeMatcher
        {

            IMatcher ParamsPropMatcher;


            public SMapParamSuffixMatcher(IMatcher ParamsPropMatcher)
            {
                this.ParamsPropMatcher = ParamsPropMatcher;
            }


            /// <summary>
            /// A wrong type or null gives MatchResult.Fail. Otherwise the result follows the Params
            /// matcher, and a failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is SMapParamSuffix)
                {
                    IMatchResult fieldStatus;

                    var co = (SMapParamSuffix)compound;

                    result = new MatchResult(true);

                    fieldStatus = ParamsPropMatcher.MatchCompound(co.Params);

                    if (!fieldStatus.Success)
                        return fieldStatus;

                    result = result.Combine(fieldStatus);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each compound match of Params, starting from the incoming bindings. The
            /// sequence is empty for any other node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult cBs = currBs;

                if (compound is SMapParamSuffix)
                {
                    var co = (SMapParamSuffix)compound;



                    foreach (var res0 in ParamsPropMatcher.MultiMatchCompound(co.Params, cBs, ctxt))
                    {
                        cBs = res0;
                        yield return cBs;

                    }



                }



            }

            /// <summary>
            /// Example: with pattern P, this appends (SMapParamSuffix _: ((@`_.Params` :P))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");

                builder.Append("SMapParamSuffix _");


                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Params` :");
                ParamsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");


                builder.Append(")");

            }
        }
    }
}
