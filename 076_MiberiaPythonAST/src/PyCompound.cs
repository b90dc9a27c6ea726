namespace Miberia.Python.AST
{
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  
  public abstract class PyCompound : Compound, IPyCompound, IPy
  {
    public const string NodeName = "Compound";

    [ExcludeFromCodeCoverage]
    protected PyCompound(int __filler)
      : base(0)
    {
      // Reading the static field triggers the static constructor and, through it,
      // PyLanguageServices initialisation before the node is used.
      Nil init = PyCompound.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected PyCompound(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      Nil init = PyCompound.InitToken;
    }

    /// <summary>
    /// Creates an undefined instance of the PyCompound class.
    /// </summary>
    /// <param name="text">A sequence of plain atoms that specify the contents of this instance.</param>
    [ExcludeFromCodeCoverage]
    protected PyCompound(Sequence<PlainAtom> text) : base(text) {
      Nil init = PyCompound.InitToken;
    }

    /// <summary>
    /// Creates an partial instance of the PyCompound class.
    /// </summary>
    /// <param name="locationInfo">A location information struct that specifies the position of the source code corresponding to this instance.</param>
    [ExcludeFromCodeCoverage]
    protected PyCompound(ref LocationInfo locationInfo)
      : base(ref locationInfo, isError: true) {
      // This constructor always marks the node as an error, unlike the one taking an isError flag.
      Nil init = PyCompound.InitToken;
    }

    /// <summary>
    /// Creates an undefined instance using the specified AtomMetadata members.
    /// </summary>
    /// <param name="node">An instance of PlainAtom class.</param>
    [ExcludeFromCodeCoverage]
    protected PyCompound(PlainAtom node)
      : base(node)
    {
      Nil init = PyCompound.InitToken;
    }

    /// <summary>
    /// Gets the services of this language AST.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        // Every node deriving from this class reports the shared Python language services
        // instance.
        return PyLanguageServices.Instance;
      }
    }

    static readonly Nil InitToken;

    static PyCompound()
    {
      // The static constructor runs at most once; every instance constructor reads InitToken to
      // make sure it has run.
      InitToken = PyLanguageServices.InitToken;
    }
  }
}
