/*
 * Defines three syntax tree node classes for record-spec items: a preprocessor clause, a
 * string-size clause and a byte-order clause. Each class stores its children in readonly fields
 * and validates them for null on construction. It exposes the children by slot index for tree
 * walkers, and can be copied, rewritten through a ReplacerContext, serialized, or edited through a
 * nested Builder. Serialization writes children in slot order and reads them back in the same
 * order through an unvalidated constructor. Each Builder keeps only the members its class's Copy
 * method accepts. BuildImpl either copies the origin node or asks OraEmit to emit a new one.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This class represents the node type OraRescordSpecItem
	/// </summary>
	public class OraRecordSpecPreprocessor : OraRecordSpecItem
	{
		/// <summary>
		/// Returns the Preprocessor member.
		/// </summary>
		public readonly OraKeyword Preprocessor;

		/// <summary>
		/// Returns the Directory member.
		/// </summary>
		public readonly Option<OraNameColon> Directory;

		/// <summary>
		/// Returns the Name member.
		/// </summary>
		public readonly SqlLiteral Name;
		public const string NodeName = "RecordSpecPreprocessor";
		/// <summary>
		/// Created by the Factory property on its first read and reused on every later read.
		/// </summary>
		private static NodeFactory factory;
		/// <summary>
		/// Returned as this class's serializer Key. Each class in this file has its own value, so
		/// this one must stay distinct and unchanged for written data to be read back as this node
		/// type.
		/// </summary>
		private const long uniqueKey = 639276723778506653L;

		/// <summary>
		/// Validating constructor. The ternary in the chained call runs MemberValidation before any
		/// field is assigned, so a null Preprocessor or Name throws instead of yielding a
		/// half-filled node. The trailing 0 selects the protected overload that stores the fields.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecPreprocessor(OraKeyword preprocessor, Option<OraNameColon> directory, SqlLiteral name)
		: this(MemberValidation(preprocessor, name) ? preprocessor : null, directory, name, 0)
		{
		}
		/// <summary>
		/// Checks members in declaration order and reports only the first null one; with both null,
		/// the exception names Preprocessor. Directory is an Option and is never checked. Returning
		/// true lets the call sit inside a constructor-initializer expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword preprocessor, SqlLiteral name)
		{
			string notNullParameterName = null;
			if (preprocessor == null) notNullParameterName = "Preprocessor";
			else if (name == null) notNullParameterName = "Name";
			if (notNullParameterName != null)
				throw new System.ArgumentNullException(notNullParameterName, "OraRecordSpecPreprocessor must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the members without any checks; the int only separates this signature from the
		/// validating one. The serializer's CreateObject calls it directly, so deserialized nodes
		/// bypass MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRecordSpecPreprocessor(OraKeyword preprocessor, Option<OraNameColon> directory, SqlLiteral name, int __filler)
			: base(0)
		{
			Preprocessor = preprocessor;
			Directory = directory;
			Name = name;
		}

		/// <summary>
		/// Same validation as the locationless constructor, but the source location is forwarded to
		/// the base class.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecPreprocessor(OraKeyword preprocessor, Option<OraNameColon> directory, SqlLiteral name, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(preprocessor, name) ? preprocessor : null, directory, name)
		{
		}
		/// <summary>
		/// Passes false as isError to the base class, so a node built here counts as a regular node
		/// with a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRecordSpecPreprocessor(ref LocationInfo locationInfo, OraKeyword preprocessor, Option<OraNameColon> directory, SqlLiteral name)
		: base(ref locationInfo, false)
		{
			Preprocessor = preprocessor;
			Directory = directory;
			Name = name;
		}
		/// <summary>
		/// Sets no members, so Preprocessor and Name stay null and Directory stays a default
		/// Option.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRecordSpecPreprocessor(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Used by NodeFactory.CreateErrorNode to wrap raw atoms. No member is assigned, so code
		/// reading an error node's children must expect nulls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRecordSpecPreprocessor(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		/// <summary>
		/// Error-node constructor: the base class receives true for isError, and every member stays
		/// unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRecordSpecPreprocessor(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRecordSpecPreprocessor(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.RecordSpecPreprocessor; } }

		/// <summary>
		/// Slot indexes follow field declaration order: 0 is Preprocessor, 1 is Directory and 2 is
		/// Name. Directory fills the slot itself through its Option. Any index outside 0 to 2
		/// throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Preprocessor);
				case 1: return Directory.Fill(ref slot);
				case 2: return slot.Fill(Name);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must equal the number of cases GetSlot handles; raising it without a matching case would
		/// make walkers hit the ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraRecordSpecPreprocessor, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// A null argument keeps the current value. directory is a nullable Option so that null
		/// (keep) differs from an empty Option (clear the directory). Preprocessor cannot be
		/// replaced here. For example, Copy(name: n) keeps Preprocessor and Directory and swaps in
		/// n. TrackCopy then records the copy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecPreprocessor Copy(Option<OraNameColon>? directory = null, SqlLiteral name = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateRecordSpecPreprocessor(Preprocessor, directory == null ? Directory : directory.Value, name ?? Name);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Unlike Copy, this passes every child, Preprocessor included, through ctx.Apply before
		/// emitting the new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRecordSpecPreprocessor(ctx.Apply(Preprocessor), ctx.Apply(Directory), ctx.Apply(Name));
		}

		/// <summary>
		/// Builds error nodes through the constructors that leave members unassigned, and seeds a
		/// Builder from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRecordSpecPreprocessor, Builder>
		{
			protected override OraRecordSpecPreprocessor CreateErrorNode(ref LocationInfo location)
			{
				return new OraRecordSpecPreprocessor(ref location);
			}

			protected override OraRecordSpecPreprocessor CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRecordSpecPreprocessor(text);
			}

			public override Builder CreateBuilder(OraRecordSpecPreprocessor node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate so a MEF composition container can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRecordSpecPreprocessor>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Write order must match the read order in CreateObject exactly. The Option serializes
			/// itself, so an absent Directory still occupies its position.
			/// </summary>
			protected override void WriteChildren(OraRecordSpecPreprocessor node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Preprocessor);
				node.Directory.Serialize(ctx);
				ctx.Write(node.Name);
			}
			/// <summary>
			/// Reads in the order WriteChildren wrote; a mismatched order would fail at the casts.
			/// The filler constructor is used, so null children are not rejected here.
			/// </summary>
			protected override OraRecordSpecPreprocessor CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraRecordSpecPreprocessor((OraKeyword)ctx.Read(), Option<OraNameColon>.Read(ctx), (SqlLiteral)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRecordSpecPreprocessor>
		{
			/// <summary>
			/// Holds either a finished OraNameColon or a nested builder for it; BuildImpl prefers
			/// the builder's result.
			/// </summary>
			private Member<OraNameColon> directory;
			private SqlLiteral name;
			/// <summary>
			/// Directory is copied only when the origin has one, so an absent option leaves the
			/// member empty rather than holding null.
			/// </summary>
			public Builder(OraRecordSpecPreprocessor origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					if (origin.Directory.HasValue)
						directory.Value = origin.Directory.Value;
					name = origin.Name;
				}
			}

			public override int TypeId { get { return OraConstants.RecordSpecPreprocessor; } }
			public OraNameColon Directory
			{
				get { return directory.Value; }
				set { directory.SetValue(value, this); }
			}
			/// <summary>
			/// Hands out a nested builder kept inside the directory member, so edits made to it are
			/// picked up when this builder builds.
			/// </summary>
			public TBuilder GetDirectoryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraNameColon where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref directory);
			}
			public OraNameColon.Builder GetDirectoryBuilder()
			{
				return GetDirectoryBuilder<OraNameColon, OraNameColon.Builder>(OraNameColon.Factory);
			}
			public void SetDirectoryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraNameColon
			{
				directory.SetBuilder(builder, this);
			}
			/// <summary>
			/// The static lambda returns a ref to the directory field, letting the proxy read and
			/// write this builder's member in place.
			/// </summary>
			public MemberProxy<OraNameColon> GetDirectorySlot()
			{
				return CreateMemberProxy<Builder, OraNameColon>(this, static (Builder builder) => ref builder.directory);
			}
			public SqlLiteral Name
			{
				get { return name; }
				// Null is rejected only when there is no origin. With an origin, a null name makes
				// Copy fall back to the origin's Name.
				set
				{
					if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Name value can't be null.");
					name = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, the node is copied: a nested Directory builder's result wins over a
			/// stored value. Without an origin, OraEmit builds a fresh node with the collected
			/// Comments. Its ArgumentNullException for an unset Name becomes a missing-member
			/// exception.
			/// </summary>
			protected override OraRecordSpecPreprocessor BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(Option.New(directory.Builder?.Build() ?? directory.Value), name, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.RecordSpecPreprocessor(name, directory.Builder?.Build() ?? directory.Value, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
	/// <summary>
	/// This class represents the node type OraRescordSpecItem
	/// </summary>
	public class OraRecordSpecStringSize : OraRecordSpecItem
	{
		/// <summary>
		/// Returns the String member.
		/// </summary>
		public readonly SqlKeyword String;

		/// <summary>
		/// Returns the Sizes member.
		/// </summary>
		public readonly OraKeyword Sizes;

		/// <summary>
		/// Returns the Are member.
		/// </summary>
		public readonly SqlKeyword Are;

		/// <summary>
		/// Returns the In member.
		/// </summary>
		public readonly SqlKeyword In;

		/// <summary>
		/// Returns the Value member.
		/// </summary>
		public readonly OraBytesCharactersKeyword Value;
		/// <summary>
		/// Fixed node-type name string; the serializer identifies this class by uniqueKey instead.
		/// </summary>
		public const string NodeName = "RecordSpecStringSize";
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this class; it must differ from the other keys in this file.
		/// </summary>
		private const long uniqueKey = 639276723778508121L;

		/// <summary>
		/// Validating constructor: all five keywords are checked before the filler overload stores
		/// them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRecordSpecStringSize(SqlKeyword @string, OraKeyword sizes, SqlKeyword are, SqlKeyword @in, OraBytesCharactersKeyword value)
		: this(MemberValidation(@string, sizes, are, @in, value) ? @string : null, sizes, are, @in, value, 0)
		{
		}
		/// <summary>
		/// Reports the first null in the order String, Sizes, Are, In, Value. For example, a null
		/// Are and Value yields an exception naming Are.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword @string, OraKeyword sizes, SqlKeyword are, SqlKeyword @in, OraBytesCharactersKeyword value)
		{
			string notNullParameterName = null;
			if (@string == null) notNullParameterName = "String";
			else if (sizes == null) notNullParameterName = "Sizes";
			else if (are == null) notNullParameterName = "Are";
			else if (@in == null) notNullParameterName = "In";
			else if (value == null) notNullParameterName = "Value";
			if (notNullParameterName != null)
				throw new System.ArgumentNullException(notNullParameterName, "OraRecordSpecStringSize must not contain null members.");
			return true;
		}
		/// <summary>
		/// Unchecked store used by the validating constructor and by deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRecordSpecStringSize(SqlKeyword @string, OraKeyword sizes, SqlKeyword are, SqlKeyword @in, OraBytesCharactersKeyword value, int __filler)
			: base(0)
		{
			String = @string;
			Sizes = sizes;
			Are = are;
			In = @in;
			Value = value;
		}

		[ExcludeFromCodeCoverage]
		internal OraRecordSpecStringSize(SqlKeyword @string, OraKeyword sizes, SqlKeyword are, SqlKeyword @in, OraBytesCharactersKeyword value, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(@string, sizes, are, @in, value) ? @string : null, sizes, are, @in, value)
		{
		}
		/// <summary>
		/// Regular located node; false marks it as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRecordSpecStringSize(ref LocationInfo locationInfo, SqlKeyword @string, OraKeyword sizes, SqlKeyword are, SqlKeyword @in, OraBytesCharactersKeyword value)
		: base(ref locationInfo, false)
		{
			String = @string;
			Sizes = sizes;
			Are = are;
			In = @in;
			Value = value;
		}
		[ExcludeFromCodeCoverage]
		protected OraRecordSpecStringSize(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node over raw atoms; all five members remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRecordSpecStringSize(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraRecordSpecStringSize(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRecordSpecStringSize(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.RecordSpecStringSize; } }

		/// <summary>
		/// Slots 0 to 4 map in declaration order from String to Value; anything else throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(String);
				case 1: return slot.Fill(Sizes);
				case 2: return slot.Fill(Are);
				case 3: return slot.Fill(In);
				case 4: return slot.Fill(Value);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 5; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraRecordSpecStringSize, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Only Value can be replaced; the four fixed keywords are always reused from this node,
		/// and a null value keeps the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRecordSpecStringSize Copy(OraBytesCharactersKeyword value = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateRecordSpecStringSize(String, Sizes, Are, In, value ?? Value);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Rewrites all five children through ctx, not just Value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRecordSpecStringSize(ctx.Apply(String), ctx.Apply(Sizes), ctx.Apply(Are), ctx.Apply(In), ctx.Apply(Value));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRecordSpecStringSize, Builder>
		{
			protected override OraRecordSpecStringSize CreateErrorNode(ref LocationInfo location)
			{
				return new OraRecordSpecStringSize(ref location);
			}

			protected override OraRecordSpecStringSize CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRecordSpecStringSize(text);
			}

			public override Builder CreateBuilder(OraRecordSpecStringSize node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRecordSpecStringSize>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Five plain writes whose order CreateObject must mirror.
			/// </summary>
			protected override void WriteChildren(OraRecordSpecStringSize node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.String);
				ctx.Write(node.Sizes);
				ctx.Write(node.Are);
				ctx.Write(node.In);
				ctx.Write(node.Value);
			}
			/// <summary>
			/// Casts each value read to its member type in write order, then uses the unvalidated
			/// constructor.
			/// </summary>
			protected override OraRecordSpecStringSize CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraRecordSpecStringSize((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraBytesCharactersKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRecordSpecStringSize>
		{
			/// <summary>
			/// The only editable member; the other keywords come from the origin or from OraEmit.
			/// </summary>
			private OraBytesCharactersKeyword value;
			public Builder(OraRecordSpecStringSize origin = null) : base(origin)
			{
				if (origin != null)
				{
					value = origin.Value;
				}
			}

			public override int TypeId { get { return OraConstants.RecordSpecStringSize; } }
			public OraBytesCharactersKeyword Value
			{
				get { return value; }
				// As with the other builders, null is accepted only when there is an origin; Copy
				// then keeps the origin's Value.
				set
				{
					if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Value value can't be null.");
					this.value = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, this copies it with the current value. Otherwise OraEmit builds the
			/// node from Value and Comments, and a missing Value surfaces as a missing-member
			/// exception.
			/// </summary>
			protected override OraRecordSpecStringSize BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(value, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.RecordSpecStringSize(value, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
	/// <summary>
	/// This class represents the node type OraRescordSpecItem
	/// </summary>
	public class OraRecoredSpecByteorder : OraRecordSpecItem
	{
		/// <summary>
		/// Returns the Byteordermark member.
		/// </summary>
		public readonly OraKeyword Byteordermark;

		/// <summary>
		/// Returns the Keyword member.
		/// </summary>
		public readonly OraCheckNocheckKeyword Keyword;
		public const string NodeName = "RecoredSpecByteorder";
		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this class; it must differ from the other two keys here.
		/// </summary>
		private const long uniqueKey = 639276723778509399L;

		/// <summary>
		/// Validates both keywords first, then delegates to the filler overload to store them.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraRecoredSpecByteorder(OraKeyword byteordermark, OraCheckNocheckKeyword keyword)
		: this(MemberValidation(byteordermark, keyword) ? byteordermark : null, keyword, 0)
		{
		}
		/// <summary>
		/// Reports Byteordermark if both are null, otherwise whichever one is missing.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword byteordermark, OraCheckNocheckKeyword keyword)
		{
			string notNullParameterName = null;
			if (byteordermark == null) notNullParameterName = "Byteordermark";
			else if (keyword == null) notNullParameterName = "Keyword";
			if (notNullParameterName != null)
				throw new System.ArgumentNullException(notNullParameterName, "OraRecoredSpecByteorder must not contain null members.");
			return true;
		}
		/// <summary>
		/// Unchecked store used by the validating constructor and by deserialization.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraRecoredSpecByteorder(OraKeyword byteordermark, OraCheckNocheckKeyword keyword, int __filler)
			: base(0)
		{
			Byteordermark = byteordermark;
			Keyword = keyword;
		}

		[ExcludeFromCodeCoverage]
		internal OraRecoredSpecByteorder(OraKeyword byteordermark, OraCheckNocheckKeyword keyword, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(byteordermark, keyword) ? byteordermark : null, keyword)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OraRecoredSpecByteorder(ref LocationInfo locationInfo, OraKeyword byteordermark, OraCheckNocheckKeyword keyword)
		: base(ref locationInfo, false)
		{
			Byteordermark = byteordermark;
			Keyword = keyword;
		}
		[ExcludeFromCodeCoverage]
		protected OraRecoredSpecByteorder(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node over raw atoms; both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraRecoredSpecByteorder(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		[ExcludeFromCodeCoverage]
		protected internal OraRecoredSpecByteorder(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraRecoredSpecByteorder(PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.RecoredSpecByteorder; } }

		/// <summary>
		/// Slot 0 is Byteordermark and slot 1 is Keyword; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Byteordermark);
				case 1: return slot.Fill(Keyword);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		[ExcludeFromCodeCoverage]
		public static Factory<OraRecoredSpecByteorder, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Byteordermark is always reused; a null keyword keeps the current Keyword.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraRecoredSpecByteorder Copy(OraCheckNocheckKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateRecoredSpecByteorder(Byteordermark, keyword ?? Keyword);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		/// <summary>
		/// Both children pass through ctx.Apply, so a replacer can also swap Byteordermark.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRecoredSpecByteorder(ctx.Apply(Byteordermark), ctx.Apply(Keyword));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRecoredSpecByteorder, Builder>
		{
			protected override OraRecoredSpecByteorder CreateErrorNode(ref LocationInfo location)
			{
				return new OraRecoredSpecByteorder(ref location);
			}

			protected override OraRecoredSpecByteorder CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRecoredSpecByteorder(text);
			}

			public override Builder CreateBuilder(OraRecoredSpecByteorder node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRecoredSpecByteorder>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Byteordermark then Keyword, the order CreateObject expects.
			/// </summary>
			protected override void WriteChildren(OraRecoredSpecByteorder node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Byteordermark);
				ctx.Write(node.Keyword);
			}
			/// <summary>
			/// The casts must follow the written order, and no null check runs here.
			/// </summary>
			protected override OraRecoredSpecByteorder CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraRecoredSpecByteorder((OraKeyword)ctx.Read(), (OraCheckNocheckKeyword)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRecoredSpecByteorder>
		{
			/// <summary>
			/// Only Keyword is editable, matching the parameter Copy accepts.
			/// </summary>
			private OraCheckNocheckKeyword keyword;
			public Builder(OraRecoredSpecByteorder origin = null) : base(origin)
			{
				if (origin != null)
				{
					keyword = origin.Keyword;
				}
			}

			public override int TypeId { get { return OraConstants.RecoredSpecByteorder; } }
			public OraCheckNocheckKeyword Keyword
			{
				get { return keyword; }
				// Null is refused only when there is no origin to fall back on.
				set
				{
					if (Origin == null && value == null) throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");
					keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// With an origin, this copies it with the current keyword. Otherwise OraEmit builds
			/// the node, and an unset Keyword is reported as a missing member.
			/// </summary>
			protected override OraRecoredSpecByteorder BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(keyword, CopyTrackerToken);
				try
				{
					return OraEmit.Instance.RecoredSpecByteorder(keyword, Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
