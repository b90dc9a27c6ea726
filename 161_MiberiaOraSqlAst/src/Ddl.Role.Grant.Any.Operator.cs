/*
 * Models a grant node made of the three keywords Alter, Any and Operator as an immutable Oracle
 * SQL syntax-tree node implementing ISqlGrant. Internal constructors validate that no child is
 * null before storing it. Protected constructors either store children unchecked, for
 * deserialization, or create error nodes with no children. Slot access, replacement, copying and
 * serialization all follow the child order Alter, Any, Operator. Builder and the cached
 * NodeFactory are the other routes to an instance, and both ultimately rely on OraEmit.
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
	#region Compound OraAlterOperatorGrant : 

	public class OraAlterOperatorGrant : OraCompound, ISqlGrant
	{
		public readonly SqlKeyword Alter;
		public readonly SqlKeyword Any;
		public readonly OraKeyword Operator;

		public const string NodeName = "AlterOperatorGrant";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723779156607L;
		/// <summary>
		/// Arguments are evaluated left to right, so MemberValidation throws on a null child before
		/// any field is assigned. When it returns, the conditional always passes alter through.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAlterOperatorGrant(SqlKeyword alter, SqlKeyword any, OraKeyword @operator) :
			this(MemberValidation(alter, any, @operator) ? alter : null, any, @operator, 0)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword any, OraKeyword @operator)
		{
			// Reports only the first null in the order alter, any, operator. If both any and
			// operator are null, the exception names Any.
			var memberName =
				alter == null ? "Alter" :
				any == null ? "Any" :
				@operator == null ? "Operator" :
				null;

			if (memberName != null)
				throw new System.ArgumentNullException(memberName, "OraAlterOperatorGrant must not contain null members.");

			return true;
		}
		// fillter is used to get differente methods sigantures
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOperatorGrant(SqlKeyword alter, SqlKeyword any, OraKeyword @operator, int __filler) : base(0)
		{
			// No validation happens here. Serializer.CreateObject uses this constructor, so
			// children read from a stream are stored as read.
			this.Alter = alter;
			this.Any = any;
			this.Operator = @operator;
		}

		/// <summary>
		/// Same null check as the plain constructor, with the location forwarded to the base as a
		/// non-error node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraAlterOperatorGrant(SqlKeyword alter, SqlKeyword any, OraKeyword @operator, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(alter, any, @operator) ? alter : null, any, @operator)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOperatorGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword any, OraKeyword @operator) : base(ref locationInfo, false)
		{
			this.Alter = alter;
			this.Any = any;
			this.Operator = @operator;
		}

		/// <summary>
		/// The constructors below leave Alter, Any and Operator null. The location-only one flags
		/// the node as an error through the base.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOperatorGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraAlterOperatorGrant(Sequence<PlainAtom> text) : base(text) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraAlterOperatorGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraAlterOperatorGrant(PlainAtom node) : base(node) {}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.AlterOperatorGrant;

		#region Overrides of CompoundNode

		/// <summary>
		/// Maps positions 0 to 2 to the children for generic traversal, matching SlotCount of 3.
		/// Index 3 or higher throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) => index switch
		{
			0 => slot.Fill(Alter),
			1 => slot.Fill(Any),
			2 => slot.Fill(this.Operator),
			_ => throw new ArgumentException("Index out of bounds")
		};

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		#endregion

		#region NodeFactory

		/// <summary>
		/// Lazily creates the factory once and keeps it in the static field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraAlterOperatorGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

		private class NodeFactory : Factory<OraAlterOperatorGrant, Builder>
		{
			protected override OraAlterOperatorGrant CreateErrorNode(ref LocationInfo location) => new OraAlterOperatorGrant(ref location);

			protected override OraAlterOperatorGrant CreateErrorNode(Sequence<PlainAtom> text) => new OraAlterOperatorGrant(text); 

			public override Builder CreateBuilder(OraAlterOperatorGrant node) => new Builder(node);
		}
		#endregion

		#region Deepest copy

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraAlterOperatorGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Emits a fresh node from the same three children and registers it through TrackCopy
			// with the optional token source.
			var n = OraEmit.Instance.CreateAlterOperatorGrant(Alter, Any, this.Operator);
			TrackCopy(n, trackerTokenSource);
			return n;
		}
		/// <summary>
		/// Each child goes through the replacer context in slot order before the new node is
		/// emitted.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.
			CreateAlterOperatorGrant(
				ctx.Apply<SqlKeyword>(Alter),
				ctx.Apply<SqlKeyword>(Any),
				ctx.Apply<OraKeyword>(this.Operator)
				);
		#endregion

		#region MefSerializer

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[MefSerializer(typeof(ISerializer))]
		internal class Serializer : CompoundSerializer<OraAlterOperatorGrant>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// The write order here must equal the read order in CreateObject. Otherwise each cast
			/// would receive the wrong keyword.
			/// </summary>
			protected override void WriteChildren(OraAlterOperatorGrant node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Any);
				ctx.Write(node.Operator);
			}
			protected override OraAlterOperatorGrant CreateObject(SerializerContext ctx) => new OraAlterOperatorGrant(
				(SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
		}
		#endregion

		#region Builder

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraAlterOperatorGrant>
		{
			public Builder(OraAlterOperatorGrant origin = null) : base(origin) {}

			public override int TypeId => OraConstants.AlterOperatorGrant;

			/// <summary>
			/// Copies the origin when one is set. Otherwise it emits from the builder's comments
			/// and converts an ArgumentNullException for a missing member through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraAlterOperatorGrant BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(CopyTrackerToken);

				try
				{
					return OraEmit.Instance.AlterOperatorGrant(Comments);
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
