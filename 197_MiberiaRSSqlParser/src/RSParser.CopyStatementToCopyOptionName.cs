/*
 * Implements RSParser's hand-written parser rules for a COPY statement of the form COPY name
 * (columns)? FROM location options, plus the rules for its column list, location literal, format
 * clause and option names. Every rule binds a cursor to its input fragment and wraps each sub-rule
 * call in Save, then either Sync and Commit on success or Rollback on failure. A rule that
 * succeeds calls SyncParent so the caller's cursor moves past the consumed tokens. A rule that
 * fails resets to its root index and returns a default value, which the caller tests with
 * MλIsFail. CopyStatement drives CopyColumnList, CopyLocation (which tries CopyOptionLiteral, then
 * Name) and CopyOption, and hands the input to the inherited PgParser rule when this form does not
 * match.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

using Miberia.Pg.Sql.Parser;

using PgTokens = Miberia.Pg.Sql.Parser.Tokens;

using Miberia.RS.Sql.Ast;


using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using static Zenletia.Matchine.Runtime.MatcherOps;

using Zenletia.Common.Tools.Parser;

using Token = Zenletia.Parsers.Coco.Token;
using ObjType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.RS.Sql.Parser
{
    /*
    copy_statement ::= 
        COPY name copy_column_list?
        FROM copy_location 
        copy_option+

     */

    public partial class RSParser : PgParser
    {
        // copy_statement ::= 
        //  COPY name copy_column_list?
        // FROM copy_location 
        // copy_option+

        protected override ISqlTopLevelStatement CopyStatement(in Fragment<Token> s)
        {
            // The cursor starts as default and is bound by MλAlloc; rootIndex keeps the start
            // position so Reset can rewind before falling back to the base rule.
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            // Holders for each grammar element, kept under their suffixed names; opts7Count
            // records how many options have been committed, so the list can be trimmed to that
            // length at the end.
            Token COPY2 = null; SqlName name3 = null; RSCopyColumnList col_list4 = null; Token FROM5 = null; Choice<SqlLiteral, SqlName> loc6 = default; IList<IRSCopyOption> opts7 = null; int opts7Count = 0;
            // Holds the column-list value to put back when the statement is reparsed without a
            // column list.
            RSCopyColumnList savedColList = col_list4;
            bool headerParsed = false;
            bool columnListParsed = false;
            bool parsed = false;

            // The header COPY name (columns)? is matched only when the cursor can be bound to the
            // fragment.
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // If there is no current token, the null-conditional yields false, so a
                    // missing token is treated as a mismatch.
                    bool matched = c.c.Value?.MλMatch(AnsiTokens._COPY_, this, default(ObjType)) ?? false;
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        COPY2 = c.c.Value;
                        // Saving before the sub-rule lets Rollback undo whatever Name consumed if
                        // it fails.
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        SqlName name = this.Name(fragment);
                        if (name.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            // Sync takes over the sub-fragment's progress, and Commit then
                            // discards the save point now that the step has succeeded.
                            c.c.Sync();
                            c.c.Commit();
                            name3 = name;
                            headerParsed = true;
                            // This outer save point marks the position right after the table name;
                            // the retry path Restores to it so FROM can be reparsed without a
                            // column list. The second Save just below belongs to the column-list
                            // attempt alone.
                            c.c.Save();
                            savedColList = col_list4;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            RSCopyColumnList colList = this.CopyColumnList(fragment);
                            if (colList.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                col_list4 = colList;
                                columnListParsed = true;
                            }
                        }
                    }
                }
            }
            else
            {
                headerParsed = true;
            }

            // The loop makes at most two passes: the first with the column list, if one was
            // parsed, and the second with the position restored to just after the name.
            if (headerParsed)
            {
                bool withoutColumnList = false;
                // The first pass tries FROM only when a column list was committed. Example: for
                // COPY t FROM 'p' opt, CopyColumnList fails on FROM, so pass one does nothing, and
                // pass two restores to just after t and matches FROM.
                bool attempt = columnListParsed;
                while (true)
                {
                    // Running out of tokens before FROM also ends the pass and falls through to
                    // the retry logic.
                    if (attempt && c.c.MoveNext())
                    {
                        bool matched = c.c.Value?.MλMatch(AnsiTokens._FROM_, this, default(ObjType)) ?? false;
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            FROM5 = c.c.Value;
                            c.c.Save();
                            Fragment<Token> fragment = c.c.CreateFragment();
                            Choice<SqlLiteral, SqlName> location = this.CopyLocation(fragment);
                            if (location.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                loc6 = location;
                                bool hasOptions = false;
                                // Takes the option count before the loop so the final length
                                // reflects only committed options.
                                opts7Count = opts7 == null ? 0 : opts7.Count;
                                // Options are consumed greedily. The first failing CopyOption is
                                // rolled back so its token stays for the caller, and the loop
                                // stops there.
                                while (true)
                                {
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    IRSCopyOption item = this.CopyOption(fragment);
                                    if (item.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    AddBinding<IRSCopyOption, IRSCopyOption>(ref opts7, item);
                                    hasOptions = true;
                                    opts7Count = opts7 == null ? 0 : opts7.Count;
                                }
                                // Zero options makes the pass fail even though FROM and the
                                // location matched; the grammar requires at least one copy_option.
                                if (hasOptions)
                                {
                                    // Trims opts7 to the committed count before the node is built.
                                    SetLength(opts7, opts7Count);
                                    parsed = true;
                                    break;
                                }
                            }
                        }
                    }
                    // A failure on the second pass rolls back the save point taken after the name
                    // and gives up on the COPY ... FROM form.
                    if (withoutColumnList)
                    {
                        c.c.Rollback();
                        break;
                    }
                    withoutColumnList = true;
                    // Rewinds to just after the name and drops any column list from pass one.
                    // Example: COPY t (a) FROM x with no options fails in pass one; in pass two
                    // FROM does not match '(' and the rule gives up.
                    c.c.Restore();
                    col_list4 = savedColList;
                    attempt = true;
                }
            }

            // SyncParent hands the advanced position to the caller's fragment before the node is
            // built from the collected parts.
            if (parsed)
            {
                c.c.SyncParent();
                return CreateCopyFromLocation(COPY2, name3, col_list4, FROM5, loc6, opts7);
            }
            // The rewind to the start means the inherited PgParser rule sees the whole fragment
            // again, COPY keyword included.
            c.c.Reset(rootIndex);
            return base.CopyStatement(in s);
        }

        /*
        copy_column_list ::= '(' name % ',' ')'
         */
        protected virtual RSCopyColumnList CopyColumnList(in Fragment<Token> s)
        {
            // index keeps the root position so every failure path can rewind with Reset.
            CursorForFragment<Token> c = default; int index = 0;
            // child collects the column names and sep collects the comma tokens between them, both
            // filled by reference in Seq.
            Token LPAR29 = null; IList<SqlName> child = null; IList<Token> sep = null; Token RPAR30 = null;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value?.MλMatch(AnsiTokens._LPAR, this, default(ObjType)) ?? false;
                    if (!matched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        LPAR29 = c.c.Value;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        // Seq parses one or more Name elements separated by commas (minimum 1,
                        // maximum int.MaxValue). An empty list such as () counts as a failure, and
                        // the position is rolled back.
                        if (NullableFailTest.MλIsFail<bool>(base.Seq<SqlName, RSParser>(this, fragment, new BaseParser.SequenceElementParser<SqlName, RSParser>((p, s2) => p.Name(s2)), AnsiTokens._COMMA, ref child, ref sep, false, 1, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync(); c.c.Commit();
                            // If the input ends after the names there is no closing parenthesis,
                            // so the rule fails.
                            if (c.c.MoveNext())
                            {
                                matched = c.c.Value?.MλMatch(AnsiTokens._RPAR, this, default(ObjType)) ?? false;
                                if (!matched)
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    RPAR30 = c.c.Value;
                                    c.c.SyncParent();
                                    // Example: (a, b) yields child [a, b], sep [,], and the two
                                    // parenthesis tokens.
                                    return CreateCopyColumnList(LPAR29, child, sep, RPAR30);
                                }
                            }
                        }
                    }
                }
            }
            // Every failure path, including a cursor that could not be bound, ends here with a
            // rewind and a default result.
            c.c.Reset(index);
            return default(RSCopyColumnList);
        }

        /*
        copy_option_literal ::= INTCON | REALCON | STRINGCON
         */
        protected virtual SqlLiteral CopyOptionLiteral(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int index = 0;
            Token INTCON31 = null;
            bool matched = false;
            bool alternatives = false;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                // If there is no token to advance to, neither flag is set, and the rule fails at
                // the Reset below.
                if (c.c.MoveNext())
                {
                    // The save point sits after the advance, so the fallback chain tests the same
                    // current token.
                    c.c.Save();
                    // The alternatives are tested in the order INTCON, REALCON, STRINGCON against
                    // one token, and the first match wins.
                    matched = c.c.Value?.MλMatch(AnsiTokens._INTCON, this, default(ObjType)) ?? false;
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        alternatives = true;
                    }
                }
            }
            else
            {
                c.c.Restore();
                alternatives = true;
            }

            if (alternatives)
            {
                matched = c.c.Value?.MλMatch(AnsiTokens._REALCON, this, default(ObjType)) ?? false;
                if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(AnsiTokens._STRINGCON, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    // When none of the three constant kinds matches, the save point is rolled back
                    // before the rule reports failure.
                    c.c.Rollback();
                }
            }

            if (matched)
            {
                // INTCON31 holds whichever constant token matched, not only an integer, and
                // CreateLiteral wraps it.
                INTCON31 = c.c.Value;
                c.c.SyncParent();
                return this.CreateLiteral(INTCON31);
            }
            c.c.Reset(index);
            return default(SqlLiteral);
        }

        /*
        copy_location ::= copy_option_literal | name
         */
        protected virtual Choice<SqlLiteral, SqlName> CopyLocation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default; int index = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                // An ordered choice: a literal is tried first, so a constant token becomes the
                // SqlLiteral side of the Choice, and Name is tried only if that fails.
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlLiteral item = this.CopyOptionLiteral(fragment);
                if (item.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlLiteral, SqlName>)item;
                }
            }
            // Rewinds so the Name alternative starts at the same token the literal attempt saw.
            c.c.Reset(index);

            // The cursor is bound again from the same fragment for the second alternative.
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName item = this.Name(fragment);
                if (item.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return (Choice<SqlLiteral, SqlName>)item;
                }
            }
            c.c.Reset(index);
            // If both alternatives fail, the default Choice is returned, and CopyStatement detects
            // it with MλIsFail.
            return default(Choice<SqlLiteral, SqlName>);
        }

        // FORMAT? AS? data_file_type_format STRINGCON?
        protected virtual RSCopyFormat CopyFormat(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int index = 0;
            Token FORMAT23 = null; Token AS24 = null; RSDataFileTypeFormat opt26 = null; Token fmt27 = null;
            // These saved copies put the token holders back when an optional keyword is dropped
            // during backtracking.
            Token savedFmt = fmt27; Token savedAs = AS24; Token savedFormat = FORMAT23;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                bool formatOmitted = false;
                // Reaching the end of input counts as FORMAT being absent.
                if (!c.c.MoveNext())
                {
                    formatOmitted = true;
                }
                else
                {
                    savedFormat = FORMAT23;
                    bool matched = c.c.Value?.MλMatch(AnsiTokens._FORMAT, this, default(ObjType)) ?? false;
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        FORMAT23 = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        // Restore steps back before the non-FORMAT token, so it can be read again
                        // as AS or as the format itself.
                        c.c.Restore();
                        formatOmitted = true;
                        FORMAT23 = savedFormat;
                    }
                }

                bool parsed = false;
                // The outer loop tries FORMAT present and then absent; the inner loop does the
                // same for AS. When FORMAT matched, the order is FORMAT+AS, FORMAT alone, AS
                // alone, and neither. When FORMAT did not match, only the last two are tried.
                while (true)
                {
                    c.c.Save();
                    bool asOmitted = false;
                    if (!c.c.MoveNext())
                    {
                        asOmitted = true;
                    }
                    else
                    {
                        savedAs = AS24;
                        bool matched = c.c.Value?.MλMatch(AnsiTokens._AS, this, default(ObjType)) ?? false;
                        if (matched)
                        {
                            this.MλMatched(c.c.Value);
                            AS24 = c.c.Value;
                        }
                        else
                        {
                            this.MλFailed(c.c.Value);
                            c.c.Restore();
                            asOmitted = true;
                            AS24 = savedAs;
                        }
                    }

                    // Example: for FORMAT X, where X is accepted by DataFileTypeFormat, FORMAT
                    // matches, AS fails on X and is restored, and DataFileTypeFormat then succeeds
                    // on X.
                    while (true)
                    {
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        RSDataFileTypeFormat child = this.DataFileTypeFormat(fragment);
                        if (!child.MλIsFail())
                        {
                            c.c.Sync(); c.c.Commit();
                            opt26 = child;
                            parsed = true;
                            break;
                        }
                        // If the format fails after AS was consumed, the position goes back to
                        // before AS and one more attempt is made with AS dropped; if AS was
                        // already absent, the inner loop gives up.
                        c.c.Rollback();
                        if (asOmitted) break;
                        c.c.Restore();
                        asOmitted = true;
                        AS24 = savedAs;
                    }
                    if (parsed) break;

                    // Discards the AS save point. If FORMAT was already absent, the outer save
                    // point is discarded as well, and no combination is left to try.
                    c.c.Rollback();
                    if (formatOmitted)
                    {
                        c.c.Rollback();
                        break;
                    }
                    // Drops FORMAT by restoring to before it, and runs the AS and format attempts
                    // again from that token.
                    c.c.Restore();
                    formatOmitted = true;
                    FORMAT23 = savedFormat;
                }

                // When every combination of the optional keywords fails, the rule rewinds and
                // returns a default result.
                if (!parsed)
                {
                    c.c.Reset(index);
                    return default(RSCopyFormat);
                }

                // The trailing string constant is optional: a non-matching token is restored so it
                // stays for the caller, and the rule still succeeds.
                c.c.Save();
                if (c.c.MoveNext())
                {
                    savedFmt = fmt27;
                    bool matched = c.c.Value?.MλMatch(AnsiTokens._STRINGCON, this, default(ObjType)) ?? false;
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                        fmt27 = c.c.Value;
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        c.c.Restore();
                        fmt27 = savedFmt;
                    }
                }
            }
            else
            {
                c.c.Restore();
                fmt27 = savedFmt;
            }
            // On this path the caller's cursor takes over whatever tokens the chosen combination
            // consumed.
            c.c.SyncParent();
            return CreateCopyFormat(FORMAT23, AS24, opt26, fmt27);
        }

        /*
        copy_option_name ::= BZIP2
      | DELIMITER
      | ENCRYPTED
      | ESCAPE
      | FIXEDWIDTH
      | GZIP
      | LZOP
      | MANIFEST
      | NULL
      | REGION
      | ZSTD
      | name
         */
        protected virtual SqlName CopyOptionName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int index = 0;
            Token BZIP232 = null;
            bool matched = false;
            bool alternatives = false;
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The save point follows the advance, so each keyword alternative is tested
                    // against the same current token.
                    c.c.Save();
                    // The keyword alternatives come from three token sets (RS, Pg and Ansi) and
                    // are tested in grammar order starting with BZIP2; the first match wins.
                    matched = c.c.Value?.MλMatch(Tokens._BZIP2, this, default(ObjType)) ?? false;
                    if (matched)
                    {
                        this.MλMatched(c.c.Value);
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        alternatives = true;
                    }
                }
            }
            else
            {
                c.c.Restore();
                alternatives = true;
            }

            if (alternatives)
            {
                matched = c.c.Value?.MλMatch(PgTokens._DELIMITER, this, default(ObjType)) ?? false;
                if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(PgTokens._ENCRYPTED, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(AnsiTokens._ESCAPE, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(Tokens._FIXEDWIDTH, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(PgTokens._GZIP, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(Tokens._LZOP, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(AnsiTokens._MANIFEST, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(AnsiTokens._NULL, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(Tokens._REGION, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    matched = c.c.Value?.MλMatch(Tokens._ZSTD, this, default(ObjType)) ?? false;
                    if (matched) this.MλMatched(c.c.Value); else this.MλFailed(c.c.Value);
                }
                if (!matched)
                {
                    // When no keyword matches, the save point is rolled back before the generic
                    // name alternative is tried.
                    c.c.Rollback();
                }
            }

            if (matched)
            {
                // BZIP232 holds whichever keyword token matched, and CreateCopyOptionName turns it
                // into a name node.
                BZIP232 = c.c.Value;
                c.c.SyncParent();
                return this.CreateCopyOptionName(BZIP232);
            }
            // Rewinds so the Name fallback starts at the same token the keyword chain rejected.
            c.c.Reset(index);

            // The generic name alternative is reached only when no listed keyword matched, and its
            // result is returned without passing through CreateCopyOptionName.
            if (s.MλAlloc(ref c))
            {
                index = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                SqlName item = this.Name(fragment);
                if (item.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync(); c.c.Commit();
                    c.c.SyncParent();
                    return item;
                }
            }
            c.c.Reset(index);
            // Neither a keyword nor a name matched, so a default result signals failure to the
            // caller.
            return default(SqlName);
        }
    }

}
