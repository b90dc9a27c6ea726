/*
 * Represents the StarEtcMaybeDefault AST node, which holds a star operator, a comma punctuator, a
 * sequence of PyParamMaybeDefault children and an optional PyKwds. It also provides the node's
 * serializer, slot access, copy, replace and builder logic. Validating constructors check the
 * three required members in their initializer, then delegate to protected overloads that only
 * assign fields. The serializer rebuilds nodes through the unvalidated overload, reading children
 * in the order it wrote them. The Builder tracks only the parameter sequence and Kwds: given an
 * origin it copies that node, which keeps the origin's Star and Comma, and otherwise it calls
 * PyEmit with the sequence, Kwds and Comments.
 */
using Zenletia.Common.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
#nullable enable

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	/// <summary>
	/// <code>
	/// <b>StarEtcMaybeDefault</b>(PyOperator star, PyPunctuator comma, Sequence&lt;PyParamMaybeDefault&gt; paramMaybeDefault, Option&lt;PyKwds&gt; kwds) : StarEtc {
	///   <i><b>Star</b></i> star ;
	///   <i><b>Comma</b></i> comma ;
	///   <i><b>ParamMaybeDefault</b></i> paramMaybeDefault ;
	///   <i><b>Kwds</b></i> kwds ;
	/// }
	/// </code>
	/// </summary>
	public class PyStarEtcMaybeDefault : PyStarEtc
	{
		public readonly PyOperator Star;
		public readonly PyPunctuator Comma;
		public readonly Sequence<PyParamMaybeDefault> ParamMaybeDefault;
		/// <summary>
		/// An Option rather than a plain reference, so MemberValidation does not check it.
		/// </summary>
		public readonly Option<PyKwds> Kwds;
		public const string NodeName = "StarEtcMaybeDefault";
		private static PyStarEtcMaybeDefault.NodeFactory factory = null;
		/// <summary>
		/// Returned by Serializer.Key, so every serializer instance for this type reports the same
		/// key.
		/// </summary>
		private const long uniqueKey = 637_830_161_250_949_708L;

		#region Constructors

		/// <summary>
		/// Validation runs in the initializer before the base constructor. Since it returns true or
		/// throws, star is always forwarded unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds)
			: this(MemberValidation(star, comma, paramMaybeDefault) ? star : null, comma, paramMaybeDefault, kwds, 0)
		{
		}

		/// <summary>
		/// Reports only the first null member in declaration order, because each later step runs
		/// only while missingMember is still null. For example, with both star and comma null, the
		/// exception names Star.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault)
		{
			string missingMember = null;
			missingMember = star == null ? "Star" : missingMember;
			missingMember = missingMember == null && comma == null ? "Comma" : missingMember;
			missingMember = missingMember == null && paramMaybeDefault == null ? "ParamMaybeDefault" : missingMember;
			if (missingMember != null)
				throw new ArgumentNullException(missingMember, "PyStarEtcMaybeDefault must not contain null members.");
			return true;
		}

		/// <summary>
		/// The filler int separates this field-assigning overload from the internal validating one
		/// that takes the same first four parameters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds, int __filler)
			: base(0)
		{
			this.Star = star;
			this.Comma = comma;
			this.ParamMaybeDefault = paramMaybeDefault;
			this.Kwds = kwds;
		}

		/// <summary>
		/// Validates like the other internal constructor, then records the location through the
		/// overload that passes false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(star, comma, paramMaybeDefault) ? star : null, comma, paramMaybeDefault, kwds)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarEtcMaybeDefault(ref LocationInfo locationInfo, PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds)
			: base(ref locationInfo, false)
		{
			this.Star = star;
			this.Comma = comma;
			this.ParamMaybeDefault = paramMaybeDefault;
			this.Kwds = kwds;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarEtcMaybeDefault(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcMaybeDefault(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node used by NodeFactory: all four members keep their default values, so Star,
		/// Comma and ParamMaybeDefault are null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyStarEtcMaybeDefault(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarEtcMaybeDefault(PlainAtom node) : base(node)
		{
		}

		#endregion

		#region Serialization

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<PyStarEtcMaybeDefault>
		{
			public override long Key
			{
				get
				{
					return PyStarEtcMaybeDefault.uniqueKey;
				}
			}

			/// <summary>
			/// The sequence and the option serialize themselves after the two single children.
			/// CreateObject must read them in exactly this order.
			/// </summary>
			protected override void WriteChildren(PyStarEtcMaybeDefault node, SerializerContext ctx)
			{
				ctx.Write<PyOperator>(node.Star);
				ctx.Write<PyPunctuator>(node.Comma);
				node.ParamMaybeDefault.Serialize(ctx);
				node.Kwds.Serialize(ctx);
			}

			protected override PyStarEtcMaybeDefault CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the four reads consume the stream in
				// the order WriteChildren wrote it. Reordering these arguments would misread the
				// data.
				PyStarEtcMaybeDefault result = new PyStarEtcMaybeDefault(
				(PyOperator)ctx.Read(), (PyPunctuator)ctx.Read(), Sequence<PyParamMaybeDefault>.Read(ctx), Option<PyKwds>.Read(ctx), 0);
				return result;
			}
		}

		#endregion

		#region AST

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.StarEtcMaybeDefault;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots 2 and 3 hand filling to the sequence and the option themselves. Any index
			// outside 0 to 3 throws.
			switch (index)
			{
				case 0:
					return slot.Fill(this.Star);
				case 1:
					return slot.Fill(this.Comma);
				case 2:
					return this.ParamMaybeDefault.Fill(ref slot);
				case 3:
					return this.Kwds.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarEtcMaybeDefault, PyStarEtcMaybeDefault.Builder> Factory
		{
			get
			{
				if (factory == null) factory = new PyStarEtcMaybeDefault.NodeFactory();
				return factory;
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyStarEtcMaybeDefault, PyStarEtcMaybeDefault.Builder>
		{
			protected override PyStarEtcMaybeDefault CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new PyStarEtcMaybeDefault(ref location);
			}

			protected override PyStarEtcMaybeDefault CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyStarEtcMaybeDefault(text);
			}

			public override PyStarEtcMaybeDefault.Builder CreateBuilder(PyStarEtcMaybeDefault node)
			{
				return new PyStarEtcMaybeDefault.Builder(node);
			}
		}

		#region Copy methods

		/// <summary>
		/// A null argument means "keep the current value". Copy() reuses every child, while
		/// Copy(newSeq) swaps only the parameter sequence. Star and Comma always come from this
		/// node, and the result is built by PyEmit.Instance.CreateStarEtcMaybeDefault and then
		/// passed to TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarEtcMaybeDefault Copy(Sequence<PyParamMaybeDefault>? paramMaybeDefault = null, Option<PyKwds>? kwds = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			PyStarEtcMaybeDefault result = PyEmit.Instance.CreateStarEtcMaybeDefault(
				Star,
				Comma,
				paramMaybeDefault == null ? ParamMaybeDefault : paramMaybeDefault,
				kwds == null ? Kwds : kwds.Value);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies the context to all four members, including the sequence and the option, and
		/// emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) =>
			PyEmit.Instance.CreateStarEtcMaybeDefault(
				ctx.Apply<PyOperator>(Star),
				ctx.Apply<PyPunctuator>(Comma),
				ctx.Apply<PyParamMaybeDefault>(ParamMaybeDefault),
				ctx.Apply<PyKwds>(Kwds));

		#endregion

		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarEtcMaybeDefault>
		{
			/// <summary>
			/// Holds the sequence set by the caller or taken from the origin. BuildImpl ignores it
			/// whenever paramMaybeDefaultBuilder exists.
			/// </summary>
			private Sequence<PyParamMaybeDefault> paramMaybeDefault;
			/// <summary>
			/// Created on first read of ParamMaybeDefaultBuilder and cleared whenever
			/// ParamMaybeDefault is assigned.
			/// </summary>
			private SequenceBuilder<PyParamMaybeDefault> paramMaybeDefaultBuilder;
			private BaseBuilder.Member<PyKwds> kwds;

			/// <summary>
			/// Copies the sequence and, only when the origin has one, the Kwds value. Star and
			/// Comma are never stored in the builder.
			/// </summary>
			public Builder(PyStarEtcMaybeDefault origin = null) : base(origin)
			{
				if (origin != null)
				{
					paramMaybeDefault = origin.ParamMaybeDefault;
					if (origin.Kwds.HasValue) kwds.Value = origin.Kwds.Value;
				}
			}

			public override int TypeId
			{
				get
				{
					return PyConstants.StarEtcMaybeDefault;
				}
			}

			public SequenceBuilder<PyParamMaybeDefault> ParamMaybeDefaultBuilder
			{
				get
				{
					// Seeded from the current paramMaybeDefault on first access, so edits start
					// from the existing items. Later reads return the same instance.
					if (paramMaybeDefaultBuilder == null) paramMaybeDefaultBuilder = CreateSequenceBuilder<PyParamMaybeDefault>(paramMaybeDefault);
					return paramMaybeDefaultBuilder;
				}
			}

			public Sequence<PyParamMaybeDefault> ParamMaybeDefault
			{
				get { return paramMaybeDefault; }
				set
				{
					// Clearing the builder makes BuildImpl use this value. Otherwise a builder
					// created earlier would override the assignment.
					paramMaybeDefault = value;
					SetModified();
					paramMaybeDefaultBuilder = null;
				}
			}

			public PyKwds Kwds
			{
				get { return kwds.Value; }
				// Null is accepted here, so an unset or cleared Kwds is a valid state.
				set { kwds.SetValue(value, this); }
			}

			public TBuilder GetKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyKwds
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwds, TNode, TBuilder>(factory, ref kwds);
			}

			public void SetKwdsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwds
			{
				kwds.SetBuilder((IAstBuilder<PyKwds>)builder, this);
			}

			public MemberProxy<PyKwds> GetKwdsSlot()
			{
				return BaseBuilder.CreateMemberProxy<PyStarEtcMaybeDefault.Builder, PyKwds>(this, builder => ref builder.kwds);
			}

			/// <summary>
			/// For both members, a nested builder's result takes precedence over the stored value.
			/// For example, if ParamMaybeDefaultBuilder was never read, its field is null and the
			/// stored sequence passes through unchanged.
			/// </summary>
			protected override PyStarEtcMaybeDefault BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the copy keeps the origin's Star and Comma and passes
					// CopyTrackerToken as the tracker source. This branch sits outside the try, so
					// its exceptions are not translated.
					return Origin.Copy(
						paramMaybeDefaultBuilder?.Build() ?? paramMaybeDefault,
						Option.New<PyKwds>(kwds.Builder?.Build() ?? kwds.Value),
						CopyTrackerToken);
				}
				try
				{
					// Without an origin, only the sequence, Kwds and Comments are passed to
					// PyEmit. An ArgumentNullException from this call is rethrown through
					// GetMissingMemberException.
					return PyEmit.Instance.StarEtcMaybeDefault(
						paramMaybeDefaultBuilder?.Build() ?? paramMaybeDefault,
						kwds.Builder?.Build() ?? kwds.Value,
						Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}

		#endregion
	}
}
