/*
 * Parses a DB2 typed-table clause. The clause is OF and a name, then an optional part made of an
 * optional hierarchy choice and an optional typed element. The hierarchy choice is HIERARCHY with
 * a name, or whatever UnderTypedTableOption accepts. The typed element is an object-identifier
 * column, a WITH OPTIONS column, or a parenthesized table constraint. Each rule opens a cursor on
 * its token fragment, matches keywords and nested rules in order, and on success passes the pieces
 * to a Create method that builds the node. On failure a rule resets the cursor to its start index
 * and returns default, which callers detect with FailTest.MλIsFail rather than a null check.
 */
namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Matchine.Runtime.Collections;
    using Miberia.AnsiSql.Parser;
    using System.Collections.Generic;
    using Miberia.AnsiSql.AST;
    using System;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.DB2.Sql.Ast;
    
    
    public partial class Db2Parser : SqlParser
    {
        
        #region Reductions
        
        /// <summary>
        /// Entry rule for the OF clause, and overridable. OF and the name are required, and any
        /// mismatch there returns default. The option after them is tried once; if it fails or
        /// yields null, the cursor is restored and the node is built with a null option.
        /// </summary>
        protected virtual  Db2OfTypeName OfTypeName(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	// Bit flags, one per optional element; here bit value 1 records that the option has
        	// already been given up, so the skip path runs at most once.
        	uint l = 0;
        	int p = 0;
        	Token a0 = null;
        	SqlName v0 = null;
        	SqlName v1 = null;
        	Db2TypedTableOption a2 = null;
        	Db2TypedTableOption v2 = default;
        	// Value to put back in a2 when the option is skipped.
        	Db2TypedTableOption v3 = a2;
        	Fragment<Token> v4;
        	
        	#endregion
        	
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		if (! c.MoveNext())
        		{
        			goto L0;
        		}
        		if (! (Tokens._OF.MλMatch(c.Value, this)))
        		{
        			this.MλFailed(c.Value);
        			goto L0;
        		}
        		this.MλMatched(c.Value);
        		a0 = c.Value;
        		c.Save();
        		// A nested rule is bracketed by Save; failure rolls that checkpoint back, success
        		// syncs and commits so the cursor moves past what the nested rule consumed.
        		v0 = this.Name(c.CreateFragment());
        		if (FailTest.MλIsFail(v0))
        		{
        			c.Rollback();
        			goto L0;
        		}
        		c.Sync();
        		c.Commit();
        		v1 = v0;
        		c.Save();
        		// 4294967294 is every bit except the lowest, so this clears bit value 1 before the
        		// option is attempted.
        		l &= 4294967294;
        		v3 = a2;
        		c.Save();
        		v4 = c.CreateFragment();
        		v2 = this.TypedTableOption(in v4);
        		if (FailTest.MλIsFail(v2))
        		{
        			c.Rollback();
        		}
        		else
        		{
        			c.Sync();
        			c.Commit();
        			// A non-fail but null option is not kept; control falls to the skip path
        			// below, just as a failed attempt does.
        			if (v2 is not null)
        			{
        				a2 = v2;
        				goto L1;
        			}
        		}
        	}
        	// Skip path. The first time, it sets the bit, restores the checkpoint taken before the
        	// option, and builds the node with a2 back at its saved value.
        	if (!(((l & 1) != 0)))
        	{
        		l |= 1;
        		c.Restore();
        		a2 = v3;
        		goto L1;
        	}
        	c.Rollback();
        	L0: 
        	c.Reset(p);
        	goto L2;
        	L1: 
        	c.SyncParent();
        	// SyncParent runs before the node is built, so the caller's cursor sees the tokens
        	// this rule consumed.
        	return this.CreateOfTypeName(a0, v1, a2);
        	L2: 
        	
        	return default;
        }
        
        /// <summary>
        /// Parses an optional hierarchy choice followed by an optional typed element. Bit value 2
        /// guards the hierarchy and bit value 1 guards the element, and each can be skipped
        /// independently. For input that has only a typed element, the hierarchy attempt fails, L2
        /// sets bit 2 and restores, and L0 then parses the element.
        /// </summary>
        private  Db2TypedTableOption TypedTableOption(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	uint l = 0;
        	int p = 0;
        	Db2TypedTableHierarchy v0 = null;
        	Db2TypedTableHierarchy v1 = null;
        	Db2TypedElement v2 = null;
        	Db2TypedElement v3 = null;
        	Fragment<Token> v4;
        	Db2TypedElement v5 = v3;
        	Db2TypedTableHierarchy v6 = v1;
        	
        	#endregion
        	
        	if (! s.MλAlloc(ref c))
        	{
        		goto L1;
        	}
        	p = c.RootIndex;
        	c.Save();
        	// 4294967293 clears only bit value 2, the flag for the hierarchy part.
        	l &= 4294967293;
        	v6 = v1;
        	c.Save();
        	v4 = c.CreateFragment();
        	v0 = this.TypedTableHierarchy(in v4);
        	if (FailTest.MλIsFail(v0))
        	{
        		c.Rollback();
        		goto L2;
        	}
        	c.Sync();
        	c.Commit();
        	// A null hierarchy result is handled like a failure, so the hierarchy is skipped.
        	if (v0 is null)
        	{
        		goto L2;
        	}
        	v1 = v0;
        	// Reached directly after a hierarchy match, or from L2 once the hierarchy has been
        	// skipped.
        	L0: 
        	c.Save();
        	l &= 4294967294;
        	v5 = v3;
        	c.Save();
        	v4 = c.CreateFragment();
        	v2 = this.TypedElement(in v4);
        	if (FailTest.MλIsFail(v2))
        	{
        		c.Rollback();
        	}
        	else
        	{
        		c.Sync();
        		c.Commit();
        		if (v2 is not null)
        		{
        			v3 = v2;
        			goto L3;
        		}
        	}
        	L1: 
        	if (!(((l & 1) != 0)))
        	{
        		l |= 1;
        		c.Restore();
        		v3 = v5;
        		goto L3;
        	}
        	c.Rollback();
        	L2: 
        	if (!(((l & 2) != 0)))
        	{
        		l |= 2;
        		c.Restore();
        		v1 = v6;
        		goto L0;
        	}
        	c.Rollback();
        	c.Reset(p);
        	goto L4;
        	L3: 
        	c.SyncParent();
        	// Either argument may be null when that part was skipped.
        	return this.CreateTypedTableOption(v1, v3);
        	L4: 
        	
        	return default;
        }
        
        /// <summary>
        /// Ordered choice. HierarchyTypedTableOption is tried first, and UnderTypedTableOption only
        /// if it fails; the first success is returned as is. Because both results are returned as
        /// Db2TypedTableHierarchy, either is valid here.
        /// </summary>
        private  Db2TypedTableHierarchy TypedTableHierarchy(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	int p = 0;
        	Db2Hierarchy v0 = null;
        	Db2Hierarchy v1 = null;
        	Fragment<Token> v2;
        	
        	#endregion
        	
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		c.Save();
        		v2 = c.CreateFragment();
        		v0 = this.HierarchyTypedTableOption(in v2);
        		if (FailTest.MλIsFail(v0))
        		{
        			c.Rollback();
        		}
        		else
        		{
        			c.Sync();
        			c.Commit();
        			v1 = v0;
        			goto L0;
        		}
        	}
        	// Resetting to the start index makes the second alternative begin at the same token as
        	// the first.
        	c.Reset(p);
        	goto L1;
        	L0: 
        	c.SyncParent();
        	return v1;
        	L1: 
        	
        	#region Locals
        	
        	Db2UnderClause v3 = null;
        	Db2UnderClause v4 = null;
        	
        	#endregion
        	
        	// Second alternative, started on a fresh cursor.
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		c.Save();
        		v2 = c.CreateFragment();
        		v3 = this.UnderTypedTableOption(in v2);
        		if (FailTest.MλIsFail(v3))
        		{
        			c.Rollback();
        		}
        		else
        		{
        			c.Sync();
        			c.Commit();
        			v4 = v3;
        			goto L2;
        		}
        	}
        	c.Reset(p);
        	goto L3;
        	L2: 
        	c.SyncParent();
        	return v4;
        	L3: 
        	
        	return default;
        }
        
        /// <summary>
        /// Ordered choice among three typed elements: OIDColumnDefinition first, then WithOptions,
        /// then TypedElementConstraint. Each is tried from the same start index after the previous
        /// one resets, and the first one that does not fail is returned. Input like "( REF IS ..."
        /// is therefore claimed by the first alternative before the parenthesized constraint is
        /// tried.
        /// </summary>
        private  Db2TypedElement TypedElement(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	int p = 0;
        	Db2OIDColumnDefinition v0 = null;
        	Db2OIDColumnDefinition v1 = null;
        	Fragment<Token> v2;
        	
        	#endregion
        	
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		c.Save();
        		v2 = c.CreateFragment();
        		v0 = this.OIDColumnDefinition(in v2);
        		if (FailTest.MλIsFail(v0))
        		{
        			c.Rollback();
        		}
        		else
        		{
        			c.Sync();
        			c.Commit();
        			v1 = v0;
        			goto L0;
        		}
        	}
        	// Reset before the next alternative so it starts from the same token.
        	c.Reset(p);
        	goto L1;
        	L0: 
        	c.SyncParent();
        	return v1;
        	L1: 
        	
        	#region Locals
        	
        	Db2WithOptions v3 = null;
        	Db2WithOptions v4 = null;
        	
        	#endregion
        	
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		c.Save();
        		v2 = c.CreateFragment();
        		v3 = this.WithOptions(in v2);
        		if (FailTest.MλIsFail(v3))
        		{
        			c.Rollback();
        		}
        		else
        		{
        			c.Sync();
        			c.Commit();
        			v4 = v3;
        			goto L2;
        		}
        	}
        	c.Reset(p);
        	goto L3;
        	L2: 
        	c.SyncParent();
        	return v4;
        	L3: 
        	
        	#region Locals
        	
        	Db2TypedElementConstraint v5 = null;
        	Db2TypedElementConstraint v6 = null;
        	
        	#endregion
        	
        	// Last alternative; if it also fails the method returns default.
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		c.Save();
        		v2 = c.CreateFragment();
        		v5 = this.TypedElementConstraint(in v2);
        		if (FailTest.MλIsFail(v5))
        		{
        			c.Rollback();
        		}
        		else
        		{
        			c.Sync();
        			c.Commit();
        			v6 = v5;
        			goto L4;
        		}
        	}
        	c.Reset(p);
        	goto L5;
        	L4: 
        	c.SyncParent();
        	return v6;
        	L5: 
        	
        	return default;
        }
        
        /// <summary>
        /// Parses an optional "(", then REF IS name USER GENERATED, an optional UNCHECKED and an
        /// optional ")". Bit value 4 guards "(", 2 guards UNCHECKED and 1 guards ")". For "REF IS
        /// oid USER GENERATED" with nothing after: LPAR fails, L4 sets bit 4, restores, and L0
        /// matches the five required parts. Running out of tokens sets bits 2 and 1, and the node
        /// is built with a0, a6 and a7 null.
        /// </summary>
        private  Db2OIDColumnDefinition OIDColumnDefinition(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	uint l = 0;
        	int p = 0;
        	Token a0 = default;
        	Token a2 = null;
        	SqlName v0 = null;
        	SqlName v1 = null;
        	Token a3 = null;
        	Token a4 = null;
        	Token a5 = null;
        	Token a6 = null;
        	Token a7 = default;
        	Token v2 = a7;
        	Token v3 = a6;
        	Token v4 = a0;
        	
        	#endregion
        	
        	if (! s.MλAlloc(ref c))
        	{
        		goto L2;
        	}
        	p = c.RootIndex;
        	c.Save();
        	if (! c.MoveNext())
        	{
        		// With no token left, "(" is marked as skipped at once; the required REF match
        		// that follows then fails.
        		l |= 4;
        	}
        	else
        	{
        		// 4294967291 clears only bit value 4, the flag for "(".
        		l &= 4294967291;
        		v4 = a0;
        		if (! (Tokens._LPAR.MλMatch(c.Value, this)))
        		{
        			this.MλFailed(c.Value);
        			goto L4;
        		}
        		this.MλMatched(c.Value);
        		a0 = c.Value;
        	}
        	// Required part; any mismatch here goes to L4, which either retries without "(" or
        	// fails the rule.
        	L0: 
        	if (! c.MoveNext())
        	{
        		goto L4;
        	}
        	if (! (Tokens._REF.MλMatch(c.Value, this)))
        	{
        		this.MλFailed(c.Value);
        		goto L4;
        	}
        	this.MλMatched(c.Value);
        	a2 = c.Value;
        	if (! c.MoveNext())
        	{
        		goto L4;
        	}
        	if (! (Tokens._IS.MλMatch(c.Value, this)))
        	{
        		this.MλFailed(c.Value);
        		goto L4;
        	}
        	this.MλMatched(c.Value);
        	a3 = c.Value;
        	c.Save();
        	v0 = this.Name(c.CreateFragment());
        	if (FailTest.MλIsFail(v0))
        	{
        		c.Rollback();
        		goto L4;
        	}
        	c.Sync();
        	c.Commit();
        	v1 = v0;
        	if (! c.MoveNext())
        	{
        		goto L4;
        	}
        	if (! (Tokens._USER.MλMatch(c.Value, this)))
        	{
        		this.MλFailed(c.Value);
        		goto L4;
        	}
        	this.MλMatched(c.Value);
        	a4 = c.Value;
        	if (! c.MoveNext())
        	{
        		goto L4;
        	}
        	if (! (Tokens._GENERATED.MλMatch(c.Value, this)))
        	{
        		this.MλFailed(c.Value);
        		goto L4;
        	}
        	this.MλMatched(c.Value);
        	a5 = c.Value;
        	c.Save();
        	if (! c.MoveNext())
        	{
        		// End of input before UNCHECKED marks it as absent without a restore.
        		l |= 2;
        	}
        	else
        	{
        		l &= 4294967293;
        		v3 = a6;
        		if (! (Tokens._UNCHECKED.MλMatch(c.Value, this)))
        		{
        			this.MλFailed(c.Value);
        			goto L3;
        		}
        		this.MλMatched(c.Value);
        		a6 = c.Value;
        	}
        	L1: 
        	c.Save();
        	if (! c.MoveNext())
        	{
        		l |= 1;
        		goto L5;
        	}
        	l &= 4294967294;
        	v2 = a7;
        	// ")" is only looked for when "(" was matched.
        	if (a0 is not null)
        	{
        		if (! (Tokens._RPAR.MλMatch(c.Value, this)))
        		{
        			this.MλFailed(c.Value);
        		}
        		else
        		{
        			this.MλMatched(c.Value);
        			a7 = c.Value;
        			goto L5;
        		}
        	}
        	// Closing skip path: keep the restored position and build without ")".
        	L2: 
        	if (!(((l & 1) != 0)))
        	{
        		c.Restore();
        		l |= 1;
        		a7 = v2;
        		goto L5;
        	}
        	c.Rollback();
        	// UNCHECKED skip path: restore and go on to the ")" step with a6 at its saved value.
        	L3: 
        	if (!(((l & 2) != 0)))
        	{
        		c.Restore();
        		l |= 2;
        		a6 = v3;
        		goto L1;
        	}
        	c.Rollback();
        	// A failed required part lands here; the first time, "(" is dropped and the required
        	// sequence is reparsed from the restored position.
        	L4: 
        	if (!(((l & 4) != 0)))
        	{
        		c.Restore();
        		l |= 4;
        		a0 = v4;
        		goto L0;
        	}
        	c.Rollback();
        	c.Reset(p);
        	goto L6;
        	L5: 
        	c.SyncParent();
        	return this.CreateOIDColumnDefinition(a0, a2, a3, v1, a4, a5, a6, a7);
        	L6: 
        	
        	return default;
        }
        
        /// <summary>
        /// Parses an optional "(", a name, WITH OPTIONS, zero or more column definition options,
        /// and an optional ")" that is tried only if "(" matched. Bit value 2 guards "(" and bit
        /// value 1 guards ")". When the first token is not "(", L2 restores the position and the
        /// name is read from the first token.
        /// </summary>
        private  Db2WithOptions WithOptions(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	uint l = 0;
        	int p = 0;
        	Token a0 = null;
        	SqlName a2 = null;
        	SqlName v0 = null;
        	Token a3 = null;
        	Token a4 = null;
        	ISqlColumnDefinitionOption a5 = null;
        	// Collected options; stays null unless at least one option matched, because only
        	// AddBinding assigns it.
        	IList<ISqlColumnDefinitionOption> a6 = null;
        	int v1 = 0;
        	Token a8 = default;
        	Token v2 = a8;
        	Token v3 = a0;
        	
        	#endregion
        	
        	if (! s.MλAlloc(ref c))
        	{
        		goto L1;
        	}
        	p = c.RootIndex;
        	c.Save();
        	if (! c.MoveNext())
        	{
        		l |= 2;
        	}
        	else
        	{
        		l &= 4294967293;
        		v3 = a0;
        		if (! (Tokens._LPAR.MλMatch(c.Value, this)))
        		{
        			this.MλFailed(c.Value);
        			goto L2;
        		}
        		this.MλMatched(c.Value);
        		a0 = c.Value;
        	}
        	L0: 
        	c.Save();
        	v0 = this.Name(c.CreateFragment());
        	if (FailTest.MλIsFail(v0))
        	{
        		c.Rollback();
        		goto L2;
        	}
        	c.Sync();
        	c.Commit();
        	a2 = v0;
        	if (! c.MoveNext())
        	{
        		goto L2;
        	}
        	if (! (Tokens._WITH.MλMatch(c.Value, this)))
        	{
        		this.MλFailed(c.Value);
        		goto L2;
        	}
        	this.MλMatched(c.Value);
        	a3 = c.Value;
        	if (! c.MoveNext())
        	{
        		goto L2;
        	}
        	if (! (Tokens._OPTIONS.MλMatch(c.Value, this)))
        	{
        		this.MλFailed(c.Value);
        		goto L2;
        	}
        	this.MλMatched(c.Value);
        	a4 = c.Value;
        	// v1 records the list length after the last committed option and is passed to
        	// SetLength after the loop.
        	v1 = ((a6 is null) ? (0) : (a6.Count));
        	// Repeats until an option fails; the failed attempt is rolled back, so the cursor
        	// stays after the last good option.
        	while (true)
        	{
        		c.Save();
        		a5 = this.ColumnDefinitionOption(c.CreateFragment());
        		if (FailTest.MλIsFail(a5))
        		{
        			c.Rollback();
        			break;
        		}
        		c.Sync();
        		c.Commit();
        		// AddBinding takes the list by ref, so it can create the list on the first match.
        		MatcherOps.AddBinding(ref a6, a5);
        		v1 = ((a6 is null) ? (0) : (a6.Count));
        	}
        	MatcherOps.SetLength(a6, v1);
        	c.Save();
        	if (! c.MoveNext())
        	{
        		l |= 1;
        		goto L3;
        	}
        	l &= 4294967294;
        	v2 = a8;
        	// Without "(" the token is not examined, and the path below restores the position and
        	// builds without ")".
        	if (a0 is not null)
        	{
        		if (! (Tokens._RPAR.MλMatch(c.Value, this)))
        		{
        			this.MλFailed(c.Value);
        		}
        		else
        		{
        			this.MλMatched(c.Value);
        			a8 = c.Value;
        			goto L3;
        		}
        	}
        	L1: 
        	if (!(((l & 1) != 0)))
        	{
        		c.Restore();
        		l |= 1;
        		a8 = v2;
        		goto L3;
        	}
        	c.Rollback();
        	L2: 
        	if (!(((l & 2) != 0)))
        	{
        		c.Restore();
        		l |= 2;
        		a0 = v3;
        		goto L0;
        	}
        	c.Rollback();
        	c.Reset(p);
        	goto L4;
        	L3: 
        	c.SyncParent();
        	return this.CreateWithOptions(a0, a2, a3, a4, a6, a8);
        	L4: 
        	
        	return default;
        }
        
        /// <summary>
        /// Parses "(", a table constraint definition, and ")", all required. Any mismatch or a
        /// failed nested rule falls through to the reset and returns default, so TypedElement can
        /// try nothing else after it.
        /// </summary>
        private  Db2TypedElementConstraint TypedElementConstraint(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	int p = 0;
        	Token a0 = null;
        	SqlTableConstraintDefinition v0 = null;
        	SqlTableConstraintDefinition v1 = null;
        	Token a1 = null;
        	
        	#endregion
        	
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		if (c.MoveNext())
        		{
        			if (! (Tokens._LPAR.MλMatch(c.Value, this)))
        			{
        				this.MλFailed(c.Value);
        			}
        			else
        			{
        				this.MλMatched(c.Value);
        				a0 = c.Value;
        				c.Save();
        				v0 = this.TableConstraintDefinition(c.CreateFragment());
        				if (FailTest.MλIsFail(v0))
        				{
        					c.Rollback();
        				}
        				else
        				{
        					c.Sync();
        					c.Commit();
        					v1 = v0;
        					if (c.MoveNext())
        					{
        						if (! (Tokens._RPAR.MλMatch(c.Value, this)))
        						{
        							this.MλFailed(c.Value);
        						}
        						else
        						{
        							this.MλMatched(c.Value);
        							a1 = c.Value;
        							goto L0;
        						}
        					}
        				}
        			}
        		}
        	}
        	c.Reset(p);
        	goto L1;
        	L0: 
        	c.SyncParent();
        	return this.CreateTypedElementConstraint(a0, v1, a1);
        	L1: 
        	
        	return default;
        }
        
        /// <summary>
        /// Parses HIERARCHY and then a name; both are required, and a failure resets to the start
        /// index and returns default.
        /// </summary>
        private  Db2Hierarchy HierarchyTypedTableOption(in Fragment<Token> s)
        {
        	#region Locals
        	
        	CursorForFragment<Token> c = default;
        	int p = 0;
        	Token a0 = null;
        	SqlName a1 = default(SqlName);
        	SqlName v0 = null;
        	
        	#endregion
        	
        	if (s.MλAlloc(ref c))
        	{
        		p = c.RootIndex;
        		if (c.MoveNext())
        		{
        			if (! (Tokens._HIERARCHY.MλMatch(c.Value, this)))
        			{
        				this.MλFailed(c.Value);
        			}
        			else
        			{
        				this.MλMatched(c.Value);
        				a0 = c.Value;
        				c.Save();
        				v0 = this.Name(c.CreateFragment());
        				if (FailTest.MλIsFail(v0))
        				{
        					c.Rollback();
        				}
        				else
        				{
        					c.Sync();
        					c.Commit();
        					a1 = v0;
        					goto L0;
        				}
        			}
        		}
        	}
        	c.Reset(p);
        	goto L1;
        	L0: 
        	c.SyncParent();
        	return this.CreateHierarchyTypedTableOption(a0, a1);
        	L1: 
        	
        	return default;
        }
        
        #endregion
        
    }
}
