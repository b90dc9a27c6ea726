/*
 * Parses clauses for prefix compression, in-memory storage and range partitions from a token
 * fragment by recursive descent. Each rule opens its own cursor on the fragment it is given and
 * records the start index. It passes sub-fragments to nested rules and checks their results with
 * MλIsFail before Sync and Commit adopt the consumed tokens. Optional parts are tried after a save
 * point; on failure the cursor is restored, the saved binding is put back, and a bit in λmask
 * marks that the skip path was taken. A rule that cannot match resets to its start index and
 * returns default, while a match calls SyncParent and builds its node through a Create method or
 * constructor; defining TRACE keeps calls conditional on that symbol compiled.
 */
#define TRACE
#pragma warning disable 612, 618
#nullable enable
namespace Miberia.Ora.Parser {
	using System;
	
	using System.Collections.Generic;
	
	using Zenletia.Parsers.Coco;
	
	using Zenletia.Matchine.Runtime;
	
	using Zenletia.Matchine.Runtime.Matcher;
	
	using Zenletia.Matchine.Runtime.Collections;
	
	using Zenletia.Matchine.Runtime.FailTest;
	
	using Zenletia.Common.AST;
	
	using Miberia.AnsiSql.Parser;
	
	using Zenletia.Common.Tools.Parser;
	
	
	public partial class OraParser: SqlParser {
		
