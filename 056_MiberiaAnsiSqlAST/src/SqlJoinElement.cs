/*
 * Abstract base for join element nodes: it holds one optional table reference slot and leaves
 * copying to subclasses. Copy is the public entry point and forwards to the abstract
 * CopyJoinElement, so each derived node decides how to rebuild itself. Normal constructors store
 * the Option value, while error constructors leave it at its default.
 */
namespace Miberia.AnsiSql.AST
{
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.Assessment.AssessmentMode.Attributes;
  using System;
  using System.Diagnostics.CodeAnalysis;

  //============================================================================
  //       Generated class for "JoinElement" node
  //============================================================================
  [Category("Query", false)]
  public abstract class SqlJoinElement : SqlCompound
  {
    #region ----------  slots  ----------

    /// <summary>
    /// Option&lt;SqlTableReference&gt; must be a struct, since it appears inside Nullable&lt;&gt;;
    /// the error-node constructors leave it at its default value.
    /// </summary>
    public readonly Option<SqlTableReference> TableReference2;

    #endregion ////// //////// /////////// //////// ////////////

    public const string NodeName = "JoinElement";

    #region ////////  Protected/Non public  ////////////

    /// <summary>
    /// The Nullable wrapper lets a caller pass no value (null) as distinct from passing an Option,
    /// including an empty one; how each case is handled is up to the override.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract SqlJoinElement CopyJoinElement(Nullable<Option<SqlTableReference>> tableReference2,
      ICopyTrackerTokenSource trackerTokenSource);

    /// <summary>
    /// Both arguments are forwarded unchanged, so the null defaults are interpreted only by the
    /// derived class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public SqlJoinElement Copy(Nullable<Option<SqlTableReference>> tableReference2 = null,
      ICopyTrackerTokenSource trackerTokenSource = null) {
      return CopyJoinElement(tableReference2, trackerTokenSource);
    }

    // ----------  Protected constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinElement(Option<SqlTableReference> tableReference2, ValidationFiller __filler)
      : base(__filler) {
      this.TableReference2 = tableReference2;
    }

    [ExcludeFromCodeCoverage]
    protected SqlJoinElement(ref LocationInfo locationInfo, Option<SqlTableReference> tableReference2)
      : base(ref locationInfo, false) {
      this.TableReference2 = tableReference2;
    }

    // ----------  Protected error constructors    ----------------------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinElement(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }

    // ----------  Internal error constructors    -----------------
    [ExcludeFromCodeCoverage]
    protected SqlJoinElement(Sequence<PlainAtom> text)
      : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlJoinElement(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected SqlJoinElement(PlainAtom node)
      : base(node) {
    }

    #endregion ////// /////////////// //////// ////////////
  } // of class SqlJoinElement

} // of namespace Miberia.AnsiSql.AST
