/*
 * Represents an ALTER INDEX statement as an immutable syntax-tree node that holds the ALTER and
 * INDEX keywords, an optional index name and a required action. Nodes come from the validating
 * internal constructors, from SqlEmit when Copy, Replace or the Builder run, or from the
 * Serializer, which reads children in the same order WriteChildren writes them. The four children
 * are exposed by position through GetSlot and SlotCount. The Builder edits only the name and the
 * action and leaves the keywords to the origin node or to SqlEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The node reports the INDEX code-unit category and ElementKind.AlterIndex, and it inherits
    /// GetName, which returns null.
    /// </summary>
    [GrammarElement("ALTER INDEX", true, false)]
    [Category("DDL", true, false)]
    public class SqlAlterIndex : SqlAlterStatement, ISqlCodeUnit
    {
        #region IScriptElement
        public string CodeUnitCategory => "INDEX";

        /// <summary>
        /// Overrides the base GetElementKind, so a caller holding a SqlAlterStatement reference
        /// gets ElementKind.AlterIndex.
        /// </summary>
        public override ElementKind GetElementKind() => ElementKind.AlterIndex;

        #endregion

        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Index;
        /// <summary>
        /// This is the only child that MemberValidation does not check, so a node may have no index
        /// name; GetSlot and the serializer let the Option fill and serialize itself.
        /// </summary>
        public readonly Option<SqlName> IndexName;
        public readonly ISqlAlterStatementAction Action;
        public const string NodeName = "AlterIndex";

        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this constant as its Key, and it differs from the constant used
        /// by SqlAlterSynonym's serializer.
        /// </summary>
        private const long uniqueKey = 639276723485139855L;

        /// <summary>
        /// This is virtual and returns null here, so only a subclass can supply a table for name
        /// scope.
        /// </summary>
        public virtual ISqlName GetNameScopeTable() => null;

        #region Constructors

        /// <summary>
        /// Validation runs inside the argument list of the chained call, so a null Alter, Index or
        /// Action throws before any base constructor runs. MemberValidation either throws or
        /// returns true, so alter always passes through and the default branch is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, ISqlAlterStatementAction action)
            : this(MemberValidation(alter, index, action) ? alter : default, index, indexName, action, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword index, ISqlAlterStatementAction action)
        {
            // The checks run in the order Alter, Index, Action and only the first null is
            // reported; for example, when Index and Action are both null the exception names
            // Index.
            string memberName = alter == null ? "Alter" :
                            index == null ? "Index" :
                            action == null ? "Action" : null;

            if (memberName != null)
                throw new ArgumentNullException(memberName, "SqlAlterIndex must not contain null members.");

            return true;
        }

        /// <summary>
        /// This assigns the children without checks and passes 0 to the base; the __filler
        /// parameter only keeps its signature apart from the internal four-argument constructor.
        /// The Serializer calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, ISqlAlterStatementAction action, int __filler)
            : base(0)
        {
                    this.Alter = alter;
                    this.Index = index;
                    this.IndexName = indexName;
                    this.Action = action;
        }

        /// <summary>
        /// This applies the same checks as the first internal constructor, then chains to the
        /// located constructor, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterIndex(SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, ISqlAlterStatementAction action,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, index, action) ? alter : default, index, indexName, action)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlAlterIndex(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword index, Option<SqlName> indexName, ISqlAlterStatementAction action)
            : base(ref locationInfo, false)
        {
                    this.Alter = alter;
                    this.Index = index;
                    this.IndexName = indexName;
                    this.Action = action;
        }

        /// <summary>
        /// The children stay unset here; the base receives the caller's isError flag unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterIndex(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// NodeFactory uses this to make an error node from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterIndex(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// This always passes isError true, and NodeFactory uses it for error nodes at a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterIndex(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlAlterIndex(PlainAtom node)
            : base(node)
        { }

        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.AlterIndex; }
        }

        /// <summary>
        /// Slots 0 to 3 follow the same order as WriteChildren and must agree with SlotCount; any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Alter);

                case 1:
                    return slot.Fill(this.Index);

                case 2:
                    // The Option fills the slot itself rather than going through slot.Fill, so the
                    // case where no name is present is handled there.
                    return this.IndexName.Fill(ref slot);

                case 3:
                    return slot.Fill(this.Action);

                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        #region Builder and factory

        #region Factories

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterIndex, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then kept in the static field for
                // later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Factory class

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterIndex, Builder>
        {
            protected override SqlAlterIndex CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterIndex(ref location);
            }

            protected override SqlAlterIndex CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterIndex(text);
            }

            public override Builder CreateBuilder(SqlAlterIndex node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #endregion

        #region Copy method

        /// <summary>
        /// A null indexName, which is the default, keeps this node's name, while any supplied
        /// Option, even an empty one, replaces it. A null action keeps the current action, and
        /// Alter and Index always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterIndex Copy(Option<SqlName>? indexName = default, ISqlAlterStatementAction action = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterIndex copiedElement = SqlEmit.Instance.CreateAlterIndex(this.Alter, this.Index, indexName.HasValue ? indexName.Value : this.IndexName, action ?? this.Action);

            TrackCopy(copiedElement, trackerTokenSource);
            return copiedElement;
        }

        #endregion Copy method

        #region Serialization
        /// <summary>
        /// The Export attribute publishes the class to MEF as an ISerializerDelegate, so a
        /// composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlAlterIndex>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlAlterIndex node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Index);
                node.IndexName.Serialize(ctx);
                ctx.Write(node.Action);
            }

            /// <summary>
            /// This reads children in exactly the order WriteChildren writes them and calls the
            /// unchecked constructor, so only the stream order keeps each child in its place.
            /// </summary>
            protected override SqlAlterIndex CreateObject(SerializerContext ctx)
            {
                return new SqlAlterIndex(
                (SqlKeyword)ctx.Read()
                , (SqlKeyword)ctx.Read()
                , Option<SqlName>.Read(ctx)
                , (ISqlAlterStatementAction)ctx.Read()
                , 0);
            }
        }
        #endregion

        #region Builder class

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterIndex>
        {
            private BaseBuilder.Member<SqlName> indexName;
            private BaseBuilder.Member<ISqlAlterStatementAction> action;

            /// <summary>
            /// The origin's name is copied only when it has one, which otherwise leaves the
            /// indexName member unset. The action is always copied, and the keywords are never held
            /// by the builder.
            /// </summary>
            public Builder(SqlAlterIndex origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.IndexName.HasValue)
                        indexName.Value = origin.IndexName.Value;
                    action.Value = origin.Action;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.AlterIndex; }
            }

            public SqlName IndexName
            {
                get { return indexName.Value; }
                // Unlike the Action setter, this one accepts null, because the name is optional.
                set { indexName.SetValue(value, this); }
            }

            public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref indexName);
            }

            public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                indexName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetIndexNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.indexName);
            }

            public ISqlAlterStatementAction Action
            {
                get { return action.Value; }
                // A null action is rejected here, at assignment, rather than later when the node
                // is built.
                set { action.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Action value can't be null."), this); }
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlAlterStatementAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlAlterStatementAction, TNode, TBuilder>(factory, ref action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlAlterStatementAction
            {
                action.SetBuilder((IAstBuilder<ISqlAlterStatementAction>)builder, this);
            }

            public MemberProxy<ISqlAlterStatementAction> GetActionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, ISqlAlterStatementAction>(this, builder => ref builder.action);
            }

            protected override SqlAlterIndex BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy so the origin's keywords are
                // kept. The name argument is always a supplied Option, so Copy never falls back to
                // the origin's name. A nested name builder's Build result is used unless it is
                // null, and then the stored value is used.
                if (Origin != null)
                    return Origin.Copy(Option.New(((IBuilder<SqlName>)indexName.Builder)?.Build() ?? indexName.Value), action.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin, SqlEmit receives the action first and the name second,
                    // which is the reverse of the synonym builder's order, followed by the
                    // builder's Comments.
                    return SqlEmit.Instance.AlterIndex(action.GetValue(), ((IBuilder<SqlName>)indexName.Builder)?.Build() ?? indexName.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from construction is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #endregion // Builder and factory

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to each of the four children, including the optional name,
            // and a new node is built from the results.
            return SqlEmit.Instance.CreateAlterIndex(ctx.Apply<SqlKeyword>(Alter), ctx.Apply<SqlKeyword>(Index), ctx.Apply<SqlName>(IndexName), ctx.Apply<ISqlAlterStatementAction>(Action));
        }
    } // class SqlAlterIndex
} // namespace
