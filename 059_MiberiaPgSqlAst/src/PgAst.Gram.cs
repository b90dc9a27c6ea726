/*
 * Declares two PostgreSQL AST node classes, PgEnableDisableReplicaAlways (derived from
 * SqlAlterTableAction) and PgOwnerTo; their fields and logic are in the other partial half. The
 * nested NodeFactory creates error nodes from a location or raw text, and builders seeded from an
 * existing node.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

public partial class PgEnableDisableReplicaAlways : SqlAlterTableAction, IPgAst {
	public const String NodeName = "EnableDisableReplicaAlways";
	/// <summary>
	/// Hides the base Factory; ??= creates the NodeFactory on first read and stores it in the
	/// static field, so later reads reuse one instance.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new static Factory<PgEnableDisableReplicaAlways,Builder> Factory { get { return factory??=new NodeFactory(); } }
	

	[ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<PgEnableDisableReplicaAlways,Builder>
	{
		protected override PgEnableDisableReplicaAlways CreateErrorNode(ref LocationInfo location){ 
			return new(ref location);
		}
		
		protected override PgEnableDisableReplicaAlways CreateErrorNode(Sequence<PlainAtom> text){ 
			return new(text);
		}
		
		public override PgEnableDisableReplicaAlways.Builder CreateBuilder(PgEnableDisableReplicaAlways node){ 
			return new(node);
		}
	}
}
public partial class PgOwnerTo : SqlCompound, ISqlCommonSequenceGeneratorOption, ISqlAlterStatementAction {
	public const String NodeName = "OwnerTo";
}
