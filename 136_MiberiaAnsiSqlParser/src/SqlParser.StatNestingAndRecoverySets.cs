/*
 * Defines token sets and recovery setups for the SQL parser, plus the entry points that parse a
 * whole token stream or one statement. The static Sql* properties build a new start or follow set
 * on every read. Virtual wrappers expose those sets, so a derived parser can replace them. The
 * RecoverySetup properties combine a number, a name, a start set, a follow set and
 * StandardNesting, and they read the virtual wrappers so that overrides reach recovery.
 * CompilationUnit, CompilationUnitForExternal and StatementWithRecovery share one cursor protocol:
 * allocate, Save, parse a fragment, then Commit on success or Rollback and Reset to the saved root
 * index on failure.
 */
namespace Miberia.AnsiSql.Parser
{
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Parsers.Coco;
	using System.Runtime.CompilerServices;
    using Zenletia.Matchine.Runtime.Collections;
    using System.Collections.Generic;
	using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
	using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// The nesting pairs make recovery skip over whole bracketed or block-structured regions
		/// instead of stopping inside them. Multi-token closers such as END IF must match in full.
		/// This set lists REPEAT ... END REPEAT as well, like the For, Repeat and Case variants
		/// below.
		/// </summary>
		private static NestingPairs CreateLoopStatNesting()
		{
			// The builder starts at its default value and is converted to NestingPairs on return.
			// It gets three single-token bracket pairs and four keyword openers, each closed by
			// END followed by the same keyword.
			NestingPairs.Builder _builder = default(NestingPairs.Builder);
			_builder.Add(Tokens._LPAR, Tokens._RPAR);
			_builder.Add(Tokens._LBRACE, Tokens._RBRACE);
			_builder.Add(Tokens._LBRACK, Tokens._RBRACK);
			// For example, an IF region is closed only by END and then IF; an END followed by
			// WHILE does not close it.
			_builder.AddSequence(Tokens._IF_, new int[] { Tokens._END_, Tokens._IF_ });
			_builder.AddSequence(Tokens._WHILE, new int[] { Tokens._END_, Tokens._WHILE });
			_builder.AddSequence(Tokens._LOOP, new int[] { Tokens._END_, Tokens._LOOP });
			_builder.AddSequence(Tokens._REPEAT, new int[] { Tokens._END_, Tokens._REPEAT });
			return _builder;
		}

		/// <summary>
		/// Adds the same pairs, in the same order, as CreateLoopStatNesting.
		/// </summary>
		private static NestingPairs CreateForStatNesting()
		{
			NestingPairs.Builder _builder = default(NestingPairs.Builder);
			_builder.Add(Tokens._LPAR, Tokens._RPAR);
			_builder.Add(Tokens._LBRACE, Tokens._RBRACE);
			_builder.Add(Tokens._LBRACK, Tokens._RBRACK);
			_builder.AddSequence(Tokens._IF_, new int[] { Tokens._END_, Tokens._IF_ });
			_builder.AddSequence(Tokens._WHILE, new int[] { Tokens._END_, Tokens._WHILE });
			_builder.AddSequence(Tokens._LOOP, new int[] { Tokens._END_, Tokens._LOOP });
			_builder.AddSequence(Tokens._REPEAT, new int[] { Tokens._END_, Tokens._REPEAT });
			return _builder;
		}

		/// <summary>
		/// Adds the same pairs, in the same order, as CreateLoopStatNesting.
		/// </summary>
		private static NestingPairs CreateRepeatStatNesting()
		{
			NestingPairs.Builder _builder = default(NestingPairs.Builder);
			_builder.Add(Tokens._LPAR, Tokens._RPAR);
			_builder.Add(Tokens._LBRACE, Tokens._RBRACE);
			_builder.Add(Tokens._LBRACK, Tokens._RBRACK);
			_builder.AddSequence(Tokens._IF_, new int[] { Tokens._END_, Tokens._IF_ });
			_builder.AddSequence(Tokens._WHILE, new int[] { Tokens._END_, Tokens._WHILE });
			_builder.AddSequence(Tokens._LOOP, new int[] { Tokens._END_, Tokens._LOOP });
			_builder.AddSequence(Tokens._REPEAT, new int[] { Tokens._END_, Tokens._REPEAT });
			return _builder;
		}

