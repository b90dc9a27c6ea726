namespace Miberia.Pg.Sql.Ast;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using SqlKeywordKind = Miberia.AnsiSql.AST.Keyword;
using SqlPunctuatorKind = Miberia.AnsiSql.AST.Punctuator;
using SqlOperatorKind = Miberia.AnsiSql.AST.Operator;
using PgKeywordKind = Miberia.Pg.Sql.Ast.Keyword;

/// <summary>
/// Class to create AST nodes.
/// </summary>
public partial class PgEmit : Emit
{
    /// <summary>
    /// Create an instance for 'PgCursorDeclare'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCursorDeclare CreateCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlParameterList> arguments, Option<SqlKeyword> for_, Option<SqlKeyword> is_, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause)
    {
        return new PgCursorDeclare(declare, cursorName, cursorProperties, arguments, for_, is_, setQueryOrName, updatabilityClause);
    }

    /// <summary>
    /// Create an instance for 'PgCursorOpen'.
    /// </summary>
    /// <param name="cursorName">Argument for property 'CursorName'.</param>
    /// <param name="scrollability">Argument for property 'Scrollability'.</param>
    /// <param name="forQueryOrExecute">Argument for property 'ForQueryOrExecute'.</param>
    /// <param name="using">Argument for property 'Using'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgCursorOpen CursorOpen(SqlName cursorName, PgForQueryOrExecute forQueryOrExecute, SqlCursorScrollability? scrollability = null, SqlUsing? @using = null, Comments comments = default)
    {
        // OPEN is the only token built here; the given comments attach to it as the first token of
        // the node.
        var open = SqlEmit.Instance.Keyword( SqlKeywordKind.Open, comments);

        // Null scrollability and using become empty Options; forQueryOrExecute is required and
        // passed through as is.
        return CreateCursorOpen(open, cursorName, Option.New<SqlCursorScrollability>(scrollability), forQueryOrExecute, Option.New<SqlUsing>(@using));
    }
    /// <summary>
    /// Create an instance for 'PgCursorOpen'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCursorOpen CreateCursorOpen(SqlKeyword open, SqlName cursorName, Option<SqlCursorScrollability> scrollability, PgForQueryOrExecute forQueryOrExecute, Option<SqlUsing> using_)
    {
        return new PgCursorOpen(open, cursorName, scrollability, forQueryOrExecute, using_);
    }

    /// <summary>
    /// Create an instance for 'PgCursorOpenBound'.
    /// </summary>
    /// <param name="cursorName">Argument for property 'CursorName'.</param>
    /// <param name="cursorValue">Argument for property 'CursorValue'.</param>
    /// <param name="using">Argument for property 'Using'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgCursorOpenBound CursorOpenBound(SqlName cursorName, PgCursorOpenBoundValue? cursorValue = null, SqlUsing? @using = null, Comments comments = default)
    {
        var open = SqlEmit.Instance.Keyword( SqlKeywordKind.Open, comments);

        // Both the bound value and USING may be left null and then become empty Options.
        return CreateCursorOpenBound(open, cursorName, Option.New<PgCursorOpenBoundValue>(cursorValue), Option.New<SqlUsing>(@using));
    }
    /// <summary>
    /// Create an instance for 'PgCursorOpenBound'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCursorOpenBound CreateCursorOpenBound(SqlKeyword open, SqlName cursorName, Option<PgCursorOpenBoundValue> cursorValue, Option<SqlUsing> using_)
    {
        return new PgCursorOpenBound(open, cursorName, cursorValue, using_);
    }

    /// <summary>
    /// Create an instance for 'PgCursorOpenBoundValue'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgCursorOpenBoundValue CursorOpenBoundValue(Choice<PgArgumentAssignment, SqlArgumentList> expression)
    {
        return CreateCursorOpenBoundValue(expression);
    }
    /// <summary>
    /// Create an instance for 'PgCursorOpenBoundValue'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgCursorOpenBoundValue CreateCursorOpenBoundValue(Choice<PgArgumentAssignment, SqlArgumentList> expression)
    {
        return new PgCursorOpenBoundValue(expression);
    }

    /// <summary>
    /// Create an instance for 'PgReference'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgReference Reference(PgReferenceKeyword alias)
    {
        return CreateReference(alias);
    }
    /// <summary>
    /// Create an instance for 'PgReference'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgReference CreateReference(PgReferenceKeyword alias)
    {
        return new PgReference(alias);
    }

