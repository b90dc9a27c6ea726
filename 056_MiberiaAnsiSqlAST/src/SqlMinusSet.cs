/*
 * Represents a MINUS set operator as an immutable node that holds the MINUS keyword and an
 * optional set quantifier, and renders it either as normalized grammar text or as the keyword's
 * own text. Nodes are made by validating constructors, by the nested NodeFactory for error nodes,
 * by Copy and Replace through SqlEmit, and by the Serializer, which writes and reads both children
 * in a fixed order. The Builder keeps a pending quantifier and, in BuildImpl, either copies its
 * origin node or asks SqlEmit for a new node. GetSlot exposes the same two children by index,
 * keyword first.
 */
using static Zenletia.Common.AST.Slot;
using System.Text.Json;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;


// ##################
// #### WARNING: ####
// ##################
// # This file has been generated from the AST description!
// # Any modification made to this file will be overwritten


namespace Miberia.AnsiSql.AST {
    /// <summary>
    /// A node representing a minus.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("Set Operator", true, false)]
    public class SqlMinusSet : SqlSetOperator , Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement
        {
        /// <summary />
        public readonly SqlKeyword MinusSet;
        /// <summary />
        public readonly Option<SqlSetQuantifier> Quantifier;
        
        /// <summary>
        /// The name used to represent this class.
        /// </summary>
        public const string NodeName = "MinusSet";

