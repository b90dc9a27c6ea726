/*
 * Overrides several T-SQL grammar rules so the parser also accepts Sybase-specific forms:
 * procedure definitions, DECLARE and INTO for local temporary tables, TOP with START AT, a FIRST
 * clause in SELECT, an optional trailing semicolon and an extended simple data type. Each rule
 * gets a cursor from its fragment and records the root index. Each sub-rule call is bracketed by
 * Save and a child fragment, then Rollback on failure or Sync and Commit on success. A full match
 * ends with SyncParent before the node is built. On a miss the cursor is reset to the root index,
 * and most overrides then hand the same fragment to the base rule, while StartAt and
 * SimpleDataType return null instead. SimpleDataType backtracks over its optional parts with a
 * step enum and a bit-flag word.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using TSqlTokens = Miberia.Transact.Parser.Tokens;

namespace Miberia.Sybase.Parser {

public partial class SyParser : Miberia.Transact.Parser.TSqlParser {

		/// <summary>
		/// Matches procedure start, name, parameter list, zero or more routine characteristics and
		/// a body, in that order. Any part that fails sends control to the reset and
		/// base.CreateProcedure, which gets the untouched fragment and isNested. The Sybase path
		/// itself does not pass isNested on.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlCreateProcedure CreateProcedure(in Fragment<Token> s, bool isNested) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIdxCreateProcedure_1 = 0;
			Miberia.AnsiSql.AST.SqlProcedureStart start_1 = null;
			Miberia.AnsiSql.AST.SqlProcedureStart start = null;
			Miberia.AnsiSql.AST.SqlName procName_1 = null;
			Miberia.AnsiSql.AST.SqlName procName = null;
			Miberia.AnsiSql.AST.SqlParameterList pars_1 = null;
			Miberia.AnsiSql.AST.SqlParameterList pars = null;
			Miberia.AnsiSql.AST.ISqlRoutineCharacteristic chara = null;
			IList<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> charas = null;
			Miberia.AnsiSql.AST.SqlRoutineBody body_1 = null;
			Miberia.AnsiSql.AST.SqlRoutineBody body = null;
			int listCountCreateProcedure_4 = 0;
			// True only between a successful SetProcedureReturn(true) and the closing false call.
			// It is cleared just before that closing call so the cleanup after the match attempt
			// does not make the false call a second time.
			bool procReturnSet = false;
			if (s.MλAlloc(ref c)) {
				rootIdxCreateProcedure_1 = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> f = c.c.CreateFragment();
				start_1 = this.ProcedureStart(in f);
				if (FailOps.MλIsFail(start_1)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					start = start_1;
					// Procedure-return mode is switched on before the name and switched off
					// after the body has parsed, or before the base grammar fallback when a part
					// fails. The node is built only when that second call returns true.
					if (base.SetProcedureReturn(true)) {
						procReturnSet = true;
						c.c.Save();
						f = c.c.CreateFragment();
						procName_1 = this.Name(in f);
						if (FailOps.MλIsFail(procName_1)) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							procName = procName_1;
							c.c.Save();
							f = c.c.CreateFragment();
							pars_1 = this.ParameterList(in f);
							if (FailOps.MλIsFail(pars_1)) {
								c.c.Rollback();
							} else {
								c.c.Sync();
								c.c.Commit();
								pars = pars_1;
								// charas is still null here, so the count starts at 0.
								listCountCreateProcedure_4 = charas == null ? 0 : charas.Count;
								// Repeats RoutineCharacteristics until one fails. Each success is
								// appended through AddBinding and the count is refreshed. The
								// failing attempt is rolled back so its tokens remain for the
								// body.
								while (true) {
									c.c.Save();
									f = c.c.CreateFragment();
									chara = this.RoutineCharacteristics(in f);
									if (FailOps.MλIsFail(chara)) {
										c.c.Rollback();
										break;
									}
									c.c.Sync();
									c.c.Commit();
									MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic, Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(ref charas, chara);
									listCountCreateProcedure_4 = charas == null ? 0 : charas.Count;
								}
								// With no characteristic matched, AddBinding is never called and
								// charas stays null; the count passed here is then 0.
								MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(charas, listCountCreateProcedure_4);
								c.c.Save();
								f = c.c.CreateFragment();
								body_1 = this.RoutineBody(in f, true);
								if (FailOps.MλIsFail(body_1)) {
									c.c.Rollback();
								} else {
									c.c.Sync();
									c.c.Commit();
									body = body_1;
									procReturnSet = false;
									// If this call returns false, procReturnSet is already
									// cleared, so the code drops to the reset and base fallback
									// without another SetProcedureReturn call.
									if (base.SetProcedureReturn(false)) {
										c.c.SyncParent();
										return base.CreateCreateProcedure(start, procName, pars, charas, body);
									}
								}
							}
						}
					}
				}
			}
			if (procReturnSet) {
				base.SetProcedureReturn(false);
			}
			// Resetting to the root index makes the base rule see the fragment from its first
			// token, whatever this method consumed.
			c.c.Reset(rootIdxCreateProcedure_1);
			return base.CreateProcedure(s, isNested);
		}
		/// <summary>
		/// Accepts only the four-token sequence DECLARE LOCAL TEMPORARY TABLE. On that match it
		/// syncs the consumed tokens to the parent and returns null rather than a node. Any missing
		/// or different token falls through to the reset and base.DeclareStatement.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlDeclareStatement DeclareStatement(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIdxDeclareStatement_1 = 0;
			if (s.MλAlloc(ref c)) {
				rootIdxDeclareStatement_1 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					// A null token value counts as a mismatch. Every mismatch is reported through
					// MλFailed before the fallback.
					if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DECLARE, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						if (c.c.MoveNext()) {
							if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LOCAL, this, default(RObjectType)))) {
								this.MλFailed(c.c.Value);
							} else {
								this.MλMatched(c.c.Value);
								if (c.c.MoveNext()) {
									if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TEMPORARY, this, default(RObjectType)))) {
										this.MλFailed(c.c.Value);
									} else {
										this.MλMatched(c.c.Value);
										if (c.c.MoveNext()) {
											if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType)))) {
												this.MλFailed(c.c.Value);
											} else {
												this.MλMatched(c.c.Value);
												c.c.SyncParent();
												return null;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(rootIdxDeclareStatement_1);
			return base.DeclareStatement(s);
		}
		/// <summary>
		/// Wraps stat through CreateLanguageStatement with an optional semicolon token. Bit 1 of
		/// the flags records that the empty alternative has been taken.
		/// </summary>
		private Miberia.Sybase.Sql.Ast.SyStat Semicolon(in Fragment<Token> s, Miberia.AnsiSql.AST.ISqlStatement stat) {
			// 0 :  Epsilon | "SCOLON"
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint flagsSemicolon_4 = 0u;
			int rootIdxSemicolon_1 = 0;
			Token semicolonToken = null;
			Token semicolonToken_saved = semicolonToken;
			bool matched = false;
			if (s.MλAlloc(ref c)) {
				rootIdxSemicolon_1 = c.c.RootIndex;
				c.c.Save();
				// With no token left, the empty alternative is taken at once and the statement is
				// built with a null semicolon token.
				if (!c.c.MoveNext()) {
					flagsSemicolon_4 |= 1u;
					matched = true;
				} else {
					flagsSemicolon_4 &= 0xfffffffeu;
					semicolonToken_saved = semicolonToken;
					if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SCOLON, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						semicolonToken = c.c.Value;
						matched = true;
					}
				}
			}
			// Trace for a next token that is not a semicolon: MλFailed is called, matched stays
			// false and bit 1 is clear. Restore then returns the cursor to before that token, and
			// the saved null token is put back. The result is a statement with no semicolon that
			// leaves the token for the caller.
			if (!matched) {
				if ((flagsSemicolon_4 & 1u) == 0u) {
					c.c.Restore();
					flagsSemicolon_4 |= 1u;
					semicolonToken = semicolonToken_saved;
				} else {
					c.c.Rollback();
					c.c.Reset(rootIdxSemicolon_1);
					return null;
				}
			}
			c.c.SyncParent();
			return this.CreateLanguageStatement(stat, semicolonToken);
		}
		protected override Miberia.AnsiSql.AST.SqlDataType SimpleDataType(in Fragment<Token> s) {
			// 0 :  Epsilon | "UNSIGNED"
			// 1 :  Epsilon | Name "DOT"
			// 2 :  Epsilon | "LBRACK"
			// 3 :  type_alias_kw
			// 4 :  Epsilon | "RBRACK"
			// 5 :  Epsilon | data_type_size
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Bits mark parts whose empty alternative has been taken: 16 UNSIGNED, 8 schema
			// prefix, 4 left bracket, 2 right bracket, 1 size. A Retry step with its bit clear
			// restores that part's save point and value, sets the bit and moves on without the
			// part. With the bit set, it rolls back and retries the previous part instead.
			uint flagsSimpleDataType_3 = 0u;
			int rootIdxSimpleDataType_1 = 0;
			Token unsignedToken = null;
			Miberia.AnsiSql.AST.SqlName schema_1 = null;
			Miberia.AnsiSql.AST.SqlName schema = null;
			Token dotToken = null;
			Token lbrackToken = null;
			Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias_1 = null;
			Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase typeAlias = null;
			Token rbrackToken = null;
			Miberia.AnsiSql.AST.SqlDataTypeSize tSize_1 = null;
			Miberia.AnsiSql.AST.SqlDataTypeSize tSize = null;
			Miberia.AnsiSql.AST.SqlDataTypeSize tSize_saved = tSize;
			Token rbrackToken_saved = rbrackToken;
			Token lbrackToken_saved = lbrackToken;
			(Token dot, Miberia.AnsiSql.AST.SqlName schema) schema_saved = default;
			Token unsignedToken_saved = unsignedToken;
			Fragment<Token> f;
			// Replaced by Schema or RetryUnsigned whenever the cursor is allocated.
			SimpleDataTypeStep step = SimpleDataTypeStep.RetrySize;
			if (s.MλAlloc(ref c)) {
				rootIdxSimpleDataType_1 = c.c.RootIndex;
				c.c.Save();
				// Set before the UNSIGNED test so both a matched and an absent UNSIGNED go on to
				// Schema; only a mismatch switches to RetryUnsigned.
				step = SimpleDataTypeStep.Schema;
				if (!c.c.MoveNext()) {
					// End of input: marks UNSIGNED as already skipped, so a later RetryUnsigned
					// gives up instead of retrying.
					flagsSimpleDataType_3 |= 16u;
				} else {
					flagsSimpleDataType_3 &= 0xffffffefu;
					unsignedToken_saved = unsignedToken;
					if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._UNSIGNED, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
						step = SimpleDataTypeStep.RetryUnsigned;
					} else {
						this.MλMatched(c.c.Value);
						unsignedToken = c.c.Value;
					}
				}
			}
			// Trace for a type with neither UNSIGNED nor a schema prefix. The UNSIGNED test fails,
			// so RetryUnsigned restores, sets bit 16 and moves to Schema. Name then either fails
			// or is not followed by DOT, so RetrySchema restores, sets bit 8, puts back the saved
			// schema and moves to LeftBracket.
			while (true) {
				switch (step) {
					case SimpleDataTypeStep.Schema:
						// The outer Save covers the whole optional Name DOT alternative for
						// RetrySchema. The inner Save covers only the Name call and is closed by
						// Rollback or Commit.
						c.c.Save();
						flagsSimpleDataType_3 &= 0xfffffff7u;
						schema_saved = (dotToken, schema);
						c.c.Save();
						f = c.c.CreateFragment();
						schema_1 = this.Name(in f);
						if (FailOps.MλIsFail(schema_1)) {
							c.c.Rollback();
							step = SimpleDataTypeStep.RetrySchema;
							break;
						}
						c.c.Sync();
						c.c.Commit();
						schema = schema_1;
						if (!c.c.MoveNext()) {
							step = SimpleDataTypeStep.RetrySchema;
							break;
						}
						if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOT, this, default(RObjectType)))) {
							this.MλFailed(c.c.Value);
							step = SimpleDataTypeStep.RetrySchema;
							break;
						}
						this.MλMatched(c.c.Value);
						dotToken = c.c.Value;
						step = SimpleDataTypeStep.LeftBracket;
						break;
					case SimpleDataTypeStep.LeftBracket:
						c.c.Save();
						// With no token left, the bracket is treated as absent and bit 4 is set,
						// so parsing continues to the required type alias.
						if (!c.c.MoveNext()) {
							flagsSimpleDataType_3 |= 4u;
						} else {
							flagsSimpleDataType_3 &= 0xfffffffbu;
							lbrackToken_saved = lbrackToken;
							if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LBRACK, this, default(RObjectType)))) {
								this.MλFailed(c.c.Value);
								step = SimpleDataTypeStep.RetryLeftBracket;
								break;
							}
							this.MλMatched(c.c.Value);
							lbrackToken = c.c.Value;
						}
						step = SimpleDataTypeStep.TypeAlias;
						break;
					case SimpleDataTypeStep.TypeAlias:
						c.c.Save();
						f = c.c.CreateFragment();
						typeAlias_1 = this.TypeAliasKeyword(in f);
						if (FailOps.MλIsFail(typeAlias_1)) {
							c.c.Rollback();
							// The type alias has no empty alternative, so its failure backtracks
							// to the left-bracket choice.
							step = SimpleDataTypeStep.RetryLeftBracket;
							break;
						}
						c.c.Sync();
						c.c.Commit();
						typeAlias = typeAlias_1;
						c.c.Save();
						if (!c.c.MoveNext()) {
							flagsSimpleDataType_3 |= 2u;
						} else {
							flagsSimpleDataType_3 &= 0xfffffffdu;
							rbrackToken_saved = rbrackToken;
							// A right bracket is only looked for after a matched left bracket.
							// Without one, any token here goes to RetryRightBracket, which
							// restores the cursor before it and continues to Size with no bracket.
							if (lbrackToken == null) {
								step = SimpleDataTypeStep.RetryRightBracket;
								break;
							}
							if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RBRACK, this, default(RObjectType)))) {
								this.MλFailed(c.c.Value);
								step = SimpleDataTypeStep.RetryRightBracket;
								break;
							}
							this.MλMatched(c.c.Value);
							rbrackToken = c.c.Value;
						}
						step = SimpleDataTypeStep.Size;
						break;
					case SimpleDataTypeStep.Size:
						c.c.Save();
						// Cleared on every entry, so the size can be tried again, and skipped
						// again, after an earlier part is retried.
						flagsSimpleDataType_3 &= 0xfffffffeu;
						tSize_saved = tSize;
						c.c.Save();
						f = c.c.CreateFragment();
						tSize_1 = this.DataTypeSize(in f);
						if (FailOps.MλIsFail(tSize_1)) {
							c.c.Rollback();
							step = SimpleDataTypeStep.RetrySize;
						} else {
							c.c.Sync();
							c.c.Commit();
							tSize = tSize_1;
							step = SimpleDataTypeStep.Done;
						}
						break;
					case SimpleDataTypeStep.RetrySize:
						// A failed size is dropped: Restore returns the cursor to before the size
						// attempt, and the type is built with the earlier size value.
						if ((flagsSimpleDataType_3 & 1u) == 0u) {
							flagsSimpleDataType_3 |= 1u;
							c.c.Restore();
							tSize = tSize_saved;
							step = SimpleDataTypeStep.Done;
							break;
						}
						c.c.Rollback();
						step = SimpleDataTypeStep.RetryRightBracket;
						break;
					case SimpleDataTypeStep.RetryRightBracket:
						if ((flagsSimpleDataType_3 & 2u) == 0u) {
							c.c.Restore();
							flagsSimpleDataType_3 |= 2u;
							rbrackToken = rbrackToken_saved;
							step = SimpleDataTypeStep.Size;
							break;
						}
						c.c.Rollback();
						step = SimpleDataTypeStep.RetryLeftBracket;
						break;
					case SimpleDataTypeStep.RetryLeftBracket:
						if ((flagsSimpleDataType_3 & 4u) == 0u) {
							c.c.Restore();
							flagsSimpleDataType_3 |= 4u;
							lbrackToken = lbrackToken_saved;
							step = SimpleDataTypeStep.TypeAlias;
							break;
						}
						c.c.Rollback();
						step = SimpleDataTypeStep.RetrySchema;
						break;
					case SimpleDataTypeStep.RetrySchema:
						if ((flagsSimpleDataType_3 & 8u) == 0u) {
							flagsSimpleDataType_3 |= 8u;
							c.c.Restore();
							dotToken = schema_saved.dot;
							schema = schema_saved.schema;
							step = SimpleDataTypeStep.LeftBracket;
							break;
						}
						c.c.Rollback();
						step = SimpleDataTypeStep.RetryUnsigned;
						break;
					case SimpleDataTypeStep.RetryUnsigned:
						if ((flagsSimpleDataType_3 & 16u) == 0u) {
							c.c.Restore();
							flagsSimpleDataType_3 |= 16u;
							unsignedToken = unsignedToken_saved;
							step = SimpleDataTypeStep.Schema;
							break;
						}
						c.c.Rollback();
						c.c.Reset(rootIdxSimpleDataType_1);
						return null;
					// Reached through Done. The T-SQL simple type is wrapped by CreateUnsignedType
					// together with the UNSIGNED token, which is null when none was matched.
					default:
						c.c.SyncParent();
						return this.CreateUnsignedType(unsignedToken, this.CreateTSqlSimpleDataType(schema, dotToken, lbrackToken, typeAlias, rbrackToken, tSize));
				}
			}
		}
		/// <summary>
		/// Matches INTO LOCAL TEMPORARY TABLE followed by an unparenthesized argument list. A
		/// failure at any point resets the cursor and lets base.Into parse the fragment.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlInto Into(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIdxInto_1 = 0;
			Token intoToken = null;
			Token localToken = null;
			Token temporaryToken = null;
			Token tableToken = null;
			IList<Miberia.AnsiSql.AST.SqlArgumentBase> alist = null;
			IList<Token> listSeparators = null;
			if (s.MλAlloc(ref c)) {
				rootIdxInto_1 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._INTO, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						intoToken = c.c.Value;
						if (c.c.MoveNext()) {
							if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LOCAL, this, default(RObjectType)))) {
								this.MλFailed(c.c.Value);
							} else {
								this.MλMatched(c.c.Value);
								localToken = c.c.Value;
								if (c.c.MoveNext()) {
									if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TEMPORARY, this, default(RObjectType)))) {
										this.MλFailed(c.c.Value);
									} else {
										this.MλMatched(c.c.Value);
										temporaryToken = c.c.Value;
										if (c.c.MoveNext()) {
											if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType)))) {
												this.MλFailed(c.c.Value);
											} else {
												this.MλMatched(c.c.Value);
												tableToken = c.c.Value;
												// ArgsListNoParenthesis(true)
												c.c.Save();
												Fragment<Token> f = c.c.CreateFragment();
												// Both checks must pass before Commit: the call's
												// return value is tested with the nullable fail ops,
												// and the out list with the non-nullable ones.
												// Otherwise the list attempt is rolled back.
												if (!NullableFailOps.MλIsFail(this.ArgsListNoParenthesis(in f, out alist, out listSeparators))) {
													c.c.Sync();
													if (!FailOps.MλIsFail(alist)) {
														c.c.Commit();
														c.c.SyncParent();
														return this.CreateInto(intoToken, localToken, temporaryToken, tableToken, alist, listSeparators);
													}
												}
												c.c.Rollback();
											}
										}
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(rootIdxInto_1);
			return base.Into(s);
		}
		/// <summary>
		/// In this form, TOP, a primary value expression and a START AT clause are all required.
		/// When StartAt fails, the Sybase form is dropped and base.TopClause parses the fragment
		/// from its start.
		/// </summary>
		protected override Miberia.Transact.Sql.Ast.TSqlTopClause TopClause(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIdxTopClause_1 = 0;
			Token topToken = null;
			Miberia.AnsiSql.AST.SqlExpr expr_1 = null;
			Miberia.AnsiSql.AST.SqlExpr expr = null;
			Miberia.Sybase.Sql.Ast.SyStartAt syStart_1 = null;
			Miberia.Sybase.Sql.Ast.SyStartAt syStart = null;
			if (s.MλAlloc(ref c)) {
				rootIdxTopClause_1 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(TSqlTokens._TOP, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						topToken = c.c.Value;
						c.c.Save();
						Fragment<Token> f = c.c.CreateFragment();
						expr_1 = this.ValueExpressionPrimary(in f);
						if (FailOps.MλIsFail(expr_1)) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							expr = expr_1;
							c.c.Save();
							f = c.c.CreateFragment();
							syStart_1 = this.StartAt(in f);
							if (FailOps.MλIsFail(syStart_1)) {
								c.c.Rollback();
							} else {
								c.c.Sync();
								c.c.Commit();
								syStart = syStart_1;
								c.c.SyncParent();
								return this.CreateTopClause(topToken, expr, syStart);
							}
						}
					}
				}
			}
			c.c.Reset(rootIdxTopClause_1);
			return base.TopClause(s);
		}
		/// <summary>
		/// Matches START AT and a literal expression. Having no base rule to fall back to, it
		/// returns null after resetting the cursor on any miss.
		/// </summary>
		protected virtual Miberia.Sybase.Sql.Ast.SyStartAt StartAt(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIdxStartAt_1 = 0;
			Token startToken = null;
			Token atToken = null;
			Miberia.AnsiSql.AST.SqlExpr startValue_1 = null;
			Miberia.AnsiSql.AST.SqlExpr startValue = null;
			if (s.MλAlloc(ref c)) {
				rootIdxStartAt_1 = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._START, this, default(RObjectType)))) {
						this.MλFailed(c.c.Value);
					} else {
						this.MλMatched(c.c.Value);
						startToken = c.c.Value;
						if (c.c.MoveNext()) {
							if (!((c.c.Value) != null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AT, this, default(RObjectType)))) {
								this.MλFailed(c.c.Value);
							} else {
								this.MλMatched(c.c.Value);
								atToken = c.c.Value;
								c.c.Save();
								Fragment<Token> f = c.c.CreateFragment();
								startValue_1 = this.LiteralExpression(in f);
								if (FailOps.MλIsFail(startValue_1)) {
									c.c.Rollback();
								} else {
									c.c.Sync();
									c.c.Commit();
									startValue = startValue_1;
									c.c.SyncParent();
									return this.CreateStartAt(startToken, atToken, startValue);
								}
							}
						}
					}
				}
			}
			c.c.Reset(rootIdxStartAt_1);
			return null;
		}
		/// <summary>
		/// A FIRST clause, when it matches, is returned directly as the select-body start option.
		/// Otherwise the cursor is reset and the base options are tried.
		/// </summary>
		protected override Miberia.AnsiSql.AST.ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIdxSelectBodyStartOptions_1 = 0;
			Miberia.Sybase.Sql.Ast.SyFirstClause first_1 = null;
			Miberia.Sybase.Sql.Ast.SyFirstClause first = null;
			if (s.MλAlloc(ref c)) {
				rootIdxSelectBodyStartOptions_1 = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> f = c.c.CreateFragment();
				first_1 = this.FirstClause(in f);
				if (FailOps.MλIsFail(first_1)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					first = first_1;
					c.c.SyncParent();
					return first;
				}
			}
			c.c.Reset(rootIdxSelectBodyStartOptions_1);
			return base.SelectBodyStartOptions(s);
		}

		/// <summary>
		/// Forward steps try each part in order. Retry steps run after a failure and walk the
		/// optional parts backwards from size to UNSIGNED. Done has no case of its own and is
		/// handled by the switch's default branch, which builds the node.
		/// </summary>
		private enum SimpleDataTypeStep {
			Schema,
			LeftBracket,
			TypeAlias,
			Size,
			RetrySize,
			RetryRightBracket,
			RetryLeftBracket,
			RetrySchema,
			RetryUnsigned,
			Done
		}
		}
}
