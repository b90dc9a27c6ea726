/*
 * Models the JSON literal true as an element node whose single child is a JsonKeyword, with
 * validated construction, one-slot traversal, copy and replace via JsonEmit, serialization and a
 * Builder. Unlike the number and string elements, the child cannot be replaced through Copy or the
 * Builder: a copy always reuses the existing keyword. Error nodes from the factory carry no
 * keyword at all. A fresh build hands only the builder's Comments to JsonEmit.TrueElement.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// This class represents a JSON True Element.
    /// </summary>
    /// <example>
    /// { foo true }
    ///         ^^^^

    /// </example>
    public class JsonTrueElement : JsonElement
    {
        /// <summary>
        /// Gets the node of Keyword that comprises the current node.
        /// </summary>
        public readonly JsonKeyword True;

        public const string NodeName = "TrueElement";

        #region Compound allocation methods

        [ExcludeFromCodeCoverage]
        internal JsonTrueElement(JsonKeyword @true)
            : this(MemberValidation(@true) ? @true : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JsonKeyword @true)
        {
            var missingMember = @true == null ? "True" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "JsonTrueElement must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter separates this unchecked overload from the validating one.
        /// Deserialization goes through here, so a null keyword read from a stream is not rejected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonTrueElement(JsonKeyword @true, int __filler)
            : base(0)
        {
            this.True = @true;
        }

        [ExcludeFromCodeCoverage]
        internal JsonTrueElement(JsonKeyword @true, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@true) ? @true : null)
        {
        }

        /// <summary>
        /// Unchecked assignment together with a source location and a false error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonTrueElement(ref LocationInfo locationInfo, JsonKeyword @true)
            : base(ref locationInfo, false)
        {
            this.True = @true;
        }

        [ExcludeFromCodeCoverage]
        protected JsonTrueElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JsonTrueElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor: True is left null and the error flag is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JsonTrueElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JsonTrueElement(PlainAtom node)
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
                return JsonConstants.TrueElement;
            }
        }

        #endregion

        #region AST methods

        /// <summary>
        /// Slot 0 is the keyword, the only slot counted by SlotCount. Other indexes throw
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(True);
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
        private class Factory251 : Factory<JsonTrueElement, Builder>
        {
            protected override JsonTrueElement CreateErrorNode(ref LocationInfo location)
            {
                return new JsonTrueElement(ref location);
            }

            protected override JsonTrueElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JsonTrueElement(text);
            }
            public override Builder CreateBuilder(JsonTrueElement node) => new Builder(node);
        }

        private static Factory251 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JsonTrueElement, Builder> Factory
        {
            get
            {
                // The factory is built on first use and cached in the static field.
                return factory ?? (factory = new Factory251());
            }
        }

        /// <summary>
        /// Copy has no child parameter, so the copy always shares this node's True keyword. Only
        /// the tracker token source can vary.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JsonTrueElement Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JsonEmit.Instance.CreateTrueElement(this.True);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
        #region Replace method

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // The keyword child passes through the replacer context, and the node is rebuilt from
            // the result.
            return JsonEmit.Instance.CreateTrueElement(ctx.Apply<JsonKeyword>(True));
		}
        #endregion
        #region Serialization methods

        /// <summary>
        /// Fixed key that ties serialized data to this node type. It must not change once data has
        /// been written with it.
        /// </summary>
        private const long uniqueKey = 638309937926030700L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JsonTrueElement>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The keyword is the only child written. CreateObject reads it back with the unchecked
            /// filler constructor.
            /// </summary>
            protected override void WriteChildren(JsonTrueElement node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<JsonKeyword>(node.True);
            }

            protected override JsonTrueElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new JsonTrueElement((JsonKeyword)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<JsonTrueElement>
        {
            /// <summary>
            /// The builder stores nothing of its own beyond what the base keeps, since there is no
            /// settable child.
            /// </summary>
            public Builder(JsonTrueElement origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return JsonConstants.TrueElement; } }

            protected override JsonTrueElement BuildImpl()
            {
                // Editing copies the origin with the tracker token. Building fresh asks JsonEmit
                // for a new element with the builder's Comments, and converts any
                // ArgumentNullException through GetMissingMemberException.
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return JsonEmit.Instance.TrueElement(Comments);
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
