/*
 * Models a triggered statement that is a PL/SQL block preceded by a sequence of labels, as a
 * syntax-tree node with two slots. Validating internal constructors reject null members, an
 * unchecked protected constructor serves the nested Serializer, and error constructors set neither
 * child. Copy, Replace and the nested Builder all create nodes through OraEmit.Instance. The
 * Builder can edit the labels as a whole sequence or through a lazily created sequence builder,
 * and the block as a value or through a nested builder. When it builds, it prefers a builder's
 * output over a stored value.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using static Zenletia.Common.AST.LanguageServices;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    
    public class OraTriggeredBlockStatement: SqlTriggeredStatement, IOraAst
    {
        public readonly Sequence<SqlLabelTagged> Labels;
        public readonly OraPlSqlBlock PlSqlBlock;
        public const string NodeName = "TriggeredBlockStatement";
        /// <summary>
        /// Assigned only by the static constructor and read by every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Validating constructor: throws ArgumentNullException before anything is assigned, naming
        /// Labels first and then PlSqlBlock. An empty Labels sequence is not null, so it is
        /// accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTriggeredBlockStatement(Sequence<SqlLabelTagged> labels, OraPlSqlBlock plSqlBlock)
            : this(MemberValidation(labels, plSqlBlock) ? labels : default, plSqlBlock, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlLabelTagged> labels, OraPlSqlBlock plSqlBlock)
        {
            var arg =
                labels is null ? nameof(Labels) :
                plSqlBlock is null ? nameof(PlSqlBlock) :
                null;

            if (arg != null)
            {
                throw new System.ArgumentNullException(arg, $"{nameof(OraTriggeredBlockStatement)} must not contain null members.");
            }
            
            return true;
        }
        
        /// <summary>
        /// Unchecked constructor used by the Serializer. The int parameter only separates its
        /// signature from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggeredBlockStatement(Sequence<SqlLabelTagged> labels, OraPlSqlBlock plSqlBlock, int __filler)
            : base(0)
        {
            var init = InitToken;
            this.Labels = labels;
            this.PlSqlBlock = plSqlBlock;
        }

        [ExcludeFromCodeCoverage]
        internal OraTriggeredBlockStatement(Sequence<SqlLabelTagged> labels, OraPlSqlBlock plSqlBlock, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(labels, plSqlBlock) ? labels : default, plSqlBlock)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraTriggeredBlockStatement(ref LocationInfo locationInfo, Sequence<SqlLabelTagged> labels, OraPlSqlBlock plSqlBlock)
            : base(ref locationInfo, isError: false)
        {
            var init = InitToken;
            this.Labels = labels;
            this.PlSqlBlock = plSqlBlock;
        }
        
        /// <summary>
        /// The constructors from here on assign neither child, so Labels and PlSqlBlock stay null
        /// on these nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggeredBlockStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            var init = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraTriggeredBlockStatement(Sequence<PlainAtom> text)
            : base(text)
        {
            var init = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OraTriggeredBlockStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            var init = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected OraTriggeredBlockStatement(PlainAtom node)
            : base(node)
        {
            var init = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.TriggeredBlockStatement; }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Slot 0 is filled by the labels sequence itself rather than by slot.Fill, and slot 1
            // holds the block. Any other index throws.
            if (index == 0) return this.Labels.Fill(ref slot);
            if (index == 1) return slot.Fill(this.PlSqlBlock);
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        /// <summary>
        /// Supplies error nodes and builders for this type through the static Factory property,
        /// which creates it on first read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTriggeredBlockStatement, Builder>
        {
            protected override OraTriggeredBlockStatement CreateErrorNode(ref LocationInfo location)
            {
                return new OraTriggeredBlockStatement(ref location);
            }
            protected override OraTriggeredBlockStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTriggeredBlockStatement(text);
            }
            public override Builder CreateBuilder(OraTriggeredBlockStatement node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<OraTriggeredBlockStatement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTriggeredBlockStatement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            /// <summary>
            /// Labels are serialized before the block. CreateObject reads them in that order:
            /// Sequence.Read first, then a cast of the next object to OraPlSqlBlock.
            /// </summary>
            protected override void WriteChildren(OraTriggeredBlockStatement node, SerializerContext ctx)
            {
                node.Labels.Serialize(ctx);
                ctx.Write(node.PlSqlBlock);
            }
            protected override OraTriggeredBlockStatement CreateObject(SerializerContext ctx)
            {
                return new OraTriggeredBlockStatement(Sequence<SqlLabelTagged>.Read(ctx), (OraPlSqlBlock)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723778982086L;

        /// <summary>
        /// A null argument keeps this node's current child, so Copy cannot clear a member. For
        /// example, Copy(plSqlBlock: b) keeps Labels and swaps in b. An empty sequence is not null
        /// and does replace Labels.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTriggeredBlockStatement Copy(Sequence<SqlLabelTagged> labels = null, OraPlSqlBlock plSqlBlock = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateTriggeredBlockStatement(labels ?? this.Labels, plSqlBlock ?? this.PlSqlBlock);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        /// <summary>
        /// Rebuilds the node after the replacer context is applied to the labels and then to the
        /// block.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateTriggeredBlockStatement(ctx.Apply(this.Labels), ctx.Apply(this.PlSqlBlock));
        }
        
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return Miberia.Ora.Sql.Ast.OraLanguageServices.Instance; }
        }

        /// <summary>
        /// Reading OraLanguageServices.InitToken makes the runtime initialize the static fields of
        /// OraLanguageServices while this type initializes. That happens before any instance of
        /// this node is constructed.
        /// </summary>
        static OraTriggeredBlockStatement()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTriggeredBlockStatement>
        {
            /// <summary>
            /// labels and labelsBuilder are alternatives. When labelsBuilder exists, BuildImpl uses
            /// its built sequence instead of labels.
            /// </summary>
            private Sequence<SqlLabelTagged> labels;
            private SequenceBuilder<SqlLabelTagged> labelsBuilder;
            private Member<OraPlSqlBlock> plSqlBlock;
            
            public Builder(OraTriggeredBlockStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    labels = origin.Labels;
                    this.plSqlBlock.Value = origin.PlSqlBlock;
                }
            }
            
            public override int TypeId
            {
                get { return OraConstants.TriggeredBlockStatement; }
            }
            
            /// <summary>
            /// Created on first access and seeded from the current labels, so edits made through it
            /// start from that sequence.
            /// </summary>
            public SequenceBuilder<SqlLabelTagged> LabelsBuilder
            {
                get { return labelsBuilder ?? (labelsBuilder = CreateSequenceBuilder(labels)); }
            }
            
            public Sequence<SqlLabelTagged> Labels
            {
                get { return labels; }
                set
                {
                    labels = value;
                    SetModified();
                    // Discards the sequence builder so the assigned value wins. Otherwise
                    // BuildImpl would still use the old builder's output.
                    labelsBuilder = null;
                }
            }
            
            public OraPlSqlBlock PlSqlBlock
            {
                get { return plSqlBlock.Value; }
                // Unlike the Labels setter, this one rejects null even when the builder has an
                // Origin.
                set { this.plSqlBlock.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(PlSqlBlock)} value can't be null."), this);}
            }
            
            /// <summary>
            /// Passes the plSqlBlock field by reference, so GetBuilder works on this builder's own
            /// slot for the block.
            /// </summary>
            public TBuilder GetPlSqlBlockBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory)
                where TNode: OraPlSqlBlock
                where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<OraPlSqlBlock, TNode, TBuilder>(factory, ref this.plSqlBlock);
            }
            
            public OraPlSqlBlock.Builder GetPlSqlBlockBuilder()
            {
                return GetPlSqlBlockBuilder<OraPlSqlBlock, OraPlSqlBlock.Builder>(OraPlSqlBlock.Factory);
            }
            
            public void SetPlSqlBlockBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : OraPlSqlBlock
            {
                this.plSqlBlock.SetBuilder(builder, this);
            }
            
            public Zenletia.Common.AST.MemberProxy<OraPlSqlBlock> GetPlSqlBlockSlot()
            {
                // The accessor returns a ref to plSqlBlock, which lets the proxy read and write
                // that slot on whichever Builder it is given.
                return CreateMemberProxy(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<OraPlSqlBlock, Builder>(builder => ref builder.plSqlBlock));
            }
            
            /// <summary>
            /// Each member takes its builder's output when a builder exists and the stored value
            /// otherwise. With an Origin, Copy keeps the origin's child for any member that is
            /// still null.
            /// </summary>
            protected override OraTriggeredBlockStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.labelsBuilder?.Build() ?? this.labels, this.plSqlBlock.Builder?.Build() ?? this.plSqlBlock.Value, CopyTrackerToken);
                }
                else
                {
                    try{
                        return Miberia.Ora.Sql.Ast.OraEmit.Instance.TriggeredBlockStatement(this.labelsBuilder?.Build() ?? this.labels, this.plSqlBlock.Builder?.Build() ?? this.plSqlBlock.Value);
                    }catch(System.ArgumentNullException anex)
                    {
                        // An ArgumentNullException from OraEmit, for example when PlSqlBlock was
                        // never set, is rethrown as the builder's missing-member exception.
                        throw GetMissingMemberException(anex);
                    }
                }
            }
        }
    }
}
