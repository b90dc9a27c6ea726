/*
 * Recursive-descent rules that parse table references from a token fragment and build SQL AST
 * nodes through Create* builder methods. Each rule allocates a cursor with MλAlloc and records its
 * starting root index in p0. Each attempt at a sub-rule is wrapped in Save, then Sync and Commit
 * when it succeeds or Rollback when it fails. Any path that does not return goes through Reset(p0)
 * and yields default, so a caller can try its next alternative from the same place. TableReference
 * gets one factor from TableFactorElements and then keeps extending it through AfterTableReference
 * until that rule fails.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine;
using Runtime = Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
#nullable enable
namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Parses one table factor and then folds any number of trailing joins or pivot/unpivot
		/// clauses onto it. The loop reassigns tableReference with each result, so nesting builds
		/// to the left: a factor followed by two joins gives
		/// CreateJoinedTable(CreateJoinedTable(factor, join1), join2).
		/// </summary>
		protected virtual SqlTableReference? TableReference(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			// When MλAlloc cannot allocate a cursor for the fragment, the whole body is skipped
			// and the rule falls through to Reset and default.
			if(s.MλAlloc(ref s1)){
				// p0 is the position that every failure path below resets to, so a failed rule
				// appears to have consumed nothing.
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var factor = TableFactorElements(s1.c.CreateFragment());
				if(factor.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					// A non-failing but null factor takes no branch that returns, so it also ends
					// at Reset(p0) and default.
					if(factor != null){
						SqlTableReference tableReference = factor;
						while(true){
							s1.c.Save();
							var afterTableReference = AfterTableReference(tableReference, s1.c.CreateFragment());
							// A failed extension rolls back only that attempt and ends the loop;
							// the reference built so far is still returned.
							if(afterTableReference.MλIsFail()){
								s1.c.Rollback();
								break;
							}
							s1.c.Sync();
							s1.c.Commit();
							tableReference = afterTableReference!;
						}
						// Runs only after at least the factor has been committed, so the parent
						// cursor picks up every token consumed by the factor and the extensions.
						s1.c.SyncParent();
						return tableReference;
					}
				}
			}
			s1.c.Reset(p0);
			return default(SqlTableReference?);
		}
		/// <summary>
		/// Tries exactly one extension of the current table reference: a join first, then a pivot
		/// or unpivot clause. The current reference is passed to both, so each builder wraps the
		/// reference it received.
		/// </summary>
		protected virtual SqlTableReference? AfterTableReference(SqlTableReference tableReference, in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var join = JoinNode(s1.c.CreateFragment());
				if(join.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return CreateJoinedTable(tableReference, join!);
				}
			}
			// Reset before the second alternative makes the pivot attempt start at the same token
			// as the failed join attempt.
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var pivotUnpivot = PivotUnpivotClause(tableReference, s1.c.CreateFragment());
				if(pivotUnpivot.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return CreatePivotedTable(tableReference, pivotUnpivot!);
				}
			}
			s1.c.Reset(p0);
			return default(SqlTableReference?);
		}
		/// <summary>
		/// Ordered choice over thirteen factor forms, where the first alternative that does not
		/// fail wins and the later ones are never tried. Moving an alternative changes which form
		/// claims an input that more than one form could accept. Each alternative begins again from
		/// p0 because of the Reset before it.
		/// </summary>
		protected virtual SqlTableFactor? TableFactorElements(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var dynamicSqlVarRef = DynamicSqlVarRefFactor(s1.c.CreateFragment());
				if(dynamicSqlVarRef.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return dynamicSqlVarRef;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var fromValues = FromValuesFactor(s1.c.CreateFragment());
				if(fromValues.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return fromValues;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var xmlTable = XmlTableFactor(s1.c.CreateFragment());
				if(xmlTable.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return xmlTable;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var dataChange = DataChangeFactor(s1.c.CreateFragment());
				if(dataChange.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return dataChange;
				}
			}
			s1.c.Reset(p0);
			// A name followed by an argument list is tried here as a table-valued function call,
			// well before the final table-or-query alternative.
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var tableValuedFunctionCall = TableValuedFunctionCall(s1.c.CreateFragment());
				if(tableValuedFunctionCall.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return tableValuedFunctionCall;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var lateralTable = LateralTableFactor(s1.c.CreateFragment());
				if(lateralTable.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return lateralTable;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var derivedTable = DerivedTableFactor(s1.c.CreateFragment());
				if(derivedTable.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return derivedTable;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var collectionDerivedTable = CollectionDerivedTableFactor(s1.c.CreateFragment());
				if(collectionDerivedTable.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return collectionDerivedTable;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var tableFunction = TableFunctionFactor(s1.c.CreateFragment());
				if(tableFunction.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return tableFunction;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var onlyOuterSpec = OnlyOuterSpecFactor(s1.c.CreateFragment());
				if(onlyOuterSpec.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return onlyOuterSpec;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var jsonTable = JSONTable(s1.c.CreateFragment());
				if(jsonTable.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return jsonTable;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var parenthesizedJoinedTable = ParenthesizedJoinedTable(s1.c.CreateFragment());
				if(parenthesizedJoinedTable.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return parenthesizedJoinedTable;
				}
			}
			s1.c.Reset(p0);
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var tableOrQuery = TableOrQueryFactor(s1.c.CreateFragment());
				if(tableOrQuery.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return tableOrQuery;
				}
			}
			// Reached only when all thirteen alternatives failed or MλAlloc refused every cursor.
			s1.c.Reset(p0);
			return default(SqlTableFactor?);
		}
		/// <summary>
		/// Parses the VALUES keyword, then one or more comma-separated expressions, then optional
		/// table-factor options. Values and separators are filled by reference inside Seq and
		/// handed to the builder together with the keyword token.
		/// </summary>
		protected virtual SqlFromValues? FromValuesFactor(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			IList<SqlExpr>? values = null;
			IList<Token>? separators = null;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				if(s1.c.MoveNext()){
					// The null check comes first, so a missing token is reported through MλFailed
					// without MλMatch being called on it.
					if(s1.c.Value is null || !s1.c.Value.MλMatch<RObjectType>(Tokens._VALUES, this, default(RObjectType))){
						this.MλFailed(s1.c.Value);
					}else{
						this.MλMatched(s1.c.Value);
						var valuesKeyword = s1.c.Value;
						s1.c.Save();
						var l = s1.c.CreateFragment();
						// Seq parses Expression items separated by COMMA, with a minimum of 1 and
						// no practical maximum, using ColumnsValuesRecovery and
						// SqlParenthesizedExpr.Factory. An empty list after VALUES therefore fails
						// the whole rule.
						if(Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlExpr, SqlParser, SqlParenthesizedExpr>(this, ref l, (p, s2) => p.Expression(in s2), Tokens._COMMA, ColumnsValuesRecovery, SqlParenthesizedExpr.Factory, ref values, ref separators, false, 1, int.MaxValue))){
							s1.c.Rollback();
						}else{
							s1.c.Sync();
							s1.c.Commit();
							s1.c.Save();
							// Options are required to not fail, and a failure here rolls back and
							// resets even though the value list was already committed.
							if(!SeqTableFactorOption(s1.c.CreateFragment(), out var options).MλIsFail()){
								s1.c.Sync();
								s1.c.Commit();
								s1.c.SyncParent();
								return CreateFromValuesFactor(valuesKeyword, values!, separators!, options);
							}
							s1.c.Rollback();
						}
					}
				}
			}
			// Every failure in this rule, whether a wrong keyword, a missing token, bad values or
			// bad options, reaches this single reset.
			s1.c.Reset(p0);
			return default(SqlFromValues?);
		}
		/// <summary>
		/// A table-valued call is a Name, then an ArgumentList, then table-factor options, passed
		/// in that order to CreateTableValuedFunctionCall. Failing at any of the three steps resets
		/// the whole rule to p0.
		/// </summary>
		protected virtual SqlTableValuedFunctionCall? TableValuedFunctionCall(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var name = Name(s1.c.CreateFragment());
				if(name.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.Save();
					var arguments = ArgumentList(s1.c.CreateFragment());
					if(arguments.MλIsFail()){
						s1.c.Rollback();
					}else{
						s1.c.Sync();
						s1.c.Commit();
						s1.c.Save();
						if(!SeqTableFactorOption(s1.c.CreateFragment(), out var options).MλIsFail()){
							s1.c.Sync();
							s1.c.Commit();
							s1.c.SyncParent();
							return CreateTableValuedFunctionCall(name!, arguments!, options);
						}
						s1.c.Rollback();
					}
				}
			}
			s1.c.Reset(p0);
			return default(SqlTableValuedFunctionCall?);
		}
		/// <summary>
		/// Wraps an XmlTableFunction result together with the table-factor options that follow it.
		/// Failing either part resets the rule.
		/// </summary>
		protected virtual SqlXmlTableFactor? XmlTableFactor(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var xmlTableFunction = XmlTableFunction(s1.c.CreateFragment());
				if(xmlTableFunction.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.Save();
					if(!SeqTableFactorOption(s1.c.CreateFragment(), out var options).MλIsFail()){
						s1.c.Sync();
						s1.c.Commit();
						s1.c.SyncParent();
						return CreateXmlTableFactor(xmlTableFunction!, options);
					}
					s1.c.Rollback();
				}
			}
			s1.c.Reset(p0);
			return default(SqlXmlTableFactor?);
		}
		/// <summary>
		/// Matches JSON_TABLE, a left parenthesis, the common JSON API syntax, a columns container
		/// and a right parenthesis, then the table-factor options. The two keyword-level tokens and
		/// both parentheses are kept and passed to CreateJsonTable next to the parsed parts.
		/// </summary>
		protected virtual SqlJsonTable? JSONTable(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				if(s1.c.MoveNext()){
					if(s1.c.Value is null || !s1.c.Value.MλMatch<RObjectType>(Tokens._JSON_TABLE, this, default(RObjectType))){
						this.MλFailed(s1.c.Value);
					}else{
						this.MλMatched(s1.c.Value);
						var jsonTableKeyword = s1.c.Value;
						if(s1.c.MoveNext()){
							if(s1.c.Value is null || !s1.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))){
								this.MλFailed(s1.c.Value);
							}else{
								this.MλMatched(s1.c.Value);
								var leftParenthesis = s1.c.Value;
								s1.c.Save();
								var commonSyntax = JSONAPICommonSyntax(s1.c.CreateFragment());
								if(commonSyntax.MλIsFail()){
									s1.c.Rollback();
								}else{
									s1.c.Sync();
									s1.c.Commit();
									s1.c.Save();
									var columnsContainer = JsonTableColumnsContainer(s1.c.CreateFragment());
									if(columnsContainer.MλIsFail()){
										s1.c.Rollback();
									}else{
										s1.c.Sync();
										s1.c.Commit();
										// When the stream ends before the right parenthesis,
										// MoveNext returns false and the rule fails without
										// reporting a token.
										if(s1.c.MoveNext()){
											if(s1.c.Value is null || !s1.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))){
												this.MλFailed(s1.c.Value);
											}else{
												this.MλMatched(s1.c.Value);
												var rightParenthesis = s1.c.Value;
												s1.c.Save();
												if(!SeqTableFactorOption(s1.c.CreateFragment(), out var options).MλIsFail()){
													s1.c.Sync();
													s1.c.Commit();
													s1.c.SyncParent();
													return CreateJsonTable(jsonTableKeyword, leftParenthesis, commonSyntax!, columnsContainer!, rightParenthesis, options);
												}
												s1.c.Rollback();
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Sub-rules committed earlier in this rule are undone here as well, because the reset
			// goes back to the start of JSON_TABLE.
			s1.c.Reset(p0);
			return default(SqlJsonTable?);
		}
		/// <summary>
		/// Has a single alternative: JsonTableColumnsValue, whose result is returned as the
		/// container type unchanged. When it fails, the rule resets and returns default.
		/// </summary>
		protected virtual SqlJsonTableColumnsContainer? JsonTableColumnsContainer(in Fragment<Token> s)
		{
			Runtime.CursorForFragment<Token> s1 = default;
			var p0 = 0;
			if(s.MλAlloc(ref s1)){
				p0 = s1.c.RootIndex;
				s1.c.Save();
				var columnsValue = JsonTableColumnsValue(s1.c.CreateFragment());
				if(columnsValue.MλIsFail()){
					s1.c.Rollback();
				}else{
					s1.c.Sync();
					s1.c.Commit();
					s1.c.SyncParent();
					return columnsValue;
				}
			}
			s1.c.Reset(p0);
			return default(SqlJsonTableColumnsContainer?);
		}
	}
}
