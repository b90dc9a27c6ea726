/*
 * Builds Oracle-flavoured SQL syntax-tree nodes for member expressions, SHARE OF and WITHIN
 * clauses, FOR UPDATE, IDENTIFIED BY, ILM, conditional and multi-table INSERT, and IS EMPTY and IS
 * OF type predicates. Each node has a public factory and an internal Create method. The factory
 * makes the node's fixed keyword and punctuator tokens, turns null optional arguments into empty
 * Option or Sequence values, and resolves nullable bool switches against class-level defaults. The
 * Create method then only calls the node's constructor. Keywords from the shared ANSI set come
 * from SqlEmit.Instance, while Oracle-only keywords and nested Oracle nodes come from the Instance
 * member. Where a factory takes comments, every token it builds gets that same value.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// Object that contains the SQL Ora specific fabric methods based on
/// SQL ast.
/// </summary>
public partial class OraEmit : Emit
{
    /// <summary>
    /// Every factory here is marked so coverage tools skip it. A missing currentMember is replaced
    /// by a new CurrentMember node from Instance, so calling with no argument still passes a built
    /// member to the Create step.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMemberExpressionMember MemberExpressionMember(OraCurrentMember currentMember = null)
    {
        var ccurrentMember = currentMember ?? Instance.CurrentMember();
        return CreateMemberExpressionMember(ccurrentMember);
    }

    /// <summary>
    /// The internal Create methods add no defaults or checks: whatever arrives, null included, goes
    /// straight to the constructor, so callers of these must pass fully prepared parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraMemberExpressionMember CreateMemberExpressionMember(OraCurrentMember currentMember)
    {
        OraMemberExpressionMember result = new(currentMember);
        return result;
    }

    /// <summary>
    /// The node wraps only the ANSI NULL keyword, so the caller's only choice is which comments
    /// attach to it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMemberExpressionNull MemberExpressionNull(Comments comments = default)
    {
        return CreateMemberExpressionNull(SqlEmit.Instance.Keyword(AnsiKeyword.Null, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraMemberExpressionNull CreateMemberExpressionNull(SqlKeyword @null)
    {
        OraMemberExpressionNull result = new(@null);
        return result;
    }

    /// <summary>
    /// The LEVEL keyword is made here and placed before the caller's level name, in the same order
    /// as the Create parameters.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraShareClauseRefLevel ShareClauseRefLevel(SqlName levelRef, Comments comments = default)
    {
        return CreateShareClauseRefLevel(SqlEmit.Instance.Keyword(AnsiKeyword.Level, comments), levelRef);
    }

    [ExcludeFromCodeCoverage]
    internal OraShareClauseRefLevel CreateShareClauseRefLevel(SqlKeyword level, SqlName levelRef)
    {
        OraShareClauseRefLevel result = new(level, levelRef);
        return result;
    }

    /// <summary>
    /// The MEMBER keyword is made here and precedes the caller's member expression in the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraShareClauseRefMember ShareClauseRefMember(OraMemberExpression memberExpr, Comments comments = default)
    {
        return CreateShareClauseRefMember(SqlEmit.Instance.Keyword(AnsiKeyword.Member, comments), memberExpr);
    }

    [ExcludeFromCodeCoverage]
    internal OraShareClauseRefMember CreateShareClauseRefMember(SqlKeyword member, OraMemberExpression memberExpr)
    {
        OraShareClauseRefMember result = new(member, memberExpr);
        return result;
    }

    /// <summary>
    /// PARENT is an Oracle-only keyword, so it comes from Instance and the Ast keyword set rather
    /// than from SqlEmit, like LEVEL and MEMBER above.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraShareClauseRefParent ShareClauseRefParent(Comments comments = default)
    {
        return CreateShareClauseRefParent(Instance.Keyword(Ast.Keyword.Parent, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraShareClauseRefParent CreateShareClauseRefParent(OraKeyword parent)
    {
        OraShareClauseRefParent result = new(parent);
        return result;
    }

    /// <summary>
    /// WITHIN is placed before a Choice holding either a level/parent keyword node or an
    /// across-ancestor node. The choice passes through untouched, so the caller decides which
    /// branch is set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraWithInLevelParentAcross WithInLevelParentAcross(Choice<OraLevelParentKeyword,OraAcrossAncestor> clause, Comments comments = default)
    {
        return CreateWithInLevelParentAcross(SqlEmit.Instance.Keyword(AnsiKeyword.Within, comments), clause);
    }

    [ExcludeFromCodeCoverage]
    internal OraWithInLevelParentAcross CreateWithInLevelParentAcross(SqlKeyword within, Choice<OraLevelParentKeyword,OraAcrossAncestor> clause)
    {
        OraWithInLevelParentAcross result = new(within, clause);
        return result;
    }

    /// <summary>
    /// Builds SHARE_OF ( measure clause ): the Oracle keyword and both ANSI parentheses share one
    /// comments value. The measure expression and the share clause sit between the parentheses in
    /// that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraShareOfExpression ShareOfExpression(SqlExpr calMeasExpr, OraShareClause shareClause, Comments comments = default)
    {
        return CreateShareOfExpression(Instance.Keyword(Ast.Keyword.Share_of, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), calMeasExpr, shareClause, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraShareOfExpression CreateShareOfExpression(OraKeyword share_of, SqlPunctuator lpar, SqlExpr calMeasExpr, OraShareClause shareClause, SqlPunctuator rpar)
    {
        OraShareOfExpression result = new(share_of, lpar, calMeasExpr, shareClause, rpar);
        return result;
    }
  
    /// <summary>
    /// This is the same WITHIN shape as WithInLevelParentAcross, but the second choice branch is an
    /// ancestor-at-level node instead of an across-ancestor node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraWithInLevelParentAncestor WithInLevelParentAncestor(Choice<OraLevelParentKeyword, OraAncestorAtLevel> withValue, Comments comments = default)
    {
        return CreateWithInLevelParentAncestor(SqlEmit.Instance.Keyword(AnsiKeyword.Within, comments), withValue);
    }

    [ExcludeFromCodeCoverage]
    internal OraWithInLevelParentAncestor CreateWithInLevelParentAncestor(SqlKeyword within, Choice<OraLevelParentKeyword,OraAncestorAtLevel> withValue)
    {
        OraWithInLevelParentAncestor result = new(within, withValue);
        return result;
    }

    /// <summary>
    /// A null exprList becomes an empty sequence, so ExprList() with no arguments still yields both
    /// parentheses with nothing between them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraExprList ExprList(Sequence<SqlExpr, SqlComma> exprList = null, Comments comments = default)
    {
        return CreateExprList(
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
            exprList ?? Sequence<SqlExpr, SqlComma>.Empty,
            SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraExprList CreateExprList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> exprList, SqlPunctuator rpar)
    {
        OraExprList result = new(lpar, exprList, rpar);
        return result;
    }

    /// <summary>
    /// FORCE is made here and precedes the caller's string literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraForceString ForceString(SqlLiteral @string, Comments comments = default)
    {
        return CreateForceString(SqlEmit.Instance.Keyword(AnsiKeyword.Force, comments), @string);
    }

    [ExcludeFromCodeCoverage]
    internal OraForceString CreateForceString(SqlKeyword force, SqlLiteral @string)
    {
        OraForceString result = new(force, @string);
        return result;
    }

    /// <summary>
    /// The nullable of flag follows a rule shared with the other bool switches below. Null takes
    /// forUpdateClauseOfDefaultValue; otherwise the given value is used. True creates the OF
    /// keyword and false leaves an empty Option. For example, of: false omits OF whatever the
    /// default is. The expression and the wait option are wrapped with Option.New, and a null name
    /// list becomes an empty sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraForUpdateClause ForUpdateClause(SqlLockStrengthBase lockStrength, bool? of = default, SqlExpr expr = null, Sequence<SqlName, SqlComma> nameSequence = null, OraNowaitOrWaitOrSkipLocked nowaitWaitSkipLocked = null, Comments comments = default)
    {
        return CreateForUpdateClause(
            SqlEmit.Instance.Keyword(AnsiKeyword.For, comments),
            lockStrength,
            (of is null ? forUpdateClauseOfDefaultValue : of!.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Of,comments) : Option<SqlKeyword>.Empty,
            Option.New(expr),
            nameSequence ?? Sequence<SqlName, SqlComma>.Empty,
            Option.New(nowaitWaitSkipLocked));
    }

    [ExcludeFromCodeCoverage]
    internal OraForUpdateClause CreateForUpdateClause(SqlKeyword @for, SqlLockStrengthBase lockStrength, Option<SqlKeyword> of, Option<SqlExpr> expr, Sequence<SqlName, SqlComma> nameSequence, Option<OraNowaitOrWaitOrSkipLocked> nowaitWaitSkipLocked)
    {
        OraForUpdateClause result = new(@for, lockStrength, of, expr, nameSequence, nowaitWaitSkipLocked);
        return result;
    }

    /// <summary>
    /// No keyword is made here. The IDENTIFIED BY tokens live inside identifiedByPassword, which
    /// IdentifiedByPasswordClause builds, and only the database-link authentication part is
    /// optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIdentifiedByClause IdentifiedByClause(SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword, OraDbLinkAuthenticationClause dbLinkAuthentication = null)
    {
        return CreateIdentifiedByClause(userName, identifiedByPassword, Option.New(dbLinkAuthentication));
    }

    [ExcludeFromCodeCoverage]
    internal OraIdentifiedByClause CreateIdentifiedByClause(SqlExpr userName, OraIdentifiedByPasswordClause identifiedByPassword, Option<OraDbLinkAuthenticationClause> dbLinkAuthentication)
    {
        OraIdentifiedByClause result = new(userName, identifiedByPassword, dbLinkAuthentication);
        return result;
    }

    /// <summary>
    /// IDENTIFIED comes from the Oracle keyword set and BY from the ANSI one. The password is a
    /// Choice between a plain expression and a VALUES password node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIdentifiedByPasswordClause IdentifiedByPasswordClause(Choice<SqlExpr, OraValuesPassword> password, Comments comments = default)
    {
        return CreateIdentifiedByPasswordClause(Instance.Keyword(Ast.Keyword.Identified, comments), SqlEmit.Instance.Keyword(AnsiKeyword.By, comments), password);
    }

    [ExcludeFromCodeCoverage]
    internal OraIdentifiedByPasswordClause CreateIdentifiedByPasswordClause(OraKeyword identified, SqlKeyword by, Choice<SqlExpr, OraValuesPassword> password)
    {
        OraIdentifiedByPasswordClause result = new(identified, by, password);
        return result;
    }

    /// <summary>
    /// A null constraint sequence is replaced by one built with
    /// Instance.ColumnConstraintSequence(), so the Create step is not handed a null for that part.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIdentWithColumnConstraintSeq IdentWithColumnConstraintSeq(SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence = null)
    {
        return CreateIdentWithColumnConstraintSeq(
              attribute
            , inlineConstraintSequence ?? Instance.ColumnConstraintSequence()
        );
    }

    [ExcludeFromCodeCoverage]
    internal OraIdentWithColumnConstraintSeq CreateIdentWithColumnConstraintSeq(SqlName attribute, OraColumnConstraintSequence inlineConstraintSequence)
    {
        OraIdentWithColumnConstraintSeq result = new(attribute, inlineConstraintSequence);
        return result;
    }

    /// <summary>
    /// Builds ILM ( choice ), where the choice is one of an add-policy clause, a
    /// delete/enable/disable policy node, or the all-keyword variant. The ILM keyword comes from
    /// the Oracle set and the parentheses from the ANSI set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIlmClause IlmClause(Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, Comments comments = default)
    {
        return CreateIlmClause(Instance.Keyword(Ast.Keyword.Ilm, comments), SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), indexIlmClauseChoice, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraIlmClause CreateIlmClause(OraKeyword ilm, SqlPunctuator lpar, Choice<OraAddPolicyClause, OraDeleteOrEnableOrDisablePolicy, OraDeleteDisableEnableAllKeyword> indexIlmClauseChoice, SqlPunctuator rpar)
    {
        OraIlmClause result = new(ilm, lpar, indexIlmClauseChoice, rpar);
        return result;
    }

    /// <summary>
    /// All four parts are optional. A null item sequence becomes empty and the others are wrapped
    /// in Option, so the empty-or-not decision is left to CreateConditionalInsertClause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraConditionalInsertClause ConditionalInsertClause(OraFirstAllKeyword keyword = null, Sequence<OraConditionalInsertItem> conditionalItem = null, OraConditionalInsertElse @else = null, SqlSubQuery subQuery = null)
    {
        return CreateConditionalInsertClause(
            Option.New(keyword),
            conditionalItem ?? Sequence<OraConditionalInsertItem>.Empty,
            Option.New(@else),
            Option.New(subQuery));
    }

    [ExcludeFromCodeCoverage]
    internal OraConditionalInsertClause CreateConditionalInsertClause(Option<OraFirstAllKeyword> keyword, Sequence<OraConditionalInsertItem> conditionalItem, Option<OraConditionalInsertElse> @else, Option<SqlSubQuery> subQuery)
    {
        // When no part is present (no keyword, no items, no ELSE, no subquery), the constructor
        // overload that takes a LocationInfo by reference is used with a default value. If any one
        // part is present, the ordinary constructor is chosen instead.
        if (!keyword.HasValue && conditionalItem.IsEmpty && !@else.HasValue && !subQuery.HasValue)
        {
            // A local variable is needed because a ref argument must be a variable, not a default
            // literal.
            LocationInfo locationInfo = default;
            OraConditionalInsertClause result = new(keyword, conditionalItem, @else, subQuery, ref locationInfo);
            return result;
        }
        else
        {
            OraConditionalInsertClause result = new(keyword, conditionalItem, @else, subQuery);
            return result;
        }
    }

    /// <summary>
    /// The ELSE keyword is followed by its insert bodies. A null list yields ELSE with no bodies.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraConditionalInsertElse ConditionalInsertElse(Sequence<SqlInsertIntoBody> elseMultiInsert = null, Comments comments = default)
    {
        return CreateConditionalInsertElse(SqlEmit.Instance.Keyword(AnsiKeyword.Else, comments), elseMultiInsert ?? Sequence<SqlInsertIntoBody>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal OraConditionalInsertElse CreateConditionalInsertElse(SqlKeyword @else, Sequence<SqlInsertIntoBody> elseMultiInsert)
    {
        OraConditionalInsertElse result = new(@else, elseMultiInsert);
        return result;
    }

    /// <summary>
    /// Builds WHEN condition THEN bodies, with both keywords made here around the caller's
    /// condition. A null body list becomes empty, giving a WHEN…THEN with no inserts after it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraConditionalInsertItem ConditionalInsertItem(SqlExpr condition, Sequence<SqlInsertIntoBody> multiInsert = null, Comments comments = default)
    {
        return CreateConditionalInsertItem(SqlEmit.Instance.Keyword(AnsiKeyword.When, comments), condition, SqlEmit.Instance.Keyword(AnsiKeyword.Then, comments), multiInsert ?? Sequence<SqlInsertIntoBody>.Empty);
    }

    [ExcludeFromCodeCoverage]
    internal OraConditionalInsertItem CreateConditionalInsertItem(SqlKeyword when, SqlExpr condition, SqlKeyword then, Sequence<SqlInsertIntoBody> multiInsert)
    {
        OraConditionalInsertItem result = new(when, condition, then, multiInsert);
        return result;
    }

    /// <summary>
    /// A null argument is replaced by SqlEmit's own InsertColumnList(), so the Oracle node wraps an
    /// ANSI column list in both cases.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraInsertColumnList InsertColumnList(SqlInsertColumnList insertColumnList = null)
    {
        var cinsertColumnList = insertColumnList ?? SqlEmit.Instance.InsertColumnList();
        return CreateInsertColumnList(cinsertColumnList);
    }

    [ExcludeFromCodeCoverage]
    internal OraInsertColumnList CreateInsertColumnList(SqlInsertColumnList insertColumnList)
    {
        OraInsertColumnList result = new(insertColumnList);
        return result;
    }

    /// <summary>
    /// INTO is controlled by the nullable into flag, and insertIntoBodyIntoDefaultValue is used
    /// when that flag is null. For example, into: true puts the INTO keyword before the insertion
    /// target. Alias, values body and error-logging clause become Options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraInsertIntoBody InsertIntoBody(SqlInsertionTarget insertionTarget, bool? into = default, SqlName alias = null, SqlInsertIntoValues insertBody = null, OraErrorLoggingClause errorLogging = null, Comments comments = default)
    {
        return CreateInsertIntoBody((into is null ? insertIntoBodyIntoDefaultValue : into!.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Into,comments) : Option<SqlKeyword>.Empty, insertionTarget, Option.New(alias), Option.New(insertBody), Option.New(errorLogging));
    }

    [ExcludeFromCodeCoverage]
    internal OraInsertIntoBody CreateInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlName> alias, Option<SqlInsertIntoValues> insertBody, Option<OraErrorLoggingClause> errorLogging)
    {
        OraInsertIntoBody result = new(into, insertionTarget, alias, insertBody, errorLogging);
        return result;
    }

    /// <summary>
    /// The table factor is passed on as is. Nothing is defaulted or wrapped.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraInsertionTargetTableExpression InsertionTargetTableExpression(SqlTableFactor tableExpression)
    {
        return CreateInsertionTargetTableExpression(tableExpression);
    }

    [ExcludeFromCodeCoverage]
    internal OraInsertionTargetTableExpression CreateInsertionTargetTableExpression(SqlTableFactor tableExpression)
    {
        OraInsertionTargetTableExpression result = new(tableExpression);
        return result;
    }

    /// <summary>
    /// VALUES is always emitted. The opening and closing parentheses are each controlled by their
    /// own nullable flag and class default, independently of each other. A null value list becomes
    /// empty, and the column list, override, RETURNING and USING parts become Options in that
    /// order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraInsertValuesConstructor InsertValuesConstructor(SqlInsertColumnList columnList = null, SqlOverrideClause overrideClause = null, bool? lpar = default, Sequence<SqlExpr, SqlComma> tableValueConstructor = null, bool? rpar = default, OraReturningClause returningClause = null, SqlUsing usingClause = null, Comments comments = default)
    {
        return CreateInsertValuesConstructor(
            Option.New(columnList),
             Option.New(overrideClause),
             SqlEmit.Instance.Keyword(AnsiKeyword.Values,comments),
             (lpar is null ? insertValuesConstructorLparDefaultValue : lpar!.Value) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments) : Option<SqlPunctuator>.Empty,
             tableValueConstructor ?? Sequence<SqlExpr, SqlComma>.Empty,
             (rpar is null ? insertValuesConstructorRparDefaultValue : rpar!.Value) ? SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments) : Option<SqlPunctuator>.Empty,
             Option.New(returningClause),
             Option.New(usingClause));
    }

    [ExcludeFromCodeCoverage]
    internal OraInsertValuesConstructor CreateInsertValuesConstructor(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<OraReturningClause> returningClause, Option<SqlUsing> usingClause)
    {
        OraInsertValuesConstructor result = new(columnList, overrideClause, values, lpar, tableValueConstructor, rpar, returningClause, usingClause);
        return result;
    }

    /// <summary>
    /// The ALL keyword comes first, a null body list becomes empty, and the trailing subquery is
    /// optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraMultiTableInsertAll MultiTableInsertAll(Sequence<SqlInsertIntoBody> multiInsert = null, SqlSubQuery subQuery = null, Comments comments = default)
    {
        return CreateMultiTableInsertAll(SqlEmit.Instance.Keyword(AnsiKeyword.All, comments), multiInsert ?? Sequence<SqlInsertIntoBody>.Empty, Option.New(subQuery));
    }

    [ExcludeFromCodeCoverage]
    internal OraMultiTableInsertAll CreateMultiTableInsertAll(SqlKeyword all, Sequence<SqlInsertIntoBody> multiInsert, Option<SqlSubQuery> subQuery)
    {
        OraMultiTableInsertAll result = new(all, multiInsert, subQuery);
        return result;
    }

    /// <summary>
    /// Parts are passed in text order: the tested expression, IS, the optional NOT node, then
    /// EMPTY. Both keywords share the comments value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIsEmptyPredicate IsEmptyPredicate(SqlExpr predicative, SqlNotKeywordBase not = null, Comments comments = default)
    {
        return CreateIsEmptyPredicate(predicative,SqlEmit.Instance.Keyword(AnsiKeyword.Is,comments),Option.New(not),SqlEmit.Instance.Keyword(AnsiKeyword.Empty,comments));
    }

    [ExcludeFromCodeCoverage]
    internal OraIsEmptyPredicate CreateIsEmptyPredicate(SqlExpr predicative, SqlKeyword @is, Option<SqlNotKeywordBase> not, SqlKeyword empty)
    {
        OraIsEmptyPredicate result = new(predicative, @is, not, empty);
        return result;
    }

    /// <summary>
    /// Arguments follow text order: optional ELEMENT, IS, OF, optional TYPE, then ( ONLY datatype
    /// ). The ELEMENT and TYPE flags fall back to isOfTypeElementDefaultValue and
    /// isOfTypeTypeDefaultValue when null, while ONLY and both parentheses are always created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraIsOfType IsOfType(SqlDataType dataType, bool? element = default, bool? type = default, Comments comments = default)
    {
        return CreateIsOfType((element is null ? isOfTypeElementDefaultValue : element!.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Element,comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Is,comments), SqlEmit.Instance.Keyword(AnsiKeyword.Of,comments), (type is null ? isOfTypeTypeDefaultValue : type!.Value) ? SqlEmit.Instance.Keyword(AnsiKeyword.Type,comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar,comments), SqlEmit.Instance.Keyword(AnsiKeyword.Only,comments), dataType, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar,comments));
    }
}
