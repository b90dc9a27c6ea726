/*
 * Defines the syntax tree node for a locking preposition that holds exactly one keyword, which it
 * exposes as In. The public-facing constructors check that the keyword is not null before calling
 * the base type. The error-node constructors take only a location or raw text. Tree walking sees a
 * single child at slot 0. Copy and Replace both rebuild the node through
 * TdEmit.Instance.CreateLockingInPreposition. The nested serializer writes that one keyword and
 * reads it back, and the builder either copies an origin node or emits a new one from its
 * comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdLockingInPreposition : TdLockingPreposition
    {
        // Constants
        public const string NodeName = "LockingInPreposition";

        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data, as the Serializer's Key, so it must stay
        /// distinct from every other node type's key.
        /// </summary>
        private const long uniqueKey = 639276723624107913L;

        // Properties
        public SqlKeyword In => Keyword;

        /// <summary>
        /// MemberValidation runs while the this(...) arguments are evaluated, before any base
        /// constructor. A null keyword therefore throws ArgumentNullException named "Keyword"
        /// before the node is built, and the ternary's null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLockingInPreposition(SqlKeyword keyword)
        :this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword) {
            var missingRequiredMemberName = keyword == null ? "Keyword" : null;
            if (missingRequiredMemberName != null) { throw new ArgumentNullException(missingRequiredMemberName, $"{nameof(TdLockingInPreposition)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// The unused int only separates this unchecked overload from the validated one with the
        /// same keyword parameter; the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLockingInPreposition(SqlKeyword keyword, int __filler)
        : base(keyword, 0)
        {
            
        }

        /// <summary>
        /// The ref location is moved to the front so that this call resolves to the protected
        /// location overload rather than back to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLockingInPreposition(SqlKeyword keyword, ref LocationInfo locationInfo)
        :this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLockingInPreposition(ref LocationInfo locationInfo, SqlKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdLockingInPreposition(ref LocationInfo locationInfo, bool isError) 
        : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdLockingInPreposition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node by passing true as isError; NodeFactory uses it for CreateErrorNode
        /// with a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLockingInPreposition(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdLockingInPreposition(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.LockingInPreposition;

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdLockingInPreposition, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Lets code that holds the base preposition type copy this node through the typed Copy
        /// below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdLockingPreposition CopyLockingPreposition(ICopyTrackerTokenSource trackerTokenSource)
            => Copy(trackerTokenSource);
        
        [ExcludeFromCodeCoverage]
        public TdLockingInPreposition Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node takes this node's Keyword instance. TrackCopy then links the new node
            // to this one through the optional tracker source.
            var node = TdEmit.Instance.CreateLockingInPreposition(Keyword);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Passing the keyword through ctx.Apply lets the replacer swap the child before the new
        /// node is emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => TdEmit.Instance.CreateLockingInPreposition(ctx.Apply(Keyword));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdLockingInPreposition, Builder>
        {
            protected override TdLockingInPreposition CreateErrorNode(ref LocationInfo location) {
                return new TdLockingInPreposition(ref location);
            }

            protected override TdLockingInPreposition CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdLockingInPreposition(text);
            }

            public override Builder CreateBuilder(TdLockingInPreposition node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdLockingInPreposition>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdLockingInPreposition node, SerializerContext ctx) {
                ctx.Write(node.Keyword);
            }

            protected override TdLockingInPreposition CreateObject(SerializerContext ctx)
            {
                // Reads exactly one object to match WriteChildren's single write. An object that
                // is not a SqlKeyword throws InvalidCastException at the cast.
                return new TdLockingInPreposition((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        ///Represents the multi-step construction process for instances of <see cref="TdLockingInPreposition" />;
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLockingInPreposition>
        {
            public Builder(TdLockingInPreposition origin = null) : base(origin) { }

            public override int TypeId => TdConstants.LockingInPreposition;

            protected override TdLockingInPreposition BuildImpl()
            {
                // When the builder was made from an existing node, building returns a tracked copy
                // of it. Otherwise a new node is emitted from Comments alone, and an
                // ArgumentNullException is turned into a missing-member error.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.LockingInPreposition(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
