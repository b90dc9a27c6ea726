/*
 * An immutable syntax-tree node for a permission value made of two required keywords, stored in
 * readonly fields as View and Definition. Validating constructors reject a null keyword with
 * ArgumentNullException and then chain to protected constructors that store both fields, while the
 * error-node constructors defer to the base. Slots 0 and 1 expose the keywords to tree walkers,
 * Copy and Replace rebuild through TSqlEmit, and the nested Serializer keeps the keywords in a
 * fixed order. The Builder has no editable members, so it either copies its origin or asks the
 * emit factory for a node using only the collected comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    ///  Child Members: View&lt;<see cref = "Miberia.AnsiSql.AST.SqlKeyword" />&gt;, Definition&lt;<see cref = "Miberia.AnsiSql.AST.SqlKeyword" />&gt;
    ///  Factory Methods: <see cref = "TSqlEmit.ViewDefinitionPermission"/>, <see cref="TSqlViewDefinitionPermission.Builder"/>
    ///  Visitor Methods: VisitTSqlViewDefinitionPermission
    /// </summary>
    public class TSqlViewDefinitionPermission : TSqlPermissionKeywordValue
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword View;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Definition;
        
        /// <summary>
        /// Initializes a new <see cref="TSqlViewDefinitionPermission" /> instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlViewDefinitionPermission(Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword definition)
            : this(MemberValidation(view, definition) ? view : null, definition, 0) { }
        
        /// <summary>
        /// Returns true only so it can run inside a constructor initializer; the null branch of the
        /// calling ternaries is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword definition) {
            string nullArgument = null;
            // The else-if reports just one name: with both keywords null the exception names
            // "View", and Definition is named only when View is present.
            if (view == null) nullArgument = "View" ;
            else if (definition == null) nullArgument = "Definition" ;
            if (nullArgument != null) throw new System.ArgumentNullException(nullArgument, "TSqlViewDefinitionPermission must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The int parameter only separates this storing overload from the validating one; it
        /// performs no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlViewDefinitionPermission(Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword definition, int __filler) : base(0) {
            this.View = view;
            this.Definition = definition;
        }
        
        /// <summary>
        /// Validates the same way, then records the source location and passes false to the base,
        /// unlike the error constructors that pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlViewDefinitionPermission(Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword definition, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(view, definition) ? view : null, definition) { }
        
        [ExcludeFromCodeCoverage]
        protected TSqlViewDefinitionPermission(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword view, Miberia.AnsiSql.AST.SqlKeyword definition)
            : base(ref locationInfo, false) {
            this.View = view;
            this.Definition = definition;
        }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected TSqlViewDefinitionPermission(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected internal TSqlViewDefinitionPermission(Sequence<PlainAtom> text) : base(text) { }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected internal TSqlViewDefinitionPermission(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        
        /// <summary>
        /// Base constructor to be called by subclasses to create error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        
        protected TSqlViewDefinitionPermission(PlainAtom node) : base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ViewDefinitionPermission; } }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 is View and 1 is Definition; any other index throws, so this switch and
            // SlotCount (2) must stay in step.
            switch (index) {
            case 0 : return slot.Fill(View);
            case 1 : return slot.Fill(Definition);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        public const string NodeName = "ViewDefinitionPermission";
        
        /// <summary>
        /// Built on the first read of Factory and cached afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlViewDefinitionPermission, Builder>
        {
            /// <summary>
            /// Error nodes made here leave both keyword fields null.
            /// </summary>
            protected override TSqlViewDefinitionPermission CreateErrorNode(ref LocationInfo location) {
                return new TSqlViewDefinitionPermission(ref location);
            }
            
            protected override TSqlViewDefinitionPermission CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlViewDefinitionPermission(text);
            }
            
            public override Builder CreateBuilder(TSqlViewDefinitionPermission node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlViewDefinitionPermission, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Takes no child arguments because the node has no optional children; both keywords are
        /// reused, and TrackCopy ties the copy to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlViewDefinitionPermission Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
            var ret = TSqlEmit.Instance.CreateViewDefinitionPermission(this.View, this.Definition);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Passes each keyword through the replacer context and builds a fresh node, so this
            // node is never modified.
            return TSqlEmit.Instance.CreateViewDefinitionPermission(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.View), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Definition));
        }
        
        /// <summary>
        /// Serializer key for this node type; it must stay distinct from every other node's key,
        /// including TSqlForceSeekHint's.
        /// </summary>
        private const long uniqueKey = 639276723842322531L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlViewDefinitionPermission>
        {
            public override long Key { get { return uniqueKey; } }
            
            protected override void WriteChildren(TSqlViewDefinitionPermission node, SerializerContext ctx) {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.View);
                // View is written before Definition, and CreateObject casts two reads back in that
                // same order.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Definition);
            }
            
            protected override TSqlViewDefinitionPermission CreateObject(SerializerContext ctx) {
                // Goes through the filler constructor, so deserialized nodes bypass
                // MemberValidation.
                return new TSqlViewDefinitionPermission((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// A builder used to modify <see cref="TSqlViewDefinitionPermission"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlViewDefinitionPermission>
        {
            /// <summary>
            /// Creates a new builder from the specified node (or if not specified, creates a new <see cref="TSqlViewDefinitionPermission.Builder" /> node).
            /// </summary>
            /// <param name="origin">The node used to initialize the values of the builder.</param>
            /// <returns>A new <see cref="TSqlViewDefinitionPermission.Builder" />.</returns>
            public Builder(TSqlViewDefinitionPermission origin = null) : base(origin) { }
            
            public override int TypeId { get { return TSqlConstants.ViewDefinitionPermission; } }
            
            protected override TSqlViewDefinitionPermission BuildImpl() {
                // With an origin, building just copies it, carrying the builder's tracker token.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                try {
                    // Without an origin, only Comments is passed, since the builder holds no
                    // keywords of its own.
                    return TSqlEmit.Instance.ViewDefinitionPermission(Comments);
                } catch (System.ArgumentNullException exception) {
                    // An ArgumentNullException from the factory is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
