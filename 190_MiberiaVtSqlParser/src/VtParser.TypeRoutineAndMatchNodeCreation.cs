/*
 * Builds the Vt dialect's syntax-tree nodes for data types, routine and procedure headers,
 * cursors, epoch queries, CREATE TABLE options and MATCH clauses, using scanner tokens and child
 * nodes that are already built. Each factory turns raw tokens into keyword, punctuator or operator
 * atoms through ToAtom, and pairs item lists with their separating comma tokens through ToCommaSeq
 * before calling a node constructor. Several factories fall back to the ANSI base or a plainer
 * result when no Vt-only part is present, so plain input still produces base node types. Tokens
 * that stand for one of several keywords are resolved through the shared mapper field and get
 * their metadata from CreateAtomMetadata.
 */
using Zenletia.Common.AST;

using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;

using System.Collections.Generic;
using System.Numerics;

using AnsiAST = Miberia.AnsiSql.AST;
using Coco = Zenletia.Parsers.Coco;
namespace Miberia.Vt.Sql.Parser;

public partial class VtParser : SqlParser
{
    /// <summary>
    /// Resolves a type-alias token against the Vt alias set first. A result equal to the enum's
    /// default value is treated as no Vt match, and the token is handed to the ANSI base mapping
    /// instead.
    /// </summary>
    protected override AnsiAST.SqlTypeAliasKeywordBase ToSqlTypeAlias(Coco.Token tk)
    {
        var v = this.mapper.GetKeyword<VtTypeAlias>(tk, typeof(VtTypeAlias).Name);
        if (v == default(VtTypeAlias))
            return base.ToSqlTypeAlias(tk);

        // The token text is kept alongside the mapped alias, so the node reproduces the original
        // spelling.
        return new VtTypeAliasKeyword(tk.val, v, ref CreateAtomMetadata(tk));
    }
    protected virtual VtArrayType CreateArrayType(Coco.Token tkarray, VtComplexTypeDefinition arrayDefinition, AnsiAST.SqlDataTypeSize size)
    {
        return new VtArrayType(ToAtom(tkarray, AnsiAST.Keyword.Array), arrayDefinition, size);
    }
    protected virtual VtSetType CreateSetType(Coco.Token tkset, VtComplexTypeDefinition setDefinition, AnsiAST.SqlDataTypeSize size)
    {
        return new VtSetType(ToAtom(tkset, AnsiAST.Keyword.Set), setDefinition, size);
    }
    /// <summary>
    /// ToCommaSeq interleaves the element types with their commas. For example, two types separated
    /// by one comma give a sequence of two items and one separator, framed by the ltype and rtype
    /// atoms.
    /// </summary>
    protected virtual VtMapType CreateMapType(Coco.Token tkmap, Coco.Token ltype, IList<AnsiAST.SqlDataType> dataTypes, IList<Coco.Token> commas, Coco.Token rtype)
    {
        return new VtMapType(ToAtom(tkmap, AnsiAST.Keyword.Map), ToAtom(ltype, AnsiAST.Punctuator.Ltype), ToCommaSeq(dataTypes, commas), ToAtom(rtype, AnsiAST.Punctuator.Rtype));
    }
    /// <summary>
    /// The column definitions are the row's fields, held in a comma sequence between parentheses,
    /// in the same way as a column list.
    /// </summary>
    protected virtual VtRowType CreateRowType(Coco.Token tkrow, Coco.Token lpar, IList<AnsiAST.SqlColumnDefinition> columnDefinition, IList<Coco.Token> commas, Coco.Token rpar)
    {
        return new VtRowType(ToAtom(tkrow, AnsiAST.Keyword.Row), ToAtom(lpar, AnsiAST.Punctuator.Lpar), ToCommaSeq(columnDefinition, commas), ToAtom(rpar, AnsiAST.Punctuator.Rpar));
    }
    protected virtual VtRowExpression CreateRowExpression(Coco.Token tkrow, AnsiAST.SqlParenthesizedExpr parenthesizedExpr, AnsiAST.SqlAsCorrelationName correlationClause)
    {
        return new VtRowExpression(ToAtom(tkrow, AnsiAST.Keyword.Row), parenthesizedExpr, correlationClause);
    }


