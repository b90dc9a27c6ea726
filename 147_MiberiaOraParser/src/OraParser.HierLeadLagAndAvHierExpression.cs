/*
 * Recognizes several Oracle expression forms on top of the ANSI SQL parser: HIER_LEAD/HIER_LAG
 * calls, QUALIFY data references and the six HIER_* hierarchy attribute functions. Each rule takes
 * a token fragment, allocates a cursor and matches tokens in sequence. It calls sub-rules on child
 * fragments, folds a sub-rule's success back with Sync and Commit, and undoes its failure with
 * Rollback. On a required mismatch a rule resets the cursor to the root index it recorded on entry
 * and returns null; on success it calls SyncParent and builds its node through an overridable
 * Create method. HierLeadLagExpression calls HierLeadLagClause, which may call
 * WithInLevelParentAcross, and QdrExpression calls Qualifier.
 */
namespace Miberia.Ora.Parser {
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Matcher;

	/**
	* Ora grammar extensions. 
	* 
	* - Hierarchical LEAD/LAG
	* https://docs.oracle.com/en/database/oracle/oracle-database/23/sqlrf/analytic-functions.html#GUID-80503253-134B-40EA-9CB7-08D9EB0C706D
	* - AV HIERARCHY expressions
	* - QDRFunction Qualified Data Reference
	* - Within level parent across ancestors
	*/
    public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser { 

		/// <summary>
		/// Parses a HIER_LEAD or HIER_LAG keyword followed by a parenthesized HierLeadLagClause,
		/// and returns null if any part is missing.
		/// </summary>
		protected  virtual Miberia.Ora.Sql.Ast.OraHierLeadLagExpression HierLeadLagExpression(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;

			var committed_5 = -1;
			Token keywordToken = null;
			Token lparToken = null;
			Miberia.Ora.Sql.Ast.OraHierLeadLagClause leadClause_16 = null;
			Token rparToken = null;
			var keywords = new[] { Tokens._HIER_LEAD, Tokens._HIER_LAG };
			
			// Without a cursor there is nothing to match, so the rule fails before it records any
			// position.
			if(!s.MλAlloc(out c)) return null;
			    
			// Every failure path resets to this index, so a failed rule leaves the caller's
			// position where it was.
			committed_5 = c.RootIndex;
			
			if (!c.MoveNext()) {
				c.Reset(committed_5);
				return null;
			}
			// One save covers the whole keyword loop, and each failed alternative goes back to it
			// through Restore before the next keyword is tried.
			c.Save(); 
			for (var alternative = 0; alternative < keywords.Length; alternative++) {
				// A mismatch here needs no Restore because the cursor has not moved, and MλFailed
				// still records the attempt. For "HIER_LAG (...)", keywords[0] fails at this test
				// and keywords[1] then matches.
				if (!(c.Value?.MλMatch(keywords[alternative], this) == true)) {
					this.MλFailed(c.Value);
					continue;
				}
				this.MλMatched(c.Value);
				keywordToken = c.Value;
				// The do/while(false) block lets any failed step break out to the Restore below
				// instead of returning, so the remaining keywords are still tried.
				do {
					if (!c.MoveNext()) break;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) == true)) {
						this.MλFailed(c.Value);
						break;
					}
					this.MλMatched(c.Value);
					lparToken = c.Value;
					c.Save(); 
					// The clause is parsed on a child fragment that starts at the current
					// position. Its success is merged back by Sync and Commit, and its failure is
					// undone by Rollback.
					var clauseResult = this.HierLeadLagClause(c.CreateFragment());
					if (clauseResult.MλIsFail()) { 
						c.Rollback(); 
						break; 
					} 
					c.Sync(); 
					c.Commit(); 
					
					leadClause_16 = clauseResult;
					if (!c.MoveNext()) break;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) == true)) {
						this.MλFailed(c.Value);
						break;
					}
					this.MλMatched(c.Value);
					rparToken = c.Value;
					// Only the complete sequence keyword ( clause ) reaches this point, so all
					// four arguments have been set.
					c.SyncParent(); 
					return CreateHierLeadLagExpression(keywordToken, lparToken, leadClause_16, rparToken);
				} while (false);
				c.Restore();
			}
			// Reached after every keyword has failed, so the cursor is rolled back and reset to
			// its entry index before null is returned.
			c.Rollback();
			c.Reset(committed_5);
			return null;
		}

		/// <summary>
		/// Parses MemberExpression OFFSET Expression with an optional WITHIN clause after it. The
		/// member, OFFSET and expression are required, and a missing one resets the cursor and
		/// returns null.
		/// </summary>
		protected  virtual Miberia.Ora.Sql.Ast.OraHierLeadLagClause HierLeadLagClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;

			var committed_19 = -1;
			Miberia.Ora.Sql.Ast.OraMemberExpression member_20 = null;
			Token offsetToken = null;
			Miberia.AnsiSql.AST.SqlExpr expr_65 = null;
			Miberia.Ora.Sql.Ast.OraWithInLevelParentAcross clause_113 = null;
			
			if(!s.MλAlloc(out c)) return null;
			    
			committed_19 = c.RootIndex;
			
			c.Save(); 
			var memberResult = this.MemberExpression(c.CreateFragment());
			if (memberResult.MλIsFail()) { 
				c.Rollback(); 
				c.Reset(committed_19);
				return null; 
			} 
			c.Sync(); 
			c.Commit(); 
			
			member_20 = memberResult;
			// The member must be followed by at least one more token, and that token must be
			// OFFSET.
			if (!c.MoveNext()) {
				c.Reset(committed_19);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._OFFSET, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_19);
				return null;
			}
			this.MλMatched(c.Value);
			offsetToken = c.Value;
			// The offset is a full Expression, so "m OFFSET n + 1" takes "n + 1" as one expression
			// node.
			c.Save(); 
			var exprResult = this.Expression(c.CreateFragment());
			if (exprResult.MλIsFail()) { 
				c.Rollback(); 
				c.Reset(committed_19);
				return null; 
			} 
			c.Sync(); 
			c.Commit(); 
			
			expr_65 = exprResult;
			// Two saves come before the optional clause. On failure, Rollback and Restore together
			// undo the attempt, and the rule still succeeds without it.
			c.Save(); 
			c.Save(); 
			var clauseResult = this.WithInLevelParentAcross(c.CreateFragment());
			if (clauseResult.MλIsFail()) { 
				c.Rollback(); 
				c.Restore();
			} 
			else { 
				c.Sync(); 
				c.Commit(); 
				
				// Stays null when no WITHIN clause follows. For example, "m OFFSET 1" yields a
				// clause whose fourth argument is null.
				clause_113 = clauseResult; 
			} 
			
			c.SyncParent(); 
			return CreateHierLeadLagClause(member_20, offsetToken, expr_65, clause_113);
		}

		/// <summary>
		/// Parses WITHIN followed by an optional LevelParentKeyword and then an optional
		/// AcrossAncestor, in that order.
		/// </summary>
		protected  virtual Miberia.Ora.Sql.Ast.OraWithInLevelParentAcross WithInLevelParentAcross(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;

			var committed_30 = -1;
			Token withinToken = null;
			Miberia.Ora.Sql.Ast.OraLevelParentKeyword keyword_35 = null;
			Slice<Token> _portion_36 = default;
			Miberia.Ora.Sql.Ast.OraAcrossAncestor ancestor_37 = null;
			
			if(!s.MλAlloc(out c)) return null;
			    
			committed_30 = c.RootIndex;
			
			if (!c.MoveNext()) {
				c.Reset(committed_30);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITHIN, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_30);
				return null;
			}
			this.MλMatched(c.Value);
			withinToken = c.Value;
			// Uses the same optional pattern as HierLeadLagClause. A failed attempt is rolled back
			// and restored, so AcrossAncestor is tried from the same place.
			c.Save(); 
			c.Save(); 
			var keywordResult = this.LevelParentKeyword(c.CreateFragment());
			if (keywordResult.MλIsFail()) { 
				c.Rollback(); 
				c.Restore();
			} 
			else {
				c.Sync(); 
				c.Commit(); 
				
				keyword_35 = keywordResult;
			}
			var committed_24 = c.RootIndex + 1;
			c.Save(); 
			c.Save(); 
			var ancestorResult = this.AcrossAncestor(c.CreateFragment());
			if (ancestorResult.MλIsFail()) { 
				c.Rollback(); 
				c.Restore();
			} 
			else {
				c.Sync(); 
				c.Commit(); 
				
				ancestor_37 = ancestorResult;
			}
			c.CreateSlice(committed_24, ref _portion_36 );
			// Each part is optional on its own, but at least one must be present. WITHIN alone
			// undoes both attempts, resets to the entry index and returns null.
			if (keyword_35 == null && ancestor_37 == null) { 
				c.Rollback(); 
				c.Rollback(); 
				c.Reset(committed_30);
				return null;
			} 
			c.SyncParent(); 
			return CreateWithInLevelParentAcross(withinToken, keyword_35, ancestor_37);
		}

		/// <summary>
		/// Parses QUALIFY ( Expression , Qualifier ). Every part is required, and each failed step
		/// resets to the entry index and returns null.
		/// </summary>
		protected  virtual Miberia.Ora.Sql.Ast.OraQdrExpression QdrExpression(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;

			var committed_59 = -1;
			Token start_token_60 = null;
			Token lpar_token_60 = null;
			Miberia.AnsiSql.AST.SqlExpr expr_74 = null;
			Token commaToken = null;
			Miberia.Ora.Sql.Ast.OraQualifier qualifier_102 = null;
			Token rpar_token_136 = null;
			
			if(!s.MλAlloc(out c)) return null;
			    
			committed_59 = c.RootIndex;
			
			if (!c.MoveNext()) {
				c.Reset(committed_59);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUALIFY, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_59);
				return null;
			}
			this.MλMatched(c.Value);
			start_token_60 = c.Value;
			if (!c.MoveNext()) {
				c.Reset(committed_59);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_59);
				return null;
			}
			this.MλMatched(c.Value);
			lpar_token_60 = c.Value;
			// The inner expression ends where the Expression rule stops, and the next token must
			// then be the separating comma.
			c.Save(); 
			var exprResult = this.Expression(c.CreateFragment());
			if (exprResult.MλIsFail()) { 
				c.Rollback(); 
				c.Reset(committed_59);
				return null; 
			} 
			c.Sync(); 
			c.Commit(); 
			
			expr_74 = exprResult;
			if (!c.MoveNext()) {
				c.Reset(committed_59);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_59);
				return null;
			}
			this.MλMatched(c.Value);
			commaToken = c.Value;
			// The part after the comma must be a Qualifier of the form name = member. For example,
			// "QUALIFY(sales, year = y2020)" passes "year = y2020" here.
			c.Save(); 
			var qualifierResult = this.Qualifier(c.CreateFragment());
			if (qualifierResult.MλIsFail()) { 
				c.Rollback(); 
				c.Reset(committed_59);
				return null; 
			} 
			c.Sync(); 
			c.Commit(); 
			
			qualifier_102 = qualifierResult;
			if (!c.MoveNext()) {
				c.Reset(committed_59);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_59);
				return null;
			}
			this.MλMatched(c.Value);
			rpar_token_136 = c.Value;
			// All six matched parts, punctuation tokens included, are passed to
			// CreateQdrExpression.
			c.SyncParent(); 
			return CreateQdrExpression(start_token_60, lpar_token_60, expr_74, commaToken, qualifier_102, rpar_token_136);
		}

		/// <summary>
		/// Parses the qualifier inside QUALIFY as Name = MemberExpression, and fails with null if
		/// any of the three parts is missing.
		/// </summary>
		protected  virtual Miberia.Ora.Sql.Ast.OraQualifier Qualifier(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;

			var committed_103 = -1;
			Miberia.AnsiSql.AST.SqlName qdrId_104 = null;
			Token eqToken = null;
			Miberia.Ora.Sql.Ast.OraMemberExpression member_132 = null;
			
			if(!s.MλAlloc(out c)) return null;
			    
			committed_103 = c.RootIndex;
			
			c.Save(); 
			var nameResult = this.Name(c.CreateFragment());
			if (nameResult.MλIsFail()) { 
				c.Rollback(); 
				c.Reset(committed_103);
				return null; 
			} 
			c.Sync(); 
			c.Commit(); 
			
			qdrId_104 = nameResult;
			if (!c.MoveNext()) {
				c.Reset(committed_103);
				return null;
			}
			if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) == true)) {
				this.MλFailed(c.Value);
				c.Reset(committed_103);
				return null;
			}
			this.MλMatched(c.Value);
			eqToken = c.Value;
			c.Save(); 
			var memberResult = this.MemberExpression(c.CreateFragment());
			if (memberResult.MλIsFail()) { 
				c.Rollback(); 
				c.Reset(committed_103);
				return null; 
			} 
			c.Sync(); 
			c.Commit(); 
			
			member_132 = memberResult;
			// Reached only when name, equals sign and member have all matched, so no argument to
			// CreateQualifier is null.
			c.SyncParent(); 
			return CreateQualifier(qdrId_104, eqToken, member_132);
		}

		/// <summary>
		/// Parses one of six HIER_* keywords followed by ( MemberExpression WITHIN HIERARCHY Name
		/// ), using the same alternative loop as HierLeadLagExpression.
		/// </summary>
		protected  virtual Miberia.Ora.Sql.Ast.OraAvHierExpression AvHierExpression(in Fragment<Token> s)
		{
			CursorForFragment<Token> c;

			var committed_168 = -1;
			Token pattern_169 = null;
			Token lparToken = null;
			Miberia.Ora.Sql.Ast.OraMemberExpression member_171 = null;
			Token withinToken = null;
			Token hierarchyToken = null;
			Miberia.AnsiSql.AST.SqlName dimension_185 = null;
			Token rparToken = null;
			// The keywords are tried in array order. If a keyword matches but its body fails, the
			// loop restores the cursor and tests the remaining keywords against the same token.
			var keywords = new[] {
				Tokens._HIER_CAPTION,
				Tokens._HIER_DEPTH,
				Tokens._HIER_DESCRIPTION,
				Tokens._HIER_LEVEL,
				Tokens._HIER_MEMBER_NAME,
				Tokens._HIER_MEMBER_UNIQUE_NAME
			};
			
			if(!s.MλAlloc(out c)) return null;
			    
			committed_168 = c.RootIndex;
			
			if (!c.MoveNext()) {
				c.Reset(committed_168);
				return null;
			}
			c.Save(); 
			for (var alternative = 0; alternative < keywords.Length; alternative++) {
				if (!(c.Value?.MλMatch(keywords[alternative], this) == true)) {
					this.MλFailed(c.Value);
					continue;
				}
				this.MλMatched(c.Value);
				pattern_169 = c.Value; 
				do {
					if (!c.MoveNext()) break;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) == true)) {
						this.MλFailed(c.Value);
						break;
					}
					this.MλMatched(c.Value);
					lparToken = c.Value;
					c.Save(); 
					var memberResult = this.MemberExpression(c.CreateFragment());
					if (memberResult.MλIsFail()) { 
						c.Rollback(); 
						break; 
					} 
					c.Sync(); 
					c.Commit(); 
					
					member_171 = memberResult;
					if (!c.MoveNext()) break;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITHIN, this) == true)) {
						this.MλFailed(c.Value);
						break;
					}
					this.MλMatched(c.Value);
					withinToken = c.Value;
					if (!c.MoveNext()) break;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._HIERARCHY, this) == true)) {
						this.MλFailed(c.Value);
						break;
					}
					this.MλMatched(c.Value);
					hierarchyToken = c.Value;
					// WITHIN and HIERARCHY are matched as two separate tokens, and the dimension
					// is then parsed as a Name on a child fragment.
					c.Save(); 
					var dimensionResult = this.Name(c.CreateFragment());
					if (dimensionResult.MλIsFail()) { 
						c.Rollback(); 
						break; 
					} 
					c.Sync(); 
					c.Commit(); 
					
					dimension_185 = dimensionResult;
					if (!c.MoveNext()) break;
					if (!(c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) == true)) {
						this.MλFailed(c.Value);
						break;
					}
					this.MλMatched(c.Value);
					rparToken = c.Value;
					// Every one of the seven parts is set on this path, and SyncParent hands the
					// consumed position back to the calling fragment.
					c.SyncParent(); 
					return CreateAvHierExpression(pattern_169, lparToken, member_171, withinToken, hierarchyToken, dimension_185, rparToken);
				} while (false);
				c.Restore();
			}
			// Reached once no keyword has led to a full match, so the cursor is rolled back and
			// reset to the entry index.
			c.Rollback();
			c.Reset(committed_168);
			return null;
		}
    }
}
