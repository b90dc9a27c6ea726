/*
 * Checks Oracle SQL syntax-tree nodes against structural patterns and writes those patterns out as
 * text, with one matcher class per node type nested in MatcherProcessor. Each matcher gets one
 * sub-matcher per node property through its constructor. Match tests a node once and stops at the
 * first failing property. MultiMatchCompound nests one loop per property, feeding each partial
 * result into the next property, to enumerate every way a node can match. GenerateMatchinePattern
 * writes the node type name and joins the property sub-patterns with '&'.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG{
    using Miberia.AnsiSql.AST.AMG;
	using Miberia.Ora.Sql.Ast;
	using Miberia.Ora.Sql.Ast.AMG;
	using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor{

        public partial class OraRestrictReferencePragmaModeMatcher : BaseTypeMatcher{

        /// <summary>
        /// Yields every result for an OraRestrictReferencePragmaMode node, starting from currBs;
        /// any other node type yields nothing. Each keyword alternative becomes the starting result
        /// for the Comma check, and a result is yielded only after both properties succeed.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode) {
                var c = (Miberia.Ora.Sql.Ast.OraRestrictReferencePragmaMode)compound;
                foreach (var bs0 in KeywordPropMatcher.MultiMatchAtom(c.Keyword,bs,ctxt)) {
                    bs=bs0;
                    // Comma is optional. When the node has a comma and the pattern specifies one,
                    // every way the comma matches is yielded. When both lack it, the keyword
                    // result passes on unchanged through MatchResult.SingleElementSequence.
                    if (c.Comma.HasValue && CommaPropMatcher.Specified) {
                        foreach (var bs1 in CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value,bs,ctxt)) {
                            bs=bs1;
                            yield return bs;
                        }
                    }else if (!c.Comma.HasValue && !CommaPropMatcher.Specified){
                        foreach (var bs2 in MatchResult.SingleElementSequence(bs)) {
                            bs=bs2;
                            yield return bs;
                        }
                    }else{
                        // Comma is present on one side only, so break leaves the keyword loop and
                        // the enumeration ends. Comma presence and Specified do not change between
                        // keyword alternatives, so no later alternative could pass this check
                        // either.
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Writes '(OraRestrictReferencePragmaMode _: ((@`_.Keyword` :K)&amp;(@`_.Comma` :C)))',
        /// where K and C are whatever the two property matchers append. Each '(' appended before a
        /// sub-pattern is closed by one of the later ')' appends, so the sub-patterns sit inside
        /// balanced groups.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
            builder.Append("(");
            builder.Append("OraRestrictReferencePragmaMode _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Keyword` :");
            KeywordPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Comma` :");
            CommaPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraQueryOrCapacityHighOrLowStatement nodes on a required Keyword atom and an
        /// optional KeywordLH atom.
        /// </summary>
        public class OraQueryOrCapacityHighOrLowStatementMatcher : BaseTypeMatcher{

                /// <summary>
                /// Sub-matcher for the Keyword atom. It is consulted first on every call, so a node
                /// whose keyword fails never reaches the KeywordLH check.
                /// </summary>
                IMatcher KeywordPropMatcher;
                /// <summary>
                /// Wraps the KeywordLH matcher together with a Specified flag. When Specified is
                /// false, the pattern requires the node to have no KeywordLH.
                /// </summary>
                OptionMatcher KeywordLHPropMatcher;

        public OraQueryOrCapacityHighOrLowStatementMatcher(IMatcher KeywordPropMatcher, OptionMatcher KeywordLHPropMatcher) {
            this.KeywordPropMatcher = KeywordPropMatcher;
                this.KeywordLHPropMatcher = KeywordLHPropMatcher;
            }

        /// <summary>
        /// Starts from a successful empty result and combines in each property's result. It returns
        /// the first failing property result as it is, so the caller sees that failure and not the
        /// generic MatchResult.Fail. A node of another type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement)
            {var c = (Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
            mr=KeywordPropMatcher.MatchAtom(c.Keyword);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
                // Optional-property rule with three cases. If both sides are present, the value is
                // matched. If both are absent, the check succeeds. If only one side is present, it
                // fails. For example, a node with a KeywordLH against an unspecified option fails
                // here.
                if (c.KeywordLH.HasValue && KeywordLHPropMatcher.Specified) {
                    mr = KeywordLHPropMatcher.Matcher.MatchAtom(c.KeywordLH.Value);
                } else if(!c.KeywordLH.HasValue && !KeywordLHPropMatcher.Specified) {
                    mr = new MatchResult(true);
                } else {
                    mr = MatchResult.Fail;
                }
                // This is the last property, so a success here makes the combined result the
                // method's answer.
                if (!mr.Success) return mr;
                bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// Runs the KeywordLH check once for every Keyword alternative, each time starting from
        /// that alternative. When both sides lack KeywordLH, each keyword alternative passes
        /// through a single-element sequence and is yielded as it is.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement) {
                var c = (Miberia.Ora.Sql.Ast.OraQueryOrCapacityHighOrLowStatement)compound;
                foreach (var bs0 in KeywordPropMatcher.MultiMatchAtom(c.Keyword,bs,ctxt)) {
                    bs=bs0;
                    if (c.KeywordLH.HasValue && KeywordLHPropMatcher.Specified) {
                        foreach (var bs1 in KeywordLHPropMatcher.Matcher.MultiMatchAtom(c.KeywordLH.Value,bs,ctxt)) {
                            bs=bs1;
                            yield return bs;
                        }
                    }else if(!c.KeywordLH.HasValue && !KeywordLHPropMatcher.Specified) {
                        foreach (var bs2 in MatchResult.SingleElementSequence(bs)) {
                            bs=bs2;
                            yield return bs;
                        }
                    }else{
                        // KeywordLH is present on one side only, so break exits the keyword loop
                        // and nothing more is yielded. This happens on the first keyword
                        // alternative, because the presence test does not depend on it.
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraQueryOrCapacityHighOrLowStatement _: ((@`_.Keyword` :K)&amp;(@`_.KeywordLH`
        /// :L)))'. The KeywordLH part is written whether or not the option is specified; what L
        /// contains is left to the option matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraQueryOrCapacityHighOrLowStatement _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.KeywordLH` :");
                    KeywordLHPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraReturningClause nodes on three required properties: a Keyword atom, an
        /// ExprSequence list of SQL expressions and a compound RetuningIntoClause.
        /// </summary>
        public class OraReturningClauseMatcher : BaseTypeMatcher{

                IMatcher KeywordPropMatcher;
                /// <summary>
                /// Sequence matcher over the clause's SqlExpr list. Unlike the single-value
                /// matchers, it is called with a leading 0 together with the whole list.
                /// </summary>
                ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprSequencePropMatcher;
                IMatcher RetuningIntoClausePropMatcher;

        public OraReturningClauseMatcher(IMatcher KeywordPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ExprSequencePropMatcher, IMatcher RetuningIntoClausePropMatcher) {
            this.KeywordPropMatcher = KeywordPropMatcher;
                this.ExprSequencePropMatcher = ExprSequencePropMatcher;
                this.RetuningIntoClausePropMatcher = RetuningIntoClausePropMatcher;
            }

        /// <summary>
        /// Checks Keyword, ExprSequence and RetuningIntoClause in that order and returns the first
        /// failing result. Once one property fails, the sub-matchers of later properties are not
        /// called.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraReturningClause)
            {var c = (Miberia.Ora.Sql.Ast.OraReturningClause)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
            mr=KeywordPropMatcher.MatchAtom(c.Keyword);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            mr=ExprSequencePropMatcher.Match(0,c.ExprSequence);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            mr=RetuningIntoClausePropMatcher.MatchCompound(c.RetuningIntoClause);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// Uses three nested loops, one per property. Each Keyword alternative seeds the sequence
        /// matcher, and each sequence alternative seeds the into-clause matcher; only complete
        /// matches are yielded. With 2, 3 and 1 alternatives at the three steps, 2 × 3 × 1 = 6
        /// results come out.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraReturningClause) {
                var c = (Miberia.Ora.Sql.Ast.OraReturningClause)compound;
                foreach (var bs0 in KeywordPropMatcher.MultiMatchAtom(c.Keyword,bs,ctxt)) {
                    bs=bs0;
                    foreach (var bs1 in ExprSequencePropMatcher.MultiMatch(0,c.ExprSequence,bs,ctxt)) {
                        bs=bs1;
                        // Reassigning bs inside this loop does not change the arguments already
                        // passed to the outer enumerations, because each call received its value
                        // when it was made. The outer loops reset bs on their next iteration
                        // anyway.
                        foreach (var bs2 in RetuningIntoClausePropMatcher.MultiMatchCompound(c.RetuningIntoClause,bs,ctxt)) {
                            bs=bs2;
                            yield return bs;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraReturningClause _: ((@`_.Keyword` :K)&amp;(@`_.ExprSequence`
        /// :E)&amp;(@`_.RetuningIntoClause` :R)))', with the three sub-patterns in the same order
        /// the matching methods check them.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraReturningClause _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Keyword` :");
                    KeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.ExprSequence` :");
                    ExprSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.RetuningIntoClause` :");
                    RetuningIntoClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraRowIdRange nodes by type alone. It has no property sub-matchers, so the
        /// constructor has nothing to store.
        /// </summary>
        public class OraRowIdRangeMatcher : BaseTypeMatcher{

                 

        public OraRowIdRangeMatcher() {
        }

        /// <summary>
        /// Any OraRowIdRange node gives a plain success result, and every other node gives
        /// MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraRowIdRange)
            {var c = (Miberia.Ora.Sql.Ast.OraRowIdRange)compound;
            bs=new MatchResult(true);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// For an OraRowIdRange node it yields currBs once, unchanged, so the running result passes
        /// through as it is; for any other node it yields nothing.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraRowIdRange) {
                var c = (Miberia.Ora.Sql.Ast.OraRowIdRange)compound;
                yield return bs;
            }
        }
        
        /// <summary>
        /// The pattern is just '(OraRowIdRange _)', with no property part.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraRowIdRange _");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraSampleClause nodes on an optional Block atom, a required SamplePercent
        /// compound and an optional Seed compound.
        /// </summary>
        public class OraSampleClauseMatcher : BaseTypeMatcher{

                 /// <summary>
                 /// Option for the Block atom. Its Specified flag must agree with whether the node
                 /// has a Block.
                 /// </summary>
                 OptionMatcher BlockPropMatcher;
                IMatcher SamplePercentPropMatcher;
                 /// <summary>
                 /// Option for Seed. Its value is matched with MatchCompound, whereas Block's value
                 /// is matched with MatchAtom.
                 /// </summary>
                 OptionMatcher SeedPropMatcher;

        public OraSampleClauseMatcher(OptionMatcher BlockPropMatcher, IMatcher SamplePercentPropMatcher, OptionMatcher SeedPropMatcher) {
            this.BlockPropMatcher = BlockPropMatcher;
                this.SamplePercentPropMatcher = SamplePercentPropMatcher;
                this.SeedPropMatcher = SeedPropMatcher;
            }

        /// <summary>
        /// Applies the three-case option rule to Block before SamplePercent and to Seed after it.
        /// For example, a node with Seed but no Block, against a pattern that specifies only Seed,
        /// passes both option checks; it then matches if SamplePercent and Seed both match.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraSampleClause)
            {var c = (Miberia.Ora.Sql.Ast.OraSampleClause)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
                if (c.Block.HasValue && BlockPropMatcher.Specified) {
                    mr = BlockPropMatcher.Matcher.MatchAtom(c.Block.Value);
                } else if(!c.Block.HasValue && !BlockPropMatcher.Specified) {
                    mr = new MatchResult(true);
                } else {
                    mr = MatchResult.Fail;
                }
                if (!mr.Success) return mr;
                bs=bs.Combine(mr);
            // SamplePercent is required, so a failure here returns at once and the Seed option is
            // never examined.
            mr=SamplePercentPropMatcher.MatchCompound(c.SamplePercent);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
                if (c.Seed.HasValue && SeedPropMatcher.Specified) {
                    mr = SeedPropMatcher.Matcher.MatchCompound(c.Seed.Value);
                } else if(!c.Seed.HasValue && !SeedPropMatcher.Specified) {
                    mr = new MatchResult(true);
                } else {
                    mr = MatchResult.Fail;
                }
                if (!mr.Success) return mr;
                bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// The Block check is unrolled into two branches that share the same SamplePercent and Seed
        /// loops. If Block is present on one side only, neither branch runs and nothing is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraSampleClause) {
                var c = (Miberia.Ora.Sql.Ast.OraSampleClause)compound;
                if (c.Block.HasValue && BlockPropMatcher.Specified) {
                    foreach (var bs0 in BlockPropMatcher.Matcher.MultiMatchAtom(c.Block.Value,bs,ctxt)) {
                        bs=bs0;
                        foreach (var bs1 in SamplePercentPropMatcher.MultiMatchCompound(c.SamplePercent,bs,ctxt)) {
                            bs=bs1;
                            if (c.Seed.HasValue && SeedPropMatcher.Specified) {
                                foreach (var bs2 in SeedPropMatcher.Matcher.MultiMatchCompound(c.Seed.Value,bs,ctxt)) {
                                    bs=bs2;
                                    yield return bs;
                                }
                            }else if(!c.Seed.HasValue && !SeedPropMatcher.Specified) {
                                foreach (var bs3 in MatchResult.SingleElementSequence(bs)) {
                                    bs=bs3;
                                    yield return bs;
                                }
                            }else{
                                // yield break ends the whole enumeration, not just this
                                // SamplePercent alternative. Seed presence and Specified are the
                                // same for every alternative, so no later alternative could pass
                                // this check.
                                yield break;
                            }
                        }
                    }
                }else if (!c.Block.HasValue && !BlockPropMatcher.Specified){
                    // Block is absent on both sides, so the current result passes through a
                    // single-element sequence. This keeps the same nested shape as the branch
                    // above.
                    foreach (var bs4 in MatchResult.SingleElementSequence(bs)) {
                        bs=bs4;
                        foreach (var bs5 in SamplePercentPropMatcher.MultiMatchCompound(c.SamplePercent,bs,ctxt)) {
                            bs=bs5;
                            if (c.Seed.HasValue && SeedPropMatcher.Specified) {
                                foreach (var bs6 in SeedPropMatcher.Matcher.MultiMatchCompound(c.Seed.Value,bs,ctxt)) {
                                    bs=bs6;
                                    yield return bs;
                                }
                            }else if(!c.Seed.HasValue && !SeedPropMatcher.Specified) {
                                foreach (var bs7 in MatchResult.SingleElementSequence(bs)) {
                                    bs=bs7;
                                    yield return bs;
                                }
                            }else{
                                // Same one-sided Seed case as in the Block-present branch, with
                                // the same effect of ending the enumeration.
                                yield break;
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraSampleClause _: ((@`_.Block` :B)&amp;(@`_.SamplePercent` :P)&amp;(@`_.Seed`
        /// :S)))'. Both option parts are written even when they are unspecified.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraSampleClause _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Block` :");
                    BlockPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.SamplePercent` :");
                    SamplePercentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.Seed` :");
                    SeedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraSavepointClauseOrForceString nodes, whose single property holds one of two
        /// alternatives told apart by Kind 1 or 2.
        /// </summary>
        public class OraSavepointClauseOrForceStringMatcher : BaseTypeMatcher{

                /// <summary>
                /// Choice matcher: its Kind selects the alternative the pattern expects, and its
                /// Matcher checks that alternative's value.
                /// </summary>
                ChoiceMatcher SavepointClauseOrForceStringPropMatcher;

        public OraSavepointClauseOrForceStringMatcher(ChoiceMatcher SavepointClauseOrForceStringPropMatcher) {
            this.SavepointClauseOrForceStringPropMatcher = SavepointClauseOrForceStringPropMatcher;
            }

        /// <summary>
        /// Succeeds only when the node's Kind equals the matcher's Kind and is 1 or 2. Kind 1
        /// matches Value1 and Kind 2 matches Value2, both as compound nodes. For example, a node of
        /// Kind 2 against a matcher of Kind 1 fails without either value being examined.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString)
            {var c = (Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
                if (c.SavepointClauseOrForceString.Kind == SavepointClauseOrForceStringPropMatcher.Kind) {
                    if (c.SavepointClauseOrForceString.Kind == 1) {
                        mr = SavepointClauseOrForceStringPropMatcher.Matcher.MatchCompound(c.SavepointClauseOrForceString.Value1);
                    } else if (c.SavepointClauseOrForceString.Kind == 2) {
                        mr = SavepointClauseOrForceStringPropMatcher.Matcher.MatchCompound(c.SavepointClauseOrForceString.Value2);
                    } else {
                        mr = MatchResult.Fail;
                    }
                } else {
                    mr = MatchResult.Fail;
                }
                if (!mr.Success) return mr;
                bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// Follows the same Kind rule as Match, but a Kind mismatch, or a Kind other than 1 or 2,
        /// yields nothing instead of a failing result.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString) {
                var c = (Miberia.Ora.Sql.Ast.OraSavepointClauseOrForceString)compound;
                if (c.SavepointClauseOrForceString.Kind == SavepointClauseOrForceStringPropMatcher.Kind) {
                    if (c.SavepointClauseOrForceString.Kind == 1) {
                        foreach (var bs0 in SavepointClauseOrForceStringPropMatcher.Matcher.MultiMatchCompound(c.SavepointClauseOrForceString.Value1,bs,ctxt)) {
                            bs=bs0;
                            yield return bs;
                        }
                    } else if (c.SavepointClauseOrForceString.Kind == 2) {
                        foreach (var bs1 in SavepointClauseOrForceStringPropMatcher.Matcher.MultiMatchCompound(c.SavepointClauseOrForceString.Value2,bs,ctxt)) {
                            bs=bs1;
                            yield return bs;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraSavepointClauseOrForceString _: ((@`_.SavepointClauseOrForceString` :X)))',
        /// where X is written by the choice matcher.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraSavepointClauseOrForceString _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.SavepointClauseOrForceString` :");
                    SavepointClauseOrForceStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraSeed nodes on their SeedValue compound only.
        /// </summary>
        public class OraSeedMatcher : BaseTypeMatcher{

                IMatcher SeedValuePropMatcher;

        public OraSeedMatcher(IMatcher SeedValuePropMatcher) {
            this.SeedValuePropMatcher = SeedValuePropMatcher;
            }

        /// <summary>
        /// Returns the empty success combined with the SeedValue result, or the SeedValue result
        /// itself when it fails. Any node that is not an OraSeed gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraSeed)
            {var c = (Miberia.Ora.Sql.Ast.OraSeed)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
            mr=SeedValuePropMatcher.MatchCompound(c.SeedValue);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// Yields each SeedValue alternative, each one built on currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraSeed) {
                var c = (Miberia.Ora.Sql.Ast.OraSeed)compound;
                foreach (var bs0 in SeedValuePropMatcher.MultiMatchCompound(c.SeedValue,bs,ctxt)) {
                    bs=bs0;
                    yield return bs;
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraSeed _: ((@`_.SeedValue` :S)))'.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraSeed _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.SeedValue` :");
                    SeedValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraCellAssignment nodes on a MeasureColumn compound and a list of
        /// IOraCellAssignmentElement items.
        /// </summary>
        public class OraCellAssignmentMatcher : BaseTypeMatcher{

                IMatcher MeasureColumnPropMatcher;
                ISeqMatcher<IOraCellAssignmentElement> SequenceElementsPropMatcher;

        public OraCellAssignmentMatcher(IMatcher MeasureColumnPropMatcher, ISeqMatcher<IOraCellAssignmentElement> SequenceElementsPropMatcher) {
            this.MeasureColumnPropMatcher = MeasureColumnPropMatcher;
                this.SequenceElementsPropMatcher = SequenceElementsPropMatcher;
            }

        /// <summary>
        /// MeasureColumn is checked first. The element list is matched only when that succeeds,
        /// through the sequence matcher with a leading 0 and the whole list.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraCellAssignment)
            {var c = (Miberia.Ora.Sql.Ast.OraCellAssignment)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
            mr=MeasureColumnPropMatcher.MatchCompound(c.MeasureColumn);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            mr=SequenceElementsPropMatcher.Match(0,c.SequenceElements);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// Every MeasureColumn alternative seeds a full run of the sequence matcher over the
        /// element list, and each resulting combination is yielded.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraCellAssignment) {
                var c = (Miberia.Ora.Sql.Ast.OraCellAssignment)compound;
                foreach (var bs0 in MeasureColumnPropMatcher.MultiMatchCompound(c.MeasureColumn,bs,ctxt)) {
                    bs=bs0;
                    foreach (var bs1 in SequenceElementsPropMatcher.MultiMatch(0,c.SequenceElements,bs,ctxt)) {
                        bs=bs1;
                        yield return bs;
                    }
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraCellAssignment _: ((@`_.MeasureColumn` :M)&amp;(@`_.SequenceElements`
        /// :E)))'.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraCellAssignment _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.MeasureColumn` :");
                    MeasureColumnPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                    builder.Append("@`_.SequenceElements` :");
                    SequenceElementsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        /// <summary>
        /// Matches OraCellAssignmentElementExpr nodes by handing their single Expr compound to one
        /// sub-matcher.
        /// </summary>
        public class OraCellAssignmentElementExprMatcher : BaseTypeMatcher{

                IMatcher ExprPropMatcher;

        public OraCellAssignmentElementExprMatcher(IMatcher ExprPropMatcher) {
            this.ExprPropMatcher = ExprPropMatcher;
            }

        /// <summary>
        /// The result is the success combined with the Expr result, or that result itself on
        /// failure; any other node type gives MatchResult.Fail.
        /// </summary>
        public override IMatchResult Match(ICompound compound) {
            IMatchResult bs;
            if (compound is Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr)
            {var c = (Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr)compound;
            bs=new MatchResult(true);
                IMatchResult mr;
            mr=ExprPropMatcher.MatchCompound(c.Expr);
            if (!mr.Success) return mr;
            bs=bs.Combine(mr);
            }else{
                bs=MatchResult.Fail;
            }
            return bs;
        }


        /// <summary>
        /// Yields each Expr alternative, starting from currBs.
        /// </summary>
        public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
            IMatchResult bs=currBs;
            if (compound is Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr) {
                var c = (Miberia.Ora.Sql.Ast.OraCellAssignmentElementExpr)compound;
                foreach (var bs0 in ExprPropMatcher.MultiMatchCompound(c.Expr,bs,ctxt)) {
                    bs=bs0;
                    yield return bs;
                }
            }
        }
        
        /// <summary>
        /// Appends '(OraCellAssignmentElementExpr _: ((@`_.Expr` :X)))'.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder){
                builder.Append("(");
                builder.Append("OraCellAssignmentElementExpr _");
                builder.Append(": (");
                builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
        }

    }

        public partial class OraCellReferenceOptionsMatcher : BaseTypeMatcher{

                 /// <summary>
                 /// Option matchers for IgnoreKeep, Nav and CellUniqueOption. Each is an
                 /// OptionMatcher, the type whose Specified flag and Matcher the other matchers
                 /// here use for optional properties.
                 /// </summary>
                 OptionMatcher IgnoreKeepPropMatcher;
                 OptionMatcher NavPropMatcher;
                 OptionMatcher CellUniqueOptionPropMatcher;

        /// <summary>
        /// Stores the three option matchers exactly as passed, in the same order as the fields.
        /// </summary>
        public OraCellReferenceOptionsMatcher(OptionMatcher IgnoreKeepPropMatcher, OptionMatcher NavPropMatcher, OptionMatcher CellUniqueOptionPropMatcher) {
            this.IgnoreKeepPropMatcher = IgnoreKeepPropMatcher;
                this.NavPropMatcher = NavPropMatcher;
                this.CellUniqueOptionPropMatcher = CellUniqueOptionPropMatcher;
            }
    }

    }

}
