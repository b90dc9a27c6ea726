/*
 * Builds matchers for a run of Oracle privilege-grant AST nodes, from DROP ANY PROCEDURE through
 * USE ANY JOB RESOURCE, plus the privilege-action node, as part of the abstract MatcherProcessor.
 * Each method receives the node as a general ICompound, casts it to its concrete type and calls
 * the corresponding Factory create method. Most methods read nothing from the node, so their
 * factory call takes no arguments. Those with an optional keyword part first turn it into an atom
 * matcher, or null when it is absent, and wrap that result in an option matcher. The prepare
 * context is used only by these child preparers, and every method is virtual so a derived
 * processor can replace the matcher for a single node kind.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// The cast throws InvalidCastException when xP is any other node type. Nothing from the
        /// node reaches the factory, so every DROP ANY PROCEDURE grant yields a matcher built the
        /// same way.
        /// </summary>
        public virtual IMatcher PrepareDropAnyProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropAnyProcedureGrant)xP;
            return Factory.CreateOraDropAnyProcedureGrantMatcher();
        }

        /// <summary>
        /// Same shape as the procedure case: the cast only checks the node type and the factory
        /// call takes no arguments.
        /// </summary>
        public virtual IMatcher PrepareDropAnyRoleGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropAnyRoleGrant)xP;
            return Factory.CreateOraDropAnyRoleGrantMatcher();
        }

        /// <summary>
        /// The cast acts as the type check, and ctxt is not consulted because there are no child
        /// parts to prepare.
        /// </summary>
        public virtual IMatcher PrepareDropAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropAnyTableGrant)xP;
            return Factory.CreateOraDropAnyTableGrantMatcher();
        }

        /// <summary>
        /// The argument-less factory call means two trigger grants cannot be told apart by this
        /// matcher beyond their node type.
        /// </summary>
        public virtual IMatcher PrepareDropAnyTriggerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropAnyTriggerGrant)xP;
            return Factory.CreateOraDropAnyTriggerGrantMatcher();
        }

        /// <summary>
        /// Plain cast-then-create; no part of the view grant feeds the matcher.
        /// </summary>
        public virtual IMatcher PrepareDropAnyViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropAnyViewGrant)xP;
            return Factory.CreateOraDropAnyViewGrantMatcher();
        }

        /// <summary>
        /// Attribute-dimension grants carry nothing into the matcher; only the node type, enforced
        /// by the cast, matters.
        /// </summary>
        public virtual IMatcher PrepareDropAttributeDimensionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropAttributeDimensionGrant)xP;
            return Factory.CreateOraDropAttributeDimensionGrantMatcher();
        }

        /// <summary>
        /// Same as the other plain grants: cast, then an argument-less factory call.
        /// </summary>
        public virtual IMatcher PrepareDropClusterGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropClusterGrant)xP;
            return Factory.CreateOraDropClusterGrantMatcher();
        }

        /// <summary>
        /// Only the exact cube-build-process grant type is accepted. Other cube grants in this file
        /// add a Dimension part, but this one passes nothing.
        /// </summary>
        public virtual IMatcher PrepareDropCubeBuildProcessGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropCubeBuildProcessGrant)xP;
            return Factory.CreateOraDropCubeBuildProcessGrantMatcher();
        }

        /// <summary>
        /// The optional Dimension part selects the inner matcher. When Dimension has a value,
        /// PrepareAtomValueMatcher builds an atom matcher from it using ctxt; otherwise null is
        /// passed. Either result then goes through PrepareOptionTypeMatcher with false as its first
        /// argument, so the factory always receives an option matcher and never a bare null.
        /// </summary>
        public virtual IMatcher PrepareDropCubeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropCubeGrant)xP;
            return Factory.CreateOraDropCubeGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Dimension.HasValue ? PrepareAtomValueMatcher(P.Dimension.Value, ctxt) : null));
        }

        /// <summary>
        /// Database-link grants pass no parts to the factory; the cast alone confines the method to
        /// that node type.
        /// </summary>
        public virtual IMatcher PrepareDropDatabaseLinkGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropDatabaseLinkGrant)xP;
            return Factory.CreateOraDropDatabaseLinkGrantMatcher();
        }

        /// <summary>
        /// Cast-then-create with no arguments, like the other DROP grants here.
        /// </summary>
        public virtual IMatcher PrepareDropDimensionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropDimensionGrant)xP;
            return Factory.CreateOraDropDimensionGrantMatcher();
        }

        /// <summary>
        /// No child matchers are built, so ctxt goes unread here.
        /// </summary>
        public virtual IMatcher PrepareDropHierarchyGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropHierarchyGrant)xP;
            return Factory.CreateOraDropHierarchyGrantMatcher();
        }

        /// <summary>
        /// The index-type grant contributes only its type, checked by the cast.
        /// </summary>
        public virtual IMatcher PrepareDropIndexTypeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropIndexTypeGrant)xP;
            return Factory.CreateOraDropIndexTypeGrantMatcher();
        }

        /// <summary>
        /// Same plain pattern; the library grant has nothing to prepare.
        /// </summary>
        public virtual IMatcher PrepareDropLibraryGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropLibraryGrant)xP;
            return Factory.CreateOraDropLibraryGrantMatcher();
        }

        /// <summary>
        /// The lockdown-profile grant matcher is built from the factory alone.
        /// </summary>
        public virtual IMatcher PrepareDropLockdownProfileGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropLockdownProfileGrant)xP;
            return Factory.CreateOraDropLockdownProfileGrantMatcher();
        }

        /// <summary>
        /// No part of the materialized-view grant node is read.
        /// </summary>
        public virtual IMatcher PrepareDropMaterializedViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropMaterializedViewGrant)xP;
            return Factory.CreateOraDropMaterializedViewGrantMatcher();
        }

        /// <summary>
        /// The cast guards the type, and the factory builds the matcher without input.
        /// </summary>
        public virtual IMatcher PrepareDropMeasureFolderGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropMeasureFolderGrant)xP;
            return Factory.CreateOraDropMeasureFolderGrantMatcher();
        }

        /// <summary>
        /// Mining-model DROP grants go straight to an argument-less factory call.
        /// </summary>
        public virtual IMatcher PrepareDropMiningModelGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropMiningModelGrant)xP;
            return Factory.CreateOraDropMiningModelGrantMatcher();
        }

        /// <summary>
        /// Operator grants follow the plain pattern: type check by cast, no child matchers.
        /// </summary>
        public virtual IMatcher PrepareDropOperatorGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropOperatorGrant)xP;
            return Factory.CreateOraDropOperatorGrantMatcher();
        }

        /// <summary>
        /// Outline grants carry no prepared parts.
        /// </summary>
        public virtual IMatcher PrepareDropOutlineGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropOutlineGrant)xP;
            return Factory.CreateOraDropOutlineGrantMatcher();
        }

        /// <summary>
        /// Only the node type separates this from the non-public synonym grant further down, since
        /// neither passes anything to its factory.
        /// </summary>
        public virtual IMatcher PrepareDropPublicSynonymGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropPublicSynonymGrant)xP;
            return Factory.CreateOraDropPublicSynonymGrantMatcher();
        }

        /// <summary>
        /// Rollback-segment grants need no context and no child matchers.
        /// </summary>
        public virtual IMatcher PrepareDropRollbackSegmentGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropRollbackSegmentGrant)xP;
            return Factory.CreateOraDropRollbackSegmentGrantMatcher();
        }

        /// <summary>
        /// Plain cast-then-create for sequence DROP grants.
        /// </summary>
        public virtual IMatcher PrepareDropSequenceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropSequenceGrant)xP;
            return Factory.CreateOraDropSequenceGrantMatcher();
        }

        /// <summary>
        /// Unlike the translation-profile variant below, the SQL profile grant passes nothing to
        /// its factory.
        /// </summary>
        public virtual IMatcher PrepareDropSqlProfileGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropSqlProfileGrant)xP;
            return Factory.CreateOraDropSqlProfileGrantMatcher();
        }

        /// <summary>
        /// TranslationProfile goes to PrepareTypeMatcher with no presence check, unlike the
        /// option-based methods, so the factory always receives whatever that preparer returns for
        /// the profile part, built with the same ctxt.
        /// </summary>
        public virtual IMatcher PrepareDropSqlTranslationProfileGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropSqlTranslationProfileGrant)xP;
            return Factory.CreateOraDropSqlTranslationProfileGrantMatcher(
                PrepareTypeMatcher(P.TranslationProfile, ctxt));
        }

        /// <summary>
        /// Synonym grants take the plain path with no child matchers.
        /// </summary>
        public virtual IMatcher PrepareDropSynonymGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropSynonymGrant)xP;
            return Factory.CreateOraDropSynonymGrantMatcher();
        }

        /// <summary>
        /// Tablespace DROP grants contribute only their node type.
        /// </summary>
        public virtual IMatcher PrepareDropTablespaceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraDropTablespaceGrant)xP;
            return Factory.CreateOraDropTablespaceGrantMatcher();
        }

        /// <summary>
        /// The first of the EXECUTE grants; none of them here read the node after the cast.
        /// </summary>
        public virtual IMatcher PrepareExecuteAnyClassGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteAnyClassGrant)xP;
            return Factory.CreateOraExecuteAnyClassGrantMatcher();
        }

        /// <summary>
        /// Cast-then-create with no arguments.
        /// </summary>
        public virtual IMatcher PrepareExecuteAnyProcedureGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteAnyProcedureGrant)xP;
            return Factory.CreateOraExecuteAnyProcedureGrantMatcher();
        }

        /// <summary>
        /// Program EXECUTE grants follow the same argument-less pattern.
        /// </summary>
        public virtual IMatcher PrepareExecuteAnyProgramGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteAnyProgramGrant)xP;
            return Factory.CreateOraExecuteAnyProgramGrantMatcher();
        }

        /// <summary>
        /// Type EXECUTE grants have no prepared parts.
        /// </summary>
        public virtual IMatcher PrepareExecuteAnyTypeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteAnyTypeGrant)xP;
            return Factory.CreateOraExecuteAnyTypeGrantMatcher();
        }

        /// <summary>
        /// Index-type EXECUTE grants go straight to the factory after the type check.
        /// </summary>
        public virtual IMatcher PrepareExecuteIndexTypeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteIndexTypeGrant)xP;
            return Factory.CreateOraExecuteIndexTypeGrantMatcher();
        }

        /// <summary>
        /// Library EXECUTE grants pass nothing to their matcher.
        /// </summary>
        public virtual IMatcher PrepareExecuteLibraryGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteLibraryGrant)xP;
            return Factory.CreateOraExecuteLibraryGrantMatcher();
        }

        /// <summary>
        /// Operator EXECUTE grants use the plain pattern as well.
        /// </summary>
        public virtual IMatcher PrepareExecuteOperatorGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExecuteOperatorGrant)xP;
            return Factory.CreateOraExecuteOperatorGrantMatcher();
        }

        /// <summary>
        /// Access-policy exemption has no child parts, so ctxt is not used.
        /// </summary>
        public virtual IMatcher PrepareExemptAccessPolicyGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExemptAccessPolicyGrant)xP;
            return Factory.CreateOraExemptAccessPolicyGrantMatcher();
        }

        /// <summary>
        /// Redaction-policy exemption mirrors the access-policy case exactly.
        /// </summary>
        public virtual IMatcher PrepareExemptRedactionPolicyGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraExemptRedactionPolicyGrant)xP;
            return Factory.CreateOraExemptRedactionPolicyGrantMatcher();
        }

        /// <summary>
        /// FLASHBACK ANY TABLE grants carry nothing into the matcher.
        /// </summary>
        public virtual IMatcher PrepareFlashbackAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraFlashbackAnyTableGrant)xP;
            return Factory.CreateOraFlashbackAnyTableGrantMatcher();
        }

        /// <summary>
        /// Administer is optional. When present it becomes an atom matcher; when absent, null goes
        /// into PrepareOptionTypeMatcher(false, …), so grants with and without it can produce
        /// matchers that differ in the inner matcher.
        /// </summary>
        public virtual IMatcher PrepareFlashbackArchiveGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraFlashbackArchiveGrant)xP;
            return Factory.CreateOraFlashbackArchiveGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Administer.HasValue ? PrepareAtomValueMatcher(P.Administer.Value, ctxt) : null));
        }

        /// <summary>
        /// The optional Any part is handled like Dimension on the cube grants: an atom matcher when
        /// it has a value, otherwise null, always wrapped as an option.
        /// </summary>
        public virtual IMatcher PrepareForceTransactionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraForceTransactionGrant)xP;
            return Factory.CreateOraForceTransactionGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Any.HasValue ? PrepareAtomValueMatcher(P.Any.Value, ctxt) : null));
        }

        /// <summary>
        /// Object is the optional part here; its value, if any, becomes the atom matcher inside the
        /// option matcher.
        /// </summary>
        public virtual IMatcher PrepareGrantAnyPrivilegeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraGrantAnyPrivilegeGrant)xP;
            return Factory.CreateOraGrantAnyPrivilegeGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Object.HasValue ? PrepareAtomValueMatcher(P.Object.Value, ctxt) : null));
        }

        /// <summary>
        /// The role variant of GRANT ANY has no optional part, unlike the privilege variant above
        /// it.
        /// </summary>
        public virtual IMatcher PrepareGrantAnyRoleGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraGrantAnyRoleGrant)xP;
            return Factory.CreateOraGrantAnyRoleGrantMatcher();
        }

        /// <summary>
        /// Any is prepared into an atom matcher when it has a value. Both the present and absent
        /// cases end in the same option wrapper.
        /// </summary>
        public virtual IMatcher PrepareInheritPrivilegesGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraInheritPrivilegesGrant)xP;
            return Factory.CreateOraInheritPrivilegesGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Any.HasValue ? PrepareAtomValueMatcher(P.Any.Value, ctxt) : null));
        }

        /// <summary>
        /// Same optional-Any handling as the non-remote inherit grant.
        /// </summary>
        public virtual IMatcher PrepareInheritRemotePrivilegesGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraInheritRemotePrivilegesGrant)xP;
            return Factory.CreateOraInheritRemotePrivilegesGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Any.HasValue ? PrepareAtomValueMatcher(P.Any.Value, ctxt) : null));
        }

        /// <summary>
        /// INSERT ANY TABLE grants take the plain path.
        /// </summary>
        public virtual IMatcher PrepareInsertAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraInsertAnyTableGrant)xP;
            return Factory.CreateOraInsertAnyTableGrantMatcher();
        }

        /// <summary>
        /// Dimension is optional and wrapped the same way as on the DROP, SELECT and UPDATE cube
        /// grants.
        /// </summary>
        public virtual IMatcher PrepareInsertCubeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraInsertCubeGrant)xP;
            return Factory.CreateOraInsertCubeGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Dimension.HasValue ? PrepareAtomValueMatcher(P.Dimension.Value, ctxt) : null));
        }

        /// <summary>
        /// Measure-folder INSERT grants read nothing from the node.
        /// </summary>
        public virtual IMatcher PrepareInsertMeasureFolderGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraInsertMeasureFolderGrant)xP;
            return Factory.CreateOraInsertMeasureFolderGrantMatcher();
        }

        /// <summary>
        /// The KEEP grants in this file are all plain: the cast is followed by an argument-less
        /// create.
        /// </summary>
        public virtual IMatcher PrepareKeepDatetimeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraKeepDatetimeGrant)xP;
            return Factory.CreateOraKeepDatetimeGrantMatcher();
        }

        /// <summary>
        /// Same as the datetime KEEP grant.
        /// </summary>
        public virtual IMatcher PrepareKeepSequenceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraKeepSequenceGrant)xP;
            return Factory.CreateOraKeepSequenceGrantMatcher();
        }

        /// <summary>
        /// Same as the other KEEP grants.
        /// </summary>
        public virtual IMatcher PrepareKeepSysguidGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraKeepSysguidGrant)xP;
            return Factory.CreateOraKeepSysguidGrantMatcher();
        }

        /// <summary>
        /// LOCK ANY TABLE grants have no prepared parts.
        /// </summary>
        public virtual IMatcher PrepareLockAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraLockAnyTableGrant)xP;
            return Factory.CreateOraLockAnyTableGrantMatcher();
        }

        /// <summary>
        /// Scheduler-management grants pass nothing to the factory.
        /// </summary>
        public virtual IMatcher PrepareManageSchedulerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraManageSchedulerGrant)xP;
            return Factory.CreateOraManageSchedulerGrantMatcher();
        }

        /// <summary>
        /// Tablespace-management grants use the plain pattern.
        /// </summary>
        public virtual IMatcher PrepareManageTablespaceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraManageTablespaceGrant)xP;
            return Factory.CreateOraManageTablespaceGrantMatcher();
        }

        /// <summary>
        /// Any is optional; the result is null when absent and always wrapped by
        /// PrepareOptionTypeMatcher with false.
        /// </summary>
        public virtual IMatcher PrepareMergeViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraMergeViewGrant)xP;
            return Factory.CreateOraMergeViewGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Any.HasValue ? PrepareAtomValueMatcher(P.Any.Value, ctxt) : null));
        }

        /// <summary>
        /// ON COMMIT REFRESH grants carry nothing into the matcher.
        /// </summary>
        public virtual IMatcher PrepareOnCommitRefreshGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraOnCommitRefreshGrant)xP;
            return Factory.CreateOraOnCommitRefreshGrantMatcher();
        }

        /// <summary>
        /// Not a grant node. PrivilegeAction is read unconditionally and turned into an atom
        /// matcher, which is the factory's only argument, so there is no option wrapper and no null
        /// case here.
        /// </summary>
        public virtual IMatcher PreparePrivilegeActionMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraPrivilegeAction)xP;
            return Factory.CreateOraPrivilegeActionMatcher(PrepareAtomValueMatcher(P.PrivilegeAction, ctxt));
        }

        /// <summary>
        /// Recycle-bin purge grants use the plain pattern.
        /// </summary>
        public virtual IMatcher PreparePurgeDbaRecyclebinGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraPurgeDbaRecyclebinGrant)xP;
            return Factory.CreateOraPurgeDbaRecyclebinGrantMatcher();
        }

        /// <summary>
        /// Global is the optional part; its value, when set, becomes the atom matcher inside the
        /// option matcher.
        /// </summary>
        public virtual IMatcher PrepareQueryRewriteGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraQueryRewriteGrant)xP;
            return Factory.CreateOraQueryRewriteGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Global.HasValue ? PrepareAtomValueMatcher(P.Global.Value, ctxt) : null));
        }

        /// <summary>
        /// READ ANY TABLE grants contribute only their type.
        /// </summary>
        public virtual IMatcher PrepareReadAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraReadAnyTableGrant)xP;
            return Factory.CreateOraReadAnyTableGrantMatcher();
        }

        /// <summary>
        /// REDEFINE ANY TABLE grants pass nothing to the factory.
        /// </summary>
        public virtual IMatcher PrepareRedefineAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraRedefineAnyTableGrant)xP;
            return Factory.CreateOraRedefineAnyTableGrantMatcher();
        }

        /// <summary>
        /// Restricted-session grants have no child parts.
        /// </summary>
        public virtual IMatcher PrepareRestrictedSessionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraRestrictedSessionGrant)xP;
            return Factory.CreateOraRestrictedSessionGrantMatcher();
        }

        /// <summary>
        /// The SELECT ANY grants in this file read nothing from the node, except the cube grant.
        /// </summary>
        public virtual IMatcher PrepareSelectAnyDictionaryGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSelectAnyDictionaryGrant)xP;
            return Factory.CreateOraSelectAnyDictionaryGrantMatcher();
        }

        /// <summary>
        /// Plain cast-then-create.
        /// </summary>
        public virtual IMatcher PrepareSelectAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSelectAnyTableGrant)xP;
            return Factory.CreateOraSelectAnyTableGrantMatcher();
        }

        /// <summary>
        /// Same as the other SELECT ANY grants.
        /// </summary>
        public virtual IMatcher PrepareSelectAnyTransactionGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSelectAnyTransactionGrant)xP;
            return Factory.CreateOraSelectAnyTransactionGrantMatcher();
        }

        /// <summary>
        /// Dimension is optional and prepared like the other cube grants: atom matcher or null,
        /// then option-wrapped.
        /// </summary>
        public virtual IMatcher PrepareSelectCubeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSelectCubeGrant)xP;
            return Factory.CreateOraSelectCubeGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Dimension.HasValue ? PrepareAtomValueMatcher(P.Dimension.Value, ctxt) : null));
        }

        /// <summary>
        /// Mining-model SELECT grants pass no parts.
        /// </summary>
        public virtual IMatcher PrepareSelectMiningModelGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSelectMiningModelGrant)xP;
            return Factory.CreateOraSelectMiningModelGrantMatcher();
        }

        /// <summary>
        /// Sequence SELECT grants use the plain pattern.
        /// </summary>
        public virtual IMatcher PrepareSelectSequenceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSelectSequenceGrant)xP;
            return Factory.CreateOraSelectSequenceGrantMatcher();
        }

        /// <summary>
        /// Container grants carry nothing into the matcher.
        /// </summary>
        public virtual IMatcher PrepareSetContainerGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraSetContainerGrant)xP;
            return Factory.CreateOraSetContainerGrantMatcher();
        }

        /// <summary>
        /// Any is optional, and the usual HasValue check chooses between an atom matcher and null
        /// before wrapping.
        /// </summary>
        public virtual IMatcher PrepareTranslateSqlGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraTranslateSqlGrant)xP;
            return Factory.CreateOraTranslateSqlGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Any.HasValue ? PrepareAtomValueMatcher(P.Any.Value, ctxt) : null));
        }

        /// <summary>
        /// UNDER ANY TYPE grants have no child matchers.
        /// </summary>
        public virtual IMatcher PrepareUnderAnyTypeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUnderAnyTypeGrant)xP;
            return Factory.CreateOraUnderAnyTypeGrantMatcher();
        }

        /// <summary>
        /// Same as the type variant.
        /// </summary>
        public virtual IMatcher PrepareUnderAnyViewGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUnderAnyViewGrant)xP;
            return Factory.CreateOraUnderAnyViewGrantMatcher();
        }

        /// <summary>
        /// Unlimited-tablespace grants go straight to the factory.
        /// </summary>
        public virtual IMatcher PrepareUnlimitedTablespaceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUnlimitedTablespaceGrant)xP;
            return Factory.CreateOraUnlimitedTablespaceGrantMatcher();
        }

        /// <summary>
        /// UPDATE ANY TABLE grants read nothing after the cast.
        /// </summary>
        public virtual IMatcher PrepareUpdateAnyTableGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUpdateAnyTableGrant)xP;
            return Factory.CreateOraUpdateAnyTableGrantMatcher();
        }

        /// <summary>
        /// Like its DROP counterpart, this cube-build-process grant has no optional Dimension part.
        /// </summary>
        public virtual IMatcher PrepareUpdateCubeBuildProcessGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUpdateCubeBuildProcessGrant)xP;
            return Factory.CreateOraUpdateCubeBuildProcessGrantMatcher();
        }

        /// <summary>
        /// Dimension is optional and is prepared and wrapped the same way as on the other cube
        /// grants.
        /// </summary>
        public virtual IMatcher PrepareUpdateCubeGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUpdateCubeGrant)xP;
            return Factory.CreateOraUpdateCubeGrantMatcher(
                PrepareOptionTypeMatcher(false, P.Dimension.HasValue ? PrepareAtomValueMatcher(P.Dimension.Value, ctxt) : null));
        }

        /// <summary>
        /// The last grant in this run follows the plain pattern: type check by cast, then an
        /// argument-less create.
        /// </summary>
        public virtual IMatcher PrepareUseAnyJobResourceGrantMatcher(ICompound xP, IPrepareContext ctxt)
        {
            var P = (OraUseAnyJobResourceGrant)xP;
            return Factory.CreateOraUseAnyJobResourceGrantMatcher();
        }
    }
}
