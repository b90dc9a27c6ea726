/*
 * Defines the syntax-tree node for a PostgreSQL ANALYZE statement, holding the ANALYZE keyword, a
 * sequence of options and a sequence of table/column targets. Nodes are immutable. Changes go
 * through Copy, Replace or the nested Builder, and each of these creates the new node through
 * PgEmit.Instance. Tree walkers read the three children by slot index 0 to 2. The nested
 * Serializer writes and reads them in that same order, keyed by uniqueKey. Error-node
 * constructors, reached through the lazily created NodeFactory, build placeholder nodes with no
 * children.
 */
namespace Miberia.Pg.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using SnowFlake.Common.Script.Ast;
    using Sequence = Zenletia.Common.AST.Sequence;
    
    
    [GrammarElementAttribute("ANALYZE", true, false)]
    [CategoryAttribute("Statement", true, false)]
    public class PgAnalyzeStatement : SqlQuery, IPgAst, ISqlCodeUnit, ISqlReferencingElement {
        
        /// <summary>
        /// Always non-null on nodes built through the validating constructors; it may be left unset
        /// only on error nodes.
        /// </summary>
        public readonly PgAnalyseOrAnalyzeKeyword Analyze;
        
        /// <summary>
        /// An empty sequence rather than null when the statement has no options, because
        /// MemberValidation rejects null.
        /// </summary>
        public readonly Sequence<IPgAnalyzeOption> AnalyzeOptions;
        
        public readonly Sequence<IPgAnalyzeTableColumn> TableColumn;
        
        public const string NodeName = "AnalyzeStatement";
        
        /// <summary>
        /// Filled by the static constructor from PgLanguageServices.InitToken; each instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Returned as the Serializer's Key so that serialized data can be matched back to this
        /// node type; it must not collide with any other node's key.
        /// </summary>
        private const long uniqueKey = 639276723731541956L;
        
        public ElementKind GetElementKind() {
            return ElementKind.Analyze;
        }
        
        /// <summary>
        /// Runs MemberValidation before delegating, so a null argument throws instead of producing
        /// a half-filled node. The trailing 0 only selects the protected overload that stores the
        /// fields.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PgAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn) : 
                this(MemberValidation(analyze, analyzeOptions, tableColumn) ? analyze : null, analyzeOptions, tableColumn, 0) {
        }
        
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn) {
            // Checks members in declaration order and reports only the first null one. For
            // example, if both analyzeOptions and tableColumn are null, the exception names
            // "AnalyzeOptions".
            string member = analyze == null ? "Analyze" : (analyzeOptions == null ? "AnalyzeOptions" : (tableColumn == null ? "TableColumn" : null));
            if ((member != null)) {
                throw new ArgumentNullException(member, "PgAnalyzeStatement must not contain null members.");
            }
            return true;
        }
        
        public string CodeUnitCategory { get; } = "OTHER";
        
        /// <summary>
        /// Stores the arguments without checking them; the Serializer's CreateObject calls it
        /// directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, int __filler) : 
                base(0) {
            _ = InitToken;
            this.Analyze = analyze;
            this.AnalyzeOptions = analyzeOptions;
            this.TableColumn = tableColumn;
        }
        
        /// <summary>
        /// Same validation as the plain internal constructor, but it also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PgAnalyzeStatement(PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(analyze, analyzeOptions, tableColumn) ? analyze : default(PgAnalyseOrAnalyzeKeyword)), analyzeOptions, tableColumn) {
        }
        
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeStatement(ref LocationInfo locationInfo, PgAnalyseOrAnalyzeKeyword analyze, Sequence<IPgAnalyzeOption> analyzeOptions, Sequence<IPgAnalyzeTableColumn> tableColumn) : 
                base(ref locationInfo, false) {
            _ = InitToken;
            this.Analyze = analyze;
            this.AnalyzeOptions = analyzeOptions;
            this.TableColumn = tableColumn;
        }
        
        /// <summary>
        /// With isError true this produces an error node whose three child fields remain null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeStatement(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal PgAnalyzeStatement(Sequence<PlainAtom> text) : 
                base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PgAnalyzeStatement(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected PgAnalyzeStatement(PlainAtom node) : 
                base(node) {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return PgConstants.AnalyzeStatement;
            }
        }
        
        /// <summary>
        /// Index order must match SlotCount and the Serializer's write order: 0 is the keyword, 1
        /// the options and 2 the targets. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    // The keyword is a single node and is filled through the slot. Each sequence
                    // fills the slot itself.
                    return slot.Fill(this.Analyze);
                case 1:
                    return this.AnalyzeOptions.Fill(ref slot);
                case 2:
                    return this.TableColumn.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public static Factory<PgAnalyzeStatement, Builder> Factory {
            get {
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public PgAnalyzeStatement Copy(PgAnalyseOrAnalyzeKeyword analyze = null, Sequence<IPgAnalyzeOption> analyzeOptions = null, Sequence<IPgAnalyzeTableColumn> tableColumn = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // Casting to object makes the null test on analyze a plain reference check that no
            // overloaded == operator on the keyword type can affect.
            PgAnalyzeStatement copy = PgEmit.Instance.CreateAnalyzeStatement(((object)(analyze) == null ? this.Analyze : analyze), (analyzeOptions ?? this.AnalyzeOptions), (tableColumn ?? this.TableColumn));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            // Lets the replacer context substitute each child, then builds a fresh node from the
            // results.
            return PgEmit.Instance.CreateAnalyzeStatement(ctx.Apply(this.Analyze), ctx.Apply(this.AnalyzeOptions), ctx.Apply(this.TableColumn));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services {
            get {
                return PgLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Runs before any instance constructor, so InitToken is set by the time a constructor
        /// reads it.
        /// </summary>
        static PgAnalyzeStatement() {
            InitToken = PgLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<PgAnalyzeStatement, Builder> {
            
            /// <summary>
            /// Error nodes built from a location or from raw text have no children.
            /// </summary>
            protected override PgAnalyzeStatement CreateErrorNode(ref LocationInfo location) {
                return new PgAnalyzeStatement(ref location);
            }
            
            protected override PgAnalyzeStatement CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgAnalyzeStatement(text);
            }
            
            public override Builder CreateBuilder(PgAnalyzeStatement node) {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgAnalyzeStatement> {
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The order here must match CreateObject: keyword, then options, then targets.
            /// </summary>
            protected override void WriteChildren(PgAnalyzeStatement node, SerializerContext ctx) {
                ctx.Write(node.Analyze);
                node.AnalyzeOptions.Serialize(ctx);
                node.TableColumn.Serialize(ctx);
            }
            
            protected override PgAnalyzeStatement CreateObject(SerializerContext ctx) {
                return new PgAnalyzeStatement((PgAnalyseOrAnalyzeKeyword)(ctx.Read()), Sequence<IPgAnalyzeOption>.Read(ctx), Sequence<IPgAnalyzeTableColumn>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PgAnalyzeStatement> {
            
            /// <summary>
            /// Initialised from the origin node when one is given. Without an origin it stays null
            /// until set, and building then fails with a missing-member exception.
            /// </summary>
            private PgAnalyseOrAnalyzeKeyword analyze;
            
            private Sequence<IPgAnalyzeOption> analyzeOptions;
            
            private Zenletia.Common.AST.SequenceBuilder<IPgAnalyzeOption> analyzeOptionsBuilder;
            
            private Sequence<IPgAnalyzeTableColumn> tableColumn;
            
            private Zenletia.Common.AST.SequenceBuilder<IPgAnalyzeTableColumn> tableColumnBuilder;
            
            /// <summary>
            /// When editing an existing node, every member starts with the origin's value, so a
            /// caller only needs to set what changes.
            /// </summary>
            public Builder(PgAnalyzeStatement origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.analyze = origin.Analyze;
                    this.analyzeOptions = origin.AnalyzeOptions;
                    this.tableColumn = origin.TableColumn;
                }
            }
            
            public override int TypeId {
                get {
                    return PgConstants.AnalyzeStatement;
                }
            }
            
            public PgAnalyseOrAnalyzeKeyword Analyze {
                get {
                    return this.analyze;
                }
                set {
                    // Null is refused only when there is no origin. With an origin, a null keyword
                    // is passed to Copy, which then keeps the origin's keyword.
                    if (((this.Origin == null) 
                                && (value == null))) {
                        throw new ArgumentNullException("value", "Analyze value can\'t be null.");
                    }
                    this.analyze = value;
                    this.SetModified();
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<IPgAnalyzeOption> AnalyzeOptionsBuilder {
                get {
                    // Created lazily from the current sequence. Once created, its built result
                    // takes precedence over the analyzeOptions field in BuildImpl.
                    return (this.analyzeOptionsBuilder ?? (this.analyzeOptionsBuilder = this.CreateSequenceBuilder(this.analyzeOptions)));
                }
            }
            
            public Sequence<IPgAnalyzeOption> AnalyzeOptions {
                get {
                    return this.analyzeOptions;
                }
                set {
                    this.analyzeOptions = value;
                    this.SetModified();
                    // Drops any pending sequence builder so that the value just assigned is the
                    // one BuildImpl uses.
                    this.analyzeOptionsBuilder = null;
                }
            }
            
            public Zenletia.Common.AST.SequenceBuilder<IPgAnalyzeTableColumn> TableColumnBuilder {
                get {
                    return (this.tableColumnBuilder ?? (this.tableColumnBuilder = this.CreateSequenceBuilder(this.tableColumn)));
                }
            }
            
            public Sequence<IPgAnalyzeTableColumn> TableColumn {
                get {
                    return this.tableColumn;
                }
                set {
                    this.tableColumn = value;
                    this.SetModified();
                    // As with AnalyzeOptions, clearing the builder makes the assigned sequence win
                    // at build time.
                    this.tableColumnBuilder = null;
                }
            }
            
            protected override PgAnalyzeStatement BuildImpl() {
                // An edited node is produced as a copy of the origin, carrying the builder's copy
                // tracker token. A new node is emitted from scratch.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(this.analyze, (this.analyzeOptionsBuilder?.Build() ?? this.analyzeOptions), (this.tableColumnBuilder?.Build() ?? this.tableColumn), this.CopyTrackerToken);
                }
                try {
                    return PgEmit.Instance.AnalyzeStatement(this.analyze, (this.analyzeOptionsBuilder?.Build() ?? this.analyzeOptions), (this.tableColumnBuilder?.Build() ?? this.tableColumn));
                }
                catch (ArgumentNullException e) {
                    // Turns a null-member failure from PgEmit into the builder's missing-member
                    // exception, so the caller learns which member was never set.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
