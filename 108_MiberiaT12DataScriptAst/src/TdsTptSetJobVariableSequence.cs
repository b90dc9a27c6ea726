/*
 * Defines an immutable syntax tree node that holds one child: a sequence of TdsTptSetJobVariable
 * items separated by TdsComma tokens. The internal constructors null-check that sequence through
 * MemberValidation and then hand it to protected constructors that store it. The remaining
 * constructors build error nodes from a location or raw text and leave the sequence unset. Slot
 * access, the MEF-exported Serializer, Replace and Copy all work on that single sequence, and
 * Replace and Copy create new nodes through TdsEmit.Instance. The nested Builder keeps either a
 * plain sequence or a lazily made sequence builder, and the builder's output wins when the node is
 * built.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public class TdsTptSetJobVariableSequence : TdsCompound
    {
        /// <summary>
        /// Set only by the non-error constructors, so it stays null on nodes made by the error and
        /// raw-text constructors.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> Statements;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null sequence throws
        /// ArgumentNullException before any base constructor runs. The ternary's null branch is
        /// never taken because the method either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptSetJobVariableSequence(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements)
            : this(
                  MemberValidation(statements) ? statements : null,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements)
        {
            // With a single member, a null sequence always reports "Statements" as the parameter
            // name.
            string paramName = null;
            if (statements == null) paramName = "Statements";
            if (paramName != null)
            {
                throw new System.ArgumentNullException(paramName, "TdsTptSetJobVariableSequence must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only tells this overload apart from the internal one and skips validation.
        /// Serializer.CreateObject calls it with 0, so deserialized nodes are not null-checked
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariableSequence(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements, int __filler)
            : base(0)
        {
            this.Statements = statements;
        }

        /// <summary>
        /// Validates first, then forwards to the protected overload whose parameters come in the
        /// reverse order so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTptSetJobVariableSequence(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(
                  ref locationInfo,
                  MemberValidation(statements) ? statements : null)
        {
        }

        /// <summary>
        /// Passes false to the base for the isError parameter, marking a valid node with a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariableSequence(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements)
            : base(ref locationInfo, false)
        {
            this.Statements = statements;
        }

        /// <summary>
        /// Statements is left null here whether or not isError is true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariableSequence(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptSetJobVariableSequence(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; NodeFactory.CreateErrorNode uses it when only a location is
        /// known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptSetJobVariableSequence(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptSetJobVariableSequence(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "TptSetJobVariableSequence";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Builder.TypeId returns the same constant, so a node and its builder report one type
            // id.
            get { return TdsConstants.TptSetJobVariableSequence; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // SlotCount is 1, so index 0 is the only valid slot. The sequence fills the slot
            // itself and returns Fill's result, rather than going through slot.Fill as single-node
            // children do.
            switch (index)
            {
                case 0: return this.Statements.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTptSetJobVariableSequence, Builder>
        {
            protected override TdsTptSetJobVariableSequence CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptSetJobVariableSequence(ref location);
            }

            protected override TdsTptSetJobVariableSequence CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTptSetJobVariableSequence(text);
            }

            public override Builder CreateBuilder(TdsTptSetJobVariableSequence node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTptSetJobVariableSequence, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returned as the Serializer's Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723739275037L;

        /// <summary>
        /// The Export attribute lets a MEF composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTptSetJobVariableSequence>
        {
            public override long Key
            {
                get { return TdsTptSetJobVariableSequence.uniqueKey; }
            }

            protected override void WriteChildren(TdsTptSetJobVariableSequence node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Only the sequence is written, so CreateObject reads exactly one sequence back.
                SequenceExt.Serialize(node.Statements, ctx);
            }

            protected override TdsTptSetJobVariableSequence CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsTptSetJobVariableSequence(
                    Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma>.Read(ctx),
                    0);
            }
        }

        /// <summary>
        /// The replacer context is applied to the sequence's elements, and the result is wrapped in
        /// a new node created by TdsEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateTptSetJobVariableSequence(
                ctx.Apply<TdsTptSetJobVariable, TdsComma>(this.Statements));
        }

        /// <summary>
        /// A null statements argument means "keep the current sequence", so Copy cannot produce a
        /// node with null Statements. TrackCopy links this node to the new one using the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptSetJobVariableSequence Copy(Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = TdsEmit.Instance.CreateTptSetJobVariableSequence(
                statements ?? this.Statements);
            this.TrackCopy(x, trackerTokenSource);
            return x;
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTptSetJobVariableSequence>
        {
            /// <summary>
            /// Starts from the origin's sequence; no sequence builder exists until
            /// StatementsBuilder is first read.
            /// </summary>
            public Builder(TdsTptSetJobVariableSequence origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.statements = origin.Statements;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.TptSetJobVariableSequence; }
            }

            private Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> statements;
            private Zenletia.Common.AST.SequenceBuilder<TdsTptSetJobVariable, TdsComma> statementsBuilder;
            public Zenletia.Common.AST.SequenceBuilder<TdsTptSetJobVariable, TdsComma> StatementsBuilder
            {
                // Created from the current statements, so edits made through it start from the
                // existing items.
                get { return statementsBuilder ?? (statementsBuilder = this.CreateSequenceBuilder(statements)); }
            }

            public Zenletia.Common.AST.Sequence<TdsTptSetJobVariable, TdsComma> Statements
            {
                get { return this.statements; }
                // Dropping statementsBuilder stops earlier builder edits from overriding the newly
                // assigned sequence at build time.
                set
                {
                    this.statements = value;
                    SetModified();
                    statementsBuilder = null;
                }
            }

            /// <summary>
            /// A built sequence takes precedence over the plain field. Any ArgumentNullException
            /// raised while creating a node without an origin is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdsTptSetJobVariableSequence BuildImpl()
            {
                if (Origin != null)
                {
                    // Because Copy treats null as "keep", assigning Statements = null on a builder
                    // with an origin still yields the origin's sequence: null ?? null passes null,
                    // then Copy falls back to this.Statements.
                    return Origin.Copy(statementsBuilder?.Build() ?? statements, this.CopyTrackerToken);
                }

                try
                {
                    return TdsEmit.Instance.TptSetJobVariableSequence(statementsBuilder?.Build() ?? statements);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
