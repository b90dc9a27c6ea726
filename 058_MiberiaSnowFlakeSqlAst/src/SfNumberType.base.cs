/*
 * Models the NUMBER data type as an immutable syntax-tree node with a required keyword and an
 * optional size. The public constructor paths check the keyword with MemberValidation, and Size is
 * carried as an Option so that an absent size never becomes a null field. The Builder keeps the
 * size in a Member slot that holds either a plain value or a nested builder, and BuildImpl prefers
 * the nested builder's output. The Serializer writes the keyword and then the Option and reads
 * them back in that order. Copy and Replace build new nodes through SfEmit instead of changing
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
    public class SfNumberType : SfDataType
    {

        /// <summary>
        /// Required. It is checked for null on the public constructor paths and left null by the
        /// error constructors.
        /// </summary>
        public readonly SqlKeyword Number;
        /// <summary>
        /// Holds no value when the type was written without a size. GetSlot, the Serializer and
        /// Copy all pass it along as an Option.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Size;

        //------------ Methods to implement in SfNumberType ------------
        public override SqlType Value {get{ return SqlType.Number;}}
        public override System.Collections.Generic.IEnumerable<string> Names { get { yield return string.Empty; } }
        /// <summary>
        /// Ignores format and returns the text of the stored keyword's Kind. On a node built
        /// without a keyword this dereferences null.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return EnumValues.ToText(this.Number.Kind);
        }

        //------------ Node documented class ------------

        public const string NodeName = "NumberType";


        //------------ Class members ------------

        /// <summary>
        /// INTERNAL API. Should not be called.
        /// Constructs a new error instance of <see cref="SfNumberType"/> class
        /// </summary>
        /// <param name="number">A <see cref="SqlKeyword"/> representing the <see cref="Number"/></param>
        /// <param name="size">A <see cref="SqlDataTypeSize?"/> representing the <see cref="Size"/></param>
        [ExcludeFromCodeCoverage]
        internal SfNumberType(SqlKeyword number, Option<SqlDataTypeSize> size)
            : this(MemberValidation(number) ? number : null, size, 0)
        {
        }


        /// <summary>
        /// Checks only Number; Size is an Option, so it has no null case to reject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword number)
        {
            // Stays null when Number is present; otherwise it is the member name given to the
            // exception.
            string param_name =
                    number == null? "Number" :
                    null;
            if (param_name != null)
            {
                throw new ArgumentNullException(param_name, "SfNumberType must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="SfNumberType"/> class
        /// </summary>
        /// <seealso cref="SfNumberType.Builder"/>
        [ExcludeFromCodeCoverage]
        protected SfNumberType(SqlKeyword number, Option<SqlDataTypeSize> size, int __filler)
            : base(0)
        {
            // This int-selected overload skips validation; the Serializer constructs through it.
            this.Number = number;
            this.Size = size;
        }

        /// <summary>
        /// INTERNAL API. Should not be called.
        /// Constructs a new instance of <see cref="SfNumberType"/> class
        /// </summary>
        /// <param name="number">A <see cref="SqlKeyword"/> representing the <see cref="Number"/></param>
        /// <param name="size">A <see cref="SqlDataTypeSize?"/> representing the <see cref="Size"/></param>
        /// <param name="locationInfo">LocationInfo for the new instance</param>
        [ExcludeFromCodeCoverage]
        internal SfNumberType(SqlKeyword number, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(number) ? number : null, size)
        {
        }


        /// <summary>
        /// Initializes a new instance of <see cref="SfNumberType"/> class
        /// </summary>
        /// <seealso cref="SfNumberType.Builder"/>
        [ExcludeFromCodeCoverage]
        protected SfNumberType(ref LocationInfo locationInfo, SqlKeyword number, Option<SqlDataTypeSize> size)
            : base(ref locationInfo, false)
        {
            // The base receives isError false, so the node is valid and also has a location.
            this.Number = number;
            this.Size = size;
        }

        /// <summary>
        /// Stores neither member; isError decides how the base treats the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
            protected SfNumberType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based error node that NodeFactory creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfNumberType(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node; always passes isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfNumberType(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SfNumberType(PlainAtom node)
            : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType {get{ return SfConstants.NumberType; } }

        /// <summary>
        /// Slot 0 is the keyword. Slot 1 delegates to the Option's Fill, so the Option itself
        /// handles an absent size. Any other index throws, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) 
            {
                case 0: return slot.Fill(this.Number);
                case 1: return this.Size.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {get{ return 2; } }

        /// <summary>
        /// Created on the first read of Factory and returned on every later read.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfNumberType, SfNumberType.Builder> Factory
        {
            get {return factory ?? (factory = new NodeFactory());}
        }

        /// <summary>
        /// Provides the two error-node forms and builders seeded from an existing node.
        /// </summary>
        private class NodeFactory : Factory<SfNumberType, SfNumberType.Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override SfNumberType CreateErrorNode(ref LocationInfo location)
            {
                return new SfNumberType(ref location);
            }
            [ExcludeFromCodeCoverage]
            protected override SfNumberType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfNumberType(text);
            }
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(SfNumberType node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// size is a nullable Option so callers can choose between keeping and replacing it. Copy()
        /// passes null and keeps this.Size, while Copy(size: Option.New(s)) uses s. The keyword is
        /// always carried over, and TrackCopy records the link from this node to the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfNumberType Copy(
            Option<SqlDataTypeSize>? size = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SfNumberType result = SfEmit.Instance.CreateNumberType(
                Number,
                size.HasValue ? size.Value : Size);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to both children, the Option-wrapped size included, and builds
            // a new node.
            return SfEmit.Instance.CreateNumberType(
                ctx.Apply<SqlKeyword>(this.Number),
                ctx.Apply<SqlDataTypeSize>(this.Size));
        }



        //
        // Serializer
        //
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SfNumberType>
        {

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Order matters: the keyword first, then the Option. CreateObject reads them in that
            /// same order.
            /// </summary>
            protected override void WriteChildren(SfNumberType node, SerializerContext ctx)
            {
                ctx.Write(node.Number);
                node.Size.Serialize(ctx);
            }

            protected override SfNumberType CreateObject(SerializerContext ctx)
            {
                // Builds through the int-selected constructor, so the keyword is not revalidated
                // on read.
                return new SfNumberType(
                    (SqlKeyword)ctx.Read(),
                    Option<SqlDataTypeSize>.Read(ctx),
                    0);
            }
        }


        //
        // Builder
        //

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfNumberType>
        {
            /// <summary>
            /// Holds either a plain size or a nested size builder. BuildImpl checks the nested
            /// builder first.
            /// </summary>
            private Member<SqlDataTypeSize> size;

            /// <summary>
            /// Create a builder to modify or create a new version of an existing <see cref="SfNumberType"/>
            /// </summary>
            /// <param name="origin">Original node used to initialize builder, null to create new <see cref="SfNumberType"/> (optional)</param>
            public Builder(SfNumberType origin = null)
                : base(origin)
            {
                // Seeds the slot only when the origin has a size, so a builder over an origin
                // without a size starts with the slot empty.
                if (origin != null && origin.Size.HasValue)
                {
                    size.Value = origin.Size.Value;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId {get {return SfConstants.NumberType;} }

            /// <summary>
            /// <see cref="SqlDataTypeSize" />
            /// </summary>
            public SqlDataTypeSize Size 
            { 
                get { return size.Value; }
                // SetValue is given this builder along with the value.
                set { this.size.SetValue(value, this); }
            }

            /// <summary>
            /// Get member <see cref="Size" /> builder with the given <see cref="IBuilderFactory{TNode, TBuilder}"/>
            /// </summary>
            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets a nested builder for the size from the given factory; the slot is passed by
                // reference so the nested builder is stored in it.
                return GetBuilder(factory, ref this.size);
            }

            /// <summary>
            /// Set member <see cref="Size" /> builder to the given <see cref="IAstBuilder&lt;SqlDataTypeSize&gt;"/>.
            /// </summary>
            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                // Puts a caller-supplied nested builder in the size slot; BuildImpl then uses that
                // builder's output instead of the plain value.
                this.size.SetBuilder(builder, this);
            }

            public MemberProxy<SqlDataTypeSize> GetSizeSlot()
            {
                // The lambda returns the size field by reference, so the proxy reads and writes
                // this builder's slot directly.
                return CreateMemberProxy<SfNumberType.Builder, SqlDataTypeSize>(this,
                    eobuilder => ref eobuilder.size);
            }
            
            [ExcludeFromCodeCoverage]
            protected override SfNumberType BuildImpl()
            {
                // With an origin, the size is always wrapped with Option.New and passed to Copy,
                // so the builder's size replaces the origin's. An untouched builder gives back the
                // same size because its constructor seeded the slot. Example: if a nested builder
                // in the slot builds s, the result keeps the origin's keyword and has size s.
                if (Origin != null)
                {
                    return Origin.Copy(
                        size: Option.New<SqlDataTypeSize>(size.Builder?.Build()??Size),
                        trackerTokenSource: CopyTrackerToken);
                }
                try 
                {
                    // Without an origin, only the size and the comments reach
                    // SfEmit.Instance.NumberType; this builder has no keyword member.
                    return SfEmit.Instance.NumberType(
                        size.Builder?.Build()??Size,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException from the emit call is rethrown as the exception
                    // that GetMissingMemberException(e) returns.
                    throw GetMissingMemberException(e);
                }

            }

        }

        /// <summary>
        /// Fixed value that the nested Serializer returns from Key.
        /// </summary>
        private const long uniqueKey = 639276724022684459;
    }
}
