using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Schema option node pairing a required character set specification with an optional path
    /// specification.
    /// </summary>
    public class SqlSchemaCharacterPath : SqlSchemaCharacterSetOrPath
    {
        public readonly SqlSchemaCharacterSetSpecification Character;

        public readonly Option<SqlSchemaPathSpecification> Path;

        public const string NodeName = "SchemaCharacterPath";

        private static NodeFactory factory;

        /// <summary>
        /// Serialization identity for this node type. It must stay stable and unique among all
        /// serializer keys.
        /// </summary>
        private const long uniqueKey = 639276723486391212L;

        /// <summary>
        /// Retrieves a factory of <see cref="SqlSchemaCharacterPath"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlSchemaCharacterPath, Builder> Factory
        {
            get
            {
                // Lazy, unsynchronized creation. A duplicate factory on a race has no effect
                // beyond the extra allocation.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a new <see cref="SqlSchemaCharacterPath"/> node.
        /// </summary>
        /// <param name="character">The actual value of the <see cref="Character"/> property.</param>
        /// <param name="path">The actual value of the <see cref="Path"/> property.</param>
        /// <returns>
        /// A new <see cref="SqlSchemaCharacterPath"/> node that is a copy of this node with the specified alterations.
        /// </returns>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        public SqlSchemaCharacterPath Copy(SqlSchemaCharacterSetSpecification character = null, Option<SqlSchemaPathSpecification>? path = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. Path is a nullable Option so that callers
            // can pass an empty Option explicitly to drop the path, which a plain null cannot
            // express.
            SqlSchemaCharacterPath node = SqlEmit.Instance.CreateSchemaCharacterPath(character ?? Character, path ?? Path);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Create a copy of this node with the children replaced by the context.
        /// </summary>
        /// <param name="ctx">The replacer context.</param>
        /// <returns>The copy of this node with the children replacement.</returns>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateSchemaCharacterPath(ctx.Apply(Character), ctx.Apply(Path));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSchemaCharacterPath>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SqlSchemaCharacterPath node, SerializerContext ctx)
            {
                ctx.Write(node.Character);
                node.Path.Serialize(ctx);
            }

            protected override SqlSchemaCharacterPath CreateObject(SerializerContext ctx)
            {
                // The path is read through Option.Read, which mirrors Path.Serialize in
                // WriteChildren. Keep both the order and the format in step with the writer.
                return new SqlSchemaCharacterPath((SqlSchemaCharacterSetSpecification)ctx.Read(), Option<SqlSchemaPathSpecification>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Creates a non-terminal <see cref="SqlSchemaCharacterPath"/> node.
        /// </summary>
        /// <param name="character">Initializes the value of <see cref="P:SqlSchemaCharacterPath.Character"/> property, must not be null.</param>
        /// <param name="path">Initializes the value of <see cref="P:SqlSchemaCharacterPath.Path"/> property, must not be null.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///     Throws if any argument is null besides childrens of type <see cref="T:Artinsoft.Common.AST.Option{T}"/> and <see cref="T:Artinsoft.Common.AST.Sequence{T}"/> that are nullable.
        ///     Throws if location information is not complete. In particular, if nor the <see cref="locationInfo"/> neither the <em>children</em> provide the information.
        /// </exception>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        internal SqlSchemaCharacterPath(SqlSchemaCharacterSetSpecification character, Option<SqlSchemaPathSpecification> path) :
            this(MemberValidation(character) ? character : null, path, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSchemaCharacterSetSpecification character)
        {
            string memberName = character == null ? "Character" : null;
            if (memberName != null) throw new System.ArgumentNullException(memberName, "SqlSchemaCharacterPath must not contain null members.");
            return true;
        }

        /// <summary>
        /// The filler only distinguishes this overload. It performs no null check, so the
        /// serializer and the validating constructor are its only callers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterPath(SqlSchemaCharacterSetSpecification character, Option<SqlSchemaPathSpecification> path, int __filler) : base(0)
        {
            Character = character;
            Path = path;
        }

        /// <summary>
        /// Creates a non-terminal <see cref="SqlSchemaCharacterPath"/> node.
        /// </summary>
        /// <param name="location">The information about the source location that surrounds the new node.</param>
        /// <param name="character">Initializes the value of <see cref="P:SqlSchemaCharacterPath.Character"/> property, must not be null.</param>
        /// <param name="path">Initializes the value of <see cref="P:SqlSchemaCharacterPath.Path"/> property, must not be null.</param>
        /// <exception cref="T:System.ArgumentNullException">
        ///     Throws if any argument is null besides childrens of type <see cref="T:Artinsoft.Common.AST.Option{T}"/> and <see cref="T:Artinsoft.Common.AST.Sequence{T}"/> that are nullable.
        ///     Throws if location information is not complete. In particular, if nor the <see cref="locationInfo"/> neither the <em>children</em> provide the information.
        /// </exception>
        /// <estimated>NO</estimated>
        [ExcludeFromCodeCoverage]
        internal SqlSchemaCharacterPath(SqlSchemaCharacterSetSpecification character, Option<SqlSchemaPathSpecification> path, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(character) ? character : null, path) { }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterPath(ref LocationInfo locationInfo, SqlSchemaCharacterSetSpecification character, Option<SqlSchemaPathSpecification> path) : base(ref locationInfo, false)
        {
            Character = character;
            Path = path;
        }

        /// <summary>
        /// Error-node constructors leave Character unassigned, so it can be null on error nodes
        /// despite the validation elsewhere.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterPath(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlSchemaCharacterPath(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlSchemaCharacterPath(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSchemaCharacterPath(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return AST.SqlConstants.SchemaCharacterPath;
            }
        }

        /// <summary>
        /// Path fills its own slot so that an absent option can be represented. Indexes 0 and 1
        /// must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (0 == index)
                return slot.Fill(Character);
            if (1 == index)
                return Path.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSchemaCharacterPath, Builder>
        {
            protected override SqlSchemaCharacterPath CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSchemaCharacterPath(ref location);
            }

            protected override SqlSchemaCharacterPath CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSchemaCharacterPath(text);
            }

            public override Builder CreateBuilder(SqlSchemaCharacterPath node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSchemaCharacterPath>
        {
            private Member<SqlSchemaCharacterSetSpecification> character;

            private Member<SqlSchemaPathSpecification> path;

            public Builder(SqlSchemaCharacterPath origin = null) : base(origin)
            {
                if (origin != null)
                {
                    character.Value = origin.Character;
                    // An absent path leaves the member unset, so building without changes keeps
                    // the path absent.
                    if (origin.Path.HasValue)
                    {
                        path.Value = origin.Path.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.SchemaCharacterPath;
                }
            }

            /// <summary>
            /// Gets or sets the value for <see cref="Character"/> element.
            /// </summary>
            /// <value>A value convertible to <see cref="SqlSchemaCharacterSetSpecification"/> node.<br/>
            /// Getting this property should return a value if it was previously set.<br/>
            /// It is not valid to set this property to <see langword="null"/>, otherwise an <see cref="System.ArgumentNullException"/> will be throw.
            /// </value>
            [ExcludeFromCodeCoverage]
            public SqlSchemaCharacterSetSpecification Character
            {
                get
                {
                    return character.Value;
                }

                set
                {
                    character.SetValue(value ?? throw new System.ArgumentNullException("value", "Character value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the builder for <see cref="Character"/>, assigning one if it is not present.
            /// </summary>
            /// <param name="factory">The factory to use if <see cref="Character"/> is not present.</param>
            /// <returns>The builder for <see cref="Character"/>.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSchemaCharacterSetSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref character);
            }

            /// <summary>
            /// Assigns the specified builder for <see cref="Character"/>.
            /// </summary>
            /// <param name="builder">The builder to assign to <see cref="Character"/>.</param>
            [ExcludeFromCodeCoverage]
            public void SetCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSchemaCharacterSetSpecification
            {
                character.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a <see cref="MemberProxy{TNode}"/> to the <see cref="Character"/> element.
            /// </summary>
            /// <returns>
            /// A new <see cref="MemberProxy{TNode}"/> referencing the <see cref="Character"/> element of the building node.
            /// </returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlSchemaCharacterSetSpecification> GetCharacterSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.character);
            }

            /// <summary>
            /// Gets or sets the value for <see cref="Path"/> element.
            /// </summary>
            /// <value>A value convertible to <see cref="SqlSchemaPathSpecification"/> node.<br/>
            /// Getting this property should return a value if it was previously set.<br/>
            /// It is valid to set this property to <see langword="null"/> to remove the child <see cref="Path"/> element.
            /// </value>
            [ExcludeFromCodeCoverage]
            public SqlSchemaPathSpecification Path
            {
                get
                {
                    return path.Value;
                }

                set
                {
                    // Null is accepted here and clears the optional path, unlike the Character
                    // setter.
                    path.SetValue(value, this);
                }
            }

            /// <summary>
            /// Gets the builder for <see cref="Path"/>, assigning one if it is not present.
            /// </summary>
            /// <param name="factory">The factory to use if <see cref="Path"/> is not present.</param>
            /// <returns>The builder for <see cref="Path"/>.</returns>
            [ExcludeFromCodeCoverage]
            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSchemaPathSpecification where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref path);
            }

            /// <summary>
            /// Gets the <see cref="Builder"/> for element <see cref="Path"/> if any is present; otherwise <see langword="null"/>.
            /// </summary>
            /// <returns>A <see cref="SqlSchemaPathSpecification.Builder"/> for element <see cref="Path"/> if any is present;
            /// <see langword="null"/> if the element is not present.
            /// </returns>
            /// <exception cref="InvalidCastException">
            ///   <para>
            ///     Attempting to retrieve an incompatible builder.
            ///     The element is not inherently compatible with <see cref="SqlSchemaPathSpecification.Builder"/> and no
            ///     builder of <see cref="SqlSchemaPathSpecification.Builder"/> was already created to set the element.
            ///   </para>
            /// </exception>
            [ExcludeFromCodeCoverage]
            public SqlSchemaPathSpecification.Builder GetPathBuilder()
            {
                // Uses the default path factory, so a builder of another type already set for Path
                // causes the InvalidCastException described above.
                return GetPathBuilder(SqlSchemaPathSpecification.Factory);
            }

            /// <summary>
            /// Assigns the specified builder for <see cref="Path"/>.
            /// </summary>
            /// <param name="builder">The builder to assign to <see cref="Path"/>.</param>
            [ExcludeFromCodeCoverage]
            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSchemaPathSpecification
            {
                path.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a <see cref="MemberProxy{TNode}"/> to the <see cref="Path"/> element.
            /// </summary>
            /// <returns>
            /// A new <see cref="MemberProxy{TNode}"/> referencing the <see cref="Path"/> element of the building node.
            /// </returns>
            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlSchemaPathSpecification> GetPathSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.path);
            }

            protected override SqlSchemaCharacterPath BuildImpl()
            {
                if (Origin != null)
                {
                    // An attached path builder takes precedence over a stored path value. When
                    // neither is present, Option.New receives null, so the copy holds no path
                    // rather than keeping the origin's.
                    return Origin.Copy(character.GetValue(), Option.New((path.Builder as IBuilder<SqlSchemaPathSpecification>)?.Build() ?? path.Value), CopyTrackerToken);
                }
                try
                {
                    // Built path takes precedence over the raw value. Only a missing Character can
                    // throw here; an absent path is allowed.
                    return SqlEmit.Instance.SchemaCharacterPath(character.GetValue(), (path.Builder as IBuilder<SqlSchemaPathSpecification>)?.Build() ?? path.Value);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
