/*
 * Treats a Word document's main part as a raw text stream for reading and overwriting, and removes
 * body elements by the text they contain. GetText and WriteText work on the part's XML markup, not
 * on its visible text. A document without a main part is left alone.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Miberia.Snow.Assessment;

public static class WordDocumentExtensions
{
    public static string GetText(this WordprocessingDocument docxDocument)
    {
        if (docxDocument.MainDocumentPart is null)
            return string.Empty;

        // The text returned is the part's raw XML, not the document's visible text.
        using var sr = new StreamReader(docxDocument.MainDocumentPart.GetStream());
        return sr.ReadToEnd();
    }

    public static void WriteText(this WordprocessingDocument docxDocument, string text)
    {
        if (docxDocument.MainDocumentPart is null)
            return;

        // FileMode.Create replaces the part's content, so the given text must be complete markup.
        using var sr = new StreamWriter(docxDocument.MainDocumentPart.GetStream(FileMode.Create));
        sr.Write(text);
    }

    public static void RemoveText<T>(this WordprocessingDocument docxDocument, string textToRemove, bool removeTextBelow = false) where T : OpenXmlElement
    {
        var body = docxDocument?.MainDocumentPart?.Document.Body;
        if (body is null)
            return;

        var descendants = body.Descendants<T>();
        // Only the first element of type T in document order whose text contains the value,
        // compared case-sensitively, is matched.
        var textElement = descendants.FirstOrDefault(element => element.InnerText.Contains(textToRemove));
        if (textElement is null)
            return;

        // The sibling is read before the removal, because a detached element no longer has
        // siblings.
        var siblingElement = textElement.NextSibling();
        // The match is removed from its own parent, which need not be the body.
        textElement.Remove();

        // Only the elements that follow the match under the same parent are removed; the parent's
        // earlier elements and the rest of the body stay.
        while (removeTextBelow && siblingElement is not null)
        {
            var nextSibling = siblingElement.NextSibling();
            siblingElement.Remove();
            siblingElement = nextSibling;
        }
    }
}
