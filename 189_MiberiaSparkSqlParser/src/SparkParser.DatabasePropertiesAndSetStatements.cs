/*
 * Recursive-descent parse rules for Spark SQL pieces: routine characteristics, the DATABASE/SCHEMA
 * keyword, DDL options such as WITH DBPROPERTIES, SET statements with their items, and a widget
 * statement dispatch. Each rule allocates a cursor over the fragment it is given and records the
 * cursor's RootIndex. It saves before each sub-rule, rolls back if that sub-rule fails, and syncs
 * and commits if it succeeds. On success it calls SyncParent and builds the node through a
 * Create/To factory. On failure most rules reset to the recorded index and return null, so the
 * caller can try its next alternative.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Parser;
using Miberia.Spark.Sql.Ast;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Spark.Sql.Parser
{
	public partial class SparkParser : HvParser
	{
		/// <summary>
		/// Tries the Spark Comment clause first and returns it if it parses. Only when Comment
		/// fails does it defer to the inherited rule, so a comment characteristic is never handed
		/// to the base parser. The enableRecovery flag reaches only the base call.
		/// </summary>
		protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s, bool enableRecovery)
		{
			ISqlRoutineCharacteristic res = null;
			var tm0 = default(CursorForFragment<Token>);
			var m_2 = 0;

			// Comment
			if (s.MλAlloc(ref tm0))
			{
				// The root index is kept so that Reset can put the cursor back at this rule's
				// start before falling back to the base rule.
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag = tm0.c.CreateFragment();
				var _t_0_tmp_0 = Comment(ref _t_0_frag);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_0))
				{
					tm0.c.Rollback();
				}
				else
				{
					// The success order used throughout this class is Sync and Commit for the
					// sub-fragment, then SyncParent just before returning.
					tm0.c.Sync();
					tm0.c.Commit();
					res = _t_0_tmp_0;
					goto A0;
				}
			}

			// Reached both when the cursor could not be allocated and when Comment failed, so the
			// base rule sees the input untouched.
			tm0.c.Reset(m_2);
			goto N0;
		A0:
			tm0.c.SyncParent();
			return res;
		N0:

			return base.RoutineCharacteristics(s, enableRecovery);
		}

		/// <summary>
		/// Matches a single token that is either DATABASE or SCHEMA and converts it with
		/// ToDatabaseSchemaKeyword. It returns null if there is no token or if neither keyword
		/// matches.
		/// </summary>
		protected virtual SparkDatabaseSchemaKeyword DatabaseSchemaKeyword(in Fragment<Token> s)
		{
			var tm0 = default(CursorForFragment<Token>);
			uint m_0 = 0;
			var m_1 = 0;
			Token _t_0 = null;
			
			// _DATABASE | _SCHEMA
			if (!s.MλAlloc(ref tm0))
				goto N3;
			m_1 = tm0.c.RootIndex;
			if (!tm0.c.MoveNext()) // no more token
				goto N2;

			tm0.c.Save();
			// Bit 1 of m_0 records whether the SCHEMA alternative has already been tried. It is
			// cleared here so that a failed DATABASE match leads into exactly one SCHEMA attempt.
			m_0 &= ~1u;
			if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._DATABASE, this, default)))
			{
				this.MλFailed(tm0.c.Value);
				goto N1;
			}
			this.MλMatched(tm0.c.Value);
		A0:
			_t_0 = tm0.c.Value;
			goto A2;
	
		N1:
			if ((m_0 & 1u) == 0)
			{
				m_0 |= 1u;
				// The same current token is tested again without another MoveNext. For example, a
				// first token SCHEMA fails the DATABASE test, arrives here with bit 1 clear,
				// matches, and jumps back to A0 to be captured.
				if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._SCHEMA, this, default))
				{
					this.MλMatched(tm0.c.Value);
					goto A0;
				}
				this.MλFailed(tm0.c.Value);
			}
			// Both keywords failed, so the saved position is rolled back and the cursor is reset
			// to the rule's start before returning null.
			tm0.c.Rollback(); 
		N2:
			tm0.c.Reset(m_1);
			goto N4;
		N3:
			tm0.c.Restore();
			goto N1;
		A2:
			tm0.c.SyncParent();
			return ToDatabaseSchemaKeyword(_t_0);
		N4:

			return null;
		}

		/// <summary>
		/// Parses the DBPROPERTIES keyword followed by an argument list. Both parts are required:
		/// if the list fails, the keyword is rolled back as well and null is returned.
		/// </summary>
		protected SparkDatabaseProperties DatabaseProperties(in Fragment<Token> s)
		{

			// _DBPROPERTIES ArgumentList

			var tm0 = default(CursorForFragment<Token>);
			var m_0 = 0;
			Token _t_0 = null;
			SqlArgumentList _t_1 = null;

			if (s.MλAlloc(ref tm0))
			{
				m_0 = tm0.c.RootIndex;

				if (tm0.c.MoveNext())
				{
					// The keyword comes from this parser's own Tokens set, not from SqlTokens as
					// the other keywords in this class do.
					if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(Tokens._DBPROPERTIES, this, default))
					{
						this.MλMatched(tm0.c.Value);
						_t_0 = (tm0.c.Value);
						tm0.c.Save();


						var _t_1_frag = tm0.c.CreateFragment();
						var _t_1_tmp_0 = ArgumentList(ref _t_1_frag);
						if (AnyTypeOps.MλIsFail(_t_1_tmp_0))
						{
							tm0.c.Rollback();

						}
						else
						{
							tm0.c.Sync();
							tm0.c.Commit();


							_t_1 = _t_1_tmp_0;
							goto A0;

						}

					}
					else
					{
						this.MλFailed(tm0.c.Value);
					}
				}
			}

			tm0.c.Reset(m_0);
			goto N0;
		A0:
			tm0.c.SyncParent();
			return CreateDatabaseProperties(_t_0, _t_1);
		N0:

			return null;
		}

		/// <summary>
		/// Parses WITH followed by DatabaseProperties. A WITH that is not followed by DBPROPERTIES
		/// and its list is given back, so other clauses that begin with WITH can still match it.
		/// </summary>
		protected virtual SparkWithDatabaseProperties WithDatabaseProperties(in Fragment<Token> s)
		{

			// _WITH DatabaseProperties

			var tm0 = default(CursorForFragment<Token>);
			var m_0 = 0;
			Token _t_0 = null;
			SparkDatabaseProperties _t_1 = null;

			if (s.MλAlloc(ref tm0))
			{
				m_0 = tm0.c.RootIndex;

				if (tm0.c.MoveNext())
				{
					if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._WITH, this, default))
					{
						this.MλMatched(tm0.c.Value);
						_t_0 = (tm0.c.Value);
						tm0.c.Save();


						var _t_1_frag = tm0.c.CreateFragment();
						var _t_1_tmp_0 = DatabaseProperties(in _t_1_frag);
						if (AnyTypeOps.MλIsFail(_t_1_tmp_0))
						{
							tm0.c.Rollback();

						}
						else
						{
							tm0.c.Sync();
							tm0.c.Commit();


							_t_1 = _t_1_tmp_0;
							goto A0;

						}

					}
					else
					{
						this.MλFailed(tm0.c.Value);
					}
				}
			}

			tm0.c.Reset(m_0);
			goto N0;
		A0:
			tm0.c.SyncParent();
			return CreateWithDatabaseProperties(_t_0, _t_1);
		N0:

			return null;
		}

		/// <summary>
		/// Tries three DDL option alternatives in a fixed order: Comment, then Location, then
		/// WithDatabaseProperties. It returns the first one that parses, and later alternatives are
		/// not attempted. Each attempt restarts from the same root index, so a failed attempt
		/// consumes nothing.
		/// </summary>
		protected override ISqlDdlOption DdlOption(in Fragment<Token> s)
		{
			var tm0 = default(CursorForFragment<Token>);
			var m_2 = 0;

			// Comment
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_0 = tm0.c.CreateFragment();
				var _t_0_tmp_0 = Comment(ref _t_0_frag_0);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_0))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_0;
				}
			}

			tm0.c.Reset(m_2);
			goto N0;
		N0:



			// Location
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_1 = tm0.c.CreateFragment();
				var _t_0_tmp_1 = Location(ref _t_0_frag_1);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_1))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_1;
				}
			}

			tm0.c.Reset(m_2);
			goto N1;
		N1:



			// WithDatabaseProperties
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_2 = tm0.c.CreateFragment();
				var _t_0_tmp_2 = WithDatabaseProperties(in _t_0_frag_2);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_2))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_2;
				}
			}

			tm0.c.Reset(m_2);
			goto N2;
		N2:

			return null;
		}



		/// <summary>
		/// Parses SET followed by one or more comma-separated set items. The items go into _t_1 and
		/// the separating commas into _t_2. For example, "SET a = 1, b = 2" yields two items and
		/// one comma token.
		/// </summary>
		protected virtual SparkSetStatement SetStatement(in Fragment<Token> s)
		{
			// _SET SetItem (_COMMA SetItem)*
			var tm0 = default(CursorForFragment<Token>);
			var m_0 = 0;
			Token _t_0 = null;
			IList<SparkSetItem> _t_1 = null;
			IList<Token> _t_2 = null;

			if (s.MλAlloc(ref tm0))
			{
				m_0 = tm0.c.RootIndex;

				if (tm0.c.MoveNext())
				{
					if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._SET, this, default))
					{
						this.MλMatched(tm0.c.Value);
						_t_0 = (tm0.c.Value);

						tm0.c.Save();
						var _t_1_frag = tm0.c.CreateFragment();
						// The bounds 1 and int.MaxValue match the grammar's one-or-more items. A
						// SET with no parsable item rolls back and returns null.
						if (!NullableOps.MλIsFail<bool>(Seq<SparkSetItem, SparkParser>(this, ref _t_1_frag, new BaseParser.SequenceElementParser<SparkSetItem, SparkParser>((p, s2) => p.SetItem(in s2)), SqlTokens._COMMA, ref _t_1, ref _t_2, false, 1, int.MaxValue)))
						{
							tm0.c.Sync();
							tm0.c.Commit();
							goto A0;
						}
						tm0.c.Rollback();
					}
					else
						this.MλFailed(tm0.c.Value);
				}
			}

			tm0.c.Reset(m_0);
			goto N0;
		A0:
			tm0.c.SyncParent();
			return CreateSetStatement(_t_0, _t_1, _t_2);
		N0:

			return null;
		}

		/// <summary>
		/// Tries the simple "name = expression" form before the parenthesised list form. A plain "x
		/// = 1" therefore becomes a SparkLocalVariableSet, even though the list form, with all its
		/// parentheses optional, could also accept it.
		/// </summary>
		protected virtual SparkSetItem SetItem(in Fragment<Token> s)
		{
			var tm0 = default(CursorForFragment<Token>);
			var m_2 = 0;

			// LocalVariableSet
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_0 = tm0.c.CreateFragment();
				var _t_0_tmp_0 = LocalVariableSet(in _t_0_frag_0);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_0))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_0;
				}
			}

			tm0.c.Reset(m_2);
			goto N0;
		N0:



			// LocalVariableSetParen
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_1 = tm0.c.CreateFragment();
				var _t_0_tmp_1 = LocalVariableSetParen(in _t_0_frag_1);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_1))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_1;
				}
			}

			tm0.c.Reset(m_2);
			goto N1;
		N1:

			return null;
		}

		/// <summary>
		/// Parses Name, then the EQ token, then an expression. A failure at any step resets to the
		/// rule's start and returns null.
		/// </summary>
		protected virtual SparkLocalVariableSet LocalVariableSet(in Fragment<Token> s)
		{
			// Name _EQ Expression
			var tm0 = default(CursorForFragment<Token>);
			var m_0 = 0;
			SqlName _t_1 = null;
			Token _t_2 = null;
			SqlExpr _t_4 = null;

			if (s.MλAlloc(ref tm0))
			{
				m_0 = tm0.c.RootIndex;
				tm0.c.Save();
				
				var _t_0_frag = tm0.c.CreateFragment();
				// Name and Expression are called through base, so they use the inherited
				// implementations even if this class or a subclass overrides them.
				var _t_0_tmp_0 = base.Name(ref _t_0_frag);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_0))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					_t_1 = _t_0_tmp_0;

					if (tm0.c.MoveNext())
					{
						{
							if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default))
							{
								this.MλMatched(tm0.c.Value);
								_t_2 = (tm0.c.Value);
								tm0.c.Save();
								
								// The earlier fragment variable is reused for the expression,
								// because the name fragment has already been committed.
								_t_0_frag = tm0.c.CreateFragment();
								var _t_3_tmp_0 = base.Expression(ref _t_0_frag);
								if (AnyTypeOps.MλIsFail(_t_3_tmp_0))
								{
									tm0.c.Rollback();
								}
								else
								{
									tm0.c.Sync();
									tm0.c.Commit();
									_t_4 = _t_3_tmp_0;
									goto A0;
								}
							}
							else
							{
								this.MλFailed(tm0.c.Value);
							}
						}
					}
				}
			}

			tm0.c.Reset(m_0);
			goto N0;
		A0:
			tm0.c.SyncParent();
			return CreateLocalVariableSet(_t_1, _t_2, _t_4);
		N0:


			return null;
		}

		/// <summary>
		/// Parses a name list and an expression list around EQ, each list optionally wrapped in
		/// parentheses. The four optional parentheses are backtracking points. When a later step
		/// fails, control drops to the N label of the nearest optional parenthesis not yet skipped.
		/// That label restores the cursor, marks the parenthesis as skipped, and resumes just after
		/// it.
		/// </summary>
		protected virtual SparkLocalVariableSetParen LocalVariableSetParen(in Fragment<Token> s)
		{
			// _LPAR? NameList _RPAR? _EQ _LPAR? Expression (_COMMA Expression)* _RPAR?
			var tm0 = default(CursorForFragment<Token>);
			// Bit 8 is the opening parenthesis before the names, 4 the closing one after them, 2
			// the opening one before the expressions, and 1 the final closing one. A set bit means
			// the optional token is treated as absent.
			uint m_0 = 0;
			var m_1 = 0;
			Fragment<Token> frag;
			Token _t_0 = null;
			SqlNameList _t_1 = null;
			Token _t_2 = null;
			Token _t_3 = null;
			Token _t_4 = null;
			IList<SqlExpr> _t_5 = null;
			IList<Token> _t_6 = null;
			Token _t_7 = null;
			// These hold a token's value from before its match was attempted. When an optional
			// token is abandoned, its capture is put back to that value.
			Token _t_7_bak = _t_7;
			Token _t_4_bak = _t_4;
			Token _t_2_bak = _t_2;
			Token _t_0_bak = _t_0;

			if (!s.MλAlloc(ref tm0))
				return null;

			m_1 = tm0.c.RootIndex;
			tm0.c.Save();

			if (!tm0.c.MoveNext())
			{
				// With no token left, the opening parenthesis counts as absent and parsing moves
				// straight on to the name list.
				m_0 |= 8u;
			}
			else
			{
				m_0 &= ~8u;
				_t_0_bak = _t_0;

				if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default)))
				{
					this.MλFailed(tm0.c.Value);
					goto N3;
				}

				this.MλMatched(tm0.c.Value);
				_t_0 = (tm0.c.Value);
			}
		A0:
			tm0.c.Save();
			frag = tm0.c.CreateFragment();
			var _t_1_tmp_0 = NameList(ref frag);
			if (AnyTypeOps.MλIsFail(_t_1_tmp_0))
			{
				tm0.c.Rollback();
				goto N3;
			}
			tm0.c.Sync();
			tm0.c.Commit();
			_t_1 = _t_1_tmp_0;

			tm0.c.Save();
			if (!tm0.c.MoveNext())
			{
				m_0 |= 4u;
			}
			else
			{
				m_0 &= ~4u;
				_t_2_bak = _t_2;

				if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default)))
				{
					this.MλFailed(tm0.c.Value);
					goto N2;
				}

				this.MλMatched(tm0.c.Value);
				_t_2 = (tm0.c.Value);
			}
		A1:
			if (!tm0.c.MoveNext())
				goto N2;
			if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._EQ, this, default)))
			{
				this.MλFailed(tm0.c.Value);
				goto N2;
			}

			this.MλMatched(tm0.c.Value);
			_t_3 = (tm0.c.Value);

			tm0.c.Save();
			if (!tm0.c.MoveNext())
			{
				m_0 |= 2u;
			}
			else
			{
				m_0 &= ~2u;
				_t_4_bak = _t_4;

				if (!(tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default)))
				{
					this.MλFailed(tm0.c.Value);
					goto N1;
				}

				this.MλMatched(tm0.c.Value);
				_t_4 = (tm0.c.Value);
			}
		A2:
			tm0.c.Save();
			frag = tm0.c.CreateFragment();
			if (NullableOps.MλIsFail<bool>(Seq<SqlExpr, SparkParser>(this, ref frag, new BaseParser.SequenceElementParser<SqlExpr, SparkParser>((p, s2) => base.Expression(ref s2)), SqlTokens._COMMA, ref _t_5, ref _t_6, false, 1, int.MaxValue)))
			{
				tm0.c.Rollback();
				goto N1;
			}
			tm0.c.Sync();
			tm0.c.Commit();

			tm0.c.Save();
			if (!tm0.c.MoveNext())
			{
				m_0 |= 1u;
				goto A3;
			}

			m_0 &= ~1u;
			_t_7_bak = _t_7;

			if (tm0.c.Value is not null && tm0.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default))
			{
				this.MλMatched(tm0.c.Value);
				_t_7 = (tm0.c.Value);
				goto A3;
			}
			this.MλFailed(tm0.c.Value);
		// Trace of "a = 1": 'a' fails LPAR, so N3 skips bit 8 and NameList takes 'a'. '=' fails
		// RPAR, so N2 skips bit 4 and EQ matches. '1' fails LPAR, so N1 skips bit 2 and the
		// expressions parse. End of input sets bit 1 and the rule completes at A3.
		N0:
			if ((m_0 & 1u) == 0)
			{
				tm0.c.Restore();
				m_0 |= 1u;
				_t_7 = (_t_7_bak);
				goto A3;
			}
			// If an earlier abandoned option is already marked as skipped, each label rolls back
			// and falls through to the next one. N3 then resets to the rule's start and returns
			// null.
			tm0.c.Rollback();
		N1:
			if ((m_0 & 2u) == 0)
			{
				tm0.c.Restore();
				m_0 |= 2u;
				_t_4 = (_t_4_bak);
				goto A2;
			}
			tm0.c.Rollback();
		N2:
			if ((m_0 & 4u) == 0)
			{
				tm0.c.Restore();
				m_0 |= 4u;
				_t_2 = (_t_2_bak);
				goto A1;
			}
			tm0.c.Rollback();
		N3:
			if ((m_0 & 8u) == 0)
			{
				tm0.c.Restore();
				m_0 |= 8u;
				_t_0 = (_t_0_bak);
				goto A0;
			}
			tm0.c.Rollback();
			tm0.c.Reset(m_1);

			return null;
		A3:
			tm0.c.SyncParent();
			// Any optional parenthesis that was skipped is passed to the factory as null.
			return CreateLocalVariableSetParen(_t_0, _t_1, _t_2, _t_3, _t_4, _t_5, _t_6, _t_7);
		}
		
		/// <summary>
		/// Dispatches a top-level statement to CreateWidget first and RemoveWidget second. It
		/// returns whichever parses, or null if neither does.
		/// </summary>
		protected ISqlTopLevelStatement Widget(in Fragment<Token> s)
		{
			var tm0 = default(CursorForFragment<Token>);
			var m_2 = 0;

			// CreateWidget
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_0 = tm0.c.CreateFragment();
				var _t_0_tmp_0 = CreateWidget(in _t_0_frag_0);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_0))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_0;
				}
			}

			tm0.c.Reset(m_2);
			goto N0;
		N0:

			// RemoveWidget
			if (s.MλAlloc(ref tm0))
			{
				m_2 = tm0.c.RootIndex;
				tm0.c.Save();

				var _t_0_frag_1 = tm0.c.CreateFragment();
				var _t_0_tmp_1 = RemoveWidget(in _t_0_frag_1);
				if (AnyTypeOps.MλIsFail(_t_0_tmp_1))
				{
					tm0.c.Rollback();
				}
				else
				{
					tm0.c.Sync();
					tm0.c.Commit();
					tm0.c.SyncParent();
					return _t_0_tmp_1;
				}
			}

			tm0.c.Reset(m_2);
			goto N1;
		N1:
			return null;
		}
	}
}
