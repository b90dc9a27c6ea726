/*
 * Chooses which kind of top-level SQL statement a token fragment holds by trying dialect
 * sub-parsers one after another and returning the first result that is not a failure. Each attempt
 * allocates its own cursor from the input fragment. It then either hands the whole fragment to a
 * sub-parser, or first matches a leading keyword and hands over that token plus a fragment made
 * after it. A failed attempt is rolled back and reset to its recorded root index before the next
 * one starts, while a success runs Sync, Commit and SyncParent and returns at once. When every
 * attempt fails, the inherited base-class statement parser gets the same input.
 */
namespace Miberia.T12Data.Sql.Parser 
{
	#region Namespaces
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.Parser;
	#endregion

		
		
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Order is priority here: the first result that passes the IsFail check wins, so an
		/// earlier rule hides a later one on input both accept. For example, input starting with
		/// CREATE reaches CreateDatabase, CreateDatasetSchema and CreateMacro only after both
		/// TemporalQuery and the CREATE-guarded Create have failed on it. isNested is not read in
		/// this method and is only passed on to the base call at the end.
		/// </summary>
		protected override ISqlTopLevelStatement Statement(in Fragment<Token> s, bool isNested) {
			CursorForFragment<Token> sam;
			// Every block declares its own cursor and index inside its if, and Allocate assigns
			// the shared sam variable afresh through its out parameter, so one attempt's cursor
			// position does not carry into the next.
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				// RootIndex is read before the cursor moves, so that Reset(index) at the end of
				// the block can return to the start even after a keyword match has advanced it.
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				// TemporalQuery is tried before every other alternative and gets the fragment from
				// the first token on, with no keyword check in front.
				var symTemporalQuerySM = TemporalQuery(rem2);
				if (symTemporalQuerySM.IsFail()) {
					cursor.Rollback();
				} else {
					// Every successful block runs Sync, Commit and then SyncParent before
					// returning; a new alternative should keep the same sequence.
					cursor.Sync();
					cursor.Commit();
					cursor.SyncParent();
					return symTemporalQuerySM;
				}
				// Only reached on failure, since the success path returns inside the else branch.
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				// MoveNext consumes the first token; when it matches CREATE, that token is passed
				// to Create as the statement start, and the fragment created after the move holds
				// the remaining tokens. For any other first token nothing is saved, and the block
				// only resets.
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this)) {
					var beginOfCreateTable = cursor.Value;
					cursor.Save();
					var restOfCreateExpr = cursor.CreateFragment();
					var symCreateSt = Create(beginOfCreateTable, restOfCreateExpr);
					if (symCreateSt.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symCreateSt;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				// DELETE follows the same keyword-first pattern but passes the remainder by ref,
				// so Delete can reassign the caller's fragment variable.
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DELETE, this)) {
					var beginOfDeleteTable = cursor.Value;
					cursor.Save();
					var restOfDeleteExpr = cursor.CreateFragment();
					var symDeleteSt = Delete(beginOfDeleteTable, ref restOfDeleteExpr);
					if (symDeleteSt.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symDeleteSt;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLLECT, this)) {
					var beginOfCollect = cursor.Value;
					cursor.Save();
					var restOfCollect = cursor.CreateFragment();
					var symCollect = Collect(beginOfCollect, restOfCollect);
					if (symCollect.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symCollect;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				// HELP is matched against this dialect's own token set, whereas the other keyword
				// checks use the AnsiSql token set.
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.T12Data.Sql.Parser.Tokens._HELP, this)) {
					var beginOfHelp = cursor.Value;
					cursor.Save();
					var afterHelp = cursor.CreateFragment();
					var symHelp = HelpStatement(beginOfHelp, afterHelp);
					if (symHelp.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symHelp;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SHOW, this)) {
					var beginOfShow = cursor.Value;
					cursor.Save();
					var afterShow = cursor.CreateFragment();
					var symShow = ShowStatement(beginOfShow, afterShow);
					if (symShow.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symShow;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RENAME, this)) {
					var beginOfRename = cursor.Value;
					cursor.Save();
					var restOfRename = cursor.CreateFragment();
					var symRename = Rename(beginOfRename, restOfRename);
					if (symRename.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symRename;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MODIFY, this)) {
					var beginOfModify = cursor.Value;
					cursor.Save();
					var restOfModify = cursor.CreateFragment();
					var symModifyStatement = ModifyStatement(beginOfModify, restOfModify);
					if (symModifyStatement.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symModifyStatement;
					}
				}
				cursor.Reset(index);
			}
			
			// CreateDatabase, CreateDatasetSchema and CreateMacro receive the whole fragment,
			// including its first token, and are reached only if the CREATE-guarded Create attempt
			// above did not return.
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symCreateDatabaseStSM = CreateDatabase(rem2);
				if (symCreateDatabaseStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symCreateDatabaseStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symCreateDatasetSchemaStSM = CreateDatasetSchema(rem2);
				if (symCreateDatasetSchemaStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symCreateDatasetSchemaStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symCreateMacroStSM = CreateMacro(rem2);
				if (symCreateMacroStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symCreateMacroStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				// From here to the SELECT block, each alternative is an unguarded call that gets
				// the whole fragment. ManipulationQuery, Transaction, Echo and Abort take it by
				// ref, while MergeStatement takes it by value.
				var symManipulationQuerySM = ManipulationQuery(ref rem2);
				if (symManipulationQuerySM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symManipulationQuerySM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symTransactionSM = Transaction(ref rem2);
				if (symTransactionSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symTransactionSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symMergeStatementStSM = MergeStatement(rem2);
				if (symMergeStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symMergeStatementStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symEchoStSM = Echo(ref rem2);
				if (symEchoStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symEchoStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symAbortStSM = Abort(ref rem2);
				if (symAbortStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symAbortStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				// A leading SELECT is consumed and passed to SelectConsume with the fragment after
				// it. This block is reached only after ManipulationQuery, MergeStatement and every
				// earlier alternative have failed on the same input.
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SELECT, this)) {
					var select = cursor.Value;
					var restQuery = cursor.CreateFragment();
					cursor.Save();
					var symSelect = SelectConsume(select, ref restQuery);
					if (symSelect.IsFail()) {
						cursor.Rollback();
					} else {
						cursor.Sync();
						cursor.Commit();	
						cursor.SyncParent();
						return symSelect;
					}
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				// InsertStatement, CommentOnStatement, GetDiagnosticsStatement, SignalStatement
				// and ResignalStatement each get the whole fragment by ref, in this order.
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symInsertStatementStSM = InsertStatement(ref rem2);
				if (symInsertStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symInsertStatementStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symCommentOnStatementStSM = CommentOnStatement(ref rem2);
				if (symCommentOnStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symCommentOnStatementStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symGetDiagnosticsStatementStSM = GetDiagnosticsStatement(ref rem2);
				if (symGetDiagnosticsStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symGetDiagnosticsStatementStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symSignalStatementStSM = SignalStatement(ref rem2);
				if (symSignalStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symSignalStatementStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symResignalStatementStSM = ResignalStatement(ref rem2);
				if (symResignalStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symResignalStatementStSM;
				}
				cursor.Reset(index);
			}
			
			// UsingRequestModifier gets the whole fragment and sees only input that every
			// alternative above rejected.
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symUsingRequestModifierOuterStSM = UsingRequestModifier(rem2);
				if (symUsingRequestModifierOuterStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symUsingRequestModifierOuterStSM;
				}
				cursor.Reset(index);
			}
			
			// This is the parenthesised query branch: it needs '(' followed by SELECT, then a
			// query whose parse is an ISqlSetQuery, then ')'. For input like ( SELECT ... ) ...,
			// the first SetOperatorQueryExpression call works on the tokens between the inner
			// query and ')', and the second works on the tokens after ')'.
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				
				if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this)) {
					var beginOfParentesis = cursor.Value;
					
					if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SELECT, this)) {
						var queryFirst = cursor.Value;
						ISqlSetQuery setQuery = null;
						cursor.Save();
						var rem1 = cursor.CreateFragment();
						// Select gets the SELECT token and the rest of the fragment by ref. A
						// failed parse, or a result that is not an ISqlSetQuery, leaves setQuery
						// null and skips the whole loop.
						ISqlQuery expr = Select(queryFirst, ref rem1);
						if (expr.IsFail()) {
							cursor.Rollback();
						}
						else {
							cursor.Sync();
							cursor.Commit();
							setQuery = expr as ISqlSetQuery;
						}
						if (null != setQuery) {
							// This Save marks the position right after the inner query; step 1
							// comes back here with Restore, and the Rollback after the loop pairs
							// with it when neither step returns.
							cursor.Save();
							uint step;
							// The loop makes two tries. Step 0 first lets
							// SetOperatorQueryExpression extend the inner query before looking for
							// ')'. Step 1 looks for ')' right after the plain inner query. Step 1
							// runs when step 0's call fails, when no ')' follows step 0's result,
							// or when the call after ')' fails.
							for (step = 0; step < 2; step++) {
								ISqlSetQuery currentQuery = setQuery;
								if (step == 0) {
									cursor.Save();
									var rem2 = cursor.CreateFragment();
									var afterLpar = SetOperatorQueryExpression(setQuery, ref rem2);
									if (afterLpar.IsFail()) {
										cursor.Rollback();
										// continue skips the ')' check entirely, so a failed
										// extension goes straight to step 1 with the unextended
										// query.
										continue;
									}
									cursor.Sync();
									cursor.Commit();
									currentQuery = afterLpar;
								} else {
									cursor.Restore();
								}
								
								if (cursor.MoveNext() && cursor.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this)) {
									var endOfParentesis = cursor.Value;
									cursor.Save();
									// The nested node wraps currentQuery between the two
									// parenthesis tokens; the three middle arguments are passed as
									// null.
									var nested = CreateNestedQuery(beginOfParentesis
																, currentQuery
																, null
																, null
																, null
																, endOfParentesis);
									var rem3 = cursor.CreateFragment();
									// The nested node is then given to SetOperatorQueryExpression
									// together with the tokens after ')'. Only a non-failing
									// result leaves Statement here; a failure rolls back, and the
									// loop moves on to its next step or ends.
									var afterRpar = SetOperatorQueryExpression(nested, ref rem3);
									if (afterRpar.IsFail()) {
										cursor.Rollback();
									} else {
										cursor.Sync();
										cursor.Commit();
										cursor.SyncParent();
										return afterRpar;
									}
								}
							}
							// Reached only when neither step returned; it undoes the Save taken
							// before the loop.
							cursor.Rollback();
						}
					}
				}
				// This Reset covers every way out of the branch: no '(', no SELECT after it, no
				// set query, or both steps failing.
				cursor.Reset(index);
			}
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				// DatabaseStatement, LoadIsolationStatement and LoggingStatement run on the whole
				// fragment, after the parenthesised query branch.
				var symDataBaseStatementStSM = DatabaseStatement(rem2);
				if (symDataBaseStatementStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symDataBaseStatementStSM;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symLoadIsolationStatement = LoadIsolationStatement(rem2);
				if (symLoadIsolationStatement.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symLoadIsolationStatement;
				}
				cursor.Reset(index);
			}
			
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symLoggingStatement = LoggingStatement(rem2);
				if (symLoggingStatement.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symLoggingStatement;
				}
				cursor.Reset(index);
			}
			
			// ExplainClause is the last dialect alternative; if it also fails, control falls
			// through to the base parser.
			if (s.Allocate(out sam)) {
				ref var cursor = ref sam;
				var index = cursor.RootIndex;
				cursor.Save();
				var rem2 = cursor.CreateFragment();
				var symExplainClauseStSM = ExplainClause(rem2);
				if (symExplainClauseStSM.IsFail()) {
					cursor.Rollback();
				} else {
					cursor.Sync();
					cursor.Commit();		
					cursor.SyncParent();
					return symExplainClauseStSM;
				}
				cursor.Reset(index);
			}
		
			// The base parser receives the original input fragment s and the isNested flag, and
			// its result is returned unchanged, whether it failed or not.
			return base.Statement(in s, isNested);
		}
	}

	
}
