/*
 * Defines the Oracle "$ELSIF" branch as an immutable syntax-tree node with four children in source
 * order: the $ELSIF keyword, a condition, the $THEN keyword and the statements run when the
 * condition holds. Internal constructors reject null children, and the protected four-argument
 * constructors store them unchecked. Error-node constructors build a node from a location or raw
 * text. GetSlot and SlotCount expose the children by index. Copy and Replace produce changed
 * copies through OraEmit, and the nested Serializer writes and reads the children in the same
 * fixed order.
 */
#pragma warning disable 109, 114, 219, 414, 649, 1573, 1591, 1723

namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using System;

    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;

    using AnsiStatement = Miberia.AnsiSql.AST.ISqlStatement;
    using AnsiExpr = Miberia.AnsiSql.AST.SqlExpr;

	public partial class OraDollarElsif: Miberia.AnsiSql.AST.SqlCompound
	{
		public const string NodeName = @"DollarElsif";
		public readonly OraKeyword DollarElsif;
		public readonly Miberia.AnsiSql.AST.SqlExpr ConditionalExpression;
		public readonly OraKeyword DollarThen;
		public readonly Sequence<Miberia.AnsiSql.AST.ISqlStatement> Statements;

		/// <summary>
		/// Each instance constructor reads this field, so the static constructor, which copies
		/// OraLanguageServices.InitToken, has run before any node exists.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;

		static OraDollarElsif()
		{
			InitToken = OraLanguageServices.InitToken;
		}

[ExcludeFromCodeCoverage]
		internal OraDollarElsif(
            OraKeyword dollarElsif, 
            Miberia.AnsiSql.AST.SqlExpr conditionalExpression, 
            OraKeyword dollarThen, 
            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements)
            : this(
				MemberValidation(dollarElsif, conditionalExpression, dollarThen, statements)? dollarElsif:null, 
				conditionalExpression, 
				dollarThen, 
				statements, 
				0)
		{}

[ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraKeyword dollarElsif, 
            Miberia.AnsiSql.AST.SqlExpr conditionalExpression, 
            OraKeyword dollarThen, 
            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements)
		{
			// The first null member in declaration order decides the reported parameter name,
			// except that a null keyword reports NodeName; for example, a null condition together
			// with null statements reports "ConditionalExpression".
			var name =
                dollarElsif == null? NodeName :
                conditionalExpression == null? @"ConditionalExpression" :
                dollarThen == null? @"DollarThen" :
                statements == null? @"Statements" : 
                null;

			if (name!=null)
				throw new global::System.ArgumentNullException(
					name, 
					@"OraDollarElsif must not contain null members.");
			return true;
		}

[ExcludeFromCodeCoverage]
		protected OraDollarElsif(
            OraKeyword dollarElsif, 
            Miberia.AnsiSql.AST.SqlExpr conditionalExpression, 
            OraKeyword dollarThen, 
            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements, 
            int __filler)
			: base(0)
		{
			var _ = InitToken;
			this.DollarElsif = dollarElsif;
			this.ConditionalExpression = conditionalExpression;
			this.DollarThen = dollarThen;
			this.Statements = statements;
		}
[ExcludeFromCodeCoverage]
		internal OraDollarElsif(
            OraKeyword dollarElsif, 
            Miberia.AnsiSql.AST.SqlExpr conditionalExpression, 
            OraKeyword dollarThen, 
            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements, 
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
				MemberValidation(dollarElsif, conditionalExpression, dollarThen, statements)? dollarElsif:null,
				conditionalExpression, 
				dollarThen, 
				statements)
		{}

[ExcludeFromCodeCoverage]
		protected OraDollarElsif(
            ref LocationInfo locationInfo, 
            OraKeyword dollarElsif, 
            Miberia.AnsiSql.AST.SqlExpr conditionalExpression, 
            OraKeyword dollarThen, 
            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements)
			: base(ref locationInfo, isError: false)
		{
			var _ = InitToken;
			this.DollarElsif = dollarElsif;
			this.ConditionalExpression = conditionalExpression;
			this.DollarThen = dollarThen;
			this.Statements = statements;
		}

[ExcludeFromCodeCoverage]
		protected OraDollarElsif(
			ref LocationInfo locationInfo, 
            bool isError)
			: base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

[ExcludeFromCodeCoverage]
		protected internal OraDollarElsif(
			Sequence<PlainAtom> text)
			: base(text)
		{
			var _ = InitToken;
		}

[ExcludeFromCodeCoverage]
		protected internal OraDollarElsif(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
		{
			var _ = InitToken;
		}

[ExcludeFromCodeCoverage]
		protected OraDollarElsif(PlainAtom node)
			: base(node)
		{
			var _ = InitToken;
		}

[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.DollarElsif; } }

/// <summary>
/// Index 0 to 3 follows source order and must agree with SlotCount; index 3 lets the statement
/// sequence fill the slot itself, and any other index throws.
/// </summary>
[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill((Atom)DollarElsif);
				case 1: return slot.Fill((ICompound)ConditionalExpression);
				case 2: return slot.Fill((Atom)DollarThen);
				case 3: return Statements.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}
[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4;} }

[ExcludeFromCodeCoverage]
		public static Factory<OraDollarElsif, Builder> Factory
		{
			get
			{
				// Created on first access and then reused from the static field.
				return factory ?? (factory = new NodeFactory());
			}
		}

/// <summary>
/// A null argument keeps the current child, so Copy cannot set a child to null; both keywords are
/// always carried over unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
		public OraDollarElsif Copy(
            Miberia.AnsiSql.AST.SqlExpr conditionalExpression = null, 
            Sequence<Miberia.AnsiSql.AST.ISqlStatement> statements = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateDollarElsif(
				DollarElsif, 
				conditionalExpression ?? ConditionalExpression, 
				DollarThen, 
				statements ?? Statements);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the context is applied to every child, keywords included, before the
			// node is rebuilt.
			return OraEmit.Instance.CreateDollarElsif(
				ctx.Apply<OraKeyword>(DollarElsif), 
				ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(ConditionalExpression), 
				ctx.Apply<OraKeyword>(DollarThen), 
				ctx.Apply<Miberia.AnsiSql.AST.ISqlStatement>(Statements));
		}

[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDollarElsif, Builder>
        {
			protected override OraDollarElsif CreateErrorNode(
				ref LocationInfo location)
			{
				return new OraDollarElsif(ref location);
			}

			protected override OraDollarElsif CreateErrorNode(
			    Sequence<PlainAtom> text)
			{
				return new OraDollarElsif(text);
			}

			public override Builder CreateBuilder(
				OraDollarElsif node)
			{
				return new Builder(node);
			}
        }

		private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key to identify this node type.
        /// </summary>
        private const long uniqueKey = 639276723778432895L;
[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDollarElsif>
		{
			public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraDollarElsif node, SerializerContext ctx)
			{
                // The write order here must match the read order in CreateObject, or children
                // would be cast to the wrong types when read back.
                ctx.Write(node.DollarElsif);
				ctx.Write(node.ConditionalExpression);
				ctx.Write(node.DollarThen);
				SequenceExt.Serialize<Miberia.AnsiSql.AST.ISqlStatement>(node.Statements, ctx);
			}

            protected override OraDollarElsif CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the protected constructor, so deserialized children skip
                // the null check.
                return new OraDollarElsif((OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), (OraKeyword)ctx.Read(), Sequence<Miberia.AnsiSql.AST.ISqlStatement>.Read(ctx), 0);
            }
        }
	}
}
