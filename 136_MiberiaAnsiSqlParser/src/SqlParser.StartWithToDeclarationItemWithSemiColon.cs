/*
 * Recursive-descent grammar rules for a SQL parser: each takes a token Fragment and returns an AST
 * node, or null when the input does not match. Every rule uses the same cursor protocol. It
 * allocates a cursor from the fragment with MλAlloc and records the start RootIndex. It then
 * matches keywords one token at a time, reporting each to MλFailed or MλMatched, and gives nested
 * rules a child fragment created right after Save. A nested result is kept with Sync and Commit or
 * discarded with Rollback, and SyncParent passes the consumed position back up before a node is
 * built. Reset to the recorded start undoes the whole attempt on failure, and rules chain into one
 * another, from DECLARE down to DeclarationItemWithSemiColon and from XMLNAMESPACES down to
 * ExprAliasWithAs.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        // StartWith
        protected virtual Miberia.AnsiSql.AST.SqlStartWith StartWith(in Fragment<Token> s)
        {
            // Matches START WITH followed by one required expression and builds the node through
            // CreateStartWith; the token and expression locals stay null until their own step
            // succeeds, so a partial match never reaches the factory.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Token tk_start = null;
            Token tk_with = null;
            Miberia.AnsiSql.AST.SqlExpr el_start = null;
            // If no cursor can be allocated, the whole body is skipped and control falls through
            // to the failure reset at the end.
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                if (c.c.MoveNext()) // Pick token 1
                {
                    // A null Value counts as a mismatch before MλMatch is ever called, so a cursor
                    // that has run past the available tokens cannot match START.
                    bool isStart = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._START, this, default(RObjectType));
                    if (!isStart)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tk_start = c.c.Value;
                        // WITH must be the very next token; anything else fails the whole rule,
                        // even though START was already reported as matched.
                        if (c.c.MoveNext()) // Pick token 2
                        {
                            bool isWith = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType));
                            if (!isWith)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                tk_with = c.c.Value;
                                // Save marks the position before the expression so Rollback can
                                // return to it if Expression fails; the child fragment created
                                // right after starts at that mark.
                                c.c.Save();
                                Fragment<Token> fragment = c.c.CreateFragment();
                                Miberia.AnsiSql.AST.SqlExpr expr = this.Expression(in fragment);
                                if (ObjectFailTest.MλIsFail(expr))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    // Sync then Commit adopts the position the child rule reached
                                    // and drops the saved mark; SyncParent then hands the final
                                    // position up to the caller's fragment.
                                    c.c.Sync();
                                    c.c.Commit();
                                    el_start = expr;
                                    c.c.SyncParent();
                                    return CreateStartWith(/* _START */ tk_start, /* _WITH */ tk_with, /* el_start */ el_start);
                                }
                            }
                        }
                    }
                }
            }
            // Every failed branch ends here; resetting to the RootIndex recorded at entry means a
            // caller trying another alternative sees no tokens consumed.
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // ConnectBy
        protected virtual Miberia.AnsiSql.AST.SqlConnectBy ConnectBy(in Fragment<Token> s)
        {
            // Same shape as StartWith, with CONNECT and BY as the two fixed keywords, one required
            // expression, and CreateConnectBy as the factory.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Token tk_connect = null;
            Token tk_by = null;
            Miberia.AnsiSql.AST.SqlExpr el_connect = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                if (c.c.MoveNext()) // Pick token 1
                {
                    bool isConnect = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CONNECT, this, default(RObjectType));
                    if (!isConnect)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tk_connect = c.c.Value;
                        if (c.c.MoveNext()) // Pick token 2
                        {
                            // BY has to follow CONNECT directly; a mismatch here leaves the
                            // expression unparsed and ends in the reset below.
                            bool isBy = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType));
                            if (!isBy)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                tk_by = c.c.Value;
                                c.c.Save();
                                Fragment<Token> fragment = c.c.CreateFragment();
                                Miberia.AnsiSql.AST.SqlExpr expr = this.Expression(in fragment);
                                if (ObjectFailTest.MλIsFail(expr))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    el_connect = expr;
                                    c.c.SyncParent();
                                    // Both keyword tokens go to the factory together with the
                                    // expression, so the node can keep the exact source tokens.
                                    return CreateConnectBy(/* _CONNECT */ tk_connect, /* _BY */ tk_by, /* el_connect */ el_connect);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // XmlNamespacesDeclaration
        protected virtual Miberia.AnsiSql.AST.SqlXmlNamespacesDeclaration XmlNamespacesDeclaration(in Fragment<Token> s)
        {
            // Matches XMLNAMESPACES, an opening parenthesis, a comma-separated run of values and a
            // closing parenthesis; the values and the separating commas are collected into two
            // separate lists that the factory receives together with all three fixed tokens.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Token tk_xmlnamespaces = null;
            Token tk_lpar = null;
            IList<Miberia.AnsiSql.AST.SqlXmlNamespacesValue> list__XmlNamespacesValue = null;
            IList<Token> list__COMMA = null;
            Token tk_rpar = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                if (c.c.MoveNext()) // Pick token 1
                {
                    bool isXmlNamespaces = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._XMLNAMESPACES, this, default(RObjectType));
                    if (!isXmlNamespaces)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tk_xmlnamespaces = c.c.Value;
                        if (c.c.MoveNext()) // Pick token 2
                        {
                            // The parenthesis must follow the keyword directly; no value parsing
                            // is attempted until both tokens have matched.
                            bool isLpar = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
                            if (!isLpar)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                tk_lpar = c.c.Value;
                                // The comma-separated run is parsed as one unit from this mark, so
                                // a failed run rolls back to just after the opening parenthesis.
                                c.c.Save(); // seq sq
                                Fragment<Token> fragment = c.c.CreateFragment();
                                // Seq receives the element parser that calls XmlNamespacesValue,
                                // the separator Tokens._COMMA, both lists by ref, and the
                                // arguments false, 1 and int.MaxValue; its bool? result is checked
                                // with the nullable fail test instead of the object one.
                                bool? sequence = base.Seq<Miberia.AnsiSql.AST.SqlXmlNamespacesValue, SqlParser>(
                                    this,
                                    ref fragment,
                                    new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.SqlXmlNamespacesValue, SqlParser>((p, element) => p.XmlNamespacesValue(in element)),
                                    Tokens._COMMA,
                                    ref list__XmlNamespacesValue,
                                    ref list__COMMA,
                                    false,
                                    1,
                                    int.MaxValue);
                                if (NullableFailTest.MλIsFail(sequence))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The closing parenthesis is only looked for after the run has
                                    // been committed, so the cursor already stands past the last
                                    // value.
                                    if (c.c.MoveNext()) // Pick token 3
                                    {
                                        bool isRpar = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                                        if (!isRpar)
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            tk_rpar = c.c.Value;
                                            c.c.SyncParent();
                                            // Both lists are passed as Seq filled them; the value
                                            // list and the comma list stay separate, so the
                                            // separators are kept as tokens in the node.
                                            return CreateXmlNamespacesDeclaration(/* _XMLNAMESPACES */ tk_xmlnamespaces, /* _LPAR */ tk_lpar, /* XmlNamespacesValue */ list__XmlNamespacesValue, /* _COMMA */ list__COMMA, /* _RPAR */ tk_rpar);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A missing or wrong closing parenthesis also ends here, discarding the values that
            // were already collected.
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // XmlNamespacesValue
        protected virtual Miberia.AnsiSql.AST.SqlXmlNamespacesValue XmlNamespacesValue(in Fragment<Token> s)
        {
            // Ordered choice among three alternatives, each tried from a fresh cursor allocated on
            // the same input fragment s; the first that parses is returned as is, so all three
            // node types have to be assignable to SqlXmlNamespacesValue.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            // One fragment variable is reused by every alternative, since each attempt creates its
            // own child fragment after its own Save.
            Fragment<Token> fragment;
            Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationDefault el_default = null;
            if (s.MλAlloc(ref c)) { // Pick production 1
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The DEFAULT form is tried first, so input starting with DEFAULT is claimed here
                // before the other forms get a chance.
                Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationDefault defaultDeclaration = this.XmlNamespacesDeclarationDefault(in fragment);
                if (ObjectFailTest.MλIsFail(defaultDeclaration))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    el_default = defaultDeclaration;
                    c.c.SyncParent();
                    // Returning here means a successful DEFAULT entry is never tried as NO DEFAULT
                    // or as an aliased expression.
                    return /* el_default */ el_default;
                }
            }
            // Reset between alternatives puts the cursor back at the starting token before the
            // next production allocates, so every alternative begins from the same place.
            c.c.Reset(match_begin_0); // fail
            Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationNoDefault el_no_default = null;
            if (s.MλAlloc(ref c)) { // Pick production 2
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save();
                fragment = c.c.CreateFragment();
                // The NO DEFAULT form is tried second and only after the DEFAULT form failed.
                Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationNoDefault noDefaultDeclaration = this.XmlNamespacesDeclarationNoDefault(in fragment);
                if (ObjectFailTest.MλIsFail(noDefaultDeclaration))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    el_no_default = noDefaultDeclaration;
                    c.c.SyncParent();
                    return /* el_no_default */ el_no_default;
                }
            }
            c.c.Reset(match_begin_0); // fail
            Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationLiteralAs el_literal = null;
            // The last alternative goes through ExprAliasWithAs, which accepts an expression with
            // or without an AS alias; it is tried only after both keyword forms have failed.
            if (s.MλAlloc(ref c)) { // Pick production 3
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save();
                fragment = c.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationLiteralAs literalDeclaration = this.XmlNamespacesDeclarationLiteralAs(in fragment);
                if (ObjectFailTest.MλIsFail(literalDeclaration))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    el_literal = literalDeclaration;
                    c.c.SyncParent();
                    return /* el_literal */ el_literal;
                }
            }
            c.c.Reset(match_begin_0); // fail
            // Null here means none of the three forms matched at this position.
            return null;
        }

        // XmlNamespacesDeclarationDefault
        protected virtual Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationDefault XmlNamespacesDeclarationDefault(in Fragment<Token> s)
        {
            // Matches DEFAULT followed by one expression; the expression is stored as el_uri and
            // passed with the DEFAULT token to CreateXmlNamespacesDeclarationDefault.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Token tk_default = null;
            Miberia.AnsiSql.AST.SqlExpr el_uri = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                if (c.c.MoveNext()) // Pick token 1
                {
                    // If the first token is not DEFAULT, nothing is consumed and
                    // XmlNamespacesValue moves on to its next alternative.
                    bool isDefault = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType));
                    if (!isDefault)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tk_default = c.c.Value;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlExpr expr = this.Expression(in fragment);
                        if (ObjectFailTest.MλIsFail(expr))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            el_uri = expr;
                            c.c.SyncParent();
                            return CreateXmlNamespacesDeclarationDefault(/* _DEFAULT */ tk_default, /* el_uri */ el_uri);
                        }
                    }
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // XmlNamespacesDeclarationNoDefault
        protected virtual Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationNoDefault XmlNamespacesDeclarationNoDefault(in Fragment<Token> s)
        {
            // Matches the two keywords NO DEFAULT and nothing after them; no nested rule is
            // called, so no child fragment or Save is needed.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Token tk_no = null;
            Token tk_default = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                if (c.c.MoveNext()) // Pick token 1
                {
                    bool isNo = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType));
                    if (!isNo)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tk_no = c.c.Value;
                        if (c.c.MoveNext()) // Pick token 2
                        {
                            bool isDefault = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType));
                            if (!isDefault)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                tk_default = c.c.Value;
                                // Only keyword tokens were consumed, so SyncParent is the only
                                // cursor step needed before building the node.
                                c.c.SyncParent();
                                return CreateXmlNAmespacesDeclarationNoDefault(/* _NO */ tk_no, /* _DEFAULT */ tk_default);
                            }
                        }
                    }
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // XmlNamespacesDeclarationLiteralAs
        protected virtual Miberia.AnsiSql.AST.SqlXmlNamespacesDeclarationLiteralAs XmlNamespacesDeclarationLiteralAs(in Fragment<Token> s)
        {
            // Delegates entirely to ExprAliasWithAs and wraps its result, so the node holds either
            // a bare expression or an alias node, depending on whether an AS suffix followed.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Miberia.AnsiSql.AST.SqlExpr el_literal_s = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlExpr aliased = this.ExprAliasWithAs(in fragment);
                if (ObjectFailTest.MλIsFail(aliased))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    el_literal_s = aliased;
                    c.c.SyncParent();
                    return CreateXmlNamespacesDeclarationLiteralAs(/* el_literal_s */ el_literal_s);
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // ExprAliasWithAs
        /*!
         * This macro gets a SqlExpr and aliases it: e.g. "VAL + 1 as X"
         */
        protected virtual Miberia.AnsiSql.AST.SqlExpr ExprAliasWithAs(in Fragment<Token> s)
        {
            // Parses a required expression and then an optional AS Name suffix; when the suffix is
            // absent or incomplete, only the expression's tokens are consumed and the expression
            // is returned unwrapped.
            CursorForFragment<Token> c = default;
            // Bit 0 of flags records that the optional suffix is settled: it is set when no token
            // follows the expression and cleared just before the suffix is tried.
            uint flags = 0;
            int match_begin_0 = 0;
            Miberia.AnsiSql.AST.SqlExpr el_expr = null;
            Token tkas = null;
            Miberia.AnsiSql.AST.SqlName el_alias = null;
            // saved snapshots the alias and the AS token from before the optional suffix, so a
            // failed suffix can put both back together with the cursor.
            bm<Miberia.AnsiSql.AST.SqlName, Token> saved = null; // <n = el_alias, tkas = tkas>
            bool matched = false;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save(); // opt sq
                Fragment<Token> fragment = c.c.CreateFragment();
                Miberia.AnsiSql.AST.SqlExpr expr = this.Expression(in fragment);
                // A missing expression fails the whole rule at once, since only the part after it
                // is optional.
                if (ObjectFailTest.MλIsFail(expr))
                {
                    c.c.Rollback();
                    c.c.Reset(match_begin_0); // fail
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                el_expr = expr;
                // This Save marks the point just after the expression, which Restore goes back to
                // if the AS suffix does not complete.
                c.c.Save();
                // When the expression used up the fragment there is no suffix to try, and the rule
                // counts as matched with no alias.
                if (!c.c.MoveNext())
                {
                    flags |= 1;
                    matched = true;
                }
                else
                {
                    // 4294967294 has every bit set except bit 0, so this clears only bit 0.
                    flags &= 4294967294;
                    // At this point el_alias and tkas are both still null, so the snapshot holds
                    // two nulls.
                    saved = new bm<Miberia.AnsiSql.AST.SqlName, Token>(/* el_alias */ el_alias, /* tkas */ tkas);
                    bool isAs = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType));
                    // Any token other than AS, for example a following comma or parenthesis, ends
                    // the attempt; matched stays false and the restore below gives that token
                    // back.
                    if (!isAs)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tkas = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        Miberia.AnsiSql.AST.SqlName name = this.Name(in fragment);
                        // If AS is present but no Name follows, the AS token is given back as
                        // well: tkas was already set, but the restore below resets it from the
                        // snapshot.
                        if (ObjectFailTest.MλIsFail(name))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            el_alias = name;
                            matched = true;
                        }
                    }
                }
            }
            // Reaching this point unmatched after a tried suffix means bit 0 is clear, so the
            // restore path runs and only the expression is kept.
            if (!matched)
            {
                if ((flags & 1) == 0) // RESTORE
                {
                    c.c.Restore();
                    flags |= 1;
                    el_alias = saved.n;
                    tkas = saved.tkas;
                }
                else
                {
                    c.c.Rollback();
                    c.c.Reset(match_begin_0); // fail
                    return null;
                }
            }
            c.c.SyncParent();
            // tkas decides the result shape: null gives the bare expression and a token gives an
            // alias node; for VAL + 1 AS X the alias node wraps VAL + 1 and an AS clause built
            // from the AS token and the name X, while for VAL + 1 followed by a comma, VAL + 1
            // comes back as is.
            if (tkas is null)
            {
                return el_expr;
            }
            return CreateExprAlias(el_expr, CreateAsClause(tkas, el_alias));
        }

        // DeclareStatement
        /// <summary>
        /// Command DECLARE statement
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDeclareStatement DeclareStatement(in Fragment<Token> s)
        {
            // Matches the DECLARE keyword followed by one or more declaration items, each closed
            // by a semicolon, through DeclarationItemList.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Token tk_declare = null;
            Miberia.AnsiSql.AST.SqlDeclareStatementBody el_body = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                if (c.c.MoveNext()) // Pick token 1
                {
                    bool isDeclare = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DECLARE, this, default(RObjectType));
                    if (!isDeclare)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tk_declare = c.c.Value;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        // The whole item list is parsed as one nested rule, so an empty list fails
                        // DECLARE as a whole.
                        Miberia.AnsiSql.AST.SqlDeclareStatementBody body = this.DeclarationItemList(in fragment);
                        if (ObjectFailTest.MλIsFail(body))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            el_body = body;
                            c.c.SyncParent();
                            return CreateDeclareStatement(/* _DECLARE */ tk_declare, /* el_body */ el_body);
                        }
                    }
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // DeclareStatementWithOutKeyword
        /// <summary>
        /// Command DECLARE statement
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlDeclareStatement DeclareStatementWithOutKeyword(in Fragment<Token> s)
        {
            // Same body as DeclareStatement without the leading keyword; it calls the one-argument
            // CreateDeclareStatement overload, so no DECLARE token is passed to the factory.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Miberia.AnsiSql.AST.SqlDeclareStatementBody el_declequiv = null;
            if (s.MλAlloc(ref c)) { // Pick production 1
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                // Because there is no keyword in front, any input that begins with a valid
                // declaration item succeeds here.
                Miberia.AnsiSql.AST.SqlDeclareStatementBody body = this.DeclarationItemList(in fragment);
                if (ObjectFailTest.MλIsFail(body))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    el_declequiv = body;
                    c.c.SyncParent();
                    return CreateDeclareStatement(/* el_declequiv */ el_declequiv);
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // DeclarationItemList
        protected virtual Miberia.AnsiSql.AST.SqlDeclareStatementBody DeclarationItemList(in Fragment<Token> s)
        {
            // Collects DeclarationItemWithSemiColon results greedily until one fails, and succeeds
            // only when at least one item was collected.
            CursorForFragment<Token> c = default;
            // Bit 0 of flags is set once any item has been added, and the success check after the
            // loop depends on it.
            uint flags = 0;
            int match_begin_0 = 0;
            IList<Miberia.AnsiSql.AST.SqlDeclarationItemWithSemiColon> list__DeclarationItemWithSemiColon = null;
            Miberia.AnsiSql.AST.SqlDeclarationItemWithSemiColon el_el = null;
            int match_length_0 = 0;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                flags &= 4294967294;
                // The list starts null, so the recorded length starts at 0.
                match_length_0 = (list__DeclarationItemWithSemiColon is null ? 0 : list__DeclarationItemWithSemiColon.Count);
                while (true)
                {
                    // Each round marks the position first, so an item that fails part-way is
                    // rolled back and the tokens it consumed are given back before the loop ends.
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    el_el = this.DeclarationItemWithSemiColon(in fragment);
                    // The loop has no other exit; it stops at the first item that does not parse.
                    if (ObjectFailTest.MλIsFail(el_el))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    RuntimeOps.AddBinding(ref list__DeclarationItemWithSemiColon, el_el);
                    flags |= 1;
                    // match_length_0 follows the count after the latest successful item; for three
                    // complete items followed by an item with no semicolon, the loop keeps three,
                    // rolls back the fourth, and the length is 3.
                    match_length_0 = (list__DeclarationItemWithSemiColon is null ? 0 : list__DeclarationItemWithSemiColon.Count);
                }
                // With zero items bit 0 stays clear and the rule fails, so DECLARE with no item
                // after it is rejected.
                if ((flags & 1) != 0) // SEQ s
                {
                    // SetLength cuts the list to the recorded count before it goes to the factory.
                    RuntimeOps.SetLength(list__DeclarationItemWithSemiColon, match_length_0);
                    c.c.SyncParent();
                    return CreateDeclarationItemList(/* el_el */ list__DeclarationItemWithSemiColon);
                }
            }
            c.c.Reset(match_begin_0); // fail
            return null;
        }

        // DeclarationItemWithSemiColon
        protected virtual Miberia.AnsiSql.AST.SqlDeclarationItemWithSemiColon DeclarationItemWithSemiColon(in Fragment<Token> s)
        {
            // Matches one DeclareItem followed by a semicolon; the semicolon belongs to this rule,
            // so an item without one fails here and DeclarationItemList stops at it.
            CursorForFragment<Token> c = default;
            int match_begin_0 = 0;
            Miberia.AnsiSql.AST.ISqlDeclarationItem el_declare_item_0 = null;
            Token tk_scolon = null;
            if (s.MλAlloc(ref c)) { // allocate
                match_begin_0 = c.c.RootIndex; // save begin RootIndex
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                Miberia.AnsiSql.AST.ISqlDeclarationItem item = this.DeclareItem(in fragment);
                if (ObjectFailTest.MλIsFail(item))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    el_declare_item_0 = item;
                    // The semicolon is read straight from the cursor after the item was committed;
                    // if it is missing, the Reset below also gives back the committed item's
                    // tokens.
                    if (c.c.MoveNext()) // Pick token 1
                    {
                        bool isSemiColon = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SCOLON, this, default(RObjectType));
                        if (!isSemiColon)
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            tk_scolon = c.c.Value;
                            c.c.SyncParent();
                            return CreateDeclarationItemWithSemiColon(/* el_declare_item_0 */ el_declare_item_0, /* _SCOLON */ tk_scolon);
                        }
                    }
                }
            }
            // The semicolon case and the missing-item case both reset to the entry index, so
            // DeclarationItemList's rollback finds the cursor unchanged.
            c.c.Reset(match_begin_0); // fail
            return null;
        }
    }
}
