/*
 * Models a two-keyword clause, the Static keyword followed by the Dispatch keyword, as an
 * immutable syntax node. Validating internal constructors reject a null keyword, while the
 * protected and error constructors either store members unchecked or leave them unset. GetSlot
 * exposes the two keywords in order, and the nested Serializer writes and reads them in that same
 * order. Copy, Replace and the Builder create fresh nodes through SqlEmit.Instance.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public class SqlDispatchClause : SqlCompound
    {
        public readonly SqlKeyword Static;
        public readonly SqlKeyword Dispatch;

        public const string NodeName = "DispatchClause";

        #region Class Initializers

        [ExcludeFromCodeCoverage]
        internal SqlDispatchClause(SqlKeyword @static, SqlKeyword dispatch) : this(MemberValidation(@static, dispatch) ? @static : null, dispatch, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @static, SqlKeyword dispatch)
        {
            // Static is checked first, so when both keywords are null the exception names Static.
            var memberName =
            @static == null ? "Static" :
            dispatch == null ? "Dispatch" :
            null;

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SqlDispatchClause must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDispatchClause(SqlKeyword @static, SqlKeyword dispatch, int __filler) : base(0)
        {
            Static = @static;
            Dispatch = dispatch;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDispatchClause(SqlKeyword @static, SqlKeyword dispatch, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@static, dispatch) ? @static : null, dispatch)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDispatchClause(ref LocationInfo locationInfo, SqlKeyword @static, SqlKeyword dispatch) : base(ref locationInfo, false)
        {
            Static = @static;
            Dispatch = dispatch;
        }

        [ExcludeFromCodeCoverage]
        protected SqlDispatchClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDispatchClause(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal SqlDispatchClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected SqlDispatchClause(PlainAtom node) : base(node)
        { }
        #endregion

        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.DispatchClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Static);
                case 1: return slot.Fill(Dispatch);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlDispatchClause, SqlDispatchClause.Builder>
        {
            protected override SqlDispatchClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDispatchClause(ref location);
            }

            protected override SqlDispatchClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDispatchClause(text);
            }

            public override SqlDispatchClause.Builder CreateBuilder(SqlDispatchClause node)
            {
                return new SqlDispatchClause.Builder(node);
            }
            public NodeFactory()
            { }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDispatchClause, SqlDispatchClause.Builder> Factory
        {
            get
            {
                // The NodeFactory is created on first access and cached in the static field for
                // later calls.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlDispatchClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = SqlEmit.Instance.CreateDispatchClause(Static, Dispatch);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keywords pass through ctx.Apply, so a replacement can swap either one.
            return SqlEmit.Instance.CreateDispatchClause(ctx.Apply(this.Static), ctx.Apply(this.Dispatch));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDispatchClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlDispatchClause node, SerializerContext ctx)
            {
                ctx.Write(node.Static);
                ctx.Write(node.Dispatch);
            }

            protected override SqlDispatchClause CreateObject(SerializerContext ctx)
            {
                return new SqlDispatchClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDispatchClause>
        {
            /// <summary>
            /// The builder keeps no member state and has no setters for the keywords.
            /// </summary>
            public Builder(SqlDispatchClause origin = null) : base(origin)
            { }

            public override int TypeId => SqlConstants.DispatchClause;

            /// <summary>
            /// With an origin, the result is Origin.Copy, so the keywords come unchanged from the
            /// origin. Without an origin, SqlEmit creates the clause from the collected comments
            /// alone, and an ArgumentNullException is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override SqlDispatchClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DispatchClause(this.Comments);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
        /// <summary>
        /// Serializer.Key returns this value, and it differs from the keys of the other node types
        /// here.
        /// </summary>
        private const long uniqueKey = 639276723485613817L;
    }
}
