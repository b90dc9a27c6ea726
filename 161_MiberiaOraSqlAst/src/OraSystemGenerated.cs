/*
 * Represents a unique specification made of the two keywords System and Generated, derived from
 * the ANSI SqlUniqueSpecification node. Unlike the other two node classes in this document, it
 * overrides Services to return the Oracle language services, and a static constructor reads
 * OraLanguageServices.InitToken so that type is initialized before this one is used. Constructors
 * follow the same validate-then-assign pattern, and GetSlot and the Serializer handle System then
 * Generated. The Builder has nothing to edit: it either copies its origin or asks OraEmit for a
 * new node carrying the collected comments.
 */
namespace Miberia.Ora.Sql.Ast
{
	public class OraSystemGenerated : Miberia.AnsiSql.AST.SqlUniqueSpecification
	{
		public readonly Miberia.AnsiSql.AST.SqlKeyword System;
		public readonly Miberia.AnsiSql.AST.SqlKeyword Generated;
		public const string NodeName = "SystemGenerated";
		/// <summary>
		/// Assigned once in the static constructor from OraLanguageServices.InitToken; every
		/// instance constructor reads it.
		/// </summary>
		private static readonly Zenletia.Common.Nil InitToken;
		
		/// <summary>
		/// MemberValidation returns true or throws, so system is always passed through; the check
		/// runs before chaining to the assigning constructor selected by the 0 filler.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSystemGenerated(Miberia.AnsiSql.AST.SqlKeyword system, Miberia.AnsiSql.AST.SqlKeyword generated) : this (OraSystemGenerated.MemberValidation(system, generated) ? system : default, generated, 0)
		{
		}
		/// <summary>
		/// Checks System before Generated and names the first null one; with both null the
		/// exception names System.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword system, Miberia.AnsiSql.AST.SqlKeyword generated)
		{
			string argName = system is null? nameof(System): generated is null? nameof(Generated) : null;
			if (argName != null)
			{
				throw new System.ArgumentNullException(argName, "OraSystemGenerated must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// Unvalidated; the int parameter only separates this overload from the internal
		/// two-argument one, and the serializer calls it directly.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSystemGenerated(Miberia.AnsiSql.AST.SqlKeyword system, Miberia.AnsiSql.AST.SqlKeyword generated, int __filler) : base (0)
		{
			var c = InitToken;
			this.System = system;
			this.Generated = generated;
		}

		/// <summary>
		/// Validates like the constructor above but keeps the given location, with the base error
		/// flag false.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraSystemGenerated(Miberia.AnsiSql.AST.SqlKeyword system, Miberia.AnsiSql.AST.SqlKeyword generated, ref Zenletia.Common.AST.LocationInfo locationInfo) 
			: this(ref locationInfo, OraSystemGenerated.MemberValidation(system, generated) ? system : default, generated)
		{
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSystemGenerated(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword system, Miberia.AnsiSql.AST.SqlKeyword generated) 
			: base(ref locationInfo, false)
		{
			var c = InitToken;
			this.System = system;
			this.Generated = generated;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSystemGenerated(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
			var c = InitToken;
		}
		/// <summary>
		/// The error-node constructors leave System and Generated null; NodeFactory uses the text
		/// and location forms.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSystemGenerated(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base (text)
		{
			var c = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraSystemGenerated(ref Zenletia.Common.AST.LocationInfo locationInfo) : base (ref locationInfo, true)
		{
			var c = InitToken;
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraSystemGenerated(Zenletia.Common.AST.PlainAtom node) : base(node) 
		{
			var c = InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.SystemGenerated;
			}
		}
		/// <summary>
		/// Index 0 is System and index 1 is Generated; any other index throws, matching SlotCount
		/// of 2.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(this.System);
				case 1: return slot.Fill(this.Generated);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}
		
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<OraSystemGenerated, Builder> Factory
		{
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Takes only a tracker source because there is no member to replace; the copy reuses both
		/// keywords and is recorded through TrackCopy.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraSystemGenerated Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraSystemGenerated result = Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateSystemGenerated(this.System, this.Generated);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Rebuilds the node from both keywords after the context has applied any replacement.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateSystemGenerated(ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(System), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Generated));
		}
		/// <summary>
		/// Reports the Oracle language services for this node, which derives from an ANSI node type
		/// rather than from OraCompound.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override Zenletia.Common.AST.LanguageServices Services
		{
			get
			{
				return Miberia.Ora.Sql.Ast.OraLanguageServices.Instance;
			}
		}

		/// <summary>
		/// Reading OraLanguageServices.InitToken runs that type's initialization before any
		/// OraSystemGenerated is created or its static members are used.
		/// </summary>
		static OraSystemGenerated()
		{
			InitToken = Miberia.Ora.Sql.Ast.OraLanguageServices.InitToken;
		}
		
		private class NodeFactory : Zenletia.Common.AST.Factory<OraSystemGenerated, Builder>
		{
			protected override OraSystemGenerated CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new OraSystemGenerated(ref location);
			}

			protected override OraSystemGenerated CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			{
				return new OraSystemGenerated(text);
			}

			public override Builder CreateBuilder(OraSystemGenerated node)
			{
				return new Builder(node);
			}
		}
		/// <summary>
		/// Writes System then Generated, and CreateObject reads them back in the same order through
		/// the unvalidated constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraSystemGenerated>
		{
			public override long Key { get { return uniqueKey; } }

			const long uniqueKey = 639276723780839625L;

			protected override void WriteChildren(OraSystemGenerated node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.System);
				ctx.Write(node.Generated);
			}

			protected override OraSystemGenerated CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraSystemGenerated(((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), ((Miberia.AnsiSql.AST.SqlKeyword)(ctx.Read())), 0);
			}
		}
		/// <summary>
		/// Has no editable members; it carries only comments and, when there is an origin, the
		/// copy-tracking token.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraSystemGenerated>
		{
			public Builder(OraSystemGenerated origin = null) : base (origin)
			{
			}
				
			public override int TypeId
			{
				get
				{
					return (OraConstants.SystemGenerated);
				}
			}
			/// <summary>
			/// With an origin it returns a tracked copy; otherwise OraEmit.SystemGenerated builds a
			/// node from the comments, and an ArgumentNullException is rethrown via
			/// GetMissingMemberException.
			/// </summary>
			protected override OraSystemGenerated BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.CopyTrackerToken);
				}
				try
				{
					return Miberia.Ora.Sql.Ast.OraEmit.Instance.SystemGenerated(this.Comments);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
		}
	}
}
