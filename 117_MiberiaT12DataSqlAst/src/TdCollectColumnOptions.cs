/*
 * Abstract base for collect-column option nodes such as the multiple-data and partition forms. It
 * adds no children of its own. It only forwards each construction mode (plain, located, error or
 * raw text) to TdCompound so that subclasses can chain to it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Runtime.CompilerServices;

namespace Miberia.T12Data.Sql.Ast {
#region partial children
public abstract class TdCollectColumnOptions : TdCompound {
/**
 * The language NodeName.
 */
public new const string NodeName = "CollectColumnOptions";
[ExcludeFromCodeCoverage]
protected TdCollectColumnOptions( int __filler )
: base(0)
{   
}
[ExcludeFromCodeCoverage]
protected TdCollectColumnOptions( ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
: base(ref locationInfo, isError)
{}
[ExcludeFromCodeCoverage]
protected TdCollectColumnOptions(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
: base(text)
{
	
}
/// <summary>
/// The location-only constructor always flags the node as an error.
/// </summary>
[ExcludeFromCodeCoverage]
protected TdCollectColumnOptions(ref Zenletia.Common.AST.LocationInfo locationInfo)
: base(ref locationInfo, true)
{
	
}
[ExcludeFromCodeCoverage]
protected TdCollectColumnOptions(Zenletia.Common.AST.PlainAtom node)
: base(node)
{}
#endregion partial children
}
}
