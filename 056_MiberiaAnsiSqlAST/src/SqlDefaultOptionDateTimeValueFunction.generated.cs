/*
 * Defines an AST node for a default option whose value is a date-time value function, along with
 * its serializer, a factory created on first use, and a mutable builder. Constructors that take
 * the child check that it is non-null before storing it. The serializer and the error paths use
 * constructors that skip that check. The node exposes its single child through slot 0 and rebuilds
 * itself through SqlEmit on copy or replacement. It can also turn the function into a plain name
 * expression for use as a default value.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    using Builder = SqlDefaultOptionDateTimeValueFunction.Builder;
    
    public class SqlDefaultOptionDateTimeValueFunction: SqlDefaultOption, ISqlDefaultValueOption
    {
        /// <summary>
        /// The only child. Validating constructors guarantee it is non-null, while error-node
        /// constructors never assign it and leave it null.
        /// </summary>
        public readonly SqlDateTimeValueFunction DateTimeValueFunction;
        
        public const string NodeName = "DefaultOptionDateTimeValueFunction";
        /// <summary>
        /// Cached factory instance, created by the first read of Factory and returned on every
        /// later read.
        /// </summary>
        private static NodeFactory factory;
        public SqlExpr GetDefaultValueExpression()
        {
             // The function is reduced to its simple name and wrapped as a single-name expression.
             // For example, a function whose simple name is LOCALTIME yields a name expression
             // LOCALTIME.
             var name = this.DateTimeValueFunction.GetName(NameFormat.Simple);
             return SqlEmit.Instance.SingleNameExpr((SqlIdent)name);
        }
        #region Constructors
            /// <summary>
            /// MemberValidation runs inside the constructor initializer, before the base
            /// constructor runs, and it either throws or returns true. The null arm of the
            /// conditional is therefore never taken, and the value reaches the storing constructor
            /// unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlDefaultOptionDateTimeValueFunction(SqlDateTimeValueFunction dateTimeValueFunction): this((MemberValidation(dateTimeValueFunction)? dateTimeValueFunction : null),0){
            }
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation(SqlDateTimeValueFunction dateTimeValueFunction)
            {
                // The exception names the field (DateTimeValueFunction) rather than the
                // constructor parameter.
                string missingMember = dateTimeValueFunction is null ? "DateTimeValueFunction" : null;
                if(missingMember != null)
                {
                    throw new ArgumentNullException(missingMember, "SqlDefaultOptionDateTimeValueFunction must not contain null members.");
                }
                return true;
            }
            /// <summary>
            /// Stores the child without validation; the int parameter only separates this signature
            /// from the validating one. The serializer calls it directly.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionDateTimeValueFunction(SqlDateTimeValueFunction dateTimeValueFunction, int __filler) : base(0){
                this.DateTimeValueFunction = dateTimeValueFunction;
            }
            /// <summary>
            /// Same validation, but it keeps the source location; the target overload takes its
            /// arguments in the opposite order so the two signatures differ.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal SqlDefaultOptionDateTimeValueFunction(SqlDateTimeValueFunction dateTimeValueFunction, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(dateTimeValueFunction)? dateTimeValueFunction : null)){
            }
            /// <summary>
            /// Passing isError as false marks this as a well-formed node that carries a location.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionDateTimeValueFunction(ref LocationInfo locationInfo, SqlDateTimeValueFunction dateTimeValueFunction) : base(ref locationInfo, false){
                this.DateTimeValueFunction = dateTimeValueFunction;
            }
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionDateTimeValueFunction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){
            }
            /// <summary>
            /// Error node built from raw text, reached through the factory's CreateErrorNode. The
            /// child stays null.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal SqlDefaultOptionDateTimeValueFunction(Sequence<PlainAtom> text) : base(text){
            }
            /// <summary>
            /// Error node with a location: isError is true and the child is never assigned.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected internal SqlDefaultOptionDateTimeValueFunction(ref LocationInfo locationInfo) : base(ref locationInfo, true){
            }
            [ExcludeFromCodeCoverage]
            protected SqlDefaultOptionDateTimeValueFunction(PlainAtom node) : base(node){ }
        #endregion
        #region Abstract node implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get{ 
               return SqlConstants.DefaultOptionDateTimeValueFunction;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws
           // ArgumentException.
           if(index == 0)
           {
               return slot.Fill(this.DateTimeValueFunction);
           }
           
           throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount{ get { return 1; } }
        #pragma warning disable 1591
        [ExcludeFromCodeCoverage]
        public static Factory<SqlDefaultOptionDateTimeValueFunction,Builder> Factory
        {
            get {
               return factory ?? (factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public SqlDefaultOptionDateTimeValueFunction Copy(SqlDateTimeDefaultOption? alias = null, Option<SqlDataTypeSize>? precision = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
          // Alias, precision and the tracker token source are forwarded to the child's own Copy,
          // and the parent is recreated around that result through SqlEmit.
          var result = (SqlDefaultOptionDateTimeValueFunction)SqlEmit.Instance.CreateDefaultOptionDateTimeValueFunction(this.DateTimeValueFunction.Copy(alias, precision, trackerTokenSource));
          // Tracking happens after the new node exists, so the tracker receives the finished
          // result.
          this.TrackCopy(result, trackerTokenSource);
          return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
          // The replacer is applied to the child and a new parent is built around whatever it
          // returns.
          return SqlEmit.Instance.CreateDefaultOptionDateTimeValueFunction(ctx.Apply(this.DateTimeValueFunction));
        }
        #region Nodes Factory
        [ExcludeFromCodeCoverage]
        private  class NodeFactory : Zenletia.Common.AST.Factory<SqlDefaultOptionDateTimeValueFunction, SqlDefaultOptionDateTimeValueFunction.Builder>
        {
          protected override SqlDefaultOptionDateTimeValueFunction CreateErrorNode(ref LocationInfo location) => new SqlDefaultOptionDateTimeValueFunction(ref location);
          protected override SqlDefaultOptionDateTimeValueFunction CreateErrorNode(Sequence<PlainAtom> text) => new SqlDefaultOptionDateTimeValueFunction(text);
          /// <summary>
          /// Builders from the factory start with the given node's child already set.
          /// </summary>
          public override SqlDefaultOptionDateTimeValueFunction.Builder CreateBuilder(SqlDefaultOptionDateTimeValueFunction node) => new Builder(node);
        }
        #endregion
        #region Serialization Support
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer: global::Zenletia.Common.AST.Compound.CompoundSerializer<SqlDefaultOptionDateTimeValueFunction>
        {
            public override long Key { get { return SqlDefaultOptionDateTimeValueFunction.uniqueKey; } }
            protected override void WriteChildren(SqlDefaultOptionDateTimeValueFunction node, SerializerContext ctx) {
                // Only the child is written, so CreateObject reads exactly one value back.
                ctx.Write(node.DateTimeValueFunction);
            }
            protected override SqlDefaultOptionDateTimeValueFunction CreateObject(SerializerContext ctx) {
                // Uses the non-validating constructor, so MemberValidation is not run on
                // deserialized data.
                return new SqlDefaultOptionDateTimeValueFunction((SqlDateTimeValueFunction)ctx.Read(), 0);
            }
        }
        #endregion
        #region Serialization Unique Key
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723485585728L;
        #endregion
        #endregion
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SqlDefaultOptionDateTimeValueFunction>
        {   
            /// <summary>
            /// Holds the child either as a finished node or as a linked child builder; BuildImpl
            /// reads it through GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlDateTimeValueFunction> dateTimeValueFunction;

            #region Constructors
                public Builder(SqlDefaultOptionDateTimeValueFunction origin = null):base(origin){
                        // A builder created from an existing node starts with that node's child;
                        // otherwise the member stays empty until it is set.
                        if(origin != null)
                        {
                            this.dateTimeValueFunction.Value = origin.DateTimeValueFunction;
                        }

                }
            #endregion
        
            #region Abstract builder implementation
            public override int TypeId
            {
                get{ 
                   return SqlConstants.DefaultOptionDateTimeValueFunction;
                }
            }
            
            #region DateTimeValueFunction
        
            public SqlDateTimeValueFunction DateTimeValueFunction {
                get { return this.dateTimeValueFunction.Value; } 
                set 
                { 
                     // Null is rejected at assignment time instead of only when the node is built.
                     if(value == null) throw new ArgumentNullException(nameof(value), "DateTimeValueFunction value can't be null.");
                     this.dateTimeValueFunction.SetValue(value, this);
                } 
            } 
            
             /// <summary>
             /// Returns a SqlDateTimeValueFunction builder that is linked to this builder. 
             /// </summary>  
             public TBuilder GetDateTimeValueFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlDateTimeValueFunction where TBuilder:BaseBuilder, IAstBuilder<TNode>
             {
                // Passing the member by ref lets the base class store the linked builder in this
                // builder's own field.
                return base.GetBuilder(factory, ref this.dateTimeValueFunction);
             }
        
             public void SetDateTimeValueFunctionBuilder<TNode>(IAstBuilder<TNode> builder)  where TNode: SqlDateTimeValueFunction
             {
                this.dateTimeValueFunction.SetBuilder(builder, this);
             }
        
             public MemberProxy<SqlDateTimeValueFunction> GetDateTimeValueFunctionSlot()
             {
                // The accessor returns a ref to the field itself, so the proxy works on this
                // builder's live member rather than on a copy.
                return BaseBuilder.CreateMemberProxy(
                    this,
                    (MemberAccessor<SqlDateTimeValueFunction,Builder>)(builder => ref builder.dateTimeValueFunction)
                );
             }
            
            #endregion
             
            #region Build 
            protected override SqlDefaultOptionDateTimeValueFunction BuildImpl()
            {
               // There is no Origin copy path here: a fresh node is always created through
               // SqlEmit. Any ArgumentNullException raised there is converted into the builder's
               // missing-member exception.
               try
               {
                  return SqlEmit.Instance.DefaultOptionDateTimeValueFunction(dateTimeValueFunction: this.dateTimeValueFunction.GetValue()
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
