/*
 * Models an Oracle ADD MEASURES clause as an immutable syntax node. It holds the ADD and MEASURES
 * keywords, a parenthesised comma-separated sequence of calculated-measure clauses, and both
 * parentheses. The internal constructors null-check every child before chaining to protected
 * constructors that only store them, while the error-node constructors leave the children unset.
 * GetSlot and SlotCount expose the five children in source order for generic traversal, Copy and
 * Replace rebuild the node through OraEmit, and the nested Serializer writes and reads the
 * children in that same order. The nested Builder lets callers edit only the measure sequence,
 * either directly or through a lazily created sequence builder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class OraAddCalcsClause : OraCompound
    {
        public readonly SqlKeyword Add;
        public readonly OraKeyword Measures;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<OraCalcMeasClause, SqlComma> CalcMeasClause;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "AddCalcsClause";
        private const long uniqueKey = 639276723780859312L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards add
        /// unchanged. It exists only so the null check runs before the storing constructor is
        /// reached.
        /// </summary>
        internal OraAddCalcsClause(SqlKeyword add, OraKeyword measures, SqlPunctuator lpar, Sequence<OraCalcMeasClause, SqlComma> calcMeasClause, SqlPunctuator rpar) : 
            this(MemberValidation(add, measures, lpar, calcMeasClause, rpar) ? add : null, measures, lpar, calcMeasClause, rpar, 0)
        {
        }

        private static bool MemberValidation(SqlKeyword add, OraKeyword measures, SqlPunctuator lpar, Sequence<OraCalcMeasClause, SqlComma> calcMeasClause, SqlPunctuator rpar)
        {
            // Members are checked in declaration order, so when several are null the exception
            // names the first one; for example, with both lpar and rpar null it reports Lpar.
            string member =
                add == null ? nameof(Add) :
                measures == null ? nameof(Measures) :
                lpar == null ? nameof(Lpar) :
                calcMeasClause == null ? nameof(CalcMeasClause) :
                rpar == null ? nameof(Rpar) :
                null;
            if (member != null)
                throw new System.ArgumentNullException(member, "OraAddCalcsClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the children without any null check, and __filler only tells this overload apart.
        /// The serializer also calls it, so deserialized children are stored exactly as read.
        /// </summary>
        protected OraAddCalcsClause(SqlKeyword add, OraKeyword measures, SqlPunctuator lpar, Sequence<OraCalcMeasClause, SqlComma> calcMeasClause, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Add = add;
            this.Measures = measures;
            this.Lpar = lpar;
            this.CalcMeasClause = calcMeasClause;
            this.Rpar = rpar;
        }

        internal OraAddCalcsClause(SqlKeyword add, OraKeyword measures, SqlPunctuator lpar, Sequence<OraCalcMeasClause, SqlComma> calcMeasClause, SqlPunctuator rpar, ref LocationInfo locationInfo) : 
            this(ref locationInfo, MemberValidation(add, measures, lpar, calcMeasClause, rpar) ? add : null, measures, lpar, calcMeasClause, rpar)
        {
        }

        protected OraAddCalcsClause(ref LocationInfo locationInfo, SqlKeyword add, OraKeyword measures, SqlPunctuator lpar, Sequence<OraCalcMeasClause, SqlComma> calcMeasClause, SqlPunctuator rpar): base(ref locationInfo, false)
        {
            this.Add = add;
            this.Measures = measures;
            this.Lpar = lpar;
            this.CalcMeasClause = calcMeasClause;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors leave all five member fields null.
        /// </summary>
        protected OraAddCalcsClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        protected internal OraAddCalcsClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        protected internal OraAddCalcsClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        protected OraAddCalcsClause(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => OraConstants.AddCalcsClause;

        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow source order. Index 3 is filled by the sequence itself rather than by
            // slot.Fill, and any index outside 0 to 4 throws.
            return index switch
            {
                0 => slot.Fill(this.Add),
                1 => slot.Fill(this.Measures),
                2 => slot.Fill(this.Lpar),
                3 => CalcMeasClause.Fill(ref slot),
                4 => slot.Fill(this.Rpar),

                _ => throw new System.ArgumentException("Index out of bounds"),
            };
        }

        protected override int SlotCount => 5;

        private static NodeFactory factory;
        /// <summary>
        /// The factory is built on first access and then reused from the static field.
        /// </summary>
        public static Factory<OraAddCalcsClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<OraAddCalcsClause, Builder>
        {
            protected override OraAddCalcsClause CreateErrorNode(ref LocationInfo location) => new OraAddCalcsClause(ref location);
            protected override OraAddCalcsClause CreateErrorNode(Sequence<PlainAtom> text) => new OraAddCalcsClause(text);
            public override Builder CreateBuilder(OraAddCalcsClause node) => new Builder(node);
        }

        /// <summary>
        /// A null argument keeps the current sequence, so Copy cannot clear it, and Copy() with no
        /// arguments re-creates a node with identical children. The keyword and parenthesis tokens
        /// are always taken from this node.
        /// </summary>
        public OraAddCalcsClause Copy(Sequence<OraCalcMeasClause, SqlComma> calcMeasClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = OraEmit.Instance.CreateAddCalcsClause(this.Add, this.Measures, this.Lpar, calcMeasClause ?? this.CalcMeasClause, this.Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Every child, including the keywords and parentheses, goes through ctx.Apply before the
        /// node is rebuilt, so a replacer can substitute any of them.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAddCalcsClause(
                ctx.Apply(this.Add), 
                ctx.Apply(this.Measures), 
                ctx.Apply(this.Lpar), 
                ctx.Apply(this.CalcMeasClause), 
                ctx.Apply(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAddCalcsClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject. The sequence serializes
            /// itself instead of going through ctx.Write.
            /// </summary>
            protected override void WriteChildren(OraAddCalcsClause node, SerializerContext ctx)
            {
                ctx.Write(node.Add);
                ctx.Write(node.Measures);
                ctx.Write(node.Lpar);
                node.CalcMeasClause.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the children back in the order written and casts each one to its member type,
            /// then builds the node with the non-validating constructor.
            /// </summary>
            protected override OraAddCalcsClause CreateObject(SerializerContext ctx) => new OraAddCalcsClause(
                (SqlKeyword)ctx.Read(),
                (OraKeyword)ctx.Read(),
                (SqlPunctuator)ctx.Read(),
                Sequence<OraCalcMeasClause, SqlComma>.Read(ctx),
                (SqlPunctuator)ctx.Read(),
                0
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAddCalcsClause>
        {

            /// <summary>
            /// Holds the plain sequence value. It is seeded from the origin so that an untouched
            /// builder reproduces the origin's measures.
            /// </summary>
            private Sequence<OraCalcMeasClause, SqlComma> calcMeasClause;

            public Builder(OraAddCalcsClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.calcMeasClause = origin.CalcMeasClause;
                }
            }

            public override int TypeId => OraConstants.AddCalcsClause;
            private SequenceBuilder<OraCalcMeasClause, SqlComma> calcMeasClauseBuilder;
            /// <summary>
            /// Created on first use from whatever sequence is current at that moment. Edits made
            /// through it win over calcMeasClause at build time.
            /// </summary>
            public SequenceBuilder<OraCalcMeasClause, SqlComma> CalcMeasClauseBuilder => calcMeasClauseBuilder ?? (calcMeasClauseBuilder = CreateSequenceBuilder<OraCalcMeasClause, SqlComma>(calcMeasClause));

            public Sequence<OraCalcMeasClause, SqlComma> CalcMeasClause
            {
                get => calcMeasClause;
                // Dropping the sequence builder makes the assigned value authoritative; otherwise,
                // edits made earlier through CalcMeasClauseBuilder would override it in BuildImpl.
                set
                {
                    calcMeasClause = value;
                    SetModified();
                    calcMeasClauseBuilder = null;
                }
            }




            protected override OraAddCalcsClause BuildImpl()
            {
                
                // With an origin, the built sequence is preferred, then the plain value. If both
                // are null, Copy keeps the origin's sequence, so the result can never lose its
                // measures.
                if (Origin != null)
                    return Origin.Copy(
                calcMeasClauseBuilder?.Build() ?? calcMeasClause,
                        CopyTrackerToken);

                // Without an origin, only the sequence and Comments reach the emitter. A missing
                // sequence surfaces as an ArgumentNullException, which is turned into the
                // builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.AddCalcsClause(
                calcMeasClauseBuilder?.Build() ?? calcMeasClause,
                        Comments);
                }
                    catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            
        }
    }
}
