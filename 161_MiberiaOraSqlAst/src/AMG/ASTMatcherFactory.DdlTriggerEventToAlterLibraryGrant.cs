/*
 * Creates matcher objects for trigger events and timing points, type declarations, view and XML
 * schema clauses, and single grant privileges, with one public virtual method per matcher class.
 * Each method builds a new instance with new, passes its arguments straight through in their
 * declared order, and returns it typed only as IMatcher, so callers never see the concrete class.
 * No fields are read or written, so the methods share no state and may be called in any order. A
 * composite matcher still needs its child matchers built first, because they are its constructor
 * arguments, so matcher trees are assembled bottom-up. Because every method is virtual, a derived
 * factory can override any single method to return a different matcher while callers keep the same
 * entry point.
 */
using Zenletia.Common.Tools.Matching;
using static Miberia.Ora.Sql.Ast.AMG.MatcherProcessor;

namespace Miberia.Ora.Sql.Ast.AMG
{
    /// <summary>
    /// This class should contain factory methods for the different individual
    /// MatcherProcessor.* classes
    /// </summary>
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// The single child matcher is forwarded unchanged, and no null check happens here, so a
        /// null argument reaches the constructor as it is.
        /// </summary>
        public virtual IMatcher CreateOraDdlTriggerEventMatcher(IMatcher DdlEventPropMatcher)
        {
            return new OraDdlTriggerEventMatcher(DdlEventPropMatcher);
        }


        /// <summary>
        /// Takes no arguments, so what the result matches is fixed by its class alone; each call
        /// returns a distinct object, and two results are never reference-equal.
        /// </summary>
        public virtual IMatcher CreateOraEachRowTimingOptionMatcher()
        {
            return new OraEachRowTimingOptionMatcher();
        }


        public virtual IMatcher CreateOraForActionTimeMatcher()
        {
            return new OraForActionTimeMatcher();
        }


        /// <summary>
        /// The column matcher is passed on untouched, and the returned object holds whatever
        /// instance the caller supplied.
        /// </summary>
        public virtual IMatcher CreateOraNestedTableOfClauseMatcher(IMatcher NestedTableColumnPropMatcher)
        {
            return new OraNestedTableOfClauseMatcher(NestedTableColumnPropMatcher);
        }


        public virtual IMatcher CreateOraSetContainerTriggerEventMatcher()
        {
            return new OraSetContainerTriggerEventMatcher();
        }


        public virtual IMatcher CreateOraStatementTimingOptionMatcher()
        {
            return new OraStatementTimingOptionMatcher();
        }


        /// <summary>
        /// Both parameters are IMatcher, so swapping ActionTimePropMatcher and
        /// TimingOptionPropMatcher still compiles; the caller has to keep the action-time matcher
        /// first, because the constructor receives the arguments in this order.
        /// </summary>
        public virtual IMatcher CreateOraTimingPointMatcher(IMatcher ActionTimePropMatcher, IMatcher TimingOptionPropMatcher)
        {
            return new OraTimingPointMatcher(ActionTimePropMatcher, TimingOptionPropMatcher);
        }


        /// <summary>
        /// The four parameters have three different types, so the compiler catches most
        /// misplacements, but TimingPoint1PropMatcher and TimingPoint2PropMatcher are both IMatcher
        /// and can be exchanged without any error.
        /// </summary>
        public virtual IMatcher CreateOraTimingPointSectionMatcher(IMatcher TimingPoint1PropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.ISqlStatement> StatementsPropMatcher, OptionMatcher ExceptionPropMatcher, IMatcher TimingPoint2PropMatcher)
        {
            // The constructor gets the arguments in declaration order (first timing point,
            // statements, exception, second timing point), which mirrors the method signature one
            // to one.
            return new OraTimingPointSectionMatcher(TimingPoint1PropMatcher, StatementsPropMatcher, ExceptionPropMatcher, TimingPoint2PropMatcher);

        }


        /// <summary>
        /// Both arguments are IMatcher, so their relative order is enforced only by convention: the
        /// referencing-option matcher goes first and the as-clause matcher second.
        /// </summary>
        public virtual IMatcher CreateOraTransitionTableOrVariableMatcher(IMatcher ReferencingOptionPropMatcher, IMatcher AsClausePropMatcher)
        {
            return new OraTransitionTableOrVariableMatcher(ReferencingOptionPropMatcher, AsClausePropMatcher);
        }


