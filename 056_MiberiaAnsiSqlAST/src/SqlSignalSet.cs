/*
 * Models a SET keyword followed by a comma-separated sequence of condition information items as an
 * immutable AST node. The public constructors reject null members before storing them, while other
 * constructors build error nodes from a location or from raw text. GetSlot and SlotCount expose
 * the keyword and the sequence as two slots, and the Serializer writes and reads them in that
 * order. The Builder takes items either as a finished sequence or through a lazily made sequence
 * builder, then copies an origin node or asks SqlEmit for a new one.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    public class SqlSignalSet : SqlCompound
    {
        
        public readonly SqlKeyword Set;
        
        /// <summary>
        /// Items and their separating commas live in one sequence. GetSlot fills slot 1 from it,
        /// and serialization uses the sequence's own Serialize and Read.
        /// </summary>
        public readonly Sequence<SqlSignalConditionInformationItem, SqlComma> Items;
        
        public const string NodeName = "SignalSet";
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as Serializer.Key, so serialized data of this node type is tied to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723485659563L;
        
        /// <summary>
        /// MemberValidation runs before the base constructor and either throws or returns true, so
        /// set always passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSignalSet(SqlKeyword set, Sequence<SqlSignalConditionInformationItem, SqlComma> items) : 
                this(MemberValidation(set, items) ? set : null, items, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, Sequence<SqlSignalConditionInformationItem, SqlComma> items)
        {
            // Set is checked before Items, so when both are null the exception names "Set".
            string name = set == null ? "Set" : items == null ? "Items" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlSignalSet must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated store; the int parameter only distinguishes this overload, and the
        /// serializer relies on it to skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSignalSet(SqlKeyword set, Sequence<SqlSignalConditionInformationItem, SqlComma> items, int __filler) : 
                base(0)
        {
            this.Set = set;
            this.Items = items;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSignalSet(SqlKeyword set, Sequence<SqlSignalConditionInformationItem, SqlComma> items, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(set, items) ? set : null, items)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSignalSet(ref LocationInfo locationInfo, SqlKeyword set, Sequence<SqlSignalConditionInformationItem, SqlComma> items) : 
                base(ref locationInfo, false)
        {
            this.Set = set;
            this.Items = items;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSignalSet(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSignalSet(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node for a location with the error flag forced to true; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSignalSet(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSignalSet(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SignalSet;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the SET keyword, and slot 1 is delegated to the Items sequence's own Fill;
            // any other index throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return this.Items.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Lazily creates the shared typed factory on first read and returns the same instance
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlSignalSet, Builder> Factory
        {
            get
            {
                if (factory == null)
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }

        /// <summary>
        /// Only Items can be replaced and the SET keyword is always reused. A null items argument
        /// keeps the current sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSignalSet Copy(Sequence<SqlSignalConditionInformationItem, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateSignalSet(
                this.Set, items == null ?  this.Items : items);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with the keyword and the sequence each passed through the replacer
            // context.
            return SqlEmit.Instance.CreateSignalSet(ctx.Apply(this.Set), ctx.Apply(this.Items));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSignalSet, Builder>
        {
            
            protected override SqlSignalSet CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSignalSet(ref location);
            }
            
            protected override SqlSignalSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSignalSet(text);
            }
            
            public override Builder CreateBuilder(SqlSignalSet node)
            {
                return new Builder((SqlSignalSet) node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSignalSet>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Set is written as a single node and Items through the sequence's own Serialize.
            /// CreateObject reads them back in the same order via ctx.Read and Sequence.Read.
            /// </summary>
            protected override void WriteChildren(SqlSignalSet node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
                node.Items.Serialize(ctx);
            }
            
            protected override SqlSignalSet CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members skip the null check.
                return new SqlSignalSet((SqlKeyword) (object) ctx.Read(), Sequence<SqlSignalConditionInformationItem, SqlComma>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Represents a node builder for SqlSignalSet class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSignalSet>
        {
            
            /// <summary>
            /// Holds a finished sequence; once itemsBuilder exists, BuildImpl uses its result
            /// instead.
            /// </summary>
            private Sequence<SqlSignalConditionInformationItem, SqlComma> items;
            
            private SequenceBuilder<SqlSignalConditionInformationItem, SqlComma> itemsBuilder;
            
            public Builder(SqlSignalSet origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    this.items = origin.Items;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.SignalSet;
                }
            }

            /// <summary>
            /// Gets the builder for Items child.
            /// </summary>
            public SequenceBuilder<SqlSignalConditionInformationItem, SqlComma> ItemsBuilder
            {
                get
                {
                    // Made on first access from the current items value, so later edits through it
                    // take precedence over the items field.
                    return itemsBuilder ?? (itemsBuilder = CreateSequenceBuilder(items));
                }
            }

            /// <summary>
            /// Gets or sets the Items value for the builder.
            /// </summary>
            public Sequence<SqlSignalConditionInformationItem, SqlComma> Items
            {
                get
                {
                    return items;
                }
                set
                {
                    this.items = value;
                    SetModified();
                    // Dropping the builder makes the newly assigned sequence the one BuildImpl
                    // uses. Without this, an ItemsBuilder made earlier would override it.
                    this.itemsBuilder = null;
                }
            }

            /// <summary>
            /// Builds the node.
            /// </summary>
            protected override SqlSignalSet BuildImpl()
            {
                // Example: after Items = s, with ItemsBuilder never read, Build passes s. After
                // reading ItemsBuilder and adding an item, its built sequence is passed instead.
                // With an origin, a null result keeps the origin's items through Copy.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.itemsBuilder?.Build() ?? this.items, this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.SignalSet(this.itemsBuilder?.Build() ?? this.items, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null items value reported by the emit call becomes the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
