/*
 * Keyword nodes for a DB2 SQL syntax tree, plus the text lookup for keyword enums. Each node class
 * wraps an enum kind and casts it to the shared Keyword value for Db2Keyword, either with source
 * text and AtomMetadata or with EmitMetadata alone. Implicit conversions from a kind build the
 * node through Db2Emit.Instance instead of a constructor. A nested Serializer, exported as an
 * ISerializerDelegate, reports the class's long key and creates blank nodes. Db2EnumValuesUtils
 * maps Keyword or LiteralKind values to text through one shared table.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using Miberia.DB2.Sql.Ast;

namespace Miberia.DB2.Sql.Ast
{
	// Keyword
	
	public class Db2DurationLabel : Db2Keyword
	{
		/// <summary>
		/// Static initializers run top to bottom, so Db2LanguageServices.InitToken is read, and
		/// that class initialized, before Atom.GetNodeIndex runs for this type.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		/// <summary>
		/// Fetched once per type; NodeIndex hands back this stored value rather than calling
		/// Atom.GetNodeIndex again.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// The nested Serializer reports this as its Key; each class in these files declares a
		/// different value.
		/// </summary>
		private const long uniqueKey = 639276723740916893L;

		protected Db2DurationLabel() : base() { }

		/// <summary>
		/// The cast to Keyword keeps the kind's underlying number, e.g. a DurationLabel of 3
		/// reaches the base as Keyword 3.
		/// </summary>
		internal Db2DurationLabel(string text, DurationLabel kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Variant without text; the base receives only the kind and the EmitMetadata.
		/// </summary>
		internal Db2DurationLabel(DurationLabel kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Lets a DurationLabel be used wherever a Db2DurationLabel is expected.
		/// </summary>
		public static implicit operator Db2DurationLabel(DurationLabel kind)
		{
			// The explicit cast means a result of any other type throws InvalidCastException here.
			return (Db2DurationLabel) Db2Emit.Instance.DurationLabel(kind);
		}

		/// <summary>
		/// Tags the node with its Db2Constants code; coverage tools skip these getters.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.DurationLabel; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		/// <summary>
		/// MEF finds this nested class through the ISerializerDelegate export.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2DurationLabel>
		{
			/// <summary>
			/// Ignores ctx and returns a blank node from the protected constructor.
			/// </summary>
			protected override Db2DurationLabel CreateObject(SerializerContext ctx)
			{
				return new Db2DurationLabel();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// Enum
	
	public class Db2EnumValuesUtils : EnumValuesUtils
	{
		/// <summary>
		/// Single shared instance; the protected constructor stops outside code, though not
		/// subclasses, from creating others.
		/// </summary>
		public static readonly Db2EnumValuesUtils Instance = new();

		protected Db2EnumValuesUtils() : base()
		{
		}

		/// <summary>
		/// Converts the enum to int and uses it as the index into Db2KeywordExt.Values, e.g. a
		/// LiteralKind of 7 returns Values[7]. A null entry means no text is recorded for that
		/// value, and InvalidOperationException is thrown.
		/// </summary>
		public override string GetText(Miberia.AnsiSql.AST.LiteralKind kw)
		{
			var value = Db2KeywordExt.Values[(int) kw];

			if (value == null)
			{
				throw new InvalidOperationException("Missing Keyword");
			}
			return value;
		}

		/// <summary>
		/// Reads the same table as the LiteralKind overload, so a Keyword and a LiteralKind with
		/// equal numbers get the same text.
		/// </summary>
		public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
		{
			var value = Db2KeywordExt.Values[(int) kw];

			if (value == null)
			{
				throw new InvalidOperationException("Missing Keyword");
			}
			return value;
		}
	}
	// Token
	
	public class Db2InclusiveExclusiveKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740918214L;

		protected Db2InclusiveExclusiveKeyword() : base() { }

		internal Db2InclusiveExclusiveKeyword(string text, InclusiveExclusive kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2InclusiveExclusiveKeyword(InclusiveExclusive kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2InclusiveExclusiveKeyword(InclusiveExclusive kind)
		{
			// Unlike Db2DurationLabel's operator, the Emit result is returned without a cast.
			return Db2Emit.Instance.InclusiveExclusiveKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.InclusiveExclusiveKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2InclusiveExclusiveKeyword>
		{
			protected override Db2InclusiveExclusiveKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2InclusiveExclusiveKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// Keyword
	
	public class Db2IndexLongKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740918375L;

		protected Db2IndexLongKeyword() : base() { }

		internal Db2IndexLongKeyword(string text, IndexLong kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2IndexLongKeyword(IndexLong kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2IndexLongKeyword(IndexLong kind)
		{
			return Db2Emit.Instance.IndexLongKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.IndexLongKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2IndexLongKeyword>
		{
			protected override Db2IndexLongKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2IndexLongKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// Keyword
	
	public class Db2InheritNoneKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740918532L;

		protected Db2InheritNoneKeyword() : base() { }

		internal Db2InheritNoneKeyword(string text, InheritNone kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2InheritNoneKeyword(InheritNone kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2InheritNoneKeyword(InheritNone kind)
		{
			return Db2Emit.Instance.InheritNoneKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.InheritNoneKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2InheritNoneKeyword>
		{
			protected override Db2InheritNoneKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2InheritNoneKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// Keyword
	
	public class Db2IsolationLevelKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740918684L;

		protected Db2IsolationLevelKeyword() : base() { }

		internal Db2IsolationLevelKeyword(string text, IsolationLevelKeyword kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2IsolationLevelKeyword(IsolationLevelKeyword kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2IsolationLevelKeyword(IsolationLevelKeyword kind)
		{
			return Db2Emit.Instance.IsolationLevelKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.IsolationLevelKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2IsolationLevelKeyword>
		{
			protected override Db2IsolationLevelKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2IsolationLevelKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
}
