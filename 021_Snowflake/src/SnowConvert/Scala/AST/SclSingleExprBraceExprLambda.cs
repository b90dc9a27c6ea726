/*
 * Defines the syntax-tree node for a single expression made of a left brace, a lambda expression
 * and a right brace, along with its factory, copying, serialization, slot access, replacement and
 * builder. Each public constructor checks all three children for null in order before storing
 * them. Copy and the Builder can only swap out the lambda child, while Copy keeps both brace
 * punctuators from the current node. The Serializer writes the three children in slot order, and
 * CreateObject reads them back in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// The slots are Lbrace at 0, ExprLambda at 1 and Rbrace at 2. Error nodes leave all three
    /// null.
    /// </summary>
    public class SclSingleExprBraceExprLambda : SclSingleExpr
    {
        
        /// <summary>
        /// Child slot accessor
        /// </summary>
        public readonly SclPunctuator Lbrace;
        
        /// <summary>
        /// Child slot accessor
        /// </summary>
        public readonly SclExprLambda ExprLambda;
        
        /// <summary>
        /// Child slot accessor
        /// </summary>
        public readonly SclPunctuator Rbrace;
        
        /// <summary>
        /// Name of the node type
        /// </summary>
        public const string NodeName = "SingleExprBraceExprLambda";
        
        #region Factory
        
        /// <summary>
        /// Created on first access through the Factory property and reused on later accesses.
        /// </summary>
        private static Factory169 factory;

        /// <summary>
        /// Hides the base Factory so that it returns a factory typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SclSingleExprBraceExprLambda, SclSingleExprBraceExprLambda.Builder> Factory => factory ?? (factory = new Factory169());

        [ExcludeFromCodeCoverage]
        private class Factory169 : Factory<SclSingleExprBraceExprLambda, Builder>
        {
            
            /// <summary>
            /// Builds an error node from a location. The base receives isError true, and no
            /// children are set.
            /// </summary>
            protected override SclSingleExprBraceExprLambda CreateErrorNode(ref LocationInfo location)
            {
                return new SclSingleExprBraceExprLambda(ref location);
            }
            
            protected override SclSingleExprBraceExprLambda CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSingleExprBraceExprLambda(text);
            }
            
            public override Builder CreateBuilder(SclSingleExprBraceExprLambda node)
            {
                return new Builder(node);
            }
        }
        #endregion
        
        #region Node class boilerplate (generated code)
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SingleExprBraceExprLambda;
        #endregion
        
        #region Copy infrastructure
        
        /// <summary>
        /// Only the lambda child can be replaced. A null or omitted exprLambda keeps the current
        /// one. Lbrace and Rbrace are always taken from this node, so a copy keeps the original
        /// brace tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSingleExprBraceExprLambda Copy(SclExprLambda exprLambda = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            SclSingleExprBraceExprLambda result = SclEmit.Instance.CreateSingleExprBraceExprLambda(
                this.Lbrace,
                exprLambda ?? ExprLambda,
                this.Rbrace);
            
            // Registers the result as a copy through the optional tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        
        #region Serialization infrastructure
        
        /// <summary>
        /// Returned as Key and used to match stored data to this Serializer.
        /// </summary>
        private const long uniqueKey = 637696489540634394L;
        
        /// <summary>
        /// Class responsable of the serialization of nodes
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SclSingleExprBraceExprLambda> 
        {
            
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The three children are written in slot order. CreateObject depends on this order
            /// when it reads them back as punctuator, lambda, punctuator.
            /// </summary>
            protected override void WriteChildren(SclSingleExprBraceExprLambda node, SerializerContext ctx)
            {
                
                ctx.Write(node.Lbrace);
                
                ctx.Write(node.ExprLambda);
                
                ctx.Write(node.Rbrace);
                
            }
            
            /// <summary>
            /// The int filler argument picks the storing constructor, so deserialized children skip
            /// MemberValidation.
            /// </summary>
            protected override SclSingleExprBraceExprLambda CreateObject(SerializerContext ctx)
            {
                return new SclSingleExprBraceExprLambda(
                    
                    (SclPunctuator)ctx.Read(),
                    
                    (SclExprLambda)ctx.Read(),
                    
                    (SclPunctuator)ctx.Read(),
                    0
                
                );
            }
        }
        #endregion
        
        #region Constructors
        
        /// <summary>
        /// MemberValidation throws or returns true, so the conditional always yields lbrace.
        /// Validation of all three children runs before the storing constructor is called.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprBraceExprLambda(SclPunctuator lbrace, SclExprLambda exprLambda, SclPunctuator rbrace)
            
            : this(MemberValidation(lbrace, exprLambda, rbrace) ? lbrace : default, exprLambda, rbrace, 0)
            
        {
            
        }
        
        /// <summary>
        /// Checks in the order Lbrace, ExprLambda, Rbrace and reports only the first null. For
        /// example, if lbrace is set but exprLambda and rbrace are both null, the exception names
        /// "ExprLambda".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator lbrace, SclExprLambda exprLambda, SclPunctuator rbrace)
        {
            string argumentNullPropertyName =
                
                lbrace == null ? "Lbrace" :
                
                exprLambda == null ? "ExprLambda" :
                
                rbrace == null ? "Rbrace" : null;
            if (!(argumentNullPropertyName is null))
            {
                throw new ArgumentNullException(argumentNullPropertyName, "SclSingleExprBraceExprLambda must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The trailing __filler argument sets this signature apart from the internal
        /// three-argument constructor, and this overload stores the children without checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBraceExprLambda(
            
            SclPunctuator lbrace,
            
            SclExprLambda exprLambda,
            
            SclPunctuator rbrace,
            int __filler)
            : base(0)
        {
            
            this.Lbrace = lbrace;
            
            this.ExprLambda = exprLambda;
            
            this.Rbrace = rbrace;
            
        }
        
        /// <summary>
        /// Runs the same three-way null check, then stores the children through the location-aware
        /// constructor, which marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSingleExprBraceExprLambda(SclPunctuator lbrace, SclExprLambda exprLambda, SclPunctuator rbrace, ref LocationInfo locationInfo)
            : this(ref locationInfo, 
                MemberValidation(lbrace, exprLambda, rbrace) ? lbrace : default,
                exprLambda,
                rbrace
            ) {}
        
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBraceExprLambda(
            ref LocationInfo locationInfo,
            
                SclPunctuator lbrace,
            
                SclExprLambda exprLambda,
            
                SclPunctuator rbrace
            )
            : base(ref locationInfo, false)
        {
            
            this.Lbrace = lbrace;
            
            this.ExprLambda = exprLambda;
            
            this.Rbrace = rbrace;
            
        }
        
        /// <summary>
        /// Lets subclasses set the error flag themselves while leaving every child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBraceExprLambda(ref LocationInfo locationInfo, bool isError) 
            : base(ref locationInfo, isError)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprBraceExprLambda(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SclSingleExprBraceExprLambda(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            
        }
        
        [ExcludeFromCodeCoverage]
        protected SclSingleExprBraceExprLambda(PlainAtom node)
            : base(node)
        {
        }
        #endregion
        
        #region Node getter
        
        /// <summary>
        /// Valid indexes are 0 to 2, matching SlotCount, and any other index throws
        /// ArgumentException. For example, index 1 returns ExprLambda.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(
                
                    Lbrace
                
                );
                case 1: return slot.Fill(
                
                    ExprLambda
                
                );
                case 2: return slot.Fill(
                
                    Rbrace
                
                );
            }
            
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion
        
        #region Replace infrastructure
        
        /// <summary>
        /// Unlike Copy, all three children, braces included, go through ctx.Apply before the new
        /// node is created.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateSingleExprBraceExprLambda(
                ctx.Apply(Lbrace),
                ctx.Apply(ExprLambda),
                ctx.Apply(Rbrace));
        }
        #endregion
        
        #region Builder
        
        /// <summary>
        /// Represents a builder of the <see cref="SclSingleExprBraceExprLambda" />
        ///  type
        /// </summary> 
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclSingleExprBraceExprLambda>
        {
            /// <summary>
            /// ExprLambda backing member
            /// </summary>
            private BaseBuilder.Member<SclExprLambda> exprLambda;
            
            /// <summary>
            /// Creates an instance of the <see cref="SclSingleExprBraceExprLambda.Builder" />
            ///  class
            /// </summary>
            /// <param name="origin">Copy origin node</param>
            public Builder(SclSingleExprBraceExprLambda origin = null) : base(origin)
            {
                // With an origin, the lambda slot starts with the origin's lambda. The origin's
                // braces are used later through Copy.
                if (!(origin is null))
                {
                    this.exprLambda.Value = origin.ExprLambda;
                }
            }
            
            public override int TypeId
            {
                get { return SclConstants.SingleExprBraceExprLambda; }
            }
            
            /// <summary>
            /// Get or set the ExprLambda value
            /// </summary>
            public SclExprLambda ExprLambda
            {
                get { return this.exprLambda.Value; }
                set 
                {
                    // Null is rejected whether or not an origin exists.
                    this.exprLambda.SetValue(value ?? throw new ArgumentNullException("value", "ExprLambda value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Allows for easy setting of nested builders for the ExprLambda node
            ///  property
            /// </summary>
            public TBuilder GetExprLambdaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclExprLambda
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder for the lambda slot, created by the factory and held in
                // the exprLambda member.
                return GetBuilder<SclExprLambda, TNode, TBuilder>(factory, ref this.exprLambda);
            }
            
            public void SetExprLambdaBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SclExprLambda
            {
                // Stores a builder in place of a finished node. Its result is obtained from the
                // member when BuildImpl calls GetValue.
                this.exprLambda.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy object to be used when the property slot ExprLambda is
            ///  needed
            /// </summary>
            public MemberProxy<SclExprLambda> GetExprLambdaSlot()
            {
                // The proxy gives by-reference access to the builder's exprLambda member.
                return CreateMemberProxy(this, builder => ref builder.exprLambda);
            }
            
            /// <summary>
            /// Has two paths. With an origin, it copies that node, keeping its braces. Without one,
            /// it passes only the lambda and the builder's Comments to
            /// SclEmit.Instance.SingleExprBraceExprLambda.
            /// </summary>
            protected override SclSingleExprBraceExprLambda BuildImpl()
            {
                if (!(Origin is null))
                {
                    return Origin.Copy(
                        this.exprLambda.GetValue()
                        , CopyTrackerToken
                    );
                }
                
                try
                {
                    return SclEmit.Instance.SingleExprBraceExprLambda(
                         this.exprLambda.GetValue(), Comments
                    );
                }
                catch (ArgumentNullException exception)
                {
                    // Turns a null-argument failure during creation into the exception from
                    // GetMissingMemberException.
                    throw GetMissingMemberException(exception);
                }
            }
        }
        #endregion
    }
}
