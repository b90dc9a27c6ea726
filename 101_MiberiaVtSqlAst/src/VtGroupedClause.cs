/*
 * Represents a grouped clause as an immutable syntax-tree node with four children in source order:
 * a keyword, an opening punctuator, a comma-separated sequence of column definitions, and a
 * closing punctuator. The internal constructors reject null children, and the protected ones store
 * them as given. GetSlot, the Serializer and Replace all walk the children in that same order. New
 * nodes come from VtEmit.Instance, either directly, through Copy, or through the nested Builder.
 * Builder edits only the column list and keeps the other tokens of an origin node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Vt.Sql.Ast
{
    public class VtGroupedClause : VtCompound
    {
        public readonly VtKeyword Grouped;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlColumnDefinition,SqlComma> ColumReferenceList;
        public readonly SqlPunctuator Rpar;
        public new const string NodeName = "GroupedClause";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723730779998L;
        /// <summary>
        /// MemberValidation runs as an argument of the this(...) call, so a null child throws
        /// before any field is assigned. It always returns true, so grouped is passed through
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtGroupedClause(VtKeyword grouped,SqlPunctuator lpar,Sequence<SqlColumnDefinition,SqlComma> columReferenceList,SqlPunctuator rpar) : this(MemberValidation(grouped,lpar,columReferenceList,rpar)? grouped:null,lpar,columReferenceList,rpar, 0)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtKeyword grouped,SqlPunctuator lpar,Sequence<SqlColumnDefinition,SqlComma> columReferenceList,SqlPunctuator rpar)
        {
            // Children are checked in slot order and only the first null one is reported. For
            // example, if both lpar and rpar are null, the exception names Lpar.
            string nullMemberName = grouped==null ? "Grouped" : lpar==null ? "Lpar" : columReferenceList==null ? "ColumReferenceList" : rpar==null ? "Rpar" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "VtGroupedClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only makes this overload distinct from the validating one. It assigns the
        /// fields without null checks, and the serializer's CreateObject relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtGroupedClause(VtKeyword grouped,SqlPunctuator lpar,Sequence<SqlColumnDefinition,SqlComma> columReferenceList,SqlPunctuator rpar, int __filler) : base(0)
        {
            Grouped=grouped;
            Lpar=lpar;
            ColumReferenceList=columReferenceList;
            Rpar=rpar;
        }

        /// <summary>
        /// This is the location-carrying counterpart of the validating constructor and applies the
        /// same null check before chaining.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal VtGroupedClause(VtKeyword grouped,SqlPunctuator lpar,Sequence<SqlColumnDefinition,SqlComma> columReferenceList,SqlPunctuator rpar,ref LocationInfo locationInfo) : this(ref locationInfo,MemberValidation(grouped,lpar,columReferenceList,rpar)? grouped:null,lpar,columReferenceList,rpar)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtGroupedClause(ref LocationInfo locationInfo, VtKeyword grouped,SqlPunctuator lpar,Sequence<SqlColumnDefinition,SqlComma> columReferenceList,SqlPunctuator rpar):base(ref locationInfo,false)
        {
            Grouped=grouped;
            Lpar=lpar;
            ColumReferenceList=columReferenceList;
            Rpar=rpar;
        }

        /// <summary>
        /// The caller decides through isError whether the base marks this node as an error. No
        /// child field is assigned, so they all stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtGroupedClause(ref LocationInfo locationInfo, bool isError): base(ref locationInfo,isError)
        {
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node from raw text, leaving every
        /// child field null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtGroupedClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// This always passes true to the base, so the node is an error node with no children set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal VtGroupedClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected VtGroupedClause(PlainAtom node) : base(node)
        {	
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return VtConstants.GroupedClause; }
        }
        /// <summary>
        /// Indexes 0 to 3 map onto the children in source order. The column list fills the slot
        /// through its own Fill method rather than slot.Fill.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Grouped);
                case 1: return slot.Fill(Lpar);
                case 2: return ColumReferenceList.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// This must equal the number of cases GetSlot accepts. Any index from 4 upward throws
        /// ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<VtGroupedClause,Builder> Factory
        {
            // A NodeFactory is created on first access and then reused from the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the column list can be swapped. Passing null keeps the current list, and the
        /// keyword and both punctuators are reused unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public VtGroupedClause Copy(Sequence<SqlColumnDefinition,SqlComma> columReferenceList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtGroupedClause copy = VtEmit.Instance.CreateGroupedClause(Grouped,Lpar,columReferenceList ?? ColumReferenceList,Rpar);
            TrackCopy(copy,trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child is passed through ctx.Apply before the node is rebuilt through VtEmit,
            // the same path Copy takes.
            return VtEmit.Instance.CreateGroupedClause(ctx.Apply(Grouped), ctx.Apply(Lpar), ctx.Apply(ColumReferenceList), ctx.Apply(Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtGroupedClause,Builder>
        {
            protected override VtGroupedClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtGroupedClause(ref location);
            }
            protected override VtGroupedClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtGroupedClause(text);
            }
            public override Builder CreateBuilder(VtGroupedClause node)
            {
                return new Builder(node);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtGroupedClause>
        {
            /// <summary>
            /// This key identifies the node type in serialized data and must not collide with the
            /// key of any other node type.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(VtGroupedClause node, SerializerContext ctx)
            {
              	ctx.Write(node.Grouped);
              	ctx.Write(node.Lpar);
              	node.ColumReferenceList.Serialize(ctx);
              	ctx.Write(node.Rpar);
            }
            protected override VtGroupedClause CreateObject(SerializerContext ctx)
            {
                // Children are read in the exact order WriteChildren wrote them. The trailing 0
                // selects the non-validating constructor, so MemberValidation is skipped.
                return new VtGroupedClause((VtKeyword)ctx.Read(),(SqlPunctuator)ctx.Read(),Sequence<SqlColumnDefinition,SqlComma>.Read(ctx),(SqlPunctuator)ctx.Read(), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtGroupedClause>
        {
            /// <summary>
            /// The builder holds either the plain list or a lazily created sequence builder. When
            /// both exist, BuildImpl prefers the sequence builder.
            /// </summary>
            private Sequence<SqlColumnDefinition,SqlComma> columReferenceList;
            private SequenceBuilder<SqlColumnDefinition,SqlComma> columReferenceListBuilder;
            public Builder(VtGroupedClause origin=null): base(origin)
            {
                if (origin != null)
                {
                    columReferenceList = origin.ColumReferenceList;
                }
            }
            public override int TypeId { get { return VtConstants.GroupedClause; } }

            /// <summary>
            /// The sequence builder is created on first use and seeded from whatever list is
            /// current at that moment.
            /// </summary>
            public SequenceBuilder<SqlColumnDefinition, SqlComma> ColumReferenceListBuilder { get { return columReferenceListBuilder ?? (columReferenceListBuilder = CreateSequenceBuilder(columReferenceList)); } }
            public Sequence<SqlColumnDefinition, SqlComma> ColumReferenceList
            {
                get { return columReferenceList; }
                // Assigning a list discards any existing sequence builder, so edits made through
                // it are dropped and the next ColumReferenceListBuilder call starts from the new
                // list.
                set { columReferenceList = value; SetModified(); columReferenceListBuilder = null; }
            }

            protected override VtGroupedClause BuildImpl()
            {
                // With an origin, only the column list is replaced, and CopyTrackerToken ties the
                // copy back to the origin.
                if (Origin != null)
                    return Origin.Copy(columReferenceListBuilder?.Build() ?? columReferenceList, CopyTrackerToken);
                try
                {
                    // Without an origin, VtEmit supplies the remaining tokens. A missing list
                    // surfaces as ArgumentNullException, which is converted into the builder's
                    // missing-member exception.
                    return VtEmit.Instance.GroupedClause(columReferenceListBuilder?.Build() ?? columReferenceList, Comments);
                }
                catch (ArgumentNullException nullException) { throw GetMissingMemberException(nullException); }
            }
        }
    }
}
