/*
 * Represents one named window definition in the SQL syntax tree as an immutable node with three
 * children: a name, the AS keyword and a window specification. Checked constructors reject null
 * children and then delegate to unchecked constructors that store the fields, while the other
 * constructors build error placeholders from a location or raw text. GetSlot and SlotCount expose
 * the children by index, and Copy and Replace produce new nodes through SqlEmit. The nested
 * Serializer writes and reads the children in one fixed order. The mutable Builder edits only the
 * name and the specification, so the keyword comes either from the origin node or from SqlEmit.
 */
#pragma warning disable 169
#pragma warning disable 162

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlWindowDefinition : SqlCompound
    {
        /// <summary>
        /// Slot 0; non-null on every node made through the checked constructors.
        /// </summary>
        public readonly SqlName WindowName;
        /// <summary>
        /// Slot 1; Copy and the Builder never change it, and only Replace can substitute it through
        /// the replacer context.
        /// </summary>
        public readonly SqlKeyword Aas;
        /// <summary>
        /// Slot 2.
        /// </summary>
        public readonly SqlWindowSpecification Specification;
        public const string NodeName = "WindowDefinition";
        /// <summary>
        /// Filled on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723486584982L;

        /// <summary>
        /// The conditional runs MemberValidation before the storing constructor is reached, so a
        /// null child throws instead of yielding a half-filled node; because validation either
        /// throws or returns true, windowName is always the value passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowDefinition(SqlName windowName, SqlKeyword aas, SqlWindowSpecification specification) : 
            this(MemberValidation(windowName, aas, specification) ? windowName : default, aas, specification, 0)
        {
        }
        
        /// <summary>
        /// Only the first null member is reported, checked in the order WindowName, Aas,
        /// Specification; for example, with windowName and aas both null the exception's parameter
        /// name is WindowName. It returns true so it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName windowName, SqlKeyword aas, SqlWindowSpecification specification)
        {
            string? nullMember = 
                windowName == null? "WindowName" :
                aas == null? "Aas" :
                specification == null? "Specification" :
                null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "SqlWindowDefinition must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// This constructor skips validation, and __filler is unused apart from giving it a
        /// distinct signature. Serializer.CreateObject calls it directly, so deserialized children
        /// are stored without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowDefinition(SqlName windowName, SqlKeyword aas, SqlWindowSpecification specification, int __filler) : 
            base(0)
        {
            this.WindowName = windowName;
            this.Aas = aas;
            this.Specification = specification;
        }
        
        
        /// <summary>
        /// This is the checked variant that also records the source location; validation runs
        /// before delegating, as in the first constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWindowDefinition(SqlName windowName, SqlKeyword aas, SqlWindowSpecification specification, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(windowName, aas, specification) ? windowName : default, aas, specification)
        {
        }
        
        /// <summary>
        /// The node is marked as not being an error node by passing isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowDefinition(ref LocationInfo locationInfo, SqlName windowName, SqlKeyword aas, SqlWindowSpecification specification) : 
            base(ref locationInfo, false)
        {
            this.WindowName = windowName;
            this.Aas = aas;
            this.Specification = specification;
        }

        /// <summary>
        /// All three children stay null; only subclasses can reach this constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWindowDefinition(ref LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text with all children null; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowDefinition(Sequence<PlainAtom> text) : 
            base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location: isError is always true and the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlWindowDefinition(ref LocationInfo locationInfo) : 
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SqlWindowDefinition(PlainAtom node) : 
            base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.WindowDefinition;
            }
        }
        
        /// <summary>
        /// Maps an index to its child in source order, so index 1 fills the slot with Aas, and
        /// index 3 or -1 throws ArgumentException. The cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.WindowName);
                case 1:
                    return slot.Fill(this.Aas);
                case 2:
                    return slot.Fill(this.Specification);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Equals the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The null-coalescing assignment creates the factory once; every later read returns that
        /// same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlWindowDefinition, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments yields a node with
        /// the same children. Copy(specification: s) keeps WindowName and Aas and swaps only the
        /// specification. Aas cannot be replaced here. The new node is registered through TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWindowDefinition Copy(SqlName? windowName = null, SqlWindowSpecification? specification = null, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copyResult = SqlEmit.Instance.CreateWindowDefinition(windowName ?? this.WindowName, this.Aas, specification ?? this.Specification);
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }
        
        /// <summary>
        /// Every child, including Aas, passes through the replacer context, and the results form a
        /// new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            
            return SqlEmit.Instance.CreateWindowDefinition(ctx.Apply(this.WindowName), ctx.Apply(this.Aas), ctx.Apply(this.Specification));
        }

        /// <summary>
        /// Supplies the error placeholders and builders behind the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWindowDefinition, Builder>
        {
            protected override SqlWindowDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SqlWindowDefinition(ref location);
            }
            
            protected override SqlWindowDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlWindowDefinition(text);
            }
            
            public override Builder CreateBuilder(SqlWindowDefinition node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Made discoverable as an ISerializerDelegate through the MEF Export attribute.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWindowDefinition>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children are written in slot order, and CreateObject reads them back in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SqlWindowDefinition node, SerializerContext ctx)
            {
                ctx.Write<SqlName>(node.WindowName);
                ctx.Write<SqlKeyword>(node.Aas);
                ctx.Write<SqlWindowSpecification>(node.Specification);
            }
            
            /// <summary>
            /// C# evaluates arguments left to right, so the three Read calls follow the order of
            /// WriteChildren. The unchecked constructor is used, so null children are not rejected
            /// here.
            /// </summary>
            protected override SqlWindowDefinition CreateObject(SerializerContext ctx)
            {
                return new SqlWindowDefinition((SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlWindowSpecification)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// A mutable class used to build a new <see cref="SqlWindowDefinition"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWindowDefinition>
        {
            /// <summary>
            /// There is no member for Aas; the keyword comes from the origin or from SqlEmit when
            /// building.
            /// </summary>
            private Member<SqlName> windowName;
            private Member<SqlWindowSpecification> specification;

            /// <summary>
            /// With an origin, both members start as that node's children; without one, they start
            /// empty.
            /// </summary>
            public Builder(SqlWindowDefinition? origin = default) : 
                base(origin)
            {
                if (origin != null)
                {
                    this.windowName.Value = origin.WindowName;
                    this.specification.Value = origin.Specification;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.WindowDefinition;
                }
            }
            
            public SqlName WindowName
            {
                get
                {
                    return this.windowName.Value;
                }
                set
                {
                    // Null is rejected here, so a member can be missing only if it was never set.
                    this.windowName.SetValue(value ?? throw new ArgumentNullException("value", "WindowName value can't be null."), this);
                }
            }
            
            /// <summary>
            /// The child builder is created through factory and bound by reference to the
            /// windowName member.
            /// </summary>
            public TBuilder GetWindowNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.windowName);
            }
            
            public void SetWindowNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.windowName.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlName> GetWindowNameSlot()
            {
                // The static lambda returns a ref to the field, which gives the proxy access to
                // the member storage without capturing this builder.
                return CreateMemberProxy<Builder, SqlName>(this, static (Builder builder) => ref builder.windowName);
            }
            
            public SqlWindowSpecification Specification
            {
                get
                {
                    return this.specification.Value;
                }
                set
                {
                    this.specification.SetValue(value ?? throw new ArgumentNullException("value", "Specification value can't be null."), this);
                }
            }
            
            public TBuilder GetSpecificationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWindowSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlWindowSpecification, TNode, TBuilder>(factory, ref this.specification);
            }
            
            public void SetSpecificationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWindowSpecification
            {
                this.specification.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlWindowSpecification> GetSpecificationSlot()
            {
                return CreateMemberProxy<Builder, SqlWindowSpecification>(this, static (Builder builder) => ref builder.specification);
            }
            
            /// <summary>
            /// With an origin, the node is built through Origin.Copy, so Aas carries over and
            /// CopyTrackerToken tracks the copy. Without one, SqlEmit.WindowDefinition builds the
            /// node and receives Comments. For the specification, a pending child builder's output
            /// takes priority over the stored value.
            /// </summary>
            protected override SqlWindowDefinition BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(this.windowName.GetValue(), this.specification.Builder?.Build() ?? this.specification.Value, this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.WindowDefinition(this.windowName.GetValue(), this.specification.Builder?.Build() ?? this.specification.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                     // A null member reaching SqlEmit surfaces as ArgumentNullException and is
                     // converted here; the origin path has no such conversion.
                     throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
