/*
 * Represents a SQL*Plus SET command as an immutable syntax node that holds the SET keyword and a
 * sequence of set arguments. The internal constructors reject a null keyword or a null sequence,
 * while the protected ones skip that check for error nodes and deserialization. The keyword
 * occupies slot 0, and the sequence fills slot 1 itself. Serialization writes the keyword and then
 * the sequence, and reads them back in the same order. The nested Builder changes only the
 * variables, either by assignment or through a lazily created sequence builder, and yields a new
 * node through Copy or the emit factory.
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
	[ExcludeFromCodeCoverage]
	public class OrasSet : OrasScriptTopLevelCommand
	{
		public readonly OrasKeyword Set;
		public readonly Sequence<OrasSetArgument> Variables;
		
		public const string NodeName = "Set";
		
		public override ElementKind GetElementKind() => ElementKind.Set;
		
		/// <summary>
		/// Validation runs within the constructor chain and throws before any field is assigned.
		/// Because it only returns true, set is always forwarded.
		/// </summary>
		internal OrasSet(OrasKeyword set, Sequence<OrasSetArgument> variables)
			: this(MemberValidation(set, variables)? set : null, variables, 0)
		{}
		
		private static bool MemberValidation(OrasKeyword set, Sequence<OrasSetArgument> variables)
		{
			// The keyword is checked before the sequence, so a node with both members null is
			// reported under "Set".
			string memberName = set == null? NodeName : (variables == null? "Variables" : null);
			if(memberName != null)
				throw new ArgumentNullException(memberName, "OrasSet must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// The int parameter only picks this overload, which does not validate. Deserialization
		/// goes through it.
		/// </summary>
		protected OrasSet(OrasKeyword set, Sequence<OrasSetArgument> variables, int __filler)
			: base(0)
		{
			this.Set = set;
			this.Variables = variables;
		}
		
		internal OrasSet(OrasKeyword set, Sequence<OrasSetArgument> variables, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(set, variables)? set : null, variables)
		{}
		
		protected OrasSet(ref LocationInfo locationInfo, OrasKeyword set, Sequence<OrasSetArgument> variables)
			: base(ref locationInfo, false)
		{
			this.Set = set;
			this.Variables = variables;
		}
		
		protected OrasSet(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		protected internal OrasSet(Sequence<PlainAtom> text)
			: base(text)
		{}
		
		protected internal OrasSet(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		protected OrasSet(PlainAtom node)
			: base(node)
		{}

		protected override int AstType => OrasConstants.Set;
		
		protected override int GetSlot(int index, ref Slot slot)
		{
			if(index == 0)
				return slot.Fill(this.Set);
			// The sequence fills slot 1 on its own rather than being placed into the slot as a
			// single child.
			if(index == 1)
				return this.Variables.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;
		
		private class NodeFactory : Factory<OrasSet, Builder>
		{
			protected override OrasSet CreateErrorNode(ref LocationInfo location)
				=> new OrasSet(ref location);
			
			protected override OrasSet CreateErrorNode(Sequence<PlainAtom> text)
				=> new OrasSet(text);
			
			public override Builder CreateBuilder(OrasSet node)
				=> new Builder(node);
		}
		
		public static Factory<OrasSet, Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		
		private static NodeFactory factory = null;
		
		/// <summary>
		/// A null sequence keeps the current variables. An empty, non-null sequence replaces them.
		/// The keyword is always reused.
		/// </summary>
		public OrasSet Copy(Sequence<OrasSetArgument> variables = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = OrasEmit.Instance.CreateSet(this.Set, variables?? this.Variables);
			TrackCopy(node, trackerTokenSource);
			return node;
		}
		
		protected override Compound Replace(ReplacerContext ctx) => 
			OrasEmit.Instance.CreateSet(ctx.Apply(this.Set), ctx.Apply(this.Variables));
		
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasSet>
		{
			public override long Key => uniqueKey;
			
			protected override void WriteChildren(OrasSet node, SerializerContext ctx)
			{
				ctx.Write(node.Set);
				// This must stay after the keyword write, because CreateObject reads the keyword
				// first and then calls Sequence.Read.
				node.Variables.Serialize(ctx);
			}
			
			protected override OrasSet CreateObject(SerializerContext ctx)
				=> new OrasSet((OrasKeyword)ctx.Read(), Sequence<OrasSetArgument>.Read(ctx), 0);
		}
		
		private const long uniqueKey = 639276724018032358;
		
		public class Builder : CompoundBuilder<OrasSet>
		{
			private Sequence<OrasSetArgument> variables;
			/// <summary>
			/// This builder is created on first use of VariablesBuilder from the current sequence.
			/// When it exists, its built result takes precedence over the plain field.
			/// </summary>
			private SequenceBuilder<OrasSetArgument> variablesBuilder;
			
			public Builder(OrasSet origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					this.variables = origin.Variables;
				}
			}
			
			public override int TypeId => OrasConstants.Set;
			
			public SequenceBuilder<OrasSetArgument> VariablesBuilder
				=> this.variablesBuilder ?? (this.variablesBuilder = CreateSequenceBuilder(this.variables));
			
			public Sequence<OrasSetArgument> Variables
			{
				get => this.variables;
				set
				{
					// Assigning a sequence drops the pending sequence builder, so earlier edits
					// made through VariablesBuilder are discarded. Null is not refused here.
					this.variables = value;
					this.SetModified();
					this.variablesBuilder = null;
				}
			}
			
			/// <summary>
			/// With an origin, a null result from both sources makes Copy keep the original
			/// variables. Example: after adding two entries through VariablesBuilder, the built
			/// sequence of those entries replaces the origin's variables.
			/// </summary>
			protected override OrasSet BuildImpl()
			{
				if(this.Origin != null)
				{
					return this.Origin.Copy(this.variablesBuilder?.Build() ?? this.variables, this.CopyTrackerToken);
				}

				try{
					// An ArgumentNullException raised by the emit call is rethrown through
					// GetMissingMemberException.
					return OrasEmit.Instance.Set(
						this.variablesBuilder?.Build() ?? this.variables, 
						this.Comments);
				}catch(ArgumentNullException ex){
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
