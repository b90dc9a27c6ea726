/*
 * Recursive-descent rules that parse Python subscript slices, comma-separated slice lists and
 * parenthesised generator expressions from a token fragment. Each rule returns an AST node, or
 * default on failure. Each rule allocates a cursor over its fragment and records the root index.
 * It brackets every sub-rule call with Save and CreateFragment: Rollback on failure, Sync then
 * Commit on success. A successful rule ends with SyncParent and a Create factory call.
 * Alternatives are ordered, the first success wins, and Reset(root_reset) between them restarts
 * each one at the same token. ParseSliceStarredExpr is the public entry and drives the private
 * rules.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
    using System.Collections.Generic;
    using Snowflake.SnowConvert.Python.AST;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Collections;
    using Coco = Zenletia.Parsers.Coco;
    using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

    public partial class PythonParser
        : BaseParser<PySource>
    {
		/// <summary>
		/// Parses one or more SliceStarredExpr items separated by commas, plus an optional trailing
		/// comma. l1 collects the items, l2 the separating comma tokens and l3 the trailing comma
		/// node. A single item with no comma still yields a node.
		/// </summary>
		private PySliceMultiple SliceMultiple(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			// Bit 0 records that the fallback for a missing trailing comma has already been taken.
			uint k___f___st = 0;
			int root_reset = 0;
			PySliceStarredExpr t1;
			IList<PySliceStarredExpr> l1 = default;
			IList<Coco.Token> l2 = default;
			PySliceStarredExpr t2 = default;
			PyComma l3 = default;
			PyComma o3 = l3;
			(int slices, int commas) prev__len = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				// The first item is required; without it the rule rolls back, resets to the root
				// index and returns default.
				t1 = SliceStarredExpr(s__3);
				if ( ( t1 ).MλIsFail() )
				{
				   c.c.Rollback();
				   c.c.Reset(root_reset);
				   return default;
				}
				c.c.Sync();
				c.c.Commit();
				RuntimeOps.AddBinding(ref l1, t1);
				bool endOfInput = false;
				for(;;)
				{
				    // This save brackets the whole comma-plus-item iteration, so the rollback
				    // after the loop can undo a partial one.
				    c.c.Save();
				    if ( !( c.c.MoveNext() ) )
				    {
				          endOfInput = true;
				          break;
				    }
				    prev__len = (slices: l1 == null ? 0 : l1.Count, commas: l2 == null ? 0 : l2.Count);
				    bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType));
				    if ( !matched )
				    {
				        this.MλFailed(c.c.Value);
				        break;
				    }
				    this.MλMatched(c.c.Value);
				    RuntimeOps.AddBinding(ref l2, c.c.Value);
				    c.c.Save();
				    s__3 = c.c.CreateFragment();
				    t2 = SliceStarredExpr(s__3);
				    if ( ( t2 ).MλIsFail() )
				    {
				       c.c.Rollback();
				       break;
				    }
				    c.c.Sync();
				    c.c.Commit();
				    RuntimeOps.AddBinding(ref l1, t2);
				    // The second commit closes the iteration's save from the top of the loop,
				    // keeping both the comma and the item consumed.
				    c.c.Commit();
				}
				// Example: for a, b, followed by a closing bracket, the second iteration records
				// (2, 1) and adds its comma so commas becomes 2, then fails on the item.
				// Truncating back to (2, 1) drops that comma so it can be parsed as the trailing
				// comma below. When the comma itself does not match, the lists have not grown and
				// the truncation changes nothing.
				if ( !endOfInput )
				{
				    RuntimeOps.SetLength(l1, prev__len.slices);
				    RuntimeOps.SetLength(l2, prev__len.commas);
				}
				// Undoes the still-open iteration save, putting the cursor just after the last
				// accepted item.
				c.c.Rollback();
				c.c.Save();
				// Clears bit 0 so the fallback after the trailing-comma attempt is available.
				k___f___st &= 4294967294;
				o3 = l3;
				c.c.Save();
				s__3 = c.c.CreateFragment();
				var t3 = Comma(s__3);
				if ( ( t3 ).MλIsFail() )
				{
				    c.c.Rollback();
				}
				else
				{
				    c.c.Sync();
				    c.c.Commit();
				    l3 = t3;
				    c.c.SyncParent();
				    // A found trailing comma returns here and never reaches the fallback.
				    return CreateSliceMultiple( l1, l2, l3 );
				}
			}
			// When the trailing comma is not found, this block restores the position saved before
			// the attempt and builds the node with l3 back at its earlier value. Setting bit 0
			// first keeps the block from running twice.
			if((k___f___st & 1) == 0)
			{
			   k___f___st |= 1;
			   c.c.Restore();
			   l3 = o3;
			   c.c.SyncParent();
			   return CreateSliceMultiple( l1, l2, l3 );
			}
			c.c.Rollback();
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Parses one SliceStarredExpr from a plain token sequence. The result is accepted only
		/// when MoveNext then reports no further token, so any leftover token makes the whole call
		/// reset and return default.
		/// </summary>
		public PySliceStarredExpr ParseSliceStarredExpr(IEnumerable<Coco.Token> s)
		{
			CursorForEnum<Coco.Token> c = default;
			int root_reset = 0;
			PySliceStarredExpr t0;
			PySliceStarredExpr t1 = default;
			if ( AllocOps.MλAlloc(s, ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				t0 = SliceStarredExpr(s__3);
				if ( ( t0 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   t1 = t0;
				   if ( !( c.c.MoveNext() ) )
				   {
					   c.c.SyncParent();
				       return t1;
				   }
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Ordered choice between a slice form and a starred expression. SliceExprSlice is tried
		/// first, and only if it fails does SliceStarred get the same starting token.
		/// </summary>
		private PySliceStarredExpr SliceStarredExpr(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PySliceExprSlice e1;
			PySliceExprSlice e2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				e1 = SliceExprSlice(s__3);
				if ( ( e1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   e2 = e1;
				   c.c.SyncParent();
				   return e2;
				}
			}
			c.c.Reset(root_reset);

			PySliceStarred s1;
			PySliceStarred s2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				s1 = SliceStarred(s__3);
				if ( ( s1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   s2 = s1;
				   c.c.SyncParent();
				   return s2;
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Wraps a successful Slice with CreateSliceExprSlice; any failure resets to the root index
		/// and returns default.
		/// </summary>
		private PySliceExprSlice SliceExprSlice(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PySlice s1;
			PySlice s2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				s1 = Slice(s__3);
				if ( ( s1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   s2 = s1;
				   c.c.SyncParent();
				   return CreateSliceExprSlice( s2 );
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Wraps a successful StarredExpr with CreateSliceStarred; any failure resets and returns
		/// default.
		/// </summary>
		private PySliceStarred SliceStarred(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PyStarredExpr e1;
			PyStarredExpr e2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				e1 = StarredExpr(s__3);
				if ( ( e1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   e2 = e1;
				   c.c.SyncParent();
				   return CreateSliceStarred( e2 );
				}
			}
			c.c.Reset(root_reset);
			return default;
		}
		
		/// <summary>
		/// Matches exactly one comma token and reports it through MλMatched or MλFailed. At end of
		/// input or on any other token it resets and returns default.
		/// </summary>
		private PyComma Comma( in Fragment<Coco.Token> s )
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			Coco.Token t1 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				if ( c.c.MoveNext() )
				{
				   bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType));
				   if ( !matched )
				   {
				        this.MλFailed(c.c.Value);
				   }
				   else {
				        this.MλMatched(c.c.Value);
				       t1 = c.c.Value;
				       c.c.SyncParent();
				       return CreateComma( t1 );
				   }
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// SliceColon is tried before SliceExpr because the first success is returned. SliceColon
		/// fails without a colon, so a plain expression falls through to SliceExpr. For a:b, the
		/// colon form is taken instead of stopping after a.
		/// </summary>
		private PySlice Slice(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PySliceColon s1;
			PySliceColon s2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				s1 = SliceColon(s__3);
				if ( ( s1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   s2 = s1;
				   c.c.SyncParent();
				   return s2;
				}
			}
			c.c.Reset(root_reset);

			PySliceExpr e1;
			PySliceExpr e2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				e1 = SliceExpr(s__3);
				if ( ( e1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   e2 = e1;
				   c.c.SyncParent();
				   return e2;
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Wraps a successful NamedExpr with CreateSliceExpr; any failure resets and returns
		/// default.
		/// </summary>
		private PySliceExpr SliceExpr(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PyNamedExpr e1;
			PyNamedExpr e2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				e1 = NamedExpr(s__3);
				if ( ( e1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   e2 = e1;
				   c.c.SyncParent();
				   return CreateSliceExpr( e2 );
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Parses, in order, an optional lower Expr, a required colon, an optional upper Expr and
		/// an optional ColonExpr step into l1 through l4. Any missing optional part stays default
		/// in the node.
		/// </summary>
		private PySliceColon SliceColon(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			// Bit 2 (value 4) records that the retry without a lower expression has been used.
			uint k___f___st = 0;
			int root_reset = 0;
			PyExpr t1;
			PyExpr l1 = default;
			Coco.Token l2 = default;
			PyExpr t2;
			PyExpr l3 = default;
			PyColonExpr t3;
			PyColonExpr l4 = default;
			PyColonExpr o4 = l4;
			PyExpr o3 = l3;
			PyExpr o1 = l1;
			// When no cursor could be allocated, the required colon cannot be present, so the rule fails.
			if ( !s.MλAlloc(ref c) ) {
				c.c.Reset(root_reset);
				return default;
			}
			root_reset = c.c.RootIndex;
			c.c.Save();
			k___f___st &= 4294967291;
			o1 = l1;
			c.c.Save();
			var s__3 = c.c.CreateFragment();
			t1 = Expr(s__3);
			bool tryColon;
			// A failed lower expression sets tryColon to false, so the first loop pass goes
			// straight to the retry without reading a token.
			if ( ( t1 ).MλIsFail() )
			{
			   c.c.Rollback();
			   tryColon = false;
			}
			else
			{
			   c.c.Sync();
			   c.c.Commit();
			   l1 = t1;
			   tryColon = true;
			}
			// The loop makes at most two passes. The first looks for the colon after the lower
			// expression. The second first Restores to the save taken before that expression and
			// clears l1, then looks for the colon at the original position. Example: for a b with
			// Expr matching a, b is not a colon and neither is a, so the second pass returns
			// default.
			for(;;)
			{
			   if ( tryColon && c.c.MoveNext() )
			   {
			       bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType));
			       if ( matched )
			       {
			           this.MλMatched(c.c.Value);
			           l2 = c.c.Value;
			           break;
			       }
			       this.MλFailed(c.c.Value);
			   }
			   // A second miss means neither placement of the colon worked, so the rule fails.
			   if((k___f___st & 4) != 0)
			   {
			      c.c.Rollback();
			      c.c.Reset(root_reset);
			      return default;
			   }
			   k___f___st |= 4;
			   c.c.Restore();
			   l1 = o1;
			   tryColon = true;
			}
			// Each optional part gets an outer Save. A failure can then Restore the cursor and
			// reset its slot while the slice as a whole still succeeds.
			c.c.Save();
			o3 = l3;
			c.c.Save();
			s__3 = c.c.CreateFragment();
			t2 = Expr(s__3);
			if ( ( t2 ).MλIsFail() )
			{
			   c.c.Rollback();
			   c.c.Restore();
			   l3 = o3;
			}
			else
			{
			   c.c.Sync();
			   c.c.Commit();
			   l3 = t2;
			}
			c.c.Save();
			o4 = l4;
			c.c.Save();
			s__3 = c.c.CreateFragment();
			// ColonExpr needs an expression after its colon. A colon not followed by one makes it
			// fail, so l4 stays default and that colon is left unconsumed.
			t3 = ColonExpr(s__3);
			if ( ( t3 ).MλIsFail() )
			{
			   c.c.Rollback();
			   c.c.Restore();
			   l4 = o4;
			}
			else
			{
			   c.c.Sync();
			   c.c.Commit();
			   l4 = t3;
			}
			c.c.SyncParent();
			return CreateSliceColon( l1, l2, l3, l4 );
		}

		/// <summary>
		/// Matches a colon followed by a required Expr. If either is missing, the cursor resets to
		/// the root index and default is returned.
		/// </summary>
		private PyColonExpr ColonExpr(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			Coco.Token t1 = default;
			PyExpr t2;
			PyExpr t3 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				if ( c.c.MoveNext() )
				{
				   bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType));
				   if ( !matched )
				   {
				        this.MλFailed(c.c.Value);
				   }
				   else {
				        this.MλMatched(c.c.Value);
				       t1 = c.c.Value;
				        c.c.Save();
				       var s__5 = c.c.CreateFragment();
				       t2 = Expr(s__5);
				       if ( ( t2 ).MλIsFail() )
				       {
				          c.c.Rollback();
				       }
				       else
				       {
				          c.c.Sync();
				          c.c.Commit();
				          t3 = t2;
				          c.c.SyncParent();
				          return CreateColonExpr( t1, t3 );
				       }
				   }
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Parses a GenExp, then requires ThereIsNewLine to succeed at the cursor. That call writes
		/// its out value into the caller's isNewLine, which is why the flag is passed by ref. If
		/// GenExp fails, the flag is left untouched.
		/// </summary>
		private PyTailGenExp TailGenExp(in Fragment<Coco.Token> s, ref bool isNewLine)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PyGenExp g1;
			PyGenExp g2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				g1 = GenExp(s__3);
				if ( ( g1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   g2 = g1;
				   if ( !( ThereIsNewLine(ref c.c, out isNewLine) ).MλIsFail() )
				   {
				       c.c.SyncParent();
				       return CreateTailGenExp( g2 );
				   }
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Ordered choice: the assignment form GenExpAssign is tried first, then GenExpExp from the
		/// same starting token.
		/// </summary>
		private PyGenExp GenExp(in Fragment<Coco.Token> s)
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			PyGenExpAssign g1;
			PyGenExpAssign g2 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				g1 = GenExpAssign(s__3);
				if ( ( g1 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   g2 = g1;
				   c.c.SyncParent();
				   return g2;
				}
			}
			c.c.Reset(root_reset);

			PyGenExpExp g3;
			PyGenExpExp g4 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				c.c.Save();
				var s__3 = c.c.CreateFragment();
				g3 = GenExpExp(s__3);
				if ( ( g3 ).MλIsFail() )
				{
				   c.c.Rollback();
				}
				else
				{
				   c.c.Sync();
				   c.c.Commit();
				   g4 = g3;
				   c.c.SyncParent();
				   return g4;
				}
			}
			c.c.Reset(root_reset);
			return default;
		}

		/// <summary>
		/// Matches an opening parenthesis, an AssignmentExpr, ForIfClauses and a closing
		/// parenthesis, all required in that order. Both parenthesis tokens are passed to
		/// CreateGenExpAssign.
		/// </summary>
		private PyGenExpAssign GenExpAssign( in Fragment<Coco.Token> s )
		{
			CursorForFragment<Coco.Token> c = default;
			int root_reset = 0;

			Coco.Token t1 = default;
			PyAssignmentExpr t2;
			PyAssignmentExpr t3 = default;
			PyForIfClauses t4;
			PyForIfClauses t5 = default;
			Coco.Token t6 = default;
			if ( s.MλAlloc(ref c) ) {
				root_reset = c.c.RootIndex;
				if ( c.c.MoveNext() )
				{
				   bool matched = c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
				   if ( !matched )
				   {
				        this.MλFailed(c.c.Value);
				   }
				   else {
				        this.MλMatched(c.c.Value);
				       t1 = c.c.Value;
				        c.c.Save();
				       var s__5 = c.c.CreateFragment();
				       t2 = AssignmentExpr(s__5);
				       if ( ( t2 ).MλIsFail() )
				       {
				          c.c.Rollback();
				       }
				       else
				       {
				          c.c.Sync();
				          c.c.Commit();
				          t3 = t2;
				          c.c.Save();
				          s__5 = c.c.CreateFragment();
				          t4 = ForIfClauses(s__5);
				          if ( ( t4 ).MλIsFail() )
				          {
				             c.c.Rollback();
				          }
				          else
				          {
				             c.c.Sync();
				             c.c.Commit();
				             t5 = t4;
				             // Running out of tokens before the closing parenthesis counts as a
				             // failure, like a wrong token does.
				             if ( c.c.MoveNext() )
				             {
				                 bool closed = c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
				                 if ( !closed )
				                 {
				                     this.MλFailed(c.c.Value);
				                 }
				                 else {
				                     this.MλMatched(c.c.Value);
				                     t6 = c.c.Value;
				                     c.c.SyncParent();
				                     return CreateGenExpAssign( t1, t3, t5, t6 );
				                 }
				             }
				          }
				       }
				   }
				}
			}
			// Reached by every failure path above, so the caller sees the cursor back at this
			// rule's starting token.
			c.c.Reset(root_reset);
			return default;
		}
    }
}
