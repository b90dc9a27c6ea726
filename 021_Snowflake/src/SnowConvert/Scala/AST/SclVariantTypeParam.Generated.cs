/*
 * Defines a syntax-tree node for a type parameter: a sequence of annotations, an optional
 * plus-or-minus operator, and the SclTypeParam itself. The public-facing constructors run
 * MemberValidation inside the constructor chain, so a null annotations sequence or type parameter
 * throws before any field is set. GetSlot, WriteChildren and CreateObject all handle the children
 * in one order: annotations, then operator, then type parameter. The nested Builder collects edits
 * and builds a node in one of two ways. With an origin node it calls Copy; without one it calls
 * SclEmit.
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
	public class SclVariantTypeParam : SclCompound
	{
		public readonly Sequence<SclAnnotation> Annotations;
		public readonly Option<SclPlusOrMinusOperator> PlusOrMinus;
		public readonly SclTypeParam TypeParam;

		public const string NodeName = "VariantTypeParam";
		public override string GetName()  { return TypeParam.GetName(); }
		#region Generated

		/// <summary>
		/// A constructor initializer cannot hold statements, so validation runs inside the ternary.
		/// It either throws or returns true, which means annotations is always the value passed on.
		/// PlusOrMinus is an Option value type and is not checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclVariantTypeParam(Sequence<SclAnnotation> annotations, Option<SclPlusOrMinusOperator> plusOrMinus, SclTypeParam typeParam)
			: this(MemberValidation(annotations, typeParam) ? annotations : null, plusOrMinus, typeParam, 0) { }

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Sequence<SclAnnotation> annotations, SclTypeParam typeParam)
		{
			// Only the first null member is reported: if both are null, the exception names
			// Annotations.
			var nullArg = annotations == null ? nameof(Annotations) :
						  typeParam == null? nameof(TypeParam) : null;

			if (nullArg != null)
				throw new System.ArgumentNullException(nullArg, "SclVariantTypeParam must not contain null members.");

			return true;
		}

		/// <summary>
		/// This overload performs no null validation. The serializer's CreateObject relies on it
		/// when rebuilding a node from stored data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclVariantTypeParam(Sequence<SclAnnotation> annotations, Option<SclPlusOrMinusOperator> plusOrMinus, SclTypeParam typeParam, int __filler)
			: base(0)
		{
			this.Annotations = annotations;
			this.PlusOrMinus = plusOrMinus;
			this.TypeParam = typeParam;
		}

		[ExcludeFromCodeCoverage]
		internal SclVariantTypeParam(Sequence<SclAnnotation> annotations, Option<SclPlusOrMinusOperator> plusOrMinus, SclTypeParam typeParam, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(annotations, typeParam) ? annotations : null, plusOrMinus, typeParam)  { }

		[ExcludeFromCodeCoverage]
		protected SclVariantTypeParam(ref LocationInfo locationInfo, Sequence<SclAnnotation> annotations, Option<SclPlusOrMinusOperator> plusOrMinus, SclTypeParam typeParam)
			: base(ref locationInfo, false)
		{
			this.Annotations = annotations;
			this.PlusOrMinus = plusOrMinus;
			this.TypeParam = typeParam;
		}

		[ExcludeFromCodeCoverage]
		protected SclVariantTypeParam(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclVariantTypeParam(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclVariantTypeParam(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclVariantTypeParam(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SclConstants.VariantTypeParam; } }
	
		/// <summary>
		/// Valid indexes are 0 to 2, matching SlotCount. Sequence and Option fill the slot
		/// themselves, while the single node goes through slot.Fill.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return this.Annotations.Fill(ref slot);
				case 1: return this.PlusOrMinus.Fill(ref slot);
				case 2: return slot.Fill(this.TypeParam);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// The factory instance is created on the first read of Factory and reused after that.
		/// </summary>
		static Factory219 factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SclVariantTypeParam, Builder> Factory
		{
			get { return factory ?? (factory = new Factory219()); }
		}

		/// <summary>
		/// A null argument keeps this node's value. PlusOrMinus is a nullable Option so that
		/// leaving it at default keeps the current operator. Any supplied Option replaces it, even
		/// one that holds no operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclVariantTypeParam Copy(Sequence<SclAnnotation> annotations = null, Option<SclPlusOrMinusOperator>? plusOrMinus = default, SclTypeParam typeParam = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var n = SclEmit.Instance.CreateVariantTypeParam(annotations ?? this.Annotations, plusOrMinus.HasValue ? plusOrMinus.Value : this.PlusOrMinus, typeParam ?? this.TypeParam);
			this.TrackCopy(n, trackerTokenSource);
			return n;
		}

		/// <summary>
		/// Each child is passed through the replacer context, so any of the three can be swapped in
		/// the rebuilt node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateVariantTypeParam(ctx.Apply<SclAnnotation>(this.Annotations), ctx.Apply<SclPlusOrMinusOperator>(this.PlusOrMinus), ctx.Apply<SclTypeParam>(this.TypeParam));
		}

		[ExcludeFromCodeCoverage]
		private class Factory219 : Factory<SclVariantTypeParam, Builder>
		{
			protected override SclVariantTypeParam CreateErrorNode(ref LocationInfo location)
			{
				return new SclVariantTypeParam(ref location);
			}

			protected override SclVariantTypeParam CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclVariantTypeParam(text);
			}

			public override Builder CreateBuilder(SclVariantTypeParam node)
			{
				return new Builder(node);
			}
		}

		const long uniqueKey = 637653199805820803;
		/// <summary>
		/// The Export attribute lets System.ComponentModel.Composition discover this serializer as
		/// an ISerializerDelegate, identified by uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclVariantTypeParam>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject. Reordering either side
			/// would hand children to the wrong constructor parameters.
			/// </summary>
			protected override void WriteChildren(SclVariantTypeParam node, SerializerContext ctx)
			{
				node.Annotations.Serialize(ctx);
				node.PlusOrMinus.Serialize(ctx);
				ctx.Write(node.TypeParam);
			}

			protected override SclVariantTypeParam CreateObject(SerializerContext ctx)
			{ 
				return new SclVariantTypeParam(Sequence<SclAnnotation>.Read(ctx), Option<SclPlusOrMinusOperator>.Read(ctx), (SclTypeParam)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<SclVariantTypeParam>
		{
			
			/// <summary>
			/// The builder starts from the origin's members. plusOrMinus is copied only when the
			/// origin has an operator, so it otherwise stays null.
			/// </summary>
			public Builder(SclVariantTypeParam origin = null)
				: base(origin)
			{
				
				if (origin != null)
				{
					this.annotations = origin.Annotations;
					if (origin.PlusOrMinus.HasValue) { plusOrMinus = origin.PlusOrMinus.Value; }
					this.typeParam.Value = origin.TypeParam;
				}
			}

			public override int TypeId
			{
				get { return SclConstants.VariantTypeParam; }
			}

			/// <summary>
			/// The sequence builder is created lazily from the current annotations. Assigning
			/// Annotations discards it, so the newly assigned sequence is used at build time.
			/// </summary>
			SequenceBuilder<SclAnnotation> annotationsBuilder;
			public SequenceBuilder<SclAnnotation> AnnotationsBuilder
			{
				get { return annotationsBuilder ?? (annotationsBuilder = CreateSequenceBuilder(annotations)); }
			}

			Sequence<SclAnnotation> annotations;
			public Sequence<SclAnnotation> Annotations
			{
				get { return annotations; }
				set { annotations = value; SetModified(); annotationsBuilder = null; }
			}

			private SclPlusOrMinusOperator plusOrMinus;
			public SclPlusOrMinusOperator PlusOrMinus
			{
				get { return plusOrMinus; }
				set { plusOrMinus = value; SetModified(); }
			}

			Member<SclTypeParam> typeParam;
			public SclTypeParam TypeParam
			{
				get { return typeParam.Value; }
				// Null is rejected here, so a type parameter set through this property is never
				// null.
				set { typeParam.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TypeParam value can't be null."), this); }
			}
			public TBuilder GetTypeParamBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTypeParam where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref typeParam);
			}
			public void SetTypeParamBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTypeParam
			{
				typeParam.SetBuilder(builder, this);
			}
			public MemberProxy<SclTypeParam> GetTypeParamSlot()
			{
				// The static lambda returns a reference to the field, so the proxy reads and
				// writes the member in place.
				return CreateMemberProxy(this, static builder => ref builder.typeParam);
			}

			/// <summary>
			/// With an origin, the builder's operator is converted to an Option and passed to Copy,
			/// so the copy takes the builder's operator and not the origin's. An annotations
			/// builder, if one was created, takes precedence over the plain sequence.
			/// </summary>
			protected override SclVariantTypeParam BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(annotationsBuilder?.Build() ?? this.annotations, (Option<SclPlusOrMinusOperator>)this.plusOrMinus, typeParam.GetValue(), this.CopyTrackerToken);
				}

				try
				{
					// Without an origin, an unset type parameter or annotations makes SclEmit
					// throw ArgumentNullException. That exception is rethrown as the builder's
					// missing-member exception.
					return SclEmit.Instance.VariantTypeParam(typeParam.GetValue(), annotationsBuilder?.Build() ?? this.annotations, this.plusOrMinus);
				} catch (System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
		}
		#endregion
	}
}
