using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    /// <summary>
    /// Node for the Spark DIV operator, holding the left operand, the operator token, and the right
    /// operand.
    /// </summary>
    [GrammarElement("DIV", true, false)]
    [Category("Operator", true, false)]
    
    public class SparkIntegerDivision : SparkCalculationOperationBase
    {
        #region Deprecated Members
        /// <summary>
        /// Kept in deprecated members as a named alias of Operator; GetSlot, Copy and serialization
        /// all read through it.
        /// </summary>
        public SparkOperator IntegerDivision => this.Operator;
    
    
        #endregion
    
        
        
        #region Constructors
        
        /// <summary>
        /// Validates first, so a null Left, Operator or Right raises ArgumentNullException naming
        /// that member before the base constructor runs.
        /// </summary>
        [SuppressMessage("Simplification", "IDE0060:Remove unused parameter")]
        
        [ExcludeFromCodeCoverage]
        internal SparkIntegerDivision(
              SqlExpr left
            , SparkOperator integerDivision
            , SqlExpr right
        ) :
            this(
                 MemberValidation(left, integerDivision, right) ? left : null
                , integerDivision
                , right
                , 0
            )
        {
        }

        /// <summary>
        /// Always returns true or throws, so it can run inside a constructor initializer. Only the
        /// first null, in slot order, is reported.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
              SqlExpr left
            , SparkOperator integerDivision
            , SqlExpr right
        )
        {
            var canoveMember = left == null ? "Left" :
                integerDivision == null ? "Operator" :
                right == null ? "Right" : null;

            if(canoveMember != null)
            {
                throw new ArgumentNullException(canoveMember, $"{nameof(SparkIntegerDivision)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter selects this unvalidated overload. The serializer and the
        /// validating constructor both chain here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkIntegerDivision(
              SqlExpr left
            , SparkOperator integerDivision
            , SqlExpr right
            , int __filler
        ) :
            base(
                 left
                , integerDivision
                , right
                , 0
            )
        {
        }

        [ExcludeFromCodeCoverage]
        internal SparkIntegerDivision(
            SqlExpr left
            , SparkOperator integerDivision
            , SqlExpr right
            , ref LocationInfo locationInfo
        ) :
            this(
                 ref locationInfo,
                 MemberValidation(left, integerDivision, right) ? left : null
                , integerDivision
                , right
            )
        {
        }
        

        [ExcludeFromCodeCoverage]
        protected SparkIntegerDivision(
            ref LocationInfo locationInfo
            , SqlExpr left
            , SparkOperator integerDivision
            , SqlExpr right
        ) :
            base(
                 ref locationInfo
                ,left
                , integerDivision
                , right
            )
        {
        }

        [ExcludeFromCodeCoverage]
        protected SparkIntegerDivision(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SparkIntegerDivision(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SparkIntegerDivision(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SparkIntegerDivision(PlainAtom node) : base(node) { }
        
        #endregion
    
        #region Members
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.IntegerDivision;
        
        /// <summary>
        /// Slot order Left, operator, Right must match WriteChildren and CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.Left);
                case 1:
                    return slot.Fill(this.IntegerDivision);
                case 2:
                    return slot.Fill(this.Right);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        #endregion

        #region Factory
        
        [ExcludeFromCodeCoverage]
        public static Factory<SparkIntegerDivision, Builder> Factory
        {
            // Lazy and not synchronized. A race can only create a duplicate, equivalent factory.
            get { return factory ?? (factory = new SparkIntegerDivisionFactory()); }
        }

        /// <summary>
        /// Both base-typed copy hooks go to the typed Copy, so copying through any base class keeps
        /// the concrete DIV node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SparkCalculationOperationBase CopyCalculationOperationBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) =>
            this.Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override SparkBinaryOperationBase CopyBinaryOperationBase(SqlExpr left, SqlExpr right, ICopyTrackerTokenSource trackerTokenSource) =>
            this.Copy(left, right, trackerTokenSource);
        
        /// <summary>
        /// Null operands keep the current ones. The operator token is always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkIntegerDivision Copy(SqlExpr left = null, SqlExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SparkEmit.Instance.CreateIntegerDivision(
                 left ?? this.Left
                , this.IntegerDivision
                , right ?? this.Right
            );
            // Records this node as the source of the copy so tracking can follow rewrites.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateIntegerDivision(
                 ctx.Apply(this.Left)
                , ctx.Apply(this.IntegerDivision)
                , ctx.Apply(this.Right)
            );
        }
        #endregion

        #region Constants
        public new const string NodeName = "IntegerDivision";

        private static SparkIntegerDivisionFactory factory;

        /// <summary>
        /// Serialization key for this node type. It must stay unique and unchanged, or stored trees
        /// can no longer be read back.
        /// </summary>
        private const long uniqueKey = 638416193154874100L;

        /// <summary>
        /// Binds like multiplication. This decides where parentheses are needed when operands are
        /// themselves operations.
        /// </summary>
        protected override Precedence Precedence => Precedence.Multiplicative;

        #endregion
        
        #region Type System
        
        #region Builder
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkIntegerDivision>
        {
            #region Units
            /// <summary>
            /// Member slots hold either a value or a nested builder. GetValue in BuildImpl returns
            /// whichever is current.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> left;
            private BaseBuilder.Member<SqlExpr> right;
            
            #endregion
            
            public Builder(SparkIntegerDivision origin = null) : base(origin)
            {
                if(origin != null)
                {
                    left.Value = origin.Left;
                    right.Value = origin.Right;
                }
            }
            

            #region Members
            [ExcludeFromCodeCoverage]
            public override int TypeId => SparkConstants.IntegerDivision;
            
            [ExcludeFromCodeCoverage]
            public SqlExpr Left
            {
                get
                {
                    return this.left.Value;
                }
                // Null is rejected here so a missing operand surfaces at assignment, not at build
                // time.
                set
                {
                    this.left.SetValue(
                         value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null.")
                        , this
                    );
                }
            }

            /// <summary>
            /// Use this to create the builder by need.
            /// </summary>
            /// <typeparam name="TNode"> is the node type of the builder, MUST inherit from the member type node</typeparam> 
            /// <typeparam name="TBuilder"> is the builder type, this MUST have a default construct code and a simple copy constructor that receives the new node as argument, if you need another initialization parameter overwrite the method</typeparam> 
            /// <param name="factory">The builder factory.</param>
            /// <returns>The created builder. It must be used later on for setting when modidying.</returns>
            [SuppressMessage("Style", "IDE0060:Remove unused parameter")]
            [ExcludeFromCodeCoverage]
            public TBuilder GetLeftBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            )
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.left);
            }

            /// <summary>
            /// Use this to set the bulder after having specific modification of the member, for getting the initial builder use GetLeftBuilder or GetLeftSlot.
            /// </summary>
            /// <param name="TNode"> is the node type of the builder</param> 
            /// <param name="builder">Builder with the modified data.</param>
            [ExcludeFromCodeCoverage]
            public void SetLeftBuilder<TNode>(
                IAstBuilder<TNode> builder
            )
                where TNode : SqlExpr
            {
                this.left.SetBuilder(builder, this);
            }

            /// <summary>
            /// This is the procedural way to get access the Left as builder. Use it with care as you are responsible for setting the correct node type, proper Unit checks and correct unit construction.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetLeftSlot()
            {
                // The proxy gives direct by-ref access to the slot, skipping the null check done
                // by the Left setter.
                return CreateMemberProxy(this, builder => ref builder.left);
            }
            [ExcludeFromCodeCoverage]
            public SqlExpr Right
            {
                get
                {
                    return this.right.Value;
                }
                set
                {
                    this.right.SetValue(
                         value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null.")
                        , this
                    );
                }
            }

            /// <summary>
            /// Use this to create the builder by need.
            /// </summary>
            /// <typeparam name="TNode"> is the node type of the builder, MUST inherit from the member type node</typeparam> 
            /// <typeparam name="TBuilder"> is the builder type, this MUST have a default construct code and a simple copy constructor that receives the new node as argument, if you need another initialization parameter overwrite the method</typeparam> 
            /// <param name="factory">The builder factory.</param>
            /// <returns>The created builder. It must be used later on for setting when modidying.</returns>
            [SuppressMessage("Style", "IDE0060:Remove unused parameter")]
            [ExcludeFromCodeCoverage]
            public TBuilder GetRightBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory
            )
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.right);
            }

            /// <summary>
            /// Use this to set the bulder after having specific modification of the member, for getting the initial builder use GetRightBuilder or GetRightSlot.
            /// </summary>
            /// <param name="TNode"> is the node type of the builder</param> 
            /// <param name="builder">Builder with the modified data.</param>
            [ExcludeFromCodeCoverage]
            public void SetRightBuilder<TNode>(
                IAstBuilder<TNode> builder
            )
                where TNode : SqlExpr
            {
                this.right.SetBuilder(builder, this);
            }

            /// <summary>
            /// This is the procedural way to get access the Right as builder. Use it with care as you are responsible for setting the correct node type, proper Unit checks and correct unit construction.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlExpr> GetRightSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.right);
            }
            

            /// <summary>
            /// With an origin, the node is copied, so the original operator token is kept. Without
            /// one, the node is built fresh, and null operands go through
            /// GetMissingMemberException.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SparkIntegerDivision BuildImpl()
            {
                if(Origin != null)
                {
                    return Origin.Copy(
                        left.GetValue()
                        , right.GetValue()
                        , CopyTrackerToken
                    );
                }

                try
                {
                    return SparkEmit.Instance.IntegerDivision(
                        left.GetValue()
                        , right.GetValue()
                        , this.Comments
                    );
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            #endregion
        }
        
        #endregion
        
        #region Factory
        
        [ExcludeFromCodeCoverage]
        private class SparkIntegerDivisionFactory : Factory<SparkIntegerDivision, Builder>
        {

            [ExcludeFromCodeCoverage]
            protected override SparkIntegerDivision CreateErrorNode(ref LocationInfo location)
            {
                return new SparkIntegerDivision(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override SparkIntegerDivision CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkIntegerDivision(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SparkIntegerDivision node)
            {
                return new Builder(node);
            }
        }
        
        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkIntegerDivision>
        {
            [ExcludeFromCodeCoverage]
			public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(SparkIntegerDivision node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.IntegerDivision);
                ctx.Write(node.Right);
            }
            
            [ExcludeFromCodeCoverage]
            protected override SparkIntegerDivision CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the unvalidated constructor, so the members are
                // trusted to be present.
                return new SparkIntegerDivision(
                      (SqlExpr) ctx.Read()
                    , (SparkOperator) ctx.Read()
                    , (SqlExpr) ctx.Read()
                    , 0
                );
            }
        }
        #endregion

        #endregion

        #region Deprecated Members
        #endregion
    
        #region Nested Types
        #endregion
    }
}