    /// <summary>
    /// Create an instance for 'PgActionValue'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgActionValue ActionValue(PgActionKeyword actionKeyword, SqlParenthesizedNameList? nameList = null)
    {
        return CreateActionValue(actionKeyword, Option.New<SqlParenthesizedNameList>(nameList));
    }
    /// <summary>
    /// Create an instance for 'PgActionValue'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgActionValue CreateActionValue(PgActionKeyword actionKeyword, Option<SqlParenthesizedNameList> nameList)
    {
        return new PgActionValue(actionKeyword, nameList);
    }

    /// <summary>
    /// Create an instance for 'PgAllPrivileges'.
    /// </summary>
    /// <param name="privileges">Argument for property 'Privileges'.</param>
    /// <param name="nameList">Argument for property 'NameList'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgAllPrivileges AllPrivileges(bool? privileges = default, SqlParenthesizedNameList? nameList = null, Comments comments = default)
    {
        var all = SqlEmit.Instance.Keyword( SqlKeywordKind.All, comments);
        // The PRIVILEGES keyword is emitted only when the argument is true, or when it is null and
        // the per-instance default is true; passing false suppresses it even if the default is
        // true. The same comments are handed to every keyword built here.
        var privileges_ = (privileges ?? this.allPrivilegesPrivilegesDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.Privileges, comments) : Option<SqlKeyword>.Empty;
        // A null name list is never stored as absent: it becomes an empty parenthesized list,
        // because the node requires a list rather than an Option.
        var nameList_ = nameList ?? SqlEmit.Instance.ParenthesizedNameList();

        return CreateAllPrivileges(all, privileges_, nameList_);
    }
    /// <summary>
    /// Create an instance for 'PgAllPrivileges'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgAllPrivileges CreateAllPrivileges(SqlKeyword all, Option<SqlKeyword> privileges, SqlParenthesizedNameList nameList)
    {
        return new PgAllPrivileges(all, privileges, nameList);
    }

    /// <summary>
    /// Create an instance for 'PgAllSchemaPrivilegesObject'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgAllSchemaPrivilegesObject AllSchemaPrivilegesObject(PgAllSchemaObjectKeyword object_)
    {
        return CreateAllSchemaPrivilegesObject(object_);
    }
    /// <summary>
    /// Create an instance for 'PgAllSchemaPrivilegesObject'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgAllSchemaPrivilegesObject CreateAllSchemaPrivilegesObject(PgAllSchemaObjectKeyword object_)
    {
        return new PgAllSchemaPrivilegesObject(object_);
    }

    /// <summary>
    /// Create an instance for 'PgAlterSystemPrivilege'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgAlterSystemPrivilege AlterSystemPrivilege(Comments comments = default)
    {
        var alter = SqlEmit.Instance.Keyword( SqlKeywordKind.Alter, comments);
        var system = SqlEmit.Instance.Keyword( SqlKeywordKind.System, comments);

        return CreateAlterSystemPrivilege(alter, system);
    }
    /// <summary>
    /// Create an instance for 'PgAlterSystemPrivilege'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgAlterSystemPrivilege CreateAlterSystemPrivilege(SqlKeyword alter, SqlKeyword system)
    {
        return new PgAlterSystemPrivilege(alter, system);
    }

    /// <summary>
    /// Create an instance for 'PgForeignDataWrapperPrivileges'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgForeignDataWrapperPrivileges ForeignDataWrapperPrivileges(Comments comments = default)
    {
        var foreign_ = SqlEmit.Instance.Keyword( SqlKeywordKind.Foreign, comments);
        var data_ = SqlEmit.Instance.Keyword( SqlKeywordKind.Data, comments);
        var wrapper = SqlEmit.Instance.Keyword( SqlKeywordKind.Wrapper, comments);

        return CreateForeignDataWrapperPrivileges(foreign_, data_, wrapper);
    }
    /// <summary>
    /// Create an instance for 'PgForeignDataWrapperPrivileges'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgForeignDataWrapperPrivileges CreateForeignDataWrapperPrivileges(SqlKeyword foreign, SqlKeyword data, SqlKeyword wrapper)
    {
        return new PgForeignDataWrapperPrivileges(foreign, data, wrapper);
    }

