using System.Xml.Linq;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.IO;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// Builds an XML tree mirroring the syntax tree, one element per compound or atom, and writes it
/// next to the output folder under an XmlAsts directory that keeps the input's relative subfolders.
/// </summary>
public class XmlAstSerializer : AstSerializer
{
    private readonly string outputPath;

    public XmlAstSerializer(string outputFolder, string inputFolder, string inputFilePath)
    {
        Root = new XElement("SqlFile");
        CurrentNode = Root;

        var fileWithoutExtension = Path.GetFileNameWithoutExtension(inputFilePath);
        var relativeInputPath = Path.GetRelativePath(inputFolder, inputFilePath);
        // A file directly in the input folder has no directory part; the empty string keeps
        // Path.Combine from receiving null.
        var relativeDirectoryPath = Path.GetDirectoryName(relativeInputPath) ?? string.Empty;

        // The ".." steps out of the output folder, so an output of out/Snow with input dir/a.sql
        // gives out/XmlAsts/dir/a.xml.
        outputPath = Path.Combine(outputFolder, "..", "XmlAsts", relativeDirectoryPath,
            $"{fileWithoutExtension}.xml");

        Root.Add(new XAttribute("RelativeInputPath", relativeInputPath));
    }

    protected XElement Root { get; set; }
    private XElement CurrentNode { get; set; }

    /// <summary>
    /// Each compound becomes the new current node, so later atoms and compounds nest under it until
    /// SetParentAsCurrent is called on exit.
    /// </summary>
    public override void AddCompound(ICompound compound, AstSerializationContext ctx, ILocationService locationService)
    {
        var node = new XElement(compound.GetType().Name);

        TryAddLocationInfo(compound, ctx, node);
        TryAddMigrationStatus(compound, ctx, node);
        TryAddCompoundSize(compound, ctx, locationService, node);

        if (compound.IsError) node.Add(new XAttribute("IsError", "true"));

        // Appending before switching keeps the new element attached to its parent; switching first
        // would lose it from the tree.
        CurrentNode.Add(node);
        CurrentNode = node;
    }

    /// <summary>
    /// Atoms are leaves and never change the current node.
    /// </summary>
    public override void AddAtom(IAtom atom, AstSerializationContext ctx)
    {
        // Atoms end up with several blank line at the start and end of Text -> this is trimmed to make the XML more readable
        var text = atom.Text.Trim();

        var node = new XElement(atom.GetType().Name, text);
        TryAddLocationInfo(atom, ctx, node);

        CurrentNode.Add(node);
    }

    public override void Serialize()
    {
        // The XmlAsts subfolders may not exist yet, and saving into a missing directory throws.
        Directory.CreateDirectory(Path.GetDirectoryName(outputPath));

        // Must run before Save, since XText values with control characters make the written
        // document unreadable by XML parsers.
        RemoveInvalidXmlChars(Root);

        Root.Save(Path.Combine(outputPath));
    }

    private static void RemoveInvalidXmlChars(XElement element)
    {
        // Some text nodes include characters that are not valid in XML and will break later linting steps.
        foreach (var text in element.DescendantNodes().OfType<XText>().ToList())
        {
            text.Value = StripInvalidXmlChars(text.Value);
        }
    }

    private static string StripInvalidXmlChars(string value)
    {
        var builder = new System.Text.StringBuilder(value.Length);
        for (var i = 0; i < value.Length; i++)
        {
            // A well-formed surrogate pair is kept as two chars and the index skips the low half;
            // a lone surrogate fails this test and is dropped below.
            if (char.IsSurrogatePair(value, i))
            {
                builder.Append(value[i]);
                builder.Append(value[i + 1]);
                i++;
                continue;
            }

            if (char.IsSurrogate(value[i]) || IsInvalidXmlChar(value[i]))
                continue;

            builder.Append(value[i]);
        }

        return builder.ToString();
    }

    private static bool IsInvalidXmlChar(char ch)
    {
        // Drops control characters other than tab, newline and carriage return, lone surrogates,
        // and U+FFFE and U+FFFF.
        return ch < 0x20 && ch != '\t' && ch != '\n' && ch != '\r'
            || ch is >= '\uD800' and <= '\uDFFF'
            || ch is >= '\uFFFE';
    }

    /// <summary>
    /// At the root there is no parent, so an extra exit leaves the current node at the root rather
    /// than throwing.
    /// </summary>
    public override void SetParentAsCurrent()
    {
        if (CurrentNode.Parent == null) return;
        CurrentNode = CurrentNode.Parent!;
    }

    private void TryAddLocationInfo(IAst ast, AstSerializationContext ctx, XElement xmlNode)
    {
        Location location = new();

        // Attempt to compute the location of the current node. If it can't be computed, we simply continue without
        // adding line-column information to the XML.
        if (!ast.GetLocation(ctx.CurrentFileLocator, out location)) return;

        xmlNode.Add(new XAttribute("Line", location.Line));
        xmlNode.Add(new XAttribute("Column", location.Column));
    }

    private void TryAddMigrationStatus(ICompound compound, AstSerializationContext ctx, XElement xmlNode)
    {
        // Attempt to compute the migration status of the current node. If it can't be computed, we simply continue
        // without adding this to the XML.
        var migrationStatus = GetMigrationStatus(compound, ctx);
        if (migrationStatus is null) return;

        xmlNode.Add(new XAttribute("MigrationStatus", migrationStatus));
    }

    /// <summary>
    /// Line counts are only written when a location service was supplied; without it the attribute
    /// is left out.
    /// </summary>
    private void TryAddCompoundSize(ICompound compound, AstSerializationContext ctx, ILocationService? locationService, XElement xmlNode)
    {
        if(locationService is null)
            return;
        
        var size = locationService.GetLinesOfCodeNumber(compound, ctx.CurrentFileLocator, false);
        xmlNode.Add(new XAttribute("LinesOfCode", size));
    }
}
