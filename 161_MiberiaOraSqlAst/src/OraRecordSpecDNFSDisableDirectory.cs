/*
 * Defines a syntax-tree node whose single member is a keyword, with its factory, serializer and
 * builder. Constructors that take the keyword throw if it is null, except the filler overload used
 * when deserializing. Error-node constructors leave the keyword unset. Copy and Replace create new
 * nodes through OraEmit, and the Builder either copies an origin node or emits a new node from its
 * keyword.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;

namespace Miberia.Ora.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraRecordSpecDNFSDisableDirectory : OraRecordSpecItem
	{
		public readonly OraDNFSDisableDirectoryKeyword Keyword;
		public const string NodeName = "RecordSpecDNFSDisableDirectory";

		/// <summary>
		/// Filled on the first read of the Factory property and reused after that.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned by Serializer.Key to match serialized data to this node type, so it must stay
		/// fixed and unique.
		/// </summary>
		const long uniqueKey = 639276723778499063L;

		/// <summary>
		/// Validation happens inside the constructor initializer, so a null keyword throws before
		/// the field is assigned.
		/// </summary>
		internal OraRecordSpecDNFSDisableDirectory( 
			OraDNFSDisableDirectoryKeyword keyword ) 
			: this( MemberValidation(keyword) ? keyword : null, 0)
		{
		}

		private static bool MemberValidation(
			OraDNFSDisableDirectoryKeyword keyword)
		{
			// Only one member is checked, so "Keyword" is the only parameter name that can be
			// reported.
			string parameterName = (keyword == null ? "Keyword" : null);
			if (parameterName != null)
			{
				throw new System.ArgumentNullException(parameterName, "OraRecordSpecDNFSDisableDirectory must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The filler argument picks this overload, which stores the keyword without validation.
		/// The serializer relies on it.
		/// </summary>
		protected OraRecordSpecDNFSDisableDirectory(
			OraDNFSDisableDirectoryKeyword keyword, int __filler) : 
				base(0)
		{
			this.Keyword = keyword;
		}

		internal OraRecordSpecDNFSDisableDirectory(
			OraDNFSDisableDirectoryKeyword keyword, 
			ref LocationInfo locationInfo ) 
			: this( ref locationInfo, MemberValidation(keyword) ? keyword : null)
		{
		}

		protected OraRecordSpecDNFSDisableDirectory(
			ref LocationInfo locationInfo,
			OraDNFSDisableDirectoryKeyword keyword) 
			: base(ref locationInfo, false)
		{
			this.Keyword = keyword;
		}

		/// <summary>
		/// This constructor and the error-node constructors below leave Keyword null.
		/// </summary>
		protected OraRecordSpecDNFSDisableDirectory(
			ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}

		protected internal OraRecordSpecDNFSDisableDirectory(
			Sequence<PlainAtom> text) 
			: base(text)
		{
		}

		protected internal OraRecordSpecDNFSDisableDirectory(
			ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
		}

		protected OraRecordSpecDNFSDisableDirectory(PlainAtom node) : base(node) 
		{
		}
		#region Compound members
		protected override int AstType
		{
			get
			{
				return OraConstants.RecordSpecDNFSDisableDirectory;
			}
		}

		/// <summary>
		/// Only index 0 is valid, matching a SlotCount of 1. Any other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch(index)
			{
				case 0: return slot.Fill(Keyword);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		public new static Factory<OraRecordSpecDNFSDisableDirectory, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());  
			}
		}

		/// <summary>
		/// Passing null, the default, keeps the current keyword. For example, Copy() yields a new
		/// node with the same keyword that is still tracked through trackerTokenSource.
		/// </summary>
		public OraRecordSpecDNFSDisableDirectory Copy(
			OraDNFSDisableDirectoryKeyword keyword = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraRecordSpecDNFSDisableDirectory copy = OraEmit.Instance.CreateRecordSpecDNFSDisableDirectory(
				keyword == null ? this.Keyword : keyword);

			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The replacer context may return a different keyword. The emitter builds the resulting
		/// node.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRecordSpecDNFSDisableDirectory(
				ctx.Apply<OraDNFSDisableDirectoryKeyword>(this.Keyword));
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRecordSpecDNFSDisableDirectory, Builder>
		{
			protected override OraRecordSpecDNFSDisableDirectory CreateErrorNode(ref LocationInfo location)
			{
				return new OraRecordSpecDNFSDisableDirectory(ref location);
			}

			protected override OraRecordSpecDNFSDisableDirectory CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRecordSpecDNFSDisableDirectory(text);
			}

			public override Builder CreateBuilder(OraRecordSpecDNFSDisableDirectory node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRecordSpecDNFSDisableDirectory>
		{
			public override long Key { get {return OraRecordSpecDNFSDisableDirectory.uniqueKey;} }

			/// <summary>
			/// Writes exactly one child, which CreateObject reads back with a single ctx.Read cast
			/// to the keyword type.
			/// </summary>
			protected override void WriteChildren(OraRecordSpecDNFSDisableDirectory node, SerializerContext ctx)
			{
				ctx.Write<OraDNFSDisableDirectoryKeyword>(node.Keyword);
			}

			protected override OraRecordSpecDNFSDisableDirectory CreateObject(SerializerContext ctx)
			{
				return new OraRecordSpecDNFSDisableDirectory(
					(OraDNFSDisableDirectoryKeyword)ctx.Read(),
					0);
			}

		}

		/// <summary>
		/// Builder class for <see cref="OraRecordSpecDNFSDisableDirectory"/> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRecordSpecDNFSDisableDirectory>
		{
			OraDNFSDisableDirectoryKeyword keyword;

			/// <summary>
			/// With an origin, the builder starts from its keyword. Otherwise the keyword stays
			/// null until it is set.
			/// </summary>
			public Builder(OraRecordSpecDNFSDisableDirectory origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.keyword = origin.Keyword;
				}
			}

			public override int TypeId 
			{
				get
				{
					return OraConstants.RecordSpecDNFSDisableDirectory;
				}
			}

			public OraDNFSDisableDirectoryKeyword Keyword
			{
				get 
				{
					return keyword;
				}
				set 
				{
					// A null keyword is allowed when an origin exists, because BuildImpl then
					// passes null to Copy, which keeps the origin's keyword. For example, setting
					// Keyword to null on a builder made from a node whose keyword is K still
					// builds a node with K.
					if(this.Origin == null && value == null)
					{
						throw new System.ArgumentNullException("value", "Keyword value can't be null.");
					}
					this.keyword = value;
					SetModified();
				}
			}

			/// <summary>
			/// Without an origin, any ArgumentNullException thrown while emitting, such as for an
			/// unset keyword, is rethrown through GetMissingMemberException.
			/// </summary>
			protected override OraRecordSpecDNFSDisableDirectory BuildImpl()
			{
				if(Origin != null)
				{
					OraRecordSpecDNFSDisableDirectory origin = this.Origin;
					return origin.Copy(
						this.keyword,
						this.CopyTrackerToken);
				}
				else
				{
					try
					{
						OraEmit emitter = OraEmit.Instance;
						return emitter.RecordSpecDNFSDisableDirectory(
							 this.keyword);
					}
					catch(System.ArgumentNullException nae)
					{
						throw this.GetMissingMemberException(nae);
					}
				}
			}
		}

	}

}
