/*
 * Models the grant clause CREATE [ANY] DIMENSION as an immutable syntax-tree node, with required
 * Create and Dimension keywords and an optional ANY keyword between them. Validating internal
 * constructors reject null required members before chaining to protected constructors that store
 * them. The remaining constructors produce error nodes. The Serializer persists the three members
 * in slot order, and the Builder carries only a nullable flag for ANY. The node is rebuilt through
 * Copy or OraEmit rather than changed in place.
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

    public class OraCreateDimensionGrant : OraCompound, ISqlGrant, ISql
    {
        public readonly SqlKeyword Create;
        public readonly Option<SqlKeyword> Any;
        public readonly OraKeyword Dimension;

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraCreateDimensionGrant>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Create, Any, Dimension must match the read order in CreateObject.
            /// Any uses the Option's own Serialize.
            /// </summary>
            protected override void WriteChildren(OraCreateDimensionGrant node, SerializerContext ctx)
            {
                ctx.Write(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write(node.Dimension);
            }

            /// <summary>
            /// Uses the constructor with the int parameter, so the members read back skip
            /// MemberValidation.
            /// </summary>
            protected override OraCreateDimensionGrant CreateObject(SerializerContext ctx)
                => new OraCreateDimensionGrant((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (OraKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraCreateDimensionGrant>
        {
            /// <summary>
            /// The any flag is set to true only when the origin has ANY. An origin without it
            /// leaves null, meaning Copy keeps the origin's Any as it is.
            /// </summary>
            public Builder(OraCreateDimensionGrant origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Any.HasValue)
                    {
                        any = new bool?(origin.Any.HasValue);
                    }
                }
            }

            public override int TypeId => OraConstants.CreateDimensionGrant;

            public bool? Any
            {
                get => any;
                // SetModified is called on every assignment, whether or not the value differs.
                set
                {
                    any = value;
                    SetModified();
                }
            }

            /// <summary>
            /// An origin is rebuilt via Copy with the tracker token. Otherwise, a null-argument
            /// failure in OraEmit becomes the builder's missing-member exception.
            /// </summary>
            protected override OraCreateDimensionGrant BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.CreateDimensionGrant(any, Comments);
                    }
                    catch (ArgumentNullException argumentNullException)
                    {
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }

            private bool? any;
        }

        /// <summary>
        /// The validation call throws or yields true, so create reaches the storing constructor
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword dimension) : this(MemberValidation(create, dimension) ? create : null, any, dimension, 0) { }

        /// <summary>
        /// Tests Create before Dimension and throws ArgumentNullException naming the first null
        /// one. Any is an Option and is never tested. For example, create null and dimension null
        /// throws with parameter name Create.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword dimension)
            => (create is null ? "Create" : (dimension is null ? "Dimension" : null)) is string argName ? throw new ArgumentNullException(argName, $"{nameof(OraCreateDimensionGrant)} must not contain null members.") : true;

        /// <summary>
        /// The int parameter only distinguishes this unvalidated overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword dimension, int __filler) : base(0)
        {
            this.Create = create;
            this.Any = any;
            this.Dimension = dimension;
        }

        /// <summary>
        /// Validates, then records the location through the protected constructor as a non-error
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateDimensionGrant(SqlKeyword create, Option<SqlKeyword> any, OraKeyword dimension, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(create, dimension) ? create : null, any, dimension) { }

        [ExcludeFromCodeCoverage]
        protected OraCreateDimensionGrant(ref LocationInfo locationInfo, SqlKeyword create, Option<SqlKeyword> any, OraKeyword dimension) : base(ref locationInfo, isError: false)
        {
            this.Create = create;
            this.Any = any;
            this.Dimension = dimension;
        }

        /// <summary>
        /// Error-node constructors assign none of the three member fields, which stay at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateDimensionGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateDimensionGrant(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraCreateDimensionGrant(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }

        [ExcludeFromCodeCoverage]
        protected OraCreateDimensionGrant(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.CreateDimensionGrant;

        /// <summary>
        /// Negative indexes wrap to large unsigned values under the uint cast and fall to the
        /// default throw. For example, -2 becomes 4294967294; index 3 also throws, since SlotCount
        /// is 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch ((uint)index)
            {
                case 0u:
                    return slot.Fill((Atom)Create);
                case 1u:
                    // An absent ANY is still filled through the Option rather than cast to Atom.
                    return Any.Fill(ref slot);
                case 2u:
                    return slot.Fill((Atom)Dimension);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraCreateDimensionGrant, OraCreateDimensionGrant.Builder>
        {
            protected override OraCreateDimensionGrant CreateErrorNode(ref LocationInfo location)
                => new OraCreateDimensionGrant(ref location);

            protected override OraCreateDimensionGrant CreateErrorNode(Sequence<PlainAtom> text)
                => new OraCreateDimensionGrant(text);

            public override OraCreateDimensionGrant.Builder CreateBuilder(OraCreateDimensionGrant node)
                => new OraCreateDimensionGrant.Builder(node);
        }
        
        /// <summary>
        /// Built once on first access and kept in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraCreateDimensionGrant, OraCreateDimensionGrant.Builder> Factory
            => factory ?? (factory = new OraCreateDimensionGrant.NodeFactory());

        /// <summary>
        /// A null any keeps the existing Any, true inserts the shared ANY keyword, and false
        /// removes it. For example, Copy(true) on a node without ANY returns one with it, with the
        /// same Create and Dimension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateDimensionGrant Copy(bool? any = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateCreateDimensionGrant(Create, any.HasValue ? any.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Any : (Option<SqlKeyword>)Option.Empty : Any, Dimension);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx to each child in slot order and builds a fresh node; the current node is not
        /// modified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateCreateDimensionGrant(ctx.Apply(Create), ctx.Apply(Any), ctx.Apply(Dimension));

        public const string NodeName = "CreateDimensionGrant";

        private const long uniqueKey = 639276723779233094L;
        private static NodeFactory factory;
    }
}
