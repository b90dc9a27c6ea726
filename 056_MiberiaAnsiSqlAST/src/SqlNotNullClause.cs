/*
 * Represents a clause made of an optional Not keyword followed by a required Null keyword, held in
 * two child slots. Only Null is null-checked; Not is an Option and may be empty. Copy and the
 * Builder describe Not as a bool?, where null keeps the current value, false empties it and true
 * puts Keyword.Not in its place. The Serializer writes Not and then Null, and reads them back in
 * that order through the unchecked constructor.
 */
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    

    /// <summary>
    /// Provides support for NotNullClause nodes
    /// </summary>
    public partial class SqlNotNullClause : SqlCompound
    {
        /// <summary>
        /// Empty when the clause has no leading keyword; it fills slot 0 and is the first child
        /// serialized.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> Not;
        /// <summary>
        /// Required on validated nodes; it fills slot 1.
        /// </summary>
        public readonly SqlKeyword Null;
        public new const string NodeName = "NotNullClause";
        static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723486313919L;

        /// <summary>
        /// Only Null is checked, because Not is an Option that may legitimately be empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @null)
        {
            {
                if (@null == null) { throw new ArgumentNullException("Null", "SqlNotNullClause must not contain null members."); }
            }
            return true;
        }

        /// <summary>
        /// The ternary yields not whenever validation passes, since a null Null throws first.
        /// </summary>
        internal SqlNotNullClause(global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @null) : this(MemberValidation(@null) ? not : default, @null, 0) { }

        internal SqlNotNullClause(global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @null, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@null) ? not : default, @null) { }

        /// <summary>
        /// The int separates this signature from the validating one. Both members are stored
        /// unchecked, and Serializer.CreateObject uses this form.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotNullClause(global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @null, int __filler)
            : base(0) 
        {
            this.Not = not;
            this.Null = @null;
        }

        /// <summary>
        /// Passes false as isError for a valid clause at the given location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotNullClause(ref LocationInfo locationInfo, global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not, Miberia.AnsiSql.AST.SqlKeyword @null)
            : base(ref locationInfo, false) 
        {
            this.Not = not;
            this.Null = @null;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotNullClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNotNullClause(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location: passes true as isError and leaves Not and Null unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlNotNullClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotNullClause(PlainAtom node)
            : base(node) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.NotNullClause; } }

        /// <summary>
        /// Index 0 goes to the Not option, which fills the slot itself, and index 1 fills it with
        /// Null. Any other index throws ArgumentException, matching SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Not.Fill(ref slot);
                case 1: return slot.Fill(this.Null);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public static Factory<SqlNotNullClause, SqlNotNullClause.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null not keeps this.Not, false gives Option.Empty, and true gives Keyword.Not as the
        /// keyword. For example, Copy(false) on a clause that has a leading keyword yields a clause
        /// holding only Null. Null itself is always carried over from this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlNotNullClause Copy(bool? not = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateNotNullClause((not != null ? (not == false ? Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Empty : (global::Miberia.AnsiSql.AST.SqlKeyword)Keyword.Not) : (Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)this.Not), this.Null);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to both children, Not as an option, and emits a new clause from the
        /// results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return global::Miberia.AnsiSql.AST.SqlEmit.Instance.CreateNotNullClause(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Not), ctx.Apply(this.Null));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlNotNullClause, SqlNotNullClause.Builder>
        {
            protected override SqlNotNullClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlNotNullClause(ref location);
            }

            protected override SqlNotNullClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlNotNullClause(text);
            }

            public override SqlNotNullClause.Builder CreateBuilder(SqlNotNullClause node)
            {
                return new SqlNotNullClause.Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlNotNullClause>
        {
            public override long Key { get { return SqlNotNullClause.uniqueKey; } }

            /// <summary>
            /// Order matters here: CreateObject reads the Not option first and then the Null
            /// keyword.
            /// </summary>
            protected override void WriteChildren(SqlNotNullClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Not.Serialize(ctx);
                ctx.Write(node.Null);
            }

            protected override SqlNotNullClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlNotNullClause(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), 0);
            }

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        new public class Builder : global::Zenletia.Common.AST.CompoundBuilder<SqlNotNullClause>
        {
            /// <summary>
            /// Null means keep the origin's Not when copying; true or false chooses Keyword.Not or
            /// no keyword.
            /// </summary>
            private bool? not;

            public Builder(SqlNotNullClause origin = null)
                : base(origin)
            {
                // Only a present Not sets the flag, and sets it to true. An origin with an empty
                // Not leaves the flag null, which Copy treats as keeping the empty option.
                if (origin != null)
                {
                    if (origin.Not.HasValue)
                    {
                        this.not = origin.Not.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.NotNullClause; }
            }

            public bool? Not
            {
                get 
                {
                    return this.not;
                }
                // Marks the builder modified; setting null makes BuildImpl keep the origin's Not.
                set
                {
                    this.not = value;
                    base.SetModified();
                }
            }

            /// <summary>
            /// With an origin, the builder copies it with the flag and the tracker token, keeping
            /// its Null keyword. Without one, it emits through SqlEmit.Instance.NotNullClause from
            /// the flag and Comments. An ArgumentNullException is converted through
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlNotNullClause BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.not, base.CopyTrackerToken);
                }
                try
                {
                    return global::Miberia.AnsiSql.AST.SqlEmit.Instance.NotNullClause(this.not, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }
    }
}

#pragma warning restore 1591