    /// <summary>
    /// Set literal elements are arbitrary expressions, paired with their commas and enclosed in
    /// bracket atoms.
    /// </summary>
    protected virtual VtSetExpression CreateSetExpression(Coco.Token tkset, Coco.Token lbracket, IList<AnsiAST.SqlExpr> expr, IList<Coco.Token> commas, Coco.Token rbracket)
    {
        return new VtSetExpression(ToAtom(tkset, AnsiAST.Keyword.Set), ToAtom(lbracket, AnsiAST.Punctuator.Lbracket), ToCommaSeq(expr, commas), ToAtom(rbracket, AnsiAST.Punctuator.Rbracket));
    }
    protected virtual VtTimezone CreateVtTimeZone(Coco.Token tktimezone)
    {
        return new VtTimezone(ToAtom(tktimezone, Keyword.Timezone));
    }
    protected virtual VtProjectionClause CreateProjectionClause(Coco.Token tkincludingExcluding, Coco.Token tkprojections)
    {
        return new VtProjectionClause(this.ToIncludingOrExcludingKeyword(tkincludingExcluding), ToAtom(tkprojections, Keyword.Projections));
    }
    /// <summary>
    /// A Vt LIKE source node is built only when an inherited-privileges clause is present.
    /// Otherwise the call goes to the three-argument overload rather than back into this method, so
    /// it does not recurse.
    /// </summary>
    protected virtual AnsiAST.SqlTableLikeClause CreateLikeClause(Coco.Token tklike, AnsiAST.SqlName name, IList<AnsiAST.SqlTableLikeClauseOption> options, VtInheritedPrivileges? inheritedPrivileges)
    {
        if (inheritedPrivileges is not null)
            return new VtLikeTableSource(ToAtom(tklike, AnsiAST.Keyword.Like), name, options.ToSeq(), inheritedPrivileges);

        return CreateLikeClause(tklike, name, options);
    }

    protected virtual VtEncodedByClause CreateEncodedByClause(Coco.Token tkencoded, Coco.Token tkby, IList<AnsiAST.SqlName> names, IList<Coco.Token> commas)
        => new VtEncodedByClause(ToAtom(tkencoded, Keyword.Encoded), ToAtom(tkby, AnsiAST.Keyword.By), ToCommaSeq(names, commas));

    protected virtual VtGroupedClause CreateGroupedClause(Coco.Token tkgrouped, Coco.Token lpar, IList<AnsiAST.SqlColumnDefinition> columnDefinition, IList<Coco.Token> commas, Coco.Token rpar)
        => new VtGroupedClause(ToAtom(tkgrouped, Keyword.Grouped), ToAtom(lpar, AnsiAST.Punctuator.Lpar), ToCommaSeq(columnDefinition, commas), ToAtom(rpar, AnsiAST.Punctuator.Rpar));

    /// <summary>
    /// Returns the bare name unchanged when the encoding, access-rank and grouped clauses are all
    /// absent. A caller can therefore receive either a plain SqlName or a VtColumnNameDefinition
    /// and must not assume the wrapper type.
    /// </summary>
    protected virtual AnsiAST.SqlName CreateColumnNameDefinition(
        AnsiAST.SqlName name,
        VtEncodingClause? encodingClause,
        VtAccessrankClause? accessrankClause,
        VtGroupedClause? groupedClause)
    {
        if (encodingClause is null
            && accessrankClause is null
            && groupedClause is null)
        {
            return name;
        }
        return new VtColumnNameDefinition(name, encodingClause, accessrankClause, groupedClause);
    }

    /// <summary>
    /// Produces the LATEST keyword atom that can fill the keyword side of the epoch choice below.
    /// </summary>
    protected virtual AnsiAST.SqlKeyword CreateLatestKeyword(Coco.Token tklatest)
        => ToAtom(tklatest, AnsiAST.Keyword.Latest);

