/*
 * Models a size-attributes clause as an immutable syntax-tree node with four optional children:
 * autoresize, initial size, increase size and maximum size. Tree walkers reach the children
 * through GetSlot in that fixed order. Replace and Copy rebuild the node through Db2Emit rather
 * than changing it. The nested Serializer writes and reads the four options in the same order. The
 * nested Builder holds mutable values, or child builders, for each member until BuildImpl turns
 * them into a node again.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2SizeAttributes;

	public partial class Db2SizeAttributes: Db2Compound
	{
		/// <summary>
		/// Each of these four members may be absent, and the slot, copy, replace, serializer and
		/// builder code all handle them in this order.
		/// </summary>
		public readonly Option<Db2Autoresize> Autoresize;
		public readonly Option<Db2InitialSize> InitialSize;
		public readonly Option<Db2IncreaseSize> IncreaseSize;
		public readonly Option<Db2Maxsize> MaxSize;
		public const string NodeName = "SizeAttributes";
		/// <summary>
		/// Filled on the first read of the Factory property and reused after that.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the serializer's Key to tag this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723740809174L;

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation()
		{
			// member_name is fixed to null, so the method never throws and always returns true.
			// The ternaries in the constructors that call it therefore always pass autoresize
			// through unchanged.
			string member_name = null;
			if (member_name != null)
				throw new System.ArgumentNullException(member_name, "Db2SizeAttributes must not contain null members.");
			return true;
		}


		/// <summary>
		/// The check runs inside the argument list because a chained constructor call cannot be
		/// preceded by statements; the call then goes on to the unlocated constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2SizeAttributes(Option<Db2Autoresize> autoresize, Option<Db2InitialSize> initialSize, Option<Db2IncreaseSize> increaseSize, Option<Db2Maxsize> maxSize) : this(MemberValidation() ? autoresize : default, initialSize, increaseSize, maxSize, 0) { }

		[ExcludeFromCodeCoverage]
		internal Db2SizeAttributes(Option<Db2Autoresize> autoresize, Option<Db2InitialSize> initialSize, Option<Db2IncreaseSize> increaseSize, Option<Db2Maxsize> maxSize, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? autoresize : default, initialSize, increaseSize, maxSize) { }

		/// <summary>
		/// The trailing int only sets this overload apart from the internal one, and callers pass
		/// 0. This path skips MemberValidation, and the serializer uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SizeAttributes(Option<Db2Autoresize> autoresize, Option<Db2InitialSize> initialSize, Option<Db2IncreaseSize> increaseSize, Option<Db2Maxsize> maxSize, int __filler) : base((0))
		{
			this.Autoresize = autoresize;
			this.InitialSize = initialSize;
			this.IncreaseSize = increaseSize;
			this.MaxSize = maxSize;
		}

		/// <summary>
		/// Passes false as the error flag to the base, so the result is a normal node that carries
		/// a source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2SizeAttributes(ref LocationInfo locationInfo, Option<Db2Autoresize> autoresize, Option<Db2InitialSize> initialSize, Option<Db2IncreaseSize> increaseSize, Option<Db2Maxsize> maxSize) : base(ref locationInfo, false)
		{
			this.Autoresize = autoresize;
			this.InitialSize = initialSize;
			this.IncreaseSize = increaseSize;
			this.MaxSize = maxSize;
		}

		[ExcludeFromCodeCoverage]
		protected Db2SizeAttributes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by the factory to build an error node from raw text; the four members are left at
		/// their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SizeAttributes(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with only a location: true goes to the base as the error flag and all members
		/// stay at their defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2SizeAttributes(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2SizeAttributes(PlainAtom node) : base(node)
		{
		}
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2SizeAttributes;

	public partial class Db2SizeAttributes: Db2Compound
	{
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return Db2Constants.SizeAttributes; }
		}


		/// <summary>
		/// Maps each index to a member in declaration order and lets that Option fill the slot
		/// itself; for example, index 2 fills from IncreaseSize. Any index outside 0 to 3 throws
		/// ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Autoresize.Fill(ref slot);
				case 1: return InitialSize.Fill(ref slot);
				case 2: return IncreaseSize.Fill(ref slot);
				case 3: return MaxSize.Fill(ref slot);

				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		/// <summary>
		/// Created on first access and cached in the static factory field; it produces error nodes
		/// and builders for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<self, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		/// <summary>
		/// A parameter left null keeps the current member, so Copy(maxSize: m) changes only
		/// MaxSize. To drop a member, pass an Option holding no value rather than null. The new
		/// node is passed to TrackCopy before it is returned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public self Copy(Option<Db2Autoresize>? autoresize = null, Option<Db2InitialSize>? initialSize = null, Option<Db2IncreaseSize>? increaseSize = null, Option<Db2Maxsize>? maxSize = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var newNode = Db2Emit.Instance.CreateSizeAttributes((autoresize == null ? this.Autoresize : autoresize.Value), (initialSize == null ? this.InitialSize : initialSize.Value), (increaseSize == null ? this.IncreaseSize : increaseSize.Value), (maxSize == null ? this.MaxSize : maxSize.Value));
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Runs the replacer context over every member in slot order and builds a fresh node from
		/// the results, leaving this node as it was.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSizeAttributes(ctx.Apply(this.Autoresize), ctx.Apply(this.InitialSize), ctx.Apply(this.IncreaseSize), ctx.Apply(this.MaxSize));
		}

		/// <summary>
		/// Supplies error nodes made from a location or from raw text, and builders seeded from an
		/// existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<self, Builder>
		{
			protected override self CreateErrorNode(ref LocationInfo location)
			{
				return new self(ref location);
			}

			protected override self CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new self(text);
			}

			public override Builder CreateBuilder(self node)
			{
				return new Builder(node);
			}
		}
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2SizeAttributes;

	public partial class Db2SizeAttributes: Db2Compound
	{
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so composition can discover it without a
		/// direct reference.
		/// </summary>
		[ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<self>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the four options in slot order, and CreateObject must read them back in
			/// exactly this order.
			/// </summary>
			protected override void WriteChildren(self node, SerializerContext ctx)
			{
				node.Autoresize.Serialize(ctx);
				node.InitialSize.Serialize(ctx);
				node.IncreaseSize.Serialize(ctx);
				node.MaxSize.Serialize(ctx);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the four Read calls consume the options in
			/// the order WriteChildren wrote them. The int overload is used, which skips
			/// MemberValidation.
			/// </summary>
			protected override self CreateObject(SerializerContext ctx)
			{
				return new self(Option<Db2Autoresize>.Read(ctx), Option<Db2InitialSize>.Read(ctx), Option<Db2IncreaseSize>.Read(ctx), Option<Db2Maxsize>.Read(ctx), 0);
			}
		}
	}
}

namespace Miberia.DB2.Sql.Ast
{
	using self = Miberia.DB2.Sql.Ast.Db2SizeAttributes;

	public partial class Db2SizeAttributes: Db2Compound
	{
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<self>
		{
			/// <summary>
			/// When seeded from a node, only members that hold a value are copied, so absent
			/// options stay unset in the builder.
			/// </summary>
			public Builder(self origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Autoresize.HasValue)
						this.autoresize.Value = origin.Autoresize.Value;
					if (origin.InitialSize.HasValue)
						this.initialSize.Value = origin.InitialSize.Value;
					if (origin.IncreaseSize.HasValue)
						this.increaseSize.Value = origin.IncreaseSize.Value;
					if (origin.MaxSize.HasValue)
						this.maxSize.Value = origin.MaxSize.Value;
				}
			}

			public override int TypeId { get { return Db2Constants.SizeAttributes; } }

			/// <summary>
			/// Holds either a plain value or a child builder for this member, and BuildImpl prefers
			/// the child builder's result when one is set.
			/// </summary>
			Zenletia.Common.AST.BaseBuilder.Member<Db2Autoresize> autoresize;
			/// <summary>
			/// Shared by every builder instance and created on the first call to GetAutoresizeSlot.
			/// </summary>
			static MemberAccessor<Db2Autoresize, Builder> autoresizeAccessor;
			public Db2Autoresize Autoresize
			{
				get { return this.autoresize.Value; }
				set { this.autoresize.SetValue(value, this); }
			}
			/// <summary>
			/// Obtains this member's child builder from the given factory through the base
			/// GetBuilder, working on the member field by reference.
			/// </summary>
			public TBuilder GetAutoresizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: Db2Autoresize
			{
				return GetBuilder(factory, ref this.autoresize);
			}

			public void SetAutoresizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2Autoresize
			{
				this.autoresize.SetBuilder(builder, this);
			}

			public MemberProxy<Db2Autoresize> GetAutoresizeSlot()
			{
				// The accessor lambda returns the member field by reference, so the proxy reads
				// and writes this builder's own storage rather than a copy.
				return CreateMemberProxy(this, autoresizeAccessor ?? (autoresizeAccessor = new MemberAccessor<Db2Autoresize, Builder>(member => ref member.autoresize)));
			}

			Zenletia.Common.AST.BaseBuilder.Member<Db2InitialSize> initialSize;
			static MemberAccessor<Db2InitialSize, Builder> initialSizeAccessor;
			public Db2InitialSize InitialSize
			{
				get { return this.initialSize.Value; }
				set { this.initialSize.SetValue(value, this); }
			}
			public TBuilder GetInitialSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: Db2InitialSize
			{
				return GetBuilder(factory, ref this.initialSize);
			}

			public void SetInitialSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2InitialSize
			{
				this.initialSize.SetBuilder(builder, this);
			}

			public MemberProxy<Db2InitialSize> GetInitialSizeSlot()
			{
				return CreateMemberProxy(this, initialSizeAccessor ?? (initialSizeAccessor = new MemberAccessor<Db2InitialSize, Builder>(member => ref member.initialSize)));
			}

			Zenletia.Common.AST.BaseBuilder.Member<Db2IncreaseSize> increaseSize;
			static MemberAccessor<Db2IncreaseSize, Builder> increaseSizeAccessor;
			public Db2IncreaseSize IncreaseSize
			{
				get { return this.increaseSize.Value; }
				set { this.increaseSize.SetValue(value, this); }
			}
			public TBuilder GetIncreaseSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: Db2IncreaseSize
			{
				return GetBuilder(factory, ref this.increaseSize);
			}

			public void SetIncreaseSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2IncreaseSize
			{
				this.increaseSize.SetBuilder(builder, this);
			}

			public MemberProxy<Db2IncreaseSize> GetIncreaseSizeSlot()
			{
				return CreateMemberProxy(this, increaseSizeAccessor ?? (increaseSizeAccessor = new MemberAccessor<Db2IncreaseSize, Builder>(member => ref member.increaseSize)));
			}

			Zenletia.Common.AST.BaseBuilder.Member<Db2Maxsize> maxSize;
			static MemberAccessor<Db2Maxsize, Builder> maxSizeAccessor;
			public Db2Maxsize MaxSize
			{
				get { return this.maxSize.Value; }
				set { this.maxSize.SetValue(value, this); }
			}
			public TBuilder GetMaxSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder: BaseBuilder, IAstBuilder<TNode> where TNode: Db2Maxsize
			{
				return GetBuilder(factory, ref this.maxSize);
			}

			/// <summary>
			/// Shortcut that passes Db2Maxsize.Factory; of the four members, only MaxSize has this
			/// parameterless overload.
			/// </summary>
			public Db2Maxsize.Builder GetMaxSizeBuilder()
			{
				return GetMaxSizeBuilder<Db2Maxsize, Db2Maxsize.Builder>(Db2Maxsize.Factory);
			}


			public void SetMaxSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2Maxsize
			{
				this.maxSize.SetBuilder(builder, this);
			}

			public MemberProxy<Db2Maxsize> GetMaxSizeSlot()
			{
				return CreateMemberProxy(this, maxSizeAccessor ?? (maxSizeAccessor = new MemberAccessor<Db2Maxsize, Builder>(member => ref member.maxSize)));
			}

			/// <summary>
			/// For each member, a child builder's output wins over a stored value. With an origin
			/// node, all four values are wrapped with Option.New and passed to Copy, so every
			/// member is replaced and the copy is tracked with CopyTrackerToken. Without an origin,
			/// Db2Emit builds a new node, and an ArgumentNullException it raises is rethrown as a
			/// missing-member exception.
			/// </summary>
			protected override self BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(Option.New<Db2Autoresize>(this.autoresize.Builder?.Build() ?? this.autoresize.Value), Option.New<Db2InitialSize>(this.initialSize.Builder?.Build() ?? this.initialSize.Value), Option.New<Db2IncreaseSize>(this.increaseSize.Builder?.Build() ?? this.increaseSize.Value), Option.New<Db2Maxsize>(this.maxSize.Builder?.Build() ?? this.maxSize.Value), trackerTokenSource: this.CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.SizeAttributes(this.autoresize.Builder?.Build() ?? this.autoresize.Value, this.initialSize.Builder?.Build() ?? this.initialSize.Value, this.increaseSize.Builder?.Build() ?? this.increaseSize.Value, this.maxSize.Builder?.Build() ?? this.maxSize.Value);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
