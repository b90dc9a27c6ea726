/*
 * Defines an immutable syntax-tree node with two children, the Program keyword and the Command
 * expression, together with its factory, serializer and builder. Internal constructors throw
 * ArgumentNullException for a null child, while the serializer rebuilds nodes through a protected
 * constructor that skips the check. Slots 0 and 1 and the serializer's write and read order all
 * follow Program, then Command. The builder edits only Command, held in a member that can take
 * either a value or a nested builder. It builds either a tracked copy of its origin node or a
 * fresh node from PgEmit.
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
	public class PgCopyFromProgram: PgCompound,IPgCopyFromOption
	#nullable restore
	{
		
		#region Public Members
		public readonly PgKeyword Program;
		public readonly SqlExpr Command;
		public const string NodeName = "CopyFromProgram";
		#endregion
		
		#region Constructors
		/// <summary>
		/// Validation runs inside the initializer and throws on failure, so the null branch of the
		/// conditional is never reached.
		/// </summary>
		internal PgCopyFromProgram (PgKeyword program,SqlExpr command)
			:this(MemberValidation(program, command) ? program : null, command, 0)
		{}
		
		private static bool MemberValidation(PgKeyword program,SqlExpr command)
		{
#pragma warning disable 0162
			// Only the first null child in declaration order is named in the exception; for
			// example, if both are null, "Program" is reported.
			var memberName = program == null ? "Program" : command == null ? "Command" : null;
#pragma warning restore 0162
			if(memberName != null) throw new ArgumentNullException(memberName, $"{nameof(PgCopyFromProgram)} must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only separates this unchecked overload from the internal one, and the
		/// serializer uses it.
		/// </summary>
		protected PgCopyFromProgram (PgKeyword program,SqlExpr command,int __filler)
			:base(0)
		{
			Program = program;
			Command = command;
		}
		
		internal PgCopyFromProgram (PgKeyword program,SqlExpr command,ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(program, command) ? program : null, command)
		{}
		
		protected PgCopyFromProgram (ref LocationInfo locationInfo,PgKeyword program,SqlExpr command)
			:base(ref locationInfo, false)
		{
			Program = program;
			Command = command;
		}
		
	
		
		protected PgCopyFromProgram (ref LocationInfo locationInfo, bool isError)
			:base(ref locationInfo, isError)
		{
		}
		
		protected internal PgCopyFromProgram(Sequence<PlainAtom> text)
			:base(text)
		{
				
		}
		
		/// <summary>
		/// Error-node constructor: isError is true and both children stay unset.
		/// </summary>
		protected internal PgCopyFromProgram(ref LocationInfo locationInfo)
			:base(ref locationInfo, true)
		{
		}
		
		protected PgCopyFromProgram(PlainAtom node)
			:base(node)
		{
		}
		#endregion
		
		
		
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.CopyFromProgram; } }
		
		
#nullable enable
		/// <summary>
		/// Index 0 is Program and 1 is Command. Any other index throws, so keep this switch in step
		/// with a SlotCount of 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0: return slot.Fill(Program);
			case 1: return slot.Fill(Command);
			}
			throw new ArgumentException("Index out of bounds");
		}
#nullable restore
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2;  } }
		
		#region Factory
		
		[ExcludeFromCodeCoverage]
		public static Factory<PgCopyFromProgram, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgCopyFromProgram, Builder>
		{
			protected override PgCopyFromProgram CreateErrorNode(ref LocationInfo location)
			{
				return new PgCopyFromProgram(ref location);  
			}
			
			protected override PgCopyFromProgram CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PgCopyFromProgram(text);  
			}
			
			public override Builder CreateBuilder(PgCopyFromProgram node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory = null;
		#endregion
		/// <summary>
		/// Passing null for command keeps the current Command, and Program is always reused. The
		/// new node is registered through TrackCopy with the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PgCopyFromProgram Copy(SqlExpr? command = null, ICopyTrackerTokenSource? trackerTokenSource = null)
		{
			var copy = PgEmit.Instance.CreateCopyFromProgram(Program, command ?? Command);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node from both children after the context's Apply, in slot order.
			return PgEmit.Instance.CreateCopyFromProgram(ctx.Apply(Program),
				ctx.Apply(Command));
		}

		
		#region Serialization
		private const long uniqueKey = 639276723731599400L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<PgCopyFromProgram>
		{
			public override long Key { get { return PgCopyFromProgram.uniqueKey; } }


			/// <summary>
			/// Order here must match CreateObject: Program first, then Command.
			/// </summary>
			protected override void WriteChildren (PgCopyFromProgram node, SerializerContext ctx)
			{
			
					ctx.Write(node.Program);
					ctx.Write(node.Command);
			}
			
			protected override PgCopyFromProgram CreateObject (SerializerContext ctx)
			{
				return new PgCopyFromProgram((PgKeyword)ctx.Read(),(SqlExpr)ctx.Read(),0);
			}
			
			
		}
		#endregion
		
		
		
		#region Builder
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PgCopyFromProgram>
		{
			#region Constructors
			public Builder(PgCopyFromProgram? origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Assigns the member's Value directly instead of going through SetValue as the
					// Command setter does.
					this.command.Value = origin.Command;
				}
			}
			#endregion
			
			#region Base Implementation
			public override int TypeId { get { return PgConstants.CopyFromProgram; } }
			#endregion

            #region Child property
			public SqlExpr Command
			{
				get { return command.Value; }
				// Unlike the origin seeding, the setter rejects null whether or not an origin
				// exists.
				set { this.command.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Command value can't be null."), this); }
			}
			/// <summary>
			/// Obtains a nested builder for Command from the given factory, stored in the same
			/// command member.
			/// </summary>
			public TBuilder GetCommandBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: SqlExpr
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
				=> GetBuilder(factory, ref command);
			public void SetCommandBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: SqlExpr
				=> command.SetBuilder(builder, this);
			/// <summary>
			/// Exposes the command field by reference through a static lambda, so the proxy reads
			/// and writes this builder's own member.
			/// </summary>
			public MemberProxy<SqlExpr> GetCommandSlot() => CreateMemberProxy(
				this,
                static builder => ref builder.command);
			#endregion
			
            #region Member fields
			private BaseBuilder.Member<SqlExpr> command;
            #endregion
            
			#region Protected Methods

			protected override PgCopyFromProgram BuildImpl()
			{
				if(Origin != null)
				{
					var origin = Origin;
					// With an origin, builds a copy carrying the member's current value and the
					// builder's copy tracker token.
					return origin.Copy(command.GetValue(), CopyTrackerToken);
				}

				try
				{
					var emitter = PgEmit.Instance;

					// Without an origin, only the command and Comments go to the emitter, and an
					// ArgumentNullException from it becomes a missing-member error.
					return emitter.CopyFromProgram(command.GetValue(), Comments);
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
