/*
 * Defines an immutable syntax-tree node that holds one column name, together with its factory,
 * serializer and builder. The validating constructors reject a null name before chaining to an
 * unchecked constructor. The error constructors leave ColumnName null and carry only a location or
 * raw text. Tree walkers reach the name as slot 0. Copy and Replace rebuild the node through
 * BQEmit, and the serializer writes and reads that single child. The builder either copies an
 * origin node or emits a new one from its pending name.
 */
namespace Miberia.BQ.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents a generated BQPartitionColumn
    /// </summary>
    public class BQPartitionColumn : BQPartitionBody, IBQPartitionExpr
    {
        /// <summary>
        /// Sole child, exposed as slot 0; it is non-null on nodes from the validating constructors
        /// and null on nodes from the error constructors.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName ColumnName;

        public const string NodeName = "PartitionColumn";

        /// <summary>
        /// A constructor initializer cannot hold statements, so MemberValidation runs inside the
        /// ternary. It either throws or passes columnName unchanged to the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPartitionColumn(Miberia.AnsiSql.AST.SqlName columnName)
        : this(MemberValidation(columnName) ? columnName : null, 0)
        {
        }

        /// <summary>
        /// Returns true whenever it returns at all; a null name throws ArgumentNullException with
        /// the parameter name ColumnName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlName columnName)
        {
            if (columnName is null) throw new ArgumentNullException("ColumnName", "BQPartitionColumn must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor, reached after validation and from deserialization. The int
        /// parameter only keeps this overload's signature apart from the validating one, which
        /// would otherwise be identical.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionColumn(Miberia.AnsiSql.AST.SqlName columnName , int __filler)
        : base(0)
        {
            ColumnName = columnName;
        }

        /// <summary>
        /// Validating constructor that also records a location. Its target lists the arguments in
        /// reverse order so that the two overloads differ in signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPartitionColumn(Miberia.AnsiSql.AST.SqlName columnName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(columnName) ? columnName : null)
        {
        }

        /// <summary>
        /// Builds a valid node with a location, passing false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionColumn(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlName columnName)
        : base(ref locationInfo, false)
        {
            ColumnName = columnName;
        }

        /// <summary>
        /// Error-capable constructor; ColumnName stays null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionColumn(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node kept as raw text atoms; NodeFactory.CreateErrorNode(text) uses it, and
        /// ColumnName stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPartitionColumn(Zenletia.Common.AST.Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Error node from a location only; it passes true as the error flag, and NodeFactory uses
        /// it for location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPartitionColumn(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQPartitionColumn(Zenletia.Common.AST.PlainAtom node)
        : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a node and its builder report the same
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.PartitionColumn;
            }
        }

        /// <summary>
        /// Only index 0 is valid and fills the slot with ColumnName. Index 1 or any other value
        /// throws, which agrees with SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(ColumnName);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Holds the factory after the first read of Factory; later reads return the same instance
        /// through the null-coalescing assignment.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Obtains a factory for creating BQPartitionColumn nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQPartitionColumn, BQPartitionColumn.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null columnName means "keep the current one": Copy() reproduces this node and Copy(x)
        /// swaps in x, so the name cannot be cleared this way. The copy and the optional token
        /// source then go to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQPartitionColumn Copy(Miberia.AnsiSql.AST.SqlName columnName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreatePartitionColumn(columnName ?? ColumnName);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Returns a new node built from the child after ctx.Apply, leaving this readonly node
        /// untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreatePartitionColumn(ctx.Apply(ColumnName));
        }

        /// <summary>
        /// Error nodes from a location use the isError=true constructor, and error nodes from text
        /// keep the raw atoms. Builders wrap the given node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQPartitionColumn, BQPartitionColumn.Builder>
        {
            protected override BQPartitionColumn CreateErrorNode(ref LocationInfo location)
            {
                return new BQPartitionColumn(ref location);
            }

            protected override BQPartitionColumn CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new BQPartitionColumn(text);
            }

            public override BQPartitionColumn.Builder CreateBuilder(BQPartitionColumn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through composition as a serializer delegate, and Key pairs it with this node
        /// type. CreateObject must read children in the order WriteChildren writes them, here the
        /// single ColumnName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQPartitionColumn>
        {
            public override long Key
            {
                get
                {
                    return BQPartitionColumn.uniqueKey;
                }
            }

            protected override void WriteChildren(BQPartitionColumn node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnName);
            }

            protected override BQPartitionColumn CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so the name read back is stored without
                // MemberValidation.
                return new BQPartitionColumn((Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key; it differs from the keys of the date and time nodes.
        /// </summary>
        private const long uniqueKey = 639276723730071015L;

        /// <summary>
        /// Represents a builder for instances of class <see cref="BQPartitionColumn"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPartitionColumn>
        {
            /// <summary>
            /// Pending value or nested builder for the name, seeded from the origin node when one
            /// is given.
            /// </summary>
            private Member<Miberia.AnsiSql.AST.SqlName> columnName;

            public Builder(BQPartitionColumn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    columnName.Value = origin.ColumnName;
                }
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.PartitionColumn;
                }
            }

            public Miberia.AnsiSql.AST.SqlName ColumnName
            {
                get
                {
                    return columnName.Value;
                }
                set
                {
                    // Null is rejected at assignment, so a missing name can only come from never
                    // setting it.
                    columnName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumnName value can't be null."), this);
                }
            }

            /// <summary>
            /// GetBuilder receives the member by reference, so the nested builder it creates
            /// through factory can be stored in this builder's field.
            /// </summary>
            public TBuilder GetColumnNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref columnName);
            }

            /// <summary>
            /// Stores a builder in place of a value; the cast fits it to the member's SqlName type.
            /// </summary>
            public void SetColumnNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                columnName.SetBuilder((IAstBuilder<Miberia.AnsiSql.AST.SqlName>)builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy reach this builder's own field rather than a
            /// copy of it.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetColumnNameSlot()
            {
                return CreateMemberProxy(this, x => ref x.columnName);
            }

            /// <summary>
            /// With an origin, returns a tracked copy; a null GetValue keeps the origin's name
            /// through Copy's null rule. Without an origin, it emits a new node, and any
            /// ArgumentNullException from that call is rethrown as the exception
            /// GetMissingMemberException builds.
            /// </summary>
            protected override BQPartitionColumn BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columnName: columnName.GetValue(), trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.PartitionColumn(columnName: columnName.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
