/*
 * Defines a syntax-tree node with one required child, ValueSpecification, which is a
 * SqlSimpleValueSpecification. Internal constructors reject a null child, while error constructors
 * build childless nodes from a location or raw text. Tree walkers see the child as the single slot
 * 0, Copy and Replace route new nodes through SqlEmit, and the nested Serializer writes and reads
 * the child in one fixed position. The nested Builder keeps the child either as a value or as a
 * nested builder. On build it copies its origin or emits a new node, turning a null-argument
 * failure into a missing-member error.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    
    using R = Zenletia.Common.AST;
    using S = Zenletia.Common.Serialization;
    using I = Zenletia.Common.Visitor;
    using T = Zenletia.Common.Tools;
    
    [R.CompoundNodeType(typeof(SqlConstants))]
    public partial class SqlStatementVariable : SqlCompound
    {
        public readonly SqlSimpleValueSpecification ValueSpecification;

        #region Constructors

        /// <summary>
        /// The int argument only separates this overload from the validating one and is not read;
        /// no null check is made.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStatementVariable(SqlSimpleValueSpecification valueSpecification, 
            int __filler)
            : base(0)
        {
            ValueSpecification = valueSpecification;
        }

        /// <summary>
        /// MemberValidation throws on null and otherwise returns true, so the child passes through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStatementVariable(SqlSimpleValueSpecification valueSpecification)
            : this(MemberValidation(valueSpecification) ? valueSpecification : default, 
            0)
        {
        }
        #endregion

        #region Validation

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSimpleValueSpecification valueSpecification)
        {
            var __parameter = valueSpecification == null? "ValueSpecification": null;
            if (__parameter != null)
            {
                throw new System.ArgumentNullException(__parameter, "SqlStatementVariable must not contain null members.");
            }
            
            return true;
        }

        #endregion

        /// <summary>
        /// Builds a located node with isError false, storing the child without checking it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlStatementVariable(ref R.LocationInfo locationInfo, SqlSimpleValueSpecification valueSpecification)
            : base(ref locationInfo, false)
        {
            ValueSpecification = valueSpecification;
        }

        [ExcludeFromCodeCoverage]
        protected SqlStatementVariable(ref R.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Checks the child before delegating to the located constructor, so a null child raises an
        /// ArgumentNullException named ValueSpecification.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlStatementVariable(SqlSimpleValueSpecification valueSpecification, ref R.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(valueSpecification) ? valueSpecification : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlStatementVariable(R.Sequence<R.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location, leaving ValueSpecification null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlStatementVariable(ref R.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlStatementVariable(R.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// The serialization name for the node kind <see cref="SqlStatementVariable"/>.
        /// </summary>
        public const string NodeName = "StatementVariable";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.StatementVariable;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref R.Slot slot)
        {
            // Index 0 is the only valid slot, matching a SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0) return slot.Fill(ValueSpecification);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #region Factory

        /// <summary>
        /// Cached after the first read of Factory.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : R.Factory<SqlStatementVariable, Builder>
        {
            protected override SqlStatementVariable CreateErrorNode(ref R.LocationInfo location)
            {
                return new SqlStatementVariable(ref location);
            }
            
            protected override SqlStatementVariable CreateErrorNode(R.Sequence<R.PlainAtom> text)
            {
                return new SqlStatementVariable(text);
            }
            
            public override Builder CreateBuilder(SqlStatementVariable node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static new R.Factory<SqlStatementVariable, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Emit/Parse

        [ExcludeFromCodeCoverage]
        public SqlStatementVariable Copy(SqlSimpleValueSpecification valueSpecification = null, 
            T.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the node's current child. For example, Copy(null) emits a node
            // over the same ValueSpecification before TrackCopy records it.
            var newNode = SqlEmit.Instance.CreateStatementVariable(valueSpecification ?? ValueSpecification);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override R.Compound Replace(T.ReplacerContext ctx)
        {
            // The child is passed through ctx.Apply, and the node is re-emitted around the result.
            return 
                SqlEmit.Instance.CreateStatementVariable(ctx.Apply(this.ValueSpecification));
        }

        #endregion
        
        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by uniqueKey.
        /// </summary>
        [Export(typeof(S.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : SqlStatementVariable.CompoundSerializer<SqlStatementVariable>
        {
            #region Overrides of CompoundSerializer<SqlStatementVariable>

            public override long Key
            {
                get { return SqlStatementVariable.uniqueKey; }
            }

            /// <inheritdoc />
            protected override void WriteChildren(SqlStatementVariable node, S.SerializerContext ctx)
            {
                // Writes the single child; CreateObject must read it back from this same position.
                ctx.Write(node.ValueSpecification);
            }

            protected override SqlStatementVariable CreateObject(S.SerializerContext ctx)
            {
                // The value read is cast to SqlSimpleValueSpecification, so a stream holding
                // another node kind here fails with InvalidCastException.
                return new SqlStatementVariable((SqlSimpleValueSpecification)ctx.Read(), 0);
            }
            
            #endregion
        }

        private const long uniqueKey = 639276723486417005L;

        #endregion

        #region Builders

        [ExcludeFromCodeCoverage]
        public new class Builder : R.CompoundBuilder<SqlStatementVariable>
        {
            #region Members

            /// <summary>
            /// Holds the child as a value or, after SetValueSpecificationBuilder, as a builder;
            /// BuildImpl reads it through GetValue.
            /// </summary>
            private R.BaseBuilder.Member<SqlSimpleValueSpecification> valueSpecification;

            #endregion

            #region Constructors
            
            public Builder(SqlStatementVariable origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeding from the origin lets an unchanged builder reproduce the origin's
                    // child.
                    valueSpecification.Value = origin.ValueSpecification;
                }
            }

            #endregion

            #region Members Properties

            public override int TypeId
            {
                get { return SqlConstants.StatementVariable; }
            }

            public SqlSimpleValueSpecification ValueSpecification
            {
                get
                {
                    return valueSpecification.Value;
                }

                set
                {
                    // Null is rejected here whether or not the builder has an origin; SetValue
                    // also receives the builder itself.
                    this.valueSpecification.SetValue(value ?? throw new System.ArgumentNullException("value", "ValueSpecification value can't be null."), this);

                }
            }

            public TBuilder GetValueSpecificationBuilder<TNode, TBuilder>(R.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSimpleValueSpecification
                where TBuilder : R.BaseBuilder, R.IAstBuilder<TNode>
            {
                // Passes the field by reference so GetBuilder can update it in place.
                return GetBuilder(factory, ref this.valueSpecification);
            }

            public void SetValueSpecificationBuilder<TNode>(R.IAstBuilder<TNode> builder) where TNode : SqlSimpleValueSpecification
            {
                this.valueSpecification.SetBuilder(builder, this);
            }

            public R.MemberProxy<SqlSimpleValueSpecification> GetValueSpecificationSlot()
            {
                // The static lambda returns a reference to the field of whichever builder the
                // proxy is given, without capturing this.
                return CreateMemberProxy(this, static builder => ref builder.valueSpecification);
            }

            #endregion

            protected override SqlStatementVariable BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin the node is copied; a null child from GetValue makes Copy
                    // keep the origin's child.
                    return Origin.Copy(valueSpecification.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.StatementVariable(valueSpecification.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised while emitting is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
