/*
 * Holds a single SqlExplicitRowValueConstructor child, making it the explicit-constructor form of
 * a row value constructor predicand. Checked constructors reject a null child, while NodeFactory's
 * error constructors and the serializer's unchecked constructor store whatever they are given, or
 * nothing. The Builder holds the child as a value or as a nested builder. BuildImpl either copies
 * an origin node with the builder's child or has SqlEmit create a new node. Copy, Replace and the
 * serializer each produce a new node around one child, because the field is readonly and is never
 * reassigned after construction.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlRowValueConstructorPredicandExplicitRowValueConstructor : SqlRowValueConstructorPredicand
	{
		/// <summary>
		/// Readonly child set once by a constructor; it is null only on nodes made through the
		/// error constructors.
		/// </summary>
		public readonly SqlExplicitRowValueConstructor ExplicitRowValueConstructor;

		/// <summary>
		/// The new modifier hides the base class constant, so the value seen depends on the type
		/// through which NodeName is named.
		/// </summary>
		public new const string NodeName = "RowValueConstructorPredicandExplicitRowValueConstructor";

		/// <summary>
		/// MemberValidation is placed in the argument expression, so it runs before the chained
		/// constructor. It throws for null and otherwise returns true, which leaves the argument
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRowValueConstructorPredicandExplicitRowValueConstructor(SqlExplicitRowValueConstructor explicitRowValueConstructor) : this((!SqlRowValueConstructorPredicandExplicitRowValueConstructor.MemberValidation(explicitRowValueConstructor)) ? null : explicitRowValueConstructor, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExplicitRowValueConstructor explicitRowValueConstructor)
		{
			// The member name doubles as the null marker: a missing child produces an exception
			// whose ParamName is "ExplicitRowValueConstructor".
			string text = (explicitRowValueConstructor == null) ? "ExplicitRowValueConstructor" : null;
			if (text != null)
			{
				throw new ArgumentNullException(text, "SqlRowValueConstructorPredicandExplicitRowValueConstructor must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// This constructor stores the child without checking it. The int parameter is ignored and
		/// only keeps the signature apart from the validating overload, and CreateObject passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandExplicitRowValueConstructor(SqlExplicitRowValueConstructor explicitRowValueConstructor, int __filler) : base(0)
		{
			this.ExplicitRowValueConstructor = explicitRowValueConstructor;
		}

		[ExcludeFromCodeCoverage]
		internal SqlRowValueConstructorPredicandExplicitRowValueConstructor(SqlExplicitRowValueConstructor explicitRowValueConstructor, ref LocationInfo locationInfo) : this(ref locationInfo, (!SqlRowValueConstructorPredicandExplicitRowValueConstructor.MemberValidation(explicitRowValueConstructor)) ? null : explicitRowValueConstructor)
		{
		}

		/// <summary>
		/// Reached from the validated location overload, so isError is false here even though a
		/// location is recorded.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandExplicitRowValueConstructor(ref LocationInfo locationInfo, SqlExplicitRowValueConstructor explicitRowValueConstructor) : base(ref locationInfo, false)
		{
			this.ExplicitRowValueConstructor = explicitRowValueConstructor;
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandExplicitRowValueConstructor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlRowValueConstructorPredicandExplicitRowValueConstructor(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with a location: the base receives isError true, and
		/// ExplicitRowValueConstructor stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlRowValueConstructorPredicandExplicitRowValueConstructor(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		/// <summary>
		/// Wraps a PlainAtom through the base constructor; the child field is left unassigned and
		/// therefore null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandExplicitRowValueConstructor(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.RowValueConstructorPredicandExplicitRowValueConstructor;
			}
		}

		/// <summary>
		/// Slot 0 is the child and is the only valid index, in step with SlotCount of 1. For
		/// example, index 1 throws ArgumentException("Index out of bounds").
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.ExplicitRowValueConstructor);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// The first call creates a NodeFactory and stores it in the static field, and later calls
		/// reuse it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SqlRowValueConstructorPredicandExplicitRowValueConstructor, SqlRowValueConstructorPredicandExplicitRowValueConstructor.Builder> Factory
		{
			get
			{
				return SqlRowValueConstructorPredicandExplicitRowValueConstructor.factory ?? (SqlRowValueConstructorPredicandExplicitRowValueConstructor.factory = new SqlRowValueConstructorPredicandExplicitRowValueConstructor.NodeFactory());
			}
		}

		/// <summary>
		/// A null argument falls back to the current child, so Copy() clones the node and Copy(c)
		/// swaps in c. TrackCopy then records the link from this node to the result, using the
		/// token source if one is supplied.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRowValueConstructorPredicandExplicitRowValueConstructor Copy(SqlExplicitRowValueConstructor explicitRowValueConstructor = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlRowValueConstructorPredicandExplicitRowValueConstructor sqlRowValueConstructorPredicandExplicitRowValueConstructor = SqlEmit.Instance.CreateRowValueConstructorPredicandExplicitRowValueConstructor(explicitRowValueConstructor ?? this.ExplicitRowValueConstructor);
			base.TrackCopy(sqlRowValueConstructorPredicandExplicitRowValueConstructor, trackerTokenSource);
			return sqlRowValueConstructorPredicandExplicitRowValueConstructor;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer maps the child first, and SqlEmit wraps whatever comes back in a new
			// node.
			return SqlEmit.Instance.CreateRowValueConstructorPredicandExplicitRowValueConstructor(ctx.Apply<SqlExplicitRowValueConstructor>(this.ExplicitRowValueConstructor));
		}

		private static SqlRowValueConstructorPredicandExplicitRowValueConstructor.NodeFactory factory;

		/// <summary>
		/// Holds the same literal that the Key property of Serializer returns.
		/// </summary>
		private const long uniqueKey = 639276723486169958L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlRowValueConstructorPredicandExplicitRowValueConstructor, SqlRowValueConstructorPredicandExplicitRowValueConstructor.Builder>
		{
			protected override SqlRowValueConstructorPredicandExplicitRowValueConstructor CreateErrorNode(ref LocationInfo location)
			{
				return new SqlRowValueConstructorPredicandExplicitRowValueConstructor(ref location);
			}

			protected override SqlRowValueConstructorPredicandExplicitRowValueConstructor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlRowValueConstructorPredicandExplicitRowValueConstructor(text);
			}

			public override SqlRowValueConstructorPredicandExplicitRowValueConstructor.Builder CreateBuilder(SqlRowValueConstructorPredicandExplicitRowValueConstructor node)
			{
				return new SqlRowValueConstructorPredicandExplicitRowValueConstructor.Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate for MEF discovery. WriteChildren and CreateObject
		/// must agree on order, which here means one child written and one child read back.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlRowValueConstructorPredicandExplicitRowValueConstructor>
		{
			public override long Key
			{
				get
				{
					return 639276723486169958L;
				}
			}

			protected override void WriteChildren(SqlRowValueConstructorPredicandExplicitRowValueConstructor node, SerializerContext ctx)
			{
				ctx.Write<SqlExplicitRowValueConstructor>(node.ExplicitRowValueConstructor);
			}

			/// <summary>
			/// Casts the value that was read to SqlExplicitRowValueConstructor, so an object of
			/// another type raises InvalidCastException, and then uses the unvalidated constructor.
			/// </summary>
			protected override SqlRowValueConstructorPredicandExplicitRowValueConstructor CreateObject(SerializerContext ctx)
			{
				return new SqlRowValueConstructorPredicandExplicitRowValueConstructor((SqlExplicitRowValueConstructor)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRowValueConstructorPredicandExplicitRowValueConstructor>
		{
			/// <summary>
			/// The member slot for the child; it holds either a plain value or a nested builder
			/// that supplies one at build time.
			/// </summary>
			private BaseBuilder.Member<SqlExplicitRowValueConstructor> explicitRowValueConstructor;

			/// <summary>
			/// An origin seeds the member with its child. With no origin the member starts empty,
			/// and BuildImpl relies on SqlEmit to report the missing child.
			/// </summary>
			public Builder(SqlRowValueConstructorPredicandExplicitRowValueConstructor origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.explicitRowValueConstructor.Value = origin.ExplicitRowValueConstructor;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.RowValueConstructorPredicandExplicitRowValueConstructor;
				}
			}

			public SqlExplicitRowValueConstructor ExplicitRowValueConstructor
			{
				get
				{
					return this.explicitRowValueConstructor.Value;
				}
				set
				{
					// Rejects null with ArgumentNullException before SetValue runs; a null value
					// therefore never reaches the member through this setter.
					this.explicitRowValueConstructor.SetValue(value ?? throw new ArgumentNullException("value", "ExplicitRowValueConstructor value can't be null."), this);
				}
			}

			/// <summary>
			/// Passes the member field by reference, so the base helper works on this builder's own
			/// storage when it returns a typed nested builder.
			/// </summary>
			public TBuilder GetExplicitRowValueConstructorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExplicitRowValueConstructor where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExplicitRowValueConstructor, TNode, TBuilder>(factory, ref this.explicitRowValueConstructor);
			}

			/// <summary>
			/// Hands a nested builder to the member; SetBuilder also receives this builder as the
			/// owner argument.
			/// </summary>
			public void SetExplicitRowValueConstructorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExplicitRowValueConstructor
			{
				this.explicitRowValueConstructor.SetBuilder(builder, this);
			}

			public MemberProxy<SqlExplicitRowValueConstructor> GetExplicitRowValueConstructorSlot()
			{
				// The lambda returns the field by reference, so the proxy reads and writes the
				// field on this builder rather than a copy.
				return BaseBuilder.CreateMemberProxy<SqlRowValueConstructorPredicandExplicitRowValueConstructor.Builder, SqlExplicitRowValueConstructor>(this, (SqlRowValueConstructorPredicandExplicitRowValueConstructor.Builder x) => ref x.explicitRowValueConstructor);
			}

			/// <summary>
			/// If Origin is a node of this type, Copy gets the member's value and keeps the
			/// origin's child when that value is null. Otherwise SqlEmit builds a new node, and an
			/// ArgumentNullException from a missing child is rethrown as the builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlRowValueConstructorPredicandExplicitRowValueConstructor BuildImpl()
			{
				if (base.Origin is SqlRowValueConstructorPredicandExplicitRowValueConstructor)
				{
					return base.Origin.Copy(this.explicitRowValueConstructor.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.RowValueConstructorPredicandExplicitRowValueConstructor(this.explicitRowValueConstructor.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
