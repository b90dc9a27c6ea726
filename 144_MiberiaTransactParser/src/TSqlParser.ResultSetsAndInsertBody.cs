/*
 * Extends the Transact-SQL parser with backtracking rules for the result sets definition item,
 * OUTPUT clause expressions and the INSERT statement body, plus an INSERT recovery hook. Each rule
 * allocates a cursor over its token fragment and tries alternatives in a fixed order. On success
 * it calls MλSyncParent and passes the matched tokens and sub-nodes to a Create factory method; on
 * failure it resets the cursor to its saved root index. Sub-rules receive child fragments from
 * MλCreateFragment, bracketed by MλSave and then MλCommit on success or MλRollback on failure.
 * Optional elements are tracked as bits in a uint flag word, so each is tried present first and
 * then absent, and the INSERT body falls back to the inherited SqlParser rule when no Transact-SQL
 * form matches.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Parser;
using System.Collections.Generic;
using static Miberia.Transact.Parser.Tokens;

namespace Miberia.Transact.Parser {
	public partial class TSqlParser
    {
        /// <summary>Parses a result sets definition item, supporting the optional <c>AS</c> keyword.</summary>
        protected virtual TSqlResultSetsDefinitionItem ResultSetsDefinitionItem (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            // _A_ is reassigned by each MλAlloc below, so every alternative gets its own cursor
            // over s, and RootIndex77 records where that cursor started.
            CursorForFragment<Token> _A_ = default;
            // Bit 0 of _F_ records that the attempt without a leading AS has been taken; it starts
            // clear.
            uint _F_ = default;
            int RootIndex77 = default;
            Token token9763 = default;
            // First alternative: a single UNDEFINED token yields the undefined result-sets node.
            if (s.MλAlloc (out _A_)) {
                RootIndex77 = _A_.MλRootIndex;
                if (_A_.MλMoveNext ()) {
                    _ = Tokens._UNDEFINED;
                    // A null current value counts as a mismatch and is reported through MλFailed
                    // before the next alternative is tried.
                    if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Tokens._UNDEFINED, this)) {
                        this.MλFailed (_A_.MλValue);
                    }
                    else {
                        this.MλMatched (_A_.MλValue);
                        token9763 = _A_.MλValue;
                        goto case1_577;
                    }
                }
            }
            // Reached when UNDEFINED did not match; the cursor is reset to its root before the
            // NONE alternative allocates again.
            _A_.MλReset (RootIndex77);
            goto case2_577;
            case1_577:
            _A_.MλSyncParent ();
            // MλSyncParent runs before every successful return in these rules, and only there.
            return this.CreateResultSetsUndefined (token9763);
            case2_577:
            Token token9764 = default;
            // Second alternative: a single NONE token yields the none node.
            if (s.MλAlloc (out _A_)) {
                RootIndex77 = _A_.MλRootIndex;
                if (_A_.MλMoveNext ()) {
                    _ = Miberia.AnsiSql.Parser.Tokens._NONE;
                    if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._NONE, this)) {
                        this.MλFailed (_A_.MλValue);
                    }
                    else {
                        this.MλMatched (_A_.MλValue);
                        token9764 = _A_.MλValue;
                        goto case3_577;
                    }
                }
            }
            _A_.MλReset (RootIndex77);
            goto case4_577;
            case3_577:
            _A_.MλSyncParent ();
            return this.CreateResultSetsNone (token9764);
            // Third alternative: an optional AS followed by a result sets definition, with the
            // form that has AS tried first.
            case4_577:
            Token token9765 = default;
            TSqlResultSetsDefinitionItem ast_577_5 = default;
            TSqlResultSetsDefinitionItem ast_577_6 = default;
            // token77611 keeps the pre-AS value, which is null, so the retry without AS passes no
            // keyword token.
            Token token77611 = token9765;
            if (!s.MλAlloc (out _A_)) goto case6_577;
            RootIndex77 = _A_.MλRootIndex;
            // This save marks the position before AS and is paired with the MλRestore in case6,
            // which rewinds for the retry without AS.
            _A_.MλSave ();
            // With no token left, bit 0 is set at once, so the definition is tried only once, with
            // a null AS token.
            if (!_A_.MλMoveNext ()) {
                _F_ |= 1;
            }
            else {
                _F_ &= /* 0b11111111111111111111111111111110 */ /* HEX: 0xFFFFFFFE */ 4294967294;
                token77611 = token9765;
                _ = Miberia.AnsiSql.Parser.Tokens._AS;
                if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._AS, this)) {
                    this.MλFailed (_A_.MλValue);
                    // A token other than AS jumps straight to the retry without AS while bit 0 is
                    // still clear.
                    goto case6_577;
                }
                this.MλMatched (_A_.MλValue);
                token9765 = _A_.MλValue;
            }
            case5_577:
            _A_.MλSave ();
            TSqlParser _AC_0 = this;
            var _AC_1 = token9765;
            var _AC_2 = _A_.MλCreateFragment ();
            // The AS token, or null on the retry, goes to ResultSetsDefinition, which forwards it
            // to the object, type and FOR XML forms.
            ast_577_5 = _AC_0.ResultSetsDefinition (_AC_1, in _AC_2);
            if (MatcherOps.Fail (ast_577_5)) {
                _A_.MλRollback ();
            }
            else {
                // MλSync then MλCommit follows each successful sub-rule call in this file; a
                // failed call gets MλRollback instead, balancing the MλSave before it.
                _A_.MλSync ();
                _A_.MλCommit ();
                ast_577_6 = ast_577_5;
                goto case7_577;
            }
            case6_577:
            if ((_F_ & 1) == 0) {
                _A_.MλRestore ();
                _F_ |= 1;
                token9765 = token77611;
                goto case5_577;
            }
            _A_.MλRollback ();
            _A_.MλReset (RootIndex77);
            goto case8_577;
            case7_577:
            _A_.MλSyncParent ();
            return ast_577_6;
            case8_577:
            return null;
        }

        
        /// <summary>
        /// Tries four forms in order (column list, OBJECT name, TYPE name, FOR XML) and returns the
        /// first that parses, or null. The aas token is forwarded to every form except the column
        /// list, whose factory does not take it.
        /// </summary>
        protected virtual TSqlResultSetsDefinitionItem ResultSetsDefinition (Token aas, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> _A_ = default;
            int RootIndex78 = default;
            TSqlResultSetsDefinitionColumn ast_78_7 = default;
            TSqlResultSetsDefinitionColumn ast_78_8 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex78 = _A_.MλRootIndex;
                _A_.MλSave ();
                TSqlParser _AC_3 = this;
                var _AC_4 = _A_.MλCreateFragment ();
                ast_78_7 = _AC_3.ResultSetsDefinitionColumn (in _AC_4);
                if (MatcherOps.Fail (ast_78_7)) {
                    _A_.MλRollback ();
                }
                else {
                    _A_.MλSync ();
                    _A_.MλCommit ();
                    ast_78_8 = ast_78_7;
                    goto case10_78;
                }
            }
            // The column-list form failed, so the cursor is reset before the OBJECT form allocates
            // a new one.
            _A_.MλReset (RootIndex78);
            goto case11_78;
            case10_78:
            _A_.MλSyncParent ();
            return ast_78_8;
            case11_78:
            TSqlResultSetsDefinitionObject ast_78_9 = default;
            TSqlResultSetsDefinitionObject ast_78_10 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex78 = _A_.MλRootIndex;
                _A_.MλSave ();
                TSqlParser _AC_5 = this;
                Token _AC_6 = aas;
                var _AC_7 = _A_.MλCreateFragment ();
                ast_78_9 = _AC_5.ResultSetsDefinitionObject (_AC_6, in _AC_7);
                if (MatcherOps.Fail (ast_78_9)) {
                    _A_.MλRollback ();
                }
                else {
                    _A_.MλSync ();
                    _A_.MλCommit ();
                    ast_78_10 = ast_78_9;
                    goto case13_78;
                }
            }
            _A_.MλReset (RootIndex78);
            goto case14_78;
            case13_78:
            _A_.MλSyncParent ();
            return ast_78_10;
            case14_78:
            TSqlResultSetsDefinitionType ast_78_11 = default;
            TSqlResultSetsDefinitionType ast_78_12 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex78 = _A_.MλRootIndex;
                _A_.MλSave ();
                TSqlParser _AC_8 = this;
                Token _AC_9 = aas;
                var _AC_10 = _A_.MλCreateFragment ();
                ast_78_11 = _AC_8.ResultSetsDefinitionType (_AC_9, in _AC_10);
                if (MatcherOps.Fail (ast_78_11)) {
                    _A_.MλRollback ();
                }
                else {
                    _A_.MλSync ();
                    _A_.MλCommit ();
                    ast_78_12 = ast_78_11;
                    goto case16_78;
                }
            }
            _A_.MλReset (RootIndex78);
            goto case17_78;
            case16_78:
            _A_.MλSyncParent ();
            return ast_78_12;
            case17_78:
            TSqlResultSetsDefinitionForXml ast_78_13 = default;
            TSqlResultSetsDefinitionForXml ast_78_14 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex78 = _A_.MλRootIndex;
                _A_.MλSave ();
                TSqlParser _AC_11 = this;
                Token _AC_12 = aas;
                var _AC_13 = _A_.MλCreateFragment ();
                ast_78_13 = _AC_11.ResultSetsDefinitionForXml (_AC_12, in _AC_13);
                if (MatcherOps.Fail (ast_78_13)) {
                    _A_.MλRollback ();
                }
                else {
                    _A_.MλSync ();
                    _A_.MλCommit ();
                    ast_78_14 = ast_78_13;
                    goto case19_78;
                }
            }
            // None of the four forms matched.
            _A_.MλReset (RootIndex78);
            return null;
            case19_78:
            _A_.MλSyncParent ();
            return ast_78_14;
        }
        
        /// <summary>
        /// Parses a parenthesised list of column definitions and builds the node from both
        /// parenthesis tokens and the two lists filled by Seq.
        /// </summary>
        protected virtual TSqlResultSetsDefinitionColumn ResultSetsDefinitionColumn (in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> _A_ = default;
            int RootIndex81 = default;
            Token token82 = default;
            IList<SqlColumnDefinition> _1_81 = default;
            IList<Token> _2_81 = default;
            Token token83 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex81 = _A_.MλRootIndex;
                if (_A_.MλMoveNext ()) {
                    _ = Miberia.AnsiSql.Parser.Tokens._LPAR;
                    if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._LPAR, this)) {
                        this.MλFailed (_A_.MλValue);
                    }
                    else {
                        this.MλMatched (_A_.MλValue);
                        token82 = _A_.MλValue;
                        _A_.MλSave ();
                        Fragment<Token> _1_82 = _A_.MλCreateFragment ();
                        // Seq fills _1_81 and _2_81 through ref. Each element is parsed by
                        // ColumnDefinition with false as its second argument, and the _COMMA token
                        // is passed to Seq alongside it.
                        if (!MatcherOps.Fail (base.Seq (this, ref _1_82, (TSqlParser p, Fragment<Token> s2) => p.ColumnDefinition (in s2, false), Miberia.AnsiSql.Parser.Tokens._COMMA, ref _1_81, ref _2_81, false, 0, int.MaxValue))) {
                            _A_.MλSync ();
                            _A_.MλCommit ();
                            // A closing parenthesis must follow the list; if tokens run out or
                            // another token comes next, the whole rule resets and returns null.
                            if (_A_.MλMoveNext ()) {
                                _ = Miberia.AnsiSql.Parser.Tokens._RPAR;
                                if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._RPAR, this)) {
                                    this.MλFailed (_A_.MλValue);
                                }
                                else {
                                    this.MλMatched (_A_.MλValue);
                                    token83 = _A_.MλValue;
                                    goto case20_81;
                                }
                            }
                        }
                        else {
                            _A_.MλRollback ();
                        }
                    }
                }
            }
            // Reached on any failure: no opening parenthesis, a failed list, or a missing closing
            // parenthesis.
            _A_.MλReset (RootIndex81);
            return null;
            case20_81:
            _A_.MλSyncParent ();
            return this.CreateResultSetsDefinitionColumn (token82, _1_81, _2_81, token83);
        }
        
        /// <summary>
        /// Matches OBJECT followed by a name; the caller's AS token, the keyword and the name all
        /// go into the node.
        /// </summary>
        protected virtual TSqlResultSetsDefinitionObject ResultSetsDefinitionObject (Token aas, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> _A_ = default;
            int RootIndex84 = default;
            Token token85 = default;
            SqlName ast_85_15 = default;
            SqlName ast_85_16 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex84 = _A_.MλRootIndex;
                if (_A_.MλMoveNext ()) {
                    _ = Miberia.AnsiSql.Parser.Tokens._OBJECT;
                    if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._OBJECT, this)) {
                        this.MλFailed (_A_.MλValue);
                    }
                    else {
                        this.MλMatched (_A_.MλValue);
                        token85 = _A_.MλValue;
                        _A_.MλSave ();
                        TSqlParser _AC_14 = this;
                        var _AC_15 = _A_.MλCreateFragment ();
                        ast_85_15 = _AC_14.Name (in _AC_15);
                        if (MatcherOps.Fail (ast_85_15)) {
                            _A_.MλRollback ();
                        }
                        else {
                            _A_.MλSync ();
                            _A_.MλCommit ();
                            ast_85_16 = ast_85_15;
                            goto case22_85;
                        }
                    }
                }
            }
            _A_.MλReset (RootIndex84);
            return null;
            case22_85:
            _A_.MλSyncParent ();
            return this.CreateResultSetsDefinitionObject (aas, token85, ast_85_16);
        }
        
        /// <summary>
        /// Same shape as the OBJECT form, but led by the TYPE keyword.
        /// </summary>
        protected virtual TSqlResultSetsDefinitionType ResultSetsDefinitionType (Token aas, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> _A_ = default;
            int RootIndex86 = default;
            Token token87 = default;
            SqlName ast_87_17 = default;
            SqlName ast_87_18 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex86 = _A_.MλRootIndex;
                if (_A_.MλMoveNext ()) {
                    _ = Miberia.AnsiSql.Parser.Tokens._TYPE;
                    if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._TYPE, this)) {
                        this.MλFailed (_A_.MλValue);
                    }
                    else {
                        this.MλMatched (_A_.MλValue);
                        token87 = _A_.MλValue;
                        _A_.MλSave ();
                        TSqlParser _AC_16 = this;
                        var _AC_17 = _A_.MλCreateFragment ();
                        ast_87_17 = _AC_16.Name (in _AC_17);
                        if (MatcherOps.Fail (ast_87_17)) {
                            _A_.MλRollback ();
                        }
                        else {
                            _A_.MλSync ();
                            _A_.MλCommit ();
                            ast_87_18 = ast_87_17;
                            goto case24_87;
                        }
                    }
                }
            }
            _A_.MλReset (RootIndex86);
            return null;
            case24_87:
            _A_.MλSyncParent ();
            return this.CreateResultSetsDefinitionType (aas, token87, ast_87_18);
        }
        
        /// <summary>
        /// Matches the two-token sequence FOR XML. A FOR that is not followed by XML fails the
        /// whole form, and both tokens go to the factory with the AS token.
        /// </summary>
        protected virtual TSqlResultSetsDefinitionForXml ResultSetsDefinitionForXml (Token aas, in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
        {
            CursorForFragment<Token> _A_ = default;
            int RootIndex88 = default;
            Token token89 = default;
            Token token90 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex88 = _A_.MλRootIndex;
                if (_A_.MλMoveNext ()) {
                    _ = Miberia.AnsiSql.Parser.Tokens._FOR;
                    if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._FOR, this)) {
                        this.MλFailed (_A_.MλValue);
                    }
                    else {
                        this.MλMatched (_A_.MλValue);
                        token89 = _A_.MλValue;
                        if (_A_.MλMoveNext ()) {
                            _ = Miberia.AnsiSql.Parser.Tokens._XML;
                            if (_A_.MλValue == null || !_A_.MλValue.MλMatch (Miberia.AnsiSql.Parser.Tokens._XML, this)) {
                                this.MλFailed (_A_.MλValue);
                            }
                            else {
                                this.MλMatched (_A_.MλValue);
                                token90 = _A_.MλValue;
                                goto case26_89;
                            }
                        }
                    }
                }
            }
            _A_.MλReset (RootIndex88);
            return null;
            case26_89:
            _A_.MλSyncParent ();
            return this.CreateResultSetsDefinitionForXml (aas, token89, token90);
        }
        
        /// <summary>Parses an output clause expression: a qualified asterisk or an expression with an optional <c>AS</c> clause.</summary>
        protected override SqlExpr OutputClauseExpression (in Fragment<Token> s)
        {
            CursorForFragment<Token> _A_ = default;
            int RootIndex91 = default;
            SqlQualifiedAsterisk ast_91_19 = default;
            SqlQualifiedAsterisk ast_91_20 = default;
            // The qualified asterisk is tried first; the general expression is tried only after it
            // fails and the cursor has been reset.
            if (s.MλAlloc (out _A_)) {
                RootIndex91 = _A_.MλRootIndex;
                _A_.MλSave ();
                TSqlParser _AC_18 = this;
                var _AC_19 = _A_.MλCreateFragment ();
                ast_91_19 = _AC_18.QualifiedAsterisk (in _AC_19);
                if (MatcherOps.Fail (ast_91_19)) {
                    _A_.MλRollback ();
                }
                else {
                    _A_.MλSync ();
                    _A_.MλCommit ();
                    ast_91_20 = ast_91_19;
                    goto case29_91;
                }
            }
            _A_.MλReset (RootIndex91);
            goto case30_91;
            case29_91:
            _A_.MλSyncParent ();
            return ast_91_20;
            case30_91:
            SqlExpr ast_91_21 = default;
            SqlExpr ast_91_22 = default;
            if (s.MλAlloc (out _A_)) {
                RootIndex91 = _A_.MλRootIndex;
                _A_.MλSave ();
                TSqlParser _AC_20 = this;
                var _AC_21 = _A_.MλCreateFragment ();
                // false is passed as the second argument of ExpressionWithOptionalAsClause.
                ast_91_21 = _AC_20.ExpressionWithOptionalAsClause (in _AC_21, false);
                if (MatcherOps.Fail (ast_91_21)) {
                    _A_.MλRollback ();
                }
                else {
                    _A_.MλSync ();
                    _A_.MλCommit ();
                    ast_91_22 = ast_91_21;
                    goto case31_91;
                }
            }
            // Neither the qualified asterisk nor the expression parsed.
            _A_.MλReset (RootIndex91);
            return null;
            case31_91:
            _A_.MλSyncParent ();
            return ast_91_22;
        }
    }
    
	

	public partial class TSqlParser : SqlParser
    {	
		/// <summary>Overrides the Ansi SQL parser to parse Transact-SQL top clauses</summary>
		protected override SqlInsertStatementBody InsertStatementBody (in Fragment<Token> s)
		{
			CursorForFragment<Token> _A_ = default;
			// Bit 1 (value 2) records that the form without TOP has been taken, and bit 0 (value
			// 1) records that the form without OUTPUT has been taken.
			uint _F_ = default;
			int RootIndex92 = default;
			TSqlTopClause ast_92_23 = default;
			TSqlTopClause ast_92_24 = default;
			SqlOutputClause ast_92_25 = default;
			SqlOutputClause ast_92_26 = default;
			SqlInsertIntoBody ast_92_27 = default;
			SqlInsertIntoBody ast_92_28 = default;
			// output92_0 and top92_0 hold the empty values that are written back into ast_92_26
			// and ast_92_24 when an optional clause is dropped on retry.
			SqlOutputClause output92_0 = ast_92_26;
			TSqlTopClause top92_0 = ast_92_24;
			if (!s.MλAlloc (out _A_)) goto case34_92;
			RootIndex92 = _A_.MλRootIndex;
			// Outer save for the TOP choice; the MλRestore in case32 rewinds to it.
			_A_.MλSave ();
			_F_ &= /* 0b11111111111111111111111111111101 */ /* HEX: 0xFFFFFFFD */ 4294967293;
			top92_0 = ast_92_24;
			_A_.MλSave ();
			TSqlParser _AC_22 = this;
			var _AC_23 = _A_.MλCreateFragment ();
			ast_92_23 = _AC_22.TopClause (in _AC_23);
			if (MatcherOps.Fail (ast_92_23)) {
				_A_.MλRollback ();
				// With no TOP clause, control goes straight to the branch that continues without
				// TOP.
				goto case32_92;
			}
			_A_.MλSync ();
			_A_.MλCommit ();
			ast_92_24 = ast_92_23;
			case33_92:
			_A_.MλSave ();
			// Bit 0 is cleared on each pass through here, so after TOP is dropped the OUTPUT
			// clause again gets both its present and its absent tries.
			_F_ &= /* 0b11111111111111111111111111111110 */ /* HEX: 0xFFFFFFFE */ 4294967294;
			output92_0 = ast_92_26;
			_A_.MλSave ();
			TSqlParser _AC_24 = this;
			var _AC_25 = _A_.MλCreateFragment ();
			ast_92_25 = _AC_24.OutputClause (in _AC_25);
			if (MatcherOps.Fail (ast_92_25)) {
				_A_.MλRollback ();
				// A failed OUTPUT clause jumps to the retry without OUTPUT.
				goto case34_92;
			}
			_A_.MλSync ();
			_A_.MλCommit ();
			ast_92_26 = ast_92_25;
			case35_92:
			_A_.MλSave ();
			TSqlParser _AC_26 = this;
			var _AC_27 = _A_.MλCreateFragment ();
			ast_92_27 = _AC_26.InsertIntoBody (in _AC_27);
			if (MatcherOps.Fail (ast_92_27)) {
				_A_.MλRollback ();
			}
			else {
				_A_.MλSync ();
				_A_.MλCommit ();
				ast_92_28 = ast_92_27;
				goto case36_92;
			}
			// Attempts run in this order: TOP and OUTPUT, TOP only, OUTPUT only, then neither.
			// Example: for "TOP (5) INTO t ..." TOP parses and OUTPUT fails at INTO. Control lands
			// here with bit 0 clear, restores, and parses the INTO body with output left null.
			case34_92:
			if ((_F_ & 1) == 0) {
				_F_ |= 1;
				_A_.MλRestore ();
				ast_92_26 = output92_0;
				goto case35_92;
			}
			_A_.MλRollback ();
			// Reached after both OUTPUT choices failed under the current TOP choice. If TOP has
			// not been dropped yet, the cursor is restored and parsing retries from the OUTPUT
			// step with a null top.
			case32_92:
			if ((_F_ & 2) == 0) {
				_F_ |= 2;
				_A_.MλRestore ();
				ast_92_24 = top92_0;
				goto case33_92;
			}
			_A_.MλRollback ();
			_A_.MλReset (RootIndex92);
			// All four combinations failed, so the cursor is rolled back and reset before the
			// fallback.
			goto case38_92;
			case36_92:
			_A_.MλSyncParent ();
			// The factory arguments go in the order top, insert-into body, output, and either
			// optional clause may be null.
			return this.CreateInsertStatementBody (ast_92_24, ast_92_28, ast_92_26);
			case38_92:
			return base.InsertStatementBody (in s);
		}

		#region [ Recovery Creators ]

		/// <summary>
		/// Attempts error recovery through the inherited TryRecover, passing InsertRecovery and the
		/// SqlInsertStatement factory. It returns the recovered statement, or null when
		/// MatcherOps.Fail flags the result.
		/// </summary>
		protected override SqlInsertStatement RecoveryInsert (in Fragment<Token> s)
		{
			SqlInsertStatement ast_28_3 = default;
			SqlInsertStatement ast_28_4 = default;
			if (!MatcherOps.Fail (ast_28_3 = base.TryRecover (in s, InsertRecovery, SqlInsertStatement.Factory))) return ast_28_4 = ast_28_3;
			return null;
		}
		#endregion [ Recovery Creators ]
	}

}
