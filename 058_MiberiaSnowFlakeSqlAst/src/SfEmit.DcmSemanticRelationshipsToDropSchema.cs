/*
 * Builds syntax-tree nodes for a set of Snowflake SQL constructs: semantic relationship and table
 * lists, table and view column lists, task defaults, WHERE clauses, ownership grants, SET
 * statements, COPY GRANTS and COPY TAGS, DDL configuration values, WITH clauses, CREATE DATABASE,
 * CREATE SCHEMA, data retention settings and DROP SCHEMA. Every region pairs a public factory with
 * an internal Create method, and the public one always forwards to it. In most regions the public
 * factory supplies the fixed tokens: ANSI keywords, punctuators and operators come from
 * SqlEmit.Instance, and Snowflake-only keywords come from this class's own Instance. Where a
 * public factory takes a comments value, the same value is handed to every token it creates. Where
 * a public factory takes an optional sequence, null becomes that sequence type's Empty instance,
 * so the internal Create methods receive non-null sequences from these paths.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfEmit : Emit
	{
        #region Unstructurered Constructors

        #region DcmSemanticRelationships

        /// <summary>
        /// Wraps the caller's relationship list in generated parentheses after the given
        /// identifier, giving the token order identifier ( items ); a null list yields an empty
        /// pair of parentheses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticRelationships DcmSemanticRelationships(
            SqlIdent relationships,
            Sequence<SfDcmSemanticRelationship, SqlComma>? items = null,
            Comments comments = default)
            => CreateDcmSemanticRelationships(
                relationships,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                items ?? Sequence<SfDcmSemanticRelationship, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// Takes every token explicitly so that a caller holding already-built tokens can assemble
        /// the node without new keywords or punctuators being made.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticRelationships CreateDcmSemanticRelationships(
            SqlIdent relationships,
            SqlPunctuator lpar,
            Sequence<SfDcmSemanticRelationship, SqlComma> items,
            SqlPunctuator rpar)
            => new SfDcmSemanticRelationships(relationships, lpar, items, rpar);

        #endregion

        #region DcmSemanticTable

        /// <summary>
        /// Supplies the four keywords and two parentheses around the three caller names, in the
        /// order alias AS source PRIMARY KEY ( keyColumn ); all six generated tokens carry the same
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticTable DcmSemanticTable(
            SqlName alias,
            SqlName source,
            SqlName keyColumn,
            Comments comments = default)
            => CreateDcmSemanticTable(
                alias,
                SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments),
                source,
                SqlEmit.Instance.Keyword(AnsiKeyword.Primary, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Key, comments),
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                keyColumn,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// Argument order matches the public factory's token order, so the eight values reach the
        /// constructor in the sequence they appear in the text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticTable CreateDcmSemanticTable(
            SqlName alias,
            SqlKeyword aas,
            SqlName source,
            SqlKeyword primary,
            SqlKeyword key,
            SqlPunctuator lpar,
            SqlName keyColumn,
            SqlPunctuator rpar)
            => new SfDcmSemanticTable(alias, aas, source, primary, key, lpar, keyColumn, rpar);

        #endregion

        #region DcmSemanticTables

        /// <summary>
        /// Prefixes a parenthesised, comma-separated entry list with the TABLES keyword; for
        /// example, two entries give TABLES ( entry , entry ), and null entries give TABLES ( ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmSemanticTables DcmSemanticTables(
            Sequence<SfDcmSemanticTable, SqlComma>? entries = null,
            Comments comments = default)
            => CreateDcmSemanticTables(
                SqlEmit.Instance.Keyword(AnsiKeyword.Tables, comments),
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                entries ?? Sequence<SfDcmSemanticTable, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// Passes the four prebuilt parts straight to the node constructor with no defaulting or
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmSemanticTables CreateDcmSemanticTables(
            SqlKeyword tables,
            SqlPunctuator lpar,
            Sequence<SfDcmSemanticTable, SqlComma> entries,
            SqlPunctuator rpar)
            => new SfDcmSemanticTables(tables, lpar, entries, rpar);

        #endregion

        #region DcmTableColumn

        /// <summary>
        /// Neither optional clause creates tokens here; each nullable argument is wrapped through
        /// Option.New before the internal builder is called, and no comments parameter exists
        /// because no keyword is generated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmTableColumn DcmTableColumn(
            SqlName name,
            SqlDataType dataType,
            SqlDefaultClause? defaultClause = null,
            SfCommentClause? comment = null)
            => CreateDcmTableColumn(
                name,
                dataType,
                Option.New(defaultClause),
                Option.New(comment));

        /// <summary>
        /// Receives the optional clauses already wrapped as Option values, which the public factory
        /// produces from its nullable arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmTableColumn CreateDcmTableColumn(
            SqlName name,
            SqlDataType dataType,
            Option<SqlDefaultClause> defaultClause,
            Option<SfCommentClause> comment)
            => new SfDcmTableColumn(name, dataType, defaultClause, comment);

        #endregion

        #region DcmTableColumns

        /// <summary>
        /// Unlike the other list factories, this one has no leading keyword or identifier: the
        /// output is only ( columns ), and null columns give ( ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmTableColumns DcmTableColumns(
            Sequence<SfDcmTableColumn, SqlComma>? columns = null,
            Comments comments = default)
            => CreateDcmTableColumns(
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                columns ?? Sequence<SfDcmTableColumn, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// Forwards the parentheses and column list unchanged to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmTableColumns CreateDcmTableColumns(
            SqlPunctuator lpar,
            Sequence<SfDcmTableColumn, SqlComma> columns,
            SqlPunctuator rpar)
            => new SfDcmTableColumns(lpar, columns, rpar);

        #endregion

        #region DcmTaskDefaults

        /// <summary>
        /// Uses the caller's identifier as the leading word rather than a generated keyword, then
        /// wraps the assignments in generated parentheses; null assignments give an empty pair.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmTaskDefaults DcmTaskDefaults(
            SqlIdent taskDefaults,
            Sequence<SfDcmAssignment, SqlComma>? assignments = null,
            Comments comments = default)
            => CreateDcmTaskDefaults(
                taskDefaults,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                assignments ?? Sequence<SfDcmAssignment, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// Forwards the identifier, parentheses and assignment list unchanged to the node
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmTaskDefaults CreateDcmTaskDefaults(
            SqlIdent taskDefaults,
            SqlPunctuator lpar,
            Sequence<SfDcmAssignment, SqlComma> assignments,
            SqlPunctuator rpar)
            => new SfDcmTaskDefaults(taskDefaults, lpar, assignments, rpar);

        #endregion

        #region DcmViewColumn

        /// <summary>
        /// Both parts come from the caller and the comment clause is required, so no tokens are
        /// generated and nothing is defaulted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmViewColumn DcmViewColumn(
            SqlName name,
            SfCommentClause comment)
            => CreateDcmViewColumn(name, comment);

        /// <summary>
        /// Passes the name and comment clause directly to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmViewColumn CreateDcmViewColumn(
            SqlName name,
            SfCommentClause comment)
            => new SfDcmViewColumn(name, comment);

        #endregion

        #region DcmViewColumns

        /// <summary>
        /// Produces ( columns ) with generated parentheses sharing one comments value; a null list
        /// produces ( ).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmViewColumns DcmViewColumns(
            Sequence<SfDcmViewColumn, SqlComma>? columns = null,
            Comments comments = default)
            => CreateDcmViewColumns(
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                columns ?? Sequence<SfDcmViewColumn, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// Forwards the parentheses and view columns unchanged to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmViewColumns CreateDcmViewColumns(
            SqlPunctuator lpar,
            Sequence<SfDcmViewColumn, SqlComma> columns,
            SqlPunctuator rpar)
            => new SfDcmViewColumns(lpar, columns, rpar);

        #endregion

        #region DcmWhere

        /// <summary>
        /// Creates only the WHERE keyword, carrying the given comments; the expression is used
        /// exactly as supplied.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmWhere DcmWhere(
            SqlExpr expr,
            Comments comments = default)
            => CreateDcmWhere(
                SqlEmit.Instance.Keyword(AnsiKeyword.Where, comments),
                expr);

        /// <summary>
        /// Joins a prebuilt WHERE keyword with the expression without further work.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmWhere CreateDcmWhere(
            SqlKeyword where,
            SqlExpr expr)
            => new SfDcmWhere(where, expr);

        #endregion

        #region DcmWord

        /// <summary>
        /// Pass-through: the identifier is forwarded unchanged to the internal builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDcmWord DcmWord(
            SqlIdent word)
            => CreateDcmWord(word);

        /// <summary>
        /// Wraps the single identifier in its node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDcmWord CreateDcmWord(
            SqlIdent word)
            => new SfDcmWord(word);

        #endregion

        #region GrantOwnership

        /// <summary>
        /// Generates GRANT, ON, TO and ROLE and places the caller's parts between them, giving
        /// GRANT ownership ON objectKind name TO ROLE roleName; the ownership word and object kind
        /// are identifiers from the caller, not generated keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfGrantOwnership GrantOwnership(
            SqlIdent ownership,
            SqlIdent objectKind,
            SqlName name,
            SqlName roleName,
            Comments comments = default)
            => CreateGrantOwnership(
                SqlEmit.Instance.Keyword(AnsiKeyword.Grant, comments),
                ownership,
                SqlEmit.Instance.Keyword(AnsiKeyword.On, comments),
                objectKind,
                name,
                SqlEmit.Instance.Keyword(AnsiKeyword.To, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Role, comments),
                roleName);

        /// <summary>
        /// Argument order follows the statement's token order, and the eight values reach the
        /// constructor in that order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfGrantOwnership CreateGrantOwnership(
            SqlKeyword grant,
            SqlIdent ownership,
            SqlKeyword on,
            SqlIdent objectKind,
            SqlName name,
            SqlKeyword to,
            SqlKeyword role,
            SqlName roleName)
            => new SfGrantOwnership(grant, ownership, on, objectKind, name, to, role, roleName);

        #endregion

        #region SetMultipleVariables

        /// <summary>
        /// Builds SET ( names ) = ( expressions ) using two separate parenthesis pairs and the ANSI
        /// assign operator; for example names a, b and expressions 1, 2 give SET ( a , b ) = ( 1 ,
        /// 2 ). The two lists are taken as given and their lengths are not compared here, and
        /// either list becomes empty when null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSetMultipleVariables SetMultipleVariables(
            Sequence<SqlName, SqlComma>? names = null,
            Sequence<SqlExpr, SqlComma>? expressions = null,
            Comments comments = default)
            => CreateSetMultipleVariables(
                SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                names ?? Sequence<SqlName, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments),
                SqlEmit.Instance.Operator(AnsiOperator.Assign, comments),
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                expressions ?? Sequence<SqlExpr, SqlComma>.Empty,
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));

        /// <summary>
        /// The second parenthesis pair has its own parameters, lpar2 and rpar2, so the name list
        /// and the expression list keep separate bracket tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSetMultipleVariables CreateSetMultipleVariables(
            SqlKeyword set,
            SqlPunctuator lpar,
            Sequence<SqlName, SqlComma> names,
            SqlPunctuator rpar,
            SqlOperator assign,
            SqlPunctuator lpar2,
            Sequence<SqlExpr, SqlComma> expressions,
            SqlPunctuator rpar2)
            => new SfSetMultipleVariables(set, lpar, names, rpar, assign, lpar2, expressions, rpar2);

        #endregion

        #region SetSingleVariable

        /// <summary>
        /// Builds SET name = expression without parentheses. This single-variable form has its own
        /// node type, separate from the multi-variable one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSetSingleVariable SetSingleVariable(
            SqlName name,
            SqlExpr expression,
            Comments comments = default)
            => CreateSetSingleVariable(
                SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
                name,
                SqlEmit.Instance.Operator(AnsiOperator.Assign, comments),
                expression);

        /// <summary>
        /// Forwards the four parts to the node constructor in statement order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSetSingleVariable CreateSetSingleVariable(
            SqlKeyword set,
            SqlName name,
            SqlOperator assign,
            SqlExpr expression)
            => new SfSetSingleVariable(set, name, assign, expression);

        #endregion

        #region CopyGrants

        /// <summary>
        /// Mixes emitters: COPY is an ANSI keyword from SqlEmit.Instance, while GRANTS is a
        /// Snowflake keyword from this class's Instance, so the two tokens have different types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCopyGrants CopyGrants(
            Comments comments = default)
            => CreateCopyGrants(
                SqlEmit.Instance.Keyword(AnsiKeyword.Copy_, comments),
                Instance.Keyword(Sql.Ast.Keyword.Grants, comments));

        /// <summary>
        /// The second parameter is typed SfKeyword rather than SqlKeyword, which matches the
        /// Snowflake keyword that the public factory produces.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyGrants CreateCopyGrants(
            SqlKeyword copy_,
            SfKeyword grants)
            => new SfCopyGrants(copy_, grants);

        #endregion

        #region CopyTags

        /// <summary>
        /// Same pattern as CopyGrants: the ANSI COPY keyword followed by the Snowflake TAGS
        /// keyword, both with the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCopyTags CopyTags(
            Comments comments = default)
            => CreateCopyTags(
                SqlEmit.Instance.Keyword(AnsiKeyword.Copy_, comments),
                Instance.Keyword(Sql.Ast.Keyword.Tags, comments));

        /// <summary>
        /// Pairs the ANSI COPY keyword with the Snowflake TAGS keyword in one node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyTags CreateCopyTags(
            SqlKeyword copy_,
            SfKeyword tags)
            => new SfCopyTags(copy_, tags);

        #endregion

        #region DdlIdentConfigurationValue

        /// <summary>
        /// Pass-through: the name is wrapped unchanged, with no tokens generated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDdlIdentConfigurationValue DdlIdentConfigurationValue(
            SqlName literal)
            => CreateDdlIdentConfigurationValue(literal);

        /// <summary>
        /// Wraps the name in a configuration value node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDdlIdentConfigurationValue CreateDdlIdentConfigurationValue(
            SqlName literal)
            => new SfDdlIdentConfigurationValue(literal);

        #endregion

        #region DdlIdentSequenceConfigurationValue

        /// <summary>
        /// A null name list is turned into an empty sequence before the internal builder chooses a
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDdlIdentSequenceConfigurationValue DdlIdentSequenceConfigurationValue(
            Sequence<ISqlName, SqlComma>? names = null)
            => CreateDdlIdentSequenceConfigurationValue(
                names ?? Sequence<ISqlName, SqlComma>.Empty);

        /// <summary>
        /// The constructor depends on whether the list is empty, so an empty list and a populated
        /// one reach the node through different overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDdlIdentSequenceConfigurationValue CreateDdlIdentSequenceConfigurationValue(
            Sequence<ISqlName, SqlComma> names)
        {
            // Both operands test the same property, so this branch is taken exactly when the name
            // list has no elements.
            if (names.IsEmpty && names.IsEmpty)
            {
                // A default LocationInfo is built locally because the constructor overload below
                // takes it by reference.
                var lc = default(LocationInfo);
                // Empty-list path: this overload receives the default location by ref along with
                // the empty sequence.
                return new SfDdlIdentSequenceConfigurationValue(names, ref lc);
            }

            // Non-empty path: this overload receives only the names.
            return new SfDdlIdentSequenceConfigurationValue(names);
        }

        #endregion

        #region DdlLiteralConfigurationValue

        /// <summary>
        /// Pass-through: the literal is wrapped unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDdlLiteralConfigurationValue DdlLiteralConfigurationValue(
            SqlLiteral literal)
            => CreateDdlLiteralConfigurationValue(literal);

        /// <summary>
        /// Wraps the literal in a configuration value node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDdlLiteralConfigurationValue CreateDdlLiteralConfigurationValue(
            SqlLiteral literal)
            => new SfDdlLiteralConfigurationValue(literal);

        #endregion

        #region SimpleDdlConfigurationElement

        /// <summary>
        /// Places the ANSI Equal operator between keyword and value, giving keyword = value; this
        /// differs from the Assign operator used by the SET and data-retention factories.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSimpleDdlConfigurationElement SimpleDdlConfigurationElement(
            SfDdlConfigurationKeyword configurationKeyword,
            SfDdlConfigurationValue value,
            Comments comments = default)
            => CreateSimpleDdlConfigurationElement(
                configurationKeyword,
                SqlEmit.Instance.Operator(AnsiOperator.Equal, comments),
                value);

        /// <summary>
        /// Forwards keyword, operator and value unchanged to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSimpleDdlConfigurationElement CreateSimpleDdlConfigurationElement(
            SfDdlConfigurationKeyword configurationKeyword,
            SqlOperator equal,
            SfDdlConfigurationValue value)
            => new SfSimpleDdlConfigurationElement(configurationKeyword, equal, value);

        #endregion

        #region WithProvision

        /// <summary>
        /// A null flag falls back to withProvisionWithDefaultValue. When the chosen flag is true a
        /// WITH keyword is created, and when it is false the keyword slot is an empty Option; null
        /// properties become an empty sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfWithProvision WithProvision(
            bool? with = null,
            Sequence<SqlNameExprValue>? properties = null,
            Comments comments = default)
            => CreateWithProvision(
                (with ?? withProvisionWithDefaultValue)
                ? SqlEmit.Instance.Keyword(AnsiKeyword.With, comments)
                : Option<SqlKeyword>.Empty,
                properties ?? Sequence<SqlNameExprValue>.Empty);

        /// <summary>
        /// As with the identifier-sequence value, the constructor depends on whether the node has
        /// any content.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfWithProvision CreateWithProvision(
            Option<SqlKeyword> with,
            Sequence<SqlNameExprValue> properties)
        {
            // This branch is taken only when there is no WITH keyword and no properties; for
            // example WithProvision(false, null) reaches it, while WithProvision(true, null) does
            // not, because the keyword is present.
            if (!with.HasValue && properties.IsEmpty)
            {
                // The by-ref constructor overload below needs a local variable, so the default
                // LocationInfo is stored here first.
                var lc = default(LocationInfo);
                return new SfWithProvision(with, properties, ref lc);
            }

            // Any content, either the keyword or at least one property, uses the overload without
            // a location argument.
            return new SfWithProvision(with, properties);
        }

        #endregion

        #region CreateStandardDatabase

        /// <summary>
        /// A null transient flag falls back to createStandardDatabaseTransientDefaultValue, and
        /// only a true result adds the Snowflake TRANSIENT keyword. The optional OR REPLACE and IF
        /// NOT EXISTS parts are wrapped through Option.New, and null options become an empty
        /// sequence. The token order is CREATE [OR REPLACE] [TRANSIENT] DATABASE [IF NOT EXISTS]
        /// name options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateStandardDatabase CreateStandardDatabase(
            SqlName name,
            SqlOrReplace? orReplace = null,
            bool? transient = null,
            SqlIfNotExists? ifNotExists = null,
            Sequence<ISqlDdlOption>? options = null,
            Comments comments = default)
            => CreateCreateStandardDatabase(
                SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments),
                Option.New(orReplace),
                (transient ?? createStandardDatabaseTransientDefaultValue)
                ? Instance.Keyword(Sql.Ast.Keyword.Transient, comments)
                : Option<SfKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Database, comments),
                Option.New(ifNotExists),
                name,
                options ?? Sequence<ISqlDdlOption>.Empty);

        /// <summary>
        /// Parameters follow the statement's token order, and all seven are forwarded unchanged to
        /// the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateStandardDatabase CreateCreateStandardDatabase(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<SfKeyword> transient,
            SqlKeyword database,
            Option<SqlIfNotExists> ifNotExists,
            SqlName name,
            Sequence<ISqlDdlOption> options)
            => new SfCreateStandardDatabase(
                create,
                orReplace,
                transient,
                database,
                ifNotExists,
                name,
                options);

        #endregion

        #region CreateSchema

        /// <summary>
        /// Follows the database factory, but the transient fallback is
        /// createSchemaTransientDefaultValue. The name is optional: null is replaced by a schema
        /// name clause from SqlEmit.Instance built with a null argument, so the internal builder
        /// always receives a clause object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCreateSchema CreateSchema(
            SqlOrReplace? orReplace = null,
            bool? transient = null,
            SqlIfNotExists? ifNotExists = null,
            SqlSchemaNameClause? name = null,
            Sequence<ISqlDdlOption>? options = null,
            Comments comments = default)
            => CreateCreateSchema(
                SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments),
                Option.New(orReplace),
                (transient ?? createSchemaTransientDefaultValue)
                ? Instance.Keyword(Sql.Ast.Keyword.Transient, comments)
                : Option<SfKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments),
                Option.New(ifNotExists),
                name ?? SqlEmit.Instance.SchemaNameClause(null),
                options ?? Sequence<ISqlDdlOption>.Empty);

        /// <summary>
        /// Forwards the seven parts in statement order, and the schema name arrives as a clause
        /// rather than a plain name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCreateSchema CreateCreateSchema(
            SqlKeyword create,
            Option<SqlOrReplace> orReplace,
            Option<SfKeyword> transient,
            SqlKeyword schema,
            Option<SqlIfNotExists> ifNotExists,
            SqlSchemaNameClause name,
            Sequence<ISqlDdlOption> options)
            => new SfCreateSchema(
                create,
                orReplace,
                transient,
                schema,
                ifNotExists,
                name,
                options);

        #endregion

        #region DataRetentionTime

        /// <summary>
        /// Creates the Snowflake DataRetentionTimeInDays keyword and the ANSI assign operator, then
        /// appends the caller's literal as the day count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDataRetentionTime DataRetentionTime(
            SqlLiteral days,
            Comments comments = default)
            => CreateDataRetentionTime(
                Instance.Keyword(Sql.Ast.Keyword.DataRetentionTimeInDays, comments),
                SqlEmit.Instance.Operator(AnsiOperator.Assign, comments),
                days);

        /// <summary>
        /// Forwards keyword, operator and literal unchanged to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDataRetentionTime CreateDataRetentionTime(
            SfKeyword dataRetentionTimeInDays,
            SqlOperator assign,
            SqlLiteral days)
            => new SfDataRetentionTime(dataRetentionTimeInDays, assign, days);

        #endregion

        #region DropSchema

        /// <summary>
        /// Generates DROP and SCHEMA, then wraps the optional exists check and the
        /// cascade-or-restrict keyword through Option.New; the token order is DROP SCHEMA [exists
        /// check] schemaName [cascade or restrict].
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDropSchema DropSchema(
            SqlName schemaName,
            SqlIfNotExists? ifExists = null,
            SfCascadeRestrictKeyword? cascadeRestrictKeyword = null,

            Comments comments = default)
            => CreateDropSchema(
                    SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments),
                    SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments),
                    Option.New(ifExists),
                    schemaName,
                    Option.New(cascadeRestrictKeyword));

        /// <summary>
        /// The schema name sits between the optional exists check and the optional trailing
        /// keyword, matching the order of the statement's tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDropSchema CreateDropSchema(
            SqlKeyword drop,
            SqlKeyword schema,
            Option<SqlIfNotExists> ifExists,
            SqlName schemaName,
            Option<SfCascadeRestrictKeyword> cascadeRestrictKeyword)
            => new SfDropSchema(drop, schema, ifExists, schemaName, cascadeRestrictKeyword);

        #endregion
        #endregion
    }
}
