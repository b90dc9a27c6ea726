/*
 * A statement node that wraps a single RECEIVE child and adds no children of its own. The internal
 * constructors reject a null child before chaining to protected constructors that assign it; the
 * filler constructor, used by the serializer, skips that check. The type's static constructor
 * reads TSqlLanguageServices.InitToken, so creating the first node of this type first touches
 * TSqlLanguageServices. Copy passes its parameters through to the wrapped child and wraps the
 * result. The Builder builds a nested child builder if one is set, and otherwise uses the child
 * value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
    [Category("DML")]
    [GrammarElement("RECEIVE")]
    public class TSqlReceiveStatement : SqlStat
    {
        #region Nodes

        public readonly TSqlWaitForStatementReceive ReceiveStatement;

        public const string NodeName = "ReceiveStatement";

        #endregion Nodes

        #region Init

        static readonly Nil InitToken;

        static TSqlReceiveStatement()
        {
            // Runs once, before the first instance is created or a static member is used, so
            // TSqlLanguageServices is always reached before any node of this type exists.
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlReceiveStatement(TSqlWaitForStatementReceive receiveStatement) :
            this(MemberValidation(receiveStatement) ? receiveStatement : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlWaitForStatementReceive receiveStatement)
        {
            if (receiveStatement == null) throw new ArgumentNullException(nameof(ReceiveStatement), $"{nameof(TSqlReceiveStatement)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlReceiveStatement(TSqlWaitForStatementReceive receiveStatement, int __filler) : base(0)
        {
            _ = InitToken;
            this.ReceiveStatement = receiveStatement;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlReceiveStatement(TSqlWaitForStatementReceive receiveStatement, ref LocationInfo locationInfo) : this(ref locationInfo,
            MemberValidation(receiveStatement) ? receiveStatement : null)
        { }

        [ExcludeFromCodeCoverage]
        protected TSqlReceiveStatement(ref LocationInfo locationInfo, TSqlWaitForStatementReceive receiveStatement) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.ReceiveStatement = receiveStatement;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlReceiveStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlReceiveStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlReceiveStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlReceiveStatement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion Init

        #region NodeArea

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.ReceiveStatement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, matching SlotCount of 1; index 1 already throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(ReceiveStatement);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion NodeArea

        #region Factory

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlReceiveStatement, Builder> Factory
        {
            // Created lazily on first access and kept in the static field afterward.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TSqlReceiveStatement Copy(
            bool? lpar = null,
            Option<TSqlTopClause>? topClause = null,
            Sequence<SqlExpr, SqlComma> columns = null,
            SqlFromClause fromClause = null,
            Option<SqlInto>? intoClause = null,
            Option<SqlWhereClause>? whereClause = null,
            bool? rpar = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Every parameter belongs to the wrapped child and is forwarded unchanged, with null
            // meaning keep the current part, so even Copy() with no arguments copies the child
            // before wrapping it. The same tracker source is passed to the child's copy and to
            // this node's copy.
            var node = TSqlEmit.Instance.CreateReceiveStatement(
                this.ReceiveStatement.Copy(lpar, topClause, columns, fromClause, intoClause, whereClause, rpar, trackerTokenSource)
            );
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to the single child, and a fresh wrapper is emitted around
            // the result.
            return TSqlEmit.Instance.CreateReceiveStatement(
                ctx.Apply(this.ReceiveStatement)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TSqlReceiveStatement, Builder>
        {
            protected override TSqlReceiveStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlReceiveStatement(ref location);
            }

            protected override TSqlReceiveStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlReceiveStatement(text);
            }

            public override Builder CreateBuilder(TSqlReceiveStatement node)
            {
                return new TSqlReceiveStatement.Builder(node);
            }
        }

        #endregion Factory

        #region Serializer

        /// <summary>
        /// Found through composition as an ISerializerDelegate; Key tells it apart from other node
        /// serializers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlReceiveStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TSqlReceiveStatement node, Serialization.SerializerContext ctx)
            {
                // Writes the one child; CreateObject reads it back and casts it, so the two
                // methods must stay in step.
                ctx.Write(node.ReceiveStatement);
            }

            protected override TSqlReceiveStatement CreateObject(Serialization.SerializerContext ctx)
            {
                // Goes through the filler constructor, so the deserialized child is not
                // null-checked.
                return new TSqlReceiveStatement((TSqlWaitForStatementReceive)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723842410183L;

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlReceiveStatement>
        {
            public Builder(TSqlReceiveStatement origin = null) : base(origin)
            {
                // With an origin, the builder is seeded with the origin's child; otherwise the
                // child must be set before Build.
                if (origin != null)
                {
                    this.receiveStatement.Value = origin.ReceiveStatement;
                }
            }

            public override int TypeId => TSqlConstants.ReceiveStatement;

            Member<TSqlWaitForStatementReceive> receiveStatement;
            public TSqlWaitForStatementReceive ReceiveStatement
            {
                get => this.receiveStatement.Value;
                // The throw expression rejects null before SetValue runs, so the child cannot be
                // cleared through the property.
                set => receiveStatement.SetValue(value == null ? throw new ArgumentNullException(nameof(value), $"ReceiveStatement value can't be null.") : value, this);
            }
            public TBuilder GetReceiveStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWaitForStatementReceive where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref receiveStatement);
            /// <summary>
            /// Shortcut that uses the child type's own factory, so callers need no type arguments.
            /// </summary>
            public TSqlWaitForStatementReceive.Builder GetReceiveStatementBuilder() => GetReceiveStatementBuilder(TSqlWaitForStatementReceive.Factory);
            public void SetReceiveStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWaitForStatementReceive => receiveStatement.SetBuilder(builder, this);
            /// <summary>
            /// The static lambda returns a reference to the builder's field, so the proxy edits
            /// that field, not a copy.
            /// </summary>
            public MemberProxy<TSqlWaitForStatementReceive> GetReceiveStatementSlot() => CreateMemberProxy(this, static (TSqlReceiveStatement.Builder builder) => ref builder.receiveStatement);

            protected override TSqlReceiveStatement BuildImpl()
            {
                // A nested builder, if one is set, takes precedence and is built now; when there
                // is none (or it builds null) the stored value is used. Unlike a copy, this always
                // emits a new wrapper, whether or not the builder started from an origin, and a
                // missing child is rethrown as a missing-member error.
                try { return TSqlEmit.Instance.ReceiveStatement(((Zenletia.Common.AST.IBuilder<TSqlWaitForStatementReceive>)this.receiveStatement.Builder)?.Build() ?? this.receiveStatement.Value); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }

        #endregion Builder
    }
}
