/*
 * Parses a handful of PostgreSQL grammar productions: ANALYZE options, an analyzed table with
 * optional columns, SET DATA, ALTER ATTRIBUTE and ADD VALUE actions. Each method returns an AST
 * node built by a Create... factory, or null on failure. Each method allocates a cursor from the
 * incoming fragment and matches tokens directly or calls a sibling method on a child fragment.
 * Each sub-call is bracketed by Save and then Rollback, or Sync and Commit, and success paths call
 * SyncParent before returning. Optional parts are tried first; on failure the saved position and a
 * backed-up field value are restored, and c_state bits record which fallbacks were already taken
 * so each one runs at most once. AnalyzeOption calls AnalyzeSpecification and VerboseOrSkipLocked,
 * AnalyzeSpecification repeats VerboseOrSkipLocked through Seq, and AlterAttributeElement calls
 * SetData.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
namespace Miberia.Pg.Sql.Parser;

public partial class PgParser
{
    #region  analyze_option
    /// <summary>
    /// Parses the <c>analyze_option</c> production: an analyze specification
    /// or a single VERBOSE / SKIP_LOCKED option.
    /// </summary>
    protected virtual IPgAnalyzeOption AnalyzeOption(in Fragment<Token> s)
    {
        // The one cursor variable serves both alternatives, and each alternative re-allocates it
        // from s, so the second starts at the same token as the first. Example: '(VERBOSE)'
        // succeeds in the first alternative, while a bare 'VERBOSE' fails there at the missing
        // LPAR and is then accepted by the second.
        CursorForFragment<Token> c = new();
        var c_mark = default(int);

        if (s.MλAlloc(ref c))
        {
            // RootIndex is kept so Reset can put the cursor back if this alternative fails.
            c_mark = c.RootIndex;
            c.Save();
            var _subparser = this;
            var _fragment = c.CreateFragment();
            // On success, Sync, Commit and SyncParent are called in that order before the node is
            // returned; on failure the save point taken above is rolled back.
            var _newNode = _subparser.AnalyzeSpecification(in _fragment);
            if (_newNode.MλIsFail())
            {
                c.Rollback();
            }
            else
            {
                c.Sync();
                c.Commit();
                c.SyncParent();
                return _newNode;
            }
        }

        // Reached when the first alternative failed or could not allocate; the cursor returns to
        // the mark before the second try.
        c.Reset(c_mark);

        if (s.MλAlloc(ref c))
        {
            c_mark = c.RootIndex;
            c.Save();
            var _subparser = this;
            var _fragment = c.CreateFragment();
            var _newNode = _subparser.VerboseOrSkipLocked(in _fragment);
            if (_newNode.MλIsFail())
            {
                c.Rollback();
            }
            else
            {
                c.Sync();
                c.Commit();
                c.SyncParent();
                return _newNode;
            }
        }

        c.Reset(c_mark);
        // Null means neither a parenthesized specification nor a single option matched.
        return null;
    }
    #endregion

    #region  analyze_specification
    /// <summary>
    /// Parses the <c>analyze_specification</c> production: a parenthesized,
    /// comma separated list of VERBOSE / SKIP_LOCKED options.
    /// </summary>
    protected virtual IPgAnalyzeOption AnalyzeSpecification(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = new();
        var c_mark = default(int);
        // The parenthesis and comma tokens are kept so the node holds them alongside the options.
        Token _n_lpar = default;
        IList<IPgAnalyzeOption> _n_options = null;
        IList<Token> _n_commas = null;

        if (s.MλAlloc(ref c))
        {
            c_mark = c.RootIndex;

            if (c.MoveNext())
            {
                // A mismatched token is reported through MλFailed; when no token is left at all,
                // nothing is reported and the method only resets.
                if (c.Value.MλMatch(Tokens._LPAR, this))
                {
                    this.MλMatched(c.Value);
                    _n_lpar = c.Value;
                    // Save point before the list, so a failed list can be rolled back without
                    // losing the matched LPAR.
                    c.Save();

                    var _fragment = c.CreateFragment();
                    // The static lambda captures nothing and calls VerboseOrSkipLocked on the
                    // parser passed in; options land in _n_options and the COMMA separators in
                    // _n_commas. Example: '(VERBOSE, SKIP_LOCKED)' yields two options and one
                    // comma.
                    if (Seq<IPgAnalyzeOption, PgParser>(this, ref _fragment, static (p, s2) => p.VerboseOrSkipLocked(in s2), Tokens._COMMA, ref _n_options, ref _n_commas, false, 1, int.MaxValue).MλIsFail())
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();

                        // The closing parenthesis is read from the parent cursor after Sync, so it
                        // is the token following the last option Seq consumed.
                        if (c.MoveNext())
                        {
                            if (c.Value.MλMatch(Tokens._RPAR, this))
                            {
                                this.MλMatched(c.Value);
                                Token _n_rpar = c.Value;

                                c.SyncParent();
                                return this.CreateAnalyzeSpecification(_n_lpar , _n_options , _n_commas , _n_rpar);
                            }

                            // Any token other than RPAR after the list fails the whole
                            // specification; the cursor is reset and null returned.
                            this.MλFailed(c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(c.Value);
                }
            }
        }

        c.Reset(c_mark);
        return null;
    }
    #endregion

    #region  verbose_or_skip_locked
    /// <summary>
    /// Parses the <c>verbose_or_skip_locked</c> production.
    /// </summary>
    protected virtual IPgAnalyzeOption VerboseOrSkipLocked(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = new();
        var c_mark = default(int);

        if (s.MλAlloc(ref c))
        {
            c_mark = c.RootIndex;

            if (c.MoveNext())
            {
                // SKIP_LOCKED is tried first; each keyword alternative consumes exactly one token.
                if (c.Value.MλMatch(Tokens._SKIP_LOCKED, this))
                {
                    this.MλMatched(c.Value);
                    var _n_skip_locked = c.Value;

                    c.SyncParent();
                    return this.CreateAnalyzeSkipLocked(_n_skip_locked);
                }

                this.MλFailed(c.Value);
            }
        }

        // The second alternative restarts from s, so VERBOSE is checked against the same token
        // that failed SKIP_LOCKED.
        c.Reset(c_mark);

        if (s.MλAlloc(ref c))
        {
            c_mark = c.RootIndex;

            if (c.MoveNext())
            {
                if (c.Value.MλMatch(Tokens._VERBOSE, this))
                {
                    this.MλMatched(c.Value);
                    var _n_verbose = c.Value;

                    c.SyncParent();
                    return this.CreateVerbose(_n_verbose);
                }

                this.MλFailed(c.Value);
            }
        }

        c.Reset(c_mark);
        // Neither keyword matched, or the fragment had no token.
        return null;
    }
    #endregion


    #region  analyze_table_column
    /// <summary>
    /// Parses the <c>analyze_table_column</c> production: a table name
    /// followed by an optional column name list.
    /// </summary>
    protected virtual IPgAnalyzeTableColumn AnalyzeTableColumn(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = new();
        // Bit 1 of c_state records that the fallback without a column list has been taken, so it
        // is taken at most once.
        var c_state = 0U;
        var c_mark = default(int);
        SqlName _n_tbl = null;
        SqlName N_first_1 = null;
        SqlColumnNameList _n_col = null;
        SqlColumnNameList N_first_2 = null;
        // Holds the column list value from before the attempt, put back when the list fails, so
        // the node receives null here.
        var c_backup_2 = N_first_2;

        if (s.MλAlloc(ref c))
        {
            c_mark = c.RootIndex;
            c.Save();
            var _subparser = this;
            var _fragment = c.CreateFragment();
            // The table name is required; if it fails the method rolls back, resets and returns
            // null at once.
            _n_tbl = _subparser.Name(ref _fragment);
            if (_n_tbl.MλIsFail())
            {
                c.Rollback();
                c.Reset(c_mark);
                return null;
            }

            c.Sync();
            c.Commit();
            N_first_1 = _n_tbl;
            c.Save();
            // Clears bit 1 before trying the optional column list.
            c_state &= 0XFFFFFFFEU;
            c_backup_2 = N_first_2;
            c.Save();
            var _subparser_0 = this;
            var _fragment_0 = c.CreateFragment();
            // Example: 't (a, b)' returns here with both name and list, while a bare 't' fails
            // ColumnNameList and reaches the fallback below.
            _n_col = _subparser_0.ColumnNameList(ref _fragment_0);
            if (_n_col.MλIsFail())
            {
                c.Rollback();
            }
            else
            {
                c.Sync();
                c.Commit();
                N_first_2 = _n_col;
                c.SyncParent();
                return this.CreateAnalyzeTableColumn(N_first_1, N_first_2);
            }
        }

        // Fallback for a missing column list: restore the position saved after the name, reinstate
        // the backed-up list value and build the node with only the table name.
        if ((c_state & 1U) == 0)
        {
            c_state |= 1U;
            c.Restore();
            N_first_2 = c_backup_2;
            c.SyncParent();
            return this.CreateAnalyzeTableColumn(N_first_1, N_first_2);
        }

        c.Rollback();
        c.Reset(c_mark);
        return null;
    }
    #endregion

    #region  set_data
    /// <summary>
    /// Parses the <c>set_data</c> production: SET DATA.
    /// </summary>
    protected virtual PgSetData SetData(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = new();
        var c_mark = default(int);
        Token _n_set = default;

        if (s.MλAlloc(ref c))
        {
            c_mark = c.RootIndex;

            if (c.MoveNext())
            {
                // SET and DATA must both appear in order; if SET matches but DATA does not, the
                // production fails and SET is left unconsumed because the cursor is reset to the
                // mark.
                if (c.Value.MλMatch(Tokens._SET, this))
                {
                    this.MλMatched(c.Value);
                    _n_set = c.Value;

                    if (c.MoveNext())
                    {
                        if (c.Value.MλMatch(Tokens._DATA, this))
                        {
                            this.MλMatched(c.Value);
                            var _n_data = c.Value;

                            c.SyncParent();
                            return this.CreateSetData(_n_set , _n_data);
                        }

                        this.MλFailed(c.Value);
                    }
                }
                else
                {
                    this.MλFailed(c.Value);
                }
            }
        }

        c.Reset(c_mark);
        return null;
    }
    #endregion

    #region  alter_attribute_element
    /// <summary>
    /// Parses the <c>alter_attribute_element</c> production:
    /// ALTER ATTRIBUTE name [SET DATA] TYPE data_type [collate] [CASCADE | RESTRICT].
    /// </summary>
    protected virtual ISqlAlterStatementAction AlterAttributeElement(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = new();
        // Bits of c_state: 8 marks that the retry without SET DATA has been used, 4 that no
        // COLLATE clause was found, 2 that no CASCADE or RESTRICT was found, and 1 that CASCADE
        // did not match. Only bit 8 steers control flow in this method.
        var c_state = 0U;
        var c_mark = default(int);
        Token _n_alter = default;
        Token _n_attribute = default;
        SqlName _n_name = null;
        SqlName N_first_3 = null;
        PgSetData _n_setdata = null;
        PgSetData N_first_4 = null;
        Token _n_type = default;
        SqlDataType _n_datatype = null;
        SqlDataType N_first_5 = null;
        SqlCollate _n_collate = null;
        SqlCollate N_first_6 = null;
        Token N_first_7 = default;
        // These backups hold the optional fields' values from before each optional attempt, so a
        // failed attempt leaves the fields as they were.
        var c_backup_8 = N_first_6;
        var c_backup_9 = N_first_7;
        var c_backup_10 = N_first_4;

        // Each early return below resets to c_mark and returns null; a mismatched keyword is also
        // reported through MλFailed.
        if (!s.MλAlloc(ref c))
        {
            c.Reset(c_mark);
            return null;
        }

        c_mark = c.RootIndex;

        if (!c.MoveNext())
        {
            c.Reset(c_mark);
            return null;
        }

        if (!c.Value.MλMatch(Tokens._ALTER, this))
        {
            this.MλFailed(c.Value);
            c.Reset(c_mark);
            return null;
        }

        this.MλMatched(c.Value);
        _n_alter = c.Value;

        if (!c.MoveNext())
        {
            c.Reset(c_mark);
            return null;
        }

        if (!c.Value.MλMatch(Tokens._ATTRIBUTE, this))
        {
            this.MλFailed(c.Value);
            c.Reset(c_mark);
            return null;
        }

        this.MλMatched(c.Value);
        _n_attribute = c.Value;
        c.Save();
        var _subparser = this;
        var _fragment = c.CreateFragment();
        // The attribute name is required; its failure ends the production.
        _n_name = _subparser.Name(ref _fragment);
        if (_n_name.MλIsFail())
        {
            c.Rollback();
            c.Reset(c_mark);
            return null;
        }

        c.Sync();
        c.Commit();
        N_first_3 = _n_name;
        // Save point after the name; the retry without SET DATA restores to it.
        c.Save();
        c_state &= 0XFFFFFFF7U;
        c_backup_10 = N_first_4;
        c.Save();
        var _subparser_0 = this;
        var _fragment_0 = c.CreateFragment();
        // SET DATA is optional. If it fails, _try_type is cleared so the first loop pass skips
        // straight to the retry, which tries TYPE from the same position without parsing it twice.
        _n_setdata = _subparser_0.SetData(in _fragment_0);
        var _try_type = true;
        if (_n_setdata.MλIsFail())
        {
            c.Rollback();
            _try_type = false;
        }
        else
        {
            c.Sync();
            c.Commit();
            N_first_4 = _n_setdata;
        }

        // The loop runs at most twice: once keeping SET DATA if it matched, and once without it
        // after bit 8 is set. Example: 'ALTER ATTRIBUTE a SET DATA TYPE int' succeeds on the first
        // pass, while 'ALTER ATTRIBUTE a TYPE int' fails SET DATA and succeeds on the second.
        while (true)
        {
            if (_try_type && c.MoveNext())
            {
                if (c.Value.MλMatch(Tokens._TYPE, this))
                {
                    this.MλMatched(c.Value);
                    _n_type = c.Value;
                    c.Save();
                    var _subparser_1 = this;
                    var _fragment_1 = c.CreateFragment();
                    // The data type is required after TYPE; its failure leads to the rollback
                    // below and then to the retry check.
                    _n_datatype = _subparser_1.Type(ref _fragment_1);
                    if (!_n_datatype.MλIsFail())
                    {
                        c.Sync();
                        c.Commit();
                        N_first_5 = _n_datatype;
                        c.Save();
                        c_state &= 0XFFFFFFFBU;
                        c_backup_8 = N_first_6;
                        c.Save();
                        var _subparser_2 = this;
                        var _fragment_2 = c.CreateFragment();
                        // Optional collation: on failure the cursor position and N_first_6 go back
                        // to their values from before the attempt.
                        _n_collate = _subparser_2.Collate(ref _fragment_2);
                        if (_n_collate.MλIsFail())
                        {
                            c.Rollback();
                            c_state |= 4U;
                            c.Restore();
                            N_first_6 = c_backup_8;
                        }
                        else
                        {
                            c.Sync();
                            c.Commit();
                            N_first_6 = _n_collate;
                        }

                        // Save point before the optional CASCADE or RESTRICT token, so that token
                        // can be given back when it is neither keyword.
                        c.Save();
                        if (!c.MoveNext())
                        {
                            c.Restore();
                            c_state |= 2U;
                        }
                        else
                        {
                            c_state &= 0XFFFFFFFDU;
                            c_backup_9 = N_first_7;
                            c_state &= 0XFFFFFFFEU;
                            // One token is checked against CASCADE and then RESTRICT; a token that
                            // is neither is restored rather than consumed, and N_first_7 keeps its
                            // default.
                            if (c.Value.MλMatch(Tokens._CASCADE, this))
                            {
                                this.MλMatched(c.Value);
                                N_first_7 = c.Value;
                            }
                            else
                            {
                                this.MλFailed(c.Value);
                                c_state |= 1U;
                                if (c.Value.MλMatch(Tokens._RESTRICT, this))
                                {
                                    this.MλMatched(c.Value);
                                    N_first_7 = c.Value;
                                }
                                else
                                {
                                    this.MλFailed(c.Value);
                                    c_state |= 2U;
                                    c.Restore();
                                    N_first_7 = c_backup_9;
                                }
                            }
                        }

                        // Reached whether or not COLLATE and CASCADE or RESTRICT were present;
                        // absent parts are passed as null or default to CreateAddAttributeElement.
                        c.SyncParent();
                        return this.CreateAddAttributeElement(_n_alter , _n_attribute , N_first_3 , N_first_4 , _n_type , N_first_5 , N_first_6 , N_first_7);
                    }

                    // TYPE matched but the data type did not, so the save point taken after TYPE
                    // is rolled back before the retry check.
                    c.Rollback();
                }
                else
                {
                    this.MλFailed(c.Value);
                }
            }

            // Retry once without SET DATA by restoring the position saved after the name and
            // reinstating the SET DATA backup. A second failure rolls back, resets and returns
            // null.
            if ((c_state & 8U) == 0)
            {
                c_state |= 8U;
                c.Restore();
                N_first_4 = c_backup_10;
                _try_type = true;
                continue;
            }

            c.Rollback();
            c.Reset(c_mark);
            return null;
        }
    }
    #endregion

    #region  add_value
    /// <summary>
    /// Parses the <c>add_value</c> production:
    /// ADD VALUE [IF NOT EXISTS] expression [AFTER | BEFORE ...].
    /// </summary>
    protected virtual ISqlAlterStatementAction AddValue(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = new();
        // Bit 2 of c_state marks that the retry without IF NOT EXISTS has been used; bit 1 records
        // that no AFTER or BEFORE part was found.
        var c_state = 0U;
        var c_mark = default(int);
        Token _n_add = default;
        Token _n_value = default;
        SqlIfNotExists _n_ifnotexists = null;
        SqlIfNotExists N_first_11 = null;
        SqlExpr _n_expr = null;
        SqlExpr N_first_12 = null;
        PgAfterOrBeforeStatement _n_afterorbefore = null;
        PgAfterOrBeforeStatement N_first_13 = null;
        var c_backup_14 = N_first_13;
        var c_backup_15 = N_first_11;

        if (!s.MλAlloc(ref c))
        {
            c.Reset(c_mark);
            return null;
        }

        c_mark = c.RootIndex;

        if (!c.MoveNext())
        {
            c.Reset(c_mark);
            return null;
        }

        if (!c.Value.MλMatch(Tokens._ADD, this))
        {
            this.MλFailed(c.Value);
            c.Reset(c_mark);
            return null;
        }

        this.MλMatched(c.Value);
        _n_add = c.Value;

        if (!c.MoveNext())
        {
            c.Reset(c_mark);
            return null;
        }

        if (!c.Value.MλMatch(Tokens._VALUE, this))
        {
            this.MλFailed(c.Value);
            c.Reset(c_mark);
            return null;
        }

        this.MλMatched(c.Value);
        _n_value = c.Value;
        // Save point right after VALUE; the retry without IF NOT EXISTS restores to it.
        c.Save();
        c_state &= 0XFFFFFFFDU;
        c_backup_15 = N_first_11;
        c.Save();
        var _subparser = this;
        var _fragment = c.CreateFragment();
        // IF NOT EXISTS is optional. If it fails, _try_expr is cleared so the first loop pass goes
        // straight to the retry instead of parsing the expression twice.
        _n_ifnotexists = _subparser.IfNotExists(ref _fragment);
        var _try_expr = true;
        if (_n_ifnotexists.MλIsFail())
        {
            c.Rollback();
            _try_expr = false;
        }
        else
        {
            c.Sync();
            c.Commit();
            N_first_11 = _n_ifnotexists;
        }

        // At most two passes: one keeping IF NOT EXISTS if it matched, and one without it.
        // Example: 'ADD VALUE IF NOT EXISTS x' succeeds on the first pass, while 'ADD VALUE x'
        // fails IfNotExists and parses x on the second.
        while (true)
        {
            if (_try_expr)
            {
                c.Save();
                var _subparser_0 = this;
                var _fragment_0 = c.CreateFragment();
                // The value expression is required; its failure rolls back its save point and
                // falls through to the retry check.
                _n_expr = _subparser_0.Expression(ref _fragment_0);
                if (!_n_expr.MλIsFail())
                {
                    c.Sync();
                    c.Commit();
                    N_first_12 = _n_expr;
                    c.Save();
                    c_state &= 0XFFFFFFFEU;
                    c_backup_14 = N_first_13;
                    c.Save();
                    var _subparser_1 = this;
                    var _fragment_1 = c.CreateFragment();
                    // Optional AFTER or BEFORE part: on failure the position and N_first_13 are
                    // restored, so the node receives the earlier value, null here.
                    _n_afterorbefore = _subparser_1.AfterOrBefore(in _fragment_1);
                    if (_n_afterorbefore.MλIsFail())
                    {
                        c.Rollback();
                        c_state |= 1U;
                        c.Restore();
                        N_first_13 = c_backup_14;
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                        N_first_13 = _n_afterorbefore;
                    }

                    c.SyncParent();
                    return this.CreateAddValue(_n_add , _n_value , N_first_11 , N_first_12 , N_first_13);
                }

                c.Rollback();
            }

            // The second attempt drops IF NOT EXISTS by restoring its backup; once bit 2 is set, a
            // further failure resets and returns null.
            if ((c_state & 2U) == 0)
            {
                c_state |= 2U;
                c.Restore();
                N_first_11 = c_backup_15;
                _try_expr = true;
                continue;
            }

            c.Rollback();
            c.Reset(c_mark);
            return null;
        }
    }
    #endregion


}
