// Added: the first commit uses this node class (Db2Emit.CreatePctfree, Db2Constants.Pctfree, the delegate
// provider, the matchers and the parser take it) but does not hold it; written from its callers, in the form of the
// other generated node classes.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	/// <summary>
	/// PCTFREE integer: the free space to leave on each page.
	/// </summary>
	public class Db2Pctfree : Db2Compound
	{
		/// <summary>
		/// Both members are required: the validating constructors reject a null keyword or a null
		/// Value.
		/// </summary>
		public readonly Db2Keyword PCTFREE;
		public readonly SqlLiteralExpr Value;

		public const string NodeName = "Pctfree";

		private static NodeFactory factory;
		private const long uniqueKey = 639276723799143019L;

		/// <summary>
		/// MemberValidation runs inside the this(...) arguments, so a null member throws before any
		/// field is assigned. Otherwise pCTFREE is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2Pctfree(Db2Keyword pCTFREE, SqlLiteralExpr value)
			: this(MemberValidation(pCTFREE, value) ? pCTFREE : null, value, 0)
		{
		}

		/// <summary>
		/// Checks run in declaration order, so only the first missing member is named.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword pCTFREE, SqlLiteralExpr value)
		{
			// For example, a non-null keyword with a null value gives an ArgumentNullException
			// naming "Value".
			string missing =
				pCTFREE == null ? "PCTFREE" :
				value == null ? "Value" :
				null;
			if (missing != null)
			{
				throw new ArgumentNullException(missing, "Db2Pctfree must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int argument only separates this unchecked overload from the validating one.
		/// CreateObject passes 0, so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Pctfree(Db2Keyword pCTFREE, SqlLiteralExpr value, int __filler)
			: base(0)
		{
			PCTFREE = pCTFREE;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal Db2Pctfree(Db2Keyword pCTFREE, SqlLiteralExpr value, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(pCTFREE, value) ? pCTFREE : null, value)
		{
		}

		/// <summary>
		/// isError false marks a well-formed node that also carries its source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Pctfree(ref LocationInfo locationInfo, Db2Keyword pCTFREE, SqlLiteralExpr value)
			: base(ref locationInfo, false)
		{
			PCTFREE = pCTFREE;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		protected Db2Pctfree(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2Pctfree(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error-node constructor: the base gets isError true and PCTFREE and Value stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Pctfree(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2Pctfree(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.Pctfree;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match WriteChildren and CreateObject, and SlotCount must stay 2.
			switch (index)
			{
				case 0:
					return slot.Fill(PCTFREE);
				case 1:
					return slot.Fill(Value);
				default:
					// Any index other than 0 or 1 throws.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created lazily without a lock. A race on first use can build two factories, and the last
		/// assignment is kept.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<Db2Pctfree, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// A copy with the given members changed; null keeps the current value. The fixed tokens are
		/// always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2Pctfree Copy(SqlLiteralExpr value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current Value, so Copy() with no arguments duplicates this
			// node. The keyword always comes from this node.
			var copy = Db2Emit.Instance.CreatePctfree(PCTFREE, value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer visits the keyword as well, so it may swap the keyword
			// too.
			return Db2Emit.Instance.CreatePctfree(ctx.Apply(PCTFREE), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<Db2Pctfree, Builder>
		{
			protected override Db2Pctfree CreateErrorNode(ref LocationInfo location)
			{
				return new Db2Pctfree(ref location);
			}

			protected override Db2Pctfree CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2Pctfree(text);
			}

			public override Builder CreateBuilder(Db2Pctfree node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2Pctfree>
		{
			/// <summary>
			/// The key identifies Db2Pctfree in stored trees and must not clash with the other
			/// exported serializer keys.
			/// </summary>
			public override long Key => uniqueKey;

			protected override void WriteChildren(Db2Pctfree node, SerializerContext ctx)
			{
				// The write order must match the read order in CreateObject.
				ctx.Write(node.PCTFREE);
				ctx.Write(node.Value);
			}

			protected override Db2Pctfree CreateObject(SerializerContext ctx)
			{
				// The filler constructor skips validation.
				return new Db2Pctfree((Db2Keyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2Pctfree>
		{
			/// <summary>
			/// Holds either a plain value or a child builder, as set through the Value property or
			/// the builder methods below.
			/// </summary>
			private Member<SqlLiteralExpr> value;

			public Builder(Db2Pctfree origin = null) : base(origin)
			{
				if (origin != null)
				{
					value.Value = origin.Value;
				}
			}

			public override int TypeId => Db2Constants.Pctfree;

			public SqlLiteralExpr Value
			{
				// In a getter there is no implicit value parameter, so value here is the field.
				get => value.Value;
				// Inside this setter, value is the implicit parameter and shadows the field, which
				// is why the field is reached as this.value. Null is rejected at assignment time.
				set => this.value.SetValue(value ?? throw new ArgumentNullException("value", "Value value can't be null."), this);
			}

			public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Puts a child builder created from the factory into the value member and returns
				// it.
				return GetBuilder(factory, ref value);
			}

			public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				value.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetValueSlot()
			{
				// The proxy binds to the field by ref, so edits through it change this builder
				// directly.
				return CreateMemberProxy(this, builder => ref builder.value);
			}

			protected override Db2Pctfree BuildImpl()
			{
				if (Origin != null)
				{
					// Copy keeps the origin's PCTFREE keyword. If value.GetValue() yields null,
					// Copy falls back to the origin's Value.
					return Origin.Copy(value.GetValue(), CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the value and the builder's comments reach the
					// emitter.
					return Db2Emit.Instance.Pctfree(value.GetValue(), Comments);
				}
				catch (ArgumentNullException exception)
				{
					// A missing member surfaces as ArgumentNullException and is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
