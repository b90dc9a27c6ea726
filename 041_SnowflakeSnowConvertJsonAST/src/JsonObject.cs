/*
 * Models a JSON object node made of a left brace, an optional JsonMembers child and a right brace,
 * and supplies the framework hooks for it: null-checked construction, three-slot traversal, copy
 * and replace through JsonEmit, serialization and a Builder. Both braces are required while
 * Members may be absent, which is why Members is held as Option<JsonMembers>. Error nodes come
 * from the factory and leave all three children unset. The Builder tracks only Members, either as
 * a finished node or as a nested builder, and resolves that choice in BuildImpl before copying the
 * origin or asking JsonEmit for a new object.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Json.AST
{
    /// <summary>
    /// This class represents a JSON Object
    /// </summary>
    /// <example>
    /// { foo { a 1, b 2 }}
    /// ^^^^^^^^^^^^^^^^^^^
    /// </example>
    public class JsonObject : JsonElement
    {
        /// <summary>
        /// Gets the node of Punctuator that comprises the current node.
        /// </summary>
        public readonly JsonPunctuator Lbrace;
        /// <summary>
        /// Gets the node of Option<JsonMembers> that comprises the current node.
        /// </summary>
        public readonly Option<JsonMembers> Members;
        /// <summary>
        /// Gets the node of Punctuator that comprises the current node.
        /// </summary>
        public readonly JsonPunctuator Rbrace;

        public const string NodeName = "Object";

        #region Compound allocation methods

        /// <summary>
        /// Only the braces are validated, lbrace first and then rbrace, so with both null the
        /// exception names "Lbrace". Members is not checked because an Option may legitimately hold
        /// no value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JsonObject(JsonPunctuator lbrace, Option<JsonMembers> members, JsonPunctuator rbrace)
            : this(MemberValidation(lbrace, rbrace) ? lbrace : null, members, rbrace, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(JsonPunctuator lbrace, JsonPunctuator rbrace)
        {
            var missingMember = lbrace == null ? "Lbrace" : rbrace == null ? "Rbrace" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "JsonObject must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter exists only to separate this unchecked overload from the internal one
        /// with the same children. The serializer uses it, so braces read from a stream are not
        /// null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonObject(JsonPunctuator lbrace, Option<JsonMembers> members, JsonPunctuator rbrace, int __filler)
            : base(0)
        {
            this.Lbrace = lbrace;
            this.Members = members;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        internal JsonObject(JsonPunctuator lbrace, Option<JsonMembers> members, JsonPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbrace, rbrace) ? lbrace : null, members, rbrace)
        {
        }

        /// <summary>
        /// Same unchecked assignment as the filler overload, plus the source location and a false
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JsonObject(ref LocationInfo locationInfo, JsonPunctuator lbrace, Option<JsonMembers> members, JsonPunctuator rbrace)
            : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.Members = members;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverage]
        protected JsonObject(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal JsonObject(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor. The error flag is true and no child field is assigned, so Lbrace
        /// and Rbrace stay null and Members keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal JsonObject(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected JsonObject(PlainAtom node)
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
                return JsonConstants.Object;
            }
        }

        #endregion

        #region AST methods

        /// <summary>
        /// Slots follow source order: brace, members, brace. Index 1 always maps to Members, which
        /// fills the slot itself whether or not it holds a value, so SlotCount stays 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lbrace);
                case 1:
                    return Members.Fill(ref slot);
                case 2:
                    return slot.Fill(Rbrace);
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
        #endregion

        #region Factory and Copy methods

        [ExcludeFromCodeCoverage]
        private class Factory249 : Factory<JsonObject, Builder>
        {
            protected override JsonObject CreateErrorNode(ref LocationInfo location)
            {
                return new JsonObject(ref location);
            }

            protected override JsonObject CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JsonObject(text);
            }
            public override Builder CreateBuilder(JsonObject node) => new Builder(node);
        }

        private static Factory249 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<JsonObject, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new Factory249());
            }
        }

        /// <summary>
        /// The outer nullable separates "argument not given" from an Option that holds no members.
        /// Copy() therefore keeps Members, while passing an empty Option removes them. The braces
        /// are always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JsonObject Copy(Option<JsonMembers>? members = default(Option<JsonMembers>?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = JsonEmit.Instance.CreateObject(this.Lbrace, members.HasValue ? members.Value : this.Members, this.Rbrace);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
        #region Replace method

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Each of the three children, including the optional Members, goes through the
            // replacer context separately before the object is rebuilt.
            return JsonEmit.Instance.CreateObject(ctx.Apply<JsonPunctuator>(Lbrace), ctx.Apply<JsonMembers>(Members), ctx.Apply<JsonPunctuator>(Rbrace));
		}
        #endregion
        #region Serialization methods

        /// <summary>
        /// This key identifies the node type in serialized data. It must stay unchanged for earlier
        /// streams to be read back as this class.
        /// </summary>
        private const long uniqueKey = 638309937926028640L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<JsonObject>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order is Lbrace, Members, Rbrace, and CreateObject reads in that same
            /// order. The Option encodes its own present or absent state through Serialize and
            /// Read.
            /// </summary>
            protected override void WriteChildren(JsonObject node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<JsonPunctuator>(node.Lbrace);
                node.Members.Serialize(ctx);
                ctx.Write<JsonPunctuator>(node.Rbrace);
            }

            protected override JsonObject CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new JsonObject((JsonPunctuator)ctx.Read(), Option<JsonMembers>.Read(ctx), (JsonPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<JsonObject>
        {
            /// <summary>
            /// This field holds either a finished JsonMembers value or a nested builder for one.
            /// The Members setter, SetMembersBuilder and GetMembersBuilder move it between those
            /// states.
            /// </summary>
            private BaseBuilder.Member<JsonMembers> members;
            /// <summary>
            /// The origin's members are copied only when present. For an origin without members,
            /// the field keeps its default state.
            /// </summary>
            public Builder(JsonObject origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Members.HasValue)
                    {
                        members.Value = origin.Members.Value;
                    }
                }
            }

            public override int TypeId { get { return JsonConstants.Object; } }

            public JsonMembers Members { 
                get {
                    return members.Value;
                }
                set {
                    members.SetValue(value, this);
                }
            }

            /// <summary>
            /// GetBuilder receives the members field by ref, which lets it place a builder made by
            /// the given factory there. BuildImpl later builds that nested builder in preference to
            /// any stored value.
            /// </summary>
            public TBuilder GetMembersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JsonMembers where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<JsonMembers, TNode, TBuilder>(factory, ref members);
            }

            public JsonMembers.Builder GetMembersBuilder()
            {
                return GetMembersBuilder<JsonMembers, JsonMembers.Builder>(JsonMembers.Factory);
            }

            public void SetMembersBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JsonMembers
            {
                members.SetBuilder(builder, this);
            }

            /// <summary>
            /// The accessor lambda returns the builder's members field by ref, so the proxy reads
            /// and writes that field directly.
            /// </summary>
            public MemberProxy<JsonMembers> GetMembersSlot() => CreateMemberProxy<Builder, JsonMembers>(this, new BaseBuilder.MemberAccessor<JsonMembers, Builder>((Builder builder) => ref builder.members));

            /// <summary>
            /// A nested builder, when one exists, is built first and takes precedence over
            /// members.Value. The edit path keeps the origin's braces through Copy. The fresh path
            /// passes only the members and the builder's Comments to JsonEmit.Object, and an
            /// ArgumentNullException from it is converted by GetMissingMemberException.
            /// </summary>
            protected override JsonObject BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(((IBuilder<JsonMembers>)members.Builder)?.Build() ?? members.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return JsonEmit.Instance.Object(((IBuilder<JsonMembers>)members.Builder)?.Build() ?? members.Value, Comments);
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
