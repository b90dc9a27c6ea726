/*
 * Represents one bulk option of the name-expression form as a syntax node with a single child, a
 * SqlNameExprValue. Internal constructors reject a null value, while protected constructors skip
 * the check for deserialization and error recovery, and the child is exposed as the only slot.
 * Copy and Replace build new nodes through TSqlEmit, with Copy handing partial changes to the
 * child's own Copy. The nested serializer writes and reads that one child, and the nested builder
 * holds it as a member that can be set directly, through a child builder or through a slot proxy
 * until BuildImpl produces the node.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Pair=System.Tuple;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Error nodes built from a location or from raw text never assign Value, so it is null on
    /// them.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TSqlNameExprBulkOption : TSqlBulkOption
    {
        
        public readonly SqlNameExprValue Value;
        
        public const string NodeName = "NameExprBulkOption";
        
        private const long uniqueKey = 639276723842117623L;
        
        /// <summary>
        /// MemberValidation throws on null or returns true, so the conditional always forwards
        /// value and serves only to run the check before the base constructor.
        /// </summary>
        internal TSqlNameExprBulkOption(SqlNameExprValue value) : this(MemberValidation(value) ? value : null, 0) {}
        
        private static bool MemberValidation(SqlNameExprValue value)
        {
            // With a single member, the only possible report is "Value", raised when value is
            // null.
            string nullMemberName=
                value == null ? "Value" :
                null;
            if (nullMemberName != null)
            {
                throw new System.ArgumentNullException(nullMemberName, $"{nameof(TSqlNameExprBulkOption)} must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// The unused __filler argument only marks this overload as the unchecked one; the
        /// serializer calls it to rebuild nodes without the null check.
        /// </summary>
        protected TSqlNameExprBulkOption(SqlNameExprValue value,int __filler) : base(0)
        {
            Value = value;
        }
        
        internal TSqlNameExprBulkOption(SqlNameExprValue value, ref LocationInfo locationInfo)
        : this (
            ref locationInfo,
            MemberValidation(value) ? value : null
        )
        {}
        
        protected TSqlNameExprBulkOption(ref LocationInfo locationInfo,SqlNameExprValue value): base(ref locationInfo, false)
        {
            Value = value;
        }

        protected TSqlNameExprBulkOption(ref LocationInfo locationInfo,bool isError): base(ref locationInfo, isError) { }
        
        protected internal TSqlNameExprBulkOption(Sequence<PlainAtom> text): base(text) { }
        
        protected internal TSqlNameExprBulkOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        
        protected TSqlNameExprBulkOption(PlainAtom node) : base(node) {}
        
        protected override int AstType
        {
            get { return TSqlConstants.NameExprBulkOption; }
        }
        
        /// <summary>
        /// Only index 0, the value, exists, in line with a SlotCount of 1; any other index throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Value);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        protected override int SlotCount
        {
            get { return 1; }
        }
        
        private static NodeFactory factory;
        public static Factory<TSqlNameExprBulkOption,Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// Creates a copy of this instance using the specified parameters and optionally propagating copy tracking information.
        /// </summary>
        /// <param name="name">An optional replacement for <see cref="Value"/>`.<see cref="SqlNameExprValue.Name"/>; if omitted, the current name will be used.</param>
        /// <param name="equal">An optional replacement for <see cref="Value"/>`.<see cref="SqlNameExprValue.Equal"/>; if omitted, the current equal symbol will be used.</param>
        /// <param name="value">An optional replacement for <see cref="Value"/>`.<see cref="SqlNameExprValue.Value"/>; if omitted, the current value will be used.</param>
        /// <param name="trackerTokenSource">An optional <see cref="ICopyTrackerTokenSource"/> to use when tracking the copy operation.</param>
        /// <returns>A copy of this instance.</returns>
        public TSqlNameExprBulkOption Copy(SqlName name = null, bool? equal = null, Option<SqlExpr>? value = null, ICopyTrackerTokenSource trackerTokenSource = null){
            // The three optional changes are applied inside the child's own Copy with the same
            // tracker source, and the new wrapper is then tracked against this node as well.
            var result = TSqlEmit.Instance.CreateNameExprBulkOption(Value.Copy(name, equal, value, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the child; the result is wrapped in a new node
            // rather than changing this one.
            return TSqlEmit.Instance.CreateNameExprBulkOption(
                ctx.Apply<SqlNameExprValue>(Value)
                );
        }
        
        
        #region Factory
        
        private class NodeFactory : Factory<TSqlNameExprBulkOption,Builder>{
            
            protected override TSqlNameExprBulkOption CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlNameExprBulkOption(ref location);
            }
            
            protected override TSqlNameExprBulkOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlNameExprBulkOption(text);
            }
            
            public override Builder CreateBuilder(TSqlNameExprBulkOption node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
        #region Serialization
        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: CompoundSerializer<TSqlNameExprBulkOption>
        {
            public override long Key { get {return uniqueKey;} }

            protected override void WriteChildren(TSqlNameExprBulkOption node, SerializerContext ctx)
            {
                // The single child is written as one item, which CreateObject reads back as one
                // item.
                ctx.Write(node.Value);
            }
            
            protected override TSqlNameExprBulkOption CreateObject(SerializerContext ctx)
            {
                // The item read is cast to SqlNameExprValue and passed to the unchecked overload,
                // so a null child is not rejected here.
                return new TSqlNameExprBulkOption(
                    (SqlNameExprValue)ctx.Read()
                    , 0);
            }
        }
        #endregion
        
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlNameExprBulkOption>
        {
            
            /// <summary>
            /// The value member can hold a finished child or a builder for one; the accessors below
            /// read and change it in place.
            /// </summary>
            private BaseBuilder.Member<SqlNameExprValue> value;
            
            /// <summary>
            /// The origin's value seeds the member, but unlike the bulk WITH builder, BuildImpl
            /// never calls Origin.Copy and always creates a fresh node.
            /// </summary>
            public Builder(TSqlNameExprBulkOption origin = null) : base(origin) {
                if (origin != null) {
                    value.Value = origin.Value;
                }
            }
            #region IAstBuilder
            public override int TypeId
            {
                get { return TSqlConstants.NameExprBulkOption; }
            }
            #endregion

            #region Public Members
            
            public SqlNameExprValue Value
            {
                get { return this.value.Value; }
                // Null is rejected at assignment, before the member is changed.
                set { this.value.SetValue(value ?? throw new System.ArgumentNullException("value", "Value value can't be null."), this); }
            }
            
            public TBuilder GetValueBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlNameExprValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder reads and updates this
                // builder's own field rather than a copy.
                return GetBuilder<SqlNameExprValue, TNode, TBuilder>(factory, ref value);
            }
            
            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlNameExprValue
            {
                this.value.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlNameExprValue> GetValueSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own value member.
                return CreateMemberProxy(this, builder => ref builder.value);
            }
            #endregion

            #region Build

            protected override TSqlNameExprBulkOption BuildImpl()
            {
                try
                {
                    // GetValue supplies the child from the value member, and the node is created
                    // from it through TSqlEmit.
                    return TSqlEmit.Instance.NameExprBulkOption(this.value.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    // Any null-argument failure during creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
}
