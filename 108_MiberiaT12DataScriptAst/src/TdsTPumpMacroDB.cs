/*
 * Models a TPump macro-database statement as a syntax-tree node with two children: a keyword
 * (MacroDB) and an identifier (DBName). Both children are validated for null in the public and
 * internal constructors. The nested types handle the other ways a node is made: NodeFactory
 * creates error nodes and builders, and Serializer writes and reads both children in a fixed
 * order. Builder lets a caller change only DBName; when it starts from an existing node, building
 * goes through Copy, and the original keyword is kept.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    /// <summary>
    /// Represents the TpumpMacroDB node.
    /// </summary>
    public class TdsTPumpMacroDB : TdsCompound, ITPump
    {
        /// <summary>
        /// The first child, slot 0; it is null on error nodes.
        /// </summary>
        public readonly TdsKeyword MacroDB;

        /// <summary>
        /// The second child, slot 1; it is null on error nodes.
        /// </summary>
        public readonly TdsIdent DBName;

        public const string NodeName = "TPumpMacroDB";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723739485761L;

        /// <summary>
        /// Both children are checked before the filler overload stores them. The ": null" branch is
        /// never taken, because MemberValidation returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpMacroDB(TdsKeyword macroDB, TdsIdent dBName)
            : this(
#pragma warning disable 162, 429

                MemberValidation(macroDB, dBName) ? macroDB : null
#pragma warning restore 162, 429
                , dBName
                , 0)
        { }

        /// <summary>
        /// Checks macroDB first. For example, if both arguments are null, the exception names
        /// "MacroDB"; it names "DBName" only when macroDB is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword macroDB, TdsIdent dBName)
        {
            var __errorMessage = macroDB is null ? nameof(MacroDB)
                :  dBName is null ? nameof(DBName)
                : null;
            if (__errorMessage != null)
            {
                throw new System.ArgumentNullException(__errorMessage, "TdsTPumpMacroDB must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler argument only distinguishes this overload from the internal one. It
        /// skips validation, and Serializer.CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpMacroDB(TdsKeyword macroDB, TdsIdent dBName, int __filler)
            : base(0)
        {
            MacroDB = macroDB;
            DBName = dBName;
        }

        /// <summary>
        /// Validates, then forwards with locationInfo first so that the protected overload below is
        /// chosen.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpMacroDB(TdsKeyword macroDB, TdsIdent dBName, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo,
#pragma warning disable 162, 429

                MemberValidation(macroDB, dBName) ? macroDB : null
#pragma warning restore 162, 429
                , dBName)
        { }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpMacroDB(ref Zenletia.Common.AST.LocationInfo locationInfo, TdsKeyword macroDB, TdsIdent dBName)
            : base(ref locationInfo, false)
        {
            MacroDB = macroDB;
            DBName = dBName;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpMacroDB(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpMacroDB(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text) { }

        /// <summary>
        /// Error-node overload with isError true, used by NodeFactory; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpMacroDB(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpMacroDB(Zenletia.Common.AST.PlainAtom node)
            : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpMacroDB;

        /// <summary>
        /// The slot order is MacroDB, then DBName, matching SlotCount of 2; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:return slot.Fill(MacroDB);
                case 1:return slot.Fill(DBName);
                default:throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The NodeFactory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpMacroDB, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null dBName keeps the current DBName, and MacroDB is always reused. So Copy() yields a
        /// new node with the same two children, while Copy(x) replaces only the name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpMacroDB Copy(
TdsIdent dBName = null
                , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = TdsEmit.Instance.CreateTPumpMacroDB(MacroDB, dBName is null ? DBName : dBName);
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute either child; a new node is always returned.
            var r = TdsEmit.Instance.CreateTPumpMacroDB(
        ctx.Apply<TdsKeyword>(this.MacroDB),
        ctx.Apply<TdsIdent>(this.DBName)
        );
    
        return r;
        }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdsTPumpMacroDB, Builder>
        {
            protected override TdsTPumpMacroDB CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpMacroDB(ref location);
            }
            protected override TdsTPumpMacroDB CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdsTPumpMacroDB(text);
            }
            public override Builder CreateBuilder(TdsTPumpMacroDB node)
            {
                return new Builder(node);
            }
        }

    /// <summary>
    /// Uses uniqueKey as its serializer key.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdsTPumpMacroDB>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(TdsTPumpMacroDB node, Zenletia.Common.Serialization.SerializerContext ctx)
        {
            // MacroDB is written before DBName, and CreateObject reads them back in that order.
            ctx.Write(node.MacroDB);
            ctx.Write(node.DBName);
        }

        protected override TdsTPumpMacroDB CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        {
            return new TdsTPumpMacroDB(
        (TdsKeyword)ctx.Read()
        ,
        (TdsIdent)ctx.Read()
        ,
        0
        );
        }
    }
        
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdsTPumpMacroDB>
        {
            /// <summary>
            /// Only the DBName is seeded from the origin. The keyword is not held by the builder,
            /// and is reused from the origin through Copy.
            /// </summary>
            public Builder(TdsTPumpMacroDB origin = null)
                : base(origin)
            {
                if(origin is null)
                        return;
                this.dBName = origin.DBName;
            }

            public override int TypeId => TdsConstants.TPumpMacroDB;

            private TdsIdent dBName;

            public TdsIdent DBName
            {
                get { return this.dBName; }
                set
                {
                    // A null is accepted only when the builder has an origin, because BuildImpl
                    // then passes it to Copy, which treats null as "keep the origin's DBName".
                    if (Origin is null && value is null) 
                        throw new System.ArgumentNullException(nameof(value), "DBName value can't be null.");
                    this.dBName = value; 
                    // Marks the builder as modified after every assignment, including a null one.
                    SetModified();
                }
            }
            protected override TdsTPumpMacroDB BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, so the Comments collected by
                // the builder are not passed on this path.
                if(Origin != null) 
                    return Origin.Copy(this.dBName, CopyTrackerToken);
                try
                {
                    // Without an origin, only the name and the builder's Comments are handed to
                    // TdsEmit; this builder supplies no keyword.
                    return TdsEmit.Instance.TPumpMacroDB(
        this.dBName,
        Comments
        );
                }
                catch(System.ArgumentNullException arg)
                {
                    // Converts a null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(arg);
                }
            }
        }
    }
}
