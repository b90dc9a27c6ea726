using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Represents a view specification element.
	/// </summary>
	public abstract class SqlViewSpecification: SqlCompound, ISqlViewSpecification
	{
		/// <summary>The node type name.</summary>
		public const string NodeName = "ViewSpecification";

		/// <summary>Constructs a new <see cref="SqlViewSpecification"> node instance.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewSpecification(int __filler)
			: base(0)
		{
		}

		/// <summary>Constructs a new <see cref="SqlViewSpecification"> node instance to represent a nodified syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewSpecification(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlViewSpecification"> node instance to represent a non-parseable syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewSpecification(Sequence<PlainAtom> text)
			: base(text)
		{
			
		}

		/// <summary>Constructs a new <see cref="SqlViewSpecification"> node instance to represent the old version syntax error.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewSpecification(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{

		}

		/// <summary>
		/// Wraps a single plain atom as this node type; concrete view specifications derive from
		/// this base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlViewSpecification(PlainAtom node)
			: base(node)
			{}
	}
}
