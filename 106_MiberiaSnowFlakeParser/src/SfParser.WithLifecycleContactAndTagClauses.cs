/*
 * Parses four optional-WITH clauses for the SnowFlake dialect: STORAGE LIFECYCLE POLICY name ON
 * (columns), CONTACT (name = name, ...), TAG (identifier = literal, ...) and PRIOR NAMES (name,
 * ...). Two helpers parse one list entry each for CONTACT and TAG. Each method reads tokens one at
 * a time from a cursor allocated on the incoming fragment. Nested rules such as Name,
 * ColumnNameList, LiteralExpression and Seq run on a child fragment between Save and Sync/Commit
 * or Rollback. A clause method first tries the input with a leading WITH and, if anything later
 * fails, rewinds once and tries it again without WITH. Success returns a node from the matching
 * Create* call; failure returns the type's default value.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : SqlParser
    {
        /// <summary>
        /// Matches [WITH] STORAGE LIFECYCLE POLICY name ON ( column list ) and returns the default
        /// value of SfWithStorageLifecyclePolicy when the tokens do not fit, for example when ON or
        /// the closing parenthesis is missing.
        /// </summary>
        private SfWithStorageLifecyclePolicy WithStorageLifecyclePolicy(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 1 of b means no further attempt without WITH remains: it is set once the
            // WITH-less pass has started, or at once when the first MoveNext finds no token.
            uint b = 0;
            // Root index taken before any token is read, so Reset(a) at the end of a failed parse
            // puts the cursor back where it started.
            int a = default;
            Token _WITH = default;
            Token _STORAGE = default;
            Token _LIFECYCLE = default;
            Token _POLICY = default;
            SqlName Name = default;
            SqlName p = default;
            Token _ON = default;
            Token _LPAR = default;
            SqlColumnNameList cl = default;
            SqlColumnNameList l = default;
            Token _RPAR = default;
            // Holds the starting value of _WITH so that the retry without WITH can clear any WITH
            // token matched in the first pass.
            Token __WITH = _WITH;
            if (!s.MλAlloc(ref c))
                goto fail017;
            a = c.c.RootIndex;
            // Marks the position before the optional WITH so that Restore in the fail block can
            // rewind to it, whether WITH matched or not.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                // With no first token there is nothing to retry, so the flag is set and the fail
                // block will not loop back.
                b |= 1;
            }
            else
            {
                b &= ~1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _WITH = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    // A first token other than WITH is not final: the fail block rewinds and
                    // re-reads that same token as STORAGE in the WITH-less pass.
                    goto fail017;
                }
            }
        // Both passes continue here. In the second pass the first MoveNext again returns the token
        // that was tested against WITH.
        begin017:
            if (c.c.MoveNext())
            {
                // If any MoveNext in this chain finds no more tokens, its if block is skipped and
                // control falls through to fail017, the same as a mismatch.
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._STORAGE, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _STORAGE = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail017;
                }
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Tokens._LIFECYCLE, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        _LIFECYCLE = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        goto fail017;
                    }
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            _POLICY = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            goto fail017;
                        }
                        // The policy name is parsed on a child fragment created at the current
                        // position. The save point lets Rollback discard whatever Name consumed if
                        // it fails.
                        c.c.Save();
                        { Fragment<Token> s2 = c.c.CreateFragment(); Name = this.Name(ref s2); }
                        if (Name.MλIsFail())
                        {
                            c.c.Rollback();
                            goto fail017;
                        }
                        else
                        {
                            // Sync and Commit come before the next MoveNext, so the ON token is
                            // read after the tokens the Name rule took.
                            c.c.Sync();
                            c.c.Commit();
                            p = Name;
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)))
                                {
                                    MλMatched(c.c.Value);
                                    _ON = c.c.Value;
                                }
                                else
                                {
                                    MλFailed(c.c.Value);
                                    goto fail017;
                                }
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                                    {
                                        MλMatched(c.c.Value);
                                        _LPAR = c.c.Value;
                                    }
                                    else
                                    {
                                        MλFailed(c.c.Value);
                                        goto fail017;
                                    }
                                    // The column list between the parentheses is parsed by
                                    // ColumnNameList the same way, with its own save point, and
                                    // must succeed before RPAR is read.
                                    c.c.Save();
                                    { Fragment<Token> s2 = c.c.CreateFragment(); l = ColumnNameList(ref s2); }
                                    if (l.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        goto fail017;
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        cl = l;
                                        if (c.c.MoveNext())
                                        {
                                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                            {
                                                MλMatched(c.c.Value);
                                                _RPAR = c.c.Value;
                                            }
                                            else
                                            {
                                                MλFailed(c.c.Value);
                                                goto fail017;
                                            }
                                            // Only a fully matched RPAR leads to success; every
                                            // other path ends at fail017.
                                            goto done017;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        // Example: for STORAGE LIFECYCLE POLICY p ON (a), the first token fails as WITH, b is
        // still 0, so the cursor is restored, bit 1 is set and parsing restarts at begin017, where
        // STORAGE now matches. A second failure finds bit 1 set and gives up.
        fail017:
            if ((b & 1) == 0)
            {
                c.c.Restore();
                b |= 1;
                // Clearing _WITH keeps a WITH matched in the failed first pass out of the node
                // built by a successful second pass.
                _WITH = __WITH;
                goto begin017;
            }
            // Both passes have failed: the save point is dropped and the cursor goes back to its
            // root index before the default result is returned.
            c.c.Rollback();
            c.c.Reset(a);
            return default(SfWithStorageLifecyclePolicy);
        done017:
            c.c.SyncParent();
            // Passes every matched token along with the parsed name and column list. _WITH is
            // default here when the clause was written without WITH.
            return CreateWithStorageLifecyclePolicy(_WITH, _STORAGE, _LIFECYCLE, _POLICY, p, _ON, _LPAR, cl, _RPAR);
        }

        /// <summary>
        /// Matches [WITH] CONTACT ( pair, pair, ... ) using the same optional-WITH retry as
        /// WithStorageLifecyclePolicy. Each pair is parsed by ContactPurposePair and the pairs are
        /// separated by commas.
        /// </summary>
        private SfWithContactClause WithContactClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint b = 0;
            int a = default;
            Token _WITH = default;
            Token _CONTACT = default;
            Token _LPAR = default;
            System.Collections.Generic.IList<SfContactPurposePair> l = default;
            System.Collections.Generic.IList<Token> p = default;
            Token _RPAR = default;
            Token __WITH = _WITH;
            if (!s.MλAlloc(ref c))
                goto fail022;
            a = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                b |= 1;
            }
            else
            {
                b &= ~1u;
                // A mismatch here, or at any later token, sends control to fail022, which retries
                // once from the saved position without WITH.
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _WITH = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail022;
                }
            }
        begin022:
            if (c.c.MoveNext())
            {
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._CONTACT, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _CONTACT = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail022;
                }
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        _LPAR = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        goto fail022;
                    }
                    c.c.Save();
                    {
                        Fragment<Token> s2 = c.c.CreateFragment();
                        // Seq parses the comma-separated entries inside the parentheses, calling
                        // ContactPurposePair for each one. It fills l with the parsed pairs and p
                        // with a token list. Both lists go unchanged into CreateWithContactClause.
                        if (base.Seq<SfContactPurposePair, SfParser>(this, ref s2,
                            new BaseParser.SequenceElementParser<SfContactPurposePair, SfParser>((parser, fragment) => parser.ContactPurposePair(in fragment)),
                            Miberia.AnsiSql.Parser.Tokens._COMMA, ref l, ref p, false, 1, int.MaxValue).MλIsFail())
                        {
                            // If the list cannot be parsed, the child parse is rolled back and the
                            // whole clause fails, or is retried without WITH.
                            c.c.Rollback();
                            goto fail022;
                        }
                    }
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            _RPAR = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            goto fail022;
                        }
                        // Success requires the closing parenthesis right after the list. A missing
                        // RPAR or the end of input leads to fail022.
                        goto done022;
                    }
                }
            }
        // Same retry rule as fail017: rewind once and restart at begin022 without WITH, otherwise
        // reset to a and return the default value.
        fail022:
            if ((b & 1) == 0)
            {
                c.c.Restore();
                b |= 1;
                _WITH = __WITH;
                goto begin022;
            }
            c.c.Rollback();
            c.c.Reset(a);
            return default(SfWithContactClause);
        done022:
            c.c.SyncParent();
            // l and p are passed as Seq filled them, so the node receives both the pairs and the
            // collected tokens.
            return CreateWithContactClause(_WITH, _CONTACT, _LPAR, l, p, _RPAR);
        }

        /// <summary>
        /// Parses one name = name entry of a CONTACT list. There is no optional prefix and no
        /// retry, so any mismatch returns the default value straight away.
        /// </summary>
        private SfContactPurposePair ContactPurposePair(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int a = default;
            SqlName Name = default;
            SqlName p = default;
            Token _EQ = default;
            SqlName Name2 = default;
            SqlName l = default;
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;
                // The first name starts the entry. A failure there is rolled back before the
                // cursor is reset.
                c.c.Save();
                { Fragment<Token> s2 = c.c.CreateFragment(); Name = this.Name(ref s2); }
                if (Name.MλIsFail())
                {
                    c.c.Rollback();
                    goto fail036;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // p keeps the left-hand name and l keeps the right-hand name.
                    // CreateContactPurposePair receives them in that order, with the EQ token
                    // between them.
                    p = Name;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            _EQ = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            goto fail036;
                        }
                        // The right-hand side is again a full Name rule, not a single token, under
                        // its own save point.
                        c.c.Save();
                        { Fragment<Token> s2 = c.c.CreateFragment(); Name2 = this.Name(ref s2); }
                        if (Name2.MλIsFail())
                        {
                            c.c.Rollback();
                            goto fail036;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            l = Name2;
                            // The entry ends right after the second name. Commas between entries
                            // are handled by the Seq call in WithContactClause.
                            goto done036;
                        }
                    }
                }
            }
        // Reset(a) returns the cursor to the entry's starting root index so the caller sees no
        // tokens consumed.
        fail036: c.c.Reset(a);
            return default(SfContactPurposePair);
        done036: c.c.SyncParent();
            // Builds the entry from both names and the EQ token. This runs only after both names
            // parsed.
            return CreateContactPurposePair(p, _EQ, l);
        }

        /// <summary>
        /// Matches [WITH] TAG ( identifier = literal, ... ) with the same one-time retry without
        /// WITH. Each entry is parsed by TagValuePair.
        /// </summary>
        private SfWithTagOption WithTagOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint b = 0;
            int a = default(int);
            Token _WITH = default(Token);
            Token _TAG = default(Token);
            Token _LPAR = default(Token);
            System.Collections.Generic.IList<SqlNameExprValue> l = default(System.Collections.Generic.IList<SqlNameExprValue>);
            System.Collections.Generic.IList<Token> p = default(System.Collections.Generic.IList<Token>);
            Token _RPAR = default(Token);
            Token __WITH = default(Token);
            if (!s.MλAlloc(ref c))
                goto fail043;
            a = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                b |= 1;
            }
            else
            {
                b &= ~1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _WITH = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail043;
                }
            }
        begin043:
            if (c.c.MoveNext())
            {
                // TAG must come first in the WITH-less pass, or directly after WITH in the first
                // pass. Anything else leads to fail043.
                if (c.c.Value != null && c.c.Value.MλMatch(Tokens._TAG, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _TAG = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail043;
                }
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        _LPAR = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        goto fail043;
                    }
                    c.c.Save();
                    {
                        Fragment<Token> s2 = c.c.CreateFragment();
                        // Seq collects the comma-separated TagValuePair results into l and fills p
                        // with a token list, as in WithContactClause.
                        if (base.Seq<SqlNameExprValue, SfParser>(this, ref s2,
                            new BaseParser.SequenceElementParser<SqlNameExprValue, SfParser>((parser, fragment) => parser.TagValuePair(in fragment)),
                            Miberia.AnsiSql.Parser.Tokens._COMMA, ref l, ref p, false, 1, int.MaxValue).MλIsFail())
                        {
                            c.c.Rollback();
                            goto fail043;
                        }
                    }
                    c.c.Sync();
                    c.c.Commit();
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            _RPAR = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            goto fail043;
                        }
                        goto done043;
                    }
                }
            }
        // The WITH-less retry happens at most once, because bit 1 of b is set before control jumps
        // back to begin043.
        fail043:
            if ((b & 1) == 0)
            {
                c.c.Restore();
                b |= 1;
                _WITH = __WITH;
                goto begin043;
            }
            c.c.Rollback();
            c.c.Reset(a);
            return default(SfWithTagOption);
        done043:
            c.c.SyncParent();
            // _WITH is default when TAG was parsed without a leading WITH.
            return CreateWithTagOption(_WITH, _TAG, _LPAR, l, p, _RPAR);
        }

        /// <summary>
        /// Parses one identifier = literal entry of a TAG list. The key must be a single IDENT
        /// token, not a full Name, and the value must parse as a LiteralExpression.
        /// </summary>
        private SqlNameExprValue TagValuePair(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int a = default(int);
            Token _IDENT = default(Token);
            Token _EQ = default(Token);
            SqlExpr LiteralExpression = default(SqlExpr);
            SqlExpr p = default(SqlExpr);
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;
                // No save point is taken before the identifier and the equals sign. On failure
                // only Reset(a) undoes the tokens read.
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        _IDENT = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        goto fail050;
                    }
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            _EQ = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            goto fail050;
                        }
                        c.c.Save();
                        {
                            Fragment<Token> s2 = c.c.CreateFragment();
                            // The value is parsed by LiteralExpression on a child fragment. Any
                            // other expression makes LiteralExpression fail, and then the entry
                            // and the whole TAG list fail.
                            LiteralExpression = this.LiteralExpression(ref s2);
                        }
                        if (LiteralExpression.MλIsFail())
                        {
                            c.c.Rollback();
                            goto fail050;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            p = LiteralExpression;
                            goto done050;
                        }
                    }
                }
            }
        // Returns the default SqlNameExprValue, which Seq treats as a failed entry through
        // MλIsFail.
        fail050: c.c.Reset(a);
            return default(SqlNameExprValue);
        done050: c.c.SyncParent();
            // Builds the entry from the identifier token, the EQ token and the literal expression.
            return CreateNameExprValue(_IDENT, _EQ, p);
        }

        /// <summary>
        /// Matches [WITH] PRIOR NAMES ( name, name, ... ) using the same one-time retry without
        /// WITH. The list entries are Name results separated by commas.
        /// </summary>
        private SfWithPriorNames WithPriorNames(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint b = 0;
            int a = default(int);
            Token _WITH = default(Token);
            Token _PRIOR = default(Token);
            Token _NAMES = default(Token);
            Token _LPAR = default(Token);
            System.Collections.Generic.IList<SqlName> l = default(System.Collections.Generic.IList<SqlName>);
            System.Collections.Generic.IList<Token> p = default(System.Collections.Generic.IList<Token>);
            Token _RPAR = default(Token);
            Token __WITH = default(Token);
            if (!s.MλAlloc(ref c))
                goto fail057;
            a = c.c.RootIndex;
            c.c.Save();
            if (!c.c.MoveNext())
            {
                b |= 1;
            }
            else
            {
                b &= ~1u;
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _WITH = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail057;
                }
            }
        begin057:
            if (c.c.MoveNext())
            {
                // Once WITH has matched, PRIOR is required: a different token restarts the parse
                // without WITH, which then fails unless the first token was PRIOR.
                if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIOR, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    _PRIOR = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                    goto fail057;
                }
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NAMES, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        _NAMES = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                        goto fail057;
                    }
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            _LPAR = c.c.Value;
                        }
                        else
                        {
                            MλFailed(c.c.Value);
                            goto fail057;
                        }
                        c.c.Save();
                        {
                            Fragment<Token> s2 = c.c.CreateFragment();
                            // Here the element parser is the Name rule itself, so each list entry
                            // is a full SqlName. l collects the names and p collects a token list.
                            if (base.Seq<SqlName, SfParser>(this, ref s2,
                                new BaseParser.SequenceElementParser<SqlName, SfParser>((parser, fragment) => parser.Name(ref fragment)),
                                Miberia.AnsiSql.Parser.Tokens._COMMA, ref l, ref p, false, 1, int.MaxValue).MλIsFail())
                            {
                                c.c.Rollback();
                                goto fail057;
                            }
                        }
                        c.c.Sync();
                        c.c.Commit();
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                _RPAR = c.c.Value;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                                goto fail057;
                            }
                            goto done057;
                        }
                    }
                }
            }
        // Same rule as the other fail blocks: one rewind without WITH while bit 1 is clear, then
        // rollback, reset to a and return the default value.
        fail057:
            if ((b & 1) == 0)
            {
                c.c.Restore();
                b |= 1;
                _WITH = __WITH;
                goto begin057;
            }
            c.c.Rollback();
            c.c.Reset(a);
            return default(SfWithPriorNames);
        done057:
            c.c.SyncParent();
            // The node receives WITH, PRIOR, NAMES and the parentheses together with the name list
            // and token list from Seq.
            return CreateWithPriorNames(_WITH, _PRIOR, _NAMES, _LPAR, l, p, _RPAR);
        }
    }
}
