/*
 * Models a grant node holding the four keywords Alter, Any, Mining and Model as immutable children
 * of an Oracle SQL syntax tree, and implements ISqlGrant. The internal constructors reject null
 * children through MemberValidation. The protected filler constructor stores children unchecked,
 * and the serializer uses it. GetSlot, Replace, Copy and the serializer's write and read all use
 * the same child order: Alter, Any, Mining, Model. Reordering one of them means reordering all of
 * them. New nodes come from OraEmit, either directly, through the lazily created NodeFactory, or
 * through Builder.
 */
#region Using directives

using System;
using System.Linq;

using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using MefSerializer = System.ComponentModel.Composition.ExportAttribute;
using ISerializer = Zenletia.Common.Serialization.ISerializerDelegate;

using LexNode = System.UInt32;

#endregion

namespace Miberia.Ora.Sql.Ast
{
	#region Compound OraAlterMiningModelGrant : 

	public class OraAlterMiningModelGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Mining;
		public readonly OraKeyword Model;

		public const string NodeName = "AlterMiningModelGrant";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723779155103L;
		/// <summary>
		/// C# evaluates the first argument first, so MemberValidation runs, and throws on a null
		/// child, before the storing constructor executes. The conditional always yields alter,
		/// because validation only ever returns true.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAlterMiningModelGrant(SqlKeyword alter, SqlKeyword any, OraKeyword mining, OraKeyword model) :
			this(MemberValidation(alter, any, mining, model) ? alter : null, any, mining, model, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, OraKeyword mining, OraKeyword model)
		{
			// Checks members in declaration order and names only the first null one. With alter
			// and model both null, the exception names Alter.
			var memberName =
				alter == null ? "Alter" :
				any == null ? "Any" :
				mining == null ? "Mining" :
				model == null ? "Model" :
				null;

			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "OraAlterMiningModelGrant must not contain null members.");

			return true;
		}
		// fillter is used to get differente methods sigantures
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterMiningModelGrant(SqlKeyword alter, SqlKeyword any, OraKeyword mining, OraKeyword model, int __filler) : base(0)
		{
			// Stores children with no null check. Serializer.CreateObject reaches this path, so
			// deserialized nodes are not validated here.
			this.Alter = alter;
			this.Any = any;
			this.Mining = mining;
			this.Model = model;
		}

		/// <summary>
		/// Validates exactly like the plain constructor, then hands the location to the base as a
		/// non-error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAlterMiningModelGrant(SqlKeyword alter, SqlKeyword any, OraKeyword mining, OraKeyword model, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(alter, any, mining, model) ? alter : null, any, mining, model)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterMiningModelGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, OraKeyword mining, OraKeyword model) : base(ref locationInfo, false)
		{
			this.Alter = alter;
			this.Any = any;
			this.Mining = mining;
			this.Model = model;
		}

		/// <summary>
		/// The following constructors build nodes with all four children left null. A location
		/// alone marks the node as an error through the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterMiningModelGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraAlterMiningModelGrant(Sequence<PlainAtom> text) : base(text) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraAlterMiningModelGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterMiningModelGrant(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AlterMiningModelGrant;

		#region Overrides of CompoundNode

		/// <summary>
		/// Exposes children by position for generic tree walking. Indexes 0 to 3 match SlotCount,
		/// and any other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(Alter),
			1 => slot.Fill(Any),
			2 => slot.Fill(Mining),
			3 => slot.Fill(Model),
			_ => throw new ArgumentException("Index out of bounds")
		};

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		#endregion

		#region NodeFactory

		/// <summary>
		/// Created on first access and cached in the static field. The factory makes error nodes
		/// from a location or a text sequence and wraps existing nodes in a Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraAlterMiningModelGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		private class NodeFactory : Factory<OraAlterMiningModelGrant, Builder>
		{
			protected override OraAlterMiningModelGrant CreateErrorNode(ref LocationInfo location) => new OraAlterMiningModelGrant(ref location);

			protected override OraAlterMiningModelGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterMiningModelGrant(text); 

			public override Builder CreateBuilder(OraAlterMiningModelGrant node) => new Builder(node);
		}
		#endregion

		#region Deepest copy

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAlterMiningModelGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Rebuilds the node through OraEmit from its current children. TrackCopy then records
			// the copy against the optional token source, which may be left null.
			var n = OraEmit.Instance.CreateAlterMiningModelGrant(Alter, Any, Mining, Model);
			TrackCopy(n, trackerTokenSource);
			return n;
		}
		/// <summary>
		/// Passes each child through the replacer context in slot order and emits a new node from
		/// the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.
			CreateAlterMiningModelGrant(
				ctx.Apply<SqlKeyword>(Alter),
				ctx.Apply<SqlKeyword>(Any),
				ctx.Apply<OraKeyword>(Mining),
				ctx.Apply<OraKeyword>(Model)
				);
		#endregion

		#region MefSerializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MefSerializer(typeof(ISerializer))]
		internal class Serializer : CompoundSerializer<OraAlterMiningModelGrant>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Writes children in the exact order CreateObject reads them back. Changing only one
			/// side would cast the wrong keyword into each member.
			/// </summary>
			protected override void WriteChildren(OraAlterMiningModelGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Mining);
				ctx.Write(node.Model);
			}
			protected override OraAlterMiningModelGrant CreateObject(SerializerContext ctx) => new OraAlterMiningModelGrant(
				(SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		}
		#endregion

		#region Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterMiningModelGrant>
		{
			public Builder(OraAlterMiningModelGrant origin = null) : base(origin) {}

			public override int TypeId => OraConstants.AlterMiningModelGrant;

			/// <summary>
			/// An origin node takes priority and is copied with the builder's tracker token.
			/// Otherwise the node is emitted from the collected comments. A missing member then
			/// raises ArgumentNullException, which GetMissingMemberException turns into the
			/// builder's own error.
			/// </summary>
			protected override OraAlterMiningModelGrant BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return OraEmit.Instance.AlterMiningModelGrant(Comments);
				}
				catch (ArgumentNullException exc)
				{
					throw GetMissingMemberException(exc);
				}
			}
		}
		#endregion

	}

	#endregion

}
