/*
 * Recognizes parts of SQL syntax from a token fragment: the WHEN and ELSE arms of a CASE block, a
 * data type picked from an ordered list of alternatives, and the ARRAY, VARIANT, user-defined,
 * simple and LONG type forms. Every rule gets a cursor over its fragment and records the root
 * index. On any mismatch it resets to that index and returns null, so the caller can try another
 * rule from the same token. A nested rule runs on a fresh fragment created after a Save. If it
 * fails, the cursor is rolled back; if it succeeds, the cursor is synced and committed. A
 * successful rule calls SyncParent before building its node through a Create method.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Matcher;
using StructFailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser {
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Parses WHEN, then one or more comma-separated condition expressions, then THEN, then
		/// zero or more statements. It returns null if WHEN, the expression list or THEN is
		/// missing. Example: WHEN a, b THEN s1 s2 yields two conditions, one COMMA separator token
		/// and two statements.
		/// </summary>
		protected virtual SqlCaseWhenStatement CaseWhen(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int originalState = 0;
			Token whenToken = default;
			IList<SqlExpr> conditionExpression = default;
			IList<Token> condictionSeparatorToken = default;
			Token thenToken = default;
			ISqlStatement parseStatement = default;
			IList<ISqlStatement> statements = default;
			var length = default(int);

			if (s.MλAlloc(ref cursor))
			{
				// The root index recorded here is where the final Reset rewinds to whenever a
				// later step fails.
				originalState = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// The null-conditional makes an empty token slot count as a mismatch, because
					// null != true holds.
					if (cursor.c.Value?.MλMatch(Tokens._WHEN, this, default(RObjectType)) != true)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						whenToken = cursor.c.Value;

						// This Save marks the position just after WHEN, so a failed expression
						// list is rolled back without undoing the matched keyword.
						cursor.c.Save();

						var seqStream = cursor.c.CreateFragment();

						// Seq fills conditionExpression with the parsed expressions and
						// condictionSeparatorToken with the COMMA tokens between them. A failed
						// result leads to a rollback and then to the reset at the end.
						if (NullableFailOps.MλIsFail<bool>(base.Seq(this, ref seqStream, (p, s) => p.Expression(s), Tokens._COMMA,
							ref conditionExpression, ref condictionSeparatorToken, false, 1, int.MaxValue)))
						{
							cursor.c.Rollback();
						}
						else
						{
							// Sync and Commit accept the progress made inside the sub-fragment
							// before the next token is read. The same pair follows every
							// successful sub-rule in this file.
							cursor.c.Sync();
							cursor.c.Commit();

							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value?.MλMatch(Tokens._THEN, this, default(RObjectType)) != true)
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									thenToken = cursor.c.Value;

									// statements starts null, so length begins at 0; it is
									// refreshed after each added statement.
									length = statements == null ? 0 : statements.Count;
									// Each pass tries one more statement with EndBlockFollow. The
									// first failure is rolled back and ends the loop, so the
									// cursor stays just past the last statement that parsed. A
									// WHEN arm with no statements still succeeds.
									while (true)
									{
										cursor.c.Save();

										seqStream = cursor.c.CreateFragment();

										parseStatement = LanguageStatement(seqStream, EndBlockFollow);
										if (StructFailOps.MλIsFail(parseStatement))
										{
											cursor.c.Rollback();
											break;
										}

										cursor.c.Sync();
										cursor.c.Commit();

										// statements is passed by ref. If no statement parsed,
										// this line is never reached and statements stays null,
										// which is what CreateCaseWhenStatement then receives.
										RuntimeOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, parseStatement);

										length = statements == null ? 0 : statements.Count;
									}
									// SetLength receives the count recorded after the last
									// successful add.
									RuntimeOps.SetLength(statements, length);

									cursor.c.SyncParent();
									return CreateCaseWhenStatement(whenToken, conditionExpression, condictionSeparatorToken, thenToken, statements);
								}
							}
						}
					}
				}
			}
			// Every failed check in the nested branches lands here, leaving the caller's position
			// as it was.
			cursor.c.Reset(originalState);
			return null;
		}
		
		/// <summary>
		/// Runs the same statement loop as CaseWhen, led by a single ELSE keyword and with no
		/// condition list. It returns null when ELSE is not the next token.
		/// </summary>
		protected virtual SqlCaseElseStatement CaseElse(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int originalState = 0;
			Token elseToken = default;
			ISqlStatement parseStatement = default;
			IList<ISqlStatement> statements = default;
			var length = default(int);

			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value?.MλMatch(Tokens._ELSE, this, default(RObjectType)) != true)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						elseToken = cursor.c.Value;

						length = statements == null ? 0 : statements.Count;
						while (true)
						{
							cursor.c.Save();

							var seqStream = cursor.c.CreateFragment();
							parseStatement = LanguageStatement(seqStream, EndBlockFollow);
							if (StructFailOps.MλIsFail(parseStatement))
							{
								cursor.c.Rollback();
								break;
							}

							cursor.c.Sync();
							cursor.c.Commit();

							RuntimeOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, parseStatement);

							length = statements == null ? 0 : statements.Count;
						}
						RuntimeOps.SetLength(statements, length);

						cursor.c.SyncParent();
						// The ELSE arm is built from its keyword and statements, which stays null
						// when no statement parsed.
						return CreateCaseElseStatement(elseToken, statements);
					}
				}
			}
			cursor.c.Reset(originalState);
			return null;
		}
		    
		/// <summary>
		/// Tries eleven type rules in a fixed order and returns the first that succeeds, or null
		/// when all fail. Between attempts the cursor is reset to originalState, so each
		/// alternative starts at the same token. Because the first success wins, a rule that
		/// accepts a prefix of another form would hide that form if placed before it; check this
		/// when reordering or adding alternatives.
		/// </summary>
		protected virtual SqlDataType Type(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int originalState = 0;

			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDynamicSqlVarRefType dynamicSqlVarRefType;
				SqlDynamicSqlVarRefType dynamicSqlVarRefType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();

					dynamicSqlVarRefType = DynamicSqlVarRefType(seqStream);
					if (StructFailOps.MλIsFail(dynamicSqlVarRefType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						dynamicSqlVarRefType2 = dynamicSqlVarRefType;
						cursor.c.SyncParent();
						return dynamicSqlVarRefType2;
					}
				}
			}
			// This rewinds to the root index after a failed alternative, so the next alternative
			// reads the same first token.
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlTableType tableType;
				SqlTableType tableType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					tableType = TableType(seqStream);
					if (StructFailOps.MλIsFail(tableType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						tableType2 = tableType;
						cursor.c.SyncParent();
						return tableType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType varyingType;
				SqlDataType varyingType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					varyingType = VaryingType(seqStream);
					if (StructFailOps.MλIsFail(varyingType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						varyingType2 = varyingType;
						cursor.c.SyncParent();
						return varyingType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType largeObjectType;
				SqlDataType largeObjectType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					largeObjectType = LargeObjectType(seqStream);
					if (StructFailOps.MλIsFail(largeObjectType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						largeObjectType2 = largeObjectType;
						cursor.c.SyncParent();
						return largeObjectType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType nationalCharacterType;
				SqlDataType nationalCharacterType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					nationalCharacterType = NationalCharacterType(seqStream);
					if (StructFailOps.MλIsFail(nationalCharacterType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						nationalCharacterType2 = nationalCharacterType;
						cursor.c.SyncParent();
						return nationalCharacterType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType doublePrecisionType;
				SqlDataType doublePrecisionType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					doublePrecisionType = DoublePrecisionType(seqStream);
					if (StructFailOps.MλIsFail(doublePrecisionType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						doublePrecisionType2 = doublePrecisionType;
						cursor.c.SyncParent();
						return doublePrecisionType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDateTimeType datetimeType;
				SqlDateTimeType datetimeType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					datetimeType = DatetimeType(seqStream);
					if (StructFailOps.MλIsFail(datetimeType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						datetimeType2 = datetimeType;
						cursor.c.SyncParent();
						return datetimeType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlIntervalType intervalType;
				SqlIntervalType intervalType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					intervalType = IntervalType(seqStream);
					if (StructFailOps.MλIsFail(intervalType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						intervalType2 = intervalType;
						cursor.c.SyncParent();
						return intervalType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType longType;
				SqlDataType longType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					// LongType is tried ahead of SimpleDataType, so LONG VARCHAR and LONG BINARY
					// are claimed here before the simple-type rule sees the LONG token.
					longType = LongType(seqStream);
					if (StructFailOps.MλIsFail(longType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						longType2 = longType;
						cursor.c.SyncParent();
						return longType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType simpleDataType;
				SqlDataType simpleDataType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					simpleDataType = SimpleDataType(seqStream);
					if (StructFailOps.MλIsFail(simpleDataType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						simpleDataType2 = simpleDataType;
						cursor.c.SyncParent();
						return simpleDataType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				SqlDataType variantType;
				SqlDataType variantType2;
				{
					cursor.c.Save();
					var seqStream = cursor.c.CreateFragment();
					variantType = VariantType(seqStream);
					if (StructFailOps.MλIsFail(variantType))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						variantType2 = variantType;
						cursor.c.SyncParent();
						return variantType2;
					}
				}
			}
			cursor.c.Reset(originalState);
			// Reaching this line means no alternative matched; the cursor has already been reset.
			return null;
		}
		
		/// <summary>
		/// Parses ARRAY &lt; element-type &gt; and takes the element type from Type. The node is
		/// built from the ARRAY, &lt; and &gt; tokens plus the element type node.
		/// </summary>
		protected virtual SqlArrayType ArrayType(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int originalState = 0;
			Token arrayToken = default;
			Token ltToken = default;
			SqlDataType type;
			SqlDataType type2;
			Token gtToken = default;
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value?.MλMatch(Tokens._ARRAY, this, default(RObjectType)) != true)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						arrayToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value?.MλMatch(Tokens._LT, this, default(RObjectType)) != true)
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								ltToken = cursor.c.Value;
								cursor.c.Save();
								var stream = cursor.c.CreateFragment();
								type = Type(stream);
								if (StructFailOps.MλIsFail(type))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									type2 = type;
									// The closing GT must be the token right after whatever Type
									// consumed; any other token fails the whole rule.
									if (cursor.c.MoveNext())
									{
										if (cursor.c.Value?.MλMatch(Tokens._GT, this, default(RObjectType)) != true)
										{
											MλFailed(cursor.c.Value);
										}
										else
										{
											MλMatched(cursor.c.Value);
											gtToken = cursor.c.Value;
											cursor.c.SyncParent();
											return CreateArrayType(arrayToken, ltToken, type2, gtToken);
										}
									}
								}
							}
						}
					}
				}
			}
			cursor.c.Reset(originalState);
			return null;
		}
		
		/// <summary>
		/// Accepts exactly one VARIANT token and builds a node from it.
		/// </summary>
		protected virtual SqlDataType VariantType(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int originalState = 0;
			Token variantToken = default;
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value?.MλMatch(Tokens._VARIANT, this, default(RObjectType)) != true)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						variantToken = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateVariantType(variantToken);
					}
				}
			}
			cursor.c.Reset(originalState);
			return null;
		}

		/// <summary>
		/// Wraps a parsed Name in a user-defined type node and consumes only what Name consumes.
		/// </summary>
		protected virtual SqlUserDefinedType UserDefinedType(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int originalState = 0;
			SqlName name;
			SqlName name2;
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				cursor.c.Save();
				var stream = cursor.c.CreateFragment();
				name = Name(stream);
				if (StructFailOps.MλIsFail(name))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					name2 = name;
					cursor.c.SyncParent();
					return CreateUserDefinedType(name2);
				}
			}
			cursor.c.Reset(originalState);
			return null;
		}
		
		/// <summary>
		/// Parses an optional UNSIGNED, a type alias keyword and an optional size. Each successful
		/// return goes through CreateUnsignedType, which gets a default token when UNSIGNED is
		/// absent. Bit 2 of flag records that the UNSIGNED branch is used up: there was no token,
		/// it didn't match, or the retry without it has started. Bit 1 records that the size is
		/// absent.
		/// </summary>
		protected virtual SqlDataType SimpleDataType(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			uint flag = 0;
			int originalState = 0;
			Token unsignedToken = default;
			SqlTypeAliasKeywordBase typeAliasKeyword = default;
			SqlTypeAliasKeywordBase typeAliasKeyword2 = default;
			SqlDataTypeSize dataTypeSize = default;
			SqlDataTypeSize dataTypeSize2 = default;
			SqlDataTypeSize savedDataTypeSize = dataTypeSize2;
			Token savedUnsignedToken = unsignedToken;
			if (!s.MλAlloc(ref cursor))
			{
				flag |= 1;
				cursor.c.Restore();
				dataTypeSize2 = savedDataTypeSize;
				cursor.c.SyncParent();
				return CreateUnsignedType(unsignedToken,
					CreateSimpleDataType(typeAliasKeyword2, dataTypeSize2));
			}
			originalState = cursor.c.RootIndex;
			// This Save marks the position before UNSIGNED; Restore returns to it when UNSIGNED is
			// absent or must be given back.
			cursor.c.Save();
			if (!cursor.c.MoveNext())
			{
				flag |= 2;
			}
			else
			{
				flag &= ~(uint)2;
				savedUnsignedToken = unsignedToken;
				// On a match the UNSIGNED token is consumed and kept. Otherwise the cursor is
				// restored, so the alias keyword is read from that same token.
				if (cursor.c.Value?.MλMatch(Tokens._UNSIGNED, this, default(RObjectType)) == true)
				{
					MλMatched(cursor.c.Value);
					unsignedToken = cursor.c.Value;
				}
				else
				{
					MλFailed(cursor.c.Value);
					cursor.c.Restore();
					flag |= 2;
					unsignedToken = savedUnsignedToken;
				}
			}
			// Runs at most twice: first after a consumed UNSIGNED, then once more from before
			// UNSIGNED if no alias keyword followed it. Example: for UNSIGNED followed by a
			// non-alias token, pass one fails with bit 2 clear. The cursor is then restored, bit 2
			// is set, unsignedToken is cleared and the alias rule is retried at the UNSIGNED token
			// itself. A second failure breaks out.
			while (true)
			{
				cursor.c.Save();
				var stream = cursor.c.CreateFragment();
				typeAliasKeyword = TypeAliasKeyword(stream);
				if (!StructFailOps.MλIsFail(typeAliasKeyword))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					typeAliasKeyword2 = typeAliasKeyword;
					cursor.c.Save();
					flag &= ~(uint)1;
					savedDataTypeSize = dataTypeSize2;
					cursor.c.Save();
					// The size is optional. If it fails, the cursor is rolled back and restored,
					// so the type ends after the alias keyword and dataTypeSize2 keeps its prior
					// value.
					var stream2 = cursor.c.CreateFragment();
					dataTypeSize = DataTypeSize(stream2);
					if (StructFailOps.MλIsFail(dataTypeSize))
					{
						cursor.c.Rollback();
						flag |= 1;
						cursor.c.Restore();
						dataTypeSize2 = savedDataTypeSize;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						dataTypeSize2 = dataTypeSize;
					}
					cursor.c.SyncParent();
					return CreateUnsignedType(unsignedToken,
						CreateSimpleDataType(typeAliasKeyword2, dataTypeSize2));
				}
				cursor.c.Rollback();
				if ((flag & 2) != 0)
				{
					break;
				}
				cursor.c.Restore();
				flag |= 2;
				unsignedToken = savedUnsignedToken;
			}
			// Reached after every allowed pass has failed; the cursor rewinds to the root index
			// and the rule returns null.
			cursor.c.Rollback();
			cursor.c.Reset(originalState);
			return null;
		}

		/// <summary>
		/// Parses LONG followed by VARCHAR or BINARY. Bit 0 of i marks that the BINARY attempt has
		/// been made.
		/// </summary>
		protected virtual SqlDataType LongType(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			uint i = 0;
			int originalState = 0;
			Token token = default;
			Token token2 = default;
			bool tryBinary = false;
			if (s.MλAlloc(ref cursor))
			{
				originalState = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value?.MλMatch(Tokens._LONG, this, default(RObjectType)) != true)
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						token = cursor.c.Value;
						// The token after LONG is tested first as VARCHAR. A mismatch doesn't
						// advance the cursor, so the same token is then tested as BINARY.
						if (cursor.c.MoveNext())
						{
							cursor.c.Save();
							i &= uint.MaxValue - 1;
							if (cursor.c.Value?.MλMatch(Tokens._VARCHAR, this, default(RObjectType)) == true)
							{
								MλMatched(cursor.c.Value);
								token2 = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateLongType(token, token2);
							}
							MλFailed(cursor.c.Value);
							tryBinary = true;
						}
					}
				}
			}
			else
			{
				cursor.c.Restore();
				tryBinary = true;
			}
			// Example: for LONG BINARY, the VARCHAR test fails on the second token and tryBinary
			// is set. Bit 0 of i is still clear, and that token matches BINARY, giving
			// CreateLongType with the LONG and BINARY tokens.
			if (tryBinary)
			{
				if ((i & 1) == 0)
				{
					i |= 1;
					if (cursor.c.Value?.MλMatch(Tokens._BINARY, this, default(RObjectType)) == true)
					{
						MλMatched(cursor.c.Value);
						token2 = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateLongType(token, token2);
					}
					MλFailed(cursor.c.Value);
				}
				// When BINARY also fails, the Save taken after LONG is rolled back before the
				// reset to the root index.
				cursor.c.Rollback();
			}
			// A missing LONG, or no token after LONG, skips the BINARY attempt and lands here
			// directly.
			cursor.c.Reset(originalState);
			return null;
		}
	}
}
