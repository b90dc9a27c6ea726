/*
 * Adds dialect grammar rules to the SQL parser for index definitions, an optionally TEMPORARY
 * name, CREATE or REPLACE PROCEDURE, procedure bodies and CREATE MAP. Each rule opens a cursor on
 * the token fragment it is given and matches tokens one by one. For sub-rules it marks the cursor
 * with Save, hands a child fragment to the sub-rule and tests the result with FailOps.MλIsFail. It
 * then calls Sync and Commit on success or Rollback on failure. A successful rule calls SyncParent
 * before building its node, and a failing one calls Reset(rootIndex) and returns null. Optional
 * parts are handled by backtracking: a part is tried first, and if a later step fails the rule
 * returns to the mark and continues without it.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
	/// <summary>
	/// Parses optional UNIQUE, then INDEX, an optional name, optional ALL, a required column list,
	/// and then optional ordering and loading clauses. Each optional part is tried at most twice,
	/// first present and then absent, so the nested loops always end.
	/// </summary>
	private TdIndex IndexCreateDefinition(in Fragment<Token> s)
	{
		CursorForFragment<Token> cu = default(CursorForFragment<Token>);
		// Bit 16 records that UNIQUE has already been given up, bit 8 the name and bit 4 ALL. Bits
		// are only ever set on the retry paths, which is why each retry runs once.
		uint retried = 0u;
		int rootIndex = 0;
		Token uniqueToken = null;
		Token indexToken = null;
		SqlName name = null;
		Token allToken = null;
		TdMultipleColumns columns = null;
		TdOrdering ordering = null;
		TdLoading loading = null;
		// These copies hold the values from before each optional part was tried, so a retry can
		// put the field back to null.
		Token savedUniqueToken = uniqueToken;
		SqlName savedName = name;
		Token savedAllToken = allToken;
		Fragment<Token> fragment;
		// When the fragment cannot be allocated, null is returned, as on the failure path at the
		// end.
		if (!s.MλAlloc(ref cu))
		{
			cu.c.Reset(rootIndex);
			return null;
		}
		rootIndex = cu.c.RootIndex;
		cu.c.Save();
		bool uniqueFailed = false;
		if (!cu.c.MoveNext())
		{
			// With no token at all, bit 16 is set at once, so no retry without UNIQUE is
			// scheduled.
			retried |= 16u;
		}
		else
		{
			retried &= ~16u;
			savedUniqueToken = uniqueToken;
			// For input that begins with INDEX, this test fails on the INDEX token, bit 16 is then
			// set, the cursor returns to the mark and INDEX is matched on that same token with
			// uniqueToken left null.
			if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._UNIQUE, this, default(RObjectType)))
			{
				MλMatched(cu.c.Value);
				uniqueToken = cu.c.Value;
			}
			else
			{
				MλFailed(cu.c.Value);
				uniqueFailed = true;
			}
		}
		// Reached twice at most: once after UNIQUE was consumed, and once after returning to the
		// mark with UNIQUE skipped.
		while (true)
		{
			if (!uniqueFailed && cu.c.MoveNext())
			{
				if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType)))
				{
					MλMatched(cu.c.Value);
					indexToken = cu.c.Value;
					// The first mark is the point just after INDEX, which the name retry returns
					// to; the second mark belongs to the Name sub-parse.
					cu.c.Save();
					retried &= ~8u;
					savedName = name;
					cu.c.Save();
					fragment = cu.c.CreateFragment();
					SqlName parsedName = Name(in fragment);
					bool nameFailed = FailOps.MλIsFail(parsedName);
					if (nameFailed)
					{
						cu.c.Rollback();
					}
					else
					{
						cu.c.Sync();
						cu.c.Commit();
						name = parsedName;
					}
					// On the retry pass nameFailed is false but Name is not called again, so
					// parsing goes straight on to ALL with the name absent.
					while (true)
					{
						if (!nameFailed)
						{
							cu.c.Save();
							bool allFailed = false;
							if (!cu.c.MoveNext())
							{
								retried |= 4u;
							}
							else
							{
								retried &= ~4u;
								savedAllToken = allToken;
								if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._ALL, this, default(RObjectType)))
								{
									MλMatched(cu.c.Value);
									allToken = cu.c.Value;
								}
								else
								{
									MλFailed(cu.c.Value);
									allFailed = true;
								}
							}
							while (true)
							{
								// As with the name, the retry here reaches MultipleColumns
								// directly, skipping ALL from the mark taken before it.
								if (!allFailed)
								{
									cu.c.Save();
									fragment = cu.c.CreateFragment();
									// The column list is the only required part after INDEX; once
									// it succeeds the method always returns a node, whatever
									// follows.
									TdMultipleColumns parsedColumns = MultipleColumns(in fragment);
									if (!FailOps.MλIsFail(parsedColumns))
									{
										cu.c.Sync();
										cu.c.Commit();
										columns = parsedColumns;
										// Two marks are taken: Rollback discards the sub-parse and
										// Restore returns to the outer mark, so a missing ordering
										// clause consumes no tokens.
										cu.c.Save();
										cu.c.Save();
										fragment = cu.c.CreateFragment();
										TdOrdering parsedOrdering = Ordering(in fragment);
										if (FailOps.MλIsFail(parsedOrdering))
										{
											cu.c.Rollback();
											cu.c.Restore();
										}
										else
										{
											cu.c.Sync();
											cu.c.Commit();
											ordering = parsedOrdering;
										}
										cu.c.Save();
										cu.c.Save();
										fragment = cu.c.CreateFragment();
										// The loading clause is optional in the same way as
										// ordering, and uses the same pair of marks.
										TdLoading parsedLoading = Loading(in fragment);
										if (FailOps.MλIsFail(parsedLoading))
										{
											cu.c.Rollback();
											cu.c.Restore();
										}
										else
										{
											cu.c.Sync();
											cu.c.Commit();
											loading = parsedLoading;
										}
										cu.c.SyncParent();
										return CreateIndexCreateDefinition(uniqueToken, indexToken, name, allToken, columns, ordering, loading);
									}
									cu.c.Rollback();
								}
								// The column list failed after ALL was tried, so the parse returns
								// once to the mark before ALL and goes on without it.
								if ((retried & 4u) == 0u)
								{
									cu.c.Restore();
									retried |= 4u;
									allToken = savedAllToken;
									allFailed = false;
									continue;
								}
								cu.c.Rollback();
								break;
							}
						}
						// Everything after INDEX failed, so the parse tries once more with the
						// name left out, starting from just after INDEX.
						if ((retried & 8u) == 0u)
						{
							retried |= 8u;
							cu.c.Restore();
							name = savedName;
							nameFailed = false;
							continue;
						}
						cu.c.Rollback();
						break;
					}
				}
				else
				{
					MλFailed(cu.c.Value);
				}
			}
			// Either INDEX did not match or the rest failed with UNIQUE present, so the whole rule
			// runs again once without UNIQUE.
			if ((retried & 16u) == 0u)
			{
				cu.c.Restore();
				retried |= 16u;
				uniqueToken = savedUniqueToken;
				uniqueFailed = false;
				continue;
			}
			cu.c.Rollback();
			// All combinations have failed, so the cursor goes back to the root index and null
			// signals failure.
			cu.c.Reset(rootIndex);
			return null;
		}
	}

	/// <summary>
	/// Parses an optional TEMPORARY keyword followed by a required name. The result is null when no
	/// name can be parsed, even if TEMPORARY matched.
	/// </summary>
	private TdTemporary TdTemporaryOptional(in Fragment<Token> s)
	{
		CursorForFragment<Token> cu = default(CursorForFragment<Token>);
		uint retried = 0u;
		int rootIndex = 0;
		Token temporaryToken = null;
		SqlName name = null;
		Token savedTemporaryToken = temporaryToken;
		bool temporaryFailed = false;
		// If no cursor can be allocated, the rule is marked as failed and the loop's retry and
		// final failure paths handle it.
		if (!s.MλAlloc(ref cu))
		{
			temporaryFailed = true;
		}
		else
		{
			rootIndex = cu.c.RootIndex;
			cu.c.Save();
			if (!cu.c.MoveNext())
			{
				retried |= 1u;
			}
			else
			{
				retried &= ~1u;
				savedTemporaryToken = temporaryToken;
				if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._TEMPORARY, this, default(RObjectType)))
				{
					MλMatched(cu.c.Value);
					temporaryToken = cu.c.Value;
				}
				else
				{
					MλFailed(cu.c.Value);
					temporaryFailed = true;
				}
			}
		}
		// The first pass uses TEMPORARY if it matched. If TEMPORARY or the following name fails,
		// the single retry (bit 1) returns to the mark and parses the name alone, with
		// temporaryToken back to null.
		while (true)
		{
			if (!temporaryFailed)
			{
				cu.c.Save();
				Fragment<Token> fragment = cu.c.CreateFragment();
				SqlName parsedName = Name(in fragment);
				if (!FailOps.MλIsFail(parsedName))
				{
					cu.c.Sync();
					cu.c.Commit();
					name = parsedName;
					cu.c.SyncParent();
					// temporaryToken is null when the name was parsed without the keyword.
					return CreateTemporary(temporaryToken, name);
				}
				cu.c.Rollback();
			}
			if ((retried & 1u) == 0u)
			{
				cu.c.Restore();
				retried |= 1u;
				temporaryToken = savedTemporaryToken;
				temporaryFailed = false;
				continue;
			}
			cu.c.Rollback();
			cu.c.Reset(rootIndex);
			return null;
		}
	}

	/// <summary>
	/// Parses a procedure start, name, parameter list, any number of routine characteristics and a
	/// body, in that order. If this fails after the start matched, three recovery attempts follow,
	/// each on a fresh cursor at the start of the fragment.
	/// </summary>
	protected override SqlCreateProcedure CreateProcedure(in Fragment<Token> s, bool isNested)
	{
		bool started = false;
		CursorForFragment<Token> cu = default(CursorForFragment<Token>);
		int rootIndex = 0;
		SqlProcedureStart procedureStart = null;
		SqlName name = null;
		SqlParameterList parameters = null;
		IList<ISqlRoutineCharacteristic> characteristics = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cu))
		{
			rootIndex = cu.c.RootIndex;
			cu.c.Save();
			fragment = cu.c.CreateFragment();
			SqlProcedureStart parsedStart = ProcedureStart(in fragment);
			if (FailOps.MλIsFail(parsedStart))
			{
				cu.c.Rollback();
			}
			else
			{
				cu.c.Sync();
				cu.c.Commit();
				procedureStart = parsedStart;
				// Recovery is attempted only when the procedure start matched; a failure before
				// that point returns null straight away.
				started = true;
				cu.c.Save();
				fragment = cu.c.CreateFragment();
				SqlName parsedName = Name(in fragment);
				if (FailOps.MλIsFail(parsedName))
				{
					cu.c.Rollback();
				}
				else
				{
					cu.c.Sync();
					cu.c.Commit();
					name = parsedName;
					cu.c.Save();
					fragment = cu.c.CreateFragment();
					SqlParameterList parsedParameters = ParameterList(in fragment);
					if (FailOps.MλIsFail(parsedParameters))
					{
						cu.c.Rollback();
					}
					else
					{
						cu.c.Sync();
						cu.c.Commit();
						parameters = parsedParameters;
						// count records the list length after the last characteristic that was
						// added, and characteristics stays null if none matches.
						int count = ((characteristics != null) ? characteristics.Count : 0);
						while (true)
						{
							cu.c.Save();
							fragment = cu.c.CreateFragment();
							ISqlRoutineCharacteristic characteristic = RoutineCharacteristics(in fragment);
							if (FailOps.MλIsFail(characteristic))
							{
								cu.c.Rollback();
								break;
							}
							cu.c.Sync();
							cu.c.Commit();
							MatcherOps.AddBinding(ref characteristics, characteristic);
							count = ((characteristics != null) ? characteristics.Count : 0);
						}
						// The list is cut back to the length recorded after the last successful
						// characteristic before it goes into the node.
						MatcherOps.SetLength(characteristics, count);
						cu.c.Save();
						fragment = cu.c.CreateFragment();
						SqlStat statement = ProcedureBody(in fragment);
						if (FailOps.MλIsFail(statement))
						{
							cu.c.Rollback();
						}
						else
						{
							cu.c.Sync();
							cu.c.Commit();
							// The parsed statement is wrapped as a routine body, and that wrapper
							// can itself fail, which also leads to recovery.
							SqlRoutineBody routineBody = CreateProcedureBody(statement);
							if (!FailOps.MλIsFail(routineBody))
							{
								cu.c.SyncParent();
								return base.CreateCreateProcedure(procedureStart, name, parameters, characteristics, routineBody);
							}
						}
					}
				}
			}
		}
		// The main parse failed, so the cursor is reset before the recovery attempts.
		cu.c.Reset(rootIndex);
		// First recovery: the fragment must start with CREATE, and TryRecover is anchored on that
		// token and uses CreateProcedureRecovery with SqlCreateProcedure.Factory to build the
		// node.
		if (started)
		{
			if (s.MλAlloc(ref cu))
			{
				rootIndex = cu.c.RootIndex;
				if (cu.c.MoveNext())
				{
					if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)))
					{
						MλMatched(cu.c.Value);
						Token createToken = cu.c.Value;
						cu.c.Save();
						fragment = cu.c.CreateFragment();
						SqlCreateProcedure recovered = base.TryRecover<SqlCreateProcedure>(createToken, ref fragment, CreateProcedureRecovery, SqlCreateProcedure.Factory);
						if (FailOps.MλIsFail(recovered))
						{
							cu.c.Rollback();
						}
						else
						{
							cu.c.Sync();
							cu.c.Commit();
							cu.c.SyncParent();
							return recovered;
						}
					}
					else
					{
						MλFailed(cu.c.Value);
					}
				}
			}
			cu.c.Reset(rootIndex);
		}
		// Second recovery: the same as the first, but anchored on a leading REPLACE token.
		if (started)
		{
			if (s.MλAlloc(ref cu))
			{
				rootIndex = cu.c.RootIndex;
				if (cu.c.MoveNext())
				{
					if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._REPLACE, this, default(RObjectType)))
					{
						MλMatched(cu.c.Value);
						Token replaceToken = cu.c.Value;
						cu.c.Save();
						fragment = cu.c.CreateFragment();
						SqlCreateProcedure recovered = base.TryRecover<SqlCreateProcedure>(replaceToken, ref fragment, CreateProcedureRecovery, SqlCreateProcedure.Factory);
						if (FailOps.MλIsFail(recovered))
						{
							cu.c.Rollback();
						}
						else
						{
							cu.c.Sync();
							cu.c.Commit();
							cu.c.SyncParent();
							return recovered;
						}
					}
					else
					{
						MλFailed(cu.c.Value);
					}
				}
			}
			cu.c.Reset(rootIndex);
		}
		// Last recovery: TryRecover runs on the whole fragment with no anchor token.
		if (started)
		{
			if (s.MλAlloc(ref cu))
			{
				rootIndex = cu.c.RootIndex;
				cu.c.Save();
				fragment = cu.c.CreateFragment();
				SqlCreateProcedure recovered = base.TryRecover<SqlCreateProcedure>(ref fragment, CreateProcedureRecovery, SqlCreateProcedure.Factory);
				if (FailOps.MλIsFail(recovered))
				{
					cu.c.Rollback();
				}
				else
				{
					cu.c.Sync();
					cu.c.Commit();
					cu.c.SyncParent();
					return recovered;
				}
			}
			cu.c.Reset(rootIndex);
		}
		// Reached when the start never matched or when every recovery attempt failed.
		return null;
	}

	/// <summary>
	/// Parses a procedure body, first as a labeled statement and otherwise as a single statement.
	/// Null is returned when neither form parses.
	/// </summary>
	protected SqlStat ProcedureBody(in Fragment<Token> s)
	{
		CursorForFragment<Token> cu = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cu))
		{
			rootIndex = cu.c.RootIndex;
			cu.c.Save();
			fragment = cu.c.CreateFragment();
			// The labeled form is tried first, and a plain statement is tried only after it fails.
			SqlBaseLabeledStat labeledStat = LabeledStat(in fragment);
			if (FailOps.MλIsFail(labeledStat))
			{
				cu.c.Rollback();
			}
			else
			{
				cu.c.Sync();
				cu.c.Commit();
				cu.c.SyncParent();
				return labeledStat;
			}
		}
		// The reset lets the second alternative allocate its cursor from the start of the same
		// fragment.
		cu.c.Reset(rootIndex);
		if (s.MλAlloc(ref cu))
		{
			rootIndex = cu.c.RootIndex;
			cu.c.Save();
			fragment = cu.c.CreateFragment();
			// ProcedureFollow is passed to Statement along with the fragment. The statement is
			// wrapped by CreateLanguageStatement with a null second argument.
			ISqlStatement statement = Statement(in fragment, ProcedureFollow);
			if (FailOps.MλIsFail(statement))
			{
				cu.c.Rollback();
			}
			else
			{
				cu.c.Sync();
				cu.c.Commit();
				cu.c.SyncParent();
				return CreateLanguageStatement(statement, null);
			}
		}
		cu.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Adds REPLACE PROCEDURE as a procedure start; any other input is handled by the base rule.
	/// </summary>
	protected override SqlProcedureStart ProcedureStart(in Fragment<Token> s)
	{
		CursorForFragment<Token> cu = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref cu))
		{
			rootIndex = cu.c.RootIndex;
			if (cu.c.MoveNext())
			{
				if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._REPLACE, this, default(RObjectType)))
				{
					MλMatched(cu.c.Value);
					Token replaceToken = cu.c.Value;
					if (cu.c.MoveNext())
					{
						if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._PROCEDURE, this, default(RObjectType)))
						{
							MλMatched(cu.c.Value);
							Token procedureToken = cu.c.Value;
							// Both tokens matched, so the node is built from REPLACE and
							// PROCEDURE.
							cu.c.SyncParent();
							return CreateReplaceProcedureStart(replaceToken, procedureToken);
						}
						else
						{
							MλFailed(cu.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cu.c.Value);
				}
			}
		}
		// After the reset, the base rule gets the original fragment s, so it sees every token from
		// the start.
		cu.c.Reset(rootIndex);
		return base.ProcedureStart(in s);
	}

	/// <summary>
	/// Parses MAP, a name, FROM, a source name, SPARSE, AMPCOUNT, an equals sign and a literal, all
	/// required and in that order. The node is built from all of them plus tk, which the caller
	/// supplies.
	/// </summary>
	private ISqlDdl CreateMap(Token tk, in Fragment<Token> s)
	{
		CursorForFragment<Token> cu = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token mapToken = null;
		SqlName name = null;
		Token fromToken = null;
		SqlName sourceName = null;
		Token sparseToken = null;
		Token ampCountToken = null;
		Token equalsToken = null;
		if (s.MλAlloc(ref cu))
		{
			rootIndex = cu.c.RootIndex;
			if (cu.c.MoveNext())
			{
				if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._MAP, this, default(RObjectType)))
				{
					MλMatched(cu.c.Value);
					mapToken = cu.c.Value;
					cu.c.Save();
					Fragment<Token> fragment = cu.c.CreateFragment();
					SqlName parsedName = Name(in fragment);
					if (FailOps.MλIsFail(parsedName))
					{
						cu.c.Rollback();
					}
					else
					{
						cu.c.Sync();
						cu.c.Commit();
						name = parsedName;
						if (cu.c.MoveNext())
						{
							if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._FROM_, this, default(RObjectType)))
							{
								MλMatched(cu.c.Value);
								fromToken = cu.c.Value;
								cu.c.Save();
								fragment = cu.c.CreateFragment();
								SqlName parsedSource = Name(in fragment);
								if (FailOps.MλIsFail(parsedSource))
								{
									cu.c.Rollback();
								}
								else
								{
									cu.c.Sync();
									cu.c.Commit();
									sourceName = parsedSource;
									if (cu.c.MoveNext())
									{
										// SPARSE and AMPCOUNT come from the dialect's own Tokens
										// set, while the other keywords come from AnsiTokens.
										if (cu.c.Value is not null && cu.c.Value.MλMatch(Tokens._SPARSE, this, default(RObjectType)))
										{
											MλMatched(cu.c.Value);
											sparseToken = cu.c.Value;
											if (cu.c.MoveNext())
											{
												if (cu.c.Value is not null && cu.c.Value.MλMatch(Tokens._AMPCOUNT, this, default(RObjectType)))
												{
													MλMatched(cu.c.Value);
													ampCountToken = cu.c.Value;
													if (cu.c.MoveNext())
													{
														if (cu.c.Value is not null && cu.c.Value.MλMatch(AnsiTokens._EQ, this, default(RObjectType)))
														{
															MλMatched(cu.c.Value);
															equalsToken = cu.c.Value;
															cu.c.Save();
															fragment = cu.c.CreateFragment();
															SqlExpr literal = LiteralExpression(in fragment);
															if (FailOps.MλIsFail(literal))
															{
																cu.c.Rollback();
															}
															else
															{
																cu.c.Sync();
																cu.c.Commit();
																cu.c.SyncParent();
																// The literal is the last element, so reaching it
																// completes the rule.
																return CreateMap(tk, mapToken, name, fromToken, sourceName, sparseToken, ampCountToken, equalsToken, literal);
															}
														}
														else
														{
															MλFailed(cu.c.Value);
														}
													}
												}
												else
												{
													MλFailed(cu.c.Value);
												}
											}
										}
										else
										{
											MλFailed(cu.c.Value);
										}
									}
								}
							}
							else
							{
								MλFailed(cu.c.Value);
							}
						}
					}
				}
				else
				{
					MλFailed(cu.c.Value);
				}
			}
		}
		// Any token or sub-rule that does not match ends here with a reset and null, because none
		// of the parts are optional.
		cu.c.Reset(rootIndex);
		return null;
	}
}
