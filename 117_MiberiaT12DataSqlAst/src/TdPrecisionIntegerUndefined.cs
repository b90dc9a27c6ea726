/*
 * Models a size argument of a SQL data type whose precision text is taken from one operator token,
 * held in Multiply. The internal constructors throw on a null operator and then hand it to
 * protected constructors that only store it. The serializer and the error factory call the
 * non-checking constructors directly. GetSlot and SlotCount expose the operator as the node's
 * single child. The Serializer writes and reads that child under a fixed key, and Copy and Replace
 * rebuild the node through TdEmit. A Builder wraps an existing node and produces a tracked copy of
 * it.
 */
using System;
using System.Collections.Immutable;

using System.ComponentModel.Composition;


using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdPrecisionIntegerUndefined : SqlDataTypeSizeArgument
    {

        /// <summary>
        /// The operator whose Text is reported as the precision. It is the only child, at slot 0.
        /// It is non-null when the node is built through the validating constructors and stays null
        /// on error nodes.
        /// </summary>
        public readonly SqlOperator Multiply;


        public const string NodeName = "PrecisionIntegerUndefined";
        /// <summary>
        /// Every constructor reads this into a local and discards it; this class never uses the
        /// value itself.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        /// <summary>
        /// Stays null until the Factory property is first read, which creates it and keeps it.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The value returned by Serializer.Key, tying serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723624387935L;

        /// <summary>
        /// Returns the token's raw text as written, with no parsing or conversion to a number.
        /// </summary>
        public override string GetPrecisionValue()
        {
            return this.Multiply.Text;
        }


        /// <summary>
        /// Validating entry point. MemberValidation throws ArgumentNullException for a null
        /// operator; otherwise the conditional passes the operator on unchanged. The extra 0 only
        /// picks the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPrecisionIntegerUndefined(
            SqlOperator multiply)
            : this(
                MemberValidation(multiply) ? multiply : null
                , 0)
        {
        }

        /// <summary>
        /// Returns true whenever it returns at all. That lets it sit inside the conditional of a
        /// constructor initializer, where a plain statement cannot go.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlOperator multiply)
        {
            if (multiply == null) { throw new ArgumentNullException("Multiply", @"TdPrecisionIntegerUndefined must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Stores the operator without checking it. Serializer.CreateObject calls this directly, so
        /// whatever is read is kept as is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionIntegerUndefined(
            SqlOperator multiply
            , int __filler)
            : base(0)
        {
            var init = InitToken;

            this.Multiply = multiply;
        }

        /// <summary>
        /// Same check as the first constructor, but it also records a source location. Putting the
        /// location first in the delegated call selects the protected overload below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdPrecisionIntegerUndefined(
            SqlOperator multiply
            , ref LocationInfo locationInfo)
            : this(ref locationInfo
                , MemberValidation(multiply) ? multiply : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionIntegerUndefined(
            ref LocationInfo locationInfo
            , SqlOperator multiply)
            : base(ref locationInfo, false)
        {
            var init = InitToken;

            this.Multiply = multiply;
        }

        /// <summary>
        /// Sets a location but no operator, so Multiply stays null; isError decides whether the
        /// base treats the node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionIntegerUndefined(
            ref LocationInfo locationInfo
            , bool isError)
            : base(ref locationInfo, isError)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Error node built from raw text; no operator is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdPrecisionIntegerUndefined(
            Sequence<PlainAtom> text)
            : base(text)
        {
            var init = InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged through the true passed to the base;
        /// NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdPrecisionIntegerUndefined(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            var init = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdPrecisionIntegerUndefined(PlainAtom node)
            : base(node)
        {
            var init = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.PrecisionIntegerUndefined;
            }
        }

        /// <summary>
        /// Index 0 is the operator. Any other index throws, which matches SlotCount of 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Multiply);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Hides the inherited Factory with one typed to this node and its Builder. It creates the
        /// NodeFactory on first read.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdPrecisionIntegerUndefined, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        #region NodeFactory
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdPrecisionIntegerUndefined, Builder>
        {
            /// <summary>
            /// Error nodes made here carry no operator.
            /// </summary>
            protected override TdPrecisionIntegerUndefined CreateErrorNode(
                ref LocationInfo location)
            {
                return new TdPrecisionIntegerUndefined(
                    ref location);
            }

            protected override TdPrecisionIntegerUndefined CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TdPrecisionIntegerUndefined(
                    text);
            }

            public override Builder CreateBuilder(
                TdPrecisionIntegerUndefined node)
            {
                return new Builder(node);
            }

        }

        #endregion

        #region Node Serializer


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdPrecisionIntegerUndefined>
        {
            public override long Key
            {
                get { return TdPrecisionIntegerUndefined.uniqueKey; }
            }

            /// <summary>
            /// Writes the single child. CreateObject reads it back in the same position, so both
            /// sides must change together if members are added.
            /// </summary>
            protected override void WriteChildren(
                TdPrecisionIntegerUndefined node
                , SerializerContext ctx)
            {
                ctx.Write<SqlOperator>(node.Multiply);
            }

            protected override TdPrecisionIntegerUndefined CreateObject(
                SerializerContext ctx)
            {
                // Casts whatever the context returns to SqlOperator and uses the non-validating
                // constructor.
                return new TdPrecisionIntegerUndefined(
                    (SqlOperator)ctx.Read()
                    , 0);
            }
        }


        #endregion
        /// <summary>
        /// Builds a new node from the same operator through TdEmit, then records the copy against
        /// this node with TrackCopy. A null trackerTokenSource is passed on as is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdPrecisionIntegerUndefined Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdPrecisionIntegerUndefined result;
            result = TdEmit.Instance.CreatePrecisionIntegerUndefined(
                this.Multiply
            );


            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        /// <summary>
        /// Rebuilds the node from the operator after ctx has applied any replacement to it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(
            Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreatePrecisionIntegerUndefined(
                ctx.Apply<SqlOperator>(this.Multiply)
            );
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdPrecisionIntegerUndefined>
        {
            public Builder(TdPrecisionIntegerUndefined origin = null)
                : base(origin)
            {
                
            }

            public override int TypeId
            {
                get { return TdConstants.PrecisionIntegerUndefined; }
            }

            /// <summary>
            /// With an origin, returns a tracked copy of it. Otherwise it calls TdEmit with the
            /// builder's comments and turns an ArgumentNullException into the builder's
            /// missing-member exception.
            /// </summary>
            protected override TdPrecisionIntegerUndefined BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.PrecisionIntegerUndefined(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
