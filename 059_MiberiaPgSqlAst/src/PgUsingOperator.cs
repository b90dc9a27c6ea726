using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
	/// <summary>
	/// Represents the USING operator.
	/// </summary>
	public class PgUsingOperator : SqlDirection
	{
	 	/// <summary>
	 	/// The SqlKeyword 'USING'.
	 	/// </summary>
		public readonly SqlKeyword Using;
	 	/// <summary>
	 	/// A UsingOperatorProcessor.
	 	/// </summary>
		public readonly PgUsingOperatorProcessor Operator;

		private static readonly Zenletia.Common.Nil InitToken;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgUsingOperator(SqlKeyword @using, PgUsingOperatorProcessor @operator)
			: this((!MemberValidation(@using, @operator)) ? null :@using, @operator, 0)
		{
			
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @using, PgUsingOperatorProcessor @operator)
        {
            // Using is checked first, so when both members are null the exception names "Using".
            string paramName = (@using == null) ? "Using" :
            (@operator == null) ? "Operator" :
            null;
            // Returning true lets this check sit inside a constructor initializer expression.
            if (paramName != null)
                throw new ArgumentNullException(paramName, "PgUsingOperator must not contain null members.");
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgUsingOperator(SqlKeyword @using, PgUsingOperatorProcessor @operator, int __filler)
			:base( 0)
		{
			var token = InitToken;
			 Using = @using;
			 Operator = @operator;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PgUsingOperator(SqlKeyword @using, PgUsingOperatorProcessor @operator, ref LocationInfo locationInfo)
			: this(ref locationInfo, (!MemberValidation(@using, @operator)) ? null : @using, @operator)
		{
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgUsingOperator(ref LocationInfo locationInfo, SqlKeyword @using, PgUsingOperatorProcessor @operator)
			:base( ref locationInfo, false)
		{
			var token = InitToken;
			 Using = @using;
			 Operator = @operator;
		}

		/// <summary>
		/// Constructs a PgUsingOperator instance for error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgUsingOperator(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var token = InitToken;
			
		}

		/// <summary>
		/// Constructs a PgUsingOperator instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgUsingOperator(Sequence<PlainAtom> text)
			: base(text)
		{
			var token = InitToken;
		}

		/// <summary>
		/// Constructs a PgUsingOperator instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PgUsingOperator(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var token = InitToken;
		}

		/// <summary>
		/// Constructs a PgUsingOperator instance.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PgUsingOperator(PlainAtom node)
			: base(node)
		{
			var token = InitToken;
		}

		/// <summary>
		/// Returns the ast type specific to this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PgConstants.UsingOperator; } }

		/// <summary>
		/// UsingOperator name.
		/// </summary>
		public const string NodeName = "UsingOperator";

		/// <summary>
		/// Returns the node at a given position. It must not alter the value of the cached slot.
		/// </summary>
		/// <param name="index">Node position.</param>
		/// <param name="slot">Previously retreived slot. It may or may not be useful depending on the implementation.</param>
		/// <returns>The node at the given position as an Ast.IAstNode-</returns>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Slot order is Using then Operator. It must stay in line with SlotCount (2) and
				// with the serializer's write order.
				case 0:  return slot.Fill(Using);
				case 1:  return slot.Fill(this.Operator);
				// Valid indexes are 0 and 1 only.
				default:	throw new ArgumentException("Index out of bounds");
			}
		}


		/// <summary>
		/// Returns the number of slots for this node (immediate children).
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2;} }

		/// <summary>
		/// Returns the factory for this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<PgUsingOperator,PgUsingOperator.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Copies the PgUsingOperator node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		 public PgUsingOperator Copy(PgUsingOperatorProcessor @operator = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Using is always carried over unchanged. A null @operator means "keep the current
			// Operator", so Copy cannot clear it.
			var result = PgEmit.Instance.CreateUsingOperator(Using, (@operator == null) ? this.Operator : @operator);
			// Links the copy to this node through the optional tracker source.
			base.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Creates a new PgUsingOperator node with different child(ren).
		/// Used by Replacer library.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		 protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Each child goes through the replacer context. The result is rebuilt through PgEmit,
			// not copied.
			return PgEmit.Instance.CreateUsingOperator(ctx.Apply<SqlKeyword>(this.Using), ctx.Apply<PgUsingOperatorProcessor>(this.Operator));
		}

		/// <summary>
		/// Gets the LanguageServices for this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

		static PgUsingOperator()
		{
			// Runs once per type, before any constructor reads InitToken.
			InitToken = PgLanguageServices.InitToken;
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PgUsingOperator,Builder>
		{
			/// <summary>
			/// Creates a new PgUsingOperator instance.
			/// </summary>
			protected override PgUsingOperator CreateErrorNode(ref LocationInfo location) { return new PgUsingOperator(ref location);}

			/// <summary>
			/// Creates a new PgUsingOperator instance.
			/// </summary>
			protected override PgUsingOperator CreateErrorNode(Sequence<PlainAtom> text) { return new PgUsingOperator(text); }

			/// <summary>
			/// Creates a new PgUsingOperator instance.
			/// </summary>
			public override Builder CreateBuilder(PgUsingOperator node) { return new Builder(node);}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgUsingOperator>
        {
           public override long Key { get { return uniqueKey; } }
           protected override void WriteChildren( PgUsingOperator node, SerializerContext ctx)
           {
              // Using is written first and Operator second. CreateObject reads them back in this
              // same order.
              ctx.Write(node.Using);
              ctx.Write(node.Operator);
           }
           protected override PgUsingOperator CreateObject(SerializerContext ctx)
           {
               // Uses the non-validating constructor, so members are stored exactly as they were
               // read.
               return new PgUsingOperator((SqlKeyword)ctx.Read(),(PgUsingOperatorProcessor)ctx.Read(), 0);
           }
        }

        private static NodeFactory factory;
        /// <summary>
        /// The serializer reports this constant as its Key. Changing it stops data written under
        /// the old key from mapping to this serializer.
        /// </summary>
        private const long uniqueKey = 639276723732148287L;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class  Builder : CompoundBuilder<PgUsingOperator>
			{
				/// <summary>
				/// Default builder's constructor.
				/// </summary>
				public Builder(PgUsingOperator origin = null):base(origin)
				{
					// Only Operator is held by the builder. Using always comes from the origin
					// through Copy.
					if(origin != null)
					{
					    @operator = origin.Operator;
					    
					}
				}

				/// <summary>
				/// Gets a the builder type.
				/// </summary>
				public override int TypeId { get { return PgConstants.UsingOperator; } }
				
				/// <summary>
				/// Gets or sets the value of PgUsingOperator.Operator.
				/// </summary>
				public PgUsingOperatorProcessor Operator { get { return @operator; } set { if ((Origin == null) && (value == null))
							{
								// Null is rejected only when there is no origin. With an origin, a
								// null Operator makes Copy keep the origin's value.
								throw new System.ArgumentNullException("value", "Operator value can't be null.");
							}
							@operator = value;
							// Marks the builder as changed after every accepted assignment, even
							// if the value is the same.
							SetModified();
						}}
				
				/// <summary>
				/// Creates a node with existing values.
				/// </summary>
				protected override PgUsingOperator BuildImpl()
				{
					// With an origin, the build is a tracked copy that reuses the origin's Using.
					if(Origin != null)
						return Origin.Copy(@operator, CopyTrackerToken);
					else
					{
						try
						{
							// Without an origin, the node is created through PgEmit together with
							// the builder's Comments.
							return PgEmit.Instance.UsingOperator(@operator, Comments);
						}
						catch (System.ArgumentNullException ae)
						{
							// A null member surfaces here as a missing-member error instead of a
							// raw ArgumentNullException.
							throw GetMissingMemberException(ae);
						}
					}
				}

				PgUsingOperatorProcessor @operator;
				
			}		
	}
}
