/*
 * Recursive-descent rules of a SQL parser, each turning a token fragment into an AST node or
 * returning null when it does not match. Every rule allocates a cursor over its fragment and
 * records the root index. It then tests keyword tokens with MλMatch, reporting each outcome
 * through MλMatched or MλFailed, and hands sub-rules such as Name, StatementName or DataTypeSize a
 * child fragment made with CreateFragment. A child result is kept only after Sync and Commit, and
 * a failed child gets Rollback. Alternatives are retried by jumping back to saved positions, with
 * bits in a local state word marking which branches are used up; success calls SyncParent before a
 * Create factory, failure calls Reset with the saved root index and returns null.
 */
namespace Miberia.AnsiSql.Parser;

using System;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;

using TokenFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using TokenCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;

using static Zenletia.Matchine.Runtime.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;



public partial class SqlParser: BaseParser<SqlSource>, ISqlParser
{

    /// <summary>
    /// Matches INTO or USING, an optional SQL token, DESCRIPTOR, then a statement name. For tokens
    /// INTO SQL DESCRIPTOR d, descriptor_keyword is INTO, sql_mnemonic is SQL, descriptor_mnemonic
    /// is DESCRIPTOR and name comes from StatementName on the fragment after DESCRIPTOR.
    /// </summary>
    protected virtual SqlDescriptor Descriptor(scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        uint state = 0;
        int __localrootIdx = 0;				
            Token descriptor_keyword = null;
            Token sql_mnemonic = null;
            Token descriptor_mnemonic = null;
            SqlStatementName name = null;
			// Holds sql_mnemonic as it was before the SQL attempt, so the retry without SQL at
			// ___Ops_0 can restore it.
			Token __localNextMnemonic = sql_mnemonic;

			// Alloc list.
			if (!s.MλAlloc(ref list)) goto ___Ops_0;

			// Save local root.
			__localrootIdx = list.RootIndex;
			
			// Move cursor forwards.
			if (!list.MoveNext()) goto ___Ops_2;

			// Save cursor position.
			list.Save();
			// Bit 2 marks the USING alternative as spent; clearing it leaves USING available if
			// the INTO path fails.
			state &= ~2u;

			// Child {0}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._INTO, this, default(RObjectType)))
			{
				this.MλFailed(list.Value);
				// A first token that is not INTO jumps to the USING check at ___Ops_1, which tests
				// the same token again.
				goto ___Ops_1;
			}

			this.MλMatched(list.Value);

// Reached by both INTO and USING, so descriptor_keyword holds whichever keyword matched.
__OP__0:;
			// Save the terminal.
			descriptor_keyword = list.Value;

			// Save cursor position.
			list.Save();

			// Move cursor forwards.
			if (!list.MoveNext())
			{
				// Bit 1 set means the optional SQL branch is exhausted, because no token is left
				// that could be skipped on a retry.
				state |= 1u;
			}
			else
			{
				state &= ~1u;

				// Child {1}
				__localNextMnemonic = sql_mnemonic;
				if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._SQL, this, default(RObjectType)))
				{
					this.MλFailed(list.Value);
					// A token other than SQL goes to ___Ops_0, which rewinds to the saved position
					// and re-enters __LOOP_0 with SQL treated as absent.
					goto ___Ops_0;
				}

				this.MλMatched(list.Value);

				// Save the terminal.
				sql_mnemonic = list.Value;
			}

// Expects DESCRIPTOR at the next token; a mismatch only reports the failure and falls through to
// the retry logic at ___Ops_0.
__LOOP_0:;
			// Move cursor forwards.
			if (list.MoveNext())
			{
				// Child {2}
				if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._DESCRIPTOR, this, default(RObjectType)))
				{
					this.MλFailed(list.Value);
				}
				else
				{
					this.MλMatched(list.Value);

					// Save the terminal.
					descriptor_mnemonic = list.Value;

					// Save cursor position.
					list.Save();

					var node = this.StatementName(list.CreateFragment());
					if (MλIsFail(node))
					{
						list.Rollback();
					}
					else
					{
						list.Sync();
						list.Commit();
						name = node;

						// Exit.
						goto ___ClearStackAndReturnNode;
					}
				}
			}

