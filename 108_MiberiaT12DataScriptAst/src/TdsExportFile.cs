/*
 * Models an export statement that names a target file. Its children, in order, are an optional
 * point operator, the Export keyword held by the TdsExport base, and the required File. It also
 * describes itself as script I/O: a text-format write, native format name "report", no separator,
 * targeting File. Accept hands the node to the visitor's Record, and Leave does nothing.
 * ExtractBindings reports filename parts that begin with "$" as shell-variable sites.
 * Construction, slots, serialization and the Builder follow the same validate-then-chain and
 * emit-a-new-node pattern as the other statement nodes.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast;

public class TdsExportFile : TdsExport, ITdsScriptTopLevelStatement, Miberia.T12Data.Sql.Ast.ITdShellVariableBearingNode, ITdsScriptIo, ITdsScriptIoVisitable
{
    [AfterAttribute("Export")]
    public readonly TdsFileOrDdName File;

    public const string NodeName = "ExportFile";

    private static NodeFactory factory;

    private const long uniqueKey = 639276723738558228L;

    /// <summary>
    /// Constant: this statement is always a write.
    /// </summary>
    public bool IsWrite =>
        true;

    /// <summary>
    /// Virtual so a derived node can report a different format; here it is always Text.
    /// </summary>
    public virtual ScriptIoFormatKind Format =>
        ScriptIoFormatKind.Text;

    public virtual string FormatNative =>
        "report";

    /// <summary>
    /// Returns the same File child that slot 2 exposes.
    /// </summary>
    public TdsFileOrDdName GetIoFile() =>
        File;

    /// <summary>
    /// Always null; this statement has no separator.
    /// </summary>
    public string GetSeparator() =>
        null;

    public void Accept(IScriptIoVisitor visitor)
    {
        // Adds this node to the visitor's record. Leave below adds nothing, so there is no
        // enter/leave pairing to maintain.
        visitor.Record(this);
    }

    public void Leave(IScriptIoVisitor visitor)
    {
    }

    /// <summary>
    /// Lazy iterator: nothing is scanned until the caller enumerates it. Each yielded site carries
    /// only the part's text.
    /// </summary>
    public System.Collections.Generic.IEnumerable<Miberia.T12Data.Sql.Ast.ShellVariableSite> ExtractBindings()
    {
        // The foreach casts every filename part to TdsLiteral, so a part of another type throws
        // InvalidCastException during enumeration.
        foreach (TdsLiteral part in File.Filename.Parts)
        {
            // Parts with null text are skipped. The match is an ordinal prefix test: "$OUTFILE"
            // yields a site, "out$.txt" does not.
            if (part.Text != null && part.Text.StartsWith("$", System.StringComparison.Ordinal))
            {
                yield return new global::Miberia.T12Data.Sql.Ast.ShellVariableSite(part.Text, global::Miberia.T12Data.Sql.Ast.ShellVariableSitePosition.Literal, 0, 0, null);
            }
        }
    }

    [ExcludeFromCodeCoverage]
        protected override TdsExport CopyExport(bool? point, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, null, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, null, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public TdsExportFile Copy(bool? point  = null, TdsFileOrDdName file  = null, ICopyTrackerTokenSource trackerTokenSource  = null) =>
            CopyExportFile(point, file, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected virtual TdsExportFile CopyExportFile(bool? point, TdsFileOrDdName file, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Point follows the tri-state rule: null keep, true new token, false empty. The Export
            // keyword is always reused, and File is replaced only when file is non-null.
            var copy = TdsEmit.Instance.CreateExportFile(point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : Option.Empty : Point, Export, file ?? File);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword export, TdsFileOrDdName file)
        {
            // Checks export before file, so when both are null the reported name is
            // TdsExport.NodeName, not "File".
            var argumentNullException = (export == null) ? TdsExport.NodeName : (file == null) ? "File" : null;
            if (argumentNullException != null)
            {
                throw new ArgumentNullException(argumentNullException, "TdsExportFile must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdsExportFile(Option<TdsOperator> point, TdsKeyword export, TdsFileOrDdName file) : this(MemberValidation(export, file) ? point : default, export, file, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsExportFile(Option<TdsOperator> point, TdsKeyword export, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, file) ? point : default, export, file) { }

        [ExcludeFromCodeCoverage]
        protected TdsExportFile(Option<TdsOperator> point, TdsKeyword export, TdsFileOrDdName file, int __filler)
            : base(point, export, 0)
        {
            File = file;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExportFile(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword export, TdsFileOrDdName file)
            : base(ref locationInfo, point, export)
        {
            File = file;
        }

        [ExcludeFromCodeCoverage]
        protected TdsExportFile(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExportFile(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsExportFile(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsExportFile(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType =>
            TdsConstants.ExportFile;

        /// <summary>
        /// Slot order is point, export, file, which matches Serializer.WriteChildren and Replace.
        /// Indexes outside 0–2 throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => Point.Fill(ref slot),
                1 => slot.Fill(Export),
                2 => slot.Fill(File),
                _ => throw new ArgumentException("Index out of bounds"),
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount =>
            3;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsExportFile, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdsEmit.Instance.CreateExportFile(ctx.Apply(Point), ctx.Apply(Export), ctx.Apply(File));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExportFile, Builder>
        {
            protected override TdsExportFile CreateErrorNode(ref LocationInfo location) =>
                new TdsExportFile(ref location);

            protected override TdsExportFile CreateErrorNode(Sequence<PlainAtom> text) =>
                new TdsExportFile(text);

            public override Builder CreateBuilder(TdsExportFile node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsExportFile>
        {
            public override long Key =>
                uniqueKey;

            protected override void WriteChildren(TdsExportFile node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Export);
                ctx.Write(node.File);
            }

            /// <summary>
            /// Reads in the write order and uses the filler constructor, so deserialized values are
            /// not validated.
            /// </summary>
            protected override TdsExportFile CreateObject(SerializerContext ctx) =>
                new TdsExportFile(Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsFileOrDdName)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExportFile>
        {
            private bool? point;
            /// <summary>
            /// Holds either a File node or a nested builder for it, resolved by GetValue at build
            /// time.
            /// </summary>
            private BaseBuilder.Member<TdsFileOrDdName> file;

            public Builder(TdsExportFile origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Point.HasValue)
                    {
                        point = origin.Point.HasValue;
                    }
                    // Seeds the file member from the origin; point is set only when the origin has
                    // one.
                    file.Value = origin.File;
                }
            }

            public override int TypeId =>
                TdsConstants.ExportFile;

            public bool? Point
            {
                get => point;
                set
                {
                    point = value;
                    SetModified();
                }
            }

            public TdsFileOrDdName File
            {
                get => file.Value;
                // Null is rejected here, so File cannot be cleared through the setter.
                set => file.SetValue(value ?? throw new ArgumentNullException("value", "File value can't be null."), this);
            }

            public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TdsFileOrDdName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsFileOrDdName, TNode, TBuilder>(factory, ref file);

            public TdsFileOrDdName.Builder GetFileBuilder() =>
                GetFileBuilder(TdsFileOrDdName.Factory);

            public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TdsFileOrDdName
            {
                file.SetBuilder(builder, this);
            }

            public MemberProxy<TdsFileOrDdName> GetFileSlot() =>
                CreateMemberProxy<Builder, TdsFileOrDdName>(this, (builder) => ref builder.file);

            protected override TdsExportFile BuildImpl()
            {
                if (Origin != null)
                {
                    // Copies the origin with the point flag and the current file value; a null
                    // file keeps the origin's File.
                    return Origin.Copy(point, file.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, File must have been set. Otherwise TdsEmit's
                    // null-argument failure is rethrown as the builder's missing-member exception.
                    return TdsEmit.Instance.ExportFile(file.GetValue(), point, base.Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
}
