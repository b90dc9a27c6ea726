/*
 * Defines the expression node that wraps one SclExpr1 plus leading newlines, with its factory,
 * serializer and mutable builder. The internal constructors check that neither member is null
 * before the protected field-setting constructors run. The filler-argument constructor skips that
 * check, and the serializer uses it. Children are exposed as two ordered slots, NewLines then
 * Expr, and the serializer writes and reads them in that same order. The Builder either edits an
 * existing node by copying its Origin or assembles a new node through SclEmit, turning a
 * null-member failure into the builder's missing-member exception.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// This class has code for an specific SnowConvert grammar rule.
    /// </summary>
    public class SclExprExpr1 : SclExpr
    {
        
        /// <summary>
        /// GetId, slot 1, Replace and serialization all read this wrapped expression. Validation
        /// keeps it non-null for nodes built through the internal constructors.
        /// </summary>
        public readonly SclExpr1 Expr;
        
        public new const string NodeName = "ExprExpr1";
        
        /// <summary>
        /// The Factory property creates this on its first read and reuses it afterwards.
        /// </summary>
        private static Factory126 factory;
        
        private const long uniqueKey = 637641280870968385L;
        
        /// <summary>
        /// Gets the identifier text of the expression.
        /// </summary>
        public override string GetId()
        {
            // Delegates to the wrapped expression, so the identifier is whatever SclExpr1 reports.
            return Expr.GetId();
        }
        
        /// <summary>
        /// Validation runs inside the constructor initializer, before any base constructor. It
        /// returns true, so the ternary passes newLines through unchanged; on a null member it
        /// throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage] // This is generated code
        internal SclExprExpr1(Sequence<SclPunctuator> newLines, SclExpr1 expr) : 
                this(SclExprExpr1.MemberValidation(newLines, expr) ? newLines : null, expr, 0)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        private static bool MemberValidation(Sequence<SclPunctuator> newLines, SclExpr1 expr)
        {
            // The exception names the first null member, and NewLines is checked before Expr. For
            // example, with both null the exception names NewLines.
            string memberName;
            if ((newLines == null))
            {
                memberName = "NewLines";
            }
            else
            {
                if ((expr == null))
                {
                    memberName = "Expr";
                }
                else
                {
                    // all valid
                    return true;
                }
            }
            // Reached only when one of the two checks above has set memberName.
            throw new ArgumentNullException(memberName, "SclExprExpr1 must not contain null members.");
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExprExpr1(Sequence<SclPunctuator> newLines, SclExpr1 expr, int __filler) : 
                base(newLines, 0)
        {
            // This path does no validation. The validating constructor calls it once its check has
            // passed, and the serializer calls it directly.
            Expr = expr;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        internal SclExprExpr1(Sequence<SclPunctuator> newLines, SclExpr1 expr, ref LocationInfo locationInfo) : 
                this(ref locationInfo, SclExprExpr1.MemberValidation(newLines, expr) ? newLines : null, expr)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExprExpr1(ref LocationInfo locationInfo, Sequence<SclPunctuator> newLines, SclExpr1 expr) : 
                base(ref locationInfo, newLines)
        {
            // Stores a node with position information; SclExpr marks it as not an error.
            Expr = expr;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExprExpr1(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected internal SclExprExpr1(Sequence<PlainAtom> text) : 
                base(text)
        {
        }
        
        /// <summary>
        /// Error-node form that takes only a location; Factory126.CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage] // This is generated code
        protected internal SclExprExpr1(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected SclExprExpr1(PlainAtom node) : 
                base(node)
        {
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override int AstType
        {
            get
            {
                return SclConstants.ExprExpr1;
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes must match SlotCount: 0 is NewLines and 1 is Expr, and any other index
            // throws.
            if ((index == 0))
            {
                return NewLines.Fill(ref slot);
            }
            if ((index == 1))
            {
                return slot.Fill(Expr);
            }
            // Unreachable
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of indexes that GetSlot handles.
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public static global::Zenletia.Common.AST.Factory<SclExprExpr1, SclExprExpr1.Builder> Factory
        {
            get
            {
                // Created lazily on first access; later calls return the same Factory126.
                if ((SclExprExpr1.factory == null))
                {
                    factory = new Factory126();
                }
                return factory;
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override SclExpr CopyExpr(Sequence<SclPunctuator> newLines, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passes only newLines, so Copy's null default for expr keeps this node's Expr.
            return this.Copy(newLines, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public SclExprExpr1 Copy(Sequence<SclPunctuator> newLines = default(Sequence<SclPunctuator> ), SclExpr1 expr = default(SclExpr1), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's value. For example, Copy(expr: e) keeps NewLines
            // and swaps in e. The result is a new node from SclEmit; this node is not changed.
            SclExprExpr1 result = SclEmit.Instance.CreateExprExpr1((newLines ?? NewLines), (expr ?? Expr));
            // Links the new node to this one through TrackCopy, passing along the optional tracker
            // source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Builds a new node from the results of applying the context to each child, in slot
            // order.
            return SclEmit.Instance.CreateExprExpr1(ctx.Apply(NewLines), ctx.Apply(Expr));
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        private class Factory126 : Factory<SclExprExpr1, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the error-form constructors, which set neither
            /// NewLines nor Expr.
            /// </summary>
            protected override SclExprExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclExprExpr1(ref location);
            }
            
            protected override SclExprExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclExprExpr1(text);
            }

            public override SclExprExpr1.Builder CreateBuilder(SclExprExpr1 node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclExprExpr1>
        {
            public override long Key
            {
                get
                {
                    // A fixed key that ties serialized data to this node type.
                    return SclExprExpr1.uniqueKey;
                }
            }
            
            protected override void WriteChildren(SclExprExpr1 node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject: NewLines first, then
                // Expr.
                node.NewLines.Serialize(ctx);
                ctx.Write(node.Expr);
            }

            protected override SclExprExpr1 CreateObject(SerializerContext ctx)
            {
                // Reads in the same order and uses the filler constructor, so MemberValidation
                // does not run on the members read back.
                return new SclExprExpr1(Sequence<SclPunctuator>.Read(ctx), ((SclExpr1)(ctx.Read())), 0);
            }
        }
        
        [ExcludeFromCodeCoverage] // This is generated code
        public new class Builder : CompoundBuilder<SclExprExpr1>
        {
            
            private Sequence<SclPunctuator> newLines;
            
            /// <summary>
            /// Optional editor for the sequence. When it exists, BuildImpl uses its result instead
            /// of newLines.
            /// </summary>
            private SequenceBuilder<SclPunctuator> newLinesBuilder;
            
            /// <summary>
            /// Holds the Expr value or a child builder set through SetExprBuilder; BuildImpl reads
            /// it through GetValue.
            /// </summary>
            private Member<SclExpr1> expr;
            
            public Builder(SclExprExpr1 origin = null) : 
                    base(origin)
            {
                // Without an origin, both members start unset.
                if ((origin != null))
                {
                    newLines = origin.NewLines;
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SclConstants.ExprExpr1;
                }
            }
            
            public SequenceBuilder<SclPunctuator> NewLinesBuilder
            {
                get
                {
                    // Created from the current newLines on first access and then kept, so repeated
                    // edits go to one sequence builder.
                    return (newLinesBuilder ?? (newLinesBuilder = this.CreateSequenceBuilder(newLines)));
                }
            }
            
            public Sequence<SclPunctuator> NewLines
            {
                get
                {
                    return newLines;
                }
                set
                {
                    newLines = value;
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use this assigned value rather
                    // than edits made before it.
                    newLinesBuilder = null;
                }
            }
            
            public SclExpr1 Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected here at once rather than at build time.
                    expr.SetValue((value ?? throw new ArgumentNullException("value", "Expr value can't be null.")), this);
                }
            }
            
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SclExpr1
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a builder for the Expr member from the given factory, using the shared
                // base-builder logic on the expr field by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr1, TNode, TBuilder>(factory, ref expr);
            }
            
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SclExpr1
            {
                expr.SetBuilder(builder, this);
            }
            
            public MemberProxy<SclExpr1> GetExprSlot()
            {
                // The member accessor is created on the first call and cached in
                // ExprAccessorCache.Accessor, which every later builder then reuses.
                return BaseBuilder.CreateMemberProxy(this, SclExprExpr1.Builder.ExprAccessorCache.Accessor ?? (SclExprExpr1.Builder.ExprAccessorCache.Accessor = new BaseBuilder.MemberAccessor<global::Snowflake.SnowConvert.Scala.AST.SclExpr1, SclExprExpr1.Builder>(SclExprExpr1.Builder.ExprAccessorCache.Instance.GetExpr)));
            }

            protected override SclExprExpr1 BuildImpl()
            {
                // When editing an existing node, the origin is copied with the builder's member
                // values and its copy-tracker token.
                if ((Origin != null))
                {
                    return Origin.Copy((newLinesBuilder?.Build() ?? newLines), expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // The argument order here is expr first, then newLines.
                    return SclEmit.Instance.ExprExpr1(expr.GetValue(), (newLinesBuilder?.Build() ?? newLines));
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-member failure into the builder's own missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
            
            [Serializable]
            internal sealed class ExprAccessorCache
            {
                
                public static MemberAccessor<Snowflake.SnowConvert.Scala.AST.SclExpr1, SclExprExpr1.Builder> Accessor;
                public static readonly SclExprExpr1.Builder.ExprAccessorCache Instance = new SclExprExpr1.Builder.ExprAccessorCache();

                /// <summary>
                /// Returns the builder's expr field by reference, so the member proxy reads and
                /// writes it in place.
                /// </summary>
                internal ref Member<Snowflake.SnowConvert.Scala.AST.SclExpr1> GetExpr(SclExprExpr1.Builder builder)
                {
                    return ref builder.expr;
                }
            }
        }
    }
}
