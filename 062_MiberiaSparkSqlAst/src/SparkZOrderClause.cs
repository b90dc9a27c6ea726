using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;
using SqlLiteral = Miberia.AnsiSql.AST.SqlLiteral;
using SqlComma = Miberia.AnsiSql.AST.SqlComma;
using SqlPunctuator = Miberia.AnsiSql.AST.SqlPunctuator;
using SqlName = Miberia.AnsiSql.AST.SqlName;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.Spark.Sql.Ast
{
    [Category("Query", true)]
    [GrammarElement("ZORDER BY")]
    public class SparkZOrderClause : SparkCompound
    {
        // members
        public readonly SparkKeyword ZOrder;
        public readonly SqlKeyword By;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlName, SqlComma> Columns;
        public readonly SqlPunctuator Rpar;
#if !AST_NO_TEXT && !AST_NO_NODE_TEXT

		[Pure, ExcludeFromCodeCoverage]
        internal SparkZOrderClause(SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
			: this(MemberValidation(zOrder, by, lpar, columns, rpar) ? zOrder : default(SparkKeyword), by, lpar, columns, rpar, default(int))
		{}

		[Pure, ExcludeFromCodeCoverage]
        static bool MemberValidation(SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
		{
			string member =
				(zOrder == null) ? nameof(ZOrder) :
				(by == null) ? nameof(By) :
				(lpar == null) ? nameof(Lpar) :
				(columns == null) ? nameof(Columns) :
				(rpar == null) ? nameof(Rpar) :
				null;
			if (member != null)
				throw new ArgumentNullException(member, "SparkZOrderClause must not contain null members.");
			return true;
		}

		[Pure, ExcludeFromCodeCoverage]
        protected SparkZOrderClause(SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            ZOrder = zOrder;
            By = by;
            Lpar = lpar;
            Columns = columns;
            Rpar = rpar;
        }
#else
Member validation omitted by conditional build option
#endif
#if !AST_NO_LOCATIONS && !AST_NO_CHILD_NODE_LOCATIONS

		[Pure, ExcludeFromCodeCoverage]
        internal SparkZOrderClause(SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(zOrder, by, lpar, columns, rpar) ? zOrder : default(SparkKeyword), by, lpar, columns, rpar)
			{}

		[ExcludeFromCodeCoverage]
        protected SparkZOrderClause(ref LocationInfo locationInfo, SparkKeyword zOrder, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlName, SqlComma> columns, SqlPunctuator rpar)
			: base(ref locationInfo, isError: false)
        {
            ZOrder = zOrder;
            By = by;
            Lpar = lpar;
            Columns = columns;
            Rpar = rpar;
        }

		[Pure, ExcludeFromCodeCoverage]
        protected SparkZOrderClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
#else
Location constructors omitted by conditional build option
#endif
#if !AST_NO_TEXT

		[ExcludeFromCodeCoverage]
        protected internal SparkZOrderClause(Sequence<PlainAtom> text)
            : base(text)
        {}

		[ExcludeFromCodeCoverage]
        protected internal SparkZOrderClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {}

		[ExcludeFromCodeCoverage]
        protected SparkZOrderClause(PlainAtom node)
            : base(node)
        {}
#else
Text constructors omitted by conditional build options
#endif // !AST_NO_TEXT
        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.ZOrderClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
            => index switch
            {
                0 => slot.Fill(ZOrder),
                1 => slot.Fill(By),
                2 => slot.Fill(Lpar),
                3 => Columns.Fill(ref slot),
                4 => slot.Fill(Rpar),
                _ => throw new ArgumentException("Index out of bounds"),
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        public const string NodeName = "ZOrderClause";
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SparkZOrderClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        public SparkZOrderClause Copy(Sequence<SqlName, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SparkEmit.Instance.CreateZOrderClause(ZOrder, By, Lpar, columns ?? Columns, Rpar);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateZOrderClause(ctx.Apply(ZOrder), ctx.Apply(By), ctx.Apply(Lpar), ctx.Apply(Columns), ctx.Apply(Rpar));
        }
        private sealed class NodeFactory : Factory<SparkZOrderClause, Builder>
        {
            protected override SparkZOrderClause CreateErrorNode(ref LocationInfo location)
            {
                return new SparkZOrderClause(ref location);
            }

            protected override SparkZOrderClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkZOrderClause(text);
            }

            public override Builder CreateBuilder(SparkZOrderClause node)
            {
                return new Builder(node);
            }
        }
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        new internal class Serializer : CompoundSerializer<SparkZOrderClause>
        {
            override public long Key => SparkZOrderClause.uniqueKey;

            protected override void WriteChildren(SparkZOrderClause node, SerializerContext ctx)
            {
                ctx.Write(node.ZOrder);
                ctx.Write(node.By);
                ctx.Write(node.Lpar);
                node.Columns.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SparkZOrderClause CreateObject(SerializerContext ctx)
            {
                return new SparkZOrderClause((SparkKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlName, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }

        }

        private const long uniqueKey = 639276723765338954L;
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkZOrderClause>
        {
            public Builder(SparkZOrderClause origin = null)
                : base (origin)
            {
                if (origin != null)
                {
                    this.columns = origin.Columns;
                }
            }

            public override int TypeId { get { return SparkConstants.ZOrderClause; } }

            // members
            private Sequence<SqlName, SqlComma> columns;
            private SequenceBuilder<SqlName, SqlComma> columnsBuilder;
            public SequenceBuilder<SqlName, SqlComma> ColumnsBuilder => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(this.columns));
            public Sequence<SqlName, SqlComma> Columns
            {
                get { return columns; }
                set
                {
                    this.columns = value;
                    SetModified();
                    this.columnsBuilder = null;
                }
            }

            protected override SparkZOrderClause BuildImpl()
            {
                if (this.Origin!=null)
                {
                    return this.Origin.Copy(this.columnsBuilder?.Build() ?? this.columns, this.CopyTrackerToken);
                }

                try {
                    return SparkEmit.Instance.ZOrderClause(this.columnsBuilder?.Build() ?? this.columns, this.Comments);
                } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
