/*
 * Represents the grant clause CREATE [ANY] ... DATABASE LINK in its PUBLIC form as an immutable
 * syntax-tree node, with three required keyword members (Create, Database, Link) and one optional
 * PUBLIC keyword. The internal constructors check the required members and then chain to protected
 * constructors that store them. The other constructors build error nodes from a location or from
 * raw text. The nested Serializer writes and reads the members in slot order, and the Builder
 * records only whether PUBLIC should be present. Copy and Replace never mutate the node; they
 * build a new one through OraEmit.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    public class OraCreateDatabaseLinkGrant : OraCompound, ISqlGrant, ISql
    {
        public readonly SqlKeyword Create;
        public readonly Option<SqlKeyword> Public;
        public readonly SqlKeyword Database;
        public readonly OraKeyword Link;

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraCreateDatabaseLinkGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written as Create, Public, Database, Link, and CreateObject must read
            /// them back in exactly this order. Public goes through the Option's own Serialize and
            /// Read rather than ctx.Write and ctx.Read.
            /// </summary>
            protected override void WriteChildren(OraCreateDatabaseLinkGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Public.Serialize(ctx);
                ctx.Write(node.Database);
                ctx.Write(node.Link);
            }

            /// <summary>
            /// Rebuilds through the constructor that takes the int parameter, which stores the read
            /// members without running MemberValidation.
            /// </summary>
            protected override OraCreateDatabaseLinkGrant CreateObject(SerializerContext ctx)
                => new OraCreateDatabaseLinkGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateDatabaseLinkGrant>
        {
            /// <summary>
            /// From an origin, the flag becomes true only when the origin has PUBLIC. Otherwise it
            /// stays null, which Copy treats as "keep the origin's Public", so an origin without
            /// PUBLIC builds back without it.
            /// </summary>
            public Builder(OraCreateDatabaseLinkGrant origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Public.HasValue)
                    {
                        @public = new bool?(origin.Public.HasValue);
                    }
                }
            }

            public override int TypeId => OraConstants.CreateDatabaseLinkGrant;

            public bool? Public
            {
                get => @public;
                // Every assignment marks the builder modified, even when the new value equals the
                // old one.
                set
                {
                    @public = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is rebuilt through Copy so the copy tracker token is
            /// applied. Without one, an ArgumentNullException from OraEmit is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override OraCreateDatabaseLinkGrant BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(@public, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.CreateDatabaseLinkGrant(@public, Comments);
                    }
                    catch (ArgumentNullException argumentNullException)
                    {
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }

            private bool? @public;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so create is passed through unchanged
        /// once all required members are present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateDatabaseLinkGrant(SqlKeyword create, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link) : this(MemberValidation(create, database, link) ? create : null, @public, database, link, 0) { }

        /// <summary>
        /// Checks Create, then Database, then Link, and throws for the first null one, naming it as
        /// the parameter. Public is an Option and is not checked. For example, a non-null create
        /// with a null database throws with parameter name Database, even if link is also null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword database, OraKeyword link)
            => (create is null ? "Create" : (database is null ? "Database" : (link is null ? "Link" : null))) is string argName ? throw new ArgumentNullException(argName, $"{nameof(OraCreateDatabaseLinkGrant)} must not contain null members.") : true;

        /// <summary>
        /// Stores members without validation. The int parameter only separates this overload from
        /// the validating internal one with the same member parameters.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateDatabaseLinkGrant(SqlKeyword create, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, int __filler) : base(0)
        {
            this.Create = create;
            this.Public = @public;
            this.Database = database;
            this.Link = link;
        }

        /// <summary>
        /// Same validation as the location-free overload, then chains to the protected constructor
        /// that records the location as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateDatabaseLinkGrant(SqlKeyword create, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, database, link) ? create : null, @public, database, link) { }

        [ExcludeFromCodeCoverage]
        protected OraCreateDatabaseLinkGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> @public, SqlKeyword database, OraKeyword link) : base(ref locationInfo, isError: false)
        {
            this.Create = create;
            this.Public = @public;
            this.Database = database;
            this.Link = link;
        }

        /// <summary>
        /// The error-node constructors leave all four member fields at their default values, so
        /// readers must not assume Create, Public, Database or Link are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateDatabaseLinkGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateDatabaseLinkGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateDatabaseLinkGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected OraCreateDatabaseLinkGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateDatabaseLinkGrant;

        /// <summary>
        /// Slot order matches the serializer order. Casting to uint sends negative indexes to the
        /// default branch: -1 becomes 4294967295 and throws, as does any index of 4 or more.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch ((uint)index)
            {
                case 0u:
                    return slot.Fill((Atom)Create);
                case 1u:
                    // The optional keyword fills its slot through the Option itself rather than as
                    // an Atom.
                    return Public.Fill(ref slot);
                case 2u:
                    return slot.Fill((Atom)Database);
                case 3u:
                    return slot.Fill((Atom)Link);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateDatabaseLinkGrant, OraCreateDatabaseLinkGrant.Builder>
        {
            protected override OraCreateDatabaseLinkGrant CreateErrorNode(ref LocationInfo location)
                => new OraCreateDatabaseLinkGrant(ref location);

            protected override OraCreateDatabaseLinkGrant CreateErrorNode(Sequence<PlainAtom> text)
                => new OraCreateDatabaseLinkGrant(text);

            public override OraCreateDatabaseLinkGrant.Builder CreateBuilder(OraCreateDatabaseLinkGrant node)
                => new OraCreateDatabaseLinkGrant.Builder(node);
        }
        
        /// <summary>
        /// The factory is created on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateDatabaseLinkGrant, OraCreateDatabaseLinkGrant.Builder> Factory
            => factory ?? (factory = new OraCreateDatabaseLinkGrant.NodeFactory());

        [ExcludeFromCodeCoverage]
        public OraCreateDatabaseLinkGrant Copy(bool? @public = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateCreateDatabaseLinkGrant(Create, @public.HasValue ? @public.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Public : (Option<SqlKeyword>)Option.Empty : Public, Database, Link);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through ctx.Apply and a new node is built from the results; this
        /// node is left as it is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateCreateDatabaseLinkGrant(ctx.Apply(Create), ctx.Apply(Public), ctx.Apply(Database), ctx.Apply(Link));

        public const string NodeName = "CreateDatabaseLinkGrant";

        /// <summary>
        /// Each node type in this namespace has its own value here, returned by its Serializer's
        /// Key.
        /// </summary>
        private const long uniqueKey = 639276723779229866L;
        private static NodeFactory factory;
    }
}
