/*
 * Nested matchers test whether a node of the Oracle LOB storage clause tree has a given type and
 * whether each of its properties satisfies the sub-matcher given to the constructor. Each matcher
 * offers three paths. Match gives one combined result and stops at the first failing property.
 * MultiMatchCompound lazily yields every match state reached by feeding the caller's state through
 * the property matchers in order. GenerateMatchinePattern writes a text pattern of the type name
 * with one "@`_.Prop` :" section per property, joined by "&". Choice properties match only when
 * the node's Kind equals the choice matcher's Kind, and optional ones only when presence on the
 * node agrees with Specified.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Matches a node with no properties to check, so the runtime type alone decides success.
        /// </summary>
        public class OraLobKeywordAsParameterMatcher : BaseTypeMatcher
        {
            public OraLobKeywordAsParameterMatcher()
                : base()
            {
            }

            /// <summary>
            /// Succeeds with a fresh true result for any OraLobKeywordAsParameter and returns
            /// MatchResult.Fail for anything else, including other node types.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraLobKeywordAsParameter)
                {
                    OraLobKeywordAsParameter matched = (OraLobKeywordAsParameter)compound;
                    result = new MatchResult(true);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Yields the incoming state once, unchanged, when the type matches; for any other type
            /// the sequence is empty, which means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraLobKeywordAsParameter)
                {
                    OraLobKeywordAsParameter matched = (OraLobKeywordAsParameter)compound;
                    yield return result;

                }

            }

            /// <summary>
            /// Writes "(OraLobKeywordAsParameter _)", a bare type test with no property section,
            /// since there are no sub-matchers to describe.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLobKeywordAsParameter _");

                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches on two properties, a keyword atom and an integer atom, each checked by its own
        /// sub-matcher in that order.
        /// </summary>
        public class OraLobChunkPctversionFreepoolsMatcher : BaseTypeMatcher
        {
            private IMatcher ChunkPctVersionFreepoolsKeywordPropMatcher;
            private IMatcher IntegerPropMatcher;
            /// <summary>
            /// Both sub-matchers are stored as given and not tested for null, so a null one
            /// surfaces only when a match first reaches it.
            /// </summary>
            public OraLobChunkPctversionFreepoolsMatcher(IMatcher ChunkPctVersionFreepoolsKeywordPropMatcher, IMatcher IntegerPropMatcher)
                : base()
            {
                this.ChunkPctVersionFreepoolsKeywordPropMatcher = ChunkPctVersionFreepoolsKeywordPropMatcher;
                this.IntegerPropMatcher = IntegerPropMatcher;
            }

            /// <summary>
            /// Starts from a true result and folds in each property's result with Combine. The
            /// first failing property's own result is returned at once, so the integer is never
            /// checked when the keyword fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraLobChunkPctversionFreepools)
                {
                    IMatchResult prMatch;
                    OraLobChunkPctversionFreepools matched = (OraLobChunkPctversionFreepools)compound;
                    result = new MatchResult(true);

                    // The keyword is checked before the integer, and this order decides which
                    // failure result the caller sees when both would fail.
                    prMatch = ChunkPctVersionFreepoolsKeywordPropMatcher.MatchAtom(matched.ChunkPctVersionFreepoolsKeyword);
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                    prMatch = IntegerPropMatcher.MatchAtom(matched.Integer);
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// The nested loops form a cross product: every state from the keyword matcher is
            /// handed to the integer matcher, and each state that comes back is passed on. For
            /// example, two keyword results that each give three integer results yield six states
            /// in all. A keyword result for which the integer matcher yields nothing adds no
            /// states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraLobChunkPctversionFreepools)
                {
                    OraLobChunkPctversionFreepools matched = (OraLobChunkPctversionFreepools)compound;
                    foreach (IMatchResult prMatch in ChunkPctVersionFreepoolsKeywordPropMatcher.MultiMatchAtom(matched.ChunkPctVersionFreepoolsKeyword, result, ctxt))
                    {
                        // The outer state is stored in result so that the inner call on the next
                        // line receives it as its starting state.
                        result = prMatch;
                        foreach (IMatchResult prMatch1 in IntegerPropMatcher.MultiMatchAtom(matched.Integer, result, ctxt))
                        {
                            result = prMatch1;
                            yield return result;
                        }
                    }

                }

            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLobChunkPctversionFreepools _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ChunkPctVersionFreepoolsKeyword` :");
                ChunkPctVersionFreepoolsKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property sections, so every listed property must match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Integer` :");
                IntegerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks one atom property, EnableDisable, against a single sub-matcher.
        /// </summary>
        public class OraEnableDisableStorageInRowMatcher : BaseTypeMatcher
        {
            private IMatcher EnableDisablePropMatcher;
            public OraEnableDisableStorageInRowMatcher(IMatcher EnableDisablePropMatcher)
                : base()
            {
                this.EnableDisablePropMatcher = EnableDisablePropMatcher;
            }

            /// <summary>
            /// Uses the single-property scheme: a failing sub-matcher result is returned as is, and
            /// otherwise it is combined into a fresh true result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraEnableDisableStorageInRow)
                {
                    IMatchResult prMatch;
                    OraEnableDisableStorageInRow matched = (OraEnableDisableStorageInRow)compound;
                    result = new MatchResult(true);

                    prMatch = EnableDisablePropMatcher.MatchAtom(matched.EnableDisable);
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Forwards each state the EnableDisable sub-matcher yields from the incoming one, so
            /// there are exactly as many results as that sub-matcher yields.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraEnableDisableStorageInRow)
                {
                    OraEnableDisableStorageInRow matched = (OraEnableDisableStorageInRow)compound;
                    foreach (IMatchResult prMatch in EnableDisablePropMatcher.MultiMatchAtom(matched.EnableDisable, result, ctxt))
                    {
                        result = prMatch;
                        yield return result;
                    }
                }

            }

            /// <summary>
            /// Emits the type name and a single "@`_.EnableDisable` :" section holding the
            /// sub-matcher's own pattern, with no "&amp;" since there is only one property.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEnableDisableStorageInRow _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EnableDisable` :");
                EnableDisablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// The one property holds one of two alternatives, told apart by Kind: an atom when Kind is
        /// 1 and a compound when Kind is 2.
        /// </summary>
        public class OraLobCompressionClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Its Kind picks which alternative this matcher accepts, and its Matcher checks that
            /// alternative's value.
            /// </summary>
            private ChoiceMatcher KeywordOrLobCompressPropMatcher;
            public OraLobCompressionClauseMatcher(ChoiceMatcher KeywordOrLobCompressPropMatcher)
                : base()
            {
                this.KeywordOrLobCompressPropMatcher = KeywordOrLobCompressPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraLobCompressionClause)
                {
                    IMatchResult prMatch;
                    OraLobCompressionClause matched = (OraLobCompressionClause)compound;
                    result = new MatchResult(true);

                    // The node's alternative must be the one the choice matcher was built for. A
                    // node with Kind 2, for instance, fails against a matcher whose Kind is 1
                    // without the inner matcher ever running.
                    if (matched.KeywordOrLobCompress.Kind == KeywordOrLobCompressPropMatcher.Kind)
                    {
                        // Kind 1 is read through Value1 with MatchAtom, and Kind 2 through Value2
                        // with MatchCompound. Any other Kind fails, even when both Kinds are
                        // equal.
                        if (matched.KeywordOrLobCompress.Kind == 1)
                        {
                            prMatch = KeywordOrLobCompressPropMatcher.Matcher.MatchAtom(matched.KeywordOrLobCompress.Value1);
                        }
                        else if (matched.KeywordOrLobCompress.Kind == 2)
                        {
                            prMatch = KeywordOrLobCompressPropMatcher.Matcher.MatchCompound(matched.KeywordOrLobCompress.Value2);
                        }
                        else
                            prMatch = MatchResult.Fail;
                    }
                    else
                        prMatch = MatchResult.Fail;


                    // Both failure paths arrive here, and the failing result itself goes back to
                    // the caller.
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Picks the lazy sequence for the node's alternative and forwards every state from it.
            /// A Kind mismatch or an unknown Kind gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraLobCompressionClause)
                {
                    OraLobCompressionClause matched = (OraLobCompressionClause)compound;
                    if (matched.KeywordOrLobCompress.Kind == KeywordOrLobCompressPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matchEnum;
                        if (matched.KeywordOrLobCompress.Kind == 1)
                        {
                            matchEnum = KeywordOrLobCompressPropMatcher.Matcher.MultiMatchAtom(matched.KeywordOrLobCompress.Value1, result, ctxt);
                        }
                        else if (matched.KeywordOrLobCompress.Kind == 2)
                        {
                            matchEnum = KeywordOrLobCompressPropMatcher.Matcher.MultiMatchCompound(matched.KeywordOrLobCompress.Value2, result, ctxt);
                        }
                        else
                            yield break;

                        // Nothing is enumerated until this loop runs, so the inner matcher does
                        // its work only as the caller pulls results.
                        foreach (IMatchResult prMatch in matchEnum)
                        {
                            result = prMatch;
                            yield return result;
                        }

                    }
                }

            }

            /// <summary>
            /// The choice matcher writes its own pattern for the alternatives into the single
            /// property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLobCompressionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.KeywordOrLobCompress` :");
                KeywordOrLobCompressPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks one atom property against a single sub-matcher, using the single-property scheme.
        /// </summary>
        public class OraLobDeduplicatedClauseMatcher : BaseTypeMatcher
        {
            private IMatcher DeduplicatedOrKeepDuplicatesPropMatcher;
            public OraLobDeduplicatedClauseMatcher(IMatcher DeduplicatedOrKeepDuplicatesPropMatcher)
                : base()
            {
                this.DeduplicatedOrKeepDuplicatesPropMatcher = DeduplicatedOrKeepDuplicatesPropMatcher;
            }

            /// <summary>
            /// Returns the sub-matcher's result on failure, and otherwise a fresh true result
            /// combined with it.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraLobDeduplicatedClause)
                {
                    IMatchResult prMatch;
                    OraLobDeduplicatedClause matched = (OraLobDeduplicatedClause)compound;
                    result = new MatchResult(true);

                    prMatch = DeduplicatedOrKeepDuplicatesPropMatcher.MatchAtom(matched.DeduplicatedOrKeepDuplicates);
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Yields one state per result of the sub-matcher, each grown from the caller's state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraLobDeduplicatedClause)
                {
                    OraLobDeduplicatedClause matched = (OraLobDeduplicatedClause)compound;
                    foreach (IMatchResult prMatch in DeduplicatedOrKeepDuplicatesPropMatcher.MultiMatchAtom(matched.DeduplicatedOrKeepDuplicates, result, ctxt))
                    {
                        result = prMatch;
                        yield return result;
                    }
                }

            }

            /// <summary>
            /// Writes one "@`_.DeduplicatedOrKeepDuplicates` :" section inside the type test.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLobDeduplicatedClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DeduplicatedOrKeepDuplicates` :");
                DeduplicatedOrKeepDuplicatesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Checks a single atom property, HighMediumLowKeyword, with one sub-matcher.
        /// </summary>
        public class OraLobCompressMatcher : BaseTypeMatcher
        {
            private IMatcher HighMediumLowKeywordPropMatcher;
            public OraLobCompressMatcher(IMatcher HighMediumLowKeywordPropMatcher)
                : base()
            {
                this.HighMediumLowKeywordPropMatcher = HighMediumLowKeywordPropMatcher;
            }

            /// <summary>
            /// Tests the type first and then the one property; on failure the property's own result
            /// is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraLobCompress)
                {
                    IMatchResult prMatch;
                    OraLobCompress matched = (OraLobCompress)compound;
                    result = new MatchResult(true);

                    prMatch = HighMediumLowKeywordPropMatcher.MatchAtom(matched.HighMediumLowKeyword);
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Forwards the sub-matcher's states for the property, starting from the caller's
            /// state.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraLobCompress)
                {
                    OraLobCompress matched = (OraLobCompress)compound;
                    foreach (IMatchResult prMatch in HighMediumLowKeywordPropMatcher.MultiMatchAtom(matched.HighMediumLowKeyword, result, ctxt))
                    {
                        result = prMatch;
                        yield return result;
                    }
                }

            }

            /// <summary>
            /// Writes the type test plus its one property section.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraLobCompress _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HighMediumLowKeyword` :");
                HighMediumLowKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// A bare type matcher like OraLobKeywordAsParameterMatcher, with no properties and no
        /// constructor arguments.
        /// </summary>
        public class OraCacheReadsMatcher : BaseTypeMatcher
        {
            public OraCacheReadsMatcher()
                : base()
            {
            }

            /// <summary>
            /// Success depends only on the node being OraCacheReads.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraCacheReads)
                {
                    OraCacheReads matched = (OraCacheReads)compound;
                    result = new MatchResult(true);
                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Passes the caller's state through once on a type match, and otherwise yields
            /// nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraCacheReads)
                {
                    OraCacheReads matched = (OraCacheReads)compound;
                    yield return result;
                }
            }

            /// <summary>
            /// Writes "(OraCacheReads _)".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCacheReads _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Combines a two-way choice with an optional property, and both must agree with the node
        /// for a match.
        /// </summary>
        public class OraCacheNoCacheCacheReadsMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher CacheReadsOrCacheNoCachePropMatcher;
            /// <summary>
            /// Specified says whether the pattern requires a logging clause, while the node's
            /// LoggingClause.HasValue says whether one is present.
            /// </summary>
            private OptionMatcher LoggingClausePropMatcher;
            public OraCacheNoCacheCacheReadsMatcher(ChoiceMatcher CacheReadsOrCacheNoCachePropMatcher, OptionMatcher LoggingClausePropMatcher)
                : base()
            {
                this.CacheReadsOrCacheNoCachePropMatcher = CacheReadsOrCacheNoCachePropMatcher;
                this.LoggingClausePropMatcher = LoggingClausePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraCacheNoCacheCacheReads)
                {
                    IMatchResult prMatch;
                    OraCacheNoCacheCacheReads matched = (OraCacheNoCacheCacheReads)compound;
                    result = new MatchResult(true);

                    // Here Kind 1 is a compound read through Value1 and Kind 2 an atom read
                    // through Value2, the reverse of the compression clause's choice.
                    if (matched.CacheReadsOrCacheNoCache.Kind == CacheReadsOrCacheNoCachePropMatcher.Kind)
                    {
                        if (matched.CacheReadsOrCacheNoCache.Kind == 1)
                        {
                            prMatch = CacheReadsOrCacheNoCachePropMatcher.Matcher.MatchCompound(matched.CacheReadsOrCacheNoCache.Value1);
                        }
                        else if (matched.CacheReadsOrCacheNoCache.Kind == 2)
                        {
                            prMatch = CacheReadsOrCacheNoCachePropMatcher.Matcher.MatchAtom(matched.CacheReadsOrCacheNoCache.Value2);
                        }
                        else
                            prMatch = MatchResult.Fail;
                    }
                    else
                        prMatch = MatchResult.Fail;


                    // The choice is settled before the option, so a failed choice returns without
                    // looking at the logging clause.
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                    // There are three cases. Present and required runs the inner matcher on the
                    // value. Absent and not required succeeds with a fresh true result. Any
                    // mismatch fails, such as a clause on the node when the pattern leaves it
                    // unspecified.
                    if (matched.LoggingClause.HasValue && LoggingClausePropMatcher.Specified)
                        prMatch = LoggingClausePropMatcher.Matcher.MatchCompound(matched.LoggingClause.Value);
                    else if (!matched.LoggingClause.HasValue && !LoggingClausePropMatcher.Specified)
                        prMatch = new MatchResult(true);
                    else
                        prMatch = MatchResult.Fail;

                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// For each state from the choice, the logging clause is matched from that state and
            /// every resulting state is yielded, so results multiply as in the two-property
            /// matcher.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraCacheNoCacheCacheReads)
                {
                    OraCacheNoCacheCacheReads matched = (OraCacheNoCacheCacheReads)compound;
                    if (matched.CacheReadsOrCacheNoCache.Kind == CacheReadsOrCacheNoCachePropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matchEnum;
                        if (matched.CacheReadsOrCacheNoCache.Kind == 1)
                        {
                            matchEnum = CacheReadsOrCacheNoCachePropMatcher.Matcher.MultiMatchCompound(matched.CacheReadsOrCacheNoCache.Value1, result, ctxt);
                        }
                        else if (matched.CacheReadsOrCacheNoCache.Kind == 2)
                        {
                            matchEnum = CacheReadsOrCacheNoCachePropMatcher.Matcher.MultiMatchAtom(matched.CacheReadsOrCacheNoCache.Value2, result, ctxt);
                        }
                        else
                            yield break;

                        foreach (IMatchResult prMatch in matchEnum)
                        {
                            IEnumerable<IMatchResult> matchEnum1;
                            result = prMatch;
                            // When both sides agree on absence, SingleElementSequence passes the
                            // current state through once, so the choice's states still reach the
                            // caller. A presence mismatch ends the outer loop at its first state.
                            // Because that check never depends on the state, the whole sequence is
                            // then empty.
                            if (matched.LoggingClause.HasValue && LoggingClausePropMatcher.Specified)
                                matchEnum1 = LoggingClausePropMatcher.Matcher.MultiMatchCompound(matched.LoggingClause.Value, result, ctxt);
                            else if (!matched.LoggingClause.HasValue && !LoggingClausePropMatcher.Specified)
                                matchEnum1 = MatchResult.SingleElementSequence(result);
                            else
                                break;
                            foreach (IMatchResult prMatch1 in matchEnum1)
                            {
                                result = prMatch1;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes two sections joined by "&amp;": the choice pattern and the option pattern,
            /// each written by its own matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraCacheNoCacheCacheReads _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CacheReadsOrCacheNoCache` :");
                CacheReadsOrCacheNoCachePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LoggingClause` :");
                LoggingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// One property that is either a compound (Kind 1, Value1) or an atom (Kind 2, Value2).
        /// </summary>
        public class OraEncryptDecryptMatcher : BaseTypeMatcher
        {
            private ChoiceMatcher EncryptOrDecryptPropMatcher;
            public OraEncryptDecryptMatcher(ChoiceMatcher EncryptOrDecryptPropMatcher)
                : base()
            {
                this.EncryptOrDecryptPropMatcher = EncryptOrDecryptPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraEncryptDecrypt)
                {
                    IMatchResult prMatch;
                    OraEncryptDecrypt matched = (OraEncryptDecrypt)compound;
                    result = new MatchResult(true);

                    // Kind must equal the choice matcher's Kind before either branch runs;
                    // otherwise the match fails.
                    if (matched.EncryptOrDecrypt.Kind == EncryptOrDecryptPropMatcher.Kind)
                    {
                        if (matched.EncryptOrDecrypt.Kind == 1)
                        {
                            prMatch = EncryptOrDecryptPropMatcher.Matcher.MatchCompound(matched.EncryptOrDecrypt.Value1);
                        }
                        else if (matched.EncryptOrDecrypt.Kind == 2)
                        {
                            prMatch = EncryptOrDecryptPropMatcher.Matcher.MatchAtom(matched.EncryptOrDecrypt.Value2);
                        }
                        else
                            prMatch = MatchResult.Fail;
                    }
                    else
                        prMatch = MatchResult.Fail;


                    // Returns the failing result, whether it came from a Kind mismatch, an unknown
                    // Kind or the inner matcher.
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Yields nothing on a Kind mismatch or an unknown Kind, and otherwise forwards each
            /// state of the chosen branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraEncryptDecrypt)
                {
                    OraEncryptDecrypt matched = (OraEncryptDecrypt)compound;
                    if (matched.EncryptOrDecrypt.Kind == EncryptOrDecryptPropMatcher.Kind)
                    {
                        IEnumerable<IMatchResult> matchEnum;
                        if (matched.EncryptOrDecrypt.Kind == 1)
                        {
                            matchEnum = EncryptOrDecryptPropMatcher.Matcher.MultiMatchCompound(matched.EncryptOrDecrypt.Value1, result, ctxt);
                        }
                        else if (matched.EncryptOrDecrypt.Kind == 2)
                        {
                            matchEnum = EncryptOrDecryptPropMatcher.Matcher.MultiMatchAtom(matched.EncryptOrDecrypt.Value2, result, ctxt);
                        }
                        else
                            yield break;

                        foreach (IMatchResult prMatch in matchEnum)
                        {
                            result = prMatch;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes a single property section for the choice inside the type test.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraEncryptDecrypt _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.EncryptOrDecrypt` :");
                EncryptOrDecryptPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraXmlTagMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Threads the caller's state through the Literal atom matcher and yields each
            /// resulting state; a node of another type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraXmlTag)
                {
                    OraXmlTag matched = (OraXmlTag)compound;
                    foreach (IMatchResult prMatch in LiteralPropMatcher.MultiMatchAtom(matched.Literal, result, ctxt))
                    {
                        result = prMatch;
                        yield return result;
                    }

                }

            }

            /// <summary>
            /// Writes the type test and one "@`_.Literal` :" section filled by the literal
            /// matcher's pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraXmlTag _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class OraLobParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matches the node's Items list as a sequence rather than as a single property.
            /// </summary>
            private ISeqMatcher<OraLobParametersItem> ItemsPropMatcher;
            public OraLobParametersMatcher(ISeqMatcher<OraLobParametersItem> ItemsPropMatcher)
                : base()
            {
                this.ItemsPropMatcher = ItemsPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraLobParameters)
                {
                    IMatchResult prMatch;
                    OraLobParameters matched = (OraLobParameters)compound;
                    result = new MatchResult(true);

                    // Index 0 tells the sequence matcher to start at the first item of Items.
                    prMatch = ItemsPropMatcher.Match(0, matched.Items);
                    if (!prMatch.Success)
                        return prMatch;

                    result = result.Combine(prMatch);

                }
                else
                    result = MatchResult.Fail;

                return result;
            }

            /// <summary>
            /// Sequence matching can succeed in several ways over the same list, so each state from
            /// MultiMatch, starting at item 0, is yielded in turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult result = currBs;
                if (compound is OraLobParameters)
                {
                    OraLobParameters matched = (OraLobParameters)compound;
                    foreach (IMatchResult prMatch in ItemsPropMatcher.MultiMatch(0, matched.Items, result, ctxt))
                    {
                        result = prMatch;
                        yield return result;
                    }
                }
            }
        }
    }
}
