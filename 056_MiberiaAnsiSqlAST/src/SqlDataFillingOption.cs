namespace Miberia.AnsiSql.AST
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Miberia.Assessment.AssessmentMode;

	/// <summary>View Option Node</summary>
	public abstract class SqlDataFillingOption : SqlCompound, ISqlViewOption
	{
		/// <summary>Node name</summary>
		public const string NodeName = "DataFillingOption";

		/// <summary>Constructor.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlDataFillingOption(int __filler)
			: base (0)
		{
		}

		/// <summary>Constructor (this one is used to represent errors).</summary>
		/// <param name="locationInfo">Location information.</param>
		/// <param name="isError">Indicates if this is an error node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataFillingOption(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="text">Node text.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataFillingOption(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>Constructor (this one is used to represent errors).</summary>
		/// <param name="locationInfo">Location information.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataFillingOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="node">Node information.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataFillingOption(PlainAtom node)
			: base(node)
		{
		}
	}
}
