/*
 * Holds four keyword children in the fixed order Drop, Any, Mining and Model, and implements
 * ISqlGrant. The internal constructors reject null members before storing them. The filler
 * constructor and the error constructors skip that check. GetSlot, the Serializer, Replace and
 * Copy all take the children in that one order, so adding or reordering a member means changing
 * each of them together. NodeFactory and Builder let the generic factory code make copies, fresh
 * nodes through OraEmit, and error nodes that hold a location or raw text but no children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDropMiningModelGrant : OraCompound, ISqlGrant
    {
        /// <summary>
        /// Fields are stored in slot order. They stay null on error nodes, because the error
        /// constructors never assign them.
        /// </summary>
        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Any;
        public readonly OraKeyword Mining;
        public readonly OraKeyword Model;

        public const string NodeName = "DropMiningModelGrant";

        /// <summary>
        /// Created on the first read of Factory and reused on every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779539630L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes drop
        /// through. Putting it there makes the null check run inside the constructor initializer,
        /// before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropMiningModelGrant(SqlKeyword drop, SqlKeyword any, OraKeyword mining, OraKeyword model)
            : this(MemberValidation(drop, any, mining, model) ? drop : default, any, mining, model, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword any, OraKeyword mining, OraKeyword model)
        {
            // Checks the members in declaration order and names only the first null one. For
            // example, with drop set and both any and model null, the exception's parameter name
            // is Any.
            var name =
                drop is null ? nameof(Drop) :
                any is null ? nameof(Any) :
                mining is null ? nameof(Mining) :
                model is null ? nameof(Model) :
                default(string);

            if (name != null)
                throw new ArgumentNullException(name, $"{nameof(OraDropMiningModelGrant)} must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores members without any null check; the serializer's CreateObject takes this path,
        /// and __filler only separates this signature from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDropMiningModelGrant(SqlKeyword drop, SqlKeyword any, OraKeyword mining, OraKeyword model, int __filler) : base(0)
        {
            this.Drop = drop;
            this.Any = any;
            this.Mining = mining;
            this.Model = model;
        }

        /// <summary>
        /// Validates like the first constructor, and also records a source location with the error
        /// flag passed as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDropMiningModelGrant(SqlKeyword drop, SqlKeyword any, OraKeyword mining, OraKeyword model, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, any, mining, model) ? drop : default, any, mining, model) { }

        [ExcludeFromCodeCoverage]
        protected OraDropMiningModelGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, OraKeyword mining, OraKeyword model)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Any = any;
            this.Mining = mining;
            this.Model = model;
        }

        [ExcludeFromCodeCoverage]
        protected OraDropMiningModelGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// NodeFactory uses this to build an error node from raw text, with no children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropMiningModelGrant(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag, giving an error node at a location with no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDropMiningModelGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraDropMiningModelGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.DropMiningModelGrant;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Any);
                case 2: return slot.Fill(Mining);
                case 3: return slot.Fill(Model);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<OraDropMiningModelGrant, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Builds a new node from the same child references through OraEmit, then records its link
        /// to this node through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDropMiningModelGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDropMiningModelGrant obj = OraEmit.Instance.CreateDropMiningModelGrant(this.Drop, this.Any, this.Mining, this.Model);
            this.TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        /// <summary>
        /// Runs each child through the context and rebuilds the node from the results, keeping
        /// child order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateDropMiningModelGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Mining), ctx.Apply(this.Model));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDropMiningModelGrant, Builder>
        {
            protected override OraDropMiningModelGrant CreateErrorNode(ref LocationInfo location)
                => new OraDropMiningModelGrant(ref location);

            protected override OraDropMiningModelGrant CreateErrorNode(Sequence<PlainAtom> text)
                => new OraDropMiningModelGrant(text);

            public override Builder CreateBuilder(OraDropMiningModelGrant node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDropMiningModelGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this sequence.
            /// </summary>
            protected override void WriteChildren(OraDropMiningModelGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Any);
                ctx.Write(node.Mining);
                ctx.Write(node.Model);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the four reads fill Drop, Any, Mining and
            /// Model in written order; a cast throws if the stream holds another type there.
            /// </summary>
            protected override OraDropMiningModelGrant CreateObject(SerializerContext ctx)
                => new OraDropMiningModelGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDropMiningModelGrant>
        {
            public Builder(OraDropMiningModelGrant origin = null) : base(origin) { }

            public override int TypeId => OraConstants.DropMiningModelGrant;

            /// <summary>
            /// If the builder has an origin node, it copies that node with its tracker token.
            /// Otherwise it asks OraEmit for a node using only the collected comments, and turns an
            /// ArgumentNullException for a missing member into the builder's missing-member
            /// exception.
            /// </summary>
            protected override OraDropMiningModelGrant BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.DropMiningModelGrant(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
