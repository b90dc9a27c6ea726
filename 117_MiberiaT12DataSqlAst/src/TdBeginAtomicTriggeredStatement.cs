/*
 * Models a BEGIN ATOMIC ( statements ) END block in the T12Data SQL syntax tree by adding left and
 * right parenthesis tokens to the base begin-atomic node. The internal constructors reject any
 * null child before chaining to protected constructors that store the children, while the
 * error-node constructors store none. GetSlot exposes the six children in source order, and
 * Serializer writes and reads them in that same order. Builder holds only the statement sequence.
 * BuildImpl either copies an origin node through Copy, which keeps its keywords and parentheses,
 * or asks TdEmit to create a fresh node.
 */
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;

using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdBeginAtomicTriggeredStatement : SqlBeginAtomicTriggeredStatement, IT12DataAst
    {
        /// <summary>
        /// Records that this token follows the base Atomic member, matching slot 2 in GetSlot.
        /// </summary>
        [AfterAttribute("Atomic")]
        public readonly SqlPunctuator Lpar;

        [AfterAttribute("ProcedureStatements")]
        public readonly SqlPunctuator Rpar;

        public new const string NodeName = @"BeginAtomicTriggeredStatement";

        /// <summary>
        /// Every constructor reads this field, so the class's static initializer, and with it the
        /// read of TdLanguageServices.InitToken, has run before any node exists.
        /// </summary>
        static readonly Nil InitToken = TdLanguageServices.InitToken;

        /// <summary>
        /// A constructor initializer cannot run statements, so validation sits inside a
        /// conditional: it throws on a null child or passes begin through unchanged, and the
        /// trailing 0 selects the unvalidated overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdBeginAtomicTriggeredStatement(SqlKeyword begin, SqlKeyword atomic, SqlPunctuator lpar, Sequence<SqlStatementWithTermination> procedureStatements, SqlPunctuator rpar, SqlKeyword end_)
          : this(MemberValidation(begin, atomic, lpar, procedureStatements, rpar, end_) ? begin : null, atomic, lpar, procedureStatements, rpar, end_, 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword begin, SqlKeyword atomic, SqlPunctuator lpar, Sequence<SqlStatementWithTermination> procedureStatements, SqlPunctuator rpar, SqlKeyword end_)
        {
            // Picks the first null member in parameter order: if atomic and rpar are both null,
            // the exception names "Atomic".
            var relatedName = begin is null ? "Begin": atomic is null ? "Atomic": lpar is null ? "Lpar": procedureStatements is null ? "ProcedureStatements": rpar is null ? "Rpar": end_ is null ? "End_": null;
            if (relatedName is not null)
            {
                throw new ArgumentNullException(
                     relatedName,
                     $"{nameof(TdBeginAtomicTriggeredStatement)} must not contain null members.");
            }
            // Never returns false, because any failure has already thrown; the bool exists only so
            // the call can sit inside the constructor-initializer conditional.
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this overload from the validated one with
        /// the same six children. The base takes no parentheses, so Lpar and Rpar are assigned
        /// here.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBeginAtomicTriggeredStatement(SqlKeyword begin, SqlKeyword atomic, SqlPunctuator lpar, Sequence<SqlStatementWithTermination> procedureStatements, SqlPunctuator rpar, SqlKeyword end_, int __filler)
          : base( begin, atomic, procedureStatements, end_, 0)
        {
            _=InitToken;
            this.Lpar=lpar;
            this.Rpar=rpar;
        }

        /// <summary>
        /// Same validation as the overload above, but it forwards the source location by ref to the
        /// location-aware protected constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdBeginAtomicTriggeredStatement(SqlKeyword begin, SqlKeyword atomic, SqlPunctuator lpar, Sequence<SqlStatementWithTermination> procedureStatements, SqlPunctuator rpar, SqlKeyword end_, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(begin, atomic, lpar, procedureStatements, rpar, end_) ? begin : null, atomic, lpar, procedureStatements, rpar, end_)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBeginAtomicTriggeredStatement(ref LocationInfo locationInfo, SqlKeyword begin, SqlKeyword atomic, SqlPunctuator lpar, Sequence<SqlStatementWithTermination> procedureStatements, SqlPunctuator rpar, SqlKeyword end_)
          : base(ref locationInfo, begin, atomic, procedureStatements, end_)
        {
            _=InitToken;
            this.Lpar=lpar;
            this.Rpar=rpar;
        }

        /// <summary>
        /// Error-node constructor: no children are assigned, so Lpar and Rpar stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBeginAtomicTriggeredStatement(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _=InitToken;
        }

        /// <summary>
        /// Builds an error node from raw plain atoms; NodeFactory.CreateErrorNode(text) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdBeginAtomicTriggeredStatement(Sequence<PlainAtom> text) : base(text)
        {
            _=InitToken;
        }

        /// <summary>
        /// Passes isError as true; NodeFactory.CreateErrorNode(ref location) uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdBeginAtomicTriggeredStatement(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _=InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdBeginAtomicTriggeredStatement(PlainAtom node) : base(node)
        {
            _=InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get => TdConstants.BeginAtomicTriggeredStatement; }

        /// <summary>
        /// Index 3 is filled by the statement sequence itself rather than by one node. Indices
        /// outside 0 to 5 throw, so this switch and SlotCount must change together.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0 : return slot.Fill(Begin);
                case 1 : return slot.Fill(Atomic);
                case 2 : return slot.Fill(Lpar);
                case 3 : return ProcedureStatements.Fill(ref slot);
                case 4 : return slot.Fill(Rpar);
                case 5 : return slot.Fill(End_);
                default: throw new ArgumentException(@"Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get => 6; }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static NodeFactory factory = null;

        /// <summary>
        /// Identifies this node type to the serializer, returned as Serializer.Key.
        /// </summary>
        const long uniqueKey = 639276723624362157;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<TdBeginAtomicTriggeredStatement, Builder> Factory { get => factory??(factory=new NodeFactory()); }

        /// <summary>
        /// Only the statement sequence can be swapped; null keeps the current one. The four tokens
        /// are reused from this node, and TrackCopy links the clone to this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdBeginAtomicTriggeredStatement Copy(Sequence<SqlStatementWithTermination> procedureStatements=null, ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var clone = TdEmit.Instance.CreateBeginAtomicTriggeredStatement(this.Begin, this.Atomic, this.Lpar, procedureStatements??this.ProcedureStatements, this.Rpar, this.End_);
            this.TrackCopy(clone,trackerTokenSource);
            return clone;
        }

        /// <summary>
        /// Rebuilds the node with every child, the parentheses included, passed through the
        /// replacer context.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateBeginAtomicTriggeredStatement(ctx.Apply<SqlKeyword>(this.Begin), ctx.Apply<SqlKeyword>(this.Atomic), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlStatementWithTermination>(this.ProcedureStatements), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<SqlKeyword>(this.End_));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdBeginAtomicTriggeredStatement, Builder>
        {

            protected override TdBeginAtomicTriggeredStatement CreateErrorNode(ref LocationInfo location)
            {
                return new TdBeginAtomicTriggeredStatement(ref location);
            }

            protected override TdBeginAtomicTriggeredStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdBeginAtomicTriggeredStatement(text);
            }

            public override Builder CreateBuilder(TdBeginAtomicTriggeredStatement node)
            {
                return new Builder(node);
            }

        }

        /// <summary>
        /// Exported as an ISerializerDelegate. WriteChildren and CreateObject must list the
        /// children in the same order, or a round trip misassigns them.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdBeginAtomicTriggeredStatement>
        {
            public override long Key { get => uniqueKey; }

            protected override void WriteChildren(TdBeginAtomicTriggeredStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Begin);
                ctx.Write(node.Atomic);
                ctx.Write(node.Lpar);
                node.ProcedureStatements.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.End_);
            }

            protected override TdBeginAtomicTriggeredStatement CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads happen in write order. The
                // __filler overload skips null validation on read.
                return new TdBeginAtomicTriggeredStatement((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlStatementWithTermination>.Read(ctx), (SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdBeginAtomicTriggeredStatement>
        {
            /// <summary>
            /// The builder tracks only the statements; keywords and parentheses come from the
            /// origin or from TdEmit.
            /// </summary>
            Sequence<SqlStatementWithTermination> procedureStatements;

            public Builder(TdBeginAtomicTriggeredStatement origin=null) : base(origin)
            {
                if (origin is not null) {
                    this.procedureStatements=origin.ProcedureStatements;
                }
            }

            public override int TypeId { get => TdConstants.BeginAtomicTriggeredStatement; }

            SequenceBuilder<SqlStatementWithTermination> procedureStatementsBuilder = null;

            /// <summary>
            /// Created on first access and seeded from the current sequence; BuildImpl prefers its
            /// result over the plain field.
            /// </summary>
            public SequenceBuilder<SqlStatementWithTermination> ProcedureStatementsBuilder { get => procedureStatementsBuilder ??=base.CreateSequenceBuilder(procedureStatements);}

            /// <summary>
            /// Setting a sequence discards any pending sequence builder, so the assigned value is
            /// what BuildImpl uses.
            /// </summary>
            public Sequence<SqlStatementWithTermination> ProcedureStatements { get  => procedureStatements; set { procedureStatements=value; this.SetModified();procedureStatementsBuilder=null;} }

            protected override TdBeginAtomicTriggeredStatement BuildImpl()
            {
                // With an origin, the build becomes a Copy that keeps the origin's tokens and
                // passes the copy-tracker token.
                if (this.Origin is not null) {
                    return this.Origin.Copy(this.procedureStatementsBuilder?.Build()??this.procedureStatements, this.CopyTrackerToken);
                }
                try {
                    // Without an origin, TdEmit supplies the tokens and attaches the builder's
                    // comments. An ArgumentNullException is rethrown as the builder's
                    // missing-member exception.
                    return TdEmit.Instance.BeginAtomicTriggeredStatement(procedureStatementsBuilder?.Build()??procedureStatements, this.Comments);
                }
                catch(ArgumentNullException e) {
                    throw this.GetMissingMemberException(e);
                }
            }

        }
    }

}
