/*
 * Defines an AST node for a default option given by an arbitrary SQL expression, along with its
 * serializer, a factory created on first use, and a mutable builder. Constructors that take the
 * expression reject null before storing it. The serializer and the error paths bypass that check.
 * Copy and Replace recreate the node through SqlEmit. The builder recreates it through Copy when
 * it was started from an existing node, and otherwise emits a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    using Builder = SqlDefaultOptionExpression.Builder;
    
    public class SqlDefaultOptionExpression: SqlDefaultOption
    {
        /// <summary>
        /// The single child. Validating constructors ensure it is non-null, while error-node
        /// constructors leave it null.
        /// </summary>
        public readonly SqlExpr ValueExpression;
        
        public const string NodeName = "DefaultOptionExpression";
        /// <summary>
        /// Cached factory instance, assigned by the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        
        #region Constructors
            /// <summary>
            /// MemberValidation throws on null and otherwise returns true, so the conditional
            /// always passes the original argument on to the storing constructor.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlDefaultOptionExpression(SqlExpr valueExpression): this((MemberValidation(valueExpression)? valueExpression : null),0){
            }
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation(SqlExpr valueExpression)
            {
                // The exception names the field ValueExpression rather than the constructor
                // parameter.
                string missingMember = valueExpression is null ? "ValueExpression" : null;
                if(missingMember != null)
                {
                    throw new ArgumentNullException(missingMember, "SqlDefaultOptionExpression must not contain null members.");
                }
                return true;
            }
            /// <summary>
            /// Stores without validation; the unused int only separates this overload from the
            /// validating one. The serializer relies on it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionExpression(SqlExpr valueExpression, int __filler) : base(0){
                this.ValueExpression = valueExpression;
            }
            /// <summary>
            /// Validating variant that also records a source location; the target overload takes
            /// its arguments in the opposite order.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlDefaultOptionExpression(SqlExpr valueExpression, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(valueExpression)? valueExpression : null)){
            }
            /// <summary>
            /// Passing isError as false marks a well-formed node that carries a location.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionExpression(ref LocationInfo locationInfo, SqlExpr valueExpression) : base(ref locationInfo, false){
                this.ValueExpression = valueExpression;
            }
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){
            }
            /// <summary>
            /// Error node built from raw text, reached through the factory. ValueExpression stays
            /// null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal SqlDefaultOptionExpression(Sequence<PlainAtom> text) : base(text){
            }
            /// <summary>
            /// Error node with a location: isError is true and no expression is stored.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal SqlDefaultOptionExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true){
            }
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionExpression(PlainAtom node) : base(node){ }
        #endregion
        #region Abstract node implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get{ 
               return SqlConstants.DefaultOptionExpression;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           // Slot 0 is the only child, consistent with SlotCount of 1; other indexes throw.
           if(index == 0)
           {
               return slot.Fill(this.ValueExpression);
           }
           
           throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get { return 1; } }
        #pragma warning disable 1591
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDefaultOptionExpression,Builder> Factory
        {
            get {
               return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public SqlDefaultOptionExpression Copy(SqlExpr valueExpression = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
          // A null argument keeps this node's current expression. The expression itself is passed
          // by reference to SqlEmit, not copied, so the result shares the same child node.
          var result = (SqlDefaultOptionExpression)SqlEmit.Instance.CreateDefaultOptionExpression(valueExpression ?? this.ValueExpression);
          // Registers the new node with the tracker after it exists, using the caller's token
          // source when one is given.
          this.TrackCopy(result, trackerTokenSource);
          return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // Applies the replacer to the expression and builds a new parent around the result.
          return SqlEmit.Instance.CreateDefaultOptionExpression(ctx.Apply(this.ValueExpression));
        }
        #region Nodes Factory
        [ExcludeFromCodeCoverage]
        private  class NodeFactory : Zenletia.Common.AST.Factory<SqlDefaultOptionExpression, SqlDefaultOptionExpression.Builder>
        {
          protected override SqlDefaultOptionExpression CreateErrorNode(ref LocationInfo location) => new SqlDefaultOptionExpression(ref location);
          protected override SqlDefaultOptionExpression CreateErrorNode(Sequence<PlainAtom> text) => new SqlDefaultOptionExpression(text);
          /// <summary>
          /// Builders from the factory start with the node's expression and keep the node as their
          /// Origin.
          /// </summary>
          public override SqlDefaultOptionExpression.Builder CreateBuilder(SqlDefaultOptionExpression node) => new Builder(node);
        }
        #endregion
        #region Serialization Support
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlDefaultOptionExpression>
        {
            public override long Key { get { return SqlDefaultOptionExpression.uniqueKey; } }
            protected override void WriteChildren(SqlDefaultOptionExpression node, SerializerContext ctx) {
                // Only the expression is written, and CreateObject reads exactly one value back.
                ctx.Write(node.ValueExpression);
            }
            protected override SqlDefaultOptionExpression CreateObject(SerializerContext ctx) {
                // The non-validating constructor is used, so deserialization skips
                // MemberValidation.
                return new SqlDefaultOptionExpression((SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion
        #region Serialization Unique Key
        /// <summary>
        /// Returned as the serializer's Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723485587730L;
        #endregion
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDefaultOptionExpression>
        {   
            /// <summary>
            /// Holds the expression either as a node or as a linked child builder, resolved by
            /// GetValue during build.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> valueExpression;

            #region Constructors
                public Builder(SqlDefaultOptionExpression origin = null):base(origin){
                        if(origin != null)
                        {
                            // Seeding from the origin makes an unmodified builder rebuild an equal
                            // node via Copy.
                            this.valueExpression.Value = origin.ValueExpression;
                        }

                }
            #endregion
        
            #region Abstract builder implementation
            public override int TypeId
            {
                get{ 
                   return SqlConstants.DefaultOptionExpression;
                }
            }
            
            #region ValueExpression
        
            public SqlExpr ValueExpression {
                get { return this.valueExpression.Value; } 
                set 
                { 
                     // Null is refused when it is assigned, not only later when the node is built.
                     if(value == null) throw new ArgumentNullException(nameof(value), "ValueExpression value can't be null.");
                     this.valueExpression.SetValue(value, this);
                } 
            } 
            
             /// <summary>
             /// Returns a SqlExpr builder that is linked to this builder. 
             /// </summary>  
             public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
             {
                // The member is passed by ref so the base class can place the linked builder into
                // this field.
                return base.GetBuilder(factory, ref this.valueExpression);
             }
        
             public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode: SqlExpr
             {
                this.valueExpression.SetBuilder(builder, this);
             }
        
             public MemberProxy<SqlExpr> GetValueExpressionSlot()
             {
                // The ref-returning accessor gives the proxy the field itself rather than a copy
                // of the member.
                return BaseBuilder.CreateMemberProxy(
                    this,
                    (MemberAccessor<SqlExpr,Builder>)(builder => ref builder.valueExpression)
                );
             }
            
            #endregion
             
            #region Build 
            protected override SqlDefaultOptionExpression BuildImpl()
            {
               // A builder started from a node rebuilds through Origin.Copy and passes
               // CopyTrackerToken, so the new node is tracked as a copy of the origin. This path
               // lies outside the try, so its ArgumentNullException is not converted.
               if(Origin != null) //IsCopy
               {
                   return this.Origin.Copy(valueExpression: this.valueExpression.GetValue(), trackerTokenSource: CopyTrackerToken);
               }
               // Without an origin, a fresh node is emitted. A null member surfaces as
               // ArgumentNullException and is rethrown as the builder's missing-member exception.
               try
               {
                  return SqlEmit.Instance.DefaultOptionExpression(valueExpression: this.valueExpression.GetValue()
                   );
               }
               catch(ArgumentNullException ex)
               {
                   throw GetMissingMemberException(ex);
               }
            }
            #endregion
        
            #endregion
        }
        #endregion
    }
}
