/*
 * Postfix default transform for the Ora->Js pipeline. Nodes the assessment configuration marks as
 * supported for JavaScript are left alone; all others become a JavaScript null literal carrying an
 * UnsupportedStatement EWI.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Contexts;
using System.ComponentModel.Composition;
using Miberia.Snow.Constants;

namespace Miberia.Snow.Common.Delegates.Transformers;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class SqlDefaultTransformationToJsPostfixTransformer : BasePostfixDefaultTransformer<ToJsPostfixContext>
{
    [ImportingConstructor]
    public SqlDefaultTransformationToJsPostfixTransformer(
        [Import(AllowDefault = true)] IAssessmentConfigurationProvider configurationProvider)
        : base(configurationProvider)
    {
    }

    /// <summary>
    /// A new null literal with default comments is built on each access, so replaced nodes never
    /// share one instance.
    /// </summary>
    protected override ICompound DefaultValue => Js.SimpleLiteralExpr(Js.SimpleLiteral(LiteralValue.Null, default));

    /// <summary>
    /// Equivalence is decided only by the configuration's supported-node check for JavaScript.
    /// </summary>
    protected override bool NodeIsFunctionallyEquivalent(Compound node, ToJsPostfixContext ctx) =>
        ConfigurationProvider.Configuration.IsNodeSupported(node, TargetLanguages.JavaScript);
}
