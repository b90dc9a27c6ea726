/*
 * Parses a family of script command forms from a token fragment into AST nodes: a session count
 * given as an integer or a star, wrappers around the CommonTenacity and CommonSleep rules,
 * keywords followed by a literal, an amp-check keyword with a qualifier, three exit and three
 * message keyword variants, a text clause, and two notify forms. Each rule allocates a cursor over
 * its fragment, records the root index, and tests tokens in order, reporting each token test
 * through MλMatched or MλFailed. Nested rules get a fragment created from the current cursor, and
 * their results are checked with MatcherOps.MλIsFail. A successful rule calls SyncParent and then
 * a Create factory, while every failure path resets the cursor to the root index and returns null.
 */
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
        /// Accepts a single token that is either an integer constant or a star and wraps that token
        /// in a session-minimum node. For example, the input `*` fails the INTCON test, passes the
        /// STAR test, and that star token becomes the node's value.
        /// </summary>
        protected TdsMLSessionsMin MLSessionsMin(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token token;
            bool matched = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment cannot hold either alternative, so the rule gives up at once
                // instead of testing a null current token.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // The save is taken before the first alternative so that the Rollback below can
                // undo the attempt if neither token kind matches.
                cursor.c.Save();
                token = cursor.c.Value;
                matched = token != null && token.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType));
                if (matched)
                    MλMatched(token);
                else
                    MλFailed(token);
            }
            else
                cursor.c.Restore();
            // The second alternative tests the same current token, because the cursor is not
            // advanced after the INTCON test fails.
            if (!matched)
            {
                token = cursor.c.Value;
                matched = token != null && token.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType));
                if (matched)
                    MλMatched(token);
                else
                    MλFailed(token);
            }
            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            // The matched token is whichever alternative succeeded, so the created node does not
            // record whether it was a number or a star.
            Token _sessions = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateMLoadSessionsMin(_sessions);
        }
        /// <summary>
        /// Succeeds only when CommonTenacity succeeds on the remaining input, and passes that
        /// result unchanged into the node.
        /// </summary>
        protected TdsMLTenacity MLTenacity(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                // The nested rule runs on its own fragment, so its token consumption reaches this
                // cursor only through the Sync call on success.
                var fragment = cursor.c.CreateFragment();
                TdsCommonTenacity _cTenacity = CommonTenacity(in fragment);
                // On failure only Rollback is called here, and control falls through to the Reset
                // and null return shared with the failed-allocation case.
                if (MatcherOps.MλIsFail(_cTenacity))
                    cursor.c.Rollback();
                else
                {
                    // Sync, Commit and SyncParent run in this order so that the nested rule's
                    // progress is taken into this cursor before it is passed up to the caller's
                    // cursor.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateMLTenacity(_cTenacity);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Follows the same delegation pattern as MLTenacity, but uses CommonSleep as the inner
        /// rule.
        /// </summary>
        protected TdsMLSleep MLSleep(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                TdsCommonSleep _cSleep = CommonSleep(in fragment);
                if (MatcherOps.MλIsFail(_cSleep))
                    cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateMLSleep(_cSleep);
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the TABLEWAIT keyword followed by a literal expression and keeps both the
        /// keyword token and the literal in the node.
        /// </summary>
        protected TdsMLTableWait MLTableWait(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token token = cursor.c.Value;
                    // A null token, which is reached when the cursor holds no value, is treated as
                    // a mismatch and reported through MλFailed with that null.
                    if (token == null || !token.MλMatch<RObjectType>(Tokens._TABLEWAIT, this, default(RObjectType)))
                        MλFailed(token);
                    else
                    {
                        MλMatched(token);
                        Token _TableWait = cursor.c.Value;
                        cursor.c.Save();
                        // The save is taken after the keyword has been consumed, so a failed
                        // literal rolls back only the literal attempt, and the Reset below then
                        // discards the keyword as well.
                        var fragment = cursor.c.CreateFragment();
                        TdsLiteralExpr _lit = LiteralExpr(in fragment);
                        if (MatcherOps.MλIsFail(_lit))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateMLTableWait(_TableWait, _lit);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches the AMPCHECK keyword followed by exactly one qualifier token, NONE, APPLY or
        /// ALL, which are tried in that order against the same token.
        /// </summary>
        protected TdsMLAmpCheck MLAmpCheck(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token token;
            Token _ampCheck = null;
            bool matched = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                token = cursor.c.Value;
                // A mismatch on the keyword returns at once, so none of the qualifier alternatives
                // are tried against the wrong token.
                if (token == null || !token.MλMatch<RObjectType>(Tokens._AMPCHECK, this, default(RObjectType)))
                {
                    MλFailed(token);
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(token);
                _ampCheck = cursor.c.Value;
                // A keyword at the very end of the fragment fails here without reporting any
                // qualifier test.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // This save marks the position of the qualifier token and is undone by the
                // Rollback if all three qualifiers fail.
                cursor.c.Save();
                token = cursor.c.Value;
                matched = token != null && token.MλMatch<RObjectType>(Tokens._NONE, this, default(RObjectType));
                if (matched)
                    MλMatched(token);
                else
                    MλFailed(token);
            }
            else
                cursor.c.Restore();
            // Re-reads the current token instead of reusing the earlier variable, which for input
            // AMPCHECK ALL means the NONE test fails, the APPLY test fails, and the ALL test then
            // matches that same token.
            if (!matched)
            {
                token = cursor.c.Value;
                matched = token != null && token.MλMatch<RObjectType>(Tokens._APPLY, this, default(RObjectType));
                if (matched)
                    MλMatched(token);
                else
                    MλFailed(token);
            }
            if (!matched)
            {
                token = cursor.c.Value;
                matched = token != null && token.MλMatch<RObjectType>(Tokens._ALL, this, default(RObjectType));
                if (matched)
                    MλMatched(token);
                else
                    MλFailed(token);
            }
            // Reaching this point means that every qualifier was rejected, and each rejection has
            // already been reported through MλFailed.
            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            Token _qualifier = cursor.c.Value;
            cursor.c.SyncParent();
            return CreateMLAmpCheck(_ampCheck, _qualifier);
        }
        /// <summary>
        /// Has the same structure as MLTableWait, but requires the DATAENCRYPTION keyword before
        /// the literal expression.
        /// </summary>
        protected TdsMLDataEncryption MLDataEncryption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token token = cursor.c.Value;
                    if (token == null || !token.MλMatch<RObjectType>(Tokens._DATAENCRYPTION, this, default(RObjectType)))
                        MλFailed(token);
                    else
                    {
                        MλMatched(token);
                        Token _dataEncryption = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        TdsLiteralExpr _lit = LiteralExpr(in fragment);
                        if (MatcherOps.MλIsFail(_lit))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateMLDataEncryption(_dataEncryption, _lit);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches one of the EXIT, EXIT64 or EXITEON keywords, then a required identifier, then an
        /// optional text clause, and builds a node whose message part is null when the text clause
        /// is absent.
        /// </summary>
        protected TdsMLExit MLExit(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token _exitToken = null;
            Token _codeOrIdentifier = null;
            TdsMLText _customMessage = null;
            // The allocation result is checked first here, so a failed allocation never reaches
            // the keyword loop.
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            rootIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Save();
            // Each pass tests one keyword variant against the same current token; a keyword
            // mismatch continues without Restore, because no token has been consumed at that
            // point.
            for (int alternative = 0; alternative < 3; alternative++)
            {
                Token token = cursor.c.Value;
                bool isExit = token != null && alternative switch
                {
                    0 => token.MλMatch<RObjectType>(Tokens._EXIT, this, default(RObjectType)),
                    1 => token.MλMatch<RObjectType>(Tokens._EXIT64, this, default(RObjectType)),
                    _ => token.MλMatch<RObjectType>(Tokens._EXITEON, this, default(RObjectType)),
                };
                if (!isExit)
                {
                    MλFailed(token);
                    continue;
                }
                MλMatched(token);
                _exitToken = cursor.c.Value;
                // The identifier is required, so for input EXIT64 followed by a missing or wrong
                // token, control drops to the Restore below and the EXITEON variant is tried next.
                if (cursor.c.MoveNext())
                {
                    token = cursor.c.Value;
                    if (token != null && token.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        _codeOrIdentifier = cursor.c.Value;
                        // Two saves are taken because the failure branch below undoes both of
                        // them, with one Rollback and one Restore.
                        cursor.c.Save();
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        TdsMLText _txt = MLText(in fragment);
                        // When the text clause fails, the rule still succeeds, and _customMessage
                        // stays null, so input EXIT CODE with no TEXT still yields an exit node.
                        if (MatcherOps.MλIsFail(_txt))
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            _customMessage = _txt;
                        }
                        cursor.c.SyncParent();
                        return CreateMLExit(_exitToken, _codeOrIdentifier, _customMessage);
                    }
                    MλFailed(token);
                }
                // Returns to the saved keyword position before the next variant is tried, since
                // the identifier attempt may have advanced the cursor.
                cursor.c.Restore();
            }
            // This point is reached only after all three keyword variants have failed.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Requires the TEXT keyword immediately followed by a string constant, and is also used as
        /// the optional tail of MLExit.
        /// </summary>
        protected TdsMLText MLText(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    Token token = cursor.c.Value;
                    if (token == null || !token.MλMatch<RObjectType>(Tokens._TEXT, this, default(RObjectType)))
                        MλFailed(token);
                    else
                    {
                        MλMatched(token);
                        Token _txt = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            token = cursor.c.Value;
                            // A TEXT keyword with no following token, or a following token of
                            // another kind, leads to the shared Reset and a null return.
                            if (token == null || !token.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
                                MλFailed(token);
                            else
                            {
                                MλMatched(token);
                                Token _customMessage = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateMLText(_txt, _customMessage);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Tries the MSG, MSG64 and MSGEON keywords in turn, and each one must be followed by a
        /// string constant.
        /// </summary>
        protected TdsMLMsg MLMsg(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            int alternative = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Save();
            }
            else
            {
                cursor.c.Restore();
                alternative = 1;
            }
            // A failed allocation sets the start index to 1, so the loop then begins at the MSG64
            // variant.
            for (; alternative < 3; alternative++)
            {
                Token token = cursor.c.Value;
                bool isMsg = token != null && alternative switch
                {
                    0 => token.MλMatch<RObjectType>(Tokens._MSG, this, default(RObjectType)),
                    1 => token.MλMatch<RObjectType>(Tokens._MSG64, this, default(RObjectType)),
                    _ => token.MλMatch<RObjectType>(Tokens._MSGEON, this, default(RObjectType)),
                };
                if (!isMsg)
                {
                    MλFailed(token);
                    continue;
                }
                MλMatched(token);
                Token _msg = cursor.c.Value;
                // When the keyword matches but the string is missing, Restore rewinds to the
                // keyword so that the next variant can test the same token again.
                if (cursor.c.MoveNext())
                {
                    token = cursor.c.Value;
                    if (token != null && token.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))
                    {
                        MλMatched(token);
                        Token _msgText = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateMLMsg(_msg, _msgText);
                    }
                    MλFailed(token);
                }
                cursor.c.Restore();
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Tries two forms in sequence: first NOTIFY followed by the OFF token, and then NOTIFY
        /// followed by a nested notify-mode rule. Input NOTIFY OFF is therefore taken by the first
        /// form before the mode rule is ever tried.
        /// </summary>
        protected TdsMLNotify MLNotify(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            Token token;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    token = cursor.c.Value;
                    if (token == null || !token.MλMatch<RObjectType>(Tokens._NOTIFY, this, default(RObjectType)))
                        MλFailed(token);
                    else
                    {
                        MλMatched(token);
                        Token _token = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            token = cursor.c.Value;
                            if (token == null || !token.MλMatch<RObjectType>(Tokens._OFF, this, default(RObjectType)))
                                MλFailed(token);
                            else
                            {
                                MλMatched(token);
                                Token _modeParam = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateMLNotify(_token, _modeParam);
                            }
                        }
                    }
                }
            }
            // The cursor is reset to the root index so that the second form starts again from the
            // NOTIFY token.
            cursor.c.Reset(rootIndex);

            // Allocates again on the same fragment and therefore rematches the NOTIFY keyword from
            // the start.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    token = cursor.c.Value;
                    if (token == null || !token.MλMatch<RObjectType>(Tokens._NOTIFY, this, default(RObjectType)))
                        MλFailed(token);
                    else
                    {
                        MλMatched(token);
                        Token _notify = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // The mode rule receives the tokens that follow NOTIFY, and its result,
                        // rather than a single token, becomes the second argument to
                        // CreateMLNotify.
                        TdsMLNotifyMode _notifyMLMode = MLNotifyMode(in fragment);
                        if (MatcherOps.MλIsFail(_notifyMLMode))
                            cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateMLNotify(_notify, _notifyMLMode);
                        }
                    }
                }
            }
            // Shared exit for a failed second form; because the first form was already reset at
            // the earlier Reset, the caller sees no consumed input.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
