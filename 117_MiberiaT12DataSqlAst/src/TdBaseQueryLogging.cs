/*
 * Abstract base for a top-level statement node with three children: a query keyword, a logging
 * keyword and a TdQueryLoggingOn clause. Two constructors set all three children. The others build
 * error, raw-text or atom nodes and leave the children null. Services reports
 * TdLanguageServices.Instance for every subclass, and Copy hands the work to the subclass's
 * CopyBaseQueryLogging.
 */
namespace Miberia.T12Data.Sql.Ast
{
  using Zenletia.Common;
  using Zenletia.Common.AST;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Miberia.AnsiSql.AST;
  using SnowFlake.Common.Script.Ast;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;
  

  
  public abstract class TdBaseQueryLogging : SqlStat, ISqlTopLevelStatement, IT12DataAst
  {
    public readonly SqlKeyword Query;
    public readonly TdKeyword Logging;
    public readonly TdQueryLoggingOn On;

    /// <summary>
    /// Filled by the static constructor from TdLanguageServices.InitToken. Reading it there makes
    /// TdLanguageServices run its type initialization before any node of this kind is used.
    /// </summary>
    private static readonly Nil InitToken;

    static TdBaseQueryLogging()
    {
      InitToken = TdLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected abstract TdBaseQueryLogging CopyBaseQueryLogging(TdQueryLoggingOn on, ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected TdBaseQueryLogging(SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on, int __filler) : base(0)
    {
      _ = InitToken;
      Query = query;
      Logging = logging;
      On = on;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdBaseQueryLogging(ref LocationInfo locationInfo, SqlKeyword query, TdKeyword logging, TdQueryLoggingOn on) : base(ref locationInfo, false)
    {
      _ = InitToken;
      Query = query;
      Logging = logging;
      On = on;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdBaseQueryLogging(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdBaseQueryLogging(Sequence<PlainAtom> text) : base(text)
    {
      _ = InitToken;
    }
    
    [ExcludeFromCodeCoverage]
    protected TdBaseQueryLogging(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TdBaseQueryLogging(PlainAtom node) : base(node)
    {
      _ = InitToken;
    }

    
    /// <summary>
    /// Both arguments default to null and are passed unchanged to the subclass override, which
    /// decides what a null on means.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TdBaseQueryLogging Copy(TdQueryLoggingOn on=null, ICopyTrackerTokenSource trackerTokenSource = null)
      => CopyBaseQueryLogging(on, trackerTokenSource);

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
      get { return TdLanguageServices.Instance; }
    }

    public const string NodeName = "BaseQueryLogging";
  }
}
