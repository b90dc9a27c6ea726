/*
 * Defines the AST node for the member list of a Json object: one child slot holding a sequence of
 * JsonMember nodes separated by JsonComma tokens. Internal constructors check that the sequence is
 * not null before passing it to protected ones that just store it. Other constructors build error
 * nodes from a location or raw text and leave Member unset. A factory created on first use makes
 * error nodes and builders, and a serializer writes and reads the sequence. Copy, the Builder and
 * Replace all produce new nodes through JsonEmit.Instance instead of changing this one.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonMembers : JsonCompound
    {
        /// <summary>
        /// Readonly, so it is set only in constructors; the error-node constructors leave it null.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<JsonMember, JsonComma> Member;
        public const string NodeName = "Members";

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal JsonMembers (Zenletia.Common.AST.Sequence<JsonMember, JsonComma> member)
            : this (MemberValidation(member) ? member : null, 0)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<JsonMember, JsonComma> member)
        {
            if (member == null)
                throw new System.ArgumentNullException("Member", "JsonMembers must not contain null members.");
            return true;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected JsonMembers (Zenletia.Common.AST.Sequence<JsonMember, JsonComma> member, int __filler)
            : base (0)
        {
            this.Member = member;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal JsonMembers (Zenletia.Common.AST.Sequence<JsonMember, JsonComma> member,
                               ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this (ref locationInfo, MemberValidation(member) ? member : null)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected JsonMembers(ref Zenletia.Common.AST.LocationInfo locationInfo,
                               Zenletia.Common.AST.Sequence<JsonMember, JsonComma> member)
            : base(ref locationInfo, false)
        {
            this.Member = member;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected JsonMembers (ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal JsonMembers (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base (text)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal JsonMembers (ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected JsonMembers(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return JsonConstants.Members;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 0 is the only slot, matching SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0)
                return this.Member.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class Factory254 : Zenletia.Common.AST.Factory<JsonMembers, JsonMembers.Builder> {
            protected override JsonMembers CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new JsonMembers(ref location);
            }

            protected override JsonMembers CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new JsonMembers(text);
            }

            public override JsonMembers.Builder CreateBuilder(JsonMembers node) {
                return new JsonMembers.Builder(node);
            }

    }
        private static JsonMembers.Factory254 factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Zenletia.Common.AST.Factory<JsonMembers, JsonMembers.Builder> Factory {
            // Created on the first read and kept in the static field for later reads.
            get { return factory == null ? (factory = new JsonMembers.Factory254()) : factory; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<JsonMembers> {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(JsonMembers node, Zenletia.Common.Serialization.SerializerContext ctx) {
                node.Member.Serialize(ctx);
            }

            protected override JsonMembers CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                // Rebuilds the node from the sequence read back in the order WriteChildren wrote
                // it, using the constructor that does not validate.
                return new JsonMembers(Zenletia.Common.AST.Sequence<JsonMember, JsonComma>.Read(ctx), 0);
        }
    }

        /// <summary>
        /// Identifies this node type to the serialization framework through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 638309937926035890L;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public JsonMembers Copy (Zenletia.Common.AST.Sequence<JsonMember,JsonComma> member = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)  {
            JsonMembers result;
            // A null argument keeps the current sequence, so Copy() with no arguments gives a new
            // node with the same Member; a copy cannot be given a null Member this way.
            result = Snowflake.SnowConvert.Json.AST.JsonEmit.Instance.CreateMembers(member ?? Member);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<JsonMembers> {
            public Builder(JsonMembers origin = null) : base (origin) {
                if(origin != null) {
                    this.member = origin.Member;
            }
}

            public override int TypeId { get { return Snowflake.SnowConvert.Json.AST.JsonConstants.Members;  } }

            private Zenletia.Common.AST.Sequence<JsonMember,JsonComma> member;

            private Zenletia.Common.AST.SequenceBuilder<JsonMember,JsonComma> memberBuilder;
            public Zenletia.Common.AST.SequenceBuilder<JsonMember,JsonComma> MemberBuilder {
                // Created on first access from the current member. Once it exists, BuildImpl
                // builds from it and ignores the plain member field.
                get { return memberBuilder ?? (memberBuilder = CreateSequenceBuilder(member)); }
            }

            public Zenletia.Common.AST.Sequence<JsonMember,JsonComma> Member {
                get { return member; }
                set {
                    member = value;
                    // Setting Member drops any sequence builder, so edits made through an earlier
                    // MemberBuilder are discarded and the next MemberBuilder read starts from the
                    // new value.
                    SetModified();
                    memberBuilder = null;
                }
            }

            protected override JsonMembers BuildImpl()
            {
                // A builder made from an existing node yields a copy of it, passing
                // CopyTrackerToken so the copy is tracked; a builder made without an origin
                // creates a new node.
                if(Origin != null) {
                    return Origin.Copy(memberBuilder?.Build() ?? member,CopyTrackerToken);
                }

                try
                {
                    return Snowflake.SnowConvert.Json.AST.JsonEmit.Instance.Members(memberBuilder?.Build() ?? member);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from Members is rethrown as the exception that
                    // GetMissingMemberException builds from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // ctx.Apply maps the Member sequence through the replacer context, and the result is
            // wrapped in a new Members node rather than changing this one.
            return JsonEmit.Instance.CreateMembers(ctx.Apply<JsonMember, JsonComma>(Member));
        }

    }
}
