/*
 * Parses six procedural-SQL expression forms: a collection's '.EXISTS(expr)' tail,
 * NAME%FOUND/ISOPEN/NOTFOUND, SQL%FOUND/ISOPEN/NOTFOUND, SQL%ROWCOUNT or SQL%BULK_ROWCOUNT with an
 * optional parenthesised argument, a placeholder expression, and
 * NAME.COUNT/FIRST/LAST/LIMIT/NEXT/PRIOR with an optional argument. Each rule gets a cursor from
 * the incoming fragment with MλAlloc and reads RootIndex. It then walks the tokens in grammar
 * order, reporting each test through MλMatched or MλFailed. Nested rules (Name, Expression,
 * PlPlaceHolder) are called between Save and either Rollback or Sync plus Commit. A full match
 * calls SyncParent and hands the collected tokens and nodes to a Create... factory. Any mismatch
 * falls through to Reset(rootIndex) and a null result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.Ora.Parser
{
    using Sql.Ast;

    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
    {

        #region Rules
    /// <summary>
    /// Parses only the tail '.' EXISTS '(' Expression ')'. The collection expression is already
    /// parsed by the caller and arrives as collectionExpr. It is never read from s and is only
    /// forwarded to CreatePlCollectionExists. Returns null when allocation fails or any step
    /// mismatches.
    /// </summary>
    protected virtual OraPlCollectionExists PlCollectionExists(
        SqlExpr collectionExpr,
        in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;

        // rootIndex keeps its initial 0 unless allocation succeeds. Either way, control ends at
        // the shared Reset below unless a node is returned.
        if (s.MλAlloc(ref c))
        {
            // Read before any MoveNext, so every failing path below resets with the value taken
            // before this rule consumed a token.
            rootIndex = c.c.RootIndex;

            // "PlCollectionExists"	->	'.' _EXISTS
            // 										. _LPAR
            // 										. Expression
            // 										. _RPAR;
            #region pat_0

            Token textDot;
            Token textExists;
            Token lPar;
            Miberia.AnsiSql.AST.SqlExpr index;
            Token rPar;

            // Each terminal has the same shape. MoveNext is called, then the current Value must be
            // non-null and MλMatch the expected token kind. The result is reported through
            // MλFailed or MλMatched, and on a match the token is kept. A false MoveNext skips the
            // test and its MλFailed report entirely.
            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    textDot = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EXISTS, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            textExists = c.c.Value;

                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    lPar = c.c.Value;

                                    // Nested-rule protocol used throughout this file: Save, build
                                    // a fragment at the current point, and call the rule. On
                                    // failure Rollback; on success Sync then Commit, before the
                                    // next terminal is read.
                                    c.c.Save();
                                    var fragment = c.c.CreateFragment();
                                    index = this.Expression(ref fragment);

                                    // A failed argument leaves nothing else to run in this branch,
                                    // so the method falls to the final Reset and returns null. For
                                    // example, if Expression rejects the ')' in "x.EXISTS()", no
                                    // node is built.
                                    if (index.MλIsFail())
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();

                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                            {
                                                this.MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(c.c.Value);
                                                rPar = c.c.Value;

                                                // SyncParent is called only on the success path,
                                                // just before the node is built. No failing path in
                                                // this file calls it.
                                                c.c.SyncParent();
                                                // Arguments go in source order, with the caller's
                                                // collection expression first and the parsed
                                                // argument as index.
                                                return this.CreatePlCollectionExists(
                                                    collectionExpr,
                                                    textDot,
                                                    textExists,
                                                    lPar,
                                                    index,
                                                    rPar);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion pat_0
        }

        // Shared failure exit for every mismatch above.
        c.c.Reset(rootIndex);
        return null;
    }


    /// <summary>
    /// Matches Name '%' followed by one of FOUND, ISOPEN or NOTFOUND, as in "c1%ISOPEN". Unlike
    /// PlCollectionExists, a failed allocation returns null at once without reaching Reset.
    /// </summary>
    protected virtual OraPlNamedCursorPercentBoolean PlNamedCursorPercentBoolean(
        in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        if (!s.MλAlloc(ref c))
        {
            return null;
        }

        var rootIndex = c.c.RootIndex;

        // "PlNamedCursorPercentBoolean"	->	Name
        // 										. '%'
        // 										. _FOUND
        // 										| _ISOPEN
        // 										| _NOTFOUND

        #region pat_0

        Miberia.AnsiSql.AST.SqlName name;
        Miberia.AnsiSql.AST.SqlName nameExpr;

        Token textPerc;

        Token resultToken;

        c.c.Save();
        var fragment = c.c.CreateFragment();
        // The name is parsed through the nested-rule protocol. nameExpr only carries the same
        // value on to the factory.
        name = this.Name(ref fragment);

        if (name.MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();

            nameExpr = name;

            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    textPerc = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        // Saved before the alternatives so the Rollback on the no-match branch can
                        // undo this point.
                        c.c.Save();

                        // Alternatives are tested in order against the same current token, with no
                        // MoveNext between them. For "c1%NOTFOUND", FOUND and then ISOPEN fail and
                        // are each reported through MλFailed before the third test matches.
                        var matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOUND, this, default(RObjectType));
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ISOPEN, this, default(RObjectType));
                        }
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOTFOUND, this, default(RObjectType));
                        }

                        // When all three fail, MλFailed has been called three times for the same
                        // token, once per alternative. Rollback then precedes the final Reset.
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            c.c.Rollback();
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            // Keeps whichever keyword matched. The factory gets the token itself
                            // and must tell the three cases apart by its kind.
                            resultToken = c.c.Value;

                            c.c.SyncParent();
                            return this.CreatePlNamedCursorPercentBoolean(
                                nameExpr,
                                textPerc,
                                resultToken);
                        }
                    }
                }
            }
        }

        #endregion pat_0

        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Has the same three keywords as PlNamedCursorPercentBoolean, but the first element is the
    /// literal SQL token. No nested rule is called, so "SQL%FOUND" is matched purely token by
    /// token.
    /// </summary>
    protected virtual OraPlSqlPercentBoolean PlSqlPercentBoolean(
        in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        if (!s.MλAlloc(ref c))
        {
            return null;
        }

        var rootIndex = c.c.RootIndex;

        // "PlSqlPercentBoolean"	->	_SQL
        // 								. '%'
        // 								. _FOUND
        // 								| _ISOPEN
        // 								| _NOTFOUND

        #region pat_0

        Token textSql;

        Token textPerc;

        Token resultToken;

        if (c.c.MoveNext())
        {
            if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SQL, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
            }
            else
            {
                this.MλMatched(c.c.Value);
                textSql = c.c.Value;

                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        textPerc = c.c.Value;

                        if (c.c.MoveNext())
                        {
                            // Saved so the Rollback after three failed alternatives has a matching
                            // point.
                            c.c.Save();

                            // Uses the same ordered test as PlNamedCursorPercentBoolean: FOUND,
                            // then ISOPEN, then NOTFOUND, each miss reported before the next try.
                            var matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOUND, this, default(RObjectType));
                            if (!matched)
                            {
                                this.MλFailed(c.c.Value);
                                matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ISOPEN, this, default(RObjectType));
                            }
                            if (!matched)
                            {
                                this.MλFailed(c.c.Value);
                                matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._NOTFOUND, this, default(RObjectType));
                            }

                            // No keyword matched, so the method rolls back here and then resets at
                            // the shared exit.
                            if (!matched)
                            {
                                this.MλFailed(c.c.Value);
                                c.c.Rollback();
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                resultToken = c.c.Value;

                                c.c.SyncParent();
                                return this.CreatePlSqlPercentBoolean(
                                    textSql,
                                    textPerc,
                                    resultToken);
                            }
                        }
                    }
                }
            }
        }

        #endregion pat_0

        c.c.Reset(rootIndex);
        return null;
    }


    /// <summary>
    /// Matches SQL '%' followed by ROWCOUNT or BULK_ROWCOUNT, then an optional '(' Expression ')'.
    /// Examples are "SQL%ROWCOUNT" and "SQL%BULK_ROWCOUNT(i)".
    /// </summary>
    protected virtual OraPlSqlPercentNumeric PlSqlPercentNumeric(
        in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        if (!s.MλAlloc(ref c))
        {
            return null;
        }

        var rootIndex = c.c.RootIndex;

        // "PlSqlPercentNumeric"	->	_SQL
        // 									. '%'
        // 									. ( _ROWCOUNT | _BULK_ROWCOUNT )
        // 									  [ _LPAR Expression _RPAR ]

        #region pat_0

        Token textSql;

        Token perc;

        Token textRowCount;

        // The three optional parts start null because the argument group may be absent. In that
        // case the factory receives all three as null.
        Token lpar = null;

        Miberia.AnsiSql.AST.SqlExpr expr = null;

        Token rpar = null;

        if (c.c.MoveNext())
        {
            if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SQL, this, default(RObjectType))))
            {
                this.MλFailed(c.c.Value);
            }
            else
            {
                this.MλMatched(c.c.Value);
                textSql = c.c.Value;

                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        perc = c.c.Value;

                        if (c.c.MoveNext())
                        {
                            // Saved before the two-way keyword test so a miss can be rolled back.
                            c.c.Save();

                            // ROWCOUNT is tried first, then BULK_ROWCOUNT, both against the same
                            // token.
                            var matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._ROWCOUNT, this, default(RObjectType));
                            if (!matched)
                            {
                                this.MλFailed(c.c.Value);
                                matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._BULK_ROWCOUNT, this, default(RObjectType));
                            }

                            if (!matched)
                            {
                                this.MλFailed(c.c.Value);
                                c.c.Rollback();
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                // Holds either keyword, despite the name.
                                textRowCount = c.c.Value;

                                // Saved before looking past the keyword so the whole optional
                                // group can be undone with Restore.
                                c.c.Save();
                                // If there is no further token, the optional group is skipped with
                                // no MλFailed report, and the node is still built with null
                                // argument parts.
                                if (c.c.MoveNext())
                                {
                                    // Becomes true only once ')' has matched, so it stands for the
                                    // whole group.
                                    var argumentMatched = false;

                                    // For "SQL%ROWCOUNT + 1", '+' fails this test and is reported
                                    // through MλFailed. The group is then restored and the rule
                                    // still succeeds without an argument.
                                    if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                                    {
                                        this.MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(c.c.Value);
                                        lpar = c.c.Value;

                                        c.c.Save();
                                        var fragment = c.c.CreateFragment();
                                        expr = this.Expression(ref fragment);

                                        if (expr.MλIsFail())
                                        {
                                            // This Rollback pairs with the Save made just before
                                            // Expression. The Save taken before the '(' check is
                                            // answered by the Restore below.
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();

                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                                else
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    rpar = c.c.Value;
                                                    argumentMatched = true;
                                                }
                                            }
                                        }
                                    }

                                    // Clearing all three after Restore keeps the optional part
                                    // all-or-nothing. For "SQL%BULK_ROWCOUNT(1" with no ')', lpar
                                    // and expr were already set. They are nulled here, so the
                                    // factory never sees a half group.
                                    if (!argumentMatched)
                                    {
                                        c.c.Restore();
                                        rpar = null;
                                        expr = null;
                                        lpar = null;
                                    }
                                }

                                // Reached whether or not the optional group matched. A failed
                                // group never fails this rule.
                                c.c.SyncParent();
                                return this.CreatePlSqlPercentNumeric(
                                    textSql,
                                    perc,
                                    textRowCount,
                                    lpar,
                                    expr,
                                    rpar);
                            }
                        }
                    }
                }
            }
        }

        #endregion pat_0

        // Reached only when SQL, '%' or the keyword did not match.
        c.c.Reset(rootIndex);
        return null;
    }


    /// <summary>
    /// Wraps a single PlPlaceHolder parse and reads no token directly. Here the fragment is passed
    /// with in, whereas Name and Expression take it by ref.
    /// </summary>
    protected virtual OraPlPlaceHolderExpr PlPlaceHolderExpr(
        in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var rootIndex = 0;

        if (s.MλAlloc(ref c))
        {
            rootIndex = c.c.RootIndex;

            // "PlPlaceHolderExpr"	->	PlPlaceHolder

            #region pat_0

            OraPlPlaceHolder plPlaceHolder;

            OraPlPlaceHolder resultNode;

            c.c.Save();
            var fragment = c.c.CreateFragment();
            plPlaceHolder = this.PlPlaceHolder(in fragment);

            if (plPlaceHolder.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                // The placeholder node is passed on unchanged. The factory wraps it as an
                // expression.
                resultNode = plPlaceHolder;

                c.c.SyncParent();
                return this.CreatePlPlaceHolderExpr(resultNode);
            }

            #endregion pat_0
        }

        // Reached only when PlPlaceHolder failed.
        c.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches Name '.' followed by one of six method keywords, then an optional '(' Expression
    /// ')'. Examples are "t.COUNT" and "t.NEXT(i)".
    /// </summary>
    protected virtual OraPlCollectionNumericSubExpr PlCollectionNumericSubExpr(
        in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        if (!s.MλAlloc(ref c))
        {
            return null;
        }

        var rootIndex = c.c.RootIndex;

        // "PlCollectionNumericSubExpr"	->	Name
        // 											. '.'
        // 											. ( _COUNT | _FIRST | _LAST | _LIMIT | _NEXT | _PRIOR )
        // 											  [ _LPAR Expression _RPAR ]

        Miberia.AnsiSql.AST.SqlName name;
        Miberia.AnsiSql.AST.SqlName nameExpr;

        Token textDot;

        Token textCount;

        Token lpar = null;

        Miberia.AnsiSql.AST.SqlExpr expr = null;

        Token rpar = null;

        c.c.Save();
        var fragment = c.c.CreateFragment();
        // The leading name uses the nested-rule protocol. Its failure falls straight to the final
        // Reset.
        name = this.Name(ref fragment);

        if (name.MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();

            nameExpr = name;

            if (c.c.MoveNext())
            {
                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    textDot = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        // Saved before the six-way keyword test so a miss can be rolled back.
                        c.c.Save();

                        // The six keywords are tested in order against one token. For "t.LIMIT",
                        // COUNT, FIRST and LAST each fail and are reported through MλFailed before
                        // LIMIT matches on the fourth test.
                        var matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COUNT, this, default(RObjectType));
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FIRST, this, default(RObjectType));
                        }
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LAST, this, default(RObjectType));
                        }
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIMIT, this, default(RObjectType));
                        }
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NEXT, this, default(RObjectType));
                        }
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            matched = c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIOR, this, default(RObjectType));
                        }

                        // All six failed, so the same token has been reported six times, followed
                        // by Rollback.
                        if (!matched)
                        {
                            this.MλFailed(c.c.Value);
                            c.c.Rollback();
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            // Holds whichever of the six keywords matched, not only COUNT.
                            textCount = c.c.Value;

                            // The optional argument group works as in PlSqlPercentNumeric: Save,
                            // try '(' Expression ')', and on any miss Restore and clear all three.
                            c.c.Save();
                            if (c.c.MoveNext())
                            {
                                var argumentMatched = false;

                                if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    lpar = c.c.Value;

                                    c.c.Save();
                                    // The fragment variable is reused, but it is rebuilt at the
                                    // current point, so Expression starts after '(' and not at the
                                    // leading name.
                                    fragment = c.c.CreateFragment();
                                    expr = this.Expression(ref fragment);

                                    if (expr.MλIsFail())
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();

                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value != null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
                                            {
                                                this.MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                this.MλMatched(c.c.Value);
                                                rpar = c.c.Value;
                                                argumentMatched = true;
                                            }
                                        }
                                    }
                                }

                                // All-or-nothing reset of the argument parts, so "t.NEXT(i"
                                // without ')' yields a node with no argument.
                                if (!argumentMatched)
                                {
                                    c.c.Restore();
                                    rpar = null;
                                    expr = null;
                                    lpar = null;
                                }
                            }

                            c.c.SyncParent();
                            // The name is converted with ToNameExpr before it reaches the factory,
                            // whereas PlNamedCursorPercentBoolean passes its SqlName as is.
                            return this.CreatePlCollectionNumericSubExpr(
                                (nameExpr).ToNameExpr(),
                                textDot,
                                textCount,
                                lpar,
                                expr,
                                rpar);
                        }
                    }
                }
            }
        }

        // Reached when the name, the '.' or the method keyword failed.
        c.c.Reset(rootIndex);
        return null;
    }


    #endregion Rules
    }
}
