/*
 * Defines a syntax-tree node with two members, an OraKeyword Id and a SqlLiteralExpr Number, which
 * the internal constructors require to be non-null. Slots, Replace and the nested Serializer all
 * visit Id before Number, and the Serializer reads them back in that same order. Copy and the
 * nested Builder can change only Number; Id is carried over from the node being copied. A node
 * built without an origin is emitted by OraEmit.Instance from the Number and the builder's
 * Comments alone.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Ora.Sql.Ast
{
	public class OraXMLSchemaSpecId : OraCompound
	{
		public readonly OraKeyword Id;

		public readonly global::Miberia.AnsiSql.AST.SqlLiteralExpr Number;

		public const string NodeName = "XMLSchemaSpecId";

		private static OraXMLSchemaSpecId.NodeFactory factory;

		/// <summary>
		/// Reported by Serializer.Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723779116770L;

		[ExcludeFromCodeCoverage]
		internal OraXMLSchemaSpecId(OraKeyword id, global::Miberia.AnsiSql.AST.SqlLiteralExpr number) : this(MemberValidation(id, number) ? id : null, number, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword id, global::Miberia.AnsiSql.AST.SqlLiteralExpr number)
		{
			// Id is checked first, so when both members are null the exception names Id.
			string parameterName = null != id ? null != number ? null : "Number" : "Id";
			if (null != parameterName) {
				throw new global::System.ArgumentNullException(parameterName, "OraXMLSchemaSpecId must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores both members unchecked; the int parameter only selects this overload, which
		/// Serializer.CreateObject uses.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecId(OraKeyword id, global::Miberia.AnsiSql.AST.SqlLiteralExpr number, int __filler) : base(0)
		{
			Id = id;
			Number = number;
		}

		[ExcludeFromCodeCoverage]
		internal OraXMLSchemaSpecId(OraKeyword id, global::Miberia.AnsiSql.AST.SqlLiteralExpr number, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(id, number) ? id : null), number)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecId(ref global::Zenletia.Common.AST.LocationInfo locationInfo, OraKeyword id, global::Miberia.AnsiSql.AST.SqlLiteralExpr number) : base(ref locationInfo, false)
		{
			Id = id;
			Number = number;
		}

		/// <summary>
		/// Error-node constructor; Id and Number stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecId(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraXMLSchemaSpecId(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Location-only error node with the error flag set, used by NodeFactory.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraXMLSchemaSpecId(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraXMLSchemaSpecId(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.XMLSchemaSpecId;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Id and slot 1 is Number, matching SlotCount of 2 and the serialization
			// order.
			if (0 == index) {
				return slot.Fill(Id);
			}

			if (1 == index) {
				return slot.Fill(Number);
			}

			throw new global::System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraXMLSchemaSpecId, OraXMLSchemaSpecId.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraXMLSchemaSpecId.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public OraXMLSchemaSpecId Copy(global::Miberia.AnsiSql.AST.SqlLiteralExpr number = default(global::Miberia.AnsiSql.AST.SqlLiteralExpr), global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null number keeps the current Number, and Id always comes from this node. For
			// example, Copy(n) gives the same keyword with the literal n.
			global::Miberia.Ora.Sql.Ast.OraXMLSchemaSpecId copiedElement = global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateXMLSchemaSpecId(Id, ((null != number) ? number : Number));
			TrackCopy(copiedElement, trackerTokenSource);
			return copiedElement;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both members go through the replacer, unlike Copy, so Id can change here.
			return OraEmit.Instance.CreateXMLSchemaSpecId(ctx.Apply<OraKeyword>(Id), ctx.Apply<global::Miberia.AnsiSql.AST.SqlLiteralExpr>(Number));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraXMLSchemaSpecId, OraXMLSchemaSpecId.Builder>
		{
			protected override OraXMLSchemaSpecId CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
			{
				return new OraXMLSchemaSpecId(ref location);
			}

			protected override OraXMLSchemaSpecId CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraXMLSchemaSpecId(text);
			}

			public override OraXMLSchemaSpecId.Builder CreateBuilder(OraXMLSchemaSpecId node)
			{
				return new OraXMLSchemaSpecId.Builder(node);
			}
		}

		[Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraXMLSchemaSpecId>
		{
			public override long Key
			{
				get
				{
					return OraXMLSchemaSpecId.uniqueKey;
				}
			}

			protected override void WriteChildren(OraXMLSchemaSpecId node, SerializerContext ctx)
			{
				// Id is written before Number, and CreateObject reads in the same order, so the
				// two methods must change together.
				ctx.Write<OraKeyword>(node.Id);
				ctx.Write<global::Miberia.AnsiSql.AST.SqlLiteralExpr>(node.Number);
			}

			protected override OraXMLSchemaSpecId CreateObject(SerializerContext ctx)
			{
				// Reads the two children back with casts in write order and skips the null check
				// by using the filler constructor.
				return new OraXMLSchemaSpecId((OraKeyword)ctx.Read(), (global::Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraXMLSchemaSpecId>
		{
			/// <summary>
			/// Only Number is editable; this builder keeps no Id.
			/// </summary>
			private BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlLiteralExpr> number;

			public Builder(OraXMLSchemaSpecId origin = null) : base(origin)
			{
				if (null != origin) {
					// Seeds Number from the origin so that building without changes copies the
					// origin's literal.
					number.Value = origin.Number;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.XMLSchemaSpecId;
				}
			}

			public global::Miberia.AnsiSql.AST.SqlLiteralExpr Number
			{
				get
				{
					return number.Value;
				}
				set
				{
					// Null is refused even when an origin exists, unlike the ElementItem setter in
					// the element-item builder.
					number.SetValue(value ?? throw new global::System.ArgumentNullException("value", "Number value can't be null."), this);
				}
			}

			public TBuilder GetNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// The member is passed by reference so GetBuilder acts on this builder's own
				// field.
				return GetBuilder(factory, ref number);
			}

			public void SetNumberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlLiteralExpr
			{
				number.SetBuilder(builder, this);
			}

			public MemberProxy<global::Miberia.AnsiSql.AST.SqlLiteralExpr> GetNumberSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes this
				// builder's number member.
				return CreateMemberProxy<OraXMLSchemaSpecId.Builder, global::Miberia.AnsiSql.AST.SqlLiteralExpr>(this, (OraXMLSchemaSpecId.Builder b) => ref b.number);
			}

			protected override OraXMLSchemaSpecId BuildImpl()
			{
				if (null != Origin) {
					// The value of number.GetValue() goes to Copy, where a null result keeps the
					// origin's Number.
					return Origin.Copy(number.GetValue(), CopyTrackerToken);
				}

				try {
					// Without an origin, only Number and the builder's Comments are supplied; this
					// builder does not set Id.
					return OraEmit.Instance.XMLSchemaSpecId(number.GetValue(), Comments);
				} catch (global::System.ArgumentNullException parameterException) {
					// Turns an ArgumentNullException raised while emitting into the builder's
					// missing-member exception.
					throw GetMissingMemberException(parameterException);
				}
			}
		}
	}
}
