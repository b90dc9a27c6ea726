/*
 * Parses the table-source and option clauses of the script grammar into AST nodes. Each method is
 * a hand-rolled recursive-descent rule over a token fragment. It allocates a cursor from the
 * fragment it receives and records the root index. It matches tokens in sequence and hands
 * sub-rules a child fragment created after Save(). A sub-rule's success is kept with Sync/Commit
 * and pushed to the caller with SyncParent, while a failure is undone with Rollback or with Reset
 * to the root. Every rule returns null (or a default Choice) on failure, so callers test results
 * with MatcherOps.MλIsFail and then try their next alternative.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        /// Ordered choice between the METADATA( … ) option and the USINGEXTENSION( … ) option. Each
        /// alternative gets its own cursor allocation from s. The first alternative that matches is
        /// wrapped in a Choice and turned into a node by CreateTptMetadataOrUsingExtension, so the
        /// metadata form wins if both could match.
        /// </summary>
        protected TdsTptMetadataOrUsingExtension MetadataOrUsingExtension(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                λacqnode.c.Save();
                var fragment = λacqnode.c.CreateFragment();
                var metadata = MetadataOption(in fragment);
                if (MatcherOps.MλIsFail(metadata))
                    λacqnode.c.Rollback();
                else
                {
                    λacqnode.c.Sync();
                    λacqnode.c.Commit();
                    λacqnode.c.SyncParent();
                    return CreateTptMetadataOrUsingExtension((Choice<TdsTptMetadata, TdsTptUsingExtension>) metadata);
                }
            }

            // Returns the cursor to the recorded root so the second alternative starts from the
            // same token the first one started from, not from wherever the failed attempt stopped.
            λacqnode.c.Reset(λroot);
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                λacqnode.c.Save();
                var fragment = λacqnode.c.CreateFragment();
                var usingExtension = UsingExtensionOption(in fragment);
                if (MatcherOps.MλIsFail(usingExtension))
                    λacqnode.c.Rollback();
                else
                {
                    λacqnode.c.Sync();
                    λacqnode.c.Commit();
                    λacqnode.c.SyncParent();
                    return CreateTptMetadataOrUsingExtension((Choice<TdsTptMetadata, TdsTptUsingExtension>) usingExtension);
                }
            }

            // Neither alternative matched; resetting to the root leaves the caller's position
            // untouched, and null signals failure.
            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Matches the sequence METADATA, LPAR, SingleAccess, RPAR. Any missing or mismatched token
        /// falls through to the reset at the end.
        /// </summary>
        protected TdsTptMetadata MetadataOption(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                if (λacqnode.c.MoveNext())
                {
                    // A null token value counts as a mismatch, so an empty slot is reported
                    // through MλFailed rather than being dereferenced.
                    if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._METADATA, this, default(RObjectType)))
                        MλFailed(λacqnode.c.Value);
                    else
                    {
                        MλMatched(λacqnode.c.Value);
                        var _METADATA = λacqnode.c.Value;
                        if (λacqnode.c.MoveNext())
                        {
                            if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                                MλFailed(λacqnode.c.Value);
                            else
                            {
                                MλMatched(λacqnode.c.Value);
                                var _LPAR = λacqnode.c.Value;
                                // Marks the position before the nested rule so that Rollback can
                                // discard whatever SingleAccess consumed if it fails.
                                λacqnode.c.Save();
                                var fragment = λacqnode.c.CreateFragment();
                                var singleAccess = SingleAccess(in fragment);
                                if (MatcherOps.MλIsFail(singleAccess))
                                    λacqnode.c.Rollback();
                                else
                                {
                                    λacqnode.c.Sync();
                                    λacqnode.c.Commit();
                                    // The closing parenthesis is read only after SingleAccess has
                                    // been committed, so it is taken from the token just past the
                                    // accessed expression.
                                    if (λacqnode.c.MoveNext())
                                    {
                                        if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                                            MλFailed(λacqnode.c.Value);
                                        else
                                        {
                                            MλMatched(λacqnode.c.Value);
                                            var _RPAR = λacqnode.c.Value;
                                            // Only a complete match propagates the advanced
                                            // position to the caller's fragment; partial matches
                                            // never reach SyncParent.
                                            λacqnode.c.SyncParent();
                                            return CreateTptMetadataOption(_METADATA, _LPAR, singleAccess, _RPAR);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Shared exit for every failed step above: the cursor goes back to its root, so a
            // failed METADATA clause consumes no input from the caller's view.
            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Same shape as MetadataOption, but the keyword is USINGEXTENSION and the parenthesised
        /// argument is parsed by LiteralExpr instead of SingleAccess.
        /// </summary>
        protected TdsTptUsingExtension UsingExtensionOption(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                if (λacqnode.c.MoveNext())
                {
                    if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._USINGEXTENSION, this, default(RObjectType)))
                        MλFailed(λacqnode.c.Value);
                    else
                    {
                        MλMatched(λacqnode.c.Value);
                        var _USINGEXTENSION = λacqnode.c.Value;
                        if (λacqnode.c.MoveNext())
                        {
                            if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                                MλFailed(λacqnode.c.Value);
                            else
                            {
                                MλMatched(λacqnode.c.Value);
                                var _LPAR = λacqnode.c.Value;
                                λacqnode.c.Save();
                                var fragment = λacqnode.c.CreateFragment();
                                var literal = LiteralExpr(in fragment);
                                if (MatcherOps.MλIsFail(literal))
                                    λacqnode.c.Rollback();
                                else
                                {
                                    λacqnode.c.Sync();
                                    λacqnode.c.Commit();
                                    if (λacqnode.c.MoveNext())
                                    {
                                        if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                                            MλFailed(λacqnode.c.Value);
                                        else
                                        {
                                            MλMatched(λacqnode.c.Value);
                                            var _RPAR = λacqnode.c.Value;
                                            λacqnode.c.SyncParent();
                                            // The keyword and both parentheses are passed with the
                                            // literal, so the created node can keep the original
                                            // tokens.
                                            return CreateTptUsingextensionOption(_USINGEXTENSION, _LPAR, literal, _RPAR);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Matches FROM_ followed by either a table form or a select form, as decided by
        /// TableOrSelect.
        /// </summary>
        protected TdsTptFromTableOrSelect FromTableOrSelect(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                if (λacqnode.c.MoveNext())
                {
                    if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType)))
                        MλFailed(λacqnode.c.Value);
                    else
                    {
                        MλMatched(λacqnode.c.Value);
                        var _FROM_ = λacqnode.c.Value;
                        λacqnode.c.Save();
                        var fragment = λacqnode.c.CreateFragment();
                        var tableOrSelect = TableOrSelect(in fragment);
                        if (MatcherOps.MλIsFail(tableOrSelect))
                            λacqnode.c.Rollback();
                        else
                        {
                            λacqnode.c.Sync();
                            λacqnode.c.Commit();
                            // TableOrSelect yields a default Choice with both values null when
                            // neither form matches. This check turns that case into a failure, so
                            // FROM_ alone never produces a node.
                            if (tableOrSelect.Value1 is not null || tableOrSelect.Value2 is not null)
                            {
                                λacqnode.c.SyncParent();
                                return CreateTptFromTableOrSelect(_FROM_, tableOrSelect);
                            }
                        }
                    }
                }
            }

            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Ordered choice that tries FromTable first and falls back to FromSelect. The result is a
        /// Choice holding whichever one matched.
        /// </summary>
        protected Choice<TdsTptFromTable, TdsTptFromSelect> TableOrSelect(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                λacqnode.c.Save();
                var fragment = λacqnode.c.CreateFragment();
                var fromTable = FromTable(in fragment);
                if (MatcherOps.MλIsFail(fromTable))
                    λacqnode.c.Rollback();
                else
                {
                    λacqnode.c.Sync();
                    λacqnode.c.Commit();
                    λacqnode.c.SyncParent();
                    // The matched FromTable node is converted into the Choice; the FromSelect slot
                    // stays empty.
                    return (Choice<TdsTptFromTable, TdsTptFromSelect>) fromTable;
                }
            }

            // Rewinds to the root so FromSelect sees the same starting token that FromTable saw.
            λacqnode.c.Reset(λroot);
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                λacqnode.c.Save();
                var fragment = λacqnode.c.CreateFragment();
                var fromSelect = FromSelect(in fragment);
                if (MatcherOps.MλIsFail(fromSelect))
                    λacqnode.c.Rollback();
                else
                {
                    λacqnode.c.Sync();
                    λacqnode.c.Commit();
                    λacqnode.c.SyncParent();
                    return (Choice<TdsTptFromTable, TdsTptFromSelect>) fromSelect;
                }
            }

            λacqnode.c.Reset(λroot);
            // The default Choice is the failure value here; FromTableOrSelect detects it by
            // checking that both values are null.
            return default(Choice<TdsTptFromTable, TdsTptFromSelect>);
        }

        /// <summary>
        /// Matches TABLE, an optional DELIMITED token, and then a LiteralExpr. If the literal fails
        /// after DELIMITED was taken, the rule backtracks once and retries the literal from the
        /// token right after TABLE, with DELIMITED treated as absent.
        /// </summary>
        protected TdsTptFromTable FromTable(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            // Bit 0x1 records that the variant without DELIMITED has been tried (or that it is the
            // only variant left), so the retry loop runs at most twice.
            var λtime = 0u;
            var λroot = 0;
            Token _TABLE = null;
            Token _DELIMITED = null;
            // Holds the pre-attempt value of _DELIMITED, which is null here, so a backtrack can
            // clear a DELIMITED that was matched but then abandoned.
            var delimitedBackup = _DELIMITED;
            var retry = false;

            if (!s.MλAlloc(ref λacqnode))
            {
                retry = true;
            }
            else
            {
                λroot = λacqnode.c.RootIndex;
                if (!λacqnode.c.MoveNext())
                {
                    λacqnode.c.Reset(λroot);
                    return null;
                }

                if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType)))
                {
                    MλFailed(λacqnode.c.Value);
                    λacqnode.c.Reset(λroot);
                    return null;
                }

                MλMatched(λacqnode.c.Value);
                _TABLE = λacqnode.c.Value;
                // Saves the position just after TABLE; Restore in the loop returns to this point
                // when the optional DELIMITED is dropped.
                λacqnode.c.Save();
                if (!λacqnode.c.MoveNext())
                {
                    // No token follows TABLE, so there is no optional token to back out of.
                    // Setting the bit makes the loop stop after its single attempt.
                    λtime |= 0x1u;
                }
                else
                {
                    // Clears the bit because a token exists and a second, DELIMITED-less attempt
                    // may still be needed.
                    λtime &= 0xFFFFFFFEu;
                    delimitedBackup = _DELIMITED;
                    if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._DELIMITED, this, default(RObjectType)))
                    {
                        MλFailed(λacqnode.c.Value);
                        // The next token is not DELIMITED, so trying the literal after it would be
                        // wrong. Setting retry skips the first loop attempt and goes straight to
                        // Restore, which re-reads that token as the start of the literal.
                        retry = true;
                    }
                    else
                    {
                        MλMatched(λacqnode.c.Value);
                        _DELIMITED = λacqnode.c.Value;
                    }
                }
            }

            // Example with tokens TABLE DELIMITED X: the literal is tried on X. If that fails,
            // Rollback runs, the bit is still clear, Restore returns to DELIMITED, the bit is set,
            // and _DELIMITED is reset; the second pass then tries DELIMITED itself as the literal.
            // After a second failure the bit causes a break.
            while (true)
            {
                if (!retry)
                {
                    λacqnode.c.Save();
                    var fragment = λacqnode.c.CreateFragment();
                    var literal = LiteralExpr(in fragment);
                    if (!MatcherOps.MλIsFail(literal))
                    {
                        λacqnode.c.Sync();
                        λacqnode.c.Commit();
                        λacqnode.c.SyncParent();
                        return CreateTptFromTable(_TABLE, _DELIMITED, literal);
                    }

                    λacqnode.c.Rollback();
                }

                retry = false;
                // The bit being set means the DELIMITED-less variant has already run, so there is
                // nothing left to try.
                if ((λtime & 0x1u) != 0u)
                    break;
                λacqnode.c.Restore();
                λtime |= 0x1u;
                _DELIMITED = delimitedBackup;
            }

            // Both variants failed: the last save is discarded and the cursor returns to its root
            // before null is returned.
            λacqnode.c.Rollback();
            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Mirrors FromTable with SELECT as the leading keyword and OfOperatorOrSelect as the body.
        /// It follows the same single backtrack that drops an optional DELIMITED when the body
        /// fails after it.
        /// </summary>
        protected TdsTptFromSelect FromSelect(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λtime = 0u;
            var λroot = 0;
            Token _SELECT = null;
            Token _DELIMITED = null;
            var delimitedBackup = _DELIMITED;
            var retry = false;

            if (!s.MλAlloc(ref λacqnode))
            {
                retry = true;
            }
            else
            {
                λroot = λacqnode.c.RootIndex;
                if (!λacqnode.c.MoveNext())
                {
                    λacqnode.c.Reset(λroot);
                    return null;
                }

                if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._SELECT, this, default(RObjectType)))
                {
                    MλFailed(λacqnode.c.Value);
                    λacqnode.c.Reset(λroot);
                    return null;
                }

                MλMatched(λacqnode.c.Value);
                _SELECT = λacqnode.c.Value;
                λacqnode.c.Save();
                // As in FromTable, running out of tokens after SELECT sets the bit, so only one
                // body attempt is made.
                if (!λacqnode.c.MoveNext())
                {
                    λtime |= 0x1u;
                }
                else
                {
                    λtime &= 0xFFFFFFFEu;
                    delimitedBackup = _DELIMITED;
                    if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._DELIMITED, this, default(RObjectType)))
                    {
                        MλFailed(λacqnode.c.Value);
                        retry = true;
                    }
                    else
                    {
                        MλMatched(λacqnode.c.Value);
                        _DELIMITED = λacqnode.c.Value;
                    }
                }
            }

            while (true)
            {
                if (!retry)
                {
                    λacqnode.c.Save();
                    var fragment = λacqnode.c.CreateFragment();
                    var ofOperatorOrSelect = OfOperatorOrSelect(in fragment);
                    if (!MatcherOps.MλIsFail(ofOperatorOrSelect))
                    {
                        λacqnode.c.Sync();
                        λacqnode.c.Commit();
                        λacqnode.c.SyncParent();
                        return CreateTptFromSelect(_SELECT, _DELIMITED, ofOperatorOrSelect);
                    }

                    λacqnode.c.Rollback();
                }

                retry = false;
                // The second pass has already run without DELIMITED, so the loop ends and the rule
                // fails.
                if ((λtime & 0x1u) != 0u)
                    break;
                λacqnode.c.Restore();
                λtime |= 0x1u;
                _DELIMITED = delimitedBackup;
            }

            λacqnode.c.Rollback();
            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Ordered choice: an OF OPERATOR form is tried first, and a SQL statement parsed by
        /// SqlStat is the fallback. Both results are returned as IScriptTopLevelElement.
        /// </summary>
        protected IScriptTopLevelElement OfOperatorOrSelect(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                λacqnode.c.Save();
                var fragment = λacqnode.c.CreateFragment();
                var ofOperator = OfOperator(in fragment);
                if (MatcherOps.MλIsFail(ofOperator))
                    λacqnode.c.Rollback();
                else
                {
                    λacqnode.c.Sync();
                    λacqnode.c.Commit();
                    λacqnode.c.SyncParent();
                    return ofOperator;
                }
            }

            λacqnode.c.Reset(λroot);
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                // SqlStat receives the cursor by reference and advances it directly. There is no
                // child fragment, Save or Commit around this call, so on success only SyncParent
                // is needed to publish the new position.
                IScriptTopLevelElement statement = SqlStat(ref λacqnode.c);
                if (!MatcherOps.MλIsFail(statement))
                {
                    λacqnode.c.SyncParent();
                    return statement;
                }
            }

            // Reached when both alternatives failed or a cursor could not be allocated; the reset
            // keeps the caller's position unchanged.
            λacqnode.c.Reset(λroot);
            return null;
        }

        /// <summary>
        /// Matches OF, OPERATOR and then a SingleAccess target. Unlike the option rules, there are
        /// no parentheses, so the rule ends as soon as SingleAccess succeeds.
        /// </summary>
        protected TdsTptOfOperator OfOperator(in Fragment<Token> s)
        {
            var λacqnode = default(CursorForFragment<Token>);
            var λroot = 0;
            if (s.MλAlloc(ref λacqnode))
            {
                λroot = λacqnode.c.RootIndex;
                if (λacqnode.c.MoveNext())
                {
                    if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType)))
                        MλFailed(λacqnode.c.Value);
                    else
                    {
                        MλMatched(λacqnode.c.Value);
                        var _OF = λacqnode.c.Value;
                        if (λacqnode.c.MoveNext())
                        {
                            if (λacqnode.c.Value is null || !λacqnode.c.Value.MλMatch<RObjectType>(Tokens._OPERATOR, this, default(RObjectType)))
                                MλFailed(λacqnode.c.Value);
                            else
                            {
                                MλMatched(λacqnode.c.Value);
                                var _OPERATOR = λacqnode.c.Value;
                                λacqnode.c.Save();
                                var fragment = λacqnode.c.CreateFragment();
                                var singleAccess = SingleAccess(in fragment);
                                if (MatcherOps.MλIsFail(singleAccess))
                                    λacqnode.c.Rollback();
                                else
                                {
                                    λacqnode.c.Sync();
                                    λacqnode.c.Commit();
                                    λacqnode.c.SyncParent();
                                    return CreateTptOfOperator(_OF, _OPERATOR, singleAccess);
                                }
                            }
                        }
                    }
                }
            }

            // Any failed keyword or target lands here, returning the cursor to its root so that
            // OfOperatorOrSelect can try SqlStat from the same token.
            λacqnode.c.Reset(λroot);
            return null;
        }
    }
}
