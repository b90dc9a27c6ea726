/*
 * Models a block statement made of annotations, local modifiers and a template definition as an
 * immutable syntax-tree node, along with a cached factory, a serializer, a mutable Builder and
 * Copy/Replace for producing changed nodes. The public construction paths check that all three
 * members are non-null before storing them, while the serializer path uses an unvalidated
 * constructor. Children are exposed as three slots in a fixed order, and the serializer writes and
 * reads them in that same order, so these must change together.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Scala.AST
{
	public class SclBlockStatTmplDef : SclBlockStat
	{
		/// <summary>
		/// Field order matches slots 0, 1 and 2 in GetSlot and the serializer's write and read
		/// order.
		/// </summary>
		public readonly Sequence<SclAnnotation> Annotations;
		public readonly Sequence<SclModifierLocal> LocalModifiers;
		public readonly SclTmplDef TmplDef;

		/// <summary>
		/// MemberValidation runs inside the chained call, so a null member throws before any field
		/// is set. Because it returns true or throws, the conditional always forwards annotations
		/// unchanged. The trailing 0 selects the unvalidated protected overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclBlockStatTmplDef(
			Sequence<SclAnnotation> annotations,
			Sequence<SclModifierLocal> localModifiers,
			SclTmplDef tmplDef
		)
			: this(
				  MemberValidation(annotations ,localModifiers ,tmplDef) ? annotations : null,
				  localModifiers,
				  tmplDef,
				  0
			)
		{ }

		/// <summary>
		/// Checks members in declaration order and reports only the first null one. For example,
		/// with annotations and tmplDef both null, argName becomes "Annotations". It returns true
		/// so that it can sit inside a constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(
			Sequence<SclAnnotation> annotations,
			Sequence<SclModifierLocal> localModifiers,
			SclTmplDef tmplDef
		)
		{
			string argName = null;
			if (annotations is null) argName = nameof(Annotations);
			else if (localModifiers is null) argName = nameof(LocalModifiers);
			else if (tmplDef is null) argName = nameof(TmplDef);
			if (argName is not null)
			{
				throw new ArgumentNullException(argName, $"SclBlockStatTmplDef must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Stores members without validation. The int only separates this overload from the
		/// validating internal constructor that has the same three parameters, and
		/// Serializer.CreateObject calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclBlockStatTmplDef(
			Sequence<SclAnnotation> annotations,
			Sequence<SclModifierLocal> localModifiers,
			SclTmplDef tmplDef,
			int __filler
		) : base(0)
		{
			this.Annotations = annotations;
			this.LocalModifiers = localModifiers;
			this.TmplDef = tmplDef;
		}

		/// <summary>
		/// Validates like the three-argument constructor, then passes the location to the base as a
		/// non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SclBlockStatTmplDef(
			Sequence<SclAnnotation> annotations,
			Sequence<SclModifierLocal> localModifiers,
			SclTmplDef tmplDef,
			ref LocationInfo locationInfo
		)
			: this(
				  ref locationInfo,
				  MemberValidation(annotations ,localModifiers ,tmplDef) ? annotations : null, 
				  localModifiers,
				  tmplDef
			)
		{ }

		[ExcludeFromCodeCoverage]
		protected SclBlockStatTmplDef(
			ref LocationInfo locationInfo,
			Sequence<SclAnnotation> annotations,
			Sequence<SclModifierLocal> localModifiers,
			SclTmplDef tmplDef
		) : base(ref locationInfo, false)
		{
			this.Annotations = annotations;
			this.LocalModifiers = localModifiers;
			this.TmplDef = tmplDef;
		}

		[ExcludeFromCodeCoverage]
		protected SclBlockStatTmplDef(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		/// <summary>
		/// Initializes a new deserialized instance of the type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclBlockStatTmplDef(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Initializes a new error node of the specified type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SclBlockStatTmplDef(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Initializes a new instance of the type from an existing compound node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SclBlockStatTmplDef(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => SclConstants.BlockStatTmplDef;

		/// <summary>
		/// Sequences fill the slot themselves, while the single TmplDef is passed to slot.Fill. Any
		/// index outside 0..2, the range given by SlotCount, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return Annotations.Fill(ref slot);
				case 1: return LocalModifiers.Fill(ref slot);
				case 2: return slot.Fill(TmplDef);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		static private Factory100 factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<SclBlockStatTmplDef, Builder> Factory => factory ??= new Factory100();
		[ExcludeFromCodeCoverage]
		private class Factory100 : Factory<SclBlockStatTmplDef, Builder>
		{
			protected override SclBlockStatTmplDef CreateErrorNode(ref LocationInfo location)
			{
				return new SclBlockStatTmplDef(ref location);
			}
			protected override SclBlockStatTmplDef CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SclBlockStatTmplDef(text);
			}

			public override Builder CreateBuilder(SclBlockStatTmplDef node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SclBlockStatTmplDef>
		{
			public override long Key => uniqueKey;

			protected override void WriteChildren(SclBlockStatTmplDef node, SerializerContext ctx)
			{
				node.Annotations.Serialize(ctx);
				node.LocalModifiers.Serialize(ctx);
				ctx.Write(node.TmplDef);
			}

			protected override SclBlockStatTmplDef CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the reads follow WriteChildren's order:
				// annotations, modifiers, then TmplDef.
				return new SclBlockStatTmplDef(Sequence<SclAnnotation>.Read(ctx), Sequence<SclModifierLocal>.Read(ctx), (SclTmplDef)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<SclBlockStatTmplDef>
		{
			Sequence<SclAnnotation> annotations;
			SequenceBuilder<SclAnnotation> annotationsBuilder;
			Sequence<SclModifierLocal> localModifiers;
			SequenceBuilder<SclModifierLocal> localModifiersBuilder;
			Member<SclTmplDef> tmplDef;
			/// <summary>
			/// Assigns tmplDef through Value, which bypasses the TmplDef property's null check.
			/// </summary>
			public Builder(SclBlockStatTmplDef origin = null) : base(origin)
			{
				if (origin is not null)
				{
					this.annotations = origin.Annotations;
					this.localModifiers = origin.LocalModifiers;
					this.tmplDef.Value = origin.TmplDef;
				}
			}
			public override int TypeId => SclConstants.BlockStatTmplDef;

			/// <summary>
			/// Created lazily from the current sequence, and once present BuildImpl uses its result
			/// instead of annotations. Assigning Annotations discards it, so a direct assignment
			/// overrides earlier builder edits.
			/// </summary>
			public SequenceBuilder<SclAnnotation> AnnotationsBuilder => annotationsBuilder ??= CreateSequenceBuilder(annotations);
			public Sequence<SclAnnotation> Annotations
			{
				get => annotations;
				set { annotations = value; SetModified(); annotationsBuilder = null; }
			}
			public SequenceBuilder<SclModifierLocal> LocalModifiersBuilder => localModifiersBuilder ??= CreateSequenceBuilder(localModifiers);
			public Sequence<SclModifierLocal> LocalModifiers
			{
				get => localModifiers;
				set { localModifiers = value; SetModified(); localModifiersBuilder = null; }
			}
			public SclTmplDef TmplDef
			{
				get => tmplDef.Value;
				set { tmplDef.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TmplDef value can't be null."), this); }
			}
			public TBuilder GetTmplDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclTmplDef where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SclTmplDef, TNode, TBuilder>(factory, ref tmplDef);
			}
			public void SetTmplDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclTmplDef
			{
				tmplDef.SetBuilder(builder, this);
			}
			public MemberProxy<SclTmplDef> GetTmplDefSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.tmplDef);
			}
			/// <summary>
			/// With an origin it produces a changed copy; otherwise it emits a new node, passing
			/// tmplDef before the two sequences. An ArgumentNullException for a missing member is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override SclBlockStatTmplDef BuildImpl()
			{
				if (Origin is not null)
				{
					return Origin.Copy(annotationsBuilder?.Build() ?? annotations, localModifiersBuilder?.Build() ?? localModifiers, tmplDef.GetValue(), CopyTrackerToken);
				}
				try
				{
					return SclEmit.Instance.BlockStatTmplDef(
						tmplDef.GetValue()
						, annotationsBuilder?.Build() ?? annotations, localModifiersBuilder?.Build() ?? localModifiers
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}

		public const string NodeName = "BlockStatTmplDef";

		[ExcludeFromCodeCoverage]
		public SclBlockStatTmplDef Copy(
			Sequence<SclAnnotation> annotations = null,
			Sequence<SclModifierLocal> localModifiers = null,
			SclTmplDef tmplDef = null,
			ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			// Each null argument keeps this node's current member, so a null cannot clear a
			// member. TrackCopy then records the new node against the optional token source.
			var copied = SclEmit.Instance.CreateBlockStatTmplDef(annotations ?? this.Annotations, localModifiers ?? this.LocalModifiers, tmplDef ?? this.TmplDef);
			TrackCopy(copied, trackerTokenSource);
			return copied;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SclEmit.Instance.CreateBlockStatTmplDef(
				ctx.Apply<SclAnnotation>(this.Annotations),
				ctx.Apply<SclModifierLocal>(this.LocalModifiers),
				ctx.Apply<SclTmplDef>(this.TmplDef)
			);
		}

		private const long uniqueKey = 637666928123654359;
	  }
}
