/*
 * Builds relative template folders with Path.Combine, so the separators follow the running
 * platform; the Docx and ReadMe folders sit inside Templates.
 */
using System.IO;

namespace Miberia.Snow.Constants;

public static class ReportPath
{
    public static readonly string Templates = Path.Combine("AssessmentMode", "Reports", "Templates");
    public static readonly string DocxTemplates = Path.Combine(Templates, "Docx");
    public static readonly string ReadMeTemplates = Path.Combine(Templates, "ReadMe");
}
