/*
 * Defines the immutable OraModelIterateClause node: an Iterate keyword, a parenthesised Number
 * expression and an optional until condition, all held in readonly fields. Internal constructors
 * check the four required members before any field is set. Protected constructors skip the check
 * and serve the serializer and error nodes, which are built from a location or plain text. GetSlot
 * and SlotCount expose the children in source order, the nested Serializer writes and reads them
 * in that same order, and Copy and Replace rebuild the node through OraEmit with some children
 * swapped.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraModelIterateClause : OraCompound
    {
        /// <summary>
        /// The validation call sits inside the constructor initializer because no statement can run
        /// before chaining. It either throws or returns true, so iterate passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModelIterateClause(
            OraKeyword iterate,
            SqlPunctuator lpar,
            SqlExpr number,
            SqlPunctuator rpar,
            Option<OraUntilCondition> untilCondition
            ) : this(MemberValidation(iterate, lpar, number, rpar) ? iterate : null, lpar, number, rpar, untilCondition, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword iterate, SqlPunctuator lpar, SqlExpr number, SqlPunctuator rpar)
        {
            // Members are checked in source order and only the first null one is named; for
            // example, with both Lpar and Number null, the exception names Lpar. UntilCondition is
            // optional and never checked.
            var param = iterate == null ? "Iterate" : lpar == null ? "Lpar" : number == null ? "Number" : rpar == null ? "Rpar" : null;
            if (param != null)
            { 
            	throw new ArgumentNullException(param, "OraModelIterateClause must not contain null members." );
            }
            return true;
        }

        /// <summary>
        /// The unused int only gives this unvalidated constructor a signature distinct from the
        /// internal one, which has the same first five parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModelIterateClause(
            OraKeyword iterate,
            SqlPunctuator lpar,
            SqlExpr number,
            SqlPunctuator rpar,
            Option<OraUntilCondition> untilCondition,
            int __filler
            ) : base(0)
        {
            Iterate = iterate;
            Lpar = lpar;
            Number = number;
            Rpar = rpar;
            UntilCondition = untilCondition;
        }

        [ExcludeFromCodeCoverage]
        internal OraModelIterateClause(
            OraKeyword iterate,
            SqlPunctuator lpar,
            SqlExpr number,
            SqlPunctuator rpar,
            Option<OraUntilCondition> untilCondition,
            ref LocationInfo locationInfo
            ) : this(ref locationInfo, MemberValidation(iterate, lpar, number, rpar) ? iterate : null, lpar, number, rpar, untilCondition)
        {
        }

        /// <summary>
        /// Passing false makes this a regular node rather than an error node; the location-only
        /// constructor below passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModelIterateClause(ref LocationInfo locationInfo,
            OraKeyword iterate,
            SqlPunctuator lpar,
            SqlExpr number,
            SqlPunctuator rpar,
            Option<OraUntilCondition> untilCondition
            ) : base(ref locationInfo, false)
        {
            Iterate = iterate;
            Lpar = lpar;
            Number = number;
            Rpar = rpar;
            UntilCondition = untilCondition;
        }

        [ExcludeFromCodeCoverage]
        protected OraModelIterateClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraModelIterateClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraModelIterateClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModelIterateClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ModelIterateClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Iterate);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(Number);
                case 3:
                    return slot.Fill(Rpar);
                case 4:
                    // The optional condition fills the slot through its Option wrapper instead of
                    // slot.Fill.
                    return UntilCondition.Fill(ref slot);
                // Valid indexes are 0 to 4, one per child, matching SlotCount.
                default:throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // This must stay equal to the number of cases in GetSlot.
                return 5;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraModelIterateClause, OraModelIterateClause.Builder>
        {
            protected override OraModelIterateClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraModelIterateClause(ref location);
            }
            protected override OraModelIterateClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraModelIterateClause(text);
            }
            public override OraModelIterateClause.Builder CreateBuilder(OraModelIterateClause node)
            {
                return new OraModelIterateClause.Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Export lets composition discover this serializer as an ISerializerDelegate, and Key
        /// returns the constant that identifies its records.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraModelIterateClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Children are written in the same order CreateObject reads them back. Reordering only
            /// one side would cast each read to the wrong child type.
            /// </summary>
            protected override void WriteChildren(OraModelIterateClause node, SerializerContext ctx)
            {
                ctx.Write(node.Iterate);
                ctx.Write(node.Lpar);
                ctx.Write(node.Number);
                ctx.Write(node.Rpar);
                node.UntilCondition.Serialize(ctx);
            }

            protected override OraModelIterateClause CreateObject(SerializerContext ctx)
            {
                // This uses the filler constructor, so a deserialized node skips the null-member
                // check.
                return new OraModelIterateClause((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), Option<OraUntilCondition>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraModelIterateClause, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public OraModelIterateClause Copy(
            SqlExpr number = null,
            Option<OraUntilCondition>? untilCondition = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument keeps the current child, so Copy() with no arguments rebuilds a node
            // with the same children. Iterate, Lpar and Rpar are always taken from this node.
            OraModelIterateClause result = OraEmit.Instance.CreateModelIterateClause(
                Iterate, 
                Lpar, 
                (number != null) ? number : Number, 
                Rpar, 
                untilCondition != null ? (Option<OraUntilCondition>)untilCondition : UntilCondition
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        public const string NodeName = "ModelIterateClause";
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // Every child, including the optional condition, goes through the replacer before the
            // clause is recreated, so a change deep in Number also yields a new clause.
            return OraEmit.Instance.CreateModelIterateClause(ctx.Apply(Iterate), ctx.Apply(Lpar), ctx.Apply(Number), ctx.Apply(Rpar), ctx.Apply(UntilCondition));
        }

        public readonly OraKeyword Iterate;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly SqlExpr Number;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        public readonly Option<OraUntilCondition> UntilCondition;

        private const long uniqueKey = 639276723780666984L;
    }
}
