namespace Snowflake.SnowConvert.Python.AST   {
  public abstract class PyWith : global::Snowflake.SnowConvert.Python.AST.PyCompoundStat, global::Snowflake.SnowConvert.Python.AST.IPyScopeStatement
  {
  	public const string NodeName = "With";
  	
  	/// <summary>
  	/// Gets the name of this With scope. It is based on the line number where it is declared
  	/// </summary>
  	/// <param name="locator">The current locator</param>
  	/// <returns>The scope name</returns>
  	public string GetScopeName(global::Zenletia.Common.AST.AstLocatorToken locator)
  	{
  		return $"{this.GetLine(locator)}_WithScopeStat";
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyWith(int __filler) : base(0)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyWith(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyWith(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyWith(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
  	{
  	}
  	
  	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  	protected PyWith(global::Zenletia.Common.AST.PlainAtom node) : base(node)
  	{
  	}
  }
}
