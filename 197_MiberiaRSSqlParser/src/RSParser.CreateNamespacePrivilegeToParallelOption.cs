using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;

using Miberia.RS.Sql.Ast;
using Miberia.RS.Sql.KeywordMapping;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser : PgParser
{
    /* Native Parser Actions start here*/

    protected virtual ISqlDataControlRole CreateNamespacePrivilege(Token tkTo,
                                                                   Token tkNamespace,
                                                                   SqlLiteralExpr expr) =>
        new RSNamespacePrivilege(ToAtom(tkTo, Miberia.AnsiSql.AST.Keyword.To),
                                 ToAtom(tkNamespace, Miberia.RS.Sql.Ast.Keyword.Namespace),
                                 expr);

    /// <summary>
    /// Native Action: Constructor of Rule 18 = PrivilegesBody : RoleListPrivilege 
    /// </summary>
    protected virtual ISqlPrivilegesBody CreateRoleListPrivilege(
        IList<RSObjectPrivilege> roles,
        IList<Token> commas) =>
        new RSRoleListPrivilege(ToCommaSeq(roles, commas));

    /// <summary>
    /// Native Action: Constructor of Rule 105 = RSUserPasswordOption : Password LiteralOrDisable
    /// </summary>
    protected virtual RSUserPasswordOption CreateUserPasswordOption(
        Token tkPassword,
        Choice<RSKeyword, SqlLiteralExpr> literalOrDisable) =>
        new RSUserPasswordOption(ToAtom(tkPassword, Miberia.Pg.Sql.Ast.Keyword.Password),
                                 literalOrDisable);

    /// <summary>
    /// Native Action: Constructor of Rule 106 = CreateRoleOptions : Option(With) Option(RSUserPasswordOption) RoleOptionList 
    /// </summary>
    protected virtual PgWithRoleOption RSCreateWithRoleOption(
        Token tkWith,
        RSUserPasswordOption userPassword,
        IList<IPgRoleOption> roleOptions) =>
        new RSWithRoleOption(ToAtom(tkWith, Miberia.AnsiSql.AST.Keyword.With),
                             userPassword,
                             roleOptions.ToSeq());

    /// <summary>
    /// Native Action: Constructor of Rule 109 = ExternalIdRoleOption : ExternalId Identifier
    /// </summary>
    protected virtual IPgRoleOption CreateExternalIdRoleOption(Token tkExternalId,
                                                              SqlName name) =>
        new RSExternalIdRoleOption(ToAtom(tkExternalId, Miberia.RS.Sql.Ast.Keyword.ExternalId), name);

    /// <summary>
    /// Native Action: Constructor of Rule 110 = SessionTimeoutRoleOption : SessionTimeout Integer
    /// </summary>
    protected virtual IPgRoleOption CreateSessionTimeoutRoleOption(Token tkSession,
                                                                  Token tkTimeout,
                                                                  SqlExpr expr) =>
        new RSSessionTimeoutRoleOption(ToAtom(tkSession, Miberia.AnsiSql.AST.Keyword.Session),
                                       ToAtom(tkTimeout, Miberia.RS.Sql.Ast.Keyword.Timeout),
                                       expr);

    /// <summary>
    /// Native Action: Constructor of Rule 111 = SyslogRoleOption : Syslog Access Restrict
    /// </summary>
    protected virtual IPgRoleOption CreateSyslogRoleOption(Token tkSyslog, Token tkAccess, Token tkRestrictedOrUnrestricted) =>
        new RSSyslogRoleOption(ToAtom(tkSyslog, Miberia.RS.Sql.Ast.Keyword.Syslog),
                               ToAtom(tkAccess, Miberia.AnsiSql.AST.Keyword.Access),
                               ToRestrictedOrUnrestricted(tkRestrictedOrUnrestricted));

    /// <summary>
    /// Maps an optional trailing keyword to its typed node. Returns null when the grammar left the
    /// keyword out, so callers can pass an absent token straight through without checking it first.
    /// </summary>
    protected virtual RSRestrictedOrUnrestrictedKeyword? ToRestrictedOrUnrestricted(Token? token)
    {
        // An optional grammar slot comes through as a null token. Building atom metadata or
        // calling the mapper on null would fail, so the method returns before either step.
        if (token is null)
            return null;
        // The mapper is handed the enum type's name rather than a literal string. Renaming
        // RSRestrictedOrUnrestrictedKeywords therefore keeps the lookup key in step with the type.
        var keyName = typeof(RSRestrictedOrUnrestrictedKeywords).Name;
        // Metadata is built into a local because the node constructor takes it by ref, and a ref
        // argument has to be a variable, not a call result.
        var atomMD = CreateAtomMetadata(token);
        // The source spelling in token.val is stored next to the mapped enum value. The node keeps
        // the text exactly as written while still carrying a typed keyword.
        return new RSRestrictedOrUnrestrictedKeyword(token.val, mapper.GetKeyword<RSRestrictedOrUnrestrictedKeywords>(token, keyName), ref atomMD);
    }

    /// <summary>
    /// Native Action: Constructor of Rule 116 = DataShareClause : Set PublicAccessible Eq LiteralOrDisable    /// </summary>
    protected virtual IRSDataShareClause CreatePublicAccessibleClause(Token tkSet, Token tkPubAccessible, Token tkEq, SqlLiteralExpr expr) =>
        new RSSetPublicAccessibleClause(ToAtom(tkSet, Miberia.AnsiSql.AST.Keyword.Set),
                                        ToAtom(tkPubAccessible, Miberia.RS.Sql.Ast.Keyword.PublicAccessible),
                                        ToAtom(tkEq, Miberia.AnsiSql.AST.Operator.Equal),
                                        expr);

    /// <summary>
    /// Native Action: Constructor of Rule 117 = DataShareClause : All Table In Schema NameList
    /// </summary>
    protected virtual IRSDataShareClause CreateDataShareTableClause(
        Token tkAll,
        Token tktable,
        Token tkIn,
        Token tkSchema,
        SqlNameList names) =>
        new RSAlterDataShareTableClause(ToAtom(tkAll, Miberia.AnsiSql.AST.Keyword.All),
                                        ToTableOrTablesKeyword(tktable),
                                        ToAtom(tkIn, Miberia.AnsiSql.AST.Keyword.In),
                                        ToAtom(tkSchema, Miberia.AnsiSql.AST.Keyword.Schema),
                                        names);

    /// <summary>
    /// Native Action: Constructor of Rule 118 = DataShareClause : All Function In Schema NameList
    /// </summary>
    protected virtual IRSDataShareClause CreateDataShareFunctionClause(
        Token tkAll,
        Token tkfunction,
        Token tkIn,
        Token tkSchema,
        IList<RSNameAndParameters> nameAndParam,
        IList<Token> commas) =>
        new RSAlterDataShareFunctionClause(ToAtom(tkAll, Miberia.AnsiSql.AST.Keyword.All),
                                           ToFunctionOrFunctionsKeyword(tkfunction),
                                           ToAtom(tkIn, Miberia.AnsiSql.AST.Keyword.In),
                                           ToAtom(tkSchema, Miberia.AnsiSql.AST.Keyword.Schema),
                                           ToCommaSeq(nameAndParam, commas));

    /// <summary>
    /// Native Action: Constructor of Rule 122 = NameAndParameters : Name Option(ArgumentList) 
    /// </summary>
    protected virtual RSNameAndParameters CreateNameAndArguments(
        SqlName name,
        SqlParameterList argumentList) =>
        new RSNameAndParameters(name, argumentList);

    /// <summary>
    /// Native Action: Constructor of Rule 123 = DataShareClause : In Schema NameList
    /// </summary>
    protected virtual IRSDataShareClause CreateDataShareSchemaClause(
        Token tkSchema,
        SqlNameList names) =>
        new RSAlterDataShareSchemaClause(ToAtom(tkSchema, Miberia.AnsiSql.AST.Keyword.Schema),
                                         names);

    /// <summary>
    /// Native Action: Constructor of Rule 124 = DataShareClause : Set Includenew Eq LiteralOrDisable For Schema Identifier
    /// </summary>
    protected virtual IRSDataShareClause CreateIncludenewClause(
        Token tkSet,
        Token tkincludenew,
        Token tkEq,
        SqlLiteralExpr expr,
        Token tkfor,
        Token tkschema,
        SqlName schemaname) =>
        new RSSetIncludenewClause(ToAtom(tkSet, Miberia.AnsiSql.AST.Keyword.Set),
                                  ToAtom(tkincludenew, Miberia.RS.Sql.Ast.Keyword.Includenew),
                                  ToAtom(tkEq, Miberia.AnsiSql.AST.Operator.Equal),
                                  expr,
                                  ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For),
                                  ToAtom(tkschema, Miberia.AnsiSql.AST.Keyword.Schema),
                                  schemaname);

    /// <summary>
    /// Native Action: Constructor of Rule 126 = DataShareClause : Set ManagedBy Eq Adx
    /// </summary>
    protected virtual IRSDataShareClause CreateManagedByClause(Token tkSet, Token tkmanagedBy, Token tkEq, Token tkadx) =>
        new RSManagedByClause(ToAtom(tkSet, Miberia.AnsiSql.AST.Keyword.Set),
                              ToAtom(tkmanagedBy, Miberia.RS.Sql.Ast.Keyword.ManagedBy),
                              ToAtom(tkEq, Miberia.AnsiSql.AST.Operator.Equal),
                              ToAtom(tkadx, Miberia.RS.Sql.Ast.Keyword.Adx));

    /// <summary>
    /// Native Action: Constructor of Rule 138 = RSCreateDataShare : Create DataShare Identifier Seq(DataShareClause, Comma)
    /// </summary>
    protected virtual RSCreateDataShare CreateCreateDataShare(Token tkcreate,
                                                             Token tkdataShare,
                                                             SqlName name,
                                                             IList<IRSDataShareClause> clauses,
                                                             IList<Token> commas) =>
        new RSCreateDataShare(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                              ToAtom(tkdataShare, Miberia.RS.Sql.Ast.Keyword.DataShare),
                              name,
                              ToCommaSeq(clauses, commas));

    /// <summary>
    /// Native Action: Constructor of Rule 139 = RSAlterDataShare : Alter DataShare Identifier Option(RSAddOrRemoveKeyword) Seq(DataShareClause, Comma)
    /// </summary>
    protected virtual RSAlterDataShare CreateAlterDataShare(
        Token tkalter,
        Token tkdataShare,
        SqlName name,
        Token addOrRemove,
        IList<IRSDataShareClause> clauses,
        IList<Token> commas) =>
        new RSAlterDataShare(ToAtom(tkalter, Miberia.AnsiSql.AST.Keyword.Alter),
                             ToAtom(tkdataShare, Miberia.RS.Sql.Ast.Keyword.DataShare),
                             name,
                             ToAddOrRemoveKeyword(addOrRemove),
                             ToCommaSeq(clauses, commas));

    /// <summary>
    /// Native Action: Constructor of Rule 140 = RSCreateIdentityProvider : Create Identity Provider Identifier Type Identifier NativeApplicationForIdc AuthParameters Eq LiteralOrDisable
    /// </summary>
    protected virtual RSCreateIdentityProvider CreateCreateIdentityProvider(
        Token tkcreate,
        Token tkIdentity,
        Token tkProvider,
        SqlName name,
        Token tkType,
        SqlName typeName,
        Token tkNamespace,
        SqlName namespaceName,
        Token tkParameters,
        SqlLiteral parametersString) =>
        new RSCreateIdentityProvider(ToAtom(tkcreate, Miberia.AnsiSql.AST.Keyword.Create),
                                     ToAtom(tkIdentity, Miberia.AnsiSql.AST.Keyword.Identity),
                                     ToAtom(tkProvider, Miberia.RS.Sql.Ast.Keyword.Provider),
                                     name,
                                     ToAtom(tkType, Miberia.AnsiSql.AST.Keyword.Type),
                                     typeName,
                                     ToAtom(tkNamespace, Miberia.RS.Sql.Ast.Keyword.Namespace),
                                     namespaceName,
                                     ToAtom(tkParameters, Miberia.AnsiSql.AST.Keyword.Parameters),
                                     parametersString);

    /// <summary>
    /// Native Action: Constructor of Rule 147 = RSCreateExternalFunction : RSCreateExternalFunctionStart Identifier ParameterList ReturnsClause Seq(RoutineCharacteristic) DispatchClause RSRoutineBody
    /// </summary>
    protected virtual RSCreateExternalFunctionStart CreateExternalFunctionStart(
        Token create,
        IList<SqlStartOption> options,
        Token external,
        Token function,
        SqlIfNotExists? ifNotExists) =>
        new RSCreateExternalFunctionStart(ToAtom(create, Miberia.AnsiSql.AST.Keyword.Create),
                                          options.ToSeq(),
                                          ToAtom(external, Miberia.AnsiSql.AST.Keyword.External),
                                          ToAtom(function, Miberia.AnsiSql.AST.Keyword.Function),
                                          ifNotExists);

    /// <summary>
    /// Native Action: Constructor of Rule 147 = RSCreateExternalFunction : RSCreateExternalFunctionStart Identifier Option(ParameterList) Option(ReturnsClause) Seq(RoutineCharacteristic) Option(DispatchClause) Option(RSRoutineBody)
    /// </summary>
    protected virtual RSCreateExternalFunction CreateExternalFunction(
        RSCreateExternalFunctionStart function,
        SqlName name,
        SqlParameterList? pl,
        SqlReturnsClause? rt,
        IList<ISqlRoutineCharacteristic> characteristics,
        SqlDispatchClause? dis,
        SqlRoutineBody? routine) =>
        new RSCreateExternalFunction(function, name,
                                      pl,
                                      rt,
                                      characteristics.ToSeq(),
                                      dis,
                                      routine);

    /// <summary>
    /// Native Action: Constructor of Rule 161 = LambdaClause : Lambda LiteralString
    /// </summary>
    protected virtual ISqlRoutineCharacteristic CreateLambdaClause(Token tkl, SqlLiteral lit) =>
                    new RSLambdaClause(ToAtom(tkl, Miberia.RS.Sql.Ast.Keyword.Lambda), lit);

    /// <summary>
    /// Native Action: Constructor of Rule 162 = IamRoleClause : Iam Default
    /// </summary>
    protected virtual ISqlRoutineCharacteristic CreateIamRoleClause(Token tki, Choice<SqlKeyword, SqlLiteral, SqlName> DefaultOrLit) =>
        new RSIamRoleClause(ToAtom(tki, Miberia.RS.Sql.Ast.Keyword.IamRole), DefaultOrLit);

    /// <summary>
    /// Native Action: Constructor of Rule 163 = RetryTimeoutClause : RetryTimeout Integer
    /// </summary>
    protected virtual ISqlRoutineCharacteristic CreateRetryTimeoutClause(Token tkr, SqlLiteralExpr expr) =>
                    new RSRetryTimeoutClause(ToAtom(tkr, Miberia.RS.Sql.Ast.Keyword.RetryTimeout), expr);

    /// <summary>
    /// Native Action: Constructor of Rule 164 = MaxBatchRowsClause : MaxBatchRows Integer
    /// </summary>
    protected virtual ISqlRoutineCharacteristic CreateMaxBatchRowsClause(Token tkm, SqlLiteralExpr count) =>
                    new RSMaxBatchRowsClause(ToAtom(tkm, Miberia.RS.Sql.Ast.Keyword.MaxBatchRows), count);

    /// <summary>
    /// Native Action: Constructor of Rule 165 = MaxBatchSizeClause : MaxBatchSize Integer Option(RSDataUnitKeyword)
    /// </summary>
    protected virtual ISqlRoutineCharacteristic CreateMaxBatchSizeClause(Token tkm, SqlLiteralExpr size, Token tku) =>
        new RSMaxBatchSizeClause(ToAtom(tkm, Miberia.RS.Sql.Ast.Keyword.MaxBatchSize), size,
                                 CreateDataUnit(tku));

    /// <summary>
    /// Native Action: Constructor of Rule 166 = SageMakerClause : SageMaker LiteralString
    /// </summary>
    protected virtual ISqlRoutineCharacteristic CreateSageMakerClause(Token tks, SqlLiteral lit) =>
        new RSSageMakerClause(ToAtom(tks, Miberia.RS.Sql.Ast.Keyword.SageMaker), lit);

    /// <summary>
    /// Builds the optional size-unit keyword that follows a number, as in the batch-size clause and
    /// the quota size. Null in gives null out, and callers wrap that into an empty option.
    /// </summary>
    protected virtual RSDataUnitKeyword? CreateDataUnit(Token? token)
    {
        // The unit is optional in both grammar rules that call this method. An absent unit must
        // come back as null rather than reach CreateAtomMetadata.
        if (token is null)
            return null;
        // typeof(...).Name works as the mapper's lookup key here, the same way
        // ToRestrictedOrUnrestricted does it. The key therefore follows the enum's name if the
        // enum is renamed.
        var keyName = typeof(RSDataUnitKeywords).Name;
        // The constructor takes the metadata by ref, so it has to sit in a local variable before
        // the call.
        var atomMD = CreateAtomMetadata(token);
        // Both the raw token text and the mapped RSDataUnitKeywords value are kept. Later stages
        // can read the typed unit, and the node can still show the original spelling.
        return new RSDataUnitKeyword(token.val, mapper.GetKeyword<RSDataUnitKeywords>(token, keyName), ref atomMD);
    }

    /// <summary>
    /// Native Action: Constructor of Rule 182 = UnlimitedQuotaOption : Unlimited
    /// </summary>
    protected virtual RSQuotaUnlimited CreateUnlimitedQuotaOption(Token unlimited) =>
        new RSQuotaUnlimited(ToAtom(unlimited, Miberia.Pg.Sql.Ast.Keyword.Unlimited));

    /// <summary>
    /// Native Action: Lexical reduction of Rule 184 = QuotaSizeOption : UnsignedIntegerConstant
    /// </summary>
    protected virtual RSQuotaSize CreateQuotaSizeOption(SqlSignedNumericLiteral integerCostant, Token unit) =>
        new RSQuotaSize(integerCostant, CreateDataUnit(unit));

    /// <summary>
    /// Native Action: Constructor of Rule 185 = QuotaClause : Quota QuotaOption
    /// </summary>
    protected virtual RSQuotaClause CreateQuotaClause(Token quota, IRSQuotaClauseOption quotaOption) =>
        new RSQuotaClause(ToAtom(quota, Miberia.RS.Sql.Ast.Keyword.Quota), quotaOption);

    /// <summary>
    /// Native Action: Constructor of Rule 191 = AtAttributeAlias : At AttributeAlias
    /// </summary>
    protected virtual RSAtAttributeAlias CreateAtAttributeAlias(Token at, SqlName attributeAlias) =>
        new RSAtAttributeAlias(ToAtom(at, Miberia.AnsiSql.AST.Keyword.At), attributeAlias);

    /// <summary>
    /// Native Action: Constructor of Rule 192 = UnpivotObjectClause : Option(Unpivot) PrimaryExpression Option(AsClause) Option(AtAttributeAlias) Seq(TableNameVersionOption) 
    /// </summary>
    protected virtual RSUnpivotObjectClause CreateUnpivotObjectClause(Token unpivot,
                                                             SqlExpr expression,
                                                             SqlAsClause? alias,
                                                             RSAtAttributeAlias? attribute,
                                                             IList<ISqlTableFactorOption> options)
    {
        // UNPIVOT is optional in this rule, so a null token stands for its absence. ToAtom is
        // called only when the keyword is present, and the null atom is then wrapped into an empty
        // option.
        var k = unpivot is null ? null : ToAtom(unpivot, Miberia.AnsiSql.AST.Keyword.Unpivot);
        // The alias is passed unwrapped, while the attribute and the UNPIVOT keyword are wrapped
        // into options. The option list becomes a sequence, which is empty when no table options
        // follow.
        return new RSUnpivotObjectClause(k, expression, alias, attribute, options.ToSeq());
    }

    /// <summary>
    /// Native Action: Constructor of Rule 208 = PriorColumnExpr : Prior ColumnNameDef
    /// </summary>
    protected virtual RSPriorColumnExpr CreatePriorColumnExpr(Token prior, SqlName columnName) =>
        new RSPriorColumnExpr(ToAtom(prior, Miberia.AnsiSql.AST.Keyword.Prior), columnName);

    /// <summary>
    /// Native Action: Constructor of Rule 215 = ApproximatePercentileDiscFunction : Approximate PERCENTILE_DISC ArgumentList WithinGroup 
    /// </summary>
    protected virtual RSApproximatePercentileDiscFunction CreateApproximatePercentileDiscFunction(
        Token approximate,
        SqlExpr functionName,
        SqlArgumentList argumentList,
        SqlWithinGroup withinGroup) =>
        new RSApproximatePercentileDiscFunction(ToAtom(approximate, Miberia.RS.Sql.Ast.Keyword.Approximate),
                                               CreateCompositeFunction(functionName,
                                                                       argumentList,
                                                                       [withinGroup]));

    /// <summary>
    /// Native Action: Constructor of Rule 221 = RSDropSchema : Drop Schema Option(IfExists) Seq(SchemaName, Comma) Option(DropBehavior)
    /// </summary>
    protected virtual RSDropSchema CreateDropSchema(
        Token drop,
        Token schema,
        SqlIfNotExists? ifExists,
        IList<SqlName> schemaNames,
        IList<Token> commas,
        SqlDropBehavior? dropBehavior) =>
        new RSDropSchema(ToAtom(drop, Miberia.AnsiSql.AST.Keyword.Drop),
                         ToAtom(schema, Miberia.AnsiSql.AST.Keyword.Schema),
                         ifExists,
                         ToCommaSeq(schemaNames, commas),
                         dropBehavior);

    /// <summary>
    /// Native Action: Constructor of Rule 232 = ApproximateCountFunction : Approximate Count ArgumentList
    /// </summary>
    protected virtual RSApproximateCountFunction CreateApproximateCountFunction(Token approximate,
                                                                               Token count,
                                                                               SqlArgumentList argumentList) =>
        new RSApproximateCountFunction(ToAtom(approximate, Miberia.RS.Sql.Ast.Keyword.Approximate),
                                       ToAtom(count, Miberia.AnsiSql.AST.Keyword.Count),
                                       argumentList);

    /// <summary>
    /// Native Action: Constructor of Rule 256 = EncryptedOption : RSUnloadOptionKeyword Auto 
    /// </summary>
    protected virtual RSEncryptedOption CreateEncryptedOption(
        RSUnloadOptionKeyword encryption,
        Token auto) =>
        new RSEncryptedOption(encryption, ToAtom(auto, Miberia.RS.Sql.Ast.Keyword.Auto));

    /// <summary>
    /// Native Action: Constructor of Rule 257 = ManifestOption : RSUnloadOptionKeyword Verbose 
    /// </summary>
    protected virtual RSManifestOption CreateManifestOption(
        RSUnloadOptionKeyword manifest,
        Token verbose) =>
        new RSManifestOption(manifest, ToAtom(verbose, Miberia.Pg.Sql.Ast.Keyword.Verbose));

    /// <summary>
    /// Maps the optional value of an on/off or true/false option, such as the one after PARALLEL. A
    /// missing value gives null, which RSParallelOption accepts as is.
    /// </summary>
    protected virtual RSOnOffOrTrueFalseKeyword? CreateOnOffOrTrueFalseKeyword(Token? keyword)
    {
        // When the option keyword appears without a value, the grammar passes a null token.
        // Returning early avoids building metadata for a token that is not there.
        if (keyword is null)
            return null;
        // A local is needed because RSOnOffOrTrueFalseKeyword takes its metadata by ref.
        var atomMD = CreateAtomMetadata(keyword);
        // This call uses nameof where the other mappers use typeof(...).Name. Both give the same
        // simple type name, so the mapper sees the same kind of key.
        return new RSOnOffOrTrueFalseKeyword(keyword.val,
                                             mapper.GetKeyword<RSOnOffOrTrueFalseKeywords>(keyword, nameof(RSOnOffOrTrueFalseKeywords)),
                                    ref atomMD);
    }

    /// <summary>
    /// Native Action: Constructor of Rule 258 = ParallelOption : RSUnloadOptionKeyword RSOnOffOrTrueFalseKeyword? 
    /// </summary>
    protected virtual RSParallelOption CreateParallelOption(
        RSUnloadOptionKeyword parallel,
        RSOnOffOrTrueFalseKeyword? onKeyword) =>
        new RSParallelOption(parallel, onKeyword);
}
