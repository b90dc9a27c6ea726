/*
 * Extends the base SqlParser with rules for whole statements, single-token literals, an
 * at-prefixed variable name and IS [NOT] truth-value predicates. LanguageStatement tries a labeled
 * statement first, then a Statement that must be followed by a semicolon, which Semicolon wraps
 * into a BQStat. Statement tries its alternatives in a fixed order and, when all of them fail,
 * falls back to error recovery bounded by the caller's follow set. Rules work on a cursor over
 * their input fragment: they save before a sub-rule, roll back if it fails, and reset to the
 * clause start before the next alternative or a null return. Nodes are built through the Create*
 * factory methods.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Token = Zenletia.Parsers.Coco.Token;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;


namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser : SqlParser
    {
        /// <summary>
        /// Keyword token kinds that OptionalsLastRecovery adds in front of the inherited set. The
        /// property is expression-bodied with new, so it builds a fresh FollowSet on every read.
        /// </summary>
        protected static FollowSet BQInitializerTokens => new FollowSet.Builder
            {
                AnsiSql.Parser.Tokens._CASE, AnsiSql.Parser.Tokens._FOR, AnsiSql.Parser.Tokens._GET, AnsiSql.Parser.Tokens._GRANT,
                AnsiSql.Parser.Tokens._HOLD, AnsiSql.Parser.Tokens._INCLUDE, AnsiSql.Parser.Tokens._LOOP, AnsiSql.Parser.Tokens._RAISE,
                AnsiSql.Parser.Tokens._REPEAT, AnsiSql.Parser.Tokens._RETURN, AnsiSql.Parser.Tokens._SAVEPOINT, AnsiSql.Parser.Tokens._WHILE
            };

        /// <summary>
        /// Joins the keywords above with the inherited set through FollowSet's + operator,
        /// evaluated anew on each read.
        /// </summary>
        override protected FollowSet OptionalsLastRecovery => BQInitializerTokens + base.OptionalsLastRecovery;

        /// <summary>
        /// Parses one statement: a labeled statement, or a Statement followed by a semicolon.
        /// Returns null when neither fits. The labeled form is tried first, so input that parses as
        /// a label wins over a plain statement.
        /// </summary>
        override protected ISqlStatement LanguageStatement(in Fragment<Token> s, FollowSet follow)
        {
            var c = new CursorForFragment<Token>();
            // Stays 0 when MλAlloc fails, so the Reset calls then receive 0.
            int clause_ = 0;
            Fragment<Token> fragment;

            //SqlBaseLabeledStat
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var _returnVal_ = LabeledStat(ref fragment);
                if (MatcherOps.MλIsFail<SqlBaseLabeledStat>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    // On success the sub-fragment's progress is synced and committed into this
                    // cursor, and then SyncParent runs before returning. Every sub-rule success in
                    // this file uses this Sync, Commit, SyncParent order.
                    c.c.Sync();
                    c.c.Commit();
                    var langstatement = _returnVal_;
                    c.c.SyncParent();
                    return langstatement;
                }
            }
            // Returns to the recorded clause start, so the statement alternative begins at the
            // same token the label attempt began at.
            c.c.Reset(clause_);

            //BQStat
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // follow is used only by Statement's recovery fallback.
                var _returnVal_ = Statement(in fragment, follow);
                if (MatcherOps.MλIsFail<ISqlStatement>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var statement = _returnVal_;
                    // A second Save covers just the semicolon. If the semicolon is missing, this
                    // Rollback keeps the committed statement, but control then falls through to
                    // Reset and null. A statement without a terminating semicolon is therefore not
                    // accepted here.
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    var semi = Semicolon(in fragment, statement);
                    if (MatcherOps.MλIsFail<BQStat>(semi))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var langstatement32 = semi;
                        c.c.SyncParent();
                        return langstatement32;
                    }
                }
            }
            c.c.Reset(clause_);

            return null;
        }

        /// <summary>
        /// Reads the terminator with EXPECT and SemicolonExpect and, on success, wraps stat
        /// together with the token through CreateLanguageStatement. Otherwise it resets and returns
        /// null. It takes no Save of its own: the Save in LanguageStatement around the call handles
        /// undo.
        /// </summary>
        private BQStat Semicolon(in Fragment<Token> s, ISqlStatement stat)
        {
            var c = new CursorForFragment<Token>();
            Token _SEMI = null;
            int _test23 = 0;
            if (s.MλAlloc(ref c))
            {
                _test23 = c.c.RootIndex;
                _SEMI = EXPECT(ref c.c, SemicolonExpect);
                if (!MatcherOps.MλIsFail<Token>(_SEMI))
                {
                    var semiColonToken = _SEMI;
                    c.c.SyncParent();
                    return CreateLanguageStatement(stat, semiColonToken);
                }
            }
            c.c.Reset(_test23);
            return null;
        }

        /// <summary>
        /// Tries, in order, a RAISE statement, a top-level statement, an IF, a flow-interruption
        /// statement and a CASE statement, and returns the first one that succeeds. Each failure
        /// rolls back and resets, so the next alternative starts at the same token. Because the
        /// first success wins, reordering the blocks changes which node type ambiguous input
        /// produces.
        /// </summary>
        protected ISqlStatement Statement(in Fragment<Token> s, FollowSet follow)
        {
            var c = new CursorForFragment<Token>();
            int clause_ = 0;
            Fragment<Token> fragment;

            //SqlRaise
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var _returnVal_ = Raise(in fragment);
                if (MatcherOps.MλIsFail<SqlRaise>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = _returnVal_;
                    c.c.SyncParent();
                    return result;
                }
            }
            c.c.Reset(clause_);

            //SqlTopLevelStatement
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Calls the bool overload of Statement, not this method, so there is no recursion
                // here. Its ISqlTopLevelStatement result is cast to ISqlStatement on return.
                var _returnVal_ = Statement(in fragment, true);
                if (MatcherOps.MλIsFail<ISqlTopLevelStatement>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = _returnVal_;
                    c.c.SyncParent();
                    return (ISqlStatement)result;
                }
            }
            c.c.Reset(clause_);

            //SqlBaseIf
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var _returnVal_ = IfStat(ref fragment);
                if (MatcherOps.MλIsFail<SqlBaseIf>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = _returnVal_;
                    c.c.SyncParent();
                    return result;
                }
            }
            c.c.Reset(clause_);

            //SqlFlowInterruptionStatement
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var _returnVal_ = FlowInterruptionStatement(ref fragment);
                if (MatcherOps.MλIsFail<SqlFlowInterruptionStatement>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = _returnVal_;
                    c.c.SyncParent();
                    return result;
                }
            }
            c.c.Reset(clause_);

            //SqlCaseStatement
            if (s.MλAlloc(ref c))
            {
                clause_ = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                var _returnVal_ = CaseStatement(ref fragment);
                if (MatcherOps.MλIsFail<SqlCaseStatement>(_returnVal_))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var result = _returnVal_;
                    c.c.SyncParent();
                    return result;
                }
            }
            c.c.Reset(clause_);

            // When no alternative matches, recovery runs under the "STATEMENT" label with
            // StatementStart and the caller's follow set. A non-failing result is built by
            // SqlStatementWithTermination.Factory, so Statement can return a recovered node
            // instead of null. It returns null only when recovery also fails.
            var _returnStat_ = TryRecover<SqlStatementWithTermination>(in s, new RecoverySetup(64, @"STATEMENT", StatementStart, follow, StandardNesting, false), SqlStatementWithTermination.Factory);
            if (!MatcherOps.MλIsFail<SqlStatementWithTermination>(_returnStat_))
            {
                var result = _returnStat_;
                return result;
            }
            return null;
        }

        /// <summary>
        /// Matches exactly one token of kind _MULTIPLEQUOTESLITERAL and builds the node with
        /// CreateMultipleQuotesLiteralExpr. A missing token or a token of another kind is reported
        /// through MλFailed, the cursor is reset and null is returned. The four literal methods
        /// below have the same shape, each with its own token kind and factory.
        /// </summary>
        protected virtual BQMultipleQuotesLiteralExpr MultipleQuotesLiteralExpr(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_MULTIPLEQUOTESLITERAL=_MULTIPLEQUOTESLITERAL
            Token _MULTIPLEQUOTESLITERAL = null;
            int _test23 = 0;
            if (s.MλAlloc(ref c))
            {
                _test23 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The null check comes first, so MλMatch is never called on an absent value.
                    // The kind comes from Tokens, not from AnsiSql.Parser.Tokens as the keyword
                    // checks do.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MULTIPLEQUOTESLITERAL, this, default)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _MULTIPLEQUOTESLITERAL = c.c.Value;
                        var literalToken = _MULTIPLEQUOTESLITERAL;
                        c.c.SyncParent();
                        return CreateMultipleQuotesLiteralExpr(literalToken);
                    }
                }
            }
            // Reached both when no token was left and when the kind did not match.
            c.c.Reset(_test23);
            return null;
        }

        /// <summary>
        /// Same single-token shape for _RAWSTRINGLITERAL, built by CreateRawStringLiteralExpr.
        /// </summary>
        protected virtual BQRawStringLiteralExpr RawStringLiteralExpr(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_RAWSTRINGLITERAL=_RAWSTRINGLITERAL
            Token _RAWSTRINGLITERAL = null;
            int _test23 = 0;
            if (s.MλAlloc(ref c))
            {
                _test23 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RAWSTRINGLITERAL, this, default)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _RAWSTRINGLITERAL = c.c.Value;
                        var literalToken = _RAWSTRINGLITERAL;
                        c.c.SyncParent();
                        return CreateRawStringLiteralExpr(literalToken);
                    }
                }
            }
            c.c.Reset(_test23);
            return null;
        }

        /// <summary>
        /// Same single-token shape for _BYTESLITERAL, built by CreateBytesLiteralExpr.
        /// </summary>
        protected virtual BQBytesLiteralExpr BytesLiteralExpr(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_BYTESLITERAL=_BYTESLITERAL
            Token _BYTESLITERAL = null;
            int _test23 = 0;
            if (s.MλAlloc(ref c))
            {
                _test23 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BYTESLITERAL, this, default)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _BYTESLITERAL = c.c.Value;
                        var literalToken = _BYTESLITERAL;
                        c.c.SyncParent();
                        return CreateBytesLiteralExpr(literalToken);
                    }
                }
            }
            c.c.Reset(_test23);
            return null;
        }

        /// <summary>
        /// Same single-token shape for _RAWBYTESLITERAL, built by CreateRawBytesLiteralExpr.
        /// </summary>
        protected virtual BQRawBytesLiteralExpr RawBytesLiteralExpr(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_RAWBYTESLITERAL=_RAWBYTESLITERAL
            Token _RAWBYTESLITERAL = null;
            int _test23 = 0;
            if (s.MλAlloc(ref c))
            {
                _test23 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RAWBYTESLITERAL, this, default)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _RAWBYTESLITERAL = c.c.Value;
                        var literalToken = _RAWBYTESLITERAL;
                        c.c.SyncParent();
                        return CreateRawBytesLiteralExpr(literalToken);
                    }
                }
            }
            c.c.Reset(_test23);
            return null;
        }

        /// <summary>
        /// Same single-token shape for _BITSTRING, built by CreateBitStringLiteralExpr.
        /// </summary>
        protected virtual BQBitStringLiteralExpr BitStringLiteralExpr(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_BITSTRING=_BITSTRING
            Token _BITSTRING = null;
            int _test23 = 0;
            if (s.MλAlloc(ref c))
            {
                _test23 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BITSTRING, this, default)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _BITSTRING = c.c.Value;
                        var literalToken = _BITSTRING;
                        c.c.SyncParent();
                        return CreateBitStringLiteralExpr(literalToken);
                    }
                }
            }
            c.c.Reset(_test23);
            return null;
        }

        /// <summary>
        /// Parses an _ATIDENT token, optionally followed by DOT and a Name, and passes all three to
        /// CreateSystemVariableName, with null for the absent parts. Example: ATIDENT DOT name
        /// gives (ati, dot, name). ATIDENT followed by any token other than a DOT-and-Name pair
        /// gives (ati, null, null), and the cursor is restored to just after ATIDENT.
        /// </summary>
        protected virtual SqlExprName SystemVariableName(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_ati=_ATIDENT _dot=_DOT
            Token _ati = null;
            Token _dot = null;
            //name=Name
            SqlName name = null;
            // Unlike the literal rules, a fragment that cannot be allocated returns null here
            // without any Reset.
            if (!s.MλAlloc(ref c)) return null;
            var clause_ = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ATIDENT, this, default)))
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    _ati = c.c.Value;
                    // Marks the position just after ATIDENT, which the Restore below returns to if
                    // the optional part fails.
                    c.c.Save();
                    if (c.c.MoveNext())
                    {
                        // Snapshot of name and _dot taken before the optional part. Restoring from
                        // it clears _dot again when the DOT matched but the Name after it failed.
                        var case_1_repeat_0 = (name: name, dot: _dot);
                        bool repeated = false;
                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._DOT, this, default)))
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            _dot = c.c.Value;
                            c.c.Save();
                            var nameFragment = c.c.CreateFragment();
                            var name_repeat_var_0 = Name(ref nameFragment);
                            if (MatcherOps.MλIsFail<SqlName>(name_repeat_var_0))
                            {
                                // Undoes only the Save taken for Name; the Restore below then goes
                                // back to before the DOT.
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                name = name_repeat_var_0;
                                repeated = true;
                            }
                        }
                        if (!repeated)
                        {
                            c.c.Restore();
                            name = case_1_repeat_0.name;
                            _dot = case_1_repeat_0.dot;
                        }
                    }
                    var tableToken = _ati;
                    c.c.SyncParent();
                    return CreateSystemVariableName(tableToken, _dot, name);
                }
            }
            c.c.Reset(clause_);
            return null;
        }

        /// <summary>
        /// Recognises IS, an optional NOT, then one of FALSE, TRUE, UNKNOWN or NULL after the left
        /// operand l, and builds the result with CreatePredicate. Any other form, including IS with
        /// another continuation, goes to base.PredicateRightValues with the same l and fragment.
        /// </summary>
        override protected SqlExpr PredicateRightValues(SqlExpr l, in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            //_IS=IS _NOT=NOT _TRUE=TRUE _FALSE=FALSE _UNKNOWN=UNKNOWN _NULL=NULL
            Token _IS = null;
            Token _NOT = null;
            Token rep_undef = null;
            // Without an allocated cursor, the base rule handles the input directly.
            if (!s.MλAlloc(ref c)) return base.PredicateRightValues(l, in s);
            var clause_ = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._IS, this, default)))
                    this.MλFailed(c.c.Value);
                else
                {
                    this.MλMatched(c.c.Value);
                    _IS = c.c.Value;
                    // Saved position right after IS; the second pass without NOT restores to it.
                    c.c.Save();
                    // withoutNotTried marks that no further pass remains: either the NOT-less pass
                    // has run, or no token follows IS. tryValue is cleared when the token after IS
                    // is not NOT, so the first pass skips straight to the NOT-less retry.
                    bool withoutNotTried = false;
                    bool tryValue = true;
                    if (!c.c.MoveNext())
                    {
                        withoutNotTried = true;
                    }
                    else if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._NOT, this, default)))
                    {
                        this.MλFailed(c.c.Value);
                        tryValue = false;
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _NOT = c.c.Value;
                    }
                    // At most two passes. For IS NOT NULL, NOT is taken, NULL matches on the
                    // fourth check, and the predicate carries NOT. For IS TRUE, TRUE is not NOT,
                    // so the first pass is skipped; Restore returns to just after IS, and TRUE is
                    // reread and matched with _NOT null.
                    while (true)
                    {
                        if (tryValue && c.c.MoveNext())
                        {
                            c.c.Save();
                            var value = c.c.Value;
                            // Values are checked in the order FALSE, TRUE, UNKNOWN, NULL. Each
                            // miss is reported through MλFailed before the next check, and once
                            // more below if all four miss.
                            bool valueMatched = value is not null && value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._FALSE, this, default);
                            if (!valueMatched)
                            {
                                this.MλFailed(value);
                                valueMatched = value is not null && value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._TRUE, this, default);
                            }
                            if (!valueMatched)
                            {
                                this.MλFailed(value);
                                valueMatched = value is not null && value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._UNKNOWN, this, default);
                            }
                            if (!valueMatched)
                            {
                                this.MλFailed(value);
                                valueMatched = value is not null && value.MλMatch<RObjectType>(AnsiSql.Parser.Tokens._NULL, this, default);
                            }
                            if (valueMatched)
                            {
                                this.MλMatched(value);
                                rep_undef = value;
                                var test = _IS;
                                var not = _NOT;
                                var right = rep_undef;
                                c.c.SyncParent();
                                return CreatePredicate(l, test, not, right);
                            }
                            this.MλFailed(value);
                            // Undoes the Save taken for the value token before the possible retry.
                            c.c.Rollback();
                        }
                        if (withoutNotTried) break;
                        // Second pass: back to just after IS, with NOT dropped. When NOT was
                        // present but no value followed it, this pass rereads the NOT token itself
                        // as a value candidate, which does not match.
                        c.c.Restore();
                        withoutNotTried = true;
                        _NOT = null;
                        tryValue = true;
                    }
                    // Both passes failed. The Save taken after IS is rolled back and the cursor
                    // reset to the clause start, so the base rule starts from the same position.
                    c.c.Rollback();
                }
            }
            c.c.Reset(clause_);
            return base.PredicateRightValues(l, in s);
        }
    }
}