        /// <inheritdoc cref="SqlMinusSet.GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext)"/>
        public string GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
            // The grammar text is fixed uppercase for the bare and ALL cases: a quantifier spelled
            // "all" or "All" still yields "MINUS ALL", while any other quantifier keeps its own
            // text, e.g. "distinct" gives "MINUS distinct".
            if (!this.Quantifier.HasValue)
            {
                return "MINUS";
            }
            else if (!this.Quantifier.Value.GetSetQuantifierText().Equals("ALL", StringComparison.OrdinalIgnoreCase))
            {
                return "MINUS " + this.Quantifier.Value.GetSetQuantifierText();
            }
            else
            {
                return "MINUS ALL";
            }
        }
        
        
        /// <inheritdoc cref="SqlMinusSet.GetOperatorText()"/>
        public override string GetOperatorText()
        {
            // Unlike GetGrammarElement, this reproduces whatever Text the keyword node holds,
            // joined to the quantifier text by a single space.
            if (!this.Quantifier.HasValue)
            {
                return this.MinusSet.Text;
            }
            else
            {
                return this.MinusSet.Text + " " + this.Quantifier.Value.GetSetQuantifierText();
            }
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlMinusSet"/> class.
        /// </summary>
        /// <param name="minusSet">The owned node corresponding to <see cref="MinusSet"/>.</param>
        /// <param name="quantifier">The owned node corresponding to <see cref="Quantifier"/>.</param>
        [ExcludeFromCodeCoverage]
        internal SqlMinusSet(SqlKeyword minusSet, Option<SqlSetQuantifier> quantifier) : this(MemberValidation(minusSet) ? minusSet : null, quantifier, 0) {}

        /// <summary>
        /// Throws ArgumentNullException named after NodeName when the keyword is null, and
        /// otherwise returns true, so it can sit inside the constructor-chaining expression and run
        /// before any base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword minusSet)
        {
            var shouldThrow = minusSet == null ? NodeName : null;
            if (shouldThrow != null)
            {
                throw new ArgumentNullException(shouldThrow, "SqlMinusSet must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one; callers that use
        /// it directly, such as the Serializer, skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected SqlMinusSet(SqlKeyword minusSet, Option<SqlSetQuantifier> quantifier, int __filler) : base(0)
        {
            this.MinusSet = minusSet;
            this.Quantifier = quantifier;
        }

        /// <summary>
        /// Validates the keyword the same way, then chains to the location-aware constructor, which
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlMinusSet(SqlKeyword minusSet, Option<SqlSetQuantifier> quantifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(minusSet) ? minusSet : null, quantifier) { }

        [ExcludeFromCodeCoverage]
        
        protected SqlMinusSet(ref LocationInfo locationInfo, SqlKeyword minusSet, Option<SqlSetQuantifier> quantifier) : base(ref locationInfo, false)
        {this.MinusSet = minusSet;
            this.Quantifier = quantifier;
        }

        
        /// <summary>
        /// This constructor and the three below assign no children, so MinusSet stays null and
        /// Quantifier keeps its default value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlMinusSet(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        
protected internal SqlMinusSet(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError true to the base; NodeFactory uses it to build an error node from a
        /// location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
protected internal SqlMinusSet(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        
protected SqlMinusSet(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.MinusSet;

        /// <summary>
        /// Index 0 is the keyword and index 1 the quantifier, which must stay in step with
        /// SlotCount of 2; filling an absent quantifier is left to Option.Fill, and any other index
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
        
            if (index == 0)
            {
                return slot.Fill(MinusSet);
            }
            if (index == 1)
            {
                return this.Quantifier.Fill(ref slot);
            }
            
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Returned as the Serializer's Key; the value differs from the one in SqlUnion.
        /// </summary>
        private const long uniqueKey = 639276723486180337;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design","CA1062:Validate arguments of public methods", Justification="Members are checked in the constructor.")]
        [ExcludeFromCodeCoverage]
                public static new Factory<SqlMinusSet, SqlMinusSet.Builder> Factory
        {
            get
            {
                // The factory is created on the first access and the same instance is returned
                // afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
private class NodeFactory : Factory<SqlMinusSet, SqlMinusSet.Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads use the child-less constructors, so the resulting
            /// nodes have no keyword or quantifier.
            /// </summary>
            protected override SqlMinusSet CreateErrorNode(ref LocationInfo location)
            {
                return new SqlMinusSet(ref location);
            }
            protected override SqlMinusSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlMinusSet(text);
            }

            public override SqlMinusSet.Builder CreateBuilder(SqlMinusSet node) => new SqlMinusSet.Builder(node);
        }

        /// <summary>
        /// Constructs a new copy of this <see cref="SqlMinusSet"/> instances replacing
        /// optionally some of it's properties. 
        /// </summary>
        /// <param name="quantifier">The owned node corresponding to <see cref="Quantifier"/>.</param>
        /// <param name="trackerTokenSource">Token source for copy trackers.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public  SqlMinusSet Copy(
        
        Option<SqlSetQuantifier>? quantifier = null       , ICopyTrackerTokenSource trackerTokenSource = null)        
        {
            // The keyword is always taken from this node; when the quantifier argument has a value
            // it replaces the current one, otherwise this.Quantifier is kept.
            var newCopy = SqlEmit.Instance.CreateMinusSet(
            
            MinusSet
        ,
            quantifier.HasValue ? quantifier.Value : this.Quantifier
        )            ;
            // Links newCopy to this node through the optional token source before returning it.
            this.TrackCopy(newCopy, trackerTokenSource);
            return newCopy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply before SqlEmit creates the node, so a replacement
        /// inside either the keyword or the quantifier produces a new MinusSet node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        
        protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateMinusSet(
                
                ctx.Apply(this.MinusSet),
                
                ctx.Apply(this.Quantifier));

          

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage","CA2222:DoNotDecreaseInheritedMemberVisibility", Justification="Non visibility for nested serializer to prevent direct instantiation.")]
internal class Serializer : CompoundSerializer<SqlMinusSet>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order, keyword then quantifier through Option's own serialization, must
            /// match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlMinusSet node, SerializerContext ctx)
            {
                ctx.Write(node.MinusSet);
                node.Quantifier.Serialize(ctx);
            }

            protected override SqlMinusSet CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the order WriteChildren wrote them and uses the
                // filler constructor, so MemberValidation is not run on the read keyword.
                return new SqlMinusSet((SqlKeyword)ctx.Read(), Option<SqlSetQuantifier>.Read(ctx), 0);
            }
            
        }

        #endregion
    

        #region Builder
        /// <summary />
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlMinusSet>
        {
            
            
            /// <summary>
            /// Holds either a plain quantifier value or a nested builder; BuildImpl uses the nested
            /// builder's result whenever one is set.
            /// </summary>
            private BaseBuilder.Member<SqlSetQuantifier> quantifier;

            /// <summary />
            /// <param name="origin">The origin node.</param>
            public Builder(SqlMinusSet origin = null) : base(origin)
            {
                // Only the quantifier is carried over from the origin; the keyword stays on the
                // origin node and is reused when BuildImpl calls Copy.
                if (origin != null)
                {
if(origin.Quantifier.HasValue)
                    {
                            this.quantifier.Value = origin.Quantifier.Value;
                    }
                }
            }

            /// <inheritdoc/>
            public override int TypeId => SqlConstants.MinusSet;

            /// <summary />
            public SqlSetQuantifier Quantifier
            {
                get => this.quantifier.Value;
                set => this.quantifier.SetValue(value, this);
            }
            /// <summary />
            public TBuilder GetQuantifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSetQuantifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlSetQuantifier, TNode, TBuilder>(factory, ref this.quantifier);
            }
            /// <summary />
            public void SetQuantifierBuilder<TNode >(IAstBuilder<TNode> builder) where TNode : SqlSetQuantifier
            {
                this.quantifier.SetBuilder(builder, this);
            }
            /// <summary />
            public MemberProxy<SqlSetQuantifier> GetQuantifierSlot()
            {
                // The proxy reaches the quantifier field by reference, so reads and writes through
                // it act on this builder's own field.
                return BaseBuilder.CreateMemberProxy<SqlMinusSet.Builder, SqlSetQuantifier>(this, b => ref b.quantifier);
            }

            /// <remarks>If building a node that is derived from another one, make sure to copy non-explicit (private?) members.</remarks>
            protected override SqlMinusSet BuildImpl()
            {
                // With an origin, the result is a Copy that keeps the origin's keyword and always
                // receives a new quantifier Option built from the builder's current state, tracked
                // with CopyTrackerToken.
                if(this.Origin != null)
                {
                    return this.Origin.
                    #nullable disable
                        Copy(Option.New(this.quantifier.Builder != null ? this.quantifier.Builder.Build() : this.quantifier.Value), this.CopyTrackerToken);
                    #nullable restore
                }

                // Without an origin, SqlEmit.MinusSet gets only the quantifier and the builder's
                // comments; an ArgumentNullException from it is rethrown as the builder's
                // missing-member exception.
                try
                {
                    return SqlEmit.Instance.MinusSet(
                    this.quantifier.Builder != null ? this.quantifier.Builder.Build() : this.quantifier.Value
                    ,                        this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
