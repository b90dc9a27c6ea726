/*
 * Defines the syntax-tree node for an export statement that carries an IndicData keyword, an
 * optional defer clause and a file or DD target, written out in binary format. Its five children
 * keep one fixed order (point, Export, IndicData, defer clause, File) across slot access,
 * replacement, serialization and rebuilding. Validated internal constructors check required
 * members before the base constructor runs, while protected ones build nodes unchecked or as error
 * nodes. Copies and builder output go through TdsEmit, and the nested Serializer writes and reads
 * the children in the same order.
 */
using System;

using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsExportIndicData : TdsExportFile
    {
        public const string NodeName = "ExportIndicData";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static TdsExportIndicData.NodeFactory factory;
        /// <summary>
        /// Key that identifies this node type to the serializer.
        /// </summary>
        private const long uniqueKey = 639276723738560919;

        /// <summary>
        /// The argument names the member that comes before this one in slot order.
        /// </summary>
        [After("Export")]
        public readonly TdsKeyword IndicData;
        [After("IndicData")]
        public readonly Option<TdsDeferTransOrDeferLimit> DeferTransOrLimit;

        public override ScriptIoFormatKind Format => ScriptIoFormatKind.Binary;

        public override string FormatNative => "indicdata";

        /// <summary>
        /// Throws ArgumentNullException for the first null among export, indicData and file, and
        /// otherwise returns true; point and the defer clause are Options and are not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword export, TdsKeyword indicData,
            TdsFileOrDdName file) =>
            export is null ? throw new ArgumentNullException(TdsExport.NodeName, "TdsExportIndicData must not contain null members.") :
                indicData is null ? throw new ArgumentNullException(nameof(IndicData), "TdsExportIndicData must not contain null members.") :
                file is null ? throw new ArgumentNullException(nameof(File), "TdsExportIndicData must not contain null members.") :
                true;

        /// <summary>
        /// The check is called inside the this(...) argument list so that it runs before any base
        /// constructor; because it only returns true or throws, point is always passed on
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsExportIndicData(Option<TdsOperator> point, TdsKeyword export, TdsKeyword indicData, Option<TdsDeferTransOrDeferLimit> deferTransOrLimit, TdsFileOrDdName file) : this(MemberValidation(export, indicData, file) ? point : default, export, indicData, deferTransOrLimit, file, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsExportIndicData(Option<TdsOperator> point, TdsKeyword export, TdsKeyword indicData, Option<TdsDeferTransOrDeferLimit> deferTransOrLimit, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(export, indicData, file) ? point : default, export, indicData, deferTransOrLimit, file) { }

        /// <summary>
        /// The unused int only sets this signature apart from the validated one; no null check runs
        /// here, and the serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExportIndicData(Option<TdsOperator> point, TdsKeyword export,
            TdsKeyword indicData, Option<TdsDeferTransOrDeferLimit> deferTransOrLimit,
            TdsFileOrDdName file, int __filler)
            : base(point, export, file, 0)
        {
            IndicData = indicData;
            DeferTransOrLimit = deferTransOrLimit;
        }

        /// <summary>
        /// Same as the filler constructor, but it also records source location and does no null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExportIndicData(ref LocationInfo locationInfo, Option<TdsOperator> point,
            TdsKeyword export, TdsKeyword indicData,
            Option<TdsDeferTransOrDeferLimit> deferTransOrLimit, TdsFileOrDdName file)
            : base(ref locationInfo, point, export, file)
        {
            IndicData = indicData;
            DeferTransOrLimit = deferTransOrLimit;
        }

        /// <summary>
        /// Builds an error node at a location; the isError flag goes to the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsExportIndicData(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        /// <summary>
        /// Builds an error node from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsExportIndicData(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsExportIndicData(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsExportIndicData(PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.ExportIndicData;

        /// <summary>
        /// Option members fill the slot through their own Fill, so an empty point or defer clause
        /// is handled by Option; any index outside 0 to 4 throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Export);
                case 2: return slot.Fill(IndicData);
                case 3: return DeferTransOrLimit.Fill(ref slot);
                case 4: return slot.Fill(File);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Supplies error nodes and builders for this node type to generic tree code.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsExportIndicData, Builder>
        {
            protected override TdsExportIndicData CreateErrorNode(ref LocationInfo location) =>
                new TdsExportIndicData(ref location);

            protected override TdsExportIndicData CreateErrorNode(Sequence<PlainAtom> text) =>
                new TdsExportIndicData(text);

            public override Builder CreateBuilder(TdsExportIndicData node) =>
                new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsExportIndicData, TdsExportIndicData.Builder> Factory =>
            factory ?? (factory = new TdsExportIndicData.NodeFactory());

        /// <summary>
        /// Base-class copy hooks send all requests to Copy, so members they do not name keep their
        /// current values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsExportFile CopyExportFile(bool? point, TdsFileOrDdName file,
            ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, file: file, trackerTokenSource: trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override TdsExport CopyExport(bool? point, ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, trackerTokenSource: trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point,
            ICopyTrackerTokenSource trackerTokenSource) =>
            Copy(point, trackerTokenSource: trackerTokenSource);

        /// <summary>
        /// A null argument keeps the current member; point true sets Operator.Point and false
        /// clears it. Because deferTransOrLimit is a nullable Option, passing an empty Option
        /// removes the clause, whereas null keeps it. For example, Copy(point: false) on a node
        /// with a point returns the same node without the point. Export and IndicData are always
        /// reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsExportIndicData Copy(bool? point = null, Option<TdsDeferTransOrDeferLimit>? deferTransOrLimit = null,
            TdsFileOrDdName file = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateExportIndicData(
                point: (point.HasValue) ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point,
                export: Export,
                indicData: IndicData,
                deferTransOrLimit: deferTransOrLimit.HasValue ? deferTransOrLimit.Value : DeferTransOrLimit,
                file: file ?? File
            );
            // Records the link between this node and the copy through the token source, if one is
            // given.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes each child through the replacer context in slot order and builds a new node from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdsEmit.Instance.CreateExportIndicData(ctx.Apply(Point), ctx.Apply(Export),
                ctx.Apply(IndicData), ctx.Apply(DeferTransOrLimit), ctx.Apply(File));

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsExportIndicData>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject; Option members write
            /// their own empty or present state.
            /// </summary>
            protected override void WriteChildren(TdsExportIndicData node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Export);
                ctx.Write(node.IndicData);
                node.DeferTransOrLimit.Serialize(ctx);
                ctx.Write(node.File);
            }

            /// <summary>
            /// Reads the children in the order they were written, using the unchecked filler
            /// constructor; a stream in the wrong order fails at a cast.
            /// </summary>
            protected override TdsExportIndicData CreateObject(SerializerContext ctx) =>
                new TdsExportIndicData(Option<TdsOperator>.Read(ctx), (TdsKeyword) ctx.Read(), (TdsKeyword) ctx.Read(),
                    Option<TdsDeferTransOrDeferLimit>.Read(ctx), (TdsFileOrDdName) ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsExportIndicData>
        {
            /// <summary>
            /// Null means unset, so when there is an origin its point is kept; a Member holds
            /// either a plain value or a child builder.
            /// </summary>
            bool? point = null;
            Member<TdsDeferTransOrDeferLimit> deferTransOrLimit;
            Member<TdsFileOrDdName> file;

            public Builder(TdsExportIndicData origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    // Only assigned when the origin has a point, so the value is true or stays
                    // null.
                    if (origin.Point.HasValue)
                        point = origin.Point.HasValue;

                    if (origin.DeferTransOrLimit.HasValue)
                        deferTransOrLimit.Value = origin.DeferTransOrLimit.Value;

                    // File is always taken from the origin, since validated nodes never have a
                    // null File.
                    file.Value = origin.File;
                }
            }

            public override int TypeId => TdsConstants.ExportIndicData;

            public bool? Point {
                get => point;
                // SetModified marks the builder as changed after the new value is stored.
                set { point = value; SetModified(); }
            }

            public TdsDeferTransOrDeferLimit DeferTransOrLimit {
                get => deferTransOrLimit.Value;
                set => deferTransOrLimit.SetValue(value, this);
            }

            /// <summary>
            /// Gets a child builder from the factory and binds it to the defer-clause member.
            /// </summary>
            public TBuilder GetDeferTransOrLimitBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsDeferTransOrDeferLimit where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((IBaseBuilder)this).GetBuilder<TdsDeferTransOrDeferLimit, TNode, TBuilder>(factory, ref deferTransOrLimit);

            public TdsDeferTransOrDeferLimit.Builder GetDeferTransOrLimitBuilder()
            => GetDeferTransOrLimitBuilder(TdsDeferTransOrDeferLimit.Factory);

            public void SetDeferTransOrLimitBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsDeferTransOrDeferLimit
            => deferTransOrLimit.SetBuilder(builder, this);

            /// <summary>
            /// Gives a by-reference proxy to the defer-clause member so that outside code can read
            /// or set it.
            /// </summary>
            public MemberProxy<TdsDeferTransOrDeferLimit> GetDeferTransOrLimitSlot() =>
                CreateMemberProxy(this, (Builder builder) => ref builder.deferTransOrLimit);

            public TdsFileOrDdName File {
                get => file.Value;
                // Rejects null at once, because File is required by the validated constructors.
                set => file.SetValue((value ?? throw new System.ArgumentNullException(nameof(value), "File value can't be null.")), this);
            }

            public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsFileOrDdName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((IBaseBuilder)this).GetBuilder<TdsFileOrDdName, TNode, TBuilder>(factory, ref file);

            public TdsFileOrDdName.Builder GetFileBuilder()
            => GetFileBuilder(TdsFileOrDdName.Factory);

            public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFileOrDdName
            => file.SetBuilder(builder, this);

            public MemberProxy<TdsFileOrDdName> GetFileSlot() =>
                CreateMemberProxy(this, (Builder builder) => ref builder.file);

            /// <summary>
            /// Without an origin, a new node is made through TdsEmit, and a missing required member
            /// turns into a missing-member error. With an origin, Copy is used instead, so any
            /// member left unset keeps the origin's value.
            /// </summary>
            protected override TdsExportIndicData BuildImpl()
            {
                if (Origin is null)
                    try
                    {
                        var manager = TdsEmit.Instance;

                        // A pending child builder takes precedence over a stored value; comments
                        // collected on the builder are passed along.
                        return manager.ExportIndicData(file.GetValue(), point,
                            deferTransOrLimit.Builder?.Build() ??
                                deferTransOrLimit.Value,
                                Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // Turns the null-argument failure into the builder's own missing-member
                        // exception.
                        throw GetMissingMemberException(ex);
                    }
                else
                    return Origin.Copy(point,
                        deferTransOrLimit: Option.New(deferTransOrLimit.Builder?.Build() ??
                            deferTransOrLimit.Value),
                        file: file.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
            }
        }
    }
}
