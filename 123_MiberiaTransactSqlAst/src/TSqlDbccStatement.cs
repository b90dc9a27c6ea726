/*
 * Models a T-SQL DBCC statement as an immutable syntax-tree node. It holds the DBCC keyword, a
 * command name, an optional argument list and an optional WITH clause. Nodes come from the
 * constructors, the shared Factory or the nested Builder, and Copy and Replace make new nodes
 * through TSqlEmit instead of changing fields. Tree walkers read the four children by position
 * through GetSlot and SlotCount, and the nested Serializer writes and reads them in that same
 * order. The Builder edits everything except the keyword, which it carries over from its origin
 * node when it has one.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Transact.Sql.Ast
{
    [Category("DATABASE CONSOLE COMMANDS", true, false)]
    public class TSqlDbccStatement : SqlStat, ISqlTopLevelStatement, ITSqlAst, IDynamicGrammarElement
    {
        public readonly TSqlKeyword Dbcc;
        public readonly SqlExprName CommandName;
        public readonly Option<SqlArgumentList> CommandArgumentList;
        public readonly Option<TSqlDbccWithClause> WithClause;
        public const string NodeName = "DbccStatement";
        private static readonly Nil InitToken;

        /// <summary>
        /// Builds the label from the command name's simple form, so a command named CHECKDB yields
        /// "DBCC CHECKDB". The elementsContext argument is not used.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext) => $"DBCC {this.CommandName.GetName(NameFormat.Simple)}";

        /// <summary>
        /// MemberValidation runs inside the chained constructor call, so a null Dbcc or CommandName
        /// throws before any field is assigned. It either returns true or throws, so the
        /// conditional always passes dbcc through. The two Option members are not checked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal TSqlDbccStatement(TSqlKeyword dbcc, SqlExprName commandName, Option<SqlArgumentList> commandArgumentList, Option<TSqlDbccWithClause> withClause) : this(MemberValidation(dbcc, commandName) ? dbcc : null, commandName, commandArgumentList, withClause, 0) { }
        /// <summary>
        /// Checks Dbcc before CommandName and throws ArgumentNullException naming the first null
        /// member.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private static bool MemberValidation(TSqlKeyword dbcc, SqlExprName commandName) { if (dbcc == null) { throw new ArgumentNullException("Dbcc", "TSqlDbccStatement must not contain null members."); } if (commandName == null) { throw new ArgumentNullException("CommandName", "TSqlDbccStatement must not contain null members."); } return true; }
        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the internal one
        /// with the same members, and the serializer calls it directly. The discarded read of
        /// InitToken ties construction to the static field that the static constructor fills.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccStatement(TSqlKeyword dbcc, SqlExprName commandName, Option<SqlArgumentList> commandArgumentList, Option<TSqlDbccWithClause> withClause, int __filler) : base(0) { _ = InitToken; Dbcc = dbcc; CommandName = commandName; CommandArgumentList = commandArgumentList; WithClause = withClause; }
        /// <summary>
        /// Runs the same null checks as the location-free overload, then passes the source location
        /// to the base along with the members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] internal TSqlDbccStatement(TSqlKeyword dbcc, SqlExprName commandName, Option<SqlArgumentList> commandArgumentList, Option<TSqlDbccWithClause> withClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dbcc, commandName) ? dbcc : null, commandName, commandArgumentList, withClause) { }
        /// <summary>
        /// Passing false as the error flag marks a well-formed node with a known location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccStatement(ref LocationInfo locationInfo, TSqlKeyword dbcc, SqlExprName commandName, Option<SqlArgumentList> commandArgumentList, Option<TSqlDbccWithClause> withClause) : base(ref locationInfo, false) { _ = InitToken; Dbcc = dbcc; CommandName = commandName; CommandArgumentList = commandArgumentList; WithClause = withClause; }
        /// <summary>
        /// Lets subclasses choose the error flag; the four members stay unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        /// <summary>
        /// Error node built from raw text atoms; all members remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal TSqlDbccStatement(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <summary>
        /// Error node with a location: the base gets isError true and all four members remain null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected internal TSqlDbccStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected TSqlDbccStatement(PlainAtom node) : base(node) { _ = InitToken; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int AstType { get { return TSqlConstants.DbccStatement; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Positions 0 to 3 fix the child order seen by tree walkers: keyword, name, arguments,
            // WITH clause. SlotCount must stay in step with this switch, and any other index
            // throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Dbcc);
                case 1: return slot.Fill(CommandName);
                // Optional children fill through their Option rather than slot.Fill, so an absent
                // argument list or WITH clause is handled by Option.Fill.
                case 2: return CommandArgumentList.Fill(ref slot);
                case 3: return WithClause.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] protected override int SlotCount { get { return 4; } }
        /// <summary>
        /// Supplies error nodes and builders to the generic factory; both error overloads produce
        /// nodes with no members set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] private class NodeFactory : Factory<TSqlDbccStatement, Builder> { protected override TSqlDbccStatement CreateErrorNode(ref LocationInfo location) { return new TSqlDbccStatement(ref location); } protected override TSqlDbccStatement CreateErrorNode(Sequence<PlainAtom> text) { return new TSqlDbccStatement(text); } public override Builder CreateBuilder(TSqlDbccStatement node) { return new Builder(node); } }

        private static NodeFactory factory;
        /// <summary>
        /// Creates the factory on first access and returns the same instance afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public static Factory<TSqlDbccStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlDbccStatement Copy(SqlExprName commandName = null, Option<SqlArgumentList>? commandArgumentList = null, Option<TSqlDbccWithClause>? withClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Dbcc is always taken from this node, and a null commandName keeps the current one.
            // For the nullable Option parameters, null keeps the current value, while any supplied
            // Option replaces it. So passing an Option without a value removes an existing WITH
            // clause.
            var copy = TSqlEmit.Instance.CreateDbccStatement(this.Dbcc, commandName ?? this.CommandName, commandArgumentList.HasValue ? commandArgumentList.Value : this.CommandArgumentList, withClause.HasValue ? withClause.Value : this.WithClause);
            // Records the copy relation through the tracker token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, every child goes through the replacer context, the keyword included, so a
        /// replacement for the keyword also takes effect.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { return TSqlEmit.Instance.CreateDbccStatement(ctx.Apply(this.Dbcc), ctx.Apply(this.CommandName), ctx.Apply(this.CommandArgumentList), ctx.Apply(this.WithClause)); }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken forces that type to initialize before any
        /// instance of this node is created.
        /// </summary>
        static TSqlDbccStatement() { InitToken = TSqlLanguageServices.InitToken; }

        // Serialization
        private const long uniqueKey = 639276723842269880L;
        /// <summary>
        /// Writes children in slot order, and CreateObject must read them back in exactly that
        /// order. It uses the filler constructor, so no null checks run on deserialized members.
        /// The Export attribute lets MEF composition find this serializer under the
        /// ISerializerDelegate contract.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage] [Export(typeof(ISerializerDelegate))] internal class Serializer : CompoundSerializer<TSqlDbccStatement> { public override long Key { get { return uniqueKey; } } protected override void WriteChildren(TSqlDbccStatement node, SerializerContext ctx) { ctx.Write(node.Dbcc); ctx.Write(node.CommandName); node.CommandArgumentList.Serialize(ctx); node.WithClause.Serialize(ctx); } protected override TSqlDbccStatement CreateObject(SerializerContext ctx) { return new TSqlDbccStatement((TSqlKeyword)ctx.Read(), (SqlExprName)ctx.Read(), Option<SqlArgumentList>.Read(ctx), Option<TSqlDbccWithClause>.Read(ctx), 0); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDbccStatement>
        {
            /// <summary>
            /// The builder has no keyword member; when it has an origin, the keyword comes from
            /// that node through Copy.
            /// </summary>
            private Member<SqlExprName> commandName;
            private Member<SqlArgumentList> commandArgumentList;
            private Member<TSqlDbccWithClause> withClause;

            /// <summary>
            /// Copies only the optional values that are present, so an origin without a WITH clause
            /// leaves withClause unset.
            /// </summary>
            public Builder(TSqlDbccStatement origin = null) : base(origin) { if (origin != null) { this.commandName.Value = origin.CommandName; if (origin.CommandArgumentList.HasValue) { this.commandArgumentList.Value = origin.CommandArgumentList.Value; } if (origin.WithClause.HasValue) { this.withClause.Value = origin.WithClause.Value; } } }

            public override int TypeId { get { return TSqlConstants.DbccStatement; } }

            /// <summary>
            /// Rejects null for the name, whereas the argument list and WITH clause setters accept
            /// null.
            /// </summary>
            public SqlExprName CommandName { get { return this.commandName.Value; } set { this.commandName.SetValue(value ?? throw new ArgumentNullException("value", "CommandName value can't be null."), this); } }
            public TBuilder GetCommandNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExprName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.commandName); }
            public void SetCommandNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExprName { this.commandName.SetBuilder(builder, this); }
            public MemberProxy<SqlExprName> GetCommandNameSlot() { return CreateMemberProxy(this, (builder) => ref builder.commandName); }
            public SqlArgumentList CommandArgumentList { get { return this.commandArgumentList.Value; } set { this.commandArgumentList.SetValue(value, this); } }
            public TBuilder GetCommandArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlArgumentList where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.commandArgumentList); }
            /// <summary>
            /// Shortcut that uses the argument list's own Factory.
            /// </summary>
            public SqlArgumentList.Builder GetCommandArgumentListBuilder() { return GetCommandArgumentListBuilder(SqlArgumentList.Factory); }
            public void SetCommandArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList { this.commandArgumentList.SetBuilder(builder, this); }
            public MemberProxy<SqlArgumentList> GetCommandArgumentListSlot() { return CreateMemberProxy(this, (builder) => ref builder.commandArgumentList); }
            public TSqlDbccWithClause WithClause { get { return this.withClause.Value; } set { this.withClause.SetValue(value, this); } }
            public TBuilder GetWithClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlDbccWithClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref this.withClause); }
            public TSqlDbccWithClause.Builder GetWithClauseBuilder() { return GetWithClauseBuilder(TSqlDbccWithClause.Factory); }
            public void SetWithClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlDbccWithClause { this.withClause.SetBuilder(builder, this); }
            public MemberProxy<TSqlDbccWithClause> GetWithClauseSlot() { return CreateMemberProxy(this, (builder) => ref builder.withClause); }
            
            protected override TSqlDbccStatement BuildImpl()
            {
                // With an origin, each optional member comes from its nested builder when one
                // exists, otherwise from its plain value. It is wrapped with Option.New, so the
                // nullable parameter of Copy has a value and replaces the origin's optional part
                // instead of keeping it.
                if (Origin != null) { return Origin.Copy(commandName.GetValue(), Option.New(commandArgumentList.Builder?.Build() ?? commandArgumentList.Value), Option.New(withClause.Builder?.Build() ?? withClause.Value), this.CopyTrackerToken); }
                // Without an origin, no keyword is passed here. An ArgumentNullException from the
                // emitter is rethrown as a missing-member exception.
                try { return TSqlEmit.Instance.DbccStatement(commandName.GetValue(), commandArgumentList.Builder?.Build() ?? commandArgumentList.Value, withClause.Builder?.Build() ?? withClause.Value, Comments); }
                catch (ArgumentNullException exc) { throw GetMissingMemberException(exc); }
            }
        }
    }
}
