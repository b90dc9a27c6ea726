namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    ///Represents a list of expressions as in the elements of an array
    /// ExpressionList:
    ///    Tds_Left_Bracket NonEmpty_ExpressionList Tds_Right_Bracket
    ///
    ///NonEmpty_ExpressionList:
    ///    Expression_R NonEmpty_ExpressionList_1
    ///
    ///NonEmpty_ExpressionList_1:
    ///    EMPTY_37 | Tds_Comma Expression_R NonEmpty_ExpressionList_1
    ///
    /// where  {
    /// }
    /// where Expression_R:  {
    ///    Expression
    ///}
    /// where Expression:  {
    ///        Null
    ///    | tds_ident_id
    ///    | tds_ident
    ///    | tds_string
    ///    | tds_integer
    ///    | tds_float
    ///    | Function_call
    ///    | Expression Tds_Plus Expression_T
    ///    | Expression Tds_Dash Expression_T
    ///    | Expression_T Expression
    ///    | Expression Tds_Amp Expression_T
    ///    | Expression Tds_Pipe Expression_T
    ///    | Expression Tds_Pow Expression_T
    ///    | Expression Tds_Equal Expression_T
    ///    | Expression Tds_Eq Expression_T
    ///    | Expression Tds_Lt Expression_T
    ///    | Expression Tds_Gt Expression_T
    ///    | Expression Tds_Le Expression_T
    ///    | Expression Tds_Ge Expression_T
    ///    | Expression Tds_Asterisk Expression_T
    ///    | Expression Tds_Slash Expression_T
    ///    | Count_All
    ///    | Count
    ///    | Expression Tds_Is Tds_Null
    ///    | Expression Tds_Not Tds_Is Tds_Null
    ///    | Expression Tds_Not Tds_Equal Expression_T
    ///    | Expression Tds_Between Expression Tds_And Expression_T
    ///    | Expression Tds_Not Tds_Between Expression Tds_And Expression_T
    ///    | Expression Tds_Not Tds_Lt Expression_T
    ///    | Expression Tds_Not Tds_Gt Expression_T
    ///    | Tds_Dash Expression
    ///    | Expression Tds_Like Expression Output_Parameter
    ///    | Expression Tds_Like Expression
    ///    | Expression Tds_Not Tds_Like Expression Output_Parameter
    ///    | Expression Tds_Not Tds_Like Expression
    ///    | Tds_Exists Tds_Left_Paren sql_Query Tds_Right_Paren
    ///    | Case_Expression Order
    ///    | Tds_Left_Paren Expression Tds_Right_Paren
    ///    | Expression Tds_In Tds_Left_Paren Expression_Cs Tds_Right_Paren
    ///    | Expression Tds_Plus Expression_T1
    ///    | Expression Tds_Dash Expression_T1
    ///    | Expression Tds_Amp Expression_T1
    ///    | Expression Tds_Pipe Expression_T1
    ///    | Expression Tds_Pow Expression_T1
    ///    | Expression Tds_Equal Expression_T1
    ///    | Expression Tds_Eq Expression_T1
    ///    | Expression Tds_Lt Expression_T1
    ///    | Expression Tds_Gt Expression_T1
    ///    | Expression Tds_Le Expression_T1
    ///    | Expression Tds_Ge Expression_T1
    ///    | Expression Tds_Asterisk Expression_T1
    ///    | Expression Tds_Slash Expression_T1
    ///    | Expression Tds_Is Tds_Null
    ///    | Expression Tds_Not Tds_Is Tds_Null
    ///    | Expression Tds_Not Tds_Equal Expression_T1
    ///    | Expression Tds_Between Expression Tds_And Expression_T1
    ///    | Expression Tds_Not Tds_Between Expression Tds_And Expression_T1
    ///    | Expression Tds_Not Tds_Lt Expression_T1
    ///    | Expression Tds_Not Tds_Gt Expression_T1
    ///    | Expression Tds_Like Expression Output_Parameter
    ///    | Expression Tds_Like Expression
    ///    | Expression Tds_Not Tds_Like Expression Output_Parameter
    ///    | Expression Tds_Not Tds_Like Expression
    ///    | Expression Tds_In Tds_Left_Paren Expression_Cs Tds_Right_Paren
    ///    | Expression Tds_In Tds_Left_Paren Expression_1 sql_Query Tds_Right_Paren
    ///}
    /// where  {
    ///}
    /// where Expression_T:  {
    ///    Expression
    ///}
    /// where  {
    ///}
    /// where Expression_1:  {
    ///        Left_Paren
    ///    | Expression Left_Paren
    ///}
    /// where  {
    ///}
    /// where Expression_T1:  {
    ///    Expression
    ///}
    /// where  {
    ///}
    /// where Expression_Cs:  {
    ///    Expression_C
    ///    | Expression_Cs Tds_Comma Expression_C
    ///}
    /// where  {
    ///}
    /// where Expression_C:  {
    ///    Expression
    ///}
    /// where Expression_Cs_1:  {
    ///    Tds_Comma
    ///    | Expression_Cs_1 Tds_Comma
    ///}
    /// </summary>
    public class TdsExpressionList : TdsExpr, ITptAst
    {
        /// <summary>
        /// [Lbrack] member.
        /// </summary>
        public readonly TdsPunctuator Lbrack;
        
        /// <summary>
        /// [Literal] member.
        /// </summary>
        public readonly Sequence<TdsExpr, TdsComma> Literal;
        
        /// <summary>
        /// [Rbrack] member.
        /// </summary>
        public readonly TdsPunctuator Rbrack;
        
        /// <summary>
        /// The node name, when inlined in a node block.
        /// </summary>
        public const string NodeName = "ExpressionList";
        
        /// <summary>
        /// Lazily created on first read of Factory; concurrent first reads may each build one.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Serialization key for TdsExpressionList; changing it breaks reading earlier serialized
        /// trees.
        /// </summary>
        private const long uniqueKey = 639276723739090090L;
        
        /// <summary>
        /// Validates all three members before chaining. Only null is checked, so an empty sequence
        /// passes here even though the grammar requires at least one expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsExpressionList(TdsPunctuator lbrack, Sequence<TdsExpr, TdsComma> literal, TdsPunctuator rbrack) : 
                this(MemberValidation(lbrack, literal, rbrack) ? lbrack : default(TdsPunctuator), literal, rbrack, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsPunctuator lbrack, Sequence<TdsExpr, TdsComma> literal, TdsPunctuator rbrack)
        {
            if ((lbrack == null))
            {
                throw new System.ArgumentNullException("Lbrack", "TdsExpressionList must not contain null members.");
            }
            if ((literal == null))
            {
                throw new System.ArgumentNullException("Literal", "TdsExpressionList must not contain null members.");
            }
            if ((rbrack == null))
            {
                throw new System.ArgumentNullException("Rbrack", "TdsExpressionList must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Non-validating overload used by Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExpressionList(TdsPunctuator lbrack, Sequence<TdsExpr, TdsComma> literal, TdsPunctuator rbrack, int __filler) : 
                base(default(int))
        {
            this.Lbrack = lbrack;
            this.Literal = literal;
            this.Rbrack = rbrack;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdsExpressionList(TdsPunctuator lbrack, Sequence<TdsExpr, TdsComma> literal, TdsPunctuator rbrack, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(lbrack, literal, rbrack) ? lbrack : default(TdsPunctuator), literal, rbrack)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExpressionList(ref LocationInfo locationInfo, TdsPunctuator lbrack, Sequence<TdsExpr, TdsComma> literal, TdsPunctuator rbrack) : 
                base(ref locationInfo, false)
        {
            this.Lbrack = lbrack;
            this.Literal = literal;
            this.Rbrack = rbrack;
        }
        
        /// <summary>
        /// Error-node constructor; Lbrack, Literal and Rbrack stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExpressionList(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsExpressionList(Sequence<PlainAtom> text) : 
                base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExpressionList(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExpressionList(PlainAtom node) : 
                base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.ExpressionList;
            }
        }

        /// <summary>
        /// Slot 1 holds the whole separated sequence; the sequence fills the slot itself, commas
        /// included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lbrack);
                case 1:
                    return Literal.Fill(ref slot);
                case 2:
                    return slot.Fill(Rbrack);
                default:
                    throw new System.ArgumentException("Index out of bounds");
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
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdsExpressionList, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The brackets always come from this node; only the expression sequence can be swapped. A
        /// null argument keeps the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsExpressionList Copy(Sequence<TdsExpr, TdsComma> literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateExpressionList(this.Lbrack, literal ?? this.Literal, this.Rbrack);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, brackets included, is passed through the replacer, unlike Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateExpressionList(ctx.Apply(this.Lbrack), ctx.Apply(this.Literal), ctx.Apply(this.Rbrack));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExpressionList, Builder>
        {
            protected override TdsExpressionList CreateErrorNode(ref LocationInfo location)
            {
                return new TdsExpressionList(ref location);
            }
            
            protected override TdsExpressionList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsExpressionList(text);
            }
            
            public override Builder CreateBuilder(TdsExpressionList node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Abstract Semantic Tree node serializer
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsExpressionList>
        {
            public sealed override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The sequence sits between the two brackets in the stream; CreateObject reads them
            /// back in the same order.
            /// </summary>
            protected sealed override void WriteChildren(TdsExpressionList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lbrack);
                node.Literal.Serialize(ctx);
                ctx.Write(node.Rbrack);
            }
            
            protected sealed override TdsExpressionList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsExpressionList(((TdsPunctuator)(ctx.Read())), Sequence<TdsExpr, TdsComma>.Read(ctx), ((TdsPunctuator)(ctx.Read())), default(int));
            }
        }

        /// <summary>
        /// Fluent builder interface for <see cref="TdsExpressionList"/> nodes that allows you to construct
        /// a new node or to make transformations over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExpressionList>
        {
            /// <summary>
            /// Holds the plain sequence; literalBuilder, once created, takes priority over it in
            /// BuildImpl.
            /// </summary>
            private Sequence<TdsExpr, TdsComma> literal;
            
            /// <summary>
            /// Created lazily from literal; it is dropped whenever Literal is set, so edits made
            /// through an older builder are lost.
            /// </summary>
            private SequenceBuilder<TdsExpr, TdsComma> literalBuilder;
            
            public Builder(TdsExpressionList origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.literal = origin.Literal;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdsConstants.ExpressionList;
                }
            }
            
            /// <summary>
            /// Gets a sequence builder for child <see cref="Literal" />, transitioning any
            /// existing children into builders and wrapping others to make them into builders.
            /// </summary>
            /// <returns>A <see cref="SequenceBuilder{TNode, TBuilder}"/> that wraps the existing sequence.</returns>
            public SequenceBuilder<TdsExpr, TdsComma> LiteralBuilder
            {
                get
                {
                    // Wraps the current literal on first access, so edits through this builder
                    // start from the origin's expressions.
                    return this.literalBuilder ?? (this.literalBuilder = this.CreateSequenceBuilder(this.literal));
                }
            }
            
            public Sequence<TdsExpr, TdsComma> Literal
            {
                get
                {
                    return this.literal;
                }
                set
                {
                    this.literal = value;
                    this.SetModified();
                    // Cleared so BuildImpl uses the newly set sequence instead of a builder over
                    // the old one.
                    this.literalBuilder = null;
                }
            }
            
            /// <summary>
            /// Uses the sequence builder's result when one exists, else the raw sequence; with no
            /// origin a null sequence becomes a missing-member error.
            /// </summary>
            protected override TdsExpressionList BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy((this.literalBuilder?.Build() ?? this.literal), this.CopyTrackerToken);
                }
                try
                {
                    // The brackets are not held by the builder; ExpressionList supplies them for a
                    // new node and attaches the builder's comments.
                    return TdsEmit.Instance.ExpressionList((this.literalBuilder?.Build() ?? this.literal), this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
