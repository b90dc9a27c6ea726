using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents a language element of type "KeywordForPrivilege" in the grammar.
    /// </summary>
    public class RSKeywordForPrivilege : RSCompound, IRSForPrivilege
    {
        /// <summary>
        /// Provides read-only access to the node <see cref="Miberia.RS.Sql.Ast.RSForPrivilegeKeyword"/>.
        /// This slot is mandatory.
        /// </summary>
        public readonly RSForPrivilegeKeyword Keyword;

        /// <summary>
        /// The <see cref="System.String"/> corresponding to this node name, i.e., "KeywordForPrivilege".
        /// </summary>
        public const string NodeName = "KeywordForPrivilege";

        /// <summary>
        /// Created lazily on first access to Factory and kept for the life of the process; two
        /// threads racing may each build one, and either instance serves equally since it holds no
        /// state.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized streams; changing it makes data written earlier
        /// unreadable as this type.
        /// </summary>
        private const long uniqueKey = 639276723832854406L;

        /// <summary>
        /// Represents a language element of type "KeywordForPrivilege" in the grammar.
        /// </summary>
        /// <param name="keyword">
        /// A node of type <see cref="Miberia.RS.Sql.Ast.RSForPrivilegeKeyword"/>.
        /// Must not be null.
        /// </param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="keyword"/> is null.</exception>
        [ExcludeFromCodeCoverage]
        internal RSKeywordForPrivilege(RSForPrivilegeKeyword keyword)
            : this(MemberValidation(keyword) ? keyword : null ,0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer, so a null keyword throws before any base
        /// constructor runs and no half-built node exists; the true result lets it sit inside a
        /// conditional expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSForPrivilegeKeyword keyword)
        {
            string arg = keyword == null ? "Keyword" : null;
            if (arg != null)
                throw new ArgumentNullException(arg, $"{nameof(RSKeywordForPrivilege)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; the int argument only tells it apart from the public overload. Callers
        /// must pass a non-null keyword themselves, as the serializer does with whatever it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSKeywordForPrivilege(RSForPrivilegeKeyword keyword, int __filler)
            : base(0)
        {
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        internal RSKeywordForPrivilege(RSForPrivilegeKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        /// <summary>
        /// Parameter order is swapped relative to the internal overload so the two signatures
        /// differ; it builds a non-error node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSKeywordForPrivilege(ref LocationInfo locationInfo, RSForPrivilegeKeyword keyword)
            : base(ref locationInfo, false)
        {
            Keyword = keyword;
        }

        [ExcludeFromCodeCoverage]
        protected RSKeywordForPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; Keyword stays null here, so code reading Keyword must
        /// allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSKeywordForPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location only (isError is true); Keyword stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSKeywordForPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSKeywordForPrivilege(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType
            => RSConstants.KeywordForPrivilege;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the only slot, matching SlotCount; any other index throws.
            if (index == 0)
                return slot.Fill(Keyword);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static new Factory<RSKeywordForPrivilege, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a node that is an exact copy of the current one.
        /// </summary>
        /// <param name="keyword">
        /// An optional replacement for the already existing node <see cref="Keyword"/>. Since node trees are immutable, this allows obtaining a new node representing the wished configuration. The already existing node is not modified in any way in this process. 
        /// </param>
        /// <param name="trackerTokenSource">
        /// Optional argument indicating a sequence of changes this node (and its descendants) have been through. You can use this to keep track of the copy origin.
        /// </param>
        /// <returns>
        /// A copy of the node described by the current node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public new RSKeywordForPrivilege Copy(RSForPrivilegeKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current Keyword, so Copy cannot be used to clear it; the
            // cast to object forces a reference comparison even if the type overloads ==.
            RSKeywordForPrivilege compound = RSEmit.Instance.CreateKeywordForPrivilege((object) keyword == null ? Keyword : keyword);
            // Records the copy's origin after creation; with a null token source the copy is still
            // returned.
            TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        /// <summary>
        /// Rebuilds from the replaced child, so a replacer returning null for Keyword fails in node
        /// creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => RSEmit.Instance.CreateKeywordForPrivilege(ctx.Apply(Keyword));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSKeywordForPrivilege, Builder>
        {
            protected override RSKeywordForPrivilege CreateErrorNode(ref LocationInfo location)
                => new RSKeywordForPrivilege(ref location);

            protected override RSKeywordForPrivilege CreateErrorNode(Sequence<PlainAtom> text)
                => new RSKeywordForPrivilege(text);

            public override Builder CreateBuilder(RSKeywordForPrivilege node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSKeywordForPrivilege>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSKeywordForPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override RSKeywordForPrivilege CreateObject(SerializerContext ctx)
            {
                // Must read children in the same order WriteChildren writes them; uses the
                // unvalidated constructor.
                return new RSKeywordForPrivilege((RSForPrivilegeKeyword) ctx.Read(),0);
            }
        }


        /// <summary>
        /// The purpose of this type is to support the construction of <see cref="Miberia.RS.Sql.Ast.RSKeywordForPrivilege"/> nodes by allowing all its
        /// children to be changed freely. Use this class through the scope of a C# <code>using</code> directive.
        /// </summary>
        /// <note type="caution">
        /// The user is reponsible for the disposal of this class instance once used.
        /// </note>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSKeywordForPrivilege>
        {
            private RSForPrivilegeKeyword keyword;

            public Builder(RSKeywordForPrivilege origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }

            }

            /// <inheritdoc />
            public override int TypeId => RSConstants.KeywordForPrivilege;

            /// <summary>
            /// Gets or sets the <see cref="Miberia.RS.Sql.Ast.RSForPrivilegeKeyword"/> node on this builder.
            /// This value must not be null.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">When attempting to assign a null value.</exception>
            public RSForPrivilegeKeyword Keyword
            {
                get => keyword;
                set
                {
                    // Null is refused only when building from scratch; with an origin, null is
                    // allowed and makes BuildImpl keep the origin's Keyword through Copy.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    keyword = value;
                    SetModified();
                }
            }

            protected override RSKeywordForPrivilege BuildImpl()
            {
                if (Origin != null)
                {
                    // Rebuilding from an origin goes through Copy so the copy tracker token is
                    // carried over.
                    return Origin.Copy(keyword, CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.KeywordForPrivilege(keyword);
                }
                catch (ArgumentNullException e)
                {
                    // A null keyword here means the member was never set; the exception is turned
                    // into a missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
