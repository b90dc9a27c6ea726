/*
 * An immutable syntax node for an INSERT source built from a VALUES keyword and a comma-separated
 * expression list, with an optional column list, override clause, parentheses and USING clause.
 * The internal constructors check that Values and TableValueConstructor are non-null and then
 * chain to protected constructors that only store fields, while the error-node constructors leave
 * every member at its default. GetSlot exposes the seven children by index, and the Serializer
 * writes and reads them in that same order. Copy and Replace rebuild the node through
 * SqlEmit.Instance. The nested Builder keeps mutable member state, seeds it from an origin node if
 * given, and turns it back into a node in BuildImpl.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlInsertValuesConstructor : SqlInsertIntoValues, ISqlInsertColumnsAndValues
    {
        /// <summary>
        /// Optional; the ISqlInsertColumnsAndValues view turns an empty option into null rather
        /// than exposing the Option.
        /// </summary>
        public readonly Option<SqlInsertColumnList> ColumnList;
        public readonly Option<SqlOverrideClause> OverrideClause;
        public readonly SqlKeyword Values;
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Required by the validating internal constructors; the unvalidated __filler constructor
        /// used by deserialization stores whatever it is given.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> TableValueConstructor;
        public readonly Option<SqlPunctuator> Rpar;
        public readonly Option<SqlUsing> UsingClause;
        public const string NodeName = "InsertValuesConstructor";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key, so it tags serialized data of this node type.
        /// </summary>
        const long uniqueKey = 639276723485948240L;
        /// <summary>
        /// An empty ColumnList yields null, so interface callers must null-check instead of testing
        /// HasValue.
        /// </summary>
        SqlInsertColumnList ISqlInsertColumnsAndValues.GetColumnList()
        { if(!ColumnList.HasValue) { return null; } return ColumnList.Value; }
        Sequence<SqlExpr, SqlComma> ISqlInsertColumnsAndValues.GetValues()
        {
            return TableValueConstructor;
        }
        /// <summary>
        /// Checks Values before TableValueConstructor and names the first null one as the
        /// ArgumentNullException parameter; if both are null, "Values" is reported. It returns true
        /// so it can run inside a constructor-chaining argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword values, Sequence<SqlExpr, SqlComma> tableValueConstructor)
        {
            var error = false ? null
                : values == null ? "Values"
                : tableValueConstructor == null ? "TableValueConstructor"
                : null;
            if(error != null)
            {
                throw new ArgumentNullException(error, "SqlInsertValuesConstructor must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it throws before any field
        /// is stored. The ternary's default branch is never taken because the check either returns
        /// true or throws. The trailing 0 selects the __filler overload, which has no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesConstructor(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<SqlUsing> usingClause) : this(MemberValidation(values, tableValueConstructor) ? columnList : default, overrideClause, values, lpar, tableValueConstructor, rpar, usingClause, 0) { }

        /// <summary>
        /// Same validation as the location-less overload, but chains to the constructor that
        /// records the source location as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlInsertValuesConstructor(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<SqlUsing> usingClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values, tableValueConstructor) ? columnList : default, overrideClause, values, lpar, tableValueConstructor, rpar, usingClause) { }

        /// <summary>
        /// __filler only tells this overload apart from the public-shaped one; no null checks
        /// happen here. Serializer.CreateObject relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesConstructor(Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<SqlUsing> usingClause, int __filler) : base(0)
        {
            this.ColumnList = columnList;
            this.OverrideClause = overrideClause;
            this.Values = values;
            this.Lpar = lpar;
            this.TableValueConstructor = tableValueConstructor;
            this.Rpar = rpar;
            this.UsingClause = usingClause;
        }
        /// <summary>
        /// Stores the members without validation and passes false for isError, so the node counts
        /// as well-formed at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesConstructor(ref LocationInfo locationInfo, Option<SqlInsertColumnList> columnList, Option<SqlOverrideClause> overrideClause, SqlKeyword values, Option<SqlPunctuator> lpar, Sequence<SqlExpr, SqlComma> tableValueConstructor, Option<SqlPunctuator> rpar, Option<SqlUsing> usingClause) : base(ref locationInfo, false)
        {
            this.ColumnList = columnList;
            this.OverrideClause = overrideClause;
            this.Values = values;
            this.Lpar = lpar;
            this.TableValueConstructor = tableValueConstructor;
            this.Rpar = rpar;
            this.UsingClause = usingClause;
        }
        /// <summary>
        /// Lets subclasses choose the error flag; no members are set, so Values and
        /// TableValueConstructor stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesConstructor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        /// <summary>
        /// Error node made from raw text; every member stays at its default, so optional members
        /// are empty and required ones are null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertValuesConstructor(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node at a location, with isError forced to true; NodeFactory.CreateErrorNode uses
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlInsertValuesConstructor(ref LocationInfo locationInfo) : base(ref locationInfo,true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlInsertValuesConstructor(PlainAtom node) : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.InsertValuesConstructor; } }
        /// <summary>
        /// Indexes 0 to 6 follow the field declaration order, which is also the serializer order.
        /// Optional members fill through their Option, and any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return ColumnList.Fill(ref slot);
                case 1: return OverrideClause.Fill(ref slot);
                case 2: return slot.Fill(this.Values);
                case 3: return Lpar.Fill(ref slot);
                case 4: return TableValueConstructor.Fill(ref slot);
                case 5: return Rpar.Fill(ref slot);
                case 6: return UsingClause.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        /// <summary> Gets the number of descendant nodes. </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7;  } }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlInsertValuesConstructor, Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null argument keeps the current member. For lpar and rpar, true inserts
        /// Punctuator.Lpar or Punctuator.Rpar and false clears it. For example, Copy(rpar: false)
        /// gives a node equal to this one except that Rpar is empty. Values cannot be overridden
        /// and always comes from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlInsertValuesConstructor Copy(Option<SqlInsertColumnList>? columnList = null, Option<SqlOverrideClause>? overrideClause = null, bool? lpar = null, Sequence<SqlExpr, SqlComma> tableValueConstructor = null, bool? rpar = null, Option<SqlUsing>? usingClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateInsertValuesConstructor(columnList.HasValue ? columnList.Value : this.ColumnList, overrideClause.HasValue ? overrideClause.Value : this.OverrideClause, this.Values, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)Punctuator.Lpar : Option.Empty : this.Lpar, tableValueConstructor ?? this.TableValueConstructor, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)Punctuator.Rpar : Option.Empty : this.Rpar, usingClause.HasValue ? usingClause.Value : this.UsingClause);
            // Links the new node to this one through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies the replacer to each child in slot order and builds a fresh node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateInsertValuesConstructor(ctx.Apply(ColumnList), ctx.Apply(OverrideClause), ctx.Apply(Values), ctx.Apply(Lpar), ctx.Apply(TableValueConstructor), ctx.Apply(Rpar), ctx.Apply(UsingClause));
        }
        /// <summary>
        /// Supplies error nodes for locations or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlInsertValuesConstructor, Builder>
        {
            protected override SqlInsertValuesConstructor CreateErrorNode(ref LocationInfo location)
            {
                return new SqlInsertValuesConstructor(ref location);
            }
            protected override SqlInsertValuesConstructor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlInsertValuesConstructor(text);
            }
            public override Builder CreateBuilder(SqlInsertValuesConstructor node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is discovered rather than
        /// registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlInsertValuesConstructor>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the read order in CreateObject exactly.
            /// </summary>
            protected override void WriteChildren(SqlInsertValuesConstructor node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.ColumnList.Serialize(ctx);
                node.OverrideClause.Serialize(ctx);
                ctx.Write(node.Values);
                node.Lpar.Serialize(ctx);
                node.TableValueConstructor.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.UsingClause.Serialize(ctx);
            }
            protected override SqlInsertValuesConstructor CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so each Read call takes the next child in
                // the order WriteChildren wrote it. The 0 selects the unvalidated constructor.
                return new SqlInsertValuesConstructor(Option<SqlInsertColumnList>.Read(ctx), Option<SqlOverrideClause>.Read(ctx), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlExpr, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<SqlUsing>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Holds editable member state. Each Member can carry either a finished node or a child
        /// builder, and BuildImpl prefers the child builder's result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlInsertValuesConstructor>
        {
            Member<SqlInsertColumnList> columnList;
            Member<SqlOverrideClause> overrideClause;
            /// <summary>
            /// Null means "not specified"; when building from an origin, Copy then keeps the
            /// origin's parenthesis as it is.
            /// </summary>
            bool? lpar;
            Sequence<SqlExpr, SqlComma> tableValueConstructor;
            /// <summary>
            /// Created lazily from tableValueConstructor. Once it exists, BuildImpl uses its result
            /// instead of the stored sequence.
            /// </summary>
            SequenceBuilder<SqlExpr, SqlComma> tableValueConstructorBuilder;
            bool? rpar;
            Member<SqlUsing> usingClause;
            /// <summary>
            /// Copies only members that are present, so absent optionals stay unset. Values is not
            /// held by the builder; when there is an origin, Copy takes it from the origin.
            /// </summary>
            public Builder(SqlInsertValuesConstructor origin = null) : base(origin)
            {
                if(origin != null)
                {
                    if(origin.ColumnList.HasValue) { this.columnList.Value = origin.ColumnList.Value; }
                    if(origin.OverrideClause.HasValue) { this.overrideClause.Value = origin.OverrideClause.Value; }
                    // HasValue is true inside this branch, so lpar becomes true, which Copy reads
                    // as "insert Punctuator.Lpar".
                    if(origin.Lpar.HasValue) { this.lpar = origin.Lpar.HasValue; }
                    this.tableValueConstructor = origin.TableValueConstructor;
                    if(origin.Rpar.HasValue) { this.rpar = origin.Rpar.HasValue; }
                    if(origin.UsingClause.HasValue) { this.usingClause.Value = origin.UsingClause.Value; }
                }
            }
            public override int TypeId { get { return SqlConstants.InsertValuesConstructor; } }
            public SqlInsertColumnList ColumnList { get { return this.columnList.Value; } set { columnList.SetValue( value, this); } }
            public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlInsertColumnList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref columnList);
            }

            public SqlInsertColumnList.Builder GetColumnListBuilder()
            {
                return GetColumnListBuilder(SqlInsertColumnList.Factory);
            }
            public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertColumnList
            {
                columnList.SetBuilder(builder, this);
            }
            public MemberProxy<SqlInsertColumnList> GetColumnListSlot()
            {
                return CreateMemberProxy<Builder, SqlInsertColumnList>(this, (Builder builder) => ref builder.columnList);
            }
            public SqlOverrideClause OverrideClause { get { return this.overrideClause.Value; } set { overrideClause.SetValue( value, this); } }
            public TBuilder GetOverrideClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOverrideClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref overrideClause);
            }

            public void SetOverrideClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOverrideClause
            {
                overrideClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlOverrideClause> GetOverrideClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlOverrideClause>(this, (Builder builder) => ref builder.overrideClause);
            }
            /// <summary>
            /// Any assignment, including null, marks the builder as modified.
            /// </summary>
            public bool? Lpar { get { return this.lpar; } set { (this.lpar) = value; SetModified(); } }
            /// <summary>
            /// The first access snapshots the current sequence into a builder; later edits through
            /// it win over tableValueConstructor.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> TableValueConstructorBuilder { get { return tableValueConstructorBuilder ?? (tableValueConstructorBuilder = CreateSequenceBuilder(tableValueConstructor)); } }
            public Sequence<SqlExpr, SqlComma> TableValueConstructor
            {
                get
                {
                    return tableValueConstructor;
                }
                set
                {
                    // Dropping the sequence builder after the assignment makes the assigned
                    // sequence win over edits made earlier through TableValueConstructorBuilder.
                    this.tableValueConstructor = value;
                    SetModified();
                    this.tableValueConstructorBuilder = null;
                }
            }
            public bool? Rpar { get { return this.rpar; } set { (this.rpar) = value; SetModified(); } }
            public SqlUsing UsingClause { get { return this.usingClause.Value; } set { usingClause.SetValue( value, this); } }
            public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref usingClause);
            }

            public SqlUsing.Builder GetUsingClauseBuilder()
            {
                return GetUsingClauseBuilder(SqlUsing.Factory);
            }
            public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
            {
                usingClause.SetBuilder(builder, this);
            }
            public MemberProxy<SqlUsing> GetUsingClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlUsing>(this, (Builder builder) => ref builder.usingClause);
            }
            /// <summary>
            /// With an origin, the node is rebuilt through Origin.Copy so unchanged members and
            /// Values carry over. Without one, SqlEmit builds a new node from the builder state and
            /// Comments, and no Values keyword is passed.
            /// </summary>
            protected override SqlInsertValuesConstructor BuildImpl()
            {
                if(this.Origin != null)
                {
                    // For each member, a child builder's Build result takes precedence over the
                    // stored value; Option.New wraps the chosen value for Copy.
                    return this.Origin.Copy(Option.New(((IBuilder<SqlInsertColumnList>)this.columnList.Builder)?.Build() ?? this.columnList.Value), Option.New(((IBuilder<SqlOverrideClause>)this.overrideClause.Builder)?.Build() ?? this.overrideClause.Value), lpar, ((BaseBuilder<Sequence<SqlExpr, SqlComma>>)this.tableValueConstructorBuilder)?.Build() ?? this.tableValueConstructor, rpar, Option.New(((IBuilder<SqlUsing>)this.usingClause.Builder)?.Build() ?? this.usingClause.Value), CopyTrackerToken);
                }

                // A null required member from SqlEmit surfaces as ArgumentNullException and is
                // turned into the builder's missing-member exception.
                try
                {
                    return SqlEmit.Instance.InsertValuesConstructor(((IBuilder<SqlInsertColumnList>)this.columnList.Builder)?.Build() ?? this.columnList.Value, ((IBuilder<SqlOverrideClause>)this.overrideClause.Builder)?.Build() ?? this.overrideClause.Value, this.lpar, ((BaseBuilder<Sequence<SqlExpr, SqlComma>>)this.tableValueConstructorBuilder)?.Build() ?? this.tableValueConstructor, this.rpar, ((IBuilder<SqlUsing>)this.usingClause.Builder)?.Build() ?? this.usingClause.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
