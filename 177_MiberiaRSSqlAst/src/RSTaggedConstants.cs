/*
 * Builds a second, tagged set of integer codes from the codes in RSConstants by OR-ing each one
 * with a single fixed bit held in ExtentMask. Each public field carries the same name as the
 * RSConstants member it reads, and the comments group the fields into extent tags for alter, copy,
 * create, grant/revoke, keyword, other and unload constructs, then into plain tags. All values are
 * computed when the class's static fields are initialized and never change after that. The class
 * has no methods; other code reads these fields and compares them with the codes it holds.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast;

/// <summary>
/// ExtentTags are unimportant.
/// However, it is important to differentiate extents for tags, as this is what the transformations hook into
/// </summary>
[ExcludeFromCodeCoverage]
public class RSTaggedConstants
{
    /// <summary>
    /// The mask is the single bit 17 (0x00020000, decimal 131072). OR-ing keeps every other bit of
    /// the base code and forces this bit on. For a base code of 0x2A, the tagged value is
    /// 0x0002002A. If a base code already has bit 17 set, OR changes nothing and the tagged value
    /// equals the base. Because the mask is const, the compiler inlines it, so the field
    /// initializers below do not depend on where it is declared.
    /// </summary>
    private const int ExtentMask = 0x00020000;

    // Alter extent tags
    public static readonly int AlterDataShare = ExtentMask | RSConstants.AlterDataShare;
    /// <summary>
    /// These fields are static readonly rather than const, so each one reads its RSConstants member
    /// at run time, once, during type initialization. If an RSConstants value changes, the tagged
    /// value follows it without any edit here. Because the fields are not constants, they cannot
    /// appear as switch case labels. Code can only compare against them with == or with a when
    /// guard.
    /// </summary>
    public static readonly int AlterDataShareFunctionClause = ExtentMask | RSConstants.AlterDataShareFunctionClause;
    /// <summary>
    /// Two tagged values collide only if their base codes differ solely in bit 17. Base codes that
    /// already differ elsewhere stay distinct after the OR. Keeping the base codes unique outside
    /// bit 17 keeps every tag in this class unique.
    /// </summary>
    public static readonly int AlterDataShareSchemaClause = ExtentMask | RSConstants.AlterDataShareSchemaClause;
    public static readonly int AlterDataShareTableClause = ExtentMask | RSConstants.AlterDataShareTableClause;
    public static readonly int SetIncludenewClause = ExtentMask | RSConstants.SetIncludenewClause;
    public static readonly int AlterAddPartition = ExtentMask | RSConstants.AlterAddPartition;
    /// <summary>
    /// A tagged value compares unequal to its RSConstants counterpart whenever that counterpart
    /// lacks bit 17. A comparison must therefore use the same set, tagged or plain, that the value
    /// under test came from.
    /// </summary>
    public static readonly int AlterColumnEncode = ExtentMask | RSConstants.AlterColumnEncode;
    public static readonly int AlterDistKey = ExtentMask | RSConstants.AlterDistKey;
    public static readonly int AlterDiststyle = ExtentMask | RSConstants.AlterDiststyle;
    public static readonly int AlterDropPartition = ExtentMask | RSConstants.AlterDropPartition;
    public static readonly int AlterEncodeAuto = ExtentMask | RSConstants.AlterEncodeAuto;
    public static readonly int AlterMaskingForDatashares = ExtentMask | RSConstants.AlterMaskingForDatashares;
    public static readonly int AlterPartitionSetLocation = ExtentMask | RSConstants.AlterPartitionSetLocation;
    public static readonly int AlterRowLevelSecurity = ExtentMask | RSConstants.AlterRowLevelSecurity;
    public static readonly int AlterSetFileFormat = ExtentMask | RSConstants.AlterSetFileFormat;
    public static readonly int AlterSetLocation = ExtentMask | RSConstants.AlterSetLocation;
    public static readonly int AlterSetTableProperties = ExtentMask | RSConstants.AlterSetTableProperties;
    /// <summary>
    /// The base code can be recovered with value &amp; ~0x00020000, but only if the base lacked bit
    /// 17 to begin with. If the base already had that bit, masking it off yields a different
    /// number.
    /// </summary>
    public static readonly int AlterSortkey = ExtentMask | RSConstants.AlterSortkey;

    // AST extent tags
    public static readonly int ConjunctionType = ExtentMask | RSConstants.ConjunctionType;
    /// <summary>
    /// The order of declarations has no effect on any value. Each initializer depends only on the
    /// inlined mask and on a member of another class, not on fields declared earlier in this class.
    /// </summary>
    public static readonly int ForDataShares = ExtentMask | RSConstants.ForDataShares;

    // Copy extent tags
    public static readonly int CopyColumnList = ExtentMask | RSConstants.CopyColumnList;
    public static readonly int CopyFormat = ExtentMask | RSConstants.CopyFormat;
    /// <summary>
    /// The copy group follows the same one-to-one pattern as the other groups. To add a tag,
    /// declare the base code in RSConstants and add a line here with the same name, OR-ed with
    /// ExtentMask.
    /// </summary>
    public static readonly int CopyFromLocation = ExtentMask | RSConstants.CopyFromLocation;
    public static readonly int CopyOption = ExtentMask | RSConstants.CopyOption;

    // Create extent tags
    public static readonly int CatalogSchemaAttribute = ExtentMask | RSConstants.CatalogSchemaAttribute;
    public static readonly int FromARNAttribute = ExtentMask | RSConstants.FromARNAttribute;
    public static readonly int FromDatashareAttribute = ExtentMask | RSConstants.FromDatashareAttribute;
    public static readonly int IsolationLevelAttribute = ExtentMask | RSConstants.IsolationLevelAttribute;
    /// <summary>
    /// The fields are int, and OR cannot overflow. Because the mask does not touch the sign bit, a
    /// negative base code stays negative, and a non-negative one stays non-negative.
    /// </summary>
    public static readonly int CreateDataShare = ExtentMask | RSConstants.CreateDataShare;
    public static readonly int ManagedByClause = ExtentMask | RSConstants.ManagedByClause;
    public static readonly int SetPublicAccessibleClause = ExtentMask | RSConstants.SetPublicAccessibleClause;
    public static readonly int CreateExternalFunction = ExtentMask | RSConstants.CreateExternalFunction;
    public static readonly int CreateExternalFunctionStart = ExtentMask | RSConstants.CreateExternalFunctionStart;
    public static readonly int LambdaClause = ExtentMask | RSConstants.LambdaClause;
    public static readonly int MaxBatchRowsClause = ExtentMask | RSConstants.MaxBatchRowsClause;
    public static readonly int MaxBatchSizeClause = ExtentMask | RSConstants.MaxBatchSizeClause;
    public static readonly int RetryTimeoutClause = ExtentMask | RSConstants.RetryTimeoutClause;
    public static readonly int SageMakerClause = ExtentMask | RSConstants.SageMakerClause;
    public static readonly int MlFuncLanguageName = ExtentMask | RSConstants.MlFuncLanguageName;
    public static readonly int ModelBindingProperty = ExtentMask | RSConstants.ModelBindingProperty;
    public static readonly int ModelBindingRoutineBody = ExtentMask | RSConstants.ModelBindingRoutineBody;
    public static readonly int DistkeyColumnAttribute = ExtentMask | RSConstants.DistkeyColumnAttribute;
    public static readonly int EncodeColumnAttribute = ExtentMask | RSConstants.EncodeColumnAttribute;
    /// <summary>
    /// Reading any of these fields triggers initialization of RSConstants if it has not run yet. So
    /// RSConstants must be able to initialize without first reading this class; otherwise a tagged
    /// field could read a base value that is not yet set.
    /// </summary>
    public static readonly int GeneratedAsIdentityBody = ExtentMask | RSConstants.GeneratedAsIdentityBody;
    public static readonly int SortkeyColumnAttribute = ExtentMask | RSConstants.SortkeyColumnAttribute;
    public static readonly int RowFormat = ExtentMask | RSConstants.RowFormat;
    public static readonly int RowFormatDelimited = ExtentMask | RSConstants.RowFormatDelimited;
    public static readonly int RowFormatSerde = ExtentMask | RSConstants.RowFormatSerde;
    public static readonly int WithSerdeProperties = ExtentMask | RSConstants.WithSerdeProperties;
    public static readonly int Location = ExtentMask | RSConstants.Location;
    public static readonly int PartitionedBy = ExtentMask | RSConstants.PartitionedBy;
    public static readonly int StoredAs = ExtentMask | RSConstants.StoredAs;
    public static readonly int TableProperties = ExtentMask | RSConstants.TableProperties;
    public static readonly int AsSelectTableContent = ExtentMask | RSConstants.AsSelectTableContent;
    public static readonly int TableElementListWithTrailingConstraints = ExtentMask | RSConstants.TableElementListWithTrailingConstraints;
    public static readonly int TrailingTableConstraint = ExtentMask | RSConstants.TrailingTableConstraint;
    public static readonly int EncodeTableOption = ExtentMask | RSConstants.EncodeTableOption;
    public static readonly int UserPasswordOption = ExtentMask | RSConstants.UserPasswordOption;
    public static readonly int ViewWith = ExtentMask | RSConstants.ViewWith;

    // Grant/Revoke extent tags
    public static readonly int AccountPrivilege = ExtentMask | RSConstants.AccountPrivilege;
    public static readonly int NamespacePrivilege = ExtentMask | RSConstants.NamespacePrivilege;
    /// <summary>
    /// The grant/revoke group is the largest. Each privilege constant here is just its base code
    /// with bit 17 added, for example a base of 0x10 becomes 0x00020010.
    /// </summary>
    public static readonly int RLSPolicyClause = ExtentMask | RSConstants.RLSPolicyClause;
    public static readonly int ViaCatalogOption = ExtentMask | RSConstants.ViaCatalogOption;
    public static readonly int ExternalFunctionForPrivilege = ExtentMask | RSConstants.ExternalFunctionForPrivilege;
    public static readonly int KeywordForPrivilege = ExtentMask | RSConstants.KeywordForPrivilege;
    public static readonly int ForPrivilegeClause = ExtentMask | RSConstants.ForPrivilegeClause;
    public static readonly int AllOrDefaultPrivilege = ExtentMask | RSConstants.AllOrDefaultPrivilege;
    public static readonly int ExternalObjectPrivilege = ExtentMask | RSConstants.ExternalObjectPrivilege;
    public static readonly int LiteralExprPrivilege = ExtentMask | RSConstants.LiteralExprPrivilege;
    public static readonly int AlterDataSharePrivilege = ExtentMask | RSConstants.AlterDataSharePrivilege;
    public static readonly int AlterDefaultPrivilege = ExtentMask | RSConstants.AlterDefaultPrivilege;
    public static readonly int AlterTablePrivilege = ExtentMask | RSConstants.AlterTablePrivilege;
    public static readonly int AlterUserPrivilege = ExtentMask | RSConstants.AlterUserPrivilege;
    public static readonly int AnalyzePrivilege = ExtentMask | RSConstants.AnalyzePrivilege;
    public static readonly int CancelPrivilege = ExtentMask | RSConstants.CancelPrivilege;
    public static readonly int ColumnPrivileges = ExtentMask | RSConstants.ColumnPrivileges;
    public static readonly int CreateDataSharePrivilege = ExtentMask | RSConstants.CreateDataSharePrivilege;
    public static readonly int CreateExternalFunctionPrivilege = ExtentMask | RSConstants.CreateExternalFunctionPrivilege;
    public static readonly int CreateFunctionPrivilege = ExtentMask | RSConstants.CreateFunctionPrivilege;
    public static readonly int CreateLibraryPrivilege = ExtentMask | RSConstants.CreateLibraryPrivilege;
    public static readonly int CreateModelPrivilege = ExtentMask | RSConstants.CreateModelPrivilege;
    public static readonly int CreateProcedurePrivilege = ExtentMask | RSConstants.CreateProcedurePrivilege;
    public static readonly int CreateSchemaPrivilege = ExtentMask | RSConstants.CreateSchemaPrivilege;
    public static readonly int CreateViewPrivilege = ExtentMask | RSConstants.CreateViewPrivilege;
    public static readonly int DropDataSharePrivilege = ExtentMask | RSConstants.DropDataSharePrivilege;
    public static readonly int DropLibraryPrivilege = ExtentMask | RSConstants.DropLibraryPrivilege;
    public static readonly int DropModelPrivilege = ExtentMask | RSConstants.DropModelPrivilege;
    public static readonly int DropSchemaPrivilege = ExtentMask | RSConstants.DropSchemaPrivilege;
    public static readonly int TruncateTablePrivilege = ExtentMask | RSConstants.TruncateTablePrivilege;
    public static readonly int VacuumPrivilege = ExtentMask | RSConstants.VacuumPrivilege;
    /// <summary>
    /// Privileges and RoleListPrivilege sit in the same group as the individual privilege kinds.
    /// Nothing in this class nests them or relates one to another; each is an independent integer.
    /// </summary>
    public static readonly int Privileges = ExtentMask | RSConstants.Privileges;
    public static readonly int RLSPrivilege = ExtentMask | RSConstants.RLSPrivilege;
    public static readonly int RoleListPrivilege = ExtentMask | RSConstants.RoleListPrivilege;

    // Keyword extent tags
    public static readonly int ActionKeywordValue = ExtentMask | RSConstants.ActionKeywordValue;
    /// <summary>
    /// The keyword extent group holds ObjectPrivilege, while the keyword tag group further down
    /// holds ObjectPrivilegeKeyword. These are separate fields read from separate RSConstants
    /// members, so they are equal only if those two base codes are equal outside bit 17.
    /// </summary>
    public static readonly int ObjectPrivilege = ExtentMask | RSConstants.ObjectPrivilege;
    public static readonly int CollateAttribute = ExtentMask | RSConstants.CollateAttribute;
    public static readonly int IamRoleClause = ExtentMask | RSConstants.IamRoleClause;
    public static readonly int AutoRefreshMaterializedOption = ExtentMask | RSConstants.AutoRefreshMaterializedOption;
    public static readonly int PivotingForClause = ExtentMask | RSConstants.PivotingForClause;
    public static readonly int PivotingInClause = ExtentMask | RSConstants.PivotingInClause;
    public static readonly int PivotUnpivotBody = ExtentMask | RSConstants.PivotUnpivotBody;
    public static readonly int PivotUnPivotQuery = ExtentMask | RSConstants.PivotUnPivotQuery;
    public static readonly int UnpivotObjectClause = ExtentMask | RSConstants.UnpivotObjectClause;
    public static readonly int ExternalIdRoleOption = ExtentMask | RSConstants.ExternalIdRoleOption;
    public static readonly int SessionTimeoutRoleOption = ExtentMask | RSConstants.SessionTimeoutRoleOption;
    public static readonly int SyslogRoleOption = ExtentMask | RSConstants.SyslogRoleOption;
    public static readonly int WithRoleOption = ExtentMask | RSConstants.WithRoleOption;

    // Other extent tags
    public static readonly int AllKeywordExpr = ExtentMask | RSConstants.AllKeywordExpr;
    /// <summary>
    /// The other-extents group mixes statements, clauses and functions. Grouping here only affects
    /// layout; the values come from the same OR as everywhere else.
    /// </summary>
    public static readonly int AnalyzeStatement = ExtentMask | RSConstants.AnalyzeStatement;
    public static readonly int ApproximateCountFunction = ExtentMask | RSConstants.ApproximateCountFunction;
    public static readonly int ApproximatePercentileDiscFunction = ExtentMask | RSConstants.ApproximatePercentileDiscFunction;
    public static readonly int AtAttributeAlias = ExtentMask | RSConstants.AtAttributeAlias;
    public static readonly int BackUpOption = ExtentMask | RSConstants.BackUpOption;
    public static readonly int CancelCommand = ExtentMask | RSConstants.CancelCommand;
    public static readonly int ContinueOrExitHandler = ExtentMask | RSConstants.ContinueOrExitHandler;
    public static readonly int CreateIdentityProvider = ExtentMask | RSConstants.CreateIdentityProvider;
    public static readonly int DataFileInputFormat = ExtentMask | RSConstants.DataFileInputFormat;
    public static readonly int DataFileTypeFormat = ExtentMask | RSConstants.DataFileTypeFormat;
    public static readonly int DistkeyOption = ExtentMask | RSConstants.DistkeyOption;
    public static readonly int DistStyleOption = ExtentMask | RSConstants.DistStyleOption;
    public static readonly int DropSchema = ExtentMask | RSConstants.DropSchema;
    public static readonly int MergeRemoveDuplicates = ExtentMask | RSConstants.MergeRemoveDuplicates;
    public static readonly int MergeStatement = ExtentMask | RSConstants.MergeStatement;
    public static readonly int NameAndParameters = ExtentMask | RSConstants.NameAndParameters;
    public static readonly int NonAtomic = ExtentMask | RSConstants.NonAtomic;
    public static readonly int ObjectTransformFunction = ExtentMask | RSConstants.ObjectTransformFunction;
    public static readonly int PartitionLocation = ExtentMask | RSConstants.PartitionLocation;
    public static readonly int PriorColumnExpr = ExtentMask | RSConstants.PriorColumnExpr;
    public static readonly int QuotaClause = ExtentMask | RSConstants.QuotaClause;
    public static readonly int QuotaSize = ExtentMask | RSConstants.QuotaSize;
    public static readonly int QuotaUnlimited = ExtentMask | RSConstants.QuotaUnlimited;
    public static readonly int SelectBody = ExtentMask | RSConstants.SelectBody;
    public static readonly int ShowProcedure = ExtentMask | RSConstants.ShowProcedure;
    public static readonly int SortkeyAuto = ExtentMask | RSConstants.SortkeyAuto;
    public static readonly int SortkeyColumns = ExtentMask | RSConstants.SortkeyColumns;
    /// <summary>
    /// Stat is initialized exactly like its neighbours. A short name does not change how its value
    /// is derived.
    /// </summary>
    public static readonly int Stat = ExtentMask | RSConstants.Stat;
    public static readonly int SysdateFunction = ExtentMask | RSConstants.SysdateFunction;
    public static readonly int TopClause = ExtentMask | RSConstants.TopClause;

    // Unloads extend tags
    public static readonly int EncryptedOption = ExtentMask | RSConstants.EncryptedOption;
    /// <summary>
    /// The unload group ends the extent sections. Unload and UnloadFormat are separate codes even
    /// though one name starts with the other.
    /// </summary>
    public static readonly int ManifestOption = ExtentMask | RSConstants.ManifestOption;
    public static readonly int ParallelOption = ExtentMask | RSConstants.ParallelOption;
    public static readonly int PartitionBy = ExtentMask | RSConstants.PartitionBy;
    /// <summary>
    /// Unload also appears in RSConstants under the same name. This field is the tagged form, so it
    /// matches a value tested against the plain form only when that base already carries bit 17.
    /// </summary>
    public static readonly int Unload = ExtentMask | RSConstants.Unload;
    public static readonly int UnloadFormat = ExtentMask | RSConstants.UnloadFormat;
    public static readonly int UnloadOptionAsLiteralValue = ExtentMask | RSConstants.UnloadOptionAsLiteralValue;
    public static readonly int UnloadOptionWithKeyword = ExtentMask | RSConstants.UnloadOptionWithKeyword;

    // ---  Tags --- 

    // Keyword tags
    public static readonly int ActionKeyword = ExtentMask | RSConstants.ActionKeyword;
    /// <summary>
    /// The keyword tag group below is built with the same ExtentMask as the extent groups above.
    /// The mask bit alone does not tell a tag from an extent; the base code does.
    /// </summary>
    public static readonly int AddOrRemoveKeyword = ExtentMask | RSConstants.AddOrRemoveKeyword;
    public static readonly int AllOrDefaultKeyword = ExtentMask | RSConstants.AllOrDefaultKeyword;
    public static readonly int AllOrPredicateKeyword = ExtentMask | RSConstants.AllOrPredicateKeyword;
    public static readonly int AutoNoneKeyword = ExtentMask | RSConstants.AutoNoneKeyword;
    public static readonly int CompoundInterleavedKeyword = ExtentMask | RSConstants.CompoundInterleavedKeyword;
    public static readonly int ContinueExitHandlerKeyword = ExtentMask | RSConstants.ContinueExitHandlerKeyword;
    public static readonly int DataFileFormatKeyword = ExtentMask | RSConstants.DataFileFormatKeyword;
    public static readonly int DataUnitKeyword = ExtentMask | RSConstants.DataUnitKeyword;
    public static readonly int DistStyleOptionKeyword = ExtentMask | RSConstants.DistStyleOptionKeyword;
    public static readonly int EncodingKeyword = ExtentMask | RSConstants.EncodingKeyword;
    public static readonly int ExplainOrIgnoreKeyword = ExtentMask | RSConstants.ExplainOrIgnoreKeyword;
    public static readonly int ForPrivilegeKeyword = ExtentMask | RSConstants.ForPrivilegeKeyword;
    public static readonly int FunctionOrFunctionsKeyword = ExtentMask | RSConstants.FunctionOrFunctionsKeyword;
    /// <summary>
    /// Keyword is the general keyword tag, while the fields around it name specific keyword
    /// choices. Each gets its own base code, so matching Keyword does not match any of the specific
    /// keyword tags unless their base codes are equal.
    /// </summary>
    public static readonly int Keyword = ExtentMask | RSConstants.Keyword;
    public static readonly int LinesOrFieldsKeyword = ExtentMask | RSConstants.LinesOrFieldsKeyword;
    public static readonly int ObjectPrivilegeKeyword = ExtentMask | RSConstants.ObjectPrivilegeKeyword;
    public static readonly int OnOffOrTrueFalseKeyword = ExtentMask | RSConstants.OnOffOrTrueFalseKeyword;
    public static readonly int Operator = ExtentMask | RSConstants.Operator;
    /// <summary>
    /// Operator and Punctuator are grouped with keyword tags but are initialized identically. Each
    /// is just its RSConstants code with bit 17 set.
    /// </summary>
    public static readonly int Punctuator = ExtentMask | RSConstants.Punctuator;
    public static readonly int RestrictedOrUnrestrictedKeyword = ExtentMask | RSConstants.RestrictedOrUnrestrictedKeyword;
    public static readonly int SensitiveOrInsensitiveKeyword = ExtentMask | RSConstants.SensitiveOrInsensitiveKeyword;
    public static readonly int SerializableOrSnapshotKeyword = ExtentMask | RSConstants.SerializableOrSnapshotKeyword;
    public static readonly int TableOrSchemaKeyword = ExtentMask | RSConstants.TableOrSchemaKeyword;
    public static readonly int TableOrTablesKeyword = ExtentMask | RSConstants.TableOrTablesKeyword;
    public static readonly int TypeAliasKeyword = ExtentMask | RSConstants.TypeAliasKeyword;
    public static readonly int UnloadOptionKeyword = ExtentMask | RSConstants.UnloadOptionKeyword;
    /// <summary>
    /// YesOrNoKeyword closes the keyword tags. Like every other field, it is public and static, so
    /// callers read it through the class name without creating an instance.
    /// </summary>
    public static readonly int YesOrNoKeyword = ExtentMask | RSConstants.YesOrNoKeyword;

    // Other tags
    public static readonly int RowFormatOption = ExtentMask | RSConstants.RowFormatOption;
    /// <summary>
    /// Compound uses the same OR as every field above. Its value differs from SortkeyOption and
    /// RowFormatOption only if their base codes differ outside bit 17.
    /// </summary>
    public static readonly int Compound = ExtentMask | RSConstants.Compound;
    /// <summary>
    /// SortkeyOption is the last tag. Adding a field after it changes none of the existing values,
    /// since no value depends on its position in the class.
    /// </summary>
    public static readonly int SortkeyOption = ExtentMask | RSConstants.SortkeyOption;

}
