using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;



namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Syntax-tree node for an ALL/DEFAULT/NONE keyword. The first constructor builds nodes from
	/// the kind during emission, and the second from parsed text. The parameterless constructor
	/// exists only so the nested serializer can create an empty instance before it is filled in.
	/// </summary>
	public class OraAllDefaultNoneKeyword : OraKeyword, IUnfixedAtom
	{
		/// <summary>
		/// Field initializers run in textual order, so this read of OraLanguageServices.InitToken
		/// happens before the node index below is taken. The field is never read again; keep it
		/// first if moving or reordering these statics.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// Each keyword class takes its own index once, when the type is initialized, and NodeIndex
		/// returns that same value for every instance of the class.
		/// </summary>
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 /// <summary>
		 /// Protected, so subclasses can also be built empty. The nested Serializer can reach it
		 /// either way.
		 /// </summary>
		 protected OraAllDefaultNoneKeyword(){}

		internal OraAllDefaultNoneKeyword(AllDefaultNone kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraAllDefaultNoneKeyword(string  text, AllDefaultNone kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraAllDefaultNoneKeyword(AllDefaultNone kind)
		{
			// The created node comes from the shared OraEmit instance, so what the cast returns,
			// including whether it is reused, is decided there and not here.
			return OraEmit.Instance.AllDefaultNoneKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			// This is the kind-wide type tag. It differs from NodeIndex, which is assigned at run
			// time, while this is a fixed constant.
			get {return OraConstants.AllDefaultNoneKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraAllDefaultNoneKeyword>
		{
			/// <summary>
			/// The serializer fills in state after creation, so this returns an empty node and
			/// ignores ctx.
			/// </summary>
			protected override OraAllDefaultNoneKeyword CreateObject(SerializerContext ctx)
			{
				return new OraAllDefaultNoneKeyword();
			}

			public override long Key
			{
				// MEF discovers this serializer through the ISerializerDelegate export, and the
				// key identifies which class to rebuild. Every exported serializer needs a
				// distinct key.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781007953L;
	}

	/// <summary>
	/// Node for an ALLOW/DISALLOW keyword. It follows the same pattern as OraAllDefaultNoneKeyword.
	/// </summary>
	public class OraAllowDisallowKeyword : OraKeyword, IUnfixedAtom
	{
		/// <summary>
		/// This must stay ahead of nodeIndex so the language services read happens first during
		/// type initialization.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraAllowDisallowKeyword(){}

		internal OraAllowDisallowKeyword(AllowDisallow kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraAllowDisallowKeyword(string  text, AllowDisallow kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraAllowDisallowKeyword(AllowDisallow kind)
		{
			// Creation goes through OraEmit.Instance, the same as the other keyword casts.
			return OraEmit.Instance.AllowDisallowKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.AllowDisallowKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraAllowDisallowKeyword>
		{
			protected override OraAllowDisallowKeyword CreateObject(SerializerContext ctx)
			{
				return new OraAllowDisallowKeyword();
			}

			public override long Key
			{
				// Any change to this key invalidates previously serialized ALLOW/DISALLOW nodes.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781008192L;
	}

	/// <summary>
	/// Node for the AnyTypes keyword kind.
	/// </summary>
	public class OraAnyTypesKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 /// <summary>
		 /// This one is private, unlike most siblings, so derived classes cannot use it. The nested
		 /// Serializer still can, because nested types see private members.
		 /// </summary>
		 private OraAnyTypesKeyword(){}

		internal OraAnyTypesKeyword(AnyTypes kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraAnyTypesKeyword(string  text, AnyTypes kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraAnyTypesKeyword(AnyTypes kind)
		{
			return OraEmit.Instance.AnyTypesKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.AnyTypesKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraAnyTypesKeyword>
		{
			protected override OraAnyTypesKeyword CreateObject(SerializerContext ctx)
			{
				return new OraAnyTypesKeyword();
			}

			public override long Key
			{
				// This key must not collide with any other exported serializer key.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781008346L;
	}

	/// <summary>
	/// Node for an ASSOCIATE/DISASSOCIATE keyword.
	/// </summary>
	public class OraAssociateDisassociateKeyword : OraKeyword, IUnfixedAtom
	{
		/// <summary>
		/// Same initialization order as the other keyword nodes: the language services read comes
		/// first, then the node index.
		/// </summary>
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraAssociateDisassociateKeyword(){}

		internal OraAssociateDisassociateKeyword(AssociateDisassociate kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraAssociateDisassociateKeyword(string  text, AssociateDisassociate kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraAssociateDisassociateKeyword(AssociateDisassociate kind)
		{
			return OraEmit.Instance.AssociateDisassociateKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.AssociateDisassociateKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraAssociateDisassociateKeyword>
		{
			protected override OraAssociateDisassociateKeyword CreateObject(SerializerContext ctx)
			{
				return new OraAssociateDisassociateKeyword();
			}

			public override long Key
			{
				// Changing this key breaks reading serialized data that was written with it.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781008499L;
	}

	/// <summary>
	/// Node for the AutomaticSequential keyword kind.
	/// </summary>
	public class OraAutomaticSequentialKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 /// <summary>
		 /// This is a private empty constructor, reachable only from this class and its nested
		 /// Serializer.
		 /// </summary>
		 private OraAutomaticSequentialKeyword(){}

		internal OraAutomaticSequentialKeyword(AutomaticSequential kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraAutomaticSequentialKeyword(string  text, AutomaticSequential kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraAutomaticSequentialKeyword(AutomaticSequential kind)
		{
			return OraEmit.Instance.AutomaticSequentialKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.AutomaticSequentialKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraAutomaticSequentialKeyword>
		{
			protected override OraAutomaticSequentialKeyword CreateObject(SerializerContext ctx)
			{
				return new OraAutomaticSequentialKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781008640L;
	}

	/// <summary>
	/// Node for the AutoMaxNone keyword kind.
	/// </summary>
	public class OraAutoMaxNoneKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// The node index is assigned once per class during type initialization.
		/// </summary>
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraAutoMaxNoneKeyword(){}

		internal OraAutoMaxNoneKeyword(AutoMaxNone kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraAutoMaxNoneKeyword(string  text, AutoMaxNone kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraAutoMaxNoneKeyword(AutoMaxNone kind)
		{
			return OraEmit.Instance.AutoMaxNoneKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.AutoMaxNoneKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraAutoMaxNoneKeyword>
		{
			protected override OraAutoMaxNoneKeyword CreateObject(SerializerContext ctx)
			{
				return new OraAutoMaxNoneKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781008791L;
	}

	/// <summary>
	/// Node for the BadDiscardLogfile keyword kind.
	/// </summary>
	public class OraBadDiscardLogfileKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraBadDiscardLogfileKeyword(){}

		internal OraBadDiscardLogfileKeyword(BadDiscardLogfile kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraBadDiscardLogfileKeyword(string  text, BadDiscardLogfile kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraBadDiscardLogfileKeyword(BadDiscardLogfile kind)
		{
			return OraEmit.Instance.BadDiscardLogfileKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.BadDiscardLogfileKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraBadDiscardLogfileKeyword>
		{
			protected override OraBadDiscardLogfileKeyword CreateObject(SerializerContext ctx)
			{
				return new OraBadDiscardLogfileKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781008936L;
	}

	/// <summary>
	/// Node for the BeginningEnd keyword kind.
	/// </summary>
	public class OraBeginningEndKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraBeginningEndKeyword(){}

		internal OraBeginningEndKeyword(BeginningEnd kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraBeginningEndKeyword(string  text, BeginningEnd kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraBeginningEndKeyword(BeginningEnd kind)
		{
			return OraEmit.Instance.BeginningEndKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.BeginningEndKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraBeginningEndKeyword>
		{
			protected override OraBeginningEndKeyword CreateObject(SerializerContext ctx)
			{
				return new OraBeginningEndKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781009041L;
	}

	/// <summary>
	/// Node for a BLOB/CLOB keyword.
	/// </summary>
	public class OraBlobClobKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 /// <summary>
		 /// This is private, so only the nested Serializer creates empty instances.
		 /// </summary>
		 private OraBlobClobKeyword(){}

		internal OraBlobClobKeyword(BlobClob kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraBlobClobKeyword(string  text, BlobClob kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraBlobClobKeyword(BlobClob kind)
		{
			return OraEmit.Instance.BlobClobKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.BlobClobKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraBlobClobKeyword>
		{
			protected override OraBlobClobKeyword CreateObject(SerializerContext ctx)
			{
				return new OraBlobClobKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781009174L;
	}

	/// <summary>
	/// Node for the BytesCharacters keyword kind.
	/// </summary>
	public class OraBytesCharactersKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraBytesCharactersKeyword(){}

		internal OraBytesCharactersKeyword(BytesCharacters kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraBytesCharactersKeyword(string  text, BytesCharacters kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraBytesCharactersKeyword(BytesCharacters kind)
		{
			return OraEmit.Instance.BytesCharactersKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.BytesCharactersKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraBytesCharactersKeyword>
		{
			protected override OraBytesCharactersKeyword CreateObject(SerializerContext ctx)
			{
				return new OraBytesCharactersKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781009297L;
	}

	/// <summary>
	/// Node for a CACHE/NOCACHE keyword.
	/// </summary>
	public class OraCacheNoCacheKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 protected OraCacheNoCacheKeyword(){}

		internal OraCacheNoCacheKeyword(CacheNoCache kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraCacheNoCacheKeyword(string  text, CacheNoCache kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraCacheNoCacheKeyword(CacheNoCache kind)
		{
			return OraEmit.Instance.CacheNoCacheKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.CacheNoCacheKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCacheNoCacheKeyword>
		{
			protected override OraCacheNoCacheKeyword CreateObject(SerializerContext ctx)
			{
				return new OraCacheNoCacheKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781009448L;
	}

	/// <summary>
	/// Node for the CDeclarationProperty keyword kind.
	/// </summary>
	public class OraCDeclarationPropertyKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 /// <summary>
		 /// This is private, so only the nested Serializer creates empty instances.
		 /// </summary>
		 private OraCDeclarationPropertyKeyword(){}

		internal OraCDeclarationPropertyKeyword(CDeclarationProperty kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraCDeclarationPropertyKeyword(string  text, CDeclarationProperty kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraCDeclarationPropertyKeyword(CDeclarationProperty kind)
		{
			return OraEmit.Instance.CDeclarationPropertyKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.CDeclarationPropertyKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCDeclarationPropertyKeyword>
		{
			protected override OraCDeclarationPropertyKeyword CreateObject(SerializerContext ctx)
			{
				return new OraCDeclarationPropertyKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781009597L;
	}

	/// <summary>
	/// Node for the CharactersetLanguageTerritory keyword kind.
	/// </summary>
	public class OraCharactersetLanguageTerritoryKeyword : OraKeyword, IUnfixedAtom
	{
		private static readonly Nil InitToken = OraLanguageServices.InitToken;
		static private readonly int nodeIndex = Atom.GetNodeIndex();
		
		 /// <summary>
		 /// This is private, so only the nested Serializer creates empty instances.
		 /// </summary>
		 private OraCharactersetLanguageTerritoryKeyword(){}

		internal OraCharactersetLanguageTerritoryKeyword(CharactersetLanguageTerritory kind, ref EmitMetadata md) : base ((Keyword)kind, ref md)
		{ 
		}
 
		internal OraCharactersetLanguageTerritoryKeyword(string  text, CharactersetLanguageTerritory kind , ref AtomMetadata md) :
			base(text, (Keyword)kind, ref md)
		{
		}


		/// <summary>
		/// Used to implicit cast the kind and return the token.
		/// </summary>
		public static implicit operator OraCharactersetLanguageTerritoryKeyword(CharactersetLanguageTerritory kind)
		{
			return OraEmit.Instance.CharactersetLanguageTerritoryKeyword( kind);
		}
		
		[ExcludeFromCodeCoverage()]
		protected override int AstType {
			get {return OraConstants.CharactersetLanguageTerritoryKeyword;}
		}

		/// <summary>
		/// Implement the NodeIndex property.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int NodeIndex
		{
			get {return nodeIndex;}
		}

		/// <summary>
		/// This class is in charge to serialize this kind of object
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		protected class Serializer : Atom.Serializer<OraCharactersetLanguageTerritoryKeyword>
		{
			protected override OraCharactersetLanguageTerritoryKeyword CreateObject(SerializerContext ctx)
			{
				return new OraCharactersetLanguageTerritoryKeyword();
			}

			public override long Key
			{
				// This key must stay unique and stable across serialized data.
				get { return uniqueKey; }
			}
		}
		//This unique key identify this kind on the * serialization classes. Changing it may 
		//affect the serialization compatibility.
		private const long uniqueKey = 639276723781009758L;
	}

}
