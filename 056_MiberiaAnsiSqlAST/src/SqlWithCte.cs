/*
 * An AST node for a WITH clause whose common table expressions feed a following statement, with
 * optional parentheses around it. It holds five readonly children in a fixed order: Lpar, With,
 * CTEs, Rpar and Statement. GetSlot, Replace, the serializer's write and read, and the Builder all
 * follow that order. Changes never mutate a node: Copy, Replace and Builder.BuildImpl each produce
 * a new node through SqlEmit.Instance. The assessment members label the node from the kind of
 * Statement and from the first CTE.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    [CategoryAttribute("Query", true, false)]
    public class SqlWithCte : SqlQuery, ISqlSetQuery, Miberia.Assessment.AssessmentMode.Attributes.IDynamicGrammarElement
    {
        public readonly Option<SqlPunctuator> Lpar;
        public readonly SqlKeyword With;
        public readonly Sequence<SqlWithElement, SqlComma> CTEs;
        public readonly Option<SqlPunctuator> Rpar;
        public readonly ISqlStatement Statement;

        public const string NodeName = "WithCte";

        private const long uniqueKey = 639276723486438030L;

        /// <summary>
        /// Always returns "DML", whatever kind of statement Statement holds.
        /// </summary>
        public string CodeUnitCategory { get => "DML"; }

        #region DynamicGrammarElement
        /// <summary>
        /// Builds a label from the statement kind and from the first CTE's Recursive flag. For
        /// example, an INSERT whose first CTE is recursive gives "WITH RECURSIVE(INSERT)". A
        /// statement type not listed gives plain "WITH" or "WITH RECURSIVE".
        /// </summary>
        public string GetGrammarElement(Miberia.Assessment.AssessmentMode.Model.IElementsContext elementsContext)
        {
            string statementString = Statement switch
            {
                SqlUpdateStatement => "UPDATE",
                SqlInsertStatement => "INSERT",
                SqlMergeStatement  => "MERGE",
                SqlDelete          => "DELETE",
                _                  => string.Empty,
            };

            string recursiveString = string.Empty;
            // Only the first element is checked. If it is not a SqlCommonTableExpression, the
            // as-cast yields null and no " RECURSIVE" is added.
            var sqlCommonTableExpression = CTEs.First as SqlCommonTableExpression;
            if (sqlCommonTableExpression != null)
            {
                if (sqlCommonTableExpression.Recursive.HasValue)
                {
                    recursiveString = " RECURSIVE";
                }
            }
            return !string.IsNullOrEmpty(statementString) ? $"WITH{recursiveString}({statementString})" : $"WITH{recursiveString}";
        }

        public ElementKind GetElementKind() => ElementKind.CommonTableExpression;
        #endregion DynamicGrammarElement

        /// <summary>
        /// Falls back to DQL_SELECT when Statement is not an ISqlCoverableElement or when its
        /// CoverageKind is null.
        /// </summary>
        public CoverageKind? CoverageKind => 
            Statement is ISqlCoverableElement cue && cue.CoverageKind != null ? cue.CoverageKind : AST.CoverageKind.DQL_SELECT;
        /// <summary>
        /// The test checks the statement's CoverageKind, not its CoverageTraits. So the traits come
        /// from Statement only when it reports a kind, and are Query otherwise.
        /// </summary>
        public CoverageTraits CoverageTraits => 
            Statement is ISqlCoverableElement cue && cue.CoverageKind != null? cue.CoverageTraits : AST.CoverageTraits.Query;

        public bool TryGetIntoClause(out SqlInto into)
        {
            // Assigned first so the out parameter is set even when Statement is not an
            // ISqlDataInsertionQuery and the pattern match fails.
            into = null;
            return Statement is ISqlDataInsertionQuery diq && diq.TryGetIntoClause(out into);
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, Sequence<SqlWithElement, SqlComma> cTEs, ISqlStatement statement)
        {
            string missing = with == null ? "With" : cTEs == null ? "CTEs" : statement == null ? "Statement" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlWithCte must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the chained call's argument, because a constructor cannot run
        /// statements before chaining. The trailing 0 picks the unvalidated filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWithCte(Option<SqlPunctuator> lpar, SqlKeyword with, Sequence<SqlWithElement, SqlComma> cTEs, Option<SqlPunctuator> rpar, ISqlStatement statement) : this(MemberValidation(with, cTEs, statement) ? lpar : default, with, cTEs, rpar, statement, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlWithCte(Option<SqlPunctuator> lpar, SqlKeyword with, Sequence<SqlWithElement, SqlComma> cTEs, Option<SqlPunctuator> rpar, ISqlStatement statement, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(with, cTEs, statement) ? lpar : default, with, cTEs, rpar, statement) { }

        /// <summary>
        /// The __filler argument only tells this overload apart from the validating one with the
        /// same parameters. Callers here reach it directly (the serializer) or after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithCte(Option<SqlPunctuator> lpar, SqlKeyword with, Sequence<SqlWithElement, SqlComma> cTEs, Option<SqlPunctuator> rpar, ISqlStatement statement, int __filler) : base(0)
        {
            Lpar = lpar;
            With = with;
            CTEs = cTEs;
            Rpar = rpar;
            Statement = statement;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWithCte(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, SqlKeyword with, Sequence<SqlWithElement, SqlComma> cTEs, Option<SqlPunctuator> rpar, ISqlStatement statement) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            With = with;
            CTEs = cTEs;
            Rpar = rpar;
            Statement = statement;
        }

        /// <summary>
        /// The error and text constructors below assign no fields, so With, CTEs and Statement stay
        /// null and the Options keep their default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWithCte(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        internal protected SqlWithCte(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes isError as true to the base, marking the node as an error node at the given
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected SqlWithCte(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWithCte(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.WithCte;

        /// <summary>
        /// Index 0 to 4 maps to Lpar, With, CTEs, Rpar and Statement, matching SlotCount. Any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Lpar.Fill(ref slot);
                case 1: return slot.Fill(With);
                case 2: return CTEs.Fill(ref slot);
                case 3: return Rpar.Fill(ref slot);
                case 4: return slot.Fill(Statement);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and stored in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlWithCte, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current child. For the bool? parentheses, null keeps the
        /// existing one, true inserts a new Punctuator, and false removes it. With is always
        /// carried over. For example, Copy(rpar: false) gives the same clause without its closing
        /// parenthesis.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlWithCte Copy(bool? lpar = default(bool?), Sequence<SqlWithElement, SqlComma> cTEs = null, bool? rpar = default(bool?), ISqlStatement statement = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SqlEmit.Instance.CreateWithCte(
                lpar:  lpar == null ? Lpar : lpar.Value ? Punctuator.Lpar : Option.Empty,
                with:  With,
                cTEs:  cTEs ?? CTEs,
                rpar:  rpar == null ? Rpar : rpar.Value ? Punctuator.Rpar : Option.Empty,
                statement:  statement ?? Statement);

            // Links the copy to this node through the optional tracker token source before the
            // copy is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order and builds a new node from
            // the results.
            return SqlEmit.Instance.CreateWithCte(ctx.Apply(Lpar), ctx.Apply(With), ctx.Apply(CTEs), ctx.Apply(Rpar), ctx.Apply(Statement));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWithCte, Builder>
        {
            protected override SqlWithCte CreateErrorNode(ref LocationInfo location) { return new SqlWithCte(ref location); }
            protected override SqlWithCte CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new SqlWithCte(text); }

            public override Builder CreateBuilder(SqlWithCte node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlWithCte>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlWithCte node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject, or the children would
                // be read into the wrong parameters.
                node.Lpar.Serialize(ctx);
                ctx.Write(node.With);
                node.CTEs.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                ctx.Write(node.Statement);
            }

            protected override SqlWithCte CreateObject(SerializerContext ctx)
            {
                // Reads the children back in the same order. It uses the filler constructor, so
                // MemberValidation is not run on deserialized data.
                return new SqlWithCte(Zenletia.Common.AST.Option<SqlPunctuator>.Read( ctx),  (SqlKeyword) ctx.Read(), Zenletia.Common.AST.Sequence<SqlWithElement, SqlComma>.Read( ctx),  Zenletia.Common.AST.Option<SqlPunctuator>.Read( ctx),  (ISqlStatement) ctx.Read(),  0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWithCte>
        {
            /// <summary>
            /// When seeded from an origin, lpar and rpar become true only if the origin has them
            /// and stay null otherwise. With is not copied into the builder, so it can only come
            /// from Origin through Copy.
            /// </summary>
            public Builder(SqlWithCte origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue) { lpar = origin.Lpar.HasValue; }
                    
                    cTEs = origin.CTEs;
                    if (origin.Rpar.HasValue) { rpar = origin.Rpar.HasValue; }
                    statement.Value = origin.Statement;
                }
            }

            public override int TypeId => SqlConstants.WithCte;

            
            private bool? lpar;
            public bool? Lpar
            {
                get { return lpar; }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            private SequenceBuilder<SqlWithElement, SqlComma> cTEsBuilder;
            /// <summary>
            /// Created on first use from the current CTEs. Setting CTEs discards it, so later
            /// builder edits start from the new sequence.
            /// </summary>
            public SequenceBuilder<SqlWithElement, SqlComma> CTEsBuilder
            {
                get { return cTEsBuilder ?? (cTEsBuilder = CreateSequenceBuilder(cTEs)); }
            }

            private Zenletia.Common.AST.Sequence<SqlWithElement, SqlComma> cTEs;
            public Zenletia.Common.AST.Sequence<SqlWithElement, SqlComma> CTEs
            {
                get { return cTEs; }
                set { cTEs = value; SetModified(); cTEsBuilder = null; }
            }

            private bool? rpar;
            public bool? Rpar
            {
                get { return rpar; }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            private BaseBuilder.Member<ISqlStatement> statement ;
            public ISqlStatement Statement
            {
                get { return statement.Value ; }
                // Rejects null. The value is set through the member, with this builder passed
                // along.
                set { statement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Statement value can't be null."), this); }
            }

            public TBuilder GetStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlStatement
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref statement);
            }

            public void SetStatementBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlStatement
            {
                statement.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the statement field by reference, so writes through the
            /// proxy update this builder's member.
            /// </summary>
            public MemberProxy<ISqlStatement> GetStatementSlot()
            {
                return CreateMemberProxy(this, (builder) => ref builder.statement );
            }

            /// <summary>
            /// With an origin, a null Lpar or Rpar makes Copy keep the origin's parenthesis. A
            /// pending CTEs builder takes priority over the CTEs property.
            /// </summary>
            protected override SqlWithCte BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        lpar: (Lpar),
                        cTEs: cTEsBuilder?.Build() ?? (CTEs),
                        rpar: (Rpar),
                        statement: statement.GetValue(),
                        trackerTokenSource: CopyTrackerToken);
                // Without an origin, the node is built without a With argument. An
                // ArgumentNullException for a missing member is turned into the builder's
                // missing-member exception.
                try
                {
                    return SqlEmit.Instance.WithCte(
                        statement: (statement.GetValue()),
                        lpar: (Lpar),
                        cTEs: cTEsBuilder?.Build() ?? CTEs,
                        rpar: (Rpar),
                        comments: Comments) as SqlWithCte;
                }
                catch (System.ArgumentNullException n)
                {
                    throw GetMissingMemberException(n);
                }
            }
        }
    }
}
