/*
 * Defines two immutable syntax-tree node classes for a SQL dialect: a partition clause (keyword,
 * parentheses, a comma-separated expression list and an optional if-not-exists part) and a record
 * reader/writer class clause (a keyword and a literal). Each node keeps its children in readonly
 * fields and exposes them by position through GetSlot and SlotCount. WriteChildren writes the
 * children in a fixed order, and CreateObject reads them back in that same order. New nodes come
 * from HvEmit, reached through Copy, Replace or a nested Builder. A Builder made from an existing
 * node builds through Copy, so members it did not change are carried over.
 */
#nullable enable

namespace Miberia.Hv.Sql.Ast {
    #region $HvPartitionClauseClass begin
    ///<summary type="AST">
    ///(L) ╖
    ///</summary>
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElementAttribute("PARTITION", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
    public class HvPartitionClause : HvCompound
    {
        public const System.String NodeName = "PartitionClause";

        /// <summary type="AST">
        /// ┌<c>Partition</c> : {AnsiSql::SqlKeyword}
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Partition;

        /// <summary type="AST">
        /// ├<c>Lpar</c> : {AnsiSql::SqlPunctuator}
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        /// <summary type="AST">
        /// ├<c>Expr</c> : {AnsiSql::SqlExpr,AnsiSql::SqlComma}*
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Expr;

        /// <summary type="AST">
        /// ├<c>Rpar</c> : {AnsiSql::SqlPunctuator}
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        /// <summary type="AST">
        /// └<c>IfNotExists</c> : {AnsiSql::SqlIfNotExists}?
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> IfNotExists;

        /// <summary>
        /// Validating constructor. MemberValidation runs in the initializer before any field is
        /// set, so a null required member throws before anything is stored; it returns true or
        /// throws, so partition always passes through unchanged. The trailing 0 selects the
        /// unvalidated __filler overload, which would otherwise have the same first five parameter
        /// types as this one. IfNotExists is not checked: Copy wraps it in System.Nullable, so it
        /// is a value type and cannot be null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvPartitionClause(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlPunctuator lpar
            , Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rpar
            , Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists)
            : this(MemberValidation(partition, lpar, expr, rpar)?partition:null, lpar, expr, rpar, ifNotExists, 0)
        { }

        /// <summary>
        /// Checks members in declaration order and names only the first null one, so with both lpar
        /// and rpar null the exception names "Lpar". It returns a bool instead of void so it can
        /// sit inside the constructor-initializer expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            var parameterName = partition == null?"Partition":
            lpar == null?"Lpar":
            expr == null?"Expr":
            rpar == null?"Rpar":
             null;
            if(parameterName != null)
            {
                throw new System.ArgumentNullException (parameterName, "HvPartitionClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields without any null check and passes no location to the base. CreateObject
        /// uses it directly, and the validating constructor uses it after its check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvPartitionClause(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rpar
            , Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists, int __filler) : base(default(int))
        {
            this.Partition = partition;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
            this.IfNotExists = ifNotExists;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the location is forwarded by ref
        /// to the location-aware overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvPartitionClause(Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlPunctuator lpar
            , Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rpar
            , Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists
            , ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(partition, lpar, expr, rpar)?partition:null, lpar, expr, rpar, ifNotExists)
        { }

        /// <summary>
        /// Passes false as the isError flag of the base, marking this as a well-formed node with a
        /// source location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvPartitionClause(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword partition, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr, Miberia.AnsiSql.AST.SqlPunctuator rpar
            , Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists)
            : base(ref locationInfo, false)
        {
            this.Partition = partition;
            this.Lpar = lpar;
            this.Expr = expr;
            this.Rpar = rpar;
            this.IfNotExists = ifNotExists;
        }

        /// <summary>
        /// Sets only the location and error flag; all child fields keep their default null values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvPartitionClause(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        /// <summary>
        /// Error node made from raw text atoms, used by NodeFactory when input could not be parsed
        /// into members; children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvPartitionClause(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text){}

        /// <summary>
        /// Error node at a location: passes true for isError and leaves every child field unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvPartitionClause(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){}

        /// <summary>
        /// Wraps a single plain atom; child fields stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvPartitionClause(Zenletia.Common.AST.PlainAtom node) : base(node){}

        /// <summary>
        /// Same numeric type id that Builder.TypeId reports, so a node and its builder agree on the
        /// kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType { get {return HvConstants.PartitionClause;}}

        /// <summary>
        /// Slot order follows grammar order: keyword, "(", expressions, ")", if-not-exists. Single
        /// nodes go through slot.Fill, while the Sequence and the Option fill the slot themselves
        /// through ref slot. Any index outside 0 to 4 throws ArgumentException, matching SlotCount
        /// of 5.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Partition);
                case 1: return slot.Fill(this.Lpar);
                case 2: return this.Expr.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                case 4: return this.IfNotExists.Fill(ref slot)
                ;default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount { get { return 5; }}

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory; each method just calls the
        /// matching constructor of the outer class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<HvPartitionClause, Builder>
        {
            protected override HvPartitionClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new HvPartitionClause(ref location); }
            protected override HvPartitionClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new HvPartitionClause(text); }
            public override Builder CreateBuilder(HvPartitionClause node) { return new Builder(node); }
        }

        /// <summary>
        /// Created lazily the first time the Factory property is read and reused afterwards.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the serializer Key, which identifies this node type's serializer delegate.
        /// </summary>
        private const long uniqueKey = 639276723729541211L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<HvPartitionClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition finds it without explicit
        /// registration.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvPartitionClause>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Write order must stay identical to the read order in CreateObject: keyword, "(",
            /// sequence, ")", option; reordering either side breaks round-tripping.
            /// </summary>
            protected override void WriteChildren(HvPartitionClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Partition);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                node.Expr.Serialize(ctx);
                ctx.Write<Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
                node.IfNotExists.Serialize(ctx);
            }
            /// <summary>
            /// Reads children positionally and builds through the unvalidated __filler constructor,
            /// so deserialized members are not null-checked. A read of the wrong kind fails at the
            /// cast.
            /// </summary>
            protected override HvPartitionClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new HvPartitionClause(
                    (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read()
                    , Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>.Read(ctx)
                    , (Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read()
                    , Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx)
                    , 0
                );
            }
        }

        /// <summary>
        /// Only Expr and IfNotExists can be replaced; Partition, Lpar and Rpar always come from
        /// this node. A null expr keeps the current list. Because ifNotExists is
        /// Nullable&lt;Option&gt;, leaving it out keeps the current value, while passing an Option
        /// explicitly replaces it, including with an empty one. TrackCopy then records the new node
        /// as a copy of this one, using the token source if given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public HvPartitionClause Copy(
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>? expr = default(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>?)
            , System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>> ifNotExists = default(System.Nullable<Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlIfNotExists>>)
            , Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default (Zenletia.Common.Tools.ICopyTrackerTokenSource?)
        )
        {
            var result = HvEmit.Instance.CreatePartitionClause(
                this.Partition,
                this.Lpar,
                expr ?? this.Expr
                , this.Rpar,
                ifNotExists.HasValue ? ifNotExists.Value : this.IfNotExists
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node by applying the replacer context to every child in slot order,
        /// including the three members Copy keeps fixed.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return HvEmit.Instance.CreatePartitionClause(ctx.Apply(this.Partition), ctx.Apply(this.Lpar), ctx.Apply(this.Expr), ctx.Apply(this.Rpar), ctx.Apply(this.IfNotExists));
        }

        /// <summary>
        /// Mutable editor for a partition clause. Only the expression list and the if-not-exists
        /// part can be changed; the keyword and parentheses come from Origin through Copy, or from
        /// HvEmit.PartitionClause when there is no origin.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<HvPartitionClause>
        {
            /// <summary>
            /// Raw expression list. BuildImpl ignores it whenever exprBuilder exists.
            /// </summary>
            private Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> expr;
            /// <summary>
            /// Created on first read of ExprBuilder from the current expr. When present, its Build
            /// result takes precedence over expr.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>? exprBuilder;
            /// <summary>
            /// Holds either a plain value or a sub-builder for the optional part; BuildImpl prefers
            /// the sub-builder's result.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists;

            /// <summary>
            /// With an origin, starts from its expression list and, if present, its if-not-exists
            /// node. Without one, both stay default until set.
            /// </summary>
            public Builder(HvPartitionClause? origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.expr = origin.Expr;
                    // An empty Option leaves the member at its default, so the built node has no
                    // if-not-exists part unless one is set later.
                    if(origin.IfNotExists.HasValue)this.ifNotExists.Value = origin.IfNotExists.Value;
                }
            }

            public override System.Int32 TypeId { get { return HvConstants.PartitionClause; }}

            ///<summary>
            /// A read-only property with a builder of the node found in <c>{AnsiSql::SqlExpr,AnsiSql::SqlComma}*</c> slot of the node
            ///</summary>
            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> ExprBuilder { get {return exprBuilder ?? (exprBuilder = this.CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma>(this.expr));}}

            ///<summary>
            /// A read-write property of the node found in <c>{AnsiSql::SqlExpr,AnsiSql::SqlComma}*</c> slot
            ///</summary>
            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlComma> Expr
            {
                // Returns the raw sequence only; edits made through ExprBuilder are not reflected
                // here until Build.
                get {return this.expr;}
                // Dropping exprBuilder is required: otherwise BuildImpl would prefer the old
                // builder's result and silently discard the value just assigned.
                set {this.expr = value; this.SetModified(); exprBuilder = null;}
            }

            ///<summary>
            /// A read-write property of the node found in <c>{AnsiSql::SqlIfNotExists}?</c> slot
            ///</summary>
            public Miberia.AnsiSql.AST.SqlIfNotExists? IfNotExists
            {
                get {return this.ifNotExists.Value;}
                // Assigning null clears the optional part; the Member receives this builder along
                // with the value.
                set {ifNotExists.SetValue(value, this);}
            }

            ///<summary>
            /// Gets or Creates the builder object for the node found in <c>{AnsiSql::SqlIfNotExists}?</c> slot
            ///</summary>
            public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The member field is passed by ref so a builder obtained here is stored in this
                // builder's ifNotExists and later picked up by BuildImpl.
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists, TNode, TBuilder>(factory, ref ifNotExists);
            }

            ///<summary>
            /// Sets the given builder object for the node found in <c>{AnsiSql::SqlIfNotExists}?</c> slot
            ///</summary>
            public void SetIfNotExistsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
            {
                // Replaces whatever value or builder the slot held with the given builder, cast to
                // the base node type the member stores.
                ifNotExists.SetBuilder((Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlIfNotExists>)builder, this);
            }

            ///<summary>
            /// Gets a proxy object for the node found in <c>{AnsiSql::SqlIfNotExists}?</c> slot
            ///</summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfNotExistsSlot()
            {
                // The accessor lambda returns the field by ref, so reads and writes through the
                // proxy act on this builder's field and not on a copy.
                return Zenletia.Common.AST.BaseBuilder.CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlIfNotExists, Builder>((Builder builder) => ref builder.ifNotExists));
            }

            /// <summary>
            /// Sub-builders take priority over stored values for both editable members. With an
            /// origin the node is made by Copy, so fixed members and copy tracking come from the
            /// origin. Without one a new node is emitted that also carries the builder's comments.
            /// </summary>
            protected override HvPartitionClause BuildImpl()
            {
                // Option.New wraps the chosen value and is always passed, so this path always sets
                // IfNotExists rather than falling back to the origin's.
                if(this.Origin != null)
                    return this.Origin.Copy(
                        (this.exprBuilder?.Build() ?? this.expr),
                        Zenletia.Common.AST.Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value)
                        , this.CopyTrackerToken
                    );
                try
                {
                    // With no origin and no expression list ever assigned, expr is null here. The
                    // resulting ArgumentNullException is caught below.
                    return HvEmit.Instance.PartitionClause(this.exprBuilder?.Build() ?? this.expr, this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value, this.Comments);
                }
                catch(System.ArgumentNullException nullEx)
                {
                    // Converts the null-argument failure into the builder's missing-member
                    // exception, built from the caught one.
                    throw this.GetMissingMemberException(nullEx);
                }
            }
        }
    }

    #endregion $HvPartitionClauseClass end

    #region $HvRecordReaderWriterClassClass begin

    ///<summary type="AST">
    ///(L) ╖
    ///</summary>
    public class HvRecordReaderWriterClass : HvCompound
    {
        public const System.String NodeName = "RecordReaderWriterClass";

        /// <summary type="AST">
        /// ┌<c>ReaderWriter</c> : {HvRecordReaderOrWriterKeyword}
        /// </summary>
        public readonly HvRecordReaderOrWriterKeyword ReaderWriter;

        /// <summary type="AST">
        /// └<c>ClassName</c> : {AnsiSql::SqlLiteral}
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlLiteral ClassName;

        /// <summary>
        /// Both members are required; MemberValidation throws before the fields are assigned, and
        /// the trailing 0 selects the unvalidated overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvRecordReaderWriterClass(HvRecordReaderOrWriterKeyword readerWriter, Miberia.AnsiSql.AST.SqlLiteral className)
            : this(MemberValidation(readerWriter, className)?readerWriter:null, className, 0)
        { }

        /// <summary>
        /// Checks ReaderWriter before ClassName, so when both are null only "ReaderWriter" is named
        /// in the exception.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(HvRecordReaderOrWriterKeyword readerWriter, Miberia.AnsiSql.AST.SqlLiteral className)
        {
            var parameterName = readerWriter == null?"ReaderWriter":
            className == null?"ClassName":
             null;
            if(parameterName != null)
            {
                throw new System.ArgumentNullException (parameterName, "HvRecordReaderWriterClass must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated assignment, used by CreateObject and after validation by the internal
        /// constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvRecordReaderWriterClass(HvRecordReaderOrWriterKeyword readerWriter, Miberia.AnsiSql.AST.SqlLiteral className, int __filler) : base(default(int))
        {
            this.ReaderWriter = readerWriter;
            this.ClassName = className;
        }

        /// <summary>
        /// Validating variant that also forwards a source location by ref.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal HvRecordReaderWriterClass(HvRecordReaderOrWriterKeyword readerWriter, Miberia.AnsiSql.AST.SqlLiteral className, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(readerWriter, className)?readerWriter:null, className)
        { }

        /// <summary>
        /// false is the isError flag of the base, marking a well-formed node at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvRecordReaderWriterClass(ref Zenletia.Common.AST.LocationInfo locationInfo, HvRecordReaderOrWriterKeyword readerWriter, Miberia.AnsiSql.AST.SqlLiteral className)
            : base(ref locationInfo, false)
        {
            this.ReaderWriter = readerWriter;
            this.ClassName = className;
        }

        /// <summary>
        /// Sets only location and error flag; both child fields remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvRecordReaderWriterClass(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){}

        /// <summary>
        /// Error node from raw text atoms, produced by NodeFactory; children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvRecordReaderWriterClass(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text){}

        /// <summary>
        /// Error node at a location with isError true and no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal HvRecordReaderWriterClass(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true){}

        /// <summary>
        /// Wraps a single plain atom; child fields stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected HvRecordReaderWriterClass(Zenletia.Common.AST.PlainAtom node) : base(node){}

        /// <summary>
        /// Shared with Builder.TypeId so node and builder report the same kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 AstType { get {return HvConstants.RecordReaderWriterClass;}}

        /// <summary>
        /// Slot 0 is the reader/writer keyword and slot 1 the class-name literal; any other index
        /// throws, matching SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 GetSlot(System.Int32 index, ref Zenletia.Common.AST.Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.ReaderWriter);
                case 1: return slot.Fill(this.ClassName)
                ;default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override System.Int32 SlotCount { get { return 2; }}

        /// <summary>
        /// Supplies error nodes and builders to the generic Factory by calling the outer class's
        /// constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<HvRecordReaderWriterClass, Builder>
        {
            protected override HvRecordReaderWriterClass CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new HvRecordReaderWriterClass(ref location); }
            protected override HvRecordReaderWriterClass CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new HvRecordReaderWriterClass(text); }
            public override Builder CreateBuilder(HvRecordReaderWriterClass node) { return new Builder(node); }
        }

        /// <summary>
        /// Created on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory? factory;

        /// <summary>
        /// Returned as the serializer Key for this node type's delegate.
        /// </summary>
        private const long uniqueKey = 639276723729542445L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<HvRecordReaderWriterClass, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Found by MEF composition through the ISerializerDelegate export.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<HvRecordReaderWriterClass>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Keyword first, literal second; CreateObject must read in the same order.
            /// </summary>
            protected override void WriteChildren(HvRecordReaderWriterClass node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<HvRecordReaderOrWriterKeyword>(node.ReaderWriter);
                ctx.Write<Miberia.AnsiSql.AST.SqlLiteral>(node.ClassName);
            }
            /// <summary>
            /// Builds through the unvalidated __filler constructor, so members read from the stream
            /// are not null-checked.
            /// </summary>
            protected override HvRecordReaderWriterClass CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new HvRecordReaderWriterClass(
                    (HvRecordReaderOrWriterKeyword)ctx.Read()
                    , (Miberia.AnsiSql.AST.SqlLiteral)ctx.Read()
                    , 0
                );
            }
        }

        /// <summary>
        /// Both members are replaceable and null means "keep current", so a copy of a valid node
        /// can never end up with a null member through this method. The copy is then linked to this
        /// node through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public HvRecordReaderWriterClass Copy(
            HvRecordReaderOrWriterKeyword? readerWriter = default(HvRecordReaderOrWriterKeyword?)
            , Miberia.AnsiSql.AST.SqlLiteral? className = default(Miberia.AnsiSql.AST.SqlLiteral?)
            , Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default (Zenletia.Common.Tools.ICopyTrackerTokenSource?)
        )
        {
            var result = HvEmit.Instance.CreateRecordReaderWriterClass(
                readerWriter ?? this.ReaderWriter,
                className ?? this.ClassName
            );
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds from the replacer context's result for each child, in slot order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateRecordReaderWriterClass(ctx.Apply(this.ReaderWriter), ctx.Apply(this.ClassName));
        }

        /// <summary>
        /// Mutable editor whose two fields start from the origin's members when there is one, or as
        /// null otherwise.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<HvRecordReaderWriterClass>
        {
            /// <summary>
            /// Null means "not set": BuildImpl falls back to the origin's member, or fails when
            /// there is no origin.
            /// </summary>
            private HvRecordReaderOrWriterKeyword? readerWriter;
            private Miberia.AnsiSql.AST.SqlLiteral? className;

            /// <summary>
            /// Copies both members from the origin so the getters return real values before any
            /// change.
            /// </summary>
            public Builder(HvRecordReaderWriterClass? origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.readerWriter = origin.ReaderWriter;
                    this.className = origin.ClassName;
                }
            }

            public override System.Int32 TypeId { get { return HvConstants.RecordReaderWriterClass; }}

            ///<summary>
            /// A read-write property of the node found in <c>{HvRecordReaderOrWriterKeyword}</c> slot
            ///</summary>
            public HvRecordReaderOrWriterKeyword ReaderWriter
            {
                // The null-forgiving operator only silences the compiler: without an origin and
                // before any assignment this returns null.
                get {return this.readerWriter!;}
                // Null is refused only when there is no origin. With an origin, null is accepted
                // and means the origin's value is kept at build time.
                set {if(this.Origin == null && value == null) throw new System.ArgumentNullException("value", "ReaderWriter value can't be null."); this.readerWriter = value; this.SetModified();}
            }

            ///<summary>
            /// A read-write property of the node found in <c>{AnsiSql::SqlLiteral}</c> slot
            ///</summary>
            public Miberia.AnsiSql.AST.SqlLiteral ClassName
            {
                // Like ReaderWriter, this returns null when there is no origin and nothing has
                // been assigned.
                get {return this.className!;}
                // Same rule as ReaderWriter: null is allowed only with an origin and then falls
                // back to the origin's value in BuildImpl.
                set {if(this.Origin == null && value == null) throw new System.ArgumentNullException("value", "ClassName value can't be null."); this.className = value; this.SetModified();}
            }

            /// <summary>
            /// With an origin, null fields fall back to the origin's members, so the Copy call
            /// never receives null. Without an origin both fields must have been set.
            /// </summary>
            protected override HvRecordReaderWriterClass BuildImpl()
            {
                // The builder's copy-tracker token is passed so the new node is recorded as a copy
                // of the origin.
                if(this.Origin != null)
                    return this.Origin.Copy(
                        this.readerWriter ?? this.Origin.ReaderWriter
                        , this.className ?? this.Origin.ClassName
                        , this.CopyTrackerToken
                    );
                try
                {
                    // If either member was never set, the ArgumentNullException thrown while
                    // creating the node is caught below and reported as a missing member.
                    return HvEmit.Instance.RecordReaderWriterClass(this.readerWriter!, this.className!);
                }
                catch(System.ArgumentNullException nullEx)
                {
                    throw this.GetMissingMemberException(nullEx);
                }
            }
        }
    }

    #endregion $HvRecordReaderWriterClassClass end

}
