/*
 * Represents the REFRESH alter action as a syntax node whose only child is the REFRESH keyword;
 * implementing ISfAlterAction lets it stand as the action of an alter statement such as
 * SfAlterTask. Internal constructors null-check the keyword before chaining to protected ones, and
 * error constructors build placeholders from a location or raw text. Slot access, serialization
 * and replacement each deal with that single child, and Builder either copies an origin or asks
 * SfEmit for a new node.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    using ICompound = Zenletia.Common.AST.ICompound;


    public class SfRefreshAlterAction
        : SfCompound
        , ISfAlterAction
    {
        /// <summary>
        /// The sole child, exposed as slot 0 and the only value the Serializer writes and reads.
        /// </summary>
        public readonly SqlKeyword Refresh;


        public const string NodeName = "RefreshAlterAction";


        private static NodeFactory factory;


        private const long uniqueKey = 639276724022641545L;


        /// <summary>
        /// MemberValidation runs in the initializer argument, throwing for a null keyword or
        /// returning true so refresh passes through unchanged; the 0 selects the unchecked
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfRefreshAlterAction(SqlKeyword refresh)
            : this(
                MemberValidation( refresh ) ? refresh : null,
                0)
        {
        }


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword refresh)
        {
            string parameterName =
                refresh is null ? "Refresh" : null;
            if (parameterName is object)
            {
                throw new ArgumentNullException(
                    parameterName,
                    "SfRefreshAlterAction must not contain null members.");
            }

            return true;
        }


        /// <summary>
        /// Passes only the filler to the base, because this node keeps its one child in its own
        /// field; no null check happens here, and Serializer.CreateObject reaches it through this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfRefreshAlterAction(
            SqlKeyword refresh,
            int __filler)
            : base(
                0)
        {
            this.Refresh = refresh;
        }


        [ExcludeFromCodeCoverage]
        internal SfRefreshAlterAction(
            SqlKeyword refresh,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation( refresh ) ? refresh : null)
        {
        }


        /// <summary>
        /// Passes false as the error flag, so the result is a regular node at the given location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfRefreshAlterAction(
            ref LocationInfo locationInfo,
            SqlKeyword refresh)
            : base(
                ref locationInfo,
                false)
        {
            this.Refresh = refresh;
        }


        [ExcludeFromCodeCoverage]
        protected SfRefreshAlterAction(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal SfRefreshAlterAction(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// Location-only error node: the error flag is always true and Refresh stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfRefreshAlterAction(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }


        [ExcludeFromCodeCoverage]
        protected SfRefreshAlterAction(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SfConstants.RefreshAlterAction;
            }
        }


        /// <summary>
        /// Only index 0 is valid, matching a SlotCount of 1; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Refresh);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }


        /// <summary>
        /// Created on first read through ??= and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfRefreshAlterAction, Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }


        /// <summary>
        /// Takes no child arguments, so the copy always carries the same Refresh keyword; it is
        /// then registered with the token source through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfRefreshAlterAction Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result =
                SfEmit
                    .Instance
                    .CreateRefreshAlterAction(
                        this.Refresh);

            this.TrackCopy(result, trackerTokenSource);

            return result;
        }


        /// <summary>
        /// The keyword is the only child a replacer can change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateRefreshAlterAction(
                ctx.Apply<SqlKeyword>(this.Refresh));
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfRefreshAlterAction, Builder>
        {
            protected override SfRefreshAlterAction CreateErrorNode(
                ref LocationInfo location)
            {
                return new SfRefreshAlterAction(ref location);
            }


            protected override SfRefreshAlterAction CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new SfRefreshAlterAction(text);
            }


            public override Builder CreateBuilder(SfRefreshAlterAction node)
            {
                return new Builder(node);
            }
        }


        /// <summary>
        /// Writing and reading both cover just the keyword in a single position; CreateObject
        /// passes default as the filler, so a null read from the data is not rejected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfRefreshAlterAction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }


            protected override void WriteChildren(
                SfRefreshAlterAction node, 
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Refresh);
            }


            protected override SfRefreshAlterAction CreateObject(
                Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SfRefreshAlterAction(
                    (SqlKeyword)ctx.Read(),
                    default);
            }
        }


        /// <summary>
        /// Has no members of its own: the keyword cannot be set here, and only the origin, its
        /// tracker token and the comments affect the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfRefreshAlterAction>
        {
            public Builder(SfRefreshAlterAction origin = null)
                : base(origin)
            {
            }


            public override int TypeId
            {
                get
                {
                    return SfConstants.RefreshAlterAction;
                }
            }


            /// <summary>
            /// An origin is copied with this builder's tracker token, keeping its keyword and
            /// ignoring Comments; otherwise SfEmit builds the node from Comments alone, and any
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfRefreshAlterAction BuildImpl()
            {
                if (this.Origin is object)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }

                try
                {
                    return
                        SfEmit
                            .Instance
                            .RefreshAlterAction(this.Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw this.GetMissingMemberException(x);
                }
            }
        }
    }
}