___Ops_0:;
			// Bit 1 clear means SQL was consumed, so the rule retries once without it. For INTO
			// SQL X, X fails as DESCRIPTOR, and the retry then tests SQL as DESCRIPTOR, fails, and
			// finds bit 1 set.
			if ((state & 1u) == 0u)
			{
				// Rewind list.
				list.Restore();
				state |= 1u;

				sql_mnemonic = __localNextMnemonic;

				goto __LOOP_0;
			}

			list.Rollback();

            list.Restore();

___Ops_1:;
			// USING is attempted at most once because bit 2 is set before its token test.
			if ((state & 2u) == 0u)
			{
				state |= 2u;

				// Child {0}
				if (list.Value is not null && list.Value.MλMatch<RObjectType>(Tokens._USING, this, default(RObjectType)))
				{
					this.MλMatched(list.Value);
					goto __OP__0;
				}

				this.MλFailed(list.Value);
			}

			list.Rollback();

___Ops_2:;
			list.Reset(__localrootIdx);
			goto __END;

___ClearStackAndReturnNode:;

				list.SyncParent();
				// SQL is null in the node whenever the SQL branch was skipped.
				return CreateDescriptor(descriptor_keyword,sql_mnemonic,descriptor_mnemonic,name);
__END:;

		return null;
	}


    /// <summary>
    /// Matches an optional WORK or TRANSACTION keyword followed by zero or more rollback options;
    /// init is passed straight through to CreateRollback. Because the option loop has no failure
    /// exit, any path that reaches it produces a node.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.ISqlTcl Rollback(Zenletia.Parsers.Coco.Token init, scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        uint state = 0;
        int __localrootIdx = 0;				
            Token work_keyword = null;
            ISqlRollbackOption rollback_option = null;
            IList<ISqlRollbackOption> keywords = null;
            // Records the option count after the last successful option, and this count is what
            // SetLength receives.
            System.Int32 __localChild0Length = 0;    
            Token __localNextMnemonic = work_keyword;
			

			// Alloc list.
			if (!s.MλAlloc(ref list)) goto ___Ops_3;

			// Save local root.
			__localrootIdx = list.RootIndex;
			
			// Save cursor position.
			list.Save();
			
			// Move cursor forwards.
			if (!list.MoveNext())
			{
				list.Restore();
				
				// With no token after the saved position, bit 2 is set and the keyword is skipped,
				// so only the option loop runs.
				state |= 2u;

				goto __OP__1;
			}

			state &= ~2u;
			__localNextMnemonic = work_keyword;
			// Bit 1 guards the TRANSACTION attempt and bit 2 guards the keyword-less fallback;
			// both are cleared before WORK is tried.
			state &= ~1u;

			// Child {0}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._WORK, this, default(RObjectType)))
			{
				this.MλFailed(list.Value);
				goto ___Ops_0;
			}

			this.MλMatched(list.Value);

__OP__0:;
			// Save the terminal.
			work_keyword = list.Value;

__OP__1:;
			// Save length __localChild0Length.
			__localChild0Length = (keywords is null) ? 0 : keywords.Count;
			// Parses options until RollbackOption fails, rolling back only that last attempt.
			// Tokens AND NO CHAIN, if accepted as an AndNoChain, add one entry to keywords.
			while (true)
			{
				// Save cursor position.
				list.Save();

				rollback_option = this.RollbackOption(list.CreateFragment());
				if (MλIsFail(rollback_option))
				{
					list.Rollback();
					break;
				}

				list.Sync();
				list.Commit();
				// AddBinding takes keywords by ref, so the list is created on the first successful
				// option and stays null if none match.
				AddBinding(ref keywords, rollback_option);
				__localChild0Length = (keywords is null) ? 0 : keywords.Count;
			}
				
			SetLength(keywords, __localChild0Length);

			goto ___ClearStackAndReturnNode;

