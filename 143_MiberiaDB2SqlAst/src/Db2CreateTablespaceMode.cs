using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Ast
{
  #region Grammar Definition
  #pragma warning disable 1591
  /// <remarks/>
  /// <grammar>
  /// CreateTablespaceMode: IN DATABASE?
  /// \t\t\t\t\t     | USING STOGROUP TablespaceStogroup
  /// \t\t\t\t\t     | IN DATABASE? USING STOGROUP TablespaceStogroup
  /// \t\t\t\t\t     | IN DIRECTORY TABLESPACE
  /// </grammar>
  #pragma warning restore 1591
  #endregion
  /// <summary>
  /// Represents a non-terminal node of a given category in its normalized form.
  /// </summary>
  #region Implementation
  public abstract class Db2CreateTablespaceMode : Db2Compound
  {
    /// <summary>The name of Db2CreateTablespaceMode in the Parse Tree</summary>
    public const string NodeName = "CreateTablespaceMode";

    #region Constructors
    /// <summary>Factory constructor.</summary>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespaceMode(int __filler)
      : base(0)
    {
      
    }

    /// <summary>Node constructor.</summary>
    /// <param name="locationInfo">Node location information.</param>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespaceMode(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {}

    /// <summary>Empty tree constructor.</summary>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespaceMode(Sequence<PlainAtom> text)
      : base(text)
    {}

    /// <summary>Constructor used by TreeCutter.</summary>
    /// <param name="locationInfo">Node location information.</param>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespaceMode(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {}

    /// <summary>Uninitialized constructor.</summary>
    /// <param name="node">Mostly defunct.</param>
    /// <remarks>This is protected because it should only be called by the parser.</remarks>
    [ExcludeFromCodeCoverage]
    [DebuggerStepThrough]
    protected Db2CreateTablespaceMode(PlainAtom node)
      : base(node)
    {}
    #endregion
  }
  #endregion
}
