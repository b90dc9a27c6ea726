namespace Miberia.SnowFlake.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.JavaScript.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.Linq;
    using System.ComponentModel.Composition;
    using global::SnowFlake.Common.Script.Ast;

    /// <!-- Template=MetaModel.Compound -->
    /// <summary>
    /// Represents the SfDdlIdentConfigurationValue compound AST node.
    /// </summary>
    /// <!-- Template=MetaModel.NodeMetaData -->
    /// <!--
    /// <MetaData type="StaticFields">
    ///    <Tags ref="SfDdlIdentConfigurationValue"/>
    ///    <Tags ref="SfDdlConfigurationValue"/>
    ///    <Tags ref="SfEmitImpl"/>
    ///    <Tags ref="SfEmit"/>
    ///    <Tags ref="SfEmitExt"/>
    ///    <Tags ref="AstNode"/>
    /// </MetaData>
    /// -->
    public class SfDdlIdentConfigurationValue : SfDdlConfigurationValue
    {
        /// <summary>
        /// The Literal member.
        /// </summary>
        public readonly SqlName Literal;

        /// <!-- Template=MetaModel.NodeMetaData -->
        /// <summary>
        /// NodeName property.
        /// </summary>
        /// <value>
        /// The NodeName value is: &quot;DdlIdentConfigurationValue&quot;.
        /// </value>
        public const string NodeName = "DdlIdentConfigurationValue";

        /// <summary>
        /// Gets SfDdlIdentConfigurationValue nodes factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique serialization key for SfDdlIdentConfigurationValue.
        /// </summary>
        private const long uniqueKey = 639276724022669016L;

        /// <summary>
        /// Public path: throws ArgumentNullException if literal is null, before the unchecked
        /// constructor stores it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDdlIdentConfigurationValue(SqlName literal)
            : this(SfDdlIdentConfigurationValue.MemberValidation(literal) ? literal : null, 0)
        {
        }

        /// <summary>
        /// Always returns true or throws, so it can sit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName literal)
        {
            var nullMember = literal == null ? "Literal" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SfDdlIdentConfigurationValue must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload, picked by the int parameter; deserialization uses it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDdlIdentConfigurationValue(SqlName literal, int __filler) : base(0)
        {
            this.Literal = literal;
        }

        /// <summary>
        /// Validating overload that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDdlIdentConfigurationValue(SqlName literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, SfDdlIdentConfigurationValue.MemberValidation(literal) ? literal : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDdlIdentConfigurationValue(ref LocationInfo locationInfo, SqlName literal) : base(ref locationInfo, false)
        {
            this.Literal = literal;
        }

        [ExcludeFromCodeCoverage]
        protected SfDdlIdentConfigurationValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>Creates an error node with an AST text representation.</summary>
        /// <param name="text">The AST text representation for the node.</param>
        protected internal SfDdlIdentConfigurationValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always an error node; Literal stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDdlIdentConfigurationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDdlIdentConfigurationValue (PlainAtom node) : base(node) {}
            
        [ExcludeFromCodeCoverage]
        /// <summary>Gets the AST node type.</summary>
        /// <value>The AST node type as defined in <see cref="Zenletia.Common.AST.AstConstants"/>.</value>
        protected override int AstType
        {
            get 
            {
                return SfConstants.DdlIdentConfigurationValue;
            }
        }
        
        /// <summary>
        /// Single slot: index 0 is Literal, and any other index throws, matching SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Literal);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Gets a factory for SfDdlIdentConfigurationValue instances.
        /// </summary>
        /// <value>
        /// An instance of <see cref="NodeFactory"/>.
        /// </value>
        public static Factory<SfDdlIdentConfigurationValue, Builder> Factory
        {
            // Not locked; a race may create two factories, which behave the same.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// A null literal keeps the current one, so Copy() with no arguments duplicates the node; a
        /// copy with Literal set to null cannot be asked for this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDdlIdentConfigurationValue Copy(SqlName literal = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Goes through SfEmit rather than the constructor, so a fresh node is created and the
            // source node is never changed.
            var result = SfEmit.Instance.CreateDdlIdentConfigurationValue(literal ?? this.Literal);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Replaces any of the unbalanced node sequences in the sub-tree with 
        /// the corresponding node sequences that contain only balanced node references.
        /// </summary>
        /// <param name="ctx">The context for the replace operation.</param>
        /// <returns>A new compound where all slots are balanced.</returns>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The literal goes through the replacer so any unbalanced sequence beneath it is
            // rebuilt.
            return SfEmit.Instance.CreateDdlIdentConfigurationValue(ctx.Apply(this.Literal));
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// NodeFactory class.
        /// </summary>
        private class NodeFactory : Factory<SfDdlIdentConfigurationValue, Builder>
        {
            /// <summary>
            /// <see cref="Factory{TNode,TBuilder}.CreateErrorNode(ref LocationInfo)"/>.
            /// </summary>
            protected override SfDdlIdentConfigurationValue CreateErrorNode(ref LocationInfo location)
            {
                return new SfDdlIdentConfigurationValue (ref location);
            }

            /// <summary>
            /// <see cref="Factory{TNode,TBuilder}.CreateErrorNode(Sequence&lt;PlainAtom&gt;)"/>.
            /// </summary>
            protected override SfDdlIdentConfigurationValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDdlIdentConfigurationValue(text);
            }

            /// <summary>
            /// Factory method for creating node builders.
            /// </summary>
            /// <param name="node">A compound node from which to initialize the builder.</param>
            /// <returns>A builder initialized with the given node.</returns>
            public override Builder CreateBuilder(SfDdlIdentConfigurationValue node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Export this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDdlIdentConfigurationValue>
        {
            /// <summary>The unique Key.</summary>
            /// <value>The unique Key for SfDdlIdentConfigurationValue.</value>
            override public long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Write the child nodes.
            /// </summary>
            /// <param name="node">The SfDdlIdentConfigurationValue node.</param>
            /// <param name="ctx">The serialization context.</param>
            protected override void WriteChildren(SfDdlIdentConfigurationValue node, SerializerContext ctx)
            {						
    			// Only one child is written; CreateObject must read exactly one value back.
    			ctx.Write(node.Literal);
            }

            /// <summary>
            /// Read the data from the serializer context to create the instance of T
            /// </summary>
            /// <param name="ctx">The serialization context reader stream.</param>
            /// <returns>The SfDdlIdentConfigurationValue object</returns>
            protected override SfDdlIdentConfigurationValue CreateObject(SerializerContext ctx)
            {
    			// Uses the unchecked constructor, so a null read from the stream is stored without
    			// raising an error.
    			return new SfDdlIdentConfigurationValue((SqlName)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// NodeBuilder class.
        /// </summary>
        public class Builder : CompoundBuilder<SfDdlIdentConfigurationValue>
        {
            /// <summary>
            /// Holds either a node value or a nested builder for Literal; GetValue resolves
            /// whichever is set.
            /// </summary>
            private Member<SqlName> literal;

            /// <summary>
            /// Builder constructor.
            /// </summary>
            /// <param name="origin">The original node.</param>
            public Builder(SfDdlIdentConfigurationValue origin = null)
                : base(origin)
            {
    			if (origin != null)
    			{
    				// Starts from the origin's literal so an unchanged builder rebuilds an equal
    				// node.
    				this.literal.Value = origin.Literal;
    			}
            }

            public override int TypeId
            {
                get { return SfConstants.DdlIdentConfigurationValue; }
            }

            /// <summary>
            /// Gets or sets the Literal.
            /// </summary>
            /// <value>
            /// A SqlName or a Builder.
            /// </value>
            public SqlName Literal
            {
                get { return literal.Value;  }
                // Null is rejected at once, so a missing literal is caught at the setter rather
                // than at Build.
                set { literal.SetValue(value ?? throw new System.ArgumentNullException(
                                            "value",
                                            "Literal value can't be null."),
                                this);
                }
            }

            /// <summary>
            /// Retrieves a builder for the Literal proxy.
            /// </summary>
            /// <returns>
            /// A <see cref="Builder"/> for the Literal.
            /// </returns>
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref literal);
            }

            /// <summary>
            /// Replaces the Literal with the proxy for the given builder.
            /// </summary>
            /// <param name="builder">
            /// A <see cref="Builder"/> representing the Literal new value.
            /// </param>
            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                literal.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Retrieves a member proxy for the Literal slot.
            /// </summary>
            /// <returns>
            /// A <see cref="NodeProxy{TNode}" /> representing the Literal slot proxy.
            /// </returns>
            public MemberProxy<SqlName> GetLiteralSlot()
            {
    			// The proxy reads and writes the builder's field by reference, so changes made
    			// through it show up on the next Build.
    			return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.literal);
            }

            protected override SfDdlIdentConfigurationValue BuildImpl()
            {
                // With an origin, Copy is used so copy tracking stays linked to the source node.
                if (this.Origin != null)
                    return Origin.Copy(literal.GetValue(), CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.DdlIdentConfigurationValue(literal.GetValue());
                }
                catch (ArgumentNullException argNullExc)
                {
                    // A missing Literal when there is no origin ends up here as a missing-member
                    // error.
                    throw GetMissingMemberException(argNullExc);
                }
            }
        }
    }
}
