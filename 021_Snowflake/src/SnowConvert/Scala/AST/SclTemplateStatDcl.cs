/*
 * Holds the template-statement node for a declaration: annotations, modifiers and a required
 * SclDcl, each in a readonly field. Through ISclTemplateStatDclDef, callers can get the type name,
 * the declaration and the modifiers without knowing the concrete node type. The internal
 * constructors null-check all three members before chaining to constructors that only store
 * fields. The nested Serializer, Factory22 and Builder restore, create and rebuild nodes, and Copy
 * and the Builder create new nodes through SclEmit.Instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;


namespace Snowflake.SnowConvert.Scala.AST{

	public class SclTemplateStatDcl: SclTemplateStat, Snowflake.SnowConvert.Scala.AST.ISclTemplateStatDclDef
	{
		/// <summary>
		/// SclAnnotation sequence component
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> Annotations;
		/// <summary>
		/// SclModifier sequence component
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> Modifiers;
		/// <summary>
		/// SclDcl component
		/// </summary>
		public readonly Snowflake.SnowConvert.Scala.AST.SclDcl Dcl;
		/// <summary>
		/// Name of the corresponding AST node
		/// </summary>
		public new const string NodeName = "TemplateStatDcl";

		/// <summary>
		/// Delegates to Dcl. Dcl is null on nodes made by the error constructors, so this call
		/// needs a node built with its members.
		/// </summary>
		public string GetTypeName()
		{
			return Dcl.GetTypeName();
		}
		public ISclMultipleNames GetDclDef()
		{
			return Dcl;
		}
		public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> GetModifiers()
		{
			return Modifiers;
		}
		/// <summary>
		/// This node has no SclDef member, so this accessor always returns null and interface
		/// callers must check for it.
		/// </summary>
		public Snowflake.SnowConvert.Scala.AST.SclDef GetDef()
		{
			return null;
		}

		/// <summary>
		/// Annotations, Modifiers and Dcl are null-checked in that order before anything is stored.
		/// Empty sequences pass; only null references throw.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclTemplateStatDcl(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers, Snowflake.SnowConvert.Scala.AST.SclDcl dcl)
		: this(MemberValidation(annotations, modifiers, dcl) ? annotations : null, modifiers, dcl, 0)
		{
		}

		/// <summary>
		/// Throws an ArgumentNullException named after the first null member. For example, with
		/// annotations set and both modifiers and dcl null, the name is "Modifiers". Otherwise it
		/// returns true, so callers always forward annotations.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers, Snowflake.SnowConvert.Scala.AST.SclDcl dcl)
		{
			string memberName = annotations == null ? "Annotations" : modifiers == null ? "Modifiers" : dcl == null ? "Dcl" : null;
			if (memberName != null)
				throw new System.ArgumentNullException(memberName, $"{nameof(SclTemplateStatDcl)} must not contain null members.");
			return true;
		}

		/// <summary>
		/// Stores the members unchecked. The validating overload chains here after its check, and
		/// Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclTemplateStatDcl(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers, Snowflake.SnowConvert.Scala.AST.SclDcl dcl, int __filler)
		:base(0)
		{
			Annotations = annotations;
			Modifiers = modifiers;
			Dcl = dcl;
		}

		/// <summary>
		/// Validates like the overload above but keeps the caller's location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclTemplateStatDcl(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers, Snowflake.SnowConvert.Scala.AST.SclDcl dcl, ref Zenletia.Common.AST.LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(annotations, modifiers, dcl) ? annotations : null, modifiers, dcl)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateStatDcl(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers, Snowflake.SnowConvert.Scala.AST.SclDcl dcl)
		:base(ref locationInfo, false)
		{
			Annotations = annotations;
			Modifiers = modifiers;
			Dcl = dcl;
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateStatDcl(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
		:base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclTemplateStatDcl(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
		:base(text)
		{
		}

		/// <summary>
		/// Factory22 builds error nodes through this overload, flagging them as errors and leaving
		/// all three fields null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclTemplateStatDcl(ref Zenletia.Common.AST.LocationInfo locationInfo)
		:base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclTemplateStatDcl(Zenletia.Common.AST.PlainAtom node)
		:base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return SclConstants.TemplateStatDcl;
			}
		}

		/// <summary>
		/// Slots follow field order: 0 Annotations, 1 Modifiers, 2 Dcl. They must stay in step with
		/// SlotCount (3), and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0:
					return Annotations.Fill(ref slot);
				case 1:
					return Modifiers.Fill(ref slot);
				case 2:
					return slot.Fill(Dcl);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl, Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new Factory22());
			}
		}
		private static Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.Factory22 factory;

		private const long uniqueKey = 637668902505636400L;

		/// <summary>
		/// Any member can be replaced, but a null argument keeps the current value, so Copy cannot
		/// clear a member. The copy is built through SclEmit and recorded with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SclTemplateStatDcl Copy(Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations = default, Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers = default, Snowflake.SnowConvert.Scala.AST.SclDcl dcl = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl copy = SclEmit.Instance.CreateTemplateStatDcl(annotations ?? Annotations, modifiers ?? Modifiers, dcl ?? Dcl);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Applies the replacer to every member and rebuilds through SclEmit without calling
			// TrackCopy.
			return SclEmit.Instance.CreateTemplateStatDcl(ctx.Apply(Annotations), ctx.Apply(Modifiers), ctx.Apply(Dcl));
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The order Annotations, Modifiers, Dcl must match the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl node, SerializerContext ctx)
			{
				SequenceExt.Serialize(node.Annotations, ctx);
				SequenceExt.Serialize(node.Modifiers, ctx);
				ctx.Write(node.Dcl);
			}

			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl CreateObject(SerializerContext ctx)
			{
				// Uses the unvalidated constructor, so a null Dcl read from the stream is stored
				// as it is.
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl(Sequence<SclAnnotation>.Read(ctx), Sequence<SclModifier>.Read(ctx), (SclDcl)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class Factory22 : Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl, Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.@Builder>
		{
			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl(ref location);
			}

			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl(text);
			}

			public override Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.@Builder CreateBuilder(Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl node)
			{
				return new Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.@Builder(node);
			}
		}

		/// <summary>
		/// Builder for SclTemplateStatDcl node
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class @Builder: Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl>
		{
			/// <summary>
			/// Each sequence keeps both a raw value and a lazily created builder. When the builder
			/// exists, BuildImpl uses its Build result instead of the raw value.
			/// </summary>
			private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotations;
			private Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclAnnotation> annotationsBuilder;
			private Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiers;
			private Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclModifier> modifiersBuilder;
			/// <summary>
			/// Builder for Dcl member
			/// </summary>
			private Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Scala.AST.SclDcl> dcl;
			/// <summary>
			/// All three members are copied from the origin. Without an origin, the sequences stay
			/// null and Dcl stays unset until they are assigned.
			/// </summary>
			public @Builder(Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl origin = null)
			:base(origin)
			{
				if (origin != null)
				{
					annotations = origin.Annotations;
					modifiers = origin.Modifiers;
					this.dcl.Value = origin.Dcl;
				}
			}

			public override int TypeId
			{
				get
				{
					return Snowflake.SnowConvert.Scala.AST.SclConstants.TemplateStatDcl;
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclAnnotation> AnnotationsBuilder
			{
				get
				{
					return annotationsBuilder ?? (annotationsBuilder = CreateSequenceBuilder(annotations));
				}
			}

			public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclAnnotation> Annotations
			{
				get
				{
					return annotations;
				}

				set
				{
					// Dropping the annotations builder keeps BuildImpl from using the contents
					// that this assignment replaced.
					annotations = value;
					SetModified();
					annotationsBuilder = null;
				}
			}

			public Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Scala.AST.SclModifier> ModifiersBuilder
			{
				get
				{
					return modifiersBuilder ?? (modifiersBuilder = CreateSequenceBuilder(modifiers));
				}
			}

			public Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Scala.AST.SclModifier> Modifiers
			{
				get
				{
					return modifiers;
				}

				set
				{
					// Same rule as for Annotations: the old modifiers builder is dropped so the
					// new sequence wins.
					modifiers = value;
					SetModified();
					modifiersBuilder = null;
				}
			}

			public Snowflake.SnowConvert.Scala.AST.SclDcl Dcl
			{
				get
				{
					return this.dcl.Value;
				}

				set
				{
					// Dcl is a required member, so a null value is rejected when it is assigned,
					// with ParamName "value".
					this.dcl.SetValue(value ?? throw new System.ArgumentNullException("value", "Dcl value can't be null."), this);
				}
			}

			public TBuilder GetDclBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
			where TNode : Snowflake.SnowConvert.Scala.AST.SclDcl
			where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Snowflake.SnowConvert.Scala.AST.SclDcl, TNode, TBuilder>(factory, ref this.dcl);
			}
			public void SetDclBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
			where TNode : Snowflake.SnowConvert.Scala.AST.SclDcl
			{
				this.dcl.SetBuilder(builder, this);
			}
			public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Scala.AST.SclDcl> GetDclSlot()
			{
				// The ref-returning lambda points the proxy at the dcl field, so writes through it
				// update this builder.
				return CreateMemberProxy<Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.@Builder, Snowflake.SnowConvert.Scala.AST.SclDcl>(this, (Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl.@Builder builder) => ref builder.dcl);
			}

			/// <summary>
			/// With an origin, Origin.Copy receives the builder's sequences and
			/// this.dcl.GetValue(); any null among them keeps the origin's value, because Copy
			/// treats null as "keep". Without an origin, SclEmit.TemplateStatDcl takes Dcl first,
			/// then annotations and modifiers, which differs from the constructor's order.
			/// </summary>
			protected override Snowflake.SnowConvert.Scala.AST.SclTemplateStatDcl BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(
						annotationsBuilder?.Build() ?? annotations,
						modifiersBuilder?.Build() ?? modifiers,
						this.dcl.GetValue(),
						CopyTrackerToken);
				// Only this path turns an ArgumentNullException into GetMissingMemberException's
				// result.
				try
				{
					return SclEmit.Instance.TemplateStatDcl(
						this.dcl.GetValue(),
						annotationsBuilder?.Build() ?? annotations,
						modifiersBuilder?.Build() ?? modifiers);
				}
				catch (ArgumentNullException ane)
				{
					throw GetMissingMemberException(ane);
				}
			}
		}
	}
}
