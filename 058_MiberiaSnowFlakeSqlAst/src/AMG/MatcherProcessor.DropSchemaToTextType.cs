#pragma warning disable CS0612
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Matching;
using Miberia.SnowFlake.Sql.Ast.AMG;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SfDropSchemaMatcher : BaseTypeMatcher {

            /// <summary>
            /// Checks IfExists, then SchemaName, then CascadeRestrictKeyword, and returns the first
            /// failed property result as is, or the success result with every property result
            /// folded in. For example, a node whose IfExists is absent, tested against a matcher
            /// whose IfExists option is Specified, fails at the first step, and SchemaName is never
            /// examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is SfDropSchema ) {
                    SfDropSchema cpAuxSfDropSchema = (SfDropSchema)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    // Four cases decide the optional property. A value that is present with the
                    // option Specified goes to the inner matcher, and both absent gives a plain
                    // success. A value that is present but not Specified, or absent but Specified,
                    // fails. So an unspecified option means the property must be missing, not that
                    // any value is accepted.
                    if (cpAuxSfDropSchema.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        propRes = IfExistsPropMatcher.Matcher.MatchCompound(cpAuxSfDropSchema.IfExists.Value);
                    else if (!cpAuxSfDropSchema.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    // The failed property result itself is returned, so results combined from
                    // earlier properties are dropped.
                    if (!propRes.Success) {
                        return propRes;
                    }
                    // res takes Combine's return value, so the accumulated result is whatever
                    // Combine produces, not a change made to res in place.
                    res = res.Combine(propRes);
                    // SchemaName has no presence test: the node's value is always passed straight
                    // to this matcher, which alone decides the outcome of this step.
                    propRes = SchemaNamePropMatcher.MatchCompound(cpAuxSfDropSchema.SchemaName);
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // The keyword is an atom, so MatchAtom is used instead of MatchCompound; the
                    // same four-case presence rule applies.
                    if (cpAuxSfDropSchema.CascadeRestrictKeyword.HasValue && CascadeRestrictKeywordPropMatcher.Specified)
                        propRes = CascadeRestrictKeywordPropMatcher.Matcher.MatchAtom(cpAuxSfDropSchema.CascadeRestrictKeyword.Value);
                    else if (!cpAuxSfDropSchema.CascadeRestrictKeyword.HasValue && !CascadeRestrictKeywordPropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);

                    return res; 
                }

                // Any compound that is not an SfDropSchema fails without any property being looked
                // at.
                return MatchResult.Fail;
            }

            /// <summary>
            /// Lazy iterator that extends the incoming state property by property. Each state
            /// produced for IfExists seeds the SchemaName matcher, and each of those seeds the
            /// keyword matcher, so the output is the cross product along each path. If IfExists
            /// yields 2 states, SchemaName 3 for each and the keyword 1 for each, 6 states come
            /// out. A wrong node type or a presence mismatch yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // bs starts as the caller's state and carries the state fed to the next property;
                // it is overwritten as each loop advances.
                IMatchResult bs = currBs;
                if (compound is SfDropSchema) {
                    SfDropSchema cpAuxSfDropSchema = (SfDropSchema)compound;
                    IEnumerable<IMatchResult> result;
                    // A presence mismatch ends the iterator before anything is yielded, so callers
                    // see an empty sequence rather than a failed result.
                    if (cpAuxSfDropSchema.IfExists.HasValue && IfExistsPropMatcher.Specified)
                        result = IfExistsPropMatcher.Matcher.MultiMatchCompound(cpAuxSfDropSchema.IfExists.Value, bs, ctxt);
                    else if (!cpAuxSfDropSchema.IfExists.HasValue && !IfExistsPropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    // result is reassigned inside this loop, but foreach has already taken its
                    // enumerator from the original sequence, so the outer iteration is not
                    // disturbed.
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        result = SchemaNamePropMatcher.MultiMatchCompound(cpAuxSfDropSchema.SchemaName, bs, ctxt);
                        foreach(var itr_result1 in result) {
                            bs = itr_result1;
                            // The presence test does not depend on bs, so on a mismatch the yield
                            // break runs on the first pass, before any state is yielded, and the
                            // whole sequence stays empty.
                            if (cpAuxSfDropSchema.CascadeRestrictKeyword.HasValue && CascadeRestrictKeywordPropMatcher.Specified)
                                result = CascadeRestrictKeywordPropMatcher.Matcher.MultiMatchAtom(cpAuxSfDropSchema.CascadeRestrictKeyword.Value, bs, ctxt);
                            else if (!cpAuxSfDropSchema.CascadeRestrictKeyword.HasValue && !CascadeRestrictKeywordPropMatcher.Specified)
                                result = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            foreach (var itr_result2 in result) {
                                bs = itr_result2;
                                // Only states that got through all three properties reach the
                                // caller, in the depth-first order of the nested loops.
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(SfDropSchema _: ((@`_.IfExists` :X)&amp;(@`_.SchemaName`
            /// :Y)&amp;(@`_.CascadeRestrictKeyword` :Z)))", where X, Y and Z are whatever each
            /// property matcher appends in place. The property order is the same one Match and
            /// MultiMatchCompound use.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDropSchema _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.IfExists` :");
                IfExistsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SchemaName` :");
                SchemaNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CascadeRestrictKeyword` :");
                CascadeRestrictKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers end the property group opened by ": (" and the outer group
                // opened first; removing either leaves the text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for timestamp-with-time-zone nodes with one optional Precision property, handled
        /// by the same presence rule as the drop-schema matcher.
        /// </summary>
        public class SfTimestampTZMatcher : BaseTypeMatcher {
            /// <summary>
            /// Option for Precision: its Specified flag states whether Precision must be present,
            /// and its Matcher checks the value when it is.
            /// </summary>
            private OptionMatcher PrecisionPropMatcher;
            public SfTimestampTZMatcher (OptionMatcher PrecisionPropMatcher) {this.PrecisionPropMatcher = PrecisionPropMatcher;}

            public override IMatchResult Match(ICompound compound) {
                if (compound is SfTimestampTZ ) {
                    SfTimestampTZ cpAuxSfTimestampTZ = (SfTimestampTZ)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    // Precision missing with the option unspecified succeeds. Precision present
                    // with the option unspecified fails, and so does the reverse.
                    if (cpAuxSfTimestampTZ.Precision.HasValue && PrecisionPropMatcher.Specified)
                        propRes = PrecisionPropMatcher.Matcher.MatchCompound(cpAuxSfTimestampTZ.Precision.Value);
                    else if (!cpAuxSfTimestampTZ.Precision.HasValue && !PrecisionPropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    // Folding in the single property result gives the same return shape as the
                    // matchers with more properties.
                    res = res.Combine(propRes);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields each state the Precision matcher produces from currBs, or the unchanged
            /// currBs once when Precision and the option are both absent, and nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfTimestampTZ) {
                    SfTimestampTZ cpAuxSfTimestampTZ = (SfTimestampTZ)compound;
                    IEnumerable<IMatchResult> result;
                    if (cpAuxSfTimestampTZ.Precision.HasValue && PrecisionPropMatcher.Specified)
                        result = PrecisionPropMatcher.Matcher.MultiMatchCompound(cpAuxSfTimestampTZ.Precision.Value, bs, ctxt);
                    else if (!cpAuxSfTimestampTZ.Precision.HasValue && !PrecisionPropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfTimestampTZ _: ((@`_.Precision` :X)))", with X appended by the option
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfTimestampTZ _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for double-type nodes, which carry no properties, so the runtime type test alone
        /// decides.
        /// </summary>
        public class SfDoubleTypeMatcher : BaseTypeMatcher {
            public SfDoubleTypeMatcher () {}

            /// <summary>
            /// Every SfDoubleType gets a fresh success result; no property result is combined in.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is SfDoubleType ) {
                    SfDoubleType cpAuxSfDoubleType = (SfDoubleType)compound;
                    var res = new MatchResult(success: true);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Passes the incoming state through unchanged: exactly once for a double-type node and
            /// never for anything else.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfDoubleType) {
                    SfDoubleType cpAuxSfDoubleType = (SfDoubleType)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// No property group is written, so the pattern is just "(SfDoubleType _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfDoubleType _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for number-type nodes with one optional Size property, compared as a compound
        /// value.
        /// </summary>
        public class SfNumberTypeMatcher : BaseTypeMatcher {
            /// <summary>
            /// Size option: Specified decides whether Size must be present.
            /// </summary>
            private OptionMatcher SizePropMatcher;
            public SfNumberTypeMatcher (OptionMatcher SizePropMatcher) {this.SizePropMatcher = SizePropMatcher;}

            public override IMatchResult Match(ICompound compound) {
                if (compound is SfNumberType ) {
                    SfNumberType cpAuxSfNumberType = (SfNumberType)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    // A node with Size present, checked against an option that is Specified, is
                    // passed to the inner matcher. The same node against an unspecified option
                    // fails outright.
                    if (cpAuxSfNumberType.Size.HasValue && SizePropMatcher.Specified)
                        propRes = SizePropMatcher.Matcher.MatchCompound(cpAuxSfNumberType.Size.Value);
                    else if (!cpAuxSfNumberType.Size.HasValue && !SizePropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields zero or more states: those from the Size matcher, or the incoming state once
            /// when both sides lack Size, or none on a mismatch or another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfNumberType) {
                    SfNumberType cpAuxSfNumberType = (SfNumberType)compound;
                    IEnumerable<IMatchResult> result;
                    if (cpAuxSfNumberType.Size.HasValue && SizePropMatcher.Specified)
                        result = SizePropMatcher.Matcher.MultiMatchCompound(cpAuxSfNumberType.Size.Value, bs, ctxt);
                    else if (!cpAuxSfNumberType.Size.HasValue && !SizePropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfNumberType _: ((@`_.Size` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfNumberType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for array-type nodes with three optional properties checked in order: Lpar and
        /// Rpar as atoms, and InnerType as a compound.
        /// </summary>
        public class SfArrayTypeMatcher : BaseTypeMatcher {
            /// <summary>
            /// Each of the three options holds a Specified flag and an inner matcher; when
            /// Specified is set, that property must be present on the node.
            /// </summary>
            private OptionMatcher LparPropMatcher;
            private OptionMatcher InnerTypePropMatcher;
            private OptionMatcher RparPropMatcher;

            /// <summary>
            /// Arguments are stored as given, one per property, in the same order in which the
            /// properties are matched.
            /// </summary>
            public SfArrayTypeMatcher (OptionMatcher LparPropMatcher, OptionMatcher InnerTypePropMatcher, OptionMatcher RparPropMatcher) {
                this.LparPropMatcher = LparPropMatcher;
                this.InnerTypePropMatcher = InnerTypePropMatcher;
                this.RparPropMatcher = RparPropMatcher;
            }

            /// <summary>
            /// Stops at the first property whose result fails. If Lpar fails, neither InnerType nor
            /// Rpar is checked, and the failed Lpar result is what is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is SfArrayType ) {
                    SfArrayType cpAuxSfArrayType = (SfArrayType)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    // Lpar is an atom, so the delegated call is MatchAtom.
                    if (cpAuxSfArrayType.Lpar.HasValue && LparPropMatcher.Specified)
                        propRes = LparPropMatcher.Matcher.MatchAtom(cpAuxSfArrayType.Lpar.Value);
                    else if (!cpAuxSfArrayType.Lpar.HasValue && !LparPropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // InnerType is a compound, so MatchCompound is used; the presence rule is the
                    // same.
                    if (cpAuxSfArrayType.InnerType.HasValue && InnerTypePropMatcher.Specified)
                        propRes = InnerTypePropMatcher.Matcher.MatchCompound(cpAuxSfArrayType.InnerType.Value);
                    else if (!cpAuxSfArrayType.InnerType.HasValue && !InnerTypePropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);
                    // Rpar, also an atom, is checked last. A node with both parentheses absent
                    // matches only when both options are unspecified.
                    if (cpAuxSfArrayType.Rpar.HasValue && RparPropMatcher.Specified)
                        propRes = RparPropMatcher.Matcher.MatchAtom(cpAuxSfArrayType.Rpar.Value);
                    else if (!cpAuxSfArrayType.Rpar.HasValue && !RparPropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Nests three loops so that every Lpar state seeds InnerType and every InnerType state
            /// seeds Rpar. For example, 1 Lpar state, 2 InnerType states and 1 Rpar state for each
            /// gives 2 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfArrayType) {
                    SfArrayType cpAuxSfArrayType = (SfArrayType)compound;
                    IEnumerable<IMatchResult> result;
                    if (cpAuxSfArrayType.Lpar.HasValue && LparPropMatcher.Specified)
                        result = LparPropMatcher.Matcher.MultiMatchAtom(cpAuxSfArrayType.Lpar.Value, bs, ctxt);
                    else if (!cpAuxSfArrayType.Lpar.HasValue && !LparPropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        // Here a mismatch uses break rather than yield break. Since the presence
                        // test ignores bs, it fires on the first Lpar state before anything is
                        // yielded, the loop exits, and the sequence still ends empty.
                        if (cpAuxSfArrayType.InnerType.HasValue && InnerTypePropMatcher.Specified)
                            result = InnerTypePropMatcher.Matcher.MultiMatchCompound(cpAuxSfArrayType.InnerType.Value, bs, ctxt);
                        else if (!cpAuxSfArrayType.InnerType.HasValue && !InnerTypePropMatcher.Specified)
                            result = MatchResult.SingleElementSequence(bs);
                        else
                            break;
                        foreach(var itr_result1 in result) {
                            bs = itr_result1;
                            // The Rpar test is repeated for each InnerType state, although its
                            // outcome never changes within one call.
                            if (cpAuxSfArrayType.Rpar.HasValue && RparPropMatcher.Specified)
                                result = RparPropMatcher.Matcher.MultiMatchAtom(cpAuxSfArrayType.Rpar.Value, bs, ctxt);
                            else if (!cpAuxSfArrayType.Rpar.HasValue && !RparPropMatcher.Specified)
                                result = MatchResult.SingleElementSequence(bs);
                            else
                                yield break;
                            foreach (var itr_result2 in result) {
                                bs = itr_result2;
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(SfArrayType _: ((@`_.Lpar` :A)&amp;(@`_.InnerType` :B)&amp;(@`_.Rpar`
            /// :C)))", in the same order as matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfArrayType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Lpar` :");
                LparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InnerType` :");
                InnerTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Rpar` :");
                RparPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for object-type nodes whose optional Fields property is compared as a compound.
        /// </summary>
        public class SfObjectTypeMatcher : BaseTypeMatcher {
            /// <summary>
            /// Fields option: when it is not Specified, only object types without Fields match.
            /// </summary>
            private OptionMatcher FieldsPropMatcher;

            public SfObjectTypeMatcher (OptionMatcher FieldsPropMatcher) {this.FieldsPropMatcher = FieldsPropMatcher;}

            /// <summary>
            /// Returns Fail for other node types, and the failed Fields result when Fields does not
            /// match. Otherwise it returns a success result combined with the Fields result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is SfObjectType ) {
                    SfObjectType cpAuxSfObjectType = (SfObjectType)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    if (cpAuxSfObjectType.Fields.HasValue && FieldsPropMatcher.Specified)
                        propRes = FieldsPropMatcher.Matcher.MatchCompound(cpAuxSfObjectType.Fields.Value);
                    else if (!cpAuxSfObjectType.Fields.HasValue && !FieldsPropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the Fields matcher's states from currBs, or currBs itself once when Fields
            /// and the option are both absent.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfObjectType) {
                    SfObjectType cpAuxSfObjectType = (SfObjectType)compound;
                    IEnumerable<IMatchResult> result;
                    if (cpAuxSfObjectType.Fields.HasValue && FieldsPropMatcher.Specified)
                        result = FieldsPropMatcher.Matcher.MultiMatchCompound(cpAuxSfObjectType.Fields.Value, bs, ctxt);
                    else if (!cpAuxSfObjectType.Fields.HasValue && !FieldsPropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfObjectType _: ((@`_.Fields` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfObjectType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Fields` :");
                FieldsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for table data-type nodes with an optional TableSignature property matched as a
        /// compound.
        /// </summary>
        public class SfTableDataTypeMatcher : BaseTypeMatcher {
            /// <summary>
            /// TableSignature option: when Specified is set, the node must carry a signature.
            /// </summary>
            private OptionMatcher TableSignaturePropMatcher;

            public SfTableDataTypeMatcher (OptionMatcher TableSignaturePropMatcher) {this.TableSignaturePropMatcher = TableSignaturePropMatcher;}

            public override IMatchResult Match(ICompound compound) {
                if (compound is SfTableDataType ) {
                    SfTableDataType cpAuxSfTableDataType = (SfTableDataType)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    // A node with no signature, checked against a Specified option, fails here
                    // without calling the inner matcher.
                    if (cpAuxSfTableDataType.TableSignature.HasValue && TableSignaturePropMatcher.Specified)
                        propRes = TableSignaturePropMatcher.Matcher.MatchCompound(cpAuxSfTableDataType.TableSignature.Value);
                    else if (!cpAuxSfTableDataType.TableSignature.HasValue && !TableSignaturePropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Same single-property threading as the other one-property matchers: zero or more
            /// states from the signature matcher, or the incoming state once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfTableDataType) {
                    SfTableDataType cpAuxSfTableDataType = (SfTableDataType)compound;
                    IEnumerable<IMatchResult> result;
                    if (cpAuxSfTableDataType.TableSignature.HasValue && TableSignaturePropMatcher.Specified)
                        result = TableSignaturePropMatcher.Matcher.MultiMatchCompound(cpAuxSfTableDataType.TableSignature.Value, bs, ctxt);
                    else if (!cpAuxSfTableDataType.TableSignature.HasValue && !TableSignaturePropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfTableDataType _: ((@`_.TableSignature` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfTableDataType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TableSignature` :");
                TableSignaturePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for binary-type nodes, which have no properties, so only the type test matters.
        /// </summary>
        public class SfBinaryTypeMatcher : BaseTypeMatcher {
            public SfBinaryTypeMatcher () {}

            /// <summary>
            /// Any SfBinaryType succeeds with a fresh result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is SfBinaryType ) {
                    SfBinaryType cpAuxSfBinaryType = (SfBinaryType)compound;
                    var res = new MatchResult(success: true);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the caller's state once for a binary-type node and nothing for any other.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfBinaryType) {
                    SfBinaryType cpAuxSfBinaryType = (SfBinaryType)compound;
                    yield return bs;
                }
            }

            /// <summary>
            /// The pattern is just "(SfBinaryType _)", with no property group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfBinaryType _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for string-type nodes with an optional Size compared as a compound, under the
        /// same presence rule as the number-type matcher.
        /// </summary>
        public class SfStringTypeMatcher : BaseTypeMatcher {
            /// <summary>
            /// Size option for string types: Specified decides whether Size must be present.
            /// </summary>
            private OptionMatcher SizePropMatcher;

            public SfStringTypeMatcher (OptionMatcher SizePropMatcher) {this.SizePropMatcher = SizePropMatcher;}

            public override IMatchResult Match(ICompound compound) {
                if (compound is SfStringType ) {
                    SfStringType cpAuxSfStringType = (SfStringType)compound;
                    var res = new MatchResult(success: true);
                    IMatchResult propRes;
                    // Size present with the option unspecified, or the reverse, fails without
                    // calling the inner matcher.
                    if (cpAuxSfStringType.Size.HasValue && SizePropMatcher.Specified)
                        propRes = SizePropMatcher.Matcher.MatchCompound(cpAuxSfStringType.Size.Value);
                    else if (!cpAuxSfStringType.Size.HasValue && !SizePropMatcher.Specified)
                        propRes = new MatchResult(success: true);
                    else
                        propRes = MatchResult.Fail;
                    if (!propRes.Success) {
                        return propRes;
                    }
                    res = res.Combine(propRes);

                    return res; 
                }

                return MatchResult.Fail;
            }

            /// <summary>
            /// Yields the Size matcher's states from currBs, or currBs once when both sides lack
            /// Size, and nothing on a mismatch or another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is SfStringType) {
                    SfStringType cpAuxSfStringType = (SfStringType)compound;
                    IEnumerable<IMatchResult> result;
                    if (cpAuxSfStringType.Size.HasValue && SizePropMatcher.Specified)
                        result = SizePropMatcher.Matcher.MultiMatchCompound(cpAuxSfStringType.Size.Value, bs, ctxt);
                    else if (!cpAuxSfStringType.Size.HasValue && !SizePropMatcher.Specified)
                        result = MatchResult.SingleElementSequence(bs);
                    else
                        yield break;
                    foreach (var itr_result in result) {
                        bs = itr_result;
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Produces "(SfStringType _: ((@`_.Size` :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfStringType _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Size` :");
                SizePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class SfTextTypeMatcher : BaseTypeMatcher {
            /// <summary>
            /// Size option for text types; the constructor below stores it unchanged.
            /// </summary>
            private OptionMatcher SizePropMatcher;

            /// <summary>
            /// Takes the Size option and keeps it as given, with no check on the argument.
            /// </summary>
            public SfTextTypeMatcher (OptionMatcher SizePropMatcher) {this.SizePropMatcher = SizePropMatcher;}
        }
    }
}
