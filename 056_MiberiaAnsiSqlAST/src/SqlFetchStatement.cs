using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

#if Emit_Validation
#endif

namespace Miberia.AnsiSql.AST
{
#if Non_Deterministic_Unit_Test
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
    [SuppressMessage("ReSharper", "RedundantNameQualifierForLocalVariable")]
    [SuppressMessage("ReSharper", "RedundantNameQualifier")]
    [SuppressMessage("ReSharper", "NotResolvedInText")]
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    [SuppressMessage("ReSharper", "ArrangeThisQualifier")]
    [SuppressMessage("ReSharper", "ConvertIfStatementToNullCoalescingExpression")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeEvident")]
    [SuppressMessage("ReSharper", "ArrangeObjectCreationWhenTypeNotEvident")]
    [SuppressMessage("ReSharper", "ArrangeNamespaceBody")]
#endif
    [GrammarElement("FETCH")]
    [Category("Statement - Cursors")]
    public class SqlFetchStatement : SqlStat, ISqlTopLevelStatement, ISqlCursorUsage
    {
        public readonly SqlKeyword Fetch;
        public readonly Option<SqlCursorFetchOrientation> OrientationFrom;
        public readonly SqlFetchTarget FetchTarget;
        public readonly Option<SqlFetchStatementAction> Action;

        public const string NodeName = "FetchStatement";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723485814973L;

        public string CodeUnitCategory => "CURSORS";
        public ElementKind GetElementKind()
        {
            return ElementKind.Fetch;
        }

        [ExcludeFromCodeCoverage]
        internal SqlFetchStatement(SqlKeyword fetch, Option<SqlCursorFetchOrientation> orientationFrom, SqlFetchTarget fetchTarget, Option<SqlFetchStatementAction> action)
            : this(MemberValidation(fetch, fetchTarget) ? fetch : null, orientationFrom, fetchTarget, action, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword fetch, SqlFetchTarget fetchTarget)
        {
            string missingMember = fetch == null ? "Fetch" : fetchTarget == null ? "FetchTarget" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlFetchStatement must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatement(SqlKeyword fetch, Option<SqlCursorFetchOrientation> orientationFrom, SqlFetchTarget fetchTarget, Option<SqlFetchStatementAction> action, int __filler)
            : base(0)
        {
            Fetch = fetch;
            OrientationFrom = orientationFrom;
            FetchTarget = fetchTarget;
            Action = action;
        }

        [ExcludeFromCodeCoverage]
        internal SqlFetchStatement(SqlKeyword fetch, Option<SqlCursorFetchOrientation> orientationFrom, SqlFetchTarget fetchTarget, Option<SqlFetchStatementAction> action, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(fetch, fetchTarget) ? fetch : null, orientationFrom, fetchTarget, action)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatement(ref LocationInfo locationInfo, SqlKeyword fetch, Option<SqlCursorFetchOrientation> orientationFrom, SqlFetchTarget fetchTarget, Option<SqlFetchStatementAction> action)
            : base(ref locationInfo, false)
        {
            Fetch = fetch;
            OrientationFrom = orientationFrom;
            FetchTarget = fetchTarget;
            Action = action;
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlFetchStatement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlFetchStatement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlFetchStatement(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.FetchStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Fetch);
                case 1:
                    return OrientationFrom.Fill(ref slot);
                case 2:
                    return slot.Fill((ICompound)FetchTarget);
                case 3:
                    return Action.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlFetchStatement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlFetchStatement Copy(Option<SqlCursorFetchOrientation>? orientationFrom = default, SqlFetchTarget fetchTarget = null, Option<SqlFetchStatementAction>? action = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlFetchStatement copy = SqlEmit.Instance.CreateFetchStatement(
                Fetch,
                orientationFrom ?? OrientationFrom,
                fetchTarget ?? FetchTarget,
                action ?? Action);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateFetchStatement(
                ctx.Apply<SqlKeyword>(Fetch),
                ctx.Apply<SqlCursorFetchOrientation>(OrientationFrom),
                ctx.Apply<SqlFetchTarget>(FetchTarget),
                ctx.Apply<SqlFetchStatementAction>(Action));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlFetchStatement, Builder>
        {
            protected override SqlFetchStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlFetchStatement(ref location);
            }

            protected override SqlFetchStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlFetchStatement(text);
            }

            public override Builder CreateBuilder(SqlFetchStatement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlFetchStatement>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlFetchStatement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Fetch);
                node.OrientationFrom.Serialize(ctx);
                ctx.Write<SqlFetchTarget>(node.FetchTarget);
                node.Action.Serialize(ctx);
            }

            protected override SqlFetchStatement CreateObject(SerializerContext ctx)
            {
                return new SqlFetchStatement(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlCursorFetchOrientation>.Read(ctx),
                    (SqlFetchTarget)ctx.Read(),
                    Option<SqlFetchStatementAction>.Read(ctx),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlFetchStatement>
        {
            private Member<SqlCursorFetchOrientation> orientationFrom;
            private Member<SqlFetchTarget> fetchTarget;
            private Member<SqlFetchStatementAction> action;

            public Builder(SqlFetchStatement origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.OrientationFrom.HasValue)
                    {
                        orientationFrom.Value = origin.OrientationFrom.Value;
                    }
                    fetchTarget.Value = origin.FetchTarget;
                    if (origin.Action.HasValue)
                    {
                        action.Value = origin.Action.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.FetchStatement;

            public SqlCursorFetchOrientation OrientationFrom
            {
                get => orientationFrom.Value;
                set => orientationFrom.SetValue(value, this);
            }

            public TBuilder GetOrientationFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlCursorFetchOrientation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlCursorFetchOrientation, TNode, TBuilder>(factory, ref orientationFrom);
            }

            public void SetOrientationFromBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlCursorFetchOrientation
            {
                orientationFrom.SetBuilder((IAstBuilder<SqlCursorFetchOrientation>)builder, this);
            }

            public MemberProxy<SqlCursorFetchOrientation> GetOrientationFromSlot()
            {
                return CreateMemberProxy<Builder, SqlCursorFetchOrientation>(this, builder => ref builder.orientationFrom);
            }

            public SqlFetchTarget FetchTarget
            {
                get => fetchTarget.Value;
                set => fetchTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FetchTarget value can't be null."), this);
            }

            public TBuilder GetFetchTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFetchTarget
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlFetchTarget, TNode, TBuilder>(factory, ref fetchTarget);
            }

            public void SetFetchTargetBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFetchTarget
            {
                fetchTarget.SetBuilder((IAstBuilder<SqlFetchTarget>)builder, this);
            }

            public MemberProxy<SqlFetchTarget> GetFetchTargetSlot()
            {
                return CreateMemberProxy<Builder, SqlFetchTarget>(this, builder => ref builder.fetchTarget);
            }

            public SqlFetchStatementAction Action
            {
                get => action.Value;
                set => action.SetValue(value, this);
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlFetchStatementAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlFetchStatementAction, TNode, TBuilder>(factory, ref action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlFetchStatementAction
            {
                action.SetBuilder((IAstBuilder<SqlFetchStatementAction>)builder, this);
            }

            public MemberProxy<SqlFetchStatementAction> GetActionSlot()
            {
                return CreateMemberProxy<Builder, SqlFetchStatementAction>(this, builder => ref builder.action);
            }

            protected override SqlFetchStatement BuildImpl()
            {
                SqlCursorFetchOrientation builtOrientation = ((IBuilder<SqlCursorFetchOrientation>)orientationFrom.Builder)?.Build() ?? orientationFrom.Value;
                SqlFetchStatementAction builtAction = ((IBuilder<SqlFetchStatementAction>)action.Builder)?.Build() ?? action.Value;

                if (Origin != null)
                {
                    return Origin.Copy(
                        Option.New<SqlCursorFetchOrientation>(builtOrientation),
                        fetchTarget.GetValue(),
                        Option.New<SqlFetchStatementAction>(builtAction),
                        CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.FetchStatement(fetchTarget.GetValue(), builtOrientation, builtAction, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
