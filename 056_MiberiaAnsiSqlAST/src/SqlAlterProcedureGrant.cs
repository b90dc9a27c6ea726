/*
 * Represents a grant clause of two keywords, Alter and Procedure, as a syntax tree node kept in
 * read-only fields. The internal constructors validate that both are present, while the protected
 * ones build deserialized and error nodes without a check. Slot access, Copy, Replace and the
 * Serializer agree on the order Alter then Procedure. Copy, Replace and the Builder all produce
 * nodes through SqlEmit.Instance.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.Contracts;

namespace Miberia.AnsiSql.AST
{
    public class SqlAlterProcedureGrant : SqlCompound, ISqlGrant
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Procedure;

        public const string NodeName = "AlterProcedureGrant";
        /// <summary>
        /// Validation is embedded in the initializer argument, so it runs before the base
        /// constructor. Because MemberValidation returns true or throws, the value forwarded is
        /// always alter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterProcedureGrant(SqlKeyword alter, SqlKeyword procedure) : this(MemberValidation(alter, procedure) ? alter : null, procedure, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword procedure)
        {
            // The first null wins: with alter present and procedure null the name is Procedure,
            // and with both null it is Alter.
            var nullMember = alter is null ? "Alter" :
                             procedure is null ? "Procedure" :
                             default;
            if (nullMember is not default(string))
            {
                throw new System.ArgumentNullException(nullMember, "SqlAlterProcedureGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without checking. The trailing int only separates this signature from the
        /// internal constructor with the same two keywords; the Serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterProcedureGrant(SqlKeyword alter, SqlKeyword procedure, int __filler) : base(0)
        {
            this.Alter = alter;
            this.Procedure = procedure;
        }

        /// <summary>
        /// Applies the same null check, then chains to the location-aware constructor, which passes
        /// false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterProcedureGrant(SqlKeyword alter, SqlKeyword procedure, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, procedure) ? alter : null, procedure)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterProcedureGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword procedure) : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.Procedure = procedure;
        }

        /// <summary>
        /// Leaves both keywords null, with the error flag chosen by the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterProcedureGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory builds an error node from raw text through this; the keywords stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterProcedureGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: the base receives true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterProcedureGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterProcedureGrant(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.AlterProcedureGrant;
            }
        }

        /// <summary>
        /// Alter sits at index 0 and Procedure at index 1; other indexes throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.Procedure);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Kept equal to the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on the first read and returns the cached instance after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterProcedureGrant, Builder> Factory
        {
            get
            {
                return SqlAlterProcedureGrant.factory ?? (SqlAlterProcedureGrant.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Passes the present keyword references to SqlEmit, then gives the new node and the
        /// optional token source, null by default, to TrackCopy before returning it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterProcedureGrant copy = SqlEmit.Instance.CreateAlterProcedureGrant(this.Alter, this.Procedure);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from each child after ctx.Apply, in slot order, without modifying this
        /// instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAlterProcedureGrant(ctx.Apply<SqlKeyword>(this.Alter), ctx.Apply<SqlKeyword>(this.Procedure));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterProcedureGrant, Builder>
        {
            protected override SqlAlterProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterProcedureGrant(ref location);
            }

            protected override SqlAlterProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterProcedureGrant(text);
            }

            public override Builder CreateBuilder(SqlAlterProcedureGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Export makes this serializer discoverable through MEF as an ISerializerDelegate.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterProcedureGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlAlterProcedureGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.Procedure);
            }

            /// <summary>
            /// Left-to-right argument evaluation maps the two reads to Alter then Procedure,
            /// matching WriteChildren. The filler constructor accepts null children without
            /// validating them.
            /// </summary>
            protected override SqlAlterProcedureGrant CreateObject(SerializerContext ctx)
            {
                return new SqlAlterProcedureGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterProcedureGrant>
        {
            public Builder(SqlAlterProcedureGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.AlterProcedureGrant;
                }
            }

            /// <summary>
            /// With an origin, the builder returns its copy tagged with the tracker token.
            /// Otherwise it requests a node from SqlEmit using the comments and converts an
            /// ArgumentNullException through GetMissingMemberException.
            /// </summary>
            protected override SqlAlterProcedureGrant BuildImpl()
            {
            if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.AlterProcedureGrant(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Fixed key returned by Serializer.Key; it is not shared with the other node classes.
        /// </summary>
        private const long uniqueKey = 639276723485883284L;
        static NodeFactory factory;
    }
}
