/*
 * Models a fixed three-keyword syntax-tree node, a build keyword followed by MISSING and INDEXES
 * keywords, that can also stand as an error node built from a location or raw text. The internal
 * constructors reject null keywords, while the protected ones store what they are given. The
 * slots, Copy, Replace and the serializer all list the keywords in the same order. The nested
 * Builder holds no child values of its own: it either copies its origin or asks Db2Emit for a new
 * node, passing only its comments.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Immutable;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Represents a Db2BuildMissingIndexes node of a Abstract Syntax Tree (AST).
    /// </summary>
    public class Db2BuildMissingIndexes : Db2Compound
    {
        /// <summary>
        /// The build node.
        /// </summary>
        public readonly SqlKeyword Build;

        /// <summary>
        /// The MISSING node.
        /// </summary>
        public readonly Db2Keyword MISSING;

        /// <summary>
        /// The INDEXES node.
        /// </summary>
        public readonly Db2Keyword INDEXES;

        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "BuildMissingIndexes";

        /// <summary>
        /// The validation call sits in the argument list so it runs before the chained constructor
        /// stores the keywords. It returns true or throws, so build is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2BuildMissingIndexes(SqlKeyword build, Db2Keyword mISSING, Db2Keyword iNDEXES) : this(MemberValidation(build, mISSING, iNDEXES) ? build : null, mISSING, iNDEXES, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword build, Db2Keyword mISSING, Db2Keyword iNDEXES)
        {
            // Checks run in declared order and the first null is named. With build and INDEXES
            // both null, the message names "Build".
            string message = build == null ? "Build" : mISSING == null ? "MISSING" : iNDEXES == null ? "INDEXES" : null;
            if (message != null) throw new System.ArgumentNullException(message, "Db2BuildMissingIndexes must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only sets this overload apart from the validating one and is ignored. The
        /// serializer uses it to store children without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2BuildMissingIndexes(SqlKeyword build, Db2Keyword mISSING, Db2Keyword iNDEXES, int __filler) : base(0)
        {
            this.Build = build;
            this.MISSING = mISSING;
            this.INDEXES = iNDEXES;
        }

        [ExcludeFromCodeCoverage]
        internal Db2BuildMissingIndexes(SqlKeyword build, Db2Keyword mISSING, Db2Keyword iNDEXES, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(build, mISSING, iNDEXES) ? build : null, mISSING, iNDEXES)
        {
        }

        /// <summary>
        /// Passes false as the error flag for a node built from real children. The error
        /// constructors below pass true and leave all three keywords null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2BuildMissingIndexes(ref LocationInfo locationInfo, SqlKeyword build, Db2Keyword mISSING, Db2Keyword iNDEXES) : base(ref locationInfo, false)
        {
            this.Build = build;
            this.MISSING = mISSING;
            this.INDEXES = iNDEXES;
        }

        [ExcludeFromCodeCoverage]
        protected Db2BuildMissingIndexes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2BuildMissingIndexes(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2BuildMissingIndexes(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2BuildMissingIndexes(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.BuildMissingIndexes;

        /// <summary>
        /// Slots 0, 1 and 2 match the declared order. Index 3 or higher, or any negative index,
        /// throws, so keep this in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.Build),
            1 => slot.Fill(this.MISSING),
            2 => slot.Fill(this.INDEXES),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gives the shared factory error nodes for a location or a text sequence, and builders
        /// seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2BuildMissingIndexes, Db2BuildMissingIndexes.Builder>
        {
            protected override Db2BuildMissingIndexes CreateErrorNode(ref LocationInfo location)
            {
                return new Db2BuildMissingIndexes(ref location);
            }

            protected override Db2BuildMissingIndexes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2BuildMissingIndexes(text);
            }

            public override Db2BuildMissingIndexes.Builder CreateBuilder(Db2BuildMissingIndexes node)
            {
                return new Db2BuildMissingIndexes.Builder(node);
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access, then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2BuildMissingIndexes, Db2BuildMissingIndexes.Builder> Factory => 
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no child overrides, so a copy always carries the same three keywords as this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2BuildMissingIndexes Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            Db2BuildMissingIndexes copy;
            copy = Db2Emit.Instance.CreateBuildMissingIndexes(this.Build, this.MISSING, this.INDEXES);
            // Links the new node to this one as its copy, through the optional token source.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword is passed through the replacer context in slot order before the node is
            // rebuilt.
            return Db2Emit.Instance.CreateBuildMissingIndexes(ctx.Apply(this.Build), ctx.Apply(this.MISSING), ctx.Apply(this.INDEXES));
        }

        /// <summary>
        /// The key this type's serializer reports. It is distinct from the keys of the sibling node
        /// types here.
        /// </summary>
        private const long uniqueKey = 639276723740311962L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2BuildMissingIndexes>
        {
            public override long Key => Db2BuildMissingIndexes.uniqueKey;
            /// <summary>
            /// Written in the order Build, MISSING, INDEXES, which CreateObject reads back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(Db2BuildMissingIndexes node, SerializerContext ctx)
            {
                ctx.Write(node.Build);
                ctx.Write(node.MISSING);
                ctx.Write(node.INDEXES);
            }

            protected override Db2BuildMissingIndexes CreateObject(SerializerContext ctx)
            {
                // The Read calls are evaluated left to right, so each cast lines up with the
                // written order. The filler constructor skips null validation.
                return new Db2BuildMissingIndexes((SqlKeyword)ctx.Read(), (Db2Keyword)ctx.Read(), (Db2Keyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Has no settable members, because the node's children are fixed keywords.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2BuildMissingIndexes>
        {

            public Builder(Db2BuildMissingIndexes origin = null) : base(origin)
            {
            }

            public override int TypeId => Db2Constants.BuildMissingIndexes;

            /// <summary>
            /// With an origin, the result is a tracked copy of it. Without one, a new node is
            /// requested from Db2Emit using only the builder's comments.
            /// </summary>
            protected override Db2BuildMissingIndexes BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(base.CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.BuildMissingIndexes(this.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // Turns an ArgumentNullException from node creation into the base builder's
                    // missing-member exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
