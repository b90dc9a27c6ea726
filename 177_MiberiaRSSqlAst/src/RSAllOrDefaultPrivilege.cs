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
    /// Represents a language element of type "AllOrDefaultPrivilege" in the grammar.
    /// </summary>
    public class RSAllOrDefaultPrivilege : RSCompound, ISqlObjectNamePrivileges
    {
        /// <summary>
        /// Provides read-only access to the node <see cref="Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword"/>.
        /// This slot is mandatory.
        /// </summary>
        public readonly RSAllOrDefaultKeyword AllOrDefault;

        /// <summary>
        /// The <see cref="System.String"/> corresponding to this node name, i.e., "AllOrDefaultPrivilege".
        /// </summary>
        public const string NodeName = "AllOrDefaultPrivilege";

        /// <summary>
        /// Created lazily on first access to Factory; concurrent first calls may build two
        /// interchangeable instances.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serialization key for this node type; it must stay stable so stored trees can still be
        /// read.
        /// </summary>
        private const long uniqueKey = 639276723832858047L;

        /// <summary>
        /// Represents a language element of type "AllOrDefaultPrivilege" in the grammar.
        /// </summary>
        /// <param name="allOrDefault">
        /// A node of type <see cref="Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword"/>.
        /// Must not be null.
        /// </param>
        /// <exception cref="System.ArgumentNullException">If <paramref name="allOrDefault"/> is null.</exception>
        [ExcludeFromCodeCoverage]
        internal RSAllOrDefaultPrivilege(RSAllOrDefaultKeyword allOrDefault)
            : this(MemberValidation(allOrDefault) ? allOrDefault : null ,0)
        {
        }

        /// <summary>
        /// Throws before the base constructor runs when AllOrDefault is null, so a normal node
        /// always holds a value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSAllOrDefaultKeyword allOrDefault)
        {
            string arg = allOrDefault == null ? "AllOrDefault" : null;
            if (arg != null)
                throw new ArgumentNullException(arg, $"{nameof(RSAllOrDefaultPrivilege)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; the int argument only separates it from the internal overload. Used by
        /// the serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAllOrDefaultPrivilege(RSAllOrDefaultKeyword allOrDefault, int __filler)
            : base(0)
        {
            AllOrDefault = allOrDefault;
        }

        [ExcludeFromCodeCoverage]
        internal RSAllOrDefaultPrivilege(RSAllOrDefaultKeyword allOrDefault, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(allOrDefault) ? allOrDefault : null)
        {
        }

        /// <summary>
        /// Swapped parameter order keeps the signature distinct from the internal overload; it
        /// builds a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAllOrDefaultPrivilege(ref LocationInfo locationInfo, RSAllOrDefaultKeyword allOrDefault)
            : base(ref locationInfo, false)
        {
            AllOrDefault = allOrDefault;
        }

        [ExcludeFromCodeCoverage]
        protected RSAllOrDefaultPrivilege(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; AllOrDefault stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAllOrDefaultPrivilege(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location; AllOrDefault stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAllOrDefaultPrivilege(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected RSAllOrDefaultPrivilege(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType
            => RSConstants.AllOrDefaultPrivilege;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(AllOrDefault);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static new Factory<RSAllOrDefaultPrivilege, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Returns a node that is an exact copy of the current one.
        /// </summary>
        /// <param name="allOrDefault">
        /// An optional replacement for the already existing node <see cref="AllOrDefault"/>. Since node trees are immutable, this allows obtaining a new node representing the wished configuration. The already existing node is not modified in any way in this process. 
        /// </param>
        /// <param name="trackerTokenSource">
        /// Optional argument indicating a sequence of changes this node (and its descendants) have been through. You can use this to keep track of the copy origin.
        /// </param>
        /// <returns>
        /// A copy of the node described by the current node.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public new RSAllOrDefaultPrivilege Copy(RSAllOrDefaultKeyword allOrDefault = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the existing child, so Copy never clears it; the object cast
            // makes the test a reference comparison.
            RSAllOrDefaultPrivilege compound = RSEmit.Instance.CreateAllOrDefaultPrivilege((object) allOrDefault == null ? AllOrDefault : allOrDefault);
            TrackCopy(compound, trackerTokenSource);
            return compound;
        }

        /// <summary>
        /// Rebuilds with the replaced child; a null result from the replacer fails in node
        /// creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => RSEmit.Instance.CreateAllOrDefaultPrivilege(ctx.Apply(AllOrDefault));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAllOrDefaultPrivilege, Builder>
        {
            protected override RSAllOrDefaultPrivilege CreateErrorNode(ref LocationInfo location)
                => new RSAllOrDefaultPrivilege(ref location);

            protected override RSAllOrDefaultPrivilege CreateErrorNode(Sequence<PlainAtom> text)
                => new RSAllOrDefaultPrivilege(text);

            public override Builder CreateBuilder(RSAllOrDefaultPrivilege node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAllOrDefaultPrivilege>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(RSAllOrDefaultPrivilege node, SerializerContext ctx)
            {
                ctx.Write(node.AllOrDefault);
            }

            protected override RSAllOrDefaultPrivilege CreateObject(SerializerContext ctx)
            {
                // Reads the single child written by WriteChildren and bypasses null validation.
                return new RSAllOrDefaultPrivilege((RSAllOrDefaultKeyword) ctx.Read(),0);
            }
        }


        /// <summary>
        /// The purpose of this type is to support the construction of <see cref="Miberia.RS.Sql.Ast.RSAllOrDefaultPrivilege"/> nodes by allowing all its
        /// children to be changed freely. Use this class through the scope of a C# <code>using</code> directive.
        /// </summary>
        /// <note type="caution">
        /// The user is reponsible for the disposal of this class instance once used.
        /// </note>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAllOrDefaultPrivilege>
        {
            private RSAllOrDefaultKeyword allOrDefault;

            public Builder(RSAllOrDefaultPrivilege origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    allOrDefault = origin.AllOrDefault;
                }

            }

            /// <inheritdoc />
            public override int TypeId => RSConstants.AllOrDefaultPrivilege;

            /// <summary>
            /// Gets or sets the <see cref="Miberia.RS.Sql.Ast.RSAllOrDefaultKeyword"/> node on this builder.
            /// This value must not be null.
            /// </summary>
            /// <exception cref="System.ArgumentNullException">When attempting to assign a null value.</exception>
            public RSAllOrDefaultKeyword AllOrDefault
            {
                get => allOrDefault;
                set
                {
                    // Null is allowed only with an origin, where it makes BuildImpl keep the
                    // origin's child.
                    if (Origin == null && value == null)
                        throw new ArgumentNullException("value", "AllOrDefault value can't be null.");
                    allOrDefault = value;
                    SetModified();
                }
            }

            protected override RSAllOrDefaultPrivilege BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the tracker token; a null field falls back to the origin's
                    // AllOrDefault.
                    return Origin.Copy(allOrDefault, CopyTrackerToken);
                }

                try
                {
                    return RSEmit.Instance.AllOrDefaultPrivilege(allOrDefault);
                }
                catch (ArgumentNullException e)
                {
                    // A null child here means it was never set; it is reported as a missing member
                    // instead of a raw null-argument error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
