using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    // AUTO-GENERATED.
    // DO NOT EDIT THIS CODE DIRECTLY.
    // Use the T4 compiler to regenerate this file.

    [SuppressMessage("SonarLint", "S1144:Unused private types or members should be removed", Justification = "Warning is not justified on auto-generated code.")]
    [SuppressMessage("SonarLint", "S2223:Non-constant static fields should not be visible", Justification = "Warning is not justified on auto-generated code.")]
    [ExcludeFromCodeCoverage]
    public class SqlJsonInputClause : SqlCompound
    {
        #region Node members

        public readonly SqlKeyword Format;

        public readonly SqlKeyword Json;

        public const string NodeName = "JsonInputClause";

        #endregion

        #region mirror constructor

        internal SqlJsonInputClause(SqlKeyword format, SqlKeyword json) : this(MemberValidation(format, json) ? format : null, json, 0) { }

        private static bool MemberValidation(SqlKeyword format, SqlKeyword json)
        {
            var arg = format == null ? "Format" : json == null ? "Json" : null;
            if (arg != null) throw new ArgumentNullException(arg, "SqlJsonInputClause must not contain null members.");
            return true;
        }

        protected SqlJsonInputClause(SqlKeyword format, SqlKeyword json, int __filler) : base(0)
        {
            Format = format;

            Json = json;
        }

        internal SqlJsonInputClause(SqlKeyword format, SqlKeyword json, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(format, json) ? format : null, json) { }

        protected SqlJsonInputClause(ref LocationInfo locationInfo, SqlKeyword format, SqlKeyword json) : base(ref locationInfo, false)
        {
            Format = format;

            Json = json;
        }

        #endregion

        #region error constructors

        protected SqlJsonInputClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }

        protected internal SqlJsonInputClause(Sequence<PlainAtom> text) : base(text)
        { }

        #endregion

        #region PlainNode constructors

        protected internal SqlJsonInputClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        protected SqlJsonInputClause(PlainAtom node) : base(node) { }

        #endregion

        protected override int AstType => SqlConstants.JsonInputClause;

        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Format);

                case 1: return slot.Fill(Json);

                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 2;

        #region Properties

        private static Factory<SqlJsonInputClause, Builder> factory;
        public static new Factory<SqlJsonInputClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        #endregion

        #region Copying

        public SqlJsonInputClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateJsonInputClause(Format, Json);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateJsonInputClause(ctx.Apply(Format), ctx.Apply(Json));

        #endregion

        #region node NodeFactory class

        private class NodeFactory : Factory<SqlJsonInputClause, Builder>
        {
            protected override SqlJsonInputClause CreateErrorNode(ref LocationInfo location) => new SqlJsonInputClause(ref location);
            protected override SqlJsonInputClause CreateErrorNode(Sequence<PlainAtom> text) => new SqlJsonInputClause(text);
            public override Builder CreateBuilder(SqlJsonInputClause node) => new Builder(node);
        }

        #endregion

        #region Serialization

        private const long uniqueKey = 639276723485976826L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlJsonInputClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlJsonInputClause node, SerializerContext ctx)
            {
                ctx.Write(node.Format);

                ctx.Write(node.Json);
            }

            protected override SqlJsonInputClause CreateObject(SerializerContext ctx)
            {
                return new SqlJsonInputClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlJsonInputClause>
        {
            public Builder(SqlJsonInputClause origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.JsonInputClause;

            #region Build method
            protected override SqlJsonInputClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try
                {
                    return SqlEmit.Instance.JsonInputClause(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }

        #endregion
    }
}
