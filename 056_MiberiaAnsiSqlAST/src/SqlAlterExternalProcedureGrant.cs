/*
 * Represents a grant clause made of three keyword tokens (Alter, External, Procedure) as a syntax
 * tree node whose read-only fields are set only by constructors. The internal constructors reject
 * a null keyword; the protected ones used by the serializer and the error paths store whatever
 * they are given. GetSlot, Copy, Replace and the Serializer all handle the children in the same
 * fixed order. Copy, Replace and the Builder obtain new instances from SqlEmit.Instance.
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
    public class SqlAlterExternalProcedureGrant : SqlCompound, ISqlGrant
    {
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword External;
        public readonly SqlKeyword Procedure;

        public const string NodeName = "AlterExternalProcedureGrant";
        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always forwards alter
        /// unchanged. The check sits inside an argument because a constructor initializer can hold
        /// only expressions, and this way it runs before the base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterExternalProcedureGrant(SqlKeyword alter, SqlKeyword external, SqlKeyword procedure) : this(MemberValidation(alter, external, procedure) ? alter : null, external, procedure, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, SqlKeyword external, SqlKeyword procedure)
        {
            // Reports the first null in declaration order. With alter set and both external and
            // procedure null, the name returned is External.
            var nullMember = alter is null ? "Alter" :
                             external is null ? "External" :
                             procedure is null ? "Procedure" :
                             default;
            if (nullMember is not default(string))
            {
                throw new System.ArgumentNullException(nullMember, "SqlAlterExternalProcedureGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the keywords as given, nulls included. The unused int only keeps this signature
        /// apart from the internal three-keyword constructor; the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterExternalProcedureGrant(SqlKeyword alter, SqlKeyword external, SqlKeyword procedure, int __filler) : base(0)
        {
            this.Alter = alter;
            this.External = external;
            this.Procedure = procedure;
        }

        /// <summary>
        /// Runs the same validation as the plain constructor and also keeps the source location;
        /// the chained constructor passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlAlterExternalProcedureGrant(SqlKeyword alter, SqlKeyword external, SqlKeyword procedure, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alter, external, procedure) ? alter : null, external, procedure)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterExternalProcedureGrant(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword external, SqlKeyword procedure) : base(ref locationInfo, false)
        {
            this.Alter = alter;
            this.External = external;
            this.Procedure = procedure;
        }

        /// <summary>
        /// Leaves all three keywords null; the caller chooses the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAlterExternalProcedureGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAlterExternalProcedureGrant(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to make an error node for a location. It passes true as the error
        /// flag and leaves the keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlAlterExternalProcedureGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAlterExternalProcedureGrant(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.AlterExternalProcedureGrant;
            }
        }

        /// <summary>
        /// Index 0 is Alter, 1 is External and 2 is Procedure; any other index throws. On error
        /// nodes the values filled in are null fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Alter);
                case 1: return slot.Fill(this.External);
                case 2: return slot.Fill(this.Procedure);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This must equal the number of cases in GetSlot, or index 3 would throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// The factory is created on first read, cached in the static field and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlAlterExternalProcedureGrant, Builder> Factory
        {
            get
            {
                return SqlAlterExternalProcedureGrant.factory ?? (SqlAlterExternalProcedureGrant.factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Builds a new node from the current keyword references through SqlEmit, then hands it and
        /// the optional token source, which may be null, to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlAlterExternalProcedureGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlAlterExternalProcedureGrant copy = SqlEmit.Instance.CreateAlterExternalProcedureGrant(this.Alter, this.External, this.Procedure);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to each child in slot order and builds a fresh node from the
        /// results; this node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAlterExternalProcedureGrant(ctx.Apply<SqlKeyword>(this.Alter), ctx.Apply<SqlKeyword>(this.External), ctx.Apply<SqlKeyword>(this.Procedure));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAlterExternalProcedureGrant, Builder>
        {
            protected override SqlAlterExternalProcedureGrant CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAlterExternalProcedureGrant(ref location);
            }

            protected override SqlAlterExternalProcedureGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAlterExternalProcedureGrant(text);
            }

            public override Builder CreateBuilder(SqlAlterExternalProcedureGrant node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAlterExternalProcedureGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SqlAlterExternalProcedureGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Alter);
                ctx.Write<SqlKeyword>(node.External);
                ctx.Write<SqlKeyword>(node.Procedure);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the reads yield Alter, External and
            /// Procedure in that order. The filler constructor skips MemberValidation, so null
            /// children that are read back are accepted.
            /// </summary>
            protected override SqlAlterExternalProcedureGrant CreateObject(SerializerContext ctx)
            {
                return new SqlAlterExternalProcedureGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAlterExternalProcedureGrant>
        {
            public Builder(SqlAlterExternalProcedureGrant origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.AlterExternalProcedureGrant;
                }
            }

            /// <summary>
            /// With an origin set, the builder returns a copy of it that carries the tracker token.
            /// Without one, it asks SqlEmit for a node with the collected comments and rethrows an
            /// ArgumentNullException as the GetMissingMemberException error.
            /// </summary>
            protected override SqlAlterExternalProcedureGrant BuildImpl()
            {
            if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.AlterExternalProcedureGrant(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        /// <summary>
        /// Value returned by Serializer.Key; it differs from the other node classes' keys.
        /// </summary>
        private const long uniqueKey = 639276723485881083L;
        static NodeFactory factory;
    }
}
