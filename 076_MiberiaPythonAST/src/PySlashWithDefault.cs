/*
 * Defines an immutable compound tree node with three children in fixed order: a sequence of
 * PyParamNoDefault nodes, a sequence of PyParamWithDefault nodes and one PySlashCommaOrSlash node.
 * The internal constructors check that none is null before storing them. The serializer rebuilds
 * nodes through the unchecked filler overload after reading the children back in the order
 * WriteChildren wrote them. GetSlot exposes the same order to tree walkers at indexes 0 to 2.
 * Copy, Replace and the nested Builder each produce a new node through PyEmit instead of altering
 * this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
	public class PySlashWithDefault : PyCompound
    {
        public readonly Sequence<PyParamNoDefault> ParamsNoDefault;

        public readonly Sequence<PyParamWithDefault> ParamsWithDefault;

        public readonly PySlashCommaOrSlash SlashCommaOrSlash;

		public const string NodeName = "SlashWithDefault";

        private static NodeFactory factory;

        private const long uniqueKey = 637831177053378611L;


		/// <summary>
		/// The validation call sits in the initializer's argument list because no statement can
		/// come before the chained call. It either throws or yields true, leaving paramsNoDefault
		/// as passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PySlashWithDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash)
			: this((MemberValidation(paramsNoDefault, paramsWithDefault, slashCommaOrSlash) ? paramsNoDefault : null), paramsWithDefault, slashCommaOrSlash, 0)
		{
		}

        /// <summary>
        /// The nested conditionals test the members in order, so only the first null is named. With
        /// paramsNoDefault present and paramsWithDefault null, the exception names
        /// ParamsWithDefault even if the slash member is null too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash)
		{
			string parameterName = ((paramsNoDefault == null) ? "ParamsNoDefault" : ((paramsWithDefault == null) ? "ParamsWithDefault" : ((slashCommaOrSlash == null) ? "SlashCommaOrSlash" : null)));
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "PySlashWithDefault must not contain null members.");
			}
			return true;
		}

        /// <summary>
        /// The int argument is never read; it only gives this unchecked constructor a signature
        /// distinct from the validating three-member one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlashWithDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash, int __filler)
			: base(0)
		{
			ParamsNoDefault = paramsNoDefault;
			ParamsWithDefault = paramsWithDefault;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

        /// <summary>
        /// Applies the same null check as the three-member constructor, then stores the members
        /// with the given location as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PySlashWithDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(paramsNoDefault, paramsWithDefault, slashCommaOrSlash) ? paramsNoDefault : null), paramsWithDefault, slashCommaOrSlash)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PySlashWithDefault(ref LocationInfo locationInfo, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, PySlashCommaOrSlash slashCommaOrSlash)
			: base(ref locationInfo, isError: false)
		{
			ParamsNoDefault = paramsNoDefault;
			ParamsWithDefault = paramsWithDefault;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

        [ExcludeFromCodeCoverage]
        protected PySlashWithDefault(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PySlashWithDefault(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        /// <summary>
        /// Builds an error node at a location, leaving all three member fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySlashWithDefault(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PySlashWithDefault(PlainAtom node)
			: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.SlashWithDefault;

        /// <summary>
        /// Indexes 0 and 1 let each sequence fill the slot itself, while index 2 fills it with the
        /// single member. Indexes outside 0 to 2 throw, in line with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => ParamsNoDefault.Fill(ref slot),
				1 => ParamsWithDefault.Fill(ref slot),
				2 => slot.Fill(SlashCommaOrSlash),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

		[ExcludeFromCodeCoverage]
		public static Factory<PySlashWithDefault, Builder> Factory => factory ?? (factory = new NodeFactory());

#nullable enable
        /// <summary>
        /// Each argument left null keeps the matching member of this node. For example,
        /// Copy(paramsWithDefault: s) gives a node with this node's ParamsNoDefault and
        /// SlashCommaOrSlash and s in between. The result is reported to the copy tracker before it
        /// is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]

		public PySlashWithDefault Copy(Sequence<PyParamNoDefault>? paramsNoDefault = null, Sequence<PyParamWithDefault>? paramsWithDefault = null, PySlashCommaOrSlash? slashCommaOrSlash = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			PySlashWithDefault slashWithDefault = PyEmit.Instance.CreateSlashWithDefault(paramsNoDefault ?? ParamsNoDefault, paramsWithDefault ?? ParamsWithDefault, slashCommaOrSlash ?? SlashCommaOrSlash);
			TrackCopy(slashWithDefault, trackerTokenSource);
			return slashWithDefault;
		}

        /// <summary>
        /// Passes every child through the context's Apply and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateSlashWithDefault(ctx.Apply(ParamsNoDefault), ctx.Apply(ParamsWithDefault), ctx.Apply(SlashCommaOrSlash));
		}

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySlashWithDefault, Builder>
		{
			protected override PySlashWithDefault CreateErrorNode(ref LocationInfo location)
			{
				return new PySlashWithDefault(ref location);
			}

			protected override PySlashWithDefault CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PySlashWithDefault(text);
			}

			public override Builder CreateBuilder(PySlashWithDefault node)
			{
				return new Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PySlashWithDefault>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// CreateObject reads the two sequences and the member back in exactly this order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PySlashWithDefault node, SerializerContext ctx)
			{
				node.ParamsNoDefault.Serialize(ctx);
				node.ParamsWithDefault.Serialize(ctx);
				ctx.Write(node.SlashCommaOrSlash);
			}

			protected override PySlashWithDefault CreateObject(SerializerContext ctx)
			{
				PySlashWithDefault slashWithDefault = new PySlashWithDefault(Sequence<PyParamNoDefault>.Read(ctx), Sequence<PyParamWithDefault>.Read(ctx), (PySlashCommaOrSlash)ctx.Read(), 0);
				return slashWithDefault;
			}
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySlashWithDefault>
		{
			/// <summary>
			/// Each sequence is held either as a plain value or, once its Builder property is read,
			/// as a sequence builder seeded from that value. BuildImpl uses the builder's result
			/// whenever one exists.
			/// </summary>
			private Sequence<PyParamNoDefault> paramsNoDefault;

			private SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;

			private Sequence<PyParamWithDefault> paramsWithDefault;

			private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;

			private Member<PySlashCommaOrSlash> slashCommaOrSlash;

			public Builder(PySlashWithDefault? origin = null)
				: base(origin)
			{
#pragma warning restore 8604

				if (origin != null)
				{
					paramsNoDefault = origin.ParamsNoDefault;
					paramsWithDefault = origin.ParamsWithDefault;
					slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
				}
			}

			public override int TypeId => PyConstants.SlashWithDefault;

			public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder => paramsNoDefaultBuilder ?? (paramsNoDefaultBuilder = CreateSequenceBuilder(paramsNoDefault));

			public Sequence<PyParamNoDefault> ParamsNoDefault
			{
				get
				{
					return paramsNoDefault;
				}
				set
				{
					paramsNoDefault = value;
					SetModified();
					paramsNoDefaultBuilder = null;
				}
			}

			public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder => paramsWithDefaultBuilder ?? (paramsWithDefaultBuilder = CreateSequenceBuilder(paramsWithDefault));

			public Sequence<PyParamWithDefault> ParamsWithDefault
			{
				get
				{
					return paramsWithDefault;
				}
				// Setting a new sequence drops any sequence builder, so later edits made through
				// the old builder are not built in place of this value.
				set
				{
					paramsWithDefault = value;
					SetModified();
					paramsWithDefaultBuilder = null;
				}
			}

#pragma warning disable 8604
			public PySlashCommaOrSlash SlashCommaOrSlash
			{
				get
				{
					return slashCommaOrSlash.Value;
				}
				set
				{
					// Null is rejected here, though a builder for the member can still be attached
					// through SetSlashCommaOrSlashBuilder.
					slashCommaOrSlash.SetValue(value ?? throw new ArgumentNullException("value", "SlashCommaOrSlash value can't be null."), this);
				}
			}

			public TBuilder GetSlashCommaOrSlashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySlashCommaOrSlash where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder(factory, ref slashCommaOrSlash);
			}

			public void SetSlashCommaOrSlashBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlashCommaOrSlash
			{
				slashCommaOrSlash.SetBuilder(builder, this);
			}

			/// <summary>
			/// The proxy reaches the member field by reference through the lambda, so reads and
			/// writes through it act on this builder's own slot.
			/// </summary>
			public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
			{
				return CreateMemberProxy<Builder, PySlashCommaOrSlash>(this, (Builder b) => ref b.slashCommaOrSlash);
			}

			/// <summary>
			/// With an origin the node is made by Copy, so a sequence that is still null falls back
			/// to the origin's. Otherwise PyEmit.SlashWithDefault receives the member first and
			/// then both sequences. An ArgumentNullException from a missing member is turned into
			/// the builder's missing-member exception.
			/// </summary>
			protected override PySlashWithDefault BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(((BaseBuilder<Sequence<PyParamNoDefault>>)paramsNoDefaultBuilder)?.Build() ?? paramsNoDefault, ((BaseBuilder<Sequence<PyParamWithDefault>>)paramsWithDefaultBuilder)?.Build() ?? paramsWithDefault, slashCommaOrSlash.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return PyEmit.Instance.SlashWithDefault(slashCommaOrSlash.GetValue(), ((BaseBuilder<Sequence<PyParamNoDefault>>)paramsNoDefaultBuilder)?.Build() ?? paramsNoDefault, ((BaseBuilder<Sequence<PyParamWithDefault>>)paramsWithDefaultBuilder)?.Build() ?? paramsWithDefault);
				}
				catch (ArgumentNullException missingMemberException)
				{
					throw GetMissingMemberException(missingMemberException);
				}
			}
		}
	}
}
