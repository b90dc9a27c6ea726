/*
 * Builds matchers for Oracle-style grant privileges: each method creates one nested
 * MatcherProcessor matcher type and returns it typed only as IMatcher. Most methods take no
 * arguments. The rest take option matchers or sub-matchers that the caller has already built, and
 * pass them straight into the constructor in the order declared. These methods neither read nor
 * write factory state, so they can be called in any order, and every call returns a newly
 * constructed matcher. Every method is virtual, so a derived factory can replace one matcher kind
 * and inherit all the others.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
        /// <summary>
        /// Each parameterless factory has the same shape: call the nested type's default
        /// constructor and return the result as IMatcher, so callers never depend on the concrete
        /// class.
        /// </summary>
        public virtual IMatcher CreateOraAlterLockdownProfileGrantMatcher()
        {
            // A new object is allocated on every call rather than cached, so two calls never
            // return the same instance, and nothing one matcher holds is shared with another.
            return new MatcherProcessor.OraAlterLockdownProfileGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterMaterializedViewGrantMatcher()
        {
            return new MatcherProcessor.OraAlterMaterializedViewGrantMatcher();
        }
        /// <summary>
        /// Because this is virtual, a subclass can override only this entry to supply a different
        /// IMatcher, and every caller that goes through the factory gets the replacement with no
        /// other change.
        /// </summary>
        public virtual IMatcher CreateOraAlterMiningModelGrantMatcher()
        {
            return new MatcherProcessor.OraAlterMiningModelGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterOperatorGrantMatcher()
        {
            return new MatcherProcessor.OraAlterOperatorGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterOutlineGrantMatcher()
        {
            return new MatcherProcessor.OraAlterOutlineGrantMatcher();
        }
        /// <summary>
        /// The profile, resource cost and rollback segment factories that follow receive nothing
        /// from the caller, so their matchers can only be changed by overriding here or by editing
        /// the nested types.
        /// </summary>
        public virtual IMatcher CreateOraAlterProfileGrantMatcher()
        {
            return new MatcherProcessor.OraAlterProfileGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterResourceCostGrantMatcher()
        {
            return new MatcherProcessor.OraAlterResourceCostGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterRollbackSegmentGrantMatcher()
        {
            return new MatcherProcessor.OraAlterRollbackSegmentGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterSequenceGrantMatcher()
        {
            return new MatcherProcessor.OraAlterSequenceGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterSessionGrantMatcher()
        {
            return new MatcherProcessor.OraAlterSessionGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterSqlProfileGrantMatcher()
        {
            return new MatcherProcessor.OraAlterSqlProfileGrantMatcher();
        }
        /// <summary>
        /// Unlike most of its neighbours, this takes a plain IMatcher rather than an OptionMatcher,
        /// so the caller supplies a complete sub-matcher for the translation profile part of the
        /// node.
        /// </summary>
        public virtual IMatcher CreateOraAlterSqlTranslationProfileGrantMatcher(IMatcher TranslationProfilePropMatcher)
        {
            // The caller's reference is passed on unchanged and is not checked for null or
            // wrapped, so whatever the constructor does with a null or shared matcher decides the
            // outcome.
            return new MatcherProcessor.OraAlterSqlTranslationProfileGrantMatcher(TranslationProfilePropMatcher);
        }
        public virtual IMatcher CreateOraAlterSystemGrantMatcher()
        {
            return new MatcherProcessor.OraAlterSystemGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterTablespaceGrantMatcher()
        {
            return new MatcherProcessor.OraAlterTablespaceGrantMatcher();
        }
        public virtual IMatcher CreateOraAlterUserGrantMatcher()
        {
            return new MatcherProcessor.OraAlterUserGrantMatcher();
        }
        /// <summary>
        /// The analyze, audit and backup factories below take no arguments, so the call site cannot
        /// vary how the privilege is matched.
        /// </summary>
        public virtual IMatcher CreateOraAnalyzeAnyDictionaryGrantMatcher()
        {
            return new MatcherProcessor.OraAnalyzeAnyDictionaryGrantMatcher();
        }
        public virtual IMatcher CreateOraAnalyzeAnyGrantMatcher()
        {
            return new MatcherProcessor.OraAnalyzeAnyGrantMatcher();
        }
        public virtual IMatcher CreateOraAuditAnyGrantMatcher()
        {
            return new MatcherProcessor.OraAuditAnyGrantMatcher();
        }
        public virtual IMatcher CreateOraAuditSystemGrantMatcher()
        {
            return new MatcherProcessor.OraAuditSystemGrantMatcher();
        }
        public virtual IMatcher CreateOraBackupAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraBackupAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraBecomeUserGrantMatcher()
        {
            return new MatcherProcessor.OraBecomeUserGrantMatcher();
        }
        public virtual IMatcher CreateOraChangeNotificationGrantMatcher()
        {
            return new MatcherProcessor.OraChangeNotificationGrantMatcher();
        }
        /// <summary>
        /// The comment-any-table and comment-mining-model matchers are separate types with separate
        /// factories, so changing one does not affect the other through this class.
        /// </summary>
        public virtual IMatcher CreateOraCommentAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraCommentAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraCommentMiningModelGrantMatcher()
        {
            return new MatcherProcessor.OraCommentMiningModelGrantMatcher();
        }
        /// <summary>
        /// This is the first factory here that takes an OptionMatcher, named AnyPropMatcher. The
        /// caller builds it, and the same reference goes to the constructor, so the option is
        /// matched entirely by what was passed in.
        /// </summary>
        public virtual IMatcher CreateOraCreateAnalyticViewGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            // No default is substituted when the argument is null; the value goes to the
            // constructor exactly as received.
            return new MatcherProcessor.OraCreateAnalyticViewGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// The create-any factories from here through the view variant take no option matcher,
        /// while most create factories after them do, so a call site must use the argument list
        /// that each method declares.
        /// </summary>
        public virtual IMatcher CreateOraCreateAnyContextGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyContextGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyDirectoryGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyDirectoryGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyEditionGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyEditionGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyIndexGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyIndexGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyProcedureGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyProcedureGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyTriggerGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyTriggerGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateAnyViewGrantMatcher()
        {
            return new MatcherProcessor.OraCreateAnyViewGrantMatcher();
        }
        /// <summary>
        /// The attribute dimension, cluster and cube build process factories share the single
        /// AnyPropMatcher shape, so a caller could pass the same OptionMatcher instance to each of
        /// them.
        /// </summary>
        public virtual IMatcher CreateOraCreateAttributeDimensionGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateAttributeDimensionGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateClusterGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateClusterGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateCubeBuildProcessGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateCubeBuildProcessGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// Two option matchers are forwarded in declared order, AnyPropMatcher first and then
        /// DimensionPropMatcher. Both have the same type, so swapping them at a call site still
        /// compiles but puts each one in the other's slot.
        /// </summary>
        public virtual IMatcher CreateOraCreateCubeGrantMatcher(OptionMatcher AnyPropMatcher, OptionMatcher DimensionPropMatcher)
        {
            return new MatcherProcessor.OraCreateCubeGrantMatcher(AnyPropMatcher, DimensionPropMatcher);
        }
        /// <summary>
        /// This takes PublicPropMatcher instead of AnyPropMatcher. The factory never inspects it,
        /// so any difference in meaning lies in the constructor that receives it.
        /// </summary>
        public virtual IMatcher CreateOraCreateDatabaseLinkGrantMatcher(OptionMatcher PublicPropMatcher)
        {
            return new MatcherProcessor.OraCreateDatabaseLinkGrantMatcher(PublicPropMatcher);
        }
        public virtual IMatcher CreateOraCreateDimensionGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateDimensionGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// The external job factory takes nothing, while the plain job factory just after it takes
        /// an AnyPropMatcher, and the two build different nested types.
        /// </summary>
        public virtual IMatcher CreateOraCreateExternalJobGrantMatcher()
        {
            return new MatcherProcessor.OraCreateExternalJobGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateHierarchyGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateHierarchyGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateIndexTypeGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateIndexTypeGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateJobGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateJobGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateLibraryGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateLibraryGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// Creating a lockdown profile takes no option matcher, unlike most of the create factories
        /// around it, so nothing from the caller shapes this matcher.
        /// </summary>
        public virtual IMatcher CreateOraCreateLockdownProfileGrantMatcher()
        {
            return new MatcherProcessor.OraCreateLockdownProfileGrantMatcher();
        }
        /// <summary>
        /// Creating a materialized view takes an AnyPropMatcher, but the alter and drop
        /// materialized view factories in this class take none, so only the create matcher receives
        /// caller input.
        /// </summary>
        public virtual IMatcher CreateOraCreateMaterializedViewGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateMaterializedViewGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateMeasureFolderGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateMeasureFolderGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateMiningModelGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateMiningModelGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateOperatorGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateOperatorGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// The outline, pluggable database, public synonym and rollback segment factories are
        /// parameterless. Public synonym has its own type, separate from the synonym factory
        /// further down that takes AnyPropMatcher.
        /// </summary>
        public virtual IMatcher CreateOraCreateOutlineGrantMatcher()
        {
            return new MatcherProcessor.OraCreateOutlineGrantMatcher();
        }
        public virtual IMatcher CreateOraCreatePluggableDatabaseGrantMatcher()
        {
            return new MatcherProcessor.OraCreatePluggableDatabaseGrantMatcher();
        }
        public virtual IMatcher CreateOraCreatePublicSynonymGrantMatcher()
        {
            return new MatcherProcessor.OraCreatePublicSynonymGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateRollbackSegmentGrantMatcher()
        {
            return new MatcherProcessor.OraCreateRollbackSegmentGrantMatcher();
        }
        /// <summary>
        /// Creating a sequence accepts AnyPropMatcher, while the alter and drop sequence factories
        /// take no arguments.
        /// </summary>
        public virtual IMatcher CreateOraCreateSequenceGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateSequenceGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateSessionGrantMatcher()
        {
            return new MatcherProcessor.OraCreateSessionGrantMatcher();
        }
        public virtual IMatcher CreateOraCreateSqlProfileGrantMatcher()
        {
            return new MatcherProcessor.OraCreateSqlProfileGrantMatcher();
        }
        /// <summary>
        /// This method mixes both argument kinds, an OptionMatcher followed by an IMatcher. It is
        /// the only SQL translation profile factory that takes the any-option as well as the
        /// profile sub-matcher.
        /// </summary>
        public virtual IMatcher CreateOraCreateSqlTranslationProfileGrantMatcher(OptionMatcher AnyPropMatcher, IMatcher TranslationProfilePropMatcher)
        {
            // The arguments are passed in the order they are declared, OptionMatcher first and
            // IMatcher second. Because the types differ, swapping them at a call site fails to
            // compile instead of silently mismatching.
            return new MatcherProcessor.OraCreateSqlTranslationProfileGrantMatcher(AnyPropMatcher, TranslationProfilePropMatcher);
        }
        public virtual IMatcher CreateOraCreateSynonymGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateSynonymGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraCreateTablespaceGrantMatcher()
        {
            return new MatcherProcessor.OraCreateTablespaceGrantMatcher();
        }
        /// <summary>
        /// Type creation follows the common single AnyPropMatcher shape, forwarded without checks.
        /// </summary>
        public virtual IMatcher CreateOraCreateTypeGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraCreateTypeGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// The debug and delete-any-table factories that follow need no input from the caller.
        /// </summary>
        public virtual IMatcher CreateOraDebugAnyProcedureGrantMatcher()
        {
            return new MatcherProcessor.OraDebugAnyProcedureGrantMatcher();
        }
        public virtual IMatcher CreateOraDebugConnectSessionGrantMatcher()
        {
            return new MatcherProcessor.OraDebugConnectSessionGrantMatcher();
        }
        public virtual IMatcher CreateOraDeleteAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraDeleteAnyTableGrantMatcher();
        }
        /// <summary>
        /// Deleting from a cube takes only DimensionPropMatcher, the same single-argument shape
        /// used by the drop, insert and select cube factories below.
        /// </summary>
        public virtual IMatcher CreateOraDeleteCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
        {
            return new MatcherProcessor.OraDeleteCubeGrantMatcher(DimensionPropMatcher);
        }
        /// <summary>
        /// Deleting from a measure folder takes no argument, even though the create measure folder
        /// factory takes AnyPropMatcher.
        /// </summary>
        public virtual IMatcher CreateOraDeleteMeasureFolderGrantMatcher()
        {
            return new MatcherProcessor.OraDeleteMeasureFolderGrantMatcher();
        }
        /// <summary>
        /// The drop factories begin here. All of them are parameterless except two, the cube
        /// variant and the SQL translation profile variant.
        /// </summary>
        public virtual IMatcher CreateOraDropAnalyticViewGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnalyticViewGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyContextGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyContextGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyDirectoryGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyDirectoryGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyEditionGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyEditionGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyIndexGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyIndexGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyProcedureGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyProcedureGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyRoleGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyRoleGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyTriggerGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyTriggerGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAnyViewGrantMatcher()
        {
            return new MatcherProcessor.OraDropAnyViewGrantMatcher();
        }
        public virtual IMatcher CreateOraDropAttributeDimensionGrantMatcher()
        {
            return new MatcherProcessor.OraDropAttributeDimensionGrantMatcher();
        }
        public virtual IMatcher CreateOraDropClusterGrantMatcher()
        {
            return new MatcherProcessor.OraDropClusterGrantMatcher();
        }
        public virtual IMatcher CreateOraDropCubeBuildProcessGrantMatcher()
        {
            return new MatcherProcessor.OraDropCubeBuildProcessGrantMatcher();
        }
        /// <summary>
        /// Dropping a cube keeps the DimensionPropMatcher argument, which makes it one of only two
        /// drop factories that take input.
        /// </summary>
        public virtual IMatcher CreateOraDropCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
        {
            return new MatcherProcessor.OraDropCubeGrantMatcher(DimensionPropMatcher);
        }
        public virtual IMatcher CreateOraDropDatabaseLinkGrantMatcher()
        {
            return new MatcherProcessor.OraDropDatabaseLinkGrantMatcher();
        }
        public virtual IMatcher CreateOraDropDimensionGrantMatcher()
        {
            return new MatcherProcessor.OraDropDimensionGrantMatcher();
        }
        public virtual IMatcher CreateOraDropHierarchyGrantMatcher()
        {
            return new MatcherProcessor.OraDropHierarchyGrantMatcher();
        }
        public virtual IMatcher CreateOraDropIndexTypeGrantMatcher()
        {
            return new MatcherProcessor.OraDropIndexTypeGrantMatcher();
        }
        public virtual IMatcher CreateOraDropLibraryGrantMatcher()
        {
            return new MatcherProcessor.OraDropLibraryGrantMatcher();
        }
        public virtual IMatcher CreateOraDropLockdownProfileGrantMatcher()
        {
            return new MatcherProcessor.OraDropLockdownProfileGrantMatcher();
        }
        public virtual IMatcher CreateOraDropMaterializedViewGrantMatcher()
        {
            return new MatcherProcessor.OraDropMaterializedViewGrantMatcher();
        }
        public virtual IMatcher CreateOraDropMeasureFolderGrantMatcher()
        {
            return new MatcherProcessor.OraDropMeasureFolderGrantMatcher();
        }
        public virtual IMatcher CreateOraDropMiningModelGrantMatcher()
        {
            return new MatcherProcessor.OraDropMiningModelGrantMatcher();
        }
        public virtual IMatcher CreateOraDropOperatorGrantMatcher()
        {
            return new MatcherProcessor.OraDropOperatorGrantMatcher();
        }
        public virtual IMatcher CreateOraDropOutlineGrantMatcher()
        {
            return new MatcherProcessor.OraDropOutlineGrantMatcher();
        }
        /// <summary>
        /// Drop public synonym and drop synonym are separate factories building separate types, and
        /// neither takes arguments.
        /// </summary>
        public virtual IMatcher CreateOraDropPublicSynonymGrantMatcher()
        {
            return new MatcherProcessor.OraDropPublicSynonymGrantMatcher();
        }
        public virtual IMatcher CreateOraDropRollbackSegmentGrantMatcher()
        {
            return new MatcherProcessor.OraDropRollbackSegmentGrantMatcher();
        }
        public virtual IMatcher CreateOraDropSequenceGrantMatcher()
        {
            return new MatcherProcessor.OraDropSequenceGrantMatcher();
        }
        public virtual IMatcher CreateOraDropSqlProfileGrantMatcher()
        {
            return new MatcherProcessor.OraDropSqlProfileGrantMatcher();
        }
        /// <summary>
        /// This mirrors the alter variant by taking a plain IMatcher for the translation profile
        /// part, passed through unchanged.
        /// </summary>
        public virtual IMatcher CreateOraDropSqlTranslationProfileGrantMatcher(IMatcher TranslationProfilePropMatcher)
        {
            return new MatcherProcessor.OraDropSqlTranslationProfileGrantMatcher(TranslationProfilePropMatcher);
        }
        public virtual IMatcher CreateOraDropSynonymGrantMatcher()
        {
            return new MatcherProcessor.OraDropSynonymGrantMatcher();
        }
        public virtual IMatcher CreateOraDropTablespaceGrantMatcher()
        {
            return new MatcherProcessor.OraDropTablespaceGrantMatcher();
        }
        /// <summary>
        /// The execute factories from here through the operator variant are all parameterless.
        /// </summary>
        public virtual IMatcher CreateOraExecuteAnyClassGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteAnyClassGrantMatcher();
        }
        public virtual IMatcher CreateOraExecuteAnyProcedureGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteAnyProcedureGrantMatcher();
        }
        public virtual IMatcher CreateOraExecuteAnyProgramGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteAnyProgramGrantMatcher();
        }
        public virtual IMatcher CreateOraExecuteAnyTypeGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteAnyTypeGrantMatcher();
        }
        public virtual IMatcher CreateOraExecuteIndexTypeGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteIndexTypeGrantMatcher();
        }
        public virtual IMatcher CreateOraExecuteLibraryGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteLibraryGrantMatcher();
        }
        public virtual IMatcher CreateOraExecuteOperatorGrantMatcher()
        {
            return new MatcherProcessor.OraExecuteOperatorGrantMatcher();
        }
        /// <summary>
        /// The two exempt-policy factories build distinct matcher types and take no arguments.
        /// </summary>
        public virtual IMatcher CreateOraExemptAccessPolicyGrantMatcher()
        {
            return new MatcherProcessor.OraExemptAccessPolicyGrantMatcher();
        }
        public virtual IMatcher CreateOraExemptRedactionPolicyGrantMatcher()
        {
            return new MatcherProcessor.OraExemptRedactionPolicyGrantMatcher();
        }
        public virtual IMatcher CreateOraFlashbackAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraFlashbackAnyTableGrantMatcher();
        }
        /// <summary>
        /// AdministerPropMatcher is the only option matcher with this name in the class. Like the
        /// others, it goes to the constructor without being examined.
        /// </summary>
        public virtual IMatcher CreateOraFlashbackArchiveGrantMatcher(OptionMatcher AdministerPropMatcher)
        {
            return new MatcherProcessor.OraFlashbackArchiveGrantMatcher(AdministerPropMatcher);
        }
        /// <summary>
        /// Forcing a transaction takes AnyPropMatcher, the same shape as most of the create
        /// factories.
        /// </summary>
        public virtual IMatcher CreateOraForceTransactionGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraForceTransactionGrantMatcher(AnyPropMatcher);
        }
        /// <summary>
        /// ObjectPropMatcher is passed through as received, and this method places no constraint on
        /// its value.
        /// </summary>
        public virtual IMatcher CreateOraGrantAnyPrivilegeGrantMatcher(OptionMatcher ObjectPropMatcher)
        {
            return new MatcherProcessor.OraGrantAnyPrivilegeGrantMatcher(ObjectPropMatcher);
        }
        /// <summary>
        /// Granting any role needs no option, unlike the grant-any-privilege factory just above it.
        /// </summary>
        public virtual IMatcher CreateOraGrantAnyRoleGrantMatcher()
        {
            return new MatcherProcessor.OraGrantAnyRoleGrantMatcher();
        }
        /// <summary>
        /// The inherit-privileges and inherit-remote-privileges factories share the AnyPropMatcher
        /// shape but build different nested types.
        /// </summary>
        public virtual IMatcher CreateOraInheritPrivilegesGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraInheritPrivilegesGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraInheritRemotePrivilegesGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraInheritRemotePrivilegesGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraInsertAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraInsertAnyTableGrantMatcher();
        }
        /// <summary>
        /// Inserting into a cube takes DimensionPropMatcher, consistent with the other cube
        /// data-access factories.
        /// </summary>
        public virtual IMatcher CreateOraInsertCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
        {
            return new MatcherProcessor.OraInsertCubeGrantMatcher(DimensionPropMatcher);
        }
        public virtual IMatcher CreateOraInsertMeasureFolderGrantMatcher()
        {
            return new MatcherProcessor.OraInsertMeasureFolderGrantMatcher();
        }
        /// <summary>
        /// The three keep factories that follow are parameterless and each builds its own type.
        /// </summary>
        public virtual IMatcher CreateOraKeepDatetimeGrantMatcher()
        {
            return new MatcherProcessor.OraKeepDatetimeGrantMatcher();
        }
        public virtual IMatcher CreateOraKeepSequenceGrantMatcher()
        {
            return new MatcherProcessor.OraKeepSequenceGrantMatcher();
        }
        public virtual IMatcher CreateOraKeepSysguidGrantMatcher()
        {
            return new MatcherProcessor.OraKeepSysguidGrantMatcher();
        }
        public virtual IMatcher CreateOraLockAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraLockAnyTableGrantMatcher();
        }
        /// <summary>
        /// The manage scheduler and manage tablespace factories take no arguments.
        /// </summary>
        public virtual IMatcher CreateOraManageSchedulerGrantMatcher()
        {
            return new MatcherProcessor.OraManageSchedulerGrantMatcher();
        }
        public virtual IMatcher CreateOraManageTablespaceGrantMatcher()
        {
            return new MatcherProcessor.OraManageTablespaceGrantMatcher();
        }
        /// <summary>
        /// The merge view factory forwards AnyPropMatcher unchanged.
        /// </summary>
        public virtual IMatcher CreateOraMergeViewGrantMatcher(OptionMatcher AnyPropMatcher)
        {
            return new MatcherProcessor.OraMergeViewGrantMatcher(AnyPropMatcher);
        }
        public virtual IMatcher CreateOraOnCommitRefreshGrantMatcher()
        {
            return new MatcherProcessor.OraOnCommitRefreshGrantMatcher();
        }
        /// <summary>
        /// This is the one factory here whose nested type name drops the Grant suffix. It takes a
        /// plain IMatcher for the privilege action part and hands it to the constructor without
        /// change.
        /// </summary>
        public virtual IMatcher CreateOraPrivilegeActionMatcher(IMatcher PrivilegeActionPropMatcher)
        {
            return new MatcherProcessor.OraPrivilegeActionMatcher(PrivilegeActionPropMatcher);
        }
        public virtual IMatcher CreateOraPurgeDbaRecyclebinGrantMatcher()
        {
            return new MatcherProcessor.OraPurgeDbaRecyclebinGrantMatcher();
        }
        /// <summary>
        /// GlobalPropMatcher is forwarded as given, and the factory adds no default or validation.
        /// </summary>
        public virtual IMatcher CreateOraQueryRewriteGrantMatcher(OptionMatcher GlobalPropMatcher)
        {
            return new MatcherProcessor.OraQueryRewriteGrantMatcher(GlobalPropMatcher);
        }
        /// <summary>
        /// The read, redefine and restricted session factories below are parameterless.
        /// </summary>
        public virtual IMatcher CreateOraReadAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraReadAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraRedefineAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraRedefineAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraRestrictedSessionGrantMatcher()
        {
            return new MatcherProcessor.OraRestrictedSessionGrantMatcher();
        }
        /// <summary>
        /// The select-any factories for dictionary, table and transaction are parameterless and
        /// independent of one another.
        /// </summary>
        public virtual IMatcher CreateOraSelectAnyDictionaryGrantMatcher()
        {
            return new MatcherProcessor.OraSelectAnyDictionaryGrantMatcher();
        }
        public virtual IMatcher CreateOraSelectAnyTableGrantMatcher()
        {
            return new MatcherProcessor.OraSelectAnyTableGrantMatcher();
        }
        public virtual IMatcher CreateOraSelectAnyTransactionGrantMatcher()
        {
            return new MatcherProcessor.OraSelectAnyTransactionGrantMatcher();
        }
        /// <summary>
        /// Selecting from a cube takes the same DimensionPropMatcher shape as the delete, drop and
        /// insert cube factories.
        /// </summary>
        public virtual IMatcher CreateOraSelectCubeGrantMatcher(OptionMatcher DimensionPropMatcher)
        {
            return new MatcherProcessor.OraSelectCubeGrantMatcher(DimensionPropMatcher);
        }
        /// <summary>
        /// The mining model select factory is parameterless and, like every other method here,
        /// returns a new instance on each call.
        /// </summary>
        public virtual IMatcher CreateOraSelectMiningModelGrantMatcher()
        {
            return new MatcherProcessor.OraSelectMiningModelGrantMatcher();
        }
    }
}
