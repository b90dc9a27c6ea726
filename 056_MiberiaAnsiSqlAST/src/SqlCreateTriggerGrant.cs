///////////////////////////////////////////////////////////////////////////////////////////////////
// This AST uses the Artinsoft.Common.AST library
// This node is equivalent to: 
//  <create trigger grant>  ::=
//      CREATE TRIGGER grant
///////////////////////////////////////////////////////////////////////////////////////////////////
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlCreateTriggerGrant : SqlCompound, ISqlGrant
    {
        public const string NodeName = "CreateTriggerGrant";
        /// <summary>
        /// Slot 0 holds the CREATE keyword and slot 1 holds the TRIGGER keyword. GetSlot, the
        /// serializer and Replace rely on that order.
        /// </summary>
        public readonly SqlKeyword Create;
        public readonly SqlKeyword Trigger;
        /// <summary>
        /// Internal constructor for a complete node. MemberValidation executes in the initializer
        /// ahead of field assignment, so a null keyword throws ArgumentNullException before the
        /// node exists. The conditional expression always forwards create, since validation either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTriggerGrant(
            SqlKeyword create,
            SqlKeyword trigger)
             :
                this(MemberValidation(create, trigger) ? create : null, trigger, 0)
        {
        }

        /// <summary>
        /// Create is checked before Trigger, so a call with both null reports "Create". The true
        /// result only allows the call to appear inside an initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            SqlKeyword create,
            SqlKeyword trigger)
        {
            var nullMember =  create == null ? "Create" : trigger == null ? "Trigger" : null;
            if (nullMember != null) { throw new System.ArgumentNullException(nullMember, "SqlCreateTriggerGrant must not contain null members."); }
            return true;
        }
        /// <summary>
        /// Stores both keywords as given. The int parameter is unused apart from picking this
        /// overload over the two-keyword one. The serializer reaches this path, bypassing the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTriggerGrant(SqlKeyword create, SqlKeyword trigger, int __filler) : base(0)
        {
            Create = create;
            Trigger = trigger;
        }
        /// <summary>
        /// Validates as the plain constructor does, then passes the location to the base with the
        /// error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCreateTriggerGrant(
            SqlKeyword create,
            SqlKeyword trigger,
            ref LocationInfo locationInfo)
            : 
                this(
                    ref locationInfo,
                    MemberValidation(create, trigger) ? create : null,
                    trigger)
        {
        }

        /// <summary>
        /// Assignment only; the overload that calls it has already checked for nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTriggerGrant(
            ref LocationInfo locationInfo,
            SqlKeyword create,
            SqlKeyword trigger) : base(ref locationInfo, false)
        {
            Create = create;
            Trigger = trigger;
        }
        /// <summary>
        /// Forwards the supplied error flag and leaves both keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCreateTriggerGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, holding no keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTriggerGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, built with isError true; Create and Trigger stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCreateTriggerGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTriggerGrant(PlainAtom node):base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CreateTriggerGrant;
        /// <summary>
        /// Returns the Create slot for index 0 and the Trigger slot for index 1. Every other index,
        /// such as 2, throws ArgumentException, which keeps lookups within SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Create);
                case 1: return slot.Fill(Trigger);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Registered through MEF as an ISerializerDelegate under the Key below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCreateTriggerGrant>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Create is written before Trigger. CreateObject relies on left-to-right argument
            /// evaluation so that its first Read yields Create; the two sides must keep the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlCreateTriggerGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                ctx.Write(node.Trigger);
            }

            protected override SqlCreateTriggerGrant CreateObject(SerializerContext ctx)
            {
                // Constructs through the filler overload, so no null check is applied to
                // deserialized members.
                return new SqlCreateTriggerGrant(
                                (SqlKeyword) ctx.Read(),
                                (SqlKeyword) ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Used as this serializer's Key; editing it changes how serialized nodes of this kind are
        /// keyed.
        /// </summary>
        private const long uniqueKey = 639276723485892562L;
        private static NodeFactory factory;
        /// <summary>
        /// Created the first time the property is read and returned from the field after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCreateTriggerGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Produces error nodes, from a location or from raw text, and builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCreateTriggerGrant, Builder>
        {
            protected override SqlCreateTriggerGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCreateTriggerGrant(ref location);
            }

            protected override SqlCreateTriggerGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCreateTriggerGrant(text);
            }


            public override Builder CreateBuilder(SqlCreateTriggerGrant node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCreateTriggerGrant>
        {
            public Builder(SqlCreateTriggerGrant origin = default) : base(origin)
            {
            }
            public override int TypeId => SqlConstants.CreateTriggerGrant;
            

            protected override SqlCreateTriggerGrant BuildImpl()
            {
                // An origin node short-circuits to a copy tracked with the builder's token;
                // otherwise the node is emitted from Comments.
                if (Origin != null) { return Origin.Copy(CopyTrackerToken); }
                try 
                {
                    return SqlEmit.Instance.CreateTriggerGrant(Comments);
                }
                catch(ArgumentNullException missingFields)
                {
                    // Emission reports an absent member as ArgumentNullException; it is rethrown
                    // as the exception GetMissingMemberException produces.
                    throw GetMissingMemberException(missingFields);
                }
            }
        }

        /// <summary>
        /// Builds a new node through SqlEmit that reuses the same keyword references, and calls
        /// TrackCopy with the token source, null when omitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCreateTriggerGrant Copy(ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var copy = SqlEmit.Instance.CreateCreateTriggerGrant(Create, Trigger);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Replaces Create and then Trigger through ctx.Apply and emits a new node from the
        /// outcomes; the current node is not altered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCreateTriggerGrant(
                ctx.Apply(Create),
                ctx.Apply(Trigger)
                ); 
        }
    }
}
