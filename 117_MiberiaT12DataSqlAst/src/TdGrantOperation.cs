/*
 * Represents an AST node of the TdOperations kind whose one child is the SqlKeyword held in Grant,
 * and it carries assessment attributes that name a DDL category and a GRANT grammar element. The
 * validating constructors reject a null keyword, while the filler constructor used by the
 * Serializer accepts any value. Copy and Replace rebuild the node through TdEmit and never modify
 * the original. The static Factory supplies error nodes from a location or raw text, leaving Grant
 * null, and Builders that either copy an existing node or ask TdEmit for a fresh one.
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
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("GRANT", true, false)]
    public class TdGrantOperation : TdOperations
    {
        /// <summary>
        /// The node's only child, exposed through slot 0. It stays null when an error-node
        /// constructor is used.
        /// </summary>
        public readonly SqlKeyword Grant;

        public const string NodeName = "GrantOperation";

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null keyword throws
        /// before any base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdGrantOperation(SqlKeyword grant) : this(MemberValidation(grant) ? grant : null, 0)
        {
        }

        /// <summary>
        /// Either returns true or throws ArgumentNullException with parameter name "Grant", so
        /// callers' ternaries always yield the keyword they passed in.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword grant)
        {
            string msg;
            msg = (grant == null) ? "Grant" : null;
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdGrantOperation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. It skips the
        /// null check and is the path the Serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdGrantOperation(SqlKeyword grant, int __filler) : base(0)
        {
            this.Grant = grant;
        }

        [ExcludeFromCodeCoverage]
        internal TdGrantOperation(SqlKeyword grant, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(grant) ? grant : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdGrantOperation(ref LocationInfo locationInfo, SqlKeyword grant) : base(ref locationInfo, false)
        {
           this.Grant = grant;
        }

        /// <summary>
        /// Here and in the constructors below, Grant is never assigned, so such nodes carry a null
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdGrantOperation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdGrantOperation(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdGrantOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdGrantOperation(PlainAtom node) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.GrantOperation;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
            if (index == 0) { return slot.Fill(this.Grant); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and then kept in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdGrantOperation, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory = null;


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdGrantOperation, Builder>
        {
            protected override TdGrantOperation CreateErrorNode(ref LocationInfo location)
            {
                return new TdGrantOperation(ref location);
            }
            protected override TdGrantOperation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdGrantOperation(text);
            }
            public override Builder CreateBuilder(TdGrantOperation node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdGrantOperation Copy(ICopyTrackerTokenSource trackerTokenSource = null)   
        {
            // Emits a new node around the same keyword, then TrackCopy records it against the
            // tracker source, which may be null.
            var ret = TdEmit.Instance.CreateGrantOperation(this.Grant);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the child and emits a new node from the result,
            // leaving this one unchanged.
            return TdEmit.Instance.CreateGrantOperation(ctx.Apply(this.Grant));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdGrantOperation>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdGrantOperation node, SerializerContext ctx)
            {
                // Writes exactly one child, and CreateObject must read one value back in the same
                // order.
                ctx.Write(node.Grant);
            }

            protected override TdGrantOperation CreateObject(SerializerContext ctx)
            {
                // A deserialized null goes through the filler constructor without being rejected.
                return new TdGrantOperation((SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723623814513L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdGrantOperation>
        {
            public Builder(TdGrantOperation origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.GrantOperation;

            protected override TdGrantOperation BuildImpl()
            {
                // The builder has no member of its own, so with an origin building is just a copy.
                if (Origin != null) { return Origin.Copy(this.CopyTrackerToken); }
                try
                {
                     // Without an origin, only the builder's Comments are passed. Any
                     // ArgumentNullException from TdEmit is converted by
                     // GetMissingMemberException.
                     return TdEmit.Instance.GrantOperation(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
