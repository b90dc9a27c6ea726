/*
 * Decides whether an AST node is a DtsxControlFlowExecutable whose properties each satisfy the
 * prop matcher held for them. Match first checks the node's type, then walks the properties in a
 * fixed order. Some properties go through Match(0, value), ExecutableType and RefId go through
 * MatchCompound, and the rest are nullable properties checked against a Specified flag and an
 * inner Matcher. Each successful sub-result is folded into one accumulator. The first failing step
 * ends the walk and returns that step's own result. The prop matchers are read as shared state and
 * are not changed here.
 */
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class DtsxControlFlowExecutableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns either the first failing sub-result or the accumulator after every step has
            /// succeeded. The order of steps decides which failure a caller sees when several
            /// properties would fail, and the order in which results are combined, so reordering
            /// the blocks changes both.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A null compound also fails here, because the is test is false for null; later
                // steps can therefore dereference obj without a null check on the node itself.
                if (!(compound is Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable))
                    return MatchResult.Fail;
                // The cast cannot throw, since the type test above has already rejected any other
                // kind of node.
                var obj = (Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable)compound;
                // The accumulator starts as a success so that a node whose every step succeeds
                // returns a successful result built from all the combined sub-results.
                var res = new MatchResult(true);
                // One variable is reused for every step; it always holds the result of the step
                // just run, which is what the early returns pass back.
                IMatchResult subres;
                // Nine properties, from ForEachEnumerator through ObjectData, are matched through
                // the same Match(0, value) call shape, each with the same leading 0.
                subres = ForEachEnumeratorPropMatcher.Match(0, obj.ForEachEnumerator);
                // On failure the sub-result itself is returned rather than MatchResult.Fail, so
                // the caller receives whatever the failing matcher produced, and everything
                // combined into res so far is discarded.
                if (!subres.Success)
                    return subres;
                // The accumulator is replaced by Combine's return value after each success; the
                // same reassignment follows every step below.
                res = res.Combine(subres);
                subres = VariablesPropMatcher.Match(0, obj.Variables);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                subres = LoggingOptionsPropMatcher.Match(0, obj.LoggingOptions);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                subres = PropertyExpressionsPropMatcher.Match(0, obj.PropertyExpressions);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // Executables and PrecedenceConstraints are matched in this same uniform way as
                // the other properties in this block; nothing here treats them differently.
                subres = ExecutablesPropMatcher.Match(0, obj.Executables);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                subres = PrecedenceConstraintsPropMatcher.Match(0, obj.PrecedenceConstraints);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                subres = ForEachVariableMappingsPropMatcher.Match(0, obj.ForEachVariableMappings);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                subres = EventHandlersPropMatcher.Match(0, obj.EventHandlers);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                subres = ObjectDataPropMatcher.Match(0, obj.ObjectData);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // ExecutableType and RefId are matched with MatchCompound and no Specified check,
                // so their matchers are consulted whatever value the properties hold.
                subres = ExecutableTypePropMatcher.MatchCompound(obj.ExecutableType);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // RefId is the last property matched unconditionally; every property after it
                // follows the optional pattern.
                subres = RefIdPropMatcher.MatchCompound(obj.RefId);
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // Each nullable property follows a four-case rule. Value present and matcher
                // specified runs the inner matcher on the unwrapped value. Value absent and
                // matcher not specified succeeds. Either mismatch fails: a ThreadHint with a value
                // but no specified matcher fails, and so does a null ThreadHint when a matcher is
                // specified.
                if (obj.ThreadHint.HasValue && ThreadHintPropMatcher.Specified)
                    subres = ThreadHintPropMatcher.Matcher.MatchCompound(obj.ThreadHint.Value);
                else if (!obj.ThreadHint.HasValue && !ThreadHintPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                // The failure produced by a presence mismatch is the shared MatchResult.Fail, not
                // a result from the inner matcher, which is never called in that case.
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // DisableEventHandlers follows the same presence rule: absence on the node is only
                // accepted when its matcher is also unspecified.
                if (obj.DisableEventHandlers.HasValue && DisableEventHandlersPropMatcher.Specified)
                    subres = DisableEventHandlersPropMatcher.Matcher.MatchCompound(obj.DisableEventHandlers.Value);
                else if (!obj.DisableEventHandlers.HasValue && !DisableEventHandlersPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // ForceExecValue and ExecValue are checked independently; one having a value says
                // nothing about whether the other must.
                if (obj.ForceExecValue.HasValue && ForceExecValuePropMatcher.Specified)
                    subres = ForceExecValuePropMatcher.Matcher.MatchCompound(obj.ForceExecValue.Value);
                else if (!obj.ForceExecValue.HasValue && !ForceExecValuePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.ExecValue.HasValue && ExecValuePropMatcher.Specified)
                    subres = ExecValuePropMatcher.Matcher.MatchCompound(obj.ExecValue.Value);
                else if (!obj.ExecValue.HasValue && !ExecValuePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // ForceExecutionResult is matched through .Value only in the first branch, where
                // HasValue has been confirmed.
                if (obj.ForceExecutionResult.HasValue && ForceExecutionResultPropMatcher.Specified)
                    subres = ForceExecutionResultPropMatcher.Matcher.MatchCompound(obj.ForceExecutionResult.Value);
                else if (!obj.ForceExecutionResult.HasValue && !ForceExecutionResultPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // Disabled is matched only after the earlier properties have all succeeded, so a
                // node that fails on an earlier property never reaches this check.
                if (obj.Disabled.HasValue && DisabledPropMatcher.Specified)
                    subres = DisabledPropMatcher.Matcher.MatchCompound(obj.Disabled.Value);
                else if (!obj.Disabled.HasValue && !DisabledPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // FailPackageOnFailure and FailParentOnFailure use separate matchers and Specified
                // flags, so each can be constrained or left unconstrained on its own.
                if (obj.FailPackageOnFailure.HasValue && FailPackageOnFailurePropMatcher.Specified)
                    subres = FailPackageOnFailurePropMatcher.Matcher.MatchCompound(obj.FailPackageOnFailure.Value);
                else if (!obj.FailPackageOnFailure.HasValue && !FailPackageOnFailurePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.FailParentOnFailure.HasValue && FailParentOnFailurePropMatcher.Specified)
                    subres = FailParentOnFailurePropMatcher.Matcher.MatchCompound(obj.FailParentOnFailure.Value);
                else if (!obj.FailParentOnFailure.HasValue && !FailParentOnFailurePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // For MaxErrorCount the unwrapped value is handed to the inner matcher as is; no
                // comparison or range check is done in this method.
                if (obj.MaxErrorCount.HasValue && MaxErrorCountPropMatcher.Specified)
                    subres = MaxErrorCountPropMatcher.Matcher.MatchCompound(obj.MaxErrorCount.Value);
                else if (!obj.MaxErrorCount.HasValue && !MaxErrorCountPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // ISOLevel and LocaleID repeat the same optional pattern; adding a new nullable
                // property means copying this block and keeping all three branches.
                if (obj.ISOLevel.HasValue && ISOLevelPropMatcher.Specified)
                    subres = ISOLevelPropMatcher.Matcher.MatchCompound(obj.ISOLevel.Value);
                else if (!obj.ISOLevel.HasValue && !ISOLevelPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.LocaleID.HasValue && LocaleIDPropMatcher.Specified)
                    subres = LocaleIDPropMatcher.Matcher.MatchCompound(obj.LocaleID.Value);
                else if (!obj.LocaleID.HasValue && !LocaleIDPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // A mismatch on TransactionOption fails the whole node even when every other
                // property would have matched.
                if (obj.TransactionOption.HasValue && TransactionOptionPropMatcher.Specified)
                    subres = TransactionOptionPropMatcher.Matcher.MatchCompound(obj.TransactionOption.Value);
                else if (!obj.TransactionOption.HasValue && !TransactionOptionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.DelayValidation.HasValue && DelayValidationPropMatcher.Specified)
                    subres = DelayValidationPropMatcher.Matcher.MatchCompound(obj.DelayValidation.Value);
                else if (!obj.DelayValidation.HasValue && !DelayValidationPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // ExecValueType is matched separately from ExecValue, so both must agree with
                // their own matchers for the node to match.
                if (obj.ExecValueType.HasValue && ExecValueTypePropMatcher.Specified)
                    subres = ExecValueTypePropMatcher.Matcher.MatchCompound(obj.ExecValueType.Value);
                else if (!obj.ExecValueType.HasValue && !ExecValueTypePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // Description takes the same path: an unspecified matcher accepts only a node
                // where Description has no value, not any value.
                if (obj.Description.HasValue && DescriptionPropMatcher.Specified)
                    subres = DescriptionPropMatcher.Matcher.MatchCompound(obj.Description.Value);
                else if (!obj.Description.HasValue && !DescriptionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // DTSID, CreationName and ObjectName are matched in turn, each under the same
                // presence rule.
                if (obj.DTSID.HasValue && DTSIDPropMatcher.Specified)
                    subres = DTSIDPropMatcher.Matcher.MatchCompound(obj.DTSID.Value);
                else if (!obj.DTSID.HasValue && !DTSIDPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.CreationName.HasValue && CreationNamePropMatcher.Specified)
                    subres = CreationNamePropMatcher.Matcher.MatchCompound(obj.CreationName.Value);
                else if (!obj.CreationName.HasValue && !CreationNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.ObjectName.HasValue && ObjectNamePropMatcher.Specified)
                    subres = ObjectNamePropMatcher.Matcher.MatchCompound(obj.ObjectName.Value);
                else if (!obj.ObjectName.HasValue && !ObjectNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // ExecutionLocation and ExecutionAddress are checked one after another, and the
                // first of them to fail is the one returned.
                if (obj.ExecutionLocation.HasValue && ExecutionLocationPropMatcher.Specified)
                    subres = ExecutionLocationPropMatcher.Matcher.MatchCompound(obj.ExecutionLocation.Value);
                else if (!obj.ExecutionLocation.HasValue && !ExecutionLocationPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.ExecutionAddress.HasValue && ExecutionAddressPropMatcher.Specified)
                    subres = ExecutionAddressPropMatcher.Matcher.MatchCompound(obj.ExecutionAddress.Value);
                else if (!obj.ExecutionAddress.HasValue && !ExecutionAddressPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // TaskContact uses the same rule; an unspecified matcher with a present value
                // gives MatchResult.Fail.
                if (obj.TaskContact.HasValue && TaskContactPropMatcher.Specified)
                    subres = TaskContactPropMatcher.Matcher.MatchCompound(obj.TaskContact.Value);
                else if (!obj.TaskContact.HasValue && !TaskContactPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // InitExpression, EvalExpression and AssignExpression are matched separately, so a
                // matcher specified for one expression does not cover the others.
                if (obj.InitExpression.HasValue && InitExpressionPropMatcher.Specified)
                    subres = InitExpressionPropMatcher.Matcher.MatchCompound(obj.InitExpression.Value);
                else if (!obj.InitExpression.HasValue && !InitExpressionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.EvalExpression.HasValue && EvalExpressionPropMatcher.Specified)
                    subres = EvalExpressionPropMatcher.Matcher.MatchCompound(obj.EvalExpression.Value);
                else if (!obj.EvalExpression.HasValue && !EvalExpressionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                if (obj.AssignExpression.HasValue && AssignExpressionPropMatcher.Specified)
                    subres = AssignExpressionPropMatcher.Matcher.MatchCompound(obj.AssignExpression.Value);
                else if (!obj.AssignExpression.HasValue && !AssignExpressionPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // MaxConcurrent, like the other nullable properties, passes the unwrapped value to
                // the inner matcher only when both sides are present.
                if (obj.MaxConcurrent.HasValue && MaxConcurrentPropMatcher.Specified)
                    subres = MaxConcurrentPropMatcher.Matcher.MatchCompound(obj.MaxConcurrent.Value);
                else if (!obj.MaxConcurrent.HasValue && !MaxConcurrentPropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // LockName is the last step; its failure, like every earlier one, returns its own
                // sub-result rather than the accumulator.
                if (obj.LockName.HasValue && LockNamePropMatcher.Specified)
                    subres = LockNamePropMatcher.Matcher.MatchCompound(obj.LockName.Value);
                else if (!obj.LockName.HasValue && !LockNamePropMatcher.Specified)
                    subres = new MatchResult(true);
                else subres = MatchResult.Fail;
                if (!subres.Success)
                    return subres;
                res = res.Combine(subres);
                // Reached only when all steps have succeeded, so res now combines the results of
                // every property in the order they were matched.
                return res;
            }
        }
    }
}
