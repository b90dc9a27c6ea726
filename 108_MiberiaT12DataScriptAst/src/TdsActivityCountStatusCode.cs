/*
 * Represents a status-code node with exactly one keyword child, which ActivityCount exposes. The
 * internal constructors null-check that keyword before chaining. The protected overload that takes
 * an int skips the check, and the Serializer uses it to rebuild nodes. The keyword is slot 0 for
 * tree walks, the Serializer writes and reads that same child, and the Builder either copies an
 * existing node or asks TdsEmit for a fresh one. Copy and Replace produce new nodes through
 * TdsEmit instead of changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsActivityCountStatusCode : TdsStatusCodeKeyWord
    {
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// ArgumentNullException before any base constructor runs. It only ever returns true, so
        /// the conditional always forwards the keyword unchanged.
        /// </summary>
        internal TdsActivityCountStatusCode(TdsKeyword keyword) :
            this(MemberValidation(keyword) ? keyword : null, 0)
        {

        }

        private static bool MemberValidation(TdsKeyword keyword)
        {
            var argName = keyword == null ? "Keyword" : null;
            if (argName != null) { throw new ArgumentNullException(argName, "TdsActivityCountStatusCode must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int exists only to give this overload a signature distinct from the
        /// validating one, so calls through it, such as the Serializer's, bypass the null check.
        /// </summary>
        protected TdsActivityCountStatusCode(TdsKeyword keyword, int __filler) : base(keyword, 0)
        {
        }

        internal TdsActivityCountStatusCode(TdsKeyword keyword, ref LocationInfo locationInfo) :
            this(
                ref locationInfo, 
                MemberValidation(keyword) ? keyword : null)
        {
            
        }

        protected TdsActivityCountStatusCode(ref LocationInfo locationInfo, TdsKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        protected TdsActivityCountStatusCode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal TdsActivityCountStatusCode(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// This constructor and the Sequence-based one above are what NodeFactory calls for error
        /// nodes, and this one passes true as the error flag.
        /// </summary>
        protected internal TdsActivityCountStatusCode(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected TdsActivityCountStatusCode(PlainAtom node) : base(node) { }

        protected override int AstType { get { return TdsConstants.ActivityCountStatusCode; } }

        /// <summary>
        /// Slot 0 is the only child and any other index throws, so this must stay in step with
        /// SlotCount returning 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 1; } }

        public const string NodeName = "ActivityCountStatusCode";
        private static NodeFactory factory;
        private class NodeFactory : Factory<TdsActivityCountStatusCode, Builder>
        {
            protected override TdsActivityCountStatusCode CreateErrorNode(ref LocationInfo location) { return new TdsActivityCountStatusCode(ref location); }
            protected override TdsActivityCountStatusCode CreateErrorNode(Sequence<PlainAtom> text) { return new TdsActivityCountStatusCode(text); }
            public override Builder CreateBuilder(TdsActivityCountStatusCode node) { return new Builder(node); }
        }
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        public static Factory<TdsActivityCountStatusCode, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        private const long uniqueKey = 639276723738878838L;

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsActivityCountStatusCode>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdsActivityCountStatusCode node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Reads back the one child written by WriteChildren and goes through the
            /// non-validating constructor, so the read order must match the write order.
            /// </summary>
            protected override TdsActivityCountStatusCode CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsActivityCountStatusCode((TdsKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsActivityCountStatusCode>
        {
            public Builder(TdsActivityCountStatusCode origin = null) : base(origin) {
            }
            public override int TypeId { get { return TdsConstants.ActivityCountStatusCode; } }

            protected override TdsActivityCountStatusCode BuildImpl()
            {
                // With an origin, the build is just a copy of that node. Otherwise TdsEmit gets
                // only the collected comments, and any ArgumentNullException it throws is rethrown
                // through GetMissingMemberException.
                if (base.Origin != null) { return base.Origin.Copy(base.CopyTrackerToken); }
                try { return TdsEmit.Instance.ActivityCountStatusCode(this.Comments); }
                catch (ArgumentNullException ex) { throw base.GetMissingMemberException(ex); }
            }
        }

        public TdsKeyword ActivityCount { get { return this.Keyword; } }

        /// <summary>
        /// Lets a copy requested through the base status-code type return this concrete type's Copy
        /// result.
        /// </summary>
        protected override TdsStatusCodeKeyWord CopyStatusCodeKeyWord(ICopyTrackerTokenSource trackerTokenSource) { return Copy(trackerTokenSource); }
        public TdsActivityCountStatusCode Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateActivityCountStatusCode(this.Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateActivityCountStatusCode(ctx.Apply(this.Keyword)); }
    }
}
