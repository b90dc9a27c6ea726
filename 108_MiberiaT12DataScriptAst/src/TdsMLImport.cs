/*
 * Models a multi-load IMPORT statement as a syntax-tree node holding one TdsCommonImport child,
 * which carries the import's parts. Nodes are created either through validating constructors or,
 * for parse errors, through a nested factory that also produces builders. The child is exposed to
 * generic traversal as one slot, and copying, replacement, serialization and building all recreate
 * the node by passing a single TdsCommonImport to the emit instance or a constructor.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using SnowFlake.Common.Script.Ast;
    using Miberia.T12Data.Sql.Ast;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System;

    /// <summary>
    /// Represents a MULTILOAD IMPORT command in the script model.
    /// </summary>
    [Category("Multi Load", true, false)]
    [GrammarElement("IMPORT", true, false)]
    public class TdsMLImport : TdsStat, IMLoadAst
    {
        /// <summary>
        /// Set once during construction; it is null on error nodes because the error constructors
        /// never assign it.
        /// </summary>
        public readonly TdsCommonImport CommonImport;

        #region Auto-generated

        /* This code is auto-generated. The code that follows should not be modified, any changes
         *  will be lost when running the generation process again. If there's anything missing,
         *  talk to the architecture group. */

        public const string NodeName = "MLImport";
        /// <summary>
        /// Builds an error node from raw atom text; the factory uses it when only the source text
        /// of a failed element is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLImport(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        internal TdsMLImport(TdsCommonImport commonImport)
            : this(MemberValidation(commonImport) ? commonImport : null, 0)
        {
        }
        /// <summary>
        /// Evaluated in the constructor chain before the base constructor runs; a null commonImport
        /// throws ArgumentNullException naming the CommonImport field, otherwise it returns true so
        /// the conditional passes the value on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsCommonImport commonImport)
        {
            string offender;
            if (commonImport == null) offender = nameof(TdsMLImport.CommonImport);
            else offender = null;
            if (offender != null) throw new ArgumentNullException(offender, $"{nameof(TdsMLImport)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int distinguishes this unvalidated overload from the public-facing one;
        /// deserialization relies on it and passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLImport(TdsCommonImport commonImport, int __filler)
            : base(0)
        {
            CommonImport = commonImport;
        }

        [ExcludeFromCodeCoverage]
        internal TdsMLImport(TdsCommonImport commonImport, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(commonImport) ? commonImport : null)
        {
        }
        /// <summary>
        /// Records source location and marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLImport(ref LocationInfo locationInfo, TdsCommonImport commonImport)
            : base(ref locationInfo, false)
        {
            CommonImport = commonImport;
        }




        [ExcludeFromCodeCoverage]
        protected TdsMLImport(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// Marks the node as an error through the base constructor, with CommonImport left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLImport(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdsMLImport(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLImport;
        /// <summary>
        /// Slot 0 is the import; any other index throws ArgumentException, keeping traversal in
        /// step with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index,
            ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.CommonImport);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;


        /// <summary>
        /// Lazily filled on first use of Factory and reused afterwards.
        /// </summary>
        static Factory<TdsMLImport, Builder> factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLImport, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLImport, Builder>
        {
            protected override TdsMLImport CreateErrorNode(ref LocationInfo location)
                => new TdsMLImport(ref location);
            protected override TdsMLImport CreateErrorNode(Sequence<PlainAtom> text)
                => new TdsMLImport(text);

            public override Builder CreateBuilder(TdsMLImport node)
                => new Builder(node);
        }

        /// <summary>
        /// Each argument left null is forwarded as null to CommonImport.Copy, for example a call
        /// with only parts supplied forwards point, inFileNode, inModOrHoldFreeNode and applyNode
        /// as null; the resulting copy is wrapped in a new node and registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLImport Copy(bool? point = null,
            Option<TdsCommonImportInFile>? inFileNode = null,
            Option<TdsCommonImportInModOrHoldFree>? inModOrHoldFreeNode = null,
            Sequence<TdsCommonImportPart> parts = null,
            Sequence<TdsCommonImportApply> applyNode = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdsEmit.Instance.CreateMLImport(
                this.CommonImport.Copy(point, inFileNode, inModOrHoldFreeNode, parts, applyNode, trackerTokenSource));
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Lets the replacer context swap or rewrite the child, then emits a new node around the
        /// result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLImport(
    ctx.Apply(this.CommonImport));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsMLImport>
        {
            public override long Key => TdsMLImport.uniqueKey;

            /// <summary>
            /// Serialized form is just the one child, so reading back must consume exactly one
            /// object and cast it to TdsCommonImport.
            /// </summary>
            protected override void WriteChildren(TdsMLImport node, SerializerContext ctx)
            {
                ctx.Write(node.CommonImport);
            }
            protected override TdsMLImport CreateObject(SerializerContext ctx)
            {
                return new TdsMLImport((TdsCommonImport)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLImport>
        {
            Member<TdsCommonImport> commonImport;
            /// <summary>
            /// When an origin is given, its child is copied in so the builder starts as an editable
            /// copy of that node.
            /// </summary>
            public Builder(TdsMLImport origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.commonImport.Value = origin.CommonImport;
                }
            }
            public override int TypeId => TdsConstants.MLImport;
            public TdsCommonImport CommonImport
            {
                get { return commonImport.Value; }
                // Null is refused at assignment with an ArgumentNullException naming the property.
                set { commonImport.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(CommonImport)} value can't be null."), this); }
            }
            public TBuilder GetCommonImportBuilder<TNode, TBuilder>(
                IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsCommonImport
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.commonImport);
            }
            /// <summary>
            /// Convenience overload that uses TdsCommonImport's own factory to get a nested builder
            /// for the child.
            /// </summary>
            public TdsCommonImport.Builder GetCommonImportBuilder() => this.GetCommonImportBuilder(TdsCommonImport.Factory);
            public void SetCommonImportBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsCommonImport
            {
                this.commonImport.SetBuilder(builder, this);
            }
            public MemberProxy<TdsCommonImport> GetCommonImportSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.commonImport);
            }
            /// <summary>
            /// A nested builder, when one was set, takes priority and is built first; only
            /// otherwise is the stored value used, and a resulting ArgumentNullException becomes
            /// the missing-member exception.
            /// </summary>
            protected override TdsMLImport BuildImpl()
            {
                try
                {
                    return TdsEmit.Instance.MLImport(
                        this.commonImport.Builder?.Build() ?? this.commonImport.Value);
                }
                catch (ArgumentNullException ex)
                {
                   throw GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Serves as the serializer Key identifying this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723739018781;
    #endregion
    }
}
