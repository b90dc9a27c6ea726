/*
 * Models a WITH clause followed by a single name as an immutable node with two children: the WITH
 * keyword and that name. Nodes come from the validating internal constructors, from TSqlEmit
 * through Copy and Replace, or from the Builder. The Builder's BuildImpl either copies an Origin
 * or asks TSqlEmit for a new node from the name and the builder's Comments. Copy always keeps the
 * existing WITH keyword, and the Builder holds no WITH member at all. GetSlot and the Serializer
 * both use the order With then Keyword, and the nested NodeFactory makes error nodes from a
 * location or raw text.
 */
namespace Miberia.Transact.Sql.Ast {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Represents a WITH clause followed by a keyword, eg: WITH CLEANUP.
    /// </summary>
    public class TSqlWithCleanupStatement : TSqlCompound {

        #region Members

        /// <summary>
        /// The node name used for serialization.
        /// </summary>
        public const string NodeName = "WithCleanupStatement";

        /// <summary>
        /// The WITH keyword.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword With;

        /// <summary>
        /// The name that follows WITH, such as CLEANUP. It is slot 1 and the second child
        /// serialized.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlName Keyword;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor added manually to add null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithCleanupStatement(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlName keyword) : this(MemberValidation(with, keyword) ? with : default, keyword, 0) {}

        /// <summary>
        /// Perform automatic null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlName keyword) {
            // With is checked first, so if both are null the exception names With. Returning true
            // lets the check run inside the constructor initializer before any field is set.
            string emsg = null == with ? "With" : (null == keyword ? "Keyword" : default);
            if (null != emsg) throw new ArgumentNullException(emsg, "TSqlWithCleanupStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload. The Serializer calls it to
        /// rebuild a node without the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithCleanupStatement(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlName keyword, int __filler) : base(0) {this.With = with; this.Keyword = keyword;}

        /// <summary>
        /// Validates both members, then forwards to the location constructor, which passes isError
        /// false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlWithCleanupStatement(Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlName keyword, ref LocationInfo locationInfo) :this(ref locationInfo, MemberValidation(with, keyword) ? with : default, keyword) {}

        [ExcludeFromCodeCoverage]
        protected TSqlWithCleanupStatement(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword with, Miberia.AnsiSql.AST.SqlName keyword) : base(ref locationInfo, false) {this.With = with; this.Keyword = keyword;}

        [ExcludeFromCodeCoverage]
        protected TSqlWithCleanupStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithCleanupStatement(Sequence<PlainAtom> text) : base(text) {}

        /// <summary>
        /// NodeFactory uses this for error nodes known only by location; With and Keyword stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithCleanupStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected TSqlWithCleanupStatement(PlainAtom node) : base(node) {}

        #endregion

        #region Language Elements

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return TSqlConstants.WithCleanupStatement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Index 0 maps to With and index 1 to Keyword, agreeing with SlotCount; every other
            // index throws.
            switch (index) {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(this.Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 2; }
        }
        #endregion

        #region Factory

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlWithCleanupStatement, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public TSqlWithCleanupStatement Copy(Miberia.AnsiSql.AST.SqlName keyword = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Only Keyword can be replaced. With is always taken from this node, and a null
            // keyword keeps the current one, so Copy() gives a node with the same two children.
            TSqlWithCleanupStatement result = TSqlEmit.Instance.CreateWithCleanupStatement(With, keyword ?? this.Keyword);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replacer

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Both children go through the context, so replacing either the WITH keyword or the
            // name yields a new node.
            return TSqlEmit.Instance.CreateWithCleanupStatement(ctx.Apply(this.With), ctx.Apply(this.Keyword));
        }

        #endregion

        #region Factory impl

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlWithCleanupStatement, Builder>
        {
            protected override TSqlWithCleanupStatement CreateErrorNode(ref LocationInfo location) {
                return new TSqlWithCleanupStatement(ref location);
            }

            protected override TSqlWithCleanupStatement CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlWithCleanupStatement(text);
            }

            public override Builder CreateBuilder(TSqlWithCleanupStatement node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlWithCleanupStatement> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: With first, then Keyword.
            /// </summary>
            protected override void WriteChildren(TSqlWithCleanupStatement node, SerializerContext ctx) {
                ctx.Write(node.With);
                ctx.Write(node.Keyword);
            }

            protected override TSqlWithCleanupStatement CreateObject(SerializerContext ctx) {
                // The unchecked constructor skips MemberValidation for deserialized children.
                return new TSqlWithCleanupStatement((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }
        #endregion

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842419424L;

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlWithCleanupStatement>
        {
            /// <summary>
            /// The builder tracks only the name; there is no With member to set.
            /// </summary>
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> keyword;

            public Builder(TSqlWithCleanupStatement origin = default)
            : base(origin)
            {
                if (null != origin)
                {
                    // Because the builder starts from the origin's name, BuildImpl's Copy
                    // reproduces the origin's children unless Keyword is changed.
                    keyword.Value = origin.Keyword;
                }
            }

            ///<inheritdoc/>
            public override int TypeId
            {
                get { return TSqlConstants.WithCleanupStatement; }
            }

            public Miberia.AnsiSql.AST.SqlName Keyword
            {
                get { return this.keyword.Value; }
                set {
                    // Null is rejected whether or not an Origin exists, so the name cannot be
                    // cleared through the builder.
                    this.keyword.SetValue(value ?? throw new ArgumentNullException("value", "Keyword value can't be null."), this);
                }
            }

            public TBuilder GetKeywordBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The keyword member is passed by reference, so GetBuilder works on the live
                // member.
                return GetBuilder<Miberia.AnsiSql.AST.SqlName, TNode, TBuilder>(factory, ref this.keyword);
            }

            public void SetKeywordBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.keyword.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetKeywordSlot()
            {
                // The proxy receives a reference to the live keyword field, not a copy of its
                // value.
                return CreateMemberProxy(this, (builder) => ref builder.keyword);
            }

            protected override TSqlWithCleanupStatement BuildImpl()
            {
                if (null != Origin)
                {
                    // Copy keeps the origin's With and uses the built name, and CopyTrackerToken
                    // ties the result to the origin.
                    return this.Origin.Copy(this.keyword.GetValue(), CopyTrackerToken);
                }
                else try
                {
                    // The emitter receives only the name and Comments, not a WITH keyword. The
                    // catch below turns any ArgumentNullException from this call into the
                    // exception that GetMissingMemberException builds.
                    return TSqlEmit.Instance.WithCleanupStatement(this.keyword.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
