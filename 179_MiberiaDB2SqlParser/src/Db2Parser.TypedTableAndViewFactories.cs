/*
 * Builds DB2 syntax-tree nodes from scanner tokens and from child nodes the parser has already
 * built, covering typed tables and views, column and LIKE-clause options, select and insert
 * statements, and the clauses attached to them. Single tokens become atoms through ToAtom, each
 * tagged with the keyword or punctuator expected at that position, while child nodes pass straight
 * into the new node's constructor. A token that may hold one of several words goes through
 * mapper.GetKeyword with an enum type, plus metadata from CreateAtomMetadata. When the DB2-only
 * part is absent, some methods defer to the ANSI SQL overloads, so a DB2 node appears only when
 * DB2 syntax was present.
 */
using System;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
		/// <summary>
		/// Pairs the SCOPE keyword atom with the name that follows it in a column option.
		/// </summary>
		protected virtual Db2ColumnOptionScope CreateColumnOptionScope(Token tkscope, SqlName name)
        {
            return new Db2ColumnOptionScope(
				ToAtom(tkscope, Miberia.AnsiSql.AST.Keyword.Scope),
				name);
        }
		
		/// <summary>
		/// Builds the READ ONLY column option from its two keyword tokens, in source order.
		/// </summary>
		protected virtual Db2ColumnOptionReadOnly CreateColumnOptionReadOnly(Token read, Token only)
        {
            return new Db2ColumnOptionReadOnly(
				 ToAtom(read, Miberia.AnsiSql.AST.Keyword.Read),
				ToAtom(only, Miberia.AnsiSql.AST.Keyword.Only));
        }
		
		/// <summary>
		/// The NOT token is optional, and the second token goes through the LOGGED/COMPACT keyword
		/// helper, which returns null when the token is missing.
		/// </summary>
		protected virtual Db2LobOption CreateLobOption(Token tknot, Token tk)
		{
			return new Db2LobOption(
				 ToAtom(tknot, Miberia.AnsiSql.AST.Keyword.Not),
				 CreateLoggedCompactKeywordKeywordAST(tk));
		}
		
		/// <summary>
		/// Joins the OF keyword, the user-defined type name and the optional typed-table option
		/// (null when CreateTypedTableOption found neither part).
		/// </summary>
		protected virtual Db2OfTypeName CreateOfTypeName(Token ofToken,SqlName userDefinedTypeName, Db2TypedTableOption typedTableOption)
		{
			return new Db2OfTypeName(ToAtom(ofToken, Miberia.AnsiSql.AST.Keyword.Of), userDefinedTypeName, typedTableOption);
		}
		
		/// <summary>
		/// Returns null when both hierarchy and typed element are missing, so the caller stores no
		/// option node instead of an empty one. If either part is present, the node holds both, and
		/// one of them may be null.
		/// </summary>
		private Db2TypedTableOption CreateTypedTableOption(Db2TypedTableHierarchy typedTableHierarchy, Db2TypedElement typedElement)
		{
			if (typedTableHierarchy == null && typedElement == null)
			{
				return null;
			}
			return new Db2TypedTableOption(typedTableHierarchy, typedElement);
		}
		
		/// <summary>
		/// Pairs the HIERARCHY keyword with the hierarchy name.
		/// </summary>
		private Db2Hierarchy CreateHierarchyTypedTableOption(Token hierarchyToken, SqlName hierarchyName)
		{
			return new Db2Hierarchy(ToAtom(hierarchyToken, Miberia.AnsiSql.AST.Keyword.Hierarchy), hierarchyName);
		}
		
		/// <summary>
		/// Keeps the tokens of the parenthesized object-identifier column clause in source order,
		/// "( REF IS column USER GENERATED UNCHECKED )". UNCHECKED is a DB2 keyword, so it comes
		/// from Ast.Keyword instead of the ANSI set.
		/// </summary>
		private Db2OIDColumnDefinition CreateOIDColumnDefinition(Token leftParentheses, Token refToken     , Token isToken,SqlName columnName, Token userToken, Token generatedToken, 
		                                                         Token unChecked, Token rightParentheses)
		{
			return new Db2OIDColumnDefinition(ToAtom(leftParentheses,Miberia.AnsiSql.AST.Punctuator.Lpar)		    ,
                                              ToAtom(refToken, Miberia.AnsiSql.AST.Keyword.Ref)	    ,
                                              ToAtom(isToken, Miberia.AnsiSql.AST.Keyword.Is)	    ,
                                              columnName      ,
                                              ToAtom(userToken,Miberia.AnsiSql.AST.Keyword.User),
                                              ToAtom(generatedToken, (Miberia.AnsiSql.AST.Keyword.Generated)),
                                              ToAtom(unChecked, Ast.Keyword.UNCHECKED),
                                              ToAtom(rightParentheses,Miberia.AnsiSql.AST.Punctuator.Rpar) );
		}
		
		/// <summary>
		/// Builds "( column WITH OPTIONS options )". The list of column options is turned into a
		/// sequence with ToSeq before the node stores it.
		/// </summary>
		private Db2WithOptions CreateWithOptions(Token leftParentheses, SqlName columnName     ,
		                                         Token withToken   ,
		                                         Token optionsToken, IList<ISqlColumnDefinitionOption> columnOptions, Token rightParentheses)
		{
			return new Db2WithOptions(ToAtom(leftParentheses,Miberia.AnsiSql.AST.Punctuator.Lpar)		   ,
		                             columnName     ,
                                     ToAtom(withToken, Miberia.AnsiSql.AST.Keyword.With)		                ,
                                     ToAtom(optionsToken, Ast.Keyword.OPTIONS)		,
                                     columnOptions.ToSeq(),
                                     ToAtom(rightParentheses,Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		
		/// <summary>
		/// Wraps a table constraint definition in the parentheses that enclose it inside a typed
		/// element list.
		/// </summary>
		private Db2TypedElementConstraint CreateTypedElementConstraint(Token leftParentheses, SqlTableConstraintDefinition constraintDefinition, Token rightParentheses )
		{
			return new Db2TypedElementConstraint(
				 ToAtom(leftParentheses,Miberia.AnsiSql.AST.Punctuator.Lpar)	,
                constraintDefinition,
                ToAtom(rightParentheses,Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		
		// select
		protected virtual SqlQuery CreateSelect(
				Token lpar,
				Token select,
				SqlSelectBody selectBody,
				SqlOrderBy orderBy, 
				SqlResultOffsetClause resultOffsetClause,
				SqlFetchFirstClause fetchFirstClause,
				Token rpar)
		{
			// Returns the DB2 select node through the SqlQuery type, so callers treat it like any
			// query. The lpar and rpar tokens carry the parentheses of a parenthesized select.
			return new Db2Select(
				ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar),
				ToAtom(select ,Miberia.AnsiSql.AST.Keyword.Select) ,
				selectBody ,
				orderBy     ,
				resultOffsetClause,
				fetchFirstClause,
				ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar)) ;
		}

		// insert
		protected virtual Db2InsertStatement CreateInsertStatement(
			SqlInsertStatementStart insertStart, 
			SqlInsertStatementBody insertBody,
			Db2IsolationClause isolationClause)
		{
			// Adds DB2's isolation clause to the ANSI insert start and body. The three parts pass
			// through unchanged.
			return new Db2InsertStatement(
				insertStart,
				insertBody,
				isolationClause);
		}

		protected virtual Db2DataInsertStatement CreateDataInsertStatement(
			SqlInsertStatement sqlInsertStatement, 
			Db2IsolationClause isolationClause)
		{
			// Wraps an insert statement that is already built, together with an isolation clause.
			return new Db2DataInsertStatement(
				sqlInsertStatement,
				isolationClause);
		}
		
		/// <summary>
		/// Builds "UNDER supertable INHERIT SELECT PRIVILEGES". INHERIT comes from the DB2 keyword
		/// set, and the other keywords come from the ANSI set.
		/// </summary>
		private Db2UnderClause CreateUnderTypedTableOption(Token underToken, SqlName supertableName,Token inheritToken,
		                                                    Token selectToken, Token privilegesToken )
		{
			return new Db2UnderClause(  ToAtom(underToken, Miberia.AnsiSql.AST.Keyword.Under),
                                       supertableName,
                                       ToAtom(inheritToken, Ast.Keyword.INHERIT),
                                       ToAtom(selectToken, Miberia.AnsiSql.AST.Keyword.Select),
                                       ToAtom(privilegesToken, Miberia.AnsiSql.AST.Keyword.Privileges));
		}
		
		/// <summary>
		/// ToCommaSeq merges the expressions with their separating commas. For example, "FOR UPDATE
		/// OF a, b, c" supplies three expressions and two commas.
		/// </summary>
		private Db2UpdateClause CreateUpdateClause(Token @for, Token update, Token of, 
		                                           IList<SqlExpr> expr, IList<Token> commas )
		{
			return new Db2UpdateClause(  ToAtom(@for, Miberia.AnsiSql.AST.Keyword.For),
                                       ToAtom(update, Miberia.AnsiSql.AST.Keyword.Update),
                                       ToAtom(of, Miberia.AnsiSql.AST.Keyword.Of),
                                       ToCommaSeq(expr, commas));
		}
		
		/// <summary>
		/// Builds "OPTIMIZE FOR n ROW|ROWS". The row count stays an expression, and ToRowOrRows
		/// turns the last token into the matching keyword node.
		/// </summary>
		private Db2OptimizeClause CreateOptimizeClause(Token optimize, Token @for, SqlExpr rowCount, Token rowRows)
		{
			return new Db2OptimizeClause(  ToAtom(optimize, Ast.Keyword.OPTIMIZE),
                    					ToAtom(@for, Miberia.AnsiSql.AST.Keyword.For),
                                    	rowCount,
                                    	ToRowOrRows(rowRows));
		}
		
		/// <summary>
		/// Builds "FOR READ ONLY" or "FOR FETCH ONLY". The middle word is resolved by
		/// CreateReadFetch.
		/// </summary>
		private Db2ReadOnlyClause CreateReadClause(Token @for, Token readFetch, Token only)
		{
			return new Db2ReadOnlyClause( ToAtom(@for, Miberia.AnsiSql.AST.Keyword.For),
                                        CreateReadFetch(readFetch),
                                       	ToAtom(only, Miberia.AnsiSql.AST.Keyword.Only));
		}
		
		/// <summary>
		/// A missing token gives null. Otherwise the mapper resolves the token against the
		/// ReadFetch enum, whose type name it also receives, and the atom metadata is passed by
		/// reference.
		/// </summary>
		private Db2ReadFetchKeyword CreateReadFetch(Token readFetch)
		{
			if (readFetch == null) return null;
			Type tokenType = typeof(ReadFetch);
			return new Db2ReadFetchKeyword(readFetch.val, mapper.GetKeyword<ReadFetch>(readFetch, tokenType.Name),
  							     ref base.CreateAtomMetadata(readFetch));
		}
		
		/// <summary>
		/// Returns null for a missing token, so optional LOGGED/COMPACT words yield no node.
		/// Otherwise the mapper resolves the token against the LoggedCompact enum.
		/// </summary>
		private Db2LoggedCompactKeyword CreateLoggedCompactKeywordKeywordAST(Token token)
        {
			if (token != null)
			{
				var tokenType = typeof(LoggedCompact);
				return new Db2LoggedCompactKeyword(token.val,
				                                 mapper.GetKeyword<LoggedCompact>(token, tokenType.Name),
				                            ref base.CreateAtomMetadata(token));
			}
			return null;
        }
		
		/// <summary>
		/// Same pattern as the other keyword helpers: null in gives null out, and otherwise the
		/// token value is kept along with the ImplicitlyNot enum value the mapper finds.
		/// </summary>
		private Db2ImplicitlyNotKeyword CreateImplicityNotKeywordAST(Token token)
        {
			if (token != null)
			{
				var tokenType = typeof(ImplicitlyNot);
				return new Db2ImplicitlyNotKeyword(token.val,
				                                 mapper.GetKeyword<ImplicitlyNot>(token, tokenType.Name),
				                             ref base.CreateAtomMetadata(token));
			}
			return null;
        }
		
		/// <summary>
		/// Resolves a BEGIN/END-style token against the BeginEnd enum, or returns null when the
		/// token is absent.
		/// </summary>
		private Db2BeginEndKeyword CreateBeginEndKeywordAST(Token token)
        {
			if (token != null)
			{
				var tokenType = typeof(BeginEnd);
				return new Db2BeginEndKeyword(token.val,
				                                 mapper.GetKeyword<BeginEnd>(token, tokenType.Name),
				                                  ref base.CreateAtomMetadata(token));
			}
			return null;
        }
		
        /// <summary>
        /// The leading comma is kept because this clause follows the preceding key column list, as
        /// in ", BUSINESS_TIME WITHOUT OVERLAPS".
        /// </summary>
        protected virtual Db2BusinessTimeWithoutOverlaps CreateBusinessTimeWithoutOverlaps(Token tkcomma, Token tkbusinessTime, Token tkw, Token tko )
		{
			return new Db2BusinessTimeWithoutOverlaps(
				ToAtom(tkcomma,Miberia.AnsiSql.AST.Punctuator.Comma),
				ToAtom(tkbusinessTime, Ast.Keyword.BUSINESS_TIME),
                ToAtom(tkw, Miberia.AnsiSql.AST.Keyword.Without),
                ToAtom(tko, Miberia.AnsiSql.AST.Keyword.Overlaps));
		}
		
		/// <summary>
		/// Each side of a "DETERMINED BY" dependency is a Choice: either a single column name or a
		/// column name list.
		/// </summary>
		protected virtual Db2FunctionalDependency CreateFunctionalDependency(Choice<SqlName, SqlColumnNameList> v1, Token tkdetermined, Token tkby, Choice<SqlName, SqlColumnNameList> v2)
		{
			return new Db2FunctionalDependency(
				v1,
				ToAtom(tkdetermined, Ast.Keyword.DETERMINED),
                ToAtom(tkby, Miberia.AnsiSql.AST.Keyword.By),
                v2);
		}
		
		/// <summary>
		/// When no functional dependency was parsed, the ANSI check-constraint node is built, so
		/// plain CHECK (condition) stays standard. Only a dependency produces the DB2 node.
		/// </summary>
		protected virtual SqlCheckConstraintDefinition CreateCheckConstraintDefinition(Token chk, Token lpar, SqlSearchCondition sc, Db2FunctionalDependency fd, Token rpar )
		{
			if (fd == null)
			{
				return base.CreateCheckConstraintDefinition(chk, lpar, sc, rpar);				
			}
			return new Db2CheckConstraintDefinition( ToAtom(chk, Miberia.AnsiSql.AST.Keyword.Check),
							ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar),
							sc,
							fd,
							ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar) );
		}
		
		/// <summary>
		/// Joins the OF keyword and the type name with the root or sub view definition that
		/// follows.
		/// </summary>
		protected virtual Db2OfTypeViewDefinition CreateDb2OfTypeViewDefinition(Token of, SqlName name, Db2ViewDefinition viewDefinition)
		{
			return new Db2OfTypeViewDefinition(
		             ToAtom(of, Miberia.AnsiSql.AST.Keyword.Of),
		             name,
		             viewDefinition);
		}
		
		/// <summary>
		/// Builds the root typed-view form "MODE DB2SQL ( oid-column , with-options )". The comma
		/// token separates the two inner parts.
		/// </summary>
		protected virtual Db2RootViewDefinition CreateRootViewDefinition( Token mode, Token dB2SQL, Token leftParentheses, Db2OIDColumnDefinition oIDColumnDefinition,
                                                                         Token comma, Db2WithOptions withOptions, Token rightParentheses)
		{
			return new Db2RootViewDefinition(ToAtom(mode, Ast.Keyword.MODE) ,
                                    		ToAtom(dB2SQL, Ast.Keyword.DB2SQL)        ,
				                    		ToAtom(leftParentheses,Miberia.AnsiSql.AST.Punctuator.Lpar),
                                    		oIDColumnDefinition ,
                                    		ToAtom(comma,Miberia.AnsiSql.AST.Punctuator.Comma),
                                    		withOptions    ,
                                    		ToAtom(rightParentheses,Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		
		/// <summary>
		/// Builds the subview form, with MODE DB2SQL, the UNDER clause, the parenthesized WITH
		/// OPTIONS and the EXTEND keyword, in source order.
		/// </summary>
		protected virtual Db2SubViewDefinition CreateSubViewDefinition(Token mode, Token dB2SQL, Db2UnderClause underClause, Token leftParentheses, Db2WithOptions withOptions, Token rightParentheses, Token extend)
		{
			return new Db2SubViewDefinition( ToAtom(mode, Ast.Keyword.MODE) ,
                          ToAtom(dB2SQL, Ast.Keyword.DB2SQL)      ,
                          underClause ,
                          ToAtom(leftParentheses,Miberia.AnsiSql.AST.Punctuator.Lpar),
                          withOptions  ,
                          ToAtom(rightParentheses,Miberia.AnsiSql.AST.Punctuator.Rpar),
                          ToAtom(extend, Ast.Keyword.EXTEND));
		}
		
		/// <summary>
		/// Builds a summary node from the SUMMARY keyword token alone.
		/// </summary>
		protected virtual Db2Summary CreateDb2TableScope(Token summary )
		{
			return new Db2Summary(ToAtom(summary, Ast.Keyword.SUMMARY));
		}
		
		/// <summary>
		/// INCLUDING or EXCLUDING is resolved by ToIncludingOrExcludingKeyword and followed by the
		/// COLUMN and DEFAULTS atoms.
		/// </summary>
		protected virtual Db2LikeClauseColumnDefaultOption CreateColumnDefaults(Token includingOrExcluding, Token column, Token defaults)
		{
			return new Db2LikeClauseColumnDefaultOption(
			                                 ToIncludingOrExcludingKeyword(includingOrExcluding),
			                                 ToAtom(column, Miberia.AnsiSql.AST.Keyword.Column),
			                                 ToAtom(defaults, Miberia.AnsiSql.AST.Keyword.Defaults));
		}		

		/// <summary>
		/// Builds the COLUMN ATTRIBUTES pair that can follow IDENTITY in a LIKE clause.
		/// </summary>
		protected virtual Db2ColumnAttributes CreateColumnAttributes(Token column, Token attributes)
		{
			return new Db2ColumnAttributes(
				 ToAtom(column,Miberia.AnsiSql.AST.Keyword.Column),
				ToAtom(attributes, Miberia.AnsiSql.AST.Keyword.Attributes));
		}
        
        /// <summary>
        /// A DB2 node is produced only when COLUMN ATTRIBUTES was parsed. Otherwise the
        /// two-argument overload builds the ANSI identity option.
        /// </summary>
        protected virtual SqlLikeClauseIdentityOption CreateIdentityOption(Token incexc, Token identity, Db2ColumnAttributes attr)
        {
			if (attr != null)
			{
				return new Db2LikeClauseIdentityOption(ToIncludingOrExcludingKeyword(incexc),
				                                       ToAtom(identity, Miberia.AnsiSql.AST.Keyword.Identity),
				                                       attr);
			}
			return CreateIdentityOption(incexc, identity);
        }
        
		/// <summary>
		/// The COLUMN token separates the DB2 form "INCLUDING COLUMN DEFAULTS" from the ANSI form
		/// "INCLUDING DEFAULTS". Without it, the two-argument overload handles the rest.
		/// </summary>
		protected virtual SqlLikeClauseColumnDefaultOption CreateDefaultsOption(Token incexc, Token column, Token defaults)
        {
            if (column != null)
				return new Db2LikeClauseColumnDefaultOption(ToIncludingOrExcludingKeyword(incexc), 
							                                ToAtom(column, Miberia.AnsiSql.AST.Keyword.Column), 
							                                ToAtom(defaults, Miberia.AnsiSql.AST.Keyword.Defaults));
			return CreateDefaultsOption(incexc, defaults);
        }
		/// <summary>
		/// Builds the staging table clause, with optional column names, FOR the target table, and
		/// PROPAGATE IMMEDIATE.
		/// </summary>
		protected virtual Db2StagingTableDefinition CreateStagingTableDefinition(SqlColumnNameList nameList, Token tkfor, 
																				 SqlName tableName2, Token tkpropagate, Token tkimmediate )
		{
			return new Db2StagingTableDefinition(nameList, 
				ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For),
                tableName2,
                ToAtom(tkpropagate, Ast.Keyword.PROPAGATE),
                ToAtom(tkimmediate, Miberia.AnsiSql.AST.Keyword.Immediate));
		}
		
		/// <summary>
		/// Resolves the word after MAINTAINED BY against the MaintainedByKeyword enum. A missing
		/// token yields null.
		/// </summary>
		private Db2MaintainedByKeyword CreateMaintainedByAST(Token token)
        {
			if (token != null)
			{
				var tokenType = typeof(MaintainedByKeyword);
				return new Db2MaintainedByKeyword(token.val,
				                                 mapper.GetKeyword<MaintainedByKeyword>(token, tokenType.Name),
				                             ref base.CreateAtomMetadata(token));
			}
			return null;
        }
        
        /// <summary>
        /// Resolves a DEFERRED or IMMEDIATE token through the mapper against the DeferredImmediate
        /// enum, and returns null when the token is absent.
        /// </summary>
        private Db2DeferredImmediateKeyword CreateDeferredImmediateKeywordAST(Token token)
        {
			if (token != null)
			{
				var tokenType = typeof(DeferredImmediate);
				return new Db2DeferredImmediateKeyword(token.val,
				                                 mapper.GetKeyword<DeferredImmediate>(token, tokenType.Name),
				                             ref base.CreateAtomMetadata(token));
			}
			return null;
        }
        
		/// <summary>
		/// The third token goes through CreateMaintainedByAST, so when it is missing the clause
		/// holds null in that position.
		/// </summary>
		protected virtual Db2MaintainedBy CreateMaintainedBy(Token tkmaintained, Token tkby, Token tk )
		{
			return new Db2MaintainedBy( ToAtom(tkmaintained, Ast.Keyword.MAINTAINED),
                                     ToAtom(tkby, Miberia.AnsiSql.AST.Keyword.By),
                                     CreateMaintainedByAST(tk));
		}
		
		/// <summary>
		/// Pairs the AS subquery with its copy options, and turns the list into a sequence with
		/// ToSeq.
		/// </summary>
		protected virtual Db2AsResultTable CreateAsResultTable(SqlAsSubqueryClause subqueryClause, IList<SqlTableLikeClauseOption> copyOptions)
		{
			return new Db2AsResultTable(
				subqueryClause, copyOptions.ToSeq());
		}
    }
}
