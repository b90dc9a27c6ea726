using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
#pragma warning disable CS0108, CS8424

namespace Miberia.Sybase.Sql.Ast
{
	/// <summary>
	/// Sybase INTO clause: adds local, temporary and table keywords after the inherited into
	/// keyword and argument list.
	/// </summary>
	public class SyInto : SqlInto
	{
		/// <summary>The name of this node kind ('Into').</summary>
		public new const string NodeName = "Into";

		/// <summary>
		/// The After attributes chain the keyword order Into, Local, Temporary, Table; GetSlot and
		/// the serializer use the same order.
		/// </summary>
		[After(nameof(Into))]
		public readonly SqlKeyword Local;
		[After(nameof(Local))]
		public readonly SqlKeyword Temporary;
		[After(nameof(Temporary))]
		public readonly SqlKeyword Table;
		/// <summary>Static constructor for the node. Used during deserialization to ensure that any static 
		/// state of the node is initialized before use.
		/// Static state should be considered transient -- any node references inside it will not be saved.</summary>
		private static readonly Nil InitToken;

		private static NodeFactory factory;
		/// <summary>
		/// Serializer key for this node type; it must stay fixed and unique, or stored trees can no
		/// longer be read back.
		/// </summary>
		private const long uniqueKey = 639276723919734148L;

		[ExcludeFromCodeCoverage]
		internal SyInto(SqlKeyword into, SqlKeyword local, SqlKeyword temporary, SqlKeyword table, Sequence<SqlArgumentBase, SqlComma> arguments) : this(MemberValidation(into, local, temporary, table, arguments) ? into : null, local, temporary, table, arguments, 0) {}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(SqlKeyword into, SqlKeyword local, SqlKeyword temporary, SqlKeyword table, Sequence<SqlArgumentBase, SqlComma> arguments)
		{
			// Checked in declaration order, so only the first null member is reported.
			var missing = 
				into == null ? "Into" :
				local == null ? "Local" :
				temporary == null ? "Temporary" :
				table == null ? "Table" :
				arguments == null ? "Arguments" :
				null;
			
			if (missing != null)
				throw new ArgumentNullException(missing, "SyInto must not contain null members.");
			return true;
		}

		/// <summary>Callers with no node agreement must use SyEmit.Instance to create a new instance.</summary>
		/// <param name="into"></param>
		/// <param name="local"></param>
		/// <param name="temporary"></param>
		/// <param name="table"></param>
		/// <param name="arguments">Syntax argument (zero, one of many)</param>
		/// <param name="__filler">Unused. Enables overloading.</param>
		[ExcludeFromCodeCoverage]
		protected SyInto (SqlKeyword into, SqlKeyword local, SqlKeyword temporary, SqlKeyword table, Sequence<SqlArgumentBase, SqlComma> arguments, int __filler) : base(into, arguments, 0)
		{
			
			// Reading the static field forces the static constructor to run before the instance is
			// used, including during deserialization.
			_ = InitToken;
			Local = local;
			Temporary = temporary;
			Table = table;
		}

		[ExcludeFromCodeCoverage]
		internal SyInto(SqlKeyword into, SqlKeyword local, SqlKeyword temporary, SqlKeyword table, Sequence<SqlArgumentBase, SqlComma> arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(into, local, temporary, table, arguments) ? into : null, local, temporary, table, arguments) {}

		/// <summary>Callers with node agreement use CompoundNode.Create or SyLexer token callbacks.</summary>
		/// <param name="locationInfo">Mandatory. Must be a lexer token; Location.Nowhere is allowed for CompoundNode and error node slots</param>
		/// <param name="into"></param>
		/// <param name="local"></param>
		/// <param name="temporary"></param>
		/// <param name="table"></param>
		/// <param name="arguments">Syntax argument (zero, one of many)</param>
		[ExcludeFromCodeCoverage]
		protected SyInto (ref LocationInfo locationInfo, SqlKeyword into, SqlKeyword local, SqlKeyword temporary, SqlKeyword table, Sequence<SqlArgumentBase, SqlComma> arguments) : base(ref locationInfo, into, arguments)
		{
			
			_ = InitToken;
			Local = local;
			Temporary = temporary;
			Table = table;
		}

		/// <summary>For error node creation.</summary>
		/// <param name="locationInfo"></param>
		/// <param name="isError">Unused. Please set to true.</param>
		[ExcludeFromCodeCoverage]
		protected SyInto ( ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected internal SyInto (Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		/// <summary>Empty array as child. Only use to create temporary parent (e.g. lexer instruction) nodes.</summary>
		/// <param name="locationInfo">Must be a lexer token.</param>
		[ExcludeFromCodeCoverage]
		protected internal SyInto (ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected SyInto(PlainAtom node) : base(node) {_ = InitToken;}

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { 
				return SyConstants.Into;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			switch (index) {
				case  0: return slot.Fill(Into);
				case  1: return slot.Fill(Local);
				case  2: return slot.Fill(Temporary);
				case  3: return slot.Fill(Table);
				// The argument sequence fills the slot itself through the ref, rather than through
				// slot.Fill, unlike the keyword slots.
				case  4: return Arguments.Fill (ref slot);
			}
			// Only indexes 0 to 4 exist, matching SlotCount of 5.
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 5;
			}
		}
 
		// Creates a factory object that one can use to create nodes of this class and its related builders.
		[ExcludeFromCodeCoverage]
		public new static Factory<SyInto, Builder> Factory { 
			// Lazily created and cached; hides the base factory so it builds SyInto nodes and
			// their builders.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		public new SyInto Copy (Sequence<SqlArgumentBase, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null arguments parameter keeps the current list, so passing null cannot clear the
			// arguments.
			SyInto res = SyEmit.Instance.CreateInto(Into, Local, Temporary, Table, arguments ?? Arguments);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child, including the argument list, is passed through the replacer before the
			// node is rebuilt.
			return SyEmit.Instance.CreateInto(ctx.Apply(Into),ctx.Apply(Local),ctx.Apply(Temporary),ctx.Apply(Table),ctx.Apply(Arguments));
		}
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return SyLanguageServices.Instance; } }

