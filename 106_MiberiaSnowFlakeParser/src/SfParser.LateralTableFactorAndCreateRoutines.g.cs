#pragma warning disable 162
namespace Miberia.SnowFlake.Parser {
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using System;
	using System.Collections.Generic;
	using Miberia.SnowFlake.Sql.Ast;
	using Zenletia.Parsers.Coco;
	using Zenletia.Matchine.Runtime.Collections;
	
	using MλBool = System.Boolean;
	using MλInt = System.Int32;
	
	public partial class SfParser
		: Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Parses LATERAL followed by a table function call or by TABLE and a parenthesized expression
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlLateralTableFactor LateralTableFactor(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			MλInt i = 0;
			
				Zenletia.Parsers.Coco.Token l = null;
				Miberia.AnsiSql.AST.SqlName p = null;
				Miberia.AnsiSql.AST.SqlName r = null;
				Miberia.AnsiSql.AST.SqlArgumentList t = null;
				Miberia.AnsiSql.AST.SqlArgumentList @as = null;
				System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> by = null;
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> cl = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
				if (s.@MλAlloc(ref c)) {
					i = c.c.RootIndex;
					if (c.c.MoveNext()) {
						bool ec;
						if (c.c.Value == null) {
							_ = Miberia.AnsiSql.Parser.Tokens._LATERAL;
							ec = false;
						}
						else {
							ec = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LATERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						}
						
						if (!ec) {
							this.@MλFailed(c.c.Value);
						}
						else {
							this.@MλMatched(c.c.Value);
							l = c.c.@Value;
							c.c.@Save();
							SfParser ed = this;
							cl = c.c.@CreateFragment();
							p = ed.Name(in cl);
							if (p.@MλIsFail()) {
								c.c.@Rollback();
							}
							else {
								c.c.@Sync();
								c.c.@Commit();
								r = p;
								c.c.@Save();
								SfParser ee = this;
								cl = c.c.@CreateFragment();
								t = ee.ArgumentList(in cl);
								if (t.@MλIsFail()) {
									c.c.@Rollback();
								}
								else {
									c.c.@Sync();
									c.c.@Commit();
									@as = t;
									c.c.@Save();
									SfParser ef = this;
									cl = c.c.@CreateFragment();
									if (!ef.SeqTableFactorOption(in cl, out by).@MλIsFail()) {
										c.c.@Sync();
										c.c.@Commit();
										goto L0;
									}
									c.c.@Rollback();
								}
							}
						}
					}
				}
				c.c.@Reset(i);
				goto L1;
			L0: ;
				c.c.@SyncParent();
				// The inner function call gets an empty option list; the options that were parsed
				// attach to the lateral factor.
				return this.CreateLateralTableFactor(l, this.CreateTableValuedFunctionCall(r, @as, new System.Collections.Generic.List<Miberia.AnsiSql.AST.ISqlTableFactorOption>()), by);
			L1: ;
				Zenletia.Parsers.Coco.Token ct = null;
				Zenletia.Parsers.Coco.Token @do = null;
				Miberia.AnsiSql.AST.SqlExpr dv = null;
				Miberia.AnsiSql.AST.SqlParenthesizedExpr dw = null;
				System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> dx = null;
				if (s.@MλAlloc(ref c)) {
					i = c.c.RootIndex;
					if (c.c.MoveNext()) {
						bool ej;
						if (c.c.Value == null) {
							_ = Miberia.AnsiSql.Parser.Tokens._LATERAL;
							ej = false;
						}
						else {
							ej = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LATERAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						}
						
						if (!ej) {
							this.@MλFailed(c.c.Value);
						}
						else {
							this.@MλMatched(c.c.Value);
							ct = c.c.@Value;
							if (c.c.MoveNext()) {
								bool en;
								if (c.c.Value == null) {
									_ = Miberia.AnsiSql.Parser.Tokens._TABLE;
									en = false;
								}
								else {
									en = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								
								if (!en) {
									this.@MλFailed(c.c.Value);
								}
								else {
									this.@MλMatched(c.c.Value);
									@do = c.c.@Value;
									c.c.@Save();
									cl = c.c.@CreateFragment();
									dv = base.ParenthesizedValueExpression(in cl);
									if (dv.@MλIsFail()) {
										c.c.@Rollback();
									}
									else {
										c.c.@Sync();
										c.c.@Commit();
										// ParenthesizedValueExpression may return another
										// expression kind; only a SqlParenthesizedExpr is accepted
										// here, anything else falls through to the base rule.
										Miberia.AnsiSql.AST.SqlParenthesizedExpr ea = dv as Miberia.AnsiSql.AST.SqlParenthesizedExpr;
										if (ea != null) {
											dw = ea;
											c.c.@Save();
											SfParser ep = this;
											cl = c.c.@CreateFragment();
											if (!ep.SeqTableFactorOption(in cl, out dx).@MλIsFail()) {
												c.c.@Sync();
												c.c.@Commit();
												goto L2;
											}
											c.c.@Rollback();
										}
									}
								}
							}
						}
					}
				}
				// Resetting to the root index undoes all tokens consumed by the failed alternative
				// before the next one starts.
				c.c.@Reset(i);
				goto L3;
			L2: ;
				c.c.@SyncParent();
				return this.CreateLateralTableFactor(ct, this.CreateTableFunctionFactor(@do, dw, new System.Collections.Generic.List<Miberia.AnsiSql.AST.ISqlTableFactorOption>()), dx);
			L3: ;
				return base.LateralTableFactor(in s);
		}
		
		/// <summary>
		/// Parses a procedure definition: start, name, parameter list and returns clause are
		/// required; zero or more routine characteristics follow, then an optional comment clause,
		/// an optional execute-as clause, and the routine body. Any failure among the required
		/// parts resets the cursor and returns the default (null) node.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlCreateProcedure CreateProcedure(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, MλBool isNested)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint i = 0;
			MλInt l = 0;
			
				Miberia.AnsiSql.AST.SqlProcedureStart p = null;
				Miberia.AnsiSql.AST.SqlProcedureStart r = null;
				Miberia.AnsiSql.AST.SqlName t = null;
				Miberia.AnsiSql.AST.SqlName @as = null;
				Miberia.AnsiSql.AST.SqlParameterList by = null;
				Miberia.AnsiSql.AST.SqlParameterList ch = null;
				Miberia.AnsiSql.AST.SqlReturnsClause cl = null;
				Miberia.AnsiSql.AST.SqlReturnsClause ct = null;
				Miberia.AnsiSql.AST.ISqlRoutineCharacteristic @do = null;
				System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> dv = null;
				Miberia.SnowFlake.Sql.Ast.SfCommentClause dw = null;
				Miberia.SnowFlake.Sql.Ast.SfCommentClause dx = null;
				Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause dy = null;
				Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause dz = null;
				Miberia.AnsiSql.AST.SqlRoutineBody ea = null;
				Miberia.AnsiSql.AST.SqlRoutineBody eb = null;
				
				Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause ec = dz;
				Miberia.SnowFlake.Sql.Ast.SfCommentClause ed = dx;
				MλInt ee = 0;
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ef = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
				if (!(s.@MλAlloc(ref c))) goto L2;
				l = c.c.RootIndex;
				c.c.@Save();
				SfParser eg = this;
				ef = c.c.@CreateFragment();
				p = eg.ProcedureStart(in ef);
				if (p.@MλIsFail()) {
					c.c.@Rollback();
					goto L4;
				}
				c.c.@Sync();
				c.c.@Commit();
				r = p;
				c.c.@Save();
				SfParser eh = this;
				ef = c.c.@CreateFragment();
				t = eh.Name(in ef);
				if (t.@MλIsFail()) {
					c.c.@Rollback();
					goto L4;
				}
				c.c.@Sync();
				c.c.@Commit();
				@as = t;
				c.c.@Save();
				SfParser ei = this;
				ef = c.c.@CreateFragment();
				by = ei.ParameterList(in ef);
				if (by.@MλIsFail()) {
					c.c.@Rollback();
					goto L4;
				}
				c.c.@Sync();
				c.c.@Commit();
				ch = by;
				c.c.@Save();
				SfParser ej = this;
				ef = c.c.@CreateFragment();
				cl = ej.ReturnsClause(in ef);
				if (cl.@MλIsFail()) {
					c.c.@Rollback();
					goto L4;
				}
				c.c.@Sync();
				c.c.@Commit();
				ct = cl;
				// The count taken before the loop lets SetLength trim the list back to the items
				// actually committed.
				ee = (dv == null ? 0 : dv.Count);
				while (true) {
					c.c.@Save();
					SfParser el = this;
					ef = c.c.@CreateFragment();
					@do = el.RoutineCharacteristics(in ef);
					if (@do.@MλIsFail()) {
						c.c.@Rollback();
						break;
					}
					else {
						c.c.@Sync();
						c.c.@Commit();
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic, Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(ref dv, @do);
						ee = (dv == null ? 0 : dv.Count);
					}
				}
				Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(dv, ee);
				c.c.@Save();
				// Clearing bit 1 marks the comment clause as not yet skipped; bit 1 set means the
				// path without a comment has already been tried.
				i &= 4294967293u;
				ed = dx;
				c.c.@Save();
				ef = c.c.@CreateFragment();
				dw = this.CommentClause(in ef);
				if (dw.@MλIsFail()) {
					c.c.@Rollback();
					goto L3;
				}
				c.c.@Sync();
				c.c.@Commit();
				dx = dw;
			L0: ;
				c.c.@Save();
				// Clearing bit 0 marks the execute-as clause as not yet skipped; bit 0 set means
				// the path without it has already been tried.
				i &= 4294967294u;
				ec = dz;
				c.c.@Save();
				ef = c.c.@CreateFragment();
				dy = this.ExecuteAs(in ef);
				if (dy.@MλIsFail()) {
					c.c.@Rollback();
					goto L2;
				}
				c.c.@Sync();
				c.c.@Commit();
				dz = dy;
			L1: ;
				c.c.@Save();
				SfParser ep = this;
				ef = c.c.@CreateFragment();
				ea = ep.RoutineBody(in ef);
				if (ea.@MλIsFail()) {
					c.c.@Rollback();
				}
				else {
					c.c.@Sync();
					c.c.@Commit();
					eb = ea;
					goto L5;
				}
			L2: ;
				// Backtracking for the optional execute-as clause: on the first failure the parse
				// restores to before it, drops any clause read, and retries the body without it. A
				// second failure falls through to try dropping the comment clause.
				if ((i & 1) == 0) {
					i |= 1;
					c.c.@Restore();
					dz = ec;
					goto L1;
				}
				c.c.@Rollback();
			L3: ;
				// Same backtracking for the comment clause: retries from before the comment with
				// none bound, which also clears bit 0 again so execute-as gets a fresh pair of
				// attempts on that path.
				if ((i & 2) == 0) {
					i |= 2;
					c.c.@Restore();
					dx = ed;
					goto L0;
				}
				c.c.@Rollback();
			L4: ;
				c.c.@Reset(l);
				goto L6;
			L5: ;
				c.c.@SyncParent();
				return this.CreateCreateProcedure(r, @as, ch, ct, dv, dx, dz, eb);
			L6: ;
				return (Miberia.AnsiSql.AST.SqlCreateProcedure) default;
		}
		
