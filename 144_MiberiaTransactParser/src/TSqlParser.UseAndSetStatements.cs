/*
 * Recognizes T-SQL USE and SET statements in a token fragment and turns them into AST nodes
 * through the Create* factory methods. Each rule allocates a cursor over its fragment and matches
 * keyword tokens one at a time. It hands sub-fragments to other rules such as Name,
 * SetStatementArgument and ArgumentList, and keeps a result only when that rule does not report
 * failure. SetStatement tries its alternatives in a fixed order, returns the first one that
 * succeeds, and rewinds the cursor to the recorded root index after each failed try. When nothing
 * matches the rules return null, except that SetStatement first attempts recovery into a simple
 * SET statement.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Transact.Parser
{

	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Matches USE followed by a name. Returns null when the first token is not USE or the name
		/// rule fails, so a caller can go on to try another statement rule.
		/// </summary>
		protected virtual TSqlUseStatement UseStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cs = default;
			int idx = 0;
			Token? _USE1 = null; SqlName? n = null;
			// Nothing is parsed unless a cursor can be allocated over the fragment; idx then keeps
			// the start position for the reset at the end.
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_USE, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_USE1 = cs.c.Value;
						cs.c.Save();
						// The name is parsed in its own sub-fragment after Save, so a failed parse
						// can be rolled back to the position just after USE.
						n = Name(cs.c.CreateFragment());
						if (FailOps.MλIsFail(n))
						{
							cs.c.Rollback();
						}
						else
						{
							cs.c.Sync();
							cs.c.Commit();
							cs.c.SyncParent();
							// Sync, Commit and SyncParent run only on success, before the node is
							// built from the USE token and the name.
							return CreateUseStatement(_USE1, n);
						}
					}
				}
			}
			// Every failure path ends here, rewinding the cursor to the index recorded at
			// allocation.
			cs.c.Reset(idx);

			return null;
		}

		/// <summary>
		/// Tries each SET form in order and returns the first that succeeds, so a form listed
		/// earlier wins over a later, more general one such as the comma-separated name list. Bit 1
		/// of e records whether the TRAN spelling has been tried, and bit 2 records whether the
		/// generic name list was read.
		/// </summary>
		protected override TSqlSetStatement SetStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cs = default;
			uint e = 0u;
			int idx = 0;

			// SET target.name(arguments)
			Token? _SET1 = null; SqlExpr? expr = null; Token? _DOT1 = null; SqlName? name = null; SqlArgumentList? alist = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET1 = cs.c.Value;
						cs.c.Save();
						// Each of the four parts must succeed in turn; any failure falls through
						// to the reset and the next form.
						expr = AtNameExpr(cs.c.CreateFragment());
						if (FailOps.MλIsFail(expr))
						{
							cs.c.Rollback();
						}
						else
						{
							cs.c.Sync();
							cs.c.Commit();
							// If no token follows the target, this form fails without reporting a
							// mismatch.
							if (cs.c.MoveNext())
							{
								if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_DOT, this, default)))
								{
									this.MλFailed(cs.c.Value);
								}
								else
								{
									this.MλMatched(cs.c.Value);
									_DOT1 = cs.c.Value;
									cs.c.Save();
									name = Name(cs.c.CreateFragment());
									if (FailOps.MλIsFail(name))
									{
										cs.c.Rollback();
									}
									else
									{
										cs.c.Sync();
										cs.c.Commit();
										cs.c.Save();
										alist = ArgumentList(cs.c.CreateFragment());
										if (FailOps.MλIsFail(alist))
										{
											cs.c.Rollback();
										}
										else
										{
											cs.c.Sync();
											cs.c.Commit();
											cs.c.SyncParent();
											return CreateSetStatement(_SET1, expr, _DOT1, name, alist);
										}
									}
								}
							}
						}
					}
				}
			}
			// Rewinds so the next form starts again from SET; the same reset separates every
			// alternative below.
			cs.c.Reset(idx);

			// SET TRANSACTION | TRAN mode
			Token? _SET3 = null; Token? _MODE = null; SqlTransactionMode? mode = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET3 = cs.c.Value;
						if (cs.c.MoveNext())
						{
							cs.c.Save();
							// Clearing bit 1 marks that only TRANSACTION has been tested so far.
							e &= ~1u;
							bool keyword = cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_TRANSACTION, this, default);
							if (keyword)
								this.MλMatched(cs.c.Value);
							else
								this.MλFailed(cs.c.Value);
							// Runs at most twice, first with the TRANSACTION result and then with
							// a TRAN test. _MODE keeps whichever keyword matched. A failed mode
							// parse is rolled back and restored before the second pass.
							while (true)
							{
								if (keyword)
								{
									_MODE = cs.c.Value;
									cs.c.Save();
									mode = TransactionMode(cs.c.CreateFragment());
									if (!FailOps.MλIsFail(mode))
									{
										cs.c.Sync();
										cs.c.Commit();
										cs.c.SyncParent();
										return CreateSetStatement(_SET3, _MODE, mode);
									}
									cs.c.Rollback();
									cs.c.Restore();
								}
								// Once bit 1 is set the TRAN test has already run, so the loop
								// stops.
								if ((e & 1u) != 0u)
									break;
								e |= 1u;
								// When TRANSACTION did not match, no rollback has happened and
								// this tests the same current token against TRAN.
								keyword = cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_TRAN, this, default);
								if (!keyword)
								{
									this.MλFailed(cs.c.Value);
									break;
								}
								this.MλMatched(cs.c.Value);
							}
							// Undoes the Save taken after SET before this form is given up.
							cs.c.Rollback();
						}
					}
				}
			}
			cs.c.Reset(idx);

			// SET STATISTICS name, ... argument
			Token? _SET5 = null; Token? _STATISTICS1 = null; IList<SqlName> name1s = null; IList<Token> _COMMAs = null; SqlExpr? o = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET5 = cs.c.Value;
						if (cs.c.MoveNext())
						{
							if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_STATISTICS, this, default)))
							{
								this.MλFailed(cs.c.Value);
							}
							else
							{
								this.MλMatched(cs.c.Value);
								_STATISTICS1 = cs.c.Value;
								cs.c.Save();
								// Seq reads names separated by commas into name1s and collects the
								// separator tokens in _COMMAs. The count range is 1 to
								// int.MaxValue, so zero names makes this form fail.
								if (NullableFailOps.MλIsFail(base.Seq<SqlName, TSqlParser>(this, cs.c.CreateFragment(), (p, s2) => p.Name(s2), _COMMA, ref name1s, ref _COMMAs, false, 1, int.MaxValue)))
								{
									cs.c.Rollback();
								}
								else
								{
									cs.c.Sync();
									cs.c.Commit();
									cs.c.Save();
									// The value after the name list is read by the same argument
									// rule that IDENTITY_INSERT, LANGUAGE and the generic form
									// use.
									o = SetStatementArgument(cs.c.CreateFragment());
									if (FailOps.MλIsFail(o))
									{
										cs.c.Rollback();
									}
									else
									{
										cs.c.Sync();
										cs.c.Commit();
										cs.c.SyncParent();
										return CreateSetStatement(_SET5, _STATISTICS1, name1s, _COMMAs, o);
									}
								}
							}
						}
					}
				}
			}
			cs.c.Reset(idx);

			// SET IDENTITY_INSERT name argument
			Token? _SET7 = null; Token? _IDENTITY_INSERT1 = null; SqlName? name2 = null; SqlExpr? o2 = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET7 = cs.c.Value;
						if (cs.c.MoveNext())
						{
							// IDENTITY_INSERT takes exactly one name followed by an argument.
							if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(Tokens._IDENTITY_INSERT, this, default)))
							{
								this.MλFailed(cs.c.Value);
							}
							else
							{
								this.MλMatched(cs.c.Value);
								_IDENTITY_INSERT1 = cs.c.Value;
								cs.c.Save();
								name2 = Name(cs.c.CreateFragment());
								if (FailOps.MλIsFail(name2))
								{
									cs.c.Rollback();
								}
								else
								{
									cs.c.Sync();
									cs.c.Commit();
									cs.c.Save();
									o2 = SetStatementArgument(cs.c.CreateFragment());
									if (FailOps.MλIsFail(o2))
									{
										cs.c.Rollback();
									}
									else
									{
										cs.c.Sync();
										cs.c.Commit();
										cs.c.SyncParent();
										return CreateSetStatement(_SET7, _IDENTITY_INSERT1, name2, o2);
									}
								}
							}
						}
					}
				}
			}
			cs.c.Reset(idx);

			// The next four forms are rules of their own. Each gets a sub-fragment starting at the
			// same token as the other forms, and its node is returned as is.
			TSqlSetCursor tSqlSetCursor = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				cs.c.Save();
				tSqlSetCursor = SetCursor(cs.c.CreateFragment());
				if (FailOps.MλIsFail(tSqlSetCursor))
				{
					cs.c.Rollback();
				}
				else
				{
					cs.c.Sync();
					cs.c.Commit();
					cs.c.SyncParent();
					return tSqlSetCursor;
				}
			}
			cs.c.Reset(idx);

			TSqlSetLocalVariableStatement tSqlSetLocalVariableStatement = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				cs.c.Save();
				tSqlSetLocalVariableStatement = SetLocalVariableStatement(cs.c.CreateFragment());
				if (FailOps.MλIsFail(tSqlSetLocalVariableStatement))
				{
					cs.c.Rollback();
				}
				else
				{
					cs.c.Sync();
					cs.c.Commit();
					cs.c.SyncParent();
					return tSqlSetLocalVariableStatement;
				}
			}
			cs.c.Reset(idx);

			TSqlSetDateformatStatement tSqlSetDateformatStatement = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				cs.c.Save();
				tSqlSetDateformatStatement = SetDateformatStatement(cs.c.CreateFragment());
				if (FailOps.MλIsFail(tSqlSetDateformatStatement))
				{
					cs.c.Rollback();
				}
				else
				{
					cs.c.Sync();
					cs.c.Commit();
					cs.c.SyncParent();
					return tSqlSetDateformatStatement;
				}
			}
			cs.c.Reset(idx);

			TSqlSetDeadlockPriority tSqlSetDeadlockPriority = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				cs.c.Save();
				tSqlSetDeadlockPriority = SetDeadlockPriority(cs.c.CreateFragment());
				if (FailOps.MλIsFail(tSqlSetDeadlockPriority))
				{
					cs.c.Rollback();
				}
				else
				{
					cs.c.Sync();
					cs.c.Commit();
					cs.c.SyncParent();
					return tSqlSetDeadlockPriority;
				}
			}
			cs.c.Reset(idx);

			// SET LANGUAGE argument
			Token? _SET12 = null; Token? _LANGUAGE1 = null; SqlExpr? o4 = null;
			// LANGUAGE is tried before the generic name list and builds its own node through
			// CreateSetLanguageStatement.
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET12 = cs.c.Value;
						if (cs.c.MoveNext())
						{
							if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_LANGUAGE, this, default)))
							{
								this.MλFailed(cs.c.Value);
							}
							else
							{
								this.MλMatched(cs.c.Value);
								_LANGUAGE1 = cs.c.Value;
								cs.c.Save();
								o4 = SetStatementArgument(cs.c.CreateFragment());
								if (FailOps.MλIsFail(o4))
								{
									cs.c.Rollback();
								}
								else
								{
									cs.c.Sync();
									cs.c.Commit();
									cs.c.SyncParent();
									return CreateSetLanguageStatement(_SET12, _LANGUAGE1, o4);
								}
							}
						}
					}
				}
			}
			cs.c.Reset(idx);

			// SET name, name ... argument
			Token? _SET13 = null; SqlName? name3 = null; IList<SqlName> name3s = null; IList<Token> _COMMA1s = null; SqlName? name4 = null; SqlExpr? o6 = null;
			(int names, int commas) counts = default; int nameCount = 0;
			// Generic form: SET, then a comma-separated list of names, then an argument. If the
			// first name fails, bit 2 stays clear and the whole form fails.
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET13 = cs.c.Value;
						e &= ~2u;
						nameCount = name3s == null ? 0 : name3s.Count;
						while (true)
						{
							cs.c.Save();
							name3 = Name(cs.c.CreateFragment());
							if (FailOps.MλIsFail(name3))
							{
								cs.c.Rollback();
								break;
							}
							cs.c.Sync();
							cs.c.Commit();
							MatcherOps.AddBinding(ref name3s, name3);
							bool endOfInput = false;
							// Greedy loop: each pass reads the next token, requires a comma, then
							// requires a name. It stops at end of input, at a token that is not a
							// comma, or at a comma that is not followed by a name.
							while (true)
							{
								cs.c.Save();
								if (!cs.c.MoveNext())
								{
									endOfInput = true;
									break;
								}
								// counts is taken before the comma is added, so it holds the
								// lengths as of the last complete name. For a list A followed by a
								// comma and a token that is not a name, (1, 0) is recorded, the
								// comma is then added, Name fails, and the truncation below drops
								// the comma list back to zero.
								counts = (name3s == null ? 0 : name3s.Count, _COMMA1s == null ? 0 : _COMMA1s.Count);
								if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_COMMA, this, default)))
								{
									this.MλFailed(cs.c.Value);
									break;
								}
								this.MλMatched(cs.c.Value);
								MatcherOps.AddBinding(ref _COMMA1s, cs.c.Value);
								cs.c.Save();
								name4 = Name(cs.c.CreateFragment());
								if (FailOps.MλIsFail(name4))
								{
									cs.c.Rollback();
									break;
								}
								cs.c.Sync();
								cs.c.Commit();
								MatcherOps.AddBinding(ref name3s, name4);
								cs.c.Commit();
							}
							// At end of input no truncation is done, because counts may not have
							// been set; if input ends right after the first name, counts is still
							// (0, 0) and truncating would drop that name.
							if (!endOfInput)
							{
								MatcherOps.SetLength(name3s, counts.names);
								MatcherOps.SetLength(_COMMA1s, counts.commas);
							}
							cs.c.Rollback();
							e |= 2u;
							// The name list is read once. The token after the last name starts the
							// argument. nameCount is set to the names kept so far.
							nameCount = name3s == null ? 0 : name3s.Count;
							break;
						}
						// Reached only when at least one name was read; the argument after the
						// list is required for this form to succeed.
						if ((e & 2u) != 0u)
						{
							MatcherOps.SetLength(name3s, nameCount);
							cs.c.Save();
							o6 = SetStatementArgument(cs.c.CreateFragment());
							if (FailOps.MλIsFail(o6))
							{
								cs.c.Rollback();
							}
							else
							{
								cs.c.Sync();
								cs.c.Commit();
								cs.c.SyncParent();
								return CreateSetStatement(_SET13, name3s, _COMMA1s, o6);
							}
						}
					}
				}
			}
			cs.c.Reset(idx);

			// When every form fails, recovery is attempted with SetRecovery, which produces a
			// simple SET statement through its factory; a failed recovery leads to the null
			// return.
			TSqlSimpleSetStatement tSqlSimpleSetStatement = base.TryRecover<TSqlSimpleSetStatement>(s, SetRecovery, TSqlSimpleSetStatement.Factory);
			if (!FailOps.MλIsFail(tSqlSimpleSetStatement))
				return tSqlSimpleSetStatement;

			return null;
		}

		/// <summary>
		/// Matches SET DATEFORMAT followed by a value; SetStatement calls it as one of its
		/// delegated forms and returns its node unchanged.
		/// </summary>
		protected virtual TSqlSetDateformatStatement SetDateformatStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cs = default;
			int idx = 0;
			Token? _SET1 = null; Token? _DATEFORMAT1 = null; SqlName? n = null;
			if (s.MλAlloc(ref cs))
			{
				idx = cs.c.RootIndex;
				if (cs.c.MoveNext())
				{
					if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(_SET, this, default)))
					{
						this.MλFailed(cs.c.Value);
					}
					else
					{
						this.MλMatched(cs.c.Value);
						_SET1 = cs.c.Value;
						if (cs.c.MoveNext())
						{
							if (!(cs.c.Value != null && cs.c.Value.MλMatch<RObjectType>(Tokens._DATEFORMAT, this, default)))
							{
								this.MλFailed(cs.c.Value);
							}
							else
							{
								this.MλMatched(cs.c.Value);
								_DATEFORMAT1 = cs.c.Value;
								cs.c.Save();
								// Unlike the other SET forms, the value here is read by
								// AtNameOrName rather than SetStatementArgument.
								n = AtNameOrName(cs.c.CreateFragment());
								if (FailOps.MλIsFail(n))
								{
									cs.c.Rollback();
								}
								else
								{
									cs.c.Sync();
									cs.c.Commit();
									cs.c.SyncParent();
									return CreateSetDateformatStatement(_SET1, _DATEFORMAT1, n);
								}
							}
						}
					}
				}
			}
			cs.c.Reset(idx);

			return null;
		}
	}
}
