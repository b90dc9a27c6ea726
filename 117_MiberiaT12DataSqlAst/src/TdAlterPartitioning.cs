using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
  [ExcludeFromCodeCoverage]
  public abstract class TdAlterPartitioning: SqlCompound, IT12DataAst
  {
    public new const string NodeName = "AlterPartitioning";
    private static readonly Nil InitToken;

    #region Constructors
  

    [ExcludeFromCodeCoverage]
    protected TdAlterPartitioning(int __filler)
      : base(0)

    {
      var _discard = TdAlterPartitioning.InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected TdAlterPartitioning(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError)
    {
      var _discard = TdAlterPartitioning.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterPartitioning(Sequence<PlainAtom> text)
      : base(text){
      var _discard = TdAlterPartitioning.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterPartitioning(ref LocationInfo locationInfo)
      : base(ref locationInfo, true)
    {
      var _discard = TdAlterPartitioning.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdAlterPartitioning(PlainAtom node)
      : base(node) 
    { 
      var _discard = TdAlterPartitioning.InitToken;
    }

    static TdAlterPartitioning()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    #endregion

    #region Methods

    #if !NOLANGUAGESERVICESINTERFACE
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return TdLanguageServices.Instance; }
    }

    #endif 

    #endregion

  }
}
