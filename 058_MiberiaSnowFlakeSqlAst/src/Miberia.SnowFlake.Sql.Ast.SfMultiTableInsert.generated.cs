/*
 * Defines an immutable syntax-tree node for a multi-table insert with four children in a fixed
 * slot order: the inherited insert start, a FIRST or ALL keyword, the inherited body, and a source
 * subquery. Nodes come from constructors that null-check every member, from a lazily created
 * factory that makes error nodes and builders, from Copy and Replace, which route back through
 * SfEmit, and from a serializer that writes and reads the children in slot order. The nested
 * Builder gathers children, rejects nulls, and either copies its origin or emits a fresh node. An
 * abstract base for multi-table insert value variants closes the file.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Ast node for a multi-table insert statement.
    /// </summary>
    public class SfMultiTableInsert : SqlInsertStatement
    {
        /// <summary>
        /// Specific <see cref="Zenletia.Common.AST.Compound"/> type name.
        /// </summary>
        public const string NodeName = "MultiTableInsert";
        /// <summary>
        /// Contains the FIRST or ALL keyword.
        /// </summary>
        [AfterAttribute("InsertStart")]
        public readonly SfFirstAllKeyword FirstAllKeyword;
        /// <summary>
        /// Contains the source subquery.
        /// </summary>
        [AfterAttribute("Body")]
        public readonly SqlSubQuery Subquery;
        /// <summary>
        /// Only used for compound factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfMultiTableInsert(SqlInsertStatementStart insertStart, 	SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery) :
            this(MemberValidation(insertStart, firstAllKeyword, body, subquery) ? insertStart : null, 		firstAllKeyword, body, subquery, 0)
        {
        }
        /// <summary>
        /// Returns true or throws, never false, so the ternary in the calling constructors exists
        /// only to run these checks before the base constructor receives insertStart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlInsertStatementStart insertStart, 	SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery)
        {
            // Members are checked in slot order and only the first null one is reported. For
            // example, with both body and subquery null, the ArgumentNullException names "Body".
            var invalidMember = insertStart == null	? "InsertStart"
                : firstAllKeyword == null	? "FirstAllKeyword"
                : body == null	? "Body"
                : subquery == null	? "Subquery"
                : null;
            if (invalidMember != null)
                throw new ArgumentNullException(invalidMember, "SfMultiTableInsert must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated constructor: the int __filler parameter only gives it a signature distinct
        /// from the internal one. Serializer.CreateObject calls it, so deserialized children skip
        /// the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsert(SqlInsertStatementStart insertStart, 	SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery, int __filler) :
            base(insertStart, body, 0)
        {      
            // Reading the static field forces this class's statics, and through them
            // SfLanguageServices.InitToken, to be initialized before the node is used. The value
            // itself is discarded.
            Nil _ = InitToken;
            FirstAllKeyword = firstAllKeyword;
            Subquery = subquery;
        }
        /// <summary>
        /// Location-aware counterpart of the validated constructor: it runs the same null checks,
        /// then forwards to the unvalidated location constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfMultiTableInsert(SqlInsertStatementStart insertStart, 	SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(insertStart, firstAllKeyword, body, subquery) ? insertStart : null, 		firstAllKeyword, body, subquery)
        {
        }
        /// <summary>
        /// Stores the two members the base type does not hold. The base receives insertStart and
        /// body together with the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsert(ref LocationInfo locationInfo, SqlInsertStatementStart insertStart, 	SfFirstAllKeyword firstAllKeyword, SqlInsertStatementBody body, SqlSubQuery subquery)
            : base(ref locationInfo, insertStart, body) 
        {
            Nil _ = InitToken;
            FirstAllKeyword = firstAllKeyword;
            Subquery = subquery;
        }
        /// <summary>
        /// Error constructor: FirstAllKeyword and Subquery stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsert(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            Nil _ = InitToken;
        }
        /// <summary>Used by the parsing engine to create the nodes.</summary>
        [ExcludeFromCodeCoverage]
        protected internal SfMultiTableInsert(Sequence<PlainAtom> text) : base(text) 
        {
            Nil _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(ref location). It always passes isError: true to the
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfMultiTableInsert(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) 
        {
            Nil _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsert(PlainAtom node)
            : base(node) 
        {
            Nil _ = InitToken;
        }
        /// <summary>
        /// Type id for this node. It equals Builder.TypeId, so a node and its builder report the
        /// same id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.MultiTableInsert; }
        }
        /// <summary>
        /// Slot order 0 to 3 matches Replace and the serializer, and SlotCount must stay 4 to
        /// match. Any other index, such as 4 or -1, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(InsertStart);
                case 1: return slot.Fill(FirstAllKeyword);
                case 2: return slot.Fill(Body);
                case 3: return slot.Fill(Subquery);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfMultiTableInsert, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfMultiTableInsert, Builder>
        {
            /// <summary>
            /// Error nodes come either from a location, which marks the node as an error, or from
            /// raw parsed text.
            /// </summary>
            protected override SfMultiTableInsert CreateErrorNode(ref LocationInfo location)
            {
                return new SfMultiTableInsert(ref location);
            }
            protected override SfMultiTableInsert CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfMultiTableInsert(text);
            }
            public override Builder CreateBuilder(SfMultiTableInsert node)
            {
                return new Builder(node);
            }
        }
        /// <summary>Convenient method to reuse this instance with new children.</summary>
        [ExcludeFromCodeCoverage]
        public SfMultiTableInsert Copy(SqlInsertStatementStart insertStart = null,
            SfFirstAllKeyword firstAllKeyword = null,
            SqlInsertStatementBody body = null,
            SqlSubQuery subquery = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep the current child", so Copy cannot clear a child. For
            // example, Copy(subquery: s) keeps InsertStart, FirstAllKeyword and Body and swaps
            // only Subquery. FirstAllKeyword uses an explicit null comparison with the same effect
            // as ??.
            var copy = SfEmit.Instance.CreateMultiTableInsert(insertStart ?? InsertStart,
                firstAllKeyword == null	? FirstAllKeyword : firstAllKeyword,
                body ?? Body,
                subquery ?? Subquery);
            // Hands the new node and the optional token source to TrackCopy before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer context over each child in slot order and emits a new node from
            // the results, so nulls there reach SfEmit rather than being kept from this instance.
            return SfEmit.Instance
                .CreateMultiTableInsert(
                    ctx.Apply(InsertStart),
                    ctx.Apply(FirstAllKeyword),
                    ctx.Apply(Body),
                    ctx.Apply(Subquery)
                );
        }
        /// <summary>
        /// Exported as ISerializerDelegate and identified by the constant uniqueKey returned from
        /// Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfMultiTableInsert>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// The write order here must match the cast-and-read order in CreateObject, or children
            /// would be cast to the wrong types.
            /// </summary>
            protected override void WriteChildren(SfMultiTableInsert node, SerializerContext ctx)
            {
                ctx.Write(node.InsertStart);
                ctx.Write(node.FirstAllKeyword);
                ctx.Write(node.Body);
                ctx.Write(node.Subquery);
            }
            protected override SfMultiTableInsert CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so children read back are stored without null
                // validation.
                return new SfMultiTableInsert(
                    (SqlInsertStatementStart)ctx.Read(),
                    (SfFirstAllKeyword)ctx.Read(),
                    (SqlInsertStatementBody)ctx.Read(),
                    (SqlSubQuery)ctx.Read(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SfLanguageServices.Instance; }
        }
        private const long uniqueKey = 639276724022891347L;
        private static readonly Nil InitToken = SfLanguageServices.InitToken;
        /// <summary>
        /// Mutable builder for the node. Three children are held in BaseBuilder.Member wrappers
        /// that accept either a value or a child builder, while FirstAllKeyword is a plain field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfMultiTableInsert>
        {
            private BaseBuilder.Member<SqlInsertStatementStart> insertStart;
            private SfFirstAllKeyword firstAllKeyword;
            private BaseBuilder.Member<SqlInsertStatementBody> body;
            private BaseBuilder.Member<SqlSubQuery> subquery;
            /// <summary>
            /// With an origin, the builder starts from that node's children. Without one, every
            /// member starts empty and must be set before building.
            /// </summary>
            public Builder(SfMultiTableInsert origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    insertStart.Value = origin.InsertStart;
                    firstAllKeyword = origin.FirstAllKeyword;
                    body.Value = origin.Body;
                    subquery.Value = origin.Subquery;
                }
            }
            public override int TypeId
            {
                get  { return SfConstants.MultiTableInsert; }
            }
            /// <summary>Contains the insert statement start .</summary>
            public SqlInsertStatementStart InsertStart
            { 
                get { return insertStart.Value; }
                // The throw expression rejects null before SetValue is called, so the member keeps
                // its previous value on failure.
                set { insertStart.SetValue(value ?? throw new ArgumentNullException(nameof(value), "InsertStart value can't be null."), this); }
            }
            public TBuilder GetInsertStartBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertStatementStart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so GetBuilder can place a child builder into this
                // slot.
                return GetBuilder(factory, ref insertStart);
            }
            public void SetInsertStartBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertStatementStart
            {
                insertStart.SetBuilder(builder, (BaseBuilder)this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlInsertStatementStart> GetInsertStartSlot()
            {
                // The ref-returning lambda lets the proxy read and write the builder's own
                // insertStart member rather than a copy of it.
                return CreateMemberProxy<Builder, SqlInsertStatementStart>(this, builder => ref builder.insertStart);
            }
            /// <summary>Contains the FIRST or ALL keyword.</summary>
            public SfFirstAllKeyword FirstAllKeyword
            { 
                get { return firstAllKeyword; }
                set {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // accepted, BuildImpl passes it to Copy, and Copy then keeps the origin's
                    // keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "FirstAllKeyword value can't be null.");
                    }
                    firstAllKeyword = value; 
                    // A plain field has no change tracking of its own, so the modification is
                    // reported here.
                    SetModified();
                }
            }
            /// <summary>Contains the insert statement body.</summary>
            public SqlInsertStatementBody Body
            { 
                get { return body.Value; }
                set { body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); }
            }
            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlInsertStatementBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref body);
            }
            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInsertStatementBody
            {
                body.SetBuilder(builder, (BaseBuilder)this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlInsertStatementBody> GetBodySlot()
            {
                return CreateMemberProxy<Builder, SqlInsertStatementBody>(this, builder => ref builder.body);
            }
            /// <summary>Contains the multitable subquery.</summary>
            public SqlSubQuery Subquery
            { 
                get { return subquery.Value; }
                set { subquery.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Subquery value can't be null."), this); }
            }
            public TBuilder GetSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSubQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref subquery);
            }
            public void SetSubqueryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSubQuery
            {
                subquery.SetBuilder(builder, (BaseBuilder)this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlSubQuery> GetSubquerySlot()
            {
                return CreateMemberProxy<Builder, SqlSubQuery>(this, builder => ref builder.subquery);
            }
            /// <summary>
            /// With an origin, the node is built by copying it: any member still null falls back to
            /// the origin's child, and CopyTrackerToken is passed so the copy is tracked.
            /// </summary>
            protected override SfMultiTableInsert BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        insertStart.GetValue(),
                        firstAllKeyword,
                        body.GetValue(),
                        subquery.GetValue(),
                        CopyTrackerToken);
                }
                // Without an origin, SfEmit builds the node directly. An ArgumentNullException
                // about an unset member is rethrown through GetMissingMemberException.
                try { 
                    return SfEmit.Instance.MultiTableInsert(
                        insertStart.GetValue(),
                        firstAllKeyword,
                        body.GetValue(),
                        subquery.GetValue()
                    );
                } catch(ArgumentNullException x) {
                    throw GetMissingMemberException(x);
                }
            }
        }
    }
    /// <summary>Base class for the unconditional and conditional version of a multi-table insert.</summary>
    public abstract class SfMultiTableInsertValues : SfCompound
    {
        /// <summary>
        /// Node type name for the abstract base. The constructors mirror those of
        /// SfMultiTableInsert but carry no members of their own.
        /// </summary>
        public const string NodeName = "MultiTableInsertValues";
        /// <summary>
        /// Forwards 0 to the SfCompound filler constructor, matching the unvalidated pattern used
        /// above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsertValues(int __filler)
            : base(0)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsertValues(ref LocationInfo locationInfo,
                bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        /// <summary>Used by the parsing engine to create the nodes.</summary>
        protected SfMultiTableInsertValues(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error-node constructor: it always passes isError: true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsertValues(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage]
        protected SfMultiTableInsertValues(PlainAtom node) : base(node) { }
    }
}
