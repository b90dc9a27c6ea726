/*
 * Defines the export statement node that writes to an output file. On top of the optional point
 * operator and the Export keyword kept by TdsExport, it holds an Outfile keyword, a path for the
 * file and a sequence of export options. GetSlot exposes the five children by position, the
 * serializer writes and reads them in that same order, and Replace rebuilds the node from all of
 * them. Copy, and the base-class copy hooks that forward to it, creates a new node through TdsEmit
 * and overrides only the point flag, path or options passed in. The builder tracks edits to those
 * three parts and produces the final node either as a copy of an origin or through TdsEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFEExportOutfile : TdsExport, IAst
        
    {
        [After("Export")]
        public readonly TdsKeyword Outfile;
        [After("Outfile")]
        public readonly TdsPath FileId;
        [After("FileId")]
        public readonly Sequence<TdsFEExportOption> Options;

        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdsKeyword export, TdsKeyword outfile, TdsPath fileId, Sequence<TdsFEExportOption> options)
        {
            String paramName = (export==null ? TdsExport.NodeName : outfile==null ? "Outfile" : fileId==null ? "FileId" : options==null ? "Options" : default(string));
            if(paramName != null)
                throw new ArgumentNullException(paramName, "TdsFEExportOutfile must not contain null members.");
            return true;
        }

        /// <summary>
        /// Chains to the int-filler overload with 0, which stores every child as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFEExportOutfile(Option<TdsOperator> point, TdsKeyword export, TdsKeyword outfile, TdsPath fileId, Sequence<TdsFEExportOption> options) : this(point, export, outfile, fileId, options, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsFEExportOutfile(Option<TdsOperator> point, TdsKeyword export, TdsKeyword outfile, TdsPath fileId, Sequence<TdsFEExportOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, point, export, outfile, fileId, options) { }

        /// <summary>
        /// Point and Export go to the base constructor; this class stores only its own three
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFEExportOutfile(Option<TdsOperator> point, TdsKeyword export, TdsKeyword outfile, TdsPath fileId, Sequence<TdsFEExportOption> options, int __filler) : base(point, export, default(int))
        {
            this.Outfile = outfile;
            this.FileId = fileId;
            this.Options = options;
        }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportOutfile(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export, TdsKeyword outfile, TdsPath fileId, Sequence<TdsFEExportOption> options) : base (ref locationInfo, point, export)
        {
            this.Outfile = outfile;
            this.FileId = fileId;
            this.Options = options;
        }

        /// <summary>
        /// These error and partial-node constructors leave Outfile, FileId and Options unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFEExportOutfile(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsFEExportOutfile(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsFEExportOutfile(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsFEExportOutfile(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.FEExportOutfile;

        public const string NodeName = "FEExportOutfile";

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index){
                // 0 is the optional point operator, 1 Export, 2 Outfile, 3 FileId and 4 the
                // options sequence; Point and Options fill the slot themselves because they are an
                // Option and a Sequence rather than single nodes.
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Export);
                case 2: return slot.Fill(Outfile);
                case 3: return slot.Fill(FileId);
                case 4: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsFEExportOutfile, Builder>
        {
            protected override TdsFEExportOutfile CreateErrorNode(ref LocationInfo location) {
                return new TdsFEExportOutfile(ref location);
            }

            protected override TdsFEExportOutfile CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsFEExportOutfile(text);
            }

            public override Builder CreateBuilder(TdsFEExportOutfile node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage] 
        public static Factory<TdsFEExportOutfile, Builder> Factory
        {
            get{ return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;
        
        /// <summary>
        /// Both base copy hooks pass null for FileId and Options so those keep their current
        /// values, and only the point flag can change.
        /// </summary>
        [ExcludeFromCodeCoverage] 
        protected override TdsExport CopyExport(bool? point, ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(point, default(TdsPath), default(Sequence<TdsFEExportOption>), trackerTokenSource);
        }

        [ExcludeFromCodeCoverage] 
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) {
            return Copy(point, default(TdsPath), default(Sequence<TdsFEExportOption>), trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public TdsFEExportOutfile Copy(bool? point = default(bool?), TdsPath fileId = default(TdsPath), Sequence<TdsFEExportOption> options = default(Sequence<TdsFEExportOption>), ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null point keeps the current Point, true installs Operator.Point and false makes
            // it empty, so Copy(false) on a node with a point yields one without it. A null fileId
            // or options likewise keeps the existing value, while Export and Outfile are always
            // reused.
            TdsFEExportOutfile node = TdsEmit.Instance.CreateFEExportOutfile(point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : this.Point, this.Export, this.Outfile, fileId ?? this.FileId, options ?? this.Options);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child, including the optional Point and the Options sequence, goes through the
            // replacer before the node is rebuilt.
            return TdsEmit.Instance.CreateFEExportOutfile(ctx.Apply(this.Point), ctx.Apply(this.Export), ctx.Apply(this.Outfile), ctx.Apply(this.FileId), ctx.Apply(this.Options));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFEExportOutfile>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsFEExportOutfile node, SerializerContext ctx)
            {
                // The write order is Point, Export, Outfile, FileId, Options, and it must match
                // the reads in CreateObject.
                node.Point.Serialize(ctx);
                ctx.Write(node.Export);
                ctx.Write(node.Outfile);
                ctx.Write(node.FileId);
                node.Options.Serialize(ctx);
            }

            protected override TdsFEExportOutfile CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, matching the write order.
                return new TdsFEExportOutfile(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsPath)ctx.Read(), Sequence<TdsFEExportOption>.Read(ctx), default(int));
            }
        }

        [ExcludeFromCodeCoverage]
        
        public class Builder : CompoundBuilder<TdsFEExportOutfile> {
            
            /// <summary>
            /// A null point leaves the point operator as it is when an origin is copied; fileId can
            /// hold either a plain value or a child builder.
            /// </summary>
            private bool? point;
            private Member<TdsPath> fileId;
            private Sequence<TdsFEExportOption> options;
            private SequenceBuilder<TdsFEExportOption> optionsBuilder;
            
            public Builder(TdsFEExportOutfile origin = null) : base (origin) {
                if(origin != null)
                {
                    // point is set only when the origin has a point, and then to true; an origin
                    // without one leaves it null, so the copy keeps the empty Point.
                    if(origin.Point.HasValue) this.point = origin.Point.HasValue;
                    this.fileId.Value = origin.FileId;
                    this.options = origin.Options;
                }
            }

            public override int TypeId => TdsConstants.FEExportOutfile;

            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    SetModified();
                }
            }
            public TdsPath FileId
            {
                get{ return fileId.Value; }
                // Null is rejected with ArgumentNullException before SetValue is called with this
                // builder.
                set{ fileId.SetValue(value ?? throw new ArgumentNullException("value", "FileId value can't be null."), this); }
            }
            
            public TBuilder GetFileIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: TdsPath
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Works on fileId by reference; once fileId carries a builder, BuildImpl uses that
                // builder's result instead of the plain value.
                return ((IBaseBuilder)this).GetBuilder(factory, ref fileId);
            }
            
            public TdsPath.Builder GetFileIdBuilder()
            {
                return GetFileIdBuilder<TdsPath, TdsPath.Builder>(TdsPath.Factory);
            }
            
            public void SetFileIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: TdsPath
            {
                fileId.SetBuilder(builder, this);
            }

            public MemberProxy<TdsPath> GetFileIdSlot()
            {
                // The lambda returns a reference to this builder's fileId field, so the proxy
                // reads and writes that member rather than a copy.
                return CreateMemberProxy<Builder, TdsPath>(this, (Builder builder)=> ref builder.fileId);
            }

            public SequenceBuilder<TdsFEExportOption> OptionsBuilder
            {
                // Created on first access from the current options; BuildImpl then prefers its
                // built result over the options field.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            
            public Sequence<TdsFEExportOption> Options
            {
                get{ return options; }
                // Dropping the sequence builder makes the newly assigned sequence the one that
                // gets built, instead of edits made through an older OptionsBuilder.
                set{ options = value; SetModified(); optionsBuilder = null; }
            }

            
            protected override TdsFEExportOutfile BuildImpl() {
                // With an origin, the point flag, path and options go to Copy, where a null point
                // keeps the origin's Point; otherwise TdsEmit builds the node, and a null-argument
                // failure becomes the exception from GetMissingMemberException.
                if (this.Origin != null) return this.Origin.Copy(this.point, fileId.Builder?.Build() ?? this.fileId.Value, optionsBuilder?.Build() ?? this.options, CopyTrackerToken);
                try {
                    return TdsEmit.Instance.FEExportOutfile(this.point, fileId.Builder?.Build() ?? this.fileId.Value, optionsBuilder?.Build() ?? this.options, this.Comments);
                } catch(ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        private const long uniqueKey = 639276723738903201L;
    }

}
