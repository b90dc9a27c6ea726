/*
 * Defines the syntax-tree node for an UNPIVOT operation. On top of the members inherited from
 * SqlPivotUnpivotClause (keyword, parentheses, FOR clause, optional AS alias, optional derived
 * column list), it adds an optional include/exclude-nulls clause and the unpivoted columns, given
 * as either one name or a column name list. The internal constructors check the required members
 * for null before chaining to protected constructors that only assign fields. GetSlot, the
 * Serializer and Replace all walk the same eight children in source order. Copy, Replace and the
 * nested Builder all produce new nodes through SqlEmit.Instance rather than by mutating the
 * existing node.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using static Zenletia.Common.AST.Compound;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    ///  AST class for SqlUnpivotOperation non-terminal.
    /// </summary>
    public class SqlUnpivotOperation : SqlPivotUnpivotClause
    {
        /// <summary>
        /// Optional clause placed after the PivotUnpivot keyword; it is an Option, so the
        /// constructors never reject it when it is absent.
        /// </summary>
        [After("PivotUnpivot")]
        public readonly Option<SqlIncludeExcludeNulls> IncludeExclude;
        /// <summary>
        /// Required member holding either a single SqlName or a SqlColumnNameList; the validating
        /// constructors throw when the Choice's Value is null.
        /// </summary>
        [After("Lpar")]
        public readonly Choice<SqlName,SqlColumnNameList> UnpivotedColumns;

        /// <summary>
        /// Name of non terminal (or any special group)
        /// </summary>
        public new const string NodeName = "UnpivotOperation";
        /// <summary>
        /// Cached node factory, created on the first read of the Factory property and reused by
        /// every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type to the serialization
        /// layer.
        /// </summary>
        private const long uniqueKey = 639276723486354481L;
        /// <summary>
        /// MemberValidation runs inside the argument list, so the null checks happen before any
        /// base constructor runs. It either throws or returns true, so the conditional always
        /// passes pivotUnpivot through unchanged. The trailing 0 selects the protected overload
        /// that only assigns fields.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnpivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> includeExclude, SqlPunctuator lpar, Choice<SqlName,SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList) : this(MemberValidation(pivotUnpivot, lpar, unpivotedColumns, @for, rpar) ? pivotUnpivot : null, includeExclude, lpar, unpivotedColumns, @for, rpar, asDerivedTableName, derivedColumnList, 0)
        {}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(SqlPivotUnpivotKeyword pivotUnpivot, SqlPunctuator lpar, Choice<SqlName,SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlPunctuator rpar) {
            // The chained conditional names the first null required member, checked in the order
            // PivotUnpivot, Lpar, UnpivotedColumns, For, Rpar; for example, if lpar and rpar are
            // both null, the exception names Lpar. The Option members are not checked.
            string param = pivotUnpivot == null? "PivotUnpivot": lpar == null? "Lpar": unpivotedColumns.Value == null? "UnpivotedColumns": @for == null? "For": rpar == null? "Rpar": null;
            if (param != null)
                throw new System.ArgumentNullException(param, "SqlUnpivotOperation must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler parameter only separates this signature from the validating internal
        /// constructor; this overload performs no null checks. The Serializer calls it directly, so
        /// deserialized nodes bypass MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnpivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> includeExclude, SqlPunctuator lpar, Choice<SqlName,SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList, int __filler): base(pivotUnpivot, lpar, @for, rpar, asDerivedTableName, derivedColumnList, 0) {
            // Only the two members declared here are assigned; the base constructor stores the
            // keyword, parentheses, FOR clause and optional alias members.
            this.IncludeExclude = includeExclude;
            this.UnpivotedColumns = unpivotedColumns;
        }

        /// <summary>
        /// Variant that carries source location; it applies the same MemberValidation before
        /// chaining to the protected location-aware constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlUnpivotOperation(SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> includeExclude, SqlPunctuator lpar, Choice<SqlName,SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pivotUnpivot, lpar, unpivotedColumns, @for, rpar) ? pivotUnpivot : null, includeExclude, lpar, unpivotedColumns, @for, rpar, asDerivedTableName, derivedColumnList) {}
        
        
        /// <summary>
        /// Assigns fields without checks; it is reached from the validating overload above or
        /// directly by subclasses.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnpivotOperation(ref LocationInfo locationInfo, SqlPivotUnpivotKeyword pivotUnpivot, Option<SqlIncludeExcludeNulls> includeExclude, SqlPunctuator lpar, Choice<SqlName,SqlColumnNameList> unpivotedColumns, SqlPivotForClause @for, SqlPunctuator rpar, Option<SqlAsClause> asDerivedTableName, Option<SqlColumnNameList> derivedColumnList) : base(ref locationInfo, pivotUnpivot, lpar, @for, rpar,     asDerivedTableName, derivedColumnList)  
        {
            this.IncludeExclude = includeExclude;
            this.UnpivotedColumns = unpivotedColumns;
        }

        /// <summary>
        /// Error-node path: the base class receives only a location and the error flag, leaving the
        /// members declared here unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnpivotOperation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
        /// <summary>
        /// Builds an error node from raw text; NodeFactory.CreateErrorNode uses it for the
        /// Sequence&lt;PlainAtom&gt; overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlUnpivotOperation(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Always marks the node as an error by passing true to the base constructor; NodeFactory
        /// uses it for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlUnpivotOperation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlUnpivotOperation(PlainAtom node) : base(node) { }

        /// <summary>
        /// Reports the same SqlConstants.UnpivotOperation value that Builder.TypeId returns.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.UnpivotOperation; }
        }

        /// <summary>
        /// Exposes the children in source order: keyword, include/exclude, '(', columns, FOR
        /// clause, ')', alias, derived column list. Option and Choice members fill the slot
        /// themselves, so an absent optional member is handled by its own Fill. Any index outside
        /// 0–7 throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0:
                    return slot.Fill(PivotUnpivot);
                case 1:
                    return IncludeExclude.Fill(ref slot);
                case 2:
                    return slot.Fill(Lpar);
                case 3:
                    return UnpivotedColumns.Fill(ref slot);
                case 4:
                    return slot.Fill(For);
                case 5:
                    return slot.Fill(Rpar);
                case 6:
                    return AsDerivedTableName.Fill(ref slot);
                case 7:
                    return DerivedColumnList.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the number of cases handled in GetSlot; a mismatch would make slot walks
        /// either miss children or hit the out-of-bounds exception.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 8; }
        }
        /// <summary>
        /// Gets a node factory for this kind of node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<SqlUnpivotOperation, Builder> Factory {
            // The null-coalescing assignment creates the factory once and returns the cached
            // instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Base-level copy hook. It passes null for includeExclude and default for
        /// unpivotedColumns, which Copy treats as "keep the current value", so the UNPIVOT-specific
        /// members survive a copy made through the base class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override SqlPivotUnpivotClause CopyPivotUnpivotClause(SqlPivotUnpivotKeyword pivotUnpivot, SqlPivotForClause @for, Option<SqlAsClause>? asDerivedTableName, Option<SqlColumnNameList>? derivedColumnList, ICopyTrackerTokenSource trackerTokenSource) =>
			Copy(pivotUnpivot, null, default, @for, asDerivedTableName, derivedColumnList, trackerTokenSource);
        
		 
        /// <summary>
        /// Every argument left at its default keeps this node's value. Because the Option
        /// parameters are nullable, null means "not given", while an Option without a value
        /// explicitly clears that optional member. Lpar and Rpar cannot be replaced here; the copy
        /// always reuses this node's punctuators.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlUnpivotOperation Copy(SqlPivotUnpivotKeyword pivotUnpivot = null, Option<SqlIncludeExcludeNulls>? includeExclude = null, Choice<SqlName,SqlColumnNameList> unpivotedColumns = default, SqlPivotForClause @for = null, Option<SqlAsClause>? asDerivedTableName = null, Option<SqlColumnNameList>? derivedColumnList = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    // For unpivotedColumns, a Kind of 0, as in a default Choice, means keep the current
		    // columns; any other Kind replaces them. The new node is built by SqlEmit rather than
		    // by cloning fields.
		    var ___copy = SqlEmit.Instance.CreateUnpivotOperation(pivotUnpivot == null? PivotUnpivot: pivotUnpivot, includeExclude.HasValue? includeExclude.Value: IncludeExclude, Lpar, unpivotedColumns.Kind == 0? UnpivotedColumns: unpivotedColumns, @for ?? For, Rpar, asDerivedTableName.HasValue? asDerivedTableName.Value: AsDerivedTableName, derivedColumnList.HasValue? derivedColumnList.Value: DerivedColumnList);
		    // Records the link between this node and its copy using the supplied tracker token
		    // source before the copy is returned.
		    this.TrackCopy(___copy, trackerTokenSource);
			return ___copy;
		}

        /// <summary>
        /// Passes every child, including the punctuators, through the replacer context, in slot
        /// order, and builds a fresh node from the results. Unlike Copy, this lets Lpar and Rpar
        /// change as well.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            SqlEmit.Instance.CreateUnpivotOperation(ctx.Apply<SqlPivotUnpivotKeyword>(PivotUnpivot), ctx.Apply<SqlIncludeExcludeNulls>(IncludeExclude), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlName, SqlColumnNameList>(UnpivotedColumns), ctx.Apply<SqlPivotForClause>(For), ctx.Apply<SqlPunctuator>(Rpar), ctx.Apply<SqlAsClause>(AsDerivedTableName), ctx.Apply<SqlColumnNameList>(DerivedColumnList));
            
        /// <summary>
        /// Supplies error nodes and builders to the shared Factory property; both CreateErrorNode
        /// overloads go to the error-marking constructors.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlUnpivotOperation, Builder> {
            protected override SqlUnpivotOperation CreateErrorNode(ref LocationInfo location) => new SqlUnpivotOperation(ref location);
            protected override SqlUnpivotOperation CreateErrorNode(Sequence<PlainAtom> text) => new SqlUnpivotOperation(text);
            public override Builder CreateBuilder(SqlUnpivotOperation node) => new Builder(node);
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so the composition container can discover this
        /// serializer by the ISerializerDelegate contract.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlUnpivotOperation>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// The write order here must stay identical to the read order in CreateObject;
            /// reordering either one would misassign children on deserialization.
            /// </summary>
            protected override void WriteChildren(SqlUnpivotOperation node, SerializerContext ctx)
            {
                ctx.Write(node.PivotUnpivot);
                node.IncludeExclude.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.UnpivotedColumns.Serialize(ctx);
                ctx.Write(node.For);
                ctx.Write(node.Rpar);
                node.AsDerivedTableName.Serialize(ctx);
                node.DerivedColumnList.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in the same order they were written and calls the unvalidated
            /// protected constructor, so null members read from the stream are not rejected here.
            /// </summary>
            protected override SqlUnpivotOperation CreateObject(SerializerContext ctx) =>
                new SqlUnpivotOperation((SqlPivotUnpivotKeyword)ctx.Read(), Option<SqlIncludeExcludeNulls>.Read(ctx), (SqlPunctuator)ctx.Read(), Choice<SqlName,SqlColumnNameList>.Read(ctx), (SqlPivotForClause)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<SqlAsClause>.Read(ctx), Option<SqlColumnNameList>.Read(ctx), 0);
           
        }
        
        /// <summary>
        /// Class to create and manage builders for a SqlUnpivotOperation node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlUnpivotOperation>{
            /// <summary>
            /// PivotUnpivot and UnpivotedColumns are stored as plain values, while the other
            /// members use BaseBuilder.Member, which can hold either a value or a nested builder.
            /// The parentheses are not held: an Origin-based build reuses the Origin's punctuators
            /// through Copy.
            /// </summary>
            SqlPivotUnpivotKeyword pivotUnpivot;
            BaseBuilder.Member<SqlIncludeExcludeNulls> includeExclude;
            Choice<SqlName,SqlColumnNameList> unpivotedColumns;
            /// <summary>
            /// Cached Choice builder, created on demand from the current UnpivotedColumns and
            /// discarded whenever that property is set.
            /// </summary>
            ChoiceBuilder<SqlName,SqlColumnNameList> unpivotedColumnsBuilder;
            BaseBuilder.Member<SqlPivotForClause> @for;
            BaseBuilder.Member<SqlAsClause> asDerivedTableName;
            BaseBuilder.Member<SqlColumnNameList> derivedColumnList;

            /// <summary>
            /// When an origin is given, its members are loaded into the builder; the optional
            /// members are assigned only when present, so absent ones keep the Member's default
            /// state.
            /// </summary>
            public Builder(SqlUnpivotOperation origin = null): base(origin) {
                if(origin != null) {
                    this.pivotUnpivot = origin.PivotUnpivot;
                    if(origin.IncludeExclude.HasValue) {
                        this.includeExclude.Value = origin.IncludeExclude.Value; 
                    }
                    this.unpivotedColumns = origin.UnpivotedColumns;
                    this.@for.Value = origin.For;
                    if(origin.AsDerivedTableName.HasValue) {
                        this.asDerivedTableName.Value = origin.AsDerivedTableName.Value; 
                    }
                    if(origin.DerivedColumnList.HasValue) {
                        this.derivedColumnList.Value = origin.DerivedColumnList.Value; 
                    }
                }
            }

            /// <summary>
            /// Matches the node's AstType, tying this builder to the UnpivotOperation node kind.
            /// </summary>
            public override int TypeId {
                get {
                    return SqlConstants.UnpivotOperation;
                }
            }

            /// <summary>
            /// Gets/sets value 'PivotUnpivot'.
            /// </summary>
            public SqlPivotUnpivotKeyword PivotUnpivot {
                get {
                    return this.pivotUnpivot;
                }
                set {
                    // A null value is accepted only when the builder has an Origin, because
                    // BuildImpl then passes it to Copy, which treats null as "keep the origin's
                    // keyword".
                    if(Origin == null && value == null) throw new ArgumentNullException(nameof(value), "PivotUnpivot value can't be null.");
                    this.pivotUnpivot = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Gets/sets value 'IncludeExclude'.
            /// </summary>
            public SqlIncludeExcludeNulls IncludeExclude {
                get {
                    return this.includeExclude.Value;
                }
                set {
                    // SetValue is given this builder, in the same way the nested-builder setters
                    // pass it; unlike PivotUnpivot, null is not rejected here because the member
                    // is optional.
                    this.includeExclude.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for field 'IncludeExclude' initialized with its current value.
            /// </summary>
            public TBuilder GetIncludeExcludeBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIncludeExcludeNulls where TBuilder: BaseBuilder, IAstBuilder<TNode>  => GetBuilder(factory, ref includeExclude);

            /// <summary>
            /// Sets the builder for 'IncludeExclude'.
            /// </summary>
            public void SetIncludeExcludeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIncludeExcludeNulls => includeExclude.SetBuilder(builder, this);

            /// <summary>
            /// Gets the the builder slot for field 'IncludeExclude'.
            /// </summary>
            public MemberProxy<SqlIncludeExcludeNulls> GetIncludeExcludeSlot() => CreateMemberProxy(this, static (builder) => ref builder.includeExclude);

            
            /// <summary>
            /// Gets or creates a builder for field UnpivotedColumns.
            /// </summary>
            public ChoiceBuilder<SqlName,SqlColumnNameList> UnpivotedColumnsBuilder {
	            get {
					// Creates the Choice builder from the currently stored value on first access
					// and reuses it afterwards; BuildImpl prefers its output over the stored
					// value.
					return unpivotedColumnsBuilder ?? (unpivotedColumnsBuilder = CreateChoiceBuilder(this.unpivotedColumns));
                }
            }
            /// <summary>
            /// Gets/sets value 'UnpivotedColumns'.
            /// </summary>
            public Choice<SqlName,SqlColumnNameList> UnpivotedColumns {
                get {
                    return this.unpivotedColumns;
                }
                set {
                    // As with PivotUnpivot, a Choice with a null Value is rejected only when there
                    // is no Origin.
                    if(Origin == null && value.Value == null) throw new ArgumentNullException(nameof(value), "UnpivotedColumns value can't be null.");
                    this.unpivotedColumns = value;
                    this.SetModified();
                    // Drops the cached Choice builder so that BuildImpl uses the newly assigned
                    // value rather than a stale builder's result.
                    unpivotedColumnsBuilder = null;
                }
            }

            /// <summary>
            /// Gets/sets value 'For'.
            /// </summary>
            public SqlPivotForClause For {
                get {
                    return this.@for.Value;
                }
                set {
                    // Unlike PivotUnpivot and UnpivotedColumns, For rejects null even when the
                    // builder has an Origin.
                    if (value == null) throw new ArgumentNullException(nameof(value), "For value can't be null.");
                    this.@for.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for field 'For' initialized with its current value.
            /// </summary>
            public TBuilder GetForBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlPivotForClause where TBuilder: BaseBuilder, IAstBuilder<TNode>  => GetBuilder(factory, ref @for);

	        /// <summary> Helper method for creating builders </summary>
	        public SqlPivotForClause.Builder GetForBuilder() => GetForBuilder<SqlPivotForClause, SqlPivotForClause.Builder>(SqlPivotForClause.Factory);

            /// <summary>
            /// Sets the builder for 'For'.
            /// </summary>
            public void SetForBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlPivotForClause => @for.SetBuilder(builder, this);

            /// <summary>
            /// Gets the the builder slot for field 'For'.
            /// </summary>
            public MemberProxy<SqlPivotForClause> GetForSlot() => CreateMemberProxy(this, static (builder) => ref builder.@for);

            /// <summary>
            /// Gets/sets value 'AsDerivedTableName'.
            /// </summary>
            public SqlAsClause AsDerivedTableName {
                get {
                    return this.asDerivedTableName.Value;
                }
                set {
                    this.asDerivedTableName.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for field 'AsDerivedTableName' initialized with its current value.
            /// </summary>
            public TBuilder GetAsDerivedTableNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsClause where TBuilder: BaseBuilder, IAstBuilder<TNode>  => GetBuilder(factory, ref asDerivedTableName);

            /// <summary>
            /// Sets the builder for 'AsDerivedTableName'.
            /// </summary>
            public void SetAsDerivedTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause => asDerivedTableName.SetBuilder(builder, this);

            /// <summary>
            /// Gets the the builder slot for field 'AsDerivedTableName'.
            /// </summary>
            public MemberProxy<SqlAsClause> GetAsDerivedTableNameSlot() => CreateMemberProxy(this, static (builder) => ref builder.asDerivedTableName);

            /// <summary>
            /// Gets/sets value 'DerivedColumnList'.
            /// </summary>
            public SqlColumnNameList DerivedColumnList {
                get {
                    return this.derivedColumnList.Value;
                }
                set {
                    this.derivedColumnList.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets a builder for field 'DerivedColumnList' initialized with its current value.
            /// </summary>
            public TBuilder GetDerivedColumnListBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder: BaseBuilder, IAstBuilder<TNode>  => GetBuilder(factory, ref derivedColumnList);

	        /// <summary> Helper method for creating builders </summary>
	        public SqlColumnNameList.Builder GetDerivedColumnListBuilder() => GetDerivedColumnListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);

            /// <summary>
            /// Sets the builder for 'DerivedColumnList'.
            /// </summary>
            public void SetDerivedColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList => derivedColumnList.SetBuilder(builder, this);

            /// <summary>
            /// Gets the the builder slot for field 'DerivedColumnList'.
            /// </summary>
            public MemberProxy<SqlColumnNameList> GetDerivedColumnListSlot() => CreateMemberProxy(this, static (builder) => ref builder.derivedColumnList);

            /// <summary>
            /// Two paths: with an Origin, the members are applied to that node through Copy;
            /// without one, a new node is created through SqlEmit. In both paths, a nested builder
            /// for a member takes priority over its stored value.
            /// </summary>
            protected override SqlUnpivotOperation BuildImpl() {
                if (Origin != null) {
                    var copy = Origin;
                    var pivotUnpivot = this.pivotUnpivot;
                    // If a nested builder was set, its built result wins; otherwise the stored
                    // value is wrapped into an Option for Copy.
                    var includeExclude = Option.New(this.includeExclude.Builder?.Build() ?? this.includeExclude.Value);
                    // Writes the built Choice back into the field, so later reads of
                    // UnpivotedColumns on this builder see what was actually used.
                    var unpivotedColumns = (this.unpivotedColumns = this.unpivotedColumnsBuilder?.Build() ?? this.unpivotedColumns);
                    var @for = this.@for.GetValue();
                    var asDerivedTableName = Option.New(this.asDerivedTableName.Builder?.Build() ?? this.asDerivedTableName.Value);
                    var derivedColumnList = Option.New(this.derivedColumnList.Builder?.Build() ?? this.derivedColumnList.Value);
                    // Copy keeps the Origin's Lpar and Rpar and records the copy against this
                    // builder's CopyTrackerToken.
                    return copy.Copy(pivotUnpivot, includeExclude, unpivotedColumns, @for, asDerivedTableName, derivedColumnList, CopyTrackerToken);
                }
                try {
                    // Same write-back as on the Origin path, so the field reflects the built
                    // columns before the node is created.
                    var unpivotedColumns = (this.unpivotedColumns = this.unpivotedColumnsBuilder?.Build() ?? this.unpivotedColumns);
                    // The arguments are in a different order from CreateUnpivotOperation: required
                    // members come first, then the optional ones, then the collected Comments. The
                    // parentheses are not passed and are left to SqlEmit.
                    return SqlEmit.Instance.UnpivotOperation(pivotUnpivot, unpivotedColumns, @for.GetValue(), this.includeExclude.Builder?.Build() ?? this.includeExclude.Value, this.asDerivedTableName.Builder?.Build() ?? this.asDerivedTableName.Value, this.derivedColumnList.Builder?.Build() ?? this.derivedColumnList.Value, Comments);
}
                catch (ArgumentNullException ex) {
                    // An ArgumentNullException raised for an unset required member is converted by
                    // GetMissingMemberException before being rethrown.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
