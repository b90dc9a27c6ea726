/*
 * Builds Redshift-flavoured SQL syntax tree nodes for COPY, datashare, external-function and
 * column-attribute constructs. Each construct has a public factory that takes optional arguments
 * and a Comments value, and a matching internal Create* method. The public factory creates the
 * fixed keyword, operator and punctuator tokens itself, turns nullable bool flags into
 * present-or-empty Option tokens, and replaces null sequences with Empty. It then passes
 * everything, in source order, to the internal method, which only calls the node constructor. The
 * only shared state is the per-instance *DefaultValue fields, which are read whenever a flag is
 * passed as null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

using Miberia.RS.Sql.Ast;
namespace Miberia.RS.Sql.Ast {
  /// <summary>
  /// This class is part of the "emit API" for the SQL parser
  /// </summary>
  public partial class RSEmit : Emit {

    /// <summary>
    /// Wraps a column list in parentheses; the caller supplies only the names and commas between
    /// them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCopyColumnList CopyColumnList(
        Sequence<SqlName, SqlComma> columns = null,
        Comments comments = default) {
      // The same comments value goes to both the opening and closing parenthesis, so one set of
      // comments ends up attached to two tokens. A null column list becomes Sequence.Empty, which
      // yields an empty "()" pair rather than a missing list.
      return this.CreateCopyColumnList(
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments),
        (columns == null) ? Sequence<SqlName, SqlComma>.Empty : columns,
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
    }

    /// <summary>
    /// Raw constructor path used by the public factory; its arguments are already normalized, so it
    /// performs no null substitution of its own.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCopyColumnList CreateCopyColumnList(
        SqlPunctuator lpar,
        Sequence<SqlName, SqlComma> columns,
        SqlPunctuator rpar) {
      // Arguments reach the constructor in the order the tokens appear in the source text: lpar,
      // columns, rpar.
      return new RSCopyColumnList(lpar, columns, rpar);
    }

    /// <summary>
    /// Describes a COPY format clause whose two leading keywords are optional and controlled by
    /// nullable bool flags rather than by token arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCopyFormat CopyFormat(
        RSDataFileTypeFormat formatType,
        Nullable<bool> format = null,
        Nullable<bool> aas = null,
        SqlLiteral argument = null,
        Comments comments = default) {
      // Each flag is resolved in two steps: null means use the instance default field, otherwise
      // its own value. A true result wraps a freshly made keyword in Option, and a false result
      // gives Option.Empty. For example, format: null with copyFormatFormatDefaultValue true emits
      // the Format keyword, while format: false omits it whatever the default is. The argument
      // literal is converted to Option explicitly.
      return this.CreateCopyFormat(
        (format == null ? this.copyFormatFormatDefaultValue : format.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Format, comments)
            : Option<SqlKeyword>.Empty,
        (aas == null ? this.copyFormatAasDefaultValue : aas.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments)
            : Option<SqlKeyword>.Empty,
        formatType,
        (Option<SqlLiteral>)argument);
    }

    /// <summary>
    /// Takes already-resolved Option tokens, so the default-value fields play no part here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCopyFormat CreateCopyFormat(
        Option<SqlKeyword> format,
        Option<SqlKeyword> aas,
        RSDataFileTypeFormat formatType,
        Option<SqlLiteral> argument) {
      // The constructor receives the optional keywords before formatType, matching their order in
      // the clause.
      return new RSCopyFormat(format, aas, formatType, argument);
    }

    /// <summary>
    /// Assembles a COPY ... FROM statement node. The COPY and FROM keywords are created here, so
    /// callers supply only the target, location and optional parts.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCopyFromLocation CopyFromLocation(
        SqlName targetName,
        Choice<SqlLiteral, SqlName> location,
        RSCopyColumnList columns = null,
        Sequence<IRSCopyOption> copyOptions = null,
        Comments comments = default) {
      // Keyword order follows the statement: COPY, target name, optional column list, FROM,
      // location, options. A null options sequence becomes Sequence.Empty, so the node always
      // holds a sequence. The column list is converted to Option explicitly.
      return this.CreateCopyFromLocation(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Copy_, comments),
        targetName,
        (Option<RSCopyColumnList>)columns,
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.From, comments),
        location,
        (copyOptions == null) ? Sequence<IRSCopyOption>.Empty : copyOptions);
    }

    /// <summary>
    /// Forwards the pieces unchanged; the location is a Choice, so either a literal or a name is
    /// accepted.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCopyFromLocation CreateCopyFromLocation(
        SqlKeyword copy_,
        SqlName targetName,
        Option<RSCopyColumnList> columns,
        SqlKeyword from,
        Choice<SqlLiteral, SqlName> location,
        Sequence<IRSCopyOption> copyOptions) {
      // Argument order matches the public factory's token order, so the two must change together
      // if a token is added.
      return new RSCopyFromLocation(
          copy_,
          targetName,
          columns,
          from,
          location,
          copyOptions);
    }

    /// <summary>
    /// Builds one COPY option from a name and an optional value, with the optional keyword chosen
    /// by the aas flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCopyOption CopyOption(
        SqlName name,
        Nullable<bool> aas = null,
        SqlLiteral value = null,
        Comments comments = default) {
      // A null aas falls back to copyOptionAasDefaultValue; a true result creates the Aas keyword
      // with the given comments.
      return this.CreateCopyOption(
        name,
        (aas == null ? this.copyOptionAasDefaultValue : aas.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Aas, comments)
            : Option<SqlKeyword>.Empty,
        (Option<SqlLiteral>)value);
    }

    /// <summary>
    /// Internal constructor path; the name is required and both other parts arrive as Option.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCopyOption CreateCopyOption(
        SqlName name,
        Option<SqlKeyword> aas,
        Option<SqlLiteral> value) {
      return new RSCopyOption(name, aas, value);
    }

    /// <summary>
    /// Produces the WITH [NO] DATA CATALOG SCHEMA attribute. Only the NO keyword and the schema
    /// name are optional.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCatalogSchemaAttribute CatalogSchemaAttribute(
        Nullable<bool> no = null,
        SqlName schemaName = null,
        Comments comments = default) {
      // WITH, DATA, CATALOG and SCHEMA are always created. NO depends on the flag or on
      // catalogSchemaAttributeNoDefaultValue, and every keyword receives the same comments.
      return this.CreateCatalogSchemaAttribute(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments),
        (no == null ? this.catalogSchemaAttributeNoDefaultValue : no.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.No, comments)
            : Option<SqlKeyword>.Empty,
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Data, comments),
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Catalog, comments),
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Schema, comments),
        (Option<SqlName>)schemaName);
    }

    /// <summary>
    /// Receives the keywords as separate tokens so the node keeps each one individually.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCatalogSchemaAttribute CreateCatalogSchemaAttribute(
        SqlKeyword with,
        Option<SqlKeyword> no,
        SqlKeyword data,
        SqlKeyword catalog,
        SqlKeyword schema,
        Option<SqlName> schemaName) {
      // Constructor order mirrors the clause text: with, no, data, catalog, schema, schemaName.
      return new RSCatalogSchemaAttribute(
          with,
          no,
          data,
          catalog,
          schema,
          schemaName);
    }

    /// <summary>
    /// Builds a FROM ARN attribute. The catalog-schema part is always present in the result even
    /// when the caller omits it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSFromARNAttribute FromARNAttribute(
        SqlLiteral name,
        RSCatalogSchemaAttribute catalogSchema = null,
        RSIamRoleClause iamRole = null,
        Comments comments = default) {
      // FROM comes from the ANSI emitter and ARN from this emitter, which is why the two results
      // have different token types. A missing catalogSchema is built by calling
      // CatalogSchemaAttribute() with no arguments, so that default carries no comments and
      // follows catalogSchemaAttributeNoDefaultValue.
      return this.CreateFromARNAttribute(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.From, comments),
        Instance.Keyword(RS.Sql.Ast.Keyword.Arn, comments),
        name,
        (catalogSchema ?? Instance.CatalogSchemaAttribute()),
        (Option<RSIamRoleClause>)iamRole);
    }

    /// <summary>
    /// The catalogSchema parameter here is not optional; the public factory guarantees a value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSFromARNAttribute CreateFromARNAttribute(
        SqlKeyword from,
        RSKeyword arn,
        SqlLiteral name,
        RSCatalogSchemaAttribute catalogSchema,
        Option<RSIamRoleClause> iamRole) {
      return new RSFromARNAttribute(from, arn, name, catalogSchema, iamRole);
    }

    /// <summary>
    /// Builds a FROM DATASHARE attribute with three independently optional keywords and an optional
    /// account id. The namespace keyword and its literal are always included.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSFromDatashareAttribute FromDatashareAttribute(
        SqlName name,
        SqlLiteral namespaceName,
        Nullable<bool> with = null,
        Nullable<bool> permissions = null,
        Nullable<bool> account = null,
        SqlLiteral accountId = null,
        Comments comments = default) {
      // With, permissions and account each resolve through their own default field when null. With
      // is an ANSI keyword while permissions and account are RSKeyword tokens. OF and NAMESPACE
      // are created unconditionally. Note that namespaceName is the second parameter of the public
      // method but is placed last in the node.
      return this.CreateFromDatashareAttribute(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.From, comments),
        Instance.Keyword(RS.Sql.Ast.Keyword.DataShare, comments),
        name,
        (with == null ? this.fromDatashareAttributeWithDefaultValue : with.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments)
            : Option<SqlKeyword>.Empty,
        (permissions == null ? this.fromDatashareAttributePermissionsDefaultValue : permissions.Value)
            ? (Option<RSKeyword>)Instance.Keyword(RS.Sql.Ast.Keyword.Permissions, comments)
            : Option<RSKeyword>.Empty,
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Of, comments),
        (account == null ? this.fromDatashareAttributeAccountDefaultValue : account.Value)
            ? (Option<RSKeyword>)Instance.Keyword(RS.Sql.Ast.Keyword.Account, comments)
            : Option<RSKeyword>.Empty,
        (Option<SqlLiteral>)accountId,
        Instance.Keyword(RS.Sql.Ast.Keyword.Namespace, comments),
        namespaceName);
    }

    [ExcludeFromCodeCoverage]
    internal RSFromDatashareAttribute CreateFromDatashareAttribute(
        SqlKeyword from,
        RSKeyword dataShare,
        SqlName name,
        Option<SqlKeyword> with,
        Option<RSKeyword> permissions,
        SqlKeyword of,
        Option<RSKeyword> account,
        Option<SqlLiteral> accountId,
        RSKeyword @namespace,
        SqlLiteral namespaceName) {
      // Constructor order follows the clause text, which differs from the public method's
      // parameter order.
      return new RSFromDatashareAttribute(
          from,
          dataShare,
          name,
          with,
          permissions,
          of,
          account,
          accountId,
          @namespace,
          namespaceName);
    }

    /// <summary>
    /// Builds an ISOLATION LEVEL attribute; the caller provides only the serializable-or-snapshot
    /// keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSIsolationLevelAttribute IsolationLevelAttribute(
        RSSerializableOrSnapshotKeyword serializableOrSnapshot,
        Comments comments = default) {
      // ISOLATION and LEVEL are both made with the same comments value.
      return this.CreateIsolationLevelAttribute(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Isolation, comments),
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Level, comments),
        serializableOrSnapshot);
    }

    /// <summary>
    /// Internal path taking the three tokens in clause order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSIsolationLevelAttribute CreateIsolationLevelAttribute(
        SqlKeyword isolation,
        SqlKeyword level,
        RSSerializableOrSnapshotKeyword serializableOrSnapshot) {
      return new RSIsolationLevelAttribute(
          isolation,
          level,
          serializableOrSnapshot);
    }

    /// <summary>
    /// Builds CREATE DATASHARE with a comma-separated clause list that may be empty.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateDataShare CreateDataShare(
        SqlName name,
        Sequence<IRSDataShareClause, SqlComma> clauses = null,
        Comments comments = default) {
      // A null clause list becomes Sequence.Empty, giving a statement with just the name.
      return this.CreateCreateDataShare(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments),
        Instance.Keyword(RS.Sql.Ast.Keyword.DataShare, comments),
        name,
        (clauses == null) ? Sequence<IRSDataShareClause, SqlComma>.Empty : clauses);
    }

    /// <summary>
    /// The doubled name results from the Create prefix applied to the CreateDataShare construct.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCreateDataShare CreateCreateDataShare(
        SqlKeyword create,
        RSKeyword dataShare,
        SqlName name,
        Sequence<IRSDataShareClause, SqlComma> clauses) {
      return new RSCreateDataShare(create, dataShare, name, clauses);
    }

    /// <summary>
    /// Builds a MANAGEDBY clause in which SET and the equals operator are each optional and the ADX
    /// keyword is always added.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSManagedByClause ManagedByClause(
        Nullable<bool> set = null,
        Nullable<bool> equals = null,
        Comments comments = default) {
      // Set and equals resolve through managedByClauseSetDefaultValue and
      // managedByClauseEqualsDefaultValue when null. The equals part becomes an Option of
      // SqlOperator rather than a keyword.
      return this.CreateManagedByClause(
        (set == null ? this.managedByClauseSetDefaultValue : set.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments)
            : Option<SqlKeyword>.Empty,
        Instance.Keyword(RS.Sql.Ast.Keyword.ManagedBy, comments),
        (equals == null ? this.managedByClauseEqualsDefaultValue : equals.Value)
            ? (Option<SqlOperator>)SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments)
            : Option<SqlOperator>.Empty,
        Instance.Keyword(RS.Sql.Ast.Keyword.Adx, comments));
    }

    /// <summary>
    /// Forwards the four parts in clause order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSManagedByClause CreateManagedByClause(
        Option<SqlKeyword> set,
        RSKeyword managedBy,
        Option<SqlOperator> equals,
        RSKeyword adx) {
      return new RSManagedByClause(set, managedBy, equals, adx);
    }

    /// <summary>
    /// Builds a PUBLICACCESSIBLE clause whose value is a literal expression given by the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSetPublicAccessibleClause SetPublicAccessibleClause(
        SqlLiteralExpr isAccesible,
        Nullable<bool> set = null,
        Nullable<bool> equals = null,
        Comments comments = default) {
      // Same flag pattern as ManagedByClause but with its own default fields; the isAccesible
      // value is placed last, after the optional equals.
      return this.CreateSetPublicAccessibleClause(
        (set == null ? this.setPublicAccessibleClauseSetDefaultValue : set.Value)
            ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Set, comments)
            : Option<SqlKeyword>.Empty,
        Instance.Keyword(RS.Sql.Ast.Keyword.PublicAccessible, comments),
        (equals == null ? this.setPublicAccessibleClauseEqualsDefaultValue : equals.Value)
            ? (Option<SqlOperator>)SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments)
            : Option<SqlOperator>.Empty,
        isAccesible);
    }

    /// <summary>
    /// Internal constructor path with already-resolved optional tokens.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSSetPublicAccessibleClause CreateSetPublicAccessibleClause(
        Option<SqlKeyword> set,
        RSKeyword publicAccessible,
        Option<SqlOperator> equals,
        SqlLiteralExpr isAccesible) {
      return new RSSetPublicAccessibleClause(
          set,
          publicAccessible,
          equals,
          isAccesible);
    }

    /// <summary>
    /// Assembles an external function definition from parts the caller has already built. It has no
    /// comments parameter and creates no tokens itself.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateExternalFunction CreateExternalFunction(
        SqlFunctionDefinitionStart functionStart,
        SqlName schemaQualifiedRoutineName,
        SqlParameterList parameterList = null,
        SqlReturnsClause returnsClause = null,
        Sequence<ISqlRoutineCharacteristic> specs = null,
        SqlDispatchClause dispathClause = null,
        SqlRoutineBody body = null) {
      // Single optional parts are converted to Option explicitly, and a null specs sequence
      // becomes Sequence.Empty.
      return this.CreateCreateExternalFunction(
        functionStart,
        schemaQualifiedRoutineName,
        (Option<SqlParameterList>)parameterList,
        (Option<SqlReturnsClause>)returnsClause,
        (specs == null) ? Sequence<ISqlRoutineCharacteristic>.Empty : specs,
        (Option<SqlDispatchClause>)dispathClause,
        (Option<SqlRoutineBody>)body);
    }

    /// <summary>
    /// Forwards all seven parts unchanged to the node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCreateExternalFunction CreateCreateExternalFunction(
        SqlFunctionDefinitionStart functionStart,
        SqlName schemaQualifiedRoutineName,
        Option<SqlParameterList> parameterList,
        Option<SqlReturnsClause> returnsClause,
        Sequence<ISqlRoutineCharacteristic> specs,
        Option<SqlDispatchClause> dispathClause,
        Option<SqlRoutineBody> body) {
      return new RSCreateExternalFunction(
          functionStart,
          schemaQualifiedRoutineName,
          parameterList,
          returnsClause,
          specs,
          dispathClause,
          body);
    }

    /// <summary>
    /// Builds the leading CREATE [options] EXTERNAL FUNCTION [IF NOT EXISTS] part that
    /// CreateExternalFunction can take as its functionStart.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSCreateExternalFunctionStart CreateExternalFunctionStart(
        Sequence<SqlStartOption> options = null,
        SqlIfNotExists ifNotExists = null,
        Comments comments = default) {
      // Start options sit between CREATE and EXTERNAL; a null options sequence becomes Empty.
      return this.CreateCreateExternalFunctionStart(
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Create, comments),
        (options == null) ? Sequence<SqlStartOption>.Empty : options,
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.External, comments),
        SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Function, comments),
        (Option<SqlIfNotExists>)ifNotExists);
    }

    /// <summary>
    /// Internal path taking the tokens in source order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSCreateExternalFunctionStart CreateCreateExternalFunctionStart(
        SqlKeyword create,
        Sequence<SqlStartOption> options,
        SqlKeyword external,
        SqlKeyword function,
        Option<SqlIfNotExists> ifNotExists) {
      return new RSCreateExternalFunctionStart(
          create,
          options,
          external,
          function,
          ifNotExists);
    }

    /// <summary>
    /// Builds a LAMBDA clause around a literal name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSLambdaClause LambdaClause(
        SqlLiteral name,
        Comments comments = default) {
      // Only the LAMBDA keyword is created here, and it carries the comments.
      return this.CreateLambdaClause(
        Instance.Keyword(RS.Sql.Ast.Keyword.Lambda, comments),
        name);
    }

    [ExcludeFromCodeCoverage]
    internal RSLambdaClause CreateLambdaClause(
        RSKeyword lambda,
        SqlLiteral name) {
      return new RSLambdaClause(lambda, name);
    }

    /// <summary>
    /// Builds a MAX_BATCH_ROWS style clause from a literal expression count.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSMaxBatchRowsClause MaxBatchRowsClause(
        SqlLiteralExpr count,
        Comments comments = default) {
      // The count is passed through as given; no range check is made here.
      return this.CreateMaxBatchRowsClause(
        Instance.Keyword(RS.Sql.Ast.Keyword.MaxBatchRows, comments),
        count);
    }

    [ExcludeFromCodeCoverage]
    internal RSMaxBatchRowsClause CreateMaxBatchRowsClause(
        RSKeyword maxBatchRows,
        SqlLiteralExpr count) {
      return new RSMaxBatchRowsClause(maxBatchRows, count);
    }

    /// <summary>
    /// Builds a batch size clause with an optional data unit keyword after the size.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSMaxBatchSizeClause MaxBatchSizeClause(
        SqlLiteralExpr size,
        RSDataUnitKeyword dataUnit = null,
        Comments comments = default) {
      // The dataUnit argument is converted to Option explicitly.
      return this.CreateMaxBatchSizeClause(
        Instance.Keyword(RS.Sql.Ast.Keyword.MaxBatchSize, comments),
        size,
        (Option<RSDataUnitKeyword>)dataUnit);
    }

    [ExcludeFromCodeCoverage]
    internal RSMaxBatchSizeClause CreateMaxBatchSizeClause(
        RSKeyword maxBatchSize,
        SqlLiteralExpr size,
        Option<RSDataUnitKeyword> dataUnit) {
      return new RSMaxBatchSizeClause(maxBatchSize, size, dataUnit);
    }

    /// <summary>
    /// Builds a retry timeout clause from a caller-supplied literal expression.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSRetryTimeoutClause RetryTimeoutClause(
        SqlLiteralExpr milliseconds,
        Comments comments = default) {
      return this.CreateRetryTimeoutClause(
        Instance.Keyword(RS.Sql.Ast.Keyword.RetryTimeout, comments),
        milliseconds);
    }

    [ExcludeFromCodeCoverage]
    internal RSRetryTimeoutClause CreateRetryTimeoutClause(
        RSKeyword retryTimeout,
        SqlLiteralExpr milliseconds) {
      return new RSRetryTimeoutClause(retryTimeout, milliseconds);
    }

    /// <summary>
    /// Builds a SAGEMAKER clause around an endpoint literal.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSSageMakerClause SageMakerClause(
        SqlLiteral endpoint,
        Comments comments = default) {
      return this.CreateSageMakerClause(
        Instance.Keyword(RS.Sql.Ast.Keyword.SageMaker, comments),
        endpoint);
    }

    [ExcludeFromCodeCoverage]
    internal RSSageMakerClause CreateSageMakerClause(
        RSKeyword sageMaker,
        SqlLiteral endpoint) {
      return new RSSageMakerClause(sageMaker, endpoint);
    }

    /// <summary>
    /// Builds the language name node that consists of a single MlFunc keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSMlFuncLanguageName MlFuncLanguageName(Comments comments = default) {
      return this.CreateMlFuncLanguageName(
        Instance.Keyword(RS.Sql.Ast.Keyword.MlFunc, comments));
    }

    [ExcludeFromCodeCoverage]
    internal RSMlFuncLanguageName CreateMlFuncLanguageName(RSKeyword mlFunc) {
      return new RSMlFuncLanguageName(mlFunc);
    }

    /// <summary>
    /// Builds one name: value property used inside a model binding routine body.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSModelBindingProperty ModelBindingProperty(
        SqlName name,
        SqlExpr value,
        Comments comments = default) {
      // The colon punctuator is created here with the given comments.
      return this.CreateModelBindingProperty(
        name,
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon, comments),
        value);
    }

    [ExcludeFromCodeCoverage]
    internal RSModelBindingProperty CreateModelBindingProperty(
        SqlName name,
        SqlPunctuator colon,
        SqlExpr value) {
      return new RSModelBindingProperty(name, colon, value);
    }

    /// <summary>
    /// Builds a routine body made of a property list inside braces, enclosed by a DollarSign
    /// punctuator on each side.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSModelBindingRoutineBody ModelBindingRoutineBody(
        Sequence<RSModelBindingProperty, SqlComma> properties = null,
        Comments comments = default) {
      // The DollarSign punctuator is created twice, once for the opening position and once for the
      // closing position. A null property list becomes Empty, giving a body with nothing inside
      // the braces. Every punctuator receives the same comments.
      return this.CreateModelBindingRoutineBody(
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.DollarSign, comments),
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lbrace, comments),
        (properties == null) ? Sequence<RSModelBindingProperty, SqlComma>.Empty : properties,
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rbrace, comments),
        SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.DollarSign, comments));
    }

    /// <summary>
    /// Internal path keeping the opening and closing dollar tokens as distinct arguments.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSModelBindingRoutineBody CreateModelBindingRoutineBody(
        SqlPunctuator doubleDollarSign,
        SqlPunctuator lbrace,
        Sequence<RSModelBindingProperty, SqlComma> properties,
        SqlPunctuator rbrace,
        SqlPunctuator doubleDollarSign2) {
      return new RSModelBindingRoutineBody(
          doubleDollarSign,
          lbrace,
          properties,
          rbrace,
          doubleDollarSign2);
    }

    /// <summary>
    /// Builds a column attribute holding only the DISTKEY keyword.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public RSDistkeyColumnAttribute DistkeyColumnAttribute(
        Comments comments = default) {
      return this.CreateDistkeyColumnAttribute(
        Instance.Keyword(RS.Sql.Ast.Keyword.Distkey, comments));
    }

    /// <summary>
    /// Internal path wrapping the single keyword token.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal RSDistkeyColumnAttribute CreateDistkeyColumnAttribute(
        RSKeyword distkey) {
      return new RSDistkeyColumnAttribute(distkey);
    }

  }
}
