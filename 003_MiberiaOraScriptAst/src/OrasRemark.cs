/*
 * Represents a SQL*Plus REMARK command as an immutable syntax node that holds the REMARK keyword
 * and a sequence of text arguments. The internal constructors reject a null keyword or a null
 * sequence, while the protected ones skip the check for error nodes and deserialization. Children
 * are exposed through two slots, and the sequence fills the second one itself. The nested Builder
 * edits only the arguments, either by replacing the whole sequence or through a lazily created
 * sequence builder. It produces the new node through Copy or through the emit factory.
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
	[GrammarElement("REMARK", true, false)]
	
	[ExcludeFromCodeCoverage]
	public class OrasRemark : OrasScriptTopLevelCommand
	{
		public readonly OrasKeyword Remark;
		public readonly Sequence<OrasTextArgument> Arguments;
		
		public const string NodeName = "Remark";
		
		public override ElementKind GetElementKind() => ElementKind.Remark;
		
		/// <summary>
		/// MemberValidation runs inside the chained call, so it throws before any field is set. It
		/// never returns false, so remark always passes through.
		/// </summary>
		internal OrasRemark(OrasKeyword remark, Sequence<OrasTextArgument> arguments)
			: this(MemberValidation(remark, arguments)? remark : null, arguments, 0)
		{}
		
		private static bool MemberValidation(OrasKeyword remark, Sequence<OrasTextArgument> arguments)
		{
			// If both members are null, only the keyword is reported, under the name "Remark".
			string memberName = remark == null? NodeName : (arguments == null? "Arguments" : null);
			if(memberName != null)
				throw new ArgumentNullException(memberName, "OrasRemark must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only selects this overload, which does not validate. The serializer
		/// uses it.
		/// </summary>
		protected OrasRemark(OrasKeyword remark, Sequence<OrasTextArgument> arguments, int __filler)
			: base(0)
		{
			this.Remark = remark;
			this.Arguments = arguments;
		}
		
		internal OrasRemark(OrasKeyword remark, Sequence<OrasTextArgument> arguments, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(remark, arguments)? remark : null, arguments)
		{}
		
		protected OrasRemark(ref LocationInfo locationInfo, OrasKeyword remark, Sequence<OrasTextArgument> arguments)
			: base(ref locationInfo, false)
		{
			this.Remark = remark;
			this.Arguments = arguments;
		}
		
		protected OrasRemark(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		protected internal OrasRemark(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		protected internal OrasRemark(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		protected OrasRemark(PlainAtom node)
			: base(node)
		{}

		protected override int AstType => OrasConstants.Remark;
		
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(this.Remark);
			// The sequence fills slot 1 itself rather than being placed into the slot as a single
			// child.
			if(index == 1)
				return this.Arguments.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;
		
		private class NodeFactory : Factory<OrasRemark, Builder>
		{
			protected override OrasRemark CreateErrorNode(ref LocationInfo location)
				=> new OrasRemark(ref location);
			
			protected override OrasRemark CreateErrorNode(Sequence<PlainAtom> text)
				=> new OrasRemark(text);
			
			public override Builder CreateBuilder(OrasRemark node)
				=> new Builder(node);
		}
		
		public static Factory<OrasRemark, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		
		private static NodeFactory factory = null;
		
		/// <summary>
		/// A null sequence keeps the current one. An empty but non-null sequence replaces it.
		/// </summary>
		public OrasRemark Copy(Sequence<OrasTextArgument> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OrasEmit.Instance.CreateRemark(this.Remark, arguments?? this.Arguments);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		protected override Compound Replace(ReplacerContext ctx) => 
			OrasEmit.Instance.CreateRemark(ctx.Apply(this.Remark), ctx.Apply(this.Arguments));
		
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasRemark>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OrasRemark node, SerializerContext ctx)
			{
				ctx.Write(node.Remark);
				// The sequence writes itself after the keyword, and CreateObject reads it back in
				// the same position with Sequence.Read.
				node.Arguments.Serialize(ctx);
			}
			
			protected override OrasRemark CreateObject(SerializerContext ctx)
				=> new OrasRemark((OrasKeyword)ctx.Read(), Sequence<OrasTextArgument>.Read(ctx), 0);
		}
		
		private const long uniqueKey = 639276724018030598;
		
		public class Builder : CompoundBuilder<OrasRemark>
		{
			private Sequence<OrasTextArgument> arguments;
			/// <summary>
			/// This builder is created from the current sequence on first access to
			/// ArgumentsBuilder. While it exists, its result takes precedence over the plain field
			/// when building.
			/// </summary>
			private SequenceBuilder<OrasTextArgument> argumentsBuilder;
			
			public Builder(OrasRemark origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.arguments = origin.Arguments;
				}
			}
			
			public override int TypeId => OrasConstants.Remark;
			
			public SequenceBuilder<OrasTextArgument> ArgumentsBuilder
				=> this.argumentsBuilder ?? (this.argumentsBuilder = CreateSequenceBuilder(this.arguments));
			
			public Sequence<OrasTextArgument> Arguments
			{
				get => this.arguments;
				// Setting the sequence discards any pending sequence builder, so edits made
				// through ArgumentsBuilder before this assignment are lost. Unlike the PROMPT
				// builder, null is not refused here.
				set
				{
					this.arguments = value;
					this.SetModified();
					this.argumentsBuilder = null;
				}
			}
			
			/// <summary>
			/// Example: get ArgumentsBuilder, add one argument, then build, and the builder's
			/// result is used. If Arguments is assigned after the addition, the assigned sequence
			/// is used instead.
			/// </summary>
			protected override OrasRemark BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(this.argumentsBuilder?.Build() ?? this.arguments, this.CopyTrackerToken);
				}

				// An ArgumentNullException from the emit call, for example one caused by a missing
				// sequence, is rethrown through GetMissingMemberException.
				try{
					return OrasEmit.Instance.Remark(
						this.argumentsBuilder?.Build() ?? this.arguments, 
						this.Comments);
				}catch(ArgumentNullException ex){
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