___Ops_0:;
			// After WORK fails, TRANSACTION is tested against the same token; on a match it shares
			// __OP__0, so work_keyword ends up holding the TRANSACTION token.
			if ((state & 1u) == 0u)
			{
				state |= 1u;
				
				// Child {0}
				if (list.Value is not null && list.Value.MλMatch<RObjectType>(Tokens._TRANSACTION, this, default(RObjectType)))
				{
					this.MλMatched(list.Value);
					goto __OP__0;
				}

				this.MλFailed(list.Value);
			}

			if ((state & 2u) == 0u)
			{
				state |= 2u;
				
				// Rewind list.
				list.Restore();

				// Neither keyword matched: the cursor is rewound, work_keyword is restored to its
				// value before the attempt, and the options are parsed from the original position.
				work_keyword = __localNextMnemonic;

				goto __OP__1;
			}

			list.Rollback();

___Ops_1:;
			list.Reset(__localrootIdx);
			goto __END;

___Ops_3:;
			// Reached only when allocation fails; it then enters the keyword-alternative chain at
			// ___Ops_0 instead of returning directly.
			if ((state & 2u) == 0u)
			{
				// Rewind list.
				list.Restore();
				goto ___Ops_0;
			}

			list.Rollback();
			goto ___Ops_1;

___ClearStackAndReturnNode:;

				list.SyncParent();
				// keywords is null when no option matched.
				return CreateRollback(init,work_keyword,keywords);

__END:;

		return null;
	}


    /// <summary>
    /// Ordered choice: AndNoChain is tried first, and SavepointClause is tried only if it fails.
    /// Returns the first match as ISqlRollbackOption, or null when neither matches.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.ISqlRollbackOption RollbackOption(scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        int __localrootIdx = 0;				
            SqlAndNoChain and_no_chain = null;
            SqlSavepointClause savepoint_clause = null;

			// Save list.
			if (s.MλAlloc(ref list))
			{
				// Save root_l.
				__localrootIdx = list.RootIndex;

				// Save cursor position.
				list.Save();

				// Matching 'AndNoChain'.
				var node = this.AndNoChain(list.CreateFragment());
				// On failure the cursor is rolled back so that SavepointClause starts from the
				// same place.
				if (MλIsFail(node))
				{
					list.Rollback();
				}
				else
				{
					list.Sync();
					list.Commit();
					and_no_chain = node;
					
					// Exit.
					goto __OP__0;
				}
			}
            
			// Reset list.
			list.Reset(__localrootIdx);
			// Resets to the root index saved after allocation before the second alternative
			// reallocates the cursor.
			goto __OP__1;

__OP__0:;
				list.SyncParent();
				return and_no_chain;

__OP__1:;
			// Save list.
			if (s.MλAlloc(ref list))
			{
				// Save root_l.
				__localrootIdx = list.RootIndex;

				// Save cursor position.
				list.Save();

				// Matching 'SqlSavepointClause'.
				var node = this.SavepointClause(list.CreateFragment());
				if (MλIsFail(node))
				{
					list.Rollback();
				}
				else
				{
					list.Sync();
					list.Commit();
					savepoint_clause = node;
					
					// Exit.
					goto __OP__2;
				}
			}
            
			// Reset list.
			list.Reset(__localrootIdx);
			goto __END;

__OP__2:;
				list.SyncParent();
				return savepoint_clause;
__END:;
		
		return null;
	}


    /// <summary>
    /// Matches SAVEPOINT followed by a name. Any failure, including running out of tokens, resets
    /// to the root index and returns null.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlTransactionControlLanguage SavepointStatement(scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        int __localrootIdx = 0;				
            Token savepoint_keyword = null;
            SqlName name = null;

			// Save list.
			if (!s.MλAlloc(ref list)) goto ___Ops_0;

			// Save root_l.
			__localrootIdx = list.RootIndex;

			// Move list Cursor forwards.
			if (!list.MoveNext())
			{
				goto ___Ops_0;
			}
            
			// Child {0}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._SAVEPOINT, this, default(RObjectType)))
			{
				this.MλFailed(list.Value);
				
				goto ___Ops_0;
			}

			this.MλMatched(list.Value);

			// Save the terminal.
			savepoint_keyword = list.Value;
			
			// Save cursor position.
			list.Save();
            
			// Child {1}
			{
                var node = this.Name(list.CreateFragment());
                if (MλIsFail(node))
                {
                    // Rewind list.
                    list.Rollback();
                    
                    // A failed name rejects the whole statement, not just the name.
                    goto ___Ops_0;
                }
                
                list.Sync();
                list.Commit();
                            
                name = node;
            }

			list.SyncParent();
			// Both parts are always present in a node built here.
			return CreateSavepointStatement(savepoint_keyword,name);
