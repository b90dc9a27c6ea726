/*
 * Models a JSON number value as an element node with one child, a JsonNumber, and gives the AST
 * framework what it needs to handle it: null-checked construction, slot access for traversal, copy
 * and replace through the JsonEmit singleton, stream serialization and a mutable Builder. Ordinary
 * nodes pass through the validating internal constructors, while error nodes come from the
 * factory's CreateErrorNode overloads and leave Number unset. The Builder either edits an existing
 * node, in which case BuildImpl copies the origin, or starts empty and asks JsonEmit for a new
 * element.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// This class represents a JSON Number Element.
    /// </summary>
    /// <example>
    /// { foo 123 }
    ///         ^^^
    /// </example>
    public class JsonNumberElement : JsonElement
    {
        /// <summary>
        /// Gets the node of Number that comprises the current node.
        /// </summary>
        public readonly JsonNumber Number;

        public const string NodeName = "NumberElement";

        #region Compound allocation methods

        /// <summary>
        /// The check runs inside the constructor initializer, so a null number throws
        /// ArgumentNullException named "Number" before any base constructor runs. MemberValidation
        /// returns true or throws, so the ternary always passes number through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JsonNumberElement(JsonNumber number)
            : this(MemberValidation(number) ? number : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JsonNumber number)
        {
            var missingMember = number == null ? "Number" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "JsonNumberElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is never read. It only gives this unchecked constructor a signature
        /// distinct from the internal one. The serializer calls it directly, so a child read from a
        /// stream skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonNumberElement(JsonNumber number, int __filler)
            : base(0)
        {
            this.Number = number;
        }

        [ExcludeFromCodeCoverage]
        internal JsonNumberElement(JsonNumber number, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(number) ? number : null)
        {
        }

        /// <summary>
        /// Does the same unchecked assignment as the filler constructor, but records the source
        /// location and passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonNumberElement(ref LocationInfo locationInfo, JsonNumber number)
            : base(ref locationInfo, false)
        {
            this.Number = number;
        }

        [ExcludeFromCodeCoverage]
        protected JsonNumberElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JsonNumberElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: it passes isError as true and never assigns Number, so code that
        /// reads Number or slot 0 of an error node must expect null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JsonNumberElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JsonNumberElement(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        #region Specific Node methods
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return JsonConstants.NumberElement;
            }
        }

        #endregion

        #region AST methods

        /// <summary>
        /// Index 0 is the only child. The cases here must stay in step with SlotCount, and any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Number);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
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

        #region Factory and Copy methods

        [ExcludeFromCodeCoverage]
        private class Factory248 : Factory<JsonNumberElement, Builder>
        {
            protected override JsonNumberElement CreateErrorNode(ref LocationInfo location)
            {
                return new JsonNumberElement(ref location);
            }

            protected override JsonNumberElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JsonNumberElement(text);
            }
            public override Builder CreateBuilder(JsonNumberElement node) => new Builder(node);
        }

        private static Factory248 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JsonNumberElement, Builder> Factory
        {
            get
            {
                // The factory is created on first access and cached in the static field for later
                // calls.
                return factory ?? (factory = new Factory248());
            }
        }

        /// <summary>
        /// A null argument means "keep this node's Number", so Copy cannot clear the child.
        /// TrackCopy then links the new node to this one through the optional tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JsonNumberElement Copy(JsonNumber number = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JsonEmit.Instance.CreateNumberElement(number == null ? this.Number : number);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
        #region Replace method

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Rebuilds the node from whatever the replacer context returns for the Number child.
            return JsonEmit.Instance.CreateNumberElement(ctx.Apply<JsonNumber>(Number));
		}
        #endregion
        #region Serialization methods

        /// <summary>
        /// This key identifies the node type in serialized data. Changing it would keep previously
        /// written streams from being matched to this class.
        /// </summary>
        private const long uniqueKey = 638309937926027300L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JsonNumberElement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// WriteChildren and CreateObject must handle children in the same order. Here there is
            /// a single child.
            /// </summary>
            protected override void WriteChildren(JsonNumberElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<JsonNumber>(node.Number);
            }

            protected override JsonNumberElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new JsonNumberElement((JsonNumber)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<JsonNumberElement>
        {
            private JsonNumber number;
            /// <summary>
            /// With an origin, the builder starts from the origin's Number. Without one, number
            /// starts null and must be set before Build.
            /// </summary>
            public Builder(JsonNumberElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    number = origin.Number;
                }
            }

            public override int TypeId { get { return JsonConstants.NumberElement; } }

            public JsonNumber Number { 
                get {
                    return number;
                }
                set {
                    // Null is rejected only when there is no origin. On an edit builder a null
                    // value is accepted, and through Copy it leaves the origin's Number in place.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Number value can't be null.");
                    }
                    number = value;
                    SetModified();
                }
            }

            protected override JsonNumberElement BuildImpl()
            {
                // The edit path hands Copy the current number and the builder's tracker token. On
                // the fresh path, an ArgumentNullException from the emitter is turned into the
                // exception from GetMissingMemberException.
                if (Origin != null)
                {
                    return Origin.Copy(number, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return JsonEmit.Instance.NumberElement(number);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
}
