/*
 * Writes a Markdig document back out as markdown in roundtrip form, with tables handled by the
 * local TableRenderer.
 */
using Markdig.Renderers;
using Markdig.Renderers.Roundtrip;
using Markdig.Renderers.Roundtrip;
using Markdig.Syntax;
using System.IO;

namespace Miberia.Snow.Assessment.AssessmentMode.MarkdownSerialization
{
    public class MarkdownRenderer : RoundtripRenderer
    {
        public MarkdownRenderer(TextWriter writer) : base(writer)
        {
            ObjectRenderers.Add(new TableRenderer());
        }
    }
}
