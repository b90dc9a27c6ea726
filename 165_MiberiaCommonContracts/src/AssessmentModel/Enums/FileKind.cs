namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    /// <summary>
    /// ProjectFile is 0, so a default value reads as a project file rather than Other.
    /// </summary>
    public enum FileKind
    {
        ProjectFile, SourceCodeFile, ResourceFile, Other,
        // The inventory files the SMA collectors (022) register.
        Inventory,
        CODE = SourceCodeFile,
    }
}
