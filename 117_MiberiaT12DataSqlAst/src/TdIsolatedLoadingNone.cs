/*
 * An AST node of the isolated-loading purpose kind whose only child is the SqlKeyword held in
 * None. The validating internal constructors reject a null keyword with ArgumentNullException
 * before any base constructor runs. The error constructors used by NodeFactory leave the field
 * unset. New nodes from Copy, Replace and the Builder all come from TdEmit.Instance, and the
 * nested serializer stores and restores the one child.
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
    public class TdIsolatedLoadingNone : TdIsolatedLoadingPurposeValue
    {
        public readonly SqlKeyword None;
        public const string NodeName = "IsolatedLoadingNone";

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingNone(SqlKeyword none) : this(MemberValidation(none) ? none : null, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword none)
        {
            string memberWithNull = null;
            if(none == null) memberWithNull = nameof(None);
            if(memberWithNull != null) throw new ArgumentNullException(memberWithNull, "TdIsolatedLoadingNone must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingNone(SqlKeyword none, int __filler) : base(0)
        {
            None = none;
        }

        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingNone(SqlKeyword none, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(none) ? none : null) { }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingNone(ref LocationInfo locationInfo, SqlKeyword none) :
            base(ref locationInfo, false)
        {
            None = none;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingNone(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingNone(Sequence<PlainAtom> text) :
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingNone(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingNone(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.IsolatedLoadingNone;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(None);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Filled lazily by the Factory property on first access and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolatedLoadingNone, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolatedLoadingNone, Builder>
        {
            protected override TdIsolatedLoadingNone CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolatedLoadingNone(ref location);
            }
            protected override TdIsolatedLoadingNone CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolatedLoadingNone(text);
            }

            public override Builder CreateBuilder(TdIsolatedLoadingNone node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingNone Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateIsolatedLoadingNone(None);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateIsolatedLoadingNone
                (                    
                    none: ctx.Apply(this.None)
                );
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolatedLoadingNone>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdIsolatedLoadingNone node, SerializerContext ctx)
            {
                ctx.Write(node.None);
            }
            protected override TdIsolatedLoadingNone CreateObject(SerializerContext ctx)
            {
                return new TdIsolatedLoadingNone
                (
                    none: (SqlKeyword)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolatedLoadingNone>
        {
            public Builder(TdIsolatedLoadingNone origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.IsolatedLoadingNone;

            /// <summary>
            /// An origin leads to an unmodified copy, because this builder holds no editable
            /// members. Without one, TdEmit makes the node and a missing-member
            /// ArgumentNullException is converted by GetMissingMemberException.
            /// </summary>
            protected override TdIsolatedLoadingNone BuildImpl()
            {
                if(this.Origin != null) 
                    return Origin.Copy(CopyTrackerToken); /* unmodified copy */

                try
                {
                    return TdEmit.Instance.IsolatedLoadingNone(Comments);
                }
                catch (ArgumentNullException e)
                {
                     throw GetMissingMemberException(e);
                }
            }
        }

        /// <summary>
        /// Key returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624193170L;
    }
}
