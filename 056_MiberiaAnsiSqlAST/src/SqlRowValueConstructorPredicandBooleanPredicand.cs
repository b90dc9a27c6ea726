/*
 * Wraps a single SqlExpr child, BooleanPredicand, as one form of row value constructor predicand.
 * Nodes come from the validating constructors, the serializer, or the error paths of NodeFactory.
 * The mutable Builder collects the child, either directly or through a nested builder. BuildImpl
 * then either copies an origin node with that child or asks SqlEmit for a new node. Because the
 * field is readonly, Copy, Replace and deserialization all build a new node from the child instead
 * of changing an existing one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	public class SqlRowValueConstructorPredicandBooleanPredicand : SqlRowValueConstructorPredicand
	{
		public readonly SqlExpr BooleanPredicand;

		/// <summary>
		/// Hides the base NodeName with this subclass's name; code that reads NodeName through the
		/// base type still gets the base value.
		/// </summary>
		public new const string NodeName = "RowValueConstructorPredicandBooleanPredicand";

		/// <summary>
		/// The null check runs while the argument of the chained constructor is evaluated.
		/// MemberValidation throws on null and otherwise returns true, so the argument passes
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlRowValueConstructorPredicandBooleanPredicand(SqlExpr booleanPredicand) : this((!SqlRowValueConstructorPredicandBooleanPredicand.MemberValidation(booleanPredicand)) ? null : booleanPredicand, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr booleanPredicand)
		{
			// For example, a null argument gives ArgumentNullException with ParamName
			// "BooleanPredicand" and the shared message.
			string text = (booleanPredicand == null) ? "BooleanPredicand" : null;
			if (text != null)
			{
				throw new ArgumentNullException(text, "SqlRowValueConstructorPredicandBooleanPredicand must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated path used by Serializer.CreateObject; the int only gives this overload a
		/// signature distinct from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandBooleanPredicand(SqlExpr booleanPredicand, int __filler) : base(0)
		{
			this.BooleanPredicand = booleanPredicand;
		}

		[ExcludeFromCodeCoverage]
		internal SqlRowValueConstructorPredicandBooleanPredicand(SqlExpr booleanPredicand, ref LocationInfo locationInfo) : this(ref locationInfo, (!SqlRowValueConstructorPredicandBooleanPredicand.MemberValidation(booleanPredicand)) ? null : booleanPredicand)
		{
		}

		/// <summary>
		/// The validated location overload ends here with isError false, so the node keeps its
		/// source location but is not an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandBooleanPredicand(ref LocationInfo locationInfo, SqlExpr booleanPredicand) : base(ref locationInfo, false)
		{
			this.BooleanPredicand = booleanPredicand;
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandBooleanPredicand(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlRowValueConstructorPredicandBooleanPredicand(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with a location: isError is fixed to true, and BooleanPredicand stays null,
		/// as it does for the text and PlainAtom overloads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlRowValueConstructorPredicandBooleanPredicand(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlRowValueConstructorPredicandBooleanPredicand(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SqlConstants.RowValueConstructorPredicandBooleanPredicand;
			}
		}

		/// <summary>
		/// Slot 0 is the only slot, which matches SlotCount returning 1; a traversal that asks for
		/// index 1 or higher gets ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.BooleanPredicand);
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

		[ExcludeFromCodeCoverage]
		public static Factory<SqlRowValueConstructorPredicandBooleanPredicand, SqlRowValueConstructorPredicandBooleanPredicand.Builder> Factory
		{
			get
			{
				return SqlRowValueConstructorPredicandBooleanPredicand.factory ?? (SqlRowValueConstructorPredicandBooleanPredicand.factory = new SqlRowValueConstructorPredicandBooleanPredicand.NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps the current child: Copy() duplicates the node, while Copy(e) gives
		/// a node holding e. In both cases TrackCopy links the new node to this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlRowValueConstructorPredicandBooleanPredicand Copy(SqlExpr booleanPredicand = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			SqlRowValueConstructorPredicandBooleanPredicand sqlRowValueConstructorPredicandBooleanPredicand = SqlEmit.Instance.CreateRowValueConstructorPredicandBooleanPredicand(booleanPredicand ?? this.BooleanPredicand);
			base.TrackCopy(sqlRowValueConstructorPredicandBooleanPredicand, trackerTokenSource);
			return sqlRowValueConstructorPredicandBooleanPredicand;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The replacer transforms the child before the new node is emitted, and the original
			// node is not changed.
			return SqlEmit.Instance.CreateRowValueConstructorPredicandBooleanPredicand(ctx.Apply<SqlExpr>(this.BooleanPredicand));
		}

		private static SqlRowValueConstructorPredicandBooleanPredicand.NodeFactory factory;

		private const long uniqueKey = 639276723486168843L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlRowValueConstructorPredicandBooleanPredicand, SqlRowValueConstructorPredicandBooleanPredicand.Builder>
		{
			protected override SqlRowValueConstructorPredicandBooleanPredicand CreateErrorNode(ref LocationInfo location)
			{
				return new SqlRowValueConstructorPredicandBooleanPredicand(ref location);
			}

			protected override SqlRowValueConstructorPredicandBooleanPredicand CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlRowValueConstructorPredicandBooleanPredicand(text);
			}

			public override SqlRowValueConstructorPredicandBooleanPredicand.Builder CreateBuilder(SqlRowValueConstructorPredicandBooleanPredicand node)
			{
				return new SqlRowValueConstructorPredicandBooleanPredicand.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlRowValueConstructorPredicandBooleanPredicand>
		{
			public override long Key
			{
				get
				{
					return 639276723486168843L;
				}
			}

			protected override void WriteChildren(SqlRowValueConstructorPredicandBooleanPredicand node, SerializerContext ctx)
			{
				ctx.Write<SqlExpr>(node.BooleanPredicand);
			}

			/// <summary>
			/// Reads the one value written by WriteChildren and casts it to SqlExpr. The
			/// unvalidated constructor stores it without calling MemberValidation.
			/// </summary>
			protected override SqlRowValueConstructorPredicandBooleanPredicand CreateObject(SerializerContext ctx)
			{
				return new SqlRowValueConstructorPredicandBooleanPredicand((SqlExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlRowValueConstructorPredicandBooleanPredicand>
		{
			/// <summary>
			/// Holds either a direct value or a nested builder for the child. When an origin is
			/// given, the constructor seeds it with that origin's child, so an edited builder
			/// starts from the existing value.
			/// </summary>
			private BaseBuilder.Member<SqlExpr> booleanPredicand;

			public Builder(SqlRowValueConstructorPredicandBooleanPredicand origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.booleanPredicand.Value = origin.BooleanPredicand;
				}
			}

			public override int TypeId
			{
				get
				{
					return SqlConstants.RowValueConstructorPredicandBooleanPredicand;
				}
			}

			public SqlExpr BooleanPredicand
			{
				get
				{
					return this.booleanPredicand.Value;
				}
				set
				{
					// A null value throws ArgumentNullException before SetValue runs; SetValue
					// also receives this builder.
					this.booleanPredicand.SetValue(value ?? throw new ArgumentNullException("value", "BooleanPredicand value can't be null."), this);
				}
			}

			/// <summary>
			/// Passes the member field by reference, so the base helper can read and update this
			/// builder's storage in place instead of a copy.
			/// </summary>
			public TBuilder GetBooleanPredicandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.booleanPredicand);
			}

			public void SetBooleanPredicandBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				this.booleanPredicand.SetBuilder(builder, this);
			}

			/// <summary>
			/// The ref-returning lambda lets the proxy reach the field itself on this builder, not
			/// a snapshot of its value.
			/// </summary>
			public MemberProxy<SqlExpr> GetBooleanPredicandSlot()
			{
				return BaseBuilder.CreateMemberProxy<SqlRowValueConstructorPredicandBooleanPredicand.Builder, SqlExpr>(this, (SqlRowValueConstructorPredicandBooleanPredicand.Builder x) => ref x.booleanPredicand);
			}

			/// <summary>
			/// With an origin of this type, Copy receives the member's current value and falls back
			/// to the origin's child when that value is null. Without an origin, SqlEmit builds the
			/// node, and an ArgumentNullException for a missing child becomes the builder's
			/// missing-member exception.
			/// </summary>
			protected override SqlRowValueConstructorPredicandBooleanPredicand BuildImpl()
			{
				if (base.Origin is SqlRowValueConstructorPredicandBooleanPredicand)
				{
					return base.Origin.Copy(this.booleanPredicand.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return SqlEmit.Instance.RowValueConstructorPredicandBooleanPredicand(this.booleanPredicand.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
