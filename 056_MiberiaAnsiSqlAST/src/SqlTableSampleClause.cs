/*
 * Represents a SQL TABLESAMPLE clause as a syntax-tree node with read-only members: a keyword, an
 * optional sample method keyword, a required argument list and an optional REPEATABLE clause. The
 * validating constructors reject a null keyword or argument list. Separate location and error
 * constructors create nodes for parser recovery. Tree walkers reach the four children through
 * numbered slots, and the nested serializer writes and reads them in that same order. New versions
 * come from Copy or from the nested Builder, which collects changes and goes back through Copy
 * when it started from an existing node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("TABLESAMPLE", true, false)]
    public class SqlTableSampleClause : SqlCompound, ISqlTableFactorOption
    {
        /// <summary>
        /// Never null when built through the internal constructors, which check it; the serializer
        /// path skips that check.
        /// </summary>
        public readonly SqlKeyword Tablesample;
        public readonly Option<SqlBernoulliSystemKeyword> SampleMethod;
        /// <summary>
        /// Required like Tablesample; the Builder's setter refuses null for it as well.
        /// </summary>
        public readonly SqlArgumentList ArgumentList;
        public readonly Option<SqlRepeatableClause> RepeatableClause;

        /// <summary>
        /// The validation call sits inside the this(...) argument because a constructor initializer
        /// cannot run statements first. It either throws or yields true, so the keyword is passed
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlArgumentList argumentList, Option<SqlRepeatableClause> repeatableClause) : this(MemberValidation(tablesample, argumentList) ? tablesample : default, sampleMethod, argumentList, repeatableClause, 0) { }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword tablesample, SqlArgumentList argumentList)
        {
            // Tablesample is checked before ArgumentList, so when both are null the exception
            // names Tablesample.
            var nullNode = tablesample == null ? "Tablesample" : argumentList == null ? "ArgumentList" : null;
            if (nullNode != null)
            {
                throw new System.ArgumentNullException(nullNode, "SqlTableSampleClause must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The trailing int is never read. It only gives this overload a signature distinct from
        /// the validating internal one, letting the serializer construct without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlArgumentList argumentList, Option<SqlRepeatableClause> repeatableClause, int __filler) : 
                base( 
                0)
        {
            Tablesample = tablesample;
            SampleMethod = sampleMethod;
            ArgumentList = argumentList;
            RepeatableClause = repeatableClause;
        }
        
        [ExcludeFromCodeCoverage]
        internal SqlTableSampleClause(SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlArgumentList argumentList, Option<SqlRepeatableClause> repeatableClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tablesample, argumentList) ? tablesample : default, sampleMethod, argumentList, repeatableClause)
        { }

        /// <summary>
        /// Passes false to the base so a node given a location is a normal node, unlike the error
        /// constructors below, which pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableSampleClause(ref LocationInfo locationInfo, SqlKeyword tablesample, Option<SqlBernoulliSystemKeyword> sampleMethod, SqlArgumentList argumentList, Option<SqlRepeatableClause> repeatableClause) : 
                base(ref locationInfo, false)
        {
            Tablesample = tablesample;
            SampleMethod = sampleMethod;
            ArgumentList = argumentList;
            RepeatableClause = repeatableClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableSampleClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        #region Error Constructors

        /// <summary>
        /// These error constructors create placeholder nodes for text or a location that did not
        /// parse; the factory below uses the first two.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTableSampleClause(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableSampleClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        
        [ExcludeFromCodeCoverage]
        protected SqlTableSampleClause(PlainAtom node) : base(node)
        { }
        #endregion

        public const string NodeName = "TableSampleClause";

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // The Builder's TypeId returns this same constant, so a builder and the nodes it
            // produces report one type.
            get { return SqlConstants.TableSampleClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match SlotCount and the serializer order: keyword, sample method,
            // argument list, repeatable clause. The optional members fill the slot through their
            // Option, and any index from 4 upward throws.
            switch(index)
            {
                case 0: return slot.Fill(Tablesample);
                case 1: return SampleMethod.Fill(ref slot);
                case 2: return slot.Fill(ArgumentList);
                case 3: return RepeatableClause.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableSampleClause, SqlTableSampleClause.Builder> Factory
        {
            // Created on first access and then reused for every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Returned as the serializer Key so that serialized data can be matched to this node type.
        /// </summary>
        private const long uniqueKey = 639276723486419822L;

        [ExcludeFromCodeCoverage]
        public SqlTableSampleClause Copy(BernoulliSystemKeyword? sampleMethod = default, SqlArgumentList argumentList = default, Option<SqlRepeatableClause>? repeatableClause = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Tablesample is always carried over from this node. For every other argument, null
            // means keep the current member. A non-null sampleMethod is cast to its keyword node
            // and wrapped in an Option. A non-null repeatableClause Option replaces the current
            // one even when it holds no clause. For example, Copy(argumentList: args) keeps the
            // keyword, method and repeat clause and uses args as the list.
            var dest = SqlEmit.Instance.CreateTableSampleClause(Tablesample, sampleMethod.HasValue ? (Option<SqlBernoulliSystemKeyword>)(SqlBernoulliSystemKeyword)sampleMethod.Value : SampleMethod, argumentList ?? ArgumentList, repeatableClause != null ? repeatableClause.Value : RepeatableClause);
            // Records the link between this node and its copy, using the optional token source.
            TrackCopy(dest, trackerTokenSource);
            return dest;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to every child in slot order and emits a fresh node
            // from the results.
            return SqlEmit.Instance.CreateTableSampleClause( ctx.Apply(Tablesample), ctx.Apply(SampleMethod), ctx.Apply(ArgumentList), ctx.Apply(RepeatableClause));
        }
       
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableSampleClause, SqlTableSampleClause.Builder>
        {
            protected override SqlTableSampleClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableSampleClause(ref location);
            }
    
            protected override SqlTableSampleClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableSampleClause(text);
            }

            public override SqlTableSampleClause.Builder CreateBuilder(SqlTableSampleClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTableSampleClause>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlTableSampleClause node, SerializerContext ctx)
            {
                // Write order must stay in step with CreateObject, which reads the children back
                // by position.
                ctx.Write<SqlKeyword>(node.Tablesample);
                node.SampleMethod.Serialize(ctx);
                ctx.Write<SqlArgumentList>(node.ArgumentList);
                node.RepeatableClause.Serialize(ctx);
            }

            protected override SqlTableSampleClause CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so null members read from the stream are not
                // rejected here.
                return new SqlTableSampleClause((SqlKeyword)ctx.Read(), Option<SqlBernoulliSystemKeyword>.Read(ctx), (SqlArgumentList)ctx.Read(), Option<SqlRepeatableClause>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableSampleClause>
        {
            /// <summary>
            /// The sample method is held as its enum kind rather than as a node, so it can be
            /// changed without building a keyword node.
            /// </summary>
            private BernoulliSystemKeyword? sampleMethod;
            private Member<SqlArgumentList> argumentList;
            private Member<SqlRepeatableClause> repeatableClause;

            public Builder(SqlTableSampleClause origin = default)
            : base(origin)
            {
                if (origin != null)
                {
                    if (origin.SampleMethod.HasValue)
                    {
                        // Converts the keyword node's Kind into the enum the builder works with.
                        sampleMethod = (BernoulliSystemKeyword)origin.SampleMethod.Value.Kind;
                    }
                    // An origin node always has an argument list, so it is copied unconditionally;
                    // the repeatable clause is copied only when set.
                    this.argumentList.Value = origin.ArgumentList;
                    if (origin.RepeatableClause.HasValue)
                    {
                        this.repeatableClause.Value = origin.RepeatableClause.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TableSampleClause; }
            }

            public BernoulliSystemKeyword? SampleMethod
            {
                get { return sampleMethod; }
                set { sampleMethod = value; SetModified(); }
            }
            
            public SqlArgumentList ArgumentList
            {
                get { return this.argumentList.Value; }
                // Unlike RepeatableClause, a null argument list is refused at once because the
                // node requires one.
                set { this.argumentList.SetValue(value ?? throw new System.ArgumentNullException("value", "ArgumentList value can't be null."), this); }
            }
            
            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Stores a child builder in the member. BuildImpl later builds it and uses the
                // result in place of a plain value.
                return GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref this.argumentList);
            }

            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                this.argumentList.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                // The static lambda returns a reference to the field, letting the proxy read and
                // change this builder's member directly without capturing state.
                return CreateMemberProxy<Builder, SqlArgumentList>(this, static (Builder builder) => ref builder.argumentList);
            }
            
            public SqlRepeatableClause RepeatableClause
            {
                get { return this.repeatableClause.Value; }
                set { this.repeatableClause.SetValue(value, this); }
            }
            
            public TBuilder GetRepeatableClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlRepeatableClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlRepeatableClause, TNode, TBuilder>(factory, ref this.repeatableClause);
            }

            public void SetRepeatableClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlRepeatableClause
            {
                this.repeatableClause.SetBuilder(builder, this);
            }
            
            public MemberProxy<SqlRepeatableClause> GetRepeatableClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlRepeatableClause>(this, static (Builder builder) => ref builder.repeatableClause);
            }
            
            protected override SqlTableSampleClause BuildImpl()
            {
                // With an origin, building goes through Copy. Copy keeps the origin's TABLESAMPLE
                // keyword and, when sampleMethod is null, the origin's method, so a builder cannot
                // clear an existing method this way.
                if(Origin != null)
                {
                    // A pending child builder wins over a stored value: its Build result is used,
                    // otherwise the stored value.
                    return Origin.Copy(sampleMethod, argumentList.Builder?.Build() ?? argumentList.Value, Option.New(repeatableClause.Builder?.Build() ?? repeatableClause.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter creates the node from the collected parts and
                    // attaches the builder's comments.
                    return SqlEmit.Instance.TableSampleClause(sampleMethod, argumentList.Builder?.Build() ?? argumentList.Value, repeatableClause.Builder?.Build() ?? repeatableClause.Value, Comments);
				}
                catch(System.ArgumentNullException ex)
                {
                    // A missing required member surfaces from the emitter as
                    // ArgumentNullException, which is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
