/*
 * Parses an XML schema specification clause and a CONSTRAINT name definition by recursive descent
 * over a token cursor. XMLSchemSpec is the entry point: it chains optional sub-rules (XMLSchema,
 * ELEMENT with ElementOrURL, StoreAllVarrays, AllowDisallowNonSchema, AllowDisallowAnySchema,
 * XmlSpecSchemaId) as nested two-attempt loops, where attempt 0 parses a part and attempt 1 treats
 * it as absent. Every rule follows one protocol: allocate a cursor over the incoming fragment,
 * remember its RootIndex, Save before calling a sub-rule on a child fragment, then Sync and Commit
 * on success or Rollback on failure. A rule that succeeds calls SyncParent and builds its node
 * with a Create method. A rule that fails calls Reset(rootIndex) and returns null, and callers
 * check each sub-result with MλIsFail.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Parsers.Coco;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Matches CONSTRAINT followed by a Name. If the keyword matched but the name did not, the
		/// cursor is reset and TryRecover gets a chance to build a node. If the keyword is missing,
		/// the method returns null without trying recovery.
		/// </summary>
		protected override SqlConstraintNameDefinition ConstraintNameDefinition(in Fragment<Token> s)
		{
			bool constraintMatched = false;
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token constraintToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isConstraint = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default(RObjectType));
					if (isConstraint)
					{
						MλMatched(cursor.c.Value);
						constraintToken = cursor.c.Value;
						// constraintMatched records that the keyword was seen, so recovery below
						// is tried only for input that began with CONSTRAINT.
						constraintMatched = true;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						// The name is parsed on a child fragment created after the save, so a
						// failed name can be rolled back while the keyword match is still
						// remembered.
						SqlName name = this.Name(ref fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(name))
							cursor.c.Rollback();
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return this.CreateConstraintNameDefinition(constraintToken, name);
						}
					}
					else
						MλFailed(cursor.c.Value);
				}
			}
			// Every failure path reaches this line, so the cursor returns to its entry position
			// before any recovery attempt or null return.
			cursor.c.Reset(rootIndex);
			if (constraintMatched)
			{
				// TryRecover gets the original fragment s, ConstraintRecovery and the node
				// factory. A result that MλIsFail flags is discarded, and the method falls through
				// to null.
				SqlConstraintNameDefinition recovered = base.TryRecover<SqlConstraintNameDefinition>(in s, ConstraintRecovery, SqlConstraintNameDefinition.Factory);
				if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlConstraintNameDefinition>(recovered))
					return recovered;
			}
			return null;
		}

		/// <summary>
		/// Parses [XMLSCHEMA expr] [ELEMENT ElementOrURL] [StoreAllVarrays]
		/// [AllowDisallowNonSchema] [AllowDisallowAnySchema] [XmlSpecSchemaId] in that order. Each
		/// part is optional, but at least one must be present. Each part is a two-attempt loop
		/// nested inside the previous one: attempt 0 parses it, and attempt 1 restores the position
		/// and the value held before, so the part counts as absent. The result is decided only at
		/// the innermost level, where found is recomputed after each schema-id attempt.
		/// </summary>
		protected virtual OraXMLSchemaSpec XMLSchemSpec(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment = default(CursorForFragment<Token>);
			int rootIndex = 0;
			int sliceStart = 0;
			Slice<Token> slice = default(Slice<Token>);
			OraXmlSchema xmlSchema = null;
			Token elementToken = null;
			OraXMLSchemaSpecElementItem schemaSpecElementItem = null;
			Tuple<OraXMLSchemaSpecElementItem, Token> savedElement = null;
			OraStoreAllVarrays storeAllVarrays = null;
			OraAllowDisallowNonSchema disallowNonSchema = null;
			OraAllowDisallowAnySchema allowAnySchema = null;
			OraXMLSchemaSpecId schemaId = null;
			Fragment<Token> fragment;
			bool found = false;
			// resumeAtSchemaId is true when MλAlloc fails. While it is set, each level skips its
			// parse step, and the schema-id loop clears it at its first attempt.
			bool resumeAtSchemaId = !s.MλAlloc(ref cursorForFragment);
			if (!resumeAtSchemaId)
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
			}
			// Each level copies its value before its loop, so that attempt 1 can put back what
			// held before attempt 0. A part parsed on attempt 0 would otherwise stay set in the
			// skip branch.
			OraXmlSchema savedXmlSchema = xmlSchema;
			// found needs only one non-null part, so once any part parses, the innermost check
			// succeeds on its first pass and no outer skip attempt runs. For example, with input
			// starting XMLSCHEMA expr, xmlSchema is set. Each later part is tried and may fail,
			// but found is still true at the innermost level. The outer skip branches are reached
			// only while every part so far has failed.
			for (int schemaAttempt = 0; schemaAttempt < 2 && !found; schemaAttempt++)
			{
				if (schemaAttempt == 0)
				{
					if (!resumeAtSchemaId)
					{
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						OraXmlSchema parsedSchema = this.XMLSchema(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraXmlSchema>(parsedSchema))
						{
							cursorForFragment.c.Rollback();
							continue;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						xmlSchema = parsedSchema;
					}
				}
				else
				{
					// Skip branch: return the cursor to this level's saved position and put back
					// the value from before the XMLSchema attempt.
					cursorForFragment.c.Restore();
					xmlSchema = savedXmlSchema;
				}

				// ELEMENT is read directly here, so a MoveNext is needed first. With no token
				// left, hasNext is false and the element loop starts at attempt 1, where neither
				// branch runs and the element stays absent.
				bool hasNext = true;
				if (!resumeAtSchemaId)
				{
					cursorForFragment.c.Save();
					hasNext = cursorForFragment.c.MoveNext();
					// savedElement holds the element item and token as they were before attempt 0,
					// for the skip branch to put back.
					if (hasNext)
						savedElement = Tuple.Create(schemaSpecElementItem, elementToken);
				}
				for (int elementAttempt = hasNext ? 0 : 1; elementAttempt < 2 && !found; elementAttempt++)
				{
					if (elementAttempt == 0)
					{
						if (!resumeAtSchemaId)
						{
							bool isElement = cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ELEMENT, this, default(RObjectType));
							// A token other than ELEMENT is reported as failed. The loop then
							// moves to the skip attempt, which restores the position saved before
							// MoveNext.
							if (!isElement)
							{
								MλFailed(cursorForFragment.c.Value);
								continue;
							}
							MλMatched(cursorForFragment.c.Value);
							elementToken = cursorForFragment.c.Value;
							cursorForFragment.c.Save();
							fragment = cursorForFragment.c.CreateFragment();
							// elementToken is already set when ElementOrURL runs. If that call
							// fails, the skip branch resets elementToken from savedElement, so a
							// bare ELEMENT keyword does not count toward found.
							OraXMLSchemaSpecElementItem parsedElementItem = this.ElementOrURL(in fragment);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraXMLSchemaSpecElementItem>(parsedElementItem))
							{
								cursorForFragment.c.Rollback();
								continue;
							}
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							schemaSpecElementItem = parsedElementItem;
						}
					}
					else if (hasNext)
					{
						cursorForFragment.c.Restore();
						schemaSpecElementItem = savedElement.Item1;
						elementToken = savedElement.Item2;
					}

					if (!resumeAtSchemaId)
						cursorForFragment.c.Save();
					OraStoreAllVarrays savedStoreAllVarrays = storeAllVarrays;
					for (int storeAttempt = 0; storeAttempt < 2 && !found; storeAttempt++)
					{
						if (storeAttempt == 0)
						{
							if (!resumeAtSchemaId)
							{
								cursorForFragment.c.Save();
								fragment = cursorForFragment.c.CreateFragment();
								OraStoreAllVarrays parsedStore = this.StoreAllVarrays(in fragment);
								if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraStoreAllVarrays>(parsedStore))
								{
									cursorForFragment.c.Rollback();
									continue;
								}
								cursorForFragment.c.Sync();
								cursorForFragment.c.Commit();
								storeAllVarrays = parsedStore;
							}
						}
						else
						{
							cursorForFragment.c.Restore();
							storeAllVarrays = savedStoreAllVarrays;
						}

						if (!resumeAtSchemaId)
							cursorForFragment.c.Save();
						OraAllowDisallowNonSchema savedNonSchema = disallowNonSchema;
						for (int nonSchemaAttempt = 0; nonSchemaAttempt < 2 && !found; nonSchemaAttempt++)
						{
							if (nonSchemaAttempt == 0)
							{
								if (!resumeAtSchemaId)
								{
									cursorForFragment.c.Save();
									fragment = cursorForFragment.c.CreateFragment();
									OraAllowDisallowNonSchema parsedNonSchema = this.AllowDisallowNonSchema(in fragment);
									if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraAllowDisallowNonSchema>(parsedNonSchema))
									{
										cursorForFragment.c.Rollback();
										continue;
									}
									cursorForFragment.c.Sync();
									cursorForFragment.c.Commit();
									disallowNonSchema = parsedNonSchema;
								}
							}
							else
							{
								cursorForFragment.c.Restore();
								disallowNonSchema = savedNonSchema;
							}

							if (!resumeAtSchemaId)
								cursorForFragment.c.Save();
							OraAllowDisallowAnySchema savedAnySchema = allowAnySchema;
							for (int anySchemaAttempt = 0; anySchemaAttempt < 2 && !found; anySchemaAttempt++)
							{
								if (anySchemaAttempt == 0)
								{
									if (!resumeAtSchemaId)
									{
										cursorForFragment.c.Save();
										fragment = cursorForFragment.c.CreateFragment();
										OraAllowDisallowAnySchema parsedAnySchema = this.AllowDisallowAnySchema(in fragment);
										if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraAllowDisallowAnySchema>(parsedAnySchema))
										{
											cursorForFragment.c.Rollback();
											continue;
										}
										cursorForFragment.c.Sync();
										cursorForFragment.c.Commit();
										allowAnySchema = parsedAnySchema;
									}
								}
								else
								{
									cursorForFragment.c.Restore();
									allowAnySchema = savedAnySchema;
								}

								if (!resumeAtSchemaId)
								{
									sliceStart = cursorForFragment.c.RootIndex + 1;
									cursorForFragment.c.Save();
								}
								OraXMLSchemaSpecId savedSchemaId = schemaId;
								for (int schemaIdAttempt = 0; schemaIdAttempt < 2 && !found; schemaIdAttempt++)
								{
									if (schemaIdAttempt == 0)
									{
										// With no allocated cursor, the schema-id parse is skipped
										// and the flag is cleared, so this loop goes straight to
										// its skip attempt.
										if (resumeAtSchemaId)
										{
											resumeAtSchemaId = false;
											continue;
										}
										cursorForFragment.c.Save();
										fragment = cursorForFragment.c.CreateFragment();
										OraXMLSchemaSpecId parsedSchemaId = this.XmlSpecSchemaId(in fragment);
										if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraXMLSchemaSpecId>(parsedSchemaId))
										{
											cursorForFragment.c.Rollback();
											continue;
										}
										cursorForFragment.c.Sync();
										cursorForFragment.c.Commit();
										schemaId = parsedSchemaId;
									}
									else
									{
										cursorForFragment.c.Restore();
										schemaId = savedSchemaId;
									}
									cursorForFragment.c.CreateSlice(sliceStart, ref slice);
									// elementToken stands for the ELEMENT part here, and
									// schemaSpecElementItem is not tested. The two are set
									// together on success and reset together by the skip branch.
									found = xmlSchema is not null || elementToken is not null || storeAllVarrays is not null || disallowNonSchema is not null || allowAnySchema is not null || schemaId is not null;
								}
								// When nothing has been found, each level rolls back its save on
								// the way out before its next attempt runs.
								if (!found)
									cursorForFragment.c.Rollback();
							}
							if (!found)
								cursorForFragment.c.Rollback();
						}
						if (!found)
							cursorForFragment.c.Rollback();
					}
					if (!found)
						cursorForFragment.c.Rollback();
				}
				if (!found)
					cursorForFragment.c.Rollback();
			}
			// No combination produced any part, so the outer save is undone and the cursor is
			// rewound to the entry position.
			if (!found)
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			cursorForFragment.c.SyncParent();
			// A later level is re-entered only while every part is still null, so each skipped
			// part reaches CreateXmlSchemaSpec as null.
			return this.CreateXmlSchemaSpec(xmlSchema, elementToken, schemaSpecElementItem, storeAllVarrays, disallowNonSchema, allowAnySchema, schemaId);
		}

		/// <summary>
		/// Matches ID followed by a literal expression. The expression is committed first and
		/// type-checked afterwards. A result that is not a SqlLiteralExpr skips the inner branch,
		/// so the method falls to Reset(rootIndex) and returns null.
		/// </summary>
		protected virtual OraXMLSchemaSpecId XmlSpecSchemaId(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token idToken = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isId = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ID, this, default(RObjectType));
					if (isId)
					{
						MλMatched(cursor.c.Value);
						idToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						SqlExpr literal = this.LiteralExpression(ref fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(literal))
							cursor.c.Rollback();
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							if (literal is SqlLiteralExpr literalExpr)
							{
								cursor.c.SyncParent();
								return this.CreateXmlSchemaSpecId(idToken, literalExpr);
							}
						}
					}
					else
						MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses an optional XmlSchemaURLNumeralElement followed by an optional Name, and at least
		/// one of them must be present. It uses the same two-attempt nesting as XMLSchemSpec.
		/// Because found needs only one part, a parsed numeral element makes the method succeed
		/// whether or not a name follows.
		/// </summary>
		protected virtual OraXMLSchemaSpecElementItem ElementOrURL(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment = default(CursorForFragment<Token>);
			int rootIndex = 0;
			int sliceStart = 0;
			Slice<Token> slice = default(Slice<Token>);
			OraXmlSchemaURLNumeralElement numeralElementOrUrl = null;
			SqlName name = null;
			Fragment<Token> fragment;
			bool found = false;
			// resumeAtName plays the same role as resumeAtSchemaId: it is true when MλAlloc fails,
			// and it is cleared by the name loop's first attempt.
			bool resumeAtName = !s.MλAlloc(ref cursorForFragment);
			if (!resumeAtName)
			{
				rootIndex = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
			}
			OraXmlSchemaURLNumeralElement savedNumeralElementOrUrl = numeralElementOrUrl;
			for (int numeralAttempt = 0; numeralAttempt < 2 && !found; numeralAttempt++)
			{
				if (numeralAttempt == 0)
				{
					if (!resumeAtName)
					{
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						OraXmlSchemaURLNumeralElement parsedElement = this.XmlSchemaURLNumeralElement(in fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraXmlSchemaURLNumeralElement>(parsedElement))
						{
							cursorForFragment.c.Rollback();
							continue;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						numeralElementOrUrl = parsedElement;
					}
				}
				else
				{
					cursorForFragment.c.Restore();
					numeralElementOrUrl = savedNumeralElementOrUrl;
				}

				if (!resumeAtName)
				{
					sliceStart = cursorForFragment.c.RootIndex + 1;
					cursorForFragment.c.Save();
				}
				SqlName savedName = name;
				for (int nameAttempt = 0; nameAttempt < 2 && !found; nameAttempt++)
				{
					if (nameAttempt == 0)
					{
						if (resumeAtName)
						{
							resumeAtName = false;
							continue;
						}
						cursorForFragment.c.Save();
						fragment = cursorForFragment.c.CreateFragment();
						SqlName sqlName = this.Name(ref fragment, NotParseAllowStore);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(sqlName))
						{
							cursorForFragment.c.Rollback();
							continue;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						name = sqlName;
					}
					else
					{
						cursorForFragment.c.Restore();
						name = savedName;
					}
					cursorForFragment.c.CreateSlice(sliceStart, ref slice);
					// If the numeral element fails but Name accepts the same tokens, the skip
					// branch of the outer loop lets the result carry only the name. The outer loop
					// is retried only when both parts are null.
					found = numeralElementOrUrl is not null || name is not null;
				}
				if (!found)
					cursorForFragment.c.Rollback();
			}
			if (!found)
			{
				cursorForFragment.c.Rollback();
				cursorForFragment.c.Reset(rootIndex);
				return null;
			}
			cursorForFragment.c.SyncParent();
			return this.CreateElementOrUrl(numeralElementOrUrl, name);
		}

		/// <summary>
		/// Matches an expression, the NUMERAL keyword and a Name, in that order. The expression
		/// starts at the current position with no keyword in front. The expression is committed
		/// before NUMERAL is checked, but a missing NUMERAL or Name still ends in Reset(rootIndex)
		/// and null.
		/// </summary>
		protected virtual OraXmlSchemaURLNumeralElement XmlSchemaURLNumeralElement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlExpr numeralOrUrl = this.Expression(ref fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(numeralOrUrl))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// The token after the expression must exist and be NUMERAL. Otherwise the
					// failure is reported and the method rewinds.
					if (cursor.c.MoveNext())
					{
						bool isNumeral = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._NUMERAL, this, default(RObjectType));
						if (isNumeral)
						{
							MλMatched(cursor.c.Value);
							Token numeralToken = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							SqlName bindingOrUrl = this.Name(ref fragment);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(bindingOrUrl))
								cursor.c.Rollback();
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return this.CreateXmlSchemaURLNumeralElement(numeralOrUrl, numeralToken, bindingOrUrl);
							}
						}
						else
							MλFailed(cursor.c.Value);
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches the XMLSCHEMA keyword followed by an Expression. A missing token, a different
		/// keyword or a failed expression each end in Reset(rootIndex) and null.
		/// </summary>
		protected virtual OraXmlSchema XMLSchema(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isXmlSchema = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._XMLSCHEMA, this, default(RObjectType));
					if (isXmlSchema)
					{
						MλMatched(cursor.c.Value);
						Token xmlSchemaToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						SqlExpr expr = this.Expression(ref fragment);
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(expr))
							cursor.c.Rollback();
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return this.CreateXmlSchema(xmlSchemaToken, expr);
						}
					}
					else
						MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches STORE ALL VARRAYS AS followed by LOBS or TABLES. The four prefix keywords are
		/// checked one token at a time. Any mismatch or end of input leaves prefixMatched false,
		/// and the method returns null after Reset.
		/// </summary>
		protected virtual OraStoreAllVarrays StoreAllVarrays(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token storeToken = null;
			Token allToken = null;
			Token varraysToken = null;
			Token asToken = null;
			bool prefixMatched = false;
			bool allocated = s.MλAlloc(ref cursorForFragment);
			if (allocated)
			{
				rootIndex = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					if (!(cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Tokens._STORE, this, default(RObjectType))))
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						storeToken = cursorForFragment.c.Value;
						if (cursorForFragment.c.MoveNext())
						{
							if (!(cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType))))
							{
								MλFailed(cursorForFragment.c.Value);
							}
							else
							{
								MλMatched(cursorForFragment.c.Value);
								allToken = cursorForFragment.c.Value;
								if (cursorForFragment.c.MoveNext())
								{
									if (!(cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Tokens._VARRAYS, this, default(RObjectType))))
									{
										MλFailed(cursorForFragment.c.Value);
									}
									else
									{
										MλMatched(cursorForFragment.c.Value);
										varraysToken = cursorForFragment.c.Value;
										if (cursorForFragment.c.MoveNext())
										{
											if (!(cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))))
											{
												MλFailed(cursorForFragment.c.Value);
											}
											else
											{
												MλMatched(cursorForFragment.c.Value);
												asToken = cursorForFragment.c.Value;
												// The storage token is read and its position saved.
												// Both alternatives below test this same token,
												// since no MoveNext runs between attempts.
												if (cursorForFragment.c.MoveNext())
												{
													cursorForFragment.c.Save();
													prefixMatched = true;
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
				// Without an allocated cursor the prefix is not read and Restore is called. The
				// loop then starts at attempt 1, so only TABLES is tested, and the prefix tokens
				// passed to CreateStoreAllVarrays stay null.
				cursorForFragment.c.Restore();
			}
			if (!allocated || prefixMatched)
			{
				// Attempt 0 tests LOBS and attempt 1 tests TABLES. Example: for STORE ALL VARRAYS
				// AS TABLES, attempt 0 fails on TABLES and is reported. Attempt 1 then matches the
				// same token and builds the node.
				for (int attempt = allocated ? 0 : 1; attempt < 2; attempt++)
				{
					bool storageMatched;
					if (attempt == 0)
						storageMatched = cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Tokens._LOBS, this, default(RObjectType));
					else
						storageMatched = cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLES, this, default(RObjectType));
					if (!storageMatched)
					{
						MλFailed(cursorForFragment.c.Value);
						continue;
					}
					MλMatched(cursorForFragment.c.Value);
					Token storageToken = cursorForFragment.c.Value;
					cursorForFragment.c.SyncParent();
					return this.CreateStoreAllVarrays(storeToken, allToken, varraysToken, asToken, storageToken);
				}
				// Neither storage keyword matched, so the save made after AS is dropped before
				// rewinding.
				cursorForFragment.c.Rollback();
			}
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches ALLOW or DISALLOW followed by NONSCHEMA. Both keyword attempts test the token
		/// read by the first MoveNext.
		/// </summary>
		protected virtual OraAllowDisallowNonSchema AllowDisallowNonSchema(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool hasToken = false;
			bool allocated = s.MλAlloc(ref cursorForFragment);
			if (allocated)
			{
				rootIndex = cursorForFragment.c.RootIndex;
				hasToken = cursorForFragment.c.MoveNext();
			}
			if (!allocated || hasToken)
			{
				// Save marks the keyword position. Without a cursor, Restore is used instead and
				// only DISALLOW is tried, because the loop starts at attempt 1.
				if (allocated)
					cursorForFragment.c.Save();
				else
					cursorForFragment.c.Restore();
				for (int attempt = allocated ? 0 : 1; attempt < 2; attempt++)
				{
					bool keywordMatched;
					if (attempt == 0)
						keywordMatched = cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Tokens._ALLOW, this, default(RObjectType));
					else
						keywordMatched = cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Tokens._DISALLOW, this, default(RObjectType));
					if (!keywordMatched)
					{
						MλFailed(cursorForFragment.c.Value);
						continue;
					}
					MλMatched(cursorForFragment.c.Value);
					Token allowToken = cursorForFragment.c.Value;
					// After the keyword, the next token must be NONSCHEMA. End of input or any
					// other token falls through to Restore.
					if (cursorForFragment.c.MoveNext())
					{
						bool isNonSchema = cursorForFragment.c.Value is not null && cursorForFragment.c.Value.MλMatch<RObjectType>(Tokens._NONSCHEMA, this, default(RObjectType));
						if (!isNonSchema)
						{
							MλFailed(cursorForFragment.c.Value);
						}
						else
						{
							MλMatched(cursorForFragment.c.Value);
							Token nonSchemaToken = cursorForFragment.c.Value;
							cursorForFragment.c.SyncParent();
							return this.CreateAllowDisallowNonSchema(allowToken, nonSchemaToken);
						}
					}
					// Restore returns to the keyword token before the next attempt. Example: for
					// ALLOW ANYSCHEMA, ALLOW matches but ANYSCHEMA fails, so the cursor restores.
					// Attempt 1 then tests DISALLOW against the same ALLOW token and fails, so the
					// method rolls back and returns null.
					cursorForFragment.c.Restore();
				}
				cursorForFragment.c.Rollback();
			}
			cursorForFragment.c.Reset(rootIndex);
			return null;
		}
	}
}
