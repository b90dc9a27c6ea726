/*
 * Eight more DB2 keyword node classes, each built the same way: an enum kind cast to Keyword and
 * passed to Db2Keyword. Parsed nodes carry source text and AtomMetadata, while emitted ones carry
 * only EmitMetadata. The implicit conversion from each kind leaves creation to Db2Emit.Instance,
 * so code can hand over an enum value where a node is expected. Each class exposes its
 * Db2Constants code through AstType and its per-type index through NodeIndex. A nested Serializer,
 * found by MEF as an ISerializerDelegate, reports the class's constant key and creates blank
 * nodes.
 */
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
	// AtomKeyword
	
	public class Db2DropElementKeywordValue : Db2Keyword
	{
		/// <summary>
		/// Assigned first because static field initializers run in textual order, so
		/// Db2LanguageServices is initialized before Atom.GetNodeIndex is called on the next line.
		/// </summary>
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		/// <summary>
		/// One call per class, so every node of this class reports the same index.
		/// </summary>
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// Serializer.Key returns this constant; no other class in these files uses the same
		/// number.
		/// </summary>
		private const long uniqueKey = 639276723740916739L;

		/// <summary>
		/// Yields a node with no kind or text; only CreateObject uses it here.
		/// </summary>
		protected Db2DropElementKeywordValue() : base() { }

		/// <summary>
		/// md is passed by reference, so any change the base makes to it is visible to the caller.
		/// </summary>
		internal Db2DropElementKeywordValue(string text, DropElementKeyword kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Emit-side constructor with no source text.
		/// </summary>
		internal Db2DropElementKeywordValue(DropElementKeyword kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Conversion from DropElementKeyword; Db2Emit.Instance builds the node.
		/// </summary>
		public static implicit operator Db2DropElementKeywordValue(DropElementKeyword kind)
		{
			// If the Emit call returns an object of another type, the cast throws
			// InvalidCastException.
			return (Db2DropElementKeywordValue) Db2Emit.Instance.DropElementKeywordValue(kind);
		}

		/// <summary>
		/// Links the class to its Db2Constants entry.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.DropElementKeywordValue; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		/// <summary>
		/// The export makes the nested class part of MEF composition under ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2DropElementKeywordValue>
		{
			protected override Db2DropElementKeywordValue CreateObject(SerializerContext ctx)
			{
				// ctx is not read; this method sets neither text nor kind.
				return new Db2DropElementKeywordValue();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2EncodingValueKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// Changing this value changes the Key its Serializer reports.
		/// </summary>
		private const long uniqueKey = 639276723740917058L;

		protected Db2EncodingValueKeyword() : base() { }

		internal Db2EncodingValueKeyword(string text, EncodingValue kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2EncodingValueKeyword(EncodingValue kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2EncodingValueKeyword(EncodingValue kind)
		{
			// No cast here: the Emit method's result is returned as it is.
			return Db2Emit.Instance.EncodingValueKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.EncodingValueKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2EncodingValueKeyword>
		{
			protected override Db2EncodingValueKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2EncodingValueKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2FileDeviceKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740917230L;

		protected Db2FileDeviceKeyword() : base() { }

		/// <summary>
		/// A FileDevice value enters Keyword with its number unchanged, e.g. FileDevice 2 becomes
		/// Keyword 2.
		/// </summary>
		internal Db2FileDeviceKeyword(string text, FileDevice kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2FileDeviceKeyword(FileDevice kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2FileDeviceKeyword(FileDevice kind)
		{
			return Db2Emit.Instance.FileDeviceKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.FileDeviceKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2FileDeviceKeyword>
		{
			protected override Db2FileDeviceKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2FileDeviceKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2FormatFileFormatKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		/// <summary>
		/// Must stay different from the other classes' keys, which all share the same leading
		/// digits and differ only in the low ones.
		/// </summary>
		private const long uniqueKey = 639276723740917407L;

		protected Db2FormatFileFormatKeyword() : base() { }

		internal Db2FormatFileFormatKeyword(string text, FormatFileFormat kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2FormatFileFormatKeyword(FormatFileFormat kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2FormatFileFormatKeyword(FormatFileFormat kind)
		{
			return Db2Emit.Instance.FormatFileFormatKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.FormatFileFormatKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		/// <summary>
		/// Atom.Serializer is generic over this class, so CreateObject must return a
		/// Db2FormatFileFormatKeyword.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2FormatFileFormatKeyword>
		{
			protected override Db2FormatFileFormatKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2FormatFileFormatKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2FoundOpenKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740917560L;

		protected Db2FoundOpenKeyword() : base() { }

		internal Db2FoundOpenKeyword(string text, FoundOpen kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2FoundOpenKeyword(FoundOpen kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2FoundOpenKeyword(FoundOpen kind)
		{
			// Lets FoundOpen values stand in for Db2FoundOpenKeyword nodes.
			return Db2Emit.Instance.FoundOpenKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.FoundOpenKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2FoundOpenKeyword>
		{
			protected override Db2FoundOpenKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2FoundOpenKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2IgnoreZeroTrimNullsKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740917724L;

		protected Db2IgnoreZeroTrimNullsKeyword() : base() { }

		/// <summary>
		/// The text argument is passed on as given, next to the cast kind.
		/// </summary>
		internal Db2IgnoreZeroTrimNullsKeyword(string text, IgnoreZeroTrimNulls kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2IgnoreZeroTrimNullsKeyword(IgnoreZeroTrimNulls kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2IgnoreZeroTrimNullsKeyword(IgnoreZeroTrimNulls kind)
		{
			return Db2Emit.Instance.IgnoreZeroTrimNullsKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.IgnoreZeroTrimNullsKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2IgnoreZeroTrimNullsKeyword>
		{
			protected override Db2IgnoreZeroTrimNullsKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2IgnoreZeroTrimNullsKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2ImplicitlyNotKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740917892L;

		protected Db2ImplicitlyNotKeyword() : base() { }

		internal Db2ImplicitlyNotKeyword(string text, ImplicitlyNot kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2ImplicitlyNotKeyword(ImplicitlyNot kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		/// <summary>
		/// Lets an ImplicitlyNot value be used wherever a Db2ImplicitlyNotKeyword is expected.
		/// </summary>
		public static implicit operator Db2ImplicitlyNotKeyword(ImplicitlyNot kind)
		{
			return Db2Emit.Instance.ImplicitlyNotKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.ImplicitlyNotKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2ImplicitlyNotKeyword>
		{
			protected override Db2ImplicitlyNotKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2ImplicitlyNotKeyword();
			}

			public override long Key { get { return uniqueKey; } }
		}
	}
	// AtomKeyword
	
	public class Db2IncludeHeaderColumnNamesKeyword : Db2Keyword
	{
		private static readonly Nil InitToken = Db2LanguageServices.InitToken;
		private static readonly int nodeIndex = Atom.GetNodeIndex();
		private const long uniqueKey = 639276723740918061L;

		protected Db2IncludeHeaderColumnNamesKeyword() : base() { }

		internal Db2IncludeHeaderColumnNamesKeyword(string text, IncludeHeaderColumnNames kind, ref AtomMetadata md)
			: base(text, (Keyword)kind, ref md)
		{
		}

		internal Db2IncludeHeaderColumnNamesKeyword(IncludeHeaderColumnNames kind, ref EmitMetadata md)
			: base((Keyword)kind, ref md)
		{
		}

		public static implicit operator Db2IncludeHeaderColumnNamesKeyword(IncludeHeaderColumnNames kind)
		{
			// Like the other operators without a cast, this returns the Emit result directly.
			return Db2Emit.Instance.IncludeHeaderColumnNamesKeyword(kind);
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return Db2Constants.IncludeHeaderColumnNamesKeyword; } }
		
		[ExcludeFromCodeCoverage]
		protected override int NodeIndex { get { return nodeIndex; } }

		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<Db2IncludeHeaderColumnNamesKeyword>
		{
			/// <summary>
			/// The protected constructor is reachable here because this serializer is nested inside
			/// the class.
			/// </summary>
			protected override Db2IncludeHeaderColumnNamesKeyword CreateObject(SerializerContext ctx)
			{
				return new Db2IncludeHeaderColumnNamesKeyword();
			}

			/// <summary>
			/// A fixed key per class, the constant declared at the top of the enclosing type.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
		}
	}
}
