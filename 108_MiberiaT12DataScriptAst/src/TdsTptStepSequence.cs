/*
 * Models a node whose only child is a sequence of step nodes, built with the same constructor,
 * slot, copy, replace, serializer and builder scheme as the single-child nodes. The whole sequence
 * counts as one slot: GetSlot leaves filling to the sequence, and the serializer writes and reads
 * it through Serialize and Sequence.Read. The Builder holds a plain sequence and, once requested,
 * a SequenceBuilder over it. Building uses the SequenceBuilder's output when one exists and
 * otherwise the stored sequence.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptStepSequence : TdsCompound
    {
        public readonly Sequence<TdsTptStep> Steps;
        public new const string NodeName = "TptStepSequence";
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsTptStepSequence, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal TdsTptStepSequence(Sequence<TdsTptStep> steps)
        : this(MemberValidation(steps) ? steps : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<TdsTptStep> steps)
        {
            var name =
                steps == null ? "Steps" : 
            null;

            if(name != null)
            {
                throw new System.ArgumentNullException(
                    name, "TdsTptStepSequence must not contain null members.");
            }
            
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStepSequence(Sequence<TdsTptStep> steps, int __filler)
            : base(0)
        {
            this.Steps = steps;
        }
        [ExcludeFromCodeCoverage]
        internal TdsTptStepSequence(Sequence<TdsTptStep> steps,
			ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(steps) ? steps : null)
		{
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStepSequence(
            ref LocationInfo locationInfo, Sequence<TdsTptStep> steps)
            : base(ref locationInfo, false)
        {
            this.Steps = steps;
        }
        [ExcludeFromCodeCoverage]
        protected TdsTptStepSequence(
			ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStepSequence(
			Sequence<PlainAtom> text)
			: base(text)
		{
		}

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStepSequence(
			ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected TdsTptStepSequence(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get { return TdsConstants.TptStepSequence; } 
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                    // The sequence fills slot 0 itself through Fill rather than being passed as a
                    // single child.
                    case 0: return this.Steps.Fill(ref slot);
                    default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public TdsTptStepSequence Copy( Sequence<TdsTptStep> steps = null,
            ICopyTrackerTokenSource trackerTokenSource = null )
        {
            var node = TdsEmit.Instance.CreateTptStepSequence( 
                steps == null ? Steps : steps);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The whole sequence goes through the replacer context as one value, and a new node is
            // emitted from the result.
            return TdsEmit.Instance.CreateTptStepSequence(
                 ctx.Apply( Steps));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStepSequence, Builder>
        {
            protected override TdsTptStepSequence CreateErrorNode(
                ref LocationInfo location)
			{
				return new TdsTptStepSequence(ref location);
			}
            protected override TdsTptStepSequence CreateErrorNode(
                Sequence<PlainAtom> text)
			{
				return new TdsTptStepSequence(text);
			}
            public override Builder CreateBuilder(TdsTptStepSequence node)
			{
				return new Builder(node);
			}
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsTptStepSequence>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(
                TdsTptStepSequence node, SerializerContext ctx)
            {
                // Sequence.Read in CreateObject must mirror this call.
                node.Steps.Serialize( ctx);
            }
            protected override TdsTptStepSequence CreateObject(
				SerializerContext ctx)
            {
                return new TdsTptStepSequence(
                    Sequence<TdsTptStep>.Read(ctx),
                    0);   
            }
        }
        private const long uniqueKey = 639276723739284457L;
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsTptStepSequence>
        {
            /// <summary>
            /// steps holds the plain value and stepsBuilder an editor created on demand; when both
            /// exist, the editor's output is what gets built.
            /// </summary>
            private Sequence<TdsTptStep> steps;
            private SequenceBuilder<TdsTptStep> stepsBuilder;
            public Builder(TdsTptStepSequence origin = null)
				: base(origin)
			{
                if(origin != null)
                {
                    // The builder starts from the origin's sequence; no SequenceBuilder exists
                    // until StepsBuilder is read.
                    this.steps = origin.Steps;
                }
            }
            public override int TypeId
            {
                get { return TdsConstants.TptStepSequence; }
            }
            public SequenceBuilder<TdsTptStep> StepsBuilder
                 
            { 
                get
                {
                    // The editor is created on first read from whatever steps holds at that
                    // moment, and it is reused until Steps is set again.
                    return this.stepsBuilder ?? (this.stepsBuilder =  base.CreateSequenceBuilder(this.steps));
                }
            }

            public Sequence<TdsTptStep> Steps 
            {
                get { return this.steps; }
                set 
                { 
                    this.steps = value; 
                    SetModified(); 
                    // Dropping the editor makes the newly set sequence the one that is built. For
                    // example, set Steps to s1, edit through StepsBuilder, then set Steps to s2:
                    // Build uses s2 and the earlier edits are lost.
                    this.stepsBuilder= null;
                }
            }
            protected override TdsTptStepSequence BuildImpl()
            {
                if (base.Origin != null)
                {
                    // With an origin, this copies it using the editor's output or the stored
                    // sequence, plus the tracker token.
                    return base.Origin.Copy(this.stepsBuilder?.Build() ?? this.steps,
                        base.CopyTrackerToken);
                }

                try
                {

                    return TdsEmit.Instance.TptStepSequence(
                        this.stepsBuilder?.Build() ?? this.steps);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is replaced by the exception
                    // that GetMissingMemberException returns.
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
}
