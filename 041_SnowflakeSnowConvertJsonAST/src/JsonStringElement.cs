/*
 * Models a JSON string value as an element node holding one JsonString child, with the hooks the
 * AST framework expects: validated construction, one-slot traversal, copy and replace via
 * JsonEmit, stream serialization and a Builder. The parameter name @string is the escaped form of
 * the keyword, used for the constructor and builder arguments. Validating constructors reject a
 * null child, whereas error nodes built by the factory leave String null. The Builder keeps one
 * JsonString field and turns it into either a copy of its origin or a new element from JsonEmit.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// This class represents a JSON String Element.
    /// </summary>
    /// <example>
    /// { foo "bar" }
    ///         ^^^^^
    /// </example>
    public class JsonStringElement : JsonElement
    {
        /// <summary>
        /// Gets the node of String that comprises the current node.
        /// </summary>
        public readonly JsonString String;

        public const string NodeName = "StringElement";

        #region Compound allocation methods

        /// <summary>
        /// MemberValidation runs before the base constructor and throws ArgumentNullException named
        /// "String" on null. Otherwise it returns true, so the argument is passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JsonStringElement(JsonString @string)
            : this(MemberValidation(@string) ? @string : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JsonString @string)
        {
            var missingMember = @string == null ? "String" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "JsonStringElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter is unused. It only distinguishes this unchecked overload, which the
        /// serializer calls, from the validating internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonStringElement(JsonString @string, int __filler)
            : base(0)
        {
            this.String = @string;
        }

        [ExcludeFromCodeCoverage]
        internal JsonStringElement(JsonString @string, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@string) ? @string : null)
        {
        }

        /// <summary>
        /// Assigns the child without checking it, after recording the location and a false error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonStringElement(ref LocationInfo locationInfo, JsonString @string)
            : base(ref locationInfo, false)
        {
            this.String = @string;
        }

        [ExcludeFromCodeCoverage]
        protected JsonStringElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JsonStringElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: isError is true and String is never assigned, so it reads as
        /// null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JsonStringElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JsonStringElement(PlainAtom node)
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
                return JsonConstants.StringElement;
            }
        }

        #endregion

        #region AST methods

        /// <summary>
        /// Only index 0 exists, matching SlotCount. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(String);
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
        private class Factory250 : Factory<JsonStringElement, Builder>
        {
            protected override JsonStringElement CreateErrorNode(ref LocationInfo location)
            {
                return new JsonStringElement(ref location);
            }

            protected override JsonStringElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JsonStringElement(text);
            }
            public override Builder CreateBuilder(JsonStringElement node) => new Builder(node);
        }

        private static Factory250 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JsonStringElement, Builder> Factory
        {
            get
            {
                // The factory is created lazily and then reused from the static field.
                return factory ?? (factory = new Factory250());
            }
        }

        /// <summary>
        /// Passing null keeps the current String, so a copy always carries a string child.
        /// TrackCopy records this node as the source of the new one, using the tracker token source
        /// if given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JsonStringElement Copy(JsonString @string = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JsonEmit.Instance.CreateStringElement(@string == null ? this.String : @string);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
        #region Replace method

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // The replacer context supplies the new or unchanged String child, and JsonEmit
            // rebuilds the element from it.
            return JsonEmit.Instance.CreateStringElement(ctx.Apply<JsonString>(String));
		}
        #endregion
        #region Serialization methods

        /// <summary>
        /// Serialization key for this node type. Previously written data depends on it staying the
        /// same.
        /// </summary>
        private const long uniqueKey = 638309937926029690L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JsonStringElement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The one child is written here and read back in CreateObject. Both sides must keep
            /// the same order if children are ever added.
            /// </summary>
            protected override void WriteChildren(JsonStringElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<JsonString>(node.String);
            }

            protected override JsonStringElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new JsonStringElement((JsonString)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<JsonStringElement>
        {
            private JsonString @string;
            /// <summary>
            /// An edit builder copies the origin's String. A fresh builder starts with null, which
            /// BuildImpl reports as a missing member if it is never set.
            /// </summary>
            public Builder(JsonStringElement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    @string = origin.String;
                }
            }

            public override int TypeId { get { return JsonConstants.StringElement; } }

            public JsonString String { 
                get {
                    return @string;
                }
                set {
                    // Null is allowed only when editing an origin. Copy then treats it as "keep
                    // the original string".
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "String value can't be null.");
                    }
                    @string = value;
                    SetModified();
                }
            }

            protected override JsonStringElement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(@string, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return JsonEmit.Instance.StringElement(@string);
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
