using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node for the STRIP keyword variant of PreserveOrStrip. It has a single required child, the
    /// keyword token.
    /// </summary>
    public class TdStripKeyword : TdPreserveOrStrip
    {
        /// <summary>
        /// This is the only slot, index 0. It is null only in error and test nodes.
        /// </summary>
        public readonly TdKeyword Strip;
        public const String NodeName = "StripKeyword";
        private static NodeFactory factory;

        /// <summary>
        /// Initializes a new instance of the <see cref="TdStripKeyword" /> class.
        /// </summary>
        /// <param name="strip">Node of class <see cref="TdKeyword" />.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdStripKeyword(TdKeyword strip)
        : this(MemberValidation(strip) ? strip : null, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(TdKeyword strip)
        {
        // There is only one member, so a null strip always reports "Strip".
        string diagnosticsPropertyName = strip == null ? "Strip" : null;

        if (diagnosticsPropertyName != null)
        {
            throw new ArgumentNullException(diagnosticsPropertyName, "TdStripKeyword must not contain null members.");
        }

        return true;
        }
        /// <summary>
        /// Protected constructor for <see cref="TdStripKeyword" /> object.
        /// This constructor is used when either the node has syntactical errors.
        /// </summary>
        /// <param name="strip">Node of class <see cref="TdKeyword" />.</param>
        /// <param name="__filler">Parameter only to differ from other constructors signatures.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdStripKeyword(TdKeyword strip, int __filler)
            : base(0)
        {
            // There is no null check, because the serializer reaches this path directly. The base
            // constructor has already read InitToken.
            this.Strip = strip;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="TdStripKeyword" /> class.
        /// </summary>
        /// <param name="strip">Node of class <see cref="TdKeyword" />.</param>
        /// <param name="locationInfo">Location information.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdStripKeyword(TdKeyword strip, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(strip) ? strip : null)
        {
        }


        /// <summary>
        /// Protected constructor for <see cref="TdStripKeyword" /> object.
        /// This constructor is used when the scanner is reconstructing the node.
        /// </summary>
        /// <param name="strip">Node of class <see cref="TdKeyword" />.</param>
        /// <param name="locationInfo">Location information.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdStripKeyword(ref LocationInfo locationInfo, TdKeyword strip)
            : base(ref locationInfo, false)
        {
            this.Strip = strip;
        }


        /// <summary>
        /// Protected constructor for <see cref="TdStripKeyword" />.
        /// This constructor is used when the syntax of the node is invalid.
        /// </summary>
        /// <param name="locationInfo">Location information.</param>
        /// <param name="isError">If true the node is an error node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdStripKeyword(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
        }


        /// <summary>
        /// Protected constructor for <see cref="TdStripKeyword" />.
        /// Used by the testing infrastructure.
        /// </summary>
        /// <param name="text">Sequence of <see cref="PlainAtom" /> that describes the node.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdStripKeyword(Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Protected constructor for a syntax error node in <see cref="TdStripKeyword" />.
        /// </summary>
        /// <param name="locationInfo">Location information</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdStripKeyword(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }
        /// <summary>
        /// Protected constructor for <see cref="TdStripKeyword" />.
        /// Used by the compiler.
        /// </summary>
        /// <param name="node"><see cref="PlainAtom" />.</param>

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdStripKeyword(PlainAtom node)
        : base(node)
        {
        }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.StripKeyword;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                // Only index 0 is valid. Any other index throws, which matches SlotCount = 1.
                case 0: return slot.Fill(this.Strip);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount
        {
            get { return 1; }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdStripKeyword, TdStripKeyword.Builder>
        {
            protected override TdStripKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdStripKeyword(ref location);
            }


            protected override TdStripKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdStripKeyword(text);
            }


            public override TdStripKeyword.Builder CreateBuilder(TdStripKeyword node)
            {
                return new TdStripKeyword.Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdStripKeyword, TdStripKeyword.Builder> Factory
        {
            get
            {
                // This is created lazily and is not locked. A race can create two factories, and
                // both behave the same.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Stream key for this node type. It must stay unique and stable for serialized data to
        /// remain readable.
        /// </summary>
        private const Int64 uniqueKey = 639276723623654438L;


        /// <summary>
        /// MEF discovers this class through the Export attribute.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdStripKeyword>
        {
            public override Int64 Key
            {
                get
                {
                    return TdStripKeyword.uniqueKey;
                }
            }


            protected override void WriteChildren(TdStripKeyword node, SerializerContext ctx)
            {
                ctx.Write<TdKeyword>(node.Strip);
            }


            protected override TdStripKeyword CreateObject(SerializerContext ctx)
            {
            // This reads the one child written by WriteChildren, then bypasses MemberValidation
            // through the filler constructor.
            return new TdStripKeyword((TdKeyword)ctx.Read(), 0);
		}
        }


        /// <summary>
        /// Builder for the node <see cref="TdStripKeyword"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdStripKeyword>
        {
            /// <summary>
            /// Constructor of the <see cref="TdStripKeyword.Builder" />.
            /// </summary>
            /// <param name="origin">Original object</param>
            public Builder(TdStripKeyword origin = null) : base(origin)
            {
            }


            public override Int32 TypeId
            {
                get { return TdConstants.StripKeyword; }
            }

            /// <summary>
            /// Override of the Builder method that builds the corresponding AST node.
            /// </summary>
            /// <returns>The AST node.</returns>
            protected override TdStripKeyword BuildImpl()
            {
                if (Origin != null)
                {
                    // Copying keeps the original Strip keyword, including its location and text.
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // The keyword takes no input, so ArgumentNullException is not expected from
                    // missing members here. The catch follows the same pattern as other builders.
                    return TdEmit.Instance.StripKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        } // End of class TdStripKeyword.Builder

        /// <summary>
        /// Copies the structure.
        /// </summary>
        /// <param name="trackerTokenSource">Copy tracker token source.</param>
        /// <returns>The copy of the subtree.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdStripKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy shares the Strip keyword with the original. Only the node wrapper is new.
            TdStripKeyword result = TdEmit.Instance.CreateStripKeyword(this.Strip);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer may substitute the keyword child. A result of null would fail
            // MemberValidation if CreateStripKeyword validates through the internal constructor.
            return TdEmit.Instance.CreateStripKeyword(ctx.Apply<TdKeyword>(this.Strip));
        }


    }
}
