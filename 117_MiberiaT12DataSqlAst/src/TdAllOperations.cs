/*
 * Represents an AST node of the TdOperations kind whose one child is the SqlKeyword held in All.
 * Nodes are built by the validating constructors, by TdEmit through Copy, Replace and the Builder,
 * or by the Serializer. The Serializer writes that single child and reads it back into the
 * unvalidated filler constructor. The static Factory supplies error nodes made from a location or
 * raw text, which leave All null, and Builders that either copy an existing node or ask TdEmit for
 * a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

 namespace Miberia.T12Data.Sql.Ast
{
    
    public class TdAllOperations : TdOperations
    {
        /// <summary>
        /// The node's only child, exposed through slot 0. It stays null on the error-node
        /// constructors, which never assign it.
        /// </summary>
        public readonly SqlKeyword All;

        public const string NodeName = "AllOperations";

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null keyword throws
        /// before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdAllOperations(SqlKeyword all) : this(MemberValidation(all) ? all : null, 0)
        {
        }

        /// <summary>
        /// Either returns true or throws ArgumentNullException with parameter name "All", so
        /// callers' ternaries always yield the keyword they passed in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all)
        {
            string msg;
            msg = (all == null) ? "All" : null;
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdAllOperations must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. It skips the
        /// null check, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAllOperations(SqlKeyword all, int __filler) : base(0)
        {
            this.All = all;
        }

        [ExcludeFromCodeCoverage]
        internal TdAllOperations(SqlKeyword all, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(all) ? all : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAllOperations(ref LocationInfo locationInfo, SqlKeyword all) : base(ref locationInfo, false)
        {
           this.All = all;
        }

        /// <summary>
        /// Here and in the constructors below, All is never assigned, so such nodes carry a null
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdAllOperations(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAllOperations(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdAllOperations(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdAllOperations(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.AllOperations;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
            if (index == 0) { return slot.Fill(this.All); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and then kept in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdAllOperations, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory = null;


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdAllOperations, Builder>
        {
            protected override TdAllOperations CreateErrorNode(ref LocationInfo location)
            {
                return new TdAllOperations(ref location);
            }
            protected override TdAllOperations CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAllOperations(text);
            }
            public override Builder CreateBuilder(TdAllOperations node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdAllOperations Copy(ICopyTrackerTokenSource trackerTokenSource = null)   
        {
            // Emits a new node around the same keyword, then TrackCopy records the copy against
            // the given tracker source, which may be null.
            var ret = TdEmit.Instance.CreateAllOperations(this.All);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the child and a fresh node is emitted from the
            // result; this node is left unchanged.
            return TdEmit.Instance.CreateAllOperations(ctx.Apply(this.All));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAllOperations>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes exactly one child, so CreateObject must read one value back in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdAllOperations node, SerializerContext ctx)
            {
                ctx.Write(node.All);
            }

            protected override TdAllOperations CreateObject(SerializerContext ctx)
            {
                // A deserialized null passes through the filler constructor without being
                // rejected.
                return new TdAllOperations((SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723623813532L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdAllOperations>
        {
            public Builder(TdAllOperations origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.AllOperations;

            protected override TdAllOperations BuildImpl()
            {
                // The builder holds no member of its own, so with an origin building is a plain
                // copy.
                if (Origin != null) { return Origin.Copy(this.CopyTrackerToken); }
                try
                {
                     // Only the builder's Comments go to TdEmit here. Any ArgumentNullException it
                     // throws is converted by GetMissingMemberException.
                     return TdEmit.Instance.AllOperations(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