		#pragma warning disable 162
		/// <summary>
		/// Matches NOCOMPRESS alone, or COMPRESS with an optional integer level, and returns
		/// default if neither keyword starts the fragment.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraPrefixCompression  PrefixCompression(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			uint λmask = 0;
			int λi = 0;
			Token? compress = default;
			Token? compressClause = default;
			// levelSaved holds the binding to put back if the optional level is abandoned.
			Token? level = default, levelSaved = level;
			alt_1:
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != default && c.c.Value.MλMatch(Tokens._NOCOMPRESS, this)) {
					} else {
						MλFailed(c.c.Value!);
						goto alt_2;
					}
					MλMatched(c.c.Value!);
					compress = c.c.Value;
					c.c.SyncParent();
					// NOCOMPRESS wins at once and consumes just that one token.
					return CreatePrefixCompressionNoCompress(compress);
				}
			}
			// Reset rewinds to the rule's start, so the COMPRESS alternative sees the same first
			// token that NOCOMPRESS just failed on.
			alt_2:
			c.c.Reset(λi);
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				if (!c.c.MoveNext()) {
					goto alt_3;
				}
				if (c.c.Value != default && c.c.Value.MλMatch(Tokens._COMPRESS, this)) {
				} else {
					MλFailed(c.c.Value!);
					goto alt_3;
				}
				MλMatched(c.c.Value!);
				compressClause = c.c.Value;
				// This save point sits just after COMPRESS and is where the cursor goes back to
				// when no level follows.
				c.c.Save();
				// Bit 0 of λmask (UInt32.MaxValue >> 31 equals 1) records that the optional level
				// was skipped, so running out of tokens after COMPRESS still gives a COMPRESS node
				// with no level.
				if (!c.c.MoveNext()) {
					λmask |= UInt32.MaxValue >> 31;
					goto L;
				}
				// UInt32.MaxValue - 1 clears bit 0, marking the optional level as not yet skipped.
				λmask &= UInt32.MaxValue - 1;
				levelSaved = level;
				if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this)) {
					MλMatched(c.c.Value);
					level = c.c.Value;
					goto L;
				}
				MλFailed(c.c.Value!);
			}
			// A token that is not an integer lands here with bit 0 clear: the cursor goes back to
			// just after COMPRESS and level reverts to null, so for COMPRESS followed by a name,
			// only COMPRESS is consumed.
			if ((λmask & UInt32.MaxValue >> 31) == 0) {
				c.c.Restore();
				λmask |= UInt32.MaxValue >> 31;
				level = levelSaved;
				goto L;
			}
			c.c.Rollback();
			alt_3:
			c.c.Reset(λi);
			return default;
			L:
			c.c.SyncParent();
			return CreatePrefixCompressionCompress(compressClause, level);
		}
		#pragma warning restore 162
		#pragma warning disable 162
		/// <summary>
		/// Tries the NoInmemory rule first; otherwise it requires InmemoryAttributes followed by an
		/// optional InmemoryText, and both are passed to CreateInmemoryClauseChild.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraInmemoryClause  InmemoryClause(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			uint λmask = 0;
			int λi = 0;
			Miberia.Ora.Sql.Ast.OraNoInmemory? noInmemory = default;
			Miberia.Ora.Sql.Ast.OraInmemoryAttributes? inmemoryAttribs = default;
			Miberia.Ora.Sql.Ast.OraInmemoryAttributes? inmemoryAttribs_1 = default;
			Miberia.Ora.Sql.Ast.OraInmemoryText? inmemoryText = default;
			Miberia.Ora.Sql.Ast.OraInmemoryText? inmemoryText_1 = default, inmemoryTextSaved = inmemoryText_1;
			alt_1:
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				// Nested rules get a fragment that starts at the current position; Sync then
				// Commit adopt the tokens they consumed, while Rollback drops the save point.
				c.c.Save();
				noInmemory = NoInmemory(c.c.CreateFragment());
				if (noInmemory!.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return new Miberia.Ora.Sql.Ast.OraInmemoryClause(noInmemory);
				}
			}
			alt_2:
			c.c.Reset(λi);
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				c.c.Save();
				inmemoryAttribs = InmemoryAttributes(c.c.CreateFragment());
				if (inmemoryAttribs!.MλIsFail()) {
					c.c.Rollback();
					goto alt_3;
				}
				c.c.Sync();
				c.c.Commit();
				inmemoryAttribs_1 = inmemoryAttribs;
				c.c.Save();
				// Clears bit 0 before trying the optional InmemoryText, so its failure path below
				// can skip it once.
				λmask &= UInt32.MaxValue - 1;
				inmemoryTextSaved = inmemoryText_1;
				c.c.Save();
				inmemoryText = InmemoryText(c.c.CreateFragment());
				if (inmemoryText!.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					inmemoryText_1 = inmemoryText;
					goto L;
				}
			}
			// Reached when InmemoryText fails: the cursor returns to the save point after the
			// attributes and the text binding falls back to null, so attributes alone still form a
			// clause.
			if ((λmask & UInt32.MaxValue >> 31) == 0) {
				λmask |= UInt32.MaxValue >> 31;
				c.c.Restore();
				inmemoryText_1 = inmemoryTextSaved;
				goto L;
			}
			c.c.Rollback();
			alt_3:
			c.c.Reset(λi);
			return default;
			L:
			c.c.SyncParent();
			return new Miberia.Ora.Sql.Ast.OraInmemoryClause(CreateInmemoryClauseChild(inmemoryAttribs_1, inmemoryText_1));
		}
		#pragma warning restore 162
		#pragma warning disable 162
		/// <summary>
		/// Both alternatives start with TEXT. The first needs a sequence of name USING name items
		/// and the second a plain NameList, so text whose first item is not a full USING item falls
		/// through to NameList after the cursor is reset.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraInmemoryText  InmemoryText(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int λi = 0;
			Token? text = default;
			Miberia.Ora.Sql.Ast.OraColumnNameUsingSequence? nameList = default;
			Miberia.Ora.Sql.Ast.OraColumnNameUsingSequence? columnListWithExpressions_1 = default;
			Token? text_2 = default;
			Miberia.AnsiSql.AST.SqlNameList? nameList_2 = default, columnList_2 = default;
			Fragment<Token> fragment;
			alt_1:
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TEXT, this)) {
						MλMatched(c.c.Value);
						text = c.c.Value;
						c.c.Save();
						nameList = ColumnNameSequence(c.c.CreateFragment());
						if (nameList!.MλIsFail()) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							columnListWithExpressions_1 = nameList;
							c.c.SyncParent();
							return CreateInmemoryText(text, columnListWithExpressions_1);
						}
					} else {
						MλFailed(c.c.Value!);
					}
				}
			}
			// The reset rewinds past the TEXT token consumed by the first alternative.
			alt_2:
			c.c.Reset(λi);
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				if (c.c.MoveNext()) {
					if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TEXT, this)) {
						MλMatched(c.c.Value);
						text_2 = c.c.Value;
						c.c.Save();
						fragment = c.c.CreateFragment();
						nameList_2 = NameList(ref fragment);
						if (nameList_2!.MλIsFail()) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							columnList_2 = nameList_2;
							c.c.SyncParent();
							return CreateInmemoryText(text_2, columnList_2);
						}
					} else {
						MλFailed(c.c.Value!);
					}
				}
			}
			// Both alternatives failed.
			c.c.Reset(λi);
			return default;
		}
		#pragma warning restore 162
		#pragma warning disable 162
		/// <summary>
		/// Parses one or more name USING name items separated by commas and passes the items and
		/// commas lists to CreateColumnNameUsingSequence.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraColumnNameUsingSequence  ColumnNameSequence(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int λi = 0;
			Miberia.Ora.Sql.Ast.OraColumnNameUsingItem? item = default;
			IList<Miberia.Ora.Sql.Ast.OraColumnNameUsingItem>? items = default;
			Token? comma = default;
			Miberia.Ora.Sql.Ast.OraColumnNameUsingItem? item_1 = default;
			IList<Token>? commas = default;
			// last takes a snapshot of the list counts and the previous comma at the start of each
			// loop pass, so a failed pass can be trimmed away.
			u<int, int, Token>? last = default;
			alt_1:
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				c.c.Save();
				item = ColumnNameUsingItem(c.c.CreateFragment());
				if (item!.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					MatcherOps.AddBinding(ref items, item);
					while (true) {
						// Each pass opens a save point that the Rollback at L later undoes,
						// leaving the cursor before the token that ended the list.
						c.c.Save();
						if (!c.c.MoveNext()) {
							goto L;
						}
						// Example: after the first item and no commas, last records 0 commas, 1
						// item and a null comma.
						last = new u<int, int, Token>(commas == default ? 0 : commas.Count, items == default ? 0 : items.Count, comma);
						if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this)) {
						} else {
							MλFailed(c.c.Value!);
							break;
						}
						MλMatched(c.c.Value!);
						comma = c.c.Value;
						c.c.Save();
						item_1 = ColumnNameUsingItem(c.c.CreateFragment());
						if (item_1!.MλIsFail()) {
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						MatcherOps.AddBinding(ref items, item_1);
						// A break here leaves an item added with no matching comma, and the trim
						// below removes it.
						if (comma!.MλIsFail()) {
							break;
						}
						MatcherOps.AddBinding(ref commas, comma);
						c.c.Commit();
					}
					// For a USING b, c USING d, x the third pass fails on x, so the lists stay at
					// two items and one comma, and the rollback leaves the cursor just before the
					// second comma.
					MatcherOps.SetLength(commas, last!.commas);
					MatcherOps.SetLength(items, last!.items);
					comma = last!.comma;
					// Also reached when tokens run out after a complete item; that path skips the
					// trim because nothing was added in that pass.
					L:
					c.c.Rollback();
					goto L_1;
				}
			}
			c.c.Reset(λi);
			return default;
			L_1:
			c.c.SyncParent();
			return CreateColumnNameUsingSequence(items, commas);
		}
		#pragma warning restore 162
		#pragma warning disable 162
		/// <summary>
		/// Requires all three parts, a name, USING and a second name, so a name without USING fails
		/// the whole item and resets to the start.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraColumnNameUsingItem  ColumnNameUsingItem(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int λi = 0;
			Miberia.AnsiSql.AST.SqlName? name = default;
			Miberia.AnsiSql.AST.SqlName? name_1 = default;
			Token? usingKeyword = default;
			Miberia.AnsiSql.AST.SqlName? usingName = default, usingName_1 = default;
			Fragment<Token> fragment;
			alt_1:
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				// Name takes its fragment by ref, so the fragment is held in a local variable
				// instead of being passed straight from CreateFragment.
				name = Name(ref fragment);
				if (name!.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					name_1 = name;
					if (c.c.MoveNext()) {
						if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this)) {
							MλMatched(c.c.Value);
							usingKeyword = c.c.Value;
							c.c.Save();
							fragment = c.c.CreateFragment();
							usingName = Name(ref fragment);
							if (usingName!.MλIsFail()) {
								c.c.Rollback();
							} else {
								c.c.Sync();
								c.c.Commit();
								usingName_1 = usingName;
								goto L;
							}
						} else {
							MλFailed(c.c.Value!);
						}
					}
				}
			}
			c.c.Reset(λi);
			return default;
			L:
			c.c.SyncParent();
			return CreateColumnNameUsingItem(name_1, usingKeyword, usingName_1);
		}
		#pragma warning restore 162
		#pragma warning disable 162
		/// <summary>
		/// Parses PartitionByRange, then a parenthesised, comma-separated list of at least one
		/// partition item, then the closing parenthesis.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraRangePartitions  RangePartitions(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int λi = 0;
			Miberia.Ora.Sql.Ast.OraPartitionByRange? partitionByRange = default;
			Miberia.Ora.Sql.Ast.OraPartitionByRange? partitionByRange_1 = default;
			Token? lpar = default;
			Miberia.Ora.Sql.Ast.OraRangePartitionsItemFromSequence? item = default;
			IList<Miberia.Ora.Sql.Ast.OraRangePartitionsItemFromSequence>? items = default;
			Token? comma = default;
			Miberia.Ora.Sql.Ast.OraRangePartitionsItemFromSequence? item_1 = default;
			IList<Token>? commas = default;
			Token? rpar = default;
			u<int, int, Token>? last = default;
			alt_1:
			if (s.MλAlloc(ref c)) {
				λi = c.c.RootIndex;
				c.c.Save();
				partitionByRange = PartitionByRange(c.c.CreateFragment());
				if (partitionByRange!.MλIsFail()) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					partitionByRange_1 = partitionByRange;
					if (c.c.MoveNext()) {
						if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this)) {
							MλMatched(c.c.Value);
							lpar = c.c.Value;
							c.c.Save();
							item = RangePartitionsItemFromSequence(c.c.CreateFragment());
							if (item!.MλIsFail()) {
								c.c.Rollback();
							} else {
								c.c.Sync();
								c.c.Commit();
								MatcherOps.AddBinding(ref items, item);
								// This is the same comma loop as in ColumnNameSequence: a comma
								// not followed by a valid item is left unconsumed.
								while (true) {
									c.c.Save();
									if (!c.c.MoveNext()) {
										goto L;
									}
									last = new u<int, int, Token>(commas == default ? 0 : commas.Count, items == default ? 0 : items.Count, comma);
									if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this)) {
									} else {
										MλFailed(c.c.Value!);
										break;
									}
									MλMatched(c.c.Value!);
									comma = c.c.Value;
									c.c.Save();
									item_1 = RangePartitionsItemFromSequence(c.c.CreateFragment());
									if (item_1!.MλIsFail()) {
										c.c.Rollback();
										break;
									}
									c.c.Sync();
									c.c.Commit();
									MatcherOps.AddBinding(ref items, item_1);
									if (comma!.MλIsFail()) {
										break;
									}
									MatcherOps.AddBinding(ref commas, comma);
									c.c.Commit();
								}
								MatcherOps.SetLength(commas, last!.commas);
								MatcherOps.SetLength(items, last!.items);
								comma = last!.comma;
								// After the rollback the next token must be RPAR, so a trailing
								// comma such as (p1, ) makes the whole rule fail.
								L:
								c.c.Rollback();
								if (c.c.MoveNext()) {
									if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this)) {
										MλMatched(c.c.Value);
										rpar = c.c.Value;
										goto L_1;
									}
									MλFailed(c.c.Value!);
								}
							}
						} else {
							MλFailed(c.c.Value!);
						}
					}
				}
			}
			c.c.Reset(λi);
			return default;
			L_1:
			c.c.SyncParent();
			return CreateRangePartitions(partitionByRange_1, lpar, items, commas, rpar);
		}
		#pragma warning restore 162
		#pragma warning disable 162
		/// <summary>
		/// Parses PARTITION, an optional name, a required RangeValuesClause, and then an optional
		/// TablePartitionDescription and optional ExternalDataProps.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraRangePartitionsItemFromSequence  RangePartitionsItemFromSequence(in Fragment<Token> s) {
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			// Bit 4 of λmask guards the optional name, bit 2 the description and bit 1 the
			// external properties; a clear bit means that part's skip path has not yet been taken.
			uint λmask = 0;
			int λi = 0;
			Token? partition = default;
			Miberia.AnsiSql.AST.SqlName? name = default;
			Miberia.AnsiSql.AST.SqlName? name_1 = default, nameSaved = name_1;
			Miberia.Ora.Sql.Ast.OraRangeValuesClause? rangeValuesClause = default;
			Miberia.Ora.Sql.Ast.OraRangeValuesClause? rangeValuesClause_1 = default;
			Miberia.Ora.Sql.Ast.OraTablePartitionDescription? tablePartitionDescription = default;
			Miberia.Ora.Sql.Ast.OraTablePartitionDescription? tablePartitionDescription_1 = default, tablePartitionDescriptionSaved = tablePartitionDescription_1;
			Miberia.Ora.Sql.Ast.OraExternalDataProps? externalDataProps = default;
			Miberia.Ora.Sql.Ast.OraExternalDataProps? externalDataProps_1 = default, externalDataPropsSaved = externalDataProps_1;
			Fragment<Token> fragment;
			alt_1:
			if (!s.MλAlloc(ref c)) {
				goto alt_2;
			}
			λi = c.c.RootIndex;
			if (!c.c.MoveNext()) {
				goto alt_3;
			}
			if (c.c.Value != default && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this)) {
			} else {
				MλFailed(c.c.Value!);
				goto alt_3;
			}
			MλMatched(c.c.Value!);
			partition = c.c.Value;
			c.c.Save();
			// UInt32.MaxValue - 4 clears bit 4, so the name can be skipped once.
			λmask &= UInt32.MaxValue - 4;
			nameSaved = name_1;
			c.c.Save();
			fragment = c.c.CreateFragment();
			name = Name(ref fragment);
			if (name!.MλIsFail()) {
				c.c.Rollback();
				goto L_4;
			}
			c.c.Sync();
			c.c.Commit();
			name_1 = name;
			// L resumes after the optional name, whether the name was parsed or skipped.
			L:;
			c.c.Save();
			rangeValuesClause = RangeValuesClause(c.c.CreateFragment());
			// If the range values fail after a name was read, L_4 retries with no name from the
			// save point after PARTITION, in case the name rule took tokens the range values
			// needed; a second failure abandons the item.
			if (rangeValuesClause!.MλIsFail()) {
				c.c.Rollback();
				goto L_4;
			}
			c.c.Sync();
			c.c.Commit();
			rangeValuesClause_1 = rangeValuesClause;
			c.c.Save();
			λmask &= UInt32.MaxValue - 2;
			tablePartitionDescriptionSaved = tablePartitionDescription_1;
			c.c.Save();
			tablePartitionDescription = TablePartitionDescription(c.c.CreateFragment());
			// A failed description jumps to L_3, which restores the cursor and continues at L_1
			// without it.
			if (tablePartitionDescription!.MλIsFail()) {
				c.c.Rollback();
				goto L_3;
			}
			c.c.Sync();
			c.c.Commit();
			tablePartitionDescription_1 = tablePartitionDescription;
			L_1:;
			c.c.Save();
			λmask &= UInt32.MaxValue - 1;
			externalDataPropsSaved = externalDataProps_1;
			c.c.Save();
			externalDataProps = ExternalDataProps(c.c.CreateFragment());
			if (externalDataProps!.MλIsFail()) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				externalDataProps_1 = externalDataProps;
				goto L_2;
			}
			alt_2:;
			// Reached when ExternalDataProps fails: restores the position from before it and
			// accepts the item without it.
			if ((λmask & 1u) == 0) {
				λmask |= 1u;
				c.c.Restore();
				externalDataProps_1 = externalDataPropsSaved;
				goto L_2;
			}
			c.c.Rollback();
			L_3:;
			if ((λmask & 2u) == 0) {
				λmask |= 2u;
				c.c.Restore();
				tablePartitionDescription_1 = tablePartitionDescriptionSaved;
				goto L_1;
			}
			c.c.Rollback();
			L_4:;
			if ((λmask & 4u) == 0) {
				λmask |= 4u;
				c.c.Restore();
				name_1 = nameSaved;
				goto L;
			}
			c.c.Rollback();
			alt_3:;
			// Failure rewinds the cursor to where PARTITION was expected and returns default,
			// which RangePartitions treats as a failed item.
			c.c.Reset(λi);
			return default;
			L_2:;
			c.c.SyncParent();
			return CreateRangePartitionsItemFromSequence(partition, name_1, rangeValuesClause_1, tablePartitionDescription_1, externalDataProps_1);
		}
		#pragma warning restore 162
	}
}
