/*
 * Represents the parenthesized argument of a cast: a left parenthesis, the argument value and a
 * right parenthesis, exposed as slots 0 to 2 in that order. The validating constructors reject any
 * null member and name the first one found, while the filler constructor used by deserialization
 * stores members unchecked. Only the value can be replaced through Copy and the Builder; on copy
 * the parentheses are carried over from the existing node. Replace, Copy and BuildImpl all create
 * new nodes through TdEmit.Instance, and the serializer writes and reads the three children in the
 * same order.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using global::System;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Collections.Immutable;
    using global::System.Linq;
    using global::System.Text;

    using global::System.ComponentModel.Composition;

    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;

    using global::Zenletia.Common.Serialization;
    using Zenletia.Common;
    
    
    public partial class TdCastArgument : SqlCompound, IT12DataAst
    {
        /// <summary>
        /// The new modifier hides the inherited NodeName, giving this node its own name.
        /// </summary>
        public new const string NodeName = "CastArgument";
        
        /// <summary>
        /// Opening parenthesis token, slot 0; Copy always reuses it.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// Value inside the parentheses, slot 1, and the only member that Copy and the Builder can
        /// change.
        /// </summary>
        public readonly TdCastArgumentValue CastNode;
        
        /// <summary>
        /// Closing parenthesis, slot 2; like Lpar, Copy reuses it.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        
        private static readonly Nil InitToken;
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned by Serializer.Key for every TdCastArgument.
        /// </summary>
        private const long uniqueKey = 639276723623420444L;
        
        /// <summary>
        /// Validation runs in the constructor initializer, so nothing is stored when a member is
        /// null; the true result lets lpar pass through.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCastArgument(SqlPunctuator lpar, TdCastArgumentValue castNode, SqlPunctuator rpar) : 
                this(MemberValidation(lpar, castNode, rpar) ? lpar : null, castNode, rpar, 0)
        {
        }
        
        /// <summary>
        /// The casts to object force a reference comparison, so no == overload on these types is
        /// used. Checks run Lpar, CastNode, Rpar, so if lpar and rpar are both null the exception
        /// names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlPunctuator lpar, TdCastArgumentValue castNode, SqlPunctuator rpar)
        {
            string memberName = ((object)(lpar) == null) ? "Lpar" : ((object)(castNode) == null) ? "CastNode" : ((object)(rpar) == null) ? "Rpar" : null;
            if ((memberName != null))
            {
                string exceptionMessage = "TdCastArgument must not contain null members.";
                throw new ArgumentNullException(memberName, exceptionMessage);
            }
            return true;
        }
        
        /// <summary>
        /// Unchecked store used by the serializer; the int parameter only separates this overload
        /// from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCastArgument(SqlPunctuator lpar, TdCastArgumentValue castNode, SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.CastNode = castNode;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Validates like the first constructor, then passes the location to the base with the
        /// error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdCastArgument(SqlPunctuator lpar, TdCastArgumentValue castNode, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(lpar, castNode, rpar) ? lpar : null, castNode, rpar)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdCastArgument(ref LocationInfo locationInfo, SqlPunctuator lpar, TdCastArgumentValue castNode, SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.CastNode = castNode;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Leaves all three members null and passes isError to the base.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdCastArgument(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal TdCastArgument(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error-node constructor used by NodeFactory; it sets the error flag and leaves all
        /// members null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdCastArgument(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected TdCastArgument(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.CastArgument;
            }
        }
        
        /// <summary>
        /// Index 0 is Lpar, 1 is CastNode and 2 is Rpar; any other index throws, which keeps this
        /// in step with SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return slot.Fill(this.CastNode);
                case 2:
                    return slot.Fill(this.Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Creates the factory on first access and reuses it afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<TdCastArgument, Builder> Factory
        {
            get
            {
                return (factory != null) ? factory : (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Only castNode can be overridden, and null keeps this.CastNode. Lpar and Rpar are passed
        /// as they are, so a copy shares the same punctuator objects.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdCastArgument Copy(TdCastArgumentValue castNode = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            global::Miberia.T12Data.Sql.Ast.TdCastArgument copy = TdEmit.Instance.CreateCastArgument(this.Lpar, castNode ?? this.CastNode, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Unlike Copy, this passes all three children through ctx, so the parentheses can be
        /// replaced too.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCastArgument(ctx.Apply(this.Lpar), ctx.Apply(this.CastNode), ctx.Apply(this.Rpar));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Copies the shared token once, before any instance is created or static member is used.
        /// </summary>
        static TdCastArgument()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Its error nodes come from the constructors that leave all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private sealed class NodeFactory : Factory<TdCastArgument, Builder>
        {
            protected override TdCastArgument CreateErrorNode(ref LocationInfo location)
            {
                return new TdCastArgument(ref location);
            }

            protected override TdCastArgument CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCastArgument(text);
            }
            
            public override Builder CreateBuilder(TdCastArgument node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// The Export attribute lets MEF discover this serializer through ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCastArgument>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The order Lpar, CastNode, Rpar must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdCastArgument node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                ctx.Write(node.CastNode);
                ctx.Write(node.Rpar);
            }
            
            protected override TdCastArgument CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three Read calls consume the
                // children in write order; the filler constructor skips validation.
                return new TdCastArgument(((SqlPunctuator)(ctx.Read())), ((TdCastArgumentValue)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), 0);
            }
        }
        
        /// <summary>
        /// Only the value is tracked, so the parentheses cannot be set through this builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdCastArgument>
        {
            private Member<TdCastArgumentValue> castNode;
            
            public Builder(TdCastArgument origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.castNode.Value = origin.CastNode;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.CastArgument;
                }
            }
            
            public TdCastArgumentValue CastNode
            {
                get
                {
                    return this.castNode.Value;
                }
                set
                {
                    // A null value is rejected here, which keeps the member non-null before
                    // building.
                    this.castNode.SetValue(value ?? throw new System.ArgumentNullException("value", "CastNode value can't be null."), this);
                }
            }
            
            public TBuilder GetCastNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdCastArgumentValue where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<TdCastArgumentValue, TNode, TBuilder>(factory, ref this.castNode);
            }
            
            public void SetCastNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdCastArgumentValue
            {
                this.castNode.SetBuilder(builder, this);
            }
            
            public MemberProxy<TdCastArgumentValue> GetCastNodeSlot()
            {
                // The ref-returning lambda lets the proxy act on this builder's castNode slot
                // directly.
                return CreateMemberProxy(this, (Builder builder) => ref builder.castNode);
            }
            
            /// <summary>
            /// With an origin, Copy keeps the origin's parentheses, and a null GetValue keeps its
            /// value too. Without one, only the value and the builder's Comments are passed to
            /// TdEmit.Instance.CastArgument, and an ArgumentNullException for a missing member
            /// becomes the builder's missing-member exception.
            /// </summary>
            protected override TdCastArgument BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.castNode.GetValue(), this.CopyTrackerToken);
                }
                global::Miberia.T12Data.Sql.Ast.TdCastArgument created;
                try
                {
                    created = TdEmit.Instance.CastArgument(this.castNode.GetValue(), this.Comments);
                }
                catch (System.ArgumentNullException exception)
                {
                    throw this.GetMissingMemberException(exception);
                }
                return created;
            }
        }
    }
}
