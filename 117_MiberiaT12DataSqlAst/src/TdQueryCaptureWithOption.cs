/*
 * Abstract base shared by the query-capture WITH option nodes, such as the verbose and
 * detailed-stat-usage options. It adds no members and forwards each constructor form to
 * TdCompound. The filler form calls base(0), the flagless location form passes true to mark an
 * error node, and the text and PlainAtom forms pass their input straight through.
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
  

  
  public abstract class TdQueryCaptureWithOption : TdCompound
  {
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureWithOption(int __filler) : base(0)
    {
    }
    
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureWithOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }
    
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureWithOption(Sequence<PlainAtom> text) : base(text)
    {

    }
    
    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureWithOption(ref LocationInfo locationInfo): base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected TdQueryCaptureWithOption(PlainAtom node) : base(node)
    {

    }

    public const string NodeName = "QueryCaptureWithOption";
  }
}
