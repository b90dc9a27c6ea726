/*
 * Defines an immutable syntax-tree node made of a string element between a left and a right
 * bracket punctuator, along with its factory, serializer and builder. The internal constructors
 * check that none of the three children is null before chaining to protected constructors that
 * store them. The protected overloads with an int filler skip that check, and the serializer uses
 * one of them when it reads children back. Children are exposed as three ordered slots, and the
 * serializer writes and reads them in the same order. The Builder tracks only the string element:
 * building either copies the origin node with that element or asks JupyterEmit for a new node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public class JupyterArraySqlElement : JupyterSqlElement
    {
        public readonly JupyterPunctuator LBracket;
        public readonly JupyterStringSqlElement StringSqlElement;
        public readonly JupyterPunctuator RBracket;

        public const string NodeName = "ArraySqlElement";
        private static Factory548 factory;
        private const long uniqueKey = 638340191964838050L;

        /// <summary>
        /// MemberValidation runs as a constructor-chain argument, so the null check happens before
        /// any field is assigned. It either throws or returns true, so the conditional always
        /// passes lBracket on.
        /// </summary>
        internal JupyterArraySqlElement(JupyterPunctuator lBracket, JupyterStringSqlElement stringSqlElement, JupyterPunctuator rBracket) : this(MemberValidation(lBracket, stringSqlElement, rBracket) ? lBracket : null, stringSqlElement, rBracket, 0)
        {
        }

        private static bool MemberValidation(JupyterPunctuator lBracket, JupyterStringSqlElement stringSqlElement, JupyterPunctuator rBracket)
        {
            // Only the first null child, in declaration order, is reported. For example, if both
            // lBracket and rBracket are null, the exception names LBracket.
            string __member__ = lBracket is null ? "LBracket" : stringSqlElement is null ? "StringSqlElement" : rBracket is null ? "RBracket" : null;
            if (__member__ != null)
            {
                throw new ArgumentNullException(__member__, "JupyterArraySqlElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read. It only separates this non-validating overload from the
        /// validating internal one that takes the same three children.
        /// </summary>
        protected JupyterArraySqlElement(JupyterPunctuator lBracket, JupyterStringSqlElement stringSqlElement, JupyterPunctuator rBracket, int __filler) : base(0)
        {
            LBracket = lBracket;
            StringSqlElement = stringSqlElement;
            RBracket = rBracket;
        }

        /// <summary>
        /// Runs the same validation as the other internal constructor, but this node also records
        /// the given source location.
        /// </summary>
        internal JupyterArraySqlElement(JupyterPunctuator lBracket, JupyterStringSqlElement stringSqlElement, JupyterPunctuator rBracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lBracket, stringSqlElement, rBracket) ? lBracket : null, stringSqlElement, rBracket)
        {
        }

        protected JupyterArraySqlElement(ref LocationInfo locationInfo, JupyterPunctuator lBracket, JupyterStringSqlElement stringSqlElement, JupyterPunctuator rBracket) : base(ref locationInfo, false)
        {
            LBracket = lBracket;
            StringSqlElement = stringSqlElement;
            RBracket = rBracket;
        }

        /// <summary>
        /// The error-node constructors here and below never assign the three children, so LBracket,
        /// StringSqlElement and RBracket stay null on such nodes.
        /// </summary>
        protected JupyterArraySqlElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal JupyterArraySqlElement(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal JupyterArraySqlElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected JupyterArraySqlElement(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => JupyterConstants.ArraySqlElement;

        /// <summary>
        /// Maps slot index 0 to the left bracket, 1 to the string element and 2 to the right
        /// bracket, which matches SlotCount of 3 and the serializer order. Any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                default:
                    throw new ArgumentException("Index out of bounds");
                case 0:
                    return slot.Fill(LBracket);
                case 1:
                    return slot.Fill(StringSqlElement);
                case 2:
                    return slot.Fill(RBracket);
            }
        }

        protected override int SlotCount => 3;

        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static Factory<JupyterArraySqlElement, JupyterArraySqlElement.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory548());
            }
        }

        /// <summary>
        /// Reuses both brackets and builds the node through JupyterEmit. A null stringSqlElement
        /// argument keeps the current element, so this method cannot clear it. TrackCopy is then
        /// called with the result and the optional token source.
        /// </summary>
        public JupyterArraySqlElement Copy(JupyterStringSqlElement stringSqlElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JupyterArraySqlElement result = JupyterEmit.Instance.CreateArraySqlElement(LBracket, stringSqlElement ?? StringSqlElement, RBracket);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each child through ctx.Apply in slot order, then builds a new node from the
        /// results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JupyterEmit.Instance.CreateArraySqlElement(ctx.Apply(LBracket), ctx.Apply(StringSqlElement), ctx.Apply(RBracket));
        }

        /// <summary>
        /// Creates error nodes, from a location or from raw text, and creates builders seeded from
        /// an existing node.
        /// </summary>
        private class Factory548 : Factory<JupyterArraySqlElement, JupyterArraySqlElement.Builder>
        {
            protected override JupyterArraySqlElement CreateErrorNode(ref LocationInfo location)
            {
                return new JupyterArraySqlElement(ref location);
            }

            protected override JupyterArraySqlElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JupyterArraySqlElement(text);
            }

            public override JupyterArraySqlElement.Builder CreateBuilder(JupyterArraySqlElement node)
            {
                return new JupyterArraySqlElement.Builder(node);
            }
        }

        /// <summary>
        /// Exported for MEF composition as an ISerializerDelegate. Key returns this type's fixed
        /// uniqueKey constant.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JupyterArraySqlElement>
        {
            public override long Key
            {
                get
                {
                    return JupyterArraySqlElement.uniqueKey;
                }
            }

            protected override void WriteChildren(JupyterArraySqlElement node, SerializerContext ctx)
            {
                ctx.Write(node.LBracket);
                ctx.Write(node.StringSqlElement);
                ctx.Write(node.RBracket);
            }

            /// <summary>
            /// Reads the three children in the order WriteChildren wrote them. It uses the filler
            /// constructor, so deserialized nodes are not null-checked.
            /// </summary>
            protected override JupyterArraySqlElement CreateObject(SerializerContext ctx)
            {
                return new JupyterArraySqlElement((JupyterPunctuator)ctx.Read(), (JupyterStringSqlElement)ctx.Read(), (JupyterPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the string element. A node built without an origin gets its brackets from
        /// JupyterEmit.ArraySqlElement, and a node built with an origin keeps the origin's
        /// brackets.
        /// </summary>
        public class Builder : CompoundBuilder<JupyterArraySqlElement>
        {
            /// <summary>
            /// Shared by all builders and created on the first call to GetStringSqlElementSlot.
            /// </summary>
            private static BaseBuilder.MemberAccessor<JupyterStringSqlElement, Builder> stringSqlElementAccessor;

            private BaseBuilder.Member<JupyterStringSqlElement> stringSqlElement;

            /// <summary>
            /// Seeding from origin means that building with no changes reuses the same string
            /// element.
            /// </summary>
            public Builder(JupyterArraySqlElement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    this.stringSqlElement.Value = origin.StringSqlElement;
                }
            }

            public override int TypeId
            {
                get
                {
                    return JupyterConstants.ArraySqlElement;
                }
            }

            public JupyterStringSqlElement StringSqlElement
            {
                get
                {
                    return this.stringSqlElement.Value;
                }
                set
                {
                    // Rejects null with ArgumentNullException before storing the value. The
                    // getter, by contrast, can still return an unset value.
                    this.stringSqlElement.SetValue(value ?? throw new ArgumentNullException("value", "StringSqlElement value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for the string element from the given factory, working on the
            /// member field by reference.
            /// </summary>
            public TBuilder GetStringSqlElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JupyterStringSqlElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.stringSqlElement);
            }

            public void SetStringSqlElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JupyterStringSqlElement
            {
                this.stringSqlElement.SetBuilder(builder, this);
            }

            public MemberProxy<JupyterStringSqlElement> GetStringSqlElementSlot()
            {
                // Wraps the static ref-returning accessor in a proxy bound to this builder, so the
                // proxy reads and writes this instance's member field.
                return BaseBuilder.CreateMemberProxy(this, stringSqlElementAccessor ?? (stringSqlElementAccessor = new BaseBuilder.MemberAccessor<JupyterStringSqlElement, Builder>(AccessStringSqlElement)));
            }

            private static ref BaseBuilder.Member<JupyterStringSqlElement> AccessStringSqlElement(Builder builder)
            {
                return ref builder.stringSqlElement;
            }

            /// <summary>
            /// With an origin, the origin is copied with the current string element and the
            /// builder's copy tracker token. Otherwise JupyterEmit creates the node and is given
            /// the builder's comments. Only this second path turns an ArgumentNullException, thrown
            /// while reading the member or creating the node, into the base class's missing-member
            /// exception.
            /// </summary>
            protected override JupyterArraySqlElement BuildImpl()
            {
                if (base.Origin is not null)
                {
                    return base.Origin.Copy(this.stringSqlElement.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return JupyterEmit.Instance.ArraySqlElement(this.stringSqlElement.GetValue(), base.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
