/*
 * Defines an immutable syntax-tree node with three children, Keyword, External and Data, held in
 * that order, along with the code to create, traverse, copy, rewrite and serialize it. The
 * validating constructors pass through MemberValidation, so a normally built node has no null
 * child. Error nodes made by NodeFactory carry only a location or raw text and leave all three
 * children null. GetSlot, SlotCount and the Serializer all use the same child order. Copy, Replace
 * and Builder never change an existing node; they return a new one built by TdEmit, and Copy also
 * links the new node to this one with TrackCopy.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdExternalDataAccess : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption, IT12DataAst
    {
        /// <summary>
        /// The three children are readonly and set only in constructors; they stay null on error
        /// nodes.
        /// </summary>
        public readonly TdNoReadsModifiesKeyword Keyword;
        public readonly Miberia.AnsiSql.AST.SqlKeyword External;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Data;
        public const string NodeName = "ExternalDataAccess";
        static readonly Nil InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723623461331L;
        
        /// <summary>
        /// A constructor initializer cannot contain statements, so validation runs inside the
        /// argument expression. MemberValidation either returns true or throws, so keyword passes
        /// through unchanged and the chained constructor never receives a null child.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdExternalDataAccess(TdNoReadsModifiesKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword data) : 
                this((MemberValidation(keyword, external, data) ? keyword : null), external, data, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(TdNoReadsModifiesKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword data)
        {
            // Checks the children in declaration order and names only the first null one. For
            // example, with Keyword set but External and Data both null, the exception's parameter
            // name is "External".
            string invalidMemberName = (null == keyword ? "Keyword" : (null == external ? "External" : (null == data ? "Data" : null)));
            if(null != invalidMemberName)
            {  throw new System.ArgumentNullException(invalidMemberName, "TdExternalDataAccess must not contain null members.");  }
            return true;
        }

        /// <summary>
        /// This constructor does no checks; the unused int parameter only sets this overload apart
        /// from the validating one with the same three child types. Serializer.CreateObject calls
        /// it, so children read from a stream skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalDataAccess(
                TdNoReadsModifiesKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword data, int __filler)
                : base(0)
        {
            _ = InitToken;
            
            this.Keyword = keyword;
            this.External = external;
            this.Data = data;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdExternalDataAccess(
                TdNoReadsModifiesKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword data, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(keyword, external, data) ? keyword : null), external, data)
        {
        }

        /// <summary>
        /// Location-aware constructor for a well-formed node: it passes isError false to the base
        /// and stores the already validated children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalDataAccess(ref LocationInfo locationInfo, 
                TdNoReadsModifiesKeyword keyword, Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword data)
                : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Keyword = keyword;
            this.External = external;
            this.Data = data;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalDataAccess(ref LocationInfo locationInfo, bool isError) :
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdExternalDataAccess(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: it passes isError true and leaves every child null.
        /// NodeFactory.CreateErrorNode uses this overload and the text overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdExternalDataAccess(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalDataAccess(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ExternalDataAccess; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0, 1 and 2 map to Keyword, External and Data. Any other index, negative ones
            // included, throws ArgumentException, so callers must stay below SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(Keyword);
                case 1: return slot.Fill(External);
                case 2: return slot.Fill(Data);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases handled in GetSlot.
            get { return 3; }
        }

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static field, so later
        /// reads return that same instance.
        /// </summary>
        public static Factory<TdExternalDataAccess, Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keyword reuses the existing Keyword node; a value asks TdEmit for a new keyword
        /// node of that kind with default comments. External and Data are always reused. For
        /// example, Copy() gives a new node with the same three child nodes, while Copy(k) replaces
        /// only Keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdExternalDataAccess Copy(
                NoReadsModifiesKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateExternalDataAccess(
                    (keyword == null ? Keyword : TdEmit.Instance.NoReadsModifiesKeyword((NoReadsModifiesKeyword) keyword, default(Zenletia.Common.AST.Comments))),
                    External, Data);
            // Links the copy back to this node through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through ctx.Apply in slot order and builds a new node from the
            // results; unlike Copy, this path does not call TrackCopy.
            return TdEmit.Instance.CreateExternalDataAccess(
                    ctx.Apply<TdNoReadsModifiesKeyword>(Keyword), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(External), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Data));
        }

        public override LanguageServices Services
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return TdLanguageServices.Instance; }
        }

        static TdExternalDataAccess()
        {
            // Reading TdLanguageServices.InitToken makes TdLanguageServices run its type
            // initialization before the first node of this type is constructed.
            InitToken = TdLanguageServices.InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExternalDataAccess, Builder>
        {
            protected override TdExternalDataAccess CreateErrorNode(ref LocationInfo location)
            {
                return new TdExternalDataAccess(ref location);
            }

            protected override TdExternalDataAccess CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExternalDataAccess(text);
            }

            public override Builder CreateBuilder(TdExternalDataAccess node) 
            { 
                return new Builder(node); 
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdExternalDataAccess>
        {
            public override long Key 
            { 
                get { return uniqueKey; } 
            }
            
            protected override void WriteChildren(TdExternalDataAccess node, SerializerContext ctx)
            {
                // The write order here must match the read order in CreateObject: Keyword,
                // External, Data.
                ctx.Write<TdNoReadsModifiesKeyword>(node.Keyword);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.External);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Data);
            }
            
            protected override TdExternalDataAccess CreateObject(SerializerContext ctx) 
            {
                // Reads the three children in write order and calls the unchecked constructor, so
                // no null check runs on deserialized children.
                return new TdExternalDataAccess(
                        (TdNoReadsModifiesKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), 0);
            }
       }

        /// <summary>
        /// Holds only the keyword kind, not a keyword node. External and Data cannot be set here;
        /// they come from Origin or from TdEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExternalDataAccess>
        {
            private NoReadsModifiesKeyword keyword;

            public Builder(TdExternalDataAccess origin = null) : base(origin)
            {
                if(null != origin)
                {
                    // Converts the origin's keyword node to its enum kind. Without an origin, the
                    // field keeps the enum's default zero value.
                    keyword = (NoReadsModifiesKeyword) origin.Keyword.Kind; 
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ExternalDataAccess; } 
            }

            public NoReadsModifiesKeyword Keyword
            {
                get { return keyword; }
                set
                {
                    TdExternalDataAccess unused = this.Origin;
                    keyword = value;
                    SetModified();
                }
            }

            override protected TdExternalDataAccess BuildImpl()
            {
                // With an origin, the enum keyword reaches Copy as a non-null nullable value, so
                // the copy always gets a newly built keyword node, even when the kind was never
                // changed.
                if (false == (Origin == null))
                {
                    return Origin.Copy(keyword, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.ExternalDataAccess(keyword, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns an ArgumentNullException from TdEmit into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
