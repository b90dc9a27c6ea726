/*
 * Part of the Scala parser that sets up error-recovery data and parses type refinements. The
 * static constructor builds token nesting pairs, start sets and follow sets. It combines them into
 * named recovery setups shared by every parser instance. Refinement parses `{ stat; stat }`
 * through RefineStat, which tries a type member and then a declaration. Each level saves, commits
 * or rolls back its cursor and resets to its start index on failure, so the caller sees no
 * consumed tokens. A wrapper class reformats the first parse-error message before handing the
 * messages to the wrapped parameters.
 */
using AST=Snowflake.SnowConvert.Scala.AST;
using Commons=Zenletia.Common.Tools.Parser;

#pragma warning disable 162 // Do not warn about compiler-generated unreachable code

namespace Snowflake.SnowConvert.Scala.Parser {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;
    using System.IO;
	using System.IO.Abstractions;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Snowflake.SnowConvert.Scala.AST;
    using Token = Zenletia.Parsers.Coco.Token;
    using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
    using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

	public partial class ScalaParser : Commons.BaseParser<SclSource>
	{
		static ScalaParser()
		{
			// Round, curly and square brackets are registered as nesting pairs, and every recovery
			// setup below shares these pairs.
			var nesting = default(Commons.NestingPairs.Builder);
			nesting.Add(Tokens._LPAR, Tokens._RPAR);
			nesting.Add(Tokens._LBRACE, Tokens._RBRACE);
			nesting.Add(Tokens._LBRACKET, Tokens._RBRACKET);
			StandardNesting = (Commons.NestingPairs)nesting;

			var start = default(Commons.StartSet.Builder);
			start.Add(Tokens._VAL);
			ValStart = (Commons.StartSet)start;

			start = default(Commons.StartSet.Builder);
			start.Add(Tokens._VAR);
			VarStart = (Commons.StartSet)start;

			start = default(Commons.StartSet.Builder);
			// An object start is recognized either by the two-token sequence `case object` or by
			// `object` alone.
			start.AddSequence(Tokens._CASE, Tokens._OBJECT);
			start.Add(Tokens._OBJECT);
			ObjectStart = (Commons.StartSet)start;

			start = default(Commons.StartSet.Builder);
			start.Add(Tokens._CASE);
			start.Add(Tokens._OBJECT);
			start.Add(Tokens._CLASS);
			start.Add(Tokens._PACKAGE);
			start.Add(Tokens._IMPORT);
			TopStatStart = (Commons.StartSet)start;

			TemplateStatFollowSet = ImmutableHashSet.Create<int>(
				Tokens._RBRACE,
				Tokens._VAL,
				Tokens._VAR,
				Tokens._PRIVATE,
				Tokens._OVERRIDE,
				Tokens._DEF,
				Tokens._IMPORT,
				Tokens._CLASS,
				Tokens._OVERRIDE,
				Tokens._OBJECT,
				Tokens._AT,
				Tokens._IMPORT,
				Tokens._TRAIT,
				Tokens._PROTECTED,
				Tokens._CASE);

			// Statements inside val and var are bounded by the start of a following `val`, `var`,
			// `def` or `type`.
			var follow = default(Commons.FollowSet.Builder);
			follow.Add(Tokens._VAL);
			follow.Add(Tokens._VAR);
			follow.Add(Tokens._DEF);
			follow.Add(Tokens._TYPE);
			ExpressionFollow = (Commons.FollowSet)follow;

			follow = default(Commons.FollowSet.Builder);
			follow.Add(Tokens._SEMICOLON);
			SemiColonFollow = (Commons.FollowSet)follow;

			follow = default(Commons.FollowSet.Builder);
			follow.Add(Tokens._CASE);
			follow.Add(Tokens._OBJECT);
			follow.Add(Tokens._CLASS);
			follow.Add(Tokens._IMPORT);
			follow.Add(Tokens._PACKAGE);
			follow.Add(Tokens._TRAIT);
			TopStatFollow = (Commons.FollowSet)follow;

			follow = default(Commons.FollowSet.Builder);
			// The closing brace is marked with FollowKind.SameNestingLevel, as are the closing
			// parenthesis and the template-statement set below.
			follow.Add(Commons.FollowKind.SameNestingLevel, ImmutableHashSet.Create<int>(Tokens._RBRACE));
			BlockFollow = (Commons.FollowSet)follow;

			follow = default(Commons.FollowSet.Builder);
			follow.Add(Commons.FollowKind.SameNestingLevel, ImmutableHashSet.Create<int>(Tokens._RPAR));
			ParExprFollow = (Commons.FollowSet)follow;

			follow = default(Commons.FollowSet.Builder);
			follow.Add(Commons.FollowKind.SameNestingLevel, TemplateStatFollowSet);
			TemplateStatFollow = (Commons.FollowSet)follow;

			// UNIT, BLOCK and the two parenthesis setups pass a default start set and rely on
			// their follow set and nesting alone; UNIT passes a default follow set as well.
			UnitRecovery = new Commons.RecoverySetup(0, "UNIT", default(Commons.StartSet), default(Commons.FollowSet), StandardNesting);
			ValRecovery = new Commons.RecoverySetup(0, "VAL STATEMENT", ValStart, ExpressionFollow, StandardNesting);
			VarRecovery = new Commons.RecoverySetup(0, "VAR STATEMENT", VarStart, ExpressionFollow, StandardNesting);
			TopStatRecovery = new Commons.RecoverySetup(0, "TOPSTAT", TopStatStart, TopStatFollow, StandardNesting);
			TmplDefObjectDefRecovery = new Commons.RecoverySetup(0, "TMPLDEFOBJECTDEF", ObjectStart, SemiColonFollow, StandardNesting);
			BlockRecovery = new Commons.RecoverySetup(0, "BLOCK", default(Commons.StartSet), BlockFollow, StandardNesting);
			ParExprRecovery = new Commons.RecoverySetup(0, "PARENTHESIS_EXPRESSION", default(Commons.StartSet), ParExprFollow, StandardNesting);
			ParArgsRecovery = new Commons.RecoverySetup(0, "PARENTHESIS_ARGUMENTS", default(Commons.StartSet), ParExprFollow, StandardNesting);
			TemplateStatRecovery = new Commons.RecoverySetup(0, "TEMPLATE_STATEMENT", default(Commons.StartSet), TemplateStatFollow, StandardNesting);
		}

