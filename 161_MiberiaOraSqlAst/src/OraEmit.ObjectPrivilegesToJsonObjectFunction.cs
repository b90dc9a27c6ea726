/*
 * Builds Oracle SQL syntax-tree nodes for grants, drop statements, EXPLAIN PLAN, error logging and
 * JSON expressions. Each public factory creates the fixed tokens of its construct and hands them,
 * in source order, to an internal Create method, which only calls the node's constructor. ANSI
 * words come from SqlEmit.Instance.Keyword or Punctuator. Oracle-only words come from
 * Instance.Keyword with an Ast.Keyword value. Optional bool flags fall back to per-construct
 * default fields when null, and null sequences become Sequence.Empty. Within one factory the same
 * Comments value is passed to every token it creates.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;
using AnsiOperator = Miberia.AnsiSql.AST.Operator;
using AnsiPunctuator = Miberia.AnsiSql.AST.Punctuator;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
        [ExcludeFromCodeCoverage]
        public OraUseSqlTranslationProfileGrant UseSqlTranslationProfileGrant(OraSqlTranslationProfileObject translationProfile = null, Comments comments = default)
        {
            // USE and ANY are each given the caller's comments, so both tokens carry the same
            // Comments value.
            SqlKeyword use = SqlEmit.Instance.Keyword(AnsiKeyword.Use, comments);
            SqlKeyword any = SqlEmit.Instance.Keyword(AnsiKeyword.Any, comments);
            // When no profile is passed, the default SQL TRANSLATION PROFILE object is built with
            // default(Comments), not with the caller's comments, so those comments stay only on
            // USE and ANY.
            OraSqlTranslationProfileObject profile = translationProfile ?? Instance.SqlTranslationProfileObject(default(Comments));
            return CreateUseSqlTranslationProfileGrant(use, any, profile);
        }

        /// <summary>
        /// Does no checking of its own: the grant node takes the three tokens exactly as given, so
        /// callers of this internal path must pass them already in USE, ANY, profile order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraUseSqlTranslationProfileGrant CreateUseSqlTranslationProfileGrant(SqlKeyword use, SqlKeyword any, OraSqlTranslationProfileObject translationProfile)
        {
            return new OraUseSqlTranslationProfileGrant(use, any, translationProfile);
        }

        [ExcludeFromCodeCoverage]
        public OraCascadeConstraintsOption CascadeConstraintsOption(Comments comments = default)
        {
            // Both CASCADE and CONSTRAINTS are taken from the ANSI keyword set, so the node holds
            // two SqlKeyword tokens.
            return CreateCascadeConstraintsOption(
                SqlEmit.Instance.Keyword(AnsiKeyword.Cascade, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Constraints, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraCascadeConstraintsOption CreateCascadeConstraintsOption(SqlKeyword cascade, SqlKeyword constraints)
        {
            return new OraCascadeConstraintsOption(cascade, constraints);
        }

        [ExcludeFromCodeCoverage]
        public OraContainerOption ContainerOption(OraAllCurrentKeyword allCurrent, Comments comments = default)
        {
            // Builds CONTAINER = followed by the caller's ALL or CURRENT keyword; CONTAINER is
            // Oracle-specific while the equal sign is the ANSI operator token.
            return CreateContainerOption(
                Instance.Keyword(Ast.Keyword.Container, comments),
                SqlEmit.Instance.Operator(AnsiOperator.Equal, comments),
                allCurrent);
        }

        [ExcludeFromCodeCoverage]
        internal OraContainerOption CreateContainerOption(OraKeyword container, SqlOperator equal, OraAllCurrentKeyword allCurrent)
        {
            return new OraContainerOption(container, equal, allCurrent);
        }

        /// <summary>
        /// A single FORCE keyword is the whole option; no other token is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraForceOption ForceOption(Comments comments = default)
        {
            return CreateForceOption(SqlEmit.Instance.Keyword(AnsiKeyword.Force, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraForceOption CreateForceOption(SqlKeyword force)
        {
            return new OraForceOption(force);
        }

        [ExcludeFromCodeCoverage]
        public OraJavaResourceObject JavaResourceObject(Comments comments = default)
        {
            // JAVA is an Oracle keyword and RESOURCE an ANSI one, so the node mixes an OraKeyword
            // with a SqlKeyword.
            return CreateJavaResourceObject(
                Instance.Keyword(Ast.Keyword.Java, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Resource, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraJavaResourceObject CreateJavaResourceObject(OraKeyword java, SqlKeyword resource)
        {
            return new OraJavaResourceObject(java, resource);
        }

        [ExcludeFromCodeCoverage]
        public OraJavaSourceObject JavaSourceObject(Comments comments = default)
        {
            // Same shape as JavaResourceObject, with SOURCE as the second, ANSI, token.
            return CreateJavaSourceObject(
                Instance.Keyword(Ast.Keyword.Java, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Source, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraJavaSourceObject CreateJavaSourceObject(OraKeyword java, SqlKeyword source)
        {
            return new OraJavaSourceObject(java, source);
        }

        /// <summary>
        /// Creates no tokens and takes no comments; it only pairs an object-kind keyword supplied
        /// by the caller with the object's name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraObjectName ObjectName(OraObjectNameKeyword @object, SqlName objectName)
        {
            return CreateObjectName(@object, objectName);
        }

        [ExcludeFromCodeCoverage]
        internal OraObjectName CreateObjectName(OraObjectNameKeyword @object, SqlName objectName)
        {
            return new OraObjectName(@object, objectName);
        }

        /// <summary>
        /// Wraps the caller's object-kind keyword alone, so any comments must already be attached
        /// to that keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraObjectPrivilege ObjectPrivilege(OraObjectNameKeyword @object)
        {
            return CreateObjectPrivilege(@object);
        }

        [ExcludeFromCodeCoverage]
        internal OraObjectPrivilege CreateObjectPrivilege(OraObjectNameKeyword @object)
        {
            return new OraObjectPrivilege(@object);
        }

        [ExcludeFromCodeCoverage]
        public OraOnMiningClause OnMiningClause(SqlName objectName, Comments comments = default)
        {
            // Emits MINING MODEL, both Oracle keywords, ahead of the model's name; the name is
            // stored as given.
            return CreateOnMiningClause(
                Instance.Keyword(Ast.Keyword.Mining, comments),
                Instance.Keyword(Ast.Keyword.Model, comments),
                objectName);
        }

        [ExcludeFromCodeCoverage]
        internal OraOnMiningClause CreateOnMiningClause(OraKeyword mining, OraKeyword model, SqlName objectName)
        {
            return new OraOnMiningClause(mining, model, objectName);
        }

        [ExcludeFromCodeCoverage]
        public OraSqlTranslationProfileObject SqlTranslationProfileObject(Comments comments = default)
        {
            // All three words SQL, TRANSLATION and PROFILE are ANSI keywords sharing one Comments
            // value; UseSqlTranslationProfileGrant calls this for its default profile.
            return CreateSqlTranslationProfileObject(
                SqlEmit.Instance.Keyword(AnsiKeyword.Sql, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Translation, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Profile, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraSqlTranslationProfileObject CreateSqlTranslationProfileObject(SqlKeyword sql, SqlKeyword translation, SqlKeyword profile)
        {
            return new OraSqlTranslationProfileObject(sql, translation, profile);
        }

        [ExcludeFromCodeCoverage]
        public OraDropBehavior DropBehavior(Comments comments = default)
        {
            // Unlike CascadeConstraintsOption, CONSTRAINTS here is taken from the Oracle keyword
            // set, so the second token is an OraKeyword.
            return CreateDropBehavior(
                SqlEmit.Instance.Keyword(AnsiKeyword.Cascade, comments),
                Instance.Keyword(Ast.Keyword.Constraints, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraDropBehavior CreateDropBehavior(SqlKeyword cascade, OraKeyword constraints)
        {
            return new OraDropBehavior(cascade, constraints);
        }

        [ExcludeFromCodeCoverage]
        public OraDropPackage DropPackage(SqlName packageName, bool? body = default, Comments comments = default)
        {
            // BODY is present only when the flag resolves to true; a null flag uses
            // dropPackageBodyDefaultValue. For example, DropPackage(name, true) yields DROP
            // PACKAGE BODY name, and DropPackage(name, false) yields DROP PACKAGE name with an
            // empty Option.
            return CreateDropPackage(
                SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments),
                Instance.Keyword(Ast.Keyword.Package, comments),
                (body ?? dropPackageBodyDefaultValue)
                    ? (Option<OraKeyword>)Instance.Keyword(Ast.Keyword.Body, comments)
                    : Option<OraKeyword>.Empty,
                packageName);
        }

        [ExcludeFromCodeCoverage]
        internal OraDropPackage CreateDropPackage(SqlKeyword drop, OraKeyword package, Option<OraKeyword> body, SqlName packageName)
        {
            return new OraDropPackage(drop, package, body, packageName);
        }

        [ExcludeFromCodeCoverage]
        public OraDropSynonym DropSynonym(SqlName synonymName, bool? @public = default, Sequence<IOraDropSynonymOption> dropSynonymOptions = null, Comments comments = default)
        {
            // PUBLIC follows the same flag rule with dropSynonymPublicDefaultValue, and a null
            // option list becomes Sequence.Empty so the node never stores a null sequence.
            return CreateDropSynonym(
                SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments),
                (@public ?? dropSynonymPublicDefaultValue)
                    ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Public, comments)
                    : Option<SqlKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Synonym, comments),
                synonymName,
                dropSynonymOptions ?? Sequence<IOraDropSynonymOption>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraDropSynonym CreateDropSynonym(SqlKeyword drop, Option<SqlKeyword> @public, SqlKeyword synonym, SqlName synonymName, Sequence<IOraDropSynonymOption> dropSynonymOptions)
        {
            return new OraDropSynonym(drop, @public, synonym, synonymName, dropSynonymOptions);
        }

        [ExcludeFromCodeCoverage]
        public OraDropSynonymForceOption DropSynonymForceOption(Comments comments = default)
        {
            // Builds the FORCE option accepted after DROP SYNONYM; it creates the same ANSI FORCE
            // token as ForceOption but wraps it in a different node type.
            return CreateDropSynonymForceOption(SqlEmit.Instance.Keyword(AnsiKeyword.Force, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraDropSynonymForceOption CreateDropSynonymForceOption(SqlKeyword force)
        {
            return new OraDropSynonymForceOption(force);
        }

        [ExcludeFromCodeCoverage]
        public OraDropType DropType(SqlName typeName, SqlIfNotExists ifNotExists = null, OraForceValidateKeyword forceOrValidate = null, Comments comments = default)
        {
            // The if-exists part and the FORCE or VALIDATE keyword are optional references passed
            // through Option.New. The node keeps them in that order around the type name: DROP
            // TYPE, the if-exists clause, the name, then FORCE or VALIDATE.
            return CreateDropType(
                SqlEmit.Instance.Keyword(AnsiKeyword.Drop, comments),
                SqlEmit.Instance.Keyword(AnsiKeyword.Type, comments),
                Option.New<SqlIfNotExists>(ifNotExists),
                typeName,
                Option.New<OraForceValidateKeyword>(forceOrValidate));
        }

        [ExcludeFromCodeCoverage]
        internal OraDropType CreateDropType(SqlKeyword drop, SqlKeyword type, Option<SqlIfNotExists> ifNotExists, SqlName typeName, Option<OraForceValidateKeyword> forceOrValidate)
        {
            return new OraDropType(drop, type, ifNotExists, typeName, forceOrValidate);
        }

        [ExcludeFromCodeCoverage]
        public OraErrorLoggingClause ErrorLoggingClause(bool? into = default, SqlName intoName = null, SqlParenthesizedExpr expr = null, OraRejectLimitValue rejectLimit = null, Comments comments = default)
        {
            // LOG and ERRORS are always emitted. INTO depends only on the flag and its default
            // field, and is never checked against intoName. The target name, parenthesized
            // expression and reject limit are each wrapped independently with Option.New.
            return CreateErrorLoggingClause(
                SqlEmit.Instance.Keyword(AnsiKeyword.Log, comments),
                Instance.Keyword(Ast.Keyword.Errors, comments),
                (into ?? errorLoggingClauseIntoDefaultValue)
                    ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Into, comments)
                    : Option<SqlKeyword>.Empty,
                Option.New<SqlName>(intoName),
                Option.New<SqlParenthesizedExpr>(expr),
                Option.New<OraRejectLimitValue>(rejectLimit));
        }

        [ExcludeFromCodeCoverage]
        internal OraErrorLoggingClause CreateErrorLoggingClause(SqlKeyword log, OraKeyword errors, Option<SqlKeyword> into, Option<SqlName> intoName, Option<SqlParenthesizedExpr> expr, Option<OraRejectLimitValue> rejectLimit)
        {
            return new OraErrorLoggingClause(log, errors, into, intoName, expr, rejectLimit);
        }

        [ExcludeFromCodeCoverage]
        public OraExplainPlan ExplainPlan(ISqlStatement statement, Sequence<IOraExplainPlanCharacteristic> complement = null, Comments comments = default)
        {
            // The characteristic list goes between PLAN and FOR, and a null list becomes empty.
            // For example, with no characteristics the node reads EXPLAIN PLAN, empty list, FOR,
            // statement.
            return CreateExplainPlan(
                SqlEmit.Instance.Keyword(AnsiKeyword.Explain, comments),
                Instance.Keyword(Ast.Keyword.Plan, comments),
                complement ?? Sequence<IOraExplainPlanCharacteristic>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.For, comments),
                statement);
        }

        [ExcludeFromCodeCoverage]
        internal OraExplainPlan CreateExplainPlan(SqlKeyword explain, OraKeyword plan, Sequence<IOraExplainPlanCharacteristic> complement, SqlKeyword @for, ISqlStatement statement)
        {
            return new OraExplainPlan(explain, plan, complement, @for, statement);
        }

        [ExcludeFromCodeCoverage]
        public OraInto Into(SqlName tableName, Comments comments = default)
        {
            // Builds an INTO token followed by the caller's table name; only the keyword receives
            // the comments.
            return CreateInto(SqlEmit.Instance.Keyword(AnsiKeyword.Into, comments), tableName);
        }

        [ExcludeFromCodeCoverage]
        internal OraInto CreateInto(SqlKeyword into, SqlName tableName)
        {
            return new OraInto(into, tableName);
        }

        [ExcludeFromCodeCoverage]
        public OraSetStatementId SetStatementId(SqlAssignOperator assignOperator, SqlLiteralExpr idValue, Comments comments = default)
        {
            // SET and STATEMENT_ID are created here, but the assignment operator and the literal
            // id come from the caller unchanged.
            return CreateSetStatementId(
                SqlEmit.Instance.Keyword(AnsiKeyword.Set, comments),
                Instance.Keyword(Ast.Keyword.Statement_id, comments),
                assignOperator,
                idValue);
        }

        [ExcludeFromCodeCoverage]
        internal OraSetStatementId CreateSetStatementId(SqlKeyword @set, OraKeyword statement_id, SqlAssignOperator assignOperator, SqlLiteralExpr idValue)
        {
            return new OraSetStatementId(@set, statement_id, assignOperator, idValue);
        }

        /// <summary>
        /// Adds no tokens; the database-link name is wrapped so it can be used as an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAtDbLinkNameExpr AtDbLinkNameExpr(OraAtDbLinkName dbLinkName)
        {
            return CreateAtDbLinkNameExpr(dbLinkName);
        }

        [ExcludeFromCodeCoverage]
        internal OraAtDbLinkNameExpr CreateAtDbLinkNameExpr(OraAtDbLinkName dbLinkName)
        {
            return new OraAtDbLinkNameExpr(dbLinkName);
        }

        [ExcludeFromCodeCoverage]
        public OraFormatJson FormatJson(bool? json = default, bool? oson = default, Comments comments = default)
        {
            // FORMAT is always present. JSON and OSON are chosen by two independent flags, each
            // with its own default field, so both, either, or neither keyword may follow FORMAT.
            return CreateFormatJson(
                SqlEmit.Instance.Keyword(AnsiKeyword.Format, comments),
                (json ?? formatJsonJsonDefaultValue)
                    ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Json, comments)
                    : Option<SqlKeyword>.Empty,
                (oson ?? formatJsonOsonDefaultValue)
                    ? (Option<OraKeyword>)Instance.Keyword(Ast.Keyword.Oson, comments)
                    : Option<OraKeyword>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraFormatJson CreateFormatJson(SqlKeyword format, Option<SqlKeyword> json, Option<OraKeyword> oson)
        {
            return new OraFormatJson(format, json, oson);
        }

        [ExcludeFromCodeCoverage]
        public OraIsJsonExpr IsJsonExpr(SqlExpr expr, bool? @not = default, OraFormatJson formatJson = null, StrictLaxKeyword? strictOrLax = default, OraJsonObjectWithUniqueKeysClause jsonObjectWithUniqueKeysClause = null, Comments comments = default)
        {
            // The tested expression comes first, before IS. NOT follows the flag-and-default rule.
            // STRICT or LAX has no default field: it is emitted only when the nullable enum has a
            // value, which is then turned into a keyword through Instance.StrictLaxKeyword.
            return CreateIsJsonExpr(
                expr,
                SqlEmit.Instance.Keyword(AnsiKeyword.Is, comments),
                (@not ?? isJsonExprNotDefaultValue)
                    ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Not, comments)
                    : Option<SqlKeyword>.Empty,
                SqlEmit.Instance.Keyword(AnsiKeyword.Json, comments),
                Option.New<OraFormatJson>(formatJson),
                strictOrLax.HasValue
                    ? (Option<OraStrictLaxKeyword>)Instance.StrictLaxKeyword(strictOrLax.Value, comments)
                    : Option<OraStrictLaxKeyword>.Empty,
                Option.New<OraJsonObjectWithUniqueKeysClause>(jsonObjectWithUniqueKeysClause));
        }

        /// <summary>
        /// Argument order mirrors the token order of the expression: operand, IS, optional NOT,
        /// JSON, then the optional format, STRICT/LAX and unique-keys parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIsJsonExpr CreateIsJsonExpr(SqlExpr expr, SqlKeyword @is, Option<SqlKeyword> @not, SqlKeyword json, Option<OraFormatJson> formatJson, Option<OraStrictLaxKeyword> strictOrLax, Option<OraJsonObjectWithUniqueKeysClause> jsonObjectWithUniqueKeysClause)
        {
            return new OraIsJsonExpr(expr, @is, @not, json, formatJson, strictOrLax, jsonObjectWithUniqueKeysClause);
        }

        [ExcludeFromCodeCoverage]
        public OraExprColonExprRegularEntry ExprColonExprRegularEntry(SqlExpr keyName, bool? colon = default, SqlExpr valueExpr = null, Comments comments = default)
        {
            // The key expression is required. The colon follows the flag rule, and the value
            // expression is optional and wrapped with Option.New. The colon and the value are not
            // tied to each other, so one may be present without the other.
            return CreateExprColonExprRegularEntry(
                keyName,
                (colon ?? exprColonExprRegularEntryColonDefaultValue)
                    ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiPunctuator.Colon, comments)
                    : Option<SqlPunctuator>.Empty,
                Option.New<SqlExpr>(valueExpr));
        }

        [ExcludeFromCodeCoverage]
        internal OraExprColonExprRegularEntry CreateExprColonExprRegularEntry(SqlExpr keyName, Option<SqlPunctuator> colon, Option<SqlExpr> valueExpr)
        {
            return new OraExprColonExprRegularEntry(keyName, colon, valueExpr);
        }

        [ExcludeFromCodeCoverage]
        public OraJsonObjectAsteriskExpr JsonObjectAsteriskExpr(Comments comments = default)
        {
            // The node holds a single punctuator created from AnsiPunctuator.Pointer with the
            // caller's comments.
            return CreateJsonObjectAsteriskExpr(SqlEmit.Instance.Punctuator(AnsiPunctuator.Pointer, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraJsonObjectAsteriskExpr CreateJsonObjectAsteriskExpr(SqlPunctuator pointer)
        {
            return new OraJsonObjectAsteriskExpr(pointer);
        }

        [ExcludeFromCodeCoverage]
        public OraJsonObjectContent JsonObjectContent(IOraJsonObjectExpr jsonObjectExpr, OraJsonOnNullClause jsonOnNullClause = null, OraJsonValueReturningClause jsonReturningClause = null, bool? strict = default, OraJsonObjectWithUniqueKeysClause withUniqueKeysClause = null, Comments comments = default)
        {
            // Only the object expression is required. The ON NULL, RETURNING and unique-keys
            // clauses are wrapped with Option.New. STRICT is added when the flag, or
            // jsonObjectContentStrictDefaultValue if it is null, is true.
            return CreateJsonObjectContent(
                jsonObjectExpr,
                Option.New<OraJsonOnNullClause>(jsonOnNullClause),
                Option.New<OraJsonValueReturningClause>(jsonReturningClause),
                (strict ?? jsonObjectContentStrictDefaultValue)
                    ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(AnsiKeyword.Strict, comments)
                    : Option<SqlKeyword>.Empty,
                Option.New<OraJsonObjectWithUniqueKeysClause>(withUniqueKeysClause));
        }

        [ExcludeFromCodeCoverage]
        internal OraJsonObjectContent CreateJsonObjectContent(IOraJsonObjectExpr jsonObjectExpr, Option<OraJsonOnNullClause> jsonOnNullClause, Option<OraJsonValueReturningClause> jsonReturningClause, Option<SqlKeyword> strict, Option<OraJsonObjectWithUniqueKeysClause> withUniqueKeysClause)
        {
            return new OraJsonObjectContent(jsonObjectExpr, jsonOnNullClause, jsonReturningClause, strict, withUniqueKeysClause);
        }

        [ExcludeFromCodeCoverage]
        public OraJsonObjectEntrySequence JsonObjectEntrySequence(Sequence<ISqlJsonObjectEntry, SqlComma> entry = null)
        {
            // A null list becomes the empty comma-separated sequence, so
            // CreateJsonObjectEntrySequence always receives a sequence it can test.
            return CreateJsonObjectEntrySequence(entry ?? Sequence<ISqlJsonObjectEntry, SqlComma>.Empty);
        }

        [ExcludeFromCodeCoverage]
        internal OraJsonObjectEntrySequence CreateJsonObjectEntrySequence(Sequence<ISqlJsonObjectEntry, SqlComma> entry)
        {
            // The two branches call different constructors: an empty sequence goes through the
            // overload that takes a LocationInfo by reference, given a default location, and a
            // non-empty one uses the overload without it.
            if (entry.IsEmpty)
            {
                LocationInfo location = default(LocationInfo);
                return new OraJsonObjectEntrySequence(entry, ref location);
            }
            return new OraJsonObjectEntrySequence(entry);
        }

        [ExcludeFromCodeCoverage]
        public OraJsonObjectFunction JsonObjectFunction(OraJsonObjectContent jsonObjectContent = null, Comments comments = default)
        {
            // The JSON_OBJECT keyword and both parentheses are always created, while the content
            // is optional. For example, JsonObjectFunction() produces JSON_OBJECT, '(' , empty
            // content, ')'.
            return CreateJsonObjectFunction(
                Instance.Keyword(Ast.Keyword.Json_Object, comments),
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Lpar, comments),
                Option.New<OraJsonObjectContent>(jsonObjectContent),
                SqlEmit.Instance.Punctuator(AnsiPunctuator.Rpar, comments));
        }

        [ExcludeFromCodeCoverage]
        internal OraJsonObjectFunction CreateJsonObjectFunction(OraKeyword json_Object, SqlPunctuator lpar, Option<OraJsonObjectContent> jsonObjectContent, SqlPunctuator rpar)
        {
            return new OraJsonObjectFunction(json_Object, lpar, jsonObjectContent, rpar);
        }

        [ExcludeFromCodeCoverage]
        public OraJsonObjectReturnVarcharWithTypename JsonObjectReturnVarcharWithTypename(SqlDataType dataType, Comments comments = default)
        {
            // The tokens are passed in the order data type, WITH, TYPENAME; WITH is an ANSI
            // keyword and TYPENAME an Oracle one, and both receive the caller's comments.
            return CreateJsonObjectReturnVarcharWithTypename(
                dataType,
                SqlEmit.Instance.Keyword(AnsiKeyword.With, comments),
                Instance.Keyword(Ast.Keyword.Typename, comments));
        }
    }
}
