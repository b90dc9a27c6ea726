/*
 * Models a quoted magic string that wraps a Scala magic command as a tree node: an opening quote
 * punctuator, the command, and a closing quote. Construction splits into validating internal
 * constructors, which throw for the first null member, and protected constructors without checks,
 * which also build error nodes and deserialized nodes. Slot access, Replace and serialization all
 * handle the children as Quote1, Command, Quote2. Command cannot be reassigned, so edits produce
 * new nodes through Copy, Replace or the nested Builder, all of which build through
 * JupyterEmit.Instance.
 */
#pragma warning disable

using static Snowflake.SnowConvert.Jupyter.AST.JupyterEmit;
using static Zenletia.Common.AST.BaseBuilder;

using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST
{

	public class JupyterMagicStringScalaElement : JupyterMagicStringElement
	{
		/// <summary>
		/// Slot 1 between the two quotes. It is readonly and assigned only in constructors.
		/// </summary>
		public readonly Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand Command;
		
		public const string NodeName = "MagicStringScalaElement";

		/// <summary>
		/// Static cache filled on the first read of Factory.
		/// </summary>
		private static JupyterMagicStringScalaElement.Factory551 factory;
	#pragma warning restore

		/// <summary>
		/// MemberValidation runs inside the initializer and either throws or returns true, so
		/// quote1 reaches the unchecked overload unchanged. The 0 selects that overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JupyterMagicStringScalaElement(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2)
			: this(MemberValidation(quote1, command, quote2) ? quote1 : default, command, quote2, 0)
		{
		}

		/// <summary>
		/// Tests Quote1, Command and Quote2 in that order, and throws with the first null name. For
		/// example, a null quote2 alone yields "Quote2". The bool return exists only so the call
		/// can sit in a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2)
		{
			var firstAvoidableNullMember = quote1 == null ? "Quote1" : command == null ? "Command" : quote2 == null ? "Quote2" : null;
			if (firstAvoidableNullMember != null)
			{
				throw new System.ArgumentNullException(firstAvoidableNullMember, "JupyterMagicStringScalaElement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Performs no null check. __filler serves only to separate this signature from the
		/// internal three-argument one. Serializer.CreateObject relies on this, so values read from
		/// a stream reach the node unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringScalaElement(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2, int __filler)
			: base(quote1, quote2, 0)
		{
			this.Command = command;
		}

		/// <summary>
		/// Same validation as the three-argument constructor, while keeping the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JupyterMagicStringScalaElement(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : default, command, quote2)
		{
		}

		/// <summary>
		/// Location-aware counterpart of the unchecked constructor, reached only after validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringScalaElement(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2)
			: base(ref locationInfo, quote1, quote2)
		{
			this.Command = command;
		}

		/// <summary>
		/// Builds an error node without assigning Command, which therefore stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringScalaElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Text-based error node created by Factory551.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JupyterMagicStringScalaElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Location-based error node created by Factory551, with the error flag fixed to true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JupyterMagicStringScalaElement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringScalaElement(Zenletia.Common.AST.PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => JupyterConstants.MagicStringScalaElement;

		/// <summary>
		/// Index 0 is Quote1, 1 is Command and 2 is Quote2. Anything else throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Zenletia.Common.AST.Atom)this.Quote1);
				case 1: return slot.Fill((Zenletia.Common.AST.ICompound)this.Command);
				case 2: return slot.Fill((Zenletia.Common.AST.Atom)this.Quote2);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

#pragma warning disable

		/// <summary>
		/// The first access creates Factory551, and later accesses reuse it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<JupyterMagicStringScalaElement, JupyterMagicStringScalaElement.Builder> Factory
		{
			get
			{
				return Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringScalaElement.factory ?? (Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringScalaElement.factory = new JupyterMagicStringScalaElement.Factory551());
			}
		}

		/// <summary>
		/// Exposed through Serializer.Key to identify this node type when serializing.
		/// </summary>
		private const long uniqueKey = 638309937996471200L;

		/// <summary>
		/// Supplying no command makes Copy reuse the current one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringElement CopyMagicStringElement(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(default, trackerTokenSource);
		}

		/// <summary>
		/// A null command falls back to this.Command, so the result never loses its command this
		/// way. The quotes are carried over, and TrackCopy records the clone against this node with
		/// the optional token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringScalaElement Copy(Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand command = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var clone = Snowflake.SnowConvert.Jupyter.AST.JupyterEmit.Instance.CreateMagicStringScalaElement(this.Quote1, command ?? this.Command, this.Quote2);
			this.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Builds a replacement node whose children have each passed through ctx.Apply, in slot
		/// order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Snowflake.SnowConvert.Jupyter.AST.JupyterEmit.Instance.CreateMagicStringScalaElement(ctx.Apply(this.Quote1), ctx.Apply(this.Command), ctx.Apply(this.Quote2));
		}

		/// <summary>
		/// Backs the Factory property with error nodes and builders.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class Factory551 : Zenletia.Common.AST.Factory<JupyterMagicStringScalaElement, JupyterMagicStringScalaElement.Builder>
		{
			protected override JupyterMagicStringScalaElement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new JupyterMagicStringScalaElement(ref location);
			}

			protected override JupyterMagicStringScalaElement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new JupyterMagicStringScalaElement(text); }

			public override JupyterMagicStringScalaElement.Builder CreateBuilder(JupyterMagicStringScalaElement node)
			{
				return new JupyterMagicStringScalaElement.Builder(node);
			}
		}

		/// <summary>
		/// Picked up for composition as an ISerializerDelegate. The read order in CreateObject
		/// mirrors the write order in WriteChildren. Changing one without the other would make the
		/// casts fail.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<JupyterMagicStringScalaElement>
		{
			public override long Key => Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringScalaElement.uniqueKey;

			protected override void WriteChildren(JupyterMagicStringScalaElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Quote1);
				ctx.Write(node.Command);
				ctx.Write(node.Quote2);
			}

			protected override JupyterMagicStringScalaElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new JupyterMagicStringScalaElement((JupyterPunctuator)ctx.Read(), (JupyterMagicScalaCommand)ctx.Read(), (JupyterPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds only the command. Quotes come from the origin node or, for a new node, from
		/// JupyterEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<JupyterMagicStringScalaElement>
		{
			private Member<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand> command;

			/// <summary>
			/// Seeds the command from the origin when one is supplied.
			/// </summary>
			public Builder(JupyterMagicStringScalaElement origin = default) : base(origin)
			{
				if (origin != null)
				{
					this.command.Value = origin.Command;
				}
			}

			public override int TypeId => JupyterConstants.MagicStringScalaElement;

			public Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand Command
			{
				get => this.command.Value;
				// Throws on null, so the setter can swap the command but never clear it.
				set => this.command.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Command value can't be null."), this);
			}

			/// <summary>
			/// Produces a nested builder for the command from the given factory and attaches it to
			/// the command member.
			/// </summary>
			public TBuilder GetCommandBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand, TNode, TBuilder>(factory, ref this.command);
			}

			/// <summary>
			/// Convenience overload using JupyterMagicScalaCommand.Factory.
			/// </summary>
			public Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand.Builder GetCommandBuilder()
			{
				return this.GetCommandBuilder<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand.Builder>(Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand.Factory);
			}

			public void SetCommandBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : JupyterMagicScalaCommand
			{
				this.command.SetBuilder(builder, this);
			}

		    /// <summary>
		    /// The ref-returning static lambda lets the proxy reach the command field without
		    /// capturing this builder.
		    /// </summary>
		    public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand> GetCommandSlot()
		    {
		      return CreateMemberProxy<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringScalaElement.Builder, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicScalaCommand>(this, static builder => ref builder.command);
		    }

			/// <summary>
			/// When an origin exists, returns its copy with the built command. Otherwise it creates
			/// a fresh node from the command and comments, and converts any ArgumentNullException
			/// from that call into the builder's missing-member exception.
			/// </summary>
			protected override Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringScalaElement BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.command.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return Snowflake.SnowConvert.Jupyter.AST.JupyterEmit.Instance.MagicStringScalaElement(this.command.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}

		}
	}


}
