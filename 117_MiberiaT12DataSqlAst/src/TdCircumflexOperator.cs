/*
 * Represents the circumflex operator in the T12Data SQL tree as a SqlNotKeywordBase node that
 * wraps one TdOperator. Internal constructors reject a null operator before chaining to protected
 * constructors that store it, while error constructors leave it unset. Each constructor reads
 * InitToken, so TdLanguageServices is initialized first. The operator is the node's only slot, and
 * Copy and Replace rebuild it through TdEmit. The Serializer writes and reads it as the single
 * child, and the Builder copies an origin or asks TdEmit for a new node.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
/// <summary>
/// container for Circumflex AST    
/// </summary>     
namespace Miberia.T12Data.Sql.Ast
{
    public class TdCircumflexOperator : Miberia.AnsiSql.AST.SqlNotKeywordBase, IT12DataAst
    {
        public readonly TdOperator Circumflex;
        public const string NodeName = "CircumflexOperator";
        private static readonly Nil InitToken;

        /// <summary>
        /// Copying TdLanguageServices.InitToken here runs that class's static initialization before
        /// the first operator node is built.
        /// </summary>
        static TdCircumflexOperator()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the chained argument, so a null operator throws before the
        /// base constructor runs. The 0 argument picks the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCircumflexOperator(
            TdOperator circumflex) : this (MemberValidation(circumflex) ? circumflex : null, 0)
		{
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TdOperator circumflex)
        {
            // paramName is Circumflex for a null operator. Returning true lets the check sit
            // inside a conditional expression and leaves the operator unchanged.
            if ((circumflex == null))
                throw new System.ArgumentNullException(
                    paramName: (circumflex == null) ? "Circumflex" : null,
                    message: "TdCircumflexOperator must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The Serializer also uses it, so deserialized nodes skip the null
        /// check; __filler is otherwise unused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCircumflexOperator(
            TdOperator circumflex,
            int __filler) : base(0)
        {
            _ = InitToken; this.Circumflex = circumflex;
        }

        [ExcludeFromCodeCoverage]
        internal TdCircumflexOperator(
            TdOperator circumflex,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(circumflex) ? circumflex : null)
		{
        }

        [ExcludeFromCodeCoverage]
        protected TdCircumflexOperator(
            ref LocationInfo locationInfo,
            TdOperator circumflex) : base(ref locationInfo, false)
        {
            _ = InitToken; this.Circumflex = circumflex;
        }



        /// <summary>
        /// This constructor and the ones after it leave Circumflex null. The single-argument
        /// location form and the text form serve NodeFactory as error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCircumflexOperator(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCircumflexOperator(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected internal TdCircumflexOperator(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCircumflexOperator(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CircumflexOperator;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, consistent with SlotCount of 1; anything else throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Circumflex);
                default:
                    break;
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdCircumflexOperator, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public TdCircumflexOperator Copy(
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node shares the existing Circumflex reference. TrackCopy then receives the
            // new node with the token source.
            var newNode = TdEmit.Instance.CreateCircumflexOperator(
                Circumflex);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the context's result for Circumflex; this node's readonly
            // field is not changed.
            return TdEmit.Instance.CreateCircumflexOperator(
                ctx.Apply<TdOperator>(this.Circumflex));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        private const long uniqueKey = 639276723623947764;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCircumflexOperator, Builder>
        {
            protected override TdCircumflexOperator CreateErrorNode(ref LocationInfo location)
            {
                return new TdCircumflexOperator(ref location);
            }

            protected override TdCircumflexOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCircumflexOperator(text);
            }

            public override Builder CreateBuilder(TdCircumflexOperator node)
            {
                return new TdCircumflexOperator.Builder(node);
            }
        }


        /// <summary>
        /// Serializer for TdCircumflexOperator nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCircumflexOperator>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdCircumflexOperator node, SerializerContext ctx)
            {
                // The single child written here is the only value CreateObject reads back.
                ctx.Write(node.Circumflex);
            }

            protected override TdCircumflexOperator CreateObject(SerializerContext ctx)
            {
                return new TdCircumflexOperator(
                    (TdOperator)ctx.Read(),
                    __filler: 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdCircumflexOperator>
        {
            [ExcludeFromCodeCoverage]
            public Builder(global::Miberia.T12Data.Sql.Ast.TdCircumflexOperator origin = null)
                : base(origin)
            {				
            }
            public override int TypeId { get { return TdConstants.CircumflexOperator; } }
                
            protected override global::Miberia.T12Data.Sql.Ast.TdCircumflexOperator BuildImpl()
            {
                // The Builder has no member setters. With an origin it simply copies that node;
                // otherwise TdEmit creates the node from the comments alone. An
                // ArgumentNullException from that call is rethrown via GetMissingMemberException.
                if (Origin != null)
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.CircumflexOperator(
                        comments: this.Comments);
                }
                
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

        }


    }


}
