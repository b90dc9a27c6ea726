/*
 * Models a grant made of a required CREATE keyword, an optional ANY keyword and the required
 * keywords MINING and MODEL, as an immutable syntax-tree node. Public constructors reject a null
 * required keyword before any field is stored, while the serializer and the error-node paths skip
 * that check. Slots, serialization and Replace all follow the order Create, Any, Mining, Model.
 * The nested Builder can change only ANY, and it builds through Copy when it has an origin and
 * through OraEmit when it does not.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using AST = Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{

    /// <summary>
    /// All member fields are readonly, so a change to the grant is always a new instance made by
    /// Copy, Replace or the Builder.
    /// </summary>
    public class OraCreateMiningModelGrant : OraCompound, ISqlGrant, ISqlCompound
    {
        public readonly SqlKeyword Create;
        /// <summary>
        /// Absence is an empty Option rather than null, so the null check skips it.
        /// </summary>
        public readonly AST.Option<SqlKeyword> Any;
        public readonly OraKeyword Mining;
        public readonly OraKeyword Model;
        public const string NodeName = "CreateMiningModelGrant";
        /// <summary>
        /// Created the first time Factory is read and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Serves as the serializer's Key, separating this node type's serializer from the others.
        /// </summary>
        private const long uniqueKey = 639276723779259926L;

        /// <summary>
        /// Validation runs in the initializer, before the chained constructor stores anything.
        /// MemberValidation returns true or throws, so create always passes through as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateMiningModelGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword mining, OraKeyword model)
            : this(MemberValidation(create, mining, model) ? create : null, any, mining, model, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword create, OraKeyword mining, OraKeyword model)
        {
            // Reports only the first null member, in the order Create, Mining, Model; with mining
            // and model both null, the exception names "Mining".
            string missing = create is null ? "Create" : mining is null ? "Mining" : model is null ? "Model" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraCreateMiningModelGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members as given without a null check; the int parameter exists only to
        /// select this overload, and CreateObject depends on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraCreateMiningModelGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword mining, OraKeyword model, int __filler)
            : base(0)
        {
            Create = create;
            Any = any;
            Mining = mining;
            Model = model;
        }

        /// <summary>
        /// Validates like the first constructor, and also keeps the source location, passing false
        /// as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraCreateMiningModelGrant(SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword mining, OraKeyword model, ref AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(create, mining, model) ? create : null, any, mining, model)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMiningModelGrant(ref AST.LocationInfo locationInfo, SqlKeyword create, AST.Option<SqlKeyword> any, OraKeyword mining, OraKeyword model)
            : base(ref locationInfo, false)
        {
            Create = create;
            Any = any;
            Mining = mining;
            Model = model;
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMiningModelGrant(ref AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text with every member field left null; NodeFactory creates
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateMiningModelGrant(AST.Sequence<AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node, with the error flag passed to the base as true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraCreateMiningModelGrant(ref AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraCreateMiningModelGrant(AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CreateMiningModelGrant; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref AST.Slot slot)
        {
            // Slot indexes 0 to 3 follow the declaration order and must match SlotCount; anything
            // else throws ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(Create);
                case 1:
                    // Filled through the Option so that a missing ANY is handled by the Option
                    // rather than by slot.Fill.
                    return Any.Fill(ref slot);
                case 2:
                    return slot.Fill(Mining);
                case 3:
                    return slot.Fill(Model);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static AST.Factory<OraCreateMiningModelGrant, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Creates a node with the same Create, Mining and Model keywords and an ANY chosen by the
        /// argument. Null keeps the existing Option, true uses the shared Keyword.Any even if ANY
        /// is already present, and false gives an empty Option. For example, Copy(true) on a node
        /// without ANY returns one with ANY. TrackCopy then records the copy against the token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCreateMiningModelGrant Copy(bool? any = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            AST.Option<SqlKeyword> anyKeyword = Any;
            if (any.HasValue)
            {
                anyKeyword = any.Value
                    ? (AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Any
                    : (AST.Option<SqlKeyword>)AST.Option.Empty;
            }
            OraCreateMiningModelGrant copy = OraEmit.Instance.CreateCreateMiningModelGrant(Create, anyKeyword, Mining, Model);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override AST.Compound Replace(ReplacerContext ctx)
        {
            // Builds a replacement node by passing every child, in slot order, through the
            // context's Apply.
            return OraEmit.Instance.CreateCreateMiningModelGrant(
                ctx.Apply<SqlKeyword>(Create),
                ctx.Apply<SqlKeyword>(Any),
                ctx.Apply<OraKeyword>(Mining),
                ctx.Apply<OraKeyword>(Model));
        }

        /// <summary>
        /// Backs the public Factory property with error-node creation and builder creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : AST.Factory<OraCreateMiningModelGrant, Builder>
        {
            protected override OraCreateMiningModelGrant CreateErrorNode(ref AST.LocationInfo location)
            {
                return new OraCreateMiningModelGrant(ref location);
            }

            protected override OraCreateMiningModelGrant CreateErrorNode(AST.Sequence<AST.PlainAtom> text)
            {
                return new OraCreateMiningModelGrant(text);
            }

            public override Builder CreateBuilder(OraCreateMiningModelGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that a composition container can pick
        /// it up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : AST.Compound.CompoundSerializer<OraCreateMiningModelGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here is the read order in CreateObject; changing one without the
            /// other corrupts the rebuilt node.
            /// </summary>
            protected override void WriteChildren(OraCreateMiningModelGrant node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Create);
                node.Any.Serialize(ctx);
                ctx.Write<OraKeyword>(node.Mining);
                ctx.Write<OraKeyword>(node.Model);
            }

            protected override OraCreateMiningModelGrant CreateObject(SerializerContext ctx)
            {
                // Rebuilds the node through the non-validating constructor, so no null-member
                // exception is thrown while reading.
                return new OraCreateMiningModelGrant(
                    (SqlKeyword)ctx.Read(),
                    AST.Option<SqlKeyword>.Read(ctx),
                    (OraKeyword)ctx.Read(),
                    (OraKeyword)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Edits a grant by remembering only the wanted ANY state; the other keywords are taken
        /// from the origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : AST.CompoundBuilder<OraCreateMiningModelGrant>
        {
            /// <summary>
            /// Three states: null keeps ANY unchanged, true requests it and false drops it.
            /// </summary>
            private bool? any;

            public Builder(OraCreateMiningModelGrant origin = null)
                : base(origin)
            {
                // The flag is set only when the origin already has ANY; otherwise it stays null,
                // not false.
                if (origin is not null && origin.Any.HasValue)
                {
                    any = true;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.CreateMiningModelGrant; }
            }

            public bool? Any
            {
                get { return any; }
                set
                {
                    any = value;
                    // Every set call marks the builder as modified, whatever the value.
                    SetModified();
                }
            }

            protected override OraCreateMiningModelGrant BuildImpl()
            {
                // With an origin, delegates to Copy. For example, setting Any = null on a builder
                // whose origin has ANY yields a copy that still has ANY.
                if (Origin is not null)
                {
                    return Origin.Copy(any, CopyTrackerToken);
                }
                // With no origin, the node comes from OraEmit using any and the builder's
                // comments. A null-argument failure there is rethrown as the builder's
                // missing-member exception.
                try
                {
                    return OraEmit.Instance.CreateMiningModelGrant(any, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

}
