/*
 * Adds Snowflake parsing rules for SET, GET, PUT and USE statements. Each rule walks a token
 * fragment with a cursor, matching token kinds in order. Before a sub-rule or optional part it
 * calls Save, then Commit or Rollback depending on the result, and on failure it calls Reset back
 * to the fragment's root index. A successful match passes every matched token and subnode to a
 * Create factory. A failed match returns default, except SetStatement, which defers to the base
 * ANSI parser. GetStatement calls GetPathSegment in a loop, and bits in nj__0 record which
 * alternatives have already been tried, so returning to a save point cannot retry them.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.SnowFlake.Parser;

public partial class SfParser : Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Tries SET ( name, ... ) = ( expr, ... ) first, then SET name = expr, and hands the same
    /// fragment to the base parser's SetStatement only if both fail. Each attempt starts again from
    /// the fragment's root index, so a partial match of one form never uses up tokens needed by the
    /// next.
    /// </summary>
    protected override ISqlTopLevelStatement SetStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
    {
        {
            // Both forms share c. Each form reallocates it from s and stores its root index in i,
            // which MλL3 and MλL8 use to rewind.
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default; int i = 0;
            Zenletia.Parsers.Coco.Token t__4 = null, t__6 = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> lst__12 = null; System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> sep__12 = null;
            Zenletia.Parsers.Coco.Token t__13 = null, t__15 = null, t__17 = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> lst__19 = null; System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> sep__19 = null;
            Zenletia.Parsers.Coco.Token t__20 = null;
            // If allocation fails, or any MoveNext reports end of input, control drops out of the
            // nested ifs into MλL3. A cut-off statement such as SET ( a, b ) therefore goes on to
            // try the single-variable form.
            if(s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if(c.c.MoveNext()) {
                    if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SET, this, default))) { MλFailed(c.c.Value); goto MλL3; }
                    MλMatched(c.c.Value);
                    t__4 = c.c.Value;
                    if(c.c.MoveNext()) {
                        if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))) { MλFailed(c.c.Value); goto MλL3; }
                        MλMatched(c.c.Value);
                        t__6 = c.c.Value;
                        // Marks the position before the name list so a failing list can be undone
                        // by the Rollback at MλL4 before the full reset. On success, Sync moves
                        // the outer cursor past the list and Commit drops the mark.
                        c.c.Save();
                        {   /* (command.seq.v2) */            
                            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  __ES=c.c.CreateFragment();
                            // Parses comma-separated names, at least one and with no upper limit.
                            // Names go to lst__12 and commas to sep__12, both passed unchanged to
                            // the factory. For SET (a, b) the list holds two names and one
                            // separator.
                            if(base.Seq<Miberia.AnsiSql.AST.SqlName, SfParser>(this, ref __ES, (SfParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ss2) => p.Name(in ss2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref lst__12, ref sep__12, false, 1, int.MaxValue).MλIsFail()) goto MλL4; /* (command.seq) */
                        }
                        c.c.Sync();
                        c.c.Commit();
                        if(c.c.MoveNext()) {
                            if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))) { MλFailed(c.c.Value); goto MλL3; }
                            MλMatched(c.c.Value);
                            t__13 = c.c.Value;
                            if(c.c.MoveNext()) {
                                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))) { MλFailed(c.c.Value); goto MλL3; }
                                MλMatched(c.c.Value);
                                t__15 = c.c.Value;
                                if(c.c.MoveNext()) {
                                    if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default))) { MλFailed(c.c.Value); goto MλL3; }
                                    MλMatched(c.c.Value);
                                    t__17 = c.c.Value;
                                    c.c.Save();
                                    {   /* (command.seq.v2) */            
                                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  __ES=c.c.CreateFragment();
                                        // Same shape as the name list, but each element is an
                                        // Expression, stored in lst__19 with its commas in
                                        // sep__19.
                                        if(base.Seq<Miberia.AnsiSql.AST.SqlExpr, SfParser>(this, ref __ES, (SfParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ss2) => p.Expression(in ss2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref lst__19, ref sep__19, false, 1, int.MaxValue).MλIsFail()) goto MλL5; /* (command.seq) */
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    if(c.c.MoveNext()) {
                                        if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default))) { MλFailed(c.c.Value); goto MλL3; }
                                        MλMatched(c.c.Value);
                                        t__20 = c.c.Value;
                                        // MλL6 is reached only after both closing parentheses have
                                        // matched.
                                        goto MλL6;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Rewinds to the fragment start so the next form reads SET again.
            MλL3: c.c.Reset(i);
            goto MλL7;
            MλL4: c.c.Rollback(); goto MλL3;
            MλL5: c.c.Rollback(); goto MλL3;
            // SyncParent passes the consumed length back to the caller's cursor before the node is
            // built.
            MλL6: c.c.SyncParent();return CreateSfSetMultipleVariables(t__4,t__6,lst__12,sep__12,t__13,t__15,t__17,lst__19,sep__19,t__20);
            MλL7: ;
            Zenletia.Parsers.Coco.Token t__21 = null, t__22 = null;
            Miberia.AnsiSql.AST.SqlName BnfCmd__13 = null, BnfCmd__14 = null;
            Miberia.AnsiSql.AST.SqlExpr BnfCmd__15 = null, BnfCmd__16 = null;
            // Second form: SET, one Name, EQ, one Expression.
            if(s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if(c.c.MoveNext()) {
                    if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SET, this, default))) { MλFailed(c.c.Value); goto MλL8; }
                    MλMatched(c.c.Value);
                    t__21 = c.c.Value;
                    c.c.Save();
                    {  /* (command.opt) */
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  IN_p=c.c.CreateFragment();
                        BnfCmd__13=Name(in IN_p);
                    }
                    // A failed Name is rolled back. Since no branch then reaches MλL9, control
                    // falls to MλL8 and this form fails.
                    if(BnfCmd__13.MλIsFail()) c.c.Rollback();
                    else {
                        c.c.Sync();
                        c.c.Commit();
                        BnfCmd__14 = BnfCmd__13;
                        if(c.c.MoveNext()) {
                            if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default))) { MλFailed(c.c.Value); goto MλL8; }
                            MλMatched(c.c.Value);
                            t__22 = c.c.Value;
                            c.c.Save();
                            {  /* (command.opt) */
                                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  IN_p=c.c.CreateFragment();
                                BnfCmd__15=Expression(in IN_p);
                            }
                            // A failed expression also rolls back and ends the form at MλL8, so
                            // SET x = followed by nothing usable falls through to the base parser.
                            if(BnfCmd__15.MλIsFail()) c.c.Rollback();
                            else {
                                c.c.Sync();
                                c.c.Commit();
                                BnfCmd__16 = BnfCmd__15;
                                goto MλL9;
                            }
                        }
                    }
                }
            }
            MλL8: c.c.Reset(i);
            goto MλL10;
            MλL9: c.c.SyncParent();return CreateSfSetSingleVariable(t__21,BnfCmd__14,t__22,BnfCmd__16);
            MλL10: ;
            // The base parser receives the original, unconsumed fragment.
            return base.SetStatement(in s);
        }
    }

    /// <summary>
    /// Parses GET, an ATIDENT token, zero or more path segments, then an optional IDENT COLON tail.
    /// Returns default when the first two tokens do not match.
    /// </summary>
    protected virtual SfGet GetStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
    {
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default; uint nj__0 = 0U;
            int i = 0;
            Zenletia.Parsers.Coco.Token t__4 = null, t__6 = null;
            Miberia.SnowFlake.Sql.Ast.SfGetPathSegment lst__7 = null;
            System.Collections.Generic.IList<Miberia.SnowFlake.Sql.Ast.SfGetPathSegment> lst__8 = null;
            Zenletia.Parsers.Coco.Token t__9 = null, t__11 = null;
            Zenletia.Parsers.Coco.Token ents__11 = null, ext__9 = null;
            int nj__15 = 0;
            if(s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if(!c.c.MoveNext()) goto MλL11;
                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._GET, this, default))) { MλFailed(c.c.Value); goto MλL11; }
                MλMatched(c.c.Value);
                t__4 = c.c.Value;
                if(!c.c.MoveNext()) goto MλL11;
                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ATIDENT, this, default))) { MλFailed(c.c.Value); goto MλL11; }
                MλMatched(c.c.Value);
                t__6 = c.c.Value;
                // nj__15 holds the number of segments accepted so far. It is 0 here because lst__8
                // is still null.
                nj__15=lst__8 is null ? 0 : lst__8.Count;
                // Each pass saves, parses one segment from the current position, and on success
                // commits and appends it to lst__8. The first failure rolls back that attempt and
                // leaves the loop, so having no segments at all is valid.
                MλL12: {
                 c.c.Save();
                 Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  IN_p=c.c.CreateFragment();
                 lst__7= GetPathSegment(in IN_p);
                } if(lst__7.MλIsFail()) { c.c.Rollback(); goto MλL13; } else { c.c.Sync();c.c.Commit();Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref lst__8, lst__7);}
                nj__15=lst__8 is null ? 0 : lst__8.Count;
                goto MλL12;
                MλL13: ;
                // Passes SetLength the count recorded after the last accepted segment, then saves
                // the position before the optional tail.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(lst__8, nj__15);c.c.Save();
                // Bit 0x1 of nj__0 marks the optional tail as settled. At end of input the tail is
                // simply absent and t__9 and t__11 stay null.
                if(!c.c.MoveNext()) { nj__0 |=0x1U; goto MλL15; }
                nj__0 &= ~0x1U;
                // Backs up the tail tokens, which are still null on this pass, so a failed tail
                // can be undone.
                ents__11=t__11; ext__9=t__9;
                // Each of these reaches the check below without the success jump: a mismatch on
                // IDENT, a mismatch on COLON after it, or end of input after IDENT.
                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default))) MλFailed(c.c.Value);
                else {
                    MλMatched(c.c.Value);
                    t__9 = c.c.Value;
                    if(c.c.MoveNext()) {
                        if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLON, this, default))) MλFailed(c.c.Value);
                        else {
                            MλMatched(c.c.Value);
                            t__11 = c.c.Value;
                            goto MλL15;
                        }
                    }
                }
            }
            // With the bit still clear, the tail failed partway. The cursor returns to the save
            // point, the tail tokens revert to their backups, and the statement still succeeds.
            // Example: GET, ATIDENT, SLASH IDENT, IDENT, then a non-COLON token yields one segment
            // and no tail, and that last IDENT is left for the caller.
            if(0 ==( nj__0 & 0x1U)) {
                c.c.Restore(); nj__0 |=0x1U;
                t__11 = ents__11;
                t__9 = ext__9;
                goto MλL15;
            }
            c.c.Rollback();
            MλL11: c.c.Reset(i);
            goto MλL16;
            // The factory receives the GET and ATIDENT tokens, the segment list (null when no
            // segment matched), and the tail tokens or nulls.
            MλL15: c.c.SyncParent();return CreateSfGet(t__4,t__6,lst__8,t__9,t__11);
            MλL16: ;
            return default;
        }
    }

    /// <summary>
    /// Parses SLASH IDENT, optionally followed by DOT IDENT. lst__7 receives the DOT token and
    /// lst__4 the second IDENT. Example: SLASH IDENT DOT IDENT fills all four arguments, while
    /// SLASH IDENT followed by anything else leaves the last two null.
    /// </summary>
    private SfGetPathSegment GetPathSegment(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
    {
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default; uint nj__0 = 0U;
            int i = 0;
            Zenletia.Parsers.Coco.Token t__4 = null, t__6 = null;
            Zenletia.Parsers.Coco.Token lst__4 = null, lst__7 = null;
            Zenletia.Parsers.Coco.Token ents__4 = null, ext__4 = null;
            if(s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                // A failure on SLASH or the first IDENT resets and returns default, which is what
                // ends GetStatement's segment loop.
                if(!c.c.MoveNext()) goto MλL21;
                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SLASH, this, default))) { MλFailed(c.c.Value); goto MλL21; }
                MλMatched(c.c.Value);
                t__4 = c.c.Value;
                if(!c.c.MoveNext()) goto MλL21;
                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default))) { MλFailed(c.c.Value); goto MλL21; }
                MλMatched(c.c.Value);
                t__6 = c.c.Value;
                c.c.Save();
                // Uses the same optional-tail scheme as GetStatement: end of input right after
                // IDENT accepts the segment with no DOT part.
                if(!c.c.MoveNext()) { nj__0 |=0x1U; goto MλL23; }
                nj__0 &= ~0x1U;
                ents__4=lst__7; ext__4=lst__4;
                if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default))) MλFailed(c.c.Value);
                else {
                    MλMatched(c.c.Value);
                    lst__7 = c.c.Value;
                    if(c.c.MoveNext()) {
                        if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default))) MλFailed(c.c.Value);
                        else {
                            MλMatched(c.c.Value);
                            lst__4 = c.c.Value;
                            goto MλL23;
                        }
                    }
                }
            }
            // A DOT without a following IDENT is undone. The cursor returns to just after the
            // first IDENT, both tail tokens go back to null, and the DOT is left for the caller.
            if(0 ==( nj__0 & 0x1U)) {
                c.c.Restore(); nj__0 |=0x1U;
                lst__4 = ext__4;
                lst__7 = ents__4;
                goto MλL23;
            }
            c.c.Rollback();
            MλL21: c.c.Reset(i);
            goto MλL24;
            MλL23: c.c.SyncParent();return CreateSfGetPathSegment(t__4,t__6,lst__7,lst__4);
            MλL24: ;
            return default;
        }
    }

    /// <summary>
    /// Parses PUT, a FILEURI token, then a StageName, all required. Any failure resets to the root
    /// index and returns default.
    /// </summary>
    protected virtual SfPut PutStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
    {
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int i = 0;
            Zenletia.Parsers.Coco.Token t__4 = null, t__6 = null;
            Miberia.SnowFlake.Sql.Ast.SfAtName lst__7 = null, lst__8 = null;
            if(s.MλAlloc(ref c)) {
                i = c.c.RootIndex;
                if(c.c.MoveNext()) {
                    if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PUT, this, default))) { MλFailed(c.c.Value); goto MλL25; }
                    MλMatched(c.c.Value);
                    t__4 = c.c.Value;
                    if(c.c.MoveNext()) {
                        if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FILEURI, this, default))) { MλFailed(c.c.Value); goto MλL25; }
                        MλMatched(c.c.Value);
                        t__6 = c.c.Value;
                        c.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  IN_p=c.c.CreateFragment();
                        // A failed StageName rolls back its own save and falls through to MλL25,
                        // so a PUT without a stage yields no node.
                        lst__7= StageName(in IN_p);if(lst__7.MλIsFail()) c.c.Rollback();
                        else {
                            c.c.Sync();
                            c.c.Commit();
                            lst__8 = lst__7;
                            goto MλL26;
                        }
                    }
                }
            }
            MλL25: c.c.Reset(i);
            goto MλL27;
            MλL26: c.c.SyncParent();return CreateSfPut(t__4,t__6,lst__8);
            MλL27: ;
            return default;
        }
    }

    /// <summary>
    /// Parses USE, an optional DATABASE, SCHEMA or WAREHOUSE keyword, then a Name. In nj__0, 0x1
    /// marks SCHEMA as tried, 0x2 marks WAREHOUSE as tried, and 0x4 marks the keyword-less form as
    /// tried. DATABASE is tested first, with no flag.
    /// </summary>
    protected virtual SfUseStatement UseStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) 
    {
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default; uint nj__0 = 0U;
            int i = 0;
            Zenletia.Parsers.Coco.Token t__4 = null, t__6 = null;
            // Backup of t__6, null here, restored when the keyword-less form is tried.
            Zenletia.Parsers.Coco.Token BnfCmd__8 = t__6;
            Miberia.AnsiSql.AST.SqlName BnfCmd__11 = null, BnfCmd__12 = null;
            // When allocation fails, the statement fails at once without touching the cursor.
            if(!s.MλAlloc(ref c)) goto MλL32;
            i = c.c.RootIndex;
            if(!c.c.MoveNext()) goto MλL28;
            if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._USE, this, default))) { MλFailed(c.c.Value); goto MλL28; }
            MλMatched(c.c.Value);
            t__4 = c.c.Value;
            c.c.Save();
            // With nothing after USE, only the keyword-less form remains. If Name then fails,
            // MλL33 sees 0x4 and gives up.
            if(!c.c.MoveNext()) { c.c.Restore(); nj__0 |=0x4U; goto MλL29; }
            nj__0 &= ~0x4U;
            BnfCmd__8 = t__6;
            nj__0 &= ~0x2U;
            nj__0 &= ~0x1U;
            // A mismatch jumps to MλL34, which tests the same token against SCHEMA and then
            // WAREHOUSE.
            if(!(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default))) { MλFailed(c.c.Value); goto MλL34; }
            MλMatched(c.c.Value);
            // Every keyword match arrives here, so t__6 records whichever keyword matched.
            MλL30: t__6 = c.c.Value;
            MλL29: c.c.Save();
            {  /* (command.opt) */
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>  IN_p=c.c.CreateFragment();
                BnfCmd__11=Name(in IN_p);
            }
            // A Name failure after a keyword does not end the statement. Through MλL33 the cursor
            // is restored and the untried keywords are tested, and finally the keyword-less form,
            // where Name starts again from the token after USE.
            if(BnfCmd__11.MλIsFail()) c.c.Rollback();
            else {
                c.c.Sync();
                c.c.Commit();
                BnfCmd__12 = BnfCmd__11;
                goto MλL31;
            }
            // Once the keyword-less form has also been tried, no alternative remains, so the rule
            // rolls back and fails.
            MλL33: if(0 !=( nj__0 & 0x4U)) { c.c.Rollback(); goto MλL28; }
            c.c.Restore();
            // Each check sets its flag before testing, so SCHEMA and WAREHOUSE are each tried at
            // most once, however often control returns here.
            MλL34: if(0 ==( nj__0 & 0x1U)) {nj__0 |=0x1U;if(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default)) {MλMatched(c.c.Value); goto MλL30;} else MλFailed(c.c.Value);}
            if(0 ==( nj__0 & 0x2U)) {nj__0 |=0x2U;if(c.c.Value != null && c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._WAREHOUSE, this, default)) {MλMatched(c.c.Value); goto MλL30;} else MλFailed(c.c.Value);}
            // Last alternative: return to just after USE, reset t__6, and parse the Name directly.
            // Example: USE followed by a single IDENT fails all three keywords, lands here, and
            // builds the node with a null keyword token.
            if(0 ==( nj__0 & 0x4U)) {nj__0 |=0x4U;
                c.c.Restore();
                t__6=BnfCmd__8;
                goto MλL29;
            }
            c.c.Rollback();
            MλL28: c.c.Reset(i);
            goto MλL32;
            // Example: USE WAREHOUSE then an IDENT fails DATABASE, fails SCHEMA, matches
            // WAREHOUSE, and calls the factory with the USE token, the WAREHOUSE token and the
            // parsed name.
            MλL31: c.c.SyncParent();return CreateUseStatement(t__4,t__6,BnfCmd__12);
            MλL32: ;
            return default;
        }
    }
}
