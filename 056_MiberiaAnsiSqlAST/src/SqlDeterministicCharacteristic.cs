/*
 * Defines the syntax-tree node for the routine characteristic [NOT] DETERMINISTIC, with its
 * factory, serializer and builder. The node holds an optional NOT keyword and a required
 * DETERMINISTIC keyword. Validating internal constructors check the required member and then chain
 * to constructors that only assign fields. GetSlot exposes the two members in grammar order, and
 * the serializer writes and reads them in that order. GetGrammarElement derives the
 * characteristic's text from whether NOT is present, and the builder lets only NOT be toggled.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    /// <remarks>
    /// Literal
    ///   Deterministic-characteristic  :=  [NOT] DETERMINISTIC
    /// </remarks>
    [Category("DDL Content", true, false)]
    public class SqlDeterministicCharacteristic : SqlCompound, ISqlRoutineCharacteristic, IDynamicGrammarElement 
    {
        /// <summary>
        /// Gets an <see cref="Option{SqlKeyword}"/> which represents the first member of this
        /// <see cref="SqlDeterministicCharacteristic"/>.
        /// </summary>
        public readonly Option<SqlKeyword> Not;
        /// <summary>
        /// Gets the second member of this <see cref="SqlDeterministicCharacteristic"/>.
        /// </summary>
        public readonly SqlKeyword Deterministic;
        /// <summary>
        /// The text depends only on whether Not holds a value, not on how the keywords are spelled:
        /// an empty Not gives DETERMINISTIC, and any Not value gives NOT DETERMINISTIC.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if (!this.Not.HasValue)
            {
                return "DETERMINISTIC";
            }
            return "NOT DETERMINISTIC";
        }

        /// <summary>
        /// Specifies the grammar production name of this node.
        /// </summary>
        public new const string NodeName = "DeterministicCharacteristic";

        /// <summary>
        /// Returned as the Serializer's Key, so the value written with a node must match this
        /// constant for the node to be read back as this type.
        /// </summary>
        private const long uniqueKey = 639276723486260062L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword deterministic)
        {
            string nullMember = (object)deterministic == null ? nameof(Deterministic) :
                null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, (nameof(SqlDeterministicCharacteristic) + " must not contain null members."));
            }

            return true;
        }
        [ExcludeFromCodeCoverage]
        internal SqlDeterministicCharacteristic(Option<SqlKeyword> @not, SqlKeyword deterministic) : this(MemberValidation(deterministic) ? @not : default, deterministic, 0) { }

        [ExcludeFromCodeCoverage]
        internal SqlDeterministicCharacteristic(Option<SqlKeyword> @not, SqlKeyword deterministic, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(deterministic) ? @not : default, deterministic) { }

        [ExcludeFromCodeCoverage]
        protected SqlDeterministicCharacteristic(Option<SqlKeyword> @not, SqlKeyword deterministic, int __filler)
            : base(0) // WARNING: no children initialization allowed
        {
            this.Not = @not;
            this.Deterministic = deterministic;
        }
        [ExcludeFromCodeCoverage]
        protected SqlDeterministicCharacteristic(ref LocationInfo locationInfo, Option<SqlKeyword> @not, SqlKeyword deterministic)
            : base(ref locationInfo, false)
        {
            this.Not = @not;
            this.Deterministic = deterministic;
        }
        [ExcludeFromCodeCoverage]
        protected SqlDeterministicCharacteristic(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <devdoc>
        /// Reserved to be used by the parser.
        /// </devdoc>
        [ExcludeFromCodeCoverage]
        protected internal SqlDeterministicCharacteristic(Sequence<PlainAtom> text) 
            : base(text)
        {
        }

        /// <devdoc>
        /// Reserved to be used by the parser.
        /// </devdoc>
        [ExcludeFromCodeCoverage]
        protected internal SqlDeterministicCharacteristic(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDeterministicCharacteristic(PlainAtom node)
            : base(node) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        { 
            get { return SqlConstants.DeterministicCharacteristic; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the optional Not, filled through the option's own Fill method; slot 1 is
            // Deterministic.
            switch (index) 
            {
                case 0: return this.Not.Fill(ref slot);
                case 1: return slot.Fill(this.Deterministic);
            }

            // Any index other than 0 or 1 ends here; SlotCount gives the valid range.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDeterministicCharacteristic, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the stored instance afterward.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SqlDeterministicCharacteristic Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDeterministicCharacteristic copy = SqlEmit.Instance.CreateDeterministicCharacteristic(not.HasValue ? not.Value ? (SqlKeyword)Keyword.Not : (Option<SqlKeyword>)Option.Empty : (Option<SqlKeyword>)this.Not, (SqlKeyword)this.Deterministic);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from both members after they pass through the replacer context.
            return SqlEmit.Instance.CreateDeterministicCharacteristic(ctx.Apply(this.Not), ctx.Apply(this.Deterministic));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDeterministicCharacteristic, Builder>
        {
            protected override SqlDeterministicCharacteristic CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDeterministicCharacteristic(ref location);
            }

            protected override SqlDeterministicCharacteristic CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDeterministicCharacteristic(text);
            }

            public override Builder CreateBuilder(SqlDeterministicCharacteristic node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDeterministicCharacteristic>
        {
            public override long Key
            {
                get { return SqlDeterministicCharacteristic.uniqueKey; }
            }

            /// <summary>
            /// CreateObject must read the members in this same order, with Not using the option's
            /// own Serialize and Read pair.
            /// </summary>
            protected override void WriteChildren(SqlDeterministicCharacteristic node, SerializerContext ctx)
            {
                node.Not.Serialize(ctx);
                ctx.Write(node.Deterministic);
            }

            protected override SqlDeterministicCharacteristic CreateObject(SerializerContext ctx)
            {
                // Reads in write order and uses the field-assigning constructor without
                // MemberValidation.
                return new SqlDeterministicCharacteristic(Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlDeterministicCharacteristic>
        {
            /// <summary>
            /// Three states: null leaves the choice open, true asks for NOT and false asks for
            /// none.
            /// </summary>
            private bool? not;

            public Builder(SqlDeterministicCharacteristic origin = null)
                : base(origin)
            {
                // not becomes true only when the origin has NOT and otherwise stays null, so
                // building an unchanged builder through Copy gives the origin's form.
                if ((object)origin != null)
                {
                    if (origin.Not.HasValue)
                    {
                        this.not = origin.Not.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.DeterministicCharacteristic; }
            }

            public bool? Not
            {
                get { return this.not; }
                set
                {
                    this.not = value;
                    // Marks the builder as changed on every assignment, even when the same value
                    // is assigned again.
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, delegates to Copy so the origin supplies Deterministic and anything
            /// unset; without one, emits a fresh node that carries the builder's comments.
            /// </summary>
            protected override SqlDeterministicCharacteristic BuildImpl()
            {
                if ((object)this.Origin != null)
                {
                    return this.Origin.Copy(not: this.not, trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.DeterministicCharacteristic(not: this.not, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from the fresh-build path is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
