/*
 * Represents a default-value option whose only child is a keyword, and turns that keyword into a
 * name expression when a default value is requested. Nodes come from the validating internal
 * constructors, the nested builder, copying or replacement through TdEmit, or the serializer, and
 * each of these reaches one of the protected constructors that store Database. The nested factory
 * supplies error nodes and builders, while GetSlot and SlotCount expose the single child to
 * generic tree walkers.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class TdDefaultOptionDatabase : SqlDefaultOption, ISqlDefaultValueOption
    {
        public const string NodeName = "DefaultOptionDatabase";
        public readonly SqlKeyword Database;
        private static readonly Nil InitToken;

        /// <summary>
        /// The keyword's text is cast to an identifier, so the default expression is a one-part
        /// name spelled like the keyword rather than the keyword node itself.
        /// </summary>
        public SqlExpr GetDefaultValueExpression() => SqlEmit.Instance.SingleNameExpr((SqlIdent) Database.Text);

        /// <summary>
        /// Validation runs inside the this-initializer argument, so a null keyword throws before
        /// the base constructor runs. MemberValidation only ever returns true, so the ternary
        /// always forwards the argument unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionDatabase(SqlKeyword database)
            : this(MemberValidation(database) ? database : null, 0) ///<see cref="MemberValidation"/>
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword database)
        {
            string missing = database == null ? "Database" : null;
            if (missing != null)
            {
                // The exception's parameter name is the member name, not the constructor's
                // argument name.
                throw new ArgumentNullException(missing, "TdDefaultOptionDatabase must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the child without validation; the unused int only separates this overload from
        /// the others, and the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDatabase(SqlKeyword database, int __filler) : base(0)
        {
            // Reading the static field touches the value the static constructor copied from
            // TdLanguageServices; the result is discarded.
            _ = InitToken;
            Database = database;
        }

        [ExcludeFromCodeCoverage]
        internal TdDefaultOptionDatabase(SqlKeyword database, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(database) ? database : null) { }

        /// <summary>
        /// Unlike the error constructors below, this one passes false for the error flag and stores
        /// the child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDatabase(ref LocationInfo locationInfo, SqlKeyword database) : base(ref locationInfo, false)
        {
            _ = InitToken;
            Database = database;
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDefaultOptionDatabase(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built only from a location: the flag is fixed at true and Database stays
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDefaultOptionDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDefaultOptionDatabase(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.DefaultOptionDatabase; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only child; any other index throws, matching SlotCount of 1.
            if (index == 0) return slot.Fill(Database);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdDefaultOptionDatabase, Builder> Factory
        {
            // The factory is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public TdDefaultOptionDatabase Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // The copy is made through the emitter with the same keyword instance, and TrackCopy
            // then records it with the optional token source.
            var copy = TdEmit.Instance.CreateDefaultOptionDatabase(Database);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context may substitute the keyword; a new node is always built, even when the
            // keyword comes back unchanged.
            return TdEmit.Instance.CreateDefaultOptionDatabase(ctx.Apply(Database));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        /// <summary>
        /// Runs once per type, before any instance is created or any static member is used, so
        /// every constructor sees the copied token.
        /// </summary>
        static TdDefaultOptionDatabase()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary> Type: TdDefaultOptionDatabase </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDefaultOptionDatabase, Builder>
        {
            protected override TdDefaultOptionDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new TdDefaultOptionDatabase(ref location);
            }

            protected override TdDefaultOptionDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDefaultOptionDatabase(text);
            }

            public override Builder CreateBuilder(TdDefaultOptionDatabase node)
            {
                return new Builder(node);
            }
        }

        /// <summary>Type serializer that supports TdDefaultOptionDatabase</summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDefaultOptionDatabase>
        {
            private const long uniqueKey = 639276723623577699;

            public override long Key => uniqueKey;

            protected override void WriteChildren(TdDefaultOptionDatabase node, SerializerContext ctx)
            {
                // Only the keyword is written, and CreateObject reads exactly one value back.
                ctx.Write(node.Database);
            }

            protected override TdDefaultOptionDatabase CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the deserialized keyword bypasses
                // MemberValidation.
                return new TdDefaultOptionDatabase((SqlKeyword) ctx.Read(), 0);
            }
        }

        /// <summary> Builder for TdDefaultOptionDatabase </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDefaultOptionDatabase>
        {
            public Builder(TdDefaultOptionDatabase origin = default) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.DefaultOptionDatabase; }
            }

            protected override TdDefaultOptionDatabase BuildImpl()
            {
                // With an origin, building returns a copy of it, because this builder exposes no
                // members to change.
                if (Origin != default)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the emitter creates the node from the collected comments
                    // alone. A missing-argument exception is rethrown as the builder's
                    // missing-member exception.
                    return TdEmit.Instance.DefaultOptionDatabase(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
