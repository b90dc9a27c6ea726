/*
 * Represents a table factor that names a table, followed by an ANALYZE_TABLE keyword and a
 * parenthesised IMPLEMENTATION keyword with a string literal, plus the table-factor options held
 * by the base class. The six child fields and the options sequence are exposed in one fixed order.
 * AfterAttribute chains the fields, GetSlot numbers them 0 to 6, and the serializer writes and
 * reads them in that same order, so all three must change together. The Builder edits only the
 * name, the string literal and the options. Copy, Replace and BuildImpl create new nodes through
 * Db2Emit.Instance, because every field is readonly.
 */
using Zenletia.Common;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast 
{
	public class Db2AnalyzeTableFactor : SqlTableFactor, IDb2Ast
	{
		[FirstAttribute]
		public readonly SqlName Name;

		[AfterAttribute ( "Name")]
		public readonly Db2Keyword ANALYZE_TABLE;

		[AfterAttribute ( "ANALYZE_TABLE")]
		public readonly SqlPunctuator Lpar;

		[AfterAttribute ( "Lpar")]
		public readonly Db2Keyword IMPLEMENTATION;

		[AfterAttribute ( "IMPLEMENTATION")]
		public readonly SqlLiteralExpr StringValue;

		[AfterAttribute ( "StringValue")]
		public readonly SqlPunctuator Rpar;

        public const string NodeName = "AnalyzeTableFactor";

		/// <summary>
		/// Copied from Db2LanguageServices.InitToken in the static constructor; each instance
		/// constructor reads it into a discard, touching the static state before any field is
		/// assigned.
		/// </summary>
		private static readonly Nil InitToken;

		static NodeFactory factory;

		static Db2AnalyzeTableFactor()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Validation runs inside the chained this(...) call, so any null member, the options
		/// sequence included, throws ArgumentNullException before the base constructor receives
		/// options.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AnalyzeTableFactor ( SqlName name, Db2Keyword aNALYZE_TABLE, SqlPunctuator lpar, Db2Keyword iMPLEMENTATION, SqlLiteralExpr stringValue, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : this( MemberValidation( name, aNALYZE_TABLE, lpar, iMPLEMENTATION, stringValue, rpar, options) ? name : null, aNALYZE_TABLE, lpar, iMPLEMENTATION, stringValue, rpar, options, 0)
		{
		}

		/// <summary>
		/// Checks the members in declaration order and throws on the first null one, naming it; it
		/// only ever returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation( SqlName name, Db2Keyword aNALYZE_TABLE, SqlPunctuator lpar, Db2Keyword iMPLEMENTATION, SqlLiteralExpr stringValue, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
		{
			if ( name == null ) { throw new ArgumentNullException ("Name", "Db2AnalyzeTableFactor must not contain null members."); }
			if ( aNALYZE_TABLE == null ) { throw new ArgumentNullException ("ANALYZE_TABLE", "Db2AnalyzeTableFactor must not contain null members."); }
			if ( lpar == null ) { throw new ArgumentNullException ("Lpar", "Db2AnalyzeTableFactor must not contain null members."); }
			if ( iMPLEMENTATION == null ) { throw new ArgumentNullException ("IMPLEMENTATION", "Db2AnalyzeTableFactor must not contain null members."); }
			if ( stringValue == null ) { throw new ArgumentNullException ("StringValue", "Db2AnalyzeTableFactor must not contain null members."); }
			if ( rpar == null ) { throw new ArgumentNullException ("Rpar", "Db2AnalyzeTableFactor must not contain null members."); }
			if ( options == null ) { throw new ArgumentNullException ("Options", "Db2AnalyzeTableFactor must not contain null members."); }

			return true;
		}

		/// <summary>
		/// Assigns the fields without validation; the trailing int only sets this overload apart,
		/// and the serializer's CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2AnalyzeTableFactor ( SqlName name, Db2Keyword aNALYZE_TABLE, SqlPunctuator lpar, Db2Keyword iMPLEMENTATION, SqlLiteralExpr stringValue, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler) : base(options, 0)
		{
			var _ = InitToken;
			Name = name;
			ANALYZE_TABLE = aNALYZE_TABLE;
			Lpar = lpar;
			IMPLEMENTATION = iMPLEMENTATION;
			StringValue = stringValue;
			Rpar = rpar;
		}

		/// <summary>
		/// Validates the same way as above, but keeps the source location by chaining to the ref
		/// LocationInfo overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2AnalyzeTableFactor ( SqlName name, Db2Keyword aNALYZE_TABLE, SqlPunctuator lpar, Db2Keyword iMPLEMENTATION, SqlLiteralExpr stringValue, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name, aNALYZE_TABLE, lpar, iMPLEMENTATION, stringValue, rpar, options) ? name : null, aNALYZE_TABLE, lpar, iMPLEMENTATION, stringValue, rpar, options)
		{
		}

		[ExcludeFromCodeCoverage]
		protected Db2AnalyzeTableFactor ( ref LocationInfo locationInfo, SqlName name, Db2Keyword aNALYZE_TABLE, SqlPunctuator lpar, Db2Keyword iMPLEMENTATION, SqlLiteralExpr stringValue, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) : 
				base(ref locationInfo, options)  
		{  
			var _ = InitToken;
			Name = name;
			ANALYZE_TABLE = aNALYZE_TABLE;
			Lpar = lpar;
			IMPLEMENTATION = iMPLEMENTATION;
			StringValue = stringValue;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected Db2AnalyzeTableFactor (ref LocationInfo locationInfo, bool isError ) : base(ref locationInfo, isError)
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AnalyzeTableFactor ( Sequence<PlainAtom> text) : base(text) 
		{
			var _ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2AnalyzeTableFactor (ref LocationInfo locationInfo) : base (ref locationInfo, true)
		{
			var _ = InitToken;
		}
		[ExcludeFromCodeCoverage]
		protected Db2AnalyzeTableFactor (PlainAtom node) : base(node) { var _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.AnalyzeTableFactor;

		[ExcludeFromCodeCoverage]
		protected override int GetSlot ( int index, ref Slot slot)
		{
			// Example: index 4 fills the slot with StringValue, index 6 lets the options sequence
			// fill the slot itself, and index 7 or a negative index throws.
			switch(index)
			{
				case 0:  return slot.Fill(this.Name);
				case 1:  return slot.Fill(this.ANALYZE_TABLE);
				case 2:  return slot.Fill(this.Lpar);
				case 3:  return slot.Fill(this.IMPLEMENTATION);
				case 4:  return slot.Fill(this.StringValue);
				case 5:  return slot.Fill(this.Rpar);
				case 6: return Options.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 7; 

		public static Factory<Db2AnalyzeTableFactor, Builder> Factory
		{
			// The factory is created on first access and reused afterwards.
			[ExcludeFromCodeCoverage]
			get => factory ?? (factory = new NodeFactory());
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<Db2AnalyzeTableFactor, Builder>
		{
			protected override Db2AnalyzeTableFactor CreateErrorNode ( ref LocationInfo location) 
			{
				return new Db2AnalyzeTableFactor(ref location); 
			}

			protected override Db2AnalyzeTableFactor CreateErrorNode ( Sequence<PlainAtom> text)
			{
				return new Db2AnalyzeTableFactor(text); 
			}

			public override Builder CreateBuilder ( Db2AnalyzeTableFactor node)
			{
				return new Builder(node);
			}
		} // NodeFactory

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2AnalyzeTableFactor>
		{
			const long uniqueKey = 639276723740303578L;
			public override long Key => uniqueKey;

			/// <summary>
			/// Writes the six fields and then the options; CreateObject casts each ctx.Read result
			/// to the type of the matching constructor parameter, so it must read them back in
			/// exactly this sequence.
			/// </summary>
			protected override void WriteChildren ( Db2AnalyzeTableFactor node, SerializerContext ctx)
			{  
				ctx.Write(node.Name);
				ctx.Write(node.ANALYZE_TABLE);
				ctx.Write(node.Lpar);
				ctx.Write(node.IMPLEMENTATION);
				ctx.Write(node.StringValue);
				ctx.Write(node.Rpar);
				node.Options.Serialize(ctx);
			}

			protected override Db2AnalyzeTableFactor CreateObject ( SerializerContext ctx)
			{
				// Rebuilds through the unvalidated filler constructor, so a deserialized node is
				// not checked again for null members.
				return new Db2AnalyzeTableFactor ( (SqlName)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (Db2Keyword)ctx.Read(), (SqlLiteralExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<ISqlTableFactorOption>.Read ( ctx), 0);
			}    
		}

		/// <summary>
		/// Only Name, StringValue and Options are editable. With an origin, the keywords and
		/// punctuators are carried over from it; without one, they are left to
		/// Db2Emit.Instance.AnalyzeTableFactor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<Db2AnalyzeTableFactor>
		{
			BaseBuilder.Member<SqlName> name;

			BaseBuilder.Member<SqlLiteralExpr> stringValue;

			Sequence<ISqlTableFactorOption> options;

			SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
			public Builder ( Db2AnalyzeTableFactor origin = null) : base(origin)
			{
				// Seeds the editable members from origin; with no origin they keep their defaults.
				if ( origin != null)
				{
					name.Value = origin.Name;
					stringValue.Value = origin.StringValue;
					this.options = origin.Options;
				}
			}

			public override int TypeId => Db2Constants.AnalyzeTableFactor;

			public SqlName Name
			{
				get { return this.name.Value; }
				// Null is rejected here, so a builder can lack a Name only by never having it set.
				set { this.name.SetValue ( value ?? throw new ArgumentNullException (nameof (value), "Name value can't be null."), this); }
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot ( )
			{
				// The static lambda returns a ref to this builder's own name field, so the proxy
				// is bound to that storage and not to a copy.
				return CreateMemberProxy ( this, static builder => ref builder.name);
			}

			public SqlLiteralExpr StringValue
			{
				get { return this.stringValue.Value; }
				set { this.stringValue.SetValue ( value ?? throw new ArgumentNullException (nameof (value), "StringValue value can't be null."), this); }
			}

			public TBuilder GetStringValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.stringValue);
			}

			public void SetStringValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
			{
				this.stringValue.SetBuilder(builder, this);
			}

			public MemberProxy<SqlLiteralExpr> GetStringValueSlot ( )
			{
				return CreateMemberProxy ( this, static builder => ref builder.stringValue);
			}

			/// <summary>
			/// Created on first use from the current options sequence and kept until Options is
			/// assigned.
			/// </summary>
			public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => this.optionsBuilder ?? 
					(this.optionsBuilder = CreateSequenceBuilder ( this.options));

			public Sequence<ISqlTableFactorOption> Options
			{
				get { return this.options; }
				set 
				{
					// Assigning Options drops any pending OptionsBuilder, so edits made through
					// the old builder are discarded and the next OptionsBuilder access starts from
					// this value.
					this.options = value;
					SetModified();
					optionsBuilder = null;
				}
			}

			protected override Db2AnalyzeTableFactor BuildImpl()
			{
				// Options come from the sequence builder when one exists, otherwise from the
				// stored sequence. Example: a builder made from node n, with only Name changed to
				// x, produces n.Copy(x, n's StringValue, n's Options), which keeps n's keywords
				// and punctuators.
				if (Origin != null) return Origin.Copy ( name.GetValue(), stringValue.GetValue(), this.optionsBuilder?.Build() ?? this.options, CopyTrackerToken);
				try
				{
					return Db2Emit.Instance.AnalyzeTableFactor(name.GetValue(), stringValue.GetValue(), this.optionsBuilder?.Build() ?? this.options, this.Comments); 
				} 
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException (ex); }
			}
		} 

		[ExcludeFromCodeCoverage]
		protected override SqlTableFactor CopyTableFactor (Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Passing null for the name and the string value keeps the current ones, so only the
			// options change.
			return Copy ( null, null, options, trackerTokenSource);
		}

		[ExcludeFromCodeCoverage]
		public Db2AnalyzeTableFactor Copy (SqlName name = null, SqlLiteralExpr stringValue = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the existing member, so Copy cannot clear one; ANALYZE_TABLE,
			// Lpar, IMPLEMENTATION and Rpar are always carried over unchanged.
			Db2AnalyzeTableFactor result = Db2Emit.Instance.CreateAnalyzeTableFactor ( name ?? this.Name, this.ANALYZE_TABLE, this.Lpar, this.IMPLEMENTATION, stringValue ?? this.StringValue, this.Rpar, options ?? this.Options);
			base.TrackCopy ( result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, every child passes through the replacer context, including the fixed
			// keywords, the punctuators and the options.
			return Db2Emit.Instance.CreateAnalyzeTableFactor ( ctx.Apply ( this.Name), ctx.Apply ( this.ANALYZE_TABLE), ctx.Apply ( this.Lpar), ctx.Apply ( this.IMPLEMENTATION), ctx.Apply ( this.StringValue), ctx.Apply ( this.Rpar), ctx.Apply ( this.Options));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => Db2LanguageServices.Instance;
	} // Db2AnalyzeTableFactor
}
