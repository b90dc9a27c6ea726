/*
 * Abstract root for table references in a FROM element, with no members of its own. Each
 * constructor forwards to SqlFromElement, so subclasses choose between a normal node, a located
 * one, or an error node built from text, a location or a PlainAtom.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public abstract class SqlTableReference : SqlFromElement
	{
		public const string NodeName = "TableReference";

		[ExcludeFromCodeCoverage]
		protected SqlTableReference(int __filler)
			: base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableReference(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableReference(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Always passes true for the error flag, so a reference built only from a location is an
		/// error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlTableReference(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlTableReference(PlainAtom node)
			: base(node)
		{
		}
	}
}
