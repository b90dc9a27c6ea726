// Replaces HSpacing, HSpacingFactory, ISpacingOutput and StringBuilderSpacingOutput of the maker's
// framework Zenletia.Common.AST (not in the first commit): the horizontal white space before a node on
// its line (Location.HSpacing), which a caller can write again in front of generated text.
using System.Text;

namespace Zenletia.Common.AST;

/// <summary>Horizontal white space: a number of tabs followed by a number of spaces.</summary>
public sealed class HSpacing
{
    internal HSpacing(int tabs, int spaces)
    {
        Tabs = tabs;
        Spaces = spaces;
    }

    public int Tabs { get; }

    public int Spaces { get; }

    /// <summary>The width of the spacing, each tab counted <paramref name="tabWidth"/> columns and each space <paramref name="spaceWidth"/>.</summary>
    public int GetWidth(int tabWidth, int spaceWidth) => Tabs * tabWidth + Spaces * spaceWidth;

    /// <summary>Writes the spacing to <paramref name="output"/>: its tabs, then its spaces.</summary>
    public void Write(ISpacingOutput output)
    {
        for (int i = 0; i < Tabs; i++) output.WriteTab();
        for (int i = 0; i < Spaces; i++) output.WriteSpace();
    }
}

/// <summary>Makes spacings; <see cref="Empty"/> is the one shared spacing of no white space.</summary>
public static class HSpacingFactory
{
    public static readonly HSpacing Empty = new(0, 0);

    public static HSpacing Create(int tabs, int spaces) => tabs <= 0 && spaces <= 0 ? Empty : new HSpacing(Math.Max(0, tabs), Math.Max(0, spaces));
}

/// <summary>Where a spacing is written.</summary>
public interface ISpacingOutput
{
    void WriteTab();

    void WriteSpace();
}

/// <summary>Writes a spacing to a string builder, each tab as <c>tabText</c>.</summary>
public sealed class StringBuilderSpacingOutput : ISpacingOutput
{
    private readonly StringBuilder builder;
    private readonly string tabText;

    public StringBuilderSpacingOutput(StringBuilder builder, string tabText)
    {
        this.builder = builder;
        this.tabText = tabText;
    }

    public void WriteTab() => builder.Append(tabText);

    public void WriteSpace() => builder.Append(' ');
}
