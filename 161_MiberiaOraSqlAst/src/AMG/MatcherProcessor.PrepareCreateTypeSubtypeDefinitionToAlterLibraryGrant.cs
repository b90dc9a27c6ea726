/*
 * Turns Oracle SQL AST nodes into matcher objects. The nodes covered are type subtype definitions,
 * varray starts, type bodies, view and object view clauses, XML schema and XML index clauses, and
 * a run of administer and alter grant privileges. Each virtual method casts the incoming compound
 * to one concrete node type, builds a child matcher per attribute in declaration order, and passes
 * them by position to the matching Factory create method. Atoms go through
 * PrepareAtomValueMatcher, compound children through PrepareTypeMatcher, lists through
 * PrepareCompoundSequenceTypeMatcher, two-way choices through PrepareChoiceTypeMatcher and
 * optional values through PrepareOptionTypeMatcher, with the same prepare context handed to every
 * child call.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.Sql.Ast.AMG;

#pragma warning disable 162, 219
namespace Miberia.Ora.Sql.Ast.AMG
{
	/// <summary>
	/// The matcher processor class defines the strategy to follow when
	/// faced with an compound element (page). It relies on the common structure of
	/// the metamodel but provides specific handling for the particular case presented
	/// by some patterns.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Builds the subtype definition matcher from two compound children, subtype name first and
		/// definition body second. C# evaluates the arguments left to right, so the name subtree is
		/// prepared before the body, and the factory receives them by position, so their order must
		/// match its parameters.
		/// </summary>
		public virtual IMatcher PrepareCreateTypeSubtypeDefinitionMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
// The cast throws InvalidCastException if xP is some other node type; a null xP passes the cast
// and only fails with NullReferenceException at the first member access below.
OraCreateTypeSubtypeDefinition  xT  =  (OraCreateTypeSubtypeDefinition) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraCreateTypeSubtypeDefinitionMatcher(
PrepareTypeMatcher((ICompound)xT.SubTypeName, ctxt), 
PrepareTypeMatcher((ICompound)xT.DefinitionBody, ctxt));
		}
		/// <summary>
		/// Pairs a choice between an atom and a compound with an atom size limit; only the branch
		/// selected by the choice kind is ever prepared.
		/// </summary>
		public virtual IMatcher PrepareCreateTypeVarrayStartMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraCreateTypeVarrayStart  xT  =  (OraCreateTypeVarrayStart) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraCreateTypeVarrayStartMatcher(
PrepareChoiceTypeMatcher((int)xT.VarrayStart.Kind, xT.VarrayStart.Kind==(int)ChoiceKind.Value1 ? PrepareAtomValueMatcher((Atom)xT.VarrayStart.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.VarrayStart.Value2, ctxt)), 
PrepareAtomValueMatcher((Atom)xT.SizeLimit, ctxt));
		}
		/// <summary>
		/// Wraps an optional atom: the false flag appears wherever the optional payload is an atom,
		/// and an absent value yields a null inner matcher, so the factory still receives exactly
		/// one option matcher.
		/// </summary>
		public virtual IMatcher PrepareCreateTypeVaryingArrayStartMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraCreateTypeVaryingArrayStart  xT  =  (OraCreateTypeVaryingArrayStart) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraCreateTypeVaryingArrayStartMatcher(
PrepareOptionTypeMatcher(false,xT.Varying.HasValue ? PrepareAtomValueMatcher((Atom)xT.Varying.Value, ctxt) : null));
		}
		/// <summary>
		/// Combines the atom keyword with a matcher over the list of body elements; the explicit
		/// ISequence&lt;ICompound&gt; cast throws if the stored collection does not implement that
		/// interface.
		/// </summary>
		public virtual IMatcher PrepareTypeDeclBodyMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraTypeDeclBody  xT  =  (OraTypeDeclBody) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraTypeDeclBodyMatcher(
PrepareAtomValueMatcher((Atom)xT.AsIsKeyword, ctxt), 
PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.BodyElements, ctxt));
		}
		/// <summary>
		/// Three slots in fixed order: the inheritance clause list, an optional atom keyword, and
		/// the compound object declaration.
		/// </summary>
		public virtual IMatcher PrepareTypeDeclElementMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraTypeDeclElement  xT  =  (OraTypeDeclElement) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraTypeDeclElementMatcher(
PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.InheritanceClause, ctxt), 
PrepareOptionTypeMatcher(false,xT.Keyword.HasValue ? PrepareAtomValueMatcher((Atom)xT.Keyword.Value, ctxt) : null), 
PrepareTypeMatcher((ICompound)xT.ObjectDeclaration, ctxt));
		}
		/// <summary>
		/// Both allow/disallow nodes carry just one atom and produce a one-argument factory call.
		/// </summary>
		public virtual IMatcher PrepareAllowDisallowAnySchemaMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAllowDisallowAnySchema  xT  =  (OraAllowDisallowAnySchema) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAllowDisallowAnySchemaMatcher(
PrepareAtomValueMatcher((Atom)xT.AllowOrDisallow, ctxt));
		}
		public virtual IMatcher PrepareAllowDisallowNonSchemaMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAllowDisallowNonSchema  xT  =  (OraAllowDisallowNonSchema) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAllowDisallowNonSchemaMatcher(
PrepareAtomValueMatcher((Atom)xT.AllowOrDisallow, ctxt));
		}
		/// <summary>
		/// Prepares the single atom holding the user and hands it to the bequeath factory.
		/// </summary>
		public virtual IMatcher PrepareBequeathMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraBequeath  xT  =  (OraBequeath) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraBequeathMatcher(
PrepareAtomValueMatcher((Atom)xT.User, ctxt));
		}
		/// <summary>
		/// A choice where Value1 is an atom and Value2 a compound, resolved the same way as the
		/// varray start choice.
		/// </summary>
		public virtual IMatcher PrepareEditionOptionMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraEditionOption  xT  =  (OraEditionOption) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraEditionOptionMatcher(
PrepareChoiceTypeMatcher((int)xT.EditionOption.Kind, xT.EditionOption.Kind==(int)ChoiceKind.Value1 ? PrepareAtomValueMatcher((Atom)xT.EditionOption.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.EditionOption.Value2, ctxt)));
		}
		/// <summary>
		/// Type name, then a choice whose two branches are both compounds, then an optional
		/// compound. Because both branches go through PrepareTypeMatcher, the kind argument is the
		/// only thing that tells them apart. The optional slot uses flag true, which is used
		/// wherever the optional payload is a compound.
		/// </summary>
		public virtual IMatcher PrepareObjectViewClauseMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraObjectViewClause  xT  =  (OraObjectViewClause) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraObjectViewClauseMatcher(
PrepareTypeMatcher((ICompound)xT.TypeName, ctxt), 
PrepareChoiceTypeMatcher((int)xT.ObjViewClauseOptions.Kind, xT.ObjViewClauseOptions.Kind==(int)ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound)xT.ObjViewClauseOptions.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.ObjViewClauseOptions.Value2, ctxt)), 
PrepareOptionTypeMatcher(true,xT.ObjViewClauseConstraintOptions.HasValue ? PrepareTypeMatcher((ICompound)xT.ObjViewClauseConstraintOptions.Value, ctxt) : null));
		}
		/// <summary>
		/// Only a list of constraints, turned into one sequence matcher.
		/// </summary>
		public virtual IMatcher PrepareObjViewClauseConstraintOptionsMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraObjViewClauseConstraintOptions  xT  =  (OraObjViewClauseConstraintOptions) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraObjViewClauseConstraintOptionsMatcher(
PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.ConstraintsSequence, ctxt));
		}
		/// <summary>
		/// Single compound child naming the super view.
		/// </summary>
		public virtual IMatcher PrepareObjViewClauseUnderMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraObjViewClauseUnder  xT  =  (OraObjViewClauseUnder) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraObjViewClauseUnderMatcher(
PrepareTypeMatcher((ICompound)xT.SuperViewName, ctxt));
		}
		/// <summary>
		/// An atom keyword followed by an atom-or-compound choice; the keyword matcher is built
		/// before the choice branch.
		/// </summary>
		public virtual IMatcher PrepareObjViewClauseWithObjectMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraObjViewClauseWithObject  xT  =  (OraObjViewClauseWithObject) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraObjViewClauseWithObjectMatcher(
PrepareAtomValueMatcher((Atom)xT.Keyword, ctxt), 
PrepareChoiceTypeMatcher((int)xT.Options.Kind, xT.Options.Kind==(int)ChoiceKind.Value1 ? PrepareAtomValueMatcher((Atom)xT.Options.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.Options.Value2, ctxt)));
		}
		/// <summary>
		/// One atom choosing between lobs and tables, prepared as a plain atom value.
		/// </summary>
		public virtual IMatcher PrepareStoreAllVarraysMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraStoreAllVarrays  xT  =  (OraStoreAllVarrays) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraStoreAllVarraysMatcher(
PrepareAtomValueMatcher((Atom)xT.LobsOrTables, ctxt));
		}
		/// <summary>
		/// A compound-or-compound choice followed by an optional compound constraint name, which
		/// becomes a null inner matcher when missing.
		/// </summary>
		public virtual IMatcher PrepareSubQueryRestrictionClauseMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraSubQueryRestrictionClause  xT  =  (OraSubQueryRestrictionClause) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraSubQueryRestrictionClauseMatcher(
PrepareChoiceTypeMatcher((int)xT.ReadOnlyOrCheckOption.Kind, xT.ReadOnlyOrCheckOption.Kind==(int)ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound)xT.ReadOnlyOrCheckOption.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.ReadOnlyOrCheckOption.Value2, ctxt)), 
PrepareOptionTypeMatcher(true,xT.ConstraintName.HasValue ? PrepareTypeMatcher((ICompound)xT.ConstraintName.Value, ctxt) : null));
		}
		/// <summary>
		/// Shows both option flags in one call: the optional Attribute atom gets false and the
		/// optional Constraints compound gets true. For example, an alias with no attribute and
		/// some constraints passes the alias matcher, an option wrapping null, and an option
		/// wrapping the constraints matcher.
		/// </summary>
		public virtual IMatcher PrepareViewAliasInlineConstraintMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewAliasInlineConstraint  xT  =  (OraViewAliasInlineConstraint) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewAliasInlineConstraintMatcher(
PrepareTypeMatcher((ICompound)xT.Alias, ctxt), 
PrepareOptionTypeMatcher(false,xT.Attribute.HasValue ? PrepareAtomValueMatcher((Atom)xT.Attribute.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.Constraints.HasValue ? PrepareTypeMatcher((ICompound)xT.Constraints.Value, ctxt) : null));
		}
		/// <summary>
		/// Sequence-only node: the constraint list becomes the sole factory argument.
		/// </summary>
		public virtual IMatcher PrepareViewConstraintSequenceMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewConstraintSequence  xT  =  (OraViewConstraintSequence) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewConstraintSequenceMatcher(
PrepareCompoundSequenceTypeMatcher((ISequence<ICompound>)xT.Constraints, ctxt));
		}
		/// <summary>
		/// Single optional atom; an absent editioning keyword still produces an option matcher
		/// around null.
		/// </summary>
		public virtual IMatcher PrepareViewEditionableMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewEditionable  xT  =  (OraViewEditionable) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewEditionableMatcher(
PrepareOptionTypeMatcher(false,xT.Editioning.HasValue ? PrepareAtomValueMatcher((Atom)xT.Editioning.Value, ctxt) : null));
		}
		/// <summary>
		/// Optional compound restriction comes first and optional atom container option second,
		/// matching the factory's parameter order.
		/// </summary>
		public virtual IMatcher PrepareViewOptionsMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewOptions  xT  =  (OraViewOptions) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewOptionsMatcher(
PrepareOptionTypeMatcher(true,xT.Restriction.HasValue ? PrepareTypeMatcher((ICompound)xT.Restriction.Value, ctxt) : null), 
PrepareOptionTypeMatcher(false,xT.ContainerOption.HasValue ? PrepareAtomValueMatcher((Atom)xT.ContainerOption.Value, ctxt) : null));
		}
		/// <summary>
		/// Compound-or-compound choice; as elsewhere, Value2 is chosen for every kind other than
		/// Value1.
		/// </summary>
		public virtual IMatcher PrepareViewOutOfLineOrAliasInlineMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewOutOfLineOrAliasInline  xT  =  (OraViewOutOfLineOrAliasInline) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewOutOfLineOrAliasInlineMatcher(
PrepareChoiceTypeMatcher((int)xT.Constraint.Kind, xT.Constraint.Kind==(int)ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound)xT.Constraint.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.Constraint.Value2, ctxt)));
		}
		/// <summary>
		/// Four optional compounds always yield four arguments. For a view with only Collation set
		/// the inner matchers are null, null, the collation matcher, null, in that order.
		/// </summary>
		public virtual IMatcher PrepareViewSpecificationMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewSpecification  xT  =  (OraViewSpecification) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewSpecificationMatcher(
PrepareOptionTypeMatcher(true,xT.Sharing.HasValue ? PrepareTypeMatcher((ICompound)xT.Sharing.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.ViewContraintOrViewType.HasValue ? PrepareTypeMatcher((ICompound)xT.ViewContraintOrViewType.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.Collation.HasValue ? PrepareTypeMatcher((ICompound)xT.Collation.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.Bequeath.HasValue ? PrepareTypeMatcher((ICompound)xT.Bequeath.Value, ctxt) : null));
		}
		/// <summary>
		/// Choice between an XML object branch and a constraints branch, both compounds.
		/// </summary>
		public virtual IMatcher PrepareViewXmlObjectOrConstraintsMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewXmlObjectOrConstraints  xT  =  (OraViewXmlObjectOrConstraints) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewXmlObjectOrConstraintsMatcher(
PrepareChoiceTypeMatcher((int)xT.XmlObjectOrConstraint.Kind, xT.XmlObjectOrConstraint.Kind==(int)ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound)xT.XmlObjectOrConstraint.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.XmlObjectOrConstraint.Value2, ctxt)));
		}
		/// <summary>
		/// Optional schema spec, the atom id, then a choice whose Value1 is an atom and Value2 a
		/// compound expression; each is prepared left to right.
		/// </summary>
		public virtual IMatcher PrepareViewXmlTypeMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraViewXmlType  xT  =  (OraViewXmlType) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraViewXmlTypeMatcher(
PrepareOptionTypeMatcher(true,xT.XMLSchemaSpec.HasValue ? PrepareTypeMatcher((ICompound)xT.XMLSchemaSpec.Value, ctxt) : null), 
PrepareAtomValueMatcher((Atom)xT.Id, ctxt), 
PrepareChoiceTypeMatcher((int)xT.DefaultOrExpr.Kind, xT.DefaultOrExpr.Kind==(int)ChoiceKind.Value1 ? PrepareAtomValueMatcher((Atom)xT.DefaultOrExpr.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.DefaultOrExpr.Value2, ctxt)));
		}
		/// <summary>
		/// Five optional slots: the first two are atoms and get flag false, the last three are
		/// compound clauses and get flag true.
		/// </summary>
		public virtual IMatcher PrepareXMLIndexClauseMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraXMLIndexClause  xT  =  (OraXMLIndexClause) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraXMLIndexClauseMatcher(
PrepareOptionTypeMatcher(false,xT.Xdb.HasValue ? PrepareAtomValueMatcher((Atom)xT.Xdb.Value, ctxt) : null), 
PrepareOptionTypeMatcher(false,xT.Dot.HasValue ? PrepareAtomValueMatcher((Atom)xT.Dot.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.LocalXMLIndexClause.HasValue ? PrepareTypeMatcher((ICompound)xT.LocalXMLIndexClause.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.ParallelClause.HasValue ? PrepareTypeMatcher((ICompound)xT.ParallelClause.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.XMLIndexParameterClause.HasValue ? PrepareTypeMatcher((ICompound)xT.XMLIndexParameterClause.Value, ctxt) : null));
		}
		/// <summary>
		/// Single compound child for the schema URL.
		/// </summary>
		public virtual IMatcher PrepareXmlSchemaMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraXmlSchema  xT  =  (OraXmlSchema) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraXmlSchemaMatcher(
PrepareTypeMatcher((ICompound)xT.XmlSchemaURL, ctxt));
		}
		/// <summary>
		/// Seven optional slots, of which Element is the only atom and so the only one with flag
		/// false. Slot order here fixes the factory argument order, so inserting a new attribute
		/// means adding its matcher at the same position.
		/// </summary>
		public virtual IMatcher PrepareXMLSchemaSpecMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraXMLSchemaSpec  xT  =  (OraXMLSchemaSpec) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraXMLSchemaSpecMatcher(
PrepareOptionTypeMatcher(true,xT.XMLSchema.HasValue ? PrepareTypeMatcher((ICompound)xT.XMLSchema.Value, ctxt) : null), 
PrepareOptionTypeMatcher(false,xT.Element.HasValue ? PrepareAtomValueMatcher((Atom)xT.Element.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.ElementItem.HasValue ? PrepareTypeMatcher((ICompound)xT.ElementItem.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.StoreAll.HasValue ? PrepareTypeMatcher((ICompound)xT.StoreAll.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.NonSchema.HasValue ? PrepareTypeMatcher((ICompound)xT.NonSchema.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.AnySchema.HasValue ? PrepareTypeMatcher((ICompound)xT.AnySchema.Value, ctxt) : null), 
PrepareOptionTypeMatcher(true,xT.Id.HasValue ? PrepareTypeMatcher((ICompound)xT.Id.Value, ctxt) : null));
		}
		/// <summary>
		/// Compound-or-compound choice for the element item.
		/// </summary>
		public virtual IMatcher PrepareXMLSchemaSpecElementItemMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraXMLSchemaSpecElementItem  xT  =  (OraXMLSchemaSpecElementItem) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraXMLSchemaSpecElementItemMatcher(
PrepareChoiceTypeMatcher((int)xT.ElementItem.Kind, xT.ElementItem.Kind==(int)ChoiceKind.Value1 ? PrepareTypeMatcher((ICompound)xT.ElementItem.Value1, ctxt) : PrepareTypeMatcher((ICompound)xT.ElementItem.Value2, ctxt)));
		}
		/// <summary>
		/// Single compound number child.
		/// </summary>
		public virtual IMatcher PrepareXMLSchemaSpecIdMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraXMLSchemaSpecId  xT  =  (OraXMLSchemaSpecId) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraXMLSchemaSpecIdMatcher(
PrepareTypeMatcher((ICompound)xT.Number, ctxt));
		}
		/// <summary>
		/// URL first, element second, both compound children.
		/// </summary>
		public virtual IMatcher PrepareXmlSchemaURLNumeralElementMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraXmlSchemaURLNumeralElement  xT  =  (OraXmlSchemaURLNumeralElement) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraXmlSchemaURLNumeralElementMatcher(
PrepareTypeMatcher((ICompound)xT.XMLSchema_URL, ctxt), 
PrepareTypeMatcher((ICompound)xT.Element, ctxt));
		}
		/// <summary>
		/// This grant node has no attributes, so the factory is called with no arguments. The cast
		/// still runs first, so a node of the wrong type throws before any matcher is created.
		/// </summary>
		public virtual IMatcher PrepareAdministerDatabaseTriggerGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAdministerDatabaseTriggerGrant  xT  =  (OraAdministerDatabaseTriggerGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAdministerDatabaseTriggerGrantMatcher();
		}
		/// <summary>
		/// Another attribute-free grant: the cast checks the node type and the matcher depends only
		/// on which method was chosen.
		/// </summary>
		public virtual IMatcher PrepareAdministerKeyManagementGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAdministerKeyManagementGrant  xT  =  (OraAdministerKeyManagementGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAdministerKeyManagementGrantMatcher();
		}
		public virtual IMatcher PrepareAdministerSqlManagementObjectGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAdministerSqlManagementObjectGrant  xT  =  (OraAdministerSqlManagementObjectGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAdministerSqlManagementObjectGrantMatcher();
		}
		/// <summary>
		/// Unlike its neighbours this grant carries one optional atom, Any, wrapped with flag false
		/// and a null inner matcher when absent.
		/// </summary>
		public virtual IMatcher PrepareAdministerSqlTuningSetGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAdministerSqlTuningSetGrant  xT  =  (OraAdministerSqlTuningSetGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAdministerSqlTuningSetGrantMatcher(
PrepareOptionTypeMatcher(false,xT.Any.HasValue ? PrepareAtomValueMatcher((Atom)xT.Any.Value, ctxt) : null));
		}
		/// <summary>
		/// Attribute-free grant, built the same way as the other argument-less factory calls.
		/// </summary>
		public virtual IMatcher PrepareAlterAnalyticViewGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnalyticViewGrant  xT  =  (OraAlterAnalyticViewGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnalyticViewGrantMatcher();
		}
		public virtual IMatcher PrepareAlterAnyIndexGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnyIndexGrant  xT  =  (OraAlterAnyIndexGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnyIndexGrantMatcher();
		}
		public virtual IMatcher PrepareAlterAnyProcedureGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnyProcedureGrant  xT  =  (OraAlterAnyProcedureGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnyProcedureGrantMatcher();
		}
		public virtual IMatcher PrepareAlterAnyRoleGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnyRoleGrant  xT  =  (OraAlterAnyRoleGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnyRoleGrantMatcher();
		}
		/// <summary>
		/// Attribute-free grant; nothing from the node reaches the matcher beyond its type.
		/// </summary>
		public virtual IMatcher PrepareAlterAnyTableGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnyTableGrant  xT  =  (OraAlterAnyTableGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnyTableGrantMatcher();
		}
		public virtual IMatcher PrepareAlterAnyTriggerGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnyTriggerGrant  xT  =  (OraAlterAnyTriggerGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnyTriggerGrantMatcher();
		}
		public virtual IMatcher PrepareAlterAnyTypeGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAnyTypeGrant  xT  =  (OraAlterAnyTypeGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAnyTypeGrantMatcher();
		}
		public virtual IMatcher PrepareAlterAttributeDimensionGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterAttributeDimensionGrant  xT  =  (OraAlterAttributeDimensionGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterAttributeDimensionGrantMatcher();
		}
		public virtual IMatcher PrepareAlterClusterGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterClusterGrant  xT  =  (OraAlterClusterGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterClusterGrantMatcher();
		}
		/// <summary>
		/// Carries one optional atom, Dimension, so the cube grant matcher can tell whether that
		/// keyword was present.
		/// </summary>
		public virtual IMatcher PrepareAlterCubeGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterCubeGrant  xT  =  (OraAlterCubeGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterCubeGrantMatcher(
PrepareOptionTypeMatcher(false,xT.Dimension.HasValue ? PrepareAtomValueMatcher((Atom)xT.Dimension.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareAlterDatabaseGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterDatabaseGrant  xT  =  (OraAlterDatabaseGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterDatabaseGrantMatcher();
		}
		/// <summary>
		/// Optional Public atom; when present its atom matcher is wrapped, otherwise the option
		/// holds null.
		/// </summary>
		public virtual IMatcher PrepareAlterDatabaseLinkGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterDatabaseLinkGrant  xT  =  (OraAlterDatabaseLinkGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterDatabaseLinkGrantMatcher(
PrepareOptionTypeMatcher(false,xT.Public.HasValue ? PrepareAtomValueMatcher((Atom)xT.Public.Value, ctxt) : null));
		}
		public virtual IMatcher PrepareAlterDimensionGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterDimensionGrant  xT  =  (OraAlterDimensionGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterDimensionGrantMatcher();
		}
		/// <summary>
		/// Attribute-free grant handled like the other argument-less ones.
		/// </summary>
		public virtual IMatcher PrepareAlterHierarchyGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterHierarchyGrant  xT  =  (OraAlterHierarchyGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterHierarchyGrantMatcher();
		}
		public virtual IMatcher PrepareAlterIndexTypeGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterIndexTypeGrant  xT  =  (OraAlterIndexTypeGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterIndexTypeGrantMatcher();
		}
		/// <summary>
		/// Last attribute-free grant here; being virtual, any of these methods can be overridden by
		/// a subclass to build a different matcher for its node type.
		/// </summary>
		public virtual IMatcher PrepareAlterLibraryGrantMatcher(
			ICompound xP,
			IPrepareContext ctxt)
		{
OraAlterLibraryGrant  xT  =  (OraAlterLibraryGrant) xP;
			// visit elements
			// 1) Attributes
			return Factory.CreateOraAlterLibraryGrantMatcher();
		}
	}

#pragma warning restore 162, 219
}
