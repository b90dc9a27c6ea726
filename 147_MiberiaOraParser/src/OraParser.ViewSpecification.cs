/*
 * Parses the view specification part of an Oracle view definition and the clauses nested in it, by
 * recursive descent over a token fragment with backtracking. Each rule allocates a cursor from its
 * input fragment and records its start index. Sub-rules get a fresh fragment cut from the cursor,
 * and the cursor is committed when the sub-rule succeeds and rolled back when it fails. Optional
 * parts use a bit mask: a failing part sets its flag, restores the cursor and jumps past itself,
 * while a second failure at the same point rolls back into the earlier part. A rule that cannot
 * match resets to its start index and returns null or a default choice; a rule that matches calls
 * SyncParent and passes its captured parts to a Create method.
 */
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;

namespace Miberia.Ora.Parser
{
	public partial class OraParser {
		/// <summary>
		/// Matches up to four optional parts in a fixed order: table sharing, constraint or type,
		/// default collation, bequeath. Flag bits 0x8, 0x4, 0x2 and 0x1 mark the respective part as
		/// skipped; the i_ labels resume after a part and the k_ labels handle its failure. At
		/// least one part must be captured, so when all four are absent the k_ chain rolls every
		/// stage back, resets to the start index and returns null.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlViewSpecification ViewSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			uint fs_1 = 0;
			int @fr = 0;
			int incr = 0;
			OraTableSharing __tableSharing_1 = null;
			OraTableSharing __tableSharing = null;
			OraViewXmlObjectOrConstraints __constraintOrType_1 = null;
			OraViewXmlObjectOrConstraints __constraintOrType = null;
			OraDefaultCollationClause __defaultCollationClause_1 = null;
			OraDefaultCollationClause __defaultCollationClause = null;
			Zenletia.Matchine.Runtime.Collections.Slice<Token>  __sequence = default;
			OraBequeath __bequeath_1 = null;
			OraBequeath __bequeath = null;
			// The __prev copies hold each part's value from before its latest attempt, so skipping
			// that part during backtracking puts back what it held.
			var __bequeath__prev = __bequeath;
			var __defaultCollationClause__prev = __defaultCollationClause;
			var __constraintOrType__prev = __constraintOrType;
			var __tableSharing__prev = __tableSharing;
			if (!s.MλAlloc(ref c)) goto k_0;
			@fr = c.Root.RootIndex;
			// Clearing bit 0x8 marks table sharing as attempted rather than skipped on this pass,
			// and its earlier value is kept for a later restore.
			c.Root.Save(); fs_1&=0xFFFFFFF7;__tableSharing__prev = __tableSharing_1;
			c.Root.Save();
			var __t_fr = c.Root.CreateFragment();
			__tableSharing = TableSharing(__t_fr);
			// A failed table-sharing parse rolls back and goes to k_3, which skips the part the
			// first time and gives up the second time.
			if (__tableSharing.MλIsFail()) { 
				c.Root.Rollback();
				goto k_3;
			}
			c.Root.Sync();
			c.Root.Commit();
			__tableSharing_1 = __tableSharing;
			i_0: c.Root.Save(); fs_1&=0xFFFFFFFB;__constraintOrType__prev = __constraintOrType_1;
			c.Root.Save();
			var __t_fr1 = c.Root.CreateFragment();
			__constraintOrType = ConstraintOrType(__t_fr1);
			if (__constraintOrType.MλIsFail()) { 
				c.Root.Rollback();
				goto k_1;
			}
			c.Root.Sync();
			c.Root.Commit();
			__constraintOrType_1 = __constraintOrType;
			i_1: c.Root.Save(); fs_1&=0xFFFFFFFD;__defaultCollationClause__prev = __defaultCollationClause_1;
			c.Root.Save();
			var __t_fr2 = c.Root.CreateFragment();
			__defaultCollationClause = DefaultCollationClause(__t_fr2);
			if (__defaultCollationClause.MλIsFail()) { 
				c.Root.Rollback();
				goto k_2;
			}
			c.Root.Sync();
			c.Root.Commit();
			__defaultCollationClause_1 = __defaultCollationClause;
			// incr is one past the current root index, taken before bequeath is tried, and is the
			// start passed to CreateSlice at i_3.
			i_2: incr = c.Root.RootIndex + 1; c.Root.Save(); fs_1&=0xFFFFFFFE;__bequeath__prev = __bequeath_1; c.Root.Save();
			var __t_fr3 = c.Root.CreateFragment();
			__bequeath = Bequeath(__t_fr3);
			if (__bequeath.MλIsFail()) { 
				c.Root.Rollback();
				goto k_0;
			}
			c.Root.Sync();
			c.Root.Commit();
			__bequeath_1 = __bequeath;
			i_3: c.Root.CreateSlice( incr, ref __sequence);
			// Example: for input holding only a bequeath clause, table sharing fails and k_3 skips
			// it, k_1 and k_2 skip the next two failing parts, bequeath succeeds, and this test
			// passes on __bequeath_1 alone.
			if(__tableSharing_1 != null || __constraintOrType_1 != null || __defaultCollationClause_1 != null || __bequeath_1 != null )
				goto j_0;
			// First failure of bequeath sets bit 0x1, restores the position and the previous
			// value, and continues at i_3 as if bequeath were absent; with the bit already set,
			// the stage is rolled back and control falls into k_2 to reconsider the collation
			// part.
			k_0:
			if ((fs_1 & 0x1) == 0x0) {
				fs_1 |= 0x1;
				c.Root.Restore(); __bequeath_1 = __bequeath__prev; 
				goto i_3;
			} else {
				c.Root.Rollback();
			}
			k_2:
			if ((fs_1 & 0x2) == 0x0) {
				fs_1 |= 0x2;
				c.Root.Restore(); __defaultCollationClause_1 = __defaultCollationClause__prev; 
				goto i_2;
			} else {
				c.Root.Rollback();
			}
			k_1:
			if ((fs_1 & 0x4) == 0x0) {
				fs_1 |= 0x4;
				c.Root.Restore(); __constraintOrType_1 = __constraintOrType__prev; 
				goto i_1;
			} else {
				c.Root.Rollback();
			}
			// Final unwinding step: once table sharing has also been skipped, the cursor is reset
			// to the index recorded at entry and null is returned.
			k_3:
			if ((fs_1 & 0x8) == 0x0) {
				fs_1 |= 0x8;
				c.Root.Restore(); __tableSharing_1 = __tableSharing__prev; 
				goto i_0;
			} else {
				c.Root.Rollback();
				c.Root.Reset(@fr);
				goto k_4;
			}
			j_0: c.Root.SyncParent(); 
			// Any of the four parts may be null here; only their all-null case is excluded by the
			// test above.
			return CreateViewSpecification(__tableSharing_1, __constraintOrType_1, __defaultCollationClause_1, __bequeath_1);
			k_4:
			return null; 
		}
		/// <summary>
		/// Matches an optional subquery restriction clause followed by an optional CONTAINER_MAP or
		/// CONTAINERS_DEFAULT keyword, keeping whichever keyword matched in __default. Bit 0x4
		/// marks the restriction as skipped, bit 0x2 the keyword as absent, and bit 0x1 that the
		/// second keyword was already tried. At least one of the two must be present, otherwise the
		/// cursor is reset and null is returned.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlViewOption ViewOptions(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s, bool isNested) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			uint fs_1 = 0;
			int @fr = 0;
			int incr = 0;
			OraSubQueryRestrictionClause __restriction_1 = null;
			OraSubQueryRestrictionClause __restriction = null;
			Zenletia.Matchine.Runtime.Collections.Slice<Token>  __sequence = default;
			Token __default = null;
			var __restriction__prev = __restriction;
			var __default__prev = __default;
			if (!s.MλAlloc(ref c)) goto j_0;
			@fr = c.Root.RootIndex;
			c.Root.Save(); fs_1&=0xFFFFFFFB;__restriction__prev = __restriction_1;
			c.Root.Save();
			var __t_fr = c.Root.CreateFragment();
			__restriction = SubQueryRestrictionClause(__t_fr);
			if (__restriction.MλIsFail()) { 
				c.Root.Rollback();
				goto k_1;
			}
			c.Root.Sync();
			c.Root.Commit();
			__restriction_1 = __restriction;
			i_0: incr = c.Root.RootIndex + 1; c.Root.Save();
			// At end of input there is no keyword token: the position is restored, bit 0x2 is set
			// and control goes straight to i_2 with __default left unset.
			if (!c.Root.MoveNext()) {
				c.Root.Restore();  fs_1|=2; goto i_2;
			}				fs_1&=0xFFFFFFFD;__default__prev = __default;fs_1&=0xFFFFFFFE;
			bool resultc_0;
			{resultc_0 = c.Root.Value?.MλMatch(Tokens._CONTAINER_MAP,this) ?? false;}
			// A token that is not CONTAINER_MAP goes to k_0, where the same token is tested
			// against CONTAINERS_DEFAULT before the keyword is given up.
			if(!resultc_0) {
				this.MλFailed(c.Root.Value);
				goto k_0;
			}
			this.MλMatched(c.Root.Value);
			{ }
			i_1: __default = c.Root.Value;
			i_2: c.Root.CreateSlice( incr, ref __sequence);
			if(__restriction_1 != null || __default != null )
				goto j_1;
			// With bit 0x2 set, meaning no keyword was taken and no restriction was kept, the
			// stage is rolled back and k_1 either retries without the restriction clause or
			// returns null.
			j_0: 
			if ((fs_1 & 0x2) != 0x0) {
				c.Root.Rollback();
				goto k_1;
			}else {c.Root.Restore();}
			k_0:
			if ((fs_1 & 0x1) == 0x0) {
				fs_1 |= 0x1;
				if(c.Root.Value?.MλMatch(Tokens._CONTAINERS_DEFAULT,this) ?? false) {
					this.MλMatched(c.Root.Value);
					goto i_1;
				}else {
					this.MλFailed(c.Root.Value);
				}
				{ }
			}
			
