namespace Miberia.Sybase.Sql.Ast 
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using Miberia.Sybase.Sql.Ast;
	/// <summary>
	/// Defines the different AST nodes.
	/// </summary>
	public partial class SyContainsExpression : SqlCompound, ISqlTableFactorOption
	{
		public readonly SqlKeyword Contains;
		public readonly SqlPunctuator Lpar;
		public readonly Sequence<SqlExpr, SqlComma> Items;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "ContainsExpression";

		private static readonly Nil InitToken = SyLanguageServices.InitToken;

		[SuppressMessage("Maintainability", "CA1508", Justification = "Pattern match")]
		[ExcludeFromCodeCoverage]
		internal SyContainsExpression(SqlKeyword contains, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> items, SqlPunctuator rpar)
			: this(MemberValidation(contains, lpar, items, rpar) ? contains : (SqlKeyword)null, lpar, items, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword contains, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> items, SqlPunctuator rpar)
		{
			switch(contains == null ? "Contains" : lpar == null ? "Lpar" : items == null ? "Items" : rpar == null ? "Rpar" : (string)null)
			{
				case null: break;
				case String message: throw new ArgumentNullException(message, $"{nameof(SyContainsExpression)} must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SyContainsExpression(SqlKeyword contains, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> items, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			_ = InitToken;
			Contains = contains;
			Lpar = lpar;
			Items = items;
			Rpar = rpar;
		}

		[SuppressMessage("Maintainability", "CA1508", Justification = "Pattern match")]
		[ExcludeFromCodeCoverage]
		internal SyContainsExpression(SqlKeyword contains, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> items, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(contains, lpar, items, rpar) ? contains : (SqlKeyword)null, lpar, items, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyContainsExpression(ref LocationInfo locationInfo, SqlKeyword contains, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> items, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Contains = contains;
			Lpar = lpar;
			Items = items;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
        // For error nodes
		protected SyContainsExpression(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal SyContainsExpression(Sequence<PlainAtom> text)
			: base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        // For error nodes
        protected internal SyContainsExpression(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SyContainsExpression(PlainAtom node)
			: base(node)
        {
            _ = InitToken;
        }


		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.ContainsExpression;

		// Members
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
			=> index switch
            {
				0 => slot.Fill(Contains),
				1 => slot.Fill(Lpar),
				2 => Items.Fill(ref slot),
				3 => slot.Fill(Rpar),
				_ => throw new ArgumentException("Index out of bounds")
			};
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;

		[ExcludeFromCodeCoverage]
        public static Factory<SyContainsExpression, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
		public SyContainsExpression Copy(Sequence<SqlExpr, SqlComma> items = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SyEmit.Instance.CreateContainsExpression(Contains, Lpar, items ?? Items, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateContainsExpression(
                    ctx.Apply(Contains),
                    ctx.Apply(Lpar),
                    ctx.Apply<SqlExpr, SqlComma>(Items),
                    ctx.Apply(Rpar));
            }

        private static NodeFactory factory;
        private const long uniqueKey = 639276723919687768;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyContainsExpression, Builder>
        {
            protected override SyContainsExpression CreateErrorNode(ref LocationInfo location)
                => new SyContainsExpression(ref location);
            protected override SyContainsExpression CreateErrorNode(Sequence<PlainAtom> text)
                => new SyContainsExpression(text);
            public override Builder CreateBuilder(SyContainsExpression node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SyContainsExpression>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SyContainsExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Contains);
                ctx.Write(node.Lpar);
                node.Items.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override SyContainsExpression CreateObject(SerializerContext ctx) =>
                new SyContainsExpression(
                    (SqlKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<SqlExpr, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0
                );
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => SyLanguageServices.Instance;
	}

	public partial class SyContainsExpression
    {
        /// <summary>
		/// Builder class for creating immutable <see cref="SyContainsExpression"/> instances.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyContainsExpression>
		{
			private Sequence<SqlExpr, SqlComma> items;
			private SequenceBuilder<SqlExpr, SqlComma> itemsBuilder;
				
			[SuppressMessage("Maintainability", "CA1502", Justification = "Not complex")]
			[SuppressMessage("Maintainability", "CA1505", Justification = "Not complex")]
			public Builder(SyContainsExpression origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.items = origin.Items;
				}
			}

			public override int TypeId => SyConstants.ContainsExpression;
			public SequenceBuilder<SqlExpr, SqlComma> ItemsBuilder => this.itemsBuilder ?? (this.itemsBuilder = this.CreateSequenceBuilder(this.items));
			public Sequence<SqlExpr, SqlComma> Items
			{
				get => this.items;
				set
				{
					this.items = value;
					this.SetModified();
					this.itemsBuilder = null;
				}
			}

			[SuppressMessage("Maintainability", "CA1502", Justification = "Not complex")]
			[SuppressMessage("Maintainability", "CA1505", Justification = "Not complex")]
			protected override SyContainsExpression BuildImpl()
			{
                switch (Origin)
                {
                    case not null:
                    {
                        return Origin.Copy(itemsBuilder?.Build() ?? items, CopyTrackerToken);
                    }
                    default:
                    {
                        try 
                        { 
                            return SyEmit.Instance.ContainsExpression(itemsBuilder?.Build() ?? items, Comments); 
                        } 
                        catch (ArgumentNullException e) 
                        {
                            throw GetMissingMemberException(e);
                        }
                    }
                }
			}
		}
	}
}
