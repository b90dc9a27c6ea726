/*
 * Models a parenthesised, comma-separated list of SQL expressions as an immutable syntax node made
 * of an opening punctuator, a sequence of expressions and separators, and a closing punctuator.
 * Nodes come from validating constructors, from error constructors, or from the nested serializer,
 * which writes and reads the three children in a fixed order. Edits go through the Builder: it
 * holds a replacement sequence and rebuilds either by copying an origin node, which keeps its
 * parentheses, or by asking the shared emitter for a new list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a ExprList, which is a List of Simple Expressions
    /// </summary>
    public class OraExprList : OraCompound
    {
        /// <summary>
        /// Lpar, ExprList and Rpar are non-null after the validating constructors, but error-node
        /// constructors leave all three unset.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlExpr, SqlComma> ExprList;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ExprList";

        #region Construction

        [ExcludeFromCodeCoverage]
        internal OraExprList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> exprList, SqlPunctuator rpar) : this(MemberValidation(lpar, exprList,rpar) ? lpar : null, exprList,rpar, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> exprList, SqlPunctuator rpar)
        {
            // Only the first null member is reported, checked in the order Lpar, ExprList, Rpar.
            // If both exprList and rpar are null, for example, the exception names "ExprList".
            string memberNullName = lpar == null ? "Lpar" : exprList == null ? "ExprList" : rpar == null ? "Rpar" : null;
            if (memberNullName != null)
            {
                throw new System.ArgumentNullException(memberNullName, "OraExprList must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraExprList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> exprList, SqlPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.ExprList = exprList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraExprList(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> exprList, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, exprList,rpar) ? lpar : null, exprList,rpar) { }

        [ExcludeFromCodeCoverage]
        protected OraExprList(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> exprList, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.ExprList = exprList;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraExprList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraExprList(Sequence<PlainAtom> text)
            : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraExprList(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraExprList(PlainAtom node)
            : base(node) { }

        #endregion

        #region Members and Slots

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ExprList; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Lpar);
                // The sequence fills the slot itself rather than going through slot.Fill like the
                // single-token slots.
                case 1: return this.ExprList.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases GetSlot handles, which are indices 0 to 2.
            get { return 3; }
        }

        #endregion
        #region Factory

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraExprList>
        {
            /// <summary>
            /// Reuses the outer class's uniqueKey, so stored data for this node type is matched
            /// back to this serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraExprList node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // CreateObject reads children back in exactly this order, so the two methods must
                // change together.
                ctx.Write(node.Lpar);
                node.ExprList.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override OraExprList CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                Sequence<SqlExpr, SqlComma> exprList;
                SqlPunctuator lpar = (SqlPunctuator)ctx.Read();
				exprList = Sequence<SqlExpr, SqlComma>.Read(ctx);
				SqlPunctuator rpar = (SqlPunctuator)ctx.Read();
                return new OraExprList(lpar,exprList,rpar,0);
            }
}
        #endregion
        
        #region Factory

        [ExcludeFromCodeCoverage]
        public static Factory<OraExprList,Builder> Factory
        {
            // The factory is created on first access and cached in the static field after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private static NodeFactory factory;
        private const long uniqueKey = 639276723780140984;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraExprList,Builder>
        {
            protected override OraExprList CreateErrorNode(ref LocationInfo location)
            {
                return new OraExprList(ref location);
            }

            protected override OraExprList CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraExprList(text);
            }

            public override Builder CreateBuilder(OraExprList node)
            {
                return new Builder(node);
            }
        }

        #endregion
        #region Copy and Replace

        [ExcludeFromCodeCoverage]
        public OraExprList Copy(Sequence<SqlExpr, SqlComma> exprList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The parentheses always come from this node. A null exprList argument means "keep the
            // current list", so Copy cannot be used to clear the list.
            OraExprList result = OraEmit.Instance.CreateExprList(Lpar, exprList ?? this.ExprList, Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through the replacer context, and a new list is built from the
            // results.
            return OraEmit.Instance.CreateExprList(ctx.Apply(this.Lpar),ctx.Apply(this.ExprList),ctx.Apply(this.Rpar));
        }

        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExprList>
        {
            public Builder(OraExprList origin = null)
                : base(origin)
            {
                if (origin == null)
                    return;
                // Only the sequence is copied from the origin. The parentheses stay on the origin
                // and are reused by Copy in BuildImpl.
                exprList = origin.ExprList;
            }

            public override int TypeId { get { return OraConstants.ExprList; } }

            public SequenceBuilder<SqlExpr, SqlComma> ExprListBuilder
            {
                // The sequence builder is created on first access from whatever exprList holds at
                // that moment.
                get { return exprListBuilder ?? (exprListBuilder = CreateSequenceBuilder(exprList)); }
            }

            public Sequence<SqlExpr, SqlComma> ExprList
            {
                get { return exprList; }
                // Dropping the cached sequence builder makes BuildImpl use the newly assigned
                // sequence instead of edits made through the old builder.
                set { exprList = value; SetModified(); exprListBuilder = null; }
            }

            protected override OraExprList BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(exprListBuilder?.Build() ?? exprList, this.CopyTrackerToken);

                try
                {
                    return OraEmit.Instance.ExprList(exprListBuilder?.Build() ?? exprList, Comments);
                }

                catch (ArgumentNullException ane)
                {
                    // Without an origin, a null sequence makes the emitter throw. That exception
                    // is turned into the base builder's missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }

            #region Private Members

            SequenceBuilder<SqlExpr, SqlComma> exprListBuilder;
            Sequence<SqlExpr, SqlComma> exprList;
            #endregion
        }
        #endregion
    }

}
