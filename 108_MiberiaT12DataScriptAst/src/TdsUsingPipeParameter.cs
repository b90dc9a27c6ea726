/*
 * Represents a using parameter made of a single pipe punctuator, and implements ITdsUsingParameter
 * so it can stand where that interface is expected. Its one child lives in the readonly Pipe
 * field, is reported as slot 0, and is written and read by the Serializer. The Builder holds no
 * members of its own: it either copies an existing node or asks TdsEmit to emit a new one with the
 * collected comments. Copy and Replace return new nodes built through TdsEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsUsingPipeParameter : TdsCompound, ITdsUsingParameter
    {
        /// <summary>
        /// A null pipe makes MemberValidation throw ArgumentNullException before the chained
        /// constructor runs. Otherwise it returns true, so pipe is forwarded unchanged.
        /// </summary>
        internal TdsUsingPipeParameter(TdsPunctuator pipe) :
            this(MemberValidation(pipe) ? pipe : null, 0)
        {

        }

        private static bool MemberValidation(TdsPunctuator pipe)
        {
            var argName = pipe == null ? "Pipe" : null;
            if (argName != null) { throw new ArgumentNullException(argName, "TdsUsingPipeParameter must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Skips the null check and is the overload the Serializer reaches; the int only makes the
        /// signature distinct.
        /// </summary>
        protected TdsUsingPipeParameter(TdsPunctuator pipe, int __filler) : base(0)
        {
            this.Pipe = pipe;
        }

        internal TdsUsingPipeParameter(TdsPunctuator pipe, ref LocationInfo locationInfo) :
            this(
                ref locationInfo, 
                MemberValidation(pipe) ? pipe : null)
        {
            
        }

        /// <summary>
        /// Passes false as the error flag, unlike the single-argument LocationInfo constructor
        /// below, which builds an error node with true.
        /// </summary>
        protected TdsUsingPipeParameter(ref LocationInfo locationInfo, TdsPunctuator pipe) : base(ref locationInfo, false)
        {
            this.Pipe = pipe;
        }

        protected TdsUsingPipeParameter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        protected internal TdsUsingPipeParameter(Sequence<PlainAtom> text) : base(text) { }
        protected internal TdsUsingPipeParameter(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        protected TdsUsingPipeParameter(PlainAtom node) : base(node) { }

        protected override int AstType { get { return TdsConstants.UsingPipeParameter; } }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1, and any other index throws
        /// ArgumentException.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Pipe);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 1; } }

        public const string NodeName = "UsingPipeParameter";
        private static NodeFactory factory;
        private class NodeFactory : Factory<TdsUsingPipeParameter, Builder>
        {
            protected override TdsUsingPipeParameter CreateErrorNode(ref LocationInfo location) { return new TdsUsingPipeParameter(ref location); }
            protected override TdsUsingPipeParameter CreateErrorNode(Sequence<PlainAtom> text) { return new TdsUsingPipeParameter(text); }
            public override Builder CreateBuilder(TdsUsingPipeParameter node) { return new Builder(node); }
        }
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        public static Factory<TdsUsingPipeParameter, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        private const long uniqueKey = 639276723738876531L;

        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsUsingPipeParameter>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdsUsingPipeParameter node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Pipe);
            }

            /// <summary>
            /// Reads back the single child that WriteChildren wrote and bypasses the null check
            /// through the int overload.
            /// </summary>
            protected override TdsUsingPipeParameter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsUsingPipeParameter((TdsPunctuator)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsUsingPipeParameter>
        {
            public Builder(TdsUsingPipeParameter origin = null) : base(origin) {
            }
            public override int TypeId { get { return TdsConstants.UsingPipeParameter; } }

            /// <summary>
            /// There are no setters, so an origin-based build is just a copy. A fresh build passes
            /// only the comments to TdsEmit, and an ArgumentNullException from there is rethrown
            /// through GetMissingMemberException.
            /// </summary>
            protected override TdsUsingPipeParameter BuildImpl()
            {
                if (base.Origin != null) { return base.Origin.Copy(base.CopyTrackerToken); }
                try { return TdsEmit.Instance.UsingPipeParameter(this.Comments); }
                catch (ArgumentNullException ex) { throw base.GetMissingMemberException(ex); }
            }
        }

        public readonly TdsPunctuator Pipe;

        /// <summary>
        /// The existing Pipe node is handed to CreateUsingPipeParameter, and the result is passed
        /// to TrackCopy with the optional token source before it is returned.
        /// </summary>
        public TdsUsingPipeParameter Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateUsingPipeParameter(this.Pipe);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        protected override Compound Replace(ReplacerContext ctx) { return TdsEmit.Instance.CreateUsingPipeParameter(ctx.Apply(this.Pipe)); }
    }
}
