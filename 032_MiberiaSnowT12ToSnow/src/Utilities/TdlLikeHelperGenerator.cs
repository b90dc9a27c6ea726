using System.ComponentModel.Composition;

using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities;

/// <summary>
/// LIKE helper generator exported through MEF for the T12 source; all
/// behaviour is inherited from <see cref="LikeHelperGenerator"/>.
/// </summary>
[Export(typeof(TdlLikeHelperGenerator))]
public class TdlLikeHelperGenerator : LikeHelperGenerator
{
}
