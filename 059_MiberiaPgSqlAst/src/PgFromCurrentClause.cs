using System;
using System.Linq;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    public class PgFromCurrentClause : PgCompound
    {
        public readonly SqlKeyword From;
        public readonly SqlKeyword Current;
        public const string NodeName="FromCurrentClause";
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        internal PgFromCurrentClause(SqlKeyword from, SqlKeyword current)
            :this(MemberValidation(from, current)?from:default(SqlKeyword), current, 0)
        { }
        /// <summary>
        /// Performs the null members check
        /// </summary>
        /// <param name="from"></param>/// <param name="current"></param>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword from, SqlKeyword current)
        {
            string errmissingMember =
                from is null? nameof(From): current is null? nameof(Current):
                null;
            if (errmissingMember != null)
                throw new ArgumentNullException(errmissingMember, "PgFromCurrentClause must not contain null members.");
            return true;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PgFromCurrentClause"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgFromCurrentClause(SqlKeyword from, SqlKeyword current, int __filler)
            : base(0)
        {
            this.From = from;
            this.Current = current;
        }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        internal PgFromCurrentClause(SqlKeyword from, SqlKeyword current, ref LocationInfo locationInfo)
            :this(ref locationInfo, MemberValidation(from, current)?from:default(SqlKeyword), current)
        { }
        /// <summary>
        /// Initializes a new instance of the <see cref="PgFromCurrentClause"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgFromCurrentClause(ref LocationInfo locationInfo ,SqlKeyword from, SqlKeyword current)
            : base(ref locationInfo, false)
        {
            this.From = from;
            this.Current = current;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="PgFromCurrentClause"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgFromCurrentClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo,isError) { }
        #region Error constructors
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected internal PgFromCurrentClause(Sequence<PlainAtom> text)
            : base(text)
        { }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected internal PgFromCurrentClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }
        #endregion
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected PgFromCurrentClause(Zenletia.Common.AST.PlainAtom node)
            : base(node) { }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.FromCurrentClause;

        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(From);
            else if (index == 1)
                return slot.Fill(Current);
            else
                throw new ArgumentException("Index out of bounds");
        }
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <internalonly/>
        static NodeFactory factory;
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<PgFromCurrentClause, PgFromCurrentClause.Builder> Factory =>
            factory ?? (factory = new NodeFactory());
        /// <internalonly/>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<PgFromCurrentClause, PgFromCurrentClause.Builder>
        {
            protected override PgFromCurrentClause CreateErrorNode(ref LocationInfo location) =>
                new PgFromCurrentClause(ref location);
            protected override PgFromCurrentClause CreateErrorNode(Sequence<Zenletia.Common.AST.PlainAtom> text) =>
                new PgFromCurrentClause(text);
            public override PgFromCurrentClause.Builder CreateBuilder(PgFromCurrentClause node) =>
                new PgFromCurrentClause.Builder(node);
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public PgFromCurrentClause Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retVal = PgEmit.Instance.CreateFromCurrentClause(From, Current);
            this.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }
        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.
                CreateFromCurrentClause(ctx.Apply(From), ctx.Apply(Current));
        }
        /// <internalonly/>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<PgFromCurrentClause>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(PgFromCurrentClause node, SerializerContext ctx)
            {
                ctx.Write(node.From);
                ctx.Write(node.Current);
            }
            protected override PgFromCurrentClause CreateObject(SerializerContext ctx)
            {
                return new PgFromCurrentClause((SqlKeyword)ctx.Read(),(SqlKeyword)ctx.Read(), 0);
            }
        }
        /// <internalonly/>
        private const long uniqueKey = 639276723732063021;
        /// <summary>  
        /// PgFromCurrentClause builder
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PgFromCurrentClause>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Builder"/> class.
            /// </summary>
            public Builder(PgFromCurrentClause origin = null)
                : base(origin)
            { }
            public override int TypeId => PgConstants.FromCurrentClause;

            protected override PgFromCurrentClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return PgEmit.Instance.
                        FromCurrentClause(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
