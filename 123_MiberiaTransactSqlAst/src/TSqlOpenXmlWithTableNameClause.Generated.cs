/*
 * Represents the WITH keyword followed by a table name as an immutable T-SQL syntax node, also
 * usable as a table factor option. The public internal constructors null-check both children
 * through MemberValidation before chaining to protected constructors that only assign fields;
 * error-node constructors leave the fields unset. Children are exposed to generic tree walkers by
 * slot index, rebuilt through TSqlEmit in Copy and Replace, and written and read in a fixed order
 * by the nested Serializer. The nested Builder edits only the table name and produces its node
 * either by copying its origin or by emitting a new clause.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlOpenXmlWithTableNameClause : TSqlCompound, ISqlTableFactorOption
    {
        /// <summary> Name of the node next to this element in a generic textual representation of the AST tree.</summary>
        public new const string NodeName = "OpenXmlWithTableNameClause";

        /// <summary>
        /// Slot 0 in GetSlot and the first value the Serializer writes and reads.
        /// </summary>
        public readonly AST.SqlKeyword With;
        /// <summary>
        /// Slot 1 and the second serialized value; the only member the Builder can change.
        /// </summary>
        public readonly AST.SqlName TableName;

        /// <summary>
        /// MemberValidation runs inside the chained-constructor argument, so a null child throws
        /// before any base constructor runs; it always returns true when it returns, so `with` is
        /// passed on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlOpenXmlWithTableNameClause(AST.SqlKeyword with, AST.SqlName tableName)
           : this(MemberValidation(with, tableName) ? with : null, tableName, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(AST.SqlKeyword with, AST.SqlName tableName)
        {
            // With is checked before TableName, so when both are null the exception names With.
            var missingMember = with == null ? nameof(With)
                            : tableName == null ? nameof(TableName)
               : default;

            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "TSqlOpenXmlWithTableNameClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this signature a distinct overload; it assigns
        /// without validation, and the Serializer builds nodes through it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlOpenXmlWithTableNameClause(AST.SqlKeyword with, AST.SqlName tableName, int __filler)
            : base(0)
        {
            With = with;
            TableName = tableName;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlOpenXmlWithTableNameClause(AST.SqlKeyword with, AST.SqlName tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, tableName) ? with : null, tableName)
        {
        }

        /// <summary>
        /// Assigns children without validation; base(…, false) marks the node as not being an error
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlOpenXmlWithTableNameClause(ref LocationInfo locationInfo, AST.SqlKeyword with, AST.SqlName tableName)
            :
            base(ref locationInfo, false)
        {
            With = with;
            TableName = tableName;
        }

        /// <summary>
        /// Leaves With and TableName unassigned, so they stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlOpenXmlWithTableNameClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlOpenXmlWithTableNameClause(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Builds an error node (isError true) whose children stay null; used by NodeFactory for a
        /// location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlOpenXmlWithTableNameClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlOpenXmlWithTableNameClause(PlainAtom node) : base(node) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage, System.Diagnostics.DebuggerHidden]
        protected override int AstType => TSqlConstants.OpenXmlWithTableNameClause;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage, System.Diagnostics.DebuggerHidden]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 gives With, 1 gives TableName; any other index, including negatives, throws,
            // which must agree with SlotCount of 2.
            switch (index)
            {
                case 0: return slot.Fill(With);
                case 1: return slot.Fill(TableName);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Supplies error nodes for a location or raw text and builders seeded from an existing
        /// node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlOpenXmlWithTableNameClause, Builder>
        {
            protected override TSqlOpenXmlWithTableNameClause CreateErrorNode(ref LocationInfo location) => new TSqlOpenXmlWithTableNameClause(ref location);

            protected override TSqlOpenXmlWithTableNameClause CreateErrorNode(Sequence<PlainAtom> text) => new TSqlOpenXmlWithTableNameClause(text);

            public override Builder CreateBuilder(TSqlOpenXmlWithTableNameClause node) => new Builder(node);
        }

        /// <summary>
        /// Created on first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>Gets the factory.</summary>
        /// <value>The factory.</value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Factory<TSqlOpenXmlWithTableNameClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null tableName keeps the current TableName; With is always carried over, so Copy
        /// cannot change the keyword. TrackCopy records the new node as a copy of this one using
        /// the given token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public TSqlOpenXmlWithTableNameClause Copy(AST.SqlName tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TSqlEmit.Instance.CreateOpenXmlWithTableNameClause(With, tableName ?? TableName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer context and a fresh clause is emitted from
            // the results, With first, as in slot order.
            return TSqlEmit.Instance.CreateOpenXmlWithTableNameClause(ctx.Apply(With), ctx.Apply(TableName));
        }

        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639283821518889566;

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through composition.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlOpenXmlWithTableNameClause>
        {
            public override long Key => TSqlOpenXmlWithTableNameClause.uniqueKey;

            protected override void WriteChildren(TSqlOpenXmlWithTableNameClause node, SerializerContext ctx)
            {
                // Writing order must match CreateObject, which reads With first and TableName
                // second.
                ctx.Write(node.With);
                ctx.Write(node.TableName);
            }
            protected override TSqlOpenXmlWithTableNameClause CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so the node is built directly from whatever
                // the two reads return after the casts.
                return new TSqlOpenXmlWithTableNameClause((AST.SqlKeyword)(object)ctx.Read(), (AST.SqlName)(object)ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<Ast.TSqlOpenXmlWithTableNameClause>
        {
            /// <summary>
            /// With no origin the builder starts empty and TableName stays null until set.
            /// </summary>
            public Builder(Ast.TSqlOpenXmlWithTableNameClause origin = null) : base(origin)
            {
                if (origin == null)
                    return;


                // Assigns the member value directly from the origin instead of going through the
                // TableName setter.
                tableName.Value = origin.TableName;
            }

            public override int TypeId => TSqlConstants.OpenXmlWithTableNameClause;

            private Member<AST.SqlName> tableName;
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : global::Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<AST.SqlName, TNode, TBuilder>(factory, ref tableName); }
            public global::Miberia.AnsiSql.AST.SqlName TableName
            {
                get { return tableName.Value; }
                set
                {
                    // Null is rejected here, so the member can only be reset to null through other
                    // paths.
                    if (value == null) throw new ArgumentNullException(nameof(value), "TableName value can't be null.");
                    tableName.SetValue(value, this);
                }
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlName
            {
                this.tableName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy that reaches the tableName member by reference through the static
            /// accessor.
            /// </summary>
            public MemberProxy<global::Miberia.AnsiSql.AST.SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy<Builder, global::Miberia.AnsiSql.AST.SqlName>(this, static builder => ref builder.tableName);
            }
            protected override TSqlOpenXmlWithTableNameClause BuildImpl()
            {
                // With an origin, the result is a Copy carrying the origin's With and the
                // builder's current table name, tracked with CopyTrackerToken.
                if (Origin != null)
                    return Origin.Copy(this.tableName.GetValue(), CopyTrackerToken);

                try
                {
                    // Without an origin only the table name and the builder's comments are passed;
                    // an ArgumentNullException from emission is turned into a missing-member
                    // exception.
                    return TSqlEmit.Instance.OpenXmlWithTableNameClause(this.tableName.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
