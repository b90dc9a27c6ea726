using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// Frame behind a claimed conditional scope: the claimed child whose exit
/// closes the scope, and the index of the scope's entry.
/// </summary>
public sealed record CoverageScopeFrame(ICompound CoveredChild, int NodeIndex);
