/*
 * Parses DB2 anchored, distinct and row data types and routine parameter declarations into syntax
 * nodes. Each method takes a cursor from the fragment it is given and matches tokens in a fixed
 * order. It uses Save, Restore and Rollback to back out of optional parts, and reports every token
 * test through Matched or Failed. On success it calls SyncParent and builds the node with the
 * matching Create method; on failure it resets to the root index and returns null or a default
 * Choice. RowDataType depends on RowType, which in turn falls back to AnchoredDataType.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Miberia.AnsiSql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.DB2.Sql.Parser
{
	using Miberia.DB2.Sql.Ast;
	using Miberia.AnsiSql;
	using Miberia.AnsiSql.Parser;
	using Miberia.AnsiSql.AST;
	public partial class Db2Parser : SqlParser
	{
		/// <summary>
		/// Accepts ANCHOR, an optional DATA TYPE pair, an optional TO, and an optional ROW followed
		/// by an optional OF, then a required name. For example, "ANCHOR DATA TYPE TO ROW OF t"
		/// fills every token, while "ANCHOR t" leaves all of them null except the anchor and the
		/// name.
		/// </summary>
		protected virtual Db2AnchoredDataType AnchoredDataType(in Fragment<Token> s)
		{
			var cursor = default( CursorForFragment<Token> );
			Token anchorToken = null;
			Token dataToken = null;
			Token typeToken = null;
			Token toToken = null;
			Token rowToken = null;
			Token ofToken = null;
			SqlName name = null;

			// Passes the match result through unchanged, after reporting the current token as
			// matched or failed.
			bool Accept(bool matched)
			{
				if (matched)
					this.Matched(cursor.Value);
				else
					this.Failed(cursor.Value);
				return matched;
			}

			// Keeps the parsed name only when Name succeeds; otherwise it rolls back so the
			// caller's cursor position is unchanged.
			bool ParseName()
			{
				cursor.Save();
				var result = this.Name(cursor.CreateFragment());
				if (result.IsFail())
				{
					cursor.Rollback();
					return false;
				}
				cursor.Sync();
				cursor.Commit();
				name = result;
				return true;
			}

			// Tries OF followed by a name. If the keyword or the name after it fails, it restores
			// the position and the previous OF token, then tries a bare name.
			bool ParseOf()
			{
				cursor.Save();
				if (cursor.MoveNext())
				{
					var previousOf = ofToken;
					if (Accept(cursor.Value?.Match(AnsiTokens._OF, this) == true))
					{
						ofToken = cursor.Value;
						if (ParseName())
							return true;
						cursor.Restore();
					}
					cursor.Restore();
					ofToken = previousOf;
				}
				if (ParseName())
					return true;
				cursor.Restore();
				cursor.Rollback();
				return false;
			}

			// OF is only tried after ROW. Without ROW, this goes straight to a name, so "ANCHOR OF
			// t" does not parse.
			bool ParseRow()
			{
				cursor.Save();
				if (cursor.MoveNext())
				{
					var previousRow = rowToken;
					if (Accept(cursor.Value?.Match(AnsiTokens._ROW, this) == true))
					{
						rowToken = cursor.Value;
						if (ParseOf())
							return true;
					}
					rowToken = previousRow;
				}
				cursor.Restore();
				if (ParseName())
					return true;
				cursor.Rollback();
				return false;
			}

			// TO is optional. If TO is present but the rest fails, the same tokens are parsed
			// again as though TO were absent.
			bool ParseTo()
			{
				cursor.Save();
				if (cursor.MoveNext())
				{
					var previousTo = toToken;
					if (Accept(cursor.Value?.Match(AnsiTokens._TO_, this) == true))
					{
						toToken = cursor.Value;
						if (ParseRow())
							return true;
					}
					cursor.Restore();
					toToken = previousTo;
				}
				if (ParseRow())
					return true;
				cursor.Rollback();
				return false;
			}

			// DATA and TYPE must both match to be kept. A lone DATA is undone and then parsed
			// through ParseTo, where it can still be read as a name.
			bool ParseDataType()
			{
				cursor.Save();
				if (cursor.MoveNext())
				{
					var previousData = dataToken;
					var previousType = typeToken;
					if (Accept(cursor.Value?.Match(AnsiTokens._DATA, this) == true))
					{
						dataToken = cursor.Value;
						if (cursor.MoveNext() && Accept(cursor.Value?.Match(AnsiTokens._TYPE, this) == true))
						{
							typeToken = cursor.Value;
							if (ParseTo())
								return true;
						}
					}
					cursor.Restore();
					dataToken = previousData;
					typeToken = previousType;
				}
				if (ParseTo())
					return true;
				cursor.Rollback();
				return false;
			}

			// When the fragment yields no cursor, the result is null and no reset is needed.
			if (!s.Alloc(out cursor))
				return null;
			var rootIndex = cursor.RootIndex;
			if (cursor.MoveNext() && Accept(cursor.Value?.Match(Tokens._ANCHOR, this) == true))
			{
				anchorToken = cursor.Value;
				if (ParseDataType())
				{
					cursor.SyncParent();
					return CreateAnchoredDataType(anchorToken, dataToken, typeToken, toToken, rowToken, ofToken, name);
				}
			}
			// Any failure after the cursor was allocated brings it back to its start, so the
			// caller can try another rule from the same position.
			cursor.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Accepts a data type followed by the required keywords WITH WEAK TYPE RULES, then an
		/// optional NOT NULL and an optional CHECK with a parenthesized condition. A missing
		/// required keyword resets the cursor and yields null.
		/// </summary>
		protected virtual Db2DistinctDataType DistinctDataType(in Fragment<Token> s)
		{
			var cursor = default( CursorForFragment<Token> );
			SqlDataType dataType = null;
			Token withToken = null;
			Token weakToken = null;
			Token typeToken = null;
			Token rulesToken = null;
			Token notToken = null;
			Token nullToken = null;
			Token checkToken = null;
			SqlParenthesizedBooleanValueExpression checkCondition = null;

			bool Accept(bool matched)
			{
				if (matched)
					this.Matched(cursor.Value);
				else
					this.Failed(cursor.Value);
				return matched;
			}

			if (!s.Alloc(out cursor))
				return null;
			var rootIndex = cursor.RootIndex;
			// The data type comes first and is parsed as its own sub-fragment, which is committed
			// only when Type succeeds.
			cursor.Save();
			var typeResult = this.Type(cursor.CreateFragment());
			if (typeResult.IsFail())
			{
				cursor.Rollback();
				cursor.Reset(rootIndex);
				return null;
			}
			cursor.Sync();
			cursor.Commit();
			dataType = typeResult;
			if (!cursor.MoveNext() || !Accept(cursor.Value?.Match(AnsiTokens._WITH, this) == true))
			{
				cursor.Reset(rootIndex);
				return null;
			}
			withToken = cursor.Value;
			if (!cursor.MoveNext() || !Accept(cursor.Value?.Match(Tokens._WEAK, this) == true))
			{
				cursor.Reset(rootIndex);
				return null;
			}
			weakToken = cursor.Value;
			if (!cursor.MoveNext() || !Accept(cursor.Value?.Match(AnsiTokens._TYPE, this) == true))
			{
				cursor.Reset(rootIndex);
				return null;
			}
			typeToken = cursor.Value;
			if (!cursor.MoveNext() || !Accept(cursor.Value?.Match(Tokens._RULES, this) == true))
			{
				cursor.Reset(rootIndex);
				return null;
			}
			rulesToken = cursor.Value;

			// NOT NULL counts only as a pair. A NOT without NULL is restored and both tokens are
			// cleared, so the node never carries half of the pair.
			cursor.Save();
			if (cursor.MoveNext())
			{
				var notNullMatched = false;
				if (Accept(cursor.Value?.Match(AnsiTokens._NOT, this) == true))
				{
					notToken = cursor.Value;
					if (cursor.MoveNext() && Accept(cursor.Value?.Match(AnsiTokens._NULL, this) == true))
					{
						nullToken = cursor.Value;
						notNullMatched = true;
					}
				}
				if (!notNullMatched)
				{
					cursor.Restore();
					notToken = null;
					nullToken = null;
				}
			}

			// CHECK is kept only together with a parsed parenthesized condition. Otherwise the
			// cursor goes back to before CHECK and both the token and the condition stay null.
			cursor.Save();
			if (cursor.MoveNext())
			{
				var checkMatched = false;
				if (Accept(cursor.Value?.Match(AnsiTokens._CHECK, this) == true))
				{
					checkToken = cursor.Value;
					cursor.Save();
					var conditionResult = this.ParenthesizedBooleanValueExpression(cursor.CreateFragment());
					if (conditionResult.IsFail())
					{
						cursor.Rollback();
					}
					else
					{
						cursor.Sync();
						cursor.Commit();
						checkCondition = conditionResult;
						checkMatched = true;
					}
				}
				if (!checkMatched)
				{
					cursor.Restore();
					checkToken = null;
					checkCondition = null;
				}
			}

			// Reaching this point means every required keyword matched, so the optional parts
			// cannot make the whole rule fail.
			cursor.SyncParent();
			return CreateDistinctDataType(dataType, withToken, weakToken, typeToken, rulesToken, notToken, nullToken, checkToken, checkCondition);
		}
		
		/// <summary>
		/// Accepts ROW followed by a row type. If either part fails, the cursor is reset and the
		/// result is null.
		/// </summary>
		protected virtual Db2RowDataType RowDataType(in Fragment<Token> s)
		{
			var cursor = default( CursorForFragment<Token> );
			var rootIndex = 0;
			Token rowToken = null;
			var rowType = default( Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> );
			if (s.Alloc(out cursor))
			{
				rootIndex = cursor.RootIndex;
				if (cursor.MoveNext())
				{
					if (cursor.Value?.Match(AnsiTokens._ROW, this) != true)
					{
						this.Failed(cursor.Value);
					}
					else
					{
						this.Matched(cursor.Value);
						rowToken = cursor.Value;
						cursor.Save();
						// The row type is parsed from a fresh sub-fragment and committed only on
						// success, so a failed RowType leaves the cursor just after ROW before the
						// reset.
						var result = RowType(cursor.CreateFragment());
						if (result.IsFail())
						{
							cursor.Rollback();
						}
						else
						{
							cursor.Sync();
							cursor.Commit();
							rowType = result;
							cursor.SyncParent();
							return CreateRowDataType(rowToken, rowType);
						}
					}
				}
			}
			cursor.Reset(rootIndex);
			return null;
		}
		
		/// <summary>
		/// Returns a Choice holding either a parenthesized typed column list or an anchored data
		/// type. It tries the list first and returns a default Choice when neither fits.
		/// </summary>
		protected Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> RowType(in Fragment<Token> s)
		{
			var cursor = default( CursorForFragment<Token> );
			var rootIndex = 0;
			Token leftParenthesis = null;
			IList<Db2Column> columns = null;
			IList<Token> commas = null;
			Token rightParenthesis = null;

			bool Accept(bool matched)
			{
				if (matched)
					this.Matched(cursor.Value);
				else
					this.Failed(cursor.Value);
				return matched;
			}

			if (s.Alloc(out cursor))
			{
				rootIndex = cursor.RootIndex;
				if (cursor.MoveNext() && Accept(cursor.Value?.Match(AnsiTokens._LPAR, this) == true))
				{
					leftParenthesis = cursor.Value;
					cursor.Save();
					var columnsFragment = cursor.CreateFragment();
					// Each element of the list is parsed as a typed column. The Seq call below
					// requires at least one column, with commas between columns and no fixed upper
					// limit.
					var columnParser = new BaseParser.SequenceElementParser<Db2Column, Db2Parser>((parser, part) => parser.TypedColumn(in part));
					if (Seq<Db2Column, Db2Parser>(this, ref columnsFragment, columnParser, AnsiTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue).IsFail())
					{
						cursor.Rollback();
					}
					else
					{
						cursor.Sync();
						cursor.Commit();
						// The closing parenthesis must follow the last column. If it does not, the
						// method falls through to the anchored attempt without returning the list.
						if (cursor.MoveNext() && Accept(cursor.Value?.Match(AnsiTokens._RPAR, this) == true))
						{
							rightParenthesis = cursor.Value;
							cursor.SyncParent();
							return (Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType>)(CreateParenthesizedTypedColumnList(leftParenthesis, columns, commas, rightParenthesis));
						}
					}
				}
			}
			// The second alternative allocates a new cursor from the same input fragment, so it
			// starts again from the first token rather than from wherever the list attempt
			// stopped.
			cursor.Reset(rootIndex);

			Db2AnchoredDataType anchoredDataType = null;
			if (s.Alloc(out cursor))
			{
				rootIndex = cursor.RootIndex;
				cursor.Save();
				var anchoredFragment = cursor.CreateFragment();
				var result = this.AnchoredDataType(in anchoredFragment);
				if (result.IsFail())
				{
					cursor.Rollback();
				}
				else
				{
					cursor.Sync();
					cursor.Commit();
					anchoredDataType = result;
					cursor.SyncParent();
					return (Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType>)anchoredDataType;
				}
			}
			cursor.Reset(rootIndex);
			return default( Choice<Db2ParenthesizedTypedColumnList, Db2AnchoredDataType> );
		}
		
		/// <summary>
		/// Parses a parameter declaration in up to two passes. The first pass reads a mode, a name
		/// and a type; the second skips the mode. A default clause is optional in both.
		/// </summary>
		protected override SqlParameterDeclarationValue ParameterDeclarationValue(in Fragment<Token> s)
		{
			var cursor = default( CursorForFragment<Token> );
			SqlBaseParameterMode mode = null;
			SqlName name = null;
			SqlDataType dataType = null;
			SqlDefaultClause defaultClause = null;
			if (!s.Alloc(out cursor))
				return null;
			var rootIndex = cursor.RootIndex;
			cursor.Save();
			var withMode = true;
			// The loop runs at most twice. If any step of the first pass fails, mode is cleared
			// and the position saved before the loop is restored, and the same tokens are read
			// again as name, type and optional default.
			while (true)
			{
				var parsed = true;
				if (withMode)
				{
					cursor.Save();
					var modeResult = this.ParameterMode(cursor.CreateFragment());
					if (modeResult.IsFail())
					{
						cursor.Rollback();
						parsed = false;
					}
					else
					{
						cursor.Sync();
						cursor.Commit();
						mode = modeResult;
					}
				}
				if (parsed)
				{
					cursor.Save();
					var nameResult = this.Name(cursor.CreateFragment());
					if (nameResult.IsFail())
					{
						cursor.Rollback();
						parsed = false;
					}
					else
					{
						cursor.Sync();
						cursor.Commit();
						name = nameResult;
					}
				}
				if (parsed)
				{
					cursor.Save();
					var typeResult = this.Type(cursor.CreateFragment());
					if (typeResult.IsFail())
					{
						cursor.Rollback();
						parsed = false;
					}
					else
					{
						cursor.Sync();
						cursor.Commit();
						dataType = typeResult;
					}
				}
				// Once name and type are parsed, the declaration always succeeds. A failed default
				// clause is undone and leaves the default clause null.
				if (parsed)
				{
					cursor.Save();
					cursor.Save();
					var defaultResult = this.DefaultClause(cursor.CreateFragment());
					if (defaultResult.IsFail())
					{
						cursor.Rollback();
						cursor.Restore();
						defaultClause = null;
					}
					else
					{
						cursor.Sync();
						cursor.Commit();
						defaultClause = defaultResult;
					}
					cursor.SyncParent();
					return CreateParameterDeclarationValue(mode, name, dataType, defaultClause);
				}
				// Failing on the pass without a mode ends the parse, so the cursor is rolled back
				// and reset and the result is null.
				if (!withMode)
				{
					cursor.Rollback();
					cursor.Reset(rootIndex);
					return null;
				}
				withMode = false;
				cursor.Restore();
				mode = null;
			}
		}
	}
}
