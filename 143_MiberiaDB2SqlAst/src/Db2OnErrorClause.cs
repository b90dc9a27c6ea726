namespace Miberia.DB2.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using AnsiSql = Miberia.AnsiSql.AST;


    /// <summary>
    /// Represents the BNF element: "ON ERROR"
    ///      .
    /// <see href="Db2OnErrorClause.cs"/>
    /// </summary>
    public class Db2OnErrorClause : Db2Compound
    {

        /// <summary>
        /// Keyword occupies slot 0 ahead of the On and Error tokens, and the serializer keeps the
        /// same order.
        /// </summary>
        public readonly Db2KeywordOnError Keyword;
        public readonly AnsiSql.SqlKeyword On;
        public readonly AnsiSql.SqlKeyword Error;
        /// <summary>
        /// This constant contains the string representation of this element.
        /// </summary>
        public const string NodeName = "OnErrorClause";

        /// <summary>
        /// Creates a new abstract representation. See the Factory class for high level instance creation.
        /// <see cref="Factory"/>
        /// </summary>
        /// <remarks>
        /// This constructor initializes all node members, recomputing the hash code and sizes.
        /// Use WithError to clone the node with a common error state, or use a specific factory for more power.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        internal Db2OnErrorClause(Db2KeywordOnError keyword, AnsiSql.SqlKeyword on, AnsiSql.SqlKeyword error)
            : this(MemberValidation(keyword, on, error) ? keyword : null, on, error, 0)
        {
        }

        /// <summary>
        /// Evaluated in the constructor's argument list, so it throws before any field is assigned.
        /// It never returns false, so the ternary always forwards keyword.
        /// </summary>
        private static bool MemberValidation(Db2KeywordOnError keyword, AnsiSql.SqlKeyword on, AnsiSql.SqlKeyword error)
        {
            string invalidMember = null;
            // Only the first null member, in this order, is reported.
            if (keyword == null) invalidMember = "Keyword"; // Do not localize
            else if (on == null) invalidMember = "On"; // Do not localize
            else if (error == null) invalidMember = "Error"; // Do not localize

            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "Db2OnErrorClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// This constructor initializes all node members, recomputing the hash code and sizes.
        /// Use WithError to clone the node with a common error state, or use a specific factory for more power.
        /// </summary>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        protected Db2OnErrorClause(Db2KeywordOnError keyword, AnsiSql.SqlKeyword on, AnsiSql.SqlKeyword error, int __filler)
            : base(0)
        {
            // This path assigns without validation. Both the validating constructor and the
            // serializer reach it.
            this.Keyword = keyword;
            this.On = on;
            this.Error = error;
        }

        /// <summary>
        /// Creates a new specific abstract representation. See the Factory class for high level instance creation.
        /// <see cref="Factory"/>
        /// </summary>
        /// <remarks>
        /// This constructor initializes all node members, recomputing the hash code and sizes.
        /// Use WithError to clone the node with a common error state, or use a specific factory for more power.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        internal Db2OnErrorClause(Db2KeywordOnError keyword, AnsiSql.SqlKeyword on, AnsiSql.SqlKeyword error, ref LocationInfo locationInfo)
            :
            this(ref locationInfo, MemberValidation(keyword, on, error) ? keyword : null, on, error)
        {
        }

        /// <summary>
        /// Creates a new specific abstract representation. See the Factory class for high level instance creation.
        /// <see cref="Factory"/>.
        /// </summary>
        /// <remarks>
        /// This constructor initializes all node members, recomputing the hash code and sizes.<br/>
        /// Use WithError to clone the node with a common error state,
        /// or use a specific factory for more power.
        /// </remarks>
        /// <exception cref="ArgumentNullException">Thrown when a non Option node member is null.</exception>
        protected Db2OnErrorClause(ref LocationInfo locationInfo, Db2KeywordOnError keyword, AnsiSql.SqlKeyword on, AnsiSql.SqlKeyword error)
            : base(ref locationInfo, false)
        { // IsError is always set to false.
            // Location-carrying construction. Nulls must already be excluded by MemberValidation.
            this.Keyword = keyword;
            this.On = on;
            this.Error = error;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        protected Db2OnErrorClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates a new instance of a <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        protected internal Db2OnErrorClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a new instance of a <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        protected internal Db2OnErrorClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Create a new node out of Comments and an Atom.
        /// </summary>
        protected Db2OnErrorClause(PlainAtom node) : base(node)
        {
        }

        protected override int AstType => Db2Constants.OnErrorClause;

        /// <summary>
        /// Three fixed slots with no Option members, so every index from 0 to 2 is always filled.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                case 1: return slot.Fill(this.On);
                case 2: return slot.Fill(this.Error);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 3;


        /// <summary>
        /// Provides a high level instance factory for the <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Provides a high level instance factory for the <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        public static Factory<Db2OnErrorClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        #region Copy
        /// <summary>
        /// Returns a copy of this instance, replacing specified members.
        /// </summary>
        /// <remarks>
        /// You cannot replace Option members.
        /// Override this method to provide language based members access,
        /// providing strongly typed parameters.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// Thrown when any specified node is null.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// Thrown when any specified node is not allowed by the parent node type.
        /// </exception>
        public Db2OnErrorClause Copy(KeywordOnError? keyword = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null keeps the existing keyword node. A value builds a fresh Db2KeywordOnError from
            // the enum, while On and Error are always reused.
            var result = Db2Emit.Instance.CreateOnErrorClause(keyword != null ? Db2Emit.Instance.KeywordOnError(keyword.Value) : this.Keyword, this.On, this.Error);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        /// <summary>
        /// Internal replace implementation.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three members go through the replacer, so it can substitute the keyword tokens
            // too.
            var result = Db2Emit.Instance.CreateOnErrorClause(ctx.Apply(this.Keyword), ctx.Apply(this.On), ctx.Apply(this.Error));
            return result;
        }


        /// <summary>
        /// This nested type is the concrete node factory class for the <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        private class NodeFactory : Factory<Db2OnErrorClause, Builder>
        {
            protected override Db2OnErrorClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2OnErrorClause(ref location);
            }

            protected override Db2OnErrorClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2OnErrorClause(text);
            }

            public override Builder CreateBuilder(Db2OnErrorClause node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// This nested type contains the compound node serializer.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2OnErrorClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Must stay in step with CreateObject: Keyword, On, Error.
            /// </summary>
            protected override void WriteChildren(Db2OnErrorClause node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
                ctx.Write(node.On);
                ctx.Write(node.Error);
            }

            protected override Db2OnErrorClause CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips MemberValidation, so no null check is made on
                // deserialized members.
                return new Db2OnErrorClause((Db2KeywordOnError)ctx.Read(), (AnsiSql.SqlKeyword)ctx.Read(), (AnsiSql.SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The serializer's Key returns this value.
        /// </summary>
        private const long uniqueKey = 639276723740558086L;


        /// <summary>
        /// This nested type is the concrete builder class for the <see cref="Db2OnErrorClause"/> node.
        /// </summary>
        public class Builder : CompoundBuilder<Db2OnErrorClause>
        {
            public Builder(Db2OnErrorClause origin = default) : base(origin)
            {
                if (origin != null)
                {
                    // Only the keyword's Kind is kept. The builder holds an enum, not the keyword
                    // node.
                    this.keyword = (KeywordOnError)(origin.Keyword).Kind;
                }
            }

            public override int TypeId => Db2Constants.OnErrorClause;

            private KeywordOnError keyword;

            /// <summary>
            /// Without an origin, this is the enum's default value until it is assigned.
            /// </summary>
            public KeywordOnError Keyword
            {
                get => this.keyword;
                set { var origin = this.Origin; this.keyword = value; this.SetModified(); }
            }

            protected override Db2OnErrorClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Always passes a non-null keyword, so every build from an origin creates a
                    // new keyword node from the enum, even when the kind is unchanged.
                    return Origin.Copy(new KeywordOnError?(this.keyword), CopyTrackerToken);
                }

                try
                {
                    // Only the keyword kind and comments go to Db2Emit, which has to supply the ON
                    // and ERROR tokens itself.
                    return Db2Emit.Instance.OnErrorClause(keyword: this.keyword, comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
