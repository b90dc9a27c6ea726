/*
 * Defines a syntax-tree node whose single child is a two-way choice: either a full checkpoint node
 * or a bare keyword. The choice is checked for a null value on construction and exposed as the
 * only slot. It is serialized through the Choice type's own Serialize and Read. The Builder holds
 * the choice either as a plain value or as a lazily created ChoiceBuilder. Setting the value
 * discards that builder, and building turns any cached builder back into the plain value before
 * emitting or copying a node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLCheckPointOrIndicators : TdsCompound, IFLoadAst
    {
        /// <summary>
        /// Holds one of the two alternatives. The Choice's Kind tells which one it is, rather than
        /// a separate flag on this node.
        /// </summary>
        public readonly Choice<
            TdsFLCheckPoint, 
            TdsKeyword
        > CheckpointOrIndicators;
        public const string NodeName = "FLCheckPointOrIndicators";

        /// <summary>
        /// Only the chosen value is checked. A Choice whose Value is null fails here, and the
        /// exception names CheckpointOrIndicators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<TdsFLCheckPoint, TdsKeyword> checkpointOrIndicators)
        {
            string name =
                checkpointOrIndicators.Value == null ? "CheckpointOrIndicators" : null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name,
                  "TdsFLCheckPointOrIndicators must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validating constructor. A failed check throws, so default is never actually passed on to
        /// the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLCheckPointOrIndicators(Choice<
                TdsFLCheckPoint,
                TdsKeyword
                > checkpointOrIndicators) : this(MemberValidation(checkpointOrIndicators) ? checkpointOrIndicators : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFLCheckPointOrIndicators(Choice<
                TdsFLCheckPoint,
                TdsKeyword
                > checkpointOrIndicators, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(checkpointOrIndicators) ? checkpointOrIndicators : default) { }

        /// <summary>
        /// Unvalidated overload, picked by the unused int. The serializer uses it to rebuild a node
        /// from a stored Choice.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPointOrIndicators(Choice<
                TdsFLCheckPoint,
                TdsKeyword
                > checkpointOrIndicators, int __filler)
            : base(0)
        {
            this.CheckpointOrIndicators = checkpointOrIndicators; 
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPointOrIndicators(ref LocationInfo locationInfo, Choice<
                TdsFLCheckPoint,
                TdsKeyword
                > checkpointOrIndicators)
            : base(ref locationInfo, false)
        {
            this.CheckpointOrIndicators = checkpointOrIndicators; 
        }

        /// <summary>
        /// This protected constructor and the ones below leave the choice at its default value.
        /// They serve error nodes and derived types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPointOrIndicators(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLCheckPointOrIndicators(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsFLCheckPointOrIndicators(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPointOrIndicators(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLCheckPointOrIndicators; } }

        /// <summary>
        /// The choice fills slot 0 itself with whichever alternative it carries, so tree walkers
        /// see either a checkpoint node or a keyword there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return CheckpointOrIndicators.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Passing a Choice whose Kind is None keeps the current child; any other Choice replaces
        /// it. For example, Copy() clones the node, while Copy(keywordChoice) swaps the child for
        /// that keyword alternative.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLCheckPointOrIndicators Copy(Choice<TdsFLCheckPoint, TdsKeyword> checkpointOrIndicators = default(Choice<TdsFLCheckPoint, TdsKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateFLCheckPointOrIndicators(checkpointOrIndicators.Kind == ChoiceKind.None ? CheckpointOrIndicators : checkpointOrIndicators);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to the choice as a whole and emits a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLCheckPointOrIndicators(ctx.Apply(CheckpointOrIndicators));
        }

        /// <summary>
        /// Created lazily on the first Factory access, then reused from this static field on later
        /// calls.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLCheckPointOrIndicators, TdsFLCheckPointOrIndicators.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsFLCheckPointOrIndicators, TdsFLCheckPointOrIndicators.Builder>
        {
            protected override TdsFLCheckPointOrIndicators CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLCheckPointOrIndicators(ref location);
            }
            protected override TdsFLCheckPointOrIndicators CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLCheckPointOrIndicators(text);
            }
            public override TdsFLCheckPointOrIndicators.Builder CreateBuilder(TdsFLCheckPointOrIndicators node)
            {
                return new TdsFLCheckPointOrIndicators.Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723738917468L;

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren delegates to Choice.Serialize and
        /// CreateObject to Choice.Read, so the two must mirror each other. The node is then rebuilt
        /// through the unvalidated constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLCheckPointOrIndicators>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdsFLCheckPointOrIndicators node, SerializerContext ctx)
            {
                node.CheckpointOrIndicators.Serialize(ctx);
            }
            protected override TdsFLCheckPointOrIndicators CreateObject(SerializerContext ctx)
            {
                return new TdsFLCheckPointOrIndicators(
                        Choice<
                        TdsFLCheckPoint,
                        TdsKeyword
                        >.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLCheckPointOrIndicators>
        {
            /// <summary>
            /// Seeds the plain value from the origin. No ChoiceBuilder exists until
            /// CheckpointOrIndicatorsBuilder is first read.
            /// </summary>
            public Builder(TdsFLCheckPointOrIndicators origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    checkpointOrIndicators = origin.CheckpointOrIndicators;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.FLCheckPointOrIndicators; }
            }

            /// <summary>
            /// Created from the current value on first read and cached. Later reads return the same
            /// builder until the setter clears it, so edits made through it reach BuildImpl.
            /// </summary>
            public ChoiceBuilder<
                TdsFLCheckPoint,
                TdsKeyword
                > CheckpointOrIndicatorsBuilder
            {
                get
                {
                    return checkpointOrIndicatorsBuilder
                        ?? (checkpointOrIndicatorsBuilder
                            = CreateChoiceBuilder(checkpointOrIndicators)
                            );
                }
            }

            public Choice<
                TdsFLCheckPoint,
                TdsKeyword
                > CheckpointOrIndicators
            {
                get { return checkpointOrIndicators; }
                // Null is rejected only when there is no origin; with an origin, a null value is
                // stored and later handed to Copy. Setting also marks the builder as modified and
                // drops any cached ChoiceBuilder, so stale builder contents cannot override the
                // new value at build time.
                set
                {
                    if (Origin == null && value.Value == null) throw new System.ArgumentNullException("value", "CheckpointOrIndicators value can't be null.");
                    checkpointOrIndicators = value;
                    SetModified();
                    checkpointOrIndicatorsBuilder = null;
                }
            }
            /// <summary>
            /// Plain value of the choice. It is the one used whenever checkpointOrIndicatorsBuilder
            /// is null.
            /// </summary>
            Choice<
                TdsFLCheckPoint,
                TdsKeyword
                > checkpointOrIndicators;
            /// <summary>
            /// Non-null only between a read of CheckpointOrIndicatorsBuilder and the next set.
            /// While non-null, it takes precedence in BuildImpl.
            /// </summary>
            ChoiceBuilder<
                TdsFLCheckPoint,
                TdsKeyword
                > checkpointOrIndicatorsBuilder;

            /// <summary>
            /// If a ChoiceBuilder is cached, its Build result is first written back into the plain
            /// field, so a later build starts from the same value. With an origin, that value goes
            /// to Copy. Otherwise TdsEmit creates the node, and an ArgumentNullException becomes
            /// the builder's missing-member exception.
            /// </summary>
            protected override TdsFLCheckPointOrIndicators BuildImpl()
            {
                if (Origin != null) return Origin.Copy(checkpointOrIndicatorsBuilder != null ? ( checkpointOrIndicators = checkpointOrIndicatorsBuilder.Build()) :  checkpointOrIndicators, CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.FLCheckPointOrIndicators(checkpointOrIndicatorsBuilder != null ? ( checkpointOrIndicators = checkpointOrIndicatorsBuilder.Build()) :  checkpointOrIndicators);
                }catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

    }
}
