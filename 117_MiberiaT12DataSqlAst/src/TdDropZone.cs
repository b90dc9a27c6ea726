/*
 * Models a DROP ZONE statement as a syntax node that holds two keywords and a zone name. Its
 * constructors either validate the members or build error nodes. Copy, Replace and the Builder all
 * create new nodes through TdEmit rather than changing this one. The nested Serializer writes the
 * three children in a fixed order and reads them back in that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdDropZone : SqlDataDefinitionLanguage, IT12DataAst
    {
        public const string NodeName = "DropZone";

        /// <summary>
        /// Set once in the static constructor from TdLanguageServices.InitToken, and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        public readonly SqlKeyword Drop;
        public readonly SqlKeyword Zone;
        public readonly SqlName Name;


        /// <summary>
        /// Validation runs inside the constructor-initializer argument, so a null member throws
        /// before the base constructor runs. The ternary always yields drop, because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDropZone(SqlKeyword drop, SqlKeyword zone, SqlName name) : this(MemberValidation(drop, zone, name) ? drop : null, zone, name, 0) { } 

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop, SqlKeyword zone, SqlName name)
        {
            // Only the first null member is reported, checked in the order Drop, Zone, Name. For
            // example, a null zone together with a null name gives the parameter name "Zone".
            string message = drop == null ? "Drop" : zone == null ? "Zone" : name == null ? "Name" : null;
            if (message != null) throw new System.ArgumentNullException(message, "TdDropZone must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler argument gives this unchecked constructor a signature distinct from
        /// the validating one. The serializer calls it directly, so deserialized nodes skip the
        /// null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropZone(SqlKeyword drop, SqlKeyword zone, SqlName name, int __filler) : base(0)
        {
            // Reading the static field ties instance creation to the static constructor that fills
            // it.
            _ = InitToken;
            this.Drop = drop;
            this.Zone = zone;
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal TdDropZone(SqlKeyword drop, SqlKeyword zone, SqlName name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, zone, name) ? drop : null, zone, name) { }

        [ExcludeFromCodeCoverage]
        protected TdDropZone(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword zone, SqlName name) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Drop = drop;
            this.Zone = zone;
            this.Name = name;
        }

        /// <summary>
        /// Error constructors leave Drop, Zone and Name null, so code that reads an error node must
        /// expect null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDropZone(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDropZone(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDropZone(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdDropZone(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DropZone;

        /// <summary>
        /// Index 0 is Drop, 1 is Zone and 2 is Name, matching SlotCount of 3; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Drop);
                case 1: return slot.Fill(Zone);
                case 2: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDropZone, TdDropZone.Builder>
        {
            protected override TdDropZone CreateErrorNode(ref LocationInfo location)
            {
                return new TdDropZone(ref location);
            }

            protected override TdDropZone CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDropZone(text);
            }

            public override TdDropZone.Builder CreateBuilder(TdDropZone node)
            {
                return new TdDropZone.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdDropZone, TdDropZone.Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

        /// <summary>
        /// Only the name can be swapped: null keeps the current name, and the existing Drop and
        /// Zone keywords are reused. TrackCopy then links the new node to this one, using the token
        /// source when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDropZone Copy(SqlName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdDropZone ret = TdEmit.Instance.CreateDropZone(this.Drop, this.Zone, name ?? this.Name);
            this.TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        /// <summary>
        /// Each child goes through the replacer context and a fresh node is built from the results,
        /// so the keywords can change here even though Copy cannot change them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            TdEmit.Instance.CreateDropZone(ctx.Apply(this.Drop), ctx.Apply(this.Zone), ctx.Apply(this.Name));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        static TdDropZone()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Exported as ISerializerDelegate for MEF discovery; Key returns the fixed uniqueKey
        /// constant for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDropZone>
        {

            public override long Key => uniqueKey;

            /// <summary>
            /// The write order Drop, Zone, Name must match the read order in CreateObject, or the
            /// casts there would fail.
            /// </summary>
            protected override void WriteChildren(TdDropZone node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                ctx.Write(node.Zone);
                ctx.Write(node.Name);
            }

            protected override TdDropZone CreateObject(SerializerContext ctx)
            {
                return new TdDropZone((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723624022501L;

        /// <summary>
        /// Only the name is exposed; the keywords come from the origin node when copying.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDropZone>
        {
            public Builder(TdDropZone origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            public override int TypeId => TdConstants.DropZone;

            public SqlName Name { get => name.Value; set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref name); }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => name.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a reference to the name field, so the proxy reads and
            /// writes the builder's member directly without capturing anything.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot() => CreateMemberProxy(this, static b => ref b.name);
            private Member<SqlName> name;


            /// <summary>
            /// With an origin, the node is built by copying it with the current name. Otherwise
            /// TdEmit.DropZone gets only the name and the collected comments, and an
            /// ArgumentNullException for a missing name is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdDropZone BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.name.GetValue(), CopyTrackerToken);
                }
                else try
                {
                    return TdEmit.Instance.DropZone(this.name.GetValue(), Comments);
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }



        }
    }
}
