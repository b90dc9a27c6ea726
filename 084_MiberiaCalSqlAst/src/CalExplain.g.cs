using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Cal.Sql.Ast
{
    public class CalExplain : SqlExplain
    {

        // Token holder.
        private static readonly Nil InitToken = CalLanguageServices.InitToken;

        private static NodeFactory factory;

        [AfterAttribute("Explain")]
        public readonly Option<CalKeyword> Plan; // CalKeyword

        [AfterAttribute("Plan")]
        public readonly Option<SqlKeyword> For;

        public const string NodeName = "Explain";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal CalExplain(SqlKeyword explain, Option<CalKeyword> plan, Option<SqlKeyword> @for, ISqlStatement statement)
            : this(MemberValidation(explain, statement) ? explain : null, /* base argument */
                  plan, @for, statement, /* extended arguments */
                  0)
        {	// delegating to 0 validates members, leaving the control of explicitness of the ctor to this overload

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        static bool MemberValidation(SqlKeyword explain, ISqlStatement statement)
        {
            var entryWithError = explain == null ? NodeName : statement == null ? "Statement" : null;
            if (entryWithError != null)
                throw new ArgumentNullException(entryWithError, "CalExplain must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected CalExplain(SqlKeyword explain, Option<CalKeyword> plan, Option<SqlKeyword> @for, ISqlStatement statement, int __filler /** filler argument, just to differenciate the ctor overloads, acts as placeholder for LocationInfo **/)
            : base(explain, statement, 0)
        {
            var _ = InitToken; // touch static token.
            Plan = plan;
            For = @for;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal CalExplain(SqlKeyword explain, Option<CalKeyword> plan, Option<SqlKeyword> @for, ISqlStatement statement, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(explain, statement) ? explain : null, /* base argument */
                  plan, @for, statement)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected CalExplain(ref LocationInfo locationInfo, SqlKeyword explain, Option<CalKeyword> plan, Option<SqlKeyword> @for, ISqlStatement statement) : base(ref locationInfo, explain, statement)
        {
            var _ = InitToken; // touch static token.
            Plan = plan;
            For = @for;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected CalExplain(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            var _ = InitToken; // touch static token.
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal CalExplain(Sequence<PlainAtom> text) : base(text)
        {
            var _ = InitToken; // touch static token.
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal CalExplain(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var _ = InitToken; // touch static token.
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected CalExplain(PlainAtom node) : base(node)
        {
            var _ = InitToken; // touch static token.
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get { return CalConstants.Explain; }
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Explain);
                case 1: return Plan.Fill(ref slot);
                case 2: return For.Fill(ref slot);
                case 3: return slot.Fill(Statement);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount { get { return 4; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<CalExplain, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Factory<CalExplain, Builder>
        {
            protected override CalExplain CreateErrorNode(ref LocationInfo location)
            {
                return new CalExplain(ref location);
            }

            protected override CalExplain CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new CalExplain(text);
            }

            public override Builder CreateBuilder(CalExplain node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<CalExplain>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(CalExplain node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Explain);
                node.Plan.Serialize(ctx);
                node.For.Serialize(ctx);
                ctx.Write<ISqlStatement>(node.Statement);
            }

            protected override CalExplain CreateObject(SerializerContext ctx)
            {
                return new CalExplain((SqlKeyword)ctx.Read(),
                    Zenletia.Common.AST.Option<CalKeyword>.Read(ctx),
                    Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx),
                    (ISqlStatement)ctx.Read(),
                    /*********** specialize ctor **********/ 0);
            }
        }

        const long uniqueKey = 639276723716856797L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public CalExplain Copy(bool? plan = default(bool?), bool? @for = default(bool?), ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            CalExplain _clone;
            _clone = CalEmit.Instance.CreateExplain(Explain, plan.HasValue ? (plan.Value ? ((Option<CalKeyword>)((CalKeyword)Keyword.Plan)) : ((Option<CalKeyword>)(Option.Empty))) : Plan, @for.HasValue ? (@for.Value ? ((Option<SqlKeyword>)((SqlKeyword)Miberia.AnsiSql.AST.Keyword.For)) : ((Option<SqlKeyword>)(Option.Empty))) : For, statement ?? Statement);
            TrackCopy(_clone, trackerTokenSource);
            return _clone;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return CalEmit.Instance.CreateExplain(ctx.Apply(Explain), ctx.Apply(Plan), ctx.Apply(For), ctx.Apply(Statement));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public override LanguageServices Services
        {
            get
            {
                return CalLanguageServices.Instance;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<CalExplain>
        {
            private bool? plan;
            private bool? @for;
            private BaseBuilder.Member<ISqlStatement> statement;

            public Builder(CalExplain origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Plan.HasValue)
                    {
                        plan = new bool?(origin.Plan.HasValue);
                    }
                    if (origin.For.HasValue)
                    {
                        @for = new bool?(origin.For.HasValue);
                    }
                    statement.Value = (ISqlStatement)(origin.Statement);
                }
            }

            public override int TypeId => CalConstants.Explain;

            public bool? Plan
            {
                get
                {
                    return plan;
                }
                set
                {
                    plan = value;
                    SetModified();
                }
            }

            public bool? For
            {
                get
                {
                    return @for;
                }
                set
                {
                    @for = value;
                    SetModified();
                }
            }

            public ISqlStatement Statement
            {
                get
                {
                    return statement.Value;
                }
                set
                {
                    statement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null."), this);
                }
            }


            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<ISqlStatement, TNode, TBuilder>(factory, ref statement);
            }
            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement {
                statement.SetBuilder(builder, this);
            }
            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
                return CreateMemberProxy<Builder,ISqlStatement>(this, static builder => ref builder.statement);
            }

            protected override CalExplain BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(plan, @for, statement.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return CalEmit.Instance.Explain(statement.GetValue(), plan, @for, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }







    }

}