		/// <summary>
		/// Parses a function definition: start, name and parameter list are required; then optional
		/// COPY GRANTS, optional returns clause, zero or more characteristics, optional comment,
		/// optional execute-as, and the body. Each optional part owns one bit of i (copy grants 8,
		/// returns 4, comment 2, execute-as 1).
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlCreateFunction CreateFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, MλBool isNested)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint i = 0;
			MλInt l = 0;
			
				Miberia.AnsiSql.AST.SqlFunctionDefinitionStart p = null;
				Miberia.AnsiSql.AST.SqlFunctionDefinitionStart r = null;
				Miberia.AnsiSql.AST.SqlName t = null;
				Miberia.AnsiSql.AST.SqlName @as = null;
				Miberia.AnsiSql.AST.SqlParameterList by = null;
				Miberia.AnsiSql.AST.SqlParameterList ch = null;
				Miberia.SnowFlake.Sql.Ast.SfCopyGrants cl = null;
				Miberia.SnowFlake.Sql.Ast.SfCopyGrants ct = null;
				Miberia.AnsiSql.AST.SqlReturnsClause @do = null;
				Miberia.AnsiSql.AST.SqlReturnsClause dv = null;
				Miberia.AnsiSql.AST.ISqlRoutineCharacteristic dw = null;
				System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic> dx = null;
				Miberia.SnowFlake.Sql.Ast.SfCommentClause dy = null;
				Miberia.SnowFlake.Sql.Ast.SfCommentClause dz = null;
				Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause ea = null;
				Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause eb = null;
				Miberia.AnsiSql.AST.SqlRoutineBody ec = null;
				Miberia.AnsiSql.AST.SqlRoutineBody ed = null;
				
				Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause ee = eb;
				Miberia.SnowFlake.Sql.Ast.SfCommentClause ef = dz;
				MλInt eg = 0;
				Miberia.AnsiSql.AST.SqlReturnsClause eh = dv;
				Miberia.SnowFlake.Sql.Ast.SfCopyGrants ei = ct;
				Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> ej = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
				if (!(s.@MλAlloc(ref c))) goto L4;
				l = c.c.RootIndex;
				c.c.@Save();
				SfParser ek = this;
				ej = c.c.@CreateFragment();
				p = ek.FunctionDefinitionStart(in ej);
				if (p.@MλIsFail()) {
					c.c.@Rollback();
					goto L8;
				}
				c.c.@Sync();
				c.c.@Commit();
				r = p;
				c.c.@Save();
				SfParser el = this;
				ej = c.c.@CreateFragment();
				t = el.Name(in ej);
				if (t.@MλIsFail()) {
					c.c.@Rollback();
					goto L8;
				}
				c.c.@Sync();
				c.c.@Commit();
				@as = t;
				c.c.@Save();
				SfParser em = this;
				ej = c.c.@CreateFragment();
				by = em.ParameterList(in ej);
				if (by.@MλIsFail()) {
					c.c.@Rollback();
					goto L8;
				}
				c.c.@Sync();
				c.c.@Commit();
				ch = by;
				c.c.@Save();
				i &= 4294967287u;
				ei = ct;
				c.c.@Save();
				ej = c.c.@CreateFragment();
				cl = this.CopyGrants(in ej);
				if (cl.@MλIsFail()) {
					c.c.@Rollback();
					goto L7;
				}
				c.c.@Sync();
				c.c.@Commit();
				ct = cl;
			L0: ;
				c.c.@Save();
				i &= 4294967291u;
				eh = dv;
				c.c.@Save();
				SfParser eo = this;
				ej = c.c.@CreateFragment();
				@do = eo.ReturnsClause(in ej);
				if (@do.@MλIsFail()) {
					c.c.@Rollback();
					goto L6;
				}
				c.c.@Sync();
				c.c.@Commit();
				dv = @do;
			L1: ;
				eg = (dx == null ? 0 : dx.Count);
				while (true) {
					c.c.@Save();
					SfParser eq = this;
					ej = c.c.@CreateFragment();
					dw = eq.RoutineCharacteristics(in ej);
					if (dw.@MλIsFail()) {
						c.c.@Rollback();
						break;
					}
					else {
						c.c.@Sync();
						c.c.@Commit();
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic, Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(ref dx, dw);
						eg = (dx == null ? 0 : dx.Count);
					}
				}
				Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.ISqlRoutineCharacteristic>(dx, eg);
				c.c.@Save();
				i &= 4294967293u;
				ef = dz;
				c.c.@Save();
				ej = c.c.@CreateFragment();
				dy = this.CommentClause(in ej);
				if (dy.@MλIsFail()) {
					c.c.@Rollback();
					goto L5;
				}
				c.c.@Sync();
				c.c.@Commit();
				dz = dy;
			L2: ;
				c.c.@Save();
				i &= 4294967294u;
				ee = eb;
				c.c.@Save();
				ej = c.c.@CreateFragment();
				ea = this.ExecuteAs(in ej);
				if (ea.@MλIsFail()) {
					c.c.@Rollback();
					goto L4;
				}
				c.c.@Sync();
				c.c.@Commit();
				eb = ea;
			L3: ;
				c.c.@Save();
				SfParser eu = this;
				ej = c.c.@CreateFragment();
				ec = eu.RoutineBody(in ej);
				if (ec.@MλIsFail()) {
					c.c.@Rollback();
				}
				else {
					c.c.@Sync();
					c.c.@Commit();
					ed = ec;
					goto L9;
				}
			L4: ;
				// Optional parts are retried innermost first: when the body fails, execute-as is
				// dropped, then the comment, then returns, then copy grants. Each bit allows
				// exactly one retry without its part, so for example a failing body after COPY
				// GRANTS is retried with ct restored to null before the whole rule fails.
				if ((i & 1) == 0) {
					i |= 1;
					c.c.@Restore();
					eb = ee;
					goto L3;
				}
				c.c.@Rollback();
			L5: ;
				if ((i & 2) == 0) {
					i |= 2;
					c.c.@Restore();
					dz = ef;
					goto L2;
				}
				c.c.@Rollback();
			L6: ;
				// Going back to before the returns clause also re-reads the characteristics list
				// from L1; the list is not cleared, so SetLength trims it to the count taken at
				// L1.
				if ((i & 4) == 0) {
					i |= 4;
					c.c.@Restore();
					dv = eh;
					goto L1;
				}
				c.c.@Rollback();
			L7: ;
				if ((i & 8) == 0) {
					i |= 8;
					c.c.@Restore();
					ct = ei;
					goto L0;
				}
				c.c.@Rollback();
			L8: ;
				c.c.@Reset(l);
				goto L10;
			L9: ;
				c.c.@SyncParent();
				return this.CreateCreateFunction(r, @as, ch, ct, dv, dx, dz, eb, ed);
			L10: ;
				return (Miberia.AnsiSql.AST.SqlCreateFunction) default;
		}
		
		/// <summary>
		/// Parses EXECUTE AS RESTRICTED CALLER first, then EXECUTE AS CALLER or EXECUTE AS OWNER.
		/// The four-token form must be tried first, because the shorter form would otherwise stop
		/// at RESTRICTED and fail.
		/// </summary>
		private Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause ExecuteAs(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint i = 0;
			MλInt l = 0;
			
				Zenletia.Parsers.Coco.Token p = null;
				Zenletia.Parsers.Coco.Token r = null;
				Zenletia.Parsers.Coco.Token t = null;
				Zenletia.Parsers.Coco.Token @as = null;
				if (s.@MλAlloc(ref c)) {
					l = c.c.RootIndex;
					if (c.c.MoveNext()) {
						bool dx;
						if (c.c.Value == null) {
							_ = Miberia.AnsiSql.Parser.Tokens._EXECUTE;
							dx = false;
						}
						else {
							dx = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXECUTE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						}
						
						if (!dx) {
							this.@MλFailed(c.c.Value);
						}
						else {
							this.@MλMatched(c.c.Value);
							p = c.c.@Value;
							if (c.c.MoveNext()) {
								bool eb;
								if (c.c.Value == null) {
									_ = Miberia.AnsiSql.Parser.Tokens._AS;
									eb = false;
								}
								else {
									eb = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
								}
								
								if (!eb) {
									this.@MλFailed(c.c.Value);
								}
								else {
									this.@MλMatched(c.c.Value);
									r = c.c.@Value;
									if (c.c.MoveNext()) {
										bool ef;
										if (c.c.Value == null) {
											_ = Tokens._RESTRICTED;
											ef = false;
										}
										else {
											ef = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._RESTRICTED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
										}
										
										if (!ef) {
											this.@MλFailed(c.c.Value);
										}
										else {
											this.@MλMatched(c.c.Value);
											t = c.c.@Value;
											if (c.c.MoveNext()) {
												bool ej;
												if (c.c.Value == null) {
													_ = Tokens._CALLER;
													ej = false;
												}
												else {
													ej = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CALLER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
												}
												
												if (!ej) {
													this.@MλFailed(c.c.Value);
												}
												else {
													this.@MλMatched(c.c.Value);
													@as = c.c.@Value;
													goto L0;
												}
											}
										}
									}
								}
							}
						}
					}
				}
				c.c.@Reset(l);
				goto L1;
			L0: ;
				c.c.@SyncParent();
				// Four matched tokens produce the restricted-caller node; the three-token forms
				// use CreateExecuteAs.
				return this.CreateExecuteAsRestrictedCaller(p, r, t, @as);
			L1: ;
				Zenletia.Parsers.Coco.Token ch = null;
				Zenletia.Parsers.Coco.Token cl = null;
				Zenletia.Parsers.Coco.Token ct = null;
				if (!(s.@MλAlloc(ref c))) goto L5;
				l = c.c.RootIndex;
				if (!(c.c.MoveNext())) goto L4;
				bool en;
				if (c.c.Value == null) {
					_ = Miberia.AnsiSql.Parser.Tokens._EXECUTE;
					en = false;
				}
				else {
					en = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXECUTE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				}
				
				if (!en) {
					this.@MλFailed(c.c.Value);
					goto L4;
				}
				this.@MλMatched(c.c.Value);
				ch = c.c.@Value;
				if (!(c.c.MoveNext())) goto L4;
				bool er;
				if (c.c.Value == null) {
					_ = Miberia.AnsiSql.Parser.Tokens._AS;
					er = false;
				}
				else {
					er = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				}
				
				if (!er) {
					this.@MλFailed(c.c.Value);
					goto L4;
				}
				this.@MλMatched(c.c.Value);
				cl = c.c.@Value;
				if (!(c.c.MoveNext())) goto L4;
				// The save point lets the OWNER alternative test the same token after CALLER
				// fails, without consuming another token.
				c.c.@Save();
				i &= 4294967294u;
				bool ev;
				if (c.c.Value == null) {
					_ = Tokens._CALLER;
					ev = false;
				}
				else {
					ev = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CALLER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				}
				
				if (!ev) {
					this.@MλFailed(c.c.Value);
					goto L3;
				}
				this.@MλMatched(c.c.Value);
			// Both CALLER and OWNER join here, so ct holds whichever keyword token matched.
			L2: ;
				ct = c.c.@Value;
				goto L6;
			L3: ;
				// Bit 0 makes OWNER a single fallback: once it too has failed, the cursor rolls
				// back and the whole rule returns the default (null) clause.
				if ((i & 1) == 0) {
					i |= 1;
					bool ez;
					if (c.c.Value == null) {
						_ = Miberia.AnsiSql.Parser.Tokens._OWNER;
						ez = false;
					}
					else {
						ez = c.c.Value.@MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._OWNER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					
					if (ez) {
						this.@MλMatched(c.c.Value);
						goto L2;
					}
					this.@MλFailed(c.c.Value);
				}
				c.c.@Rollback();
			L4: ;
				c.c.@Reset(l);
				goto L7;
			L5: ;
				c.c.@Restore();
				goto L3;
			L6: ;
				c.c.@SyncParent();
				return this.CreateExecuteAs(ch, cl, ct);
			L7: ;
				return (Miberia.SnowFlake.Sql.Ast.SfExecuteAsClause) default;
		}
	}
}
#pragma warning restore 162
