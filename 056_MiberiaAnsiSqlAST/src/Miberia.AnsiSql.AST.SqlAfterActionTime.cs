/*
 * SqlAfterActionTime is a syntax-tree node whose single child is the 'After' keyword. Internal
 * constructors check that child for null and then chain to protected constructors that store it.
 * Other constructors build error nodes that have no child. GetSlot and SlotCount expose the child
 * by index. Copy, Replace, the serializer and the builder each produce a node from an existing
 * child or from a stream.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents the 'AfterActionTime' compound node.
    /// <para>Syntax: After</para>
    /// </summary>
    public class SqlAfterActionTime : SqlActionTime
    {
        /// <summary>
        /// Member containing the object that represents the 'After' child of this node.
        /// </summary>
        public readonly SqlKeyword After;

        public const string NodeName = "AfterActionTime";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so this constant ties serialized data to this node type and
        /// must stay unchanged for stored data to be read back.
        /// </summary>
        private const long uniqueKey = 639276723486503639L;


        /// <summary>
        /// MemberValidation runs inside the initializer, so a null child throws before any base
        /// constructor runs; it returns true on success, so the ternary always passes 'after'
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal SqlAfterActionTime(SqlKeyword after)
            : this(MemberValidation(after) ? after : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword after)
        {
            // The missing member's name becomes the exception's parameter name, which
            // Builder.BuildImpl catches and passes to GetMissingMemberException.
            string missingNode = after == null ? "After" :
                                 null;
            if (missingNode != null)
                throw new ArgumentNullException(missingNode, "SqlAfterActionTime must not contain null members.");
            return true;
        }


        /// <summary>
        /// The unused int only separates this overload from the validating one; it skips the null
        /// check and is what Serializer.CreateObject calls.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlAfterActionTime(SqlKeyword after, int __filler)
            : base(0)
        {
            After = after;
        }

        [ExcludeFromCodeCoverage()]
        internal SqlAfterActionTime(SqlKeyword after, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(after) ? after : null)
        {
        }

        /// <summary>
        /// Stores the child with the given location; passing false to the base marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected SqlAfterActionTime(ref LocationInfo locationInfo, SqlKeyword after)
            : base(ref locationInfo, false)
        {
            After = after;
        }

        [ExcludeFromCodeCoverage()]
        protected SqlAfterActionTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal SqlAfterActionTime(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: the base gets true and After stays null;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal SqlAfterActionTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected SqlAfterActionTime(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType => SqlConstants.AfterActionTime;
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(After);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage()]
        public static Factory<SqlAfterActionTime, Builder> Factory => factory ??= new NodeFactory();
        [ExcludeFromCodeCoverage()]
        public SqlAfterActionTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node reuses the current After reference, and TrackCopy links it to this node
            // through the optional token source.
            var replacement = SqlEmit.Instance.CreateAfterActionTime(After);
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context maps the child first, and a new node is emitted around the result.
            return SqlEmit.Instance.CreateAfterActionTime(ctx.Apply(After));
        }


        [ExcludeFromCodeCoverage()]
        private new class NodeFactory : Factory<SqlAfterActionTime, Builder>
        {
            protected override SqlAfterActionTime CreateErrorNode(ref LocationInfo location)
                => new SqlAfterActionTime(ref location);
            protected override SqlAfterActionTime CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlAfterActionTime(text);
            public override SqlAfterActionTime.Builder CreateBuilder(SqlAfterActionTime node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<SqlAfterActionTime>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SqlAfterActionTime node, SerializerContext ctx)
            {
                // One child is written here, and CreateObject reads exactly one back in the same
                // order.
                ctx.Write(node.After);
            }
            protected override SqlAfterActionTime CreateObject(SerializerContext ctx)
                => new SqlAfterActionTime((SqlKeyword)ctx.Read(), 0);
        }

        /// <summary>
        /// Represents the builder class for the 'AfterActionTime' compound node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<SqlAfterActionTime>
        {
            public Builder(SqlAfterActionTime origin = null)
                : base(origin)
            {
            }
            public override int TypeId => SqlConstants.AfterActionTime;

            protected override SqlAfterActionTime BuildImpl()
            {
                // A builder made from an existing node returns a tracked copy of it; otherwise a
                // new node is emitted with the builder's Comments, and a missing-member
                // ArgumentNullException is rethrown in the builder's own form.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.AfterActionTime(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
