namespace Miberia.Snow.Assessment;

/// <summary>
/// Docx generation constants
/// </summary>
public static class DocxConstants
{
    /// <summary>
    /// Even row color 
    /// </summary>
    public const string TableRowColor = "fff";
    /// <summary>
    /// Odd row color
    /// </summary>
    public const string TableRowShadingColor = "f2f2f2";
}
