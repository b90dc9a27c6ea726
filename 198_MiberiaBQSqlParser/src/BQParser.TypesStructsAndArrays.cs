/*
 * Recursive-descent rules of the BQParser for data types, struct fields, array literals, range and
 * table types, WITH OFFSET, percent clauses and collation expressions. Each rule takes a token
 * fragment and returns a tree node, or null on failure. Each rule allocates a cursor from its
 * fragment and records the root index. It brackets every nested rule call with Save, then either
 * Rollback on failure or Sync plus Commit on success, and ends with SyncParent before building the
 * node through a Create method. Optional parts use a retry bit field: the bit is cleared before
 * the attempt, and the first failure sets it, calls Restore, puts back the saved value and
 * continues past the part. Overridden rules try their own alternatives first, then hand the same
 * fragment to the base class rule; StructBody calls the overridden Type, so field types can nest.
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
using Miberia.BQ.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.BQ.Sql.Parser;

public partial class BQParser
{
    /// <summary>
    /// Matches WithOffset : WITH OFFSET (AsCorrelationName)? .
    /// </summary>
    /// <param name="s">
    /// A fragment defining where the match must be made.
    /// The fragment is updated by this function.
    /// </param>
    /// <returns>
    /// The parsed tree or <i>fail</i>.
    /// </returns>
    /// <code lang="cs">
    ///Fragment<Token> f = ...;
    ///
    ///BQWithOffset match = x.WithOffset(in f);
    ///
    ///if (match.IsMatch()) { /* f updated ... */ }
    ///
    ///or
    ///
    ///f.MatchAs(out BQWithOffset match, p => p.WithOffset);
    ///</code>
    protected virtual BQWithOffset WithOffset(in Fragment<Token> s)
    {
        // c is the cursor every step below works on; t and x keep the WITH and OFFSET tokens,
        // _nameas the optional alias, and nameash the value put back when the alias is skipped.
        CursorForFragment<Token> c = default;
        uint retry = 0;
        int root = 0;
        Token t = default;
        Token x = default;
        SqlAsCorrelationName? _nameas = default;
        SqlAsCorrelationName? nameash = _nameas;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            // Both keywords are required: running out of tokens or a mismatch on either jumps to
            // fail, which resets to root and returns null.
            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._WITH, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            t = c.c.Value;

            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._OFFSET, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            x = c.c.Value;

            // Two saves are stacked here: the outer one is what Restore returns to when the alias
            // is skipped, the inner one is undone by Rollback or kept by Commit around the
            // AsCorrelationName call.
            c.c.Save();
            // 4294967294 is every bit except bit 0, so this clears the alias-skipped flag before
            // the optional alias is tried.
            retry &= 4294967294;
            nameash = _nameas;

            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // For WITH OFFSET followed by an alias the nested rule matches and the node gets the
            // name; for a bare WITH OFFSET it fails and the retry path below is taken.
            SqlAsCorrelationName? m = AsCorrelationName(in fragment);

            if (m.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _nameas = m;
                goto success;
            }
        }
        // First failure of the optional alias: set bit 0, restore to just after OFFSET and succeed
        // with the pre-attempt value, which is null, so a missing alias never makes the whole rule
        // fail.
        if ((retry & 1) == 0) {
            retry |= 1;
            c.c.Restore();
            _nameas = nameash;
            goto success;
        }
        c.c.Rollback();
    fail:
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        // The name passed to CreateWithOffset is null when no alias was matched.
        return CreateWithOffset(t, x, _nameas);
    error:
        return null;
    }
    /// <summary>
    /// Matches PercentClause : SignedNumericLiteral PERCENT .
    /// </summary>
    /// <param name="s">
    /// A fragment defining where the match must be made.
    /// The fragment is updated by this function.
    /// </param>
    /// <returns>
    /// The parsed tree or <i>fail</i>.
    /// </returns>
    /// <code lang="cs">
    ///Fragment<Token> f = ...;
    ///
    ///BQPercent match = x.PercentClause(in f);
    ///
    ///if (match.IsMatch()) { /* f updated ... */ }
    ///
    ///or
    ///
    ///f.MatchAs(out BQPercent match, p => p.PercentClause);
    ///</code>
    protected virtual BQPercent PercentClause(in Fragment<Token> s)
    {
        // _num and percent collect the literal and the PERCENT token; with no optional part there
        // are no retry flags.
        CursorForFragment<Token> c = default;
        int root = 0;
        SqlSignedNumericLiteral? _num = default;
        Token percent = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            SqlSignedNumericLiteral? m = SignedNumericLiteral(in fragment);

            // A failed literal, no token after it, or a token other than PERCENT all fall through
            // to the Reset below, so the rule yields null, for example for a number followed by
            // ROWS.
            if (m.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _num = m;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._PERCENT, this)) {
                        MλFailed(c.c.Value);
                    } else
                    {
                        MλMatched(c.c.Value);
                        percent = c.c.Value;
                        goto success;
                    }
                }
            }
        }
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        // For 10 PERCENT the node holds the literal 10 and the PERCENT token.
        return CreatePercentClause(_num, percent);
    error:
        return null;
    }
    /// <summary>
    /// Accepts a single CIRCUMFLEX token as an additive operator and otherwise hands the same
    /// fragment to the inherited rule, so the base operators still parse.
    /// </summary>
    protected override Token? AdditiveOperatorToken(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        Token cax = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            // An empty fragment matches nothing here and falls back to the base rule.
            if (!c.c.MoveNext())
            {
            }
            else
            {
                if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._CIRCUMFLEX, this)) {
                    MλFailed(c.c.Value);
                } else
                {
                    MλMatched(c.c.Value);
                    cax = c.c.Value;
                    goto success;
                }
            }
        }

        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        return cax;
    // The cursor has already been reset to root, so the base rule starts from the same position
    // this override did.
    error: return base.AdditiveOperatorToken(s);
    }
    /// <summary>
    /// Matches a struct field as optional Name, required Type, optional NotNullClause and optional
    /// BQPropertiesOptions; each optional part owns one retry bit: value 4 for the name, 2 for
    /// not-null, 1 for options.
    /// </summary>
    protected override SqlStructBody? StructBody(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        uint retry = 0;
        int root = 0;
        SqlName? _name = default;
        SqlDataType datatype = default;
        SqlNotNullClause? _nnull = default;
        BQOptions? propertiesoptions = default;
        BQOptions? options2 = default;
        // savedNnull and savedName hold the values put back when their part is skipped;
        // propertiesoptions plays the same role for options2.
        SqlNotNullClause? savedNnull = _nnull;
        SqlName? savedName = _name;
        if (!s.MλAlloc(ref c)) goto error;

        root = c.c.RootIndex;
        c.c.Save();
        // 4294967291 clears bit 2 (value 4) so the name may be tried and then dropped once.
        retry &= 4294967291;
        savedName = _name;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        SqlName? t = Name(in fragment);

        if (t.MλIsFail())
        {
            c.c.Rollback();
            // A missing name is not fatal: retry_name restores and goes on to the type.
            goto retry_name;
        }

        c.c.Sync();
        c.c.Commit();
        _name = t;
    lookalternat_1:
        c.c.Save();
        fragment = c.c.CreateFragment();
        // This is the overridden Type below, so a field type may itself be an array, struct, range
        // or table type, nesting struct bodies.
        SqlDataType? w = Type(in fragment);

        if (w.MλIsFail())
        {
            c.c.Rollback();
            // A type failure goes to retry_name rather than error: if a name was consumed, the
            // cursor is restored to before it and Type is tried from there, so a body that is only
            // a type still parses when Name accepted the type's first token. If the name was
            // already dropped, bit 4 is set and the rule fails.
            goto retry_name;
        }

        c.c.Sync();
        c.c.Commit();
        datatype = w;
        c.c.Save();
        // 4294967293 clears bit 1 (value 2); clearing it on this path rather than once at entry
        // lets the not-null part be optional again after a name retry re-runs Type.
        retry &= 4294967293;
        savedNnull = _nnull;
        c.c.Save();
        fragment = c.c.CreateFragment();
        SqlNotNullClause? n = NotNullClause(in fragment);

        if (n.MλIsFail())
        {
            c.c.Rollback();
            goto retry_nnull;
        }

        c.c.Sync();
        c.c.Commit();
        _nnull = n;
    lookalternat_2:
        c.c.Save();
        // 4294967294 clears bit 0 for the options part each time this point is reached.
        retry &= 4294967294;
        propertiesoptions = options2;
        c.c.Save();
        fragment = c.c.CreateFragment();
        BQOptions? m = BQPropertiesOptions(in fragment);

        if (m.MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();
            options2 = m;
            goto success;
        }
    retry_options:
        if ((retry & 1) == 0) {
            retry |= 1;
            c.c.Restore();
            options2 = propertiesoptions;
            goto success;
        }
        c.c.Rollback();
    retry_nnull:
        if ((retry & 2) == 0) {
            retry |= 2;
            c.c.Restore();
            _nnull = savedNnull;
            goto lookalternat_2;
        }
        c.c.Rollback();
    retry_name:
        if ((retry & 4) == 0) {
            retry |= 4;
            c.c.Restore();
            _name = savedName;
            goto lookalternat_1;
        }
        c.c.Rollback();
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        // For x INT64 NOT NULL the node would carry name x, the type, the not-null clause and null
        // options.
        return CreateStructBody(_name, datatype, _nnull, options2);
    error:
        return null;
    }
    /// <summary>
    /// Matches CollateExpr : CollateClause .
    /// </summary>
    /// <param name="s">
    /// A fragment defining where the match must be made.
    /// The fragment is updated by this function.
    /// </param>
    /// <returns>
    /// The parsed tree or <i>fail</i>.
    /// </returns>
    /// <code lang="cs">
    ///Fragment<Token> f = ...;
    ///
    ///BQCollateExpr match = x.CollateExpr(in f);
    ///
    ///if (match.IsMatch()) { /* f updated ... */ }
    ///
    ///or
    ///
    ///f.MatchAs(out BQCollateExpr match, p => p.CollateExpr);
    ///</code>
    protected virtual BQCollateExpr CollateExpr(in Fragment<Token> s)
    {
        // Succeeds exactly when CollateClause does and wraps its result through
        // CreateBQCollateExpr; otherwise the cursor is reset and null returned.
        CursorForFragment<Token> c = default;
        int root = 0;
        BQCollate? _x = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            BQCollate? m = CollateClause(in fragment);

            if (m.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _x = m;
                goto success;
            }
        }
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        return CreateBQCollateExpr(_x);
    error:
        return null;
    }
    /// <summary>
    /// Matches RangeType : RANGE LT DatetimeType GT .
    /// </summary>
    /// <param name="s">
    /// A fragment defining where the match must be made.
    /// The fragment is updated by this function.
    /// </param>
    /// <returns>
    /// The parsed tree or <i>fail</i>.
    /// </returns>
    /// <code lang="cs">
    ///Fragment<Token> f = ...;
    ///
    ///BQRangeType match = x.RangeType(in f);
    ///
    ///if (match.IsMatch()) { /* f updated ... */ }
    ///
    ///or
    ///
    ///f.MatchAs(out BQRangeType match, p => p.RangeType);
    ///</code>
    protected virtual BQRangeType RangeType(in Fragment<Token> s)
    {
        // All four parts are required, in order; any missing token or DatetimeType failure reaches
        // fail, resets to root and returns null.
        CursorForFragment<Token> c = default;
        int root = 0;
        Token range = default;
        Token lt = default;
        SqlDateTimeType? _d = default;
        Token gt = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._RANGE, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            range = c.c.Value;

            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._LT, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            lt = c.c.Value;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            // Whatever DatetimeType accepts between the angle brackets becomes the node's inner
            // type; a rejection rolls back and fails the rule.
            SqlDateTimeType? m = DatetimeType(in fragment);

            if (m.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _d = m;
                // Running out of tokens after the datetime type falls out of the nested ifs into
                // fail, so an unclosed RANGE< type yields null.
                if (c.c.MoveNext())
                {
                    if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._GT, this)) {
                        MλFailed(c.c.Value);
                    } else
                    {
                        MλMatched(c.c.Value);
                        gt = c.c.Value;
                        goto success;
                    }
                }
            }
        }
    fail:
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        return CreateRangeType(range, lt, _d, gt);
    error:
        return null;
    }
    /// <summary>
    /// Matches ArrayLiteralExpr : ArrayType LBRACK Expression% COMMA RBRACK .
    /// </summary>
    /// <param name="s">
    /// A fragment defining where the match must be made.
    /// The fragment is updated by this function.
    /// </param>
    /// <returns>
    /// The parsed tree or <i>fail</i>.
    /// </returns>
    /// <code lang="cs">
    ///Fragment<Token> f = ...;
    ///
    ///BQArrayLiteralExpr match = x.ArrayLiteralExpr(in f);
    ///
    ///if (match.IsMatch()) { /* f updated ... */ }
    ///
    ///or
    ///
    ///f.MatchAs(out BQArrayLiteralExpr match, p => p.ArrayLiteralExpr);
    ///</code>
    protected virtual BQArrayLiteralExpr ArrayLiteralExpr(in Fragment<Token> s)
    {
        // Seq fills __Exprs_0 with the elements and __commas_1 with the separating commas; bit 0
        // of retry marks that the leading ArrayType has been dropped.
        CursorForFragment<Token> c = default;
        uint retry = 0;
        int root = 0;
        SqlArrayType? _arrayType = default;
        Token lbrack = default;
        IList<SqlExpr> __Exprs_0 = default;
        IList<Token> __commas_1 = default;
        Token rbrack = default;
        SqlArrayType? savedArrayType = _arrayType;
        if (!s.MλAlloc(ref c)) goto lookalternat_2;

        root = c.c.RootIndex;
        c.c.Save();
        // 4294967294 clears bit 0 so the ArrayType prefix may be skipped once.
        retry &= 4294967294;
        savedArrayType = _arrayType;
        c.c.Save();
        Fragment<Token> fragment = c.c.CreateFragment();
        SqlArrayType? t = ArrayType(in fragment);

        if (t.MλIsFail())
        {
            c.c.Rollback();
            // No ArrayType: lookalternat_2 restores and retries from the bracket with a null array
            // type.
            goto lookalternat_2;
        }

        c.c.Sync();
        c.c.Commit();
        _arrayType = t;
    lookalternat_1:
        if (!c.c.MoveNext()) goto lookalternat_2;

        if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._LBRACK, this)) {
            MλFailed(c.c.Value);
            goto lookalternat_2;
        }

        MλMatched(c.c.Value);
        lbrack = c.c.Value;
        c.c.Save();
        fragment = c.c.CreateFragment();

        // The minimum of 0 and maximum of int.MaxValue accept an empty bracket pair as well as any
        // number of comma-separated expressions.
        if (Seq(this, in fragment, (p, s2) => p.Expression(in s2), Tokens._COMMA, ref __Exprs_0, ref __commas_1, false, 0, int.MaxValue).MλIsFail())
        {
            c.c.Rollback();
            goto lookalternat_2;
        }

        c.c.Sync();
        c.c.Commit();

        if (!c.c.MoveNext()) goto lookalternat_2;

        if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._RBRACK, this)) {
            MλFailed(c.c.Value);
            // Every failure after the prefix also goes to lookalternat_2, so a matched ArrayType
            // not followed by a valid bracket list is dropped and the list is tried again from the
            // start without it.
            goto lookalternat_2;
        }

        MλMatched(c.c.Value);
        rbrack = c.c.Value;
        goto success;
    lookalternat_2:
        if ((retry & 1) == 0) {
            retry |= 1;
            c.c.Restore();
            _arrayType = savedArrayType;
            goto lookalternat_1;
        }
        c.c.Rollback();
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        // For [a, b] with no matching prefix the node has a null array type, two expressions and
        // one comma.
        return CreateArrayLiteralExpr(_arrayType, lbrack, __Exprs_0, __commas_1, rbrack);
    error:
        return null;
    }
    /// <summary>
    /// Tries ArrayType, StructType, AnyType, RangeType and TableType in this order, returns the
    /// first that matches, and otherwise defers to base.Type with the same fragment; the order
    /// decides which node wins when two alternatives could match.
    /// </summary>
    protected override SqlDataType Type(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        int root = 0;
        SqlArrayType? _at = default;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlArrayType? at2 = ArrayType(in fragment);

            if (at2.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _at = at2;
                goto success;
            }
        }
        c.c.Reset(root);
        goto lookalternat_1;
    success:
        c.c.SyncParent();
        return _at;
    lookalternat_1:
        SqlStructType? _st = default;
        // Each alternative allocates the cursor afresh from s and records its own root, after the
        // previous alternative's Reset.
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            SqlStructType? m = StructType(in fragment);

            if (m.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _st = m;
                goto success2;
            }
        }
        c.c.Reset(root);
        goto lookalternat_2;
    success2:
        c.c.SyncParent();
        return _st;
    lookalternat_2:
        BQAnyType? _anyType = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            BQAnyType? m2 = AnyType(in fragment);

            if (m2.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _anyType = m2;
                goto success3;
            }
        }
        c.c.Reset(root);
        goto lookalternat_3;
    success3:
        c.c.SyncParent();
        return _anyType;
    lookalternat_3:
        BQRangeType? _rt = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            BQRangeType? m3 = RangeType(in fragment);

            if (m3.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _rt = m3;
                goto success4;
            }
        }
        c.c.Reset(root);
        goto lookalternat_4;
    success4:
        c.c.SyncParent();
        return _rt;
    lookalternat_4:
        BQTableType? _tt = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            BQTableType? m4 = TableType(in fragment);

            if (m4.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                _tt = m4;
                goto success5;
            }
        }
        c.c.Reset(root);
        goto error;
    success5:
        c.c.SyncParent();
        return _tt;
    error:
        return base.Type(s);
    }
    /// <summary>
    /// Matches TableType : TABLE LT (ColumnDefinition% COMMA)+ GT .
    /// </summary>
    /// <param name="s">
    /// A fragment defining where the match must be made.
    /// The fragment is updated by this function.
    /// </param>
    /// <returns>
    /// The parsed tree or <i>fail</i>.
    /// </returns>
    /// <code lang="cs">
    ///Fragment<Token> f = ...;
    ///
    ///BQTableType match = x.TableType(in f);
    ///
    ///if (match.IsMatch()) { /* f updated ... */ }
    ///
    ///or
    ///
    ///f.MatchAs(out BQTableType match, p => p.TableType);
    ///</code>
    protected virtual BQTableType TableType(in Fragment<Token> s)
    {
        // TABLE and LT are required, then comma-separated column definitions, then GT; any failure
        // resets to root and returns null.
        CursorForFragment<Token> c = default;
        int root = 0;
        Token table = default;
        Token lt = default;
        IList<SqlColumnDefinition> __ColumnDefinitions_0 = default;
        IList<Token> __commas_1 = default;
        Token gt = default;
        if (s.MλAlloc(ref c))
        {
            root = c.c.RootIndex;

            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._TABLE, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            table = c.c.Value;

            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._LT, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            lt = c.c.Value;
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();

            // The minimum of 1 means a TABLE with an empty angle-bracket list is rejected.
            if (Seq(this, in fragment, (p, s2) => p.ColumnDefinition(in s2, false), Tokens._COMMA, ref __ColumnDefinitions_0, ref __commas_1, false, 1, int.MaxValue).MλIsFail())
            {
                c.c.Rollback();
                goto fail;
            }

            c.c.Sync();
            c.c.Commit();

            if (!c.c.MoveNext()) goto fail;

            if (c.c.Value is not object || !c.c.Value.MλMatch(Tokens._GT, this)) {
                MλFailed(c.c.Value);
                goto fail;
            }

            MλMatched(c.c.Value);
            gt = c.c.Value;
            goto success;
        }
    fail:
        c.c.Reset(root);
        goto error;
    success:
        c.c.SyncParent();
        // The tokens and the two lists are handed to CreateTableType in source order.
        return CreateTableType(table, lt, __ColumnDefinitions_0, __commas_1, gt);
    error:
        return null;
    }
}
