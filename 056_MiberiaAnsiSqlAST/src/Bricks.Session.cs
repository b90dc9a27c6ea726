/*
 * Defines an immutable syntax-tree node that pairs a required schema path specification with an
 * optional character set specification, with support for copying, rewriting, serializing and
 * building it. The internal constructors call MemberValidation, which throws ArgumentNullException
 * naming Path when it is null. The protected constructors recheck Path with Debug.Assert. Copy and
 * Replace create new nodes through SqlEmit.Instance, while the Builder either copies its Origin or
 * emits a fresh node and turns null-argument failures into missing-member errors. GetSlot exposes
 * Path at index 0 and Character at index 1, and the Serializer writes and reads them in that same
 * order.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlSchemaPathCharacter : SqlSchemaCharacterSetOrPath
    {

        /// <summary>
        /// Required child, non-null on every node built through the validating constructors.
        /// </summary>
        public readonly SqlSchemaPathSpecification Path;
        /// <summary>
        /// Optional child whose absence is carried by the Option rather than by null.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlSchemaCharacterSetSpecification> Character;

        public const string NodeName = "SchemaPathCharacter";
        /// <summary>
        /// Validates path and then chains to the filler overload. If validation fails, the
        /// exception is thrown first, so the ternary's null branch is never taken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaPathCharacter(
            global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification path, 
            Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification> character) 
            : this((MemberValidation(path) ? path : null), character, 0){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification path
        )
        {
            // Maps a null path to the member name "Path", so the thrown ArgumentNullException
            // names it. For example, path == null gives ParamName "Path".
            string propertyName = (path == null ? "Path" : null);
            if (propertyName != null)
            {
                throw new System.ArgumentNullException(propertyName, "SqlSchemaPathCharacter must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int filler only separates this overload from the internal one with the same first
        /// two parameters, and it is the overload the serializer calls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaPathCharacter(
            global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification path, 
            Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification> character, 
            int __filler
        ) : base(0)
        {
            // Runs only in debug builds, because Debug.Assert calls are removed from release
            // builds.
            System.Diagnostics.Debug.Assert(MemberValidation(path));
            this.Path = path;
            this.Character = character;
        }

        /// <summary>
        /// Location-carrying variant that validates path and then reaches the location-first
        /// protected constructor with its arguments reordered.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlSchemaPathCharacter(
            global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification path, 
            Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification> character, 
            ref Zenletia.Common.AST.LocationInfo locationInfo
        ) : this(
            ref locationInfo, 
            (MemberValidation(path) ? path : null), 
            character) {}
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaPathCharacter(
            ref Zenletia.Common.AST.LocationInfo locationInfo, 
            global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification path, 
            Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification> character
        ) : base(ref locationInfo, false)
        {
            System.Diagnostics.Debug.Assert(MemberValidation(path));
            this.Path = path;
            this.Character = character;
        }
        /// <summary>
        /// Error constructor that skips validation and leaves Path and Character at their defaults.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaPathCharacter(
            ref Zenletia.Common.AST.LocationInfo locationInfo, 
            bool isError
        ) : base(ref locationInfo, isError)
        {

        }
        /// <summary>
        /// Used by NodeFactory to build error nodes from raw text.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSchemaPathCharacter(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing true as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlSchemaPathCharacter(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlSchemaPathCharacter(PlainAtom node) : base(node)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.SchemaPathCharacter;
            }
        }

        /// <summary>
        /// Slots are Path then Character, matching a SlotCount of 2 and the serializer's order. The
        /// required child is filled through slot.Fill, and the optional one fills the slot itself.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Path);
                case 1:
                    return this.Character.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Created by the Factory getter on first access and reused afterwards.
        /// </summary>
        static Zenletia.Common.AST.Factory<SqlSchemaPathCharacter, SqlSchemaPathCharacter.Builder> factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SqlSchemaPathCharacter, SqlSchemaPathCharacter.Builder> Factory 
        { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Each argument left at its default keeps the current value: a null path falls back to
        /// Path and a null character Option falls back to Character. For example, Copy(character:
        /// x) keeps Path and replaces Character.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlSchemaPathCharacter Copy(
            global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification path = default, 
            Option<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification>? character = default, 
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = Miberia.AnsiSql.AST.SqlEmit.Instance.CreateSchemaPathCharacter(
                        path: path ?? this.Path,
                        character: character ?? this.Character);
            // Registers the copy against this node through TrackCopy with the caller's token
            // source before returning it.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx
        ) {
            // Runs ctx.Apply over both children so nested replacements carry into the new node.
            // The result is not tracked as a copy.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.CreateSchemaPathCharacter(
                        path: ctx.Apply(this.Path),
                        character: ctx.Apply(this.Character)
            );
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSchemaPathCharacter, SqlSchemaPathCharacter.Builder>
        {
            protected override SqlSchemaPathCharacter CreateErrorNode(
                ref LocationInfo location)
            {
                return new SqlSchemaPathCharacter(ref location);
            }

            protected override SqlSchemaPathCharacter CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SqlSchemaPathCharacter(text);
            }

            public override SqlSchemaPathCharacter.Builder CreateBuilder(SqlSchemaPathCharacter node)
            {
                return new SqlSchemaPathCharacter.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serialization framework can
        /// discover it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSchemaPathCharacter>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlSchemaPathCharacter node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Writes Path as a plain node and Character through its Option, and CreateObject
                // reads them back in this order.
                ctx.Write(node.Path);
                node.Character.Serialize(ctx);
            }

            protected override SqlSchemaPathCharacter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Casts the read node back to SqlSchemaPathSpecification and uses the filler
                // constructor, where Path is checked only by Debug.Assert.
                return new SqlSchemaPathCharacter(
                    (global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification)ctx.Read(),
                    Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723486396163L;



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSchemaPathCharacter>
        {
            /// <summary>
            /// Each member holds either a direct value or a nested builder, and BuildImpl uses the
            /// builder's result when one is set.
            /// </summary>
            private Member<global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification> path;
            private Member<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification> character;

            public Builder(SqlSchemaPathCharacter origin = null) : base(origin)
            {
                if (origin != null)
                {
                    {
                            // Path is copied unconditionally because it is required, while
                            // Character is copied only when its Option has a value.
                            path.Value = origin.Path;
                        if (origin.Character.HasValue)
                        {
                            character.Value = origin.Character.Value;
                        }
                    }
                }

            }


            public override int TypeId
            {
                get
                {
                    return SqlConstants.SchemaPathCharacter;
                }
            }

            public global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification Path
            {
                get { return this.path.Value; }
                // Rejects null at assignment time with ArgumentNullException.
                set { this.path.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Path value can't be null."), this); }
            }

            public TBuilder GetPathBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref path);
            }

            /// <summary>
            /// Convenience overload that uses SqlSchemaPathSpecification's own Factory.
            /// </summary>
            public global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification.Builder GetPathBuilder()
            {
                return GetPathBuilder(global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification.Factory);
            }

            public void SetPathBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification
            {
                this.path.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification> GetPathSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member in place.
                return CreateMemberProxy(this, static builder => ref builder.path);
            }

            public global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification Character
            {
                get { return this.character.Value; }
                // Accepts null, since Character is optional.
                set { this.character.SetValue(value, this); }
            }

            public TBuilder GetCharacterBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref character);
            }

            public void SetCharacterBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification
            {
                this.character.SetBuilder(builder, this);
            }

            public MemberProxy<global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification> GetCharacterSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.character);
            }


            protected override SqlSchemaPathCharacter BuildImpl()
            {
                // With an origin, the result is a copy of it tracked with CopyTrackerToken, with
                // Character wrapped through Option.New.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        path: (global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification)(this.path.Builder?.Build() ?? this.path.Value),
                        character: Option.New((global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification)(this.character.Builder?.Build() ?? this.character.Value)),
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                try
                {
                    // Without an origin, a fresh node is emitted, and any ArgumentNullException
                    // raised here is rethrown as the builder's missing-member exception.
                    return Miberia.AnsiSql.AST.SqlEmit.Instance.SchemaPathCharacter(
                        path: (global::Miberia.AnsiSql.AST.SqlSchemaPathSpecification)(this.path.Builder?.Build() ?? this.path.Value), 
                        character: (global::Miberia.AnsiSql.AST.SqlSchemaCharacterSetSpecification)(this.character.Builder?.Build() ?? this.character.Value));
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }





        }

    }
}
