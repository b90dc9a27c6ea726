/*
 * Extends the Spark SQL parser with Databricks syntax: a Delta table reference such as `sales
 * VERSION AS OF 12`, ClusterBy and PartitionedBy view specifications, FilterClause after a
 * function, and statements closed by a semicolon. Each production uses the same cursor protocol.
 * It records the root index, calls Save, builds a child fragment and runs the sub-production. On
 * failure it calls Rollback; on success it calls Sync and Commit, then SyncParent before returning
 * a node. If an alternative fails, the cursor is Reset to the recorded index, so the next
 * alternative, often the base-class production, starts from the same place. Keyword tokens become
 * AST atoms through the shared static keyword mapper and token metadata.
 */
#nullable enable
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.Databricks.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
using System.Collections.Immutable;
using Miberia.Hv.Sql.Ast;
using Miberia.Spark.Sql.Parser;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Miberia.Databricks.Parser;

public class DbxParser : SparkParser
{
	public DbxParser (ISqlParsingErrorMessageCustomizer? parsingErrorCustomizer = null, bool isDynamicSqlContext = false)
		: base(parsingErrorCustomizer, isDynamicSqlContext)
	{
		// This runs after the base constructor and after this class's property initializers, so
		// both Databricks sets already exist when they are merged into the inherited reserved-name
		// sets.
		SetReservedFunctionNames();
	}

	/// <summary>
	/// These hold token kinds and spellings added to the inherited reserved function names. Both
	/// start empty, so the merge adds nothing unless a subclass overrides them.
	/// </summary>
	protected virtual HashSet<int> DbxReservedFunctionNames { get; set; } = [];
	protected virtual HashSet<string> DbxReservedFunctionNamesValues { get; set; } = [];

	private void SetReservedFunctionNames ()
	{
		ReservedFunctionNames.UnionWith(DbxReservedFunctionNames);
		ReservedFunctionNamesValues.UnionWith(DbxReservedFunctionNamesValues);
	}

	/// <summary>
	/// Both scanner factories return the Databricks scanner, so its literal table and start states
	/// are used whichever entry point the base parser calls.
	/// </summary>
	protected override AnsiSql.Parser.Scanner GetScanner (Buffer buffer) => new Miberia.Databricks.Parser.Scanner(buffer);

	protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner (Buffer buffer) => new Miberia.Databricks.Parser.Scanner(buffer);

