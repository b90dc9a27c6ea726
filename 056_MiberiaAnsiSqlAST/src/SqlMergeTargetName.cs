using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// Names the MERGE target by a plain name. It implements ISqlReferencedElement, so GetName
	/// exposes the name it refers to.
	/// </summary>
	public class SqlMergeTargetName : SqlMergeTarget, ISqlReferencedElement
	{
		public readonly SqlName Name;

		public const string NodeName = "MergeTargetName";

		/// <summary>
		/// The factory.
		/// </summary>
		private static SqlMergeTargetName.NodeFactory factory;

		/// <summary>
		/// Builds error nodes from a location or from raw text, and builders from existing nodes,
		/// for use by the shared Factory.
		/// </summary>
		private class NodeFactory : Factory<SqlMergeTargetName, Builder>
		{
			protected override SqlMergeTargetName CreateErrorNode(ref LocationInfo location)
			{
				return new SqlMergeTargetName(ref location);
			}
			protected override SqlMergeTargetName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlMergeTargetName(text);
			}
			public override Builder CreateBuilder(SqlMergeTargetName node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// The serialization unique key identifier.
		/// All the classes must have a different one.
		/// It cannot be changed between versions.
		/// </summary>
		private const long uniqueKey = 639276723486050201L;

		/// <summary>
		/// The serializer class.
		/// It is in charge of writing and reading the nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlMergeTargetName>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(SqlMergeTargetName node, SerializerContext ctx)
			{
				ctx.Write<SqlName>(node.Name);
			}
			protected override SqlMergeTargetName CreateObject(SerializerContext ctx)
			{
				// Reads the children in the order WriteChildren wrote them. It goes through the
				// filler constructor, which skips the null check and sets no source location.
				return new SqlMergeTargetName((SqlName)ctx.Read(), __filler: 0);
			}
		}

		public ISqlName GetName()
		{
			return Name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlMergeTargetName(SqlName name)
			: this(
				MemberValidation(name) ? name : null,
				__filler:
					0)
		{ }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlName name)
		{
			// Checks the only child. A null name throws ArgumentNullException with "Name" as the
			// parameter, so no valid node ever holds a null Name.
			string memberName = name is null ? "Name" : null;
			if (memberName != null)
				throw new ArgumentNullException(
					memberName,
					"SqlMergeTargetName must not contain null members.");
			return true;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetName(SqlName name, int __filler)
			: base(0)
		{
			Name = name;
		}
		[ExcludeFromCodeCoverage]
		internal SqlMergeTargetName(SqlName name, ref LocationInfo locationInfo)
			: this(
				ref locationInfo,
				MemberValidation(name) ? name : null)
		{ }
		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// Use only for manually creating constructors.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetName(ref LocationInfo locationInfo, SqlName name)
			: base(ref locationInfo, isError: false)
		{
			Name = name;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeTargetName(Sequence<PlainAtom> text)
			: base(text)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlMergeTargetName(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="SqlMergeTargetName"/> class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlMergeTargetName(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return (int)SqlConstants.MergeTargetName; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is the only child, which matches SlotCount of 1. Any other index throws.
			switch(index) 
			{
			case 0:
				return slot.Fill(Name);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		public static Factory<SqlMergeTargetName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		[ExcludeFromCodeCoverage]
		public SqlMergeTargetName Copy(
			SqlName name = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SqlEmit.Instance.CreateMergeTargetName(
				name ?? Name);
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from the replaced child; the location and tracking that Copy
			// applies are not carried over here.
			return SqlEmit.Instance.CreateMergeTargetName( ctx.Apply<SqlName>(Name));
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlMergeTargetName>
		{
			public Builder(SqlMergeTargetName origin = null)
				: base(origin)
			{
				if (origin is object)
				{
					this.name.Value = origin.Name;
				}
			}

			public override int TypeId { get { return (int)SqlConstants.MergeTargetName; } }

			public SqlName Name
			{
				get { return this.name.Value; }
				set
				{
					// The setter rejects null, so an unset name can only come from a builder that
					// started without an origin.
					this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
				}
			}
			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as BaseBuilder.IBaseBuilder).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy<Builder, SqlName>(this, new BaseBuilder.MemberAccessor<SqlName, Builder>((Builder builder) => ref builder.name));
			}

			private BaseBuilder.Member<SqlName> name;


			protected override SqlMergeTargetName BuildImpl()
			{
				// With no origin the node is emitted from scratch, and a missing Name becomes the
				// builder's missing-member error. With an origin it is copied, so copy tracking is
				// kept.
				if (this.Origin is null)
					try
					{
						return SqlEmit.Instance.MergeTargetName(
							this.name.GetValue());
					}
					catch (ArgumentNullException e)
					{ throw this.GetMissingMemberException(e); }
				else
				{
					return this.Origin.Copy(
						this.name.GetValue(), this.CopyTrackerToken);
				}
			}
		}
	}
}
