/*
 * Models an At keyword followed by an attribute name as a two-child syntax-tree node whose child
 * order is fixed by GetSlot and SlotCount. Internal constructors validate that neither child is
 * null and delegate to protected ones that assign the fields, and the remaining constructors
 * produce error nodes from a location or raw text. Copy, Replace and the nested Builder each yield
 * new nodes through RSEmit. The Builder holds only the attribute name and takes the keyword from
 * an origin when one is given, and the Serializer writes both children in slot order and reads
 * them back in that order.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
	/// <summary>
	/// Unlike RSApproximatePercentileDiscFunction, its constructors read no init token, and it
	/// overrides neither Services nor Precedence.
	/// </summary>
	public class RSAtAttributeAlias : RSCompound
	{
		public readonly SqlKeyword At;
		public readonly SqlName Attribute;

		public const string NodeName = "AtAttributeAlias";
		/// <summary>
		/// Validation runs in the initializer and either throws or returns true, so at is always
		/// passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal RSAtAttributeAlias(SqlKeyword at, SqlName attribute) : this(MemberValidation(at, attribute) ? at : null, attribute, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword at, SqlName attribute)
		{
			// At is checked before Attribute, so with both null the exception names At.
			string param = at == null ? "At" : attribute == null ? "Attribute" : null;
			if (param != null)
			{
				throw new ArgumentNullException(param, "RSAtAttributeAlias must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// The int parameter only separates this unvalidated overload from the validating one; the
		/// serializer calls it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected RSAtAttributeAlias(SqlKeyword at, SqlName attribute, int __filler) : base(0)
		{
			this.At = at;
			this.Attribute = attribute;
		}
		[ExcludeFromCodeCoverage]
		internal RSAtAttributeAlias(SqlKeyword at, SqlName attribute, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(at, attribute) ? at : null, attribute)
		{
		}

		[ExcludeFromCodeCoverage]
		protected RSAtAttributeAlias(ref LocationInfo locationInfo, SqlKeyword at, SqlName attribute) : base(ref locationInfo, false)
		{
			this.At = at;
			this.Attribute = attribute;
		}
		[ExcludeFromCodeCoverage]
		protected RSAtAttributeAlias(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal RSAtAttributeAlias(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node for a location, built by NodeFactory; At and Attribute stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal RSAtAttributeAlias(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected RSAtAttributeAlias(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return RSConstants.AtAttributeAlias;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// 0 is the keyword and 1 the name, the same order WriteChildren uses.
			switch (index)
			{
				case 0: return slot.Fill(this.At);
				case 1: return slot.Fill(this.Attribute);
			}
			throw new ArgumentException("Index out of bounds");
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
		public static Factory<RSAtAttributeAlias, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new RSAtAttributeAlias.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		public RSAtAttributeAlias Copy(SqlName attribute = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null attribute keeps the current one, and the At keyword is always reused from
			// this node.
			RSAtAttributeAlias result = RSEmit.Instance.CreateAtAttributeAlias(At, attribute  ?? Attribute);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children pass through the replacer, and the node is rebuilt rather than
			// modified.
			return RSEmit.Instance.CreateAtAttributeAlias(ctx.Apply(this.At), ctx.Apply(this.Attribute));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<RSAtAttributeAlias>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(RSAtAttributeAlias node, SerializerContext ctx)
			{
				ctx.Write(node.At);
				ctx.Write(node.Attribute);
			}

			protected override RSAtAttributeAlias CreateObject(SerializerContext ctx)
			{
				// Children are read in the order they were written, without null validation.
				return new RSAtAttributeAlias((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<RSAtAttributeAlias, Builder>
		{
			protected override RSAtAttributeAlias CreateErrorNode(ref LocationInfo location)
			{
				return new RSAtAttributeAlias(ref location);
			}
			protected override RSAtAttributeAlias CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSAtAttributeAlias(text);
			}
			public override Builder CreateBuilder(RSAtAttributeAlias node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<RSAtAttributeAlias>
		{
			/// <summary>
			/// The keyword is not tracked; it comes from the origin on the copy path of BuildImpl.
			/// </summary>
			private Member<SqlName> attribute;

			public Builder(RSAtAttributeAlias origin = null): base(origin)
			{
				if (origin != null)
				{
					this.attribute.Value = origin.Attribute;
				}
			}

			public override int TypeId { get { return RSConstants.AtAttributeAlias; } }
			/// <summary>
			/// The setter rejects null immediately, so a missing name is caught at assignment.
			/// </summary>
			public SqlName Attribute { get { return this.attribute.Value; } set { this.attribute.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Attribute value can't be null."), this); } }
			public TBuilder GetAttributeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.attribute); }
			public void SetAttributeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName { this.attribute.SetBuilder(builder, this); }
			public MemberProxy<SqlName> GetAttributeSlot() { return CreateMemberProxy<RSAtAttributeAlias.Builder, SqlName>(this, (RSAtAttributeAlias.Builder b) => ref b.attribute); }
			protected override RSAtAttributeAlias BuildImpl()
			{
				// With an origin, the result is a tracked copy that keeps the origin's keyword.
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.attribute.GetValue(), this.CopyTrackerToken);
				}

				// Without an origin, an ArgumentNullException from RSEmit becomes the builder's
				// missing-member exception.
				try
				{
					return RSEmit.Instance.AtAttributeAlias(this.attribute.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw this.GetMissingMemberException(ex);
				}
			}
		}
		/// <summary>
		/// Hides the inherited field so this type keeps its own cached NodeFactory.
		/// </summary>
		new private static NodeFactory factory;

		private const long uniqueKey = 639276723832964148;
	}
}
