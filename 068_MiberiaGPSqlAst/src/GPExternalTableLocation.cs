// *********************************************************
// NOTE: This file was auto-generated.
// Do not edit manually.  All changes will be overwritten.
// *********************************************************


using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPExternalTableLocation : SqlCompound, ISqlCreateTableOption, ISqlCreateTableProperty, ISqlDdlOption, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql, IGPExternalTableOption, IGPCompound
    {

        public readonly SqlKeyword Location;

        public readonly GPLiteralExprList ExprList;
        new public const string NodeName = "ExternalTableLocation";

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        internal GPExternalTableLocation(SqlKeyword location, GPLiteralExprList exprList)
            : this(MemberValidation(location, exprList) ? location : null, exprList, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword location, GPLiteralExprList exprList)
        {
            string nullMember = location == null ? "Location" : exprList == null ? "ExprList" : null;
            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "GPExternalTableLocation must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableLocation(SqlKeyword location, GPLiteralExprList exprList, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Location = location;
            this.ExprList = exprList;
        }


        [ExcludeFromCodeCoverage]
        internal GPExternalTableLocation(SqlKeyword location, GPLiteralExprList exprList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(location, exprList) ? location : null, exprList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableLocation(ref LocationInfo locationInfo, SqlKeyword location, GPLiteralExprList exprList)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Location = location;
            this.ExprList = exprList;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableLocation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExternalTableLocation(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExternalTableLocation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableLocation(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return GPConstants.ExternalTableLocation; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Location);
                case 1:
                    return slot.Fill(this.ExprList);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<GPExternalTableLocation, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public GPExternalTableLocation Copy(GPLiteralExprList exprList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = GPEmit.Instance.CreateExternalTableLocation(this.Location, exprList ?? this.ExprList);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreateExternalTableLocation(ctx.Apply<SqlKeyword>(this.Location), ctx.Apply<GPLiteralExprList>(this.ExprList));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => GPLanguageServices.Instance;

        static GPExternalTableLocation()
        {
            InitToken = GPLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<GPExternalTableLocation, Builder>
        {
            protected override GPExternalTableLocation CreateErrorNode(ref LocationInfo location)
            {
                return new GPExternalTableLocation(ref location);
            }

            protected override GPExternalTableLocation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPExternalTableLocation(text);
            }

            public override Builder CreateBuilder(GPExternalTableLocation node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<GPExternalTableLocation>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(GPExternalTableLocation node, SerializerContext ctx)
            {
                ctx.Write(node.Location);
                ctx.Write(node.ExprList);
            }

            protected override GPExternalTableLocation CreateObject(SerializerContext ctx)
            {
                return new GPExternalTableLocation(
                    (SqlKeyword)ctx.Read(),
                    (GPLiteralExprList)ctx.Read(),
                    0
                    );
            }
        }
        new private const long uniqueKey = 639276723827953057L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<GPExternalTableLocation>
        {
            public Builder(GPExternalTableLocation origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.exprList.Value = origin.ExprList;
                }
            }

            public override int TypeId { get { return GPConstants.ExternalTableLocation; } }

            private BaseBuilder.Member<GPLiteralExprList> exprList;

            public GPLiteralExprList ExprList
            {
                get
                {
                    return this.exprList.Value;
                }
                set
                {
                    this.exprList.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"ExprList value can't be null."), this);
                }
            }

            public TBuilder GetExprListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : GPLiteralExprList where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<GPLiteralExprList, TNode, TBuilder>(factory, ref this.exprList);
            }

            public GPLiteralExprList.Builder GetExprListBuilder()
            {
                return GetExprListBuilder(GPLiteralExprList.Factory);
            }

            public void SetExprListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : GPLiteralExprList
            {
                this.exprList.SetBuilder(builder, this);
            }

            public MemberProxy<GPLiteralExprList> GetExprListSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.exprList);
            }

            protected override GPExternalTableLocation BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.exprList.Builder?.Build() ?? this.exprList.Value, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return GPEmit.Instance.ExternalTableLocation(this.exprList.Builder?.Build() ?? this.exprList.Value, Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        throw GetMissingMemberException(ane);
                    }
                }
            }
        }
    }
}
