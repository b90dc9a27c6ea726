namespace Miberia.AnsiSql.AST
{
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Miberia.Assessment.AssessmentMode;
	using SnowFlake.Common.Script.Ast;

	/// <summary>Base DCL Node</summary>
	public abstract class SqlDataControlLanguage : SqlStat, ISqlDcl, IScriptTopLevelElement
	{
		/// <summary>Node name</summary>
		public const string NodeName = "DataControlLanguage";

		/// <summary>Constructor.</summary>
		[ExcludeFromCodeCoverage]
		protected SqlDataControlLanguage(int __filler)
			: base (0)
		{
		}

		/// <summary>Constructor (this one is used to represent errors).</summary>
		/// <param name="locationInfo">Location information.</param>
		/// <param name="isError">Indicates if this is an error node.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataControlLanguage(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="text">Node text.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataControlLanguage(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>Constructor (this one is used to represent errors).</summary>
		/// <param name="locationInfo">Location information.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataControlLanguage(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="node">Node information.</param>
		[ExcludeFromCodeCoverage]
		protected SqlDataControlLanguage(PlainAtom node)
			: base(node)
		{
		}
	}
}
