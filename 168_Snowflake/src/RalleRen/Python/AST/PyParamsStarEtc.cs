/*
 * Represents a parameter list made only of a single star part in the converter's Python syntax
 * tree. The internal constructors reject a null child, then chain to protected constructors that
 * only store it, while error constructors leave it unset. The one child is exposed as slot 0,
 * serialized and read back alone, and rebuilt by Copy, Replace and the nested Builder, each of
 * which creates the new node through PyEmit.Instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyParamsStarEtc
        : PyParams
    {
        /// <summary>
        /// Required child; it is null only on nodes built by the error or text constructors.
        /// </summary>
        public readonly PyStarEtc StarEtc;

        public new const string NodeName = "ParamsStarEtc";

        /// <summary>
        /// The node's name comes from the star part.
        /// </summary>
        public override string GetName()
         => StarEtc.GetName();
        #region Intance creation methods

        [ExcludeFromCodeCoverage]
        internal PyParamsStarEtc(PyStarEtc starEtc) : this(MemberValidation(starEtc) ? starEtc : default, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyStarEtc starEtc)
        {
            // Only one member can be invalid, so this is either StarEtc's name or null.
            var invalidMember = starEtc is null ? nameof(StarEtc) : null;
            if (invalidMember is not null) throw new ArgumentNullException(invalidMember, "PyParamsStarEtc must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(PyStarEtc starEtc, int __filler) : base(default(int))
        {
            StarEtc = starEtc;
        }

        [ExcludeFromCodeCoverage]
        internal PyParamsStarEtc(PyStarEtc starEtc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starEtc) ? starEtc : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(ref LocationInfo locationInfo, PyStarEtc starEtc) : base(ref locationInfo, false)
        {
            StarEtc = starEtc;
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamsStarEtc(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamsStarEtc(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(PlainAtom node) : base(node)
        {
        }
        #endregion
        #region Compound implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ParamsStarEtc;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(StarEtc);
                    }
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        #endregion
        #region Factory

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static Factory460 factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyParamsStarEtc, Builder> Factory
        {
            get
            {
                return factory ??= new Factory460();
            }
        }
        #endregion
        #region Copy

        [ExcludeFromCodeCoverage]
        public PyParamsStarEtc Copy(PyStarEtc starEtc = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = PyEmit.Instance.CreateParamsStarEtc(starEtc ?? StarEtc);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateParamsStarEtc(ctx.Apply(StarEtc));
        #endregion
        #region Factory_classes

        [ExcludeFromCodeCoverage]
        private class Factory460
            : Factory<PyParamsStarEtc, Builder>
        {
            protected override PyParamsStarEtc CreateErrorNode(ref LocationInfo location)
            {
                return new PyParamsStarEtc(ref location);
            }

            protected override PyParamsStarEtc CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyParamsStarEtc(text);
            }

            public override Builder CreateBuilder(PyParamsStarEtc node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<PyParamsStarEtc>
        {
            /// <summary>
            /// Fixed key returned by Key to identify this node type to the serializer.
            /// </summary>
            private const long uniqueKey = 638309936253331170L;
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PyParamsStarEtc node, SerializerContext ctx)
            {
                // The single child is the whole payload, so CreateObject reads exactly one value
                // back.
                ctx.Write(node.StarEtc);
            }

            protected override PyParamsStarEtc CreateObject(SerializerContext ctx)
            {
                // Bypasses MemberValidation through the filler overload, so a null read is not
                // rejected here.
                return new PyParamsStarEtc((PyStarEtc)ctx.Read(), default(int));
            }
        }
        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamsStarEtc>
        {
            /// <summary>
            /// Copies the origin's child into the member so edits start from it.
            /// </summary>
            public Builder(PyParamsStarEtc origin = default) : base(origin)
            {
                if (!(origin is null))
                {
                    starEtc.Value = origin.StarEtc;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ParamsStarEtc;
                }
            }
            private Member<PyStarEtc> starEtc;
            public PyStarEtc StarEtc
            {
                get
                {
                    return starEtc.Value;
                }

                set
                {
                    // Rejected at assignment because the child is required, unlike the optional
                    // StarEtc member in PyParamsSlashWithDefault.
                    starEtc.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarEtc value can't be null."), this);
                }
            }
            public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyStarEtc
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref starEtc);
            }

            public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarEtc
            {
                starEtc.SetBuilder(builder, this);
            }
            public MemberProxy<PyStarEtc> GetStarEtcSlot()
            {
                // The static ref lambda gives the proxy direct access to this builder's field.
                return CreateMemberProxy<Builder, PyStarEtc>(this, static builder => ref builder.starEtc);
            }

            /// <summary>
            /// With an origin the result is a tracked Copy; otherwise a new node is emitted, and a
            /// null-argument failure from a missing child becomes the base builder's missing-member
            /// exception.
            /// </summary>
            protected override PyParamsStarEtc BuildImpl()
            {
                if (!(Origin is null))
                    return Origin.Copy(starEtc.GetValue(), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ParamsStarEtc(starEtc.GetValue());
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