    /// <summary>
    /// The epoch target is either the LATEST keyword or a signed numeric literal, carried as a
    /// Choice. The optional statement is the query that runs at that epoch.
    /// </summary>
    protected virtual VtEpochQuery CreateEpoch(Coco.Token tkAt, Coco.Token tkepoch, Choice<AnsiAST.SqlKeyword, AnsiAST.SqlSignedNumericLiteral> latestOrNumericLiteral, AnsiAST.SqlStat? query)
        => new VtEpoch(ToAtom(tkAt, AnsiAST.Keyword.At), ToAtom(tkepoch, Keyword.Epoch), latestOrNumericLiteral, query);

    /// <summary>
    /// Uses the same base type as the epoch form, but the point in time comes from an arbitrary
    /// expression after AT TIME.
    /// </summary>
    protected virtual VtEpochQuery CreateEpochTime(Coco.Token tkAt, Coco.Token tktime, AnsiAST.SqlExpr expression, AnsiAST.SqlStat? query)
        => new VtEpochTime(ToAtom(tkAt, AnsiAST.Keyword.At), ToAtom(tktime, AnsiAST.Keyword.Time), expression, query);

    /// <summary>
    /// A Vt clause node is built only if at least one of the five Vt-only parts is present. The
    /// column list and the AS token alone do not force it. For example, a column list plus a
    /// subquery with every other part null takes the base path.
    /// </summary>
    protected virtual AnsiAST.SqlAsSubqueryClause CreateAsSubqueryClause(
        AnsiAST.SqlColumnNameList? columnList,
        VtInheritedPrivileges? inheritedPrivileges, AnsiAST.SqlCreateTableOnCommit? onCommit,
        Coco.Token? aas,
        VtEpochQuery? epochClause,
        AnsiAST.SqlSubQuery subquery,
        VtEncodedByClause? encodedClause,
        VtSegmentationSpec? segmentationSpec)
    {
        if (inheritedPrivileges is null
            && onCommit is null
            && epochClause is null
            && encodedClause is null
            && segmentationSpec is null)
        {
            // The base form is built with no data-filling option, because this path never takes
            // one.
            return base.CreateAsSubqueryClause(columnList, aas, subquery, dataFillingOption: null);
        }

        // The slot after the subquery is passed as default, which matches the base path's null
        // data-filling option.
        return new VtAsSubqueryClause(columnList, inheritedPrivileges, onCommit, ToAtom(aas, AnsiAST.Keyword.Aas), epochClause, subquery, default, encodedClause, segmentationSpec);
    }

    protected virtual VtRoutineBodyCompoundStat CreateRoutineBodyCompoundStat(AnsiAST.SqlStat statement)
        => new(statement);
    protected virtual VtViewInheritedPrivileges CreateViewInheritedPrivileges(VtInheritedPrivileges privileges)
        => new(privileges);
    protected AnsiAST.SqlProcedureStart CreateProcedureStart(
        Coco.Token create,
        IList<AnsiAST.SqlStartOption> startOptions,
        Coco.Token procedure,
        AnsiAST.SqlIfNotExists ifNotExists)
        => new VtCreateProcedureStart(ToAtom(create, AnsiAST.Keyword.Create), startOptions.ToSeq(), ToAtom(procedure, AnsiAST.Keyword.Procedure), ifNotExists);
    protected virtual VtExternalRoutineBody CreateExternalRoutineBody(AnsiAST.SqlLiteralExpr externalName, Coco.Token language, AnsiAST.SqlLiteralExpr languageName, Coco.Token user, AnsiAST.SqlLiteralExpr userName)
    {
        return new VtExternalRoutineBody(externalName, ToAtom(language, AnsiAST.Keyword.Language), languageName, ToAtom(user, AnsiAST.Keyword.User), userName);
    }

