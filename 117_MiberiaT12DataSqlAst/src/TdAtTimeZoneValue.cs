/*
 * Abstract base for the value child of an AtTimeZone node. It adds no members of its own; its
 * constructors only forward to TdCompound, so subclasses can create normal nodes, error nodes from
 * a location or raw text, and nodes wrapping an atom.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using PlainAtom = Zenletia.Common.AST.PlainAtom;
using Sequence = Zenletia.Common.AST.Sequence;

namespace Miberia.T12Data.Sql.Ast
{
	
	public abstract class TdAtTimeZoneValue : TdCompound
	{
		public const string NodeName = "AtTimeZoneValue";

		/// <summary>
		/// The int only selects the base constructor for a normal node that is not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZoneValue(int __filler) : base(0)
		{
		}

			
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZoneValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
			
			
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZoneValue(Sequence<PlainAtom> text) 
			: base(text) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZoneValue(ref LocationInfo locationInfo) 
			: base(ref locationInfo, true) 
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdAtTimeZoneValue(PlainAtom node) : base(node) 
		{
		}
	}

}
