/*
 * Abstract base for time zone specifier nodes, with no members of its own. Its constructors
 * forward to SqlCompound with two exceptions: the int overload ignores its argument and passes 0,
 * and the location-only overload always passes isError true, which makes an error node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
  public abstract partial class SqlTimeZoneSpecifier : SqlCompound {
	  
	  
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneSpecifier(int __filler) : 
			  base(0)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneSpecifier(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
			  base(ref locationInfo, isError)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneSpecifier(Sequence<PlainAtom> text) : 
			  base(text)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneSpecifier(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			  base(ref locationInfo, true)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneSpecifier(PlainAtom node) : 
			  base(node)
	  {
	  }

	      public const string NodeName = "TimeZoneSpecifier";
  }
}
