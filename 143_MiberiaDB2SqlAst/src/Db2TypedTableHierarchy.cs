/*
 * Declares the abstract base for DB2 typed table hierarchy nodes, such as the UNDER clause, and
 * adds no members of its own. Each constructor only forwards to Db2Compound. The int overload
 * creates ordinary nodes, the other overloads create nodes from a location, text or atom, and the
 * single-LocationInfo overload marks the node as an error.
 */
namespace Miberia.DB2.Sql.Ast
{
	using System.Collections.Immutable;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using Zenletia.Common.AST;
	using static Zenletia.Common.AST.Compound;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Serialization;
	using SnowFlake.Common.Script.Ast;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Represents a typed table hierarchy Rule.
	/// </summary>
	public abstract class Db2TypedTableHierarchy : Db2Compound
	{
		/// <summary>
		/// Represents a DB2 specific node name. Value: TypedTableHierarchy
		/// </summary>
		public const string NodeName = "TypedTableHierarchy";

		[ExcludeFromCodeCoverage]
		protected Db2TypedTableHierarchy(int __filler) : base(0)
		{		}


		[ExcludeFromCodeCoverage]
		protected Db2TypedTableHierarchy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{		}

		[ExcludeFromCodeCoverage]
		protected Db2TypedTableHierarchy(Sequence<PlainAtom> text) : base(text)
		{		}

		[ExcludeFromCodeCoverage]
		protected Db2TypedTableHierarchy(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{		}

		[ExcludeFromCodeCoverage]
		protected Db2TypedTableHierarchy(PlainAtom node) : base(node)
		{		}
	}
}