		/// <summary>
		/// Adds the same pairs, in the same order, as CreateLoopStatNesting.
		/// </summary>
		private static NestingPairs CreateCaseStatNesting()
		{
			NestingPairs.Builder _builder = default(NestingPairs.Builder);
			_builder.Add(Tokens._LPAR, Tokens._RPAR);
			_builder.Add(Tokens._LBRACE, Tokens._RBRACE);
			_builder.Add(Tokens._LBRACK, Tokens._RBRACK);
			_builder.AddSequence(Tokens._IF_, new int[] { Tokens._END_, Tokens._IF_ });
			_builder.AddSequence(Tokens._WHILE, new int[] { Tokens._END_, Tokens._WHILE });
			_builder.AddSequence(Tokens._LOOP, new int[] { Tokens._END_, Tokens._LOOP });
			_builder.AddSequence(Tokens._REPEAT, new int[] { Tokens._END_, Tokens._REPEAT });
			return _builder;
		}

		/// <summary>
		/// Virtual, so a derived parser can replace the whole setup. It gives no start tokens, and
		/// its follow set is SemicolonSet alone.
		/// </summary>
		protected virtual RecoverySetup GrantStatementRecovery
		{
			get
			{
				return new RecoverySetup(
					10 /* Grant Statement */, "Grant Statement",
					default(StartSet), SemicolonSet,
					StandardNesting, false);
			}
		}

		/// <summary>
		/// A new one-token set is built on each read; LPAR is the only start token.
		/// </summary>
		protected static StartSet SqlViewSpecificationStart
		{
			get
			{
				StartSet.Builder _builder = default(StartSet.Builder);
				_builder.Add(Tokens._LPAR);
				return _builder;
			}
		}

