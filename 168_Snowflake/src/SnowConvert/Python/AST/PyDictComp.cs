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
    /// Represents a dict_comp element  : '{' kvpair for_if_clauses '}'
    /// </summary>
     /// <remarks>
     /// This class uses the following <see cref ="PyEmit">pseudo constructors</see>:
     /// <list type="bullet">
     /// <item> <description> For general uses in code: <see cref="PyEmit.CreateDictComp(Snowflake.SnowConvert.Python.AST.PyPunctuator,Snowflake.SnowConvert.Python.AST.PyKvpair,Snowflake.SnowConvert.Python.AST.PyForIfClauses,Snowflake.SnowConvert.Python.AST.PyPunctuator)"/>   </description></item>
     /// </list>
     /// </remarks>
    public class PyDictComp : PyCompound
    {
        ///<summary>Gets the value of Lbrace member.</summary>
        public readonly PyPunctuator Lbrace;
        ///<summary>Gets the value of Kvpair member.</summary>
        public readonly PyKvpair Kvpair;
        ///<summary>Gets the value of ForIfClauses member.</summary>
        public readonly PyForIfClauses ForIfClauses;
        ///<summary>Gets the value of Rbrace member.</summary>
        public readonly PyPunctuator Rbrace;
        ///<summary>The name of the node.</summary>
        public const string NodeName = "DictComp";

        /// <summary>
        /// Gets the name of this node. <seealso cref="Node.GetName()"/>
        /// </summary>
        public override string GetName()
        {
            // The node takes its name from the key-value pair, so two comprehensions with the same
            // pair report the same name whatever their clauses.
            return Kvpair?.GetName();
        }

        /// <summary>
        /// MemberValidation runs before any field is set and throws on the first null member;
        /// returning lbrace on success only lets the check sit inside the constructor-chaining
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace) : this(MemberValidation(lbrace, kvpair, forIfClauses, rbrace) ? lbrace : null, kvpair, forIfClauses, rbrace, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace)
        {
            // Members are checked in source order, so when several are null the exception names
            // the leftmost one, Lbrace before Kvpair and so on.
            var failingMember =  
                  lbrace == null ? nameof(Lbrace)  
                : kvpair == null ? nameof(Kvpair)  
                : forIfClauses == null ? nameof(ForIfClauses)  
                : rbrace == null ? nameof(Rbrace)  
                : null;
            if(failingMember!=null)
                throw new ArgumentNullException(failingMember, "PyDictComp must not contain null members.");
            return true;
        }

        /// <summary>
        /// This constructor sets fields without validation; the trailing int only tells its
        /// signature apart from the validating internal one, and the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace, int __filler) : base(0)
        {
            // Initialize members
            this.Lbrace = lbrace;
            this.Kvpair = kvpair;
            this.ForIfClauses = forIfClauses;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Same validation as the four-argument constructor, but it also keeps the given source
        /// location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDictComp(PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(lbrace, kvpair, forIfClauses, rbrace) ? lbrace : null), kvpair, forIfClauses, rbrace) {}

        [ExcludeFromCodeCoverage]
        protected PyDictComp(ref LocationInfo locationInfo, PyPunctuator lbrace, PyKvpair kvpair, PyForIfClauses forIfClauses, PyPunctuator rbrace) : base(ref locationInfo, false)
        {
            // Initialize members
            this.Lbrace = lbrace;
            this.Kvpair = kvpair;
            this.ForIfClauses = forIfClauses;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// These constructors create nodes with no members set; the ones without an isError
        /// argument mark an error node, so reading Kvpair on them yields null and GetName throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDictComp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        [ExcludeFromCodeCoverage]
        protected internal PyDictComp(Sequence<PlainAtom> text) : base(text) {}
        [ExcludeFromCodeCoverage]
        protected internal PyDictComp(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected PyDictComp(PlainAtom node) : base(node) {}

        /// <summary>
        /// Gets the type identifier of the node. <seealso cref="Node.AstType"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
           get 
            { 
                return PyConstants.DictComp;
            }
        }
        /// <summary>
        /// Gets the slot indicated by the index by filling the member slot reference
        /// </summary>       
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
           // Slot order must match WriteChildren and CreateObject in the serializer and the
           // grammar order '{' kvpair for_if_clauses '}'; index 4 or above, or any negative index,
           // throws.
           switch (index)
            {
            case 0: return slot.Fill(Lbrace);
            case 1: return slot.Fill(Kvpair);
            case 2: return slot.Fill(ForIfClauses);
            case 3: return slot.Fill(Rbrace);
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
        /// Created lazily on first access without locking; two threads racing here may each create
        /// a factory, and the last one written is kept.
        /// </summary>
        private static Factory374 factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<PyDictComp, Builder> Factory
        {
            get { return factory ?? (factory = new Factory374()); }
        }

        /// <summary>
        /// Copies the current node replacing its specified non-null child members with a new value
        /// </summary>
        /// <remarks>
        /// If none of the specified members is different from the current, the copy operation will be optimized,
        /// i.e., will return the same node (itself). See the Copy of the node builder for a different behavior.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public PyDictComp Copy(PyKvpair kvpair = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Braces always come from this node; only Kvpair and ForIfClauses can be replaced, and
            // a null argument keeps the current child.
            var newNode = PyEmit.Instance.CreateDictComp(this.Lbrace, kvpair ?? this.Kvpair, forIfClauses ?? this.ForIfClauses, this.Rbrace);
            // Records the copy relation with the given token source before the new node is handed
            // back.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }


        /// <summary>
        /// Copies this node replacing its children nodes with the nodes in the replacement context
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
           // Unlike Copy, every child, braces included, goes through the replacement context, and
           // the result is validated again, so a context that maps a child to null makes this
           // throw.
           return PyEmit.Instance.CreateDictComp(ctx.Apply(this.Lbrace), ctx.Apply(this.Kvpair), ctx.Apply(this.ForIfClauses), ctx.Apply(this.Rbrace) 
                );
        }
        
        /// <summary>
        /// Error nodes built here skip MemberValidation and leave members null, which is how a
        /// missing member is represented without throwing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory374 : Factory<PyDictComp, Builder>
        {
            protected override PyDictComp CreateErrorNode(ref  LocationInfo location)
            {
                return new PyDictComp(ref location);
            }
            protected override PyDictComp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDictComp(text);
            }
            public override Builder CreateBuilder(PyDictComp node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported through MEF so serializer discovery picks it up; Key must stay unique among
        /// serializers, or stored trees would not match the right type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDictComp>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(PyDictComp node, SerializerContext ctx)
            {
                // Write order is the read order in CreateObject; changing one without the other
                // misreads stored trees.
                ctx.Write(node.Lbrace);
                ctx.Write(node.Kvpair);
                ctx.Write(node.ForIfClauses);
                ctx.Write(node.Rbrace);
            }
            protected override PyDictComp CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so stored data with null children comes back
                // as a node with null members instead of throwing.
                return new PyDictComp((PyPunctuator)ctx.Read(), (PyKvpair)ctx.Read(), (PyForIfClauses)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Identifies this node type in serialized data; changing it breaks reading trees already
        /// stored.
        /// </summary>
        private const long uniqueKey = 638309936253242040L;
        /// <summary>
        /// Represents a builder to help constructing a new node in a immutable-safe way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDictComp>
        {
           /// <summary>
           /// Only the replaceable children are loaded from the origin; braces are not members of
           /// the builder and come from the origin or PyEmit at build time.
           /// </summary>
           public Builder(PyDictComp origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kvpair.Value = origin.Kvpair;
                    this.forIfClauses.Value = origin.ForIfClauses;
                }
            }
            public override int TypeId { get { return PyConstants.DictComp; } }
            private BaseBuilder.Member<PyKvpair> kvpair;
            /// <summary>
            /// Gets or sets the property Kvpair.
            /// </summary>
            public PyKvpair Kvpair
            { 
                get
                {
                  return this.kvpair.Value;
                } 
                set 
                {
                     
                     // Null is refused here, so a member can be cleared only by leaving it unset,
                     // which later surfaces as a missing-member error at build.
                     this.kvpair.SetValue(value ?? throw new ArgumentNullException(nameof(value),  "Kvpair value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder child node Kvpair or a new builder that can construct such member if no builder exists.
            /// </summary>
            public TBuilder GetKvpairBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKvpair
                where TBuilder : BaseBuilder, IAstBuilder<TNode> 
                { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.kvpair); }
            /// <summary>
            /// Establish a new parent-child relationship between the builders representing each node.
            /// </summary>
            public void SetKvpairBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: PyKvpair 
                { this.kvpair.SetBuilder(builder, this); }
            /// <summary>
            /// Gets the MemberProxy object to provide by-reference edition to the member in the builder.
            /// </summary>
            public MemberProxy<PyKvpair> GetKvpairSlot()
            {
                // Returns a proxy over the field by reference, so edits through it change this
                // builder's member directly.
                return CreateMemberProxy(this, (builder) => ref builder.kvpair);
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
            /// Builds an instance for type <see cref="PyDictComp"/> copying the child members of the Origin when defined, and creates an error node
            ///  if a null member is setted
            /// </summary>
            protected override PyDictComp BuildImpl()
            {
            // With an origin, the build goes through Copy, so when neither child changed the
            // origin node itself comes back unchanged.
            if (Origin != null)
                return Origin.Copy(
                     this.kvpair.GetValue()
                    , forIfClauses.Builder?.Build() ?? this.forIfClauses.Value
                    , this.CopyTrackerToken );
            try
            {
                // A pending child builder wins over a plain value; for Kvpair GetValue is expected
                // to do the same resolution.
                return PyEmit.Instance.DictComp(
                     this.kvpair.GetValue()
                    , forIfClauses.Builder?.Build() ?? this.forIfClauses.Value
                    , this.Comments);
            }
            catch(ArgumentNullException ex) 
            { 
                // The ArgumentNullException from validation is turned into the framework's
                // missing-member exception so callers see which member was never set.
                throw GetMissingMemberException(ex);
            }
            }
            
        }
    }
}
