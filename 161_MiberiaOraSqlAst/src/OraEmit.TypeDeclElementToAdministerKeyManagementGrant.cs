/*
 * Builds Oracle SQL syntax-tree nodes for type declaration elements, view and object-view clauses,
 * XML schema and XML index clauses, and the ADMINISTER DATABASE TRIGGER and ADMINISTER KEY
 * MANAGEMENT grants. Each public method takes only the variable parts of a clause. It creates the
 * fixed keyword and punctuator tokens itself: Oracle keywords come from Instance.Keyword and ANSI
 * keywords or punctuators from SqlEmit.Instance. Nullable optional arguments are wrapped with
 * Option.New, and everything is passed to a matching internal Create method that calls the node
 * constructor in token order. When a method has a comments parameter, that value is given to every
 * fixed token it creates. Three Create methods pick a constructor overload with a ref LocationInfo
 * argument when every optional part is empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
        /// <summary>
        /// Every member of this part of the class carries ExcludeFromCodeCoverage, so coverage
        /// tools skip these node factories.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTypeDeclElement TypeDeclElement(IOraTypeDeclElement objectDeclaration, Sequence<OraCreateTypeInheritanceClause> inheritanceClause = default, OraMemberOrStaticKeyword keyword = default, Comments comments = default)
        {
            // A null inheritance clause becomes Sequence.Empty, so the node never holds a null
            // sequence. The trailing semicolon is the only token created here, so the comments
            // attach to it. It comes from the ANSI punctuator set, not the Oracle one.
            return CreateTypeDeclElement(inheritanceClause ?? Sequence<OraCreateTypeInheritanceClause>.Empty, Option.New<OraMemberOrStaticKeyword>(keyword), objectDeclaration, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Semicolon, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraTypeDeclElement CreateTypeDeclElement(Sequence<OraCreateTypeInheritanceClause> inheritanceClause, Option<OraMemberOrStaticKeyword> keyword, IOraTypeDeclElement objectDeclaration, SqlPunctuator semicolon)
        {
            // The Create methods do no validation of their own; arguments reach the constructor
            // exactly as given, in the order the tokens appear.
            return new OraTypeDeclElement(inheritanceClause, keyword, objectDeclaration, semicolon);
        }
        [ExcludeFromCodeCoverage]
        public OraAllowDisallowAnySchema AllowDisallowAnySchema(OraAllowDisallowKeyword allowOrDisallow, Comments comments = default)
        {
            // ANY SCHEMA is built as a single Oracle keyword, and it carries the comments. The
            // caller's ALLOW or DISALLOW keyword is passed through untouched and placed before it.
            return CreateAllowDisallowAnySchema(allowOrDisallow, Instance.Keyword(Ast.Keyword.AnySchema, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraAllowDisallowAnySchema CreateAllowDisallowAnySchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword anySchema)
        {
            return new OraAllowDisallowAnySchema(allowOrDisallow, anySchema);
        }
        [ExcludeFromCodeCoverage]
        public OraAllowDisallowNonSchema AllowDisallowNonSchema(OraAllowDisallowKeyword allowOrDisallow, Comments comments = default)
        {
            // Same shape as AllowDisallowAnySchema, but with the NON SCHEMA keyword.
            return CreateAllowDisallowNonSchema(allowOrDisallow, Instance.Keyword(Ast.Keyword.NonSchema, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraAllowDisallowNonSchema CreateAllowDisallowNonSchema(OraAllowDisallowKeyword allowOrDisallow, OraKeyword nonSchema)
        {
            return new OraAllowDisallowNonSchema(allowOrDisallow, nonSchema);
        }
        [ExcludeFromCodeCoverage]
        public OraBequeath Bequeath(OraCurrentUserDefinerKeyword user, Comments comments = default)
        {
            // The BEQUEATH keyword is created first and carries the comments. The caller's
            // CURRENT_USER or DEFINER keyword follows it, matching the order of the Create
            // parameters.
            return CreateBequeath(Instance.Keyword(Ast.Keyword.Bequeath, comments), user);
        }
        [ExcludeFromCodeCoverage]
        internal OraBequeath CreateBequeath(OraKeyword bequeath, OraCurrentUserDefinerKeyword user)
        {
            return new OraBequeath(bequeath, user);
        }
        [ExcludeFromCodeCoverage]
        public OraEditionOption EditionOption(Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption)
        {
            // No token is created and there is no comments parameter; the choice between the
            // editioning keyword and the EDITIONABLE form is wrapped as given.
            return CreateEditionOption(editionOption);
        }
        [ExcludeFromCodeCoverage]
        internal OraEditionOption CreateEditionOption(Choice<OraEditioningOrNonEditionableKeyword, OraViewEditionable> editionOption)
        {
            return new OraEditionOption(editionOption);
        }
        [ExcludeFromCodeCoverage]
        public OraObjectViewClause ObjectViewClause(SqlName typeName, Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions, OraObjViewClauseConstraintOptions objViewClauseConstraintOptions = default, Comments comments = default)
        {
            // OF is taken from the ANSI keyword set via SqlEmit, not from Instance. The constraint
            // options are optional and go through Option.New, while typeName and the WITH OBJECT
            // or UNDER choice are required.
            return CreateObjectViewClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), typeName, objViewClauseOptions, Option.New<OraObjViewClauseConstraintOptions>(objViewClauseConstraintOptions));
        }
        [ExcludeFromCodeCoverage]
        internal OraObjectViewClause CreateObjectViewClause(SqlKeyword of, SqlName typeName, Choice<OraObjViewClauseWithObject, OraObjViewClauseUnder> objViewClauseOptions, Option<OraObjViewClauseConstraintOptions> objViewClauseConstraintOptions)
        {
            return new OraObjectViewClause(of, typeName, objViewClauseOptions, objViewClauseConstraintOptions);
        }
        [ExcludeFromCodeCoverage]
        public OraObjViewClauseConstraintOptions ObjViewClauseConstraintOptions(Sequence<OraConstraintsOptions, SqlComma> constraintsSequence = default, Comments comments = default)
        {
            // Both parentheses receive the same comments value. A null constraint list becomes an
            // empty sequence, so calling with no arguments still yields a node whose body is an
            // empty pair of parentheses.
            return CreateObjViewClauseConstraintOptions(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), constraintsSequence ?? Sequence<OraConstraintsOptions, SqlComma>.Empty, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraObjViewClauseConstraintOptions CreateObjViewClauseConstraintOptions(SqlPunctuator lpar, Sequence<OraConstraintsOptions, SqlComma> constraintsSequence, SqlPunctuator rpar)
        {
            return new OraObjViewClauseConstraintOptions(lpar, constraintsSequence, rpar);
        }
        [ExcludeFromCodeCoverage]
        public OraObjViewClauseUnder ObjViewClauseUnder(SqlName superViewName, Comments comments = default)
        {
            // UNDER is an Oracle keyword and carries the comments; the super view name follows it.
            return CreateObjViewClauseUnder(Instance.Keyword(Ast.Keyword.Under, comments), superViewName);
        }
        [ExcludeFromCodeCoverage]
        internal OraObjViewClauseUnder CreateObjViewClauseUnder(OraKeyword under, SqlName superViewName)
        {
            return new OraObjViewClauseUnder(under, superViewName);
        }
        [ExcludeFromCodeCoverage]
        public OraObjViewClauseWithObject ObjViewClauseWithObject(OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options, Comments comments = default)
        {
            // WITH and OBJECT are two separate ANSI keywords, and each is created with the same
            // comments value. The caller's identifier keyword and the DEFAULT-keyword or
            // column-list choice come after them.
            return CreateObjViewClauseWithObject(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments), keyword, options);
        }
        [ExcludeFromCodeCoverage]
        internal OraObjViewClauseWithObject CreateObjViewClauseWithObject(SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword keyword, Choice<SqlKeyword, SqlColumnNameList> options)
        {
            return new OraObjViewClauseWithObject(with, @object, keyword, options);
        }
        [ExcludeFromCodeCoverage]
        public OraStoreAllVarrays StoreAllVarrays(OraLobsTablesKeyword lobsOrTables, Comments comments = default)
        {
            // Five tokens are assembled in order. STORE, ALL, VARRAYS and Aas are built here,
            // mixing the Oracle set (STORE, VARRAYS) and the ANSI set (ALL, Aas). The caller's
            // LOBS or TABLES keyword comes last. All four created keywords share the comments
            // value.
            return CreateStoreAllVarrays(Instance.Keyword(Ast.Keyword.Store, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.All, comments), Instance.Keyword(Ast.Keyword.Varrays, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments), lobsOrTables);
        }
        [ExcludeFromCodeCoverage]
        internal OraStoreAllVarrays CreateStoreAllVarrays(OraKeyword store, SqlKeyword all, OraKeyword varrays, SqlKeyword aas, OraLobsTablesKeyword lobsOrTables)
        {
            return new OraStoreAllVarrays(store, all, varrays, aas, lobsOrTables);
        }
        [ExcludeFromCodeCoverage]
        public OraSubQueryRestrictionClause SubQueryRestrictionClause(Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption, SqlConstraintNameDefinition constraintName = default, Comments comments = default)
        {
            // WITH is created here. The read-only or check-option choice is required, and the
            // constraint name is optional.
            return CreateSubQueryRestrictionClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), readOnlyOrCheckOption, Option.New<SqlConstraintNameDefinition>(constraintName));
        }
        [ExcludeFromCodeCoverage]
        internal OraSubQueryRestrictionClause CreateSubQueryRestrictionClause(SqlKeyword with, Choice<OraReadOnlyClause, OraCheckOption> readOnlyOrCheckOption, Option<SqlConstraintNameDefinition> constraintName)
        {
            return new OraSubQueryRestrictionClause(with, readOnlyOrCheckOption, constraintName);
        }
        [ExcludeFromCodeCoverage]
        public OraViewAliasInlineConstraint ViewAliasInlineConstraint(SqlName alias, OraVisibleOrInvisibleKeyword attribute = default, OraColumnConstraintSequence constraints = default)
        {
            // No fixed tokens are created, so there is no comments parameter. Only the alias is
            // required; the visibility keyword and the constraint sequence are wrapped as options.
            return CreateViewAliasInlineConstraint(alias, Option.New<OraVisibleOrInvisibleKeyword>(attribute), Option.New<OraColumnConstraintSequence>(constraints));
        }
        [ExcludeFromCodeCoverage]
        internal OraViewAliasInlineConstraint CreateViewAliasInlineConstraint(SqlName alias, Option<OraVisibleOrInvisibleKeyword> attribute, Option<OraColumnConstraintSequence> constraints)
        {
            return new OraViewAliasInlineConstraint(alias, attribute, constraints);
        }
        [ExcludeFromCodeCoverage]
        public OraViewConstraintSequence ViewConstraintSequence(Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints = default, Comments comments = default)
        {
            // Follows the same pattern as ObjViewClauseConstraintOptions. A null list becomes
            // Sequence.Empty between a parenthesis pair that shares the comments.
            return CreateViewConstraintSequence(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), constraints ?? Sequence<OraViewOutOfLineOrAliasInline, SqlComma>.Empty, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraViewConstraintSequence CreateViewConstraintSequence(SqlPunctuator lpar, Sequence<OraViewOutOfLineOrAliasInline, SqlComma> constraints, SqlPunctuator rpar)
        {
            return new OraViewConstraintSequence(lpar, constraints, rpar);
        }
        [ExcludeFromCodeCoverage]
        public OraViewEditionable ViewEditionable(bool? editioning = default, Comments comments = default)
        {
            // EDITIONABLE is always created. A null editioning flag falls back to the
            // viewEditionableEditioningDefaultValue field. If the resolved flag is true, an
            // EDITIONING keyword is added; otherwise the option is empty. For example,
            // ViewEditionable(false) gives EDITIONABLE alone, whatever the default field holds.
            return CreateViewEditionable(Instance.Keyword(Ast.Keyword.Editionable, comments), (editioning ?? viewEditionableEditioningDefaultValue) ? Instance.Keyword(Ast.Keyword.Editioning, comments) : Option<OraKeyword>.Empty);
        }
        [ExcludeFromCodeCoverage]
        internal OraViewEditionable CreateViewEditionable(OraKeyword editionable, Option<OraKeyword> editioning)
        {
            return new OraViewEditionable(editionable, editioning);
        }
        [ExcludeFromCodeCoverage]
        public OraViewOptions ViewOptions(OraSubQueryRestrictionClause restriction = default, OraContainerMapDefaultKeyword containerOption = default)
        {
            // Both parts are optional and neither needs a token of its own, so there is no
            // comments parameter.
            return CreateViewOptions(Option.New<OraSubQueryRestrictionClause>(restriction), Option.New<OraContainerMapDefaultKeyword>(containerOption));
        }
        [ExcludeFromCodeCoverage]
        internal OraViewOptions CreateViewOptions(Option<OraSubQueryRestrictionClause> restriction, Option<OraContainerMapDefaultKeyword> containerOption)
        {
            // The ref LocationInfo constructor overload is chosen only when both options are
            // empty. For example, ViewOptions() with no arguments takes this path, while supplying
            // just a restriction clause takes the else branch.
            if (!restriction.HasValue && !containerOption.HasValue)
            {
                // The local exists only to satisfy the ref parameter, and it holds the default
                // LocationInfo value.
                LocationInfo _dummyVar = default(LocationInfo);
                return new OraViewOptions(restriction, containerOption, ref _dummyVar);
            }
            else
                return new OraViewOptions(restriction, containerOption);
        }
        [ExcludeFromCodeCoverage]
        public OraViewOutOfLineOrAliasInline ViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint)
        {
            return CreateViewOutOfLineOrAliasInline(constraint);
        }
        [ExcludeFromCodeCoverage]
        internal OraViewOutOfLineOrAliasInline CreateViewOutOfLineOrAliasInline(Choice<OraColumnOutOfLineConstraint, OraViewAliasInlineConstraint> constraint)
        {
            return new OraViewOutOfLineOrAliasInline(constraint);
        }
        [ExcludeFromCodeCoverage]
        public OraViewSpecification ViewSpecification(OraTableSharing sharing = default, OraViewXmlObjectOrConstraints viewContraintOrViewType = default, OraDefaultCollationClause collation = default, OraBequeath bequeath = default)
        {
            // All four parts are optional and none adds a fixed token, so there is no comments
            // parameter.
            return CreateViewSpecification(Option.New<OraTableSharing>(sharing), Option.New<OraViewXmlObjectOrConstraints>(viewContraintOrViewType), Option.New<OraDefaultCollationClause>(collation), Option.New<OraBequeath>(bequeath));
        }
        [ExcludeFromCodeCoverage]
        internal OraViewSpecification CreateViewSpecification(Option<OraTableSharing> sharing, Option<OraViewXmlObjectOrConstraints> viewContraintOrViewType, Option<OraDefaultCollationClause> collation, Option<OraBequeath> bequeath)
        {
            // The same empty-node rule as in CreateViewOptions is applied across four options. Any
            // single present option, such as a BEQUEATH clause alone, sends construction through
            // the plain overload.
            if (!sharing.HasValue && !viewContraintOrViewType.HasValue && !collation.HasValue && !bequeath.HasValue)
            {
                LocationInfo _dummyVar = default(LocationInfo);
                return new OraViewSpecification(sharing, viewContraintOrViewType, collation, bequeath, ref _dummyVar);
            }
            else
                return new OraViewSpecification(sharing, viewContraintOrViewType, collation, bequeath);
        }
        [ExcludeFromCodeCoverage]
        public OraViewXmlObjectOrConstraints ViewXmlObjectOrConstraints(Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> xmlObjectOrConstraint)
        {
            // The three-way choice between an XMLTYPE view, an object view clause and a constraint
            // list is wrapped directly.
            return CreateViewXmlObjectOrConstraints(xmlObjectOrConstraint);
        }
        [ExcludeFromCodeCoverage]
        internal OraViewXmlObjectOrConstraints CreateViewXmlObjectOrConstraints(Choice<OraViewXmlType, OraObjectViewClause, OraViewConstraintSequence> xmlObjectOrConstraint)
        {
            return new OraViewXmlObjectOrConstraints(xmlObjectOrConstraint);
        }
        [ExcludeFromCodeCoverage]
        public OraViewXmlType ViewXmlType(OraIdentifierOrIdKeyword id, Choice<SqlKeyword, SqlExpr> defaultOrExpr, OraXMLSchemaSpec xMLSchemaSpec = default, Comments comments = default)
        {
            // Tokens are built in the order OF, XMLTYPE, the optional schema spec, WITH, OBJECT,
            // then id and the DEFAULT-keyword or expression choice. Because this order differs
            // from the public parameter order, any change to the Create signature must keep these
            // arguments aligned. OF, WITH and OBJECT come from the ANSI set and XMLTYPE from the
            // Oracle set, and all four share the comments.
            return CreateViewXmlType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), Instance.Keyword(Ast.Keyword.XMLType, comments), Option.New<OraXMLSchemaSpec>(xMLSchemaSpec), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.With, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Object, comments), id, defaultOrExpr);
        }
        [ExcludeFromCodeCoverage]
        internal OraViewXmlType CreateViewXmlType(SqlKeyword of, OraKeyword xMLType, Option<OraXMLSchemaSpec> xMLSchemaSpec, SqlKeyword with, SqlKeyword @object, OraIdentifierOrIdKeyword id, Choice<SqlKeyword, SqlExpr> defaultOrExpr)
        {
            return new OraViewXmlType(of, xMLType, xMLSchemaSpec, with, @object, id, defaultOrExpr);
        }
        [ExcludeFromCodeCoverage]
        public OraXMLIndexClause XMLIndexClause(bool? xdb = default, bool? dot = default, OraLocalXMLIndexClause localXMLIndexClause = default, OraParallelClause parallelClause = default, OraXMLIndexParameterClause xMLIndexParameterClause = default, Comments comments = default)
        {
            // The xdb and dot flags are resolved on their own, each against its own default field,
            // and each yields its token or an empty option. XMLINDEX is always created. For
            // example, XMLIndexClause(xdb: true, dot: true) gives XDB, a dot operator and then
            // XMLINDEX. Passing xdb: false drops XDB no matter what the default is.
            return CreateXMLIndexClause((xdb ?? xMLIndexClauseXdbDefaultValue) ? Instance.Keyword(Ast.Keyword.Xdb, comments) : Option<OraKeyword>.Empty, (dot ?? xMLIndexClauseDotDefaultValue) ? SqlEmit.Instance.Operator(Miberia.AnsiSql.AST.Operator.Dot, comments) : Option<SqlOperator>.Empty, Instance.Keyword(Ast.Keyword.XMLIndex, comments), Option.New<OraLocalXMLIndexClause>(localXMLIndexClause), Option.New<OraParallelClause>(parallelClause), Option.New<OraXMLIndexParameterClause>(xMLIndexParameterClause));
        }
        [ExcludeFromCodeCoverage]
        internal OraXMLIndexClause CreateXMLIndexClause(Option<OraKeyword> xdb, Option<SqlOperator> dot, OraKeyword xMLIndex, Option<OraLocalXMLIndexClause> localXMLIndexClause, Option<OraParallelClause> parallelClause, Option<OraXMLIndexParameterClause> xMLIndexParameterClause)
        {
            return new OraXMLIndexClause(xdb, dot, xMLIndex, localXMLIndexClause, parallelClause, xMLIndexParameterClause);
        }
        [ExcludeFromCodeCoverage]
        public OraXmlSchema XmlSchema(SqlExpr xmlSchemaURL, Comments comments = default)
        {
            // XMLSCHEMA is an Oracle keyword and carries the comments, followed by the caller's
            // URL expression.
            return CreateXmlSchema(Instance.Keyword(Ast.Keyword.XMLSchema, comments), xmlSchemaURL);
        }
        [ExcludeFromCodeCoverage]
        internal OraXmlSchema CreateXmlSchema(OraKeyword xMLSchema, SqlExpr xmlSchemaURL)
        {
            return new OraXmlSchema(xMLSchema, xmlSchemaURL);
        }
        [ExcludeFromCodeCoverage]
        public OraXMLSchemaSpec XMLSchemaSpec(OraXmlSchema xMLSchema = default, bool? element = default, OraXMLSchemaSpecElementItem elementItem = default, OraStoreAllVarrays storeAll = default, OraAllowDisallowNonSchema nonSchema = default, OraAllowDisallowAnySchema anySchema = default, OraXMLSchemaSpecId id = default, Comments comments = default)
        {
            // Every part is optional. The element flag falls back to
            // xMLSchemaSpecElementDefaultValue when null, and if it resolves to true it produces
            // an ANSI ELEMENT keyword carrying the comments. The other six parts go through
            // Option.New.
            return CreateXMLSchemaSpec(Option.New<OraXmlSchema>(xMLSchema), (element ?? xMLSchemaSpecElementDefaultValue) ? SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Element, comments) : Option<SqlKeyword>.Empty, Option.New<OraXMLSchemaSpecElementItem>(elementItem), Option.New<OraStoreAllVarrays>(storeAll), Option.New<OraAllowDisallowNonSchema>(nonSchema), Option.New<OraAllowDisallowAnySchema>(anySchema), Option.New<OraXMLSchemaSpecId>(id));
        }
        [ExcludeFromCodeCoverage]
        internal OraXMLSchemaSpec CreateXMLSchemaSpec(Option<OraXmlSchema> xMLSchema, Option<SqlKeyword> element, Option<OraXMLSchemaSpecElementItem> elementItem, Option<OraStoreAllVarrays> storeAll, Option<OraAllowDisallowNonSchema> nonSchema, Option<OraAllowDisallowAnySchema> anySchema, Option<OraXMLSchemaSpecId> id)
        {
            // All seven options, including the ELEMENT keyword from the resolved flag, must be
            // empty for the ref overload to be used. So a call with no arguments takes this path
            // only if the element default field is false.
            if (!xMLSchema.HasValue && !element.HasValue && !elementItem.HasValue && !storeAll.HasValue && !nonSchema.HasValue && !anySchema.HasValue && !id.HasValue)
            {
                LocationInfo _dummyVar = default(LocationInfo);
                return new OraXMLSchemaSpec(xMLSchema, element, elementItem, storeAll, nonSchema, anySchema, id, ref _dummyVar);
            }
            else
                return new OraXMLSchemaSpec(xMLSchema, element, elementItem, storeAll, nonSchema, anySchema, id);
        }
        [ExcludeFromCodeCoverage]
        public OraXMLSchemaSpecElementItem XMLSchemaSpecElementItem(Choice<SqlName, OraXmlSchemaURLNumeralElement> elementItem)
        {
            // Holds either a plain element name or the URL, NUMERAL and element form, wrapped
            // without tokens.
            return CreateXMLSchemaSpecElementItem(elementItem);
        }
        [ExcludeFromCodeCoverage]
        internal OraXMLSchemaSpecElementItem CreateXMLSchemaSpecElementItem(Choice<SqlName, OraXmlSchemaURLNumeralElement> elementItem)
        {
            return new OraXMLSchemaSpecElementItem(elementItem);
        }
        [ExcludeFromCodeCoverage]
        public OraXMLSchemaSpecId XMLSchemaSpecId(SqlLiteralExpr number, Comments comments = default)
        {
            // The ID keyword is created before the caller's numeric literal.
            return CreateXMLSchemaSpecId(Instance.Keyword(Ast.Keyword.Id, comments), number);
        }
        [ExcludeFromCodeCoverage]
        internal OraXMLSchemaSpecId CreateXMLSchemaSpecId(OraKeyword id, SqlLiteralExpr number)
        {
            return new OraXMLSchemaSpecId(id, number);
        }
        [ExcludeFromCodeCoverage]
        public OraXmlSchemaURLNumeralElement XmlSchemaURLNumeralElement(SqlExpr xMLSchema_URL, SqlName element, Comments comments = default)
        {
            // The NUMERAL keyword sits between the two caller parts: the URL expression comes
            // first, then NUMERAL, then the element name.
            return CreateXmlSchemaURLNumeralElement(xMLSchema_URL, Instance.Keyword(Ast.Keyword.Numeral, comments), element);
        }
        [ExcludeFromCodeCoverage]
        internal OraXmlSchemaURLNumeralElement CreateXmlSchemaURLNumeralElement(SqlExpr xMLSchema_URL, OraKeyword numeral, SqlName element)
        {
            return new OraXmlSchemaURLNumeralElement(xMLSchema_URL, numeral, element);
        }
        [ExcludeFromCodeCoverage]
        public OraAdministerDatabaseTriggerGrant AdministerDatabaseTriggerGrant(Comments comments = default)
        {
            // No caller parts are needed. ADMINISTER comes from the Oracle set, DATABASE and
            // TRIGGER from the ANSI set, and all three share the comments.
            return CreateAdministerDatabaseTriggerGrant(Instance.Keyword(Ast.Keyword.Administer, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Database, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Trigger, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraAdministerDatabaseTriggerGrant CreateAdministerDatabaseTriggerGrant(OraKeyword administer, SqlKeyword database, SqlKeyword trigger)
        {
            return new OraAdministerDatabaseTriggerGrant(administer, database, trigger);
        }
        [ExcludeFromCodeCoverage]
        public OraAdministerKeyManagementGrant AdministerKeyManagementGrant(Comments comments = default)
        {
            // The keyword sets are mixed: ADMINISTER and MANAGEMENT are Oracle keywords, while KEY
            // is an ANSI keyword. All three share the comments.
            return CreateAdministerKeyManagementGrant(Instance.Keyword(Ast.Keyword.Administer, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Key, comments), Instance.Keyword(Ast.Keyword.Management, comments));
        }
        [ExcludeFromCodeCoverage]
        internal OraAdministerKeyManagementGrant CreateAdministerKeyManagementGrant(OraKeyword administer, SqlKeyword key, OraKeyword management)
        {
            return new OraAdministerKeyManagementGrant(administer, key, management);
        }
    }
}
