/*
 * Defines the syntax node that holds one character set in a privileges clause, along with how it
 * is created, copied, rewritten, serialized and edited. The public-facing internal constructors
 * run MemberValidation before chaining to the protected constructors that store the field. The
 * lazily created NodeFactory makes error nodes and Builders. The Serializer writes and reads the
 * single child in the same order. The Builder keeps the child in a Member slot and rebuilds the
 * node through SqlEmit, turning a missing child into a missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Zenletia.Common.Visitor;
namespace Miberia.AnsiSql.AST
{
    public class SqlCharacterSetPrivileges : SqlCompound, ISqlObjectNamePrivileges
    {
        /// <summary>
        /// The only child of this node, exposed as slot 0 by GetSlot and written and read by the
        /// Serializer.
        /// </summary>
        public readonly SqlCharacterSet CharacterSet;
        public const string NodeName = "CharacterSetPrivileges";
        private const long uniqueKey = 639276723485507064L;

        /// <summary>
        /// Validating constructor: the argument expression runs MemberValidation before the chained
        /// constructor executes, so a null character set throws ArgumentNullException before any
        /// base construction happens; the `: null` branch is never reached because validation
        /// either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCharacterSetPrivileges(SqlCharacterSet characterSet)
            : this(MemberValidation(characterSet) ? characterSet : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlCharacterSet characterSet)
        {
            // Null check for the single member; the name of the first null member becomes the
            // exception's parameter name, here always "CharacterSet".
            var missingMemberName =
                characterSet == null ? nameof(CharacterSet) :
                null;
            if (missingMemberName != null)
                throw new ArgumentNullException(missingMemberName, $"SqlCharacterSetPrivileges must not contain null members.");
            return true;
        }

        /// <summary>
        /// Storing constructor with no checks; the int argument is not read and only gives this
        /// overload a signature distinct from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCharacterSetPrivileges(SqlCharacterSet characterSet, int __filler)
            : base(0)
        {
            CharacterSet = characterSet;
        }

        /// <summary>
        /// Same validation as above, but for a node that carries source location information; it
        /// chains to a non-error node (isError false).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCharacterSetPrivileges(SqlCharacterSet characterSet, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(characterSet) ? characterSet : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCharacterSetPrivileges(ref LocationInfo locationInfo, SqlCharacterSet characterSet)
            : base(ref locationInfo, false)
        {
            CharacterSet = characterSet;
        }

        /// <summary>
        /// These constructors build error nodes: passing true to the base marks the node as
        /// erroneous, and CharacterSet stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCharacterSetPrivileges(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlCharacterSetPrivileges(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlCharacterSetPrivileges(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlCharacterSetPrivileges(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CharacterSetPrivileges;

        /// <summary>
        /// Index 0 is the only valid slot and matches SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(CharacterSet);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Cached factory, created on first access to Factory and reused afterwards.
        /// </summary>
        static private Factory<SqlCharacterSetPrivileges, Builder> factory;
        [ExcludeFromCodeCoverage]
        static public Factory<SqlCharacterSetPrivileges, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Copies the child by calling CharacterSet.Copy with the same name and tracker, builds a
        /// new node from that copy, and then records the copy against the tracker.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCharacterSetPrivileges Copy(
            SqlName name = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy =
                SqlEmit.Instance.CreateCharacterSetPrivileges(
                    CharacterSet.Copy(name, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from whatever the replacer context returns for the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCharacterSetPrivileges(
                ctx.Apply<SqlCharacterSet>(CharacterSet));
        }

        /// <summary>
        /// Makes error nodes from a location or from raw text, and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlCharacterSetPrivileges, Builder>
        {
            protected override SqlCharacterSetPrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCharacterSetPrivileges(ref location);
            }

            protected override SqlCharacterSetPrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCharacterSetPrivileges(text);
            }

            public override Builder CreateBuilder(SqlCharacterSetPrivileges node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCharacterSetPrivileges>
        {
            // IMPORTANT: this value is auto-generated and immutable.
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the one child; CreateObject must read it back in this same order.
            /// </summary>
            protected override void WriteChildren(SqlCharacterSetPrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.CharacterSet);
            }

            protected override SqlCharacterSetPrivileges CreateObject(SerializerContext ctx)
            {
                // Casts the next value read to SqlCharacterSet and stores it through the unchecked
                // storing constructor.
                return new SqlCharacterSetPrivileges(
                    (SqlCharacterSet)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlCharacterSetPrivileges>
        {
            /// <summary>
            /// When editing an existing node, the builder starts with the origin's character set; a
            /// new builder starts with an empty slot.
            /// </summary>
            public Builder(SqlCharacterSetPrivileges origin = null) : base(origin)
            {
                if (origin != null)
                {
                    characterSet.Value = origin.CharacterSet;
                }
            }

            /// <summary>
            /// Gets the describing id of this node: SqlConstants.CharacterSetPrivileges
            /// </summary>
            public override int TypeId => SqlConstants.CharacterSetPrivileges;
            public SqlCharacterSet CharacterSet
            {
                get { return characterSet.Value; }
                set
                {
                    // Null is rejected here, so an empty slot can only come from a builder created
                    // without an origin and never assigned.
                    characterSet.SetValue(value ?? throw new System.ArgumentNullException("value", $"CharacterSet value can't be null."), this);
                }
            }

            public TBuilder GetCharacterSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCharacterSet
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the slot, created through the given factory.
                return GetBuilder(factory, ref characterSet);
            }

            public void SetCharacterSetBuilder<TNode>(
                IAstBuilder<TNode> builder)
                where TNode : SqlCharacterSet
            {
                characterSet.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCharacterSet> GetCharacterSetSlot()
            {
                // The static lambda returns a reference to this builder's field, so the proxy
                // reads and writes the slot directly without capturing state.
                return CreateMemberProxy(this, static (Builder builder) => ref builder.characterSet);
            }

            Member<SqlCharacterSet> characterSet;

            /// <summary>
            /// GetValue on an unset slot leads to ArgumentNullException, which is converted into
            /// the missing-member exception that names the absent child.
            /// </summary>
            protected override SqlCharacterSetPrivileges BuildImpl()
            {
                try
                {
                    return SqlEmit.Instance.CharacterSetPrivileges(
                        characterSet.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
