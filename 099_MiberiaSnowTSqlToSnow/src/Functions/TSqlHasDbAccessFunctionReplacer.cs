/*
 * Exports, via MEF under the "TSql->Snow" contract, a replacer keyed to HAS_DBACCESS that inherits
 * all its logic.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlHasDbAccessFunctionReplacer : TSqlUnsupportedMetadataFunctionReplacer
{
    /// <summary>
    /// Only the key differs from the base class.
    /// </summary>
    protected override object SelectionKey => "HAS_DBACCESS";
}
