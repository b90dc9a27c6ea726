/*
 * Holds flags and a case-insensitive set of object names that are shared while walking code, and
 * Reset clears all four so one instance can be reused for the next object.
 */
namespace Miberia.Snow.Common
{
    public class MaterializedTracker
    {
        public bool IsInJoinIndexOrMaterializedView { get; set; }
        public bool IsInMainFrom { get; set; }
        public bool WasMainFromFound { get; set; }
        public HashSet<string> ReferencedObjects { get; set; } = new(StringComparer.OrdinalIgnoreCase);

        public void Reset()
        {
            IsInJoinIndexOrMaterializedView = false;
            IsInMainFrom = false;
            WasMainFromFound = false;
            ReferencedObjects.Clear();
        }
    }
}
