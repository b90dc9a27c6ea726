/*
 * Describes one conversion rule: the AST node type it targets, the action to take, how often that
 * action applies, the issue name recorded as the reason, and an optional predicate over a compound
 * and search state that can further limit when the rule applies.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// Object to define a type of node to convert and its conversion action
/// </summary>
public class CompoundToConvert
{
    /// <summary>
    /// Only the node type is required; by default a rule removes the node on every match, with no
    /// reason and no validator.
    /// </summary>
    public CompoundToConvert(
        Type nodeType,
        ConversionAction conversionAction = ConversionAction.Remove,
        ConversionActionFrequence actionFrequence = ConversionActionFrequence.Always,
        IssueName commentReason = default,
        Func<ICompound, ISearchState, bool>? conditionalValidator = null)
    {
        NodeType = nodeType;
        ActionToApply = conversionAction;
        ActionFrequence = actionFrequence;
        CommentReason = commentReason;
        ConditionalValidator = conditionalValidator;
    }

    public Type NodeType { get; set; }
    public ConversionAction ActionToApply { get; set; }
    public ConversionActionFrequence ActionFrequence { get; set; }
    public IssueName CommentReason { get; set; }
    public Func<ICompound, ISearchState, bool>? ConditionalValidator { get; set; }
}
