/*
 * Extends the base SQL parser by overriding some of its entry rules so that extra alternatives are
 * tried before the base grammar, and adds new rules for query parameters, PIVOT and single
 * keywords. Every rule follows one cursor protocol. It takes a cursor over the incoming token
 * fragment, records the root index, saves a checkpoint and hands a child fragment to a sub-rule.
 * On success it syncs, commits and syncs to the parent; on failure it rolls back and resets to the
 * recorded index. Alternatives are tried in a fixed order and the first success is returned, so
 * that order sets priority when two rules could match the same tokens. Overrides fall back to
 * their base rule once every alternative fails, while the new rules return null instead.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.Parser {
	public partial class SparkParser : SqlParser {
        /// <summary>
        /// Tries Optimize, then Widget, then AnalyzeTable, each from the same starting position,
        /// and returns the first result that is not a failure; otherwise base.Query parses from the
        /// original start. Optimize and Widget yield SparkStat values that are cast to ISqlQuery on
        /// return.
        /// </summary>
        protected override ISqlQuery Query(in Fragment<Token> s)
        {
            #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // l keeps the cursor's root index so that each failed alternative can reset to the
            // same start before the next one runs.
            int l = 0;   			

            var m_Optimize0start = default(SparkStat);
			var r0_Optimize = default(SparkStat);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				// The checkpoint lets Rollback undo whatever tokens Optimize consumed if it fails.
				c.c.Save();
				var t = c.c.CreateFragment();
				m_Optimize0start = Optimize(t);
                if (m_Optimize0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync and Commit keep the child's progress and discard the checkpoint;
                    // SyncParent then runs once at the success label before returning.
                    c.c.Sync();
                    c.c.Commit();
                    r0_Optimize = m_Optimize0start;
                    goto L0;
                }								
            }
			// Reached after a failed attempt or when no cursor was allocated; resetting to l means
			// Widget starts on the same tokens that Optimize saw.
			c.c.Reset(l);
			goto L1;
        L0:
            c.c.SyncParent();

            return (ISqlQuery)r0_Optimize;
        L1:

            var m_Widget0start = default(SparkStat);
			var r0_Widget = default(SparkStat);
            // Same protocol for the second alternative, re-allocating the cursor and re-reading
            // the root index.
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_Widget0start = Widget(t);
                if (m_Widget0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_Widget = m_Widget0start;
                    goto L2;
                }								
            }
			c.c.Reset(l);
			goto L3;
        L2:
            c.c.SyncParent();

            return (ISqlQuery)r0_Widget;
        L3:

            var m_AnalyzeTable0start = default(SparkAnalyzeTable);
			var r0_AnalyzeTable = default(SparkAnalyzeTable);
            // AnalyzeTable is the last Spark alternative, and its result is returned without a
            // cast.
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_AnalyzeTable0start = AnalyzeTable(t);
                if (m_AnalyzeTable0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_AnalyzeTable = m_AnalyzeTable0start;
                    goto L4;
                }								
            }
			c.c.Reset(l);
			goto L5;
        L4:
            c.c.SyncParent();

            return r0_AnalyzeTable;
        L5:



            return base.Query(in s);
            #pragma warning restore
        }

        /// <summary>
        /// Gives a double-brace query parameter priority over every base expression form; if
        /// QueryParameter fails, the cursor is reset and base.Expression parses from the original
        /// start.
        /// </summary>
        protected override SqlExpr Expression (in Fragment<Token> s) {
        #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;           

            var m_QueryParameter0start = default (SparkExpr);
            var r0_QueryParameter = default (SparkExpr);                
            if (s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
                c.c.Save ();
                var t = c.c.CreateFragment ();
                m_QueryParameter0start = QueryParameter (t);
                if (m_QueryParameter0start.MλIsFail ()) {
                    c.c.Rollback ();
                } else {
                    c.c.Sync ();
                    c.c.Commit ();
                    r0_QueryParameter = m_QueryParameter0start;
                    goto L0;
                }                                             
            } 
            c.c.Reset (l);
            goto L1;
        L0: 
            c.c.SyncParent ();
            
            return r0_QueryParameter;
        L1:                
           



            return base.Expression(in s);
            #pragma warning restore
        }

        /// <summary>
        /// Same priority as Expression, so a query parameter is also accepted wherever the base
        /// grammar asks for a literal expression.
        /// </summary>
        protected override SqlExpr LiteralExpression (in Fragment<Token> s) {
        #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;           

            var m_QueryParameter0start = default (SparkExpr);
            var r0_QueryParameter = default (SparkExpr);                
            if (s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
                c.c.Save ();
                var t = c.c.CreateFragment ();
                m_QueryParameter0start = QueryParameter (t);
                if (m_QueryParameter0start.MλIsFail ()) {
                    c.c.Rollback ();
                } else {
                    c.c.Sync ();
                    c.c.Commit ();
                    r0_QueryParameter = m_QueryParameter0start;
                    goto L0;
                }                                             
            } 
            c.c.Reset (l);
            goto L1;
        L0: 
            c.c.SyncParent ();
            
            return r0_QueryParameter;
        L1:                
           



            return base.LiteralExpression(in s);
            #pragma warning restore
        }

        /// <summary>
        /// Matches exactly three parts in order: a _DOUBLELBRACES token, a Literal and a
        /// _DOUBLERBRACES token. It builds the node from all three. A mismatch, a failing Literal,
        /// or running out of tokens before either brace leads to L0, which resets the cursor and
        /// returns null without calling any base rule. Because Literal is overridden below, the
        /// middle part tries a _QUERYPARAMBLOCK token before base literals. For example, the tokens
        /// _DOUBLELBRACES, _QUERYPARAMBLOCK, _DOUBLERBRACES reach CreateQueryParameter with those
        /// two brace tokens and the block literal.
        /// </summary>
        private SparkExpr QueryParameter (in Fragment<Token> s)
        {
            #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;           

            var m_DOUBLELBRACES1match = default(Token);
			var m_Literal2start = default(SqlLiteral);
			var m_DOUBLERBRACES3match = default(Token);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;                
                if(c.c.MoveNext()) {
                    // The null-conditional call together with ?? false treats a missing current
                    // token as a mismatch.
                    if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Tokens._DOUBLELBRACES, (BaseParser)(this)) ?? false)) {
						this.MλFailed(c.c.Value);
						goto L0;
					}
					this.MλMatched(c.c.Value);
					m_DOUBLELBRACES1match = c.c.Value;
					// The checkpoint is taken after the opening braces, so rolling back a failed
					// Literal keeps the braces consumed until the reset at L0.
					c.c.Save();
                    var t = c.c.CreateFragment();
					m_Literal2start = Literal(t);
                    if (m_Literal2start.MλIsFail())
                    {
                        // After the rollback, control drops out of the nested blocks into L0, so a
                        // failed Literal fails the whole parameter.
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();                    
							// If no token follows the literal, MoveNext returns false and control
							// also drops into L0.
							if (c.c.MoveNext()) {
								if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Tokens._DOUBLERBRACES, (BaseParser)(this)) ?? false)) {
									this.MλFailed(c.c.Value);
									goto L0;
								}
								this.MλMatched(c.c.Value);
								m_DOUBLERBRACES3match = c.c.Value;
								goto L1;
							}            
                    }
                }                              
            } 
            L0:
            c.c.Reset(l);
			goto L2;
        L1:
            c.c.SyncParent();      

            // All three captured parts are set only on this path, after every match has succeeded.
            return CreateQueryParameter(m_DOUBLELBRACES1match,m_Literal2start,m_DOUBLERBRACES3match);		
        L2: 


            return null;
            #pragma warning restore
        }

        /// <summary>
        /// Accepts a single _QUERYPARAMBLOCK token as a literal through CreateQueryParamBlock. Any
        /// other token, or a fragment with no token, resets the cursor and defers to base.Literal,
        /// so every base literal is still accepted.
        /// </summary>
        protected override SqlLiteral Literal (in Fragment<Token> s) {
        #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;           

            var m_QUERYPARAMBLOCK1match = default(Token);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;                
                if(c.c.MoveNext()) {
                    if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Tokens._QUERYPARAMBLOCK, (BaseParser)(this)) ?? false)) {
						this.MλFailed(c.c.Value);
						goto L0;
					}
					this.MλMatched(c.c.Value);
					m_QUERYPARAMBLOCK1match = c.c.Value;
					goto L1;
                }                              
            } 
            L0:
            c.c.Reset(l);
			goto L2;
        L1:
            c.c.SyncParent();      

            return CreateQueryParamBlock(m_QUERYPARAMBLOCK1match);		
        L2: 


            return base.Literal(in s);
            #pragma warning restore
            
        }

       /// <summary>
       /// Parses PIVOT, an opening parenthesis, aggregates, FOR, a column list, an in-clause and a
       /// closing parenthesis, in that fixed order. Any failure resets to the root index and
       /// returns null. The aggregates are ExprAliasWithAs results collected by Seq with the _COMMA
       /// token. Seq fills m_aggregates2start with expressions and m_aggregates3rest with tokens,
       /// and both lists go to CreatePivot.
       /// </summary>
       protected SparkPivot Pivot(in Fragment<Token> s)
        {
            #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;           

            var m_PIVOT0match = default(Token);
			var m_LPAR1match = default(Token);
			var m_aggregates2start = default(IList<SqlExpr>);
			var m_aggregates3rest = default(IList<Token>);
			var m_FOR4match = default(Token);
			var m_column5start = default(SparkPivotColumnList);
			var m_in6start = default(SparkPivotInClause);
			var m_RPAR7match = default(Token);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;                
                if(c.c.MoveNext()) {
                    if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._PIVOT, (BaseParser)(this)) ?? false)) {
						this.MλFailed(c.c.Value);
						goto L0;
					}
					this.MλMatched(c.c.Value);
					m_PIVOT0match = c.c.Value;
					if (c.c.MoveNext()) {
						if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, (BaseParser)(this)) ?? false)) {
							this.MλFailed(c.c.Value);
							goto L0;
						}
						this.MλMatched(c.c.Value);
						m_LPAR1match = c.c.Value;
						c.c.Save();
						var t1 = c.c.CreateFragment();
						// A failing Seq jumps to L1, which rolls back the checkpoint saved after
						// the parenthesis before the reset at L0; on success that checkpoint is
						// committed.
						if (Seq<SqlExpr, SparkParser>(this, in t1, (p, f) => p.ExprAliasWithAs(in f), Miberia.AnsiSql.Parser.Tokens._COMMA, ref m_aggregates2start, ref m_aggregates3rest, false, 1, int.MaxValue).MλIsFail()) {
							goto L1;
						}
						else 
						{
							c.c.Sync();
							c.c.Commit();
						}
						if (c.c.MoveNext()) {
							if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOR, (BaseParser)(this)) ?? false)) {
								this.MλFailed(c.c.Value);
								goto L0;
							}
							this.MλMatched(c.c.Value);
							m_FOR4match = c.c.Value;
							c.c.Save();
							// t1 is reused for the column list after a fresh Save, so this
							// fragment begins after the FOR token.
							t1 = c.c.CreateFragment();
							m_column5start = PivotColumnList(t1);
                    		if (m_column5start.MλIsFail())
                    		{
                    		    // A failing PivotColumnList or PivotInClause only rolls back;
                    		    // because the success label is never reached, control falls
                    		    // through to L0 and the whole pivot fails.
                    		    c.c.Rollback();
                    		}
                    		else
                    		{
                    		    c.c.Sync();
                    		    c.c.Commit();
                        		c.c.Save();
								var t2 = c.c.CreateFragment();
								m_in6start = PivotInClause(t2);
                    			if (m_in6start.MλIsFail())
                    			{
                    			    c.c.Rollback();
                    			}
                    			else
                    			{
                    			    c.c.Sync();
                    			    c.c.Commit();
								if (c.c.MoveNext()) {
									if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, (BaseParser)(this)) ?? false)) {
										this.MλFailed(c.c.Value);
										goto L0;
									}
									this.MλMatched(c.c.Value);
									m_RPAR7match = c.c.Value;
									// Only this path reaches L2, so every captured part is set
									// before CreatePivot runs.
									goto L2;
								} 
                    			}                       
                    		}						       
						}
					}					
                }                              
            } 
            L0:
            c.c.Reset(l);
			goto L3;
		L1:
                    c.c.Rollback();
			goto L0;
        L2:
            c.c.SyncParent();      

            return CreatePivot(m_PIVOT0match,m_LPAR1match,m_aggregates2start,m_aggregates3rest,m_FOR4match,m_column5start,m_in6start,m_RPAR7match);		
        L3: 


            return null;
            #pragma warning restore
        }

		/// <summary>
		/// Handles CREATE first. It consumes the CREATE token and passes it, along with the rest of
		/// the fragment, to Create, returning that result directly on success. If CREATE is absent
		/// or Create fails, the cursor is reset and SetStatement, ShowFunctions, ShowTablesViews,
		/// DescribeTable and Refresh are tried in that order before base.Statement. isNested is
		/// forwarded only to the base rule.
		/// </summary>
		protected override ISqlTopLevelStatement Statement (in Fragment<Token> s, bool isNested) {
            #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;           

            var m_CREATE0match = default(Token);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;                
                if(c.c.MoveNext()) {
                    if (!(c.c.Value?.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, (BaseParser)(this)) ?? false)) {
						this.MλFailed(c.c.Value);
						goto L0;
					}
					this.MλMatched(c.c.Value);
					m_CREATE0match = c.c.Value;
					c.c.Save();
                    var t = c.c.CreateFragment();
					// Create receives the consumed token because its fragment t begins after
					// CREATE, so its sub-rules do not match it again.
					var z = Create(m_CREATE0match, t);
                    if (z.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                                // This branch syncs and returns inline instead of jumping to a
                                // success label as the later alternatives do.
                                c.c.SyncParent();
                                return z;
                    }                                                 
                }                              
            } 
            // Resetting here returns the CREATE token to the stream, so CREATE forms that Create
            // rejects can still reach base.Statement at the end.
            L0:
            c.c.Reset(l);
			goto L1;
        L1:

            var m_SetStatement0start = default(SparkSetStatement);
			var r0_SetStatement = default(SparkSetStatement);
            // From here on, each alternative runs from the root index with its own checkpoint.
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_SetStatement0start = SetStatement(t);
                if (m_SetStatement0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_SetStatement = m_SetStatement0start;
                    goto L2;
                }								
            }
			c.c.Reset(l);
			goto L3;
        L2:
            c.c.SyncParent();

            return r0_SetStatement;
        L3:

            var m_ShowFunctions0start = default(SparkShowFunctions);
			var r0_ShowFunctions = default(SparkShowFunctions);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_ShowFunctions0start = ShowFunctions(t);
                if (m_ShowFunctions0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_ShowFunctions = m_ShowFunctions0start;
                    goto L4;
                }								
            }
			c.c.Reset(l);
			goto L5;
        L4:
            c.c.SyncParent();

            return r0_ShowFunctions;
        L5:

            var m_ShowTablesViews0start = default(SparkShowTablesViews);
			var r0_ShowTablesViews = default(SparkShowTablesViews);
            // ShowTablesViews is tried after ShowFunctions, so when both could match,
            // ShowFunctions wins.
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_ShowTablesViews0start = ShowTablesViews(t);
                if (m_ShowTablesViews0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_ShowTablesViews = m_ShowTablesViews0start;
                    goto L6;
                }								
            }
			c.c.Reset(l);
			goto L7;
        L6:
            c.c.SyncParent();

            return r0_ShowTablesViews;
        L7:

            var m_DescribeTable0start = default(SparkDescribeTable);
			var r0_DescribeTable = default(SparkDescribeTable);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_DescribeTable0start = DescribeTable(t);
                if (m_DescribeTable0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_DescribeTable = m_DescribeTable0start;
                    goto L8;
                }								
            }
			c.c.Reset(l);
			goto L9;
        L8:
            c.c.SyncParent();

            return r0_DescribeTable;
        L9:

            var m_Refresh0start = default(SparkRefresh);
			var r0_Refresh = default(SparkRefresh);
            // Refresh is the last Spark alternative before the base rule.
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_Refresh0start = Refresh(t);
                if (m_Refresh0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_Refresh = m_Refresh0start;
                    goto L10;
                }								
            }
			c.c.Reset(l);
			goto L11;
        L10:
            c.c.SyncParent();

            return r0_Refresh;
        L11:

            return base.Statement(in s, isNested);
            #pragma warning restore
        }

        /// <summary>
        /// Tries CreateDatabaseSchema, then CreateCreateType, passing each the CREATE token ct and
        /// a fragment that starts after it. It returns the first success and returns null when
        /// neither matches, with no base fallback here.
        /// </summary>
        protected virtual ISqlDdl Create(Token ct, in Fragment<Token> s)
        {
            #pragma warning disable
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = 0;   			

            var m_CreateDatabaseSchema0start = default(SparkCreateDatabaseSchema);
			var r0_CreateDatabaseSchema = default(SparkCreateDatabaseSchema);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				m_CreateDatabaseSchema0start = CreateDatabaseSchema(ct, t);
                if (m_CreateDatabaseSchema0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_CreateDatabaseSchema = m_CreateDatabaseSchema0start;
                    goto L0;
                }								
            }
			// The reset gives CreateCreateType the same start that CreateDatabaseSchema saw.
			c.c.Reset(l);
			goto L1;
        L0:
            c.c.SyncParent();

            return r0_CreateDatabaseSchema;
        L1:

			var m_CreateCreateType0start = default(SqlCreateType);
			var r0_CreateCreateType = default(SqlCreateType);
            if(s.MλAlloc(ref c)) {
                l = c.c.RootIndex;
				c.c.Save();
				var t = c.c.CreateFragment();
				// CreateCreateType yields a SqlCreateType from the base AST rather than a Spark
				// node.
				m_CreateCreateType0start = CreateCreateType(ct, in t);
                if (m_CreateCreateType0start.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r0_CreateCreateType = m_CreateCreateType0start;
                    goto L2;
                }								
            }
			c.c.Reset(l);
			goto L3;
        L2:
            c.c.SyncParent();

            return r0_CreateCreateType;
        L3:

            return null;
            #pragma warning restore
        }

		#pragma warning disable 0162
        /// <summary>
        /// Consumes one token and succeeds if it matches _ALTER or _CHANGE, building the node with
        /// ToAlterChangeKeyword; otherwise it resets to the root index and returns null. Bit 0 of l
        /// records that the _CHANGE alternative has been tried, so L1 tests it at most once per
        /// call. Both checks examine the same current token, since the cursor is not moved between
        /// them. For example, a _CHANGE token fails the _ALTER test and reaches L1 with bit 0
        /// clear; the bit is then set, _CHANGE matches, and L0 captures the token.
        /// </summary>
        protected virtual SparkAlterChangeKeyword AlterChangeKeyword(in Fragment<Token> s)
        {
			#pragma warning disable
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// l is a flag set, not a position; the root index is kept in ll.
			uint l = default(uint);
			int ll = 0;
			var m_X0match = default(Token);
			if(!s.MλAlloc(ref c))  goto L3;
			ll = c.c.RootIndex;
			// When there is no token at all, the checkpoint is skipped and control goes straight
			// to the reset and the null return.
			if (!c.c.MoveNext()) goto L2;
			c.c.Save();
			// Clearing bit 0 makes the _CHANGE alternative available for this token.
			l &= ~(uint)1u;
			if (! (c.c.Value?.MλMatch<Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALTER, (BaseParser)this) ?? false) )
			{
				this.MλFailed(c.c.Value);
				goto L1;
			}
			this.MλMatched(c.c.Value);
		// Shared success target for both keywords; whichever matched is still the current value.
		L0:
			m_X0match = c.c.Value;
			goto L4;
		L1:
			if ((l & (uint)1u) == 0u)
			{
				l |= (uint)1u;
				if (c.c.Value?.MλMatch<Matcher.RObjectType>(Tokens._CHANGE, (BaseParser)this) ?? false) {
					this.MλMatched(c.c.Value);
					goto L0; }
				this.MλFailed(c.c.Value);
			}
			// Rollback undoes the Save made after MoveNext before the cursor is reset to ll.
			c.c.Rollback();
		L2:
			c.c.Reset(ll);
			goto L5;
		L3:
			c.c.Restore();
			goto L1;
		L4:
			c.c.SyncParent();
			// The single captured token, either _ALTER or _CHANGE, is the only input to the node.
			return ToAlterChangeKeyword(m_X0match);
		L5:
			return null;
		#pragma warning restore
		}
    }
}
