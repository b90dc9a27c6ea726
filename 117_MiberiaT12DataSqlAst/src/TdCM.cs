/*
 * Defines the CM node of the T12Data SQL syntax tree: a macro start that wraps one TdKeyword and
 * reports the macro type CREATE. Internal constructors check the keyword for null, then chain to
 * protected constructors that store it. Error constructors build a node with no keyword, either
 * from a location or from raw text. Tree walkers reach the keyword as slot 0, and Copy and Replace
 * rebuild the node through TdEmit. The nested Serializer writes and reads the keyword, and the
 * Builder either copies an origin node or asks TdEmit for a new one.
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
/// container for CM AST    
/// </summary>     
namespace Miberia.T12Data.Sql.Ast
{
    public class TdCM : TdMacroStart
    {
        public readonly TdKeyword Cm;
        public const string NodeName = "CM";
        /// <summary>
        /// Reports CREATE as the macro start type, whatever keyword Cm holds.
        /// </summary>
        public override string GetMacroStartType()
        {
            return "CREATE";
        }

		
        /// <summary>
        /// Validating constructor. MemberValidation runs inside the chained argument, so a null
        /// keyword throws ArgumentNullException before any base constructor runs. The 0 argument
        /// selects the unchecked overload below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCM(
            TdKeyword cm) : this (MemberValidation(cm) ? cm : null, 0)
		{
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TdKeyword cm)
        {
            // Throws with paramName Cm when the keyword is null. Returning true only lets the call
            // sit in a conditional expression, so the keyword passes through unchanged.
            if ((cm == null))
                throw new System.ArgumentNullException(
                    paramName: (cm == null) ? "Cm" : null,
                    message: "TdCM must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The __filler parameter is otherwise unused and only separates
        /// this overload from the validating one. The Serializer calls it directly, so deserialized
        /// nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCM(
            TdKeyword cm,
            int __filler) : base(0)
        {
            this.Cm = cm;
        }

        [ExcludeFromCodeCoverage]
        internal TdCM(
            TdKeyword cm,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(cm) ? cm : null)
		{
        }

        /// <summary>
        /// Located counterpart of the unchecked constructor; it passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCM(
            ref LocationInfo locationInfo,
            TdKeyword cm) : base(ref locationInfo, false)
        {
            this.Cm = cm;
        }



        /// <summary>
        /// Cm stays null in this constructor and in the error constructors below it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCM(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCM(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        [ExcludeFromCodeCoverage]
        protected internal TdCM(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdCM(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CM;
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, which matches SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Cm);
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
        public static Factory<TdCM, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public TdCM Copy(
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the existing Cm reference. TrackCopy then receives the new node
            // together with the given token source.
            var newNode = TdEmit.Instance.CreateCM(
                Cm);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from whatever the context returns for Cm; this node's readonly
            // field is left as it is.
            return TdEmit.Instance.CreateCM(
                ctx.Apply<TdKeyword>(this.Cm));
        }

        private const long uniqueKey = 639276723623948691;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCM, Builder>
        {
            protected override TdCM CreateErrorNode(ref LocationInfo location)
            {
                return new TdCM(ref location);
            }

            protected override TdCM CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCM(text);
            }

            public override Builder CreateBuilder(TdCM node)
            {
                return new TdCM.Builder(node);
            }
        }


        /// <summary>
        /// Serializer for TdCM nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCM>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdCM node, SerializerContext ctx)
            {
                // Writes only the keyword, and CreateObject reads it back as the single child.
                ctx.Write(node.Cm);
            }

            protected override TdCM CreateObject(SerializerContext ctx)
            {
                return new TdCM(
                    (TdKeyword)ctx.Read(),
                    __filler: 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<global::Miberia.T12Data.Sql.Ast.TdCM>
        {
            [ExcludeFromCodeCoverage]
            public Builder(global::Miberia.T12Data.Sql.Ast.TdCM origin = null)
                : base(origin)
            {				
            }
            public override int TypeId { get { return TdConstants.CM; } }
                
            protected override global::Miberia.T12Data.Sql.Ast.TdCM BuildImpl()
            {
                // With an origin, the builder returns a copy of it. Without one, TdEmit builds the
                // node from the collected comments, and an ArgumentNullException from that call is
                // rethrown as the exception GetMissingMemberException makes from it.
                if (Origin != null)
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.CM(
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
