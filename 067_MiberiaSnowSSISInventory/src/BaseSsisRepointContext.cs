/*
 * Tracks the package being processed and the shared record of elements whose SQL was replaced.
 * Setting CurrentPackage also caches that package's path relative to the input folder, which
 * derived contexts write into report rows.
 */
using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;

namespace Miberia.Snow.SSISInventory;

public abstract class BaseSsisRepointContext
{
    protected SqlReplacementInfo modificationInfo;
    private const string NoFileNameInfo = "<NO FILE NAME INFORMATION>";
    private readonly string inputPathForRepointing;
    protected string relativePathToCurrentFile = "<NO FILE NAME INFORMATION>";

    protected BaseSsisRepointContext(string inputPathForRepointing, SqlReplacementInfo elementModificationInfo)
    {
        this.inputPathForRepointing = inputPathForRepointing;
        modificationInfo = elementModificationInfo;
    }

    private Miberia.Snow.SSISInventory.Models.Package currentPackage;

    public Miberia.Snow.SSISInventory.Models.Package CurrentPackage
    {
        get => currentPackage;
        set
        {
            // A null package, or one without a path, resets the cached name to the placeholder, so
            // later rows never carry a stale file name.
            relativePathToCurrentFile = value?.FilePath != null
                ? Path.GetRelativePath(inputPathForRepointing, value.FilePath)
                : NoFileNameInfo;
            currentPackage = value;
        }
    }

    internal bool ElementHasChangedSql(string refId)
    {
        // The lookup uses the package's full path, not the cached relative one.
        return modificationInfo.ElementHasModifiedSql(CurrentPackage?.FilePath ?? string.Empty, refId);
    }
}
