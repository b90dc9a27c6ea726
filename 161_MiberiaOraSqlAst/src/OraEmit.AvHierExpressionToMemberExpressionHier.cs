/*
 * Builds Oracle-dialect syntax-tree nodes for analytic-view, hierarchy navigation, lead/lag, rank,
 * qualify, cursor, sequence and bulk-exception expressions. Each public method takes only the
 * variable parts of a construct, creates the fixed keyword, punctuator and operator tokens itself,
 * and hands everything to an internal Create method that calls the node constructor unchanged.
 * Shared ANSI tokens come from SqlEmit.Instance with AST enum values, while Oracle-only keywords
 * come from Instance with Ast enum values and are typed OraKeyword. Every token made in one public
 * call receives the same comments argument. Optional parts are wrapped with Option.New, and null
 * argument or order-by lists are replaced by empty ones.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public partial class OraEmit : Emit
{
    /// <summary>
    /// Takes every token already built, including the function name, both parentheses and the
    /// WITHIN and HIERARCHY keywords, and forwards them in this order without creating or
    /// defaulting anything.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAvHierExpression CreateAvHierExpression(OraHierFunctionName functionName, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword within, SqlKeyword hierarchy, SqlName hierarchyRef, SqlPunctuator rpar)
    {
        return new OraAvHierExpression(functionName, lpar, memberExpression, within, hierarchy, hierarchyRef, rpar);
    }

    /// <summary>
    /// Produces HIERARCHY hierarchyRef BETWEEN boundary followed by an optional within part, where
    /// boundary is a Choice between a preceding and a following boundary. Both keywords share the
    /// comments argument, and withInNode, null when omitted, goes through Option.New rather than
    /// being tested here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAvWindowClause AvWindowClause(SqlName hierarchyRef,Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary, OraWithInLevelParentAncestor withInNode = default, Comments comments = default)
    {
        return CreateAvWindowClause(SqlEmit.Instance.Keyword(AST.Keyword.Hierarchy, comments), hierarchyRef, SqlEmit.Instance.Keyword(AST.Keyword.Between, comments), boundary, Option.New(withInNode));
    }

    /// <summary>
    /// Counterpart that receives the keywords and the already wrapped optional part, so a caller
    /// that already holds tokens can skip token creation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAvWindowClause CreateAvWindowClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword between, Choice<OraPrecedingBoundary, OraFollowingBoundary> boundary, Option<OraWithInLevelParentAncestor> withInNode)
    {
        return new OraAvWindowClause(hierarchy, hierarchyRef, between, boundary, withInNode);
    }

    /// <summary>
    /// Wraps an aggregate expression as aggregate OVER ( windowsClause ); the OVER keyword and both
    /// parentheses are made here and all three carry the comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAvWindowExpression AvWindowExpression(SqlExpr aggregateFunction, OraAvWindowClause windowsClause, Comments comments = default)
    {
        return CreateAvWindowExpression(aggregateFunction, SqlEmit.Instance.Keyword(AST.Keyword.Over, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), windowsClause, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// Parameters follow the token order aggregate, OVER, left parenthesis, clause, right
    /// parenthesis.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraAvWindowExpression CreateAvWindowExpression(SqlExpr aggregateFunction, SqlKeyword over, SqlPunctuator lpar, OraAvWindowClause windowsClause, SqlPunctuator rpar)
    {
        return new OraAvWindowExpression(aggregateFunction, over, lpar, windowsClause, rpar);
    }

    /// <summary>
    /// Only the CURSOR keyword is created here and receives the comments; the subquery is passed
    /// through as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraCursorExpression CursorExpression(SqlSubQuery subQuery, Comments comments = default)
    {
        return CreateCursorExpression(SqlEmit.Instance.Keyword(AST.Keyword.Cursor, comments), subQuery);
    }

    [ExcludeFromCodeCoverage]
    internal OraCursorExpression CreateCursorExpression(SqlKeyword cursor, SqlSubQuery subQuery)
    {
        return new OraCursorExpression(cursor, subQuery);
    }

    /// <summary>
    /// Builds exprName IS type, with the IS keyword placed between the two caller-supplied parts as
    /// the only token that receives comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIsType IsType(SqlExprName exprName, SqlDataType type, Comments comments = default)
    {
        return CreateIsType(exprName, SqlEmit.Instance.Keyword(AST.Keyword.Is, comments), type);
    }

    [ExcludeFromCodeCoverage]
    internal OraIsType CreateIsType(SqlExprName exprName, SqlKeyword @is, SqlDataType type)
    {
        return new OraIsType(exprName, @is, type);
    }

    /// <summary>
    /// Produces HIERARCHY hierarchyRef OFFSET offSetExpr plus an optional within or across part;
    /// the offset is any SqlExpr, not only a literal, and the null default of withInAcross is
    /// wrapped by Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraLeadLagClause LeadLagClause(SqlName hierarchyRef, SqlExpr offSetExpr, OraLeadLagClauseWithinAcross withInAcross = default, Comments comments = default)
    {
        return CreateLeadLagClause(SqlEmit.Instance.Keyword(AST.Keyword.Hierarchy, comments), hierarchyRef, SqlEmit.Instance.Keyword(AST.Keyword.Offset, comments), offSetExpr, Option.New(withInAcross));
    }

    [ExcludeFromCodeCoverage]
    internal OraLeadLagClause CreateLeadLagClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword offset, SqlExpr offSetExpr, Option<OraLeadLagClauseWithinAcross> withInAcross)
    {
        return new OraLeadLagClause(hierarchy, hierarchyRef, offset, offSetExpr, withInAcross);
    }

    /// <summary>
    /// No token is created here, so there is no comments parameter; the across-ancestor node
    /// already carries its own keywords.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraLeadLagClauseAcross LeadLagClauseAcross(OraAcrossAncestor acrossAncestor)
    {
        return CreateLeadLagClauseAcross(acrossAncestor);
    }

    [ExcludeFromCodeCoverage]
    internal OraLeadLagClauseAcross CreateLeadLagClauseAcross(OraAcrossAncestor acrossAncestor)
    {
        return new OraLeadLagClauseAcross(acrossAncestor);
    }

    /// <summary>
    /// Produces ACROSS ANCESTOR AT LEVEL levelRef with an optional position part. ACROSS and
    /// ANCESTOR come from Instance as Oracle keywords while AT and LEVEL come from SqlEmit, which
    /// is why the internal method mixes OraKeyword and SqlKeyword parameters; all four tokens get
    /// the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraAcrossAncestor AcrossAncestor(SqlName levelRef, OraPositionFrom positionFrom = default, Comments comments = default)
    {
        return CreateAcrossAncestor(Instance.Keyword(Ast.Keyword.Across, comments), Instance.Keyword(Ast.Keyword.Ancestor, comments), SqlEmit.Instance.Keyword(AST.Keyword.At, comments), SqlEmit.Instance.Keyword(AST.Keyword.Level, comments), levelRef, Option.New(positionFrom));
    }

    [ExcludeFromCodeCoverage]
    internal OraAcrossAncestor CreateAcrossAncestor(OraKeyword across, OraKeyword ancestor, SqlKeyword at, SqlKeyword level, SqlName levelRef, Option<OraPositionFrom> positionFrom)
    {
        return new OraAcrossAncestor(across, ancestor, at, level, levelRef, positionFrom);
    }

    /// <summary>
    /// Creates the WITHIN keyword and places it before the level or parent keyword chosen by the
    /// caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraLeadLagClauseWith LeadLagClauseWith(OraLevelParentKeyword keyword, Comments comments = default)
    {
        return CreateLeadLagClauseWith(SqlEmit.Instance.Keyword(AST.Keyword.Within, comments), keyword);
    }

    [ExcludeFromCodeCoverage]
    internal OraLeadLagClauseWith CreateLeadLagClauseWith(SqlKeyword within, OraLevelParentKeyword keyword)
    {
        return new OraLeadLagClauseWith(within, keyword);
    }

    /// <summary>
    /// The functionName enum is turned into a token through Instance.LeadLagFunctionName, then the
    /// node takes the shape name ( calcMeasExpr ) OVER ( leadLagClause ). Two separate parenthesis
    /// pairs are produced by four distinct Punctuator calls, all sharing the comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraLeadLagExpression LeadLagExpression(LeadLagFunctionName functionName, SqlExpr calcMeasExpr, OraLeadLagClause leadLagClause, Comments comments = default)
    {
        return CreateLeadLagExpression(Instance.LeadLagFunctionName(functionName, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), calcMeasExpr, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments), SqlEmit.Instance.Keyword(AST.Keyword.Over, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), leadLagClause, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// lpar and rpar enclose the measure expression while lpar1 and rpar1 enclose the clause, so
    /// swapping the two pairs would move the parentheses around the wrong parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraLeadLagExpression CreateLeadLagExpression(OraLeadLagFunctionName functionName, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar1, OraLeadLagClause leadLagClause, SqlPunctuator rpar1)
    {
        return new OraLeadLagExpression(functionName, lpar, calcMeasExpr, rpar, over, lpar1, leadLagClause, rpar1);
    }

    /// <summary>
    /// Produces SQL % BULK_EXCEPTIONS followed by the final part; SQL and the percent sign come
    /// from SqlEmit, BULK_EXCEPTIONS from the Oracle keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlSqlBulkExceptions PlSqlBulkExceptions(OraPlSqlBulkExceptionsFinal finalPart, Comments comments = default)
    {
        return CreatePlSqlBulkExceptions(SqlEmit.Instance.Keyword(AST.Keyword.Sql, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Percent, comments), Instance.Keyword(Ast.Keyword.Bulk_Exceptions, comments), finalPart);
    }

    [ExcludeFromCodeCoverage]
    internal OraPlSqlBulkExceptions CreatePlSqlBulkExceptions(SqlKeyword sql, SqlPunctuator percent, OraKeyword bulk_Exceptions, OraPlSqlBulkExceptionsFinal finalPart)
    {
        return new OraPlSqlBulkExceptions(sql, percent, bulk_Exceptions, finalPart);
    }

    /// <summary>
    /// Final part made of a dot and COUNT; the dot is created as an Operator, not a Punctuator, to
    /// match the SqlOperator parameter.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlSqlBulkExceptionsCount PlSqlBulkExceptionsCount(Comments comments = default)
    {
        return CreatePlSqlBulkExceptionsCount(SqlEmit.Instance.Operator(AST.Operator.Dot, comments), SqlEmit.Instance.Keyword(AST.Keyword.Count, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraPlSqlBulkExceptionsCount CreatePlSqlBulkExceptionsCount(SqlOperator dot, SqlKeyword count)
    {
        return new OraPlSqlBulkExceptionsCount(dot, count);
    }

    /// <summary>
    /// The argument list comes first, then the dot and the caller's keyword. A null argumentList is
    /// replaced by SqlEmit.Instance.ArgumentList() called without arguments, so that list gets no
    /// comments; only the dot receives them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlSqlBulkExceptionsIndex PlSqlBulkExceptionsIndex(OraErrorCodeErrorIndexKeyword keyword, SqlArgumentList argumentList = default, Comments comments = default)
    {
        return CreatePlSqlBulkExceptionsIndex(argumentList ?? SqlEmit.Instance.ArgumentList(), SqlEmit.Instance.Operator(AST.Operator.Dot, comments), keyword);
    }

    [ExcludeFromCodeCoverage]
    internal OraPlSqlBulkExceptionsIndex CreatePlSqlBulkExceptionsIndex(SqlArgumentList argumentList, SqlOperator dot, OraErrorCodeErrorIndexKeyword keyword)
    {
        return new OraPlSqlBulkExceptionsIndex(argumentList, dot, keyword);
    }

    /// <summary>
    /// Creates POSITION and FROM and appends the caller's beginning-or-end keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPositionFrom PositionFrom(OraBeginningEndKeyword keyword, Comments comments = default)
    {
        return CreatePositionFrom(SqlEmit.Instance.Keyword(AST.Keyword.Position, comments), SqlEmit.Instance.Keyword(AST.Keyword.From, comments), keyword);
    }

    [ExcludeFromCodeCoverage]
    internal OraPositionFrom CreatePositionFrom(SqlKeyword position, SqlKeyword from, OraBeginningEndKeyword keyword)
    {
        return new OraPositionFrom(position, from, keyword);
    }

    /// <summary>
    /// Produces QUALIFY ( calcMeasExpr , qualifier ), with QUALIFY taken from the Oracle keyword
    /// set and the comma as a separate punctuator between the two inner parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraQdrExpression QdrExpression(SqlExpr calcMeasExpr, OraQualifier qualifier, Comments comments = default)
    {
        return CreateQdrExpression(Instance.Keyword(Ast.Keyword.Qualify, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), calcMeasExpr, SqlEmit.Instance.Punctuator(AST.Punctuator.Comma, comments), qualifier, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraQdrExpression CreateQdrExpression(OraKeyword qualify, SqlPunctuator lpar, SqlExpr calcMeasExpr, SqlPunctuator comma, OraQualifier qualifier, SqlPunctuator rpar)
    {
        return new OraQdrExpression(qualify, lpar, calcMeasExpr, comma, qualifier, rpar);
    }

    /// <summary>
    /// Builds hierarchyRef = memberExpr, using an Equal operator token between the hierarchy name
    /// and the member.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraQualifier Qualifier(SqlName hierarchyRef, OraMemberExpression memberExpr, Comments comments = default)
    {
        return CreateQualifier(hierarchyRef, SqlEmit.Instance.Operator(AST.Operator.Equal, comments), memberExpr);
    }

    [ExcludeFromCodeCoverage]
    internal OraQualifier CreateQualifier(SqlName hierarchyRef, SqlOperator equal, OraMemberExpression memberExpr)
    {
        return new OraQualifier(hierarchyRef, equal, memberExpr);
    }

    /// <summary>
    /// Produces HIERARCHY hierarchyRef ORDER BY list plus an optional within part. A null
    /// orderByClauses becomes Sequence.Empty, so the node always holds a sequence, while ORDER and
    /// BY are still created when that sequence has no entries.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraRankClause RankClause(SqlName hierarchyRef, Sequence<SqlOrderDirection, SqlComma> orderByClauses = default, OraWithInLevelParentAncestor withClause = default, Comments comments = default)
    {
        return CreateRankClause(SqlEmit.Instance.Keyword(AST.Keyword.Hierarchy, comments), hierarchyRef, SqlEmit.Instance.Keyword(AST.Keyword.Order, comments), SqlEmit.Instance.Keyword(AST.Keyword.By, comments), orderByClauses ?? Sequence<SqlOrderDirection, SqlComma>.Empty, Option.New(withClause));
    }

    [ExcludeFromCodeCoverage]
    internal OraRankClause CreateRankClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword order, SqlKeyword by, Sequence<SqlOrderDirection, SqlComma> orderByClauses, Option<OraWithInLevelParentAncestor> withClause)
    {
        return new OraRankClause(hierarchy, hierarchyRef, order, by, orderByClauses, withClause);
    }

    /// <summary>
    /// Produces functionName ( ) OVER ( rankClause ); the first two punctuators are adjacent,
    /// giving an empty pair of parentheses after the name, and the second pair encloses the clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraRankExpression RankExpression(SqlName functionName, OraRankClause rankClause, Comments comments = default)
    {
        return CreateRankExpression(functionName, SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments), SqlEmit.Instance.Keyword(AST.Keyword.Over, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), rankClause, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraRankExpression CreateRankExpression(SqlName functionName, SqlPunctuator lpar, SqlPunctuator rpar, SqlKeyword over, SqlPunctuator lpar2, OraRankClause rankClause, SqlPunctuator rpar2)
    {
        return new OraRankExpression(functionName, lpar, rpar, over, lpar2, rankClause, rpar2);
    }

    /// <summary>
    /// The node holds a single ROWNUM token from the Oracle keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraRowNumExpr RowNumExpr(Comments comments = default)
    {
        return CreateRowNumExpr(Instance.Keyword(Ast.Keyword.Rownum, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraRowNumExpr CreateRowNumExpr(OraKeyword rownum)
    {
        return new OraRowNumExpr(rownum);
    }

    /// <summary>
    /// Builds sequenceName . keyword, where the dot is an operator token and the keyword is the
    /// caller's choice.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraSeqCurrvalNextvalExpr SeqCurrvalNextvalExpr(SqlName sequenceName, OraCurrvalNextValKeyword keyword, Comments comments = default)
    {
        return CreateSeqCurrvalNextvalExpr(sequenceName, SqlEmit.Instance.Operator(AST.Operator.Dot, comments), keyword);
    }

    [ExcludeFromCodeCoverage]
    internal OraSeqCurrvalNextvalExpr CreateSeqCurrvalNextvalExpr(SqlName sequenceName, SqlOperator dot, OraCurrvalNextValKeyword keyword)
    {
        return new OraSeqCurrvalNextvalExpr(sequenceName, dot, keyword);
    }

    /// <summary>
    /// Creates only the HIERARCHY keyword; the hierarchy name and the share reference are passed
    /// through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraShareClause ShareClause(SqlName hierarchyRef, OraShareClauseRef shareClauseRef, Comments comments = default)
    {
        return CreateShareClause(SqlEmit.Instance.Keyword(AST.Keyword.Hierarchy, comments), hierarchyRef, shareClauseRef);
    }

    [ExcludeFromCodeCoverage]
    internal OraShareClause CreateShareClause(SqlKeyword hierarchy, SqlName hierarchyRef, OraShareClauseRef shareClauseRef)
    {
        return new OraShareClause(hierarchy, hierarchyRef, shareClauseRef);
    }

    /// <summary>
    /// Produces HIER_ANCESTOR ( memberExpression AT keyword expr ), where keyword is the caller's
    /// level-or-depth choice and expr follows it inside the parentheses.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraHierAncestorExpression HierAncestorExpression(OraMemberExpression memberExpression, OraLevelDepthKeyword keyword, SqlExpr expr, Comments comments = default)
    {
        return CreateHierAncestorExpression(Instance.Keyword(Ast.Keyword.Hier_Ancestor, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), memberExpression, SqlEmit.Instance.Keyword(AST.Keyword.At, comments), keyword, expr, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraHierAncestorExpression CreateHierAncestorExpression(OraKeyword hier_Ancestor, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlKeyword at, OraLevelDepthKeyword keyword, SqlExpr expr, SqlPunctuator rpar)
    {
        return new OraHierAncestorExpression(hier_Ancestor, lpar, memberExpression, at, keyword, expr, rpar);
    }

    /// <summary>
    /// Unlike LeadLagClause, no HIERARCHY keyword is made: the clause starts with the member
    /// expression, then OFFSET and the offset, and the optional part is wrapped by Option.New.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraHierLeadLagClause HierLeadLagClause(OraMemberExpression memberExpression, SqlExpr offSetExpr, OraWithInLevelParentAcross @with = default, Comments comments = default)
    {
        return CreateHierLeadLagClause(memberExpression, SqlEmit.Instance.Keyword(AST.Keyword.Offset, comments), offSetExpr, Option.New(@with));
    }

    [ExcludeFromCodeCoverage]
    internal OraHierLeadLagClause CreateHierLeadLagClause(OraMemberExpression memberExpression, SqlKeyword offset, SqlExpr offSetExpr, Option<OraWithInLevelParentAcross> @with)
    {
        return new OraHierLeadLagClause(memberExpression, offset, offSetExpr, @with);
    }

    /// <summary>
    /// The lead-or-lag keyword is supplied by the caller, so only the two parentheses around the
    /// clause are created here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraHierLeadLagExpression HierLeadLagExpression(OraHierLeadLagKeyword leadOrLag, OraHierLeadLagClause clause, Comments comments = default)
    {
        return CreateHierLeadLagExpression(leadOrLag, SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), clause, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraHierLeadLagExpression CreateHierLeadLagExpression(OraHierLeadLagKeyword leadOrLag, SqlPunctuator lpar, OraHierLeadLagClause clause, SqlPunctuator rpar)
    {
        return new OraHierLeadLagExpression(leadOrLag, lpar, clause, rpar);
    }

    /// <summary>
    /// Produces HIER_PARENT ( memberExpression ), with HIER_PARENT from the Oracle keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraHierParentExpression HierParentExpression(OraMemberExpression memberExpression, Comments comments = default)
    {
        return CreateHierParentExpression(Instance.Keyword(Ast.Keyword.Hier_Parent, comments), SqlEmit.Instance.Punctuator(AST.Punctuator.Lpar, comments), memberExpression, SqlEmit.Instance.Punctuator(AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraHierParentExpression CreateHierParentExpression(OraKeyword hier_Parent, SqlPunctuator lpar, OraMemberExpression memberExpression, SqlPunctuator rpar)
    {
        return new OraHierParentExpression(hier_Parent, lpar, memberExpression, rpar);
    }

    /// <summary>
    /// The node consists of the ALL keyword alone.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMemberExpressionAll MemberExpressionAll(Comments comments = default)
    {
        return CreateMemberExpressionAll(SqlEmit.Instance.Keyword(AST.Keyword.All, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraMemberExpressionAll CreateMemberExpressionAll(SqlKeyword all)
    {
        return new OraMemberExpressionAll(all);
    }

    /// <summary>
    /// Produces levelRef [ expr ] with bracket punctuators, and the bracketed part is restricted by
    /// type to a literal expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMemberExpressionExpr MemberExpressionExpr(SqlName levelRef, SqlLiteralExpr expr, Comments comments = default)
    {
        return CreateMemberExpressionExpr(levelRef, SqlEmit.Instance.Punctuator(AST.Punctuator.Lbracket, comments), expr, SqlEmit.Instance.Punctuator(AST.Punctuator.Rbracket, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraMemberExpressionExpr CreateMemberExpressionExpr(SqlName levelRef, SqlPunctuator lbracket, SqlLiteralExpr expr, SqlPunctuator rbracket)
    {
        return new OraMemberExpressionExpr(levelRef, lbracket, expr, rbracket);
    }

    /// <summary>
    /// Wraps the navigation expression without adding tokens, which is why no comments parameter
    /// exists.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMemberExpressionHier MemberExpressionHier(OraHierNavigationExpression hierNavigation)
    {
        return CreateMemberExpressionHier(hierNavigation);
    }

    [ExcludeFromCodeCoverage]
    internal OraMemberExpressionHier CreateMemberExpressionHier(OraHierNavigationExpression hierNavigation)
    {
        return new OraMemberExpressionHier(hierNavigation);
    }
}
