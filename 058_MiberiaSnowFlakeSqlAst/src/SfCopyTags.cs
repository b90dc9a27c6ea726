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
    /// Represents the SfCopyTags compound AST node.
    /// </summary>
    /// <!-- Template=MetaModel.NodeMetaData -->
    /// <!--
    /// <MetaData type="StaticFields">
    ///    <Tags ref="SfCopyTags"/>
    ///    <Tags ref="SfCompound"/>
    ///    <Tags ref="SfEmitImpl"/>
    ///    <Tags ref="SfEmit"/>
    ///    <Tags ref="SfEmitExt"/>
    ///    <Tags ref="AstNode"/>
    /// </MetaData>
    /// -->
    public class SfCopyTags : SfCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql, ISqlViewSpecification
    {
        /// <summary>
        /// The Copy_ member.
        /// </summary>
        public readonly SqlKeyword Copy_;

        /// <summary>
        /// The Tags member.
        /// </summary>
        public readonly SfKeyword Tags;

        /// <!-- Template=MetaModel.NodeMetaData -->
        /// <summary>
        /// NodeName property.
        /// </summary>
        /// <value>
        /// The NodeName value is: &quot;CopyTags&quot;.
        /// </value>
        public const string NodeName = "CopyTags";

        /// <summary>
        /// Gets SfCopyTags nodes factory
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// The unique serialization key for SfCopyTags.
        /// </summary>
        private const long uniqueKey = 639276724022662995L;

        /// <summary>
        /// Public construction path: members are checked for null before the protected constructor
        /// runs, so a node built here never holds a null Copy_ or Tags.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyTags(SqlKeyword copy_, SfKeyword tags)
            : this(SfCopyTags.MemberValidation(copy_, tags) ? copy_ : null, tags, 0)
        {
        }

        /// <summary>
        /// Always returns true or throws; the bool return lets the check run inside a constructor
        /// initializer, where statements are not allowed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword copy_, SfKeyword tags)
        {
            // Copy_ is checked first, so when both members are null the exception names Copy_.
            var nullMember = copy_ == null ? "Copy_" : tags == null ? "Tags" : null;
            if (nullMember != null)
                throw new System.ArgumentNullException(nullMember, "SfCopyTags must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validating one; the
        /// serializer's CreateObject uses it, so deserialized members skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyTags(SqlKeyword copy_, SfKeyword tags, int __filler) : base(0)
        {
            this.Copy_ = copy_;
            this.Tags = tags;
        }

        /// <summary>
        /// Same null check as the plain constructor, but the node keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyTags(SqlKeyword copy_, SfKeyword tags, ref LocationInfo locationInfo)
            : this(ref locationInfo, SfCopyTags.MemberValidation(copy_, tags) ? copy_ : null, tags)
        {
        }

        /// <summary>
        /// Unchecked overload with location; reached only after MemberValidation has passed in the
        /// constructor above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyTags(ref LocationInfo locationInfo, SqlKeyword copy_, SfKeyword tags) : base(ref locationInfo, false)
        {
            this.Copy_ = copy_;
            this.Tags = tags;
        }

        /// <summary>
        /// With isError true this builds an error node whose members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyTags(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        /// <summary>Creates an error node with an AST text representation.</summary>
        /// <param name="text">The AST text representation for the node.</param>
        protected internal SfCopyTags(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always an error node; the factory uses it when parsing fails at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCopyTags(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected SfCopyTags (PlainAtom node) : base(node) {}
            
        [ExcludeFromCodeCoverage]
        /// <summary>Gets the AST node type.</summary>
        /// <value>The AST node type as defined in <see cref="Zenletia.Common.AST.AstConstants"/>.</value>
        protected override int AstType
        {
            get 
            {
                return SfConstants.CopyTags;
            }
        }
        
        /// <summary>
        /// Slot order must match SlotCount and the serializer order: 0 is Copy_, 1 is Tags.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Copy_);
            if (index == 1)
                return slot.Fill(Tags);
            // Any index other than 0 or 1 throws.
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// Gets a factory for SfCopyTags instances.
        /// </summary>
        /// <value>
        /// An instance of <see cref="NodeFactory"/>.
        /// </value>
        public static Factory<SfCopyTags, Builder> Factory
        {
            // Lazy creation is not locked, so two threads may each create a factory; any instance
            // gives the same result.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        /// <summary>
        /// The copy reuses the same member nodes rather than cloning them; TrackCopy records the
        /// link from the source to the new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfCopyTags Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateCopyTags(this.Copy_, this.Tags);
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
            // Each member is passed through the replacer context, so unbalanced sequences below it
            // are rebuilt while this node's shape stays the same.
            return SfEmit.Instance.CreateCopyTags(ctx.Apply(this.Copy_), ctx.Apply(this.Tags));
        }

        [ExcludeFromCodeCoverage]
        /// <summary>
        /// NodeFactory class.
        /// </summary>
        private class NodeFactory : Factory<SfCopyTags, Builder>
        {
            /// <summary>
            /// <see cref="Factory{TNode,TBuilder}.CreateErrorNode(ref LocationInfo)"/>.
            /// </summary>
            protected override SfCopyTags CreateErrorNode(ref LocationInfo location)
            {
                return new SfCopyTags (ref location);
            }

            /// <summary>
            /// <see cref="Factory{TNode,TBuilder}.CreateErrorNode(Sequence&lt;PlainAtom&gt;)"/>.
            /// </summary>
            protected override SfCopyTags CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCopyTags(text);
            }

            /// <summary>
            /// Factory method for creating node builders.
            /// </summary>
            /// <param name="node">A compound node from which to initialize the builder.</param>
            /// <returns>A builder initialized with the given node.</returns>
            public override Builder CreateBuilder(SfCopyTags node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Export this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfCopyTags>
        {
            /// <summary>The unique Key.</summary>
            /// <value>The unique Key for SfCopyTags.</value>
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
            /// <param name="node">The SfCopyTags node.</param>
            /// <param name="ctx">The serialization context.</param>
            protected override void WriteChildren(SfCopyTags node, SerializerContext ctx)
            {						
    			// Write order fixes the stream layout; CreateObject must read in the same order,
    			// Copy_ then Tags.
    			ctx.Write(node.Copy_);
    			ctx.Write(node.Tags);
            }

            /// <summary>
            /// Read the data from the serializer context to create the instance of T
            /// </summary>
            /// <param name="ctx">The serialization context reader stream.</param>
            /// <returns>The SfCopyTags object</returns>
            protected override SfCopyTags CreateObject(SerializerContext ctx)
            {
    			// Casts fail with InvalidCastException if the stream holds other node types at
    			// these positions.
    			return new SfCopyTags((SqlKeyword)ctx.Read(), (SfKeyword)ctx.Read(), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        /// <summary>
        /// NodeBuilder class.
        /// </summary>
        public class Builder : CompoundBuilder<SfCopyTags>
        {
            /// <summary>
            /// Builder constructor.
            /// </summary>
            /// <param name="origin">The original node.</param>
            public Builder(SfCopyTags origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return SfConstants.CopyTags; }
            }

            protected override SfCopyTags BuildImpl()
            {
                // A builder started from a node copies it; this builder has no member setters, so
                // nothing can differ from the origin.
                if (this.Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    // Without an origin the node is built from keywords created by SfEmit,
                    // carrying only the builder's comments.
                    return SfEmit.Instance.CopyTags(Comments);
                }
                catch (ArgumentNullException argNullExc)
                {
                    // Turns a null-member failure into the builder's missing-member exception.
                    throw GetMissingMemberException(argNullExc);
                }
            }
        }
    }
}
