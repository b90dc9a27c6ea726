/*
 * Represents the SET clause of an UPDATE statement: a SET keyword followed by a comma-separated
 * sequence of set elements, exposed through two slots. Parser-facing constructors reject a null
 * keyword or list, while the filler constructor used by deserialization assigns both unchecked.
 * Copy, Replace and the builder all produce new nodes through SqlEmit.Instance. The builder edits
 * only the element list and never exposes the keyword. The list can be set as a whole sequence or
 * changed through a lazily created sequence builder.
 */
namespace Miberia.AnsiSql.AST;

using Zenletia.Common.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
   [GrammarElement("SET", true, false)]
   [Category("Query", true, false)]
public class SqlUpdateSetClause : SqlCompound,ISqlSetClauseScope,ISqlRowLocatorUseScope
{
     public readonly SqlKeyword Set;
     public readonly Sequence<SqlUpdateSetElement,SqlComma> SetClauseList;
    public const string NodeName="UpdateSetClause";

     [ExcludeFromCodeCoverage]
     internal SqlUpdateSetClause(SqlKeyword set, Sequence<SqlUpdateSetElement,SqlComma> setClauseList) : this((MemberValidation(set, setClauseList) ? set : null), setClauseList, 0) { }

     [ExcludeFromCodeCoverage]
     private static bool MemberValidation(SqlKeyword set, Sequence<SqlUpdateSetElement,SqlComma> setClauseList)
     {
        var message = (set == null) ? "Set" :
            (setClauseList == null) ? "SetClauseList" :
        
            null;
        if (message != null)
       {
            throw new System.ArgumentNullException(message, "SqlUpdateSetClause must not contain null members.");
        }
        else
        {
            return true;
        }
     }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetClause(SqlKeyword set, Sequence<SqlUpdateSetElement,SqlComma> setClauseList, int __filler) : base(0)
     {
        Set = set;
        SetClauseList = setClauseList;
     }

