/*
 * Parses the ALTER TABLE action clauses of this SQL dialect by recursive descent over a token
 * fragment. Each rule returns an AST node, or null when its grammar does not match.
 * AlterTableAction is an ordered choice over the dialect's own action rules, and it falls back to
 * the base SqlParser when none of them match. Each rule allocates from its fragment and checks
 * keyword tokens with MλMatch, reporting MλMatched or MλFailed. It calls sub-rules on child
 * fragments, committing each on success and rolling it back on failure. Optional and alternative
 * parts are handled by jumping back to labels, with bits of the local word l marking an
 * alternative as already taken so the backtrack cannot loop. Results are built by Create* factory
 * methods from the matched tokens and sub-nodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Parser;
using Miberia.Vt.Sql.Ast;
#pragma warning disable CS0618, CS0162, CS8073, CS8600, CS8602, CS9264, CS1998, CS8321, CS8625, CS0219, CS8321, CS0169, CS0414, CS0693, CS9135, CS8019, CS8981, CS8618
namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser:SqlParser
    	{
    	/// <summary>
    	/// Matches ALTER, a required constraint name, ENABLED or DISABLED, then zero or more
    	/// constraint characteristics. For example, ALTER followed by a name and DISABLED, with
    	/// nothing after it, builds a node whose third argument is the DISABLED token.
    	/// </summary>
    	protected override SqlAlterTableConstraintDefinition AlterTableConstraintDefinition( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				uint l = 0u;
    				int p = 0;
    				Token D_0 = null;
    				SqlConstraintNameDefinition D_1 = null;
    				SqlConstraintNameDefinition D_1_GLB = null;
    				Token D_2 = null;
    				ISqlConstraintCharacteristics D_3 = null;
    				IList< ISqlConstraintCharacteristics > D_3_GLB = null;
    				int D_3_CNTd = 0;
    				if( !s.MλAlloc( ref c ) ) { goto m_L3; }
    				// p keeps the root index so every failure path below passes the same starting
    				// index to Reset before returning null.
    				p = c.c.RootIndex;
    				if (!c.c.MoveNext()) { goto m_L2; }
    				if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._ALTER , this , default( RObjectType ) ) ) ) {
    					this.MλFailed( c.c.Value );
    					goto m_L2;
    				}
    				this.MλMatched( c.c.Value );
    				D_0 = c.c.Value;
    				c.c.Save();
    				// The constraint name is mandatory: if ConstraintNameDefinition fails, its
    				// Save is rolled back and the whole rule fails.
    				D_1 = ConstraintNameDefinition( c.c.CreateFragment() );
    				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_1 ) ) {
    					c.c.Rollback();
    					goto m_L2;
    				}
    				c.c.Sync();
    				c.c.Commit();
    				D_1_GLB = D_1;
    				if (!c.c.MoveNext()) { goto m_L2; }
    				// This Save brackets the ENABLED/DISABLED choice, and the Rollback at the end
    				// of the DISABLED branch pairs with it.
    				c.c.Save();
    				// Clears bit 0 of l, the flag recording that the DISABLED alternative has been
    				// tried.
    				l &= 4294967294u;
    				if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._ENABLED , this , default( RObjectType ) ) ) ) {
    					this.MλFailed( c.c.Value );
    					// ENABLED failing does not fail the rule: m_L1 tests DISABLED against the
    					// same token without advancing.
    					goto m_L1;
    				}
    				this.MλMatched( c.c.Value );
    				// Both ENABLED and DISABLED arrive here, so D_2 holds whichever state keyword
    				// matched.
    				m_L0:
    				D_2 = c.c.Value;
    				// D_3_CNTd tracks the list length after the last successful characteristic,
    				// and it is 0 when nothing has been bound yet.
    				D_3_CNTd = ( D_3_GLB == null ? 0 : D_3_GLB.Count );
    				// This loop is greedy: characteristics are parsed until one fails, and only
    				// that failing attempt is rolled back, so earlier matches stay consumed. With
    				// two characteristics, the loop binds both, then the third call fails and ends
    				// the loop with D_3_CNTd at 2.
    				while( true ) {
    					c.c.Save();
    					D_3 = ConstraintCharacteristics( c.c.CreateFragment() );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_3 ) ) {
    						c.c.Rollback();
    						break;
    					}
    					c.c.Sync();
    					c.c.Commit();
    					MatcherOps.AddBinding< ISqlConstraintCharacteristics , ISqlConstraintCharacteristics >( ref D_3_GLB , D_3 );
    					D_3_CNTd = ( D_3_GLB == null ? 0 : D_3_GLB.Count );
    				}
    				// Passes the count of committed characteristics to SetLength, so the failed
    				// last attempt leaves no entry counted.
    				MatcherOps.SetLength< ISqlConstraintCharacteristics >( D_3_GLB , D_3_CNTd );
    				goto m_L4;
    				m_L1:
    				if( (l & 1u) == 0u) { 
    					l |= 1u;
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._DISABLED , this , default( RObjectType ) ) ) {
    						this.MλMatched( c.c.Value );
    						goto m_L0;
    					}
    					this.MλFailed( c.c.Value );
    				}
    				// Neither state keyword matched, so the Save taken before them is rolled back
    				// and the rule fails.
    				c.c.Rollback();
    				m_L2:
    				c.c.Reset(p);
    				goto m_L5;
    				m_L3:
    				c.c.Restore();
    				goto m_L1;
    				m_L4:
    				c.c.SyncParent();
    				// The arguments are the ALTER token, the constraint name, the ENABLED/DISABLED
    				// token and the characteristics list.
    				return CreateAlterTableConstraintDefinition( D_0 , D_1_GLB , D_2 , D_3_GLB );
    				}
    				m_L5:
    				return null;
    			}
    	/// <summary>
    	/// Matches CONSTRAINT, a required name and an optional drop behaviour. For example,
    	/// CONSTRAINT c1 with nothing after it yields a node whose drop behaviour is null.
    	/// </summary>
    	protected override SqlDropTableConstraintDefinition DropTableConstraintDefinition( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				uint l = 0u;
    				int p = 0;
    				Token D_0 = null;
    				SqlName D_1 = null;
    				SqlName D_1_GLB = null;
    				SqlDropBehavior D_2 = null;
    				SqlDropBehavior D_2_GLB = null;
    				// D_2_GLB_bp is the backup restored when the optional drop behaviour is
    				// skipped, so a failed attempt leaves no partial binding.
    				SqlDropBehavior D_2_GLB_bp = D_2_GLB;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					if (!c.c.MoveNext()) { goto m_L0; }
    					if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._CONSTRAINT , this , default( RObjectType ) ) ) ) {
    						this.MλFailed( c.c.Value );
    						goto m_L0;
    					}
    					this.MλMatched( c.c.Value );
    					D_0 = c.c.Value;
    					c.c.Save();
    					// The name is required: failing here rolls back and returns null.
    					D_1 = Name( c.c.CreateFragment() );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_1 ) ) {
    						c.c.Rollback();
    						goto m_L0;
    					}
    					c.c.Sync();
    					c.c.Commit();
    					D_1_GLB = D_1;
    					// This is the outer Save for the optional drop behaviour, and the Restore
    					// on the skip path pairs with it. The inner Save before the call pairs
    					// with Commit or Rollback.
    					c.c.Save();
    					l &= 4294967294u;
    					D_2_GLB_bp = D_2_GLB;
    					c.c.Save();
    					D_2 = DropBehavior( c.c.CreateFragment() );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_2 ) ) {
    						// A failed DropBehavior is not an error: control leaves the block, and
    						// the skip path below completes the rule without it.
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_2_GLB = D_2;
    						goto m_L1;
    					}
    				}
    				// The first arrival sets bit 0, restores the state from before the optional
    				// part, and succeeds with D_2_GLB reset to its backup.
    				if( (l & 1u) == 0u) { 
    					l |= 1u;
    					c.c.Restore();
    					D_2_GLB = D_2_GLB_bp;
    					goto m_L1;
    				}
    				c.c.Rollback();
    				m_L0:
    				c.c.Reset(p);
    				goto m_L2;
    				m_L1:
    				c.c.SyncParent();
    				return CreateDropTableConstraintDefinition( D_0 , D_1_GLB , D_2_GLB );
    				}
    				m_L2:
    				return null;
    			}
    	/// <summary>
    	/// Matches an optional COLUMN keyword, an optional IfNotExists clause, a required name and
    	/// an optional drop behaviour, backtracking over the optional parts when the name cannot be
    	/// found. Bits of l mark which optional part has been dropped: 4 for COLUMN, 2 for
    	/// IfNotExists and 1 for the drop behaviour.
    	/// </summary>
    	protected override SqlDropColumnDefinition DropColumnDefinition( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				uint l = 0u;
    				int p = 0;
    				Token D_0 = null;
    				Token D_0_bp = D_0;
    				SqlIfNotExists D_1 = null;
    				SqlIfNotExists D_2_GLB = null;
    				SqlIfNotExists D_2_GLB_bp = D_2_GLB;
    				SqlName D_3 = null;
    				SqlName D_3_GLB = null;
    				SqlDropBehavior D_4 = null;
    				SqlDropBehavior D_4_GLB = null;
    				SqlDropBehavior D_4_GLB_bp = D_4_GLB;
    				if( !s.MλAlloc( ref c ) ) { goto m_L2; }
    				p = c.c.RootIndex;
    				c.c.Save();
    				if (!c.c.MoveNext()) {
    					// With no token left, bit 4 is set at once, so COLUMN is treated as absent
    					// and no later backtrack tries to drop it again.
    					l |= 4u;
    				} else {
    					// Clears bit 4 because COLUMN is being tried here.
    					l &= 4294967291u;
    					D_0_bp = D_0;
    					if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._COLUMN , this , default( RObjectType ) ) ) ) {
    						this.MλFailed( c.c.Value );
    						// A token other than COLUMN goes to m_L4, which restores and retries
    						// from m_L0 without COLUMN.
    						goto m_L4;
    					}
    					this.MλMatched( c.c.Value );
    					D_0 = c.c.Value;
    				}
    				m_L0:
    				c.c.Save();
    				// Re-entering m_L0 after dropping COLUMN clears bit 2 again, so IfNotExists
    				// gets a fresh try at the new position.
    				l &= 4294967293u;
    				D_2_GLB_bp = D_2_GLB;
    				c.c.Save();
    				D_1 = IfNotExists( c.c.CreateFragment() );
    				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_1 ) ) {
    					c.c.Rollback();
    					goto m_L3;
    				}
    				c.c.Sync();
    				c.c.Commit();
    				// The IfNotExists result is kept in D_2_GLB, while D_1 only holds the attempt.
    				D_2_GLB = D_1;
    				m_L1:
    				c.c.Save();
    				D_3 = Name( c.c.CreateFragment() );
    				// If the name fails, m_L3 first drops IfNotExists and retries the name from
    				// the earlier position. After that, m_L4 drops COLUMN and retries from m_L0.
    				// For example, with COLUMN as the only token, COLUMN matches and no name
    				// follows, so the retry starts again from the position saved before COLUMN.
    				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_3 ) ) {
    					c.c.Rollback();
    					goto m_L3;
    				}
    				c.c.Sync();
    				c.c.Commit();
    				D_3_GLB = D_3;
    				c.c.Save();
    				// Clears bit 0 before trying the optional drop behaviour.
    				l &= 4294967294u;
    				D_4_GLB_bp = D_4_GLB;
    				c.c.Save();
    				D_4 = DropBehavior( c.c.CreateFragment() );
    				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_4 ) ) {
    					c.c.Rollback();
    				} else {
    					c.c.Sync();
    					c.c.Commit();
    					D_4_GLB = D_4;
    					goto m_L5;
    				}
    				m_L2:
    				if( (l & 1u) == 0u) { 
    					l |= 1u;
    					c.c.Restore();
    					D_4_GLB = D_4_GLB_bp;
    					goto m_L5;
    				}
    				c.c.Rollback();
    				m_L3:
    				if( (l & 2u) == 0u) { 
    					l |= 2u;
    					c.c.Restore();
    					D_2_GLB = D_2_GLB_bp;
    					goto m_L1;
    				}
    				c.c.Rollback();
    				m_L4:
    				if( (l & 4u) == 0u) { 
    					c.c.Restore();
    					l |= 4u;
    					D_0 = D_0_bp;
    					goto m_L0;
    				}
    				c.c.Rollback();
    				c.c.Reset(p);
    				goto m_L6;
    				m_L5:
    				c.c.SyncParent();
    				// D_0 is null when COLUMN was dropped, and D_2_GLB is null when IfNotExists
    				// was dropped.
    				return CreateDropColumnDefinition( D_0 , D_2_GLB , D_3_GLB , D_4_GLB );
    				}
    				m_L6:
    				return null;
    			}
    	
    	/// <summary>
    	/// Matches FORCE OUTER followed by an expression. All three parts are mandatory, so FORCE
    	/// OUTER without a valid expression returns null.
    	/// </summary>
    	virtual protected VtForceOuter ForceOuter( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				int p = 0;
    				Token D_0 = null;
    				Token D_1 = null;
    				SqlExpr D_2 = null;
    				SqlExpr D_2_GLB = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					if (!c.c.MoveNext()) { goto m_L1; }
    					if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._FORCE , this , default( RObjectType ) ) ) ) {
    						this.MλFailed( c.c.Value );
    						goto m_L1;
    					}
    					this.MλMatched( c.c.Value );
    					D_0 = c.c.Value;
    					if (!c.c.MoveNext()) { goto m_L1; }
    					if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._OUTER , this , default( RObjectType ) ) ) ) {
    						this.MλFailed( c.c.Value );
    						goto m_L1;
    					}
    					this.MλMatched( c.c.Value );
    					D_1 = c.c.Value;
    					c.c.Save();
    					D_2 = Expression( c.c.CreateFragment() );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_2 ) ) {
    						// A failed expression rolls back its own Save and leaves the block for
    						// the failure path.
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_2_GLB = D_2;
    						goto m_L2;
    					}
    				}
    				m_L1:
    				c.c.Reset(p);
    				goto m_L3;
    				m_L2:
    				c.c.SyncParent();
    				return CreateForceOuter( D_0 , D_1 , D_2_GLB );
    				}
    				m_L3:
    				return null;
    			}
    	/// <summary>
    	/// Each alternative gets a fresh allocation from s, and the first one that succeeds is
    	/// returned. The order is Reorganize, ForceOuter, SchemaPrivileges, PartitionReorganize,
    	/// RemovePartitioning, then AlterTableSet. An earlier rule that succeeds hides any later
    	/// one, so reordering changes which node is built.
    	/// </summary>
    	protected override SqlAlterTableAction AlterTableAction( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				int p = 0;
    				VtReorganize D_0 = null;
    				VtReorganize D_0_GLB = null;
    				Fragment< Token > D_1;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_1 = c.c.CreateFragment();
    					D_0 = Reorganize( D_1 );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_0 ) ) {
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_0_GLB = D_0;
    						goto m_L0;
    					}
    				}
    				// Each failed alternative passes its starting index to Reset before the next
    				// one allocates again from s.
    				c.c.Reset(p);
    				goto m_L1;
    				m_L0:
    				c.c.SyncParent();
    				return D_0_GLB;
    				m_L1:
    				VtForceOuter D_2 = null;
    				VtForceOuter D_2_GLB = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_1 = c.c.CreateFragment();
    					D_2 = ForceOuter( D_1 );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_2 ) ) {
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_2_GLB = D_2;
    						goto m_L2;
    					}
    				}
    				c.c.Reset(p);
    				goto m_L3;
    				m_L2:
    				c.c.SyncParent();
    				return D_2_GLB;
    				m_L3:
    				VtSchemaPrivileges D_4 = null;
    				VtSchemaPrivileges D_4_GLB = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_1 = c.c.CreateFragment();
    					D_4 = SchemaPrivileges( D_1 );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_4 ) ) {
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_4_GLB = D_4;
    						goto m_L4;
    					}
    				}
    				c.c.Reset(p);
    				goto m_L5;
    				m_L4:
    				c.c.SyncParent();
    				return D_4_GLB;
    				m_L5:
    				VtPartitionReorganize D_5 = null;
    				VtPartitionReorganize D_5_GLB = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_1 = c.c.CreateFragment();
    					D_5 = PartitionReorganize( D_1 );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_5 ) ) {
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_5_GLB = D_5;
    						goto m_L6;
    					}
    				}
    				c.c.Reset(p);
    				goto m_L7;
    				m_L6:
    				c.c.SyncParent();
    				return D_5_GLB;
    				m_L7:
    				VtRemovePartitioning D_6 = null;
    				VtRemovePartitioning D_6_GLB = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_1 = c.c.CreateFragment();
    					D_6 = RemovePartitioning( D_1 );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_6 ) ) {
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_6_GLB = D_6;
    						goto m_L8;
    					}
    				}
    				c.c.Reset(p);
    				goto m_L9;
    				m_L8:
    				c.c.SyncParent();
    				return D_6_GLB;
    				m_L9:
    				VtAlterTableSet D_7 = null;
    				VtAlterTableSet D_7_GLB = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_1 = c.c.CreateFragment();
    					D_7 = AlterTableSet( D_1 );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_7 ) ) {
    						c.c.Rollback();
    					} else {
    						c.c.Sync();
    						c.c.Commit();
    						D_7_GLB = D_7;
    						goto m_L10;
    					}
    				}
    				c.c.Reset(p);
    				goto m_L11;
    				m_L10:
    				c.c.SyncParent();
    				return D_7_GLB;
    				m_L11:
    				return base.AlterTableAction( in s );
    				}
    			}
    	/// <summary>
    	/// Matches INCLUDE, EXCLUDE or MATERIALIZE, then an optional SCHEMA and a required
    	/// PRIVILEGES. For example, INCLUDE PRIVILEGES builds a node with D_1 null, while EXCLUDE
    	/// SCHEMA PRIVILEGES fills all three tokens.
    	/// </summary>
    	virtual protected VtSchemaPrivileges SchemaPrivileges( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				uint l = 0u;
    				int p = 0;
    				Token D_0 = null;
    				Token D_1 = null;
    				Token D_2 = null;
    				Token D_1_bp = D_1;
    				if( !s.MλAlloc( ref c ) ) { goto m_L2; }
    				p = c.c.RootIndex;
    				if (!c.c.MoveNext()) { goto m_L4; }
    				c.c.Save();
    				// Clears bits 4 and 2, which mark that MATERIALIZE and EXCLUDE have been
    				// tried; bit 1 later marks SCHEMA as skipped.
    				l &= 4294967291u;
    				l &= 4294967293u;
    				if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._INCLUDE , this , default( RObjectType ) ) ) ) {
    					this.MλFailed( c.c.Value );
    					// INCLUDE failing leads to m_L3, which tests EXCLUDE and then MATERIALIZE
    					// against the same token.
    					goto m_L3;
    				}
    				this.MλMatched( c.c.Value );
    				m_L0:
    				D_0 = c.c.Value;
    				c.c.Save();
    				if (!c.c.MoveNext()) {
    					l |= 1u;
    				} else {
    					l &= 4294967294u;
    					D_1_bp = D_1;
    					if( !( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._SCHEMA , this , default( RObjectType ) ) ) ) {
    						this.MλFailed( c.c.Value );
    						// A token other than SCHEMA goes to m_L2, which restores and offers
    						// that token to the PRIVILEGES check instead.
    						goto m_L2;
    					}
    					this.MλMatched( c.c.Value );
    					D_1 = c.c.Value;
    				}
    				m_L1:
    				if (c.c.MoveNext()) {
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._PRIVILEGES , this , default( RObjectType ) ) ) {
    						this.MλMatched( c.c.Value );
    						D_2 = c.c.Value;
    						goto m_L5;
    					}
    					this.MλFailed( c.c.Value );
    				}
    				m_L2:
    				if( (l & 1u) == 0u) { 
    					c.c.Restore();
    					l |= 1u;
    					D_1 = D_1_bp;
    					goto m_L1;
    				}
    				c.c.Rollback();
    				c.c.Restore();
    				m_L3:
    				if( (l & 2u) == 0u) { 
    					l |= 2u;
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._EXCLUDE , this , default( RObjectType ) ) ) {
    						this.MλMatched( c.c.Value );
    						goto m_L0;
    					}
    					this.MλFailed( c.c.Value );
    				}
    				if( (l & 4u) == 0u) { 
    					l |= 4u;
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._MATERIALIZE , this , default( RObjectType ) ) ) {
    						this.MλMatched( c.c.Value );
    						goto m_L0;
    					}
    					this.MλFailed( c.c.Value );
    				}
    				// No keyword alternative matched, so the rule fails.
    				c.c.Rollback();
    				m_L4:
    				c.c.Reset(p);
    				goto m_L6;
    				m_L5:
    				c.c.SyncParent();
    				return CreateSchemaPrivileges( D_0 , D_1 , D_2 );
    				}
    				m_L6:
    				return null;
    			}
    	/// <summary>
    	/// Matches a required partition clause option followed by an optional REORGANIZE keyword,
    	/// leaving D_1 null when REORGANIZE is absent.
    	/// </summary>
    	virtual protected VtPartitionReorganize PartitionReorganize( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				uint l = 0u;
    				int p = 0;
    				VtPartitionClauseOption D_0 = null;
    				VtPartitionClauseOption D_0_GLB = null;
    				Token D_1 = null;
    				Token D_1_bp = D_1;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					c.c.Save();
    					D_0 = PartitionClauseOption( c.c.CreateFragment() );
    					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail( D_0 ) ) {
    						c.c.Rollback();
    						goto m_L0;
    					}
    					c.c.Sync();
    					c.c.Commit();
    					D_0_GLB = D_0;
    					c.c.Save();
    					// End of input after the clause is accepted: bit 0 is set and the rule
    					// succeeds without REORGANIZE.
    					if (!c.c.MoveNext()) {
    						l |= 1u;
    						goto m_L1;
    					}
    					l &= 4294967294u;
    					D_1_bp = D_1;
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._REORGANIZE , this , default( RObjectType ) ) ) {
    						this.MλMatched( c.c.Value );
    						D_1 = c.c.Value;
    						goto m_L1;
    					}
    					this.MλFailed( c.c.Value );
    				}
    				// A token other than REORGANIZE is not consumed: the state is restored to the
    				// Save before it and the rule still succeeds.
    				if( (l & 1u) == 0u) { 
    					c.c.Restore();
    					l |= 1u;
    					D_1 = D_1_bp;
    					goto m_L1;
    				}
    				c.c.Rollback();
    				m_L0:
    				c.c.Reset(p);
    				goto m_L2;
    				m_L1:
    				c.c.SyncParent();
    				return CreatePartitionReorganize( D_0_GLB , D_1 );
    				}
    				m_L2:
    				return null;
    			}
    	/// <summary>
    	/// Matches the keywords REMOVE and PARTITIONING in sequence. If either is missing or a
    	/// different token appears, the rule resets and returns null.
    	/// </summary>
    	virtual protected VtRemovePartitioning RemovePartitioning( in Fragment< Token > s ) {
    				unchecked {
    				CursorForFragment< Token > c = default(CursorForFragment< Token >);
    				int p = 0;
    				Token D_0 = null;
    				Token D_1 = null;
    				if( s.MλAlloc( ref c ) ) {
    					p = c.c.RootIndex;
    					if (!c.c.MoveNext()) { goto m_L2; }
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._REMOVE , this , default( RObjectType ) ) ) {
    						goto m_L0;
    					}
    					this.MλFailed( c.c.Value );
    					goto m_L2;
    					m_L0:
    					this.MλMatched( c.c.Value );
    					D_0 = c.c.Value;
    					if (!c.c.MoveNext()) { goto m_L2; }
    					if( c.c.Value != null && c.c.Value.MλMatch< RObjectType >( Tokens._PARTITIONING , this , default( RObjectType ) ) ) {
    						goto m_L1;
    					}
    					this.MλFailed( c.c.Value );
    					goto m_L2;
    					m_L1:
    					this.MλMatched( c.c.Value );
    					D_1 = c.c.Value;
    					goto m_L3;
    				}
    				m_L2:
    				c.c.Reset(p);
    				goto m_L4;
    				m_L3:
    				c.c.SyncParent();
    				// Both keyword tokens are passed to the factory.
    				return CreateRemovePartitioning( D_0 , D_1 );
    				}
    				m_L4:
    				return null;
    			}
    	#region RuleMaps
    #endregion
    }
}
#pragma warning restore CS0618, CS0162, CS8073, CS8600, CS8602, CS9264, CS1998, CS8321, CS8625, CS0219, CS8321, CS0169, CS0414, CS0693, CS9135, CS8019, CS8981, CS8618
