/*
 * Builds a table of integer codes, each the PgConstants member of the same name with bit 16
 * (0x10000) ORed in, so a code carrying that bit can be told apart from the plain value it came
 * from. All members are static, and the class holds no instance state. Nothing has to be called in
 * any order, because the fields are filled once when the type is first initialized. Each field
 * reads only the private mask and its own PgConstants counterpart, so fields can be moved or added
 * without changing any other value. A base is recovered by clearing bit 16, as long as that base
 * never had the bit set.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// We tag constants, so to quickly identify the extended SyntaxTokenType
/// </summary>

[ExcludeFromCodeCoverage]
public class PgTaggedConstants
{
    /// <summary>
    /// Bit 16 of an int, decimal 65536, is the only thing added to each base. As a private const it
    /// is inlined into every initializer below, so its value is fixed before any field runs. Code
    /// outside this class cannot read it, so any test for the tag there needs its own copy of
    /// 0x10000. Changing it alters every code at once, and it must stay a bit that no base value
    /// uses, or tagged and plain codes stop being distinct.
    /// </summary>
    const int ExtentMask = 0x10000;
    /// <summary>
    /// The OR sets bit 16 and keeps every lower bit. For example, a base of 3 (0x00003) becomes
    /// 0x10003, which is 65539, and clearing bit 16 again with &amp; ~0x10000 gives back 3. If a
    /// base already had bit 16 set, the OR changes nothing, so its tagged and plain codes would be
    /// equal.
    /// </summary>
    public static readonly int AlterAggregate = ExtentMask | PgConstants.AlterAggregate;
    /// <summary>
    /// These are static readonly fields, not const, so they are computed when the type initializes
    /// rather than at compile time. As a result they cannot appear as case labels or in constant
    /// patterns, and code that matches on them has to compare with == or inside a when guard.
    /// </summary>
    public static readonly int AlterMaterializedView = ExtentMask | PgConstants.AlterMaterializedView;
    /// <summary>
    /// The runtime runs the static initializer once, before the first access to any field. Every
    /// reader therefore sees the same filled values, and no lock is needed to read them.
    /// </summary>
    public static readonly int AlterViewTablespaceStatement = ExtentMask | PgConstants.AlterViewTablespaceStatement;
    /// <summary>
    /// A negative base keeps its sign bit, because OR never clears bits. A base of -1 (all bits
    /// set) stays -1 after the OR, so it could not be told apart from its tagged form. Only bases
    /// with bit 16 clear, such as those in 0 to 0xFFFF, round-trip.
    /// </summary>
    public static readonly int AlterRoutineStatement = ExtentMask | PgConstants.AlterRoutineStatement;
    /// <summary>
    /// Bitwise OR cannot overflow, so no checked context or exception comes into play. A base of
    /// 0x7FFFFFFF already has bit 16 set and maps to itself, and every result is a valid int.
    /// </summary>
    public static readonly int AlterSchemaStatement = ExtentMask | PgConstants.AlterSchemaStatement;
    /// <summary>
    /// Two PgConstants members with the same value give two fields here with the same value too,
    /// because the low bits pass through unchanged. A lookup keyed on these codes would then see
    /// one key for both names.
    /// </summary>
    public static readonly int AddColumnTableConstraint = ExtentMask | PgConstants.AddColumnTableConstraint;
    /// <summary>
    /// Distinct bases below 0x10000 always give distinct codes, since only bit 16 is added: 0x0012
    /// and 0x0013 become 0x10012 and 0x10013.
    /// </summary>
    public static readonly int AddTableConstraintUsingIndex = ExtentMask | PgConstants.AddTableConstraintUsingIndex;
    /// <summary>
    /// (code &amp; 0x10000) != 0 tells whether a code carries the tag, and code &amp; ~0x10000
    /// returns the base under the same bit 16 precondition. Stripping with &amp; 0xFFFF agrees with
    /// &amp; ~0x10000 only while the base fits in 16 bits.
    /// </summary>
    public static readonly int AddTableElement = ExtentMask | PgConstants.AddTableElement;
    /// <summary>
    /// Worked case for a base above 16 bits: 0x20005 tags to 0x30005. Then &amp; ~0x10000 restores
    /// 0x20005, while &amp; 0xFFFF would give 5 and lose the upper bits.
    /// </summary>
    public static readonly int AlterColumnAddGenerated = ExtentMask | PgConstants.AlterColumnAddGenerated;
    public static readonly int AlterColumnDataTypeClause = ExtentMask | PgConstants.AlterColumnDataTypeClause;
    public static readonly int AlterColumnSetCompression = ExtentMask | PgConstants.AlterColumnSetCompression;
    public static readonly int AlterColumnSetResetAttribute = ExtentMask | PgConstants.AlterColumnSetResetAttribute;
    public static readonly int AlterColumnSetStatistics = ExtentMask | PgConstants.AlterColumnSetStatistics;
    public static readonly int AlterColumnSetStorage = ExtentMask | PgConstants.AlterColumnSetStorage;
    public static readonly int AlterTableAccessMethod = ExtentMask | PgConstants.AlterTableAccessMethod;
    public static readonly int AlterTableActionElement = ExtentMask | PgConstants.AlterTableActionElement;
    public static readonly int AlterTableAttachPartition = ExtentMask | PgConstants.AlterTableAttachPartition;
    public static readonly int AlterTableClusterOnIndex = ExtentMask | PgConstants.AlterTableClusterOnIndex;
    public static readonly int AlterTableDetachPartition = ExtentMask | PgConstants.AlterTableDetachPartition;
    public static readonly int AlterTableEnableDisableRowLevel = ExtentMask | PgConstants.AlterTableEnableDisableRowLevel;
    public static readonly int AlterTableEnableDisableRule = ExtentMask | PgConstants.AlterTableEnableDisableRule;
    public static readonly int AlterTableEnableDisableTrigger = ExtentMask | PgConstants.AlterTableEnableDisableTrigger;
    public static readonly int AlterTableEnableDisableTriggerValue = ExtentMask | PgConstants.AlterTableEnableDisableTriggerValue;
    public static readonly int AlterTableForceRowLevel = ExtentMask | PgConstants.AlterTableForceRowLevel;
    public static readonly int AlterTableInheritTable = ExtentMask | PgConstants.AlterTableInheritTable;
    public static readonly int AlterTableNotOf = ExtentMask | PgConstants.AlterTableNotOf;
    public static readonly int AlterTableOfTypeName = ExtentMask | PgConstants.AlterTableOfTypeName;
    public static readonly int AlterTableOwnerTo = ExtentMask | PgConstants.AlterTableOwnerTo;
    public static readonly int AlterTableReplicaIdentity = ExtentMask | PgConstants.AlterTableReplicaIdentity;
    public static readonly int AlterTableSetLogged = ExtentMask | PgConstants.AlterTableSetLogged;
    public static readonly int AlterTableSetResetStorageParameter = ExtentMask | PgConstants.AlterTableSetResetStorageParameter;
    public static readonly int AlterTableSetSchema = ExtentMask | PgConstants.AlterTableSetSchema;
    public static readonly int AlterTableSetTablespace = ExtentMask | PgConstants.AlterTableSetTablespace;
    public static readonly int AlterTableSetWithout = ExtentMask | PgConstants.AlterTableSetWithout;
    /// <summary>
    /// Field order carries no meaning. Each initializer reads only ExtentMask and one PgConstants
    /// member, so moving this field above AlterAggregate, for example, leaves every value the same.
    /// </summary>
    public static readonly int AlterTableStatement = ExtentMask | PgConstants.AlterTableStatement;
    public static readonly int AlterTableTablespaceStatement = ExtentMask | PgConstants.AlterTableTablespaceStatement;
    public static readonly int AlterTableValidateConstraint = ExtentMask | PgConstants.AlterTableValidateConstraint;
    /// <summary>
    /// Fields are grouped here by name, not by value. The numeric order of the codes follows the
    /// PgConstants values, so sorting or range checks on these codes cannot assume the layout of
    /// this list.
    /// </summary>
    public static readonly int DependsOnExtension = ExtentMask | PgConstants.DependsOnExtension;
    public static readonly int DropGenerationExpressionClause = ExtentMask | PgConstants.DropGenerationExpressionClause;
    public static readonly int DropIdentityPropertyClause = ExtentMask | PgConstants.DropIdentityPropertyClause;
    public static readonly int DropTableConstraintDefinition = ExtentMask | PgConstants.DropTableConstraintDefinition;
    public static readonly int EnableDisableReplicaAlways = ExtentMask | PgConstants.EnableDisableReplicaAlways;
    /// <summary>
    /// OwnerTo, OwnerToOption, AlterTableOwnerTo and AlterViewOwnerTo each take their own
    /// PgConstants member. They are only as distinct here as their bases are in PgConstants.
    /// </summary>
    public static readonly int OwnerTo = ExtentMask | PgConstants.OwnerTo;
    public static readonly int OwnerToOption = ExtentMask | PgConstants.OwnerToOption;
    public static readonly int RenameToOption = ExtentMask | PgConstants.RenameToOption;
    public static readonly int ResetOption = ExtentMask | PgConstants.ResetOption;
    public static readonly int SetSchema = ExtentMask | PgConstants.SetSchema;
    public static readonly int SetSchemaOption = ExtentMask | PgConstants.SetSchemaOption;
    /// <summary>
    /// Tagging an already tagged value again, as in ExtentMask | PgTaggedConstants.AddValue,
    /// returns it unchanged. Double tagging therefore does no harm, but it also leaves no trace.
    /// </summary>
    public static readonly int AddValue = ExtentMask | PgConstants.AddValue;
    public static readonly int AfterOrBeforeStatement = ExtentMask | PgConstants.AfterOrBeforeStatement;
    public static readonly int AlterAttributeElement = ExtentMask | PgConstants.AlterAttributeElement;
    public static readonly int RenameAttributeTo = ExtentMask | PgConstants.RenameAttributeTo;
    public static readonly int RenameValue = ExtentMask | PgConstants.RenameValue;
    /// <summary>
    /// The AlterView fields in this run follow the same rule as all the others: each field's value
    /// depends on one base alone.
    /// </summary>
    public static readonly int AlterViewAlterColumn = ExtentMask | PgConstants.AlterViewAlterColumn;
    public static readonly int AlterViewAlterColumnDrop = ExtentMask | PgConstants.AlterViewAlterColumnDrop;
    public static readonly int AlterViewAlterColumnSet = ExtentMask | PgConstants.AlterViewAlterColumnSet;
    public static readonly int AlterViewOwnerTo = ExtentMask | PgConstants.AlterViewOwnerTo;
    public static readonly int AlterViewRename = ExtentMask | PgConstants.AlterViewRename;
    public static readonly int AlterViewSetResetExpression = ExtentMask | PgConstants.AlterViewSetResetExpression;
    public static readonly int AlterViewSetSchema = ExtentMask | PgConstants.AlterViewSetSchema;
    /// <summary>
    /// Comparing a plain PgConstants value with a field here by == gives false whenever the base
    /// had bit 16 clear, because the two differ in exactly that bit. Mixing the two sets in one
    /// comparison needs the tag added or removed first.
    /// </summary>
    public static readonly int AnalyzeSkipLocked = ExtentMask | PgConstants.AnalyzeSkipLocked;
    public static readonly int AnalyzeSpecification = ExtentMask | PgConstants.AnalyzeSpecification;
    public static readonly int AnalyzeStatement = ExtentMask | PgConstants.AnalyzeStatement;
    public static readonly int AnalyzeTableColumn = ExtentMask | PgConstants.AnalyzeTableColumn;
    public static readonly int AnalyzeVerbose = ExtentMask | PgConstants.AnalyzeVerbose;
    public static readonly int AggregateSignatureAll = ExtentMask | PgConstants.AggregateSignatureAll;
    public static readonly int AggregateSignatureArgType = ExtentMask | PgConstants.AggregateSignatureArgType;
    public static readonly int AggregateSignatureOrderBy = ExtentMask | PgConstants.AggregateSignatureOrderBy;
    /// <summary>
    /// Every field is a plain int rather than an enum member, so the compiler does not stop a
    /// tagged code from being passed where a plain one is expected. Bit 16 is the only marker of
    /// which set a value came from.
    /// </summary>
    public static readonly int CommentOnAccess = ExtentMask | PgConstants.CommentOnAccess;
    public static readonly int CommentOnAggregate = ExtentMask | PgConstants.CommentOnAggregate;
    public static readonly int CommentOnCast = ExtentMask | PgConstants.CommentOnCast;
    public static readonly int CommentOnConstraint = ExtentMask | PgConstants.CommentOnConstraint;
    public static readonly int CommentOnEvent = ExtentMask | PgConstants.CommentOnEvent;
    public static readonly int CommentOnForeign = ExtentMask | PgConstants.CommentOnForeign;
    public static readonly int CommentOnLanguage = ExtentMask | PgConstants.CommentOnLanguage;
    public static readonly int CommentOnLargeObject = ExtentMask | PgConstants.CommentOnLargeObject;
    public static readonly int CommentOnObject = ExtentMask | PgConstants.CommentOnObject;
    public static readonly int CommentOnObjectOn = ExtentMask | PgConstants.CommentOnObjectOn;
    public static readonly int CommentOnOperator = ExtentMask | PgConstants.CommentOnOperator;
    public static readonly int CommentOnOperatorFunction = ExtentMask | PgConstants.CommentOnOperatorFunction;
    public static readonly int CommentOnOperatorUsing = ExtentMask | PgConstants.CommentOnOperatorUsing;
    public static readonly int CommentOnText = ExtentMask | PgConstants.CommentOnText;
    public static readonly int CommentOnTransform = ExtentMask | PgConstants.CommentOnTransform;
    /// <summary>
    /// Initializers run top to bottom in text order when the type initializes. Because none of them
    /// reads another field of this class, that order cannot change any result.
    /// </summary>
    public static readonly int CopyCsvForceNotNull = ExtentMask | PgConstants.CopyCsvForceNotNull;
    public static readonly int CopyCsvForceQuote = ExtentMask | PgConstants.CopyCsvForceQuote;
    public static readonly int CopyFromProgram = ExtentMask | PgConstants.CopyFromProgram;
    public static readonly int CopyFromStdin = ExtentMask | PgConstants.CopyFromStdin;
    public static readonly int CopyFromStdout = ExtentMask | PgConstants.CopyFromStdout;
    public static readonly int CopyWithDelimiter = ExtentMask | PgConstants.CopyWithDelimiter;
    public static readonly int CopyWithEncoding = ExtentMask | PgConstants.CopyWithEncoding;
    public static readonly int CopyWithEscape = ExtentMask | PgConstants.CopyWithEscape;
    public static readonly int CopyWithForceNotNull = ExtentMask | PgConstants.CopyWithForceNotNull;
    public static readonly int CopyWithForceNull = ExtentMask | PgConstants.CopyWithForceNull;
    public static readonly int CopyWithForceQuote = ExtentMask | PgConstants.CopyWithForceQuote;
    public static readonly int CopyWithFormat = ExtentMask | PgConstants.CopyWithFormat;
    public static readonly int CopyWithFreeze = ExtentMask | PgConstants.CopyWithFreeze;
    public static readonly int CopyWithHeader = ExtentMask | PgConstants.CopyWithHeader;
    public static readonly int CopyWithHeaderExpr = ExtentMask | PgConstants.CopyWithHeaderExpr;
    public static readonly int CopyWithNull = ExtentMask | PgConstants.CopyWithNull;
    public static readonly int CopyWithQuote = ExtentMask | PgConstants.CopyWithQuote;
    /// <summary>
    /// If a base were 0x00FF (255), the tagged value would be 0x100FF, which is 65791. Adding 65536
    /// gives the same number here, because OR and addition agree whenever bit 16 of the base is
    /// clear.
    /// </summary>
    public static readonly int CopyBinaryOption = ExtentMask | PgConstants.CopyBinaryOption;
    public static readonly int CopyCsvClauseOption = ExtentMask | PgConstants.CopyCsvClauseOption;
    public static readonly int CopyDelimitersOption = ExtentMask | PgConstants.CopyDelimitersOption;
    public static readonly int CopyFromOrToClauseOption = ExtentMask | PgConstants.CopyFromOrToClauseOption;
    public static readonly int CopyWhereClauseOption = ExtentMask | PgConstants.CopyWhereClauseOption;
    public static readonly int CopyWithClauseOption = ExtentMask | PgConstants.CopyWithClauseOption;
    public static readonly int CopyWithOption = ExtentMask | PgConstants.CopyWithOption;
    public static readonly int CopyColumnOption = ExtentMask | PgConstants.CopyColumnOption;
    public static readonly int CopyQueryOption = ExtentMask | PgConstants.CopyQueryOption;
    public static readonly int CopyStatement = ExtentMask | PgConstants.CopyStatement;
    /// <summary>
    /// The class is public and not static, so it can be instantiated, but an instance carries no
    /// fields of its own. Every read goes through the type name.
    /// </summary>
    public static readonly int AggregateArgument = ExtentMask | PgConstants.AggregateArgument;
    public static readonly int AggregateArgumentListClause = ExtentMask | PgConstants.AggregateArgumentListClause;
    public static readonly int AggregateExpressionOption = ExtentMask | PgConstants.AggregateExpressionOption;
    public static readonly int AggregateFinalFuncModifyOption = ExtentMask | PgConstants.AggregateFinalFuncModifyOption;
    public static readonly int AggregateNameOption = ExtentMask | PgConstants.AggregateNameOption;
    public static readonly int AggregateOption = ExtentMask | PgConstants.AggregateOption;
    public static readonly int AggregateParallelOption = ExtentMask | PgConstants.AggregateParallelOption;
    public static readonly int AggregateTypeOption = ExtentMask | PgConstants.AggregateTypeOption;
    public static readonly int AggregateOptionClause = ExtentMask | PgConstants.AggregateOptionClause;
    public static readonly int AggregateOrderBy = ExtentMask | PgConstants.AggregateOrderBy;
    /// <summary>
    /// The first read of any one field initializes all of them together, so that first access pays
    /// for the whole table. Later reads are plain static loads.
    /// </summary>
    public static readonly int CreateAggregateStatement = ExtentMask | PgConstants.CreateAggregateStatement;
    public static readonly int EncodingAttribute = ExtentMask | PgConstants.EncodingAttribute;
    public static readonly int OwnerAttribute = ExtentMask | PgConstants.OwnerAttribute;
    /// <summary>
    /// If a PgConstants member is removed or renamed, the matching line here fails to compile,
    /// which keeps the two lists in step.
    /// </summary>
    public static readonly int CostClause = ExtentMask | PgConstants.CostClause;
    public static readonly int CreateFunction = ExtentMask | PgConstants.CreateFunction;
    public static readonly int LeakproofClause = ExtentMask | PgConstants.LeakproofClause;
    public static readonly int ParallelClause = ExtentMask | PgConstants.ParallelClause;
    public static readonly int ReturnBehaviorClause = ExtentMask | PgConstants.ReturnBehaviorClause;
    public static readonly int RoutineBodyDollarTag = ExtentMask | PgConstants.RoutineBodyDollarTag;
    public static readonly int RowsClause = ExtentMask | PgConstants.RowsClause;
    public static readonly int SupportFunctionClause = ExtentMask | PgConstants.SupportFunctionClause;
    public static readonly int WindowRoutineClause = ExtentMask | PgConstants.WindowRoutineClause;
    /// <summary>
    /// Some names come in both clause and keyword forms, such as ParallelClause above and
    /// ParallelKeyword further down. Each takes its own base, and the tag does not relate them to
    /// each other.
    /// </summary>
    public static readonly int CreateGroup = ExtentMask | PgConstants.CreateGroup;
    public static readonly int CreateIndex = ExtentMask | PgConstants.CreateIndex;
    public static readonly int NullsDistinctOption = ExtentMask | PgConstants.NullsDistinctOption;
    public static readonly int OpClass = ExtentMask | PgConstants.OpClass;
    public static readonly int TableIndexDefinition = ExtentMask | PgConstants.TableIndexDefinition;
    public static readonly int UnloggedStartOption = ExtentMask | PgConstants.UnloggedStartOption;
    /// <summary>
    /// The values never change after initialization, so these fields can be read from many threads
    /// at once.
    /// </summary>
    public static readonly int CheckColumnConstraint = ExtentMask | PgConstants.CheckColumnConstraint;
    public static readonly int ColumnConstraintDeferrable = ExtentMask | PgConstants.ColumnConstraintDeferrable;
    public static readonly int ColumnConstraintGenerated = ExtentMask | PgConstants.ColumnConstraintGenerated;
    public static readonly int ColumnConstraintInitially = ExtentMask | PgConstants.ColumnConstraintInitially;
    public static readonly int GeneratedAsStored = ExtentMask | PgConstants.GeneratedAsStored;
    public static readonly int NoInheritOption = ExtentMask | PgConstants.NoInheritOption;
    public static readonly int UniqueColumnConstraint = ExtentMask | PgConstants.UniqueColumnConstraint;
    /// <summary>
    /// Tagging is not addition in general. Base 0x10002 already has bit 16 set, so OR gives
    /// 0x10002, while adding 0x10000 would give 0x20002. Keep using OR so that tagging twice has no
    /// effect.
    /// </summary>
    public static readonly int DropCommitAction = ExtentMask | PgConstants.DropCommitAction;
    public static readonly int Inherits = ExtentMask | PgConstants.Inherits;
    public static readonly int PartitionBy = ExtentMask | PgConstants.PartitionBy;
    public static readonly int PartitionByElement = ExtentMask | PgConstants.PartitionByElement;
    public static readonly int TableSpace = ExtentMask | PgConstants.TableSpace;
    public static readonly int Using = ExtentMask | PgConstants.Using;
    public static readonly int WithClause = ExtentMask | PgConstants.WithClause;
    public static readonly int WithOutClause = ExtentMask | PgConstants.WithOutClause;
    public static readonly int IncludeParameter = ExtentMask | PgConstants.IncludeParameter;
    public static readonly int UsingParameter = ExtentMask | PgConstants.UsingParameter;
    public static readonly int WithParameter = ExtentMask | PgConstants.WithParameter;
    /// <summary>
    /// Hash-based collections keyed on these ints treat a tagged code and its plain base as
    /// separate keys, as long as the base is below 0x10000, so both can sit in one table without
    /// colliding.
    /// </summary>
    public static readonly int AsSubqueryTableContent = ExtentMask | PgConstants.AsSubqueryTableContent;
    public static readonly int BoundExpr = ExtentMask | PgConstants.BoundExpr;
    public static readonly int BoundSpecFromTo = ExtentMask | PgConstants.BoundSpecFromTo;
    public static readonly int BoundSpecFromToBody = ExtentMask | PgConstants.BoundSpecFromToBody;
    public static readonly int BoundSpecIn = ExtentMask | PgConstants.BoundSpecIn;
    public static readonly int BoundSpecWith = ExtentMask | PgConstants.BoundSpecWith;
    /// <summary>
    /// Default is an ordinary identifier that takes PgConstants.Default; it has nothing to do with
    /// the C# default keyword. If its base were 0, the tagged value would be exactly 0x10000, the
    /// mask itself.
    /// </summary>
    public static readonly int Default = ExtentMask | PgConstants.Default;
    public static readonly int ExcludeElement = ExtentMask | PgConstants.ExcludeElement;
    public static readonly int ForValues = ExtentMask | PgConstants.ForValues;
    public static readonly int LikeOption = ExtentMask | PgConstants.LikeOption;
    public static readonly int NullsClause = ExtentMask | PgConstants.NullsClause;
    public static readonly int OfTypeName = ExtentMask | PgConstants.OfTypeName;
    public static readonly int PartitionOf = ExtentMask | PgConstants.PartitionOf;
    public static readonly int UnloggedTableScope = ExtentMask | PgConstants.UnloggedTableScope;
    public static readonly int WithOptions = ExtentMask | PgConstants.WithOptions;
    /// <summary>
    /// ExcludeFromCodeCoverage applies to the whole class, so coverage tools skip these
    /// initializers and will not show whether any single field is ever read.
    /// </summary>
    public static readonly int CheckTableConstraint = ExtentMask | PgConstants.CheckTableConstraint;
    public static readonly int ExcludeBody = ExtentMask | PgConstants.ExcludeBody;
    public static readonly int ExcludeConstraintDefinition = ExtentMask | PgConstants.ExcludeConstraintDefinition;
    public static readonly int UniqueConstraintDefinition = ExtentMask | PgConstants.UniqueConstraintDefinition;
    public static readonly int UsingIndexMethod = ExtentMask | PgConstants.UsingIndexMethod;
    public static readonly int CreateUser = ExtentMask | PgConstants.CreateUser;
    public static readonly int WithViewParameters = ExtentMask | PgConstants.WithViewParameters;
    /// <summary>
    /// No field is derived from another tagged field, so an error in one initializer cannot spread
    /// to the rest.
    /// </summary>
    public static readonly int CursorDeclare = ExtentMask | PgConstants.CursorDeclare;
    public static readonly int CursorOpen = ExtentMask | PgConstants.CursorOpen;
    public static readonly int CursorOpenBound = ExtentMask | PgConstants.CursorOpenBound;
    public static readonly int CursorOpenBoundValue = ExtentMask | PgConstants.CursorOpenBoundValue;
    public static readonly int Reference = ExtentMask | PgConstants.Reference;
    /// <summary>
    /// (code &amp; ~0x10000) == PgConstants.ActionValue matches both the plain and the tagged code
    /// for that name in one test, provided the base has bit 16 clear.
    /// </summary>
    public static readonly int ActionValue = ExtentMask | PgConstants.ActionValue;
    public static readonly int AllPrivileges = ExtentMask | PgConstants.AllPrivileges;
    public static readonly int AllSchemaPrivilegesObject = ExtentMask | PgConstants.AllSchemaPrivilegesObject;
    public static readonly int AlterSystemPrivilege = ExtentMask | PgConstants.AlterSystemPrivilege;
    public static readonly int ForeignDataWrapperPrivileges = ExtentMask | PgConstants.ForeignDataWrapperPrivileges;
    public static readonly int ForeignServerPrivileges = ExtentMask | PgConstants.ForeignServerPrivileges;
    public static readonly int GrantedByBody = ExtentMask | PgConstants.GrantedByBody;
    public static readonly int GroupRoleName = ExtentMask | PgConstants.GroupRoleName;
    public static readonly int LargeObjectPrivileges = ExtentMask | PgConstants.LargeObjectPrivileges;
    public static readonly int RoleSpecification = ExtentMask | PgConstants.RoleSpecification;
    public static readonly int WithAdminOption = ExtentMask | PgConstants.WithAdminOption;
    /// <summary>
    /// Masked equality in numbers: 0x10007 &amp; ~0x10000 is 7, and 7 &amp; ~0x10000 is also 7, so
    /// both compare equal to a base of 7.
    /// </summary>
    public static readonly int DeallocatePrepared = ExtentMask | PgConstants.DeallocatePrepared;
    public static readonly int PrepareStatement = ExtentMask | PgConstants.PrepareStatement;
    /// <summary>
    /// FunctionCast, IsDistinctFrom, LowerUpperSubscript and VariadicFunctionExpr each keep their
    /// base's low bits exactly, so their relative order among themselves matches the PgConstants
    /// values.
    /// </summary>
    public static readonly int FunctionCast = ExtentMask | PgConstants.FunctionCast;
    public static readonly int IsDistinctFrom = ExtentMask | PgConstants.IsDistinctFrom;
    public static readonly int LowerUpperSubscript = ExtentMask | PgConstants.LowerUpperSubscript;
    public static readonly int VariadicFunctionExpr = ExtentMask | PgConstants.VariadicFunctionExpr;
    public static readonly int Foreach = ExtentMask | PgConstants.Foreach;
    public static readonly int SliceClause = ExtentMask | PgConstants.SliceClause;
    public static readonly int TableOrQueryFactor = ExtentMask | PgConstants.TableOrQueryFactor;
    public static readonly int InsertValuesDefaultValues = ExtentMask | PgConstants.InsertValuesDefaultValues;
    /// <summary>
    /// The run from AccessExclusive to ShareUpdateExclusive is tagged like every other field. This
    /// class sets no ordering between their codes, so comparing them with &lt; or &gt; reflects
    /// only their PgConstants values.
    /// </summary>
    public static readonly int AccessExclusive = ExtentMask | PgConstants.AccessExclusive;
    public static readonly int AccessShare = ExtentMask | PgConstants.AccessShare;
    public static readonly int Exclusive = ExtentMask | PgConstants.Exclusive;
    public static readonly int RowExclusive = ExtentMask | PgConstants.RowExclusive;
    public static readonly int RowShare = ExtentMask | PgConstants.RowShare;
    public static readonly int Share = ExtentMask | PgConstants.Share;
    public static readonly int ShareRowExclusive = ExtentMask | PgConstants.ShareRowExclusive;
    public static readonly int ShareUpdateExclusive = ExtentMask | PgConstants.ShareUpdateExclusive;
    /// <summary>
    /// LockMode and LockTable sit next to the mode names only by position in the text, and no bit
    /// here links them to those modes.
    /// </summary>
    public static readonly int LockMode = ExtentMask | PgConstants.LockMode;
    public static readonly int LockTable = ExtentMask | PgConstants.LockTable;
    public static readonly int MergeDoNothingSpecification = ExtentMask | PgConstants.MergeDoNothingSpecification;
    /// <summary>
    /// Operator names in this run map one-to-one to their bases. Nothing in the codes marks arity
    /// or kind, so telling a binary from a unary operator cannot be done by a bit test on these
    /// values.
    /// </summary>
    public static readonly int AdjacentOperator = ExtentMask | PgConstants.AdjacentOperator;
    public static readonly int AllTopKeyOperator = ExtentMask | PgConstants.AllTopKeyOperator;
    public static readonly int AndQueryOperator = ExtentMask | PgConstants.AndQueryOperator;
    public static readonly int AnyTopKeyOperator = ExtentMask | PgConstants.AnyTopKeyOperator;
    public static readonly int ArePararellOperator = ExtentMask | PgConstants.ArePararellOperator;
    public static readonly int ArePerpendicularOperator = ExtentMask | PgConstants.ArePerpendicularOperator;
    public static readonly int AreTheSameOperator = ExtentMask | PgConstants.AreTheSameOperator;
    public static readonly int ClosestPointOperator = ExtentMask | PgConstants.ClosestPointOperator;
    public static readonly int DeleteFieldOperator = ExtentMask | PgConstants.DeleteFieldOperator;
    public static readonly int DistanceBetweenOperator = ExtentMask | PgConstants.DistanceBetweenOperator;
    public static readonly int ExclusiveOrOperator = ExtentMask | PgConstants.ExclusiveOrOperator;
    public static readonly int ExponentiationOperator = ExtentMask | PgConstants.ExponentiationOperator;
    public static readonly int ExtendAboveOperator = ExtentMask | PgConstants.ExtendAboveOperator;
    public static readonly int ExtendBelowOperator = ExtentMask | PgConstants.ExtendBelowOperator;
    public static readonly int ExtendLeftOperator = ExtentMask | PgConstants.ExtendLeftOperator;
    public static readonly int ExtendRightOperator = ExtentMask | PgConstants.ExtendRightOperator;
    public static readonly int ExtractNOperator = ExtentMask | PgConstants.ExtractNOperator;
    public static readonly int ExtractNTextOperator = ExtentMask | PgConstants.ExtractNTextOperator;
    public static readonly int ExtractSubObjectOperator = ExtentMask | PgConstants.ExtractSubObjectOperator;
    public static readonly int ExtractSubObjectTextOperator = ExtentMask | PgConstants.ExtractSubObjectTextOperator;
    public static readonly int IsAboveOperator = ExtentMask | PgConstants.IsAboveOperator;
    public static readonly int IsBelowOperator = ExtentMask | PgConstants.IsBelowOperator;
    public static readonly int IsTopKeyOperator = ExtentMask | PgConstants.IsTopKeyOperator;
    public static readonly int LeftContainedOperator = ExtentMask | PgConstants.LeftContainedOperator;
    public static readonly int MatchInsensitiveOperator = ExtentMask | PgConstants.MatchInsensitiveOperator;
    public static readonly int MatchQueryOperator = ExtentMask | PgConstants.MatchQueryOperator;
    public static readonly int MatchSensitiveOperator = ExtentMask | PgConstants.MatchSensitiveOperator;
    public static readonly int NotMatchInsensitiveOperator = ExtentMask | PgConstants.NotMatchInsensitiveOperator;
    public static readonly int NotMatchSensitiveOperator = ExtentMask | PgConstants.NotMatchSensitiveOperator;
    public static readonly int ObjectIntersectOperator = ExtentMask | PgConstants.ObjectIntersectOperator;
    public static readonly int PathAnyItemOperator = ExtentMask | PgConstants.PathAnyItemOperator;
    public static readonly int PathCheckOperator = ExtentMask | PgConstants.PathCheckOperator;
    public static readonly int RightContainedOperator = ExtentMask | PgConstants.RightContainedOperator;
    public static readonly int StrictAboveOperator = ExtentMask | PgConstants.StrictAboveOperator;
    public static readonly int StrictBelowOperator = ExtentMask | PgConstants.StrictBelowOperator;
    public static readonly int SubNetLeftEqualOperator = ExtentMask | PgConstants.SubNetLeftEqualOperator;
    public static readonly int SubNetRightEqualOperator = ExtentMask | PgConstants.SubNetRightEqualOperator;
    public static readonly int UserDefinedOperation = ExtentMask | PgConstants.UserDefinedOperation;
    /// <summary>
    /// For any base from 0 to 0x7FFFFFFF, the result stays non-negative, since ORing bit 16 into a
    /// non-negative int cannot set the sign bit.
    /// </summary>
    public static readonly int AbsoluteOperator = ExtentMask | PgConstants.AbsoluteOperator;
    public static readonly int CenterPointOperator = ExtentMask | PgConstants.CenterPointOperator;
    public static readonly int CubeRootOperator = ExtentMask | PgConstants.CubeRootOperator;
    public static readonly int IsHorizontalOperator = ExtentMask | PgConstants.IsHorizontalOperator;
    public static readonly int IsVerticalOperator = ExtentMask | PgConstants.IsVerticalOperator;
    public static readonly int NegatesQueryOperator = ExtentMask | PgConstants.NegatesQueryOperator;
    public static readonly int NumberOfPointsOperator = ExtentMask | PgConstants.NumberOfPointsOperator;
    public static readonly int SquareRootOperator = ExtentMask | PgConstants.SquareRootOperator;
    public static readonly int TotalLengthOperator = ExtentMask | PgConstants.TotalLengthOperator;
    /// <summary>
    /// Changing the mask would shift every code at once, so any code stored outside the running
    /// program would no longer match a field after such a change.
    /// </summary>
    public static readonly int AliasParameter = ExtentMask | PgConstants.AliasParameter;
    public static readonly int ArgumentAssignment = ExtentMask | PgConstants.ArgumentAssignment;
    public static readonly int AssignmentExpression = ExtentMask | PgConstants.AssignmentExpression;
    public static readonly int AssignStat = ExtentMask | PgConstants.AssignStat;
    public static readonly int ColumnCompression = ExtentMask | PgConstants.ColumnCompression;
    public static readonly int ColumnStorage = ExtentMask | PgConstants.ColumnStorage;
    public static readonly int CommonTableExpression = ExtentMask | PgConstants.CommonTableExpression;
    public static readonly int ConfigurationParameterClause = ExtentMask | PgConstants.ConfigurationParameterClause;
    public static readonly int ConflictAction = ExtentMask | PgConstants.ConflictAction;
    public static readonly int ConflictTarget = ExtentMask | PgConstants.ConflictTarget;
    public static readonly int CreateDatabase = ExtentMask | PgConstants.CreateDatabase;
    /// <summary>
    /// Delete is an ordinary field name that takes PgConstants.Delete, just like the statement
    /// names next to it.
    /// </summary>
    public static readonly int Delete = ExtentMask | PgConstants.Delete;
    public static readonly int DoStatement = ExtentMask | PgConstants.DoStatement;
    public static readonly int DropFunction = ExtentMask | PgConstants.DropFunction;
    public static readonly int DropIndex = ExtentMask | PgConstants.DropIndex;
    public static readonly int DropProcedure = ExtentMask | PgConstants.DropProcedure;
    public static readonly int ExprByQuery = ExtentMask | PgConstants.ExprByQuery;
    public static readonly int ForLockingClause = ExtentMask | PgConstants.ForLockingClause;
    public static readonly int ForQueryOrExecute = ExtentMask | PgConstants.ForQueryOrExecute;
    public static readonly int ForRangeBody = ExtentMask | PgConstants.ForRangeBody;
    public static readonly int ForTypeClause = ExtentMask | PgConstants.ForTypeClause;
    public static readonly int FromCurrentClause = ExtentMask | PgConstants.FromCurrentClause;
    public static readonly int IndexExpressionName = ExtentMask | PgConstants.IndexExpressionName;
    public static readonly int InsertIntoBody = ExtentMask | PgConstants.InsertIntoBody;
    public static readonly int LanguageKeyword = ExtentMask | PgConstants.LanguageKeyword;
    public static readonly int LanguageLiteral = ExtentMask | PgConstants.LanguageLiteral;
    public static readonly int LimitClauseAll = ExtentMask | PgConstants.LimitClauseAll;
    public static readonly int LocalVariableDeclare = ExtentMask | PgConstants.LocalVariableDeclare;
    public static readonly int LockKeyShare = ExtentMask | PgConstants.LockKeyShare;
    public static readonly int LockNoKeyUpdate = ExtentMask | PgConstants.LockNoKeyUpdate;
    public static readonly int LockShare = ExtentMask | PgConstants.LockShare;
    public static readonly int MaterializedStatement = ExtentMask | PgConstants.MaterializedStatement;
    public static readonly int NotNullStatement = ExtentMask | PgConstants.NotNullStatement;
    public static readonly int NotValid = ExtentMask | PgConstants.NotValid;
    public static readonly int NoWait = ExtentMask | PgConstants.NoWait;
    public static readonly int NullPredicateIsOrNotNull = ExtentMask | PgConstants.NullPredicateIsOrNotNull;
    public static readonly int OnConflictClause = ExtentMask | PgConstants.OnConflictClause;
    public static readonly int OnConstraintClause = ExtentMask | PgConstants.OnConstraintClause;
    public static readonly int OnlyTableClause = ExtentMask | PgConstants.OnlyTableClause;
    public static readonly int OutputExpression = ExtentMask | PgConstants.OutputExpression;
    public static readonly int OwnedByName = ExtentMask | PgConstants.OwnedByName;
    public static readonly int ParameterDeclarationValue = ExtentMask | PgConstants.ParameterDeclarationValue;
    public static readonly int ParameterDefaultExpr = ExtentMask | PgConstants.ParameterDefaultExpr;
    public static readonly int PercRowTypeOrTypeAttribute = ExtentMask | PgConstants.PercRowTypeOrTypeAttribute;
    public static readonly int PerformQuery = ExtentMask | PgConstants.PerformQuery;
    public static readonly int RefreshMaterializedView = ExtentMask | PgConstants.RefreshMaterializedView;
    public static readonly int ReturningClause = ExtentMask | PgConstants.ReturningClause;
    public static readonly int ReturnsDataType = ExtentMask | PgConstants.ReturnsDataType;
    public static readonly int RowLevelSecurity = ExtentMask | PgConstants.RowLevelSecurity;
    public static readonly int RowsFromStatement = ExtentMask | PgConstants.RowsFromStatement;
    public static readonly int SetClause = ExtentMask | PgConstants.SetClause;
    public static readonly int SetData = ExtentMask | PgConstants.SetData;
    public static readonly int SetResetExpression = ExtentMask | PgConstants.SetResetExpression;
    public static readonly int SkipLocked = ExtentMask | PgConstants.SkipLocked;
    public static readonly int Stat = ExtentMask | PgConstants.Stat;
    public static readonly int TableClause = ExtentMask | PgConstants.TableClause;
    public static readonly int TimestampLiteral = ExtentMask | PgConstants.TimestampLiteral;
    public static readonly int TriggerExecuteFunction = ExtentMask | PgConstants.TriggerExecuteFunction;
    public static readonly int UsingIndex = ExtentMask | PgConstants.UsingIndex;
    public static readonly int UsingItem = ExtentMask | PgConstants.UsingItem;
    public static readonly int UsingOperator = ExtentMask | PgConstants.UsingOperator;
    public static readonly int ValuesQuery = ExtentMask | PgConstants.ValuesQuery;
    public static readonly int VariadicParameterMode = ExtentMask | PgConstants.VariadicParameterMode;
    public static readonly int WhenClause = ExtentMask | PgConstants.WhenClause;
    /// <summary>
    /// BetweenPredicatePart2, LikePredicate and Predicate keep their bases' low bits, so a tagged
    /// code and its base differ by exactly 65536 whenever bit 16 of that base is clear.
    /// </summary>
    public static readonly int BetweenPredicatePart2 = ExtentMask | PgConstants.BetweenPredicatePart2;
    public static readonly int LikePredicate = ExtentMask | PgConstants.LikePredicate;
    public static readonly int Predicate = ExtentMask | PgConstants.Predicate;
    /// <summary>
    /// Procedure-related names follow the same pattern, and a new one needs a PgConstants member of
    /// the same name before a line can be added here.
    /// </summary>
    public static readonly int AtomicProcedureBody = ExtentMask | PgConstants.AtomicProcedureBody;
    public static readonly int CompoundStat = ExtentMask | PgConstants.CompoundStat;
    public static readonly int CreateProcedure = ExtentMask | PgConstants.CreateProcedure;
    public static readonly int ExternalSecurityClause = ExtentMask | PgConstants.ExternalSecurityClause;
    public static readonly int SetClauseRoutineCharacteristic = ExtentMask | PgConstants.SetClauseRoutineCharacteristic;
    public static readonly int TransformClause = ExtentMask | PgConstants.TransformClause;
    /// <summary>
    /// RaiseStat and the Return fields next to it are independent of Stat and CompoundStat; sharing
    /// part of a name implies no shared bits.
    /// </summary>
    public static readonly int RaiseStat = ExtentMask | PgConstants.RaiseStat;
    public static readonly int ReturnExecuteCommand = ExtentMask | PgConstants.ReturnExecuteCommand;
    public static readonly int ReturnNextExpression = ExtentMask | PgConstants.ReturnNextExpression;
    public static readonly int ReturnQuery = ExtentMask | PgConstants.ReturnQuery;
    /// <summary>
    /// The role option fields are tagged one by one, so a code test can pick out any single option
    /// but not the whole group with one mask.
    /// </summary>
    public static readonly int AdminRoleOption = ExtentMask | PgConstants.AdminRoleOption;
    public static readonly int ConnectionLimitOption = ExtentMask | PgConstants.ConnectionLimitOption;
    public static readonly int InGroupRoleOption = ExtentMask | PgConstants.InGroupRoleOption;
    public static readonly int InRoleRoleOption = ExtentMask | PgConstants.InRoleRoleOption;
    public static readonly int KeywordRoleOption = ExtentMask | PgConstants.KeywordRoleOption;
    public static readonly int PasswordRoleOption = ExtentMask | PgConstants.PasswordRoleOption;
    public static readonly int SysidRoleOption = ExtentMask | PgConstants.SysidRoleOption;
    public static readonly int UserNameRoleOption = ExtentMask | PgConstants.UserNameRoleOption;
    public static readonly int ValidUntilRoleOption = ExtentMask | PgConstants.ValidUntilRoleOption;
    public static readonly int WithRoleOption = ExtentMask | PgConstants.WithRoleOption;
    /// <summary>
    /// These query-part fields, like all the others, hold the same value for the life of the
    /// program once the type has initialized.
    /// </summary>
    public static readonly int AsColumnDefinition = ExtentMask | PgConstants.AsColumnDefinition;
    public static readonly int IntoClause = ExtentMask | PgConstants.IntoClause;
    public static readonly int NestedQuery = ExtentMask | PgConstants.NestedQuery;
    public static readonly int OnExpression = ExtentMask | PgConstants.OnExpression;
    public static readonly int SelectExpr = ExtentMask | PgConstants.SelectExpr;
    public static readonly int SetQuantifierDistinct = ExtentMask | PgConstants.SetQuantifierDistinct;
    public static readonly int NameWithAsterisk = ExtentMask | PgConstants.NameWithAsterisk;
    public static readonly int RevokeOperationOption = ExtentMask | PgConstants.RevokeOperationOption;
    public static readonly int TruncateTableStatement = ExtentMask | PgConstants.TruncateTableStatement;
    /// <summary>
    /// Type-related names such as ArrayType and SimpleDataType are tagged independently of
    /// GeometryTypeKeyword and PseudoTypeKeyword below, even though their names overlap.
    /// </summary>
    public static readonly int ArraySizeType = ExtentMask | PgConstants.ArraySizeType;
    public static readonly int ArrayType = ExtentMask | PgConstants.ArrayType;
    public static readonly int BitStringLiteralExpr = ExtentMask | PgConstants.BitStringLiteralExpr;
    public static readonly int BitVaryingType = ExtentMask | PgConstants.BitVaryingType;
    public static readonly int DollarStringLiteralExpr = ExtentMask | PgConstants.DollarStringLiteralExpr;
    public static readonly int EStringLiteralExpr = ExtentMask | PgConstants.EStringLiteralExpr;
    public static readonly int GeometryType = ExtentMask | PgConstants.GeometryType;
    public static readonly int GeometryTypeParameters = ExtentMask | PgConstants.GeometryTypeParameters;
    public static readonly int ObjectIdentifierType = ExtentMask | PgConstants.ObjectIdentifierType;
    public static readonly int PseudoTypes = ExtentMask | PgConstants.PseudoTypes;
    public static readonly int SimpleDataType = ExtentMask | PgConstants.SimpleDataType;
    public static readonly int VarbitType = ExtentMask | PgConstants.VarbitType;
    /// <summary>
    /// The three Update fields are independent of UpdateRowClause's neighbours elsewhere; each
    /// value depends on its own base only.
    /// </summary>
    public static readonly int UpdateRowClause = ExtentMask | PgConstants.UpdateRowClause;
    public static readonly int UpdateTargetName = ExtentMask | PgConstants.UpdateTargetName;
    public static readonly int UpdateTargetOnly = ExtentMask | PgConstants.UpdateTargetOnly;
    /// <summary>
    /// Keyword-named fields carry the same single tag bit as the node-kind names above. The bit
    /// marks only that a code came from this class, not whether it names a keyword or a node.
    /// </summary>
    public static readonly int ActionKeyword = ExtentMask | PgConstants.ActionKeyword;
    public static readonly int AfterOrBeforeKeyword = ExtentMask | PgConstants.AfterOrBeforeKeyword;
    public static readonly int AggregateOptionKeyword = ExtentMask | PgConstants.AggregateOptionKeyword;
    public static readonly int AllSchemaObjectKeyword = ExtentMask | PgConstants.AllSchemaObjectKeyword;
    public static readonly int AllUserKeyword = ExtentMask | PgConstants.AllUserKeyword;
    public static readonly int AnalyseOrAnalyzeKeyword = ExtentMask | PgConstants.AnalyseOrAnalyzeKeyword;
    public static readonly int ClassFamilyKeyword = ExtentMask | PgConstants.ClassFamilyKeyword;
    public static readonly int ClusterOidsKeyword = ExtentMask | PgConstants.ClusterOidsKeyword;
    public static readonly int CommentOnObjectKeyword = ExtentMask | PgConstants.CommentOnObjectKeyword;
    public static readonly int CommentOnObjectOnKeyword = ExtentMask | PgConstants.CommentOnObjectOnKeyword;
    public static readonly int CommentOnTextKeyword = ExtentMask | PgConstants.CommentOnTextKeyword;
    public static readonly int ConcurrentlyFinalizeKeyword = ExtentMask | PgConstants.ConcurrentlyFinalizeKeyword;
    public static readonly int CreateUserKeyword = ExtentMask | PgConstants.CreateUserKeyword;
    public static readonly int DataTableKeyword = ExtentMask | PgConstants.DataTableKeyword;
    public static readonly int DefaultFullNothingKeyword = ExtentMask | PgConstants.DefaultFullNothingKeyword;
    public static readonly int DeferredOrImmediateKeyword = ExtentMask | PgConstants.DeferredOrImmediateKeyword;
    public static readonly int DeleteOrPreserveKeyword = ExtentMask | PgConstants.DeleteOrPreserveKeyword;
    public static readonly int ExcludeOperatorProcessor = ExtentMask | PgConstants.ExcludeOperatorProcessor;
    public static readonly int FinalFuncModifyKeyword = ExtentMask | PgConstants.FinalFuncModifyKeyword;
    public static readonly int FirstOrLastKeyword = ExtentMask | PgConstants.FirstOrLastKeyword;
    public static readonly int GeometryTypeKeyword = ExtentMask | PgConstants.GeometryTypeKeyword;
    public static readonly int GlobalOrLocalKeyword = ExtentMask | PgConstants.GlobalOrLocalKeyword;
    public static readonly int InOrVariadicKeyword = ExtentMask | PgConstants.InOrVariadicKeyword;
    public static readonly int IsOrNotKeyword = ExtentMask | PgConstants.IsOrNotKeyword;
    /// <summary>
    /// Keyword takes PgConstants.Keyword; like Operator and Punctuator below, it is a single value
    /// rather than a mask over the *Keyword fields.
    /// </summary>
    public static readonly int Keyword = ExtentMask | PgConstants.Keyword;
    public static readonly int LanguageNameKeyword = ExtentMask | PgConstants.LanguageNameKeyword;
    public static readonly int LikeOperator = ExtentMask | PgConstants.LikeOperator;
    public static readonly int LikeOptionKeyword = ExtentMask | PgConstants.LikeOptionKeyword;
    public static readonly int LoggedUnloggedKeyword = ExtentMask | PgConstants.LoggedUnloggedKeyword;
    public static readonly int MaxvalueOrMinvalueKeyword = ExtentMask | PgConstants.MaxvalueOrMinvalueKeyword;
    public static readonly int ObjectIdentifierTypeKeyword = ExtentMask | PgConstants.ObjectIdentifierTypeKeyword;
    /// <summary>
    /// Operator and UserDefinedOperator each hold their own tagged value, and neither is a
    /// combination of the operator fields above.
    /// </summary>
    public static readonly int Operator = ExtentMask | PgConstants.Operator;
    public static readonly int OwnerToKeyword = ExtentMask | PgConstants.OwnerToKeyword;
    public static readonly int ParallelKeyword = ExtentMask | PgConstants.ParallelKeyword;
    public static readonly int PredicateKeyword = ExtentMask | PgConstants.PredicateKeyword;
    public static readonly int PseudoTypeKeyword = ExtentMask | PgConstants.PseudoTypeKeyword;
    /// <summary>
    /// Punctuator is tagged like the rest, so a test for it must compare against this field or
    /// against the base with bit 16 added.
    /// </summary>
    public static readonly int Punctuator = ExtentMask | PgConstants.Punctuator;
    public static readonly int RaiseLevelKeyword = ExtentMask | PgConstants.RaiseLevelKeyword;
    public static readonly int RangeOrListOrHashKeyword = ExtentMask | PgConstants.RangeOrListOrHashKeyword;
    public static readonly int ReferenceKeyword = ExtentMask | PgConstants.ReferenceKeyword;
    public static readonly int ReplicaAlwaysKeyword = ExtentMask | PgConstants.ReplicaAlwaysKeyword;
    public static readonly int RoleSpecificationKeyword = ExtentMask | PgConstants.RoleSpecificationKeyword;
    public static readonly int RowTypeOrTypeKeyword = ExtentMask | PgConstants.RowTypeOrTypeKeyword;
    public static readonly int SelectIntoKeyword = ExtentMask | PgConstants.SelectIntoKeyword;
    public static readonly int SetResetKeyword = ExtentMask | PgConstants.SetResetKeyword;
    public static readonly int SetStorageKeyword = ExtentMask | PgConstants.SetStorageKeyword;
    public static readonly int TypeAliasKeyword = ExtentMask | PgConstants.TypeAliasKeyword;
    public static readonly int UserDefinedOperator = ExtentMask | PgConstants.UserDefinedOperator;
    public static readonly int CompoundAssignmentOperator = ExtentMask | PgConstants.CompoundAssignmentOperator;
    public static readonly int UsingOperatorProcessor = ExtentMask | PgConstants.UsingOperatorProcessor;
    /// <summary>
    /// BitStringLiteral, DollarStringLiteral and EStringLiteral are separate from
    /// BitStringLiteralExpr, DollarStringLiteralExpr and EStringLiteralExpr above. Each pair has
    /// its own bases, so their tagged codes differ only if those bases differ.
    /// </summary>
    public static readonly int BitStringLiteral = ExtentMask | PgConstants.BitStringLiteral;
    public static readonly int DollarStringLiteral = ExtentMask | PgConstants.DollarStringLiteral;
    public static readonly int EStringLiteral = ExtentMask | PgConstants.EStringLiteral;
    /// <summary>
    /// AlterViewAlterColumnSetOrDrop and the names after it come after related fields in the text,
    /// but values do not depend on position, so they need not sit next to those fields.
    /// </summary>
    public static readonly int AlterViewAlterColumnSetOrDrop = ExtentMask | PgConstants.AlterViewAlterColumnSetOrDrop;
    public static readonly int AggregateSignature = ExtentMask | PgConstants.AggregateSignature;
    public static readonly int WithTableOption = ExtentMask | PgConstants.WithTableOption;
    public static readonly int IndexParameters = ExtentMask | PgConstants.IndexParameters;
    public static readonly int ForValuesOrDefault = ExtentMask | PgConstants.ForValuesOrDefault;
    public static readonly int PartitionBoundySpec = ExtentMask | PgConstants.PartitionBoundySpec;
    /// <summary>
    /// BinaryOperatorBase and UnaryExpr are single tagged values like every other field. No
    /// operator field above is derived from them.
    /// </summary>
    public static readonly int BinaryOperatorBase = ExtentMask | PgConstants.BinaryOperatorBase;
    public static readonly int UnaryExpr = ExtentMask | PgConstants.UnaryExpr;
    public static readonly int Compound = ExtentMask | PgConstants.Compound;
    public static readonly int LanguageName = ExtentMask | PgConstants.LanguageName;
    public static readonly int LockStrength = ExtentMask | PgConstants.LockStrength;
    public static readonly int SetQuery = ExtentMask | PgConstants.SetQuery;
    /// <summary>
    /// WaitOption is the last field. A new one added below takes the same ExtentMask | PgConstants
    /// form, and nothing else in the class needs to change for it.
    /// </summary>
    public static readonly int WaitOption = ExtentMask | PgConstants.WaitOption;
}
