/*
 * Parses the ACCEPT and DISPLAY statements and the clauses they use, by backtracking over token
 * fragments. These are MLIgnore, MLAcceptFile, FileOrEnvironment, MLDisplay and MLAccept. Each
 * method gets a cursor from its input fragment with MλAlloc and matches terminals with MλMatch. It
 * hands a fresh fragment to each nonterminal parser and saves cursor state first, so a failed
 * sub-parse can be rolled back. On success it commits, calls SyncParent to pass its end position
 * to the caller, and returns a node built by a Create helper. On failure it resets to its root
 * index and returns null or default. Optional TO and FROM are handled by a tag bit that allows one
 * retry from a restored state as if the word were absent.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using SnowFlake.Common.Script.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser: BaseParser<TdsSource>, IScriptParser
{

    // MLIgnore = "IGNORE" ( "THRU" LiteralExpr | LiteralExpr "THRU" LiteralExpr | LiteralExpr "THRU" | LiteralExpr ).
    protected TdsIgnore
        MLIgnore( in Fragment<Token> s)
    {
        // MLIgnore_root is recorded when an alternative allocates its cursor. Every alternative
        // ends at a Reset to it when that alternative does not return.
        CursorForFragment<Token> cursor = default;
        int MLIgnore_root = default;
        Fragment<Token> fragment;
        Token ignoreToken;
        Token thruToken;
        TdsLiteralExpr firstLiteral;
        TdsLiteralExpr lastLiteral;

        //Alternative "IGNORE" "THRU" LiteralExpr
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLIgnore_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'IGNORE' 
            if (cursor.c.MoveNext())
            {
                // A null current token gives null from the ?. call, which ?? turns into false. So
                // a missing token is handled like a mismatch and goes to MλFailed.
                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._IGNORE_, this, default) ?? false)
                {
                    // MλMatched or MλFailed is called for every terminal test in this document
                    // that has a token to compare.
                    this.MλMatched(cursor.c.Value);
                    //Store token in variable
                    ignoreToken = cursor.c.Value;
                    //Parse Terminal symbol 'THRU' 
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._THRU, this, default) ?? false)
                        {
                            this.MλMatched(cursor.c.Value);
                            //Store token in variable
                            thruToken = cursor.c.Value;
                            //Save parser state
                            cursor.c.Save();
                            //Create segment of Tokens
                            fragment = cursor.c.CreateFragment();
                            // Parse NonTerminal LiteralExpr
                            lastLiteral = LiteralExpr(in fragment);
                            // A failed LiteralExpr is undone with Rollback. Control then drops to
                            // the Reset below, so the next alternative starts again from IGNORE.
                            if (FailOps.MλIsFail(lastLiteral))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                //Synchronize parser cursors
                                cursor.c.Sync();
                                // Commit keeps the tokens the literal used. SyncParent then hands
                                // the end position back to the caller's fragment.
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                // This form has only an end bound, so the THRU node is built from
                                // the THRU token and the literal with no start literal.
                                return CreateIgnore(ignoreToken, CreateThru(thruToken, lastLiteral));
                            }
                        }
                        else
                        {
                            // A non-THRU token right after IGNORE, as in IGNORE 5, ends this
                            // alternative, and the literal forms below get the same input.
                            this.MλFailed(cursor.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        // Order matters because the first form that succeeds is returned. IGNORE x THRU y is tried
        // before IGNORE x THRU, and both before IGNORE x, so a shorter form cannot win and leave
        // THRU or the end literal unread.
        cursor.c.Reset(MLIgnore_root);

        //Alternative "IGNORE" LiteralExpr "THRU" LiteralExpr
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLIgnore_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'IGNORE' 
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._IGNORE_, this, default) ?? false)
                {
                    this.MλMatched(cursor.c.Value);
                    //Store token in variable
                    ignoreToken = cursor.c.Value;
                    //Save parser state
                    cursor.c.Save();
                    //Create segment of Tokens
                    fragment = cursor.c.CreateFragment();
                    // Parse NonTerminal LiteralExpr
                    firstLiteral = LiteralExpr(in fragment);
                    if (FailOps.MλIsFail(firstLiteral))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        //Synchronize parser cursors
                        cursor.c.Sync();
                        // Only Commit is called here, not SyncParent, because THRU and a second
                        // literal still have to be matched from this position.
                        cursor.c.Commit();
                        //Parse Terminal symbol 'THRU' 
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._THRU, this, default) ?? false)
                            {
                                this.MλMatched(cursor.c.Value);
                                //Store token in variable
                                thruToken = cursor.c.Value;
                                //Save parser state
                                cursor.c.Save();
                                //Create segment of Tokens
                                fragment = cursor.c.CreateFragment();
                                // Parse NonTerminal LiteralExpr
                                lastLiteral = LiteralExpr(in fragment);
                                if (FailOps.MλIsFail(lastLiteral))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    //Synchronize parser cursors
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    // For IGNORE 3 THRU 7 this builds the ignore node over a
                                    // CreateThruWithCharposOne node holding literal 3 and a THRU
                                    // node holding literal 7.
                                    return CreateIgnore(ignoreToken, CreateThruWithCharposOne(firstLiteral, CreateThru(thruToken, lastLiteral)));
                                }
                            }
                            else
                            {
                                // A token other than THRU after the first literal ends this form.
                                // The Reset below lets the open-ended and single-literal forms
                                // reparse the same tokens.
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        // Any failure in the two-literal form lands here, rewinding so the next form reads IGNORE
        // and its literal again.
        cursor.c.Reset(MLIgnore_root);

        //Alternative "IGNORE" LiteralExpr "THRU"
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLIgnore_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'IGNORE' 
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._IGNORE_, this, default) ?? false)
                {
                    this.MλMatched(cursor.c.Value);
                    //Store token in variable
                    ignoreToken = cursor.c.Value;
                    //Save parser state
                    cursor.c.Save();
                    //Create segment of Tokens
                    fragment = cursor.c.CreateFragment();
                    // Parse NonTerminal LiteralExpr
                    firstLiteral = LiteralExpr(in fragment);
                    if (FailOps.MλIsFail(firstLiteral))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        //Synchronize parser cursors
                        cursor.c.Sync();
                        cursor.c.Commit();
                        //Parse Terminal symbol 'THRU' 
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._THRU, this, default) ?? false)
                            {
                                this.MλMatched(cursor.c.Value);
                                //Store token in variable
                                thruToken = cursor.c.Value;
                                // Nothing follows THRU in this form, so the result is returned as
                                // soon as the THRU token is stored.
                                cursor.c.SyncParent();
                                // The THRU node gets null in place of an end literal, so IGNORE 5
                                // THRU keeps only the start literal and the THRU token.
                                return CreateIgnore(ignoreToken, CreateThruWithCharposOne(firstLiteral, CreateThru(thruToken, null)));
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                        }
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        cursor.c.Reset(MLIgnore_root);

        //Alternative "IGNORE" LiteralExpr
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLIgnore_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'IGNORE' 
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._IGNORE_, this, default) ?? false)
                {
                    this.MλMatched(cursor.c.Value);
                    //Store token in variable
                    ignoreToken = cursor.c.Value;
                    //Save parser state
                    cursor.c.Save();
                    //Create segment of Tokens
                    fragment = cursor.c.CreateFragment();
                    // Parse NonTerminal LiteralExpr
                    firstLiteral = LiteralExpr(in fragment);
                    if (FailOps.MλIsFail(firstLiteral))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        //Synchronize parser cursors
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        // Null is passed where the THRU node would go, so IGNORE 5 yields an
                        // ignore node with the start literal alone.
                        return CreateIgnore(ignoreToken, CreateThruWithCharposOne(firstLiteral, null));
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
        }
        cursor.c.Reset(MLIgnore_root);
        // Null reports that none of the four forms matched. MLAcceptFile then builds its node
        // without an ignore clause.
        return null;
    }

    // MLDisplay = "DISPLAY" STRINGCON [ "TO" ] "FILE" FilePath.
    const int MLDisplay_tag00 = 1;   // [ "TO" ]

    /// <summary>
    /// Parses DISPLAY STRINGCON [TO] FILE FilePath. point is passed unchanged to CreateMLDisplay,
    /// and null is returned when a required part fails.
    /// </summary>
    protected TdsMLDisplay
        MLDisplay( in Fragment<Token> s, Token point)
    {

        CursorForFragment<Token> cursor = default;
        //Declare some variables for storing info in action
        Token displayToken = null;
        Token textToken = null;
        Token toToken = null;
        Token fileToken = null;
        // savedTo is taken while toToken is still null. Restoring from it on the retry builds the
        // node with a null TO token.
        Token savedTo = toToken;
        uint MLDisplay_tags = default;
        int MLDisplay_root = default;
        // skipFile is set true when the token after the string is neither TO nor the end of input.
        // The loop's first pass then skips the FILE test and goes straight to the retry without
        // TO.
        bool skipFile = true;
        //Check if previously parsed or ignore this state
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLDisplay_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'DISPLAY' 
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(MLDisplay_root);
                return null;
            }
            if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._DISPLAY, this, default) ?? false))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(MLDisplay_root);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            //Store token in variable
            displayToken = cursor.c.Value;
            //Parse Terminal symbol 'STRINGCON' 
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(MLDisplay_root);
                return null;
            }
            if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._STRINGCON, this, default) ?? false))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(MLDisplay_root);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            //Store token in variable
            textToken = cursor.c.Value;
            //Save parser state
            cursor.c.Save();
            // The state saved just above sits right after the string constant. Restore in the loop
            // returns there to reparse as if TO were absent.
            skipFile = false;
            //Parse Terminal symbol 'TO' 
            if (!cursor.c.MoveNext())
            {
                // With no token after the string, the tag is set so no retry happens. The FILE
                // test in the loop then fails because MoveNext finds no token either.
                MLDisplay_tags |= MLDisplay_tag00;
            }
            else if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._TO_, this, default) ?? false)
            {
                this.MλMatched(cursor.c.Value);
                //Store token in variable
                toToken = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                // A non-TO token, as in DISPLAY "x" FILE p, is reported and the first loop pass is
                // skipped. The restored state then lets that same token be read as FILE on the
                // second pass.
                skipFile = true;
            }
        }
        // The loop runs at most two passes: first with whatever TO produced, then once more from
        // the saved state without TO while the tag is still clear.
        while (true)
        {
            //Parse Terminal symbol 'FILE' 
            if (!skipFile && cursor.c.MoveNext())
            {
                if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._FILE, this, default) ?? false)
                {
                    this.MλMatched(cursor.c.Value);
                    //Store token in variable
                    fileToken = cursor.c.Value;
                    //Save parser state
                    cursor.c.Save();
                    // Parse NonTerminal FilePath
                    TdsPath path = FilePath(cursor.c.CreateFragment(), true, true);
                    // A failed FilePath is rolled back, and control falls to the tag test for a
                    // possible retry without TO.
                    if (FailOps.MλIsFail(path))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        //Synchronize parser cursors
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        // Success needs both FILE and a path. The TO token passed here is null
                        // when TO was absent.
                        return CreateMLDisplay(point, displayToken, textToken, toToken, fileToken, path);
                    }
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            skipFile = false;
            // A clear tag means the form without TO has not been tried yet. For DISPLAY "x" TO p,
            // the first pass fails on p, Restore returns to before TO, and the second pass fails
            // on TO as a FILE token, reaching the Rollback below.
            if ((MLDisplay_tags & MLDisplay_tag00) == 0)
            {
                //Restore stack for tag '[ "TO" ]' 
                cursor.c.Restore();
                MLDisplay_tags |= MLDisplay_tag00;
                toToken = savedTo;
                continue;
            }
            // Once both forms have failed, Rollback closes the state saved after the string, and
            // the method resets and returns null.
            cursor.c.Rollback();
            break;
        }
        cursor.c.Reset(MLDisplay_root);
        return null;
    }

    // MLAccept = "ACCEPT" Access { "," Access } [ "FROM" ] FileOrEnvironment.
    const int MLAccept_tag00 = 1;   // [ "FROM" ]

    /// <summary>
    /// Parses ACCEPT, one or more comma-separated accesses, an optional FROM, and a file or
    /// environment source. point is passed unchanged to CreateMLAccept.
    /// </summary>
    protected TdsMLAccept
        MLAccept( in Fragment<Token> s, Token point)
    {
        CursorForFragment<Token> cursor = default;
        //Declare some variables for storing info in action
        Token acceptToken = null;
        // The accesses and commas lists start null and are filled through ref by
        // MatcherOps.AddBinding. The ?.Count ?? 0 reads below allow for a list that is still null.
        IList<TdsSingleAccess> accesses = null;
        IList<Token> commas = null;
        Token fromToken = null;
        // savedFrom holds the null that fromToken gets back when the parse is retried without
        // FROM.
        Token savedFrom = fromToken;
        uint MLAccept_tags = default;
        int MLAccept_root = default;
        // skipVariant is set true when the token after the access list is neither FROM nor the end
        // of input. The loop's first pass then goes straight to the retry without FROM.
        bool skipVariant = true;
        //Check if previously parsed or ignore this state
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLAccept_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'ACCEPT' 
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(MLAccept_root);
                return null;
            }
            if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._ACCEPT, this, default) ?? false))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(MLAccept_root);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            //Store token in variable
            acceptToken = cursor.c.Value;
            //Save parser state
            cursor.c.Save();
            // Parse Complex NonTerminal Access
            TdsSingleAccess access = SingleAccess(cursor.c.CreateFragment());
            // Unlike the optional parts, the first access is required, so its failure ends the
            // whole statement with null.
            if (FailOps.MλIsFail(access))
            {
                cursor.c.Rollback();
                cursor.c.Reset(MLAccept_root);
                return null;
            }
            //Synchronize parser cursors
            cursor.c.Sync();
            cursor.c.Commit();
            MatcherOps.AddBinding(ref accesses, access);
            (int accessCount, int commaCount) lengths = default;
            // listEnded is set only when the input runs out at the top of a pass. The binding
            // lists then need no truncation.
            bool listEnded = false;
            // Each pass saves state, then tries a comma followed by an access. On a successful
            // pass both saves are committed. On any break, the state saved at the top of that pass
            // is still open, and the Rollback after the loop returns to it.
            while (true)
            {
                //Save parser state
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    listEnded = true;
                    break;
                }
                //Save length of bindings
                lengths = (accesses?.Count ?? 0, commas?.Count ?? 0);
                if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._COMMA, this, default) ?? false))
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
                //Store token in variable
                MatcherOps.AddBinding(ref commas, cursor.c.Value);
                //Save parser state
                cursor.c.Save();
                // Parse Complex NonTerminal Access
                TdsSingleAccess nextAccess = SingleAccess(cursor.c.CreateFragment());
                // A failed access after a comma undoes only its own save here. The comma binding
                // is removed by SetLength after the loop.
                if (FailOps.MλIsFail(nextAccess))
                {
                    cursor.c.Rollback();
                    break;
                }
                //Synchronize parser cursors
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding(ref accesses, nextAccess);
                // This second Commit closes the state saved at the top of the pass, so each
                // successful pass leaves the saved states as it found them.
                cursor.c.Commit();
            }
            // When the break came from a non-comma token, lengths equals the current counts and
            // SetLength changes nothing.
            if (!listEnded)
            {
                //Rollback bindings
                MatcherOps.SetLength(accesses, lengths.accessCount);
                MatcherOps.SetLength(commas, lengths.commaCount);
            }
            //Restore parser state
            cursor.c.Rollback();
            //Save parser state
            cursor.c.Save();
            // The access list ends at the restored position. The state saved here is where Restore
            // in the loop returns to for the retry without FROM.
            skipVariant = false;
            //Parse Terminal symbol 'FROM' 
            if (!cursor.c.MoveNext())
            {
                // With no token left, the tag is set so no retry happens, and the source parse
                // below then fails on the empty input.
                MLAccept_tags |= MLAccept_tag00;
            }
            else if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._FROM_, this, default) ?? false)
            {
                this.MλMatched(cursor.c.Value);
                //Store token in variable
                fromToken = cursor.c.Value;
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                // A token that is not FROM is reported, and the first loop pass is skipped. After
                // Restore, that same token is where FileOrEnvironment starts, as in ACCEPT a FILE
                // p.
                skipVariant = true;
            }
        }
        while (true)
        {
            // The loop uses the same two-pass scheme as MLDisplay, with FROM as the optional word.
            if (!skipVariant)
            {
                //Save parser state
                cursor.c.Save();
                // Parse NonTerminal FileOrEnvironment
                Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment> variant = FileOrEnvironment(cursor.c.CreateFragment());
                if (FailOps.MλIsFail(variant))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    //Synchronize parser cursors
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // Each access after the first is added only after its comma, and a comma whose
                    // access failed is cut by SetLength. So n accesses come with n − 1 commas.
                    return CreateMLAccept(point, acceptToken, accesses, commas, fromToken, variant);
                }
            }
            skipVariant = false;
            // A clear tag means the form without FROM is still untried. Restore goes back to the
            // state saved after the access list, and fromToken returns to null.
            if ((MLAccept_tags & MLAccept_tag00) == 0)
            {
                //Restore stack for tag '[ "FROM" ]' 
                cursor.c.Restore();
                MLAccept_tags |= MLAccept_tag00;
                fromToken = savedFrom;
                continue;
            }
            // Once both forms have failed, Rollback closes that saved state before the reset and
            // null return.
            cursor.c.Rollback();
            break;
        }
        cursor.c.Reset(MLAccept_root);
        return null;
    }

    // FileOrEnvironment = MLAcceptFile | MLAcceptEnvironment.
    protected Choice<TdsMLAcceptFile, TdsMLAcceptEnvironment>
        FileOrEnvironment( in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int FileOrEnvironment_root = default;
        //Check if previously parsed or ignore this state
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            FileOrEnvironment_root = cursor.c.RootIndex;
            //Save parser state
            cursor.c.Save();
            // Parse NonTerminal MLAcceptFile
            TdsMLAcceptFile file = MLAcceptFile(cursor.c.CreateFragment());
            // The file form is tried first. On failure, the Reset below rewinds to the root so
            // MLAcceptEnvironment starts from the same token.
            if (FailOps.MλIsFail(file))
            {
                cursor.c.Rollback();
            }
            else
            {
                //Synchronize parser cursors
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                // Returning a node where the Choice type is expected relies on a conversion from
                // each node type to the Choice.
                return file;
            }
        }
        cursor.c.Reset(FileOrEnvironment_root);
        //Check if previously parsed or ignore this state
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            FileOrEnvironment_root = cursor.c.RootIndex;
            //Save parser state
            cursor.c.Save();
            // Parse NonTerminal MLAcceptEnvironment
            TdsMLAcceptEnvironment environment = MLAcceptEnvironment(cursor.c.CreateFragment());
            if (FailOps.MλIsFail(environment))
            {
                cursor.c.Rollback();
            }
            else
            {
                //Synchronize parser cursors
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return environment;
            }
        }
        cursor.c.Reset(FileOrEnvironment_root);
        // default signals that neither the file form nor the environment form matched. MLAccept
        // tests this with FailOps.MλIsFail.
        return default;
    }

    // MLAcceptFile = "FILE" FilePath [ MLIgnore ].
    protected TdsMLAcceptFile
        MLAcceptFile( in Fragment<Token> s)
    {

        CursorForFragment<Token> cursor = default;
        //Declare some variables for storing info in action
        Token fileToken = null;
        // filePath is declared at method scope so the fallback at the end can still build the node
        // with the path after MLIgnore fails.
        TdsPath filePath = null;
        int MLAcceptFile_root = default;
        //Check if previously parsed or ignore this state
        if (s.MλAlloc(ref cursor))
        {
            //Alocate choice
            MLAcceptFile_root = cursor.c.RootIndex;
            //Parse Terminal symbol 'FILE' 
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(MLAcceptFile_root);
                return null;
            }
            if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._FILE, this, default) ?? false))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(MLAcceptFile_root);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            //Store token in variable
            fileToken = cursor.c.Value;
            //Save parser state
            cursor.c.Save();
            // Parse Complex NonTerminal FilePath
            TdsPath path = FilePath(cursor.c.CreateFragment(), true, true);
            // The path is required here, so its failure returns null, unlike the optional ignore
            // clause after it.
            if (FailOps.MλIsFail(path))
            {
                cursor.c.Rollback();
                cursor.c.Reset(MLAcceptFile_root);
                return null;
            }
            //Synchronize parser cursors
            cursor.c.Sync();
            // Commit keeps the cursor after the path. The two states saved next both start from
            // this point.
            cursor.c.Commit();
            //Capture value as result
            filePath = path;
            //Save parser state
            cursor.c.Save();
            //Save parser state
            cursor.c.Save();
            // Parse NonTerminal MLIgnore
            TdsIgnore ignore = MLIgnore(cursor.c.CreateFragment());
            // Two states were saved before MLIgnore. The inner one is rolled back on failure, and
            // the outer one is what the Restore below returns to.
            if (FailOps.MλIsFail(ignore))
            {
                cursor.c.Rollback();
            }
            else
            {
                //Synchronize parser cursors
                cursor.c.Sync();
                cursor.c.Commit();
                // SyncParent reports the position after the ignore clause, so the caller resumes
                // past it.
                cursor.c.SyncParent();
                return CreateMLAcceptFile(fileToken, filePath, ignore);
            }
        }
        else
        {
            // When MλAlloc gives no cursor, null is returned without any reset.
            return null;
        }
        //Restore stack for tag '[ MLIgnore ]' 
        cursor.c.Restore();
        // This line is reached only when MLIgnore failed. The Restore above puts the cursor right
        // after the path, so the optional clause consumes nothing.
        cursor.c.SyncParent();
        // The ignore clause is absent, so the node is built from the FILE token and path with null
        // in its place.
        return CreateMLAcceptFile(fileToken, filePath, null);
    }
}
