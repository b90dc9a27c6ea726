/*
 * Builds syntax-tree nodes for a run of SQL constructs, from savepoint level indications and
 * schema clauses through TRUNCATE, UNBOUNDED and USING. Each public method takes arguments that
 * are easy to call with (enum values, nullable flags, nodes that may be left null, one Comments
 * value) and turns them into finished parts. It makes the fixed keyword and punctuator tokens
 * through Instance, fills missing sequences and argument lists, and wraps optional nodes in
 * Option. It then passes the parts, in source order, to an internal Create method that calls the
 * node constructor. The shared state it reads is Instance and the per-construct DefaultValue
 * fields, which decide any nullable flag the caller leaves unset.
 */
using System.Linq;
using Zenletia.Common.AST;
namespace Miberia.AnsiSql.AST
{
    public partial class SqlEmit
    {

        /// <summary>
        /// The same comments value is given to all three tokens it builds. The NEW or OLD token
        /// comes first, then SAVEPOINT, then LEVEL.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSavepointLevelIndication SavepointLevelIndication(NewOldKeyword newOrOld, Comments comments = default)
            => CreateSavepointLevelIndication(
                Instance.NewOldKeyword(newOrOld, comments),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Savepoint, comments),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Level, comments)
            );

        /// <summary>
        /// Takes tokens that are already built, so nothing is defaulted here. A caller holding
        /// custom tokens can skip the public overload by coming here directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSavepointLevelIndication CreateSavepointLevelIndication(SqlNewOldKeyword newOrOld, SqlKeyword savepoint, SqlKeyword level)
            => new SqlSavepointLevelIndication(newOrOld, savepoint, level);

        /// <summary>
        /// Only the SAVEPOINT keyword is made here. The savepoint name is taken as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSavepointStatement SavepointStatement(SqlName savepointSpecifier, Comments comments = default)
            => CreateSavepointStatement(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Savepoint, comments),
                savepointSpecifier
            );

        /// <summary>
        /// Keyword and name are passed straight to the node constructor, in that order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSavepointStatement CreateSavepointStatement(SqlKeyword savepoint, SqlName savepointSpecifier)
            => new SqlSavepointStatement(savepoint, savepointSpecifier);

        /// <summary>
        /// The character-set part is required. The path part may be null and is wrapped with
        /// Option.New rather than replaced by a built default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaCharacterPath SchemaCharacterPath(SqlSchemaCharacterSetSpecification character, SqlSchemaPathSpecification path = default)
            => CreateSchemaCharacterPath(
                character,
                Option.New(path)
            );

        /// <summary>
        /// Takes the path already wrapped, so callers decide here whether it is present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaCharacterPath CreateSchemaCharacterPath(SqlSchemaCharacterSetSpecification character, Option<SqlSchemaPathSpecification> path)
            => new SqlSchemaCharacterPath(character, path);

        /// <summary>
        /// Always adds a DEFAULT keyword in front of the given character set, carrying the supplied
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaCharacterSetSpecification SchemaCharacterSetSpecification(SqlCharacterSet characterSet, Comments comments = default)
            => CreateSchemaCharacterSetSpecification(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments),
                characterSet
            );

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaCharacterSetSpecification CreateSchemaCharacterSetSpecification(SqlKeyword @default, SqlCharacterSet characterSet)
            => new SqlSchemaCharacterSetSpecification(@default, characterSet);

        /// <summary>
        /// The arguments run in a different order from the node: the required authorization
        /// identifier comes first here, but the node gets the optional schema name first, then
        /// AUTHORIZATION, then the identifier.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaNameAuthorizationClause SchemaNameAuthorizationClause(SqlName authorizationIdentifier, SqlName schemaName = default, Comments comments = default)
            => CreateSchemaNameAuthorizationClause(
                Option.New(schemaName),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Authorization, comments),
                authorizationIdentifier
            );

        /// <summary>
        /// Parameter order matches the node constructor, with the optional schema name leading.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaNameAuthorizationClause CreateSchemaNameAuthorizationClause(Option<SqlName> schemaName, SqlKeyword authorization, SqlName authorizationIdentifier)
            => new SqlSchemaNameAuthorizationClause(schemaName, authorization, authorizationIdentifier);

        /// <summary>
        /// Every part is optional, so SchemaNameClause() with no argument yields a clause whose
        /// schema name is left to Option.New of a null reference.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaNameClause SchemaNameClause(SqlName schemaName = default)
            => CreateSchemaNameClause(
                Option.New(schemaName)
            );

        /// <summary>
        /// The only logic here is choosing a constructor overload by whether a schema name is
        /// present.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaNameClause CreateSchemaNameClause(Option<SqlName> schemaName)
        {
            // A fresh LocationInfo is made on every call, and it is used only by the overload
            // taken when no name is present.
            var location = new LocationInfo();
            // When HasValue is true, the single-argument constructor is used. Otherwise the
            // overload taking the LocationInfo by ref is used.
            return schemaName.HasValue ? new SqlSchemaNameClause(schemaName) : new SqlSchemaNameClause(schemaName, ref location);
        }

        /// <summary>
        /// A null path is not wrapped in Option: it is replaced by
        /// Instance.SchemaPathSpecification(), which builds a PATH keyword with an empty schema
        /// list and no comments. The character set stays optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaPathCharacter SchemaPathCharacter(SqlSchemaPathSpecification path = default, SqlSchemaCharacterSetSpecification character = null)
            => CreateSchemaPathCharacter(
                path ?? Instance.SchemaPathSpecification(),
                Option.New(character)
            );

        /// <summary>
        /// The path must already be a real node here. Only the character set is optional.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaPathCharacter CreateSchemaPathCharacter(SqlSchemaPathSpecification path, Option<SqlSchemaCharacterSetSpecification> character)
            => new SqlSchemaPathCharacter(path, character);

        /// <summary>
        /// A null schema list becomes Sequence&lt;SqlName, SqlComma&gt;.Empty, so the node always
        /// holds a sequence object. Calling it with no arguments gives a bare PATH keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaPathSpecification SchemaPathSpecification(Sequence<SqlName, SqlComma> schemaSequence = default, Comments comments = default)
            => CreateSchemaPathSpecification(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Path, comments),
                schemaSequence ?? Sequence<SqlName, SqlComma>.Empty
            );

        /// <summary>
        /// Keyword first, then the comma-separated schema names, matching constructor order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaPathSpecification CreateSchemaPathSpecification(SqlKeyword path, Sequence<SqlName, SqlComma> schemaSequence)
            => new SqlSchemaPathSpecification(path, schemaSequence);

        /// <summary>
        /// It builds two keywords around the caller's parts, SEARCH before the order and SET before
        /// the sequence column, and both get the same comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSearchClause SearchClause(SqlRecursiveSearchOrder recursiveSearchOrder, SqlName sequenceColumn, Comments comments = default)
            => CreateSearchClause(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Search, comments),
                recursiveSearchOrder,
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                sequenceColumn
            );

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSearchClause CreateSearchClause(SqlKeyword search, SqlRecursiveSearchOrder recursiveSearchOrder, SqlKeyword @set, SqlName sequenceColumn)
            => new SqlSearchClause(search, recursiveSearchOrder, @set, sequenceColumn);

        /// <summary>
        /// No tokens are added. The boolean expression is wrapped as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSearchCondition SearchCondition(SqlExpr booleanValueExpression)
            => CreateSearchCondition(booleanValueExpression);

        /// <summary>
        /// This goes directly to the constructor, with no defaulting.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSearchCondition CreateSearchCondition(SqlExpr booleanValueExpression)
            => new SqlSearchCondition(booleanValueExpression);

        /// <summary>
        /// The keyword enum member used here is Keyword.Aas. It is placed before the data type and
        /// carries the supplied comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSequenceGeneratorDataTypeOption SequenceGeneratorDataTypeOption(SqlDataType dataType, Comments comments = default)
            => CreateSequenceGeneratorDataTypeOption(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments),
                dataType
            );

        /// <summary>
        /// Keyword first, then data type, as the constructor expects.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSequenceGeneratorDataTypeOption CreateSequenceGeneratorDataTypeOption(SqlKeyword aas, SqlDataType dataType)
            => new SqlSequenceGeneratorDataTypeOption(aas, dataType);

        /// <summary>
        /// A SET keyword is put in front of the given basic generator option.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSetBasicSequenceGeneratorOption SetBasicSequenceGeneratorOption(SqlBasicSequenceGeneratorOption sequenceGenerator, Comments comments = default)
            => CreateSetBasicSequenceGeneratorOption(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                sequenceGenerator
            );

        /// <summary>
        /// Both parts must already be built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSetBasicSequenceGeneratorOption CreateSetBasicSequenceGeneratorOption(SqlKeyword @set, SqlBasicSequenceGeneratorOption sequenceGenerator)
            => new SqlSetBasicSequenceGeneratorOption(@set, sequenceGenerator);

        /// <summary>
        /// A null argument list is replaced by Instance.ArgumentList() with no arguments, so the
        /// node always has an argument list after the SET keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSetFunction SetFunction(SqlArgumentList argList = default, Comments comments = default)
            => CreateSetFunction(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                argList ?? Instance.ArgumentList()
            );

        /// <summary>
        /// This takes the keyword and argument list already built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSetFunction CreateSetFunction(SqlKeyword @set, SqlArgumentList argList)
            => new SqlSetFunction(@set, argList);

        /// <summary>
        /// It builds SET and GENERATED keywords with the same comments. The caller supplies the
        /// choice between a single keyword and a SqlByDefault node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSetIdentityColumnGenerationClause SetIdentityColumnGenerationClause(Choice<SqlKeyword, SqlByDefault> alwaysOrDefault, Comments comments = default)
            => CreateSetIdentityColumnGenerationClause(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Set, comments),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Generated, comments),
                alwaysOrDefault
            );

        /// <summary>
        /// The three parts go to the constructor in source order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSetIdentityColumnGenerationClause CreateSetIdentityColumnGenerationClause(SqlKeyword @set, SqlKeyword generated, Choice<SqlKeyword, SqlByDefault> alwaysOrDefault)
            => new SqlSetIdentityColumnGenerationClause(@set, generated, alwaysOrDefault);

        /// <summary>
        /// Only the left statement is required. With no other arguments, parts becomes an empty
        /// ISqlQuery sequence, and the ORDER BY, offset and fetch-first clauses are each wrapped
        /// from null by Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSetOperation SetOperation(ISqlStatement left, Sequence<ISqlQuery> parts = default, SqlOrderBy orderBy = default, SqlResultOffsetClause resultOffset = default, SqlFetchFirstClause fetchFirstClause = default)
            => CreateSetOperation(
                left,
                parts ?? Sequence<ISqlQuery>.Empty,
                Option.New(orderBy),
                Option.New(resultOffset),
                Option.New(fetchFirstClause)
            );

        /// <summary>
        /// The optional trailing clauses arrive already wrapped, in the order ORDER BY, offset,
        /// fetch-first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSetOperation CreateSetOperation(ISqlStatement left, Sequence<ISqlQuery> parts, Option<SqlOrderBy> orderBy, Option<SqlResultOffsetClause> resultOffset, Option<SqlFetchFirstClause> fetchFirstClause)
            => new SqlSetOperation(left, parts, orderBy, resultOffset, fetchFirstClause);

        /// <summary>
        /// The operator and the query are passed through unchanged. No keyword is created here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSetOperationPart SetOperationPart(SqlSetOperator @operator, ISqlSetQuery query)
            => CreateSetOperationPart(@operator, query);

        /// <summary>
        /// This goes directly to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSetOperationPart CreateSetOperationPart(SqlSetOperator @operator, ISqlSetQuery query)
            => new SqlSetOperationPart(@operator, query);

        /// <summary>
        /// This wraps a host parameter name with no added tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSimpleValueSpecificationHostParameterName SimpleValueSpecificationHostParameterName(SqlHostParameterName hostParameterName)
            => CreateSimpleValueSpecificationHostParameterName(hostParameterName);

        /// <summary>
        /// This goes directly to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSimpleValueSpecificationHostParameterName CreateSimpleValueSpecificationHostParameterName(SqlHostParameterName hostParameterName)
            => new SqlSimpleValueSpecificationHostParameterName(hostParameterName);

        /// <summary>
        /// Takes no node argument. The only child is a keyword made from Keyword.All, carrying the
        /// supplied comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSimpleValueSpecificationKeyword SimpleValueSpecificationKeyword(Comments comments = default)
            => CreateSimpleValueSpecificationKeyword(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments)
            );

        /// <summary>
        /// This takes the keyword already built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSimpleValueSpecificationKeyword CreateSimpleValueSpecificationKeyword(SqlKeyword all)
            => new SqlSimpleValueSpecificationKeyword(all);

        /// <summary>
        /// The literal expression is wrapped unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSimpleValueSpecificationLiteral SimpleValueSpecificationLiteral(SqlLiteralExpr literal)
            => CreateSimpleValueSpecificationLiteral(literal);

        /// <summary>
        /// This goes directly to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSimpleValueSpecificationLiteral CreateSimpleValueSpecificationLiteral(SqlLiteralExpr literal)
            => new SqlSimpleValueSpecificationLiteral(literal);

        /// <summary>
        /// The name is stored as the parameter reference, unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSimpleValueSpecificationName SimpleValueSpecificationName(SqlName parameterReference)
            => CreateSimpleValueSpecificationName(parameterReference);

        /// <summary>
        /// This goes directly to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSimpleValueSpecificationName CreateSimpleValueSpecificationName(SqlName parameterReference)
            => new SqlSimpleValueSpecificationName(parameterReference);

        /// <summary>
        /// Both parts are optional and are wrapped with Option.New. For example,
        /// SingleDateTimeField() passes two defaulted values, and the Create method then sees no
        /// keyword and no precision.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSingleDateTimeField SingleDateTimeField(SqlDateTimeKeyword keyword = default, SqlDataTypeSize intervalPrecision = default)
            => CreateSingleDateTimeField(
                Option.New(keyword),
                Option.New(intervalPrecision)
            );

        /// <summary>
        /// The constructor overload is chosen by whether either optional part holds a value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSingleDateTimeField CreateSingleDateTimeField(Option<SqlDateTimeKeyword> keyword, Option<SqlDataTypeSize> intervalPrecision)
        {
            // A fresh LocationInfo is made for each call, and it is used only in the branch where
            // both parts are absent.
            var location = new LocationInfo();
            // The ref overload is taken only when neither a keyword nor a precision is present.
            // For example, a keyword alone with no precision makes the condition false and takes
            // the plain overload.
            return !keyword.HasValue && !intervalPrecision.HasValue
                ? new SqlSingleDateTimeField(keyword, intervalPrecision, ref location)
                : new SqlSingleDateTimeField(keyword, intervalPrecision);
        }

        /// <summary>
        /// A SPECIFIC keyword is put before the given name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSpecificName SpecificName(SqlName specificName, Comments comments = default)
            => CreateSpecificName(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Specific, comments),
                specificName
            );

        /// <summary>
        /// Keyword first, then name.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSpecificName CreateSpecificName(SqlKeyword specific, SqlName specificName)
            => new SqlSpecificName(specific, specificName);

        /// <summary>
        /// The choice between an expression and an extended statement name is passed through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStatementName StatementName(Choice<SqlExpr, SqlExtendedStatementName> stName)
            => CreateStatementName(stName);

        /// <summary>
        /// This goes directly to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStatementName CreateStatementName(Choice<SqlExpr, SqlExtendedStatementName> stName)
            => new SqlStatementName(stName);

        /// <summary>
        /// The value specification is wrapped with no added tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStatementVariable StatementVariable(SqlSimpleValueSpecification valueSpecification)
            => CreateStatementVariable(valueSpecification);

        /// <summary>
        /// This goes directly to the constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStatementVariable CreateStatementVariable(SqlSimpleValueSpecification valueSpecification)
            => new SqlStatementVariable(valueSpecification);

        /// <summary>
        /// An explicit true or false wins. Only null falls back to
        /// statementWithTerminationSemicolonDefaultValue. When the result is true, a Semicolon
        /// punctuator with the supplied comments becomes the terminator; when it is false, the
        /// terminator is Option&lt;SqlPunctuator&gt;.Empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlStatementWithTermination StatementWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement, bool? semicolon = default, Comments comments = default)
            => CreateStatementWithTermination(
                statement,
                (semicolon ?? statementWithTerminationSemicolonDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Semicolon, comments) : Option<SqlPunctuator>.Empty
            );

        /// <summary>
        /// The terminator arrives already decided, so no default field is read here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlStatementWithTermination CreateStatementWithTermination(SnowFlake.Common.Script.Ast.IScriptTopLevelElement statement, Option<SqlPunctuator> semicolon)
            => new SqlStatementWithTermination(statement, semicolon);

        /// <summary>
        /// It always starts with a TABLESAMPLE keyword. A null sampleMethod gives an empty option,
        /// and any value is turned into its keyword token with the same comments. A null argument
        /// list becomes an empty ArgumentList, and the repeatable clause is wrapped with
        /// Option.New.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableSampleClause TableSampleClause(BernoulliSystemKeyword? sampleMethod = default, SqlArgumentList argumentList = default, SqlRepeatableClause repeatableClause = default, Comments comments = default)
            => CreateTableSampleClause(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Tablesample, comments),
                sampleMethod == null ? Option<SqlBernoulliSystemKeyword>.Empty : Instance.BernoulliSystemKeyword(sampleMethod.Value, comments),
                argumentList ?? Instance.ArgumentList(),
                Option.New(repeatableClause)
            );

        /// <summary>
        /// Parts arrive in source order, with the sample method and repeatable clause already
        /// wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableSampleClause CreateTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlArgumentList argumentList, Option<SqlRepeatableClause> repeatableClause)
            => new SqlTableSampleClause(tablesample, sampleMethod, argumentList, repeatableClause);

        /// <summary>
        /// Only the function name is required. A missing argument list becomes
        /// Instance.ArgumentList(), and missing options become an empty ISqlTableFactorOption
        /// sequence, so neither child is null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTableValuedFunctionCall TableValuedFunctionCall(SqlName name, SqlArgumentList argumentList = default, Sequence<ISqlTableFactorOption> options = default)
            => CreateTableValuedFunctionCall(
                name,
                argumentList ?? Instance.ArgumentList(),
                options ?? Sequence<ISqlTableFactorOption>.Empty
            );

        /// <summary>
        /// This takes all three parts already built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTableValuedFunctionCall CreateTableValuedFunctionCall(SqlName name, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options)
            => new SqlTableValuedFunctionCall(name, argumentList, options);

        /// <summary>
        /// The enum value is turned into its keyword token through Instance, with the supplied
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTemporaryStartOption TemporaryStartOption(TempOrTemporaryKeyword tempTemporary, Comments comments = default)
            => CreateTemporaryStartOption(
                Instance.TempOrTemporaryKeyword(tempTemporary, comments)
            );

        /// <summary>
        /// This takes the token already built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTemporaryStartOption CreateTemporaryStartOption(SqlTempOrTemporaryKeyword tempTemporary)
            => new SqlTemporaryStartOption(tempTemporary);

        /// <summary>
        /// A TO keyword is placed before the caller's choice of server target or keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlToConnectionTarget ToConnectionTarget(Choice<SqlConnectToServer, SqlKeyword> connectionTarget, Comments comments = default)
            => CreateToConnectionTarget(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments),
                connectionTarget
            );

        /// <summary>
        /// Keyword first, then the connection target.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlToConnectionTarget CreateToConnectionTarget(SqlKeyword to, Choice<SqlConnectToServer, SqlKeyword> connectionTarget)
            => new SqlToConnectionTarget(to, connectionTarget);

        /// <summary>
        /// TRUNCATE is always emitted. TABLE follows only when the table flag, or
        /// truncateTableStatementTableDefaultValue when the flag is null, is true. Names and
        /// options each default to an empty sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlTruncateTableStatement TruncateTableStatement(bool? table = default, Sequence<SqlName, SqlComma> names = default, Sequence<ISqlTruncateTableOption> options = default, Comments comments = default)
            => CreateTruncateTableStatement(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Truncate, comments),
                (table ?? truncateTableStatementTableDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Table, comments) : Option<SqlKeyword>.Empty,
                names ?? Sequence<SqlName, SqlComma>.Empty,
                options ?? Sequence<ISqlTruncateTableOption>.Empty
            );

        /// <summary>
        /// The optional TABLE keyword is already wrapped when it reaches this method.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlTruncateTableStatement CreateTruncateTableStatement(SqlKeyword truncate, Option<SqlKeyword> table, Sequence<SqlName, SqlComma> names, Sequence<ISqlTruncateTableOption> options)
            => new SqlTruncateTableStatement(truncate, table, names, options);

        /// <summary>
        /// Takes no node arguments. It builds UNBOUNDED then FOLLOWING, and both carry the same
        /// comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUnboundedFollowing UnboundedFollowing(Comments comments = default)
            => CreateUnboundedFollowing(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unbounded, comments),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Following, comments)
            );

        /// <summary>
        /// The two keywords are passed in source order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnboundedFollowing CreateUnboundedFollowing(SqlKeyword unbounded, SqlKeyword following)
            => new SqlUnboundedFollowing(unbounded, following);

        /// <summary>
        /// This mirrors UnboundedFollowing, using PRECEDING as the second keyword, with both
        /// keywords sharing the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUnboundedPreceding UnboundedPreceding(Comments comments = default)
            => CreateUnboundedPreceding(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unbounded, comments),
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Preceding, comments)
            );

        /// <summary>
        /// The two keywords are passed in source order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnboundedPreceding CreateUnboundedPreceding(SqlKeyword unbounded, SqlKeyword preceding)
            => new SqlUnboundedPreceding(unbounded, preceding);

        /// <summary>
        /// A UESCAPE keyword is placed before the given literal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUnicodeEscapeSpecifier UnicodeEscapeSpecifier(SqlLiteral uescapeLiteral, Comments comments = default)
            => CreateUnicodeEscapeSpecifier(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Uescape, comments),
                uescapeLiteral
            );

        /// <summary>
        /// Keyword first, then literal.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnicodeEscapeSpecifier CreateUnicodeEscapeSpecifier(SqlKeyword uescape, SqlLiteral uescapeLiteral)
            => new SqlUnicodeEscapeSpecifier(uescape, uescapeLiteral);

        /// <summary>
        /// The only child is a UNIQUE keyword carrying the supplied comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUnique Unique(Comments comments = default)
            => CreateUnique(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Unique, comments)
            );

        /// <summary>
        /// This takes the keyword already built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnique CreateUnique(SqlKeyword unique)
            => new SqlUnique(unique);

        /// <summary>
        /// A FOR keyword is placed before the caller's choice of read-only or update-of node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUpdatabilityClause UpdatabilityClause(Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue, Comments comments = default)
            => CreateUpdatabilityClause(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments),
                forValue
            );

        /// <summary>
        /// Keyword first, then the chosen clause.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUpdatabilityClause CreateUpdatabilityClause(SqlKeyword @for, Choice<SqlReadOnly, SqlUpdateOfColumnName> forValue)
            => new SqlUpdatabilityClause(@for, forValue);

        /// <summary>
        /// UPDATE is always built. OF is added when the of flag, or
        /// updateOfColumnNameOfDefaultValue when the flag is null, is true. A null column list
        /// becomes an empty comma-separated sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUpdateOfColumnName UpdateOfColumnName(bool? of = default, Sequence<SqlName, SqlComma> columnNameList = default, Comments comments = default)
            => CreateUpdateOfColumnName(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Update, comments),
                (of ?? updateOfColumnNameOfDefaultValue) ? Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments) : Option<SqlKeyword>.Empty,
                columnNameList ?? Sequence<SqlName, SqlComma>.Empty
            );

        /// <summary>
        /// The optional OF keyword arrives already wrapped.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUpdateOfColumnName CreateUpdateOfColumnName(SqlKeyword update, Option<SqlKeyword> of, Sequence<SqlName, SqlComma> columnNameList)
            => new SqlUpdateOfColumnName(update, of, columnNameList);

        /// <summary>
        /// Each parenthesis is decided on its own: lpar falls back to usingLparDefaultValue and
        /// rpar to usingRparDefaultValue only when that flag is null. The USING keyword and any
        /// parentheses made share the same comments, and missing arguments become an empty
        /// sequence.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUsing Using(bool? lpar = default, Sequence<ISqlUsingItem, SqlComma> arguments = default, bool? rpar = default, Comments comments = default)
            => CreateUsing(
                Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments),
                (lpar ?? usingLparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty,
                arguments ?? Sequence<ISqlUsingItem, SqlComma>.Empty,
                (rpar ?? usingRparDefaultValue) ? Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty
            );

        /// <summary>
        /// All four parts arrive in source order, with the parentheses already resolved to present
        /// or empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUsing CreateUsing(SqlKeyword @using, Option<SqlPunctuator> lpar, Sequence<ISqlUsingItem, SqlComma> arguments, Option<SqlPunctuator> rpar)
            => new SqlUsing(@using, lpar, arguments, rpar);

        /// <summary>
        /// The argument expression is forwarded unchanged to CreateUsingItem, with no tokens added.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlUsingItem UsingItem(SqlExpr argument)
            => CreateUsingItem(argument);
    }
}
