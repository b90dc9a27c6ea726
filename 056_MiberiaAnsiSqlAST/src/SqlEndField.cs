/*
 * Abstract base for end-field nodes that makes subclasses supply their text and otherwise only
 * passes each construction form on to SqlCompound.
 */
namespace Miberia.AnsiSql.AST
{
  using Zenletia.Common.AST;

  public abstract class SqlEndField : SqlCompound
  {
    public const string NodeName = "EndField";

    /// <summary>
    /// No text is stored at this level, so each concrete subclass decides where its text comes
    /// from.
    /// </summary>
    public abstract string GetText();

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlEndField(int __filler) : base(0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlEndField(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlEndField(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Fixes isError to true, unlike the two-argument overload.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlEndField(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlEndField(PlainAtom node) : base(node)
    {
    }
  }
}
