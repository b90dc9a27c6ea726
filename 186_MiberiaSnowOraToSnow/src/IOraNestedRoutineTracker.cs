/*
 * Declares a tracker that starts from a parent routine type, raises and lowers a nesting level by
 * a default step of one, records unconvertible nested routines, can reset, and exposes flags for
 * what it has seen.
 */
namespace Miberia.Snow.OraToSnow
{
    public interface IOraNestedRoutineTracker
    {
        void InitializeTracking(string parentRoutineType);
        void IncrementRoutineNestingLevel(int incrementValue = 1);
        void DecrementRoutineNestingLevel(int decrementValue = 1);
        void ReportUnconvertibleNestedRoutine();
        void ResetNestingLevels();

        bool HasNestedRoutines { get; }
        bool HasUnconvertibleNestedRoutines { get; }
        bool IsCurrentRoutineEmbedded { get; }
        string ParentRoutineType { get; }
    }
}