		static SyInto()
		{
			// Reading the language-services token ties this node's static setup to the Sybase
			// language services being initialized.
			InitToken = SyLanguageServices.InitToken;
		}

		// used by the overriden Factory property
		[ExcludeFromCodeCoverage]
		new class NodeFactory : Factory<SyInto, Builder>
		{
			/// <summary>Abstract method, creates an error node.</summary>
			[ExcludeFromCodeCoverage]
			protected override SyInto CreateErrorNode(ref LocationInfo location)
			{
				return new SyInto (ref location);
			}
			/// <summary>Abstract method, creates a node similar to this, but based on provided parameters.</summary>
			[ExcludeFromCodeCoverage]
			protected override SyInto CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SyInto (text);
			}
			/// <summary>Abstract method. Casts the provided object to a T_Compound.</summary>
			[ExcludeFromCodeCoverage]
			public override Builder CreateBuilder(SyInto node)
			{
				return new Builder((SyInto)node);
			}
		}

		/// <summary>Defines how this type moves its values as a delegate (efficient serialization). </summary>
		/// <remarks>Abstract types use SerializableAttribute to compute a set of subtypes with delegates.</remarks>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		new internal class Serializer : CompoundSerializer<SyInto> {
			/// <summary>Uniquely identifies the type this serializer can process.</summary>
			/// <remarks>Abstract types use SerializableAttribute to compute a set of subtypes with delegates.</remarks>
			public override long Key { get { return uniqueKey; } }

			/// <summary>Serializes an instance of <see cref="SyInto"/> that belongs to an immutable link structure with parent pointers.</summary>
			protected override void WriteChildren(SyInto node, SerializerContext ctx)
			{
				// The write order here fixes the read order in CreateObject: four keywords, then
				// the argument sequence.
				ctx.Write(node.Into);
				ctx.Write(node.Local);
				ctx.Write(node.Temporary);
				ctx.Write(node.Table);
				node.Arguments.Serialize(ctx);
			}
			/// <summary>Deserializes an instance of <see cref="SyInto"/> that belongs to an immutable link structure with parent pointers.</summary>
			protected override SyInto CreateObject (SerializerContext ctx)
			{
				// Argument evaluation in C# runs left to right, so the four reads get the keywords
				// in the order they were written.
				return new SyInto((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Sequence<SqlArgumentBase, SqlComma>.Read(ctx),
                    0
                );
			}
		}


		/// <summary>Defines an construction type that populates fields of a <see cref="SyInto"/> before instantiation.</summary>
		[ExcludeFromCodeCoverage]
		new public class Builder : CompoundBuilder<SyInto>
		{
			/// <summary>
			/// Seeds the builder with the origin's arguments, so a build that changes nothing keeps
			/// the original list.
			/// </summary>
			public Builder(SyInto origin = null)  : base(origin) {
				if (origin != null) {
					arguments = origin.Arguments;
				}
			}

			/// <summary>Abstract method. Translates a syntax kind to `SyConstants` constant.</summary>
			public override int TypeId {
				get {
					return SyConstants.Into;
				}
			}
			/// <summary>
			/// The sequence builder is created on first use from the current arguments and cached
			/// until Arguments is set again.
			/// </summary>
			public SequenceBuilder<SqlArgumentBase, SqlComma> ArgumentsBuilder { get { return argumentsBuilder ?? (argumentsBuilder = CreateSequenceBuilder(arguments)); } }
			new public Sequence<SqlArgumentBase, SqlComma> Arguments { 
				get { return arguments; }
				set {
					arguments = value;
					SetModified();
					// Drops the cached sequence builder so a later build uses the newly set list,
					// not stale builder state.
					argumentsBuilder = null;
				}
			}
			Sequence<SqlArgumentBase, SqlComma> arguments;
			SequenceBuilder<SqlArgumentBase, SqlComma> argumentsBuilder;

			/// <summary>Abstract method. Creates an instance of <see cref="SyInto"/>.</summary>
			protected override SyInto BuildImpl()
			{
				if (Origin != null) {
					// An active sequence builder takes priority over the plain arguments field.
					return Origin.Copy (argumentsBuilder?.Build() ?? arguments, CopyTrackerToken);
				} else {
					try {
						// Without an origin only arguments and comments are supplied; the factory
						// provides the keyword members.
						return SyEmit.Instance.Into ( argumentsBuilder?.Build() ?? arguments, Comments);
					} catch (ArgumentNullException x) {
						throw GetMissingMemberException(x);
					}
				}
			}
		}
	}
}
