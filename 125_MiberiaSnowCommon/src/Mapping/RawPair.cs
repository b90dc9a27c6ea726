using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// A raw source/target node link recorded at the moment a transformer fires.
/// Source and Target are live AST nodes that are line-referenced later during
/// translated-artifact emission; PairKind is the discriminator chosen at the
/// record site.
/// </summary>
internal sealed record RawPair(ICompound Source, IReadOnlyList<ICompound> Targets, string PairKind);
