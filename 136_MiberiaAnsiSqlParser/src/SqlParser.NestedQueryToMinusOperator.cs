/*
 * Recursive-descent rules for a parenthesised query with optional trailing clauses, for set
 * operators (INTERSECT, UNION, EXCEPT, MINUS) with an optional quantifier, for chains of set
 * operations on an already parsed left query, and for qualified asterisks. Each rule takes a token
 * fragment, allocates a cursor on it and remembers the root index where it started. Sub-rules run
 * on a fragment created at the current position. A Save comes before each sub-rule, followed by
 * Sync plus Commit when it succeeds or Rollback when it fails. Optional parts get an extra outer
 * Save so that Restore can drop them. A rule that cannot match resets its cursor to the start
 * index and returns null, except SetOperatorQueryExpression, which returns its left operand
 * unchanged.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Matches '(' then a query expression body, an optional ORDER BY, offset and fetch-first
        /// clause, and ')'. The optional clauses are searched with backtracking. Each one is taken
        /// if it parses. If ')' does not follow, the latest taken clause is dropped and the later
        /// clauses are retried from the earlier position, so up to eight present/absent
        /// combinations are tried before the rule fails.
        /// </summary>
        protected virtual SqlSetQuery NestedQuery(in Fragment<Token> s)
        {
            // rec holds one bit per optional clause: 4 for ORDER BY, 2 for offset, 1 for
            // fetch-first. A set bit means the clause is absent in the current attempt, so it
            // cannot be dropped again.
            CursorForFragment<Token> cur = default; uint rec = 0; int ini = 0;
            Token? lpar = null;
            ISqlSetQuery? exp; ISqlSetQuery? _exp = null;
            // Each optional clause keeps the latest parse result, the kept value, and a 0-suffixed
            // copy taken before the attempt, so dropping the clause can put the earlier kept value
            // back.
            SqlOrderBy? orders; SqlOrderBy? _orders = null; SqlOrderBy? _orders0 = _orders;
            SqlResultOffsetClause? offset; SqlResultOffsetClause? _offset = null; SqlResultOffsetClause? _offset0 = _offset;
            SqlFetchFirstClause? fetch; SqlFetchFirstClause? _fetch = null; SqlFetchFirstClause? _fetch0 = _fetch;
            Token? rpar = null;
            bool opened = false;
            bool closed = false;
            // If no cursor can be allocated, the input ends, the first token is not '(' or the
            // body fails, opened stays false and control falls through to the reset and null
            // return.
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                if (cur.c.MoveNext())
                {
                    if (cur.c.Value is not null
                        && cur.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                    {
                        this.MλMatched(cur.c.Value);
                        lpar = cur.c.Value;
                        // The save point before the body lets Rollback undo whatever
                        // QueryExpressionBody read if it fails.
                        cur.c.Save();
                        exp = QueryExpressionBody(cur.c.CreateFragment());
                        if (FailOps.MλIsFail(exp))
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            _exp = exp;
                            opened = true;
                        }
                    }
                    else
                    {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }

            if (opened)
            {
                // Outer save point for the ORDER BY choice; Restore returns here when the clause
                // is dropped later. The bit is cleared because this attempt takes the clause if it
                // parses.
                cur.c.Save();
                rec &= ~4u;
                _orders0 = _orders;
                cur.c.Save();
                orders = OrderBy(cur.c.CreateFragment());
                if (FailOps.MλIsFail(orders))
                {
                    cur.c.Rollback();
                    // ORDER BY did not parse, so it counts as already absent and is never offered
                    // for dropping.
                    rec |= 4u;
                    cur.c.Restore();
                    _orders = _orders0;
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    _orders = orders;
                }

                // Loop over offset choices for the current ORDER BY choice. It runs again after
                // ORDER BY is dropped, and then re-parses the offset from the earlier position.
                while (true)
                {
                    cur.c.Save();
                    // Clearing bit 2 makes each pass, including one after ORDER BY was dropped,
                    // first try the offset as present.
                    rec &= ~2u;
                    _offset0 = _offset;
                    cur.c.Save();
                    offset = ResultOffsetClause(cur.c.CreateFragment());
                    if (FailOps.MλIsFail(offset))
                    {
                        cur.c.Rollback();
                        rec |= 2u;
                        cur.c.Restore();
                        _offset = _offset0;
                    }
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        _offset = offset;
                    }

                    // Loop over fetch-first choices for the current offset choice. It reruns after
                    // the offset is dropped, and bit 1 is cleared again at its top.
                    while (true)
                    {
                        cur.c.Save();
                        rec &= ~1u;
                        _fetch0 = _fetch;
                        cur.c.Save();
                        fetch = FetchFirstClause(cur.c.CreateFragment());
                        if (FailOps.MλIsFail(fetch))
                        {
                            cur.c.Rollback();
                            rec |= 1u;
                            cur.c.Restore();
                            _fetch = _fetch0;
                        }
                        else
                        {
                            cur.c.Sync();
                            cur.c.Commit();
                            _fetch = fetch;
                        }

                        // Tries ')' with the current fetch-first choice. On a miss with
                        // fetch-first present, it drops fetch-first and tries ')' again from the
                        // position before it.
                        while (true)
                        {
                            if (cur.c.MoveNext())
                            {
                                if (cur.c.Value is not null
                                    && cur.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                                {
                                    this.MλMatched(cur.c.Value);
                                    rpar = cur.c.Value;
                                    closed = true;
                                    break;
                                }
                                this.MλFailed(cur.c.Value);
                            }
                            // Fetch-first is already absent, so this offset choice is used up and
                            // control leaves to drop the offset.
                            if ((rec & 1u) != 0u)
                            {
                                cur.c.Rollback();
                                break;
                            }
                            rec |= 1u;
                            cur.c.Restore();
                            _fetch = _fetch0;
                        }

                        // A matched ')' ends every loop level at once, keeping the clause values
                        // of this attempt.
                        if (closed)
                            break;
                        // If the offset is already absent too, the next move is to drop ORDER BY;
                        // otherwise the offset is dropped and the loop retries fetch-first from
                        // the offset's start.
                        if ((rec & 2u) != 0u)
                        {
                            cur.c.Rollback();
                            break;
                        }
                        rec |= 2u;
                        cur.c.Restore();
                        _offset = _offset0;
                    }

                    if (closed)
                        break;
                    // Assuming every retried clause parses, ')' is checked after: all three; ORDER
                    // BY and offset; ORDER BY and fetch-first; ORDER BY only; offset and
                    // fetch-first; offset only; fetch-first only; none. That makes eight checks
                    // before this rollback gives up.
                    if ((rec & 4u) != 0u)
                    {
                        cur.c.Rollback();
                        break;
                    }
                    rec |= 4u;
                    cur.c.Restore();
                    _orders = _orders0;
                }
            }

            // Only a matched ')' builds the node, and by then lpar, the body and rpar are all set,
            // which the null-forgiving operators rely on.
            if (closed)
            {
                cur.c.SyncParent();
                return CreateNestedQuery(lpar!, _exp!, _orders, _offset, _fetch, rpar!);
            }
            // Any failure resets the cursor to the index saved at the start, so the caller sees no
            // tokens consumed.
            cur.c.Reset(ini);
            return null;
        }

        /// <summary>
        /// Ordered choice. The qualified identifier-period-asterisk form is tried first. Only if it
        /// fails is the cursor reset and an all-fields reference tried, which is wrapped with no
        /// identifier part. Returns null when neither matches.
        /// </summary>
        protected virtual SqlQualifiedAsterisk QualifiedAsterisk(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            SqlQualifiedAsterisk? exp;
            SqlAllFieldsReference? allFields;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                exp = QualifiedIdentifierPeriodAsterisk(cur.c.CreateFragment());
                if (FailOps.MλIsFail(exp))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return exp;
                }
            }
            // Resetting to the start index before the second alternative discards any tokens the
            // first one read.
            cur.c.Reset(ini);

            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                allFields = AllFieldsReference(cur.c.CreateFragment());
                if (FailOps.MλIsFail(allFields))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return CreateQualifiedAsterisk(null, allFields);
                }
            }
            cur.c.Reset(ini);
            return null;
        }

        /// <summary>
        /// Wraps a matched identifier-period-asterisk as a qualified asterisk with no all-fields
        /// part, the counterpart of the second branch of QualifiedAsterisk.
        /// </summary>
        protected virtual SqlQualifiedAsterisk QualifiedIdentifierPeriodAsterisk(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            SqlIdentifierPeriodAsterisk? exp;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                exp = IdentifierPeriodAsterisk(cur.c.CreateFragment());
                if (FailOps.MλIsFail(exp))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return CreateQualifiedAsterisk(exp, null);
                }
            }
            cur.c.Reset(ini);
            return null;
        }

        /// <summary>
        /// Extends an already parsed left query with zero or more repetitions of: a set operator, a
        /// primary query expression, then an optional ORDER BY, offset and fetch-first clause. With
        /// no complete repetition, the cursor is reset and left is returned unchanged.
        /// </summary>
        protected virtual ISqlSetQuery SetOperatorQueryExpression(ISqlSetQuery left, in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; bool matchedOnce = false; int ini = 0;
            SqlSetOperator? op; IList<SqlSetOperator>? _op = null;
            ISqlSetQuery? exp; IList<ISqlSetQuery>? _exp = null;
            // Only one ORDER BY, offset and fetch-first value survives. A later repetition that
            // parses one replaces the earlier value, and one that lacks it keeps the earlier value
            // through the 0-suffixed copies.
            SqlOrderBy? orders; SqlOrderBy? _orders = null; SqlOrderBy? _orders0 = _orders;
            SqlResultOffsetClause? offset; SqlResultOffsetClause? _offset = null; SqlResultOffsetClause? _offset0 = _offset;
            SqlFetchFirstClause? fetch; SqlFetchFirstClause? _fetch = null; SqlFetchFirstClause? _fetch0 = _fetch;
            (int exp, int op) counts = default;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                // counts records the list lengths after the last complete repetition. It starts at
                // (0, 0) because both lists are still null here.
                counts = (_exp?.Count ?? 0, _op?.Count ?? 0);
                while (true)
                {
                    // The first Save marks the point before the operator, so a missing operand can
                    // Restore to it and leave the operator unread.
                    cur.c.Save();
                    cur.c.Save();
                    op = SetOperator(cur.c.CreateFragment());
                    if (FailOps.MλIsFail(op))
                    {
                        // With no operator, the chain ends normally and the earlier repetitions
                        // stand.
                        cur.c.Rollback();
                        break;
                    }
                    cur.c.Sync();
                    cur.c.Commit();
                    // The operator is stored at once, before its operand is known, so a later
                    // operand failure leaves one extra entry that SetLength trims.
                    BindingOps.AddBinding<SqlSetOperator, SqlSetOperator>(ref _op, op);

                    cur.c.Save();
                    exp = QueryExpressionPrimary(cur.c.CreateFragment());
                    if (FailOps.MλIsFail(exp))
                    {
                        cur.c.Rollback();
                        // Restore goes back past the operator too, since an operator without an
                        // operand is not part of the chain.
                        cur.c.Restore();
                        break;
                    }
                    cur.c.Sync();
                    cur.c.Commit();
                    BindingOps.AddBinding<ISqlSetQuery, ISqlSetQuery>(ref _exp, exp);

                    // Unlike NestedQuery, these optional clauses are taken whenever they parse and
                    // are never dropped to let a later part match.
                    cur.c.Save();
                    _orders0 = _orders;
                    cur.c.Save();
                    orders = OrderBy(cur.c.CreateFragment());
                    if (FailOps.MλIsFail(orders))
                    {
                        cur.c.Rollback();
                        cur.c.Restore();
                        _orders = _orders0;
                    }
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        _orders = orders;
                    }

                    cur.c.Save();
                    _offset0 = _offset;
                    cur.c.Save();
                    offset = ResultOffsetClause(cur.c.CreateFragment());
                    if (FailOps.MλIsFail(offset))
                    {
                        cur.c.Rollback();
                        cur.c.Restore();
                        _offset = _offset0;
                    }
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        _offset = offset;
                    }

                    cur.c.Save();
                    _fetch0 = _fetch;
                    cur.c.Save();
                    fetch = FetchFirstClause(cur.c.CreateFragment());
                    if (FailOps.MλIsFail(fetch))
                    {
                        cur.c.Rollback();
                        cur.c.Restore();
                        _fetch = _fetch0;
                    }
                    else
                    {
                        cur.c.Sync();
                        cur.c.Commit();
                        _fetch = fetch;
                    }

                    matchedOnce = true;
                    // Updated only after a full repetition, so it never counts an operator whose
                    // operand failed.
                    counts = (_exp?.Count ?? 0, _op?.Count ?? 0);
                }

                if (matchedOnce)
                {
                    // Example: in 'UNION b EXCEPT' with no valid operand after EXCEPT, the first
                    // pass stores UNION and b and counts becomes (1, 1). The second pass stores
                    // EXCEPT, its operand fails, and trimming _op back to 1 removes EXCEPT, so
                    // operators and operands stay paired.
                    BindingOps.SetLength(_exp!, counts.exp);
                    BindingOps.SetLength(_op!, counts.op);
                    cur.c.SyncParent();
                    return CreateSetOperatorQuery(left, _op!, _orders, _offset, _fetch, _exp!);
                }
            }
            cur.c.Reset(ini);
            return left;
        }

        /// <summary>
        /// Ordered choice over INTERSECT, UNION, EXCEPT and MINUS. The cursor is reset to the start
        /// before each next try, the first match is returned, and null comes back if none match.
        /// </summary>
        protected virtual SqlSetOperator SetOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            SqlSetOperator? intOp;
            SqlSetOperator? unionOp;
            SqlSetOperator? exceptOp;
            SqlSetOperator? minusOp;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                intOp = IntersectOperator(cur.c.CreateFragment());
                if (FailOps.MλIsFail(intOp))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return intOp;
                }
            }
            cur.c.Reset(ini);

            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                unionOp = UnionOperator(cur.c.CreateFragment());
                if (FailOps.MλIsFail(unionOp))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return unionOp;
                }
            }
            cur.c.Reset(ini);

            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                exceptOp = ExceptOperator(cur.c.CreateFragment());
                if (FailOps.MλIsFail(exceptOp))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return exceptOp;
                }
            }
            cur.c.Reset(ini);

            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                cur.c.Save();
                minusOp = MinusOperator(cur.c.CreateFragment());
                if (FailOps.MλIsFail(minusOp))
                {
                    cur.c.Rollback();
                }
                else
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur.c.SyncParent();
                    return minusOp;
                }
            }
            cur.c.Reset(ini);
            return null;
        }

        /// <summary>
        /// Matches the INTERSECT keyword token, then an optional set quantifier. A missing token or
        /// end of input gives null after a reset. Once the keyword matches, an operator is built
        /// either way, with the quantifier or with null.
        /// </summary>
        protected virtual SqlSetOperator IntersectOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            Token? op = null;
            SqlSetQuantifier? opQTY; SqlSetQuantifier? _opQTY = null; SqlSetQuantifier? _opQTY0 = _opQTY;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(ini);
                    return null;
                }
                // A null token and a token other than INTERSECT both fail the rule here.
                if (cur.c.Value is null
                    || !cur.c.Value.MλMatch(Tokens._INTERSECT, this, default(RObjectType)))
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(ini);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                op = cur.c.Value;
                // The outer save point sits just after the keyword, so an unmatched quantifier can
                // be abandoned without losing the keyword.
                cur.c.Save();
                _opQTY0 = _opQTY;
                cur.c.Save();
                opQTY = SetQuantifier(cur.c.CreateFragment());
                if (!FailOps.MλIsFail(opQTY))
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    _opQTY = opQTY;
                    cur.c.SyncParent();
                    return CreateIntersectOperator(op, _opQTY);
                }
                cur.c.Rollback();
            }
            // After a failed quantifier, Restore returns to just after the keyword, and _opQTY
            // goes back to its null starting value, giving an operator without a quantifier.
            cur.c.Restore();
            _opQTY = _opQTY0;
            cur.c.SyncParent();
            return CreateIntersectOperator
                (op!, _opQTY);
        }

        /// <summary>
        /// Same shape as IntersectOperator, keyed on the UNION token and built by
        /// CreateUnionOperator.
        /// </summary>
        protected virtual SqlSetOperator UnionOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            Token? op = null;
            SqlSetQuantifier? opQTY; SqlSetQuantifier? _opQTY = null; SqlSetQuantifier? _opQTY0 = _opQTY;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(ini);
                    return null;
                }
                if (cur.c.Value is null
                    || !cur.c.Value.MλMatch(Tokens._UNION, this, default(RObjectType)))
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(ini);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                op = cur.c.Value;
                cur.c.Save();
                _opQTY0 = _opQTY;
                cur.c.Save();
                opQTY = SetQuantifier(cur.c.CreateFragment());
                if (!FailOps.MλIsFail(opQTY))
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    _opQTY = opQTY;
                    cur.c.SyncParent();
                    return CreateUnionOperator(op, _opQTY);
                }
                cur.c.Rollback();
            }
            // A failed quantifier lands here and yields a UNION operator with a null quantifier.
            cur.c.Restore();
            _opQTY = _opQTY0;
            cur.c.SyncParent();
            return CreateUnionOperator
                (op!, _opQTY);
        }

        /// <summary>
        /// Same shape as IntersectOperator, keyed on the EXCEPT token and built by
        /// CreateExceptOperator.
        /// </summary>
        protected virtual SqlSetOperator ExceptOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            Token? op = null;
            SqlSetQuantifier? opQTY; SqlSetQuantifier? _opQTY = null; SqlSetQuantifier? _opQTY0 = _opQTY;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(ini);
                    return null;
                }
                if (cur.c.Value is null
                    || !cur.c.Value.MλMatch(Tokens._EXCEPT, this, default(RObjectType)))
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(ini);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                op = cur.c.Value;
                cur.c.Save();
                _opQTY0 = _opQTY;
                cur.c.Save();
                opQTY = SetQuantifier(cur.c.CreateFragment());
                if (!FailOps.MλIsFail(opQTY))
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    _opQTY = opQTY;
                    cur.c.SyncParent();
                    return CreateExceptOperator(op, _opQTY);
                }
                cur.c.Rollback();
            }
            // Falls back to an EXCEPT operator with a null quantifier, positioned just after the
            // keyword.
            cur.c.Restore();
            _opQTY = _opQTY0;
            cur.c.SyncParent();
            return CreateExceptOperator
                (op!, _opQTY);
        }

        /// <summary>
        /// Same shape as IntersectOperator, keyed on the _MINUSSET token and built by
        /// CreateMinusOperator. It is the last alternative SetOperator tries.
        /// </summary>
        protected virtual SqlSetOperator MinusOperator(in Fragment<Token> s)
        {
            CursorForFragment<Token> cur = default; int ini = 0;
            Token? op = null;
            SqlSetQuantifier? opQTY; SqlSetQuantifier? _opQTY = null; SqlSetQuantifier? _opQTY0 = _opQTY;
            if (s.MλAlloc(ref cur))
            {
                ini = cur.c.RootIndex;
                if (!cur.c.MoveNext())
                {
                    cur.c.Reset(ini);
                    return null;
                }
                if (cur.c.Value is null
                    || !cur.c.Value.MλMatch(Tokens._MINUSSET, this, default(RObjectType)))
                {
                    this.MλFailed(cur.c.Value);
                    cur.c.Reset(ini);
                    return null;
                }
                this.MλMatched(cur.c.Value);
                op = cur.c.Value;
                cur.c.Save();
                _opQTY0 = _opQTY;
                cur.c.Save();
                opQTY = SetQuantifier(cur.c.CreateFragment());
                if (!FailOps.MλIsFail(opQTY))
                {
                    cur.c.Sync();
                    cur.c.Commit();
                    _opQTY = opQTY;
                    cur.c.SyncParent();
                    return CreateMinusOperator(op, _opQTY);
                }
                cur.c.Rollback();
            }
            // Falls back to a MINUS operator with a null quantifier, positioned just after the
            // keyword.
            cur.c.Restore();
            _opQTY = _opQTY0;
            cur.c.SyncParent();
            return CreateMinusOperator
                (op!, _opQTY);
        }

    }

}
