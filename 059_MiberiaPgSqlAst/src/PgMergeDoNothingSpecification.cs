/*
 * Represents the DO NOTHING action of a PostgreSQL MERGE WHEN clause as an immutable syntax-tree
 * node. It has two required keyword children, Do and Nothing, and reports its action as
 * MergeAction.DO_NOTHING. The validating constructors reject a null keyword, and GetSlot and the
 * Serializer expose both keywords in the same order. Copy and Replace rebuild the node through
 * PgEmit. The node has no optional or variable parts, so its Builder holds no member state of its
 * own and only chooses between copying an origin and asking PgEmit for a fresh node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// 'DO NOTHING' merge: <code>when ... then do nothing</code>.
    /// </summary>
    public class PgMergeDoNothingSpecification : SqlMergeQuerySpecification
    {
        public readonly SqlKeyword Do;
        public readonly PgKeyword Nothing;

        /// <summary>
        /// Constant for every instance, whatever the keyword tokens hold.
        /// </summary>
        public override MergeAction Type { get { return MergeAction.DO_NOTHING; } }

        public const string NodeName = "MergeDoNothingSpecification";

        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data. It differs
        /// from PgLockTable's key.
        /// </summary>
        private const long uniqueKey = 639276723731883504L;

        /// <summary>
        /// Reading PgLanguageServices.InitToken makes that class initialize before the first node
        /// of this type exists.
        /// </summary>
        static PgMergeDoNothingSpecification()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #region Constructor
        /// <summary>
        /// MemberValidation runs in the constructor initializer, before the base constructor. It
        /// throws ArgumentNullException naming Do if Do is null, and otherwise naming Nothing if
        /// Nothing is null. Valid tokens are stored unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgMergeDoNothingSpecification(SqlKeyword @do, PgKeyword nothing) : this(MemberValidation(@do, nothing) ? @do : null, nothing, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @do, PgKeyword nothing)
        {
            var paramName = @do == null ? "Do" : nothing == null ? "Nothing" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "PgMergeDoNothingSpecification must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor skips validation. The int parameter is never read and only separates
        /// the signature; the Serializer calls this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgMergeDoNothingSpecification(SqlKeyword @do, PgKeyword nothing, int __filler) : base(0) 
        { 
        _ = InitToken;
        Do = @do;
        Nothing = nothing;
        } 

        [ExcludeFromCodeCoverage]
        internal PgMergeDoNothingSpecification(SqlKeyword @do, PgKeyword nothing, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@do, nothing) ? @do : null, nothing)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgMergeDoNothingSpecification(ref LocationInfo locationInfo, SqlKeyword @do, PgKeyword nothing) : base(ref locationInfo, false)
        {
        _ = InitToken;
            Do = @do;
            Nothing = nothing;
        }

        /// <summary>
        /// The constructors from here down leave Do and Nothing unset. NodeFactory uses the
        /// location-only constructor and the atom-text constructor to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgMergeDoNothingSpecification(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgMergeDoNothingSpecification(Sequence<PlainAtom> text) : base(text)
        {
        _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgMergeDoNothingSpecification(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgMergeDoNothingSpecification(PlainAtom node) : base(node)
        {
        _ = InitToken;
        }
        #endregion Constructor

        #region IAstNodeLN
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.MergeDoNothingSpecification; } }

        /// <summary>
        /// Index 0 is Do and index 1 is Nothing, matching SlotCount and the serializer order. Any
        /// other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Do);
                case 1: return slot.Fill(this.Nothing);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        #endregion IAstNodeLN

        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgMergeDoNothingSpecification, Builder>
        {
            protected override PgMergeDoNothingSpecification CreateErrorNode(ref LocationInfo location)
            {
                return new PgMergeDoNothingSpecification(ref location);
            }

            protected override PgMergeDoNothingSpecification CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgMergeDoNothingSpecification(text);
            }

            public override Builder CreateBuilder(PgMergeDoNothingSpecification node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgMergeDoNothingSpecification, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion Factory

        #region Copy
        /// <summary>
        /// Reuses both keyword tokens. With no members to override, the only argument is the
        /// tracker source passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgMergeDoNothingSpecification Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PgEmit.Instance.CreateMergeDoNothingSpecification(this.Do, this.Nothing);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords pass through the replacer context, and a new node is built even when
            // neither one is replaced.
            return PgEmit.Instance.CreateMergeDoNothingSpecification(ctx.Apply(Do), ctx.Apply(Nothing));
        }
        #endregion Copy

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        #region Nested Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgMergeDoNothingSpecification>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PgMergeDoNothingSpecification node, SerializerContext ctx)
            {
                ctx.Write(node.Do);
                ctx.Write(node.Nothing);
            }

            protected override PgMergeDoNothingSpecification CreateObject(SerializerContext ctx)
            {
                // Reads the keywords back in the order WriteChildren wrote them, and uses the
                // unvalidated constructor.
                return new PgMergeDoNothingSpecification((SqlKeyword)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }
        #endregion Nested Serializer

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgMergeDoNothingSpecification>
        {
            /// <summary>
            /// Holds no fields. The origin is passed to the base class and read back as Origin in
            /// BuildImpl.
            /// </summary>
            public Builder(PgMergeDoNothingSpecification origin = null) : base(origin)
            {
            }

            public override int TypeId { get { return PgConstants.MergeDoNothingSpecification; } }

            /// <summary>
            /// With an Origin, the builder copies that node with its own keywords. Otherwise PgEmit
            /// receives only the collected comments, so the keyword tokens come from PgEmit and not
            /// from this builder. An ArgumentNullException raised there becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override PgMergeDoNothingSpecification BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.MergeDoNothingSpecification(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion Builder
    }
}
