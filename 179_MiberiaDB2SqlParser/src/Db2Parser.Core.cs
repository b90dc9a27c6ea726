/*
 * Parses pieces of DB2 ALTER NICKNAME statements and the DB2 form of PREPARE into AST nodes, each
 * rule working over a token fragment. Each rule allocates a cursor over its fragment, records the
 * root index, matches tokens with MoveNext and MλMatch, and hands each sub-rule a fragment created
 * at a Save checkpoint. A sub-rule's success is kept with Sync and Commit, and its failure is
 * undone with Rollback. On success SyncParent runs before a Create method builds the node; on
 * failure Reset returns the cursor to the root index and default is returned, which callers test
 * with MλIsFail. Optional parts use bits in a local done mask: a clear bit means the variant
 * without that part has not been tried yet, so after a failure the cursor is restored to a
 * checkpoint and the shorter variant is tried once.
 */
#pragma warning disable CS0162

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using static Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser: SqlParser
    {
        /// <summary>
        /// Matches OPTIONS ( item , item ... ) where each item comes from OptionActionsStatements;
        /// Seq demands at least one item and keeps the commas in their own list. Any mismatch,
        /// including a missing closing parenthesis, resets to the root index and returns default.
        /// </summary>
        protected virtual Db2AlterNicknameOptionClause OptionActionsAlterNickname(in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			var i = 0;
			Token options = null;
			Token leftParen = null;
			IList<Db2AlterNicknameOption> actions = null;
			IList<Token> commas = null;
			Token rightParen = null;
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				if(_.c.MoveNext()) {
					if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(Tokens._OPTIONS, this, default)) {
						MλMatched(_.c.Value);
						options = _.c.Value;
						if(_.c.MoveNext()) {
							if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_LPAR, this, default)) {
								MλMatched(_.c.Value);
								leftParen = _.c.Value;
								// Checkpoint just after the opening parenthesis, so a failed item
								// list can be rolled back to this point.
								_.c.Save();
								if(Seq<Db2AlterNicknameOption, Db2Parser>(this, _.c.CreateFragment(),
									(p, s2) => p.OptionActionsStatements(s2), _COMMA, ref actions,
									ref commas, false, 1, int.MaxValue).MλIsFail()) {
									_.c.Rollback();
								} else {
									_.c.Sync();_.c.Commit();
									if(_.c.MoveNext()) {
										if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_RPAR, this, default)) {
											MλMatched(_.c.Value);
											rightParen = _.c.Value;
											_.c.SyncParent();
											return CreateOptionActionsAlterNickname(options, leftParen, actions, commas, rightParen);
										} else MλFailed(_.c.Value);
									}
								}
							} else MλFailed(_.c.Value);
						}
					} else MλFailed(_.c.Value);
				}
			}
			_.c.Reset(i);
			return default;
		}
        /// <summary>
        /// Ordered choice of ADD name literal, SET name literal, then DROP name. ADD and SET share
        /// one tail: keywordMatched marks that the current token is one of them, and the loop
        /// re-runs the name-and-literal tail after SET matches. For example, with SET node 'x', ADD
        /// fails on SET, the cursor is restored to that same token, SET matches, and node and 'x'
        /// are parsed.
        /// </summary>
        protected virtual Db2AlterNicknameOption OptionActionsStatements(in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			uint done = 0;
			var i = 0;
			Token keyword = null;
			SqlName name = null;
			SqlLiteral literal = null;
			bool allocated = s.MλAlloc(out _);
			bool keywordMatched = false;
			// Turns false only when the fragment has no first token, in which case the ADD/SET
			// branch is skipped and only DROP is tried.
			bool reachedKeyword = true;
			if(allocated) {
				i = _.c.RootIndex;
				if(_.c.MoveNext()) {
					// Checkpoint with the cursor on the first token; the Restore in the loop
					// returns here, so SET is tested against the same token that ADD was tested
					// against.
					_.c.Save();
					done &= ~1u;
					if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_ADD, this, default)) {
						MλMatched(_.c.Value);
						keywordMatched = true;
					} else MλFailed(_.c.Value);
				} else reachedKeyword = false;
			}
			if(reachedKeyword) {
				bool restore = allocated;
				while(true) {
					if(keywordMatched) {
						keyword = _.c.Value;
						_.c.Save();
						SqlName parsedName = this.Name(_.c.CreateFragment());
						if(!parsedName.MλIsFail()) {
							_.c.Sync();_.c.Commit();
							name = parsedName;
							_.c.Save();
							SqlLiteral parsedLiteral = this.Literal(_.c.CreateFragment());
							if(!parsedLiteral.MλIsFail()) {
								_.c.Sync();_.c.Commit();
								literal = parsedLiteral;
								_.c.SyncParent();
								return CreateOptionActionsStatements(keyword, name, literal);
							}
						}
						// Drops the checkpoint taken before Name, so the SET test below starts
						// again from the first token.
						_.c.Rollback();
						restore = true;
					}
					if(restore) _.c.Restore();
					keywordMatched = false;
					// Bit 1 lets SET be tried only once; after a second failed tail the loop ends
					// and the first-token checkpoint is discarded.
					if((done & 1u) == 0) {
						done |= 1u;
						if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_SET, this, default)) {
							MλMatched(_.c.Value);
							keywordMatched = true;
							continue;
						}
						MλFailed(_.c.Value);
					}
					_.c.Rollback();
					break;
				}
			}
			// Back at the root index, the DROP name alternative is tried on a freshly allocated
			// cursor.
			_.c.Reset(i);
			Token dropKeyword = null;
			SqlName dropName = null;
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				if(_.c.MoveNext()) {
					if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_DROP, this, default)) {
						MλMatched(_.c.Value);
						dropKeyword = _.c.Value;
						_.c.Save();
						SqlName parsedDropName = this.Name(_.c.CreateFragment());
						if(parsedDropName.MλIsFail()) {
							_.c.Rollback();
						} else {
							_.c.Sync();_.c.Commit();
							dropName = parsedDropName;
							_.c.SyncParent();
							return CreateOptionActionsStatements(dropKeyword, dropName);
						}
					} else MλFailed(_.c.Value);
				}
			}
			_.c.Reset(i);
			return default;
		}
        /// <summary>
        /// Matches ALTER [COLUMN] name [column action list] [OPTIONS clause]. Bit 4 tracks the
        /// retry without COLUMN, bit 2 the retry without the action list, and bit 1 the return
        /// without OPTIONS. The saved variables hold the values put back when a retry drops a part.
        /// Only ALTER and the name are required, so ALTER COLUMN c alone yields a node with null
        /// actions and a null option clause.
        /// </summary>
        protected virtual Db2AlterNicknameAlterColumn AlterNicknameAlterColumn(in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			uint done = 0;
			var i = 0;
			Token alter = null;
			Token column = null;
			SqlName name = null;
			IList<Db2AlterNicknameColumnActions> columnActions = null;
			IList<Token> commas = null;
			Db2AlterNicknameOptionClause optionClause = null;
			Db2AlterNicknameOptionClause savedOptionClause = optionClause;
			IList<Token> savedCommas = null;
			IList<Db2AlterNicknameColumnActions> savedColumnActions = null;
			Token savedColumn = column;
			// With no fragment to allocate, the rule fails.
			if(!s.MλAlloc(out _)) {
				_.c.Reset(i);
				return default;
			}
			i = _.c.RootIndex;
			if(_.c.MoveNext()) {
				if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_ALTER, this, default)) {
					MλMatched(_.c.Value);
					alter = _.c.Value;
					// Checkpoint just after ALTER; the retry without COLUMN restores to here and
					// parses the name from the next token.
					_.c.Save();
					bool parseName = true;
					// With no token after ALTER, a retry without COLUMN has nothing to gain, so
					// bit 4 is set up front.
					if(!_.c.MoveNext()) {
						done |= 4u;
					} else {
						done &= ~4u;
						savedColumn = column;
						if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_COLUMN, this, default)) {
							MλMatched(_.c.Value);
							column = _.c.Value;
						} else {
							MλFailed(_.c.Value);
							// A token other than COLUMN skips the name parse on this pass and
							// falls to the retry below, which treats that same token as the start
							// of the name.
							parseName = false;
						}
					}
					while(true) {
						if(parseName) {
							_.c.Save();
							SqlName parsedName = this.Name(_.c.CreateFragment());
							if(parsedName.MλIsFail()) {
								_.c.Rollback();
							} else {
								_.c.Sync();_.c.Commit();
								name = parsedName;
								// Checkpoint after the name, which is returned to when the action
								// list is dropped.
								_.c.Save();
								done &= ~2u;
								savedCommas = commas;
								savedColumnActions = columnActions;
								_.c.Save();
								bool parseOptions = !Seq<Db2AlterNicknameColumnActions, Db2Parser>(this, _.c.CreateFragment(),
									(p, s2) => p.NicknameAlterColumnAction(s2), _COMMA, ref columnActions,
									ref commas, false, 1, int.MaxValue).MλIsFail();
								if(parseOptions) {
									_.c.Sync();_.c.Commit();
								} else _.c.Rollback();
								while(true) {
									if(parseOptions) {
										_.c.Save();
										done &= ~1u;
										savedOptionClause = optionClause;
										_.c.Save();
										// On success the clause is returned at once. On failure,
										// because bit 1 was just cleared, the cursor is restored
										// to the checkpoint before OPTIONS and the node is
										// returned without it, so reaching this branch always ends
										// the method.
										Db2AlterNicknameOptionClause parsedOptions = OptionActionsAlterNickname(_.c.CreateFragment());
										if(!parsedOptions.MλIsFail()) {
											_.c.Sync();_.c.Commit();
											optionClause = parsedOptions;
											_.c.SyncParent();
											return CreateAlterNicknameAlterColumn(alter, column, name, columnActions, commas, optionClause);
										}
										_.c.Rollback();
										if((done & 1u) == 0) {
											done |= 1u;
											_.c.Restore();
											optionClause = savedOptionClause;
											_.c.SyncParent();
											return CreateAlterNicknameAlterColumn(alter, column, name, columnActions, commas, optionClause);
										}
										_.c.Rollback();
									}
									// Reached only when the action list failed. The cursor is
									// restored to the post-name checkpoint, the saved list values
									// are put back, and the OPTIONS part is tried with no actions.
									if((done & 2u) == 0) {
										done |= 2u;
										_.c.Restore();
										commas = savedCommas;
										columnActions = savedColumnActions;
										parseOptions = true;
										continue;
									}
									_.c.Rollback();
									break;
								}
							}
						}
						// A failure anywhere after COLUMN, or a token other than COLUMN, leads
						// here once. The cursor returns to just after ALTER and column goes back
						// to its saved null before the name is parsed again.
						if((done & 4u) == 0) {
							_.c.Restore();
							done |= 4u;
							column = savedColumn;
							parseName = true;
							continue;
						}
						_.c.Rollback();
						break;
					}
				} else MλFailed(_.c.Value);
			}
			_.c.Reset(i);
			return default;
		}
        /// <summary>
        /// Ordered choice between the LOCAL NAME and LOCAL TYPE clauses. Both start with LOCAL, so
        /// each attempt allocates its own cursor from s, and the first success is returned as the
        /// shared base type.
        /// </summary>
        protected virtual Db2AlterNicknameColumnActions NicknameAlterColumnAction(in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			var i = 0;
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				_.c.Save();
				Db2AlterNicknameLocalNameClause localName = this.AlterNicknameLocalNameClause(_.c.CreateFragment());
				if(localName.MλIsFail()) {
					_.c.Rollback();
				} else {
					_.c.Sync();_.c.Commit();
					_.c.SyncParent();
					return localName;
				}
			}
			_.c.Reset(i);
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				_.c.Save();
				Db2AlterNicknameLocalTypeClause localType = this.Db2AlterNicknameLocalTypeClause(_.c.CreateFragment());
				if(localType.MλIsFail()) {
					_.c.Rollback();
				} else {
					_.c.Sync();_.c.Commit();
					_.c.SyncParent();
					return localType;
				}
			}
			_.c.Reset(i);
			return default;
		}
        /// <summary>
        /// Matches LOCAL, then NAME, then a name, with the two keywords as consecutive tokens.
        /// </summary>
        protected virtual Db2AlterNicknameLocalNameClause AlterNicknameLocalNameClause(in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			var i = 0;
			Token local = null;
			Token nameKeyword = null;
			SqlName name = null;
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				if(_.c.MoveNext()) {
					if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_LOCAL, this, default)) {
						MλMatched(_.c.Value);
						local = _.c.Value;
						if(_.c.MoveNext()) {
							if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_NAME, this, default)) {
								MλMatched(_.c.Value);
								nameKeyword = _.c.Value;
								_.c.Save();
								SqlName parsedName = this.Name(_.c.CreateFragment());
								if(parsedName.MλIsFail()) {
									_.c.Rollback();
								} else {
									_.c.Sync();_.c.Commit();
									name = parsedName;
									_.c.SyncParent();
									return CreateAlterNicknameLocalNameClause(local, nameKeyword, name);
								}
							} else MλFailed(_.c.Value);
						}
					} else MλFailed(_.c.Value);
				}
			}
			_.c.Reset(i);
			return default;
		}
        /// <summary>
        /// Matches LOCAL, then TYPE, then a data type parsed by Type.
        /// </summary>
        protected virtual Db2AlterNicknameLocalTypeClause Db2AlterNicknameLocalTypeClause(in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			var i = 0;
			Token local = null;
			Token typeKeyword = null;
			SqlDataType type = null;
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				if(_.c.MoveNext()) {
					if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_LOCAL, this, default)) {
						MλMatched(_.c.Value);
						local = _.c.Value;
						if(_.c.MoveNext()) {
							if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_TYPE, this, default)) {
								MλMatched(_.c.Value);
								typeKeyword = _.c.Value;
								_.c.Save();
								SqlDataType parsedType = this.Type(_.c.CreateFragment());
								if(parsedType.MλIsFail()) {
									_.c.Rollback();
								} else {
									_.c.Sync();_.c.Commit();
									type = parsedType;
									_.c.SyncParent();
									return CreateDb2AlterNicknameLocalTypeClause(local, typeKeyword, type);
								}
							} else MλFailed(_.c.Value);
						}
					} else MλFailed(_.c.Value);
				}
			}
			_.c.Reset(i);
			return default;
		}
		
        /// <summary>
        /// Parses what follows PREPARE, whose keyword token the caller has already consumed and
        /// passes in. That is a required name, an optional output clause, an optional input clause,
        /// then FROM and a statement variable. Bit 2 marks the retry without the output clause and
        /// bit 1 the retry without the input clause. The attempts run in this order: both clauses,
        /// output only, input only, neither.
        /// </summary>
        protected override SqlPrepareStatement PrepareStatement(Token prepare, in Fragment<Token> s) {
			var _ = new CursorForFragment<Token>();
			uint done = 0;
			var i = 0;
			SqlName name = null;
			Db2PrepareOutputClause output = null;
			Db2PrepareInputClause input = null;
			Token from = null;
			SqlStatementVariable statementVariable = null;
			Db2PrepareInputClause savedInput = input;
			Db2PrepareOutputClause savedOutput = output;
			bool parseInput = true;
			bool inputTestOnly = false;
			if(s.MλAlloc(out _)) {
				i = _.c.RootIndex;
				_.c.Save();
				SqlName parsedName = this.Name(_.c.CreateFragment());
				// Without a name the statement cannot match, so the method fails before any
				// optional part is tried.
				if(parsedName.MλIsFail()) {
					_.c.Rollback();
					_.c.Reset(i);
					return default;
				}
				_.c.Sync();_.c.Commit();
				name = parsedName;
				// Checkpoint right after the name; the retry without the output clause restores to
				// here.
				_.c.Save();
				done &= ~2u;
				savedOutput = output;
				_.c.Save();
				Db2PrepareOutputClause parsedOutput = this.PrepareOutputClause(_.c.CreateFragment());
				if(parsedOutput.MλIsFail()) {
					_.c.Rollback();
					// A missing output clause skips the input attempt on this pass and goes
					// straight to the retry from the post-name checkpoint.
					parseInput = false;
				} else {
					_.c.Sync();_.c.Commit();
					output = parsedOutput;
				}
			} else inputTestOnly = true;
			while(true) {
				if(parseInput) {
					bool parseFrom = false;
					if(!inputTestOnly) {
						// Checkpoint before the input clause; bit 1 is cleared on each outer pass,
						// so the no-input retry is available again after the output clause is
						// dropped.
						_.c.Save();
						done &= ~1u;
						savedInput = input;
						_.c.Save();
						Db2PrepareInputClause parsedInput = this.PrepareInputClause(_.c.CreateFragment());
						if(parsedInput.MλIsFail()) {
							_.c.Rollback();
						} else {
							_.c.Sync();_.c.Commit();
							input = parsedInput;
							parseFrom = true;
						}
					}
					inputTestOnly = false;
					while(true) {
						if(parseFrom) {
							if(_.c.MoveNext()) {
								if(_.c.Value is not null && _.c.Value.MλMatch<RObjectType>(_FROM_, this, default)) {
									MλMatched(_.c.Value);
									from = _.c.Value;
									_.c.Save();
									SqlStatementVariable parsedVariable = this.StatementVariable(_.c.CreateFragment());
									if(parsedVariable.MλIsFail()) {
										_.c.Rollback();
									} else {
										_.c.Sync();_.c.Commit();
										statementVariable = parsedVariable;
										_.c.SyncParent();
										return CreatePrepareStatement(prepare, name, output, input, from, statementVariable);
									}
								} else MλFailed(_.c.Value);
							}
						}
						// When the input clause, FROM or the statement variable failed, the cursor
						// goes back to the checkpoint before the input clause, input is set to its
						// saved value, and FROM is tried directly.
						if((done & 1u) == 0) {
							done |= 1u;
							_.c.Restore();
							input = savedInput;
							parseFrom = true;
							continue;
						}
						_.c.Rollback();
						break;
					}
				}
				// Once both input variants fail, the output clause is dropped: the cursor returns
				// to just after the name and the input and FROM parts are tried again.
				if((done & 2u) == 0) {
					done |= 2u;
					_.c.Restore();
					output = savedOutput;
					parseInput = true;
					continue;
				}
				_.c.Rollback();
				break;
			}
			_.c.Reset(i);
			return default;
		}
	}

}