		/// <summary>
		/// LPAR appears both here and in the start set, so the follow set is LPAR, AS and the
		/// semicolon set.
		/// </summary>
		protected static FollowSet SqlViewSpecificationFollows
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._LPAR);
				_builder.Add(Tokens._AS);
				return _builder + SemicolonSet;
			}
		}

		/// <summary>
		/// ViewSpecificationRecovery reads this hook rather than the static set, so an override
		/// changes recovery while the static default stays as it is.
		/// </summary>
		protected virtual StartSet ViewSpecificationStart
		{
			get
			{
				return SqlViewSpecificationStart;
			}
		}

		protected virtual FollowSet ViewSpecificationFollows
		{
			get
			{
				return SqlViewSpecificationFollows;
			}
		}

		/// <summary>
		/// Joins SemicolonFollow with the two tokens of SqlTloInitializer, CREATE and ALTER.
		/// </summary>
		protected static FollowSet SemicolonAndInitializer
		{
			get
			{
				return SemicolonFollow + SqlTloInitializer;
			}
		}

		/// <summary>
		/// Used by AlterStatementRecovery; overriding it is the way to change ALTER recovery, since
		/// that property is not virtual.
		/// </summary>
		protected virtual FollowSet AlterFollowSet
		{
			get
			{
				return SemicolonFollow;
			}
		}

		protected RecoverySetup AlterStatementRecovery
		{
			get
			{
				return new RecoverySetup(15, "Alter Statement",
					default(StartSet), AlterFollowSet, StandardNesting, false);
			}
		}

		protected RecoverySetup ViewSpecificationRecovery
		{
			get
			{
				// Both token sets come through virtual hooks, so a derived parser's view sets take
				// effect here.
				return new RecoverySetup(
					56 /* Create View Specification */,
					"Create View Specification",
					ViewSpecificationStart, ViewSpecificationFollows,
					StandardNesting, false);
			}
		}

		protected static StartSet SqlViewOptionsStart
		{
			get
			{
				StartSet.Builder _builder = default(StartSet.Builder);
				_builder.Add(Tokens._WITH);
				return _builder;
			}
		}

		/// <summary>
		/// Built as WITH, then the semicolon set, then CREATE and ALTER, so it reaches one token
		/// further than the start set plus semicolon.
		/// </summary>
		protected static FollowSet SqlViewOptionsFollows
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._WITH);
				return _builder + SemicolonSet + SqlTloInitializer;
			}
		}

		protected virtual StartSet ViewOptionsStart
		{
			get { return SqlViewOptionsStart; }
		}

		protected virtual FollowSet ViewOptionsFollows
		{
			get { return SqlViewOptionsFollows; }
		}

		protected RecoverySetup CreateViewOptionsRecovery
		{
			get
			{
				return new RecoverySetup(
					55 /* Create View Options */, "Create View Options",
					ViewOptionsStart, ViewOptionsFollows,
					StandardNesting, false
					);
			}
		}

		/// <summary>
		/// Seven keywords, any of which can begin the characteristics clause.
		/// </summary>
		protected static StartSet SqlRoutineCharacteristicsStart
		{
			get
			{
				StartSet.Builder _builder = default(StartSet.Builder);
				_builder.Add(Tokens._CALLED);
				_builder.Add(Tokens._IMMUTABLE);
				_builder.Add(Tokens._LANGUAGE);
				_builder.Add(Tokens._NOT);
				_builder.Add(Tokens._RETURNS);
				_builder.Add(Tokens._STRICT);
				_builder.Add(Tokens._VOLATILE);
				return _builder;
			}
		}

		/// <summary>
		/// The same seven keywords as the start set, extended with the semicolon set and CREATE and
		/// ALTER.
		/// </summary>
		protected static FollowSet SqlRoutineCharacteristicsFollows
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._CALLED);
				_builder.Add(Tokens._IMMUTABLE);
				_builder.Add(Tokens._LANGUAGE);
				_builder.Add(Tokens._NOT);
				_builder.Add(Tokens._RETURNS);
				_builder.Add(Tokens._STRICT);
				_builder.Add(Tokens._VOLATILE);
				return _builder + SemicolonSet + SqlTloInitializer;
			}
		}

		protected virtual StartSet RoutineCharacteristicsStart
		{
			get
			{
				return SqlRoutineCharacteristicsStart;
			}
		}

		protected virtual FollowSet RoutineCharacteristicsFollows
		{
			get
			{
				return SqlRoutineCharacteristicsFollows;
			}
		}

		protected RecoverySetup RoutineCharacteristicsRecovery
		{
			get
			{
				return new RecoverySetup(
					36 /* RoutineCharacteristics */,
					"Routine Characteristics",
					RoutineCharacteristicsStart, RoutineCharacteristicsFollows,
					StandardNesting, false);
			}
		}

		/// <summary>
		/// Reads InitializerTokens when the getter runs, so its position before that property in
		/// the source has no effect.
		/// </summary>
		protected static FollowSet SqlOptionalsLastRecovery
		{
			get
			{
				return InitializerTokens + SemicolonSet;
			}
		}

		/// <summary>
		/// Twenty-five statement-opening keywords. CREATE and ALTER are also the whole of
		/// SqlTloInitializer, and WITH is also in the view option sets.
		/// </summary>
		protected static FollowSet InitializerTokens
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._ALTER);
				_builder.Add(Tokens._BEGIN);
				_builder.Add(Tokens._CALL);
				_builder.Add(Tokens._CLOSE);
				_builder.Add(Tokens._COMMENT);
				_builder.Add(Tokens._COMMIT);
				_builder.Add(Tokens._CONNECT);
				_builder.Add(Tokens._CREATE);
				_builder.Add(Tokens._DECLARE);
				_builder.Add(Tokens._DELETE);
				_builder.Add(Tokens._DESCRIBE);
				_builder.Add(Tokens._DISCONNECT);
				_builder.Add(Tokens._DROP);
				_builder.Add(Tokens._EXECUTE);
				_builder.Add(Tokens._FETCH);
				_builder.Add(Tokens._INSERT);
				_builder.Add(Tokens._MERGE);
				_builder.Add(Tokens._OPEN);
				_builder.Add(Tokens._PREPARE);
				_builder.Add(Tokens._REVOKE);
				_builder.Add(Tokens._ROLLBACK);
				_builder.Add(Tokens._SELECT);
				_builder.Add(Tokens._TRUNCATE);
				_builder.Add(Tokens._UPDATE);
				_builder.Add(Tokens._WITH);
				return _builder;
			}
		}

		/// <summary>
		/// ON, CLUSTER and WITH are the tokens that can begin table options.
		/// </summary>
		protected static StartSet SqlTableOptionsStart
		{
			get
			{
				StartSet.Builder _builder = default(StartSet.Builder);
				_builder.Add(Tokens._ON);
				_builder.Add(Tokens._CLUSTER);
				_builder.Add(Tokens._WITH);
				return _builder;
			}
		}

		/// <summary>
		/// WITH and GRANTED are the tokens that can begin data control options.
		/// </summary>
		protected static StartSet SqlDataControlStatementStart
		{
			get
			{
				StartSet.Builder _builder = default(StartSet.Builder);
				_builder.Add(Tokens._WITH);
				_builder.Add(Tokens._GRANTED);

				return _builder;
			}
		}

		protected static FollowSet SqlDataControlStatementFollows
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._WITH);
				_builder.Add(Tokens._GRANTED);
				return _builder + SemicolonSet;
			}
		}

		/// <summary>
		/// The start tokens again, followed by the semicolon set and then CREATE and ALTER.
		/// </summary>
		protected static FollowSet SqlTableOptionsFollows
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._ON);
				_builder.Add(Tokens._CLUSTER);
				_builder.Add(Tokens._WITH);
				return _builder + SemicolonSet + SqlTloInitializer;
			}
		}

		/// <summary>
		/// Only CREATE and ALTER; several follow sets above append this set.
		/// </summary>
		protected static FollowSet SqlTloInitializer
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._CREATE);
				_builder.Add(Tokens._ALTER);
				return _builder;
			}
		}

		/// <summary>
		/// Virtual hook read by GetOptionalsLastRecovery; DropStatementRecovery reads the static
		/// set instead.
		/// </summary>
		protected virtual FollowSet OptionalsLastRecovery
		{
			get
			{
				return SqlOptionalsLastRecovery;
			}
		}

		protected virtual FollowSet TloInitializer
		{
			get
			{
				return SqlTloInitializer;
			}
		}

		protected virtual StartSet TableOptionsStart
		{
			get
			{
				return SqlTableOptionsStart;
			}
		}

		protected virtual FollowSet TableOptionsFollows
		{
			get
			{
				return SqlTableOptionsFollows;
			}
		}

		/// <summary>
		/// Uses the static SqlOptionalsLastRecovery, not the virtual OptionalsLastRecovery, so
		/// overriding the latter leaves DROP recovery unchanged. There are no start tokens.
		/// </summary>
		protected RecoverySetup DropStatementRecovery
		{
			get
			{
				return new RecoverySetup(
					54 /* Drop Statement */, "Drop Statement",
					default(StartSet), SqlOptionalsLastRecovery, StandardNesting, false);
			}
		}

		protected RecoverySetup CreateTableOptionsRecovery
		{
			get
			{
				return new RecoverySetup(
					17 /* Create Table Options */, "Create Table Options",
					TableOptionsStart, TableOptionsFollows,
					StandardNesting, false);
			}
		}

		protected virtual StartSet DataControlStatementStart
		{
			get
			{
				return SqlDataControlStatementStart;
			}
		}

		protected virtual FollowSet DataControlStatementFollows
		{
			get
			{
				return SqlDataControlStatementFollows;
			}
		}

		protected RecoverySetup DataControlStatementRecovery
		{
			get
			{
				return new RecoverySetup(
					57 /* Data Control Statement Options */,
					"Data Control Statement Options",
					DataControlStatementStart, DataControlStatementFollows,
					StandardNesting, false);
			}
		}

		/// <summary>
		/// Nine clause keywords that can begin the part of a SELECT after its select list.
		/// </summary>
		protected static StartSet SqlSelectBodyStart
		{
			get
			{
				StartSet.Builder _builder = default(StartSet.Builder);
				_builder.Add(Tokens._WINDOW);
				_builder.Add(Tokens._INTO);
				_builder.Add(Tokens._FROM_);
				_builder.Add(Tokens._WHERE);
				_builder.Add(Tokens._GROUP);
				_builder.Add(Tokens._QUALIFY);
				_builder.Add(Tokens._HAVING);
				_builder.Add(Tokens._ORDER);
				_builder.Add(Tokens._LIMIT);
				return _builder;
			}
		}

		/// <summary>
		/// The same nine keywords as the start set plus the semicolon set, so a clause keyword can
		/// both start and end recovery.
		/// </summary>
		protected static FollowSet SqlSelectBodyFollows
		{
			get
			{
				FollowSet.Builder _builder = default(FollowSet.Builder);
				_builder.Add(Tokens._WINDOW);
				_builder.Add(Tokens._INTO);
				_builder.Add(Tokens._FROM_);
				_builder.Add(Tokens._WHERE);
				_builder.Add(Tokens._GROUP);
				_builder.Add(Tokens._QUALIFY);
				_builder.Add(Tokens._HAVING);
				_builder.Add(Tokens._ORDER);
				_builder.Add(Tokens._LIMIT);
				return _builder + SemicolonSet;
			}
		}

		protected virtual StartSet SelectBodyStart
		{
			get
			{
				return SqlSelectBodyStart;
			}
		}

		protected virtual FollowSet SelectBodyFollows
		{
			get
			{
				return SqlSelectBodyFollows;
			}
		}

		protected RecoverySetup SelectBodyRecovery
		{
			get
			{
				return new RecoverySetup(
					48 /* Select Body */, "Select Body",
					SelectBodyStart, SelectBodyFollows,
					StandardNesting, false);
			}
		}

		/// <summary>
		/// Built fresh for each call. The first argument is LastMatchedTokenClauseLength rather
		/// than a fixed number, and the name is the caller's exprKind. The follow set is
		/// OptionalsLastRecovery joined with the caller's set; passing a set holding FROM gives the
		/// 25 initializer keywords, the semicolon set and FROM.
		/// </summary>
		protected RecoverySetup GetOptionalsLastRecovery(string exprKind,
														FollowSet optionalGrammarFollowSet)
		{
			return new RecoverySetup(
				LastMatchedTokenClauseLength, exprKind,
				default(StartSet),
				OptionalsLastRecovery + optionalGrammarFollowSet,
				StandardNesting, false
				);
		}

		/// <summary>
		/// Makes two passes over the same enumerable. First it parses a single top-level statement,
		/// and that result is kept only if no token follows it. Otherwise it starts again from the
		/// start and tries to recover a SqlSelect with QueryRecovery. It returns null if both
		/// passes fail.
		/// </summary>
		public virtual SqlCompilationUnit CompilationUnit(IEnumerable<Token> s)
		{
			CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
			int rewind = 0;
			IList<ISqlTopLevelStatement> statements = null;
			Fragment<Token> fragment;
			if (AllocOps.MλAlloc<Token>(s, ref cursor))
			{
				rewind = cursor.c.RootIndex;
				// Save marks the start so that a failed parse can be undone with Rollback.
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				ISqlTopLevelStatement statement = Statement(in fragment, false);
				if (FailOps.MλIsFail<ISqlTopLevelStatement>(statement))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					BindingOps.AddBinding<ISqlTopLevelStatement, ISqlTopLevelStatement>(ref statements, statement);
					// Input of one SELECT and nothing else returns a unit with that one statement.
					// The same SELECT followed by further tokens falls through, its list is
					// dropped, and the recovery pass begins.
					if (!cursor.c.MoveNext())
					{
						cursor.c.SyncParent();
						return new SqlCompilationUnit(
							SequenceExt.ToSeq<ISqlTopLevelStatement>(statements)
						);
					}
				}
			}
			// Returns the cursor to the root index recorded before the first pass, so the second
			// allocation sees the input from its start.
			cursor.c.Reset(rewind);

			IList<ISqlTopLevelStatement> recovered = null;
			if (AllocOps.MλAlloc<Token>(s, ref cursor))
			{
				rewind = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// TryRecover works on the new fragment with QueryRecovery and SqlSelect.Factory as
				// its inputs. A fail result leaves nothing committed.
				SqlSelect query = base.TryRecover<SqlSelect>(ref fragment, QueryRecovery, SqlSelect.Factory);
				if (FailOps.MλIsFail<SqlSelect>(query))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					ISqlTopLevelStatement statement = query;
					// The recovered unit always holds exactly one statement, the recovered SELECT.
					if (statement != null)
					{
						BindingOps.AddBinding<ISqlTopLevelStatement, ISqlTopLevelStatement>(ref recovered, statement);
						cursor.c.SyncParent();
						return new SqlCompilationUnit(
							SequenceExt.ToSeq<ISqlTopLevelStatement>(recovered)
						);
					}
				}
			}
			cursor.c.Reset(rewind);
			return null;
		}

        /// <summary>
        /// Has one pass and no recovery. It succeeds only when one statement parses, is not null,
        /// and a token follows it that FinishingToken accepts. This is the reverse of
        /// CompilationUnit, which needs no token after the statement.
        /// </summary>
        public virtual SqlCompilationUnit CompilationUnitForExternal(IEnumerable<Token> s)
        {
			CursorForEnum<Token> cursor = default(CursorForEnum<Token>);
			int rewind = 0;
			IList<ISqlTopLevelStatement> statements = null;
			if (AllocOps.MλAlloc<Token>(s, ref cursor))
			{
				rewind = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				ISqlTopLevelStatement statement = Statement(in fragment, false);
				if (FailOps.MλIsFail<ISqlTopLevelStatement>(statement))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					if (statement != null)
					{
						BindingOps.AddBinding<ISqlTopLevelStatement, ISqlTopLevelStatement>(ref statements, statement);
						// MoveNext must succeed here: if the statement ends the input, there is no
						// finishing token, and the method returns null.
						if (cursor.c.MoveNext() && !FailOps.MλIsFail<Token>(FinishingToken(cursor.c.Value)))
						{
							cursor.c.SyncParent();
							return new SqlCompilationUnit(
								SequenceExt.ToSeq<ISqlTopLevelStatement>(statements)
							);
						}
					}
				}
			}
			cursor.c.Reset(rewind);
			return null;
		}

		/// <summary>
		/// Matches IF, then an optional NOT, then EXISTS. It returns CreateIfNotExists for both IF
		/// NOT EXISTS and IF EXISTS; in the second form the NOT token is null. On any failure it
		/// rolls back, resets to the entry root index and returns null.
		/// </summary>
		protected virtual SqlIfNotExists IfNotExists(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			bool retriedWithoutNot = false;
			int rewind = 0;
			Token ifToken = null;
			Token notToken = null;
			Token existsToken = null;
			Token savedNotToken = notToken;
			bool tryExists;
			if (s.MλAlloc(ref cursor))
			{
				rewind = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rewind);
					return null;
				}
				// Each token tested is passed to MλMatched or MλFailed, and a mismatch here
				// returns at once.
				if (!(cursor.c.Value?.MλMatch<RObjectType>(Tokens._IF_, this, default(RObjectType)) ?? false))
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rewind);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				ifToken = cursor.c.Value;
				// This saved position, just after IF, is where the retry without NOT starts again.
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					// With nothing after IF, the loop's MoveNext also fails, and the retry flag
					// set here ends the loop.
					retriedWithoutNot = true;
					tryExists = true;
				}
				else
				{
					// savedNotToken is still null at this point, so restoring it later clears any
					// NOT match.
					savedNotToken = notToken;
					if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)) ?? false)
					{
						this.MλMatched(cursor.c.Value);
						notToken = cursor.c.Value;
						tryExists = true;
					}
					else
					{
						// A token other than NOT skips the first EXISTS test; the loop then
						// restores to after IF and tests that same token as EXISTS.
						this.MλFailed(cursor.c.Value);
						tryExists = false;
					}
				}
			}
			else
			{
				tryExists = false;
			}

			// Runs at most twice. The first pass tests EXISTS after NOT; the second restores to
			// just after IF and tests EXISTS there. For IF NOT FOO, the second pass tests NOT as
			// EXISTS, fails, and breaks.
			while (true)
			{
				if (tryExists && cursor.c.MoveNext())
				{
					if (cursor.c.Value?.MλMatch<RObjectType>(Tokens._EXISTS, this, default(RObjectType)) ?? false)
					{
						this.MλMatched(cursor.c.Value);
						existsToken = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateIfNotExists(ifToken, notToken, existsToken);
					}
					this.MλFailed(cursor.c.Value);
				}
				if (retriedWithoutNot)
				{
					break;
				}
				cursor.c.Restore();
				retriedWithoutNot = true;
				notToken = savedNotToken;
				tryExists = true;
			}
			// Undoes the Save made after IF before returning to the entry position.
			cursor.c.Rollback();
			cursor.c.Reset(rewind);
			return null;
		}

		/// <summary>
		/// Parses one statement with the caller's nesting flag. If that fails, it resets and tries
		/// to recover a SqlSelect with QueryRecovery2. It returns null when neither works.
		/// </summary>
		protected virtual ISqlTopLevelStatement StatementWithRecovery(in Fragment<Token> s, bool isNested)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rewind = 0;
			if (s.MλAlloc(ref cursor))
			{
				rewind = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				ISqlTopLevelStatement statement = Statement(in fragment, isNested);
				if (FailOps.MλIsFail<ISqlTopLevelStatement>(statement))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// SyncParent passes the consumed position back to the fragment s.
					cursor.c.SyncParent();
					return statement;
				}
			}
			cursor.c.Reset(rewind);

			// Unsafe.AsRef turns the readonly in reference into a writable ref, so whatever
			// TryRecover writes to the fragment lands in the caller's variable and not in a copy.
			SqlSelect recovered = base.TryRecover<SqlSelect>(ref Unsafe.AsRef(in s), QueryRecovery2, SqlSelect.Factory);
			if (!FailOps.MλIsFail<SqlSelect>(recovered))
			{
				return recovered;
			}
			// A fail result from recovery becomes null, so callers get either a statement or null.
			return null;
		}
	}
}
