namespace Miberia.AnsiSql.AST
{
  using Zenletia.Common.AST;
  using Miberia.Assessment.AssessmentMode.Model;
  using System.Diagnostics.CodeAnalysis;

  ///  <summary>
  /// Represents the different types of SQL JOINs available in the AST.
  ///  </summary>
  public abstract class SqlJoinType : SqlCompound, IPartialGrammarElement
  {
    /// <summary>
    /// Name constant only; each concrete join type supplies its own grammar text.
    /// </summary>
    public const string NodeName = "JoinType";

    /// <summary>
    /// Gets the join type as a string representation.
    /// </summary>
    public abstract string GetPartialGrammarElement(IElementsContext context);

    /// <summary>
    /// Gets the specific join type name (inner, left, right, full).
    /// </summary>
    public virtual string GetJoinTypeName() => "inner";

    // ----------  Protected constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinType(ValidationFiller __filler)
      : base(__filler) {
    }

    // ----------  Protected error constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinType(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    // ----------  Internal error constructors    -----------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinType(Sequence<PlainAtom> text)
      : base(text) {
    }

    /// <summary>
    /// Builds an error node for an unparsable join type at this location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlJoinType(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlJoinType(PlainAtom node)
      : base(node) {
    }

  } // of class SqlJoinType

} // of namespace Miberia.AnsiSql.AST
