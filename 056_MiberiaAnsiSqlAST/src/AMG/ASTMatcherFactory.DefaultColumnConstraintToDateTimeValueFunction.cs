/*
 * Builds tree-pattern matchers for SQL syntax nodes: column constraints, table and type creation,
 * cursors, grant and revoke statements, and a date-time value function. Every method is a single
 * expression that constructs a new instance of a nested type of MatcherProcessor. It forwards its
 * arguments to that constructor positionally, in the order received, with no checks, caching or
 * shared state. The arguments are themselves matchers, one per property of the target node, so a
 * pattern is assembled from its leaves upward. All methods are virtual, so a derived factory can
 * replace the matcher built for one node kind while the rest stay as shown.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.Tools.Matching;

public partial class ASTMatcherFactory
{

/// <summary>
/// Both matchers are forwarded positionally, so a call site must keep the name-definition matcher
/// first and the default-clause matcher second. The parameter types alone do not stop a swap, since
/// the second is a plain IMatcher.
/// </summary>
public virtual IMatcher CreateSqlDefaultColumnConstraintMatcher(
        OptionMatcher NameDefinitionPropMatcher, IMatcher DefaultClausePropMatcher)
            => new MatcherProcessor.SqlDefaultColumnConstraintMatcher(
                NameDefinitionPropMatcher, DefaultClausePropMatcher);


/// <summary>
/// The identity option has a single property: ExprPropMatcher, typed OptionMatcher, becomes the
/// only constructor argument.
/// </summary>
public virtual IMatcher CreateSqlIdentityColumnOptionMatcher(
        OptionMatcher ExprPropMatcher)
            => new MatcherProcessor.SqlIdentityColumnOptionMatcher(
                ExprPropMatcher);


/// <summary>
/// Both properties are typed OptionMatcher here, so neither slot accepts a plain IMatcher. The Not
/// matcher is passed after the name-definition matcher.
/// </summary>
public virtual IMatcher CreateSqlNullColumnConstraintMatcher(
        OptionMatcher NameDefinitionPropMatcher, OptionMatcher NotPropMatcher)
            => new MatcherProcessor.SqlNullColumnConstraintMatcher(
                NameDefinitionPropMatcher, NotPropMatcher);


/// <summary>
/// The first parameter has the same shape as in the default, null and unique constraint factories,
/// a name-definition OptionMatcher. Only the second matcher differs; here it targets the references
/// specification.
/// </summary>
public virtual IMatcher CreateSqlReferencesColumnConstraintMatcher(
        OptionMatcher NameDefinitionPropMatcher, IMatcher ReferencesSpecificationPropMatcher)
            => new MatcherProcessor.SqlReferencesColumnConstraintMatcher(
                NameDefinitionPropMatcher, ReferencesSpecificationPropMatcher);


/// <summary>
/// UniquePropMatcher is typed IMatcher, unlike the second parameter of the null-constraint factory.
/// Beyond that, the argument layout matches the other constraint factories.
/// </summary>
public virtual IMatcher CreateSqlUniqueColumnConstraintMatcher(
        OptionMatcher NameDefinitionPropMatcher, IMatcher UniquePropMatcher)
            => new MatcherProcessor.SqlUniqueColumnConstraintMatcher(
                NameDefinitionPropMatcher, UniquePropMatcher);


/// <summary>
/// Takes exactly the same five parameters as CreateSqlCreateTableMatcher but constructs
/// SqlCreateExternalTableMatcher, so the method chosen decides which node type the pattern targets.
/// The two sequence matchers are typed over ISqlCreateTableProperty and ISqlCreateTableOption
/// items, so a matcher built for one list cannot be passed in the other's slot.
/// </summary>
public virtual IMatcher CreateSqlCreateExternalTableMatcher(
        IMatcher TableStartPropMatcher, IMatcher TableNamePropMatcher,
        ISeqMatcher<ISqlCreateTableProperty> PropertiesOptionsPropMatcher, OptionMatcher TableContentsSourcePropMatcher,
        ISeqMatcher<ISqlCreateTableOption> CreateTableOptionsPropMatcher)
            => new MatcherProcessor.SqlCreateExternalTableMatcher(
                TableStartPropMatcher, TableNamePropMatcher, PropertiesOptionsPropMatcher, TableContentsSourcePropMatcher, CreateTableOptionsPropMatcher);


/// <summary>
/// Uses the same three OptionMatcher parameters (or-replace, table scope, if-not-exists) as the
/// create-table and declare-table start factories. Each of the three returns a different nested
/// type.
/// </summary>
public virtual IMatcher CreateSqlCreateExternalTableStartMatcher(
        OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher,
        OptionMatcher IfNotExistsPropMatcher)
            => new MatcherProcessor.SqlCreateExternalTableStartMatcher(
                OrReplacePropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);


/// <summary>
/// Forwards four matchers in order: column name list, AasPropMatcher, table subquery, and
/// with-or-without-data. Only the table subquery slot is a plain IMatcher.
/// </summary>
public virtual IMatcher CreateSqlAsSubqueryClauseMatcher(
        OptionMatcher ColumnNameListPropMatcher, OptionMatcher AasPropMatcher,
        IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher)
            => new MatcherProcessor.SqlAsSubqueryClauseMatcher(
                ColumnNameListPropMatcher, AasPropMatcher, TableSubqueryPropMatcher, WithOrWithoutDataPropMatcher);


/// <summary>
/// Has no parameters, so nothing configures the result here. Each call still yields a fresh
/// instance, which can then be passed as ClusterPropMatcher to CreateSqlClusterByMatcher.
/// </summary>
public virtual IMatcher CreateSqlClusterMatcher()
            => new MatcherProcessor.SqlClusterMatcher();


/// <summary>
/// The element list is an ISeqMatcher over SqlExpr items. It sits between the Lpar and Rpar
/// matchers in both the signature and the constructor call, so the three must be supplied in that
/// order.
/// </summary>
public virtual IMatcher CreateSqlClusterByMatcher(
        IMatcher ClusterPropMatcher, OptionMatcher LparPropMatcher,
        ISeqMatcher<SqlExpr> ElementListPropMatcher, OptionMatcher RparPropMatcher)
            => new MatcherProcessor.SqlClusterByMatcher(
                ClusterPropMatcher, LparPropMatcher, ElementListPropMatcher, RparPropMatcher);


/// <summary>
/// The column name slot is a plain IMatcher, the column type an OptionMatcher, and the options a
/// sequence over ISqlColumnDefinitionOption items.
/// </summary>
public virtual IMatcher CreateSqlColumnDefinitionMatcher(
        IMatcher ColumnNamePropMatcher, OptionMatcher ColumnTypePropMatcher,
        ISeqMatcher<ISqlColumnDefinitionOption> ColumnOptionsPropMatcher)
            => new MatcherProcessor.SqlColumnDefinitionMatcher(
                ColumnNamePropMatcher, ColumnTypePropMatcher, ColumnOptionsPropMatcher);


/// <summary>
/// Counterpart of the external-table factory: given the same five arguments, it returns a
/// SqlCreateTableMatcher instead.
/// </summary>
public virtual IMatcher CreateSqlCreateTableMatcher(
        IMatcher TableStartPropMatcher, IMatcher TableNamePropMatcher,
        ISeqMatcher<ISqlCreateTableProperty> PropertiesOptionsPropMatcher, OptionMatcher TableContentsSourcePropMatcher,
        ISeqMatcher<ISqlCreateTableOption> CreateTableOptionsPropMatcher)
            => new MatcherProcessor.SqlCreateTableMatcher(
                TableStartPropMatcher, TableNamePropMatcher, PropertiesOptionsPropMatcher, TableContentsSourcePropMatcher, CreateTableOptionsPropMatcher);


/// <summary>
/// The commit action is the only property and is matched by a plain IMatcher.
/// </summary>
public virtual IMatcher CreateSqlCreateTableOnCommitMatcher(
        IMatcher CommitActionPropMatcher)
            => new MatcherProcessor.SqlCreateTableOnCommitMatcher(
                CommitActionPropMatcher);


/// <summary>
/// Same parameters as the external-table start factory; only the constructed type differs.
/// </summary>
public virtual IMatcher CreateSqlCreateTableStartMatcher(
        OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher,
        OptionMatcher IfNotExistsPropMatcher)
            => new MatcherProcessor.SqlCreateTableStartMatcher(
                OrReplacePropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);


/// <summary>
/// Declare-table start reuses the create-table start parameters unchanged, so any three
/// OptionMatchers valid for one factory can be passed to the other.
/// </summary>
public virtual IMatcher CreateSqlDeclareTableStartMatcher(
        OptionMatcher OrReplacePropMatcher, OptionMatcher TableScopePropMatcher,
        OptionMatcher IfNotExistsPropMatcher)
            => new MatcherProcessor.SqlDeclareTableStartMatcher(
                OrReplacePropMatcher, TableScopePropMatcher, IfNotExistsPropMatcher);


/// <summary>
/// The column list is a sequence over SqlColumnNameElement, the same element type as the secondary
/// index's ColumnListPropMatcher.
/// </summary>
public virtual IMatcher CreateSqlIncludeColumnsMatcher(
        ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher)
            => new MatcherProcessor.SqlIncludeColumnsMatcher(
                ColumnListPropMatcher);


/// <summary>
/// The three like-clause option factories (column default, generation, identity) each take one
/// KeywordPropMatcher. Only the constructed nested type tells them apart.
/// </summary>
public virtual IMatcher CreateSqlLikeClauseColumnDefaultOptionMatcher(
        IMatcher KeywordPropMatcher)
            => new MatcherProcessor.SqlLikeClauseColumnDefaultOptionMatcher(
                KeywordPropMatcher);


public virtual IMatcher CreateSqlLikeClauseGenerationOptionMatcher(
        IMatcher KeywordPropMatcher)
            => new MatcherProcessor.SqlLikeClauseGenerationOptionMatcher(
                KeywordPropMatcher);


public virtual IMatcher CreateSqlLikeClauseIdentityOptionMatcher(
        IMatcher KeywordPropMatcher)
            => new MatcherProcessor.SqlLikeClauseIdentityOptionMatcher(
                KeywordPropMatcher);


/// <summary>
/// Partition-by elements are matched as a sequence of ISqlPartitionByElement items; no other
/// property is passed.
/// </summary>
public virtual IMatcher CreateSqlPartitionByMatcher(
        ISeqMatcher<ISqlPartitionByElement> ElementsPropMatcher)
            => new MatcherProcessor.SqlPartitionByMatcher(
                ElementsPropMatcher);


/// <summary>
/// IncludeColumnsPropMatcher comes last and is an OptionMatcher, while the index name and column
/// list slots take an IMatcher and a sequence matcher.
/// </summary>
public virtual IMatcher CreateSqlSecondaryIndexMatcher(
        IMatcher IndexNamePropMatcher, ISeqMatcher<SqlColumnNameElement> ColumnListPropMatcher,
        OptionMatcher IncludeColumnsPropMatcher)
            => new MatcherProcessor.SqlSecondaryIndexMatcher(
                IndexNamePropMatcher, ColumnListPropMatcher, IncludeColumnsPropMatcher);


/// <summary>
/// The only argument is a sequence matcher over ISqlTableElement items.
/// </summary>
public virtual IMatcher CreateSqlTableElementListMatcher(
        ISeqMatcher<ISqlTableElement> TableElementsPropMatcher)
            => new MatcherProcessor.SqlTableElementListMatcher(
                TableElementsPropMatcher);


/// <summary>
/// The like-clause options arrive as an ISeqMatcher over SqlTableLikeClauseOption. The options
/// built by the three keyword factories above are separate matchers and do not fit this slot
/// directly.
/// </summary>
public virtual IMatcher CreateSqlTableLikeClauseMatcher(
        IMatcher SourceTablePropMatcher, ISeqMatcher<SqlTableLikeClauseOption> LikeClauseOptionsPropMatcher)
            => new MatcherProcessor.SqlTableLikeClauseMatcher(
                SourceTablePropMatcher, LikeClauseOptionsPropMatcher);


/// <summary>
/// The period column list is a sequence over SqlAddSystemTimePeriodColumnList items. It is
/// forwarded after the specification and begin-end matchers.
/// </summary>
public virtual IMatcher CreateSqlTablePeriodDefinitionMatcher(
        IMatcher PeriodSpecificationPropMatcher, OptionMatcher PeriodBeginEndPropMatcher,
        ISeqMatcher<SqlAddSystemTimePeriodColumnList> PeriodColumnListPropMatcher)
            => new MatcherProcessor.SqlTablePeriodDefinitionMatcher(
                PeriodSpecificationPropMatcher, PeriodBeginEndPropMatcher, PeriodColumnListPropMatcher);


/// <summary>
/// KeywordPropMatcher is an OptionMatcher and is passed before the required temporary-keyword
/// IMatcher.
/// </summary>
public virtual IMatcher CreateSqlTemporaryScopeMatcher(
        OptionMatcher KeywordPropMatcher, IMatcher TemporaryKeywordPropMatcher)
            => new MatcherProcessor.SqlTemporaryScopeMatcher(
                KeywordPropMatcher, TemporaryKeywordPropMatcher);


/// <summary>
/// Parameterless, like the other keyword-only factories here; each call returns a new, unconfigured
/// instance.
/// </summary>
public virtual IMatcher CreateSqlWithSystemVersioningMatcher()
            => new MatcherProcessor.SqlWithSystemVersioningMatcher();


/// <summary>
/// Type start and type name are plain IMatcher values, while the body slot is an OptionMatcher. The
/// create-type-body factory below builds a matcher for that body node.
/// </summary>
public virtual IMatcher CreateSqlCreateTypeMatcher(
        IMatcher TypeStartPropMatcher, IMatcher TypeNamePropMatcher,
        OptionMatcher CreateTypeBodyPropMatcher)
            => new MatcherProcessor.SqlCreateTypeMatcher(
                TypeStartPropMatcher, TypeNamePropMatcher, CreateTypeBodyPropMatcher);


/// <summary>
/// All three body parts (subtype clause, type definition, option list) are OptionMatchers,
/// forwarded in that order.
/// </summary>
public virtual IMatcher CreateSqlCreateTypeBodyMatcher(
        OptionMatcher SubtypeClausePropMatcher, OptionMatcher TypeDefinitionPropMatcher,
        OptionMatcher OptionListPropMatcher)
            => new MatcherProcessor.SqlCreateTypeBodyMatcher(
                SubtypeClausePropMatcher, TypeDefinitionPropMatcher, OptionListPropMatcher);


public virtual IMatcher CreateSqlCreateTypeDefinitionMatcher(
        IMatcher DefinitionBodyPropMatcher)
            => new MatcherProcessor.SqlCreateTypeDefinitionMatcher(
                DefinitionBodyPropMatcher);


/// <summary>
/// The single property is a ChoiceMatcher, so the caller supplies the alternative element forms
/// through that one argument.
/// </summary>
public virtual IMatcher CreateSqlCreateTypeElementMatcher(
        ChoiceMatcher TypeElementPropMatcher)
            => new MatcherProcessor.SqlCreateTypeElementMatcher(
                TypeElementPropMatcher);


public virtual IMatcher CreateSqlCreateTypeElementListMatcher(
        ISeqMatcher<SqlCreateTypeElement> ElementsPropMatcher)
            => new MatcherProcessor.SqlCreateTypeElementListMatcher(
                ElementsPropMatcher);


/// <summary>
/// The Not matcher precedes the type-option matcher, matching the order used by the null column
/// constraint factory.
/// </summary>
public virtual IMatcher CreateSqlCreateTypeOptionMatcher(
        OptionMatcher NotPropMatcher, IMatcher TypeOptionPropMatcher)
            => new MatcherProcessor.SqlCreateTypeOptionMatcher(
                NotPropMatcher, TypeOptionPropMatcher);


/// <summary>
/// Options are matched as a sequence over SqlCreateTypeBaseOption items.
/// </summary>
public virtual IMatcher CreateSqlCreateTypeOptionListMatcher(
        ISeqMatcher<SqlCreateTypeBaseOption> OptionsPropMatcher)
            => new MatcherProcessor.SqlCreateTypeOptionListMatcher(
                OptionsPropMatcher);


public virtual IMatcher CreateSqlCreateTypePredefinedDefinitionMatcher(
        IMatcher TypePropMatcher)
            => new MatcherProcessor.SqlCreateTypePredefinedDefinitionMatcher(
                TypePropMatcher);


/// <summary>
/// The start options form a sequence over SqlStartOption and come before the type keyword matcher.
/// </summary>
public virtual IMatcher CreateSqlCreateTypeStartMatcher(
        ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, IMatcher TypePropMatcher)
            => new MatcherProcessor.SqlCreateTypeStartMatcher(
                StartOptionsPropMatcher, TypePropMatcher);


public virtual IMatcher CreateSqlCreateTypeSubtypeClauseMatcher(
        IMatcher SuperTypePropMatcher)
            => new MatcherProcessor.SqlCreateTypeSubtypeClauseMatcher(
                SuperTypePropMatcher);


/// <summary>
/// Wraps a single query-expression IMatcher for a view's query.
/// </summary>
public virtual IMatcher CreateSqlViewQueryExpressionMatcher(
        IMatcher QueryExpressionPropMatcher)
            => new MatcherProcessor.SqlViewQueryExpressionMatcher(
                QueryExpressionPropMatcher);


/// <summary>
/// Forwards six matchers in order. Only CursorNamePropMatcher is a plain IMatcher; the declare,
/// properties, for, set-query-or-name and updatability slots are OptionMatchers.
/// </summary>
public virtual IMatcher CreateSqlCursorDeclareMatcher(
        OptionMatcher DeclarePropMatcher, IMatcher CursorNamePropMatcher,
        OptionMatcher CursorPropertiesPropMatcher, OptionMatcher ForPropMatcher,
        OptionMatcher SetQueryOrNamePropMatcher, OptionMatcher UpdatabilityClausePropMatcher)
            => new MatcherProcessor.SqlCursorDeclareMatcher(
                DeclarePropMatcher, CursorNamePropMatcher, CursorPropertiesPropMatcher, ForPropMatcher, SetQueryOrNamePropMatcher, UpdatabilityClausePropMatcher);


/// <summary>
/// The with-hold and without-hold factories are a parameterless pair; their results differ only in
/// the nested type built.
/// </summary>
public virtual IMatcher CreateSqlWithHoldMatcher()
            => new MatcherProcessor.SqlWithHoldMatcher();


public virtual IMatcher CreateSqlWithoutHoldMatcher()
            => new MatcherProcessor.SqlWithoutHoldMatcher();


/// <summary>
/// The direction OptionMatcher is forwarded before the cursor name matcher.
/// </summary>
public virtual IMatcher CreateSqlCursorMoveStatementMatcher(
        OptionMatcher DirectionPropMatcher, IMatcher CursorNamePropMatcher)
            => new MatcherProcessor.SqlCursorMoveStatementMatcher(
                DirectionPropMatcher, CursorNamePropMatcher);


/// <summary>
/// Sensitivity and scrollability are OptionMatchers; the remaining cursor options form a sequence
/// over SqlCursorOption.
/// </summary>
public virtual IMatcher CreateSqlCursorPropertiesMatcher(
        OptionMatcher SensitivityPropMatcher, OptionMatcher ScrollabilityPropMatcher,
        ISeqMatcher<SqlCursorOption> CursorOptionsPropMatcher)
            => new MatcherProcessor.SqlCursorPropertiesMatcher(
                SensitivityPropMatcher, ScrollabilityPropMatcher, CursorOptionsPropMatcher);


/// <summary>
/// With-return and without-return form another parameterless pair, built the same way as the hold
/// pair above.
/// </summary>
public virtual IMatcher CreateSqlWithReturnMatcher()
            => new MatcherProcessor.SqlWithReturnMatcher();


public virtual IMatcher CreateSqlWithoutReturnMatcher()
            => new MatcherProcessor.SqlWithoutReturnMatcher();


/// <summary>
/// Scrollability carries only a NoPropMatcher, typed OptionMatcher.
/// </summary>
public virtual IMatcher CreateSqlCursorScrollabilityMatcher(
        OptionMatcher NoPropMatcher)
            => new MatcherProcessor.SqlCursorScrollabilityMatcher(
                NoPropMatcher);


/// <summary>
/// Sensitive, insensitive and asensitive cursor factories take no arguments. Their results can
/// serve as the sensitivity part of a cursor-properties pattern.
/// </summary>
public virtual IMatcher CreateSqlSensitiveCursorMatcher()
            => new MatcherProcessor.SqlSensitiveCursorMatcher();


public virtual IMatcher CreateSqlInsensitiveCursorMatcher()
            => new MatcherProcessor.SqlInsensitiveCursorMatcher();


public virtual IMatcher CreateSqlAsensitiveCursorMatcher()
            => new MatcherProcessor.SqlAsensitiveCursorMatcher();


/// <summary>
/// As with type elements, a ChoiceMatcher supplies the alternatives for this single property.
/// </summary>
public virtual IMatcher CreateSqlCursorSetQueryOrNameMatcher(
        ChoiceMatcher ExprPropMatcher)
            => new MatcherProcessor.SqlCursorSetQueryOrNameMatcher(
                ExprPropMatcher);


/// <summary>
/// The cursor name is a plain IMatcher, while UsingPropMatcher is an OptionMatcher passed after it.
/// </summary>
public virtual IMatcher CreateSqlOpenStatementMatcher(
        IMatcher CursorNamePropMatcher, OptionMatcher UsingPropMatcher)
            => new MatcherProcessor.SqlOpenStatementMatcher(
                CursorNamePropMatcher, UsingPropMatcher);


public virtual IMatcher CreateSqlActionKeywordValueMatcher(
        IMatcher KeywordPropMatcher, OptionMatcher NameListPropMatcher)
            => new MatcherProcessor.SqlActionKeywordValueMatcher(
                KeywordPropMatcher, NameListPropMatcher);


/// <summary>
/// Actions are matched as a sequence of ISqlAction items, the only argument.
/// </summary>
public virtual IMatcher CreateSqlActionPrivilegesMatcher(
        ISeqMatcher<ISqlAction> ActionPropMatcher)
            => new MatcherProcessor.SqlActionPrivilegesMatcher(
                ActionPropMatcher);


/// <summary>
/// The method list is a sequence over SqlRoutineDesignator, whose matcher comes from
/// CreateSqlRoutineDesignatorMatcher further down.
/// </summary>
public virtual IMatcher CreateSqlActionSelectMethodListMatcher(
        ISeqMatcher<SqlRoutineDesignator> MethodListPropMatcher)
            => new MatcherProcessor.SqlActionSelectMethodListMatcher(
                MethodListPropMatcher);


public virtual IMatcher CreateSqlAdminOptionForMatcher()
            => new MatcherProcessor.SqlAdminOptionForMatcher();


public virtual IMatcher CreateSqlAllPrivilegesMatcher(
        OptionMatcher PrivilegesPropMatcher)
            => new MatcherProcessor.SqlAllPrivilegesMatcher(
                PrivilegesPropMatcher);


public virtual IMatcher CreateSqlAllSchemaPrivilegesMatcher(
        IMatcher ObjectPropMatcher)
            => new MatcherProcessor.SqlAllSchemaPrivilegesMatcher(
                ObjectPropMatcher);


public virtual IMatcher CreateSqlCharacterSetPrivilegesMatcher(
        IMatcher CharacterSetPropMatcher)
            => new MatcherProcessor.SqlCharacterSetPrivilegesMatcher(
                CharacterSetPropMatcher);


/// <summary>
/// Data types are matched as a sequence over SqlDataType items.
/// </summary>
public virtual IMatcher CreateSqlDataTypeListMatcher(
        ISeqMatcher<SqlDataType> DataTypeListPropMatcher)
            => new MatcherProcessor.SqlDataTypeListMatcher(
                DataTypeListPropMatcher);


public virtual IMatcher CreateSqlGrantedByDefaultOptionMatcher(
        IMatcher GrantorPropMatcher)
            => new MatcherProcessor.SqlGrantedByDefaultOptionMatcher(
                GrantorPropMatcher);


public virtual IMatcher CreateSqlGrantedByGrantorMatcher(
        IMatcher GrantorPropMatcher)
            => new MatcherProcessor.SqlGrantedByGrantorMatcher(
                GrantorPropMatcher);


public virtual IMatcher CreateSqlGrantOptionForMatcher()
            => new MatcherProcessor.SqlGrantOptionForMatcher();


/// <summary>
/// The role and option lists are sequences over ISqlDataControlRole and
/// ISqlDataControlStatementOption, forwarded after the privileges and from-to matchers.
/// </summary>
public virtual IMatcher CreateSqlGrantStatementMatcher(
        IMatcher PrivilegesPropMatcher, IMatcher FromToPropMatcher,
        ISeqMatcher<ISqlDataControlRole> RolePropMatcher, ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher)
            => new MatcherProcessor.SqlGrantStatementMatcher(
                PrivilegesPropMatcher, FromToPropMatcher, RolePropMatcher, OptionsPropMatcher);


public virtual IMatcher CreateSqlObjectNameMatcher(
        IMatcher KeywordPropMatcher, IMatcher ObjectNamePropMatcher)
            => new MatcherProcessor.SqlObjectNameMatcher(
                KeywordPropMatcher, ObjectNamePropMatcher);


public virtual IMatcher CreateSqlObjectPrivilegeMatcher(
        IMatcher KeywordPropMatcher)
            => new MatcherProcessor.SqlObjectPrivilegeMatcher(
                KeywordPropMatcher);


/// <summary>
/// The object matcher precedes a sequence matcher over SqlName items.
/// </summary>
public virtual IMatcher CreateSqlPrivilegedObjectMatcher(
        IMatcher ObjectPropMatcher, ISeqMatcher<SqlName> NamesPropMatcher)
            => new MatcherProcessor.SqlPrivilegedObjectMatcher(
                ObjectPropMatcher, NamesPropMatcher);


public virtual IMatcher CreateSqlPrivilegedObjectNamesMatcher(
        ISeqMatcher<SqlName> ObjectNamesPropMatcher)
            => new MatcherProcessor.SqlPrivilegedObjectNamesMatcher(
                ObjectNamesPropMatcher);


public virtual IMatcher CreateSqlPrivilegesMatcher(
        IMatcher PrivilegesNodePropMatcher, IMatcher ObjectNamePropMatcher)
            => new MatcherProcessor.SqlPrivilegesMatcher(
                PrivilegesNodePropMatcher, ObjectNamePropMatcher);


public virtual IMatcher CreateSqlPublicRoleMatcher()
            => new MatcherProcessor.SqlPublicRoleMatcher();


public virtual IMatcher CreateSqlRevokeOperationOptionMatcher(
        IMatcher RevokeOperationPropMatcher)
            => new MatcherProcessor.SqlRevokeOperationOptionMatcher(
                RevokeOperationPropMatcher);


/// <summary>
/// Uses the same four trailing parameters as the grant-statement factory, preceded by a sequence
/// over ISqlRevokeOption. The revoke-option argument therefore comes first in the constructor call.
/// </summary>
public virtual IMatcher CreateSqlRevokeStatementMatcher(
        ISeqMatcher<ISqlRevokeOption> RevokeOptionPropMatcher, IMatcher PrivilegesPropMatcher,
        IMatcher FromToPropMatcher, ISeqMatcher<ISqlDataControlRole> RolePropMatcher,
        ISeqMatcher<ISqlDataControlStatementOption> OptionsPropMatcher)
            => new MatcherProcessor.SqlRevokeStatementMatcher(
                RevokeOptionPropMatcher, PrivilegesPropMatcher, FromToPropMatcher, RolePropMatcher, OptionsPropMatcher);


public virtual IMatcher CreateSqlRoleNameMatcher(
        IMatcher RoleNamePropMatcher)
            => new MatcherProcessor.SqlRoleNameMatcher(
                RoleNamePropMatcher);


public virtual IMatcher CreateSqlRolePrivilegesMatcher(
        IMatcher NamesPropMatcher)
            => new MatcherProcessor.SqlRolePrivilegesMatcher(
                NamesPropMatcher);


/// <summary>
/// Forwards six matchers in order: specific, routine type, name, parameter list, for, and for-name.
/// Of these, only the routine type and name slots are plain IMatchers.
/// </summary>
public virtual IMatcher CreateSqlRoutineDesignatorMatcher(
        OptionMatcher SpecificPropMatcher, IMatcher RoutineTypePropMatcher,
        IMatcher NamePropMatcher, OptionMatcher ParameterListPropMatcher,
        OptionMatcher ForPropMatcher, OptionMatcher ForNamePropMatcher)
            => new MatcherProcessor.SqlRoutineDesignatorMatcher(
                SpecificPropMatcher, RoutineTypePropMatcher, NamePropMatcher, ParameterListPropMatcher, ForPropMatcher, ForNamePropMatcher);


public virtual IMatcher CreateSqlRoutinePrivilegesMatcher(
        IMatcher RoutinePropMatcher)
            => new MatcherProcessor.SqlRoutinePrivilegesMatcher(
                RoutinePropMatcher);


/// <summary>
/// The keyword OptionMatcher precedes the routine-type IMatcher.
/// </summary>
public virtual IMatcher CreateSqlRoutineTypeMatcher(
        OptionMatcher KeywordPropMatcher, IMatcher RoutineTypePropMatcher)
            => new MatcherProcessor.SqlRoutineTypeMatcher(
                KeywordPropMatcher, RoutineTypePropMatcher);


/// <summary>
/// The table-privileges, with-grant-option and with-hierarchy-option factories take no arguments,
/// so each returns a fresh instance with no sub-matchers.
/// </summary>
public virtual IMatcher CreateSqlTablePrivilegesMatcher()
            => new MatcherProcessor.SqlTablePrivilegesMatcher();


public virtual IMatcher CreateSqlWithGrantOptionMatcher()
            => new MatcherProcessor.SqlWithGrantOptionMatcher();


public virtual IMatcher CreateSqlWithHierarchyOptionMatcher()
            => new MatcherProcessor.SqlWithHierarchyOptionMatcher();


/// <summary>
/// The alias is a plain IMatcher, and the precision is an OptionMatcher passed second.
/// </summary>
public virtual IMatcher CreateSqlDateTimeValueFunctionMatcher(
        IMatcher AliasPropMatcher, OptionMatcher PrecisionPropMatcher)
            => new MatcherProcessor.SqlDateTimeValueFunctionMatcher(
                AliasPropMatcher, PrecisionPropMatcher);


}
