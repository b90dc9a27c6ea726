/*
 * Represents a four-token syntax node (a keyword, an opening punctuator, a table period definition
 * and a closing punctuator) and provides null-checking construction, positional slot access,
 * serialization, a mutable builder and copy/replace. The serializer writes the four children in
 * the same order that GetSlot numbers them. It reads them back through the constructor that skips
 * validation. The builder holds only the period definition and never sets the other three tokens.
 * On build it either copies its origin node with that value, or asks OraEmit to create a new node
 * from the value and the builder's comments.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0618
#pragma warning disable 1574
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	public class OraDropPeriodClause: OraColumnClausesActionSequenceItem
	{
		public readonly SqlKeyword Drop;
		public readonly SqlPunctuator Lpar;
		public readonly SqlTablePeriodDefinition PeriodDefinition;
		public readonly SqlPunctuator Rpar;
		
		public const string NodeName = "DropPeriodClause";
		/// <summary>
		/// MemberValidation is evaluated inside the chained call's argument list, so a null member
		/// throws before any field is assigned; the trailing 0 selects the protected constructor
		/// that does the assignment.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropPeriodClause (SqlKeyword drop, SqlPunctuator lpar, SqlTablePeriodDefinition periodDefinition, SqlPunctuator rpar)
			: this(MemberValidation(drop, lpar, periodDefinition, rpar) ? drop : null, lpar, periodDefinition, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, SqlPunctuator lpar, SqlTablePeriodDefinition periodDefinition, SqlPunctuator rpar)
		{
			// Members are checked in declaration order and only the first null is named; for
			// example, with Lpar and Rpar both null the exception names "Lpar".
			string paramName = (drop == null) ? "Drop" : (lpar == null) ? "Lpar" : (periodDefinition == null) ? "PeriodDefinition" : (rpar == null) ? "Rpar" : null;

			if (paramName != null) 
				throw new ArgumentNullException(paramName, "OraDropPeriodClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only keeps this signature apart from the internal validating
		/// constructor; the serializer's CreateObject calls it directly, so deserialized nodes skip
		/// the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropPeriodClause (SqlKeyword drop, SqlPunctuator lpar, SqlTablePeriodDefinition periodDefinition, SqlPunctuator rpar, int __filler)
			: base(0)
		{
			this.Drop = drop;
			this.Lpar = lpar;
			this.PeriodDefinition = periodDefinition;
			this.Rpar = rpar;
		}

		/// <summary>
		/// Validates like the four-argument constructor and also records the given source location,
		/// passing false as the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropPeriodClause (SqlKeyword drop, SqlPunctuator lpar, SqlTablePeriodDefinition periodDefinition, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(drop, lpar, periodDefinition, rpar) ? drop : null, lpar, periodDefinition, rpar)
		{
		}
			
		[ExcludeFromCodeCoverage]
		protected OraDropPeriodClause(ref LocationInfo locationInfo, SqlKeyword drop, SqlPunctuator lpar, SqlTablePeriodDefinition periodDefinition, SqlPunctuator rpar)
			: base(ref locationInfo, false)
		{
			this.Drop = drop;
			this.Lpar = lpar;
			this.PeriodDefinition = periodDefinition;
			this.Rpar = rpar;
		}

		/// <summary>
		/// This and the following constructors assign none of the four members, so Drop, Lpar,
		/// PeriodDefinition and Rpar stay null on nodes made this way.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropPeriodClause (ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropPeriodClause (Sequence<PlainAtom> text)
			: base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropPeriodClause (ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraDropPeriodClause (PlainAtom node)
			: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return OraConstants.DropPeriodClause; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// Indices follow source order: 0 Drop, 1 Lpar, 2 PeriodDefinition, 3 Rpar, matching
			// SlotCount of 4; any other index throws.
			switch (index) 
			{
				case 0: return slot.Fill(Drop);
				case 1: return slot.Fill(Lpar);
				case 2: return slot.Fill(PeriodDefinition);
				case 3: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
			
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 4; }
		}
		
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraDropPeriodClause, Builder>
		{
			override protected OraDropPeriodClause CreateErrorNode (ref LocationInfo location) {return new OraDropPeriodClause(ref location);}
			override protected OraDropPeriodClause CreateErrorNode (Sequence<PlainAtom> text) {return new OraDropPeriodClause(text);}

			override public Builder CreateBuilder(OraDropPeriodClause node)
			{
				return new Builder(node);
			}
		}
		
		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraDropPeriodClause, Builder> Factory
		{
			// Created on first access and cached in the static field afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		private const long uniqueKey = 639276723778232219L;
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraDropPeriodClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order here must match the read order and casts in CreateObject, or
			/// deserialization would place children in the wrong members.
			/// </summary>
			protected override void WriteChildren (OraDropPeriodClause node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Lpar);
				ctx.Write(node.PeriodDefinition);
				ctx.Write(node.Rpar);
			}

			protected override OraDropPeriodClause CreateObject (SerializerContext ctx)
			{
				return new OraDropPeriodClause((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlTablePeriodDefinition)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropPeriodClause>
		{
			BaseBuilder.Member<SqlTablePeriodDefinition> @periodDefinition;

			#region Constructors

			/// <summary>
			/// Starting from an existing node, the builder takes that node's period definition, so
			/// building without changes reproduces it.
			/// </summary>
			public Builder(OraDropPeriodClause origin = null) : base(origin)
			{
			    if (origin != null)
			    {
					@periodDefinition.Value = origin.PeriodDefinition;
			    }
			}

			#endregion Constructors

			#region Properties

			public override int TypeId { get { return OraConstants.DropPeriodClause; } }

			public SqlTablePeriodDefinition PeriodDefinition
			{
				get { return @periodDefinition.Value; }
				// Null is rejected here, unlike the Copy parameter, where null means keep the
				// current value.
				set { @periodDefinition.SetValue(value ?? throw new ArgumentNullException("value", "PeriodDefinition value can't be null."), this); }
			}

			public TBuilder GetPeriodDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlTablePeriodDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref @periodDefinition);
			}

			public SqlTablePeriodDefinition.Builder GetPeriodDefinitionBuilder()
			{
				return GetPeriodDefinitionBuilder(SqlTablePeriodDefinition.Factory);
			}
			
			public void SetPeriodDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlTablePeriodDefinition
			{
				@periodDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<SqlTablePeriodDefinition> GetPeriodDefinitionSlot()
			{
				return CreateMemberProxy<Builder, SqlTablePeriodDefinition>(this, m => ref m.@periodDefinition);
			}
			#endregion Properties
			#region Build

			/// <summary>
			/// With an origin, Copy keeps the origin's Drop, Lpar and Rpar and substitutes the
			/// builder's period definition. Without an origin, OraEmit receives only the period
			/// definition and Comments, and any ArgumentNullException it throws is rethrown through
			/// GetMissingMemberException.
			/// </summary>
			protected override OraDropPeriodClause BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(@periodDefinition.GetValue(), CopyTrackerToken);
				}
				else
				{
					try
					{
						return OraEmit.Instance.DropPeriodClause(@periodDefinition.GetValue(), Comments);
					}
					catch (ArgumentNullException paramEx)
					{
						throw GetMissingMemberException(paramEx);
					}
				}
			}

			#endregion Build
		}

	    #region Copy and Replace

	    [ExcludeFromCodeCoverage]
	    public OraDropPeriodClause Copy(SqlTablePeriodDefinition periodDefinition = null, ICopyTrackerTokenSource trackerTokenSource = null)
	    {
	        // A null argument keeps this node's own period definition; the three tokens are always
	        // reused from this node.
	        var newObj = OraEmit.Instance.CreateDropPeriodClause(Drop, Lpar, periodDefinition ?? PeriodDefinition, Rpar);
	        // TrackCopy receives the new node and the optional token source; BuildImpl passes its
	        // CopyTrackerToken here.
	        TrackCopy(newObj, trackerTokenSource);
	        return newObj;
	    }
	
	    /// <summary>
	    /// Each of the four children passes through ctx.Apply and a new node is created from the
	    /// results, in the same order as the CreateDropPeriodClause parameters.
	    /// </summary>
	    [ExcludeFromCodeCoverage]
	    protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateDropPeriodClause(ctx.Apply(Drop), ctx.Apply(Lpar), ctx.Apply(PeriodDefinition), ctx.Apply(Rpar));
	
	    #endregion Copy and Replace
	}
}
#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 0618
#pragma warning restore 1574
