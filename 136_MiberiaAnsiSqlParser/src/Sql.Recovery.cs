using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Matches exactly SET NOT NULL, three tokens in that order. A wrong token or running out
		/// of tokens at any position returns null.
		/// </summary>
		protected virtual SqlSetColumnNotNullClause SetColumnNotNullClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token set = null; // local variables to the rule
			Token not = null; // local variables to the rule
			Token null__ = null; // local variables to the rule // local variables to the rule
			// If MλAlloc refuses, the cursor keeps its default value, so the reset below uses mark
			// 0.
			if (s.MλAlloc(ref cursor))
			{
				// mark is the root position before anything is consumed. Every failure path resets
				// to it, so a failed alternative leaves the caller's position unchanged.
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					// The null check comes first because cursor.Value may be null even after
					// MoveNext succeeds. A null token counts as a mismatch.
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._SET, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						// The failure is recorded, and control then falls out of the nested blocks
						// to the reset below.
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						set = cursor.Value;
						if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
						{
							if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._NOT, this, default(RObjectType))))
							{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
								MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

							}
							else
							{ /* the Token has been succesfully parsed */
								MλMatched(cursor.Value);
								not = cursor.Value;
								if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
								{
									if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._NULL, this, default(RObjectType))))
									{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
										MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

									}
									else
									{ /* the Token has been succesfully parsed */
										MλMatched(cursor.Value);
										null__ = cursor.Value;
										goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
										/* finish successfully reading this one alternative... */

									}
								}

							}
						}

					}
				}
			}
			// Reaching this point means some step failed. The reset undoes every token consumed so
			// the caller can try its next alternative from the same place.
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			// Only a successful match pushes the advanced position back into the parent fragment.
			// A null result never moves the caller's cursor.
			cursor.SyncParent();
			return CreateSetColumnNotNullClause(set, not, null__);
			L1:;
			return null;
        }
		/// <summary>
		/// Wraps SetColumnDefaultClause so the table-level node is built only when the inner rule
		/// matched. If it did not match, the result is null and the cursor is reset.
		/// </summary>
		protected virtual SqlTableSetColumnDefaultClause TableSetColumnDefaultClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			SqlSetColumnDefaultClause alter = null; // local variables to the rule
			SqlSetColumnDefaultClause alters = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				cursor.Save(); /* save the cursor in order to allow backtracking */
				// The sub-rule parses its own fragment created at the current position. Its
				// progress reaches this cursor only through its SyncParent and the Sync call
				// below.
				alter = /* when a rule has to fail then "null" is returned */ SetColumnDefaultClause(cursor.CreateFragment());
				if (FailTestOps.MλIsFail(alter)) /* the rule has failed */
				{
					cursor.Rollback();
						/* rollback the cursor in order to allow backtracking */
				}
				else
				{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
					// Sync takes in the sub-rule's progress before Commit drops the saved state.
					// Committing first would lose the position the sub-rule reached.
					cursor.Sync(); /* force the synchronization with the previous state */
					cursor.Commit();
						/* commit the cursor in order to allow backtracking to its initial state */
					alters = alter;
					goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
					/* finish successfully reading this one alternative... */

				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateTableSetColumnDefaultClause(alters);
			L1:;
			return null;
        }
		/// <summary>
		/// Matches SET followed by a default clause. SET alone is not enough: if the default clause
		/// fails, the whole rule fails.
		/// </summary>
		protected virtual SqlSetColumnDefaultClause SetColumnDefaultClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token set = null; // local variables to the rule
			SqlDefaultClause not = null; // local variables to the rule
			SqlDefaultClause not_ = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._SET, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						set = cursor.Value;
						cursor.Save(); /* save the cursor in order to allow backtracking */
						// The local named not holds the parsed default clause, and not_ receives
						// it only after the match succeeds.
						not = /* when a rule has to fail then "null" is returned */ DefaultClause(cursor.CreateFragment());
						if (FailTestOps.MλIsFail(not)) /* the rule has failed */
						{
							cursor.Rollback();
								/* rollback the cursor in order to allow backtracking */
						}
						else
						{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
							cursor.Sync(); /* force the synchronization with the previous state */
							cursor.Commit();
								/* commit the cursor in order to allow backtracking to its initial state */
							not_ = not;
							goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
							/* finish successfully reading this one alternative... */

						}
					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateSetColumnDefaultClause(set, not_);
			L1:;
			return null;
        }
		/// <summary>
		/// Wraps DropColumnDefaultClause in the same way that TableSetColumnDefaultClause wraps the
		/// set form.
		/// </summary>
		protected virtual SqlAlterTableDropColumnDefaultClause TableDropColumnDefaultClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			SqlAlterDropColumnDefaultClause drop = null; // local variables to the rule
			SqlAlterDropColumnDefaultClause drops = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				cursor.Save(); /* save the cursor in order to allow backtracking */
				drop = /* when a rule has to fail then "null" is returned */ DropColumnDefaultClause(cursor.CreateFragment());
				if (FailTestOps.MλIsFail(drop)) /* the rule has failed */
				{
					cursor.Rollback();
						/* rollback the cursor in order to allow backtracking */
				}
				else
				{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
					cursor.Sync(); /* force the synchronization with the previous state */
					cursor.Commit();
						/* commit the cursor in order to allow backtracking to its initial state */
					drops = drop;
					goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
					/* finish successfully reading this one alternative... */

				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateTableDropColumnDefaultClause(drops);
			L1:;
			return null;
        }
		/// <summary>
		/// Matches exactly DROP DEFAULT. A DROP followed by any other token fails and resets to
		/// mark, so other DROP forms are still free to match.
		/// </summary>
		protected virtual SqlAlterDropColumnDefaultClause DropColumnDefaultClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token drop = null; // local variables to the rule
			Token def = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._DROP, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						drop = cursor.Value;
						if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
						{
							if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._DEFAULT, this, default(RObjectType))))
							{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
								MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

							}
							else
							{ /* the Token has been succesfully parsed */
								MλMatched(cursor.Value);
								def = cursor.Value;
								goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
								/* finish successfully reading this one alternative... */

							}
						}
					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateDropColumnDefaultClause(drop, def);
			L1:;
			return null;
        }
		/// <summary>
		/// Matches SYSTEM VERSIONING followed by a required drop behavior. The SYSTEM token is
		/// stored in the local named drop and is passed as the factory's first argument.
		/// </summary>
		protected virtual SqlDropSystemVersioningClause DropSystemVersioningClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token drop = null; // local variables to the rule
			Token versioning = null; // local variables to the rule
			SqlDropBehavior @behavior = null; // local variables to the rule
			SqlDropBehavior behavioru = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._SYSTEM, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						drop = cursor.Value;
						if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
						{
							if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._VERSIONING, this, default(RObjectType))))
							{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
								MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

							}
							else
							{ /* the Token has been succesfully parsed */
								MλMatched(cursor.Value);
								versioning = cursor.Value;
								cursor.Save(); /* save the cursor in order to allow backtracking */
								// The drop behavior is not optional here. If it fails, the
								// rollback is followed by the reset to mark, so nothing consumed
								// by this rule remains consumed.
								@behavior = /* when a rule has to fail then "null" is returned */ DropBehavior(cursor.CreateFragment());
								if (FailTestOps.MλIsFail(@behavior)) /* the rule has failed */
								{
									cursor.Rollback();
										/* rollback the cursor in order to allow backtracking */
								}
								else
								{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
									cursor.Sync(); /* force the synchronization with the previous state */
									cursor.Commit();
										/* commit the cursor in order to allow backtracking to its initial state */
									behavioru = @behavior;
									goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
									/* finish successfully reading this one alternative... */

								}
							}
						}
					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateDropSystemVersioningClause(drop, versioning, behavioru);
			L1:;
			return null;
        }
		/// <summary>
		/// Matches exactly ADD SYSTEM VERSIONING as three tokens in that order. It has no trailing
		/// behavior, unlike the drop form.
		/// </summary>
		protected virtual SqlAddSystemVersioningClause AddSystemVersioningClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token add = null; // local variables to the rule
			Token system = null; // local variables to the rule
			Token versioning = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._ADD, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						add = cursor.Value;
						if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
						{
							if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._SYSTEM, this, default(RObjectType))))
							{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
								MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

							}
							else
							{ /* the Token has been succesfully parsed */
								MλMatched(cursor.Value);
								system = cursor.Value;
								if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
								{
									if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._VERSIONING, this, default(RObjectType))))
									{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
										MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

									}
									else
									{ /* the Token has been succesfully parsed */
										MλMatched(cursor.Value);
										versioning = cursor.Value;
										goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
										/* finish successfully reading this one alternative... */

									}
								}
							}
						}
					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateAddSystemVersioningClause(add, system, versioning);
			L1:;
			return null;
        }
		/// <summary>
		/// Needs both a period specification and a drop behavior, in that order. If the behavior
		/// fails after the period matched, the whole rule fails and the cursor returns to mark.
		/// </summary>
		protected virtual SqlDropTablePeriodDefinition DropTablePeriodDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			SqlPeriodSpecification period = null; // local variables to the rule
			SqlPeriodSpecification period_ = null; // local variables to the rule
			SqlDropBehavior @behavior = null; // local variables to the rule
			SqlDropBehavior behaviors = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				cursor.Save(); /* save the cursor in order to allow backtracking */
				period = /* when a rule has to fail then "null" is returned */ PeriodSpecification(cursor.CreateFragment());
				if (FailTestOps.MλIsFail(period)) /* the rule has failed */
				{
					cursor.Rollback();
						/* rollback the cursor in order to allow backtracking */
				}
				else
				{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
					cursor.Sync(); /* force the synchronization with the previous state */
					cursor.Commit();
						/* commit the cursor in order to allow backtracking to its initial state */
					period_ = period;
					cursor.Save(); /* save the cursor in order to allow backtracking */
					@behavior = /* when a rule has to fail then "null" is returned */ DropBehavior(cursor.CreateFragment());
					if (FailTestOps.MλIsFail(@behavior)) /* the rule has failed */
					{
						cursor.Rollback();
							/* rollback the cursor in order to allow backtracking */
					}
					else
					{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
						cursor.Sync(); /* force the synchronization with the previous state */
						cursor.Commit();
							/* commit the cursor in order to allow backtracking to its initial state */
						behaviors = @behavior;
						goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
						/* finish successfully reading this one alternative... */

					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateDropTablePeriodDefinition(period_, behaviors);
			L1:;
			return null;
        }
		/// <summary>
		/// Matches ADD, then an optional COLUMN, then a column definition, and returns all three
		/// pieces. When COLUMN is absent, the column argument passed to the factory stays null.
		/// </summary>
		protected virtual SqlAddSystemTimePeriodColumnList AddSystemTimePeriodColumnList(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			uint qmark = 0u;
			int mark = 0;
			Token add = null; // local variables to the rule
			Token column = null; // local variables to the rule // local variables to the rule
			SqlColumnDefinition columnDefinition = null; // local variables to the rule
			SqlColumnDefinition columnDefinitions = null; // local variables to the rule
			Token S0_column = column;
			if (!s.MλAlloc(ref cursor)) // check if the user-defined state allows it...
			{
				goto L1;
			}
			mark = cursor.RootIndex;
				/* save the cursor in order to allow backtracking */
			if (!cursor.MoveNext()) /* get the next Token, on error no more Tokens... */
			{
				goto L2; // on error because no more tokens, jump to next alternative
			}
			if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._ADD, this, default(RObjectType))))
			{ /* rule not failing in compile-time? attempt the parsing process */
				MλFailed(cursor.Value); /* the Token is not the expected one... */
				goto L2; // on error because unexpected type, jump to next alternative
			}
			MλMatched(cursor.Value);
			add = cursor.Value;
			// This save marks the point just after ADD. L1 restores to it when the COLUMN path
			// does not work out, so the column definition is tried again from that point.
			cursor.Save(); /* save the cursor in order to allow backtracking */
			if (!cursor.MoveNext()) /* get the next Token */ /* try to match with the embedded structure */
			{ /* end of stream, the optional content is skipped */
				// With no token after ADD there is nothing to try as COLUMN. Setting the bit keeps
				// L1 from making a second attempt.
				qmark |= 0b00000001u; // skip matching if it backtracks here
			}
			else
			{
				// Clearing bit 0 means that if COLUMN or the column definition fails, L1 may retry
				// once more without COLUMN.
				qmark &= 0b11111110u; // attempt to parse the content
				// The value of column is kept so that a retry without COLUMN starts from the state
				// it had before the COLUMN attempt.
				S0_column = column; // save the state
				if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._COLUMN, this, default(RObjectType)))) /* is required to attempt it */
				{ /* rule not failing in compile-time? attempt the parsing process */
					MλFailed(cursor.Value); /* ignore failure as the content starter is not required */
					// A token other than COLUMN is not an error here, because the keyword is
					// optional. L1 rewinds and parses the column definition from that token
					// instead.
					goto L1; // try again without it
				}
				MλMatched(cursor.Value);
				column = cursor.Value;
			}
			L0:;
			cursor.Save(); /* save the cursor in order to allow backtracking */
			// The false argument is passed as it stands to ColumnDefinition.
			columnDefinition = /* when a rule has to fail then "null" is returned */ ColumnDefinition(cursor.CreateFragment(), false);
			if (FailTestOps.MλIsFail(columnDefinition)) /* the rule has failed */
			{
				cursor.Rollback();
					/* rollback the cursor in order to allow backtracking */
			}
			else
			{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
				cursor.Sync(); /* force the synchronization with the previous state */
				cursor.Commit();
					/* commit the cursor in order to allow backtracking to its initial state */
				columnDefinitions = columnDefinition;
				goto L3; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */
				/* finish successfully reading this one alternative... */

			}
			L1:;
			// Bit 0 is set here before jumping back, so the rule retries at most once. After a
			// second failure control reaches the rollback and then resets to mark.
			if ((qmark & 0b00000001u) == 0u) /* if it can try more configurations...*/
			{
				cursor.Restore(); /* restore position if an earlier alternative attempt was made */
				qmark |= 0b00000001u; // skip failed content parse
				// This undoes any COLUMN token stored by the failed attempt, so it is not handed
				// to the factory for a parse that skipped it.
				column = S0_column; // restore state
				goto L0;
			}
			/* quit, failed to parse all the tokens... */
			cursor.Rollback(); /* keep in mind that there is an embedded alternative error... */
			L2:;
			cursor.Reset(mark);
			goto L4; // on failure to try the next alternative
			L3:;
			cursor.SyncParent();
			return CreateAddSystemTimePeriodColumnList(add, column, columnDefinitions);
			L4:;
			return null;
        }
		/// <summary>
		/// Matches CONSTRAINT, then a name, then a drop behavior. All three are required, and a
		/// failure at any step resets to mark and returns null.
		/// </summary>
		protected virtual SqlDropTableConstraintDefinition DropTableConstraintDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token constraint = null; // local variables to the rule
			SqlName name = null; // local variables to the rule
			SqlName names = null; // local variables to the rule
			SqlDropBehavior @behavior = null; // local variables to the rule
			SqlDropBehavior behaviors = null; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._CONSTRAINT, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						constraint = cursor.Value;
						cursor.Save(); /* save the cursor in order to allow backtracking */
						name = /* when a rule has to fail then "null" is returned */ Name(cursor.CreateFragment());
						if (FailTestOps.MλIsFail(name)) /* the rule has failed */
						{
							cursor.Rollback();
								/* rollback the cursor in order to allow backtracking */
						}
						else
						{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
							cursor.Sync(); /* force the synchronization with the previous state */
							cursor.Commit();
								/* commit the cursor in order to allow backtracking to its initial state */
							names = name;
							cursor.Save(); /* save the cursor in order to allow backtracking */
							@behavior = /* when a rule has to fail then "null" is returned */ DropBehavior(cursor.CreateFragment());
							if (FailTestOps.MλIsFail(@behavior)) /* the rule has failed */
							{
								cursor.Rollback();
									/* rollback the cursor in order to allow backtracking */
							}
							else
							{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
								cursor.Sync(); /* force the synchronization with the previous state */
								cursor.Commit();
									/* commit the cursor in order to allow backtracking to its initial state */
								behaviors = @behavior;
								goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
								/* finish successfully reading this one alternative... */

							}
						}

					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateDropTableConstraintDefinition(constraint, names, behaviors);
			L1:;
			return null;
        }
		/// <summary>
		/// Matches ALTER and a constraint name definition, followed by zero or more constraint
		/// characteristics. Both leading parts are required, and the characteristics are optional.
		/// </summary>
		protected virtual SqlAlterTableConstraintDefinition AlterTableConstraintDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
			cursor = default(CursorForFragment<Token>);
			int mark = 0;
			Token alter = null; // local variables to the rule
			SqlConstraintNameDefinition constraint = null; // local variables to the rule
			SqlConstraintNameDefinition constraints = null; // local variables to the rule
			ISqlConstraintCharacteristics characteristics = null; // local variables to the rule
			IList<ISqlConstraintCharacteristics> characteristicsU = null; // local variables to the rule
			int characteristicsUCount = 0; // local variables to the rule // local variables to the rule
			if (s.MλAlloc(ref cursor))
			{
				mark = cursor.RootIndex;
					/* save the cursor in order to allow backtracking */
				if (cursor.MoveNext()) /* get the next token, on error no more tokens... */
				{
					if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._ALTER, this, default(RObjectType))))
					{ /* rule not failing in compile-time? attempt the parsing process of the primitive Token */
						MλFailed(cursor.Value); /* fail to parse Token */ /* JUMP to L1: */

					}
					else
					{ /* the Token has been succesfully parsed */
						MλMatched(cursor.Value);
						alter = cursor.Value;
						cursor.Save(); /* save the cursor in order to allow backtracking */
						constraint = /* when a rule has to fail then "null" is returned */ ConstraintNameDefinition(cursor.CreateFragment());
						if (FailTestOps.MλIsFail(constraint)) /* the rule has failed */
						{
							cursor.Rollback();
								/* rollback the cursor in order to allow backtracking */
						}
						else
						{ /* the rule was succeeded, so inform about it in order to replace a primitive parser. */
							cursor.Sync(); /* force the synchronization with the previous state */
							cursor.Commit();
								/* commit the cursor in order to allow backtracking to its initial state */
							constraints = constraint;
							// The count is taken before the loop so SetLength can trim the list
							// back to the bindings this call actually added.
							characteristicsUCount = characteristicsU is null ? 0 : characteristicsU.Count;
							// The loop ends at the first characteristic that fails to parse. That
							// failure is rolled back, so the token is left for the caller and the
							// rule as a whole still succeeds.
							for (; ; )
							{
								cursor.Save(); /* save the cursor in order to allow backtracking */
								characteristics = /* when a rule has to fail then "null" is returned */ ConstraintCharacteristics(cursor.CreateFragment());
								if (FailTestOps.MλIsFail(characteristics)) /* the rule has failed */
								{
									cursor.Rollback();
										/* rollback the cursor in order to allow backtracking */
									break;
								}
								/* the rule was succeeded, so inform about it in order to replace a primitive parser. */
								cursor.Sync(); /* force the synchronization with the previous state */
								cursor.Commit();
									/* commit the cursor in order to allow backtracking to its initial state */
								MatcherOps.AddBinding(ref characteristicsU, characteristics);
								characteristicsUCount = characteristicsU is null ? 0 : characteristicsU.Count;
							}
							// This trims the list to the recorded count, so bindings beyond the
							// last counted entry are not passed to the factory.
							MatcherOps.SetLength(characteristicsU, characteristicsUCount);
							goto L0; /* all were matched matched. WAIT! Does the rest of the rule MATTER? */ /* JUMP to L0: */
							/* finish successfully reading this one alternative... */

						}
					}
				}
			}
			cursor.Reset(mark);
			goto L1; // on failure to try the next alternative
			L0:;
			cursor.SyncParent();
			return CreateAlterTableConstraintDefinition(alter, constraints, characteristicsU);
			L1:;
			return null;
        }
        /// <summary>
        /// Matches a single token that is either COLUMN or COLUMNS and returns it through
        /// ToColumnKeyword; any other token, or no token at all, gives null with the cursor reset.
        /// </summary>
        protected SqlColumnKeyword ColumnKeyword(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor;  /* define cursor for traverse the fragment */
            cursor = default(CursorForFragment<Token>);
            uint qmark = 0u;
            int mark = 0;
            Token result = null; // local variables to the rule     // local variables to the rule
            if (!s.MλAlloc(ref cursor)) // check if the user-defined state allows it...
            {                           // Boolean Fn: Fn -> need to be TRUE to work :
              goto L3;
            }
            mark = cursor.RootIndex;
                 /* save the cursor in order to allow backtracking */
            if (!cursor.MoveNext()) /* get the next Token, on error no more Tokens... */
            {
              goto L2; // on error because no more tokens, jump to next alternative
            }
            // The state is saved once before either keyword is tried, so both tests run against
            // the same token and the rollback below returns to this point.
            cursor.Save(); // save the state -> THE COPY HAPPENS HERE!!
            // Bit 0 of qmark records whether the COLUMNS test has been tried. It starts clear so
            // the first failure at L1 still has one more option.
            qmark &= 0b11111110u; // attempt the parsing process
            if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._COLUMN, this, default(RObjectType)))) /* rule not failing in compile-time? attempt the parsing process */
            {
              MλFailed(cursor.Value); /* the Token is not the expected one... */
              goto L1; // on error because unexpected type, jump to next alternative
            }
            // Both keyword paths meet here, so the matched token is reported and kept the same way
            // whichever spelling was found.
            L0:;
            MλMatched(cursor.Value); /* Token accepted... success!? */
            result = cursor.Value;
            goto L4; // all matched...

            L1:;
            // The bit is set before COLUMNS is tested, so when COLUMNS also fails and control
            // comes back here the test is false and the method falls through to the rollback
            // instead of looping.
            if ((qmark & 0b00000001u) == 0u) /* if it can try more configurations...*/
            {
              qmark |= 0b00000001u; // attempt the parsing process
              if (!(cursor.Value is not null && cursor.Value.MλMatch(Tokens._COLUMNS, this, default(RObjectType)))) /* rule not failing in compile-time? attempt the parsing process */
              {
                MλFailed(cursor.Value); /* the Token is not the expected one... */
                goto L1; // on error because unexpected type, jump to next alternative
              }
              goto L0;
            }
            /* quit, failed to parse all the tokens... */
            cursor.Rollback(); /* keep in mind that there is an embedded alternative error... */

            L2:;
            cursor.Reset(mark);
            goto L5; // on failure to try the next alternative
            L3:;
            cursor.Restore(); // restore position if an earlier alternative attempt was made
            goto L1;
            L4:;
            cursor.SyncParent();
            return ToColumnKeyword(result);
            L5:;
            return null;
        }
	}
}