		/// <summary>
		/// Parses `{`, then zero or more refinement statements separated by semicolons, then `}`.
		/// For `{ type T = Int; val x: Int }` the result holds two statements and one semicolon
		/// token. It returns null and resets to the start index when `{` is missing or no closing
		/// brace can be matched.
		/// </summary>
		private SclRefinement Refinement(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			bool retriedWithoutStats = false;
			bool tryClosingBrace = false;
			int start = 0;
			int statsBefore = 0;
			Token openBrace = null;
			IList<SclRefineStat> refineStats = null;
			IList<Token> semis = null;

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(start);
					return null;
				}

				openBrace = cursor.c.Value;
				bool openMatched = openBrace != null && openBrace.MλMatch<RObjectType>(Tokens._LBRACE, this, default(RObjectType));
				if (!openMatched)
				{
					MλFailed(openBrace);
					cursor.c.Reset(start);
					return null;
				}
				MλMatched(openBrace);

				// The first Save marks the position just after `{`. The retry loop below restores
				// to this mark to try an empty body.
				cursor.c.Save();
				statsBefore = refineStats?.Count ?? 0;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var firstStat = RefineStat(in fragment);
				if (FailOps.MλIsFail(firstStat))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding<SclRefineStat, SclRefineStat>(ref refineStats, firstStat);
					// These counts advance only after a statement succeeds. A semicolon that is
					// not followed by a statement is therefore cut off by SetLength after the
					// loop.
					int keptStats = refineStats?.Count ?? 0;
					int keptSemis = semis?.Count ?? 0;
					while (true)
					{
						var semi = SemiAsToken(ref cursor.c);
						if (FailOps.MλIsFail(semi))
						{
							break;
						}
						MatcherOps.AddBinding<Token, Token>(ref semis, semi);
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						var nextStat = RefineStat(in fragment);
						if (FailOps.MλIsFail(nextStat))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding<SclRefineStat, SclRefineStat>(ref refineStats, nextStat);
						keptStats = refineStats?.Count ?? 0;
						keptSemis = semis?.Count ?? 0;
					}
					MatcherOps.SetLength<SclRefineStat>(refineStats, keptStats);
					MatcherOps.SetLength<Token>(semis, keptSemis);
					tryClosingBrace = true;
				}
			}

			while (true)
			{
				// On the first pass this runs only when at least one statement was parsed. When
				// the first statement failed, control goes straight to the retry.
				if (tryClosingBrace && cursor.c.MoveNext())
				{
					var closeBrace = cursor.c.Value;
					bool closeMatched = closeBrace != null && closeBrace.MλMatch<RObjectType>(Tokens._RBRACE, this, default(RObjectType));
					if (closeMatched)
					{
						MλMatched(closeBrace);
						cursor.c.SyncParent();
						return CreateRefinement(openBrace, refineStats, semis, closeBrace);
					}
					MλFailed(closeBrace);
				}

				// There is at most one retry: the cursor returns to just after `{`, statements are
				// truncated to the count taken before the body, and `}` is tried directly.
				if (retriedWithoutStats)
				{
					break;
				}
				retriedWithoutStats = true;
				cursor.c.Restore();
				MatcherOps.SetLength<SclRefineStat>(refineStats, statsBefore);
				tryClosingBrace = true;
			}

			// Both attempts at the closing brace failed, so the whole refinement is unwound.
			cursor.c.Rollback();
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Ordered alternatives: a `type` member is tried first and a declaration second. Each
		/// attempt starts from the same index, because the cursor is reset to the start after a
		/// failed attempt.
		/// </summary>
		private SclRefineStat RefineStat(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int start = 0;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var statType = RefineStatType(in fragment);
				if (FailOps.MλIsFail(statType))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return statType;
				}
			}
			cursor.c.Reset(start);

			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var statDcl = RefineStatDcl(in fragment);
				if (FailOps.MλIsFail(statDcl))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return statDcl;
				}
			}
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Wraps a successful Dcl parse in a refinement-declaration node. On failure the cursor
		/// returns to the start and the result is null.
		/// </summary>
		private SclRefineStatDcl RefineStatDcl(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var dcl = Dcl(in fragment);
				if (FailOps.MλIsFail(dcl))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateRefineStatDcl(dcl);
				}
			}
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Requires the `type` keyword followed by a TypeDef. The keyword token is kept in the
		/// resulting node, and failure of either part resets to the start.
		/// </summary>
		private SclRefineStatType RefineStatType(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int start = 0;
			if (s.MλAlloc(ref cursor))
			{
				start = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var typeToken = cursor.c.Value;
					bool matched = typeToken != null && typeToken.MλMatch<RObjectType>(Tokens._TYPE, this, default(RObjectType));
					if (!matched)
					{
						MλFailed(typeToken);
					}
					else
					{
						MλMatched(typeToken);
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var typeDef = TypeDef(in fragment);
						if (FailOps.MλIsFail(typeDef))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return CreateRefineStatType(typeToken, typeDef);
						}
					}
				}
			}
			cursor.c.Reset(start);
			return null;
		}

		/// <summary>
		/// Puts the first collected comment at the front of the builder. When no comments exist,
		/// the inserted value is the FirstOrDefault default.
		/// </summary>
		private void AddCommentsAbove(Sequence.Builder<IComment> aboveComments)
		{
			var allComments = CommentsFilter.GetAllComments();
			var firstComments = allComments?.FirstOrDefault();
            aboveComments.Insert(0, firstComments);
		}
	}

	/// <summary>
	/// Passes every parser parameter through to the wrapped instance except error customization.
	/// That step first rewrites the first error message through a format string.
	/// </summary>
	public class WrapperForErrorMessageCustomization : IScalaParserParams
	{
		private IScalaParserParams wrapped;

		private object[] formatArgs;

		private string format;

		public WrapperForErrorMessageCustomization(IScalaParserParams wrapped, string format, params object[] formatArgs)
		{
			this.wrapped = wrapped;
			this.formatArgs = formatArgs;
			this.format = format;
			// The property is read-only and set once here, so every instance routes error messages
			// through PreprocessError.
			ParsingErrorCustomization = PreprocessError;
		}

		public TimeSpan Timeout => wrapped.Timeout;

		public IFileSystem FileSystem => wrapped.FileSystem;

		public Microsoft.Extensions.Logging.ILogger Logger => wrapped.Logger;

		public Func<System.Collections.Immutable.ImmutableArray<string>, System.Collections.Immutable.ImmutableArray<string>> ParsingErrorCustomization { get; }

		/// <summary>
		/// The original first message becomes format argument 0, and the constructor's arguments
		/// follow from index 1. With format "In {1}: {0}" and argument "a.scala", "bad token"
		/// becomes "In a.scala: bad token". Only the first entry changes. An empty array passes
		/// through unchanged, but it is still handed to the wrapped customization.
		/// </summary>
		private System.Collections.Immutable.ImmutableArray<string> PreprocessError(System.Collections.Immutable.ImmutableArray<string> msg)
		{
			var result = msg;
			if (result.Length > 0)
			{
				var builder = result.ToBuilder();
				object[] newArgs = new object[1 + formatArgs.Length];
				newArgs[0] = builder[0];
				System.Array.Copy(formatArgs, 0, newArgs, 1, formatArgs.Length);
				builder[0] = string.Format(format, newArgs);
				result = builder.ToImmutable();
			}
			return wrapped.ParsingErrorCustomization(result);
		}
	}
}
