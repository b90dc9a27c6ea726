/*
 * Adds table options to the inherited CREATE TABLE grammar: a comment, partition columns, skew,
 * row format, location, table properties and storage clauses, plus a cluster clause with an
 * optional sort list and a required bucket tail. Each rule gets a cursor over its input fragment
 * and matches tokens one at a time, reporting each one through MλMatched or MλFailed. Every
 * sub-rule call is wrapped in Save, then Rollback on failure or Sync and Commit on success. A rule
 * that succeeds calls SyncParent and builds its node through a Create method. A rule that fails
 * calls Reset with its recorded root index, then returns null or hands the fragment to the base
 * parser.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using System.Collections.Generic;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Miberia.Hv.Sql.Parser
{
	public partial class HvParser : SqlParser
	{
		/// <summary>
		/// Ordered choice over seven alternatives, each run on a fresh cursor over s. The first
		/// that does not fail is returned, so Comment is tried before PartitionedBy, and so on down
		/// to Stored. Only when all seven fail does the base grammar see s, and enableRecovery is
		/// used only in that call.
		/// </summary>
		protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int failRootIndex = 0;
			// When MλAlloc returns false this alternative is skipped, and the next one is tried
			// after the Reset below.
			if (s.MλAlloc(ref c))
			{
				// The recorded root index is what Reset uses to undo this attempt before the
				// cursor is reused.
				failRootIndex = c.c.RootIndex;
				// The mark set by Save lets Rollback return here if the sub-rule fails; the
				// sub-rule reads from a child fragment created at this mark.
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlCommentClause comment = Comment(in fragment);
				if (MatcherOps.MλIsFail(comment))
				{
					c.c.Rollback();
				}
				else
				{
					// This success sequence (Sync, Commit, SyncParent, then return) is the same in
					// every rule of this file.
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return comment;
				}
			}
			// Clears whatever the failed Comment attempt consumed, so PartitionedBy starts from
			// the same place.
			c.c.Reset(failRootIndex);
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				HvPartitionedBy partitionedBy = PartitionedBy(in fragment);
				if (MatcherOps.MλIsFail(partitionedBy))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return partitionedBy;
				}
			}
			c.c.Reset(failRootIndex);
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				HvSkewedBy skewedBy = SkewedBy(in fragment);
				if (MatcherOps.MλIsFail(skewedBy))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return skewedBy;
				}
			}
			c.c.Reset(failRootIndex);
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				HvRowFormat rowFormat = RowFormat(in fragment);
				if (MatcherOps.MλIsFail(rowFormat))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return rowFormat;
				}
			}
			c.c.Reset(failRootIndex);
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				HvLocation location = Location(in fragment);
				if (MatcherOps.MλIsFail(location))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return location;
				}
			}
			c.c.Reset(failRootIndex);
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				HvTableProperties tableProperties = TableProperties(in fragment);
				if (MatcherOps.MλIsFail(tableProperties))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return tableProperties;
				}
			}
			c.c.Reset(failRootIndex);
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				HvStored stored = Stored(in fragment);
				if (MatcherOps.MλIsFail(stored))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return stored;
				}
			}
			c.c.Reset(failRootIndex);
			// None of the seven options matched, so the inherited options are tried on s.
			return base.CreateTableOptions(in s, enableRecovery);
		}
		/// <summary>
		/// Matches PARTITIONED BY followed by a parenthesized, comma-separated list of full column
		/// definitions, for example PARTITIONED BY (dt STRING, hr INT). Any mismatch falls through
		/// to Reset and null, which callers test with MλIsFail.
		/// </summary>
		protected virtual HvPartitionedBy PartitionedBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int failRootIndex = 0;
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				// If MoveNext returns false there is no token left, and the rule fails without
				// reporting a token.
				if (c.c.MoveNext())
				{
					// A null token is handled like a wrong token: it is reported through MλFailed
					// and the rule fails.
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._PARTITIONED, this, default(RObjectType)))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						Token partitionedToken = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._BY, this, default(RObjectType)))
							{
								this.MλFailed(c.c.Value);
							}
							else
							{
								this.MλMatched(c.c.Value);
								Token byToken = c.c.Value;
								if (c.c.MoveNext())
								{
									if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
									{
										this.MλFailed(c.c.Value);
									}
									else
									{
										this.MλMatched(c.c.Value);
										Token leftParen = c.c.Value;
										c.c.Save();
										Fragment<Token> fragment = c.c.CreateFragment();
										IList<SqlColumnDefinition> columns = null;
										IList<Token> commas = null;
										// Seq requires at least one column definition, with no
										// practical upper limit, and fills columns and commas by
										// reference; an empty list makes the clause fail.
										if (NullableMatcherOps.MλIsFail(base.Seq<SqlColumnDefinition, HvParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlColumnDefinition, HvParser>((parser, part) => parser.ColumnDefinition(in part, false)), SqlTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
										{
											c.c.Rollback();
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											if (c.c.MoveNext())
											{
												if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
												{
													this.MλFailed(c.c.Value);
												}
												else
												{
													this.MλMatched(c.c.Value);
													Token rightParen = c.c.Value;
													c.c.SyncParent();
													// The node receives every matched token, including
													// the parentheses and commas, alongside the parsed
													// columns.
													return CreatePartitionedBy(partitionedToken, byToken, leftParen, columns, commas, rightParen);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(failRootIndex);
			return null;
		}
		/// <summary>
		/// Matches a cluster start, BY, a parenthesized expression list, an optional SortedBy, and
		/// then INTO, a literal and BUCKETS. If the bucket tail cannot be matched on either pass,
		/// everything is reset and base.ClusterBy parses s. A cluster clause without a bucket count
		/// is therefore left to the inherited grammar.
		/// </summary>
		protected override SqlClusterBy ClusterBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Limits the bucket loop to two passes: one as parsed, and one with the sorted clause
			// dropped.
			bool retriedWithoutSortedBy = false;
			int failRootIndex = 0;
			SqlClusterStart clusterStart = null;
			Token byToken = null;
			Token leftParen = null;
			IList<SqlExpr> expressions = null;
			IList<Token> commas = null;
			Token rightParen = null;
			HvSortedBy sortedBy = null;
			Token intoToken = null;
			SqlLiteral bucketCount = null;
			Token bucketsToken = null;
			// tryBuckets becomes true only after the closing parenthesis matches. Otherwise the
			// loop is skipped and the base rule is used.
			bool tryBuckets = false;
			// attemptBuckets tells the loop whether to look for INTO on this pass. It stays false
			// on the first pass when SortedBy failed, so that pass goes straight to the retry.
			bool attemptBuckets = false;
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlClusterStart parsedClusterStart = ClusterStart(in fragment);
				if (MatcherOps.MλIsFail(parsedClusterStart))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					clusterStart = parsedClusterStart;
					if (c.c.MoveNext())
					{
						if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._BY, this, default(RObjectType)))
						{
							this.MλFailed(c.c.Value);
						}
						else
						{
							this.MλMatched(c.c.Value);
							byToken = c.c.Value;
							if (c.c.MoveNext())
							{
								if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
								{
									this.MλFailed(c.c.Value);
								}
								else
								{
									this.MλMatched(c.c.Value);
									leftParen = c.c.Value;
									c.c.Save();
									fragment = c.c.CreateFragment();
									// At least one expression is required between the parentheses;
									// an empty list fails the Seq and the whole rule.
									if (NullableMatcherOps.MλIsFail(base.Seq<SqlExpr, HvParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, HvParser>((parser, part) => parser.Expression(in part)), SqlTokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										if (c.c.MoveNext())
										{
											if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
											{
												this.MλFailed(c.c.Value);
											}
											else
											{
												this.MλMatched(c.c.Value);
												rightParen = c.c.Value;
												// Two marks are pushed here. The inner mark is used
												// up by the Rollback or Commit around SortedBy. The
												// outer mark stays so that Restore can rewind to
												// just after the closing parenthesis.
												c.c.Save();
												c.c.Save();
												fragment = c.c.CreateFragment();
												HvSortedBy parsedSortedBy = SortedBy(in fragment);
												tryBuckets = true;
												if (MatcherOps.MλIsFail(parsedSortedBy))
												{
													c.c.Rollback();
												}
												else
												{
													c.c.Sync();
													c.c.Commit();
													sortedBy = parsedSortedBy;
													attemptBuckets = true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			else
			{
				// Allocation failed, so the loop is skipped and the base grammar gets the
				// original fragment.
				tryBuckets = false;
			}
			if (tryBuckets)
			{
				while (true)
				{
					// When attemptBuckets is false or no token remains, matching is skipped and
					// control goes to the retry check below.
					if (attemptBuckets && c.c.MoveNext())
					{
						if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._INTO, this, default(RObjectType)))
						{
							this.MλFailed(c.c.Value);
						}
						else
						{
							this.MλMatched(c.c.Value);
							intoToken = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
							// The bucket count is whatever Literal accepts; in INTO 32 BUCKETS,
							// for example, bucketCount holds the literal 32.
							SqlLiteral literal = Literal(in fragment);
							if (MatcherOps.MλIsFail(literal))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								bucketCount = literal;
								if (c.c.MoveNext())
								{
									if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._BUCKETS, this, default(RObjectType)))
									{
										this.MλFailed(c.c.Value);
									}
									else
									{
										this.MλMatched(c.c.Value);
										bucketsToken = c.c.Value;
										c.c.SyncParent();
										// Success returns from inside the loop, so reaching the
										// retry check below means this pass failed.
										return CreateClusteredBy(clusterStart, byToken, leftParen, expressions, commas, rightParen, sortedBy, intoToken, bucketCount, bucketsToken);
									}
								}
							}
						}
					}
					// On the second failure, Rollback drops the outer mark kept for the retry, and
					// the loop ends so that the base grammar is tried.
					if (retriedWithoutSortedBy)
					{
						c.c.Rollback();
						break;
					}
					retriedWithoutSortedBy = true;
					// Rewinds to just after the closing parenthesis and expects INTO right there.
					// If SORTED BY had failed, the first pass matched nothing and this pass tries
					// INTO at that point. If SORTED BY had matched but the tail failed, this pass
					// looks for INTO where SORTED began.
					c.c.Restore();
					sortedBy = null;
					attemptBuckets = true;
				}
			}
			// Reached when the cluster start or a required token fails, or when both passes fail;
			// the base rule starts again from s.
			c.c.Reset(failRootIndex);
			return base.ClusterBy(in s);
		}
		/// <summary>
		/// Matches SORTED BY followed by a parenthesized, comma-separated list of items read by
		/// IndexColumnItem. It resets and returns null on any mismatch, and ClusterBy treats that
		/// null as a missing sort clause.
		/// </summary>
		protected virtual HvSortedBy SortedBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int failRootIndex = 0;
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SORTED, this, default(RObjectType)))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						Token sortedToken = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._BY, this, default(RObjectType)))
							{
								this.MλFailed(c.c.Value);
							}
							else
							{
								this.MλMatched(c.c.Value);
								Token byToken = c.c.Value;
								if (c.c.MoveNext())
								{
									if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType)))
									{
										this.MλFailed(c.c.Value);
									}
									else
									{
										this.MλMatched(c.c.Value);
										Token leftParen = c.c.Value;
										c.c.Save();
										Fragment<Token> fragment = c.c.CreateFragment();
										IList<SqlColumnNameElement> columns = null;
										IList<Token> commas = null;
										// At least one item is required; an empty list between the
										// parentheses makes the whole clause fail.
										if (NullableMatcherOps.MλIsFail(base.Seq<SqlColumnNameElement, HvParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlColumnNameElement, HvParser>((parser, part) => parser.IndexColumnItem(in part)), SqlTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
										{
											c.c.Rollback();
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											if (c.c.MoveNext())
											{
												if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType)))
												{
													this.MλFailed(c.c.Value);
												}
												else
												{
													this.MλMatched(c.c.Value);
													Token rightParen = c.c.Value;
													c.c.SyncParent();
													return CreateSortedBy(sortedToken, byToken, leftParen, columns, commas, rightParen);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(failRootIndex);
			return null;
		}
		/// <summary>
		/// Matches SKEWED BY, a column name list, ON, and a comma-separated expression list,
		/// followed by an optional Stored clause. Once the ON values match, the clause succeeds
		/// whether or not Stored does, and stored stays null when it is absent. Because
		/// CreateTableOptions tries SkewedBy before Stored, a storage clause right after the skew
		/// values becomes part of this node.
		/// </summary>
		protected virtual HvSkewedBy SkewedBy(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int failRootIndex = 0;
			Token skewedToken = null;
			Token byToken = null;
			SqlColumnNameList columns = null;
			Token onToken = null;
			IList<SqlExpr> values = null;
			IList<Token> commas = null;
			HvStored stored = null;
			if (s.MλAlloc(ref c))
			{
				failRootIndex = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._SKEWED, this, default(RObjectType)))
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						skewedToken = c.c.Value;
						if (c.c.MoveNext())
						{
							if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._BY, this, default(RObjectType)))
							{
								this.MλFailed(c.c.Value);
							}
							else
							{
								this.MλMatched(c.c.Value);
								byToken = c.c.Value;
								c.c.Save();
								Fragment<Token> fragment = c.c.CreateFragment();
								SqlColumnNameList parsedColumns = ColumnNameList(in fragment);
								if (MatcherOps.MλIsFail(parsedColumns))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									columns = parsedColumns;
									if (c.c.MoveNext())
									{
										if (c.c.Value is null || !c.c.Value.MλMatch(SqlTokens._ON, this, default(RObjectType)))
										{
											this.MλFailed(c.c.Value);
										}
										else
										{
											this.MλMatched(c.c.Value);
											onToken = c.c.Value;
											c.c.Save();
											fragment = c.c.CreateFragment();
											// The values after ON need at least one expression;
											// with none, the whole skew clause fails.
											if (NullableMatcherOps.MλIsFail(base.Seq<SqlExpr, HvParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, HvParser>((parser, part) => parser.Expression(in part)), SqlTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
											{
												c.c.Rollback();
											}
											else
											{
												c.c.Sync();
												c.c.Commit();
												// As in ClusterBy, two marks are pushed. When Stored
												// fails, Rollback drops the inner mark and Restore
												// returns to the outer one. The tokens Stored tried
												// are given back, and the clause ends after the ON
												// values.
												c.c.Save();
												c.c.Save();
												fragment = c.c.CreateFragment();
												HvStored parsedStored = Stored(in fragment);
												if (MatcherOps.MλIsFail(parsedStored))
												{
													c.c.Rollback();
													c.c.Restore();
												}
												else
												{
													c.c.Sync();
													c.c.Commit();
													stored = parsedStored;
												}
												// This is the only exit that succeeds; it runs
												// whether or not Stored matched.
												c.c.SyncParent();
												return CreateSkewedBy(skewedToken, byToken, columns, onToken, values, commas, stored);
											}
										}
									}
								}
							}
						}
					}
				}
				// Allocation succeeded but a required token or sub-rule failed, so the cursor is
				// reset and null signals the failure.
				c.c.Reset(failRootIndex);
				return null;
			}
			// This path is reached only when allocation fails. No clause is matched.
			c.c.Reset(failRootIndex);
			return null;
		}
	}
}
