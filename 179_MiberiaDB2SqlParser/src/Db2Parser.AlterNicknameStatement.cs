/*
 * Parses a DB2 ALTER NICKNAME statement from a token fragment by recursive descent with
 * backtracking. AlterNicknameStatement matches ALTER NICKNAME and a name, then an optional option
 * clause, then calls RequiredSatementAlterNickname repeatedly. That method tries five clause
 * parsers in a fixed order and returns the first that matches. Each rule allocates its own cursor
 * over the fragment it receives and keeps the start in c_rsp; on failure it resets to that start
 * and returns null, and on success it calls SyncParent before building a node. Nested rules get a
 * fragment made at the current position, with Save before the call, Rollback on failure, and Sync
 * plus Commit on success.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using IList = System.Collections.IList;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		#region Parsers: DB2: Alter Nickname Statement

		//<alter-nickname-statement> ::= ALTER NICKNAME <nickname> [ <alter-nickname-option> ] [ <required-separator>... ]
		protected virtual Db2AlterNicknameStatement
		AlterNicknameStatement(in Fragment<Token>/*!*/ s)
		{
			// The cursor is allocated from the incoming fragment by MλAlloc below; c_rsp keeps its
			// root index so any failure can reset the cursor to where the rule began.
			var c = default (CursorForFragment<Token>);
			// Bit 0 of m___ records that the optional option clause has already been abandoned, so
			// the skip path at Exit_fo runs at most once.
			uint m___ = 0U;
			int c_rsp = 0;

			Token /*!*/ _ALTER_tk = null;

			Token /*!*/ _NICKNAME_tk = null;

			SqlName /*!*/
			  nickName = null;

			SqlName /*!*/
			  nickName1_ = null;

			Db2AlterNicknameOptionClause /*!*/
			  extraOptions = null;

			// Holds the committed option clause; it stays null when the option is skipped, and
			// that null is passed on to the factory.
			Db2AlterNicknameOptionClause
				cl__extraOptions = null;

			Db2AlterNicknameRequiredStatements /*!*/
			  requiredSeparatorList = null;

			// Starts as null and is only handed to AddBinding when a clause matches, so it is
			// still null when no clause follows the nickname.
			IList<Db2AlterNicknameRequiredStatements>
				lb__requiredSeparatorList = null;

			int count = 0;
			Db2AlterNicknameOptionClause tmp__extraOptions1_ = cl__extraOptions;
			Fragment<Token> fragment;
			// If no cursor can be allocated, the rule fails at once.
			if (!s.MλAlloc(ref c)) goto Exit__1;
			c_rsp = c.c.RootIndex;
			// The statement needs at least two keyword tokens; running out of input before ALTER
			// or NICKNAME fails the rule and resets the cursor.
			if (!c.c.MoveNext()) goto RuleFailed;
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto RuleFailed;
			}
			this.MλMatched(c.c.Value);
			_ALTER_tk = c.c.Value;
			if (!c.c.MoveNext()) goto RuleFailed;
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._NICKNAME, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto RuleFailed;
			}
			this.MλMatched(c.c.Value);
			_NICKNAME_tk = c.c.Value;

			// The nickname is parsed by Name from a fragment made after NICKNAME; a failed name
			// fails the whole statement, unlike the later optional parts.
			c.c.Save();
			fragment = c.c.CreateFragment();
			nickName = this.Name(ref fragment);
			if (FailOps.MλIsFail(nickName))
			{
				c.c.Rollback();
				goto RuleFailed;
			}
			c.c.Sync();
			c.c.Commit();
			nickName1_ = nickName;
			// alternative [ <alter-nickname-option> ]
			c.c.Save();
			// Clearing bit 0 arms the single retry: if the option parse fails, Exit_fo restores to
			// the outer save point made just above and continues without an option.
			m___ &= 4294967294U;
			// Snapshot of the option value taken before the attempt, put back at Exit_fo if the
			// option does not parse.
			tmp__extraOptions1_ = cl__extraOptions;
			// A second, inner save point brackets only the option parse, so a failure rolls back
			// this one and leaves the outer one for Restore at Exit_fo.
			c.c.Save();
			fragment = c.c.CreateFragment();
			extraOptions = this.OptionActionsAlterNickname(fragment);
			if (FailOps.MλIsFail(extraOptions))
			{
				c.c.Rollback();
				goto Exit_fo;
			}
			c.c.Sync();
			c.c.Commit();
			cl__extraOptions = extraOptions;
			// Both the successful option path and the skip path from Exit_fo enter the clause loop
			// here.
			repeat___LAB_1:;
			// count tracks the list size and is passed to SetLength after the loop; with no
			// clauses it stays 0.
			count = lb__requiredSeparatorList==null? 0: lb__requiredSeparatorList.Count;
			// Zero or more clauses are accepted; the loop ends at the first attempt that none of
			// the five clause parsers matches, and that attempt is rolled back.
			while (true)
			{

				// alternative [ <required-separator>... ]
				c.c.Save();
				fragment = c.c.CreateFragment();
				requiredSeparatorList = this.RequiredSatementAlterNickname(fragment);
				if (FailOps.MλIsFail(requiredSeparatorList))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				// The list goes by ref because it may still be null; count is re-read from it
				// after each call.
				MatcherOps.AddBinding(ref lb__requiredSeparatorList, requiredSeparatorList);
				count = lb__requiredSeparatorList==null? 0: lb__requiredSeparatorList.Count;
			}
			MatcherOps.SetLength(lb__requiredSeparatorList, count);
			// Success skips the Exit_fo block below, which is entered only by a failed option
			// parse.
			goto Exit_do;
			// The bit check makes this branch run once: it sets the bit, restores the outer save
			// point, puts back the earlier option value and jumps to the clause loop.
			Exit_fo:
			if ((m___ & 1U) == 0U)
			{
				m___ |= 1U;
				c.c.Restore();
				cl__extraOptions = tmp__extraOptions1_ ;
				goto repeat___LAB_1;
			}
			c.c.Rollback();
			// Reached when ALTER, NICKNAME or the name fails; the cursor is reset to its start and
			// the method returns null.
			RuleFailed:
			c.c.Reset(c_rsp);
			goto Exit__1;
			Exit_do:;
			// SyncParent is called on every success path in this file before a node is returned.
			c.c.SyncParent();
			// The raw ALTER and NICKNAME tokens are passed with the name, the option clause (null
			// if skipped) and the clause list (null if no clause matched).
			return this.CreateAlterNicknameStatement(_ALTER_tk,_NICKNAME_tk,nickName1_,cl__extraOptions,lb__requiredSeparatorList);
			Exit__1:;
			return null;
		}

		//<required-separator> ::= { <alter-nickname-allow-or-disallow-caching-clause>
		//                         | <alter-nickname-alter-constraint-clause>
		//                         | <alter-nickname-drop-specification>
		//                         | <alter-nickname-add-constraint-clause>
		//                         | <alter-nickname-alter-column-options> }
		protected virtual Db2AlterNicknameRequiredStatements
		RequiredSatementAlterNickname(in Fragment<Token>/*!*/ s)
		{
			// Ordered choice over five clause parsers: each alternative allocates the cursor again
			// from the same fragment s, so every attempt starts at the same token, and the first
			// that matches wins even if a later one could also match.
			var c = default (CursorForFragment<Token>);
			int c_rsp = 0;

			Db2AlterNicknameAllowDisallowCaching alterNicknameAllowCacheClause = null;
			Db2AlterNicknameAllowDisallowCaching outConv_alterNicknameAllowCacheClause = null;

			Db2AlterNickNameAlterConstraint alterConstraint = null;
			Db2AlterNickNameAlterConstraint outConv_alterConstraint = null;

			Db2AlterNicknameDrop dropSpecification = null;
			Db2AlterNicknameDrop outConv_dropSpecification = null;

			Db2AlterNicknameAddConstraint addConstraint = null;
			Db2AlterNicknameAddConstraint outConv_addConstraint = null;

			Db2AlterNicknameAlterColumn alterTableSpec = null;
			Db2AlterNicknameAlterColumn outConv_alterTableSpec = null;

			Fragment<Token> fragment;
			// alternative [ <alter-nickname-allow-or-disallow-caching-clause> ]
			if (s.MλAlloc(ref c))
			{
				c_rsp = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				alterNicknameAllowCacheClause = this.AlterNicknameAllowDisallowCaching(fragment);
				if (FailOps.MλIsFail(alterNicknameAllowCacheClause))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					outConv_alterNicknameAllowCacheClause = alterNicknameAllowCacheClause ;
					goto Exit_do;
				}
			}
			// Runs after a failed alternative and also when MλAlloc fails, resetting to c_rsp
			// before the next alternative is tried.
			c.c.Reset(c_rsp);
			// alternative [ <alter-nickname-alter-constraint-clause> ]
			if (s.MλAlloc(ref c))
			{
				c_rsp = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				alterConstraint = this.AlterNicknameAlterConstraint(fragment);
				if (FailOps.MλIsFail(alterConstraint))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					outConv_alterConstraint = alterConstraint ;
					goto Exit_do;
				}
			}
			c.c.Reset(c_rsp);
			// alternative [ <alter-nickname-drop-specification> ]
			if (s.MλAlloc(ref c))
			{
				c_rsp = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				dropSpecification = this.AlterNicknameDropSpecification(fragment);
				if (FailOps.MλIsFail(dropSpecification))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					outConv_dropSpecification = dropSpecification ;
					goto Exit_do;
				}
			}
			c.c.Reset(c_rsp);
			// alternative [ <alter-nickname-add-constraint-clause> ]
			if (s.MλAlloc(ref c))
			{
				c_rsp = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				addConstraint = this.AlterNicknameAddConstraint(fragment);
				if (FailOps.MλIsFail(addConstraint))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					outConv_addConstraint = addConstraint ;
					goto Exit_do;
				}
			}
			c.c.Reset(c_rsp);
			// alternative [ <alter-nickname-alter-column-options> ]
			if (s.MλAlloc(ref c))
			{
				c_rsp = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				alterTableSpec = this.AlterNicknameAlterColumn(fragment);
				if (FailOps.MλIsFail(alterTableSpec))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					outConv_alterTableSpec = alterTableSpec ;
					goto Exit_do;
				}
			}
			c.c.Reset(c_rsp);
			// All five failed; the null result makes the caller's loop stop collecting clauses.
			return null;
			Exit_do:;
			c.c.SyncParent();
			// Only one outConv_ variable is non-null because each success jumps straight to
			// Exit_do; the casts give the ?? chain the common base type.
			return (Db2AlterNicknameRequiredStatements)outConv_alterNicknameAllowCacheClause??(Db2AlterNicknameRequiredStatements)outConv_alterConstraint??(Db2AlterNicknameRequiredStatements)outConv_dropSpecification??(Db2AlterNicknameRequiredStatements)outConv_addConstraint?? outConv_alterTableSpec;
		}

		//<alter-nickname-allow-or-disallow-caching-clause> ::= ALLOW CACHING
		//                                                    | DISALLOW CACHING
		protected virtual Db2AlterNicknameAllowDisallowCaching
		AlterNicknameAllowDisallowCaching(in Fragment<Token>/*!*/ s)
		{
			var c = default (CursorForFragment<Token>);
			// Bit 0 of m___ lets the DISALLOW branch at Exit_or_5 be tried once.
			uint m___ = 0U;
			int c_rsp = 0;

			// Despite its name this holds whichever keyword matched first, ALLOW or DISALLOW.
			Token /*!*/ _ALLOW_CACHING_tk = null;

			// Despite its name this holds the CACHING token for either form.
			Token /*!*/ _DISALLOW_CACHING_tk = null;

			if (!s.MλAlloc(ref c)) goto Exit__1;
			c_rsp = c.c.RootIndex;
			// Only one token is read before the save point, so ALLOW and DISALLOW are both
			// compared with this same first token.
			if (!c.c.MoveNext()) goto RuleFailed;
			// alternative [ ALLOW CACHING 	]
			c.c.Save();
			m___ &= 4294967294U;
			// terminal
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._ALLOW, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				// A failed ALLOW skips Restore, since the cursor has not moved past the first
				// token yet.
				goto Exit_or_5;
			}
			this.MλMatched(c.c.Value);
			// Shared tail for both forms: the DISALLOW branch jumps back here so one path records
			// the keyword and then requires CACHING.
			repeat___LAB_1:;
			_ALLOW_CACHING_tk = c.c.Value;
			if (c.c.MoveNext())
			{
				// terminal
				if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(Tokens._CACHING, this, default(RObjectType)))
				{
					this.MλFailed(c.c.Value);
				}
				else
				{
					this.MλMatched(c.c.Value);
					_DISALLOW_CACHING_tk = c.c.Value;
					goto Exit_do_4;
				}
			}
			// Reached when CACHING is missing after ALLOW or DISALLOW; it restores to the save point
			// before trying DISALLOW.
			Exit_or:;
			c.c.Restore();
			Exit_or_5:;
			// Trace for DISALLOW CACHING: ALLOW fails, this block sets the bit, DISALLOW matches
			// and control returns to repeat___LAB_1, which stores DISALLOW and then CACHING. If
			// CACHING is missing after DISALLOW, the bit is already set, so the rule rolls back
			// and returns null.
			if ((m___ & 1U) == 0U)
			{
				m___ |= 1U;
				// alternative [ DISALLOW CACHING	]
				// terminal
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DISALLOW, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					goto repeat___LAB_1;
				}
				else 
				{
					this.MλFailed(c.c.Value);
				}
			}
			c.c.Rollback();
			RuleFailed:
			c.c.Reset(c_rsp);
			goto Exit__1;
			Exit_do_4:;
			c.c.SyncParent();
			// CACHING is the same in both forms, so the first argument is the only one that tells
			// ALLOW from DISALLOW.
			return this.CreateAllowDisallowCaching(_ALLOW_CACHING_tk,_DISALLOW_CACHING_tk);
			Exit__1:;
			return null;
		}

		//<alter-nickname-alter-constraint-clause> ::= ALTER <key-specification> <constraint-name> <constraint-characteristics>...
		protected virtual Db2AlterNickNameAlterConstraint
		AlterNicknameAlterConstraint
		(
								in Fragment<Token>/*!*/ s
		)
		{
			var c = default (CursorForFragment<Token>);
			// Each matched characteristic sets bit 0, so after the loop it tells whether at least
			// one was found.
			uint m___ = 0U;
			int c_rsp = 0;

			Token /*!*/	_ALTER_tk = null;
			SqlUniqueSpecification /*!*/ constraintType = null;
			SqlUniqueSpecification /*!*/ constraintType1_ = null;
			SqlName /*!*/ constraintName = null;
			SqlName /*!*/ constraintName1_ = null;
			ISqlConstraintCharacteristics /*!*/ constraintProperties = null;
			IList<ISqlConstraintCharacteristics>
				  	lb__constraintProperties = null;
			Fragment <Token> fragment;
			int count;
	

			// Every early failure here (no cursor, no token, no ALTER, failed key specification or
			// name) goes to Exit_if and returns null.
			if (!s.MλAlloc(ref c)) goto Exit_if;
			c_rsp = c.c.RootIndex;
			if (!c.c.MoveNext()) goto Exit_if;
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ALTER, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto Exit_if;
			}
			this.MλMatched(c.c.Value);
			_ALTER_tk = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			constraintType = this.KeySpecification(fragment);
			if (FailOps.MλIsFail(constraintType))
			{
				c.c.Rollback();
				goto Exit_if;
			}
			c.c.Sync();
			c.c.Commit();
			constraintType1_ = constraintType ;
			c.c.Save();
			fragment = c.c.CreateFragment();
			constraintName = this.Name(ref fragment);
			if (FailOps.MλIsFail(constraintName))
			{
				c.c.Rollback();
				goto Exit_if;
			}
			c.c.Sync();
			c.c.Commit();
			constraintName1_ = constraintName;
			// The grammar's trailing ... means one or more constraint characteristics; clearing
			// the bit starts that check.
			m___ &= 4294967294U;
			// vector [ <constraint-characteristics> ]
			count = lb__constraintProperties==null? 0: lb__constraintProperties.Count;
			while (true)
			{
				c.c.Save();
				fragment = c.c.CreateFragment();
				constraintProperties = this.ConstraintCharacteristics(ref fragment);
				if (FailOps.MλIsFail(constraintProperties))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding(ref lb__constraintProperties, constraintProperties);
				m___ |= 1U;
				count = lb__constraintProperties==null? 0: lb__constraintProperties.Count;
			}
			// With zero characteristics the bit is still clear and control falls into Exit_if, so
			// ALTER, a key specification and a name with nothing after them do not match.
			if ((m___ & 1U) != 0U)
			{
				// vector
				MatcherOps.SetLength(lb__constraintProperties, count);
				goto Exit_do;
			}

		
			Exit_if:
			c.c.Reset(c_rsp);
			goto Exit__1;
	

			Exit_do:;
			c.c.SyncParent();
			// The key specification comes from KeySpecification, so CHECK and CONSTRAINT arrive
			// here as the same kind of node.
			return this.CreateAlterNicknameAlterConstraint(_ALTER_tk,
														   constraintType1_,
														   constraintName1_,
														   lb__constraintProperties);

			Exit__1:;
			return null;
		}

		// <alter-nickname-drop-specification> ::= DROP <key-specification> [ <constraint-name> ]
		// 							  			| DROP <key-specification>
		protected virtual Db2AlterNicknameDrop
		AlterNicknameDropSpecification
		(
									in Fragment<Token>/*!*/ s
		)
		{
			var c = default (CursorForFragment<Token>);
			uint m___ = 0U;
			int c_rsp = 0;


			SqlUniqueSpecification dropRequiredSeparatorTypeToken = null;
			SqlUniqueSpecification outConv_dropRequiredSeparatorTypeToken = null;

			SqlName dropRequiredSeparatorNameToken = null;
			SqlName outConv_dropRequiredSeparatorNameToken = null;

			Token _DROP_tk = null;

			SqlUniqueSpecification dropRequiredSeparatorTypeTokenOnly = null;
			SqlUniqueSpecification outConv_dropRequiredSeparatorTypeTokenOnly = null;

			// Keeps the name value from before the optional parse so the skip path at Exit_or_9
			// can put it back; at this point that value is null.
			SqlName tmp__dropRequiredSeparatorNameToken = outConv_dropRequiredSeparatorNameToken;
			
			Fragment <Token> fragment;

			// alternative [ DROP <key-specification> [ <constraint-name> ] ]
			if (!s.MλAlloc(ref c)) goto Exit__1;
			c_rsp = c.c.RootIndex;
			// A failed DROP or key specification goes to RuleFailed and on to the second
			// alternative, not straight to null.
			if (!c.c.MoveNext()) goto RuleFailed;
			// terminal
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._DROP, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto RuleFailed;
			}
			this.MλMatched(c.c.Value);
			_DROP_tk = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			dropRequiredSeparatorTypeToken = this.KeySpecification(fragment);
			if (FailOps.MλIsFail(dropRequiredSeparatorTypeToken))
			{
				c.c.Rollback();
				goto RuleFailed;
			}
			c.c.Sync();
			c.c.Commit();
			outConv_dropRequiredSeparatorTypeToken = dropRequiredSeparatorTypeToken ;
			// alternative [ <constraint-name> ]
			c.c.Save();
			// The outer save point above and the inner one below follow the optional-option
			// pattern in AlterNicknameStatement: a failed Name rolls back the inner one and
			// Exit_or_9 restores the outer one.
			m___ &= 4294967294U;
			tmp__dropRequiredSeparatorNameToken = outConv_dropRequiredSeparatorNameToken ;
			c.c.Save();
			fragment = c.c.CreateFragment();
			dropRequiredSeparatorNameToken = this.Name(ref fragment);
			if (FailOps.MλIsFail(dropRequiredSeparatorNameToken))
			{
				c.c.Rollback();
				goto Exit_or_9;
			}
			c.c.Sync();
			c.c.Commit();
			outConv_dropRequiredSeparatorNameToken = dropRequiredSeparatorNameToken;
			goto Exit_do_7;
			// Also the target of a failed name parse; the retry path always returns a drop node.
			Exit_or_9:;
			if ((m___ & 1U) == 0U)
			{
				m___ |= 1U;
				c.c.Restore();
				outConv_dropRequiredSeparatorNameToken = tmp__dropRequiredSeparatorNameToken ;
				goto Exit_do_7;
			}
			c.c.Rollback();
			RuleFailed:;
			c.c.Reset(c_rsp);
			// Jumps past the success block to the DROP <key-specification> alternative, which
			// starts over from a newly allocated cursor.
			goto Exit_or_9_10;

			Exit_do_7:;
			c.c.SyncParent();
			// The name argument is null when no name could be parsed after the key specification,
			// for example DROP CHECK followed by nothing.
			return this.CreateAlterNicknameDropSpecification(_DROP_tk,
														   outConv_dropRequiredSeparatorTypeToken,
														   outConv_dropRequiredSeparatorNameToken);

			Exit_or_9_10:;

			// alternative [ DROP <key-specification> ]
			if (!s.MλAlloc(ref c)) goto Exit_if;
			c_rsp = c.c.RootIndex;
			if (!c.c.MoveNext()) goto Exit_if;
			// terminal
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._DROP, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto Exit_if;
			}
			this.MλMatched(c.c.Value);
			_DROP_tk = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			dropRequiredSeparatorTypeTokenOnly = this.KeySpecification(fragment);
			if (FailOps.MλIsFail(dropRequiredSeparatorTypeTokenOnly))
			{
				c.c.Rollback();
				goto Exit_if;
			}
			c.c.Sync();
			c.c.Commit();
			outConv_dropRequiredSeparatorTypeTokenOnly = dropRequiredSeparatorTypeTokenOnly ;
			goto Exit_do_8;
			Exit_if:
			c.c.Reset(c_rsp);
			goto Exit__1;

			Exit_do_8:;
			c.c.SyncParent();
			return this.CreateAlterNicknameDropSpecification(_DROP_tk,
														   outConv_dropRequiredSeparatorTypeTokenOnly);

			Exit__1:;
			return null;
		}

		// <KeyType> ::= FOREIGN KEY
		//				| CHECK
		//				| CONSTRAINT
		// 				| <UniqueSpecification>
		protected virtual SqlUniqueSpecification
		KeySpecification
		(
					in Fragment<Token>/*!*/ s
		)
		{
			// Three ordered alternatives: FOREIGN KEY, then CHECK or CONSTRAINT, then
			// UniqueSpecification; each starts from a new cursor over s.
			var c = default (CursorForFragment<Token>);
			uint m___ = 0U;
			int c_rsp = 0;

			Token /*!*/ _FOREIGN_tk = null;

			Token /*!*/ _KEY_tk = null;

			Token _CHECK_tk = null;

			SqlUniqueSpecification uniqueSpecification = null;
			SqlUniqueSpecification outConv_uniqueSpecification = null;

			Fragment <Token> fragment;

			// alternative [ FOREIGN KEY ]
			if (!s.MλAlloc(ref c)) goto Exit_if;
			c_rsp = c.c.RootIndex;
			if (!c.c.MoveNext()) goto Exit_if;
			// terminal
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._FOREIGN, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto Exit_if;
			}
			this.MλMatched(c.c.Value);
			_FOREIGN_tk = c.c.Value;
			if (!c.c.MoveNext()) goto Exit_if;
			// terminal
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._KEY, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto Exit_if;
			}
			this.MλMatched(c.c.Value);
			_KEY_tk = c.c.Value;
			goto Exit_if_11;

			// Any failure in the FOREIGN KEY branch resets and falls to the CHECK alternative
			// instead of returning.
			Exit_if:
			c.c.Reset(c_rsp);
			goto Next_alt_2;
			Exit_if_11:;

			c.c.SyncParent();
			return CreateKeySpecificationForeignKey(_FOREIGN_tk,_KEY_tk);

			// alternative [ CHECK ]
			Next_alt_2:;
			if (!s.MλAlloc(ref c)) goto Exit_if_1;
			c_rsp = c.c.RootIndex;
			if (!c.c.MoveNext()) goto Exit_if_1;
			// Saving after reading one token lets CONSTRAINT be tested against the same token when
			// CHECK fails.
			c.c.Save();
			m___ &= 4294967294U;
			// terminal
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._CHECK, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				goto Exit_or_12;
			}
			this.MλMatched(c.c.Value);
			// CHECK and CONSTRAINT both reach here, so _CHECK_tk may hold a CONSTRAINT token and
			// both produce CreateKeySpecificationCheck.
			repeat___LAB_3:;
			_CHECK_tk = c.c.Value;
			goto Exit_do_13;

			Exit_or_12:;
			if ((m___ & 1U) == 0U)
			{
				m___ |= 1U;
				// alternative [ CONSTRAINT  ]
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CONSTRAINT, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					goto repeat___LAB_3;
				}
				else 
				{
					this.MλFailed(c.c.Value);
				}
			}
			// Neither keyword matched: roll back, reset and try UniqueSpecification.
			c.c.Rollback();
			Exit_if_1:;
			c.c.Reset(c_rsp);
			goto Next_alt_3;

			Exit_do_13:;
			c.c.SyncParent();
			return CreateKeySpecificationCheck(_CHECK_tk);

			// alternative [<UniqueSpecification> ]
			Next_alt_3:;
			if (s.MλAlloc(ref c))
			{
				c_rsp = c.c.RootIndex;
				// nonterminal 
				c.c.Save();
				fragment = c.c.CreateFragment();
				uniqueSpecification = this.UniqueSpecification(ref fragment);
				if (FailOps.MλIsFail(uniqueSpecification))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					outConv_uniqueSpecification = uniqueSpecification ;

					c.c.SyncParent();
					// Returned as is, not built by a factory, unlike the other two branches.
					return outConv_uniqueSpecification ;
				}
			}
			// All three alternatives failed; null means no key specification was found.
			c.c.Reset(c_rsp);
			return null;
		}

		// <alter-nickname-add-constraint-clause> ::= ADD <table-constraint-definition>
		protected virtual Db2AlterNicknameAddConstraint
		AlterNicknameAddConstraint
		(
								in Fragment<Token>/*!*/ s
		)
		{
			var c = default (CursorForFragment<Token>);
			int c_rsp = 0;

			Token /*!*/
			  addToken = null;
			SqlTableConstraintDefinition /*!*/
			  tableConstraint = null;
			SqlTableConstraintDefinition/*!*/
			  tableConstraint1_ = null;
			Fragment <Token> fragment;

			// Seq 1
			if (s.MλAlloc(ref c))
			{
				// Nested ifs take the place of the goto chains used elsewhere: any failed step
				// falls out to the Reset below.
				c_rsp = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// terminal
					if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType)))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						addToken = c.c.Value;
						c.c.Save();
						fragment = c.c.CreateFragment();
						tableConstraint = this.TableConstraintDefinition(ref fragment);
						if (FailOps.MλIsFail(tableConstraint))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							tableConstraint1_ = tableConstraint;
							goto Exit_Seq_14;
						}
					}
				}
			}
			
			// Seq Fail
			c.c.Reset(c_rsp);
			goto Exit__1;

			Exit_Seq_14:
			c.c.SyncParent();
			// The ADD token and the parsed table constraint are the only parts of the clause kept.
			return CreateAlterNicknameAddConstraint(addToken,tableConstraint1_);

			Exit__1:;
			return null;
		}
		#endregion
	}
}
