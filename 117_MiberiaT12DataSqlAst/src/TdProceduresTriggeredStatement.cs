/*
 * Defines an immutable syntax-tree node for a triggered action: a separated sequence of top-level
 * statements, optionally wrapped in left and right parentheses. The statement sequence is
 * required. Each parenthesis is an Option that may be empty. The three children are exposed as
 * numbered slots and are serialized and read back in the order Lpar, statements, Rpar. The nested
 * builder keeps the parentheses as nullable flags rather than tokens. It holds the statements
 * either as a finished sequence or as a lazily created sequence builder, and turns both into a
 * copy of an origin node or a new node when built.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdProceduresTriggeredStatement : SqlTriggeredStatement, IT12DataAst
    {
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Sequence<ISqlTopLevelStatement, SqlSemiColon> ProcedureStatements;
        public readonly Option<SqlPunctuator> Rpar;
        public const string NodeName = "ProceduresTriggeredStatement";
        #region Construction

        /// <summary>
        /// Every constructor reads this field so that its initializer, which reads
        /// TdLanguageServices.InitToken, has run before the node is used.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624365645L;
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements)
        {
            var nullArgument = procedureStatements is null ? nameof(ProcedureStatements) : null;
            if (nullArgument is not null) throw new ArgumentNullException(nullArgument, $"{nameof(TdProceduresTriggeredStatement)} must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal TdProceduresTriggeredStatement(Option<SqlPunctuator> lpar, Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements, Option<SqlPunctuator> rpar) : this(MemberValidation(procedureStatements) ? lpar : default, procedureStatements, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdProceduresTriggeredStatement(Option<SqlPunctuator> lpar, Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(procedureStatements) ? lpar : default, procedureStatements, rpar) { }

        [ExcludeFromCodeCoverage]
        protected TdProceduresTriggeredStatement(Option<SqlPunctuator> lpar, Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.ProcedureStatements = procedureStatements;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdProceduresTriggeredStatement(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.ProcedureStatements = procedureStatements;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        protected TdProceduresTriggeredStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) => _ = InitToken;

        [ExcludeFromCodeCoverage]
        protected internal TdProceduresTriggeredStatement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal TdProceduresTriggeredStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) => _ = InitToken;
        [ExcludeFromCodeCoverage]
        protected TdProceduresTriggeredStatement(PlainAtom node) : base(node) => _ = InitToken;
        #endregion
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ProceduresTriggeredStatement;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => this.Lpar.Fill(ref slot),
            1 => this.ProcedureStatements.Fill(ref slot),
            2 => this.Rpar.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        #endregion
        #region Factory projection
        [ExcludeFromCodeCoverage]
        public static Factory<TdProceduresTriggeredStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion
        #region Node pipeline
        [ExcludeFromCodeCoverage]
        public TdProceduresTriggeredStatement Copy(bool? lpar = null, Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateProceduresTriggeredStatement((lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)(Punctuator.Lpar) : Option.Empty : this.Lpar), procedureStatements ?? this.ProcedureStatements, (rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)(Punctuator.Rpar) : Option.Empty : this.Rpar));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateProceduresTriggeredStatement(ctx.Apply(Lpar), ctx.Apply(ProcedureStatements), ctx.Apply(Rpar));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;
        #endregion
        #region Multiplicity implementation

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdProceduresTriggeredStatement, Builder>
        {
            protected override TdProceduresTriggeredStatement CreateErrorNode(ref LocationInfo location) => new TdProceduresTriggeredStatement(ref location);
            protected override TdProceduresTriggeredStatement CreateErrorNode(Sequence<PlainAtom> text) => new TdProceduresTriggeredStatement(text);
            public override Builder CreateBuilder(TdProceduresTriggeredStatement node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdProceduresTriggeredStatement>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(TdProceduresTriggeredStatement node, SerializerContext ctx)
            {
                node.Lpar.Serialize(ctx);
                node.ProcedureStatements.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }
            protected override TdProceduresTriggeredStatement CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, so a null statement sequence read from a stream
                // is not rejected here.
                return new TdProceduresTriggeredStatement(Option<SqlPunctuator>.Read(ctx), Sequence<ISqlTopLevelStatement, SqlSemiColon>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdProceduresTriggeredStatement>
        {
            /// <summary>
            /// The fields are assigned directly rather than through the setters, so SetModified is
            /// not called. A parenthesis flag is set to true only when the origin has that token;
            /// otherwise it stays null, and Copy then keeps the origin's empty option.
            /// </summary>
            public Builder(TdProceduresTriggeredStatement origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    this.procedureStatements = origin.ProcedureStatements;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                }
            }
            public override int TypeId => TdConstants.ProceduresTriggeredStatement;

            /// <summary>
            /// null means no choice was made, true asks for the parenthesis, and false asks for it
            /// to be left out. These values are passed straight to Copy or TdEmit.
            /// </summary>
            private bool? lpar;
            public bool? Lpar
            {
                get => this.lpar;
                set
                {
                    this.lpar = value;
                    this.SetModified();
                }
            }
            private Sequence<ISqlTopLevelStatement, SqlSemiColon> procedureStatements;
            private SequenceBuilder<ISqlTopLevelStatement, SqlSemiColon> procedureStatementsBuilder;
            /// <summary>
            /// Created on first access from the current sequence. From then on its Build result
            /// takes precedence over procedureStatements in BuildImpl.
            /// </summary>
            public SequenceBuilder<ISqlTopLevelStatement, SqlSemiColon> ProcedureStatementsBuilder => this.procedureStatementsBuilder ??= this.CreateSequenceBuilder(this.procedureStatements);
            public Sequence<ISqlTopLevelStatement, SqlSemiColon> ProcedureStatements
            {
                get => this.procedureStatements;
                set
                {
                    this.procedureStatements = value;
                    SetModified();
                    // Clearing the builder makes the newly assigned sequence win at build time,
                    // instead of edits from an earlier builder.
                    procedureStatementsBuilder = null;
                }
            }

            private bool? rpar;
            public bool? Rpar
            {
                get => this.rpar;
                set
                {
                    this.rpar = value;
                    this.SetModified();
                }
            }
            protected override TdProceduresTriggeredStatement BuildImpl()
            {
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.lpar, this.procedureStatementsBuilder?.Build() ?? this.procedureStatements, this.rpar, this.CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ProceduresTriggeredStatement(this.lpar, this.procedureStatementsBuilder?.Build() ?? this.procedureStatements, this.rpar, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