     [ExcludeFromCodeCoverage]
     internal SqlUpdateSetClause(SqlKeyword set, Sequence<SqlUpdateSetElement,SqlComma> setClauseList, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(set, setClauseList) ? set : null), setClauseList) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetClause(ref LocationInfo locationInfo, SqlKeyword set, Sequence<SqlUpdateSetElement,SqlComma> setClauseList) : base(ref locationInfo, false)
     {
        Set = set;
        SetClauseList = setClauseList;
     }

     /// <summary>
     /// The error-node constructors below, from a location, raw text or an atom, leave both Set and
     /// SetClauseList null.
     /// </summary>
     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

     [ExcludeFromCodeCoverage]
     protected internal SqlUpdateSetClause(Sequence<PlainAtom> text): base(text) { }

     [ExcludeFromCodeCoverage]
     protected internal SqlUpdateSetClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

     [ExcludeFromCodeCoverage]
     protected SqlUpdateSetClause(PlainAtom node): base(node) { }

     [ExcludeFromCodeCoverage]
     protected override int AstType => SqlConstants.UpdateSetClause;

     [ExcludeFromCodeCoverage]
     protected override int GetSlot(int index, ref Slot slot)
     {
        if (index == 0) return slot.Fill(Set);
        // The list fills the slot itself rather than going through slot.Fill, so the sequence type
        // decides how its elements and commas appear in that slot.
        if (index == 1) return SetClauseList.Fill(ref slot);
        throw new System.ArgumentException("Index out of bounds");
     }

     [ExcludeFromCodeCoverage]
     protected override int SlotCount => 2;

     private static NodeFactory factory;

     private const long uniqueKey = 639276723486572945;

     [ExcludeFromCodeCoverage]
     public static Factory<SqlUpdateSetClause, SqlUpdateSetClause.Builder> Factory => factory ?? (factory = new NodeFactory());

     [ExcludeFromCodeCoverage]
     public SqlUpdateSetClause Copy(Sequence<SqlUpdateSetElement,SqlComma> setClauseList = null, ICopyTrackerTokenSource trackerTokenSource = null)
     {
         // Only the list can be replaced. A null argument keeps the current list, while an empty
         // but non-null sequence replaces it. The Set keyword is always carried over unchanged.
         var newNode = SqlEmit.Instance.CreateUpdateSetClause(Set, setClauseList ?? SetClauseList);
         TrackCopy(newNode, trackerTokenSource);
        return newNode;
     }

     /// <summary>
     /// The replacer is applied to each child independently, and a new clause is emitted from the
     /// two results.
     /// </summary>
     [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        =>
            SqlEmit.Instance.CreateUpdateSetClause(ctx.Apply(Set), ctx.Apply(SetClauseList));

     [ExcludeFromCodeCoverage]
     private class NodeFactory : Factory<SqlUpdateSetClause, SqlUpdateSetClause.Builder>
     {
        protected override SqlUpdateSetClause CreateErrorNode(ref LocationInfo location)
        {
            return new SqlUpdateSetClause(ref location);
        }

        protected override SqlUpdateSetClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlUpdateSetClause(text);
        }

        public override SqlUpdateSetClause.Builder CreateBuilder(SqlUpdateSetClause node) => new SqlUpdateSetClause.Builder(node);
     }

     [ExcludeFromCodeCoverage]
     [Export(typeof(ISerializerDelegate))]
     internal class Serializer : CompoundSerializer<SqlUpdateSetClause>
     {
        public override long Key => uniqueKey;

        protected override void WriteChildren(SqlUpdateSetClause node, SerializerContext ctx)
        {
            ctx.Write(node.Set);
            // The sequence serializes itself after the keyword, and CreateObject reads them back
            // in that order, using Sequence.Read for the list.
            node.SetClauseList.Serialize(ctx);
        }

        protected override SqlUpdateSetClause CreateObject(SerializerContext ctx)
        {
            return new SqlUpdateSetClause(
			((SqlKeyword)ctx.Read()),
			Sequence<SqlUpdateSetElement,SqlComma>.Read(ctx),
			0);
        }
     }

     [ExcludeFromCodeCoverage]
     public class Builder : CompoundBuilder<SqlUpdateSetClause>
     {
        /// <summary>
        /// setClauseList holds a list assigned directly or taken from the origin.
        /// setClauseListBuilder, once created, takes precedence over it at build time.
        /// </summary>
        Sequence<SqlUpdateSetElement,SqlComma> setClauseList;
        SequenceBuilder<SqlUpdateSetElement,SqlComma> setClauseListBuilder;
        public Builder(SqlUpdateSetClause origin = null): base(origin)
        {
            if (origin != null)
            {
                this.setClauseList = origin.SetClauseList;
            }
        }
        public override int TypeId => SqlConstants.UpdateSetClause;

        public SequenceBuilder<SqlUpdateSetElement,SqlComma> SetClauseListBuilder
            =>
                this.setClauseListBuilder ?? (this.setClauseListBuilder = CreateSequenceBuilder(this.setClauseList));

        public Sequence<SqlUpdateSetElement,SqlComma> SetClauseList
        {
            get { return this.setClauseList; }
            // Assigning a list marks the builder modified and drops any sequence builder. Edits
            // made through an earlier SetClauseListBuilder are therefore discarded, and the next
            // access starts from the new list.
            set
            {
                this.setClauseList = value;
                this.SetModified();
                this.setClauseListBuilder = null;
            }
        }

        protected override SqlUpdateSetClause BuildImpl()
        {
            if (Origin != null)
            {
                // The built sequence wins over the stored list. If neither was touched, the
                // origin's own list is passed, and Copy keeps it.
                return Origin.Copy(this.setClauseListBuilder?.Build() ?? this.setClauseList, CopyTrackerToken);
            }
            try
            {
                // Without an origin, only the list and the comments go to the emitter. If the
                // emitter throws ArgumentNullException, it is rethrown as the builder's
                // missing-member exception.
                return SqlEmit.Instance.UpdateSetClause(this.setClauseListBuilder?.Build() ?? this.setClauseList,
                                                   this.Comments);
            }
            catch (System.ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
     }
}
