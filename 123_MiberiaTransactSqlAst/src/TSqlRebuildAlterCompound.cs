/*
 * Defines an immutable syntax-tree node with a required keyword and two optional children,
 * Partition and With, each wrapped in Option. Every instance constructor reads a static token
 * taken from TSqlLanguageServices, so those services are set up before any node exists, and
 * Services returns TSqlLanguageServices.Instance. Copy and Replace emit new nodes through
 * TSqlEmit.Instance.CreateRebuildAlterCompound. The builder edits only the two optional children.
 * It prefers a nested child builder's output over a plain value, and it either copies Origin or
 * calls TSqlEmit.Instance.RebuildAlterCompound. The serializer writes and reads Rebuild, Partition
 * and With in that order, with the optional members going through Option's own Serialize and Read.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Rebuild must be non-null, while Partition and With may be empty Options.
    /// </summary>
    public class TSqlRebuildAlterCompound : SqlCompound
    {

        public readonly TSqlKeyword Rebuild;
        public readonly Option<TSqlIndexPartition> Partition;
        public readonly Option<TSqlWithIndexOption> With;

        public const string NodeName = @"RebuildAlterCompound";

        /// <summary>
        /// Filled once by the static constructor. It is only read, to force that initialization.
        /// </summary>
        private static readonly Nil InitToken;

        private const long uniqueKey = 639276723842078912L;

        /// <summary>
        /// Taking TSqlLanguageServices.InitToken here makes TSqlLanguageServices initialize when
        /// this class is first used.
        /// </summary>
        static TSqlRebuildAlterCompound()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterCompound(TSqlKeyword rebuild, Option<TSqlIndexPartition> partition, Option<TSqlWithIndexOption> with)
            : this(MemberValidation(rebuild) ? rebuild : null, partition, with, 0) { }

        /// <summary>
        /// Only Rebuild is checked: the Option members are value wrappers, and an empty one is a
        /// valid state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlKeyword rebuild)
        {
            string paramNameOpt =
              rebuild is null ? nameof(Rebuild)
              : null
            ;
            if (paramNameOpt != null) throw new ArgumentNullException(paramNameOpt, $"{nameof(TSqlRebuildAlterCompound)} must not contain null members.");
            return true; // always
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. No check runs
        /// here, which lets the serializer rebuild a node as read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterCompound(TSqlKeyword rebuild, Option<TSqlIndexPartition> partition, Option<TSqlWithIndexOption> with, int __filler)
             : base(0) // just a filler for the constructor overload resolution
        {
            // The discarded read keeps the static constructor, and with it the language services,
            // bound to every construction path.
            _ = InitToken; // ensure the LanguageServices are initialized

            this.Rebuild    = rebuild;
            this.Partition  = partition;
            this.With       = with;

        }

    #region Location-Aware

        /// <summary>
        /// Same null check as the public constructor, applied before delegating with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlRebuildAlterCompound(TSqlKeyword rebuild, Option<TSqlIndexPartition> partition, Option<TSqlWithIndexOption> with, ref LocationInfo locationInfo)
             : this(ref locationInfo, MemberValidation(rebuild) ? rebuild : null, partition, with) { }

        [ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterCompound(ref LocationInfo locationInfo, TSqlKeyword rebuild, Option<TSqlIndexPartition> partition, Option<TSqlWithIndexOption> with)
             : base(ref locationInfo, false) // solve ambiguity
        {
            _ = InitToken; // ensure the LanguageServices are initialized

            this.Rebuild    = rebuild;
            this.Partition  = partition;
            this.With       = with;

        }

        /// <summary>
        /// Error or location-only node: all three members stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterCompound(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken; // ensure the LanguageServices are initialized

        }

    #endregion

    #region Error Handling

        /// <summary>
        /// Error node built from raw text. It still touches InitToken like every other constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlRebuildAlterCompound(Sequence<PlainAtom> text) : base(text) 
        {
            _ = InitToken; // ensure the LanguageServices are initialized

        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlRebuildAlterCompound(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) 
        {
            _ = InitToken; // ensure the LanguageServices are initialized

        }

	    [ExcludeFromCodeCoverage]
        protected TSqlRebuildAlterCompound(PlainAtom node) : base(node) 
        {
            _ = InitToken; // ensure the LanguageServices are initialized

        }

    #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.RebuildAlterCompound;

        /// <summary>
        /// Slot 0 is Rebuild. Slots 1 and 2 let each Option fill the slot itself, which handles the
        /// empty case. SlotCount is 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Rebuild);
                case 1: return this.Partition.Fill(ref slot);
                case 2: return this.With.Fill(ref slot);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlRebuildAlterCompound, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null nullable argument keeps the current member, while any supplied Option, including
        /// an empty one, replaces it. For example, Copy(with: x) keeps Rebuild and Partition and
        /// uses x for With.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlRebuildAlterCompound Copy(Option<TSqlIndexPartition>? partition = default, Option<TSqlWithIndexOption>? with = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlRebuildAlterCompound result = TSqlEmit.Instance.CreateRebuildAlterCompound(Rebuild, partition.HasValue ? partition.Value : this.Partition, with.HasValue ? with.Value : this.With);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child, including the Options, goes through ctx.Apply before a new node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return (TSqlEmit.Instance.CreateRebuildAlterCompound(ctx.Apply(Rebuild), ctx.Apply(this.Partition), ctx.Apply(this.With)));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #region Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlRebuildAlterCompound, Builder>
        {
            protected override TSqlRebuildAlterCompound CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlRebuildAlterCompound(ref location);
            }

            protected override TSqlRebuildAlterCompound CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlRebuildAlterCompound(text);
            }

            public override Builder CreateBuilder(TSqlRebuildAlterCompound node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlRebuildAlterCompound>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Partition and With serialize through Option so that an empty value round-trips. The
            /// order must match CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlRebuildAlterCompound node, SerializerContext ctx)
            {
                ctx.Write(node.Rebuild);
                node.Partition.Serialize(ctx);
                node.With.Serialize(ctx);
            }

            /// <summary>
            /// Reads Rebuild, then Partition, then With, matching WriteChildren. It uses the
            /// unvalidated filler constructor.
            /// </summary>
            protected override TSqlRebuildAlterCompound CreateObject(SerializerContext ctx)
            {
                return new TSqlRebuildAlterCompound((TSqlKeyword) ctx.Read(), Option<TSqlIndexPartition>.Read(ctx), Option<TSqlWithIndexOption>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Holds only the optional children. Rebuild comes from Origin when copying, or is left to
        /// the emitter otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlRebuildAlterCompound>
        {
            // Members
            BaseBuilder.Member<TSqlIndexPartition>      partition;
            BaseBuilder.Member<TSqlWithIndexOption>     with;

            // Constructors
            public Builder(TSqlRebuildAlterCompound origin=null)
                : base(origin)
            {

                // Only present values are copied in, so an empty Option in origin leaves the
                // builder member unset.
                if (origin != null)
                {
                    if (origin.Partition.HasValue)
                    {
                        partition.Value = origin.Partition.Value;
                    }
                    if (origin.With.HasValue)
                    {
                        with.Value = origin.With.Value;
                    }
                }
                
            }

            // TypeId
            public override int TypeId => TSqlConstants.RebuildAlterCompound;

            // Properties
            public TSqlIndexPartition Partition
            {
                get => partition.Value;
                // There is no null check, unlike a required member, because both children are
                // optional.
                set => partition.SetValue(value, this);
            }
            public TSqlWithIndexOption With
            {
                get => with.Value;
                set => with.SetValue(value, this);
            }

            // Get/Set Builders & Slots
            public TBuilder GetPartitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlIndexPartition where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref partition); }
            /// <summary>
            /// Shortcut that uses TSqlIndexPartition.Factory to get or create a nested builder for
            /// Partition.
            /// </summary>
            public TSqlIndexPartition.Builder GetPartitionBuilder()
            {
                return GetPartitionBuilder(TSqlIndexPartition.Factory);
            }
            public void SetPartitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlIndexPartition { partition.SetBuilder(builder, this); }
            public MemberProxy<TSqlIndexPartition> GetPartitionSlot() { return CreateMemberProxy(this, (builder) => ref builder.partition); }
            public TBuilder GetWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithIndexOption where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref with); }
            /// <summary>
            /// Shortcut that uses TSqlWithIndexOption.Factory to get or create a nested builder for
            /// With.
            /// </summary>
            public TSqlWithIndexOption.Builder GetWithBuilder()
            {
                return GetWithBuilder(TSqlWithIndexOption.Factory);
            }
            public void SetWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithIndexOption { with.SetBuilder(builder, this); }
            public MemberProxy<TSqlWithIndexOption> GetWithSlot() { return CreateMemberProxy(this, (builder) => ref builder.with); }

            /// <summary>
            /// For each child, a nested builder's Build() result wins over the plain Value. With an
            /// Origin, Option.New results are always passed, so Copy never falls back to Origin's
            /// own members. The values Origin had reach the result only through the constructor's
            /// prefill.
            /// </summary>
            protected override TSqlRebuildAlterCompound BuildImpl()
            {

                if (this.Origin != null)
                {
                    return Origin.Copy
                    (
                        Option.New(  partition.Builder?.Build()  ??  partition.Value), Option.New(  with.Builder?.Build()  ??  with.Value), CopyTrackerToken
                    );
                }
                
                else 
                try
                {
                    // Only this path is wrapped: an ArgumentNullException raised here is rethrown
                    // as the builder's missing-member exception.
                    return TSqlEmit.Instance.RebuildAlterCompound
                    (
                        partition.Builder?.Build()  ??  partition.Value, with.Builder?.Build()  ??  with.Value, Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }

        #endregion

    }

}
