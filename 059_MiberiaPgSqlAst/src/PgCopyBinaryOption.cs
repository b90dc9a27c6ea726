/*
 * Defines the syntax tree node for a COPY option that holds a single SqlKeyword child, named
 * Binary. Callers create the node through constructors that reject a null child, or through the
 * error constructors used by the node factory, which leave Binary unset. GetSlot and SlotCount
 * expose the child to generic tree walks. Copy and Replace build new nodes through
 * PgEmit.Instance. The nested Serializer writes and reads the child in a fixed order. The Builder
 * either copies an origin node or asks PgEmit for a fresh node carrying only its comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>
    /// Abstract Syntax Tree definition for: PgCopyBinaryOption.
    /// </summary>
    public class PgCopyBinaryOption : PgCompound, IPgCopyOption
    {
        public const string NodeName = "CopyBinaryOption";

        /// <summary>
        /// Single child of the node; it stays null on nodes made by the error constructors.
        /// </summary>
        public readonly SqlKeyword Binary;

        #region Constructors

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null binary throws before the
        /// base constructor runs; MemberValidation never returns false, so the null branch of the
        /// conditional is never used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyBinaryOption(
            SqlKeyword binary)
            : this(
                MemberValidation(binary: binary) ? binary : null,
                0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword binary)
        {
            // Holds the name of the null member, or null when every member is present; that name
            // becomes the exception's parameter name.
            string argument =
                null == binary ? "Binary" : null;
            if (argument != null)
            {
                throw new System.ArgumentNullException(argument, "PgCopyBinaryOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter gives this constructor a different signature from the internal
        /// one above, and it skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgCopyBinaryOption(
            SqlKeyword binary,
            int __filler)
            : base(0)
        {
            Binary = binary;
        }

        /// <summary>
        /// Location-aware variant: it validates first, then chains to the protected overload, whose
        /// parameter order differs only so that the two signatures can be told apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgCopyBinaryOption(
            SqlKeyword binary,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    binary: binary) ? binary : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyBinaryOption(
            ref LocationInfo locationInfo,
            SqlKeyword binary)
            : base(
                ref locationInfo,
                false)
        {
            Binary = binary;
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyBinaryOption(
            ref LocationInfo locationInfo,
            bool isError)
            : base(
                ref locationInfo,
                isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgCopyBinaryOption(
            Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node tied to a source location: it passes true as the error flag and leaves Binary
        /// null; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgCopyBinaryOption(
            ref LocationInfo locationInfo)
            : base(
                ref locationInfo,
                true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgCopyBinaryOption(
            PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.CopyBinaryOption;
            }
        }

        /// <summary>
        /// Slot 0 is the only slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if(index == 0)
            {
                return slot.Fill(Binary);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgCopyBinaryOption, Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused from the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Visitor Support

        [ExcludeFromCodeCoverage]
        public PgCopyBinaryOption Copy(
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            // The copy gets the same Binary reference, and TrackCopy records the link to this node
            // through the optional tracker token source.
            var clone = PgEmit.Instance.CreateCopyBinaryOption(
            this.Binary);
            TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
        {
            // The replacer context gets a chance to substitute the child, and a new node is built
            // from whatever it returns.
            return PgEmit.Instance.CreateCopyBinaryOption(ctx.Apply<SqlKeyword>(this.Binary));
        }

        #endregion

        #region Auxiliary Types

        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<PgCopyBinaryOption>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(
                PgCopyBinaryOption node,
                SerializerContext ctx)
            {
                ctx.Write(node.Binary);
            }

            protected override PgCopyBinaryOption CreateObject(
                SerializerContext ctx)
            {
                // The child is read back in the same order WriteChildren wrote it. The filler
                // constructor skips MemberValidation, so a null read here does not throw at this
                // point.
                return new PgCopyBinaryOption(
                    binary: (SqlKeyword)ctx.Read(),
                    0);
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<PgCopyBinaryOption, Builder>
        {
            protected override PgCopyBinaryOption CreateErrorNode(ref LocationInfo location)
            {
                return new PgCopyBinaryOption(ref location);
            }

            protected override PgCopyBinaryOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgCopyBinaryOption(text);
            }

            public override Builder CreateBuilder(PgCopyBinaryOption node)
            {
                return new Builder(node);
            }
        }

        private const long uniqueKey = 0x08df2acb0f330632;

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<PgCopyBinaryOption>
        {
            public Builder(PgCopyBinaryOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.CopyBinaryOption;
                }
            }

            protected override PgCopyBinaryOption BuildImpl()
            {
                // When the builder wraps an existing node, building just copies that node with the
                // builder's tracker token.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        trackerTokenSource: this.CopyTrackerToken
                        );
                }
                try
                {
                    return PgEmit.Instance.CopyBinaryOption(
                        comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    // A missing required member reported by PgEmit as ArgumentNullException is
                    // rethrown as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion
    }
}
