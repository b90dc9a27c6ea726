/*
 * Abstract base for the entries held in a storage clause's Items sequence; OraOptimal and
 * OraPctIncrease derive from it. It adds only a node name and forwards each construction form to
 * OraCompound, so subclasses pick between regular, located, error and raw-text construction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	public abstract class OraStorageClauseItem : OraCompound
	{
		public new const string NodeName = "StorageClauseItem";

		/// <summary>
		/// Regular construction: forwards 0 to the base whatever filler value it receives.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraStorageClauseItem(int __filler)
			: base(0)
		{ }
		[ExcludeFromCodeCoverage]
		protected OraStorageClauseItem(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraStorageClauseItem(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Always marks the node as an error, since isError is passed as true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraStorageClauseItem(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraStorageClauseItem(PlainAtom node)
			: base(node)
		{ }

	}
}
