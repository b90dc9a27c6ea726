/*
 * Matches Python single assignment targets over a token fragment, using recursive descent with
 * backtracking. A target is tried first as a subscript or attribute target, then as a plain name,
 * then as a form bracketed by token kinds 61 and 62 that recurses back into SingleTarget. Each
 * rule allocates a cursor over its input fragment and records the root index. It passes each
 * sub-rule a child fragment created after Save, then either rolls back or syncs and commits, and a
 * failed alternative resets to the root index so the next one starts at the same token. TPrimary,
 * TPSDotName and TPSBracedSlices each also require a lookahead token of kind 61, 75 or 58 after
 * what they matched. Success returns an AST node, often built by a Create method, after
 * SyncParent; failure returns null.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
	public  partial class PythonParser { 
		/// <summary>
		/// Ordered choice over three alternatives, where the first one that succeeds is returned.
		/// Reordering them changes which node kind comes back when more than one could match.
		/// Returns null when none does.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleTarget SingleTarget(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			// The cursor is shared by all three alternatives. Each one calls MλAlloc on it again
			// and records a fresh root index in i, which the following Reset returns to.
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PySingleTargetSingleSubscript m = null; 
			Snowflake.SnowConvert.Python.AST.PySingleTargetSingleSubscript p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					// Save comes before the child fragment is created, so a failing sub-rule can
					// be rolled back without disturbing this rule's position.
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* SingleTargetSingleSubscript */SingleTargetSingleSubscript(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			// Reached both when allocation fails and when the sub-rule fails. Resetting to i lets
			// the next alternative see the same first token.
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return p; 
			TagL1:  
			 
			Snowflake.SnowConvert.Python.AST.PySingleTargetName x = null; 
			Snowflake.SnowConvert.Python.AST.PySingleTargetName aa = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					// A plain name is the second choice, tried only after the subscript or
					// attribute form has failed and the cursor has been reset.
					x = /* SingleTargetName */SingleTargetName(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						aa = x; 
						goto TagL2;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL3; 
			TagL2:  
			 c.c.SyncParent(); return aa; 
			TagL3:  
			 
			Snowflake.SnowConvert.Python.AST.PySingleTargetPSingle cb = null; 
			Snowflake.SnowConvert.Python.AST.PySingleTargetPSingle cc = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					// Tried last, and it recurses into SingleTarget, so the target inside the
					// bracketing tokens may itself be any of the three alternatives.
					cb = /* SingleTargetPSingle */SingleTargetPSingle(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cb)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						cc = cb; 
						goto TagL4;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL5; 
			TagL4:  
			 c.c.SyncParent(); return cc; 
			TagL5:  
			 
			return null; 
		} 
		/// <summary>
		/// Single-alternative wrapper: it delegates to SingleSubscriptAttributeTarget and wraps a
		/// match via CreateSingleTargetSingleSubscript, otherwise it resets and returns null.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleTargetSingleSubscript SingleTargetSingleSubscript(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget m = null; 
			Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* SingleSubscriptAttributeTarget */SingleSubscriptAttributeTarget(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return CreateSingleTargetSingleSubscript(p); 
			TagL1:  
			return null; 
		} 
		/// <summary>
		/// Single-alternative wrapper: a successful Name match is wrapped via
		/// CreateSingleTargetName; a failure resets and returns null.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleTargetName SingleTargetName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PyName m = null; 
			Snowflake.SnowConvert.Python.AST.PyName p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* Name */Name(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return CreateSingleTargetName(p); 
			TagL1:  
			return null; 
		} 
		/// <summary>
		/// Matches token kind 61, a nested SingleTarget, then token kind 62, strictly in that
		/// order, and passes all three to CreateSingleTargetPSingle. Any failing step, including
		/// running out of tokens, falls through to the reset and null. For example, with kind 61, a
		/// name and then kind 61 again, the inner target matches the name but the third check
		/// fails.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleTargetPSingle SingleTargetPSingle(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Zenletia.Parsers.Coco.Token m = null; 
			Snowflake.SnowConvert.Python.AST.PySingleTarget p = null; 
			Snowflake.SnowConvert.Python.AST.PySingleTarget t = null; 
			Zenletia.Parsers.Coco.Token x = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				// MoveNext consumes one token, and the matcher reports either MλFailed or
				// MλMatched for each token tested.
				if (c.c.MoveNext()) { 
					if (!(c.c.Value != null? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(61, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
						MλFailed(c.c.Value); 
					} else { 
						MλMatched(c.c.Value); 
						m = c.c.Value; 
						{ 
							c.c.Save();
							Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> a = c.c.CreateFragment(); 
							// Recursion handles nesting: for 61 61 name 62 62, this call matches
							// the inner 61 name 62, and the outer call then checks the last 62.
							p = /* SingleTarget */SingleTarget(in a); 
							if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p)) { 
								c.c.Rollback(); 
							} else { 
								c.c.Sync();
								c.c.Commit();
								t = p; 
								if (c.c.MoveNext()) { 
									if (!(c.c.Value != null? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(62, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
										MλFailed(c.c.Value); 
									} else { 
										MλMatched(c.c.Value); 
										x = c.c.Value; 
										goto TagL0;
									} 
								} 
							} 
						} 
					} 
				} 
			} 
			// Reached on every failure path, including a failed inner target whose own state was
			// already rolled back.
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return CreateSingleTargetPSingle(m, t, x); 
			TagL1:  
			return null; 
		} 
		/// <summary>
		/// Public entry over any token sequence, using CursorForEnum instead of a fragment cursor.
		/// It succeeds only if SingleSubscriptAttributeTarget matches and no token remains
		/// afterwards.
		/// </summary>
		public Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget ParseSingleSubscriptAttributeTarget(System.Collections.Generic.IEnumerable<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget m = null; 
			Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget p = null; 
			if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* SingleSubscriptAttributeTarget */SingleSubscriptAttributeTarget(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						// A true MoveNext means extra tokens follow the target, so the match is
						// rejected. A valid target followed by one stray token therefore yields
						// null.
						if (!c.c.MoveNext()) { 
							// SyncParent sits inside the success branch here, because the label
							// below returns directly without it.
							c.c.SyncParent();
							goto TagL0;
						} 
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 return p; 
			TagL1:  
			return null; 
		} 
		/// <summary>
		/// Ordered choice in which the dot form is tried before the brace form. The cursor is reset
		/// to the recorded root index between the two attempts.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget SingleSubscriptAttributeTarget(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetDot m = null; 
			Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetDot p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* SingleSubsAttribTargetDot */SingleSubsAttribTargetDot(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return p; 
			TagL1:  
			 
			Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetBrace x = null; 
			Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetBrace aa = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					x = /* SingleSubsAttribTargetBrace */SingleSubsAttribTargetBrace(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						aa = x; 
						goto TagL2;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL3; 
			TagL2:  
			 c.c.SyncParent(); return aa; 
			TagL3:  
			return null; 
		} 
		/// <summary>
		/// Single-alternative wrapper that turns a TPrimaryDotName match into a
		/// PySingleSubsAttribTargetDot via CreateSingleSubsAttribTargetDot.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetDot SingleSubsAttribTargetDot(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PyTPrimaryDotName m = null; 
			Snowflake.SnowConvert.Python.AST.PyTPrimaryDotName p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* TPrimaryDotName */TPrimaryDotName(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return CreateSingleSubsAttribTargetDot(p); 
			TagL1:  
			return null; 
		} 
		/// <summary>
		/// Single-alternative wrapper that turns a TPrimaryBracedSlices match into a
		/// PySingleSubsAttribTargetBrace via CreateSingleSubsAttribTargetBrace.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PySingleSubsAttribTargetBrace SingleSubsAttribTargetBrace(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PyTPrimaryBracedSlices m = null; 
			Snowflake.SnowConvert.Python.AST.PyTPrimaryBracedSlices p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* TPrimaryBracedSlices */TPrimaryBracedSlices(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return CreateSingleSubsAttribTargetBrace(p); 
			TagL1:  
			return null; 
		} 
		/// <summary>
		/// Matches AtomElem and then requires a lookahead token of kind 61, 75 or 58 right after
		/// it. It then collects zero or more TPrimarySuffix matches into bb and builds the node
		/// with CreateTPrimary.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyTPrimary TPrimary(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			// i holds bit flags: bit 1 marks kind 75 as tried and bit 2 marks kind 58 as tried. m
			// holds the root index used for the final reset.
			uint i = 0; 
			int m = 0; 
			Snowflake.SnowConvert.Python.AST.PyAtomElem p = null; 
			Snowflake.SnowConvert.Python.AST.PyAtomElem t = null; 
			Zenletia.Parsers.Coco.Token x = null; 
			Snowflake.SnowConvert.Python.AST.PyTPrimarySuffix aa = null; 
			System.Collections.Generic.IList<Snowflake.SnowConvert.Python.AST.PyTPrimarySuffix> bb = null; 
			var e = 0; 
			// When allocation fails, control goes to the fallback checks with x still null. Both
			// tests then fail and the method ends at the reset and null.
			if (!s.MλAlloc(ref c)) { 
				goto TagL1;
			} 
			m = c.c.RootIndex; 
			c.c.Save();
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cc = c.c.CreateFragment(); 
			p = /* AtomElem */AtomElem(in cc); 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p)) { 
				c.c.Rollback(); 
				goto TagL2;
			} 
			c.c.Sync();
			c.c.Commit();
			t = p; 
			// x is read one position ahead and never stored in the node; it only decides whether
			// the suffix loop is reached. With no item there, the method fails at once without
			// testing any kind.
			if (!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c,1,ref x)) { 
				goto TagL2;
			} 
			// The masks are ~2u and ~1u; clearing both bits makes each fallback kind eligible
			// before the first test.
			i &= 4294967293;
			i &= 4294967294;
			// Kind 61 is tested first. On a miss, control jumps to the fallbacks, which try 75 and
			// then 58, each at most once as guarded by its bit.
			if (!(x != null? x.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(61, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
				MλFailed(x); 
				goto TagL1;
			} 
			MλMatched(x); 
			TagL0:  
			e = (bb != null ? bb.Count:0); 
			// Greedy loop: each successful suffix is appended, and the first failing one is rolled
			// back and ends the loop. If three suffixes match and the fourth fails, e ends at 3.
			while (true) { 
				c.c.Save();
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> d = c.c.CreateFragment(); 
				aa = /* TPrimarySuffix */TPrimarySuffix(in d); 
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(aa)) { 
					c.c.Rollback();
					break;
				} else { 
					c.c.Sync();
					c.c.Commit();
					// AddBinding takes bb by reference, and bb stays null until the first suffix
					// is added. With zero suffixes, CreateTPrimary receives null for the list.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref bb, aa); 
					e = (bb != null ? bb.Count:0); 
				} 
			} 
			// SetLength trims bb to e entries; here e equals the count taken after the last
			// successful add.
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(bb,e); 
			goto TagL3;
			TagL1:  
			 
			if ((i & 1u) == 0u) { 
				i |= 1u;
				if ((x != null? x.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(75, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλMatched(x); 
					goto TagL0;
				} 
				MλFailed(x); 
			} 
			if ((i & 2u) == 0u) { 
				i |= 2u;
				if ((x != null? x.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(58, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλMatched(x); 
					goto TagL0;
				} 
				MλFailed(x); 
			} 
			// Reached when the atom failed, when no lookahead item existed, or when all three
			// kinds missed. The cursor returns to m and null is reported.
			TagL2:  
			 c.c.Reset(m); 
			goto TagL4; 
			TagL3:  
			 c.c.SyncParent(); return CreateTPrimary(t, bb); 
			TagL4:  
			return null; 
		} 
		/// <summary>
		/// Ordered choice among TPSDotName, TPSBracedSlices, TPSGenExp and then TPSPar. The first
		/// success is returned without extra wrapping, and null is returned if all four fail.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyTPrimarySuffix TPrimarySuffix(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			var i = 0; 
			Snowflake.SnowConvert.Python.AST.PyTPSDotName m = null; 
			Snowflake.SnowConvert.Python.AST.PyTPSDotName p = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					m = /* TPSDotName */TPSDotName(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						p = m; 
						goto TagL0;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL1; 
			TagL0:  
			 c.c.SyncParent(); return p; 
			TagL1:  
			 
			Snowflake.SnowConvert.Python.AST.PyTPSBracedSlices x = null; 
			Snowflake.SnowConvert.Python.AST.PyTPSBracedSlices aa = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					x = /* TPSBracedSlices */TPSBracedSlices(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						aa = x; 
						goto TagL2;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL3; 
			TagL2:  
			 c.c.SyncParent(); return aa; 
			TagL3:  
			 
			Snowflake.SnowConvert.Python.AST.PyTPSGenExp cb = null; 
			Snowflake.SnowConvert.Python.AST.PyTPSGenExp cc = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					cb = /* TPSGenExp */TPSGenExp(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(cb)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						cc = cb; 
						goto TagL4;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL5; 
			TagL4:  
			 c.c.SyncParent(); return cc; 
			TagL5:  
			 
			Snowflake.SnowConvert.Python.AST.PyTPSPar ce = null; 
			Snowflake.SnowConvert.Python.AST.PyTPSPar cf = null; 
			if (s.MλAlloc(ref c)) { 
				i = c.c.RootIndex; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = c.c.CreateFragment(); 
					ce = /* TPSPar */TPSPar(in t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ce)) { 
						c.c.Rollback(); 
					} else { 
						c.c.Sync();
						c.c.Commit();
						cf = ce; 
						goto TagL6;
					} 
				} 
			} 
			c.c.Reset(i); 
			goto TagL7; 
			TagL6:  
			 c.c.SyncParent(); return cf; 
			TagL7:  
			return null; 
		} 
		/// <summary>
		/// Matches an optional leading token of kind 54, then DotName, then a lookahead token of
		/// kind 61, 75 or 58. It first tries with the kind-54 token and, if anything later fails,
		/// backtracks once and retries without it.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyTPSDotName TPSDotName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			// Bit 4 of i records that the retry without the kind-54 token is used up or pointless.
			// Bits 1 and 2 guard the lookahead fallbacks as in TPrimary.
			uint i = 0; 
			int m = 0; 
			Zenletia.Parsers.Coco.Token p = null; 
			Snowflake.SnowConvert.Python.AST.PyDotName t = null; 
			Snowflake.SnowConvert.Python.AST.PyDotName x = null; 
			Zenletia.Parsers.Coco.Token aa = null; 
			// bb keeps p's initial null so the retry path can clear p again.
			Zenletia.Parsers.Coco.Token bb = p; 
			if (!s.MλAlloc(ref c)) { 
				goto TagL1;
			} 
			m = c.c.RootIndex; 
			c.c.Save();
			// With no token left, bit 4 is set at once because there is no optional token to drop
			// on a retry.
			if (!c.c.MoveNext()) { 
				i |= 4u;
			} else { 
				i &= 4294967291;
				bb = p; 
				if (!(c.c.Value != null? c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(54, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλFailed(c.c.Value); 
					// A first token of any kind other than 54 goes to the retry path, which
					// restores the saved position so DotName starts at that token.
					goto TagL2;
				} else { 
					MλMatched(c.c.Value); 
					p = c.c.Value; 
				} 
			} 
			TagL0:  
			c.c.Save();
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> dd = c.c.CreateFragment(); 
			t = /* DotName */DotName(in dd); 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) { 
				c.c.Rollback(); 
				goto TagL2;
			} 
			c.c.Sync();
			c.c.Commit();
			x = t; 
			// The lookahead token aa is not kept in the node; a missing item goes straight to the
			// retry path.
			if (!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c,1,ref aa)) { 
				goto TagL2;
			} 
			// Clearing bits 1 and 2 again matters on the retry pass, because fallbacks already
			// tried in the first pass become eligible once more.
			i &= 4294967293;
			i &= 4294967294;
			if (!(aa != null? aa.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(61, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
				MλFailed(aa); 
			} else { 
				MλMatched(aa); 
				goto TagL3;
			} 
			TagL1:  
			 
			if ((i & 1u) == 0u) { 
				i |= 1u;
				if ((aa != null? aa.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(75, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλMatched(aa); 
					goto TagL3;
				} 
				MλFailed(aa); 
			} 
			if ((i & 2u) == 0u) { 
				i |= 2u;
				if ((aa != null? aa.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(58, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλMatched(aa); 
					goto TagL3;
				} 
				MλFailed(aa); 
			} 
			TagL2:  
			 
			if ((i & 4u) == 0u) { 
				c.c.Restore();
				i |= 4u;
				p = bb; 
				goto TagL0;
			} 
			// Both passes have failed: the saved state is rolled back and the cursor returns to m
			// before null is returned.
			c.c.Rollback(); 
			c.c.Reset(m); 
			goto TagL4;
			TagL3:  
			 c.c.SyncParent(); return CreateTPSDotName(p, x); 
			TagL4:  
			return null; 
		} 
		/// <summary>
		/// Requires the newline check, then BracedSlices, then a lookahead token of kind 61, 75 or
		/// 58. It wraps only the slices with CreateTPSBracedSlices, so the lookahead token is not
		/// part of the node.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyTPSBracedSlices TPSBracedSlices(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s) { 
			var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>); 
			uint i = 0; 
			int m = 0; 
			bool p = false; 
			bool t = false; 
			Snowflake.SnowConvert.Python.AST.PyBracedSlices x = null; 
			Snowflake.SnowConvert.Python.AST.PyBracedSlices aa = null; 
			Zenletia.Parsers.Coco.Token bb = null; 
			if (s.MλAlloc(ref c)) { 
				m = c.c.RootIndex; 
				// ThereIsNewLine reads the shared cursor by reference before any token is
				// consumed. Its result is copied into t, which BracedSlices receives by reference
				// and may change.
				p = /* newLine */ThereIsNewLine(ref c.c); 
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p)) { 
					goto TagL0;
				} 
				t=p; 
				{ 
					c.c.Save();
					Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cc = c.c.CreateFragment(); 
					x = /* BracedSlices */BracedSlices(in cc, ref t); 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x)) { 
						c.c.Rollback(); 
						goto TagL0;
					} else { 
						c.c.Sync();
						c.c.Commit();
						aa = x; 
						// Peeks one position ahead into bb; with no item there, the rule fails
						// without testing any kind.
						if (!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c,1,ref bb)) { 
							goto TagL0;
						} 
						{ 
							i &= 4294967293;
							i &= 4294967294;
							if (!(bb != null? bb.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(61, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
								MλFailed(bb); 
							} else { 
								MλMatched(bb); 
								goto TagL1;
							} 
						} 
					} 
				} 
			} 
			// Reached when kind 61 misses, and also when allocation fails. In the latter case bb
			// is null and both fallback tests fail.
			if ((i & 1u) == 0u) { 
				i |= 1u;
				if ((bb != null? bb.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(75, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλMatched(bb); 
					goto TagL1;
				} 
				MλFailed(bb); 
			} 
			if ((i & 2u) == 0u) { 
				i |= 2u;
				if ((bb != null? bb.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(58, /* grammar PythonParser */this, new Zenletia.Matchine.Runtime.Matcher.RObjectType() )  : false)) { 
					MλMatched(bb); 
					goto TagL1;
				} 
				MλFailed(bb); 
			} 
			// Shared failure exit for a failed newline check, failed slices, a missing lookahead
			// item or no matching kind: the cursor resets to m and null is returned.
			TagL0:  
			 c.c.Reset(m); 
			goto TagL2; 
			TagL1:  
			 c.c.SyncParent(); return CreateTPSBracedSlices(aa); 
			TagL2:  
			return null; 
		} 
	} 
}
