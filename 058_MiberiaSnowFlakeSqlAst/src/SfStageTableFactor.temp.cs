/*
 * Defines a table factor that names a stage, with optional Extension, Dot, File and Divide parts,
 * a required Stage, and the table-factor options held by the base class. GetSlot and the
 * serializer emit the parts in one fixed order: Extension, Dot, File, Divide, Stage, Options.
 * CreateObject reads them back in that same order. The builder holds Dot and Divide as nullable
 * flags rather than operators, and Copy turns true into the matching operator, false into an empty
 * option and null into the node's current value. Each change made through the builder, Copy or
 * Replace yields a new node built by SfEmit.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using global::SnowFlake.Common.Script.Ast;
    using global::SnowFlake.Common.Script;

    #region main.node
    public partial class SfStageTableFactor : SqlTableOrQueryFactorBase
    {
        public const string NodeName = "StageTableFactor";
        private const long uniqueKey = 639276724022895844L;

        [Compound.First]
        public readonly Option<SqlIdent> Extension;
        [Compound.First]
        public readonly Option<SqlOperator> Dot;
        [Compound.First]
        public readonly Option<SqlIdent> File;
        [Compound.First]
        public readonly Option<SqlOperator> Divide;
        /// <summary>
        /// Stage is the only part that is not wrapped in an Option.
        /// </summary>
        [Compound.First]
        public readonly SfAtName Stage;
    }
    #endregion

    #region factory
    public partial class SfStageTableFactor
    {
        #region factory.class
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfStageTableFactor, SfStageTableFactor.Builder>
        {
            /// <summary>
            /// Error nodes come from the location-only or raw-text constructors, which assign none
            /// of the five fields declared here.
            /// </summary>
            protected override SfStageTableFactor CreateErrorNode(ref LocationInfo location) => new SfStageTableFactor(ref location);
            protected override SfStageTableFactor CreateErrorNode(Sequence<PlainAtom> text) => new SfStageTableFactor(text);
            public override Builder CreateBuilder(SfStageTableFactor node) => new Builder(node);
        }
        #endregion

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfStageTableFactor, Builder> Factory
        {
            // Created on first access and reused on every later access.
            get { return factory ?? (factory = new NodeFactory()); }
        }
    }
    #endregion

    #region constructor
    public partial class SfStageTableFactor
    {
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Microsoft.Style", "CC0021:UseNameof", Justification = "In Column names are Constant values")]
        private static bool MemberValidation(SfAtName stage, Sequence<ISqlTableFactorOption> options)
        {
            // Stage is checked before Options, so when both are null the exception names Stage.
            var memberName = stage == null ? "Stage" :
                             options == null ? "Options" : null;
            if (memberName != null)
                throw new ArgumentNullException(memberName, "SfStageTableFactor must not contain null members.");
            return true;
        }
        /// <summary>
        /// Forwards all six parts unchanged to the protected constructor; the trailing 0 only
        /// selects that overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfStageTableFactor(Option<SqlIdent> extension, Option<SqlOperator> dot, Option<SqlIdent> file, Option<SqlOperator> divide, SfAtName stage, Sequence<ISqlTableFactorOption> options) : this(extension, dot, file, divide, stage, options, 0) { }

        /// <summary>
        /// Moves the location to the front and hands the parts to the location-aware constructor,
        /// which passes the location and options to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfStageTableFactor(Option<SqlIdent> extension, Option<SqlOperator> dot, Option<SqlIdent> file, Option<SqlOperator> divide, SfAtName stage, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, extension, dot, file, divide, stage, options) { }

        /// <summary>
        /// Options goes to the base constructor; the int parameter only separates this signature
        /// from the internal one and is never read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfStageTableFactor(Option<SqlIdent> extension, Option<SqlOperator> dot, Option<SqlIdent> file, Option<SqlOperator> divide, SfAtName stage, Sequence<ISqlTableFactorOption> options, int __filler): base(options, 0)
        {
            // Reading InitToken means the static constructor, which copies
            // SfLanguageServices.InitToken, has run before the fields are set.
            _ = InitToken;
            Extension = extension;
            Dot = dot;
            File = file;
            Divide = divide;
            Stage = stage;
        }
    }
    #endregion

    #region factory.constructor
    public partial class SfStageTableFactor
    {
        [ExcludeFromCodeCoverage]
        protected SfStageTableFactor(ref LocationInfo locationInfo, Option<SqlIdent> extension, Option<SqlOperator> dot, Option<SqlIdent> file, Option<SqlOperator> divide, SfAtName stage, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            _ = InitToken;
            Extension = extension;
            Dot = dot;
            File = file;
            Divide = divide;
            Stage = stage;
        }

        [ExcludeFromCodeCoverage]
        protected SfStageTableFactor(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal SfStageTableFactor(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Passing true marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfStageTableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected SfStageTableFactor(PlainAtom node) : base(node) { _ = InitToken; }
    }
    #endregion

    #region serialization.methods
    public partial class SfStageTableFactor
    {
        #region serialization.methods.astType
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.StageTableFactor; }
        }
        #endregion

        #region serialization.methods.getSlot
        /// <summary>
        /// Slots 0 to 3 are the four optional parts, filled through Option.Fill; slot 4 is Stage
        /// and slot 5 is the Options sequence from the base. Any index outside 0 to 5 throws, which
        /// matches SlotCount of 6.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Extension.Fill(ref slot);
                case 1: return Dot.Fill(ref slot);
                case 2: return File.Fill(ref slot);
                case 3: return Divide.Fill(ref slot);
                case 4: return slot.Fill(Stage);
                case 5: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion

        #region serialization.methods.slotCount
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }
        #endregion
    }
    #endregion

    #region serialization.class
    public partial class SfStageTableFactor
    {
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal partial class Serializer : CompoundSerializer<SfStageTableFactor>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: the four options, then
            /// Stage, then Options.
            /// </summary>
            protected override void WriteChildren(SfStageTableFactor node, SerializerContext ctx)
            {
                node.Extension.Serialize(ctx);
                node.Dot.Serialize(ctx);
                node.File.Serialize(ctx);
                node.Divide.Serialize(ctx);
                ctx.Write<SfAtName>(node.Stage);
                node.Options.Serialize(ctx);
            }

            protected override SfStageTableFactor CreateObject(SerializerContext ctx)
            {
                // The filler constructor is used here, so neither Stage nor Options is
                // null-checked on read.
                return new SfStageTableFactor(
                    Option<SqlIdent>.Read(ctx),
                    Option<SqlOperator>.Read(ctx),
                    Option<SqlIdent>.Read(ctx),
                    Option<SqlOperator>.Read(ctx),
                    (SfAtName)ctx.Read(),
                    Sequence<ISqlTableFactorOption>.Read(ctx),
                    0);
            }
        }
    }
    #endregion

    #region builder.class
    public partial class SfStageTableFactor
    {
        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<SfStageTableFactor>
        {
            /// <summary>
            /// Extension and File are plain identifiers where null means none. Dot and Divide are
            /// nullable flags that only say whether the operator is wanted, and null means no
            /// choice has been made.
            /// </summary>
            private SqlIdent extension;
            private bool? dot;
            private SqlIdent file;
            private bool? divide;
            private Member<SfAtName> stage;
            private Sequence<ISqlTableFactorOption> options;
            /// <summary>
            /// Created lazily from options by OptionsBuilder and dropped whenever Options is set;
            /// when it exists, its build result takes precedence over options.
            /// </summary>
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public Builder(SfStageTableFactor origin = null) : base(origin)
            {
                // Dot and Divide are not copied from the origin and stay null, which Copy reads as
                // keeping the origin's operators.
                if (origin != null)
                {
                    // An empty Extension or File on the origin becomes null here.
                    extension = origin.Extension.HasValue ? origin.Extension.Value : null;
                    file = origin.File.HasValue ? origin.File.Value : null;
                    stage.Value = origin.Stage;
                    options = origin.Options;
                }
            }

            public override int TypeId { get { return SfConstants.StageTableFactor; } }

            #region fields
            /// <summary>
            /// Like every setter in this builder except Stage's, it marks the builder modified.
            /// </summary>
            public SqlIdent Extension
            {
                get { return extension; }
                set { extension = value; SetModified(); }
            }

            public bool? Dot
            {
                get { return dot; }
                set { dot = value; SetModified(); }
            }

            public SqlIdent File
            {
                get { return file; }
                set { file = value; SetModified(); }
            }

            public bool? Divide
            {
                get { return divide; }
                set { divide = value; SetModified(); }
            }

            public SfAtName Stage
            {
                get { return stage.Value; }
                set
                {
                    // Null is rejected, so Stage can be left unset but never set to null.
                    stage.SetValue(value ?? throw new ArgumentNullException("value", "Stage value can't be null."), this);
                }
            }

            public TBuilder GetStageBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfAtName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                { return GetBuilder(factory, ref stage); }

            public void SetStageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfAtName
                { stage.SetBuilder(builder, this); }

            public Zenletia.Common.AST.MemberProxy<SfAtName> GetStageSlot()
                { return CreateMemberProxy(this, o => ref o.stage); }

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                get
                {
                    // The first access builds a sequence builder over the current options and
                    // later accesses reuse it, so edits made through it accumulate until Options
                    // is set again.
                    return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options));
                }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get { return options; }
                // Dropping optionsBuilder lets the new sequence win in BuildImpl, which prefers a
                // built optionsBuilder over options.
                set { options = value; SetModified(); optionsBuilder = null; }
            }
            #endregion

            #region buildImpl
            /// <summary>
            /// With an origin, extension and file are cast to Option&lt;SqlIdent&gt; and so always
            /// reach Copy as values that replace the origin's, while a null dot or divide keeps the
            /// origin's operator. For example, a builder made from a node that has a Dot and then
            /// left untouched passes dot as null, so the copy keeps that Dot. Without an origin,
            /// SfEmit.Instance.StageTableFactor receives the raw builder values and Comments, and
            /// an ArgumentNullException from it is rethrown as GetMissingMemberException's result.
            /// </summary>
            protected override SfStageTableFactor BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy((Option<SqlIdent>)extension, dot, (Option<SqlIdent>)file, divide, stage.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.StageTableFactor(stage.GetValue(), extension, dot, file, divide, optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
    }
    #endregion

    #region copy.methods
    public partial class SfStageTableFactor
    {
        #region copy.body
        /// <summary>
        /// Redirects a base-class copy through Copy and changes only the options; a null options
        /// keeps the current Options.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableOrQueryFactorBase CopyTableOrQueryFactorBase(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            var newOptions = options;
            var tracker = trackerTokenSource;
            return Copy(options: newOptions, trackerTokenSource: tracker);
        }
        /// <summary>
        /// Applies the same redirect at the SqlTableFactor level, so both inherited copy paths
        /// produce an SfStageTableFactor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            var newOptions = options;
            var tracker = trackerTokenSource;
            return Copy(options: newOptions, trackerTokenSource: tracker);
        }

        /// <summary>
        /// Each null argument keeps this node's value. For dot and divide, true builds the Dot or
        /// Divide operator, false gives Option.Empty and null keeps the current option. For
        /// example, Copy(divide: false) on a node that has a Divide returns a node without it, with
        /// everything else equal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfStageTableFactor Copy(Option<SqlIdent>? extension = null, bool? dot = null, Option<SqlIdent>? file = null, bool? divide = null, SfAtName stage = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = SfEmit.Instance.CreateStageTableFactor(
                extension.HasValue ? extension.Value : Extension,
                dot.HasValue ? dot.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Dot : Option.Empty : Dot,
                file.HasValue ? file.Value : File,
                divide.HasValue ? divide.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Divide : Option.Empty : Divide,
                stage ?? Stage,
                options ?? Options);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        #endregion
    }
    #endregion

    #region replace.method
    public partial class SfStageTableFactor
    {
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the six parts goes through ctx.Apply, the Option parts included, before
            // SfEmit builds the replacement node.
            return SfEmit.Instance.CreateStageTableFactor(ctx.Apply(Extension), ctx.Apply(Dot), ctx.Apply(File), ctx.Apply(Divide), ctx.Apply(Stage), ctx.Apply(Options));
        }
    }
    #endregion

    #region services.property
    public partial class SfStageTableFactor
    {
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services { get { return SfLanguageServices.Instance; } }
    }
    #endregion

    #region initToken
    public partial class SfStageTableFactor
    {
        /// <summary>
        /// Set once by the static constructor, then read and discarded by every instance
        /// constructor.
        /// </summary>
        private static readonly Nil InitToken;

        static SfStageTableFactor()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
    #endregion
}
