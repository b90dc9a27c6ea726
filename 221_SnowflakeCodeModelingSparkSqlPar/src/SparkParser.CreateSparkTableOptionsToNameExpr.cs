/*
 * Parses pieces of a Spark SQL token stream into AST nodes: a run of CREATE TABLE options, a USING
 * name, an OPTIMIZE statement with optional WHERE and ZORDER BY parts, delimited names,
 * single-token name expressions, and a lookahead test for word pairs that cannot start an alias.
 * Each rule allocates a cursor on its input fragment and records the cursor's root index. On a
 * mismatch it resets the cursor to that index and returns null, or hands the fragment to the base
 * parser. Nested rules run on a fragment created at the current position, bracketed by Save and
 * then either Rollback on a null result or Sync plus Commit on success. A rule that succeeds calls
 * SyncParent before returning the node built by its Create factory.
 */
namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    using Zenletia.Matchine.Runtime;
    using System.Runtime.CompilerServices;
    using Miberia.AnsiSql.Parser;
    using System.Collections.Generic;
    using System;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using AST = Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime.Collections;
    using Snowflake.CodeModeling.Spark.Sql.AST;
    using Snowflake.CodeModeling.Spark.Sql.Parser;
public partial class SparkParser : SqlParser
{
    /// <summary>
    /// Matches zero or more consecutive table options by calling CreateTableOptions until it
    /// returns null. It returns null only when no cursor can be allocated. If no option matches,
    /// the result is an empty list rather than null.
    /// </summary>
    protected IList<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> CreateSparkTableOptions(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, bool enableRecovery)
    {
        // Starting from an empty list means a run of zero options still yields a non-null result.
        IList<global::Miberia.AnsiSql.AST.ISqlCreateTableOption> _cardinalityVar = new List<global::Miberia.AnsiSql.AST.ISqlCreateTableOption>();
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Miberia.AnsiSql.AST.ISqlCreateTableOption _r1 = null;
        int _countInitial = 0;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            // _countInitial holds the list length after the last successful match, and SetLength
            // below uses it as the final length.
            _countInitial = _cardinalityVar == null ? 0 : _cardinalityVar.Count;
            // Loops until the first failed attempt. For example, with two options followed by an
            // unrelated token, two options are added and the third call returns null and is rolled
            // back, so the list has length 2.
            do
            {
                _cur.c.Save();
                _r1 = CreateTableOptions(_cur.c.CreateFragment(), enableRecovery);
                if (_r1 == null)
                {
                    // Rolling back leaves the tokens the failed attempt examined for the caller to
                    // parse.
                    _cur.c.Rollback();
                }
                else
                {
                    _cur.c.Sync();
                    _cur.c.Commit();
                    // Each option is appended in source order.
                    MatcherOps.AddBinding<global::Miberia.AnsiSql.AST.ISqlCreateTableOption, global::Miberia.AnsiSql.AST.ISqlCreateTableOption>(ref _cardinalityVar, _r1);
                    _countInitial = _cardinalityVar == null ? 0 : _cardinalityVar.Count;
                }
            } while (_r1 != null);
            // Trims the list to the count recorded after the last success.
            MatcherOps.SetLength<global::Miberia.AnsiSql.AST.ISqlCreateTableOption>(_cardinalityVar, _countInitial);
        }
        else { _cur.c.Reset(_Save); return null; }
        // The parent cursor is synchronised only on the success path; the allocation-failure
        // branch above resets and returns null instead.
        _cur.c.SyncParent();
        return _cardinalityVar;
    }
    /// <summary>
    /// Matches the USING keyword followed by a required name and builds a SparkUsing from both. A
    /// missing name makes the whole rule fail, even when USING itself matched.
    /// </summary>
    protected SparkUsing UsingName(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Zenletia.Parsers.Coco.Token _curUsing = null;
        global::Miberia.AnsiSql.AST.SqlName _r1 = null;
        global::Miberia.AnsiSql.AST.SqlName _br1 = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            if (_cur.c.MoveNext())
            {
                // A non-USING token is reported through MλFailed, and control falls through to the
                // reset at the end, which returns null.
                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType))) MλFailed(_cur.c.Value);
                else
                {
                    MλMatched(_cur.c.Value);
                    _curUsing = _cur.c.Value;
                    {
                        _cur.c.Save();
                        // Name is the override below, so a delimited identifier is accepted here
                        // as well as the base parser's names.
                        _r1 = Name(_cur.c.CreateFragment());
                        if (_r1 == null)
                        {
                            _cur.c.Rollback();
                        }
                        else
                        {
                            _cur.c.Sync();
                            _cur.c.Commit();
                            _br1 = _r1;
                            _cur.c.SyncParent();
                            // The keyword token is passed to CreateUsing along with the name.
                            return CreateUsing(_curUsing, _br1);
                        }
                    }
                }
            }
        }
        _cur.c.Reset(_Save);
        return null;
    }
    /// <summary>
    /// Matches OPTIMIZE, a required table name, then an optional WHERE clause and an optional
    /// ZORDER BY clause, in that order. The optional parts may be absent, but they cannot appear in
    /// the opposite order.
    /// </summary>
    protected SparkStat Optimize(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Zenletia.Parsers.Coco.Token _curOPTIMIZE = null;
        global::Miberia.AnsiSql.AST.SqlName _r1 = null;
        global::Miberia.AnsiSql.AST.SqlName _br1 = null;
        global::Miberia.AnsiSql.AST.SqlWhereClause _r2 = null;
        global::Miberia.AnsiSql.AST.SqlWhereClause _br2 = null;
        global::Snowflake.CodeModeling.Spark.Sql.AST.SparkZOrderClause _r3 = null;
        global::Snowflake.CodeModeling.Spark.Sql.AST.SparkZOrderClause _cr1 = null;
        // _sr1 and _sr2 hold the previous bindings of the optional parts, so a failed attempt can
        // restore them. Both start as null.
        global::Snowflake.CodeModeling.Spark.Sql.AST.SparkZOrderClause _sr1 = _cr1;
        global::Miberia.AnsiSql.AST.SqlWhereClause _sr2 = _br2;
        // When no cursor can be allocated, nothing is read and null is returned.
        if (!s.MλAlloc(ref _cur))
        {
            _cur.c.Reset(_Save);
            return null;
        }
        _Save = _cur.c.RootIndex;
        if (_cur.c.MoveNext())
        {
            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Snowflake.CodeModeling.Spark.Sql.Parser.Tokens._OPTIMIZE, this, default(RObjectType))) MλFailed(_cur.c.Value);
            else
            {
                MλMatched(_cur.c.Value);
                _curOPTIMIZE = _cur.c.Value;
                _cur.c.Save();
                // The name is mandatory: if Name returns null, control reaches the final reset and
                // the rule returns null.
                _r1 = Name(_cur.c.CreateFragment());
                if (_r1 == null)
                {
                    _cur.c.Rollback();
                }
                else
                {
                    _cur.c.Sync();
                    _cur.c.Commit();
                    _br1 = _r1;
                    {
                        // The two Saves form two checkpoints. If WhereClause fails, Rollback drops
                        // the inner one and Restore returns to the outer one, so the missing
                        // clause consumes no tokens and _br2 reverts to its saved null value.
                        _cur.c.Save();
                        _sr2 = _br2;
                        _cur.c.Save();
                        _r2 = WhereClause(_cur.c.CreateFragment());
                        if (_r2 == null)
                        {
                            _cur.c.Rollback();
                            _cur.c.Restore();
                            _br2 = _sr2;
                        }
                        else
                        {
                            _cur.c.Sync();
                            _cur.c.Commit();
                            _br2 = _r2;
                        }
                    }
                    {
                        // This block repeats the WHERE pattern for ZORDER BY. It runs after the
                        // WHERE attempt, so it starts wherever that attempt left the cursor.
                        _cur.c.Save();
                        _sr1 = _cr1;
                        _cur.c.Save();
                        _r3 = ZOrderClause(_cur.c.CreateFragment());
                        if (_r3 == null)
                        {
                            _cur.c.Rollback();
                            _cur.c.Restore();
                            _cr1 = _sr1;
                        }
                        else
                        {
                            _cur.c.Sync();
                            _cur.c.Commit();
                            _cr1 = _r3;
                        }
                    }
                    _cur.c.SyncParent();
                    // For example, "OPTIMIZE t ZORDER BY (c)" yields the keyword, name t, a null
                    // WHERE clause and a ZOrder node holding c.
                    return CreateOptimize(_curOPTIMIZE, _br1, _br2, _cr1);
                }
            }
        }
        _cur.c.Reset(_Save);
        return null;
    }
    /// <summary>
    /// Matches ZORDER BY followed by a parenthesised, comma-separated list of one or more names.
    /// The keywords, the parentheses, the names and the separator tokens are all passed to
    /// CreateZOrderClause.
    /// </summary>
    protected SparkZOrderClause ZOrderClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Zenletia.Parsers.Coco.Token _curZORDER = null;
        global::Zenletia.Parsers.Coco.Token _curBY = null;
        global::Zenletia.Parsers.Coco.Token _curLPAR = null;
        IList<global::Miberia.AnsiSql.AST.SqlName> _tmpName = null;
        IList<global::Zenletia.Parsers.Coco.Token> _sepName1 = null;
        global::Zenletia.Parsers.Coco.Token _curRPAR = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            if (_cur.c.MoveNext())
            {
                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Snowflake.CodeModeling.Spark.Sql.Parser.Tokens._ZORDER, this, default(RObjectType))) MλFailed(_cur.c.Value);
                else
                {
                    MλMatched(_cur.c.Value);
                    _curZORDER = _cur.c.Value;
                    if (_cur.c.MoveNext())
                    {
                        if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) MλFailed(_cur.c.Value);
                        else
                        {
                            MλMatched(_cur.c.Value);
                            _curBY = _cur.c.Value;
                            if (_cur.c.MoveNext())
                            {
                                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) MλFailed(_cur.c.Value);
                                else
                                {
                                    MλMatched(_cur.c.Value);
                                    _curLPAR = _cur.c.Value;
                                    _cur.c.Save();
                                    // Seq collects names separated by COMMA, with a minimum of 1
                                    // and no practical maximum, into _tmpName, and the comma
                                    // tokens into _sepName1. For example, "(a, b)" gives names [a,
                                    // b] and one separator, while "()" fails the minimum and is
                                    // rolled back.
                                    if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, _cur.c.CreateFragment(), (p, s2) => p.Name(s2), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref _tmpName, ref _sepName1, false, 1, int.MaxValue)))
                                    {
                                        _cur.c.Rollback();
                                    }
                                    else
                                    {
                                        _cur.c.Sync();
                                        _cur.c.Commit();
                                        // The closing parenthesis is required. Without it the rule
                                        // resets and returns null, even though the name list
                                        // matched.
                                        if (_cur.c.MoveNext())
                                        {
                                            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) MλFailed(_cur.c.Value);
                                            else
                                            {
                                                MλMatched(_cur.c.Value);
                                                _curRPAR = _cur.c.Value;
                                                _cur.c.SyncParent();
                                                return CreateZOrderClause(_curZORDER, _curBY, _curLPAR, _tmpName, _sepName1, _curRPAR);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        _cur.c.Reset(_Save);
        return null;
    }
    /// <summary>
    /// Returns true when the fragment starts with OVERLAY then LPAR, LEFT then JOIN, or LATERAL
    /// then VIEW. Otherwise it defers to the base implementation. Each pair is tried on a fresh
    /// cursor from the same fragment start.
    /// </summary>
    protected override bool? IsInvalidIdentForAlias(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Zenletia.Parsers.Coco.Token _oLPAR = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            if (_cur.c.MoveNext())
            {
                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._OVERLAY, this, default(RObjectType))) MλFailed(_cur.c.Value);
                else
                {
                    MλMatched(_cur.c.Value);
                    // The second token of the pair is read at relative offset 1 from the cursor
                    // rather than by a further MoveNext call.
                    if (MatcherOps.GetRelativeItem(ref _cur.c, 1, ref _oLPAR))
                    {
                        if (_oLPAR == null || !_oLPAR.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) MλFailed(_oLPAR);
                        else
                        {
                            MλMatched(_oLPAR);
                            _cur.c.SyncParent();
                            return true;
                        }
                    }
                }
            }
        }
        // Resets the cursor so that the LEFT JOIN alternative starts again from the root index.
        _cur.c.Reset(_Save);
        global::Zenletia.Parsers.Coco.Token _lJOIN = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            if (_cur.c.MoveNext())
            {
                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LEFT, this, default(RObjectType))) MλFailed(_cur.c.Value);
                else
                {
                    MλMatched(_cur.c.Value);
                    if (MatcherOps.GetRelativeItem(ref _cur.c, 1, ref _lJOIN))
                    {
                        if (_lJOIN == null || !_lJOIN.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._JOIN, this, default(RObjectType))) MλFailed(_lJOIN);
                        else
                        {
                            MλMatched(_lJOIN);
                            _cur.c.SyncParent();
                            return true;
                        }
                    }
                }
            }
        }
        // Resets the cursor so that the LATERAL VIEW alternative starts again from the root index.
        _cur.c.Reset(_Save);
        global::Zenletia.Parsers.Coco.Token _vVIEW = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            if (_cur.c.MoveNext())
            {
                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LATERAL, this, default(RObjectType))) MλFailed(_cur.c.Value);
                else
                {
                    MλMatched(_cur.c.Value);
                    if (MatcherOps.GetRelativeItem(ref _cur.c, 1, ref _vVIEW))
                    {
                        if (_vVIEW == null || !_vVIEW.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType))) MλFailed(_vVIEW);
                        else
                        {
                            MλMatched(_vVIEW);
                            _cur.c.SyncParent();
                            return true;
                        }
                    }
                }
            }
        }
        _cur.c.Reset(_Save);
        // None of the three pairs matched, so the base parser's rules decide.
        return base.IsInvalidIdentForAlias(s);
    }
    /// <summary>
    /// Accepts a single DELIMITEDIDENT token as a name. Any other input goes to the base Name rule
    /// together with the NamesValidation setting.
    /// </summary>
    protected override global::Miberia.AnsiSql.AST.SqlName Name(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Zenletia.Parsers.Coco.Token _curDELIMITEDIDENT = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            if (_cur.c.MoveNext())
            {
                if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Snowflake.CodeModeling.Spark.Sql.Parser.Tokens._DELIMITEDIDENT, this, default(RObjectType))) MλFailed(_cur.c.Value);
                else
                {
                    MλMatched(_cur.c.Value);
                    _curDELIMITEDIDENT = _cur.c.Value;
                    _cur.c.SyncParent();
                    return CreateName(_curDELIMITEDIDENT);
                }
            }
        }
        _cur.c.Reset(_Save);
        // The cursor is reset first, so the base rule sees the fragment from its start.
        return base.Name(s, NamesValidation);
    }
    /// <summary>
    /// Tries a host parameter name first. If that fails, it accepts exactly one identifier-like
    /// token and wraps it with CreateSingleNameExpr.
    /// </summary>
    protected override global::Miberia.AnsiSql.AST.SqlExpr NameExpr(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<global::Zenletia.Parsers.Coco.Token> _cur;
        _cur = default(CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int _Save = 0;
        global::Miberia.AnsiSql.AST.SqlHostParameterName _r1 = null;
        global::Miberia.AnsiSql.AST.SqlHostParameterName _br1 = null;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            {
                _cur.c.Save();
                // A successful host parameter is returned as the expression as it stands, with no
                // wrapping.
                _r1 = HostParameterName(_cur.c.CreateFragment());
                if (_r1 == null)
                {
                    _cur.c.Rollback();
                }
                else
                {
                    _cur.c.Sync();
                    _cur.c.Commit();
                    _br1 = _r1;
                    _cur.c.SyncParent();
                    return _br1;
                }
            }
        }
        // Resets the cursor so that the single-token alternative starts from the root index.
        _cur.c.Reset(_Save);
        global::Zenletia.Parsers.Coco.Token _curSingleName = null;
        bool _matched = false;
        if (s.MλAlloc(ref _cur))
        {
            _Save = _cur.c.RootIndex;
            // Empty input yields null.
            if (!_cur.c.MoveNext())
            {
                _cur.c.Reset(_Save);
                return null;
            }
            _cur.c.Save();
            // IDENT, QUOTEDIDENTIFIER, QUOTEDMULTILINEIDENTIFIER, CONCATIDENT and SPARKIDENT are
            // each tested against the same current token in this order. The first match wins, and
            // each mismatch along the way is reported through MλFailed.
            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._IDENT, this, default(RObjectType)))
            {
                MλFailed(_cur.c.Value);
            }
            else
            {
                MλMatched(_cur.c.Value);
                _matched = true;
            }
        }
        else { _cur.c.Reset(_Save); return null; }
        if (!_matched)
        {
            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._QUOTEDIDENTIFIER, this, default(RObjectType))) MλFailed(_cur.c.Value);
            else
            {
                MλMatched(_cur.c.Value);
                _matched = true;
            }
        }
        if (!_matched)
        {
            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType))) MλFailed(_cur.c.Value);
            else
            {
                MλMatched(_cur.c.Value);
                _matched = true;
            }
        }
        if (!_matched)
        {
            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Snowflake.CodeModeling.Spark.Sql.Parser.Tokens._CONCATIDENT, this, default(RObjectType))) MλFailed(_cur.c.Value);
            else
            {
                MλMatched(_cur.c.Value);
                _matched = true;
            }
        }
        if (!_matched)
        {
            if (_cur.c.Value == null || !_cur.c.Value.MλMatch(global::Snowflake.CodeModeling.Spark.Sql.Parser.Tokens._SPARKIDENT, this, default(RObjectType))) MλFailed(_cur.c.Value);
            else
            {
                MλMatched(_cur.c.Value);
                _matched = true;
            }
        }
        // If no token kind matched, the Save made before the tests is rolled back and the cursor
        // is reset, so nothing is consumed.
        if (!_matched)
        {
            _cur.c.Rollback();
            _cur.c.Reset(_Save);
            return null;
        }
        // Only the one matched token is captured; any tokens after it are left for the caller.
        _curSingleName = _cur.c.Value;
        _cur.c.SyncParent();
        return CreateSingleNameExpr(_curSingleName);
    }
}
}
