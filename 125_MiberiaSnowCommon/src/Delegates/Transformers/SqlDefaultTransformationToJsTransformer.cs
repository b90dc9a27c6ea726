/*
 * Default fallback transform exported for both the T12->Javascript and TSql->Javascript contracts.
 * Nodes the assessment configuration supports for JavaScript keep their children; others become a
 * null literal placeholder.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;
using Miberia.Snow.Constants;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Delegates.Transformers;

[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class SqlDefaultTransformationToJsTransformer : BaseDefaultTransformationTransformer<ToJsContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Lowest;

    protected override ICompound CreateDefaultPlaceholderNode(
        Dictionary<CommentPos, List<IComment>> comments)
        => Js.SimpleLiteralExpr(Js.SimpleLiteral(LiteralValue.Null, comments.ToCommentsStruct()));

    /// <summary>
    /// A node counts as equivalent when the configuration says it is supported for JavaScript.
    /// </summary>
    protected override bool NodeIsFunctionalEquivalent(Compound node, ToJsContext ctx) =>
        ConfigurationProvider.Configuration.IsNodeSupported(node, TargetLanguages.JavaScript);
}
