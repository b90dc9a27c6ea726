#pragma warning disable
using System.Collections.Immutable;

using Zenletia.Common.Tools;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// SfDelegateProvider
/// </summary>
public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Called with an extent, a node type code and the visitor request. It builds a new delegate on
    /// every call and keeps nothing between calls, so two calls with the same arguments return two
    /// different objects. Inside the extent-1 branch every path returns a non-null object, so a
    /// null result can only come from the base call at the end. Example: (1, 93, r) returns a
    /// CallDelegate built from this provider and r, while (2, 93, r) never reaches the switch and
    /// goes to the base.
    /// </summary>
    protected override Zenletia.Common.Tools.IAstDelegate<TContext>? CreateDelegate(int languageExtent, int astType, Zenletia.Common.Visitor.VisitorRequest request)
    {
        // This is an exact equality test, so extents 0, 2 or a negative value skip the switch even
        // when their type code matches a label below. Because the extent is checked first, the
        // base class stays free to map the same numeric astType differently for other extents.
        // Widening this test to more extents would route their codes through this table as well.
        if (languageExtent == 1)
        {
            // Every case returns at once, so there is no fall-through, and the order of labels has
            // no effect on which delegate is chosen. That is why labels 0 through 20 can sit after
            // 334 at the end. The compiler rejects a repeated label, so each code selects exactly
            // one constructor here. A code with no label, such as 335 or -1, leaves the switch and
            // reaches the base call.
            switch (astType)
            {
                // Codes 21 through 54, thirty-four in all, cover CreateDcmProjectDelegate at 21
                // and the Dcm-prefixed delegates from 22 to 54. Every constructor in this switch
                // receives the same two arguments: this provider instance and the request exactly
                // as it was passed in. The number is the only link between a node and its delegate
                // here, so renumbering a label moves that node to a different delegate.
                case 21:
                    return new CreateDcmProjectDelegate(this, request);
                case 22:
                    return new DcmAfterDelegate(this, request);
                case 23:
                    return new DcmAllowedValuesDelegate(this, request);
                case 24:
                    return new DcmAsCopyDelegate(this, request);
                case 25:
                    return new DcmAsQueryDelegate(this, request);
                case 26:
                    return new DcmAsRoutineDelegate(this, request);
                case 27:
                    return new DcmAssignmentDelegate(this, request);
                case 28:
                    return new DcmDefineDelegate(this, request);
                case 29:
                    return new DcmFromDelegate(this, request);
                case 30:
                    return new DcmFromClauseDelegate(this, request);
                case 31:
                    return new DcmIfActionDelegate(this, request);
                case 32:
                    return new DcmLanguageDelegate(this, request);
                case 33:
                    return new DcmMetricParametersDelegate(this, request);
                case 34:
                    return new DcmOnTableDelegate(this, request);
                case 35:
                    return new DcmParametersDelegate(this, request);
                case 36:
                    return new DcmRawBlockDelegate(this, request);
                case 37:
                    return new DcmReturnsDelegate(this, request);
                case 38:
                    return new DcmSelectDelegate(this, request);
                case 39:
                    return new DcmSelectListDelegate(this, request);
                case 40:
                    return new DcmSemanticDimensionDelegate(this, request);
                case 41:
                    return new DcmSemanticDimensionsDelegate(this, request);
                case 42:
                    return new DcmSemanticMetricDelegate(this, request);
                case 43:
                    return new DcmSemanticMetricsDelegate(this, request);
                case 44:
                    return new DcmSemanticRelationshipDelegate(this, request);
                case 45:
                    return new DcmSemanticRelationshipsDelegate(this, request);
                case 46:
                    return new DcmSemanticTableDelegate(this, request);
                case 47:
                    return new DcmSemanticTablesDelegate(this, request);
                case 48:
                    return new DcmTableColumnDelegate(this, request);
                case 49:
                    return new DcmTableColumnsDelegate(this, request);
                case 50:
                    return new DcmTaskDefaultsDelegate(this, request);
                case 51:
                    return new DcmViewColumnDelegate(this, request);
                case 52:
                    return new DcmViewColumnsDelegate(this, request);
                case 53:
                    return new DcmWhereDelegate(this, request);
                case 54:
                    return new DcmWordDelegate(this, request);
                // Codes 55 through 57 are GrantOwnership and the two variable-setting forms. 56
                // selects the multiple-variable delegate and 57 the single-variable one. Swapping
                // these two labels would make each form be handled by the other form's delegate,
                // with no error at compile time, because both constructors take the same
                // arguments.
                case 55:
                    return new GrantOwnershipDelegate(this, request);
                case 56:
                    return new SetMultipleVariablesDelegate(this, request);
                case 57:
                    return new SetSingleVariableDelegate(this, request);
                // Codes 58 and 59 are CopyGrants and CopyTags. CopyGrants at 58 is a different
                // code from ViewCopyGrantsDelegate at 180, so the two kinds stay separate even
                // though their names are close.
                case 58:
                    return new CopyGrantsDelegate(this, request);
                case 59:
                    return new CopyTagsDelegate(this, request);
                // Codes 60 through 63 hold three configuration-value delegates and
                // SimpleDdlConfigurationElementDelegate. Code 64, WithProvision, follows them.
                // Example: astType 62 yields DdlLiteralConfigurationValueDelegate, not either of
                // the two Ident variants at 60 and 61.
                case 60:
                    return new DdlIdentConfigurationValueDelegate(this, request);
                case 61:
                    return new DdlIdentSequenceConfigurationValueDelegate(this, request);
                case 62:
                    return new DdlLiteralConfigurationValueDelegate(this, request);
                case 63:
                    return new SimpleDdlConfigurationElementDelegate(this, request);
                case 64:
                    return new WithProvisionDelegate(this, request);
                // Codes 65 through 68 are database and schema statements. Database creation at 65
                // and schema creation at 66 are different codes from DefineDatabase at 78 and
                // DefineSchema at 82, so each name pair has its own delegate.
                case 65:
                    return new CreateStandardDatabaseDelegate(this, request);
                case 66:
                    return new CreateSchemaDelegate(this, request);
                case 67:
                    return new DataRetentionTimeDelegate(this, request);
                case 68:
                    return new DropSchemaDelegate(this, request);
                // Codes 69 through 77, nine in all, select the data-type delegates, from
                // TimestampTZ to TextType. DataTypeSizeDelegate is not part of this run; it sits
                // at 214.
                case 69:
                    return new TimestampTZDelegate(this, request);
                case 70:
                    return new DoubleTypeDelegate(this, request);
                case 71:
                    return new NumberTypeDelegate(this, request);
                case 72:
                    return new ArrayTypeDelegate(this, request);
                case 73:
                    return new ObjectTypeDelegate(this, request);
                case 74:
                    return new TableDataTypeDelegate(this, request);
                case 75:
                    return new BinaryTypeDelegate(this, request);
                case 76:
                    return new StringTypeDelegate(this, request);
                case 77:
                    return new TextTypeDelegate(this, request);
                // Codes 78 through 87 are the ten Define-prefixed delegates. Four of them end in
                // Start: function at 80, procedure at 81, table at 86 and view at 87. Their
                // companion Create delegates sit at other codes, for example
                // CreateFunctionDelegate at 95.
                case 78:
                    return new DefineDatabaseDelegate(this, request);
                case 79:
                    return new DefineDynamicTableDelegate(this, request);
                case 80:
                    return new DefineFunctionStartDelegate(this, request);
                case 81:
                    return new DefineProcedureStartDelegate(this, request);
                case 82:
                    return new DefineSchemaDelegate(this, request);
                case 83:
                    return new DefineSequenceDelegate(this, request);
                case 84:
                    return new DefineStageDelegate(this, request);
                case 85:
                    return new DefineStreamDelegate(this, request);
                case 86:
                    return new DefineTableStartDelegate(this, request);
                case 87:
                    return new DefineViewStartDelegate(this, request);
                // Codes 88 through 90 pair CreateDynamicTable with its downstream and refresh-mode
                // configuration values. Code 91 is CreateFileFormat.
                // RefreshModeTypeKeywordDelegate at 330 is a separate code from
                // RefreshModeConfigurationValueDelegate at 90.
                case 88:
                    return new CreateDynamicTableDelegate(this, request);
                case 89:
                    return new DownstreamConfigurationValueDelegate(this, request);
                case 90:
                    return new RefreshModeConfigurationValueDelegate(this, request);
                case 91:
                    return new CreateFileFormatDelegate(this, request);
                case 92:
                    return new AggregateOptionDelegate(this, request);
                // Codes 92 through 111, twenty in all, are routine-related delegates. They include
                // CreateFunction at 95 and CreateProcedure at 96, along with their options such as
                // the null-input handling at 94, 104 and 106. Note that NotNull at 103 and
                // DefaultNotNull at 132 are distinct codes.
                case 93:
                    return new CallDelegate(this, request);
                case 94:
                    return new CalledOnNullInputDelegate(this, request);
                case 95:
                    return new CreateFunctionDelegate(this, request);
                case 96:
                    return new CreateProcedureDelegate(this, request);
                case 97:
                    return new DataMetricOptionDelegate(this, request);
                case 98:
                    return new ExecuteAsClauseDelegate(this, request);
                case 99:
                    return new ExternalOptionDelegate(this, request);
                case 100:
                    return new InlineOptionDelegate(this, request);
                case 101:
                    return new MemoizableDelegate(this, request);
                case 102:
                    return new MemoizableOptionDelegate(this, request);
                case 103:
                    return new NotNullDelegate(this, request);
                case 104:
                    return new NullInputDelegate(this, request);
                case 105:
                    return new RestrictedCallerDelegate(this, request);
                case 106:
                    return new ReturnsNullOnNullInputDelegate(this, request);
                case 107:
                    return new RoutineBodyDelegate(this, request);
                case 108:
                    return new ScopedTemporaryDelegate(this, request);
                case 109:
                    return new ProcedureScopedTypeDelegate(this, request);
                case 110:
                    return new SessionScopedTypeDelegate(this, request);
                case 111:
                    return new StrictOptionDelegate(this, request);
                // Code 112 is CreateStorageIntegration. Codes 113 through 126 start with
                // CreateMaskingPolicy, MaskingPolicyBody and NameDataType, followed by the
                // column-with-policy delegates at 116 to 118. The With-prefixed policy and contact
                // delegates finish the run at 121 to 126.
                case 112:
                    return new CreateStorageIntegrationDelegate(this, request);
                case 113:
                    return new CreateMaskingPolicyDelegate(this, request);
                case 114:
                    return new MaskingPolicyBodyDelegate(this, request);
                case 115:
                    return new NameDataTypeDelegate(this, request);
                // NameDataTypeDelegate at 115 lies inside the masking-policy run, but it is an
                // ordinary label like the others. Moving it only changes which code selects it.
                case 116:
                    return new ColumnWithMaskingPolicyDelegate(this, request);
                case 117:
                    return new ColumnWithProjectionPolicyDelegate(this, request);
                case 118:
                    return new ColumnWithTokenizationPolicyDelegate(this, request);
                case 119:
                    return new ContactPurposePairDelegate(this, request);
                case 120:
                    return new PrivacyPolicyEntityKeyDelegate(this, request);
                case 121:
                    return new WithAggregationPolicyDelegate(this, request);
                case 122:
                    return new WithContactClauseDelegate(this, request);
                case 123:
                    return new WithJoinPolicyDelegate(this, request);
                case 124:
                    return new WithPrivacyDomainDelegate(this, request);
                case 125:
                    return new WithPrivacyPolicyDelegate(this, request);
                case 126:
                    return new WithStorageLifecyclePolicyDelegate(this, request);
                // Codes 127 through 130 are the four AlterSession delegates. The set form is split
                // further: 128 is the set statement and 129 a single parameter inside it.
                case 127:
                    return new AlterSessionDelegate(this, request);
                case 128:
                    return new AlterSessionSetDelegate(this, request);
                case 129:
                    return new AlterSessionSetParameterDelegate(this, request);
                case 130:
                    return new AlterSessionUnsetDelegate(this, request);
                // Codes 131 and 132 are CreateTag and DefaultNotNull, and codes 133 and 134 are
                // CreateStage and its name-expression option. NameExprStageOption at 134 is one of
                // several NameExpr delegates. The others sit at 189, 292 and 293, so each context
                // keeps its own code.
                case 131:
                    return new CreateTagDelegate(this, request);
                case 132:
                    return new DefaultNotNullDelegate(this, request);
                case 133:
                    return new CreateStageDelegate(this, request);
                case 134:
                    return new NameExprStageOptionDelegate(this, request);
                // Codes 135 through 138 are the modifier delegates Force, OrAlter, Secure and
                // TemporaryType. ScopedTemporaryDelegate at 108 and TableScopeDelegate at 309 are
                // separate codes from TemporaryType here.
                case 135:
                    return new ForceDelegate(this, request);
                case 136:
                    return new OrAlterDelegate(this, request);
                case 137:
                    return new SecureDelegate(this, request);
                case 138:
                    return new TemporaryTypeDelegate(this, request);
                // Codes 139 through 141 cover CreateStream and its stage and table sources, and
                // codes 142 through 144 cover CreateSequence and its two generator options.
                // Example: astType 143 yields the increment-by option and 144 the start-with
                // option.
                case 139:
                    return new CreateStreamDelegate(this, request);
                case 140:
                    return new CreateStreamSourceStageDelegate(this, request);
                case 141:
                    return new CreateStreamSourceTableDelegate(this, request);
                case 142:
                    return new CreateSequenceDelegate(this, request);
                case 143:
                    return new SequenceGeneratorIncrementByOptionDelegate(this, request);
                case 144:
                    return new SequenceGeneratorStartWithOptionDelegate(this, request);
                // Codes 145 through 171, twenty-seven in all, are table-related delegates, from
                // ClusterBy to WithPriorNames. ClusterBy at 145 and ViewClusterBy at 177 are
                // distinct, so a table node and a view node resolve to different delegates.
                case 145:
                    return new ClusterByDelegate(this, request);
                case 146:
                    return new AddColumnDefinitionDelegate(this, request);
                case 147:
                    return new AddOutOfLineConstraintDelegate(this, request);
                case 148:
                    return new AlterColumnDefinitionDelegate(this, request);
                case 149:
                    return new AlterColumnDefinitionElementDelegate(this, request);
                case 150:
                    return new AlterTableDropColumnDelegate(this, request);
                case 151:
                    return new AlterTableRenameDelegate(this, request);
                case 152:
                    return new AlterTableStatementDelegate(this, request);
                case 153:
                    return new AlterTableSwapActionDelegate(this, request);
                case 154:
                    return new AtBeforeTimeTravelDelegate(this, request);
                case 155:
                    return new AutoincrementColumnOptionDelegate(this, request);
                case 156:
                    return new CloneTableSourceDelegate(this, request);
                case 157:
                    return new CollateClauseDelegate(this, request);
                case 158:
                    return new ColumnDefinitionAsValueDelegate(this, request);
                case 159:
                    return new CreateTableLikeClauseDelegate(this, request);
                // Example for the run above: astType 160 yields DescribeTableDelegate. The
                // time-travel pieces are spread across 154, 168 and 317, so changing that feature
                // can touch several labels.
                case 160:
                    return new DescribeTableDelegate(this, request);
                case 161:
                    return new EnableDisableConstraintOptionDelegate(this, request);
                case 162:
                    return new HybridTableTypeDelegate(this, request);
                case 163:
                    return new IdentityColumnOptionDelegate(this, request);
                case 164:
                    return new ReadOnlyTableTypeDelegate(this, request);
                case 165:
                    return new SearchOptimizationClauseDelegate(this, request);
                case 166:
                    return new SetMaskingPolicyDelegate(this, request);
                case 167:
                    return new TableContentsSourceOptionDelegate(this, request);
                case 168:
                    return new TimeTravelOptionDelegate(this, request);
                case 169:
                    return new TransientTableScopeDelegate(this, request);
                case 170:
                    return new VolatileTableScopeDelegate(this, request);
                case 171:
                    return new WithPriorNamesDelegate(this, request);
                // Codes 172 through 181 are view column, constraint and option delegates, starting
                // with ColumnNameComment and ending with WithTagOption. Code 182 is CreateTask,
                // which stands on its own between the view and copy runs.
                case 172:
                    return new ColumnNameCommentDelegate(this, request);
                case 173:
                    return new InlineViewUniqueConstraintDelegate(this, request);
                case 174:
                    return new InlineViewPrimaryKeyConstraintDelegate(this, request);
                case 175:
                    return new InlineViewReferencesConstraintDelegate(this, request);
                case 176:
                    return new OutOfLineViewConstraintDelegate(this, request);
                case 177:
                    return new ViewClusterByDelegate(this, request);
                case 178:
                    return new ViewColumnSpecificationDelegate(this, request);
                case 179:
                    return new ViewConstraintPropertiesDelegate(this, request);
                case 180:
                    return new ViewCopyGrantsDelegate(this, request);
                case 181:
                    return new WithTagOptionDelegate(this, request);
                case 182:
                    return new CreateTaskDelegate(this, request);
                // Codes 183 through 190 are the CopyInto delegates, with NameExprValue at 189
                // placed between the partition and stage-path entries. CopyFilesIntoDelegate is
                // not in this run; it is at 192.
                case 183:
                    return new CopyIntoDelegate(this, request);
                case 184:
                    return new CopyIntoColNamesDelegate(this, request);
                case 185:
                    return new CopyIntoFromClauseDelegate(this, request);
                case 186:
                    return new CopyIntoFromLiteralDelegate(this, request);
                case 187:
                    return new CopyIntoOnErrorDelegate(this, request);
                case 188:
                    return new CopyIntoPartitionByDelegate(this, request);
                case 189:
                    return new NameExprValueDelegate(this, request);
                case 190:
                    return new CopyIntoStagePathDelegate(this, request);
                // Codes 191 through 203 are data-change and stage-access delegates. Multi-table
                // insert is spread over 191, 195, 199 and 203, so it touches four labels.
                case 191:
                    return new ConditionalMultiTableInsertValuesDelegate(this, request);
                case 192:
                    return new CopyFilesIntoDelegate(this, request);
                case 193:
                    return new DeleteDelegate(this, request);
                case 194:
                    return new GetPathSegmentDelegate(this, request);
                case 195:
                    return new InsertMultiTableStatementBodyDelegate(this, request);
                case 196:
                    return new InsertStatementStartDelegate(this, request);
                case 197:
                    return new InsertValuesConstructorDelegate(this, request);
                case 198:
                    return new MergeUsingDelegate(this, request);
                case 199:
                    return new MultiTableInsertDelegate(this, request);
                case 200:
                    return new RemoveStageDelegate(this, request);
                case 201:
                    return new StageTableFactorDelegate(this, request);
                case 202:
                    return new TruncateTableStatementDelegate(this, request);
                case 203:
                    return new UnconditionalMultiTableInsertValuesDelegate(this, request);
                // Codes 204 through 213 are expression and literal delegates.
                // DollarQuotedStringExpr at 206 and MultiLineLiteralExpr at 208 have token-level
                // counterparts at 320 and 325, so an expression node and its token resolve to
                // different delegates.
                case 204:
                    return new CliVariableNameExprDelegate(this, request);
                case 205:
                    return new DecfloatLiteralDelegate(this, request);
                case 206:
                    return new DollarQuotedStringExprDelegate(this, request);
                case 207:
                    return new LambdaExpressionDelegate(this, request);
                case 208:
                    return new MultiLineLiteralExprDelegate(this, request);
                case 209:
                    return new PeriodLiteralDelegate(this, request);
                case 210:
                    return new SelectAsteriskDelegate(this, request);
                case 211:
                    return new SemiStructuredAccessExpressionDelegate(this, request);
                case 212:
                    return new SpreadExpressionDelegate(this, request);
                case 213:
                    return new ValueExpressionIntervalDelegate(this, request);
                // Codes 214 through 220 are DataTypeSize, the trim family and sampling. The plain
                // Trim at 220 is separate from Ltrim at 215 and Rtrim at 216. Example: astType 218
                // yields SampleSeedDelegate.
                case 214:
                    return new DataTypeSizeDelegate(this, request);
                case 215:
                    return new LtrimDelegate(this, request);
                case 216:
                    return new RtrimDelegate(this, request);
                case 217:
                    return new SampleClauseDelegate(this, request);
                case 218:
                    return new SampleSeedDelegate(this, request);
                case 219:
                    return new SampleSequenceDelegate(this, request);
                case 220:
                    return new TrimDelegate(this, request);
                // Codes 221 through 223 are the nested-procedure body, definition and heading, and
                // codes 224 through 227 are the pivot delegates. UnpivotDelegate is not in that
                // run; it sits at 310.
                case 221:
                    return new NestedProcedureBodyDelegate(this, request);
                case 222:
                    return new NestedProcedureDefinitionDelegate(this, request);
                case 223:
                    return new NestedProcedureHeadingDelegate(this, request);
                case 224:
                    return new PivotAnyOrderByDelegate(this, request);
                case 225:
                    return new PivotDefaultOnNullDelegate(this, request);
                case 226:
                    return new PivotInItemDelegate(this, request);
                case 227:
                    return new PivotOperationDelegate(this, request);
                // Codes 228 through 230 are function-expression delegates, including TryCast at
                // 230. Codes 231 through 239 are query-structure delegates. Query syntax has three
                // codes: nested at 234, plain at 236 and view at 239.
                case 228:
                    return new CharacterSubstringFunctionExprDelegate(this, request);
                case 229:
                    return new CommaLengthExprDelegate(this, request);
                case 230:
                    return new TryCastFunctionDelegate(this, request);
                case 231:
                    return new EmptyQueryDelegate(this, request);
                case 232:
                    return new FetchDelegate(this, request);
                case 233:
                    return new LimitDelegate(this, request);
                case 234:
                    return new NestedQuerySyntaxDelegate(this, request);
                case 235:
                    return new OffsetDelegate(this, request);
                case 236:
                    return new QuerySyntaxDelegate(this, request);
                case 237:
                    return new SelectBodyDelegate(this, request);
                case 238:
                    return new TopDelegate(this, request);
                case 239:
                    return new ViewQuerySyntaxDelegate(this, request);
                // Code 240, WithManagedAccess, sits alone between the query run and the scripting
                // run. Placing it elsewhere would not change any lookup, because only its number
                // matters.
                case 240:
                    return new WithManagedAccessDelegate(this, request);
                // Codes 241 through 316 are the scripting and statement delegates, from
                // ScriptingBlock to While, seventy-six codes in all. Within this run,
                // QueryDelegate at 300 is distinct from QuerySyntaxDelegate at 236.
                case 241:
                    return new ScriptingBlockDelegate(this, request);
                case 242:
                    return new AssignStatDelegate(this, request);
                case 243:
                    return new AsStringBodyDelegate(this, request);
                case 244:
                    return new AtNameDelegate(this, request);
                case 245:
                    return new BeginDelegate(this, request);
                case 246:
                    return new CallerDelegate(this, request);
                case 247:
                    return new OwnerDelegate(this, request);
                case 248:
                    return new CloneStatementDelegate(this, request);
                case 249:
                    return new ColonAssignDelegate(this, request);
                case 250:
                    return new CommentOnDelegate(this, request);
                case 251:
                    return new CommentOnDynamicTableDelegate(this, request);
                case 252:
                    return new CommitDelegate(this, request);
                case 253:
                    return new CompoundStatDelegate(this, request);
                case 254:
                    return new ComputedColumnDefinitionDelegate(this, request);
                case 255:
                    return new CreateIcebergTableStartDelegate(this, request);
                case 256:
                    return new CursorDeclarationDelegate(this, request);
                case 257:
                    return new DefaultDDLCollationDelegate(this, request);
                case 258:
                    return new DefaultModeDelegate(this, request);
                case 259:
                    return new DefaultSequenceColumnOptionDelegate(this, request);
                case 260:
                    return new DollarCharacterExpressionDelegate(this, request);
                case 261:
                    return new DoubleDollarSignBodyDelegate(this, request);
                case 262:
                    return new DropFunctionDelegate(this, request);
                case 263:
                    return new DropProcedureDelegate(this, request);
                case 264:
                    return new DummyColumnDefinitionDelegate(this, request);
                case 265:
                    return new ElseIfDelegate(this, request);
                case 266:
                    return new ElseIntoStatementDelegate(this, request);
                case 267:
                    return new ErrorStateConditionDelegate(this, request);
                case 268:
                    return new ErrorTableNameDelegate(this, request);
                case 269:
                    return new ExceptionDataDelegate(this, request);
                case 270:
                    return new ExceptionDeclarationDelegate(this, request);
                case 271:
                    return new ExceptionHandlerDelegate(this, request);
                case 272:
                    return new ExceptionOtherDelegate(this, request);
                case 273:
                    return new ExecuteDbtProjectStatDelegate(this, request);
                case 274:
                    return new ExecuteDollarSignBodyDelegate(this, request);
                case 275:
                    return new ExecuteImmediateFromBodyDelegate(this, request);
                case 276:
                    return new ExecuteTaskStatementDelegate(this, request);
                case 277:
                    return new ExprOuterJoinDelegate(this, request);
                case 278:
                    return new FileDelegate(this, request);
                case 279:
                    return new FileLiteralDelegate(this, request);
                case 280:
                    return new FileUriDelegate(this, request);
                case 281:
                    return new ForCursorBodyDelegate(this, request);
                case 282:
                    return new ForRangeBodyDelegate(this, request);
                case 283:
                    return new ForWithDeclarationStatDelegate(this, request);
                case 284:
                    return new GetDelegate(this, request);
                case 285:
                    return new GlobalDelegate(this, request);
                case 286:
                    return new LocalDelegate(this, request);
                case 287:
                    return new IdentifierNameDelegate(this, request);
                case 288:
                    return new IfStatementDelegate(this, request);
                case 289:
                    return new InlineDeclarationDelegate(this, request);
                case 290:
                    return new ListDelegate(this, request);
                case 291:
                    return new MaxDataExtensionTimeDelegate(this, request);
                case 292:
                    return new NameExprGetOptionDelegate(this, request);
                case 293:
                    return new NameExprPutOptionDelegate(this, request);
                case 294:
                    return new ObjectConstructDelegate(this, request);
                case 295:
                    return new ObjectConstructEntryDelegate(this, request);
                case 296:
                    return new ParameterDeclarationDelegate(this, request);
                case 297:
                    return new PipeStatementDelegate(this, request);
                case 298:
                    return new ProcedureJsBodyDelegate(this, request);
                case 299:
                    return new PutDelegate(this, request);
                case 300:
                    return new QueryDelegate(this, request);
                case 301:
                    return new RaiseDelegate(this, request);
                case 302:
                    return new ResultsetDeclarationDelegate(this, request);
                case 303:
                    return new RowAccessPolicyDelegate(this, request);
                case 304:
                    return new ShowPrimaryKeysStatementDelegate(this, request);
                case 305:
                    return new ShowStatementDelegate(this, request);
                case 306:
                    return new SpecificLanguagueDelegate(this, request);
                case 307:
                    return new StatDelegate(this, request);
                case 308:
                    return new SystemFunctionCallDelegate(this, request);
                case 309:
                    return new TableScopeDelegate(this, request);
                case 310:
                    return new UnpivotDelegate(this, request);
                case 311:
                    return new UseStatementDelegate(this, request);
                case 312:
                    return new UsingDelegate(this, request);
                case 313:
                    return new UsingTemplateTableSourceDelegate(this, request);
                case 314:
                    return new VariableDeclarationSpecificationDelegate(this, request);
                case 315:
                    return new WhenIntoStatementDelegate(this, request);
                case 316:
                    return new WhileDelegate(this, request);
                // Codes 317 through 334, eighteen in all, are keyword and token-level delegates.
                // These include the generic KeywordDelegate at 323, OperatorDelegate at 327 and
                // PunctuatorDelegate at 329, alongside the more specific keyword kinds.
                case 317:
                    return new AtBeforeKeywordDelegate(this, request);
                case 318:
                    return new CascadeRestrictKeywordDelegate(this, request);
                case 319:
                    return new DdlConfigurationKeywordDelegate(this, request);
                case 320:
                    return new DollarQuotedStringDelegate(this, request);
                case 321:
                    return new FileTypeKeywordDelegate(this, request);
                case 322:
                    return new FirstAllKeywordDelegate(this, request);
                case 323:
                    return new KeywordDelegate(this, request);
                case 324:
                    return new LanguagueNameKeywordDelegate(this, request);
                case 325:
                    return new MultiLineLiteralDelegate(this, request);
                case 326:
                    return new ObjectConstructKeywordDelegate(this, request);
                case 327:
                    return new OperatorDelegate(this, request);
                case 328:
                    return new ProcedureBodyStringDelegate(this, request);
                case 329:
                    return new PunctuatorDelegate(this, request);
                case 330:
                    return new RefreshModeTypeKeywordDelegate(this, request);
                case 331:
                    return new SystemFunctionNameKeywordDelegate(this, request);
                case 332:
                    return new TimestampOffsetStatementKeywordDelegate(this, request);
                case 333:
                    return new ShowObjectKindKeywordDelegate(this, request);
                case 334:
                    return new StorageKindKeywordDelegate(this, request);
                // Codes 0 through 20 come last but match exactly as if they were first. They cover
                // the Alter-prefixed statements and actions up to 9, then the clause and
                // file-format delegates from 10 to 20. Example: astType 0 yields
                // AlterColumnDelegate and 20 yields WhenClauseDelegate. Together with the labels
                // above, every integer from 0 to 334 is listed exactly once.
                case 0:
                    return new AlterColumnDelegate(this, request);
                case 1:
                    return new AlterDatabaseDelegate(this, request);
                case 2:
                    return new AlterDynamicTableDelegate(this, request);
                case 3:
                    return new AlterDynamicTableRefreshDelegate(this, request);
                case 4:
                    return new AlterSchemaDelegate(this, request);
                case 5:
                    return new AlterSetObjectPropertiesDelegate(this, request);
                case 6:
                    return new AlterTableDelegate(this, request);
                case 7:
                    return new AlterTaskDelegate(this, request);
                case 8:
                    return new RefreshAlterActionDelegate(this, request);
                case 9:
                    return new ResumeAlterActionDelegate(this, request);
                case 10:
                    return new AfterClauseDelegate(this, request);
                case 11:
                    return new ArgumentsClauseDelegate(this, request);
                case 12:
                    return new CommentClauseDelegate(this, request);
                case 13:
                    return new ConfigClauseDelegate(this, request);
                case 14:
                    return new FileFormatDelegate(this, request);
                case 15:
                    return new FileFormatClauseDelegate(this, request);
                case 16:
                    return new FileFormatNameDelegate(this, request);
                case 17:
                    return new RetryLastClauseDelegate(this, request);
                case 18:
                    return new StageFileFormatOptionDelegate(this, request);
                case 19:
                    return new StageQueryOptionsDelegate(this, request);
                case 20:
                    return new WhenClauseDelegate(this, request);
            }
        }
        // Reached for any extent other than 1, and for extent-1 codes with no label here. The
        // three arguments are passed on unchanged. Whatever the base returns, including null,
        // becomes the result of this method. Example: (1, 400, r) and (3, 5, r) both end up here.
        return base.CreateDelegate(languageExtent, astType, request);
    }
}
