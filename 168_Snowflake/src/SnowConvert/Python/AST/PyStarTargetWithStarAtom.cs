/*
 * Models a star target that wraps a PyTargetWithStarAtom with an optional leading backslash
 * punctuator. Its name comes from the wrapped target alone. Only the wrapped target is required:
 * both validation and the builder setter reject a null target, while the backslash is an Option
 * that may be empty. Slots, Replace and the serializer all handle the backslash first and the
 * target second. The builder stores the backslash as a nullable flag, which Copy turns back into
 * either a punctuator or an empty option.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyStarTargetWithStarAtom : PyStarTarget
	{
		public readonly Option<PyPunctuator> BackSlash;
		public readonly PyTargetWithStarAtom TargetWithStarAtom;
		new public const string NodeName = "StarTargetWithStarAtom";
		private const long uniqueKey = 638309936253155190L;

		/// <summary>
		/// The backslash never contributes to the name.
		/// </summary>
		public override string GetName() { return TargetWithStarAtom.GetName(); }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyTargetWithStarAtom targetWithStarAtom)
		{
			// Only the target is checked, so an empty BackSlash option is valid.
			var member_name_TargetWithStarAtom = targetWithStarAtom == null ? "TargetWithStarAtom" : null;
			if (member_name_TargetWithStarAtom != null)
			{
				throw new System.ArgumentNullException(member_name_TargetWithStarAtom, "PyStarTargetWithStarAtom must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		[ExcludeFromCodeCoverage]
		internal PyStarTargetWithStarAtom(Option<PyPunctuator> backSlash, PyTargetWithStarAtom targetWithStarAtom) : this(MemberValidation(targetWithStarAtom) ? backSlash : default, targetWithStarAtom, 0) { }

		[ExcludeFromCodeCoverage]
		internal PyStarTargetWithStarAtom(Option<PyPunctuator> backSlash, PyTargetWithStarAtom targetWithStarAtom, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(targetWithStarAtom) ? backSlash : default, targetWithStarAtom) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTargetWithStarAtom(Option<PyPunctuator> backSlash, PyTargetWithStarAtom targetWithStarAtom, int __filler) : base(0)
		{
			this.BackSlash = backSlash;
			this.TargetWithStarAtom = targetWithStarAtom;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetWithStarAtom(ref LocationInfo locationInfo, Option<PyPunctuator> backSlash, PyTargetWithStarAtom targetWithStarAtom) : base(ref locationInfo, false)
		{
			this.BackSlash = backSlash;
			this.TargetWithStarAtom = targetWithStarAtom;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetWithStarAtom(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetWithStarAtom(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetWithStarAtom(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTargetWithStarAtom(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.StarTargetWithStarAtom; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// The backslash slot is filled through the Option itself, so an empty backslash
				// still occupies index 0.
				case 0: return this.BackSlash.Fill(ref slot);
				case 1: return slot.Fill(this.TargetWithStarAtom);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static Factory301 factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarTargetWithStarAtom, Builder> Factory { get { return factory = factory ?? new Factory301(); } }
		[ExcludeFromCodeCoverage]
		private class Factory301 : Factory<PyStarTargetWithStarAtom, Builder>
		{
			/// <summary>
			/// Error nodes built here leave both BackSlash and TargetWithStarAtom at their
			/// defaults.
			/// </summary>
			protected override PyStarTargetWithStarAtom CreateErrorNode(ref LocationInfo location) { return new PyStarTargetWithStarAtom(ref location); }

			protected override PyStarTargetWithStarAtom CreateErrorNode(Sequence<PlainAtom> text) { return new PyStarTargetWithStarAtom(text); }

			public override Builder CreateBuilder(PyStarTargetWithStarAtom node) { return new Builder(node); }

		}

		[ExcludeFromCodeCoverage]
		public PyStarTargetWithStarAtom Copy(bool? backSlash = default, PyTargetWithStarAtom targetWithStarAtom = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null backSlash keeps this node's option, true gives Punctuator.BackSlash, and
			// false gives an empty option. For example, Copy(backSlash: false) drops an existing
			// backslash but keeps the target.
			var r = PyEmit.Instance.CreateStarTargetWithStarAtom(backSlash != null ? backSlash.Value ? (PyPunctuator)Punctuator.BackSlash : Option.Empty : this.BackSlash, targetWithStarAtom ?? this.TargetWithStarAtom);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Both children go through the replacer context, and the optional backslash is applied
			// by the same Apply call as the required child.
			return PyEmit.Instance.CreateStarTargetWithStarAtom(ctx.Apply<PyPunctuator>(this.BackSlash), ctx.Apply<PyTargetWithStarAtom>(this.TargetWithStarAtom));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarTargetWithStarAtom>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyStarTargetWithStarAtom node, SerializerContext ctx)
			{
				// The option is written by its own Serialize method and read back by
				// Option<PyPunctuator>.Read in CreateObject, backslash first and target second.
				node.BackSlash.Serialize(ctx);
				ctx.Write(node.TargetWithStarAtom);
			}

			protected override PyStarTargetWithStarAtom CreateObject(SerializerContext ctx)
			{
				return new PyStarTargetWithStarAtom(Option<PyPunctuator>.Read(ctx), (PyTargetWithStarAtom)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarTargetWithStarAtom>
		{
			/// <summary>
			/// A null flag means "no change" to Copy. From an origin it is only ever set to true,
			/// never to false.
			/// </summary>
			private bool? backSlash;
			private Member<PyTargetWithStarAtom> targetWithStarAtom;

			public Builder(PyStarTargetWithStarAtom origin = null) : base(origin)
			{
				if (origin != null)
				{
					// An origin without a backslash leaves the flag null, so the Copy in BuildImpl
					// keeps the origin's empty option.
					if (origin.BackSlash.HasValue) { this.backSlash = true; }
					targetWithStarAtom.Value = origin.TargetWithStarAtom;
				}
			}
			public override int TypeId { get { return PyConstants.StarTargetWithStarAtom; } }

			public bool? BackSlash
			{
				get { return backSlash; }
				set
				{
					backSlash = value;
					// backSlash is a plain field, not a Member whose SetValue receives the
					// builder, so the change is recorded through SetModified here.
					SetModified();
				}
			}
			public PyTargetWithStarAtom TargetWithStarAtom
			{
				get
				{
					return targetWithStarAtom.Value;
				}
				set
				{
					// A null target is rejected here rather than at build time.
					targetWithStarAtom.SetValue(value ?? throw new System.ArgumentNullException("value", "TargetWithStarAtom value can't be null."), this);
				}
			}


			public TBuilder GetTargetWithStarAtomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyTargetWithStarAtom where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref targetWithStarAtom);
			}

			public void SetTargetWithStarAtomBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyTargetWithStarAtom
			{
				targetWithStarAtom.SetBuilder(builder, this);
			}

			public MemberProxy<PyTargetWithStarAtom> GetTargetWithStarAtomSlot()
			{
				// Returns a proxy over a reference to this builder's own target field.
				return CreateMemberProxy(this, static builder => ref builder.targetWithStarAtom);
			}
			protected override PyStarTargetWithStarAtom BuildImpl()
			{
				if (Origin != null)
				{
					// The nullable flag goes straight to Copy: null keeps the origin's backslash,
					// while true or false sets it or clears it.
					return Origin.Copy(backSlash: backSlash, targetWithStarAtom: targetWithStarAtom.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					// Without an origin, the flag is handed to PyEmit together with the target and
					// the builder's comments.
					var result = PyEmit.Instance.StarTargetWithStarAtom(targetWithStarAtom: targetWithStarAtom.GetValue(), backSlash: backSlash, comments: Comments);
					return result;
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException raised while building is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}

		}
	}
}
