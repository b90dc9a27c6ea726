/*
 * Abstract base shared by PySlashComma and PySlashLARPar. It adds no members and only forwards
 * each constructor form to PyCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
  public abstract class PySlashCommaOrSlash : PyCompound
  {
    public const string NodeName = "SlashCommaOrSlash";

    /// <summary>
    /// Reached from the subclasses' filler constructors; the argument is ignored and 0 is passed
    /// on.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PySlashCommaOrSlash(int __filler)
      : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySlashCommaOrSlash(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySlashCommaOrSlash(Sequence<PlainAtom> text)
      : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySlashCommaOrSlash(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PySlashCommaOrSlash(PlainAtom node)
      : base(node)
    {
    }
  }
}
