namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    /// <summary>
    /// Binary is 0, so a default or unset value reads as Binary rather than Unknown.
    /// </summary>
    public enum FileBinaryKind
    {
        Binary, NotBinary, Unknown,
        // The later name of NotBinary.
        Text = NotBinary,
        TEXT_FILE = NotBinary,
    }
}
