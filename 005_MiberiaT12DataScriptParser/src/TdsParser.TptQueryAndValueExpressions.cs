/*
 * Recursive-descent rules for a query clause of the form SELECT columns FROM OPERATOR producer,
 * and for the value expressions its columns may hold. Every rule allocates a cursor over the
 * fragment it is given and remembers the cursor's RootIndex. On any failed path a rule calls
 * Reset(rootIndex) and returns null, or a default Choice; on success it calls SyncParent before
 * building its AST node through a Create method. Nested rules are called through Save and
 * CreateFragment, followed by Sync and Commit when the result is not a fail, or by Rollback when
 * it is. Optional parts are tried present first, then absent, by returning to an extra saved
 * position with Restore.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
	public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
	{
		/// <summary>
		/// Matches Tokens._SELECT, a column list, Tokens._FROM_, Tokens._OPERATOR and a producer
		/// spec, strictly in that order. There is no alternative form: any mismatched keyword is
		/// reported through MλFailed, and the rule returns null with the cursor reset.
		/// </summary>
		protected TdsTptQuerySpecification QuerySpecification(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext()) {
					bool isSelect = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SELECT, this, default(RObjectType));
					if (!isSelect) {
						MλFailed(cursor.c.Value);
					} else {
						MλMatched(cursor.c.Value);
						Token selectToken = cursor.c.Value;
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var columns = StarOrColumnSpec(in fragment);
						if (AnyTypeFail.MλIsFail(columns)) {
							cursor.c.Rollback();
						} else {
							cursor.c.Sync();
							cursor.c.Commit();
							// StarOrColumnSpec returns a default Choice when neither of its
							// alternatives matches. This test requires one of the two values to be
							// set before the FROM keyword is read.
							if ((columns.Value1 is not null || columns.Value2 is not null) && cursor.c.MoveNext()) {
								bool isFrom = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType));
								if (!isFrom) {
									MλFailed(cursor.c.Value);
								} else {
									MλMatched(cursor.c.Value);
									Token fromToken = cursor.c.Value;
									if (cursor.c.MoveNext()) {
										bool isOperator = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._OPERATOR, this, default(RObjectType));
										if (!isOperator) {
											MλFailed(cursor.c.Value);
										} else {
											MλMatched(cursor.c.Value);
											Token operatorToken = cursor.c.Value;
											cursor.c.Save();
											fragment = cursor.c.CreateFragment();
											var producer = ProducerOperatorSpec(in fragment);
											if (AnyTypeFail.MλIsFail(producer)) {
												cursor.c.Rollback();
											} else {
												cursor.c.Sync();
												cursor.c.Commit();
												cursor.c.SyncParent();
												// All four matched keyword tokens are passed to the
												// factory together with the parsed parts, so the
												// node can keep them.
												return CreateTptQuerySpecification(selectToken, columns, fromToken, operatorToken, producer);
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
			return null;
		}

		/// <summary>
		/// Two ordered alternatives are tried from the same start: a lone Tokens._STAR becomes a
		/// single-access node, and otherwise a column-specification sequence is tried. The star is
		/// tested first, so a match on it returns at once and the column list is never tried.
		/// </summary>
		protected Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence> StarOrColumnSpec(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext()) {
					bool isStar = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType));
					if (!isStar) {
						MλFailed(cursor.c.Value);
					} else {
						MλMatched(cursor.c.Value);
						Token starToken = cursor.c.Value;
						cursor.c.SyncParent();
						return (Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence>)CreateSingleAccess(starToken);
					}
				}
			}
			// Resetting to rootIndex before the second MλAlloc lets the column-list alternative
			// start again at the first token of the fragment.
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var sequence = ColumnSpecificationSequence(in fragment);
				if (AnyTypeFail.MλIsFail(sequence)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return (Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence>)sequence;
				}
			}
			cursor.c.Reset(rootIndex);
			// Neither alternative matched, so callers receive a default Choice rather than null.
			return default(Choice<TdsSingleAccess, TdsTptColumnSpecificationSequence>);
		}

		/// <summary>
		/// Delegates to the base Seq helper, with ColumnSpecification as the element rule and
		/// Tokens._COMMA as the separator. The element list and the separator list come back
		/// through the ref arguments and are passed unchanged to the node factory.
		/// </summary>
		protected TdsTptColumnSpecificationSequence ColumnSpecificationSequence(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			IList<TdsTptColumnSpecification> columns = null;
			IList<Token> separators = null;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				bool parsed = !NullableFail.MλIsFail<bool>(base.Seq<TdsTptColumnSpecification, TdsParser>(
					this,
					ref fragment,
					new BaseParser.SequenceElementParser<TdsTptColumnSpecification, TdsParser>((TdsParser parser, Fragment<Token> part) => parser.ColumnSpecification(in part)),
					Tokens._COMMA,
					ref columns,
					ref separators,
					false,
					1,
					int.MaxValue));
				// Success needs both a non-fail Seq result and a non-fail column list. If either
				// test fails, the saved position is rolled back and the rule returns null.
				if (parsed) {
					cursor.c.Sync();
					if (!AnyTypeFail.MλIsFail(columns)) {
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateTptColumnSpecificationSequence(columns, separators);
					}
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches an optional ValueExpressionAs prefix followed by a schema column name. The first
		/// pass keeps the prefix; if the name then fails, the loop restores the extra saved
		/// position, clears valueExpression and tries the name alone. For input that matches only a
		/// column name, the node is therefore built with a null value expression.
		/// </summary>
		protected TdsTptColumnSpecification ColumnSpecification(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			TdsTptValueExpressionAs valueExpression = null;
			bool tryColumnName = false;
			bool retried = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				// This second Save is the marker that Restore returns to when the column name is
				// retried without the prefix.
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var parsedValue = ValueExpressionAs(in fragment);
				if (AnyTypeFail.MλIsFail(parsedValue)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					valueExpression = parsedValue;
					tryColumnName = true;
				}
			}
			// The loop makes at most two passes: retried is set before the second pass and breaks
			// the loop after it.
			while (true) {
				if (tryColumnName) {
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var columnName = SchemaColumnSpecificationName(in fragment);
					if (!AnyTypeFail.MλIsFail(columnName)) {
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateTptColumnSpecification(valueExpression, columnName);
					}
					cursor.c.Rollback();
				}
				if (retried) {
					break;
				}
				retried = true;
				cursor.c.Restore();
				valueExpression = null;
				tryColumnName = true;
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches a ValueExpression immediately followed by Tokens._AS_. Without the keyword the
		/// whole rule fails, which is what makes ColumnSpecification fall back to a bare column
		/// name.
		/// </summary>
		protected TdsTptValueExpressionAs ValueExpressionAs(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var value = ValueExpression(in fragment);
				if (AnyTypeFail.MλIsFail(value)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					if (cursor.c.MoveNext()) {
						bool isAs = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._AS_, this, default(RObjectType));
						if (!isAs) {
							MλFailed(cursor.c.Value);
						} else {
							MλMatched(cursor.c.Value);
							Token asToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateTptValueExpressionAs(value, asToken);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// An ordered choice that returns the first match, trying numeric before string. A numeric
		/// expression may itself begin with a string expression and a sign. Trying the string rule
		/// first would return that string alone and leave the sign and factor unmatched.
		/// </summary>
		private TdsTptValueExpression ValueExpression(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var numeric = NumericValueExpression(in fragment);
				if (AnyTypeFail.MλIsFail(numeric)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return numeric;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var text = StringValueExpression(in fragment);
				if (AnyTypeFail.MλIsFail(text)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return text;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches [StringValueExpression (+|-)] [TptFactor (*|/)] TptFactor, with each optional
		/// prefix at most once. For tokens s + f1 * f2, where s matches StringValueExpression and
		/// f1, f2 match TptFactor, stringPart holds s with the plus, factorWithSign holds f1 with
		/// the star, and factor holds f2. Up to four combinations run before the rule fails: with
		/// and then without the string prefix, each with and then without the factor prefix.
		/// </summary>
		private TdsTptNumericValueExpression NumericValueExpression(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			TdsTptStringValueExprWithSign stringPart = null;
			TdsTptFactorWithSign factorWithSign = null;
			bool parseFactors;
			bool skipFactorWithSign = false;
			bool stringAlternativeTried = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				// The doubled Save keeps one marker for the later Restore that retries the whole
				// expression without the string prefix.
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var parsedString = StringValueExpressionWithSign(in fragment);
				if (AnyTypeFail.MλIsFail(parsedString)) {
					cursor.c.Rollback();
					parseFactors = false;
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					stringPart = parsedString;
					parseFactors = true;
				}
			} else {
				parseFactors = true;
				skipFactorWithSign = true;
			}
			while (true) {
				if (parseFactors) {
					bool parseFactor = false;
					if (!skipFactorWithSign) {
						cursor.c.Save();
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var parsedFactorWithSign = TptFactorWithSign(in fragment);
						if (AnyTypeFail.MλIsFail(parsedFactorWithSign)) {
							cursor.c.Rollback();
						} else {
							cursor.c.Sync();
							cursor.c.Commit();
							factorWithSign = parsedFactorWithSign;
							parseFactor = true;
						}
					}
					// On its second pass this inner loop restores to the marker saved before
					// TptFactorWithSign and parses the final factor with factorWithSign cleared.
					bool factorAlternativeTried = false;
					while (true) {
						if (parseFactor) {
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							var factor = TptFactor(in fragment);
							if (!AnyTypeFail.MλIsFail(factor)) {
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateTptNumericValueExpression(stringPart, factorWithSign, factor);
							}
							cursor.c.Rollback();
						}
						if (factorAlternativeTried) {
							break;
						}
						factorAlternativeTried = true;
						cursor.c.Restore();
						factorWithSign = null;
						parseFactor = true;
					}
					// Both factor combinations have failed for the current choice of string
					// prefix, so that choice's saved position is rolled back before the outer
					// retry.
					cursor.c.Rollback();
				}
				if (stringAlternativeTried) {
					break;
				}
				stringAlternativeTried = true;
				cursor.c.Restore();
				stringPart = null;
				parseFactors = true;
				skipFactorWithSign = false;
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches a StringValueExpression followed by Tokens._PLUS or, failing that,
		/// Tokens._MINUS. The expression and the sign token go into the node.
		/// </summary>
		private TdsTptStringValueExprWithSign StringValueExpressionWithSign(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			TdsTptStringValueExpression value = null;
			bool signFound = false;
			bool tryMinus = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var parsedValue = StringValueExpression(in fragment);
				if (AnyTypeFail.MλIsFail(parsedValue)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					value = parsedValue;
					if (cursor.c.MoveNext()) {
						cursor.c.Save();
						bool isPlus = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PLUS, this, default(RObjectType));
						if (isPlus) {
							MλMatched(cursor.c.Value);
							signFound = true;
						} else {
							MλFailed(cursor.c.Value);
							tryMinus = true;
						}
					}
				}
			} else {
				cursor.c.Restore();
				tryMinus = true;
			}
			// The minus test inspects the same token that the plus test rejected, because no
			// MoveNext happens in between.
			if (tryMinus) {
				bool isMinus = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MINUS, this, default(RObjectType));
				if (isMinus) {
					MλMatched(cursor.c.Value);
					signFound = true;
				} else {
					MλFailed(cursor.c.Value);
					cursor.c.Rollback();
				}
			}
			if (signFound) {
				// cursor.c.Value is still the matched sign token at this point, so it is captured
				// for the node.
				Token sign = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateTptStringValueExpressionWithSign(value, sign);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Same shape as StringValueExpressionWithSign, applied to a TptFactor followed by
		/// Tokens._STAR or, failing that, Tokens._SLASH. The slash test reads the token the star
		/// test rejected.
		/// </summary>
		private TdsTptFactorWithSign TptFactorWithSign(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			TdsTptFactor factor = null;
			bool operatorFound = false;
			bool trySlash = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var parsedFactor = TptFactor(in fragment);
				if (AnyTypeFail.MλIsFail(parsedFactor)) {
					cursor.c.Rollback();
				} else {
					cursor.c.Sync();
					cursor.c.Commit();
					factor = parsedFactor;
					if (cursor.c.MoveNext()) {
						cursor.c.Save();
						bool isStar = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._STAR, this, default(RObjectType));
						if (isStar) {
							MλMatched(cursor.c.Value);
							operatorFound = true;
						} else {
							MλFailed(cursor.c.Value);
							trySlash = true;
						}
					}
				}
			} else {
				cursor.c.Restore();
				trySlash = true;
			}
			if (trySlash) {
				bool isSlash = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._SLASH, this, default(RObjectType));
				if (isSlash) {
					MλMatched(cursor.c.Value);
					operatorFound = true;
				} else {
					MλFailed(cursor.c.Value);
					cursor.c.Rollback();
				}
			}
			if (operatorFound) {
				Token operatorToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreateTptFactorWithSign(factor, operatorToken);
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches an optional sign followed by TptFactorOption, trying a leading Tokens._PLUS
		/// first, then Tokens._MINUS, then no sign. For the input -x, where x matches
		/// TptFactorOption, the plus test fails and the minus branch stores the minus token in
		/// sign. The continue then parses x with that sign.
		/// </summary>
		private TdsTptFactor TptFactor(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token sign = null;
			bool minusTried = false;
			bool noSignTried = false;
			bool parseOption = false;
			if (s.MλAlloc(ref cursor)) {
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				// With no token to read, no sign can match. Only the unsigned attempt is made, and
				// its failure ends the loop.
				if (!cursor.c.MoveNext()) {
					cursor.c.Restore();
					noSignTried = true;
					parseOption = true;
				} else {
					bool isPlus = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PLUS, this, default(RObjectType));
					if (isPlus) {
						MλMatched(cursor.c.Value);
						sign = cursor.c.Value;
						parseOption = true;
					} else {
						MλFailed(cursor.c.Value);
					}
				}
			} else {
				cursor.c.Restore();
			}
			while (true) {
				if (parseOption) {
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					var option = TptFactorOption(in fragment);
					if (!AnyTypeFail.MλIsFail(option)) {
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateTptFactor(sign, option);
					}
					cursor.c.Rollback();
					// noSignTried marks the last alternative, so once the unsigned attempt fails
					// there is nothing left to try.
					if (noSignTried) {
						break;
					}
					cursor.c.Restore();
				}
				parseOption = true;
				// The minus test reads the current token without advancing. On a match, continue
				// re-enters the loop, which now parses the option with the minus token as the
				// sign.
				if (!minusTried) {
					minusTried = true;
					bool isMinus = cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(Tokens._MINUS, this, default(RObjectType));
					if (isMinus) {
						MλMatched(cursor.c.Value);
						sign = cursor.c.Value;
						continue;
					}
					MλFailed(cursor.c.Value);
				}
				if (noSignTried) {
					break;
				}
				// This is the final alternative: restore the saved start and parse the option with
				// sign cleared.
				noSignTried = true;
				cursor.c.Restore();
				sign = null;
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
