/*
 * Represents a SQL*Plus PROMPT command as an immutable syntax node that holds the PROMPT keyword
 * and one text argument. The internal constructors check both members for null before storing
 * them. The protected constructors skip that check and serve error nodes and deserialization.
 * Children are exposed through two numbered slots and serialized in a fixed order. A node is
 * rebuilt through Copy, through Replace, or through the nested Builder, which can change only the
 * argument.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Ast
{
	[Category("SQL*Plus", true, false)]
	[GrammarElement("PROMPT", true, false)]
	
	[ExcludeFromCodeCoverage]
	public class OrasPrompt : OrasScriptTopLevelCommand
	{
		public readonly OrasKeyword Prompt;
		public readonly OrasTextArgument Arguments;
		
		public const string NodeName = "Prompt";
		
		public override ElementKind GetElementKind() => ElementKind.Prompt;
		
		/// <summary>
		/// The validation call sits inside the constructor chain, so it throws before any field is
		/// set. It either returns true or throws, so the conditional always passes prompt through.
		/// </summary>
		internal OrasPrompt(OrasKeyword prompt, OrasTextArgument arguments)
			: this(MemberValidation(prompt, arguments)? prompt : null, arguments, 0)
		{}
		
		private static bool MemberValidation(OrasKeyword prompt, OrasTextArgument arguments)
		{
			// A null keyword is checked first. If both members are null, the exception names
			// "Prompt", not "Arguments".
			string memberName = prompt == null? NodeName : (arguments == null? "Arguments" : null);
			if(memberName != null)
				throw new ArgumentNullException(memberName, "OrasPrompt must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The unused int only separates this overload from the validating one. The serializer
		/// calls it, so stored nodes are rebuilt without the null check.
		/// </summary>
		protected OrasPrompt(OrasKeyword prompt, OrasTextArgument arguments, int __filler)
			: base(0)
		{
			this.Prompt = prompt;
			this.Arguments = arguments;
		}
		
		internal OrasPrompt(OrasKeyword prompt, OrasTextArgument arguments, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(prompt, arguments)? prompt : null, arguments)
		{}
		
		protected OrasPrompt(ref LocationInfo locationInfo, OrasKeyword prompt, OrasTextArgument arguments)
			: base(ref locationInfo, false)
		{
			this.Prompt = prompt;
			this.Arguments = arguments;
		}
		
		protected OrasPrompt(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		protected internal OrasPrompt(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		/// <summary>
		/// Creates an error node with no children. The factory's CreateErrorNode uses it.
		/// </summary>
		protected internal OrasPrompt(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		protected OrasPrompt(PlainAtom node)
			: base(node)
		{}

		protected override int AstType => OrasConstants.Prompt;
		
		/// <summary>
		/// Slot 0 is the keyword and slot 1 is the argument, which matches SlotCount of 2. Any
		/// other index throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(this.Prompt);
			if(index == 1)
				return slot.Fill(this.Arguments);
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;
		
		private class NodeFactory : Factory<OrasPrompt, Builder>
		{
			protected override OrasPrompt CreateErrorNode(ref LocationInfo location)
				=> new OrasPrompt(ref location);
			
			protected override OrasPrompt CreateErrorNode(Sequence<PlainAtom> text)
				=> new OrasPrompt(text);
			
			public override Builder CreateBuilder(OrasPrompt node)
				=> new Builder(node);
		}
		
		/// <summary>
		/// The factory is created on first access and reused after that.
		/// </summary>
		public static Factory<OrasPrompt, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		
		private static NodeFactory factory = null;
		
		/// <summary>
		/// A null argument keeps the current one, so Copy() with no arguments duplicates the node.
		/// The keyword is always carried over unchanged.
		/// </summary>
		public OrasPrompt Copy(OrasTextArgument arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OrasEmit.Instance.CreatePrompt(this.Prompt, arguments == null? this.Arguments : arguments);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		protected override Compound Replace(ReplacerContext ctx) => 
			OrasEmit.Instance.CreatePrompt(ctx.Apply(this.Prompt), ctx.Apply(this.Arguments));
		
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasPrompt>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// The write order must match the read order in CreateObject: keyword first, then
			/// argument.
			/// </summary>
			protected override void WriteChildren(OrasPrompt node, SerializerContext ctx)
			{
				ctx.Write(node.Prompt);
				ctx.Write(node.Arguments);
			}
			
			protected override OrasPrompt CreateObject(SerializerContext ctx)
				=> new OrasPrompt((OrasKeyword)ctx.Read(), (OrasTextArgument)ctx.Read(), 0);
		}
		
		private const long uniqueKey = 639276724018029223;
		
		public class Builder : CompoundBuilder<OrasPrompt>
		{
			private OrasTextArgument arguments;
			
			/// <summary>
			/// Only the argument is taken from an existing node. The builder offers no way to
			/// change the keyword.
			/// </summary>
			public Builder(OrasPrompt origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.arguments = origin.Arguments;
				}
			}
			
			public override int TypeId => OrasConstants.Prompt;
			
			public OrasTextArgument Arguments
			{
				get => this.arguments;
				set
				{
					// Null is refused only on a fresh builder. On a builder over an existing node,
					// null later makes Copy keep the original argument.
					if(this.Origin == null && value == null)
						throw new ArgumentNullException("value", "Arguments value can't be null.");
					this.arguments = value;
					this.SetModified();
				}
			}
			
			protected override OrasPrompt BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(this.arguments, this.CopyTrackerToken);
				}

				// Without an origin, only the argument and the comments are passed on. An
				// ArgumentNullException from the emit call is rethrown through
				// GetMissingMemberException.
				try{
					return OrasEmit.Instance.Prompt(
						this.arguments			, 
						this.Comments);
				}catch(ArgumentNullException ex){
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
