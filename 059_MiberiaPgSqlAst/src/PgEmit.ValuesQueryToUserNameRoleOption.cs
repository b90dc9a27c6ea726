/*
 * Builds PostgreSQL syntax-tree nodes for VALUES queries, VARIADIC, WHEN, BETWEEN, LIKE and IS
 * predicates, compound blocks, procedures, RAISE and RETURN forms, and a set of role options. Each
 * construct has two members. The public builder makes the keyword tokens, turns nullable arguments
 * into Option values, empty sequences or empty name lists, and settles each bool? flag against a
 * class default field. It then passes everything to an internal Create method, which only calls
 * the node constructor with its arguments in the order given. A single comments value is attached
 * to every keyword that one public call creates.
 */
#pragma warning disable S125

namespace Miberia.Pg.Sql.Ast;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using static Miberia.Pg.Sql.Ast.PgOperator;
using PgKeywordKind = Miberia.Pg.Sql.Ast.Keyword;
using SqlKeywordKind = Miberia.AnsiSql.AST.Keyword;

public partial class PgEmit : Emit
{
    #region Override Code

    #region VALUES

    /// <summary>
    /// Starts the node with the ANSI VALUES keyword and uses an empty row sequence when no table
    /// value constructor is passed. The four optional trailing clauses (ORDER BY, LIMIT, result
    /// offset, FETCH FIRST) each go through Option.New in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgValuesQuery ValuesQuery(
            Sequence<SqlExpr, SqlComma>? tableValueConstructor = null,
            SqlOrderBy? orderBy = null,
            SqlLimitClause? limit = null,
            SqlResultOffsetClause? resultOffset = null,
            SqlFetchFirstClause? fetchFirstClause = null,
            Comments comments = default)
    => CreateValuesQuery(
        SqlEmit.Instance.Keyword(SqlKeywordKind.Values, comments),
        tableValueConstructor ?? Sequence<SqlExpr, SqlComma>.Empty,
        Option.New<SqlOrderBy>(orderBy),
        Option.New<SqlLimitClause>(limit),
        Option.New<SqlResultOffsetClause>(resultOffset),
        Option.New<SqlFetchFirstClause>(fetchFirstClause));

    /// <summary>
    /// Takes already-built parts, so callers that have their own tokens, such as ones carrying
    /// different comments, can skip the public builder's defaults.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgValuesQuery CreateValuesQuery(
            SqlKeyword values,
            Sequence<SqlExpr, SqlComma> tableValueConstructor,
            Option<SqlOrderBy> orderBy,
            Option<SqlLimitClause> limit,
            Option<SqlResultOffsetClause> resultOffset,
            Option<SqlFetchFirstClause> fetchFirstClause)
        => new(
            values,
            tableValueConstructor,
            orderBy,
            limit,
            resultOffset,
            fetchFirstClause);

    #endregion

    #region VARIADIC

    /// <summary>
    /// Takes its keyword from Instance with the Pg keyword enum, not from the ANSI SqlEmit, because
    /// VARIADIC is built as a PgKeyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgVariadicParameterMode VariadicParameterMode(
        Comments comments = default)
        => CreateVariadicParameterMode(
            Instance.Keyword(PgKeywordKind.Variadic, comments));

    /// <summary>
    /// The mode node holds only the VARIADIC keyword token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgVariadicParameterMode CreateVariadicParameterMode(
            PgKeyword variadic)
            => new(variadic);

    #endregion

    #region WHEN

    /// <summary>
    /// Pairs an ANSI WHEN keyword, which carries the comments, with the condition expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgWhenClause WhenClause(
            SqlExpr booleanExpression,
            Comments comments = default)
        => CreateWhenClause(
            SqlEmit.Instance.Keyword(SqlKeywordKind.When, comments),
            booleanExpression);

    /// <summary>
    /// Stores the WHEN token and the condition in that order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgWhenClause CreateWhenClause(
            SqlKeyword when,
            SqlExpr booleanExpression)
        => new(when, booleanExpression);

    #endregion

    #region BETWEEN

    /// <summary>
    /// Emits [NOT] BETWEEN [SYMMETRIC] expr AND expr2. NOT is supplied by the caller as a node.
    /// SYMMETRIC is a flag: when symmetric is null, betweenPredicatePart2SymmetricDefaultValue
    /// decides. For example, passing true adds the SYMMETRIC keyword, and passing false gives an
    /// empty Option. BETWEEN, SYMMETRIC and AND all receive the same comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgBetweenPredicatePart2 BetweenPredicatePart2(
        SqlExpr expr,
        SqlExpr expr2,
        SqlNotKeywordBase? not = default,
        bool? symmetric = default,
        Comments comments = default)
        => CreateBetweenPredicatePart2(
            Option.New<SqlNotKeywordBase>(not),
            SqlEmit.Instance.Keyword(SqlKeywordKind.Between, comments),
            (symmetric ?? betweenPredicatePart2SymmetricDefaultValue)
            ? SqlEmit.Instance.Keyword(SqlKeywordKind.Symmetric, comments)
            : Option<SqlKeyword>.Empty,
            expr,
            SqlEmit.Instance.Keyword(SqlKeywordKind.And, comments),
            expr2);

    /// <summary>
    /// The constructor receives the parts in source order: not, between, symmetric, lower bound,
    /// and, upper bound.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgBetweenPredicatePart2 CreateBetweenPredicatePart2(
            Option<SqlNotKeywordBase> not,
            SqlKeyword between,
            Option<SqlKeyword> symmetric,
            SqlExpr expr,
            SqlKeyword and,
            SqlExpr expr2)
        => new(
            not,
            between,
            symmetric,
            expr,
            and,
            expr2);

    #endregion

    #region LIKE

    /// <summary>
    /// Places the optional NOT keyword between the left expression and the LIKE-style operator.
    /// When not is null, likePredicateNotDefaultValue chooses whether it appears. The escape
    /// specifier is optional and goes through Option.New. Only the NOT keyword takes the comments,
    /// because the operator and escape nodes arrive already built.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgLikePredicate LikePredicate(
        SqlExpr leftExpr,
        PgLikeOperator likeOperator,
        SqlExpr rightExpr,
        bool? not = default,
        SqlEscapeSpecifier? escapeSpecifier = default,
        Comments comments = default)
        => CreateLikePredicate(
                leftExpr,
(not ?? likePredicateNotDefaultValue)
                    ? SqlEmit.Instance.Keyword(SqlKeywordKind.Not, comments)
                    : Option<SqlKeyword>.Empty,
                likeOperator,
                rightExpr,
                Option.New<SqlEscapeSpecifier>(escapeSpecifier));

    /// <summary>
    /// Argument order matches the emitted text: left operand, optional NOT, operator, right
    /// operand, optional ESCAPE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgLikePredicate CreateLikePredicate(
        SqlExpr leftExpr,
        Option<SqlKeyword> not,
        PgLikeOperator likeOperator,
        SqlExpr rightExpr,
        Option<SqlEscapeSpecifier> escapeSpecifier)
        => new(
                leftExpr,
                not,
                likeOperator,
                rightExpr,
                escapeSpecifier);

    #endregion

    #region Predicate

    /// <summary>
    /// Produces predicative IS [NOT] predicate. The IS keyword is always created, and NOT appears
    /// when not, or predicateNotDefaultValue if not is null, is true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgPredicate Predicate(
            SqlExpr predicative,
            PgPredicateKeyword predicate,
            bool? not = default,
            Comments comments = default)
        => CreatePredicate(
            predicative,
            SqlEmit.Instance.Keyword(SqlKeywordKind.Is, comments),
            (not ?? predicateNotDefaultValue)
                ? SqlEmit.Instance.Keyword(SqlKeywordKind.Not, comments)
                : Option<SqlKeyword>.Empty,
            predicate);

    /// <summary>
    /// The IS token is named is_ to avoid the C# keyword; it sits second, between the operand and
    /// the optional NOT.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgPredicate CreatePredicate(
            SqlExpr predicative,
            SqlKeyword is_,
            Option<SqlKeyword> not,
            PgPredicateKeyword predicate)
        => new(predicative, is_, not, predicate);

    #endregion

    #region AtomicProcedureBody

    /// <summary>
    /// When no compound statement is given, the body gets an empty one from
    /// SqlEmit.Instance.CompoundStat(). That is the ANSI emitter's builder, not this class's
    /// CompoundStat overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAtomicProcedureBody AtomicProcedureBody(
                SqlCompoundStat? atomicProcedure = null)
        => CreateAtomicProcedureBody(
                atomicProcedure
                ?? SqlEmit.Instance.CompoundStat());

    /// <summary>
    /// The constructor wraps the single compound statement.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAtomicProcedureBody CreateAtomicProcedureBody(
                    SqlCompoundStat atomicProcedure)
        => new(atomicProcedure);

    #endregion

    #region CompoundStat

    /// <summary>
    /// Builds BEGIN [ATOMIC] statements [exception section] END [label]. BEGIN and END are always
    /// created. ATOMIC depends on atomic, or on compoundStatAtomicDefaultValue when atomic is null.
    /// A null statement list becomes an empty sequence, so the node never holds null there. All
    /// three keywords share the comments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgCompoundStat CompoundStat(
        bool? atomic = default,
        Sequence<ISqlStatement>? statements = null,
        SqlExceptionHandlerSection? exception = default,
        SqlName? endLabelName = null,
        Comments comments = default)
        => CreateCompoundStat(
            SqlEmit.Instance.Keyword(SqlKeywordKind.Begin, comments),
            (atomic ?? compoundStatAtomicDefaultValue)
                ? SqlEmit.Instance.Keyword(SqlKeywordKind.Atomic, comments)
                : Option<SqlKeyword>.Empty,
            statements ?? Sequence<ISqlStatement>.Empty,
            Option.New<SqlExceptionHandlerSection>(exception),
            SqlEmit.Instance.Keyword(SqlKeywordKind.End_, comments),
            Option.New<SqlName>(endLabelName));

    /// <summary>
    /// The end keyword parameter is named end_ after the End_ keyword kind; the order mirrors the
    /// block layout.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgCompoundStat CreateCompoundStat(
            SqlKeyword begin,
            Option<SqlKeyword> atomic,
            Sequence<ISqlStatement> statements,
            Option<SqlExceptionHandlerSection> exception,
            SqlKeyword end_,
            Option<SqlName> endLabelName)
        => new(
            begin,
            atomic,
            statements,
            exception,
            end_,
            endLabelName);

    #endregion

    #region CREATE PROCEDURE

    /// <summary>
    /// Creates no keywords; the caller supplies the procedure start and name. The public order puts
    /// routineBody third, but the node receives it fifth: name, optional parameter list, leading
    /// characteristics, body, trailing characteristics. Both characteristic lists default to empty
    /// sequences.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgCreateProcedure CreateProcedure(
        SqlProcedureStart procedureStart,
        SqlName schemaQualifiedRoutineName,
        SqlRoutineBody routineBody,
        SqlParameterList? parameterList = default,
        Sequence<ISqlRoutineCharacteristic>? routineCharacteristics = default,
        Sequence<ISqlRoutineCharacteristic>? routineCharacteristics2 = default)
        => CreateCreateProcedure(
            procedureStart,
            schemaQualifiedRoutineName,
            Option.New<SqlParameterList>(parameterList),
            routineCharacteristics ?? Sequence<ISqlRoutineCharacteristic>.Empty,
            routineBody,
            routineCharacteristics2 ?? Sequence<ISqlRoutineCharacteristic>.Empty);

    /// <summary>
    /// This order is the order the node stores, so routine characteristics can appear both before
    /// and after the body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgCreateProcedure CreateCreateProcedure(
            SqlProcedureStart procedureStart,
            SqlName schemaQualifiedRoutineName,
            Option<SqlParameterList> parameterList,
            Sequence<ISqlRoutineCharacteristic> routineCharacteristics,
            SqlRoutineBody routineBody,
            Sequence<ISqlRoutineCharacteristic> routineCharacteristics2)
        => new(
            procedureStart,
            schemaQualifiedRoutineName,
            parameterList,
            routineCharacteristics,
            routineBody,
            routineCharacteristics2);

    #endregion

    #region EXTERNALSECURITYCLAUSE

    /// <summary>
    /// Adds the ANSI EXTERNAL keyword before the security clause when external, or
    /// externalSecurityClauseExternalDefaultValue when external is null, is true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgExternalSecurityClause ExternalSecurityClause(
                SqlSecurityClause securityClause,
                bool? external = default,
                Comments comments = default)
            => CreateExternalSecurityClause(
                (external ?? externalSecurityClauseExternalDefaultValue)
                    ? SqlEmit.Instance.Keyword(SqlKeywordKind.External, comments)
                    : Option<SqlKeyword>.Empty,
                securityClause);

    /// <summary>
    /// The optional EXTERNAL token comes first, then the required security clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgExternalSecurityClause CreateExternalSecurityClause(
            Option<SqlKeyword> external,
            SqlSecurityClause securityClause)
        => new(external, securityClause);

    #endregion

    #region SETCLAUSEROUTINECHARACTERISTIC

    /// <summary>
    /// Adds no keyword and no defaults; it wraps the given SET clause as a routine characteristic.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgSetClauseRoutineCharacteristic SetClauseRoutineCharacteristic(
        PgSetClause setClause)
       => CreateSetClauseRoutineCharacteristic(setClause);

    /// <summary>
    /// Builds the characteristic node around the SET clause.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgSetClauseRoutineCharacteristic CreateSetClauseRoutineCharacteristic(
            PgSetClause setClause)
        => new(setClause);

    #endregion

    #region TRANSFORMCLAUSE

    /// <summary>
    /// Emits TRANSFORM followed by comma-separated FOR TYPE clauses. The list defaults to empty,
    /// which leaves a bare TRANSFORM keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgTransformClause TransformClause(
        Sequence<PgForTypeClause, SqlComma>? forTypeClause = default,
        Comments comments = default)
        => CreateTransformClause(
            SqlEmit.Instance.Keyword(SqlKeywordKind.Transform, comments),
            forTypeClause ?? Sequence<PgForTypeClause, SqlComma>.Empty);

    /// <summary>
    /// Stores the TRANSFORM token and the clause list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgTransformClause CreateTransformClause(
            SqlKeyword transform,
            Sequence<PgForTypeClause, SqlComma> forTypeClause)
            => new(transform, forTypeClause);

    #endregion

    #region RAISESTAT

    /// <summary>
    /// RAISE is always emitted. The level keyword is optional through Option.New, and a null option
    /// list becomes an empty comma sequence.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgRaiseStat RaiseStat(
        PgRaiseLevelKeyword? level = default,
        Sequence<ISqlRaiseOption, SqlComma>? options = default,
           Comments comments = default)
        => CreateRaiseStat(
            SqlEmit.Instance.Keyword(SqlKeywordKind.Raise, comments),
            Option.New<PgRaiseLevelKeyword>(level),
            options ?? Sequence<ISqlRaiseOption, SqlComma>.Empty);

    /// <summary>
    /// The parts follow the statement's order: RAISE, level, options.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgRaiseStat CreateRaiseStat(
            SqlKeyword raise,
            Option<PgRaiseLevelKeyword> level,
            Sequence<ISqlRaiseOption, SqlComma> options)
        => new(raise, level, options);

    #endregion

    #region RETURNEXECUTECOMMAND

    /// <summary>
    /// Creates two fixed keywords, QUERY then EXECUTE, ahead of the command literal. USING appears
    /// when using_, or returnExecuteCommandUsingDefaultValue when using_ is null, is true. The
    /// parameter list defaults to empty whether or not USING is present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgReturnExecuteCommand ReturnExecuteCommand(
                SqlLiteralExpr command,
                bool? using_ = default,
                Sequence<SqlExpr, SqlComma>? parameters = default,
                Comments comments = default)
            => CreateReturnExecuteCommand(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Query, comments),
                SqlEmit.Instance.Keyword(SqlKeywordKind.Execute, comments),
                command,
                (using_ ?? returnExecuteCommandUsingDefaultValue)
                    ? SqlEmit.Instance.Keyword(SqlKeywordKind.Using, comments)
                    : Option<SqlKeyword>.Empty,
                parameters ?? Sequence<SqlExpr, SqlComma>.Empty);

    /// <summary>
    /// Argument order is QUERY, EXECUTE, command, optional USING, parameters; using_ avoids the C#
    /// keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgReturnExecuteCommand CreateReturnExecuteCommand(
            SqlKeyword query,
            SqlKeyword execute,
            SqlLiteralExpr command,
            Option<SqlKeyword> using_,
            Sequence<SqlExpr, SqlComma> parameters)
            => new(query, execute, command, using_, parameters);

    #endregion

    #region RETURNNEXTEXPRESSION

    /// <summary>
    /// Puts the ANSI NEXT keyword in front of the returned expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgReturnNextExpression ReturnNextExpression(
                SqlExpr expr,
                Comments comments = default)
            => CreateReturnNextExpression(
                SqlEmit.Instance.Keyword(SqlKeywordKind.Next, comments),
                expr);

    /// <summary>
    /// Stores the NEXT token and the expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgReturnNextExpression CreateReturnNextExpression(
            SqlKeyword next,
            SqlExpr expr)
        => new(next, expr);

    #endregion

    #region RETURNQUERY

    /// <summary>
    /// Puts the ANSI QUERY keyword in front of the subquery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgReturnQuery ReturnQuery(
        SqlSubQuery subQuery,
        Comments comments = default)
        => CreateReturnQuery(
            SqlEmit.Instance.Keyword(SqlKeywordKind.Query, comments),
            subQuery);

    /// <summary>
    /// Stores the QUERY token and the subquery.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgReturnQuery CreateReturnQuery(
            SqlKeyword query,
            SqlSubQuery subQuery)
        => new(query, subQuery);

    #endregion

    #region ADMINROLEOPTION AST

    /// <summary>
    /// Uses ADMIN with a name list. A null list becomes SqlEmit.Instance.NameList(), called with no
    /// arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgAdminRoleOption AdminRoleOption(
        SqlNameList? nameList = default,
        Comments comments = default)
        => CreateAdminRoleOption(
            SqlEmit.Instance.Keyword(SqlKeywordKind.Admin, comments),
            nameList ?? SqlEmit.Instance.NameList());

    /// <summary>
    /// Stores the ADMIN token and the name list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgAdminRoleOption CreateAdminRoleOption(
        SqlKeyword admin,
        SqlNameList nameList)
        => new(admin, nameList);

    #endregion

    #region CONNECTIONLIMITOPTION AST

    /// <summary>
    /// Always emits CONNECTION LIMIT. The value is a Choice that holds either a signed numeric
    /// literal or a Pg keyword, built by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgConnectionLimitOption ConnectionLimitOption(
        Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited,
        Comments comments = default)
        => CreateConnectionLimitOption(
            SqlEmit.Instance.Keyword(SqlKeywordKind.Connection, comments),
            SqlEmit.Instance.Keyword(SqlKeywordKind.Limit, comments),
            exprOrUnlimited);

    /// <summary>
    /// Both keyword tokens precede the literal-or-keyword choice.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgConnectionLimitOption CreateConnectionLimitOption(
        SqlKeyword connection,
        SqlKeyword limit,
        Choice<SqlSignedNumericLiteral, PgKeyword> exprOrUnlimited)
        => new(connection, limit, exprOrUnlimited);

    #endregion

    #region INGROUPROLEOPTION AST

    /// <summary>
    /// Emits the two fixed keywords IN GROUP, then a name list that falls back to an argument-less
    /// SqlEmit.Instance.NameList().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgInGroupRoleOption InGroupRoleOption(
        SqlNameList? nameList = default,
        Comments comments = default)
        => CreateInGroupRoleOption(
            SqlEmit.Instance.Keyword(SqlKeywordKind.In, comments),
            SqlEmit.Instance.Keyword(SqlKeywordKind.Group, comments),
            nameList ?? SqlEmit.Instance.NameList());

    /// <summary>
    /// in_ avoids the C# keyword; the order is IN, GROUP, names.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgInGroupRoleOption CreateInGroupRoleOption(
        SqlKeyword in_,
        SqlKeyword group,
        SqlNameList nameList)
        => new(in_, group, nameList);

    #endregion

    #region INROLEROLEOPTION AST

    /// <summary>
    /// The ROLE keyword is always emitted. IN in front of it is optional, chosen by in_ or by
    /// inRoleRoleOptionInDefaultValue when in_ is null. A null name list falls back to an
    /// empty-argument NameList().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgInRoleRoleOption InRoleRoleOption(
        bool? in_ = default,
        SqlNameList? nameList = default,
        Comments comments = default)
        => CreateInRoleRoleOption(
            (in_ ?? inRoleRoleOptionInDefaultValue)
                ? SqlEmit.Instance.Keyword(SqlKeywordKind.In, comments)
                : Option<SqlKeyword>.Empty,
            SqlEmit.Instance.Keyword(SqlKeywordKind.Role, comments),
            nameList ?? SqlEmit.Instance.NameList());

    /// <summary>
    /// Unlike the IN GROUP option, IN here is an Option, so the node covers both IN ROLE and ROLE.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgInRoleRoleOption CreateInRoleRoleOption(
        Option<SqlKeyword> in_,
        SqlKeyword role,
        SqlNameList nameList)
        => new(in_, role, nameList);

    #endregion

    #region KEYWORDROLEOPTION AST

    /// <summary>
    /// Adds no keyword of its own; the caller supplies the keyword node that makes up the whole
    /// option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgKeywordRoleOption KeywordRoleOption(
        PgCreateUserKeyword keyword)
        => CreateKeywordRoleOption(keyword);

    /// <summary>
    /// Wraps the given keyword node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgKeywordRoleOption CreateKeywordRoleOption(
        PgCreateUserKeyword keyword)
        => new(keyword);

    #endregion

    #region PASSWORDROLEOPTION AST

    /// <summary>
    /// Uses Pg keywords from Instance: an optional ENCRYPTED, driven by encrypted or
    /// passwordRoleOptionEncryptedDefaultValue when encrypted is null, then PASSWORD. The value is
    /// a Choice between an ANSI keyword and a literal, built by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgPasswordRoleOption PasswordRoleOption(
        Choice<SqlKeyword, SqlLiteralExpr> nullOrLiteral,
        bool? encrypted = default,
        Comments comments = default)
        => CreatePasswordRoleOption(
                (encrypted ?? passwordRoleOptionEncryptedDefaultValue)
                    ? Instance.Keyword(PgKeywordKind.Encrypted, comments)
                    : Option<PgKeyword>.Empty,
                Instance.Keyword(PgKeywordKind.Password, comments),
                nullOrLiteral);

    /// <summary>
    /// Order is ENCRYPTED (optional), PASSWORD, then the keyword-or-literal value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgPasswordRoleOption CreatePasswordRoleOption(
        Option<PgKeyword> encrypted,
        PgKeyword password,
        Choice<SqlKeyword, SqlLiteralExpr> nullOrLiteral)
        => new(encrypted, password, nullOrLiteral);

    #endregion

    #region SYSIDROLEOPTION AST

    /// <summary>
    /// Takes SYSID from the Pg keyword set through Instance and pairs it with a caller-built
    /// expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgSysidRoleOption SysidRoleOption(
        SqlExpr expr,
        Comments comments = default)
        => CreateSysidRoleOption(
            Instance.Keyword(PgKeywordKind.Sysid, comments),
            expr);

    /// <summary>
    /// Stores the SYSID token and its expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgSysidRoleOption CreateSysidRoleOption(
        PgKeyword sysid,
        SqlExpr expr)
        => new(sysid, expr);

    #endregion

    #region USERNAMEROLEOPTION AST

    /// <summary>
    /// Uses the ANSI USER keyword with a name list that defaults to an argument-less
    /// SqlEmit.Instance.NameList().
    /// </summary>
    [ExcludeFromCodeCoverage]
    public PgUserNameRoleOption UserNameRoleOption(
        SqlNameList? nameList = default,
        Comments comments = default)
        => CreateUserNameRoleOption(
            SqlEmit.Instance.Keyword(SqlKeywordKind.User, comments),
            nameList ?? SqlEmit.Instance.NameList());

    /// <summary>
    /// Stores the USER token and the name list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgUserNameRoleOption CreateUserNameRoleOption(
        SqlKeyword user,
        SqlNameList nameList)
        => new(user, nameList);

    #endregion

    #endregion
}
