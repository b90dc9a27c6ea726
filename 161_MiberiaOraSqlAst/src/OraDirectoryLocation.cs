/*
 * Models a directory-location clause as an immutable syntax node: a keyword, an optional left
 * parenthesis, a comma-separated list of directory-location specifiers and an optional right
 * parenthesis. Nodes come from validating constructors, from the nested Serializer, or from the
 * nested Builder, which delegates to Copy or to OraEmit. Slot indexes 0 to 3 and the serializer's
 * write and read order follow the same child order, so the three must change together. The Builder
 * keeps parentheses as nullable flags and the list either as a sequence or as a lazily created
 * sequence builder.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
	[ExcludeFromCodeCoverage]
	public class OraDirectoryLocation : OraCompound
	{
		public const string NodeName = "DirectoryLocation";
		private static NodeFactory factory;
		/// <summary>
		/// Key that the serializer reports to identify this node type in a serialized stream; it
		/// must differ from every other node type's key.
		/// </summary>
		private const long uniqueKey = 639276723778884023L;
		
		public readonly SqlKeyword Location;
		public readonly Option<SqlPunctuator> Lpar;
		public readonly Sequence<OraDirectoryLocationSpecifier, SqlComma> DirectoryLocationSequence;
		public readonly Option<SqlPunctuator> Rpar;
		
		/// <summary>
		/// Validating entry point: MemberValidation throws before any field is set, and it returns
		/// true, so the ternary always passes location through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDirectoryLocation(SqlKeyword location, Option<SqlPunctuator> lpar, Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence, Option<SqlPunctuator> rpar) : this(MemberValidation(location, directoryLocationSequence) ? location : null, lpar, directoryLocationSequence, rpar, 0)
		{
		}

		/// <summary>
		/// Reports only the first null required member, checked in declaration order: if both are
		/// null, the exception names "Location". The parentheses are Option values and are never
		/// checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword location, Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence)
		{
			string nullMember = location == null ? "Location" :
			 directoryLocationSequence == null ? "DirectoryLocationSequence" :
			 default(string);
			if (nullMember != default(string))
				throw new System.ArgumentNullException(nullMember, "OraDirectoryLocation must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the members without validation; the filler argument only tells this overload
		/// apart from the validating one. The serializer's CreateObject uses it, so deserialized
		/// nodes skip null checks.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDirectoryLocation(SqlKeyword location, Option<SqlPunctuator> lpar, Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence, Option<SqlPunctuator> rpar, int __filler) : base(0)
		{
			this.Location = location;
			this.Lpar = lpar;
			this.DirectoryLocationSequence = directoryLocationSequence;
			this.Rpar = rpar;
		}
		
		/// <summary>
		/// Same validation as the first constructor, but the node also records source position
		/// information.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDirectoryLocation(SqlKeyword location, Option<SqlPunctuator> lpar, Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(location, directoryLocationSequence) ? location : null, lpar, directoryLocationSequence, rpar)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraDirectoryLocation(ref LocationInfo locationInfo, SqlKeyword location, Option<SqlPunctuator> lpar, Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
		{
			this.Location = location;
			this.Lpar = lpar;
			this.DirectoryLocationSequence = directoryLocationSequence;
			this.Rpar = rpar;
		}
		
		/// <summary>
		/// Base for error nodes: no child is assigned, so all four members keep their default
		/// values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDirectoryLocation(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal OraDirectoryLocation(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Error node that covers only a source location; isError is forced to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDirectoryLocation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraDirectoryLocation(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.DirectoryLocation;
		
		/// <summary>
		/// Exposes the children to generic tree code by position: 0 Location, 1 Lpar, 2 the
		/// specifier list, 3 Rpar. Any other index throws, so SlotCount must stay at 4.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Location);
				case 1: return Lpar.Fill(ref slot);
				case 2: return DirectoryLocationSequence.Fill(ref slot);
				case 3: return Rpar.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 4;
		
		/// <summary>
		/// The factory is created on first access and then cached in a static field for every later
		/// call.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OraDirectoryLocation, OraDirectoryLocation.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		
		/// <summary>
		/// A null argument keeps the current child. For lpar, true inserts the standard left
		/// parenthesis and false removes it. For example, Copy(lpar: false) returns the same clause
		/// without "(". Location cannot be changed here, and the copy is registered through
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDirectoryLocation Copy(bool? lpar = null, Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateDirectoryLocation(Location, lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty) : Lpar, directoryLocationSequence ?? DirectoryLocationSequence, rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty) : Rpar);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		

		/// <summary>
		/// Rebuilds the node from each child after the replacer context has been applied to it, in
		/// slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateDirectoryLocation(ctx.Apply(Location), ctx.Apply(Lpar), ctx.Apply(DirectoryLocationSequence), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDirectoryLocation, OraDirectoryLocation.Builder>
		{
			protected override OraDirectoryLocation CreateErrorNode(ref LocationInfo location)
			{
				return new OraDirectoryLocation(ref location);
			}
			
			protected override OraDirectoryLocation CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraDirectoryLocation(text);
			}

			public override OraDirectoryLocation.Builder CreateBuilder(OraDirectoryLocation node)
			{
				return new OraDirectoryLocation.Builder(node);
			}
		}
	
		/// <summary>
		/// Registered through MEF as a serializer delegate. WriteChildren and CreateObject must
		/// handle Location, Lpar, the list and Rpar in exactly the same order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDirectoryLocation>
		{
			public override long Key => uniqueKey;
			protected override void WriteChildren(OraDirectoryLocation node, SerializerContext ctx)
			{
				ctx.Write(node.Location);
				node.Lpar.Serialize(ctx);
				SequenceExt.Serialize(node.DirectoryLocationSequence, ctx);
				node.Rpar.Serialize(ctx);
			}
			
			protected override OraDirectoryLocation CreateObject(SerializerContext ctx)
			{
				return new OraDirectoryLocation((SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<OraDirectoryLocationSpecifier, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDirectoryLocation>
		{
		
			private bool? lpar;
			private Sequence<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequence;
			private SequenceBuilder<OraDirectoryLocationSpecifier, SqlComma> directoryLocationSequenceBuilder;
			private bool? rpar;
		
			/// <summary>
			/// A parenthesis flag is set only when the origin has that parenthesis; otherwise it
			/// stays null, so Copy keeps the origin's empty option.
			/// </summary>
			public Builder(OraDirectoryLocation origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Lpar.HasValue)
					{
						this.lpar = origin.Lpar.HasValue;
					}
					this.directoryLocationSequence = origin.DirectoryLocationSequence;
					if (origin.Rpar.HasValue)
					{
						this.rpar = origin.Rpar.HasValue;
					}
				}
			}
			
			public override int TypeId => OraConstants.DirectoryLocation;
			
			public bool? Lpar
			{
				get => this.lpar;
				set
				{
					this.lpar = value;
					this.SetModified();
				}
			}
			
			/// <summary>
			/// Created on first access from the current sequence; from then on, edits made through
			/// it take precedence over the plain sequence when the node is built.
			/// </summary>
			public SequenceBuilder<OraDirectoryLocationSpecifier, SqlComma> DirectoryLocationSequenceBuilder
			{
				get
				{
					return this.directoryLocationSequenceBuilder ?? (this.directoryLocationSequenceBuilder = this.CreateSequenceBuilder(this.directoryLocationSequence));
				}
			}
			
			public Sequence<OraDirectoryLocationSpecifier, SqlComma> DirectoryLocationSequence
			{
				get => this.directoryLocationSequence;
				set
				{
					// Dropping the cached builder makes sure the newly assigned sequence is not
					// hidden by older builder edits.
					this.directoryLocationSequence = value;
					this.SetModified();
					this.directoryLocationSequenceBuilder = null;
				}
			}
			
			public bool? Rpar
			{
				get => this.rpar;
				set
				{
					this.rpar = value;
					this.SetModified();
				}
			}
		
			/// <summary>
			/// With an origin, the node is built through Copy, so null fields mean "unchanged".
			/// Without an origin, OraEmit builds a new node from the flags, the list and the
			/// comments, and a null-argument failure is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override OraDirectoryLocation BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.lpar, this.directoryLocationSequenceBuilder?.Build() ?? this.directoryLocationSequence, this.rpar, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.DirectoryLocation(this.lpar, this.directoryLocationSequenceBuilder?.Build() ?? this.directoryLocationSequence, this.rpar, this.Comments);
					}
					catch (System.ArgumentNullException ex)
					{
						throw this.GetMissingMemberException(ex);
					}
				}
			}
		}
	}
}
