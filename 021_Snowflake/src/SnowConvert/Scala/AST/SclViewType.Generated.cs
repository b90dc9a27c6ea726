/*
 * Defines a syntax-tree node made of an operator and a type. The validating constructors reject a
 * null for either child. GetSlot and the serializer both handle the operator first and the type
 * second. The Builder exposes only the type, so an operator can come only from an origin node or
 * from whatever SclEmit.ViewType supplies.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
namespace Snowflake.SnowConvert.Scala.AST
{
	public class SclViewType : SclCompound
	{
		public readonly SclOperator ViewType;
		public readonly SclType Type;

		public const string NodeName = "ViewType";
		/// <summary>
		/// The node's name is the name of its Type child.
		/// </summary>
		public override string GetName()  { return Type.GetName(); }
		#region Generated

		/// <summary>
		/// MemberValidation either throws or returns true, so viewType is always what gets passed
		/// on. A null operator is reported under NodeName, which holds the same text as the field
		/// name.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclViewType(SclOperator viewType, SclType type)
			: this(MemberValidation(viewType, type) ? viewType : null, type, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SclOperator viewType, SclType type)
		{
			var nullArg = viewType == null ? NodeName :
						  type == null? nameof(Type) : null;

			if (nullArg != null)
				throw new System.ArgumentNullException(nullArg, "SclViewType must not contain null members.");

			return true;
		}

		/// <summary>
		/// This overload skips validation. Serializer.CreateObject uses it when rebuilding a node
		/// from stored data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclViewType(SclOperator viewType, SclType type, int __filler)
			: base(0)
		{
			this.ViewType = viewType;
			this.Type = type;
		}

		[ExcludeFromCodeCoverage]
		internal SclViewType(SclOperator viewType, SclType type, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(viewType, type) ? viewType : null, type)  { }

		[ExcludeFromCodeCoverage]
		protected SclViewType(ref LocationInfo locationInfo, SclOperator viewType, SclType type)
			: base(ref locationInfo, false)
		{
			this.ViewType = viewType;
			this.Type = type;
		}

		[ExcludeFromCodeCoverage]
		protected SclViewType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclViewType(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclViewType(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclViewType(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SclConstants.ViewType; } }
	
		/// <summary>
		/// Valid indexes are 0 and 1, matching SlotCount. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(this.ViewType);
				case 1: return slot.Fill(this.Type);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		static Factory220 factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SclViewType, Builder> Factory
		{
			get { return factory ?? (factory = new Factory220()); }
		}

		/// <summary>
		/// Copy can replace only Type. The ViewType operator is always reused from this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclViewType Copy(SclType type = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var n = SclEmit.Instance.CreateViewType(this.ViewType, type ?? this.Type);
			this.TrackCopy(n, trackerTokenSource);
			return n;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, replacement applies the context to both children, so the operator can
			// change here too.
			return SclEmit.Instance.CreateViewType(ctx.Apply<SclOperator>(this.ViewType), ctx.Apply<SclType>(this.Type));
		}

		[ExcludeFromCodeCoverage]
		private class Factory220 : Factory<SclViewType, Builder>
		{
			protected override SclViewType CreateErrorNode(ref LocationInfo location)
			{
				return new SclViewType(ref location);
			}

			protected override SclViewType CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclViewType(text);
			}

			public override Builder CreateBuilder(SclViewType node)
			{
				return new Builder(node);
			}
		}

		const long uniqueKey = 637653078608891504;
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclViewType>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The operator is written before the type. CreateObject must read them in that same
			/// order.
			/// </summary>
			protected override void WriteChildren(SclViewType node, SerializerContext ctx)
			{
				ctx.Write(node.ViewType);
				ctx.Write(node.Type);
			}

			protected override SclViewType CreateObject(SerializerContext ctx)
			{ 
				return new SclViewType((SclOperator)ctx.Read(), (SclType)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SclViewType>
		{
			
			/// <summary>
			/// Only Type is taken from the origin, because the builder has no operator member.
			/// </summary>
			public Builder(SclViewType origin = null)
				: base(origin)
			{
				
				if (origin != null)
				{
					this.type.Value = origin.Type;
				}
			}

			public override int TypeId
			{
				get { return SclConstants.ViewType; }
			}

			

			Member<SclType> type;
			public SclType Type
			{
				get { return type.Value; }
				// Null is rejected, so an assigned type is never null.
				set { type.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Type value can't be null."), this); }
			}
			public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclType where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref type);
			}
			public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclType
			{
				type.SetBuilder(builder, this);
			}
			public MemberProxy<SclType> GetTypeSlot()
			{
				// The static lambda returns a reference to the type field, letting the proxy
				// update it in place.
				return CreateMemberProxy(this, static builder => ref builder.type);
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's operator and uses the builder's type, which
			/// may come from a nested builder.
			/// </summary>
			protected override SclViewType BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(type.GetValue(), this.CopyTrackerToken);
				}

				// Without an origin, SclEmit.ViewType receives only the type and the builder's
				// Comments. An ArgumentNullException, such as one caused by an unset type, is
				// rethrown as the missing-member exception.
				try
				{
					return SclEmit.Instance.ViewType(type.GetValue(), Comments);
				} catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
		#endregion
	}
}
