/*
 * Thread-safe, case-insensitive set of cursor type names. AddCursor records a name and ignores
 * duplicates; IsCursor reports whether a name was recorded, so it only sees additions made before
 * the call.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Assessment.Teradata;
using ConcurrentCollections;

namespace Miberia.Snow.Common
{
  [Export(typeof(IOutCursorTypeCollector))]
  public class OutCursorTypeCollector : IOutCursorTypeCollector
  {
    private readonly ConcurrentHashSet<string> cursorTypes = new ConcurrentHashSet<string>(System.StringComparer.OrdinalIgnoreCase);

    public void AddCursor(string type)
    {
      cursorTypes.Add(type);
    }

    public bool IsCursor(string type)
    {
      return cursorTypes.Contains(type);
    }
  }
}
