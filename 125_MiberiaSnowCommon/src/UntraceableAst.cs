/*
 * Holds the metadata and full text of a file that could not be parsed, so that it can be written
 * out commented and counted. Every value comes from the constructor and stays settable afterwards.
 */
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

public class UntraceableAst : IUntraceableAst
{
    public UntraceableAst(int lines, int characters, string textContent, string fileName, List<IssueName> associatedIssues, string relativePath, long fileSize, string reason)
    {
        this.Lines = lines;
        this.Characters = characters;
        this.TextContent = textContent;
        this.FileName = fileName;
        this.AssociatedIssues = associatedIssues;
        this.Reason = reason;
        // FileSize is the on-disk byte length and is kept separate from Characters, which counts
        // the decoded text.
        FileSize = fileSize;
        RelativePath = relativePath;
    }

    public int Lines { get; set; }
    public int Characters { get; set; }
    public string TextContent { get; set; }
    public string FileName { get; set; }
    public string Reason { get; set; }
    public long FileSize { get; set; }
    public string RelativePath { get; set; }
    public List<IssueName> AssociatedIssues { get; set; }
}
