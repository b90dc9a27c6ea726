/*
 * Maps a pair of integers, a language extent and an AST node type number, to a newly built
 * delegate object for that node type, inside the generic SqlDelegateProvider<TContext>.
 * CreateDelegate overrides a member of DelegateProviderBase<TContext> and only serves extent 0.
 * Within that extent, one switch on the node number picks a delegate class, passes the provider
 * itself and the caller's VisitorRequest to its constructor, and returns the new object at once.
 * The method keeps no state of its own, so each successful call yields a distinct object. Any
 * other extent, or a node number that has no case, ends in InvalidOperationException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{

    [DelegateProviderBase.DelegateProviderRoot(0, 992)]
    public abstract partial class SqlDelegateProvider<TContext>
    : DelegateProviderBase<TContext> {

        /// <summary>
        /// Returns the delegate object for one node kind. The result is decided by languageExtent
        /// and astType alone: request is never inspected here, only handed to the chosen
        /// constructor exactly as received, so a null request is forwarded unchanged. The declared
        /// return type IAstDelegate&lt;TContext&gt; means every class constructed below must
        /// convert to that interface for this same TContext, or its case would not compile. No type
        /// arguments are written at any construction, so each class name must pick up TContext from
        /// the enclosing generic scope.
        /// </summary>
        protected override Zenletia.Common.Tools.IAstDelegate<TContext> CreateDelegate(int languageExtent, int astType, VisitorRequest request)
        {
            // Only extent 0 is served. For every other extent, negative ones included, the switch
            // is skipped entirely and control drops to the throw at the end, even when astType is
            // a number that extent 0 knows. For example, (0, 95) yields a CreateTableDelegate,
            // while (1, 95) raises InvalidOperationException. The if has no braces, so its body is
            // the whole switch statement and nothing more.
            if (languageExtent == 0)
                switch (astType)
                {
                    // Each case returns at once, so no branch can run into the next, and at most
                    // one constructor runs per call. Matching goes purely by the constant's value,
                    // so moving a case line up or down changes nothing. Editing a constant,
                    // however, changes which class that node number receives. Duplicate constants
                    // are rejected when the code is compiled, and that is what keeps each number
                    // tied to a single class.
                    case 0:
                        return new AlterRoutineStatementDelegate(this, request);
                    // Node number 1 gives AlterSequenceStatementDelegate. The number a caller
                    // passes must agree with its own numbering of node types, and this switch
                    // cannot detect a mismatch. A caller that passes 1 for a node of some other
                    // kind therefore gets this class back without any error.
                    case 1:
                        return new AlterSequenceStatementDelegate(this, request);
                    case 2:
                        return new AddColumnTableElementDelegate(this, request);
                    case 3:
                        return new AddColumnScopeClauseDelegate(this, request);
                    case 4:
                        return new AlterColumnDataTypeClauseDelegate(this, request);
                    case 5:
                        return new AlterDropColumnDefaultClauseDelegate(this, request);
                    // Cases 6 and 7 build two separate classes whose names differ only in a
                    // trailing digit. The switch treats them as unrelated: swapping their
                    // constants would swap which class each node number receives, and nothing
                    // would complain, because both constructors take the same provider-and-request
                    // pair.
                    case 6:
                        return new AlterIdentityColumnSpecification1Delegate(this, request);
                    case 7:
                        return new AlterIdentityColumnSpecification2Delegate(this, request);
                    case 8:
                        return new AlterTableDropColumnDefaultClauseDelegate(this, request);
                    case 9:
                        return new DropColumnNotNullClauseDelegate(this, request);
                    case 10:
                        return new DropColumnScopeClauseDelegate(this, request);
                    case 11:
                        return new DropGenerationExpressionClauseDelegate(this, request);
                    case 12:
                        return new DropIdentityPropertyClauseDelegate(this, request);
                    // astType 13 returns SetColumnDefaultClauseDelegate, while 15 returns
                    // TableSetColumnDefaultClauseDelegate. The numbers differ by two and the
                    // classes only by a prefix. A caller that is off by a small amount therefore
                    // gets a plausible but different delegate, and no exception reveals the
                    // mistake.
                    case 13:
                        return new SetColumnDefaultClauseDelegate(this, request);
                    case 14:
                        return new SetColumnNotNullClauseDelegate(this, request);
                    case 15:
                        return new TableSetColumnDefaultClauseDelegate(this, request);
                    case 16:
                        return new DropColumnDefinitionDelegate(this, request);
                    case 17:
                        return new DropSystemVersioningClauseDelegate(this, request);
                    case 18:
                        return new DropTableConstraintDefinitionDelegate(this, request);
                    case 19:
                        return new DropTablePeriodDefinitionDelegate(this, request);
                    // Labels 16 through 22 continue the same pattern: a fresh object per call,
                    // built from this provider and the caller's request. Tracing (0, 20): the
                    // extent test passes, the switch finds 20, and a new
                    // AddSystemTimePeriodColumnListDelegate is returned. Nothing is remembered for
                    // the next call.
                    case 20:
                        return new AddSystemTimePeriodColumnListDelegate(this, request);
                    case 21:
                        return new AddSystemVersioningClauseDelegate(this, request);
                    case 22:
                        return new AddTableElementDelegate(this, request);
                    case 23:
                        return new AlterColumnDefinitionDelegate(this, request);
                    case 24:
                        return new AlterRenameDelegate(this, request);
                    case 25:
                        return new AlterTableAttachPartitionDelegate(this, request);
                    case 26:
                        return new AlterTableConstraintDefinitionDelegate(this, request);
                    case 27:
                        return new AlterTableDetachPartitionDelegate(this, request);
                    case 28:
                        return new AlterTableRenameDelegate(this, request);
                    case 29:
                        return new DropTableActionDelegate(this, request);
                    // Label 30 returns OwnerToDelegate. The first constructor argument is this,
                    // the running provider. Because SqlDelegateProvider<TContext> is abstract,
                    // that object is always an instance of some derived type, and it is passed as
                    // such without any cast.
                    case 30:
                        return new OwnerToDelegate(this, request);
                    case 31:
                        return new AddAttributeElementDelegate(this, request);
                    case 32:
                        return new DropAttributeElementDelegate(this, request);
                    case 33:
                        return new AlterTypeStatementDelegate(this, request);
                    case 34:
                        return new AlterIndexDelegate(this, request);
                    case 35:
                        return new AlterSynonymDelegate(this, request);
                    case 36:
                        return new AlterTableStatementDelegate(this, request);
                    // Label 37 closes the first unbroken run of low numbers in the text; the next
                    // label written is 891. The jump has no effect on matching, since 38 is still
                    // found further down. Someone looking for a given number has to search for it
                    // rather than count positions.
                    case 37:
                        return new AlterViewStatementDelegate(this, request);
                    // From here the text moves to labels of 891 and up, which rise steadily (891
                    // to 909, then 910 onward). A few low labels sit among them: 38 comes between
                    // 909 and 910, and 39 and 40 come between 954 and 955. For example, astType
                    // 900 reaches the BernoulliSystemKeywordDelegate branch, and 38 reaches
                    // DatetimeFieldKeywordDelegate.
                    case 891:
                        return new ActionKeywordDelegate(this, request);
                    case 892:
                        return new AlterActionKeywordDelegate(this, request);
                    case 893:
                        return new AlterModifyKeywordDelegate(this, request);
                    case 894:
                        return new AlterRenameElementKeywordDelegate(this, request);
                    case 895:
                        return new AndKeywordDelegate(this, request);
                    case 896:
                        return new AndOrKeywordDelegate(this, request);
                    case 897:
                        return new AsIsKeywordDelegate(this, request);
                    // Label 898 returns AssignOperatorDelegate. Its neighbours at 897 and 899
                    // produce unrelated classes, so adjacency in number says nothing about
                    // similarity here. Each label stands on its own.
                    case 898:
                        return new AssignOperatorDelegate(this, request);
                    case 899:
                        return new BeginStartKeywordDelegate(this, request);
                    case 900:
                        return new BernoulliSystemKeywordDelegate(this, request);
                    case 901:
                        return new CascadeRestrictKeywordDelegate(this, request);
                    case 902:
                        return new CharCharacterKeywordDelegate(this, request);
                    case 903:
                        return new ColumnKeywordDelegate(this, request);
                    case 904:
                        return new ComputationalOperationKeywordDelegate(this, request);
                    case 905:
                        return new ConditionalUnconditionalKeywordDelegate(this, request);
                    case 906:
                        return new ConditionHandlerKeywordDelegate(this, request);
                    case 907:
                        return new ConditionHandlerValueKeywordDelegate(this, request);
                    case 908:
                        return new ContinueRestartKeywordDelegate(this, request);
                    case 909:
                        return new CrossOuterKeywordDelegate(this, request);
                    // Label 38 appears out of numeric order, between 909 and 910. Position does
                    // not matter to the switch, so a call with astType 38 still returns
                    // DatetimeFieldKeywordDelegate. Anyone adding a label should search the whole
                    // switch for the number first, because a clash shows up only as a
                    // duplicate-label error when compiling.
                    case 38:
                        return new DatetimeFieldKeywordDelegate(this, request);
                    case 910:
                        return new DateTimeKeywordDelegate(this, request);
                    case 911:
                        return new DeclareOrExceptionKeywordDelegate(this, request);
                    case 912:
                        return new DeferredImmediateKeywordDelegate(this, request);
                    case 913:
                        return new DeletePreserveKeywordDelegate(this, request);
                    case 914:
                        return new DepthBreadthKeywordDelegate(this, request);
                    case 915:
                        return new EmptyErrorKeywordDelegate(this, request);
                    case 916:
                        return new EnabledDisabledKeywordDelegate(this, request);
                    case 917:
                        return new EnableDisableKeywordDelegate(this, request);
                    case 918:
                        return new ErrorStateOptionsKeywordDelegate(this, request);
                    case 919:
                        return new ExecuteExecKeywordDelegate(this, request);
                    case 920:
                        return new FinalInstantiableKeywordDelegate(this, request);
                    case 921:
                        return new FirstNextKeywordDelegate(this, request);
                    case 922:
                        return new FlowInterruptionActionDelegate(this, request);
                    // Label 922 returns FlowInterruptionActionDelegate, and label 631 further down
                    // returns FlowInterruptionStatementDelegate. The two share a name stem but sit
                    // at separate numbers. The switch does not connect them; the caller's number
                    // alone decides which one is built.
                    case 923:
                        return new FromOrInKeywordDelegate(this, request);
                    case 924:
                        return new FromToKeywordDelegate(this, request);
                    case 925:
                        return new IncludeExcludeKeywordDelegate(this, request);
                    case 926:
                        return new IncludingOrExcludingKeywordDelegate(this, request);
                    case 927:
                        return new InstanceStaticConstructorKeywordDelegate(this, request);
                    case 928:
                        return new KeepOmitKeywordDelegate(this, request);
                    // Label 929 returns the plainly named KeywordDelegate. As everywhere in this
                    // method, the object returned is whatever that class's constructor makes of
                    // the provider and the request; this method adds no setup of its own after
                    // construction.
                    case 929:
                        return new KeywordDelegate(this, request);
                    case 930:
                        return new LanguageNameKeywordDelegate(this, request);
                    case 931:
                        return new LocalGlobalKeywordDelegate(this, request);
                    case 932:
                        return new LongAliasKeywordDelegate(this, request);
                    case 933:
                        return new MinMaxValueKeywordDelegate(this, request);
                    case 934:
                        return new ModifiesOrReadsKeywordDelegate(this, request);
                    case 935:
                        return new NewOldKeywordDelegate(this, request);
                    case 936:
                        return new NoOrContainsKeywordDelegate(this, request);
                    case 937:
                        return new ObjectNameKeywordDelegate(this, request);
                    case 938:
                        return new OctetsCharactersKeywordDelegate(this, request);
                    case 939:
                        return new OnlyOuterKeywordDelegate(this, request);
                    case 940:
                        return new OnOffKeywordDelegate(this, request);
                    case 941:
                        return new OuterJoinTypeKeywordDelegate(this, request);
                    // Three similarly named classes sit at separate numbers:
                    // ParameterStyleDelegate at 942, ParameterStyleClauseDelegate at 674 and
                    // ParameterStyleKeywordDelegate at 675. The number the caller sends is the
                    // only thing that decides which one is built.
                    case 942:
                        return new ParameterStyleDelegate(this, request);
                    case 943:
                        return new PivotUnpivotKeywordDelegate(this, request);
                    case 944:
                        return new RefValueKeywordDelegate(this, request);
                    case 945:
                        return new RelyNorelyKeywordDelegate(this, request);
                    case 946:
                        return new ReturnBehaviorKeywordDelegate(this, request);
                    case 947:
                        return new RollUpCubeKeywordDelegate(this, request);
                    case 948:
                        return new RoutineKeywordDelegate(this, request);
                    case 949:
                        return new RowRowsKeywordDelegate(this, request);
                    case 950:
                        return new RowStatementKeywordDelegate(this, request);
                    case 951:
                        return new StartEndKeywordDelegate(this, request);
                    case 952:
                        return new SystemBusinessTimeKeywordDelegate(this, request);
                    case 953:
                        return new TargetSourceKeywordDelegate(this, request);
                    case 954:
                        return new TempOrTemporaryKeywordDelegate(this, request);
                    // Labels 39 and 40 are the last low numbers tucked into the high run. A call
                    // (0, 40) lands here and returns TimeZoneMinuteDelegate, just as if the case
                    // were written next to 41. The two labels 955 onward then resume the high
                    // sequence.
                    case 39:
                        return new TimeZoneHourDelegate(this, request);
                    case 40:
                        return new TimeZoneMinuteDelegate(this, request);
                    case 955:
                        return new TrueFalseKeywordDelegate(this, request);
                    case 956:
                        return new TypeOrDomainKeywordDelegate(this, request);
                    case 957:
                        return new UpdateDeleteKeywordDelegate(this, request);
                    case 958:
                        return new UserSystemKeywordDelegate(this, request);
                    // Label 959 is the last of the consecutive high labels. After it, the text
                    // returns to 41 and climbs through the low numbers. The remaining high labels,
                    // 960 to 991, are inserted one at a time among them; for example, 960 comes
                    // right after 162 and 991 right after 856.
                    case 959:
                        return new WorkTransactionKeywordDelegate(this, request);
                    // Label 41 resumes the low sequence, which from here rises in the written
                    // order up to 890 at the end of the switch. Tracing (0, 41): the extent test
                    // passes, matching lands here, and a new AsIsCommentDelegate is returned to
                    // the caller.
                    case 41:
                        return new AsIsCommentDelegate(this, request);
                    case 42:
                        return new CommentClauseDelegate(this, request);
                    case 43:
                        return new CommentOnDelegate(this, request);
                    case 44:
                        return new CommentOnMaterializedViewDelegate(this, request);
                    case 45:
                        return new CommentOnRoutineArgTypeDelegate(this, request);
                    case 46:
                        return new AndNoChainDelegate(this, request);
                    // Label 47 returns CommitDelegate. Two calls with (0, 47) return two distinct
                    // CommitDelegate objects that share the same provider reference. Equality
                    // between them, if any, is defined by that class and not by this switch.
                    case 47:
                        return new CommitDelegate(this, request);
                    case 48:
                        return new CallDelegate(this, request);
                    case 49:
                        return new ReturnStatementDelegate(this, request);
                    case 50:
                        return new AscOrDescIndexColumnItemDelegate(this, request);
                    case 51:
                        return new CreateIndexDelegate(this, request);
                    case 52:
                        return new IndexElementDelegate(this, request);
                    case 53:
                        return new IndexOptionDelegate(this, request);
                    case 54:
                        return new TableIndexDefinitionDelegate(this, request);
                    // Labels 55 through 80 give a long block of sequence-related classes, in
                    // numeric order. A call (0, 57) returns MaxValueSequenceDelegate, while (0,
                    // 70) returns SequenceGeneratorMaxValueDelegate. These are two distinct
                    // classes whose names both mention a maximum value, so the exact number
                    // matters.
                    case 55:
                        return new CacheDelegate(this, request);
                    case 56:
                        return new CycleDelegate(this, request);
                    case 57:
                        return new MaxValueSequenceDelegate(this, request);
                    case 58:
                        return new MinValueSequenceDelegate(this, request);
                    case 59:
                        return new NoCacheDelegate(this, request);
                    // Label 59 returns NoCacheDelegate and 60 returns NoCacheNoSpacesDelegate. The
                    // same split shows up for max value (62/63) and min value (64/65). Each member
                    // of a pair is a separate class with its own number, and the switch never
                    // substitutes one for the other.
                    case 60:
                        return new NoCacheNoSpacesDelegate(this, request);
                    case 61:
                        return new NoCycleNoSpacesDelegate(this, request);
                    case 62:
                        return new NoMaxValueDelegate(this, request);
                    case 63:
                        return new NoMaxValueNoSpacesDelegate(this, request);
                    case 64:
                        return new NoMinValueDelegate(this, request);
                    case 65:
                        return new NoMinValueNoSpacesDelegate(this, request);
                    case 66:
                        return new NoOrderNoSpacesDelegate(this, request);
                    case 67:
                        return new OrderDelegate(this, request);
                    case 68:
                        return new SequenceGeneratorIncrementDelegate(this, request);
                    case 69:
                        return new SequenceGeneratorIncrementByOptionDelegate(this, request);
                    case 70:
                        return new SequenceGeneratorMaxValueDelegate(this, request);
                    case 71:
                        return new SequenceGeneratorMinValueDelegate(this, request);
                    case 72:
                        return new AlwaysOrDefaultDelegate(this, request);
                    case 73:
                        return new CommonSequenceGeneratorOptionsDelegate(this, request);
                    case 74:
                        return new GeneratedAsIdentityDelegate(this, request);
                    case 75:
                        return new GeneratedAsRowDelegate(this, request);
                    case 76:
                        return new GeneratedClauseDelegate(this, request);
                    case 77:
                        return new SequenceGeneratorRenameOptionDelegate(this, request);
                    case 78:
                        return new SequenceGeneratorSetSchemaOptionDelegate(this, request);
                    case 79:
                        return new SequenceGeneratorStartValueDelegate(this, request);
                    case 80:
                        return new SequenceGeneratorStartWithOptionDelegate(this, request);
                    // Labels 81 to 88 cover classes named for column constraints. Tracing (0, 86):
                    // the extent check passes, the case is found, and a new
                    // NullColumnConstraintDelegate is returned. Label 517, much further down,
                    // builds a different class, NullPredicateDelegate.
                    case 81:
                        return new CheckColumnConstraintDelegate(this, request);
                    case 82:
                        return new ColumnConstraintDelegate(this, request);
                    case 83:
                        return new ConstraintNameDefinitionDelegate(this, request);
                    case 84:
                        return new DefaultColumnConstraintDelegate(this, request);
                    case 85:
                        return new IdentityColumnOptionDelegate(this, request);
                    case 86:
                        return new NullColumnConstraintDelegate(this, request);
                    case 87:
                        return new ReferencesColumnConstraintDelegate(this, request);
                    case 88:
                        return new UniqueColumnConstraintDelegate(this, request);
                    case 89:
                        return new CreateExternalTableDelegate(this, request);
                    case 90:
                        return new CreateExternalTableStartDelegate(this, request);
                    case 91:
                        return new AsSubqueryClauseDelegate(this, request);
                    case 92:
                        return new ClusterDelegate(this, request);
                    case 93:
                        return new ClusterByDelegate(this, request);
                    case 94:
                        return new ColumnDefinitionDelegate(this, request);
                    // Label 95 is the usual worked example for this method: with extent 0 it
                    // returns CreateTableDelegate, and with any other extent the same number
                    // throws. Neighbouring labels 96 and 97 give CreateTableOnCommitDelegate and
                    // CreateTableStartDelegate, each a separate class.
                    case 95:
                        return new CreateTableDelegate(this, request);
                    case 96:
                        return new CreateTableOnCommitDelegate(this, request);
                    case 97:
                        return new CreateTableStartDelegate(this, request);
                    case 98:
                        return new DeclareTableStartDelegate(this, request);
                    case 99:
                        return new IncludeColumnsDelegate(this, request);
                    case 100:
                        return new LikeClauseColumnDefaultOptionDelegate(this, request);
                    case 101:
                        return new LikeClauseGenerationOptionDelegate(this, request);
                    case 102:
                        return new LikeClauseIdentityOptionDelegate(this, request);
                    case 103:
                        return new PartitionByDelegate(this, request);
                    case 104:
                        return new SecondaryIndexDelegate(this, request);
                    case 105:
                        return new TableElementListDelegate(this, request);
                    case 106:
                        return new TableLikeClauseDelegate(this, request);
                    case 107:
                        return new TablePeriodDefinitionDelegate(this, request);
                    case 108:
                        return new TemporaryScopeDelegate(this, request);
                    case 109:
                        return new WithSystemVersioningDelegate(this, request);
                    // Labels 110 to 119 build classes whose names begin with CreateType. The
                    // numbers are consecutive, but the switch gives them no grouping beyond that:
                    // each label independently selects its own class.
                    case 110:
                        return new CreateTypeDelegate(this, request);
                    case 111:
                        return new CreateTypeBodyDelegate(this, request);
                    case 112:
                        return new CreateTypeDefinitionDelegate(this, request);
                    case 113:
                        return new CreateTypeElementDelegate(this, request);
                    case 114:
                        return new CreateTypeElementListDelegate(this, request);
                    case 115:
                        return new CreateTypeOptionDelegate(this, request);
                    case 116:
                        return new CreateTypeOptionListDelegate(this, request);
                    case 117:
                        return new CreateTypePredefinedDefinitionDelegate(this, request);
                    case 118:
                        return new CreateTypeStartDelegate(this, request);
                    case 119:
                        return new CreateTypeSubtypeClauseDelegate(this, request);
                    case 120:
                        return new ViewQueryExpressionDelegate(this, request);
                    // Labels 121 to 133 produce cursor-named classes. Note the paired opposites:
                    // 122/123 give WithHoldDelegate/WithoutHoldDelegate, 126/127 give
                    // WithReturnDelegate/WithoutReturnDelegate, and 129 to 131 give three
                    // sensitivity variants. Each is its own class with its own number.
                    case 121:
                        return new CursorDeclareDelegate(this, request);
                    case 122:
                        return new WithHoldDelegate(this, request);
                    case 123:
                        return new WithoutHoldDelegate(this, request);
                    case 124:
                        return new CursorMoveStatementDelegate(this, request);
                    case 125:
                        return new CursorPropertiesDelegate(this, request);
                    case 126:
                        return new WithReturnDelegate(this, request);
                    case 127:
                        return new WithoutReturnDelegate(this, request);
                    case 128:
                        return new CursorScrollabilityDelegate(this, request);
                    case 129:
                        return new SensitiveCursorDelegate(this, request);
                    case 130:
                        return new InsensitiveCursorDelegate(this, request);
                    case 131:
                        return new AsensitiveCursorDelegate(this, request);
                    case 132:
                        return new CursorSetQueryOrNameDelegate(this, request);
                    case 133:
                        return new OpenStatementDelegate(this, request);
                    case 134:
                        return new ActionKeywordValueDelegate(this, request);
                    case 135:
                        return new ActionPrivilegesDelegate(this, request);
                    case 136:
                        return new ActionSelectMethodListDelegate(this, request);
                    case 137:
                        return new AdminOptionForDelegate(this, request);
                    case 138:
                        return new AllPrivilegesDelegate(this, request);
                    case 139:
                        return new AllSchemaPrivilegesDelegate(this, request);
                    case 140:
                        return new CharacterSetPrivilegesDelegate(this, request);
                    case 141:
                        return new DataTypeListDelegate(this, request);
                    case 142:
                        return new GrantedByDefaultOptionDelegate(this, request);
                    case 143:
                        return new GrantedByGrantorDelegate(this, request);
                    case 144:
                        return new GrantOptionForDelegate(this, request);
                    // Label 145 returns GrantStatementDelegate and 153 returns
                    // RevokeStatementDelegate. Labels 329 to 369 further down build a separate
                    // family of classes whose names end in GrantDelegate. Those are distinct
                    // numbers and classes; the caller decides which one is wanted.
                    case 145:
                        return new GrantStatementDelegate(this, request);
                    case 146:
                        return new ObjectNameDelegate(this, request);
                    case 147:
                        return new ObjectPrivilegeDelegate(this, request);
                    case 148:
                        return new PrivilegedObjectDelegate(this, request);
                    case 149:
                        return new PrivilegedObjectNamesDelegate(this, request);
                    case 150:
                        return new PrivilegesDelegate(this, request);
                    case 151:
                        return new PublicRoleDelegate(this, request);
                    case 152:
                        return new RevokeOperationOptionDelegate(this, request);
                    case 153:
                        return new RevokeStatementDelegate(this, request);
                    case 154:
                        return new RoleNameDelegate(this, request);
                    case 155:
                        return new RolePrivilegesDelegate(this, request);
                    case 156:
                        return new RoutineDesignatorDelegate(this, request);
                    case 157:
                        return new RoutinePrivilegesDelegate(this, request);
                    case 158:
                        return new RoutineTypeDelegate(this, request);
                    case 159:
                        return new TablePrivilegesDelegate(this, request);
                    case 160:
                        return new WithGrantOptionDelegate(this, request);
                    case 161:
                        return new WithHierarchyOptionDelegate(this, request);
                    // Label 162 returns DateTimeValueFunctionDelegate, and the very next case is
                    // the high label 960 for DateTimeValueFunctionKeywordDelegate. This is the
                    // first point where a high label appears among the resumed low run. Matching
                    // is unaffected: (0, 960) and (0, 162) each reach their own line directly.
                    case 162:
                        return new DateTimeValueFunctionDelegate(this, request);
                    case 960:
                        return new DateTimeValueFunctionKeywordDelegate(this, request);
                    case 163:
                        return new DateTimeValueOptionDelegate(this, request);
                    // Labels 164 to 171 are a consecutive run. A call (0, 169) yields
                    // DeclareStatementDelegate, while (0, 171) yields
                    // LocalVariableDeclareDelegate. The provider and request are passed in the
                    // same order here as in every other case.
                    case 164:
                        return new AssignDefaultDelegate(this, request);
                    case 165:
                        return new AssignEqualDelegate(this, request);
                    case 166:
                        return new DeclarationItemCommaListDelegate(this, request);
                    case 167:
                        return new DeclarationItemListDelegate(this, request);
                    case 168:
                        return new DeclarationItemWithSemiColonDelegate(this, request);
                    case 169:
                        return new DeclareStatementDelegate(this, request);
                    case 170:
                        return new LocalVariableAssignExpressionDelegate(this, request);
                    case 171:
                        return new LocalVariableDeclareDelegate(this, request);
                    case 172:
                        return new AdvancedFunctionValueOptionDelegate(this, request);
                    case 173:
                        return new DefaultAdvancedFunctionDelegate(this, request);
                    case 174:
                        return new DefaultClauseDelegate(this, request);
                    // High label 961 sits between 174 and 175. Its neighbours, the DefaultOption
                    // classes, share a name stem but are matched independently, so (0, 961)
                    // returns DefaultOptionAdvancedFunctionKeywordDelegate regardless of where the
                    // line is placed.
                    case 961:
                        return new DefaultOptionAdvancedFunctionKeywordDelegate(this, request);
                    case 175:
                        return new DefaultOptionDateTimeValueFunctionDelegate(this, request);
                    case 176:
                        return new DefaultOptionExpressionDelegate(this, request);
                    // Labels 177 to 192 build classes for create-style and routine-related names.
                    // For example, (0, 181) returns CreateProcedureDelegate and (0, 182) returns
                    // CreateProcedureStartDelegate. A node needing the start variant must be sent
                    // 182 exactly.
                    case 177:
                        return new CreateFunctionDelegate(this, request);
                    case 178:
                        return new CreateFunctionStartDelegate(this, request);
                    case 179:
                        return new CreateMaterializedViewDelegate(this, request);
                    case 180:
                        return new CreateMethodDelegate(this, request);
                    case 181:
                        return new CreateProcedureDelegate(this, request);
                    case 182:
                        return new CreateProcedureStartDelegate(this, request);
                    case 183:
                        return new CreateViewDelegate(this, request);
                    case 184:
                        return new CreateViewStartDelegate(this, request);
                    case 185:
                        return new DispatchClauseDelegate(this, request);
                    case 186:
                        return new MaterializedOptionDelegate(this, request);
                    case 187:
                        return new ParameterListDelegate(this, request);
                    case 188:
                        return new RightClauseDelegate(this, request);
                    case 189:
                        return new SecurityClauseDelegate(this, request);
                    case 190:
                        return new SecurityInvokerDelegate(this, request);
                    case 191:
                        return new SecurityDefinerDelegate(this, request);
                    case 192:
                        return new SequenceGeneratorDefinitionDelegate(this, request);
                    case 193:
                        return new DummyDdlStartDelegate(this, request);
                    // Label 193 returns DummyDdlStartDelegate. It is matched and constructed like
                    // every other case, with nothing special about the arguments.
                    case 194:
                        return new DeleteStatementDelegate(this, request);
                    case 195:
                        return new ConditionInformationDelegate(this, request);
                    case 196:
                        return new ConditionNameDelegate(this, request);
                    case 197:
                        return new ConditionSqlStateDelegate(this, request);
                    // High label 962 appears between 197 and 198. Calls with (0, 962) return
                    // DiagnosticsExceptionKeywordDelegate, and calls with 198 return
                    // GetDiagnosticsExceptionDelegate, a differently named class placed right
                    // beside it.
                    case 962:
                        return new DiagnosticsExceptionKeywordDelegate(this, request);
                    case 198:
                        return new GetDiagnosticsExceptionDelegate(this, request);
                    case 199:
                        return new GetDiagnosticsStatementDelegate(this, request);
                    case 200:
                        return new InformationItemDelegate(this, request);
                    // Labels 201 and 202 return ResignalDelegate and SignalDelegate as separate
                    // classes. Label 203, SignalConditionInformationItemDelegate, and 204,
                    // SignalSetDelegate, follow in order. A wrong number among these four gives a
                    // sibling class without any error.
                    case 201:
                        return new ResignalDelegate(this, request);
                    case 202:
                        return new SignalDelegate(this, request);
                    case 203:
                        return new SignalConditionInformationItemDelegate(this, request);
                    case 204:
                        return new SignalSetDelegate(this, request);
                    case 205:
                        return new DeallocatePreparedDelegate(this, request);
                    case 206:
                        return new PrepareStatementDelegate(this, request);
                    case 207:
                        return new DynamicSqlBlockExprDelegate(this, request);
                    case 208:
                        return new DynamicSqlVarRefDelegate(this, request);
                    case 209:
                        return new DynamicSqlVarRefExprDelegate(this, request);
                    case 210:
                        return new DynamicSqlVarRefFactorDelegate(this, request);
                    case 211:
                        return new DynamicSqlVarRefNameDelegate(this, request);
                    case 212:
                        return new DynamicSqlVarRefTypeDelegate(this, request);
                    case 213:
                        return new ExecuteDelegate(this, request);
                    case 214:
                        return new ExecuteBodyArgumentListDelegate(this, request);
                    case 215:
                        return new ExecuteBodyDescriptorDelegate(this, request);
                    case 216:
                        return new ExecuteBodyExprDelegate(this, request);
                    case 217:
                        return new ExecuteBodyIntoDelegate(this, request);
                    case 218:
                        return new ExecuteBodyNameDelegate(this, request);
                    case 219:
                        return new ExecuteBodyUsingDelegate(this, request);
                    case 220:
                        return new ExecuteImmediateDelegate(this, request);
                    case 221:
                        return new ExecuteStartDelegate(this, request);
                    case 222:
                        return new ExplicitRowValueConstructorListDelegate(this, request);
                    case 223:
                        return new RowValueConstructorElementDelegate(this, request);
                    // Labels 224 to 272 form a long run of expression-named classes. Tracing (0,
                    // 228): it passes the extent check, misses every label before 228, and returns
                    // a new CaseExprDelegate. The neighbours 227 and 229 build CaseElseDelegate
                    // and CaseWhenDelegate.
                    case 224:
                        return new ArrayExpressionDelegate(this, request);
                    case 225:
                        return new AsExpressionColumnOptionDelegate(this, request);
                    case 226:
                        return new AsLiteralDelegate(this, request);
                    case 227:
                        return new CaseElseDelegate(this, request);
                    case 228:
                        return new CaseExprDelegate(this, request);
                    case 229:
                        return new CaseWhenDelegate(this, request);
                    case 230:
                        return new CastSpecificationDelegate(this, request);
                    case 231:
                        return new CharacterSubstringFunctionExprDelegate(this, request);
                    case 232:
                        return new DimsExprDelegate(this, request);
                    case 233:
                        return new DollarExpressionDelegate(this, request);
                    case 234:
                        return new ExplicitCastDelegate(this, request);
                    case 235:
                        return new ExplicitLiteralCastDelegate(this, request);
                    case 236:
                        return new ExprAliasDelegate(this, request);
                    case 237:
                        return new ExprAsLiteralDelegate(this, request);
                    case 238:
                        return new ExprByQueryDelegate(this, request);
                    case 239:
                        return new ExprCollateDelegate(this, request);
                    case 240:
                        return new ExprOuterJoinDelegate(this, request);
                    case 241:
                        return new ExprSDelegate(this, request);
                    case 242:
                        return new GeneralSetFunctionDelegate(this, request);
                    case 243:
                        return new GeneralSetFunctionAnsiDelegate(this, request);
                    case 244:
                        return new InterpolationExprDelegate(this, request);
                    case 245:
                        return new IntervalExprDelegate(this, request);
                    case 246:
                        return new IsTrueFalsePredicateDelegate(this, request);
                    case 247:
                        return new MemberAccessExprDelegate(this, request);
                    case 248:
                        return new MultiSetExpressionDelegate(this, request);
                    case 249:
                        return new NameReplacementExprDelegate(this, request);
                    case 250:
                        return new NewExprDelegate(this, request);
                    case 251:
                        return new NextValueExprDelegate(this, request);
                    case 252:
                        return new NLiteralExprDelegate(this, request);
                    case 253:
                        return new OnOffExprDelegate(this, request);
                    case 254:
                        return new ExprOutDelegate(this, request);
                    case 255:
                        return new OverExpressionDelegate(this, request);
                    case 256:
                        return new OverlayFunctionDelegate(this, request);
                    case 257:
                        return new OverlayUsingExpressionDelegate(this, request);
                    case 258:
                        return new ParenthesizedExprDelegate(this, request);
                    case 259:
                        return new PositionExpressionDelegate(this, request);
                    case 260:
                        return new QualifiedNameExprDelegate(this, request);
                    case 261:
                        return new RowValueExpressionLiteralDelegate(this, request);
                    // High label 963 is placed between 261 and 262 and builds
                    // SimpleExpressionDelegate. Since it is the only case with that value,
                    // inserting it anywhere in the switch would give the same result.
                    case 963:
                        return new SimpleExpressionDelegate(this, request);
                    case 262:
                        return new SingleNameExprDelegate(this, request);
                    case 263:
                        return new TreatExprDelegate(this, request);
                    case 264:
                        return new TrimFunctionDelegate(this, request);
                    case 265:
                        return new TrimOperandsDelegate(this, request);
                    case 266:
                        return new TrimOperandsSpecDelegate(this, request);
                    // Labels 267, 268 and 269 build three separate trim-specification classes, for
                    // leading, trailing and both. They sit right after the trim operand classes at
                    // 265 and 266 and right before the unnest function at 270.
                    case 267:
                        return new LeadingTrimSpecificationDelegate(this, request);
                    case 268:
                        return new TrailingTrimSpecificationDelegate(this, request);
                    case 269:
                        return new BothTrimSpecificationDelegate(this, request);
                    case 270:
                        return new UnnestFunctionDelegate(this, request);
                    case 271:
                        return new UsingExpressionDelegate(this, request);
                    case 272:
                        return new ValueExpressionIntervalDelegate(this, request);
                    // Labels 273 to 282 are fetch-named classes. For example, (0, 278) returns
                    // FetchNextDelegate and (0, 279) returns FetchPriorDelegate. Label 628, much
                    // later, returns FetchFirstClauseDelegate, a different class from
                    // FetchFirstDelegate at 275.
                    case 273:
                        return new CursorFetchOrientationDelegate(this, request);
                    case 274:
                        return new FetchAllDelegate(this, request);
                    case 275:
                        return new FetchFirstDelegate(this, request);
                    case 276:
                        return new FetchLastDelegate(this, request);
                    case 277:
                        return new FetchNameDelegate(this, request);
                    case 278:
                        return new FetchNextDelegate(this, request);
                    case 279:
                        return new FetchPriorDelegate(this, request);
                    case 280:
                        return new FetchReferenceDelegate(this, request);
                    case 281:
                        return new FetchStatementDelegate(this, request);
                    case 282:
                        return new FetchStatementIntoDelegate(this, request);
                    case 964:
                        return new AsymmetricSymmetricKeywordDelegate(this, request);
                    case 283:
                        return new ForKeywordPeriodAsDelegate(this, request);
                    case 284:
                        return new ForKeywordPeriodBetweenDelegate(this, request);
                    case 285:
                        return new ForKeywordPeriodFromDelegate(this, request);
                    case 286:
                        return new FromClauseDelegate(this, request);
                    // Label 286 returns FromClauseDelegate and starts a block, running to 313, of
                    // classes named for table references and joins. Each is constructed with the
                    // same two arguments and nothing else.
                    case 287:
                        return new CollectionDerivedTableFactorDelegate(this, request);
                    case 288:
                        return new CrossJoinDelegate(this, request);
                    case 289:
                        return new CrossOuterApplyClauseDelegate(this, request);
                    case 290:
                        return new DataChangeDeltaTableDelegate(this, request);
                    case 291:
                        return new DataChangeFactorDelegate(this, request);
                    case 292:
                        return new DataDeleteStatementDelegate(this, request);
                    case 293:
                        return new DataInsertStatementDelegate(this, request);
                    case 294:
                        return new DataMergeStatementDelegate(this, request);
                    case 295:
                        return new DataUpdateStatementDelegate(this, request);
                    case 296:
                        return new DerivedTableFactorDelegate(this, request);
                    case 297:
                        return new FromValuesDelegate(this, request);
                    case 298:
                        return new InnerDelegate(this, request);
                    case 299:
                        return new JoinColumnReferenceListDelegate(this, request);
                    case 300:
                        return new JoinedTableDelegate(this, request);
                    case 301:
                        return new JoinTypeOuterDelegate(this, request);
                    case 302:
                        return new LateralTableFactorDelegate(this, request);
                    case 303:
                        return new NamedColumnsJoinDelegate(this, request);
                    case 304:
                        return new NaturalQualifiedJoinDelegate(this, request);
                    case 305:
                        return new OnConditionDelegate(this, request);
                    case 306:
                        return new OnlyOuterSpecDelegate(this, request);
                    case 307:
                        return new OnlyOuterSpecFactorDelegate(this, request);
                    case 308:
                        return new ParenthesizedJoinedTableDelegate(this, request);
                    case 309:
                        return new PartitionedJoinTableDelegate(this, request);
                    // High label 965 sits between 309 and 310. A call (0, 965) returns
                    // ResultOptionDelegate, whereas 705 returns ResultOffsetClauseDelegate, an
                    // unrelated class despite the shared prefix.
                    case 965:
                        return new ResultOptionDelegate(this, request);
                    case 310:
                        return new TableFunctionFactorDelegate(this, request);
                    case 311:
                        return new TableOrQueryFactorDelegate(this, request);
                    case 312:
                        return new TableOrQueryFactorExpressionDelegate(this, request);
                    case 313:
                        return new XmlTableFactorDelegate(this, request);
                    case 314:
                        return new AsNamePostArgumentDelegate(this, request);
                    case 315:
                        return new ForExprPostArgumentDelegate(this, request);
                    case 316:
                        return new FromExprPostArgumentDelegate(this, request);
                    case 317:
                        return new CompositeArgumentDelegate(this, request);
                    case 318:
                        return new CompositeFunctionDelegate(this, request);
                    case 319:
                        return new FunctionExprDelegate(this, request);
                    case 320:
                        return new XmlQueryDelegate(this, request);
                    case 321:
                        return new XmlColumnForOrdinalityDelegate(this, request);
                    case 322:
                        return new XmlColumnsDelegate(this, request);
                    case 323:
                        return new XmlPassingClauseDelegate(this, request);
                    case 324:
                        return new XmlPassingClauseExprDelegate(this, request);
                    case 325:
                        return new XmlRegularColumnDefinitionDelegate(this, request);
                    case 326:
                        return new XmlRegularColumnDefinitionDefaultDelegate(this, request);
                    case 327:
                        return new XmlRegularColumnsDefinitionPathDelegate(this, request);
                    case 328:
                        return new XmlTableFunctionDelegate(this, request);
                    // Labels 329 to 369 build the classes whose names end in GrantDelegate. For
                    // example, (0, 338) returns CreateTableGrantDelegate, while 95 returns
                    // CreateTableDelegate, so the grant forms and the statement forms never share
                    // a number.
                    case 329:
                        return new AlterExternalProcedureGrantDelegate(this, request);
                    case 330:
                        return new AlterFunctionGrantDelegate(this, request);
                    case 331:
                        return new AlterProcedureGrantDelegate(this, request);
                    case 332:
                        return new CreateAuthorizationGrantDelegate(this, request);
                    case 333:
                        return new CreateExternalProcedureGrantDelegate(this, request);
                    case 334:
                        return new CreateFunctionGrantDelegate(this, request);
                    case 335:
                        return new CreateProcedureGrantDelegate(this, request);
                    case 336:
                        return new CreateProfileGrantDelegate(this, request);
                    case 337:
                        return new CreateRoleGrantDelegate(this, request);
                    case 338:
                        return new CreateTableGrantDelegate(this, request);
                    case 339:
                        return new CreateTriggerGrantDelegate(this, request);
                    case 340:
                        return new CreateUserGrantDelegate(this, request);
                    case 341:
                        return new CreateViewGrantDelegate(this, request);
                    case 342:
                        return new DeleteGrantDelegate(this, request);
                    case 343:
                        return new DropAuthorizationGrantDelegate(this, request);
                    case 344:
                        return new DropFunctionGrantDelegate(this, request);
                    case 345:
                        return new DropGrantDelegate(this, request);
                    case 346:
                        return new DropProcedureGrantDelegate(this, request);
                    case 347:
                        return new DropProfileGrantDelegate(this, request);
                    case 348:
                        return new DropRoleGrantDelegate(this, request);
                    case 349:
                        return new DropTableGrantDelegate(this, request);
                    case 350:
                        return new DropTriggerGrantDelegate(this, request);
                    case 351:
                        return new DropUserGrantDelegate(this, request);
                    case 352:
                        return new DropViewGrantDelegate(this, request);
                    case 353:
                        return new ExecuteFunctionGrantDelegate(this, request);
                    case 354:
                        return new ExecuteGrantDelegate(this, request);
                    case 355:
                        return new ExecuteProcedureGrantDelegate(this, request);
                    case 356:
                        return new GrantedNamesDelegate(this, request);
                    case 357:
                        return new GrantedPrivilegeDelegate(this, request);
                    case 358:
                        return new GrantGrantDelegate(this, request);
                    case 359:
                        return new IndexGrantDelegate(this, request);
                    case 360:
                        return new InsertGrantDelegate(this, request);
                    case 361:
                        return new TruncateGrantDelegate(this, request);
                    case 362:
                        return new ProcedureGrantDelegate(this, request);
                    case 363:
                        return new ReferencesGrantDelegate(this, request);
                    case 364:
                        return new SelectGrantDelegate(this, request);
                    case 365:
                        return new TableGrantDelegate(this, request);
                    case 366:
                        return new TriggerGrantDelegate(this, request);
                    case 367:
                        return new UpdateGrantDelegate(this, request);
                    case 368:
                        return new UserGrantDelegate(this, request);
                    case 369:
                        return new ViewGrantDelegate(this, request);
                    case 370:
                        return new EmptyGroupingSetDelegate(this, request);
                    case 371:
                        return new GroupingExprDelegate(this, request);
                    case 372:
                        return new GroupingSetsDelegate(this, request);
                    case 373:
                        return new ConnectByDelegate(this, request);
                    case 374:
                        return new HierarchicalQueryClauseDelegate(this, request);
                    case 375:
                        return new StartWithDelegate(this, request);
                    // Labels 376 to 381 build the conditional-branch classes. 378 returns
                    // ElseIfDelegate, 379 ElseIfStartDefinitionDelegate and 380
                    // ElsIfStartDefinitionDelegate, which differ in spelling and are separate
                    // classes. Sending 380 when 379 was meant yields the other spelling's class.
                    case 376:
                        return new BaseIfDelegate(this, request);
                    case 377:
                        return new ElseDelegate(this, request);
                    case 378:
                        return new ElseIfDelegate(this, request);
                    case 379:
                        return new ElseIfStartDefinitionDelegate(this, request);
                    case 380:
                        return new ElsIfStartDefinitionDelegate(this, request);
                    case 381:
                        return new IfStatementDelegate(this, request);
                    case 382:
                        return new InsertColumnListDelegate(this, request);
                    case 383:
                        return new InsertIntoBodyDelegate(this, request);
                    case 384:
                        return new InsertionTargetNameDelegate(this, request);
                    case 385:
                        return new InsertStartKeywordDelegate(this, request);
                    case 386:
                        return new InsertStatementDelegate(this, request);
                    case 387:
                        return new InsertValuesConstructorDelegate(this, request);
                    case 388:
                        return new InsertValuesDefaultValuesDelegate(this, request);
                    case 389:
                        return new InsertValuesSubQueryDelegate(this, request);
                    // Labels 390 to 412 produce JSON-named classes, ending with
                    // NullBehaviorDelegate at 412. Label 400 returns EmptyBehaviorDelegate, while
                    // 399 and 401 return the array and object variants, so exact numbers decide
                    // which empty-behaviour class is made.
                    case 390:
                        return new JsonColumnWrapperBehaviorDelegate(this, request);
                    case 391:
                        return new JsonQuotesBehaviorDelegate(this, request);
                    case 392:
                        return new JsonTableFormattedColumnDefinitionDelegate(this, request);
                    case 393:
                        return new JsonTableNestedColumnsDelegate(this, request);
                    case 394:
                        return new JsonTableOrdinalityColumnDefinitionDelegate(this, request);
                    case 395:
                        return new JsonTableRegularColumnDefinitionDelegate(this, request);
                    case 396:
                        return new WithConditionalUnconditionalArrayDelegate(this, request);
                    case 397:
                        return new WithoutArrayDelegate(this, request);
                    case 398:
                        return new DefaultExprBehaviorDelegate(this, request);
                    case 399:
                        return new EmptyArrayBehaviorDelegate(this, request);
                    case 400:
                        return new EmptyBehaviorDelegate(this, request);
                    case 401:
                        return new EmptyObjectBehaviorDelegate(this, request);
                    case 402:
                        return new ErrorBehaviorDelegate(this, request);
                    case 403:
                        return new JsonAPICommonSyntaxDelegate(this, request);
                    case 404:
                        return new JsonArgumentDelegate(this, request);
                    case 405:
                        return new JsonInputClauseDelegate(this, request);
                    case 406:
                        return new JsonPassingClauseDelegate(this, request);
                    case 407:
                        return new JsonTableDelegate(this, request);
                    case 408:
                        return new JsonTableBehaviorDelegate(this, request);
                    case 409:
                        return new JsonTableColumnsClauseDelegate(this, request);
                    case 410:
                        return new JsonTableColumnsValueDelegate(this, request);
                    case 411:
                        return new JsonValueExpressionDelegate(this, request);
                    case 412:
                        return new NullBehaviorDelegate(this, request);
                    case 413:
                        return new EndLabeledStatDelegate(this, request);
                    case 414:
                        return new LabeledStatDelegate(this, request);
                    case 415:
                        return new BaseLabelDelegate(this, request);
                    case 416:
                        return new LabelNameColonDelegate(this, request);
                    case 417:
                        return new LabelTaggedDelegate(this, request);
                    // Labels 418 to 421 build the listagg classes. Label 421,
                    // WithOrWithoutCountDelegate, is a different class from
                    // WithOrWithoutDataDelegate at 761 and WithOrWithoutKeywordDelegate at 987.
                    case 418:
                        return new ListaggFunctionDelegate(this, request);
                    case 419:
                        return new ListaggOverflowClauseDelegate(this, request);
                    case 420:
                        return new ListaggOverflowTruncateDelegate(this, request);
                    case 421:
                        return new WithOrWithoutCountDelegate(this, request);
                    case 422:
                        return new DateLiteralDelegate(this, request);
                    case 423:
                        return new IntervalLiteralDelegate(this, request);
                    case 424:
                        return new LiteralExprDelegate(this, request);
                    // Label 425 returns PlusOperatorDelegate, and 481, further on, returns
                    // PlusDelegate. Likewise 426 gives MinusOperatorDelegate, 478 gives
                    // MinusDelegate and 556 gives MinusSetDelegate. Each is a separate class
                    // reached only through its own number.
                    case 425:
                        return new PlusOperatorDelegate(this, request);
                    case 426:
                        return new MinusOperatorDelegate(this, request);
                    case 427:
                        return new SignedNumericLiteralDelegate(this, request);
                    case 428:
                        return new TimeLiteralDelegate(this, request);
                    case 429:
                        return new TimestampLiteralDelegate(this, request);
                    case 430:
                        return new UnicodeCharacterStringLiteralDelegate(this, request);
                    // Labels 431 to 444 build drop-related classes. Tracing (0, 440): the extent
                    // check passes, the switch finds 440, and a new DropTableStatementDelegate is
                    // returned. Labels 433 and 444 give the cascade and restrict drop-behaviour
                    // classes.
                    case 431:
                        return new ForceDropTableOptionDelegate(this, request);
                    case 432:
                        return new PurgeDropTableOptionDelegate(this, request);
                    case 433:
                        return new CascadeDropBehaviorDelegate(this, request);
                    case 434:
                        return new DropFunctionDelegate(this, request);
                    case 435:
                        return new DropIndexDelegate(this, request);
                    case 436:
                        return new DropMaterializedViewDelegate(this, request);
                    case 437:
                        return new DropProcedureDelegate(this, request);
                    case 438:
                        return new DropProcedureStartDelegate(this, request);
                    case 439:
                        return new DropSequenceStatementDelegate(this, request);
                    case 440:
                        return new DropTableStatementDelegate(this, request);
                    case 441:
                        return new DropTriggerDelegate(this, request);
                    case 442:
                        return new DropViewStatementDelegate(this, request);
                    case 443:
                        return new IndexOnObjectDelegate(this, request);
                    case 444:
                        return new RestrictDropBehaviorDelegate(this, request);
                    // Labels 445 to 448 give one class per isolation level, and 455 returns
                    // TransactionModeIsolationLevelDelegate, which is a separate class. Labels 452
                    // and 453 give the read-only and read-write access classes.
                    case 445:
                        return new IsolationLevelReadCommittedDelegate(this, request);
                    case 446:
                        return new IsolationLevelReadUncommittedDelegate(this, request);
                    case 447:
                        return new IsolationLevelRepeatableReadDelegate(this, request);
                    case 448:
                        return new IsolationLevelSerializableDelegate(this, request);
                    case 449:
                        return new SessionTransactionCharacteristicsDelegate(this, request);
                    case 450:
                        return new SetSessionDelegate(this, request);
                    case 451:
                        return new SetSessionCharacteristicsDelegate(this, request);
                    case 452:
                        return new TransactionModeAccessReadOnlyDelegate(this, request);
                    case 453:
                        return new TransactionModeAccessReadWriteDelegate(this, request);
                    case 454:
                        return new TransactionModeDiagnosticsSizeDelegate(this, request);
                    case 455:
                        return new TransactionModeIsolationLevelDelegate(this, request);
                    // Labels 456 to 467 cover merge-named classes plus OutputClauseDelegate at
                    // 467. For example, (0, 461) returns MergeStatementDelegate. The other merge
                    // numbers each build only their own part class.
                    case 456:
                        return new ByTargetSourceDelegate(this, request);
                    case 457:
                        return new MergeDeleteSpecificationDelegate(this, request);
                    case 458:
                        return new MergeInsertDefaultValuesBodyDelegate(this, request);
                    case 459:
                        return new MergeInsertSpecificationDelegate(this, request);
                    case 460:
                        return new MergeInsertValuesBodyDelegate(this, request);
                    case 461:
                        return new MergeStatementDelegate(this, request);
                    case 462:
                        return new MergeTargetNameDelegate(this, request);
                    case 463:
                        return new MergeTargetQueryDelegate(this, request);
                    case 464:
                        return new MergeUpdateSpecificationDelegate(this, request);
                    case 465:
                        return new MergeUsingTableReferenceDelegate(this, request);
                    case 466:
                        return new MergeWhenMatchedClauseDelegate(this, request);
                    case 467:
                        return new OutputClauseDelegate(this, request);
                    case 468:
                        return new DotNameDelegate(this, request);
                    // High labels 966 and 967 are written back to back between 468 and 469 and
                    // build IdentDelegate and IdentMultipleLinesDelegate. Two separate classes
                    // mean a caller must choose the number that matches the form it needs.
                    case 966:
                        return new IdentDelegate(this, request);
                    case 967:
                        return new IdentMultipleLinesDelegate(this, request);
                    case 469:
                        return new NameReplacementDelegate(this, request);
                    case 470:
                        return new ReferencedNameDelegate(this, request);
                    case 471:
                        return new SimpleNameDelegate(this, request);
                    // Labels 472 to 495 build binary-operator-named classes. For example, (0, 486)
                    // returns EqlDelegate and (0, 495) returns NotEqDelegate. Labels 489 to 492
                    // are the Legacy-prefixed variants, each a separate class from its non-legacy
                    // counterpart.
                    case 472:
                        return new ConcatenationDelegate(this, request);
                    case 473:
                        return new DeferenceDelegate(this, request);
                    case 474:
                        return new DivDelegate(this, request);
                    case 475:
                        return new LogicalAndDelegate(this, request);
                    case 476:
                        return new LogicalOrDelegate(this, request);
                    case 477:
                        return new LShiftDelegate(this, request);
                    case 478:
                        return new MinusDelegate(this, request);
                    case 479:
                        return new ModDelegate(this, request);
                    case 480:
                        return new MultDelegate(this, request);
                    case 481:
                        return new PlusDelegate(this, request);
                    case 482:
                        return new RShiftDelegate(this, request);
                    case 483:
                        return new AndDelegate(this, request);
                    case 484:
                        return new OrDelegate(this, request);
                    case 485:
                        return new DifferentDelegate(this, request);
                    case 486:
                        return new EqlDelegate(this, request);
                    case 487:
                        return new GtDelegate(this, request);
                    case 488:
                        return new GtEqDelegate(this, request);
                    case 489:
                        return new LegacyDifferentDelegate(this, request);
                    case 490:
                        return new LegacyGtEqDelegate(this, request);
                    case 491:
                        return new LegacyLtEqDelegate(this, request);
                    case 492:
                        return new LegacyNotEqDelegate(this, request);
                    case 493:
                        return new LtDelegate(this, request);
                    case 494:
                        return new LtEqDelegate(this, request);
                    case 495:
                        return new NotEqDelegate(this, request);
                    // High labels 968 and 969 follow 495 and return QuantifierAliasDelegate and
                    // OperatorDelegate. Label 970 further on returns AllOrDistinctAliasDelegate.
                    // None of these three is grouped with any other case; each matches only its
                    // own number.
                    case 968:
                        return new QuantifierAliasDelegate(this, request);
                    case 969:
                        return new OperatorDelegate(this, request);
                    // Labels 496 to 501 build unary-named classes. 498 gives NegateDelegate and
                    // 500 gives PositiveDelegate. Label 497, ExistsDelegate, differs from
                    // ExistsPredicateDelegate at 506.
                    case 496:
                        return new BitwiseNotDelegate(this, request);
                    case 497:
                        return new ExistsDelegate(this, request);
                    case 498:
                        return new NegateDelegate(this, request);
                    case 499:
                        return new NotDelegate(this, request);
                    case 500:
                        return new PositiveDelegate(this, request);
                    case 501:
                        return new PriorDelegate(this, request);
                    case 970:
                        return new AllOrDistinctAliasDelegate(this, request);
                    case 502:
                        return new BetweenPredicateDelegate(this, request);
                    case 503:
                        return new BetweenPredicatePart2Delegate(this, request);
                    case 504:
                        return new DistinctExpressionDelegate(this, request);
                    case 505:
                        return new EscapeSpecifierDelegate(this, request);
                    case 506:
                        return new ExistsPredicateDelegate(this, request);
                    case 507:
                        return new ILikeExpressionDelegate(this, request);
                    case 508:
                        return new InPredicateDelegate(this, request);
                    case 509:
                        return new LikeExpressionDelegate(this, request);
                    case 510:
                        return new LikeRegexExpressionDelegate(this, request);
                    // High label 971, MatchAliasDelegate, sits between 510 and 511. Label 511
                    // gives MatchExpressionDelegate, and 794 much later gives
                    // MatchMatchTypeDelegate: three distinct classes, three distinct numbers.
                    case 971:
                        return new MatchAliasDelegate(this, request);
                    case 511:
                        return new MatchExpressionDelegate(this, request);
                    case 512:
                        return new MemberExpressionDelegate(this, request);
                    case 513:
                        return new MultisetExceptDelegate(this, request);
                    case 514:
                        return new MultisetIntersectDelegate(this, request);
                    case 515:
                        return new MultisetUnionDelegate(this, request);
                    // High label 972 returns NormalFormDelegate, placed right before 516,
                    // NormalizedExpressionDelegate. Tracing (0, 972): the extent test passes, and
                    // the switch matches this line even though 972 is far above its neighbours'
                    // values.
                    case 972:
                        return new NormalFormDelegate(this, request);
                    case 516:
                        return new NormalizedExpressionDelegate(this, request);
                    case 517:
                        return new NullPredicateDelegate(this, request);
                    case 518:
                        return new NullPredicateIsNotNullDelegate(this, request);
                    case 519:
                        return new OverlapsExpressionDelegate(this, request);
                    case 520:
                        return new PeriodContainsExpressionDelegate(this, request);
                    case 521:
                        return new PeriodEqualsExpressionDelegate(this, request);
                    case 522:
                        return new PeriodImPrecedesExpressionDelegate(this, request);
                    case 523:
                        return new PeriodImSucceedsExpressionDelegate(this, request);
                    case 524:
                        return new PeriodPrecedesExpressionDelegate(this, request);
                    case 525:
                        return new PeriodSucceedsExpressionDelegate(this, request);
                    case 526:
                        return new RegexFlagDelegate(this, request);
                    case 527:
                        return new RlikeDelegate(this, request);
                    case 528:
                        return new SetExpressionDelegate(this, request);
                    case 529:
                        return new SimilarExpressionDelegate(this, request);
                    case 530:
                        return new SubmultisetExpressionDelegate(this, request);
                    case 531:
                        return new TypeExpressionDelegate(this, request);
                    case 532:
                        return new TypeListDelegate(this, request);
                    case 533:
                        return new TypeListItemDelegate(this, request);
                    case 534:
                        return new UniquePredicateDelegate(this, request);
                    // Labels 535 to 542 build handler- and exception-named classes. Label 535,
                    // ConditionHandlerValueDelegate, differs from
                    // ConditionHandlerValueKeywordDelegate at 907. The number selects which one is
                    // constructed.
                    case 535:
                        return new ConditionHandlerValueDelegate(this, request);
                    case 536:
                        return new ContinueOrExitWithHandlerDelegate(this, request);
                    case 537:
                        return new ErrorStateConditionDelegate(this, request);
                    case 538:
                        return new ExceptionHandlerDelegate(this, request);
                    case 539:
                        return new ExceptionHandlerSectionDelegate(this, request);
                    case 540:
                        return new ExceptionNotFoundDelegate(this, request);
                    case 541:
                        return new ExceptionOrSequenceDelegate(this, request);
                    case 542:
                        return new OrExceptionDelegate(this, request);
                    case 543:
                        return new ScalarSubqueryUnionScalarSubqueryDelegate(this, request);
                    case 544:
                        return new RaiseDelegate(this, request);
                    case 545:
                        return new AbsoluteReferenceDelegate(this, request);
                    case 546:
                        return new RelativeReferenceDelegate(this, request);
                    case 547:
                        return new RowValueConstructorPredicandBooleanPredicandDelegate(this, request);
                    case 548:
                        return new RowValueConstructorPredicandExplicitRowValueConstructorDelegate(this, request);
                    case 549:
                        return new RowValueConstructorPredicandValueExpressionDelegate(this, request);
                    case 550:
                        return new RowValuePredicandNameDelegate(this, request);
                    case 551:
                        return new RowValueExpressionSpecialCaseDelegate(this, request);
                    case 552:
                        return new RowValuePredicandSpecialCaseDelegate(this, request);
                    case 553:
                        return new RowValueSpecialCaseDelegate(this, request);
                    // Labels 554 to 557 give the set-operation classes Except, Intersect, MinusSet
                    // and Union. Labels 513 to 515 give the separate multiset versions, so the two
                    // groups never overlap in number or class.
                    case 554:
                        return new ExceptDelegate(this, request);
                    case 555:
                        return new IntersectDelegate(this, request);
                    case 556:
                        return new MinusSetDelegate(this, request);
                    case 557:
                        return new UnionDelegate(this, request);
                    case 558:
                        return new LimitClauseDelegate(this, request);
                    case 559:
                        return new NestedQueryDelegate(this, request);
                    case 560:
                        return new OffsetWithinLimitClauseDelegate(this, request);
                    case 561:
                        return new OrderByDelegate(this, request);
                    case 562:
                        return new OrderDirectionDelegate(this, request);
                    case 563:
                        return new QualifyDelegate(this, request);
                    // Label 564 returns SelectDelegate. The surrounding labels 558 to 570 build
                    // limit, order, qualify, body, expression, quantifier, subquery and where
                    // classes, each reached by its own number with the same constructor arguments.
                    case 564:
                        return new SelectDelegate(this, request);
                    case 565:
                        return new SelectBodyDelegate(this, request);
                    case 566:
                        return new SelectExprDelegate(this, request);
                    case 567:
                        return new SetQuantifierAllDelegate(this, request);
                    case 568:
                        return new SetQuantifierDistinctDelegate(this, request);
                    case 569:
                        return new SubQueryDelegate(this, request);
                    case 570:
                        return new WhereClauseDelegate(this, request);
                    case 571:
                        return new AllFieldsReferenceDelegate(this, request);
                    case 572:
                        return new AlterRoleDelegate(this, request);
                    case 573:
                        return new AlterSequenceGeneratorRestartOptionDelegate(this, request);
                    case 574:
                        return new ArgumentDelegate(this, request);
                    case 575:
                        return new ArgumentListDelegate(this, request);
                    case 576:
                        return new ArrayAccessDelegate(this, request);
                    case 577:
                        return new ArrayAggDelegate(this, request);
                    case 578:
                        return new AsAllFieldColumnNameListDelegate(this, request);
                    case 579:
                        return new AscDescDirectionDelegate(this, request);
                    case 580:
                        return new AsClauseDelegate(this, request);
                    case 581:
                        return new AsCorrelationNameDelegate(this, request);
                    case 582:
                        return new AsteriskedIdentifierDelegate(this, request);
                    case 583:
                        return new AsteriskedIdentifierChainDelegate(this, request);
                    case 584:
                        return new BeginTransactionDelegate(this, request);
                    case 585:
                        return new ByDefaultDelegate(this, request);
                    // High label 973 sits between 585 and 586 and returns ByQueryKeywordDelegate.
                    // Label 238, far earlier, returns ExprByQueryDelegate, and 768 returns
                    // ByExprDelegate; none of these is derived from another here.
                    case 973:
                        return new ByQueryKeywordDelegate(this, request);
                    case 586:
                        return new CastOperandDelegate(this, request);
                    case 587:
                        return new CastTargetDomainNameDelegate(this, request);
                    case 588:
                        return new CastTargetExprDelegate(this, request);
                    case 589:
                        return new CastTargetTypeDelegate(this, request);
                    case 590:
                        return new CharacterSetDelegate(this, request);
                    case 591:
                        return new CheckBodyDelegate(this, request);
                    case 592:
                        return new CloseStatementDelegate(this, request);
                    case 593:
                        return new CloseStatementNameDelegate(this, request);
                    case 594:
                        return new CollateDelegate(this, request);
                    case 595:
                        return new ColumnNameDataTypeDelegate(this, request);
                    case 596:
                        return new ColumnNameListDelegate(this, request);
                    // High label 974 returns CommaDelegate, between 596 and 597. Punctuation-named
                    // classes recur among the high labels: DotDelegate at 977, DoubleDotDelegate
                    // at 978, PunctuatorDelegate at 982 and SemiColonDelegate at 984.
                    case 974:
                        return new CommaDelegate(this, request);
                    case 597:
                        return new CommonTableExpressionDelegate(this, request);
                    // Label 598 returns CompilationUnitDelegate. It is built exactly like every
                    // other case, with the provider and the request, and the switch gives this
                    // node number no special treatment.
                    case 598:
                        return new CompilationUnitDelegate(this, request);
                    case 599:
                        return new ConnectDelegate(this, request);
                    case 600:
                        return new ConnectToAliasDelegate(this, request);
                    case 601:
                        return new ConnectToServerDelegate(this, request);
                    case 602:
                        return new ConnectToUserDelegate(this, request);
                    case 603:
                        return new ContainsOrNoSQLDelegate(this, request);
                    case 604:
                        return new CreateDatabaseDelegate(this, request);
                    case 605:
                        return new CreateRoleDelegate(this, request);
                    case 606:
                        return new CreateSchemaDelegate(this, request);
                    case 607:
                        return new CurrentOfDelegate(this, request);
                    case 608:
                        return new CycleClauseDelegate(this, request);
                    case 609:
                        return new DataTypeAttributeDelegate(this, request);
                    case 610:
                        return new DefaultKeywordExprDelegate(this, request);
                    case 611:
                        return new DeferrableDelegate(this, request);
                    case 612:
                        return new DeleteCommitActionDelegate(this, request);
                    case 613:
                        return new DescribeDelegate(this, request);
                    case 614:
                        return new DescriptorDelegate(this, request);
                    // High label 975, DescriptorKeywordDelegate, follows 614, DescriptorDelegate.
                    // Label 976, DirectionKeywordDelegate, follows 616. These high labels are
                    // written beside similarly named low ones but are matched solely by value.
                    case 975:
                        return new DescriptorKeywordDelegate(this, request);
                    case 615:
                        return new DeterministicCharacteristicDelegate(this, request);
                    case 616:
                        return new DirectInvocationDelegate(this, request);
                    case 976:
                        return new DirectionKeywordDelegate(this, request);
                    case 617:
                        return new DisconnectDelegate(this, request);
                    case 618:
                        return new DisconnectObjectDelegate(this, request);
                    // High labels 977 and 978 sit between 618 and 619 and give DotDelegate and
                    // DoubleDotDelegate. Separately, 468 returns DotNameDelegate, a different
                    // class.
                    case 977:
                        return new DotDelegate(this, request);
                    case 978:
                        return new DoubleDotDelegate(this, request);
                    case 619:
                        return new DynamicParameterSpecificationDelegate(this, request);
                    case 620:
                        return new DynamicResultSetRoutineCharacteristicDelegate(this, request);
                    case 621:
                        return new EmptyArrayDelegate(this, request);
                    case 622:
                        return new EmptyMultisetDelegate(this, request);
                    case 623:
                        return new EmptySpecificationDelegate(this, request);
                    case 624:
                        return new EmptyStatDelegate(this, request);
                    case 625:
                        return new EndTransactionDelegate(this, request);
                    case 626:
                        return new ExplainDelegate(this, request);
                    case 627:
                        return new ExtendedStatementNameDelegate(this, request);
                    case 628:
                        return new FetchFirstClauseDelegate(this, request);
                    case 629:
                        return new FetchFirstQuantityDelegate(this, request);
                    case 630:
                        return new FilterClauseDelegate(this, request);
                    case 631:
                        return new FlowInterruptionStatementDelegate(this, request);
                    case 632:
                        return new ForUpdateDelegate(this, request);
                    case 633:
                        return new GotoDelegate(this, request);
                    case 634:
                        return new GroupByDelegate(this, request);
                    case 635:
                        return new GroupByWithStrategyDelegate(this, request);
                    case 636:
                        return new HavingClauseDelegate(this, request);
                    case 637:
                        return new HostParameterNameDelegate(this, request);
                    case 638:
                        return new IdentifierPeriodAsteriskDelegate(this, request);
                    case 639:
                        return new IdentityColumnRestartOptionDelegate(this, request);
                    case 640:
                        return new IfNotExistsDelegate(this, request);
                    case 641:
                        return new ImplicitlyTypedValueSpecificationDelegate(this, request);
                    case 642:
                        return new IncludeExcludeNullsDelegate(this, request);
                    case 643:
                        return new IntervalFractionalPrecisionDelegate(this, request);
                    case 644:
                        return new IntervalQualifierDelegate(this, request);
                    case 645:
                        return new IntoDelegate(this, request);
                    case 646:
                        return new InValueListDelegate(this, request);
                    case 647:
                        return new LanguageClauseDelegate(this, request);
                    case 648:
                        return new SpecificLanguageDelegate(this, request);
                    case 649:
                        return new LbDelegate(this, request);
                    case 650:
                        return new LbTDelegate(this, request);
                    case 651:
                        return new LengthUnitDelegate(this, request);
                    // High label 979 returns LiteralDelegate, while 424 returns
                    // LiteralExprDelegate and 837 LiteralPrecisionDelegate. Sending 979 for a node
                    // built under 424 would yield a different class without any exception.
                    case 979:
                        return new LiteralDelegate(this, request);
                    case 652:
                        return new LocatorIndicationDelegate(this, request);
                    case 653:
                        return new LockUpdateDelegate(this, request);
                    case 654:
                        return new ModifiesOrReadsSQLDelegate(this, request);
                    case 655:
                        return new NamedArgumentDelegate(this, request);
                    case 656:
                        return new NameExprValueDelegate(this, request);
                    case 657:
                        return new NameListDelegate(this, request);
                    // High label 980 returns NlStringDelegate. NLiteralDelegate at 990 and
                    // NLiteralExprDelegate at 252 are separate classes whose names differ only in
                    // letter case or suffix.
                    case 980:
                        return new NlStringDelegate(this, request);
                    case 658:
                        return new NotKeywordDelegate(this, request);
                    case 659:
                        return new NotNullClauseDelegate(this, request);
                    case 660:
                        return new NullCallClauseDelegate(this, request);
                    // High label 981 returns NullDirectionDelegate, right before 661,
                    // NullsFirstLastDelegate. Labels 662 to 664 then build NullStatementDelegate,
                    // NullStrictClauseDelegate and NullTreatmentDelegate in order.
                    case 981:
                        return new NullDirectionDelegate(this, request);
                    case 661:
                        return new NullsFirstLastDelegate(this, request);
                    case 662:
                        return new NullStatementDelegate(this, request);
                    case 663:
                        return new NullStrictClauseDelegate(this, request);
                    case 664:
                        return new NullTreatmentDelegate(this, request);
                    // Labels 665 and 666 return RespectNullsDelegate and IgnoreNullsDelegate as
                    // separate classes, and 642 returns IncludeExcludeNullsDelegate. There is no
                    // shared class among them.
                    case 665:
                        return new RespectNullsDelegate(this, request);
                    case 666:
                        return new IgnoreNullsDelegate(this, request);
                    case 667:
                        return new OfColumnsDelegate(this, request);
                    case 668:
                        return new OrReplaceDelegate(this, request);
                    case 669:
                        return new OverrideClauseDelegate(this, request);
                    case 670:
                        return new ParameterDeclarationValueDelegate(this, request);
                    // Labels 671, 672 and 673 build one class per parameter mode, in, out and
                    // in-out. Tracing (0, 673): the extent check passes and a new
                    // InOutParameterModeDelegate is returned.
                    case 671:
                        return new InParameterModeDelegate(this, request);
                    case 672:
                        return new OutParameterModeDelegate(this, request);
                    case 673:
                        return new InOutParameterModeDelegate(this, request);
                    case 674:
                        return new ParameterStyleClauseDelegate(this, request);
                    case 675:
                        return new ParameterStyleKeywordDelegate(this, request);
                    case 676:
                        return new ParenthesizedClauseSequenceDelegate(this, request);
                    case 677:
                        return new ParenthesizedNameListDelegate(this, request);
                    case 678:
                        return new PeriodAsteriskedIdentifierDelegate(this, request);
                    case 679:
                        return new PeriodSystemTimeDelegate(this, request);
                    case 680:
                        return new PeriodIdentifierDelegate(this, request);
                    case 681:
                        return new AggregateExpressionAsDelegate(this, request);
                    case 682:
                        return new AliasedAggregateFunctionDelegate(this, request);
                    case 683:
                        return new PivotForClauseDelegate(this, request);
                    case 684:
                        return new PivotInClauseDelegate(this, request);
                    case 685:
                        return new PivotInItemDelegate(this, request);
                    case 686:
                        return new PivotInItemSequenceDelegate(this, request);
                    case 687:
                        return new PivotNameColumnListDelegate(this, request);
                    case 688:
                        return new PivotOperationDelegate(this, request);
                    case 689:
                        return new PivotSingleColumnDelegate(this, request);
                    case 690:
                        return new PivotUnpivotTableReferenceDelegate(this, request);
                    case 691:
                        return new UnpivotOperationDelegate(this, request);
                    case 692:
                        return new WithAggregateFunctionListDelegate(this, request);
                    case 693:
                        return new PreserveCommitActionDelegate(this, request);
                    case 694:
                        return new PrimaryKeyDelegate(this, request);
                    // High label 982 returns PunctuatorDelegate, placed between 694 and 695.
                    // OrPunctuatorDelegate at 989 is a separate class.
                    case 982:
                        return new PunctuatorDelegate(this, request);
                    case 695:
                        return new QualifiedAsteriskDelegate(this, request);
                    case 696:
                        return new QualifiedExpressionDelegate(this, request);
                    case 697:
                        return new RbDelegate(this, request);
                    case 698:
                        return new RbtDelegate(this, request);
                    case 699:
                        return new ReadOnlyDelegate(this, request);
                    case 700:
                        return new RecursiveDelegate(this, request);
                    case 701:
                        return new RecursiveSearchOrderDelegate(this, request);
                    case 702:
                        return new SearchOderNameDelegate(this, request);
                    case 703:
                        return new RepeatableClauseDelegate(this, request);
                    case 704:
                        return new RestrictOptionDelegate(this, request);
                    case 705:
                        return new ResultOffsetClauseDelegate(this, request);
                    case 706:
                        return new ReturnBehaviorClauseDelegate(this, request);
                    case 707:
                        return new ReturningContentDelegate(this, request);
                    case 708:
                        return new ReturnsClauseDelegate(this, request);
                    case 709:
                        return new ReturnsDataTypeDelegate(this, request);
                    case 710:
                        return new ReturnsNullDelegate(this, request);
                    // Label 711 returns RollbackDelegate, and 720 returns
                    // SavepointStatementDelegate. Label 47, much earlier, returns CommitDelegate.
                    // Because they sit at widely separated numbers, a search by number works
                    // better than a scan by position.
                    case 711:
                        return new RollbackDelegate(this, request);
                    case 712:
                        return new RoutineBodyDefinitionDelegate(this, request);
                    case 713:
                        return new RoutineBodyDollarQuoteDelegate(this, request);
                    case 714:
                        return new RoutineBodyLiteralDelegate(this, request);
                    case 715:
                        return new RoutineBodyStartAsDelegate(this, request);
                    case 716:
                        return new RoutineInvocationDelegate(this, request);
                    case 717:
                        return new RoutineSpecDelegate(this, request);
                    case 718:
                        return new SavepointClauseDelegate(this, request);
                    case 719:
                        return new SavepointLevelIndicationDelegate(this, request);
                    case 720:
                        return new SavepointStatementDelegate(this, request);
                    case 721:
                        return new SchemaCharacterPathDelegate(this, request);
                    case 722:
                        return new SchemaCharacterSetSpecificationDelegate(this, request);
                    case 723:
                        return new SchemaNameAuthorizationClauseDelegate(this, request);
                    case 724:
                        return new SchemaNameClauseDelegate(this, request);
                    case 725:
                        return new SchemaPathCharacterDelegate(this, request);
                    case 726:
                        return new SchemaPathSpecificationDelegate(this, request);
                    // High label 983, ScopeOptionKeywordDelegate, and 984, SemiColonDelegate, are
                    // placed among the low labels 726 to 729. Neither value is near its
                    // neighbours, yet each is matched directly.
                    case 983:
                        return new ScopeOptionKeywordDelegate(this, request);
                    case 727:
                        return new SearchClauseDelegate(this, request);
                    case 728:
                        return new SearchConditionDelegate(this, request);
                    case 984:
                        return new SemiColonDelegate(this, request);
                    case 729:
                        return new SequenceGeneratorDataTypeOptionDelegate(this, request);
                    case 730:
                        return new SetBasicSequenceGeneratorOptionDelegate(this, request);
                    case 731:
                        return new SetFunctionDelegate(this, request);
                    case 732:
                        return new SetIdentityColumnGenerationClauseDelegate(this, request);
                    case 733:
                        return new SetOperationDelegate(this, request);
                    case 734:
                        return new SetOperationPartDelegate(this, request);
                    case 735:
                        return new SimpleValueSpecificationHostParameterNameDelegate(this, request);
                    case 736:
                        return new SimpleValueSpecificationKeywordDelegate(this, request);
                    case 737:
                        return new SimpleValueSpecificationLiteralDelegate(this, request);
                    case 738:
                        return new SimpleValueSpecificationNameDelegate(this, request);
                    case 739:
                        return new SingleDateTimeFieldDelegate(this, request);
                    case 740:
                        return new SpecificNameDelegate(this, request);
                    case 741:
                        return new StatementNameDelegate(this, request);
                    case 742:
                        return new StatementVariableDelegate(this, request);
                    case 743:
                        return new StatementWithTerminationDelegate(this, request);
                    case 744:
                        return new TableSampleClauseDelegate(this, request);
                    case 745:
                        return new TableValuedFunctionCallDelegate(this, request);
                    case 746:
                        return new TemporaryStartOptionDelegate(this, request);
                    case 747:
                        return new ToConnectionTargetDelegate(this, request);
                    case 748:
                        return new TruncateTableStatementDelegate(this, request);
                    case 749:
                        return new UnboundedFollowingDelegate(this, request);
                    case 750:
                        return new UnboundedPrecedingDelegate(this, request);
                    case 751:
                        return new UnicodeEscapeSpecifierDelegate(this, request);
                    case 752:
                        return new UniqueDelegate(this, request);
                    case 753:
                        return new UpdatabilityClauseDelegate(this, request);
                    case 754:
                        return new UpdateOfColumnNameDelegate(this, request);
                    case 755:
                        return new UsingDelegate(this, request);
                    case 756:
                        return new UsingItemDelegate(this, request);
                    case 757:
                        return new ViewWithDelegate(this, request);
                    case 985:
                        return new ViewWithLevelDelegate(this, request);
                    // High labels 985 and 986 sit between 757 and 758. Label 986 returns
                    // WhitespaceDelegate. The method's behaviour is identical for every number:
                    // build, return, nothing else.
                    case 986:
                        return new WhitespaceDelegate(this, request);
                    case 758:
                        return new WithCteDelegate(this, request);
                    case 759:
                        return new WithinGroupDelegate(this, request);
                    case 760:
                        return new WithOrdinalityDelegate(this, request);
                    // High label 987 returns WithOrWithoutKeywordDelegate just before 761,
                    // WithOrWithoutDataDelegate. Label 988, AsInKeywordDelegate, appears after
                    // 767.
                    case 987:
                        return new WithOrWithoutKeywordDelegate(this, request);
                    case 761:
                        return new WithOrWithoutDataDelegate(this, request);
                    case 762:
                        return new WithoutOverlapSpecificationDelegate(this, request);
                    case 763:
                        return new WithTiesDelegate(this, request);
                    case 764:
                        return new XmlNamespacesDeclarationDelegate(this, request);
                    case 765:
                        return new XmlNamespacesDeclarationDefaultDelegate(this, request);
                    case 766:
                        return new XmlNamespacesDeclarationLiteralAsDelegate(this, request);
                    case 767:
                        return new XmlNamespacesDeclarationNoDefaultDelegate(this, request);
                    case 988:
                        return new AsInKeywordDelegate(this, request);
                    case 768:
                        return new ByExprDelegate(this, request);
                    case 769:
                        return new CursorCallDelegate(this, request);
                    case 770:
                        return new ForDoLoopBodyDelegate(this, request);
                    case 771:
                        return new ForQueryBodyDelegate(this, request);
                    case 772:
                        return new ForRangeBodyDelegate(this, request);
                    case 773:
                        return new ForStatementDelegate(this, request);
                    case 774:
                        return new CaseElseStatementDelegate(this, request);
                    case 775:
                        return new CaseStatementDelegate(this, request);
                    case 776:
                        return new CaseWhenStatementDelegate(this, request);
                    // Labels 774 to 784 build case-statement, compound and loop-named classes. For
                    // example, (0, 782) returns WhileDelegate, while 783 and 784 give the two
                    // while-body classes.
                    case 777:
                        return new CompoundStatDelegate(this, request);
                    case 778:
                        return new LoopDelegate(this, request);
                    case 779:
                        return new LoopBodyDelegate(this, request);
                    case 780:
                        return new RepeatDelegate(this, request);
                    case 781:
                        return new RepeatBodyDelegate(this, request);
                    case 782:
                        return new WhileDelegate(this, request);
                    case 783:
                        return new WhileBeginEndBodyDelegate(this, request);
                    case 784:
                        return new WhileDoBodyDelegate(this, request);
                    case 785:
                        return new CreateSynonymDelegate(this, request);
                    case 786:
                        return new DropSynonymDelegate(this, request);
                    case 787:
                        return new SynonymObjectNameDelegate(this, request);
                    // Labels 788 to 792 build one class per referential action: cascade, no
                    // action, restrict, set default and set null. Labels 793 to 800 follow with
                    // reference-specification classes.
                    case 788:
                        return new ReferentialActionCascadeDelegate(this, request);
                    case 789:
                        return new ReferentialActionNoActionDelegate(this, request);
                    case 790:
                        return new ReferentialActionRestrictDelegate(this, request);
                    case 791:
                        return new ReferentialActionSetDefaultDelegate(this, request);
                    case 792:
                        return new ReferentialActionSetNullDelegate(this, request);
                    case 793:
                        return new ForeignKeyReferencesSpecificationDelegate(this, request);
                    case 794:
                        return new MatchMatchTypeDelegate(this, request);
                    case 795:
                        return new ReferencedTableAndColumnsDelegate(this, request);
                    case 796:
                        return new ReferencePeriodSpecificationDelegate(this, request);
                    case 797:
                        return new ReferencesSpecificationDelegate(this, request);
                    case 798:
                        return new ReferentialConstraintDefinitionDelegate(this, request);
                    case 799:
                        return new ReferentialTriggeredActionDelegate(this, request);
                    case 800:
                        return new UpdateDeleteRuleDelegate(this, request);
                    case 801:
                        return new CheckConstraintDefinitionDelegate(this, request);
                    case 802:
                        return new ColumnNameElementDelegate(this, request);
                    case 803:
                        return new EnforcedKeywordDelegate(this, request);
                    case 804:
                        return new InitiallyDeferredImmediateDelegate(this, request);
                    case 805:
                        return new TableConstraintDefinitionDelegate(this, request);
                    case 806:
                        return new UniqueConstraintDefinitionDelegate(this, request);
                    // Labels 807 to 824 cover trigger-named classes, with high label 989
                    // OrPunctuatorDelegate placed between 813 and 814. For example, (0, 811)
                    // returns CreateTriggerDelegate, and 822 to 824 give one class per trigger
                    // event.
                    case 807:
                        return new AfterActionTimeDelegate(this, request);
                    case 808:
                        return new BeforeActionTimeDelegate(this, request);
                    case 809:
                        return new InsteadOfActionTimeDelegate(this, request);
                    case 810:
                        return new BeginAtomicTriggeredStatementDelegate(this, request);
                    case 811:
                        return new CreateTriggerDelegate(this, request);
                    case 812:
                        return new CreateTriggerStartDelegate(this, request);
                    case 813:
                        return new ForEachTriggeredActionDelegate(this, request);
                    case 989:
                        return new OrPunctuatorDelegate(this, request);
                    case 814:
                        return new ProcedureTriggeredStatementDelegate(this, request);
                    case 815:
                        return new TriggeredActionDelegate(this, request);
                    case 816:
                        return new TriggeredWhenDelegate(this, request);
                    case 817:
                        return new TriggerEventsListDelegate(this, request);
                    case 818:
                        return new TriggerOnNameClauseDelegate(this, request);
                    case 819:
                        return new TriggerReferencingDelegate(this, request);
                    case 820:
                        return new RowTransitionVariableDelegate(this, request);
                    case 821:
                        return new TableTransitionDelegate(this, request);
                    case 822:
                        return new DeleteTriggerEventDelegate(this, request);
                    case 823:
                        return new InsertTriggerEventDelegate(this, request);
                    case 824:
                        return new UpdateTriggerEventDelegate(this, request);
                    // Labels 825 to 860 build data-type-named classes. For example, (0, 851)
                    // returns TimestampDelegate, while 852 and 853 return the LTZ and NTZ variants
                    // and 854 returns TimestamptzTypeDelegate; each is a separate class.
                    case 825:
                        return new ArrayTypeDelegate(this, request);
                    case 826:
                        return new AtTimeZoneDelegate(this, request);
                    case 827:
                        return new CharacterVaryingTypeDelegate(this, request);
                    case 828:
                        return new DataTypeSizeDelegate(this, request);
                    case 829:
                        return new DateDelegate(this, request);
                    case 830:
                        return new DateTimeDataTypeDelegate(this, request);
                    case 831:
                        return new DateTimeFactorDelegate(this, request);
                    case 832:
                        return new DateTimeTypeDelegate(this, request);
                    case 833:
                        return new DoublePrecisionTypeDelegate(this, request);
                    case 834:
                        return new IntervalTimeZoneSpecifierDelegate(this, request);
                    case 835:
                        return new IntervalTypeDelegate(this, request);
                    case 836:
                        return new LargeObjectTypeDelegate(this, request);
                    case 837:
                        return new LiteralPrecisionDelegate(this, request);
                    case 838:
                        return new LocalTimeZoneSpecifierDelegate(this, request);
                    case 839:
                        return new LongTypeDelegate(this, request);
                    case 840:
                        return new MaxArgumentDelegate(this, request);
                    case 841:
                        return new NationalCharacterLargeObjectTypeDelegate(this, request);
                    case 842:
                        return new NationalCharCharacterTypeDelegate(this, request);
                    // High label 990 returns NLiteralDelegate between 842 and 843. Label 991,
                    // TypeAliasKeywordDelegate, comes later between 856 and 857, and 991 is the
                    // largest label in the switch.
                    case 990:
                        return new NLiteralDelegate(this, request);
                    case 843:
                        return new SimpleDataTypeDelegate(this, request);
                    case 844:
                        return new StructBodyDelegate(this, request);
                    case 845:
                        return new StructDefinitionDelegate(this, request);
                    case 846:
                        return new StructLiteralExprDelegate(this, request);
                    case 847:
                        return new StructTypeDelegate(this, request);
                    case 848:
                        return new TableTypeDelegate(this, request);
                    case 849:
                        return new TableTypeColumnDefinitionDelegate(this, request);
                    case 850:
                        return new TimeDelegate(this, request);
                    case 851:
                        return new TimestampDelegate(this, request);
                    case 852:
                        return new TimestampLTZDelegate(this, request);
                    case 853:
                        return new TimestampNTZDelegate(this, request);
                    case 854:
                        return new TimestamptzTypeDelegate(this, request);
                    case 855:
                        return new TimetzTypeDelegate(this, request);
                    case 856:
                        return new TimeZoneDelegate(this, request);
                    case 991:
                        return new TypeAliasKeywordDelegate(this, request);
                    case 857:
                        return new UnsignedDataTypeDelegate(this, request);
                    case 858:
                        return new UserDefinedTypeDelegate(this, request);
                    case 859:
                        return new VariantTypeDelegate(this, request);
                    case 860:
                        return new WithWithoutTimeZoneDelegate(this, request);
                    // Labels 861 to 868 build update-named classes. UpdateStatementDelegate is at
                    // 864, whereas UpdateDeleteKeywordDelegate at 957 and UpdateGrantDelegate at
                    // 367 are distinct classes at distant numbers.
                    case 861:
                        return new UpdateKeywordStartDelegate(this, request);
                    case 862:
                        return new UpdateSetClauseDelegate(this, request);
                    case 863:
                        return new UpdateSetExprElementDelegate(this, request);
                    case 864:
                        return new UpdateStatementDelegate(this, request);
                    case 865:
                        return new UpdateTargetDelegate(this, request);
                    case 866:
                        return new UpdateTargetNameDelegate(this, request);
                    case 867:
                        return new UpdateFromOptionDelegate(this, request);
                    case 868:
                        return new UpdateWhereOptionDelegate(this, request);
                    case 869:
                        return new ParenthesizedBooleanValueExpressionDelegate(this, request);
                    case 870:
                        return new WindowCurrentRowDelegate(this, request);
                    case 871:
                        return new WindowDefinitionDelegate(this, request);
                    case 872:
                        return new WindowFrameBetweenDelegate(this, request);
                    case 873:
                        return new WindowFrameClauseDelegate(this, request);
                    case 874:
                        return new WindowFrameExclusionDelegate(this, request);
                    case 875:
                        return new WindowFrameExcludeCurrentRowDelegate(this, request);
                    case 876:
                        return new WindowFrameExcludeGroupDelegate(this, request);
                    case 877:
                        return new WindowFrameExcludeTiesDelegate(this, request);
                    case 878:
                        return new WindowFrameExcludeNoOthersDelegate(this, request);
                    case 879:
                        return new WindowFrameExtentDelegate(this, request);
                    case 880:
                        return new WindowFrameFollowingDelegate(this, request);
                    case 881:
                        return new WindowFramePrecedingDelegate(this, request);
                    // Labels 882, 883 and 884 give one class per window frame unit: rows, groups
                    // and range. RowRowsKeywordDelegate at 949 is unrelated to RowsUnitDelegate.
                    case 882:
                        return new RowsUnitDelegate(this, request);
                    case 883:
                        return new GroupsUnitDelegate(this, request);
                    case 884:
                        return new RangeUnitDelegate(this, request);
                    case 885:
                        return new WindowFunctionExprDelegate(this, request);
                    case 886:
                        return new WindowNameOrSpecificationDelegate(this, request);
                    case 887:
                        return new WindowPartitionClauseDelegate(this, request);
                    case 888:
                        return new WindowPartitionColumnReferenceDelegate(this, request);
                    case 889:
                        return new WindowClauseDelegate(this, request);
                    // Label 890 is the last case written. A call with astType 890 returns
                    // WindowSpecificationDelegate. Any number with no case, such as 992 or any
                    // negative value, leaves the switch without a result and reaches the throw
                    // below.
                    case 890:
                        return new WindowSpecificationDelegate(this, request);

                }
            // This is reached in two ways: when the extent is not 0, or when it is 0 but no label
            // equals astType. The exception is built with no arguments, so it carries only the
            // default message and neither offending value. A caller that needs to tell the two
            // causes apart must check its own inputs.
            throw new InvalidOperationException();
        }
    }
}
