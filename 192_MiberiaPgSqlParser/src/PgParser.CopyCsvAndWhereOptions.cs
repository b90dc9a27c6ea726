/*
 * Parses the option clauses of a COPY statement in PgParser: the CSV FORCE options, a
 * parenthesised query, an optional-WITH list of with-options, and a WHERE clause. Every rule
 * follows the same pattern. It gets a cursor from the input fragment and records its root index.
 * It then matches keyword tokens with MoveNext and MλMatch, reporting each through MλMatched or
 * MλFailed. Sub-rules run on a child fragment between Save and either Rollback or Sync plus
 * Commit. On success the rule calls SyncParent and builds a node through a Create factory; on
 * failure it resets to the recorded index and returns null or a default Choice.
 */
#pragma warning disable 1591

namespace Miberia.Pg.Sql.Parser
{
    using System;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.Parser;

#nullable enable
    
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Pg.Sql.Ast;

#nullable disable


    
    public partial class PgParser: Miberia.AnsiSql.Parser.SqlParser
    {

        // CopyCsvOptions
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   COPY_CSVOPTION = COPY_CSVFORCENOTNULL | COPY_CSVFORCEQUOTE | COPY_WITHE | COPY_WITHH | COPY_WITHQ;
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   -0- Part 
    /// "IPgCopyCsvOption" fragment CSVOPTION(  ) = Sequence( COPY_CSVFORCENOTNULL, COPY_CSVFORCEQUOTE, COPY_WITHE, COPY_WITHH, COPY_WITHQ );
    ///    -1- Choice 
    ///   
    /// "IPgCopyCsvOption" fragment CSVOPTION( ) = 
    /// { 
    /// COPY_CSVFORCENOTNULL;
    /// /COPY_CSVFORCEQUOTE;
    /// /COPY_WITHE;
    /// /COPY_WITHH;
    /// /COPY_WITHQ;
    /// } <fail>;
    ///   -2- Atom CSVOPTION1
    /// "IPgCopyCsvOption" fragment CSVOPTION1( ) = COPY_CSVFORCENOTNULL;
    ///    -1- NonTerminal COPY_CSVFORCENOTNULL
    ///   -3- Atom CSVOPTION2
    /// "IPgCopyCsvOption" fragment CSVOPTION2( ) = COPY_CSVFORCEQUOTE;
    ///    -1- NonTerminal COPY_CSVFORCEQUOTE
    ///   -4- Atom CSVOPTION3
    /// "IPgCopyCsvOption" fragment CSVOPTION3( ) = COPY_WITHE;
    ///    -1- NonTerminal COPY_WITHE
    ///   -5- Atom CSVOPTION4
    /// "IPgCopyCsvOption" fragment CSVOPTION4( ) = COPY_WITHH;
    ///    -1- NonTerminal COPY_WITHH
    ///   -6- Atom CSVOPTION5
    /// "IPgCopyCsvOption" fragment CSVOPTION5( ) = COPY_WITHQ;
    ///    -1- NonTerminal COPY_WITHQ
    /// </summary>
    protected virtual IPgCopyCsvOption CopyCsvOptions(in Fragment<Token> s)
    {
        // Tries five CSV options as an ordered choice, and the first one that matches is returned
        // without trying the rest. Each attempt takes a fresh cursor from s, stores its root index
        // in _f and parses on a child fragment. The order matters because FORCE NOT NULL and FORCE
        // QUOTE both begin with FORCE. For FORCE QUOTE input, the first attempt matches FORCE and
        // then fails on NOT. The Reset to _f then lets the second attempt start again at FORCE.
        CursorForFragment<Token> _c;
        int _f = 0;
        IPgCopyCsvOption _0Λ0 = null;
        IPgCopyCsvOption _0Λ1 = null;
        IPgCopyCsvOption _1Λ0 = null;
        IPgCopyCsvOption _1Λ1 = null;
        PgCopyWithEscape _2Λ0 = null;
        PgCopyWithEscape _2Λ1 = null;
        PgCopyWithHeader _3Λ0 = null;
        PgCopyWithHeader _3Λ1 = null;
        PgCopyWithQuote _4Λ0 = null;
        PgCopyWithQuote _4Λ1 = null;
        Fragment<Token> _ΛHyp90;
        // If no cursor can be allocated from s, this attempt is skipped and control goes straight
        // to the Reset and the next alternative.
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            _ΛHyp90 = _c.c.CreateFragment();
            _0Λ0 = CopyCsvForceNotNull(in _ΛHyp90);
            // A failed child parse is undone with Rollback to the state kept by Save. A success is
            // kept with Sync and Commit before jumping to the return label.
            if ((MatcherOps.MλIsFail(_0Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _0Λ1 = _0Λ0;
                goto CSVOPTION1;
            }

        }

        // Runs after a failed or skipped attempt and rewinds to the index taken at the start, so
        // the next alternative sees the same tokens.
        _c.c.Reset(_f);
        goto CSVOPTION2;
        CSVOPTION1:
        _c.c.SyncParent();
        return _0Λ1;
        CSVOPTION2:
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            _ΛHyp90 = _c.c.CreateFragment();
            _1Λ0 = CopyCsvForceQuote(in _ΛHyp90);
            if ((MatcherOps.MλIsFail(_1Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _1Λ1 = _1Λ0;
                goto CSVOPTION3;
            }

        }

        _c.c.Reset(_f);
        goto CSVOPTION4;
        CSVOPTION3:
        _c.c.SyncParent();
        return _1Λ1;
        CSVOPTION4:
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            _ΛHyp90 = _c.c.CreateFragment();
            _2Λ0 = CopyWithEscape(in _ΛHyp90);
            if ((MatcherOps.MλIsFail(_2Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _2Λ1 = _2Λ0;
                goto CSVOPTION5;
            }

        }

        _c.c.Reset(_f);
        goto CSVOPTION6;
        CSVOPTION5:
        _c.c.SyncParent();
        return _2Λ1;
        CSVOPTION6:
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            _ΛHyp90 = _c.c.CreateFragment();
            _3Λ0 = CopyWithHeader(in _ΛHyp90);
            if ((MatcherOps.MλIsFail(_3Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _3Λ1 = _3Λ0;
                goto CSVOPTION7;
            }

        }

        _c.c.Reset(_f);
        goto CSVOPTION8;
        CSVOPTION7:
        _c.c.SyncParent();
        return _3Λ1;
        CSVOPTION8:
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            _ΛHyp90 = _c.c.CreateFragment();
            _4Λ0 = CopyWithQuote(in _ΛHyp90);
            if ((MatcherOps.MλIsFail(_4Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _4Λ1 = _4Λ0;
                goto CSVOPTION9;
            }

        }

        _c.c.Reset(_f);
        goto CSVOPTION10;
        CSVOPTION9:
        _c.c.SyncParent();
        return _4Λ1;
        // Reached only when all five alternatives have failed; null signals that no CSV option
        // matched.
        CSVOPTION10:
        return null;
    }

        // CopyCsvForceNotNull
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   COPY_CSVFORCENOTNULL = _FORCE + _NOT + /(_NULL, _*) NAME_LIST;
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   CSVFORCENOTNULL Part 
    /// "IPgCopyCsvOption" fragment CSVFORCENOTNULL(  ) = Sequence( IDENT__FORCE0, IDENT__NOT, IDENT__NULL1, fragment<SqlNameList> NAMELIST_ );
    ///    CSVFORCENOTNULL Sequence( IDENT__FORCE0, IDENT__NOT, IDENT__NULL1, fragment<SqlNameList> NAMELIST_ );
    /// </summary>
    protected virtual IPgCopyCsvOption CopyCsvForceNotNull(in Fragment<Token> s)
    {
        // Matches FORCE, NOT and NULL as three consecutive tokens, then a name list on a child
        // fragment. The option is built from the three keyword tokens and the list. A null token
        // counts as a mismatch and is reported through MλFailed; running out of tokens skips that
        // report. Every failure falls through to the Reset at the end and yields null.
        CursorForFragment<Token> _c;
        int _f = 0;
        Token _0;
        Token _1 = default;
        Token _2 = default;
        SqlNameList _3Λ = default;
        SqlNameList _3Λ0;
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            if (_c.c.MoveNext())
            {
                if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._FORCE, this, default(RObjectType)))
                {
                    MλFailed(_c.c.Value);
                }
                else
                {
                    MλMatched(_c.c.Value);
                    _0 = _c.c.Value;
                    if (_c.c.MoveNext())
                    {
                        if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._NOT, this, default(RObjectType)))
                        {
                            MλFailed(_c.c.Value);
                        }
                        else
                        {
                            MλMatched(_c.c.Value);
                            _1 = _c.c.Value;
                            if (_c.c.MoveNext())
                            {
                                if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._NULL, this, default(RObjectType)))
                                {
                                    MλFailed(_c.c.Value);
                                }
                                else
                                {
                                    MλMatched(_c.c.Value);
                                    _2 = _c.c.Value;
                                    // Save is taken after NULL so that Rollback can undo whatever
                                    // NameList consumed if it fails.
                                    _c.c.Save();
                                    Fragment<Token> _4 = _c.c.CreateFragment();
                                    _3Λ0 = NameList(ref _4);
                                    if ((MatcherOps.MλIsFail(_3Λ0) == true))
                                    {
                                        _c.c.Rollback();
                                    }
                                    else
                                    {
                                        _c.c.Sync();
                                        _c.c.Commit();
                                        _3Λ = _3Λ0;
                                        goto CSVFORCENOTNULL;
                                    }

                                }

                            }

                        }

                    }

                }

            }

        }