	protected override DbxStat CreateLanguageStatement (ISqlStatement statement, Token semicolon) => new (statement, ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));

	/// <summary>
	/// This is reached only after VersionOrTimestampKeyword has matched _TIMESTAMP or _VERSION. For
	/// a TIMESTAMP token, the mapper lookup yields VersionOrTimestamp.Timestamp.
	/// </summary>
	protected DbxVersionOrTimestampKeyword CreateVersionOrTimestampKeyword (Token keyword) => new (keyword.val, mapper.GetKeyword<VersionOrTimestamp>(keyword, nameof(VersionOrTimestamp))!, ref CreateAtomMetadata(keyword));

	protected DbxDeltaTableReference CreateDeltaTableReference (SqlName tableName, DbxVersionOrTimestampKeyword versionOrTimestamp, Token aas, Token of, SqlExpr versionValue, IList<ISqlTableFactorOption> options) =>
		new (tableName, versionOrTimestamp, ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(of, Miberia.AnsiSql.AST.Keyword.Of), versionValue, options.ToSeq());

	/// <summary>
	/// A null token gives a null atom, so an absent optional keyword leaves its AST slot empty and
	/// does not fail.
	/// </summary>
	private DbxKeyword? ToAtom (Token? alias, Miberia.Databricks.Sql.Ast.Keyword kind)
	{
		if (alias is not null)
		{
			return new DbxKeyword(alias.val, kind, ref CreateAtomMetadata(alias));
		}

		return null;
	}

	#region Productions
	/// <summary>
	/// Parses one statement and then requires a semicolon. Semicolon receives the statement and
	/// returns the combined DbxStat. A statement with no trailing semicolon makes this production
	/// reset the cursor and return null.
	/// </summary>
	protected override ISqlStatement? LanguageStatement (in Fragment<Token> s, FollowSet follow)
	{
		var cursor = s.GetCursor();
		var anonChoiceMarker1 = cursor.RootIndex;
		cursor.Save();
		var s1 = cursor.CreateFragment();
		var statement = Statement(in s1, follow);
		if (statement.IsFail())
		{
			cursor.Rollback();
		}
		else
		{
			cursor.Sync();
			cursor.Commit();
			cursor.Save();
			var s2 = cursor.CreateFragment();
			var anonChoice1 = Semicolon(in s2, statement);
			if (anonChoice1.IsFail())
			{
				cursor.Rollback();
			}
			else
			{
				cursor.Sync();
				cursor.Commit();
				cursor.SyncParent();
				return anonChoice1;
			}
		}

		cursor.Reset(anonChoiceMarker1);
		return null;
	}

	protected override ISqlTopLevelStatement? Statement (in Fragment<Token> s, bool isNested) => base.Statement(s, isNested);

	/// <summary>
	/// The Delta table reference is tried first. If it fails, the cursor is reset and the inherited
	/// alternatives parse the same fragment s, so plain table references still reach the base
	/// parser.
	/// </summary>
	protected override SqlTableOrQueryFactorBase? TableOrQueryFactor (in Fragment<Token> s)
	{
		var cursor = s.GetCursor();
		var anonChoiceMarker2 = cursor.RootIndex;
		cursor.Save();
		var s1 = cursor.CreateFragment();
		var anonChoice2 = DeltaTableReference(in s1);
		if (anonChoice2.IsFail())
		{
			cursor.Rollback();
		}
		else
		{
			cursor.Sync();
			cursor.Commit();
			cursor.SyncParent();
			return anonChoice2;
		}

		cursor.Reset(anonChoiceMarker2);
		return base.TableOrQueryFactor(s);
	}

	/// <summary>
	/// Tries ClusterBy, then PartitionedBy, each in its own block with a fresh cursor. The first
	/// match wins, and the base view specifications are tried only when both fail.
	/// </summary>
	protected override ISqlViewSpecification? ViewSpecification (in Fragment<Token> s)
	{
		{
			var cursor = s.GetCursor();
			var clusterByMarker = cursor.RootIndex;
			cursor.Save();
			var s1 = cursor.CreateFragment();
			var clusterBy = ClusterBy(in s1);
			if (clusterBy.IsFail())
			{
				cursor.Rollback();
			}
			else
			{
				cursor.Sync();
				cursor.Commit();
				cursor.SyncParent();
				return clusterBy;
			}

			cursor.Reset(clusterByMarker);
		}

		{
			var cursor = s.GetCursor();
			var partitionedByMarker = cursor.RootIndex;
			cursor.Save();
			var s1 = cursor.CreateFragment();
			var partitionedBy = PartitionedBy(in s1);
			if (partitionedBy.IsFail())
			{
				cursor.Rollback();
			}
			else
			{
				cursor.Sync();
				cursor.Commit();
				cursor.SyncParent();
				return partitionedBy;
			}

			cursor.Reset(partitionedByMarker);
		}

		return base.ViewSpecification(s);
	}

	#endregion

	#region Productions

	/// <summary>
	/// Reads one token and accepts it if it matches _TIMESTAMP or, failing that, _VERSION. The
	/// first miss is reported through Failed before the retry, and a second miss is reported again
	/// before the rollback and reset.
	/// </summary>
	private DbxVersionOrTimestampKeyword? VersionOrTimestampKeyword (in Fragment<Token> s)
	{
		var cursor = s.GetCursor();
		var anonChoiceMarker3 = cursor.RootIndex;
		if (cursor.MoveNext())
		{
			cursor.Save();
			var matched = cursor.Value is not null && cursor.Value.MλMatch(_TIMESTAMP, this, Matcher.RObjectType.Create());
			if (!matched)
			{
				Failed(cursor.Value);
				matched = cursor.Value is not null && cursor.Value.MλMatch(_VERSION, this, Matcher.RObjectType.Create());
			}

			if (matched)
			{
				Matched(cursor.Value);
				var anonChoice3 = cursor.Value;
				cursor.SyncParent();
				return CreateVersionOrTimestampKeyword(anonChoice3!);
			}

			Failed(cursor.Value);
			cursor.Rollback();
		}

		cursor.Reset(anonChoiceMarker3);
		return null;
	}

	/// <summary>
	/// Matches Name, VersionOrTimestampKeyword, AS, OF, Expression and then the table-factor
	/// options, in that order. Any failed step, including MoveNext running out of tokens, drops to
	/// the reset at the end and returns null, so no partial node is built.
	/// </summary>
	private DbxDeltaTableReference? DeltaTableReference (in Fragment<Token> s)
	{
		var cursor = s.GetCursor();
		var seqMarker1 = cursor.RootIndex;
		cursor.Save();
		var s1 = cursor.CreateFragment();
		var n = Name(in s1);
		if (n.IsFail())
		{
			cursor.Rollback();
		}
		else
		{
			cursor.Sync();
			cursor.Commit();
			cursor.Save();
			var s2 = cursor.CreateFragment();
			var versionOrTimestamp = VersionOrTimestampKeyword(in s2);
			if (versionOrTimestamp.IsFail())
			{
				cursor.Rollback();
			}
			else
			{
				cursor.Sync();
				cursor.Commit();
				// AS and OF are matched inline, token by token, with no Save of their own.
				if (cursor.MoveNext())
				{
					if (cursor.Value is null || !cursor.Value.MλMatch(_AS, this, Matcher.RObjectType.Create()))
					{
						Failed(cursor.Value);
					}
					else
					{
						Matched(cursor.Value);
						var aas = cursor.Value;
						if (cursor.MoveNext())
						{
							if (cursor.Value is null || !cursor.Value.MλMatch(_OF, this, Matcher.RObjectType.Create()))
							{
								Failed(cursor.Value);
							}
							else
							{
								Matched(cursor.Value);
								var of = cursor.Value;
								cursor.Save();
								var s3 = cursor.CreateFragment();
								var versionValue = Expression(in s3);
								if (versionValue.IsFail())
								{
									cursor.Rollback();
								}
								else
								{
									cursor.Sync();
									cursor.Commit();
									cursor.Save();
									var s4 = cursor.CreateFragment();
									// The option list comes back through o and is passed to
									// CreateDeltaTableReference, which converts it with ToSeq.
									var sqlTableFactorOption = SeqTableFactorOption(in s4, out var o);
									if (sqlTableFactorOption.IsFail())
									{
										cursor.Rollback();
									}
									else
									{
										cursor.Sync();
										cursor.Commit();
										cursor.SyncParent();
										return CreateDeltaTableReference(n!, versionOrTimestamp!, aas!, of!, versionValue!, o!);
									}
								}
							}
						}
					}
				}
			}
		}

		cursor.Reset(seqMarker1);
		return null;
	}

	/// <summary>
	/// EXPECT is driven by SemicolonExpect, which carries error code _SEMICOLON_EXPECT (72), the
	/// name Semicolon and the text ";".
	/// </summary>
	private DbxStat? Semicolon (in Fragment<Token> s, ISqlStatement stat)
	{
		var cursor = s.GetCursor();
		var seqMarker2 = cursor.RootIndex;
		var optionalResult = EXPECT(ref cursor, SemicolonExpect);
		if (optionalResult.IsNotFail())
		{
			var punctuator = optionalResult;
			cursor.SyncParent();
			return CreateLanguageStatement(stat, punctuator!);
		}

		cursor.Reset(seqMarker2);
		return null;
	}

	/// <summary>
	/// FilterClause is tried first. If it fails, the cursor is reset and the inherited
	/// post-function forms parse the fragment.
	/// </summary>
	protected override ISqlPostFunction? PostFunction (in Fragment<Token> s)
	{
		{
			var cursor = s.GetCursor();
			var seqMarker3 = cursor.RootIndex;
			cursor.Save();
			var s1 = cursor.CreateFragment();
			var filter = FilterClause(in s1);
			if (filter.IsFail())
			{
				cursor.Rollback();
			}
			else
			{
				cursor.Sync();
				cursor.Commit();
				cursor.SyncParent();
				return filter;
			}

			cursor.Reset(seqMarker3);
		}

		return base.PostFunction(s);
	}

	#endregion

	#region Initialization
	/// <summary>
	/// Because this field is static, one mapper is shared by every DbxParser instance.
	/// </summary>
	static readonly DbxKeywordMapper mapper = DbxKeywordMapper.Instance;

	public static class RecoveryErrorCodes
	{
		/// <summary>
		/// The codes run consecutively from 69: statement recovery is 70, end expect 71, semicolon
		/// expect 72 and _LAST_ERROR_CODE 73.
		/// </summary>
		public const int _FORCED_RECOVERY = 69;
		public const int _STATEMENT_RECOVERY = _FORCED_RECOVERY + 1;
		public const int _END_EXPECT = _STATEMENT_RECOVERY + 1;
		public const int _SEMICOLON_EXPECT = _END_EXPECT + 1;
		public const int _LAST_ERROR_CODE = _SEMICOLON_EXPECT + 1;
	}

	#endregion

	#region Follow sets

	private static FollowSet DDLFollows;
	private static FollowSet SemicolonSet;
	#endregion

	#region First sets

	private static StartSet StatementStart;
	#endregion

	#region Follow and first sets initialization

	/// <summary>
	/// Builds the static sets once per type. DDLFollows holds CREATE, DROP, TRUNCATE and ALTER;
	/// SemicolonSet holds only _SCOLON; StatementStart holds nine statement-leading keywords. Each
	/// builder converts into its set field on assignment.
	/// </summary>
	static DbxParser()
	{
		{
			FollowSet.Builder builder = new();
			builder.Add(_CREATE);
			builder.Add(_DROP);
			builder.Add(_TRUNCATE);
			builder.Add(_ALTER);

			DDLFollows = builder;
		}

		{
			FollowSet.Builder builder = new();
			builder.Add(_SCOLON);

			SemicolonSet = builder;
		}

		{
			StartSet.Builder builder = new();
			builder.Add(_ALTER);
			builder.Add(_BEGIN);
			builder.Add(_CALL);
			builder.Add(_CREATE);
			builder.Add(_DELETE);
			builder.Add(_DROP);
			builder.Add(_INSERT);
			builder.Add(_SELECT);
			builder.Add(_UPDATE);

			StatementStart = builder;
		}
	}

	#endregion

	#region Expectations
	private static readonly ExpectedTokenSetup SemicolonExpect =
		new (RecoveryErrorCodes._SEMICOLON_EXPECT, "Semicolon", _SCOLON, ";", ImmutableHashSet<int>.Empty);
	#endregion
}
