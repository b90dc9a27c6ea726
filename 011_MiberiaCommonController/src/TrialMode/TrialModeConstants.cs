/*
 * Defines fixed error message texts for missing trial-mode objects, too few objects to show, and
 * output that cannot be decrypted.
 */
namespace Miberia.Common.Controller.TrialMode;

public static class TrialModeConstants
{
    public const string ErrorObjectsDoesNotExist = "Objects not exists.";
    public const string ErrorThereAreNotObjectsCanBeShown = "There are not sufficients objects that can be shown for previous analysis.";
    public const string ErrorCannotDecrypt = "Cannot Decrypt Output. Need to run analysis again.";
}
