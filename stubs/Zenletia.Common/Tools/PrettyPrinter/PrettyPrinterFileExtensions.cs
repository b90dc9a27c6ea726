// Replaces the file-printing forms of IPrettyPrinter.Print of the maker's framework (not in the first
// commit): `printer.Print(source, fileName, options)` and `printer.Print(node, fileName, options)`, which the
// output writers call to write a converted source to its output file, and `printer.Print(source, writer, options)`.
using System.Text;
using Zenletia.Common.AST;

namespace Zenletia.Common.Tools.PrettyPrinter;

/// <summary>Prints a source or a node into a file.</summary>
public static class PrettyPrinterFileExtensions
{
    /// <summary>
    /// Prints the root of <paramref name="source"/> (with the source's decorations and locator) into
    /// <paramref name="fileName"/>, creating its folder and replacing the file.
    /// </summary>
    public static void Print(this IPrettyPrinter printer, IAstSource source, string fileName, PrettyPrinterOptions options)
    {
        using var writer = new StringWriter();
        printer.Print(source.Root, writer, options, source as IDecorated, source.GetLocatorToken());
        WriteFile(writer.ToString(), fileName, options);
    }

    /// <summary>Prints the root of <paramref name="source"/> (with the source's decorations and locator) to <paramref name="writer"/>.</summary>
    public static void Print(this IPrettyPrinter printer, IAstSource source, TextWriter writer, PrettyPrinterOptions options)
        => printer.Print(source.Root, writer, options, source as IDecorated, source.GetLocatorToken());

    /// <summary>Prints <paramref name="node"/> into <paramref name="fileName"/>, creating its folder and replacing the file.</summary>
    public static void Print(this IPrettyPrinter printer, ICompound node, string fileName, PrettyPrinterOptions options)
    {
        using var writer = new StringWriter();
        printer.Print(node, writer, options);
        WriteFile(writer.ToString(), fileName, options);
    }

    private static void WriteFile(string text, string fileName, PrettyPrinterOptions options)
    {
        if (options?.EliminateEmptyLines == true)
        {
            var lines = text.Replace("\r\n", "\n").Split('\n').Where(l => !string.IsNullOrWhiteSpace(l));
            text = string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        if (!string.IsNullOrEmpty(options?.WaterMarkMessage))
            text = options.WaterMarkMessage + Environment.NewLine + text;

        var folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
        if (!string.IsNullOrEmpty(folder))
            Directory.CreateDirectory(folder);
        File.WriteAllText(fileName, text, new UTF8Encoding(false));
    }
}
