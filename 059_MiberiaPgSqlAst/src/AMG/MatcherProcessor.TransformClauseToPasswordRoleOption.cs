/*
 * Pattern matchers for PostgreSQL syntax-tree nodes, with one nested class per node type, each
 * holding one sub-matcher per node property. Match tests a node once: it checks the runtime type,
 * runs the property matchers in a fixed order, returns the first failing result unchanged, and
 * otherwise folds each success into one result with Combine. MultiMatchCompound does the same work
 * lazily and with backtracking: it threads the incoming result and context through nested loops,
 * one per property, and yields each complete way the properties can match. GenerateMatchinePattern
 * writes a text pattern naming the node type, with one @`_.Prop` term per property joined by &,
 * and each property matcher fills in its own term.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{

	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{

        public partial class PgTransformClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Yields each result of matching the ForTypeClause property, starting from currBs and
            /// passing ctxt on. A node of any other type yields an empty sequence. The sequence is
            /// lazy, so no matching happens until a caller enumerates it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgTransformClause)
                {
                    PgTransformClause c = (PgTransformClause)(object)compound;
                    // ForTypeClause is matched as a sequence, so one node can give several
                    // results, and each is passed straight through to the caller.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.ForTypeClausePropMatcher.MultiMatch(0, c.ForTypeClause, ret, ctxt))
                    {
                        // ret is updated but not read again here; it keeps the same shape as the
                        // multi-property matchers below, where ret is read by the next nested
                        // loop.
                        ret = fres;
                        yield return fres;
                    }
                }
            }

            /// <summary>
            /// For a property pattern P, this writes (PgTransformClause _: ((@`_.ForTypeClause`
            /// :P))). The outer brackets are balanced only if the property matcher writes a
            /// balanced P.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgTransformClause _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.ForTypeClause` :");
                    this.ForTypeClausePropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgRaiseStat nodes by their optional Level and then their Options sequence, in
        /// that order in each method.
        /// </summary>
        public class PgRaiseStatMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Specified says whether the pattern expects a Level at all. Matcher is used only when
            /// both the pattern and the node carry a Level.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher LevelPropMatcher;

            /// <summary>
            /// Matches the node's Options list as a sequence of ISqlRaiseOption items.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlRaiseOption> OptionsPropMatcher;

            /// <summary>
            /// Stores both property matchers as given, with no null checks. A null matcher is
            /// therefore first noticed when Match or MultiMatchCompound uses it.
            /// </summary>
            public PgRaiseStatMatcher(
                        Zenletia.Common.Tools.Matching.OptionMatcher LevelPropMatcher,
                        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.ISqlRaiseOption> OptionsPropMatcher
            )
            {
                this.LevelPropMatcher = LevelPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }

            /// <summary>
            /// Returns one result and uses no match context. A wrong node type gives
            /// MatchResult.Fail, and a failing Level stops the method before Options is tried.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgRaiseStat)
                {
                    PgRaiseStat c = (PgRaiseStat)(object)compound;
                    // Starts from an empty success so that each property's result can be folded in
                    // with Combine.
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    // Level presence must agree with the pattern. If both have a value, the value
                    // is matched as an atom; if neither does, the step succeeds; if only one does,
                    // it fails. For example, a node with no Level tested against a pattern that
                    // specifies one lands in the last branch.
                    if ((c.Level.HasValue && this.LevelPropMatcher.Specified))
                    {
                        mRes = this.LevelPropMatcher.Matcher.MatchAtom(c.Level.Value);
                    }
                    else if ((!c.Level.HasValue && !this.LevelPropMatcher.Specified))
                    {
                        mRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returns the failing result itself rather than MatchResult.Fail, so the
                    // caller gets whatever the property matcher produced.
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                    // Options is tested only after Level succeeded, and its result is folded into
                    // the same ret.
                    mRes = this.OptionsPropMatcher.Match(0, c.Options);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// For each way Level can match from currBs, this yields each way Options then matches.
            /// For example, two Level results with three Options results each give up to six
            /// yielded results, with Level results outermost.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgRaiseStat)
                {
                    PgRaiseStat c = (PgRaiseStat)(object)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> fres;
                    if ((c.Level.HasValue && this.LevelPropMatcher.Specified))
                    {
                        // MultiMatchAtom receives ret and ctxt, so bindings gathered earlier in
                        // currBs take part in the Level match.
                        fres = this.LevelPropMatcher.Matcher.MultiMatchAtom(c.Level.Value, ret, ctxt);
                    }
                    else if ((c.Level.HasValue || this.LevelPropMatcher.Specified))
                    {
                        yield break;
                    }
                    else
                    {
                        // Neither side has a Level, so the current result passes through unchanged
                        // as the single starting point for Options.
                        fres = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ret);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres0 in fres)
                    {
                        // Resetting ret on each outer result makes Options matching start from
                        // that Level result, not from the last inner result of the previous round.
                        ret = fres0;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult fres1 in this.OptionsPropMatcher.MultiMatch(0, c.Options, ret, ctxt))
                        {
                            ret = fres1;
                            yield return fres1;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (PgRaiseStat _: ((@`_.Level` :L)&amp;(@`_.Options` :O))). L and O come from
            /// the two property matchers, in the same order that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgRaiseStat _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.Level` :");
                    this.LevelPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                {
                    builder.Append("@`_.Options` :");
                    this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgReturnExecuteCommand nodes by three properties, in this order: the Command
        /// compound, the optional Using atom, and the Parameters expression sequence.
        /// </summary>
        public class PgReturnExecuteCommandMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Matches the Command property as a compound node, through MatchCompound or
            /// MultiMatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher;

            /// <summary>
            /// Follows the same presence rule as Level above. The node's Using value and the
            /// pattern's Specified flag must both be present or both be absent.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher;

            /// <summary>
            /// Matches the Parameters list as a sequence of SqlExpr items.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ParametersPropMatcher;

            /// <summary>
            /// Keeps the three matchers in the property order that both match methods follow.
            /// </summary>
            public PgReturnExecuteCommandMatcher(
                        Zenletia.Common.Tools.Matching.IMatcher CommandPropMatcher,
                        Zenletia.Common.Tools.Matching.OptionMatcher UsingPropMatcher,
                        Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ParametersPropMatcher
            )
            {
                this.CommandPropMatcher = CommandPropMatcher;
                this.UsingPropMatcher = UsingPropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }

            /// <summary>
            /// Stops at the first failing property, so Using is checked only after Command matched,
            /// and Parameters only after both matched. A wrong node type gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgReturnExecuteCommand)
                {
                    PgReturnExecuteCommand c = (PgReturnExecuteCommand)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    // Command is a compound, so it goes through MatchCompound rather than
                    // MatchAtom.
                    mRes = this.CommandPropMatcher.MatchCompound(c.Command);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                    // If both have a value, the value is matched as an atom; if neither does, the
                    // step succeeds. A node with Using against a pattern that leaves it
                    // unspecified fails here.
                    if ((c.Using.HasValue && this.UsingPropMatcher.Specified))
                    {
                        mRes = this.UsingPropMatcher.Matcher.MatchAtom(c.Using.Value);
                    }
                    else if ((!c.Using.HasValue && !this.UsingPropMatcher.Specified))
                    {
                        mRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                    // Parameters is tested last; a failure here drops the combined result built so
                    // far and returns only the failing result.
                    mRes = this.ParametersPropMatcher.Match(0, c.Parameters);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Three nested loops, one per property, yield every combination in order: Command
            /// results outermost, then Using, then Parameters. Nothing is computed until the
            /// sequence is enumerated.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgReturnExecuteCommand)
                {
                    PgReturnExecuteCommand c = (PgReturnExecuteCommand)(object)compound;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.CommandPropMatcher.MultiMatchCompound(c.Command, ret, ctxt))
                    {
                        ret = fres;
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> fres0;
                        // The Using check sits inside the Command loop and reads ret, so its atom
                        // match starts from each Command result in turn.
                        if ((c.Using.HasValue && this.UsingPropMatcher.Specified))
                        {
                            fres0 = this.UsingPropMatcher.Matcher.MultiMatchAtom(c.Using.Value, ret, ctxt);
                        }
                        else if ((!c.Using.HasValue && !this.UsingPropMatcher.Specified))
                        {
                            // With no Using on either side, the Command result is carried forward
                            // as the only input for Parameters.
                            fres0 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ret);
                        }
                        else
                        {
                            // A presence mismatch does not depend on the Command result, so break
                            // leaves the outer loop and the method yields nothing further.
                            break;
                        }
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult fres1 in fres0)
                        {
                            // Each Using result becomes the starting point for Parameters
                            // matching, so bindings from Command and Using both reach it.
                            ret = fres1;
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult fres2 in this.ParametersPropMatcher.MultiMatch(0, c.Parameters, ret, ctxt))
                            {
                                ret = fres2;
                                yield return fres2;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (PgReturnExecuteCommand _: ((@`_.Command` :C)&amp;(@`_.Using`
            /// :U)&amp;(@`_.Parameters` :P))), with the terms in the same order the match methods
            /// check them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgReturnExecuteCommand _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.Command` :");
                    this.CommandPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                {
                    builder.Append("@`_.Using` :");
                    this.UsingPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                {
                    builder.Append("@`_.Parameters` :");
                    this.ParametersPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgReturnNextExpression nodes through their single Expr property, matched as a
        /// compound.
        /// </summary>
        public class PgReturnNextExpressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            private Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher;

            public PgReturnNextExpressionMatcher(Zenletia.Common.Tools.Matching.IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
            }

            /// <summary>
            /// Succeeds only for a PgReturnExecuteCommand-free PgReturnNextExpression node whose
            /// Expr matches. A failing Expr result is returned unchanged, and any other node type
            /// gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgReturnNextExpression)
                {
                    PgReturnNextExpression c = (PgReturnNextExpression)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    mRes = this.ExprPropMatcher.MatchCompound(c.Expr);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Passes each Expr result straight through, so the number of results equals what the
            /// Expr matcher yields from currBs.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgReturnNextExpression)
                {
                    PgReturnNextExpression c = (PgReturnNextExpression)(object)compound;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.ExprPropMatcher.MultiMatchCompound(c.Expr, ret, ctxt))
                    {
                        ret = fres;
                        yield return fres;
                    }
                }
            }

            /// <summary>
            /// Writes (PgReturnNextExpression _: ((@`_.Expr` :E))), where E is written by the Expr
            /// matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgReturnNextExpression _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.Expr` :");
                    this.ExprPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgReturnQuery nodes through their single SubQuery property, matched as a
        /// compound.
        /// </summary>
        public class PgReturnQueryMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            private Zenletia.Common.Tools.Matching.IMatcher SubQueryPropMatcher;

            public PgReturnQueryMatcher(Zenletia.Common.Tools.Matching.IMatcher SubQueryPropMatcher)
            {
                this.SubQueryPropMatcher = SubQueryPropMatcher;
            }

            /// <summary>
            /// Tests the node type and then SubQuery. The combined result holds only the SubQuery
            /// result on top of the initial success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgReturnQuery)
                {
                    PgReturnQuery c = (PgReturnQuery)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    mRes = this.SubQueryPropMatcher.MatchCompound(c.SubQuery);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields each SubQuery result from currBs; a node of another type yields an empty
            /// sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgReturnQuery)
                {
                    PgReturnQuery c = (PgReturnQuery)(object)compound;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.SubQueryPropMatcher.MultiMatchCompound(c.SubQuery, ret, ctxt))
                    {
                        ret = fres;
                        yield return fres;
                    }
                }
            }

            /// <summary>
            /// Writes (PgReturnQuery _: ((@`_.SubQuery` :S))), with S from the SubQuery matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgReturnQuery _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.SubQuery` :");
                    this.SubQueryPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgAdminRoleOption nodes by their NameList, which is handed to a single compound
        /// matcher rather than a sequence matcher.
        /// </summary>
        public class PgAdminRoleOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            private Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher;

            public PgAdminRoleOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher)
            {
                this.NameListPropMatcher = NameListPropMatcher;
            }

            /// <summary>
            /// A wrong node type gives MatchResult.Fail, and a NameList failure is returned as
            /// produced by the NameList matcher.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgAdminRoleOption)
                {
                    PgAdminRoleOption c = (PgAdminRoleOption)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    mRes = this.NameListPropMatcher.MatchCompound(c.NameList);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields each NameList result starting from currBs; no results if the node is not a
            /// PgAdminRoleOption.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgAdminRoleOption)
                {
                    PgAdminRoleOption c = (PgAdminRoleOption)(object)compound;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.NameListPropMatcher.MultiMatchCompound(c.NameList, ret, ctxt))
                    {
                        ret = fres;
                        yield return fres;
                    }
                }
            }

            /// <summary>
            /// Writes (PgAdminRoleOption _: ((@`_.NameList` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgAdminRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.NameList` :");
                    this.NameListPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgConnectionLimitOption nodes, whose ExprOrUnlimited property holds one of two
        /// alternatives tagged by Kind.
        /// </summary>
        public class PgConnectionLimitOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Holds a Kind and one Matcher. The node's ExprOrUnlimited must carry the same Kind
            /// before its value is handed to Matcher.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher ExprOrUnlimitedPropMatcher;

            public PgConnectionLimitOptionMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ExprOrUnlimitedPropMatcher)
            {
                this.ExprOrUnlimitedPropMatcher = ExprOrUnlimitedPropMatcher;
            }

            /// <summary>
            /// Fails with MatchResult.Fail for a wrong node type, a different Kind, or a Kind other
            /// than 1 or 2.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgConnectionLimitOption)
                {
                    PgConnectionLimitOption c = (PgConnectionLimitOption)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    // Kind 1 means Value1 is matched as a compound, and kind 2 means Value2 is
                    // matched as an atom. For example, a node of kind 2 against a pattern of kind
                    // 1 fails without calling Matcher at all.
                    if ((c.ExprOrUnlimited.Kind == this.ExprOrUnlimitedPropMatcher.Kind))
                    {
                        if ((c.ExprOrUnlimited.Kind == 1))
                        {
                            mRes = this.ExprOrUnlimitedPropMatcher.Matcher.MatchCompound(c.ExprOrUnlimited.Value1);
                        }
                        else if ((c.ExprOrUnlimited.Kind == 2))
                        {
                            mRes = this.ExprOrUnlimitedPropMatcher.Matcher.MatchAtom(c.ExprOrUnlimited.Value2);
                        }
                        else
                        {
                            // Kinds match but are neither 1 nor 2, so there is no value to test
                            // and the step fails.
                            mRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        mRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields nothing for a wrong node type or a different Kind, because the Kind check has
            /// no else branch.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgConnectionLimitOption)
                {
                    PgConnectionLimitOption c = (PgConnectionLimitOption)(object)compound;
                    if ((c.ExprOrUnlimited.Kind == this.ExprOrUnlimitedPropMatcher.Kind))
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> fres;
                        if ((c.ExprOrUnlimited.Kind == 1))
                        {
                            fres = this.ExprOrUnlimitedPropMatcher.Matcher.MultiMatchCompound(c.ExprOrUnlimited.Value1, ret, ctxt);
                        }
                        else if ((c.ExprOrUnlimited.Kind == 2))
                        {
                            fres = this.ExprOrUnlimitedPropMatcher.Matcher.MultiMatchAtom(c.ExprOrUnlimited.Value2, ret, ctxt);
                        }
                        else
                        {
                            // Kinds other than 1 and 2 end the sequence empty, like the Fail
                            // branch in Match.
                            yield break;
                        }
                        // Each result of the chosen alternative is yielded as is; there is no
                        // further property to nest.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult fres0 in fres)
                        {
                            ret = fres0;
                            yield return fres0;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (PgConnectionLimitOption _: ((@`_.ExprOrUnlimited` :X))), where X is written
            /// by the choice matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgConnectionLimitOption _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.ExprOrUnlimited` :");
                    this.ExprOrUnlimitedPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgInGroupRoleOption nodes by their NameList, which is matched as a compound.
        /// </summary>
        public class PgInGroupRoleOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            private Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher;

            public PgInGroupRoleOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher)
            {
                this.NameListPropMatcher = NameListPropMatcher;
            }

            /// <summary>
            /// Returns the NameList result combined onto an initial success, or the NameList
            /// failure unchanged; any other node type gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgInGroupRoleOption)
                {
                    PgInGroupRoleOption c = (PgInGroupRoleOption)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    mRes = this.NameListPropMatcher.MatchCompound(c.NameList);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields each NameList result from currBs, or nothing for another node type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgInGroupRoleOption)
                {
                    PgInGroupRoleOption c = (PgInGroupRoleOption)(object)compound;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.NameListPropMatcher.MultiMatchCompound(c.NameList, ret, ctxt))
                    {
                        ret = fres;
                        yield return fres;
                    }
                }
            }

            /// <summary>
            /// Writes (PgInGroupRoleOption _: ((@`_.NameList` :N))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgInGroupRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.NameList` :");
                    this.NameListPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgInRoleRoleOption nodes by the optional In atom first and then the NameList
        /// compound.
        /// </summary>
        public class PgInRoleRoleOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Specified must agree with whether the node has an In value; only when both are
            /// present does Matcher see the value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher;

            private Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher;

            /// <summary>
            /// Stores the matchers as given; In is checked before NameList in both match methods.
            /// </summary>
            public PgInRoleRoleOptionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher InPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NameListPropMatcher)
            {
                this.InPropMatcher = InPropMatcher;
                this.NameListPropMatcher = NameListPropMatcher;
            }

            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgInRoleRoleOption)
                {
                    PgInRoleRoleOption c = (PgInRoleRoleOption)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    // If both have a value, the value is matched as an atom; if neither does, the
                    // step succeeds; if only one does, it fails, and NameList is never tested.
                    if ((c.In.HasValue && this.InPropMatcher.Specified))
                    {
                        mRes = this.InPropMatcher.Matcher.MatchAtom(c.In.Value);
                    }
                    else if ((!c.In.HasValue && !this.InPropMatcher.Specified))
                    {
                        mRes = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        mRes = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                    // NameList is reached only after the In step succeeded.
                    mRes = this.NameListPropMatcher.MatchCompound(c.NameList);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// For each way In matches from currBs, yields each way NameList then matches, with In
            /// results outermost.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgInRoleRoleOption)
                {
                    PgInRoleRoleOption c = (PgInRoleRoleOption)(object)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> fres;
                    if ((c.In.HasValue && this.InPropMatcher.Specified))
                    {
                        fres = this.InPropMatcher.Matcher.MultiMatchAtom(c.In.Value, ret, ctxt);
                    }
                    else if ((c.In.HasValue || this.InPropMatcher.Specified))
                    {
                        yield break;
                    }
                    else
                    {
                        // With no In on either side, currBs alone is the starting point for
                        // NameList.
                        fres = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(ret);
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres0 in fres)
                    {
                        // Each In result restarts NameList matching, so a stale inner result from
                        // an earlier round is never used.
                        ret = fres0;
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult fres1 in this.NameListPropMatcher.MultiMatchCompound(c.NameList, ret, ctxt))
                        {
                            ret = fres1;
                            yield return fres1;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (PgInRoleRoleOption _: ((@`_.In` :I)&amp;(@`_.NameList` :N))), in the same
            /// order as the checks.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgInRoleRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.In` :");
                    this.InPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                {
                    builder.Append("@`_.NameList` :");
                    this.NameListPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches PgKeywordRoleOption nodes by their Keyword, which is matched as an atom rather
        /// than a compound.
        /// </summary>
        public class PgKeywordRoleOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;

            public PgKeywordRoleOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher)
            {
                this.KeywordPropMatcher = KeywordPropMatcher;
            }

            /// <summary>
            /// Returns the Keyword atom result combined onto an initial success, or that result
            /// unchanged if it failed; another node type gives MatchResult.Fail.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret;
                if (compound is PgKeywordRoleOption)
                {
                    PgKeywordRoleOption c = (PgKeywordRoleOption)(object)compound;
                    ret = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    Zenletia.Common.Tools.Matching.IMatchResult mRes;
                    mRes = this.KeywordPropMatcher.MatchAtom(c.Keyword);
                    if (!mRes.Success)
                    {
                        return mRes;
                    }
                    ret = ret.Combine(mRes);
                }
                else
                {
                    ret = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return ret;
            }

            /// <summary>
            /// Yields each Keyword result from MultiMatchAtom, starting from currBs and passing
            /// ctxt on.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult ret = currBs;
                if (compound is PgKeywordRoleOption)
                {
                    PgKeywordRoleOption c = (PgKeywordRoleOption)(object)compound;
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult fres in this.KeywordPropMatcher.MultiMatchAtom(c.Keyword, ret, ctxt))
                    {
                        ret = fres;
                        yield return fres;
                    }
                }
            }

            /// <summary>
            /// Writes (PgKeywordRoleOption _: ((@`_.Keyword` :K))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("PgKeywordRoleOption _");
                builder.Append(": (");
                builder.Append("(");
                {
                    builder.Append("@`_.Keyword` :");
                    this.KeywordPropMatcher.GenerateMatchinePattern(builder);
                }
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class PgPasswordRoleOptionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// Optional-property matcher for Encrypted; its Specified flag states whether the
            /// pattern expects the property at all.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher EncryptedPropMatcher;

            /// <summary>
            /// Choice matcher for NullOrLiteral, carrying a Kind that selects which alternative the
            /// pattern accepts.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ChoiceMatcher NullOrLiteralPropMatcher;

            /// <summary>
            /// Stores both matchers as given, in the order Encrypted then NullOrLiteral, with no
            /// null checks.
            /// </summary>
            public PgPasswordRoleOptionMatcher(
                        Zenletia.Common.Tools.Matching.OptionMatcher EncryptedPropMatcher,
                        Zenletia.Common.Tools.Matching.ChoiceMatcher NullOrLiteralPropMatcher
            )
            {
                this.EncryptedPropMatcher = EncryptedPropMatcher;
                this.NullOrLiteralPropMatcher = NullOrLiteralPropMatcher;
            }
        }
	}
}
