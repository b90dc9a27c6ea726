/*
 * Defines an AST node derived from SqlAlterTableAction with four children in fixed order: a
 * keyword, an opening punctuator, a table option and a closing punctuator. It has the same slot,
 * copy, replace, serialization and builder support as the neighbouring node types. Construction
 * checks all four children before storing them, except on the serializer and error-node paths.
 * Copy and the Builder change only the table option, and Copy reuses the other three from the
 * current node. GetSlot, WriteChildren and CreateObject all use the order Set, Lpar, AlterOption,
 * Rpar, which must stay the same in all three.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;

    [ExcludeFromCodeCoverage]
    public class TSqlSetAlterTableAction : SqlAlterTableAction
    {
        /// <summary>
        /// Children in slot order 0 to 3. The validating constructors guarantee that all four are
        /// non-null.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly SqlPunctuator Lpar;
        public readonly TSqlTableOption AlterOption;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "SetAlterTableAction";
		private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723842081211L;

        static TSqlSetAlterTableAction()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }
        
        /// <summary>
        /// The conditional always forwards set, because MemberValidation either throws or returns
        /// true. It only makes the check run before chaining.
        /// </summary>
        internal TSqlSetAlterTableAction(SqlKeyword set, SqlPunctuator lpar, TSqlTableOption alterOption, SqlPunctuator rpar) : this(MemberValidation(set, lpar, alterOption, rpar) ? set : null, lpar, alterOption, rpar, 0)
        {
        }

        /// <summary>
        /// Checks in the order Set, Lpar, AlterOption, Rpar and reports only the first null. For
        /// example, if set is present but lpar and rpar are both null, the exception names Lpar.
        /// </summary>
        private static bool MemberValidation(SqlKeyword set, SqlPunctuator lpar, TSqlTableOption alterOption, SqlPunctuator rpar)
        {
            string paramName = set == null ? "Set" : lpar == null ? "Lpar" : alterOption == null ? "AlterOption" : rpar == null ? "Rpar" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "TSqlSetAlterTableAction must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Unvalidated constructor, chosen by the trailing int; the serializer uses it.
        /// </summary>
        protected TSqlSetAlterTableAction(SqlKeyword set, SqlPunctuator lpar, TSqlTableOption alterOption, SqlPunctuator rpar, int __filler) : base(0)
        {
            _ = InitToken;
            Set = set;
            Lpar = lpar;
            AlterOption = alterOption;
            Rpar = rpar;
        }

        internal TSqlSetAlterTableAction(SqlKeyword set, SqlPunctuator lpar, TSqlTableOption alterOption, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(set, lpar, alterOption, rpar) ? set : null, lpar, alterOption, rpar)
        {
        }

        protected TSqlSetAlterTableAction(ref LocationInfo locationInfo, SqlKeyword set, SqlPunctuator lpar, TSqlTableOption alterOption, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Set = set;
            Lpar = lpar;
            AlterOption = alterOption;
            Rpar = rpar;
        }

        protected TSqlSetAlterTableAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        protected internal TSqlSetAlterTableAction(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node: the error flag is true and all four children are left null.
        /// </summary>
        protected internal TSqlSetAlterTableAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected TSqlSetAlterTableAction(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType => TSqlConstants.SetAlterTableAction;

        /// <summary>
        /// Indexes 0 to 3 follow the declaration order; any other index, including a negative one,
        /// throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Set);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(AlterOption);
                case 3:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 4;
        public static Zenletia.Common.AST.Factory<TSqlSetAlterTableAction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null alterOption keeps the current one. So Copy() with no arguments yields an
        /// equivalent node, with Set, Lpar and Rpar reused as they are.
        /// </summary>
        public TSqlSetAlterTableAction Copy(TSqlTableOption alterOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateSetAlterTableAction(Set, Lpar, alterOption ?? AlterOption, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child passes through the replacer in slot order, then a new node is emitted from
        /// the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSetAlterTableAction(
                ctx.Apply(Set), 
                ctx.Apply(Lpar), 
                ctx.Apply(AlterOption), 
                ctx.Apply(Rpar));
        }

        class NodeFactory : Factory<TSqlSetAlterTableAction, Builder>
        {
            protected override TSqlSetAlterTableAction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSetAlterTableAction(ref location);
            }

            protected override TSqlSetAlterTableAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSetAlterTableAction(text);
            }

            public override Builder CreateBuilder(TSqlSetAlterTableAction node)
            {
                return new Builder(node);
            }

        }

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlSetAlterTableAction>
		{
            public override long Key => uniqueKey;

            /// <summary>
            /// This order must match the casts in CreateObject, which reads Set, Lpar, AlterOption
            /// and Rpar back one at a time.
            /// </summary>
            protected override void WriteChildren(TSqlSetAlterTableAction node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Lpar);
				ctx.Write(node.AlterOption);
				ctx.Write(node.Rpar);
			}

			protected override TSqlSetAlterTableAction CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so each Read call returns the next child
				// in the order written. The filler constructor skips the null check.
				return new TSqlSetAlterTableAction((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (TSqlTableOption)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

        public override LanguageServices Services => TSqlLanguageServices.Instance;

        public class Builder : CompoundBuilder<TSqlSetAlterTableAction>
        {
            /// <summary>
            /// Only the table option is seeded from the origin. The other children stay on the
            /// origin and BuildImpl reuses them from there.
            /// </summary>
            public Builder(TSqlSetAlterTableAction origin = null) : base(origin)
            {
                if (origin != null)
                {
                    alterOption.Value = origin.AlterOption;
                }
            }

            public override int TypeId => TSqlConstants.SetAlterTableAction;

            public TSqlTableOption AlterOption
            {
                get { return alterOption.Value; }
                // Null is rejected as soon as it is set.
                set { alterOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AlterOption value can't be null."), this); }
            }

            public TBuilder GetAlterOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlTableOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref alterOption);

            public void SetAlterOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlTableOption =>
                this.alterOption.SetBuilder(builder, this);

            public MemberProxy<TSqlTableOption> GetAlterOptionSlot() => CreateMemberProxy(this, (builder) => ref builder.alterOption);

            private Member<TSqlTableOption> alterOption;

            /// <summary>
            /// With an origin, builds by copying it with the current option and the copy tracker
            /// token, which keeps the origin's keyword and punctuators. Without an origin, only the
            /// option and the builder's Comments are passed to TSqlEmit, and an
            /// ArgumentNullException raised there becomes the missing-member exception.
            /// </summary>
            protected override TSqlSetAlterTableAction BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(alterOption.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.SetAlterTableAction(
                        alterOption.GetValue(), Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
