#nullable enable

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.PreProcess;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Redshift export of the shared subquery-type PreProcess.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RsSubqueryTypePreProcess : BaseSubqueryTypePreProcess<RSToSnowPreProcessContext>;
