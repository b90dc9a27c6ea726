/*
 * Kinds of external library, passed to AddExternalLibrary when registering one.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum LibraryKind
    {
        Dll, ActiveExe, Control, OsApi
    }
}
