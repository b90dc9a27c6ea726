/*
 * Recursive-descent rules parse the script-level CONTINUE, SET, SPOOL and SHOW commands from a
 * token fragment into AST nodes built by the Create* factories. Every rule allocates a cursor over
 * its fragment with MλAlloc, and records its start as root. It hands sub-rules a child fragment
 * bracketed by Save, then either Sync and Commit on success or Rollback on failure. A successful
 * rule ends with SyncParent. A failed one ends with Reset(root) and returns null, which
 * FailOps.MλIsFail treats as a miss. Token tests all go through MatchScriptToken, so every match
 * or failure is reported back to the matcher.
 */
#pragma warning disable CS0219
#pragma warning disable CS1591

using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Script.Ast;
using SnowFlake.Common.Script.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.Ora.Script.Parser
{
    public partial class ScriptParser
    {
        /// <summary>
        /// Token kind passed to MatchScriptToken only by the fallback branch of SpoolFileName,
        /// where it accepts one token as a file name.
        /// </summary>
        private const int AnyWithSemicolonKind = 20006;

        /// <summary>
        /// Succeeds only for a non-null token whose MλMatch accepts kind. It reports the token to
        /// MλMatched on success or to MλFailed on failure, so every token test in this class must
        /// go through here to be recorded.
        /// </summary>
        private bool MatchScriptToken(Token token, int kind)
        {
            bool matched = token != null && token.MλMatch(kind, this, default(RObjectType));
            if (matched)
            {
                MλMatched(token);
            }
            else
            {
                MλFailed(token);
            }
            return matched;
        }

        /// <summary>
        /// Parses CONTINUE with an optional COMMIT, ROLLBACK or NONE word and returns null if the
        /// first token is not CONTINUE. With no token or an unrecognised word after CONTINUE, the
        /// cursor goes back to the saved point and the clause is built with a null option.
        /// </summary>
        protected OrasContinueClause ContinueClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token continueToken = null;
            Token option = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (!c.c.MoveNext() || !MatchScriptToken(c.c.Value, Tokens._CONTINUE))
                {
                    c.c.Reset(root);
                    return null;
                }
                continueToken = c.c.Value;
                // Saves the position just after CONTINUE, so Restore can give back the token
                // looked at as an option when it does not match.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    c.c.Restore();
                    c.c.SyncParent();
                    return CreateContinueClause(continueToken, option);
                }
                if (MatchScriptToken(c.c.Value, Tokens._COMMIT))
                {
                    option = c.c.Value;
                    c.c.SyncParent();
                    return CreateContinueClause(continueToken, option);
                }
            }
            else
            {
                c.c.Restore();
            }
            // COMMIT was tested inside the block; this second test covers the remaining two option
            // words.
            if (MatchScriptToken(c.c.Value, Tokens._ROLLBACK) || MatchScriptToken(c.c.Value, Tokens._NONE))
            {
                option = c.c.Value;
            }
            else
            {
                c.c.Restore();
            }
            c.c.SyncParent();
            return CreateContinueClause(continueToken, option);
        }
        /// <summary>
        /// Parses SET followed by one or more variable arguments. For example, "SET A B C D" gives
        /// two arguments, A=B and C=D. A SET with no argument after it fails and rewinds to root.
        /// </summary>
        protected IOrasScriptTopLevelCommand SetStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token setToken = null;
            IList<OrasSetArgument> arguments = null;
            int count = 0;
            bool anyArgument = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext() && MatchScriptToken(c.c.Value, Tokens._SET))
                {
                    setToken = c.c.Value;
                    // count follows the list size after each binding, and the final count is
                    // passed to MatcherOps.SetLength before the node is built.
                    count = arguments == null ? 0 : arguments.Count;
                    // Loops until SetVariables fails. The failed attempt is rolled back, so the
                    // token that stopped it, such as a semicolon, stays for the caller.
                    while (true)
                    {
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        OrasSetArgument argument = SetVariables(in fragment);
                        if (FailOps.MλIsFail(argument))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref arguments, argument);
                        anyArgument = true;
                        count = arguments == null ? 0 : arguments.Count;
                    }
                    if (anyArgument)
                    {
                        MatcherOps.SetLength(arguments, count);
                        c.c.SyncParent();
                        return CreateSet(setToken, arguments);
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Reads one name word and an optional value word, for example "ECHO ON" gives name ECHO
        /// and value ON. When only the name is present, as in the trailing C of "SET A B C", the
        /// value is null and the second attempt is rolled back. When the name word fails, the rule
        /// returns null.
        /// </summary>
        protected OrasSetArgument SetVariables(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token name = null;
            Token value = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                Token word = SetVariableWord(in fragment);
                if (FailOps.MλIsFail(word))
                {
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                name = word;
                // The second Save is consumed by the Commit or Rollback of the value attempt. The
                // first one is left for the Restore below when no value follows.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                word = SetVariableWord(in fragment);
                if (!FailOps.MλIsFail(word))
                {
                    c.c.Sync();
                    c.c.Commit();
                    value = word;
                    c.c.SyncParent();
                    return CreateSetCompound(CreateLiteralExpr(name), value);
                }
                c.c.Rollback();
            }
            c.c.Restore();
            c.c.SyncParent();
            return CreateSetCompound(CreateLiteralExpr(name), value);
        }
        /// <summary>
        /// Accepts any single token whose VSpacing is zero and that is not a semicolon or slash.
        /// Those two kinds therefore end a SET argument list.
        /// </summary>
        protected Token SetVariableWord(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext() && c.c.Value != null && c.c.Value.VSpacing == 0 && c.c.Value.kind != Tokens._SEMICOLON && c.c.Value.kind != Tokens._SLASH)
                {
                    Token word = c.c.Value;
                    c.c.SyncParent();
                    return word;
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses SPOOL or its short form SPO, then an optional file name, then an optional mode
        /// keyword. The node is built even when both are absent, so a bare SPOOL succeeds. Only a
        /// missing or non-SPOOL first token makes the rule return null.
        /// </summary>
        protected IOrasScriptTopLevelCommand SpoolStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token spoolToken = null;
            OrasLiteralExpr fileName = null;
            OrasSpoolKeyword keyword = null;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }
                c.c.Save();
                if (!MatchScriptToken(c.c.Value, Tokens._SPOOL) && !MatchScriptToken(c.c.Value, Tokens._SPO))
                {
                    c.c.Rollback();
                    c.c.Reset(root);
                    return null;
                }
                spoolToken = c.c.Value;
                // Two saves, as in SetVariables: one is closed by the file-name attempt, and the
                // other lets the cursor go back if that attempt fails.
                c.c.Save();
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                // The file name is tried before the keyword. A token accepted here as a file name
                // is therefore no longer available to SpoolKeyword.
                OrasLiteralExpr name = SpoolFileName(in fragment);
                if (FailOps.MλIsFail(name))
                {
                    c.c.Rollback();
                    c.c.Restore();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    fileName = name;
                }
                // Same pairing for the keyword attempt. On failure the Rollback and the Restore
                // below leave the cursor after the file name, or after SPOOL if there was none.
                c.c.Save();
                c.c.Save();
                fragment = c.c.CreateFragment();
                OrasSpoolKeyword spoolKeyword = SpoolKeyword(in fragment);
                if (!FailOps.MλIsFail(spoolKeyword))
                {
                    c.c.Sync();
                    c.c.Commit();
                    keyword = spoolKeyword;
                    c.c.SyncParent();
                    return CreateSpool(spoolToken, fileName, keyword);
                }
                c.c.Rollback();
            }
            c.c.Restore();
            c.c.SyncParent();
            return CreateSpool(spoolToken, fileName, keyword);
        }
        /// <summary>
        /// Tries a full LiteralExpr first. If that fails, it resets and accepts any one token of
        /// kind AnyWithSemicolonKind, wrapped as a literal. It is virtual so a subclass can change
        /// what counts as a spool file name.
        /// </summary>
        protected virtual OrasLiteralExpr SpoolFileName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                OrasLiteralExpr literal = LiteralExpr(in fragment);
                if (FailOps.MλIsFail(literal))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return literal;
                }
            }
            c.c.Reset(root);

            // Second alternative. The cursor is allocated afresh from s because Reset(root) above
            // returned it to the fragment start.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext() && MatchScriptToken(c.c.Value, AnyWithSemicolonKind))
                {
                    Token nameToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateLiteralExpr(nameToken);
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Accepts one mode word: APP is tested first, then APPEND, CRE, CREATE, REP, REPLACE, OFF
        /// and OUT. The first match becomes the keyword node. Any other token rolls back and gives
        /// null.
        /// </summary>
        protected virtual OrasSpoolKeyword SpoolKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token keywordToken;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    c.c.Reset(root);
                    return null;
                }
                c.c.Save();
                if (MatchScriptToken(c.c.Value, Tokens._APP))
                {
                    keywordToken = c.c.Value;
                    c.c.SyncParent();
                    return CreateSpoolKeyword(keywordToken);
                }
            }
            else
            {
                c.c.Restore();
            }
            // Reached either when APP did not match or when allocation failed, and it tests the
            // same current token against the remaining words.
            if (MatchScriptToken(c.c.Value, Tokens._APPEND)
                || MatchScriptToken(c.c.Value, Tokens._CRE)
                || MatchScriptToken(c.c.Value, Tokens._CREATE)
                || MatchScriptToken(c.c.Value, Tokens._REP)
                || MatchScriptToken(c.c.Value, Tokens._REPLACE)
                || MatchScriptToken(c.c.Value, Tokens._OFF)
                || MatchScriptToken(c.c.Value, Tokens._OUT))
            {
                keywordToken = c.c.Value;
                c.c.SyncParent();
                return CreateSpoolKeyword(keywordToken);
            }
            c.c.Rollback();
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Parses SHOW followed by one or more options and fails with a reset to root when no
        /// option follows. It collects options in the same way SetStatement collects arguments.
        /// </summary>
        protected IOrasScriptTopLevelCommand ShowStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token showToken = null;
            IList<OrasShowOption> options = null;
            int count = 0;
            bool anyOption = false;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                if (c.c.MoveNext() && MatchScriptToken(c.c.Value, Tokens._SHOW))
                {
                    showToken = c.c.Value;
                    count = options == null ? 0 : options.Count;
                    // Each iteration tries one ShowOption inside its own Save. The first failure
                    // is rolled back and ends the list.
                    while (true)
                    {
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        OrasShowOption option = ShowOption(in fragment);
                        if (FailOps.MλIsFail(option))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref options, option);
                        anyOption = true;
                        count = options == null ? 0 : options.Count;
                    }
                    if (anyOption)
                    {
                        MatcherOps.SetLength(options, count);
                        c.c.SyncParent();
                        return CreateShow(showToken, options);
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Ordered choice among four option forms: single, error, parameter, then recyclebin. The
        /// first that succeeds is returned, so an earlier form that accepts a prefix of the input
        /// hides the later forms for that input. Returns null only after all four fail.
        /// </summary>
        protected OrasShowOption ShowOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OrasShowOption option = ShowSingleOption(in fragment);
                if (FailOps.MλIsFail(option))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return option;
                }
            }
            // Rewinds to the fragment start so the next alternative parses from the same token as
            // the one that failed.
            c.c.Reset(root);

            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OrasShowOption option = ShowErrorOption(in fragment);
                if (FailOps.MλIsFail(option))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return option;
                }
            }
            c.c.Reset(root);

            // Third alternative, reached only after the single and error forms both failed.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OrasShowOption option = ShowParameterOption(in fragment);
                if (FailOps.MλIsFail(option))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return option;
                }
            }
            c.c.Reset(root);

            // Last alternative. If it fails too, the cursor is reset and null tells ShowStatement
            // to stop its loop.
            if (s.MλAlloc(ref c))
            {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                OrasShowOption option = ShowRecyclebinOption(in fragment);
                if (FailOps.MλIsFail(option))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return option;
                }
            }
            c.c.Reset(root);
            return null;
        }
    }
}
