/*
 * Adds Snowflake grammar rules to SfParser: conditional multi-table insert values, the SAMPLE
 * clause with its sample sequence, and overrides for table factors that try dialect forms before
 * falling back to the SqlParser base rules. Most rules allocate a cursor from the incoming
 * fragment, remember its RootIndex, and bracket every sub-attempt with Save followed by Commit or
 * Rollback. On failure they Reset to the root and return default; on success they call SyncParent
 * and build the node through a Create… factory. Optional parts are tracked by bits in
 * sms_local_flag, so when a later required part fails the rule can Restore a checkpoint and retry
 * without the optional part. The override methods try the Snowflake forms in a fixed order and
 * hand the original fragment to the base rule only after those forms fail.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser: SqlParser
    {
        /// <summary>
        /// Parses one or more WHEN INTO statements followed by an optional ELSE INTO statement and
        /// builds the insert-values node from them. Returns default when not even one WHEN
        /// statement matches.
        /// </summary>
        private SfConditionalMultiTableInsertValues ConditionalMultiTableInsertValues(in Fragment<Token> s)
        {
            CursorForFragment<Token> @_s_ = default;
            // Bit 2 records that at least one WHEN statement was parsed. Bit 1 records that the
            // rule has given up on the optional ELSE part.
            uint sms_local_flag = 0;
            int root = 0;
            SfWhenIntoStatement whenInto = default;
            IList<SfWhenIntoStatement> whenIntos = default;
            SfElseIntoStatement elseInto = default;
            SfElseIntoStatement elseResult = default;
            // Value put back into elseResult when the optional ELSE is abandoned; it is still
            // default at that point, so the result then carries no else part.
            SfElseIntoStatement savedElse = elseResult;
            int count = 0;
            if (s.MλAlloc(out @_s_))
            {
                root = @_s_.c.RootIndex;
                sms_local_flag &= unchecked(~(uint)(2));
                // whenIntos is still default here, so count starts at 0.
                count = whenIntos == default ? 0 : whenIntos.Count;
                Fragment<Token> s1;
                while (true)
                {
                    // Each pass brackets a single WHEN attempt. A failed attempt is rolled back,
                    // so the cursor stays just after the last WHEN that matched.
                    @_s_.c.Save();
                    s1 = @_s_.c.CreateFragment();
                    whenInto = WhenIntoStatement(s1);
                    if (FailOps.MλIsFail(whenInto))
                    {
                        @_s_.c.Rollback();
                        break;
                    }
                    @_s_.c.Sync();
                    @_s_.c.Commit();
                    // Each WHEN is appended only after its attempt commits. Setting bit 2 marks
                    // that the list is no longer empty.
                    MatcherOps.AddBinding(ref whenIntos, whenInto);
                    sms_local_flag |= 2;
                    count = whenIntos == default ? 0 : whenIntos.Count;
                }
                // At least one WHEN is required. With none, control goes to noMatch, which resets
                // the cursor to the root and returns default.
                if ((sms_local_flag & 2) == 0) goto noMatch;
                // Trims whenIntos to the count recorded after the last successful WHEN.
                MatcherOps.SetLength(whenIntos, count);
                // Checkpoint that the Restore in the no-ELSE path returns to.
                @_s_.c.Save();
                sms_local_flag &= unchecked(~(uint)(1));
                savedElse = elseResult;
                @_s_.c.Save();
                s1 = @_s_.c.CreateFragment();
                elseInto = ElseIntoStatement(s1);
                if (FailOps.MλIsFail(elseInto))
                {
                    @_s_.c.Rollback();
                }
                else
                {
                    @_s_.c.Sync();
                    @_s_.c.Commit();
                    elseResult = elseInto;
                    goto matched;
                }
            }
            // Reached when ELSE fails to parse. Because bit 1 is still clear, the rule takes the
            // path without ELSE: it restores the checkpoint, keeps elseResult as it was, and still
            // succeeds. For example, two WHEN statements followed by a token that starts no ELSE
            // yield a two-item list and a null else.
            if ((sms_local_flag & 1) == 0)
            {
                sms_local_flag |= 1;
                @_s_.c.Restore();
                elseResult = savedElse;
                goto matched;
            }
            @_s_.c.Rollback();
            noMatch:
            ;
            @_s_.c.Reset(root);
            return default;
            matched:
            ;
            @_s_.c.SyncParent();
            // elseResult is null when the ELSE part was absent.
            return CreateConditionalMultiTableInsertValues(whenIntos, elseResult);
        }
        /// <summary>
        /// Parses '(' followed by one or more comma-separated expressions, an optional ROWS
        /// keyword, and then ')'. For example, "(10)" and "(10 ROWS)" both match, and the second
        /// sets rowsToken.
        /// </summary>
        private SfSampleSequence SampleSequence(in Fragment<Token> s)
        {
            CursorForFragment<Token> @_s_ = default;
            // Bit 1 is set once the optional ROWS has been settled, after which backtrack can only
            // give up.
            uint sms_local_flag = 0;
            int root = 0;
            Token lparToken = default;
            IList<SqlExpr> expressions = default;
            IList<Token> commas = default;
            Token rowsToken = default;
            Token rparToken = default;
            Token savedRows = rowsToken;
            if (!s.MλAlloc(out @_s_))
            {
                goto backtrack;
            }
            root = @_s_.c.RootIndex;
            if (!@_s_.c.MoveNext())
            {
                goto noMatch;
            }
            if (!(@_s_.c.Value is { } lparCandidate && lparCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
            {
                MλFailed(@_s_.c.Value);
                goto noMatch;
            }
            MλMatched(@_s_.c.Value);
            lparToken = @_s_.c.Value;
            @_s_.c.Save();
            Fragment<Token> s1 = @_s_.c.CreateFragment();
            // Min 1 and max int.MaxValue require at least one expression with no upper bound. The
            // parsed expressions and their separating commas are written through the ref lists.
            if (NullableFailOps.MλIsFail(Seq<SqlExpr, SfParser>(this, s1, new BaseParser.SequenceElementParser<SqlExpr, SfParser>((p, s2) =>
            {
                Fragment<Token> s0 = s2;
                return p.Expression(s0);
            }), Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
            {
                @_s_.c.Rollback();
                goto noMatch;
            }
            @_s_.c.Sync();
            @_s_.c.Commit();
            // Checkpoint before the optional ROWS, which the Restore in backtrack returns to.
            @_s_.c.Save();
            if (!@_s_.c.MoveNext())
            {
                // No token after the expressions: bit 1 is set so backtrack gives up, and the
                // MoveNext at afterRows fails too, so the rule fails.
                sms_local_flag |= 1;
            }
            else
            {
                sms_local_flag &= unchecked(~(uint)(1));
                savedRows = rowsToken;
                if (@_s_.c.Value is { } rowsCandidate && rowsCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROWS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(@_s_.c.Value);
                    rowsToken = @_s_.c.Value;
                }
                else
                {
                    MλFailed(@_s_.c.Value);
                    // A token that is not ROWS goes to backtrack with bit 1 clear. That restores
                    // the cursor so afterRows reads the same token again and tests it as ')'. In
                    // "(10)" the ')' first fails as ROWS and then matches as RPAR.
                    goto backtrack;
                }
            }
            afterRows:
            ;
            // The closing parenthesis is required whether or not ROWS matched.
            if (@_s_.c.MoveNext())
            {
                if (@_s_.c.Value is { } rparCandidate && rparCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(@_s_.c.Value);
                    rparToken = @_s_.c.Value;
                    goto matched;
                }
                else
                {
                    MλFailed(@_s_.c.Value);
                }
            }
            backtrack:
            ;
            // The first failure retries once without ROWS, and the second gives up. For "(10 ROWS
            // x", the x fails as ')', ROWS is dropped, afterRows then sees ROWS where ')' is
            // needed, the bit is already set, and the rule fails.
            if ((sms_local_flag & 1) == 0)
            {
                @_s_.c.Restore();
                sms_local_flag |= 1;
                rowsToken = savedRows;
                goto afterRows;
            }
            @_s_.c.Rollback();
            noMatch:
            ;
            @_s_.c.Reset(root);
            return default;
            matched:
            ;
            @_s_.c.SyncParent();
            // rowsToken is null when ROWS was absent.
            return CreateSampleSequence(lparToken, expressions, commas, rparToken, rowsToken);
        }
        /// <summary>
        /// Parses SAMPLE, an optional BERNOULLI or SYSTEM method, an optional WITH REPLACEMENT
        /// pair, an optional RANDOMIZED ALLOCATION pair, and a required sample sequence. Optional
        /// parts are first consumed greedily and then dropped one by one, last to first, until the
        /// sequence parses.
        /// </summary>
        protected virtual SfSampleClause SampleClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> @_s_ = default;
            // Bit 8 means the method has been skipped, bit 4 means SYSTEM has already been tried,
            // bit 2 means WITH REPLACEMENT has been given up, and bit 1 means RANDOMIZED
            // ALLOCATION has been given up.
            uint sms_local_flag = 0;
            int root = 0;
            Token sampleToken = default;
            Token methodToken = default;
            Token withToken = default;
            Token replacementToken = default;
            Token randomizedToken = default;
            Token allocationToken = default;
            SfSampleSequence sequence = default;
            SfSampleSequence sequenceResult = default;
            // Token values put back when the matching optional part is dropped, so a dropped part
            // leaves its tokens null in the result.
            Token savedReplacement = default;
            Token savedWith = default;
            Token savedAllocation = default;
            Token savedRandomized = default;
            Token savedMethod = methodToken;
            if (!s.MλAlloc(out @_s_))
            {
                goto retryRandomized;
            }
            root = @_s_.c.RootIndex;
            if (!@_s_.c.MoveNext())
            {
                goto noMatch;
            }
            if (!(@_s_.c.Value is { } sampleCandidate && sampleCandidate.MλMatch(Tokens._SAMPLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
            {
                MλFailed(@_s_.c.Value);
                goto noMatch;
            }
            MλMatched(@_s_.c.Value);
            sampleToken = @_s_.c.Value;
            // Checkpoint before the optional method keyword.
            @_s_.c.Save();
            if (!@_s_.c.MoveNext())
            {
                // No token after SAMPLE: the method is marked absent, and the later parts then
                // meet the end of input.
                @_s_.c.Restore(); sms_local_flag |= 8; goto afterMethod;
            }
            sms_local_flag &= unchecked(~(uint)(8));
            savedMethod = methodToken;
            sms_local_flag &= unchecked(~(uint)(4));
            // BERNOULLI is tested first. On a mismatch, retryMethod tests the same current token
            // against SYSTEM.
            if (!(@_s_.c.Value is { } bernoulliCandidate && bernoulliCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._BERNOULLI, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
            {
                MλFailed(@_s_.c.Value); goto retryMethod;
            }
            MλMatched(@_s_.c.Value);
            // Shared by BERNOULLI and SYSTEM; methodToken takes whichever keyword the cursor is
            // on.
            methodMatched:
            ;
            methodToken = @_s_.c.Value;
            afterMethod:
            ;
            // Checkpoint for WITH REPLACEMENT, which retryWith restores.
            @_s_.c.Save();
            if (!@_s_.c.MoveNext())
            {
                sms_local_flag |= 2;
            }
            else
            {
                sms_local_flag &= unchecked(~(uint)(2));
                savedReplacement = replacementToken;
                savedWith = withToken;
                // Both words are required together; WITH without REPLACEMENT drops the whole pair
                // through retryWith.
                if (@_s_.c.Value is { } withCandidate && withCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(@_s_.c.Value);
                    withToken = @_s_.c.Value;
                    if (!@_s_.c.MoveNext())
                    {
                        goto retryWith;
                    }
                    else
                    if (@_s_.c.Value is { } replacementCandidate && replacementCandidate.MλMatch(Tokens._REPLACEMENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(@_s_.c.Value);
                        replacementToken = @_s_.c.Value;
                    }
                    else
                    {
                        MλFailed(@_s_.c.Value); goto retryWith;
                    }
                }
                else
                {
                    MλFailed(@_s_.c.Value); goto retryWith;
                }
            }
            afterWith:
            ;
            // Checkpoint for RANDOMIZED ALLOCATION, handled the same way as WITH REPLACEMENT but
            // through retryRandomized and bit 1.
            @_s_.c.Save();
            if (!@_s_.c.MoveNext())
            {
                sms_local_flag |= 1;
            }
            else
            {
                sms_local_flag &= unchecked(~(uint)(1));
                savedAllocation = allocationToken;
                savedRandomized = randomizedToken;
                if (@_s_.c.Value is { } randomizedCandidate && randomizedCandidate.MλMatch(Tokens._RANDOMIZED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(@_s_.c.Value);
                    randomizedToken = @_s_.c.Value;
                    if (!@_s_.c.MoveNext())
                    {
                        goto retryRandomized;
                    }
                    else
                    if (@_s_.c.Value is { } allocationCandidate && allocationCandidate.MλMatch(Tokens._ALLOCATION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(@_s_.c.Value);
                        allocationToken = @_s_.c.Value;
                    }
                    else
                    {
                        MλFailed(@_s_.c.Value); goto retryRandomized;
                    }
                }
                else
                {
                    MλFailed(@_s_.c.Value); goto retryRandomized;
                }
            }
            afterRandomized:
            ;
            @_s_.c.Save();
            Fragment<Token> s1 = @_s_.c.CreateFragment();
            // The sequence is required. When it fails, control falls into the retry chain below.
            if ((sequence = SampleSequence(s1)) is var parsedSequence && FailOps.MλIsFail(parsedSequence))
            {
                @_s_.c.Rollback();
            }
            else
            {
                @_s_.c.Sync();
                @_s_.c.Commit();
                sequenceResult = sequence;
                goto matched;
            }
            // The retry chain first re-parses the sequence without RANDOMIZED ALLOCATION if that
            // pair was consumed, then without WITH REPLACEMENT, then with the other method or no
            // method. For "SAMPLE (10)", the '(' fails as BERNOULLI, SYSTEM, WITH and RANDOMIZED
            // in turn; each optional part is marked absent, and the sequence then parses "(10)".
            retryRandomized:
            ;
            if ((sms_local_flag & 1) == 0)
            {
                @_s_.c.Restore();
                sms_local_flag |= 1;
                allocationToken = savedAllocation;
                randomizedToken = savedRandomized;
                goto afterRandomized;
            }
            @_s_.c.Rollback();
            retryWith:
            ;
            if ((sms_local_flag & 2) == 0)
            {
                @_s_.c.Restore();
                sms_local_flag |= 2;
                replacementToken = savedReplacement;
                withToken = savedWith;
                goto afterWith;
            }
            @_s_.c.Rollback();
            // Bit 8 set means the method was already absent, so no alternative is left and the
            // rule fails.
            if ((sms_local_flag & 8) != 0)
            {
                @_s_.c.Rollback();
                goto noMatch;
            }
            @_s_.c.Restore();
            retryMethod:
            ;
            // SYSTEM is tried only once, guarded by bit 4. If it matches, the method path is
            // resumed with SYSTEM as the method.
            if ((sms_local_flag & 4) == 0)
            {
                sms_local_flag |= 4;
                if (@_s_.c.Value is { } systemCandidate && systemCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._SYSTEM, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(@_s_.c.Value);
                    goto methodMatched;
                }
                else
                {
                    MλFailed(@_s_.c.Value);
                }
            }
            // Last alternative: restore the method checkpoint and continue with no method keyword.
            if ((sms_local_flag & 8) == 0)
            {
                sms_local_flag |= 8;
                @_s_.c.Restore();
                methodToken = savedMethod;
                goto afterMethod;
            }
            @_s_.c.Rollback();
            noMatch:
            ;
            @_s_.c.Reset(root);
            return default;
            matched:
            ;
            @_s_.c.SyncParent();
            // Any optional part that was absent or dropped reaches the factory as null.
            return CreateSampleClause(sampleToken, methodToken, withToken, replacementToken, randomizedToken, allocationToken, sequenceResult);
        }
        /// <summary>
        /// Tries a time-travel option first, then a sample clause, then the base table-factor
        /// options. Input that matches an earlier form never reaches the later ones.
        /// </summary>
        protected override ISqlTableFactorOption TableFactorOption(in Fragment<Token> s, IList<ISqlTableFactorOption> options)
        {
            CursorForFragment<Token> @_s_ = default;
            int root = 0;
            SfAtBeforeTimeTravel timeTravel = default;
            SfAtBeforeTimeTravel timeTravelResult = default;
            if (s.MλAlloc(out @_s_))
            {
                root = @_s_.c.RootIndex;
                // Each attempt takes a fresh cursor from s and resets to its root on failure, so
                // every alternative starts from the same token.
                @_s_.c.Save();
                {
                    Fragment<Token> s1;
                    s1 = @_s_.c.CreateFragment();if ((timeTravel = AtBeforeTimeTravel(s1)) is var parsedTimeTravel && FailOps.MλIsFail(parsedTimeTravel))
                    {
                        @_s_.c.Rollback(); goto timeTravelFailed;
                    }
                    else
                    {
                        @_s_.c.Sync();
                        @_s_.c.Commit();
                    }
                    timeTravelResult = timeTravel;
                    goto timeTravelMatched;
                }
            }
            timeTravelFailed:
            ;
            @_s_.c.Reset(root);
            goto trySample;
            timeTravelMatched:
            ;
            @_s_.c.SyncParent();
            return timeTravelResult;
            trySample:
            ;
            SfSampleClause sampleClause = default;
            SfSampleClause sampleResult = default;
            // The sample attempt allocates a new cursor from the same s that the time-travel
            // attempt used.
            if (s.MλAlloc(out @_s_))
            {
                root = @_s_.c.RootIndex;
                @_s_.c.Save();
                {
                    Fragment<Token> s1;
                    s1 = @_s_.c.CreateFragment();if ((sampleClause = SampleClause(s1)) is var parsedSample && FailOps.MλIsFail(parsedSample))
                    {
                        @_s_.c.Rollback(); goto sampleFailed;
                    }
                    else
                    {
                        @_s_.c.Sync();
                        @_s_.c.Commit();
                    }
                    sampleResult = sampleClause;
                    goto sampleMatched;
                }
            }
            sampleFailed:
            ;
            @_s_.c.Reset(root);
            goto tryBase;
            sampleMatched:
            ;
            @_s_.c.SyncParent();
            return sampleResult;
            tryBase:
            ;
            // The options list is used only by the base rule; the Snowflake alternatives here
            // ignore it.
            return base.TableFactorOption(s, options);
        }
        /// <summary>
        /// Tries a stage table factor first and falls back to the base table-factor rule when that
        /// fails.
        /// </summary>
        protected override SqlTableFactor TableFactorElements(in Fragment<Token> s)
        {
            CursorForFragment<Token> @_s_ = default;
            int root = 0;
            SfStageTableFactor stageFactor = default;
            SfStageTableFactor stageResult = default;
            if (s.MλAlloc(out @_s_))
            {
                root = @_s_.c.RootIndex;
                @_s_.c.Save();
                {
                    Fragment<Token> s1;
                    s1 = @_s_.c.CreateFragment();if ((stageFactor = StageTableFactor(s1)) is var parsedStage && FailOps.MλIsFail(parsedStage))
                    {
                        @_s_.c.Rollback(); goto stageFailed;
                    }
                    else
                    {
                        @_s_.c.Sync();
                        @_s_.c.Commit();
                    }
                    stageResult = stageFactor;
                    goto stageMatched;
                }
            }
            stageFailed:
            ;
            @_s_.c.Reset(root);
            goto tryBase;
            stageMatched:
            ;
            @_s_.c.SyncParent();
            return stageResult;
            tryBase:
            ;
            SqlTableFactor baseFactor = default;

            SqlTableFactor baseResult = default;
            // The base path needs at least one token to be present; with none, it resets and
            // returns default without calling the base rule.
            if (s.MλAlloc(out @_s_))
            {
                root = @_s_.c.RootIndex;
                if (@_s_.c.MoveNext())
                {
                    // The base rule receives the original fragment s, not a sub-fragment of the
                    // local cursor.
                    if ((baseFactor = base.TableFactorElements(s)) is var parsedBase && !FailOps.MλIsFail(parsedBase))
                    {
                        baseResult = baseFactor;
                        goto baseMatched;
                    }
                }
            }

            @_s_.c.Reset(root);
            goto baseFailed;
            baseMatched:
            ;
            // The base rule already reported its end to s (the local cursor stands one token in).
            return baseResult;
            baseFailed:
            ;
            return default(SqlTableFactor);
        }
        /// <summary>
        /// Parses a stage name, an optional path made of '/' and an identifier with an optional '.'
        /// plus identifier extension, and then a sequence of table-factor options. For example, a
        /// stage name followed by "/ data . csv" fills all four path tokens.
        /// </summary>
        private SfStageTableFactor StageTableFactor(in Fragment<Token> s)
        {
            CursorForFragment<Token> @_s_ = default;
            // Bit 2 means the path has been given up, and bit 1 means the extension has been given
            // up.
            uint sms_local_flag = 0;
            int root = 0;
            SfAtName stageName = default;
            SfAtName stageResult = default;
            Token slashToken = default;
            Token fileToken = default;
            Token dotToken = default;
            Token extensionToken = default;
            IList<ISqlTableFactorOption> tableOptions = default;
            Token savedExtension = default;
            Token savedDot = default;
            Token savedFile = default;
            Token savedSlash = default;
            Fragment<Token> s1;
            if (!s.MλAlloc(out @_s_))
            {
                goto retryOptions;
            }
            root = @_s_.c.RootIndex;
            // Checkpoint before the optional path.
            @_s_.c.Save();
            s1 = @_s_.c.CreateFragment();
            if ((stageName = StageName(s1)) is var parsedStage && FailOps.MλIsFail(parsedStage))
            {
                @_s_.c.Rollback(); goto noMatch;
            }
            @_s_.c.Sync();
            @_s_.c.Commit();
            stageResult = stageName;
            @_s_.c.Save();
            if (!@_s_.c.MoveNext())
            {
                // No token after the stage name: the path is marked absent, so a later failure of
                // the options ends in noMatch.
                @_s_.c.Restore(); sms_local_flag |= 2;
            }
            else
            {
                sms_local_flag &= unchecked(~(uint)(2));
                savedFile = fileToken;
                savedSlash = slashToken;
                // The slash and the file identifier are required together. A mismatch on either
                // drops the whole path through retryPath.
                if (!(@_s_.c.Value is { } slashCandidate && slashCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._SLASH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    MλFailed(@_s_.c.Value); goto retryPath;
                }
                MλMatched(@_s_.c.Value);
                slashToken = @_s_.c.Value;
                if (!@_s_.c.MoveNext())
                {
                    goto retryPath;
                }
                if (!(@_s_.c.Value is { } fileCandidate && fileCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    MλFailed(@_s_.c.Value); goto retryPath;
                }
                MλMatched(@_s_.c.Value);
                fileToken = @_s_.c.Value;
                // Checkpoint before the optional extension.
                @_s_.c.Save();
                if (!@_s_.c.MoveNext())
                {
                    sms_local_flag |= 1;
                }
                else
                {
                    sms_local_flag &= unchecked(~(uint)(1));
                    savedExtension = extensionToken;
                    savedDot = dotToken;
                    // The dot and the extension identifier form a pair; a mismatch on either drops
                    // both through retryExtension.
                    if (@_s_.c.Value is { } dotCandidate && dotCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(@_s_.c.Value);
                        dotToken = @_s_.c.Value;
                        if (!@_s_.c.MoveNext())
                        {
                            goto retryExtension;
                        }
                        else
                        if (@_s_.c.Value is { } extensionCandidate && extensionCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            MλMatched(@_s_.c.Value);
                            extensionToken = @_s_.c.Value;
                        }
                        else
                        {
                            MλFailed(@_s_.c.Value); goto retryExtension;
                        }
                    }
                    else
                    {
                        MλFailed(@_s_.c.Value); goto retryExtension;
                    }
                }
            }
            // Reached once the path has been settled. The options are collected into tableOptions.
            parseOptions:
            ;
            @_s_.c.Save();
            s1 = @_s_.c.CreateFragment();if (!FailOps.MλIsFail(SeqTableFactorOption(s1, out tableOptions)))
            {
                @_s_.c.Sync();
                @_s_.c.Commit();
                goto matched;
            }
            @_s_.c.Rollback();
            // When the options fail, the rule retries first without the extension (if one was
            // consumed), then without the path, and then fails.
            retryOptions:
            ;
            // The path was already absent, so nothing is left to drop.
            if ((sms_local_flag & 2) != 0)
            {
                @_s_.c.Rollback();
                goto noMatch;
            }
            @_s_.c.Restore();
            retryExtension:
            ;
            if ((sms_local_flag & 1) == 0)
            {
                @_s_.c.Restore();
                sms_local_flag |= 1;
                extensionToken = savedExtension;
                dotToken = savedDot;
                goto parseOptions;
            }
            @_s_.c.Rollback();
            retryPath:
            ;
            // Drops the slash and the file name and retries the options from the path checkpoint.
            if ((sms_local_flag & 2) == 0)
            {
                sms_local_flag |= 2;
                @_s_.c.Restore();
                fileToken = savedFile;
                slashToken = savedSlash;
                goto parseOptions;
            }
            @_s_.c.Rollback();
            noMatch:
            ;
            @_s_.c.Reset(root);
            return default;
            matched:
            ;
            @_s_.c.SyncParent();
            // Path tokens that were absent or dropped reach the factory as null.
            return CreateStageTableFactor(stageResult, slashToken, fileToken, dotToken, extensionToken, tableOptions);
        }
        /// <summary>
        /// Parses ERROR_TABLE '(' name ')' followed by table-factor options. Any mismatch falls
        /// back to the base table-or-query factor rule.
        /// </summary>
        protected override SqlTableOrQueryFactorBase TableOrQueryFactor(in Fragment<Token> s)
        {
            CursorForFragment<Token> @_s_ = default;
            int root = 0;
            Token errorTableToken = default;
            Token lparToken = default;
            Token rparToken = default;
            SqlName name = default;
            SqlName nameResult = default;
            IList<ISqlTableFactorOption> tableOptions = default;
            if (s.MλAlloc(out @_s_))
            {
                root = @_s_.c.RootIndex;
                if (@_s_.c.MoveNext())
                {
                    if (@_s_.c.Value is { } errorTableCandidate && errorTableCandidate.MλMatch(Tokens._ERROR_TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(@_s_.c.Value);
                        errorTableToken = @_s_.c.Value;
                        if (@_s_.c.MoveNext())
                        {
                            if (@_s_.c.Value is { } lparCandidate && lparCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                MλMatched(@_s_.c.Value);
                                lparToken = @_s_.c.Value;
                                @_s_.c.Save();
                                Fragment<Token> s1;
                                // If the name fails, this attempt is rolled back and control drops
                                // to the reset and the base rule.
                                s1 = @_s_.c.CreateFragment();if ((name = Name(s1)) is var parsedName && FailOps.MλIsFail(parsedName))
                                {
                                    @_s_.c.Rollback();
                                }
                                else
                                {
                                    @_s_.c.Sync();
                                    @_s_.c.Commit();
                                    nameResult = name;
                                    if (@_s_.c.MoveNext())
                                    {
                                        if (@_s_.c.Value is { } rparCandidate && rparCandidate.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                        {
                                            MλMatched(@_s_.c.Value);
                                            rparToken = @_s_.c.Value;
                                            @_s_.c.Save();
                                            s1 = @_s_.c.CreateFragment();if (!FailOps.MλIsFail(SeqTableFactorOption(s1, out tableOptions)))
                                            {
                                                @_s_.c.Sync();
                                                @_s_.c.Commit();
                                                goto matched;
                                            }
                                            else
                                            {
                                                @_s_.c.Rollback();
                                            }
                                        }
                                        else
                                        {
                                            MλFailed(@_s_.c.Value);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MλFailed(@_s_.c.Value);
                            }
                        }
                    }
                    else
                    {
                        MλFailed(@_s_.c.Value);
                    }
                }
            }
            // Every mismatch in the error-table form ends here. The reset to the root lets the
            // base rule see the input from its start.
            @_s_.c.Reset(root);
            goto tryBase;
            matched:
            ;
            @_s_.c.SyncParent();
            // The keyword, the parentheses and the name are wrapped into an error-table name,
            // which becomes the factor together with its options.
            return CreateTableOrQueryFactor(CreateSfErrorTableName(errorTableToken, lparToken, nameResult, rparToken), tableOptions);
            tryBase:
            ;
            return base.TableOrQueryFactor(s);
        }
    }
}
