/*
 * Abstract base for the opening part of an UPDATE statement. It has no children and only forwards
 * its plain, located, error and raw-text constructors to SqlCompound, so subclasses can create
 * each kind of node.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
	public abstract class SqlUpdateStart : SqlCompound 
	{
		public const string NodeName = "UpdateStart";

	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStart(int __filler):base(0)
		{
		}
		
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStart(Sequence<PlainAtom> text)
			: base(text)
		{
		}

	    /// <summary>
	    /// This located constructor always marks the node as an error by passing true.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStart(ref LocationInfo locationInfo)
			: base(ref locationInfo,true)
		{
		}

	    [ExcludeFromCodeCoverage]
		protected SqlUpdateStart(PlainAtom node)
			: base(node)
		{
		}

	#region Node
	#endregion
	}
}
