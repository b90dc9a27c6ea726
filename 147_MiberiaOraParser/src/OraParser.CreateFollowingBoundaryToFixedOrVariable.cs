/*
 * Builds the syntax-tree nodes for Oracle analytic-view and hierarchy expressions, such as window
 * and rank clauses, share and qualify expressions and hierarchy navigation functions, plus cursor
 * expressions and record format info. Most methods take the tokens and child nodes the parser has
 * already matched, wrap each keyword or punctuation token with ToAtom and its expected keyword,
 * and pass everything to the node constructor in source order. Where the grammar allows
 * alternatives, the caller passes null for the branches not taken, and the method converts the
 * first non-null argument to a Choice type. Every method is protected virtual, so a derived parser
 * can change how any single node is built.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;
using Miberia.Ora.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using OraKeyword = Miberia.Ora.Sql.Ast.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {

        /// <summary>
        /// The caller fills only one argument of each alternative pair: currentMember is used when
        /// non-null, otherwise exprFollowing, and exprFollowing2 is used when non-null, otherwise
        /// unboundedFollowing. For CURRENT MEMBER AND UNBOUNDED FOLLOWING, currentMember and
        /// unboundedFollowing are set and the other two are null. If both arguments of a pair are
        /// set, the first one wins and the second is dropped.
        /// </summary>
        protected virtual OraFollowingBoundary CreateFolowingBoundary(OraCurrentMember currentMember, SqlWindowFrameFollowing exprFollowing, Token tkand, SqlWindowFrameFollowing exprFollowing2, SqlUnboundedFollowing unboundedFollowing)
        {
            return new 
                OraFollowingBoundary(currentMember != null ? ((Zenletia.Common.AST.Choice<OraCurrentMember, SqlWindowFrameFollowing>)currentMember) : ((Zenletia.Common.AST.Choice<OraCurrentMember, SqlWindowFrameFollowing>)exprFollowing), ToAtom(tkand, Keyword.And), exprFollowing2 != null ? ((Zenletia.Common.AST.Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing>)exprFollowing2) : ((Zenletia.Common.AST.Choice<SqlWindowFrameFollowing, SqlUnboundedFollowing>)unboundedFollowing));
        }

        /// <summary>
        /// This wrapper and the three after it each put one already-parsed boundary node into its
        /// own boundary subtype, with no tokens to convert.
        /// </summary>
        protected virtual OraBoundaryCurrentMember CreateBoundaryCurrentMember(OraCurrentMember ne)
        {
            return new OraBoundaryCurrentMember(ne);
        }

        protected virtual OraBoundaryExprPreceding CreateBoundaryExprPreceding(SqlWindowFramePreceding ne)
        {
            return new OraBoundaryExprPreceding(ne);
        }

        protected virtual OraBoundaryExprFollowing CreateBoundaryExprFollowing(SqlWindowFrameFollowing ne)
        {
            return new OraBoundaryExprFollowing(ne);
        }

        protected virtual OraBoundaryUnboundedFollowing CreateBoundaryUnboundedFollowing(SqlUnboundedFollowing ne)
        {
            return new OraBoundaryUnboundedFollowing(ne);
        }

        /// <summary>
        /// unboundedPreceding takes priority over exprPreceding when both are given;
        /// precedingBoundaryEnd goes into the node unchanged, so it may be null.
        /// </summary>
        protected virtual OraPrecedingBoundary CreatePrecedingBoundary(SqlUnboundedPreceding unboundedPreceding, SqlWindowFramePreceding exprPreceding, Token tkand, OraPrecedingBoundaryEnd precedingBoundaryEnd)
        { 
            return new OraPrecedingBoundary(unboundedPreceding != null ? ((Zenletia.Common.AST.Choice<SqlUnboundedPreceding, SqlWindowFramePreceding>)unboundedPreceding) : ((Zenletia.Common.AST.Choice<SqlUnboundedPreceding, SqlWindowFramePreceding>)exprPreceding), ToAtom(tkand, Keyword.And), precedingBoundaryEnd);
        }

        /// <summary>
        /// Only delegates to ToOraLevelParentKeyword, which gives subclasses a separate override
        /// point for this keyword.
        /// </summary>
        protected virtual OraLevelParentKeyword CreateLevelParentKeyword(Token tk)
        {
            return ToOraLevelParentKeyword(tk);
        }

        /// <summary>
        /// The WITHIN keyword is followed by either the level/parent keyword or an ANCESTOR AT
        /// LEVEL clause; lp is used when non-null, otherwise aat.
        /// </summary>
        protected virtual OraWithInLevelParentAncestor CreateWithInLevelParentAncestor(Token tkwithin, OraLevelParentKeyword lp, OraAncestorAtLevel aat)
        {
            return 
                new OraWithInLevelParentAncestor(
                    ToAtom(tkwithin, Keyword.Within), lp != null ? ((Zenletia.Common.AST.Choice<OraLevelParentKeyword, OraAncestorAtLevel>)lp) : ((Zenletia.Common.AST.Choice<OraLevelParentKeyword, OraAncestorAtLevel>)aat)
                );
        }

        /// <summary>
        /// ANCESTOR comes from the Oracle keyword set, while AT and LEVEL come from the ANSI
        /// keyword set.
        /// </summary>
        protected virtual OraAncestorAtLevel CreateAncestorAtLevel(Token tkancestor, Token tkat, Token tklevel, SqlName levelRef)
        {
            return 
                new OraAncestorAtLevel(
                    ToAtom(tkancestor, OraKeyword.Ancestor), ToAtom(tkat, Keyword.At), ToAtom(tklevel, Keyword.Level), levelRef
                );
        }

        /// <summary>
        /// tkident is already a SqlName and is stored as is. The boundary is pb when non-null,
        /// otherwise fb, and the optional WITHIN clause is passed through unchanged.
        /// </summary>
        protected virtual OraAvWindowClause CreateAvWindowClause(Token tkhierarchy, SqlName tkident, Token tkbetween, OraPrecedingBoundary pb, OraFollowingBoundary fb, OraWithInLevelParentAncestor with)
        {
            return 
                new OraAvWindowClause(
                    ToAtom(tkhierarchy, Keyword.Hierarchy),
                    tkident,
                    ToAtom(tkbetween, Keyword.Between),
                    pb != null ? ((Zenletia.Common.AST.Choice<OraPrecedingBoundary, OraFollowingBoundary>)pb) : ((Zenletia.Common.AST.Choice<OraPrecedingBoundary, OraFollowingBoundary>)fb),
                    with
                );
        } 


        /// <summary>
        /// Keeps the aggregate function, the OVER keyword and the parenthesised window clause in
        /// the order they appear in the source.
        /// </summary>
        protected virtual OraAvWindowExpression CreateAvWindowExpression(SqlExpr aggregateFunction, Token tkover, Token tklpar, OraAvWindowClause windowClause, Token tkrpar)
        {   
            return
                new OraAvWindowExpression(
                    aggregateFunction,
                    ToAtom(tkover, Keyword.Over),
                    ToAtom(tklpar, Punctuator.Lpar),
                    windowClause, 
                    ToAtom(tkrpar, Punctuator.Rpar)
                );
        }

        protected virtual OraOverAnalyticClauseExpr CreateOverAnalyticClauseExpr(OraOverAnalyticClause oac)
        {
            return new OraOverAnalyticClauseExpr(oac);
        }


        /// <summary>
        /// The order-by items and their separator tokens are passed to ToCommaSeq as the caller
        /// collected them. For ORDER BY a ASC, b DESC, values holds two directions and commas holds
        /// one token.
        /// </summary>
        protected virtual OraRankClause CreateRankClause(Token tkhierarchy, SqlName hierarchyRef, Token tkorder, Token tkby, IList<SqlOrderDirection> values, IList<Token> commas, OraWithInLevelParentAncestor with)
        {
            return 
                new OraRankClause(
                        ToAtom(tkhierarchy, Keyword.Hierarchy),
                        hierarchyRef,
                        ToAtom(tkorder, Keyword.Order),
                        ToAtom(tkby, Keyword.By),
                        ToCommaSeq(values, commas),
                        with
                );
        }

        /// <summary>
        /// Holds two pairs of parentheses: lpar and rpar follow the function name, and lpar2 and
        /// rpar2 enclose the rank clause after OVER.
        /// </summary>
        protected virtual OraRankExpression CreateRankExpression(SqlName functionName, Token lpar, Token rpar, Token tkover, Token lpar2, OraRankClause rankClause, Token rpar2)
        {   
            return
                new OraRankExpression(
                    functionName,
                    ToAtom(lpar, Punctuator.Lpar),
                    ToAtom(rpar, Punctuator.Rpar),
                    ToAtom(tkover, Keyword.Over),
                    ToAtom(lpar2, Punctuator.Lpar),
                    rankClause,
                    ToAtom(rpar2, Punctuator.Rpar)
                );
        }

    
        /// <summary>
        /// Builds a member written as a level reference followed by a literal in square brackets;
        /// the bracket atoms use the ANSI punctuator set.
        /// </summary>
        protected virtual OraMemberExpressionExpr CreateMemberExpressionExpr(SqlName levelRef, Token tklbrack, SqlLiteralExpr expr, Token tkrbrack)
        {
            return 
                new OraMemberExpressionExpr(
                    levelRef,
                    ToAtom(tklbrack, Miberia.AnsiSql.AST.Punctuator.Lbracket),
                    expr,
                    ToAtom(tkrbrack, Miberia.AnsiSql.AST.Punctuator.Rbracket)
                );
        }

        /// <summary>
        /// Member given by the ALL keyword alone.
        /// </summary>
        protected virtual OraMemberExpressionAll CreateMemberExpressionAll(Token tkall)
        {
            return new OraMemberExpressionAll(ToAtom(tkall, Keyword.All));
        }

        /// <summary>
        /// Member given by the NULL keyword alone.
        /// </summary>
        protected virtual OraMemberExpressionNull CreateMemberExpressionNull(Token tknull)
        {
            return new OraMemberExpressionNull(ToAtom(tknull, Keyword.Null));
        }

        /// <summary>
        /// Wraps a current-member node as a member expression, with no token of its own.
        /// </summary>
        protected virtual OraMemberExpressionMember CreateMemberExpressionMember(OraCurrentMember cm)
        {
            return new OraMemberExpressionMember(cm);
        }

        /// <summary>
        /// Share reference to the parent, taken from the Oracle keyword set.
        /// </summary>
        protected virtual OraShareClauseRefParent CreateShareClauseRefParent(Token tkparent)
        {
            return new OraShareClauseRefParent(ToAtom(tkparent, OraKeyword.Parent));
        }

        /// <summary>
        /// Share reference given as LEVEL followed by a level name.
        /// </summary>
        protected virtual OraShareClauseRefLevel CreateShareClauseRefLevel(Token tklevel, SqlName levelRef)
        {
            return 
                new OraShareClauseRefLevel(
                    ToAtom(tklevel, Keyword.Level), levelRef
                );
        }

        /// <summary>
        /// Share reference given as MEMBER followed by a full member expression.
        /// </summary>
        protected virtual OraShareClauseRefMember CreateShareClauseRefMember(Token tkmember, OraMemberExpression memberExpression)
        {
            return 
                new OraShareClauseRefMember(
                    ToAtom(tkmember, Keyword.Member), memberExpression
                );
        }

        /// <summary>
        /// Combines the HIERARCHY keyword, the hierarchy name and one of the three share reference
        /// kinds built above.
        /// </summary>
        protected virtual OraShareClause CreateShareClause(Token tkhie, SqlName hierarchyRef, OraShareClauseRef scr)
        {
            return
                new OraShareClause(
                    ToAtom(tkhie, Keyword.Hierarchy), hierarchyRef, scr
                );
        }

        /// <summary>
        /// The opening token is wrapped with the Oracle Share_of keyword; the inner expression and
        /// the share clause sit between the parentheses.
        /// </summary>
        protected virtual OraShareOfExpression CreateShareOfExpression(Token tkshare, Token lpar, SqlExpr expr, OraShareClause sc, Token rpar)
        {
            return
                new OraShareOfExpression(
                    ToAtom(tkshare, OraKeyword.Share_of),
                    ToAtom(lpar, Punctuator.Lpar),
                    expr,
                    sc,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// The third token is mapped by ToOraBeginningEndKeyword rather than by ToAtom.
        /// </summary>
        protected virtual OraPositionFrom CreatePositionFrom(Token tkposition, Token tkfrom, Token tk)
        {
            return
                new OraPositionFrom(
                    ToAtom(tkposition, Keyword.Position),
                    ToAtom(tkfrom, Keyword.From),
                    ToOraBeginningEndKeyword(tk)
                );
        }

        /// <summary>
        /// Same ANCESTOR AT LEVEL sequence as CreateAncestorAtLevel, preceded by ACROSS and
        /// followed by an optional POSITION FROM part.
        /// </summary>
        protected virtual OraAcrossAncestor CreateAcrossAncestor(Token tkacross, Token tkancestor, Token tkat, Token tklevel, SqlName levelRef, OraPositionFrom positionFrom)
        {
            return 
                new OraAcrossAncestor(
                    ToAtom(tkacross, OraKeyword.Across),
                    ToAtom(tkancestor, OraKeyword.Ancestor),
                    ToAtom(tkat, Keyword.At), 
                    ToAtom(tklevel, Keyword.Level), levelRef, positionFrom
                );
        }

        /// <summary>
        /// tk is mapped by ToLevelDepthKeyword, so a null tk gives a null keyword child in the
        /// node.
        /// </summary>
        protected virtual OraHierAncestorExpression CreateHierAncestorExpression(Token tkhier, Token lpar, OraMemberExpression memberExpr, Token tkat, Token tk, SqlExpr expr, Token rpar)
        {
            return 
                new OraHierAncestorExpression(
                    ToAtom(tkhier, OraKeyword.Hier_Ancestor),
                    ToAtom(lpar, Punctuator.Lpar),
                    memberExpr,
                    ToAtom(tkat, Keyword.At),
                    ToLevelDepthKeyword(tk),
                    expr,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Keeps the raw token text and also maps it to a LevelDepth value by asking the mapper
        /// with the enum type's name.
        /// </summary>
        protected virtual OraLevelDepthKeyword ToLevelDepthKeyword(Token token)
        {
            if (token != null)
            {
                var typeName = typeof(LevelDepth).Name;
                // meta starts as a default value; CreateAtomMetadata receives it by reference, and
                // its result is passed by reference to the constructor.
                AtomMetadata meta = default;
                return
                    new OraLevelDepthKeyword(
                            token.val,
                            mapper.GetKeyword<LevelDepth>(token, typeName),
                            ref CreateAtomMetadata(token, ref meta, false)
                        );
            }
            // A missing token gives no keyword node, which lets optional keywords flow through the
            // factories as null.
            return null;
        }


        /// <summary>
        /// HIER_PARENT call holding one member expression in parentheses.
        /// </summary>
        protected virtual OraHierParentExpression CreateHierParentExpression(Token tkhier, Token lpar, OraMemberExpression me, Token rpar)
        {
            return 
                new OraHierParentExpression(
                    ToAtom(tkhier, OraKeyword.Hier_Parent),
                    ToAtom(lpar, Punctuator.Lpar),
                    me,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// The leading token is mapped to a lead/lag keyword by ToHierLeadLagKeyword instead of by
        /// ToAtom.
        /// </summary>
        protected virtual OraHierLeadLagExpression CreateHierLeadLagExpression(Token tk, Token lpar, OraHierLeadLagClause clause, Token rpar)
        {
            return 
                new OraHierLeadLagExpression(
                    ToHierLeadLagKeyword(tk),
                    ToAtom(lpar, Punctuator.Lpar),
                    clause,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Same pattern as ToLevelDepthKeyword, mapped against the HierLeadLag type name.
        /// </summary>
        protected virtual OraHierLeadLagKeyword ToHierLeadLagKeyword(Token token)
        {
            if (token != null)
            {
                var typeName = typeof(HierLeadLag).Name;
                AtomMetadata meta = default;
                return
                    new OraHierLeadLagKeyword(
                            token.val,
                            mapper.GetKeyword<HierLeadLag>(token, typeName),
                            ref CreateAtomMetadata(token, ref meta, false)
                        );
            }
            return null;
        }

        /// <summary>
        /// Like CreateWithInLevelParentAncestor, but the alternative to the level/parent keyword is
        /// an ACROSS ANCESTOR clause; lp is used when non-null, otherwise aat.
        /// </summary>
        protected virtual OraWithInLevelParentAcross CreateWithInLevelParentAcross(Token tkwithin, OraLevelParentKeyword lp, OraAcrossAncestor aat)
        {
            return 
                new OraWithInLevelParentAcross(
                    ToAtom(tkwithin, Keyword.Within), lp != null ? ((Zenletia.Common.AST.Choice<OraLevelParentKeyword, OraAcrossAncestor>)lp) : ((Zenletia.Common.AST.Choice<OraLevelParentKeyword, OraAcrossAncestor>)aat)
                );
        }

        /// <summary>
        /// Stores the member expression, the OFFSET keyword, the offset expression and the optional
        /// WITHIN/ACROSS clause.
        /// </summary>
        protected virtual OraHierLeadLagClause CreateHierLeadLagClause(OraMemberExpression memberExpr, Token tkoffset, SqlExpr offSetExpr, OraWithInLevelParentAcross clause)
        {
            return 
                new OraHierLeadLagClause(
                    memberExpr, ToAtom(tkoffset, Keyword.Offset), offSetExpr, clause
                );
        }

        /// <summary>
        /// Wraps a hierarchy navigation expression so it can stand wherever a member expression is
        /// expected.
        /// </summary>
        protected virtual OraMemberExpressionHier CreateHierNavigationExpression(OraHierNavigationExpression hne)
        {
            return new OraMemberExpressionHier(hne);
        }

        /// <summary>
        /// The token between the hierarchy name and the member is wrapped as the ANSI equal
        /// operator, not as a keyword.
        /// </summary>
        protected virtual OraQualifier CreateQualifier(SqlName hierRef, Token tkeq, OraMemberExpression me)
        {
            return 
                new OraQualifier(
                    hierRef, ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), me
                );
        }

        /// <summary>
        /// The QUALIFY atom comes from the Oracle keyword set; the comma separates the calculated
        /// expression from its qualifier.
        /// </summary>
        protected virtual OraQdrExpression CreateQdrExpression(Token tkqualify, Token lpar, SqlExpr calcMeasExpr, Token tkcomma, OraQualifier qualifier, Token rpar)
        {
            return 
                new OraQdrExpression(
                    ToAtom(tkqualify, OraKeyword.Qualify),
                    ToAtom(lpar, Punctuator.Lpar),
                    calcMeasExpr,
                    ToAtom(tkcomma, Punctuator.Comma),
                    qualifier,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// The function name token is mapped by ToHierFunctionName; WITHIN and HIERARCHY are plain
        /// ANSI keyword atoms.
        /// </summary>
        protected virtual OraAvHierExpression CreateAvHierExpression(Token tkfunctionName, Token lpar, OraMemberExpression memberExpr, Token tkwithin, Token tkhierarcny, SqlName hierRef, Token rpar)
        {
            return 
                new OraAvHierExpression(
                    ToHierFunctionName(tkfunctionName),
                    ToAtom(lpar, Punctuator.Lpar),
                    memberExpr, 
                    ToAtom(tkwithin, Keyword.Within),
                    ToAtom(tkhierarcny, Keyword.Hierarchy),
                    hierRef,
                    ToAtom(rpar, Punctuator.Rpar)
                );
        }

        /// <summary>
        /// Same pattern as ToLevelDepthKeyword, mapped against the HierFunctionName type name.
        /// </summary>
        protected virtual OraHierFunctionName ToHierFunctionName(Token token)
        {
            if (token != null)
            {
                var typeName = typeof(HierFunctionName).Name;
                AtomMetadata meta = default;
                return
                    new OraHierFunctionName(
                            token.val,
                            mapper.GetKeyword<HierFunctionName>(token, typeName),
                            ref CreateAtomMetadata(token, ref meta, false)
                        );
            }
            return null;
        }

        /// <summary>
        /// Pairs the CURSOR keyword with its subquery.
        /// </summary>
        protected virtual OraCursorExpression CreateCursorExpression(Token tkcursor, SqlSubQuery sq)
        {
            return 
                new OraCursorExpression(
                    ToAtom(tkcursor, Keyword.Cursor), sq
                );
        }

        /// <summary>
        /// Three-way alternative: variableFixed when non-null, else delimitedBy when non-null, else
        /// xmlTag. For a DELIMITED BY clause, the caller passes null for variableFixed, so the
        /// Choice holds delimitedBy. The leading and trailing spec options are passed through
        /// unchanged.
        /// </summary>
        protected virtual OraRecordFormatInfo CreateRecordFormatInfo(Token records, OraRecordSpecOption leadingRecordSpecOption, OraVariableFixed variableFixed, OraDelimitedBy delimitedBy, OraXmlTag xmlTag, OraRecordSpecOption recordSpecOption)
        {
            return 
                new OraRecordFormatInfo(
                    ToAtom(records, OraKeyword.Records),
                    leadingRecordSpecOption,
                        variableFixed != null ? ((Zenletia.Common.AST.Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag>)variableFixed) : (delimitedBy != null ? ((Zenletia.Common.AST.Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag>)delimitedBy) : ((Zenletia.Common.AST.Choice<OraVariableFixed, OraDelimitedBy, OraXmlTag>)xmlTag)),
                    recordSpecOption
                );
        }

        /// <summary>
        /// The keyword token goes through ToFixedVariableKeyword and the number token through
        /// CreateLiteral.
        /// </summary>
        protected virtual OraVariableFixed CreateFixedOrVariableStatement(Token keyw, Token intc)
        {
            return
                new OraVariableFixed(
                    ToFixedVariableKeyword(keyw), CreateLiteral(intc)
                );
        }

        /// <summary>
        /// Same pattern as ToLevelDepthKeyword, mapped against the VariableOrFixed type name; a
        /// null token gives null.
        /// </summary>
        protected virtual OraVariableFixedKeyword ToFixedVariableKeyword(Token token)
        {
            if (token != null)
            {
                var typeName = typeof(VariableOrFixed).Name;
                AtomMetadata meta = default;
                return
                    new OraVariableFixedKeyword(
                            token.val,
                            mapper.GetKeyword<VariableOrFixed>(token, typeName),
                            ref CreateAtomMetadata(token, ref meta, false)
                        );
            }
            return null;
        }

    }

}
