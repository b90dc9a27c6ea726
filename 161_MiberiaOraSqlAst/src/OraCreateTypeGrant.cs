/*
 * Represents a type grant as an immutable tree node holding a required Create keyword, an optional
 * Any keyword and a required Type keyword. The internal constructors reject a null Create or Type
 * before assigning anything. The protected constructors skip checks for deserialization and error
 * nodes. Slots, serialization and replacement all follow the same child order: Create, Any, Type.
 * Copy and the nested Builder let callers switch the ANY keyword on or off, and they produce a new
 * node through OraEmit rather than changing this one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraCreateTypeGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Create;
        /// <summary>
        /// Option that is empty when ANY is absent; MemberValidation does not check it, and Copy
        /// and Builder handle it as a yes/no flag.
        /// </summary>
        public readonly Option<SqlKeyword> Any;
        public readonly SqlKeyword Type;
        public const string NodeName = "CreateTypeGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key so serialized data can be matched back to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779395819L;

        /// <summary>
        /// MemberValidation is evaluated while the arguments of the chained call are built, so a
        /// null Create or Type throws before the protected constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword type)
            : this(MemberValidation(create, type) ? create : null,
            any, type, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword type)
        {
            // When both are null, "Create" is reported because it is checked first; returning true
            // lets the call be used inside the ternary of the constructor initializer.
            string paramName = create == null ? "Create" : type == null ? "Type" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraCreateTypeGrant must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the members unchecked; the unused int distinguishes this overload from the
        /// internal one with the same leading parameters. Serializer.CreateObject uses it, so
        /// deserialized nodes bypass MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword type, int __filler)
            : base(0)
        {
            this.Create = create;
            this.Any = any;
            this.Type = type;
        }

        /// <summary>
        /// Validates like the three-argument constructor and also passes the source location to the
        /// base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateTypeGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword type, ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(create, type) ? create : null,
            any, type) { }
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, SqlKeyword type)
            : base(ref locationInfo, false)
        {

            this.Create = create;
            this.Any = any;
            this.Type = type;
        }
        /// <summary>
        /// Leaves Create, Any and Type at their defaults and passes only the location and error
        /// flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeGrant(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always marks the node as an error; NodeFactory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateTypeGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraCreateTypeGrant(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateTypeGrant; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Create, 1 is Any and 2 is Type; Any is filled through Option.Fill because
            // it is wrapped in an Option. Indexes beyond 2 throw, in line with SlotCount returning
            // 3.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Type);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateTypeGrant, Builder> Factory
        {
            // The NodeFactory is created lazily on first access and cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public OraCreateTypeGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null any keeps the current Any, true substitutes Keyword.Any and false substitutes
            // Option.Empty. For example, Copy(true) on a node without ANY returns a node that has
            // it, reusing Create and Type.
            var result = OraEmit.Instance.CreateCreateTypeGrant(Create, any.HasValue ? any.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty : Any, Type);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer in slot order before a new node is emitted.
            return OraEmit.Instance.CreateCreateTypeGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Type));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraCreateTypeGrant, Builder>
        {
            protected override OraCreateTypeGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateTypeGrant(ref location);
            }
            protected override OraCreateTypeGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateTypeGrant(text);
            }

            public override Builder CreateBuilder(OraCreateTypeGrant node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateTypeGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraCreateTypeGrant node, SerializerContext ctx)
            {
                // The order must mirror CreateObject: Create, Any, Type.
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Type);
            }

            protected override OraCreateTypeGrant CreateObject(SerializerContext ctx)
            {
                return new OraCreateTypeGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateTypeGrant>
        {
            private bool? any;

            public Builder(OraCreateTypeGrant origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // any is set to true only when the origin already has ANY; otherwise it stays
                    // null, so Copy keeps the origin's empty Any.
                    if (origin.Any.HasValue)
                    {
                        any = origin.Any.HasValue;
                    }
                }
            }
            public override int TypeId
            {
                get { return OraConstants.CreateTypeGrant; }
            }
            public bool? Any
            {
                get { return any; }
                set
                {
                    any = value;
                    // Each assignment, including one that sets null, calls SetModified.
                    SetModified();
                }
            }
            protected override OraCreateTypeGrant BuildImpl()
            {
                // With an origin, the builder copies it with the current flag and
                // CopyTrackerToken. Without one, OraEmit creates the node from the flag and
                // Comments, and an ArgumentNullException is rethrown as the builder's
                // missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CreateTypeGrant((any), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
