/*
 * Parses parts of SQL routine-definition syntax by backtracking over a token cursor: the start
 * option before a created object (OR REPLACE, RECURSIVE, TEMP or TEMPORARY, a materialized
 * option), CREATE FUNCTION and CREATE SPECIFIC METHOD definitions, the STATIC DISPATCH clause and
 * the RETURNS or RETURN clause. Each method allocates a cursor from the fragment it is given,
 * records the root index in pos, and tries its alternatives in a fixed order, returning the first
 * node built or null. A sub-rule gets a fresh fragment after Save; on success the caller runs Sync
 * then Commit, on failure Rollback, and before returning a node it calls SyncParent, while a
 * failed alternative is Reset to pos. Flag bits in state mark alternatives already tried so each
 * runs once, and keyword tests report their token through MλMatched or MλFailed.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Token = Zenletia.Parsers.Coco.Token;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser {

public partial class SqlParser : BaseParser<SqlSource> , ISqlParser
{
	/// <summary>
	/// Tries four start options in order and returns the first that parses: OR REPLACE, the
	/// RECURSIVE keyword, TEMP or TEMPORARY, then a materialized option; failed alternatives are
	/// Reset to pos before the next is tried.
	/// </summary>
	protected virtual SqlStartOption StartOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		uint state = 0U;
		int pos = 0;
		Fragment<Token> fragment;

		if (s.MλAlloc(ref cursor))
		{
			pos = cursor.c.RootIndex;
			// Save marks the point Rollback returns to if OrReplace fails; on success the Sync,
			// Commit, SyncParent sequence runs before the node is returned.
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlOrReplace orReplace = OrReplace(in fragment);
			if (AnyFail.MλIsFail(orReplace))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return orReplace;
			}
		}
		// Reset to pos so the next alternative is tested from where this one began.
		cursor.c.Reset(pos);

		Token recursive = null;
		if (s.MλAlloc(ref cursor))
		{
			pos = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// RECURSIVE is a single token; it is tested only when a next token exists and is
				// non-null.
				bool recursiveMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RECURSIVE, this, default(RObjectType));
				if (recursiveMatched)
				{
					this.MλMatched(cursor.c.Value);
					recursive = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateRecursive(recursive);
				}
				this.MλFailed(cursor.c.Value);
			}
		}
		cursor.c.Reset(pos);

		Token temporary = null;
		bool allocated = s.MλAlloc(ref cursor);
		bool moved = false;
		bool temporaryMatched = false;
		if (allocated)
		{
			pos = cursor.c.RootIndex;
			moved = cursor.c.MoveNext();
			if (moved)
			{
				cursor.c.Save();
				// Clearing bit 0 grants one extra test below: TEMPORARY against the same token,
				// without a second MoveNext.
				state &= 0xFFFFFFFEU;
				temporaryMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TEMP, this, default(RObjectType));
				if (temporaryMatched)
					this.MλMatched(cursor.c.Value);
				else
					this.MλFailed(cursor.c.Value);
			}
		}
		else
		{
			cursor.c.Restore();
		}
		// Reached when TEMP did not match the token or no cursor could be allocated; when the
		// cursor could not move, both tests are skipped. Example: for the token TEMPORARY, TEMP
		// fails, bit 0 is still clear, so TEMPORARY is tested here on that token and matches.
		if (!allocated || (moved && !temporaryMatched))
		{
			if ((state & 1U) == 0U)
			{
				state |= 1U;
				temporaryMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TEMPORARY, this, default(RObjectType));
				if (temporaryMatched)
					this.MλMatched(cursor.c.Value);
				else
					this.MλFailed(cursor.c.Value);
			}
			// Neither spelling matched: roll back the Save taken before the first test.
			if (!temporaryMatched)
				cursor.c.Rollback();
		}
		// Either spelling yields the same CreateTemporaryStartOption node, built from whichever
		// token matched.
		if (temporaryMatched)
		{
			temporary = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateTemporaryStartOption(temporary);
		}
		cursor.c.Reset(pos);

		if (s.MλAlloc(ref cursor))
		{
			pos = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlMaterializedOption materialized = MaterializedOption(in fragment);
			if (AnyFail.MλIsFail(materialized))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return materialized;
			}
		}
		cursor.c.Reset(pos);
		// null means none of the four alternatives applied.
		return null;
	}

	/// <summary>
	/// Matches the two-token sequence OR REPLACE; if either token is missing or different the
	/// cursor is reset to pos and null is returned, so OR alone does not match.
	/// </summary>
	protected virtual SqlOrReplace OrReplace(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int pos = 0;
		Token orToken = null;
		Token replaceToken = null;
		if (s.MλAlloc(ref cursor))
		{
			pos = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				bool orMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OR, this, default(RObjectType));
				if (!orMatched)
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					orToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						bool replaceMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REPLACE, this, default(RObjectType));
						if (!replaceMatched)
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							replaceToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateOrReplace(orToken, replaceToken);
						}
					}
				}
			}
		}
		cursor.c.Reset(pos);
		return null;
	}

	/// <summary>
	/// Parses FunctionDefinitionStart, Name, ParameterList and ReturnsClause in sequence, then any
	/// number of routine characteristics, an optional STATIC DISPATCH clause and a RoutineBody; if
	/// that fails after the start was recognized, it falls back to recovery from a CREATE token.
	/// </summary>
	protected virtual SqlCreateFunction CreateFunction(in Fragment<Token> s, bool isNested)
	{
		// Set once FunctionDefinitionStart has matched; only then is the recovery path at the end
		// tried.
		bool nested = false;
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		uint state = 0U;
		int pos = 0;
		SqlFunctionDefinitionStart start = null;
		SqlName name = null;
		SqlParameterList parameters = null;
		SqlReturnsClause returns = null;
		IList<ISqlRoutineCharacteristic> characteristics = null;
		SqlDispatchClause dispatch = null;
		SqlRoutineBody body = null;
		// Value dispatch is set back to when the body is retried without the dispatch clause.
		SqlDispatchClause dispatchBackup = dispatch;
		int count = 0;
		Fragment<Token> fragment;
		bool enterOptional = false;
		bool dispatchMatched = false;

		if (s.MλAlloc(ref cursor))
		{
			pos = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlFunctionDefinitionStart startCandidate = FunctionDefinitionStart(in fragment);
			// headerMatched gates the four header parts in order: once one fails the rest are
			// skipped and enterOptional stays false, so the method goes straight to the reset and
			// possible recovery.
			bool headerMatched = !AnyFail.MλIsFail(startCandidate);
			if (headerMatched)
			{
				cursor.c.Sync();
				cursor.c.Commit();
				start = startCandidate;
				nested = true;
			}
			else
			{
				cursor.c.Rollback();
			}
			if (headerMatched)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlName nameCandidate = Name(in fragment);
				headerMatched = !AnyFail.MλIsFail(nameCandidate);
				if (headerMatched)
				{
					cursor.c.Sync();
					cursor.c.Commit();
					name = nameCandidate;
				}
				else
				{
					cursor.c.Rollback();
				}
			}
			if (headerMatched)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlParameterList parametersCandidate = ParameterList(in fragment);
				headerMatched = !AnyFail.MλIsFail(parametersCandidate);
				if (headerMatched)
				{
					cursor.c.Sync();
					cursor.c.Commit();
					parameters = parametersCandidate;
				}
				else
				{
					cursor.c.Rollback();
				}
			}
			if (headerMatched)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlReturnsClause returnsCandidate = ReturnsClause(in fragment);
				headerMatched = !AnyFail.MλIsFail(returnsCandidate);
				if (headerMatched)
				{
					cursor.c.Sync();
					cursor.c.Commit();
					returns = returnsCandidate;
				}
				else
				{
					cursor.c.Rollback();
				}
			}
			if (headerMatched)
			{
				count = characteristics == null ? 0 : characteristics.Count;
				// Zero or more characteristics: each success is appended and recounted, and the
				// first failure is rolled back and ends the loop, so having none is not an error.
				while (true)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					ISqlRoutineCharacteristic characteristic = RoutineCharacteristics(in fragment);
					if (AnyFail.MλIsFail(characteristic))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref characteristics, characteristic);
					count = characteristics == null ? 0 : characteristics.Count;
				}
				// Sets the list length to count, the number of characteristics appended.
				MatcherOps.SetLength<ISqlRoutineCharacteristic>(characteristics, count);
				// Outer Save: Restore returns here when the body is retried without the dispatch
				// clause; the next Save belongs to the DispatchClauseRoutine attempt itself.
				cursor.c.Save();
				// Clearing bit 0 allows exactly one retry without the dispatch clause.
				state &= 0xFFFFFFFEU;
				dispatchBackup = dispatch;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlDispatchClause dispatchCandidate = DispatchClauseRoutine(in fragment);
				if (AnyFail.MλIsFail(dispatchCandidate))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					dispatch = dispatchCandidate;
					dispatchMatched = true;
				}
				enterOptional = true;
			}
		}
		else
		{
			enterOptional = true;
		}
		if (enterOptional)
		{
			// Two body attempts: first after the dispatch clause if it matched, then, setting bit
			// 0, from before the clause with dispatch put back to its backup. Example: when
			// DispatchClauseRoutine fails, parseBody starts false, the first pass skips straight
			// to the restore, and the body is parsed once, with no dispatch clause.
			bool parseBody = dispatchMatched;
			while (true)
			{
				if (parseBody)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					SqlRoutineBody bodyCandidate = RoutineBody(in fragment);
					if (!AnyFail.MλIsFail(bodyCandidate))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						body = bodyCandidate;
						cursor.c.SyncParent();
						// characteristics can still be null here when no characteristic matched.
						return CreateCreateFunctionDefinition(start, name, parameters, returns, characteristics, dispatch, body);
					}
					cursor.c.Rollback();
				}
				if ((state & 1U) == 0U)
				{
					state |= 1U;
					cursor.c.Restore();
					dispatch = dispatchBackup;
					parseBody = true;
					continue;
				}
				// Both attempts failed: roll back the outer Save and fall through to the reset.
				cursor.c.Rollback();
				break;
			}
		}
		cursor.c.Reset(pos);

		Token create = null;
		SqlCreateFunction recovered = null;
		// Recovery is tried only if the function start matched earlier.
		if (nested)
		{
			if (s.MλAlloc(ref cursor))
			{
				pos = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool createMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default(RObjectType));
					if (!createMatched)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						create = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// TryRecover gets the CREATE token, a fresh fragment,
						// CreateFunctionRecovery and SqlCreateFunction.Factory; its result is kept
						// only if AnyFail.MλIsFail does not flag it.
						recovered = base.TryRecover<SqlCreateFunction>(create, ref fragment, CreateFunctionRecovery, SqlCreateFunction.Factory);
						if (AnyFail.MλIsFail(recovered))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return recovered;
						}
					}
				}
			}
			cursor.c.Reset(pos);
		}
		return null;
	}

	/// <summary>
	/// Matches the two-token sequence STATIC DISPATCH and wraps each token with ToAtom and its
	/// Keyword value; other input resets to pos and yields null.
	/// </summary>
	protected virtual SqlDispatchClause DispatchClauseRoutine(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int pos = 0;
		Token staticToken = null;
		Token dispatchToken = null;
		if (s.MλAlloc(ref cursor))
		{
			pos = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				bool staticMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STATIC, this, default(RObjectType));
				if (!staticMatched)
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					staticToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						bool dispatchMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DISPATCH, this, default(RObjectType));
						if (!dispatchMatched)
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							dispatchToken = cursor.c.Value;
							cursor.c.SyncParent();
							return new SqlDispatchClause(ToAtom(staticToken, Keyword.Static), ToAtom(dispatchToken, Keyword.Dispatch));
						}
					}
				}
			}
		}
		cursor.c.Reset(pos);
		return null;
	}

	/// <summary>
	/// Parses CREATE SPECIFIC, an optional kind, METHOD, a name, a parenthesized comma-separated
	/// parameter list, an optional RETURNS clause, then FOR, a type name and a routine body. Kinds
	/// are tried in order INSTANCE, STATIC, CONSTRUCTOR, then none, and the rest is parsed again
	/// after each until one succeeds.
	/// </summary>
	protected virtual SqlCreateMethod CreateMethod(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		// Bit 1 allows one retry of the tail without RETURNS, bits 2 and 4 mark STATIC and
		// CONSTRUCTOR as tried, and bit 8 marks the no-kind case as taken, which is the last
		// alternative.
		uint state = 0U;
		int pos = 0;
		Token create = null;
		Token specific = null;
		Token kind = null;
		Token method = null;
		SqlName name = null;
		Token leftParen = null;
		IList<SqlParameterDeclaration> parameters = null;
		IList<Token> commas = null;
		Token rightParen = null;
		SqlReturnsClause returns = null;
		Token forToken = null;
		SqlName typeName = null;
		SqlRoutineBody body = null;
		// Values put back when an optional part is dropped on retry; both start null.
		SqlReturnsClause returnsBackup = returns;
		Token kindBackup = kind;
		Fragment<Token> fragment;
		bool enterAtOptional = false;
		bool tryAlternatives = false;

		if (!s.MλAlloc(ref cursor))
		{
			enterAtOptional = true;
		}
		else
		{
			pos = cursor.c.RootIndex;
			bool prefixMatched = cursor.c.MoveNext();
			if (prefixMatched)
			{
				prefixMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CREATE, this, default(RObjectType));
				if (prefixMatched)
				{
					this.MλMatched(cursor.c.Value);
					create = cursor.c.Value;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
				}
			}
			if (prefixMatched)
			{
				prefixMatched = cursor.c.MoveNext();
				if (prefixMatched)
				{
					prefixMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SPECIFIC, this, default(RObjectType));
					if (prefixMatched)
					{
						this.MλMatched(cursor.c.Value);
						specific = cursor.c.Value;
					}
					else
					{
						this.MλFailed(cursor.c.Value);
					}
				}
			}
			// CREATE SPECIFIC is mandatory; if either token is missing the method gives up before
			// any kind is tried.
			if (!prefixMatched)
			{
				cursor.c.Reset(pos);
				return null;
			}
			// Save before the kind token: Restore returns here whenever a kind alternative fails,
			// so the next one starts from the same place.
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				// No token after SPECIFIC: only the no-kind case remains, so bit 8 is set at once
				// and the kind keyword tests are skipped.
				cursor.c.Restore();
				state |= 8U;
			}
			else
			{
				// Clear the kind bits so INSTANCE, STATIC, CONSTRUCTOR and the no-kind case each
				// get one chance.
				state &= 0xFFFFFFF7U;
				kindBackup = kind;
				state &= 0xFFFFFFFBU;
				state &= 0xFFFFFFFDU;
				bool instanceMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INSTANCE, this, default(RObjectType));
				if (instanceMatched)
				{
					this.MλMatched(cursor.c.Value);
					kind = cursor.c.Value;
				}
				else
				{
					this.MλFailed(cursor.c.Value);
					// INSTANCE failed; the loop tests STATIC and CONSTRUCTOR against this same
					// token without moving.
					tryAlternatives = true;
				}
			}
		}

		while (true)
		{
			if (tryAlternatives)
			{
				tryAlternatives = false;
				bool kindMatched = false;
				if ((state & 2U) == 0U)
				{
					state |= 2U;
					kindMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STATIC, this, default(RObjectType));
					if (kindMatched)
						this.MλMatched(cursor.c.Value);
					else
						this.MλFailed(cursor.c.Value);
				}
				if (!kindMatched && (state & 4U) == 0U)
				{
					state |= 4U;
					kindMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._CONSTRUCTOR, this, default(RObjectType));
					if (kindMatched)
						this.MλMatched(cursor.c.Value);
					else
						this.MλFailed(cursor.c.Value);
				}
				// With no keyword kind matched, the no-kind case is taken once by restoring to
				// before the kind token and resetting kind; after that nothing is left and the
				// loop ends. Example: for CREATE SPECIFIC METHOD m(), all three kinds fail on
				// METHOD, bit 8 is set, the cursor is restored, and METHOD is read again as the
				// next token.
				if (kindMatched)
				{
					kind = cursor.c.Value;
				}
				else if ((state & 8U) == 0U)
				{
					state |= 8U;
					cursor.c.Restore();
					kind = kindBackup;
				}
				else
				{
					cursor.c.Rollback();
					break;
				}
			}

			bool reachedOptional = false;
			bool returnsMatched = false;
			// enterAtOptional is set only when no cursor could be allocated, and is cleared here
			// so it affects the first pass only.
			if (enterAtOptional)
			{
				enterAtOptional = false;
				reachedOptional = true;
			}
			else
			{
				bool restMatched = cursor.c.MoveNext();
				if (restMatched)
				{
					restMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._METHOD, this, default(RObjectType));
					if (restMatched)
					{
						this.MλMatched(cursor.c.Value);
						method = cursor.c.Value;
					}
					else
					{
						this.MλFailed(cursor.c.Value);
					}
				}
				if (restMatched)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					SqlName nameCandidate = Name(in fragment);
					restMatched = !AnyFail.MλIsFail(nameCandidate);
					if (restMatched)
					{
						cursor.c.Sync();
						cursor.c.Commit();
						name = nameCandidate;
					}
					else
					{
						cursor.c.Rollback();
					}
				}
				if (restMatched)
				{
					restMatched = cursor.c.MoveNext();
					if (restMatched)
					{
						restMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
						if (restMatched)
						{
							this.MλMatched(cursor.c.Value);
							leftParen = cursor.c.Value;
						}
						else
						{
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				if (restMatched)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					// Seq parses ParameterDeclaration items separated by COMMA tokens, with 0 and
					// int.MaxValue as count limits, filling parameters and commas through ref; its
					// result is tested with NullableFail rather than AnyFail.
					restMatched = !NullableFail.MλIsFail<bool>(base.Seq<SqlParameterDeclaration, SqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlParameterDeclaration, SqlParser>((SqlParser p, Fragment<Token> s2) => {
						return p.ParameterDeclaration(in s2);
					}), Tokens._COMMA, ref parameters, ref commas, false, 0, int.MaxValue));
					if (restMatched)
					{
						cursor.c.Sync();
						cursor.c.Commit();
					}
					else
					{
						cursor.c.Rollback();
					}
				}
				if (restMatched)
				{
					restMatched = cursor.c.MoveNext();
					if (restMatched)
					{
						restMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
						if (restMatched)
						{
							this.MλMatched(cursor.c.Value);
							rightParen = cursor.c.Value;
						}
						else
						{
							this.MλFailed(cursor.c.Value);
						}
					}
				}
				if (restMatched)
				{
					// The outer Save and the backup of returns let the tail be retried without the
					// RETURNS clause; clearing bit 0 allows that retry once.
					cursor.c.Save();
					state &= 0xFFFFFFFEU;
					returnsBackup = returns;
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					SqlReturnsClause returnsCandidate = ReturnsClause(in fragment);
					if (AnyFail.MλIsFail(returnsCandidate))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						returns = returnsCandidate;
						returnsMatched = true;
					}
					reachedOptional = true;
				}
			}

			if (reachedOptional)
			{
				// The first pass tries FOR, type name and body only if RETURNS matched; the retry
				// restores to before RETURNS with returns put back, then tries the tail from
				// there. Example: when ReturnsClause fails, parseTail starts false, so the tail is
				// tried once, right after the closing parenthesis.
				bool parseTail = returnsMatched;
				while (true)
				{
					if (parseTail && cursor.c.MoveNext())
					{
						bool forMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, this, default(RObjectType));
						if (!forMatched)
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							forToken = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							SqlName typeNameCandidate = Name(in fragment);
							if (AnyFail.MλIsFail(typeNameCandidate))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								typeName = typeNameCandidate;
								cursor.c.Save();
								fragment = cursor.c.CreateFragment();
								SqlRoutineBody bodyCandidate = RoutineBody(in fragment);
								if (AnyFail.MλIsFail(bodyCandidate))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									body = bodyCandidate;
									cursor.c.SyncParent();
									// kind is null here when the no-kind alternative is the one
									// that succeeded.
									return CreateCreateMethod(create, specific, kind, method, name, leftParen, parameters, commas, rightParen, returns, forToken, typeName, body);
								}
							}
						}
					}
					if ((state & 1U) == 0U)
					{
						state |= 1U;
						cursor.c.Restore();
						returns = returnsBackup;
						parseTail = true;
						continue;
					}
					cursor.c.Rollback();
					break;
				}
			}

			// Bit 8 means the no-kind case has already been tried, so no kind is left and the
			// method fails.
			if ((state & 8U) != 0U)
			{
				cursor.c.Rollback();
				break;
			}
			// Otherwise go back before the kind token and try the next kind keyword.
			cursor.c.Restore();
			tryAlternatives = true;
		}
		cursor.c.Reset(pos);
		return null;
	}

	/// <summary>
	/// Parses RETURNS or RETURN followed by a ReturnType; RETURNS is tested first, and RETURN gets
	/// one test on the current token if RETURNS or the type after it fails.
	/// </summary>
	protected virtual SqlReturnsClause ReturnsClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		uint state = 0U;
		int pos = 0;
		Token keyword = null;
		SqlReturnsType returnType = null;
		Fragment<Token> fragment;
		bool allocated = s.MλAlloc(ref cursor);
		bool moved = false;
		bool keywordMatched = false;

		if (allocated)
		{
			pos = cursor.c.RootIndex;
			moved = cursor.c.MoveNext();
			if (moved)
			{
				cursor.c.Save();
				// Clearing bit 0 grants the single RETURN attempt.
				state &= 0xFFFFFFFEU;
				keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RETURNS, this, default(RObjectType));
				if (keywordMatched)
					this.MλMatched(cursor.c.Value);
				else
					this.MλFailed(cursor.c.Value);
			}
		}
		if (!allocated || moved)
		{
			// restore starts true only when no cursor was allocated; with a cursor, a failed
			// RETURNS leaves the position alone so RETURN is tested on the same token. Example:
			// for RETURN followed by a type, RETURNS fails on the first token, RETURN matches it
			// without moving, and the loop runs again to parse the type after it.
			bool restore = !allocated;
			while (true)
			{
				if (keywordMatched)
				{
					keyword = cursor.c.Value;
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					SqlReturnsType typeCandidate = ReturnType(in fragment);
					if (!AnyFail.MλIsFail(typeCandidate))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						returnType = typeCandidate;
						cursor.c.SyncParent();
						return CreateReturnsClause(keyword, returnType);
					}
					cursor.c.Rollback();
					// After a failed type, go back to the Save taken before the keyword test so
					// RETURN is tried from there.
					restore = true;
				}
				if (restore)
					cursor.c.Restore();
				if ((state & 1U) == 0U)
				{
					state |= 1U;
					keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._RETURN, this, default(RObjectType));
					if (keywordMatched)
					{
						this.MλMatched(cursor.c.Value);
						continue;
					}
					this.MλFailed(cursor.c.Value);
				}
				// Neither keyword led to a type: roll back and reset to pos.
				cursor.c.Rollback();
				break;
			}
		}
		cursor.c.Reset(pos);
		return null;
	}

}

}
