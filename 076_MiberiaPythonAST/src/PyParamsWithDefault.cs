/*
 * Represents a list of parameters that have defaults, followed by an optional StarEtc part, as an
 * immutable syntax node with a factory, a serializer and a mutable builder. Only the sequence is
 * required. The validating constructors reject a null sequence and then pass to protected
 * constructors that only assign fields. Serialization writes the sequence and then StarEtc, and
 * reads them in that order. The builder keeps either the sequence itself or a sequence builder
 * made from it, and building prefers the sequence builder.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Derives from PyParams, so it can appear wherever a PyParams node is expected.
	/// </summary>
	public class PyParamsWithDefault : PyParams
	{
		/// <summary>
		/// Must not be null, but may be empty, because validation only checks the reference.
		/// </summary>
		public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
		public readonly Option<PyStarEtc> StarEtc;
		public const string NodeName = "ParamsWithDefault";
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 637831216564714252L;

		/// <summary>
		/// Validation runs in the initializer, so a null sequence throws before the base
		/// constructor runs.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) : this(MemberValidation(paramsWithDefault) ? paramsWithDefault : null, starEtc, 0)
		{
		}

		/// <summary>
		/// An empty sequence passes this check. Only a null reference throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<PyParamWithDefault> paramsWithDefault)
		{
			var param = paramsWithDefault == null ? "ParamsWithDefault" : null;
			if (param != null)
				throw new ArgumentNullException(param, "PyParamsWithDefault must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int only separates this signature from the validating constructor, and no null check
		/// happens here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, int __filler) : base(0)
		{
			ParamsWithDefault = paramsWithDefault;
			StarEtc = starEtc;;
		}

		/// <summary>
		/// Validates, then creates a non-error node that carries the given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyParamsWithDefault(Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(paramsWithDefault) ? paramsWithDefault : null, starEtc)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(ref LocationInfo locationInfo, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) : base(ref locationInfo, false)
		{
			ParamsWithDefault = paramsWithDefault;
			StarEtc = starEtc;;
		}

		/// <summary>
		/// Fields stay at their defaults, so ParamsWithDefault is null on nodes built this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyParamsWithDefault(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Creates an error node whose sequence is null and whose StarEtc is unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyParamsWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyParamsWithDefault(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.ParamsWithDefault;
		/// <summary>
		/// Slot 0 is the sequence and slot 1 is StarEtc, matching SlotCount 2 and the serializer's
		/// order. Any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return ParamsWithDefault.Fill(ref slot);
			else if (index == 1)
				return StarEtc.Fill(ref slot);
			else
				throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Created on first read and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyParamsWithDefault, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null sequence keeps the current one. For starEtc, null keeps the existing part, while
		/// an empty Option removes it. Unlike the single-parameter node, this method is not
		/// virtual.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyParamsWithDefault Copy(Sequence<PyParamWithDefault> paramsWithDefault = null, Option<PyStarEtc>? starEtc = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = PyEmit.Instance.CreateParamsWithDefault(paramsWithDefault ?? ParamsWithDefault, starEtc.HasValue ? starEtc.Value : StarEtc);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Creates a new node from the transformed sequence and StarEtc, leaving this one
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateParamsWithDefault(
                ctx.Apply(ParamsWithDefault)
,ctx.Apply(StarEtc)
            );

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyParamsWithDefault, Builder>
		{
			protected override PyParamsWithDefault CreateErrorNode(ref LocationInfo location) => new PyParamsWithDefault(ref location);
			protected override PyParamsWithDefault CreateErrorNode(Sequence<PlainAtom> text) => new PyParamsWithDefault(text);

			public override Builder CreateBuilder(PyParamsWithDefault node) => new Builder(node);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyParamsWithDefault>
		{
			public override long Key => uniqueKey;
			/// <summary>
			/// Must stay in the same order as the reads in CreateObject.
			/// </summary>
			protected override void WriteChildren(PyParamsWithDefault node, SerializerContext ctx)
			{
				node.ParamsWithDefault.Serialize(ctx);
				node.StarEtc.Serialize(ctx);
			}

			/// <summary>
			/// Arguments are evaluated left to right, so the sequence is read before StarEtc. The
			/// filler constructor skips the null check.
			/// </summary>
			protected override PyParamsWithDefault CreateObject(SerializerContext ctx)
			{
				var result = new PyParamsWithDefault(Sequence<PyParamWithDefault>.Read(ctx), Option<PyStarEtc>.Read(ctx), 0);
				return result;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyParamsWithDefault>
		{
			/// <summary>
			/// Holds the plain sequence. The sequence builder field takes precedence over it once
			/// created.
			/// </summary>
			private Sequence<PyParamWithDefault> paramsWithDefault;
			private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
			private BaseBuilder.Member<PyStarEtc> starEtc;

			/// <summary>
			/// StarEtc is copied only when the origin has one.
			/// </summary>
			public Builder(PyParamsWithDefault origin = null) : base(origin)
			{
				if (origin != null)
				{
					paramsWithDefault = origin.ParamsWithDefault;
					if (origin.StarEtc.HasValue)
						starEtc.Value = origin.StarEtc.Value;
				}
			}

			public override int TypeId => PyConstants.ParamsWithDefault;
			/// <summary>
			/// Created from the current sequence on first access and reused until the
			/// ParamsWithDefault setter clears it.
			/// </summary>
			public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder
			{
				get
				{
					return paramsWithDefaultBuilder ?? (paramsWithDefaultBuilder = CreateSequenceBuilder(paramsWithDefault));
				}
			}
			/// <summary>
			/// Setting a sequence discards any existing sequence builder. For example, edits made
			/// through ParamsWithDefaultBuilder are lost if a sequence is assigned afterwards.
			/// </summary>
			public Sequence<PyParamWithDefault> ParamsWithDefault
			{
				get => paramsWithDefault;
				set
				{
					paramsWithDefault = value;
					SetModified();
					paramsWithDefaultBuilder = null;
				}
			}
			public PyStarEtc StarEtc
			{
				get => starEtc.Value;
				// Accepts null, which builds a node without a StarEtc part.
				set => starEtc.SetValue(value, this);
			}
			public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyStarEtc
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref starEtc);

            public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarEtc
                => starEtc.SetBuilder(builder, this);

            public MemberProxy<PyStarEtc> GetStarEtcSlot() => CreateMemberProxy(this, x => ref x.starEtc);



			/// <summary>
			/// Each member takes its builder's result when one exists, otherwise its stored value.
			/// Rebuilding from an Origin goes through Copy for tracking. A missing sequence turns
			/// PyEmit's ArgumentNullException into a missing-member exception.
			/// </summary>
			protected override PyParamsWithDefault BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, Option.New<PyStarEtc>(starEtc.Builder?.Build() ?? starEtc.Value), CopyTrackerToken);
				try
				{
					return PyEmit.Instance.ParamsWithDefault(paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, starEtc.Builder?.Build() ?? starEtc.Value);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
