/*
 * Abstract base for basic sequence generator option nodes in the SQL syntax tree; it adds no
 * members and passes each of its protected constructors straight to the SqlCompound constructor of
 * the same shape, so derived nodes can use every base construction path.
 */
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST {
 /// <summary>
 /// NS: Miberia.AnsiSql.Ast
 /// <br/>
 /// AT: BasicSequenceGeneratorOption
 /// </summary>
 public abstract class SqlBasicSequenceGeneratorOption : SqlCompound, ISqlCommonSequenceGeneratorOption
 {
  public const string NodeName = "BasicSequenceGeneratorOption";
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlBasicSequenceGeneratorOption(int __filler)
		: base(0)
		{
		}
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlBasicSequenceGeneratorOption(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
		}
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlBasicSequenceGeneratorOption(Sequence<PlainAtom> text)
		: base(text)
		{
		}
  /// <summary>
  /// Passes true for isError, so any node made through this overload is flagged as an error node.
  /// </summary>
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlBasicSequenceGeneratorOption(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}
  [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
  protected SqlBasicSequenceGeneratorOption(PlainAtom node)
		: base(node)
		{
		}
 }
}
