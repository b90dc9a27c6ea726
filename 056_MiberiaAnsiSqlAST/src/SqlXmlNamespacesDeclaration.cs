/*
 * Represents an XMLNAMESPACES declaration as a keyword, a pair of parentheses and the
 * comma-separated sequence of namespace values between them, which gives four child slots. Unlike
 * the keyword-only nodes, the sequence is the one editable child: Copy accepts a replacement
 * sequence, and the Builder keeps it either as a plain sequence or as a lazily created
 * SequenceBuilder. Slot access and serialization hand the sequence to its own Fill, Serialize and
 * Read methods instead of treating it as a single node. The keyword and the parentheses pass
 * through every copy unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
	/// <summary>
	/// The representation of the XMLNAMESPACES declaration.
	/// </summary>
	public class SqlXmlNamespacesDeclaration : SqlCompound, ISqlPreArgument
    {
		public readonly SqlKeyword Xmlnamespaces;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Values alternate with SqlComma separators, so the commas are kept in the tree rather
		/// than being dropped.
		/// </summary>
		public readonly Sequence<SqlXmlNamespacesValue, SqlComma> NamespacesValue;
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "XmlNamespacesDeclaration";
		private static NodeFactory factory;
		private const long uniqueKey = 639276723486445559;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlXmlNamespacesDeclaration(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue, SqlPunctuator rpar)
			: this(MemberValidation(xmlnamespaces, lpar, namespacesValue, rpar) ? xmlnamespaces : default(SqlKeyword), lpar, namespacesValue, rpar, 0)
		{

		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue, SqlPunctuator rpar)
		{
			// The checks run in field order, so if both Lpar and Rpar are null the exception names
			// "Lpar"; only a null sequence is rejected here, and an empty one passes.
			string paramName = (xmlnamespaces == null ? "Xmlnamespaces" : lpar == null ? "Lpar" : namespacesValue == null ? "NamespacesValue" : rpar == null ? "Rpar" : null);
			if (paramName != null)
			{
				throw new ArgumentNullException(paramName, "SqlXmlNamespacesDeclaration must not contain null members.");
			}

			return true;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlXmlNamespacesDeclaration(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			Xmlnamespaces = xmlnamespaces;
			Lpar = lpar;
			NamespacesValue = namespacesValue;
			Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal SqlXmlNamespacesDeclaration(SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(xmlnamespaces, lpar, namespacesValue, rpar) ? xmlnamespaces : default(SqlKeyword), lpar, namespacesValue, rpar)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlXmlNamespacesDeclaration(ref LocationInfo locationInfo, SqlKeyword xmlnamespaces, SqlPunctuator lpar, Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			Xmlnamespaces = xmlnamespaces;
			Lpar = lpar;
			NamespacesValue = namespacesValue;
			Rpar = rpar;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlXmlNamespacesDeclaration(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlXmlNamespacesDeclaration(Sequence<PlainAtom> text) : base(text)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal SqlXmlNamespacesDeclaration(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected SqlXmlNamespacesDeclaration(PlainAtom node) : base(node) { }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return SqlConstants.XmlNamespacesDeclaration; }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Xmlnamespaces);
				case 1:
					return slot.Fill(Lpar);
				case 2:
					// The sequence fills the slot itself rather than going through slot.Fill,
					// since it holds several values and commas rather than a single node.
					return NamespacesValue.Fill(ref slot);
				case 3:
					return slot.Fill(Rpar);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 4; } }

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<SqlXmlNamespacesDeclaration, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public SqlXmlNamespacesDeclaration Copy(Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means the current sequence is kept, so Copy() with no arguments
			// reproduces the node, while Copy(s) swaps in s and reuses the keyword and
			// parentheses.
			var copy = SqlEmit.Instance.CreateXmlNamespacesDeclaration(Xmlnamespaces, Lpar, namespacesValue ?? NamespacesValue, Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SqlEmit.Instance.CreateXmlNamespacesDeclaration(ctx.Apply(Xmlnamespaces), ctx.Apply(Lpar), ctx.Apply<SqlXmlNamespacesValue, SqlComma>(NamespacesValue), ctx.Apply(Rpar));
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory
			: Factory<SqlXmlNamespacesDeclaration, Builder>
		{
			protected override SqlXmlNamespacesDeclaration CreateErrorNode(ref LocationInfo location)
			{
				return new SqlXmlNamespacesDeclaration(ref location);
			}

			protected override SqlXmlNamespacesDeclaration CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SqlXmlNamespacesDeclaration(text);
			}

			public override Builder CreateBuilder(SqlXmlNamespacesDeclaration node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SqlXmlNamespacesDeclaration>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(SqlXmlNamespacesDeclaration node, SerializerContext ctx)
			{
				ctx.Write(node.Xmlnamespaces);
				ctx.Write(node.Lpar);
				// The sequence writes itself here, and CreateObject reads it back with
				// Sequence.Read at the same position, third of four.
				node.NamespacesValue.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override SqlXmlNamespacesDeclaration CreateObject(SerializerContext ctx)
			{
				return new SqlXmlNamespacesDeclaration(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Sequence<SqlXmlNamespacesValue, SqlComma>.Read(ctx),
					(SqlPunctuator)ctx.Read(), 0);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder
			: CompoundBuilder<SqlXmlNamespacesDeclaration>
		{
			/// <summary>
			/// The builder holds the sequence in one of two forms: a plain value, seeded from the
			/// origin, or a SequenceBuilder that takes precedence once it exists.
			/// </summary>
			private Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue;
			private SequenceBuilder<SqlXmlNamespacesValue, SqlComma> namespacesValueBuilder;

			public Builder(SqlXmlNamespacesDeclaration origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					namespacesValue = origin.NamespacesValue;
				}
			}

			public override int TypeId { get { return SqlConstants.XmlNamespacesDeclaration; } }

			public SequenceBuilder<SqlXmlNamespacesValue, SqlComma> NamespacesValueBuilder
			{
				get
				{
					// The first read creates a SequenceBuilder from the current NamespacesValue;
					// later reads return that same builder, so edits made through it add up.
					return namespacesValueBuilder ?? (namespacesValueBuilder = CreateSequenceBuilder(NamespacesValue));
				}
			}
			public Sequence<SqlXmlNamespacesValue, SqlComma> NamespacesValue
			{
				get
				{
					return namespacesValue;
				}
				set
				{
					// Setting the value marks the builder modified and discards any
					// SequenceBuilder, so edits made earlier through NamespacesValueBuilder are
					// lost and the assigned sequence is the one that gets built.
					namespacesValue = value;
					SetModified();
					namespacesValueBuilder = null;
				}
			}

			protected override SqlXmlNamespacesDeclaration BuildImpl()
			{
				if (Origin != null)
				{
					// The built SequenceBuilder result wins over the plain field; if neither form
					// was touched, the field still holds the origin's sequence.
					return Origin.Copy((namespacesValueBuilder?.Build() ?? namespacesValue), CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, the sequence comes from the SequenceBuilder if one
						// exists and otherwise from the field, which is null unless it was
						// assigned.
						return SqlEmit.Instance.XmlNamespacesDeclaration((namespacesValueBuilder?.Build() ?? namespacesValue), Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
