using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Represents a list_comp element  : '[' named_expr for_if_clauses ']'
    /// </summary>
     /// <remarks>
     /// This class uses the following <see cref ="PyEmit">pseudo constructors</see>:
     /// <list type="bullet">
     /// <item> <description> For general uses in code: <see cref="PyEmit.CreateListComp(Snowflake.SnowConvert.Python.AST.PyPunctuator,Snowflake.SnowConvert.Python.AST.PyNamedExpr,Snowflake.SnowConvert.Python.AST.PyForIfClauses,Snowflake.SnowConvert.Python.AST.PyPunctuator)"/>   </description></item>
     /// </list>
     /// </remarks>
    public class PyListComp : PyCompound
    {
        ///<summary>Gets the value of Lbracket member.</summary>
        public readonly PyPunctuator Lbracket;
        ///<summary>Gets the value of NamedExpr member.</summary>
        public readonly PyNamedExpr NamedExpr;
        ///<summary>Gets the value of ForIfClauses member.</summary>
        public readonly PyForIfClauses ForIfClauses;
        ///<summary>Gets the value of Rbracket member.</summary>
        public readonly PyPunctuator Rbracket;
        ///<summary>The name of the node.</summary>
        public const string NodeName = "ListComp";

        /// <summary>
        /// Gets the name of this node. <seealso cref="Node.GetName()"/>
        /// </summary>
        public override string GetName()
        {
            // The node takes its name from the element expression, so the for/if clauses do not
            // affect GetName.
            return NamedExpr.GetName();
        }

        /// <summary>
        /// MemberValidation runs before any field is set and throws on the first null member;
        /// returning lbracket on success only lets the check sit inside the constructor-chaining
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket) : this(MemberValidation(lbracket, namedExpr, forIfClauses, rbracket) ? lbracket : null, namedExpr, forIfClauses, rbracket, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket)
        {
            // Members are checked in source order, so when several are null the exception names
            // the leftmost, Lbracket before NamedExpr and so on.
            var failingMember =  
                  lbracket == null ? nameof(Lbracket)  
                : namedExpr == null ? nameof(NamedExpr)  
                : forIfClauses == null ? nameof(ForIfClauses)  
                : rbracket == null ? nameof(Rbracket)  
                : null;
            if(failingMember!=null)
                throw new ArgumentNullException(failingMember, "PyListComp must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor sets fields without validation; the trailing int only tells its
        /// signature apart from the validating internal one, and the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket, int __filler) : base(0)
        {
            // Initialize members
            this.Lbracket = lbracket;
            this.NamedExpr = namedExpr;
            this.ForIfClauses = forIfClauses;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// Same validation as the four-argument constructor, but it also keeps the given source
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyListComp(PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lbracket, namedExpr, forIfClauses, rbracket) ? lbracket : null), namedExpr, forIfClauses, rbracket) {}

        [ExcludeFromCodeCoverage]
        protected PyListComp(ref LocationInfo locationInfo, PyPunctuator lbracket, PyNamedExpr namedExpr, PyForIfClauses forIfClauses, PyPunctuator rbracket) : base(ref locationInfo, false)
        {
            // Initialize members
            this.Lbracket = lbracket;
            this.NamedExpr = namedExpr;
            this.ForIfClauses = forIfClauses;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// These constructors leave members unset; those without an isError argument create error
        /// nodes, on which GetName throws because NamedExpr is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyListComp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal PyListComp(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal PyListComp(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected PyListComp(PlainAtom node) : base(node) {}

        /// <summary>
        /// Gets the type identifier of the node. <seealso cref="Node.AstType"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
           get 
            { 
                return PyConstants.ListComp;
            }
        }
        /// <summary>
        /// Gets the slot indicated by the index by filling the member slot reference
        /// </summary>       
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           // Slot order must match the serializer and the grammar '[' named_expr for_if_clauses
           // ']'; any index outside 0 to 3 throws.
           switch (index)
            {
            case 0: return slot.Fill(Lbracket);
            case 1: return slot.Fill(NamedExpr);
            case 2: return slot.Fill(ForIfClauses);
            case 3: return slot.Fill(Rbracket);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Gets the number of slots contained in this node. <seealso cref="Node.SlotCount"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
           // Must equal the number of cases in GetSlot.
           get{ return 4; }
        }
        /// <summary>
        /// Created lazily without locking; concurrent first access may build more than one factory,
        /// and the last one written is kept.
        /// </summary>
        private static Factory375 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyListComp, Builder> Factory
        {
            get { return factory ?? (factory = new Factory375()); }
        }

        /// <summary>
        /// Copies the current node replacing its specified non-null child members with a new value
        /// </summary>
        /// <remarks>
        /// If none of the specified members is different from the current, the copy operation will be optimized,
        /// i.e., will return the same node (itself). See the Copy of the node builder for a different behavior.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public PyListComp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Brackets always come from this node; a null argument keeps the current NamedExpr or
            // ForIfClauses.
            var newNode = PyEmit.Instance.CreateListComp(this.Lbracket, namedExpr ?? this.NamedExpr, forIfClauses ?? this.ForIfClauses, this.Rbracket);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }


        /// <summary>
        /// Copies this node replacing its children nodes with the nodes in the replacement context
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           // Every child, brackets included, passes through the replacement context and is
           // validated again, so a child mapped to null makes this throw.
           return PyEmit.Instance.CreateListComp(ctx.Apply(this.Lbracket), ctx.Apply(this.NamedExpr), ctx.Apply(this.ForIfClauses), ctx.Apply(this.Rbracket) 
                );
        }
        
        /// <summary>
        /// Error nodes built here skip MemberValidation and keep null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory375 : Factory<PyListComp, Builder>
        {
            protected override PyListComp CreateErrorNode(ref  LocationInfo location)
            {
                return new PyListComp(ref location);
            }
            protected override PyListComp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyListComp(text);
            }
            public override Builder CreateBuilder(PyListComp node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Found through MEF export; Key must differ from every other serializer's key, as the
        /// dictionary comprehension uses a different one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyListComp>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(PyListComp node, SerializerContext ctx)
            {
                // Write order is the read order in CreateObject; both must change together.
                ctx.Write(node.Lbracket);
                ctx.Write(node.NamedExpr);
                ctx.Write(node.ForIfClauses);
                ctx.Write(node.Rbracket);
            }
            protected override PyListComp CreateObject(SerializerContext ctx)
            {
                // The unvalidated constructor lets stored data with null children load without
                // throwing.
                return new PyListComp((PyPunctuator)ctx.Read(), (PyNamedExpr)ctx.Read(), (PyForIfClauses)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Identifies this node type in serialized data; changing it breaks reading trees already
        /// stored.
        /// </summary>
        private const long uniqueKey = 638309936253243140L;
        /// <summary>
        /// Represents a builder to help constructing a new node in a immutable-safe way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyListComp>
        {
           /// <summary>
           /// Only NamedExpr and ForIfClauses are copied from the origin; brackets are supplied at
           /// build time.
           /// </summary>
           public Builder(PyListComp origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.namedExpr.Value = origin.NamedExpr;
                    this.forIfClauses.Value = origin.ForIfClauses;
                }
            }
            public override int TypeId { get { return PyConstants.ListComp; } }
            private BaseBuilder.Member<PyNamedExpr> namedExpr;
            /// <summary>
            /// Gets or sets the property NamedExpr.
            /// </summary>
            public PyNamedExpr NamedExpr
            { 
                get
                {
                  return this.namedExpr.Value;
                } 
                set 
                {
                     
                     // Null is refused, so an unset member stays unset and is reported only when
                     // Build runs.
                     this.namedExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value),  "NamedExpr value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder child node NamedExpr or a new builder that can construct such member if no builder exists.
            /// </summary>
            public TBuilder GetNamedExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyNamedExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
                { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.namedExpr); }
            /// <summary>
            /// Establish a new parent-child relationship between the builders representing each node.
            /// </summary>
            public void SetNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyNamedExpr 
                { this.namedExpr.SetBuilder(builder, this); }
            /// <summary>
            /// Gets the MemberProxy object to provide by-reference edition to the member in the builder.
            /// </summary>
            public MemberProxy<PyNamedExpr> GetNamedExprSlot()
            {
                // The proxy edits the builder field by reference, not a copy.
                return CreateMemberProxy(this, (builder) => ref builder.namedExpr);
            }
            private BaseBuilder.Member<PyForIfClauses> forIfClauses;
            /// <summary>
            /// Gets or sets the property ForIfClauses.
            /// </summary>
            public PyForIfClauses ForIfClauses
            { 
                get
                {
                  return this.forIfClauses.Value;
                } 
                set 
                {
                     
                     this.forIfClauses.SetValue(value ?? throw new ArgumentNullException(nameof(value),  "ForIfClauses value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder child node ForIfClauses or a new builder that can construct such member if no builder exists.
            /// </summary>
            public TBuilder GetForIfClausesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyForIfClauses
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
                { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.forIfClauses); }
            /// <summary>
            /// Gets the builder child node ForIfClauses or a new builder that can construct such member if no builder exists.
            /// </summary>
            public PyForIfClauses.Builder GetForIfClausesBuilder() => GetForIfClausesBuilder(PyForIfClauses.Factory);
            /// <summary>
            /// Establish a new parent-child relationship between the builders representing each node.
            /// </summary>
            public void SetForIfClausesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyForIfClauses 
                { this.forIfClauses.SetBuilder(builder, this); }
            /// <summary>
            /// Gets the MemberProxy object to provide by-reference edition to the member in the builder.
            /// </summary>
            public MemberProxy<PyForIfClauses> GetForIfClausesSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.forIfClauses);
            }
            /// <summary>
            /// Builds an instance for type <see cref="PyListComp"/> copying the child members of the Origin when defined, and creates an error node
            ///  if a null member is setted
            /// </summary>
            protected override PyListComp BuildImpl()
            {
            // With an origin, the build goes through Copy, which returns the origin itself when no
            // child differs.
            if (Origin != null)
                return Origin.Copy(
                     this.namedExpr.GetValue()
                    , forIfClauses.Builder?.Build() ?? this.forIfClauses.Value
                    , this.CopyTrackerToken );
            try
            {
                // A pending ForIfClauses builder is built first and takes precedence over the
                // stored value.
                return PyEmit.Instance.ListComp(
                     this.namedExpr.GetValue()
                    , forIfClauses.Builder?.Build() ?? this.forIfClauses.Value
                    , this.Comments);
            }
            catch(ArgumentNullException ex) 
            { 
                // A null member found by validation is turned into the framework's missing-member
                // exception.
                throw GetMissingMemberException(ex);
            }
            }
            
        }
    }
}
