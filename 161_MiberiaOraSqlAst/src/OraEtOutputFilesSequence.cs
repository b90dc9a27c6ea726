/*
 * Defines a node derived from OraRecordSpecItem that holds one required sequence of
 * OraEtOutputFiles nodes, exposed as a single slot. The internal constructors reject a null
 * sequence and then chain to the protected constructors that store it. The error-node constructors
 * keep only a location or text. Serializer writes and reads the sequence, and Copy and Replace
 * rebuild the node through OraEmit.Instance. The Builder holds either the sequence or a lazily
 * created sequence builder and prefers the builder's output when one exists.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraEtOutputFilesSequence : OraRecordSpecItem
    {
        /// <summary>
        /// Only null is rejected, so an empty sequence passes validation.
        /// </summary>
        public readonly Sequence<OraEtOutputFiles> OutputFilesOptions;
        public const string NodeName = @"EtOutputFilesSequence";
        private static Factory<OraEtOutputFilesSequence, Builder> factory;
        private const long uniqueKey = 639276723778492726;
        [ExcludeFromCodeCoverage]
        internal OraEtOutputFilesSequence(Sequence<OraEtOutputFiles> outputFilesOptions) : this(MemberValidation(outputFilesOptions) ? outputFilesOptions : default(Sequence<OraEtOutputFiles>), 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraEtOutputFiles> outputFilesOptions)
        {
            var nullName = (outputFilesOptions == null) ? "OutputFilesOptions" : null;
            if (nullName != null) throw new System.ArgumentNullException(nullName, "OraEtOutputFilesSequence must not contain null members.");
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesSequence(Sequence<OraEtOutputFiles> outputFilesOptions, int __filler) : base(0)
        {
            this.OutputFilesOptions = outputFilesOptions;
        }
        [ExcludeFromCodeCoverage]
        internal OraEtOutputFilesSequence(Sequence<OraEtOutputFiles> outputFilesOptions, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(outputFilesOptions) ? outputFilesOptions : default(Sequence<OraEtOutputFiles>)) { }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesSequence(ref LocationInfo locationInfo, Sequence<OraEtOutputFiles> outputFilesOptions) : base(ref locationInfo, false)
        {
            this.OutputFilesOptions = outputFilesOptions;
        }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraEtOutputFilesSequence(Sequence<PlainAtom> @text) : base(@text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraEtOutputFilesSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraEtOutputFilesSequence(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.EtOutputFilesSequence; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // The node has one slot, so any index other than 0 throws ArgumentException.
                case 0: return this.OutputFilesOptions.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        public static Factory<OraEtOutputFilesSequence, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public OraEtOutputFilesSequence Copy(Sequence<OraEtOutputFiles> outputFilesOptions = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence, so Copy() produces a new node sharing
            // this node's sequence instance.
            var result = OraEmit.Instance.CreateEtOutputFilesSequence((outputFilesOptions ?? this.OutputFilesOptions));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacer context is applied to the whole sequence, and a new node is emitted
            // from the result.
            return OraEmit.Instance.CreateEtOutputFilesSequence((ctx.Apply(this.OutputFilesOptions)));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraEtOutputFilesSequence, Builder>
        {
            protected override OraEtOutputFilesSequence CreateErrorNode(ref LocationInfo location) { return new OraEtOutputFilesSequence(ref location); }
            protected override OraEtOutputFilesSequence CreateErrorNode(Sequence<PlainAtom> @text) { return new OraEtOutputFilesSequence(@text); }
            public override Builder CreateBuilder(OraEtOutputFilesSequence node) { return new Builder(node); }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraEtOutputFilesSequence>
        {
            public override long Key { get { return OraEtOutputFilesSequence.uniqueKey; } }
            protected override void WriteChildren(OraEtOutputFilesSequence node, SerializerContext ctx)
            {
                // The sequence is the only child written, and CreateObject reads it back with
                // Sequence<OraEtOutputFiles>.Read.
                node.OutputFilesOptions.Serialize(ctx);
            }
            protected override OraEtOutputFilesSequence CreateObject(SerializerContext ctx)
            {
                return new OraEtOutputFilesSequence(Sequence<OraEtOutputFiles>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraEtOutputFilesSequence>
        {
            /// <summary>
            /// Once the sequence builder exists, its output takes priority over the plain field in
            /// BuildImpl.
            /// </summary>
            Sequence<OraEtOutputFiles> outputFilesOptions;
            SequenceBuilder<OraEtOutputFiles> outputFilesOptionsBuilder;
            public Builder(OraEtOutputFilesSequence origin = null) : base(origin)
            {
                if (origin == null) return;
                outputFilesOptions = origin.OutputFilesOptions;
            }
            public override int TypeId { get { return OraConstants.EtOutputFilesSequence; } }
            public SequenceBuilder<OraEtOutputFiles> OutputFilesOptionsBuilder
            { get { return (this.outputFilesOptionsBuilder ?? (this.outputFilesOptionsBuilder = CreateSequenceBuilder(this.outputFilesOptions))); } }
            public Sequence<OraEtOutputFiles> OutputFilesOptions
            {
                get { return this.outputFilesOptions; }
                // Clearing the builder here ensures the newly assigned sequence is not overridden
                // by output from a stale builder at build time.
                set { this.outputFilesOptions = value; this.SetModified(); this.outputFilesOptionsBuilder = null; }
            }
            protected override OraEtOutputFilesSequence BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // With an origin and neither a builder nor a sequence, null reaches Copy,
                    // which keeps the origin's sequence.
                    return this.Origin.Copy(this.outputFilesOptionsBuilder?.Build() ?? this.outputFilesOptions, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a null sequence is passed to the emitter, and any
                    // ArgumentNullException it throws becomes the builder's missing-member
                    // exception.
                    return OraEmit.Instance.EtOutputFilesSequence((this.outputFilesOptionsBuilder?.Build() ?? this.outputFilesOptions));
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
