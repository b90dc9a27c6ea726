/*
 * Parses parts of ANSI SQL from token fragments: the IN list of a pivot or unpivot, pivot items
 * with an optional alias, a name or a column name list, aggregate calls with an alias, AND/OR
 * keywords, column name and type pairs, AS-expression column options and name-value pairs. Most
 * methods allocate a cursor over their fragment, record its root index and give a fresh
 * sub-fragment to each sub-rule they call. On success they call Sync, Commit and SyncParent and
 * build the node through a matching Create method; on failure they roll back, reset to the root
 * index and return null or a default Choice. Alternatives are tried in written order and the first
 * match wins. Optional parts are tracked with bits in choiceBits, so a failed optional part
 * restores the cursor and still yields a node.
 */
using System;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
	/// <summary>
	/// Recursive descent parser for the ANSI SQL language.
	/// </summary>
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		#region ItemSequenceOrSubquery
		/// <summary>
		/// Returns either a subquery or a pivot IN item list, trying the subquery first; isUnpivot
		/// is only forwarded to the item list rule.
		/// </summary>
		protected virtual Choice<Miberia.AnsiSql.AST.SqlPivotInItemSequence, Miberia.AnsiSql.AST.SqlQuery> ItemSequenceOrSubquery(in Fragment<Token> s, bool isUnpivot)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			int rootCursor = 0;
			ISqlQuery query = null;
			SqlQuery sqlQuery = null;
			Fragment<Token> query_s;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				query_s = s1.c.CreateFragment();
				// Query is tried before the item list, so input that parses as a query is never
				// read as a list of pivot items.
				query = this.Query(query_s);
				if ( AnyTypeFail.MλIsFail(query) )
				{
					s1.c.Rollback();
				}
				else
				{
					s1.c.Sync();
					s1.c.Commit();
					// Only a concrete SqlQuery is returned here; any other ISqlQuery result is
					// dropped and control falls through to the item list alternative.
					if ( query is SqlQuery )
					{
						sqlQuery = (SqlQuery)query;
						s1.c.SyncParent();
						return sqlQuery;
					}
				}
			}
			// Moves the cursor back to the root index so the second alternative starts from the
			// same token as the first.
			s1.c.Reset(rootCursor);
			SqlPivotInItemSequence pivotInItemSequence = null;
			SqlPivotInItemSequence pivotInItemSequence_value = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> pivotInItemSequence_s;
				pivotInItemSequence_s = s1.c.CreateFragment();
				pivotInItemSequence = this.PivotInItemSequence(pivotInItemSequence_s, isUnpivot);
				if ( AnyTypeFail.MλIsFail(pivotInItemSequence) )
				{
					s1.c.Rollback();
				}
				else
				{
					s1.c.Sync();
					s1.c.Commit();
					pivotInItemSequence_value = pivotInItemSequence;
					s1.c.SyncParent();
					return pivotInItemSequence_value;
				}
			}
			s1.c.Reset(rootCursor);
			// Neither alternative matched; the caller sees an empty Choice rather than null.
			return default(Choice<SqlPivotInItemSequence, SqlQuery>);
		}
		#endregion // ItemSequenceOrSubquery
	
		#region PivotInItemSequence
		/// <summary>
		/// Parses one or more pivot items separated by commas and wraps them, with their separator
		/// tokens, in a sequence node.
		/// </summary>
		protected virtual SqlPivotInItemSequence PivotInItemSequence(in Fragment<Token> s, bool isUnpivot)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			int rootCursor = 0;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlPivotInItem> pivotInItems = null;
			System.Collections.Generic.IList<Token> tokenCOMMAs = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> s_1;
				s_1 = s1.c.CreateFragment();
				// Seq fills pivotInItems and tokenCOMMAs by reference, calling PivotInItem for
				// each element through the lambda, which captures isUnpivot so every item gets the
				// same flag; the bounds passed are 1 and Int32.MaxValue.
				if ( !(NullableFail.MλIsFail(base.Seq<Miberia.AnsiSql.AST.ISqlPivotInItem, SqlParser>(this, ref s_1, 
					new BaseParser.SequenceElementParser<Miberia.AnsiSql.AST.ISqlPivotInItem, SqlParser>((p, s2) => p.PivotInItem(s2, isUnpivot)),
					Tokens._COMMA,
					ref pivotInItems,
					ref tokenCOMMAs,
					false, 1, Int32.MaxValue))) )
				{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					// The comma tokens are passed along with the items, so the node keeps the
					// separators it was parsed from.
					return CreatePivotInItemSequence(pivotInItems, tokenCOMMAs);
				}
				// Seq failed, so the saved position is undone before the reset to the root below.
				s1.c.Rollback();
			}
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // PivotInItemSequence
	
		#region PivotInItem
		/// <summary>
		/// Parses an expression with an optional AS clause; the expression is required and its
		/// failure returns null at once.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.ISqlPivotInItem PivotInItem(in Fragment<Token> s, bool isUnpivot)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			uint choiceBits = 0;
			int rootCursor = 0;
			SqlExpr expression = null;
			SqlExpr expression_value = null;
			SqlAsClause asClause = null;
			SqlAsClause asClause_value = null;
			SqlAsClause asClause_prev = asClause_value;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> expression_s;
				expression_s = s1.c.CreateFragment();
				expression = this.Expression(expression_s);
				if ( AnyTypeFail.MλIsFail(expression) )
				{
					s1.c.Rollback();
					s1.c.Reset(rootCursor);
					return null;
				}
				s1.c.Sync();
				s1.c.Commit();
				expression_value = expression;
				s1.c.Save();
				// Clearing bit 0 marks the optional alias as not yet abandoned; the check further
				// down uses it to fall back once to the no-alias form.
				choiceBits &= (~(uint)1);
				asClause_prev = asClause_value;
				s1.c.Save();
				Fragment<Token> asClause_s;
				asClause_s = s1.c.CreateFragment();
				asClause = this.AsClause(asClause_s);
				// With an alias, for example "10 AS ten", the item is built from both parts and
				// returned here.
				if ( !AnyTypeFail.MλIsFail(asClause) )
				{
					s1.c.Sync();
					s1.c.Commit();
					asClause_value = asClause;
					s1.c.SyncParent();
					return CreatePivotInItem(expression_value, asClause_value);
				}
				s1.c.Rollback();
			}
			// AsClause failed, so the cursor is restored to just after the expression and the item
			// is built with asClause_prev, which is still null; "10" alone yields an item with no
			// alias.
			if ( (choiceBits & (1 << 0)) == 0 )
			{
				choiceBits |= 1 << 0;
				s1.c.Restore();
				asClause_value = asClause_prev;
				s1.c.SyncParent();
				return CreatePivotInItem(expression_value, asClause_value);
			}
			s1.c.Rollback();
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // PivotInItem
	
		#region NameOrNameList
		/// <summary>
		/// Returns a single name or a column name list, trying the single name first, so input that
		/// begins with a name is returned as SqlName.
		/// </summary>
		protected virtual Choice<SqlName, SqlColumnNameList> NameOrNameList(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			int rootCursor = 0;
			SqlName name = null;
			SqlName name_value = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> name_s;
				name_s = s1.c.CreateFragment();
				name = this.Name(name_s);
				if ( AnyTypeFail.MλIsFail(name) )
				{
					s1.c.Rollback();
				}
				else
				{
					s1.c.Sync();
					s1.c.Commit();
					name_value = name;
					s1.c.SyncParent();
					return name_value;
				}
			}
			// Resets to the root index so ColumnNameList reads from the same starting token that
			// Name was given.
			s1.c.Reset(rootCursor);
			SqlColumnNameList columnNameList = null;
			SqlColumnNameList columnNameList_value = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> columnNameList_s;
				columnNameList_s = s1.c.CreateFragment();
				columnNameList = this.ColumnNameList(columnNameList_s);
				if ( AnyTypeFail.MλIsFail(columnNameList) )
				{
					s1.c.Rollback();
				}
				else
				{
					s1.c.Sync();
					s1.c.Commit();
					columnNameList_value = columnNameList;
					s1.c.SyncParent();
					return columnNameList_value;
				}
			}
			s1.c.Reset(rootCursor);
			return default(Choice<SqlName, SqlColumnNameList>);
		}
		#endregion // NameOrNameList
	
		#region AliasedAggregateFunction
		/// <summary>
		/// Parses NAME ( * ) AS-clause or NAME ( name list ) AS-clause; in both forms the AS clause
		/// is required, and any mismatch moves on to the next form.
		/// </summary>
		protected virtual SqlAliasedAggregateFunction AliasedAggregateFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			int rootCursor = 0;
			SqlName name = null;
			SqlName name_value = null;
			Token lPARToken = null;
			Token tIMESToken = null;
			Token rPARToken = null;
			SqlAsClause asClause = null;
			SqlAsClause optional2 = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> name_s;
				name_s = s1.c.CreateFragment();
				name = this.Name(name_s);
				if ( AnyTypeFail.MλIsFail(name) )
				{
					s1.c.Rollback();
				}
				else
				{
					s1.c.Sync();
					s1.c.Commit();
					name_value = name;
					// Each token is matched in turn; a token of the wrong kind is reported through
					// MλFailed and the first form is abandoned.
					if ( s1.c.MoveNext() )
					{
						if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LPAR, this, default(Matcher.RObjectType)) )
						{
							this.MλMatched(s1.c.Value);
							lPARToken = s1.c.Value;
							if ( s1.c.MoveNext() )
							{
								if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._TIMES, this, default(Matcher.RObjectType)) )
								{
									this.MλMatched(s1.c.Value);
									tIMESToken = s1.c.Value;
									if ( s1.c.MoveNext() )
									{
										if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RPAR, this, default(Matcher.RObjectType)) )
										{
											this.MλMatched(s1.c.Value);
											rPARToken = s1.c.Value;
											Fragment<Token> asClause_s;
											s1.c.Save();
											asClause_s = s1.c.CreateFragment();
											asClause = this.AsClause(asClause_s);
											if ( AnyTypeFail.MλIsFail(asClause) )
											{
												s1.c.Rollback();
											}
											else
											{
												s1.c.Sync();
												s1.c.Commit();
												optional2 = asClause;
												s1.c.SyncParent();
												// The star form passes null for the name list; the
												// list form below passes null for the star token, so
												// exactly one of the two is set.
												return CreateAliasedAggregateFunction(name_value, lPARToken, tIMESToken, null, rPARToken, optional2);
											}
										}
										else
										{
											this.MλFailed(s1.c.Value);
										}
									}
								}
								else
								{
									this.MλFailed(s1.c.Value);
								}
							}
						}
						else
						{
							this.MλFailed(s1.c.Value);
						}
					}
				}
			}
			// Second form: the cursor goes back to the root and the name is parsed again, this
			// time expecting a name list inside the parentheses.
			s1.c.Reset(rootCursor);
			SqlName name_2 = null;
			SqlName name_2_value = null;
			SqlNameList nameList = null;
			SqlNameList nameList_value = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> name_s_1;
				name_s_1 = s1.c.CreateFragment();
				name_2 = this.Name(name_s_1);
				if ( AnyTypeFail.MλIsFail(name_2) )
				{
					s1.c.Rollback();
				}
				else
				{
					s1.c.Sync();
					s1.c.Commit();
					name_2_value = name_2;
					if ( s1.c.MoveNext() )
					{
						if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._LPAR, this, default(Matcher.RObjectType)) )
						{
							this.MλMatched(s1.c.Value);
							lPARToken = s1.c.Value;
							Fragment<Token> nameList_s;
							s1.c.Save();
							nameList_s = s1.c.CreateFragment();
							nameList = this.NameList(nameList_s);
							if ( AnyTypeFail.MλIsFail(nameList) )
							{
								s1.c.Rollback();
							}
							else
							{
								s1.c.Sync();
								s1.c.Commit();
								nameList_value = nameList;
								if ( s1.c.MoveNext() )
								{
									if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._RPAR, this, default(Matcher.RObjectType)) )
									{
										this.MλMatched(s1.c.Value);
										rPARToken = s1.c.Value;
										Fragment<Token> asClause_s_1;
										s1.c.Save();
										asClause_s_1 = s1.c.CreateFragment();
										asClause = this.AsClause(asClause_s_1);
										if ( AnyTypeFail.MλIsFail(asClause) )
										{
											s1.c.Rollback();
										}
										else
										{
											s1.c.Sync();
											s1.c.Commit();
											optional2 = asClause;
											s1.c.SyncParent();
											// lPARToken and rPARToken are reassigned by this form
											// before use, so values left over from the failed
											// first form do not reach the node.
											return CreateAliasedAggregateFunction(name_2_value, lPARToken, null, nameList_value, rPARToken, optional2);
										}
									}
									else
									{
										this.MλFailed(s1.c.Value);
									}
								}
							}
						}
						else
						{
							this.MλFailed(s1.c.Value);
						}
					}
				}
			}
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // AliasedAggregateFunction
	
		#region AggregateExpressionAs
		/// <summary>
		/// Parses an expression that must be a function call or general set function, followed by
		/// an optional AS clause.
		/// </summary>
		protected virtual SqlAggregateExpressionAs AggregateExpressionAs(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			uint choiceBits = 0;
			int rootCursor = 0;
			SqlExpr expr = null;
			SqlExpr expr_value = null;
			Choice<SqlFunctionExpr, SqlGeneralSetFunction> functionAgg = default(Choice<SqlFunctionExpr, SqlGeneralSetFunction>);
			Choice<SqlFunctionExpr, SqlGeneralSetFunction> functionAgg_value = default(Choice<SqlFunctionExpr, SqlGeneralSetFunction>);
			SqlAsClause asClause = null;
			SqlAsClause asClause_value = null;
			SqlAsClause asClause_prev = asClause_value;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> expr_s;
				expr_s = s1.c.CreateFragment();
				expr = this.Expression(expr_s);
				if ( AnyTypeFail.MλIsFail(expr) )
				{
					s1.c.Rollback();
					s1.c.Reset(rootCursor);
					return null;
				}
				s1.c.Sync();
				s1.c.Commit();
				expr_value = expr;
				// Any other expression kind, such as a plain column reference, makes the rule
				// reset to the root and return null even though Expression succeeded.
				if (!(expr_value is SqlFunctionExpr
				|| expr_value is SqlGeneralSetFunction) )
				{
					s1.c.Reset(rootCursor);
					return null;
				}
				// Converts the already parsed expression into the two-way Choice; no tokens are
				// read here, and a failed conversion also returns null.
				functionAgg = this.FunctionExprOrGeneralSet(expr_value);
				if ( AnyTypeFail.MλIsFail(functionAgg) )
				{
					s1.c.Reset(rootCursor);
					return null;
				}
				functionAgg_value = functionAgg;
				s1.c.Save();
				choiceBits &= (~(uint)1);
				asClause_prev = asClause_value;
				s1.c.Save();
				Fragment<Token> asClause_s;
				asClause_s = s1.c.CreateFragment();
				asClause = this.AsClause(asClause_s);
				if ( !AnyTypeFail.MλIsFail(asClause) )
				{
					s1.c.Sync();
					s1.c.Commit();
					asClause_value = asClause;
					s1.c.SyncParent();
					return CreateAggregateExpressionAs(functionAgg_value, asClause_value);
				}
				s1.c.Rollback();
			}
			// The alias was not found, so the cursor is restored to just after the expression and
			// the node is built with a null AS clause.
			if ( (choiceBits & (1 << 0)) == 0 )
			{
				choiceBits |= 1 << 0;
				s1.c.Restore();
				asClause_value = asClause_prev;
				s1.c.SyncParent();
				return CreateAggregateExpressionAs(functionAgg_value, asClause_value);
			}
			s1.c.Rollback();
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // AggregateExpressionAs
	
		#region AndOrKeyword
		/// <summary>
		/// Reads exactly one token and accepts it if it is AND or OR; empty input returns null
		/// before anything is matched.
		/// </summary>
		protected virtual SqlAndOrKeyword AndOrKeyword(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			uint choiceBits = 0;
			int rootCursor = 0;
			Token tok = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				if ( !s1.c.MoveNext() )
				{
					s1.c.Reset(rootCursor);
					return null;
				}
				s1.c.Save();
				choiceBits &= (~(uint)1);
				if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._AND, this, default(Matcher.RObjectType)) )
				{
					this.MλMatched(s1.c.Value);
					tok = s1.c.Value;
					s1.c.SyncParent();
					return CreateAndOrKeyword(tok);
				}
				this.MλFailed(s1.c.Value);
			}
			else
			{
				s1.c.Restore();
			}
			if ( (choiceBits & (1 << 0)) == 0 )
			{
				choiceBits |= 1 << 0;
				// OR is tested against the same token that failed the AND test, with no MoveNext
				// between them; for "OR" the AND test fails, this test matches, and a node is
				// built from that token.
				if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._OR, this, default(Matcher.RObjectType)) )
				{
					this.MλMatched(s1.c.Value);
					tok = s1.c.Value;
					s1.c.SyncParent();
					return CreateAndOrKeyword(tok);
				}
				this.MλFailed(s1.c.Value);
			}
			// The token was neither AND nor OR.
			s1.c.Rollback();
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // AndOrKeyword
	
		#region ColumnNameDataType
		/// <summary>
		/// Parses a column name followed by an optional data type; a missing name returns null.
		/// </summary>
		protected virtual SqlColumnNameDataType ColumnNameDataType(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			uint choiceBits = 0;
			int rootCursor = 0;
			SqlName name = null;
			SqlName name_value = null;
			SqlDataType datatype = null;
			SqlDataType datatype_value = null;
			SqlDataType datatype_prev = datatype_value;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				s1.c.Save();
				Fragment<Token> name_s;
				name_s = s1.c.CreateFragment();
				name = this.Name(name_s);
				if ( AnyTypeFail.MλIsFail(name) )
				{
					s1.c.Rollback();
					s1.c.Reset(rootCursor);
					return null;
				}
				s1.c.Sync();
				s1.c.Commit();
				name_value = name;
				s1.c.Save();
				choiceBits &= (~(uint)1);
				datatype_prev = datatype_value;
				s1.c.Save();
				Fragment<Token> datatype_s;
				datatype_s = s1.c.CreateFragment();
				datatype = this.Type(datatype_s);
				if ( !AnyTypeFail.MλIsFail(datatype) )
				{
					s1.c.Sync();
					s1.c.Commit();
					datatype_value = datatype;
					s1.c.SyncParent();
					return CreateColumnNameDataType(name_value, datatype_value);
				}
				s1.c.Rollback();
			}
			// Type failed, so the cursor is restored to just after the name and the node is built
			// with datatype_prev, which is still null.
			if ( (choiceBits & (1 << 0)) == 0 )
			{
				choiceBits |= 1 << 0;
				s1.c.Restore();
				datatype_value = datatype_prev;
				s1.c.SyncParent();
				return CreateColumnNameDataType(name_value, datatype_value);
			}
			s1.c.Rollback();
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // ColumnNameDataType
	
		#region AsExpressionColumnOption
		/// <summary>
		/// Requires the AS keyword followed by an expression; if either is missing the cursor is
		/// reset and null is returned, with no partial node.
		/// </summary>
		protected virtual SqlAsExpressionColumnOption AsExpressionColumnOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			int rootCursor = 0;
			Token tokenASToken = null;
			SqlExpr expression = null;
			SqlExpr expression_value = null;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				if ( s1.c.MoveNext() )
				{
					if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._AS, this, default(Matcher.RObjectType)) )
					{
						this.MλMatched(s1.c.Value);
						tokenASToken = s1.c.Value;
						Fragment<Token> expression_s;
						s1.c.Save();
						expression_s = s1.c.CreateFragment();
						expression = this.Expression(expression_s);
						if ( AnyTypeFail.MλIsFail(expression) )
						{
							s1.c.Rollback();
						}
						else
						{
							s1.c.Sync();
							s1.c.Commit();
							expression_value = expression;
							s1.c.SyncParent();
							return CreateAsExpressionColumnOption(tokenASToken, expression_value);
						}
					}
					else
					{
						this.MλFailed(s1.c.Value);
					}
				}
			}
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // AsExpressionColumnOption
	
		#region NameExprValue
		/// <summary>
		/// Parses NAME [=] [expression], where the name is whatever single token comes first and
		/// both the equals sign and the expression are optional.
		/// </summary>
		protected virtual SqlNameExprValue NameExprValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> 
							s1 = default(CursorForFragment<Token>);
			uint choiceBits = 0;
			int rootCursor = 0;
			Token tokenNAMEToken = null;
			Token tokenEQToken = null;
			SqlExpr expression = null;
			SqlExpr expression_value = null;
			SqlExpr expression_prev = expression_value;
			Token tokenEQToken_prev = tokenEQToken;
			if ( s.MλAlloc(ref s1) )
			{
				rootCursor = s1.c.RootIndex;
				// The first token is taken as the name without checking its kind; only a missing
				// token, a closing parenthesis or a comma rejects it, so an empty entry such as
				// "(,)" gives null.
				if ( !s1.c.MoveNext()
				 || s1.c.Value.kind == Tokens._RPAR
				 || s1.c.Value.kind == Tokens._COMMA )
				{
					s1.c.Reset(rootCursor);
					return null;
				}
				tokenNAMEToken = s1.c.Value;
				s1.c.Save();
				// No token after the name: bit 1 is set and parsing goes on to the optional
				// expression with nothing left to read.
				if ( !s1.c.MoveNext() )
				{
					choiceBits |= 2;
				}
				else
				{
					choiceBits &= (~(uint)2);
					tokenEQToken_prev = tokenEQToken;
					if ( s1.c.Value != null && s1.c.Value.MλMatch<Matcher.RObjectType>(Tokens._EQ, this, default(Matcher.RObjectType)) )
					{
						this.MλMatched(s1.c.Value);
						// For "a = 1" the EQ token is kept here and the expression is then parsed
						// from "1".
						tokenEQToken = s1.c.Value;
					}
					else
					{
						this.MλFailed(s1.c.Value);
						if ( (choiceBits & (1 << 1)) != 0 )
						{
							s1.c.Rollback();
							s1.c.Reset(rootCursor);
							return null;
						}
						// For "a 1" the token after the name is not EQ, so the cursor is restored
						// to before it and "1" is parsed as the expression with tokenEQToken left
						// null.
						s1.c.Restore();
						choiceBits |= 1 << 1;
						tokenEQToken = tokenEQToken_prev;
					}
				}
				s1.c.Save();
				choiceBits &= (~(uint)1);
				expression_prev = expression_value;
				s1.c.Save();
				Fragment<Token> expression_s;
				expression_s = s1.c.CreateFragment();
				expression = this.Expression(expression_s);
				if ( !AnyTypeFail.MλIsFail(expression) )
				{
					s1.c.Sync();
					s1.c.Commit();
					expression_value = expression;
					s1.c.SyncParent();
					return CreateNameExprValue(tokenNAMEToken, tokenEQToken, expression_value);
				}
				s1.c.Rollback();
			}
			// Expression failed or was absent, so the cursor is restored and the node is built
			// with the name and optional EQ only; "a" alone gives a node whose expression is null.
			if ( (choiceBits & (1 << 0)) == 0 )
			{
				choiceBits |= 1 << 0;
				s1.c.Restore();
				expression_value = expression_prev;
				s1.c.SyncParent();
				return CreateNameExprValue(tokenNAMEToken, tokenEQToken, expression_value);
			}
			s1.c.Rollback();
			s1.c.Reset(rootCursor);
			return null;
		}
		#endregion // NameExprValue
	}
}
