/*
 * Provides an abstract base for Spark expression nodes whose constructors mirror the base SqlExpr
 * ones, each reading the shared init token, and reports SparkLanguageServices as the language
 * services for every subclass.
 */
namespace Miberia.Spark.Sql.Ast
{
  using System.Diagnostics.CodeAnalysis;
  using Zenletia.Common;
  using Zenletia.Common.AST;
  
  public abstract class SparkExpr : global::Miberia.AnsiSql.AST.SqlExpr
  {
    private static readonly Nil InitToken;
    public const string NodeName = "Expr";
    
    /// <summary>
    /// Reading SparkLanguageServices.InitToken here initializes that class before any Spark
    /// expression node is built; subclasses such as SparkBinaryExpr rely on this instead of keeping
    /// their own copy.
    /// </summary>
    static SparkExpr()
    {
      InitToken = SparkLanguageServices.InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected SparkExpr(int __filler)
    : base(0)
    {
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected SparkExpr(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected SparkExpr(Sequence<PlainAtom> text)
    : base(text)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected SparkExpr(ref LocationInfo locationInfo)
    : base(ref locationInfo, isError: true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected SparkExpr(PlainAtom node)
    : base(node)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return SparkLanguageServices.Instance; }
    }
  }
}