			// Neither keyword matched: the first time through, the keyword is treated as absent
			// and the result is checked again at i_2.
			if ((fs_1 & 0x2) == 0x0) {
				fs_1 |= 0x2;
				c.Root.Restore(); __default = __default__prev; 
				goto i_2;
			} else {
				c.Root.Rollback();
			}
			k_1:
			if ((fs_1 & 0x4) == 0x0) {
				fs_1 |= 0x4;
				c.Root.Restore(); __restriction_1 = __restriction__prev; 
				goto i_0;
			} else {
				c.Root.Rollback();
				c.Root.Reset(@fr);
				goto k_2;
			}
			j_1: c.Root.SyncParent(); 
			return CreateViewOptions(__restriction_1, __default);
			k_2:
			return null; 
		}
		/// <summary>
		/// Ordered choice between an XMLType view, an object view clause and a parenthesised
		/// constraint list: the first alternative that succeeds is returned and later ones are not
		/// tried. Each alternative allocates the cursor from s again and resets to its start index
		/// on failure, so the next one starts on the same token; null means none matched.
		/// </summary>
		protected virtual OraViewXmlObjectOrConstraints ConstraintOrType(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			var @fr = 0;
			OraViewXmlType __xmlTypeView = null;
			OraViewXmlType __xmlTypeView_1 = null;
			if (s.MλAlloc(ref c)) { 
				@fr = c.Root.RootIndex;
				c.Root.Save();
				var __t_fr = c.Root.CreateFragment();
				__xmlTypeView = XmlTypeView(__t_fr);
				if (__xmlTypeView.MλIsFail()) { 
					c.Root.Rollback();
				}else {
					c.Root.Sync();
					c.Root.Commit();
					__xmlTypeView_1 = __xmlTypeView;
					goto j_0;
				}
			}
			
			// Reached when allocation or XmlTypeView fails; the reset puts the cursor back before
			// the object view alternative runs.
			c.Root.Reset(@fr);
			goto k_0;
			j_0: c.Root.SyncParent(); 
			return CreateConstraintOrType(__xmlTypeView_1);
			k_0: 
			OraObjectViewClause _objectView = null;
			OraObjectViewClause _objectView_1 = null;
			if (s.MλAlloc(ref c)) { 
				@fr = c.Root.RootIndex;
				c.Root.Save();
				var __t_fr1 = c.Root.CreateFragment();
				_objectView = ObjectViewClause(__t_fr1);
				if (_objectView.MλIsFail()) { 
					c.Root.Rollback();
				}else {
					c.Root.Sync();
					c.Root.Commit();
					_objectView_1 = _objectView;
					goto j_1;
				}
			}
			
			c.Root.Reset(@fr);
			goto k_1;
			j_1: c.Root.SyncParent(); 
			return CreateConstraintOrType(_objectView_1);
			k_1: 
			OraViewConstraintSequence constraints = null;
			OraViewConstraintSequence constraints_1 = null;
			if (s.MλAlloc(ref c)) { 
				@fr = c.Root.RootIndex;
				c.Root.Save();
				var __t_fr2 = c.Root.CreateFragment();
				constraints = ViewConstraintSequence(__t_fr2);
				if (constraints.MλIsFail()) { 
					c.Root.Rollback();
				}else {
					c.Root.Sync();
					c.Root.Commit();
					constraints_1 = constraints;
					goto j_2;
				}
			}
			
			c.Root.Reset(@fr);
			goto k_2;
			j_2: c.Root.SyncParent(); 
			return CreateConstraintOrType(constraints_1);
			k_2:
			 return null;
		}
		/// <summary>
		/// Matches LPAR, one or more view constraints separated by COMMA, then RPAR; the minimum of
		/// 1 passed to Seq rejects an empty list such as (). End of input, a wrong delimiter or a
		/// failing list all reset the cursor to the start index and return null.
		/// </summary>
		public virtual OraViewConstraintSequence ViewConstraintSequence(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			var @fr =0;
			Token __lpar = null;
			IList<OraViewOutOfLineOrAliasInline> constraint = null;
			IList<Token> __comma = null;
			Token __rpar = null;
			if (s.MλAlloc(ref c)) {
					@fr = c.Root.RootIndex;
				if (c.Root.MoveNext()) {
					bool resultc_1;
					{resultc_1 = c.Root.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,this) ?? false;}
					if(!resultc_1) {
						this.MλFailed(c.Root.Value);
						goto j_0;
					}
					this.MλMatched(c.Root.Value);
					__lpar = c.Root.Value;
					c.Root.Save();
					var __t_fr = c.Root.CreateFragment();
					// Seq receives constraint and __comma by ref, and both are later handed to
					// CreateViewConstraintSequence; on failure k_0 rolls back the save made above
					// before the reset at j_0.
					if (Seq<OraViewOutOfLineOrAliasInline, OraParser>(this, ref __t_fr, (p, s2) => p.ViewOutOfLineOrAliasInline(s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref constraint, ref __comma, false, 1, int.MaxValue).MλIsFail()) {
						goto k_0;
					}
					c.Root.Sync();
					c.Root.Commit();
					if (c.Root.MoveNext()) {
						bool resultc_2;
						{resultc_2 = c.Root.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,this) ?? false;}
						if(!resultc_2) {
							this.MλFailed(c.Root.Value);
							goto j_0;
						}
						this.MλMatched(c.Root.Value);
						__rpar = c.Root.Value;
						goto i_0;
					}
				}
			}
			j_0: c.Root.Reset(@fr);
			goto k_1;
			k_0: c.Root.Rollback();
			goto j_0;
			i_0: c.Root.SyncParent(); 
			return CreateViewConstraintSequence(__lpar, constraint, __comma, __rpar);
			k_1:
			 return null;
		}
		/// <summary>
		/// Wraps the out-of-line or alias-inline choice and succeeds only when the choice did not
		/// fail and holds at least one of its two values; otherwise it resets and returns null.
		/// </summary>
		public virtual OraViewOutOfLineOrAliasInline ViewOutOfLineOrAliasInline(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			var @fr = 0;
			Zenletia.Common.AST.Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> __outOfLine_1 = default;
			Zenletia.Common.AST.Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> __outOfLine = default;
			if (s.MλAlloc(ref c)) { 
				@fr = c.Root.RootIndex;
				c.Root.Save();
				var __t_fr = c.Root.CreateFragment();
				__outOfLine = OutOfLineOrAliasInlineChoice(__t_fr);
				if (__outOfLine.MλIsFail()) { 
					c.Root.Rollback();
				}else {
					c.Root.Sync();
					c.Root.Commit();
					__outOfLine_1 = __outOfLine;
					if (__outOfLine.Value1 != null || __outOfLine.Value2 != null) {
						goto j_0;
					}
				}
			}
			
			c.Root.Reset(@fr);
			goto k_0;
			j_0: c.Root.SyncParent(); 
			return CreateViewOutOfLineOrAliasInline(__outOfLine_1);
			k_0:
			 return null;
		}
		/// <summary>
		/// Tries an out-of-line constraint first, passing false as its second argument, and tries
		/// an alias with inline constraints only when that fails. The matched node is returned as
		/// the choice type, and a default choice is returned when both fail.
		/// </summary>
		protected virtual Zenletia.Common.AST.Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> OutOfLineOrAliasInlineChoice(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			int l_0 = 0;
			OraColumnOutOfLineConstraint __outOfLineConstraint = null;
			OraColumnOutOfLineConstraint __outOfLineConstraint_1 = null;
			if (s.MλAlloc(ref c)) {
				l_0 = c.Root.RootIndex;
				c.Root.Save();
				var fr_1 = c.Root.CreateFragment();
				__outOfLineConstraint = OutOfLineConstraint(fr_1, false);
				if (__outOfLineConstraint.MλIsFail()) {
					c.Root.Rollback();
				} else {
					c.Root.Sync();
					c.Root.Commit();
					__outOfLineConstraint_1 = __outOfLineConstraint;
					goto j_0;
				}
			}
			// Resetting to l_0 makes the alias alternative start on the same token the out-of-line
			// attempt started on.
			c.Root.Reset(l_0);
			goto k_0;
			j_0: c.Root.SyncParent();
			return __outOfLineConstraint_1;
			k_0: 
			OraViewAliasInlineConstraint __viewAliasInlineConstraint = null;
			OraViewAliasInlineConstraint __viewAliasInlineConstraint_1 = null;
			if (s.MλAlloc(ref c)) { 
				l_0 = c.Root.RootIndex;
				c.Root.Save();
				var __t_fr = c.Root.CreateFragment();
				__viewAliasInlineConstraint = ViewAliasInlineConstraint(__t_fr);
				if (__viewAliasInlineConstraint.MλIsFail()) { 
					c.Root.Rollback();
				}else {
					c.Root.Sync();
					c.Root.Commit();
					__viewAliasInlineConstraint_1 = __viewAliasInlineConstraint;
					goto m__0;
				}
			}
			
			c.Root.Reset(l_0);
			goto m__1;
			m__0: c.Root.SyncParent(); 
			return __viewAliasInlineConstraint_1;
			m__1:
			 return default(Zenletia.Common.AST.Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint>);
		}
		/// <summary>
		/// Matches a required name, an optional VISIBLE or INVISIBLE keyword and an optional column
		/// constraint sequence. Bit 0x4 marks the keyword as absent, bit 0x2 that INVISIBLE was
		/// tried, and bit 0x1 that the constraint sequence was skipped. When Name succeeds, the
		/// result is built with any missing parts left null.
		/// </summary>
		public virtual OraViewAliasInlineConstraint ViewAliasInlineConstraint(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			uint fs_2 = 0;
			int @fr = 0;
			Miberia.AnsiSql.AST.SqlName __name_3 = null;
			Miberia.AnsiSql.AST.SqlName __name = null;
			Token __visible = null;
			OraColumnConstraintSequence __inline_1 = null;
			OraColumnConstraintSequence __inline = null;
			var __visible__prev = __visible;
			var __inline__prev = __inline;
			if (!s.MλAlloc(ref c)) goto m__1;
			@fr = c.Root.RootIndex;
			c.Root.Save();
			var __t_fr = c.Root.CreateFragment();
			__name = Name(ref __t_fr);
			if (__name.MλIsFail()) { 
				c.Root.Rollback();
				goto k_0;
			}
			c.Root.Sync();
			c.Root.Commit();
			__name_3 = __name;
			c.Root.Save();
			// At end of input after the name, the keyword is treated as absent and parsing moves
			// on to the constraint sequence.
			if (!c.Root.MoveNext()) {
				c.Root.Restore();  fs_2|=4; goto i_1;
			}				fs_2&=0xFFFFFFFB;__visible__prev = __visible;fs_2&=0xFFFFFFFD;
			bool resultc_3;
			{resultc_3 = c.Root.Value?.MλMatch(Tokens._VISIBLE,this) ?? false;}
			if(!resultc_3) {
				this.MλFailed(c.Root.Value);
				goto j_0;
			}
			this.MλMatched(c.Root.Value);
			{ }
			i_0: __visible = c.Root.Value;
			i_1: c.Root.Save();
			fs_2&=0xFFFFFFFE;__inline__prev = __inline_1; 
			c.Root.Save();
			var __t_fr1 = c.Root.CreateFragment();
			__inline = ColumnConstraintSequence(__t_fr1);
			if (__inline.MλIsFail()) { 
				c.Root.Rollback(); 	
			}else { 
				c.Root.Sync();
				c.Root.Commit();
				__inline_1 = __inline;
				goto m__0;
			}
			// A failed constraint sequence is dropped the first time: bit 0x1 is set, the previous
			// value restored and the result returned without it. Example: for C INVISIBLE at end
			// of input, Name takes C, VISIBLE fails, INVISIBLE matches, ColumnConstraintSequence
			// fails, and this branch returns C with INVISIBLE.
			m__1: 
			if ((fs_2 & 0x1) == 0x0) {
				fs_2 |= 0x1;
				c.Root.Restore(); __inline_1 = __inline__prev; 
				goto m__0;
			} else {
				c.Root.Rollback();
			}
			if ((fs_2 & 0x4) != 0x0) {
				c.Root.Rollback();
				goto k_0;
			}else { c.Root.Restore();  
			}
			// A token that is not VISIBLE is tested once against INVISIBLE; if that also fails,
			// bit 0x4 is set, the position restored and the keyword skipped.
			j_0: 
			if ((fs_2 & 0x2) == 0x0) {
				fs_2 |= 0x2;
				if(c.Root.Value?.MλMatch(Tokens._INVISIBLE,this) ?? false) {
					this.MλMatched(c.Root.Value);
					goto i_0;
				}else {
					this.MλFailed(c.Root.Value);
				}
				{ }
			}
			
			if ((fs_2 & 0x4) == 0x0) {
				fs_2 |= 0x4;
				c.Root.Restore(); __visible = __visible__prev; 
				goto i_1;
			} else {
				c.Root.Rollback();
			}
			k_0:
			c.Root.Reset(@fr);
			goto m__2;
			m__0: c.Root.SyncParent(); 
			return CreateViewAliasInlineConstraint(__name_3, __visible, __inline_1);
			m__2:
			return null; 
		}
		/// <summary>
		/// Same wrapping as ViewOutOfLineOrAliasInline, over EditionChoice: success needs a
		/// non-failing choice with one of its values set, otherwise the cursor is reset and null is
		/// returned.
		/// </summary>
		public virtual OraEditionOption EditionOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s) {
			Zenletia.Matchine.Runtime.CursorForFragment<Token>  c = default;
			var @fr = 0;
			Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> __editionChoice_1 = default;
			Zenletia.Common.AST.Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> __editionChoice = default;
			if (s.MλAlloc(ref c)) { 
				@fr = c.Root.RootIndex;
				c.Root.Save();
				var __t_fr = c.Root.CreateFragment();
				__editionChoice = EditionChoice(__t_fr);
				if (__editionChoice.MλIsFail()) { 
					c.Root.Rollback();
				}else {
					c.Root.Sync();
					c.Root.Commit();
					__editionChoice_1 = __editionChoice;
					if (__editionChoice.Value1 != null || __editionChoice.Value2 != null) {
						goto j_0;
					}
				}
			}
			
			c.Root.Reset(@fr);
			goto k_0;
			j_0: c.Root.SyncParent(); 
			return CreateEditionOption(__editionChoice_1);
			k_0:
			 return null;
		}

	}
}
