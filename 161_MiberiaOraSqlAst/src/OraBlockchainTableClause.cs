/*
 * Abstract base for blockchain table clause nodes. It supplies only the constructor forms that
 * subclasses chain to: a plain one, location-based ones, and error forms built from raw text or a
 * single atom. It adds no members, slots or serializer.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

using static Miberia.Ora.Sql.Ast.OraConstants;
#nullable enable

namespace Miberia.Ora.Sql.Ast {
	/// <summary>
	/// This AST node was created from the Grammar Rule: BLOCKCHAIN_TABLE_CLAUSE.
	/// </summary>
	public abstract class OraBlockchainTableClause : OraCompound {
		public const string NodeName = "BlockchainTableClause";
		[ExcludeFromCodeCoverage]
		protected OraBlockchainTableClause(int __filler) : base(0) { }
		[ExcludeFromCodeCoverage]
		protected OraBlockchainTableClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		[ExcludeFromCodeCoverage]
		protected OraBlockchainTableClause(Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// This location-only form always passes isError as true, so it builds error nodes only.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraBlockchainTableClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraBlockchainTableClause(PlainAtom node) : base(node) { }
	}
}
