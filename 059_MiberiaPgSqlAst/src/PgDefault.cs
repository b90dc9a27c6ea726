/*
 * Models the DEFAULT partition bound as a syntax node holding a single keyword child, following
 * the same construction, slot, copy, replace and serialization pattern as PgBoundSpecWith. Public
 * constructors reject a null keyword, while the filler overload used by deserialization and the
 * error-node constructors assign without checking. Because the keyword is the node's only content,
 * Copy and the Builder take no member values and simply rebuild the node through PgEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    ///<summary>
    ///Represents DEFAULT as the partition boundary specification.
    ///</summary>
    public class PgDefault : PgForValuesOrDefault
    {
        ///<summary>
        ///Represents the member: Default.
        ///</summary>
        public readonly SqlKeyword Default;
        ///<summary>
        ///Node name.
        ///</summary>
        public const string NodeName = "Default";

        ///<summary>
        ///Factory to create <see cref="PgDefault"/> or <see cref="PgDefault.Builder"/> instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgDefault, PgDefault.Builder> Factory => factory ?? (factory = new NodeFactory());

        // private data
        private static NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to tag serialized PgDefault nodes.
        /// </summary>
        private const long uniqueKey = 639276723731768581;

        [ExcludeFromCodeCoverage]
        internal PgDefault(SqlKeyword @default)
            : this(MemberValidation(@default) ? @default : null, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @default)
        {
            var notAllowedNull = @default is null ? nameof(Default) : null;
            if(notAllowedNull != null)
                throw new ArgumentNullException(notAllowedNull, $"{nameof(PgDefault)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated assignment path, reached from the serializer's CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgDefault(SqlKeyword @default, int __filler)
            : base(0)
        {
            Default = @default;
        }

        /// <summary>
        /// Validates the keyword, then forwards the location to the overload that passes isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgDefault(SqlKeyword @default, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@default) ? @default : null)
        { }

        [ExcludeFromCodeCoverage]
        protected PgDefault(ref LocationInfo locationInfo, SqlKeyword @default)
            : base(ref locationInfo, false)
        {
            Default = @default;
        }

        [ExcludeFromCodeCoverage]
        protected PgDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PgDefault(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node: isError is true and Default stays null, so readers must expect a null
        /// keyword here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PgDefault(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.Default;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The only slot is index 0; every other index, including negative ones, throws
            // ArgumentException.
            if(index == 0) return slot.Fill(Default);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// With nothing replaceable, the copy is rebuilt from the same keyword and only adds copy
        /// tracking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgDefault Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ast = PgEmit.Instance.CreateDefault(Default);
            TrackCopy(ast, trackerTokenSource);
            return ast;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer, so Replace can swap it even though Copy
            // cannot.
            return PgEmit.Instance.CreateDefault(
                ctx.Apply(Default));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgDefault, PgDefault.Builder>
        {
            protected override PgDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PgDefault(ref location);
            }

            protected override PgDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgDefault(text);
            }

            public override PgDefault.Builder CreateBuilder(PgDefault node)
            {
                return new PgDefault.Builder(node);
            }
        }

        ///<summary>
        ///<see cref="ISerializerDelegate"/> implementation for <see cref="PgDefault"/>.
        ///</summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgDefault>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PgDefault node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
            }

            protected override PgDefault CreateObject(SerializerContext ctx)
            {
                // Reads back the single keyword written by WriteChildren, skipping null validation
                // through the filler overload.
                return new PgDefault((SqlKeyword)ctx.Read(), 0);
            }
        }

        ///<summary>
        ///The builder class for PgDefault instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgDefault>
        {
            /// <summary>
            /// The builder holds no members, so an origin needs no seeding.
            /// </summary>
            public Builder(PgDefault origin = null)
                :base(origin)
            {
            }

            public override int TypeId => PgConstants.Default;

            protected override PgDefault BuildImpl()
            {
                // With an origin the build is a copy. Otherwise PgEmit creates the keyword itself
                // and attaches Comments, and any ArgumentNullException is rethrown as the
                // missing-member exception.
                if(Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                
                try
                {
                    return PgEmit.Instance.Default(Comments);
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
