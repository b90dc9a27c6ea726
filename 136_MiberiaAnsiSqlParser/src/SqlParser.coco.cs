namespace Miberia.AnsiSql.Parser 
{
	using Zenletia.Parsers.Coco;
	using Zenletia.Common.Tools.Parser;
	using Miberia.AnsiSql.AST;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
	
    
    public partial class SqlParser : BaseParser<SqlSource> ,
		ISqlParser 
	{
		/// <summary>
		/// Reads OVERLAY ( expr PLACING expr FROM expr [FOR-argument] [USING-clause] ). Returns
		/// null when the input does not match, with the cursor reset to where it started. The two
		/// optional clauses are tried with backtracking, so up to four shapes are attempted in this
		/// order: both clauses, FOR only, USING only, neither.
		/// </summary>
		protected virtual SqlOverlayFunction OverlayFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			// Bit 2 marks that the FOR post-argument has already been skipped, and bit 1 marks the
			// same for the USING clause. A set bit means the "without this clause" path has been
			// taken, so a later failure must not retry it.
			uint skippedOptions = 0;
			int ri = 0;
			// Each required token and sub-expression gets its own slot. Only the slots passed to
			// CreateOverlayFunction reach the tree: the keyword tokens, the three expressions,
			// both optionals and the closing parenthesis.
			Token varMember1 = null;Token varMember2 = null;SqlExpr varMember3 = null;SqlExpr varMember4 = null;Token varMember6 = null;SqlExpr varMember7 = null;SqlExpr varMember8 = null;Token varMember9 = null;SqlExpr varMember10 = null;SqlExpr varMember11 = null;ISqlPostArgument varMember12 = null;SqlForExprPostArgument varOptional13 = null;SqlOverlayUsingExpression varDeclaration16 = null;SqlOverlayUsingExpression varOptional17 = null;Token varMember19 = null;
			// The current optional values are snapshotted here so a skip can restore them.
			// Otherwise a clause parsed on a failed path would leak into the node.
			SqlOverlayUsingExpression varDeclarable16 = varDeclaration16;

            SqlForExprPostArgument varDeclarable13 = varOptional13;


			// Nothing was consumed when allocation fails, so there is nothing to reset.
			if (!s.MλAlloc(ref c)) goto _q_8_;
			ri = c.RootIndex;
			// to start a matching for an one token terminal write the code for it here
			if (!c.MoveNext()) goto _q_5;
			if (!c.Value.MλMatch(Tokens._OVERLAY,this))
			{
				MλFailed(c.Value);
				goto _q_5;
			}
			MλMatched(c.Value);
			varMember1 = c.Value;
			if (!c.MoveNext()) goto _q_5;
			if (!c.Value.MλMatch(Tokens._LPAR,this))
			{
				MλFailed(c.Value);
				goto _q_5;
			}
			MλMatched(c.Value);
			varMember2 = c.Value;
			// save backtrack state
			c.Save();
			{
				var __c = c.CreateFragment();
				varMember3 = Expression(__c);
			}
			// Rollback discards the save made just above, so the cursor returns to the position
			// before the expression.
			if (varMember3.MλIsFail()) { c.Rollback(); goto _q_5; }
			c.Sync();
			c.Commit();
			// sets last seen value in out variable
			varMember4 = varMember3;
			if (!c.MoveNext()) goto _q_5;
			if (!c.Value.MλMatch(Tokens._PLACING,this))
			{
				MλFailed(c.Value);
				goto _q_5;
			}
			MλMatched(c.Value);
			varMember6 = c.Value;
			// save backtrack state
			c.Save();
			{
				var __c = c.CreateFragment();
				varMember7 = Expression(__c);
			}
			if (varMember7.MλIsFail()) { c.Rollback(); goto _q_5; }
			c.Sync();
			c.Commit();
			// sets last seen value in out variable
			varMember8 = varMember7;
			if (!c.MoveNext()) goto _q_5;
			if (!c.Value.MλMatch(Tokens._FROM_,this))
			{
				MλFailed(c.Value);
				goto _q_5;
			}
			MλMatched(c.Value);
			varMember9 = c.Value;
			// save backtrack state
			c.Save();
			{
				var __c = c.CreateFragment();
				varMember10 = Expression(__c);
			}
			if (varMember10.MλIsFail()) { c.Rollback(); goto _q_5; }
			c.Sync();
			c.Commit();
			// sets last seen value in out variable
			varMember11 = varMember10;
			// save backtrack state
			c.Save();
			// Clearing bit 2 means the skip alternative for FOR is still open at this point.
			skippedOptions &= ~2u;
			// save last state
			varDeclarable13 = varOptional13;
			// save backtrack state
			c.Save();
			{
				var __c = c.CreateFragment();
				varMember12 = PostArgument(__c);
			}
			if (varMember12.MλIsFail()) { c.Rollback(); goto _q_3_; } 
			c.Sync();
			c.Commit();
			// PostArgument can yield other post-argument kinds. Only a SqlForExprPostArgument is
			// accepted here, and any other result is handled as a failure of the FOR branch.
			varOptional13 = varMember12 as SqlForExprPostArgument; if (varOptional13 == null) goto _q_3_;
			// Re-entered from _q_3_ after FOR is skipped. Bit 1 is cleared again so that USING
			// gets a fresh try on this second pass.
			_q_0_: ;
			// save backtrack state
			c.Save();
			skippedOptions &= ~1u;
			// save last state
			varDeclarable16 = varOptional17;
			// save backtrack state
			c.Save();
			{
				var __c = c.CreateFragment();
				varDeclaration16 = OverlayUsingExpression(__c);
			}
			// A failed USING clause jumps straight to the skip handling instead of failing the
			// whole call.
			if (varDeclaration16.MλIsFail()) { c.Rollback(); goto _q_2_; } 
			c.Sync();
			c.Commit();
			varOptional17 = varDeclaration16;
			// Re-entered with USING skipped. The closing parenthesis must follow directly here.
			_q_1_: ;
			// Running out of tokens, or finding any token other than ')', both fall through to
			// _q_2_ to try the next alternative.
			if (c.MoveNext())
			{ 
				if (!c.Value.MλMatch(Tokens._RPAR,this))
				{
					MλFailed(c.Value);
				}
				else
				{ 
					MλMatched(c.Value);
					varMember19 = c.Value;
					goto _BLOCK0;
				}
			}
			// This is reached both when USING fails and when ')' fails. The first time, it retries
			// without USING. Once bit 1 is set it drops the USING save point and moves on to
			// reconsider the FOR argument.
			_q_2_: ;
			if ((skippedOptions & 1u) == 0u)
			{
				skippedOptions |= 1u;
				// backtrack to last state
				c.Restore();
				// recover last saved state
				varOptional17 = varDeclarable16;
				goto _q_1_;
			}
			// Pops the outer USING save so that the FOR save point becomes current again before
			// _q_3_ restores it.
			c.Rollback();
			_q_3_: ;
			// FOR is skipped only once. After that, every alternative has been tried and the call
			// fails as a whole.
			if ((skippedOptions & 2u) == 0u)
			{
				skippedOptions |= 2u;
				// backtrack to last state
				c.Restore();
				// recover last saved state
				varOptional13 = varDeclarable13;
				goto _q_0_;
			}
			// Pops the outer FOR save point before the final reset.
			c.Rollback();
			_q_5: ;
			// fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_8_;
			_BLOCK0: // Main subhandler for CreateOverlayFunction	
			c.SyncParent(); // Synchronize cursor to cached path
			return CreateOverlayFunction(varMember1, varMember2, varMember4, varMember6, varMember8, varMember9, varMember11, varOptional13, varOptional17, varMember19);
			_q_8_: ; // error marker
			return null;
		}
		/// <summary>
		/// Reads USING followed by a length unit. The unit must come back as a SqlLengthUnit; any
		/// other SqlLengthUnitBase result is handled as a mismatch. Returns null on failure, with
		/// the position reset.
		/// </summary>
		protected virtual SqlOverlayUsingExpression OverlayUsingExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int ri = 0;
			Token varMember1 = null;SqlLengthUnitBase varMember2 = null;SqlLengthUnit varMember4 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// to start a matching for an one token terminal write the code for it here
				if (c.MoveNext())
				{ 
					if (!c.Value.MλMatch(Tokens._USING,this))
					{
						MλFailed(c.Value);
					}
					else
					{ 
						MλMatched(c.Value);
						varMember1 = c.Value;
						// save backtrack state
						c.Save();
						{
							var __c = c.CreateFragment();
							varMember2 = LengthUnit(__c);
						}
						if (varMember2.MλIsFail()) { c.Rollback(); goto _q_11; }
						c.Sync();
						c.Commit();
						// A non-SqlLengthUnit result has already been committed at this point, but
						// the reset at _q_11 still rewinds the cursor to the entry position.
						SqlLengthUnit varOptional3 = varMember2 as SqlLengthUnit; if (varOptional3 == null) goto _q_11;
						varMember4 = varOptional3;
						goto _BLOCK1;
					}
				}
			}
			_q_11: ;
			// fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_12_;
			_BLOCK1: // Main subhandler for CreateOverlayUsingExpression	
			c.SyncParent(); // Synchronize cursor to cached path
			return CreateOverlayUsingExpression(varMember1, varMember4);
			_q_12_: ; // error marker
			return null;
		}
		/// <summary>
		/// Tries each primary form in a fixed order, and the first one that succeeds is returned.
		/// Later forms are never tried once an earlier form matches, so moving an entry changes
		/// which node is built for input that more than one form accepts. For example, NLiteralExpr
		/// runs before LiteralExpression, and OverlayFunction runs before QualifiedNameExpr.
		/// Returns null when no form matches.
		/// </summary>
		protected virtual SqlExpr ValueExpressionPrimary(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int ri = 0;
			SqlDynamicSqlVarRefExpr varMember1 = null;SqlDynamicSqlVarRefExpr varDeclaration3 = null;
			// Every alternative re-allocates its cursor from the same fragment s, after the
			// previous failure reset to its root index. So each form starts at the same input
			// position.
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember1 = DynamicSqlVarRefExpr(__c);
				}
				if (varMember1.MλIsFail()) { c.Rollback(); goto _q_13; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration3 = varMember1;
				goto _BLOCK2;
			}
			// The failure of one alternative is not fatal to the method. After the reset, control
			// moves on to the next form.
			_q_13: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_13_;
			_BLOCK2: // Main subhandler for DynamicSqlVarRefExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration3;
			_q_13_: ;
			SqlNLiteralExpr varMember4 = null;SqlNLiteralExpr varDeclaration6 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember4 = NLiteralExpr(__c);
				}
				if (varMember4.MλIsFail()) { c.Rollback(); goto _q_14; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration6 = varMember4;
				goto _BLOCK3;
			}
			_q_14: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_14_;
			_BLOCK3: // Main subhandler for NLiteralExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration6;
			_q_14_: ;
			SqlExpr varMember7 = null;SqlExpr varDeclaration9 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember7 = DynamicParameterSpecification(__c);
				}
				if (varMember7.MλIsFail()) { c.Rollback(); goto _q_15; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration9 = varMember7;
				goto _BLOCK4;
			}
			_q_15: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_15_;
			_BLOCK4: // Main subhandler for DynamicParameterSpecification	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration9;
			_q_15_: ;
			SqlExpr varMember10 = null;SqlExpr varDeclaration12 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember10 = CastSpecification(__c);
				}
				if (varMember10.MλIsFail()) { c.Rollback(); goto _q_16; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration12 = varMember10;
				goto _BLOCK5;
			}
			_q_16: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_16_;
			_BLOCK5: // Main subhandler for CastSpecification	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration12;
			_q_16_: ;
			SqlSubQuery varMember13 = null;SqlSubQuery varDeclaration15 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember13 = SubQuery(__c);
				}
				if (varMember13.MλIsFail()) { c.Rollback(); goto _q_17; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration15 = varMember13;
				goto _BLOCK6;
			}
			_q_17: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_17_;
			_BLOCK6: // Main subhandler for SubQuery	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration15;
			_q_17_: ;
			SqlExpr varMember16 = null;SqlExpr varDeclaration18 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember16 = ParenthesizedValueExpression(__c);
				}
				if (varMember16.MλIsFail()) { c.Rollback(); goto _q_18; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration18 = varMember16;
				goto _BLOCK7;
			}
			_q_18: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_18_;
			_BLOCK7: // Main subhandler for ParenthesizedValueExpression	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration18;
			_q_18_: ;
			SqlExpr varMember19 = null;SqlExpr varDeclaration21 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember19 = CaseExpression(__c);
				}
				if (varMember19.MλIsFail()) { c.Rollback(); goto _q_19; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration21 = varMember19;
				goto _BLOCK8;
			}
			_q_19: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_19_;
			_BLOCK8: // Main subhandler for CaseExpression	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration21;
			_q_19_: ;
			SqlExpr varMember22 = null;SqlExpr varDeclaration24 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember22 = CurrentOf(__c);
				}
				if (varMember22.MλIsFail()) { c.Rollback(); goto _q_20; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration24 = varMember22;
				goto _BLOCK9;
			}
			_q_20: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_20_;
			_BLOCK9: // Main subhandler for CurrentOf	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration24;
			_q_20_: ;
			SqlExpr varMember25 = null;SqlExpr varDeclaration27 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember25 = NewExpression(__c);
				}
				if (varMember25.MλIsFail()) { c.Rollback(); goto _q_21; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration27 = varMember25;
				goto _BLOCK10;
			}
			_q_21: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_21_;
			_BLOCK10: // Main subhandler for NewExpression	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration27;
			_q_21_: ;
			SqlExpr varMember28 = null;SqlExpr varDeclaration30 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember28 = NextValueForExpr(__c);
				}
				if (varMember28.MλIsFail()) { c.Rollback(); goto _q_22; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration30 = varMember28;
				goto _BLOCK11;
			}
			_q_22: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_22_;
			_BLOCK11: // Main subhandler for NextValueForExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration30;
			_q_22_: ;
			SqlExistsPredicate varMember31 = null;SqlExistsPredicate varDeclaration34 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember31 = ExistsPredicate(__c);
				}
				if (varMember31.MλIsFail()) { c.Rollback(); goto _q_23; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration34 = varMember31;
				goto _BLOCK12;
			}
			_q_23: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_23_;
			_BLOCK12: // Main subhandler for ExistsPredicate	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration34;
			_q_23_: ;
			SqlUniquePredicate varMember35 = null;SqlUniquePredicate varDeclaration38 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember35 = UniquePredicate(__c);
				}
				if (varMember35.MλIsFail()) { c.Rollback(); goto _q_24; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration38 = varMember35;
				goto _BLOCK13;
			}
			_q_24: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_24_;
			_BLOCK13: // Main subhandler for UniquePredicate	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration38;
			_q_24_: ;
			SqlTrimFunction varMember39 = null;SqlTrimFunction varDeclaration41 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember39 = TrimFunction(__c);
				}
				if (varMember39.MλIsFail()) { c.Rollback(); goto _q_25; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration41 = varMember39;
				goto _BLOCK14;
			}
			_q_25: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_25_;
			_BLOCK14: // Main subhandler for TrimFunction	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration41;
			_q_25_: ;
			SqlExpr varMember42 = null;SqlExpr varDeclaration44 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember42 = LiteralExpression(__c);
				}
				if (varMember42.MλIsFail()) { c.Rollback(); goto _q_26; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration44 = varMember42;
				goto _BLOCK15;
			}
			_q_26: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_26_;
			_BLOCK15: // Main subhandler for LiteralExpression	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration44;
			_q_26_: ;
			SqlExpr varMember45 = null;SqlExpr varDeclaration47 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember45 = ExprByQuery(__c);
				}
				if (varMember45.MλIsFail()) { c.Rollback(); goto _q_27; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration47 = varMember45;
				goto _BLOCK16;
			}
			_q_27: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_27_;
			_BLOCK16: // Main subhandler for ExprByQuery	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration47;
			_q_27_: ;
			SqlExpr varMember48 = null;SqlExpr varDeclaration50 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember48 = CollectionExpression(__c);
				}
				if (varMember48.MλIsFail()) { c.Rollback(); goto _q_28; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration50 = varMember48;
				goto _BLOCK17;
			}
			_q_28: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_28_;
			_BLOCK17: // Main subhandler for CollectionExpression	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration50;
			_q_28_: ;
			SqlXmlTableFunction varMember51 = null;SqlXmlTableFunction varDeclaration53 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember51 = XmlTableFunction(__c);
				}
				if (varMember51.MλIsFail()) { c.Rollback(); goto _q_29; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration53 = varMember51;
				goto _BLOCK18;
			}
			_q_29: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_29_;
			_BLOCK18: // Main subhandler for XmlTableFunction	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration53;
			_q_29_: ;
			SqlExpr varMember54 = null;SqlExpr varDeclaration56 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember54 = XmlQuery(__c);
				}
				if (varMember54.MλIsFail()) { c.Rollback(); goto _q_30; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration56 = varMember54;
				goto _BLOCK19;
			}
			_q_30: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_30_;
			_BLOCK19: // Main subhandler for XmlQuery	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration56;
			_q_30_: ;
			SqlOverlayFunction varMember57 = null;SqlOverlayFunction varDeclaration59 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember57 = OverlayFunction(__c);
				}
				if (varMember57.MλIsFail()) { c.Rollback(); goto _q_31; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration59 = varMember57;
				goto _BLOCK20;
			}
			_q_31: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_31_;
			_BLOCK20: // Main subhandler for OverlayFunction	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration59;
			_q_31_: ;
			SqlHostParameterName varMember60 = null;SqlHostParameterName varDeclaration62 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember60 = HostParameterName(__c);
				}
				if (varMember60.MλIsFail()) { c.Rollback(); goto _q_32; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration62 = varMember60;
				goto _BLOCK21;
			}
			_q_32: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_32_;
			_BLOCK21: // Main subhandler for HostParameterName	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration62;
			_q_32_: ;
			SqlExpr varMember63 = null;SqlExpr varDeclaration65 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember63 = QualifiedNameExpr(__c);
				}
				if (varMember63.MλIsFail()) { c.Rollback(); goto _q_33; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration65 = varMember63;
				goto _BLOCK22;
			}
			_q_33: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_33_;
			_BLOCK22: // Main subhandler for QualifiedNameExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration65;
			_q_33_: ;
			SqlExpr varMember66 = null;SqlExpr varDeclaration68 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember66 = DefaultKeywordExpr(__c);
				}
				if (varMember66.MλIsFail()) { c.Rollback(); goto _q_34; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration68 = varMember66;
				goto _BLOCK23;
			}
			_q_34: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_34_;
			_BLOCK23: // Main subhandler for DefaultKeywordExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration68;
			_q_34_: ;
			SqlIntervalExpr varMember69 = null;SqlIntervalExpr varDeclaration71 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// save backtrack state
				c.Save();
				{
					var __c = c.CreateFragment();
					varMember69 = IntervalExpr(__c);
				}
				if (varMember69.MλIsFail()) { c.Rollback(); goto _q_35; }
				c.Sync();
				c.Commit();
				// sets last seen value in out variable
				varDeclaration71 = varMember69;
				goto _BLOCK24;
			}
			_q_35: ; // fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_35_;
			_BLOCK24: // Main subhandler for IntervalExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return varDeclaration71;
			_q_35_: ;
			// Null here means that all the forms failed and the input position is unchanged.
			return null;
		}
		/// <summary>
		/// Matches a single national-character string token and wraps it in a SqlNLiteralExpr.
		/// Returns null, with the position reset, when the next token is missing or of another
		/// kind.
		/// </summary>
		protected virtual SqlNLiteralExpr NLiteralExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int ri = 0;
			Token varMember1 = null;
			if (s.MλAlloc(ref c))
			{ 
				ri = c.RootIndex;
				// to start a matching for an one token terminal write the code for it here
				if (c.MoveNext())
				{ 
					if (!c.Value.MλMatch(Tokens._NSTRING,this))
					{
						MλFailed(c.Value);
					}
					else
					{ 
						MλMatched(c.Value);
						varMember1 = c.Value;
						goto _BLOCK25;
					}
				}
			}
			// fatal parsing error, restore original parser position
			c.Reset(ri);
			goto _q_37_;
			_BLOCK25: // Main subhandler for CreateNLiteralExpr	
			c.SyncParent(); // Synchronize cursor to cached path
			return CreateNLiteralExpr(varMember1);
			_q_37_: ; // error marker
			return null;
		}
	} // CLASS
} // NAMESPACE
