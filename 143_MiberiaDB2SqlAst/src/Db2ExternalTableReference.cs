/*
 * Defines an immutable DB2 syntax-tree node for an external table reference. It holds the EXTERNAL
 * keyword, a file name, an optional correlation name, and a column definition or LIKE clause. It
 * also holds USING with a parenthesised list of importing options, plus the table-factor options
 * kept by the SqlTableFactor base. Nodes are made through Db2Emit or the nested Builder; the
 * internal constructors null-check every reference member, while the protected ones store values
 * as given. GetSlot, the Serializer, Copy and Replace all handle the same nine children in the
 * same order. The members declared here are readonly, so Copy and the Builder produce new nodes
 * instead of editing an existing one.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

#nullable disable

namespace Miberia.DB2.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public partial class Db2ExternalTableReference 
    {
        /// <summary>
        /// Every constructor reads this field, which runs the static constructor first and with it
        /// the read of Db2LanguageServices.InitToken. This means the language services type is
        /// initialized before any node is built.
        /// </summary>
        private static readonly Nil InitToken;
        static Db2ExternalTableReference()
        {
            InitToken = Db2LanguageServices.InitToken;
        }
        /// <summary>
        /// Cached instance behind the Factory property, created on first access.
        /// </summary>
        private static NodeFactory factory;
    }
    public partial class Db2ExternalTableReference //Constructor
    {
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the constructor initializer, before
        /// the base constructor, and either throws or returns true, so the conditional always
        /// passes external through unchanged. CorrelationName is not checked because an Option can
        /// represent absence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ExternalTableReference(SqlKeyword external, SqlName fileName, Option<SqlAsCorrelationName> correlationName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlKeyword @using, SqlPunctuator lpar, Sequence<Db2ImportingOption> importingOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(external, fileName, columndDefinitionOrLikeClause, @using, lpar, importingOptions, rpar, options) ? external : null, fileName, correlationName, columndDefinitionOrLikeClause, @using, lpar, importingOptions, rpar, options, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword external, SqlName fileName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlKeyword @using, SqlPunctuator lpar, Sequence<Db2ImportingOption> importingOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
        {
            // Checks members in declaration order and reports only the first null one by name. For
            // example, with both fileName and rpar null, the exception names FileName.
            var __notNullMember__ = external == null? "External" :
                            fileName == null? "FileName" :
                            columndDefinitionOrLikeClause == null? "ColumndDefinitionOrLikeClause" :
                            @using == null? "Using" :
                            lpar == null? "Lpar" :
                            importingOptions == null? "ImportingOptions" :
                            rpar == null? "Rpar" :
                            options == null? "Options" :
                            null;
            if(__notNullMember__ != null)
            {
                throw new ArgumentNullException(__notNullMember__, "Db2ExternalTableReference must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Unchecked constructor that stores its arguments as given. The trailing int only
        /// separates this signature from the validating internal one with the same leading
        /// parameters. The Serializer calls this overload, so deserialized nodes skip the null
        /// check. Options is handed to the base class, which keeps that member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ExternalTableReference(SqlKeyword external, SqlName fileName, Option<SqlAsCorrelationName> correlationName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlKeyword @using, SqlPunctuator lpar, Sequence<Db2ImportingOption> importingOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler)
            :base(options, 0)
        {
            {
                _ = InitToken;
                this.External = external;
                this.FileName = fileName;
                this.CorrelationName = correlationName;
                this.ColumndDefinitionOrLikeClause = columndDefinitionOrLikeClause;
                this.Using = @using;
                this.Lpar = lpar;
                this.ImportingOptions = importingOptions;
                this.Rpar = rpar;
            }
        }
        /// <summary>
        /// Validating variant that also records a source location; validation again runs before the
        /// location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2ExternalTableReference(SqlKeyword external, SqlName fileName, Option<SqlAsCorrelationName> correlationName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlKeyword @using, SqlPunctuator lpar, Sequence<Db2ImportingOption> importingOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(external, fileName, columndDefinitionOrLikeClause, @using, lpar, importingOptions, rpar, options)? external : null, fileName, correlationName, columndDefinitionOrLikeClause, @using, lpar, importingOptions, rpar, options)
        {
        }
        /// <summary>
        /// Unchecked location-aware constructor; as in the filler overload, options go to the base
        /// rather than being assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ExternalTableReference(ref LocationInfo locationInfo, SqlKeyword external, SqlName fileName, Option<SqlAsCorrelationName> correlationName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlKeyword @using, SqlPunctuator lpar, Sequence<Db2ImportingOption> importingOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
            :base(ref locationInfo, options)
        {
            {
                _ = InitToken;
                this.External = external;
                this.FileName = fileName;
                this.CorrelationName = correlationName;
                this.ColumndDefinitionOrLikeClause = columndDefinitionOrLikeClause;
                this.Using = @using;
                this.Lpar = lpar;
                this.ImportingOptions = importingOptions;
                this.Rpar = rpar;
            }
        }
        /// <summary>
        /// Error-node constructors assign none of the members declared in this class, so External,
        /// FileName and the rest stay unassigned on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2ExternalTableReference(ref LocationInfo locationInfo, bool isError)
            :base(ref locationInfo, isError)
        {
            {
                _ = InitToken;
            }
        }
        /// <summary>
        /// Builds an error node from raw text atoms, as NodeFactory does when only the text is
        /// available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ExternalTableReference(Sequence<PlainAtom> text)
            :base(text)
        {
            {
                _ = InitToken;
            }
        }
        /// <summary>
        /// Used by NodeFactory for an error node tied to a source location; it passes isError as
        /// true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2ExternalTableReference(ref LocationInfo locationInfo)
            :base(ref locationInfo, true)
        {
            {
                _ = InitToken;
            }
        }
        [ExcludeFromCodeCoverage]
        protected Db2ExternalTableReference(PlainAtom node)
            :base(node)
        {
            {
                _ = InitToken;
            }
        }
    }
    public partial class Db2ExternalTableReference //ICompound Implementation
    {
        /// <summary>
        /// Same type id as Builder.TypeId, so a node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.ExternalTableReference; } }
        /// <summary>
        /// Maps child positions to members in source order: 0 External, 1 FileName, 2
        /// CorrelationName, 3 ColumndDefinitionOrLikeClause, 4 Using, 5 Lpar, 6 ImportingOptions, 7
        /// Rpar, 8 Options. Option and Sequence members fill the slot themselves, so an absent
        /// correlation name or an empty list is handled by those types. Any other index throws
        /// ArgumentException. Keep this switch, SlotCount and the Serializer in step when members
        /// change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(External);
                case 1:
                    return slot.Fill(FileName);
                case 2:
                    return CorrelationName.Fill(ref slot);
                case 3:
                    return slot.Fill(ColumndDefinitionOrLikeClause);
                case 4:
                    return slot.Fill(Using);
                case 5:
                    return slot.Fill(Lpar);
                case 6:
                    return ImportingOptions.Fill(ref slot);
                case 7:
                    return slot.Fill(Rpar);
                case 8:
                    return Options.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases GetSlot accepts, 0 through 8.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }
    }
    public partial class Db2ExternalTableReference : IDb2Ast
    {
        /// <summary>
        /// Returned by Serializer.Key as this node type's identifier in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723740375828L;
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2ExternalTableReference>
        {
            public override long Key { get { return Db2ExternalTableReference.uniqueKey; } }
            /// <summary>
            /// Writes the nine children in slot order. CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(Db2ExternalTableReference node, SerializerContext ctx)
            {
                ctx.Write(node.External);
                ctx.Write(node.FileName);
                node.CorrelationName.Serialize(ctx);
                ctx.Write(node.ColumndDefinitionOrLikeClause);
                ctx.Write(node.Using);
                ctx.Write(node.Lpar);
                node.ImportingOptions.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.Options.Serialize(ctx);
            }
            /// <summary>
            /// C# evaluates arguments left to right, so each ctx.Read call consumes the value
            /// written at the matching position. The trailing 0 selects the unchecked constructor.
            /// </summary>
            protected override Db2ExternalTableReference CreateObject(SerializerContext ctx)
            {
                return new Db2ExternalTableReference((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), (ISqlTableContentsSource)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<Db2ImportingOption>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }
    }
    public partial class Db2ExternalTableReference //Node Factory
    {
        /// <summary>
        /// Lazily creates the shared NodeFactory, typed to build through
        /// Db2ExternalTableReference.Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2ExternalTableReference, Db2ExternalTableReference.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Supplies error nodes from either a source location or raw text using the matching
        /// constructors, and opens a Builder over an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2ExternalTableReference, Db2ExternalTableReference.Builder>
        {
            protected override Db2ExternalTableReference CreateErrorNode(ref LocationInfo location)
            {
                return new Db2ExternalTableReference(ref location);
            }
            protected override Db2ExternalTableReference CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2ExternalTableReference(text);
            }
            public override Builder CreateBuilder(Db2ExternalTableReference node)
            {
                return new Db2ExternalTableReference.Builder(node);
            }
        }
    }
    public partial class Db2ExternalTableReference : SqlTableFactor
    {
        /// <summary>
        /// Lets base-class code replace only the table-factor options. Every other member is passed
        /// as null, which Copy reads as keep the current value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            Sequence<ISqlTableFactorOption> __p0 = options;
            ICopyTrackerTokenSource __p1 = trackerTokenSource;
            return Copy(null, null , null , null , __p0, __p1);
        }
        /// <summary>
        /// Returns a new node in which each non-null argument replaces the current member;
        /// External, Using, Lpar and Rpar are always reused. correlationName is a nullable Option,
        /// so null means keep, while an Option with no value drops an existing correlation name.
        /// For example, Copy(fileName: n) yields a node equal to this one except that FileName is
        /// n.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2ExternalTableReference Copy(SqlName fileName = null, Option<SqlAsCorrelationName>? correlationName = null, ISqlTableContentsSource columndDefinitionOrLikeClause = null, Sequence<Db2ImportingOption> importingOptions = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2ExternalTableReference __result0__ = Db2Emit.Instance.CreateExternalTableReference(this.External, fileName ?? this.FileName, correlationName ?? this.CorrelationName, columndDefinitionOrLikeClause ?? this.ColumndDefinitionOrLikeClause, this.Using, this.Lpar, importingOptions ?? this.ImportingOptions, this.Rpar, options ?? this.Options);
            // Registers the copy through TrackCopy, passing the optional tracker source.
            TrackCopy(__result0__,trackerTokenSource);
            return __result0__;
        }
        /// <summary>
        /// Applies the replacer to every child, tokens included, and rebuilds the node from the
        /// results. The typed Apply calls cover the Option member and the interface-typed clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateExternalTableReference(ctx.Apply(this.External), ctx.Apply(this.FileName), ctx.Apply<SqlAsCorrelationName>(this.CorrelationName), ctx.Apply<ISqlTableContentsSource>(this.ColumndDefinitionOrLikeClause), ctx.Apply(this.Using), ctx.Apply(this.Lpar), ctx.Apply(this.ImportingOptions), ctx.Apply(this.Rpar), ctx.Apply(this.Options));
        }
    }
    public partial class Db2ExternalTableReference //Services
    {
        /// <summary>
        /// Connects every node of this type to the DB2 language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services{get { return Db2LanguageServices.Instance; }}
    }
    public partial class Db2ExternalTableReference
    {
        /// <summary>
        /// Mutable builder for this node. Only FileName, CorrelationName,
        /// ColumndDefinitionOrLikeClause, ImportingOptions and Options can be set. The keywords and
        /// punctuators are not exposed: BuildImpl takes them from Origin through Copy, or leaves
        /// them to Db2Emit.ExternalTableReference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2ExternalTableReference>
        {
            [ExcludeFromCodeCoverage]
            public Builder(Db2ExternalTableReference origin = null) : base(origin) 
            {
                // Seeds the members from an existing node. The correlation name is copied only
                // when present; otherwise that member stays unset.
                if(origin != null)
                {
                    fileName.Value = origin.FileName;
                    if( origin.CorrelationName.HasValue)
                        correlationName.Value = origin.CorrelationName.Value;
                    columndDefinitionOrLikeClause.Value = origin.ColumndDefinitionOrLikeClause;
                    importingOptions = origin.ImportingOptions;
                    options = origin.Options;
                }
            }
            public override int TypeId { get { return Db2Constants.ExternalTableReference; } }
            /// <summary>
            /// Holds either a plain value or a nested builder; BuildImpl resolves it with GetValue.
            /// </summary>
            private Member<SqlName> fileName;
            [ExcludeFromCodeCoverage]
            public SqlName FileName
            {
                get { return fileName.Value; }
                // Rejects null because FileName is required; the ArgumentNullException names
                // value.
                set { fileName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FileName value can't be null."), this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetFileNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder , IAstBuilder<TNode> 
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.fileName);
            }
            [ExcludeFromCodeCoverage]
            public void SetFileNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName 
            {
                this.fileName.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetFileNameSlot()
            {
                return CreateMemberProxy<Db2ExternalTableReference.Builder, SqlName>(this, static (Db2ExternalTableReference.Builder builder) => ref builder.fileName);
            }
            private Member<SqlAsCorrelationName> correlationName;
            [ExcludeFromCodeCoverage]
            public SqlAsCorrelationName CorrelationName
            {
                get { return correlationName.Value; }
                // Unlike the required members, null is accepted here and means no correlation
                // name.
                set { correlationName.SetValue(value, this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetCorrelationNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder , IAstBuilder<TNode> 
            {
                return GetBuilder<SqlAsCorrelationName, TNode, TBuilder>(factory, ref this.correlationName);
            }
            [ExcludeFromCodeCoverage]
            public void SetCorrelationNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsCorrelationName 
            {
                this.correlationName.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlAsCorrelationName> GetCorrelationNameSlot()
            {
                return CreateMemberProxy<Db2ExternalTableReference.Builder, SqlAsCorrelationName>(this, static (Db2ExternalTableReference.Builder builder) => ref builder.correlationName);
            }
            private Member<ISqlTableContentsSource> columndDefinitionOrLikeClause;
            [ExcludeFromCodeCoverage]
            public ISqlTableContentsSource ColumndDefinitionOrLikeClause
            {
                get { return columndDefinitionOrLikeClause.Value; }
                // Required like FileName, so null is rejected.
                set { columndDefinitionOrLikeClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ColumndDefinitionOrLikeClause value can't be null."), this); }
            }
            [ExcludeFromCodeCoverage]
            public TBuilder GetColumndDefinitionOrLikeClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlTableContentsSource where TBuilder : BaseBuilder , IAstBuilder<TNode> 
            {
                return GetBuilder<ISqlTableContentsSource, TNode, TBuilder>(factory, ref this.columndDefinitionOrLikeClause);
            }
            [ExcludeFromCodeCoverage]
            public void SetColumndDefinitionOrLikeClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlTableContentsSource 
            {
                this.columndDefinitionOrLikeClause.SetBuilder(builder, this);
            }
            [ExcludeFromCodeCoverage]
            public MemberProxy<ISqlTableContentsSource> GetColumndDefinitionOrLikeClauseSlot()
            {
                return CreateMemberProxy<Db2ExternalTableReference.Builder, ISqlTableContentsSource>(this, static (Db2ExternalTableReference.Builder builder) => ref builder.columndDefinitionOrLikeClause);
            }
            /// <summary>
            /// Each sequence has a raw value and a lazily created builder. Once the builder exists,
            /// BuildImpl builds from it and ignores the raw value.
            /// </summary>
            private SequenceBuilder<Db2ImportingOption> importingOptionsBuilder;
            private Sequence<Db2ImportingOption> importingOptions;
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<Db2ImportingOption> ImportingOptionsBuilder
            {
                get 
                {
                    // Starts from the current importingOptions, so edits through the builder
                    // extend whatever the origin supplied.
                    importingOptionsBuilder = importingOptionsBuilder ?? CreateSequenceBuilder<Db2ImportingOption>(this.importingOptions);
                    return importingOptionsBuilder;
                }
            }
            [ExcludeFromCodeCoverage]
            public Sequence<Db2ImportingOption> ImportingOptions
            {
                get 
                {
                    return this.importingOptions;
                }
                set 
                {
                    // Assigning a whole sequence marks the builder modified and discards any
                    // sequence builder, so the assigned value wins over earlier builder edits.
                    this.importingOptions = value;
                    this.SetModified();
                    this.importingOptionsBuilder = null;
                }
            }
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            private Sequence<ISqlTableFactorOption> options;
            [ExcludeFromCodeCoverage]
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                get 
                {
                    // Same lazy pattern as ImportingOptionsBuilder, seeded from the current
                    // options.
                    optionsBuilder = optionsBuilder ?? CreateSequenceBuilder<ISqlTableFactorOption>(this.options);
                    return optionsBuilder;
                }
            }
            [ExcludeFromCodeCoverage]
            public Sequence<ISqlTableFactorOption> Options
            {
                get 
                {
                    return this.options;
                }
                set 
                {
                    // Same rule as ImportingOptions: the assignment replaces any pending builder
                    // edits.
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }
            [ExcludeFromCodeCoverage]
            protected override Db2ExternalTableReference BuildImpl()
            {
                if(this.Origin != null)
                {
                    // Copy takes the correlation name as an Option, so the resolved value is
                    // wrapped with Option.New here.
                    return this.Origin.Copy(this.fileName.GetValue(),correlationName: Option.New(((IBuilder<SqlAsCorrelationName>)this.correlationName.Builder)?.Build() ?? this.correlationName.Value), columndDefinitionOrLikeClause: this.columndDefinitionOrLikeClause.GetValue(), importingOptions: ((BaseBuilder<Sequence<Db2ImportingOption>>)this.importingOptionsBuilder)?.Build() ?? this.importingOptions, options: ((BaseBuilder<Sequence<ISqlTableFactorOption>>)this.optionsBuilder)?.Build() ?? this.options, trackerTokenSource: this.CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.ExternalTableReference(this.fileName.GetValue(), columndDefinitionOrLikeClause: this.columndDefinitionOrLikeClause.GetValue(), correlationName: ((IBuilder<SqlAsCorrelationName>)this.correlationName.Builder)?.Build() ?? this.correlationName.Value, importingOptions: ((BaseBuilder<Sequence<Db2ImportingOption>>)this.importingOptionsBuilder)?.Build() ?? this.importingOptions, options: ((BaseBuilder<Sequence<ISqlTableFactorOption>>)this.optionsBuilder)?.Build() ?? this.options, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member surfaces as ArgumentNullException and is rethrown
                    // through GetMissingMemberException. For example, building a new node without
                    // ever setting FileName ends here.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
    public partial class Db2ExternalTableReference : IVisitable<IAst>
    {
    }
    public partial class Db2ExternalTableReference
    {
        /// <summary>
        /// The attributes fix source order, External first and each later member after the named
        /// one. This order matches GetSlot and the Serializer, with Options inherited from the base
        /// and placed last.
        /// </summary>
        [FirstAttribute] public readonly SqlKeyword External;
        [AfterAttribute("External")] public readonly SqlName FileName;
        [AfterAttribute("FileName")] public readonly Option<SqlAsCorrelationName> CorrelationName;
        [AfterAttribute("CorrelationName")] public readonly ISqlTableContentsSource ColumndDefinitionOrLikeClause;
        [AfterAttribute("ColumndDefinitionOrLikeClause")] public readonly SqlKeyword Using;
        [AfterAttribute("Using")] public readonly SqlPunctuator Lpar;
        [AfterAttribute("Lpar")] public readonly Sequence<Db2ImportingOption> ImportingOptions;
        [AfterAttribute("ImportingOptions")] public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Textual name for this node kind, separate from the integer type id in Db2Constants.
        /// </summary>
        public const string NodeName = "ExternalTableReference";
    }
}
