/*
 * Represents a SQL*Plus CLEAR command as an immutable syntax node holding its keyword and a
 * sequence of options. The internal constructors run MemberValidation and then chain to protected
 * constructors that only assign fields. The text and location constructors build error nodes for
 * the nested factory. The nested Serializer writes the keyword and then the options, and reads
 * them back in that order. The Builder collects options as either a finished sequence or a
 * sequence builder, then produces a node through OrasEmit or by copying its origin.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Script.Ast
{
	[CategoryAttribute("SQL*Plus",true), GrammarElementAttribute("CLEAR",true)]
	public class OrasClear : OrasScriptTopLevelCommand
	{
		public override ElementKind GetElementKind() 
		{
			return ElementKind.Clear;
		}
		public readonly OrasKeyword Clear;
		public readonly Sequence< OrasClearOption > Options;

		#region Constructors
    /// <summary>
    /// MemberValidation either throws or returns true, so the conditional always passes clear on;
    /// calling it here runs the null checks before the unchecked constructor is reached.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasClear(OrasKeyword clear, Sequence<OrasClearOption> options)
			: this(MemberValidation(clear, options)? clear : null, options, 0)
		{
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword clear, Sequence< OrasClearOption> options)
    {
    	// Checks members in field order and reports only the first null one, so a node with both
    	// members null is reported as NodeName, which is "Clear", not as Options.
    	string failingAttributeName = (clear == null) ? NodeName :
    		(options == null) ? "Options" : null;
    	if (failingAttributeName != null) {
    		throw new ArgumentNullException(failingAttributeName, "OrasClear must not contain null members.");
    	}
    	return true;
    }

    /// <summary>
    /// The int parameter only makes this signature differ from the validating internal constructor
    /// with the same two members; the serializer calls it to rebuild nodes without running the null
    /// checks.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClear(OrasKeyword clear, Sequence< OrasClearOption> options, int __filler)
			: base(0)
		{
			this.Clear = clear;
			this.Options = options;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OrasClear(OrasKeyword clear, Sequence< OrasClearOption> options, ref LocationInfo locationInfo)
			:this(ref locationInfo, MemberValidation(clear, options)? clear : null, options)
		{
		}

    /// <summary>
    /// Passes false as isError to the base, while the constructor taking only locationInfo passes
    /// true and leaves both members null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClear(ref LocationInfo locationInfo, OrasKeyword clear, Sequence< OrasClearOption> options)
			: base(ref locationInfo, false)
		{
			this.Clear = clear;
			this.Options = options;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClear(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		#endregion
		#region Foundation
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OrasClear(Sequence< PlainAtom> text) : base(text) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OrasClear(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OrasClear(PlainAtom node) : base(node) { }

		public const string NodeName = "Clear";

		/// <summary>
		/// Returned as Key by the nested Serializer; the three node types in these files each use a
		/// different value.
		/// </summary>
		private const long uniqueKey = 639276724018009173L;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return OrasConstants.Clear; } }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) return slot.Fill(this.Clear);
			if (index == 1) return this.Options.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static Factory<OrasClear, Builder> factory;
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OrasClear, Builder> Factory
		{
			// Created on first access and kept in the static field for every later call.
			get { return factory ?? (factory = new NodeFactory()); }
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OrasClear Copy(Sequence<OrasClearOption> options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var replacement = OrasEmit.Instance.CreateClear(this.Clear, options ?? this.Options);
			TrackCopy(replacement, trackerTokenSource);
			return replacement;
		}

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
			// Each child goes through ctx.Apply before the replacement node is emitted.
			return OrasEmit.Instance.CreateClear(ctx.Apply(this.Clear), ctx.Apply(this.Options));
		}
		#endregion Foundation

		#region NodeFactory
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OrasClear, Builder>
		{
      /// <summary>
      /// Error nodes come from the location or raw-text constructors, which set no members.
      /// </summary>
      protected override OrasClear CreateErrorNode(ref LocationInfo location)
      {
        return new OrasClear(ref location);
      }
      protected override OrasClear CreateErrorNode(Sequence<PlainAtom> text) 
      {
        return new OrasClear(text);
      }
			public override Builder CreateBuilder(OrasClear node) { return new Builder(node); }
		}
		#endregion NodeFactory

		#region Serializer
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OrasClear>
		{
      public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Must match the order in which CreateObject reads: the keyword first, then the
			/// options sequence.
			/// </summary>
			protected override void WriteChildren(OrasClear node, SerializerContext ctx) 
			{
				ctx.Write(node.Clear);
				node.Options.Serialize(ctx);
			}

			protected override OrasClear CreateObject(SerializerContext ctx) 
			{
				return new OrasClear((OrasKeyword)ctx.Read(), Sequence<OrasClearOption>.Read(ctx), 0);
			}
		}
		#endregion Serializer
		#region Builder
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder< OrasClear>
		{
      /// <summary>
      /// Seeding from origin copies only the options reference; the builder never stores the
      /// keyword.
      /// </summary>
      public Builder(OrasClear origin = null) : base(origin)
      {
        if (origin != null) 
        {
          this.options = origin.Options;
        }
      }

			public override int TypeId 
			{
				get { return OrasConstants.Clear; }
			}

      Sequence< OrasClearOption> options;
      public SequenceBuilder<OrasClearOption> OptionsBuilder 
      {
        // Built from the current options the first time it is read; once it exists, BuildImpl
        // prefers its Build result over the options field.
        get { return (this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder<OrasClearOption>(this.options))); }
      }
			public Sequence< OrasClearOption> Options 
			{
				get { return this.options; }
				// Dropping optionsBuilder makes the assigned sequence win in BuildImpl, instead of
				// edits made through an older sequence builder.
				set 
        {
          this.options = value;
          this.SetModified();
          this.optionsBuilder = null;
        }
			}

      private SequenceBuilder<OrasClearOption> optionsBuilder;

			protected override OrasClear BuildImpl() 
			{
        if (this.Origin != null) 
        {
          // With an origin, the node is copied so the origin's keyword is kept and the copy is
          // tracked with CopyTrackerToken; a null options result makes Copy keep the origin's
          // options.
          return this.Origin.Copy(this.optionsBuilder?.Build() ?? this.options, this.CopyTrackerToken);
        }
				try {
					// An ArgumentNullException from OrasEmit is rethrown as the builder's
					// missing-member exception.
					return OrasEmit.Instance.Clear(this.optionsBuilder?.Build() ?? this.options, this.Comments);
				} catch(ArgumentNullException ane) {throw this.GetMissingMemberException(ane);}
			}
		}
		#endregion Builder
	}
}
