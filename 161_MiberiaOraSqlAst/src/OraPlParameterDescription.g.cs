using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraPlParameterDescription : OraCompound, ISqlParameterMode
    {
        public readonly Option<SqlKeyword> In;
        public readonly Option<SqlKeyword> Out;
        public readonly Option<OraKeyword> Nocopy;
        public readonly SqlTypeAttribute DataType;
        public readonly Option<OraPlDefaultExprAssign> DefaultExpression;

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlTypeAttribute dataType)
        {
            if ((object) dataType == null)
            {
                throw new ArgumentNullException("DataType", "OraPlParameterDescription must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal OraPlParameterDescription(Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<OraKeyword> nocopy, SqlTypeAttribute dataType, Option<OraPlDefaultExprAssign> defaultExpression) : this(MemberValidation(dataType) ? @in : default, @out, nocopy, dataType, defaultExpression, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlParameterDescription(Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<OraKeyword> nocopy, SqlTypeAttribute dataType, Option<OraPlDefaultExprAssign> defaultExpression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dataType) ? @in : default, @out, nocopy, dataType, defaultExpression) { }

        [ExcludeFromCodeCoverage()]
        protected OraPlParameterDescription(Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<OraKeyword> nocopy, SqlTypeAttribute dataType, Option<OraPlDefaultExprAssign> defaultExpression, int __filler) : base(0)
        {
            In = @in;
            Out = @out;
            Nocopy = nocopy;
            DataType = dataType;
            DefaultExpression = defaultExpression;
        }

        [ExcludeFromCodeCoverage()]
        protected OraPlParameterDescription(ref LocationInfo locationInfo, Option<SqlKeyword> @in, Option<SqlKeyword> @out, Option<OraKeyword> nocopy, SqlTypeAttribute dataType, Option<OraPlDefaultExprAssign> defaultExpression) : base(ref locationInfo, false)
        {
            In = @in;
            Out = @out;
            Nocopy = nocopy;
            DataType = dataType;
            DefaultExpression = defaultExpression;
        }

        [ExcludeFromCodeCoverage()]
        protected OraPlParameterDescription(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal OraPlParameterDescription(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal OraPlParameterDescription(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected OraPlParameterDescription(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return OraConstants.PlParameterDescription;
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return In.Fill(ref slot);
                case 1:
                    return Out.Fill(ref slot);
                case 2:
                    return Nocopy.Fill(ref slot);
                case 3:
                    return slot.Fill(DataType);
                case 4:
                    return DefaultExpression.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }

        public new const string NodeName = "PlParameterDescription";

        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraPlParameterDescription, OraPlParameterDescription.Builder>
        {
            protected override OraPlParameterDescription CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlParameterDescription(ref location);
            }

            protected override OraPlParameterDescription CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlParameterDescription(text);
            }
            public override OraPlParameterDescription.Builder CreateBuilder(OraPlParameterDescription node)
            {
                return new OraPlParameterDescription.Builder(node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage()]
        public static Factory<OraPlParameterDescription, OraPlParameterDescription.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage()]
        public OraPlParameterDescription Copy(bool? @in = default, bool? @out = default, bool? nocopy = default, SqlTypeAttribute dataType = default, Option<OraPlDefaultExprAssign>? defaultExpression = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreatePlParameterDescription(@in != null ? @in.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.In : Option.Empty : this.In, @out != null ? @out.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Out : Option.Empty : this.Out, nocopy != null ? nocopy.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Nocopy : Option.Empty : this.Nocopy, dataType ?? DataType, defaultExpression != null ? defaultExpression.Value : DefaultExpression);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreatePlParameterDescription(ctx.Apply(In), ctx.Apply(Out), ctx.Apply(Nocopy), ctx.Apply(DataType), ctx.Apply(DefaultExpression));
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlParameterDescription>
        {
            public override long Key
            {
                get { return OraPlParameterDescription.uniqueKey; }
            }

            protected override void WriteChildren(OraPlParameterDescription node, SerializerContext ctx)
            {
                node.In.Serialize(ctx);
                node.Out.Serialize(ctx);
                node.Nocopy.Serialize(ctx);
                ctx.Write<SqlTypeAttribute>(node.DataType);
                node.DefaultExpression.Serialize(ctx);
            }

            protected override OraPlParameterDescription CreateObject(SerializerContext ctx)
            {
                return new OraPlParameterDescription(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<OraKeyword>.Read(ctx), (SqlTypeAttribute)ctx.Read(), Option<OraPlDefaultExprAssign>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723780425359L;
    }
}
