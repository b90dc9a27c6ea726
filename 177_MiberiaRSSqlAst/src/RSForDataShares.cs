using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents the RSForDataShares compound.
    /// </summary>
    /// <remarks>
    /// Grammar:
    ///  'ForDataShares' ::= <for> <dataShares>
    /// 
    /// </remarks>
    public class RSForDataShares:SqlCompound, IRSAst  {

        /// <summary>
        /// The name of the node <br/>
        /// Value: "ForDataShares"
        /// </summary>
        public const string NodeName = "ForDataShares";

        /// <summary>
        /// Serialization key for this node type; it must stay stable and differ from every other
        /// key.
        /// </summary>
        private const long uniqueKey = 639276723832730964L;

        /// <summary>
        ///  The <for> member of <see cref="RSForDataShares"/>.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword For;

        /// <summary>
        ///  The <dataShares> member of <see cref="RSForDataShares"/>.
        /// </summary>
        public readonly RSKeyword DataShares;

        /// <summary>
        /// Reading this token in the static constructor forces RSLanguageServices to initialize
        /// before any node of this type exists.
        /// </summary>
        private static readonly Nil InitToken;

        static RSForDataShares()
        {
            InitToken = RSLanguageServices.InitToken;
        }

        /// <summary>
        /// Create a new valid node.
        /// </summary>
        /// <param name="for">
        /// <see cref="Miberia.AnsiSql.AST.SqlKeyword"/><br/>
        /// The <for> member of <see cref="RSForDataShares"/>.
        /// </param>
        /// <param name="dataShares">
        /// <see cref="RSKeyword"/><br/>
        /// The <dataShares> member of <see cref="RSForDataShares"/>.
        /// </param>
        /// <remarks>
        ///  System.ArgumentNullException will be thrown if any parameter is null.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal RSForDataShares(Miberia.AnsiSql.AST.SqlKeyword @for, RSKeyword dataShares) : this(MemberValidation(@for, dataShares) ? @for: null, dataShares, 0){}


        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @for, RSKeyword dataShares)
        {
            // Reports For before DataShares when both are null.
            string nullableParam = @for is null? "For": dataShares is null? "DataShares": null;
            if (nullableParam != null) {throw new ArgumentNullException(nullableParam, "RSForDataShares must not contain null members.");}
            return true;
        }


        /// <summary>
        /// The int parameter only selects this overload, which skips the null check; the serializer
        /// uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSForDataShares(Miberia.AnsiSql.AST.SqlKeyword @for, RSKeyword dataShares, int __filler) : base(0)
        {
            _ = RSForDataShares.InitToken; //Uso agregado para esta constante para que no me marque warning SonarWay (S2325) 
            this.For = @for;
            this.DataShares = dataShares;
        }


        /// <summary>
        /// Validates the members, then keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSForDataShares(Miberia.AnsiSql.AST.SqlKeyword @for, RSKeyword dataShares, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, dataShares) ? @for : null, dataShares){}

        [ExcludeFromCodeCoverage]
        protected RSForDataShares(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @for, RSKeyword dataShares) : base(ref locationInfo)
        {
            _ = RSForDataShares.InitToken; //Uso agregado para esta constante para que no me marque warning SonarWay (S2325) 
            this.For = @for;
            this.DataShares = dataShares;
        }


        /// <summary>
        /// Error-node constructors leave For and DataShares null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSForDataShares(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        { 
            _ = RSForDataShares.InitToken; //Uso agregado para esta constante para que no me marque warning SonarWay (S2325) 
        }

        [ExcludeFromCodeCoverage]
        protected internal RSForDataShares(Sequence<PlainAtom> text) : base(text) 
        { 
            _ = RSForDataShares.InitToken; //Uso agregado para esta constante para que no me marque warning SonarWay (S2325) 
        }

        [ExcludeFromCodeCoverage]
        protected internal RSForDataShares(ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        { 
            _ = RSForDataShares.InitToken; //Uso agregado para esta constante para que no me marque warning SonarWay (S2325) 
        }


        [ExcludeFromCodeCoverage]
        protected RSForDataShares(PlainAtom node) : base(node) 
        { 
            _ = RSForDataShares.InitToken; //Uso agregado para esta constante para que no me marque warning SonarWay (S2325) 
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ForDataShares; } }

        /// <summary>
        /// Slot order must match WriteChildren and CreateObject: 0 For, 1 DataShares.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.For);
                case 1: return slot.Fill(this.DataShares);

                default:throw new ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created lazily without locking; a race only creates a spare factory.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<RSForDataShares, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Copy an existing node
        /// </summary>
        /// <returns>A copy of the current RSForDataShares</returns>
        [ExcludeFromCodeCoverage]
        public RSForDataShares Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // There is nothing to override, so the copy always has the same members.
            var cloned = RSEmit.Instance.CreateForDataShares(this.For, this.DataShares);
            this.TrackCopy(cloned, trackerTokenSource);
            return cloned;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer's results go to the emitter and must not be null.
            return RSEmit.Instance.CreateForDataShares(ctx.Apply(this.For), ctx.Apply(this.DataShares));
        }


        /// <summary>
        /// Resolves the dialect's services for this node, since the base is the ANSI SQL compound.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services{get{ return RSLanguageServices.Instance;}}


        #region Node Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<RSForDataShares, Builder>
        {

            protected override RSForDataShares CreateErrorNode(ref LocationInfo location)
            {
                return new RSForDataShares(ref location);
            }

            protected override RSForDataShares CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSForDataShares(text);
            }
            public override Builder CreateBuilder(RSForDataShares node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization
        /// <summary>
        /// Exported through MEF so the serializer host can find it by its key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSForDataShares>
        {
            public override long Key{get { return uniqueKey; }}

            /// <summary>
            /// Order must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(RSForDataShares node, SerializerContext ctx)
            {
                ctx.Write(node.For);
                ctx.Write(node.DataShares);
            }


            protected override RSForDataShares CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips null checks on the read members.
                return new RSForDataShares((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()!,(RSKeyword)ctx.Read()!, 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Provides a way to construct an <see cref="RSForDataShares"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<RSForDataShares>
        {
            /// <summary>
            /// Creates an <see cref="Builder"/> instance using an origin instance.
            /// </summary>
            public Builder(RSForDataShares? origin = null) : base(origin)
            {
            }


            #region IAstBuilder Implementation
            public override int TypeId { get { return RSConstants.ForDataShares; } }
            #endregion


            /// <summary>
            /// Creates the construct RSForDataShares node with the provided arguments.
            /// </summary>
            protected override RSForDataShares BuildImpl()
            {
                // With an origin the builder has no settable members, so building is just a copy.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin the emitter supplies both keywords; only comments come
                        // from the builder.
                        return RSEmit.Instance.ForDataShares(Comments);
                    }
                    catch (ArgumentNullException argumentNullException)
                    {
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }
        }
        #endregion
    }
	
}
