/*
 * Represents a synonym grant as an immutable tree node holding a required Create keyword, an
 * optional Any keyword and a required Synonym keyword. The internal constructors check that both
 * required keywords are non-null before anything is assigned. The protected constructors assign
 * without checks and serve deserialization and error nodes. Children are exposed by position
 * through GetSlot in the order Create, Any, Synonym, and the nested Serializer writes and reads
 * them in that same order. Changes go through Copy or the nested Builder, which produce a new node
 * through OraEmit instead of altering this one.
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
    public class OraCreateSynonymGrant : OraCompound, ISqlGrant
    {
        public readonly SqlKeyword Create;
        /// <summary>
        /// Empty when the optional keyword is absent; it is the only member MemberValidation does
        /// not check, and Copy and Builder treat it as a yes/no flag.
        /// </summary>
        public readonly Option<SqlKeyword> Any;
        public readonly SqlKeyword Synonym;
        public const string NodeName = "CreateSynonymGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key so the serialization layer can tell this node type apart from
        /// the others.
        /// </summary>
        private const long uniqueKey = 639276723779389860L;

        /// <summary>
        /// Validation runs inside the argument list of the chained call, so a null Create or
        /// Synonym throws before the protected constructor or the base constructor runs; when the
        /// check passes, the ternary yields create unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateSynonymGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword synonym)
            : this(MemberValidation(create, synonym) ? create : null,
            any, synonym, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, SqlKeyword synonym)
        {
            // Create is checked first, so if both are null the exception names "Create"; the
            // method returns true only so it can sit inside a constructor initializer.
            string paramName = create == null ? "Create" : synonym == null ? "Synonym" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraCreateSynonymGrant must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the members without validation; the unused int only sets this overload apart
        /// from the internal one with the same first three parameters. Serializer.CreateObject
        /// calls it directly, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateSynonymGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword synonym, int __filler)
            : base(0)
        {
            this.Create = create;
            this.Any = any;
            this.Synonym = synonym;
        }

        /// <summary>
        /// Same validation path as the first constructor, but it passes the source location to the
        /// base with the error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateSynonymGrant(SqlKeyword create, Option<SqlKeyword> any, SqlKeyword synonym, ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(create, synonym) ? create : null,
            any, synonym) { }
        [ExcludeFromCodeCoverage]
        protected OraCreateSynonymGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, SqlKeyword synonym)
            : base(ref locationInfo, false)
        {

            this.Create = create;
            this.Any = any;
            this.Synonym = synonym;
        }
        /// <summary>
        /// Leaves Create, Any and Synonym at their defaults and only forwards the location and
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateSynonymGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraCreateSynonymGrant(Sequence<PlainAtom> text)
            : base(text) { }
        /// <summary>
        /// Always passes true for the error flag; NodeFactory uses it for error nodes that have
        /// only a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateSynonymGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraCreateSynonymGrant(PlainAtom node)
            : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateSynonymGrant; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is Create, 1 is Any and 2 is Synonym; Any fills the slot through its own
            // Option.Fill. Any other index throws, in line with SlotCount returning 3.
            switch (index)
            {
                case 0: return slot.Fill(Create);
                case 1: return Any.Fill(ref slot);
                case 2: return slot.Fill(Synonym);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateSynonymGrant, Builder> Factory
        {
            // The NodeFactory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        public OraCreateSynonymGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null any keeps this node's Any, true uses Keyword.Any and false uses Option.Empty.
            // For example, Copy(false) on a node with ANY yields a node whose Any is empty, while
            // Create and Synonym are reused.
            var result = OraEmit.Instance.CreateCreateSynonymGrant(Create, any.HasValue ? any.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty : Any, Synonym);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each child in slot order and builds a fresh node from the
            // results.
            return OraEmit.Instance.CreateCreateSynonymGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Synonym));
        }
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraCreateSynonymGrant, Builder>
        {
            protected override OraCreateSynonymGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraCreateSynonymGrant(ref location);
            }
            protected override OraCreateSynonymGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraCreateSynonymGrant(text);
            }

            public override Builder CreateBuilder(OraCreateSynonymGrant node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraCreateSynonymGrant>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(OraCreateSynonymGrant node, SerializerContext ctx)
            {
                // The order here must match the reads in CreateObject: Create, then Any, then
                // Synonym.
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Synonym);
            }

            protected override OraCreateSynonymGrant CreateObject(SerializerContext ctx)
            {
                return new OraCreateSynonymGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateSynonymGrant>
        {
            private bool? any;

            public Builder(OraCreateSynonymGrant origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // any becomes true only when the origin carries ANY; otherwise it stays null,
                    // which Copy reads as keeping the original.
                    if (origin.Any.HasValue)
                    {
                        any = origin.Any.HasValue;
                    }
                }
            }
            public override int TypeId
            {
                get { return OraConstants.CreateSynonymGrant; }
            }
            public bool? Any
            {
                get { return any; }
                set
                {
                    any = value;
                    // Every assignment calls SetModified, including one that sets null.
                    SetModified();
                }
            }
            protected override OraCreateSynonymGrant BuildImpl()
            {
                // With an origin, the builder goes through Copy so the result is tracked with
                // CopyTrackerToken. Without one, it creates the node through OraEmit along with
                // Comments, and an ArgumentNullException is rethrown as the builder's
                // missing-member exception.
                if (Origin != null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.CreateSynonymGrant((any), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
