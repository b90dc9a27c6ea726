/*
 * Assigns each syntax-tree node kind an integer id, in three back-to-back runs: compound kinds
 * from 0 to 145, leaf kinds from 146 to 173, and three more kinds from 174 to 176. Every id is
 * declared twice. The first is an internal compile-time constant, built as an offset from the
 * first member of its run. The second is a public static readonly field that copies it. Three
 * boundary markers close the runs and get no public copy. Each run starts one past the previous
 * run's marker, so ids never overlap as long as each marker equals its run's highest offset.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// The purpose of this class is to aggregate all tokens belonging to Redshift CodeDom definition
    /// </summary> 
    [ExcludeFromCodeCoverage]
    public class RSConstants
    {

        /// <summary>
        /// Define a unique identifier for common compound tokens.
        /// </summary> 
        internal const int _AlterDataShare = 0;

        /// <summary>
        /// Each compound id is _AlterDataShare plus a fixed offset, and _AlterDataShare is 0, so
        /// the offset is the id itself: this line is 1 and _CopyFormat below is 21. Offsets rise by
        /// exactly one per line, with no gaps or repeats. A new entry placed in the middle needs
        /// every following offset moved up by one, or two kinds end up sharing an id.
        /// </summary>
        internal const int _AlterDataShareFunctionClause = _AlterDataShare + 1;
        internal const int _AlterDataShareSchemaClause = _AlterDataShare + 2;
        internal const int _AlterDataShareTableClause = _AlterDataShare + 3;
        /// <summary>
        /// The entries are not in alphabetical order, and nothing in this class depends on their
        /// order, only on their offsets. Appending a kind at the end of the run avoids renumbering
        /// anything above it.
        /// </summary>
        internal const int _SetIncludenewClause = _AlterDataShare + 4;
        internal const int _AlterAddPartition = _AlterDataShare + 5;
        internal const int _AlterColumnEncode = _AlterDataShare + 6;
        internal const int _AlterDistKey = _AlterDataShare + 7;
        internal const int _AlterDiststyle = _AlterDataShare + 8;
        internal const int _AlterDropPartition = _AlterDataShare + 9;
        internal const int _AlterEncodeAuto = _AlterDataShare + 10;
        internal const int _AlterMaskingForDatashares = _AlterDataShare + 11;
        internal const int _AlterPartitionSetLocation = _AlterDataShare + 12;
        internal const int _AlterRowLevelSecurity = _AlterDataShare + 13;
        internal const int _AlterSetFileFormat = _AlterDataShare + 14;
        internal const int _AlterSetLocation = _AlterDataShare + 15;
        internal const int _AlterSetTableProperties = _AlterDataShare + 16;
        internal const int _AlterSortkey = _AlterDataShare + 17;
        /// <summary>
        /// Because these are const, the compiler folds each sum into a literal, so _AlterDataShare
        /// + 18 costs nothing at run time. Inside this assembly it can also appear in case labels
        /// and attribute arguments.
        /// </summary>
        internal const int _ConjunctionType = _AlterDataShare + 18;
        internal const int _ForDataShares = _AlterDataShare + 19;
        internal const int _CopyColumnList = _AlterDataShare + 20;
        internal const int _CopyFormat = _AlterDataShare + 21;
        internal const int _CopyFromLocation = _AlterDataShare + 22;
        internal const int _CopyOption = _AlterDataShare + 23;
        internal const int _CatalogSchemaAttribute = _AlterDataShare + 24;
        internal const int _FromARNAttribute = _AlterDataShare + 25;
        internal const int _FromDatashareAttribute = _AlterDataShare + 26;
        internal const int _IsolationLevelAttribute = _AlterDataShare + 27;
        internal const int _CreateDataShare = _AlterDataShare + 28;
        internal const int _ManagedByClause = _AlterDataShare + 29;
        internal const int _SetPublicAccessibleClause = _AlterDataShare + 30;
        internal const int _CreateExternalFunction = _AlterDataShare + 31;
        internal const int _CreateExternalFunctionStart = _AlterDataShare + 32;
        internal const int _LambdaClause = _AlterDataShare + 33;
        internal const int _MaxBatchRowsClause = _AlterDataShare + 34;
        internal const int _MaxBatchSizeClause = _AlterDataShare + 35;
        internal const int _RetryTimeoutClause = _AlterDataShare + 36;
        internal const int _SageMakerClause = _AlterDataShare + 37;
        internal const int _MlFuncLanguageName = _AlterDataShare + 38;
        internal const int _ModelBindingProperty = _AlterDataShare + 39;
        internal const int _ModelBindingRoutineBody = _AlterDataShare + 40;
        internal const int _DistkeyColumnAttribute = _AlterDataShare + 41;
        internal const int _EncodeColumnAttribute = _AlterDataShare + 42;
        internal const int _GeneratedAsIdentityBody = _AlterDataShare + 43;
        internal const int _SortkeyColumnAttribute = _AlterDataShare + 44;
        /// <summary>
        /// The compound row-format kinds are 45 to 47. The related _RowFormatOption is not in this
        /// run; it is defined after the leaf run at 174, so a test for ids up to LastCompoundValue
        /// does not include it.
        /// </summary>
        internal const int _RowFormat = _AlterDataShare + 45;
        internal const int _RowFormatDelimited = _AlterDataShare + 46;
        internal const int _RowFormatSerde = _AlterDataShare + 47;
        internal const int _WithSerdeProperties = _AlterDataShare + 48;
        internal const int _Location = _AlterDataShare + 49;
        internal const int _PartitionedBy = _AlterDataShare + 50;
        internal const int _StoredAs = _AlterDataShare + 51;
        internal const int _TableProperties = _AlterDataShare + 52;
        internal const int _AsSelectTableContent = _AlterDataShare + 53;
        internal const int _TableElementListWithTrailingConstraints = _AlterDataShare + 54;
        internal const int _TrailingTableConstraint = _AlterDataShare + 55;
        internal const int _EncodeTableOption = _AlterDataShare + 56;
        internal const int _UserPasswordOption = _AlterDataShare + 57;
        internal const int _ViewWith = _AlterDataShare + 58;
        internal const int _AccountPrivilege = _AlterDataShare + 59;
        internal const int _NamespacePrivilege = _AlterDataShare + 60;
        internal const int _RLSPolicyClause = _AlterDataShare + 61;
        internal const int _ViaCatalogOption = _AlterDataShare + 62;
        internal const int _ExternalFunctionForPrivilege = _AlterDataShare + 63;
        internal const int _KeywordForPrivilege = _AlterDataShare + 64;
        internal const int _ForPrivilegeClause = _AlterDataShare + 65;
        internal const int _AllOrDefaultPrivilege = _AlterDataShare + 66;
        internal const int _ExternalObjectPrivilege = _AlterDataShare + 67;
        internal const int _LiteralExprPrivilege = _AlterDataShare + 68;
        internal const int _AlterDataSharePrivilege = _AlterDataShare + 69;
        internal const int _AlterDefaultPrivilege = _AlterDataShare + 70;
        internal const int _AlterTablePrivilege = _AlterDataShare + 71;
        internal const int _AlterUserPrivilege = _AlterDataShare + 72;
        internal const int _AnalyzePrivilege = _AlterDataShare + 73;
        internal const int _CancelPrivilege = _AlterDataShare + 74;
        internal const int _ColumnPrivileges = _AlterDataShare + 75;
        internal const int _CreateDataSharePrivilege = _AlterDataShare + 76;
        internal const int _CreateExternalFunctionPrivilege = _AlterDataShare + 77;
        internal const int _CreateFunctionPrivilege = _AlterDataShare + 78;
        internal const int _CreateLibraryPrivilege = _AlterDataShare + 79;
        internal const int _CreateModelPrivilege = _AlterDataShare + 80;
        internal const int _CreateProcedurePrivilege = _AlterDataShare + 81;
        internal const int _CreateSchemaPrivilege = _AlterDataShare + 82;
        internal const int _CreateViewPrivilege = _AlterDataShare + 83;
        internal const int _DropDataSharePrivilege = _AlterDataShare + 84;
        internal const int _DropLibraryPrivilege = _AlterDataShare + 85;
        internal const int _DropModelPrivilege = _AlterDataShare + 86;
        internal const int _DropSchemaPrivilege = _AlterDataShare + 87;
        internal const int _TruncateTablePrivilege = _AlterDataShare + 88;
        internal const int _VacuumPrivilege = _AlterDataShare + 89;
        internal const int _Privileges = _AlterDataShare + 90;
        internal const int _RLSPrivilege = _AlterDataShare + 91;
        internal const int _RoleListPrivilege = _AlterDataShare + 92;
        internal const int _ActionKeywordValue = _AlterDataShare + 93;
        internal const int _ObjectPrivilege = _AlterDataShare + 94;
        internal const int _CollateAttribute = _AlterDataShare + 95;
        internal const int _IamRoleClause = _AlterDataShare + 96;
        internal const int _AutoRefreshMaterializedOption = _AlterDataShare + 97;
        internal const int _PivotingForClause = _AlterDataShare + 98;
        internal const int _PivotingInClause = _AlterDataShare + 99;
        internal const int _PivotUnpivotBody = _AlterDataShare + 100;
        internal const int _PivotUnPivotQuery = _AlterDataShare + 101;
        internal const int _UnpivotObjectClause = _AlterDataShare + 102;
        internal const int _ExternalIdRoleOption = _AlterDataShare + 103;
        internal const int _SessionTimeoutRoleOption = _AlterDataShare + 104;
        internal const int _SyslogRoleOption = _AlterDataShare + 105;
        internal const int _WithRoleOption = _AlterDataShare + 106;
        internal const int _AllKeywordExpr = _AlterDataShare + 107;
        internal const int _AnalyzeStatement = _AlterDataShare + 108;
        internal const int _ApproximateCountFunction = _AlterDataShare + 109;
        internal const int _ApproximatePercentileDiscFunction = _AlterDataShare + 110;
        internal const int _AtAttributeAlias = _AlterDataShare + 111;
        internal const int _BackUpOption = _AlterDataShare + 112;
        internal const int _CancelCommand = _AlterDataShare + 113;
        internal const int _ContinueOrExitHandler = _AlterDataShare + 114;
        internal const int _CreateIdentityProvider = _AlterDataShare + 115;
        internal const int _DataFileInputFormat = _AlterDataShare + 116;
        internal const int _DataFileTypeFormat = _AlterDataShare + 117;
        internal const int _DistkeyOption = _AlterDataShare + 118;
        internal const int _DistStyleOption = _AlterDataShare + 119;
        /// <summary>
        /// _DropSchema here is 120, while _DropSchemaPrivilege above is 87. Kinds with related
        /// names are not placed next to each other, so each must be matched by its own id.
        /// </summary>
        internal const int _DropSchema = _AlterDataShare + 120;
        internal const int _MergeRemoveDuplicates = _AlterDataShare + 121;
        internal const int _MergeStatement = _AlterDataShare + 122;
        internal const int _NameAndParameters = _AlterDataShare + 123;
        internal const int _NonAtomic = _AlterDataShare + 124;
        internal const int _ObjectTransformFunction = _AlterDataShare + 125;
        internal const int _PartitionLocation = _AlterDataShare + 126;
        internal const int _PriorColumnExpr = _AlterDataShare + 127;
        internal const int _QuotaClause = _AlterDataShare + 128;
        internal const int _QuotaSize = _AlterDataShare + 129;
        internal const int _QuotaUnlimited = _AlterDataShare + 130;
        internal const int _SelectBody = _AlterDataShare + 131;
        internal const int _ShowProcedure = _AlterDataShare + 132;
        /// <summary>
        /// Sort-key related kinds are spread across several ids: 17, 44, 133 and 134 in this run,
        /// and _SortkeyOption at 176 outside it. Code that handles all of them has to list each id,
        /// because no range covers them.
        /// </summary>
        internal const int _SortkeyAuto = _AlterDataShare + 133;
        internal const int _SortkeyColumns = _AlterDataShare + 134;
        internal const int _Stat = _AlterDataShare + 135;
        internal const int _SysdateFunction = _AlterDataShare + 136;
        internal const int _TopClause = _AlterDataShare + 137;
        internal const int _EncryptedOption = _AlterDataShare + 138;
        internal const int _ManifestOption = _AlterDataShare + 139;
        internal const int _ParallelOption = _AlterDataShare + 140;
        internal const int _PartitionBy = _AlterDataShare + 141;
        internal const int _Unload = _AlterDataShare + 142;
        internal const int _UnloadFormat = _AlterDataShare + 143;
        internal const int _UnloadOptionAsLiteralValue = _AlterDataShare + 144;
        /// <summary>
        /// _UnloadOptionWithKeyword, at offset 145, is the last compound kind. Any kind appended
        /// after it must also raise LastCompoundValue to the new highest offset.
        /// </summary>
        internal const int _UnloadOptionWithKeyword = _AlterDataShare + 145;
        /// <summary>
        /// LastCompoundValue repeats the highest compound offset instead of adding one, so it names
        /// an existing kind (145, the same as _UnloadOptionWithKeyword) rather than a fresh id.
        /// Compound ids are therefore 0 through LastCompoundValue inclusive, which is 146 values.
        /// Unlike the other compound ids, it has no leading underscore and no public copy below.
        /// </summary>
        internal const int LastCompoundValue = _AlterDataShare + 145;
        
        /// 
        /// Define a unique identifier for common leaf tokens.
        /// 
        internal const int _ActionKeyword = LastCompoundValue + 1;

        /// <summary>
        /// Leaf ids follow the same pattern from a new base: _ActionKeyword is LastCompoundValue +
        /// 1 = 146, so this line is 147 and _YesOrNoKeyword is 173. The base is derived rather than
        /// written as a literal. Raising LastCompoundValue therefore shifts every leaf id and every
        /// later id up together, keeping the runs apart without editing this block.
        /// </summary>
        internal const int _AddOrRemoveKeyword = _ActionKeyword + 1;
        internal const int _AllOrDefaultKeyword = _ActionKeyword + 2;
        internal const int _AllOrPredicateKeyword = _ActionKeyword + 3;
        internal const int _AutoNoneKeyword = _ActionKeyword + 4;
        internal const int _CompoundInterleavedKeyword = _ActionKeyword + 5;
        internal const int _ContinueExitHandlerKeyword = _ActionKeyword + 6;
        internal const int _DataFileFormatKeyword = _ActionKeyword + 7;
        internal const int _DataUnitKeyword = _ActionKeyword + 8;
        internal const int _DistStyleOptionKeyword = _ActionKeyword + 9;
        internal const int _EncodingKeyword = _ActionKeyword + 10;
        internal const int _ExplainOrIgnoreKeyword = _ActionKeyword + 11;
        internal const int _ForPrivilegeKeyword = _ActionKeyword + 12;
        internal const int _FunctionOrFunctionsKeyword = _ActionKeyword + 13;
        /// <summary>
        /// The general _Keyword, _Operator and _Punctuator kinds sit among the specific keyword
        /// kinds, at 160, 164 and 165. Their place in the run comes only from their offsets.
        /// </summary>
        internal const int _Keyword = _ActionKeyword + 14;
        internal const int _LinesOrFieldsKeyword = _ActionKeyword + 15;
        internal const int _ObjectPrivilegeKeyword = _ActionKeyword + 16;
        internal const int _OnOffOrTrueFalseKeyword = _ActionKeyword + 17;
        internal const int _Operator = _ActionKeyword + 18;
        internal const int _Punctuator = _ActionKeyword + 19;
        internal const int _RestrictedOrUnrestrictedKeyword = _ActionKeyword + 20;
        internal const int _SensitiveOrInsensitiveKeyword = _ActionKeyword + 21;
        internal const int _SerializableOrSnapshotKeyword = _ActionKeyword + 22;
        internal const int _TableOrSchemaKeyword = _ActionKeyword + 23;
        internal const int _TableOrTablesKeyword = _ActionKeyword + 24;
        internal const int _TypeAliasKeyword = _ActionKeyword + 25;
        internal const int _UnloadOptionKeyword = _ActionKeyword + 26;
        internal const int _YesOrNoKeyword = _ActionKeyword + 27;
        /// <summary>
        /// _LastLeafValue repeats offset 27, the value of _YesOrNoKeyword (173), so leaf ids run
        /// from _ActionKeyword to _LastLeafValue inclusive, which is 28 values. A leaf appended as
        /// offset 28 would get 174. Unless this marker is raised to match, _RowFormatOption below
        /// would reuse that id.
        /// </summary>
        internal const int _LastLeafValue = _ActionKeyword + 27;

        
        /// <summary>
        /// _RowFormatOption starts a third run at _LastLeafValue + 1 = 174. That is outside both
        /// the compound range 0–145 and the leaf range 146–173, so a test for either range returns
        /// false for this kind and for the two after it.
        /// </summary>
        internal const int _RowFormatOption = _LastLeafValue + 1;
        
        /// <summary>
        /// These three ids chain off the one before rather than sharing one base: _Compound is 175
        /// and _SortkeyOption is 176.
        /// </summary>
        internal const int _Compound = _RowFormatOption + 1;
        internal const int _SortkeyOption = _Compound + 1;
        /// <summary>
        /// _LastValue equals _SortkeyOption, 176, the highest id in the class. Ids start at 0 with
        /// no gaps, so there are _LastValue + 1 = 177 distinct kinds, and a table indexed by id
        /// needs that many slots. Adding a kind after _SortkeyOption requires pointing _LastValue
        /// at the new kind.
        /// </summary>
        internal const int _LastValue = _SortkeyOption;

        /// <summary>
        /// The public fields repeat every internal constant except the three boundary markers, in
        /// the same order. They are static readonly rather than const, so other assemblies read
        /// each value when the field is accessed instead of copying the literal into their own
        /// compiled code. A renumbering here then reaches them once only this assembly is rebuilt.
        /// The internal constants remain for use inside this assembly, where switch case labels
        /// need compile-time constants that these fields cannot provide.
        /// </summary>
        public static readonly int AlterDataShare = _AlterDataShare;
        /// <summary>
        /// Each field takes the value of the constant with the same name without the underscore, so
        /// AlterDataShareFunctionClause is 1. A new kind needs both a constant above and a matching
        /// field here. The code does not check that the two are paired correctly.
        /// </summary>
        public static readonly int AlterDataShareFunctionClause = _AlterDataShareFunctionClause;
        public static readonly int AlterDataShareSchemaClause = _AlterDataShareSchemaClause;
        public static readonly int AlterDataShareTableClause = _AlterDataShareTableClause;
        public static readonly int SetIncludenewClause = _SetIncludenewClause;
        public static readonly int AlterAddPartition = _AlterAddPartition;
        public static readonly int AlterColumnEncode = _AlterColumnEncode;
        public static readonly int AlterDistKey = _AlterDistKey;
        public static readonly int AlterDiststyle = _AlterDiststyle;
        public static readonly int AlterDropPartition = _AlterDropPartition;
        public static readonly int AlterEncodeAuto = _AlterEncodeAuto;
        public static readonly int AlterMaskingForDatashares = _AlterMaskingForDatashares;
        public static readonly int AlterPartitionSetLocation = _AlterPartitionSetLocation;
        public static readonly int AlterRowLevelSecurity = _AlterRowLevelSecurity;
        public static readonly int AlterSetFileFormat = _AlterSetFileFormat;
        public static readonly int AlterSetLocation = _AlterSetLocation;
        public static readonly int AlterSetTableProperties = _AlterSetTableProperties;
        public static readonly int AlterSortkey = _AlterSortkey;
        public static readonly int ConjunctionType = _ConjunctionType;
        public static readonly int ForDataShares = _ForDataShares;
        public static readonly int CopyColumnList = _CopyColumnList;
        public static readonly int CopyFormat = _CopyFormat;
        public static readonly int CopyFromLocation = _CopyFromLocation;
        public static readonly int CopyOption = _CopyOption;
        public static readonly int CatalogSchemaAttribute = _CatalogSchemaAttribute;
        public static readonly int FromARNAttribute = _FromARNAttribute;
        public static readonly int FromDatashareAttribute = _FromDatashareAttribute;
        public static readonly int IsolationLevelAttribute = _IsolationLevelAttribute;
        public static readonly int CreateDataShare = _CreateDataShare;
        public static readonly int ManagedByClause = _ManagedByClause;
        public static readonly int SetPublicAccessibleClause = _SetPublicAccessibleClause;
        public static readonly int CreateExternalFunction = _CreateExternalFunction;
        public static readonly int CreateExternalFunctionStart = _CreateExternalFunctionStart;
        public static readonly int LambdaClause = _LambdaClause;
        public static readonly int MaxBatchRowsClause = _MaxBatchRowsClause;
        public static readonly int MaxBatchSizeClause = _MaxBatchSizeClause;
        public static readonly int RetryTimeoutClause = _RetryTimeoutClause;
        public static readonly int SageMakerClause = _SageMakerClause;
        public static readonly int MlFuncLanguageName = _MlFuncLanguageName;
        public static readonly int ModelBindingProperty = _ModelBindingProperty;
        public static readonly int ModelBindingRoutineBody = _ModelBindingRoutineBody;
        public static readonly int DistkeyColumnAttribute = _DistkeyColumnAttribute;
        public static readonly int EncodeColumnAttribute = _EncodeColumnAttribute;
        public static readonly int GeneratedAsIdentityBody = _GeneratedAsIdentityBody;
        public static readonly int SortkeyColumnAttribute = _SortkeyColumnAttribute;
        public static readonly int RowFormat = _RowFormat;
        public static readonly int RowFormatDelimited = _RowFormatDelimited;
        public static readonly int RowFormatSerde = _RowFormatSerde;
        public static readonly int WithSerdeProperties = _WithSerdeProperties;
        public static readonly int Location = _Location;
        public static readonly int PartitionedBy = _PartitionedBy;
        public static readonly int StoredAs = _StoredAs;
        public static readonly int TableProperties = _TableProperties;
        public static readonly int AsSelectTableContent = _AsSelectTableContent;
        public static readonly int TableElementListWithTrailingConstraints = _TableElementListWithTrailingConstraints;
        public static readonly int TrailingTableConstraint = _TrailingTableConstraint;
        public static readonly int EncodeTableOption = _EncodeTableOption;
        public static readonly int UserPasswordOption = _UserPasswordOption;
        public static readonly int ViewWith = _ViewWith;
        public static readonly int AccountPrivilege = _AccountPrivilege;
        public static readonly int NamespacePrivilege = _NamespacePrivilege;
        public static readonly int RLSPolicyClause = _RLSPolicyClause;
        public static readonly int ViaCatalogOption = _ViaCatalogOption;
        public static readonly int ExternalFunctionForPrivilege = _ExternalFunctionForPrivilege;
        /// <summary>
        /// KeywordForPrivilege (64) and ForPrivilegeClause (65) are compound kinds, while
        /// ForPrivilegeKeyword further down is the leaf kind 158. Only the run a field belongs to,
        /// not its wording, tells them apart.
        /// </summary>
        public static readonly int KeywordForPrivilege = _KeywordForPrivilege;
        public static readonly int ForPrivilegeClause = _ForPrivilegeClause;
        public static readonly int AllOrDefaultPrivilege = _AllOrDefaultPrivilege;
        public static readonly int ExternalObjectPrivilege = _ExternalObjectPrivilege;
        public static readonly int LiteralExprPrivilege = _LiteralExprPrivilege;
        public static readonly int AlterDataSharePrivilege = _AlterDataSharePrivilege;
        public static readonly int AlterDefaultPrivilege = _AlterDefaultPrivilege;
        public static readonly int AlterTablePrivilege = _AlterTablePrivilege;
        public static readonly int AlterUserPrivilege = _AlterUserPrivilege;
        public static readonly int AnalyzePrivilege = _AnalyzePrivilege;
        public static readonly int CancelPrivilege = _CancelPrivilege;
        public static readonly int ColumnPrivileges = _ColumnPrivileges;
        public static readonly int CreateDataSharePrivilege = _CreateDataSharePrivilege;
        public static readonly int CreateExternalFunctionPrivilege = _CreateExternalFunctionPrivilege;
        public static readonly int CreateFunctionPrivilege = _CreateFunctionPrivilege;
        public static readonly int CreateLibraryPrivilege = _CreateLibraryPrivilege;
        public static readonly int CreateModelPrivilege = _CreateModelPrivilege;
        public static readonly int CreateProcedurePrivilege = _CreateProcedurePrivilege;
        public static readonly int CreateSchemaPrivilege = _CreateSchemaPrivilege;
        public static readonly int CreateViewPrivilege = _CreateViewPrivilege;
        public static readonly int DropDataSharePrivilege = _DropDataSharePrivilege;
        public static readonly int DropLibraryPrivilege = _DropLibraryPrivilege;
        public static readonly int DropModelPrivilege = _DropModelPrivilege;
        public static readonly int DropSchemaPrivilege = _DropSchemaPrivilege;
        public static readonly int TruncateTablePrivilege = _TruncateTablePrivilege;
        public static readonly int VacuumPrivilege = _VacuumPrivilege;
        public static readonly int Privileges = _Privileges;
        public static readonly int RLSPrivilege = _RLSPrivilege;
        public static readonly int RoleListPrivilege = _RoleListPrivilege;
        /// <summary>
        /// ActionKeywordValue is the compound kind 93, distinct from the leaf kind ActionKeyword at
        /// 146 further down. Picking one for the other misclassifies a node without any compile
        /// error, since both are plain ints.
        /// </summary>
        public static readonly int ActionKeywordValue = _ActionKeywordValue;
        public static readonly int ObjectPrivilege = _ObjectPrivilege;
        public static readonly int CollateAttribute = _CollateAttribute;
        public static readonly int IamRoleClause = _IamRoleClause;
        public static readonly int AutoRefreshMaterializedOption = _AutoRefreshMaterializedOption;
        public static readonly int PivotingForClause = _PivotingForClause;
        public static readonly int PivotingInClause = _PivotingInClause;
        public static readonly int PivotUnpivotBody = _PivotUnpivotBody;
        public static readonly int PivotUnPivotQuery = _PivotUnPivotQuery;
        public static readonly int UnpivotObjectClause = _UnpivotObjectClause;
        public static readonly int ExternalIdRoleOption = _ExternalIdRoleOption;
        public static readonly int SessionTimeoutRoleOption = _SessionTimeoutRoleOption;
        public static readonly int SyslogRoleOption = _SyslogRoleOption;
        public static readonly int WithRoleOption = _WithRoleOption;
        public static readonly int AllKeywordExpr = _AllKeywordExpr;
        public static readonly int AnalyzeStatement = _AnalyzeStatement;
        public static readonly int ApproximateCountFunction = _ApproximateCountFunction;
        public static readonly int ApproximatePercentileDiscFunction = _ApproximatePercentileDiscFunction;
        public static readonly int AtAttributeAlias = _AtAttributeAlias;
        public static readonly int BackUpOption = _BackUpOption;
        public static readonly int CancelCommand = _CancelCommand;
        public static readonly int ContinueOrExitHandler = _ContinueOrExitHandler;
        public static readonly int CreateIdentityProvider = _CreateIdentityProvider;
        public static readonly int DataFileInputFormat = _DataFileInputFormat;
        public static readonly int DataFileTypeFormat = _DataFileTypeFormat;
        public static readonly int DistkeyOption = _DistkeyOption;
        /// <summary>
        /// DistStyleOption is the compound kind 119; DistStyleOptionKeyword below is the separate
        /// leaf kind 155.
        /// </summary>
        public static readonly int DistStyleOption = _DistStyleOption;
        public static readonly int DropSchema = _DropSchema;
        public static readonly int MergeRemoveDuplicates = _MergeRemoveDuplicates;
        public static readonly int MergeStatement = _MergeStatement;
        public static readonly int NameAndParameters = _NameAndParameters;
        public static readonly int NonAtomic = _NonAtomic;
        public static readonly int ObjectTransformFunction = _ObjectTransformFunction;
        public static readonly int PartitionLocation = _PartitionLocation;
        public static readonly int PriorColumnExpr = _PriorColumnExpr;
        public static readonly int QuotaClause = _QuotaClause;
        public static readonly int QuotaSize = _QuotaSize;
        public static readonly int QuotaUnlimited = _QuotaUnlimited;
        public static readonly int SelectBody = _SelectBody;
        public static readonly int ShowProcedure = _ShowProcedure;
        public static readonly int SortkeyAuto = _SortkeyAuto;
        public static readonly int SortkeyColumns = _SortkeyColumns;
        public static readonly int Stat = _Stat;
        public static readonly int SysdateFunction = _SysdateFunction;
        public static readonly int TopClause = _TopClause;
        public static readonly int EncryptedOption = _EncryptedOption;
        public static readonly int ManifestOption = _ManifestOption;
        public static readonly int ParallelOption = _ParallelOption;
        public static readonly int PartitionBy = _PartitionBy;
        public static readonly int Unload = _Unload;
        public static readonly int UnloadFormat = _UnloadFormat;
        public static readonly int UnloadOptionAsLiteralValue = _UnloadOptionAsLiteralValue;
        public static readonly int UnloadOptionWithKeyword = _UnloadOptionWithKeyword;
        /// <summary>
        /// Leaf fields start here: ActionKeyword reads 146, one above UnloadOptionWithKeyword at
        /// 145, the last compound field.
        /// </summary>
        public static readonly int ActionKeyword = _ActionKeyword;
        public static readonly int AddOrRemoveKeyword = _AddOrRemoveKeyword;
        public static readonly int AllOrDefaultKeyword = _AllOrDefaultKeyword;
        public static readonly int AllOrPredicateKeyword = _AllOrPredicateKeyword;
        public static readonly int AutoNoneKeyword = _AutoNoneKeyword;
        public static readonly int CompoundInterleavedKeyword = _CompoundInterleavedKeyword;
        public static readonly int ContinueExitHandlerKeyword = _ContinueExitHandlerKeyword;
        public static readonly int DataFileFormatKeyword = _DataFileFormatKeyword;
        public static readonly int DataUnitKeyword = _DataUnitKeyword;
        public static readonly int DistStyleOptionKeyword = _DistStyleOptionKeyword;
        public static readonly int EncodingKeyword = _EncodingKeyword;
        public static readonly int ExplainOrIgnoreKeyword = _ExplainOrIgnoreKeyword;
        public static readonly int ForPrivilegeKeyword = _ForPrivilegeKeyword;
        public static readonly int FunctionOrFunctionsKeyword = _FunctionOrFunctionsKeyword;
        public static readonly int Keyword = _Keyword;
        public static readonly int LinesOrFieldsKeyword = _LinesOrFieldsKeyword;
        public static readonly int ObjectPrivilegeKeyword = _ObjectPrivilegeKeyword;
        public static readonly int OnOffOrTrueFalseKeyword = _OnOffOrTrueFalseKeyword;
        public static readonly int Operator = _Operator;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int RestrictedOrUnrestrictedKeyword = _RestrictedOrUnrestrictedKeyword;
        public static readonly int SensitiveOrInsensitiveKeyword = _SensitiveOrInsensitiveKeyword;
        public static readonly int SerializableOrSnapshotKeyword = _SerializableOrSnapshotKeyword;
        public static readonly int TableOrSchemaKeyword = _TableOrSchemaKeyword;
        public static readonly int TableOrTablesKeyword = _TableOrTablesKeyword;
        public static readonly int TypeAliasKeyword = _TypeAliasKeyword;
        public static readonly int UnloadOptionKeyword = _UnloadOptionKeyword;
        public static readonly int YesOrNoKeyword = _YesOrNoKeyword;
        /// <summary>
        /// The last three fields copy the kinds that lie after the leaf run, 174 to 176. The only
        /// marker bounding them is _LastValue, which has no public copy.
        /// </summary>
        public static readonly int RowFormatOption = _RowFormatOption;
        /// <summary>
        /// Compound is the single kind 175, not a category. The compound kinds are the ids 0
        /// through 145, and this field's value is not among them.
        /// </summary>
        public static readonly int Compound = _Compound;
        /// <summary>
        /// SortkeyOption reads 176, equal to _LastValue, so it is the highest id a caller outside
        /// this class can see.
        /// </summary>
        public static readonly int SortkeyOption = _SortkeyOption;
    }
}
