/*
 * Represents a syntax-tree node made of three keyword children, Via, Data and Catalog, held in
 * that order. Regular nodes come from the validating internal constructors, from RSEmit calls in
 * Copy, Replace and the Builder, or from the Serializer, which uses the constructor with an extra
 * int to skip the null checks. GetSlot and SlotCount expose the children by position, matching the
 * order the serializer writes and reads them. Error nodes leave all three children unset and come
 * from the location-only, text and atom constructors that NodeFactory uses.
 */
#pragma warning disable 1591

namespace Miberia.RS.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Attribute = System.Attribute;
    using Miberia.AnsiSql.AST;
    using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
    using SqlAtom = Miberia.AnsiSql.AST.SqlAtom;
    using I__RSCompoundBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.RS.Sql.Ast.RSCompound>;
    using I__SqlCompoundBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.AnsiSql.AST.SqlCompound>;
    using I__RSViaCatalogOptionBuilder = Zenletia.Common.AST.IAstBuilder<Miberia.RS.Sql.Ast.RSViaCatalogOption>;

    public class RSViaCatalogOption : RSCompound
    {
        /// <summary>
        /// The children are readonly, so a node never changes; edits produce new nodes through
        /// Copy, Replace or the Builder.
        /// </summary>
        public readonly RSKeyword Via;
        public readonly SqlKeyword Data;
        public readonly SqlKeyword Catalog;

        /// <summary> AST node type name. </summary>
        public new const String NodeName = "ViaCatalogOption";

        /// <summary>
        /// MemberValidation runs in the argument list because C# allows no statement before ':
        /// this(...)'; it throws or returns true, so via is always forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSViaCatalogOption(RSKeyword via, SqlKeyword data, SqlKeyword catalog) : this(MemberValidation(via, data, catalog) ? via : null, data, catalog, 0) {}
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword via, SqlKeyword data, SqlKeyword catalog)
        {
            // Only the first null child in declaration order is reported; with via set but data
            // and catalog both null, the exception names Data.
            var nullMember = via == null ? "Via" : data == null ? "Data" : catalog == null ? "Catalog" : null;
            if (nullMember != null) throw new ArgumentNullException(nullMember, "RSViaCatalogOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only tells this unchecked overload apart from the validating one; the Serializer
        /// calls it so that deserialized keywords are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSViaCatalogOption(RSKeyword via, SqlKeyword data, SqlKeyword catalog, int __filler) : base(0)
        {
            this.Via = via;
            this.Data = data;
            this.Catalog = catalog;
        }

        [ExcludeFromCodeCoverage]
        internal RSViaCatalogOption(RSKeyword via, SqlKeyword data, SqlKeyword catalog, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(via, data, catalog) ? via : null, data, catalog) {}
        
        /// <summary>
        /// The false passed to the base marks a regular node, while the error-node constructors
        /// below pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSViaCatalogOption(ref LocationInfo locationInfo, RSKeyword via, SqlKeyword data, SqlKeyword catalog) : base(ref locationInfo, false)
        {
            this.Via = via;
            this.Data = data;
            this.Catalog = catalog;
        }

        [ExcludeFromCodeCoverage]
        protected RSViaCatalogOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// The error-node constructors never assign Via, Data or Catalog, so all three stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSViaCatalogOption(Sequence<PlainAtom> text) : base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal RSViaCatalogOption(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected RSViaCatalogOption(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ViaCatalogOption; } }

        /// <summary>
        /// Index 0 is Via, 1 is Data and 2 is Catalog; any other index throws. SlotCount must equal
        /// the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Via);
                case 1:
                    return slot.Fill(this.Data);
                case 2:
                    return slot.Fill(this.Catalog);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<RSViaCatalogOption, Builder> Factory { get { return RSViaCatalogOption.factory ?? (RSViaCatalogOption.factory = new NodeFactory()); } }

        /// <summary>
        /// Hands the current keywords to RSEmit, then TrackCopy relates the copy to this node using
        /// trackerTokenSource, which may be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSViaCatalogOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateViaCatalogOption(this.Via, this.Data, this.Catalog);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each keyword goes through the replacer context, and a new node is built from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        { 
            return RSEmit.Instance.CreateViaCatalogOption(ctx.Apply(this.Via), ctx.Apply(this.Data), ctx.Apply(this.Catalog));
        }

        /// <summary>
        /// Returned by the Serializer as its Key.
        /// </summary>
        private const long uniqueKey = 639276723832850210L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSViaCatalogOption, Builder>
        {
            protected override RSViaCatalogOption CreateErrorNode(ref LocationInfo location) { return new RSViaCatalogOption(ref location); }
            protected override RSViaCatalogOption CreateErrorNode(Sequence<PlainAtom> text) { return new RSViaCatalogOption(text); }
            public override Builder CreateBuilder(RSViaCatalogOption node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<RSViaCatalogOption>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(RSViaCatalogOption node, SerializerContext ctx)
            {
                ctx.Write(node.Via);
                ctx.Write(node.Data);
                ctx.Write(node.Catalog);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the reads follow the write order Via,
            /// Data, Catalog; reordering either side would put keywords in the wrong fields or fail
            /// the RSKeyword cast.
            /// </summary>
            protected override RSViaCatalogOption CreateObject(SerializerContext ctx)
            {
                return new RSViaCatalogOption((RSKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSViaCatalogOption>
        {
            public Builder(RSViaCatalogOption origin = null) : base(origin) {}
            
            public override Int32 TypeId { get { return RSConstants.ViaCatalogOption; } }

            /// <summary>
            /// With an origin, the builder copies it using the builder's copy-tracker token.
            /// Otherwise RSEmit builds the node from the collected comments alone, and any
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override RSViaCatalogOption BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(base.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return RSEmit.Instance.ViaCatalogOption(base.Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
