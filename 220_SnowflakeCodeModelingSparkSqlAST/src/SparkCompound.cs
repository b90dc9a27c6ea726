/*
 * Abstract base for the Spark compound nodes: each construction form (empty, located with an error
 * flag, raw atom text, located error node, single atom) is passed straight to SqlCompound, and
 * SparkLanguageServices.Instance is reported as the services for subclasses that do not override
 * Services.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.BaseBuilder;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
  public abstract class SparkCompound: SqlCompound, ISparkAst, ISparkCompound
  {
    public const string NodeName = "Compound";

    /// <summary>
    /// Copied from SparkLanguageServices.InitToken in the static constructor, so that token is read
    /// before any instance of this type exists; the constructors only read it into a discard.
    /// </summary>
    private static readonly global::Zenletia.Common.Nil InitToken;

    static SparkCompound()
    {
      InitToken = SparkLanguageServices.InitToken;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkCompound(int __filler)
      : base(0)
    {
      _ = InitToken;
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkCompound(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }

    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkCompound(Sequence<PlainAtom> text)
      : base(text)
    {
      _ = InitToken;
    }
    
    /// <summary>
    /// This overload always marks an error node, since isError is passed as true.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkCompound(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      _ = InitToken;
    }
    
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SparkCompound(PlainAtom node)
      : base(node)
    {
      _ = InitToken;
    }

    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get
      {
        return SparkLanguageServices.Instance;
      }
    }
  }
}
