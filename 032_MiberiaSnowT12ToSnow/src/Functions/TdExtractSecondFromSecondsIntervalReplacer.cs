/*
 * Chooses the ExtractSecond rewrite kind for the shared seconds-interval extract replacer base,
 * adding no logic beyond that choice.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow.Functions;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdExtractSecondFromSecondsIntervalReplacer : TdExtractFromSecondsIntervalReplacerBase
{
    protected override SecondsIntervalRewriteKind Kind => SecondsIntervalRewriteKind.ExtractSecond;
}
