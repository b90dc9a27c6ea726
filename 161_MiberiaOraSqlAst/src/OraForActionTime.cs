/*
 * Immutable syntax-tree node, derived from SqlActionTime, whose only child is the For keyword in
 * slot 0. The internal constructors reject a null keyword before base construction. The serializer
 * and the error-node factory use constructors without that check. Copy and Replace always return
 * new nodes from OraEmit.Instance. The Builder holds no child state: it copies its origin or asks
 * OraEmit for a node from its Comments. The Serializer writes and reads the single keyword, and
 * the Services property ties the node to OraLanguageServices.Instance.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{

    [ExcludeFromCodeCoverage]
    public class OraForActionTime
        : SqlActionTime, IOraAst
    {
        /// <summary>
        /// The node's only child, and readonly, so changes always produce a new node.
        /// </summary>
        public readonly SqlKeyword For;

        public const string NodeName = "ForActionTime";
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation runs in the initializer, so a null keyword throws before the base
        /// constructor. The trailing default selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraForActionTime(
            SqlKeyword @for)
            : this(MemberValidation(@for) ? @for : default, default)
        {
        }

        /// <summary>
        /// For a null keyword it throws an ArgumentNullException named "For"; otherwise it returns
        /// true so it fits in the conditional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword @for)
        {
            string name =
                @for is null ? "For" : null;
            if (name != null)
                throw new System.ArgumentNullException(
                    name,
                    "OraForActionTime must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload. It builds with base(0) and no
        /// location, and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraForActionTime(
            SqlKeyword @for, int __filler)
            : base(0)
        {
            Nil initToken = InitToken;
            For = @for;
        }

        /// <summary>
        /// Validated constructor that keeps a source location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraForActionTime(
            SqlKeyword @for,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for) ? @for : default(SqlKeyword))
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraForActionTime(
            ref LocationInfo locationInfo,
            SqlKeyword @for)
            : base(ref locationInfo, false)
        {
            Nil initToken = InitToken;
            For = @for;
        }

        [ExcludeFromCodeCoverage]
        protected OraForActionTime(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraForActionTime(Sequence<PlainAtom> text)
            : base(text)
        {
            Nil initToken = InitToken;
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: the error flag is true and For stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraForActionTime(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraForActionTime(PlainAtom node)
            : base(node)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ForActionTime;
            }
        }

        /// <summary>
        /// Index 0 returns For and any other index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(For);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        private static NodeFactory factory;
        /// <summary>
        /// Created on the first read and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraForActionTime, OraForActionTime.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Takes no child override, so the copy always reuses For. TrackCopy records the copy with
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraForActionTime Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateForActionTime(For);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Applies the replacer to For and wraps the result in a new node, leaving this node
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateForActionTime(
                ctx.Apply(For));
        }

        /// <summary>
        /// Any caller that asks this node for its language services gets
        /// OraLanguageServices.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<OraForActionTime, Builder>
        {
            protected override OraForActionTime CreateErrorNode(ref LocationInfo location)
            {
                return new OraForActionTime(ref location);
            }

            protected override OraForActionTime CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraForActionTime(text);
            }

            public override Builder CreateBuilder(OraForActionTime node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate for
        /// discovery by a composition container.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<OraForActionTime>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                OraForActionTime node,
                SerializerContext ctx)
            {
                ctx.Write(node.For);
            }

            /// <summary>
            /// Rebuilds the node from one Read through the unchecked filler constructor, matching
            /// the single Write in WriteChildren.
            /// </summary>
            protected override OraForActionTime CreateObject(
                SerializerContext ctx)
            {
                return new OraForActionTime(
                    (SqlKeyword)ctx.Read(), default);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraForActionTime>
        {
            /// <summary>
            /// Keeps no child state; the origin, if any, supplies For at build time.
            /// </summary>
            public Builder(OraForActionTime origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return OraConstants.ForActionTime; } }

            /// <summary>
            /// With an origin, the build returns a copy of it. Otherwise OraEmit.Instance builds
            /// from Comments, and an ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override OraForActionTime BuildImpl()
            {
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.ForActionTime(Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }

        /// <summary>
        /// The value reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723778960959L;
    }
}
