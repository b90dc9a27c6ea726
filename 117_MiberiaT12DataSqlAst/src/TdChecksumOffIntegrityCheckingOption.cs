/*
 * Represents the OFF form of the checksum integrity checking option as a syntax tree node with one
 * child, the Off keyword, in slot 0. Checked constructors reject a null keyword and then chain to
 * unchecked ones. Error constructors build a node from a location or raw text without setting the
 * keyword. Copy and Replace build new nodes through TdEmit.Instance, and the nested Serializer
 * round-trips the single child. The Builder has no settable members, so it either copies its
 * origin or asks TdEmit for a fresh node, passing only comments.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
#pragma warning disable CA1045
#pragma warning disable CA1062
#pragma warning disable CA1506

namespace Miberia.T12Data.Sql.Ast
{
    public class TdChecksumOffIntegrityCheckingOption : TdChecksumIntegrityCheckingOption
    {
        /// <summary>
        /// Holds the OFF keyword; it stays null in error nodes built from a location or raw text.
        /// </summary>
        public SqlKeyword Off;
        public const string NodeName = "ChecksumOffIntegrityCheckingOption";

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static TdChecksumOffIntegrityCheckingOption.NodeFactory factory;

        /// <summary>
        /// Returned as the nested Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723624168804L;

        /// <summary>
        /// MemberValidation runs in the constructor initializer, so a null keyword throws
        /// ArgumentNullException with parameter name "Off" before the base constructor runs.
        /// Otherwise the keyword passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdChecksumOffIntegrityCheckingOption(SqlKeyword off)
            : this(MemberValidation(off) ? off : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword off)
        {
            string text = ((off == null) ? "Off" : null);
            if (text != null)
            {
                throw new ArgumentNullException(text, "TdChecksumOffIntegrityCheckingOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the keyword without checking it. CreateObject uses this overload, and __filler
        /// only keeps its signature apart from the checked one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdChecksumOffIntegrityCheckingOption(SqlKeyword off, int __filler)
            : base(0)
        {
            Off = off;
        }

        /// <summary>
        /// Checked variant that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdChecksumOffIntegrityCheckingOption(SqlKeyword off, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(off) ? off : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOffIntegrityCheckingOption(ref LocationInfo locationInfo, SqlKeyword off)
            : base(ref locationInfo, isError: false)
        {
            Off = off;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOffIntegrityCheckingOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, used by NodeFactory; Off stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdChecksumOffIntegrityCheckingOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location, always marked with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdChecksumOffIntegrityCheckingOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOffIntegrityCheckingOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ChecksumOffIntegrityCheckingOption;

        /// <summary>
        /// Only index 0 is valid, which matches a SlotCount of 1; every other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Off);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdChecksumOffIntegrityCheckingOption, TdChecksumOffIntegrityCheckingOption.Builder> Factory => factory ?? (factory = new TdChecksumOffIntegrityCheckingOption.NodeFactory());

        /// <summary>
        /// Takes no replacement child, so the copy always reuses the current Off keyword. TrackCopy
        /// then links the new node to the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdChecksumOffIntegrityCheckingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdChecksumOffIntegrityCheckingOption tdChecksumOffIntegrityCheckingOption = TdEmit.Instance.CreateChecksumOffIntegrityCheckingOption(Off);
            TrackCopy(tdChecksumOffIntegrityCheckingOption, trackerTokenSource);
            return tdChecksumOffIntegrityCheckingOption;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to the keyword and wraps the result in a new node.
            return TdEmit.Instance.CreateChecksumOffIntegrityCheckingOption(ctx.Apply(Off));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdChecksumOffIntegrityCheckingOption, TdChecksumOffIntegrityCheckingOption.Builder>
        {
            protected override TdChecksumOffIntegrityCheckingOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdChecksumOffIntegrityCheckingOption(ref location);
            }

            protected override TdChecksumOffIntegrityCheckingOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdChecksumOffIntegrityCheckingOption(text);
            }

            public override TdChecksumOffIntegrityCheckingOption.Builder CreateBuilder(TdChecksumOffIntegrityCheckingOption node)
            {
                return new TdChecksumOffIntegrityCheckingOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdChecksumOffIntegrityCheckingOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// This single Write must stay paired with the single Read in CreateObject, since the
            /// child is read back by position.
            /// </summary>
            protected override void WriteChildren(TdChecksumOffIntegrityCheckingOption node, SerializerContext ctx)
            {
                ctx.Write(node.Off);
            }

            protected override TdChecksumOffIntegrityCheckingOption CreateObject(SerializerContext ctx)
            {
                return new TdChecksumOffIntegrityCheckingOption((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Use the builder methods to modify this
        ///  compound {Keyword OFF in the context of the 
        ///  Checksum Integrity Checking option}.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdChecksumOffIntegrityCheckingOption>
        {
            /// <summary>
            /// Syntax constructor: Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <remarks>
            /// Constructor parameters corresponds with those elements marked as Mandatory in the grammar.
            /// </remarks>
            /// <param name="origin">Copy constructor: fill the remaining values from this node</param>
            public Builder(TdChecksumOffIntegrityCheckingOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId => TdConstants.ChecksumOffIntegrityCheckingOption;

            /// <summary>
            /// With an origin, building returns a tracked copy of it. Otherwise TdEmit receives
            /// only the builder's Comments, and any ArgumentNullException it throws is turned into
            /// the exception returned by GetMissingMemberException.
            /// </summary>
            protected override TdChecksumOffIntegrityCheckingOption BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ChecksumOffIntegrityCheckingOption(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
