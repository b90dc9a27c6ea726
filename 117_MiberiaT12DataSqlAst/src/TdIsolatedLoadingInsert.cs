/*
 * An AST node of the isolated-loading purpose kind whose only child is the SqlKeyword held in
 * Insert. The internal constructors throw ArgumentNullException when that keyword is null. The
 * error constructors used by the node factory leave it unset. Copy, Replace and the Builder do not
 * call constructors directly; they create new nodes through TdEmit.Instance. The nested serializer
 * writes and reads the single child, so a stored node can be rebuilt.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdIsolatedLoadingInsert : TdIsolatedLoadingPurposeValue
    {
        public readonly SqlKeyword Insert;
        public const string NodeName = "IsolatedLoadingInsert";

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingInsert(SqlKeyword insert) : this(MemberValidation(insert) ? insert : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword insert)
        {
            string memberWithNull = null;
            if(insert == null) memberWithNull = nameof(Insert);
            if(memberWithNull != null) throw new ArgumentNullException(memberWithNull, "TdIsolatedLoadingInsert must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInsert(SqlKeyword insert, int __filler) : base(0)
        {
            Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingInsert(SqlKeyword insert, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(insert) ? insert : null) { }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInsert(ref LocationInfo locationInfo, SqlKeyword insert) :
            base(ref locationInfo, false)
        {
            Insert = insert;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInsert(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingInsert(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingInsert(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingInsert(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.IsolatedLoadingInsert;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Insert);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on the first read of Factory and reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolatedLoadingInsert, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolatedLoadingInsert, Builder>
        {
            protected override TdIsolatedLoadingInsert CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolatedLoadingInsert(ref location);
            }
            protected override TdIsolatedLoadingInsert CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolatedLoadingInsert(text);
            }

            public override Builder CreateBuilder(TdIsolatedLoadingInsert node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingInsert Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateIsolatedLoadingInsert(Insert);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateIsolatedLoadingInsert
                (                    
                    insert: ctx.Apply(this.Insert)
                );
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolatedLoadingInsert>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdIsolatedLoadingInsert node, SerializerContext ctx)
            {
                ctx.Write(node.Insert);
            }
            protected override TdIsolatedLoadingInsert CreateObject(SerializerContext ctx)
            {
                return new TdIsolatedLoadingInsert
                (
                    insert: (SqlKeyword)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolatedLoadingInsert>
        {
            public Builder(TdIsolatedLoadingInsert origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.IsolatedLoadingInsert;

            /// <summary>
            /// With an origin the builder has no members of its own to change, so it returns an
            /// unmodified copy. Otherwise it asks TdEmit for a new node and converts an
            /// ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override TdIsolatedLoadingInsert BuildImpl()
            {
                if(this.Origin != null) 
                    return Origin.Copy(CopyTrackerToken); /* unmodified copy */

                try
                {
                    return TdEmit.Instance.IsolatedLoadingInsert(Comments);
                }
                catch (ArgumentNullException e)
                {
                     throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Serializer key reported through Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624192323L;
    }
}
