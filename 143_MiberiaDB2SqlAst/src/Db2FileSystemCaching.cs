/*
 * Represents a DB2 tablespace option made of an optional NO keyword followed by the required FILE,
 * SYSTEM and CACHING keywords, as an immutable AST node. The node is created in one of three ways:
 * by the validating constructors, by the Serializer from a stream, or through Copy, Replace and
 * the Builder, which all go through Db2Emit.Instance. The node exposes its four children to
 * generic tree code as indexed slots in the order No, File, System, CACHING. That order is also
 * the serialization order. NodeFactory makes error nodes and builders for the parser and
 * transformation passes.
 */
namespace Miberia.DB2.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    public class Db2FileSystemCaching : Db2TablespaceBodyOption
    {
        /// <summary>
        /// Optional NO keyword. An empty Option means the clause was written without NO. It is slot
        /// 0 and the first child serialized.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly SqlKeyword File;
        public readonly SqlKeyword System;
        public readonly Db2Keyword CACHING;
        public const string NodeName = "FileSystemCaching";

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Node is internal and will never be passed.")]
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1310:FieldNamesMustNotContainUnderscore", Justification = "Factory is private scoped, and upper case field name is used by sake of compatibility.")]
        [ExcludeFromCodeCoverage]
        internal Db2FileSystemCaching(Option<SqlKeyword> no, SqlKeyword @file, SqlKeyword system, Db2Keyword cACHING)
            : this(no, MemberValidation(@file, system, cACHING) ? @file : null, system, cACHING, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @file, SqlKeyword system, Db2Keyword cACHING)
        {
            // The checks run in the order File, System, CACHING, and only the first null is named.
            // For example, if @file and system are both null, the exception names "File".
            string parameter = @file == null ? "File" : system == null ? "System" : cACHING == null ? "CACHING" : null;
            if (parameter != null)
            {
                throw new global::System.ArgumentNullException(parameter, $"{nameof(Db2FileSystemCaching)} must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one. It assigns the
        /// members without null checks, and Serializer.CreateObject uses it, so deserialized nodes
        /// are not revalidated.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2FileSystemCaching(Option<SqlKeyword> no, SqlKeyword @file, SqlKeyword system, Db2Keyword cACHING, int __filler)
            : base(0)
        {
            this.No = no;
            this.File = @file;
            this.System = system;
            this.CACHING = cACHING;
        }

        /// <summary>
        /// Runs the same validation as the first constructor but also records the source location.
        /// It chains to the protected overload, which passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2FileSystemCaching(Option<SqlKeyword> no, SqlKeyword @file, SqlKeyword system, Db2Keyword cACHING, ref LocationInfo locationInfo)
            : this(ref locationInfo, no, MemberValidation(@file, system, cACHING) ? @file : null, system, cACHING)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Node is internal and will never be passed.")]
        [ExcludeFromCodeCoverage]
        protected Db2FileSystemCaching(ref LocationInfo locationInfo, Option<SqlKeyword> no, SqlKeyword @file, SqlKeyword system, Db2Keyword cACHING)
            : base(ref locationInfo, false)
        {
            this.No = no;
            this.File = @file;
            this.System = system;
            this.CACHING = cACHING;
        }

        /// <summary>
        /// Assigns no members, so No, File, System and CACHING keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2FileSystemCaching(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2FileSystemCaching(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Makes an error node at a location by passing isError true. NodeFactory.CreateErrorNode
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2FileSystemCaching(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2FileSystemCaching(PlainAtom node)
            : base(node)
        {
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "These methods will not modify their object state.")]
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.FileSystemCaching;

        /// <summary>
        /// The slot indexes follow the keyword order: 0 No, 1 File, 2 System, 3 CACHING. No fills
        /// through its Option, so an absent NO is handled there.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "These methods will not modify their object state.")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.No.Fill(ref slot);
                case 1: return slot.Fill(this.File);
                case 2: return slot.Fill(this.System);
                case 3: return slot.Fill(this.CACHING);
            }

            // Any index outside 0 to 3 throws ArgumentException.
            throw new global::System.ArgumentException("Index out of bounds");
        }
        /// <summary>
        /// This value must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Factory is used to instantiate Db2FileSystemCaching related nodes during parsing and transformation phases.
        /// </summary>
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1304:NonPrivateReadonlyFieldsMustBeginWithUpperCaseLetter", Justification = "Factory needs to be accessible.")]
        [ExcludeFromCodeCoverage]
        public static Factory<Db2FileSystemCaching, Db2FileSystemCaching.Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Gives the shared Factory its error nodes, built from a location or a text sequence, and
        /// a Builder seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2FileSystemCaching, Db2FileSystemCaching.Builder>
        {
            protected override Db2FileSystemCaching CreateErrorNode(ref LocationInfo location)
            {
                return new Db2FileSystemCaching(ref location);
            }

            protected override Db2FileSystemCaching CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2FileSystemCaching(text);
            }

            public override Builder CreateBuilder(Db2FileSystemCaching node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Backing field for the Factory property, which creates it on first read.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2FileSystemCaching>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order No, File, System, CACHING must match the read order in CreateObject,
            /// or children would be read into the wrong members.
            /// </summary>
            protected override void WriteChildren(Db2FileSystemCaching node, SerializerContext ctx)
            {
                node.No.Serialize(ctx);
                ctx.Write(node.File);
                ctx.Write(node.System);
                ctx.Write(node.CACHING);
            }

            /// <summary>
            /// Reads the children back in the same order and uses the non-validating constructor.
            /// </summary>
            protected override Db2FileSystemCaching CreateObject(SerializerContext ctx)
            {
                return new Db2FileSystemCaching(
                    Option<SqlKeyword>.Read(ctx),
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723740779227L;

        /// <summary>
        /// Instances of Db2FileSystemCaching are immutable and can only be created
        /// via its builder. See <see cref="Copy"/> for partial modifications on the AST structure.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2FileSystemCaching Copy(
            bool? no = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only No can change. A null argument keeps the current No, true sets the NO keyword,
            // and false clears it to an empty Option. File, System and CACHING are reused from
            // this node.
            var copy = Db2Emit.Instance.CreateFileSystemCaching(
                no.HasValue ? no.Value ? Keyword.No : Option.Empty : this.No,
                this.File,
                this.System,
                this.CACHING);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from ctx.Apply of each of the four children, kept in slot order.
            return Db2Emit.Instance.CreateFileSystemCaching(
                ctx.Apply(this.No),
                ctx.Apply(this.File),
                ctx.Apply(this.System),
                ctx.Apply(this.CACHING));
        }
        /// <summary>
        /// Db2FileSystemCaching Builder.
        /// </summary>
        /// <remarks>
        /// A Builder can be constructed from an existing node or from scratch by specifying
        /// its constructor parameters. Builders can also be created from the factory methods
        /// and specify required fields via its property setters. Required fields can be created
        /// on demand when needed. The final object is built invoking the <see cref="IBuilder{T}.Build"/> method.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2FileSystemCaching>
        {
            public override int TypeId => Db2Constants.FileSystemCaching;
            public bool? No
            {
                get
                {
                    return this.no;
                }

                set
                {
                    this.no = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Null means "not set". On the Copy path in BuildImpl, a null value leaves the
            /// origin's No unchanged.
            /// </summary>
            private bool? no;

            public Builder(Db2FileSystemCaching origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The value is set to true only when the origin has NO. Otherwise it stays
                    // null, and Copy then keeps the origin's empty No.
                    if (origin.No.HasValue)
                    {
                        this.no = origin.No.HasValue;
                    }
                }
            }

            protected override Db2FileSystemCaching BuildImpl()
            {
                // With an origin, only No is passed to Copy. Without one, Db2Emit builds the node
                // from no and the builder's Comments alone.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.no,
                        this.CopyTrackerToken);
                }

                try
                {
                    return Db2Emit.Instance.FileSystemCaching(
                        this.no,
                        Comments);
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // An ArgumentNullException raised during emission is rethrown as the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
