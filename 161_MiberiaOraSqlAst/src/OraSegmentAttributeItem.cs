/*
 * Abstract base for items of a segment attributes clause. It declares no members and only forwards
 * each constructor form to OraClause. Subclasses such as OraTablespaceClause get the plain,
 * located, error and text-based construction paths through it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	#region --- [OraSegmentAttributeItem AST node class] ---

	/// <summary>
	///  Abstract node class for segment_attributes_clause's items.  
	/// </summary>
	public abstract class OraSegmentAttributeItem : OraClause


	{ public const string NodeName = "SegmentAttributeItem";

		 /// <summary>
		 /// The int argument only selects this overload. It calls base(0), which is the form the
		 /// concrete nodes' filler constructors reach.
		 /// </summary>
		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributeItem(int __filler) : base(0)
		 {			
		 }
		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributeItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributeItem(Sequence<PlainAtom> text) : base(text)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributeItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		 {
		 }

		 [ExcludeFromCodeCoverage]
		 protected OraSegmentAttributeItem(PlainAtom node) : base(node)
		 {
		 }
	}

	#endregion

}
