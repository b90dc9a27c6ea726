/*
 * Represents a T-SQL temporal clause as an immutable syntax-tree node with five children in fixed
 * order: For, SystemTime, Contained, In and a parenthesized Dates expression. The internal
 * constructor rejects any null child, while the filler, location and error constructors pass their
 * values straight to the base node. The slot table, the serializer and Replace all walk the same
 * five children in the same order, so a change to one must be mirrored in the others. Edits go
 * through the nested Builder, which exposes only the time kind and Dates and rebuilds through Copy
 * or the TSqlEmit factory.
 */
namespace Miberia.Transact.Sql.Ast {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
#region Non-terminals
#region DefaultTypes
    public class TSqlForSystemTimeContainedIn: SqlForKeywordTime {
        public readonly TSqlKeyword Contained;
        public readonly SqlKeyword In;
        public readonly SqlParenthesizedExpr Dates;
        public const string NodeName = "ForSystemTimeContainedIn";
        [ExcludeFromCodeCoverage]
        internal TSqlForSystemTimeContainedIn(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, TSqlKeyword contained, SqlKeyword @in, SqlParenthesizedExpr dates) : this(MemberValidation(@for, systemTime, contained, @in, dates) ? @for : null, systemTime, contained, @in, dates, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, TSqlKeyword contained, SqlKeyword @in, SqlParenthesizedExpr dates) {
            // The checks run in child order, so only the first null is named; for example a null
            // In together with a null Dates reports "In".
            var wrongMember =
#region DefaultMemberValidation
#region Members
                @for == null ? "For" : 
                systemTime == null ? "SystemTime" : 
                contained == null ? "Contained" : 
                @in == null ? "In" : 
                dates == null ? "Dates" :
            #endregion
                null;
#endregion
#region Throw
            if(wrongMember != null) {
                throw new ArgumentNullException(wrongMember, "TSqlForSystemTimeContainedIn must not contain null members.");
            }
#endregion
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected TSqlForSystemTimeContainedIn(SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, TSqlKeyword contained, SqlKeyword @in, SqlParenthesizedExpr dates, int __filler) : base(@for, systemTime, 0){
            // Reading the static token ties each construction to the T-SQL language services token
            // that the static constructor copies.
            _ = InitToken; // CheckInit 
            this.Contained = contained;
            this.In = @in;
            this.Dates = dates;
            #region CustomConstructorAssignments
            #endregion
        }
        [ExcludeFromCodeCoverage]
        protected TSqlForSystemTimeContainedIn(ref LocationInfo locationInfo, SqlKeyword @for, SqlSystemBusinessTimeKeyword systemTime, TSqlKeyword contained, SqlKeyword @in, SqlParenthesizedExpr dates) : base(ref locationInfo, @for, systemTime) {
            _ = InitToken; // CheckInit 
            this.Contained = contained;
            this.In = @in;
            this.Dates = dates;
            #region CustomConstructorAssignments
            #endregion
        }
        /// <summary>
        /// Error-node constructors leave Contained, In and Dates null, so code reading those fields
        /// must allow for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlForSystemTimeContainedIn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
            _ = InitToken; // CheckInit 
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlForSystemTimeContainedIn(Sequence<PlainAtom> text) : base(text) {
            _ = InitToken; // CheckInit 
        }
        [ExcludeFromCodeCoverage]
        protected internal TSqlForSystemTimeContainedIn(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
            _ = InitToken; // CheckInit 

        }
        [ExcludeFromCodeCoverage]
        protected TSqlForSystemTimeContainedIn(PlainAtom node) : base(node) {
            _ = InitToken; // CheckInit 
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ForSystemTimeContainedIn; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(this.For);
                case 1: return slot.Fill(this.SystemTime);
                case 2: return slot.Fill(this.Contained);
                case 3: return slot.Fill(this.In);
                case 4: return slot.Fill(this.Dates);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }
        //Serializer ID
        const long uniqueKey = 639276723842500294;
        /// <summary>
        /// The Export attribute lets MEF composition find this serializer as an
        /// ISerializerDelegate, and Key ties written data to this node type, so uniqueKey must stay
        /// the same for that data to be read back.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlForSystemTimeContainedIn> {
            public override long Key { get { return TSqlForSystemTimeContainedIn.uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in that same order,
            /// so the two lists must change together.
            /// </summary>
            protected override void WriteChildren(TSqlForSystemTimeContainedIn node, SerializerContext ctx) {
                ctx.Write(node.For);
                ctx.Write(node.SystemTime);
                ctx.Write(node.Contained);
                ctx.Write(node.In);
                ctx.Write(node.Dates);
            }
            protected override TSqlForSystemTimeContainedIn CreateObject(SerializerContext ctx) {
                // Reads in the order WriteChildren wrote and builds through the filler constructor
                // rather than the validating one.
                return new TSqlForSystemTimeContainedIn((SqlKeyword)ctx.Read(), (SqlSystemBusinessTimeKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlParenthesizedExpr)ctx.Read(), 0);
            }
        }
       [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlForSystemTimeContainedIn> {
            SystemBusinessTimeKeyword systemTime;
            BaseBuilder.Member<SqlParenthesizedExpr> dates;
            public Builder(TSqlForSystemTimeContainedIn origin = null) : base(origin) {
                if(origin != null) {
                    // Stores the keyword's Kind cast to the enum rather than the node, so a new
                    // keyword can be emitted from the value at build time.
                    this.systemTime = (SystemBusinessTimeKeyword)origin.SystemTime.Kind;
                    this.dates.Value = origin.Dates;
                }
            }
            public override int TypeId { get { return TSqlConstants.ForSystemTimeContainedIn; } }
            public SystemBusinessTimeKeyword SystemTime {
                get { return this.systemTime; } 
                set {
                    // Reading Origin runs the builder's change check before the field is
                    // overwritten and the builder is marked modified.
                    var __dummy = Origin; //ValidateChange 
                    this.systemTime = value;
                    base.SetModified();
                }
            }
            public SqlParenthesizedExpr Dates {
                get { return this.dates.Value; } 
                // Null is rejected here, so a missing Dates can only come from never setting it,
                // which BuildImpl reports as a missing member.
                set { this.dates.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Dates)} value can't be null."), this); }
            }
            /// <summary>
            /// Returns a nested builder for Dates kept in the member, so later edits to it are
            /// built in when this builder builds.
            /// </summary>
            public TBuilder GetDatesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParenthesizedExpr where TBuilder: BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder(factory, ref dates); }
            public SqlParenthesizedExpr.Builder GetDatesBuilder() { return GetDatesBuilder<SqlParenthesizedExpr, SqlParenthesizedExpr.Builder>(SqlParenthesizedExpr.Factory); }
            public void SetDatesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParenthesizedExpr { dates.SetBuilder(builder, this); }
            public MemberProxy<SqlParenthesizedExpr> GetDatesSlot() {
                // The static lambda returns a ref to the dates member, letting the proxy read and
                // write it in place on the given Builder.
                return CreateMemberProxy<Builder, SqlParenthesizedExpr>(this, static builder => ref builder.dates);
            }
            protected override TSqlForSystemTimeContainedIn BuildImpl() {
                // A nested Dates builder takes precedence over a stored value; with an Origin the
                // node is copied so its keywords are kept, and systemTime always replaces the
                // origin's kind because the enum converts to a non-null Nullable.
                if(Origin != null)
                    return Origin.Copy(systemTime, dates.Builder?.Build() ?? dates.Value, CopyTrackerToken);
                else {
                    try {
                        return TSqlEmit.Instance.ForSystemTimeContainedIn(systemTime, dates.Builder?.Build() ?? dates.Value, Comments);
                    } catch(ArgumentNullException inner) {
                        throw GetMissingMemberException(inner);
                    }
                }
            }
        }
        /// <summary>
        /// Copies the language services token once, before any instance of this type is
        /// constructed.
        /// </summary>
        static TSqlForSystemTimeContainedIn() {
            InitToken = TSqlLanguageServices.InitToken;
        }
        static readonly Nil InitToken;
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TSqlForSystemTimeContainedIn, TSqlForSystemTimeContainedIn.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlForSystemTimeContainedIn, Builder> {
            /// <summary>
            /// Error nodes made by the factory go through the constructors that set the error flag
            /// or keep the raw text.
            /// </summary>
            protected override TSqlForSystemTimeContainedIn CreateErrorNode(ref LocationInfo location) {
                return new TSqlForSystemTimeContainedIn(ref location);
            }
            protected override TSqlForSystemTimeContainedIn CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlForSystemTimeContainedIn(text);
            }
            public override TSqlForSystemTimeContainedIn.Builder CreateBuilder(TSqlForSystemTimeContainedIn node) {
                return new TSqlForSystemTimeContainedIn.Builder(node);
            }
        }
        #region Copy
        /// <summary>
        /// Base-class copy hook: passing null for dates keeps the current Dates, so only the time
        /// kind can change through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlForKeywordTime CopyForKeywordTime(
            Nullable<SystemBusinessTimeKeyword> systemTime,
            ICopyTrackerTokenSource trackerTokenSource = null ) => Copy(systemTime, dates: null, trackerTokenSource);