        /// <summary>
        /// Five consecutive OptionMatcher parameters precede the IMatcher for the triggered
        /// statement, so any two of the first five can be swapped and the code still compiles; keep
        /// the order ForEach, Edition, Ordering, EnableDisable, When.
        /// </summary>
        public virtual IMatcher CreateOraTriggerActionMatcher(OptionMatcher ForEachPropMatcher, OptionMatcher EditionClausePropMatcher, OptionMatcher OrderingClausePropMatcher, OptionMatcher EnableDisablePropMatcher, OptionMatcher WhenClausePropMatcher, IMatcher TriggeredStatementPropMatcher)
        {
            return new OraTriggerActionMatcher(ForEachPropMatcher, EditionClausePropMatcher, OrderingClausePropMatcher, EnableDisablePropMatcher, WhenClausePropMatcher, TriggeredStatementPropMatcher);
        }


        /// <summary>
        /// LabelsPropMatcher must be an ISeqMatcher closed over SqlLabelTagged, while the block
        /// matcher is a plain IMatcher, so the two cannot be confused at compile time.
        /// </summary>
        public virtual IMatcher CreateOraTriggeredBlockStatementMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlLabelTagged> LabelsPropMatcher, IMatcher PlSqlBlockPropMatcher)
        {
            return new OraTriggeredBlockStatementMatcher(LabelsPropMatcher, PlSqlBlockPropMatcher);
        }


        public virtual IMatcher CreateOraTriggerEditionClauseMatcher(IMatcher ForwardReversePropMatcher)
        {
            return new OraTriggerEditionClauseMatcher(ForwardReversePropMatcher);
        }


        /// <summary>
        /// Both arguments are IMatcher; the nested-table clause matcher comes before the table or
        /// view name matcher, matching the constructor's parameter order.
        /// </summary>
        public virtual IMatcher CreateOraTriggerOnNestedTableMatcher(IMatcher NestedTableClausePropMatcher, IMatcher TableOrViewNamePropMatcher)
        {
            return new OraTriggerOnNestedTableMatcher(NestedTableClausePropMatcher, TableOrViewNamePropMatcher);
        }


        public virtual IMatcher CreateOraTriggerOnPluggableDatabaseMatcher(OptionMatcher PluggablePropMatcher)
        {
            return new OraTriggerOnPluggableDatabaseMatcher(PluggablePropMatcher);
        }


        /// <summary>
        /// The FOLLOWS/PRECEDES matcher and the trigger name list matcher share the type IMatcher,
        /// so only their position tells them apart.
        /// </summary>
        public virtual IMatcher CreateOraTriggerOrderingClauseMatcher(IMatcher FollowsPrecedesPropMatcher, IMatcher TriggerNameListPropMatcher)
        {
            return new OraTriggerOrderingClauseMatcher(FollowsPrecedesPropMatcher, TriggerNameListPropMatcher);
        }


        /// <summary>
        /// DataTypePropMatcher is the only parameter that accepts any IMatcher; the other five must
        /// be OptionMatcher instances, and those five can be reordered without a compile error.
        /// </summary>
        public virtual IMatcher CreateOraConstructorSpecMatcher(OptionMatcher FinalPropMatcher, OptionMatcher InstantiablePropMatcher, IMatcher DataTypePropMatcher, OptionMatcher OutDefinitionPropMatcher, OptionMatcher IsAsPropMatcher, OptionMatcher BodyPropMatcher)
        {
            return new OraConstructorSpecMatcher(FinalPropMatcher, InstantiablePropMatcher, DataTypePropMatcher, OutDefinitionPropMatcher, IsAsPropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// SelfPropMatcher through CommaPropMatcher are five OptionMatcher values in a row, and
        /// ParameterListPropMatcher alone is IMatcher, so the parameter list matcher is the only
        /// position the compiler guards.
        /// </summary>
        public virtual IMatcher CreateOraConstructorSpecOutDefinitionMatcher(OptionMatcher SelfPropMatcher, OptionMatcher InPropMatcher, OptionMatcher OutPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher CommaPropMatcher, IMatcher ParameterListPropMatcher)
        {
            return new OraConstructorSpecOutDefinitionMatcher(SelfPropMatcher, InPropMatcher, OutPropMatcher, DataTypePropMatcher, CommaPropMatcher, ParameterListPropMatcher);
        }

        /// <summary>
        /// Two sequence matchers with different element types (inheritance clauses and spec items)
        /// are followed by two OptionMatchers, and each sequence parameter accepts only a matcher
        /// over its own element type.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeElementSpecMatcher(ISeqMatcher<OraCreateTypeInheritanceClause> InheritanceClausesPropMatcher, ISeqMatcher<OraCreateTypeElementSpecItem> SpecItemPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher RestrictReferencesPropMatcher)
        {
            return new OraCreateTypeElementSpecMatcher(InheritanceClausesPropMatcher, SpecItemPropMatcher, CommaPropMatcher, RestrictReferencesPropMatcher);
        }

        public virtual IMatcher CreateOraCreateTypeInheritanceClauseMatcher(OptionMatcher NotPropMatcher, IMatcher OverridingOrFinalOrInstantiablePropMatcher)
        {
            return new OraCreateTypeInheritanceClauseMatcher(NotPropMatcher, OverridingOrFinalOrInstantiablePropMatcher);
        }

        /// <summary>
        /// MapOrOrderPropMatcher, MemberOrStaticPropMatcher and DefinitionPropMatcher are all
        /// IMatcher, and the last two are OptionMatcher, so order within each group depends on the
        /// caller.
        /// </summary>
        public virtual IMatcher CreateOraMapOrderFunctionSpecMatcher(IMatcher MapOrOrderPropMatcher, IMatcher MemberOrStaticPropMatcher, IMatcher DefinitionPropMatcher, OptionMatcher IsAsPropMatcher, OptionMatcher BodyPropMatcher)
        {
            return new OraMapOrderFunctionSpecMatcher(MapOrOrderPropMatcher, MemberOrStaticPropMatcher, DefinitionPropMatcher, IsAsPropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// The signature is the same as CreateOraMapOrderFunctionSpecMatcher without its leading
        /// map-or-order matcher, and the arguments are forwarded in the same relative order.
        /// </summary>
        public virtual IMatcher CreateOraSubProgramSpecMatcher(IMatcher MemberOrStaticPropMatcher, IMatcher DefinitionPropMatcher, OptionMatcher IsAsPropMatcher, OptionMatcher BodyPropMatcher)
        {
            return new OraSubProgramSpecMatcher(MemberOrStaticPropMatcher, DefinitionPropMatcher, IsAsPropMatcher, BodyPropMatcher);
        }

        /// <summary>
        /// The first argument must be a ChoiceMatcher rather than any IMatcher;
        /// DefinitionDatatypePropMatcher is the only plain IMatcher, and the four OptionMatchers
        /// around it are interchangeable as far as the compiler can tell.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeArrayOrTableDefinitionMatcher(ChoiceMatcher DefinitionStartPropMatcher, OptionMatcher LparPropMatcher, IMatcher DefinitionDatatypePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher NullPropMatcher, OptionMatcher RparPropMatcher)
        {
            return new OraCreateTypeArrayOrTableDefinitionMatcher(DefinitionStartPropMatcher, LparPropMatcher, DefinitionDatatypePropMatcher, NotPropMatcher, NullPropMatcher, RparPropMatcher);
        }

        /// <summary>
        /// All seven parameters are OptionMatcher, so the compiler gives no help with ordering; the
        /// sequence Force, OidClause, Sharing, DefaultCollation, TypeProperty, TypeDefinition,
        /// OptionList must match the constructor exactly.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeBodyMatcher(OptionMatcher ForcePropMatcher, OptionMatcher OidClausePropMatcher, OptionMatcher SharingClausePropMatcher, OptionMatcher DefaultCollationClausePropMatcher, OptionMatcher TypePropertyPropMatcher, OptionMatcher TypeDefinitionPropMatcher, OptionMatcher OptionListPropMatcher)
        {
            return new OraCreateTypeBodyMatcher(ForcePropMatcher, OidClausePropMatcher, SharingClausePropMatcher, DefaultCollationClausePropMatcher, TypePropertyPropMatcher, TypeDefinitionPropMatcher, OptionListPropMatcher);
        }

        /// <summary>
        /// The definition body matcher is the only input; the returned matcher wraps whatever
        /// instance is passed, with no copy made in this method.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeObjectDefinitionMatcher(IMatcher DefinitionBodyPropMatcher)
        {
            return new OraCreateTypeObjectDefinitionMatcher(DefinitionBodyPropMatcher);
        }

        public virtual IMatcher CreateOraCreateTypeOidClauseMatcher(IMatcher ObjectIdentifierPropMatcher)
        {
            return new OraCreateTypeOidClauseMatcher(ObjectIdentifierPropMatcher);
        }

        /// <summary>
        /// NotPropMatcher must be an OptionMatcher, and the type-option matcher can be any
        /// IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeOptionMatcher(OptionMatcher NotPropMatcher, IMatcher TypeOptionPropMatcher)
        {
            return new OraCreateTypeOptionMatcher(NotPropMatcher, TypeOptionPropMatcher);
        }

        /// <summary>
        /// The start options are typed as a sequence of Miberia.AnsiSql.AST.SqlStartOption, so
        /// this parameter accepts only matchers built for that element type.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeStartMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlStartOption> StartOptionsPropMatcher, IMatcher TypePropMatcher)
        {
            // The type matcher is forwarded after the start-options sequence matcher, in the same
            // order as the parameters.
            return new OraCreateTypeStartMatcher(StartOptionsPropMatcher, TypePropMatcher);
        }

        /// <summary>
        /// The subtype name matcher and the definition body matcher are both IMatcher, so swapping
        /// them compiles; the name goes first.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeSubtypeDefinitionMatcher(IMatcher SubTypeNamePropMatcher, IMatcher DefinitionBodyPropMatcher)
        {
            return new OraCreateTypeSubtypeDefinitionMatcher(SubTypeNamePropMatcher, DefinitionBodyPropMatcher);
        }

        /// <summary>
        /// VarrayStartPropMatcher is restricted to ChoiceMatcher, while the size limit matcher
        /// accepts any IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeVarrayStartMatcher(ChoiceMatcher VarrayStartPropMatcher, IMatcher SizeLimitPropMatcher)
        {
            return new OraCreateTypeVarrayStartMatcher(VarrayStartPropMatcher, SizeLimitPropMatcher);
        }

        public virtual IMatcher CreateOraCreateTypeVaryingArrayStartMatcher(OptionMatcher VaryingPropMatcher)
        {
            return new OraCreateTypeVaryingArrayStartMatcher(VaryingPropMatcher);
        }

        /// <summary>
        /// The body elements parameter must be a sequence matcher over OraTypeDeclElement, the
        /// element type whose matcher CreateOraTypeDeclElementMatcher produces.
        /// </summary>
        public virtual IMatcher CreateOraTypeDeclBodyMatcher(IMatcher AsIsKeywordPropMatcher, ISeqMatcher<OraTypeDeclElement> BodyElementsPropMatcher)
        {
            return new OraTypeDeclBodyMatcher(AsIsKeywordPropMatcher, BodyElementsPropMatcher);
        }

        /// <summary>
        /// The inheritance clause parameter is a sequence matcher over
        /// OraCreateTypeInheritanceClause, the same element type that
        /// CreateOraCreateTypeElementSpecMatcher uses for its inheritance clauses.
        /// </summary>
        public virtual IMatcher CreateOraTypeDeclElementMatcher(ISeqMatcher<OraCreateTypeInheritanceClause> InheritanceClausePropMatcher, OptionMatcher KeywordPropMatcher, IMatcher ObjectDeclarationPropMatcher)
        {
            return new OraTypeDeclElementMatcher(InheritanceClausePropMatcher, KeywordPropMatcher, ObjectDeclarationPropMatcher);
        }

        /// <summary>
        /// Same parameter shape as CreateOraAllowDisallowNonSchemaMatcher, but it constructs a
        /// different matcher class, so the two are not interchangeable.
        /// </summary>
        public virtual IMatcher CreateOraAllowDisallowAnySchemaMatcher(IMatcher AllowOrDisallowPropMatcher)
        {
            return new OraAllowDisallowAnySchemaMatcher(AllowOrDisallowPropMatcher);
        }
        public virtual IMatcher CreateOraAllowDisallowNonSchemaMatcher(IMatcher AllowOrDisallowPropMatcher)
        {
            return new OraAllowDisallowNonSchemaMatcher(AllowOrDisallowPropMatcher);
        }
        public virtual IMatcher CreateOraBequeathMatcher(IMatcher UserPropMatcher)
        {
            return new OraBequeathMatcher(UserPropMatcher);
        }
        /// <summary>
        /// Only a ChoiceMatcher is accepted; a plain IMatcher will not satisfy this parameter.
        /// </summary>
        public virtual IMatcher CreateOraEditionOptionMatcher(ChoiceMatcher EditionOptionPropMatcher)
        {
            return new OraEditionOptionMatcher(EditionOptionPropMatcher);
        }
        /// <summary>
        /// Each of the three parameters has a different type (IMatcher, ChoiceMatcher,
        /// OptionMatcher), so a misordered call fails to compile.
        /// </summary>
        public virtual IMatcher CreateOraObjectViewClauseMatcher(IMatcher TypeNamePropMatcher, ChoiceMatcher ObjViewClauseOptionsPropMatcher, OptionMatcher ObjViewClauseConstraintOptionsPropMatcher)
        {
            return new OraObjectViewClauseMatcher(TypeNamePropMatcher, ObjViewClauseOptionsPropMatcher, ObjViewClauseConstraintOptionsPropMatcher);
        }
        /// <summary>
        /// The single argument is a sequence matcher over OraConstraintsOptions, which is passed
        /// through unchanged.
        /// </summary>
        public virtual IMatcher CreateOraObjViewClauseConstraintOptionsMatcher(ISeqMatcher<OraConstraintsOptions> ConstraintsSequencePropMatcher)
        {
            return new OraObjViewClauseConstraintOptionsMatcher(ConstraintsSequencePropMatcher);
        }
        public virtual IMatcher CreateOraObjViewClauseUnderMatcher(IMatcher SuperViewNamePropMatcher)
        {
            return new OraObjViewClauseUnderMatcher(SuperViewNamePropMatcher);
        }
        public virtual IMatcher CreateOraObjViewClauseWithObjectMatcher(IMatcher KeywordPropMatcher, ChoiceMatcher OptionsPropMatcher)
        {
            return new OraObjViewClauseWithObjectMatcher(KeywordPropMatcher, OptionsPropMatcher);
        }
        public virtual IMatcher CreateOraStoreAllVarraysMatcher(IMatcher LobsOrTablesPropMatcher)
        {
            return new OraStoreAllVarraysMatcher(LobsOrTablesPropMatcher);
        }
        /// <summary>
        /// The restriction choice comes first and the optional constraint name second, and their
        /// different types keep the order checked.
        /// </summary>
        public virtual IMatcher CreateOraSubQueryRestrictionClauseMatcher(ChoiceMatcher ReadOnlyOrCheckOptionPropMatcher, OptionMatcher ConstraintNamePropMatcher)
        {
            return new OraSubQueryRestrictionClauseMatcher(ReadOnlyOrCheckOptionPropMatcher, ConstraintNamePropMatcher);
        }
        /// <summary>
        /// AttributePropMatcher and ConstraintsPropMatcher are both OptionMatcher and can be
        /// swapped silently; the alias matcher is the only plain IMatcher.
        /// </summary>
        public virtual IMatcher CreateOraViewAliasInlineConstraintMatcher(IMatcher AliasPropMatcher, OptionMatcher AttributePropMatcher, OptionMatcher ConstraintsPropMatcher)
        {
            return new OraViewAliasInlineConstraintMatcher(AliasPropMatcher, AttributePropMatcher, ConstraintsPropMatcher);
        }
        /// <summary>
        /// Takes a sequence matcher over OraViewOutOfLineOrAliasInline, the node type that
        /// CreateOraViewOutOfLineOrAliasInlineMatcher produces a matcher for.
        /// </summary>
        public virtual IMatcher CreateOraViewConstraintSequenceMatcher(ISeqMatcher<OraViewOutOfLineOrAliasInline> ConstraintsPropMatcher)
        {
            return new OraViewConstraintSequenceMatcher(ConstraintsPropMatcher);
        }
        public virtual IMatcher CreateOraViewEditionableMatcher(OptionMatcher EditioningPropMatcher)
        {
            return new OraViewEditionableMatcher(EditioningPropMatcher);
        }
        /// <summary>
        /// The restriction and container-option matchers are both OptionMatcher, so the compiler
        /// does not check their order.
        /// </summary>
        public virtual IMatcher CreateOraViewOptionsMatcher(OptionMatcher RestrictionPropMatcher, OptionMatcher ContainerOptionPropMatcher)
        {
            return new OraViewOptionsMatcher(RestrictionPropMatcher, ContainerOptionPropMatcher);
        }
        public virtual IMatcher CreateOraViewOutOfLineOrAliasInlineMatcher(ChoiceMatcher ConstraintPropMatcher)
        {
            return new OraViewOutOfLineOrAliasInlineMatcher(ConstraintPropMatcher);
        }
        /// <summary>
        /// Four OptionMatcher parameters must arrive in the order Sharing, constraint-or-type,
        /// Collation, Bequeath, because the compiler cannot tell them apart.
        /// </summary>
        public virtual IMatcher CreateOraViewSpecificationMatcher(OptionMatcher SharingPropMatcher, OptionMatcher ViewContraintOrViewTypePropMatcher, OptionMatcher CollationPropMatcher, OptionMatcher BequeathPropMatcher)
        {
            return new OraViewSpecificationMatcher(SharingPropMatcher, ViewContraintOrViewTypePropMatcher, CollationPropMatcher, BequeathPropMatcher);
        }
        public virtual IMatcher CreateOraViewXmlObjectOrConstraintsMatcher(ChoiceMatcher XmlObjectOrConstraintPropMatcher)
        {
            return new OraViewXmlObjectOrConstraintsMatcher(XmlObjectOrConstraintPropMatcher);
        }
        /// <summary>
        /// The schema spec, id and default-or-expression matchers have three distinct types, so
        /// their positions are checked at compile time.
        /// </summary>
        public virtual IMatcher CreateOraViewXmlTypeMatcher(OptionMatcher XMLSchemaSpecPropMatcher, IMatcher IdPropMatcher, ChoiceMatcher DefaultOrExprPropMatcher)
        {
            return new OraViewXmlTypeMatcher(XMLSchemaSpecPropMatcher, IdPropMatcher, DefaultOrExprPropMatcher);
        }
        /// <summary>
        /// Five OptionMatcher parameters in a row leave ordering entirely to the caller; Xdb, Dot,
        /// LocalXMLIndexClause, ParallelClause and XMLIndexParameterClause must stay in this
        /// sequence.
        /// </summary>
        public virtual IMatcher CreateOraXMLIndexClauseMatcher(OptionMatcher XdbPropMatcher, OptionMatcher DotPropMatcher, OptionMatcher LocalXMLIndexClausePropMatcher, OptionMatcher ParallelClausePropMatcher, OptionMatcher XMLIndexParameterClausePropMatcher)
        {
            return new OraXMLIndexClauseMatcher(XdbPropMatcher, DotPropMatcher, LocalXMLIndexClausePropMatcher, ParallelClausePropMatcher, XMLIndexParameterClausePropMatcher);
        }
        public virtual IMatcher CreateOraXmlSchemaMatcher(IMatcher XmlSchemaURLPropMatcher)
        {
            return new OraXmlSchemaMatcher(XmlSchemaURLPropMatcher);
        }
        /// <summary>
        /// All seven parameters are OptionMatcher, from the schema matcher to the id matcher, and
        /// they are forwarded positionally with no checks.
        /// </summary>
        public virtual IMatcher CreateOraXMLSchemaSpecMatcher(OptionMatcher XMLSchemaPropMatcher, OptionMatcher ElementPropMatcher, OptionMatcher ElementItemPropMatcher, OptionMatcher StoreAllPropMatcher, OptionMatcher NonSchemaPropMatcher, OptionMatcher AnySchemaPropMatcher, OptionMatcher IdPropMatcher)
        {
            return new OraXMLSchemaSpecMatcher(XMLSchemaPropMatcher, ElementPropMatcher, ElementItemPropMatcher, StoreAllPropMatcher, NonSchemaPropMatcher, AnySchemaPropMatcher, IdPropMatcher);
        }
        public virtual IMatcher CreateOraXMLSchemaSpecElementItemMatcher(ChoiceMatcher ElementItemPropMatcher)
        {
            return new OraXMLSchemaSpecElementItemMatcher(ElementItemPropMatcher);
        }
        public virtual IMatcher CreateOraXMLSchemaSpecIdMatcher(IMatcher NumberPropMatcher)
        {
            return new OraXMLSchemaSpecIdMatcher(NumberPropMatcher);
        }
        /// <summary>
        /// The URL matcher and the element matcher are both IMatcher; the URL matcher goes first.
        /// </summary>
        public virtual IMatcher CreateOraXmlSchemaURLNumeralElementMatcher(IMatcher XMLSchema_URLPropMatcher, IMatcher ElementPropMatcher)
        {
            return new OraXmlSchemaURLNumeralElementMatcher(XMLSchema_URLPropMatcher, ElementPropMatcher);
        }

        /// <summary>
        /// The grant-privilege factories from here on mostly take no arguments, and each returns a
        /// new matcher whose behaviour depends only on its class.
        /// </summary>
        public virtual IMatcher CreateOraAdministerDatabaseTriggerGrantMatcher()
        {
            return new OraAdministerDatabaseTriggerGrantMatcher();
        }
        public virtual IMatcher CreateOraAdministerKeyManagementGrantMatcher()
        {
            return new OraAdministerKeyManagementGrantMatcher();
        }
        public virtual IMatcher CreateOraAdministerSqlManagementObjectGrantMatcher()
        {
            return new OraAdministerSqlManagementObjectGrantMatcher();
        }
        /// <summary>
        /// This is one of the few grant factories that takes an argument, a single OptionMatcher
        /// forwarded to the constructor.
        /// </summary>
        public virtual IMatcher CreateOraAdministerSqlTuningSetGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new OraAdministerSqlTuningSetGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraAlterAnalyticViewGrantMatcher()
        {
            return new OraAlterAnalyticViewGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAnyIndexGrantMatcher()
        {
            return new OraAlterAnyIndexGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAnyProcedureGrantMatcher()
        {
            return new OraAlterAnyProcedureGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAnyRoleGrantMatcher()
        {
            return new OraAlterAnyRoleGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAnyTableGrantMatcher()
        {
            return new OraAlterAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAnyTriggerGrantMatcher()
        {
            return new OraAlterAnyTriggerGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAnyTypeGrantMatcher()
        {
            return new OraAlterAnyTypeGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterAttributeDimensionGrantMatcher()
        {
            return new OraAlterAttributeDimensionGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterClusterGrantMatcher()
        {
            return new OraAlterClusterGrantMatcher();
        }
        /// <summary>
        /// Like the tuning-set grant factory, this takes exactly one OptionMatcher and passes it
        /// straight to the constructor.
        /// </summary>
        public virtual IMatcher CreateOraAlterCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
        {
            return new OraAlterCubeGrantMatcher(DimensionPropMatcher);
        }
        public virtual IMatcher CreateOraAlterDatabaseGrantMatcher()
        {
            return new OraAlterDatabaseGrantMatcher();
        }
        /// <summary>
        /// The PublicPropMatcher argument is an OptionMatcher and is handed over unchanged; every
        /// call allocates a fresh matcher.
        /// </summary>
        public virtual IMatcher CreateOraAlterDatabaseLinkGrantMatcher(OptionMatcher PublicPropMatcher)
        {
            return new OraAlterDatabaseLinkGrantMatcher(PublicPropMatcher);
        }
        public virtual IMatcher CreateOraAlterDimensionGrantMatcher()
        {
            return new OraAlterDimensionGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterHierarchyGrantMatcher()
        {
            return new OraAlterHierarchyGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterIndexTypeGrantMatcher()
        {
            return new OraAlterIndexTypeGrantMatcher();
        }
        /// <summary>
        /// It follows the same parameterless pattern as the other grant factories, so overriding it
        /// in a derived factory changes only the matcher returned for this grant.
        /// </summary>
        public virtual IMatcher CreateOraAlterLibraryGrantMatcher()
        {
            return new OraAlterLibraryGrantMatcher();
        }
    }
}
