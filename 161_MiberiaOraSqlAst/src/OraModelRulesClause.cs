/*
 * Defines the immutable OraModelRulesClause node: an optional rules part followed by a
 * parenthesised, comma-separated sequence of rule elements, held in readonly fields. Internal
 * constructors require the parentheses and the sequence to be non-null. Protected constructors
 * accept members as given, for serialization and error nodes. GetSlot and SlotCount list the four
 * children in source order, the nested Serializer writes and reads them in that order, and Copy
 * and Replace recreate the node through OraEmit.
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
    public partial class OraModelRulesClause : OraCompound
    {
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<OraModelRulesElement, SqlComma> modelRulesElement, SqlPunctuator rpar)
        {
            // The first null member in the order Lpar, ModelRulesElement, Rpar is named. Rules is
            // optional and never checked, and a sequence with no elements passes as long as it is
            // non-null.
            var param = lpar == null ? "Lpar" : modelRulesElement == null ? "ModelRulesElement" : rpar == null ? "Rpar" : null;
            if (param != null)
            { 
            	throw new ArgumentNullException(param, "OraModelRulesClause must not contain null members." );
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the initializer because nothing can execute before the chained
        /// constructor. When the check returns true, the rules argument passes through; the default
        /// branch is never taken because the check throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraModelRulesClause(Option<OraModelRulesClauseRules> rules, SqlPunctuator lpar, Sequence<OraModelRulesElement, SqlComma> modelRulesElement, SqlPunctuator rpar) : this(MemberValidation(lpar, modelRulesElement, rpar) ? rules : default, lpar, modelRulesElement, rpar, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraModelRulesClause(Option<OraModelRulesClauseRules> rules, SqlPunctuator lpar, Sequence<OraModelRulesElement, SqlComma> modelRulesElement, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, modelRulesElement, rpar) ? rules : default, lpar, modelRulesElement, rpar) { }

        /// <summary>
        /// The unused int separates this unvalidated constructor from the internal one with the
        /// same four parameters; the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModelRulesClause(
            Option<OraModelRulesClauseRules> rules,
            SqlPunctuator lpar,
            Sequence<OraModelRulesElement, SqlComma> modelRulesElement,
            SqlPunctuator rpar,
            int __filler
            ) : base(0)
        {
            Rules = rules;
            Lpar = lpar;
            ModelRulesElement = modelRulesElement;
            Rpar = rpar;
        }

        /// <summary>
        /// Passing false makes this a regular node, whereas the location-only constructor passes
        /// true to make an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModelRulesClause(ref LocationInfo locationInfo,
            Option<OraModelRulesClauseRules> rules,
            SqlPunctuator lpar,
            Sequence<OraModelRulesElement, SqlComma> modelRulesElement,
            SqlPunctuator rpar
            ) : base(ref locationInfo, false)
        {
            Rules = rules;
            Lpar = lpar;
            ModelRulesElement = modelRulesElement;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraModelRulesClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraModelRulesClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraModelRulesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModelRulesClause(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ModelRulesClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The optional rules and the element sequence fill the slot through their own
                    // Fill methods instead of slot.Fill.
                    return Rules.Fill(ref slot);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return ModelRulesElement.Fill(ref slot);
                case 3:
                    return slot.Fill(Rpar);
                // Valid indexes are 0 to 3, one per child, matching SlotCount.
                default:throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraModelRulesClause, OraModelRulesClause.Builder>
        {
            protected override OraModelRulesClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraModelRulesClause(ref location);
            }
            protected override OraModelRulesClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraModelRulesClause(text);
            }
            public override OraModelRulesClause.Builder CreateBuilder(OraModelRulesClause node)
            {
                return new OraModelRulesClause.Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Export lets composition find this serializer as an ISerializerDelegate, and Key returns
        /// the constant that identifies its records.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraModelRulesClause>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order Rules, Lpar, elements, Rpar must match the read order in
            /// CreateObject, because each read is cast to the type expected at that position.
            /// </summary>
            protected override void WriteChildren(OraModelRulesClause node, SerializerContext ctx)
            {
                node.Rules.Serialize(ctx);
                ctx.Write(node.Lpar);
                SequenceExt.Serialize(node.ModelRulesElement, ctx);
                ctx.Write(node.Rpar);
            }

            protected override OraModelRulesClause CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips validation, so a deserialized node is accepted with
                // whatever members were stored.
                return new OraModelRulesClause(Option<OraModelRulesClauseRules>.Read(ctx), (SqlPunctuator)ctx.Read(), Sequence<OraModelRulesElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraModelRulesClause, Builder> Factory
        {
            get
            {
                // The factory is created on first access and reused afterwards.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public OraModelRulesClause Copy(
            Option<OraModelRulesClauseRules>? rules = null,
            Sequence<OraModelRulesElement, SqlComma> modelRulesElement = null,
            ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            // A null argument keeps the current Rules or elements, so to change Rules a caller
            // must pass an Option value rather than null. Lpar and Rpar are always taken from this
            // node.
            OraModelRulesClause result = OraEmit.Instance.CreateModelRulesClause(
                (rules != null) ? (Option<OraModelRulesClauseRules>)rules : Rules, 
                Lpar, 
                (modelRulesElement != null) ? modelRulesElement : ModelRulesElement, 
                Rpar
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        public const string NodeName = "ModelRulesClause";
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {

            // Every child, including the optional rules and the element sequence, passes through
            // the replacer before the clause is recreated.
            return OraEmit.Instance.CreateModelRulesClause(ctx.Apply(Rules), ctx.Apply(Lpar), ctx.Apply(ModelRulesElement), ctx.Apply(Rpar));
        }

        public readonly Option<OraModelRulesClauseRules> Rules;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        public readonly Sequence<OraModelRulesElement, SqlComma> ModelRulesElement;
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        private const long uniqueKey = 639276723780668710L;
    }
}
