/*
 * These factory methods turn parser tokens and already-built subtrees into Oracle AST nodes:
 * PL/SQL function descriptions, result cache, parameters, object and XMLType views, view
 * constraints, subquery restriction, XML schema specs and analytic view calc and filter clauses. A
 * grammar-matched token becomes an atom through ToAtom, paired with the keyword or punctuator it
 * is expected to be. A token whose keyword varies goes through a To...Keyword helper instead,
 * which asks mapper.GetKeyword which keyword it is. Lists of items with separating comma tokens
 * are merged by ToCommaSeq. Most factories are protected virtual, so a derived parser can override
 * how each node is built.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Miberia.Oracle.Sql.Parser;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;



namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

		#region Reusable Methods
		//-------------------------------------------------------
		// OTHER/UNDEFINED METHODS
		//------------------------------------------------------
		
		private OraPlFunctionDescriptionKeyword ToFunctionDescriptionKeyword(Token token)
        {
            // A null token stands for an absent optional keyword, and null is returned so the
            // caller can pass the result straight into the node's optional slot.
            if(token != null)
            {
                // The type name goes to mapper.GetKeyword with the token, and GetKeyword resolves
                // the token to a PlFunctionDescription value.
                string aux = typeof(PlFunctionDescription).Name;
                // The node keeps the raw token text, the mapped value and the atom metadata, which
                // is passed by ref.
                return new OraPlFunctionDescriptionKeyword(token.val, mapper.GetKeyword<PlFunctionDescription>(token, aux), ref CreateAtomMetadata(token, false));
            }
            return null;
        } 
        #endregion
               
        //1060,,PlResultCache
		protected virtual OraPlResultCacheClause CreatePlResultCache(Token resultCache, OraPlResultReliesOn plResultReliesOn)
		{
			// The relies-on part arrives already built, usually by CreatePlResultReliesOn, and is
			// stored as given.
			return new OraPlResultCacheClause(ToAtom(resultCache, Miberia.Ora.Sql.Ast.Keyword.Result_cache), plResultReliesOn);
		}
        
		//1049,,PlResultReliesOn
		protected virtual OraPlResultReliesOn CreatePlResultReliesOn(Token reliesOn, Token lpar, SqlNameList nameList, Token rpar)
		{
			// The parentheses are kept as separate punctuator atoms, so the node holds every token
			// of the RELIES_ON list and not just the names.
			return new OraPlResultReliesOn(ToAtom(reliesOn, Miberia.Ora.Sql.Ast.Keyword.Relies_on), ToAtom(lpar, Punctuator.Lpar), nameList, ToAtom(rpar, Punctuator.Rpar));
		}
        
		//1031,,PlParameterDeclaration
		protected virtual OraPlParameterDeclaration CreatePlParameterDeclaration(SqlName ident, OraPlParameterDescription pd)
		{
			return new OraPlParameterDeclaration(ident, pd);
		}
 		
		//1035,,PlParameterDescription
		protected virtual OraPlParameterDescription CreatePlParameterDescription(Token inKeyw, Token outKeyw, Token nocopyKeyw, SqlTypeAttribute datatype, OraPlDefaultExprAssign defaultExpr)
		{
            // IN and OUT are ANSI keywords, while NOCOPY comes from the Oracle keyword set. The
            // datatype and default expression come in as finished subtrees.
            return new OraPlParameterDescription(ToAtom(inKeyw, Miberia.AnsiSql.AST.Keyword.In), ToAtom(outKeyw, Miberia.AnsiSql.AST.Keyword.Out), ToAtom(nocopyKeyw, Miberia.Ora.Sql.Ast.Keyword.Nocopy), datatype, defaultExpr);
		}

		/// <summary>
		/// This method is not virtual, unlike its neighbours, so a derived parser cannot replace
		/// it. It only wraps the expression.
		/// </summary>
		protected OraConditionalExpression CreateConditionalExpression(SqlExpr ce)
		{
			return new OraConditionalExpression(ce);
		}
        
		//1030,,PlUsingClauseItem
		protected virtual OraPlUsingClauseItem CreateUsingClauseItem(Token inn, Token outt, SqlExpr expr)
		{
			// The direction keywords of a USING item are the same IN and OUT keywords used by
			// parameter descriptions.
			return new OraPlUsingClauseItem(ToAtom(inn, Miberia.AnsiSql.AST.Keyword.In), ToAtom(outt, Miberia.AnsiSql.AST.Keyword.Out), expr);
		}
		#region Begin Class 'OraObjectViewClause' Factory Methods 
		//-------------------------------------------------------
		// Class OraObjectViewClause
		//-------------------------------------------------------
		
		//1036,1,OfIdentObjViewClause
		protected virtual OraObjectViewClause CreateObjectViewClause(Token of, SqlName name, OraObjViewClauseWithObject objViewClauseWithObject, OraObjViewClauseUnder objViewClauseUnder, OraObjViewClauseConstraintOptions objViewClauseConstraintOptions)
		{
			// If the WITH OBJECT part is non-null it is stored; otherwise the UNDER part is taken,
			// even if that is null. The cast gives both branches of the conditional operator one
			// common type, so the UNDER branch converts to the Choice implicitly.
			return new OraObjectViewClause(ToAtom(of, Miberia.AnsiSql.AST.Keyword.Of), name, objViewClauseWithObject != null ? (Choice<OraObjViewClauseWithObject,OraObjViewClauseUnder>) objViewClauseWithObject :  objViewClauseUnder, objViewClauseConstraintOptions);
		}
		
		//1038,1.1,ObjViewClauseWithObject
		protected virtual OraObjViewClauseWithObject CreateObjViewClauseWithObject(Token with, Token obj, Token keyw, Token def, SqlColumnNameList nameList)
		{
			// If a DEFAULT token is present it becomes the stored alternative; otherwise the
			// column name list is stored. The cast serves the same common-type purpose as in
			// CreateObjectViewClause. The third token is mapped by ToIdentifierIdKeyword, not by a
			// fixed keyword.
			return new OraObjViewClauseWithObject(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), ToAtom(obj, Miberia.AnsiSql.AST.Keyword.Object), ToIdentifierIdKeyword(keyw), def != null ? (Choice<SqlKeyword,SqlColumnNameList>) ToAtom(def, Miberia.AnsiSql.AST.Keyword.Default) :  nameList);
		}
		
		//1042,2.1,ObjViewClauseUnder
		protected virtual OraObjViewClauseUnder CreateObjViewClauseUnder(Token under, SqlName schqn)
		{
			return new OraObjViewClauseUnder(ToAtom(under, Miberia.Ora.Sql.Ast.Keyword.Under), schqn);
		}
		
		//1044,2.2,ObjViewClauseConstraintOptions
		protected virtual OraObjViewClauseConstraintOptions CreateObjViewClauseConstraintOptions(Token lpar, IList<OraConstraintsOptions> constr, IList<Token> comma, Token rpar)
		{
			// ToCommaSeq joins the constraint options and their separating commas into one
			// sequence, and the parentheses wrap it.
			return new OraObjViewClauseConstraintOptions(ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq(constr, comma), ToAtom(rpar, Punctuator.Rpar));
		}
        
		//1046,,ConstraintsOptions
		protected virtual OraConstraintsOptions CreateConstraintsOptions(Choice<OraColumnOutOfLineConstraint, OraIdentWithColumnConstraintSeq> param)
		{
			// The choice between an out-of-line constraint and an identifier with a constraint
			// sequence is made by the caller.
			return new OraConstraintsOptions(param);
		}
		
		//1045,,IdentWithColumnsConstraintSeq
		protected virtual OraIdentWithColumnConstraintSeq CreateIdentWithColumnsConstraintSeq(SqlName ident, OraColumnConstraintSequence contrSeq)
		{
			// The name and its constraint sequence are stored together as one list element for the
			// constraint options.
			return new OraIdentWithColumnConstraintSeq(ident, contrSeq);
		}
		#endregion
        #region Begin Class 'OraViewProperties' Factory Methods
		//-------------------------------------------------------
		// Class OraViewProperties
		//-------------------------------------------------------
		        
		//1051,,Bequeath (VIEW_PROPERTIES)
		protected virtual OraBequeath CreateBequeath(Token bq, Token tk)
		{
			// The second token is converted by ToOraCurrentUserDefinerKeyword instead of being
			// matched to one fixed keyword.
			return new OraBequeath(ToAtom(bq, Miberia.Ora.Sql.Ast.Keyword.Bequeath), ToOraCurrentUserDefinerKeyword(tk));
		}
        
		//1052,,ViewEditionable (VIEW_PROPERTIES)
		protected virtual OraViewEditionable CreateEditionable(Token editionable, Token editioning)
		{
			// Both tokens are wrapped with fixed Oracle keywords.
			return new OraViewEditionable(
				ToAtom(editionable, Miberia.Ora.Sql.Ast.Keyword.Editionable), 
				ToAtom(editioning, Miberia.Ora.Sql.Ast.Keyword.Editioning)
			);
		}

		//Unknown,Class of VIEW_PROPERTIES,EditionOption
        protected virtual OraEditionOption CreateEditionOption(Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> ec)
		{
			// The choice between the keyword form and the CreateEditionable node is already made
			// by the caller.
			return new OraEditionOption(ec);
		}
        #endregion
        #region Begin Class 'OraViewXmlType' Factory Methods
		//-------------------------------------------------------
		// Class OraViewXmlType
		//-------------------------------------------------------
		        
		//1047,,ViewXmlType
		protected virtual OraViewXmlType CreateXmlTypeView(Token of, Token xmlType, OraXMLSchemaSpec xmlSchemaSpec, Token with, Token objectToken, Token IdentifierOrIdKeyword, Choice<SqlKeyword, SqlExpr> defaultOrExpr)
		{
			// Most tokens get a fixed keyword, but the identifier-or-id token is mapped through
			// ToIdentifierIdKeyword. The schema spec and the DEFAULT-or-expression choice arrive
			// already built.
			return new OraViewXmlType(
				ToAtom(of, Miberia.AnsiSql.AST.Keyword.Of), 
				ToAtom(xmlType, Miberia.Ora.Sql.Ast.Keyword.XMLType), 
				xmlSchemaSpec,
				ToAtom(with, Miberia.AnsiSql.AST.Keyword.With),
				ToAtom(objectToken, Miberia.AnsiSql.AST.Keyword.Object),
				ToIdentifierIdKeyword(IdentifierOrIdKeyword),
				defaultOrExpr
			);
		}

        //1053,,EditioningOrNoneditionable
        protected virtual OraEditioningOrNonEditionableKeyword ToEditioningOrNoneditionable(Token token)
        {
            // This follows the same pattern as ToFunctionDescriptionKeyword: a null token gives
            // null, otherwise the mapper resolves an EditioningOrNonEditionable value.
            if(token != null)
            {
                string aux = typeof(EditioningOrNonEditionable).Name;
                return new OraEditioningOrNonEditionableKeyword(token.val, mapper.GetKeyword<EditioningOrNonEditionable>(token, aux), ref CreateAtomMetadata(token, false));
            }
            return null;
        }
        
		//1069,,ContainerMapDefault
        protected virtual OraContainerMapDefaultKeyword ToContainerKeyword(Token token)
        {
            // It uses the same null-or-map pattern, with ContainerMapDefault as the target type.
            if(token != null)
            {
                string aux = typeof(ContainerMapDefault).Name;
                return new OraContainerMapDefaultKeyword(token.val, mapper.GetKeyword<ContainerMapDefault>(token, aux), ref CreateAtomMetadata(token, false));
            }
            return null;
        } 
		#endregion
        
		//1028,,PlNameParameters
		protected virtual OraPlNameParameters CreateNameParameters(SqlName name, SqlArgumentList argumentList)
		{
			// The argument list is stored with the name, so a cursor can be referenced together
			// with its actual parameters.
			return new OraPlNameParameters(name, argumentList);
		}
		
		//517,,PlCursorForLoop
		protected virtual OraPlCursorForLoop CreateCursorForLoop(Token fr, SqlName cr, Token inn, Choice<OraPlNameParameters, SqlSetQuery> crs, SqlBaseLoopBody bl)
		{
			// The loop source is either a named cursor with parameters, built by
			// CreateNameParameters, or an inline query. The loop body arrives already parsed.
			return new OraPlCursorForLoop(ToAtom(fr, Miberia.AnsiSql.AST.Keyword.For), cr, ToAtom(inn, Miberia.AnsiSql.AST.Keyword.In), crs, bl);
		}
        		
		#region Begin Class 'OraSubQueryRestrictionClause' Factory Methods
		//-------------------------------------------------------
		// Class OraSubQueryRestrictionClause
		//-------------------------------------------------------
		
		//1060,,CheckOption
		protected virtual OraCheckOption CreateCheckOption(Token check, Token option)
		{
			// Option_ is the ANSI keyword entry used for the OPTION token.
			return new OraCheckOption(ToAtom(check, Miberia.AnsiSql.AST.Keyword.Check), ToAtom(option, Miberia.AnsiSql.AST.Keyword.Option_));
		}
		
		//Class of SUB_QUER,,SubQueryRestriction
		protected virtual OraSubQueryRestrictionClause CreateSubQueryRestrictionClause(Token with, Choice<OraReadOnlyClause, OraCheckOption> choice, SqlConstraintNameDefinition nm)
		{
			// The WITH keyword leads either a read-only clause or a check option. The constraint
			// name definition is stored as given.
			return new OraSubQueryRestrictionClause(ToAtom(with, Miberia.AnsiSql.AST.Keyword.With), choice, nm);
		}
		#endregion
		#region Begin Class 'OraXMLSchemaSpec' Factory Methods
		//-------------------------------------------------------
		// Class OraXMLSchemaSpec
		//-------------------------------------------------------
		
		//1062,,XMLSchemaSpec
		protected virtual OraXMLSchemaSpec CreateXmlSchemaSpec(OraXmlSchema schema, Token element, OraXMLSchemaSpecElementItem elemItem, OraStoreAllVarrays st, OraAllowDisallowNonSchema non, OraAllowDisallowAnySchema any, OraXMLSchemaSpecId id)
		{
			// Only the ELEMENT token is converted here. The schema, element item, varray storage,
			// allow/disallow parts and id come in as finished nodes.
			return new OraXMLSchemaSpec(schema, ToAtom(element, Miberia.AnsiSql.AST.Keyword.Element), elemItem, st, non, any, id);
		}
		
		//1076,,XmlSchema
		protected virtual OraXmlSchema CreateXmlSchema(Token xmlschema, SqlExpr expr)
		{
			// The schema location is kept as a general expression, not as a literal.
			return new OraXmlSchema(ToAtom(xmlschema, Miberia.Ora.Sql.Ast.Keyword.XMLSchema), expr);
		}
		
		//1061,,XmlSchemaSpecId
		protected virtual OraXMLSchemaSpecId CreateXmlSchemaSpecId(Token id, SqlLiteralExpr num)
		{
			// The id value is kept as a literal expression node.
			return new OraXMLSchemaSpecId(ToAtom(id, Miberia.Ora.Sql.Ast.Keyword.Id), num);
		}
		#endregion
		
		//1085,,IdentifierOrIdKeyword
		protected virtual OraIdentifierOrIdKeyword ToIdentifierIdKeyword(Token token)
        {
            // This is the shared helper for tokens that may be an identifier or an ID keyword. A
            // null token gives null; otherwise the mapper resolves an IdentifierOrId value.
            if(token != null)
            {
                string aux = typeof(IdentifierOrId).Name;
                return new OraIdentifierOrIdKeyword(token.val, mapper.GetKeyword<IdentifierOrId>(token, aux), ref CreateAtomMetadata(token, false));
            }
            return null;
        }

		//1096,,LobsTables
        private OraLobsTablesKeyword ToLobsTablesKeyword(Token token)
        {
            // It uses the same null-or-map pattern and fills the final LOBS/TABLES slot of
            // CreateStoreAllVarrays.
            if(token != null)
            {
                string aux = typeof(LobsTables).Name;
                return new OraLobsTablesKeyword(token.val, mapper.GetKeyword<LobsTables>(token, aux), ref CreateAtomMetadata(token, false));
            }
            return null;
        }
        
		//1101,,AllowDisallow
        private OraAllowDisallowKeyword ToAllowDisallowKeyword(Token token)
        {
            // It uses the same null-or-map pattern and is shared by the ANYSCHEMA and NONSCHEMA
            // factories below.
            if(token != null)
            {
                string aux = typeof(AllowDisallow).Name;
                return new OraAllowDisallowKeyword(token.val, mapper.GetKeyword<AllowDisallow>(token, aux), ref CreateAtomMetadata(token, false));
            }
            return null;
        }
		
		protected virtual OraStoreAllVarrays CreateStoreAllVarrays(Token store, Token all, Token varrays, Token aas, Token lobOrtables)
		{
			// The first four tokens get fixed keywords, and only the last one is resolved by the
			// mapper. AS is the ANSI Aas keyword.
			return new OraStoreAllVarrays(ToAtom(store, Miberia.Ora.Sql.Ast.Keyword.Store), ToAtom(all, Miberia.AnsiSql.AST.Keyword.All), ToAtom(varrays, Miberia.Ora.Sql.Ast.Keyword.Varrays), ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas), ToLobsTablesKeyword(lobOrtables));
		}
		
		//1065,,XmlSchemaURLNumeralElement
		protected virtual OraXmlSchemaURLNumeralElement CreateXmlSchemaURLNumeralElement(SqlExpr expr, Token numeral, SqlName id)
		{
			// The expression and the id keep the order in which they were parsed, with the NUMERAL
			// keyword between them.
			return new OraXmlSchemaURLNumeralElement(expr, ToAtom(numeral, Miberia.Ora.Sql.Ast.Keyword.Numeral), id);
		}
		
		//1098,,AllowDisallowAnySchema
		protected virtual OraAllowDisallowAnySchema CreateAllowDisallowAnySchema(Token allowordisallow, Token anyschema)
		{
			// The allow/disallow word is resolved by the mapper, while ANYSCHEMA is fixed.
			return new OraAllowDisallowAnySchema(ToAllowDisallowKeyword(allowordisallow), ToAtom(anyschema, Miberia.Ora.Sql.Ast.Keyword.AnySchema));
		}

		//1099,,AllowDisallowNonSchema
		protected virtual OraAllowDisallowNonSchema CreateAllowDisallowNonSchema(Token allowordisallow, Token nonschema)
		{
			// This mirrors CreateAllowDisallowAnySchema, with NONSCHEMA as the fixed keyword.
			return new OraAllowDisallowNonSchema(ToAllowDisallowKeyword(allowordisallow), ToAtom(nonschema, Miberia.Ora.Sql.Ast.Keyword.NonSchema));
		}
		
		
		#region Begin Class 'OraViewXmlObjectOrConstraints' Factory Methods
		//-------------------------------------------------------
		// Class OraViewXmlObjectOrConstraints
		//-------------------------------------------------------
		
		//1042,,ConstraintOrType
		protected virtual OraViewXmlObjectOrConstraints CreateConstraintOrType(Choice<OraViewXmlType , OraObjectViewClause, OraViewConstraintSequence> param)
		{
			// The three-way choice covers an XMLType view, an object view clause or a view
			// constraint sequence. It is resolved by the caller.
			return new OraViewXmlObjectOrConstraints(param);
		}
		
		//1102/Mod,,ViewConstraint
		protected virtual OraViewAliasInlineConstraint CreateViewAliasInlineConstraint(SqlName name, Token visibleOrInvisibleKeyword, OraColumnConstraintSequence columnConstraintSequence)
		{
			// The visibility token is converted by ToVisibleOrInvisibleKeyword, not by a fixed
			// keyword.
			return new OraViewAliasInlineConstraint(name, ToVisibleOrInvisibleKeyword(visibleOrInvisibleKeyword), columnConstraintSequence);
		}
		
		//1103/Mod,,ViewOutOfLineOrAliasInline
		protected virtual OraViewOutOfLineOrAliasInline CreateViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint,OraViewAliasInlineConstraint> ec)
		{
			// Each element of a view constraint list is either an out-of-line constraint or an
			// aliased inline constraint.
			return new OraViewOutOfLineOrAliasInline(ec);
		}

		//Class of VIEW_DEFINITION,,ViewConstraintSequence
		protected virtual OraViewConstraintSequence CreateViewConstraintSequence(Token lpar, IList<OraViewOutOfLineOrAliasInline> seq, IList<Token> commas, Token rpar)
		{
			// ToCommaSeq merges the elements and their commas, and the surrounding parentheses are
			// kept as atoms.
			return new OraViewConstraintSequence(ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq(seq, commas), ToAtom(rpar, Punctuator.Rpar));
		}
		#endregion
		
		#region Begin Class 'OraAnalyticViewClause' Factory Methods
		//-------------------------------------------------------
		// Class OraAnalyticViewClause
		//-------------------------------------------------------
		
		//1112,,CalcMeasClause
		protected virtual OraCalcMeasClause CreateCalcMeasClause(SqlName measName, Token tkas, Token lpar, SqlExpr expr, Token rpar)
		{
			// The measure name is followed by AS and a parenthesized expression, and every token
			// is kept as its own atom.
			return new OraCalcMeasClause(measName, ToAtom(tkas, Miberia.AnsiSql.AST.Keyword.Aas), ToAtom(lpar, Punctuator.Lpar), expr, ToAtom(rpar, Punctuator.Rpar));
		}
		//1105,,AddCalcsClause
		protected virtual OraAddCalcsClause CreateAddCalcsClause(Token tkadd, Token tkmeasures, Token lpar, IList<OraCalcMeasClause> cmc, IList<Token>comma, Token rpar)
		{
			// The calculated measures and their commas are merged by ToCommaSeq inside the
			// parentheses.
			return new OraAddCalcsClause(ToAtom(tkadd, Miberia.AnsiSql.AST.Keyword.Add), ToAtom(tkmeasures, Miberia.Ora.Sql.Ast.Keyword.Measures), ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq(cmc, comma), ToAtom(rpar, Punctuator.Rpar));
		}
		//1107,,FilterClauseMeasures
		protected virtual OraFilterClauseMeasures CreateFilterClauseMeasures(Token tkmeasures, Token tkto, SqlExpr expr)
		{
			// The target expression arrives already parsed, and only the MEASURES and TO tokens
			// are converted.
			return new OraFilterClauseMeasures(ToAtom(tkmeasures, Miberia.Ora.Sql.Ast.Keyword.Measures), ToAtom(tkto, Miberia.AnsiSql.AST.Keyword.To), expr);
		}
		
		//1108,,FilterClauseHierAlias
		protected virtual OraFilterClauseHierAlias CreateFilterClauseHierAlias(SqlName hierAlias, Token tkto, SqlExpr expr)
		{
			// This is like CreateFilterClauseMeasures, but it is led by a hierarchy alias name
			// instead of the MEASURES keyword.
			return new OraFilterClauseHierAlias(hierAlias, ToAtom(tkto, Miberia.AnsiSql.AST.Keyword.To), expr);
		}
		//1110,,FilterClauses
		protected virtual OraFilterClauses CreateFilterClauses(Token tkfilter, Token tkfact, Token lpar, IList<OraFilterClause> fc, IList<Token>commas, Token rpar)
		{
			// The filter clauses and their commas go through ToCommaSeq, and FILTER FACT and the
			// parentheses are kept as atoms.
			return new OraFilterClauses(ToAtom(tkfilter, Miberia.AnsiSql.AST.Keyword.Filter), ToAtom(tkfact, Miberia.Ora.Sql.Ast.Keyword.Fact), ToAtom(lpar, Punctuator.Lpar), this.ToCommaSeq(fc, commas), ToAtom(rpar, Punctuator.Rpar));
		}
		#endregion

    }
}
