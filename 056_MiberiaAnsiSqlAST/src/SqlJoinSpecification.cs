/*
 * Abstract base for join specification nodes. It declares no slots of its own and only forwards
 * each constructor form to SqlCompound: normal, located error, and text or atom based.
 */
namespace Miberia.AnsiSql.AST
{
  using Zenletia.Common.AST;

  using System.Diagnostics.CodeAnalysis;

  //============================================================================
  //       Generated class for "JoinSpecification" node
  //============================================================================
  public abstract class SqlJoinSpecification : SqlCompound
  {
    #region ----------  slots  ----------

    #endregion ////// //////// /////////// //////// ////////////

    public const string NodeName = "JoinSpecification";

    // ----------  Protected constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinSpecification(ValidationFiller __filler)
      : base(__filler) {
    }

    // ----------  Protected error constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinSpecification(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    // ----------  Internal error constructors    -----------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinSpecification(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Always marks the node as an error by passing true, unlike the two-argument form where the
    /// caller supplies the flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlJoinSpecification(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    /// <summary>
    /// Builds the node from a single PlainAtom through the base constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlJoinSpecification(PlainAtom node)
      : base(node) {
    }

  } // of class SqlJoinSpecification

} // of namespace Miberia.AnsiSql.AST
