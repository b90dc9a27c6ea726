/*
 * Parses method specifications: MEMBER or STATIC subprograms, MAP or ORDER member functions, and
 * constructors. Each method allocates a cursor over its input fragment and tests keywords on the
 * current token. Nested rules (routine headings, call specifications, procedural bodies, data
 * types) each get a sub-fragment made at the cursor. A mark is saved before each alternative or
 * optional part, committed when that part succeeds, and rolled back or restored when it fails, so
 * the next alternative starts from the same token. A match ends with SyncParent and a Create…
 * factory call; a failure resets the cursor to its root index and returns null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Matches MEMBER or STATIC, then a procedure or function heading, then an optional IS/AS
		/// call specification. Returns null when the first token is neither keyword or no heading
		/// follows it.
		/// </summary>
		protected virtual OraSubProgramSpec SubProgramSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			bool staticTried = false;
			int rootIndex = 0;
			Token owner = null;
			OraPlRoutineHeading heading = null;
			OraPlRoutineHeading routineHeading = null;
			Token isAs = null;
			OraPlCallSpecification callSpec = null;
			OraPlCallSpecification callSpecification = null;
			CallSpecBacktrack<OraPlCallSpecification, Token> saved = null;
			// If no cursor can be allocated, null is returned at once and no reset is needed.
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			rootIndex = c.c.RootIndex;
			// An empty fragment has no token to test, so the cursor is reset to its root and the
			// rule fails.
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			// The mark sits on the first token, so a failed MEMBER branch can be undone and the
			// same token tested for STATIC. The loop runs at most twice, with MEMBER tried first.
			c.c.Save();
			bool keywordMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._MEMBER, this, default(RObjectType));
			while (true)
			{
				if (!keywordMatched)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					owner = c.c.Value;
					c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					// The heading is parsed from a sub-fragment starting after the keyword; its
					// success or failure decides the whole branch.
					heading = SubProgramSpecDefinition(in fragment);
					if (!FailOps.MλIsFail(heading))
					{
						c.c.Sync();
						c.c.Commit();
						routineHeading = heading;
						c.c.Save();
						// The call specification is optional: at the end of input the cursor goes
						// back to just after the heading and the spec is built without it.
						if (!c.c.MoveNext())
						{
							c.c.Restore();
						}
						else
						{
							// Captures callSpecification and isAs before the IS/AS attempt; both
							// are still null here. Restoring them later therefore yields a node
							// with no IS/AS token and no call specification.
							saved = new CallSpecBacktrack<OraPlCallSpecification, Token>(callSpecification, isAs);
							bool asTried = false;
							// IS is tried first; if it fails, or its call specification fails, AS
							// is tested on the second pass.
							bool isAsMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType));
							while (true)
							{
								if (isAsMatched)
								{
									MλMatched(c.c.Value);
									isAs = c.c.Value;
									c.c.Save();
									fragment = c.c.CreateFragment();
									callSpec = PlCallSpecification(in fragment);
									if (!FailOps.MλIsFail(callSpec))
									{
										c.c.Sync();
										c.c.Commit();
										callSpecification = callSpec;
										break;
									}
									c.c.Rollback();
								}
								else
								{
									MλFailed(c.c.Value);
								}
								if (asTried)
								{
									// Neither IS nor AS led to a valid call specification, so the
									// cursor returns to just after the heading and the heading
									// alone forms the result.
									c.c.Restore();
									callSpecification = saved.callSpec;
									isAs = saved.isAs;
									break;
								}
								asTried = true;
								isAsMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType));
							}
						}
						c.c.SyncParent();
						return CreateSubProgramSpec(owner, routineHeading, isAs, callSpecification);
					}
					// The heading failed after the keyword matched: the heading's mark is dropped
					// and the cursor returns to the keyword token for the STATIC test.
					c.c.Rollback();
					c.c.Restore();
				}
				if (staticTried)
				{
					break;
				}
				staticTried = true;
				keywordMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._STATIC, this, default(RObjectType));
			}
			// Both keywords failed, so the first mark is dropped and the cursor is put back at its
			// root before returning null.
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Tries a procedure heading first, then a function heading, each on a fresh cursor over
		/// the same fragment, and returns the first that parses.
		/// </summary>
		protected virtual OraPlRoutineHeading SubProgramSpecDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraPlRoutineHeading procedureHeading = PlProcedureHeading(in fragment);
				if (FailOps.MλIsFail(procedureHeading))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return procedureHeading;
				}
			}
			// Rewinds to the fragment's root so the function heading starts from the same token
			// the procedure heading saw.
			c.c.Reset(rootIndex);
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				fragment = c.c.CreateFragment();
				OraPlFunctionHeading functionHeading = PlFunctionHeading(in fragment);
				if (FailOps.MλIsFail(functionHeading))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return functionHeading;
				}
			}
			// Neither heading matched; null signals failure to the caller.
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches MAP or ORDER, the MEMBER keyword, a function heading, and an optional IS/AS
		/// procedural body. MAP is tried first, then ORDER on the same first token.
		/// </summary>
		protected virtual OraMapOrderFunctionSpec MapOrderFunctionSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			bool orderTried = false;
			int rootIndex = 0;
			Token map = null;
			Token member = null;
			OraPlFunctionHeading heading = null;
			OraPlFunctionHeading functionHeading = null;
			Token isAs = null;
			OraPlProceduralSourceBody body = null;
			OraPlProceduralSourceBody sourceBody = null;
			BodyBacktrack<OraPlProceduralSourceBody, Token> saved = null;
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			rootIndex = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.Save();
			bool keywordMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._MAP, this, default(RObjectType));
			while (true)
			{
				if (!keywordMatched)
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					map = c.c.Value;
					// MEMBER must follow directly. A missing token or a different keyword falls
					// through to the restore below, so ORDER can be tried.
					if (c.c.MoveNext())
					{
						if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._MEMBER, this, default(RObjectType))))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							member = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment = c.c.CreateFragment();
							// Only a function heading is accepted here, unlike SubProgramSpec,
							// which also takes procedure headings.
							heading = PlFunctionHeading(in fragment);
							if (FailOps.MλIsFail(heading))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								functionHeading = heading;
								c.c.Save();
								if (!c.c.MoveNext())
								{
									c.c.Restore();
								}
								else
								{
									// Saves the body and isAs values from before the attempt,
									// which are still null, so a failed IS/AS attempt leaves the
									// result without a body.
									saved = new BodyBacktrack<OraPlProceduralSourceBody, Token>(sourceBody, isAs);
									bool asTried = false;
									bool isAsMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType));
									while (true)
									{
										if (isAsMatched)
										{
											MλMatched(c.c.Value);
											isAs = c.c.Value;
											c.c.Save();
											fragment = c.c.CreateFragment();
											body = PlProceduralSourceBody(in fragment);
											if (!FailOps.MλIsFail(body))
											{
												c.c.Sync();
												c.c.Commit();
												sourceBody = body;
												break;
											}
											c.c.Rollback();
										}
										else
										{
											MλFailed(c.c.Value);
										}
										if (asTried)
										{
											c.c.Restore();
											sourceBody = saved.body;
											isAs = saved.isAs;
											break;
										}
										asTried = true;
										isAsMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType));
									}
								}
								c.c.SyncParent();
								return CreateMapOrderFunctionSpec(map, member, functionHeading, isAs, sourceBody);
							}
						}
					}
					// Any failure after the MAP or ORDER keyword returns the cursor to the keyword
					// token before the next keyword is tried.
					c.c.Restore();
				}
				if (orderTried)
				{
					break;
				}
				orderTried = true;
				// Second and last alternative; if ORDER also fails, the loop exits and the rule
				// returns null.
				keywordMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._ORDER, this, default(RObjectType));
			}
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches optional FINAL, optional INSTANTIABLE, CONSTRUCTOR FUNCTION and a data type,
		/// then an optional out definition, RETURN SELF AS RESULT, and an optional IS/AS procedural
		/// body. An optional part that was consumed is retried as absent when the rest fails. If
		/// all three optional parts were consumed, this gives up to eight passes over the required
		/// tail.
		/// </summary>
		protected virtual OraConstructorSpec ConstructorSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token final = null;
			Token instantiable = null;
			Token constructor = null;
			Token function = null;
			SqlDataType type = null;
			SqlDataType returningType = null;
			OraConstructorSpecOutDefinition definition = null;
			OraConstructorSpecOutDefinition outDefinition = null;
			Token returnToken = null;
			Token self = null;
			Token asToken = null;
			Token result = null;
			Token isAs = null;
			OraPlProceduralSourceBody body = null;
			OraPlProceduralSourceBody sourceBody = null;
			BodyBacktrack<OraPlProceduralSourceBody, Token> saved = null;
			// These hold each optional value from before its attempt, so a retry without that part
			// can reset it.
			OraConstructorSpecOutDefinition savedOutDefinition = outDefinition;
			Token savedInstantiable = instantiable;
			Token savedFinal = final;
			if (!s.MλAlloc(ref c))
			{
				return null;
			}
			rootIndex = c.c.RootIndex;
			c.c.Save();
			// finalSkipped starts true, so with no tokens, or a first token other than FINAL, the
			// outer loop runs only once.
			bool finalSkipped = true;
			if (c.c.MoveNext())
			{
				finalSkipped = false;
				savedFinal = final;
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._FINAL, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					final = c.c.Value;
				}
				else
				{
					MλFailed(c.c.Value);
					c.c.Restore();
					finalSkipped = true;
					final = savedFinal;
				}
			}
			while (true)
			{
				// The INSTANTIABLE test starts from wherever the FINAL step left the cursor: after
				// FINAL, or on the same token when FINAL is absent.
				c.c.Save();
				bool instantiableSkipped = true;
				if (c.c.MoveNext())
				{
					instantiableSkipped = false;
					savedInstantiable = instantiable;
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._INSTANTIABLE, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						instantiable = c.c.Value;
					}
					else
					{
						MλFailed(c.c.Value);
						c.c.Restore();
						instantiableSkipped = true;
						instantiable = savedInstantiable;
					}
				}
				while (true)
				{
					// The do-while(false) block is a single attempt: each break abandons this pass
					// and falls through to the retry logic of the enclosing optional part.
					do
					{
						if (!c.c.MoveNext())
						{
							break;
						}
						if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._CONSTRUCTOR, this, default(RObjectType))))
						{
							MλFailed(c.c.Value);
							break;
						}
						MλMatched(c.c.Value);
						constructor = c.c.Value;
						if (!c.c.MoveNext())
						{
							break;
						}
						if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._FUNCTION, this, default(RObjectType))))
						{
							MλFailed(c.c.Value);
							break;
						}
						MλMatched(c.c.Value);
						function = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						// The constructor's return type is parsed from a sub-fragment; if it
						// fails, this pass ends.
						type = Type(ref fragment);
						if (FailOps.MλIsFail(type))
						{
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						returningType = type;
						c.c.Save();
						// outDefinitionSkipped is false only when a definition was parsed, so the
						// loop below can make a second pass without it. If parsing failed, it is
						// set true below and only one pass runs.
						bool outDefinitionSkipped = false;
						savedOutDefinition = outDefinition;
						c.c.Save();
						fragment = c.c.CreateFragment();
						definition = ConstructorSpecOutDefinition(in fragment);
						if (FailOps.MλIsFail(definition))
						{
							c.c.Rollback();
							outDefinitionSkipped = true;
							c.c.Restore();
							outDefinition = savedOutDefinition;
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							outDefinition = definition;
						}
						// Each pass requires RETURN SELF AS RESULT in that order; a mismatch on
						// any of the four tokens ends the pass.
						while (true)
						{
							do
							{
								if (!c.c.MoveNext())
								{
									break;
								}
								if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RETURN, this, default(RObjectType))))
								{
									MλFailed(c.c.Value);
									break;
								}
								MλMatched(c.c.Value);
								returnToken = c.c.Value;
								if (!c.c.MoveNext())
								{
									break;
								}
								if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SELF, this, default(RObjectType))))
								{
									MλFailed(c.c.Value);
									break;
								}
								MλMatched(c.c.Value);
								self = c.c.Value;
								if (!c.c.MoveNext())
								{
									break;
								}
								if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType))))
								{
									MλFailed(c.c.Value);
									break;
								}
								MλMatched(c.c.Value);
								asToken = c.c.Value;
								if (!c.c.MoveNext())
								{
									break;
								}
								if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._RESULT, this, default(RObjectType))))
								{
									MλFailed(c.c.Value);
									break;
								}
								MλMatched(c.c.Value);
								result = c.c.Value;
								c.c.Save();
								// The procedural body is optional, as in the other rules; IS is
								// tried before AS.
								if (!c.c.MoveNext())
								{
									c.c.Restore();
								}
								else
								{
									saved = new BodyBacktrack<OraPlProceduralSourceBody, Token>(sourceBody, isAs);
									bool asTried = false;
									bool isAsMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._IS, this, default(RObjectType));
									while (true)
									{
										if (isAsMatched)
										{
											MλMatched(c.c.Value);
											isAs = c.c.Value;
											c.c.Save();
											fragment = c.c.CreateFragment();
											body = PlProceduralSourceBody(in fragment);
											if (!FailOps.MλIsFail(body))
											{
												c.c.Sync();
												c.c.Commit();
												sourceBody = body;
												break;
											}
											c.c.Rollback();
										}
										else
										{
											MλFailed(c.c.Value);
										}
										if (asTried)
										{
											c.c.Restore();
											sourceBody = saved.body;
											isAs = saved.isAs;
											break;
										}
										asTried = true;
										isAsMatched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType));
									}
								}
								c.c.SyncParent();
								return CreateConstructorSpec(final, instantiable, constructor, function, returningType, outDefinition, returnToken, self, asToken, result, isAs, sourceBody);
							}
							while (false);
							// Retrying without the out definition restores the cursor to before
							// the definition, so RETURN is tested on the token the definition had
							// consumed.
							if (outDefinitionSkipped)
							{
								break;
							}
							outDefinitionSkipped = true;
							c.c.Restore();
							outDefinition = savedOutDefinition;
						}
						c.c.Rollback();
					}
					while (false);
					// A consumed INSTANTIABLE gets a second pass treating it as absent, so that
					// token is then tested as CONSTRUCTOR.
					if (instantiableSkipped)
					{
						break;
					}
					c.c.Restore();
					instantiableSkipped = true;
					instantiable = savedInstantiable;
				}
				// When the inner alternatives are exhausted, a consumed FINAL is dropped and the
				// INSTANTIABLE and CONSTRUCTOR tests restart from the first token.
				c.c.Rollback();
				if (finalSkipped)
				{
					break;
				}
				c.c.Restore();
				finalSkipped = true;
				final = savedFinal;
			}
			// Every combination failed: the cursor is reset to its root and null tells the caller
			// no constructor spec was found.
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