    /// <summary>
    /// Create an instance for 'PgForeignServerPrivileges'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgForeignServerPrivileges ForeignServerPrivileges(Comments comments = default)
    {
        var foreign = SqlEmit.Instance.Keyword( SqlKeywordKind.Foreign, comments);
        // SERVER comes from the PostgreSQL keyword set and FOREIGN from the ANSI set, so the node
        // mixes SqlKeyword and PgKeyword.
        var server = Instance.Keyword(PgKeywordKind.Server, comments);

        return CreateForeignServerPrivileges(foreign, server);
    }
    /// <summary>
    /// Create an instance for 'PgForeignServerPrivileges'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgForeignServerPrivileges CreateForeignServerPrivileges(SqlKeyword foreign, PgKeyword server)
    {
        return new PgForeignServerPrivileges(foreign, server);
    }

    /// <summary>
    /// Create an instance for 'PgGrantedByBody'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgGrantedByBody GrantedByBody(ISqlDataControlRole roleSpecification)
    {
        return CreateGrantedByBody(roleSpecification);
    }
    /// <summary>
    /// Create an instance for 'PgGrantedByBody'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgGrantedByBody CreateGrantedByBody(ISqlDataControlRole roleSpecification)
    {
        return new PgGrantedByBody(roleSpecification);
    }

    /// <summary>
    /// Create an instance for 'PgGroupRoleName'.
    /// </summary>
    /// <param name="roleName">Argument for property 'RoleName'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgGroupRoleName GroupRoleName(SqlName roleName, Comments comments = default)
    {
        var group = SqlEmit.Instance.Keyword( SqlKeywordKind.Group, comments);

        return CreateGroupRoleName(group, roleName);
    }
    /// <summary>
    /// Create an instance for 'PgGroupRoleName'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgGroupRoleName CreateGroupRoleName(SqlKeyword group, SqlName roleName)
    {
        return new PgGroupRoleName(group, roleName);
    }

    /// <summary>
    /// Create an instance for 'PgLargeObjectPrivileges'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgLargeObjectPrivileges LargeObjectPrivileges(Comments comments = default)
    {
        var large = SqlEmit.Instance.Keyword( SqlKeywordKind.Large, comments);
        var object_ = SqlEmit.Instance.Keyword( SqlKeywordKind.Object, comments);

        return CreateLargeObjectPrivileges(large, object_);
    }
    /// <summary>
    /// Create an instance for 'PgLargeObjectPrivileges'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgLargeObjectPrivileges CreateLargeObjectPrivileges(SqlKeyword large, SqlKeyword object_)
    {
        return new PgLargeObjectPrivileges(large, object_);
    }

    /// <summary>
    /// Create an instance for 'PgRoleSpecification'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgRoleSpecification RoleSpecification(PgRoleSpecificationKeyword roleSpecification)
    {
        return CreateRoleSpecification(roleSpecification);
    }
    /// <summary>
    /// Create an instance for 'PgRoleSpecification'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgRoleSpecification CreateRoleSpecification(PgRoleSpecificationKeyword roleSpecification)
    {
        return new PgRoleSpecification(roleSpecification);
    }

    /// <summary>
    /// Create an instance for 'PgWithAdminOption'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgWithAdminOption WithAdminOption(Comments comments = default)
    {
        var with = SqlEmit.Instance.Keyword( SqlKeywordKind.With, comments);
        var admin = SqlEmit.Instance.Keyword( SqlKeywordKind.Admin, comments);
        var option_ = SqlEmit.Instance.Keyword( SqlKeywordKind.Option_, comments);

        return CreateWithAdminOption(with, admin, option_);
    }
    /// <summary>
    /// Create an instance for 'PgWithAdminOption'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgWithAdminOption CreateWithAdminOption(SqlKeyword with, SqlKeyword admin, SqlKeyword option_)
    {
        return new PgWithAdminOption(with, admin, option_);
    }

    /// <summary>
    /// Create an instance for 'PgDeallocatePrepared'.
    /// </summary>
    /// <param name="prepare">Argument for property 'Prepare'.</param>
    /// <param name="name">Argument for property 'Name'.</param>
    /// <param name="all">Argument for property 'All'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgDeallocatePrepared DeallocatePrepared(bool? prepare = default, SqlName? name = null, bool? all = default, Comments comments = default)
    {
        var deallocate = SqlEmit.Instance.Keyword( SqlKeywordKind.Deallocate, comments);
        // PREPARE is optional in DEALLOCATE; an explicit true or false always wins over
        // deallocatePreparedPrepareDefaultValue, which is consulted only for null.
        var prepare_ = (prepare ?? this.deallocatePreparedPrepareDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.Prepare, comments) : Option<SqlKeyword>.Empty;
        // ALL and a name are independent here: nothing stops both or neither from being set, so
        // callers must choose a valid combination themselves.
        var all_ = (all ?? this.deallocatePreparedAllDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.All, comments) : Option<SqlKeyword>.Empty;

        // A null name becomes an empty Option rather than a missing argument, so the node always
        // has a Name slot.
        return CreateDeallocatePrepared(deallocate, prepare_, Option.New<SqlName>(name), all_);
    }
    /// <summary>
    /// Create an instance for 'PgDeallocatePrepared'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgDeallocatePrepared CreateDeallocatePrepared(SqlKeyword deallocate, Option<SqlKeyword> prepare, Option<SqlName> name, Option<SqlKeyword> all)
    {
        return new PgDeallocatePrepared(deallocate, prepare, name, all);
    }

