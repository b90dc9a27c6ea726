/*
 * Builds a matcher tree for Snowflake-specific AST nodes by mirroring each node's shape: routine
 * definitions, column and table policy clauses, session changes, tags, stages and temporary types.
 * Each Prepare method casts the incoming ICompound to its concrete node, prepares a matcher for
 * each child, and passes those to the matching Factory creation call in the same positional order.
 * Required children go through PrepareTypeMatcher and lists go through
 * PrepareCompoundSequenceTypeMatcher. Optional children go through PrepareOptionTypeMatcher, with
 * null for an absent value, and a two-way alternative goes through PrepareChoiceTypeMatcher. The
 * same IPrepareContext is handed to every nested call, so all matchers built for one tree share
 * it.
 */
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
    /// <summary>
    /// Assembles the function-definition matcher from nine child matchers, in the order the factory
    /// takes them; swapping two arguments would bind a child to the wrong slot. FunctionStart and
    /// the routine name are required, Specs is a sequence, and the other six are optional. Example:
    /// with no comment clause, CommentClause.HasValue is false, so PrepareTypeMatcher is never
    /// called for it and null goes to PrepareOptionTypeMatcher.
    /// </summary>
    public virtual IMatcher PrepareCreateFunctionMatcher(ICompound xP, IPrepareContext ctxt) {
      // The cast throws InvalidCastException if xP is any other node type, so a caller must route
      // only this node kind here; the same holds for every method below.
      SfCreateFunction n = (SfCreateFunction)xP;
      return Factory.CreateSfCreateFunctionMatcher(
        PrepareTypeMatcher(n.FunctionStart, ctxt),
        PrepareTypeMatcher(n.SchemaQualifiedRoutineName, ctxt),
        PrepareOptionTypeMatcher(true, n.ParameterList.HasValue ? PrepareTypeMatcher(n.ParameterList.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.ReturnsClause.HasValue ? PrepareTypeMatcher(n.ReturnsClause.Value, ctxt) : null),
        PrepareCompoundSequenceTypeMatcher(n.Specs, ctxt),
        PrepareOptionTypeMatcher(true, n.CommentClause.HasValue ? PrepareTypeMatcher(n.CommentClause.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.CallerOrOwner.HasValue ? PrepareTypeMatcher(n.CallerOrOwner.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.DispathClause.HasValue ? PrepareTypeMatcher(n.DispathClause.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.Body.HasValue ? PrepareTypeMatcher(n.Body.Value, ctxt) : null));
    }



    /// <summary>
    /// Unlike the function matcher, ReturnsClause and RoutineBody are required here and prepared
    /// directly, and characteristics come from RoutineCharacteristics rather than Specs. Only the
    /// parameter list, comment and caller-or-owner are optional, giving eight arguments.
    /// </summary>
    public virtual IMatcher PrepareCreateProcedureMatcher(ICompound xP, IPrepareContext ctxt) {
      SfCreateProcedure n = (SfCreateProcedure)xP;
      return Factory.CreateSfCreateProcedureMatcher(
        PrepareTypeMatcher(n.ProcedureStart, ctxt),
        PrepareTypeMatcher(n.SchemaQualifiedRoutineName, ctxt),
        PrepareOptionTypeMatcher(true, n.ParameterList.HasValue ? PrepareTypeMatcher(n.ParameterList.Value, ctxt) : null),
        PrepareTypeMatcher(n.ReturnsClause, ctxt),
        PrepareCompoundSequenceTypeMatcher(n.RoutineCharacteristics, ctxt),
        PrepareOptionTypeMatcher(true, n.CommentClause.HasValue ? PrepareTypeMatcher(n.CommentClause.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.CallerOrOwner.HasValue ? PrepareTypeMatcher(n.CallerOrOwner.Value, ctxt) : null),
        PrepareTypeMatcher(n.RoutineBody, ctxt));
    }



    /// <summary>
    /// The factory call takes no arguments, so nothing is read from the node; the resulting matcher
    /// depends only on which Prepare method was reached.
    /// </summary>
    public virtual IMatcher PrepareDataMetricOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfDataMetricOption n = (SfDataMetricOption)xP;
      return Factory.CreateSfDataMetricOptionMatcher();
    }



    /// <summary>
    /// CallerOrOwner is required here, whereas the function and procedure matchers carry a
    /// CallerOrOwner child as optional.
    /// </summary>
    public virtual IMatcher PrepareExecuteAsClauseMatcher(ICompound xP, IPrepareContext ctxt) {
      SfExecuteAsClause n = (SfExecuteAsClause)xP;
      return Factory.CreateSfExecuteAsClauseMatcher(
        PrepareTypeMatcher(n.CallerOrOwner, ctxt));
    }



    public virtual IMatcher PrepareExternalOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfExternalOption n = (SfExternalOption)xP;
      return Factory.CreateSfExternalOptionMatcher();
    }



    public virtual IMatcher PrepareInlineOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfInlineOption n = (SfInlineOption)xP;
      return Factory.CreateSfInlineOptionMatcher();
    }



    public virtual IMatcher PrepareMemoizableMatcher(ICompound xP, IPrepareContext ctxt) {
      SfMemoizable n = (SfMemoizable)xP;
      return Factory.CreateSfMemoizableMatcher();
    }



    public virtual IMatcher PrepareMemoizableOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfMemoizableOption n = (SfMemoizableOption)xP;
      return Factory.CreateSfMemoizableOptionMatcher();
    }



    public virtual IMatcher PrepareNotNullMatcher(ICompound xP, IPrepareContext ctxt) {
      SfNotNull n = (SfNotNull)xP;
      return Factory.CreateSfNotNullMatcher();
    }



    public virtual IMatcher PrepareNullInputMatcher(ICompound xP, IPrepareContext ctxt) {
      SfNullInput n = (SfNullInput)xP;
      return Factory.CreateSfNullInputMatcher();
    }



    public virtual IMatcher PrepareRestrictedCallerMatcher(ICompound xP, IPrepareContext ctxt) {
      SfRestrictedCaller n = (SfRestrictedCaller)xP;
      return Factory.CreateSfRestrictedCallerMatcher();
    }



    /// <summary>
    /// The single NullInput child is required and prepared recursively with the same context, so
    /// its matcher comes from whatever PrepareTypeMatcher picks for that node.
    /// </summary>
    public virtual IMatcher PrepareReturnsNullOnNullInputMatcher(ICompound xP, IPrepareContext ctxt) {
      SfReturnsNullOnNullInput n = (SfReturnsNullOnNullInput)xP;
      return Factory.CreateSfReturnsNullOnNullInputMatcher(
        PrepareTypeMatcher(n.NullInput, ctxt));
    }



    /// <summary>
    /// Encodes a two-way choice: the kind, cast to int, tells the factory which alternative was
    /// present, and only that alternative is prepared. Example: Kind equal to ChoiceKind.Value1
    /// prepares Value1; any other kind prepares Value2, so the branch not taken is never read.
    /// </summary>
    public virtual IMatcher PrepareRoutineBodyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfRoutineBody n = (SfRoutineBody)xP;
      return Factory.CreateSfRoutineBodyMatcher(
        PrepareChoiceTypeMatcher((int)n.RoutineBody.Kind, 
          n.RoutineBody.Kind == ChoiceKind.Value1
          ? PrepareTypeMatcher(n.RoutineBody.Value1, ctxt)
          : PrepareTypeMatcher(n.RoutineBody.Value2, ctxt)));
    }



    /// <summary>
    /// The scope is an optional compound, so an absent scope passes null to
    /// PrepareOptionTypeMatcher with the true flag.
    /// </summary>
    public virtual IMatcher PrepareScopedTemporaryMatcher(ICompound xP, IPrepareContext ctxt) {
      SfScopedTemporary n = (SfScopedTemporary)xP;
      return Factory.CreateSfScopedTemporaryMatcher(
        PrepareOptionTypeMatcher(true, n.Scope.HasValue ? PrepareTypeMatcher(n.Scope.Value, ctxt) : null));
    }



    /// <summary>
    /// Procedure and Scoped are optional atoms, prepared with PrepareAtomValueMatcher and the false
    /// flag, and each may be absent on its own. Example: Scoped present with Procedure absent
    /// passes null in the first slot and an atom matcher in the second.
    /// </summary>
    public virtual IMatcher PrepareProcedureScopedTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      SfProcedureScopedType n = (SfProcedureScopedType)xP;
      return Factory.CreateSfProcedureScopedTypeMatcher(
        PrepareOptionTypeMatcher(false, n.Procedure.HasValue ? PrepareAtomValueMatcher(n.Procedure.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, n.Scoped.HasValue ? PrepareAtomValueMatcher(n.Scoped.Value, ctxt) : null));
    }



    /// <summary>
    /// Same shape as the procedure-scoped matcher but with only the Scoped atom.
    /// </summary>
    public virtual IMatcher PrepareSessionScopedTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      SfSessionScopedType n = (SfSessionScopedType)xP;
      return Factory.CreateSfSessionScopedTypeMatcher(
        PrepareOptionTypeMatcher(false, n.Scoped.HasValue ? PrepareAtomValueMatcher(n.Scoped.Value, ctxt) : null));
    }



    public virtual IMatcher PrepareStrictOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfStrictOption n = (SfStrictOption)xP;
      return Factory.CreateSfStrictOptionMatcher();
    }



    /// <summary>
    /// IfNotExist is optional, Name is required and Options is a sequence, passed in that order.
    /// </summary>
    public virtual IMatcher PrepareCreateStorageIntegrationMatcher(ICompound xP, IPrepareContext ctxt) {
      SfCreateStorageIntegration n = (SfCreateStorageIntegration)xP;
      return Factory.CreateSfCreateStorageIntegrationMatcher(
        PrepareOptionTypeMatcher(true, n.IfNotExist.HasValue ? PrepareTypeMatcher(n.IfNotExist.Value, ctxt) : null),
        PrepareTypeMatcher(n.Name, ctxt),
        PrepareCompoundSequenceTypeMatcher(n.Options, ctxt));
    }



    /// <summary>
    /// OrReplace and IfNotExists are independent optional compounds ahead of the required name and
    /// body; the body is a nested node prepared recursively.
    /// </summary>
    public virtual IMatcher PrepareCreateMaskingPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfCreateMaskingPolicy n = (SfCreateMaskingPolicy)xP;
      return Factory.CreateSfCreateMaskingPolicyMatcher(
        PrepareOptionTypeMatcher(true, n.OrReplace.HasValue ? PrepareTypeMatcher(n.OrReplace.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.IfNotExists.HasValue ? PrepareTypeMatcher(n.IfNotExists.Value, ctxt) : null),
        PrepareTypeMatcher(n.Name, ctxt),
        PrepareTypeMatcher(n.MaskingPolicyBody, ctxt));
    }



    /// <summary>
    /// The argument list is a sequence, followed by the required type to mask and the expression,
    /// with the comment optional and last.
    /// </summary>
    public virtual IMatcher PrepareMaskingPolicyBodyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfMaskingPolicyBody n = (SfMaskingPolicyBody)xP;
      return Factory.CreateSfMaskingPolicyBodyMatcher(
        PrepareCompoundSequenceTypeMatcher(n.NameDataType, ctxt),
        PrepareTypeMatcher(n.ArgTypeToMask, ctxt),
        PrepareTypeMatcher(n.ExprOnArgName, ctxt),
        PrepareOptionTypeMatcher(true, n.Comment.HasValue ? PrepareTypeMatcher(n.Comment.Value, ctxt) : null));
    }



    /// <summary>
    /// Name is prepared before type, matching the factory's argument order.
    /// </summary>
    public virtual IMatcher PrepareNameDataTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      SfNameDataType n = (SfNameDataType)xP;
      return Factory.CreateSfNameDataTypeMatcher(
        PrepareTypeMatcher(n.ArgName, ctxt),
        PrepareTypeMatcher(n.ArgType, ctxt));
    }



    /// <summary>
    /// With is an optional atom using the false flag, while UsingClause is an optional compound
    /// using the true flag, so the two optional slots use different preparation methods; PolicyName
    /// between them is required.
    /// </summary>
    public virtual IMatcher PrepareColumnWithMaskingPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfColumnWithMaskingPolicy n = (SfColumnWithMaskingPolicy)xP;
      return Factory.CreateSfColumnWithMaskingPolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt),
        PrepareOptionTypeMatcher(true, n.UsingClause.HasValue ? PrepareTypeMatcher(n.UsingClause.Value, ctxt) : null));
    }



    /// <summary>
    /// Same shape as the masking-policy column matcher without the UsingClause slot.
    /// </summary>
    public virtual IMatcher PrepareColumnWithProjectionPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfColumnWithProjectionPolicy n = (SfColumnWithProjectionPolicy)xP;
      return Factory.CreateSfColumnWithProjectionPolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt));
    }



    /// <summary>
    /// Identical in shape to the masking-policy column matcher; the With, PolicyName, UsingClause
    /// order must stay as is because the factory takes them by position.
    /// </summary>
    public virtual IMatcher PrepareColumnWithTokenizationPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfColumnWithTokenizationPolicy n = (SfColumnWithTokenizationPolicy)xP;
      return Factory.CreateSfColumnWithTokenizationPolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt),
        PrepareOptionTypeMatcher(true, n.UsingClause.HasValue ? PrepareTypeMatcher(n.UsingClause.Value, ctxt) : null));
    }



    /// <summary>
    /// Purpose is prepared first and ContactName second in the factory call.
    /// </summary>
    public virtual IMatcher PrepareContactPurposePairMatcher(ICompound xP, IPrepareContext ctxt) {
      SfContactPurposePair n = (SfContactPurposePair)xP;
      return Factory.CreateSfContactPurposePairMatcher(
        PrepareTypeMatcher(n.Purpose, ctxt),
        PrepareTypeMatcher(n.ContactName, ctxt));
    }



    /// <summary>
    /// Only the required column name is prepared.
    /// </summary>
    public virtual IMatcher PreparePrivacyPolicyEntityKeyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfPrivacyPolicyEntityKey n = (SfPrivacyPolicyEntityKey)xP;
      return Factory.CreateSfPrivacyPolicyEntityKeyMatcher(
        PrepareTypeMatcher(n.ColumnName, ctxt));
    }



    /// <summary>
    /// An optional With atom followed by a required policy name; the join-policy and
    /// projection-policy matchers have the same two-slot shape.
    /// </summary>
    public virtual IMatcher PrepareWithAggregationPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfWithAggregationPolicy n = (SfWithAggregationPolicy)xP;
      return Factory.CreateSfWithAggregationPolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt));
    }



    /// <summary>
    /// The purpose pairs are a sequence, each element prepared as its own node.
    /// </summary>
    public virtual IMatcher PrepareWithContactClauseMatcher(ICompound xP, IPrepareContext ctxt) {
      SfWithContactClause n = (SfWithContactClause)xP;
      return Factory.CreateSfWithContactClauseMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareCompoundSequenceTypeMatcher(n.PurposePairs, ctxt));
    }



    public virtual IMatcher PrepareWithJoinPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfWithJoinPolicy n = (SfWithJoinPolicy)xP;
      return Factory.CreateSfWithJoinPolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt));
    }



    /// <summary>
    /// Property is required and takes the slot a policy name takes in the sibling With matchers.
    /// </summary>
    public virtual IMatcher PrepareWithPrivacyDomainMatcher(ICompound xP, IPrepareContext ctxt) {
      SfWithPrivacyDomain n = (SfWithPrivacyDomain)xP;
      return Factory.CreateSfWithPrivacyDomainMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.Property, ctxt));
    }



    /// <summary>
    /// After the optional With atom and required policy name, EntityKey is an optional compound, so
    /// the third slot uses the true flag.
    /// </summary>
    public virtual IMatcher PrepareWithPrivacyPolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfWithPrivacyPolicy n = (SfWithPrivacyPolicy)xP;
      return Factory.CreateSfWithPrivacyPolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt),
        PrepareOptionTypeMatcher(true, n.EntityKey.HasValue ? PrepareTypeMatcher(n.EntityKey.Value, ctxt) : null));
    }



    /// <summary>
    /// ColumnNames goes through PrepareTypeMatcher as one node, not through
    /// PrepareCompoundSequenceTypeMatcher like the other lists in this class.
    /// </summary>
    public virtual IMatcher PrepareWithStorageLifecyclePolicyMatcher(ICompound xP, IPrepareContext ctxt) {
      SfWithStorageLifecyclePolicy n = (SfWithStorageLifecyclePolicy)xP;
      return Factory.CreateSfWithStorageLifecyclePolicyMatcher(
        PrepareOptionTypeMatcher(false, n.With.HasValue ? PrepareAtomValueMatcher(n.With.Value, ctxt) : null),
        PrepareTypeMatcher(n.PolicyName, ctxt),
        PrepareTypeMatcher(n.ColumnNames, ctxt));
    }



    /// <summary>
    /// The set statement is a single required nested node.
    /// </summary>
    public virtual IMatcher PrepareAlterSessionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfAlterSession n = (SfAlterSession)xP;
      return Factory.CreateSfAlterSessionMatcher(
        PrepareTypeMatcher(n.SetStatement, ctxt));
    }



    /// <summary>
    /// The parameters form a sequence, each element prepared as its own node.
    /// </summary>
    public virtual IMatcher PrepareAlterSessionSetMatcher(ICompound xP, IPrepareContext ctxt) {
      SfAlterSessionSet n = (SfAlterSessionSet)xP;
      return Factory.CreateSfAlterSessionSetMatcher(
        PrepareCompoundSequenceTypeMatcher(n.SetParameters, ctxt));
    }



    /// <summary>
    /// Both the parameter name and its expression are required.
    /// </summary>
    public virtual IMatcher PrepareAlterSessionSetParameterMatcher(ICompound xP, IPrepareContext ctxt) {
      SfAlterSessionSetParameter n = (SfAlterSessionSetParameter)xP;
      return Factory.CreateSfAlterSessionSetParameterMatcher(
        PrepareTypeMatcher(n.ParameterName, ctxt),
        PrepareTypeMatcher(n.Expression, ctxt));
    }



    /// <summary>
    /// Carries only a sequence of parameter names and no expressions, unlike the set form.
    /// </summary>
    public virtual IMatcher PrepareAlterSessionUnsetMatcher(ICompound xP, IPrepareContext ctxt) {
      SfAlterSessionUnset n = (SfAlterSessionUnset)xP;
      return Factory.CreateSfAlterSessionUnsetMatcher(
        PrepareCompoundSequenceTypeMatcher(n.ParameterNames, ctxt));
    }



    /// <summary>
    /// Two optional compounds, a required name, then an optional comment clause, in that order.
    /// </summary>
    public virtual IMatcher PrepareCreateTagMatcher(ICompound xP, IPrepareContext ctxt) {
      SfCreateTag n = (SfCreateTag)xP;
      return Factory.CreateSfCreateTagMatcher(
        PrepareOptionTypeMatcher(true, n.OrReplace.HasValue ? PrepareTypeMatcher(n.OrReplace.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.IfNotExists.HasValue ? PrepareTypeMatcher(n.IfNotExists.Value, ctxt) : null),
        PrepareTypeMatcher(n.Name, ctxt),
        PrepareOptionTypeMatcher(true, n.CommentClause.HasValue ? PrepareTypeMatcher(n.CommentClause.Value, ctxt) : null));
    }



    public virtual IMatcher PrepareDefaultNotNullMatcher(ICompound xP, IPrepareContext ctxt) {
      SfDefaultNotNull n = (SfDefaultNotNull)xP;
      return Factory.CreateSfDefaultNotNullMatcher();
    }



    /// <summary>
    /// Mixes optional kinds: Temporary is an atom with the false flag, placed between the OrReplace
    /// and IfNotExist compounds that use true; the five arguments must stay in this order.
    /// </summary>
    public virtual IMatcher PrepareCreateStageMatcher(ICompound xP, IPrepareContext ctxt) {
      SfCreateStage n = (SfCreateStage)xP;
      return Factory.CreateSfCreateStageMatcher(
        PrepareOptionTypeMatcher(true, n.OrReplace.HasValue ? PrepareTypeMatcher(n.OrReplace.Value, ctxt) : null),
        PrepareOptionTypeMatcher(false, n.Temporary.HasValue ? PrepareAtomValueMatcher(n.Temporary.Value, ctxt) : null),
        PrepareOptionTypeMatcher(true, n.IfNotExist.HasValue ? PrepareTypeMatcher(n.IfNotExist.Value, ctxt) : null),
        PrepareTypeMatcher(n.Name, ctxt),
        PrepareCompoundSequenceTypeMatcher(n.Options, ctxt));
    }



    /// <summary>
    /// Only the node's Value child is prepared.
    /// </summary>
    public virtual IMatcher PrepareNameExprStageOptionMatcher(ICompound xP, IPrepareContext ctxt) {
      SfNameExprStageOption n = (SfNameExprStageOption)xP;
      return Factory.CreateSfNameExprStageOptionMatcher(
        PrepareTypeMatcher(n.Value, ctxt));
    }



    public virtual IMatcher PrepareForceMatcher(ICompound xP, IPrepareContext ctxt) {
      SfForce n = (SfForce)xP;
      return Factory.CreateSfForceMatcher();
    }



    public virtual IMatcher PrepareOrAlterMatcher(ICompound xP, IPrepareContext ctxt) {
      SfOrAlter n = (SfOrAlter)xP;
      return Factory.CreateSfOrAlterMatcher();
    }



    public virtual IMatcher PrepareSecureMatcher(ICompound xP, IPrepareContext ctxt) {
      SfSecure n = (SfSecure)xP;
      return Factory.CreateSfSecureMatcher();
    }



    /// <summary>
    /// LocalOrGlobal is an optional atom using the false flag; ScopedTemporary is a required
    /// compound prepared recursively with the same context.
    /// </summary>
    public virtual IMatcher PrepareTemporaryTypeMatcher(ICompound xP, IPrepareContext ctxt) {
      SfTemporaryType n = (SfTemporaryType)xP;
      return Factory.CreateSfTemporaryTypeMatcher(
        PrepareOptionTypeMatcher(false, n.LocalOrGlobal.HasValue ? PrepareAtomValueMatcher(n.LocalOrGlobal.Value, ctxt) : null),
        PrepareTypeMatcher(n.ScopedTemporary, ctxt));
    }
  }
}
