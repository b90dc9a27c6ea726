/*
 * Models a timestamp-with-time-zone data type node with a required SfKeyword and an optional
 * precision, derived from SqlTimestampTime. GetSize gives the base class the precision as a plain
 * value or null, and Services returns SfLanguageServices.Instance. A static constructor copies
 * SfLanguageServices.InitToken into InitToken, which each instance constructor reads. The public
 * constructor paths validate the keyword, and the Builder keeps the precision in a Member slot
 * that may hold a nested builder, preferring that builder's output. The Serializer writes the
 * keyword and then the Option and reads them back in that order, while Copy and Replace build new
 * nodes through SfEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Auto generated code")]
    public class SfTimestampTZ : SqlTimestampTime
    {

        /// <summary>
        /// Required keyword. It is validated on the public constructor paths and left null by the
        /// error constructors.
        /// </summary>
        public readonly SfKeyword Timestamp_TZ;
        /// <summary>
        /// Holds no value when no precision was written; GetSize turns that case into null.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Precision;

        /// <summary>
        /// Assigned once, in the static constructor, and read by every instance constructor into a
        /// local that is then discarded.
        /// </summary>
        private static readonly Nil InitToken;

        //------------ Methods to implement in SfTimestampTZ ------------
        public override SqlType Value {get{ return SqlType.Timestamptz;}}
        /// <summary>
        /// Returns the wrapped precision, or null when the type was written without one.
        /// </summary>
        public override SqlDataTypeSize GetSize()
        {
            return Precision.HasValue ? Precision.Value : null;
        }

        //------------ Node documented class ------------

        public const string NodeName = "TimestampTZ";


        //------------ Class members ------------

        /// <summary>
        /// INTERNAL API. Should not be called.
        /// Constructs a new error instance of <see cref="SfTimestampTZ"/> class
        /// </summary>
        /// <param name="timestamp_TZ">A <see cref="SfKeyword"/> representing the <see cref="Timestamp_TZ"/></param>
        /// <param name="precision">A <see cref="SqlDataTypeSize?"/> representing the <see cref="Precision"/></param>
        [ExcludeFromCodeCoverage]
        internal SfTimestampTZ(SfKeyword timestamp_TZ, Option<SqlDataTypeSize> precision)
            : this(MemberValidation(timestamp_TZ) ? timestamp_TZ : null, precision, 0)
        {
        }


        /// <summary>
        /// Returns a bool only so it can be used in the constructor initializer's conditional. It
        /// throws ArgumentNullException naming "Timestamp_TZ", or returns true so the keyword is
        /// forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword timestamp_TZ)
        {
            // Stays null when the keyword is present; otherwise it is the member name the
            // exception reports.
            string param_name =
                    timestamp_TZ == null? "Timestamp_TZ" :
                    null;
            if (param_name != null)
            {
                throw new ArgumentNullException(param_name, "SfTimestampTZ must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SfTimestampTZ"/> class
        /// </summary>
        /// <seealso cref="SfTimestampTZ.Builder"/>
        [ExcludeFromCodeCoverage]
        protected SfTimestampTZ(SfKeyword timestamp_TZ, Option<SqlDataTypeSize> precision, int __filler)
            : base(0)
        {
            // Satisfying usage of SfLanguageServices
            Nil discarded = InitToken;
            // This int-selected path stores both members without validation; the Serializer
            // reaches it.
            this.Timestamp_TZ = timestamp_TZ;
            this.Precision = precision;
        }

        /// <summary>
        /// INTERNAL API. Should not be called.
        /// Constructs a new instance of <see cref="SfTimestampTZ"/> class
        /// </summary>
        /// <param name="timestamp_TZ">A <see cref="SfKeyword"/> representing the <see cref="Timestamp_TZ"/></param>
        /// <param name="precision">A <see cref="SqlDataTypeSize?"/> representing the <see cref="Precision"/></param>
        /// <param name="locationInfo">LocationInfo for the new instance</param>
        [ExcludeFromCodeCoverage]
        internal SfTimestampTZ(SfKeyword timestamp_TZ, Option<SqlDataTypeSize> precision, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(timestamp_TZ) ? timestamp_TZ : null, precision)
        {
        }


        /// <summary>
        /// Initializes a new instance of <see cref="SfTimestampTZ"/> class
        /// </summary>
        /// <seealso cref="SfTimestampTZ.Builder"/>
        [ExcludeFromCodeCoverage]
        protected SfTimestampTZ(ref LocationInfo locationInfo, SfKeyword timestamp_TZ, Option<SqlDataTypeSize> precision)
            : base(ref locationInfo, false)
        {
            // Satisfying usage of SfLanguageServices
            Nil discarded = InitToken;
            // The base receives isError false, so the node is valid and carries a location.
            this.Timestamp_TZ = timestamp_TZ;
            this.Precision = precision;
        }

        /// <summary>
        /// Stores neither member; the isError argument decides how the base treats the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
            protected SfTimestampTZ(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            // Satisfying usage of LanguageServices
            Nil discarded = InitToken;
        }

        /// <summary>
        /// Text-based error node that NodeFactory creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTimestampTZ(Sequence<PlainAtom> text)
            : base(text)
        {
            // Satisfying usage of LanguageServices
            Nil discarded = InitToken;
        }

        /// <summary>
        /// Location-only error node; always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfTimestampTZ(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Satisfying usage of LanguageServices
            Nil discarded = InitToken;
        }

        /// <summary>
        /// Wraps a single PlainAtom with no keyword or precision.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfTimestampTZ(PlainAtom node)
            : base(node)
        {
            // Satisfying usage of LanguageServices
            Nil discarded = InitToken;
        }
        /// <summary>
        /// Must equal the value that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {get{ return SfConstants.TimestampTZ; } }

        /// <summary>
        /// Slot 0 is the keyword and slot 1 is the Option-wrapped precision, filled by the Option
        /// itself. Other indexes throw, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
            {
                case 0: return slot.Fill(Timestamp_TZ);
                case 1: return Precision.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {get{ return 2; } }

        /// <summary>
        /// Lazily created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfTimestampTZ, SfTimestampTZ.Builder> Factory
        {
            get {return factory ?? (factory = new NodeFactory());}
        }

        private class NodeFactory : Factory<SfTimestampTZ, SfTimestampTZ.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SfTimestampTZ CreateErrorNode(ref LocationInfo location)
            {
                return new SfTimestampTZ(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override SfTimestampTZ CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfTimestampTZ(text);
            }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfTimestampTZ node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// A null precision keeps the current Precision, while any supplied Option replaces it.
        /// Example: Copy() keeps the precision, and Copy(precision: Option.New(p)) uses p. The
        /// keyword always carries over, and TrackCopy records the copy link.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfTimestampTZ Copy(
            Option<SqlDataTypeSize>? precision = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfTimestampTZ result = SfEmit.Instance.CreateTimestampTZ(
                Timestamp_TZ,
                precision.HasValue ? precision.Value : Precision);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the keyword and to the Option-wrapped precision, then builds
            // a new node.
            return SfEmit.Instance.CreateTimestampTZ(
                ctx.Apply<SfKeyword>(this.Timestamp_TZ),
                ctx.Apply<SqlDataTypeSize>(this.Precision));
        }


        /// <summary>
        /// Each instance, error nodes included, reports the shared SfLanguageServices.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SfLanguageServices.Instance; }
        }

        /// <summary>
        /// Runs once, before the first instance of the class is created or any of its static
        /// members is used. Reading SfLanguageServices.InitToken here means SfLanguageServices's
        /// static fields are initialized no later than that read.
        /// </summary>
        static SfTimestampTZ()
        {
            InitToken = SfLanguageServices.InitToken;
        }

        //
        // Serializer
        //
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfTimestampTZ>
        {

            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SfTimestampTZ node, SerializerContext ctx)
            {
                // The keyword is written first and then the precision Option; CreateObject reads
                // them in that order.
                ctx.Write(node.Timestamp_TZ);
                node.Precision.Serialize(ctx);
            }

            protected override SfTimestampTZ CreateObject(SerializerContext ctx)
            {
                // Uses the int-selected constructor, so the keyword read back is not revalidated.
                return new SfTimestampTZ(
                    (SfKeyword)ctx.Read(),
                    Option<SqlDataTypeSize>.Read(ctx),
                    0);
            }
        }


        //
        // Builder
        //

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfTimestampTZ>
        {
            /// <summary>
            /// Holds either a plain precision or a nested precision builder. BuildImpl checks the
            /// nested builder first.
            /// </summary>
            private Member<SqlDataTypeSize> precision;

            /// <summary>
            /// Create a builder to modify or create a new version of an existing <see cref="SfTimestampTZ"/>
            /// </summary>
            /// <param name="origin">Original node used to initialize builder, null to create new <see cref="SfTimestampTZ"/> (optional)</param>
            public Builder(SfTimestampTZ origin = null)
                : base(origin)
            {
                // Seeds the slot only when the origin has a precision, so a builder over an origin
                // without one starts empty.
                if (origin != null && origin.Precision.HasValue)
                {
                    precision.Value = origin.Precision.Value;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId {get {return SfConstants.TimestampTZ;} }

            /// <summary>
            /// <see cref="SqlDataTypeSize" />
            /// </summary>
            public SqlDataTypeSize Precision 
            { 
                get { return precision.Value; }
                // SetValue is given this builder along with the value.
                set { this.precision.SetValue(value, this); }
            }

            /// <summary>
            /// Get member <see cref="Precision" /> builder with the given <see cref="IBuilderFactory{TNode, TBuilder}"/>
            /// </summary>
            public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a nested precision builder from the given factory; the slot is passed by
                // reference so the nested builder is stored in it.
                return GetBuilder(factory, ref this.precision);
            }

            /// <summary>
            /// Set member <see cref="Precision" /> builder to the given <see cref="IAstBuilder&lt;SqlDataTypeSize&gt;"/>.
            /// </summary>
            public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                // Puts a caller-supplied nested builder in the precision slot; its output then
                // takes priority in BuildImpl.
                this.precision.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetPrecisionSlot()
            {
                // The lambda returns the precision field by reference, so the proxy works on this
                // builder's slot directly.
                return CreateMemberProxy<SfTimestampTZ.Builder, SqlDataTypeSize>(this,
                    eobuilder => ref eobuilder.precision);
            }
            
            [ExcludeFromCodeCoverage]
            protected override SfTimestampTZ BuildImpl()
            {
                // With an origin, the precision is always wrapped with Option.New before Copy, so
                // the builder's precision replaces the origin's. Because the constructor seeded
                // the slot, an untouched builder reproduces the original precision.
                if (Origin != null)
                {
                    return Origin.Copy(
                        precision: Option.New<SqlDataTypeSize>(precision.Builder?.Build()??Precision),
                        trackerTokenSource: CopyTrackerToken);
                }
                try 
                {
                    // Without an origin, only the precision and the comments are passed to
                    // SfEmit.Instance.TimestampTZ; this builder has no keyword member.
                    return SfEmit.Instance.TimestampTZ(
                        precision.Builder?.Build()??Precision,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is rethrown as the exception
                    // from GetMissingMemberException(e).
                    throw GetMissingMemberException(e);
                }

            }

        }

        /// <summary>
        /// Fixed value that the nested Serializer returns from Key.
        /// </summary>
        private const long uniqueKey = 639276724022682378;
    }
}