    /// <summary>
    /// Create an instance for 'PgPrepareStatement'.
    /// </summary>
    /// <param name="statementName">Argument for property 'StatementName'.</param>
    /// <param name="statement">Argument for property 'Statement'.</param>
    /// <param name="from">Argument for property 'From'.</param>
    /// <param name="statementVariable">Argument for property 'StatementVariable'.</param>
    /// <param name="dataTypes">Argument for property 'DataTypes'.</param>
    /// <param name="aas">Argument for property 'Aas'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgPrepareStatement PrepareStatement(SqlName statementName, ISqlStatement statement, bool? from = default, SqlStatementVariable? statementVariable = null, SqlDataTypeList? dataTypes = null, bool? aas = default, Comments comments = default)
    {
        var prepare = SqlEmit.Instance.Keyword( SqlKeywordKind.Prepare, comments);
        // FROM and AS are each toggled separately from their own defaults; with both defaults
        // false and no arguments, neither keyword appears.
        var from_ = (from ?? this.prepareStatementFromDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.From, comments) : Option<SqlKeyword>.Empty;
        var aas_ = (aas ?? this.prepareStatementAasDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.Aas, comments) : Option<SqlKeyword>.Empty;

        // The argument order differs from the public signature: the statement is passed last,
        // after the optional keywords, matching the token order of the node.
        return CreatePrepareStatement(prepare, statementName, from_, Option.New<SqlStatementVariable>(statementVariable), Option.New<SqlDataTypeList>(dataTypes), aas_, statement);
    }
    /// <summary>
    /// Create an instance for 'PgPrepareStatement'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgPrepareStatement CreatePrepareStatement(SqlKeyword prepare, SqlName statementName, Option<SqlKeyword> from, Option<SqlStatementVariable> statementVariable, Option<SqlDataTypeList> dataTypes, Option<SqlKeyword> aas, ISqlStatement statement)
    {
        return new PgPrepareStatement(prepare, statementName, from, statementVariable, dataTypes, aas, statement);
    }

    /// <summary>
    /// Create an instance for 'PgFunctionCast'.
    /// </summary>
    /// <param name="type">Argument for property 'Type'.</param>
    /// <param name="expr">Argument for property 'Expr'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgFunctionCast FunctionCast(SqlTypeAliasKeywordBase type, SqlExpr expr, Comments comments = default)
    {
        var lpar = SqlEmit.Instance.Punctuator( SqlPunctuatorKind.Lpar, comments);
        // The same comments are attached to both parentheses, so a non-empty comments value
        // appears before each of them.
        var rpar = SqlEmit.Instance.Punctuator( SqlPunctuatorKind.Rpar, comments);

        return CreateFunctionCast(type, lpar, expr, rpar);
    }
    /// <summary>
    /// Create an instance for 'PgFunctionCast'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgFunctionCast CreateFunctionCast(SqlTypeAliasKeywordBase type, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
    {
        return new PgFunctionCast(type, lpar, expr, rpar);
    }

    /// <summary>
    /// Create an instance for 'PgIsDistinctFrom'.
    /// </summary>
    /// <param name="not">Argument for property 'Not'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgIsDistinctFrom IsDistinctFrom(SqlExpr expression, bool? not = default, Comments comments = default)
    {
        var is_ = SqlEmit.Instance.Keyword( SqlKeywordKind.Is, comments);
        // NOT is optional; with not left null the result depends on isDistinctFromNotDefaultValue,
        // so the same call can yield IS DISTINCT FROM or IS NOT DISTINCT FROM.
        var not_ = (not ?? this.isDistinctFromNotDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.Not, comments) : Option<SqlKeyword>.Empty;
        var distinct = SqlEmit.Instance.Keyword( SqlKeywordKind.Distinct, comments);
        var from = SqlEmit.Instance.Keyword( SqlKeywordKind.From, comments);

        // The expression goes after the three keywords, so the node holds only the right-hand
        // operand.
        return CreateIsDistinctFrom(is_, not_, distinct, from, expression);
    }
    /// <summary>
    /// Create an instance for 'PgIsDistinctFrom'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgIsDistinctFrom CreateIsDistinctFrom(SqlKeyword is_, Option<SqlKeyword> not, SqlKeyword distinct, SqlKeyword from, SqlExpr expression)
    {
        return new PgIsDistinctFrom(is_, not, distinct, from, expression);
    }

