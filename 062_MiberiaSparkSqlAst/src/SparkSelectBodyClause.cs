/*
 * Abstract Spark layer over the base SELECT body clause. It holds no children of its own, and each
 * constructor forwards to the matching base constructor. Every constructor reads the init token,
 * which ensures the Spark language services are initialized, and the Services property ties
 * derived clauses to Spark.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;
using static Miberia.Spark.Sql.Ast.SparkConstants;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Spark.Sql.Ast {

#pragma warning disable 1591

public abstract class SparkSelectBodyClause : SqlSelectBodyClause {
    public const string NodeName = "SelectBodyClause";
  private static readonly Nil InitToken = SparkLanguageServices.InitToken;
  /// <summary>
  /// The __filler value is ignored; 0 is always passed to the base.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkSelectBodyClause(int __filler)
    : base(0) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkSelectBodyClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkSelectBodyClause(Zenletia.Common.AST.Sequence<PlainAtom> text)
    : base(text) {
    _ = InitToken;
  }

  /// <summary>
  /// Always builds an error node, because the base is given isError as true.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected SparkSelectBodyClause(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  protected SparkSelectBodyClause(PlainAtom node)
    : base(node) {
    _ = InitToken;
  }

  [ExcludeFromCodeCoverage]
  public override Zenletia.Common.AST.LanguageServices Services =>
    SparkLanguageServices.Instance;
}
} // namespace
