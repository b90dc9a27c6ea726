using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// TdTitleDataTypeAttribute
    /// SqlLiteralExpr Quotedstring
    /// </summary>
    public class TdTitleDataTypeAttribute: TdDataTypeAttribute{
        /// <summary>
        /// The name used to generate the sources for this node.
        /// </summary>
        public const string NodeName = "TitleDataTypeAttribute";
        /// <summary>
        /// Automatically generated Factory, by the Acceso Framework Tools.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// The unique key for this class.
        /// </summary>
        const long uniqueKey = 639276723623556407L;

        /// <summary>
        /// Keyword token that opens the attribute; builders never set it, so it is only changed by
        /// replacement or by building a new node.
        /// </summary>
        public readonly Miberia.T12Data.Sql.Ast.TdKeyword Title; 

        /// <summary>
        /// Quoted literal holding the title text; the one member a builder can change.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlLiteralExpr QuotedString;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained call, so a null member
        /// throws before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdTitleDataTypeAttribute(Miberia.T12Data.Sql.Ast.TdKeyword title, Miberia.AnsiSql.AST.SqlLiteralExpr quotedString)
            : this(MemberValidation(title, quotedString) ? title : default, quotedString, 0){
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null member, Title before QuotedString;
        /// returns true only so it can sit inside the constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.T12Data.Sql.Ast.TdKeyword title, Miberia.AnsiSql.AST.SqlLiteralExpr quotedString) {
            // When both are null, only "Title" is reported.
            var parameterName = title is null ? "Title" : quotedString is null ? "QuotedString" : null;
            if (parameterName != null) {
                throw new ArgumentNullException(parameterName, "TdTitleDataTypeAttribute must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the int parameter only tells this overload apart from the
        /// validating one, so the deserializer reaches it without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTitleDataTypeAttribute(Miberia.T12Data.Sql.Ast.TdKeyword title, Miberia.AnsiSql.AST.SqlLiteralExpr quotedString, int __filler)
            : base(0){
            Title = title;
            QuotedString = quotedString;
        }

        [ExcludeFromCodeCoverage]
        internal TdTitleDataTypeAttribute(Miberia.T12Data.Sql.Ast.TdKeyword title, Miberia.AnsiSql.AST.SqlLiteralExpr quotedString, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(title, quotedString) ? title : default, quotedString){
        }

        /// <summary>
        /// Location-aware constructor used after validation; passes false to mark the node as not
        /// an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTitleDataTypeAttribute(ref LocationInfo locationInfo, Miberia.T12Data.Sql.Ast.TdKeyword title, Miberia.AnsiSql.AST.SqlLiteralExpr quotedString)
            : base(ref locationInfo, false) {
            Title = title;
            QuotedString = quotedString;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves with no members assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTitleDataTypeAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        /// <summary>
        /// Error node made from raw text pieces; Title and QuotedString stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTitleDataTypeAttribute(Sequence<PlainAtom> text)
            : base(text){
        }

        /// <summary>
        /// Error node at a location: passes true as the error flag and leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdTitleDataTypeAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true){
        }

        [ExcludeFromCodeCoverage]
        protected TdTitleDataTypeAttribute(PlainAtom node) : base(node){
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return TdConstants.TitleDataTypeAttribute;
            }
        }

        /// <summary>
        /// Slot order must match SlotCount and the serializer write order: 0 is Title, 1 is
        /// QuotedString.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Title);
                case 1: return slot.Fill(QuotedString);
                // Any index outside 0..1 is rejected, so callers must stay below SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdTitleDataTypeAttribute, Builder> Factory {
            get {
                // Lazily creates the factory on first access; without locking, two threads may
                // each create one, and either result is usable.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null quotedString keeps the current literal, so Copy cannot clear it; Title is always
        /// carried over unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdTitleDataTypeAttribute Copy(Miberia.AnsiSql.AST.SqlLiteralExpr quotedString = default, ICopyTrackerTokenSource trackerTokenSource = default){
            var result = TdEmit.Instance.CreateTitleDataTypeAttribute(
                Title, quotedString ?? QuotedString);
            // Records the new node as a copy of this one under the given tracker token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Copies the current instance and replaces the direct children and tokens with the matching entries
        /// in the received dictionaries.
        /// </summary>
        /// <param name="ctx">The context used to replace the current children</param>
        /// <returns>The new node generated after the replacement</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child is passed through the context, so unmatched children are kept and a new
            // node is always returned.
            return TdEmit.Instance.CreateTitleDataTypeAttribute(
                ctx.Apply(Title), ctx.Apply(QuotedString));
        }

        /// <summary>
        /// Automatically generated class, that implements the factory interface for this class, by the 
        /// Acceso Framework Tools.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdTitleDataTypeAttribute, Builder> {
            /// <summary>
            /// Create the error node that represents this, with the received location information and tokens.
            /// </summary>
            /// <param name="location">The location information to use when creating the error node</param>
            /// <returns>The node created</returns>
            protected override TdTitleDataTypeAttribute CreateErrorNode(ref LocationInfo location) {
                // Uses the location constructor, which sets the error flag to true.
                return new TdTitleDataTypeAttribute(ref location);
            }
            
            /// <summary>
            /// Create the error node that represents this, with the received tokens.
            /// </summary>
            /// <param name="text">The collection of text pieces to use when creating the error node</param>
            /// <returns>The node created</returns>
            protected override TdTitleDataTypeAttribute CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdTitleDataTypeAttribute(text);
            }

            /// <summary>
            /// Create a Builder for the received node.
            /// </summary>
            /// <param name="node">The node from which the builder will be created</param>
            /// <returns>The builder created</returns>
            public override Builder CreateBuilder(TdTitleDataTypeAttribute node) {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Automatically generated class, that implements the serializer for this class, by the 
        /// Acceso Framework Tools.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdTitleDataTypeAttribute>{
            /// <summary>
            /// Key that picks this serializer on read; it must stay stable or stored trees can no
            /// longer be read.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Write order is Title then QuotedString; CreateObject must read in the same order.
            /// </summary>
            protected override void WriteChildren(TdTitleDataTypeAttribute node, SerializerContext ctx) {
                ctx.Write(node.Title);
                ctx.Write(node.QuotedString);
            }
            
            /// <summary>
            /// Reads children in write order and skips null validation through the filler overload,
            /// so a null stored child yields a node with a null member.
            /// </summary>
            protected override TdTitleDataTypeAttribute CreateObject(SerializerContext ctx) {
                var title = (TdKeyword)ctx.Read();
                var quotedString = (SqlLiteralExpr)ctx.Read();
                return new TdTitleDataTypeAttribute(title, quotedString, 0);
            }
        }

        /// <summary>
        /// Builder for TdTitleDataTypeAttribute node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTitleDataTypeAttribute> {
            /// <summary>
            /// Holds either a node value or a child builder for the literal.
            /// </summary>
            private BaseBuilder.Member<SqlLiteralExpr> quotedString;

            /// <summary>
            /// Starting from an existing node seeds the literal so a build with no changes
            /// reproduces it.
            /// </summary>
            public Builder(TdTitleDataTypeAttribute origin = default) : base(origin){
                if (origin != null) {
                    this.quotedString.Value = origin.QuotedString;
                }    
            }
            
            public override int TypeId {
                get {
                    return TdConstants.TitleDataTypeAttribute;
                }
            }
            public SqlLiteralExpr QuotedString {
                get {
                    return this.quotedString.Value;
                }
                set {
                    // Null is rejected here rather than at build time, so the property never holds
                    // an explicit null.
                    this.quotedString.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QuotedString value can't be null."), this);
                }
            }
            public TBuilder GetQuotedStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlLiteralExpr where TBuilder: BaseBuilder, IAstBuilder<TNode>{
                return GetBuilder(factory, ref this.quotedString);
            }
            public void SetQuotedStringBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlLiteralExpr {
                this.quotedString.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a proxy for the TdTitleDataTypeAttribute member exposing underlying builders
            /// so they can be released, allowing the backing tree and its entries to be garbage collected.
            /// </summary>
            /// <returns>A proxy object backed by this builder.</returns>
            public MemberProxy<SqlLiteralExpr> GetQuotedStringSlot() {
                // Static lambda returns a ref to the field, so the proxy reads and clears the live
                // member instead of a copy.
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, static builder => ref builder.quotedString);
            }
            
            /// <summary>
            /// With an origin, builds by copying it, which keeps the origin's Title and records
            /// copy tracking.
            /// </summary>
            protected override TdTitleDataTypeAttribute BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        quotedString.GetValue(), CopyTrackerToken);
                    
                }
                
                // Without an origin a missing literal surfaces as ArgumentNullException and is
                // rewrapped as a missing-member error.
                try {
                    return TdEmit.Instance.TitleDataTypeAttribute(
                        quotedString.GetValue(), Comments);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
