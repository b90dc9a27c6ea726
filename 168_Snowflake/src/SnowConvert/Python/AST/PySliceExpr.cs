/*
 * Builds an immutable tree node for a slice made of one named expression, whose name is that
 * expression's name. The internal constructors check that the child is non-null before storing it.
 * The constructor with the int filler, used by the Serializer, and the error-node constructors
 * store the child without a check. New variants come from Copy, Replace or the nested Builder, and
 * each of them creates the node through PyEmit.Instance. The static Factory supplies error nodes
 * and builders for this type.
 */
namespace Snowflake.SnowConvert.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Linq;
    using System.Collections.Immutable;
    
    /// <summary>
    /// Represents the C# compiler generated node <c>PySliceExpr</c> that is compiled from:
    /// <code>
    ///     node PySliceExpr is PySlice
    ///     {
    ///         public override string GetName()=&gt; NamedExpr.GetName();
    ///         NamedExpr:PyNamedExpr;
    ///     }
    /// </code>
    /// </summary>
    public class PySliceExpr : PySlice
    {
    
        /// <summary>
        /// The only child of this node. The validating constructors guarantee it is non-null, while
        /// the error-node constructors never assign it and leave it null.
        /// </summary>
        public readonly PyNamedExpr NamedExpr;

        /// <summary>
        /// The name comes straight from the wrapped expression. A PySliceExprSlice holding this
        /// node therefore reports the same string, and PySliceMultiple joins such strings with
        /// commas.
        /// </summary>
        public override string GetName() => NamedExpr.GetName();
        public const string NodeName = "SliceExpr";

        [ExcludeFromCodeCoverage]
        internal PySliceExpr(PyNamedExpr namedExpr)
            :this(MemberValidation(namedExpr) ? namedExpr : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyNamedExpr namedExpr)
        {
            var missingMember = namedExpr == null ? "NamedExpr" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "PySliceExpr must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage()]
        protected PySliceExpr(PyNamedExpr namedExpr, int __filler)
            : base(0)
        {
            this.NamedExpr = namedExpr;
        }

        [ExcludeFromCodeCoverage]
        internal PySliceExpr(PyNamedExpr namedExpr, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(namedExpr) ? namedExpr : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PySliceExpr(ref LocationInfo locationInfo, PyNamedExpr namedExpr)
            : base(ref locationInfo, false)
        {
            this.NamedExpr = namedExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PySliceExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PySliceExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PySliceExpr(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return PyConstants.SliceExpr; }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(NamedExpr);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PySliceExpr, PySliceExpr.Builder> Factory { get { return factory ?? (factory = new Factory422()); } }

        [ExcludeFromCodeCoverage] // <generated-code>
        private class Factory422 : Factory<PySliceExpr, PySliceExpr.Builder>
        {
            protected override PySliceExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PySliceExpr(ref location);
            }

            protected override PySliceExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PySliceExpr(text);
            }

            public override PySliceExpr.Builder CreateBuilder(PySliceExpr node)
            {
                return new PySliceExpr.Builder(node);
            }
        }
        

        [ExcludeFromCodeCoverage]
        public PySliceExpr Copy(
            PyNamedExpr namedExpr = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateSliceExpr(
                namedExpr ?? NamedExpr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateSliceExpr(ctx.Apply(this.NamedExpr));


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))] // <generated-code>
        internal class Serializer : CompoundSerializer<PySliceExpr>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PySliceExpr node, SerializerContext ctx)
            {
                ctx.Write(node.NamedExpr);
            }
    
            protected override PySliceExpr CreateObject(SerializerContext ctx)
            {
                // Calls the filler constructor, so a deserialized node skips MemberValidation.
                return new PySliceExpr((PyNamedExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage] // <generated-code>
        public class Builder : CompoundBuilder<PySliceExpr>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the child. GetNamedExprBuilder
            /// and the member proxy receive it by ref, so their changes land in this field.
            /// </summary>
            private Member<PyNamedExpr> namedExpr;

            public Builder(PySliceExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					namedExpr.Value = origin.NamedExpr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.SliceExpr;
                }
            }

            public PyNamedExpr NamedExpr
            {
                get
                {
                    return namedExpr.Value;
                }
                set
                {
                    // The throw expression rejects null before SetValue runs. A builder therefore
                    // can never be given an empty child through this property.
                    namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "NamedExpr value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets or creates the <see cref="BaseBuilder"/> associated with the <c>namedExpr</c> member in this.
            /// </summary>
            /// <param name="factory">the factory used to create the builder in case is first created.</param>
            /// <returns>The builder associated to this.</returns>
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyNamedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref namedExpr);
            }

            /// <summary>
            /// Sets the builder associated to the <c>namedExpr</c> member in this.
            /// </summary>
            /// <param name="builder">the builder to set.</param>
            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyNamedExpr
            {
				namedExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a slot delegate for the <c>namedExpr</c> member in this.
            /// </summary>
            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.namedExpr);
            }

            protected override PySliceExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(namedExpr.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.SliceExpr(namedExpr.GetValue());
                }
                catch (ArgumentNullException argEx)
                {
                    throw GetMissingMemberException(argEx);
                }
            }
        }
        // </generated-code>

        private static Factory422 factory;
        private const long uniqueKey = 638309936253291300L;
        }
    }
