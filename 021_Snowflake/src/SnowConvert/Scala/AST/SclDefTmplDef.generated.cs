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
	/// Represents the node {DefTmplDef=“object”|“class”|“trait”}.
	/// </summary>
	public partial class SclDefTmplDef
	{
		/// <summary>
		/// The node name used in a path expression.
		/// </summary>
		public const string NodeName = "DefTmplDef";
		/// <summary>
		/// Data member mapped to TmplDef=/SclTmplDef/
		/// </summary>
		public readonly SclTmplDef TmplDef;
		/// <summary>
		/// Initializes an instance of the class <see cref="SclDefTmplDef"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclDefTmplDef(SclTmplDef tmplDef)
			: this(MemberValidation(tmplDef) ? tmplDef : null, 0)
		{
		}
		/// <summary>
		/// Runs before the field is assigned, so a null template definition throws
		/// ArgumentNullException naming "TmplDef" and no half-built node is ever created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SclTmplDef tmplDef)
		{
			{
				string memberName = 
					null == tmplDef ? "TmplDef" :
				null;
				if(null != memberName) { throw new ArgumentNullException(memberName, "SclDefTmplDef must not contain null members."); }
			}
			return true;
		}
		/// <summary>
		/// The int parameter only tells this overload apart from the public one; it skips
		/// validation, so the serializer and validated paths reach it with a checked or
		/// already-stored value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDefTmplDef(SclTmplDef tmplDef, int __filler)
			: base(0)
		{
			this.TmplDef = tmplDef;
		}
		[ExcludeFromCodeCoverage]
		internal SclDefTmplDef(SclTmplDef tmplDef, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(tmplDef) ? tmplDef : null)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclDefTmplDef(ref LocationInfo locationInfo, SclTmplDef tmplDef)
			: base(ref locationInfo, false)
		{
			this.TmplDef = tmplDef;
		}
		/// <summary>
		/// Error-node constructors leave TmplDef null, so code reading TmplDef must allow for error
		/// nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclDefTmplDef(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SclDefTmplDef(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal SclDefTmplDef(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		[ExcludeFromCodeCoverage]
		protected SclDefTmplDef(PlainAtom node)
			: base(node)
		{
		}
		/// <summary>
		/// Gets a constant node type that identifies nodes of this type
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.DefTmplDef;
		/// <summary>
		/// Slot 0 is the only child; any other index throws, matching SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(0 == index)
			{
				return slot.Fill(TmplDef);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 1;
		/// <summary>
		/// The factory is created lazily on first use of Factory without locking; two threads may
		/// each create one, which is harmless because it holds no state.
		/// </summary>
		private static Factory37 factory;
		/// <summary>
		/// Serializer key that identifies this node type in a serialized stream; changing it makes
		/// previously written data unreadable as this type.
		/// </summary>
		private const long uniqueKey = 637674946729471184L;
		[ExcludeFromCodeCoverage]
		private class Factory37
			: Factory<SclDefTmplDef
			, SclDefTmplDef.Builder>
		{
			protected override SclDefTmplDef CreateErrorNode(ref LocationInfo location) => new SclDefTmplDef(ref  location);
			protected override SclDefTmplDef CreateErrorNode(Sequence<PlainAtom> text) => new SclDefTmplDef(text);
			public override SclDefTmplDef.Builder CreateBuilder(SclDefTmplDef node) => new SclDefTmplDef.Builder(node);
		}
	}
}
namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclDefTmplDef
	{
		/// <summary>
		/// Gets an instance of the class <see cref="Factory"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SclDefTmplDef, SclDefTmplDef.Builder> Factory =>
			factory ?? (factory = new SclDefTmplDef.Factory37());
		/// <summary>
		/// Replaces a brach in a new instance of <see cref="SclDefTmplDef"/> replacing the old data members with the given parameters if it is not <c>null</c>.
		/// </summary>
		/// <param name="tmplDef">New value for <see cref="TmplDef"/> or <c>null</c> to leave it unchanged.</param>
		/// <returns>A new instance of <see cref="SclDefTmplDef"/>.</returns>
		[ExcludeFromCodeCoverage]
		public SclDefTmplDef Copy(SclTmplDef tmplDef = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource=null)
		{
			// A null argument keeps the current TmplDef, so Copy() with no arguments yields an
			// equal node that is still a separate instance recorded by TrackCopy.
			var result = SclEmit.Instance.CreateDefTmplDef(tmplDef ?? this.TmplDef);
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateDefTmplDef(ctx.Apply<SclTmplDef>(this.TmplDef));
	}
}
namespace Snowflake.SnowConvert.Scala.AST
{
	public partial class SclDefTmplDef
	{
		/// <summary>
		/// Exported through MEF so the serialization framework finds this delegate without explicit
		/// registration.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer
			: Compound.CompoundSerializer<SclDefTmplDef>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(SclDefTmplDef node, SerializerContext ctx)
			{
				ctx.Write<SclTmplDef>(node.TmplDef);
			}
			/// <summary>
			/// Reads the child in the same order WriteChildren wrote it and uses the unvalidated
			/// constructor; the stream is taken as already holding a non-null child.
			/// </summary>
			protected override SclDefTmplDef CreateObject(SerializerContext ctx) => new SclDefTmplDef(/* TmplDef */ (SclTmplDef)ctx.Read(),0);
		}
		/// <summary>
		/// Represents a constructor able to have any mutation in <see cref="SclDefTmplDef"/> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder
		: CompoundBuilder<SclDefTmplDef>
		{
			/// <summary>
			/// Initializes a new instance of the class <see cref="SclDefTmplDef"/>.
			/// </summary>
			/// <param name="origin">A node of type <see cref="SclDefTmplDef"/> or <c>null</c> to create a new one.</param>
			public Builder(SclDefTmplDef origin=null)
			: base(origin)
			{
				// A builder without origin starts with an empty member; Build then fails with a
				// missing-member exception unless TmplDef is set.
				if (null != origin)
				{
					this.tmplDef.Value = origin.TmplDef;
				}
			}
			public override int TypeId => SclConstants.DefTmplDef;
			private Member<SclTmplDef> tmplDef;
			/// <summary>
			/// Gets or sets the member of the node type <see cref="SclTmplDef"/>.
			/// </summary>
			public SclTmplDef TmplDef
			{
				get => tmplDef.Value;
				// Null is rejected here so the missing member is reported where it is set rather
				// than later at Build.
				set => tmplDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TmplDef value can't be null."), this);
			}
			/// <summary>
			/// Gets the member <see cref="TmplDef"/> with a builder allowing all its mutations.
			/// </summary>
			/// <typeparam name="TNode">The type of node for the <see cref="SclTmplDef"/> member.</typeparam>
			/// <typeparam name="TBuilder">The type of builder for the <see cref="SclTmplDef"/> member.</typeparam>
			/// <param name="factory">The factory of the node type <see cref="SclTmplDef"/>.</param>
			/// <returns>The builder associated with the member.</returns>
			public TBuilder GetTmplDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SclTmplDef
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder<SclTmplDef, TNode, TBuilder>(factory, ref tmplDef);
			/// <summary>
			/// Sets the member <see cref="TmplDef"/> with a builder to allow all its mutations.
			/// </summary>
			/// <typeparam name="TNode">The type of node for the <see cref="SclTmplDef"/> member.</typeparam>
			/// <param name="builder">The builder containing the changes.</param>
			public void SetTmplDefBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SclTmplDef
				=> tmplDef.SetBuilder(builder, this);
			/// <summary>
			/// Shared across all builders and created lazily, because the accessor holds only a ref
			/// lambda and no per-instance state.
			/// </summary>
			private static MemberAccessor<SclTmplDef, SclDefTmplDef.Builder> tmplDefAccessor;
			/// <summary>
			/// Gets a <see cref="MemberProxy{SclTmplDef}"/> that represents the slot <see cref="SclTmplDef"/>.
			/// </summary>
			/// <returns>A instance of <see cref="MemberProxy{SclTmplDef}"/>.</returns>
			public MemberProxy<SclTmplDef> GetTmplDefSlot()
				=> CreateMemberProxy(this, tmplDefAccessor ?? (tmplDefAccessor = new MemberAccessor<SclTmplDef, SclDefTmplDef.Builder>(b => ref b.tmplDef)));
			/// <summary>
			/// Builds the compound <see cref="SclDefTmplDef"/>.
			/// </summary>
			/// <returns>A new instance of the class <see cref="SclDefTmplDef"/>.</returns>
			protected override SclDefTmplDef BuildImpl()
			{
				// With an origin the node is rebuilt through Copy, which keeps copy tracking and
				// substitutes only the member value.
				if(null != base.Origin) return Origin.Copy(tmplDef.GetValue(), base.CopyTrackerToken);
				try
				{
					return SclEmit.Instance.DefTmplDef(
						tmplDef.GetValue());
				}
				catch (ArgumentNullException ex)
				{
					// Turns the constructor's null check into the builder's missing-member error
					// so callers see which member was not supplied.
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
}
