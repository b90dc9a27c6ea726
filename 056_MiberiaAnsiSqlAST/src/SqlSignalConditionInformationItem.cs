/*
 * Models one condition information item as an immutable AST node with three children: a
 * diagnostics keyword, an operator and an expression. The public constructors reject null members
 * before anything is stored. Other constructors build error nodes from a location or from raw
 * text. GetSlot and SlotCount expose the three children by index, and the Serializer writes and
 * reads them in that same order. The Builder collects Left and Right, then either copies an origin
 * node or asks SqlEmit for a new node.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
namespace Miberia.AnsiSql.AST
{
    public class SqlSignalConditionInformationItem : SqlCompound
    {
        
        public readonly SqlDiagnosticsExceptionKeyword Left;
        
        /// <summary>
        /// The operator never comes from the builder or from Copy arguments, so copies reuse this
        /// instance and only Replace can substitute it.
        /// </summary>
        public readonly SqlOperator Equals;
        
        public readonly SqlExpr Right;
        
        public const string NodeName = "SignalConditionInformationItem";
        
        /// <summary>
        /// Created lazily by the Factory getter and shared by every instance of this node type.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as Serializer.Key, so serialized data of this node type is tied to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723485657329L;
        
        /// <summary>
        /// MemberValidation runs in the constructor initializer, before the base constructor, so a
        /// null member throws before any state is set. The ternary always yields left, because
        /// validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSignalConditionInformationItem(SqlDiagnosticsExceptionKeyword left, SqlOperator equals, SqlExpr right) : 
                this(MemberValidation(left, equals, right) ? left : null, equals, right, 0)
        {
        }

        /// <summary>
        /// Members are checked in the order Left, Equals, Right, and only the first null one is
        /// reported. For example, with left and right both null, the exception names "Left".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDiagnosticsExceptionKeyword left, SqlOperator equals, SqlExpr right)
        {
            string name = left == null ? "Left" : equals == null ? "Equals" : right == null ? "Right" : null;
            if (name != null)
            {
                throw new ArgumentNullException(name, "SqlSignalConditionInformationItem must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation. The unused int only separates this overload from
        /// the validating three-argument constructor, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSignalConditionInformationItem(SqlDiagnosticsExceptionKeyword left, SqlOperator equals, SqlExpr right, int __filler) : 
                base(0)
        {
            this.Left = left;
            this.Equals = equals;
            this.Right = right;
        }

        /// <summary>
        /// Same null check as the three-argument constructor, but it forwards a source location and
        /// marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSignalConditionInformationItem(SqlDiagnosticsExceptionKeyword left, SqlOperator equals, SqlExpr right, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(left, equals, right) ? left : null, equals, right)
        {
        }

        /// <summary>
        /// Unvalidated store with a location and a false error flag; it is reached only through the
        /// validating location constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSignalConditionInformationItem(ref LocationInfo locationInfo, SqlDiagnosticsExceptionKeyword left, SqlOperator equals, SqlExpr right) : 
                base(ref locationInfo, false)
        {
            this.Left = left;
            this.Equals = equals;
            this.Right = right;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSignalConditionInformationItem(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; NodeFactory uses it, and all three members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSignalConditionInformationItem(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        /// <summary>
        /// Error node for a location: it always passes true as the error flag and leaves every
        /// member null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlSignalConditionInformationItem(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSignalConditionInformationItem(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SignalConditionInformationItem;
            }
        }

        /// <summary>
        /// Index 0 is Left, 1 is Equals and 2 is Right, matching a SlotCount of 3; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.Equals);
                case 2:
                    return slot.Fill(this.Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Hides the base Factory with one typed for this node and its Builder; the shared instance
        /// is created on first read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlSignalConditionInformationItem, Builder> Factory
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
        /// A null argument means keep the current child, so Copy cannot clear a member, and Equals
        /// is always carried over. Example: Copy(right: e) yields a node with this.Left,
        /// this.Equals and e.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlSignalConditionInformationItem Copy(SqlDiagnosticsExceptionKeyword left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SqlEmit.Instance.CreateSignalConditionInformationItem(
                left == null ?  this.Left : left, this.Equals, right == null ?  this.Right : right);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node with each child passed through the replacer context, in slot
            // order.
            return SqlEmit.Instance.CreateSignalConditionInformationItem(ctx.Apply(this.Left), ctx.Apply(this.Equals), ctx.Apply(this.Right));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSignalConditionInformationItem, Builder>
        {
            
            protected override SqlSignalConditionInformationItem CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSignalConditionInformationItem(ref location);
            }
            
            protected override SqlSignalConditionInformationItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSignalConditionInformationItem(text);
            }
            
            public override Builder CreateBuilder(SqlSignalConditionInformationItem node)
            {
                return new Builder((SqlSignalConditionInformationItem) node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSignalConditionInformationItem>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Left, Equals and Right in slot order; CreateObject reads them back in the
            /// same order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(SqlSignalConditionInformationItem node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Equals);
                ctx.Write(node.Right);
            }
            
            protected override SqlSignalConditionInformationItem CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not null-checked.
                return new SqlSignalConditionInformationItem((SqlDiagnosticsExceptionKeyword) (object) ctx.Read(), (SqlOperator) (object) ctx.Read(), (SqlExpr) (object) ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Represents a node builder for SqlSignalConditionInformationItem class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSignalConditionInformationItem>
        {
            
            /// <summary>
            /// Left is a plain field, while Right is a Member that can hold either a finished value
            /// or a child builder set through SetRightBuilder.
            /// </summary>
            private SqlDiagnosticsExceptionKeyword left;
            
            private BaseBuilder.Member<SqlExpr> right;
            
            /// <summary>
            /// Created on the first GetRightSlot call and shared by all builders; its lambda
            /// returns a reference to each builder's own right field, so the proxy edits that field
            /// in place.
            /// </summary>
            private static BaseBuilder.MemberAccessor<SqlExpr, Builder> rightAccessor;
            
            /// <summary>
            /// With an origin, Left and Right start from that node's children; without one, both
            /// start unset and Equals is never held by the builder.
            /// </summary>
            public Builder(SqlSignalConditionInformationItem origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    this.left = origin.Left;
                    this.right.Value = origin.Right;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.SignalConditionInformationItem;
                }
            }

            /// <summary>
            /// Gets or sets the Left value for the builder.
            /// </summary>
            public SqlDiagnosticsExceptionKeyword Left
            {
                get
                {
                    return left;
                }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, null
                    // is kept, and BuildImpl passes it to Copy, which then keeps the origin's
                    // Left.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Left value can't be null.");
                    }
                    this.left = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Gets or sets the Right value for the builder.
            /// </summary>
            public SqlExpr Right
            {
                get
                {
                    return this.right.Value;
                }
                set
                {
                    // Unlike Left, Right rejects null whether or not there is an origin.
                    this.right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for Right child.
            /// </summary>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SqlExpr
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.right);
            }

            /// <summary>
            /// Sets the Right builder.
            /// </summary>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the proxy to Right member for direct modify the child.
            /// </summary>
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, rightAccessor ?? (rightAccessor = new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.right)));
            }

            /// <summary>
            /// Builds the node.
            /// </summary>
            protected override SqlSignalConditionInformationItem BuildImpl()
            {
                // With an origin, members left null fall back to the origin's children through
                // Copy's null handling. Otherwise a fresh node is emitted from Left, Right and the
                // builder's comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.left, this.right.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.SignalConditionInformationItem(this.left, this.right.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by the emit call is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
