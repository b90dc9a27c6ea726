/*
 * Defines the immutable syntax-tree node made of an optional point operator, an import keyword, a
 * report keyword and a TdsFileOrDdName, plus the machinery around it. Regular constructors check
 * members for null before chaining, while the location and text constructors build the error nodes
 * the factory needs. GetSlot, the serializer and Replace all walk the children in the same order:
 * Point, Import, Report, File. Copy, the base-typed copy overrides and the Builder all produce new
 * nodes through TdsEmit.Instance, so changes never alter an existing node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.T12Data.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Ast
{
    
    /// <summary>Represents the grammar element <c>ImportReport</c></summary>
    public partial class TdsImportReport: TdsImport, ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword Report;
        public readonly TdsFileOrDdName File;
        
        public new const string NodeName = "ImportReport";
        
        [ExcludeFromCodeCoverage]
        private new static bool MemberValidation(TdsKeyword import, TdsKeyword report, TdsFileOrDdName file)
        {
            // Checks members in declaration order and reports only the first null one; a null
            // import is named by the base node's NodeName rather than a literal.
            string nullMember =
                import == null? TdsImport.NodeName :
                report == null? "Report" :
                file == null? "File" :
                null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TdsImportReport must not contain null members.");
            // Returns true only so the check can run inside a constructor initializer; the
            // conditional in the callers therefore always passes point through unchanged.
            return true;
        }
        
        /// <summary>
        /// Validates every member, then chains on; the trailing 0 selects the protected overload
        /// that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportReport(Option<TdsOperator> point, TdsKeyword import, TdsKeyword report, TdsFileOrDdName file) : this(MemberValidation(import, report, file) ? point : default, import, report, file, 0) { }

        /// <summary>
        /// Same validation, then chains to the overload that records the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportReport(Option<TdsOperator> point, TdsKeyword import, TdsKeyword report, TdsFileOrDdName file, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(import, report, file) ? point : default, import, report, file) { }

        /// <summary>
        /// Assigns members without validation; the int parameter only gives this overload a
        /// distinct signature, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsImportReport(Option<TdsOperator> point, TdsKeyword import, TdsKeyword report, TdsFileOrDdName file, int __filler): base(point, import, 0)
        {
            Report = report;
            File = file;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsImportReport(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword import, TdsKeyword report, TdsFileOrDdName file)
            : base(ref locationInfo, point, import)
        {
            Report = report;
            File = file;
        }
        
        /// <summary>
        /// Leaves Report and File null; the location-only constructor below calls this path with
        /// true for the factory's error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsImportReport(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Builds an error node from raw atoms when only source text is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsImportReport(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsImportReport(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsImportReport(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ImportReport; } }
        
        /// <summary>
        /// Index 0 is Point, 1 Import, 2 Report, 3 File, matching SlotCount of 4; any other index
        /// throws. Point fills through the option because it may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Import);
                case 2: return slot.Fill(Report);
                case 3: return slot.Fill(File);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Created on first access and kept in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsImportReport, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsImportReport, Builder>
        {
            /// <summary>
            /// Both error-node hooks route to the matching error constructors.
            /// </summary>
            protected override TdsImportReport CreateErrorNode(ref LocationInfo location)
            {
                return new TdsImportReport(ref location);
            }
            
            protected override TdsImportReport CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsImportReport(text);
            }
            
            public override Builder CreateBuilder(TdsImportReport node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Returned as the Serializer's Key to tag this node type in serialized data.
        /// </summary>
        private new const long uniqueKey = 639276723738617560L;
        
        /// <summary>
        /// Exported as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdsImportReport>
        {
            public override System.Int64 Key { get { return TdsImportReport.uniqueKey; } }
            
            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in the same order, so
            /// both must change together.
            /// </summary>
            protected override void WriteChildren(TdsImportReport node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Import);
                ctx.Write(node.Report);
                ctx.Write(node.File);
            }
            
            /// <summary>
            /// Uses the filler constructor, so reading skips MemberValidation.
            /// </summary>
            protected override TdsImportReport CreateObject(SerializerContext ctx)
            {
                return new TdsImportReport(
                    Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsFileOrDdName)ctx.Read(), 0
                );
            }
        }
        
        /// <summary>
        /// Base-typed copy hooks forward to Copy with file null, which keeps the current File.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsImport CopyImport(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, file: null, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, file: null, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null point keeps the current Point, true sets Operator.Point and false clears it; a
        /// null file keeps File. For example, Copy(false) on a node with a point yields one without
        /// it and the same Import, Report and File.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdsImportReport Copy(bool? point = default, TdsFileOrDdName file = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __node__ = TdsEmit.Instance.CreateImportReport(point.HasValue? (point.Value? (TdsOperator)Operator.Point : Option.Empty) : Point, Import, Report, file ?? File);
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }
        
        /// <summary>
        /// Applies the replacer context to each child and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateImportReport(ctx.Apply(Point), ctx.Apply(Import), ctx.Apply(Report), ctx.Apply(File));
        }
        
        /// <summary>
        /// Builder for <see cref="TdsImportReport"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TdsImportReport>
        {
            /// <summary>
            /// Null means the origin's Point is left as it is when building.
            /// </summary>
            private bool? point;
            private BaseBuilder.Member<TdsFileOrDdName> file;
            
            public Builder(TdsImportReport origin = null): base(origin)
            {
                // An origin with a point sets point to true; one without leaves it null, which
                // keeps the empty Point when copying.
                if (origin != null)
                {
                    if (origin.Point.HasValue) point = origin.Point.HasValue;
                    file.Value = origin.File;
                }
            }
            
            public override int TypeId { get { return TdsConstants.ImportReport; } }
            
            /// <summary>
            /// Setting marks the builder modified so the change is noticed.
            /// </summary>
            public new bool? Point
            {
                get { return point; }
                set
                {
                    point = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// The setter rejects null, so the member cannot be cleared through it.
            /// </summary>
            public TdsFileOrDdName File
            {
                get { return file.Value; }
                set { file.SetValue(value ?? throw new ArgumentNullException("value", "File value can't be null."), this); }
            }
            /// <summary>
            /// Returns a nested builder for the file member so it can be edited in place; the
            /// parameterless overload below uses TdsFileOrDdName.Factory.
            /// </summary>
            public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsFileOrDdName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref file);
            }
            public TdsFileOrDdName.Builder GetFileBuilder()
            {
                return GetFileBuilder(TdsFileOrDdName.Factory);
            }
            public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsFileOrDdName
            {
                file.SetBuilder(builder, this);
            }
            /// <summary>
            /// The proxy reads and writes the member through a ref to the builder's own file field.
            /// </summary>
            public MemberProxy<TdsFileOrDdName> GetFileSlot()
            {
                return CreateMemberProxy<Builder, TdsFileOrDdName>(this, item => ref item.file);
            }
            
            /// <summary>
            /// With an origin, copies it, keeping Import and Report and substituting point and
            /// file. Without one, emits a new node from file, point and comments, turning any
            /// ArgumentNullException into the builder's missing-member exception.
            /// </summary>
            protected override TdsImportReport BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(point: point, file: file.GetValue(), trackerTokenSource: CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.ImportReport(file.GetValue(), point: point, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
