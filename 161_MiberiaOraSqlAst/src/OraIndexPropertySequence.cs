/*
 * Represents an index property node that holds one ordered sequence of SQL clauses, with
 * validation, slot access, copying, replacement, serialization and a builder. The internal
 * constructors reject a null sequence through MemberValidation before assigning it, while the
 * error constructors leave Items unset. Copy and Replace create nodes through
 * OraEmit.Instance.CreateIndexPropertySequence. The builder keeps both a plain sequence and a
 * lazily created SequenceBuilder, and uses the SequenceBuilder's output whenever one exists.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
    public class OraIndexPropertySequence : OraIndexProperties
    {
        public const string NodeName = "IndexPropertySequence";

        private const long uniqueKey = 639276723778356388L;

        public readonly Sequence<SqlClause> Items;

        [ExcludeFromCodeCoverage]
        internal OraIndexPropertySequence(Sequence<SqlClause> items)
            : this(MemberValidation(items) ? items : null, default) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SqlClause> items)
        {
            string argName = items == null ? "Items" : null;

            if (argName != null)
                throw new ArgumentNullException(argName, "OraIndexPropertySequence must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexPropertySequence(Sequence<SqlClause> items, int __filler)
            : base(0)
        {
            this.Items = items;
        }

        [ExcludeFromCodeCoverage]
        internal OraIndexPropertySequence(Sequence<SqlClause> items, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(items) ? items : null)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexPropertySequence(ref LocationInfo locationInfo, Sequence<SqlClause> items)
            : base(ref locationInfo, false)
        {
            this.Items = items;
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexPropertySequence(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexPropertySequence(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraIndexPropertySequence(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraIndexPropertySequence(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.IndexPropertySequence;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Items
                case 0: return this.Items.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Creates the node factory.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexPropertySequence, OraIndexPropertySequence.Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public OraIndexPropertySequence Copy(
            Sequence<SqlClause> items = default,
            ICopyTrackerTokenSource trackerTokenSource = default
            )
        {
            // Only null falls back to this node's Items. Copy() keeps the sequence, while Copy(s)
            // uses s, even when s is empty.
            var newCopy = OraEmit.Instance.CreateIndexPropertySequence(items ?? Items);
            TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIndexPropertySequence(
                ctx.Apply(Items)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraIndexPropertySequence, OraIndexPropertySequence.Builder>
        {
            protected override OraIndexPropertySequence CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexPropertySequence(ref location);
            }
            protected override OraIndexPropertySequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexPropertySequence(text);
            }

            public override OraIndexPropertySequence.Builder CreateBuilder(OraIndexPropertySequence node)
            {
                return new OraIndexPropertySequence.Builder(node);
            }
        }

        /// <summary>
        /// Serializes and deserializes the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraIndexPropertySequence>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            /// <summary>
            /// Serializes the node's children.
            /// </summary>
            protected override void WriteChildren(
                OraIndexPropertySequence node, SerializerContext ctx)
            {
                // Items
                node.Items.Serialize(ctx);
            }

            /// <summary>
            /// Creates a new node for deserialization.
            /// </summary>
            protected override OraIndexPropertySequence CreateObject(
                SerializerContext ctx)
            {
                return new OraIndexPropertySequence(
                    // Items
                    Sequence<SqlClause>.Read(ctx),
                    default);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexPropertySequence>
        {
            public Builder(OraIndexPropertySequence origin = default)
                : base(origin)
            {
                if (origin != null)
                {
                    this.items = origin.Items;
                }
            }
        
            public override int TypeId => OraConstants.IndexPropertySequence;

            Sequence<SqlClause> items;
            SequenceBuilder<SqlClause> itemsBuilder;
            
            public SequenceBuilder<SqlClause> ItemsBuilder
            {
                // Created on first access from the current items, so edits made through it start
                // from the origin's sequence or the last one assigned.
                get => itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder<SqlClause>(items));
            }

            public Sequence<SqlClause> Items
            {
                get => items; 
                set
                {
                    // Assigning Items drops any existing ItemsBuilder, so earlier edits made
                    // through it are discarded. For example, adding a clause through ItemsBuilder
                    // and then setting Items = s builds from s alone. Unlike the keyword builder,
                    // this setter accepts null even without an origin.
                    items = value; SetModified();
                    itemsBuilder = default;
                }
            }

            protected override OraIndexPropertySequence BuildImpl()
            {
                // The built sequence from ItemsBuilder wins when it exists; otherwise the items
                // field is used. For a builder with an origin, a null items makes Copy keep the
                // origin's sequence.
                if (Origin != null)
                    return Origin.Copy(itemsBuilder?.Build() ?? items, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.IndexPropertySequence(
                        // Items
                        itemsBuilder?.Build() ?? items
                        );
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while building is rethrown through
                    // GetMissingMemberException. This happens, for example, with no origin when
                    // neither Items nor ItemsBuilder was used.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

} // end namespace