    protected virtual VtSpecificLanguage CreateVtSpecificLanguage(Coco.Token language)
        => new(ToLanguageNameKeyword(language));
    /// <summary>
    /// A null token yields null. Unlike the type-alias lookup, the mapped value is used as it is,
    /// with no fallback when it equals the default.
    /// </summary>
    VtLanguageNameKeyword? ToLanguageNameKeyword(Coco.Token tk)
    {
        if (tk is null) return null;
        var v = this.mapper.GetKeyword<VtLanguageNameKeywords>(tk, typeof(VtLanguageNameKeywords).Name);
        return new VtLanguageNameKeyword(tk.val, v, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// The optional scope and temp tokens go through converters, so an absent LOCAL/GLOBAL yields a
    /// null keyword rather than an atom. The ON COMMIT part is passed through as built.
    /// </summary>
    protected virtual VtIntoClause CreateVtIntoClause(Coco.Token tkint, Coco.Token? scope, Coco.Token? temp, Coco.Token table, IList<AnsiAST.SqlArgumentBase> args0, IList<Coco.Token> commas0, VtOnCommitScope? commit)
        => new(ToAtom(tkint, AnsiAST.Keyword.Into), ToLocalGlobalKeyword(scope), CreateTempOrTemporaryKeyword(temp), ToAtom(table, AnsiAST.Keyword.Table), ToCommaSeq(args0, commas0), commit);

    protected virtual VtOnCommitScope CreateOnCommitScope(Coco.Token ontk, Coco.Token commitkey, Coco.Token? delprestk, Coco.Token rowstk)
        => new(ToAtom(ontk, AnsiAST.Keyword.On), ToAtom(commitkey, AnsiAST.Keyword.Commit), ToDeletePreserveKeyword(delprestk), ToAtom(rowstk, AnsiAST.Keyword.Rows));


    /// <summary>
    /// This overload builds a bound cursor declaration, which can carry properties, parameters, a
    /// FOR target and an updatability clause.
    /// </summary>
    protected virtual AnsiAST.ISqlTopLevelStatement CreateCursorDeclare(
        Coco.Token tkDeclare,
        AnsiAST.SqlName name,
        AnsiAST.SqlCursorProperties? cp,
        AnsiAST.SqlParameterList? args,
        Coco.Token? tkFor,
        AnsiAST.SqlCursorSetQueryOrName? setQueryOrName,
        AnsiAST.SqlUpdatabilityClause? uc)
        => new VtCursorBoundDeclare(ToAtom(tkDeclare, AnsiAST.Keyword.Declare), name, cp, args, ToAtom(tkFor, AnsiAST.Keyword.For), setQueryOrName, uc);
    /// <summary>
    /// A named argument joins its name and value with a colon-assign operator atom.
    /// </summary>
    protected virtual AnsiAST.SqlArgumentBase CreateArgument(AnsiAST.SqlName name, Coco.Token colonassign, AnsiAST.SqlExpr value)
        => new VtValueArgument(name, ToAtom(colonassign, AnsiAST.Operator.ColonAssign), value);
    /// <summary>
    /// This overload builds an unbound cursor declaration that has only a name and a data type. The
    /// four trailing slots are left as default.
    /// </summary>
    protected virtual AnsiAST.ISqlTopLevelStatement CreateCursorDeclare(
        Coco.Token kdeclare,
        AnsiAST.SqlName name,
        AnsiAST.SqlDataType type)
        => new VtCursorUnboundDeclare(ToAtom(kdeclare, AnsiAST.Keyword.Declare), name, type, default, default, default, default);


    /// <summary>
    /// The fetch node is built with the target variables first, then the colon-assign operator,
    /// then FETCH and the cursor name, following that order in the input.
    /// </summary>
    protected virtual AnsiAST.ISqlTopLevelStatement CreateFetchStatement(AnsiAST.SqlNameList variables, Coco.Token pca, Coco.Token tf, AnsiAST.SqlName cursorname)
        => new VtCursorFetchStatement(variables, ToAtom(pca, AnsiAST.Operator.ColonAssign), ToAtom(tf, Keyword.Fetch), cursorname);

    /// <summary>
    /// Opening a bound cursor passes an optional argument list. The cursor name is converted to a
    /// referenced name, and no USING clause is set.
    /// </summary>
    protected virtual AnsiAST.ISqlTopLevelStatement CreateOpenStatement(Coco.Token tkOpen, AnsiAST.SqlName name, AnsiAST.SqlArgumentList? al)
        => new VtCursorBoundOpenStatement(ToAtom(tkOpen, AnsiAST.Keyword.Open), ToReferencedName(name), al, default(AnsiAST.SqlUsing?));


    /// <summary>
    /// Opening an unbound cursor supplies its query after FOR instead of arguments, and again sets
    /// no USING clause.
    /// </summary>
    protected virtual AnsiAST.ISqlTopLevelStatement CreateOpenStatement(Coco.Token tkOpen, AnsiAST.SqlName name, Coco.Token tkfor, AnsiAST.ISqlQuery query)
        => new VtCursorUnboundOpenStatement(ToAtom(tkOpen, AnsiAST.Keyword.Open), ToReferencedName(name), ToAtom(tkfor, Keyword.For), query, default(AnsiAST.SqlUsing?));

    /// <summary>
    /// Returns null for an absent scope token. Otherwise the mapper resolves which of LOCAL or
    /// GLOBAL the token is.
    /// </summary>
    private VtLocalGlobalKeyword? ToLocalGlobalKeyword(Coco.Token? scope)
    {
        if (scope is null) return null;
        var v = this.mapper.GetKeyword<VtLocalGlobal>(scope, typeof(VtLocalGlobal).Name);
        return new VtLocalGlobalKeyword(scope.val, v, ref CreateAtomMetadata(scope));
    }
    /// <summary>
    /// Returns null when ON COMMIT has no DELETE or PRESERVE token. Otherwise the token is mapped
    /// to the matching keyword.
    /// </summary>
    private VtDeletePreserveKeyword? ToDeletePreserveKeyword(Coco.Token? delprestk)
    {
        if (delprestk is null) return null;
        var v = this.mapper.GetKeyword<VtDeletePreserve>(delprestk, typeof(VtDeletePreserve).Name);
        return new VtDeletePreserveKeyword(delprestk.val, v, ref CreateAtomMetadata(delprestk));
    }
    private VtMatchClause CreateMatchClause(Coco.Token matchKey, VtMatchClauseBody matchBody)
        => new(ToAtom(matchKey, AnsiAST.Keyword.Match), matchBody);
    /// <summary>
    /// The MATCH body holds an optional partition, then the order-by, DEFINE, PATTERN and rule
    /// parts inside one pair of parentheses.
    /// </summary>
    private VtMatchClauseBody CreateMatchClauseBody(Coco.Token lpar, AnsiAST.SqlWindowPartitionClause? partition, AnsiAST.SqlOrderBy orderBy, VtDefineEvent define, VtPatternClause pattern, VtMatchRule rule, Coco.Token rpar)
        => new(ToAtom(lpar, AnsiAST.Punctuator.Lpar), partition, orderBy, define, pattern, rule, ToAtom(rpar, AnsiAST.Punctuator.Rpar));
    /// <summary>
    /// DEFINE collects its comma-separated event clauses, each of which is built by
    /// CreateDefineBodyClause.
    /// </summary>
    private VtDefineEvent CreateDefineEvent(Coco.Token defineKey, IList<VtDefineBodyClauses> elements, IList<Coco.Token> commas)
        => new(ToAtom(defineKey, Keyword.Define), ToCommaSeq(elements, commas));
    /// <summary>
    /// Each event definition binds a name to a condition expression through an AS atom.
    /// </summary>
    private VtDefineBodyClauses CreateDefineBodyClause(AnsiAST.SqlName name, Coco.Token aas, AnsiAST.SqlExpr expr)
        => new(name, ToAtom(aas, AnsiAST.Keyword.Aas), expr);
    /// <summary>
    /// The pattern clause binds a name through AS to a parenthesized regex node.
    /// </summary>
    private VtPatternClause CreatePatternClause(Coco.Token pattern, AnsiAST.SqlName name, Coco.Token aas, VtParenthesizedRegex regex)
        => new(ToAtom(pattern, Keyword.Pattern), name, ToAtom(aas, AnsiAST.Keyword.Aas), regex);
}
