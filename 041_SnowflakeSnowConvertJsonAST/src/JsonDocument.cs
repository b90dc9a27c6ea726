/*
 * Root node of a JSON AST, holding exactly one JsonElement child. Internal constructors check that
 * the element is not null and then chain to protected constructors that only assign it. The
 * error-node constructors leave Element unset. Copy and Replace build new documents through
 * JsonEmit, which checks the element again. The nested Factory, Serializer and Builder all create
 * documents through these same constructors.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonDocument : JsonCompound
    {
        public readonly JsonElement Element;

        public new const string NodeName = "Document";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null element throws
        /// before any base constructor runs. The ternary can only yield element, because validation
        /// either returns true or throws.
        /// </summary>
        internal JsonDocument(JsonElement element) : this(
            MemberValidation(element) ? element : null, 0)
        { }

        /// <summary>
        /// Names the missing member in the exception, which is "Element" for the only child this
        /// node has.
        /// </summary>
        private static bool MemberValidation(JsonElement element)
        {
            string missingMember =
                element == null ? nameof(Element) :
                    null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember,
                                                "JsonDocument must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without checking. Both the validated constructor and the serializer use this
        /// path.
        /// </summary>
        protected JsonDocument(JsonElement element, int __filler) : base(0)
        {
            Element = element;
        }

        /// <summary>
        /// Does the same check but keeps the given location, and it marks the node as not an error.
        /// </summary>
        internal JsonDocument(JsonElement element, ref LocationInfo locationInfo) : this(
            ref locationInfo, MemberValidation(element) ? element : null)
        { }

        protected JsonDocument(ref LocationInfo locationInfo, JsonElement element) : base(ref locationInfo, false)
        {
            Element = element;
        }

        /// <summary>
        /// Builds an error node whose Element stays null, for any caller that passes an error flag.
        /// </summary>
        protected JsonDocument(ref LocationInfo locationInfo, bool isError) : base(
            ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error node built from raw text atoms, used by the factory. Element stays null.
        /// </summary>
        protected internal JsonDocument(Sequence<PlainAtom> text) : base(text)
        {
            
        }

        /// <summary>
        /// Error node at a location, with the error flag forced to true. Element stays null.
        /// </summary>
        protected internal JsonDocument(ref LocationInfo locationInfo) : base(
            ref locationInfo, true)
        {
            
        }

        protected JsonDocument(PlainAtom node) : base(node) { }

        protected override int AstType => JsonConstants.Document;

        /// <summary>
        /// Index 0 is the only valid slot. It must stay in step with SlotCount of 1, and any other
        /// index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Element);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 1;

        #region AST.Factory

        /// <summary>
        /// The factory is created on the first access and then cached in the static field.
        /// </summary>
        public static Factory<JsonDocument, Builder> Factory => factory ?? (factory = new Factory252());
        private static Factory252 factory;
        private class Factory252 : Factory<JsonDocument, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes that have no element.
            /// </summary>
            protected override JsonDocument CreateErrorNode(ref LocationInfo location) 
            {
                return new JsonDocument(ref location);
            }

            protected override JsonDocument CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new JsonDocument(text);
            }

            public override Builder CreateBuilder(JsonDocument node) {
                return new Builder(node);
            }
        }
        #endregion

        #region AST.ICompound.Copy

        /// <summary>
        /// A null argument keeps the current value. Copy() therefore gives a new document with the
        /// same Element, and TrackCopy links the copy to this node through the optional tracker
        /// source.
        /// </summary>
        public JsonDocument Copy(
            JsonElement element = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JsonDocument copy = JsonEmit.Instance.CreateDocument(element ?? Element);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion
        #region AST.Compound.Replace
        /// <summary>
        /// Runs the replacer over the single child and wraps the result in a new, validated
        /// document.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JsonEmit.Instance.CreateDocument(ctx.Apply(Element));
        }
        #endregion

        #region AST.Serialization.Serializer

        /// <summary>
        /// Exported as an ISerializerDelegate. Key returns uniqueKey, which identifies this node
        /// type in serialized data.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JsonDocument>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single child. CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(JsonDocument node, SerializerContext ctx)
            {
                ctx.Write(node.Element);
            }

            protected override JsonDocument CreateObject(SerializerContext ctx)
            {
                // Rebuilds the node through the unvalidated filler constructor, casting the one
                // value that was read back.
                return new JsonDocument((JsonElement) ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 638309937926033750L;
        #endregion

        #region AST.Builder

        public class Builder : CompoundBuilder<JsonDocument>
        {
            /// <summary>
            /// When an origin is given, the builder starts from its element, so BuildImpl can copy
            /// the origin and change only what was set.
            /// </summary>
            public Builder(JsonDocument origin = null) : base(origin)
            {
                if (origin != null) 
                {
                    element.Value = origin.Element;
                }
            }

			public override int TypeId => JsonConstants.Document;

            private BaseBuilder.Member<JsonElement> element;
			public JsonElement Element
			{
				get { return element.Value; }
				// Refuses null before storing. SetValue also receives the builder so that it can
				// record the change.
				set { element.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Element value can't be null."), this); }
			}
			/// <summary>
			/// Returns a builder for the element slot, created through the given factory, so that
			/// the child can be edited in place.
			/// </summary>
			public TBuilder GetElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : JsonElement
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<JsonElement, TNode, TBuilder>(factory, ref element);
			}

			public void SetElementBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : JsonElement
			{
				element.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gives a proxy over the element field itself, through a ref-returning lambda.
			/// </summary>
			public MemberProxy<JsonElement> GetElementSlot() 
			{
				return CreateMemberProxy(this, b => ref b.element);
			}

            /// <summary>
            /// A builder with an origin copies it and passes along the copy tracker token. A
            /// builder without one emits a fresh document, and the ArgumentNullException for a
            /// missing element is turned into the builder's missing-member exception.
            /// </summary>
            protected override JsonDocument BuildImpl() 
            {
                if (Origin != null) {
                    return Origin.Copy(
                        element: element.GetValue(),
						trackerTokenSource: CopyTrackerToken);
                }
                
                try {
                    return JsonEmit.Instance.Document(element.GetValue());
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
