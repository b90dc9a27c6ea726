/*
 * Represents the IsolatedLoadingAll alternative of IsolatedLoadingPurposeValue, a node holding one
 * SqlKeyword child. It has the same construction, slot, copy, replace, factory and serializer
 * plumbing as the other nodes in this namespace. Unlike nodes with editable children, it gives no
 * way to change the keyword. Copy reuses All. Builder keeps no members, and without an origin it
 * asks TdEmit for a node, passing only its Comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// <syntax rule="IsolatedLoadingPurposeValue">
    /// - IsolatedLoadingAll
    /// | 
    /// - IsolatedLoadingFor
    /// </syntax>
    /// </summary>
    public class TdIsolatedLoadingAll : TdIsolatedLoadingPurposeValue
    {
        /// <summary>
        /// Non-null on nodes from the validating constructors; the error-node constructors leave it
        /// unassigned.
        /// </summary>
        public readonly SqlKeyword All;

        public new const string NodeName = "IsolatedLoadingAll";

        /// <summary>
        /// Validation happens inside the initializer, where it either throws ArgumentNullException
        /// naming All or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingAll(SqlKeyword all)
            : this(MemberValidation(all) ? all : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword all)
        {
            var memberWithNull = all == null ? nameof(All) : null;
            if (memberWithNull != null)
            {
                throw new ArgumentNullException(memberWithNull, $"{nameof(TdIsolatedLoadingAll)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only separates this non-validating overload from the internal one;
        /// the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingAll(SqlKeyword all, int __filler)
            : base(0)
        {
            All = all;
        }



        /// <summary>
        /// Located variant; the protected target reverses the argument order so the two signatures
        /// differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdIsolatedLoadingAll(SqlKeyword all, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(all) ? all : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingAll(ref LocationInfo locationInfo, SqlKeyword all)
            : base(ref locationInfo, false)
        {
            All = all;
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingAll(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            /* empty child constructor */
        }

        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingAll(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; always marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdIsolatedLoadingAll(ref LocationInfo locationInfo)
            : this(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdIsolatedLoadingAll(PlainAtom node)
            : base(node)
        {
        }




        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.IsolatedLoadingAll;

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is All; every other index throws, matching SlotCount of 1.
                case 0: return slot.Fill(All);
                default: break;
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdIsolatedLoadingAll, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TdIsolatedLoadingAll Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // No parameter replaces All, so each copy is built from the existing keyword and
            // differs only in being a new node passed to TrackCopy.
            var clone = TdEmit.Instance.CreateIsolatedLoadingAll(All);

            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword is the only child that ctx.Apply can swap, and the result is always a
            // new node.
            return TdEmit.Instance.CreateIsolatedLoadingAll(ctx.Apply<SqlKeyword>(All));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdIsolatedLoadingAll, Builder>
        {
            protected override TdIsolatedLoadingAll CreateErrorNode(ref LocationInfo location)
            {
                return new TdIsolatedLoadingAll(ref location);
            }

            protected override TdIsolatedLoadingAll CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdIsolatedLoadingAll(text);
            }

            public override Builder CreateBuilder(TdIsolatedLoadingAll node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdIsolatedLoadingAll>
        {
            /// <summary>
            /// Fixed per-type key reported through Key by the exported serializer delegate.
            /// </summary>
            private const long uniqueKey = 639276723624191462L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdIsolatedLoadingAll node, SerializerContext ctx)
            {
                ctx.Write(node.All);
            }

            protected override TdIsolatedLoadingAll CreateObject(SerializerContext ctx)
            {
                // Reads the one child written by WriteChildren; the non-validating constructor
                // keeps a null value unchanged.
                return new TdIsolatedLoadingAll((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdIsolatedLoadingAll>
        {
            /// <summary>
            /// No member fields: the origin is kept by the base class and used only by BuildImpl.
            /// </summary>
            public Builder(TdIsolatedLoadingAll origin = null)
                : base(origin)
            {
            }

            public override int TypeId => TdConstants.IsolatedLoadingAll;

            protected override TdIsolatedLoadingAll BuildImpl()
            {
                if (Origin != null)
                {
                    // An origin is always copied unchanged, since the builder has nothing to
                    // override.
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    // The keyword is not supplied here; TdEmit receives only the builder's
                    // Comments.
                    return TdEmit.Instance.IsolatedLoadingAll(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
