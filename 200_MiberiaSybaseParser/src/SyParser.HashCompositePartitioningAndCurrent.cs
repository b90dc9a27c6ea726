/*
 * Parses Sybase-specific grammar pieces: range partition bounds, hash and composite partitioning
 * schemes, column definition options for dbspace, uniqueness and partition lists, partition
 * elements, and CURRENT-keyword expressions. Each method allocates a cursor over the incoming
 * fragment, remembers its root index as start, and tries its alternatives in order. A call to a
 * sub-rule is bracketed by Save and CreateFragment, then undone with Rollback on failure or kept
 * with Sync and Commit on success. A successful match calls SyncParent and builds its node through
 * a Create factory, while a failed one calls Reset(start) and returns null. The two overrides try
 * the Sybase alternatives first and fall back to the base parser only when none match.
 */
using System.Collections.Generic;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;

using Miberia.AnsiSql.AST;
using Miberia.Transact.Parser;
using Miberia.Sybase.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using RefFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Sybase.Parser {

	public partial class SyParser: TSqlParser {
		/// <summary>
		/// Ordered choice between the MAX keyword and a general expression. A lone MAX token is
		/// wrapped by CreateSingleNameExpr, while input such as 100 or a + 1 goes through
		/// Expression; null means neither matched.
		/// </summary>
		protected virtual SqlExpr RangePartitionConstant(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//MAX | Expression()
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			// Holds the cursor's root index so every failure path can rewind with Reset(start); it
			// stays 0 if the allocation fails.
			int start = 0;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool isMax = c.c.Value is not null &&
						c.c.Value.MλMatch(AnsiTokens._MAX, this, default(
							Zenletia.Matchine.Runtime.Matcher
							.RObjectType));
					if (isMax) {
						MλMatched(c.c.Value);
						Zenletia.Parsers.Coco.Token max = c.c.Value;
						c.c.SyncParent();
						return CreateSingleNameExpr(max);
					}
					// The token is reported as a mismatch before control drops to the expression
					// alternative.
					MλFailed(c.c.Value);
				}
			}
			// Rewinds to where the MAX test began, so Expression starts on the same first token.
			c.c.Reset(start);
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				// The save point lets a failed Expression be undone with Rollback; on success Sync
				// and Commit keep the tokens consumed by the child fragment.
				c.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> fragment =
					c.c.CreateFragment();
				SqlExpr expression = this.Expression(in fragment);
				if (RefFail.MλIsFail(expression)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return expression;
				}
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Matches HASH, an opening parenthesis, a comma-separated name list and a closing
		/// parenthesis, and keeps each token so CreateHashPartitioningScheme can rebuild the exact
		/// text.
		/// </summary>
		protected virtual SyHashPartitioningScheme HashPartitioningScheme(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//HASH '(' Name (',' Name)+ ')'
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			Zenletia.Parsers.Coco.Token hash = null;
			Zenletia.Parsers.Coco.Token open = null;
			IList<SqlName> names = null;
			IList<Zenletia.Parsers.Coco.Token> commas = null;
			Zenletia.Parsers.Coco.Token close = null;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool isHash = c.c.Value is not null &&
						c.c.Value.MλMatch(AnsiTokens._HASH, this, default(
							Zenletia.Matchine.Runtime.Matcher
							.RObjectType));
					if (!isHash) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						hash = c.c.Value;
						if (c.c.MoveNext()) {
							bool isOpen = c.c.Value is not null &&
								c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(
									Zenletia.Matchine.Runtime.Matcher
									.RObjectType));
							if (!isOpen) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								open = c.c.Value;
								c.c.Save();
								Fragment<Zenletia.Parsers.Coco.Token> fragment =
									c.c.CreateFragment();
								// Seq is given a minimum of 1 and a maximum of int.MaxValue, so
								// HASH(a) gives one name and HASH(a, b) gives two names with one
								// comma, while HASH() fails.
								if (NullableFail.MλIsFail(base.Seq<SqlName,
									SyParser>(this, ref fragment,
									new SequenceElementParser<SqlName,
									SyParser>((p, s2) => p.Name(s2)),
									AnsiTokens._COMMA, ref names, ref commas,
									false, 1, int.MaxValue))) {
									// A failed name list discards the save point before rewinding
									// and returns null at once, instead of falling through to the
									// common exit below.
									c.c.Rollback();
									c.c.Reset(start);
									return null;
								}
								c.c.Sync();
								c.c.Commit();
								if (c.c.MoveNext()) {
									bool isClose = c.c.Value is not null &&
										c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(
											Zenletia.Matchine.Runtime.Matcher
											.RObjectType));
									if (!isClose) {
										MλFailed(c.c.Value);
									} else {
										MλMatched(c.c.Value);
										close = c.c.Value;
										c.c.SyncParent();
										return CreateHashPartitioningScheme(hash,
											open, names, commas, close);
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// A required hash scheme followed by an optional SUBPARTITION BY range scheme; the tail
		/// fields stay null when it is absent.
		/// </summary>
		protected virtual ISyPartitionSpecification CompositePartitioningScheme(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//HashPartitioningScheme() (SUBPARTITION BY RangePartitioningScheme())?
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			SyHashPartitioningScheme hash = null;
			Zenletia.Parsers.Coco.Token subpartition = null;
			Zenletia.Parsers.Coco.Token by = null;
			SyRangePartitioningScheme range = null;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> fragment =
					c.c.CreateFragment();
				SyHashPartitioningScheme parsedHash =
					this.HashPartitioningScheme(in fragment);
				// Without a hash scheme the whole composite fails, and the optional tail is never
				// tried.
				if (RefFail.MλIsFail(parsedHash)) {
					c.c.Rollback();
					c.c.Reset(start);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				hash = parsedHash;
				// This second save point sits just after the hash scheme, so a partly matched tail
				// can be undone without losing the hash.
				c.c.Save();
				if (c.c.MoveNext()) {
					bool optionalMatched = false;
					bool isSubpartition = c.c.Value is not null &&
						c.c.Value.MλMatch(Tokens._SUBPARTITION, this, default(
							Zenletia.Matchine.Runtime.Matcher
							.RObjectType));
					if (!isSubpartition) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						subpartition = c.c.Value;
						if (c.c.MoveNext()) {
							bool isBy = c.c.Value is not null &&
								c.c.Value.MλMatch(AnsiTokens._BY, this, default(
									Zenletia.Matchine.Runtime.Matcher
									.RObjectType));
							if (!isBy) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								by = c.c.Value;
								c.c.Save();
								fragment = c.c.CreateFragment();
								SyRangePartitioningScheme parsedRange =
									this.RangePartitioningScheme(in fragment);
								if (RefFail.MλIsFail(parsedRange)) {
									c.c.Rollback();
								} else {
									c.c.Sync();
									c.c.Commit();
									range = parsedRange;
									optionalMatched = true;
								}
							}
						}
					}
					// Restore returns to the post-hash save point and the captured tail tokens are
					// cleared. For example, HASH(a) SUBPARTITION followed by anything other than
					// BY still yields a composite holding only the hash scheme.
					if (!optionalMatched) {
						// Optional part matched empty
						c.c.Restore();
						subpartition = null;
						by = null;
						range = null;
					}
				}
				// Also reached when no token follows the hash scheme; in that case the tail is
				// still null and the composite holds only the hash.
				c.c.SyncParent();
				return CreateCompositePartitioningScheme(hash,
					subpartition, by, range);
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Ordered choice among InDbSpace, IQUniqueConstraint and PartitionSubpartition. The first
		/// one that matches is returned, and each failure rewinds to start before the next is
		/// tried.
		/// </summary>
		protected override ISqlColumnDefinitionOption ColumnDefinitionOption(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//InDbSpace() | IQUniqueConstraint() | PartitionSubpartition()
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			Fragment<Zenletia.Parsers.Coco.Token> fragment;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SyInDbSpace inDbSpace = this.InDbSpace(in fragment);
				if (RefFail.MλIsFail(inDbSpace)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return inDbSpace;
				}
			}
			c.c.Reset(start);
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SyIqUniqueConstraint uniqueConstraint =
					this.IQUniqueConstraint(in fragment);
				if (RefFail.MλIsFail(uniqueConstraint)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return uniqueConstraint;
				}
			}
			c.c.Reset(start);
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SyPartitionSubpartitionOption partitionOption =
					this.PartitionSubpartition(in fragment);
				if (RefFail.MλIsFail(partitionOption)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return partitionOption;
				}
			}
			c.c.Reset(start);
			// Only after all three Sybase options have failed and been rewound is the inherited
			// column option grammar tried on the same input.
			return base.ColumnDefinitionOption(in s);
		}

		/// <summary>
		/// Matches PARTITION or SUBPARTITION followed by a parenthesized, comma-separated list of
		/// at least one partition element. A single loop body serves both keywords.
		/// </summary>
		protected virtual SyPartitionSubpartitionOption PartitionSubpartition(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//(PARTITION | SUBPARTITION) '(' PartitionElement (',' PartitionElement)* ')'
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			Zenletia.Parsers.Coco.Token keyword = null;
			Zenletia.Parsers.Coco.Token open = null;
			IList<SyPartitionElement> elements = null;
			IList<Zenletia.Parsers.Coco.Token> commas = null;
			Zenletia.Parsers.Coco.Token close = null;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				if (c.c.MoveNext()) {
					// Marks the keyword token so that a failed first pass can be rewound to it.
					c.c.Save();
					// Limits the loop to two passes: the first tests PARTITION and the second
					// tests SUBPARTITION.
					bool subpartitionTried = false;
					bool keywordMatched = c.c.Value is not null &&
						c.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(
							Zenletia.Matchine.Runtime.Matcher
							.RObjectType));
					while (true) {
						if (keywordMatched) {
							MλMatched(c.c.Value);
							keyword = c.c.Value;
							if (c.c.MoveNext()) {
								bool isOpen = c.c.Value is not null &&
									c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(
										Zenletia.Matchine.Runtime.Matcher
										.RObjectType));
								if (!isOpen) {
									MλFailed(c.c.Value);
								} else {
									MλMatched(c.c.Value);
									open = c.c.Value;
									c.c.Save();
									Fragment<Zenletia.Parsers.Coco.Token> fragment =
										c.c.CreateFragment();
									// A minimum of one element keeps empty parentheses from matching.
									// Here a failed sequence does not return at once: control
									// falls through to the Restore and the SUBPARTITION pass.
									if (NullableFail.MλIsFail(base.Seq<
										SyPartitionElement, SyParser>(this,
										ref fragment, new SequenceElementParser<
										SyPartitionElement, SyParser>((p, s2) =>
										p.PartitionElement(s2)),
										AnsiTokens._COMMA, ref elements, ref commas,
										false, 1, int.MaxValue))) {
										c.c.Rollback();
									} else {
										c.c.Sync();
										c.c.Commit();
										if (c.c.MoveNext()) {
											bool isClose = c.c.Value is not null &&
												c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(
													Zenletia.Matchine.Runtime.Matcher
													.RObjectType));
											if (!isClose) {
												MλFailed(c.c.Value);
											} else {
												MλMatched(c.c.Value);
												close = c.c.Value;
												c.c.SyncParent();
												return CreatePartitionSubpartition(
													keyword, open, elements, commas,
													close);
											}
										}
									}
								}
							}
							// Rewinds to the keyword token saved before the loop, so the
							// SUBPARTITION test examines the same token that the PARTITION pass
							// started from.
							c.c.Restore();
						} else {
							MλFailed(c.c.Value);
						}
						if (subpartitionTried)
							break;
						subpartitionTried = true;
						// On the second pass the same token is tested against SUBPARTITION. A
						// token that matched PARTITION but whose list failed will fail this test,
						// which ends the loop.
						keywordMatched = c.c.Value is not null &&
							c.c.Value.MλMatch(Tokens._SUBPARTITION, this, default(
								Zenletia.Matchine.Runtime.Matcher
								.RObjectType));
					}
					// Drops the save point taken before the loop once neither keyword has led to a
					// complete match.
					c.c.Rollback();
				}
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Both parts are required: a name followed by an InDbSpace clause. If either fails, the
		/// cursor is rewound to start and null is returned.
		/// </summary>
		protected virtual SyPartitionElement PartitionElement(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//Name InDbSpace()
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> fragment =
					c.c.CreateFragment();
				SqlName name = this.Name(in fragment);
				if (RefFail.MλIsFail(name)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					// A new save point is taken for InDbSpace, so its failure rolls back only its
					// own attempt before the final rewind.
					c.c.Save();
					fragment = c.c.CreateFragment();
					SyInDbSpace inDbSpace = this.InDbSpace(in fragment);
					if (RefFail.MλIsFail(inDbSpace)) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						c.c.SyncParent();
						return CreatePartitionElement(name, inDbSpace);
					}
				}
			}
			c.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Tries CurrentTimestamp, Current, CurrentRemoteUser and LastUser in that order, and the
		/// first success wins. Each failure is rewound to start, and the inherited primary
		/// expression grammar is used only when all four fail.
		/// </summary>
		protected override SqlExpr ValueExpressionPrimary(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//CurrentTimestamp() | Current() | CurrentRemoteUser() | LastUser()
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			Fragment<Zenletia.Parsers.Coco.Token> fragment;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlExpr currentTimestamp = this.CurrentTimestamp(in fragment);
				if (RefFail.MλIsFail(currentTimestamp)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return currentTimestamp;
				}
			}
			c.c.Reset(start);
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlExpr current = this.Current(in fragment);
				if (RefFail.MλIsFail(current)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return current;
				}
			}
			c.c.Reset(start);
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlExpr currentRemoteUser = this.CurrentRemoteUser(in fragment);
				if (RefFail.MλIsFail(currentRemoteUser)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return currentRemoteUser;
				}
			}
			c.c.Reset(start);
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				SqlExpr lastUser = this.LastUser(in fragment);
				if (RefFail.MλIsFail(lastUser)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return lastUser;
				}
			}
			c.c.Reset(start);
			return base.ValueExpressionPrimary(in s);
		}

		/// <summary>
		/// Matches CURRENT followed by exactly one of DATABASE, DATE, PUBLISHER, TIME or USER. Both
		/// tokens are passed to CreateCurrent.
		/// </summary>
		protected virtual SqlExpr Current(
			in Fragment<Zenletia.Parsers.Coco.Token> s) {
			//CURRENT (DATABASE | DATE | PUBLISHER | TIME | USER)
			var c = default(CursorForFragment<
				Zenletia.Parsers.Coco.Token>);
			int start = 0;
			if (s.MλAlloc(ref c)) {
				start = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool isCurrent = c.c.Value is not null &&
						c.c.Value.MλMatch(AnsiTokens._CURRENT, this, default(
							Zenletia.Matchine.Runtime.Matcher
							.RObjectType));
					if (!isCurrent) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						Zenletia.Parsers.Coco.Token current = c.c.Value;
						if (c.c.MoveNext()) {
							// Every alternative below tests this same token without advancing the
							// cursor, so the order of the tests only decides which mismatches are
							// reported through MλFailed.
							c.c.Save();
							bool matched = c.c.Value is not null &&
								c.c.Value.MλMatch(AnsiTokens._DATABASE, this, default(
									Zenletia.Matchine.Runtime.Matcher
									.RObjectType));
							if (!matched) {
								MλFailed(c.c.Value);
								// Each failed test is reported before the next keyword is tried on
								// the same token.
								matched = c.c.Value is not null &&
									c.c.Value.MλMatch(AnsiTokens._DATE, this, default(
										Zenletia.Matchine.Runtime.Matcher
										.RObjectType));
							}
							if (!matched) {
								MλFailed(c.c.Value);
								// PUBLISHER and SUBPARTITION are matched against the unqualified
								// Tokens class rather than AnsiTokens.
								matched = c.c.Value is not null &&
									c.c.Value.MλMatch(Tokens._PUBLISHER, this, default(
										Zenletia.Matchine.Runtime.Matcher
										.RObjectType));
							}
							if (!matched) {
								MλFailed(c.c.Value);
								matched = c.c.Value is not null &&
									c.c.Value.MλMatch(AnsiTokens._TIME, this, default(
										Zenletia.Matchine.Runtime.Matcher
										.RObjectType));
							}
							if (!matched) {
								MλFailed(c.c.Value);
								matched = c.c.Value is not null &&
									c.c.Value.MλMatch(AnsiTokens._USER, this, default(
										Zenletia.Matchine.Runtime.Matcher
										.RObjectType));
							}
							// For CURRENT DATE, the DATABASE test fails and is reported, DATE
							// matches, and kind holds the DATE token.
							if (matched) {
								MλMatched(c.c.Value);
								Zenletia.Parsers.Coco.Token kind = c.c.Value;
								c.c.SyncParent();
								return CreateCurrent(current, kind);
							}
							MλFailed(c.c.Value);
							// None of the five keywords followed CURRENT, so the save point is
							// rolled back before the rewind to start.
							c.c.Rollback();
						}
					}
				}
			}
			c.c.Reset(start);
			return null;
		}
	}
}
