/*
 * Represents the ON form of the checksum integrity checking option as a syntax tree node whose
 * only child, the On keyword, sits in slot 0. Checked constructors refuse a null keyword before
 * handing off to unchecked ones. Error constructors produce a node from a location or raw text and
 * leave the keyword unset. New nodes come from TdEmit.Instance in both Copy and Replace, and the
 * nested Serializer writes and reads back the single child. The Builder exposes nothing to set, so
 * building either copies its origin or asks TdEmit for a node, passing only comments.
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
    public class TdChecksumOnIntegrityCheckingOption : TdChecksumIntegrityCheckingOption
    {
        /// <summary>
        /// Holds the ON keyword; it is left null by the error constructors.
        /// </summary>
        public SqlKeyword On;
        public const string NodeName = "ChecksumOnIntegrityCheckingOption";

        /// <summary>
        /// Created the first time Factory is read and handed out on every read after that.
        /// </summary>
        private static TdChecksumOnIntegrityCheckingOption.NodeFactory factory;

        /// <summary>
        /// Value the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 639276723624167929L;

        /// <summary>
        /// Validation happens in the constructor initializer, so a null keyword raises
        /// ArgumentNullException with parameter name "On" before any base constructor runs. A valid
        /// keyword is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdChecksumOnIntegrityCheckingOption(SqlKeyword on)
            : this(MemberValidation(on) ? on : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on)
        {
            string text = ((on == null) ? "On" : null);
            if (text != null)
            {
                throw new ArgumentNullException(text, "TdChecksumOnIntegrityCheckingOption must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the keyword with no check. The Serializer's CreateObject calls this overload,
        /// and __filler exists only to separate it from the checked signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdChecksumOnIntegrityCheckingOption(SqlKeyword on, int __filler)
            : base(0)
        {
            On = on;
        }

        /// <summary>
        /// Checked variant that additionally keeps the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdChecksumOnIntegrityCheckingOption(SqlKeyword on, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(on) ? on : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOnIntegrityCheckingOption(ref LocationInfo locationInfo, SqlKeyword on)
            : base(ref locationInfo, isError: false)
        {
            On = on;
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOnIntegrityCheckingOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error node that NodeFactory creates; On is never set here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdChecksumOnIntegrityCheckingOption(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-based error node, always created with isError set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdChecksumOnIntegrityCheckingOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdChecksumOnIntegrityCheckingOption(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ChecksumOnIntegrityCheckingOption;

        /// <summary>
        /// Slot 0 returns the keyword, in line with a SlotCount of 1. Any other index, negative or
        /// positive, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(On);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TdChecksumOnIntegrityCheckingOption, TdChecksumOnIntegrityCheckingOption.Builder> Factory => factory ?? (factory = new TdChecksumOnIntegrityCheckingOption.NodeFactory());

        /// <summary>
        /// Accepts no replacement child, so the new node always carries the current On keyword.
        /// TrackCopy then associates it with the supplied token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdChecksumOnIntegrityCheckingOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdChecksumOnIntegrityCheckingOption tdChecksumOnIntegrityCheckingOption = TdEmit.Instance.CreateChecksumOnIntegrityCheckingOption(On);
            TrackCopy(tdChecksumOnIntegrityCheckingOption, trackerTokenSource);
            return tdChecksumOnIntegrityCheckingOption;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the keyword through the context and builds a fresh node around the result.
            return TdEmit.Instance.CreateChecksumOnIntegrityCheckingOption(ctx.Apply(On));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdChecksumOnIntegrityCheckingOption, TdChecksumOnIntegrityCheckingOption.Builder>
        {
            protected override TdChecksumOnIntegrityCheckingOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdChecksumOnIntegrityCheckingOption(ref location);
            }

            protected override TdChecksumOnIntegrityCheckingOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdChecksumOnIntegrityCheckingOption(text);
            }

            public override TdChecksumOnIntegrityCheckingOption.Builder CreateBuilder(TdChecksumOnIntegrityCheckingOption node)
            {
                return new TdChecksumOnIntegrityCheckingOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdChecksumOnIntegrityCheckingOption>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The single child is read back by position, so this one Write has to stay matched
            /// with the one Read in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdChecksumOnIntegrityCheckingOption node, SerializerContext ctx)
            {
                ctx.Write(node.On);
            }

            protected override TdChecksumOnIntegrityCheckingOption CreateObject(SerializerContext ctx)
            {
                return new TdChecksumOnIntegrityCheckingOption((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Use the builder methods to modify this
        ///  compound {Keyword ON in the context of the 
        ///  Checksum Integrity Checking option}.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdChecksumOnIntegrityCheckingOption>
        {
            /// <summary>
            /// Syntax constructor: Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            /// <remarks>
            /// Constructor parameters corresponds with those elements marked as Mandatory in the grammar.
            /// </remarks>
            /// <param name="origin">Copy constructor: fill the remaining values from this node</param>
            public Builder(TdChecksumOnIntegrityCheckingOption origin = null)
                : base(origin)
            {
            }

            public override int TypeId => TdConstants.ChecksumOnIntegrityCheckingOption;

            /// <summary>
            /// A builder with an origin returns a tracked copy of it. Without one, only Comments go
            /// to TdEmit, and any ArgumentNullException it throws is replaced by the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override TdChecksumOnIntegrityCheckingOption BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.ChecksumOnIntegrityCheckingOption(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
