/*
 * Defines the immutable syntax-tree node for an import statement with a reset keyword: an optional
 * point operator, an import keyword and a reset keyword, with no further operands. Validating
 * constructors check both keywords for null before chaining, and the location and text
 * constructors serve the factory's error nodes. GetSlot, the serializer and Replace walk children
 * in the order Point, Import, Reset. Copies and builds produce new nodes through TdsEmit.Instance,
 * and the Builder can change only the point.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast
{
    
    /// <summary>Represents the grammar element <c>ImportReset</c></summary>
    public partial class TdsImportReset: TdsImport, ITdsScriptTopLevelStatement
    {
        public readonly TdsKeyword Reset;
        
        public new const string NodeName = "ImportReset";
        
        [ExcludeFromCodeCoverage]
        private new static bool MemberValidation(TdsKeyword import, TdsKeyword reset)
        {
            // Checks import first, then reset, and names only the first null member; a null import
            // is reported under the base node's NodeName.
            string nullMember =
                import == null? TdsImport.NodeName :
                reset == null? "Reset" :
                null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TdsImportReset must not contain null members.");
            // Returning true lets the check run in a constructor initializer; callers'
            // conditionals therefore always pass point through unchanged.
            return true;
        }
        
        /// <summary>
        /// Validates, then uses the trailing 0 to pick the protected overload without a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportReset(Option<TdsOperator> point, TdsKeyword import, TdsKeyword reset) : this(MemberValidation(import, reset) ? point : default, import, reset, 0) { }

        /// <summary>
        /// Validates, then chains to the overload that records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsImportReset(Option<TdsOperator> point, TdsKeyword import, TdsKeyword reset, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(import, reset) ? point : default, import, reset) { }

        /// <summary>
        /// Assigns without validation; the int parameter only separates this overload's signature,
        /// and the Serializer uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsImportReset(Option<TdsOperator> point, TdsKeyword import, TdsKeyword reset, int __filler): base(point, import, 0)
        {
            Reset = reset;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsImportReset(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword import, TdsKeyword reset)
            : base(ref locationInfo, point, import)
        {
            Reset = reset;
        }
        
        /// <summary>
        /// Leaves Reset null; the location-only constructor calls this with true for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsImportReset(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw atoms when only source text is available.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsImportReset(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdsImportReset(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TdsImportReset(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.ImportReset; } }
        
        /// <summary>
        /// Index 0 is Point, 1 Import, 2 Reset, matching SlotCount of 3; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Point.Fill(ref slot);
                case 1: return slot.Fill(Import);
                case 2: return slot.Fill(Reset);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Built on first access and reused from the static field afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdsImportReset, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsImportReset, Builder>
        {
            /// <summary>
            /// Error-node hooks route to the matching error constructors.
            /// </summary>
            protected override TdsImportReset CreateErrorNode(ref LocationInfo location)
            {
                return new TdsImportReset(ref location);
            }
            
            protected override TdsImportReset CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsImportReset(text);
            }
            
            public override Builder CreateBuilder(TdsImportReset node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Returned as the Serializer's Key to tag this node type in serialized data.
        /// </summary>
        private new const long uniqueKey = 639276723738620170L;
        
        /// <summary>
        /// Exported as an ISerializerDelegate for discovery through composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdsImportReset>
        {
            public override System.Int64 Key { get { return TdsImportReset.uniqueKey; } }
            
            /// <summary>
            /// Write order must match the read order in CreateObject: Point, Import, Reset.
            /// </summary>
            protected override void WriteChildren(TdsImportReset node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                ctx.Write(node.Import);
                ctx.Write(node.Reset);
            }
            
            /// <summary>
            /// Goes through the filler constructor, so reading skips MemberValidation.
            /// </summary>
            protected override TdsImportReset CreateObject(SerializerContext ctx)
            {
                return new TdsImportReset(
                    Option<TdsOperator>.Read(ctx), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), 0
                );
            }
        }
        
        /// <summary>
        /// Base-typed copy hooks forward to Copy, passing point through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsImport CopyImport(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point, trackerTokenSource: trackerTokenSource);
        }
        
        /// <summary>
        /// A null point keeps the current Point, true sets Operator.Point and false clears it;
        /// Import and Reset are always reused. For example, Copy(true) on a node without a point
        /// yields one with it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdsImportReset Copy(bool? point = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __node__ = TdsEmit.Instance.CreateImportReset(point.HasValue? (point.Value? (TdsOperator)Operator.Point : Option.Empty) : Point, Import, Reset);
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }
        
        /// <summary>
        /// Applies the replacer context to each child and emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateImportReset(ctx.Apply(Point), ctx.Apply(Import), ctx.Apply(Reset));
        }
        
        /// <summary>
        /// Builder for <see cref="TdsImportReset"/> instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<TdsImportReset>
        {
            /// <summary>
            /// Null means leave the origin's Point unchanged on build.
            /// </summary>
            private bool? point;
            
            public Builder(TdsImportReset origin = null): base(origin)
            {
                // An origin with a point records true; one without leaves point null, which keeps
                // the empty Point when copying.
                if (origin != null)
                {
                    if (origin.Point.HasValue) point = origin.Point.HasValue;
                }
            }
            
            public override int TypeId { get { return TdsConstants.ImportReset; } }
            
            /// <summary>
            /// Setting marks the builder modified.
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
            /// With an origin, copies it with the chosen point; otherwise emits a new node from
            /// point and comments, turning any ArgumentNullException into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdsImportReset BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(point: point, trackerTokenSource: CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.ImportReset(point: point, comments: Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
