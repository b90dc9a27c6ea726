/*
 * Represents a syntax node made of a For keyword followed by an Index_Analysis keyword, with no
 * member a caller can replace. The internal constructors reject null members before chaining to
 * the protected ones. The serializer writes the two keywords and reads them back in the same order
 * through the unvalidated filler constructor. The base class reaches the children through GetSlot
 * and SlotCount. Copy and Builder.BuildImpl therefore take no member values.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;


namespace Miberia.T12Data.Sql.Ast
{
    public class TdQueryCaptureForIndezalnoTiais
         : TdCompound
    {
        public readonly SqlKeyword For;
        public readonly TdKeyword Index_Analysis;
        public const string NodeName = "QueryCaptureForIndezalnoTiais";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623796766L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureForIndezalnoTiais ( SqlKeyword @for, TdKeyword index_Analysis)
            : this(MemberValidation(@for, index_Analysis) ? @for : null, index_Analysis, default(int)) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation( SqlKeyword @for, TdKeyword index_Analysis)
        {
            // For is tested first, so when both members are null the exception names For.
            string name =
                @for == null ? "For" :
                index_Analysis == null ? "Index_Analysis" :
                null;

            if (name != null)
            {
                throw new ArgumentNullException(name, "TdQueryCaptureForIndezalnoTiais must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// This unvalidated constructor is used by CreateObject. The unused int only sets its
        /// signature apart from the internal overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureForIndezalnoTiais ( SqlKeyword @for, TdKeyword index_Analysis, int __filler)
             : base(default(int))
        {
            For = @for;
            Index_Analysis = index_Analysis;
        }

        /// <summary>
        /// Runs the same check, with the node positioned by locationInfo.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdQueryCaptureForIndezalnoTiais ( SqlKeyword @for, TdKeyword index_Analysis, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@for, index_Analysis) ? @for : null, index_Analysis) {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureForIndezalnoTiais ( ref LocationInfo locationInfo,  SqlKeyword @for, TdKeyword index_Analysis)
             : base(ref locationInfo)
        {
            For = @for;
            Index_Analysis = index_Analysis;
        }

        /// <summary>
        /// The error-node constructors leave For and Index_Analysis null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureForIndezalnoTiais(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureForIndezalnoTiais(Sequence<PlainAtom> text)
            : base(text){}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdQueryCaptureForIndezalnoTiais(ref LocationInfo locationInfo)
            : base(ref locationInfo, true){}

        /// <summary>
        /// Builds a node from a single PlainAtom through the base class, with no members set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdQueryCaptureForIndezalnoTiais(PlainAtom node)
            : base(node){}

        ///<summary>
        ///AST node type identifier. Defined for faster comparison than using an explicit type check.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.QueryCaptureForIndezalnoTiais; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 and 1 map to For and Index_Analysis. The range must stay in step with
            // SlotCount, and any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(For);
                case 1: return slot.Fill(Index_Analysis);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        ///<summary>
        ///Factory object for TdQueryCaptureForIndezalnoTiais.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<TdQueryCaptureForIndezalnoTiais, TdQueryCaptureForIndezalnoTiais.Builder> Factory
        {
            // The factory is created on first access and reused from the static field afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        ///Creates a copy of this node, using the provided optional replacement values (same than constructor).
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdQueryCaptureForIndezalnoTiais Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // There are no replacement values, so the copy always carries this node's own two
            // keywords. trackerTokenSource is only passed on to TrackCopy.
            var copy = TdEmit.Instance.CreateQueryCaptureForIndezalnoTiais(
                this.For,
                this.Index_Analysis
            );
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each keyword goes through ctx.Apply, so the context may substitute either one before
            // TdEmit rebuilds the node.
            return TdEmit.Instance.CreateQueryCaptureForIndezalnoTiais(
                ctx.Apply<SqlKeyword>(this.For),
                ctx.Apply<TdKeyword>(this.Index_Analysis)
            );
        }

        /// <summary>
        ///Factory class for TdQueryCaptureForIndezalnoTiais.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdQueryCaptureForIndezalnoTiais, TdQueryCaptureForIndezalnoTiais.Builder>
        {
            /// <summary>
            /// Both error-node factories build nodes whose members stay null; one takes a location,
            /// the other the raw text.
            /// </summary>
            protected override TdQueryCaptureForIndezalnoTiais CreateErrorNode(ref LocationInfo location)
            {
                return new TdQueryCaptureForIndezalnoTiais(ref location);
            }
            
            protected override TdQueryCaptureForIndezalnoTiais CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdQueryCaptureForIndezalnoTiais(text);
            }

            public override TdQueryCaptureForIndezalnoTiais.Builder CreateBuilder(TdQueryCaptureForIndezalnoTiais node)
            {
                return new TdQueryCaptureForIndezalnoTiais.Builder(node);
            }
        }

        /// <summary>
        ///Serializer class for TdQueryCaptureForIndezalnoTiais.
        ///</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdQueryCaptureForIndezalnoTiais>
        {
            /// <summary>
            /// Export registers the class for MEF discovery as an ISerializerDelegate. Key returns
            /// the constant uniqueKey.
            /// </summary>
            public override long Key{get { return uniqueKey; }}

            protected override void WriteChildren( TdQueryCaptureForIndezalnoTiais node, SerializerContext ctx)
            {
                // For is written before Index_Analysis, which is the order CreateObject reads and
                // casts them back in.
                ctx.Write(node.For);
                ctx.Write(node.Index_Analysis);
            }

            protected override TdQueryCaptureForIndezalnoTiais CreateObject(SerializerContext ctx)
            {
                // Deserialized keywords go through the filler constructor and are not checked by
                // MemberValidation.
                return new TdQueryCaptureForIndezalnoTiais(
                    (SqlKeyword)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    default(int));
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdQueryCaptureForIndezalnoTiais>
        {
            /// <summary>
            /// The builder holds no members of its own; it only passes the origin to the base
            /// class.
            /// </summary>
            public Builder(TdQueryCaptureForIndezalnoTiais origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return TdConstants.QueryCaptureForIndezalnoTiais; }
            }

            protected override TdQueryCaptureForIndezalnoTiais BuildImpl()
            {
                // With an origin, the build is a plain copy of it. Without one, the node comes
                // from TdEmit with only the builder's Comments.
                if(Origin != null)
                {
                    return Origin.Copy(
                        CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.QueryCaptureForIndezalnoTiais(
                        Comments);
                }
                catch(ArgumentNullException e)
                {
                    // An ArgumentNullException raised during creation is rethrown as the base
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
