/*
 * Extends the base SQL parser with dialect rules for FROM-clause items, temporal options on table
 * factors, and qualified names. Every rule works the same way: it takes a cursor over the input
 * fragment and tries alternatives in a fixed order. It commits the first alternative that matches,
 * and after each miss it resets the cursor to the alternative's start index before trying the next
 * one. FromElement parses a first item with FromElementFirstStep and then repeatedly extends it
 * with AfterTableReference. QualifiedNameExpr tries two literal-name forms before the plain dotted
 * identifier sequence. When no dialect alternative matches, TableFactorOption and
 * FromElementFirstStep pass the same fragment on to the base rule.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Tries three temporal forms in order: an optional qualifier with TRANSACTIONTIME and an
        /// optional AS OF, then an optional qualifier with VALIDTIME, an optional period literal
        /// and an optional AS OF, then a lone NONTEMPORAL. The first form that matches is wrapped
        /// by CreateTimeOptionExpression. If none matches, the base rule gets the same fragment.
        /// The qualifier can be CURRENT, SEQUENCED, NONSEQUENCED or absent.
        /// </summary>
        protected override ISqlTableFactorOption TableFactorOption(in Fragment<Token> s, IList<ISqlTableFactorOption> options)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Records which qualifier alternatives have already been tried. Bits 2, 4 and 8 stand
            // for SEQUENCED, NONSEQUENCED and no qualifier in the transaction-time block; bits 64,
            // 128 and 256 stand for the same three in the valid-time block. CURRENT is tested once
            // before each loop, so it has no bit.
            uint matchedBitVector = 0u;
            int _rppstartpos = 0;
            Token qualifierToken = null;
            Token transactionTimeToken = null;
            TdTimeOptionAsOf _tableFactorTimeOptionAsOf = null;
            Fragment<Token> fragment;
            if (!s.MλAlloc(ref cursor)) {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateTimeOptionExpression(CreateTimeOptionTransactionTime(qualifierToken, transactionTimeToken, _tableFactorTimeOptionAsOf), null, null, null);
            }
            _rppstartpos = cursor.c.RootIndex;
            cursor.c.Save();
            bool hasQualifier = true;
            // With no token at all, the no-qualifier alternative is marked as tried, so the loop's
            // keyword test fails and the loop goes straight to the final rollback.
            if (!cursor.c.MoveNext()) {
                cursor.c.Restore();
                matchedBitVector |= 8u;
            }
            else if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(RObjectType))) {
                MλMatched(cursor.c.Value);
                qualifierToken = cursor.c.Value;
            }
            else {
                MλFailed(cursor.c.Value);
                hasQualifier = false;
            }
            // Each pass reads the keyword after the chosen qualifier and, on a miss, moves to the
            // next untried qualifier. For example, with "SEQUENCED TRANSACTIONTIME", CURRENT fails
            // and bit 2 matches SEQUENCED. The next pass then reads TRANSACTIONTIME and returns.
            while (true) {
                if (hasQualifier) {
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRANSACTIONTIME, this, default(RObjectType))) {
                            MλMatched(cursor.c.Value);
                            transactionTimeToken = cursor.c.Value;
                            // The AS OF part is optional. Its failure only undoes its own attempt,
                            // and the option is still returned with a null AS OF.
                            cursor.c.Save();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            TdTimeOptionAsOf value = TableFactorTimeOptionAsOf(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdTimeOptionAsOf>(value)) {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                _tableFactorTimeOptionAsOf = value;
                            }
                            cursor.c.SyncParent();
                            return CreateTimeOptionExpression(CreateTimeOptionTransactionTime(qualifierToken, transactionTimeToken, _tableFactorTimeOptionAsOf), null, null, null);
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // The no-qualifier alternative was the last one left, so its failure ends the
                    // transaction-time form.
                    if ((matchedBitVector & 8u) != 0u) {
                        cursor.c.Rollback();
                        break;
                    }
                    // Returns to the saved start so that the next qualifier is tested against the
                    // first token again.
                    cursor.c.Restore();
                }
                hasQualifier = true;
                if ((matchedBitVector & 2u) == 0u) {
                    matchedBitVector |= 2u;
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEQUENCED, this, default(RObjectType))) {
                        MλMatched(cursor.c.Value);
                        qualifierToken = cursor.c.Value;
                        continue;
                    }
                    MλFailed(cursor.c.Value);
                }
                if ((matchedBitVector & 4u) == 0u) {
                    matchedBitVector |= 4u;
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NONSEQUENCED, this, default(RObjectType))) {
                        MλMatched(cursor.c.Value);
                        qualifierToken = cursor.c.Value;
                        continue;
                    }
                    MλFailed(cursor.c.Value);
                }
                // Tries the bare keyword: the position is restored and the qualifier is cleared.
                // The next pass then reads the first token itself as TRANSACTIONTIME, as in
                // "TRANSACTIONTIME AS OF ...".
                if ((matchedBitVector & 8u) == 0u) {
                    matchedBitVector |= 8u;
                    cursor.c.Restore();
                    qualifierToken = null;
                    continue;
                }
                cursor.c.Rollback();
                break;
            }
            // Puts the cursor back where this method began, so the valid-time form scans the same
            // tokens.
            cursor.c.Reset(_rppstartpos);

            Token validQualifierToken = null;
            Token validTimeToken = null;
            TdPeriodLiteral _periodLiteral = null;
            TdTimeOptionAsOf _validTimeOptionAsOf = null;
            if (!s.MλAlloc(ref cursor)) {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateTimeOptionExpression(CreateTimeOptionValidTime(validQualifierToken, validTimeToken, _periodLiteral, _validTimeOptionAsOf, null), null, null, null);
            }
            _rppstartpos = cursor.c.RootIndex;
            cursor.c.Save();
            hasQualifier = true;
            if (!cursor.c.MoveNext()) {
                cursor.c.Restore();
                matchedBitVector |= 256u;
            }
            else {
                // Starts the valid-time alternatives as untried. These bits are separate from the
                // transaction-time bits, so the two blocks do not affect each other.
                matchedBitVector &= ~256u;
                matchedBitVector &= ~128u;
                matchedBitVector &= ~64u;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(RObjectType))) {
                    MλMatched(cursor.c.Value);
                    validQualifierToken = cursor.c.Value;
                }
                else {
                    MλFailed(cursor.c.Value);
                    hasQualifier = false;
                }
            }
            while (true) {
                if (hasQualifier) {
                    if (cursor.c.MoveNext()) {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._VALIDTIME, this, default(RObjectType))) {
                            MλMatched(cursor.c.Value);
                            validTimeToken = cursor.c.Value;
                            // The period literal and the AS OF are parsed one after the other,
                            // each in its own attempt, and either may be missing. For example,
                            // VALIDTIME followed directly by AS OF gives a null period and a set
                            // AS OF.
                            cursor.c.Save();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            TdPeriodLiteral period = PeriodLiteral(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdPeriodLiteral>(period)) {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                _periodLiteral = period;
                            }
                            cursor.c.Save();
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            TdTimeOptionAsOf asOf = TableFactorTimeOptionAsOf(in fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdTimeOptionAsOf>(asOf)) {
                                cursor.c.Rollback();
                                cursor.c.Restore();
                            }
                            else {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                _validTimeOptionAsOf = asOf;
                            }
                            cursor.c.SyncParent();
                            return CreateTimeOptionExpression(CreateTimeOptionValidTime(validQualifierToken, validTimeToken, _periodLiteral, _validTimeOptionAsOf, null), null, null, null);
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // With no-qualifier also failed, every valid-time alternative is used up.
                    if ((matchedBitVector & 256u) != 0u) {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Restore();
                }
                hasQualifier = true;
                if ((matchedBitVector & 64u) == 0u) {
                    matchedBitVector |= 64u;
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SEQUENCED, this, default(RObjectType))) {
                        MλMatched(cursor.c.Value);
                        validQualifierToken = cursor.c.Value;
                        continue;
                    }
                    MλFailed(cursor.c.Value);
                }
                if ((matchedBitVector & 128u) == 0u) {
                    matchedBitVector |= 128u;
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NONSEQUENCED, this, default(RObjectType))) {
                        MλMatched(cursor.c.Value);
                        validQualifierToken = cursor.c.Value;
                        continue;
                    }
                    MλFailed(cursor.c.Value);
                }
                if ((matchedBitVector & 256u) == 0u) {
                    matchedBitVector |= 256u;
                    // Same bare-keyword retry as above: the next pass reads the first token as
                    // VALIDTIME.
                    cursor.c.Restore();
                    validQualifierToken = null;
                    continue;
                }
                cursor.c.Rollback();
                break;
            }
            // Rewinds again before the NONTEMPORAL check, so all three forms start at the same
            // token.
            cursor.c.Reset(_rppstartpos);

            Token nonTemporalToken = null;
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                if (cursor.c.MoveNext()) {
                    if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NONTEMPORAL, this, default(RObjectType))) {
                        MλMatched(cursor.c.Value);
                        nonTemporalToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        // The NONTEMPORAL token goes into the qualifier position of a valid-time
                        // option, with every other part left null.
                        return CreateTimeOptionExpression(CreateTimeOptionValidTime(nonTemporalToken, null, null, null, null), null, null, null);
                    }
                    MλFailed(cursor.c.Value);
                }
            }
            // Nothing temporal matched. The cursor is rewound so that the base rule sees the
            // untouched fragment.
            cursor.c.Reset(_rppstartpos);
            return base.TableFactorOption(in s, options);
        }
        /// <summary>
        /// Parses the first FROM item and, if it is a table reference, keeps applying
        /// AfterTableReference to the latest result until that call fails. It returns the folded
        /// reference, or null when nothing is parsed or the first item is not a SqlTableReference.
        /// </summary>
        protected override SqlFromElement FromElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int _rppstartpos = 0;
            SqlFromElement value = null;
            SqlTableReference _parent = null;
            SqlTableReference _next = null;
            // Tracks the most recent result of the fold. It is rebuilt after each successful step.
            bz<SqlTableReference, SqlTableReference> _afterTableReference = null;
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                value = FromElementFirstStep(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlFromElement>(value)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A first item that parsed but is not a SqlTableReference falls through to the
                    // reset below, so this method returns null for it.
                    if (value is SqlTableReference parent) {
                        _parent = parent;
                        _afterTableReference = new bz<SqlTableReference, SqlTableReference>(_parent, _next);
                        // Each successful step becomes the parent of the next step. If the first
                        // item is A and AfterTableReference(A) yields B, the next call receives B.
                        // The loop stops at the first failure, and that attempt is rolled back.
                        while (true) {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            SqlTableReference value_ = AfterTableReference(_parent, ref fragment);
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlTableReference>(value_)) {
                                cursor.c.Rollback();
                                break;
                            }
                            cursor.c.Sync();
                            cursor.c.Commit();
                            _next = value_;
                            _parent = _next;
                            _afterTableReference = new bz<SqlTableReference, SqlTableReference>(_parent, _next);
                        }
                        // Reads fefs from the last bz value built. Each bz is built from _parent
                        // and _next after they change; the first one is built while _next is still
                        // null.
                        _parent = _afterTableReference.fefs;
                        cursor.c.SyncParent();
                        return _parent;
                    }
                }
            }
            cursor.c.Reset(_rppstartpos);
            return null;
        }
        /// <summary>
        /// Ordered choice over the dialect-specific FROM items: JSON keys operator, JSON publish
        /// operator, table function, calc matrix, table operator and connector. The first one that
        /// matches is returned, so an input that fits two of them takes the earlier one. Each miss
        /// resets the cursor before the next attempt.
        /// </summary>
        protected virtual SqlFromElement FromElementFirstStep(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int _rppstartpos = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdJsonKeysTableOperator sqlJsonKeysTableOperator = JsonKeysTableOperator(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdJsonKeysTableOperator>(sqlJsonKeysTableOperator)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sqlJsonKeysTableOperator;
                }
            }
            cursor.c.Reset(_rppstartpos);
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdJsonPublishTableOperator sqlJsonPublishTableOperator = JsonPublishTableOperator(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdJsonPublishTableOperator>(sqlJsonPublishTableOperator)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sqlJsonPublishTableOperator;
                }
            }
            cursor.c.Reset(_rppstartpos);
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdTableFunction sqlTableFunction = TableFunction(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdTableFunction>(sqlTableFunction)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sqlTableFunction;
                }
            }
            cursor.c.Reset(_rppstartpos);
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdCalcMatrix sqlCalcMatrix = CalcMatrix(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdCalcMatrix>(sqlCalcMatrix)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sqlCalcMatrix;
                }
            }
            cursor.c.Reset(_rppstartpos);
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdTableOperator sqlTableOperator = TableOperator(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdTableOperator>(sqlTableOperator)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sqlTableOperator;
                }
            }
            cursor.c.Reset(_rppstartpos);
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdConnector sqlConnector = TeradataConnector(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<TdConnector>(sqlConnector)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sqlConnector;
                }
            }
            cursor.c.Reset(_rppstartpos);
            // Calls base.FromElement rather than the virtual FromElement. The override above calls
            // this method again on the same fragment, so a virtual call here would recurse without
            // end.
            return base.FromElement(in s);
        }
        /// <summary>
        /// Tries, in order, a qualified name with a literal-N part, a bare literal-N name, and a
        /// plain dotted identifier sequence. The two qualified forms are built with
        /// CreateQualifiedNameExpr from their names and dots lists.
        /// </summary>
        protected override SqlExpr QualifiedNameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int _rppstartpos = 0;
            IList<Token> names = null, dots = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The helper returns bool?, and null counts as a failure. Its names and dots are
                // used only when it succeeds.
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(T12QualifiedNameExprWithLiteralN(in fragment, out names, out dots))) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateQualifiedNameExpr(names, dots);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(_rppstartpos);
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlExprName literalN = TdLiteralN(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExprName>(literalN)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return literalN;
                }
            }
            cursor.c.Reset(_rppstartpos);
            IList<Token> seqNames = null, seqDots = null;
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(T12QualifiedNameExprSeq(in fragment, out seqNames, out seqDots))) {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateQualifiedNameExpr(seqNames, seqDots);
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(_rppstartpos);
            // There is no base fallback here: when all three forms miss, the result is null.
            return null;
        }
        /// <summary>
        /// Parses an identifier followed by any number of dot-identifier pairs. Each identifier is
        /// appended to names and each dot to dots, so a successful result always has one fewer dot
        /// than names. The method returns true on success and null when the first identifier is
        /// missing.
        /// </summary>
        protected virtual bool? T12QualifiedNameExprSeq(in Fragment<Token> s, out IList<Token> names, out IList<Token> dots)
        {
            names = null;
            dots = null;
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int _rppstartpos = 0;
            Token _t12Ident = null;
            bs<int, int> _t12QualifiedNameExprSeq = null;
            int namesCount = 0;
            if (s.MλAlloc(ref cursor)) {
                _rppstartpos = cursor.c.RootIndex;
                // names was set to null just above, so namesCount is 0 here. That is the length
                // the failure path trims back to.
                namesCount = names == null ? 0 : names.Count;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                _t12Ident = T12Ident(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(_t12Ident)) {
                    cursor.c.Rollback();
                }
                else {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref names, _t12Ident);
                    bool truncate = false;
                    // Each pass saves the position, reads one token, and continues only if that
                    // token is a dot. The pass is committed only after both the dot and the
                    // identifier after it have been added.
                    while (true) {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                            break;
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType))) {
                            MλFailed(cursor.c.Value);
                            break;
                        }
                        MλMatched(cursor.c.Value);
                        Token _dot = cursor.c.Value;
                        // Records the dots and names counts from before this pass's additions. The
                        // truncation below uses them to drop a dot that has no identifier after
                        // it.
                        _t12QualifiedNameExprSeq = new bs<int, int>(dots == null ? 0 : dots.Count, names == null ? 0 : names.Count);
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        _t12Ident = T12Ident(in fragment);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(_t12Ident)) {
                            // A dot with no identifier after it, as in "a.b.5", ends the sequence.
                            // Only that attempt is rolled back here; the dot itself is undone by
                            // the rollback after the loop.
                            cursor.c.Rollback();
                            truncate = true;
                            break;
                        }
                        cursor.c.Sync();
                        cursor.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref names, _t12Ident);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Token>(_dot)) {
                            truncate = true;
                            break;
                        }
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref dots, _dot);
                        // Drops this pass's saved position, so that a complete ".ident" stays
                        // consumed.
                        cursor.c.Commit();
                    }
                    // Cuts both lists back to the counts recorded at the last dot. For "a.b." that
                    // leaves names [a, b] and dots [.].
                    if (truncate) {
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(dots, _t12QualifiedNameExprSeq.dots);
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(names, _t12QualifiedNameExprSeq.names);
                    }
                    // Undoes the Save made at the top of the last pass. This leaves the cursor
                    // just before the trailing dot or the non-dot token that ended the loop, so
                    // later rules can read it.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return true;
                }
            }
            // The first identifier was missing. Trims names back to the starting count of 0 and
            // reports failure with null.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(names, namesCount);
            cursor.c.Reset(_rppstartpos);
            return null;
        }
    }
}