___Ops_0:;
			list.Reset(__localrootIdx);
			goto __END;
__END:;
		
		return null;
	}


    /// <summary>
    /// Matches a name, INTO and a second name, with init being the token handed in by the caller.
    /// Input such as a INTO b yields name_1 = a, into_keyword = INTO and name_3 = b.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlDescribe Describe(Zenletia.Parsers.Coco.Token init, scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        int __localrootIdx = 0;				
            SqlName name = null;
            SqlName name_1 = null;
            Token into_keyword = null;
            SqlName name_2 = null;
            SqlName name_3 = null;

			// Save list.
			if (!s.MλAlloc(ref list)) goto ___Ops_0;

			// Save root_l.
			__localrootIdx = list.RootIndex;

			// Save cursor position.
			list.Save();
            
			// Child {1}
			{
                var node = this.Name(list.CreateFragment());
                if (MλIsFail(node))
                {
                    // Rewind list.
                    list.Rollback();
                    
                    goto ___Ops_0;
                }
                
                list.Sync();
                list.Commit();
                            
                name = node;
            }
            
			// name_1 and name_3 are copies of name and name_2, and the copies are what
			// CreateDescribe receives.
			name_1 = name;

			// Move list Cursor forwards.
			if (!list.MoveNext())
			{
				goto ___Ops_0;
			}
            
			// Child {2}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._INTO, this, default(RObjectType)))
			{
				this.MλFailed(list.Value);
				
				goto ___Ops_0;
			}

			this.MλMatched(list.Value);

			// Save the terminal.
			into_keyword = list.Value;
			
			// Save cursor position.
			list.Save();
            
			// Child {3}
			{
                // The second name is parsed on a fresh fragment starting after INTO.
                var node = this.Name(list.CreateFragment());
                if (MλIsFail(node))
                {
                    // Rewind list.
                    list.Rollback();
                    
                    goto ___Ops_0;
                }
                
                list.Sync();
                list.Commit();
                            
                name_2 = node;
            }
            
			name_3 = name_2;

			list.SyncParent();
			return CreateDescribe(init,name_1,into_keyword,name_3);
___Ops_0:;
			list.Reset(__localrootIdx);
			goto __END;
__END:;
		
		return null;
	}


    /// <summary>
    /// Matches PERIOD followed by a name; a failure at either step returns null after Reset.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlReferencePeriodSpecification ReferencePeriodSpecification(scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        int __localrootIdx = 0;				
            Token period_mnemonic = null;
            SqlName name = null;

			// Save list.
			if (!s.MλAlloc(ref list)) goto ___Ops_0;

			// Save root_l.
			__localrootIdx = list.RootIndex;

			// Move list Cursor forwards.
			if (!list.MoveNext())
			{
				goto ___Ops_0;
			}
            
			// Child {0}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._PERIOD, this, default(RObjectType)))
			{
				this.MλFailed(list.Value);
				
				goto ___Ops_0;
			}

			this.MλMatched(list.Value);

			// Save the terminal.
			period_mnemonic = list.Value;
			
			// Save cursor position.
			list.Save();
            
			// Child {1}
			{
                var node = this.Name(list.CreateFragment());
                if (MλIsFail(node))
                {
                    // Rewind list.
                    list.Rollback();
                    
                    goto ___Ops_0;
                }
                
                list.Sync();
                list.Commit();
                            
                name = node;
            }

			list.SyncParent();
			return CreateReferencePeriodSpecification(period_mnemonic,name);
___Ops_0:;
			list.Reset(__localrootIdx);
			goto __END;
