namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;

    public class TdNullHandling : TdCompound
    {
                							/// <summary>
/// Syntax: NULL_HANDLING
/// </summary>
public readonly TdKeyword Null_handling;
							/// <summary>
/// Syntax: (
/// </summary>
public readonly SqlPunctuator Lpar;
public readonly SqlLiteral QuotedString;
							/// <summary>
/// Syntax: )
/// </summary>
public readonly SqlPunctuator Rpar;
			[ExcludeFromCodeCoverage]
		internal TdNullHandling(TdKeyword null_handling, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
			: this(MemberValidation(null_handling, lpar, quotedString, rpar) ? null_handling : default(TdKeyword), lpar, quotedString, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword null_handling, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
		{
			var paramName =
				null_handling == null ? "Null_handling"
				 : lpar == null ? "Lpar"
				 : quotedString == null ? "QuotedString"
				 : rpar == null ? "Rpar"
				 : null;
			if (paramName != null)
				throw new ArgumentNullException(paramName, "TdNullHandling must not contain null members.");

			return true;

		}

		[ExcludeFromCodeCoverage]
		protected TdNullHandling(TdKeyword null_handling, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Null_handling = null_handling;
			this.Lpar = lpar;
			this.QuotedString = quotedString;
			this.Rpar = rpar;

		}

		[ExcludeFromCodeCoverage]
		internal TdNullHandling(TdKeyword null_handling, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(null_handling, lpar, quotedString, rpar) ? null_handling : default(TdKeyword), lpar, quotedString, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNullHandling(ref LocationInfo locationInfo, TdKeyword null_handling, SqlPunctuator lpar, SqlLiteral quotedString, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Null_handling = null_handling;
			this.Lpar = lpar;
			this.QuotedString = quotedString;
			this.Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected TdNullHandling(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNullHandling(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdNullHandling(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdNullHandling(PlainAtom node) : base(node)
		{
		}
		
		protected override int AstType
		{
			[ExcludeFromCodeCoverage]
			get { return TdConstants.NullHandling; }
		}

		private static NodeFactory factory;

		public const string NodeName = "NullHandling";

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.Null_handling);
				case 1: return slot.Fill(this.Lpar);
				case 2: return slot.Fill(this.QuotedString);
				case 3: return slot.Fill(this.Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<TdNullHandling, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdNullHandling, Builder>
        {
            protected override TdNullHandling CreateErrorNode(ref LocationInfo location)
            {
				return new TdNullHandling(ref location);
            }

            protected override TdNullHandling CreateErrorNode(Sequence<PlainAtom> text)
            {
				return new TdNullHandling(text);
            }

			public override Builder CreateBuilder(TdNullHandling node)
			{
				return new Builder(node);
			}
        }

		[ExcludeFromCodeCoverage]
		public TdNullHandling Copy(SqlLiteral quotedString = null,
									ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = TdEmit.Instance.CreateNullHandling(
				this.Null_handling,
				this.Lpar,
				quotedString ?? this.QuotedString,
				this.Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateNullHandling(
				ctx.Apply(this.Null_handling),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.QuotedString),
				ctx.Apply(this.Rpar));
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdNullHandling>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(TdNullHandling node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				
				ctx.Write(node.Null_handling);
				ctx.Write(node.Lpar);
				ctx.Write(node.QuotedString);
				ctx.Write(node.Rpar);
			}

			protected override TdNullHandling CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new TdNullHandling(
				(TdKeyword)ctx.Read(),
				(SqlPunctuator)ctx.Read(),
				(SqlLiteral)ctx.Read(),
				(SqlPunctuator)ctx.Read(),
				0);
			}
		}
		private const long uniqueKey = 639276723623632137L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdNullHandling>
		{
			public Builder(TdNullHandling origin = null)
				: base(origin)
			
			{
				if (origin != null)
				{
					this.quotedString = origin.QuotedString;
				}
			}

			public override int TypeId
			{
				get { return TdConstants.NullHandling; }
			}


public SqlLiteral QuotedString
		{
			get { return this.quotedString; }
			set
			{
				if (this.Origin == null && value == null)
					throw new ArgumentNullException("value", "QuotedString value can't be null.");
				
				this.quotedString = value; SetModified();
			}
		}
		private SqlLiteral quotedString;
		

			protected override TdNullHandling BuildImpl()
			{

				if (this.Origin != null)
					return this.Origin.Copy(
						quotedString: this.quotedString,
						trackerTokenSource: CopyTrackerToken);

				try
				{
					return TdEmit.Instance.NullHandling(
						quotedString: this.quotedString,
						comments: this.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}

			}
		}
    }
}
