/*
 * Builds matchers for one group of Oracle AST node kinds: table partition items, OID and XMLType
 * table clauses, trigger parts and CREATE TYPE parts. Each virtual method receives a node typed
 * only as ICompound, casts it to its concrete node class, turns every child field into a child
 * matcher through the base class helpers, and hands those children to the matching Create method
 * on Factory. Atom fields go through PrepareAtomValueMatcher, compound fields through
 * PrepareTypeMatcher, list fields through PrepareCompoundSequenceTypeMatcher, and optional fields
 * are wrapped by PrepareOptionTypeMatcher. The same ctxt is passed to every child preparation, so
 * a whole subtree is prepared under one context. Each method is virtual, so a subclass can change
 * how a single node kind is matched.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG;

///<summary>
/// A Matcher Processor for [OraOracleDataFindingCode].
///
/// See <see cref="MatcherProcessor"/> for more details on Matcher Processors.
/// </summary>
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{

    /// <summary>
    /// Builds the matcher for a partition item that holds one atom. The cast below is the only type
    /// check: a node of any other class makes it throw InvalidCastException before any matcher is
    /// built, so callers must route each node to its own Prepare method.
    /// </summary>
    public virtual IMatcher PrepareTablePartitionInternalExternalItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTablePartitionInternalExternalItem)xP;
        var InternalOrExternal_matcher = this.PrepareAtomValueMatcher(o.InternalOrExternal, ctxt);
        return this.Factory.CreateOraTablePartitionInternalExternalItemMatcher(InternalOrExternal_matcher);
    }
    /// <summary>
    /// Same shape as the method above, but the single child is a compound node, so it goes through
    /// PrepareTypeMatcher rather than the atom helper.
    /// </summary>
    public virtual IMatcher PrepareTablePartitionReadOnlyClauseItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTablePartitionReadOnlyClauseItem)xP;
        var ReadOnlyClause_matcher = this.PrepareTypeMatcher(o.ReadOnlyClause, ctxt);
        return this.Factory.CreateOraTablePartitionReadOnlyClauseItemMatcher(ReadOnlyClause_matcher);
    }
    public virtual IMatcher PrepareTablePartitionSegmentAttributesItemMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTablePartitionSegmentAttributesItem)xP;
        var SegmentAttributesClause_matcher = this.PrepareTypeMatcher(o.SegmentAttributesClause, ctxt);
        return this.Factory.CreateOraTablePartitionSegmentAttributesItemMatcher(SegmentAttributesClause_matcher);
    }
    /// <summary>
    /// The unique specification is a required child, so it is prepared directly with no HasValue
    /// check and no option wrapper.
    /// </summary>
    public virtual IMatcher PrepareOidClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraOidClause)xP;
        var UniqueSpecification_matcher = this.PrepareTypeMatcher(o.UniqueSpecification, ctxt);
        return this.Factory.CreateOraOidClauseMatcher(UniqueSpecification_matcher);
    }
    /// <summary>
    /// Combines one optional child and one list child into a single matcher.
    /// </summary>
    public virtual IMatcher PrepareOidIndexClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraOidIndexClause)xP;
        // The conditional operator evaluates only the chosen branch: when IndexName.HasValue is
        // false, PrepareTypeMatcher is never called and null goes to PrepareOptionTypeMatcher
        // instead. The first argument is true here, as it is everywhere in this file where the
        // inner matcher comes from PrepareTypeMatcher; it is false wherever the inner matcher
        // comes from PrepareAtomValueMatcher.
        var IndexName_matcher = this.PrepareOptionTypeMatcher(true, o.IndexName.HasValue ? this.PrepareTypeMatcher(o.IndexName.Value, ctxt) : null);
        // List fields have no HasValue check; the collection itself is handed to
        // PrepareCompoundSequenceTypeMatcher together with ctxt.
        var PhysicalAttributesItems_matcher = this.PrepareCompoundSequenceTypeMatcher(o.PhysicalAttributesItems, ctxt);
        return this.Factory.CreateOraOidIndexClauseMatcher(IndexName_matcher, PhysicalAttributesItems_matcher);
    }
    /// <summary>
    /// Every one of the eight children of an XMLType table is optional, so each goes through the
    /// same pattern of preparing the inner matcher when present and passing null when absent. A
    /// table node with all eight fields absent still yields a matcher, made of eight option
    /// matchers that each wrap null.
    /// </summary>
    public virtual IMatcher PrepareXmlTypeTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraXmlTypeTable)xP;
        var ObjectProperties_matcher = this.PrepareOptionTypeMatcher(true, o.ObjectProperties.HasValue ? this.PrepareTypeMatcher(o.ObjectProperties.Value, ctxt) : null);
        var XmlTypeWithStorage_matcher = this.PrepareOptionTypeMatcher(true, o.XmlTypeWithStorage.HasValue ? this.PrepareTypeMatcher(o.XmlTypeWithStorage.Value, ctxt) : null);
        var XmlSchemaSpec_matcher = this.PrepareOptionTypeMatcher(true, o.XmlSchemaSpec.HasValue ? this.PrepareTypeMatcher(o.XmlSchemaSpec.Value, ctxt) : null);
        var VirtualColumns_matcher = this.PrepareOptionTypeMatcher(true, o.VirtualColumns.HasValue ? this.PrepareTypeMatcher(o.VirtualColumns.Value, ctxt) : null);
        var CommitRows_matcher = this.PrepareOptionTypeMatcher(true, o.CommitRows.HasValue ? this.PrepareTypeMatcher(o.CommitRows.Value, ctxt) : null);
        var OidClause_matcher = this.PrepareOptionTypeMatcher(true, o.OidClause.HasValue ? this.PrepareTypeMatcher(o.OidClause.Value, ctxt) : null);
        var OidIndexClause_matcher = this.PrepareOptionTypeMatcher(true, o.OidIndexClause.HasValue ? this.PrepareTypeMatcher(o.OidIndexClause.Value, ctxt) : null);
        var PhysicalAndTableProperty_matcher = this.PrepareOptionTypeMatcher(true, o.PhysicalAndTableProperty.HasValue ? this.PrepareTypeMatcher(o.PhysicalAndTableProperty.Value, ctxt) : null);
        // The factory takes the matchers positionally, in the same order as the fields were
        // prepared above. When its parameters share one type, swapping two arguments still
        // compiles but pairs each child matcher with the wrong field.
        return this.Factory.CreateOraXmlTypeTableMatcher(ObjectProperties_matcher, XmlTypeWithStorage_matcher, XmlSchemaSpec_matcher, VirtualColumns_matcher, CommitRows_matcher, OidClause_matcher, OidIndexClause_matcher, PhysicalAndTableProperty_matcher);
    }
    public virtual IMatcher PrepareXmlTypeWithStorageMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraXmlTypeWithStorage)xP;
        var XmlTypeStorage_matcher = this.PrepareTypeMatcher(o.XmlTypeStorage, ctxt);
        return this.Factory.CreateOraXmlTypeWithStorageMatcher(XmlTypeStorage_matcher);
    }
    /// <summary>
    /// The associate or disassociate keyword is an atom, so this event matcher compares one atom
    /// value.
    /// </summary>
    public virtual IMatcher PrepareAssociatesStatisticsTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraAssociatesStatisticsTriggerEvent)xP;
        var AssociateDissassociateKeyword_matcher = this.PrepareAtomValueMatcher(o.AssociateDissassociateKeyword, ctxt);
        return this.Factory.CreateOraAssociatesStatisticsTriggerEventMatcher(AssociateDissassociateKeyword_matcher);
    }
    /// <summary>
    /// A compound trigger has an optional declare section, a list of timing sections and an
    /// optional trailing trigger name. C# evaluates these statements in order, so ctxt reaches the
    /// declare section first, then the timing sections, then the name; moving the lines changes
    /// that order.
    /// </summary>
    public virtual IMatcher PrepareCompoundTriggerMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCompoundTrigger)xP;
        var DeclareSection_matcher = this.PrepareOptionTypeMatcher(true, o.DeclareSection.HasValue ? this.PrepareTypeMatcher(o.DeclareSection.Value, ctxt) : null);
        var TimingSection_matcher = this.PrepareCompoundSequenceTypeMatcher(o.TimingSection, ctxt);
        var TriggerName_matcher = this.PrepareOptionTypeMatcher(true, o.TriggerName.HasValue ? this.PrepareTypeMatcher(o.TriggerName.Value, ctxt) : null);
        return this.Factory.CreateOraCompoundTriggerMatcher(DeclareSection_matcher, TimingSection_matcher, TriggerName_matcher);
    }
    /// <summary>
    /// Prepares the start of a CREATE TRIGGER statement from its Oracle fields plus the name held
    /// on the base node.
    /// </summary>
    public virtual IMatcher PrepareCreateTriggerStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTriggerStart)xP;
        var OrReplace_matcher = this.PrepareOptionTypeMatcher(true, o.OrReplace.HasValue ? this.PrepareTypeMatcher(o.OrReplace.Value, ctxt) : null);
        // Editionable is an optional atom, so the flag passed to PrepareOptionTypeMatcher is
        // false, matching the atom pattern used throughout this file.
        var EditionableKeyword_matcher = this.PrepareOptionTypeMatcher(false, o.EditionableKeyword.HasValue ? this.PrepareAtomValueMatcher(o.EditionableKeyword.Value, ctxt) : null);
        // Name is read through a cast to SqlTriggerStart, so the value comes from the member as
        // declared on that base class rather than from any member of the same name declared on
        // OraCreateTriggerStart.
        var Name_matcher = this.PrepareTypeMatcher(((SqlTriggerStart)o).Name, ctxt);
        return this.Factory.CreateOraCreateTriggerStartMatcher(OrReplace_matcher, EditionableKeyword_matcher, Name_matcher);
    }
    public virtual IMatcher PrepareDatabaseTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraDatabaseTriggerEvent)xP;
        var DatabaseEvent_matcher = this.PrepareAtomValueMatcher(o.DatabaseEvent, ctxt);
        return this.Factory.CreateOraDatabaseTriggerEventMatcher(DatabaseEvent_matcher);
    }
    public virtual IMatcher PrepareDdlTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraDdlTriggerEvent)xP;
        var DdlEvent_matcher = this.PrepareAtomValueMatcher(o.DdlEvent, ctxt);
        return this.Factory.CreateOraDdlTriggerEventMatcher(DdlEvent_matcher);
    }
    /// <summary>
    /// This node has no child fields that take part in matching, so after the cast the factory is
    /// called with no arguments and the matcher only tests for this node kind.
    /// </summary>
    public virtual IMatcher PrepareEachRowTimingOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraEachRowTimingOption)xP;
        return this.Factory.CreateOraEachRowTimingOptionMatcher();
    }
    /// <summary>
    /// Like the method above, no fields are read; the cast still rejects a node of any other class.
    /// </summary>
    public virtual IMatcher PrepareForActionTimeMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraForActionTime)xP;
        return this.Factory.CreateOraForActionTimeMatcher();
    }
    public virtual IMatcher PrepareNestedTableOfClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraNestedTableOfClause)xP;
        var NestedTableColumn_matcher = this.PrepareTypeMatcher(o.NestedTableColumn, ctxt);
        return this.Factory.CreateOraNestedTableOfClauseMatcher(NestedTableColumn_matcher);
    }
    /// <summary>
    /// No fields are read here either; the resulting matcher depends on the node kind alone.
    /// </summary>
    public virtual IMatcher PrepareSetContainerTriggerEventMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraSetContainerTriggerEvent)xP;
        return this.Factory.CreateOraSetContainerTriggerEventMatcher();
    }
    public virtual IMatcher PrepareStatementTimingOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraStatementTimingOption)xP;
        return this.Factory.CreateOraStatementTimingOptionMatcher();
    }
    /// <summary>
    /// A timing point pairs a required action time with a required timing option, both compound
    /// children.
    /// </summary>
    public virtual IMatcher PrepareTimingPointMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTimingPoint)xP;
        var ActionTime_matcher = this.PrepareTypeMatcher(o.ActionTime, ctxt);
        var TimingOption_matcher = this.PrepareTypeMatcher(o.TimingOption, ctxt);
        return this.Factory.CreateOraTimingPointMatcher(ActionTime_matcher, TimingOption_matcher);
    }
    /// <summary>
    /// A timing point section opens and closes with a timing point, and each is prepared on its own
    /// from TimingPoint1 and TimingPoint2. The statements between them are a list, and the
    /// exception part is optional.
    /// </summary>
    public virtual IMatcher PrepareTimingPointSectionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTimingPointSection)xP;
        var TimingPoint1_matcher = this.PrepareTypeMatcher(o.TimingPoint1, ctxt);
        var Statements_matcher = this.PrepareCompoundSequenceTypeMatcher(o.Statements, ctxt);
        // When Exception is absent, null is wrapped, so one matcher covers sections with and
        // without an exception handler.
        var Exception_matcher = this.PrepareOptionTypeMatcher(true, o.Exception.HasValue ? this.PrepareTypeMatcher(o.Exception.Value, ctxt) : null);
        var TimingPoint2_matcher = this.PrepareTypeMatcher(o.TimingPoint2, ctxt);
        return this.Factory.CreateOraTimingPointSectionMatcher(TimingPoint1_matcher, Statements_matcher, Exception_matcher, TimingPoint2_matcher);
    }
    /// <summary>
    /// Combines a referencing option atom with a required AS clause.
    /// </summary>
    public virtual IMatcher PrepareTransitionTableOrVariableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTransitionTableOrVariable)xP;
        var ReferencingOption_matcher = this.PrepareAtomValueMatcher(o.ReferencingOption, ctxt);
        var AsClause_matcher = this.PrepareTypeMatcher(o.AsClause, ctxt);
        return this.Factory.CreateOraTransitionTableOrVariableMatcher(ReferencingOption_matcher, AsClause_matcher);
    }
    /// <summary>
    /// Six children in total: five optional and the triggered statement required. EnableDisable is
    /// the only atom among them, so it alone gets the false flag.
    /// </summary>
    public virtual IMatcher PrepareTriggerActionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTriggerAction)xP;
        var ForEach_matcher = this.PrepareOptionTypeMatcher(true, o.ForEach.HasValue ? this.PrepareTypeMatcher(o.ForEach.Value, ctxt) : null);
        var EditionClause_matcher = this.PrepareOptionTypeMatcher(true, o.EditionClause.HasValue ? this.PrepareTypeMatcher(o.EditionClause.Value, ctxt) : null);
        var OrderingClause_matcher = this.PrepareOptionTypeMatcher(true, o.OrderingClause.HasValue ? this.PrepareTypeMatcher(o.OrderingClause.Value, ctxt) : null);
        var EnableDisable_matcher = this.PrepareOptionTypeMatcher(false, o.EnableDisable.HasValue ? this.PrepareAtomValueMatcher(o.EnableDisable.Value, ctxt) : null);
        var WhenClause_matcher = this.PrepareOptionTypeMatcher(true, o.WhenClause.HasValue ? this.PrepareTypeMatcher(o.WhenClause.Value, ctxt) : null);
        // The triggered statement has no HasValue check and is always prepared.
        var TriggeredStatement_matcher = this.PrepareTypeMatcher(o.TriggeredStatement, ctxt);
        return this.Factory.CreateOraTriggerActionMatcher(ForEach_matcher, EditionClause_matcher, OrderingClause_matcher, EnableDisable_matcher, WhenClause_matcher, TriggeredStatement_matcher);
    }
    /// <summary>
    /// Labels are a list placed before the PL/SQL block, and the block itself is required.
    /// </summary>
    public virtual IMatcher PrepareTriggeredBlockStatementMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTriggeredBlockStatement)xP;
        var Labels_matcher = this.PrepareCompoundSequenceTypeMatcher(o.Labels, ctxt);
        var PlSqlBlock_matcher = this.PrepareTypeMatcher(o.PlSqlBlock, ctxt);
        return this.Factory.CreateOraTriggeredBlockStatementMatcher(Labels_matcher, PlSqlBlock_matcher);
    }
    public virtual IMatcher PrepareTriggerEditionClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTriggerEditionClause)xP;
        var ForwardReverse_matcher = this.PrepareAtomValueMatcher(o.ForwardReverse, ctxt);
        return this.Factory.CreateOraTriggerEditionClauseMatcher(ForwardReverse_matcher);
    }
    /// <summary>
    /// Both the nested table clause and the table or view name are required compound children.
    /// </summary>
    public virtual IMatcher PrepareTriggerOnNestedTableMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTriggerOnNestedTable)xP;
        var NestedTableClause_matcher = this.PrepareTypeMatcher(o.NestedTableClause, ctxt);
        var TableOrViewName_matcher = this.PrepareTypeMatcher(o.TableOrViewName, ctxt);
        return this.Factory.CreateOraTriggerOnNestedTableMatcher(NestedTableClause_matcher, TableOrViewName_matcher);
    }
    /// <summary>
    /// The only child is the optional pluggable atom, so a node without it still produces a matcher
    /// wrapping null.
    /// </summary>
    public virtual IMatcher PrepareTriggerOnPluggableDatabaseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTriggerOnPluggableDatabase)xP;
        var Pluggable_matcher = this.PrepareOptionTypeMatcher(false, o.Pluggable.HasValue ? this.PrepareAtomValueMatcher(o.Pluggable.Value, ctxt) : null);
        return this.Factory.CreateOraTriggerOnPluggableDatabaseMatcher(Pluggable_matcher);
    }
    /// <summary>
    /// Pairs the follows or precedes keyword atom with the list of trigger names.
    /// </summary>
    public virtual IMatcher PrepareTriggerOrderingClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraTriggerOrderingClause)xP;
        var FollowsPrecedes_matcher = this.PrepareAtomValueMatcher(o.FollowsPrecedes, ctxt);
        var TriggerNameList_matcher = this.PrepareTypeMatcher(o.TriggerNameList, ctxt);
        return this.Factory.CreateOraTriggerOrderingClauseMatcher(FollowsPrecedes_matcher, TriggerNameList_matcher);
    }
    /// <summary>
    /// Final, Instantiable and IsAs are optional atoms and get the false flag; OutDefinition and
    /// Body are optional compound nodes and get true. DataType is the only required child.
    /// </summary>
    public virtual IMatcher PrepareConstructorSpecMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraConstructorSpec)xP;
        var Final_matcher = this.PrepareOptionTypeMatcher(false, o.Final.HasValue ? this.PrepareAtomValueMatcher(o.Final.Value, ctxt) : null);
        var Instantiable_matcher = this.PrepareOptionTypeMatcher(false, o.Instantiable.HasValue ? this.PrepareAtomValueMatcher(o.Instantiable.Value, ctxt) : null);
        var DataType_matcher = this.PrepareTypeMatcher(o.DataType, ctxt);
        var OutDefinition_matcher = this.PrepareOptionTypeMatcher(true, o.OutDefinition.HasValue ? this.PrepareTypeMatcher(o.OutDefinition.Value, ctxt) : null);
        var IsAs_matcher = this.PrepareOptionTypeMatcher(false, o.IsAs.HasValue ? this.PrepareAtomValueMatcher(o.IsAs.Value, ctxt) : null);
        var Body_matcher = this.PrepareOptionTypeMatcher(true, o.Body.HasValue ? this.PrepareTypeMatcher(o.Body.Value, ctxt) : null);
        return this.Factory.CreateOraConstructorSpecMatcher(Final_matcher, Instantiable_matcher, DataType_matcher, OutDefinition_matcher, IsAs_matcher, Body_matcher);
    }
    /// <summary>
    /// Every child except the parameter list is optional. SELF, IN, OUT and the comma are atoms
    /// with the false flag, and DataType is a compound with the true flag.
    /// </summary>
    public virtual IMatcher PrepareConstructorSpecOutDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraConstructorSpecOutDefinition)xP;
        var Self_matcher = this.PrepareOptionTypeMatcher(false, o.Self.HasValue ? this.PrepareAtomValueMatcher(o.Self.Value, ctxt) : null);
        var In_matcher = this.PrepareOptionTypeMatcher(false, o.In.HasValue ? this.PrepareAtomValueMatcher(o.In.Value, ctxt) : null);
        var Out_matcher = this.PrepareOptionTypeMatcher(false, o.Out.HasValue ? this.PrepareAtomValueMatcher(o.Out.Value, ctxt) : null);
        var DataType_matcher = this.PrepareOptionTypeMatcher(true, o.DataType.HasValue ? this.PrepareTypeMatcher(o.DataType.Value, ctxt) : null);
        var Comma_matcher = this.PrepareOptionTypeMatcher(false, o.Comma.HasValue ? this.PrepareAtomValueMatcher(o.Comma.Value, ctxt) : null);
        var ParameterList_matcher = this.PrepareTypeMatcher(o.ParameterList, ctxt);
        return this.Factory.CreateOraConstructorSpecOutDefinitionMatcher(Self_matcher, In_matcher, Out_matcher, DataType_matcher, Comma_matcher, ParameterList_matcher);
    }
    /// <summary>
    /// Two list children, the inheritance clauses and the spec items, come before an optional comma
    /// atom and an optional restrict references clause.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeElementSpecMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeElementSpec)xP;
        var InheritanceClauses_matcher = this.PrepareCompoundSequenceTypeMatcher(o.InheritanceClauses, ctxt);
        var SpecItem_matcher = this.PrepareCompoundSequenceTypeMatcher(o.SpecItem, ctxt);
        var Comma_matcher = this.PrepareOptionTypeMatcher(false, o.Comma.HasValue ? this.PrepareAtomValueMatcher(o.Comma.Value, ctxt) : null);
        var RestrictReferences_matcher = this.PrepareOptionTypeMatcher(true, o.RestrictReferences.HasValue ? this.PrepareTypeMatcher(o.RestrictReferences.Value, ctxt) : null);
        return this.Factory.CreateOraCreateTypeElementSpecMatcher(InheritanceClauses_matcher, SpecItem_matcher, Comma_matcher, RestrictReferences_matcher);
    }
    /// <summary>
    /// The NOT keyword is optional and prepared as an atom, while the inheritance keyword that
    /// follows it is required.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeInheritanceClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeInheritanceClause)xP;
        var Not_matcher = this.PrepareOptionTypeMatcher(false, o.Not.HasValue ? this.PrepareAtomValueMatcher(o.Not.Value, ctxt) : null);
        var OverridingOrFinalOrInstantiable_matcher = this.PrepareAtomValueMatcher(o.OverridingOrFinalOrInstantiable, ctxt);
        return this.Factory.CreateOraCreateTypeInheritanceClauseMatcher(Not_matcher, OverridingOrFinalOrInstantiable_matcher);
    }
    /// <summary>
    /// Map or order and member or static are required atoms; the definition is required, and IsAs
    /// and Body are optional.
    /// </summary>
    public virtual IMatcher PrepareMapOrderFunctionSpecMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraMapOrderFunctionSpec)xP;
        var MapOrOrder_matcher = this.PrepareAtomValueMatcher(o.MapOrOrder, ctxt);
        var MemberOrStatic_matcher = this.PrepareAtomValueMatcher(o.MemberOrStatic, ctxt);
        var Definition_matcher = this.PrepareTypeMatcher(o.Definition, ctxt);
        var IsAs_matcher = this.PrepareOptionTypeMatcher(false, o.IsAs.HasValue ? this.PrepareAtomValueMatcher(o.IsAs.Value, ctxt) : null);
        var Body_matcher = this.PrepareOptionTypeMatcher(true, o.Body.HasValue ? this.PrepareTypeMatcher(o.Body.Value, ctxt) : null);
        return this.Factory.CreateOraMapOrderFunctionSpecMatcher(MapOrOrder_matcher, MemberOrStatic_matcher, Definition_matcher, IsAs_matcher, Body_matcher);
    }
    /// <summary>
    /// Like the map or order spec above, without the map or order keyword.
    /// </summary>
    public virtual IMatcher PrepareSubProgramSpecMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraSubProgramSpec)xP;
        var MemberOrStatic_matcher = this.PrepareAtomValueMatcher(o.MemberOrStatic, ctxt);
        var Definition_matcher = this.PrepareTypeMatcher(o.Definition, ctxt);
        var IsAs_matcher = this.PrepareOptionTypeMatcher(false, o.IsAs.HasValue ? this.PrepareAtomValueMatcher(o.IsAs.Value, ctxt) : null);
        var Body_matcher = this.PrepareOptionTypeMatcher(true, o.Body.HasValue ? this.PrepareTypeMatcher(o.Body.Value, ctxt) : null);
        return this.Factory.CreateOraSubProgramSpecMatcher(MemberOrStatic_matcher, Definition_matcher, IsAs_matcher, Body_matcher);
    }
    /// <summary>
    /// DefinitionStart is a two-way choice. The Kind number is passed as an int so the choice
    /// matcher records which branch was taken.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeArrayOrTableDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeArrayOrTableDefinition)xP;
        // Kind selects the branch: with Kind 1 the atom in Value1 is prepared by
        // PrepareAtomValueMatcher; with any other Kind, for example 2, the compound in Value2 is
        // prepared by PrepareTypeMatcher. Only the selected branch runs, so the value of the
        // unselected branch is never read.
        var DefinitionStart_matcher = this.PrepareChoiceTypeMatcher((int)o.DefinitionStart.Kind, o.DefinitionStart.Kind == 1 ? PrepareAtomValueMatcher(o.DefinitionStart.Value1, ctxt) : this.PrepareTypeMatcher(o.DefinitionStart.Value2, ctxt));
        // The parentheses, NOT and NULL are each separate optional atoms, so a matcher built from
        // a node with only some of them present keeps exactly that mix.
        var Lpar_matcher = this.PrepareOptionTypeMatcher(false, o.Lpar.HasValue ? this.PrepareAtomValueMatcher(o.Lpar.Value, ctxt) : null);
        var DefinitionDatatype_matcher = this.PrepareTypeMatcher(o.DefinitionDatatype, ctxt);
        var Not_matcher = this.PrepareOptionTypeMatcher(false, o.Not.HasValue ? this.PrepareAtomValueMatcher(o.Not.Value, ctxt) : null);
        var Null_matcher = this.PrepareOptionTypeMatcher(false, o.Null.HasValue ? this.PrepareAtomValueMatcher(o.Null.Value, ctxt) : null);
        var Rpar_matcher = this.PrepareOptionTypeMatcher(false, o.Rpar.HasValue ? this.PrepareAtomValueMatcher(o.Rpar.Value, ctxt) : null);
        return this.Factory.CreateOraCreateTypeArrayOrTableDefinitionMatcher(DefinitionStart_matcher, Lpar_matcher, DefinitionDatatype_matcher, Not_matcher, Null_matcher, Rpar_matcher);
    }
    /// <summary>
    /// Only FORCE is an atom among these seven optional children; the other six are compound nodes
    /// and use the true flag.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeBodyMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeBody)xP;
        var Force_matcher = this.PrepareOptionTypeMatcher(false, o.Force.HasValue ? this.PrepareAtomValueMatcher(o.Force.Value, ctxt) : null);
        var OidClause_matcher = this.PrepareOptionTypeMatcher(true, o.OidClause.HasValue ? this.PrepareTypeMatcher(o.OidClause.Value, ctxt) : null);
        var SharingClause_matcher = this.PrepareOptionTypeMatcher(true, o.SharingClause.HasValue ? this.PrepareTypeMatcher(o.SharingClause.Value, ctxt) : null);
        var DefaultCollationClause_matcher = this.PrepareOptionTypeMatcher(true, o.DefaultCollationClause.HasValue ? this.PrepareTypeMatcher(o.DefaultCollationClause.Value, ctxt) : null);
        var TypeProperty_matcher = this.PrepareOptionTypeMatcher(true, o.TypeProperty.HasValue ? this.PrepareTypeMatcher(o.TypeProperty.Value, ctxt) : null);
        var TypeDefinition_matcher = this.PrepareOptionTypeMatcher(true, o.TypeDefinition.HasValue ? this.PrepareTypeMatcher(o.TypeDefinition.Value, ctxt) : null);
        var OptionList_matcher = this.PrepareOptionTypeMatcher(true, o.OptionList.HasValue ? this.PrepareTypeMatcher(o.OptionList.Value, ctxt) : null);
        return this.Factory.CreateOraCreateTypeBodyMatcher(Force_matcher, OidClause_matcher, SharingClause_matcher, DefaultCollationClause_matcher, TypeProperty_matcher, TypeDefinition_matcher, OptionList_matcher);
    }
    /// <summary>
    /// Wraps the required definition body in a single child matcher.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeObjectDefinitionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeObjectDefinition)xP;
        var DefinitionBody_matcher = this.PrepareTypeMatcher(o.DefinitionBody, ctxt);
        return this.Factory.CreateOraCreateTypeObjectDefinitionMatcher(DefinitionBody_matcher);
    }
    /// <summary>
    /// The object identifier is stored as an atom and is compared as an atom value.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeOidClauseMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeOidClause)xP;
        var ObjectIdentifier_matcher = this.PrepareAtomValueMatcher(o.ObjectIdentifier, ctxt);
        return this.Factory.CreateOraCreateTypeOidClauseMatcher(ObjectIdentifier_matcher);
    }
    /// <summary>
    /// An optional NOT atom is followed by the required option keyword atom.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeOptionMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeOption)xP;
        var Not_matcher = this.PrepareOptionTypeMatcher(false, o.Not.HasValue ? this.PrepareAtomValueMatcher(o.Not.Value, ctxt) : null);
        var TypeOption_matcher = this.PrepareAtomValueMatcher(o.TypeOption, ctxt);
        return this.Factory.CreateOraCreateTypeOptionMatcher(Not_matcher, TypeOption_matcher);
    }
    /// <summary>
    /// The start options are a list prepared before the required TYPE keyword atom, following the
    /// field order of the node.
    /// </summary>
    public virtual IMatcher PrepareCreateTypeStartMatcher(ICompound xP, IPrepareContext ctxt)
    {
        var o = (OraCreateTypeStart)xP;
        var StartOptions_matcher = this.PrepareCompoundSequenceTypeMatcher(o.StartOptions, ctxt);
        var Type_matcher = this.PrepareAtomValueMatcher(o.Type, ctxt);
        return this.Factory.CreateOraCreateTypeStartMatcher(StartOptions_matcher, Type_matcher);
    }
}
