/*
 * A DB2 AST node that wraps exactly one SqlDispatchClause child. New nodes come from the nested
 * Builder, which hands the child to Db2Emit, or from the internal constructors, which reject a
 * null child. Error nodes come from NodeFactory or from the text and location-only constructors,
 * and they leave the child null. The serializer writes and reads that single child, and GetSlot
 * and SlotCount expose it as slot 0. Copy and Replace build a fresh node through Db2Emit from a
 * copied or replaced child instead of changing this one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2DispatchClause : SqlCompound, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlOrderSensitiveOption, IDb2Ast
    {
        /// <summary>
        /// Null only on error nodes built from text or a location alone; Copy tests for that case.
        /// </summary>
        public readonly SqlDispatchClause DispatchClause;

        public const string NodeName = "DispatchClause";

        private static readonly Nil InitToken;

        #region Nested Types

        /// <summary>
        /// Backs the shared Factory property; error nodes it makes carry no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2DispatchClause, Db2DispatchClause.Builder>
        {
            protected override Db2DispatchClause CreateErrorNode(ref LocationInfo location)
            {
                return new Db2DispatchClause(ref location);
            }

            protected override Db2DispatchClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2DispatchClause(text);
            }

            public override Db2DispatchClause.Builder CreateBuilder(Db2DispatchClause node)
            {
                return new Db2DispatchClause.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate;
        /// Key links stored data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DispatchClause>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(Db2DispatchClause node, SerializerContext ctx)
            {
                ctx.Write(node.DispatchClause);
            }

            protected override Db2DispatchClause CreateObject(SerializerContext ctx)
            {
                // Goes through the unvalidated filler constructor, so a null child read back is
                // kept instead of causing a throw.
                return new Db2DispatchClause((SqlDispatchClause) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DispatchClause>
        {
            private Member<SqlDispatchClause> dispatchClause;

            public Builder(Db2DispatchClause origin = null)
                : base(origin)
            {
                // Without an origin the slot starts unset and must be given a value or a builder
                // before building.
                if (origin != null)
                {
                    dispatchClause.Value = origin.DispatchClause;
                }
            }

            public override Int32 TypeId
            {
                get { return Db2Constants.DispatchClause; }
            }

            public SqlDispatchClause DispatchClause
            {
                get { return dispatchClause.Value; }
                set { dispatchClause.SetValue(value ?? throw new ArgumentNullException("value", "DispatchClause value can't be null."), this); }
            }

            /// <summary>
            /// Passes the slot by reference to the base GetBuilder, so the nested builder it
            /// returns can be stored in dispatchClause itself.
            /// </summary>
            public TBuilder GetDispatchClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDispatchClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlDispatchClause, TNode, TBuilder>(factory, ref dispatchClause);
            }

            public void SetDispatchClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDispatchClause
            {
                dispatchClause.SetBuilder((IAstBuilder<SqlDispatchClause>)builder, this);
            }

            public MemberProxy<SqlDispatchClause> GetDispatchClauseSlot()
            {
                // The lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own slot rather than a copy.
                return CreateMemberProxy<Db2DispatchClause.Builder, SqlDispatchClause>(this, builder => ref builder.dispatchClause);
            }

            protected override Db2DispatchClause BuildImpl()
            {
                try
                {
                    // A nested builder takes priority: its Build result is used, and the stored
                    // Value is passed to Db2Emit only when no builder is set.
                    return
                        Db2Emit.Instance.DispatchClause(
                            (dispatchClause.Builder?.Build() ?? dispatchClause.Value)
                            );
                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException raised while building is rethrown as the exception
                    // from GetMissingMemberException.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
        #region Factories

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary's null branch is never
        /// taken and the child passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DispatchClause(SqlDispatchClause dispatchClause)
            : this(MemberValidation(dispatchClause) ? dispatchClause : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(SqlDispatchClause dispatchClause)
        {
            if (dispatchClause is null)
            {
                // The node name is given as the exception's parameter name.
                throw new ArgumentNullException(NodeName, "Db2DispatchClause must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; the child is
        /// stored with no check and 0 goes to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DispatchClause(SqlDispatchClause dispatchClause, Int32 __filler)
            : base(0)
        {
            _ = InitToken;
            this.DispatchClause = dispatchClause;
        }

        /// <summary>
        /// Same validation as the plain internal constructor, then a location-based node with the
        /// error flag false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2DispatchClause(SqlDispatchClause dispatchClause, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dispatchClause) ? dispatchClause : null )
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2DispatchClause(ref LocationInfo locationInfo, SqlDispatchClause dispatchClause)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.DispatchClause = dispatchClause;
        }

        /// <summary>
        /// Leaves DispatchClause null; the caller decides whether the location marks an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2DispatchClause(ref LocationInfo locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal Db2DispatchClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always an error node with no child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2DispatchClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected Db2DispatchClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region AST Core

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType
        {
            get { return Db2Constants.DispatchClause; }
        }

        /// <summary>
        /// Slot 0 is the only slot, matching SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
            => index == 0
                ? slot.Fill(DispatchClause)
                : throw new ArgumentException("Index out of bounds");

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 1;

        /// <summary>
        /// Returned by the serializer's Key property.
        /// </summary>
        private const Int64 uniqueKey = 639276723740706732L;
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<Db2DispatchClause, Db2DispatchClause.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public new Db2DispatchClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null child marks an error node, so the copy is an error node rebuilt from
            // ErrorText; otherwise the child is copied with the same tracker source and wrapped
            // again through Db2Emit.
            var newNode = DispatchClause is null ? new Db2DispatchClause(ErrorText) : Db2Emit.Instance.CreateDispatchClause(DispatchClause.Copy(trackerTokenSource));
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the child after ctx has been applied to it; unlike Copy, it
            // has no separate branch for a null child.
            return Db2Emit.Instance.CreateDispatchClause(
                ctx.Apply(DispatchClause)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return Db2LanguageServices.Instance; }
        }

        static Db2DispatchClause()
        {
            // Touching Db2LanguageServices.InitToken makes that class initialize before any node
            // of this type exists.
            InitToken = Db2LanguageServices.InitToken;
        }

        #endregion
    }
}