        /// <summary>
        /// Null arguments keep the current child: Copy(dates: d) yields a node with the same For,
        /// SystemTime, Contained and In and with d as Dates, while a non-null systemTime becomes a
        /// new keyword node from SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlForSystemTimeContainedIn
        Copy(
            Nullable<SystemBusinessTimeKeyword> systemTime = default,
            SqlParenthesizedExpr dates = default,
            ICopyTrackerTokenSource trackerTokenSource = default ) {
            var result = TSqlEmit.Instance.CreateForSystemTimeContainedIn(
                For,
                systemTime == null ? SystemTime : SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime.Value),
                Contained,
                In,
                dates ?? Dates
                #region AdditionalCopyArgs
                #endregion
            );
            // The tracker source is null unless the caller supplies one, as Builder does with its
            // CopyTrackerToken.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TSqlEmit.Instance.CreateForSystemTimeContainedIn(  
                ctx.Apply(this.For),
                ctx.Apply(this.SystemTime),
                ctx.Apply(this.Contained),
                ctx.Apply(this.In),
                ctx.Apply(this.Dates)
                #region AdditionalReplacements
                #endregion
            );
        #endregion
#region Infrastructure

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
#endregion
    } //TSqlForSystemTimeContainedIn
#endregion
#endregion
}
