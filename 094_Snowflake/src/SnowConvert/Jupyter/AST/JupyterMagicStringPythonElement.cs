/*
 * Models a quoted magic string that wraps a Python magic command as a tree node with three
 * children: an opening quote punctuator, the command, and a closing quote. The internal
 * constructors check for null members and then delegate to protected constructors that do no
 * checking; those unchecked constructors also serve error nodes and deserialization. GetSlot,
 * Replace and the Serializer all handle the children in the same order: Quote1, Command, Quote2.
 * Command is readonly, so a changed node is produced by Copy, Replace or the nested Builder, each
 * of which builds a new node through JupyterEmit.Instance.
 */
#pragma warning disable

using static Snowflake.SnowConvert.Jupyter.AST.JupyterEmit;
using static Zenletia.Common.AST.BaseBuilder;

using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jupyter.AST
{

	public class JupyterMagicStringPythonElement : JupyterMagicStringElement
	{
		/// <summary>
		/// The child between the two quotes, at slot index 1. Being readonly, it is set only by a
		/// constructor.
		/// </summary>
		public readonly Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand Command;
		
		public const string NodeName = "MagicStringPythonElement";

		/// <summary>
		/// Cache behind the Factory property, shared by every instance of this type.
		/// </summary>
		private static JupyterMagicStringPythonElement.Factory550 factory;
	#pragma warning restore

		/// <summary>
		/// The conditional calls MemberValidation, which either throws or returns true, so quote1
		/// passes through unchanged. The trailing 0 selects the protected overload that skips
		/// validation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JupyterMagicStringPythonElement(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2)
			: this(MemberValidation(quote1, command, quote2) ? quote1 : default, command, quote2, 0)
		{
		}

		/// <summary>
		/// Checks Quote1, then Command, then Quote2, and reports only the first null one. For
		/// example, a null command with both quotes set throws with parameter name "Command". It
		/// returns a bool only so it can run inside a constructor initializer.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2)
		{
			var firstAvoidableNullMember = quote1 == null ? "Quote1" : command == null ? "Command" : quote2 == null ? "Quote2" : null;
			if (firstAvoidableNullMember != null)
			{
				throw new System.ArgumentNullException(firstAvoidableNullMember, "JupyterMagicStringPythonElement must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Does no null check. __filler exists only to give this overload a signature distinct from
		/// the three-argument internal one. The deserializer calls it directly, so members read
		/// from a stream are not validated here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringPythonElement(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2, int __filler)
			: base(quote1, quote2, 0)
		{
			this.Command = command;
		}

		/// <summary>
		/// Applies the same validation as the three-argument constructor but keeps the supplied
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JupyterMagicStringPythonElement(Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2, ref Zenletia.Common.AST.LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(quote1, command, quote2) ? quote1 : default, command, quote2)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringPythonElement(ref Zenletia.Common.AST.LocationInfo locationInfo, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote1, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand command, Snowflake.SnowConvert.Jupyter.AST.JupyterPunctuator quote2)
			: base(ref locationInfo, quote1, quote2)
		{
			this.Command = command;
		}

		/// <summary>
		/// Error-node constructor: Command is not assigned and so stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringPythonElement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node made from raw text, used by Factory550.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JupyterMagicStringPythonElement(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node at a location, with isError fixed to true, used by Factory550.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JupyterMagicStringPythonElement(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected JupyterMagicStringPythonElement(Zenletia.Common.AST.PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => JupyterConstants.MagicStringPythonElement;

		/// <summary>
		/// Maps index 0, 1 and 2 to Quote1, Command and Quote2. Any other index throws
		/// ArgumentException, so callers must keep the index below SlotCount.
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
		/// Must equal the number of cases handled in GetSlot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

#pragma warning disable

		/// <summary>
		/// Creates Factory550 on the first read and returns the cached instance afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<JupyterMagicStringPythonElement, JupyterMagicStringPythonElement.Builder> Factory
		{
			get
			{
				return Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringPythonElement.factory ?? (Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringPythonElement.factory = new JupyterMagicStringPythonElement.Factory550());
			}
		}

		/// <summary>
		/// Returned as Serializer.Key to identify this node type in serialized data.
		/// </summary>
		private const long uniqueKey = 638309937996468580L;

		/// <summary>
		/// Passes no command, so Copy keeps the existing Command.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringElement CopyMagicStringElement(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(default, trackerTokenSource);
		}

		/// <summary>
		/// A null command argument means "keep this.Command", so this method cannot clear the
		/// member. Both quotes are reused as they are, and TrackCopy links the clone to this node
		/// using the optional token.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringPythonElement Copy(Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand command = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
		{
			var clone = Snowflake.SnowConvert.Jupyter.AST.JupyterEmit.Instance.CreateMagicStringPythonElement(this.Quote1, command ?? this.Command, this.Quote2);
			this.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Rebuilds the node after passing each child through ctx.Apply, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return Snowflake.SnowConvert.Jupyter.AST.JupyterEmit.Instance.CreateMagicStringPythonElement(ctx.Apply(this.Quote1), ctx.Apply(this.Command), ctx.Apply(this.Quote2));
		}

		/// <summary>
		/// Supplies error nodes and builders for the public Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class Factory550 : Zenletia.Common.AST.Factory<JupyterMagicStringPythonElement, JupyterMagicStringPythonElement.Builder>
		{
			protected override JupyterMagicStringPythonElement CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
			{
				return new JupyterMagicStringPythonElement(ref location);
			}

			protected override JupyterMagicStringPythonElement CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new JupyterMagicStringPythonElement(text); }

			public override JupyterMagicStringPythonElement.Builder CreateBuilder(JupyterMagicStringPythonElement node)
			{
				return new JupyterMagicStringPythonElement.Builder(node);
			}
		}

		/// <summary>
		/// Exported as an ISerializerDelegate. CreateObject reads back in the order WriteChildren
		/// writes, so both must stay in step or the casts will fail.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<JupyterMagicStringPythonElement>
		{
			public override long Key => Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringPythonElement.uniqueKey;

			protected override void WriteChildren(JupyterMagicStringPythonElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Quote1);
				ctx.Write(node.Command);
				ctx.Write(node.Quote2);
			}

			protected override JupyterMagicStringPythonElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new JupyterMagicStringPythonElement((JupyterPunctuator)ctx.Read(), (JupyterMagicPythonCommand)ctx.Read(), (JupyterPunctuator)ctx.Read(), 0);
			}
		}

		/// <summary>
		/// Holds only the command. The quotes come from the origin node when one exists, and
		/// otherwise from JupyterEmit.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<JupyterMagicStringPythonElement>
		{
			private Member<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand> command;

			/// <summary>
			/// When given an existing node, starts from that node's Command.
			/// </summary>
			public Builder(JupyterMagicStringPythonElement origin = default) : base(origin)
			{
				if (origin != null)
				{
					this.command.Value = origin.Command;
				}
			}

			public override int TypeId => JupyterConstants.MagicStringPythonElement;

			public Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand Command
			{
				get => this.command.Value;
				// Null is rejected, so once set, the command can be replaced but not cleared.
				set => this.command.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Command value can't be null."), this);
			}

			/// <summary>
			/// Returns a nested builder for the command, created by the given factory and tied to
			/// the command member.
			/// </summary>
			public TBuilder GetCommandBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			{
				return this.GetBuilder<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand, TNode, TBuilder>(factory, ref this.command);
			}

			/// <summary>
			/// Shortcut that uses JupyterMagicPythonCommand.Factory.
			/// </summary>
			public Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand.Builder GetCommandBuilder()
			{
				return this.GetCommandBuilder<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand.Builder>(Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand.Factory);
			}

			public void SetCommandBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : JupyterMagicPythonCommand
			{
				this.command.SetBuilder(builder, this);
			}

		    /// <summary>
		    /// The static ref-returning lambda lets the proxy reach the command field without
		    /// capturing this builder.
		    /// </summary>
		    public Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand> GetCommandSlot()
		    {
		      return CreateMemberProxy<Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringPythonElement.Builder, Snowflake.SnowConvert.Jupyter.AST.JupyterMagicPythonCommand>(this, static builder => ref builder.command);
		    }

			/// <summary>
			/// With an origin, copies it and swaps in the current command. Otherwise it creates a
			/// fresh node from the command and comments, and rethrows any ArgumentNullException
			/// from that call as the builder's missing-member exception.
			/// </summary>
			protected override Snowflake.SnowConvert.Jupyter.AST.JupyterMagicStringPythonElement BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.command.GetValue(), this.CopyTrackerToken);
				}
				try
				{
					return Snowflake.SnowConvert.Jupyter.AST.JupyterEmit.Instance.MagicStringPythonElement(this.command.GetValue(), this.Comments);
				}
				catch (System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}

		}
	}


}
