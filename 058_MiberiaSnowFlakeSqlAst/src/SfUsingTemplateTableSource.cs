/*
 * Represents a USING TEMPLATE ( query ) table source as an immutable syntax node holding two
 * keywords, two parentheses and an inner query. The validating constructors reject any null child,
 * while the serializer and error constructors skip that check. GetSlot exposes the five children
 * in source order, and the nested Serializer writes and reads them in that same order. New nodes
 * come from SfEmit in three ways: Copy and Replace rebuild from existing children, and the Builder
 * passes only the query and its comments to the emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfUsingTemplateTableSource : SfCompound, ISqlTableContentsSource
    {
        public readonly SqlKeyword Using;
        public readonly SqlKeyword Template;
        public readonly SqlPunctuator Lpar;
        public readonly ISqlQuery Query;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "UsingTemplateTableSource";
        /// <summary>
        /// Created on the first read of Factory and kept here for later reads.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which ties serialized records to this node type.
        /// </summary>
        const long uniqueKey = 639276724023085152L;
        /// <param name="using">Must not be null</param>
        /// <param name="template">Must not be null</param>
        /// <param name="lpar">Must not be null</param>
        /// <param name="query">Must not be null</param>
        /// <param name="rpar">Must not be null</param>
        [ExcludeFromCodeCoverage]
        internal SfUsingTemplateTableSource(SqlKeyword @using, SqlKeyword template, SqlPunctuator lpar, ISqlQuery query, SqlPunctuator rpar) : this(MemberValidation(@using, template, lpar, query, rpar) ? @using : null, template, lpar, query, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, SqlKeyword template, SqlPunctuator lpar, ISqlQuery query, SqlPunctuator rpar)
        {
            string parameterName =
            @using == null ? "Using"
            : template == null ? "Template"
            : lpar == null ? "Lpar"
            : query == null ? "Query"
            : rpar == null ? "Rpar"
            : null;
            if (parameterName != null)
            {
                throw new ArgumentNullException(parameterName, "SfUsingTemplateTableSource must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// This constructor exists only to inform the compiler to initialize this field
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfUsingTemplateTableSource(SqlKeyword @using, SqlKeyword template, SqlPunctuator lpar, ISqlQuery query, SqlPunctuator rpar, int __filler) : base(0)
        {
            Using = @using; Template = template; Lpar = lpar; Query = query; Rpar = rpar; 
        }
        /// <summary>
        /// Runs the same null check as the first constructor, then chains to the location-aware
        /// constructor, which passes false for the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfUsingTemplateTableSource(SqlKeyword @using, SqlKeyword template, SqlPunctuator lpar, ISqlQuery query, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, 
            MemberValidation(@using, template, lpar, query, rpar) ? @using : null, template, lpar, query, rpar)
        { }
        [ExcludeFromCodeCoverage]
        protected SfUsingTemplateTableSource(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword template, SqlPunctuator lpar, ISqlQuery query, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Using = @using; Template = template; Lpar = lpar; Query = query; Rpar = rpar; 
        }
        [ExcludeFromCodeCoverage]
        protected SfUsingTemplateTableSource(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal SfUsingTemplateTableSource(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Every node built this way is flagged as an error. NodeFactory uses this overload and the
        /// text overload for its error nodes, and neither one assigns a child, so all five fields
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfUsingTemplateTableSource(ref LocationInfo locationInfo) : base(ref locationInfo, isError : true) { }
        [ExcludeFromCodeCoverage]
        protected SfUsingTemplateTableSource(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.UsingTemplateTableSource;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Using);
                case 1: return slot.Fill(Template);
                case 2: return slot.Fill(Lpar);
                case 3: return slot.Fill(Query);
                case 4: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        [ExcludeFromCodeCoverage]
        public static Factory<SfUsingTemplateTableSource, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Only the query can be swapped, and the keywords and parentheses of this node are reused.
        /// A null query argument keeps the current Query, so Copy cannot clear it. The new node is
        /// then passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfUsingTemplateTableSource Copy(ISqlQuery query = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfUsingTemplateTableSource copy = SfEmit.Instance.CreateUsingTemplateTableSource(Using, Template, Lpar, 
                query!=null? query : Query, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Passes every child through the context, including the keyword and punctuator tokens, and
        /// emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateUsingTemplateTableSource(ctx.Apply(Using), ctx.Apply(Template), ctx.Apply(Lpar), 
                ctx.Apply(Query), ctx.Apply(Rpar));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfUsingTemplateTableSource, Builder>
        {
            protected override SfUsingTemplateTableSource CreateErrorNode(ref LocationInfo location) { return new SfUsingTemplateTableSource(ref location); }
            protected override SfUsingTemplateTableSource CreateErrorNode(Sequence<PlainAtom> text) { return new SfUsingTemplateTableSource(text); }
            public override Builder CreateBuilder(SfUsingTemplateTableSource node) { return new Builder(node); }
        }
        /// <summary>
        /// The Export attribute lets a MEF container discover this class as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfUsingTemplateTableSource>
        {
            public override long Key => SfUsingTemplateTableSource.uniqueKey;
            protected override void WriteChildren(SfUsingTemplateTableSource node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Template);
                ctx.Write(node.Lpar);
                ctx.Write(node.Query);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// The reads must follow the order used in WriteChildren. This uses the filler
            /// constructor, so a deserialized node is not null-checked.
            /// </summary>
            protected override SfUsingTemplateTableSource CreateObject(SerializerContext ctx)
            {
                return new SfUsingTemplateTableSource((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (ISqlQuery)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Exposes only the query as an editable member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfUsingTemplateTableSource>
        {
            Member<ISqlQuery> query;
            /// <summary>
            /// Seeds the query from an existing node, so building without changes reproduces that
            /// node's query.
            /// </summary>
            public Builder(SfUsingTemplateTableSource origin = null) : base(origin) { 
                if(origin != null) {
                    this.query.Value = origin.Query;
                }
            }
            public override int TypeId => SfConstants.UsingTemplateTableSource;
            /// <summary>
            /// A null value throws as soon as it is set, rather than at build time.
            /// </summary>
            public ISqlQuery Query { get => query.Value; set => query.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Query value can't be null."), this); }
            public TBuilder GetQueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, ISqlQuery where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref query);
            public void SetQueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery => query.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the builder's own field, which lets the
            /// proxy read and write the slot without capturing state.
            /// </summary>
            public MemberProxy<ISqlQuery> GetQuerySlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.query);
            /// <summary>
            /// With an origin, the node is copied, keeping its tokens and only possibly changing
            /// the query. Without one, the emitter receives the query plus the builder's comments.
            /// An ArgumentNullException from that emitter call is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SfUsingTemplateTableSource BuildImpl()
            {
                if (Origin != null)
                     return Origin.Copy(query.GetValue(), CopyTrackerToken);
                try
                {
                    return SfEmit.Instance.UsingTemplateTableSource(query.GetValue(), this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
}