    /// <summary>
    /// Create an instance for 'PgLowerUpperSubscript'.
    /// </summary>
    /// <param name="lowerSubcript">Argument for property 'LowerSubcript'.</param>
    /// <param name="upperSubcript">Argument for property 'UpperSubcript'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgLowerUpperSubscript LowerUpperSubscript(SqlExpr lowerSubcript, SqlExpr upperSubcript, Comments comments = default)
    {
        // The colon carries the comments, though the lower bound expression comes before it.
        var colon = SqlEmit.Instance.Punctuator( SqlPunctuatorKind.Colon, comments);

        return CreateLowerUpperSubscript(lowerSubcript, colon, upperSubcript);
    }
    /// <summary>
    /// Create an instance for 'PgLowerUpperSubscript'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgLowerUpperSubscript CreateLowerUpperSubscript(SqlExpr lowerSubcript, SqlPunctuator colon, SqlExpr upperSubcript)
    {
        return new PgLowerUpperSubscript(lowerSubcript, colon, upperSubcript);
    }

    /// <summary>
    /// Create an instance for 'PgVariadicFunctionExpr'.
    /// </summary>
    /// <param name="array">Argument for property 'Array'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgVariadicFunctionExpr VariadicFunctionExpr(SqlArrayExpression array, Comments comments = default)
    {
        var variadic = Instance.Keyword(PgKeywordKind.Variadic, comments);

        return CreateVariadicFunctionExpr(variadic, array);
    }
    /// <summary>
    /// Create an instance for 'PgVariadicFunctionExpr'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgVariadicFunctionExpr CreateVariadicFunctionExpr(PgKeyword variadic, SqlArrayExpression array)
    {
        return new PgVariadicFunctionExpr(variadic, array);
    }

    /// <summary>
    /// Create an instance for 'PgForeach'.
    /// </summary>
    /// <param name="target">Argument for property 'Target'.</param>
    /// <param name="expression">Argument for property 'Expression'.</param>
    /// <param name="firstLabel">Argument for property 'FirstLabel'.</param>
    /// <param name="sliceClause">Argument for property 'SliceClause'.</param>
    /// <param name="loop">Argument for property 'Loop'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgForeach Foreach(SqlName target, SqlExpr expression, SqlName? firstLabel = null, PgSliceClause? sliceClause = null, SqlLoop? loop = null, Comments comments = default)
    {
        var foreach_ = Instance.Keyword(PgKeywordKind.Foreach, comments);
        var in_ = SqlEmit.Instance.Keyword( SqlKeywordKind.In, comments);
        var array = SqlEmit.Instance.Keyword( SqlKeywordKind.Array, comments);
        // A null loop is replaced by an empty loop body instead of an absent one, because the node
        // requires a loop.
        var loop_ = loop ?? SqlEmit.Instance.Loop();

        // The label is passed first even though it is an optional trailing parameter, because it
        // comes before FOREACH in the token order.
        return CreateForeach(Option.New<SqlName>(firstLabel), foreach_, target, Option.New<PgSliceClause>(sliceClause), in_, array, expression, loop_);
    }
    /// <summary>
    /// Create an instance for 'PgForeach'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgForeach CreateForeach(Option<SqlName> firstLabel, PgKeyword foreach_, SqlName target, Option<PgSliceClause> sliceClause, SqlKeyword in_, SqlKeyword array, SqlExpr expression, SqlLoop loop)
    {
        return new PgForeach(firstLabel, foreach_, target, sliceClause, in_, array, expression, loop);
    }

    /// <summary>
    /// Create an instance for 'PgSliceClause'.
    /// </summary>
    /// <param name="number">Argument for property 'Number'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgSliceClause SliceClause(SqlLiteralExpr number, Comments comments = default)
    {
        var slice = Instance.Keyword(PgKeywordKind.Slice, comments);

        return CreateSliceClause(slice, number);
    }
    /// <summary>
    /// Create an instance for 'PgSliceClause'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgSliceClause CreateSliceClause(PgKeyword slice, SqlLiteralExpr number)
    {
        return new PgSliceClause(slice, number);
    }

