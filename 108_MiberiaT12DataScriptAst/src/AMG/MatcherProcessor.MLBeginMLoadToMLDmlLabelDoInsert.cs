/*
 * Matches parsed AST nodes of the types TdsMLBeginMLoad, TdsMLCheckpoint, TdsMLDataEncryption,
 * TdsMLDateForm, TdsMLDisplay and TdsMLDmlLabel against patterns built from one sub-matcher per
 * property. Each matcher first checks the node's runtime type and then checks its properties in a
 * fixed order. Match folds the property results into one result with Combine and returns the first
 * failure it meets. MultiMatchCompound lazily enumerates every way the properties can match,
 * threading the running state from one property into the next. GenerateMatchinePattern writes the
 * same structure out as text, with the properties in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region TdsMLBeginMLoad Matcher
        public partial class TdsMLBeginMLoadMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns one combined result. The type is checked first, then Point, Import, NoDrop,
            /// TableNames and BeginOption in that order, and each result is folded into mr with
            /// Combine. The first failing property result is returned as it is, so the caller sees
            /// that property's own failure rather than MatchResult.Fail, and the later properties
            /// are never evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                // A compound of any other type gives MatchResult.Fail without calling any property
                // matcher.
                if (compound is TdsMLBeginMLoad)
                {
                    TdsMLBeginMLoad src = (TdsMLBeginMLoad)compound;

                    // Starts from an empty successful result, so Combine has something to merge
                    // the first property result into.
                    mr = new MatchResult(true);

                    IMatchResult prMatch;

                    // Optional properties follow a presence rule. If the value is present and a
                    // pattern is specified, the inner matcher runs on the value. If the value is
                    // absent and no pattern is specified, the check succeeds. Any mismatch fails;
                    // for example, Point set while PointPropMatcher.Specified is false gives
                    // MatchResult.Fail.
                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        prMatch = this.PointPropMatcher.Matcher.MatchAtom(src.Point.Value);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    // Returning here keeps a failed result out of mr and skips the remaining
                    // properties.
                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    if (src.Import.HasValue && ImportPropMatcher.Specified)
                        prMatch = this.ImportPropMatcher.Matcher.MatchAtom(src.Import.Value);
                    else if (!src.Import.HasValue && !ImportPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    if (src.NoDrop.HasValue && NoDropPropMatcher.Specified)
                        prMatch = this.NoDropPropMatcher.Matcher.MatchAtom(src.NoDrop.Value);
                    else if (!src.NoDrop.HasValue && !NoDropPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    // TableNames and BeginOption get no presence check. Their matchers are called
                    // with a leading 0 and the value, and they decide success on their own.
                    prMatch = this.TableNamesPropMatcher.Match(0, src.TableNames);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);

                    prMatch = this.BeginOptionPropMatcher.Match(0, src.BeginOption);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);
                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }

            /// <summary>
            /// Lazily yields every way this node can match, starting from the bindings in currBs.
            /// Each nested loop picks one alternative for a property and uses it as the starting
            /// state for the next property, so the results are a cross product taken in property
            /// order. For example, two Point alternatives that each allow three TableNames
            /// alternatives give up to six results, Point-major. A compound of another type yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // sr is the running state. Each loop reassigns it before going deeper, so the
                // inner matcher extends the alternative its enclosing loop picked rather than the
                // original currBs.
                IMatchResult sr = currBs;

                if (compound is TdsMLBeginMLoad)
                {
                    TdsMLBeginMLoad src = (TdsMLBeginMLoad)compound;
                    IEnumerable<IMatchResult> multrPointProp;

                    // Uses the same presence rule as Match. An absent, unspecified pair passes the
                    // incoming state on as a one-element sequence, and a mismatch ends the
                    // enumeration with no results.
                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        multrPointProp = this.PointPropMatcher.Matcher.MultiMatchAtom(src.Point.Value, sr, ctxt);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        multrPointProp = MatchResult.SingleElementSequence(sr);
                    else
                        yield break;

                    foreach(IMatchResult srPointProp in multrPointProp)
                    {
                        IEnumerable<IMatchResult> multrImportProp;
                        sr = srPointProp;

                        // A mismatch here breaks out of the Point loop, and nothing follows that
                        // loop, so the method ends just as with yield break. The check depends
                        // only on src and the matcher, not on sr, so it would fail on every Point
                        // alternative anyway.
                        if (src.Import.HasValue && ImportPropMatcher.Specified)
                            multrImportProp = this.ImportPropMatcher.Matcher.MultiMatchAtom(src.Import.Value, sr, ctxt);
                        else if (!src.Import.HasValue && !ImportPropMatcher.Specified)
                            multrImportProp = MatchResult.SingleElementSequence(sr);
                        else
                            break;

                        foreach(IMatchResult srImportProp in multrImportProp)
                        {
                            IEnumerable<IMatchResult> multrNoDropProp;
                            sr = srImportProp;

                            // yield break ends the whole enumeration, including outer alternatives
                            // not yet tried. Nothing is lost, because the NoDrop presence check
                            // gives the same answer on every pass.
                            if (src.NoDrop.HasValue && NoDropPropMatcher.Specified)
                                multrNoDropProp = this.NoDropPropMatcher.Matcher.MultiMatchAtom(src.NoDrop.Value, sr, ctxt);
                            else if (!src.NoDrop.HasValue && !NoDropPropMatcher.Specified)
                                multrNoDropProp = MatchResult.SingleElementSequence(sr);
                            else
                                yield break;

                            foreach(IMatchResult srNoDropProp in multrNoDropProp)
                            {
                                sr = srNoDropProp;
                                foreach(IMatchResult srTableNamesProp in this.TableNamesPropMatcher.MultiMatch(0, src.TableNames, sr, ctxt))
                                {
                                    sr = srTableNamesProp;
                                    foreach(IMatchResult srBeginOptionProp in this.BeginOptionPropMatcher.MultiMatch(0, src.BeginOption, sr, ctxt))
                                    {
                                        sr = srBeginOptionProp;
                                        // A state is yielded only after all five properties have
                                        // accepted it. If the caller stops enumerating early, the
                                        // remaining inner sequences are never evaluated.
                                        yield return sr;
                                    }
                                }
                            }   
                        }

                    }
                }
            }
            /// <summary>
            /// Writes a pattern of the form (TdsMLBeginMLoad _: ((@`_.Point` :p)&amp;(@`_.Import`
            /// :p)&amp;...&amp;(@`_.BeginOption` :p))). Each p is appended into the same builder by
            /// that property's own matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLBeginMLoad _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Import` :");
                this.ImportPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.NoDrop` :");
                this.NoDropPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableNames` :");
                this.TableNamesPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BeginOption` :");
                this.BeginOptionPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                // The first closing parenthesis ends the property group opened by ": (", and the
                // second ends the outer group opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region TdsMLCheckpoint Matcher
        /// <summary>
        /// Matches a TdsMLCheckpoint by its single Rate property, which is a compound and so goes
        /// through the compound-level matcher methods.
        /// </summary>
        public class TdsMLCheckpointMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Rate is required rather than optional, so this matcher's result alone decides
            /// whether the node matches.
            /// </summary>
            private IMatcher RatePropMatcher;

            public TdsMLCheckpointMatcher(IMatcher RatePropMatcher)

            {
                this.RatePropMatcher = RatePropMatcher;
            }

            /// <summary>
            /// Succeeds only when the node is a TdsMLCheckpoint and Rate matches. A failing Rate
            /// result is returned unchanged, not replaced by MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is TdsMLCheckpoint)
                {
                    TdsMLCheckpoint src = (TdsMLCheckpoint)compound;

                    mr = new MatchResult(true);

                    IMatchResult prMatch;
                    prMatch = this.RatePropMatcher.MatchCompound(src.Rate);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);
                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }

            /// <summary>
            /// Yields each alternative that the Rate matcher produces from currBs. Since Rate is
            /// the only property, every alternative is a complete match; a node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;

                if (compound is TdsMLCheckpoint)
                {
                    TdsMLCheckpoint src = (TdsMLCheckpoint)compound;
                    foreach(IMatchResult srRateProp in this.RatePropMatcher.MultiMatchCompound(src.Rate, sr, ctxt))
                    {
                        sr = srRateProp;
                        yield return sr;
                    }
                }
            }
            /// <summary>
            /// Produces (TdsMLCheckpoint _: ((@`_.Rate` :r))), where r is written by
            /// RatePropMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLCheckpoint _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Rate` :");
                this.RatePropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region TdsMLDataEncryption Matcher
        /// <summary>
        /// Works like the checkpoint matcher, but for TdsMLDataEncryption and its single compound
        /// Value property.
        /// </summary>
        public class TdsMLDataEncryptionMatcher : BaseTypeMatcher
        {
            private IMatcher ValuePropMatcher;

            public TdsMLDataEncryptionMatcher(IMatcher ValuePropMatcher)

            {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is TdsMLDataEncryption)
                {
                    TdsMLDataEncryption src = (TdsMLDataEncryption)compound;

                    mr = new MatchResult(true);

                    IMatchResult prMatch;
                    // Value is matched as a compound rather than an atom, so MatchCompound is
                    // used.
                    prMatch = this.ValuePropMatcher.MatchCompound(src.Value);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);
                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;

                if (compound is TdsMLDataEncryption)
                {
                    TdsMLDataEncryption src = (TdsMLDataEncryption)compound;
                    // Each alternative from the Value matcher is yielded directly as a full match
                    // of the node.
                    foreach(IMatchResult srValueProp in this.ValuePropMatcher.MultiMatchCompound(src.Value, sr, ctxt))
                    {
                        sr = srValueProp;
                        yield return sr;
                    }
                }
            }
            /// <summary>
            /// Produces (TdsMLDataEncryption _: ((@`_.Value` :v))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDataEncryption _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region TdsMLDateForm Matcher
        /// <summary>
        /// Matches TdsMLDateForm on an optional atom Point followed by a required atom
        /// IntegerDateOrAnsidate.
        /// </summary>
        public class TdsMLDateFormMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// OptionMatcher pairs a Specified flag, which says whether a pattern is given, with
            /// the Matcher used when it is.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private IMatcher IntegerDateOrAnsidatePropMatcher;

            public TdsMLDateFormMatcher(OptionMatcher PointPropMatcher, IMatcher IntegerDateOrAnsidatePropMatcher)

            {
                this.PointPropMatcher = PointPropMatcher;
                this.IntegerDateOrAnsidatePropMatcher = IntegerDateOrAnsidatePropMatcher;
            }

            /// <summary>
            /// Point is checked with the presence rule before IntegerDateOrAnsidate, and the first
            /// failure is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is TdsMLDateForm)
                {
                    TdsMLDateForm src = (TdsMLDateForm)compound;

                    mr = new MatchResult(true);

                    IMatchResult prMatch;

                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        prMatch = this.PointPropMatcher.Matcher.MatchAtom(src.Point.Value);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    // IntegerDateOrAnsidate gets no presence check; it is always matched as an
                    // atom.
                    prMatch = this.IntegerDateOrAnsidatePropMatcher.MatchAtom(src.IntegerDateOrAnsidate);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);
                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }

            /// <summary>
            /// For each Point alternative, the IntegerDateOrAnsidate matcher runs from that state.
            /// A Point presence mismatch yields nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;

                if (compound is TdsMLDateForm)
                {
                    TdsMLDateForm src = (TdsMLDateForm)compound;
                    IEnumerable<IMatchResult> multrPointProp;

                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        multrPointProp = this.PointPropMatcher.Matcher.MultiMatchAtom(src.Point.Value, sr, ctxt);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        multrPointProp = MatchResult.SingleElementSequence(sr);
                    else
                        yield break;

                    foreach(IMatchResult srPointProp in multrPointProp)
                    {
                        sr = srPointProp;
                        foreach(IMatchResult srIntegerDateOrAnsidateProp in this.IntegerDateOrAnsidatePropMatcher.MultiMatchAtom(src.IntegerDateOrAnsidate, sr, ctxt))
                        {
                            sr = srIntegerDateOrAnsidateProp;
                            yield return sr;
                        }
                    }
                }
            }
            /// <summary>
            /// Produces (TdsMLDateForm _: ((@`_.Point` :p)&amp;(@`_.IntegerDateOrAnsidate` :q))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDateForm _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IntegerDateOrAnsidate` :");
                this.IntegerDateOrAnsidatePropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region TdsMLDisplay Matcher
        /// <summary>
        /// Matches TdsMLDisplay on four properties in order: optional atom Point, required atom
        /// Text, optional atom To and required compound FileId.
        /// </summary>
        public class TdsMLDisplayMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private IMatcher TextPropMatcher;
            /// <summary>
            /// To is optional like Point and goes through the same presence rule.
            /// </summary>
            private OptionMatcher ToPropMatcher;
            private IMatcher FileIdPropMatcher;

            public TdsMLDisplayMatcher(OptionMatcher PointPropMatcher, IMatcher TextPropMatcher, OptionMatcher ToPropMatcher, IMatcher FileIdPropMatcher)

            {
                this.PointPropMatcher = PointPropMatcher;
                this.TextPropMatcher = TextPropMatcher;
                this.ToPropMatcher = ToPropMatcher;
                this.FileIdPropMatcher = FileIdPropMatcher;
            }

            /// <summary>
            /// The order decides which failure comes back. If both Text and FileId mismatch, the
            /// Text failure is returned and FileId is never evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is TdsMLDisplay)
                {
                    TdsMLDisplay src = (TdsMLDisplay)compound;

                    mr = new MatchResult(true);

                    IMatchResult prMatch;

                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        prMatch = this.PointPropMatcher.Matcher.MatchAtom(src.Point.Value);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    prMatch = this.TextPropMatcher.MatchAtom(src.Text);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);

                    if (src.To.HasValue && ToPropMatcher.Specified)
                        prMatch = this.ToPropMatcher.Matcher.MatchAtom(src.To.Value);
                    else if (!src.To.HasValue && !ToPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    // FileId is a required compound, matched with MatchCompound.
                    prMatch = this.FileIdPropMatcher.MatchCompound(src.FileId);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);
                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }

            /// <summary>
            /// Nests four loops, Point, Text, To and FileId, and each FileId alternative reached is
            /// a complete match. Results are ordered by Point alternative first, then Text, then
            /// To.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;

                if (compound is TdsMLDisplay)
                {
                    TdsMLDisplay src = (TdsMLDisplay)compound;
                    IEnumerable<IMatchResult> multrPointProp;

                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        multrPointProp = this.PointPropMatcher.Matcher.MultiMatchAtom(src.Point.Value, sr, ctxt);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        multrPointProp = MatchResult.SingleElementSequence(sr);
                    else
                        yield break;

                    foreach(IMatchResult srPointProp in multrPointProp)
                    {
                        sr = srPointProp;
                        foreach(IMatchResult srTextProp in this.TextPropMatcher.MultiMatchAtom(src.Text, sr, ctxt))
                        {
                            IEnumerable<IMatchResult> multrToProp;
                            sr = srTextProp;

                            // A To mismatch ends the enumeration from inside the Text loop. Yields
                            // happen only in the innermost loop, so no result has been produced
                            // when this first triggers, and the node yields no matches.
                            if (src.To.HasValue && ToPropMatcher.Specified)
                                multrToProp = this.ToPropMatcher.Matcher.MultiMatchAtom(src.To.Value, sr, ctxt);
                            else if (!src.To.HasValue && !ToPropMatcher.Specified)
                                multrToProp = MatchResult.SingleElementSequence(sr);
                            else
                                yield break;

                            foreach(IMatchResult srToProp in multrToProp)
                            {
                                sr = srToProp;
                                foreach(IMatchResult srFileIdProp in this.FileIdPropMatcher.MultiMatchCompound(src.FileId, sr, ctxt))
                                {
                                    sr = srFileIdProp;
                                    yield return sr;
                                }
                            }   
                        }   
                    }
                }
            }
            /// <summary>
            /// Produces (TdsMLDisplay _: ((@`_.Point` :p)&amp;(@`_.Text` :t)&amp;(@`_.To`
            /// :o)&amp;(@`_.FileId` :f))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDisplay _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Text` :");
                this.TextPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.To` :");
                this.ToPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileId` :");
                this.FileIdPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region TdsMLDmlLabel Matcher
        /// <summary>
        /// Matches TdsMLDmlLabel on an optional atom Point, a required atom LabelName, and two
        /// optional compound clauses, DoInsertClause and MarkIgnoreClause.
        /// </summary>
        public class TdsMLDmlLabelMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private IMatcher LabelNamePropMatcher;
            private OptionMatcher DoInsertClausePropMatcher;
            private OptionMatcher MarkIgnoreClausePropMatcher;

            public TdsMLDmlLabelMatcher(OptionMatcher PointPropMatcher, IMatcher LabelNamePropMatcher, OptionMatcher DoInsertClausePropMatcher, OptionMatcher MarkIgnoreClausePropMatcher)

            {
                this.PointPropMatcher = PointPropMatcher;
                this.LabelNamePropMatcher = LabelNamePropMatcher;
                this.DoInsertClausePropMatcher = DoInsertClausePropMatcher;
                this.MarkIgnoreClausePropMatcher = MarkIgnoreClausePropMatcher;
            }

            /// <summary>
            /// Checks Point, LabelName, DoInsertClause and MarkIgnoreClause in that order,
            /// combining each success into mr and returning the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is TdsMLDmlLabel)
                {
                    TdsMLDmlLabel src = (TdsMLDmlLabel)compound;

                    mr = new MatchResult(true);

                    IMatchResult prMatch;

                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        prMatch = this.PointPropMatcher.Matcher.MatchAtom(src.Point.Value);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                    prMatch = this.LabelNamePropMatcher.MatchAtom(src.LabelName);
                    if (!prMatch.Success)
                        return prMatch;
                    mr = mr.Combine(prMatch);

                    // Optional compound clauses use the presence rule but call the inner matcher's
                    // compound method. For example, a label that has a DoInsertClause fails here
                    // against a pattern that leaves DoInsertClause unspecified.
                    if (src.DoInsertClause.HasValue && DoInsertClausePropMatcher.Specified)
                        prMatch = this.DoInsertClausePropMatcher.Matcher.MatchCompound(src.DoInsertClause.Value);
                    else if (!src.DoInsertClause.HasValue && !DoInsertClausePropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);

                    if (src.MarkIgnoreClause.HasValue && MarkIgnoreClausePropMatcher.Specified)
                        prMatch = this.MarkIgnoreClausePropMatcher.Matcher.MatchCompound(src.MarkIgnoreClause.Value);
                    else if (!src.MarkIgnoreClause.HasValue && !MarkIgnoreClausePropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    mr = mr.Combine(prMatch);
                }
                else
                    mr = MatchResult.Fail;

                return mr;
            }

            /// <summary>
            /// Uses the same nesting as the display matcher, with the two clauses innermost.
            /// Results are yielded only inside the MarkIgnoreClause loop, one for each full
            /// combination of alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult sr = currBs;

                if (compound is TdsMLDmlLabel)
                {
                    TdsMLDmlLabel src = (TdsMLDmlLabel)compound;
                    IEnumerable<IMatchResult> multrPointProp;

                    if (src.Point.HasValue && PointPropMatcher.Specified)
                        multrPointProp = this.PointPropMatcher.Matcher.MultiMatchAtom(src.Point.Value, sr, ctxt);
                    else if (!src.Point.HasValue && !PointPropMatcher.Specified)
                        multrPointProp = MatchResult.SingleElementSequence(sr);
                    else
                        yield break;

                    foreach(IMatchResult srPointProp in multrPointProp)
                    {
                        sr = srPointProp;
                        foreach(IMatchResult srLabelNameProp in this.LabelNamePropMatcher.MultiMatchAtom(src.LabelName, sr, ctxt))
                        {
                            IEnumerable<IMatchResult> multrDoInsertClauseProp;
                            sr = srLabelNameProp;

                            if (src.DoInsertClause.HasValue && DoInsertClausePropMatcher.Specified)
                                multrDoInsertClauseProp = this.DoInsertClausePropMatcher.Matcher.MultiMatchCompound(src.DoInsertClause.Value, sr, ctxt);
                            else if (!src.DoInsertClause.HasValue && !DoInsertClausePropMatcher.Specified)
                                multrDoInsertClauseProp = MatchResult.SingleElementSequence(sr);
                            else
                                yield break;

                            foreach(IMatchResult srDoInsertClauseProp in multrDoInsertClauseProp)
                            {
                                IEnumerable<IMatchResult> multrMarkIgnoreClauseProp;
                                sr = srDoInsertClauseProp;

                                // A MarkIgnoreClause mismatch ends the whole enumeration. It does
                                // not depend on sr, so it would fail on every outer alternative
                                // too.
                                if (src.MarkIgnoreClause.HasValue && MarkIgnoreClausePropMatcher.Specified)
                                    multrMarkIgnoreClauseProp = this.MarkIgnoreClausePropMatcher.Matcher.MultiMatchCompound(src.MarkIgnoreClause.Value, sr, ctxt);
                                else if (!src.MarkIgnoreClause.HasValue && !MarkIgnoreClausePropMatcher.Specified)
                                    multrMarkIgnoreClauseProp = MatchResult.SingleElementSequence(sr);
                                else
                                    yield break;

                                foreach(IMatchResult srMarkIgnoreClauseProp in multrMarkIgnoreClauseProp)
                                {
                                    sr = srMarkIgnoreClauseProp;
                                    yield return sr;
                                }
                            }   
                        }   
                    }
                }
            }
            /// <summary>
            /// Produces (TdsMLDmlLabel _: ((@`_.Point` :p)&amp;(@`_.LabelName`
            /// :l)&amp;(@`_.DoInsertClause` :d)&amp;(@`_.MarkIgnoreClause` :m))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLDmlLabel _");

                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LabelName` :");
                this.LabelNamePropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DoInsertClause` :");
                this.DoInsertClausePropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MarkIgnoreClause` :");
                this.MarkIgnoreClausePropMatcher.GenerateMatchinePattern( builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        #endregion

        #region TdsMLDmlLabelDoInsert Matcher
        public partial class TdsMLDmlLabelDoInsertMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Option matchers for the Missing and Update properties; each pairs a Specified flag
            /// with the Matcher to use when it is set.
            /// </summary>
            private OptionMatcher MissingPropMatcher;
            private OptionMatcher UpdatePropMatcher;

            /// <summary>
            /// Stores both option matchers as given, without validating them.
            /// </summary>
            public TdsMLDmlLabelDoInsertMatcher(OptionMatcher MissingPropMatcher, OptionMatcher UpdatePropMatcher)

            {
                this.MissingPropMatcher = MissingPropMatcher;
                this.UpdatePropMatcher = UpdatePropMatcher;
            }
        }
        #endregion

    }
}
