/*
 * Abstract link between SqlBasicSequenceGeneratorOption and cache option nodes such as SqlCache;
 * it declares no members, and each protected constructor forwards its arguments to the base
 * constructor of the same shape.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST {
 /// <summary>
 /// NS: Miberia.AnsiSql.Ast
 /// <br/>
 /// AT: CacheIdentityOption
 /// </summary>
 public abstract class SqlCacheIdentityOption : SqlBasicSequenceGeneratorOption
 {
  public const string NodeName = "CacheIdentityOption";
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlCacheIdentityOption(int __filler)
		: base(0)
		{
		}
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCacheIdentityOption(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCacheIdentityOption(Sequence<PlainAtom> text)
		: base(text)
		{
		}
  /// <summary>
  /// As in the base class, this overload marks the node as an error by passing isError as true.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCacheIdentityOption(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlCacheIdentityOption(PlainAtom node)
		: base(node)
		{
		}
 }
}
