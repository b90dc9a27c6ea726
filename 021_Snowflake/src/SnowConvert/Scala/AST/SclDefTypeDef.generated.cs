using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

// Auto-generated code, do not change.
namespace Snowflake.SnowConvert.Scala.AST
{
	/// <summary>
	/// Represents the node {DefTypeDef=type DefTypeId TypeDef}.
	/// </summary>
	public partial class SclDefTypeDef
	{
		/// <summary>
		/// The node name used in a path expression.
		/// </summary>
		public const string NodeName = "DefTypeDef";
		/// <summary>
		/// Data member mapped to / Type =“type”/
		/// </summary>
		public readonly SclKeyword Type;
		/// <summary>
		/// Data member mapped to TypeDef=/SclTypeDef/
		/// </summary>
		public readonly SclTypeDef TypeDef;
		/// <summary>
		/// Initializes an instance of the class <see cref="SclDefTypeDef"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclDefTypeDef(SclKeyword type, SclTypeDef typeDef)
			: this(MemberValidation(type, typeDef) ? type : null, typeDef, 0)
		{
		}
		/// <summary>
		/// Checks Type before TypeDef; when both are null only "Type" is reported.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SclKeyword type, SclTypeDef typeDef)
		{
			{
				string memberName = 
					null == type ? "Type" : 
					null == typeDef ? "TypeDef" :
				null;
				if(null != memberName) { throw new ArgumentNullException(memberName, "SclDefTypeDef must not contain null members."); }
			}
			return true;
		}
		/// <summary>
		/// The int parameter only separates this unvalidated overload; it is used where the members
		/// are already checked or come from serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDefTypeDef(SclKeyword type, SclTypeDef typeDef, int __filler)
			: base(0)
		{
			this.Type = type;
			this.TypeDef = typeDef;
		}
		[ExcludeFromCodeCoverage]
		internal SclDefTypeDef(SclKeyword type, SclTypeDef typeDef, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(type, typeDef) ? type : null, typeDef)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclDefTypeDef(ref LocationInfo locationInfo, SclKeyword type, SclTypeDef typeDef)
			: base(ref locationInfo, false)
		{
			this.Type = type;
			this.TypeDef = typeDef;
		}
		[ExcludeFromCodeCoverage]
		protected SclDefTypeDef(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SclDefTypeDef(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SclDefTypeDef(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclDefTypeDef(PlainAtom node)
			: base(node)
		{
		}
		/// <summary>
		/// Gets a constant node type that identifies nodes of this type
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.DefTypeDef;
		/// <summary>
		/// Slot order is the keyword first and the type definition second, the same order as the
		/// source text and as serialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(0 == index)
			{
				return slot.Fill(this.Type);
			}
			if(1 == index)
			{
				return slot.Fill(TypeDef);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		private static Factory38 factory;
		/// <summary>
		/// Serializer key for this node type; it must stay stable and unique among the node types.
		/// </summary>
		private const long uniqueKey = 637660330510579561L;
		[ExcludeFromCodeCoverage]
		private class Factory38
			: Factory<SclDefTypeDef
			, SclDefTypeDef.Builder>
		{
			protected override SclDefTypeDef CreateErrorNode(ref LocationInfo location) => new SclDefTypeDef(ref  location);
			protected override SclDefTypeDef CreateErrorNode(Sequence<PlainAtom> text) => new SclDefTypeDef(text);
			public override SclDefTypeDef.Builder CreateBuilder(SclDefTypeDef node) => new SclDefTypeDef.Builder(node);
		}
	}
}
namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclDefTypeDef
	{
		/// <summary>
		/// Gets an instance of the class <see cref="Factory"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SclDefTypeDef, SclDefTypeDef.Builder> Factory =>
			factory ?? (factory = new SclDefTypeDef.Factory38());
		/// <summary>
		/// Replaces a brach in a new instance of <see cref="SclDefTypeDef"/> replacing the old data members with the given parameters if it is not <c>null</c>.
		/// </summary>
		/// <param name="typeDef">New value for <see cref="TypeDef"/> or <c>null</c> to leave it unchanged.</param>
		/// <returns>A new instance of <see cref="SclDefTypeDef"/>.</returns>
		[ExcludeFromCodeCoverage]
		public SclDefTypeDef Copy(SclTypeDef typeDef = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// The "type" keyword is always taken from this node; only the type definition can be
			// replaced through Copy.
			var result = SclEmit.Instance.CreateDefTypeDef(this.Type, typeDef ?? this.TypeDef);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}
		/// <summary>
		/// Both children go through the replacer, including the keyword, unlike Copy, which never
		/// swaps the keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateDefTypeDef(ctx.Apply<SclKeyword>(this.Type), ctx.Apply<SclTypeDef>(this.TypeDef));
	}
}
namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclDefTypeDef
	{
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: Compound.CompoundSerializer<SclDefTypeDef>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SclDefTypeDef node, SerializerContext ctx)
			{
				ctx.Write<SclKeyword>(node.Type);
				ctx.Write<SclTypeDef>(node.TypeDef);
			}
			/// <summary>
			/// Must read in the order WriteChildren writes: keyword first, then type definition.
			/// </summary>
			protected override SclDefTypeDef CreateObject(SerializerContext ctx) => new SclDefTypeDef(/* Type */ (SclKeyword)ctx.Read(),/* TypeDef */ (SclTypeDef)ctx.Read(),0);
		}
		/// <summary>
		/// Represents a constructor able to have any mutation in <see cref="SclDefTypeDef"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder
		: CompoundBuilder<SclDefTypeDef>
		{
			/// <summary>
			/// Initializes a new instance of the class <see cref="SclDefTypeDef"/>.
			/// </summary>
			/// <param name="origin">A node of type <see cref="SclDefTypeDef"/> or <c>null</c> to create a new one.</param>
			public Builder(SclDefTypeDef origin=null)
			: base(origin)
			{
				// The builder exposes only TypeDef; the keyword is never copied into the builder.
				if (null != origin)
				{
					this.typeDef.Value = origin.TypeDef;
				}
			}
			public override int TypeId => SclConstants.DefTypeDef;
			private Member<SclTypeDef> typeDef;
			/// <summary>
			/// Gets or sets the member of the node type <see cref="SclTypeDef"/>.
			/// </summary>
			public SclTypeDef TypeDef
			{
				get => typeDef.Value;
				set => typeDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TypeDef value can't be null."), this);
			}
			/// <summary>
			/// Gets the member <see cref="TypeDef"/> with a builder allowing all its mutations.
			/// </summary>
			/// <typeparam name="TNode">The type of node for the <see cref="SclTypeDef"/> member.</typeparam>
			/// <typeparam name="TBuilder">The type of builder for the <see cref="SclTypeDef"/> member.</typeparam>
			/// <param name="factory">The factory of the node type <see cref="SclTypeDef"/>.</param>
			/// <returns>The builder associated with the member.</returns>
			public TBuilder GetTypeDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SclTypeDef
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SclTypeDef, TNode, TBuilder>(factory, ref typeDef);
			/// <summary>
			/// Sets the member <see cref="TypeDef"/> with a builder to allow all its mutations.
			/// </summary>
			/// <typeparam name="TNode">The type of node for the <see cref="SclTypeDef"/> member.</typeparam>
			/// <param name="builder">The builder containing the changes.</param>
			public void SetTypeDefBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SclTypeDef
				=> typeDef.SetBuilder(builder, this);
			private static MemberAccessor<SclTypeDef, SclDefTypeDef.Builder> typeDefAccessor;
			/// <summary>
			/// Gets a <see cref="MemberProxy{SclTypeDef}"/> that represents the slot <see cref="SclTypeDef"/>.
			/// </summary>
			/// <returns>A instance of <see cref="MemberProxy{SclTypeDef}"/>.</returns>
			public MemberProxy<SclTypeDef> GetTypeDefSlot()
				=> CreateMemberProxy(this, typeDefAccessor ?? (typeDefAccessor = new MemberAccessor<SclTypeDef, SclDefTypeDef.Builder>(b => ref b.typeDef)));
			/// <summary>
			/// Builds the compound <see cref="SclDefTypeDef"/>.
			/// </summary>
			/// <returns>A new instance of the class <see cref="SclDefTypeDef"/>.</returns>
			protected override SclDefTypeDef BuildImpl()
			{
				// With an origin, Copy keeps the origin's keyword and attaches copy tracking.
				if(null != base.Origin) return Origin.Copy(typeDef.GetValue(), base.CopyTrackerToken);
				try
				{
					// Without an origin the keyword is not supplied by the builder, and the
					// builder's comments are passed on to the new node.
					return SclEmit.Instance.DefTypeDef(
						typeDef.GetValue(), base.Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
