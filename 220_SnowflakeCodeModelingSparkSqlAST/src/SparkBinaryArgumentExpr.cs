/*
 * Represents a Spark SQL argument node that pairs a Label expression with an ArgumentValue
 * expression, and provides its construction, traversal, rewrite, copy, serialization and builder
 * paths. Internal constructors check both children for null and then chain to protected
 * constructors that only assign fields. Error and deserialization constructors leave the children
 * unset. Traversal exposes the children as slots 0 and 1, Replace and Copy rebuild the node
 * through SparkEmit, and the Serializer writes and reads the children in one fixed order. The
 * nested Builder holds each child in a Member field and builds a node in BuildImpl, either by
 * copying its origin or by emitting a new node.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using Miberia.Assessment.AssessmentMode.Attributes;

    [CategoryAttribute("Common Clause", true, false)]
    [GrammarElementAttribute("BINARY", true, false)]
    public class SparkBinaryArgumentExpr : Miberia.AnsiSql.AST.SqlArgumentBase
    {
        
        /// <summary>Field corresponding to Label.</summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr Label;
        
        /// <summary>Field corresponding to ArgumentValue.</summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr ArgumentValue;
        
        /// <summary>Name of the node.</summary>
        public const string NodeName = "BinaryArgumentExpr";
        
        /// <summary>Initialization token for the node.</summary>
        private static readonly Zenletia.Common.Nil InitToken;
        
        /// <summary>Unique key of the node (used for serialization).</summary>
        private const long uniqueKey = 638507759949873900L;
        
        /// <summary>Precedence of the node.</summary>
        protected override Miberia.AnsiSql.AST.Precedence Precedence
        {
            get
            {
                // Fixed at Unary for every instance, whatever the children are.
                return Miberia.AnsiSql.AST.Precedence.Unary;
            }
        }
        
        /// <summary>Constructor. Accepts only non-null children.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SparkBinaryArgumentExpr(Miberia.AnsiSql.AST.SqlExpr label, Miberia.AnsiSql.AST.SqlExpr argumentValue) : 
                this(MemberValidation(label, argumentValue) ? label : null, argumentValue, 0)
        {
        }
        
        /// <summary>Member null-ness validation.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlExpr label, Miberia.AnsiSql.AST.SqlExpr argumentValue)
        {
            // Label is checked before ArgumentValue, so when both are null the exception names
            // Label. For example, label = null with argumentValue = x gives ParamName "Label", and
            // label = x with argumentValue = null gives "ArgumentValue".
            string nullMember = label == null ? "Label" : argumentValue == null ? "ArgumentValue" : null;
            if ((nullMember != null))
            {
                // This method runs inside the constructor initializer, before any base
                // constructor, so throwing here stops construction and the validating constructors
                // never yield a node with a null child.
                throw new System.ArgumentNullException(nullMember, "SparkBinaryArgumentExpr must not contain null members.");
            }
            // Returns true whenever it is reached. Callers use it in a conditional only so the
            // check can run inside a constructor initializer, and the ": null" branch there is
            // never taken.
            return true;
        }
        
        /// <summary>Constructor. If you wish to define your own constructor, it <i>must</i> have the same signature.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryArgumentExpr(Miberia.AnsiSql.AST.SqlExpr label, Miberia.AnsiSql.AST.SqlExpr argumentValue, int __filler) : 
                base(0)
        {
            // Reads InitToken, which the static constructor copies from SparkLanguageServices;
            // every instance constructor in this class repeats the same read.
            _ = InitToken;
            // There is no null check here because the Serializer also uses this constructor. The
            // int filler only makes its signature differ from the validating two-argument
            // constructor.
            this.Label = label;
            this.ArgumentValue = argumentValue;
        }
        
        /// <summary>Constructor. Accepts only non-null children.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        internal SparkBinaryArgumentExpr(Miberia.AnsiSql.AST.SqlExpr label, Miberia.AnsiSql.AST.SqlExpr argumentValue, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(label, argumentValue) ? label : null, argumentValue)
        {
        }
        
        /// <summary>Constructor. If you wish to define your own constructor, it <i>must</i> have the same signature.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryArgumentExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlExpr label, Miberia.AnsiSql.AST.SqlExpr argumentValue) : 
                base(ref locationInfo, false)
        {
            // Same assignments as the filler constructor, but the base receives the source
            // location with isError false. Any null check is left to the internal caller.
            _ = InitToken;
            this.Label = label;
            this.ArgumentValue = argumentValue;
        }
        
        /// <summary>Constructor for error node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryArgumentExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            // Error nodes keep Label and ArgumentValue null, so code that reads an error node's
            // children must expect null.
            _ = InitToken;
        }
        
        /// <summary>Constructor for error node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SparkBinaryArgumentExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            // Builds an error node from raw text atoms; the children stay null, as in the
            // location-based error constructor.
            _ = InitToken;
        }
        
        /// <summary>Constructor for error node (called by the factory).</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected internal SparkBinaryArgumentExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            // Passes isError true; this is the constructor Factory1128 uses to make an error node
            // from a location.
            _ = InitToken;
        }
        
        /// <summary>Constructor for deserialization.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected SparkBinaryArgumentExpr(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            // Deserialization entry from a PlainAtom; the children are not assigned here.
            _ = InitToken;
        }
        
        /// <summary>ID of the node.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int AstType
        {
            get
            {
                // Same id that Builder.TypeId returns, so a builder and the nodes it builds report
                // one type.
                return SparkConstants.BinaryArgumentExpr;
            }
        }
        
        /// <summary>Child-getter.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot order is Label at 0 and ArgumentValue at 1. It must agree with SlotCount, the
            // Serializer's write order and the order Replace uses.
            if ((index == 0))
            {
                return slot.Fill(this.Label);
            }
            if ((index == 1))
            {
                return slot.Fill(this.ArgumentValue);
            }
            // Any index other than 0 or 1, negatives included, is rejected.
            throw new System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>Slot count.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override int SlotCount
        {
            get
            {
                // Must stay equal to the number of indexes GetSlot accepts.
                return 2;
            }
        }
        
        /// <summary>Replacer.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context first, then a new node is created from
            // the results; this node is not modified.
            return SparkEmit.Instance.CreateBinaryArgumentExpr(ctx.Apply(this.Label), ctx.Apply(this.ArgumentValue));
        }
        
        /// <summary>Gets the owner of this instance.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                // Every node of this type reports the single SparkLanguageServices instance as its
                // owner.
                return SparkLanguageServices.Instance;
            }
        }
        
        /// <summary>Static constructor.</summary>
        static SparkBinaryArgumentExpr()
        {
            // Runs once, before the first instance is created or a static member is used, and
            // copies the shared token from SparkLanguageServices.
            InitToken = SparkLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Supplies error nodes and builders for this type to the generic Factory. Both error
        /// overloads go to constructors that leave the children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        private class Factory1128 : Zenletia.Common.AST.Factory<SparkBinaryArgumentExpr, SparkBinaryArgumentExpr.Builder>
        {
            protected override SparkBinaryArgumentExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SparkBinaryArgumentExpr(ref location);
            }
            
            protected override SparkBinaryArgumentExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SparkBinaryArgumentExpr(text);
            }
            
            public override SparkBinaryArgumentExpr.Builder CreateBuilder(SparkBinaryArgumentExpr node)
            {
                return new SparkBinaryArgumentExpr.Builder(node);
            }
        }
        
        /// <summary>Serializer class.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SparkBinaryArgumentExpr>
        {
            public override long Key
            {
                get
                {
                    // Identifies this node type in serialized data, so it must stay unique among
                    // node types and unchanged for data already written.
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(SparkBinaryArgumentExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Label is written first and ArgumentValue second; CreateObject reads them back in
                // the same order.
                ctx.Write(node.Label);
                ctx.Write(node.ArgumentValue);
            }
            
            protected override SparkBinaryArgumentExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read becomes label and the
                // second argumentValue. The filler constructor skips the null check.
                return new SparkBinaryArgumentExpr(((Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlExpr)(ctx.Read())), 0);
            }
        }
        
        /// <summary>Factory singleton.</summary>
        private static Factory1128 factory;
        
        /// <summary><see cref="Factory"/> singleton.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public static Zenletia.Common.AST.Factory<SparkBinaryArgumentExpr, SparkBinaryArgumentExpr.Builder> Factory
        {
            get
            {
                // Created on first access and reused afterwards.
                return (factory ?? (factory = new Factory1128()));
            }
        }
        
        /// <summary>Copy method.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public SparkBinaryArgumentExpr Copy(Miberia.AnsiSql.AST.SqlExpr label = null, Miberia.AnsiSql.AST.SqlExpr argumentValue = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current child, so Copy can replace a child but never clear
            // it. For example, Copy(argumentValue: v) takes Label from this node and sets
            // ArgumentValue to v. The new node comes from SparkEmit, and TrackCopy records it
            // against trackerTokenSource.
            SparkBinaryArgumentExpr node = SparkEmit.Instance.CreateBinaryArgumentExpr((label ?? this.Label), (argumentValue ?? this.ArgumentValue)); TrackCopy(node, trackerTokenSource); return node;
        }
        
        /// <summary>Builder class.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkBinaryArgumentExpr>
        {
            /// <summary>Member holding <see cref="Label"/>.</summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> label;
            
            /// <summary>Member holding <see cref="ArgumentValue"/>.</summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> argumentValue;
            
            /// <summary>Constructor. If <paramref name="origin"/>=null, initializes the builder with default values, otherwise clones given node.</summary>
            public Builder(SparkBinaryArgumentExpr origin = null) : 
                    base(origin)
            {
                // With no origin both members stay unset, and BuildImpl later takes the path that
                // emits a new node.
                if ((origin != null))
                {
                    // Copies the origin's children into the members; the origin is also passed to
                    // the base constructor, and BuildImpl later checks it as Origin.
                    this.label.Value = origin.Label;
                    this.argumentValue.Value = origin.ArgumentValue;
                }
            }
            
            /// <summary><see cref="TypeId"/>.</summary>
            public override int TypeId
            {
                get
                {
                    return SparkConstants.BinaryArgumentExpr;
                }
            }
            
            /// <summary>Property corresponding to <see cref="Label"/>.</summary>
            public Miberia.AnsiSql.AST.SqlExpr Label
            {
                get
                {
                    return this.label.Value;
                }
                set
                {
                    // Null is rejected when assigned, not at build time; SetValue receives this
                    // builder along with the value.
                    this.label.SetValue((value ?? throw new System.ArgumentNullException("value", "Label value can't be null.")), this);
                }
            }
            
            /// <summary>Gets <see cref="Label"/> node builder.</summary>
            public TBuilder GetLabelBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member is passed by reference, so GetBuilder updates this builder's own
                // label field and not a copy.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.label);
            }
            
            /// <summary>Sets <see cref="Label"/> node builder.</summary>
            public void SetLabelBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                // Hands the child builder, together with this builder, to the label member.
                this.label.SetBuilder(builder, this);
            }
            
            /// <summary>Slot getter for <see cref="Label"/> property.</summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetLabelSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) =>
                          {
                              // The lambda returns the field by reference, so the proxy reads and
                              // writes this builder's own label member.
                              return ref builder.label;
                          });
            }
            
            /// <summary>Property corresponding to <see cref="ArgumentValue"/>.</summary>
            public Miberia.AnsiSql.AST.SqlExpr ArgumentValue
            {
                get
                {
                    return this.argumentValue.Value;
                }
                set
                {
                    // Same null rule as Label: null is refused at assignment.
                    this.argumentValue.SetValue((value ?? throw new System.ArgumentNullException("value", "ArgumentValue value can't be null.")), this);
                }
            }
            
            /// <summary>Gets <see cref="ArgumentValue"/> node builder.</summary>
            public TBuilder GetArgumentValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // As for Label, the member is passed by reference, so the change lands in this
                // builder's field.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlExpr, TNode, TBuilder>(factory, ref this.argumentValue);
            }
            
            /// <summary>Sets <see cref="ArgumentValue"/> node builder.</summary>
            public void SetArgumentValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                this.argumentValue.SetBuilder(builder, this);
            }
            
            /// <summary>Slot getter for <see cref="ArgumentValue"/> property.</summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetArgumentValueSlot()
            {
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy(this, (builder) =>
                          {
                              // By-reference return, as in GetLabelSlot, so the proxy works on the
                              // real argumentValue field.
                              return ref builder.argumentValue;
                          });
            }
            
            /// <summary>Private builder implementation.</summary>
            protected override SparkBinaryArgumentExpr BuildImpl()
            {
                // With an origin, the members' values go to Origin.Copy, where a null value keeps
                // the origin's child instead of clearing it.
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.label.GetValue(), this.argumentValue.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin a new node is emitted from whatever the two members'
                    // GetValue calls return.
                    return SparkEmit.Instance.BinaryArgumentExpr(this.label.GetValue(), this.argumentValue.GetValue());
                }
                catch (System.ArgumentNullException nullEx)
                {
                    // An ArgumentNullException for a null child is rewrapped by
                    // GetMissingMemberException, so the error is reported as this builder's
                    // missing member.
                    throw this.GetMissingMemberException(nullEx);
                }
            }
        }
    }
}
