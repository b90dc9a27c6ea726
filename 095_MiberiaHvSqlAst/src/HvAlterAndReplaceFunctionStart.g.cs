using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using System;
using System.CodeDom.Compiler;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.Hv.Sql.Ast
{
	/// <summary>
	/// This node is generated for the expansion of ALTER FUNCTION
	/// </summary>
	public class HvAlterFunctionStart : SqlFunctionDefinitionStart, IHvAst
	{
		/// <summary>
		/// Slot 0 in GetSlot and the first value written by the serializer; the [First] and [After]
		/// order here matches both, so reordering members means changing all three together.
		/// </summary>
		[First]
		public readonly SqlKeyword Alter;
		[After("Alter")]
		public readonly SqlKeyword Function;
		public new const string NodeName = "AlterFunctionStart";
		private static readonly Nil InitToken = HvLanguageServices.InitToken;

		#region Reflection & Factory

		[ExcludeFromCodeCoverage]
		internal HvAlterFunctionStart(SqlKeyword alter, SqlKeyword function, Sequence<SqlStartOption> options)
			: this(MemberValidation(alter, function, options) ? alter : null, function, options, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword alter, SqlKeyword function, Sequence<SqlStartOption> options)
		{
			// Null checks run in declaration order, so when several members are null only the
			// first one (Alter, then Function, then Options) is named in the exception.
			var argName = alter == null ? "Alter" : function == null ? "Function" : options == null ? "Options" : null;
			if(argName != null) throw new ArgumentNullException(argName, "HvAlterFunctionStart must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvAlterFunctionStart(SqlKeyword alter, SqlKeyword function, Sequence<SqlStartOption> options, int __filler)
			: base(options, 0)
		{
			// Reading the static field makes sure this type's static initializer, which pulls
			// HvLanguageServices.InitToken, has run before the node is used.
			_ = InitToken;
			this.Alter = alter;
			this.Function = function;
		}
		[ExcludeFromCodeCoverage]
		internal HvAlterFunctionStart
		(
			
			SqlKeyword alter,SqlKeyword function,Sequence<SqlStartOption> options,
			ref LocationInfo locationInfo
		)
			: this(ref locationInfo, MemberValidation(alter, function, options) ? alter : null, function, options)
		{ }

		[ExcludeFromCodeCoverage]
		protected HvAlterFunctionStart
		(
			ref LocationInfo locationInfo,SqlKeyword alter,SqlKeyword function,Sequence<SqlStartOption> options
		)
			: base(ref locationInfo, options)
		{
			_ = InitToken;
			this.Alter = alter;
			this.Function = function;
		}

		[ExcludeFromCodeCoverage]
		protected HvAlterFunctionStart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal HvAlterFunctionStart(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		/// <summary>
		/// Error node built only from a location; the base receives isError = true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal HvAlterFunctionStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected HvAlterFunctionStart(PlainAtom node)
			: base(node)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.AlterFunctionStart; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.Alter);
				case 1:
					return slot.Fill(this.Function);
				case 2:
					// Options fill their own slot rather than going through slot.Fill like the
					// keywords.
					return this.Options.Fill(ref slot);
			default:
				// Any index outside 0..2 throws; SlotCount below must stay in step with these
				// cases.
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvAlterFunctionStart, Builder>
		{
			protected override HvAlterFunctionStart CreateErrorNode(ref LocationInfo location)
			{
				return new HvAlterFunctionStart(ref location);
			}

			protected override HvAlterFunctionStart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvAlterFunctionStart(text);
			}

			public override Builder CreateBuilder(HvAlterFunctionStart node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static new Factory<HvAlterFunctionStart, Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		protected override SqlFunctionDefinitionStart CopyFunctionDefinitionStart(Sequence<SqlStartOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(options, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public HvAlterFunctionStart Copy(Sequence<SqlStartOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null options argument keeps this node's current options; the two keywords are
			// always reused from this node.
			var copy = HvEmit.Instance.CreateAlterFunctionStart(Alter, Function, options ?? this.Options);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each member, including the options sequence, goes through the replacer before the
			// node is rebuilt.
			return HvEmit.Instance.CreateAlterFunctionStart((ctx.Apply(Alter)), (ctx.Apply(Function)), ctx.Apply(this.Options));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return HvLanguageServices.Instance; } }
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvAlterFunctionStart>
		{
			private Sequence<SqlStartOption> options;
			private SequenceBuilder<SqlStartOption> optionsBuilder;

			public Builder(HvAlterFunctionStart origin = null):
				base(origin)
			{
				if(origin != null)
				{
					options = origin.Options;
				}
			}

			public override int TypeId => HvConstants.AlterFunctionStart;

			public SequenceBuilder<SqlStartOption> OptionsBuilder
			{
				get
				{
					// Built on first access from the current options; once it exists, BuildImpl
					// takes its result over the options field.
					return this.optionsBuilder ?? 
						(this.optionsBuilder = CreateSequenceBuilder(options));
				}
			}
			public Sequence<SqlStartOption> Options
			{
				get { return options; }
				// Assigning new options drops any sequence builder already made, so BuildImpl uses
				// the assigned value instead of stale builder contents.
				set
				{
					options = value;
					SetModified();
					optionsBuilder = null;
				}
			}

			protected override HvAlterFunctionStart BuildImpl()
			{
				// With an origin the result is a tracked copy that keeps the origin's keywords;
				// without one the node is emitted from options and comments alone.
				if(Origin != null)
				{
					return Origin.Copy
					(
						(Sequence<SqlStartOption>)this.optionsBuilder?.Build() ?? options, 						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return HvEmit.Instance.AlterFunctionStart							(																						(Sequence<SqlStartOption>)this.optionsBuilder?.Build() ?? options,Comments);
					}
					catch(ArgumentNullException ex1)
					{
						throw GetMissingMemberException(ex1);
					}
				}
			}
 		}
		/// <summary>
		/// Key reported by this node's serializer; it differs from the one HvReplaceFunctionStart
		/// uses.
		/// </summary>
		private const long uniqueKey = 639276723729514224L;
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<HvAlterFunctionStart>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Write order here (Alter, Function, Options) is the order CreateObject reads back;
			/// changing one without the other misreads saved data.
			/// </summary>
			protected override void WriteChildren(HvAlterFunctionStart node, SerializerContext ctx)
			{
				ctx.Write(node.Alter);
				ctx.Write(node.Function);
				node.Options.Serialize(ctx);
			}

			protected override HvAlterFunctionStart CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the two Read calls return Alter then
				// Function. This must stay in the same order as WriteChildren.
				return new HvAlterFunctionStart((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), Sequence<SqlStartOption>.Read(ctx), 0);
			}
		}
		#endregion//Reflection & Factory
	}
	/// <summary>
	/// This node is generated for the expansion of REPLACE FUNCTION
	/// </summary>
	public class HvReplaceFunctionStart : SqlFunctionDefinitionStart, IHvAst
	{
		/// <summary>
		/// Slot 0 in GetSlot and the first value written by the serializer; the [First] and [After]
		/// order must match both.
		/// </summary>
		[First]
		public readonly SqlKeyword REPLACE;
		[After("REPLACE")]
		public readonly SqlKeyword Function;
		public new const string NodeName = "ReplaceFunctionStart";
		private static readonly Nil InitToken = HvLanguageServices.InitToken;

		#region Reflection & Factory

		[ExcludeFromCodeCoverage]
		internal HvReplaceFunctionStart(SqlKeyword rEPLACE, SqlKeyword function, Sequence<SqlStartOption> options)
			: this(MemberValidation(rEPLACE, function, options) ? rEPLACE : null, function, options, 0)
		{ }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword rEPLACE, SqlKeyword function, Sequence<SqlStartOption> options)
		{
			var argName = rEPLACE == null ? "REPLACE" : function == null ? "Function" : options == null ? "Options" : null;
			if(argName != null) throw new ArgumentNullException(argName, "HvReplaceFunctionStart must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected HvReplaceFunctionStart(SqlKeyword rEPLACE, SqlKeyword function, Sequence<SqlStartOption> options, int __filler)
			: base(options, 0)
		{
			_ = InitToken;
			this.REPLACE = rEPLACE;
			this.Function = function;
		}
		[ExcludeFromCodeCoverage]
		internal HvReplaceFunctionStart
		(
			
			SqlKeyword rEPLACE,SqlKeyword function,Sequence<SqlStartOption> options,
			ref LocationInfo locationInfo
		)
			: this(ref locationInfo, MemberValidation(rEPLACE, function, options) ? rEPLACE : null, function, options)
		{ }

		[ExcludeFromCodeCoverage]
		protected HvReplaceFunctionStart
		(
			ref LocationInfo locationInfo,SqlKeyword rEPLACE,SqlKeyword function,Sequence<SqlStartOption> options
		)
			: base(ref locationInfo, options)
		{
			_ = InitToken;
			this.REPLACE = rEPLACE;
			this.Function = function;
		}

		[ExcludeFromCodeCoverage]
		protected HvReplaceFunctionStart(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal HvReplaceFunctionStart(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal HvReplaceFunctionStart(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected HvReplaceFunctionStart(PlainAtom node)
			: base(node)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return HvConstants.ReplaceFunctionStart; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0:
					return slot.Fill(this.REPLACE);
				case 1:
					return slot.Fill(this.Function);
				case 2:
					return this.Options.Fill(ref slot);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<HvReplaceFunctionStart, Builder>
		{
			protected override HvReplaceFunctionStart CreateErrorNode(ref LocationInfo location)
			{
				return new HvReplaceFunctionStart(ref location);
			}

			protected override HvReplaceFunctionStart CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new HvReplaceFunctionStart(text);
			}

			public override Builder CreateBuilder(HvReplaceFunctionStart node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static new Factory<HvReplaceFunctionStart, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		protected override SqlFunctionDefinitionStart CopyFunctionDefinitionStart(Sequence<SqlStartOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return this.Copy(options, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public HvReplaceFunctionStart Copy(Sequence<SqlStartOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Null options keeps the current ones; REPLACE and Function are always taken from this
			// node.
			var copy = HvEmit.Instance.CreateReplaceFunctionStart(REPLACE, Function, options ?? this.Options);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return HvEmit.Instance.CreateReplaceFunctionStart((ctx.Apply(REPLACE)), (ctx.Apply(Function)), ctx.Apply(this.Options));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return HvLanguageServices.Instance; } }
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<HvReplaceFunctionStart>
		{
			private Sequence<SqlStartOption> options;
			private SequenceBuilder<SqlStartOption> optionsBuilder;

			public Builder(HvReplaceFunctionStart origin = null):
				base(origin)
			{
				if(origin != null)
				{
					options = origin.Options;
				}
			}

			public override int TypeId => HvConstants.ReplaceFunctionStart;

			public SequenceBuilder<SqlStartOption> OptionsBuilder
			{
				get
				{
					return this.optionsBuilder ?? 
						(this.optionsBuilder = CreateSequenceBuilder(options));
				}
			}
			public Sequence<SqlStartOption> Options
			{
				get { return options; }
				// Clearing the sequence builder makes BuildImpl use the newly assigned options.
				set
				{
					options = value;
					SetModified();
					optionsBuilder = null;
				}
			}

			protected override HvReplaceFunctionStart BuildImpl()
			{
				// With an origin the result is a tracked copy keeping its keywords; otherwise it
				// is emitted from options and comments.
				if(Origin != null)
				{
					return Origin.Copy
					(
						(Sequence<SqlStartOption>)this.optionsBuilder?.Build() ?? options, 						CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return HvEmit.Instance.ReplaceFunctionStart							(																						(Sequence<SqlStartOption>)this.optionsBuilder?.Build() ?? options,Comments);
					}
					catch(ArgumentNullException ex1)
					{
						throw GetMissingMemberException(ex1);
					}
				}
			}
 		}
		/// <summary>
		/// Key reported by this node's serializer; it differs from the one HvAlterFunctionStart
		/// uses.
		/// </summary>
		private const long uniqueKey = 639276723729515526L;
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<HvReplaceFunctionStart>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(HvReplaceFunctionStart node, SerializerContext ctx)
			{
				ctx.Write(node.REPLACE);
				ctx.Write(node.Function);
				node.Options.Serialize(ctx);
			}

			protected override HvReplaceFunctionStart CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so REPLACE is read before Function,
				// matching WriteChildren.
				return new HvReplaceFunctionStart((SqlKeyword)(ctx.Read()), (SqlKeyword)(ctx.Read()), Sequence<SqlStartOption>.Read(ctx), 0);
			}
		}
		#endregion//Reflection & Factory
	}
}
