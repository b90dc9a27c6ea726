using System.Text;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Snowflake.Chatbot.helpers;

/// <summary>
/// Word Document Helper for reading text from a word document
/// </summary>
public static class WordDocHelper
{
    /// <summary>
    /// Get text from given *.docx file
    /// </summary>
    /// <param name="docxFilePath">Directory path for *.docx file</param>
    /// <returns>Document text</returns>
    public static string GetTextFromWordDocument(string docxFilePath)
    {
        // This builder is only used for the empty result when the document has no body.
        StringBuilder resultString = new StringBuilder(string.Empty);
        
        // The file is opened read-only (false), so the docx is never changed.
        using (WordprocessingDocument document = WordprocessingDocument.Open(docxFilePath, false))
        {
            var body = document.MainDocumentPart?.Document?.Body;
            if (body == null)
                return resultString.ToString();

            var paragraphs = body.Descendants<Paragraph>();
            // Paragraphs are joined with the platform newline, one line per paragraph. Empty
            // paragraphs still add empty lines.
            return string.Join(Environment.NewLine, paragraphs.Select(p => p.InnerText));
        }
    }
}