    /// <summary>
    /// Create an instance for 'PgTableOrQueryFactor'.
    /// </summary>
    /// <param name="tableOrQuery">Argument for property 'TableOrQuery'.</param>
    /// <param name="only">Argument for property 'Only'.</param>
    /// <param name="multiply">Argument for property 'Multiply'.</param>
    /// <param name="options">Argument for property 'Options'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgTableOrQueryFactor TableOrQueryFactor(SqlName tableOrQuery, bool? only = default, bool? multiply = default, Sequence<ISqlTableFactorOption>? options = null, Comments comments = default)
    {
        // ONLY and the trailing asterisk are decided separately; both can be emitted together when
        // both resolve to true.
        var only_ = (only ?? this.tableOrQueryFactorOnlyDefaultValue) ? SqlEmit.Instance.Keyword( SqlKeywordKind.Only, comments) : Option<SqlKeyword>.Empty;
        // The asterisk is built as an operator token, not a punctuator, so the Option type here is
        // SqlOperator.
        var multiply_ = (multiply ?? this.tableOrQueryFactorMultiplyDefaultValue) ? SqlEmit.Instance.Operator( SqlOperatorKind.Multiply, comments) : Option<SqlOperator>.Empty;

        // The cast to object forces a reference null check, so a null options argument becomes the
        // empty sequence and any given sequence, even an empty one, is passed through unchanged.
        return CreateTableOrQueryFactor(only_, tableOrQuery, multiply_, (object?)options == null ? Sequence<ISqlTableFactorOption>.Empty : options);
    }
    /// <summary>
    /// Create an instance for 'PgTableOrQueryFactor'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgTableOrQueryFactor CreateTableOrQueryFactor(Option<SqlKeyword> only, SqlName tableOrQuery, Option<SqlOperator> multiply, Sequence<ISqlTableFactorOption> options)
    {
        return new PgTableOrQueryFactor(only, tableOrQuery, multiply, options);
    }

    /// <summary>
    /// Create an instance for 'PgInsertValuesDefaultValues'.
    /// </summary>
    /// <param name="columnList">Argument for property 'ColumnList'.</param>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgInsertValuesDefaultValues InsertValuesDefaultValues(SqlInsertColumnList? columnList = null, Comments comments = default)
    {
        var default_ = SqlEmit.Instance.Keyword( SqlKeywordKind.Default, comments);
        var values = SqlEmit.Instance.Keyword( SqlKeywordKind.Values, comments);

        // A null column list becomes an empty Option; DEFAULT and VALUES are always emitted.
        return CreateInsertValuesDefaultValues(Option.New<SqlInsertColumnList>(columnList), default_, values);
    }
    /// <summary>
    /// Create an instance for 'PgInsertValuesDefaultValues'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgInsertValuesDefaultValues CreateInsertValuesDefaultValues(Option<SqlInsertColumnList> columnList, SqlKeyword default_, SqlKeyword values)
    {
        return new PgInsertValuesDefaultValues(columnList, default_, values);
    }

    /// <summary>
    /// Create an instance for 'PgAccessExclusive'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgAccessExclusive AccessExclusive(Comments comments = default)
    {
        var access = SqlEmit.Instance.Keyword( SqlKeywordKind.Access, comments);
        // EXCLUSIVE comes from the PostgreSQL keyword set, while ACCESS comes from the ANSI set.
        var exclusive = Instance.Keyword(PgKeywordKind.Exclusive, comments);

        return CreateAccessExclusive(access, exclusive);
    }
    /// <summary>
    /// Create an instance for 'PgAccessExclusive'.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal PgAccessExclusive CreateAccessExclusive(SqlKeyword access, PgKeyword exclusive)
    {
        return new PgAccessExclusive(access, exclusive);
    }

    /// <summary>
    /// Create an instance for 'PgAccessShare'.
    /// </summary>
    /// <param name="comments">Comments before first token in this node.</param>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public PgAccessShare AccessShare(Comments comments = default)
    {
        var access = SqlEmit.Instance.Keyword( SqlKeywordKind.Access, comments);
        var share = Instance.Keyword(PgKeywordKind.Share, comments);

        return CreateAccessShare(access, share);
    }
}
