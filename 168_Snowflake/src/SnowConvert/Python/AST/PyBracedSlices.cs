/*
 * Represents a bracketed slice list, '[' slices ']', as a syntax node whose three children are
 * held in readonly fields. The internal constructors reject null children before any field is set.
 * The Serializer writes the children in slot order and reads them back in the same order through
 * the unchecked constructor. Copy, Replace and the Builder all produce new nodes through
 * PyEmit.Instance. The Builder exposes only Slices, and Copy carries the brackets over from the
 * existing node. The error-node constructors build childless nodes from raw text or a location, as
 * the nested factory's CreateErrorNode methods do.
 */
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Factory = Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Python.AST.PyBracedSlices, Snowflake.SnowConvert.Python.AST.PyBracedSlices.Builder>;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyBracedSlices : PyCompound
    {
        public const string NodeName = "BracedSlices";

        /// <summary>
        /// Wraps the slices' own name in brackets, so slices named "1:2" give "[1:2]".
        /// </summary>
        public override string GetName()
        {
            return "[" + Slices.GetName() + "]";
        }

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null child
        /// throws before the base constructor runs. Since it either returns true or throws, the
        /// conditional always passes lbracket through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket)
          : this(MemberValidation (lbracket, slices, rbracket) ? lbracket : null, slices, rbracket, 0) { }

        /// <summary>
        /// Checks the children in declaration order and reports only the first null one, by field
        /// name. For example, with lbracket set and slices null, the exception's parameter name is
        /// "Slices".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket)
        {
            string foundNull = lbracket == null ? nameof(Lbracket) : slices == null ? nameof(Slices) : rbracket == null ? nameof(Rbracket) : null;
            if (foundNull != null)
                throw new ArgumentNullException(foundNull, "PyBracedSlices must not contain null members.");

            return true;
        }

        /// <summary>
        /// The __filler argument is never read; it only tells this unchecked overload apart from
        /// the internal one with the same three child types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket, int __filler)
          : base(0)
        {
            Lbracket = lbracket;
            Slices = slices;
            Rbracket = rbracket;
        }

        public readonly PyPunctuator Lbracket;

        public readonly PySlices Slices;

        public readonly PyPunctuator Rbracket;

        /// <summary>
        /// Same null check as the three-argument constructor, but it keeps the supplied location
        /// and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyBracedSlices(PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation (lbracket, slices, rbracket) ? lbracket : null, slices, rbracket) { }

        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(ref LocationInfo locationInfo, PyPunctuator lbracket, PySlices slices, PyPunctuator rbracket)
          : base(ref locationInfo, false)
        {
            Lbracket = lbracket;
            Slices = slices;
            Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        /// <summary>
        /// Error-node constructors: these carry raw text or a location but no children, so
        /// Lbracket, Slices and Rbracket stay null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyBracedSlices(Sequence<PlainAtom> text)
          : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyBracedSlices(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyBracedSlices(PlainAtom node)
          : base (node) { }

        /// <summary>
        /// Created on first use by the Factory property and cached here for later calls.
        /// </summary>
        private static Factory281 factory;

        /// <summary>
        /// Returned as the Serializer's Key, the value that ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 638309936253137710L;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.BracedSlices;
            }
        }

        /// <summary>
        /// Slot indexes follow source order: 0 is '[', 1 the slices, 2 is ']'. The count must stay
        /// in step with SlotCount, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lbracket);
                case 1:
                    return slot.Fill(Slices);
                case 2:
                    return slot.Fill(Rbracket);
                default:
                    throw new ArgumentException("Index out of bounds");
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

        [ExcludeFromCodeCoverage]
        private class Factory281 : Factory
        {
            protected override PyBracedSlices CreateErrorNode(ref LocationInfo location)
            {
                return new PyBracedSlices(ref location);
            }

            protected override PyBracedSlices CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyBracedSlices(text);
            }

            public override PyBracedSlices.Builder CreateBuilder(PyBracedSlices node)
            {
                return new PyBracedSlices.Builder(node);
            }
        }
        /// <summary>
        /// Creates the factory on first access, then returns the same cached instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            get
            {
                return factory ?? (factory = new Factory281());
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyBracedSlices>
        {
            public override long Key
            {
                get
                {
                    return PyBracedSlices.uniqueKey;
                }
            }

            /// <summary>
            /// CreateObject reads the children back with three ctx.Read calls, which C# evaluates
            /// left to right. The write order here must therefore stay '[', slices, ']'.
            /// </summary>
            protected override void WriteChildren(PyBracedSlices node, SerializerContext ctx)
            {
                ctx.Write<PyPunctuator>(node.Lbracket);
                ctx.Write<PySlices>(node.Slices);
                ctx.Write<PyPunctuator>(node.Rbracket);
            }

            protected override PyBracedSlices CreateObject(SerializerContext ctx)
            {
                return new PyBracedSlices((PyPunctuator)ctx.Read(), (PySlices)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Passing null for slices keeps the current Slices, and both brackets are always taken
        /// from this node. TrackCopy records the new node against this one, using the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBracedSlices Copy(PySlices slices = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyBracedSlices reuseOrCreate = PyEmit.Instance.CreateBracedSlices(this.Lbracket, slices ?? this.Slices, Rbracket);
            TrackCopy(reuseOrCreate, trackerTokenSource);
            return reuseOrCreate;
        }

        /// <summary>
        /// Runs each child through ctx.Apply and rebuilds the node from the three results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateBracedSlices(ctx.Apply<PyPunctuator>(this.Lbracket), ctx.Apply<PySlices>(this.Slices), ctx.Apply<PyPunctuator>(this.Rbracket));
        }

        /// <summary>
        /// Edits only the slices child. When an origin is given, it starts from the origin's Slices
        /// so an unmodified build reproduces it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyBracedSlices>
        {
            public Builder(PyBracedSlices origin = null) : base(origin)
            {
                if (origin != null)
                {
                    slices.Value = origin.Slices;
                }
            }

            public override int TypeId
            {
                get { return PyConstants.BracedSlices; }
            }


            /// <summary>
            /// Holds either a finished PySlices value or a nested builder, set through
            /// SetSlicesBuilder or GetSlicesBuilder.
            /// </summary>
            private BaseBuilder.Member<PySlices> slices;

            public PySlices Slices
            {
                get
                {
                    return slices.Value;
                }

                set
                {
                    // Null is refused here, so clearing the slices through this property is
                    // impossible.
                    slices.SetValue(value ?? throw new ArgumentNullException("value", "Slices value can't be null."), this);
                }
            }

            public TBuilder GetSlicesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySlices where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PySlices, TNode, TBuilder>(factory, ref this.slices);
            }

            public void SetSlicesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlices
            {
                this.slices.SetBuilder(builder, this);
            }

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own slices member.
            /// </summary>
            public MemberProxy<PySlices> GetSlicesSlot()
            {
                return CreateMemberProxy<Builder, PySlices>(this, state => ref state.slices);
            }

            /// <summary>
            /// With an origin, the build goes through Origin.Copy, which keeps the origin's
            /// brackets. Without one, only the slices and the comments are passed to
            /// PyEmit.Instance.BracedSlices. A missing member there surfaces as
            /// ArgumentNullException and is rethrown through GetMissingMemberException.
            /// </summary>
            protected override PyBracedSlices BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.slices.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.BracedSlices(this.slices.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
