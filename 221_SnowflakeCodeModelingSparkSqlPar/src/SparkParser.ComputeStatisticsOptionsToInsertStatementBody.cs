/*
 * Adds Spark-specific parser rules for ANALYZE TABLE ... COMPUTE STATISTICS, for extra CREATE
 * TABLE options and content sources (clone, USING, LOCATION, a concatenated identifier), and for
 * INSERT OVERWRITE ... TABLE. Each rule allocates a cursor over the incoming token fragment and
 * records its root index as the start. It matches keyword tokens with MoveNext and MλMatch, and
 * gives sub-rules a fragment created at the current position. Every sub-rule call is bracketed by
 * Save, then either Rollback on failure or Sync and Commit on success. A successful rule calls
 * SyncParent and then builds its node through a Create method; a failed one resets to its start
 * and returns default, which callers detect with MλIsFail, while the two overrides fall back to
 * the base SQL parser. Optional pieces rely on a one-bit retry flag that restores a saved position
 * and tries again without the piece.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Snowflake.CodeModeling.Spark.Sql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : SqlParser
	{
        /// <summary>
        /// Parses the optional clause after COMPUTE STATISTICS by delegating to NoscanForClause,
        /// whose result is a two-way choice. The options node is built only when that sub-rule
        /// succeeds and one of the two alternatives holds a value; otherwise the cursor goes back
        /// to the start and default is returned.
        /// </summary>
        protected SparkComputeStatisticsOptions ComputeStatisticsOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int start = 0;
			Choice<SparkKeyword, SparkForClause> parsedForClause = default;
			Choice<SparkKeyword, SparkForClause> forClause = default;
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					{
						Fragment<Token> fragment = c.c.CreateFragment();
						parsedForClause = NoscanForClause( fragment);
						if(parsedForClause.MλIsFail())
							c.c.Rollback();
						else
						{
							c.c.Sync();
							c.c.Commit();
							// A Choice that is not a failure but has neither side set still counts
							// as no match here, so an empty result falls through to the reset
							// below rather than producing an options node.
							forClause = parsedForClause; if(forClause.Value1 is not null || forClause.Value2 is not null) goto L0;
						}
					}
				}
			}
			c.c.Reset(start);goto L1;
			L0:
			c.c.SyncParent();
			return
				this.CreateComputeStatisticsOptions( forClause);
			L1:
			return default(SparkComputeStatisticsOptions);
		}
		/// <summary>
		/// Parses COMPUTE followed by STATISTICS and then optional options from
		/// ComputeStatisticsOptions. A missing or mismatched keyword fails the rule; missing
		/// options do not.
		/// </summary>
		protected virtual SparkComputeStatistics ComputeStatistics(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint retryFlags = 0;
			int start = 0;
			Token computeToken = default;
			Token statisticsToken = default;
			SparkComputeStatisticsOptions parsedOptions = default;
			SparkComputeStatisticsOptions options = default;
			SparkComputeStatisticsOptions savedOptions = options;
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (!c.c.MoveNext())
					goto L0;
				if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMPUTE, this, new RObjectType()))
				{
					this.MλFailed(c.c.Value);
					goto L0;
				}
				this.MλMatched(c.c.Value);
				computeToken = c.c.Value;
				if (!c.c.MoveNext())
					goto L0;
				if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STATISTICS, this, new RObjectType()))
				{
					this.MλFailed(c.c.Value);
					goto L0;
				}
				this.MλMatched(c.c.Value);
				statisticsToken = c.c.Value;
				// Marks the position right after STATISTICS. The retry path below restores it when
				// the options fail, so any tokens consumed during that attempt are given back.
				c.c.Save();
				retryFlags &= ~(uint)(1);
				savedOptions = options;
				{ c.c.Save();
					{
						Fragment<Token> fragment = c.c.CreateFragment();
						parsedOptions = ComputeStatisticsOptions( fragment);
						if(parsedOptions.MλIsFail())
							c.c.Rollback();
						else
						{
							c.c.Sync();
							c.c.Commit();
							options = parsedOptions; goto L1;
						}
					}
				}
			}
			// Reached when the options did not parse. The first pass sets the retry bit, restores
			// the position after STATISTICS and succeeds with options reset to their saved
			// default. For example, COMPUTE STATISTICS followed by something that is not an
			// options clause still yields a node with empty options.
			if ((retryFlags & 1) == 0) {
				retryFlags |= 1;
				c.c.Restore();
				options = savedOptions;
				goto L1;
			}
			c.c.Rollback();
			L0:
			c.c.Reset(start);goto L2;
			L1:
			c.c.SyncParent();
			return
				this.CreateComputeStatistics( computeToken, statisticsToken, options);
			L2:
			return default(SparkComputeStatistics);
		}
		/// <summary>
		/// Parses ANALYZE TABLE, a table name, an optional partition clause and a required COMPUTE
		/// STATISTICS part. A failure of either keyword or of the name resets to the start and
		/// returns default.
		/// </summary>
		protected virtual SparkAnalyzeTable AnalyzeTable(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint retryFlags = 0;
			int start = 0;
			Token analyzeToken = default;
			Token tableToken = default;
			SqlName parsedName = default;
			SqlName tableName = default;
			SparkPartitionClause parsedPartition = default;
			SparkPartitionClause partition = default;
			SparkComputeStatistics parsedStatistics = default;
			SparkComputeStatistics statistics = default;
			SparkPartitionClause savedPartition = partition;
			Fragment<Token> fragment;
			var parser = this;
			
			if (!s.MλAlloc(ref c))
				goto L1;
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto L2;
			if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ANALYZE, this, new RObjectType()))
			{
				this.MλFailed(c.c.Value);
				goto L2;
			}
			this.MλMatched(c.c.Value);
			analyzeToken = c.c.Value;
			if (!c.c.MoveNext())
				goto L2;
			if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, new RObjectType()))
			{
				this.MλFailed(c.c.Value);
				goto L2;
			}
			this.MλMatched(c.c.Value);
			tableToken = c.c.Value;
			c.c.Save();
			fragment = c.c.CreateFragment();
			parsedName = parser.Name( fragment);
			if(parsedName.MλIsFail())
			{
				c.c.Rollback();
				goto L2;
			}
			c.c.Sync();
			c.c.Commit();
			tableName = parsedName;
			// Marks the position after the table name; the retry path restores it so the
			// statistics part can be parsed again without a partition.
			c.c.Save();
			retryFlags &= ~(uint)(1);
			savedPartition = partition;
			c.c.Save();
			fragment = c.c.CreateFragment();
			parsedPartition = parser.PartitionClause( fragment);
			// With no partition clause, control jumps to the retry path. That path restores the
			// position after the name and goes straight to the statistics part, with partition
			// left at its default.
			if(parsedPartition.MλIsFail())
			{
				c.c.Rollback();
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
			partition = parsedPartition;
			L0:
			c.c.Save();
			fragment = c.c.CreateFragment();
			// Reached with or without a partition. If the statistics fail after a partition was
			// parsed, control falls to the retry path, which drops the partition and tries the
			// statistics once more from just after the name.
			parsedStatistics = parser.ComputeStatistics( fragment);
			if(parsedStatistics.MλIsFail())
				c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				statistics = parsedStatistics; goto L3;
			}
			L1:
			if ((retryFlags & 1) == 0) {
				retryFlags |= 1;
				c.c.Restore();
				partition = savedPartition;
				goto L0;
			}
			c.c.Rollback();
			L2:
			c.c.Reset(start);goto L4;
			L3:
			c.c.SyncParent();
			return
				this.CreateAnalyzeTable( analyzeToken, tableToken, tableName, partition, statistics);
			L4:
			return default(SparkAnalyzeTable);
		}
		/// <summary>
		/// Tries CREATE TABLE options in a fixed order, allocating the cursor again for each
		/// alternative: an AS subquery clause, a USING clause, a LOCATION clause, then a
		/// concatenated-identifier token. The first one that succeeds is returned. If none does,
		/// the base parser handles the fragment; enableRecovery is used only by that fallback.
		/// </summary>
		protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			SqlAsSubqueryClause parsedSubquery = default(SqlAsSubqueryClause);
			SqlAsSubqueryClause subquery = default(SqlAsSubqueryClause);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					var parser = this;
					{
						Fragment<Token> fragment = c.c.CreateFragment();
						parsedSubquery = parser.AsSubqueryClause( fragment);
					}
					if(parsedSubquery.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						subquery = parsedSubquery; goto L0;
					}
				}
			}
			c.c.Reset(start);goto L1;
			L0:
			c.c.SyncParent();
			// The subquery clause is wrapped in a table-contents-source option, while the USING
			// and LOCATION results below are returned as they are.
			return
				this.CreateTableContentsSourceOption( subquery);
			L1:;
			SparkUsing parsedUsing = default(SparkUsing);
			SparkUsing usingName = default(SparkUsing);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					parsedUsing = UsingName( fragment);
					if(parsedUsing.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						usingName = parsedUsing; goto L2;
					}
				}
			}
			c.c.Reset(start);goto L3;
			L2:
			c.c.SyncParent();
			return usingName;
			L3:;
			SparkLocation parsedLocation = default(SparkLocation);
			SparkLocation location = default(SparkLocation);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					parsedLocation = Location( fragment);
					if(parsedLocation.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						location = parsedLocation; goto L4;
					}
				}
			}
			c.c.Reset(start);goto L5;
			L4:
			c.c.SyncParent();
			return location;
			L5:;
			Token concatToken = default(Token);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// A single CONCATIDENT token is enough for this alternative. A mismatch is
					// reported through MλFailed, and the cursor is reset before falling back to
					// the base rule.
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._CONCATIDENT, this, new RObjectType()))
					{
						this.MλMatched(c.c.Value);
						concatToken = c.c.Value; goto L6;
					}
					else this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(start);goto L7;
			L6:
			c.c.SyncParent();
			return
				this.CreateConcatStat( concatToken);
			// Reached only after all four Spark alternatives have failed. Each failure reset the
			// cursor to the start index it recorded.
			L7:
			return base.CreateTableOptions(s, enableRecovery);
		}
		/// <summary>
		/// Follows the same ordered-alternative scheme as CreateTableOptions, except that the first
		/// alternative is a clone clause instead of an AS subquery. USING, LOCATION and the
		/// concatenated identifier follow, and the base rule comes last.
		/// </summary>
		protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			SparkTableCloneClause parsedClone = default(SparkTableCloneClause);
			SparkTableCloneClause cloneClause = default(SparkTableCloneClause);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					parsedClone = CloneClause( fragment);
					if(parsedClone.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						cloneClause = parsedClone; goto L0;
					}
				}
			}
			c.c.Reset(start);goto L1;
			L0:
			c.c.SyncParent();
			return cloneClause;
			L1:;
			SparkUsing parsedUsing = default(SparkUsing);
			SparkUsing usingName = default(SparkUsing);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					parsedUsing = UsingName( fragment);
					if(parsedUsing.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						usingName = parsedUsing; goto L2;
					}
				}
			}
			c.c.Reset(start);goto L3;
			L2:
			c.c.SyncParent();
			return usingName;
			L3:;
			SparkLocation parsedLocation = default(SparkLocation);
			SparkLocation location = default(SparkLocation);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				{ c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					parsedLocation = Location( fragment);
					if(parsedLocation.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						location = parsedLocation; goto L4;
					}
				}
			}
			c.c.Reset(start);goto L5;
			L4:
			c.c.SyncParent();
			return location;
			L5:;
			Token concatToken = default(Token);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._CONCATIDENT, this, new RObjectType()))
					{
						this.MλMatched(c.c.Value);
						concatToken = c.c.Value; goto L6;
					}
					else this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(start);goto L7;
			L6:
			c.c.SyncParent();
			return
				this.CreateConcatStat( concatToken);
			// Fallback once clone, USING, LOCATION and the concatenated identifier have all
			// failed.
			L7:
			return base.TableContentsSource(s);
		}
		/// <summary>
		/// Parses LOCATION followed by a literal expression that becomes the path.
		/// </summary>
		protected SparkLocation Location(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int start = 0;
			Token locationToken = default;
			SqlExpr parsedExpression = default;
			SqlLiteralExpr path = default;
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LOCATION, this, new RObjectType()))
					{
						this.MλMatched(c.c.Value);
						locationToken = c.c.Value;
						{ c.c.Save();
							var parser = this;
							SqlLiteralExpr literal;
							{ Fragment<Token> fragment = c.c.CreateFragment();
								parsedExpression = parser.LiteralExpression( fragment);
							}
							if(parsedExpression.MλIsFail())
								c.c.Rollback();
							else
							{
								c.c.Sync();
								c.c.Commit();
								// LiteralExpression returns a general SqlExpr, and only a
								// SqlLiteralExpr is accepted. If the cast yields null, control
								// falls through to the reset below and the rule fails even though
								// the sub-rule committed.
								literal = (parsedExpression as SqlLiteralExpr);if(literal is not null) {
									path = literal; goto L0; }
							}
						}
					}
					else this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(start);goto L1;
			L0:
			c.c.SyncParent();
			return
				this.CreateLocation( locationToken, path);
			L1:
			return default(SparkLocation);
		}
		/// <summary>
		/// Reads one token and accepts it as DEEP or, on the single retry, as SHALLOW, then
		/// converts the matched token with ToShallowDeepKeyword.
		/// </summary>
		protected SparkShallowDeepKeyword ShallowDeepKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint retryFlags = 0;
			int start = 0;
			Token keyword = default;
			
			if (!s.MλAlloc(ref c))
				goto L3;
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto L2;
			c.c.Save();
			retryFlags &= ~(uint)(1);
			if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._DEEP, this, new RObjectType()))
			{
				this.MλMatched(c.c.Value);
			}
			else
			{
				this.MλFailed(c.c.Value);
				goto L1;
			}
			L0:
			keyword = c.c.Value;
			goto L4;
			L1:
			if ((retryFlags & 1) == 0) {
				retryFlags |= 1;
				// The retry does not advance the cursor, so SHALLOW is tested against the same
				// token that failed to match DEEP. If neither matches, the Save is rolled back and
				// the rule returns default.
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._SHALLOW, this, new RObjectType()))
				{
					this.MλMatched(c.c.Value);
					goto L0;
				}
				else this.MλFailed(c.c.Value);
			}
			c.c.Rollback();
			L2:
			c.c.Reset(start);goto L5;
			L3:
			c.c.Restore();
			goto L1;
			L4:
			c.c.SyncParent();
			return
				this.ToShallowDeepKeyword( keyword);
			L5:
			return default(SparkShallowDeepKeyword);
		}
		/// <summary>
		/// Parses an optional DEEP or SHALLOW keyword, then CLONE and a source name.
		/// </summary>
		protected SparkTableCloneClause CloneClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint retryFlags = 0;
			int start = 0;
			SparkShallowDeepKeyword parsedKeyword = default;
			SparkShallowDeepKeyword keyword = default;
			Token cloneToken = default;
			SqlName parsedName = default;
			SqlName sourceName = default;
			SparkShallowDeepKeyword savedKeyword = keyword;
			Fragment<Token> fragment;
			var parser = this;
			
			if (!s.MλAlloc(ref c))
				goto L1;
			start = c.c.RootIndex;
			// This outer Save marks the position the retry path restores: the fragment start,
			// before any keyword.
			c.c.Save();
			retryFlags &= ~(uint)(1);
			savedKeyword = keyword;
			c.c.Save();
			fragment = c.c.CreateFragment();
			parsedKeyword = ShallowDeepKeyword( fragment);
			if(parsedKeyword.MλIsFail())
			{
				c.c.Rollback();
				// With no keyword, the retry path restores the start and tries CLONE there, with
				// keyword left at its default.
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
			keyword = parsedKeyword;
			L0:
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CLONE, this, new RObjectType()))
				{
					this.MλMatched(c.c.Value);
					cloneToken = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					parsedName = parser.Name( fragment);
					if(parsedName.MλIsFail())
						c.c.Rollback();
					else
					{
						c.c.Sync();
						c.c.Commit();
						sourceName = parsedName; goto L2;
					}
				}
				else this.MλFailed(c.c.Value);
			}
			// This path also runs once when CLONE or the name fails after a keyword was read,
			// retrying from before the keyword with keyword cleared. For DEEP CLONE with no name,
			// the retry tests DEEP against CLONE and fails, so the second failure rolls back and
			// returns default.
			L1:
			if ((retryFlags & 1) == 0) {
				retryFlags |= 1;
				c.c.Restore();
				keyword = savedKeyword;
				goto L0;
			}
			c.c.Rollback();
			c.c.Reset(start);goto L3;
			L2:
			c.c.SyncParent();
			return
				this.CreateCloneClause( keyword, cloneToken, sourceName);
			L3:
			return default(SparkTableCloneClause);
		}
		/// <summary>
		/// Parses OVERWRITE, a name, TABLE and a second name. Any mismatch in that sequence resets
		/// the cursor and hands the fragment to the base insert-body rule.
		/// </summary>
		protected override SqlInsertStatementBody InsertStatementBody(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int start = 0;
			Token overwriteToken = default(Token);
			SqlName parsedFirstName = default(SqlName);
			SqlName firstName = default(SqlName);
			Token tableToken = default(Token);
			SqlName parsedTableName = default(SqlName);
			SqlName tableName = default(SqlName);
			
			if (s.MλAlloc(ref c))
			{
				start = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OVERWRITE, this, new RObjectType()))
					{
						this.MλMatched(c.c.Value);
						overwriteToken = c.c.Value;
						{ c.c.Save();
							var parser = this;
							{ Fragment<Token> fragment = c.c.CreateFragment();
								parsedFirstName = parser.Name( fragment);
							}
							if(parsedFirstName.MλIsFail())
								c.c.Rollback();
							else
							{
								c.c.Sync();
								c.c.Commit();
								firstName = parsedFirstName;
								if(c.c.MoveNext())
								{
									if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, new RObjectType()))
									{
										this.MλMatched(c.c.Value);
										tableToken = c.c.Value;
										{ c.c.Save();
											{ Fragment<Token> fragment = c.c.CreateFragment();
												parsedTableName = parser.Name( fragment);
											}
											if(parsedTableName.MλIsFail())
												c.c.Rollback();
											else
											{
												c.c.Sync();
												c.c.Commit();
												tableName = parsedTableName; goto L0;
											}
										}
									}
									else this.MλFailed(c.c.Value);
								}
							}
						}
					}
					else this.MλFailed(c.c.Value);
				}
			}
			c.c.Reset(start);goto L1;
			L0:
			c.c.SyncParent();
			return
				this.CreateInsertStatementBody( overwriteToken, firstName, tableToken, tableName);
			// Also taken when the first token is not OVERWRITE, so ordinary insert bodies reach
			// the base parser.
			L1:
			return base.InsertStatementBody(s);
		}
    }
}
