/*
 * Abstract base for time zone option nodes, which SqlTimeZone extends. Each constructor only
 * forwards to SqlCompound. The int overload always passes 0 whatever it receives, and the
 * location-only one passes isError true, so nodes made through it are error nodes.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST {
  public abstract partial class SqlTimeZoneOption : SqlCompound {
	  
	  
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneOption(int __filler) : 
			  base(0)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
			  base(ref locationInfo, isError)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneOption(Sequence<PlainAtom> text) : 
			  base(text)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
			  base(ref locationInfo, true)
	  {
	  }
	  
	  [ExcludeFromCodeCoverage()]
	  protected SqlTimeZoneOption(PlainAtom node) : 
			  base(node)
	  {
	  }

	      public const string NodeName = "TimeZoneOption";
  }
}
