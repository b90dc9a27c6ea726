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
    /// Represents the SfDdlIdentSequenceConfigurationValue compound AST node.
    /// </summary>
    /// <!-- Template=MetaModel.NodeMetaData -->
    /// <!--
    /// <MetaData type="StaticFields">
    ///    <Tags ref="SfDdlIdentSequenceConfigurationValue"/>
    ///    <Tags ref="SfDdlConfigurationValue"/>
    ///    <Tags ref="SfEmitImpl"/>
    ///    <Tags ref="SfEmit"/>
    ///    <Tags ref="SfEmitExt"/>
    ///    <Tags ref="AstNode"/>
    /// </MetaData>
    /// -->
    public class SfDdlIdentSequenceConfigurationValue : SfDdlConfigurationValue
    {
        /// <summary>
        /// The Names member.
        /// </summary>
        public readonly Sequence<ISqlName, SqlComma> Names;

        /// <!-- Template=MetaModel.NodeMetaData -->
        /// <summary>
        /// NodeName property.
        /// </summary>
        /// <value>
        /// The NodeName value is: &quot;DdlIdentSequenceConfigurationValue&quot;.
        /// </value>
        public const string NodeName = "DdlIdentSequenceConfigurationValue";

        /// <summary>
        /// Gets SfDdlIdentSequenceConfigurationValue nodes factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique serialization key for SfDdlIdentSequenceConfigurationValue.
        /// </summary>
        private const long uniqueKey = 639276724022670710L;

        /// <summary>
        /// Public path: a null sequence throws; an empty sequence passes, since only null is
        /// checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfDdlIdentSequenceConfigurationValue(Sequence<ISqlName, SqlComma> names)
            : this(SfDdlIdentSequenceConfigurationValue.MemberValidation(names) ? names : null, 0)
        {
        }

        /// <summary>
        /// Checks the sequence reference only; it does not look at the names or commas inside.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<ISqlName, SqlComma> names)
        {
            var nullMember = names == null ? "Names" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SfDdlIdentSequenceConfigurationValue must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked overload, chosen by the int parameter; deserialization uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDdlIdentSequenceConfigurationValue(Sequence<ISqlName, SqlComma> names, int __filler) : base(0)
        {
            this.Names = names;
        }

        [ExcludeFromCodeCoverage]
        internal SfDdlIdentSequenceConfigurationValue(Sequence<ISqlName, SqlComma> names, ref LocationInfo locationInfo)
            : this(ref locationInfo, SfDdlIdentSequenceConfigurationValue.MemberValidation(names) ? names : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfDdlIdentSequenceConfigurationValue(ref LocationInfo locationInfo, Sequence<ISqlName, SqlComma> names) : base(ref locationInfo, false)
        {
            this.Names = names;
        }

        [ExcludeFromCodeCoverage]
        protected SfDdlIdentSequenceConfigurationValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>Creates an error node with an AST text representation.</summary>
        /// <param name="text">The AST text representation for the node.</param>
        protected internal SfDdlIdentSequenceConfigurationValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfDdlIdentSequenceConfigurationValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfDdlIdentSequenceConfigurationValue (PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        /// <summary>Gets the AST node type.</summary>
        /// <value>The AST node type as defined in <see cref="Zenletia.Common.AST.AstConstants"/>.</value>
        protected override int AstType
        {
            get 
            {
                return SfConstants.DdlIdentSequenceConfigurationValue;
            }
        }
        
        /// <summary>
        /// The whole sequence fills slot 0 through Names.Fill, so the list of names and commas
        /// counts as one slot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return this.Names.Fill(ref slot);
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
        /// Gets a factory for SfDdlIdentSequenceConfigurationValue instances.
        /// </summary>
        /// <value>
        /// An instance of <see cref="NodeFactory"/>.
        /// </value>
        public static Factory<SfDdlIdentSequenceConfigurationValue, Builder> Factory
        {
            // Not locked; concurrent first access may create more than one factory.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// A null names argument keeps the current sequence; an empty sequence passed in replaces
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDdlIdentSequenceConfigurationValue Copy(Sequence<ISqlName, SqlComma> names = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateDdlIdentSequenceConfigurationValue(names ?? this.Names);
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
            // Balancing is applied to the whole sequence, which can rebuild it with balanced node
            // references.
            return SfEmit.Instance.CreateDdlIdentSequenceConfigurationValue(ctx.Apply(this.Names));
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// NodeFactory class.
        /// </summary>
        private class NodeFactory : Factory<SfDdlIdentSequenceConfigurationValue, Builder>
        {
            /// <summary>
            /// <see cref="Factory{TNode,TBuilder}.CreateErrorNode(ref LocationInfo)"/>.
            /// </summary>
            protected override SfDdlIdentSequenceConfigurationValue CreateErrorNode(ref LocationInfo location)
            {
                return new SfDdlIdentSequenceConfigurationValue (ref location);
            }

            /// <summary>
            /// <see cref="Factory{TNode,TBuilder}.CreateErrorNode(Sequence&lt;PlainAtom&gt;)"/>.
            /// </summary>
            protected override SfDdlIdentSequenceConfigurationValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDdlIdentSequenceConfigurationValue(text);
            }

            /// <summary>
            /// Factory method for creating node builders.
            /// </summary>
            /// <param name="node">A compound node from which to initialize the builder.</param>
            /// <returns>A builder initialized with the given node.</returns>
            public override Builder CreateBuilder(SfDdlIdentSequenceConfigurationValue node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Export this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDdlIdentSequenceConfigurationValue>
        {
            /// <summary>The unique Key.</summary>
            /// <value>The unique Key for SfDdlIdentSequenceConfigurationValue.</value>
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
            /// <param name="node">The SfDdlIdentSequenceConfigurationValue node.</param>
            /// <param name="ctx">The serialization context.</param>
            protected override void WriteChildren(SfDdlIdentSequenceConfigurationValue node, SerializerContext ctx)
            {						
    			// The sequence is written by SequenceExt, and Sequence.Read must be its
    			// counterpart in CreateObject.
    			Zenletia.Common.AST.SequenceExt.Serialize(node.Names, ctx);
            }

            /// <summary>
            /// Read the data from the serializer context to create the instance of T
            /// </summary>
            /// <param name="ctx">The serialization context reader stream.</param>
            /// <returns>The SfDdlIdentSequenceConfigurationValue object</returns>
            protected override SfDdlIdentSequenceConfigurationValue CreateObject(SerializerContext ctx)
            {
    			// Unchecked constructor: whatever Sequence.Read returns is stored without a null
    			// check.
    			return new SfDdlIdentSequenceConfigurationValue(Sequence<ISqlName, SqlComma>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// NodeBuilder class.
        /// </summary>
        public class Builder : CompoundBuilder<SfDdlIdentSequenceConfigurationValue>
        {
            /// <summary>
            /// Plain sequence value; while namesBuilder is set, the result of namesBuilder.Build()
            /// takes its place at build time.
            /// </summary>
            private Sequence<ISqlName, SqlComma> names;
            /// <summary>
            /// Created only when NamesBuilder is first read, starting from the current names.
            /// </summary>
            private SequenceBuilder<ISqlName, SqlComma> namesBuilder;

            /// <summary>
            /// Builder constructor.
            /// </summary>
            /// <param name="origin">The original node.</param>
            public Builder(SfDdlIdentSequenceConfigurationValue origin = null)
                : base(origin)
            {
    			if (origin != null)
    			{
    				this.names = origin.Names;
    			}
            }

            public override int TypeId
            {
                get { return SfConstants.DdlIdentSequenceConfigurationValue; }
            }

            public SequenceBuilder<ISqlName, SqlComma> NamesBuilder
            {
                get
                {
                    // The first access seeds the builder from names; later changes to names reset
                    // it through the setter.
                    return namesBuilder ?? (namesBuilder = CreateSequenceBuilder(names));
                }
            }

            /// <summary>
            /// Gets or sets the Names.
            /// </summary>
            /// <value>
            /// A Sequence or a Builder.
            /// </value>
            public Sequence<ISqlName, SqlComma> Names
            {
                get { return this.names ;  }
                // Clearing the builder makes the assigned sequence win at build time instead of
                // earlier edits made through NamesBuilder.
                set { this.names = value; SetModified(); namesBuilder = null; }
            }

            protected override SfDdlIdentSequenceConfigurationValue BuildImpl()
            {
                if (this.Origin != null)
                    return Origin.Copy((namesBuilder == null ? null : namesBuilder.Build()) ?? names, CopyTrackerToken);
                try
                {
                    // Without an origin a null names sequence fails validation and ends up in the
                    // handler below.
                    return SfEmit.Instance.DdlIdentSequenceConfigurationValue((namesBuilder == null ? null : namesBuilder.Build()) ?? names);
                }
                catch (ArgumentNullException argNullExc)
                {
                    throw GetMissingMemberException(argNullExc);
                }
            }
        }
    }
}
