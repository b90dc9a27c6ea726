/*
 * Defines an immutable syntax-tree node whose single child is the Stdin keyword, with its factory,
 * serializer and builder. Internal constructors throw ArgumentNullException for a null Stdin,
 * while the serializer rebuilds nodes through a protected constructor that skips the check. Tree
 * walkers see Stdin as slot 0, the only slot. The builder holds no child of its own: with an
 * origin node it returns a tracked copy, and otherwise it asks PgEmit for a new node given only
 * the builder's comments.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Tools;
namespace Miberia.Pg.Sql.Ast
{	
	[ExcludeFromCodeCoverage]
	#nullable enable
	public class PgCopyFromStdin: PgCompound,IPgCopyFromOption
	#nullable restore
	{
		
		#region Public Members
		public readonly PgKeyword Stdin;
		public const string NodeName = "CopyFromStdin";
		#endregion
		
		#region Constructors
		/// <summary>
		/// The validation call in the initializer throws for null and otherwise returns true, so
		/// the conditional always passes stdin on.
		/// </summary>
		internal PgCopyFromStdin (PgKeyword stdin)
			:this(MemberValidation(stdin) ? stdin : null, 0)
		{}
		
		private static bool MemberValidation(PgKeyword stdin)
		{
#pragma warning disable 0162
			var memberName = stdin == null ? "Stdin" : null;
#pragma warning restore 0162
			if(memberName != null) throw new ArgumentNullException(memberName, $"{nameof(PgCopyFromStdin)} must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this unchecked overload from the internal one; the
		/// serializer's CreateObject uses it.
		/// </summary>
		protected PgCopyFromStdin (PgKeyword stdin,int __filler)
			:base(0)
		{
			Stdin = stdin;
		}
		
		internal PgCopyFromStdin (PgKeyword stdin,ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(stdin) ? stdin : null)
		{}
		
		protected PgCopyFromStdin (ref LocationInfo locationInfo,PgKeyword stdin)
			:base(ref locationInfo, false)
		{
			Stdin = stdin;
		}
		
	
		
		protected PgCopyFromStdin (ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
		}
		
		protected internal PgCopyFromStdin(Sequence<PlainAtom> text)
			:base(text)
		{
				
		}
		
		/// <summary>
		/// Error-node constructor: isError is true and Stdin is left unset.
		/// </summary>
		protected internal PgCopyFromStdin(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}
		
		protected PgCopyFromStdin(PlainAtom node)
			:base(node)
		{
		}
		#endregion
		
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CopyFromStdin; } }
		
		
#nullable enable
		/// <summary>
		/// Only index 0 (Stdin) is valid and anything else throws, matching a SlotCount of 1.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Stdin);
			}
			throw new ArgumentException("Index out of bounds");
		}
#nullable restore
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1;  } }
		
		#region Factory
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgCopyFromStdin, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCopyFromStdin, Builder>
		{
			protected override PgCopyFromStdin CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyFromStdin(ref location);  
			}
			
			protected override PgCopyFromStdin CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyFromStdin(text);  
			}
			
			public override Builder CreateBuilder(PgCopyFromStdin node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory = null;
		#endregion
		/// <summary>
		/// Stdin is always reused and there is no child to override; the new node is registered
		/// through TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgCopyFromStdin Copy(ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateCopyFromStdin(Stdin);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from Stdin after the context's Apply.
			return PgEmit.Instance.CreateCopyFromStdin(ctx.Apply(Stdin));
		}

		
		#region Serialization
		private const long uniqueKey = 639276723731601210L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PgCopyFromStdin>
		{
			public override long Key { get { return PgCopyFromStdin.uniqueKey; } }


			protected override void WriteChildren (PgCopyFromStdin node, SerializerContext ctx)
			{
			
					// Stdin is the only child written, and CreateObject reads it back from the
					// same position.
					ctx.Write(node.Stdin);
			}
			
			protected override PgCopyFromStdin CreateObject (SerializerContext ctx)
			{
				return new PgCopyFromStdin((PgKeyword)ctx.Read(),0);
			}
			
			
		}
		#endregion
		
		
		
		#region Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCopyFromStdin>
		{
			#region Constructors
			/// <summary>
			/// Nothing is taken from the origin, because this builder has no editable children.
			/// </summary>
			public Builder(PgCopyFromStdin? origin = null)
				: base(origin)
			{
			}
			#endregion
			
			#region Base Implementation
			public override int TypeId { get { return PgConstants.CopyFromStdin; } }
			#endregion

			#region Protected Methods

			protected override PgCopyFromStdin BuildImpl()
			{
				if(Origin != null)
				{
					var origin = Origin;
					// With an origin, the result is that node's copy, tracked with the builder's
					// copy tracker token.
					return origin.Copy(CopyTrackerToken);
				}

				try
				{
					var emitter = PgEmit.Instance;

					// Only Comments reach the emitter, and an ArgumentNullException it throws is
					// rethrown as a missing-member error.
					return emitter.CopyFromStdin(Comments);
				}
				catch(ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
			#endregion
		}
		#endregion
	}
}
