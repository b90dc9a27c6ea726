/*
 * Represents an Oracle trigger action node in the AST: the inherited FOR EACH clause, WHEN clause
 * and triggered statement, plus three Oracle-specific optional parts for edition, ordering and
 * enable/disable. Nodes are made through the protected constructors, via Copy, Replace, the
 * Serializer or the nested Builder. Every path handles the six children in one fixed order:
 * ForEach, EditionClause, OrderingClause, EnableDisable, WhenClause, TriggeredStatement. GetSlot,
 * Replace, WriteChildren, CreateObject and Copy all rely on that order, so a change to it must be
 * made in each of them.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraTriggerAction : SqlTriggeredAction, IOraAst
	{
		/// <summary>
		/// The After chain ForEach, EditionClause, OrderingClause, EnableDisable follows the same
		/// order as slots 0 to 3 in GetSlot and the first four values the Serializer writes.
		/// </summary>
		[After("ForEach")]
		public readonly Option<OraTriggerEditionClause> EditionClause;
		[After("EditionClause")]
		public readonly Option<OraTriggerOrderingClause> OrderingClause;
		[After("OrderingClause")]
		public readonly Option<SqlEnableDisableKeyword> EnableDisable;

		public const string NodeName = "TriggerAction";
        /// <summary>
        /// Copied once from OraLanguageServices.InitToken by the static constructor, so reading
        /// this field pulls in the language services' own static initialization first.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created lazily by the Factory property on first access and reused after that.
        /// </summary>
        private static NodeFactory factory;

        static OraTriggerAction()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Forwards with a literal 0 so that the call lands on the protected overload whose only
        /// difference is the trailing int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTriggerAction(Option<SqlForEachTriggeredAction> forEach, Option<OraTriggerEditionClause> editionClause, Option<OraTriggerOrderingClause> orderingClause, Option<SqlEnableDisableKeyword> enableDisable, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement) : this(forEach, editionClause, orderingClause, enableDisable, whenClause, triggeredStatement, 0) { }

        /// <summary>
        /// Reorders the arguments to reach the protected overload that takes the location first,
        /// and passes the location on by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTriggerAction(Option<SqlForEachTriggeredAction> forEach, Option<OraTriggerEditionClause> editionClause, Option<OraTriggerOrderingClause> orderingClause, Option<SqlEnableDisableKeyword> enableDisable, Option<SqlTriggeredWhen> whenClause, SqlTriggeredStatement triggeredStatement, ref LocationInfo locationInfo) : this(ref locationInfo, forEach, editionClause, orderingClause, enableDisable, whenClause, triggeredStatement) { }

        /// <summary>
        /// The unused int parameter only separates this overload's signature from the others, and
        /// the base receives 0 in the same position; no null check is made here, which lets
        /// CreateObject rebuild stored nodes directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerAction(
            Option<SqlForEachTriggeredAction> forEach,
            Option<OraTriggerEditionClause> editionClause,
            Option<OraTriggerOrderingClause> orderingClause,
            Option<SqlEnableDisableKeyword> enableDisable,
            Option<SqlTriggeredWhen> whenClause,
            SqlTriggeredStatement triggeredStatement,
            int __filler) :
			base(forEach, whenClause, triggeredStatement, 0)
		{
            // The discard reads the static field, so the static constructor, and with it
            // OraLanguageServices' initialization, has run before the node is used; every
            // constructor repeats this.
            _ = InitToken;
            this.EditionClause = editionClause;
			this.OrderingClause = orderingClause;
			this.EnableDisable = enableDisable;
		}

        [ExcludeFromCodeCoverage]
		protected OraTriggerAction(
			ref LocationInfo locationInfo,
			Option<SqlForEachTriggeredAction> forEach,
			Option<OraTriggerEditionClause> editionClause,
			Option<OraTriggerOrderingClause> orderingClause,
			Option<SqlEnableDisableKeyword> enableDisable,
			Option<SqlTriggeredWhen> whenClause,
			SqlTriggeredStatement triggeredStatement) :
			base(ref locationInfo, forEach, whenClause, triggeredStatement)
		{
            _ = InitToken;
            this.EditionClause = editionClause;
			this.OrderingClause = orderingClause;
			this.EnableDisable = enableDisable;
		}

        /// <summary>
        /// Builds a node that carries a location and an error flag from the caller; the
        /// Oracle-specific Option fields stay at their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTriggerAction(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text; NodeFactory uses it when a trigger action can't be parsed
        /// into its parts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTriggerAction(Sequence<PlainAtom> text)
			: base(text)
		{
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error (isError: true); NodeFactory uses it for error nodes
        /// that have only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTriggerAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraTriggerAction(PlainAtom node)
			: base(node)
		{
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.TriggerAction;

        /// <summary>
        /// Throws ArgumentNullException naming TriggeredStatement when that argument is null, and
        /// otherwise returns true; the four Option parts and WhenClause are never checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlTriggeredStatement triggeredStatement)
        {
            string memberName =
                null == triggeredStatement ? "TriggeredStatement" :
                null;
            if (memberName != null) throw new ArgumentNullException(memberName, "OraTriggerAction must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			// Each block takes one slot and then subtracts 1 from the index, so the slots are
			// tried in order. For example, index 3 falls past ForEach, EditionClause and
			// OrderingClause, reaches 0 at the fourth block and fills EnableDisable.
			switch (index)
			{
				case 0: return this.ForEach.Fill(ref slot);
			}
			index -= 1;
			switch (index)
			{
				case 0: return this.EditionClause.Fill(ref slot);
			}
			index -= 1;
			switch (index)
			{
				case 0: return this.OrderingClause.Fill(ref slot);
			}
			index -= 1;
			switch (index)
			{
				case 0: return this.EnableDisable.Fill(ref slot);
			}
			index -= 1;
			switch (index)
			{
				case 0: return this.WhenClause.Fill(ref slot);
			}
			index -= 1;
			switch (index)
			{
				// TriggeredStatement is the only required member, so it fills the slot directly,
				// without an Option.
				case 0: return slot.Fill(this.TriggeredStatement);
			}
			// Reached for any index outside 0 to 5, negatives included, because no case then
			// matches 0.
			throw new ArgumentException("Index out of bounds");
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<OraTriggerAction, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null nullable argument keeps the current value. Any Option passed in, even an empty
        /// one, replaces it, so Copy(whenClause: default) removes the WHEN clause.
        /// TriggeredStatement can't be cleared, because null falls back to the current statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTriggerAction Copy(
            Option<SqlForEachTriggeredAction>? forEach = null,
            Option<OraTriggerEditionClause>? editionClause = null,
            Option<OraTriggerOrderingClause>? orderingClause = null,
            Option<SqlEnableDisableKeyword>? enableDisable = null,
            Option<SqlTriggeredWhen>? whenClause = null,
            SqlTriggeredStatement triggeredStatement = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var copyOfT = OraEmit.Instance.CreateTriggerAction(
                forEach: forEach.HasValue ? forEach.Value : ForEach,
                editionClause: editionClause.HasValue ? editionClause.Value : EditionClause,
                orderingClause: orderingClause.HasValue ? orderingClause.Value : OrderingClause,
                enableDisable: enableDisable.HasValue ? enableDisable.Value : EnableDisable,
                whenClause: whenClause.HasValue ? whenClause.Value : WhenClause,
                triggeredStatement: triggeredStatement ?? TriggeredStatement)
;
            // Records the copy against this node with the given token source; BuildImpl passes the
            // builder's CopyTrackerToken here.
            TrackCopy(copyOfT, trackerTokenSource);
            return copyOfT;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
		{
            // Applies the replacer context to each child in slot order and builds a new node from
            // the results, so any child the context changes produces a new parent.
            return OraEmit.Instance.CreateTriggerAction
            (
                  ctx.Apply(this.ForEach)
                , ctx.Apply(this.EditionClause)
                , ctx.Apply(this.OrderingClause)
                , ctx.Apply(this.EnableDisable)
                , ctx.Apply(this.WhenClause)
                , ctx.Apply(this.TriggeredStatement));

        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services=> OraLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTriggerAction, Builder>
        {
            /// <summary>
            /// Location-only error nodes go through the constructor that forces isError to true.
            /// </summary>
            protected override OraTriggerAction CreateErrorNode(ref LocationInfo location)
            {
                return new OraTriggerAction(ref location);
            }

            protected override OraTriggerAction CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraTriggerAction(text);
			}
			public override Builder CreateBuilder(OraTriggerAction node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Fixed value returned by Serializer.Key.
		/// </summary>
		private const Int64 uniqueKey = 639276723778979905L;
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraTriggerAction>
		{
			public override Int64 Key => uniqueKey;

			protected override void WriteChildren(OraTriggerAction node, SerializerContext ctx)
			{
				// The write order here must match the read order in CreateObject, because values
				// are read back by position and carry no names.
				node.ForEach.Serialize(ctx);
			    node.EditionClause.Serialize(ctx);
			    node.OrderingClause.Serialize(ctx);
			    node.EnableDisable.Serialize(ctx);
			    node.WhenClause.Serialize(ctx);
			    ctx.Write(node.TriggeredStatement);
            }

			protected override OraTriggerAction CreateObject(SerializerContext ctx)
			{
				var forEach = Option<SqlForEachTriggeredAction>.Read(ctx);
				var editionClause = Option<OraTriggerEditionClause>.Read(ctx);
				var orderingClause = Option<OraTriggerOrderingClause>.Read(ctx);
				var enableDisable = Option<SqlEnableDisableKeyword>.Read(ctx);
				var whenClause = Option<SqlTriggeredWhen>.Read(ctx);
				// The statement was written with ctx.Write, not through an Option, so it is read
				// back as a single object and cast.
				var triggeredStatement = (SqlTriggeredStatement)ctx.Read();
				// Uses the __filler overload, which makes no null check, so a stored node is
				// rebuilt as written.
				return new OraTriggerAction(forEach, editionClause, orderingClause, enableDisable, whenClause, triggeredStatement, __filler: 0);
			}
		}

        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraTriggerAction>
		{
			/// <summary>
			/// Each Member holds either a plain value or a child builder; BuildImpl prefers the
			/// child builder's Build result when one is set.
			/// </summary>
			private BaseBuilder.Member<SqlForEachTriggeredAction> forEach;
			public SqlForEachTriggeredAction ForEach { get => forEach.Value; set => forEach.SetValue(value, this); }
			public TBuilder GetForEachBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlForEachTriggeredAction where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref forEach); }
			public void SetForEachBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlForEachTriggeredAction { forEach.SetBuilder(builder, this); }
			public MemberProxy<SqlForEachTriggeredAction> GetForEachSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.forEach);

			private BaseBuilder.Member<OraTriggerEditionClause> editionClause;
			public OraTriggerEditionClause EditionClause { get => editionClause.Value; set => editionClause.SetValue(value, this); }
			public TBuilder GetEditionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTriggerEditionClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref editionClause); }
			public void SetEditionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTriggerEditionClause { editionClause.SetBuilder(builder, this); }
			public MemberProxy<OraTriggerEditionClause> GetEditionClauseSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.editionClause);

			private BaseBuilder.Member<OraTriggerOrderingClause> orderingClause;
			public OraTriggerOrderingClause OrderingClause { get => orderingClause.Value; set => orderingClause.SetValue(value, this); }
			public TBuilder GetOrderingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraTriggerOrderingClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref orderingClause); }
            /// <summary>
            /// Convenience overload that gets the ordering-clause builder from
            /// OraTriggerOrderingClause's own factory.
            /// </summary>
            public OraTriggerOrderingClause.Builder GetOrderingClauseBuilder() { return GetOrderingClauseBuilder(OraTriggerOrderingClause.Factory); }
            public void SetOrderingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraTriggerOrderingClause { orderingClause.SetBuilder(builder, this); }
			public MemberProxy<OraTriggerOrderingClause> GetOrderingClauseSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.orderingClause);

			/// <summary>
			/// Unlike the others, this member is a plain field with no child builder, so its setter
			/// only stores the value and marks the builder as modified.
			/// </summary>
			private SqlEnableDisableKeyword enableDisable;
			public SqlEnableDisableKeyword EnableDisable { get => enableDisable; set { enableDisable = value; SetModified(); } }

			private BaseBuilder.Member<SqlTriggeredWhen> whenClause;
			public SqlTriggeredWhen WhenClause { get => whenClause.Value; set => whenClause.SetValue(value, this); }
			public TBuilder GetWhenClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTriggeredWhen where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref whenClause); }
			public void SetWhenClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTriggeredWhen { whenClause.SetBuilder(builder, this); }
			public MemberProxy<SqlTriggeredWhen> GetWhenClauseSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.whenClause);

			private BaseBuilder.Member<SqlTriggeredStatement> triggeredStatement;
			/// <summary>
			/// Rejects null at once; the other members accept null, which means absent.
			/// </summary>
			public SqlTriggeredStatement TriggeredStatement { get => triggeredStatement.Value; set => triggeredStatement.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(TriggeredStatement)} value can't be null."), this); }
			public TBuilder GetTriggeredStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlTriggeredStatement where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref triggeredStatement); }
			public void SetTriggeredStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTriggeredStatement { triggeredStatement.SetBuilder(builder, this); }
			public MemberProxy<SqlTriggeredStatement> GetTriggeredStatementSlot() => CreateMemberProxy(this, (Builder builder) => ref builder.triggeredStatement);

			public Builder(OraTriggerAction origin = null)
				: base(origin)
			{
				// Only Options that hold a value are copied, so absent parts stay unset.
				// TriggeredStatement is copied unconditionally because the node always has one.
				if (origin != null)
				{
					if (origin.ForEach.HasValue) forEach.Value = origin.ForEach.Value;
					if (origin.EditionClause.HasValue) editionClause.Value = origin.EditionClause.Value;
					if (origin.OrderingClause.HasValue) orderingClause.Value = origin.OrderingClause.Value;
					if (origin.EnableDisable.HasValue) enableDisable = origin.EnableDisable.Value;
					if (origin.WhenClause.HasValue) whenClause.Value = origin.WhenClause.Value;
							triggeredStatement.Value = origin.TriggeredStatement;
				}
			}

            /// <summary>
            /// Must match AstType on the node, as both return OraConstants.TriggerAction.
            /// </summary>
            public override Int32 TypeId => OraConstants.TriggerAction;

			protected override OraTriggerAction BuildImpl()
			{
                // When the builder started from an existing node, the result is a Copy of that
                // node. Every Option is passed as a value, so Copy's keep-current fallback never
                // applies and the builder's state wins, including nulls that become empty Options.
                if (Origin != null)
                { //Don't verify.
                    return Origin.Copy(
                          Option.New(forEach.Builder?.Build() ?? forEach.Value)
                        , Option.New(editionClause.Builder?.Build() ?? editionClause.Value)
                        , Option.New(orderingClause.Builder?.Build() ?? orderingClause.Value)
                        , enableDisable
                        , Option.New(whenClause.Builder?.Build() ?? whenClause.Value)
                        , triggeredStatement.GetValue()
                        , CopyTrackerToken
                        );
                }
                try
                {
                    // New nodes go through OraEmit.TriggerAction, which takes the required
                    // statement first. Each optional member uses its child builder's result when
                    // present and the stored value otherwise.
                    return OraEmit.Instance.TriggerAction(
                          triggeredStatement.GetValue()
                        , forEach.Builder?.Build() ?? forEach.Value
                        , editionClause.Builder?.Build() ?? editionClause.Value
                        , orderingClause.Builder?.Build() ?? orderingClause.Value
                        , enableDisable
                        , whenClause.Builder?.Build() ?? whenClause.Value
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // A null required member, such as an unset TriggeredStatement, surfaces here
                    // and is turned into the builder's missing-member exception instead of a bare
                    // ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
