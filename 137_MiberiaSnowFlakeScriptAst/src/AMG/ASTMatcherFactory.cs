/*
 * Builds matchers for the script's AST node kinds by turning the property matchers it is given
 * into the matching MatcherProcessor matcher type. Each method is a virtual pass-through that
 * keeps no state, so the methods can be called in any order and each call returns a new matcher. A
 * subclass can override any one method to hand back a different matcher.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;

namespace Miberia.SnowFlake.Script.Ast.AMG;

/// <summary>
/// Code coverage tools skip this whole class, since it holds no logic beyond constructor calls.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    /// <summary>
    /// Marked virtual so a derived factory can swap in its own matcher for this node kind.
    /// </summary>
    public virtual IMatcher CreateSfsEmptyStatMatcher(IMatcher TerminationPropMatcher)
    {
        return new MatcherProcessor.SfsEmptyStatMatcher(TerminationPropMatcher);
    }

    public virtual IMatcher CreateSfsStatWithTerminationMatcher(IMatcher StatPropMatcher, OptionMatcher SemicolonPropMatcher)
    {
        return new MatcherProcessor.SfsStatWithTerminationMatcher(StatPropMatcher, SemicolonPropMatcher);
    }

    public virtual IMatcher CreateSfsUnitMatcher(ISeqMatcher<IScriptStat> StatsPropMatcher)
    {
        return new MatcherProcessor.SfsUnitMatcher(StatsPropMatcher);
    }

    /// <summary>
    /// The target, assign-option and expression-sequence matchers are handed on in this exact
    /// order.
    /// </summary>
    public virtual IMatcher CreateSfsAssignmentStatementMatcher(IMatcher AssigmentTargetPropMatcher, OptionMatcher AssignPropMatcher, ISeqMatcher<SfsIdent> ExpressionPropMatcher)
    {
        return new MatcherProcessor.SfsAssignmentStatementMatcher(AssigmentTargetPropMatcher, AssignPropMatcher, ExpressionPropMatcher);
    }

    public virtual IMatcher CreateSfsDefineMatcher(IMatcher SatementPropMatcher)
    {
        return new MatcherProcessor.SfsDefineMatcher(SatementPropMatcher);
    }

    public virtual IMatcher CreateSfsLoadMatcher(IMatcher ArgumentsPropMatcher)
    {
        return new MatcherProcessor.SfsLoadMatcher(ArgumentsPropMatcher);
    }

    /// <summary>
    /// Takes no arguments, so the matcher it returns is built without any property matchers.
    /// </summary>
    public virtual IMatcher CreateSfsOptionsMatcher()
    {
        return new MatcherProcessor.SfsOptionsMatcher();
    }

    public virtual IMatcher CreateSfsPrintMatcher(OptionMatcher ArgumentsPropMatcher)
    {
        return new MatcherProcessor.SfsPrintMatcher(ArgumentsPropMatcher);
    }

    public virtual IMatcher CreateSfsScriptStatementMatcher()
    {
        return new MatcherProcessor.SfsScriptStatementMatcher();
    }

    public virtual IMatcher CreateSfsSetMatcher(IMatcher VariablePropMatcher, IMatcher ExpressionPropMatcher)
    {
        return new MatcherProcessor.SfsSetMatcher(VariablePropMatcher, ExpressionPropMatcher);
    }

    /// <summary>
    /// The argument is a ChoiceMatcher, which is narrower than the plain IMatcher that most of the
    /// other methods take.
    /// </summary>
    public virtual IMatcher CreateSfsSpoolMatcher(ChoiceMatcher ArgumentPropMatcher)
    {
        return new MatcherProcessor.SfsSpoolMatcher(ArgumentPropMatcher);
    }

    /// <summary>
    /// Takes a sequence matcher over SfsTextArgument items, not a single matcher.
    /// </summary>
    public virtual IMatcher CreateSfsSystemMatcher(ISeqMatcher<SfsTextArgument> ArgumentsPropMatcher)
    {
        return new MatcherProcessor.SfsSystemMatcher(ArgumentsPropMatcher);
    }
}
