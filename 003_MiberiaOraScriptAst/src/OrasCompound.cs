/*
 * Abstract base for the Oracle-script compound nodes, tying each of them to
 * OrasLanguageServices.Instance through Services. Every constructor reads the static InitToken,
 * and the static constructor takes that token from OrasLanguageServices, so language-service setup
 * is triggered before any compound node is built.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
	public abstract class OrasCompound : Compound, IOrasCompound
	{
	  public const string NodeName = "Compound";
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCompound(int __filler)
		  : base(0) 
	  { _ = InitToken;}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCompound(ref LocationInfo locationInfo, bool isError)
		  : base(ref locationInfo, isError) { _ = InitToken;}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCompound(Sequence<PlainAtom> text)
		: base(text){ _ = InitToken;}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCompound(ref LocationInfo locationInfo)
		: base(ref locationInfo, true){ _ = InitToken;}
  
	  [ExcludeFromCodeCoverage]
	  protected OrasCompound(PlainAtom node)
		: base(node){ _ = InitToken;}
  
	  /// <inheritdoc/>
	  [ExcludeFromCodeCoverage]
	  public override LanguageServices Services { get { return OrasLanguageServices.Instance; } }
  
	  /// <summary>
	  /// Reading OrasLanguageServices.InitToken here forces that type's static initialization when
	  /// this class is first used.
	  /// </summary>
	  static OrasCompound() => InitToken = OrasLanguageServices.InitToken;
	  private static readonly Nil InitToken;
	}
}
