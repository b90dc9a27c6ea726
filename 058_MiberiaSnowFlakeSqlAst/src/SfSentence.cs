/*
 * Abstract base for Snowflake statement nodes. Every constructor forwards straight to SfCompound,
 * one for each way a node is made: a filler constructor with no location, a located node with an
 * error flag, raw text, an error-only location, and a plain atom.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using SqlCompound = Miberia.AnsiSql.AST.SqlCompound;

namespace Miberia.SnowFlake.Sql.Ast
{
	/// <summary>
	/// Base Sentence Node for SnowFlake.
	/// </summary>
	public abstract class SfSentence : SfCompound
	{
		/// <summary>
		/// The default name for this type of object.
		/// </summary>
		public const string NodeName = "Sentence";

		/// <summary>
		/// The filler argument is ignored and 0 is passed to the base, matching the pattern used by
		/// derived nodes for members-only construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSentence(int __filler)
			: base(0) { }

		[ExcludeFromCodeCoverage]
		protected SfSentence(
			ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected SfSentence(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Always builds an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfSentence(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) { }

		[ExcludeFromCodeCoverage]
		protected SfSentence(PlainAtom node)
			: base(node) { }
	}
}
