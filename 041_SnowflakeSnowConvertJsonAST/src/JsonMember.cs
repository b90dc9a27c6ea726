/*
 * AST node for one JSON object entry: a string key, a colon punctuator and a value element, held
 * in that slot order. Internal constructors reject null parts before they assign anything, while
 * the error-node constructors leave all three unset. Copy can swap the key and the value but
 * always keeps the existing colon. Replace runs the replacer over all three. The Builder lets the
 * key be null when it starts from an existing member, and in that case the original key is kept.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonMember : JsonCompound
    {
        public readonly JsonString String;
        public readonly JsonPunctuator Colon;
        public readonly JsonElement Element;

        public new const string NodeName = "Member";

        internal JsonMember(JsonString @string, JsonPunctuator colon, JsonElement element) : this(
            MemberValidation(@string, colon, element) ? @string : null, colon, element, 0)
        { }

        /// <summary>
        /// Checks the parts in the order String, Colon, Element and names the first null one. For
        /// example, a key with a null colon and a null element throws for "Colon".
        /// </summary>
        private static bool MemberValidation(JsonString @string, JsonPunctuator colon, JsonElement element)
        {
            string missingMember =
                @string == null ? nameof(String) :
                    colon == null ? nameof(Colon) :
                        element == null ? nameof(Element) :
                            null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember,
                                                "JsonMember must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns all three parts without checking. Used by the validated constructor and by the
        /// serializer.
        /// </summary>
        protected JsonMember(JsonString @string, JsonPunctuator colon, JsonElement element, int __filler) : base(0)
        {
            String = @string;
            Colon = colon;
            Element = element;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor but keeps the location, and
        /// it marks the node as not an error.
        /// </summary>
        internal JsonMember(JsonString @string, JsonPunctuator colon, JsonElement element,
            ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(@string, colon, element) ? @string : null, colon, element)
        { }

        protected JsonMember(ref LocationInfo locationInfo, JsonString @string, JsonPunctuator colon,
            JsonElement element) : base(ref locationInfo, false)
        {
            String = @string;
            Colon = colon;
            Element = element;
        }

        /// <summary>
        /// The error constructors here and below leave String, Colon and Element null.
        /// </summary>
        protected JsonMember(ref LocationInfo locationInfo, bool isError) : base(
            ref locationInfo, isError)
        {
            
        }

        protected internal JsonMember(Sequence<PlainAtom> text) : base(text)
        {
            
        }

        protected internal JsonMember(ref LocationInfo locationInfo) : base(
            ref locationInfo, true)
        {
            
        }

        protected JsonMember(PlainAtom node) : base(node) { }

        protected override int AstType => JsonConstants.Member;

        /// <summary>
        /// Slots 0, 1 and 2 map to the key, the colon and the value. Any other index throws,
        /// matching SlotCount of 3.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: 
                    return slot.Fill(String);
                case 1: 
                    return slot.Fill(Colon);
                case 2: 
                    return slot.Fill(Element);
            }
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount => 3;

        #region AST.Factory

        /// <summary>
        /// The factory is created on first access and cached. Its error nodes have no parts.
        /// </summary>
        public static Factory<JsonMember, Builder> Factory => factory ?? (factory = new Factory253());
        private static Factory253 factory;
        private class Factory253 : Factory<JsonMember, Builder>
        {
            protected override JsonMember CreateErrorNode(ref LocationInfo location) 
            {
                return new JsonMember(ref location);
            }

            protected override JsonMember CreateErrorNode(Sequence<PlainAtom> text) 
            {
                return new JsonMember(text);
            }

            public override Builder CreateBuilder(JsonMember node) {
                return new Builder(node);
            }
        }
        #endregion

        #region AST.ICompound.Copy

        /// <summary>
        /// A null key or element keeps the current one, and the colon always comes from this node.
        /// Copy(element: x) keeps String and Colon and replaces only the value.
        /// </summary>
        public JsonMember Copy(
            JsonString @string = null,
            JsonElement element = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
        {
            JsonMember copy = JsonEmit.Instance.CreateMember(@string ?? String, Colon, element ?? Element);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        #endregion
        #region AST.Compound.Replace
        /// <summary>
        /// All three parts go through the replacer, including the colon, and CreateMember validates
        /// the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return JsonEmit.Instance.CreateMember(ctx.Apply(String), ctx.Apply(Colon), ctx.Apply(Element));
        }
        #endregion

        #region AST.Serialization.Serializer

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JsonMember>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes key, colon and value in slot order. CreateObject must read them back in this
            /// same order.
            /// </summary>
            protected override void WriteChildren(JsonMember node, SerializerContext ctx)
            {
                ctx.Write(node.String);
                ctx.Write(node.Colon);
                ctx.Write(node.Element);
            }

            protected override JsonMember CreateObject(SerializerContext ctx)
            {
                return new JsonMember((JsonString) ctx.Read(), (JsonPunctuator) ctx.Read(), (JsonElement) ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 638309937926034920L;
        #endregion

        #region AST.Builder

        public class Builder : CompoundBuilder<JsonMember>
        {
            /// <summary>
            /// With an origin, the builder starts from its key and value. The colon is never stored
            /// here.
            /// </summary>
            public Builder(JsonMember origin = null) : base(origin)
            {
                if (origin != null) 
                {
                    @string = origin.String;
                    element.Value = origin.Element;
                }
            }

			public override int TypeId => JsonConstants.Member;

			private JsonString @string;
			public JsonString String
			{
				get { return @string; }
				// A null key is refused only when there is no origin. With an origin, null later
				// makes Copy fall back to the origin's key.
				set
				{
					if (Origin == null && value == null)
						throw new ArgumentNullException(nameof(value), "String value can't be null.");
					@string = value;
					SetModified();
				}
			}

            private BaseBuilder.Member<JsonElement> element;
			public JsonElement Element
			{
				get { return element.Value; }
				// Unlike the key, the value can never be set to null, whether or not there is an
				// origin.
				set { element.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Element value can't be null."), this); }
			}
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

			public MemberProxy<JsonElement> GetElementSlot() 
			{
				return CreateMemberProxy(this, b => ref b.element);
			}

            /// <summary>
            /// With an origin, the result is a copy with the builder's key and value, where a null
            /// key keeps the original. Without an origin, Member makes a new colon that carries the
            /// builder's comments, and a missing key or value becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override JsonMember BuildImpl() 
            {
                if (Origin != null) {
                    return Origin.Copy(
                        @string: @string,
                        element: element.GetValue(),
						trackerTokenSource: CopyTrackerToken);
                }
                
                try {
                    return JsonEmit.Instance.Member(@string, element.GetValue(), Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
