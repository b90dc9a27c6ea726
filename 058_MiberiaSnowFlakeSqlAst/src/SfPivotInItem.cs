/*
 * Holds one entry of a pivot IN list as an immutable syntax-tree node whose only child is a
 * literal column name. The internal constructors reject a null literal, while the filler and error
 * constructors store it without checks. GetSlot, the serializer, Replace and Copy all work on that
 * single child. The nested Builder either copies an origin node with a new literal or creates a
 * fresh node from the literal alone.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.AST.BaseBuilder;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfPivotInItem : SfCompound, ISqlPivotInItem
    {
        
        
        public readonly SqlLiteral ColumnNameLiteral;
        
        public const string NodeName = "PivotInItem";
        
        private static NodeFactory factory;
        
        private const long uniqueKey = 639276724022936008L;
        /// <summary>
        /// This node stores no AS keyword, so the interface query always answers false.
        /// </summary>
        public bool ContainsAs()
        {
            return false;
        }
        /// <summary>
        /// Validation runs in the chaining argument, so a null literal throws ArgumentNullException
        /// naming ColumnNameLiteral before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfPivotInItem(SqlLiteral columnNameLiteral) : 
                this(MemberValidation(columnNameLiteral) ? columnNameLiteral : null, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral columnNameLiteral)
        {
                    string nullName =
                        columnNameLiteral is null
                        ? nameof(ColumnNameLiteral)
                        : null;
                    if (nullName != null)
                    {
                        throw new ArgumentNullException(nullName, "SfPivotInItem must not contain null members.");
                    }
                    return true;
        }
        /// <summary>
        /// Stores the literal without a check. __filler only tells this overload apart from the
        /// validating one, and the serializer's CreateObject calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfPivotInItem(SqlLiteral columnNameLiteral, int __filler) : 
                base(0)
        {
            this.ColumnNameLiteral = columnNameLiteral;
        }
        /// <summary>
        /// Validates as above, builds the node at the given location and passes false as the base
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfPivotInItem(SqlLiteral columnNameLiteral, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(columnNameLiteral) ? columnNameLiteral : null)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfPivotInItem(ref LocationInfo locationInfo, SqlLiteral columnNameLiteral) : 
                base(ref locationInfo, false)
        {
            this.ColumnNameLiteral = columnNameLiteral;
        }
        [ExcludeFromCodeCoverage]
        protected SfPivotInItem(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SfPivotInItem(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        /// <summary>
        /// NodeFactory builds error nodes with this constructor and the text constructor;
        /// ColumnNameLiteral stays null on them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfPivotInItem(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfPivotInItem(PlainAtom node) : 
                base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.PivotInItem;
            }
        }
        /// <summary>
        /// Only position 0 exists, matching a SlotCount of 1, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.ColumnNameLiteral);
                default:
                    throw new ArgumentException("Index out of bounds");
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
        ///Gets the Factory for <see cref="SfPivotInItem"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfPivotInItem, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null argument keeps the current literal, so calling Copy() with no arguments gives a
        /// new node with the same literal. The result and the optional token source are then passed
        /// to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfPivotInItem Copy(SqlLiteral columnNameLiteral = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreatePivotInItem(
                columnNameLiteral is null 
                ? this.ColumnNameLiteral 
                : columnNameLiteral);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Passes the literal through the replacer context and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreatePivotInItem(
                ctx.Apply(this.ColumnNameLiteral));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfPivotInItem, Builder>
        {
            protected override SfPivotInItem CreateErrorNode(ref LocationInfo location)
            {
                return new SfPivotInItem(ref location);
            }
            protected override SfPivotInItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfPivotInItem(text);
            }
            /// <summary>
            ///Creates a new node builder for building a new clone of the specified node.
            /// </summary>
            public override Builder CreateBuilder(SfPivotInItem node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfPivotInItem>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The cast in CreateObject must match the type written here.
            /// </summary>
            protected override void WriteChildren(SfPivotInItem node, SerializerContext ctx)
            {
                ctx.Write(node.ColumnNameLiteral);
            }
            
            /// <summary>
            /// Bypasses validation through the filler constructor, so a null literal read back is
            /// stored as it is.
            /// </summary>
            protected override SfPivotInItem CreateObject(SerializerContext ctx)
            {
                return new SfPivotInItem(
                    (SqlLiteral)ctx.Read(), 
                    0);
            }
        }
        /// <summary>
        ///Provides a builder for building <see cref="SfPivotInItem"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfPivotInItem>
        {
            
            /// <summary>
            /// A plain field rather than a Member wrapper, so this builder offers no nested builder
            /// or member proxy for the literal.
            /// </summary>
            private SqlLiteral columnNameLiteral;
            
            /// <summary>
            /// Initializes a new instance of the <see cref="SfPivotInItem.Builder"/> class.
            /// </summary>
            /// <param name="origin">The origin that's used to initialize default values.</param>
            public Builder(SfPivotInItem origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    this.columnNameLiteral = origin.ColumnNameLiteral;
                }
            }
            public override int TypeId
            {
                get
                {
                    return SfConstants.PivotInItem;
                }
            }
            /// <summary>
            /// Gets or sets the node for <see cref="SfPivotInItem.ColumnNameLiteral"/>.
            /// </summary>
            public SqlLiteral ColumnNameLiteral
            {
                get
                {
                    return this.columnNameLiteral;
                }
                set
                {
                    // Null is accepted only when the builder has an origin, because BuildImpl then
                    // calls Copy with null, which keeps the origin's literal. For example, a
                    // builder made from an existing node and then given null still builds a node
                    // with the original literal. Without an origin, the same assignment throws.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "ColumnNameLiteral value can\'t be null.");
                    }this.columnNameLiteral = value;
                    // Runs after every accepted assignment, including a null one on a builder with
                    // an origin.
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, the builder copies it using the current literal. Otherwise the
            /// literal alone goes to SfEmit, and this field is still null if it was never set.
            /// </summary>
            protected override SfPivotInItem BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.columnNameLiteral, CopyTrackerToken);
                }
                // If the SfEmit call throws ArgumentNullException, the exception from
                // GetMissingMemberException is thrown in its place.
                try
                {
                    return SfEmit.Instance.PivotInItem(
                        this.columnNameLiteral);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
