/*
 * Represents a WITH INSERT [INTO] clause naming a save table. It derives from TdWithInsertDelete
 * and adds an Insert keyword, an optional Into keyword and a SaveTable name to the inherited With.
 * Validating constructors reject a null With, Insert or SaveTable, while Into may be empty; the
 * other constructors assign fields or build error nodes. GetSlot lists four children in source
 * order. The base class's Copy reaches this Copy through CopyWithInsertDelete. The Builder keeps
 * Into as a nullable flag and SaveTable as a member slot, and builds through Copy or TdEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node that represents a WITH INSERT INTO
    /// </summary>
    public class TdWithInsertInto : TdWithInsertDelete
    {
        public readonly SqlKeyword Insert;
        /// <summary>
        /// An absent INTO is an empty Option rather than null, which is why MemberValidation does
        /// not check it.
        /// </summary>
        public readonly Option<SqlKeyword> Into;
        public readonly SqlName SaveTable;
        public const string NodeName = "WithInsertInto";

        #region Constructor
        /// <summary>
        /// MemberValidation throws or returns true, so with always passes through unchanged and the
        /// default branch is unreachable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWithInsertInto(SqlKeyword with, SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTable) :
            this(MemberValidation(with, insert, saveTable) ? with : default, insert, into, saveTable, 0)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, SqlKeyword insert, SqlName saveTable)
        {
            // Checks run in the order With, Insert, SaveTable, and only the first null one is
            // named in the exception.
            string m = null;
            if (with == null)
                m = nameof(With);
            else if (insert == null)
                m = nameof(Insert);            
            else if (saveTable == null)
                m = nameof(SaveTable);

            if (m != null)
                throw new ArgumentNullException(m, $"{nameof(TdWithInsertInto)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unnamed int only separates this signature from the validating overload. With is
        /// forwarded to the base constructor that also takes a filler, and the other fields are
        /// assigned without checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertInto(SqlKeyword with, SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTable, int _) :
            base(with, 0)
        {
            this.Insert = insert;
            this.Into = into;
            this.SaveTable = saveTable;
        }
        /// <summary>
        /// Same validation as the four-argument constructor, but the source location is kept and
        /// handed down through the base constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdWithInsertInto(SqlKeyword with, SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTable, ref LocationInfo locationInfo) :
            this(ref locationInfo,MemberValidation(with, insert, saveTable) ? with : default, insert, into, saveTable)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertInto(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword insert, Option<SqlKeyword> into, SqlName saveTable) :
            base(ref locationInfo, with)
        {
            this.Insert = insert;
            this.Into = into;
            this.SaveTable = saveTable;
        }
        #endregion

        #region Error support
        /// <summary>
        /// The error-node constructors below leave Insert, Into and SaveTable unassigned and rely
        /// on the base for the error state.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertInto(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWithInsertInto(Sequence<PlainAtom> text) :
            base(text)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdWithInsertInto(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        { }
        #endregion

        /// <summary>
        /// Builds a node representing a piece of text that could not be analyzed.
        /// </summary>
        /// <param name="node">The node representing an atom that is the source of the error.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdWithInsertInto(PlainAtom node) :
            base(node)
        { }


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.WithInsertInto;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow source order: 0 With, 1 Insert, 2 Into, 3 SaveTable. Into fills its own
            // slot, so the option decides what an empty INTO yields. Any other index throws.
            switch (index)
            {

                case 0: return slot.Fill(With);
                case 1: return slot.Fill(Insert);
                case 2: return Into.Fill(ref slot);
                case 3: return slot.Fill(SaveTable);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        #region Factory
        /// <summary>
        /// The NodeFactory is built on first access and then reused from the factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdWithInsertInto, Builder> Factory => factory ?? (factory = new NodeFactory());
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         private class NodeFactory : Factory<TdWithInsertInto, Builder>
         {
             protected override TdWithInsertInto CreateErrorNode(ref LocationInfo location) => new TdWithInsertInto(ref location);
             protected override TdWithInsertInto CreateErrorNode(Sequence<PlainAtom> text) => new TdWithInsertInto(text);
             public override Builder CreateBuilder(TdWithInsertInto node) => new Builder(node);
         }
        private static NodeFactory factory;
        #endregion

        #region Copy
        /// <summary>
        /// Implements the deep copy of the node.
        /// </summary>
        /// <param name="trackerTokenSource">Optional copy tracker token source.</param>
        /// <returns>The copy of the current node.</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdWithInsertDelete CopyWithInsertDelete(ICopyTrackerTokenSource trackerTokenSource) => Copy(trackerTokenSource: trackerTokenSource);
        /// <summary>
        /// Deep copy this ast and all children
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdWithInsertInto Copy(bool? into = default, SqlName saveTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The nullable into selects the Into value. Null keeps the current option, true gives
            // Keyword.Into and false gives an empty option. For example, Copy(false) on "WITH
            // INSERT INTO t" yields the same node without INTO. A null saveTable keeps the current
            // table.
            var newObject = TdEmit.Instance.CreateWithInsertInto(With, Insert, into.HasValue ? (into.Value ? global::Miberia.AnsiSql.AST.Keyword.Into : Option.Empty) : this.Into, saveTable ?? this.SaveTable);
            TrackCopy(newObject, trackerTokenSource);
            return newObject;
        }
        #endregion

        #region Replace
        /// <summary>
        /// All four children, the Into option included, go through the replacer context before
        /// TdEmit builds the replacement node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateWithInsertInto(ctx.Apply(With), ctx.Apply(Insert), ctx.Apply(Into), ctx.Apply(SaveTable));
        #endregion

        #region Serializer
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
         internal class Serializer : CompoundSerializer<TdWithInsertInto>
         {
             public override long Key => uniqueKey;
             protected override void WriteChildren(TdWithInsertInto node, Zenletia.Common.Serialization.SerializerContext ctx)
             {
                ctx.Write(node.With);
                ctx.Write(node.Insert);
                // Into is written by the option itself and read back with Option<SqlKeyword>.Read.
                // Reads are positional, so CreateObject must keep the same four-step order.
                node.Into.Serialize(ctx);
                ctx.Write(node.SaveTable);
             }
             protected override TdWithInsertInto CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
             {
                // Uses the filler constructor, so no null check runs while reading.
                return new TdWithInsertInto((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), 0);
             }
         }
         private const long uniqueKey = 639276723624349905;
        #endregion

        #region Builder
         [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
         public class Builder : CompoundBuilder<TdWithInsertInto>
         {
             /// <summary>
             /// into is set only when the origin has INTO, and then it becomes true. Otherwise it
             /// stays null, which Copy treats as keeping the origin's option; that is the same
             /// result, since the origin's option is empty.
             /// </summary>
             public Builder(TdWithInsertInto origin = null) : base(origin)
             {
                if(origin != null)
                {
                    if(origin.Into.HasValue)
                        into = origin.Into.HasValue;
                    saveTable.Value = origin.SaveTable;
                }
             }

             public override int TypeId => TdConstants.WithInsertInto;

             private bool? into;
             /// <summary>
             /// Setting the flag marks the builder modified. Null means keep the origin's INTO, or
             /// let TdEmit decide when there is no origin.
             /// </summary>
             public bool? Into
             {
                get { return into; }
                set { into = value; SetModified(); }
             }
             private Member<SqlName> saveTable;
             public SqlName SaveTable
             {
                 get { return saveTable.Value; }
                 // A null table is refused here, so saveTable can become empty only if it was
                 // never set.
                 set { saveTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SaveTable value can't be null."), this); }
             }
             /// <summary>
             /// SaveTable can be supplied as a plain value, as a nested builder obtained through a
             /// factory, or through a member proxy over the same slot.
             /// </summary>
             public TBuilder GetSaveTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref saveTable);
             public void SetSaveTableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => saveTable.SetBuilder(builder, this);
             public MemberProxy<SqlName> GetSaveTableSlot() => CreateMemberProxy<Builder, SqlName>(this, b => ref b.saveTable);

             protected override TdWithInsertInto BuildImpl()
             {
                // With an origin, the flag and the current table go to Copy along with the
                // tracking token, so changes made in the builder override the origin's values.
                if(Origin != null)
                    return Origin.Copy(into, this.saveTable.GetValue(), CopyTrackerToken);
                try
                {
                     // Without an origin, TdEmit receives only the table, the INTO flag and the
                     // comments. An ArgumentNullException from it is rethrown as a missing-member
                     // exception.
                     return TdEmit.Instance.WithInsertInto(this.saveTable.GetValue(), into, Comments);
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
         }
        #endregion
    }
}