        _c.c.Reset(_f);
        goto fail;
        CSVFORCENOTNULL:
        _c.c.SyncParent();
        // Reached only after all four parts matched, so the three keyword tokens and the list
        // NameList returned are all set when passed to the factory.
        return CreateCopyCsvForceNotNull(_0, _1, _2, _3Λ);
        fail:
        return null;
    }

        // CopyCsvForceQuote
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   COPY_CSVFORCEQUOTE = _FORCE + _QUOTE + 
    ///     (
    ///       NAME_LIST | _ASTERISK | OPERATOR
    ///     );
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   COPY_CSVFORCEQUOTE Part 
    /// "IPgCopyCsvOption" fragment COPY_CSVFORCEQUOTE(  ) = Sequence( IDENT__FORCE0, IDENT__QUOTE1, fragment<Choice<SqlOperator,SqlNameList>> OPERATORORNAMELIST_ );
    ///    COPY_CSVFORCEQUOTE Sequence( IDENT__FORCE0, IDENT__QUOTE1, fragment<Choice<SqlOperator,SqlNameList>> OPERATORORNAMELIST_ );
    /// </summary>
    protected virtual IPgCopyCsvOption CopyCsvForceQuote(in Fragment<Token> s)
    {
        // Same shape as the NOT NULL rule, but FORCE and QUOTE are followed by OperatorOrNameList.
        // Its result, either an operator or a name list, is passed to CreateCopyCsvForceQuote as
        // the Choice it returned.
        CursorForFragment<Token> _c;
        int _f = 0;
        Token _0;
        Token _1 = default;
        Choice<SqlOperator, SqlNameList> _2Λ = default;
        Choice<SqlOperator, SqlNameList> _2Λ0;
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            if (_c.c.MoveNext())
            {
                if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._FORCE, this, default(RObjectType)))
                {
                    MλFailed(_c.c.Value);
                }
                else
                {
                    MλMatched(_c.c.Value);
                    _0 = _c.c.Value;
                    if (_c.c.MoveNext())
                    {
                        if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._QUOTE, this, default(RObjectType)))
                        {
                            MλFailed(_c.c.Value);
                        }
                        else
                        {
                            MλMatched(_c.c.Value);
                            _1 = _c.c.Value;
                            _c.c.Save();
                            Fragment<Token> _3 = _c.c.CreateFragment();
                            // The tail is parsed on its own child fragment, so a failure there is
                            // rolled back to the Save made right after QUOTE.
                            _2Λ0 = OperatorOrNameList(in _3);
                            if ((MatcherOps.MλIsFail(_2Λ0) == true))
                            {
                                _c.c.Rollback();
                            }
                            else
                            {
                                _c.c.Sync();
                                _c.c.Commit();
                                _2Λ = _2Λ0;
                                goto COPY_CSVFORCEQUOTE;
                            }

                        }

                    }

                }

            }

        }

        // Any failed token or tail leads here: the cursor goes back to the start index and the
        // rule returns null.
        _c.c.Reset(_f);
        goto fail;
        COPY_CSVFORCEQUOTE:
        _c.c.SyncParent();
        return CreateCopyCsvForceQuote(_0, _1, _2Λ);
        fail:
        return null;
    }

        // CopyQueryOption
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   COPY_QUERYOPTION = '(' + VALUE_SELECT + ')';
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   TALIAS_TALIAS_OPTCOL Part 
    /// "IPgCopyTargetOrSource" fragment TALIAS_TALIAS_OPTCOL(  ) = Sequence( '(', SKIP_LIST(ISqlQuery, VALUE_SELECT), ')' );
    ///    TALIAS_TALIAS_OPTCOL Sequence( '(', SKIP_LIST(ISqlQuery, VALUE_SELECT), ')' );
    /// </summary>
    protected virtual IPgCopyTargetOrSource CopyQueryOption(in Fragment<Token> s)
    {
        // Matches '(' then one query then ')'. The query is appended to _1Λ through
        // MatcherOps.AddBinding, so the factory gets a list although this rule binds a single
        // query.
        CursorForFragment<Token> _c;
        int _f = 0;
        Token _0;
        ISqlQuery _1π0 = default;
        IList<ISqlQuery> _1Λ = default;
        Token _2;
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            if (_c.c.MoveNext())
            {
                if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                {
                    MλFailed(_c.c.Value);
                }
                else
                {
                    MλMatched(_c.c.Value);
                    _0 = _c.c.Value;
                    _c.c.Save();
                    Fragment<Token> _3 = _c.c.CreateFragment();
                    _1π0 = Query(ref _3);
                    if ((MatcherOps.MλIsFail(_1π0) == true))
                    {
                        _c.c.Rollback();
                    }
                    else
                    {
                        _c.c.Sync();
                        _c.c.Commit();
                        // The query is committed before the closing parenthesis is checked. If ')'
                        // is then missing, the Reset to _f below returns the cursor to where '('
                        // was read.
                        MatcherOps.AddBinding(ref _1Λ, _1π0);
                        if (_c.c.MoveNext())
                        {
                            if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                            {
                                MλFailed(_c.c.Value);
                            }
                            else
                            {
                                MλMatched(_c.c.Value);
                                _2 = _c.c.Value;
                                goto TALIAS_TALIAS_OPTCOL;
                            }

                        }

                    }

                }

            }

        }

        _c.c.Reset(_f);
        goto fail;
        TALIAS_TALIAS_OPTCOL:
        _c.c.SyncParent();
        // Gets the '(' token, the query list and the ')' token, all set only on this path.
        return CreateCopyQueryOption(_0, _1Λ, _2);
        fail:
        return null;
    }

        // ExprOrFromOption
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   EXPR_OR_FROM_OPTION = COPY_FROMOPTIONS | EXPR;
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   -0- Part 
    /// "Choice<SqlExpr,IPgCopyFromOption>" fragment EXPR_OR_FROM_OPTION(  ) = Sequence( COPY_FROMOPTIONS, EXPR );
    ///    -1- Choice 
    ///   
    /// "Choice<SqlExpr,IPgCopyFromOption>" fragment EXPR_OR_FROM_OPTION( ) = 
    /// { 
    /// COPY_FROMOPTIONS;
    /// EXPR;
    /// } <fail>;
    ///   -2- Atom EXPR_OR_FROM_OPTION1
    /// "Choice<SqlExpr,IPgCopyFromOption>" fragment EXPR_OR_FROM_OPTION1( ) = COPY_FROMOPTIONS;
    ///    -1- NonTerminal COPY_FROMOPTIONS
    ///   -3- Atom EXPR_OR_FROM_OPTION2
    /// "Choice<SqlExpr,IPgCopyFromOption>" fragment EXPR_OR_FROM_OPTION2( ) = EXPR;
    ///    -1- NonTerminal EXPR
    /// </summary>
    protected virtual Choice<SqlExpr, IPgCopyFromOption> GetExprOrFromOption(in Fragment<Token> s)
    {
        // Ordered choice producing a Choice of expression or from-option. A from-option is tried
        // first, so input that matches both is read as a from-option; only otherwise is the same
        // input parsed as an expression.
        CursorForFragment<Token> _c;
        int _f = 0;
        IPgCopyFromOption _0Λ0 = default;
        SqlExpr _6Λ0 = null;
        SqlExpr _6Λ1 = null;
        Fragment<Token> _8;
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            IPgCopyFromOption _5Λ0 = null;
            IPgCopyFromOption _5Λ1 = null;
            _8 = _c.c.CreateFragment();
            _5Λ0 = CopyFromOption(in _8);
            if ((MatcherOps.MλIsFail(_5Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                // Success here needs both a result MλIsFail does not flag and a non-null value. A
                // null result still falls through to the Reset and the expression alternative,
                // even though it was committed.
                if ((_5Λ0 != null))
                {
                    _5Λ1 = _5Λ0;
                    _0Λ0 = _5Λ1;
                    goto EXPR_OR_FROM_OPTION1;
                }

            }

        }

        _c.c.Reset(_f);
        goto EXPR_OR_FROM_OPTION2;
        EXPR_OR_FROM_OPTION1:
        _c.c.SyncParent();
        // The from-option is wrapped through the Choice constructor.
        return new Choice<SqlExpr, IPgCopyFromOption>(_0Λ0);
        EXPR_OR_FROM_OPTION2:
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            _c.c.Save();
            _8 = _c.c.CreateFragment();
            _6Λ0 = Expression(ref _8);
            if ((MatcherOps.MλIsFail(_6Λ0) == true))
            {
                _c.c.Rollback();
            }
            else
            {
                _c.c.Sync();
                _c.c.Commit();
                _6Λ1 = _6Λ0;
                goto EXPR_OR_FROM_OPTION3;
            }

        }

        _c.c.Reset(_f);
        goto fail;
        EXPR_OR_FROM_OPTION3:
        _c.c.SyncParent();
        // The expression becomes the Choice through a cast.
        return ((Choice<SqlExpr, IPgCopyFromOption>)_6Λ1);
        fail:
        return default(Choice<SqlExpr, IPgCopyFromOption>);
    }

        // CopyWithClauseOption
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   ?(_WITH) COPY_WITHCAUSEOPTION;
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   SYNTACTIC#7 Part 
    /// "IPgCopyOption" fragment SYNTACTIC#7(  ) = OPT(Sequence( _WITH, '(', SKIP_LIST(IPgCopyWithOption, GET_COPY_WITH_OPTION), ')' ));
    ///   -1- Negative 
    ///   
    /// "IPgCopyOption" fragment SYNTACTIC#7(  ) = 
    /// !fragment<Token> D = O.Length == 0 ? O : O.Slice(1 );
    /// if (D.MλIsAlloc())
    /// { 
    /// _WITH;
    ///    -2- Sequence elements
    ///        - NonTerminal _WITH
    /// '(';
    ///      - Literal '('
    /// SKIP_LIST(IPgCopyWithOption, GET_COPY_WITH_OPTION);
    ///      - NonTerminal SKIP_LIST(IPgCopyWithOption, GET_COPY_WITH_OPTION)
    /// ')';
    ///      - Literal ')'
    ///    -3- Choice.
    /// };
    /// if (D.MλIsAlloc())
    /// { 
    /// /{};
    ///    -4- Choice.
    /// };
    /// 
    /// </summary>
    protected virtual IPgCopyOption CopyWithClauseOption(in Fragment<Token> s)
    {
        // Parses an optional WITH followed by a parenthesised list of one or more comma-separated
        // with-options. Bit 0 of _g records whether the pass without WITH has begun. The first
        // pass requires WITH, and any failure in it returns to the saved position and retries from
        // '(' with _0 cleared. A failure in the second pass ends in Rollback, Reset and null.
        CursorForFragment<Token> _c;
        uint _g = 0U;
        int _f = 0;
        Token _0 = default;
        Token _1;
        IList<IPgCopyWithOption> _3Λ = default;
        IList<Token> _π4 = default;
        Token _5 = default;
        // _9 holds the default token, so the retry can clear _0 even after a WITH token was
        // matched.
        Token _9 = _0;
        if ((s.MλAlloc(out _c) == false))
        {
            goto Spawn_0;
        }

        _f = _c.c.RootIndex;
        _c.c.Save();
        // With no token at all the retry bit is set at once, so the '(' check fails and the method
        // returns null without a second pass.
        if (_c.c.MoveNext() == false)
        {
            _g |= 1;
        }
        else
        {
            _g &= ~((uint)1);
            _9 = _0;
            // When input starts with '(' rather than WITH, this jumps to Spawn_0. Spawn_0 restores
            // the cursor and reruns the parse from '(' with no WITH token.
            if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType)))
            {
                MλFailed(_c.c.Value);
                goto Spawn_0;
            }

            MλMatched(_c.c.Value);
            _0 = _c.c.Value;
        }

    // Shared continuation for both passes: on the first it follows the WITH token, and on the
    // retry it starts at the restored position.
    MixinSpawn_0:
        if (_c.c.MoveNext())
        {
            if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
            {
                MλFailed(_c.c.Value);
            }
            else
            {
                MλMatched(_c.c.Value);
                _1 = _c.c.Value;
                _c.c.Save();
                Fragment<Token> _c1 = _c.c.CreateFragment();
                // Seq parses GetCopyWithOption elements separated by Tokens._COMMA, with bounds 1
                // and int.MaxValue. It fills _3Λ with the options and _π4 with tokens, and both
                // lists go to CreateCopyWithClauseOption. If the list fails, ChoiceFail_1 rolls
                // back the Save just made and then moves to the retry logic.
                if ((base.Seq<IPgCopyWithOption, PgParser>(this, ref _c1, new SequenceElementParser<IPgCopyWithOption, PgParser>((p, s2) => p.GetCopyWithOption(in s2)), Tokens._COMMA, ref _3Λ, ref _π4, false, 1, int.MaxValue) is not true))
                {
                    goto ChoiceFail_1;
                }

                _c.c.Sync();
                _c.c.Commit();
                // If ')' is missing after a committed list, control falls into Spawn_0. On the
                // first pass, the whole clause is then retried without WITH.
                if (_c.c.MoveNext())
                {
                    if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                    {
                        MλFailed(_c.c.Value);
                    }
                    else
                    {
                        MλMatched(_c.c.Value);
                        _5 = _c.c.Value;
                        goto COPY_WITHCAUSEOPTION;
                    }

                }

            }

        }

    Spawn_0:
        if ((((_g >> 0) & 1) == 0))
        {
            _c.c.Restore();
            _g |= 1;
            _0 = _9;
            goto MixinSpawn_0;
        }

        // Both passes failed, so this rolls back the outer Save and rewinds to the start index
        // before returning null.
        _c.c.Rollback();
        _c.c.Reset(_f);
        goto COPY_WITHCAUSEOPTION2;
    ChoiceFail_1:
        _c.c.Rollback();
        goto Spawn_0;
        COPY_WITHCAUSEOPTION:
        _c.c.SyncParent();
        // _0 is the WITH token on the first pass and the default token on the retry, so the
        // factory receives the default token when WITH was absent.
        return CreateCopyWithClauseOption(_0, _1, _3Λ, _π4, _5);
        COPY_WITHCAUSEOPTION2:
        return null;
    }

        // CopyWhereClauseOption
    /// <summary>
    /// 
    /// LexicalPart: 
    /// Is Lexical: False
    ///   _WHERE EXPR;
    /// 
    /// SyntacticPart: 
    /// Is Lexical: False
    ///   SYNTACTIC#9 Part 
    /// "IPgCopyOption" fragment SYNTACTIC#9(  ) = Sequence( _WHERE, fragment<SqlExpr> EXPR );
    ///   -1- Sequence elements
    ///     - NonTerminal _WHERE
    ///     - NonTerminal fragment<SqlExpr> EXPR
    /// </summary>
    protected virtual IPgCopyOption CopyWhereClauseOption(in Fragment<Token> s)
    {
        // Matches WHERE followed by an expression parsed on a child fragment, and builds the
        // option from the WHERE token and that expression. The expression result is stored
        // directly in _1Λ, so the success path passes it on without a copy. A failed expression is
        // rolled back, and the method returns null after the Reset.
        CursorForFragment<Token> _c;
        int _f = 0;
        Token _0;
        SqlExpr _1Λ = default;
        if ((s.MλAlloc(out _c) == true))
        {
            _f = _c.c.RootIndex;
            if (_c.c.MoveNext())
            {
                if ((_c.c.Value == null) || !_c.c.Value.MλMatch(Tokens._WHERE, this, default(RObjectType)))
                {
                    MλFailed(_c.c.Value);
                }
                else
                {
                    MλMatched(_c.c.Value);
                    _0 = _c.c.Value;
                    _c.c.Save();
                    Fragment<Token> _2 = _c.c.CreateFragment();
                    _1Λ = Expression(ref _2);
                    if ((MatcherOps.MλIsFail(_1Λ) == true))
                    {
                        _c.c.Rollback();
                    }
                    else
                    {
                        _c.c.Sync();
                        _c.c.Commit();
                        goto COPY_WHERECAUSEOPTION;
                    }

                }

            }

        }

        _c.c.Reset(_f);
        goto fail;
        COPY_WHERECAUSEOPTION:
        _c.c.SyncParent();
        // Reached only when both WHERE and the expression matched, so _0 and _1Λ are set.
        return CreateCopyWhereClauseOption(_0, _1Λ);
        fail:
        return null;
    }
    }
}

#pragma warning restore 1591
