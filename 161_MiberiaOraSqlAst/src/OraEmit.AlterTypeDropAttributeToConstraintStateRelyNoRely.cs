/*
 * Builds Oracle SQL syntax-tree nodes for ALTER TYPE attribute, method and element changes, ALTER
 * FUNCTION, PACKAGE and TRIGGER, audit comments, constraints and constraint states. Most nodes
 * have a public builder paired with an internal Create method. The public one takes the meaningful
 * parts plus optional flags and an Ar.Comments value. It makes each fixed keyword and punctuator
 * token itself through SqlEmit.Instance or OraEmit.Instance, and turns omitted parts into Option
 * or Sequence values before handing everything to Create, which only calls the node constructor.
 * Nullable bool flags fall back to instance default fields when left null, so the same call can
 * render differently depending on those fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ar = Zenletia.Common.AST;
using SqlAst = Miberia.AnsiSql.AST;
using OraAst = Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Zenletia.Common.AST.Emit
    {
        #region AlterTypeDependentHandling

        /// <summary>
        /// Takes an already-built choice between a bare Oracle keyword and a cascade clause and
        /// passes it straight to the constructor; no tokens are created here, so the caller builds
        /// whichever branch it picks.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeDependentHandling CreateAlterTypeDependentHandling(Ar.Choice<OraKeyword, OraAlterTypeCascadeClause> handling)
        {
            return new OraAlterTypeDependentHandling(handling);
        }

        /// <summary>
        /// Produces DROP ATTRIBUTE with optional parentheses around a comma-separated name list and
        /// optional dependent handling. lpar and rpar are decided separately: each null flag falls
        /// back to its own default field, so passing lpar: true alone still leaves the closing
        /// parenthesis up to alterTypeDropAttributeRparDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeDropAttribute AlterTypeDropAttribute(bool? lpar = null, Ar.Sequence<SqlAst.SqlName, SqlAst.SqlComma> attributes = null, bool? rpar = null, OraAlterTypeDependentHandling dependentHandling = null, Ar.Comments comments = default(Ar.Comments))
        {
            // The same comments value is attached to every token made here (DROP, ATTRIBUTE and
            // either parenthesis). A null attributes list becomes the empty sequence, so Create
            // never receives null for it; dependentHandling goes through Ar.Option.New so the node
            // is given an Option rather than a raw reference.
            return CreateAlterTypeDropAttribute(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Drop, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Attribute, comments), (lpar ?? this.alterTypeDropAttributeLparDefaultValue) ? SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments) : Ar.Option<SqlAst.SqlPunctuator>.Empty, (attributes != null) ? attributes : Ar.Sequence<SqlAst.SqlName, SqlAst.SqlComma>.Empty, (rpar ?? this.alterTypeDropAttributeRparDefaultValue) ? SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments) : Ar.Option<SqlAst.SqlPunctuator>.Empty, Ar.Option.New(dependentHandling));
        }

        /// <summary>
        /// Takes tokens that are already built. Arguments arrive in clause order (DROP, ATTRIBUTE,
        /// opening parenthesis, names, closing parenthesis, handling) and are forwarded unchanged
        /// to the node constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeDropAttribute CreateAlterTypeDropAttribute(SqlAst.SqlKeyword drop, SqlAst.SqlKeyword attribute, Ar.Option<SqlAst.SqlPunctuator> lpar, Ar.Sequence<SqlAst.SqlName, SqlAst.SqlComma> attributes, Ar.Option<SqlAst.SqlPunctuator> rpar, Ar.Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            return new OraAlterTypeDropAttribute(drop, attribute, lpar, attributes, rpar, dependentHandling);
        }

        /// <summary>
        /// Builds DROP followed by a method specification item and optional dependent handling;
        /// methodSpec has no default and is passed as given, and only dependentHandling may be
        /// omitted.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeDropMethod AlterTypeDropMethod(OraCreateTypeElementSpecItem methodSpec, OraAlterTypeDependentHandling dependentHandling = null, Ar.Comments comments = default(Ar.Comments))
        {
            // Only the DROP keyword carries the comments; methodSpec is an existing node and is
            // passed through as it is.
            return CreateAlterTypeDropMethod(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Drop, comments), methodSpec, Ar.Option.New(dependentHandling));
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeDropMethod CreateAlterTypeDropMethod(SqlAst.SqlKeyword drop, OraCreateTypeElementSpecItem methodSpec, Ar.Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            return new OraAlterTypeDropMethod(drop, methodSpec, dependentHandling);
        }

        /// <summary>
        /// Builds [FORCE] EXCEPTIONS INTO table. FORCE is added only when force is true, or when
        /// force is null and alterTypeExceptionsClauseForceDefaultValue is true; otherwise an empty
        /// Option takes its place.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeExceptionsClause AlterTypeExceptionsClause(SqlAst.SqlName tableName, bool? force = null, Ar.Comments comments = default(Ar.Comments))
        {
            // EXCEPTIONS is an Oracle keyword and so comes from OraEmit.Instance, while FORCE and
            // INTO come from the ANSI SqlEmit instance; all three share the comments value.
            return CreateAlterTypeExceptionsClause((force ?? this.alterTypeExceptionsClauseForceDefaultValue) ? SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Force, comments) : Ar.Option<SqlAst.SqlKeyword>.Empty, OraEmit.Instance.Keyword(OraAst.Keyword.Exceptions, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Into, comments), tableName);
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeExceptionsClause CreateAlterTypeExceptionsClause(Ar.Option<SqlAst.SqlKeyword> force, OraKeyword exceptions, SqlAst.SqlKeyword into, SqlAst.SqlName tableName)
        {
            return new OraAlterTypeExceptionsClause(force, exceptions, into, tableName);
        }

        /// <summary>
        /// Builds [NOT] INCLUDING TABLE DATA. For example, not: true yields NOT INCLUDING TABLE
        /// DATA, not: false yields INCLUDING TABLE DATA, and not: null defers to
        /// alterTypeIncludingTableDataNotDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeIncludingTableData AlterTypeIncludingTableData(bool? not = null, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateAlterTypeIncludingTableData((not ?? this.alterTypeIncludingTableDataNotDefaultValue) ? SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Not, comments) : Ar.Option<SqlAst.SqlKeyword>.Empty, SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Including, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Table, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Data, comments));
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeIncludingTableData CreateAlterTypeIncludingTableData(Ar.Option<SqlAst.SqlKeyword> not, SqlAst.SqlKeyword including, SqlAst.SqlKeyword table, SqlAst.SqlKeyword data)
        {
            return new OraAlterTypeIncludingTableData(not, including, table, data);
        }

        /// <summary>
        /// Same shape as AlterTypeDropAttribute, but with MODIFY and a list of column definitions
        /// instead of bare names. Its parenthesis defaults come from the alterTypeModifyAttribute
        /// fields, so the two clauses can default differently.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeModifyAttribute AlterTypeModifyAttribute(bool? lpar = null, Ar.Sequence<SqlAst.SqlColumnDefinition, SqlAst.SqlComma> attributes = null, bool? rpar = null, OraAlterTypeDependentHandling dependentHandling = null, Ar.Comments comments = default(Ar.Comments))
        {
            // A null attributes list is replaced by the typed empty sequence of column
            // definitions, so Create receives a sequence rather than null.
            return CreateAlterTypeModifyAttribute(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Modify, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Attribute, comments), (lpar ?? this.alterTypeModifyAttributeLparDefaultValue) ? SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments) : Ar.Option<SqlAst.SqlPunctuator>.Empty, (attributes != null) ? attributes : Ar.Sequence<SqlAst.SqlColumnDefinition, SqlAst.SqlComma>.Empty, (rpar ?? this.alterTypeModifyAttributeRparDefaultValue) ? SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments) : Ar.Option<SqlAst.SqlPunctuator>.Empty, Ar.Option.New(dependentHandling));
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeModifyAttribute CreateAlterTypeModifyAttribute(SqlAst.SqlKeyword modify, SqlAst.SqlKeyword attribute, Ar.Option<SqlAst.SqlPunctuator> lpar, Ar.Sequence<SqlAst.SqlColumnDefinition, SqlAst.SqlComma> attributes, Ar.Option<SqlAst.SqlPunctuator> rpar, Ar.Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            return new OraAlterTypeModifyAttribute(modify, attribute, lpar, attributes, rpar, dependentHandling);
        }

        /// <summary>
        /// Builds MODIFY ELEMENT TYPE followed by the new data type and optional dependent
        /// handling; the three keywords are ANSI tokens sharing the comments value.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeModifyElementType AlterTypeModifyElementType(SqlAst.SqlDataType elementType, OraAlterTypeDependentHandling dependentHandling = null, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateAlterTypeModifyElementType(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Modify, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Element, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Type, comments), elementType, Ar.Option.New(dependentHandling));
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeModifyElementType CreateAlterTypeModifyElementType(SqlAst.SqlKeyword modify, SqlAst.SqlKeyword element, SqlAst.SqlKeyword type, SqlAst.SqlDataType elementType, Ar.Option<OraAlterTypeDependentHandling> dependentHandling)
        {
            return new OraAlterTypeModifyElementType(modify, element, type, elementType, dependentHandling);
        }

        /// <summary>
        /// Takes a prebuilt choice between an INCLUDING TABLE DATA node and a CONVERT TO
        /// SUBSTITUTABLE node. Unlike the keyword-building methods it has no comments parameter,
        /// because it makes no tokens.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTypeTableDataHandling AlterTypeTableDataHandling(Ar.Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling)
        {
            return CreateAlterTypeTableDataHandling(handling);
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeTableDataHandling CreateAlterTypeTableDataHandling(Ar.Choice<OraAlterTypeIncludingTableData, OraAlterTypeConvertToSubstitutable> handling)
        {
            return new OraAlterTypeTableDataHandling(handling);
        }

        #endregion

        #region Alter*

        /// <summary>
        /// Builds ALTER FUNCTION name action. The action is any ISqlAlterStatementAction, so this
        /// node does not restrict which alteration follows the name.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterFunction AlterFunction(SqlAst.SqlName functionName, SqlAst.ISqlAlterStatementAction action, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateAlterFunction(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Alter, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Function, comments), functionName, action);
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterFunction CreateAlterFunction(SqlAst.SqlKeyword alter, SqlAst.SqlKeyword function, SqlAst.SqlName functionName, SqlAst.ISqlAlterStatementAction action)
        {
            return new OraAlterFunction(alter, function, functionName, action);
        }


        /// <summary>
        /// Same layout as AlterFunction, except that PACKAGE is an Oracle keyword made by
        /// OraEmit.Instance while ALTER still comes from the ANSI emitter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterPackage AlterPackage(SqlAst.SqlName packageName, SqlAst.ISqlAlterStatementAction action, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateAlterPackage(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Alter, comments), OraEmit.Instance.Keyword(OraAst.Keyword.Package, comments), packageName, action);
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterPackage CreateAlterPackage(SqlAst.SqlKeyword alter, OraKeyword package, SqlAst.SqlName packageName, SqlAst.ISqlAlterStatementAction action)
        {
            return new OraAlterPackage(alter, package, packageName, action);
        }

        /// <summary>
        /// Builds ALTER TRIGGER name action, with both keywords from the ANSI emitter sharing the
        /// comments value.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraAlterTrigger AlterTrigger(SqlAst.SqlName triggerName, SqlAst.ISqlAlterStatementAction action, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateAlterTrigger(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Alter, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Trigger, comments), triggerName, action);
        }

        [ExcludeFromCodeCoverage()]
        internal OraAlterTrigger CreateAlterTrigger(SqlAst.SqlKeyword alter, SqlAst.SqlKeyword trigger, SqlAst.SqlName triggerName, SqlAst.ISqlAlterStatementAction action)
        {
            return new OraAlterTrigger(alter, trigger, triggerName, action);
        }


        #endregion

        #region CommentOn[Audit|ObjectOption|Operator|Package]Clause

        /// <summary>
        /// Builds AUDIT POLICY followed by the object name; AUDIT is Oracle-specific and POLICY is
        /// an ANSI keyword, and both are given the same comments.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraCommentOnAuditClause CommentOnAuditClause(SqlAst.SqlName objectName, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateCommentOnAuditClause(OraEmit.Instance.Keyword(OraAst.Keyword.Audit, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Policy, comments), objectName);
        }

        [ExcludeFromCodeCoverage()]
        internal OraCommentOnAuditClause CreateCommentOnAuditClause(OraKeyword audit, SqlAst.SqlKeyword policy, SqlAst.SqlName objectName)
        {
            return new OraCommentOnAuditClause(audit, policy, objectName);
        }

        #endregion

        #region Constraints

        /// <summary>
        /// Builds an optional constraint name, a required references clause and an optional state,
        /// with no comments parameter because no tokens are made. The required clause comes first
        /// here so the optional parts can take defaults, and Create then receives the parts in the
        /// order name, references, state.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraConstraintReferences ConstraintReferences(OraReferencesClause referencesClause, SqlAst.SqlConstraintNameDefinition constraintName = null, OraConstraintState constraintState = null)
        {
            return CreateConstraintReferences(Ar.Option.New(constraintName), referencesClause, Ar.Option.New(constraintState));
        }

        [ExcludeFromCodeCoverage()]
        internal OraConstraintReferences CreateConstraintReferences(Ar.Option<SqlAst.SqlConstraintNameDefinition> constraintName, OraReferencesClause referencesClause, Ar.Option<OraConstraintState> constraintState)
        {
            return new OraConstraintReferences(constraintName, referencesClause, constraintState);
        }

        /// <summary>
        /// Builds SCOPE IS followed by the scope table name, with both keywords taken from the ANSI
        /// emitter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraScopeIs ScopeIs(SqlAst.SqlName scopeTableName, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateScopeIs(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Scope, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Is, comments), scopeTableName);
        }

        [ExcludeFromCodeCoverage()]
        internal OraScopeIs CreateScopeIs(SqlAst.SqlKeyword scope, SqlAst.SqlKeyword @is, SqlAst.SqlName scopeTableName)
        {
            return new OraScopeIs(scope, @is, scopeTableName);
        }

        #endregion

        #region WithRowID

        /// <summary>
        /// Builds WITH ROWID as a two-token node; WITH comes from the ANSI emitter and ROWID from
        /// OraEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraWithRowID WithRowID(Ar.Comments comments = default(Ar.Comments))
        {
            return CreateWithRowID(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.With, comments), OraEmit.Instance.Keyword(OraAst.Keyword.Rowid, comments));
        }

        [ExcludeFromCodeCoverage()]
        internal OraWithRowID CreateWithRowID(SqlAst.SqlKeyword with, OraKeyword rowid)
        {
            return new OraWithRowID(with, rowid);
        }

        #endregion

        #region ColumnConstraints

        /// <summary>
        /// Both arguments are optional. A null columnConstraint is replaced by a fresh one from
        /// SqlEmit.Instance.ColumnConstraint(), so CreateColumnInlineConstraint can call GetStart
        /// on it without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraColumnInlineConstraint ColumnInlineConstraint(SqlAst.SqlColumnConstraint columnConstraint = null, OraConstraintState state = null)
        {
            return this.CreateColumnInlineConstraint(
                columnConstraint ?? SqlAst.SqlEmit.Instance.ColumnConstraint(),
                Ar.Option.New(state));
        }

        /// <summary>
        /// Picks between two constructor overloads, depending on whether the constraint reports a
        /// start and whether a state is present.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal OraColumnInlineConstraint CreateColumnInlineConstraint
            (SqlAst.SqlColumnConstraint columnConstraint, Ar.Option<OraConstraintState> state)
        {
            // When the column constraint reports no start and there is no state, the overload
            // taking an explicit LocationInfo is used with a default value. If either part is
            // present, the plain two-argument constructor is used instead.
            if (columnConstraint.GetStart() == null && !state.HasValue)
            {
                // The constructor takes the location by ref, so it has to be held in a local
                // variable rather than passed as an expression.
                Ar.LocationInfo location = default(Ar.LocationInfo);
                return new OraColumnInlineConstraint(columnConstraint, state, ref location);
            }
            return new OraColumnInlineConstraint(columnConstraint, state);
        }

        /// <summary>
        /// Wraps an out-of-line table constraint with an optional state and an optional PRECHECK or
        /// NOPRECHECK keyword node. Unlike the inline case there is no location special case, and
        /// constraint is passed through as given.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraColumnOutOfLineConstraint ColumnOutOfLineConstraint(SqlAst.SqlTableConstraintDefinition constraint, OraConstraintState state = null, OraPrecheckOrNoPrecheckKeyword prechekOrNoPrecheck = null)
        {
            return this.CreateColumnOutOfLineConstraint(
                constraint,
                Ar.Option.New(state),
                Ar.Option.New(prechekOrNoPrecheck));
        }

        [ExcludeFromCodeCoverage()]
        internal OraColumnOutOfLineConstraint CreateColumnOutOfLineConstraint
            (SqlAst.SqlTableConstraintDefinition constraint, Ar.Option<OraConstraintState> state, Ar.Option<OraPrecheckOrNoPrecheckKeyword> prechekOrNoPrecheck)
        {
            return new OraColumnOutOfLineConstraint(constraint, state, prechekOrNoPrecheck);
        }

        #endregion

        #region SqlTableConstraints

        /// <summary>
        /// Takes an optional constraint name, a required referential definition and an optional
        /// state. As in ConstraintReferences, the required part is the first parameter here but the
        /// second argument passed to Create.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraForeignKeyConstraint ForeignKeyConstraint(SqlAst.SqlReferentialConstraintDefinition referentialConstraint, SqlAst.SqlConstraintNameDefinition constraintName = null, OraConstraintState state = null)
        {
            return this.CreateForeignKeyConstraint(
                Ar.Option.New(constraintName),
                referentialConstraint,
                Ar.Option.New(state));
        }

        [ExcludeFromCodeCoverage()]
        internal OraForeignKeyConstraint CreateForeignKeyConstraint
            (Ar.Option<SqlAst.SqlConstraintNameDefinition> constraintName, SqlAst.SqlReferentialConstraintDefinition referentialConstraint, Ar.Option<OraConstraintState> state)
        {
            return new OraForeignKeyConstraint(constraintName, referentialConstraint, state);
        }

        #endregion

        #region RefConstraint

		/// <summary>
		/// Builds REF ( identifier ) WITH ROWID, with all five fixed tokens sharing the comments.
		/// The parentheses here are always emitted, unlike the optional ones in the ALTER TYPE
		/// attribute builders.
		/// </summary>
		[ExcludeFromCodeCoverage()]
        public OraRefConstraint RefConstraint(SqlAst.SqlName identifier, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateRefConstraint(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Ref, comments), SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments), identifier, SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.With, comments), OraEmit.Instance.Keyword(OraAst.Keyword.Rowid, comments));
        }

		[ExcludeFromCodeCoverage()]
        internal OraRefConstraint CreateRefConstraint(SqlAst.SqlKeyword @ref, SqlAst.SqlPunctuator lpar, SqlAst.SqlName identifier, SqlAst.SqlPunctuator rpar, SqlAst.SqlKeyword with, OraKeyword rowid)
        {
            return new OraRefConstraint(@ref, lpar, identifier, rpar, with, rowid);
        }

		/// <summary>
		/// Builds SCOPE FOR ( identifier ) IS table, passing the seven parts to Create in that
		/// order; each fixed token comes from the ANSI emitter.
		/// </summary>
		[ExcludeFromCodeCoverage()]
        public OraScopeForConstraint ScopeForConstraint(SqlAst.SqlName identifier, SqlAst.SqlName scopeTable, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateScopeForConstraint(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Scope, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.For, comments), SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Lpar, comments), identifier, SqlAst.SqlEmit.Instance.Punctuator(SqlAst.Punctuator.Rpar, comments), SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Is, comments), scopeTable);
        }

		[ExcludeFromCodeCoverage()]
        internal OraScopeForConstraint CreateScopeForConstraint(SqlAst.SqlKeyword scope, SqlAst.SqlKeyword @for, SqlAst.SqlPunctuator lpar, SqlAst.SqlName identifier, SqlAst.SqlPunctuator rpar, SqlAst.SqlKeyword @is, SqlAst.SqlName scopeTable)
        {
            return new OraScopeForConstraint(scope, @for, lpar, identifier, rpar, @is, scopeTable);
        }

        #endregion

        #region ConstraintState

		/// <summary>
		/// Holds an ordered list of state items. Omitting items gives a state built from the empty
		/// sequence rather than from null.
		/// </summary>
		[ExcludeFromCodeCoverage()]
        public OraConstraintState ConstraintState(Ar.Sequence<OraConstraintStateItem> items = null)
        {
            // Casting to object makes this a reference comparison, so any == operator defined for
            // Ar.Sequence is bypassed when testing for null.
            return CreateConstraintState(((object)items != null) ? items : Ar.Sequence<OraConstraintStateItem>.Empty);
        }

        [ExcludeFromCodeCoverage()]
        internal OraConstraintState CreateConstraintState(Ar.Sequence<OraConstraintStateItem> items)
        {
            // An empty item list takes the constructor overload that accepts an explicit default
            // LocationInfo, as the inline column constraint does when it has no content; a
            // non-empty list uses the plain constructor.
            if (items.IsEmpty)
            {
                // Held in a local because the constructor takes it by ref.
                Ar.LocationInfo location = default(Ar.LocationInfo);
                return new OraConstraintState(items, ref location);
            }
            return new OraConstraintState(items);
        }

        /// <summary>
        /// Builds INITIALLY followed by an IMMEDIATE or DEFERRED keyword node supplied by the
        /// caller; only INITIALLY receives the comments.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraInitially Initially(OraImmediateOrDeferredKeyword immediateOrDeferred, Ar.Comments comments = default(Ar.Comments))
        {
            return CreateInitially(SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Initially, comments), immediateOrDeferred);
        }

        [ExcludeFromCodeCoverage()]
        internal OraInitially CreateInitially(SqlAst.SqlKeyword initially, OraImmediateOrDeferredKeyword immediateOrDeferred)
        {
            return new OraInitially(initially, immediateOrDeferred);
        }

        //Not a real state, but is part of the state protions of syntax.
        [ExcludeFromCodeCoverage()]
        public OraNotDeferrable NotDeferrable(bool? not = null, Ar.Comments comments = default(Ar.Comments))
        {
            // With not true, or with not null and notDeferrableNotDefaultValue true, the result
            // reads NOT DEFERRABLE; otherwise it is DEFERRABLE alone, with an empty Option in the
            // NOT slot.
            return this.CreateNotDeferrable(
                (not ?? this.notDeferrableNotDefaultValue) ? SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Not, comments) : Ar.Option<SqlAst.SqlKeyword>.Empty,
                SqlAst.SqlEmit.Instance.Keyword(SqlAst.Keyword.Deferrable, comments));
        }

        [ExcludeFromCodeCoverage()]
        internal OraNotDeferrable CreateNotDeferrable(Ar.Option<SqlAst.SqlKeyword> not, SqlAst.SqlKeyword deferrable)
        {
            return new OraNotDeferrable(not, deferrable);
        }

        /// <summary>
        /// Wraps an ENABLE or DISABLE keyword node as a single constraint state item. It creates no
        /// tokens, so it has no comments parameter.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraConstraintStateEnableDisable ConstraintStateEnableDisable(SqlAst.SqlEnableDisableKeyword enableDisableKeyword)
        {
            return this.CreateConstraintStateEnableDisable(enableDisableKeyword);
        }

		[ExcludeFromCodeCoverage()]
        internal OraConstraintStateEnableDisable CreateConstraintStateEnableDisable(SqlAst.SqlEnableDisableKeyword enableDisableKeyword)
        {
            return new OraConstraintStateEnableDisable(enableDisableKeyword);
        }

        /// <summary>
        /// Wraps an existing exceptions clause node as a constraint state item, passing it through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraConstraintStateExceptionClause ConstraintStateExceptionClause(OraExceptionsClause exceptionClause)
        {
            return this.CreateConstraintStateExceptionClause(exceptionClause);
        }

		[ExcludeFromCodeCoverage()]
        internal OraConstraintStateExceptionClause CreateConstraintStateExceptionClause(OraExceptionsClause exceptionClause)
        {
            return new OraConstraintStateExceptionClause(exceptionClause);
        }

        /// <summary>
        /// Unlike its neighbours, this takes the plain RelyNorelyKeyword value rather than a node.
        /// It turns that value into a token through SqlEmit.Instance and attaches the comments
        /// there.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public OraConstraintStateRelyNoRely ConstraintStateRelyNoRely(SqlAst.RelyNorelyKeyword relyNorelyKeyword, Ar.Comments comments = default(Ar.Comments))
        {
            return this.CreateConstraintStateRelyNoRely(SqlAst.SqlEmit.Instance.RelyNorelyKeyword(relyNorelyKeyword, comments));
        }

		/// <summary>
		/// Takes the already-built token, so a caller that already holds a SqlRelyNorelyKeyword
		/// skips the conversion done by the public method.
		/// </summary>
		[ExcludeFromCodeCoverage()]
        internal OraConstraintStateRelyNoRely CreateConstraintStateRelyNoRely(SqlAst.SqlRelyNorelyKeyword relyNorelyKeyword)
        {
            return new OraConstraintStateRelyNoRely(relyNorelyKeyword);
        }
        #endregion

    }
}
