/*
 * Backtracking parser rules for the parameter list of a Python lambda and for the lambda
 * expression itself; each rule takes a token fragment and returns an AST node, or null when it
 * does not match. LambDef matches the lambda keyword, tries LambdaParams, then needs a colon and
 * an Expr, while LambdaParams tries five parameter-list shapes in a fixed order and keeps the
 * first that matches. Each shape rule reads a required leading part, then repeated parameters,
 * then an optional LambdaStarEtc, and passes what it bound to a matching Create method. Every
 * sub-call is bracketed by Save with Commit on success or Rollback on failure, so a failed attempt
 * consumes no tokens. The public Parse entry points run one rule over a whole token sequence and
 * succeed only when no token is left over.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using Snowflake.SnowConvert.Python.AST;
using AST = Snowflake.SnowConvert.Python.AST;
using Parser=Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco;

using Zenletia.Matchine.Runtime.Matcher;

namespace Snowflake.SnowConvert.Python.Parser {
	public partial class PythonParser
	{
		/// <summary>
		/// Matches one or more LambdaParamWithDefault items followed by an optional LambdaStarEtc,
		/// returning null if not even one parameter matches and otherwise passing the list and the
		/// star part, default when absent, to CreateLambdaParamsWithDefault.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyLambdaParamsWithDefault 
			LambdaParamsWithDefault(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint avldNt_0 = 0;
			int idx_0 = 0;
			Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault v_0;
			IList<Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault> v_1 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_2 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_3 = default;
			// svEnPs_0 holds the star part's value from before the optional attempt so the fail
			// path can put it back.
			var svEnPs_0 = v_3;
			if (!s.MλAlloc(ref c)) goto fail_7;
			// idx_0 is the cursor's starting index; fail_2 resets to it so a rejected rule leaves
			// the position untouched.
			idx_0 = c.c.RootIndex;

			#region Rule LambdaParamsWithDefault
			#region 1	FSExpt: ('LambdaParamWithDefault')+ [...
			c.c.Save();
			{
				var l_0 = c.c.CreateFragment();
				
				// The first parameter is required: its failure is rolled back and the jump to
				// fail_2 makes the whole rule return null.
				v_0 = LambdaParamWithDefault(l_0);
				if(MatcherOps.MλIsFail(v_0)) goto fail_4;
				c.c.Sync();
				c.c.Commit();
				
				MatcherOps.AddBinding(ref v_1, v_0);
				int cnt_2 = v_1 != null ? v_1.Count : 0;
				// mloop_3 repeats the same attempt until one fails, and the failed try is rolled
				// back so its tokens stay available to the star part; with three parameters before
				// the star part, three tries succeed, the fourth is rolled back and cnt_2 ends at
				// 3.
				mloop_3:
				{
					c.c.Save();
					var l_1 = c.c.CreateFragment();
					
					v_0 = LambdaParamWithDefault(l_1);
					if(MatcherOps.MλIsFail(v_0)) goto fail_5;
					c.c.Sync();
					c.c.Commit();
					
					MatcherOps.AddBinding(ref v_1, v_0);
					cnt_2 = v_1 != null ? v_1.Count : 0;
					goto mloop_3;
					fail_5:
					c.c.Rollback();
				}
				MatcherOps.SetLength(v_1, cnt_2);
				goto okfin_6;
				fail_4:
				c.c.Rollback();
				goto fail_2;
				okfin_6:;
			}
			#endregion 1
			
			c.c.Save();
			// The mask clears only the lowest bit of avldNt_0, the bit that fail_7 tests to allow
			// one fallback to matching nothing for the optional part.
			avldNt_0 &= 4294967294;
			svEnPs_0 = v_3;
			{
				{
					c.c.Save();
					{
						var l_2 = c.c.CreateFragment();
						
						// On success the star part is copied to v_3 and the rule finishes; on
						// failure Rollback undoes the attempt and control falls through into
						// fail_7.
						v_2 = LambdaStarEtc(l_2);
						if(MatcherOps.MλIsFail(v_2)) goto fail_8;
						c.c.Sync();
						c.c.Commit();
					}
					v_3 = v_2;
					goto okfin_9;
					fail_8:
						c.c.Rollback();;
				}
			}

			fail_7:
			if((avldNt_0 & 1) == 0) {
				// First failure of the optional part: Restore returns to the mark taken before it,
				// v_3 gets back its saved value and the rule succeeds with only the parameter
				// list; setting the bit stops this from happening twice.
				avldNt_0 |= 1;
				c.c.Restore();
				v_3 = svEnPs_0;
				goto okfin_9;
			}
			// Reached only with the bit already set, so the rule fails as a whole.
			c.c.Rollback();
			fail_2:
			c.c.Reset(idx_0);
			goto mat_0;
			
			okfin_9:
			c.c.SyncParent();
			// Success exit: SyncParent runs before the node is built, as on every success exit in
			// these rules.
			return CreateLambdaParamsWithDefault(v_1, v_3);
			#endregion
			mat_0:;
			// Null tells the caller that the rule did not match.
			return null;
		}
		/// <summary>
		/// Runs LambdaParamsNoDefault over a whole token sequence and returns its node only when
		/// the rule matches and no token remains after it; otherwise the cursor is reset and null
		/// is returned.
		/// </summary>
		public Snowflake.SnowConvert.Python.AST.PyLambdaParamsNoDefault 
			ParseLambdaParamsNoDefault(IEnumerable<Token> s)
		{CursorForEnum<Token> c = default;
		int idx_0 = default;
		Snowflake.SnowConvert.Python.AST.PyLambdaParamsNoDefault v_0 = default;
		if(!AllocOps.MλAlloc(s, ref c)) goto _fail_Root;
		var _l_0 = c.c;
		idx_0 = _l_0.RootIndex;
		_l_0.Save();
		Fragment<Token> l_0 = _l_0.CreateFragment();
		var tmp_0 = LambdaParamsNoDefault(l_0);
		if(MatcherOps.MλIsFail(tmp_0)) {
			_l_0.Rollback();
			goto _fail_Root;
		}
		_l_0.Sync();
		_l_0.Commit();
		Snowflake.SnowConvert.Python.AST.PyLambdaParamsNoDefault v_1 = tmp_0;
		// MoveNext must fail here: a leftover token means the input held more than the parameter
		// list, so the match is discarded.
		if(!c.c.MoveNext()) goto _okfin_0; else goto _fail_Root;
		_fail_Root:
		c.c.Reset(idx_0);
		goto _ret_null;


		_okfin_0:
		v_0 = v_1;
		c.c.SyncParent();
		return (v_0);
		_ret_null:
		return null;
		}

		/// <summary>
		/// Matches one or more LambdaParamNoDefault, then zero or more LambdaParamWithDefault, then
		/// an optional LambdaStarEtc, and passes both lists and the star part to
		/// CreateLambdaParamsNoDefault.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyLambdaParamsNoDefault 
			LambdaParamsNoDefault(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint avldNt_0 = 0;
			int idx_0 = 0;
			Snowflake.SnowConvert.Python.AST.PyLambdaParamNoDefault v_0;
			IList<Snowflake.SnowConvert.Python.AST.PyLambdaParamNoDefault> v_1 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault v_2;
			IList<Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault> v_3 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_4 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_5 = default;
			var svEnPs_0 = v_5;
			if (!s.MλAlloc(ref c)) goto fail_7;
			idx_0 = c.c.RootIndex;

			#region Rule LambdaParamsNoDefault
			#region 1	FSExpt: ('LambdaParamNoDefault')+ [...
			c.c.Save();
			{
				var l_0 = c.c.CreateFragment();
				
				// Only this first no-default parameter is required; its failure makes the rule
				// return null without consuming tokens.
				v_0 = LambdaParamNoDefault(l_0);
				if(MatcherOps.MλIsFail(v_0)) goto fail_4;
				c.c.Sync();
				c.c.Commit();
				
				MatcherOps.AddBinding(ref v_1, v_0);
				int cnt_2 = v_1 != null ? v_1.Count : 0;
				mloop_3:
				{
					c.c.Save();
					var l_1 = c.c.CreateFragment();
					
					v_0 = LambdaParamNoDefault(l_1);
					if(MatcherOps.MλIsFail(v_0)) goto fail_5;
					c.c.Sync();
					c.c.Commit();
					
					MatcherOps.AddBinding(ref v_1, v_0);
					cnt_2 = v_1 != null ? v_1.Count : 0;
					goto mloop_3;
					fail_5:
					c.c.Rollback();
				}
				MatcherOps.SetLength(v_1, cnt_2);
				goto okfin_6;
				fail_4:
				c.c.Rollback();
				goto fail_2;
				okfin_6:;
			}
			#endregion 1
			
			#region 2	FSExpt: ('LambdaParamWithDefault')* [...
			{
				var l_5 = default(Fragment<Token>);
				int cnt_6 = v_3 != null ? v_3.Count : 0;
				// Zero-or-more loop: a failed try is rolled back and ends the loop, so no match is
				// not an error; with no match v_3 is never added to and stays default, since
				// SetLength receives it by value.
				for(;;) { // ('...')*
				{
					c.c.Save();
					l_5 = c.c.CreateFragment();
					
					v_2 = LambdaParamWithDefault(l_5);
					if(MatcherOps.MλIsFail(v_2)) {
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
				}
				
				// Reached only after a successful try, because a failure breaks out of the loop
				// first.
				MatcherOps.AddBinding(ref v_3, v_2);
				cnt_6 = v_3 != null ? v_3.Count : 0;
				} // ('...')*
				
				MatcherOps.SetLength(v_3, cnt_6);
			}
			#endregion 2
			
			// Same optional-part pattern as in LambdaParamsWithDefault: a failed LambdaStarEtc
			// leaves v_5 at its saved value and the rule still succeeds.
			c.c.Save();
			avldNt_0 &= 4294967294;
			svEnPs_0 = v_5;
			{
				{
					c.c.Save();
					{
						var l_6 = c.c.CreateFragment();
						
						v_4 = LambdaStarEtc(l_6);
						if(MatcherOps.MλIsFail(v_4)) goto fail_8;
						c.c.Sync();
						c.c.Commit();
					}
					v_5 = v_4;
					goto okfin_9;
					fail_8:
						c.c.Rollback();;
				}
			}

			fail_7:
			if((avldNt_0 & 1) == 0) {
				avldNt_0 |= 1;
				c.c.Restore();
				v_5 = svEnPs_0;
				goto okfin_9;
			}
			c.c.Rollback();
			fail_2:
			c.c.Reset(idx_0);
			goto mat_0;
			
			okfin_9:
			c.c.SyncParent();
			// Because the no-default loop runs before the default loop and never resumes, a
			// no-default parameter placed after a default one is left unconsumed by this rule.
			return CreateLambdaParamsNoDefault(v_1, v_3, v_5);
			#endregion
			mat_0:;
			return null;
		}
		/// <summary>
		/// Same whole-input check as ParseLambdaParamsNoDefault, applied to
		/// LambdaParamsSlashWithDefault.
		/// </summary>
		public Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashWithDefault 
			ParseLambdaParamsSlashWithDefault(IEnumerable<Token> s)
		{CursorForEnum<Token> c = default;
		int idx_0 = default;
		Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashWithDefault v_0 = default;
		if(!AllocOps.MλAlloc(s, ref c)) goto _fail_Root;
		var _l_0 = c.c;
		idx_0 = _l_0.RootIndex;
		_l_0.Save();
		Fragment<Token> l_0 = _l_0.CreateFragment();
		var tmp_0 = LambdaParamsSlashWithDefault(l_0);
		if(MatcherOps.MλIsFail(tmp_0)) {
			_l_0.Rollback();
			goto _fail_Root;
		}
		_l_0.Sync();
		_l_0.Commit();
		Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashWithDefault v_1 = tmp_0;
		if(!c.c.MoveNext()) goto _okfin_0; else goto _fail_Root;
		_fail_Root:
		c.c.Reset(idx_0);
		goto _ret_null;


		_okfin_0:
		v_0 = v_1;
		c.c.SyncParent();
		return (v_0);
		_ret_null:
		return null;
		}

		/// <summary>
		/// Requires a LambdaSlashWithDefault first, then zero or more LambdaParamWithDefault and an
		/// optional LambdaStarEtc; without the leading slash part it returns null at once.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashWithDefault 
			LambdaParamsSlashWithDefault(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint avldNt_0 = 0;
			int idx_0 = 0;
			Snowflake.SnowConvert.Python.AST.PyLambdaSlashWithDefault v_0 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault v_1;
			IList<Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault> v_2 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_3 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_4 = default;
			var svEnPs_0 = v_4;
			if (!s.MλAlloc(ref c)) goto fail_7;
			idx_0 = c.c.RootIndex;

			#region Rule LambdaParamsSlashWithDefault
			#region 1	ElmDrop: 'LambdaSlashWithDefault' 
			{
				c.c.Save();
				{
					var l_0 = c.c.CreateFragment();
					
					// The slash part is the only required piece; on failure fail_2 resets the
					// cursor to idx_0.
					v_0 = LambdaSlashWithDefault(l_0);
					if(MatcherOps.MλIsFail(v_0)) goto fail_4;
					c.c.Sync();
					c.c.Commit();
				}
				goto okfin_5;
				fail_4:
				c.c.Rollback();
				goto fail_2;
				okfin_5:;
			}
			#endregion 1
			
			#region 2	FSExpt: ('LambdaParamWithDefault')* [...
			{
				var l_1 = default(Fragment<Token>);
				int cnt_2 = v_2 != null ? v_2.Count : 0;
				for(;;) { // ('...')*
				{
					c.c.Save();
					l_1 = c.c.CreateFragment();
					
					v_1 = LambdaParamWithDefault(l_1);
					if(MatcherOps.MλIsFail(v_1)) {
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
				}
				
				MatcherOps.AddBinding(ref v_2, v_1);
				cnt_2 = v_2 != null ? v_2.Count : 0;
				} // ('...')*
				
				MatcherOps.SetLength(v_2, cnt_2);
			}
			#endregion 2
			
			c.c.Save();
			avldNt_0 &= 4294967294;
			svEnPs_0 = v_4;
			{
				{
					c.c.Save();
					{
						var l_2 = c.c.CreateFragment();
						
						v_3 = LambdaStarEtc(l_2);
						if(MatcherOps.MλIsFail(v_3)) goto fail_8;
						c.c.Sync();
						c.c.Commit();
					}
					// v_4 holds the star part only when LambdaStarEtc matched; otherwise the fail
					// path restores the saved default.
					v_4 = v_3;
					goto okfin_9;
					fail_8:
						c.c.Rollback();;
				}
			}

			fail_7:
			if((avldNt_0 & 1) == 0) {
				avldNt_0 |= 1;
				c.c.Restore();
				v_4 = svEnPs_0;
				goto okfin_9;
			}
			c.c.Rollback();
			fail_2:
			c.c.Reset(idx_0);
			goto mat_0;
			
			okfin_9:
			c.c.SyncParent();
			return CreateLambdaParamsSlashWithDefault(v_0, v_2, v_4);
			#endregion
			mat_0:;
			return null;
		}
		/// <summary>
		/// Same whole-input check as ParseLambdaParamsNoDefault, applied to
		/// LambdaParamsSlashNoDefault.
		/// </summary>
		public Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashNoDefault 
			ParseLambdaParamsSlashNoDefault(IEnumerable<Token> s)
		{CursorForEnum<Token> c = default;
		int idx_0 = default;
		Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashNoDefault v_0 = default;
		if(!AllocOps.MλAlloc(s, ref c)) goto _fail_Root;
		var _l_0 = c.c;
		idx_0 = _l_0.RootIndex;
		_l_0.Save();
		Fragment<Token> l_0 = _l_0.CreateFragment();
		var tmp_0 = LambdaParamsSlashNoDefault(l_0);
		if(MatcherOps.MλIsFail(tmp_0)) {
			_l_0.Rollback();
			goto _fail_Root;
		}
		_l_0.Sync();
		_l_0.Commit();
		Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashNoDefault v_1 = tmp_0;
		if(!c.c.MoveNext()) goto _okfin_0; else goto _fail_Root;
		_fail_Root:
		c.c.Reset(idx_0);
		goto _ret_null;


		_okfin_0:
		v_0 = v_1;
		c.c.SyncParent();
		return (v_0);
		_ret_null:
		return null;
		}

		/// <summary>
		/// Requires LambdaSlashNoDefault, then zero or more no-default parameters, zero or more
		/// default parameters and an optional LambdaStarEtc, strictly in that order.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashNoDefault 
			LambdaParamsSlashNoDefault(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint avldNt_0 = 0;
			int idx_0 = 0;
			Snowflake.SnowConvert.Python.AST.PyLambdaSlashNoDefault v_0 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaParamNoDefault v_1;
			IList<Snowflake.SnowConvert.Python.AST.PyLambdaParamNoDefault> v_2 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault v_3;
			IList<Snowflake.SnowConvert.Python.AST.PyLambdaParamWithDefault> v_4 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_5 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaStarEtc v_6 = default;
			var svEnPs_0 = v_6;
			if (!s.MλAlloc(ref c)) goto fail_7;
			idx_0 = c.c.RootIndex;

			#region Rule LambdaParamsSlashNoDefault
			#region 1	ElmDrop: 'LambdaSlashNoDefault' 
			{
				c.c.Save();
				{
					var l_0 = c.c.CreateFragment();
					
					v_0 = LambdaSlashNoDefault(l_0);
					if(MatcherOps.MλIsFail(v_0)) goto fail_4;
					c.c.Sync();
					c.c.Commit();
				}
				goto okfin_5;
				fail_4:
				c.c.Rollback();
				goto fail_2;
				okfin_5:;
			}
			#endregion 1
			
			#region 2	FSExpt: ('LambdaParamNoDefault')* [...
			{
				var l_1 = default(Fragment<Token>);
				int cnt_2 = v_2 != null ? v_2.Count : 0;
				for(;;) { // ('...')*
				{
					c.c.Save();
					l_1 = c.c.CreateFragment();
					
					// Either list may end up empty; each loop stops at its first failed,
					// rolled-back try, so the first parameter this call rejects ends the
					// no-default list and is offered to the default loop.
					v_1 = LambdaParamNoDefault(l_1);
					if(MatcherOps.MλIsFail(v_1)) {
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
				}
				
				MatcherOps.AddBinding(ref v_2, v_1);
				cnt_2 = v_2 != null ? v_2.Count : 0;
				} // ('...')*
				
				MatcherOps.SetLength(v_2, cnt_2);
			}
			#endregion 2
			
			#region 3	FSExpt: ('LambdaParamWithDefault')* [...
			{
				var l_2 = default(Fragment<Token>);
				int cnt_6 = v_4 != null ? v_4.Count : 0;
				for(;;) { // ('...')*
				{
					c.c.Save();
					l_2 = c.c.CreateFragment();
					
					v_3 = LambdaParamWithDefault(l_2);
					if(MatcherOps.MλIsFail(v_3)) {
						c.c.Rollback();
						break;
					}
					c.c.Sync();
					c.c.Commit();
				}
				
				MatcherOps.AddBinding(ref v_4, v_3);
				cnt_6 = v_4 != null ? v_4.Count : 0;
				} // ('...')*
				
				MatcherOps.SetLength(v_4, cnt_6);
			}
			#endregion 3
			
			c.c.Save();
			avldNt_0 &= 4294967294;
			svEnPs_0 = v_6;
			{
				{
					c.c.Save();
					{
						var l_3 = c.c.CreateFragment();
						
						v_5 = LambdaStarEtc(l_3);
						if(MatcherOps.MλIsFail(v_5)) goto fail_8;
						c.c.Sync();
						c.c.Commit();
					}
					v_6 = v_5;
					goto okfin_9;
					fail_8:
						c.c.Rollback();;
				}
			}

			fail_7:
			if((avldNt_0 & 1) == 0) {
				avldNt_0 |= 1;
				c.c.Restore();
				v_6 = svEnPs_0;
				goto okfin_9;
			}
			c.c.Rollback();
			fail_2:
			c.c.Reset(idx_0);
			goto mat_0;
			
			okfin_9:
			c.c.SyncParent();
			// Each list is still default when its loop matched nothing.
			return CreateLambdaParamsSlashNoDefault(v_0, v_2, v_4, v_6);
			#endregion
			mat_0:;
			return null;
		}
		/// <summary>
		/// Ordered choice over five parameter-list shapes: each alternative gets a fresh cursor
		/// from s and, on failure, is rolled back and reset to idx_0 before the next is tried; the
		/// first success is returned unchanged and null comes back only if all five fail.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyLambdaParams 
			LambdaParams(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int idx_0 = 0;
			#region 1	ALT: LambdaParamsSlashNoDefault
			// Order matters because the first success wins and LambDef never asks for another
			// alternative, so the slash forms are tried before the plain ones and the no-default
			// form before the default-only one.
			if(s.MλAlloc(ref c)) {{
				idx_0 = c.c.RootIndex;
				c.c.Save();
				Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashNoDefault v_0 = default;
				{
					var l_0 = c.c.CreateFragment();
					
					var tmp_0 = LambdaParamsSlashNoDefault(l_0);
					if(MatcherOps.MλIsFail(tmp_0)) {
						c.c.Rollback();
						goto fail_1;
					} else {
						c.c.Sync();
						c.c.Commit();
						v_0 = tmp_0;
						goto okfin_0;
					}
				}
				okfin_0:;
				c.c.SyncParent();
				// A matched alternative returns here and the later ones are not tried.
				return (v_0);
			}}
			fail_1:
			c.c.Reset(idx_0);
			goto mat_2;
			#endregion 1
			mat_2:;
			#region 2	ALT: LambdaParamsSlashWithDefault
			if(s.MλAlloc(ref c)) {{
				idx_0 = c.c.RootIndex;
				c.c.Save();
				Snowflake.SnowConvert.Python.AST.PyLambdaParamsSlashWithDefault v_0 = default;
				{
					var l_0 = c.c.CreateFragment();
					
					var tmp_0 = LambdaParamsSlashWithDefault(l_0);
					if(MatcherOps.MλIsFail(tmp_0)) {
						c.c.Rollback();
						goto fail_2;
					} else {
						c.c.Sync();
						c.c.Commit();
						v_0 = tmp_0;
						goto okfin_0;
					}
				}
				okfin_0:;
				c.c.SyncParent();
				return (v_0);
			}}
			fail_2:
			c.c.Reset(idx_0);
			goto mat_3;
			#endregion 2
			mat_3:;
			#region 3	ALT: LambdaParamsNoDefault
			if(s.MλAlloc(ref c)) {{
				idx_0 = c.c.RootIndex;
				c.c.Save();
				Snowflake.SnowConvert.Python.AST.PyLambdaParamsNoDefault v_0 = default;
				{
					var l_0 = c.c.CreateFragment();
					
					var tmp_0 = LambdaParamsNoDefault(l_0);
					if(MatcherOps.MλIsFail(tmp_0)) {
						c.c.Rollback();
						goto fail_3;
					} else {
						c.c.Sync();
						c.c.Commit();
						v_0 = tmp_0;
						goto okfin_0;
					}
				}
				okfin_0:;
				c.c.SyncParent();
				return (v_0);
			}}
			fail_3:
			c.c.Reset(idx_0);
			goto mat_4;
			#endregion 3
			mat_4:;
			#region 4	ALT: LambdaParamsWithDefault
			if(s.MλAlloc(ref c)) {{
				idx_0 = c.c.RootIndex;
				c.c.Save();
				Snowflake.SnowConvert.Python.AST.PyLambdaParamsWithDefault v_0 = default;
				{
					var l_0 = c.c.CreateFragment();
					
					var tmp_0 = LambdaParamsWithDefault(l_0);
					if(MatcherOps.MλIsFail(tmp_0)) {
						c.c.Rollback();
						goto fail_4;
					} else {
						c.c.Sync();
						c.c.Commit();
						v_0 = tmp_0;
						goto okfin_0;
					}
				}
				okfin_0:;
				c.c.SyncParent();
				return (v_0);
			}}
			fail_4:
			c.c.Reset(idx_0);
			goto mat_5;
			#endregion 4
			mat_5:;
			#region 5	ALT: LambdaParamsStarEtc
			// Last alternative; if it fails too, the method falls through to return null.
			if(s.MλAlloc(ref c)) {{
				idx_0 = c.c.RootIndex;
				c.c.Save();
				Snowflake.SnowConvert.Python.AST.PyLambdaParamsStarEtc v_0 = default;
				{
					var l_0 = c.c.CreateFragment();
					
					var tmp_0 = LambdaParamsStarEtc(l_0);
					if(MatcherOps.MλIsFail(tmp_0)) {
						c.c.Rollback();
						goto fail_5;
					} else {
						c.c.Sync();
						c.c.Commit();
						v_0 = tmp_0;
						goto okfin_0;
					}
				}
				okfin_0:;
				c.c.SyncParent();
				return (v_0);
			}}
			fail_5:
			c.c.Reset(idx_0);
			goto mat_6;
			#endregion 5
			mat_6:;

			return null;
		}
		/// <summary>
		/// Matches the lambda keyword, optional parameters, a colon and a body Expr, then builds
		/// the node from the keyword token, the parameters (default if absent), the colon token and
		/// the body.
		/// </summary>
		private Snowflake.SnowConvert.Python.AST.PyLambDef 
			LambDef(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint avldNt_0 = 0;
			int idx_0 = 0;
			Token v_0 = default;
			Snowflake.SnowConvert.Python.AST.PyLambdaParams v_1;
			Snowflake.SnowConvert.Python.AST.PyLambdaParams v_2 = default;
			Token v_3;
			Snowflake.SnowConvert.Python.AST.PyExpr v_4;
			var svEnPs_0 = v_2;
			if (!s.MλAlloc(ref c)) goto fail_4;
			idx_0 = c.c.RootIndex;

			#region Rule LambDef
			#region 1	FSExpt: 
			// The first token must exist and match Tokens._LAMBDA, where a null token matches only
			// if that constant is null; otherwise the rule resets and returns null.
			if (!c.c.MoveNext()) goto fail_2;
			var o_2 = c.c.Value;
			#region 3	Drop: Tokens._LAMBDA 
			{
				if(!(o_2 is null ? (object) Tokens._LAMBDA is null : o_2.MλMatch<RObjectType>( Tokens._LAMBDA, this, default)) ) {
					MλFailed(o_2);
					goto fail_2;
				}
				MλMatched(o_2);
				v_0 = o_2;
			}
			#endregion 3
			c.c.Save();
			// Clearing the bit arms a single fallback: fail_4 may once restore to this mark, just
			// after the keyword, and go on with no parameters.
			avldNt_0 &= 4294967294;
			svEnPs_0 = v_2;
			#region 4	Label: LambdaParams (LambdaParams) 
			{
				c.c.Save();
				{
					var l_3 = c.c.CreateFragment();
					
					// A failed LambdaParams is not fatal: fail_4 falls back to the parameterless
					// form.
					var tmp_3 = LambdaParams(l_3);
					if(MatcherOps.MλIsFail(tmp_3)) {
						c.c.Rollback();
						goto fail_4;
					}
					c.c.Sync();
					c.c.Commit();
					v_1 = tmp_3;
				}
			}
			#endregion 4
			v_2 = v_1;
			// Both the with-parameters path and the fallback join here to match the colon.
			okopt_6:
			#region 5	Value: Tokens._COLON
			{
				// If parameters matched but the colon or body then fails, fail_4 restores to just
				// after the keyword and retries from here with no parameters, which succeeds only
				// if the next token is a colon followed by a valid Expr.
				if (!c.c.MoveNext()) goto fail_4;
				if(!(c.c.Value is null ? (object) Tokens._COLON is null : c.c.Value.MλMatch<RObjectType>( Tokens._COLON, this, default)) ) {
					MλFailed(c.c.Value);
					goto fail_4;
				}
				MλMatched(c.c.Value);
				v_3 = c.c.Value;
			}
			#endregion 5
			#region 1	Label: Expr
			{
				c.c.Save();
				{
					var l_4 = c.c.CreateFragment();
					
					// A failing body also goes to fail_4, so the parameterless retry covers a
					// failed Expr as well as a failed colon.
					var tmp_4 = Expr(l_4);
					if(MatcherOps.MλIsFail(tmp_4)) {
						c.c.Rollback();
						goto fail_4;
					}
					c.c.Sync();
					c.c.Commit();
					v_4 = tmp_4;
				}
			}
			#endregion 1
			goto okfin_5;
			fail_4:
			if((avldNt_0 & 1) == 0) {
				// First failure: mark the fallback as used, restore to the mark after the keyword
				// and reset the parameters to default before rejoining at okopt_6.
				avldNt_0 |= 1;
				c.c.Restore();
				v_2 = svEnPs_0;
				goto okopt_6;
			}
			// Second failure: the rule fails and fail_2 resets the cursor to where it began.
			c.c.Rollback();
			goto fail_2;
			okfin_5:;
			#endregion 1

			c.c.SyncParent();
			// v_2 is default when the parameterless fallback was taken.
			return CreateLambDef(v_0, v_2, v_3, v_4);
			fail_2:
			c.c.Reset(idx_0);
			goto mat_0;
			#endregion
			mat_0:;
			return null;
		}
	}
}
