using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
	public class SclEarlyDef : SclCompound
	{
		public readonly Sequence<SclAnnotation> Annotations;
		public readonly Sequence<SclModifier> Modifiers;
		public readonly SclPatVarDef PatVarDef;
		public const string NodeName = "EarlyDef";

		[ExcludeFromCodeCoverage]
		internal SclEarlyDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclPatVarDef patVarDef) : 
				this(MemberValidation(annotations, modifiers, patVarDef) ? annotations : null, modifiers, patVarDef, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclPatVarDef patVarDef)
		{
			var memberName =
				annotations == null ? "Annotations" :
				modifiers == null ? "Modifiers" :
				patVarDef == null ? "PatVarDef" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "SclEarlyDef must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclPatVarDef patVarDef, int __filler) : base(0)
		{
			this.Annotations = annotations;
			this.Modifiers = modifiers;
			this.PatVarDef = patVarDef;
		}

		[ExcludeFromCodeCoverage]
		internal SclEarlyDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclPatVarDef patVarDef, ref LocationInfo locationInfo) : 
				this(ref locationInfo, MemberValidation(annotations, modifiers, patVarDef) ? annotations : null, modifiers, patVarDef)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDef(ref LocationInfo locationInfo, Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclPatVarDef patVarDef) : base(ref locationInfo, false)
		{
			this.Annotations = annotations;
			this.Modifiers = modifiers;
			this.PatVarDef = patVarDef;
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclEarlyDef(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclEarlyDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDef(PlainAtom node) : base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SclConstants.EarlyDef; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return this.Annotations.Fill(ref slot);
				case 1: return this.Modifiers.Fill(ref slot);
				case 2: return slot.Fill(this.PatVarDef);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		private static Factory<SclEarlyDef, SclEarlyDef.Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SclEarlyDef, SclEarlyDef.Builder> Factory { get { return factory ?? (factory = new SclEarlyDef.Factory51()); } }
		private const long uniqueKey = 637661850363618889L;

		[ExcludeFromCodeCoverage]
		public SclEarlyDef Copy(Sequence<SclAnnotation> annotations = null, Sequence<SclModifier> modifiers = null, SclPatVarDef patVarDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SclEmit.Instance.CreateEarlyDef(annotations ?? this.Annotations, modifiers ?? this.Modifiers, patVarDef ?? this.PatVarDef);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateEarlyDef(ctx.Apply(this.Annotations), ctx.Apply(this.Modifiers), ctx.Apply(this.PatVarDef));
		}

		[ExcludeFromCodeCoverage]
		private class Factory51 : Factory<SclEarlyDef, SclEarlyDef.Builder>
		{
			protected override SclEarlyDef CreateErrorNode(ref LocationInfo location) { return new SclEarlyDef(ref location); }
			protected override SclEarlyDef CreateErrorNode(Sequence<PlainAtom> text) { return new SclEarlyDef(text); }
			public override SclEarlyDef.Builder CreateBuilder(SclEarlyDef node) { return new SclEarlyDef.Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclEarlyDef>
		{
			public override long Key { get { return SclEarlyDef.uniqueKey; } }

			protected override void WriteChildren(SclEarlyDef node, SerializerContext ctx)
			{
				node.Annotations.Serialize(ctx);
				node.Modifiers.Serialize(ctx);
				ctx.Write(node.PatVarDef);
			}

			protected override SclEarlyDef CreateObject(SerializerContext ctx)
			{
				return new SclEarlyDef(Sequence<SclAnnotation>.Read(ctx), Sequence<SclModifier>.Read(ctx), (SclPatVarDef)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SclEarlyDef>
		{
			private Sequence<SclAnnotation> annotations;
			private SequenceBuilder<SclAnnotation> annotationsBuilder;
			private Sequence<SclModifier> modifiers;
			private SequenceBuilder<SclModifier> modifiersBuilder;
			private BaseBuilder.Member<SclPatVarDef> patVarDef;

			public Builder(SclEarlyDef origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.annotations = origin.Annotations;
					this.modifiers = origin.Modifiers;
					this.patVarDef.Value = origin.PatVarDef;
				}
			}

			public override int TypeId { get { return SclConstants.EarlyDef; } }

			public SequenceBuilder<SclAnnotation> AnnotationsBuilder
			{
				get { return annotationsBuilder ?? (annotationsBuilder = this.CreateSequenceBuilder(annotations)); }
			}

			public Sequence<SclAnnotation> Annotations
			{
				get { return annotations; }
				set
				{
					this.annotations = value;
					this.SetModified();
					this.annotationsBuilder = null;
				}
			}

			public SequenceBuilder<SclModifier> ModifiersBuilder
			{
				get { return modifiersBuilder ?? (modifiersBuilder = this.CreateSequenceBuilder(modifiers)); }
			}

			public Sequence<SclModifier> Modifiers
			{
				get { return modifiers; }
				set
				{
					this.modifiers = value;
					this.SetModified();
					this.modifiersBuilder = null;
				}
			}

			public SclPatVarDef PatVarDef
			{
				get { return this.patVarDef.Value; }
				set
				{
					this.patVarDef.SetValue(value ?? throw new ArgumentNullException("value", "PatVarDef value can't be null."), this);
				}
			}

			public TBuilder GetPatVarDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPatVarDef where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclPatVarDef, TNode, TBuilder>(factory, ref this.patVarDef);
			}

			public void SetPatVarDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPatVarDef
			{
				this.patVarDef.SetBuilder(builder, this);
			}

			public MemberProxy<SclPatVarDef> GetPatVarDefSlot()
			{
				return CreateMemberProxy<SclEarlyDef.Builder, SclPatVarDef>(this, builder => ref builder.patVarDef);
			}

			protected override SclEarlyDef BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(annotationsBuilder?.Build() ?? annotations, modifiersBuilder?.Build() ?? modifiers, this.patVarDef.GetValue(), base.CopyTrackerToken);
				try
				{
					return SclEmit.Instance.EarlyDef(this.patVarDef.GetValue(), annotationsBuilder?.Build() ?? annotations, modifiersBuilder?.Build() ?? modifiers);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}

	public class SclEarlyDefs : SclCompound
	{
		public readonly SclPunctuator Lbrace;
		public readonly Sequence<SclEarlyDef, SclSemi> EarlyDef;
		public readonly SclPunctuator Rbrace;
		public readonly SclKeyword With;
		public const string NodeName = "EarlyDefs";

		[ExcludeFromCodeCoverage]
		internal SclEarlyDefs(SclPunctuator lbrace, Sequence<SclEarlyDef, SclSemi> earlyDef, SclPunctuator rbrace, SclKeyword with) : 
				this(MemberValidation(lbrace, earlyDef, rbrace, with) ? lbrace : null, earlyDef, rbrace, with, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SclPunctuator lbrace, Sequence<SclEarlyDef, SclSemi> earlyDef, SclPunctuator rbrace, SclKeyword with)
		{
			var memberName =
				lbrace == null ? "Lbrace" :
				earlyDef == null ? "EarlyDef" :
				rbrace == null ? "Rbrace" :
				with == null ? "With" : null;
			if (memberName != null)
				throw new ArgumentNullException(memberName, "SclEarlyDefs must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDefs(SclPunctuator lbrace, Sequence<SclEarlyDef, SclSemi> earlyDef, SclPunctuator rbrace, SclKeyword with, int __filler) : base(0)
		{
			this.Lbrace = lbrace;
			this.EarlyDef = earlyDef;
			this.Rbrace = rbrace;
			this.With = with;
		}

		[ExcludeFromCodeCoverage]
		internal SclEarlyDefs(SclPunctuator lbrace, Sequence<SclEarlyDef, SclSemi> earlyDef, SclPunctuator rbrace, SclKeyword with, ref LocationInfo locationInfo) : 
				this(ref locationInfo, MemberValidation(lbrace, earlyDef, rbrace, with) ? lbrace : null, earlyDef, rbrace, with)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDefs(ref LocationInfo locationInfo, SclPunctuator lbrace, Sequence<SclEarlyDef, SclSemi> earlyDef, SclPunctuator rbrace, SclKeyword with) : base(ref locationInfo, false)
		{
			this.Lbrace = lbrace;
			this.EarlyDef = earlyDef;
			this.Rbrace = rbrace;
			this.With = with;
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDefs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclEarlyDefs(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SclEarlyDefs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SclEarlyDefs(PlainAtom node) : base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SclConstants.EarlyDefs; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Lbrace);
				case 1: return this.EarlyDef.Fill(ref slot);
				case 2: return slot.Fill(this.Rbrace);
				case 3: return slot.Fill(this.With);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		private static Factory<SclEarlyDefs, SclEarlyDefs.Builder> factory;
		[ExcludeFromCodeCoverage]
		public static Factory<SclEarlyDefs, SclEarlyDefs.Builder> Factory { get { return factory ?? (factory = new SclEarlyDefs.Factory52()); } }
		private const long uniqueKey = 637661919806416123L;

		[ExcludeFromCodeCoverage]
		public SclEarlyDefs Copy(Sequence<SclEarlyDef, SclSemi> earlyDef = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SclEmit.Instance.CreateEarlyDefs(this.Lbrace, earlyDef ?? this.EarlyDef, this.Rbrace, this.With);
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateEarlyDefs(ctx.Apply(this.Lbrace), ctx.Apply(this.EarlyDef), ctx.Apply(this.Rbrace), ctx.Apply(this.With));
		}

		[ExcludeFromCodeCoverage]
		private class Factory52 : Factory<SclEarlyDefs, SclEarlyDefs.Builder>
		{
			protected override SclEarlyDefs CreateErrorNode(ref LocationInfo location) { return new SclEarlyDefs(ref location); }
			protected override SclEarlyDefs CreateErrorNode(Sequence<PlainAtom> text) { return new SclEarlyDefs(text); }
			public override SclEarlyDefs.Builder CreateBuilder(SclEarlyDefs node) { return new SclEarlyDefs.Builder(node); }
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclEarlyDefs>
		{
			public override long Key { get { return SclEarlyDefs.uniqueKey; } }

			protected override void WriteChildren(SclEarlyDefs node, SerializerContext ctx)
			{
				ctx.Write(node.Lbrace);
				node.EarlyDef.Serialize(ctx);
				ctx.Write(node.Rbrace);
				ctx.Write(node.With);
			}

			protected override SclEarlyDefs CreateObject(SerializerContext ctx)
			{
				return new SclEarlyDefs((SclPunctuator)ctx.Read(), Sequence<SclEarlyDef, SclSemi>.Read(ctx), (SclPunctuator)ctx.Read(), (SclKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SclEarlyDefs>
		{
			private Sequence<SclEarlyDef, SclSemi> earlyDef;
			private SequenceBuilder<SclEarlyDef, SclSemi> earlyDefBuilder;

			public Builder(SclEarlyDefs origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.earlyDef = origin.EarlyDef;
				}
			}

			public override int TypeId { get { return SclConstants.EarlyDefs; } }

			public SequenceBuilder<SclEarlyDef, SclSemi> EarlyDefBuilder
			{
				get { return earlyDefBuilder ?? (earlyDefBuilder = this.CreateSequenceBuilder(earlyDef)); }
			}

			public Sequence<SclEarlyDef, SclSemi> EarlyDef
			{
				get { return earlyDef; }
				set
				{
					this.earlyDef = value;
					this.SetModified();
					this.earlyDefBuilder = null;
				}
			}

			protected override SclEarlyDefs BuildImpl()
			{
				if (this.Origin != null)
					return this.Origin.Copy(earlyDefBuilder?.Build() ?? earlyDef, base.CopyTrackerToken);
				try
				{
					return SclEmit.Instance.EarlyDefs( earlyDefBuilder?.Build() ?? earlyDef, base.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}
