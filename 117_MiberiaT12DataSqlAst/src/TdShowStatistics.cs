/*
 * Defines an immutable syntax-tree node for a SHOW STATISTICS statement, together with its
 * factory, its serializer and a mutable builder. The node extends TdShowStatisticsBase with two
 * optional keywords, Summary and Current, and lays out nine child slots in one order. That order
 * is shared by GetSlot, Replace, the serializer's write and read methods and the constructor
 * parameters. Public constructors check that the required members are non-null before the base
 * constructor runs. Copy, Replace and the builder create new nodes through TdEmit.Instance rather
 * than changing an existing one, and the builder can start from an origin node and build a copy of
 * it.
 */
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdShowStatistics: TdShowStatisticsBase
    {
        /// <summary>
        /// The After attribute places Summary directly after the base class's InXmlOption member,
        /// which matches slot 2 in GetSlot.
        /// </summary>
        [After(nameof(TdShowStatisticsBase.InXmlOption))]
        public readonly Option<TdKeyword> Summary;
        
        /// <summary>
        /// Placed after Summary, which matches slot 3 in GetSlot. An empty Option means the CURRENT
        /// keyword is not present.
        /// </summary>
        [After(nameof(Summary))]
        public readonly Option<SqlKeyword> Current;
        
        public const string NodeName = "ShowStatistics";

#pragma warning disable IDE1006 // Naming Styles - uniqueKey naming
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624288601L;
        /// <summary>
        /// Entry constructor with validation. MemberValidation runs inside the first argument
        /// expression, so a null required member throws before the base constructor is reached.
        /// MemberValidation either throws or returns true, so the conditional always passes show
        /// through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdShowStatistics(
            SqlKeyword show
            , Option<TdInXmlOption> inXmlOption
            , Option<TdKeyword> summary
            , Option<SqlKeyword> current
            , TdStatisticsStat statistics
            , Option<TdValuesSequence> valuesSequence
            , Option<TdCollectExpr> indexAll
            , SqlKeyword on
            , TdTemporary collectOnTemporary
            )
            :this(MemberValidation(
                show
                , statistics
                , on
                , collectOnTemporary
            ) 
                ? show
                : null
                , inXmlOption
                , summary
                , current
                , statistics
                , valuesSequence
                , indexAll
                , on
                , collectOnTemporary
            , 0) 
        { }
        
        /// <summary>
        /// Checks only the four required members; the Option-typed members are not checked here.
        /// The checks run in the order Show, Statistics, On, CollectOnTemporary, and only the first
        /// null is reported: with show set and both statistics and on null, the parameter name
        /// given is "Statistics".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword show
            , TdStatisticsStat statistics
            , SqlKeyword on
            , TdTemporary collectOnTemporary
            )
        {
            string __nullMember = 
                show == null ? "Show" :
                statistics == null ? "Statistics" :
                on == null ? "On" :
                collectOnTemporary == null ? "CollectOnTemporary" :
                null;
                
            if (__nullMember != null)
            {
                throw new System.ArgumentNullException(__nullMember, "TdShowStatistics must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Constructor without validation, used by the validating constructor and by
        /// Serializer.CreateObject. The trailing int only tells this overload apart from the
        /// internal one, which otherwise has the same parameter list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdShowStatistics(
            SqlKeyword show
            , Option<TdInXmlOption> inXmlOption
            , Option<TdKeyword> summary
            , Option<SqlKeyword> current
            , TdStatisticsStat statistics
            , Option<TdValuesSequence> valuesSequence
            , Option<TdCollectExpr> indexAll
            , SqlKeyword on
            , TdTemporary collectOnTemporary
            , int __filler) 
            : base(
                show
                , inXmlOption
                , statistics
                , valuesSequence
                , indexAll
                , on
                , collectOnTemporary
            , 0)
        {
            
            // Summary and Current belong to this class, so they are assigned here after the base
            // constructor has stored the other seven members.
            Summary = summary;
            Current = current;
            
        }
        
        /// <summary>
        /// Same validation as the first constructor, but it also passes a source location by
        /// reference to the matching protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdShowStatistics(
            SqlKeyword show
            , Option<TdInXmlOption> inXmlOption
            , Option<TdKeyword> summary
            , Option<SqlKeyword> current
            , TdStatisticsStat statistics
            , Option<TdValuesSequence> valuesSequence
            , Option<TdCollectExpr> indexAll
            , SqlKeyword on
            , TdTemporary collectOnTemporary
            , ref LocationInfo locationInfo)
            :this(ref locationInfo
                , MemberValidation(
                    show
                    , statistics
                    , on
                    , collectOnTemporary
                ) 
                    ? show
                    : null
                    , inXmlOption
                    , summary
                    , current
                    , statistics
                    , valuesSequence
                    , indexAll
                    , on
                    , collectOnTemporary
            ) 
        { }
        
        /// <summary>
        /// Constructor that keeps the location and skips validation. It is only reached after
        /// MemberValidation has already succeeded in the internal overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdShowStatistics(
            ref LocationInfo locationInfo
            , SqlKeyword show
            , Option<TdInXmlOption> inXmlOption
            , Option<TdKeyword> summary
            , Option<SqlKeyword> current
            , TdStatisticsStat statistics
            , Option<TdValuesSequence> valuesSequence
            , Option<TdCollectExpr> indexAll
            , SqlKeyword on
            , TdTemporary collectOnTemporary) 
                : base(
                    ref locationInfo
                    , show
                    , inXmlOption
                    , statistics
                    , valuesSequence
                    , indexAll
                    , on
                    , collectOnTemporary
                )
        {
            
            Summary = summary;
            Current = current;
            
        }
        
        /// <summary>
        /// Passes isError through to the base class. The error-node constructor below calls the
        /// base with true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdShowStatistics(
            ref LocationInfo locationInfo, bool isError) 
                : base(ref locationInfo, isError)
        { }
        
        /// <summary>
        /// Builds a node from raw text. NodeFactory uses it to create an error node from unparsed
        /// atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdShowStatistics(Sequence<PlainAtom> text) : base(text)
        { }
        
        /// <summary>
        /// Error node for a location; NodeFactory.CreateErrorNode calls it with the error flag set
        /// to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdShowStatistics(ref LocationInfo locationInfo)
                 : base(ref locationInfo, true)        { }
        [ExcludeFromCodeCoverage]
        protected TdShowStatistics(PlainAtom node) : base(node)
        {}
        /// <summary>
        /// Type id that matches the TypeId reported by Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ShowStatistics; }
        }

        /// <summary>
        /// Maps slot indices 0 to 8 to children in statement order. Required members fill the slot
        /// directly; optional members fill it through their Option. Any other index throws, so
        /// index 9 fails, in line with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Show);
                case 1: return InXmlOption.Fill(ref slot);
                case 2: return Summary.Fill(ref slot);
                case 3: return Current.Fill(ref slot);
                case 4: return slot.Fill(Statistics);
                case 5: return ValuesSequence.Fill(ref slot);
                case 6: return IndexAll.Fill(ref slot);
                case 7: return slot.Fill(On);
                case 8: return slot.Fill(CollectOnTemporary);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 9; } }
        /// <summary>
        /// Shared factory that creates error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdShowStatistics, Builder> Factory
        {
            get { 
                return factory ?? (factory = new NodeFactory()); 
            }
        }

        /// <summary>
        /// Override used when a copy is made through the base type. It forwards to Copy and leaves
        /// summary and current null, so a copy made at base level keeps this node's Summary and
        /// Current.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdShowStatisticsBase CopyShowStatisticsBase(
            Option<TdInXmlOption>? inXmlOption
            , TdStatisticsStat statistics
            , Option<TdValuesSequence>? valuesSequence
            , Option<TdCollectExpr>? indexAll
            , TdTemporary collectOnTemporary
            , ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(inXmlOption, statistics : statistics, valuesSequence	: valuesSequence, indexAll : indexAll, collectOnTemporary : collectOnTemporary, trackerTokenSource : trackerTokenSource)
                ;
        }
        
        /// <summary>
        /// Every argument left null keeps the current value. For the Option-typed parameters, a
        /// supplied Option, even an empty one, replaces the member. For summary and current, true
        /// sets the keyword and false removes it. Show and On are always taken from this node.
        /// Example: Copy(summary: false) returns a node equal to this one but with Summary empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdShowStatistics Copy(
        	Option<TdInXmlOption>? inXmlOption = null	, bool? summary = null	, bool? current = null	, TdStatisticsStat statistics = null	, Option<TdValuesSequence>? valuesSequence = null	, Option<TdCollectExpr>? indexAll = null	, TdTemporary collectOnTemporary = null	, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // When summary is true, a new Keyword.Summary value is created, not this node's own
            // token. Current is built the same way from the ANSI Keyword.Current.
            var __node__ = TdEmit.Instance.CreateShowStatistics(Show,inXmlOption == null ? this.InXmlOption : inXmlOption.Value,summary == null ? Summary : summary == true ? (Option<TdKeyword>)(TdKeyword)Keyword.Summary : Option.Empty,current == null ? Current : current == true ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Current : Option.Empty,statistics ?? Statistics,valuesSequence == null ? this.ValuesSequence : valuesSequence.Value,indexAll == null ? this.IndexAll : indexAll.Value,On,collectOnTemporary ?? CollectOnTemporary);
            
            // Registers the new node with the tracker token source, which may be null, so copies
            // can be followed back to this node.
            TrackCopy(__node__, trackerTokenSource);
            return __node__;
        }
        /// <summary>
        /// Builds a new node from every child passed through the replacer context, in the same
        /// nine-member order as the constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateShowStatistics(ctx.Apply(Show),ctx.Apply<TdInXmlOption>(InXmlOption),ctx.Apply<TdKeyword>(Summary),ctx.Apply<SqlKeyword>(Current),ctx.Apply<TdStatisticsStat>(Statistics),ctx.Apply<TdValuesSequence>(ValuesSequence),ctx.Apply<TdCollectExpr>(IndexAll),ctx.Apply(On),ctx.Apply<TdTemporary>(CollectOnTemporary));
            
        }

        /// <summary>
        /// Provides the two kinds of error node and a builder that is started from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdShowStatistics, Builder>
        {
            protected override TdShowStatistics CreateErrorNode(ref LocationInfo location)
            {
                return new TdShowStatistics(ref location);
            }
            
            protected override TdShowStatistics CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdShowStatistics(text);
            }
            
            public override Builder CreateBuilder(TdShowStatistics node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Exported as an ISerializerDelegate through MEF composition, so it can be found as one of
        /// the registered serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<TdShowStatistics>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes the children in slot order. Required members are written directly and
            /// optional members through Option.Serialize, so CreateObject has to read them back in
            /// exactly this sequence.
            /// </summary>
            protected override void WriteChildren(TdShowStatistics node, SerializerContext ctx)
            {
                ctx.Write(node.Show);
                node.InXmlOption.Serialize(ctx);
                node.Summary.Serialize(ctx);
                node.Current.Serialize(ctx);
                ctx.Write(node.Statistics);
                node.ValuesSequence.Serialize(ctx);
                node.IndexAll.Serialize(ctx);
                ctx.Write(node.On);
                ctx.Write(node.CollectOnTemporary);
            }
            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and uses the filler
            /// constructor, so deserializing does not repeat the null checks.
            /// </summary>
            protected override TdShowStatistics CreateObject(SerializerContext ctx)
            {
                return new TdShowStatistics(
                    (SqlKeyword)ctx.Read()
                    , Option<TdInXmlOption>.Read(ctx)
                    , Option<TdKeyword>.Read(ctx)
                    , Option<SqlKeyword>.Read(ctx)
                    , (TdStatisticsStat)ctx.Read()
                    , Option<TdValuesSequence>.Read(ctx)
                    , Option<TdCollectExpr>.Read(ctx)
                    , (SqlKeyword)ctx.Read()
                    , (TdTemporary)ctx.Read()
                    , 0);
            }
        }

        /// <summary>
        /// Represents the builder for TdShowStatistics nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdShowStatistics>
        {
            /// <summary>
            /// When an origin is given, its members are copied into the builder. Show and On are
            /// not kept here; they come back from Origin in BuildImpl. summary and current are set
            /// to true only when the origin has the keyword and otherwise stay null, which means
            /// "keep as is" when BuildImpl calls Copy.
            /// </summary>
            public Builder(TdShowStatistics origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.InXmlOption.HasValue) { inXmlOption.Value = origin.InXmlOption.Value; }
                    if (origin.Summary.HasValue) { summary = origin.Summary.HasValue; }
                    if (origin.Current.HasValue) { current = origin.Current.HasValue; }
                    statistics.Value = origin.Statistics;
                    if (origin.ValuesSequence.HasValue) { valuesSequence.Value = origin.ValuesSequence.Value; }
                    if (origin.IndexAll.HasValue) { indexAll.Value = origin.IndexAll.Value; }
                    collectOnTemporary.Value = origin.CollectOnTemporary;
                }
            }
            public override int TypeId { get { return TdConstants.ShowStatistics; } }
            /// <summary>
            /// Each Member field holds either a plain value or a nested builder for that child.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<TdInXmlOption> inXmlOption; 
            /// <summary>
            /// Null leaves the decision to Copy or TdEmit; true or false sets the keyword or leaves
            /// it out.
            /// </summary>
            private bool? summary;
            private bool? current;
            private Zenletia.Common.AST.BaseBuilder.Member<TdStatisticsStat> statistics; 
            private Zenletia.Common.AST.BaseBuilder.Member<TdValuesSequence> valuesSequence; 
            private Zenletia.Common.AST.BaseBuilder.Member<TdCollectExpr> indexAll; 
            private Zenletia.Common.AST.BaseBuilder.Member<TdTemporary> collectOnTemporary;
            
            
            public TdInXmlOption InXmlOption 
            {
                get { return inXmlOption.Value; }
                // Accepts null, because InXmlOption is optional; compare the Statistics setter,
                // which rejects it.
                set { inXmlOption.SetValue(value, this); }
            }
            /// <summary>
            /// Returns a nested builder for the InXmlOption child, created through the given
            /// factory and stored in the field. BuildImpl prefers that builder's output over the
            /// plain value.
            /// </summary>
            public TBuilder GetInXmlOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdInXmlOption
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.inXmlOption);
            }
            public void SetInXmlOptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdInXmlOption
            {
                this.inXmlOption.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdInXmlOption>)builder, this);
            }
            /// <summary>
            /// Exposes the field by reference through a member proxy, so outside code can read or
            /// replace it without a copy of the field.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<TdInXmlOption> GetInXmlOptionSlot()
            {
                return CreateMemberProxy(this, b => ref b.inXmlOption);
            }
            public bool? Summary 
            {
                get { return summary; }
                // Marks the builder as modified; unlike the Member-based setters, it has no
                // SetValue to report the change.
                set { summary = value; SetModified(); }
            }
            public bool? Current 
            {
                get { return current; }
                set { current = value; SetModified(); }
            }
            public TdStatisticsStat Statistics 
            {
                get { return statistics.Value; }
                set 
                {
                   // Statistics is a required member, so null is rejected at once, before it can
                   // reach BuildImpl.
                   statistics.SetValue(value ?? throw new System.ArgumentNullException("value", "Statistics value can't be null."), this);
                }
            }
            /// <summary>
            /// Gives a nested builder for Statistics. In BuildImpl, statistics.GetValue() supplies
            /// the required value.
            /// </summary>
            public TBuilder GetStatisticsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdStatisticsStat
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.statistics);
            }
            public void SetStatisticsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdStatisticsStat
            {
                this.statistics.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdStatisticsStat>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<TdStatisticsStat> GetStatisticsSlot()
            {
                return CreateMemberProxy(this, b => ref b.statistics);
            }
            /// <summary>
            /// Optional member; a null value is accepted and stored.
            /// </summary>
            public TdValuesSequence ValuesSequence 
            {
                get { return valuesSequence.Value; }
                set { valuesSequence.SetValue(value, this); }
            }
            public TBuilder GetValuesSequenceBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdValuesSequence
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.valuesSequence);
            }
            public void SetValuesSequenceBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdValuesSequence
            {
                this.valuesSequence.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdValuesSequence>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<TdValuesSequence> GetValuesSequenceSlot()
            {
                return CreateMemberProxy(this, b => ref b.valuesSequence);
            }
            /// <summary>
            /// Optional member for the index-collection part; it is stored like ValuesSequence.
            /// </summary>
            public TdCollectExpr IndexAll 
            {
                get { return indexAll.Value; }
                set { indexAll.SetValue(value, this); }
            }
            public TBuilder GetIndexAllBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdCollectExpr
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.indexAll);
            }
            public void SetIndexAllBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdCollectExpr
            {
                this.indexAll.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdCollectExpr>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<TdCollectExpr> GetIndexAllSlot()
            {
                return CreateMemberProxy(this, b => ref b.indexAll);
            }
            /// <summary>
            /// Required, like Statistics; null is rejected with the same kind of exception.
            /// </summary>
            public TdTemporary CollectOnTemporary 
            {
                get { return collectOnTemporary.Value; }
                set 
                {
                   collectOnTemporary.SetValue(value ?? throw new System.ArgumentNullException("value", "CollectOnTemporary value can't be null."), this);
                }
            }
            /// <summary>
            /// Nested builder for the required CollectOnTemporary child.
            /// </summary>
            public TBuilder GetCollectOnTemporaryBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdTemporary
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.collectOnTemporary);
            }
            public void SetCollectOnTemporaryBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : global::Miberia.T12Data.Sql.Ast.TdTemporary
            {
                this.collectOnTemporary.SetBuilder((Zenletia.Common.AST.IAstBuilder<TdTemporary>)builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<TdTemporary> GetCollectOnTemporarySlot()
            {
                return CreateMemberProxy(this, b => ref b.collectOnTemporary);
            }
            /// <summary>
            /// Builds through one of two paths. With an origin, it calls Origin.Copy, so Show and
            /// On come from the origin and null summary or current keep the origin's keywords.
            /// Without an origin, it calls TdEmit.ShowStatistics with the required members first
            /// and the builder's comments last.
            /// </summary>
            protected override TdShowStatistics BuildImpl()
            {
                if (this.Origin != null)
                {
                    // For each optional child, the nested builder's result is used when one
                    // exists, otherwise the stored value. The result is wrapped in Option.New, so
                    // it counts as a replacement and not as "keep".
                    return this.Origin.Copy(Zenletia.Common.AST.Option.New(inXmlOption.Builder?.Build() ?? inXmlOption.Value), summary, current, statistics.GetValue(), Zenletia.Common.AST.Option.New(valuesSequence.Builder?.Build() ?? valuesSequence.Value), Zenletia.Common.AST.Option.New(indexAll.Builder?.Build() ?? indexAll.Value), collectOnTemporary.GetValue(), this.CopyTrackerToken);
                }
                
                // Only the no-origin path is wrapped, so a missing required member found by TdEmit
                // is reported through the builder's missing-member exception.
                try
                {
                    return TdEmit.Instance.ShowStatistics(statistics.GetValue(), collectOnTemporary.GetValue()
                        , inXmlOption.Builder?.Build() ?? inXmlOption.Value, summary, current, valuesSequence.Builder?.Build() ?? valuesSequence.Value, indexAll.Builder?.Build() ?? indexAll.Value
                        , Comments);
                }
                catch (System.ArgumentNullException __exception__)
                {
                    // Turns the raw ArgumentNullException into the exception built by
                    // GetMissingMemberException, which is then thrown in its place.
                    throw GetMissingMemberException(__exception__);
                }
            }
        }
    }
}
