/*
 * Defines an immutable compound tree node with two children: a sequence of PyParamNoDefault nodes
 * followed by one PySlashCommaOrSlash node. It also supplies the code to create, walk, copy,
 * serialize and edit that node. The internal constructors reject null members, while the
 * serializer rebuilds nodes through the unchecked filler overload. Tree walkers read the children
 * through GetSlot in a fixed order, sequence then member, and the serializer writes and reads them
 * in that same order. Edits go through the nested Builder, which starts from an existing node or
 * from nothing and produces a new node through PyEmit rather than changing one.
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
	public class PySlashNoDefault : PyCompound
    {
        public readonly Sequence<PyParamNoDefault> ParamsNoDefault;

        public readonly PySlashCommaOrSlash SlashCommaOrSlash;

		public const string NodeName = "SlashNoDefault";

        private static NodeFactory factory;

        private const long uniqueKey = 637831175559461281L;


		/// <summary>
		/// A constructor initializer cannot hold statements, so MemberValidation runs inside the
		/// argument expression. It throws on a null member and otherwise returns true, which lets
		/// paramsNoDefault pass through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PySlashNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash)
			: this((MemberValidation(paramsNoDefault, slashCommaOrSlash) ? paramsNoDefault : null), slashCommaOrSlash, 0)
		{
		}

        /// <summary>
        /// Checks the members in declaration order and reports only the first null one, so with
        /// both null the exception names ParamsNoDefault.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash)
		{
			string parameterName = ((paramsNoDefault == null) ? "ParamsNoDefault" : ((slashCommaOrSlash == null) ? "SlashCommaOrSlash" : null));
			if (parameterName != null)
			{
				throw new ArgumentNullException(parameterName, "PySlashNoDefault must not contain null members.");
			}
			return true;
		}

        /// <summary>
        /// The int argument is never read; it only tells this unchecked overload apart from the
        /// validating one with the same two members, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PySlashNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash, int __filler)
			: base(0)
		{
			ParamsNoDefault = paramsNoDefault;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

        [ExcludeFromCodeCoverage]
        internal PySlashNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash, ref LocationInfo locationInfo)
			: this(ref locationInfo, (MemberValidation(paramsNoDefault, slashCommaOrSlash) ? paramsNoDefault : null), slashCommaOrSlash)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PySlashNoDefault(ref LocationInfo locationInfo, Sequence<PyParamNoDefault> paramsNoDefault, PySlashCommaOrSlash slashCommaOrSlash)
			: base(ref locationInfo, isError: false)
		{
			ParamsNoDefault = paramsNoDefault;
			SlashCommaOrSlash = slashCommaOrSlash;
		}

        [ExcludeFromCodeCoverage]
        protected PySlashNoDefault(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal PySlashNoDefault(Sequence<PlainAtom> text)
			: base(text)
		{
		}

        /// <summary>
        /// Builds an error node at the given location with no members set, so both readonly fields
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PySlashNoDefault(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected PySlashNoDefault(PlainAtom node)
			: base(node)
		{
		}


		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.SlashNoDefault;

        /// <summary>
        /// Index 0 lets the parameter sequence fill the slot and index 1 fills it with the single
        /// member, matching SlotCount of 2; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			return index switch
			{
				0 => ParamsNoDefault.Fill(ref slot),
				1 => slot.Fill(SlashCommaOrSlash),
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

		/// <summary>
		/// Creates the NodeFactory on first access and returns the same instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PySlashNoDefault, Builder> Factory => factory ?? (factory = new NodeFactory());

#nullable enable
        /// <summary>
        /// A null argument keeps this node's current member, so Copy cannot clear a member. The new
        /// node comes from PyEmit and is then registered with the optional copy tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]

		public PySlashNoDefault Copy(Sequence<PyParamNoDefault>? paramsNoDefault = null, PySlashCommaOrSlash? slashCommaOrSlash = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			PySlashNoDefault slashNoDefault = PyEmit.Instance.CreateSlashNoDefault(paramsNoDefault ?? ParamsNoDefault, slashCommaOrSlash ?? SlashCommaOrSlash);
			TrackCopy(slashNoDefault, trackerTokenSource);
			return slashNoDefault;
		}

        /// <summary>
        /// Builds a new node from each child after the context has applied its replacement, leaving
        /// this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
			return PyEmit.Instance.CreateSlashNoDefault(ctx.Apply(ParamsNoDefault), ctx.Apply(SlashCommaOrSlash));
		}

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PySlashNoDefault, Builder>
		{
			protected override PySlashNoDefault CreateErrorNode(ref LocationInfo location)
			{
				return new PySlashNoDefault(ref location);
			}

			protected override PySlashNoDefault CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PySlashNoDefault(text);
			}

			public override Builder CreateBuilder(PySlashNoDefault node)
			{
				return new Builder(node);
			}
		}

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PySlashNoDefault>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// CreateObject reads the children back in this same order, sequence first and then
			/// member, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PySlashNoDefault node, SerializerContext ctx)
			{
				node.ParamsNoDefault.Serialize(ctx);
				ctx.Write(node.SlashCommaOrSlash);
			}

			protected override PySlashNoDefault CreateObject(SerializerContext ctx)
			{
				PySlashNoDefault slashNoDefault = new PySlashNoDefault(Sequence<PyParamNoDefault>.Read(ctx), (PySlashCommaOrSlash)ctx.Read(), 0);
				return slashNoDefault;
			}
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PySlashNoDefault>
		{
			private Sequence<PyParamNoDefault> paramsNoDefault;

			private SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;

			private Member<PySlashCommaOrSlash> slashCommaOrSlash;

			/// <summary>
			/// An origin's members are copied into the fields, but the sequence builder stays null
			/// until ParamsNoDefaultBuilder is first read, which seeds it from the current
			/// sequence.
			/// </summary>
			public Builder(PySlashNoDefault? origin = null)
				: base(origin)
			{
#pragma warning restore 8604

				if (origin != null)
				{
					paramsNoDefault = origin.ParamsNoDefault;
					slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
				}
			}

			public override int TypeId => PyConstants.SlashNoDefault;

			public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder => paramsNoDefaultBuilder ?? (paramsNoDefaultBuilder = CreateSequenceBuilder(paramsNoDefault));

			public Sequence<PyParamNoDefault> ParamsNoDefault
			{
				get
				{
					return paramsNoDefault;
				}
				// Clearing the sequence builder lets the assigned sequence win in BuildImpl, which
				// otherwise prefers the result of an existing builder.
				set
				{
					paramsNoDefault = value;
					SetModified();
					paramsNoDefaultBuilder = null;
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

			public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
			{
				return CreateMemberProxy<Builder, PySlashCommaOrSlash>(this, (Builder b) => ref b.slashCommaOrSlash);
			}

			/// <summary>
			/// With an origin the result goes through Copy, so a sequence that is still null falls
			/// back to the origin's. Without one, PyEmit.SlashNoDefault takes the member first and
			/// the sequence second. An ArgumentNullException from a missing member is rethrown as
			/// the builder's missing-member exception.
			/// </summary>
			protected override PySlashNoDefault BuildImpl()
			{
				if (base.Origin != null)
				{
					return base.Origin.Copy(((BaseBuilder<Sequence<PyParamNoDefault>>)paramsNoDefaultBuilder)?.Build() ?? paramsNoDefault, slashCommaOrSlash.GetValue(), base.CopyTrackerToken);
				}
				try
				{
					return PyEmit.Instance.SlashNoDefault(slashCommaOrSlash.GetValue(), ((BaseBuilder<Sequence<PyParamNoDefault>>)paramsNoDefaultBuilder)?.Build() ?? paramsNoDefault);
				}
				catch (ArgumentNullException missingMemberException)
				{
					throw GetMissingMemberException(missingMemberException);
				}
			}
		}
	}
}
