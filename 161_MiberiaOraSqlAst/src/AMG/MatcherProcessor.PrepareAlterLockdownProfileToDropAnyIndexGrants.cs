using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
    /// <summary>
    /// Action Model Generator for AST to AMG.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Processes the Matcher for the alterLockdownProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterLockdownProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast checks that the node is an alter-lockdown-profile grant. A node of any
            // other type throws InvalidCastException here, before a matcher is built. Keep the
            // cast even though the local is never read: without it a wrong node would silently get
            // a matcher for this grant. Factory must be assigned before any Prepare method runs,
            // or the next line throws NullReferenceException.
            var alterLockdownProfileGrant = (OraAlterLockdownProfileGrant)xP;
            // This grant has no child parts to match, so the matcher takes no arguments and ctxt
            // is ignored. Any node that passes the cast gets an equivalent matcher.
            return Factory.CreateOraAlterLockdownProfileGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterMaterializedViewGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterMaterializedViewGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast rejects any node that is not an alter-materialized-view grant. The local
            // stays unused because the matcher below needs no child values from the node.
            var alterMaterializedViewGrant = (OraAlterMaterializedViewGrant)xP;
            return Factory.CreateOraAlterMaterializedViewGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterMiningModelGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterMiningModelGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // A node of the wrong type fails here with InvalidCastException instead of yielding a
            // matcher for an unrelated grant.
            var alterMiningModelGrant = (OraAlterMiningModelGrant)xP;
            return Factory.CreateOraAlterMiningModelGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterOperatorGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterOperatorGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast only checks the node type. No field of the grant feeds the matcher.
            var alterOperatorGrant = (OraAlterOperatorGrant)xP;
            return Factory.CreateOraAlterOperatorGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterOutlineGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterOutlineGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher has no parameters, so every alter-outline
            // grant matches the same way.
            var alterOutlineGrant = (OraAlterOutlineGrant)xP;
            return Factory.CreateOraAlterOutlineGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. Neither the node's contents nor ctxt affect the
            // result.
            var alterProfileGrant = (OraAlterProfileGrant)xP;
            return Factory.CreateOraAlterProfileGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterResourceCostGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterResourceCostGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast acts as a type assertion for alter-resource-cost grants. The local itself
            // is unused.
            var alterResourceCostGrant = (OraAlterResourceCostGrant)xP;
            return Factory.CreateOraAlterResourceCostGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterRollbackSegmentGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterRollbackSegmentGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast acts as a type assertion. Keep it so a misrouted node fails at once rather
            // than producing a wrong matcher.
            var alterRollbackSegmentGrant = (OraAlterRollbackSegmentGrant)xP;
            return Factory.CreateOraAlterRollbackSegmentGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterSequenceGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterSequenceGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast acts as a type assertion. The parameterless matcher ignores the node's
            // contents.
            var alterSequenceGrant = (OraAlterSequenceGrant)xP;
            return Factory.CreateOraAlterSequenceGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterSessionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterSessionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. ctxt is passed in but never used, because there are
            // no child matchers to prepare.
            var alterSessionGrant = (OraAlterSessionGrant)xP;
            return Factory.CreateOraAlterSessionGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterSqlProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterSqlProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. There is nothing inside this grant to match against.
            var alterSqlProfileGrant = (OraAlterSqlProfileGrant)xP;
            return Factory.CreateOraAlterSqlProfileGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterSqlTranslationProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterSqlTranslationProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // Unlike the other alter grants, this one has a child part: its translation profile.
            // The cast is needed here because TranslationProfile is read from the typed node.
            var alterSqlTranslationProfileGrant = (OraAlterSqlTranslationProfileGrant)xP;
            // TranslationProfile is cast to ICompound and matched through PrepareTypeMatcher with
            // the same ctxt. It is required, not optional, so it is not wrapped in
            // PrepareOptionTypeMatcher. A value that is not an ICompound fails the cast with
            // InvalidCastException.
            return Factory.CreateOraAlterSqlTranslationProfileGrantMatcher(
              PrepareTypeMatcher((ICompound)alterSqlTranslationProfileGrant.TranslationProfile, ctxt));
        }
        /// <summary>
        /// Processes the Matcher for the alterSystemGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterSystemGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var alterSystemGrant = (OraAlterSystemGrant)xP;
            return Factory.CreateOraAlterSystemGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterTablespaceGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterTablespaceGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var alterTablespaceGrant = (OraAlterTablespaceGrant)xP;
            return Factory.CreateOraAlterTablespaceGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the alterUserGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAlterUserGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var alterUserGrant = (OraAlterUserGrant)xP;
            return Factory.CreateOraAlterUserGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the analyzeAnyDictionaryGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAnalyzeAnyDictionaryGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var analyzeAnyDictionaryGrant = (OraAnalyzeAnyDictionaryGrant)xP;
            return Factory.CreateOraAnalyzeAnyDictionaryGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the analyzeAnyGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAnalyzeAnyGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var analyzeAnyGrant = (OraAnalyzeAnyGrant)xP;
            return Factory.CreateOraAnalyzeAnyGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the auditAnyGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAuditAnyGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var auditAnyGrant = (OraAuditAnyGrant)xP;
            return Factory.CreateOraAuditAnyGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the auditSystemGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareAuditSystemGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var auditSystemGrant = (OraAuditSystemGrant)xP;
            return Factory.CreateOraAuditSystemGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the backupAnyTableGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareBackupAnyTableGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var backupAnyTableGrant = (OraBackupAnyTableGrant)xP;
            return Factory.CreateOraBackupAnyTableGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the becomeUserGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareBecomeUserGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var becomeUserGrant = (OraBecomeUserGrant)xP;
            return Factory.CreateOraBecomeUserGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the changeNotificationGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareChangeNotificationGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var changeNotificationGrant = (OraChangeNotificationGrant)xP;
            return Factory.CreateOraChangeNotificationGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the commentAnyTableGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCommentAnyTableGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var commentAnyTableGrant = (OraCommentAnyTableGrant)xP;
            return Factory.CreateOraCommentAnyTableGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the commentMiningModelGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCommentMiningModelGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. No child values are matched.
            var commentMiningModelGrant = (OraCommentMiningModelGrant)xP;
            return Factory.CreateOraCommentMiningModelGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnalyticViewGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnalyticViewGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // This grant carries an optional Any keyword, so the cast is needed to read it. This
            // method is the pattern for every optional-keyword grant below.
            var createAnalyticViewGrant = (OraCreateAnalyticViewGrant)xP;
            // The Any slot is always wrapped in PrepareOptionTypeMatcher, called with false as its
            // first argument. When Any has no value, the inner matcher is null; the wrapper is
            // still built, so the factory always receives one argument. The HasValue test must
            // come before Value is read, so an absent keyword never reaches the Atom cast. A
            // present value must be an Atom, or the cast throws.
            return Factory.CreateOraCreateAnalyticViewGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createAnalyticViewGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createAnalyticViewGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createAnyContextGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyContextGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. This grant has no optional keyword, so the matcher
            // takes no arguments.
            var createAnyContextGrant = (OraCreateAnyContextGrant)xP;
            return Factory.CreateOraCreateAnyContextGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyDirectoryGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyDirectoryGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyDirectoryGrant = (OraCreateAnyDirectoryGrant)xP;
            return Factory.CreateOraCreateAnyDirectoryGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyEditionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyEditionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyEditionGrant = (OraCreateAnyEditionGrant)xP;
            return Factory.CreateOraCreateAnyEditionGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyIndexGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyIndexGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyIndexGrant = (OraCreateAnyIndexGrant)xP;
            return Factory.CreateOraCreateAnyIndexGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyProcedureGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyProcedureGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyProcedureGrant = (OraCreateAnyProcedureGrant)xP;
            return Factory.CreateOraCreateAnyProcedureGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyTableGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyTableGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyTableGrant = (OraCreateAnyTableGrant)xP;
            return Factory.CreateOraCreateAnyTableGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyTriggerGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyTriggerGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyTriggerGrant = (OraCreateAnyTriggerGrant)xP;
            return Factory.CreateOraCreateAnyTriggerGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAnyViewGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAnyViewGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createAnyViewGrant = (OraCreateAnyViewGrant)xP;
            return Factory.CreateOraCreateAnyViewGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createAttributeDimensionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateAttributeDimensionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createAttributeDimensionGrant = (OraCreateAttributeDimensionGrant)xP;
            // This uses the same optional pattern as the analytic-view grant. An absent Any gives
            // a wrapper around null, and a present Any must be an Atom.
            return Factory.CreateOraCreateAttributeDimensionGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createAttributeDimensionGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createAttributeDimensionGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createClusterGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateClusterGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createClusterGrant = (OraCreateClusterGrant)xP;
            // An absent Any still produces a wrapper, so the factory's single argument is never
            // omitted.
            return Factory.CreateOraCreateClusterGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createClusterGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createClusterGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createCubeBuildProcessGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateCubeBuildProcessGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createCubeBuildProcessGrant = (OraCreateCubeBuildProcessGrant)xP;
            // The Any slot follows the shared optional pattern, with false as the first argument
            // and a null inner matcher when the keyword is missing.
            return Factory.CreateOraCreateCubeBuildProcessGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createCubeBuildProcessGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createCubeBuildProcessGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createCubeGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateCubeGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // This grant has two independent optional keywords, Any and Dimension, so the cast is
            // needed to read both.
            var createCubeGrant = (OraCreateCubeGrant)xP;
            // The arguments go in a fixed order: the Any wrapper first, then the Dimension
            // wrapper. This must match the factory method's parameter order, because swapping them
            // would match each keyword against the other slot. Each slot is wrapped separately.
            // For example, a node with only Dimension set gives a wrapper around null for Any and
            // a wrapper around an atom matcher for Dimension.
            return Factory.CreateOraCreateCubeGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createCubeGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createCubeGrant.Any.Value, ctxt) : null),
              PrepareOptionTypeMatcher(false,
                createCubeGrant.Dimension.HasValue ?
                  PrepareAtomValueMatcher((Atom)createCubeGrant.Dimension.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createDatabaseLinkGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateDatabaseLinkGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Public keyword, which this grant has instead
            // of Any.
            var createDatabaseLinkGrant = (OraCreateDatabaseLinkGrant)xP;
            // The Public slot uses the same optional wrapper. When the keyword is absent, the
            // inner matcher is null and no Atom cast happens.
            return Factory.CreateOraCreateDatabaseLinkGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createDatabaseLinkGrant.Public.HasValue ?
                  PrepareAtomValueMatcher((Atom)createDatabaseLinkGrant.Public.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createDimensionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateDimensionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createDimensionGrant = (OraCreateDimensionGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateDimensionGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createDimensionGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createDimensionGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createExternalJobGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateExternalJobGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createExternalJobGrant = (OraCreateExternalJobGrant)xP;
            return Factory.CreateOraCreateExternalJobGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createHierarchyGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateHierarchyGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createHierarchyGrant = (OraCreateHierarchyGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateHierarchyGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createHierarchyGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createHierarchyGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createIndexTypeGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateIndexTypeGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createIndexTypeGrant = (OraCreateIndexTypeGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateIndexTypeGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createIndexTypeGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createIndexTypeGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createJobGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateJobGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createJobGrant = (OraCreateJobGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateJobGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createJobGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createJobGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createLibraryGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateLibraryGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createLibraryGrant = (OraCreateLibraryGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateLibraryGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createLibraryGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createLibraryGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createLockdownProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateLockdownProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. Unlike the other create grants around it, this one
            // has no optional keyword, so the matcher takes no arguments.
            var createLockdownProfileGrant = (OraCreateLockdownProfileGrant)xP;
            return Factory.CreateOraCreateLockdownProfileGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createMaterializedViewGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateMaterializedViewGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createMaterializedViewGrant = (OraCreateMaterializedViewGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateMaterializedViewGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createMaterializedViewGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createMaterializedViewGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createMeasureFolderGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateMeasureFolderGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createMeasureFolderGrant = (OraCreateMeasureFolderGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateMeasureFolderGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createMeasureFolderGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createMeasureFolderGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createMiningModelGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateMiningModelGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createMiningModelGrant = (OraCreateMiningModelGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateMiningModelGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createMiningModelGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createMiningModelGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createOperatorGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateOperatorGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createOperatorGrant = (OraCreateOperatorGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateOperatorGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createOperatorGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createOperatorGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createOutlineGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateOutlineGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createOutlineGrant = (OraCreateOutlineGrant)xP;
            return Factory.CreateOraCreateOutlineGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createPluggableDatabaseGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreatePluggableDatabaseGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createPluggableDatabaseGrant = (OraCreatePluggableDatabaseGrant)xP;
            return Factory.CreateOraCreatePluggableDatabaseGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createPublicSynonymGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreatePublicSynonymGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createPublicSynonymGrant = (OraCreatePublicSynonymGrant)xP;
            return Factory.CreateOraCreatePublicSynonymGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createRollbackSegmentGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateRollbackSegmentGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createRollbackSegmentGrant = (OraCreateRollbackSegmentGrant)xP;
            return Factory.CreateOraCreateRollbackSegmentGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createSequenceGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateSequenceGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createSequenceGrant = (OraCreateSequenceGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateSequenceGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createSequenceGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createSequenceGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createSessionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateSessionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createSessionGrant = (OraCreateSessionGrant)xP;
            return Factory.CreateOraCreateSessionGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createSqlProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateSqlProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createSqlProfileGrant = (OraCreateSqlProfileGrant)xP;
            return Factory.CreateOraCreateSqlProfileGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createSqlTranslationProfileGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateSqlTranslationProfileGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // This grant combines an optional Any keyword with a required translation profile, so
            // the cast is needed to read both.
            var createSqlTranslationProfileGrant = (OraCreateSqlTranslationProfileGrant)xP;
            // The argument order is fixed: the optional Any wrapper first, then the translation
            // profile matcher. It must match the factory's parameter order. The profile is not
            // wrapped and must be an ICompound, while Any may be absent and then yields a wrapper
            // around null.
            return Factory.CreateOraCreateSqlTranslationProfileGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createSqlTranslationProfileGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createSqlTranslationProfileGrant.Any.Value, ctxt) : null),
              PrepareTypeMatcher((ICompound)createSqlTranslationProfileGrant.TranslationProfile, ctxt));
        }
        /// <summary>
        /// Processes the Matcher for the createSynonymGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateSynonymGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createSynonymGrant = (OraCreateSynonymGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateSynonymGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createSynonymGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createSynonymGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the createTablespaceGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateTablespaceGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var createTablespaceGrant = (OraCreateTablespaceGrant)xP;
            return Factory.CreateOraCreateTablespaceGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the createTypeGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareCreateTypeGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Any keyword.
            var createTypeGrant = (OraCreateTypeGrant)xP;
            // The Any slot follows the shared optional pattern.
            return Factory.CreateOraCreateTypeGrantMatcher(
              PrepareOptionTypeMatcher(false,
                createTypeGrant.Any.HasValue ?
                  PrepareAtomValueMatcher((Atom)createTypeGrant.Any.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the debugAnyProcedureGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDebugAnyProcedureGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var debugAnyProcedureGrant = (OraDebugAnyProcedureGrant)xP;
            return Factory.CreateOraDebugAnyProcedureGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the debugConnectSessionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDebugConnectSessionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var debugConnectSessionGrant = (OraDebugConnectSessionGrant)xP;
            return Factory.CreateOraDebugConnectSessionGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the deleteAnyTableGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDeleteAnyTableGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var deleteAnyTableGrant = (OraDeleteAnyTableGrant)xP;
            return Factory.CreateOraDeleteAnyTableGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the deleteCubeGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDeleteCubeGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast is needed to read the optional Dimension keyword. This grant has no Any
            // slot.
            var deleteCubeGrant = (OraDeleteCubeGrant)xP;
            // Only Dimension is matched. It uses the same optional wrapper, with a null inner
            // matcher when absent and an Atom cast when present.
            return Factory.CreateOraDeleteCubeGrantMatcher(
              PrepareOptionTypeMatcher(false,
                deleteCubeGrant.Dimension.HasValue ?
                  PrepareAtomValueMatcher((Atom)deleteCubeGrant.Dimension.Value, ctxt) : null));
        }
        /// <summary>
        /// Processes the Matcher for the deleteMeasureFolderGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDeleteMeasureFolderGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var deleteMeasureFolderGrant = (OraDeleteMeasureFolderGrant)xP;
            return Factory.CreateOraDeleteMeasureFolderGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the dropAnalyticViewGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDropAnalyticViewGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The drop grants carry no optional keywords, so their
            // matchers take no arguments.
            var dropAnalyticViewGrant = (OraDropAnalyticViewGrant)xP;
            return Factory.CreateOraDropAnalyticViewGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the dropAnyContextGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDropAnyContextGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var dropAnyContextGrant = (OraDropAnyContextGrant)xP;
            return Factory.CreateOraDropAnyContextGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the dropAnyDirectoryGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDropAnyDirectoryGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var dropAnyDirectoryGrant = (OraDropAnyDirectoryGrant)xP;
            return Factory.CreateOraDropAnyDirectoryGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the dropAnyEditionGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDropAnyEditionGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var dropAnyEditionGrant = (OraDropAnyEditionGrant)xP;
            return Factory.CreateOraDropAnyEditionGrantMatcher();
        }
        /// <summary>
        /// Processes the Matcher for the dropAnyIndexGrant
        /// </summary>
        /// <param name="xP">Node</param>
        /// <param name="ctxt">Prepare context</param>
        /// <returns></returns>
        public virtual IMatcher PrepareDropAnyIndexGrantMatcher(ICompound xP,
            IPrepareContext ctxt)
        {
            // The cast guards the node type. The matcher takes no arguments.
            var dropAnyIndexGrant = (OraDropAnyIndexGrant)xP;
            return Factory.CreateOraDropAnyIndexGrantMatcher();
        }
    }
}