__END:;
		
		return null;
	}


    /// <summary>
    /// Matches a date-time keyword followed by an optional data type size. If the keyword fails the
    /// result is null; if only the size fails, the node is built with a null size.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlSingleDateTimeField SingleDateTimeField(scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        uint state = 0;
        int __localrootIdx = 0;				
            SqlDateTimeKeyword node = null;
            SqlDateTimeKeyword sqlDateTimeKeyword = null;
            SqlDataTypeSize node_1 = null;
            SqlDataTypeSize sqlDataTypeSize = null;
            // r__0 keeps the size value from before the optional attempt, which is null here, so
            // it can be restored when the size is skipped.
            SqlDataTypeSize r__0 = sqlDataTypeSize;

			// Alloc list.
			if (s.MλAlloc(ref list))
			{
				// Save local root.
				__localrootIdx = list.RootIndex;
				
				// Save cursor position.
				list.Save();
	            
				// Matching 'SqlDateTimeKeyword'.
				node = this.DateTimeKeyword(list.CreateFragment());
				if (MλIsFail(node))
				{
					list.Rollback();
					
					goto ___Ops_1;
				}

				list.Sync();
				list.Commit();
				sqlDateTimeKeyword = node;
	            
				// Save cursor position.
				list.Save();
				
				state &= ~1u;
				// Bit 1 marks that the size has already been dropped, so the fallback below runs
				// once.
				r__0 = sqlDataTypeSize;

				// Save cursor position.
				list.Save();

				// Matching 'SqlDataTypeSize'.
				node_1 = this.DataTypeSize(list.CreateFragment());
				if (MλIsFail(node_1))
				{
					list.Rollback();
				}
				else
				{
					list.Sync();
					list.Commit();
					sqlDataTypeSize = node_1;
					
					// Exit.
					goto ___ClearStackAndReturnNode;
				}
			}
			else
			{
				goto ___Ops_1;
			}

			// Reached after the size fails.
			if ((state & 1u) == 0u)
			{
				// The first time the size fails, the cursor is rewound and the field is returned
				// with the size restored from r__0.
				state |= 1u;

				// Rewind list.
				list.Restore();
				
				sqlDataTypeSize = r__0;
				goto ___ClearStackAndReturnNode;
			}

			list.Rollback();

// Also reached when the keyword fails or allocation fails, in which case the method returns null.
___Ops_1:;
			list.Reset(__localrootIdx);
			goto __END;

___ClearStackAndReturnNode:;

				list.SyncParent();
				return CreateSingleDateTimeField(sqlDateTimeKeyword,sqlDataTypeSize);

__END:;

		return null;
	}


    /// <summary>
    /// Matches a comma followed by an integer constant, for example ", 6". Both tokens are kept for
    /// CreateIntervalFractionalPrecision.
    /// </summary>
    protected virtual Miberia.AnsiSql.AST.SqlIntervalFractionalPrecision IntervalFractionalPrecision(scoped in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
    {
    TokenCursor list;
        list = default;
        int __localrootIdx = 0;				
            Token comma_mnemonic = null;
            Token precision_mnemonic = null;

			// Save list.
			if (!s.MλAlloc(ref list)) goto ___Ops_0;

			// Save root_l.
			__localrootIdx = list.RootIndex;

			// Move list Cursor forwards.
			if (!list.MoveNext())
			{
				goto ___Ops_0;
			}
            
			// Child {0}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType)))
			{
				this.MλFailed(list.Value);
				
				goto ___Ops_0;
			}

			this.MλMatched(list.Value);

			// Save the terminal.
			comma_mnemonic = list.Value;
			
			// Move list Cursor forwards.
			if (!list.MoveNext())
			{
				goto ___Ops_0;
			}
            
			// Child {1}
			if (list.Value is null || !list.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)))
			{
				// Only an INTCON token is accepted after the comma; any other token rejects the
				// whole rule.
				this.MλFailed(list.Value);
				
				goto ___Ops_0;
			}

			this.MλMatched(list.Value);

			// Save the terminal.
			precision_mnemonic = list.Value;
	
			list.SyncParent();
			// The integer token is passed as a token; it is not converted to a number here.
			return CreateIntervalFractionalPrecision(comma_mnemonic,precision_mnemonic);
___Ops_0:;
			list.Reset(__localrootIdx);
			goto __END;
__END:;
		
		return null;
	}


}	
