/*
 * Recognises a group of load-script clauses from a token fragment: a file target with an optional
 * TO, echo options, a log-table clause, a layout header, END MLOAD, QUIT, and a FIELD definition
 * with its optional NULLIF part. Each method opens a cursor over its fragment with MλAlloc and
 * tests tokens one at a time. On success it builds an AST node through a Create… factory; when a
 * required token or sub-clause is missing it returns default, which callers detect with
 * MatcherOps.MλIsFail. Sub-clauses are parsed by creating a new fragment from the current cursor
 * and calling another method here, so MLoadEchoOptions calls MLoadToFile and
 * MLoadToFileEchoOptions calls both. Consumed tokens are passed back to the caller's cursor with
 * SyncParent just before a node is returned.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {
        /// <summary>
        ///       0: ([TO] FILE ident)
        ///       1: ([TO] FILE literal)
        /// </summary>
        protected TdsMLToFile MLoadToFile(in Fragment<Token> s)
        {
            // was holds one bit per alternative, 1 for the first and 2 for the second. A set bit
            // records that the retry without the optional TO has been used, so each alternative
            // runs at most twice.
            CursorForFragment<Token>                cursor    = default;
            uint                                    was       = default;
            int                                     save      = default;
            Token                                   to        = default;
            Token                                   file      = default;
            Token                                   path      = default;
            // lto keeps the value `to` had before the optional TO test, so the retry can drop a TO
            // that was matched. It is default here because `to` is.
            Token                                   lto       = to;
            bool                                    parseRest = false;
            
            // alternative 0
            if (s.MλAlloc(ref cursor))
            {
                // save records the root position that Reset returns to if this alternative fails
                // entirely. The Save here pairs with the Restore used by the retry below.
                save = cursor.c.RootIndex;
                cursor.c.Save();
                // With no token left, TO cannot be present, so the retry bit is set at once and
                // the loop goes straight to FILE. Its MoveNext then fails too, and the alternative
                // gives up.
                if (!cursor.c.MoveNext())
                {
                    was |= 1;
                    parseRest = true;
                }
                else
                {
                    lto = to;
                    // A matched TO lets parsing continue with FILE. A mismatch leaves parseRest
                    // false, so the loop's first pass skips straight to the retry without TO.
                    if (cursor.c.Value?.MλMatch(Tokens._TO_, this, default(RObjectType)) ?? false)
                    {
                        MλMatched(cursor.c.Value);
                        to = cursor.c.Value;
                        parseRest = true;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            while (true)
            {
                // The loop runs at most twice: first after whatever the TO test consumed, then,
                // after Restore, from the saved position with TO treated as absent. Example for
                // FILE x: the first token fails as TO, the retry reads FILE and then x as an
                // identifier, and the node is built with `to` left at default.
                if (parseRest && cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value?.MλMatch(Tokens._FILE, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        file = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(cursor.c.Value);
                                path = cursor.c.Value;
                                // SyncParent hands the consumed tokens back to the caller's cursor
                                // before the node is returned; the failure paths below do not call
                                // it.
                                cursor.c.SyncParent();
                                return CreateMLToFile(to, file, path);
                            }
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                // Only the first failure triggers a retry; once bit 1 is set the alternative is
                // abandoned. Example for TO FILE 'a': the first pass fails at the literal, the
                // retry reads TO as FILE and fails, and control falls through to alternative 1.
                if ((was & 1) == 0)
                {
                    cursor.c.Restore();
                    was |= 1;
                    // Resetting `to` from lto drops a TO matched on the failed pass, so the
                    // retried node never carries it.
                    to = lto;
                    parseRest = true;
                    continue;
                }
                // Rollback and Reset(save) undo this alternative so that alternative 1 starts from
                // the same root position.
                cursor.c.Rollback();
                cursor.c.Reset(save);
                break;
            }
            
            // alternative 1
            {
                // Mirrors alternative 0 with its own locals and bit 2 of was. The path, however,
                // is a literal expression parsed by LiteralExpr rather than a single identifier
                // token.
                Token                        _to_     = default;
                Token                        _file    = default;
                TdsLiteralExpr               pathExpr = default;
                TdsLiteralExpr               pathExprResult = default;
                Token                        lto1     = _to_;
                
                parseRest = false;
                if (s.MλAlloc(ref cursor))
                {
                    save = cursor.c.RootIndex;
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        was |= 2;
                        parseRest = true;
                    }
                    else
                    {
                        lto1 = _to_;
                        if (cursor.c.Value?.MλMatch(Tokens._TO_, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(cursor.c.Value);
                            _to_ = cursor.c.Value;
                            parseRest = true;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                while (true)
                {
                    if (parseRest && cursor.c.MoveNext())
                    {
                        if (!(cursor.c.Value?.MλMatch(Tokens._FILE, this, default(RObjectType)) ?? false))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            _file = cursor.c.Value;
                            // The literal is parsed from a fragment that starts at the cursor. The
                            // Save before it is settled by Rollback on failure, or by Sync
                            // followed by Commit on success.
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            pathExpr = LiteralExpr(in fragment);
                            if (MatcherOps.MλIsFail(pathExpr))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                pathExprResult = pathExpr;
                                cursor.c.SyncParent();
                                return CreateMLToFile(_to_, _file, pathExprResult);
                            }
                        }
                    }
                    // As in alternative 0, one retry without the optional TO is allowed before the
                    // method gives up.
                    if ((was & 2) == 0)
                    {
                        cursor.c.Restore();
                        was |= 2;
                        _to_ = lto1;
                        parseRest = true;
                        continue;
                    }
                    cursor.c.Rollback();
                    cursor.c.Reset(save);
                    break;
                }
            }
            // default signals that neither alternative matched; callers test for it with
            // MatcherOps.MλIsFail.
            return default;
        }
        
        
        /// <summary>
        ///       0: ([WITH] ECHO OFF)
        ///       1: ([WITH] ECHO toFile)
        /// </summary>
        protected TdsMLEchoOptions MLoadEchoOptions(in Fragment<Token> s)
        {
            // Same two-alternative shape as MLoadToFile. WITH is optional, and bits 1 and 2 of was
            // allow one retry per alternative without it.
            CursorForFragment<Token>  cursor    = default;
            uint                      was       = default;
            int                       save      = default;
            Token                     with      = default;
            Token                     echo      = default;
            Token                     value     = default;
            Token                     lwith     = with;
            bool                      parseRest = false;
            
            // alternative 0
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    was |= 1;
                    parseRest = true;
                }
                else
                {
                    lwith = with;
                    if (cursor.c.Value?.MλMatch(Tokens._WITH, this, default(RObjectType)) ?? false)
                    {
                        MλMatched(cursor.c.Value);
                        with = cursor.c.Value;
                        parseRest = true;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                    }
                }
            }
            while (true)
            {
                if (parseRest && cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value?.MλMatch(Tokens._ECHO, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        echo = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            // Alternative 0 accepts only OFF after ECHO; any other token falls
                            // through to the retry and then to alternative 1.
                            if (cursor.c.Value?.MλMatch(Tokens._OFF, this, default(RObjectType)) ?? false)
                            {
                                MλMatched(cursor.c.Value);
                                value = cursor.c.Value;
                                cursor.c.SyncParent();
                                // Example for WITH ECHO OFF: with, echo and value hold the three
                                // tokens. For ECHO OFF, the first pass fails on WITH, the retry
                                // matches ECHO and then OFF, and `with` stays default.
                                return CreateMLEchoOptions(with, echo, value);
                            }
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                if ((was & 1) == 0)
                {
                    cursor.c.Restore();
                    was |= 1;
                    // Clears a WITH matched on the failed pass, so the retried node does not carry
                    // it.
                    with = lwith;
                    parseRest = true;
                    continue;
                }
                cursor.c.Rollback();
                cursor.c.Reset(save);
                break;
            }
            
            // alternative 1
            {
                // Replaces OFF with a nested file target. Example for ECHO TO FILE x: alternative
                // 0 fails at TO on both passes, then this alternative's retry matches ECHO and
                // MLoadToFile parses TO FILE x.
                Token                     with1        = default;
                Token                     echo1        = default;
                TdsMLToFile               toFile       = default;
                TdsMLToFile               toFileResult = default;
                Token                     lwith1       = with1;
                
                parseRest = false;
                if (s.MλAlloc(ref cursor))
                {
                    save = cursor.c.RootIndex;
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        was |= 2;
                        parseRest = true;
                    }
                    else
                    {
                        lwith1 = with1;
                        if (cursor.c.Value?.MλMatch(Tokens._WITH, this, default(RObjectType)) ?? false)
                        {
                            MλMatched(cursor.c.Value);
                            with1 = cursor.c.Value;
                            parseRest = true;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }
                }
                while (true)
                {
                    if (parseRest && cursor.c.MoveNext())
                    {
                        if (!(cursor.c.Value?.MλMatch(Tokens._ECHO, this, default(RObjectType)) ?? false))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            echo1 = cursor.c.Value;
                            cursor.c.Save();
                            Fragment<Token> fragment = cursor.c.CreateFragment();
                            // MLoadToFile receives a fragment starting after ECHO and tries both
                            // of its own alternatives. Its failure is detected with MλIsFail and
                            // rolled back here.
                            toFile = MLoadToFile(in fragment);
                            if (MatcherOps.MλIsFail(toFile))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                toFileResult = toFile;
                                cursor.c.SyncParent();
                                return CreateMLEchoOptions(with1, echo1, toFileResult);
                            }
                        }
                    }
                    if ((was & 2) == 0)
                    {
                        cursor.c.Restore();
                        was |= 2;
                        with1 = lwith1;
                        parseRest = true;
                        continue;
                    }
                    cursor.c.Rollback();
                    cursor.c.Reset(save);
                    break;
                }
            }
            // Reached only when both alternatives and both of their retries have failed.
            return default;
        }
        
        
        /// <summary>
        ///       0: (toFile [echoOptions])
        /// </summary>
        protected TdsMLToFileEchoOptions MLoadToFileEchoOptions(in Fragment<Token> s)
        {
            // Parses a required file target followed by optional echo options. Unlike the methods
            // above, it has a single alternative and no retry loop.
            CursorForFragment<Token>  cursor        = default;
            int                       save          = default;
            TdsMLToFile               mloadTo       = default;
            TdsMLToFile               mloadToResult = default;
            TdsMLEchoOptions          echo          = default;
            TdsMLEchoOptions          echoResult    = default;
            TdsMLEchoOptions          previousEcho  = echoResult;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token>           fragment = cursor.c.CreateFragment();
                mloadTo = MLoadToFile(in fragment);
                // A missing file target fails the whole clause: the cursor is rolled back, reset
                // to save, and default is returned.
                if (MatcherOps.MλIsFail(mloadTo))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(save);
                    return default;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                mloadToResult = mloadTo;
                // Two Save calls precede the optional echo attempt. The inner one is settled by
                // Rollback or Commit, and the failure path also calls Restore.
                cursor.c.Save();
                previousEcho = echoResult;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                echo = MLoadEchoOptions(in fragment);
                // Absent echo options are not an error. echoResult keeps previousEcho, which is
                // default, and the node is built with only the file target.
                if (MatcherOps.MλIsFail(echo))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    echoResult = previousEcho;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    echoResult = echo;
                }
            }
            else
            {
                cursor.c.Restore();
                echoResult = previousEcho;
            }
            cursor.c.SyncParent();
            // Example for TO FILE x WITH ECHO OFF: mloadToResult holds the node for TO FILE x and
            // echoResult the node for WITH ECHO OFF.
            return CreateMLToFileEchoOptions(mloadToResult, echoResult);
        }
        
        
        /// <summary>
        ///       0: (LOGTABLE tableName)
        /// </summary>
        protected TdsMLLogTable MLoadLogTable(in Fragment<Token> s, Token point)
        {
            // point is not read from the fragment. It is passed through to CreateCommonLogTable,
            // whose result CreateMLLogTable then wraps.
            CursorForFragment<Token>  cursor      = default;
            int                       save        = default;
            Token                     logtable    = default;
            TdsTableName              table       = default;
            TdsTableName              tableResult = default;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The first token must be LOGTABLE; there is no optional prefix and no retry.
                    if (!(cursor.c.Value?.MλMatch(Tokens._LOGTABLE, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        logtable = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token>  fragment = cursor.c.CreateFragment();
                        // The table name is delegated to TableName on a fragment after LOGTABLE.
                        // If it fails, the attempt is rolled back and the method falls through to
                        // Reset(save).
                        table = TableName(in fragment);
                        if (MatcherOps.MλIsFail(table))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            tableResult = table;
                            cursor.c.SyncParent();
                            return CreateMLLogTable(CreateCommonLogTable(point, logtable, tableResult));
                        }
                    }
                }
            }
            // Every failure path ends here, resetting the cursor to its root position before
            // returning default.
            cursor.c.Reset(save);
            return default;
        }
        
        
        /// <summary>
        ///       0: (LAYOUT [layoutName] [CONTINUEIF|INDICATORS])
        /// </summary>
        protected TdsMLLayout MLoadLayout(in Fragment<Token> s, Token point)
        {
            // LAYOUT is required, while the layout name and the CONTINUEIF or INDICATORS part are
            // both optional. Once LAYOUT matches, the method always builds a node.
            CursorForFragment<Token>              cursor             = default;
            int                                   save               = default;
            Token                                 layout             = default;
            Token                                 layoutName         = default;
            TdsContinueIfOrIndicators             continueOr         = default;
            TdsContinueIfOrIndicators             continueOrResult   = default;
            TdsContinueIfOrIndicators             previousContinueOr = continueOrResult;
            Token                                 previousLayoutName = layoutName;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                // An empty fragment, or a first token other than LAYOUT, resets to save and
                // returns default.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(save);
                    return default;
                }
                if (!(cursor.c.Value?.MλMatch(Tokens._LAYOUT, this, default(RObjectType)) ?? false))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(save);
                    return default;
                }
                MλMatched(cursor.c.Value);
                layout = cursor.c.Value;
                cursor.c.Save();
                // At end of input the name test is skipped and layoutName stays default.
                if (cursor.c.MoveNext())
                {
                    previousLayoutName = layoutName;
                    // A non-identifier here is not an error. Restore returns to the Save made
                    // after LAYOUT, layoutName reverts to default, and parsing continues with the
                    // continuation part.
                    if (cursor.c.Value?.MλMatch(Tokens._IDENT, this, default(RObjectType)) ?? false)
                    {
                        MλMatched(cursor.c.Value);
                        layoutName = cursor.c.Value;
                    }
                    else
                    {
                        MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        layoutName = previousLayoutName;
                    }
                }
                cursor.c.Save();
                previousContinueOr = continueOrResult;
                cursor.c.Save();
                Fragment<Token>  fragment = cursor.c.CreateFragment();
                continueOr = ContinueOrIndicators(in fragment);
                // A missing CONTINUEIF or INDICATORS part leaves continueOrResult at its default;
                // the node is still built.
                if (MatcherOps.MλIsFail(continueOr))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    continueOrResult = previousContinueOr;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    continueOrResult = continueOr;
                }
            }
            else
            {
                cursor.c.Restore();
                continueOrResult = previousContinueOr;
            }
            cursor.c.SyncParent();
            // Example for LAYOUT L1 followed by a continuation part: layout, layoutName and
            // continueOrResult are all set. point is forwarded unchanged alongside them.
            return CreateMLoadLayout(point, layout, layoutName, continueOrResult);
        }
        
        
        /// <summary>
        ///       0: (END MLOAD)
        /// </summary>
        protected TdsMLEndMload MLoadEndMload(in Fragment<Token> s, Token point)
        {
            // Matches the two fixed keywords END and MLOAD, in that order. point is only forwarded
            // to CreateMLEndMload.
            CursorForFragment<Token>  cursor = default;
            int                       save   = default;
            Token                     end    = default;
            Token                     mload  = default;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value?.MλMatch(Tokens._END_, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        end = cursor.c.Value;
                        // END at the end of input, or END followed by anything other than MLOAD,
                        // fails the clause.
                        if (cursor.c.MoveNext())
                        {
                            if (!(cursor.c.Value?.MλMatch(Tokens._MLOAD, this, default(RObjectType)) ?? false))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                mload = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateMLEndMload(point, end, mload);
                            }
                        }
                    }
                }
            }
            // All failure paths reset the cursor to its root position and return default.
            cursor.c.Reset(save);
            return default;
        }
        
        
        /// <summary>
        ///       0: QUIT
        /// </summary>
        protected TdsMLQuit MLoadQuit(Fragment<Token> s)
        {
            // A single QUIT token makes up the whole clause. Unlike the other methods, the
            // fragment is taken by value and no point is passed on.
            CursorForFragment<Token> cursor = default;
            int                      save   = default;
            Token                    quit   = default;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value?.MλMatch(Tokens._QUIT, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        quit = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateMLQuit(quit);
                    }
                }
            }
            // An empty fragment or a first token other than QUIT resets the cursor and returns
            // default.
            cursor.c.Reset(save);
            return default;
        }
        
        
        /// <summary>
        ///       0: (FIELD literal MLFieldStatement [(NULLIF expr)]
        ///         [FieldDrop])
        /// </summary>
        TdsMLField MLField(in Fragment<Token> s, Token point)
        {
            // FIELD, a string literal and a field statement are required, in that order. The
            // NULLIF part and the drop part are optional and are tried in that order.
            CursorForFragment<Token>             cursor         = default;
            int                                  save           = default;
            Token                                field          = default;
            Token                                literal        = default;
            Token                                literalResult  = default;
            TdsMLFieldStatement                  def            = default;
            TdsMLFieldStatement                  defResult      = default;
            TdsMLNullIfExpression                nullIf         = default;
            TdsMLNullIfExpression                nullIfResult   = default;
            TdsFieldDrop                         drop           = default;
            TdsFieldDrop                         dropResult     = default;
            TdsFieldDrop                         previousDrop   = dropResult;
            TdsMLNullIfExpression                previousNullIf = nullIfResult;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(save);
                    return default;
                }
                // As in MLoadLayout, a missing or mismatched first token resets to save and
                // returns default before any node is built.
                if (!(cursor.c.Value?.MλMatch(Tokens._FIELD, this, default(RObjectType)) ?? false))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(save);
                    return default;
                }
                MλMatched(cursor.c.Value);
                field = cursor.c.Value;
                cursor.c.Save();
                Fragment<Token>  fragment = cursor.c.CreateFragment();
                // The literal is parsed by StringLiteral on a fragment after FIELD. A failure here
                // or in MLFieldStatement resets to save and returns default, so no partly filled
                // field node is built.
                literal = StringLiteral(in fragment);
                if (MatcherOps.MλIsFail(literal))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(save);
                    return default;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                literalResult = literal;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                def = MLFieldStatement(in fragment);
                if (MatcherOps.MλIsFail(def))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(save);
                    return default;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                defResult = def;
                cursor.c.Save();
                previousNullIf = nullIfResult;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // A missing NULLIF part is not an error. nullIfResult stays default and the
                // failure path calls Rollback and Restore, and FieldDrop is then tried.
                nullIf = MLNullIfExpression(in fragment);
                if (MatcherOps.MλIsFail(nullIf))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    nullIfResult = previousNullIf;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    nullIfResult = nullIf;
                }
                cursor.c.Save();
                previousDrop = dropResult;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // FieldDrop is tried only after NULLIF, so a NULLIF written after the drop part is
                // not consumed by this method.
                drop = FieldDrop(in fragment);
                if (MatcherOps.MλIsFail(drop))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                    dropResult = previousDrop;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    dropResult = drop;
                }
            }
            else
            {
                cursor.c.Restore();
                dropResult = previousDrop;
            }
            cursor.c.SyncParent();
            // Example for FIELD 'f1', a field statement and NULLIF e: field, literalResult,
            // defResult and nullIfResult are set, and dropResult stays default.
            return CreateMLField(point, field, literalResult, defResult, nullIfResult, dropResult);
        }
        
        
        /// <summary>
        ///       0: (NULLIF expr)
        /// </summary>
        TdsMLNullIfExpression MLNullIfExpression(in Fragment<Token> s)
        {
            // NULLIF followed by a general expression parsed by Expression; both are required.
            CursorForFragment<Token>  cursor     = default;
            int                       save       = default;
            Token                     nullif     = default;
            TdsExpr                   expr       = default;
            TdsExpr                   exprResult = default;
            
            if (s.MλAlloc(ref cursor))
            {
                save = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value?.MλMatch(Tokens._NULLIF, this, default(RObjectType)) ?? false))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        nullif = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token>  fragment = cursor.c.CreateFragment();
                        expr = Expression(in fragment);
                        // If the expression fails, the attempt is rolled back and falls through to
                        // Reset(save), so NULLIF alone does not match.
                        if (MatcherOps.MλIsFail(expr))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            exprResult = expr;
                            cursor.c.SyncParent();
                            return CreateMLNullIfExpression(nullif, exprResult);
                        }
                    }
                }
            }
            // All failure paths reset the cursor to its root position; callers treat the default
            // result as an absent NULLIF part.
            cursor.c.Reset(save);
            return default;
        }
    }
}
