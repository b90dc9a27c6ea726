/*
 * Builds the Sybase TOP clause node, which adds an optional START AT member to the inherited T-SQL
 * top clause. The public-facing internal constructors first check that Top and Expression are
 * non-null and then hand over to protected constructors, which also serve the serializer and
 * error-node paths. The member order Top, Expression, Percent, WithTies, StartAt is shared by
 * GetSlot, Replace and the Serializer, so all three must change together. The nested Builder
 * gathers edits and, in BuildImpl, either copies its origin node or emits a fresh node through
 * SyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Sybase.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class SyTopClause : TSqlTopClause, ISyAst
    {
        /// <summary>
        /// StartAt is the only member this type adds and occupies slot 4; an absent START AT is an
        /// empty Option.
        /// </summary>
        [Last]
        public readonly Option<SyStartAt> StartAt;
        public const string NodeName = "TopClause";
        /// <summary>
        /// Assigned in the static constructor from SyLanguageServices.InitToken, so
        /// SyLanguageServices is initialized before any instance exists; each constructor reads the
        /// field and discards the value.
        /// </summary>
        static readonly Nil InitToken;
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes top
        /// through. Because it sits in the constructor initializer, the check runs before the base
        /// constructor. The trailing 0 selects the overload that takes __filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyTopClause (TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies, Option<SyStartAt> startAt) : this (MemberValidation (top, expression) ? top : null, expression, percent, withTies, startAt, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (TSqlKeyword top, SqlExpr expression)
        {
            // Top is checked first, so if both Top and Expression are null the exception names
            // "Top".
            string argName = top == null ? "Top" : expression == null ? "Expression" : null;
            if (argName != null) throw new ArgumentNullException (argName, "SyTopClause must not contain null members.");
            return true;
        }
        /// <summary>
        /// Does no null check; Serializer.CreateObject uses this overload so that deserialized
        /// nodes are rebuilt without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyTopClause (TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies, Option<SyStartAt> startAt, int __filler) : base (top, expression, percent, withTies, 0)
        {
            var _ = InitToken;
            StartAt = startAt;
        }
        [ExcludeFromCodeCoverage]
        internal SyTopClause (TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies, Option<SyStartAt> startAt, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation (top, expression) ? top : null, expression, percent, withTies, startAt)
        {
        }
        /// <summary>
        /// Same as the validated location overload, but the location parameter comes first so that
        /// its signature differs from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyTopClause (ref LocationInfo locationInfo, TSqlKeyword top, SqlExpr expression, Option<SqlKeyword> percent, Option<SqlWithTies> withTies, Option<SyStartAt> startAt) : base (ref locationInfo, top, expression, percent, withTies)
        {
            var _ = InitToken;
            StartAt = startAt;
        }
        [ExcludeFromCodeCoverage]
        protected SyTopClause (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
            var _ = InitToken;
        }
        /// <summary>
        /// Error node built from raw text atoms; StartAt is left as the default Option.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyTopClause (Sequence<PlainAtom> text) : base (text)
        {
            var _ = InitToken;
        }
        /// <summary>
        /// Error node that has only a location; it always passes isError true and is used by
        /// NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyTopClause (ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected SyTopClause (PlainAtom node) : base (node)
        {
            var _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => SyConstants.TopClause;

        /// <summary>
        /// Maps slot index to member: 0 Top, 1 Expression, 2 Percent, 3 WithTies, 4 StartAt. The
        /// Option members fill the slot through Option.Fill, which receives the slot by reference.
        /// The number of cases must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill (Top);
                case 1:
                    return slot.Fill (Expression);
                case 2:
                    var fetched2 = Percent; return fetched2.Fill (ref slot);
                case 3:
                    var fetched3 = WithTies; return fetched3.Fill (ref slot);
                case 4:
                    return StartAt.Fill (ref slot);
                default:
                    // Any index outside 0 to 4 ends here.
                    throw new ArgumentException ("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;
        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SyTopClause, Builder> Factory => factory ?? (factory = new NodeFactory ());
        /// <summary>
        /// Top is always reused from this node; an argument left null keeps the current member. For
        /// percent, true gives the Percent keyword, false removes it and null keeps the current
        /// value. For withTies and startAt, passing Option.Empty clears the member, while null
        /// keeps it. For example, Copy(percent: false) on a TOP 10 PERCENT clause yields TOP 10
        /// with the other members unchanged. The result is then registered with TrackCopy using the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyTopClause Copy (SqlExpr expression = null, bool? percent = null, Option<SqlWithTies>? withTies = null, Option<SyStartAt>? startAt = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SyTopClause __result;
            __result = SyEmit.Instance.CreateTopClause (Top, expression ?? Expression, percent.HasValue ? percent.Value ? Option.New ((SqlKeyword)Miberia.AnsiSql.AST.Keyword.Percent) : Option.Empty : Percent, withTies.HasValue ? withTies.Value : WithTies, startAt.HasValue ? startAt.Value : StartAt);
            TrackCopy (__result, trackerTokenSource);
            return __result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateTopClause (ctx.Apply (Top), ctx.Apply (Expression), ctx.Apply (Percent), ctx.Apply (WithTies), ctx.Apply (StartAt));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SyLanguageServices.Instance;
        static SyTopClause ()
        {
            InitToken = SyLanguageServices.InitToken;
        }
        /// <summary>
        /// Error nodes come from a location or from raw text, and CreateBuilder wraps an existing
        /// node as the builder's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SyTopClause, Builder>
        {
            protected override SyTopClause CreateErrorNode (ref LocationInfo location) => new SyTopClause (ref location);

            protected override SyTopClause CreateErrorNode (Sequence<PlainAtom> text) => new SyTopClause (text);

            public override Builder CreateBuilder (SyTopClause node) => new Builder (node);
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate and identified by Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyTopClause>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes the members in slot order, and CreateObject reads them back in that same
            /// order; the two must stay aligned.
            /// </summary>
            protected override void WriteChildren (SyTopClause node, SerializerContext ctx)
            {
                ctx.Write (node.Top);
                ctx.Write (node.Expression);
                var fetched = node.Percent;
                fetched.Serialize (ctx);
                var fetched1 = node.WithTies;
                fetched1.Serialize (ctx);
                node.StartAt.Serialize (ctx);
            }
            protected override SyTopClause CreateObject (SerializerContext ctx)
            {
                return new SyTopClause ((TSqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlKeyword>.Read (ctx), Option<SqlWithTies>.Read (ctx), Option<SyStartAt>.Read (ctx), 0);
            }
        }
        /// <summary>
        /// Fixed serializer key; it must stay stable for stored data to read back.
        /// </summary>
        const long uniqueKey = 639276723919742804L;
        /// <summary>
        /// Holds Expression, Percent, WithTies and StartAt, but not Top; a node built from an
        /// origin reuses the origin's Top through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyTopClause>
        {
            Member<SqlExpr> expression;
            /// <summary>
            /// Null means no PERCENT, and true means PERCENT is present.
            /// </summary>
            bool? percent;
            Member<SqlWithTies> withTies;
            Member<SyStartAt> startAt;
            public Builder (SyTopClause origin = null) : base (origin)
            {
                if (origin != null)
                {
                    expression.Value = origin.Expression;
                    // Stores true only when the origin has PERCENT; otherwise percent stays null.
                    // For a TOP 5 PERCENT origin percent becomes true, and for TOP 5 it stays
                    // null.
                    if (origin.Percent.HasValue) percent = origin.Percent.HasValue;
                    if (origin.WithTies.HasValue) withTies.Value = origin.WithTies.Value;
                    if (origin.StartAt.HasValue) startAt.Value = origin.StartAt.Value;
                }
            }
            public override int TypeId => SyConstants.TopClause;

            public SqlExpr Expression
            {
                get
                {
                    return expression.Value;
                }
                set
                {
                    // Expression rejects null, unlike the WithTies and StartAt setters, which
                    // accept it.
                    expression.SetValue (value ?? throw new ArgumentNullException (nameof (value), "Expression value can't be null."), this);
                }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder (factory, ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expression.SetBuilder ((IAstBuilder<SqlExpr>)builder, this);
            }
            public MemberProxy<SqlExpr> GetExpressionSlot()
            {
                return CreateMemberProxy (this, static ref_ => ref ref_.expression);
            }
            public bool? Percent
            {
                get
                {
                    return percent;
                }
                set
                {
                    percent = value;
                    // Percent is a plain field rather than a Member, so the modification has to be
                    // flagged here by hand.
                    SetModified ();
                }
            }

            public SqlWithTies WithTies
            {
                get
                {
                    return withTies.Value;
                }
                set
                {
                    withTies.SetValue (value, this);
                }
            }

            public TBuilder GetWithTiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWithTies where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder (factory, ref withTies);
            }
            public void SetWithTiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlWithTies
            {
                withTies.SetBuilder ((IAstBuilder<SqlWithTies>)builder, this);
            }
            public MemberProxy<SqlWithTies> GetWithTiesSlot()
            {
                return CreateMemberProxy (this, static ref_ => ref ref_.withTies);
            }
            public SyStartAt StartAt
            {
                get
                {
                    return startAt.Value;
                }
                set
                {
                    startAt.SetValue (value, this);
                }
            }

            public TBuilder GetStartAtBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SyStartAt where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder (factory, ref startAt);
            }
            public void SetStartAtBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SyStartAt
            {
                startAt.SetBuilder ((IAstBuilder<SyStartAt>)builder, this);
            }
            public MemberProxy<SyStartAt> GetStartAtSlot()
            {
                return CreateMemberProxy (this, static ref_ => ref ref_.startAt);
            }
            /// <summary>
            /// When an origin exists, a child builder's result takes precedence over the stored
            /// member value. Both values are always wrapped in Option.New, so Copy never falls back
            /// to the origin's own WithTies and StartAt; the builder's values, which were seeded
            /// from the origin, decide instead. Without an origin the node is emitted directly
            /// together with the collected comments.
            /// </summary>
            protected override SyTopClause BuildImpl()
            {
                var __orig = Origin;
                if (__orig != null)
                {
                    return __orig.Copy (expression.GetValue (), percent, Option.New (withTies.Builder?.Build () ?? withTies.Value), Option.New (startAt.Builder?.Build () ?? startAt.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SyEmit.Instance.TopClause (expression.GetValue (), percent, (withTies.Builder?.Build () ?? withTies.Value), (startAt.Builder?.Build () ?? startAt.Value), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // An ArgumentNullException from emission, for example when Expression was
                        // never set, is turned into the builder's missing-member exception.
                        throw GetMissingMemberException (ex);
                    }
                }
            }
        }
    }
}
