/*
 * Models the DOUBLE data type as an immutable syntax-tree node whose only child is a keyword.
 * Nodes come from SfEmit, from the lazily created NodeFactory (which also makes error nodes and
 * builders), from the Builder, or from the Serializer, which writes and reads that keyword. The
 * public constructor paths check the keyword with MemberValidation before storing it, while the
 * error constructors store no keyword at all. GetSlot and SlotCount expose the keyword as slot 0
 * for generic traversal, and Copy and Replace build new nodes through SfEmit instead of changing
 * this one.
 */
using System;
using System.Collections.Generic;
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
    public class SfDoubleType : SfDataType
    {

        /// <summary>
        /// Only the constructors that take a keyword assign it; the error, text and PlainAtom
        /// constructors leave it null.
        /// </summary>
        public readonly SqlKeyword Double;

        //------------ Methods to implement in SfDoubleType ------------
        public override SqlType Value {get{ return SqlType.Double;}}
        public override System.Collections.Generic.IEnumerable<string> Names { get { yield return string.Empty; } }
        /// <summary>
        /// The format argument is ignored: the result is always the text form of the stored
        /// keyword's Kind, so it follows whichever keyword the node holds. On a node built without
        /// a keyword this dereferences null.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return EnumValues.ToText(this.Double.Kind);
        }

        //------------ Node documented class ------------

        public const string NodeName = "DoubleType";


        //------------ Class members ------------

        /// <summary>
        /// INTERNAL API. Should not be called.
        /// Constructs a new error instance of <see cref="SfDoubleType"/> class
        /// </summary>
        /// <param name="double">A <see cref="SqlKeyword"/> representing the <see cref="Double"/></param>
        [ExcludeFromCodeCoverage]
        internal SfDoubleType(SqlKeyword @double)
            : this(MemberValidation(@double) ? @double : null, 0)
        {
        }


        /// <summary>
        /// Returns a bool only so it can sit inside the conditional in a constructor initializer.
        /// It either throws ArgumentNullException naming "Double" or returns true, so the
        /// conditional always forwards the original keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @double)
        {
            // param_name stays null when the keyword is present; a non-null value is the name of
            // the missing member.
            string param_name =
                    @double == null? "Double" :
                    null;
            if (param_name != null)
            {
                throw new ArgumentNullException(param_name, "SfDoubleType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SfDoubleType"/> class
        /// </summary>
        /// <seealso cref="SfDoubleType.Builder"/>
        [ExcludeFromCodeCoverage]
        protected SfDoubleType(SqlKeyword @double, int __filler)
            : base(0)
        {
            // This int-selected overload does no validation; the Serializer builds through it, so
            // a keyword read from a stream is stored as-is.
            this.Double = @double;
        }

        /// <summary>
        /// INTERNAL API. Should not be called.
        /// Constructs a new instance of <see cref="SfDoubleType"/> class
        /// </summary>
        /// <param name="double">A <see cref="SqlKeyword"/> representing the <see cref="Double"/></param>
        /// <param name="locationInfo">LocationInfo for the new instance</param>
        [ExcludeFromCodeCoverage]
        internal SfDoubleType(SqlKeyword @double, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@double) ? @double : null)
        {
        }


        /// <summary>
        /// Initializes a new instance of <see cref="SfDoubleType"/> class
        /// </summary>
        /// <seealso cref="SfDoubleType.Builder"/>
        [ExcludeFromCodeCoverage]
        protected SfDoubleType(ref LocationInfo locationInfo, SqlKeyword @double)
            : base(ref locationInfo, false)
        {
            // The base receives isError false, so this is a valid node that also carries a source
            // location.
            this.Double = @double;
        }

        /// <summary>
        /// Stores no keyword; the caller decides through isError whether the base treats the node
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
            protected SfDoubleType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text atoms; NodeFactory uses it for text-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDoubleType(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; it always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfDoubleType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom and assigns no keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfDoubleType(PlainAtom node)
            : base(node)
        {
        }
        /// <summary>
        /// Must match Builder.TypeId, which returns the same SfConstants value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType {get{ return SfConstants.DoubleType; } }

        /// <summary>
        /// Index 0 yields the keyword; any other index throws ArgumentException, which keeps this
        /// method in step with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
            {
                case 0: return slot.Fill(this.Double);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {get{ return 1; } }

        /// <summary>
        /// Stays null until Factory is first read, then the same NodeFactory is returned on every
        /// later read.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfDoubleType, SfDoubleType.Builder> Factory
        {
            get {return factory ?? (factory = new NodeFactory());}
        }

        /// <summary>
        /// Supplies error nodes from a location or from text, and builders seeded with an existing
        /// node.
        /// </summary>
        private class NodeFactory : Factory<SfDoubleType, SfDoubleType.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SfDoubleType CreateErrorNode(ref LocationInfo location)
            {
                return new SfDoubleType(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override SfDoubleType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfDoubleType(text);
            }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfDoubleType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Makes a new node with the same keyword through SfEmit.Instance.CreateDoubleType, then
        /// records the copy with TrackCopy, passing trackerTokenSource, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfDoubleType Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfDoubleType result = SfEmit.Instance.CreateDoubleType(
                Double);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the replacer context to the keyword and builds a new node from the result; this
        /// node is left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateDoubleType(
                ctx.Apply<SqlKeyword>(this.Double));
        }



        //
        // Serializer
        //
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfDoubleType>
        {

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes only the keyword; CreateObject must read exactly one child, in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SfDoubleType node, SerializerContext ctx)
            {
                ctx.Write(node.Double);
            }

            protected override SfDoubleType CreateObject(SerializerContext ctx)
            {
                // Uses the int-selected constructor, so the keyword read back is assigned without
                // MemberValidation.
                return new SfDoubleType(
                    (SqlKeyword)ctx.Read(),
                    0);
            }
        }


        //
        // Builder
        //

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfDoubleType>
        {
            /// <summary>
            /// Create a builder to modify or create a new version of an existing <see cref="SfDoubleType"/>
            /// </summary>
            /// <param name="origin">Original node used to initialize builder, null to create new <see cref="SfDoubleType"/> (optional)</param>
            public Builder(SfDoubleType origin = null)
                : base(origin)
            {
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId {get {return SfConstants.DoubleType;} }

            /// <summary>
            /// With an origin, the result is a copy of that origin carrying the builder's copy
            /// tracker token. This builder has no editable members, so the origin's keyword is
            /// kept. Without an origin, SfEmit.Instance.DoubleType is called with only the
            /// collected Comments.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override SfDoubleType BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        trackerTokenSource: CopyTrackerToken);
                }
                try 
                {
                    return SfEmit.Instance.DoubleType(
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is rethrown as the exception
                    // built by GetMissingMemberException(e).
                    throw GetMissingMemberException(e);
                }

            }

        }

        /// <summary>
        /// Fixed value that the nested Serializer returns from Key.
        /// </summary>
        private const long uniqueKey = 639276724022683398;
    }
}
