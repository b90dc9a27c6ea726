/*
 * Represents a closed pattern node whose single child is a PyLiteralPatternOrStr, and supplies the
 * code to create, inspect, serialize, copy, rewrite and build it. The internal constructors
 * validate the child before storing it. The protected filler constructor stores the child
 * unchecked, and the serializer reuses it. Generic tree code reaches the child through AstType,
 * SlotCount and GetSlot, which must agree on one slot at index 0. The nested Builder keeps the
 * child as a Member value or nested builder, and BuildImpl hands the resolved value to PyEmit to
 * produce the node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyCPLiteralPatternOrStr : PyClosedPattern
    {
        /// <summary>
        /// The only child. It is set once in a constructor and exposed through slot 0, the
        /// serializer and the builder.
        /// </summary>
        public readonly PyLiteralPatternOrStr LiteralPatternOrStr;

        public const string NodeName = "CPLiteralPatternOrStr";

        /// <summary>
        /// The node keeps no text of its own, so its name is whatever the wrapped literal-or-string
        /// node reports.
        /// </summary>
        override public string GetName()
        {
            return this.LiteralPatternOrStr.GetName();

        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the null branch of the conditional is
        /// never taken. The conditional only lets the check run inside the constructor initializer
        /// before chaining to the filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyCPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr)
            : this(MemberValidation(literalPatternOrStr) ? literalPatternOrStr : null, 0)
        {

        }

        /// <summary>
        /// Picks the name of the first null member, here the only one, and throws
        /// ArgumentNullException with it. It returns true when nothing is null, so callers can use
        /// it inside an expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(PyLiteralPatternOrStr literalPatternOrStr)
        {
            string paramName =
                literalPatternOrStr == null ? "LiteralPatternOrStr" :
                null;

            if (paramName != null)
                throw new ArgumentNullException(paramName, "PyCPLiteralPatternOrStr must not contain null members.");

            return true;
        }

        /// <summary>
        /// The unused int only gives this unchecked overload a signature distinct from the internal
        /// validating one, which takes the same node parameter.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr, int __filler)
            : base(0)
        {
            this.LiteralPatternOrStr = literalPatternOrStr;
        }

        /// <summary>
        /// Runs the same validation as the other internal constructor, but keeps the source
        /// location and passes false to the base as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyCPLiteralPatternOrStr(PyLiteralPatternOrStr literalPatternOrStr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(literalPatternOrStr) ? literalPatternOrStr : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPLiteralPatternOrStr(ref LocationInfo locationInfo, PyLiteralPatternOrStr literalPatternOrStr)
            : base(ref locationInfo, false)
        {
            this.LiteralPatternOrStr = literalPatternOrStr;
            
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPLiteralPatternOrStr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Error-node form built from raw text, used by Factory391; the child stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyCPLiteralPatternOrStr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by Factory391: it passes true as the error flag and leaves
        /// LiteralPatternOrStr null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyCPLiteralPatternOrStr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyCPLiteralPatternOrStr(PlainAtom node)
            : base(node)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.CPLiteralPatternOrStr; }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount. Any other index, including a
        /// negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(this.LiteralPatternOrStr);
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static Factory391 factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PyCPLiteralPatternOrStr, PyCPLiteralPatternOrStr.Builder> Factory
        {
            get { return factory ?? (factory = new Factory391()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory391 : Factory<PyCPLiteralPatternOrStr, PyCPLiteralPatternOrStr.Builder>
        {
            protected override PyCPLiteralPatternOrStr CreateErrorNode(ref LocationInfo location)
            {
                return new PyCPLiteralPatternOrStr(ref location);
            }
            protected override PyCPLiteralPatternOrStr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyCPLiteralPatternOrStr(text);
            }
            public override PyCPLiteralPatternOrStr.Builder CreateBuilder(PyCPLiteralPatternOrStr node)
            {
                return new PyCPLiteralPatternOrStr.Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this constant as the identifier for this node type.
        /// </summary>
        const long uniqueKey = 638309936253257880L;
        /// <summary>
        /// Exported for composition as an ISerializerDelegate. It writes the one child and reads it
        /// back in the same position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PyCPLiteralPatternOrStr>
        {
            public override long Key
            {
                get { return PyCPLiteralPatternOrStr.uniqueKey; }
            }

            protected override void WriteChildren(PyCPLiteralPatternOrStr node, SerializerContext ctx)
            {
                ctx.Write(node.LiteralPatternOrStr);
            }

            /// <summary>
            /// Rebuilds the node through the unchecked filler constructor, so the child read back
            /// is stored without MemberValidation.
            /// </summary>
            protected override PyCPLiteralPatternOrStr CreateObject(SerializerContext ctx)
            {
                return new PyCPLiteralPatternOrStr((PyLiteralPatternOrStr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The literal argument does not replace the child; it is forwarded to the child's own
        /// Copy. PyEmit wraps the copied child, and TrackCopy links the result to this node through
        /// the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyCPLiteralPatternOrStr Copy(Choice<PyLiteralPattern, PyAtomStrings> literal = default(Choice<PyLiteralPattern, PyAtomStrings>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateCPLiteralPatternOrStr(LiteralPatternOrStr.Copy(literal, trackerTokenSource));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Lets the replacer context substitute the child, then builds a new node around whatever
        /// Apply returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateCPLiteralPatternOrStr(ctx.Apply(this.LiteralPatternOrStr));
        }
        /// <summary>
        /// Mutable counterpart used to assemble or edit the node. When given an origin, it starts
        /// from that node's child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyCPLiteralPatternOrStr>
        {
            /// <summary>
            /// Holds either a concrete child value or a nested builder for it; BuildImpl resolves
            /// it with GetValue.
            /// </summary>
            Member<PyLiteralPatternOrStr> literalPatternOrStr;

            public Builder(PyCPLiteralPatternOrStr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.literalPatternOrStr.Value = origin.LiteralPatternOrStr;
                }
            }

            override public int TypeId
            {
                get { return PyConstants.CPLiteralPatternOrStr; }
            }

            public PyLiteralPatternOrStr LiteralPatternOrStr
            {
                get
                {
                    return this.literalPatternOrStr.Value;
                }
                set
                {
                    // Null is rejected at assignment with ArgumentNullException.
                    this.literalPatternOrStr.SetValue(value ?? throw new ArgumentNullException("value", "LiteralPatternOrStr value can't be null."),
                        this);
                }
            }


            /// <summary>
            /// Returns a builder for the child, obtained through the given factory. It works on the
            /// same literalPatternOrStr member that BuildImpl later reads.
            /// </summary>
            public TBuilder GetLiteralPatternOrStrBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyLiteralPatternOrStr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<PyLiteralPatternOrStr, TNode, TBuilder>(factory, ref this.literalPatternOrStr);
            }

            /// <summary>
            /// Convenience overload that uses PyLiteralPatternOrStr.Factory for the default builder
            /// type.
            /// </summary>
            public PyLiteralPatternOrStr.Builder GetLiteralPatternOrStrBuilder()
            {
                return this.GetLiteralPatternOrStrBuilder<PyLiteralPatternOrStr, PyLiteralPatternOrStr.Builder>(PyLiteralPatternOrStr.Factory);
            }

            public void SetLiteralPatternOrStrBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyLiteralPatternOrStr
            {
                this.literalPatternOrStr.SetBuilder(builder, this);
            }

            public MemberProxy<PyLiteralPatternOrStr> GetLiteralPatternOrStrSlot()
            {
                // The ref-returning lambda lets the proxy reach this builder's member field
                // itself.
                return CreateMemberProxy(this, (PyCPLiteralPatternOrStr.Builder builder) => ref builder.literalPatternOrStr);
            }

            /// <summary>
            /// Unlike the other builders here, this one has no Origin shortcut: it always makes a
            /// fresh node from the resolved member. An ArgumentNullException on that path is
            /// rethrown as the exception built by GetMissingMemberException.
            /// </summary>
            protected override PyCPLiteralPatternOrStr BuildImpl()
            {
                try
                {
                    return PyEmit.Instance.CPLiteralPatternOrStr(this.literalPatternOrStr.GetValue());
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
