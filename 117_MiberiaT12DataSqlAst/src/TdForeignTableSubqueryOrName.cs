/*
 * Wraps one choice between a foreign-table subquery node and a SQL name expression as a single
 * syntax tree node. The choice sits in a read-only Choice field exposed as slot 0. Internal
 * constructors reject a Choice whose Value is null before chaining, while the filler constructor
 * used by the serializer assigns it unchecked. Copy, Replace and the Builder each create a new
 * node through TdEmit.Instance. The Builder holds a whole Choice and, once requested, a
 * ChoiceBuilder; assigning the Choice discards that builder, so Build uses the newest input.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdForeignTableSubqueryOrName : TdCompound
    {
        /// <summary>
        /// Holds one of the two alternatives; on error nodes the field keeps its default, because
        /// those constructors never assign it.
        /// </summary>
        public readonly Choice<TdForeignTableSubquery, SqlExprName> ForeignTableSubqueryOrName;

        /// <summary>
        /// Node name
        /// </summary>
        public const string NodeName = "ForeignTableSubqueryOrName";


        private static bool MemberValidation(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName)
        {
            // The parameter name reported in the exception is NodeName, not the field name.
            var problematicPropertyName = foreignTableSubqueryOrName.Value == null ? NodeName : null ;
            if (problematicPropertyName != null)
            {
                throw new ArgumentNullException(problematicPropertyName, "TdForeignTableSubqueryOrName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The validation call sits in the argument list, so it runs before the base constructor.
        /// It throws or returns true, so the conditional always forwards the argument unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdForeignTableSubqueryOrName(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName) : this(MemberValidation(foreignTableSubqueryOrName) ? foreignTableSubqueryOrName : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdForeignTableSubqueryOrName(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(foreignTableSubqueryOrName) ? foreignTableSubqueryOrName : default) { }

        /// <summary>
        /// The unused int only tells this unchecked overload apart from the internal one with the
        /// same Choice parameter.
        /// </summary>
        protected TdForeignTableSubqueryOrName(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName, int __filler) : base(0)
        {
            this.ForeignTableSubqueryOrName = foreignTableSubqueryOrName;
        }

        protected TdForeignTableSubqueryOrName(ref LocationInfo locationInfo, Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName) : base(ref locationInfo, false)
        {
            this.ForeignTableSubqueryOrName = foreignTableSubqueryOrName;
        }

        protected TdForeignTableSubqueryOrName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError){
        }

        protected internal TdForeignTableSubqueryOrName(Sequence<PlainAtom> text) : base(text) {
        }

        protected internal TdForeignTableSubqueryOrName(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        protected TdForeignTableSubqueryOrName(PlainAtom node) : base(node) {
        }

        protected override int AstType {
            get {
                return TdConstants.ForeignTableSubqueryOrName;
            }
        }

        /// <summary>
        /// Lets the Choice fill the slot itself. Index 0 is the only valid one, matching a
        /// SlotCount of 1.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return this.ForeignTableSubqueryOrName.Fill(ref slot);                
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount {
            get { return 1; }
        }

        public static Factory<TdForeignTableSubqueryOrName, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        public TdForeignTableSubqueryOrName Copy(Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName = default(Choice<TdForeignTableSubquery, SqlExprName>), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
            // An argument whose Kind is default means keep the current member. So Copy() yields a
            // new node with the same member, while Copy(c) replaces it with c.
            var replaced = TdEmit.Instance.CreateForeignTableSubqueryOrName(foreignTableSubqueryOrName.Kind == default ?  this.ForeignTableSubqueryOrName : foreignTableSubqueryOrName);
            TrackCopy(replaced, trackerTokenSource);
            return replaced;
        }

        protected override Compound Replace(ReplacerContext ctx) {
            // The context transforms whichever alternative is present, and the result goes into a
            // new node.
            return TdEmit.Instance.CreateForeignTableSubqueryOrName(ctx.Apply<TdForeignTableSubquery, SqlExprName>(this.ForeignTableSubqueryOrName));
        }

        private static NodeFactory factory;

        private class NodeFactory : Factory<TdForeignTableSubqueryOrName, Builder>
        {
            protected override TdForeignTableSubqueryOrName CreateErrorNode(ref LocationInfo location) {
                return new TdForeignTableSubqueryOrName(ref location);
            }

            protected override TdForeignTableSubqueryOrName CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdForeignTableSubqueryOrName(text);
            }

            public override Builder CreateBuilder(TdForeignTableSubqueryOrName node) {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 639276723624050143L;

        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdForeignTableSubqueryOrName>
        {
            public override long Key {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdForeignTableSubqueryOrName node, SerializerContext ctx) {
                // Serialization is delegated to the Choice. CreateObject reads it back with
                // Choice.Read and passes it to the filler constructor, which skips
                // MemberValidation.
                node.ForeignTableSubqueryOrName.Serialize(ctx);
            }

            protected override TdForeignTableSubqueryOrName CreateObject(SerializerContext ctx) {
                return new TdForeignTableSubqueryOrName(Choice<TdForeignTableSubquery, SqlExprName>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<TdForeignTableSubqueryOrName>
        {

            /// <summary>
            /// Copies the origin's Choice directly; no ChoiceBuilder exists until
            /// ForeignTableSubqueryOrNameBuilder is first read.
            /// </summary>
            public Builder(TdForeignTableSubqueryOrName origin = default(TdForeignTableSubqueryOrName)) : base(origin) {
                if (origin != null) {
                    foreignTableSubqueryOrName = origin.ForeignTableSubqueryOrName;
                }
            }

            public override int TypeId {
                 get { return TdConstants.ForeignTableSubqueryOrName; }
            }

            public ChoiceBuilder<TdForeignTableSubquery, SqlExprName> ForeignTableSubqueryOrNameBuilder
            {
                // Created from the current Choice on first access and cached. It overrides the
                // stored Choice at Build until the setter clears it.
                get { return foreignTableSubqueryOrNameBuilder ?? (foreignTableSubqueryOrNameBuilder = CreateChoiceBuilder<TdForeignTableSubquery, SqlExprName>(foreignTableSubqueryOrName)); }
            }
            public Choice<TdForeignTableSubquery, SqlExprName> ForeignTableSubqueryOrName
            {
                get {
                    return this.foreignTableSubqueryOrName;
                }
                set {
                    // Null is accepted only when there is an origin. In that case BuildImpl hands
                    // the Choice to Copy, which keeps the origin's member only for a Choice whose
                    // Kind is default.
                    if(Origin == null && value.Value == null) { throw new System.ArgumentNullException("value", "ForeignTableSubqueryOrName value can't be null."); }
                    this.foreignTableSubqueryOrName = value;SetModified();
                    // Dropping the cached builder lets the assigned Choice win at Build. Without
                    // this, the earlier builder's contents would overwrite the new value.
                    this.foreignTableSubqueryOrNameBuilder = null;
                }
            }

            protected override TdForeignTableSubqueryOrName BuildImpl() {
                if(Origin != null)
                {
                    var result = Origin;
                    // A pending ChoiceBuilder is built and its result stored back in the field, so
                    // the property read on the next line sees it. The no-origin branch below
                    // repeats this step.
                    this.foreignTableSubqueryOrName = foreignTableSubqueryOrNameBuilder != null ? (this.foreignTableSubqueryOrName = foreignTableSubqueryOrNameBuilder.Build()) : this.foreignTableSubqueryOrName;
                    return result.Copy(this.ForeignTableSubqueryOrName, this.CopyTrackerToken);
                }
                // Without an origin, the node comes from TdEmit.Instance, and an
                // ArgumentNullException from a missing member is rethrown as the exception
                // GetMissingMemberException makes from it.
                try {
                    var emit = TdEmit.Instance;
                    this.foreignTableSubqueryOrName = foreignTableSubqueryOrNameBuilder != null ? (this.foreignTableSubqueryOrName = foreignTableSubqueryOrNameBuilder.Build()) : this.foreignTableSubqueryOrName;
                    return emit.ForeignTableSubqueryOrName(this.ForeignTableSubqueryOrName);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

            Choice<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrName;
            ChoiceBuilder<TdForeignTableSubquery, SqlExprName> foreignTableSubqueryOrNameBuilder;
        }
    }
}
