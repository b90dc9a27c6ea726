/*
 * Represents an Oracle range partition bound as an immutable syntax-tree node with six children in
 * source order: the Values, Less and Than keywords, the left parenthesis, a comma-separated
 * sequence of literal-or-max-value items, and the right parenthesis. The checked constructors
 * reject any null child before delegating to the storing constructors. The serializer and the
 * error-node paths skip that check. GetSlot and SlotCount expose the children by index, in the
 * same order the serializer writes and reads them. Edits go through Copy, Replace or the nested
 * Builder; Copy and the Builder change only the item sequence, and each produces a new node
 * through OraEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraRangeValuesClause : OraCompound
    {
        public readonly SqlKeyword Values;
        public readonly OraKeyword Less;
        public readonly OraKeyword Than;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The comma-separated list of bound values is the only child that Copy and the Builder let
        /// callers replace; Copy reuses the other five children from this node.
        /// </summary>
        public readonly Sequence<OraLiteralOrMaxValue, SqlComma> Items;
        public SqlPunctuator Rpar;

        public const string NodeName = "RangeValuesClause";

        #region Constructor(s)
        /// <summary>
        /// Checked constructor: MemberValidation runs inside the chained-constructor argument list,
        /// so a null child throws before any field is stored; since it returns true, the ternary
        /// always passes values through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRangeValuesClause (
            SqlKeyword values,
            OraKeyword less,
            OraKeyword than,
            SqlPunctuator lpar,
            Sequence<OraLiteralOrMaxValue, SqlComma> items,
            SqlPunctuator rpar)
            : this (MemberValidation (values, less, than, lpar, items, rpar) ? values : null, less, than, lpar, items, rpar, 0)
            {
            }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SqlKeyword values, OraKeyword less, OraKeyword than, SqlPunctuator lpar, Sequence<OraLiteralOrMaxValue, SqlComma> items, SqlPunctuator rpar)
        {
            // Children are checked in declaration order and only the first null one is reported;
            // for example, with both less and rpar null the exception names "Less".
            string error = null;
            if (values == null)
                error = "Values";
            else if (less == null)
                error = "Less";
            else if (than == null)
                error = "Than";
            else if (lpar == null)
                error = "Lpar";
            else if (items == null)
                error = "Items";
            else if (rpar == null)
                error = "Rpar";
            if (error != null)
                throw new System.ArgumentNullException(error, "OraRangeValuesClause must not contain null members.");
            return true;
            }

        /// <summary>
        /// Stores the children without validation; Serializer.CreateObject calls this with 0, so
        /// deserialized nodes never go through MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangeValuesClause (
            SqlKeyword values,
            OraKeyword less,
            OraKeyword than,
            SqlPunctuator lpar,
            Sequence<OraLiteralOrMaxValue, SqlComma> items,
            SqlPunctuator rpar,
            int __filler) // Extra param to avoid signature clash. Built node constructor has always a __filler param at the end, just like the checked node for detect null members.
            : base (0)
            {
            this.Values = values;
            this.Less = less;
            this.Than = than;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
            }

        /// <summary>
        /// Located form of the checked constructor: it validates the same way, then reaches the
        /// storing overload that passes the location to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraRangeValuesClause (
            SqlKeyword values,
            OraKeyword less,
            OraKeyword than,
            SqlPunctuator lpar,
            Sequence<OraLiteralOrMaxValue, SqlComma> items,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation (values, less, than, lpar, items, rpar) ? values : null, less, than, lpar, items, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRangeValuesClause (ref LocationInfo locationInfo,
            SqlKeyword values,
            OraKeyword less,
            OraKeyword than,
            SqlPunctuator lpar,
            Sequence<OraLiteralOrMaxValue, SqlComma> items,
            SqlPunctuator rpar)
            : base (ref locationInfo, false)
        {
            this.Values = values;
            this.Less = less;
            this.Than = than;
            this.Lpar = lpar;
            this.Items = items;
            this.Rpar = rpar;
        }

        /// <summary>
        /// The error-node constructors below leave every child field null and only hand a location,
        /// text or atom to the base; NodeFactory.CreateErrorNode uses the location form, which
        /// passes isError true, and the text form.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraRangeValuesClause (ref LocationInfo locationInfo, bool isError)
            : base (ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRangeValuesClause(Sequence<PlainAtom> text):
            base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraRangeValuesClause(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraRangeValuesClause(PlainAtom node):
            base(node)
        {
        }
        #endregion

        #region AST Members
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.RangeValuesClause; } }
        #endregion

        #region Visit, Copy and Replace Methods
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            // Slot indices follow child order 0 to 5, matching SlotCount and the serializer order;
            // index 4 lets the sequence fill the slot itself rather than a single node, and any
            // other index throws ArgumentException.
            switch (index) {
                case 0:
                    return slot.Fill (this.Values);
                case 1:
                    return slot.Fill (this.Less);
                case 2:
                    return slot.Fill (this.Than);
                case 3:
                    return slot.Fill (this.Lpar);
                case 4:
                    return this.Items.Fill (ref slot);
                case 5:
                    return slot.Fill (this.Rpar);
                default:
                    throw new System.ArgumentException ("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        #endregion

        [ExcludeFromCodeCoverage]
        public static new Factory<OraRangeValuesClause, OraRangeValuesClause.Builder> Factory
        {
            get {
                // The factory is created on first access and cached in the static field for later
                // calls.
                if (factory == null)
                    factory = new NodeFactory(); return factory; }
        }

        private static NodeFactory factory;

        #region Node Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraRangeValuesClause, OraRangeValuesClause.Builder>
        {
            protected override OraRangeValuesClause CreateErrorNode (ref LocationInfo location)
            {
                return new OraRangeValuesClause (ref location);
            }

            protected override OraRangeValuesClause CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new OraRangeValuesClause (text);
            }

            public override Builder CreateBuilder (OraRangeValuesClause node)
            {
                return new Builder (node);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public OraRangeValuesClause Copy (Sequence<OraLiteralOrMaxValue, SqlComma> items = default(Sequence<OraLiteralOrMaxValue, SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null items argument (the default) falls back to the current sequence, so Copy()
            // with no arguments rebuilds an equivalent node; the tracker token source is then used
            // to record the new node as a copy.
            OraRangeValuesClause builtNode = OraEmit.Instance.CreateRangeValuesClause (this.Values, this.Less, this.Than, this.Lpar, items ?? this.Items, this.Rpar);
            TrackCopy (builtNode, trackerTokenSource);
            return builtNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx)
        {
            // Each child passes through the replacer context in slot order, and the node is
            // rebuilt with the same OraEmit factory that Copy uses.
            return OraEmit.Instance.CreateRangeValuesClause(
                ctx.Apply (this.Values),
                ctx.Apply (this.Less),
                ctx.Apply (this.Than),
                ctx.Apply (this.Lpar),
                ctx.Apply (this.Items),
                ctx.Apply (this.Rpar));
        }

        
        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export (typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraRangeValuesClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject, because
            /// children are read back by position only.
            /// </summary>
            protected override void WriteChildren (OraRangeValuesClause node, SerializerContext ctx)
            {
                ctx.Write (node.Values);
                ctx.Write (node.Less);
                ctx.Write (node.Than);
                ctx.Write (node.Lpar);
                node.Items.Serialize (ctx);
                ctx.Write (node.Rpar);
            }

            protected override OraRangeValuesClause CreateObject (SerializerContext ctx)
            {
                // Reads and casts the six children in the order WriteChildren wrote them, then
                // passes 0 to reach the unchecked storing constructor.
                return new OraRangeValuesClause (
                    (SqlKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<OraLiteralOrMaxValue, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Returned as this serializer's Key, which distinguishes this node type among the exported
        /// serializer delegates.
        /// </summary>
        private const long uniqueKey = unchecked (639276723778873049L);
        #endregion
        #region Nodes Builder
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraRangeValuesClause>
        {
            /// <summary>
            /// With an origin node, the builder starts from its item sequence; without one, items
            /// stays null until it is assigned or a sequence builder supplies it.
            /// </summary>
            public Builder(OraRangeValuesClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.items = origin.Items;
                }
            }

            public override int TypeId { get { return OraConstants.RangeValuesClause; } }

            public Zenletia.Common.AST.SequenceBuilder<OraLiteralOrMaxValue, Miberia.AnsiSql.AST.SqlComma> ItemsBuilder
            {
                get
                {
                    // The sequence builder is created on first access from the current items and
                    // then reused, so edits made through it build up until Items is assigned
                    // again.
                    return this.itemsBuilder ?? (this.itemsBuilder = this.CreateSequenceBuilder(this.items));
                }
            }
            public Sequence<OraLiteralOrMaxValue, SqlComma> Items
            {
                get
                {
                    return this.items;
                }
                set
                {
                    // Assigning Items discards any pending sequence builder, so the assigned value
                    // wins over earlier builder edits when BuildImpl runs.
                    this.items = value;
                    this.SetModified();
                    this.itemsBuilder = null;
                }
            }

            protected override OraRangeValuesClause BuildImpl()
            {
                // With an origin, building copies it and prefers the sequence builder's result
                // over the stored items; if both are null, Copy receives null and keeps the
                // origin's items.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.itemsBuilder?.Build() ?? this.items, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the items and the builder's Comments are
                        // supplied to OraEmit.Instance.RangeValuesClause.
                        return OraEmit.Instance.RangeValuesClause(this.itemsBuilder?.Build() ?? this.items, Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // A null-member failure from the emitter is converted by
                        // GetMissingMemberException before it propagates.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }

            private Zenletia.Common.AST.Sequence<OraLiteralOrMaxValue, Miberia.AnsiSql.AST.SqlComma> items;
            private Zenletia.Common.AST.SequenceBuilder<OraLiteralOrMaxValue, Miberia.AnsiSql.AST.SqlComma> itemsBuilder;
        }
        #endregion
    }
}
