/*
 * Parses a set of Spark SQL grammar rules for the Spark parser, and overrides several ANSI rules
 * so that Spark-specific forms are tried before the inherited ones. Every rule follows one cursor
 * protocol. It allocates a cursor over its token fragment and records RootIndex. Single keywords
 * are matched with MoveNext and MλMatch, and sub-rules run on child fragments bracketed by Save,
 * then Rollback on failure or Sync and Commit on success. A completed rule calls SyncParent and
 * builds its node through a Create or To helper. A failed rule calls Reset(rootIndex) and returns
 * null, or for overrides hands the same fragment to the base rule.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ps = Miberia.AnsiSql.Parser.SqlParser;
using ast = Snowflake.CodeModeling.Spark.Sql.AST;
using sql = Miberia.AnsiSql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
	public partial class SparkParser : ps
	{
		/// <summary>
		/// Matches the two-token sequence DROP followed by the MASK token; any other first or
		/// second token makes the rule fail without consuming input.
		/// </summary>
		protected virtual ast.SparkMaskDrop MaskDrop(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			// RootIndex is captured right after allocation so every failure path below can rewind
			// the cursor to where this rule began.
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// A null token value counts as a mismatch, so MλMatch is only called on a real
					// token.
					bool dropMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DROP, this, default(RObjectType));
					if (!dropMatched)
					{
						// The mismatch is recorded through MλFailed, and control falls through to
						// the reset at the end of the method.
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						Token dropToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							bool maskMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MASK, this, default(RObjectType));
							if (!maskMatched)
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								Token maskToken = cursor.c.Value;
								// SyncParent runs only after both keywords matched, the same final
								// step every successful rule in this file takes before returning
								// its node.
								cursor.c.SyncParent();
								return CreateMaskDrop(dropToken, maskToken);
							}
						}
					}
				}
			}
			// Every failure path converges here: the cursor goes back to the rule's start and null
			// tells the caller nothing matched.
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Parses a SET or DROP keyword, via SetDropKeyword, followed by a NOT NULL clause, and
		/// fails as a whole if either part is missing.
		/// </summary>
		protected virtual ast.SparkSetDropNotNull SetDropNotNull(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Each sub-rule is bracketed by a Save: on failure Rollback discards whatever the
				// child consumed, and on success Sync adopts the child's position and Commit drops
				// the savepoint.
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				ast.SparkSetDropKeyword keyword = this.SetDropKeyword(in fragment);
				if (FailOps.MλIsFail(keyword))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// A fresh savepoint is taken after the committed keyword, so a failing NOT
					// NULL clause rolls back only its own tokens.
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					sql.SqlNotNullClause notNullClause = this.NotNullClause(in fragment);
					if (FailOps.MλIsFail(notNullClause))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateSetDropNotNull(keyword, notNullClause);
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Parses a SET or UNSET keyword, the TAGS token and an argument list, in that order,
		/// building one tags node from all three.
		/// </summary>
		protected virtual ast.SparkSetUnsetTags SetUnsetTags(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				sql.SqlSetUnsetKeyword keyword = this.SetUnsetKeyword(in fragment);
				if (FailOps.MλIsFail(keyword))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// TAGS is a plain token, so it is matched by advancing the cursor directly
					// rather than through a child fragment.
					if (cursor.c.MoveNext())
					{
						bool tagsMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TAGS, this, default(RObjectType));
						if (!tagsMatched)
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							Token tagsToken = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							// The argument list gets its own savepoint, taken after TAGS matched,
							// so a failed list rolls back only the tokens it consumed.
							sql.SqlArgumentList arguments = this.ArgumentList(in fragment);
							if (FailOps.MλIsFail(arguments))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateSetUnsetTags(keyword, tagsToken, arguments);
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Tries three Spark column options in order, a position identifier, a COMMENT clause and a
		/// mask clause, and returns the first that matches; only when all three fail are the
		/// inherited ANSI options tried.
		/// </summary>
		protected override sql.ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				ast.SparkPositionIdentifier position = this.PositionIdentifier(in fragment);
				if (FailOps.MλIsFail(position))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return position;
				}
			}
			// Resetting before reallocating from the same fragment makes each alternative start
			// from the rule's first token, not from where the previous attempt stopped.
			cursor.c.Reset(rootIndex);
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				sql.SqlCommentClause comment = this.Comment(in fragment);
				if (FailOps.MλIsFail(comment))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return comment;
				}
			}
			cursor.c.Reset(rootIndex);
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				ast.SparkMaskClause mask = this.MaskClause(in fragment);
				if (FailOps.MλIsFail(mask))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return mask;
				}
			}
			cursor.c.Reset(rootIndex);
			// Because the Spark alternatives run first, a Spark form that matches always wins over
			// any base option for the same input.
			return base.ColumnDefinitionOption(in s);
		}
		/// <summary>
		/// Parses ADD, a column keyword, a parenthesised comma-separated list of column elements
		/// and the closing parenthesis; any mismatch hands the whole fragment to the inherited
		/// rule.
		/// </summary>
		protected override sql.SqlAddTableElement AddTableElementDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool addMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ADD, this, default(RObjectType));
					if (!addMatched)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						Token addToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						sql.SqlColumnKeyword columnKeyword = base.ColumnKeyword(in fragment);
						if (FailOps.MλIsFail(columnKeyword))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							if (cursor.c.MoveNext())
							{
								bool leftParenMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType));
								if (!leftParenMatched)
								{
									this.MλFailed(cursor.c.Value);
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									Token leftParen = cursor.c.Value;
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									IList<sql.SqlAddColumnElement> columns = null;
									IList<Token> commas = null;
									// Seq fills columns and commas through its ref arguments, with
									// AddColumnElement parsing each element; 1 and int.MaxValue
									// are passed as the element-count bounds, so an empty list
									// between the parentheses fails. For example, two elements
									// separated by one comma yield two entries in columns and one
									// in commas.
									if (NullableFailOps.MλIsFail<bool>(base.Seq<sql.SqlAddColumnElement, SparkParser>(this, in fragment, (SparkParser parser, Fragment<Token> elementFragment) => parser.AddColumnElement(in elementFragment), AnsiTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										if (cursor.c.MoveNext())
										{
											bool rightParenMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType));
											if (!rightParenMatched)
											{
												this.MλFailed(cursor.c.Value);
											}
											else
											{
												this.MλMatched(cursor.c.Value);
												Token rightParen = cursor.c.Value;
												cursor.c.SyncParent();
												return CreateAddTableElementDefinition(addToken, columnKeyword, leftParen, columns, commas, rightParen);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			// Any failure past ADD still falls back to the base rule, which receives the original
			// fragment, not the partly consumed one.
			return base.AddTableElementDefinition(in s);
		}
		/// <summary>
		/// Parses an optional parameter mode, a name, a type and an optional DEFAULT clause. It
		/// makes at most two passes: the first includes the mode, and the second, if needed, parses
		/// without it.
		/// </summary>
		protected override sql.SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			sql.SqlBaseParameterMode mode = null;
			sql.SqlName name = null;
			sql.SqlDataType type = null;
			sql.SqlDefaultClause defaultClause = null;
			Fragment<Token> fragment;
			if (!s.MλAlloc(out cursor))
			{
				cursor.c.Restore();
				cursor.c.SyncParent();
				return CreateParameterDeclarationValue(mode, name, type, defaultClause);
			}
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			// Once set, modeSkipped makes the second pass start directly at the name.
			bool modeSkipped = false;
			while (true)
			{
				bool parsed = true;
				if (!modeSkipped)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					sql.SqlBaseParameterMode parsedMode = this.ParameterMode(in fragment);
					if (FailOps.MλIsFail(parsedMode))
					{
						cursor.c.Rollback();
						parsed = false;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						mode = parsedMode;
					}
				}
				// Name and type are attempted only if the mode pass succeeded or was skipped; a
				// failure in either marks the pass as failed.
				if (parsed)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					sql.SqlName parsedName = this.Name(in fragment);
					if (FailOps.MλIsFail(parsedName))
					{
						cursor.c.Rollback();
						parsed = false;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						name = parsedName;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						sql.SqlDataType parsedType = this.Type(in fragment);
						if (FailOps.MλIsFail(parsedType))
						{
							cursor.c.Rollback();
							parsed = false;
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							type = parsedType;
						}
					}
				}
				if (parsed)
				{
					// Two savepoints: the inner one is undone by Rollback if DEFAULT fails, and
					// Restore then returns to the outer one, leaving the declaration complete
					// without a default.
					cursor.c.Save();
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					sql.SqlDefaultClause parsedDefault = this.DefaultClause(in fragment);
					if (FailOps.MλIsFail(parsedDefault))
					{
						cursor.c.Rollback();
						cursor.c.Restore();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						defaultClause = parsedDefault;
					}
					cursor.c.SyncParent();
					return CreateParameterDeclarationValue(mode, name, type, defaultClause);
				}
				// For example, with the tokens x INT, the first pass fails because no mode parses;
				// the second pass restores the outer savepoint and parses x as the name and INT as
				// the type.
				if (modeSkipped)
				{
					break;
				}
				modeSkipped = true;
				cursor.c.Restore();
				// Clearing mode stops a mode parsed in the failed first pass from leaking into the
				// second pass's result.
				mode = null;
			}
			// Reached only after both passes failed; the outer savepoint is discarded and the
			// cursor rewound to the rule's start.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Parses an OVERWRITE or INTO keyword, an optional TABLE token, an insertion target, an
		/// optional partition clause and the values part. It backtracks through the optional pieces
		/// with nested retry loops.
		/// </summary>
		protected override sql.SqlInsertIntoBody InsertIntoBody(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token insertToken = null;
			Token tableToken = null;
			sql.SqlInsertionTarget target = null;
			ast.SparkPartitionClause partition = null;
			Fragment<Token> fragment;
			bool allocated = s.MλAlloc(out cursor);
			bool keywordMatched = true;
			if (allocated)
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
				// OVERWRITE is tested first on the current token; if it fails, the outer loop
				// later tests INTO against that same token.
				keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OVERWRITE, this, default(RObjectType));
				if (keywordMatched)
				{
					this.MλMatched(cursor.c.Value);
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			bool resumeAtValues = !allocated;
			bool intoTried = false;
			while (true)
			{
				if (keywordMatched)
				{
					bool tableSkipped = false;
					bool tableReady = true;
					if (!resumeAtValues)
					{
						insertToken = cursor.c.Value;
						cursor.c.Save();
						if (!cursor.c.MoveNext())
						{
							tableSkipped = true;
						}
						else
						{
							tableReady = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType));
							if (tableReady)
							{
								this.MλMatched(cursor.c.Value);
								tableToken = cursor.c.Value;
							}
							else
							{
								this.MλFailed(cursor.c.Value);
							}
						}
					}
					// The first pass includes TABLE; if the rest fails, the pass restores to
					// before TABLE and retries with tableToken null. For example, with INTO t
					// followed by values, TABLE fails on t, the retry parses t as the target, the
					// partition fails and is skipped, and then the values parse.
					while (true)
					{
						if (tableReady)
						{
							bool targetParsed = resumeAtValues;
							bool partitionSkipped = resumeAtValues;
							if (resumeAtValues)
							{
								cursor.c.Restore();
								partition = null;
								resumeAtValues = false;
							}
							else
							{
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								sql.SqlInsertionTarget parsedTarget = this.InsertionTarget(in fragment);
								if (FailOps.MλIsFail(parsedTarget))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									target = parsedTarget;
									targetParsed = true;
									// The outer savepoint marks the point before the optional
									// partition, so the values loop can retry from there without
									// it.
									cursor.c.Save();
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									ast.SparkPartitionClause parsedPartition = this.PartitionClause(in fragment);
									if (FailOps.MλIsFail(parsedPartition))
									{
										cursor.c.Rollback();
										partitionSkipped = true;
										cursor.c.Restore();
										partition = null;
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										partition = parsedPartition;
									}
								}
							}
							if (targetParsed)
							{
								while (true)
								{
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									sql.SqlInsertIntoValues values = this.InsertIntoValues(in fragment);
									if (!FailOps.MλIsFail(values))
									{
										cursor.c.Sync();
										cursor.c.Commit();
										cursor.c.SyncParent();
										return CreateInsertIntoBody(insertToken, tableToken, target, partition, values);
									}
									cursor.c.Rollback();
									// After the values fail both with and without a partition,
									// this TABLE variant is abandoned.
									if (partitionSkipped)
									{
										cursor.c.Rollback();
										break;
									}
									partitionSkipped = true;
									cursor.c.Restore();
									partition = null;
								}
							}
						}
						// With both the TABLE and no-TABLE variants exhausted, control leaves to
						// try the next keyword or to fail.
						if (tableSkipped)
						{
							cursor.c.Rollback();
							cursor.c.Restore();
							break;
						}
						cursor.c.Restore();
						tableSkipped = true;
						tableToken = null;
						tableReady = true;
					}
				}
				// INTO is tried at most once, after the OVERWRITE pass; a second arrival here ends
				// the rule with a reset.
				if (intoTried)
				{
					break;
				}
				intoTried = true;
				keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INTO, this, default(RObjectType));
				if (!keywordMatched)
				{
					this.MλFailed(cursor.c.Value);
					break;
				}
				this.MλMatched(cursor.c.Value);
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Tries a Spark COMMENT clause first, and otherwise delegates to the inherited
		/// characteristics with the same enableRecovery flag.
		/// </summary>
		protected override sql.ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s, bool enableRecovery)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				sql.SqlCommentClause comment = this.Comment(in fragment);
				if (FailOps.MλIsFail(comment))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return comment;
				}
			}
			cursor.c.Reset(rootIndex);
			return base.RoutineCharacteristics(in s, enableRecovery);
		}

		/// <summary>
		/// Matches either DATABASE or SCHEMA as a single token, and either word produces the same
		/// keyword node.
		/// </summary>
		protected virtual ast.SparkDatabaseSchemaKeyword DatabaseSchemaKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool matched = false;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DATABASE, this, default(RObjectType));
				if (matched)
				{
					this.MλMatched(cursor.c.Value);
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			else
			{
				cursor.c.Restore();
			}
			if (!matched)
			{
				// SCHEMA is checked against the same token that failed DATABASE, with no further
				// MoveNext, so the two words are alternatives for one position.
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._SCHEMA, this, default(RObjectType));
				if (matched)
				{
					this.MλMatched(cursor.c.Value);
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			if (matched)
			{
				Token keyword = cursor.c.Value;
				cursor.c.SyncParent();
				return ToDatabaseSchemaKeyword(keyword);
			}
			// The savepoint taken before the first keyword test is discarded before rewinding.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Matches the DBPROPERTIES token followed by an argument list, and builds a properties
		/// node that keeps both the keyword token and the arguments.
		/// </summary>
		protected ast.SparkDatabaseProperties DatabaseProperties(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(out cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool propertiesMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DBPROPERTIES, this, default(RObjectType));
					if (!propertiesMatched)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						Token propertiesToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						sql.SqlArgumentList arguments = this.ArgumentList(in fragment);
						if (FailOps.MλIsFail(arguments))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return CreateDatabaseProperties(propertiesToken, arguments);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
