/*
 * Declares the abstract base for nodes that fill the namespace-or-no position. It ties them to the
 * T12Data language services and marks them as T12Data AST nodes that can be used as SQL
 * post-arguments. Its constructors mirror the checked, error and raw-text forms that subclasses
 * such as TdNamespaceXML chain to.
 */
namespace Miberia.T12Data.Sql.Ast
{
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;
  
  public abstract class TdNamespaceOrNo : SqlCompound, IT12DataAst, ISqlPostArgument
  {
    public const string NodeName = "NamespaceOrNo";
    /// <summary>
    /// Set by the static constructor from TdLanguageServices.InitToken and read in every
    /// constructor, so subclasses without their own copy still read it through this base.
    /// </summary>
    private static readonly Nil InitToken;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceOrNo(int __filler) : base(0)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceOrNo(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceOrNo(Sequence<PlainAtom> text) : base(text)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceOrNo(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
      Nil _ = InitToken;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] protected TdNamespaceOrNo(PlainAtom node) : base(node)
    {
      Nil _ = InitToken;
    }

    /// <summary>
    /// Subtypes inherit this answer unless they override it.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()] public override LanguageServices Services
    {
      get
      {
        return TdLanguageServices.Instance;
      }
    }

    static TdNamespaceOrNo()
    {
      InitToken = TdLanguageServices.InitToken;
    }
  }
}
