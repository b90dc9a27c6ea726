/*
 * Defines a syntax-tree node with three read-only children: a distribute keyword, an on keyword
 * and an INzDistributeOnType. The node can serve as a create-table option or property. The
 * internal constructors reject null children, while the protected filler overload stores them
 * unchecked, and that overload is the one deserialization uses. GetSlot, the serializer and
 * Replace all visit the children in the same order: Distribute, On, Type. Changes go through Copy
 * or the nested Builder, which can swap only the type child and keep the two keywords of an origin
 * node; with no origin, NzEmit builds the node from the type and comments alone.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Netezza.Sql.Ast
{
    public class NzDistributeOn
    : NzCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption
    {
        /// <summary>
        /// Slot 0. It is set on every node made through the validating constructors and left null
        /// on error nodes.
        /// </summary>
        public readonly NzKeyword Distribute;
        public readonly SqlKeyword On;
        /// <summary>
        /// Slot 2, and the only child that Copy and the Builder let a caller replace.
        /// </summary>
        public readonly INzDistributeOnType Type;

        public const string NodeName = "DistributeOn";
        private const long uniqueKey = 639276723820742790L;

        /// <summary>
        /// Runs MemberValidation before chaining, so a null child raises ArgumentNullException and
        /// no node is created. The filler argument of 0 only selects the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S927:Rename parameter 'distribute' to match the signature of the overridden method.", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Critical Code Smell", "S4581:Use a different method to create a new instance of 'NzDistributeOn', this default constructor will be marked as obsolete.", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal NzDistributeOn(NzKeyword distribute, SqlKeyword on, INzDistributeOnType type)
        : this(MemberValidation(distribute, on, type) ? distribute : throw new ArgumentNullException(nameof(distribute)), on, type, filler: 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(NzKeyword distribute, SqlKeyword on, INzDistributeOnType type)
        {
            // The checks run in the order distribute, on, type, so when several are null the
            // exception names the first of them. Returning true lets the call sit inside a
            // constructor initializer.
            if (distribute == null)
            {
                throw new ArgumentNullException(nameof(Distribute), "NzDistributeOn must not contain null members.");
            }
            else
            if (on == null)
            {
                throw new ArgumentNullException(nameof(On), "NzDistributeOn must not contain null members.");
            }
            else
            if (type == null)
            {
                throw new ArgumentNullException(nameof(Type), "NzDistributeOn must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children with no null check and passes 0 to the base. The filler value is
        /// ignored and only tells this overload apart from the internal one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOn(NzKeyword distribute, SqlKeyword on, INzDistributeOnType type, int filler)
        : base(0)
        {
            this.Distribute = distribute;
            this.On = on;
            this.Type = type;
        }

        /// <summary>
        /// Applies the same validation, then records the source location through the base with
        /// isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal NzDistributeOn(NzKeyword distribute, SqlKeyword on, INzDistributeOnType type, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(distribute, on, type) ? distribute : throw new ArgumentNullException(nameof(distribute)), on, type)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOn(ref LocationInfo locationInfo, NzKeyword distribute, SqlKeyword on, INzDistributeOnType type)
        : base(ref locationInfo, false)
        {
            this.Distribute = distribute;
            this.On = on;
            this.Type = type;
        }

        /// <summary>
        /// Leaves all three children null and passes the caller's isError flag through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOn(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Initializes the nodes texts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal NzDistributeOn(Sequence<PlainAtom> text)
        : base(text)
        {}

        /// <summary>
        /// Error-node constructor used by NodeFactory: the location is kept, isError is forced to
        /// true, and Distribute, On and Type stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal NzDistributeOn(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOn(PlainAtom node)
        : base(node)
        {}

        /// <summary>
        /// Builder.TypeId returns this same constant, so a node and its builder report one kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1199:Nested code blocks should not be used", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S104:Files should not have too many lines of code", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return NzConstants.DistributeOn; } }

        /// <summary>
        /// Maps indexes 0, 1 and 2 to Distribute, On and Type, matching SlotCount. For example,
        /// index 1 fills the slot with the on keyword and returns what Fill returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                  return slot.Fill(Distribute);
                case 1:
                  return slot.Fill(On);
                case 2:
                  return slot.Fill(Type);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Gets the factory of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<NzDistributeOn, Builder> Factory
        {
            // Created on first access and cached in the static field for later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory = null;

        /// <summary>
        /// Creates a copy instance, sharing its child nodes, but not its own properties.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public NzDistributeOn Copy(INzDistributeOnType type = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Distribute and On are reused as they are. A null type argument keeps the current
            // Type, so Copy() with no arguments rebuilds the node from the same three children.
            var copy = NzEmit.Instance.CreateDistributeOn(Distribute, On, type ?? Type);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order and builds a new node
            // from the results.
            return NzEmit.Instance.CreateDistributeOn(ctx.Apply<NzKeyword>(this.Distribute), ctx.Apply<SqlKeyword>(this.On), ctx.Apply<INzDistributeOnType>(this.Type));
        }

        /// <summary>
        /// Supplies builders and error nodes for Factory. Both error-node overloads return nodes
        /// with no children set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<NzDistributeOn, Builder>
        {
            protected override NzDistributeOn CreateErrorNode(ref LocationInfo location)
            {
                return new NzDistributeOn(ref location);
            }

            protected override NzDistributeOn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzDistributeOn(text);
            }

            /// <summary>
            /// Creates a new builder, that is initialized with the given node.
            /// </summary>
            public override Builder CreateBuilder(NzDistributeOn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The serializer of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<NzDistributeOn>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order, and CreateObject reads them back in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(NzDistributeOn node, SerializerContext ctx)
            {
                ctx.Write(node.Distribute);
                ctx.Write(node.On);
                ctx.Write(node.Type);
            }

            protected override NzDistributeOn CreateObject(SerializerContext ctx)
            {
                // Casts each value as it is read. The filler overload skips MemberValidation, so
                // whatever the data holds is stored unchecked.
                return new NzDistributeOn
                       (
                        distribute: (NzKeyword)ctx.Read()
                       ,
                        on: (SqlKeyword)ctx.Read()
                       ,
                        type: (INzDistributeOnType)ctx.Read()
                       ,
                        filler: 0
                       );
            }
        }

        /// <summary>
        /// The builder of this node.
        /// It has all components writable and can produce a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder
        : CompoundBuilder<NzDistributeOn>
        {
            /// <summary>
            /// Only the type child is held here, so the two keywords cannot be edited through this
            /// builder.
            /// </summary>
            private Member<INzDistributeOnType> type;

            public Builder(NzDistributeOn origin = null)
            : base(origin)
            {
                // A builder made from a node starts with that node's Type. Without an origin, Type
                // starts unset.
                if (origin != null)
                {
                    this.type.Value = origin.Type;
                }
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S2325:Make 'TypeId' a static method.", Justification = "Generated code")]
            public override int TypeId
            {
                get
                {
                    return NzConstants.DistributeOn;
                }
            }
    
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design","CA1309:UseOrdinalStringComparison", Justification="Generated code")]
            public INzDistributeOnType Type
            {
                get { return this.type.Value; }
                // Rejects null with ArgumentNullException before the value reaches SetValue.
                set { this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Type value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the type slot, made by the given factory and tied to
            /// the type member.
            /// </summary>
            public TBuilder GetTypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory)
            where TNode : class, INzDistributeOnType
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.type);
            }

            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, INzDistributeOnType
            {
                this.type.SetBuilder(builder, this);
            }

            public MemberProxy<INzDistributeOnType> GetTypeSlot()
            {
                return CreateMemberProxy<Builder, INzDistributeOnType>(this, _ => ref _.type);
            }

            /// <summary>
            /// With an origin, building is a Copy that keeps the origin's keywords and takes the
            /// builder's current type. Without an origin, NzEmit.DistributeOn receives only the
            /// type and the comments. An ArgumentNullException it throws is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override NzDistributeOn BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.type.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return NzEmit.Instance.DistributeOn(this.type.GetValue(), this.Comments);
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
