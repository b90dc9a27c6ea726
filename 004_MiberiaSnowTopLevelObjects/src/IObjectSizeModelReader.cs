/*
 * Declares a reader returning lists of size entries keyed by string.
 */
using System.Collections.Generic;

namespace Miberia.Snow.TopLevelObjects;

public interface IObjectSizeModelReader
{
    Dictionary<string, IList<ObjectSizeInfo>> ReadObjectSizeResources();
}
