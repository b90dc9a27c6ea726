using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// PgCopyWithEscape Node.
	/// 
	/// 
	/// </summary>
	public class PgCopyWithEscape : PgCompound, IPgCopyWithOption, IPgCopyCsvOption
	{
		///<summary>
		///Represents the node nam using in text format.
		///</summary>
		public new const string NodeName = "CopyWithEscape";

		/// <summary>
		/// The Escape
		/// </summary>
		public readonly SqlKeyword Escape;

		/// <summary>
		/// The Aas
		/// </summary>
		public readonly Option<SqlKeyword> Aas;

		/// <summary>
		/// The EscapeExpr
		/// </summary>
		public readonly SqlExpr EscapeExpr;
		/// <summary>
		/// Creates a new PgCopyWithEscape node.
		/// 
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Any of the specified nodes is null.</exception>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCopyWithEscape(SqlKeyword escape, Option<SqlKeyword> aas, SqlExpr escapeExpr) : 
				this((MemberValidation(escape, escapeExpr) ? escape : default(SqlKeyword)), aas, escapeExpr, default(int))
		{
		}

		/// <summary>
		/// Checks members in declaration order and reports only the first null one, so with both
		/// null the exception names "Escape". Aas is not checked, because an empty Option is a
		/// valid value.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword escape, SqlExpr escapeExpr)
        {
			string nullMemberName = default(string);
			if (escape == null) nullMemberName = "Escape";
			else
			if (escapeExpr == null) nullMemberName = "EscapeExpr";
			// The parameter name passed here is the member name, not a constructor parameter name,
			// so callers can tell which child was missing.
			if (nullMemberName != null) throw new System.ArgumentNullException(nullMemberName, "PgCopyWithEscape must not contain null members.");
			return true;
		}

		/// <summary>
		/// This constructor skips validation. The unused int only keeps its signature apart from
		/// the validating overload. The deserializer calls it directly, so data read from a stream
		/// is never null-checked here.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithEscape(SqlKeyword escape, Option<SqlKeyword> aas, SqlExpr escapeExpr, int __filler)
				: base(default(int))
		{
			// These fields are readonly, so a node never changes after construction. Changes go
			// through Copy, Replace or a Builder, which all create a new node.
			Escape = escape;
			Aas = aas;
			EscapeExpr = escapeExpr;
		}

		/// <summary>
		/// Validation runs inside the this(...) argument list because C# allows no statements
		/// before a chained constructor call. The ternary always yields escape, or throws first.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgCopyWithEscape(SqlKeyword escape, Option<SqlKeyword> aas, SqlExpr escapeExpr, ref LocationInfo locationInfo)
				: this(ref locationInfo, (MemberValidation(escape, escapeExpr) ? escape : default(SqlKeyword)), aas, escapeExpr)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithEscape(ref LocationInfo locationInfo, SqlKeyword escape, Option<SqlKeyword> aas, SqlExpr escapeExpr) : base(ref locationInfo, false)
		{
			Escape = escape;
			Aas = aas;
			EscapeExpr = escapeExpr;
		}

		/// <summary>
		/// Error and recovery constructors leave every member null. Code reading Escape or
		/// EscapeExpr must allow for nodes built this way.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithEscape(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCopyWithEscape(Sequence<PlainAtom> text) : base(text)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgCopyWithEscape(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgCopyWithEscape(PlainAtom node) : base(node)
		{
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.CopyWithEscape;

		/// <summary>
		/// Slot indexes follow source order: 0 = Escape, 1 = the optional "as", 2 = EscapeExpr.
		/// Keep this in step with SlotCount and with the serializer's write order.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return  slot.Fill(Escape);
				case 1:
					// An empty Aas still occupies index 1, so EscapeExpr stays at index 2 whether
					// or not "as" was written.
					return  Aas.Fill(ref slot);
				case 2:
					return  slot.Fill(EscapeExpr);
				default:
                    throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases handled in GetSlot. Any index from SlotCount upward
		/// throws.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		private static NodeFactory factory;

		/// <summary>
		/// Returns a factory to create PgCopyWithEscape nodes.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<PgCopyWithEscape,Builder> @Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Factory class for PgCopyWithEscape nodes.
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCopyWithEscape,Builder>
		{
			protected override PgCopyWithEscape CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyWithEscape(ref location);
			}
		
			protected override PgCopyWithEscape CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyWithEscape(text);
			}

			public override Builder CreateBuilder(PgCopyWithEscape node) => new Builder(node);
		}


		/// <summary>
		/// Identifies this node type in serialized data. Changing it stops previously written data
		/// from being matched to this serializer.
		/// </summary>
		private const long uniqueKey = 639276723731609288L;
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[global:: System.ComponentModel.Composition.ExportAttribute(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<PgCopyWithEscape>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order must match the read order in CreateObject exactly: keyword, option,
			/// expression.
			/// </summary>
			protected override void WriteChildren(PgCopyWithEscape node, SerializerContext ctx)
			{
				ctx.Write(node.Escape);
				node.Aas.Serialize(ctx);
				ctx.Write(node.EscapeExpr);
			}

			/// <summary>
			/// Uses the non-validating constructor, so a null read from the stream ends up in the
			/// node without an exception.
			/// </summary>
			protected override PgCopyWithEscape CreateObject(SerializerContext ctx)
			{
				return new PgCopyWithEscape((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), default(int));
			}
		}

		/// <summary>
		/// Represents the builder of PgCopyWithEscape nodes.
		/// Use this builder to create new PgCopyWithEscape instances 
		/// </summary>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PgCopyWithEscape>
		{
			/// <summary>
			/// Null means "keep the origin's Aas". True adds the "as" keyword and false removes it.
			/// The Escape keyword has no builder member because Copy always reuses the existing
			/// one.
			/// </summary>
			System.Nullable<bool> aas;
			Member<SqlExpr> escapeExpr;

			public Builder(PgCopyWithEscape origin = default(PgCopyWithEscape)) : base(origin)
			{
				if ((origin) != null)
				{
					// Copies only presence. An origin with "as" sets true, and an origin without
					// it leaves null, which keeps the origin's empty option on build.
					if (origin.Aas.HasValue) this.aas = origin.Aas.HasValue;
					this.escapeExpr.Value = origin.EscapeExpr;
				}
			}

			public override int TypeId => PgConstants.CopyWithEscape;

			/// <summary>
			/// Sets or gets the Aas of the PgCopyWithEscape node that this Builder will create.
			/// The Aas will be replaced if previously specified.
			/// </summary>
			/// <value>
			/// True if the Aas keyword is to be present, false if not, null to keep the origin's.
			/// </value>
			public System.Nullable<bool> Aas
			{
				get
				{
					return aas;
				}
				set
				{ aas = value; SetModified(); }
			}

			/// <summary>
			/// Sets or gets the EscapeExpr of the PgCopyWithEscape node that this Builder will create.
			/// The EscapeExpr will be replaced if previously specified.
			/// </summary>
			/// <value>
			/// The EscapeExpr node.
			/// </value>
			/// <exception cref="System.ArgumentNullException">If value is null.</exception>
			public SqlExpr EscapeExpr
			{
				get
				{
					return escapeExpr.Value;
				}
				set
				{ escapeExpr.SetValue(value ?? throw new System.ArgumentNullException("value", "EscapeExpr value can't be null."), this); }
			}

			/// <summary>
			/// Returns a builder for the EscapeExpr of the PgCopyWithEscape node that this Builder will create.
			/// Use this function to update or set the EscapeExpr
			/// </summary>
			public TBuilder GetEscapeExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode:SqlExpr
			where TBuilder :BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref escapeExpr);
			}

			/// <summary>
			/// Sets the builder for the EscapeExpr of the PgCopyWithEscape node that this Builder will create.
			/// </summary>
			public void SetEscapeExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:SqlExpr
			{
				SetBuilder(builder, ref escapeExpr);
			}

			/// <summary>
			/// Returns a proxy that allows access to the escapeExpr.
			/// </summary>
			public MemberProxy<SqlExpr> GetEscapeExprSlot()
			{
				return CreateMemberProxy<Builder, SqlExpr>(this, (self) => ref self.escapeExpr);
			}
			/// <summary>
			/// Builds the PgCopyWithEscape
			/// </summary>
			protected override PgCopyWithEscape BuildImpl()
			{
				// With an origin, the node is rebuilt through Copy, so unchanged members keep
				// their original tokens and the copy is tracked with CopyTrackerToken.
				if ((this.Origin) != null)return Origin.Copy(aas == Origin.Aas.HasValue ? null : aas, escapeExpr.GetValue(), CopyTrackerToken);
				try
				{
					return PgEmit.Instance.CopyWithEscape(escapeExpr.GetValue(), aas, Comments);
				}
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
			}
		}
	
		/// <summary>
		/// Creates a copy of this node with the specified members replaced.
		/// </summary>
		/// <param name="aas">
		/// The Aas
		/// </param>
		/// <param name="escapeExpr">
		/// The EscapeExpr
		/// </param>
		/// <param name="trackerTokenSource">
		/// The token used to track the old nodes for replacement
		/// </param>
		/// <returns>
		/// A copy of this node.
		/// </returns>
		/// <exception cref="ArgumentNullException">If any of the specified nodes is null.</exception>
		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PgCopyWithEscape Copy(bool? aas = default(bool?), SqlExpr escapeExpr = default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
		{
			// Aas resolves as follows: null keeps this.Aas, true gives a fresh "as" keyword, false
			// gives an empty option. Escape is always carried over unchanged.
			var clone = PgEmit.Instance.CreateCopyWithEscape(Escape, (aas.HasValue) ? ((aas.Value) ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Aas : Option.Empty) : this.Aas, (escapeExpr ?? EscapeExpr));
			TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		[global:: System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
            // Applies the replacer to every child, including the fixed Escape keyword and the
            // optional Aas.
            return PgEmit.Instance.CreateCopyWithEscape(ctx.Apply(Escape), ctx.Apply(Aas), ctx.Apply(EscapeExpr));
		}
	}
}
