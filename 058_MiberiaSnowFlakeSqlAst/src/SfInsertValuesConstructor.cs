/*
 * Models the VALUES form of a Snowflake INSERT as a syntax-tree node. It holds an optional column
 * list, a required VALUES keyword and a comma-separated sequence of parenthesized rows. Internal
 * constructors check the required members before chaining to protected constructors that store
 * them; error constructors leave all three at their defaults. GetSlot, the Serializer and Replace
 * all visit the children in the same order: ColumnList, Values, ValuesSequence. The Builder keeps
 * a column-list member and a values sequence, each of which may be replaced by a child builder.
 * BuildImpl prefers a child builder's output, then either copies an origin node or asks SfEmit for
 * a new node.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfInsertValuesConstructor : SqlInsertIntoValues
    {
        /// <summary>
        /// Empty when the INSERT names no columns; it fills slot 0.
        /// </summary>
        public readonly Option<SqlInsertColumnList> ColumnList;
    
        public readonly SqlKeyword Values;
    
        /// <summary>
        /// Rows of the VALUES clause separated by commas; required, and checked non-null by
        /// MemberValidation.
        /// </summary>
        public readonly Sequence<SqlParenthesizedExpr, SqlComma> ValuesSequence;
    
        public const string NodeName = "InsertValuesConstructor";
    
        private static readonly Nil InitToken = SfLanguageServices.InitToken;
    
        private static NodeFactory factory;
    
        private const long uniqueKey = 639276724022887747L;
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence)
        {
            // Values is checked first, so when both members are null the exception names "Values";
            // ColumnList is an Option and is not checked.
            String name = values is null ? "Values" : (valuesSequence is null ? "ValuesSequence" : null);
            if (name != null)
                throw new ArgumentNullException(name, "SfInsertValuesConstructor must not contain null members.");
            return true;
        }
    
        [ExcludeFromCodeCoverage]
        internal SfInsertValuesConstructor(Option<SqlInsertColumnList> columnList, SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence) : this(MemberValidation(values, valuesSequence) ? columnList : default, values, valuesSequence, 0) { }

        [ExcludeFromCodeCoverage]
        internal SfInsertValuesConstructor(Option<SqlInsertColumnList> columnList, SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(values, valuesSequence) ? columnList : default, values, valuesSequence) { }

        [ExcludeFromCodeCoverage]
        protected SfInsertValuesConstructor(Option<SqlInsertColumnList> columnList, SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence, int __filler) : base(0)
        {
            _ = InitToken;
            this.ColumnList = columnList;
            this.Values = values;
            this.ValuesSequence = valuesSequence;
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertValuesConstructor(ref LocationInfo locationInfo, Option<SqlInsertColumnList> columnList, SqlKeyword values, Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence) : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            this.ColumnList = columnList;
            this.Values = values;
            this.ValuesSequence = valuesSequence;
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertValuesConstructor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SfInsertValuesConstructor(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected internal SfInsertValuesConstructor(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected SfInsertValuesConstructor(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
    
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.InsertValuesConstructor;
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.ColumnList.Fill(ref slot);
                case 1:
                    return slot.Fill(this.Values);
                case 2:
                    return this.ValuesSequence.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfInsertValuesConstructor>
        {
            public override long Key => SfInsertValuesConstructor.uniqueKey;
            
            /// <summary>
            /// Writes in the order ColumnList, Values, ValuesSequence, and CreateObject reads in
            /// the same order; changing one without the other would misread a stream.
            /// </summary>
            protected override void WriteChildren(SfInsertValuesConstructor node, SerializerContext ctx)
            {
                node.ColumnList.Serialize(ctx);
                ctx.Write(node.Values);
                node.ValuesSequence.Serialize(ctx);
            }
    
            protected override SfInsertValuesConstructor CreateObject(SerializerContext ctx)
            {
                return new SfInsertValuesConstructor(Option<SqlInsertColumnList>.Read(ctx), (SqlKeyword)ctx.Read(), Sequence<SqlParenthesizedExpr, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfInsertValuesConstructor, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        public SfInsertValuesConstructor Copy(
            Option<SqlInsertColumnList>? columnList = default,
            Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var node = SfEmit.Instance.CreateInsertValuesConstructor(columnList ?? this.ColumnList, this.Values, valuesSequence ?? this.ValuesSequence);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, so replacements inside the column list, keyword
            // or rows are carried into the new node.
            return SfEmit.Instance.CreateInsertValuesConstructor(ctx.Apply(this.ColumnList), ctx.Apply(this.Values), ctx.Apply(this.ValuesSequence));
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfInsertValuesConstructor, Builder>
        {
            protected override SfInsertValuesConstructor CreateErrorNode(ref LocationInfo location)
            {
                return new SfInsertValuesConstructor(ref location);
            }
    
            protected override SfInsertValuesConstructor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfInsertValuesConstructor(text);
            }
    
            public override Builder CreateBuilder(SfInsertValuesConstructor node)
            { 
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfInsertValuesConstructor>
        {
            public Builder(SfInsertValuesConstructor origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Copies the column list only when the origin has one, leaving the member
                    // empty otherwise; the values sequence is taken as is, and its builder is
                    // created later only on demand.
                    if (origin.ColumnList.HasValue)
                        this.columnList.Value = origin.ColumnList.Value;
                    this.valuesSequence = origin.ValuesSequence;
                }
            }
    
            public override int TypeId => SfConstants.InsertValuesConstructor;
    
            Member<SqlInsertColumnList> columnList = new Member<SqlInsertColumnList>();
            public SqlInsertColumnList ColumnList
            {
                get => this.columnList.Value;
                set => this.columnList.SetValue(value, this);
            }
    
            /// <summary>
            /// Returns a child builder for the column-list slot from the given factory; once it
            /// exists, BuildImpl uses its Build result instead of columnList.Value.
            /// </summary>
            public TBuilder GetColumnListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertColumnList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlInsertColumnList, TNode, TBuilder>(factory, ref this.columnList);
            }
    
            /// <summary>
            /// Same as the generic overload, but it uses SqlInsertColumnList.Factory to get the
            /// standard builder type.
            /// </summary>
            public SqlInsertColumnList.Builder GetColumnListBuilder()
            {
                return GetColumnListBuilder<SqlInsertColumnList, SqlInsertColumnList.Builder>(SqlInsertColumnList.Factory);
            }
    
            /// <summary>
            /// Attaches an existing builder to the column-list member, so BuildImpl builds the list
            /// from it.
            /// </summary>
            public void SetColumnListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlInsertColumnList
            {
                columnList.SetBuilder(builder, this);
            }
    
            /// <summary>
            /// Gives a proxy that reaches columnList by reference through this builder.
            /// </summary>
            public MemberProxy<SqlInsertColumnList> GetColumnListSlot()
            {
                return CreateMemberProxy<Builder, SqlInsertColumnList>(this, x => ref x.columnList);
            }
            
            SequenceBuilder<SqlParenthesizedExpr, SqlComma> valuesSequenceBuilder;
            /// <summary>
            /// The sequence builder is made from the current valuesSequence on first access and
            /// then kept until ValuesSequence is set again.
            /// </summary>
            public SequenceBuilder<SqlParenthesizedExpr, SqlComma> ValuesSequenceBuilder => valuesSequenceBuilder ?? (valuesSequenceBuilder = CreateSequenceBuilder(valuesSequence));Sequence<SqlParenthesizedExpr, SqlComma> valuesSequence;
            public Sequence<SqlParenthesizedExpr, SqlComma> ValuesSequence
            {
                get => valuesSequence;
                // Dropping the cached builder makes the next ValuesSequenceBuilder start from the
                // assigned sequence, and keeps BuildImpl from using output from the old builder.
                set
                {
                    this.valuesSequence = value;
                    SetModified();
                    this.valuesSequenceBuilder = null;
                }
            }
    
            protected override SfInsertValuesConstructor BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(Option.New(this.columnList.Builder?.Build() ?? this.columnList.Value), valuesSequenceBuilder?.Build() ?? valuesSequence, CopyTrackerToken);
                } 
                
                try
                {
                    return SfEmit.Instance.InsertValuesConstructor(this.columnList.Builder?.Build() ?? this.columnList.Value, valuesSequenceBuilder?.Build() ?? valuesSequence, this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    throw this.GetMissingMemberException(ane);
                }
            }
        }
    }
}
