/*
 * Defines the AST node for the Teradata CS keyword, a case-specific keyword node that wraps a
 * single TdKeyword child. Internal constructors reject a null child through MemberValidation
 * before chaining to the field-setting constructor, while error constructors build placeholder
 * nodes from a location or raw text. The child is exposed as slot 0 for generic tree walks, copied
 * through TdEmit, and serialized as one child under a fixed key. The nested Builder rebuilds the
 * node, and its NodeFactory is created lazily on first access.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Factory = Zenletia.Common.AST.Factory<Miberia.T12Data.Sql.Ast.TdCSKeyword, Miberia.T12Data.Sql.Ast.TdCSKeyword.Builder>;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node that represents CS Keyword in Teradata.
    /// </summary>
    public class TdCSKeyword : TdCaseSpecificKeywordAbstract
    {
        #region Members

        public readonly TdKeyword Cs;
        public const string NodeName = "CSKeyword";
        /// <summary>
        /// Returned by Serializer.Key so the serialization framework can match written data to this
        /// node type.
        /// </summary>
        private const long uniqueKey = 639276723623840625L;

        #endregion

        #region Init and constructors

        /// <summary>
        /// Validates before chaining. MemberValidation either throws or returns true, so the
        /// ternary always passes cs on and its null branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCSKeyword(TdKeyword cs) : this(cs: MemberValidation(cs) ? cs : null, __filler: default)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword cs)
        {
            // Only a null child yields a parameter name, "Cs", which goes into the exception; any
            // non-null value falls through to return true.
            string name = cs == null ? "Cs" : null;
            if (name != null)
                throw new System.ArgumentNullException(name, $"{nameof(TdCSKeyword)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores cs without any check. The int parameter only makes this signature differ from the
        /// validating internal constructor, so that constructor can chain here.
        /// Serializer.CreateObject also calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCSKeyword(TdKeyword cs, int __filler): base(0)
        {
            this.Cs = cs;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, but chains to the
        /// location-carrying constructor, which passes false so the node is not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdCSKeyword(TdKeyword cs, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(cs) ? cs : null)
        {
        }

        #endregion

        #region Error constructors

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCSKeyword(ref LocationInfo locationInfo, TdKeyword cs)
            : base(ref locationInfo, false)
        {
            this.Cs = cs;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCSKeyword(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCSKeyword(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The location-only form always flags the node as an error and leaves Cs unset;
        /// NodeFactory uses it for error nodes built from a location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdCSKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdCSKeyword(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        /// <summary>
        /// Must agree with Builder.TypeId, which returns the same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.CSKeyword; }
        }

        /// <summary>
        /// Exposes Cs as the only child, matching SlotCount of 1. Index 0 fills the slot, and any
        /// other index, including a negative one, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Cs);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        #region Factory

        #region Node Factory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory
        {
            protected override TdCSKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdCSKeyword(ref location);
            }

            protected override TdCSKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCSKeyword(text);
            }

            public override TdCSKeyword.Builder CreateBuilder(TdCSKeyword node)
            {
                return new TdCSKeyword.Builder(node);
            }
        }

        private static NodeFactory factory;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory Factory
        {
            // The factory is created on first access and the same instance is returned on every
            // later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #endregion

        #region Copy

        #region Deep copy

        /// <summary>
        /// Hides the base Copy so the result has the concrete type. It builds a new node around the
        /// same Cs reference through TdEmit, then records the link from this node to the copy with
        /// TrackCopy, using the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new TdCSKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateCSKeyword(Cs);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Shallow copy
        /// <summary>
        /// Lets the replacer context substitute the child, then rebuilds the node around whatever
        /// Apply returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCSKeyword(
                cs: ctx.Apply<TdKeyword>(Cs));
        }
        #endregion

        #endregion

        #region Serializer

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCSKeyword>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the single child; CreateObject reads it back from the same position.
            /// </summary>
            protected override void WriteChildren(TdCSKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Cs);
            }

            protected override TdCSKeyword CreateObject(SerializerContext ctx)
            {
                // Uses the field-setting constructor, so MemberValidation is skipped when reading.
                return new TdCSKeyword(
                    cs: (TdKeyword)ctx.Read(),
                    __filler: 0);
            }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCSKeyword>
        {
            public Builder(TdCSKeyword origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.CSKeyword; }
            }

            protected override TdCSKeyword BuildImpl()
            {
                // With an origin, the build is a tracked copy of that origin. Otherwise a fresh
                // node is emitted carrying only the collected comments, and an
                // ArgumentNullException from emitting is rethrown as the builder's missing-member
                // exception.
                if (Origin != null)
                {
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CSKeyword(
                        comments: Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw base.GetMissingMemberException(e);
                }
            }
        }

    }
}
