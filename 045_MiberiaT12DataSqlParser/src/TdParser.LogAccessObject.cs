/*
 * Recognizes a keyword followed by a name, and a BY list of names, and builds AST nodes through
 * the CreateLogAccess and CreateByUsers factories. LogAccessObject tries its alternatives in a
 * fixed order on one reused cursor. Each alternative matches one keyword token, or FUNCTION then
 * MAPPING, and then passes the following tokens to Name. An alternative that fails resets the
 * cursor to the RootIndex recorded at its start, so the next alternative sees the same tokens.
 * ByUsers follows the same save, match, then commit-or-rollback pattern, but hands the list of
 * names to Seq.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.Parser;
using SqlAst = Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Returns the node for the first alternative whose keyword and following Name both match,
		/// or null when none of the ten alternatives does. For VIEW v1, the AUTHORIZATION,
		/// DATABASE, USER and TABLE alternatives each fail on the first token and reset. The VIEW
		/// alternative then parses v1 and returns CreateLogAccessView with the VIEW token and that
		/// name.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdLogAccessObject LogAccessObject(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			// One cursor value serves every alternative, and each alternative calls MλAlloc on it
			// again before matching.
			Zenletia.Matchine.Runtime.CursorForFragment<Token> q = default( Zenletia.Matchine.Runtime.CursorForFragment<Token> );
			// Holds the RootIndex of the alternative under way and is what Reset receives. When
			// MλAlloc returns false it keeps its earlier value, which starts at 0.
			int offset7_s = 0;
			
			{
				// These locals are declared afresh and set to null in every alternative, so a
				// token or name from a failed attempt is never handed to a later factory call.
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						// A null token counts as a mismatch, just like a token of another kind.
						// Both go to MλFailed and then fall through to the Reset below, as does a
						// MoveNext that returns false.
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._AUTHORIZATION , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							// Save is called after the keyword matches and before Name runs. It is
							// paired with Rollback on the failure path, or with Sync, Commit and
							// SyncParent on the success path.
							q.c.Save();
							
							{
								TdParser p = this;
								// Name is given a fragment created at the position just past the
								// keyword, not s itself.
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							// The result of Name is tested with MλIsFail rather than with a null
							// check. On failure, Rollback runs and control drops to the Reset, so
							// the DATABASE alternative starts from the same first token.
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								// These three calls run in this order, and only on this path,
								// before the factory is called. Every other path of the
								// alternative ends at Reset instead.
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								// offset3__ is the matched keyword token itself, so the factory
								// receives the keyword along with the parsed name.
								return CreateLogAccessAuthorization(offset3__ , offset6__);
							}
						}
					}
				}
				// Reached on every failure path of this alternative, including when MλAlloc or
				// MoveNext returned false.
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._DATABASE , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								// Same shape as the AUTHORIZATION alternative; only the keyword
								// and the factory differ.
								return CreateLogAccessDatabase(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._USER , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessUser(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._TABLE , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							// For TABLE with no name after it, this branch rolls back and Reset
							// returns to the TABLE token. The VIEW through TYPE alternatives then
							// fail on that first token, so the method returns null.
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessTable(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._VIEW , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessView(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._MACRO , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessMacro(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						// PROCEDURE is matched as a single token, followed by Name, like the other
						// one-keyword alternatives.
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._PROCEDURE , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessProcedure(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						// Plain FUNCTION is tried before FUNCTION MAPPING. The two-keyword
						// alternative below is therefore reached only when Name does not succeed
						// on the tokens after FUNCTION.
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._FUNCTION , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessFunction(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				// Only this alternative keeps a second keyword token.
				// CreateLogAccessFunctionMapping receives it between the FUNCTION token and the
				// name.
				Token offset4__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._FUNCTION , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							// Save is put off until both keywords have matched. A missing or
							// different second token leads straight to the Reset with nothing
							// saved.
							if( q.c.MoveNext() )
							{
								if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._MAPPING , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
								{
									MλFailed( q.c.Value );
								}
								else
								{
									MλMatched( q.c.Value );
									offset4__ = q.c.Value ;
									q.c.Save();
									
									{
										TdParser p = this;
										Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
										offset5_o = p.Name(ref s0);
									}
									
									if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
									{
										q.c.Rollback();
									}
									else
									{
										q.c.Sync();
										q.c.Commit();
										offset6__ = offset5_o ;
										q.c.SyncParent();
										return CreateLogAccessFunctionMapping(offset3__ , offset4__ , offset6__);
									}
								}
							}
						}
					}
				}
				// Resets to the FUNCTION token, so the TYPE alternative is tried from the same
				// position.
				q.c.Reset(offset7_s);
			}
			{
				Token offset3__ = null;
				SqlAst.SqlName offset5_o = null;
				SqlAst.SqlName offset6__ = null;
				
				if( s.MλAlloc(ref q) )
				{
					offset7_s = q.c.RootIndex;
					
					if( q.c.MoveNext() )
					{
						if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._TYPE , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
						{
							MλFailed( q.c.Value );
						}
						else
						{
							MλMatched( q.c.Value );
							offset3__ = q.c.Value ;
							q.c.Save();
							
							{
								TdParser p = this;
								Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
								offset5_o = p.Name(ref s0);
							}
							
							if( Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( offset5_o ) )
							{
								q.c.Rollback();
							}
							else
							{
								q.c.Sync();
								q.c.Commit();
								offset6__ = offset5_o ;
								q.c.SyncParent();
								return CreateLogAccessType(offset3__ , offset6__);
							}
						}
					}
				}
				q.c.Reset(offset7_s);
			}
			// Reached only after all ten alternatives have reset the cursor.
			return null;
		}

		/// <summary>
		/// Matches BY followed by a Seq of Name elements separated by COMMA tokens. It returns
		/// CreateByUsers with the BY token, the element list and the separator list, or null when
		/// BY or the list does not match.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdByUsers ByUsers(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Token> q = default( Zenletia.Matchine.Runtime.CursorForFragment<Token> );
			// There is a single alternative here, so these locals are declared once for the whole
			// method.
			int offset0_s = 0;
			Token offset1__ = null;
			IList<SqlAst.SqlName> offset2_element = null;
			IList<Token> offset3__ = null;
			
			if( s.MλAlloc(ref q) )
			{
				offset0_s = q.c.RootIndex;
				
				if( q.c.MoveNext() )
				{
					if( q.c.Value is null || !q.c.Value.MλMatch(Tokens._BY , this , default( Zenletia.Matchine.Runtime.Matcher.RObjectType )) )
					{
						MλFailed( q.c.Value );
					}
					else
					{
						MλMatched( q.c.Value );
						offset1__ = q.c.Value ;
						// Save follows the BY token and comes before the list is parsed. Rollback
						// below returns to this point.
						q.c.Save();
						// The list is parsed on a fragment created just past BY.
						Zenletia.Matchine.Runtime.Collections.Fragment<Token> s0 = q.c.CreateFragment();
						
						// Seq calls Name through the lambda for each element and uses
						// Tokens._COMMA as the separator, with false, 1 and int.MaxValue passed as
						// given. offset2_element and offset3__ go in by ref and are what
						// CreateByUsers receives afterwards. The result is tested with the
						// Nullable MatcherOps, not the one used for single names.
						if( !Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail( Seq<SqlAst.SqlName, TdParser>( this , ref s0 , new SequenceElementParser<SqlAst.SqlName , TdParser>( (p , s1) => p.Name( ref s1 ) ) , Tokens._COMMA , ref offset2_element , ref offset3__ , false , 1 , int.MaxValue ) ) )
						{
							q.c.Sync();
							q.c.Commit();
							q.c.SyncParent();
							// Called only after Sync, Commit and SyncParent, in the same order
							// LogAccessObject uses.
							return CreateByUsers(offset1__ , offset2_element , offset3__);
						}
						
						// A failed list rolls back to the Save and falls through to Reset and
						// null.
						q.c.Rollback();
					}
				}
			}
			// Also reached when MλAlloc fails or the first token is not BY; in that case offset0_s
			// is still 0.
			q.c.Reset(offset0_s);
			return null;
		}
	}
}
